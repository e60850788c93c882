using System;
using System.Reflection;

namespace Lanvaria.Styles
{
    /// <summary>
    /// A style that can be held as the value of a property of another style.
    /// </summary>
    public abstract class StyleInfoSubObjectBase : StyleInfoBase, IStyleInfoSubObject
    {
        protected StyleInfoSubObjectBase(StyleInfoStore store) : base(store)
        {
        }

        protected StyleInfoSubObjectBase(StyleInfoSubObjectIdentity identity, StyleInfoStore store) : base(identity, store)
        {
        }

        /// <summary>
        /// Returns a copy of this style, with a copy of its values, owned by the given style.
        /// </summary>
        public virtual IStyleInfoSubObject MakeCopy(StyleInfoBase newOwner, StyleInfoProperty sip)
        {
            return (IStyleInfoSubObject)Create(GetType(), newOwner.CreateSubObjectIdentity(sip), (StyleInfoStore)Store.Clone());
        }

        /// <summary>
        /// Creates a style of the given type through its (identity, store) constructor.
        /// </summary>
        internal static StyleInfoBase Create(Type styleType, StyleInfoSubObjectIdentity identity, StyleInfoStore store)
        {
            foreach (ConstructorInfo ctor in styleType.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] ps = ctor.GetParameters();
                if (ps.Length == 2 && ps[0].ParameterType.IsInstanceOfType(identity) && ps[1].ParameterType.IsInstanceOfType(store))
                {
                    return (StyleInfoBase)ctor.Invoke(new object[] { identity, store });
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The base of the visual styles of the controls.
    /// </summary>
    public abstract class VisualStyleBase : StyleInfoSubObjectBase
    {
        protected VisualStyleBase(StyleInfoStore store) : base(store)
        {
        }

        protected VisualStyleBase(StyleInfoSubObjectIdentity identity, StyleInfoStore store) : base(identity, store)
        {
        }
    }
}
