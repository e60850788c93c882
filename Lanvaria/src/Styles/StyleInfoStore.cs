using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvaria.Styles
{
    /// <summary>
    /// Holds the values that were set on a style. A value that was never set is not in the store;
    /// the style then reads it from its base styles or its default style.
    /// </summary>
    [Serializable]
    public abstract class StyleInfoStore : ISerializable, ICloneable
    {
        private Dictionary<StyleInfoProperty, object> values = new Dictionary<StyleInfoProperty, object>();

        protected StyleInfoStore()
        {
        }

        /// <summary>
        /// Reads back the values that <see cref="GetObjectData"/> wrote, by property name.
        /// </summary>
        protected StyleInfoStore(SerializationInfo info, StreamingContext context)
        {
            StaticData sd = StaticDataStore;
            foreach (SerializationEntry entry in info)
            {
                StyleInfoProperty sip = sd.FindProperty(entry.Name);
                if (sip != null)
                {
                    values[sip] = entry.Value;
                }
            }
        }

        /// <summary>
        /// Gets the properties of this store type.
        /// </summary>
        protected abstract StaticData StaticDataStore { get; }

        /// <summary>
        /// Returns true when the value was set on this store.
        /// </summary>
        public bool HasValue(StyleInfoProperty sip)
        {
            return values.ContainsKey(sip);
        }

        /// <summary>
        /// Returns true when any value was set on this store.
        /// </summary>
        internal bool IsEmpty
        {
            get { return values.Count == 0; }
        }

        internal object GetValue(StyleInfoProperty sip)
        {
            object value;
            values.TryGetValue(sip, out value);
            return value;
        }

        internal void SetValue(StyleInfoProperty sip, object value)
        {
            values[sip] = value;
        }

        /// <summary>
        /// Copies every set value into the given store.
        /// </summary>
        public void CopyTo(StyleInfoStore store)
        {
            foreach (KeyValuePair<StyleInfoProperty, object> pair in values)
            {
                store.values[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// Returns a store of the same type holding the same values.
        /// </summary>
        public virtual object Clone()
        {
            StyleInfoStore result = (StyleInfoStore)MemberwiseClone();
            result.values = new Dictionary<StyleInfoProperty, object>(values);
            return result;
        }

        /// <summary>
        /// Writes each set value under its property name. A sub-object is written as its store.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (StyleInfoProperty sip in StaticDataStore.Properties)
            {
                object value;
                if (values.TryGetValue(sip, out value))
                {
                    StyleInfoBase style = value as StyleInfoBase;
                    info.AddValue(sip.PropertyName, style != null ? style.Store : value);
                }
            }
        }
    }
}
