using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// The in-place editor for renaming an item. Enter or leaving the box commits the text; Esc
    /// cancels. Either way RenameComplete is raised once and the box hides.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class RenameTextBox : TextBox
    {
        private bool bRenaming;

        public event RenameCompleteEventHandler RenameComplete;

        public RenameTextBox()
        {
            Visible = false;
            BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Shows the box over bounds with text selected and focuses it.
        /// </summary>
        public void BeginRename(Rectangle bounds, string text)
        {
            Bounds = bounds;
            Text = text;
            bRenaming = true;
            Visible = true;
            BringToFront();
            Focus();
            SelectAll();
        }

        /// <summary>
        /// Ends the rename; cancel reports a null name.
        /// </summary>
        public void EndRename(bool cancel)
        {
            if (!bRenaming)
                return;
            bRenaming = false;
            Visible = false;
            if (RenameComplete != null)
                RenameComplete(this, new RenameCompleteEventArgs(cancel ? null : Text));
        }

        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData == Keys.Enter || keyData == Keys.Escape)
                return true;
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                EndRename(false);
                return;
            }
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                EndRename(true);
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            EndRename(false);
        }
    }
}
