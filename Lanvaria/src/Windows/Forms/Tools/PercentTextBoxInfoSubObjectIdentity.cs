using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Lanvaria.Utility;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Represents an identity for <see cref="T:Lanvaria.Windows.Forms.Tools.PercentTextBox"/>Info subobject style.
    /// </summary>
    public class PercentTextBoxInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PercentTextBoxInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip)
            : base(owner, sip)
        {
        }
    }
}
