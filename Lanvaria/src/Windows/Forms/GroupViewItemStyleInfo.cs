/*
 * Exposes the look of group view items as typed properties over a GroupViewItemStyleInfoStore. The
 * properties cover font, border thickness, and back, fore and border colors for the normal, hover,
 * selected, selected-hover and disabled states, plus three tooltip colors. Each getter reads
 * through the base GetValue with a static key from the store class and casts the result. Each
 * setter writes through SetValue. A lazily built DefaultStyle is handed to the base class as this
 * type's default style, and private ShouldSerialize methods tell the WinForms designer which
 * properties hold a value in the store. Only the Font getter changes a value at read time, by
 * swapping in another font family.
 */
using System.ComponentModel;
using System.Drawing;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Represents the appearance of all <see cref="GroupViewItem"/> controls.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GroupViewItemStyleInfo : StyleInfoSubObjectBase
    {
        #region Internal properties

        /// <summary>
        /// Returns the shared DefaultStyle whenever the base class asks for this type's defaults,
        /// so the first such request also builds that instance.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return DefaultStyle;
        }

        #endregion

        #region Default Style

        /// <summary>
        /// Built on the first read and cached in defaultStyle. Every later read returns that same
        /// object, so changing a property on the returned instance changes it for every caller that
        /// reads DefaultStyle. Colors are parsed from HTML hex strings by ColorTranslator.FromHtml.
        /// </summary>
        public static GroupViewItemStyleInfo DefaultStyle
        {
            get
            {
                if (defaultStyle == null)
                {
                    // The instance is created through the parameterless constructor, so it gets
                    // its own new store before the values below are written into it.
                    defaultStyle = new GroupViewItemStyleInfo();
                    // 8.25 points is the size the Font getter keeps when it substitutes an
                    // override family.
                    defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25f);
                    defaultStyle.BackColor = ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.DisabledBackColor = ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.HoverBackColor = ColorTranslator.FromHtml("#deecf9");
                    defaultStyle.SelectedBackColor = ColorTranslator.FromHtml("#c7e0f4");
                    // The border colors for all five states default to Color.Transparent, which
                    // has zero alpha, while BorderThickness below still defaults to 1.
                    defaultStyle.BorderColor = Color.Transparent;
                    defaultStyle.HoverBorderColor = Color.Transparent;
                    defaultStyle.SelectedBorderColor = Color.Transparent;
                    defaultStyle.SelectedHoverBorderColor = Color.Transparent;
                    defaultStyle.DisabledBorderColor = Color.Transparent;
                    // Normal, hover, selected and selected-hover fore colors share one value; only
                    // the disabled fore color differs.
                    defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.HoverForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.SelectedForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.SelectedHoverForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.DisabledForeColor = ColorTranslator.FromHtml("#ABABAB");
                    // The tooltip colors are separate properties, so changing the item's back or
                    // fore colors does not change them.
                    defaultStyle.ToolTipBackColor = ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.ToolTipForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.ToolTipBorderColor = ColorTranslator.FromHtml("#D2D2D2");
                    // Stored boxed as an int, which the BorderThickness getter unboxes with a
                    // direct int cast.
                    defaultStyle.BorderThickness = 1;
                }
                return defaultStyle;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a style backed by a fresh, empty GroupViewItemStyleInfoStore.
        /// </summary>
        public GroupViewItemStyleInfo() : base(new GroupViewItemStyleInfoStore())
        {
        }

        /// <summary>
        /// Like the parameterless form, but passes the given identity to the base together with a
        /// new store.
        /// </summary>
        public GroupViewItemStyleInfo(StyleInfoSubObjectIdentity identity)
            : base(identity, new GroupViewItemStyleInfoStore())
        {
        }

        /// <summary>
        /// Takes a caller-supplied store, so two styles built on the same store instance read and
        /// write the same values.
        /// </summary>
        public GroupViewItemStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store) : base(identity, store)
        {
        }
        #endregion

        #region Font

        /// <summary>
        /// Specifies the Font of the GroupViewItem.
        /// </summary>
        [Description("Specifies the Font of the GroupViewItem.")]
        public Font Font
        {
            // When FontHelper allows overriding and has a non-null family, a new Font is built
            // from that family plus the size and style of the stored font. For example, a stored
            // 8.25pt bold font and an override family give a new 8.25pt bold font in that family.
            // Otherwise the stored Font is returned unchanged. On the override path every read
            // creates a new object, so two reads are not reference-equal.
            get
            {
                if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
                    return new Font(FontHelper.FontFamily, (GetValue(GroupViewItemStyleInfoStore.FontProperty) as Font).Size, (GetValue(GroupViewItemStyleInfoStore.FontProperty) as Font).Style);
                else
                    return (Font)GetValue(GroupViewItemStyleInfoStore.FontProperty);
            }
            // Stores the font exactly as given. The family override is applied only when reading,
            // so the store keeps the family that was set.
            set
            {
                SetValue(GroupViewItemStyleInfoStore.FontProperty, value);
            }
        }

        #endregion

        #region BackColor

        /// <summary>
        /// Specifies the back color of the GroupViewItem.
        /// </summary>
        [Description("Specifies the back color of the GroupViewItem.")]
        [ThemeStudio(true)]
        public Color BackColor
        {
            // The stored object is unboxed with a direct cast to Color, as in every other color
            // getter here.
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.BackColorProperty);
            }
            set
            {
                // After this write the store holds a value for the property, which is what
                // ShouldSerializeBackColor checks.
                SetValue(GroupViewItemStyleInfoStore.BackColorProperty, value);
            }
        }

        #endregion
        
        #region SelectedBackColor

        /// <summary>
        /// Specifies the pressed back color of the GroupViewItem.
        /// </summary>
        [Description("Specifies the pressed back color of the GroupViewItem.")]
        [ThemeStudio(true)]
        public Color SelectedBackColor
        {
            // Holds the selected-state background, which DefaultStyle sets to a different value
            // from HoverBackColor.
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.SelectedBackColorProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.SelectedBackColorProperty, value);
            }
        }

        #endregion

        #region SelectedHoverBackColor

        /// <summary>
        /// Specifies the hover back color of the selected GroupViewItem.
        /// </summary>
        [Description("Specifies the hover back color of the selected GroupViewItem.")]
        [ThemeStudio(true)]
        public Color SelectedHoverBackColor
        {
            // Reads with an explicit this qualifier; this is the same call as the unqualified
            // GetValue used by the other properties.
            get
            {
                return (Color)this.GetValue(GroupViewItemStyleInfoStore.SelectedHoverBackColorProperty);
            }

            set
            {
                this.SetValue(GroupViewItemStyleInfoStore.SelectedHoverBackColorProperty, value);
            }
        }

        #endregion

        #region SelectedHoverForeColor

        /// <summary>
        /// Specifies the hover foreground color of the selected GroupViewItem.
        /// </summary>
        [Description("Specifies the hover foreground color of the selected GroupViewItem.")]
        [ThemeStudio(true)]
        public Color SelectedHoverForeColor
        {
            get
            {
                return (Color)this.GetValue(GroupViewItemStyleInfoStore.SelectedHoverForeColorProperty);
            }

            set
            {
                this.SetValue(GroupViewItemStyleInfoStore.SelectedHoverForeColorProperty, value);
            }
        }

        #endregion

        #region SelectedHoverBorderColor

        /// <summary>
        /// Specifies the hover border color of the selected GroupViewItem.
        /// </summary>
        [Description("Specifies the hover border color of the selected GroupViewItem.")]
        [ThemeStudio(true)]
        public Color SelectedHoverBorderColor
        {
            get
            {
                return (Color)this.GetValue(GroupViewItemStyleInfoStore.SelectedHoverBorderColorProperty);
            }

            set
            {
                this.SetValue(GroupViewItemStyleInfoStore.SelectedHoverBorderColorProperty, value);
            }
        }

        #endregion
        
        #region HoverBackColor

        /// <summary>
        /// Specifies the hover back color of the GroupViewItem.
        /// </summary>
        [Description("Specifies the hover back color of the GroupViewItem.")]
        [ThemeStudio(true)]
        public Color HoverBackColor
        {
            // Hover background for an item that is not selected; the selected-and-hovered case has
            // its own SelectedHoverBackColor key.
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.HoverBackColorProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.HoverBackColorProperty, value);
            }
        }

        #endregion
        
        #region BorderColor

        /// <summary>
        /// Specifies the border color of the GroupViewItem.
        /// </summary>
        [Description("Specifies the border color of the GroupViewItem.")]
        [ThemeStudio(true)]
        public Color BorderColor
        {
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.BorderColorProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.BorderColorProperty, value);
            }
        }

        #endregion
        
        #region Border Thickness

        /// <summary>
        /// Specifies the border thickness of the GroupViewItem.
        /// </summary>
        [Description("Specifies the border thickness of the GroupViewItem.")]
        [ThemeStudio(true)]
        public int BorderThickness
        {
            get
            {
                // Unboxed with an int cast, so the stored object must be a boxed int; the setter
                // below only accepts int.
                return (int)GetValue(GroupViewItemStyleInfoStore.BorderThicknessProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.BorderThicknessProperty, value);
            }
        }

        #endregion
        
        #region HoverBorderColor

        /// <summary>
        /// Specifies the hover border color of the GroupViewItem.
        /// </summary>
        [Description("Specifies the hover border color of the GroupViewItem.")]
        [ThemeStudio(true)]
        public Color HoverBorderColor
        {
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.HoverBorderColorProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.HoverBorderColorProperty, value);
            }
        }

        #endregion

        #region SelectedBorderColor

        /// <summary>
        /// Specifies the selected fore color of the GroupViewItem.
        /// </summary>
        [Description("Specifies the selected fore color of the GroupViewItem.")]
        [ThemeStudio(true)]
        public Color SelectedBorderColor
        {
            // Returns the border color for the selected state, read from
            // SelectedBorderColorProperty.
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.SelectedBorderColorProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.SelectedBorderColorProperty, value);
            }
        }

        #endregion

        #region DisabledBorderColor

        /// <summary>
        /// Specifies the disabled fore color of the GroupViewItem.
        /// </summary>
        [Description("Specifies the disabled fore color of the GroupViewItem.")]
        [ThemeStudio(true)]
        public Color DisabledBorderColor
        {
            // Returns the border color for the disabled state, read from
            // DisabledBorderColorProperty.
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.DisabledBorderColorProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.DisabledBorderColorProperty, value);
            }
        }

        #endregion
        
        #region DisabledBackColor

        /// <summary>
        /// Specifies the disabled back color of the GroupViewItem.
        /// </summary>
        [Description("Specifies the disabled back color of the GroupViewItem.")]
        [ThemeStudio(true)]
        public Color DisabledBackColor
        {
            // Disabled background, which DefaultStyle sets to the same value as BackColor.
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.DisabledBackColorProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.DisabledBackColorProperty, value);
            }
        }

        #endregion
        
        #region ForeColor

        /// <summary>
        /// Specifies the fore color of the GroupViewItem.
        /// </summary>
        [Description("Specifies the fore color of the GroupViewItem.")]
        [ThemeStudio(true)]
        public Color ForeColor
        {
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.ForeColorProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.ForeColorProperty, value);
            }
        }

        #endregion
 
        #region HoverForeColor

        /// <summary>
        /// Specifies the hover fore color of the GroupViewItem.
        /// </summary>
        [Description("Specifies the hover fore color of the GroupViewItem.")]
        [ThemeStudio(true)]
        public Color HoverForeColor
        {
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.HoverForeColorProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.HoverForeColorProperty, value);
            }
        }

        #endregion

        #region SelectedForeColor

        /// <summary>
        /// Specifies the selected fore color of the GroupViewItem.
        /// </summary>
        [Description("Specifies the selected fore color of the GroupViewItem.")]
        [ThemeStudio(true)]
        public Color SelectedForeColor
        {
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.SelectedForeColorProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.SelectedForeColorProperty, value);
            }
        }

        #endregion
     
        #region DisabledForeColor

        /// <summary>
        /// Specifies the disabled fore color of the GroupViewItem.
        /// </summary>
        [Description("Specifies the disabled fore color of the GroupViewItem.")]
        [ThemeStudio(true)]
        public Color DisabledForeColor
        {
            // Disabled text color, the one fore color DefaultStyle sets differently from the
            // others.
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.DisabledForeColorProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.DisabledForeColorProperty, value);
            }
        }

        #endregion
        
        #region ToolTipBackColor

        /// <summary>
        /// Specifies the disabled fore color of the GroupViewItem.
        /// </summary>
        [ThemeStudio(true)]
        [Description("Specifies the disabled fore color of the GroupViewItem.")]
        public Color ToolTipBackColor
        {
            // Returns the tooltip background color stored under ToolTipBackColorProperty.
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.ToolTipBackColorProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.ToolTipBackColorProperty, value);
            }
        }

        #endregion
        
        #region ToolTipForeColor

        /// <summary>
        /// Specifies the disabled fore color of the GroupViewItem.
        /// </summary>
        [Description("Specifies the disabled fore color of the GroupViewItem.")]
        [ThemeStudio(true)]
        public Color ToolTipForeColor
        {
            // Returns the tooltip text color stored under ToolTipForeColorProperty.
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.ToolTipForeColorProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.ToolTipForeColorProperty, value);
            }
        }

        #endregion
        
        #region ToolTipBorderColor

        /// <summary>
        /// Specifies the disabled fore color of the GroupViewItem.
        /// </summary>
        [Description("Specifies the disabled fore color of the GroupViewItem.")]
        [ThemeStudio(true)]
        public Color ToolTipBorderColor
        {
            // Returns the tooltip border color stored under ToolTipBorderColorProperty.
            get
            {
                return (Color)GetValue(GroupViewItemStyleInfoStore.ToolTipBorderColorProperty);
            }
            set
            {
                SetValue(GroupViewItemStyleInfoStore.ToolTipBorderColorProperty, value);
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// The WinForms designer finds methods named ShouldSerialize plus a property name by
        /// reflection, private ones included, and writes the property only when the method returns
        /// true. Here that happens only when the store holds a value for the key, so a property
        /// never set is left out. Renaming a property without renaming its method breaks this
        /// pairing.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.FontProperty));
        }

        private bool ShouldSerializeBackColor()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.BackColorProperty));
        }

        private bool ShouldSerializeSelectedBackColor()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.SelectedBackColorProperty));
        }

        /// <summary>
        /// The answer comes from the store alone, and DefaultStyle is not consulted, so a set value
        /// equal to the default can still be written out.
        /// </summary>
        private bool ShouldSerializeBorderThickness()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.BorderThicknessProperty));
        }

        /// <summary>
        /// Uses the same store check as the others, written with an explicit this qualifier.
        /// </summary>
        private bool ShouldSerializeSelectedHoverBackColor()
        {
            return this.Store.HasValue(GroupViewItemStyleInfoStore.SelectedHoverBackColorProperty);
        }

        private bool ShouldSerializeSelectedHoverForeColor()
        {
            return this.Store.HasValue(GroupViewItemStyleInfoStore.SelectedHoverForeColorProperty);
        }

        private bool ShouldSerializeSelectedHoverBorderColor()
        {
            return this.Store.HasValue(GroupViewItemStyleInfoStore.SelectedHoverBorderColorProperty);
        }

        private bool ShouldSerializeHoverBackColor()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.HoverBackColorProperty));
        }

        private bool ShouldSerializeBorderColor()
        {
            // Depends only on the store's record for BorderColorProperty, not on whether the color
            // is transparent.
            return (Store.HasValue(GroupViewItemStyleInfoStore.BorderColorProperty));
        }

        private bool ShouldSerializeHoverBorderColor()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.HoverBorderColorProperty));
        }

        private bool ShouldSerializeSelectedBorderColor()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.SelectedBorderColorProperty));
        }

        private bool ShouldSerializeDisabledBorderColor()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.DisabledBorderColorProperty));
        }

        /// <summary>
        /// Covers DisabledBackColor even though its default equals BackColor's, because only
        /// presence in the store counts.
        /// </summary>
        private bool ShouldSerializeDisabledBackColor()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.DisabledBackColorProperty));
        }

        private bool ShouldSerializeForeColor()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.ForeColorProperty));
        }

        private bool ShouldSerializeHoverForeColor()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.HoverForeColorProperty));
        }

        private bool ShouldSerializeSelectedForeColor()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.SelectedForeColorProperty));
        }

        private bool ShouldSerializeDisabledForeColor()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.DisabledForeColorProperty));
        }

        private bool ShouldSerializeToolTipBackColor()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.ToolTipBackColorProperty));
        }

        private bool ShouldSerializeToolTipForeColor()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.ToolTipForeColorProperty));
        }

        /// <summary>
        /// Each public instance property in this class has a matching ShouldSerialize method; this
        /// one belongs to the last tooltip color.
        /// </summary>
        private bool ShouldSerializeToolTipBorderColor()
        {
            return (Store.HasValue(GroupViewItemStyleInfoStore.ToolTipBorderColorProperty));
        }
        #endregion

        /// <summary>
        /// Backing field for DefaultStyle. It is null until the first read and, since nothing here
        /// resets it, is kept for the rest of the process.
        /// </summary>
        private static GroupViewItemStyleInfo defaultStyle;
    }
}
