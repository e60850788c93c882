using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// A text box for a percentage ("12.5%"): negative and zero values get their own text colour and
    /// a read-only box its own fill.
    /// </summary>
    public class PercentTextBox : TextBoxExt
    {
        private double m_percentValue;
        private Color m_negativeColor = Color.Red;
        private Color m_zeroColor = Color.Empty;
        private Color m_readOnlyBackColor = SystemColors.Control;
        private PercentTextBoxVisualStyle m_themeStyle;

        public PercentTextBox()
        {
            this.PercentValue = 0;
        }

        /// <summary>
        /// Gets or sets the value; the text shows it followed by "%".
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(0.0)]
        public double PercentValue
        {
            get { return this.m_percentValue; }
            set { this.Text = value.ToString(CultureInfo.CurrentCulture) + "%"; }
        }

        /// <summary>
        /// Gets or sets the text colour of a negative value.
        /// </summary>
        [Category("Appearance")]
        public Color NegativeColor
        {
            get { return this.m_negativeColor; }
            set
            {
                this.m_negativeColor = value;
                this.ApplyColors();
            }
        }

        /// <summary>
        /// Gets or sets the text colour of a zero value; empty keeps the theme's text colour.
        /// </summary>
        [Category("Appearance")]
        public Color ZeroColor
        {
            get { return this.m_zeroColor; }
            set
            {
                this.m_zeroColor = value;
                this.ApplyColors();
            }
        }

        /// <summary>
        /// Gets or sets the fill of a read-only box.
        /// </summary>
        [Category("Appearance")]
        public Color ReadOnlyBackColor
        {
            get { return this.m_readOnlyBackColor; }
            set
            {
                this.m_readOnlyBackColor = value;
                this.ApplyColors();
            }
        }

        /// <summary>
        /// Gets the colours used under a visual-style theme.
        /// </summary>
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PercentTextBoxVisualStyle ThemeStyle
        {
            get
            {
                if (this.m_themeStyle == null)
                {
                    this.m_themeStyle = new PercentTextBoxVisualStyle(new PercentTextBoxStyleInfoIdentity(this));
                }
                return this.m_themeStyle;
            }
        }

        /// <summary>
        /// The theme's colours, then the value's text colour and the read-only fill.
        /// </summary>
        protected override void ApplyColors()
        {
            base.ApplyColors();
            if (this.m_percentValue < 0)
            {
                this.ForeColor = this.m_negativeColor;
            }
            else if (this.m_percentValue == 0 && !this.m_zeroColor.IsEmpty)
            {
                this.ForeColor = this.m_zeroColor;
            }
            if (this.ReadOnly)
            {
                this.BackColor = this.m_readOnlyBackColor;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            double value;
            string text = this.Text.Trim().TrimEnd('%').Trim();
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                this.m_percentValue = value;
            }
            this.ApplyColors();
            base.OnTextChanged(e);
        }

        protected override void OnReadOnlyChanged(EventArgs e)
        {
            base.OnReadOnlyChanged(e);
            this.ApplyColors();
        }
    }
}
