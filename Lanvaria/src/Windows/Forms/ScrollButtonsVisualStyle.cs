using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Defines a Lanvaria.Styles.IVisualStyle  for the Lanvaria.Windows.Forms.ScrollButtons class.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ScrollButtonsVisualStyle : Lanvaria.Styles.VisualStyleBase
    {
        #region Fields

        /// <summary>
        /// Created on the first read of DefaultStyle and then kept for the life of the process.
        /// Every style that falls back to the default shares this one instance, so changing a
        /// property on it changes every ScrollButtons that relies on the defaults.
        /// </summary>
        private static ScrollButtonsVisualStyle defaultStyle;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the
        /// Lanvaria.Windows.Forms.ScrollButtonsVisualStyle
        /// class
        /// </summary>
        public ScrollButtonsVisualStyle() : base(new ScrollButtonsStyleInfoStore())
        {
        }

        /// <summary>
        /// Initializes a new instance of the
        /// Lanvaria.Windows.Forms.ScrollButtonsVisualStyle
        /// class
        /// </summary>
        /// <param name="identity">
        /// The  identity of the Style within the StyleStore. The style
        /// itself is considered a sub-object of its containing style store.
        /// </param>
        public ScrollButtonsVisualStyle(ScrollButtonsStyleInfoIdentity identity)
            : base(identity, new ScrollButtonsStyleInfoStore())
        {
        }

        /// <summary>
        /// Initializes a new instance of the
        /// Lanvaria.Windows.Forms.ScrollButtonsVisualStyle
        /// class
        /// </summary>
        /// <param name="identity">
        /// The  identity of the Style within the StyleStore. The style
        /// itself is considered a sub-object of its containing style store.
        /// </param>
        /// <param name="store">
        /// The parent style store containing this style.
        /// </param>
        public ScrollButtonsVisualStyle(ScrollButtonsStyleInfoIdentity identity, Lanvaria.Styles.StyleInfoStore store)
            : base(identity, store)
        {
        }

        #endregion

        /// <summary>
        /// Gets the default appearance settings for the Lanvaria.Windows.Forms.ScrollButtons.
        /// </summary>
        public static ScrollButtonsVisualStyle DefaultStyle
        {
            get
            {
                // Built only once. Later reads return the same object, including any changes made
                // to it since.
                if (defaultStyle == null)
                {
                    // The parameterless constructor gives the default style its own store, with no
                    // identity in a containing style store.
                    defaultStyle = new ScrollButtonsVisualStyle();
                    // ColorTranslator.FromHtml reads "#RRGGBB" hex as an opaque colour, so
                    // "#deecf9" becomes R 222, G 236, B 249 with alpha 255. The case of the hex
                    // digits does not matter, so "#F3F3F3" gives 243 for each of R, G and B.
                    defaultStyle.HoverColor = ColorTranslator.FromHtml("#deecf9");
                    defaultStyle.BackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.UpArrowImage = ScrollImages.upFilled;
                    defaultStyle.DownArrowImage = ScrollImages.downFilled;
                    defaultStyle.RightArrowImage = ScrollImages.rightFilled;
                    defaultStyle.LeftArrowImage = ScrollImages.leftFilled;
                    // Disabled arrows use the outline images, while the normal and hover arrows
                    // use the filled ones.
                    defaultStyle.DisabledUpArrowImage = ScrollImages.upOut;
                    defaultStyle.DisabledDownArrowImage = ScrollImages.downOut;
                    defaultStyle.DisabledRightArrowImage = ScrollImages.rightOut;
                    defaultStyle.DisabledLeftArrowImage = ScrollImages.leftOut;
                    // The hover images are the same filled images as the normal state, so by
                    // default only the HoverColor background marks a hovered button.
                    defaultStyle.UpArrowHoverImage = ScrollImages.upFilled;
                    defaultStyle.DownArrowHoverImage = ScrollImages.downFilled;
                    defaultStyle.RightArrowHoverImage = ScrollImages.rightFilled;
                    defaultStyle.LeftArrowHoverImage = ScrollImages.leftFilled;

                }
                return defaultStyle;
            }
        }

        #region Properties

        /// <summary>
        /// Gets or sets the color value which is used to draw the background of ScrollButtons.
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Gets or sets the color value which is used to draw the background of ScrollButtons.")]
        public Color BackColor
        {
            get
            {
                // The cast unboxes, so the value held under BackColorProperty must be a Color.
                // This matches the typeof(Color) the property was created with in
                // ScrollButtonsStyleInfoStore.
                return (Color)GetValue(ScrollButtonsStyleInfoStore.BackColorProperty);
            }
            set
            {
                SetValue(ScrollButtonsStyleInfoStore.BackColorProperty, value);
            }
        }

        /// <summary>
        ///  Gets or sets the color value which is used to draw the background of ScrollButtons  on hover state
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Gets or sets the color value which is used to draw the background of ScrollButtons  on hover state")]
        public Color HoverColor
        {
            get
            {
                // As with BackColor, the stored value must be a Color for this unboxing cast to
                // succeed.
                return (Color)GetValue(ScrollButtonsStyleInfoStore.HoverColorProperty);
            }
            set
            {
                SetValue(ScrollButtonsStyleInfoStore.HoverColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets an image which is used to represent the disabled up arrow in ScrollButtons
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Gets or sets an image which is used to represent the disabled up arrow in ScrollButtons")]
        public Image DisabledUpArrowImage
        {
            get
            {
                // This is a reference cast, so a null image passes through as null and callers
                // must allow for it.
                return (Image)GetValue(ScrollButtonsStyleInfoStore.DisabledUpArrowImageProperty);
            }
            set
            {
                SetValue(ScrollButtonsStyleInfoStore.DisabledUpArrowImageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets an image which is used to represent the up arrow in ScrollButtons
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Gets or sets an image which is used to represent the up arrow in ScrollButtons")]
        public Image UpArrowImage
        {
            get
            {
                return (Image)GetValue(ScrollButtonsStyleInfoStore.UpArrowImageProperty);
            }
            set
            {
                SetValue(ScrollButtonsStyleInfoStore.UpArrowImageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets an image used to represent the up arrow on hover state in ScrollButtons
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Gets or sets an image used to represent the up arrow on hover state in ScrollButtons")]
        internal Image UpArrowHoverImage
        {
            // The hover image properties are internal, so code outside this assembly cannot reach
            // them. They are still filled in DefaultStyle and still have ShouldSerialize methods
            // below.
            get
            {
                return (Image)GetValue(ScrollButtonsStyleInfoStore.UpArrowHoverImageProperty);
            }
            set
            {
                SetValue(ScrollButtonsStyleInfoStore.UpArrowHoverImageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets an image which is used to represent the disabled down arrow in ScrollButtons
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Gets or sets an image which is used to represent the disabled down arrow in ScrollButtons")]
        public Image DisabledDownArrowImage
        {
            get
            {
                return (Image)GetValue(ScrollButtonsStyleInfoStore.DisabledDownArrowImageProperty);
            }
            set
            {
                SetValue(ScrollButtonsStyleInfoStore.DisabledDownArrowImageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets an image which is used to represent the down arrow in ScrollButtons
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Gets or sets an image which is used to represent the down arrow in ScrollButtons")]
        public Image DownArrowImage
        {
            get
            {
                return (Image)GetValue(ScrollButtonsStyleInfoStore.DownArrowImageProperty);
            }
            set
            {
                SetValue(ScrollButtonsStyleInfoStore.DownArrowImageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets an image used to represent the down arrow on hover state in ScrollButtons
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Gets or sets an image used to represent the down arrow on hover state in ScrollButtons")]
        internal Image DownArrowHoverImage
        {
            get
            {
                return (Image)GetValue(ScrollButtonsStyleInfoStore.DownArrowHoverImageProperty);
            }
            set
            {
                SetValue(ScrollButtonsStyleInfoStore.DownArrowHoverImageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets an image which is used to represent the left arrow in ScrollButtons
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Gets or sets an image which is used to represent the left arrow in ScrollButtons")]
        public Image LeftArrowImage
        {
            get
            {
                return (Image)GetValue(ScrollButtonsStyleInfoStore.LeftArrowImageProperty);
            }
            set
            {
                SetValue(ScrollButtonsStyleInfoStore.LeftArrowImageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets an image used to represent the left arrow on hover state in ScrollButtons
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Gets or sets an image used to represent the left arrow on hover state in ScrollButtons")]
        internal Image LeftArrowHoverImage
        {
            get
            {
                return (Image)GetValue(ScrollButtonsStyleInfoStore.LeftArrowHoverImageProperty);
            }
            set
            {
                SetValue(ScrollButtonsStyleInfoStore.LeftArrowHoverImageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets an image which is used to represent the disabled left arrow in ScrollButtons
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Gets or sets an image which is used to represent the disabled left arrow in ScrollButtons")]
        public Image DisabledLeftArrowImage
        {
            get
            {
                return (Image)GetValue(ScrollButtonsStyleInfoStore.DisabledLeftArrowImageProperty);
            }
            set
            {
                SetValue(ScrollButtonsStyleInfoStore.DisabledLeftArrowImageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets an image which is used to represent the right arrow in ScrollButtons
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Gets or sets an image which is used to represent the right arrow in ScrollButtons")]
        public Image RightArrowImage
        {
            get
            {
                return (Image)GetValue(ScrollButtonsStyleInfoStore.RightArrowImageProperty);
            }
            set
            {
                SetValue(ScrollButtonsStyleInfoStore.RightArrowImageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets an image used to represent the right arrow on hover state in ScrollButtons
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Gets or sets an image used to represent the right arrow on hover state in ScrollButtons")]
        internal Image RightArrowHoverImage
        {
            get
            {
                return (Image)GetValue(ScrollButtonsStyleInfoStore.RightArrowHoverImageProperty);
            }
            set
            {
                SetValue(ScrollButtonsStyleInfoStore.RightArrowHoverImageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets an image which is used to represent the disabled right arrow in ScrollButtons
        /// </summary>
        [Lanvaria.WinForms.Theme.ThemeStudio]
        [Description("Gets or sets an image which is used to represent the disabled right arrow in ScrollButtons")]
        public Image DisabledRightArrowImage
        {
            get
            {
                return (Image)GetValue(ScrollButtonsStyleInfoStore.DisabledRightArrowImageProperty);
            }
            set
            {
                SetValue(ScrollButtonsStyleInfoStore.DisabledRightArrowImageProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Returns the default style used as the base for this style.
        /// </summary>
        protected internal override Lanvaria.Styles.StyleInfoBase GetDefaultStyle()
        {
            // Returning the shared DefaultStyle makes it the base style of every instance of this
            // class, whichever constructor created it.
            return DefaultStyle;
        }
        #region Serialization

        /// <summary>
        /// Windows Forms designers and PropertyDescriptor find a method named ShouldSerialize plus
        /// the exact property name by reflection, even when it is private. Renaming a property
        /// without renaming its method silently drops this check. Each method returns true only
        /// when this style's own store has a value for the property, so values that merely come
        /// from DefaultStyle are not written out.
        /// </summary>
        private bool ShouldSerializeHoverColor()
        {
            return Store.HasValue(ScrollButtonsStyleInfoStore.HoverColorProperty);
        }

        private bool ShouldSerializeDisabledUpArrowImage()
        {
            return Store.HasValue(ScrollButtonsStyleInfoStore.DisabledUpArrowImageProperty);
        }

        private bool ShouldSerializeBackColor()
        {
            return Store.HasValue(ScrollButtonsStyleInfoStore.BackColorProperty);
        }

        private bool ShouldSerializeUpArrowImage()
        {
            return Store.HasValue(ScrollButtonsStyleInfoStore.UpArrowImageProperty);
        }

        private bool ShouldSerializeDisabledDownArrowImage()
        {
            return Store.HasValue(ScrollButtonsStyleInfoStore.DisabledDownArrowImageProperty);
        }

        private bool ShouldSerializeRightArrowImage()
        {
            return Store.HasValue(ScrollButtonsStyleInfoStore.RightArrowImageProperty);
        }

        private bool ShouldSerializeDisabledLeftArrowImage()
        {
            return Store.HasValue(ScrollButtonsStyleInfoStore.DisabledLeftArrowImageProperty);
        }

        private bool ShouldSerializeDisabledRightArrowImage()
        {
            return Store.HasValue(ScrollButtonsStyleInfoStore.DisabledRightArrowImageProperty);
        }

        private bool ShouldSerializeLeftArrowImage()
        {
            return Store.HasValue(ScrollButtonsStyleInfoStore.LeftArrowImageProperty);
        }

        private bool ShouldSerializeDownArrowImage()
        {
            return Store.HasValue(ScrollButtonsStyleInfoStore.DownArrowImageProperty);
        }

        /// <summary>
        /// The internal hover image properties follow the same naming rule and the same own-store
        /// check as the public ones.
        /// </summary>
        private bool ShouldSerializeLeftArrowHoverImage()
        {
            return Store.HasValue(ScrollButtonsStyleInfoStore.LeftArrowHoverImageProperty);
        }

        private bool ShouldSerializeDownArrowHoverImage()
        {
            return Store.HasValue(ScrollButtonsStyleInfoStore.DownArrowHoverImageProperty);
        }

        private bool ShouldSerializeRightArrowHoverImage()
        {
            return Store.HasValue(ScrollButtonsStyleInfoStore.RightArrowHoverImageProperty);
        }

        private bool ShouldSerializeUpArrowHoverImage()
        {
            return Store.HasValue(ScrollButtonsStyleInfoStore.UpArrowHoverImageProperty);
        }

        #endregion
    }
}
