/*
 * Top-level identity that wraps a ColorUIControl. It passes a null owner and property to its base,
 * reports no base styles from GetBaseStyles, and forwards style changes to the base handler
 * unchanged.
 */
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    public class ColorUIControlStyleInfoIdentity : StyleInfoSubObjectIdentity
    {
        ColorUIControl colorUI;
        public ColorUIControlStyleInfoIdentity(ColorUIControl colorUIControl)
            : base(null, null)
        {
            this.colorUI = colorUIControl;
        }
        #region Public API
        public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            return null;
        }

        public override void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
            base.OnStyleChanged(style, sip);
        }
        #endregion
    }
}
