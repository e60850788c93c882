namespace Lanvaria.Windows.Forms.Tools
{
    using System.Drawing;
    using System.ComponentModel;
    using Lanvaria.Styles;
    using Lanvaria.WinForms.Theme;

    /// <summary>
    /// Specifies the visual style of the DoubleTextBox.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class DoubleTextBoxVisualStyle : TextBoxExtVisualStyle
    {
        /// <summary>
        /// The default style.
        /// </summary>
        static private DoubleTextBoxVisualStyle defaultStyle;

        /// <summary>
        /// Initializes a new instance of the DoubleTextBoxVisualStyle class.
        /// </summary>
        public DoubleTextBoxVisualStyle() : base(new TextBoxExtStyleInfoStore())
        {
        }

        /// <summary>
        /// Initializes a new instance of the DoubleTextBoxVisualStyle class with the specified store.
        /// </summary>
        /// <param name="store">Uses value from TextBoxExtStyleInfoStore to set the new instance properties.</param>
        public DoubleTextBoxVisualStyle(TextBoxExtStyleInfoStore store) : base(store)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DoubleTextBoxVisualStyle class with the specified TextBoxExtStyleInfoIdentity.
        /// </summary>
        public DoubleTextBoxVisualStyle(DoubleTextBoxStyleInfoIdentity identity) : base(identity, new TextBoxExtStyleInfoStore())
        {
        }

        /// <summary>
        /// Initializes a new instance of the DoubleTextBoxVisualStyle class with the specified TextBoxExtStyleInfoIdentity and store.
        /// </summary>
        /// <param name="store">Uses value from TextBoxExtStyleInfoStore to set the new instance properties.</param>
        public DoubleTextBoxVisualStyle(DoubleTextBoxStyleInfoIdentity identity, TextBoxExtStyleInfoStore store) : base(identity, store)
        {
        }

        /// <summary>
        /// Gets the default style of the DoubleTextBox.
        /// </summary>
        static public DoubleTextBoxVisualStyle DefaultStyle
        {
            // Built on first read and cached, so every later read and every GetDefaultStyle call
            // get this one shared instance. Changing a property on it changes what all those
            // callers see.
            get
            {
                if (defaultStyle == null)
                {
                    // The parameterless constructor gives this instance its own new store, so the
                    // values below are held only by the default style. They match
                    // IntegerTextBoxVisualStyle.DefaultStyle one for one.
                    defaultStyle = new DoubleTextBoxVisualStyle();
                    defaultStyle.BackColor = Color.White;
                    defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.FocusedBorderColor = ColorTranslator.FromHtml("#0078d4");
                    defaultStyle.DisabledBorderColor = ColorTranslator.FromHtml("#E6E6E6");
                    defaultStyle.HoverBorderColor = ColorTranslator.FromHtml("#71afe5");
                    defaultStyle.DisabledBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.DisabledForeColor = ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.CornerRadius = 0;
                    // The font is created once and stays with the cached default for as long as
                    // the process runs.
                    defaultStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
                    defaultStyle.NegativeForeColor = ColorTranslator.FromHtml("#ED2300");
                    // Equal to ForeColor (#444444), so by default a zero looks like any other
                    // non-negative value. Only negative values get a colour of their own.
                    defaultStyle.ZeroForeColor = ColorTranslator.FromHtml("#444444");
                    // Same value as DisabledBackColor, so read-only and disabled fields share a
                    // background by default.
                    defaultStyle.ReadOnlyBackColor = ColorTranslator.FromHtml("#F3F3F3");
                }
                return defaultStyle;
            }
        }

        /// <summary>
        /// Gets or sets the fore color of the DoubleTextBox when value is negative.
        /// </summary>
        [ThemeStudio()]
        [Description("Specifies the fore color of the textbox when text value is negative.")]
        public Color NegativeForeColor
        {
            // GetValue returns an object. The cast unboxes it and throws if what is held for this
            // key is not a Color. IntegerTextBoxVisualStyle reads the same store key.
            get => (Color)GetValue(TextBoxExtStyleInfoStore.NegativeForeColorProperty);
            set => SetValue(TextBoxExtStyleInfoStore.NegativeForeColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the fore color of the DoubleTextBox when value is zero.
        /// </summary>
        [ThemeStudio()]
        [Description("Specifies the fore color of the textbox when text value is zero.")]
        public Color ZeroForeColor
        {
            get => (Color)GetValue(TextBoxExtStyleInfoStore.ZeroForeColorProperty);
            set => SetValue(TextBoxExtStyleInfoStore.ZeroForeColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the back color of the DoubleTextBox when value is read only.
        /// </summary>
        [ThemeStudio()]
        [Description("Specifies the back color of the textbox when text value is read only.")]
        public Color ReadOnlyBackColor
        {
            get => (Color)GetValue(TextBoxExtStyleInfoStore.ReadOnlyBackColorProperty);
            set => SetValue(TextBoxExtStyleInfoStore.ReadOnlyBackColorProperty, value);
        }

        /// <summary>
        /// Create a DoubleTextBoxInfoSubObjectIdentity object to cache shared sub object.
        /// </summary>
        /// <param name="sip">Uniquely identifies a style in a style sheet.</param>
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            // A new identity is made on every call, tied to this instance and the given property.
            return new DoubleTextBoxInfoSubObjectIdentity(this, sip);
        }

        /// <summary>
        /// When overridden in a derived class, gets the default style.
        /// </summary>
        /// <returns>Returns a style info base.</returns>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            // Returns the shared static instance, not a copy.
            return DoubleTextBoxVisualStyle.DefaultStyle;
        }

        /// <summary>
        /// Check the NegativeForeColor property value has set or not.
        /// </summary>
        private bool ShouldSerializeNegativeForeColor()
        {
            // The Windows Forms designer finds this method by name through reflection. It must
            // stay named ShouldSerialize plus the exact property name. It returns true only when
            // this instance's own store holds a value, so an unset colour is not saved.
            return this.Store.HasValue(TextBoxExtStyleInfoStore.NegativeForeColorProperty);
        }

        /// <summary>
        /// Check the ZeroForeColor property value has set or not.
        /// </summary>
        private bool ShouldSerializeZeroForeColor()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.ZeroForeColorProperty);
        }

        /// <summary>
        /// Check the ReadOnlyBackColor property value has set or not.
        /// </summary>
        private bool ShouldSerializeReadOnlyBackColor()
        {
            return this.Store.HasValue(TextBoxExtStyleInfoStore.ReadOnlyBackColorProperty);
        }
    }

    /// <summary>
    /// Specifies a DoubleTextBoxInfo sub object index to the shared values.
    /// </summary>
    public class DoubleTextBoxInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
    {
        /// <summary>
        /// Initializes a new instance of the DoubleTextBoxInfoSubObjectIdentity class.
        /// </summary>
        public DoubleTextBoxInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip) : base(owner, sip)
        {
        }
    }
}
