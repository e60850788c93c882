/*
 * Defines the style object for PercentTextBox on top of the text box style store. It adds
 * negative, zero and read-only back colors, each kept as a property in TextBoxExtStyleInfoStore.
 * One lazily built shared instance, returned by DefaultStyle and GetDefaultStyle, holds the
 * default values for every color, the font and the corner radius. Sub-objects get
 * PercentTextBoxInfoSubObjectIdentity identities. The ShouldSerialize methods report a color only
 * when the store holds an explicit value for it.
 */
using System.Drawing;
using System.ComponentModel;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Lanvaria.Utility;
namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Represents the style of <see cref="T:Lanvaria.Windows.Forms.Tools.PercentTextBox"/>.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PercentTextBoxVisualStyle : TextBoxExtVisualStyle
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public PercentTextBoxVisualStyle()
            : base(new TextBoxExtStyleInfoStore())
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PercentTextBoxVisualStyle(TextBoxExtStyleInfoStore store)
            : base(store)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PercentTextBoxVisualStyle(PercentTextBoxStyleInfoIdentity identity)
            : base(identity, new TextBoxExtStyleInfoStore())
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PercentTextBoxVisualStyle(PercentTextBoxStyleInfoIdentity identity, TextBoxExtStyleInfoStore store)
            : base(identity, store)
        {
        }
        #endregion
        #region Statics
        /// <summary>
        /// Backing field for DefaultStyle; it stays null until the property is first read.
        /// </summary>
        private static PercentTextBoxVisualStyle defaultStyle;
        /// <summary>
        /// Gets the default TextBox style at design time.
        /// </summary>
        public static PercentTextBoxVisualStyle DefaultStyle
        {
            get
            {
                // The first read builds and fills the instance, and every later read returns that
                // same object.
                if (defaultStyle == null)
                {
                    // Built with the parameterless constructor, so the default style gets its own
                    // new store and no identity.
                    defaultStyle = new PercentTextBoxVisualStyle();
                    defaultStyle.BackColor = Color.White;
                    // Colors are parsed from HTML hex notation by ColorTranslator.FromHtml.
                    defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");

                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.FocusedBorderColor = ColorTranslator.FromHtml("#0078d4");
                    defaultStyle.DisabledBorderColor = ColorTranslator.FromHtml("#E6E6E6");
                    defaultStyle.HoverBorderColor = ColorTranslator.FromHtml("#71afe5");

                    defaultStyle.DisabledBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.DisabledForeColor = ColorTranslator.FromHtml("#ABABAB");

                    defaultStyle.CornerRadius = 0;

                    defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);

                    // The three percent-specific colors are set here as well, so the default style
                    // holds a value for each property that the identity copies onto the control.
                    defaultStyle.NegativeForeColor = ColorTranslator.FromHtml("#ED2300");
                    defaultStyle.ZeroForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.ReadOnlyBackColor= ColorTranslator.FromHtml("#F3F3F3");
                }

                return defaultStyle;
            }
        }
        #endregion

        #region 數值顏色
        /// <summary>
        /// Gets or sets the fore color of the <see cref="PercentTextBox"/> when Value is Negative.
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Specifies the fore color of the textbox when text value is negative.")]
        public Color NegativeForeColor
        {
            get
            {
                // The value is read through GetValue from the store property and cast to Color.
                return (Color)GetValue(TextBoxExtStyleInfoStore.NegativeForeColorProperty);
            }
            set
            {
                // Writes the color into the store under NegativeForeColorProperty, which makes
                // ShouldSerializeNegativeForeColor return true.
                SetValue(TextBoxExtStyleInfoStore.NegativeForeColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the fore color of the <see cref="PercentTextBox"/> when Value is Zero.
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Specifies the fore color of the textbox when text value is zero.")]
        public Color ZeroForeColor
        {
            get
            {
                return (Color)GetValue(TextBoxExtStyleInfoStore.ZeroForeColorProperty);
            }
            set
            {
                SetValue(TextBoxExtStyleInfoStore.ZeroForeColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the back color of the <see cref="PercentTextBox"/> when ReadOnly is True.
        /// </summary>
        [ThemeStudio]
        [Description("Specifies the back color of the textbox when text value is read only.")]
        public Color ReadOnlyBackColor
        {
            get
            {
                return (Color)GetValue(TextBoxExtStyleInfoStore.ReadOnlyBackColorProperty);
            }
            set
            {
                SetValue(TextBoxExtStyleInfoStore.ReadOnlyBackColorProperty, value);
            }
        }      
        #endregion

        #region SubObjectIdentity
        /// <summary>
        /// Creates <see cref="T:Lanvaria.Styles.StyleInfoSubObjectIdentity"/> instance.
        /// </summary>
        /// <param name="sip">A StyleInfoProperty pointed to the StyleInfoIdentity object.</param>
        /// <returns></returns>
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            // This style becomes the owner of the new sub-object identity, paired with the given
            // sip.
            return new PercentTextBoxInfoSubObjectIdentity(this, sip);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Every instance returns the same shared DefaultStyle object.
        /// </summary>
        internal protected override StyleInfoBase GetDefaultStyle()
        {
            return DefaultStyle;
        }
        #endregion

        #region ShouldSerializeNegativeForeColor 
        /// <summary>
        /// Follows the ShouldSerialize&lt;Property&gt; naming that the WinForms designer finds by
        /// reflection. It returns true only when the store holds a value, so an unset color is not
        /// written to designer code.
        /// </summary>
        private bool ShouldSerializeNegativeForeColor()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.NegativeForeColorProperty);
        }

        #endregion

        #region ShouldSerializeZeroForeColor 
        private bool ShouldSerializeZeroForeColor()
        {
            // Same rule for ZeroForeColor: true only when the store holds a value for it.
            return this.Store.HasValue(TextBoxExtStyleInfoStore.ZeroForeColorProperty);
        }
        #endregion

        #region ShouldSerializeReadOnlyBackColor 
        private bool ShouldSerializeReadOnlyBackColor()
        {
            // Same rule for ReadOnlyBackColor, checked against ReadOnlyBackColorProperty.
            return this.Store.HasValue(TextBoxExtStyleInfoStore.ReadOnlyBackColorProperty);
        }
        #endregion      
    }
}
