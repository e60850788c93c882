/*
 * Ties a ToolTipAdv to the style system, so that any style change refreshes the tooltip before the
 * base identity handles the change. It supplies no base styles, so nothing is inherited from other
 * styles.
 */
namespace Lanvaria.Windows.Forms
{
    public class ToolTipAdvStyleInfoIdentity : Lanvaria.Styles.StyleInfoSubObjectIdentity
    {
        private ToolTipAdv toolTipAdv;
        public ToolTipAdvStyleInfoIdentity(ToolTipAdv ToolTip)
            : base(null, null)
        {
            toolTipAdv = ToolTip;
        }

        #region StyleUIDManager Members

        public override Lanvaria.Styles.IStyleInfo[] GetBaseStyles(Lanvaria.Styles.IStyleInfo thisStyleInfo)
        {
            return null;
        }

        public override void OnStyleChanged(Lanvaria.Styles.StyleInfoBase style, Lanvaria.Styles.StyleInfoProperty sip)
        {
            if (toolTipAdv != null)
            {
                // The refresh runs before the base call, and is skipped when the identity was
                // built with a null tooltip.
                toolTipAdv.Refresh();
            }
            base.OnStyleChanged(style, sip);
        }

        #endregion
    }
}
