/*
 * Holds the look of a title bar as a style sub-object. Each public property reads and writes one
 * entry in a TitleBarStyleInfoStore through the base GetValue and SetValue calls, keyed by a
 * static property descriptor on that store. A lazily built DefaultStyle instance carries the
 * starting values and is handed to the base class through GetDefaultStyle. DefaultValue attributes
 * and ShouldSerialize methods tell the Windows Forms designer which values to write out, and
 * MakeCopy builds a new instance over a clone of the store for another owner. Only the Font getter
 * adds logic: it swaps in an overriding font family when FontHelper allows it.
 */
namespace Lanvaria.WinForms.Controls.Styles
{
    using Lanvaria.Styles;
    using Lanvaria.WinForms.Theme;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using VisualStyles = System.Windows.Forms.VisualStyles;

    /// <summary>The TitleBarStyleInfo class defines the style info of a <see cref="TitleBarControl"/></summary>
    public class TitleBarStyleInfo : StyleInfoSubObjectBase
    {

        /// <summary>
        /// Backing field for DefaultStyle. It stays null until the getter first runs and is only
        /// assigned inside that getter, so the class builds at most one default per lazy
        /// initialisation.
        /// </summary>
        private static TitleBarStyleInfo defaultStyle;

        /// <summary>Initializes a new instance of the <see cref="TitleBarStyleInfo"/> class.</summary>
        public TitleBarStyleInfo()
            : base(new TitleBarStyleInfoStore())
        {
        }

        /// <summary>Initializes a new instance of the <see cref="TitleBarStyleInfo"/> class.</summary>
        /// <param name="identity">The identity.</param>
        /// <param name="store">The store.</param>
        public TitleBarStyleInfo(StyleInfoSubObjectIdentity identity, TitleBarStyleInfoStore store)
            : base(identity, store)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="TitleBarStyleInfo"/> class.</summary>
        /// <param name="identity">The identity.</param>
        public TitleBarStyleInfo(StyleInfoSubObjectIdentity identity)
            : base(identity, new TitleBarStyleInfoStore())
        {
        }

