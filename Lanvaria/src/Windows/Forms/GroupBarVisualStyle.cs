/*
 * Top-level visual style of the group bar: back color, border color and thickness, plus nested
 * styles for items, the stacked view, the collapsed view and tooltips. All values are kept in a
 * GroupBarStyleInfoStore through the base class's GetValue and SetValue. The lazily built
 * DefaultStyle is assembled from the DefaultStyle instances of the nested style classes, so the
 * first read of it builds those as well. Nested styles get a GroupBarInfoSubObjectIdentity that
 * refers back to this object. The private ShouldSerialize methods let the designer write only
 * values held in this object's own Store.
 */
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand this style into its individual and
    /// nested properties.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GroupBarVisualStyle : VisualStyleBase
    {
        /// <summary>
        /// Shared instance behind DefaultStyle; it is null until the first read, after which every
        /// caller gets the same object.
        /// </summary>
        private static GroupBarVisualStyle defaultStyle;

        /// <summary>
        /// Standalone style with a new, empty GroupBarStyleInfoStore.
        /// </summary>
        public GroupBarVisualStyle()
            : base(new GroupBarStyleInfoStore())
        {
        }

        /// <summary>
        /// Uses the caller's store without an identity, so values already in it apply at once.
        /// </summary>
        public GroupBarVisualStyle(GroupBarStyleInfoStore store)
            : base(store)
        {
        }

        /// <summary>
        /// Style tied to an owner through a GroupBarStyleInfoIdentity, backed by a new, empty
        /// store.
        /// </summary>
        public GroupBarVisualStyle(GroupBarStyleInfoIdentity identity)
            : base(identity, new GroupBarStyleInfoStore())
        {
        }

        /// <summary>
        /// Style with both an owner identity and a caller-supplied store.
        /// </summary>
        public GroupBarVisualStyle(GroupBarStyleInfoIdentity identity, GroupBarStyleInfoStore store)
            : base(identity, store)
        {
        }

        public static GroupBarVisualStyle DefaultStyle
        {
            get
            {
                // Built once; later reads return the existing instance.
                if (defaultStyle == null)
                {
                    defaultStyle = new GroupBarVisualStyle();
                    defaultStyle.BackColor = ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#D2D2D2");
                    defaultStyle.BorderThickness = 1;
                    // The nested defaults come from the DefaultStyle properties of the other style
                    // classes, so this first read also triggers building each of those.
                    defaultStyle.ItemStyle = GroupBarItemStyleInfo.DefaultStyle;
                    defaultStyle.StackedViewStyle = StackedViewGroupBarStyleInfo.DefaultStyle;
                    defaultStyle.CollapsedViewStyle = CollapsedViewGroupBarStyleInfo.DefaultStyle;
                    defaultStyle.ToolTipStyle = ToolTipStyleInfo.DefaultStyle;
                }

                return defaultStyle;
            }
        }

        /// <summary>
        /// Specifies the back color of the GroupBar.
        /// </summary>
        [Description("Specifies the back color of the GroupBar.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color BackColor
        {
            get { return (Color)GetValue(GroupBarStyleInfoStore.BackColorProperty); }
            set { SetValue(GroupBarStyleInfoStore.BackColorProperty, value); }
        }

        /// <summary>
        /// Specifies the border of color the GroupBar.
        /// </summary>
        [Description("Specifies the border of color the GroupBar.")]
        [WinForms.Theme.ThemeStudio(true)]
        public Color BorderColor
        {
            get { return (Color)GetValue(GroupBarStyleInfoStore.BorderColorProperty); }
            set { SetValue(GroupBarStyleInfoStore.BorderColorProperty, value); }
        }

        /// <summary>
        /// Specifies the border thickness the GroupBar.
        /// </summary>
        [Description("Specifies the border thickness the GroupBar.")]
        [WinForms.Theme.ThemeStudio(true)]
        public int BorderThickness
        {
            // The cast requires an int in the store, which the int setter supplies.
            get { return (int)GetValue(GroupBarStyleInfoStore.BorderThicknessProperty); }
            set { SetValue(GroupBarStyleInfoStore.BorderThicknessProperty, value); }
        }

        /// <summary>
        /// Content visibility makes the designer write the nested style's properties instead of a
        /// new object reference; the three nested style properties below use the same setting.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GroupBarItemStyleInfo ItemStyle
        {
            get
            {
                return (GroupBarItemStyleInfo)this.GetValue(GroupBarStyleInfoStore.ItemStyleProperty);
            }
            set
            {
                this.SetValue(GroupBarStyleInfoStore.ItemStyleProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StackedViewGroupBarStyleInfo StackedViewStyle
        {
            get
            {
                return (StackedViewGroupBarStyleInfo)this.GetValue(GroupBarStyleInfoStore.StackedViewStyleProperty);
            }
            set
            {
                this.SetValue(GroupBarStyleInfoStore.StackedViewStyleProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CollapsedViewGroupBarStyleInfo CollapsedViewStyle
        {
            get
            {
                return (CollapsedViewGroupBarStyleInfo)this.GetValue(GroupBarStyleInfoStore.CollapsedViewStyleProperty);
            }
            set
            {
                this.SetValue(GroupBarStyleInfoStore.CollapsedViewStyleProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolTipStyleInfo ToolTipStyle
        {
            get
            {
                return (ToolTipStyleInfo)this.GetValue(GroupBarStyleInfoStore.ToolTipStyleProperty);
            }
            set
            {
                this.SetValue(GroupBarStyleInfoStore.ToolTipStyleProperty, value);
            }
        }

        /// <summary>
        /// Gives each nested style an identity that refers back to this object and to the property
        /// it belongs to.
        /// </summary>
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            return new GroupBarInfoSubObjectIdentity(this, sip);
        }

        /// <summary>
        /// The base class reaches the shared DefaultStyle through this override.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return DefaultStyle;
        }

        /// <summary>
        /// Matched by name by designer serialization; BackColor is written only when this object's
        /// Store holds it, and the methods below apply the same test to their own properties,
        /// including the nested styles.
        /// </summary>
        private bool ShouldSerializeBackColor()
        {
            return this.Store.HasValue(GroupBarStyleInfoStore.BackColorProperty);
        }

        private bool ShouldSerializeBorderColor()
        {
            return this.Store.HasValue(GroupBarStyleInfoStore.BorderColorProperty);
        }

        private bool ShouldSerializeBorderThickness()
        {
            return this.Store.HasValue(GroupBarStyleInfoStore.BorderThicknessProperty);
        }

        private bool ShouldSerializeItemStyle()
        {
            return this.Store.HasValue(GroupBarStyleInfoStore.ItemStyleProperty);
        }

        private bool ShouldSerializeStackedViewStyle()
        {
            return this.Store.HasValue(GroupBarStyleInfoStore.StackedViewStyleProperty);
        }

        private bool ShouldSerializeCollapsedViewStyle()
        {
            return this.Store.HasValue(GroupBarStyleInfoStore.CollapsedViewStyleProperty);
        }

        private bool ShouldSerializeToolTipStyle()
        {
            return this.Store.HasValue(GroupBarStyleInfoStore.ToolTipStyleProperty);
        }
    }
}
