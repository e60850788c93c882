using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// A Visual Style for controling the look of a GradientPanel control
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GradientPanelVisualStyle : VisualStyleBase
    {
        /// <summary>
        /// Shared by every caller of DefaultStyle and built only on its first read. Any change made
        /// to it reaches everything that uses the default.
        /// </summary>
        private static GradientPanelVisualStyle defaultStyle;

        /// <summary>
        /// Initializes a new instance of the GradientPanelVisualStyle class.
        /// </summary>
        public GradientPanelVisualStyle() : base(new GradientPanelStyleInfoStore()) { }

        /// <summary>
        /// Initializes a new instance of the GradientPanelVisualStyle class.
        /// </summary>
        /// <param name="store">A GradientPanelStyleInfoStore object which stores the properties of this visual style object</param>
        public GradientPanelVisualStyle(GradientPanelStyleInfoStore store) : base(store) { }

        /// <summary>
        /// Initializes a new instance of the GradientPanelVisualStyle class.
        /// </summary>
        /// <param name="identity">An object of type GradientPanelStyleInfoIdentity which identifies this visual style object</param>
        public GradientPanelVisualStyle(GradientPanelStyleInfoIdentity identity) : base(identity, new GradientPanelStyleInfoStore()) { }

        /// <summary>
        /// Initializes a new instance of the GradientPanelVisualStyle class.
        /// </summary>
        /// <param name="identity">An object of type GradientPanelStyleInfoIdentity which identifies this visual style object</param>
        /// <param name="store">A GradientPanelStyleInfoStore object which stores the properties of this visual style object</param>
        public GradientPanelVisualStyle(GradientPanelStyleInfoIdentity identity, GradientPanelStyleInfoStore store) : base(identity, store) { }

        /// <summary>
        /// Gets the default style
        /// </summary>
        public static GradientPanelVisualStyle DefaultStyle
        {
            get
            {
                // Lazy creation. The field stays null until this property is first read, and after
                // that the same object is always returned.
                if (defaultStyle == null)
                {
                    // Starts from a fresh, empty store, so the setters below write the default
                    // values into this object's own store.
                    defaultStyle = new GradientPanelVisualStyle();
                    defaultStyle.BackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#C5C5C5");
                    defaultStyle.DisabledBorderColor = ColorTranslator.FromHtml("#DADADA");
                    // Matches BackColor, so by default the panel background does not change when
                    // disabled.
                    defaultStyle.DisabledBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    // CornerRadius and the Inner* values are not set here, although the store
                    // defines keys for them. Only the derived Ext default fills those.
                    defaultStyle.BorderThickness = 1;
                }
                return defaultStyle;
            }
        }

        /// <summary>
        /// Gets or sets the Int32 value used to draw the border thickness of the GradientPanelExt control.
        /// </summary>
        [Description("Gets or sets the Int32 value used to draw the border thickness of the GradientPanelExt control.")]
        [ThemeStudio]
        public int BorderThickness
        {
            // The cast unboxes the result, so the value held under this key must be a boxed Int32.
            // Any other boxed type makes the cast throw.
            get { return (Int32)this.GetValue(GradientPanelStyleInfoStore.BorderThicknessProperty); }
            set { this.SetValue(GradientPanelStyleInfoStore.BorderThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color value used to draw the back color of the GradientPanel control in the default state.
        /// </summary>
        [ThemeStudio]
        [Description("Gets or sets the Color value used to draw the back color of the GradientPanel control in the default state.")]
        public Color BackColor
        {
            get { return (Color)this.GetValue(GradientPanelStyleInfoStore.BackColorProperty); }
            set { this.SetValue(GradientPanelStyleInfoStore.BackColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color value used to draw the back color of the GradientPanel control in 
        /// the disabled state.
        /// </summary>
        [Description("Gets or sets the Color value used to draw the back color of the GradientPanel control in the disabled state.")]
        [ThemeStudio]
        public Color DisabledBackColor
        {
            get { return (Color)this.GetValue(GradientPanelStyleInfoStore.DisabledBackColorProperty); }
            set { this.SetValue(GradientPanelStyleInfoStore.DisabledBackColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color value used to draw the border color of the GradientPanel control in the default state.
        /// </summary>
        [ThemeStudio]
        [Description("Gets or sets the Color value used to draw the border color of the GradientPanel control in the default state.")]
        public Color BorderColor
        {
            get { return (Color)this.GetValue(GradientPanelStyleInfoStore.BorderColorProperty); }
            set { this.SetValue(GradientPanelStyleInfoStore.BorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color value used to draw the border color of the GradientPanel control in 
        /// the disabled state.
        /// </summary>
        [ThemeStudio]
        [Description("Gets or sets the Color value used to draw the border color of the GradientPanel control in the disabled state.")]
        public Color DisabledBorderColor
        {
            get { return (Color)this.GetValue(GradientPanelStyleInfoStore.DisabledBorderColorProperty); }
            set { this.SetValue(GradientPanelStyleInfoStore.DisabledBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets the default style
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            // Returns the shared instance itself, not a copy.
            return GradientPanelVisualStyle.DefaultStyle;
        }

        /// <summary>
        /// Creates and returns the style info sub object identity for the specified style info property.
        /// </summary>
        /// <param name="sip">The StyleInfoProperty</param>
        /// <returns>The StyleInfoSubObjectIdentity</returns>
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            // Builds a new identity on every call, bound to this owner and the given property. The
            // Ext class overrides this to return its own identity type.
            return new GradientPanelInfoSubObjectIdentity(this, sip);
        }

        /// <summary>
        /// Found by name through the Windows Forms ShouldSerialize&lt;Property&gt; convention, so
        /// it must be renamed together with BorderThickness. Only a value held in this object's own
        /// Store is written out.
        /// </summary>
        bool ShouldSerializeBorderThickness()
        {
            return this.Store.HasValue(GradientPanelStyleInfoStore.BorderThicknessProperty);
        }

        /// <summary>
        /// Same rule as ShouldSerializeBorderThickness, keyed on BackColorProperty.
        /// </summary>
        bool ShouldSerializeBackColor()
        {
            return this.Store.HasValue(GradientPanelStyleInfoStore.BackColorProperty);
        }

        /// <summary>
        /// Same rule, keyed on DisabledBackColorProperty.
        /// </summary>
        bool ShouldSerializeDisabledBackColor()
        {
            return this.Store.HasValue(GradientPanelStyleInfoStore.DisabledBackColorProperty);
        }

        /// <summary>
        /// Same rule, keyed on BorderColorProperty.
        /// </summary>
        bool ShouldSerializeBorderColor()
        {
            return this.Store.HasValue(GradientPanelStyleInfoStore.BorderColorProperty);
        }

        /// <summary>
        /// Same rule, keyed on DisabledBorderColorProperty.
        /// </summary>
        bool ShouldSerializeDisabledBorderColor()
        {
            return this.Store.HasValue(GradientPanelStyleInfoStore.DisabledBorderColorProperty);
        }
    }

    /// <summary>
    /// A Visual Style for controling the look of a GradientPanelExt control
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GradientPanelExtVisualStyle : GradientPanelVisualStyle
    {
        /// <summary>
        /// Hides the base class field. The Ext default is kept apart from the
        /// GradientPanelVisualStyle default, so changing one leaves the other alone.
        /// </summary>
        private static GradientPanelExtVisualStyle defaultStyle;

        /// <summary>
        /// Initializes a new instance of the GradientPanelExtVisualStyle class.
        /// </summary>
        public GradientPanelExtVisualStyle() : base(new GradientPanelStyleInfoStore()) { }

        /// <summary>
        /// Initializes a new instance of the GradientPanelExtVisualStyle class.
        /// </summary>
        /// <param name="store">A GradientPanelExtStyleInfoStore object which stores the properties of this visual style object</param>
        public GradientPanelExtVisualStyle(GradientPanelStyleInfoStore store) : base(store) { }

        /// <summary>
        /// Initializes a new instance of the GradientPanelExtVisualStyle class.
        /// </summary>
        /// <param name="identity">An object of type GradientPanelExtStyleInfoIdentity which identifies this visual style object</param>
        public GradientPanelExtVisualStyle(GradientPanelExtStyleInfoIdentity identity) : base(identity, new GradientPanelStyleInfoStore()) { }

        /// <summary>
        /// Initializes a new instance of the GradientPanelExtVisualStyle class.
        /// </summary>
        /// <param name="identity">An object of type GradientPanelExtStyleInfoIdentity which identifies this visual style object</param>
        /// <param name="store">A GradientPanelExtStyleInfoStore object which stores the properties of this visual style object</param>
        public GradientPanelExtVisualStyle(GradientPanelExtStyleInfoIdentity identity, GradientPanelStyleInfoStore store) : base(identity, store) { }

        /// <summary>
        /// Gets the default style
        /// </summary>
        public static new GradientPanelExtVisualStyle DefaultStyle
        {
            // Declared with "new", so it hides the base property rather than overriding it. A read
            // through a GradientPanelVisualStyle reference still gets the base default.
            // GetDefaultStyle below is overridden so that code going through it still reaches this
            // instance.
            get
            {
                if (defaultStyle == null)
                {
                    // Uses the same GradientPanelStyleInfoStore type as the base class. The Inner*
                    // and CornerRadius keys are registered on that store, which is why both
                    // classes can hold them.
                    defaultStyle = new GradientPanelExtVisualStyle();
                    // Differs from the base default of #F3F3F3. Here #F3F3F3 goes to
                    // InnerBackColor instead.
                    defaultStyle.BackColor = ColorTranslator.FromHtml("#DADADA");
                    defaultStyle.InnerBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#C5C5C5");
                    defaultStyle.InnerBorderColor = ColorTranslator.FromHtml("#C5C5C5");
                    // Unlike the base default, the disabled back colour here differs from the
                    // normal one (#E6E6E6 against #DADADA).
                    defaultStyle.DisabledBackColor = ColorTranslator.FromHtml("#E6E6E6");
                    defaultStyle.DisabledInnerBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.DisabledBorderColor = ColorTranslator.FromHtml("#DADADA");
                    defaultStyle.DisabledInnerBorderColor = ColorTranslator.FromHtml("#DADADA");
                    defaultStyle.BorderThickness = 1;
                    // The only default that sets CornerRadius.
                    defaultStyle.CornerRadius = 12;
                }
                return defaultStyle;
            }
        }

        /// <summary>
        /// Gets or sets the Color value used to draw the inner border color of the GradientPanelExt control in default state..
        /// </summary>
        [Description("Gets or sets the Color value used to draw the inner border color of the GradientPanelExt control in default state..")]
        [ThemeStudio]
        public Color InnerBorderColor
        {
            // Reuses a key from GradientPanelStyleInfoStore. This class declares no store of its
            // own.
            get { return (Color)this.GetValue(GradientPanelStyleInfoStore.InnerBorderColorProperty); }
            set { this.SetValue(GradientPanelStyleInfoStore.InnerBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color value used to draw the disabled inner border color of the GradientPanelExt control in
        /// disabled state.
        /// </summary>
        [ThemeStudio]
        [Description("Gets or sets the Color value used to draw the disabled inner border color of the GradientPanelExt control in disabled state.")]
        public Color DisabledInnerBorderColor
        {
            get { return (Color)this.GetValue(GradientPanelStyleInfoStore.DisabledInnerBorderColorProperty); }
            set { this.SetValue(GradientPanelStyleInfoStore.DisabledInnerBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color value used to draw the inner back color of the GradientPanelExt control in default state.
        /// </summary>
        [ThemeStudio]
        [Description("Gets or sets the Color value used to draw the inner back color of the GradientPanelExt control in default state.")]
        public Color InnerBackColor
        {
            get { return (Color)this.GetValue(GradientPanelStyleInfoStore.InnerBackColorProperty); }
            set { this.SetValue(GradientPanelStyleInfoStore.InnerBackColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Color value used to draw the inner back color of the GradientPanelExt control in disabled state.
        /// </summary>
        [Description("Gets or sets the Color value used to draw the inner back color of the GradientPanelExt control in disabled state.")]
        [ThemeStudio]
        public Color DisabledInnerBackColor
        {
            get { return (Color)this.GetValue(GradientPanelStyleInfoStore.DisabledInnerBackColorProperty); }
            set { this.SetValue(GradientPanelStyleInfoStore.DisabledInnerBackColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Int32 value used to draw the CornerRadius of the GradientPanelExt control.
        /// </summary>
        [ThemeStudio]
        [Description("Gets or sets the Int32 value used to draw the CornerRadius of the GradientPanelExt control.")]
        public int CornerRadius
        {
            // The cast unboxes, so the value under CornerRadiusProperty must be a boxed Int32.
            get { return (Int32)this.GetValue(GradientPanelStyleInfoStore.CornerRadiusProperty); }
            set { this.SetValue(GradientPanelStyleInfoStore.CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Creates and returns the style info sub object identity for the specified style info property.
        /// </summary>
        /// <param name="sip">The StyleInfoProperty</param>
        /// <returns>The StyleInfoSubObjectIdentity</returns>
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            // Returns GradientPanelExtInfoSubObjectIdentity in place of the base
            // GradientPanelInfoSubObjectIdentity.
            return new GradientPanelExtInfoSubObjectIdentity(this, sip);
        }

        /// <summary>
        /// Gets the default style
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            // Needed because DefaultStyle is hidden, not overridden. Without this override the
            // base GetDefaultStyle would return GradientPanelVisualStyle.DefaultStyle.
            return GradientPanelExtVisualStyle.DefaultStyle;
        }

        /// <summary>
        /// Found by name through the ShouldSerialize&lt;Property&gt; convention, so it must be
        /// renamed together with CornerRadius. Only a value held in this object's own Store is
        /// written out.
        /// </summary>
        bool ShouldSerializeCornerRadius()
        {
            return this.Store.HasValue(GradientPanelStyleInfoStore.CornerRadiusProperty);
        }

        /// <summary>
        /// Same rule, keyed on InnerBorderColorProperty.
        /// </summary>
        bool ShouldSerializeInnerBorderColor()
        {
            return this.Store.HasValue(GradientPanelStyleInfoStore.InnerBorderColorProperty);
        }

        /// <summary>
        /// Same rule, keyed on DisabledInnerBorderColorProperty.
        /// </summary>
        bool ShouldSerializeDisabledInnerBorderColor()
        {
            return this.Store.HasValue(GradientPanelStyleInfoStore.DisabledInnerBorderColorProperty);
        }

        /// <summary>
        /// Same rule, keyed on InnerBackColorProperty.
        /// </summary>
        bool ShouldSerializeInnerBackColor()
        {
            return this.Store.HasValue(GradientPanelStyleInfoStore.InnerBackColorProperty);
        }

        /// <summary>
        /// Same rule, keyed on DisabledInnerBackColorProperty.
        /// </summary>
        bool ShouldSerializeDisabledInnerBackColor()
        {
            return this.Store.HasValue(GradientPanelStyleInfoStore.DisabledInnerBackColorProperty);
        }
    }

    /// <summary>
    /// Defines the identity of a gradient panel visual style
    /// </summary>
    public class GradientPanelExtInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
    {
        /// <summary>
        /// Initializes a new instance of the GradientPanelExtInfoSubObjectIdentity class.
        /// </summary>
        /// <param name="owner">The owner object of type StyleInfoBase</param>
        /// <param name="sip">The style info property object</param>
        public GradientPanelExtInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip) : base(owner, sip) { }
    }

    /// <summary>
    /// Defines properties for storing a gradient panel visual style object.
    /// </summary>
    [Serializable()]
    public class GradientPanelStyleInfoStore : VisualStyleInfoStore
    {
        /// <summary>
        /// Initializes a new instance of the GradientPanelStyleInfoStore class.
        /// </summary>
        public GradientPanelStyleInfoStore() { }

        /// <summary>
        /// Initializes a new instance of the GradientPanelStyleInfoStore class.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected GradientPanelStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Backs the StaticDataStore property.
        /// </summary>
        protected override StaticData StaticDataStore
        {
            // Reads the field with no null check. The static property fields below call
            // GetStaticData while the type initializes, so the field is filled before any instance
            // exists.
            get { return GradientPanelStyleInfoStore.staticData; }
        }

        /// <summary>
        /// Backs the StaticDataStore property.
        /// </summary>
        private static StaticData GetStaticData()
        {
            // The static readonly property fields all run this during type initialization, in
            // declaration order. The first call creates the object, and the later calls register
            // on that same instance. The field has no initializer of its own, so it stays null
            // until the first of those calls.
            if (GradientPanelStyleInfoStore.staticData == null)
                GradientPanelStyleInfoStore.staticData = new StaticData(typeof(GradientPanelStyleInfoStore), typeof(GradientPanelVisualStyle), false);

            // Always the same instance after the first call, so every StyleInfoProperty below
            // belongs to one StaticData.
            return GradientPanelStyleInfoStore.staticData;
        }

        /// <summary>
        /// Static field that is used to obtain the static information shared across all the style objects 
        /// of the same type.
        /// </summary>
        private static StaticData staticData;

        /// <summary>
        /// A static read-only StyleInfoProperty corresponding to the BackColor property.
        /// </summary>
        public static readonly StyleInfoProperty BackColorProperty = GradientPanelStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");

        /// <summary>
        /// A static read-only StyleInfoProperty corresponding to the DisabledBackColor property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledBackColorProperty = GradientPanelStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledBackColor");

        /// <summary>
        /// A static read-only StyleInfoProperty corresponding to the InnerBackColor property.
        /// </summary>
        public static readonly StyleInfoProperty InnerBackColorProperty = GradientPanelStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "InnerBackColor");

        /// <summary>
        /// A static read-only StyleInfoProperty corresponding to the DisabledInnerBackColor property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledInnerBackColorProperty = GradientPanelStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledInnerBackColor");

        /// <summary>
        /// A static read-only StyleInfoProperty corresponding to the BorderColor property.
        /// </summary>
        public static readonly StyleInfoProperty BorderColorProperty = GradientPanelStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");

        /// <summary>
        /// A static read-only StyleInfoProperty corresponding to the DisabledBorderColor property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledBorderColorProperty = GradientPanelStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledBorderColor");

        /// <summary>
        /// A static read-only StyleInfoProperty corresponding to the InnerBorderColor property.
        /// </summary>
        public static readonly StyleInfoProperty InnerBorderColorProperty = GradientPanelStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "InnerBorderColor");

        /// <summary>
        /// A static read-only StyleInfoProperty corresponding to the DisabledInnerBorderColor property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledInnerBorderColorProperty = GradientPanelStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledInnerBorderColor");

        /// <summary>
        /// A static read-only StyleInfoProperty corresponding to the BorderThickness property.
        /// </summary>
        public static readonly StyleInfoProperty BorderThicknessProperty = GradientPanelStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Int32), "BorderThickness");

        /// <summary>
        /// A static read-only StyleInfoProperty corresponding to the InnerBorderThickness property.
        /// </summary>
        public static readonly StyleInfoProperty InnerBorderThicknessProperty = GradientPanelStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Int32), "InnerBorderThickness");

        /// <summary>
        /// A static read-only StyleInfoProperty corresponding to the CornerRadius property.
        /// </summary>
        public static readonly StyleInfoProperty CornerRadiusProperty = GradientPanelStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Int32), "CornerRadius");

        /// <summary>
        /// A static read-only StyleInfoProperty corresponding to the InnerCornerRadius property.
        /// </summary>
        public static readonly StyleInfoProperty InnerCornerRadiusProperty = GradientPanelStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Int32), "InnerCornerRadius");
    }

    /// <summary>
    /// Defines the identity of a gradient panel visual style
    /// </summary>
    public class GradientPanelInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
    {
        /// <summary>
        /// Initializes a new instance of the GradientPanelInfoSubObjectIdentity class.
        /// </summary>
        /// <param name="owner">The owner object of type StyleInfoBase</param>
        /// <param name="sip">The style info property object</param>
        public GradientPanelInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip) : base(owner, sip) { }
    }
}
