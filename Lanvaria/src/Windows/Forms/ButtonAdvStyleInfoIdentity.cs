using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Represents the style info identity of the button.
    /// </summary>
    public class ButtonAdvStyleInfoIdentity : StyleInfoSubObjectIdentity
    {
        // Member variables.
        private ButtonAdv ButtonAdv;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="button">The button control that the identity applies to.</param>
        public ButtonAdvStyleInfoIdentity(ButtonAdv button)
            : base(null, null)
        {
            // May be null. OnStyleChanged then skips the repaint and still calls the base.
            this.ButtonAdv = button;
        }

        /// <summary>
        /// Gets the inherited style objects.
        /// </summary>
        /// <param name="thisStyleInfo">The style info object itself</param>
        /// <returns>The inherited style objects.</returns>
        public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            // Returning null means this identity supplies no parent styles to inherit from.
            return null;
        }

        /// <summary>
        /// Called when style changed.
        /// </summary>
        /// <param name="style">The style info base object.</param>
        /// <param name="sip">The style info property.</param>
        public override void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
            // Refresh the button.
            if (this.ButtonAdv != null)
            {
                // Control.Refresh invalidates and repaints at once. Each single property change
                // therefore costs a full synchronous repaint of the button and its children.
                this.ButtonAdv.Refresh();
            }

            // Call the base class.
            base.OnStyleChanged(style, sip);
        }
    }
}
