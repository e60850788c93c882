/*
 * Describes the look of a group view: its back and border colors, border thickness and drag-drop
 * indicator color. It also covers scroll button colors for the normal, hover and pressed states,
 * the scroll button border thickness, and a nested item style. Each property reads and writes a
 * GroupViewStyleInfoStore through that store's static keys. A shared DefaultStyle, built on first
 * read and returned from GetDefaultStyle, holds fallback values and pulls in
 * GroupViewItemStyleInfo.DefaultStyle for items. CreateSubObjectIdentity makes identities for
 * nested style objects, and the ShouldSerialize methods report which values this instance sets
 * itself.
 */
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand this style and edit its properties in
    /// place.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GroupViewVisualStyle : VisualStyleBase
    {
     
        /// <summary>
        /// Shared fallback instance; it stays null until DefaultStyle is first read.
        /// </summary>
        private static GroupViewVisualStyle defaultStyle;

         /// <summary>
         /// This constructor starts with a new, empty store.
         /// </summary>
         public GroupViewVisualStyle()
            : base(new GroupViewStyleInfoStore()) {}

         /// <summary>
         /// Wraps an existing store, so any values already in it become this style's values.
         /// </summary>
         public GroupViewVisualStyle(GroupViewStyleInfoStore store)
            : base(store) { }

        /// <summary>
        /// The identity links this style to its owner, and the store is new and empty.
        /// </summary>
        public GroupViewVisualStyle(GroupViewStyleInfoIdentity identity)
            : base(identity, new GroupViewStyleInfoStore()) {}

        public GroupViewVisualStyle(GroupViewStyleInfoIdentity identity, GroupViewStyleInfoStore store)
            : base(identity, store) {}

        public static GroupViewVisualStyle DefaultStyle
        {
            get
            {
                // The instance is built on first read and reused afterwards, so every caller gets
                // the same object and a change made to it shows for all of them.
                if (defaultStyle == null)
                {
                    defaultStyle = new GroupViewVisualStyle();


                    // Each FromHtml call parses a "#RRGGBB" string into a Color.
                    defaultStyle.BackColor = ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#D2D2D2");
                    defaultStyle.DragDropIndicatorColor = ColorTranslator.FromHtml("#0078d4");
                    defaultStyle.ScrollButtonBackColor = ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.ScrollButtonForeColor = ColorTranslator.FromHtml("#6D6D6D");
                    defaultStyle.ScrollButtonBorderColor = ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.ScrollButtonHoverBackColor = ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.ScrollButtonHoverForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.ScrollButtonHoverBorderColor = ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.ScrollButtonPressedBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.ScrollButtonPressedForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.ScrollButtonPressedBorderColor = ColorTranslator.FromHtml("#ABABAB");
                    // Both thicknesses are plain ints, and the default sets both the view border
                    // and the scroll button border to 1.
                    defaultStyle.ScrollButtonBorderThickness = 1;
                    defaultStyle.BorderThickness = 1;
                    
                    // Reading GroupViewItemStyleInfo.DefaultStyle here also builds that default if
                    // it does not exist yet.
                    defaultStyle.ItemStyle = GroupViewItemStyleInfo.DefaultStyle;
                    
                }
                return defaultStyle;
            }
        }

        #region Public dependence properties
        [Description("Specifies the back color of the GroupView.")]
        [ThemeStudio(true)]
        public Color BackColor
        {
            // GetValue returns an object, which is unboxed here. The key is registered with
            // typeof(Color), and the two thickness keys are registered with typeof(int) to match
            // their casts.
            get { return (Color)GetValue(GroupViewStyleInfoStore.BackColorProperty); }

            set { SetValue(GroupViewStyleInfoStore.BackColorProperty, value); }
        }

        [Description("Specifies the border of color the GroupView.")]
        [ThemeStudio(true)]
        public Color BorderColor
        {
            get { return (Color) GetValue(GroupViewStyleInfoStore.BorderColorProperty); }
            set { SetValue(GroupViewStyleInfoStore.BorderColorProperty, value); }
        }

        [Description("Specifies the border thickness the GroupView.")]
        [ThemeStudio(true)]
        public int BorderThickness
        {
            // The int cast unboxes the stored value, so whatever is stored under this key must be
            // an int.
            get { return (int) GetValue(GroupViewStyleInfoStore.BorderThicknessProperty); }
            set { SetValue(GroupViewStyleInfoStore.BorderThicknessProperty, value); }
        }

        [Description("Specifies the dragdrop indicator color.")]
        [ThemeStudio(true)]
        public Color DragDropIndicatorColor
        {
            get { return (Color)GetValue(GroupViewStyleInfoStore.DragDropIndicatorColorProperty); }
            set { SetValue(GroupViewStyleInfoStore.DragDropIndicatorColorProperty, value); }
        }

        /// <summary>
        /// The scroll button has three sets of colors, for the normal, hover and pressed states,
        /// and each set has a back, fore and border color.
        /// </summary>
        [Description("Specifies the scroll button background color.")]
        [ThemeStudio(true)]
        public Color ScrollButtonBackColor
        {
            get { return (Color)GetValue(GroupViewStyleInfoStore.ScrollButtonBackColorProperty); }
            set { SetValue(GroupViewStyleInfoStore.ScrollButtonBackColorProperty, value); }
        }

        [Description("Specifies the scroll button background color.")]
        [ThemeStudio(true)]
        public Color ScrollButtonHoverBackColor
        {
            get { return (Color)GetValue(GroupViewStyleInfoStore.ScrollButtonHoverBackColorProperty); }
            set { SetValue(GroupViewStyleInfoStore.ScrollButtonHoverBackColorProperty, value); }
        }

        [Description("Specifies the scroll button hover background color.")]
        [ThemeStudio(true)]
        public Color ScrollButtonPressedBackColor
        {
            get { return (Color)GetValue(GroupViewStyleInfoStore.ScrollButtonPressedBackColorProperty); }
            set { SetValue(GroupViewStyleInfoStore.ScrollButtonPressedBackColorProperty, value); }
        }

        [Description("Specifies the scroll button foreground color")]
        [ThemeStudio(true)]
        public Color ScrollButtonForeColor
        {
            get { return (Color)GetValue(GroupViewStyleInfoStore.ScrollButtonForeColorProperty); }
            set { SetValue(GroupViewStyleInfoStore.ScrollButtonForeColorProperty, value); }
        }

        [Description("Specifies the scroll button hover foreground color")]
        [ThemeStudio(true)]
        public Color ScrollButtonHoverForeColor
        {
            get { return (Color)GetValue(GroupViewStyleInfoStore.ScrollButtonHoverForeColorProperty); }
            set { SetValue(GroupViewStyleInfoStore.ScrollButtonHoverForeColorProperty, value); }
        }

        [Description("Specifies the scroll button pressed foreground color")]
        [ThemeStudio(true)]
        public Color ScrollButtonPressedForeColor
        {
            get { return (Color)GetValue(GroupViewStyleInfoStore.ScrollButtonPressedForeColorProperty); }
            set { SetValue(GroupViewStyleInfoStore.ScrollButtonPressedForeColorProperty, value); }
        }

        [Description("Specifies the scroll button border color.")]
        [ThemeStudio(true)]
        public Color ScrollButtonBorderColor
        {
            get { return (Color)GetValue(GroupViewStyleInfoStore.ScrollButtonBorderColorProperty); }
            set { SetValue(GroupViewStyleInfoStore.ScrollButtonBorderColorProperty, value); }
        }

        [Description("Specifies the scroll button hover border color.")]
        [ThemeStudio(true)]
        public Color ScrollButtonHoverBorderColor
        {
            get { return (Color)GetValue(GroupViewStyleInfoStore.ScrollButtonHoverBorderColorProperty); }
            set { SetValue(GroupViewStyleInfoStore.ScrollButtonHoverBorderColorProperty, value); }
        }

        [Description("Specifies the scroll button pressed border color.")]
        [ThemeStudio(true)]
        public Color ScrollButtonPressedBorderColor
        {
            get { return (Color)GetValue(GroupViewStyleInfoStore.ScrollButtonPressedBorderColorProperty); }
            set { SetValue(GroupViewStyleInfoStore.ScrollButtonPressedBorderColorProperty, value); }
        }

        [Description("Specifies the border thickness of the scrollbutton.")]
        [ThemeStudio(true)]
        public int ScrollButtonBorderThickness
        {
            get { return (int)GetValue(GroupViewStyleInfoStore.ScrollButtonBorderThicknessProperty); }
            set { SetValue(GroupViewStyleInfoStore.ScrollButtonBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Content visibility makes the designer serialize the nested style's own properties rather
        /// than the object reference.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GroupViewItemStyleInfo ItemStyle
        {
            // The key is registered with typeof(GroupViewItemStyleInfo), so the stored value casts
            // to that type.
            get { return (GroupViewItemStyleInfo)GetValue(GroupViewStyleInfoStore.ItemStyleProperty); }
            set { SetValue(GroupViewStyleInfoStore.ItemStyleProperty, value); }
        }


        #endregion

        #region StyleCreation
        /// <summary>
        /// This is called with the key of a nested style property such as ItemStyleProperty. The
        /// returned identity records this style as the owner together with that key.
        /// </summary>
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            return new GroupViewInfoSubObjectIdentity(this, sip);
        }


        #endregion

        #region DefaultStyleCreation

        /// <summary>
        /// Hands the shared DefaultStyle to the base class as the default for this type.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return DefaultStyle;
        }

        /// <summary>
        /// This follows the designer ShouldSerialize pattern and returns true only when this
        /// instance's store holds a BackColor value, so unset properties are left out of generated
        /// code. Each method down to ScrollButtonBorderThickness does the same for one property.
        /// </summary>
        private bool ShouldSerializeBackColor()
        {
            return Store.HasValue(GroupViewStyleInfoStore.BackColorProperty);
        }

        private bool ShouldSerializeBorderColor()
        {
            return Store.HasValue(GroupViewStyleInfoStore.BorderColorProperty);
        }

        private bool ShouldSerializeBorderThickness()
        {
            return Store.HasValue(GroupViewStyleInfoStore.BorderThicknessProperty);
        }
        private bool ShouldSerializeDragDropIndicatorColor()
        {
            return Store.HasValue(GroupViewStyleInfoStore.DragDropIndicatorColorProperty);
        }
        private bool ShouldSerializeScrollButtonBackColor()
        {
            return Store.HasValue(GroupViewStyleInfoStore.ScrollButtonBackColorProperty);
        }
        private bool ShouldSerializeScrollButtonHoverBackColor()
        {
            return Store.HasValue(GroupViewStyleInfoStore.ScrollButtonHoverBackColorProperty);
        }
        private bool ShouldSerializeScrollButtonPressedBackColor()
        {
            return Store.HasValue(GroupViewStyleInfoStore.ScrollButtonPressedBackColorProperty);
        }
        private bool ShouldSerializeScrollButtonForeColor()
        {
            return Store.HasValue(GroupViewStyleInfoStore.ScrollButtonForeColorProperty);
        }
        private bool ShouldSerializeScrollButtonHoverForeColor()
        {
            return Store.HasValue(GroupViewStyleInfoStore.ScrollButtonHoverForeColorProperty);
        }
        private bool ShouldSerializeScrollButtonPressedForeColor()
        {
            return Store.HasValue(GroupViewStyleInfoStore.ScrollButtonPressedForeColorProperty);
        }
        private bool ShouldSerializeScrollButtonBorderColor()
        {
            return Store.HasValue(GroupViewStyleInfoStore.ScrollButtonBorderColorProperty);
        }
        private bool ShouldSerializeScrollButtonHoverBorderColor()
        {
            return Store.HasValue(GroupViewStyleInfoStore.ScrollButtonHoverBorderColorProperty);
        }
        private bool ShouldSerializeScrollButtonPressedBorderColor()
        {
            return Store.HasValue(GroupViewStyleInfoStore.ScrollButtonPressedBorderColorProperty);
        }
        private bool ShouldSerializeScrollButtonBorderThickness()
        {
            return Store.HasValue(GroupViewStyleInfoStore.ScrollButtonBorderThicknessProperty);
        }
        

        #endregion

        #region IXmlSerializable private members

        /// <summary>
        /// Returns whether this instance's store holds an ItemStyle value.
        /// </summary>
        private bool ShouldSerializeGroupViewItemStyle()
        {
            return Store.HasValue(GroupViewStyleInfoStore.ItemStyleProperty);
        }

        #endregion
    }
}
