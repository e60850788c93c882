/*
 * Describes the look of a group bar's collapse button as a style object. Its colors and images
 * live in a GroupBarCollapseButtonStyleInfoStore and are read and written through that store's
 * static StyleInfoProperty keys. A single DefaultStyle, built on first read, holds fallback values
 * and is handed to the base class through GetDefaultStyle. GetCollapseButtonForeColor picks the
 * normal or hover text color from a group bar's current theme, based on the button state. The
 * ShouldSerialize methods report which values were set on this instance.
 */
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;
using Lanvaria.Windows.Forms.Tools;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand this object and edit its properties in
    /// place.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GroupBarCollapseButtonStyleInfo : StyleInfoSubObjectBase
    {
        /// <summary>
        /// Shared fallback instance; it stays null until DefaultStyle is first read.
        /// </summary>
        private static GroupBarCollapseButtonStyleInfo defaultStyle;

        /// <summary>
        /// Each constructor without a store argument creates a new empty store, so instances made
        /// this way do not share values.
        /// </summary>
        public GroupBarCollapseButtonStyleInfo()
            : base(new GroupBarCollapseButtonStyleInfoStore())
        {}

        /// <summary>
        /// The identity ties this sub-object to its owning style and the property that holds it.
        /// </summary>
        public GroupBarCollapseButtonStyleInfo(StyleInfoSubObjectIdentity identity)
            : base(identity, new GroupBarCollapseButtonStyleInfoStore())
        {}

        public GroupBarCollapseButtonStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store)
            : base(identity, store)
        {}

        #region Default style creation
        
        public static GroupBarCollapseButtonStyleInfo DefaultStyle
        {
            get
            {
                // The instance is built on first read and then reused, so every later read returns
                // the same object and a change made to it is seen by all callers.
                if (defaultStyle == null)
                {
                    defaultStyle = new GroupBarCollapseButtonStyleInfo();
                    // FromHtml parses the "#RRGGBB" string into a Color.
                    defaultStyle.BackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.HoverBackColor = ColorTranslator.FromHtml("#deecf9");
                    // Both images are stored as null, so the default supplies no collapse or
                    // expand image.
                    defaultStyle.CollapseImage = null;
                    defaultStyle.ExpandImage = null;
                    defaultStyle.ForeColor = ColorTranslator.FromHtml("#737373");
                    defaultStyle.HoverForeColor = ColorTranslator.FromHtml("#737373");
                }
                return defaultStyle;
            }
        }
        #endregion

        #region Dependence properties

        [Description("Specifies the collapse button background color of the StackedViewGroupBar.")]
        [ThemeStudio(true)]
        public Color BackColor
        {
            // GetValue returns an object, which is unboxed to Color here; the key is registered
            // with typeof(Color) in the store.
            get { return (Color) GetValue(GroupBarCollapseButtonStyleInfoStore.BackColorProperty); }

            set { SetValue(GroupBarCollapseButtonStyleInfoStore.BackColorProperty, value); }
        }

        [Description("Specifies the collapse button hover background color of the StackedViewGroupBar.")]
        [ThemeStudio(true)]
        public Color HoverBackColor
        {
            get { return (Color) GetValue(GroupBarCollapseButtonStyleInfoStore.HoverBackColorProperty); }

            set { SetValue(GroupBarCollapseButtonStyleInfoStore.HoverBackColorProperty, value); }
        }

        [Description("Specifies the collapse button fore color of the StackedViewGroupBar.")]
        [ThemeStudio(true)]
        internal Color ForeColor
        {
            get { return (Color)GetValue(GroupBarCollapseButtonStyleInfoStore.ForeColorProperty); }

            set { SetValue(GroupBarCollapseButtonStyleInfoStore.ForeColorProperty, value); }
        }

        [Description("Specifies the collapse button hover fore color of the StackedViewGroupBar.")]
        [ThemeStudio(true)]
        internal Color HoverForeColor
        {
            get { return (Color)GetValue(GroupBarCollapseButtonStyleInfoStore.HoverForeColorProperty); }

            set { SetValue(GroupBarCollapseButtonStyleInfoStore.HoverForeColorProperty, value); }
        }

        /// <summary>
        /// The color is taken from groupBar.ThemeStyle, not from this instance.
        /// DropDownButtonPushed or DropDownButtonHot in m_collapseButtonState returns the theme's
        /// HoverForeColor, and any other state returns its ForeColor. For example, a hot button
        /// yields CollapseButtonStyle.HoverForeColor, while a null groupBar yields Color.Empty.
        /// </summary>
        internal Color GetCollapseButtonForeColor(GroupBar groupBar)
        {
            // Color.Empty stays the result when no bar is given.
            Color realHoverForeColor = Color.Empty;
            if (groupBar != null)
            {
                realHoverForeColor =
                    (groupBar.m_collapseButtonState == ButtonsState.DropDownButtonPushed ||
                     groupBar.m_collapseButtonState == ButtonsState.DropDownButtonHot)
                        ? groupBar.ThemeStyle.StackedViewStyle.CollapseButtonStyle.HoverForeColor
                        : groupBar.ThemeStyle.StackedViewStyle.CollapseButtonStyle.ForeColor;
            }
            return realHoverForeColor;
        }

        [Description("Specifies the collapse image of the StackedViewGroupBar.")]
        [ThemeStudio(true)]
        public Image CollapseImage
        {
            get { return (Image)GetValue(GroupBarCollapseButtonStyleInfoStore.CollapseImageProperty); }

            set { SetValue(GroupBarCollapseButtonStyleInfoStore.CollapseImageProperty, value); }
        }

        [Description("Specifies the expand image of the StackedViewGroupBar.")]
        [ThemeStudio(true)]
        public Image ExpandImage
        {
            get { return (Image)GetValue(GroupBarCollapseButtonStyleInfoStore.ExpandImageProperty); }

            set { SetValue(GroupBarCollapseButtonStyleInfoStore.ExpandImageProperty, value); }
        }

        #endregion

        #region Default style creation

        /// <summary>
        /// Hands the shared DefaultStyle to the base class as the default for this type.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return DefaultStyle;
        }

        /// <summary>
        /// This follows the designer ShouldSerialize pattern and returns true only when BackColor
        /// has a value in this instance's store, so unset values are not written out. Each method
        /// below does the same for one other property.
        /// </summary>
        private bool ShouldSerializeBackColor()
        {
            return Store.HasValue(GroupBarCollapseButtonStyleInfoStore.BackColorProperty);
        }

        private bool ShouldSerializeHoverBackColor()
        {
            return Store.HasValue(GroupBarCollapseButtonStyleInfoStore.HoverBackColorProperty);
        }

        private bool ShouldSerializeForeColor()
        {
            return Store.HasValue(GroupBarCollapseButtonStyleInfoStore.ForeColorProperty);
        }

        private bool ShouldSerializeHoverForeColor()
        {
            return Store.HasValue(GroupBarCollapseButtonStyleInfoStore.HoverForeColorProperty);
        }

        private bool ShouldSerializeCollapseImage()
        {
            return Store.HasValue(GroupBarCollapseButtonStyleInfoStore.CollapseImageProperty);
        }

        private bool ShouldSerializeExpandImage()
        {
            return Store.HasValue(GroupBarCollapseButtonStyleInfoStore.ExpandImageProperty);
        }

        #endregion
    }
}
