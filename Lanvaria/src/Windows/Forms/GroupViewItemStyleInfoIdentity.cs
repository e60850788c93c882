/*
 * Provides a style identity with no base styles and passes every style change on to the base
 * identity's handling.
 */
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    public class GroupViewItemStyleInfoIdentity : StyleInfoSubObjectIdentity
    {
        public GroupViewItemStyleInfoIdentity()
            : base(null, null)
        {

        }

        public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            // Returns null instead of an array, so callers get no base styles.
            return null;
        }

        public override void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
            base.OnStyleChanged(style, sip);
        }
    }
}
