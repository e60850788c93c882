using Lanvaria.Styles;
using Lanvaria.Windows.Forms.Tools;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Represents the style info identity of the GroupBar.
    /// </summary>
    public class GroupBarStyleInfoIdentity : StyleInfoSubObjectIdentity
    {
        // Member variables.
        private GroupBar groupBar;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="groupBar">The GroupBar control that the identity applies to.</param>
        public GroupBarStyleInfoIdentity(GroupBar groupBar)
            : base(null, null)
        {
            this.groupBar = groupBar;
        }

        /// <summary>
        /// Gets the inherited style objects.
        /// </summary>
        public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            return null;
        }

        /// <summary>
        /// Called when style changed; repaints the GroupBar.
        /// </summary>
        public override void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
            if (this.groupBar != null)
                this.groupBar.Refresh();

            base.OnStyleChanged(style, sip);
        }
    }
}
