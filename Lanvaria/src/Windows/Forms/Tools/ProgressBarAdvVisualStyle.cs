using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// The class provides visual style information for ProgressBarAdv. 
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ProgressBarAdvVisualStyle : VisualStyleBase
    {
        #region Default styles
        /// <summary>
        /// Shared by every ProgressBarAdvVisualStyle through GetDefaultStyle, so it is built once
        /// and never replaced.
        /// </summary>
        private static ProgressBarAdvVisualStyle defaultStyle;

        /// <summary>
        /// Gets the object that stores the default ProgressBarAdv style information.
        /// </summary>
        public static ProgressBarAdvVisualStyle DefaultStyle
        {
            get
            {
                // Created on first read; later reads return the same instance, so a change made to
                // DefaultStyle reaches every style that takes its settings from it.
                if (defaultStyle == null)
                {
                    // Built with the parameterless constructor, so this instance is tied to no
                    // ProgressBarAdvStyleInfoIdentity.
                    defaultStyle = new ProgressBarAdvVisualStyle();
                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#D2D2D2");
                    defaultStyle.BackColor = ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.DisabledBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.DisabledBorderColor = ColorTranslator.FromHtml("#D2D2D2");
                    defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.FillColor = ColorTranslator.FromHtml("#0078d4");
                    // DisabledFillColor equals DisabledBackColor (both #F3F3F3), so in the
                    // disabled state the filled part cannot be told apart from the background.
                    defaultStyle.DisabledFillColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.DisabledForeColor = ColorTranslator.FromHtml("#808080");
                    // Unless the family override in the Font getter applies, this one Font object
                    // is returned to every reader, so a caller must not dispose it.
                    defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25f);
                    defaultStyle.BorderThickness = 1;
                    // Zero leaves no gap, so the progress rectangle reaches the border.
                    defaultStyle.FillPadding = 0;
                }
                return defaultStyle;
            }
        }
        #endregion
        #region ProgressBarAdvVisualStyle - Constructors

        /// <summary>
        /// Initializes a new instance of the ProgressBarAdvVisualStyle class with default parameters. 
        /// </summary>
        public ProgressBarAdvVisualStyle()
            : base(new ProgressBarAdvStyleInfoStore())
        {
        }

        /// <summary>
        /// Initializes a new instance of the ProgressBarAdvVisualStyle class with the spesified parameters.  
        /// </summary>
        /// <param name="identity">The ProgressBarAdv styleInfo Identity that identifies this ProgressBarAdvVisualStyle.</param>
        public ProgressBarAdvVisualStyle(ProgressBarAdvStyleInfoIdentity identity)
            : base(identity, new ProgressBarAdvStyleInfoStore())
        {
        }

        #endregion	//ProgressBarAdvVisualStyle - Constructors
        #region Public properties
        /// <summary>
        /// Gets or sets font used to draw the progress value of the ProgressBarAdv control.
        /// </summary>
        [Description("Gets or sets font used to draw the progress value of the ProgressBarAdv control.")]
        public Font Font
        {
            get
            {
                // With a global family override active, the stored family is swapped while size
                // and style are kept. For example, a stored 8.25pt Bold font comes back as 8.25pt
                // Bold in FontHelper.FontFamily. A new Font is built on every such read, and the
                // stored font must be non-null here since its Size and Style are read.
                if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
                    return new Font(FontHelper.FontFamily,
                        ((Font)GetValue(ProgressBarAdvStyleInfoStore.FontProperty)).Size,
                        ((Font)GetValue(ProgressBarAdvStyleInfoStore.FontProperty)).Style);

                // Without the override, the stored Font instance itself is returned, not a copy.
                return (Font)GetValue(ProgressBarAdvStyleInfoStore.FontProperty);
            }
            // The value is stored as given. The family override applies only on read, so
            // ShouldSerializeFont and saved settings keep the original family.
            set { this.SetValue(ProgressBarAdvStyleInfoStore.FontProperty, value); }
        }
        /// <summary>
        /// Gets or sets an integer value that describes the thickness of the ProgressBarAdv border.
        /// </summary>
        [Description("Gets or sets an integer value that describes the thickness of the ProgressBarAdv border.")]
        public int BorderThickness
        {
            // The cast unboxes, so the stored value must be an int; the store registers
            // BorderThickness as typeof(int).
            get { return (int)GetValue(ProgressBarAdvStyleInfoStore.BorderThicknessProperty); }
            set { this.SetValue(ProgressBarAdvStyleInfoStore.BorderThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets an integer value that describes the amount of space between a progress rectangle and its element border.
        /// </summary>
        [Description("Gets or sets an integer value that describes the amount of space between a progress rectangle and its element border.")]
        public int FillPadding
        {
            get { return (int)GetValue(ProgressBarAdvStyleInfoStore.FillPaddingProperty); }
            set { this.SetValue(ProgressBarAdvStyleInfoStore.FillPaddingProperty, value); }
        }
        /// <summary>
        /// Gets or sets the background color of the ProgressBarAdv control.
        /// </summary>
        [Description("Gets or sets the background color of the ProgressBarAdv control."), ThemeStudio()]
        public Color BackColor
        {
            get { return (Color)GetValue(ProgressBarAdvStyleInfoStore.BackColorProperty); }
            set { this.SetValue(ProgressBarAdvStyleInfoStore.BackColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the background color of the ProgressBarAdv control in disabled state.
        /// </summary>
        [Description("Gets or sets the background color of the ProgressBarAdv control in disabled state."), ThemeStudio()]
        public Color DisabledBackColor
        {
            get { return (Color)GetValue(ProgressBarAdvStyleInfoStore.DisabledBackColorProperty); }
            set { this.SetValue(ProgressBarAdvStyleInfoStore.DisabledBackColorProperty, value); }
        }
        /// <summary>
        /// Gets or sets the fore color value used to draw the text of ProgressBarAdv control.
        /// </summary>
        [Description("Gets or sets the fore color value used to draw the text of ProgressBarAdv control."), ThemeStudio()]
        public Color ForeColor
        {
            get { return (Color)GetValue(ProgressBarAdvStyleInfoStore.ForeColorProperty); }
            set { this.SetValue(ProgressBarAdvStyleInfoStore.ForeColorProperty, value); }
        }
        /// <summary>
        /// Gets or sets the progress fill color value used to draw the progress rectangle of ProgressBarAdv control.
        /// </summary>
        [Description("Gets or sets the progress fill color value used to draw the progress rectangle of ProgressBarAdv control."), ThemeStudio()]
        public Color FillColor
        {
            get { return (Color)GetValue(ProgressBarAdvStyleInfoStore.FillColorProperty); }
            set { this.SetValue(ProgressBarAdvStyleInfoStore.FillColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the progress fill color value used to draw the progress rectangle of ProgressBarAdv control in disabled state.
        /// </summary>
        [Description("Gets or sets the progress fill color value used to draw the progress rectangle of ProgressBarAdv control in disabled state."), ThemeStudio()]
        public Color DisabledFillColor
        {
            get { return (Color)GetValue(ProgressBarAdvStyleInfoStore.DisabledFillColorProperty); }
            set { this.SetValue(ProgressBarAdvStyleInfoStore.DisabledFillColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the border color used to draw the border of ProgressBarAdv control in disabled state.
        /// </summary>
        [Description("Gets or sets the border color used to draw the border of ProgressBarAdv control in disabled state."), ThemeStudio()]
        public Color DisabledBorderColor
        {
            get { return (Color)GetValue(ProgressBarAdvStyleInfoStore.DisabledBorderColorProperty); }
            set { this.SetValue(ProgressBarAdvStyleInfoStore.DisabledBorderColorProperty, value); }
        }
        /// <summary>
        /// Gets or sets the foreground color used to draw the text of the ProgressBarAdv control to in disabled state.
        /// </summary>
        [Description("Gets or sets the foreground color used to draw the text of the ProgressBarAdv control to in disabled state."), ThemeStudio()]
        public Color DisabledForeColor
        {
            get { return (Color)GetValue(ProgressBarAdvStyleInfoStore.DisabledForeColorProperty); }
            set { this.SetValue(ProgressBarAdvStyleInfoStore.DisabledForeColorProperty, value); }
        }
        /// <summary>
        /// Gets or sets the color used to draw the border of the ProgressBarAdv control in default state.
        /// </summary>
        [Description("Gets or sets the color used to draw the border of the ProgressBarAdv control in default state."), ThemeStudio()]
        public Color BorderColor
        {
            get { return (Color)GetValue(ProgressBarAdvStyleInfoStore.BorderColorProperty); }
            set { this.SetValue(ProgressBarAdvStyleInfoStore.BorderColorProperty, value); }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Returns the default StyleInfo to take on the property settings of.
        /// </summary>
        /// <returns>Instance of StyleInfo that the current one should take settings from.</returns>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            // Every instance falls back to the same static DefaultStyle rather than a copy of it.
            return ProgressBarAdvVisualStyle.DefaultStyle;
        }
        #endregion

        #region Serializable stuff
        /// <summary>
        /// The Windows Forms designer finds ShouldSerialize methods by name through reflection even
        /// when they are private. Each name must therefore stay ShouldSerialize followed by the
        /// exact property name. Each returns true only when this instance's own store holds a
        /// value, so a property never set on this instance is not written out.
        /// </summary>
        private bool ShouldSerializeBorderThickness()
        {
            return this.Store.HasValue(ProgressBarAdvStyleInfoStore.BorderThicknessProperty);
        }

        private bool ShouldSerializeFillPadding()
        {
            return this.Store.HasValue(ProgressBarAdvStyleInfoStore.FillPaddingProperty);
        }

        /// <summary>
        /// Checks the stored font, not the overridden one the Font getter may return.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return this.Store.HasValue(ProgressBarAdvStyleInfoStore.FontProperty);
        }

        private bool ShouldSerializeBackColor()
        {
            return this.Store.HasValue(ProgressBarAdvStyleInfoStore.BackColorProperty);
        }

        private bool ShouldSerializeDisabledBackColor()
        {
            return this.Store.HasValue(ProgressBarAdvStyleInfoStore.DisabledBackColorProperty);
        }

        private bool ShouldSerializeBorderColor()
        {
            return this.Store.HasValue(ProgressBarAdvStyleInfoStore.BorderColorProperty);
        }

        private bool ShouldSerializeDisabledBorderColor()
        {
            return this.Store.HasValue(ProgressBarAdvStyleInfoStore.DisabledBorderColorProperty);
        }

        private bool ShouldSerializeForeColor()
        {
            return this.Store.HasValue(ProgressBarAdvStyleInfoStore.ForeColorProperty);
        }

        private bool ShouldSerializeDisabledForeColor()
        {
            return this.Store.HasValue(ProgressBarAdvStyleInfoStore.DisabledForeColorProperty);
        }

        private bool ShouldSerializeFillColor()
        {
            return this.Store.HasValue(ProgressBarAdvStyleInfoStore.FillColorProperty);
        }

        private bool ShouldSerializeDisabledFillColor()
        {
            return this.Store.HasValue(ProgressBarAdvStyleInfoStore.DisabledFillColorProperty);
        }
        #endregion
    }
}
