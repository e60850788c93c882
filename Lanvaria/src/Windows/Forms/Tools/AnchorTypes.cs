namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Where a component smaller than its grid cell is placed in the cell.
    /// </summary>
    public enum AnchorTypes
    {
        Center,
        North,
        NorthEast,
        East,
        SouthEast,
        South,
        SouthWest,
        West,
        NorthWest
    }
}
