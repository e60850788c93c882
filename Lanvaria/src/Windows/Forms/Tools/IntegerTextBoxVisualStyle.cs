namespace Lanvaria.Windows.Forms.Tools
{
    using System.Drawing;
    using System.ComponentModel;
    using Lanvaria.Styles;
    using Lanvaria.WinForms.Theme;

    /// <summary>
    /// Specifies the visual style of the IntegerTextBox.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class IntegerTextBoxVisualStyle : TextBoxExtVisualStyle
    {
        /// <summary>
        /// The default style. 
        /// </summary>
        static private IntegerTextBoxVisualStyle defaultStyle;

        /// <summary>
        /// Initializes a new instance of the IntegerTextBoxVisualStyle class.
        /// </summary>
        public IntegerTextBoxVisualStyle() : base(new TextBoxExtStyleInfoStore())
        {
        }

        /// <summary>
        /// Initializes a new instance of the IntegerTextBoxVisualStyle class with the specified store.
        /// </summary>
        /// <param name="store">Uses value from TextBoxExtStyleInfoStore to set the new instance properties.</param>
        public IntegerTextBoxVisualStyle(TextBoxExtStyleInfoStore store) : base(store)
        {
        }

        /// <summary>
        /// Initializes a new instance of the IntegerTextBoxVisualStyle class with the specified TextBoxExtStyleInfoIdentity.
        /// </summary>
        public IntegerTextBoxVisualStyle(IntegerTextBoxStyleInfoIdentity identity) : base(identity, new TextBoxExtStyleInfoStore())
        {
        }

        /// <summary>
        /// Initializes a new instance of the IntegerTextBoxVisualSTyle class with the specified TextBoxExtStyleInfoIdentity and store.
        /// </summary>
        /// <param name="store">Uses value from TextBoxExtStyleInfoStore to set the new instance properties.</param>
        public IntegerTextBoxVisualStyle(IntegerTextBoxStyleInfoIdentity identity, TextBoxExtStyleInfoStore store) : base(identity, store)
        {
        }

        /// <summary>
        /// Gets the default style of the IntegerTextBox.
        /// </summary>
        static public IntegerTextBoxVisualStyle DefaultStyle
        {
            // Created on first read and cached, so every later read and every GetDefaultStyle call
            // return this same instance. Any change made to it is seen by all of them.
            get
            {
                if (defaultStyle == null)
                {
                    // This instance gets a fresh store of its own, so the values set below live
                    // only in the default style. They are identical to
                    // DoubleTextBoxVisualStyle.DefaultStyle.
                    defaultStyle = new IntegerTextBoxVisualStyle();
                    defaultStyle.BackColor = Color.White;
                    defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.FocusedBorderColor = ColorTranslator.FromHtml("#0078d4");
                    defaultStyle.DisabledBorderColor = ColorTranslator.FromHtml("#E6E6E6");
                    defaultStyle.HoverBorderColor = ColorTranslator.FromHtml("#71afe5");
                    defaultStyle.DisabledBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.DisabledForeColor = ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.CornerRadius = 0;
                    // Allocated once and kept by the cached default for the life of the process.
                    defaultStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
                    defaultStyle.NegativeForeColor = ColorTranslator.FromHtml("#ED2300");
                    // Same #444444 as ForeColor, so zero is not set apart by default. Only
                    // NegativeForeColor differs from the normal text colour.
                    defaultStyle.ZeroForeColor = ColorTranslator.FromHtml("#444444");
                    // Matches DisabledBackColor, so read-only and disabled fields have the same
                    // background unless a theme changes one of them.
                    defaultStyle.ReadOnlyBackColor = ColorTranslator.FromHtml("#F3F3F3");


                }
                return defaultStyle;
            }
        }

        /// <summary>
        /// Gets or sets the fore color of the IntegerTextBox when value is negative.
        /// </summary>
        [ThemeStudio()]
        [Description("Specifies the fore color of the textbox when text value is negative.")]
        public Color NegativeForeColor
        {
            // The stored object is unboxed by the cast, which throws if the value held for this
            // key is not a Color. The key is the same one DoubleTextBoxVisualStyle uses.
            get => (Color)GetValue(TextBoxExtStyleInfoStore.NegativeForeColorProperty);
            set => SetValue(TextBoxExtStyleInfoStore.NegativeForeColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the fore color of the IntegerTextBox when value is zero.
        /// </summary>
        [ThemeStudio()]
        [Description("Specifies the fore color of the textbox when text value is zero.")]
        public Color ZeroForeColor
        {
            get => (Color)GetValue(TextBoxExtStyleInfoStore.ZeroForeColorProperty);
            set => SetValue(TextBoxExtStyleInfoStore.ZeroForeColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the back color of the IntegerTextBox when value is read only.
        /// </summary>
        [ThemeStudio()]
        [Description("Specifies the back color of the textbox when text value is read only.")]
        public Color ReadOnlyBackColor
        {
            get => (Color)GetValue(TextBoxExtStyleInfoStore.ReadOnlyBackColorProperty);
            set => SetValue(TextBoxExtStyleInfoStore.ReadOnlyBackColorProperty, value);
        }

        /// <summary>
        /// Create a IntegerTextBoxInfoSubObjectIdentity object to cache shared sub object.
        /// </summary>
        /// <param name="sip">Uniquely identifies a style in a style sheet.</param>
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            // Each call builds a new identity bound to this instance and the given property.
            return new IntegerTextBoxInfoSubObjectIdentity(this, sip);
        }


        /// <summary>
        /// When overridden in a derived class, gets the default style.
        /// </summary>
        /// <returns>Returns a style info base.</returns>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            // Hands back the shared static default itself, not a copy.
            return IntegerTextBoxVisualStyle.DefaultStyle;
        }

        /// <summary>
        /// Check the NegativeForeColor property value has set or not.
        /// </summary>
        private bool ShouldSerializeNegativeForeColor()
        {
            // Found by the Windows Forms designer by name through reflection, so the name must
            // stay ShouldSerialize followed by the property name. It is true only when this
            // instance's own store holds a value, so colours never set here are left out of saved
            // code.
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
    /// Specifies a IntegerTextBoxInfo sub object index to the shared values.
    /// </summary>
    public class IntegerTextBoxInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
    {
        /// <summary>
        /// Initializes a new instance of the IntegerTextBoxInfoSubObjectIdentity class.
        /// </summary>
        public IntegerTextBoxInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip) : base(owner, sip)
        {
        }
    }
}
