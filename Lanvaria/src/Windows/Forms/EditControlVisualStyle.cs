/*
 * Holds the top-level visual style for the edit control. It covers the splitter, line-number,
 * collapse-button and margin colors, a line-number font, the changed and saved line indicators,
 * and four nested sub-styles for context choice, context prompt, tooltip and dialog box. Every
 * property reads and writes through the base class's GetValue/SetValue under a key from
 * EditControlStyleInfoStore. A lazily built DefaultStyle assigns all starting values, including
 * each sub-style's own DefaultStyle, and GetDefaultStyle hands it to the base class.
 * CreateSubObjectIdentity builds identities from this instance, and the ShouldSerialize methods
 * let the designer persist only values present in the store.
 */
using System.ComponentModel;
using System.Drawing;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;


namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Shows the style as an expandable node in a property grid, so the margin colors and the
    /// nested sub-styles can be edited in place.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EditControlVisualStyle : VisualStyleBase
    {
        /// <summary>
        /// Cache behind DefaultStyle. It stays null until the first read.
        /// </summary>
        private static EditControlVisualStyle defaultStyle = null;

        /// <summary>
        /// Creates a fresh store and no identity, so values set on this instance are not visible
        /// through others.
        /// </summary>
        public EditControlVisualStyle()
            : base(new EditControlStyleInfoStore())
        { }

        /// <summary>
        /// Wraps an existing store instead of creating one, without an identity.
        /// </summary>
        public EditControlVisualStyle(EditControlStyleInfoStore store)
            : base(store)
        { }

        /// <summary>
        /// Takes an identity while still creating a fresh store for the values.
        /// </summary>
        public EditControlVisualStyle(EditControlStyleInfoIdentity identity)
            : base(identity, new EditControlStyleInfoStore())
        { }

        /// <summary>
        /// Takes both an identity and an existing store. The base class receives them unchanged.
        /// </summary>
        public EditControlVisualStyle(EditControlStyleInfoIdentity identity, EditControlStyleInfoStore store)
            : base(identity, store)
        { }

        public static EditControlVisualStyle DefaultStyle
        {
            get
            {
                // Built once on first read and reused afterwards. All 24 properties, the 20 colors
                // and font plus the 4 sub-styles, receive a value here, so the default leaves no
                // key of this class unset.
                if (defaultStyle == null)
                {
                    defaultStyle = new EditControlVisualStyle();
                    
                    //splitter
                    defaultStyle.SplitterBackColor = ColorTranslator.FromHtml("#E6E6E6");
                    // Each Disabled* color gets the same value as its enabled counterpart here. By
                    // default the disabled look matches the enabled one until a theme sets them
                    // apart.
                    defaultStyle.DisabledSplitterBackColor = ColorTranslator.FromHtml("#E6E6E6");
                    defaultStyle.DisabledSplitterForeColor = ColorTranslator.FromHtml("#ABABAB");
                    defaultStyle.SplitterForeColor = ColorTranslator.FromHtml("#ABABAB");

                    //line number
                    defaultStyle.LineNumberForeColor = ColorTranslator.FromHtml("#0078d4");
                    defaultStyle.DisabledLineNumberForeColor = ColorTranslator.FromHtml("#0078d4");
                    // 8.25 points, the same size the dialog-box fonts default to.
                    defaultStyle.LineNumberFont = new Font("Microsoft Sans Serif", 8.25f);

                    //collapse button
                    defaultStyle.CollapseButtonBackColor = ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.DisabledCollapseButtonBackColor = ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.CollapsedButtonForeColor = ColorTranslator.FromHtml("#6D6D6D");
                    defaultStyle.DisabledCollapseButtonForeColor = ColorTranslator.FromHtml("#6D6D6D");

                    //userMargin
                    defaultStyle.UserMarginBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.UserMarginBorderColor = ColorTranslator.FromHtml("#D2D2D2");

                    //Left Magrin
                    defaultStyle.BookmarkMarginBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.SelectionMarginBackColor = ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.SelectionMarginForeColor = ColorTranslator.FromHtml("#FFFFFF");

                    //Line Save indicator
                    defaultStyle.LineChangedIndicatorColor = ColorTranslator.FromHtml("#fff38a");

                    //Line number  and collapse margin
                    defaultStyle.LineNumberMarginBackColor = ColorTranslator.FromHtml("#ffffff");
                    defaultStyle.CollapseMarginBackColor = ColorTranslator.FromHtml("#ffffff");
                    defaultStyle.LineSavedIndicatorColor = ColorTranslator.FromHtml("#91ea91");


                    // set the defult style
                    defaultStyle.ContextChoiceStyle = ContextChoiceStyleInfo.DefaultStyle;
                    // The sub-style slots are filled from each sub-style type's static
                    // DefaultStyle rather than from newly built instances.
                    defaultStyle.ContextPromptStyle = ContextPromptStyleInfo.DefaultStyle;
                    defaultStyle.ToolTipStyle = ToolTipStyleInfo.DefaultStyle;
                    // Reading DialogBoxStyleInfo.DefaultStyle builds that cached instance if it
                    // does not exist yet. The first read of this DefaultStyle therefore also fixes
                    // the dialog-box defaults.
                    defaultStyle.DialogBoxStyle = DialogBoxStyleInfo.DefaultStyle;
                   
                }
                return defaultStyle;
            }
        }

        #region Splitter Stles

        [System.ComponentModel.Description("Specifies the splitter back color of the EditControl.")]
        [ThemeStudio(true)]
        public Color SplitterBackColor
        {
            get
            {
                // An unboxing cast: the object stored under the key must be a Color, otherwise the
                // read throws.
                return (Color)GetValue(EditControlStyleInfoStore.SplitterBackColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.SplitterBackColorProperty, value);
            }
        }

        [ThemeStudio(true)]
        [System.ComponentModel.Description("Specifies the disabled splitter backcolor of the EditControl.")]
        public Color DisabledSplitterBackColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.DisabledSplitterBackColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.DisabledSplitterBackColorProperty, value);
            }
        }

        [ThemeStudio(true)]
        [System.ComponentModel.Description("Specifies the splitter forecolor of the EditControl.")]
        public Color SplitterForeColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.SplitterForeColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.SplitterForeColorProperty, value);
            }
        }

        /// <summary>
        /// DisabledSplitterForeColor is used when the control is disabled; its default matches
        /// SplitterForeColor.
        /// </summary>
        [ThemeStudio(true)]
        [System.ComponentModel.Description("Specifies the splitter forecolor of the EditControl.")]
        public Color DisabledSplitterForeColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.DisabledSplitterForeColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.DisabledSplitterForeColorProperty, value);
            }
        }

        #endregion

        #region Line Number Styles

        [System.ComponentModel.Description("Specifies the line number foreground color.")]
        [ThemeStudio(true)]
        public Color LineNumberForeColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.LineNumberForeColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.LineNumberForeColorProperty, value);
            }
        }

        [ThemeStudio(true)]
        [System.ComponentModel.Description("Specifies the disabled line number foreground color.")]
        public Color DisabledLineNumberForeColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.DisabledLineNumberForeColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.DisabledLineNumberForeColorProperty, value);
            }
        }

        /// <summary>
        /// Unlike the dialog-box fonts, this getter applies no FontHelper family override. It
        /// always returns the stored Font as is.
        /// </summary>
        [System.ComponentModel.Description("Specifies the line number font.")]
        [ThemeStudio(true)]
        public Font LineNumberFont
        {
            get
            {
                return (Font)GetValue(EditControlStyleInfoStore.LineNumberFontProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.LineNumberFontProperty, value);
            }
        }
        #endregion

        #region Collapse Button Styles

        [System.ComponentModel.Description("Specifies the collapse button background color.")]
        [ThemeStudio(true)]
        public Color CollapseButtonBackColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.CollapseButtonBackColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.CollapseButtonBackColorProperty, value);
            }
        }

        [ThemeStudio(true)]
        [System.ComponentModel.Description("Specifies the collapse button disabled background color.")]
        public Color DisabledCollapseButtonBackColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.DisabledCollapseButtonBackColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.DisabledCollapseButtonBackColorProperty, value);
            }
        }

        /// <summary>
        /// The spelling CollapsedButtonForeColor is shared by the key and by
        /// ShouldSerializeCollapsedButtonForeColor. The designer pairs the property with that
        /// method by name, so renaming one means renaming the other.
        /// </summary>
        [System.ComponentModel.Description("Specifies the collapse button foreground color.")]
        [ThemeStudio(true)]
        public Color CollapsedButtonForeColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.CollapsedButtonForeColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.CollapsedButtonForeColorProperty, value);
            }
        }

        [ThemeStudio(true)]
        [System.ComponentModel.Description("Specifies the collapse button disabled foreground color.")]
        public Color DisabledCollapseButtonForeColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.DisabledCollapseButtonForeColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.DisabledCollapseButtonForeColorProperty, value);
            }
        }

        #endregion

        #region User Margin and Left Margin Styles

        /// <summary>
        /// The margin colors below each map to their own store key. Nothing links their values, so,
        /// for example, changing UserMarginBackColor leaves BookmarkMarginBackColor as it was.
        /// </summary>
        [System.ComponentModel.Description("Specifies the UserMargin background color.")]
        [ThemeStudio(true)]
        public Color UserMarginBackColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.UserMarginBackColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.UserMarginBackColorProperty, value);
            }
        }

        [System.ComponentModel.Description("Specifies the UserMargin border color.")]
        [ThemeStudio(true)]
        public Color UserMarginBorderColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.UserMarginBorderColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.UserMarginBorderColorProperty, value);
            }
        }

        [ThemeStudio(true)]
        [System.ComponentModel.Description("Specifies the bookmark margin background color.")]
        public Color BookmarkMarginBackColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.BookmarkMarginBackColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.BookmarkMarginBackColorProperty, value);
            }
        }

        [System.ComponentModel.Description("Specifies the selection margin background color.")]
        [ThemeStudio(true)]
        public Color SelectionMarginBackColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.SelectionMarginBackColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.SelectionMarginBackColorProperty, value);
            }
        }

        [ThemeStudio(true)]
        [System.ComponentModel.Description("Specifies the selection margin foreground color.")]
        public Color SelectionMarginForeColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.SelectionMarginForeColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.SelectionMarginForeColorProperty, value);
            }
        }

        [ThemeStudio(true)]
        [System.ComponentModel.Description("Specifies the collapse margin foreground color.")]
        public Color CollapseMarginBackColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.CollapseMarginBackColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.CollapseMarginBackColorProperty, value);
            }
        }


        [ThemeStudio(true)]
        [System.ComponentModel.Description("Specifies the line number margin background color.")]
        public Color LineNumberMarginBackColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.LineNumberMarginBackColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.LineNumberMarginBackColorProperty, value);
            }
        }


        #endregion

        #region Line Saved Styles

        /// <summary>
        /// LineChangedIndicatorColor and LineSavedIndicatorColor are independent keys. The default
        /// sets them to different values.
        /// </summary>
        [System.ComponentModel.Description("Specifies the line changed indicator color.")]
        [ThemeStudio(true)]
        public Color LineChangedIndicatorColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.LineChangedIndicatorColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.LineChangedIndicatorColorProperty, value);
            }
        }


        [ThemeStudio(true)]
        [System.ComponentModel.Description("Specifies the line saved indicator color.")]
        public Color LineSavedIndicatorColor
        {
            get
            {
                return (Color)GetValue(EditControlStyleInfoStore.LineSavedIndicatorColorProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.LineSavedIndicatorColorProperty, value);
            }
        }

        #endregion



        /// <summary>
        /// Content visibility makes the designer write out the nested style's own properties
        /// instead of assigning a new object to this property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ContextChoiceStyleInfo ContextChoiceStyle
        {
            get
            {
                // A reference cast: a stored object of another type throws InvalidCastException,
                // while a null comes back as null.
                return (ContextChoiceStyleInfo)GetValue(EditControlStyleInfoStore.ContextChoiceStyleProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.ContextChoiceStyleProperty, value);
            }
        }

        /// <summary>
        /// Same Content serialization for the context prompt sub-style.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ContextPromptStyleInfo ContextPromptStyle
        {
            get
            {
                return (ContextPromptStyleInfo)GetValue(EditControlStyleInfoStore.ContextPromptStyleProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.ContextPromptStyleProperty, value);
            }
        }

        /// <summary>
        /// Same Content serialization for the tooltip sub-style.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolTipStyleInfo ToolTipStyle
        {
            get
            {
                return (ToolTipStyleInfo)GetValue(EditControlStyleInfoStore.ToolTipStyleProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.ToolTipStyleProperty, value);
            }
        }

        /// <summary>
        /// Holds the DialogBoxStyleInfo type whose keys live in DialogBoxStyleInfoStore. Its
        /// starting value is DialogBoxStyleInfo.DefaultStyle, assigned in DefaultStyle above.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DialogBoxStyleInfo DialogBoxStyle
        {
            get
            {
                return (DialogBoxStyleInfo)GetValue(EditControlStyleInfoStore.DialogBoxStyleProperty);
            }

            set
            {
                SetValue(EditControlStyleInfoStore.DialogBoxStyleProperty, value);
            }
        }        
   
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            // Builds a sub-object identity from this style and the given key. The type returned is
            // EditControlInfoSubObjectIdentity, not the EditControlStyleInfoIdentity the
            // constructors accept.
            return new EditControlInfoSubObjectIdentity(this, sip);
        }

        protected internal override StyleInfoBase GetDefaultStyle()
        {
            // Gives the base class the shared DefaultStyle. The first call builds it together with
            // the dialog-box default.
            return DefaultStyle;
        }


        bool ShouldSerializeSplitterBackColor()
        {
            // The designer finds ShouldSerialize<Property> methods by name. Each returns true only
            // when this store holds a value for the key, so properties never set on this instance
            // stay out of the output.
            return Store.HasValue(EditControlStyleInfoStore.SplitterBackColorProperty);
        }

        bool ShouldSerializeDisabledSplitterBackColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.DisabledSplitterBackColorProperty);
        }

        bool ShouldSerializeSplitterForeColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.SplitterForeColorProperty);
        }

        bool ShouldSerializeDisabledSplitterForeColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.DisabledSplitterForeColorProperty);
        }

        bool ShouldSerializeLineNumberForeColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.LineNumberForeColorProperty);
        }

        bool ShouldSerializeDisabledLineNumberForeColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.DisabledLineNumberForeColorProperty);
        }
        bool ShouldSerializeDisabledLineNumberFont()
        {
            return Store.HasValue(EditControlStyleInfoStore.LineNumberFontProperty);
        }
        bool ShouldSerializeCollapsedButtonForeColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.CollapsedButtonForeColorProperty);
        }

        bool ShouldSerializeDisabledCollapseButtonForeColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.DisabledCollapseButtonForeColorProperty);
        }

        /// <summary>
        /// Pairs with LineNumberFont by name and tests LineNumberFontProperty.
        /// </summary>
        bool ShouldSerializeLineNumberFont()
        {
            return Store.HasValue(EditControlStyleInfoStore.LineNumberFontProperty);
        }

        bool ShouldSerializeCollapseButtonBackColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.CollapseButtonBackColorProperty);
        }

        bool ShouldSerializeDisabledCollapseButtonBackColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.DisabledCollapseButtonBackColorProperty);
        }

        bool ShouldSerializeUserMarginBackColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.UserMarginBackColorProperty);
        }

        bool ShouldSerializeUserMarginBorderColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.UserMarginBorderColorProperty);
        }

        bool ShouldSerializeBookmarkMarginBackColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.BookmarkMarginBackColorProperty);
        }

        bool ShouldSerializeSelectionMarginBackColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.SelectionMarginBackColorProperty);
        }

        bool ShouldSerializeLineNumberMarginBackColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.LineNumberMarginBackColorProperty);
        }
        
        bool ShouldSerializeSelectionMarginForeColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.SelectionMarginForeColorProperty);
        }

        bool ShouldSerializeCollapseMarginBackColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.CollapseMarginBackColorProperty);
        }

        bool ShouldSerializeLineChangedIndicatorColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.LineChangedIndicatorColorProperty);
        }

        bool ShouldSerializeLineSavedIndicatorColor()
        {
            return Store.HasValue(EditControlStyleInfoStore.LineSavedIndicatorColorProperty);
        }

        /// <summary>
        /// The nested sub-styles follow the same rule. A sub-style is written only when this store
        /// holds one under its key, and its own ShouldSerialize methods then decide which of its
        /// values are written.
        /// </summary>
        bool ShouldSerializeContextChoiceStyle()
        {
            return Store.HasValue(EditControlStyleInfoStore.ContextChoiceStyleProperty);
        }

        bool ShouldSerializeContextPromptStyle()
        {
            return Store.HasValue(EditControlStyleInfoStore.ContextPromptStyleProperty);
        }

        bool ShouldSerializeToolTipStyle()
        {
            return Store.HasValue(EditControlStyleInfoStore.ToolTipStyleProperty);
        }

        bool ShouldSerializeDialogBoxStyle()
        {
            // Same store test for DialogBoxStyle, the last of the four nested sub-styles.
            return Store.HasValue(EditControlStyleInfoStore.DialogBoxStyleProperty);
        }
    }
}
