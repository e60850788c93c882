using System.ComponentModel;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Represents a caption label whose mouse events carry LabelMouse*EventArgs.
    /// </summary>
    [ToolboxItem(false)]
    public class CaptionLabel : Label
    {
    }
}
