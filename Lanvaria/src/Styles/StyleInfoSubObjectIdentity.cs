namespace Lanvaria.Styles
{
    /// <summary>
    /// Links a style to whatever holds it: a control, or the style it is a sub-object of.
    /// </summary>
    public abstract class StyleInfoSubObjectIdentity
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">The style holding the sub-object, or null.</param>
        /// <param name="sip">The property of the owner that holds the sub-object, or null.</param>
        protected StyleInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip)
        {
            this.Owner = owner;
            this.Sip = sip;
        }

        /// <summary>
        /// Gets the style holding the sub-object.
        /// </summary>
        public StyleInfoBase Owner { get; }

        /// <summary>
        /// Gets the property of the owner that holds the sub-object.
        /// </summary>
        public StyleInfoProperty Sip { get; }

        /// <summary>
        /// Gets the styles a value is inherited from before the default style; null for none.
        /// </summary>
        public virtual IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            return null;
        }

        /// <summary>
        /// Called after a value of the style changed. A sub-object passes the change on to its
        /// owner, which then holds the sub-object as its own value.
        /// </summary>
        public virtual void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
            if (Owner != null && Sip != null)
            {
                Owner.OnSubObjectChanged(Sip, style);
            }
        }
    }

    /// <summary>
    /// The identity of a sub-object held by an owner style.
    /// </summary>
    public class CachedStyleInfoSubObjectIdentity : StyleInfoSubObjectIdentity
    {
        public CachedStyleInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip) : base(owner, sip)
        {
        }
    }
}
