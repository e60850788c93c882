/*
 * Connects a PercentTextBox to the style system. When a visual style property changes and the
 * control uses a visual-style theme, it copies the matching negative, zero or read-only back color
 * onto the control. It then repaints the control for every change and hands the change to the base
 * identity. It reports no base styles of its own.
 */
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Lanvaria.Utility;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Represents an identity for <see cref="T:Lanvaria.Windows.Forms.Tools.PercentTextBox"/>.
    /// </summary>
    public class PercentTextBoxStyleInfoIdentity : TextBoxExtStyleInfoIdentity
    {
        #region Fields

        /// <summary>
        /// The control passed to the constructor; it is not checked there, so both uses in
        /// OnStyleChanged test it for null first.
        /// </summary>
        PercentTextBox percentTextBox;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public PercentTextBoxStyleInfoIdentity(PercentTextBox PercentTextBox)
            : base(PercentTextBox)
        {
            this.percentTextBox = PercentTextBox;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Gets the base styles.
        /// PercentTextBox doesn't provide basestyles.
        /// </summary>
        /// <param name="thisStyleInfo"></param>
        /// <returns></returns>
        public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            // Returns null rather than an empty array, so this identity supplies nothing for a
            // style to inherit from.
            return null;
        }

        /// <summary>
        /// Override the OnStyleChanged() method.
        /// </summary>
        /// <param name="style"></param>
        /// <param name="sip"></param>
        public override void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
            // Colors are copied only when all three checks pass; otherwise the control's own color
            // properties are left as they are.
            if (percentTextBox != null
                && ThemeHelper.IsVisualStyleBasedTheme(this.percentTextBox)
                && style is PercentTextBoxVisualStyle)
            {
                // Matching is by property name string, so a null sip or any other property copies
                // no color but still reaches the refresh below.
                if (sip != null
                    && sip.PropertyName == "NegativeForeColor")
                {
                    this.percentTextBox.NegativeColor = (style as PercentTextBoxVisualStyle).NegativeForeColor;
                }
                else if (sip != null
                    && sip.PropertyName == "ZeroForeColor")
                {
                    this.percentTextBox.ZeroColor = (style as PercentTextBoxVisualStyle).ZeroForeColor;
                }
                else if (sip != null
                   && sip.PropertyName == "ReadOnlyBackColor")
                {
                    this.percentTextBox.ReadOnlyBackColor = (style as PercentTextBoxVisualStyle).ReadOnlyBackColor;
                }
            }

            // The refresh runs on every style change, whether or not a color was copied above.
            if (this.percentTextBox != null )
                this.percentTextBox.Refresh();

            // The base call comes last, after the control has already been updated and repainted.
            base.OnStyleChanged(style, sip);
        }
        #endregion
    }
}
