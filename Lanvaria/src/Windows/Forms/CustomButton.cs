namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// A button with a caption the caller chose, as a message box builds for its custom buttons.
    /// </summary>
    internal class CustomButton : ButtonAdv
    {
        /// <summary>
        /// True for a button made from a custom caption.
        /// </summary>
        internal bool IsCustomButton { get; set; }
    }
}
