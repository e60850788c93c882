using System;
using System.Collections.Generic;

namespace Lanvaria.Styles
{
    /// <summary>
    /// A style: typed accessors over a <see cref="StyleInfoStore"/>. A value not set in the store
    /// is read from the identity's base styles, then from the default style.
    /// </summary>
    public abstract class StyleInfoBase : IStyleInfo, IDisposable
    {
        // Per-owner copies of inherited sub-objects, so that a write never reaches the default.
        private Dictionary<StyleInfoProperty, StyleInfoBase> inheritedSubObjects;

        protected StyleInfoBase(StyleInfoStore store) : this(null, store)
        {
        }

        protected StyleInfoBase(StyleInfoSubObjectIdentity identity, StyleInfoStore store)
        {
            this.Identity = identity;
            this.Store = store;
        }

        /// <summary>
        /// Gets the identity that is told about changes.
        /// </summary>
        public StyleInfoSubObjectIdentity Identity { get; }

        /// <summary>
        /// Gets the store holding the values set on this style.
        /// </summary>
        protected internal StyleInfoStore Store { get; }

        /// <summary>
        /// Gets whether any value was set on this style.
        /// </summary>
        public bool IsChanged
        {
            get { return !Store.IsEmpty; }
        }

        /// <summary>
        /// Returns true when the value was set on this style itself.
        /// </summary>
        public bool HasValue(StyleInfoProperty sip)
        {
            return Store.HasValue(sip);
        }

        /// <summary>
        /// Gets the style that supplies the values not set on this style.
        /// </summary>
        protected internal virtual StyleInfoBase GetDefaultStyle()
        {
            return null;
        }

        /// <summary>
        /// Creates the identity of a sub-object held in the given property.
        /// </summary>
        public virtual StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            return new CachedStyleInfoSubObjectIdentity(this, sip);
        }

        /// <summary>
        /// Gets a value: the one set on this style, else the one of a base style, else the one
        /// of the default style; a value type nobody set reads as its default.
        /// </summary>
        public object GetValue(StyleInfoProperty sip)
        {
            if (Store.HasValue(sip))
            {
                object own = Store.GetValue(sip);
                StyleInfoBase sub = AsSubObject(sip, own);
                if (sub != null && !IsOwnSubObject(sub, sip))
                {
                    // A cloned store shares sub-objects with the original: take a copy of our own.
                    sub = (StyleInfoBase)((StyleInfoSubObjectBase)sub).MakeCopy(this, sip);
                    Store.SetValue(sip, sub);
                }
                return sub != null ? sub : own;
            }

            StyleInfoBase cached;
            if (inheritedSubObjects != null && inheritedSubObjects.TryGetValue(sip, out cached))
            {
                return cached;
            }

            object value;
            if (!TryGetInheritedValue(sip, out value))
            {
                return sip.PropertyType != null && sip.PropertyType.IsValueType ? Activator.CreateInstance(sip.PropertyType) : null;
            }

            StyleInfoSubObjectBase inherited = AsSubObject(sip, value) as StyleInfoSubObjectBase;
            if (inherited != null)
            {
                StyleInfoBase copy = (StyleInfoBase)inherited.MakeCopy(this, sip);
                if (inheritedSubObjects == null)
                {
                    inheritedSubObjects = new Dictionary<StyleInfoProperty, StyleInfoBase>();
                }
                inheritedSubObjects[sip] = copy;
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Sets a value on this style and tells the identity. A sub-object that belongs to another
        /// owner is stored as a copy.
        /// </summary>
        public void SetValue(StyleInfoProperty sip, object value)
        {
            StyleInfoSubObjectBase sub = AsSubObject(sip, value) as StyleInfoSubObjectBase;
            if (sub != null && !IsOwnSubObject(sub, sip))
            {
                value = sub.MakeCopy(this, sip);
            }
            if (inheritedSubObjects != null)
            {
                inheritedSubObjects.Remove(sip);
            }
            Store.SetValue(sip, value);
            if (Identity != null)
            {
                Identity.OnStyleChanged(this, sip);
            }
        }

        /// <summary>
        /// A sub-object of this style changed: it is from now on a value set on this style.
        /// </summary>
        internal void OnSubObjectChanged(StyleInfoProperty sip, StyleInfoBase subObject)
        {
            if (!Store.HasValue(sip) || !ReferenceEquals(Store.GetValue(sip), subObject))
            {
                if (inheritedSubObjects != null)
                {
                    inheritedSubObjects.Remove(sip);
                }
                Store.SetValue(sip, subObject);
            }
            if (Identity != null)
            {
                Identity.OnStyleChanged(this, sip);
            }
        }

        private bool TryGetInheritedValue(StyleInfoProperty sip, out object value)
        {
            IStyleInfo[] baseStyles = Identity != null ? Identity.GetBaseStyles(this) : null;
            if (baseStyles != null)
            {
                foreach (IStyleInfo baseStyle in baseStyles)
                {
                    StyleInfoBase style = baseStyle as StyleInfoBase;
                    if (style != null && style.HasValue(sip))
                    {
                        value = style.GetValue(sip);
                        return true;
                    }
                }
            }

            StyleInfoBase defaultStyle = GetDefaultStyle();
            if (defaultStyle != null && !ReferenceEquals(defaultStyle, this))
            {
                value = defaultStyle.GetValue(sip);
                return true;
            }
            value = null;
            return false;
        }

        private StyleInfoBase AsSubObject(StyleInfoProperty sip, object value)
        {
            StyleInfoBase style = value as StyleInfoBase;
            if (style == null && value is StyleInfoStore && sip.PropertyType != null)
            {
                // A sub-object read back by deserialization comes as its store.
                style = StyleInfoSubObjectBase.Create(sip.PropertyType, CreateSubObjectIdentity(sip), (StyleInfoStore)value);
                if (style != null)
                {
                    Store.SetValue(sip, style);
                }
            }
            return style;
        }

        private bool IsOwnSubObject(StyleInfoBase sub, StyleInfoProperty sip)
        {
            return sub.Identity != null && ReferenceEquals(sub.Identity.Owner, this) && ReferenceEquals(sub.Identity.Sip, sip);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
