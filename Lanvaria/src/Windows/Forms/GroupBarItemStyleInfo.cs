/*
 * Holds the font, colors and border settings of a group bar item, with separate normal, hover,
 * selected and disabled colors. Each value lives in a GroupBarItemStyleInfoStore and is read and
 * written through the base class's GetValue and SetValue. A lazily built DefaultStyle is the
 * shared instance that GetDefaultStyle hands to the base class. The private ShouldSerialize
 * methods limit designer serialization to values held in this object's own Store.
 * GroupBarVisualStyle and CollapsedViewGroupBarStyleInfo both expose an instance of this type as
 * their ItemStyle.
 */
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show this nested style's properties
    /// individually under its owner.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GroupBarItemStyleInfo : StyleInfoSubObjectBase
    {
        /// <summary>
        /// Shared instance behind DefaultStyle; it is null until the first read, then reused by
        /// every caller, so edits to it change it for all of them.
        /// </summary>
        private static GroupBarItemStyleInfo defaultStyle;

        /// <summary>
        /// Standalone item style with a new, empty store and no owner identity.
        /// </summary>
        public GroupBarItemStyleInfo()
            : base(new GroupBarItemStyleInfoStore())
        {
        }

        /// <summary>
        /// Item style tied to an owner through identity, backed by a new, empty store.
        /// </summary>
        public GroupBarItemStyleInfo(StyleInfoSubObjectIdentity identity)
            : base(identity, new GroupBarItemStyleInfoStore())
        {
        }

        /// <summary>
        /// Uses the caller's store, so values already in it apply immediately.
        /// </summary>
        public GroupBarItemStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store)
            : base(identity, store)
        {
        }

        public static GroupBarItemStyleInfo DefaultStyle
        {
            get
            {
                // Built once, on the first read of DefaultStyle.
                if (defaultStyle == null)
                {
                    // Stored in the field before its properties are set; each setter below writes
                    // into this object's store.
                    defaultStyle = new GroupBarItemStyleInfo();

                    // Size 11; the Font getter may replace the family through FontHelper but keeps
                    // this size and the style.
                    defaultStyle.Font = new Font("Microsoft Sans Serif", 11f);
                    defaultStyle.BackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.DisabledBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.HoverBackColor = ColorTranslator.FromHtml("#deecf9");
                    defaultStyle.SelectedBackColor = ColorTranslator.FromHtml("#c7e0f4");
                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#F3F3F3");
                    // BorderThickness is stored as an int, matching the typeof(int) key in the
                    // store.
                    defaultStyle.BorderThickness = 1;

                    defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.DisabledForeColor = ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.HoverForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.SelectedForeColor = ColorTranslator.FromHtml("#444444");
                }

                return defaultStyle;
            }
        }

        /// <summary>
        ///Specifies the Font of the GroupBarItem.
        /// </summary>
        [Description("Specifies the Font of the GroupBarItem.")]
        public Font Font
        {
            get
            {
                // If an override family is enabled and set, a new Font is created with that family
                // and the stored size and style. For example, a stored 11-point Regular font
                // yields an 11-point Regular font in the override family. Every such read
                // allocates a new Font.
                if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
                    return new Font(FontHelper.FontFamily, ((Font)GetValue(GroupBarItemStyleInfoStore.FontProperty)).Size, ((Font)GetValue(GroupBarItemStyleInfoStore.FontProperty)).Style);

                // No override applies, so the stored Font is returned as it is.
                return (Font)GetValue(GroupBarItemStyleInfoStore.FontProperty);
            }
            // The Font is stored as given; any family override happens only in the getter.
            set { SetValue(GroupBarItemStyleInfoStore.FontProperty, value); }
        }

        /// <summary>
        /// Specifies the back color of the GroupBarItem.
        /// </summary>
        [Description("Specifies the back color of the GroupBarItem.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color BackColor
        {
            // GetValue's result is unboxed to Color; the other color properties use the same
            // pattern with their own keys.
            get { return (Color)GetValue(GroupBarItemStyleInfoStore.BackColorProperty); }
            set { SetValue(GroupBarItemStyleInfoStore.BackColorProperty, value); }
        }

        /// <summary>
        /// Specifies the pressed back color of the GroupBarItem.
        /// </summary>
        [Description("Specifies the pressed back color of the GroupBarItem.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color SelectedBackColor
        {
            get { return (Color)GetValue(GroupBarItemStyleInfoStore.SelectedBackColorProperty); }
            set { SetValue(GroupBarItemStyleInfoStore.SelectedBackColorProperty, value); }
        }

        /// <summary>
        /// Specifies the hover back color of the GroupBarItem.
        /// </summary>
        [Description("Specifies the hover back color of the GroupBarItem.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color HoverBackColor
        {
            get { return (Color)GetValue(GroupBarItemStyleInfoStore.HoverBackColorProperty); }
            set { SetValue(GroupBarItemStyleInfoStore.HoverBackColorProperty, value); }
        }

        /// <summary>
        /// Specifies the border color of the GroupBarItem.
        /// </summary>
        [Description("Specifies the border color of the GroupBarItem.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color BorderColor
        {
            get { return (Color)GetValue(GroupBarItemStyleInfoStore.BorderColorProperty); }
            set { SetValue(GroupBarItemStyleInfoStore.BorderColorProperty, value); }
        }

        /// <summary>
        /// Specifies the border thickness of the GroupBarItem.
        /// </summary>
        [Description("Specifies the border thickness of the GroupBarItem.")]
        [WinForms.Theme.ThemeStudio(true)]
        public int BorderThickness
        {
            // The cast to int requires the stored value to be an int, which the setter ensures by
            // taking an int.
            get { return (int)GetValue(GroupBarItemStyleInfoStore.BorderThicknessProperty); }
            set { SetValue(GroupBarItemStyleInfoStore.BorderThicknessProperty, value); }
        }

        /// <summary>
        /// Specifies the disabled back color of the GroupBarItem.
        /// </summary>
        [Description("Specifies the disabled back color of the GroupBarItem.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color DisabledBackColor
        {
            get { return (Color)GetValue(GroupBarItemStyleInfoStore.DisabledBackColorProperty); }
            set { SetValue(GroupBarItemStyleInfoStore.DisabledBackColorProperty, value); }
        }

        /// <summary>
        /// Specifies the fore color of the GroupBarItem.
        /// </summary>
        [Description("Specifies the fore color of the GroupBarItem.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color ForeColor
        {
            get { return (Color)GetValue(GroupBarItemStyleInfoStore.ForeColorProperty); }
            set { SetValue(GroupBarItemStyleInfoStore.ForeColorProperty, value); }
        }

        /// <summary>
        /// Specifies the hover fore color of the GroupBarItem.
        /// </summary>
        [Description("Specifies the hover fore color of the GroupBarItem.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color HoverForeColor
        {
            get { return (Color)GetValue(GroupBarItemStyleInfoStore.HoverForeColorProperty); }
            set { SetValue(GroupBarItemStyleInfoStore.HoverForeColorProperty, value); }
        }

        /// <summary>
        /// Specifies the fore color of the GroupBarItem.
        /// </summary>
        [Description("Specifies the fore color of the GroupBarItem.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color SelectedForeColor
        {
            get { return (Color)GetValue(GroupBarItemStyleInfoStore.SelectedForeColorProperty); }
            set { SetValue(GroupBarItemStyleInfoStore.SelectedForeColorProperty, value); }
        }

        /// <summary>
        /// Specifies the disabled fore color of the GroupBarItem.
        /// </summary>
        [Description("Specifies the disabled fore color of the GroupBarItem.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color DisabledForeColor
        {
            get { return (Color)GetValue(GroupBarItemStyleInfoStore.DisabledForeColorProperty); }
            set { SetValue(GroupBarItemStyleInfoStore.DisabledForeColorProperty, value); }
        }

        /// <summary>
        /// The base class obtains the shared DefaultStyle through this override.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return DefaultStyle;
        }

        /// <summary>
        /// Found by the designer through the ShouldSerialize naming pattern; Font is written only
        /// when this object's Store holds a value for it, and the methods below test their own
        /// properties the same way.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return this.Store.HasValue(GroupBarItemStyleInfoStore.FontProperty);
        }

        private bool ShouldSerializeBackColor()
        {
            return this.Store.HasValue(GroupBarItemStyleInfoStore.BackColorProperty);
        }

        private bool ShouldSerializeSelectedBackColor()
        {
            return this.Store.HasValue(GroupBarItemStyleInfoStore.SelectedBackColorProperty);
        }

        private bool ShouldSerializeHoverBackColor()
        {
            return this.Store.HasValue(GroupBarItemStyleInfoStore.HoverBackColorProperty);
        }

        private bool ShouldSerializeBorderColor()
        {
            return this.Store.HasValue(GroupBarItemStyleInfoStore.BorderColorProperty);
        }

        /// <summary>
        /// BorderThickness is serialized only when set on this object's Store, so a thickness
        /// coming from elsewhere is not written.
        /// </summary>
        private bool ShouldSerializeBorderThickness()
        {
            return this.Store.HasValue(GroupBarItemStyleInfoStore.BorderThicknessProperty);
        }

        private bool ShouldSerializeDisabledBackColor()
        {
            return this.Store.HasValue(GroupBarItemStyleInfoStore.DisabledBackColorProperty);
        }

        private bool ShouldSerializeForeColor()
        {
            return this.Store.HasValue(GroupBarItemStyleInfoStore.ForeColorProperty);
        }

        private bool ShouldSerializeHoverForeColor()
        {
            return this.Store.HasValue(GroupBarItemStyleInfoStore.HoverForeColorProperty);
        }

        private bool ShouldSerializeDisabledForeColor()
        {
            return this.Store.HasValue(GroupBarItemStyleInfoStore.DisabledForeColorProperty);
        }
    }
}
