using System.ComponentModel;
using Lanvaria.Windows.Forms.Core;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// The base of the controls that host scrolling panes.
    /// </summary>
    [ToolboxItem(false)]
    public class ScrollControl : BaseControl
    {
    }
}
