using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// The details pane of a message box: a read-only rich text box that the box shows or hides.
    /// </summary>
    public class MessageBoxAdvDetailsContainer : Control
    {
        private readonly RichTextBox m_richTextBox;
        private bool m_isVisible = true;

        public MessageBoxAdvDetailsContainer()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Padding = new Padding(5);
            m_richTextBox = new RichTextBox();
            m_richTextBox.ReadOnly = true;
            m_richTextBox.BorderStyle = BorderStyle.FixedSingle;
            m_richTextBox.BackColor = SystemColors.Window;
            m_richTextBox.Dock = DockStyle.Fill;
            m_richTextBox.TabStop = false;
            Controls.Add(m_richTextBox);
        }

        /// <summary>
        /// The text box that holds the details.
        /// </summary>
        [Browsable(false)]
        public RichTextBox RichTextBox
        {
            get { return m_richTextBox; }
        }

        /// <summary>
        /// Whether the pane is shown, independent of whether its form is shown yet.
        /// </summary>
        [Browsable(false)]
        public bool IsVisible
        {
            get { return m_isVisible; }
        }

        /// <summary>
        /// The panel of the message box that holds this pane.
        /// </summary>
        public Control ParentContainer { get; set; }

        /// <summary>
        /// Shows or hides the pane.
        /// </summary>
        public void ToggleVisibility(bool visible)
        {
            m_isVisible = visible;
            Visible = visible;
        }
    }
}
