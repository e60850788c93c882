using System.ComponentModel;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Represents the colour picker whose visual style ColorUIControlVisualStyle describes.
    /// </summary>
    [ToolboxItem(false)]
    public class ColorUIControl : UserControl
    {
    }
}
