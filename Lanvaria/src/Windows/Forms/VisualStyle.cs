namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// The look a control draws itself with. Each value appears once.
    /// </summary>
    public enum VisualStyle
    {
        Default,
        OfficeXP,
        Office2003,
        Office2007,
        Office2007Outlook,
        Office2010,
        Metro,
        Office2016Colorful,
        Office2016White,
        Office2016DarkGray,
        Office2016Black,
        VS2005,
        VS2010
    }

    /// <summary>
    /// The state of a drop-down button.
    /// </summary>
    public enum ButtonsState
    {
        None,
        DropDownButtonHot,
        DropDownButtonPushed
    }

    /// <summary>
    /// The colour schemes of the scroll bars the controls draw themselves.
    /// </summary>
    public enum ScrollBarCustomDrawStyles
    {
        None,
        BLUE
    }
}
