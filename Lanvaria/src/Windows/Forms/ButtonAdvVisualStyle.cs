using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;
using System.Drawing.Design;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Represents the visual style of the button.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ButtonAdvVisualStyle : VisualStyleBase
    {
        /// <summary>
        /// Shared by every ButtonAdvVisualStyle. It stays null until DefaultStyle is first read and
        /// is never reset, so whatever is set on it lasts for the rest of the process.
        /// </summary>
        static ButtonAdvVisualStyle defaultStyle = null;

        /// <summary>
        /// Constructor, initialize the style info store.
        /// </summary>
        public ButtonAdvVisualStyle()
            : base(new ButtonAdvStyleInfoStore())
        {
        }

        /// <summary>
        /// Constructor, initialize the style info store.
        /// </summary>
        public ButtonAdvVisualStyle(ButtonAdvStyleInfoStore store)
            : base(store)
        {
        }

        /// <summary>
        /// Constructor, initialize the style info store.
        /// </summary>
        /// <param name="identity">The button's visual style identity.</param>
        public ButtonAdvVisualStyle(ButtonAdvStyleInfoIdentity identity)
            : base(identity, new ButtonAdvStyleInfoStore())
        {
        }

        /// <summary>
        /// Unlike the other constructors, this one accepts any StyleInfoStore. The accessors below
        /// still read the ButtonAdvStyleInfoStore properties from it.
        /// </summary>
        public ButtonAdvVisualStyle(ButtonAdvStyleInfoIdentity identity, StyleInfoStore store)
            : base(identity, store)
        {
        }

        /// <summary>
        /// Built on the first read and cached after that, so every caller gets the same object.
        /// Assigning one of its properties changes the built-in look for every button style that
        /// uses it.
        /// </summary>
        public static ButtonAdvVisualStyle DefaultStyle
        {
            get
            {
                // Only the first read fills in the instance. Later reads go straight to the
                // return.
                if (defaultStyle == null)
                {
                    // Created with the parameterless constructor, so it has its own empty
                    // ButtonAdvStyleInfoStore and no ButtonAdvStyleInfoIdentity.
                    defaultStyle = new ButtonAdvVisualStyle();
                    // Each value goes through the normal setter. It is therefore held as an
                    // explicit value in the default's own store, the same way a user-set value
                    // would be.
                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.PressedBorderColor = ColorTranslator.FromHtml("#0078d4");
                    defaultStyle.DisabledBorderColor = ColorTranslator.FromHtml("#E6E6E6");
                    defaultStyle.HoverBorderColor = ColorTranslator.FromHtml("#71afe5");
                    defaultStyle.BackColor = ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.PressedBackColor = ColorTranslator.FromHtml("#cde6f7");
                    defaultStyle.DisabledBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.HoverBackColor = ColorTranslator.FromHtml("#deecf9");
                    // The fore colour is the same for the normal, hover and pressed states. Only
                    // the disabled state uses a different fore colour.
                    defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.HoverForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.PressedForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.DisabledForeColor = ColorTranslator.FromHtml("#ABABAB");
                    // This Font is created once and kept by the shared default. When no family
                    // override applies, the Font getter returns this same object, so disposing it
                    // would break every later reader.
                    defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25f);
                    // CornerRadius and BorderThickness are internal, so only code in this assembly
                    // or its friends can set them. Both default to 1.
                    defaultStyle.CornerRadius = 1;
                    defaultStyle.BorderThickness = 1;
                }

                return defaultStyle;
            }
        }



        /// <summary>
        /// Gets and sets the font of the button.
        /// </summary>
        [Description("Specifies the Font of the ButtonAdv")]
        public Font Font
        {
            get
            {
                // Both checks are needed because the flag alone does not mean a family is
                // available. With an override, the stored family is swapped and size and style are
                // kept. For example, a stored 8.25pt Bold font with override family F comes back
                // as F 8.25pt Bold.
                if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
                {
                    // Each read on this path builds a new Font. Two reads are never the same
                    // reference, and no other object holds the one returned.
                    return new Font(FontHelper.FontFamily, (this.GetValue(ButtonAdvStyleInfoStore.FontProperty) as Font).Size, (this.GetValue(ButtonAdvStyleInfoStore.FontProperty) as Font).Style);
                }
                // Without an override, the stored Font object is returned as it is, not as a copy.
                return (Font)this.GetValue(ButtonAdvStyleInfoStore.FontProperty);
            }
            set
            {
                this.SetValue(ButtonAdvStyleInfoStore.FontProperty, value);
            }
        }


        /// <summary>
        /// Gets and sets the corner radius of the button.
        /// </summary>
        [Description("Specifies the corner radius of the ButtonAdv.")]
        internal int CornerRadius
        {
            // The unboxing cast needs the stored value to be exactly an int. This matches the
            // typeof(int) the property is registered with in ButtonAdvStyleInfoStore.
            get { return (int)this.GetValue(ButtonAdvStyleInfoStore.CornerRadiusProperty); }
            set { this.SetValue(ButtonAdvStyleInfoStore.CornerRadiusProperty, value); }
        }


        /// <summary>
        /// Gets and sets the border thickness of the button.
        /// </summary>
        [Description("Specifies the border thickness of the ButtonAdv")]
        internal int BorderThickness
        {
            get { return (int)this.GetValue(ButtonAdvStyleInfoStore.BorderThicknessProperty); }
            set { this.SetValue(ButtonAdvStyleInfoStore.BorderThicknessProperty, value); }
        }

        /// <summary>
        /// Gets and sets the border color of the button.
        /// </summary>
        [ThemeStudio]
        [Description("Specifies the border color of the button.")]
        public Color BorderColor
        {
            // The Color cast matches the typeof(Color) registration. A null stored value would
            // throw here, because null cannot be unboxed to a struct.
            get { return (Color)this.GetValue(ButtonAdvStyleInfoStore.BorderColorProperty); }
            set { this.SetValue(ButtonAdvStyleInfoStore.BorderColorProperty, value); }
        }

        /// <summary>
        /// Gets and sets the pressed border color of the button.
        /// </summary>
        [Browsable(false)]
        [Description("Specifies the pressed border of the button.")]
        [ThemeStudio]
        public Color PressedBorderColor
        {
            get { return (Color)this.GetValue(ButtonAdvStyleInfoStore.PressedBorderColorProperty); }
            set { this.SetValue(ButtonAdvStyleInfoStore.PressedBorderColorProperty, value); }
        }


        /// <summary>
        /// Gets and sets the hover border color of the button.
        /// </summary>
        [Browsable(false)]
        [Description("Specifies the hover border of the button.")]
        [ThemeStudio]
        public Color HoverBorderColor
        {
            get { return (Color)this.GetValue(ButtonAdvStyleInfoStore.HoverBorderColorProperty); }
            set { this.SetValue(ButtonAdvStyleInfoStore.HoverBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets and sets the disabled border color of the button.
        /// </summary>
        [Description("Specifies the disabled border of the button.")]
        [ThemeStudio]
        public Color DisabledBorderColor
        {
            get { return (Color)this.GetValue(ButtonAdvStyleInfoStore.DisabledBorderColorProperty); }
            set { this.SetValue(ButtonAdvStyleInfoStore.DisabledBorderColorProperty, value); }
        }


        /// <summary>
        /// Gets and sets the back color of the button.
        /// </summary>
        [ThemeStudio]
        [Description("Specifies the back color of the button.")]
        public Color BackColor
        {
            get { return (Color)this.GetValue(ButtonAdvStyleInfoStore.BackColorProperty); }
            set { this.SetValue(ButtonAdvStyleInfoStore.BackColorProperty, value); }
        }

        /// <summary>
        /// Gets and sets the pressed back color of the button.
        /// </summary>
        [Browsable(false)]
        [Description("Specifies the pressed back color of the button.")]
        [ThemeStudio]
        public Color PressedBackColor
        {
            get { return (Color)this.GetValue(ButtonAdvStyleInfoStore.PressedBackColorProperty); }
            set { this.SetValue(ButtonAdvStyleInfoStore.PressedBackColorProperty, value); }
        }

        /// <summary>
        /// Gets and sets the hover back color of the button.
        /// </summary>
        [Browsable(false)]
        [ThemeStudio]
        [Description("Specifies the hover back of the button.")]
        public Color HoverBackColor
        {
            get { return (Color)this.GetValue(ButtonAdvStyleInfoStore.HoverBackColorProperty); }
            set { this.SetValue(ButtonAdvStyleInfoStore.HoverBackColorProperty, value); }
        }

        /// <summary>
        /// Gets and sets the disabled back color of the button.
        /// </summary>
        [Description("Specifies the disabled back color of the button.")]
        [ThemeStudio]
        public Color DisabledBackColor
        {
            get { return (Color)this.GetValue(ButtonAdvStyleInfoStore.DisabledBackColorProperty); }
            set { this.SetValue(ButtonAdvStyleInfoStore.DisabledBackColorProperty, value); }
        }

        /// <summary>
        /// Gets and sets the forecolor of the button.
        /// </summary>
        [Browsable(false)]
        [ThemeStudio]
        [Description("Specifies the forecolor of the button.")]
        public Color ForeColor
        {
            get { return (Color)this.GetValue(ButtonAdvStyleInfoStore.ForeColorProperty); }
            set { this.SetValue(ButtonAdvStyleInfoStore.ForeColorProperty, value); }
        }

        /// <summary>
        /// Gets and sets the forecolor of the button in hover state.
        /// </summary>
        [Browsable(false)]
        [ThemeStudio]
        [Description("Specifies the forecolor of the button in hover state.")]
        public Color HoverForeColor
        {
            get { return (Color)this.GetValue(ButtonAdvStyleInfoStore.HoverForeColorProperty); }
            set { this.SetValue(ButtonAdvStyleInfoStore.HoverForeColorProperty, value); }
        }

        /// <summary>
        /// Gets and sets the forecolor of the button in pressed state.
        /// </summary>
        [Browsable(false)]
        [Description("Specifies the forecolor of the button in pressed state.")]
        [ThemeStudio]
        public Color PressedForeColor
        {
            get { return (Color)this.GetValue(ButtonAdvStyleInfoStore.PressedForeColorProperty); }
            set { this.SetValue(ButtonAdvStyleInfoStore.PressedForeColorProperty, value); }
        }


        /// <summary>
        /// Gets and sets the disabled forecolor of the button.
        /// </summary>
        [Browsable(false)]
        [Description("Specifies the disabled back color of the button.")]
        [ThemeStudio]
        public Color DisabledForeColor
        {
            get { return (Color)this.GetValue(ButtonAdvStyleInfoStore.DisabledForeColorProperty); }
            set { this.SetValue(ButtonAdvStyleInfoStore.DisabledForeColorProperty, value); }
        }


        /// <summary>
        /// Gets the default style info.
        /// </summary>
        /// <returns>The default style info.</returns>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            // Every instance reports the one shared DefaultStyle object as its default. A change
            // made to it is therefore seen across all instances.
            return DefaultStyle;
        }

        /// <summary>
        /// Determines whether to serialize the font.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the font.</returns>
        private bool ShouldSerializeFont()
        {
            // Windows Forms designers find ShouldSerialize<Name> methods by reflection, even when
            // they are private. Each method name must match its property name exactly, or the
            // designer ignores the method. Only values present in this instance's store are
            // written, and values not set on this instance are left out.
            return this.Store.HasValue(ButtonAdvStyleInfoStore.FontProperty);
        }

      
        /// <summary>
        /// Determines whether to serialize the border color.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the border color.</returns>
        private bool ShouldSerializeBorderColor()
        {
            return this.Store.HasValue(ButtonAdvStyleInfoStore.BorderColorProperty);
        }

        /// <summary>
        /// Determines whether to serialize the hover border color.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the hover border color.</returns>
        private bool ShouldSerializeHoverBorderColor()
        {
            return this.Store.HasValue(ButtonAdvStyleInfoStore.HoverBorderColorProperty);
        }

        /// <summary>
        /// Determines whether to serialize the pressed border color.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the pressed border color.</returns>
        private bool ShouldSerializePressedBorderColor()
        {
            return this.Store.HasValue(ButtonAdvStyleInfoStore.PressedBorderColorProperty);
        }

        /// <summary>
        /// Determines whether to serialize the disabled border color.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the disabled border color.</returns>
        private bool ShouldSerializeDisabledBorderColor()
        {
            return this.Store.HasValue(ButtonAdvStyleInfoStore.DisabledBorderColorProperty);
        }

        /// <summary>
        /// Determines whether to serialize the back color.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the back color.</returns>
        private bool ShouldSerializeBackColor()
        {
            return this.Store.HasValue(ButtonAdvStyleInfoStore.BackColorProperty);
        }

        /// <summary>
        /// Determines whether to serialize the hover back color.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the hover back color.</returns>
        private bool ShouldSerializeHoverBackColor()
        {
            return this.Store.HasValue(ButtonAdvStyleInfoStore.HoverBackColorProperty);
        }

        /// <summary>
        /// Determines whether to serialize the pressed back color.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the pressed back color.</returns>
        private bool ShouldSerializePressedBackColor()
        {
            return this.Store.HasValue(ButtonAdvStyleInfoStore.PressedBackColorProperty);
        }

        /// <summary>
        /// Determines whether to serialize the disabled back color.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the disabled back color.</returns>
        private bool ShouldSerializeDisabledBackColor()
        {
            return this.Store.HasValue(ButtonAdvStyleInfoStore.DisabledBackColorProperty);
        }


        /// <summary>
        /// Determines whether to serialize the forecolor.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the forecolor.</returns>
        private bool ShouldSerializeForeColor()
        {
            return this.Store.HasValue(ButtonAdvStyleInfoStore.ForeColorProperty);
        }

        /// <summary>
        /// Determines whether to serialize the hover forecolor.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the hover forecolor.</returns>
        private bool ShouldSerializeHoverForeColor()
        {
            return this.Store.HasValue(ButtonAdvStyleInfoStore.HoverForeColorProperty);
        }

        /// <summary>
        /// Determines whether to serialize the pressed forecolor.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the pressed forecolor.</returns>
        private bool ShouldSerializePressedForeColor()
        {
            return this.Store.HasValue(ButtonAdvStyleInfoStore.PressedForeColorProperty);
        }

        /// <summary>
        /// Determines whether to serialize the disabled forecolor.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the disabled forecolor.</returns>
        private bool ShouldSerializeDisabledForeColor()
        {
            return this.Store.HasValue(ButtonAdvStyleInfoStore.DisabledForeColorProperty);
        }

        /// <summary>
        /// Determines whether to serialize the border thickness.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the border thickness.</returns>
        private bool ShouldSerializeBorderThickness()
        {
            return this.Store.HasValue(ButtonAdvStyleInfoStore.BorderThicknessProperty);
        }

        /// <summary>
        /// Determines whether to serialize the corner radius.
        /// </summary>
        /// <returns>true if serialize, false if not serialize the corner radius.</returns>
        private bool ShouldSerializeCornerRadius()
        {
            return this.Store.HasValue(ButtonAdvStyleInfoStore.CornerRadiusProperty);
        }
    }
}
