namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// How a popup was closed.
    /// </summary>
    public enum PopupCloseType
    {
        /// <summary>Closed in code.</summary>
        Deactivated,
        /// <summary>Closed by a click outside it.</summary>
        Canceled,
        /// <summary>Closed by choosing an entry.</summary>
        Done
    }
}
