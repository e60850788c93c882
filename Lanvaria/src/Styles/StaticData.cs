using System;
using System.Collections.Generic;

namespace Lanvaria.Styles
{
    /// <summary>
    /// Holds the properties of one style info store type, in the order they were registered.
    /// </summary>
    public class StaticData
    {
        private readonly List<StyleInfoProperty> properties = new List<StyleInfoProperty>();

        /// <summary>
        /// Constructor. The arguments only describe the store; nothing reads them.
        /// </summary>
        /// <param name="storeType">The store type the properties belong to.</param>
        /// <param name="styleType">The style type whose accessors read the properties.</param>
        /// <param name="sortProperties">Whether the properties are listed sorted.</param>
        public StaticData(Type storeType, Type styleType, bool sortProperties)
        {
        }

        /// <summary>
        /// Gets the registered properties in the order they were created.
        /// </summary>
        public IList<StyleInfoProperty> Properties
        {
            get { return properties.AsReadOnly(); }
        }

        /// <summary>
        /// Registers a new property and returns its key.
        /// </summary>
        /// <param name="type">The type of the value.</param>
        /// <param name="name">The name of the property.</param>
        public StyleInfoProperty CreateStyleInfoProperty(Type type, string name)
        {
            StyleInfoProperty sip = new StyleInfoProperty(type, name);
            properties.Add(sip);
            return sip;
        }

        internal StyleInfoProperty FindProperty(string name)
        {
            foreach (StyleInfoProperty sip in properties)
            {
                if (sip.PropertyName == name)
                {
                    return sip;
                }
            }
            return null;
        }
    }
}
