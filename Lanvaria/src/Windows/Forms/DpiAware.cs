using System;
using System.Drawing;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Scales sizes given for 96 dpi to the dpi of the screen.
    /// </summary>
    public static class DpiAware
    {
        private static float dpi;

        /// <summary>
        /// Gets the horizontal dpi of the screen.
        /// </summary>
        public static float GetCurrentDpi()
        {
            if (dpi == 0)
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    dpi = g.DpiX;
                }
            }
            return dpi;
        }

        /// <summary>
        /// Converts a size given for 96 dpi to device units.
        /// </summary>
        public static float LogicalToDeviceUnits(float value)
        {
            return value * GetCurrentDpi() / 96f;
        }
    }
}
