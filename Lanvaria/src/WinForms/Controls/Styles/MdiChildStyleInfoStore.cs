/*
 * Declares the property descriptors for MDI child window styling and the store that holds their
 * values. Each static field is created during type initialization through GetStaticData, which
 * builds one shared StaticData on its first call and reuses it afterwards, so every descriptor
 * sits in the same table tied to MdiChildStyleInfoStore and MdiChildStyleInfo. Instances expose
 * that table through StaticDataStore, and both constructors only forward to StyleInfoStore,
 * including the serialization constructor used when a stored instance is read back.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Runtime.Serialization;
using Lanvaria.Styles.Design;
using Lanvaria.Styles;

namespace Lanvaria.WinForms.Controls.Styles
{
    [Serializable]
    public class MdiChildStyleInfoStore : StyleInfoStore
    {
        /// <summary>
        /// Title bar and icon settings: the colours are typed as Color and icon placement uses two
        /// alignment enums, with VerticalAlignment coming from the
        /// System.Windows.Forms.VisualStyles import.
        /// </summary>
        public readonly static StyleInfoProperty TitleBarBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "TitleBarBackColor");
        public readonly static StyleInfoProperty IconBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "IconBackColor");
        public readonly static StyleInfoProperty IconHorizontalAlignmentProperty = GetStaticData().CreateStyleInfoProperty(typeof(HorizontalAlignment), "IconHorizontalAlignment");
        public readonly static StyleInfoProperty IconVerticalAlignmentProperty = GetStaticData().CreateStyleInfoProperty(typeof(VerticalAlignment), "IconVerticalAlignment");

        /// <summary>
        /// Caption button glyph colours in the normal state, one for each button kind: close, help,
        /// maximize and minimize.
        /// </summary>
        public readonly static StyleInfoProperty CloseButtonForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "CloseButtonForeColor");
        public readonly static StyleInfoProperty HelpButtonForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HelpButtonForeColor");
        public readonly static StyleInfoProperty MaximizeButtonForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "MaximizeButtonForeColor");
        public readonly static StyleInfoProperty MinimizeButtonForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "MinimizeButtonForeColor");


        /// <summary>
        /// Hover-state fore colours; unlike the normal state, the hover and pressed states also
        /// carry a back colour for each button.
        /// </summary>
        public readonly static StyleInfoProperty CloseButtonHoverForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "CloseButtonHoverForeColor");
        public readonly static StyleInfoProperty HelpButtonHoverForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HelpButtonHoverForeColor");
        public readonly static StyleInfoProperty MaximizeButtonHoverForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "MaximizeButtonHoverForeColor");
        public readonly static StyleInfoProperty MinimizeButtonHoverForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "MinimizeButtonHoverForeColor");


        public readonly static StyleInfoProperty CloseButtonHoverBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "CloseButtonHoverBackColor");
        public readonly static StyleInfoProperty HelpButtonHoverBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HelpButtonHoverBackColor");
        public readonly static StyleInfoProperty MaximizeButtonHoverBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "MaximizeButtonHoverBackColor");
        public readonly static StyleInfoProperty MinimizeButtonHoverBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "MinimizeButtonHoverBackColor");


        /// <summary>
        /// Pressed-state fore colours, declared in close, maximize, minimize, help order rather
        /// than the close, help order used above; descriptors are created in this textual order.
        /// </summary>
        public readonly static StyleInfoProperty CloseButtonPressedForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "CloseButtonPressedForeColor");
        public readonly static StyleInfoProperty MaximizeButtonPressedForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "MaximizeButtonPressedForeColor");
        public readonly static StyleInfoProperty MinimizeButtonPressedForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "MinimizeButtonPressedForeColor");
        public readonly static StyleInfoProperty HelpButtonPressedForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HelpButtonPressedForeColor");


        public readonly static StyleInfoProperty CloseButtonPressedBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "CloseButtonPressedBackColor");
        public readonly static StyleInfoProperty MaximizeButtonPressedBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "MaximizeButtonPressedBackColor");
        public readonly static StyleInfoProperty MinimizeButtonPressedBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "MinimizeButtonPressedBackColor");
        public readonly static StyleInfoProperty HelpButtonPressedBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HelpButtonPressedBackColor");


        /// <summary>
        /// Image overrides, three for each button covering the normal, hover and pressed states,
        /// typed as Image so either a bitmap or a metafile fits.
        /// </summary>
        public readonly static StyleInfoProperty CloseButtonImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "CloseButtonImage");
        public readonly static StyleInfoProperty CloseButtonHoverImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "CloseButtonHoverImage");
        public readonly static StyleInfoProperty CloseButtonPressedImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "CloseButtonPressedImage");

        public readonly static StyleInfoProperty MaximizeButtonImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "MaximizeButtonImage");
        public readonly static StyleInfoProperty MaximizeButtonHoverImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "MaximizeButtonHoverImage");
        public readonly static StyleInfoProperty MaximizeButtonPressedImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "MaximizeButtonPressedImage");

        public readonly static StyleInfoProperty MinimizeButtonImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "MinimizeButtonImage");
        public readonly static StyleInfoProperty MinimizeButtonHoverImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "MinimizeButtonHoverImage");
        public readonly static StyleInfoProperty MinimizeButtonPressedImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "MinimizeButtonPressedImage");

        public readonly static StyleInfoProperty HelpButtonImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "HelpButtonImage");
        public readonly static StyleInfoProperty HelpButtonHoverImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "HelpButtonHoverImage");
        public readonly static StyleInfoProperty HelpButtonPressedImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "HelpButtonPressedImage");



        /// <summary>
        /// Title bar height as a plain int, with no unit or range enforced here.
        /// </summary>
        public readonly static StyleInfoProperty TitleBarHeightProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "TitleBarHeight");


        /// <summary>
        /// Per-button sizes as System.Drawing.Size values.
        /// </summary>
        public readonly static StyleInfoProperty CloseButtonSizeProperty = GetStaticData().CreateStyleInfoProperty(typeof(Size), "CloseButtonSize");
        public readonly static StyleInfoProperty HelpButtonSizeProperty = GetStaticData().CreateStyleInfoProperty(typeof(Size), "HelpButtonSize");
        public readonly static StyleInfoProperty MaximizeButtonSizeProperty = GetStaticData().CreateStyleInfoProperty(typeof(Size), "MaximizeButtonSize");
        public readonly static StyleInfoProperty MinimizeButtonSizeProperty = GetStaticData().CreateStyleInfoProperty(typeof(Size), "MinimizeButtonSize");
        public MdiChildStyleInfoStore()
        {
        }
        /// <summary>
        /// Used by the formatter when a serialized store is read back; all reading of the data is
        /// left to StyleInfoStore.
        /// </summary>
        protected MdiChildStyleInfoStore(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        /// <summary>
        /// Returns the field directly, without the null check in GetStaticData; reading a static
        /// field triggers type initialization first, and by then the descriptor initializers above
        /// have created the table.
        /// </summary>
        protected override StaticData StaticDataStore
        {
            get
            {
                return staticData;
            }
        }
        /// <summary>
        /// Must stay without an initializer: static initializers run in textual order, so a "=
        /// null" here would run after the descriptor fields and discard the StaticData they were
        /// created in.
        /// </summary>
        static StaticData staticData;

        /// <summary>
        /// Lazily creates the shared StaticData; the first descriptor initializer calls this while
        /// the field still holds its default null, and every later call gets the same object.
        /// </summary>
        static StaticData GetStaticData()
        {
            if (staticData == null)
            {
                // Ties the table to this store type and to MdiChildStyleInfo, the style type used
                // for FormVisualStyle.MdiChild.
                staticData = new StaticData(typeof(MdiChildStyleInfoStore), typeof(MdiChildStyleInfo), false);
            }
            return staticData;
        }
    }
}
