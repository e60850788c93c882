/*
 * Holds the dialog-box part of the edit control's style. That covers the box colors, the list-box
 * colors, a border thickness and two fonts, each stored through the base class's GetValue/SetValue
 * under a key defined in DialogBoxStyleInfoStore. A static DefaultStyle is built lazily, fills
 * every property with a starting value, and is handed to the base class by GetDefaultStyle. The
 * two font getters can rebuild the stored font in FontHelper's family, so that override applies on
 * each read while the store keeps the font exactly as it was set. The ShouldSerialize methods let
 * the designer persist only keys the store holds a value for. DialogBoxStyleInfoIdentity is a
 * minimal identity that supplies no base styles.
 */
using System.ComponentModel;
using System.Drawing;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// ExpandableObjectConverter makes a property grid show this object as an expandable node that
    /// lists its own properties rather than a single value.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DialogBoxStyleInfo : StyleInfoSubObjectBase
    {
        /// <summary>
        /// Cache behind DefaultStyle. It stays null until the first read of that property fills it.
        /// </summary>
        private static DialogBoxStyleInfo defaultStyle = null;

        /// <summary>
        /// Gives the style a fresh store of its own, so nothing set here is visible through any
        /// other instance.
        /// </summary>
        public DialogBoxStyleInfo()
            : base(new DialogBoxStyleInfoStore())
        { }

        /// <summary>
        /// Takes a parent identity but still creates a fresh store, so the values themselves are
        /// not shared with the parent.
        /// </summary>
        public DialogBoxStyleInfo(StyleInfoSubObjectIdentity identity)
            : base(identity, new DialogBoxStyleInfoStore())
        { }

        /// <summary>
        /// Uses the caller's store instead of creating one. Use this overload when the values
        /// already exist in a store.
        /// </summary>
        public DialogBoxStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store)
            : base(identity, store)
        { }

        public static DialogBoxStyleInfo DefaultStyle
        {
            get
            {
                // Built on first access and reused on every later read. All ten properties get an
                // explicit value here, so the default carries a value for every key this class
                // reads.
                if (defaultStyle == null)
                {
                    defaultStyle = new DialogBoxStyleInfo();

                    defaultStyle.BackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#D2D2D2");
                    defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");

                    defaultStyle.ListBoxBackColor = ColorTranslator.FromHtml("#ffffff");
                    defaultStyle.ListBoxForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.ListBoxSelectionBackColor = ColorTranslator.FromHtml("#deecf9");
                    defaultStyle.ListBoxSelectionForeColor = ColorTranslator.FromHtml("#444444");

                    // The setter accepts any int. The default is a thickness of 1.
                    defaultStyle.BorderThickness = 1;
                    // Font and ListBoxFont get separate Font instances of the same face and
                    // 8.25-point size. That size and the style are what the getters carry over
                    // when FontHelper overrides the family.
                    defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25f);
                    defaultStyle.ListBoxFont = new Font("Microsoft Sans Serif", 8.25f);
                }

                return defaultStyle;
            }
        }
        // --------------------------------------------------------------------------
        #region Public Properties

        [System.ComponentModel.Description("Specifies the background color of the DialogBox.")]
        [ThemeStudio(true)]
        public Color BackColor
        {
            // An unboxing cast: the object stored under the key must be a Color, which matches the
            // typeof(Color) the key was registered with.
            get
            {
                return (Color)GetValue(DialogBoxStyleInfoStore.BackColorProperty);
            }

            set
            {
                SetValue(DialogBoxStyleInfoStore.BackColorProperty, value);
            }
        }

        [System.ComponentModel.Description("Specifies the foreground color of the DialogBox.")]
        [ThemeStudio(true)]
        public Color ForeColor
        {
            get
            {
                return (Color)GetValue(DialogBoxStyleInfoStore.ForeColorProperty);
            }

            set
            {
                SetValue(DialogBoxStyleInfoStore.ForeColorProperty, value);
            }
        }

        [System.ComponentModel.Description("Specifies the border color of the DialogBox.")]
        [ThemeStudio(true)]
        public Color BorderColor
        {
            get
            {
                return (Color)GetValue(DialogBoxStyleInfoStore.BorderColorProperty);
            }

            set
            {
                SetValue(DialogBoxStyleInfoStore.BorderColorProperty, value);
            }
        }


        [System.ComponentModel.Description("Specifies the border color of the DialogBox.")]
        [ThemeStudio(true)]
        public int BorderThickness
        {
            get
            {
                // Unboxes to int, the type BorderThicknessProperty was registered with in
                // DialogBoxStyleInfoStore.
                return (int)GetValue(DialogBoxStyleInfoStore.BorderThicknessProperty);
            }

            set
            {
                SetValue(DialogBoxStyleInfoStore.BorderThicknessProperty, value);
            }
        }

        /// <summary>
        /// Unlike the color and thickness properties, the two font properties carry no ThemeStudio
        /// attribute.
        /// </summary>
        [System.ComponentModel.Description("Specifies the Font of the DialogBox.")]
        public Font Font
        {
            get
            {

                // When FontHelper both allows a family override and supplies a family, a new Font
                // is built from that family with the stored font's Size and Style. For example, a
                // stored 8.25-point regular font comes back as an 8.25-point regular font in
                // FontHelper.FontFamily. Each such read creates a new Font object and leaves the
                // stored one untouched.
                if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
                {
                    return new Font(FontHelper.FontFamily, (GetValue(DialogBoxStyleInfoStore.FontProperty) as Font).Size, (GetValue(DialogBoxStyleInfoStore.FontProperty) as Font).Style);
                }
                else
                {
                    // Without an override, the stored Font object itself is returned.
                    return (Font)GetValue(DialogBoxStyleInfoStore.FontProperty);
                }
            }

            set
            {
                // The setter always stores the font as given, so the family override is never
                // written back. It is applied again on the next read.
                SetValue(DialogBoxStyleInfoStore.FontProperty, value);
            }
        }

        [System.ComponentModel.Description("Specifies the ListBox Font of the DialogBox.")]
        public Font ListBoxFont
        {
            get
            {
                // Same override rule as Font, applied to the list-box font key. The size and style
                // come from the stored list-box font, not from Font.
                if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
                {
                    return new Font(FontHelper.FontFamily, (GetValue(DialogBoxStyleInfoStore.ListBoxFontProperty) as Font).Size, (GetValue(DialogBoxStyleInfoStore.ListBoxFontProperty) as Font).Style);
                }
                else
                {
                    return (Font)GetValue(DialogBoxStyleInfoStore.ListBoxFontProperty);
                }
            }

            set
            {
                SetValue(DialogBoxStyleInfoStore.ListBoxFontProperty, value);
            }
        }

        [System.ComponentModel.Description("Specifies the background color of the ListBox .")]
        [ThemeStudio(true)]
        public Color ListBoxBackColor
        {
            get
            {
                // The remaining list-box colors follow the same pattern: an unboxing cast on read
                // and a plain SetValue on write, keyed by their own store fields.
                return (Color)GetValue(DialogBoxStyleInfoStore.ListBoxBackColorProperty);
            }

            set
            {
                SetValue(DialogBoxStyleInfoStore.ListBoxBackColorProperty, value);
            }
        }

        [System.ComponentModel.Description("Specifies the foreground color of the SuggestionItem.")]
        [ThemeStudio(true)]
        public Color ListBoxForeColor
        {
            get
            {
                return (Color)GetValue(DialogBoxStyleInfoStore.ListBoxForeColorProperty);
            }

            set
            {
                SetValue(DialogBoxStyleInfoStore.ListBoxForeColorProperty, value);
            }
        }

        [System.ComponentModel.Description("Specifies the selected back color of the SuggestionItem.")]
        [ThemeStudio(true)]
        public Color ListBoxSelectionBackColor
        {
            get
            {
                return (Color)GetValue(DialogBoxStyleInfoStore.ListBoxSelectionBackColorProperty);
            }

            set
            {
                SetValue(DialogBoxStyleInfoStore.ListBoxSelectionBackColorProperty, value);
            }
        }

        [ThemeStudio(true)]
        [System.ComponentModel.Description("Specifies the pressed fore color of the SuggestionItem.")]
        public Color ListBoxSelectionForeColor
        {
            get
            {
                return (Color)GetValue(DialogBoxStyleInfoStore.ListBoxSelectionForeColorProperty);
            }

            set
            {
                SetValue(DialogBoxStyleInfoStore.ListBoxSelectionForeColorProperty, value);
            }
        }

        #endregion
        // --------------------------------------------------------------------------
        #region Overrides

        protected internal override StyleInfoBase GetDefaultStyle()
        {
            // Gives the base class the shared DefaultStyle instance. The first call also builds
            // it.
            return DefaultStyle;
        }
        #endregion
        // --------------------------------------------------------------------------
        #region Other Internal Methods

        bool ShouldSerializeBackColor()
        {
            // The designer finds ShouldSerialize<Property> methods by name. Each returns true only
            // when Store holds a value for that key, so properties never set on this instance are
            // not written out.
            return Store.HasValue(DialogBoxStyleInfoStore.BackColorProperty);
        }
        bool ShouldSerializeBorderColor()
        {
            return Store.HasValue(DialogBoxStyleInfoStore.BorderColorProperty);
        }

        bool ShouldSerializeForeColor()
        {
            return Store.HasValue(DialogBoxStyleInfoStore.ForeColorProperty);
        }

        bool ShouldSerializeListBoxBackColor()
        {
            return Store.HasValue(DialogBoxStyleInfoStore.ListBoxBackColorProperty);
        }

        bool ShouldSerializeListBoxForeColor()
        {
            return Store.HasValue(DialogBoxStyleInfoStore.ListBoxForeColorProperty);
        }


        bool ShouldSerializeListBoxSelectionBackColor()
        {
            return Store.HasValue(DialogBoxStyleInfoStore.ListBoxSelectionBackColorProperty);
        }

        bool ShouldSerializeListBoxSelectionForeColor()
        {
            return Store.HasValue(DialogBoxStyleInfoStore.ListBoxSelectionForeColorProperty);
        }

        bool ShouldSerializeFont()
        {
            // Checks the stored font key, not the getter's result. A family override from
            // FontHelper therefore never makes Font serialize by itself.
            return Store.HasValue(DialogBoxStyleInfoStore.FontProperty);
        }

        bool ShouldSerializeListBoxFont()
        {
            return Store.HasValue(DialogBoxStyleInfoStore.ListBoxFontProperty);
        }

        bool ShouldSerializeBorderThickness()
        {
            // Same test for BorderThickness, the only int-valued key in this class.
            return Store.HasValue(DialogBoxStyleInfoStore.BorderThicknessProperty);
        }

        #endregion
    }

    public class DialogBoxStyleInfoIdentity : StyleInfoSubObjectIdentity
    {
        /// <summary>
        /// Passes null for both base constructor arguments.
        /// </summary>
        public DialogBoxStyleInfoIdentity()
            : base(null, null)
        {
        }
        public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            // Returns null rather than any styles, so this identity contributes no base styles to
            // the lookup.
            return null;
        }
        public override void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
            // Adds no handling of its own and defers entirely to the base implementation.
            base.OnStyleChanged(style, sip);
        }
        
    }

    
}
