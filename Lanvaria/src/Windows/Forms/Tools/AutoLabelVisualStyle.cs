/*
 * Wraps an AutoLabelStyleInfoStore in a style object whose typed properties read and write the
 * store through GetValue and SetValue. Each property is keyed by a StyleInfoProperty field that
 * the store registers. A DefaultStyle instance, built lazily, holds preset values and is what
 * GetDefaultStyle returns. The ShouldSerialize methods report whether the store holds an explicit
 * value, so designer serialization persists only properties that were set. The Font getter can
 * substitute a family from FontHelper while keeping the stored size and style.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;
using System.ComponentModel;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// A visualStyle Class of AutoLabel.
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class AutoLabelVisualStyle : VisualStyleBase
    {
        #region Fields
        /// <summary>
        /// The first two constructors create a fresh AutoLabelStyleInfoStore; the third uses the
        /// store it is given.
        /// </summary>
        public AutoLabelVisualStyle()
            : base(new AutoLabelStyleInfoStore())
        {
        }

        public AutoLabelVisualStyle(AutoLabelStyleInfoIdentity identity)
            : base(identity, new AutoLabelStyleInfoStore())
        {
        }

        public AutoLabelVisualStyle(AutoLabelStyleInfoIdentity identity, StyleInfoStore store)
            : base(identity, store)
        {
        }

        /// <summary>
        /// Backing field for DefaultStyle; it is created on first access and then reused.
        /// </summary>
        private static AutoLabelVisualStyle defaultStyle;

        public static AutoLabelVisualStyle DefaultStyle
        {
            get
            {
                if (defaultStyle == null)
                {
                    defaultStyle = new AutoLabelVisualStyle();
                    defaultStyle.CornerRadius = 0;
                    // FromHtml accepts a named color such as Transparent as well as a #RRGGBB hex
                    // string.
                    defaultStyle.BackColor = System.Drawing.ColorTranslator.FromHtml("Transparent");
                    defaultStyle.DisabledBackColor = System.Drawing.ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#444444");
                    defaultStyle.DisabledForeColor = System.Drawing.ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.BorderColor = System.Drawing.ColorTranslator.FromHtml("Transparent");
                    defaultStyle.DisabledBorderColor = System.Drawing.ColorTranslator.FromHtml("Transparent");
                    // This Font is created once, so the default style holds a single instance.
                    // Reads of Font can still return a new object when FontHelper supplies a
                    // family.
                    defaultStyle.Font = new Font("Microsoft San Serif", 8.25f);
                }

                return defaultStyle;
            }
        }

        [Description("Specifies the corner radius of the AutoLabel.")]
        internal int CornerRadius
        {
            get { return (int)GetValue(AutoLabelStyleInfoStore.CornerRadiusProperty); }
            set { SetValue(AutoLabelStyleInfoStore.CornerRadiusProperty, value); }
        }

        [Description("Specifies the font of the AutoLabel.")]
        public Font Font
        {
            get
            {
                // When FontHelper allows overriding and has a family, the getter builds a new Font
                // from that family with the stored font's Size and Style. For example, a stored
                // 8.25pt Bold font comes back as 8.25pt Bold in the helper's family. On this path
                // the stored Font must be non-null, because its members are read directly.
                if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
                {
                    return new Font(FontHelper.FontFamily, (this.GetValue(AutoLabelStyleInfoStore.FontProperty) as Font).Size, (this.GetValue(AutoLabelStyleInfoStore.FontProperty) as Font).Style);
                }
                else
                    return (Font)GetValue(AutoLabelStyleInfoStore.FontProperty);
            }
            // The setter stores the given font unchanged; any family override applies only when
            // the value is read.
            set { SetValue(AutoLabelStyleInfoStore.FontProperty, value); }
        }

        [Description("Specifies the back color of AutoLabel.")]
        [ThemeStudio()]
        public Color BackColor
        {
            get { return (Color)GetValue(AutoLabelStyleInfoStore.BackColorProperty); }
            set { SetValue(AutoLabelStyleInfoStore.BackColorProperty, value); }
        }

        [Description("Specifies the disabled fore color of the AutoLabel.")]
        [ThemeStudio()]
        public Color DisabledBackColor
        {
            get { return (Color)GetValue(AutoLabelStyleInfoStore.DisabledBackColorProperty); }
            set { SetValue(AutoLabelStyleInfoStore.DisabledBackColorProperty, value); }
        }

        [Description("Specifies the fore color of the AutoLabel.")]
        [ThemeStudio()]
        public Color ForeColor
        {
            get { return (Color)GetValue(AutoLabelStyleInfoStore.ForeColorProperty); }
            set { SetValue(AutoLabelStyleInfoStore.ForeColorProperty, value); }
        }

        [Description("Specifies the disabled fore color of the AutoLabel.")]
        [ThemeStudio()]
        public Color DisabledForeColor
        {
            get { return (Color)GetValue(AutoLabelStyleInfoStore.DisabledForeColorProperty); }
            set { SetValue(AutoLabelStyleInfoStore.DisabledForeColorProperty, value); }
        }

        [Description("Specifies the border color of the AutoLabel.")]
        [ThemeStudio()]
        public Color BorderColor
        {
            get { return (Color)GetValue(AutoLabelStyleInfoStore.BorderColorProperty); }
            set { SetValue(AutoLabelStyleInfoStore.BorderColorProperty, value); }
        }

        [Description("Specifies the disabled Border color of the AutoLabel.")]
        [ThemeStudio()]
        public Color DisabledBorderColor
        {
            get { return (Color)GetValue(AutoLabelStyleInfoStore.DisabledBorderColorProperty); }
            set { SetValue(AutoLabelStyleInfoStore.DisabledBorderColorProperty, value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Supplies the shared DefaultStyle singleton as this style's default, so every
        /// AutoLabelVisualStyle returns the same instance here.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return DefaultStyle;
        }

        /// <summary>
        /// The WinForms designer finds this method by name through reflection, even though it is
        /// private. Returning false keeps a property with no explicit value in the store out of
        /// designer serialization. The same pattern repeats for each property below.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return Store.HasValue(AutoLabelStyleInfoStore.FontProperty);
        }

        private bool ShouldSerializeBackColor()
        {
            return Store.HasValue(AutoLabelStyleInfoStore.BackColorProperty);
        }

        private bool ShouldSerializeBorderColor()
        {
            return Store.HasValue(AutoLabelStyleInfoStore.BorderColorProperty);
        }

        private bool ShouldSerializeDisabledBackColor()
        {
            return Store.HasValue(AutoLabelStyleInfoStore.DisabledBackColorProperty);
        }

        private bool ShouldSerializeDisabledBorderColor()
        {
            return Store.HasValue(AutoLabelStyleInfoStore.DisabledBorderColorProperty);
        }

        private bool ShouldSerializeForeColor()
        {
            return Store.HasValue(AutoLabelStyleInfoStore.ForeColorProperty);
        }

        private bool ShouldSerializeDisabledForeColor()
        {
            return Store.HasValue(AutoLabelStyleInfoStore.DisabledForeColorProperty);
        }

        private bool ShouldSerializeCornerRadius()
        {
            // CornerRadius follows the same rule as the other properties, even though the property
            // itself is internal.
            return Store.HasValue(AutoLabelStyleInfoStore.CornerRadiusProperty);
        }
        #endregion
    }
}