        /// <summary>
        /// Gets the default style used by the <see cref="TitleBarControl"/>.
        /// </summary>
        /// <value>
        /// The default style.
        /// </value>
        public static TitleBarStyleInfo DefaultStyle
        {
            // Builds the shared default on first use. It allocates a style over a fresh store,
            // then assigns the starting values below one property at a time. Images are not
            // assigned here.
            get
            {
                // The null check makes creation lazy. Once defaultStyle is assigned, later reads
                // skip the whole block and go straight to the return.
                if (defaultStyle == null)
                {
                    // Uses the parameterless constructor, which passes only a new
                    // TitleBarStyleInfoStore to the base and no StyleInfoSubObjectIdentity.
                    // Identity-bearing instances come from the other two constructors, for example
                    // through MakeCopy.
                    defaultStyle = new TitleBarStyleInfo();

                    // Icon alignment starts centered on both axes. This matches the "center"
                    // strings in the DefaultValue attributes on IconHorizontalAlignment and
                    // IconVerticalAlignment, which the designer compares against when deciding
                    // whether a value differs from its default.
                    defaultStyle.IconHorizontalAlignment = HorizontalAlignment.Center;
                    defaultStyle.IconVerticalAlignment = VisualStyles.VerticalAlignment.Center;
                    // ColorTranslator.FromHtml parses each "#RRGGBB" string into a Color. The same
                    // strings reappear in the DefaultValue attributes further down, so a value
                    // changed here should be changed there too, or the designer's default check
                    // and this object disagree.
                    defaultStyle.IconBackColor = ColorTranslator.FromHtml("#F2F2F2");

                    // Caption text starts left-aligned and vertically centered, the same values as
                    // the "left" and "center" DefaultValue strings on the two text alignment
                    // properties.
                    defaultStyle.TextHorizontalAlignment = HorizontalAlignment.Left;
                    defaultStyle.TextVerticalAlignment = VisualStyles.VerticalAlignment.Center;

                    // All four caption buttons start with one shared normal fore color. Each
                    // button still has its own store key, so the four can later be set
                    // independently.
                    defaultStyle.CloseButtonForeColor = ColorTranslator.FromHtml("#333333");
                    defaultStyle.MaximizeButtonForeColor = ColorTranslator.FromHtml("#333333");
                    defaultStyle.MinimizeButtonForeColor = ColorTranslator.FromHtml("#333333");
                    defaultStyle.HelpButtonForeColor = ColorTranslator.FromHtml("#333333");

                    // Among the hover fore colors, only the close button differs, getting
                    // Color.White. Maximize, minimize and help share the hex value used for the
                    // normal state.
                    defaultStyle.CloseButtonHoverForeColor = Color.White;
                    defaultStyle.MaximizeButtonHoverForeColor = ColorTranslator.FromHtml("#333333");
                    defaultStyle.MinimizeButtonHoverForeColor = ColorTranslator.FromHtml("#333333");
                    defaultStyle.HelpButtonHoverForeColor = ColorTranslator.FromHtml("#333333");

                    // Hover back colors: the close button has its own hex value, while the other
                    // three buttons share a second one.
                    defaultStyle.CloseButtonHoverBackColor = ColorTranslator.FromHtml("#A80000");
                    defaultStyle.MaximizeButtonHoverBackColor = ColorTranslator.FromHtml("#E6E6E6");
                    defaultStyle.MinimizeButtonHoverBackColor = ColorTranslator.FromHtml("#E6E6E6");
                    defaultStyle.HelpButtonHoverBackColor = ColorTranslator.FromHtml("#E6E6E6");

                    // Pressed fore colors follow the hover pattern: the close button is White and
                    // the other three are Black, as their DefaultValue attributes state.
                    defaultStyle.CloseButtonPressedForeColor = Color.White;
                    defaultStyle.MaximizeButtonPressedForeColor = Color.Black;
                    defaultStyle.MinimizeButtonPressedForeColor = Color.Black;
                    defaultStyle.HelpButtonPressedForeColor = Color.Black;

                    // Pressed back colors: the close button again has its own value, and maximize,
                    // minimize and help share another.
                    defaultStyle.CloseButtonPressedBackColor = ColorTranslator.FromHtml("#E81123");
                    defaultStyle.MaximizeButtonPressedBackColor = ColorTranslator.FromHtml("#CCCCCC");
                    defaultStyle.MinimizeButtonPressedBackColor = ColorTranslator.FromHtml("#CCCCCC");
                    defaultStyle.HelpButtonPressedBackColor = ColorTranslator.FromHtml("#CCCCCC");

                    // Every button starts at 46 wide by 32 high. The Size properties carry no
                    // DefaultValue attribute, so the ShouldSerializeXxxButtonSize methods near the
                    // end decide whether a size is written out.
                    defaultStyle.CloseButtonSize = new Size(46, 32);
                    defaultStyle.MaximizeButtonSize = new Size(46, 32);
                    defaultStyle.MinimizeButtonSize = new Size(46, 32);
                    defaultStyle.HelpButtonSize = new Size(46, 32);

                    // BackColor, BottomBorderColor and IconBackColor all start from the same hex
                    // string, so the border and icon area begin indistinguishable from the bar
                    // background.
                    defaultStyle.BackColor = ColorTranslator.FromHtml("#F2F2F2");
                    defaultStyle.ForeColor = Color.Black;
                    defaultStyle.BottomBorderColor = ColorTranslator.FromHtml("#F2F2F2");

                    // The stored font is "Segoe UI" at size 12, regular style. The Font getter may
                    // replace only the family at read time, keeping this size and style. Font has
                    // no DefaultValue attribute, so ShouldSerializeFont governs its serialization.
                    defaultStyle.Font = new Font("Segoe UI", 12, FontStyle.Regular);
                    // Height starts at 33, matching DefaultValue(33) on the Height property.
                    defaultStyle.Height = 33;

                    // Padding takes left, top, right and bottom in that order, so only the top
                    // inset is 4. This is the same "0,4,0,0" form used in Padding's DefaultValue
                    // attribute.
                    defaultStyle.Padding = new Padding(0,4,0,0);

                    // Rich-text captions start disabled, matching DefaultValue(false) on
                    // AllowRichText.
                    defaultStyle.AllowRichText = false;
                    // X is 36 and Y is 14, written as "36,14" in CaptionImageLocation's
                    // DefaultValue attribute. CaptionImage itself is left unset, so only the
                    // position has a starting value.
                    defaultStyle.CaptionImageLocation = new Point(36, 14);

                }
                // Returns the cached object itself rather than a copy, so any property written
                // through DefaultStyle changes what every later reader of DefaultStyle and
                // GetDefaultStyle sees.
                return defaultStyle;
            }

        }

