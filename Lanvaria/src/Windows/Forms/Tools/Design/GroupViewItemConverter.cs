namespace Lanvaria.Windows.Forms.Tools.Design
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Reflection;
	using Lanvaria.Windows.Forms.Tools;

    /// <summary>
    /// Lets the form designer write a GroupViewItem into generated code as a constructor call.
    /// </summary>
    public class GroupViewItemConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Answering true here is what lets the designer's code serializer call ConvertTo below
            // to get a constructor call.
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            GroupViewItem item = value as GroupViewItem;
            if (destinationType == typeof(InstanceDescriptor) && item != null)
            {
                // The six types and their order must match a public GroupViewItem constructor and
                // the values array below. GetConstructor returns null when none matches.
                ConstructorInfo ctor = typeof(GroupViewItem).GetConstructor(new Type[]
                    { typeof(string), typeof(int), typeof(bool), typeof(object), typeof(string), typeof(bool) });
                // false marks the description as incomplete, so the designer may also write other
                // changed properties after the constructor call.
                return new InstanceDescriptor(ctor, new object[]
                    { item.Text, item.ImageIndex, item.Enabled, item.Tag, item.ToolTipText, item.Visible }, false);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
