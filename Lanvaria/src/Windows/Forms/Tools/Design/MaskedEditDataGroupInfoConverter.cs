/*
 * Lets designer code serialization recreate a MaskedEditDataGroupInfo through its constructor.
 * CanConvertTo reports support for InstanceDescriptor. ConvertTo builds a descriptor that points
 * at the (string, int, MaskGroupAlignment) constructor and supplies the name, size and alignment
 * as arguments. Every other destination type is handed to the base TypeConverter.
 */
namespace Lanvaria.Windows.Forms.Tools.Design
{
    using System;

    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Reflection;
	using Lanvaria.Windows.Forms.Tools;


    public class MaskedEditDataGroupInfoConverter:TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor is the form the designer serializer turns into a constructor call
            // in generated code.
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }



        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                MaskedEditDataGroupInfo maskedEditDataGroupInfo;
                maskedEditDataGroupInfo = value as MaskedEditDataGroupInfo;
                // The argument order must match the constructor parameter types; if no constructor
                // has that exact signature, GetConstructor returns null.
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
                    typeof(MaskedEditDataGroupInfo).GetConstructor(new Type[] {typeof(string), typeof(int), typeof(Lanvaria.Windows.Forms.Tools.MaskGroupAlignment)}),
                    new object[] { maskedEditDataGroupInfo.DataGroupName, maskedEditDataGroupInfo.DataGroupSize, maskedEditDataGroupInfo.DataGroupAlignment }
                    );
            }
            // Other destination types use the standard TypeConverter behaviour.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    
}
