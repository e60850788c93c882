using System;

namespace Lanvaria.Styles
{
    /// <summary>
    /// Identifies one property of a style info store. It is created by
    /// <see cref="StaticData.CreateStyleInfoProperty"/> and used as the key of the value.
    /// </summary>
    public sealed class StyleInfoProperty
    {
        internal StyleInfoProperty(Type propertyType, string propertyName)
        {
            this.PropertyType = propertyType;
            this.PropertyName = propertyName;
        }

        /// <summary>
        /// Gets the name the property was registered under.
        /// </summary>
        public string PropertyName { get; }

        /// <summary>
        /// Gets the type the property was registered with.
        /// </summary>
        public Type PropertyType { get; }

        public override string ToString()
        {
            return PropertyName;
        }
    }
}
