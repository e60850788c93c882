/*
 * Wraps an existing property descriptor so a property can carry a different attribute set. Reads,
 * writes, resets, serialization checks and type information all go to the wrapped descriptor, so
 * only the attributes differ.
 */
using System;
using System.ComponentModel;

namespace Lanvaria.Windows.Forms.Design
{
    /// <summary>
    /// Summary description for AttributesAddingPropertyDescriptor.
    /// </summary>
    public class AttributesAddingPropertyDescriptor : PropertyDescriptor
    {
        PropertyDescriptor originalDescriptor;

        /// <summary>
        /// The attributes come solely from atts, because the original's attributes are not merged
        /// in here. A caller that wants to add attributes must pass the combined set. A null
        /// originalDescriptor throws when its Name is read.
        /// </summary>
        public AttributesAddingPropertyDescriptor(PropertyDescriptor originalDescriptor, Attribute[] atts)
            : base(originalDescriptor.Name, atts)
        {
            this.originalDescriptor = originalDescriptor;
        }

        #region PropertyDescriptor Members
        /// <summary>
        /// Each member below forwards to the wrapped descriptor with the same component, so the
        /// value's behaviour is unchanged.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return originalDescriptor.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            return originalDescriptor.GetValue(component);
        }

        public override void ResetValue(object component)
        {
            originalDescriptor.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            originalDescriptor.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return originalDescriptor.ShouldSerializeValue(component);
        }

        /// <summary>
        /// ComponentType and PropertyType also come from the original, so editors see the same
        /// owner and value types.
        /// </summary>
        public override Type ComponentType
        {
            get { return originalDescriptor.ComponentType; }
        }

        public override bool IsReadOnly
        {
            get { return originalDescriptor.IsReadOnly; }
        }

        public override Type PropertyType
        {
            get { return originalDescriptor.PropertyType; }
        }
        #endregion
    }
}
