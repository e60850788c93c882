using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Represents the style info identity of a message box.
    /// </summary>
    public class MessageBoxAdvStyleInfoIdentity : StyleInfoSubObjectIdentity
    {
        private MetroForm messageBox;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="messageBox">The message box form that the identity applies to; may be null.</param>
        public MessageBoxAdvStyleInfoIdentity(MetroForm messageBox)
            : base(null, null)
        {
            this.messageBox = messageBox;
        }

        /// <summary>
        /// Gets the inherited style objects; a message box style inherits from none.
        /// </summary>
        public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            return null;
        }

        /// <summary>
        /// Repaints the message box when its style changes.
        /// </summary>
        public override void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
            if (this.messageBox != null)
            {
                this.messageBox.Refresh();
            }

            base.OnStyleChanged(style, sip);
        }
    }
}
