/*
 * Holds grid layout data: column and row counts, a start point, and per-column and per-row minimum
 * sizes and weights.
 */
using System;

namespace Lanvaria.Windows.Forms.Tools
{
    [Serializable]
    public class GridBagLayoutInfo
    {
        public GridBagLayoutInfo()
        {
            // All four arrays have a fixed 512 slots, so any index of 512 or more throws.
            this.minWidth = new int[512];
            this.minHeight = new int[512];
            this.weightX = new double[512];
            this.weightY = new double[512];
        }

        public int columns;

        public int rows;

        public int startX;

        public int startY;

        public int[] minWidth;

        public int[] minHeight;

        public double[] weightX;

        public double[] weightY;
    }
}
