using System.Drawing;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Colours of the Metro look: the form background and the background a blank button takes to
    /// blend into it.
    /// </summary>
    public class MetroColorTable
    {
        private Color m_formBackground = Color.White;
        private Color m_backColor = Color.White;

        /// <summary>
        /// Background of a Metro form.
        /// </summary>
        public Color FormBackground
        {
            get { return m_formBackground; }
            set { m_formBackground = value; }
        }

        /// <summary>
        /// Background of the content area.
        /// </summary>
        public Color BackColor
        {
            get { return m_backColor; }
            set { m_backColor = value; }
        }

        /// <summary>
        /// The table of an Office 2007 colour scheme: white for Blue, near black for Black.
        /// </summary>
        internal static MetroColorTable FromScheme(Office2007Theme scheme)
        {
            MetroColorTable table = new MetroColorTable();
            if (scheme == Office2007Theme.Black)
            {
                table.FormBackground = Color.FromArgb(38, 38, 38);
                table.BackColor = Color.FromArgb(38, 38, 38);
            }
            return table;
        }
    }
}
