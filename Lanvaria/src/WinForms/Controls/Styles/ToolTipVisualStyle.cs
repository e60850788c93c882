/*
 * Exposes tooltip appearance, colors, font, text and image alignment, image size and offset, a
 * gradient brush and separator line settings, as typed properties over a
 * ToolTipVisualStyleInfoStore. Each getter casts GetValue for the matching store key and each
 * setter calls SetValue; the Has properties report HasValue for the same keys. Default lazily
 * builds one shared style filled with fallback values, and GetDefaultStyle returns it to the base.
 * MakeCopy and CreateSubObjectIdentity let an owning style hold a copy of this one under a given
 * property key.
 */
namespace Lanvaria.WinForms.Controls.Styles
{
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using Lanvaria.WinForms.Controls.Enums;
    using Lanvaria.Styles;
    using Lanvaria.WinForms.Core;
    using Lanvaria.WinForms.Theme;
    using System.ComponentModel;
    using Lanvaria.WinForms.Controls.Design;

    /// <summary>
    /// Implements a VisualStyleBase subclass
    /// </summary>
    public class ToolTipVisualStyle : VisualStyleBase
    {
        #region Creation and setup


        /// <summary>
        /// Constructors without a store argument give the style a fresh
        /// ToolTipVisualStyleInfoStore; the identity-taking forms tie the style to an owner, as
        /// MakeCopy does.
        /// </summary>
        public ToolTipVisualStyle()
            : base(new ToolTipVisualStyleInfoStore())
        {
        }

        public ToolTipVisualStyle(StyleInfoSubObjectIdentity identity) :
            base(identity, new ToolTipVisualStyleInfoStore())
        {
        }

        public ToolTipVisualStyle(StyleInfoSubObjectIdentity identity, ToolTipVisualStyleInfoStore store) :
            base(identity, store)
        {
        }

        /// <summary>
        /// Built on first read and kept in defaultStyle; later reads return the same instance, so a
        /// change made to it is seen by every caller of Default or GetDefaultStyle.
        /// </summary>
        public static ToolTipVisualStyle Default
        {
            get
            {
                if (defaultStyle == null)
                {
                    // The field is set before the values are filled in, so a read of Default made
                    // during this setup returns this same instance instead of starting a second
                    // build.
                    defaultStyle = new ToolTipVisualStyle();
                    defaultStyle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");
                    defaultStyle.BackColor = Color.White;
                    defaultStyle.Font = new Font("Segoe UI", 8.5F, FontStyle.Regular);
                    defaultStyle.TextAlignment = ContentAlignment.MiddleCenter;
                    defaultStyle.ImageAlignment = ToolTipImageAlignment.Left;
                    defaultStyle.ImageSize = new Size(32, 32);
                    // Must come after the ForeColor and BackColor lines because it reads both
                    // back, giving a horizontal gradient from #333333 to White.
                    defaultStyle.GradientBrush = new BrushInfo(Core.Enums.GradientStyle.Horizontal, defaultStyle.ForeColor, defaultStyle.BackColor);
                    defaultStyle.SeparatorColor = System.Drawing.ColorTranslator.FromHtml("#E6E6E6");
                    defaultStyle.SeparatorStyle = DashStyle.Solid;
                    defaultStyle.SeparatorPattern = new float[] { 5, 3, 5, 3 };
                    defaultStyle.ImageToTextOffset = 5;

                    defaultStyle.BorderColor = System.Drawing.ColorTranslator.FromHtml("#E6E6E6");
                    defaultStyle.BeakBackColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
                }
                return defaultStyle;
            }
        }

        #endregion

        #region Public Property

        /// <summary>
        /// Each DefaultValue attribute in this class matches what Default assigns, so the designer
        /// treats that value as unchanged and does not write it out. The getter unboxes to Color,
        /// so GetValue must yield a Color here; a null result would throw.
        /// </summary>
        [DefaultValue(typeof(Color), "#333333")]
        public Color ForeColor
        {
            get => (Color)GetValue(ToolTipVisualStyleInfoStore.ForeColorProperty);
            set => SetValue(ToolTipVisualStyleInfoStore.ForeColorProperty, value);
        }

