using System.ComponentModel;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Represents the advanced tooltip; its style identity repaints it through Refresh.
    /// </summary>
    [ToolboxItem(false)]
    public class ToolTipAdv : Control
    {
    }
}
