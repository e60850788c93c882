using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Helper
{
    /// <summary>
    /// Sets the context menu of a control.
    /// </summary>
    public static class ContextMenuHelper
    {
        public static void SetContextMenu(Control control, ContextMenuStrip menu)
        {
            control.ContextMenuStrip = menu;
        }
    }
}
