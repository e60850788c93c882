/*
 * Exposes a ColorUIControl's font, colors and nested palette, tab and list styles as typed
 * properties over a ColorUIControlStyleInfoStore. Each property reads and writes through GetValue
 * and SetValue with the store's static descriptors. A lazily built DefaultStyle supplies the
 * baseline values and is returned from GetDefaultStyle. Nested style objects get identities from
 * CreateSubObjectIdentity, and the ShouldSerialize methods let the designer write only the values
 * the store itself holds.
 */
using System.ComponentModel;
using System.Drawing;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ColorUIControlVisualStyle : VisualStyleBase
    {
        /// <summary>
        /// Shared by all instances; it is filled on the first read of DefaultStyle and never
        /// replaced afterwards.
        /// </summary>
        private static ColorUIControlVisualStyle defaultStyle;

        /// <summary>
        /// Each parameterless instance gets its own empty store, so values set here stay local to
        /// this style.
        /// </summary>
        public ColorUIControlVisualStyle() : base(new ColorUIControlStyleInfoStore())
        {
        }

        public ColorUIControlVisualStyle(ColorUIControlStyleInfoStore store) : base(store)
        {
        }

        /// <summary>
        /// Ties the style to a control identity while still starting from a fresh, empty store.
        /// </summary>
        public ColorUIControlVisualStyle(ColorUIControlStyleInfoIdentity identity) : base(identity, new ColorUIControlStyleInfoStore())
        {
        }

        public ColorUIControlVisualStyle(ColorUIControlStyleInfoIdentity identity, ColorUIControlStyleInfoStore store) : base(identity, store)
        {
        }
        public static ColorUIControlVisualStyle DefaultStyle
        {
            get
            {
                // Built once on first access; later reads return the same object, so mutating it
                // changes what every later caller receives.
                if (defaultStyle == null)
                {
                    defaultStyle = new ColorUIControlVisualStyle();
                    defaultStyle.ColorPaletteStyle = ColorPaletteStyleInfo.DefaultStyle;
                    defaultStyle.ColorTabControlStyle = ColorTabControlStyleInfo.DefaultStyle;
                    defaultStyle.ColorListStyle = ColorListStyleInfo.DefaultStyle;
                    defaultStyle.BackColor = ColorTranslator.FromHtml("#ffffff");
                    defaultStyle.ForeColor = ColorTranslator.FromHtml("#505050");
                    defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25F);
                }
                return defaultStyle;
            }
        }

        [Description("Specifies the Font of the ColorUIControlAdv")]
        public Font Font
        {
            get
            {
                // When the helper allows an override and names a family, a new Font is built with
                // that family but the stored size and style. For example, a stored 8.25pt Bold
                // font becomes the helper's family at 8.25pt Bold. A new Font is allocated on each
                // such read, and the stored value must be a Font for both casts to succeed.
                if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
                    return new Font(FontHelper.FontFamily, (this.GetValue(ColorUIControlStyleInfoStore.FontProperty) as Font).Size, (this.GetValue(ColorUIControlStyleInfoStore.FontProperty) as Font).Style);
                return (Font)this.GetValue(ColorUIControlStyleInfoStore.FontProperty);
            }
            set
            {
                this.SetValue(ColorUIControlStyleInfoStore.FontProperty, value);
            }
        }
        [ThemeStudio]
        [Browsable(false)]
        [Description("Specifies the BackColor of the ColorUIControl.")]
        public Color BackColor
        {
            get
            {
                // The direct cast unboxes, so the stored value must be a Color.
                return (Color)this.GetValue(ColorUIControlStyleInfoStore.BackColorProperty);
            }
            set
            {
                this.SetValue(ColorUIControlStyleInfoStore.BackColorProperty, value);
            }
        }
        /// <summary>
        /// Specifies the ForeColor of the ColorUIControl.
        /// </summary>
        [Description("Specifies the ForeColor of the ColorUIControl.")]
        [ThemeStudio]
        [Browsable(false)]
        public Color ForeColor
        {
            get
            {
                return (Color)this.GetValue(ColorUIControlStyleInfoStore.ForeColorProperty);
            }
            set
            {
                this.SetValue(ColorUIControlStyleInfoStore.ForeColorProperty, value);
            }
        }

        /// <summary>
        /// Content visibility makes the designer serialize the nested object's members rather than
        /// the object as a whole.
        /// </summary>
        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColorPaletteStyleInfo ColorPaletteStyle
        {
            // The as cast yields null when the stored value is null or of another type, instead of
            // throwing.
            get { return GetValue(ColorUIControlStyleInfoStore.ColorPaletteStyleProperty) as ColorPaletteStyleInfo; }
            set { this.SetValue(ColorUIControlStyleInfoStore.ColorPaletteStyleProperty, value); }
        }
        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColorListStyleInfo ColorListStyle
        {
            get { return GetValue(ColorUIControlStyleInfoStore.ColorListStyleProperty) as ColorListStyleInfo; }
            set { this.SetValue(ColorUIControlStyleInfoStore.ColorListStyleProperty, value); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ThemeStudio]
        public ColorTabControlStyleInfo ColorTabControlStyle
        {
            get { return this.GetValue(ColorUIControlStyleInfoStore.ColorTabControlStyleProperty) as ColorTabControlStyleInfo; }
            set { this.SetValue(ColorUIControlStyleInfoStore.ColorTabControlStyleProperty, value); }
        }

        /// <summary>
        /// Each nested style value gets an identity that points back to this style and the property
        /// it occupies.
        /// </summary>
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            return new ColorUIControlInfoSubObjectIdentity(this, sip);
        }

        /// <summary>
        /// Hands the base the shared DefaultStyle instance itself, not a copy.
        /// </summary>
        internal protected override StyleInfoBase GetDefaultStyle()
        {
            return DefaultStyle;
        }
        /// <summary>
        /// Found by name through the WinForms ShouldSerialize convention. It returns true only when
        /// this style's store holds its own Font, so the designer omits unset values.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return this.Store.HasValue(ColorUIControlStyleInfoStore.FontProperty);
        }
        private bool ShouldSerializeBackColor()
        {
            return this.Store.HasValue(ColorUIControlStyleInfoStore.BackColorProperty);
        }
        private bool ShouldSerializeForeColor()
        {
            return this.Store.HasValue(ColorUIControlStyleInfoStore.ForeColorProperty);
        }
        /// <summary>
        /// Same convention as ShouldSerializeFont, applied to the nested styles.
        /// </summary>
        private bool ShouldSerializeColorTabControlStyle()
        {
            return this.Store.HasValue(ColorUIControlStyleInfoStore.ColorTabControlStyleProperty);
        }
        private bool ShouldSerializeColorPaletteStyle()
        {
            return Store.HasValue(ColorUIControlStyleInfoStore.ColorPaletteStyleProperty);
        }
        private bool ShouldSerializeColorListStyle()
        {
            return Store.HasValue(ColorUIControlStyleInfoStore.ColorListStyleProperty);
        }
    }
}
