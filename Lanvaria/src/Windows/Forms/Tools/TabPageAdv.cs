/*
 * Adds an image, an image size (16 by 16 unless set), a close-button flag and a theme flag to a
 * standard tab page.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// A page of TabControlAdv.
    /// </summary>
    public class TabPageAdv : TabPage
    {
        public Image Image { get; set; }

        public Size ImageSize { get; set; } = new Size(16, 16);

        public bool ShowCloseButton { get; set; }

        public bool ThemesEnabled { get; set; }
    }
}
