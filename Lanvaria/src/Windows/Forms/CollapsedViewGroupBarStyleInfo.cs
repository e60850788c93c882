/*
 * Holds the colors, font and nested item style for the collapsed view of the group bar. Each value
 * lives in a CollapsedViewGroupBarStyleInfoStore and is read and written through the base class's
 * GetValue and SetValue, keyed by that store's static property objects. A lazily built
 * DefaultStyle instance is handed to the base class through GetDefaultStyle. The private
 * ShouldSerialize methods let designer serialization write only properties whose values are held
 * in this object's own Store. Nested sub-objects receive a GroupBarInfoSubObjectIdentity that
 * refers back to this instance.
 */
using System.ComponentModel;
using System.Drawing;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand this object into its individual
    /// properties instead of showing it as one value.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CollapsedViewGroupBarStyleInfo : StyleInfoSubObjectBase
    {
        /// <summary>
        /// Shared instance behind DefaultStyle; it stays null until the getter first runs, then the
        /// same object is returned to every caller, so changing its properties changes it for all
        /// of them.
        /// </summary>
        private static CollapsedViewGroupBarStyleInfo defaultStyle;

        /// <summary>
        /// Standalone style with its own new, empty store and no identity linking it to an owner.
        /// </summary>
        public CollapsedViewGroupBarStyleInfo()
            : base(new CollapsedViewGroupBarStyleInfoStore())
        {
        }

        /// <summary>
        /// Style tied to an owner through identity, backed by a new, empty store.
        /// </summary>
        public CollapsedViewGroupBarStyleInfo(StyleInfoSubObjectIdentity identity)
            : base(identity, new CollapsedViewGroupBarStyleInfoStore())
        {
        }

        /// <summary>
        /// Wraps a store supplied by the caller, so values already in that store are visible at
        /// once and later writes go into it.
        /// </summary>
        public CollapsedViewGroupBarStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store)
            : base(identity, store)
        {
        }

        public static CollapsedViewGroupBarStyleInfo DefaultStyle
        {
            get
            {
                // Built only on the first read; later reads go straight to the return.
                if (defaultStyle == null)
                {
                    // The object is stored in the field first, then each setter below writes its
                    // value into that object's store.
                    defaultStyle = new CollapsedViewGroupBarStyleInfo();
                    defaultStyle.BackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.HoverBackColor = ColorTranslator.FromHtml("#e6f2fa");
                    defaultStyle.SelectedBackColor = ColorTranslator.FromHtml("#c7e0f4");
                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#F3F3F3");

                    defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.HoverForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.SelectedForeColor = ColorTranslator.FromHtml("#444444");
                    // Size 11 in the named family; when FontHelper allows an override, the Font
                    // getter swaps the family but keeps this size.
                    defaultStyle.Font = new Font("Microsoft Sans Serif", 11f);
                }
                return defaultStyle;
            }
        }

        /// <summary>
        /// Specifies the back color of the navigation pane.
        /// </summary>
        [Description("Specifies the back color of the navigation pane.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color BackColor
        {
            // The value from GetValue is unboxed to Color, so the key's registered type in the
            // store must be Color; every color property below follows the same pattern with its
            // own key.
            get { return (Color)GetValue(CollapsedViewGroupBarStyleInfoStore.BackColorProperty); }
            set { SetValue(CollapsedViewGroupBarStyleInfoStore.BackColorProperty, value); }
        }

        /// <summary>
        /// Specifies the selected back color of the navigation pane.
        /// </summary>
        [Description("Specifies the selected back color of the navigation pane.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color SelectedBackColor
        {
            get { return (Color)GetValue(CollapsedViewGroupBarStyleInfoStore.SelectedBackColorProperty); }
            set { SetValue(CollapsedViewGroupBarStyleInfoStore.SelectedBackColorProperty, value); }
        }

        /// <summary>
        /// Specifies the hover back color of the navigation pane.
        /// </summary>
        [Description("Specifies the hover back color of the navigation pane.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color HoverBackColor
        {
            get { return (Color)GetValue(CollapsedViewGroupBarStyleInfoStore.HoverBackColorProperty); }
            set { SetValue(CollapsedViewGroupBarStyleInfoStore.HoverBackColorProperty, value); }
        }

        /// <summary>
        /// Specifies the border color of the navigation pane.
        /// </summary>
        [Description("Specifies the border color of the navigation pane.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color BorderColor
        {
            get { return (Color)GetValue(CollapsedViewGroupBarStyleInfoStore.BorderColorProperty); }
            set { SetValue(CollapsedViewGroupBarStyleInfoStore.BorderColorProperty, value); }
        }

        /// <summary>
        /// Specifies the fore color of the navigation pane.
        /// </summary>
        [Description("Specifies the fore color of the navigation pane.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color ForeColor
        {
            get { return (Color)GetValue(CollapsedViewGroupBarStyleInfoStore.ForeColorProperty); }
            set { SetValue(CollapsedViewGroupBarStyleInfoStore.ForeColorProperty, value); }
        }

        /// <summary>
        /// Specifies the hover fore color of the navigation pane.
        /// </summary>
        [Description("Specifies the hover fore color of the navigation pane.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color HoverForeColor
        {
            get { return (Color)GetValue(CollapsedViewGroupBarStyleInfoStore.HoverForeColorProperty); }
            set { SetValue(CollapsedViewGroupBarStyleInfoStore.HoverForeColorProperty, value); }
        }

        /// <summary>
        /// Specifies the selected fore color of the navigation pane.
        /// </summary>
        [Description("Specifies the selected fore color of the navigation pane.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color SelectedForeColor
        {
            get { return (Color)GetValue(CollapsedViewGroupBarStyleInfoStore.SelectedForeColorProperty); }
            set { SetValue(CollapsedViewGroupBarStyleInfoStore.SelectedForeColorProperty, value); }
        }

        /// <summary>
        /// Specifies the Font of the navigation pane.
        /// </summary>
        [Description("Specifies the Font of the navigation pane.")]
        public Font Font
        {
            get
            {
                // With an override enabled and a family set, a new Font is built from that family
                // with the stored font's size and style. For example, a stored 11-point Bold font
                // becomes an 11-point Bold font in the override family. A new Font is allocated on
                // each such read, so it is not the instance passed to the setter.
                if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
                    return new Font(FontHelper.FontFamily, ((Font)GetValue(CollapsedViewGroupBarStyleInfoStore.FontProperty)).Size, ((Font)GetValue(CollapsedViewGroupBarStyleInfoStore.FontProperty)).Style);

                // Without an override, the stored Font is returned unchanged.
                return (Font)GetValue(CollapsedViewGroupBarStyleInfoStore.FontProperty);
            }
            // Stores the Font as given; the family override is applied only when reading.
            set { SetValue(CollapsedViewGroupBarStyleInfoStore.FontProperty, value); }
        }

        /// <summary>
        /// Content visibility makes designer serialization write the nested style's own properties
        /// rather than assigning a new object reference.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GroupBarItemStyleInfo ItemStyle
        {
            get
            {
                return (GroupBarItemStyleInfo)this.GetValue(CollapsedViewGroupBarStyleInfoStore.ItemStyleProperty);
            }
            set
            {
                this.SetValue(CollapsedViewGroupBarStyleInfoStore.ItemStyleProperty, value);
            }
        }

        /// <summary>
        /// Gives nested sub-objects, such as the ItemStyle value, an identity that refers back to
        /// this style and to the property they belong to.
        /// </summary>
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            return new GroupBarInfoSubObjectIdentity(this, sip);
        }

        /// <summary>
        /// The base class reaches the shared DefaultStyle instance through this override.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return DefaultStyle;
        }

        /// <summary>
        /// Designer serialization finds this method by its ShouldSerialize name pattern and writes
        /// Font only when this object's Store holds a value for it; the methods below apply the
        /// same test to their own properties.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return this.Store.HasValue(CollapsedViewGroupBarStyleInfoStore.FontProperty);
        }

        private bool ShouldSerializeBackColor()
        {
            return this.Store.HasValue(CollapsedViewGroupBarStyleInfoStore.BackColorProperty);
        }

        private bool ShouldSerializeSelectedBackColor()
        {
            return this.Store.HasValue(CollapsedViewGroupBarStyleInfoStore.SelectedBackColorProperty);
        }

        private bool ShouldSerializeHoverBackColor()
        {
            return this.Store.HasValue(CollapsedViewGroupBarStyleInfoStore.HoverBackColorProperty);
        }

        private bool ShouldSerializeBorderColor()
        {
            return this.Store.HasValue(CollapsedViewGroupBarStyleInfoStore.BorderColorProperty);
        }

        private bool ShouldSerializeForeColor()
        {
            return this.Store.HasValue(CollapsedViewGroupBarStyleInfoStore.ForeColorProperty);
        }

        private bool ShouldSerializeHoverForeColor()
        {
            return this.Store.HasValue(CollapsedViewGroupBarStyleInfoStore.HoverForeColorProperty);
        }

        private bool ShouldSerializeSelectedForeColor()
        {
            return this.Store.HasValue(CollapsedViewGroupBarStyleInfoStore.SelectedForeColorProperty);
        }

        private bool ShouldSerializeItemStyle()
        {
            return this.Store.HasValue(CollapsedViewGroupBarStyleInfoStore.ItemStyleProperty);
        }
    }
}
