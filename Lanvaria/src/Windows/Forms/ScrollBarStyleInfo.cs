/*
 * Defines a scrollbar style sub-object whose colour properties cover the arrow buttons, the track
 * and the thumb, most of them in normal, hover, pressed and disabled states. Each property reads
 * and writes a value under its own ScrollBarStyleInfoStore key through the base class's GetValue
 * and SetValue. DefaultStyle builds one shared instance on first use, gives every colour property
 * in the class an explicit value, and returns it to the base class through GetDefaultStyle. The
 * Has* properties and ShouldSerialize* methods report whether a key holds a value, so design-time
 * tooling writes out only colours that were set. MakeCopy duplicates the style for another owner
 * by pairing a cloned store with a new identity.
 */
using Lanvaria.WinForms.Theme;
using Lanvaria.Styles;
using System.ComponentModel;
using System.Drawing;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// A style sub-object for scrollbar colours. Its only field is the static default cache, so
    /// each instance keeps all of its own values in the store it passes to the base constructor,
    /// and every property works through that store's keys.
    /// </summary>
    public class ScrollBarStyleInfo : StyleInfoSubObjectBase
    {
        /// <summary>
        /// Starts as null and is filled by the first read of DefaultStyle. From then on it holds
        /// the single instance that every later DefaultStyle and GetDefaultStyle call returns.
        /// </summary>
        static ScrollBarStyleInfo defaultScrollBarStyleInfo;

        /// <summary>
        /// Builds a standalone style with a new store and no owner identity. DefaultStyle creates
        /// its cached instance this way before assigning colours to it.
        /// </summary>
        public ScrollBarStyleInfo() : base(new ScrollBarStyleInfoStore())
        {
        }

        /// <summary>
        /// Links the style to an owning style through the identity, while still giving it a store
        /// of its own.
        /// </summary>
        public ScrollBarStyleInfo(StyleInfoSubObjectIdentity identity)
            : base(identity, new ScrollBarStyleInfoStore())
        {
        }
        /// <summary>
        /// Uses the supplied store as it is. MakeCopy calls this overload to pair a cloned store
        /// with an identity created by the new owner.
        /// </summary>
        public ScrollBarStyleInfo(StyleInfoSubObjectIdentity identity, ScrollBarStyleInfoStore store) : base(identity, store)
        {
        }

        /// <summary>
        /// Shared fallback style that is built once and then returned unchanged. Any caller that
        /// modifies the returned object therefore changes the defaults seen by every later reader
        /// of DefaultStyle and GetDefaultStyle.
        /// </summary>
        public static ScrollBarStyleInfo DefaultStyle
        {
            get
            {
                // After the first call, the cached instance is returned directly and none of the
                // colour assignments below run again.
                if (defaultScrollBarStyleInfo != null)
                    return defaultScrollBarStyleInfo;
                else
                {
                    // The new instance goes into the field first and is then filled in. When the
                    // assignments below finish, the field holds the fully populated object.
                    defaultScrollBarStyleInfo = new ScrollBarStyleInfo();

                    // ColorTranslator.FromHtml parses "#RRGGBB" into an opaque Color, so "#333333"
                    // gives R, G and B each 0x33 = 51 with alpha 255. All 21 colour properties of
                    // the class are assigned in this block: arrow-button fore, back and border
                    // colours and thumb fill and border colours, each in four states, plus the
                    // track background.
                    defaultScrollBarStyleInfo.ArrowButtonForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");
                    defaultScrollBarStyleInfo.ArrowButtonHoverForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");
                    defaultScrollBarStyleInfo.ArrowButtonPressedForeColor = System.Drawing.ColorTranslator.FromHtml("#000000");
                    // This is the only default given as a named Color constant instead of a hex
                    // string. It matches the "DarkGray" named in the DefaultValue attribute of
                    // ArrowButtonDisabledForeColor.
                    defaultScrollBarStyleInfo.ArrowButtonDisabledForeColor = System.Drawing.Color.DarkGray;

                    defaultScrollBarStyleInfo.ArrowButtonBackColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
                    defaultScrollBarStyleInfo.ArrowButtonHoverBackColor = System.Drawing.ColorTranslator.FromHtml("#727272");
                    defaultScrollBarStyleInfo.ArrowButtonPressedBackColor = System.Drawing.ColorTranslator.FromHtml("#e1e1e1");
                    defaultScrollBarStyleInfo.ArrowButtonDisabledBackColor = System.Drawing.ColorTranslator.FromHtml("#e1e1e1");

                    // The track background is set separately from the arrow and thumb colours that
                    // use the same hex string. Editing this one assignment leaves those properties
                    // unchanged.
                    defaultScrollBarStyleInfo.ScrollBarBackColor = System.Drawing.ColorTranslator.FromHtml("#e1e1e1");

                    defaultScrollBarStyleInfo.ArrowButtonBorderColor = System.Drawing.ColorTranslator.FromHtml("#e1e1e1");
                    defaultScrollBarStyleInfo.ArrowButtonHoverBorderColor = System.Drawing.ColorTranslator.FromHtml("#5e5e5e");
                    defaultScrollBarStyleInfo.ArrowButtonPressedBorderColor = System.Drawing.ColorTranslator.FromHtml("#969696");
                    defaultScrollBarStyleInfo.ArrowButtonDisabledBorderColor = System.Drawing.ColorTranslator.FromHtml("#D2D2D2");

                    defaultScrollBarStyleInfo.ThumbColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
                    defaultScrollBarStyleInfo.ThumbHoverColor = System.Drawing.ColorTranslator.FromHtml("#c5c5c5");
                    defaultScrollBarStyleInfo.ThumbPressedColor = System.Drawing.ColorTranslator.FromHtml("#c5c5c5");
                    defaultScrollBarStyleInfo.ThumbDisabledColor = System.Drawing.ColorTranslator.FromHtml("#e1e1e1");

                    defaultScrollBarStyleInfo.ThumbBorderColor = System.Drawing.ColorTranslator.FromHtml("#ababab");
                    defaultScrollBarStyleInfo.ThumbHoverBorderColor = System.Drawing.ColorTranslator.FromHtml("#ababab");
                    defaultScrollBarStyleInfo.ThumbPressedBorderColor = System.Drawing.ColorTranslator.FromHtml("#969696");
                    defaultScrollBarStyleInfo.ThumbDisabledBorderColor = System.Drawing.ColorTranslator.FromHtml("#D2D2D2");
                    // Both branches of the getter end by returning the same static field.
                    return defaultScrollBarStyleInfo;
                }
            }
        }

        /// <summary>
        /// DefaultValue never assigns the property. Design-time tooling reads it to decide reset
        /// and bold display in the property grid, while the value seen at run time when nothing is
        /// set comes from the store and DefaultStyle.
        /// </summary>
        [DefaultValue(typeof(Color), "#F2F2F2")]
        [Description("Specifies the background color of the arrow button.")]
        [ThemeStudio]
        public Color ArrowButtonBackColor
        {
            // The getter unboxes GetValue's object result to Color. If that result were null it
            // would throw NullReferenceException, and if it were another type it would throw
            // InvalidCastException, so only Color values belong under this key.
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ArrowButtonBackColorProperty); }
            // The setter writes under the same key that the getter and HasArrowButtonBackColor
            // read, which keeps all three in step.
            set { SetValue(ScrollBarStyleInfoStore.ArrowButtonBackColorProperty, value); }
        }
        /// <summary>
        /// Reports whether this property's key holds a value. Browsable(false) and
        /// DesignerSerializationVisibility.Hidden keep this read-only flag out of the property grid
        /// and out of designer-generated code; every colour property below has a Has* companion
        /// built the same way.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasArrowButtonBackColor { get { return HasValue(ScrollBarStyleInfoStore.ArrowButtonBackColorProperty); } }

        [DefaultValue(typeof(Color), "#E6E6E6")]
        [ThemeStudio]
        [Description("Specifies the background color of the arrow button in hovering state.")]
        public Color ArrowButtonHoverBackColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ArrowButtonHoverBackColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ArrowButtonHoverBackColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasArrowButtonHoverBackColor { get { return HasValue(ScrollBarStyleInfoStore.ArrowButtonHoverBackColorProperty); } }

        [DefaultValue(typeof(Color), "#999999")]
        [Description("Specifies the background color of the arrow button in pressed state.")]
        [ThemeStudio]
        public Color ArrowButtonPressedBackColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ArrowButtonPressedBackColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ArrowButtonPressedBackColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasArrowButtonPressedBackColor { get { return HasValue(ScrollBarStyleInfoStore.ArrowButtonPressedBackColorProperty); } }

        [DefaultValue(typeof(Color), "#333333")]
        [Description("Specifies the foreground color of the arrow button.")]
        [ThemeStudio]
        public Color ArrowButtonForeColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ArrowButtonForeColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ArrowButtonForeColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasArrowButtonForeColor { get { return HasValue(ScrollBarStyleInfoStore.ArrowButtonForeColorProperty); } }

        [DefaultValue(typeof(Color), "#333333")]
        [Description("Specifies the foreground color of the arrow button in hovering state.")]
        [ThemeStudio]
        public Color ArrowButtonHoverForeColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ArrowButtonHoverForeColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ArrowButtonHoverForeColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasArrowButtonHoverForeColor { get { return HasValue(ScrollBarStyleInfoStore.ArrowButtonHoverForeColorProperty); } }

        /// <summary>
        /// Unlike its neighbours, this property has no DefaultValue attribute. Whether the designer
        /// writes it out depends on ShouldSerializeArrowButtonPressedForeColor further down.
        /// </summary>
        [Description("Specifies the foreground color of the arrow button in pressed state.")]
        [ThemeStudio]
        public Color ArrowButtonPressedForeColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ArrowButtonPressedForeColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ArrowButtonPressedForeColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasArrowButtonPressedForeColor { get { return HasValue(ScrollBarStyleInfoStore.ArrowButtonPressedForeColorProperty); } }

        
        /// <summary>
        /// Background of the whole track, as opposed to the arrow buttons. It is a separate key
        /// from all of the arrow-button colours.
        /// </summary>
        [Description("Specifies the background color of the scrollbar.")]
        [DefaultValue(typeof(Color), "#F2F2F2")]
        [ThemeStudio]
        public Color ScrollBarBackColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ScrollBarBackColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ScrollBarBackColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasScrollBarBackColor { get { return HasValue(ScrollBarStyleInfoStore.ScrollBarBackColorProperty); } }

        /// <summary>
        /// Thumb fill in the normal state. The hover, pressed and disabled variants that follow use
        /// the same get, set and Has* pattern, each with its own store key.
        /// </summary>
        [ThemeStudio]
        [DefaultValue(typeof(Color), "#CCCCCC")]
        [Description("Specifies the background color of the thumb.")]
        public Color ThumbColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ThumbColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ThumbColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasThumbColor { get { return HasValue(ScrollBarStyleInfoStore.ThumbColorProperty); } }

        [Description("Specifies the background color of the thumb in hovering state.")]
        [DefaultValue(typeof(Color), "#999999")]
        [ThemeStudio]
        public Color ThumbHoverColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ThumbHoverColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ThumbHoverColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasThumbHoverColor { get { return HasValue(ScrollBarStyleInfoStore.ThumbHoverColorProperty); } }

        [DefaultValue(typeof(Color), "#7A7A7A")]
        [Description("Specifies the background color of the thumb in pressed state.")]
        [ThemeStudio]
        public Color ThumbPressedColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ThumbPressedColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ThumbPressedColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasThumbPressedColor { get { return HasValue(ScrollBarStyleInfoStore.ThumbPressedColorProperty); } }

        /// <summary>
        /// The four arrow-button border colours begin here. The Has* companions of the pressed and
        /// disabled borders come after ArrowButtonDisabledBorderColor, not right after their own
        /// properties.
        /// </summary>
        [ThemeStudio]
        [DefaultValue(typeof(Color), "")]
        [Description("Specifies the border background color of the arrow button.")]
        public Color ArrowButtonBorderColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ArrowButtonBorderColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ArrowButtonBorderColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasArrowButtonBorderColor { get { return HasValue(ScrollBarStyleInfoStore.ArrowButtonBorderColorProperty); } }

        [ThemeStudio]
        [DefaultValue(typeof(Color), "")]
        [Description("Specifies the border background color of the arrow button.")]
        public Color ArrowButtonHoverBorderColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ArrowButtonHoverBorderColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ArrowButtonHoverBorderColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasArrowButtonHoverBorderColor { get { return HasValue(ScrollBarStyleInfoStore.ArrowButtonHoverBorderColorProperty); } }

        [ThemeStudio]
        [DefaultValue(typeof(Color), "")]
        [Description("Specifies the border background color of the arrow button.")]
        public Color ArrowButtonPressedBorderColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ArrowButtonPressedBorderColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ArrowButtonPressedBorderColorProperty, value); }
        }
        /// <summary>
        /// Disabled arrow-button border. Its HasArrowButtonDisabledBorderColor flag is the second
        /// of the two Has* properties just below.
        /// </summary>
        [Description("Specifies the border background color of the arrow button.")]
        [ThemeStudio]
        [DefaultValue(typeof(Color), "")]
        public Color ArrowButtonDisabledBorderColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ArrowButtonDisabledBorderColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ArrowButtonDisabledBorderColorProperty, value); }
        }
        /// <summary>
        /// Reads the pressed border key, not the disabled key of the property directly above it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasArrowButtonPressedBorderColor { get { return HasValue(ScrollBarStyleInfoStore.ArrowButtonPressedBorderColorProperty); } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasArrowButtonDisabledBorderColor { get { return HasValue(ScrollBarStyleInfoStore.ArrowButtonDisabledBorderColorProperty); } }

        /// <summary>
        /// This flag sits ahead of ThumbBorderColor but checks the disabled thumb-border key. It
        /// belongs with ThumbDisabledBorderColor further down, not with the normal thumb border.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasThumbDisabledBorderColor { get { return HasValue(ScrollBarStyleInfoStore.ThumbDisabledBorderColorProperty); } }

        /// <summary>
        /// The four thumb border colours follow, one per state, and each reads and writes only its
        /// own key.
        /// </summary>
        [Description("Specifies the border color of the thumb.")]
        [DefaultValue(typeof(Color), "")]
        [ThemeStudio]
        public Color ThumbBorderColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ThumbBorderColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ThumbBorderColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasThumbBorderColor { get { return HasValue(ScrollBarStyleInfoStore.ThumbBorderColorProperty); } }

        [DefaultValue(typeof(Color), "")]
        [ThemeStudio]
        [Description("Specifies the border color of the thumb.")]
        public Color ThumbHoverBorderColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ThumbHoverBorderColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ThumbHoverBorderColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasThumbHoverBorderColor { get { return HasValue(ScrollBarStyleInfoStore.ThumbHoverBorderColorProperty); } }

        [ThemeStudio]
        [DefaultValue(typeof(Color), "")]
        [Description("Specifies the border color of the thumb.")]
        public Color ThumbPressedBorderColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ThumbPressedBorderColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ThumbPressedBorderColorProperty, value); }
        }

        /// <summary>
        /// Disabled thumb border. Its Has* flag is the one placed above ThumbBorderColor.
        /// </summary>
        [DefaultValue(typeof(Color), "")]
        [ThemeStudio]
        [Description("Specifies the border color of the thumb.")]
        public Color ThumbDisabledBorderColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ThumbDisabledBorderColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ThumbDisabledBorderColorProperty, value); }
        }
        /// <summary>
        /// Checks the pressed thumb-border key, even though it follows ThumbDisabledBorderColor.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasThumbPressedBorderColor { get { return HasValue(ScrollBarStyleInfoStore.ThumbPressedBorderColorProperty); } }


        /// <summary>
        /// The string "Control" is turned by Color's type converter into the system colour of that
        /// name, and only for design-time use. The run-time default for this property is the one
        /// DefaultStyle assigns.
        /// </summary>
        [DefaultValue(typeof(Color), "Control")]
        [Description("Specifies the color of the disabled thumb.")]
        [ThemeStudio]
        public Color ThumbDisabledColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ThumbDisabledColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ThumbDisabledColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasThumbDisabledColor { get { return HasValue(ScrollBarStyleInfoStore.ThumbDisabledColorProperty); } }

        /// <summary>
        /// For this property the DefaultValue name and the DefaultStyle assignment both give
        /// DarkGray.
        /// </summary>
        [Description("Specifies the foreground color of the disabled arrow button.")]
        [DefaultValue(typeof(Color), "DarkGray")]
        [ThemeStudio]
        public Color ArrowButtonDisabledForeColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ArrowButtonDisabledForeColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ArrowButtonDisabledForeColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasArrowButtonDisabledForeColor { get { return HasValue(ScrollBarStyleInfoStore.ArrowButtonDisabledForeColorProperty); } }


        /// <summary>
        /// Disabled arrow-button background. Like ThumbDisabledColor, its design-time default is
        /// the named system colour "Control".
        /// </summary>
        [DefaultValue(typeof(Color), "Control")]
        [Description("Specifies the background color of the disabled arrow button.")]
        [ThemeStudio]
        public Color ArrowButtonDisabledBackColor
        {
            get { return (Color)GetValue(ScrollBarStyleInfoStore.ArrowButtonDisabledBackColorProperty); }
            set { SetValue(ScrollBarStyleInfoStore.ArrowButtonDisabledBackColorProperty, value); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasArrowButtonDisabledBackColor { get { return HasValue(ScrollBarStyleInfoStore.ArrowButtonDisabledBackColorProperty); } }

        /// <summary>
        /// Arguments are evaluated left to right. A null newOwner therefore throws before
        /// Store.Clone runs, and if Clone returns anything other than a ScrollBarStyleInfoStore the
        /// cast throws InvalidCastException. The copy receives the identity that newOwner creates
        /// for sip, not this object's identity.
        /// </summary>
        public override IStyleInfoSubObject MakeCopy(StyleInfoBase newOwner, StyleInfoProperty sip)
        {
            return new ScrollBarStyleInfo(
                newOwner.CreateSubObjectIdentity(sip),
                (ScrollBarStyleInfoStore)Store.Clone());
        }

        /// <summary>
        /// Gives the base class the shared DefaultStyle instance. If DefaultStyle has not been read
        /// yet, this call also builds and fills it.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return DefaultStyle;
        }

        /// <summary>
        /// The WinForms designer finds ShouldSerialize&lt;PropertyName&gt; methods by naming
        /// convention even though they are private. Each one returns Store.HasValue for its
        /// property's key, so only colours that were set explicitly are written to designer code.
        /// These methods query Store directly rather than the HasValue call used by the Has*
        /// properties.
        /// </summary>
        bool ShouldSerializeArrowButtonForeColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ArrowButtonForeColorProperty);
        }

        bool ShouldSerializeArrowButtonHoverForeColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ArrowButtonHoverForeColorProperty);
        }

        bool ShouldSerializeArrowButtonPressedForeColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ArrowButtonPressedForeColorProperty);
        }

        bool ShouldSerializeArrowButtonDisabledForeColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ArrowButtonDisabledForeColorProperty);
        }

        /// <summary>
        /// The background-colour checks follow the same order as the foreground checks above:
        /// normal, hover, pressed, disabled.
        /// </summary>
        bool ShouldSerializeArrowButtonBackColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ArrowButtonBackColorProperty);
        }

        bool ShouldSerializeArrowButtonHoverBackColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ArrowButtonHoverBackColorProperty);
        }

        bool ShouldSerializeArrowButtonPressedBackColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ArrowButtonPressedBackColorProperty);
        }

        bool ShouldSerializeArrowButtonDisabledBackColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ArrowButtonDisabledBackColorProperty);
        }

        /// <summary>
        /// Track background. It has its own key and does not depend on any arrow-button or thumb
        /// check.
        /// </summary>
        bool ShouldSerializeScrollBarBackColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ScrollBarBackColorProperty);
        }
        bool ShouldSerializeArrowButtonBorderColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ArrowButtonBorderColorProperty);
        }
        bool ShouldSerializeArrowButtonHoverBorderColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ArrowButtonHoverBorderColorProperty);
        }
        bool ShouldSerializeArrowButtonPressedBorderColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ArrowButtonPressedBorderColorProperty);
        }
        bool ShouldSerializeArrowButtonDisabledBorderColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ArrowButtonDisabledBorderColorProperty);
        }
        /// <summary>
        /// The thumb fill checks come next, one per state, each tied to the matching
        /// Thumb*ColorProperty key.
        /// </summary>
        bool ShouldSerializeThumbColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ThumbColorProperty);
        }

        bool ShouldSerializeThumbHoverColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ThumbHoverColorProperty);
        }

        bool ShouldSerializeThumbPressedColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ThumbPressedColorProperty);
        }

        bool ShouldSerializeThumbDisabledColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ThumbDisabledColorProperty);
        }

        /// <summary>
        /// The thumb border checks cover the four states and line up with the thumb border
        /// properties above.
        /// </summary>
        bool ShouldSerializeThumbBorderColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ThumbBorderColorProperty);
        }

        bool ShouldSerializeThumbHoverBorderColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ThumbHoverBorderColorProperty);
        }

        bool ShouldSerializeThumbPressedBorderColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ThumbPressedBorderColorProperty);
        }

        /// <summary>
        /// With this method, each of the 21 colour properties has a ShouldSerialize method, a Has*
        /// flag and an assignment in DefaultStyle. A new colour property fits the pattern only when
        /// it has all three, plus a store key and an accessor pair.
        /// </summary>
        bool ShouldSerializeThumbDisabledBorderColor()
        {
            return Store.HasValue(ScrollBarStyleInfoStore.ThumbDisabledBorderColorProperty);
        }
    }
}
