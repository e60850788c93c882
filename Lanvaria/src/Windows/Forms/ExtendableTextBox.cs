/*
 * Shows a grey banner label over a text control's text area while the control is empty and
 * unfocused. The constructor adds the label as a child of the control and hooks six control
 * events; each, like setting BannerText, re-runs UpdateBanner, which re-fits, restyles and shows
 * or hides the label. Dispose unhooks those events and removes and disposes the label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Shows the banner text in grey inside a text box while the box is empty and not focused.
    /// The text is a label laid over the box's text area; a click on it focuses the box.
    /// </summary>
    public class ExtendableTextBox : IExtendableTexBox
    {
        private readonly Control m_control;
        private readonly Label m_banner;

        public ExtendableTextBox(TextBoxBase textBox)
            : this((Control)textBox)
        {
        }

        /// <summary>
        /// Protected so subclasses can wrap controls that are not a TextBoxBase, as the combo-box
        /// variant does.
        /// </summary>
        protected ExtendableTextBox(Control control)
        {
            m_control = control;
            m_banner = new Label();
            m_banner.AutoSize = false;
            m_banner.TextAlign = ContentAlignment.MiddleLeft;
            m_banner.ForeColor = SystemColors.GrayText;
            m_banner.Cursor = Cursors.IBeam;
            // Stays hidden until UpdateBanner first decides otherwise.
            m_banner.Visible = false;
            // A click lands on the label, not the control under it, so focus is handed on; the
            // GotFocus that follows then hides the banner.
            m_banner.Click += new EventHandler(OnBannerClick);
            m_control.Controls.Add(m_banner);

            m_control.TextChanged += new EventHandler(OnControlChanged);
            m_control.GotFocus += new EventHandler(OnControlChanged);
            m_control.LostFocus += new EventHandler(OnControlChanged);
            m_control.Resize += new EventHandler(OnControlChanged);
            m_control.FontChanged += new EventHandler(OnControlChanged);
            m_control.BackColorChanged += new EventHandler(OnControlChanged);
        }

        public string BannerText
        {
            get { return m_banner.Text; }
            set
            {
                m_banner.Text = value;
                UpdateBanner();
            }
        }

        /// <summary>
        /// The part of the control's client area that shows its text.
        /// </summary>
        protected virtual Rectangle TextArea
        {
            get
            {
                Rectangle r = m_control.ClientRectangle;
                // Keeps the label off the border: a 100x20 client area gives 98x18 at (1,1).
                r.Inflate(-1, -1);
                return r;
            }
        }

        public void Dispose()
        {
            // A new delegate removes the earlier one because delegates with the same target and
            // method compare equal.
            m_control.TextChanged -= new EventHandler(OnControlChanged);
            m_control.GotFocus -= new EventHandler(OnControlChanged);
            m_control.LostFocus -= new EventHandler(OnControlChanged);
            m_control.Resize -= new EventHandler(OnControlChanged);
            m_control.FontChanged -= new EventHandler(OnControlChanged);
            m_control.BackColorChanged -= new EventHandler(OnControlChanged);
            m_control.Controls.Remove(m_banner);
            m_banner.Dispose();
        }

        private void UpdateBanner()
        {
            // Bounds, font and back colour are re-read each time because Resize, FontChanged and
            // BackColorChanged all land here.
            m_banner.Bounds = TextArea;
            m_banner.Font = m_control.Font;
            m_banner.BackColor = m_control.BackColor;
            m_banner.Visible = !string.IsNullOrEmpty(m_banner.Text) && m_control.Text.Length == 0 && !m_control.Focused;
        }

        private void OnControlChanged(object sender, EventArgs e)
        {
            UpdateBanner();
        }

        private void OnBannerClick(object sender, EventArgs e)
        {
            m_control.Focus();
        }
    }
}
