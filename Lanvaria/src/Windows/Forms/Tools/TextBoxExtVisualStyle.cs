/*
 * Defines theme-style objects for an extended text box and for a currency text box. Each is a thin
 * typed layer over a property store reached through the inherited GetValue and SetValue. Every
 * visual property reads or writes one key of TextBoxExtStyleInfoStore, so both classes share that
 * store type, and the currency class only adds three more keys. Each class builds one lazily
 * created static default instance, exposes it through DefaultStyle and returns it from its
 * GetDefaultStyle override. Private ShouldSerialize methods tie designer persistence to whether
 * the store holds a value, and CreateSubObjectIdentity returns an identity type specific to each
 * class.
 */
using System.ComponentModel;
using System.Drawing;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// ExpandableObjectConverter lets a PropertyGrid show the style as a collapsible node whose
    /// child rows are the public properties below, each with the text of its Description attribute.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TextBoxExtVisualStyle: VisualStyleBase
    {
        /// <summary>
        /// The parameterless constructor gives each instance its own new store, so values set on it
        /// are not seen by other instances; the other overloads let a caller pass in a store,
        /// attach an identity, or both.
        /// </summary>
        public TextBoxExtVisualStyle() : base(new TextBoxExtStyleInfoStore())
        {
        }

        /// <summary>
        ///	Construct VisualStyle with given TextBoxExtStyleInfoStore object.
        /// </summary>
        public TextBoxExtVisualStyle(TextBoxExtStyleInfoStore store) : base(store)
        {
        }

        ///	< summary >
        ///	Construct VisualStyle with given TextBoxExtStyleInfoIdentity and
        ///	new TextBoxExtStyleInfoStore object.
        /// </ summary >
        public TextBoxExtVisualStyle(TextBoxExtStyleInfoIdentity identity) : base(identity, new TextBoxExtStyleInfoStore())
        {
        }

        ///	< summary >
        ///	Construct VisualStyle with given TextBoxExtStyleInfoIdentity and
        ///	TextBoxExtStyleInfoStore object.
        /// </ summary >
        public TextBoxExtVisualStyle(TextBoxExtStyleInfoIdentity identity, TextBoxExtStyleInfoStore store) : base(identity, store)
        {
        }

        /// <summary>
        /// Static backing field for DefaultStyle, shared by every TextBoxExtVisualStyle in the
        /// process; it stays null until DefaultStyle is first read.
        /// </summary>
        static TextBoxExtVisualStyle defaultStyle;
        public static TextBoxExtVisualStyle DefaultStyle
        {
            get
            {
                // The default is built on the first read only, and later reads return that same
                // object, so changing a property on the returned instance changes it for every
                // later caller too.
                if (defaultStyle == null)
                {
                    defaultStyle = new TextBoxExtVisualStyle();
                    // The hex strings go through ColorTranslator.FromHtml, which parses a leading
                    // # and six hex digits into a fully opaque Color.
                    defaultStyle.BackColor = Color.White;
                    defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.FocusedBorderColor = ColorTranslator.FromHtml("#0078d4");
                    defaultStyle.DisabledBorderColor = ColorTranslator.FromHtml("#E6E6E6");
                    defaultStyle.HoverBorderColor = ColorTranslator.FromHtml("#71afe5");
                    defaultStyle.DisabledBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.DisabledForeColor = ColorTranslator.FromHtml("#ABABAB");
                    // Zero is the default radius; neither the getter nor the setter checks the
                    // range, so any int is stored as given.
                    defaultStyle.CornerRadius = 0;
                    // The Font constructor used here measures 8.25 in points, its default unit.
                    defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
                }
                return defaultStyle;
            }
        }

        [System.ComponentModel.Description("Specifies the Font of the TextBoxExt.")]
        public Font Font
        {
            get
			{
				// When FontHelper allows a family override and supplies a family, the getter keeps
				// the stored font's size and style but swaps the family. For example, a stored
				// 8.25pt Regular font becomes a new 8.25pt Regular font in the helper's family;
				// otherwise the stored font is returned as is.
				if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
				{
					// Each read on this branch allocates a new Font that the store does not hold,
					// so two reads never return the same object and the stored font itself is left
					// unchanged.
					return new Font(FontHelper.FontFamily, ((Font)GetValue(TextBoxExtStyleInfoStore.FontProperty)).Size,((Font)GetValue(TextBoxExtStyleInfoStore.FontProperty)).Style);
				}
                return (Font)GetValue(TextBoxExtStyleInfoStore.FontProperty);
			}
            set
            {
                // The setter stores the value exactly as given; the family override applies only
                // on read, so a later change in FontHelper changes what reads return without
                // rewriting the store.
                SetValue(TextBoxExtStyleInfoStore.FontProperty, value);
            }
        }


        [ThemeStudio]
        [System.ComponentModel.Description("Specifies the corner radius of the TextBoxExt.")]
        public int CornerRadius
        {
            get
            {
                // The unboxing cast requires the stored object to be a boxed int; the Color
                // getters below follow the same pattern with a boxed Color.
                return (int)GetValue(TextBoxExtStyleInfoStore.CornerRadiusProperty);
            }
            set
            {
                SetValue(TextBoxExtStyleInfoStore.CornerRadiusProperty, value);
            }
        }

        [ThemeStudio]
        [System.ComponentModel.Description("Specifies the back color of the TextBoxExt.")]
        public Color BackColor
        {
            get
            {
                return (Color)GetValue(TextBoxExtStyleInfoStore.BackColorProperty);
            }
            set
            {
                SetValue(TextBoxExtStyleInfoStore.BackColorProperty, value);
            }
        }

        [ThemeStudio]
        [System.ComponentModel.Description("Specifies the disabled back color of the TextBoxExt.")]
        public Color DisabledBackColor
        {
            get
            {
                return (Color)GetValue(TextBoxExtStyleInfoStore.DisabledBackColorProperty);
            }
            set
            {
                SetValue(TextBoxExtStyleInfoStore.DisabledBackColorProperty, value);
            }
        }

        [ThemeStudio]
        [System.ComponentModel.Description("Specifies the fore color of the TextBoxExt.")]
        public Color ForeColor
        {
            get
            {
                return (Color)GetValue(TextBoxExtStyleInfoStore.ForeColorProperty);
            }
            set
            {
                SetValue(TextBoxExtStyleInfoStore.ForeColorProperty, value);
            }
        }


        [ThemeStudio]
        [System.ComponentModel.Description("Specifies the disabled fore color of the TextBoxExt.")]
        public Color DisabledForeColor
        {
            get
            {
                return (Color)GetValue(TextBoxExtStyleInfoStore.DisabledForeColorProperty);
            }
            set
            {
                SetValue(TextBoxExtStyleInfoStore.DisabledForeColorProperty, value);
            }
        }

        [ThemeStudio]
        [System.ComponentModel.Description("Specifies the border color of the TextBoxExt.")]
        public Color BorderColor
        {
            get
            {
                return (Color)GetValue(TextBoxExtStyleInfoStore.BorderColorProperty);
            }
            set
            {
                SetValue(TextBoxExtStyleInfoStore.BorderColorProperty, value);
            }
        }

        [ThemeStudio]
        [System.ComponentModel.Description("Specifies the focussed border color of the TextBoxExt.")]
        public Color FocusedBorderColor
        {
            get
            {
                return (Color)GetValue(TextBoxExtStyleInfoStore.FocusedBorderColorProperty);
            }
            set
            {
                SetValue(TextBoxExtStyleInfoStore.FocusedBorderColorProperty, value);
            }
        }

        [ThemeStudio]
        [System.ComponentModel.Description("Specifies the disabled border color of the TextBoxExt.")]
        public Color DisabledBorderColor
        {
            get
            {
                return (Color)GetValue(TextBoxExtStyleInfoStore.DisabledBorderColorProperty);
            }
            set
            {
                SetValue(TextBoxExtStyleInfoStore.DisabledBorderColorProperty, value);
            }
        }

        [ThemeStudio]
        [System.ComponentModel.Description("Specifies the hover border color of the TextBoxExt.")]
        public Color HoverBorderColor
        {
            get
            {
                return (Color)GetValue(TextBoxExtStyleInfoStore.HoverBorderColorProperty);
            }
            set
            {
                SetValue(TextBoxExtStyleInfoStore.HoverBorderColorProperty, value);
            }
        }

        /// <summary>
        /// Overrides the base hook so the style base receives this class's shared static default;
        /// the currency subclass overrides it again to supply its own default.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return TextBoxExtVisualStyle.DefaultStyle;
        }

        ///	<summary>
		/// Create StyleInfoSubObjectIdentity for this TextBoxExt style.
		///	</summary>
		///	<param name="sip">StyleInfoProperty</param>
		///	<returns>StyleInfoSubObjectIdentity</returns>
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            // Each call creates a new identity object bound to this style and the given property;
            // this method keeps no cache of it.
            return new TextBoxExtInfoSubObjectIdentity(this, sip);
        }

        /// <summary>
        /// WinForms designer convention: the serializer and PropertyGrid look up
        /// ShouldSerialize&lt;Name&gt; methods by reflection, and false keeps the property out of
        /// generated code. Each method here answers from the store, so a property counts as set
        /// when the store holds a value for it, whatever that value is, even if it equals the
        /// default.
        /// </summary>
        bool ShouldSerializeFont()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.FontProperty);
        }

        bool ShouldSerializeCornerRadius()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.CornerRadiusProperty);
        }

        bool ShouldSerializeBackColor()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.BackColorProperty);
        }

        bool ShouldSerializeDisabledBackColor()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.DisabledBackColorProperty);
        }

        bool ShouldSerializeForeColor()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.ForeColorProperty);
        }

        bool ShouldSerializeDisabledForeColor()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.DisabledForeColorProperty);
        }

        bool ShouldSerializeBorderColor()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.BorderColorProperty);
        }

        bool ShouldSerializeFocusedBorderColor()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.FocusedBorderColorProperty);
        }

        bool ShouldSerializeDisabledBorderColor()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.DisabledBorderColorProperty);
        }

        bool ShouldSerializeHoverBorderColor()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.HoverBorderColorProperty);
        }

    }

    /// <summary>
    /// Adds negative, zero and read-only colors to the text box style and reuses
    /// TextBoxExtStyleInfoStore, whose property keys also cover these three extras.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CurrencyTextBoxVisualStyle : TextBoxExtVisualStyle
    {
        /// <summary>
        /// Passes a new store of the same TextBoxExtStyleInfoStore type the base uses; the identity
        /// overloads compile because a CurrencyTextBoxStyleInfoIdentity is accepted where the base
        /// expects a TextBoxExtStyleInfoIdentity.
        /// </summary>
        public CurrencyTextBoxVisualStyle() : base(new TextBoxExtStyleInfoStore())
        {
        }

        /// <summary>
        ///	Construct VisualStyle with given TextBoxExtStyleInfoStore object.
        /// </summary>
        public CurrencyTextBoxVisualStyle(TextBoxExtStyleInfoStore store) : base(store)
        {
        }

        ///	< summary >
        ///	Construct VisualStyle with given CurrencyTextBoxStyleInfoIdentity and
        ///	new TextBoxExtStyleInfoStore object.
        /// </ summary >
        public CurrencyTextBoxVisualStyle(CurrencyTextBoxStyleInfoIdentity identity) : base(identity, new TextBoxExtStyleInfoStore())
        {
        }

        ///	< summary >
        ///	Construct VisualStyle with given CurrencyTextBoxStyleInfoIdentity and
        ///	TextBoxExtStyleInfoStore object.
        /// </ summary >
        public CurrencyTextBoxVisualStyle(CurrencyTextBoxStyleInfoIdentity identity, TextBoxExtStyleInfoStore store) : base(identity, store)
        {
        }

        /// <summary>
        /// Separate from the base class's defaultStyle field, so the two defaults are distinct
        /// objects and setting a color on one leaves the other unchanged.
        /// </summary>
        static CurrencyTextBoxVisualStyle defaultStyle;
        /// <summary>
        /// The new modifier hides the base DefaultStyle rather than overriding it:
        /// TextBoxExtVisualStyle.DefaultStyle still returns the text box default, and
        /// GetDefaultStyle below is what routes a currency instance to this one.
        /// </summary>
        new public static CurrencyTextBoxVisualStyle DefaultStyle
        {
            get
            {
                if (defaultStyle == null)
                {
                    // Sets the ten base defaults again with the same values instead of copying
                    // them from the base default, so a later change to the base DefaultStyle does
                    // not carry over here.
                    defaultStyle = new CurrencyTextBoxVisualStyle();
                    defaultStyle.BackColor = Color.White;
                    defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.FocusedBorderColor = ColorTranslator.FromHtml("#0078d4");
                    defaultStyle.DisabledBorderColor = ColorTranslator.FromHtml("#E6E6E6");
                    defaultStyle.HoverBorderColor = ColorTranslator.FromHtml("#71afe5");
                    defaultStyle.DisabledBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.DisabledForeColor = ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.CornerRadius = 0;
                    defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
                    // The three currency-only defaults; the zero color uses the same hex string as
                    // ForeColor, and the read-only background uses the same string as
                    // DisabledBackColor.
                    defaultStyle.NegativeForeColor = ColorTranslator.FromHtml("#ED2300");
                    defaultStyle.ZeroForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.ReadOnlyBackColor = ColorTranslator.FromHtml("#F3F3F3");
                }
                return defaultStyle;
            }
        }

        [ThemeStudio]
        [System.ComponentModel.Description("Specifies the fore color of the textbox when text value is negative.")]
        public Color NegativeForeColor
        {
            get
            {
                return (Color)GetValue(TextBoxExtStyleInfoStore.NegativeForeColorProperty);
            }
            set
            {
                SetValue(TextBoxExtStyleInfoStore.NegativeForeColorProperty, value);
            }
        }

        [ThemeStudio]
        [System.ComponentModel.Description("Specifies the fore color of the textbox when text value is zero.")]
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

        [ThemeStudio]
        [System.ComponentModel.Description("Specifies the back color of the textbox when text value is read only.")]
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

        ///<summary>
		/// Create StyleInfoSubObjectIdentity for this currency text box style.
		///</summary>
		///<param name="sip">StyleInfoProperty</param>
		///<returns>StyleInfoSubObjectIdentity</returns>
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            // Overrides the base version so sub-objects of a currency style get the currency
            // identity type instead of TextBoxExtInfoSubObjectIdentity.
            return new CurrencyTextBoxInfoSubObjectIdentity(this, sip);
        }

        /// <summary>
        /// Without this override a currency instance would inherit the base GetDefaultStyle and
        /// receive the text box default, which never has the three currency colors set.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return CurrencyTextBoxVisualStyle.DefaultStyle;
        }

        /// <summary>
        /// Same store-based rule as the base ShouldSerialize methods, applied to the three
        /// currency-only properties.
        /// </summary>
        bool ShouldSerializeNegativeForeColor()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.NegativeForeColorProperty);
        }

        bool ShouldSerializeZeroForeColor()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.ZeroForeColorProperty);
        }

        bool ShouldSerializeReadOnlyBackColor()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.ReadOnlyBackColorProperty);
        }
    }

    /// <summary>
    /// Adds no members; it only gives currency styles a distinct identity type, built on
    /// CachedStyleInfoSubObjectIdentity, which CreateSubObjectIdentity above returns.
    /// </summary>
    public class CurrencyTextBoxInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
    {
        /// <summary>
        /// Passes the owner style and property straight to the base constructor.
        /// </summary>
        public CurrencyTextBoxInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip) : base(owner, sip) { }
    }
}
