namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Names the docking-window look of the tabs; TabControlAdv.TabStyle takes its type.
    /// </summary>
    public class TabRendererDockingWhidbey
    {
    }
}
