using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// A form in the Metro look: its background follows the colour scheme's table, and it carries
    /// the caption settings (alignment, font, bar height) and the drop shadow of its window.
    /// </summary>
    public class MetroForm : Form
    {
        private const int CS_DROPSHADOW = 0x20000;

        private HorizontalAlignment m_captionAlign = HorizontalAlignment.Left;
        private Font m_captionFont = SystemFonts.CaptionFont;
        private int m_captionBarHeight = SystemInformation.CaptionHeight;
        private bool m_dropShadow;
        private Office2007Theme m_colorScheme = Office2007Theme.Blue;
        private MetroColorTable m_colorTable = MetroColorTable.FromScheme(Office2007Theme.Blue);

        public MetroForm()
        {
            BackColor = m_colorTable.FormBackground;
        }

        /// <summary>
        /// Alignment of the caption text.
        /// </summary>
        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment CaptionAlign
        {
            get { return m_captionAlign; }
            set
            {
                m_captionAlign = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Font of the caption text; the form measures its caption with it.
        /// </summary>
        public Font CaptionFont
        {
            get { return m_captionFont; }
            set
            {
                m_captionFont = value ?? SystemFonts.CaptionFont;
                Invalidate();
            }
        }

        /// <summary>
        /// Height of the caption bar.
        /// </summary>
        public int CaptionBarHeight
        {
            get { return m_captionBarHeight; }
            set
            {
                m_captionBarHeight = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Whether the window casts a shadow. It takes effect when the window is created.
        /// </summary>
        [DefaultValue(false)]
        public bool DropShadow
        {
            get { return m_dropShadow; }
            set
            {
                if (m_dropShadow == value)
                    return;
                m_dropShadow = value;
                if (IsHandleCreated)
                    RecreateHandle();
            }
        }

        /// <summary>
        /// Colour scheme; setting it takes the scheme's colour table and its background.
        /// </summary>
        [DefaultValue(Office2007Theme.Blue)]
        public Office2007Theme ColorScheme
        {
            get { return m_colorScheme; }
            set
            {
                m_colorScheme = value;
                m_colorTable = MetroColorTable.FromScheme(value);
                BackColor = m_colorTable.FormBackground;
            }
        }

        /// <summary>
        /// Colours of the current scheme.
        /// </summary>
        [Browsable(false)]
        public MetroColorTable ColorTable
        {
            get { return m_colorTable; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (m_dropShadow)
                    cp.ClassStyle |= CS_DROPSHADOW;
                return cp;
            }
        }

        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new MetroFormAccessibility(this);
        }
    }
}
