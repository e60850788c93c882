/*
 * Exposes an editable list control's colors, button border thicknesses and list item style as
 * typed properties backed by an EditableListStyleInfoStore. Each getter and setter passes the
 * matching static StyleInfoProperty key to the base GetValue or SetValue, and the getter casts the
 * stored object back to Color, int or ListItemStyleInfo. A lazily built DefaultStyle fills in
 * every property once and is handed to the base through GetDefaultStyle. CreateSubObjectIdentity
 * gives nested values their identities. The private ShouldSerialize methods let the Windows Forms
 * designer write only the values held in this instance's own store.
 */
using Lanvaria.Styles;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Lets a property grid expand the style in place so its individual properties can be edited.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EditableListVisualStyle : VisualStyleBase
    {
        /// <summary>
        /// Cache for DefaultStyle. It stays null until that getter first runs and is then shared by
        /// all callers.
        /// </summary>
        private static EditableListVisualStyle defaultStyle;

        /// <summary>
        /// Each new style gets its own empty store, so values set on it do not touch other
        /// instances or DefaultStyle.
        /// </summary>
        public EditableListVisualStyle()
            : base(new EditableListStyleInfoStore())
        {

        }

        public EditableListVisualStyle(EditableListStyleInfoStore store)
            : base(store)
        {

        }

        /// <summary>
        /// Pairs an identity with a fresh editable list store, while the next overload accepts any
        /// StyleInfoStore the caller supplies.
        /// </summary>
        public EditableListVisualStyle(EditableListStyleInfoIdentity identity)
            : base(identity, new EditableListStyleInfoStore())
        {

        }

        public EditableListVisualStyle(EditableListStyleInfoIdentity identity, StyleInfoStore store)
            : base(identity, store)
        {

        }

        /// <summary>
        /// Gets the default style of the control.
        /// </summary>
        public static new EditableListVisualStyle DefaultStyle
        {
            // Builds the instance on the first read and sets all eleven registered properties, so
            // every key has a value in the default. Later reads return that same object, so
            // changing it changes the default for every caller. The new modifier hides the base
            // DefaultStyle, so code reading it through the base type does not reach this getter;
            // GetDefaultStyle is what routes default lookups here.
            get
            {
                if (defaultStyle == null)
                {
                    defaultStyle = new EditableListVisualStyle();
                    // ColorTranslator.FromHtml parses each #RRGGBB string into a Color.
                    defaultStyle.BorderColor = System.Drawing.ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.DisabledBackColor = System.Drawing.ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.ButtonBorderColor = System.Drawing.ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.ButtonBorderThickness = 1;
                    defaultStyle.PressedButtonBorderThickness = 1;
                    defaultStyle.SelectedButtonForeColor = System.Drawing.ColorTranslator.FromHtml("#444444");
                    defaultStyle.HoverButtonForeColor = System.Drawing.ColorTranslator.FromHtml("#444444");
                    defaultStyle.BackColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.ButtonBackColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.NormalButtonForeColor = System.Drawing.ColorTranslator.FromHtml("#6D6D6D");
                    // Assigns the shared ListItemStyleInfo default rather than a newly built
                    // object.
                    defaultStyle.ListItemStyle = ListItemStyleInfo.DefaultStyle;
                }

                return defaultStyle;
            }
        }

        /// <summary>
        /// Specifies the border color of control.
        /// </summary>
        [Description("Specifies the border color of control.")]
        [Lanvaria.WinForms.Theme.ThemeStudio]
        public Color BorderColor
        {
            // The cast unboxes whatever the store returns for this key, so it must match the Color
            // type the key was registered with. Every property below follows the same pattern.
            get { return (Color)GetValue(EditableListStyleInfoStore.BorderColorProperty); }
            set { SetValue(EditableListStyleInfoStore.BorderColorProperty, value); }
        }

        /// <summary>
        /// Specifies the back color of control.
        /// </summary>
        [Description("Specifies the back color of control.")]
        [Lanvaria.WinForms.Theme.ThemeStudio]
        public Color BackColor
        {
            get { return (Color)GetValue(EditableListStyleInfoStore.BackColorProperty); }
            set { SetValue(EditableListStyleInfoStore.BackColorProperty, value); }
        }

        /// <summary>
        /// 列表项样式
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Lanvaria.WinForms.Theme.ThemeStudio]
        public ListItemStyleInfo ListItemStyle
        {
            // Marked Content so the designer writes the nested style's own properties instead of
            // replacing the whole object.
            get { return (ListItemStyleInfo)GetValue(EditableListStyleInfoStore.ListItemStyleProperty); }
            set { SetValue(EditableListStyleInfoStore.ListItemStyleProperty, value); }
        }

        /// <summary>
        /// Specifies the disabled back color of control.
        /// </summary>
        [Description("Specifies the disabled back color of control.")]
        [Lanvaria.WinForms.Theme.ThemeStudio]
        public Color DisabledBackColor
        {
            get { return (Color)GetValue(EditableListStyleInfoStore.DisabledBackColorProperty); }
            set { SetValue(EditableListStyleInfoStore.DisabledBackColorProperty, value); }
        }

        /// <summary>
        /// Specifies the button back color of control.
        /// </summary>
        [Description("Specifies the button back color of control.")]
        [Lanvaria.WinForms.Theme.ThemeStudio]
        public Color ButtonBackColor
        {
            get { return (Color)GetValue(EditableListStyleInfoStore.ButtonBackColorProperty); }
            set { SetValue(EditableListStyleInfoStore.ButtonBackColorProperty, value); }
        }

        /// <summary>
        /// Specifies the button forecolor of control.
        /// </summary>
        [Description("Specifies the  button forecolor of control.")]
        [Lanvaria.WinForms.Theme.ThemeStudio]
        public Color NormalButtonForeColor
        {
            get { return (Color)GetValue(EditableListStyleInfoStore.NormalButtonForeColorProperty); }
            set { SetValue(EditableListStyleInfoStore.NormalButtonForeColorProperty, value); }
        }

        /// <summary>
        /// Specifies the button border color of control.
        /// </summary>
        [Description("Specifies the button border color of control.")]
        [Lanvaria.WinForms.Theme.ThemeStudio]
        public Color ButtonBorderColor
        {
            get { return (Color)GetValue(EditableListStyleInfoStore.ButtonBorderColorProperty); }
            set { SetValue(EditableListStyleInfoStore.ButtonBorderColorProperty, value); }
        }

        /// <summary>
        /// Specifies the button border thickness of the control.
        /// </summary>
        [Description("Specifies the button border thickness of the control.")]
        internal int ButtonBorderThickness
        {
            // Being internal, it is not listed by the designer or property grid, and unlike the
            // public colors it carries no ThemeStudio attribute. The int cast matches the key's
            // registration as typeof(int).
            get { return (int)GetValue(EditableListStyleInfoStore.ButtonBorderThicknessProperty); }
            set { SetValue(EditableListStyleInfoStore.ButtonBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Specifies the pressed button border thickness of the control.
        /// </summary>
        [Description("Specifies the pressed button border thickness of the control.")]
        internal int PressedButtonBorderThickness
        {
            get { return (int)GetValue(EditableListStyleInfoStore.PressedButtonBorderThicknessProperty); }
            set { SetValue(EditableListStyleInfoStore.PressedButtonBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Specifies the pressed button forecolor of control.
        /// </summary>
        [Description("Specifies the pressed button forecolor of control.")]
        [Lanvaria.WinForms.Theme.ThemeStudio]
        public Color SelectedButtonForeColor
        {
            get { return (Color)GetValue(EditableListStyleInfoStore.SelectedButtonForeColorProperty); }
            set { SetValue(EditableListStyleInfoStore.SelectedButtonForeColorProperty, value); }
        }

        /// <summary>
        /// Specifies the hover button forecolor of control.
        /// </summary>
        [Description("Specifies the hover button forecolor of control.")]
        [Lanvaria.WinForms.Theme.ThemeStudio]
        public Color HoverButtonForeColor
        {
            get { return (Color)GetValue(EditableListStyleInfoStore.HoverButtonForeColorProperty); }
            set { SetValue(EditableListStyleInfoStore.HoverButtonForeColorProperty, value); }
        }

        /// <summary>
        /// Returns a new identity on each call, tying this style instance to the given property
        /// key.
        /// </summary>
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            return new EditableListStyleInfoSubObjectIdentity(this, sip);
        }

        /// <summary>
        /// Supplies the shared DefaultStyle to the base class, so code holding only a
        /// VisualStyleBase still reaches this type's defaults despite the hidden static property.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return DefaultStyle;
        }

        #region ShouldSerialize

        /// <summary>
        /// The designer finds ShouldSerialize methods by name, even when they are private. This one
        /// returns true only when this instance's store holds its own BorderColor, which leaves
        /// defaults out of generated code. The methods below apply the same rule to their
        /// properties.
        /// </summary>
        private bool ShouldSerializeBorderColor()
        {
            return Store.HasValue(EditableListStyleInfoStore.BorderColorProperty);
        }

        private bool ShouldSerializeBackColor()
        {
            return Store.HasValue(EditableListStyleInfoStore.BackColorProperty);
        }

        private bool ShouldSerializeButtonBackColor()
        {
            return Store.HasValue(EditableListStyleInfoStore.ButtonBackColorProperty);
        }

        private bool ShouldSerializeNormalButtonForeColor()
        {
            return Store.HasValue(EditableListStyleInfoStore.NormalButtonForeColorProperty);
        }

        private bool ShouldSerializeListItemStyle()
        {
            return Store.HasValue(EditableListStyleInfoStore.ListItemStyleProperty);
        }

        private bool ShouldSerializeDisabledBackColor()
        {
            return Store.HasValue(EditableListStyleInfoStore.DisabledBackColorProperty);
        }

        private bool ShouldSerializeButtonBorderColor()
        {
            return Store.HasValue(EditableListStyleInfoStore.ButtonBorderColorProperty);
        }

        private bool ShouldSerializeButtonBorderThickness()
        {
            return Store.HasValue(EditableListStyleInfoStore.ButtonBorderThicknessProperty);
        }

        private bool ShouldSerializePressedButtonBorderThickness()
        {
            return Store.HasValue(EditableListStyleInfoStore.PressedButtonBorderThicknessProperty);
        }

        private bool ShouldSerializeSelectedButtonForeColor()
        {
            return Store.HasValue(EditableListStyleInfoStore.SelectedButtonForeColorProperty);
        }

        private bool ShouldSerializeHoverButtonForeColor()
        {
            return Store.HasValue(EditableListStyleInfoStore.HoverButtonForeColorProperty);
        }
        #endregion
    }
}
