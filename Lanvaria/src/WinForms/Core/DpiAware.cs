namespace Lanvaria.WinForms.Core
{
    /// <summary>
    /// Scales sizes given for 96 dpi to the dpi of the screen, for the controls of this namespace family.
    /// </summary>
    public static class DpiAware
    {
        /// <summary>
        /// Converts a size given for 96 dpi to device units.
        /// </summary>
        public static float LogicalToDeviceUnits(float value)
        {
            return Lanvaria.Windows.Forms.DpiAware.LogicalToDeviceUnits(value);
        }
    }
}
