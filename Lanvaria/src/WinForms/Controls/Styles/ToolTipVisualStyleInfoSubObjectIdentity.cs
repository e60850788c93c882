/*
 * Identity type that ToolTipVisualStyle creates to record an owner style and a property key; it
 * adds nothing beyond its cached base.
 */
namespace Lanvaria.WinForms.Controls.Styles
{
    using Lanvaria.Styles;

    /// <summary>
    /// Implements a StyleInfoSubObjectIdentity subclass..
    /// </summary>
    public class ToolTipVisualStyleInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
    {
        public ToolTipVisualStyleInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip) :
            base(owner, sip)
        {
        }
    }
}
