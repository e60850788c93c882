/*
 * Two small forms for the editor: a borderless, topmost tip window that sizes itself to a measured
 * text and paints it, and an options dialog for four editor settings. ShowTip stores the text,
 * sets the window's bounds from the measured size, and on first show hands the focus back so the
 * tip does not keep it; OnPaint then draws the stored text and a one-pixel border. The dialog
 * copies the settings from an EditControl in its constructor and writes them back in OnClosed,
 * only when it closed with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Edit.Implementation.ToolTipping
{
    /// <summary>A small window showing a tooltip text near a screen point.</summary>
    public class ToolTipWindow : Form
    {
        /// <summary>
        /// Text painted by OnPaint; only ShowTip sets it, and it turns a null argument into the
        /// empty string.
        /// </summary>
        private string m_text = string.Empty;

        public ToolTipWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            // Manual start position lets ShowTip place the window through Bounds instead of the
            // system choosing a place.
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            BackColor = Color.FromArgb(249, 249, 249);
            // OnPaint clears and draws the whole window itself, so the background erase is skipped
            // and double buffering keeps the tip from flickering.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        public bool UseXPStyle { get; set; } = true;
        public bool UseXPStyleBorder { get; set; } = true;
        public EditControlStyle Style { get; set; }
        public Color BorderColor { get; set; } = Color.FromArgb(212, 212, 212);
        public Font TipFont { get; set; } = SystemFonts.DefaultFont;

        /// <summary>
        /// Show then displays the tip without activating it, so the editor's window stays active.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        /// <summary>Shows the text with its top-left corner at a screen point.</summary>
        public void ShowTip(string text, Point screenLocation, Control owner)
        {
            m_text = text ?? string.Empty;
            // Measured with NoPrefix, the same flag OnPaint draws with, so an ampersand counts as
            // a plain character in both and the size matches the drawing.
            Size size = TextRenderer.MeasureText(m_text, TipFont, Size.Empty, TextFormatFlags.NoPrefix);
            // Adds 12 px to the width and 10 px to the height around the text drawn at (5, 4): a
            // 100 x 15 text gives a 112 x 25 window with room for the border. The top-left corner
            // is the given screen point unchanged.
            Bounds = new Rectangle(screenLocation, new Size(size.Width + 12, size.Height + 10));
            if (!Visible)
            {
                // Showing may take the focus: it goes back to the control that had it, else to the owner.
                Control focused = owner?.FindForm()?.ActiveControl;
                // Descends through nested containers to the innermost active control: a form whose
                // active control is a panel whose active control is the editor yields the editor.
                while (focused is ContainerControl inner && inner.ActiveControl != null)
                {
                    focused = inner.ActiveControl;
                }
                // The focused control is found before Show so it can get the focus back right
                // after; an already visible tip skips this and is only moved and repainted.
                Show();
                (focused ?? owner)?.Focus();
            }
            // Repaints even when already visible, since the text may change while the size stays
            // the same.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            // Black text only for the BLACK style; every other style uses the system tooltip text
            // colour.
            Color fore = Style == EditControlStyle.BLACK ? Color.Black : SystemColors.InfoText;
            TextRenderer.DrawText(e.Graphics, m_text, TipFont, new Point(5, 4), fore, TextFormatFlags.NoPrefix);
            using (Pen pen = new Pen(BorderColor))
            {
                // Width - 1 and Height - 1 because DrawRectangle draws its right and bottom edges
                // inclusive; without them those edges would fall outside the window.
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}

namespace Lanvaria.Windows.Forms.Edit.Dialogs.Options
{
    using Lanvaria.Windows.Forms.Edit.Enums;

    /// <summary>The editor options: tab size, line numbers, current line highlight, guides, zoom.</summary>
    public class ControlOptions : Form
    {
        private readonly EditControl m_edit;
        /// <summary>
        /// NumericUpDown throws when Value is set outside Minimum..Maximum, so the constructor
        /// clamps the editor's tab size into 1..16 first.
        /// </summary>
        private readonly NumericUpDown m_tabSize = new NumericUpDown { Minimum = 1, Maximum = 16 };
        private readonly CheckBox m_lineNumbers = new CheckBox { Text = "Line numbers", AutoSize = true };
        private readonly CheckBox m_highlight = new CheckBox { Text = "Highlight current line", AutoSize = true };
        private readonly CheckBox m_guides = new CheckBox { Text = "Indentation guides", AutoSize = true };

        public ControlOptions(EditControl edit)
        {
            m_edit = edit;
            Text = "Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 170);
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            panel.Controls.Add(new Label { Text = "Tab size", AutoSize = true });
            panel.Controls.Add(m_tabSize);
            panel.Controls.Add(m_lineNumbers);
            panel.Controls.Add(m_highlight);
            panel.Controls.Add(m_guides);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            panel.Controls.Add(ok);
            Controls.Add(panel);
            AcceptButton = ok;
            // With a null editor the fields keep their defaults, and OnClosed writes nothing back.
            if (edit != null)
            {
                // A tab size of 20 shows as 16, and on OK the 16 is written back to the editor.
                m_tabSize.Value = Math.Max(1, Math.Min(16, edit.TabSize));
                m_lineNumbers.Checked = edit.ShowLineNumbers;
                m_highlight.Checked = edit.HighlightCurrentLine;
                m_guides.Checked = edit.ShowIndentationGuidelines;
            }
        }

        public EditControlStyle Style { get; set; }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Applied only when the dialog closed with OK, through the button or Enter via
            // AcceptButton; any other close leaves the editor unchanged.
            if (DialogResult == DialogResult.OK && m_edit != null)
            {
                // The decimal Value lies within 1..16, so the cast gives a valid tab width.
                m_edit.TabSize = (int)m_tabSize.Value;
                m_edit.ShowLineNumbers = m_lineNumbers.Checked;
                m_edit.HighlightCurrentLine = m_highlight.Checked;
                m_edit.ShowIndentationGuidelines = m_guides.Checked;
            }
        }
    }
}
