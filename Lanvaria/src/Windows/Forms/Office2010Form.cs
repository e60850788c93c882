using System.ComponentModel;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// A form carrying the alignment of its caption text; accessibility clients see it through
    /// Office2010FormAccessibility.
    /// </summary>
    public class Office2010Form : Form
    {
        private HorizontalAlignment m_captionAlign = HorizontalAlignment.Left;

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

        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new Office2010FormAccessibility(this);
        }
    }
}