        /// <summary>
        /// The attribute value equals the one assigned in DefaultStyle. This class declares no
        /// ShouldSerializeAllowRichText, so the designer relies on this attribute for the default
        /// comparison.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates whether rich text can be provided as caption or not.")]
        public bool AllowRichText
        {
            // GetValue returns object, and the cast to bool unboxes it. A null entry or one
            // holding another type throws InvalidCastException or NullReferenceException instead
            // of yielding false.
            get
            {
                return (bool)GetValue(TitleBarStyleInfoStore.AllowRichTextProperty);
            }
            set
            {
                // The value is boxed and handed to SetValue unchecked. This property does no
                // validation or change notification of its own.
                SetValue(TitleBarStyleInfoStore.AllowRichTextProperty, value);
            }
        }

        /// <summary>
        /// Specifies the pressed fore color of  the close button.
        /// </summary>
        [DefaultValue(typeof(Color), "White")]
        [Description("Specifies the pressed fore color of  the close button.")]
        public Color CloseButtonPressedForeColor
        {
            // The twenty button color properties share this shape: the getter unboxes the stored
            // object as Color, and the setter stores under that property's own key. Setting one
            // button's state color never touches another button's entry.
            get
            {
                // Color is a struct, so this unboxing cast throws on a null store entry rather
                // than returning Color.Empty.
                return (Color)GetValue(TitleBarStyleInfoStore.CloseButtonPressedForeColorProperty);
            }
            set
            {
                // Only the close button's pressed fore color is stored here. The other three
                // buttons have separate keys below.
                SetValue(TitleBarStyleInfoStore.CloseButtonPressedForeColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the pressed fore color of the maximize button. 
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        [Description("Specifies the pressed fore color of the maximize button. ")]
        public Color MaximizeButtonPressedForeColor
        {
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.MaximizeButtonPressedForeColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MaximizeButtonPressedForeColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the pressed fore color of the minimize button.
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        [Description("Specifies the pressed fore color of the minimize button.")]
        public Color MinimizeButtonPressedForeColor
        {
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.MinimizeButtonPressedForeColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MinimizeButtonPressedForeColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the pressed fore color of the help button.
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        [Description("Specifies the pressed fore color of the help button.")]
        public Color HelpButtonPressedForeColor
        {
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.HelpButtonPressedForeColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.HelpButtonPressedForeColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the pressed back color of the close button.
        /// </summary>
        [DefaultValue(typeof(Color), "#E81123")]
        [Description("Specifies the pressed back color of the close button.")]
        public Color CloseButtonPressedBackColor
        {
            // The DefaultValue string is converted to a Color through the Color type converter. It
            // must equal what FromHtml produces from the same string in DefaultStyle for the
            // designer's default comparison to line up.
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.CloseButtonPressedBackColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.CloseButtonPressedBackColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the pressed back color of the maximize button. 
        /// </summary>
        [DefaultValue(typeof(Color), "#CCCCCC")]
        [Description("Specifies the pressed back color of the maximize button. ")]
        public Color MaximizeButtonPressedBackColor
        {
            // Maximize, minimize and help share the pressed back default "#CCCCCC" in both their
            // attributes and DefaultStyle. Only the close button differs.
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.MaximizeButtonPressedBackColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MaximizeButtonPressedBackColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the pressed back color of the minimize button.
        /// </summary>
        [DefaultValue(typeof(Color), "#CCCCCC")]
        [Description("Specifies the pressed back color of the minimize button.")]
        public Color MinimizeButtonPressedBackColor
        {
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.MinimizeButtonPressedBackColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MinimizeButtonPressedBackColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the pressed back color of the help button.
        /// </summary>
        [DefaultValue(typeof(Color), "#CCCCCC")]
        [Description("Specifies the pressed back color of the help button.")]
        public Color HelpButtonPressedBackColor
        {
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.HelpButtonPressedBackColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.HelpButtonPressedBackColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the hover fore color of the close button.
        /// </summary>
        [DefaultValue(typeof(Color), "White")]
        [Description("Specifies the hover fore color of the close button.")]
        public Color CloseButtonHoverForeColor
        {
            // Hover fore colors: the close button defaults to White, and the other three default
            // to "#333333", as set in DefaultStyle.
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.CloseButtonHoverForeColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.CloseButtonHoverForeColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the hover fore color of the maximize button.
        /// </summary>
        [DefaultValue(typeof(Color), "#333333")]
        [Description("Specifies the hover fore color of the maximize button.")]
        public Color MaximizeButtonHoverForeColor
        {
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.MaximizeButtonHoverForeColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MaximizeButtonHoverForeColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the hover fore color of the minimize button.
        /// </summary>
        [DefaultValue(typeof(Color), "#333333")]
        [Description("Specifies the hover fore color of the minimize button.")]
        public Color MinimizeButtonHoverForeColor
        {
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.MinimizeButtonHoverForeColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MinimizeButtonHoverForeColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the hover fore color of the help button.
        /// </summary>
        [DefaultValue(typeof(Color), "#333333")]
        [Description("Specifies the hover fore color of the help button.")]
        public Color HelpButtonHoverForeColor
        {
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.HelpButtonHoverForeColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.HelpButtonHoverForeColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the hover back color of the close button.
        /// </summary>
        [DefaultValue(typeof(Color), "#A80000")]
        [Description("Specifies the hover back color of the close button.")]
        public Color CloseButtonHoverBackColor
        {
            // Hover back colors: the close button's default differs from the shared "#E6E6E6" used
            // by maximize, minimize and help.
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.CloseButtonHoverBackColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.CloseButtonHoverBackColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the hover back color of the maximize button.
        /// </summary>
        [DefaultValue(typeof(Color), "#E6E6E6")]
        [Description("Specifies the hover back color of the maximize button.")]
        public Color MaximizeButtonHoverBackColor
        {
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.MaximizeButtonHoverBackColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MaximizeButtonHoverBackColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the hover back color of the minimize button.
        /// </summary>
        [DefaultValue(typeof(Color), "#E6E6E6")]
        [Description("Specifies the hover back color of the minimize button.")]
        public Color MinimizeButtonHoverBackColor
        {
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.MinimizeButtonHoverBackColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MinimizeButtonHoverBackColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the hover back color of the help button.
        /// </summary>
        [DefaultValue(typeof(Color), "#E6E6E6")]
        [Description("Specifies the hover back color of the help button.")]
        public Color HelpButtonHoverBackColor
        {
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.HelpButtonHoverBackColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.HelpButtonHoverBackColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the fore color of the close button.
        /// </summary>
        [DefaultValue(typeof(Color), "#333333")]
        [Description("Specifies the fore color of the close button.")]
        public Color CloseButtonForeColor
        {
            // Normal-state fore colors: all four buttons share "#333333" as their default, both
            // here and in DefaultStyle.
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.CloseButtonForeColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.CloseButtonForeColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the fore color of the maximize button.
        /// </summary>
        [DefaultValue(typeof(Color), "#333333")]
        [Description("Specifies the fore color of the maximize button.")]
        public Color MaximizeButtonForeColor
        {
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.MaximizeButtonForeColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MaximizeButtonForeColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the fore color of the minimize button.
        /// </summary>
        [DefaultValue(typeof(Color), "#333333")]
        [Description("Specifies the fore color of the minimize button.")]
        public Color MinimizeButtonForeColor
        {
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.MinimizeButtonForeColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MinimizeButtonForeColorProperty, value);

            }
        }

        /// <summary>
        /// Specifies the fore color of the help button.
        /// </summary>
        [DefaultValue(typeof(Color), "#333333")]
        [Description("Specifies the fore color of the help button.")]
        public Color HelpButtonForeColor
        {
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.HelpButtonForeColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.HelpButtonForeColorProperty, value);

            }
        }

        /// <summary>Gets or sets the fore color of the <see cref="TitleBarControl"/></summary>
        /// <value>The color of the fore.</value>
        [DefaultValue(typeof(Color), "Black")]
        [Description("Specifies the fore color of the title bar.")]
        public Color ForeColor
        {
            // The fore color of the title bar itself defaults to Black. It is separate from the
            // per-button fore colors above, which have their own store keys.
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.ForeColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.ForeColorProperty, value);

            }
        }

        /// <summary>Gets or sets the background color of the <see cref="TitleBarControl"/></summary>
        /// <value>The color of the back.</value>
        [DefaultValue(typeof(Color), "#F2F2F2")]
        [Description("Specifies the back color of the title bar.")]
        public Color BackColor
        {
            // The bar background defaults to the same hex value as BottomBorderColor and
            // IconBackColor.
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.BackColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.BackColorProperty, value);

            }
        }

        /// <summary>Gets or sets the bottom border color of the <see cref="TitleBarControl"/></summary>
        /// <value>The color of the bottom border.</value>
        [DefaultValue(typeof(Color), "#F2F2F2")]
        [Description("Specifies the bottom border color of the title bar.")]
        public Color BottomBorderColor
        {
            // The default equals BackColor's default, so the border only shows once one of the two
            // is changed.
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.BottomBorderColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.BottomBorderColorProperty, value);

            }
        }

        /// <summary>Gets or sets the height of the <see cref="TitleBarControl"/></summary>
        /// <value>The height.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue(33)]
        [Description("Specifies the height of the title bar.")]
        public int Height
        {
            // Height is Browsable(false) and DesignerSerializationVisibility.Hidden, so it does
            // not appear in the property grid and designer code never persists it. Any height must
            // be set in code at run time. The getter unboxes as int.
            get
            {
                return (int)GetValue(TitleBarStyleInfoStore.HeightProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.HeightProperty, value);

            }
        }

       
        /// <summary>Gets or sets the padding.</summary>
        /// <value>The padding.</value>
        [DefaultValue(typeof(Padding), "0,4,0,0")]
        [Description("Specifies the padding for the TitleBarTextControl")]
        public Padding Padding
        {
            // Unboxes a Padding struct, which throws on a null entry. The default "0,4,0,0" gives
            // only a top inset of 4.
            get
            {
                return (Padding)GetValue(TitleBarStyleInfoStore.PaddingProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.PaddingProperty, value);
            }
        }
        /// <summary>
        /// Specifies the back color of the icon.
        /// </summary>
        [DefaultValue(typeof(Color), "#F2F2F2")]
        [Description("Specifies the back color of the icon.")]
        public Color IconBackColor
        {
            // Besides its DefaultValue attribute, this property has a private
            // ShouldSerializeIconBackColor at the end of the class that checks HasValue for
            // IconBackColorProperty.
            get
            {
                return (Color)GetValue(TitleBarStyleInfoStore.IconBackColorProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.IconBackColorProperty, value);
            }
        }

        /// <summary>
        /// Specifies the horizontal alignment of the title bar icon.
        /// </summary>
        [DefaultValue(typeof(HorizontalAlignment), "center")]
        [Description("Specifies the horizontal alignment of the title bar icon.")]
        public HorizontalAlignment IconHorizontalAlignment
        {
            // The enum type converter parses the DefaultValue string "center" ignoring case, so it
            // yields HorizontalAlignment.Center, the value DefaultStyle assigns.
            get
            {
                return (HorizontalAlignment)GetValue(TitleBarStyleInfoStore.IconHorizontalAlignmentProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.IconHorizontalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Specifies the vertical alignment of the title bar icon.
        /// </summary>
        [DefaultValue(typeof(VisualStyles.VerticalAlignment), "center")]
        [Description("Specifies the vertical alignment of the title bar icon.")]
        public VisualStyles.VerticalAlignment IconVerticalAlignment
        {
            // The VisualStyles alias at the top selects
            // System.Windows.Forms.VisualStyles.VerticalAlignment, with members Top, Center and
            // Bottom, for both icon and text vertical alignment.
            get
            {
                return (VisualStyles.VerticalAlignment)GetValue(TitleBarStyleInfoStore.IconVerticalAlignmentProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.IconVerticalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Specifies the horizontal alignment of the title bar text.
        /// </summary>
        [DefaultValue(typeof(HorizontalAlignment), "left")]
        [Description("Specifies the horizontal alignment of the title bar text.")]
        public HorizontalAlignment TextHorizontalAlignment
        {
            // Text alignment uses the Windows Forms HorizontalAlignment enum (Left, Right,
            // Center). The default "left" parses case-insensitively to Left.
            get
            {
                return (HorizontalAlignment)GetValue(TitleBarStyleInfoStore.TextHorizontalAlignmentProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.TextHorizontalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Specifies the vertical alignment of the title bar text.
        /// </summary>
        [DefaultValue(typeof(VisualStyles.VerticalAlignment), "center")]
        [Description("Specifies the vertical alignment of the title bar text.")]
        public VisualStyles.VerticalAlignment TextVerticalAlignment
        {
            // Text vertical alignment defaults to Center, matching DefaultStyle.
            get
            {
                return (VisualStyles.VerticalAlignment)GetValue(TitleBarStyleInfoStore.TextVerticalAlignmentProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.TextVerticalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Specifies the image for the close button
        /// </summary>
        [DefaultValue(typeof(Image), "Null")]
        [Description("Specifies the image for the close button")]
        public Image CloseButtonImage
        {
            // The image properties use a reference cast, so an unset or null entry comes back as
            // null instead of throwing. Each image is stored under its own key per button and
            // state.
            get
            {
                return (Image)GetValue(TitleBarStyleInfoStore.CloseButtonImageProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.CloseButtonImageProperty, value);
            }
        }

        /// <summary>
        /// Specifies the hover image for the close button
        /// </summary>
        [DefaultValue(typeof(Image), "Null")]
        [Description("Specifies the hover image for the close button")]
        public Image CloseButtonHoverImage
        {
            // Hover image for the close button. It has its own key, separate from the normal and
            // pressed images.
            get
            {
                return (Image)GetValue(TitleBarStyleInfoStore.CloseButtonHoverImageProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.CloseButtonHoverImageProperty, value);
            }
        }

        /// <summary>
        /// Specifies the pressed image for the close button
        /// </summary>
        [DefaultValue(typeof(Image), "Null")]
        [Description("Specifies the pressed image for the close button")]
        public Image CloseButtonPressedImage
        {
            // Pressed image for the close button, stored under its own key.
            get
            {
                return (Image)GetValue(TitleBarStyleInfoStore.CloseButtonPressedImageProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.CloseButtonPressedImageProperty, value);
            }
        }


        /// <summary>
        /// Specifies the image for the maximize button
        /// </summary>
        [DefaultValue(typeof(Image), "Null")]
        [Description("Specifies the image for the maximize button")]
        public Image MaximizeButtonImage
        {
            // The maximize, minimize and help buttons follow the same normal, hover and pressed
            // image layout as the close button.
            get
            {
                return (Image)GetValue(TitleBarStyleInfoStore.MaximizeButtonImageProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MaximizeButtonImageProperty, value);
            }
        }

        /// <summary>
        /// Specifies the hover image for the maximize button
        /// </summary>
        [DefaultValue(typeof(Image), "Null")]
        [Description("Specifies the hover image for the maximize button")]
        public Image MaximizeButtonHoverImage
        {
            get
            {
                return (Image)GetValue(TitleBarStyleInfoStore.MaximizeButtonHoverImageProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MaximizeButtonHoverImageProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies the pressed image for the maximize button
        /// </summary>
        [DefaultValue(typeof(Image), "Null")]
        [Description("Specifies the pressed image for the maximize button")]
        public Image MaximizeButtonPressedImage
        {
            get
            {
                return (Image)GetValue(TitleBarStyleInfoStore.MaximizeButtonPressedImageProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MaximizeButtonPressedImageProperty, value);
            }
        }


        /// <summary>
        /// Specifies the image for the minimize button
        /// </summary>
        [DefaultValue(typeof(Image), "Null")]
        [Description("Specifies the image for the minimize button")]
        public Image MinimizeButtonImage
        {
            get
            {
                return (Image)GetValue(TitleBarStyleInfoStore.MinimizeButtonImageProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MinimizeButtonImageProperty, value);
            }
        }

        /// <summary>
        /// Specifies the hover image for the minimize button
        /// </summary>
        [DefaultValue(typeof(Image), "Null")]
        [Description("Specifies the hover image for the minimize button")]
        public Image MinimizeButtonHoverImage
        {
            get
            {
                return (Image)GetValue(TitleBarStyleInfoStore.MinimizeButtonHoverImageProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MinimizeButtonHoverImageProperty, value);
            }
        }

        /// <summary>
        /// Specifies the pressed image for the minimize button
        /// </summary>
        [DefaultValue(typeof(Image), "Null")]
        [Description("Specifies the pressed image for the minimize button")]
        public Image MinimizeButtonPressedImage
        {
            get
            {
                return (Image)GetValue(TitleBarStyleInfoStore.MinimizeButtonPressedImageProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MinimizeButtonPressedImageProperty, value);
            }
        }


        /// <summary>
        /// Specifies the image for the help button
        /// </summary>
        [DefaultValue(typeof(Image), "Null")]
        [Description("Specifies the image for the help button")]
        public Image HelpButtonImage
        {
            get
            {
                return (Image)GetValue(TitleBarStyleInfoStore.HelpButtonImageProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.HelpButtonImageProperty, value);
            }
        }

        /// <summary>
        /// Specifies the hover image for the help button
        /// </summary>
        [DefaultValue(typeof(Image), "Null")]
        [Description("Specifies the hover image for the help button")]
        public Image HelpButtonHoverImage
        {
            get
            {
                return (Image)GetValue(TitleBarStyleInfoStore.HelpButtonHoverImageProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.HelpButtonHoverImageProperty, value);
            }
        }

        /// <summary>
        /// Specifies the image for the caption bar
        /// </summary>
        [DefaultValue(typeof(Image), "Null")]
        [Description("Specifies the image for the caption bar")]
        public Image CaptionImage
        {
            // Serialization of CaptionImage is decided by the private ShouldSerializeCaptionImage
            // near the end of the class, which checks HasValue for CaptionImageProperty.
            get
            {
                return (Image)GetValue(TitleBarStyleInfoStore.CaptionImageProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.CaptionImageProperty, value);
            }
        }

        /// <summary>
        /// Specifies the location of the captionimage 
        /// </summary>
        [DefaultValue(typeof(Point), "36,14")]
        [Description("Specifies the location of the captionimage")]
        public Point CaptionImageLocation
        {
            // Unboxes a Point. The default X=36, Y=14 is the one assigned in DefaultStyle.
            get
            {
                return (Point)GetValue(TitleBarStyleInfoStore.CaptionImageLocationProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.CaptionImageLocationProperty, value);
            }
        }

        /// <summary>
        /// Specifies the pressed image for the help button
        /// </summary>
        [DefaultValue(typeof(Image), "Null")]
        [Description("Specifies the pressed image for the help button")]
        public Image HelpButtonPressedImage
        {
            // Completes the help button's set of three images: normal, hover and pressed.
            get
            {
                return (Image)GetValue(TitleBarStyleInfoStore.HelpButtonPressedImageProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.HelpButtonPressedImageProperty, value);
            }
        }

        /// <summary>
        /// Specifies the size of the close button.
        /// </summary>
        [Description("Specifies the size of the close button.")]
        public Size CloseButtonSize
        {
            // The four Size properties have no DefaultValue attribute. Their matching public
            // ShouldSerializeXxxButtonSize methods tell the designer to write a size only when
            // HasValue reports one for that key.
            get
            {
                // Size is a struct, so this cast throws on a null entry.
                return (Size)GetValue(TitleBarStyleInfoStore.CloseButtonSizeProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.CloseButtonSizeProperty, value);
            }
        }
        /// <summary>
        /// Specifies the size of the maximize button.
        /// </summary>
        [Description("Specifies the size of the maximize button.")]
        public Size MaximizeButtonSize
        {
            get
            {
                return (Size)GetValue(TitleBarStyleInfoStore.MaximizeButtonSizeProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MaximizeButtonSizeProperty, value);
            }
        }

        /// <summary>
        /// Specifies the size of the minimize button.
        /// </summary>
        [Description("Specifies the size of the minimize button.")]
        public Size MinimizeButtonSize
        {
            get
            {
                return (Size)GetValue(TitleBarStyleInfoStore.MinimizeButtonSizeProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.MinimizeButtonSizeProperty, value);
            }
        }

        /// <summary>
        /// Specifies the size of the help button.
        /// </summary>
        [Description("Specifies the size of the help button.")]
        public Size HelpButtonSize
        {
            get
            {
                return (Size)GetValue(TitleBarStyleInfoStore.HelpButtonSizeProperty);
            }
            set
            {
                SetValue(TitleBarStyleInfoStore.HelpButtonSizeProperty, value);
            }
        }

        /// <summary>Gets or sets the <see cref="Font"/> used to display text in the <see cref="TitleBarControl"/></summary>
        /// <value>The font.</value>
        [Description("Specifies the Font used to display text in the title bar.")]
        public Font Font
        {
            // Reads the stored font, and when a family override is active it builds a substitute
            // that keeps the stored size and style.
            get
            {
                // The override applies only when FontHelper allows overriding and also supplies a
                // non-null family. Otherwise the stored font is returned unchanged.
                if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
                {
                    // Builds a new Font from the override family with the stored font's Size and
                    // Style, fetching the stored font twice. For example, a stored 12-point
                    // Regular font with an override family yields a new 12-point Regular font in
                    // that family. Each read in this branch allocates a separate Font.
                    return new Font(FontHelper.FontFamily, (GetValue(TitleBarStyleInfoStore.FontProperty) as Font).Size, (GetValue(TitleBarStyleInfoStore.FontProperty) as Font).Style);
                }

                // With no override, returns the stored Font object as it sits in the store.
                return (Font)GetValue(TitleBarStyleInfoStore.FontProperty);
            }
            set
            {
                // Stores the font exactly as given. The family override is applied only on read,
                // so the stored family is kept and is returned again once the override is switched
                // off.
                SetValue(TitleBarStyleInfoStore.FontProperty, value);
            }
        }

        /// <summary>Gets a value indicating whether this instance has a custom font.</summary>
        /// <value><c>true</c> if this instance has font; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        public bool HasFont
        {
            get
            {
                // Reports whether HasValue finds an entry for FontProperty on this instance. It is
                // hidden from the property grid by Browsable(false).
                return this.HasValue(TitleBarStyleInfoStore.FontProperty);
            }
        }

        /// <summary>Determines whether the font should be serialized.</summary>
        /// <returns><c>true</c> if serializing; otherwise, <c>false</c>.</returns>
        public bool ShouldSerializeFont()
        {
            // Designer serialization finds this method by the ShouldSerialize naming convention.
            // It is needed because Font has no DefaultValue attribute to compare against.
            return this.HasValue(TitleBarStyleInfoStore.FontProperty);
        }

        /// <summary>
        /// Same convention as ShouldSerializeFont: the close button size is written out only when
        /// HasValue reports an entry for its key.
        /// </summary>
        public bool ShouldSerializeCloseButtonSize()
        {
            return this.HasValue(TitleBarStyleInfoStore.CloseButtonSizeProperty);
        }

        /// <summary>
        /// Serialization check for the maximize button size, keyed on its own store property.
        /// </summary>
        public bool ShouldSerializeMaximizeButtonSize()
        {
            return this.HasValue(TitleBarStyleInfoStore.MaximizeButtonSizeProperty);
        }
        /// <summary>
        /// Serialization check for the minimize button size.
        /// </summary>
        public bool ShouldSerializeMinimizeButtonSize()
        {
            return this.HasValue(TitleBarStyleInfoStore.MinimizeButtonSizeProperty);
        }
        /// <summary>
        /// Serialization check for the help button size.
        /// </summary>
        public bool ShouldSerializeHelpButtonSize()
        {
            return this.HasValue(TitleBarStyleInfoStore.HelpButtonSizeProperty);
        }

        /// <summary>Makes a copy of this instance.</summary>
        /// <param name="newOwner">The new owner.</param>
        /// <param name="sip">The sip.</param>
        /// <returns>A copy of the style</returns>
        public override IStyleInfoSubObject MakeCopy(StyleInfoBase newOwner, StyleInfoProperty sip)
        {
            // Asks the new owner for a sub-object identity tied to sip, then builds the copy over
            // the store's Clone result. The cast to TitleBarStyleInfoStore throws if Clone returns
            // another type. The copy is created through the identity-and-store constructor.
            return new TitleBarStyleInfo(newOwner.CreateSubObjectIdentity(sip), (TitleBarStyleInfoStore)this.Store.Clone());
        }

        /// <summary>Gets the default style.</summary>
        /// <returns>The default style</returns>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            // Overrides the base hook by returning the shared, lazily built DefaultStyle, so this
            // call creates it on first use.
            return DefaultStyle;
        }

        /// <summary>
        /// Private serialization check for CaptionImage by the naming convention, true when
        /// HasValue reports an entry for CaptionImageProperty.
        /// </summary>
        private bool ShouldSerializeCaptionImage()
        {
            return this.HasValue(TitleBarStyleInfoStore.CaptionImageProperty);
        }

        /// <summary>
        /// Serialization check for CaptionImageLocation. Unlike the Size properties, it sits
        /// alongside a DefaultValue attribute.
        /// </summary>
        private bool ShouldSerializeCaptionImageLocation()
        {
            return this.HasValue(TitleBarStyleInfoStore.CaptionImageLocationProperty);
        }

        /// <summary>
        /// Serialization check for IconBackColor, which also carries a DefaultValue attribute.
        /// </summary>
        private bool ShouldSerializeIconBackColor()
        {
            return this.HasValue(TitleBarStyleInfoStore.IconBackColorProperty);
        }
    }
}
