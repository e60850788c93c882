/*
 * Lets property grids show Insets as an expandable object and lets designers write it into
 * generated code. CreateInstance rebuilds an Insets from the four edited sub-properties. ConvertTo
 * turns an Insets into an InstanceDescriptor that names its four-int constructor and the argument
 * values.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Lanvaria.Windows.Forms.Tools
{
    public class InsetsConverter : ExpandableObjectConverter
    {
        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            return new Insets((int)propertyValues["Left"], (int)propertyValues["Top"], (int)propertyValues["Right"], (int)propertyValues["Bottom"]);
        }

        /// <summary>
        /// Returning true makes a property grid call CreateInstance with all four values when Left,
        /// Top, Right or Bottom is edited.
        /// </summary>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is Insets)
            {
                Insets insets = (Insets)value;
                ConstructorInfo constructor = typeof(Insets).GetConstructor(new Type[]
                {
                    typeof(int),
                    typeof(int),
                    typeof(int),
                    typeof(int)
                });
                if (constructor != null)
                {
                    // These keep the same Left, Top, Right, Bottom order that CreateInstance
                    // passes to the constructor.
                    object[] arguments = new object[]
                    {
                        insets.Left,
                        insets.Top,
                        insets.Right,
                        insets.Bottom
                    };
                    return new InstanceDescriptor(constructor, arguments);
                }
            }
            // Any other target type, or a value that is not an Insets, goes to the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
