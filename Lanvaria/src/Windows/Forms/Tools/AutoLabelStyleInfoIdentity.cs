using System.Windows.Forms;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Represents the style info identity of the auto label: a change of the style repaints it.
    /// </summary>
    public class AutoLabelStyleInfoIdentity : StyleInfoSubObjectIdentity
    {
        private Control control;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="control">The control the identity applies to; may be null.</param>
        public AutoLabelStyleInfoIdentity(Control control)
            : base(null, null)
        {
            this.control = control;
        }

        /// <summary>
        /// Gets the inherited style objects; null means none.
        /// </summary>
        public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            return null;
        }

        /// <summary>
        /// Called when the style changed.
        /// </summary>
        public override void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
            if (this.control != null)
            {
                this.control.Refresh();
            }

            base.OnStyleChanged(style, sip);
        }
    }
}
