using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// The identity of a splitter sub-style held by its owner style.
    /// </summary>
    public class SplitterControlInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
    {
        public SplitterControlInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip) : base(owner, sip)
        {
        }
    }
}