        [DefaultValue(typeof(Color), "White")]
        public Color BackColor
        {
            get => (Color)GetValue(ToolTipVisualStyleInfoStore.BackColorProperty);
            set => SetValue(ToolTipVisualStyleInfoStore.BackColorProperty, value);
        }

        /// <summary>
        /// Has no DefaultValue attribute; whether the designer writes it is decided by
        /// ShouldSerializeFont below.
        /// </summary>
        public Font Font
        {
            get
            {
                // When FontHelper allows a family override and supplies one, the result takes that
                // family with the stored font's size and style: for the default Segoe UI 8.5
                // Regular and an override family F, the getter returns F at 8.5 Regular. A new
                // Font is made on every such read, and the stored font must be non-null or the
                // Size access throws.
                if (FontHelper.CanOverrideFontFamily && (FontHelper.FontFamily != null))
                {
                    return new Font(FontHelper.FontFamily, (GetValue(ToolTipVisualStyleInfoStore.FontProperty) as Font).Size, (GetValue(ToolTipVisualStyleInfoStore.FontProperty) as Font).Style);
                }
                // Otherwise the stored Font object itself is returned.
                return (Font)GetValue(ToolTipVisualStyleInfoStore.FontProperty);
            }
            set => SetValue(ToolTipVisualStyleInfoStore.FontProperty, value);
        }

        [DefaultValue(ContentAlignment.MiddleCenter)]
        public ContentAlignment TextAlignment
        {
            get => (ContentAlignment)GetValue(ToolTipVisualStyleInfoStore.TextAlignmentProperty);
            set => SetValue(ToolTipVisualStyleInfoStore.TextAlignmentProperty, value);
        }

        /// <summary>
        /// Hidden from the property grid; its default value is built from ForeColor and BackColor
        /// inside Default.
        /// </summary>
        [Browsable(false)]
        public BrushInfo GradientBrush
        {
            get => (BrushInfo)GetValue(ToolTipVisualStyleInfoStore.GradientBrushProperty);
            set => SetValue(ToolTipVisualStyleInfoStore.GradientBrushProperty, value);
        }

        [DefaultValue(typeof(Color), "#E6E6E6")]
        public Color SeparatorColor
        {
            get => (Color)GetValue(ToolTipVisualStyleInfoStore.SeparatorColorProperty);
            set => SetValue(ToolTipVisualStyleInfoStore.SeparatorColorProperty, value);
        }

        [DefaultValue(DashStyle.Solid)]
        public DashStyle SeparatorStyle
        {
            get => (DashStyle)GetValue(ToolTipVisualStyleInfoStore.SeparatorStyleProperty);
            set => SetValue(ToolTipVisualStyleInfoStore.SeparatorStyleProperty, value);
        }

        public float[] SeparatorPattern
        {
            get => (float[])GetValue(ToolTipVisualStyleInfoStore.SeparatorPatternProperty);
            set => SetValue(ToolTipVisualStyleInfoStore.SeparatorPatternProperty, value);
        }

        [DefaultValue(ToolTipImageAlignment.Left)]
        public ToolTipImageAlignment ImageAlignment
        {
            get => (ToolTipImageAlignment)GetValue(ToolTipVisualStyleInfoStore.ImageAlignmentProperty);
            set => SetValue(ToolTipVisualStyleInfoStore.ImageAlignmentProperty, value);
        }

        public Size ImageSize
        {
            get => (Size)GetValue(ToolTipVisualStyleInfoStore.ImageSizeProperty);
            set => SetValue(ToolTipVisualStyleInfoStore.ImageSizeProperty, value);
        }

        /// <summary>
        /// Default also assigns 5, matching this attribute; the category places the property in the
        /// grid's Appearance group.
        /// </summary>
        [DefaultValue(5)]
        [Category("Appearance")]
        public int ImageToTextOffset
        {
            get => (int)GetValue(ToolTipVisualStyleInfoStore.ImageToTextOffsetProperty);
            set => SetValue(ToolTipVisualStyleInfoStore.ImageToTextOffsetProperty, value);
        }

