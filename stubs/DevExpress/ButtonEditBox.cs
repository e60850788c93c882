// Stands in for the DevExpress button editors' in-place control: a text box with buttons beside it and a drop-down
// that shows a given control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    internal class ButtonEditBox : UserControl
    {
        private ToolStripDropDown _dropDown;

        public ButtonEditBox(IEnumerable<EditorButton> buttons, bool textEditable)
        {
            BackColor = SystemColors.Window;
            Box = new TextBox
            {
                BorderStyle = System.Windows.Forms.BorderStyle.None,
                Dock = DockStyle.Fill,
                ReadOnly = !textEditable,
                BackColor = SystemColors.Window
            };
            Controls.Add(Box);
            foreach (EditorButton editorButton in buttons)
            {
                Button button = new Button
                {
                    Text = editorButton.Glyph,
                    Dock = DockStyle.Right,
                    Width = 20,
                    FlatStyle = FlatStyle.Flat,
                    TabStop = false
                };
                button.FlatAppearance.BorderSize = 0;
                button.Click += (s, e) => ButtonClick?.Invoke(this, EventArgs.Empty);
                Controls.Add(button);
            }
            if (!textEditable)
            {
                Box.MouseDown += (s, e) => ButtonClick?.Invoke(this, EventArgs.Empty);
            }
            // Alt+Down or F4 opens the drop-down, as in a combo box.
            Box.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
                {
                    ButtonClick?.Invoke(this, EventArgs.Empty);
                    e.Handled = true;
                }
            };
        }

        public TextBox Box { get; }

        /// <summary>Raised when a button is pressed, or the text is clicked when it cannot be typed.</summary>
        public event EventHandler ButtonClick;

        public bool PopupOpen => _dropDown != null;

        /// <summary>Shows the content below the editor, at least as wide as the editor; closed tells why it closed.</summary>
        public void ShowPopup(Control content, Action<ToolStripDropDownCloseReason> closed = null)
        {
            if (_dropDown != null)
            {
                return;
            }
            ToolStripControlHost host = new ToolStripControlHost(content)
            {
                AutoSize = false,
                Margin = Padding.Empty,
                Padding = Padding.Empty,
                Size = new Size(Math.Max(content.Width, Width), content.Height)
            };
            ToolStripDropDown dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(host);
            dropDown.Closed += (s, e) =>
            {
                if (_dropDown != dropDown)
                {
                    return;
                }
                _dropDown = null;
                // The content outlives the drop-down: it is shown again next time.
                dropDown.Items.Remove(host);
                closed?.Invoke(e.CloseReason);
                if (!IsDisposed)
                {
                    Box.Focus();
                }
            };
            _dropDown = dropDown;
            dropDown.Show(this, new Point(0, Height));
            content.Focus();
        }

        public void ClosePopup()
        {
            _dropDown?.Close(ToolStripDropDownCloseReason.CloseCalled);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClosePopup();
            }
            base.Dispose(disposing);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            Box.Focus();
        }
    }
}
