// Stands in for the DevExpress button editors' in-place control: a text box with buttons beside it and a drop-down
// window that shows a given control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    internal class ButtonEditBox : UserControl
    {
        private Form _popup;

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
                if (editorButton.Kind == ButtonPredefines.Combo)
                {
                    button.Text = string.Empty;
                    button.Paint += (s, e) => ControlPaint.DrawComboButton(e.Graphics, button.ClientRectangle, ButtonState.Flat);
                }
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

        public bool PopupOpen => _popup != null;

        /// <summary>
        /// Shows the content in a drop-down window below the editor, at least as wide as the editor. Escape closes it as
        /// cancelled; hiding its window, or a click outside it, closes it normally. closed is told whether it was cancelled.
        /// </summary>
        public void ShowPopup(Control content, Action<bool> closed = null)
        {
            if (_popup != null)
            {
                return;
            }
            Form popup = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                KeyPreview = true,
                Owner = FindForm(),
                ClientSize = new Size(Math.Max(content.Width, Width), content.Height),
                Location = PointToScreen(new Point(0, Height))
            };
            content.Dock = DockStyle.Fill;
            popup.Controls.Add(content);
            bool done = false;
            Action<bool> close = cancelled =>
            {
                if (done)
                {
                    return;
                }
                done = true;
                _popup = null;
                // The content outlives the window: it is shown again next time.
                popup.Controls.Remove(content);
                popup.BeginInvoke((Action)popup.Dispose);
                closed?.Invoke(cancelled);
                if (!IsDisposed && !Disposing)
                {
                    FindForm()?.Activate();
                    Box.Focus();
                }
            };
            popup.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;
                    close(true);
                }
            };
            popup.VisibleChanged += (s, e) =>
            {
                if (!popup.Visible)
                {
                    close(false);
                }
            };
            popup.Deactivate += (s, e) => close(false);
            _popup = popup;
            popup.Show();
            // The focus goes to the content's first control that takes it, else to the content.
            if (!content.SelectNextControl(null, true, true, true, false))
            {
                content.Focus();
            }
        }

        public void ClosePopup()
        {
            _popup?.Hide();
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