        /// <summary>
        /// Each Has property is hidden from the property grid and from designer code generation,
        /// and is true when HasValue reports a value for its key in this style.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasSeparatorColor
        {
            get => HasValue(ToolTipVisualStyleInfoStore.SeparatorColorProperty);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasSeparatorStyle
        {
            get => HasValue(ToolTipVisualStyleInfoStore.SeparatorStyleProperty);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasSeparatorPattern
        {
            get => HasValue(ToolTipVisualStyleInfoStore.SeparatorPatternProperty);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasForeColor
        {
            get => HasValue(ToolTipVisualStyleInfoStore.ForeColorProperty);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasBackColor
        {
            get => HasValue(ToolTipVisualStyleInfoStore.BackColorProperty);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasFont
        {
            get => HasValue(ToolTipVisualStyleInfoStore.FontProperty);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasTextAlignment
        {
            get => HasValue(ToolTipVisualStyleInfoStore.TextAlignmentProperty);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasGradientBrush
        {
            get => HasValue(ToolTipVisualStyleInfoStore.GradientBrushProperty);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasImageAlignment
        {
            get => HasValue(ToolTipVisualStyleInfoStore.ImageAlignmentProperty);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasImageSize
        {
            get => HasValue(ToolTipVisualStyleInfoStore.ImageSizeProperty);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasImageToTextOffset
        {
            get => HasValue(ToolTipVisualStyleInfoStore.ImageToTextOffsetProperty);
        }

        /// <summary>
        /// Internal settings with no DefaultValue attribute or Has counterpart; their fallback
        /// values are set in Default.
        /// </summary>
        internal Color BorderColor
        {
            get => (Color)GetValue(ToolTipVisualStyleInfoStore.BorderColorProperty);
            set => SetValue(ToolTipVisualStyleInfoStore.BorderColorProperty, value);
        }

        internal Color BeakBackColor
        {
            get => (Color)GetValue(ToolTipVisualStyleInfoStore.BeakBackColorProperty);
            set => SetValue(ToolTipVisualStyleInfoStore.BeakBackColorProperty, value);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds a copy for a new owner: the identity comes from newOwner for the key sip, and
        /// this style's store is cloned and cast back to ToolTipVisualStyleInfoStore for the copy.
        /// </summary>
        public override IStyleInfoSubObject MakeCopy(StyleInfoBase newOwner, StyleInfoProperty sip)
        {
            return new ToolTipVisualStyle(
                newOwner.CreateSubObjectIdentity(sip),
                (ToolTipVisualStyleInfoStore)this.Store.Clone());
        }

        /// <summary>
        /// Returns an identity whose owner is this style, for values this style holds under the key
        /// sip.
        /// </summary>
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            return new ToolTipVisualStyleInfoSubObjectIdentity(this, sip);
        }

        #endregion

        #region Internal and Protected

        /// <summary>
        /// Points the base at the shared Default instance, creating it on the first call.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return Default;
        }

        #region Shoulds

        /// <summary>
        /// Follows the designer's ShouldSerialize naming pattern, which is found by reflection even
        /// on private methods; the four properties handled here carry no DefaultValue attribute, so
        /// each is written only when this style holds a value for it.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return HasValue(ToolTipVisualStyleInfoStore.FontProperty);
        }

        private bool ShouldSerializeGradientBrush()
        {
            return HasValue(ToolTipVisualStyleInfoStore.GradientBrushProperty);
        }

        private bool ShouldSerializeImageSize()
        {
            return HasValue(ToolTipVisualStyleInfoStore.ImageSizeProperty);
        }

        private bool ShouldSerializeSeparatorPattern()
        {
            return HasValue(ToolTipVisualStyleInfoStore.SeparatorPatternProperty);
        }

        #endregion

        #endregion

        /// <summary>
        /// Null until Default is first read; from then on it holds the shared fallback style.
        /// </summary>
        private static ToolTipVisualStyle defaultStyle;
    }
}
