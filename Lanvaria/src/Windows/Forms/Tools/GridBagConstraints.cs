namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Placement of one component in the grid-bag layout: its cell, the cells it spans, its share of
    /// the extra space, its anchor and fill in the cell, and the padding around and inside it.
    /// It is written and read through GridBagConstraintsSerializationSurrogate.
    /// </summary>
    public class GridBagConstraints
    {
        public GridBagConstraints()
        {
            CellSpanX = 1;
            CellSpanY = 1;
        }

        public int GridPosX { get; set; }

        public int GridPosY { get; set; }

        public int CellSpanX { get; set; }

        public int CellSpanY { get; set; }

        public int WeightX { get; set; }

        public int WeightY { get; set; }

        public AnchorTypes Anchor { get; set; }

        public FillType Fill { get; set; }

        public Insets Insets { get; set; }

        public int IpadX { get; set; }

        public int IpadY { get; set; }

        /// <summary>
        /// True while no constraints were set for the component.
        /// </summary>
        public bool IsEmpty { get; set; }
    }
}
