using System.ComponentModel;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Data of TabControlAdv.SelectedIndexChanging: the index about to be selected. Setting Cancel
    /// keeps the current tab.
    /// </summary>
    public class SelectedIndexChangingEventArgs : CancelEventArgs
    {
        public SelectedIndexChangingEventArgs(int newSelectedIndex)
        {
            NewSelectedIndex = newSelectedIndex;
        }

        public int NewSelectedIndex { get; }
    }

    public delegate void SelectedIndexChangingEventHandler(object sender, SelectedIndexChangingEventArgs e);
}
