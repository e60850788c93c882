/*
 * Declares the typed style keys for a title bar: fonts, colors, sizes, images, alignments, padding
 * and a rich-text flag. Each public static field is a StyleInfoProperty created through one shared
 * StaticData instance, which GetStaticData builds on first use and the StaticDataStore override
 * hands back to the StyleInfoStore base. All the keys are made during static field initialization,
 * in declaration order, so the StaticData already exists once any of them can be read. The class
 * is serializable and passes deserialization data straight to its base.
 */
namespace Lanvaria.WinForms.Controls.Styles
{
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;
    using Lanvaria.WinForms.Controls.Design;
    using Lanvaria.Styles;

    using Lanvaria.WinForms.Theme;
    using System.Runtime.Serialization;

    /// <summary>
    /// Marked serializable so stored title bar values can be written and restored; the protected
    /// constructor below is the one runtime serialization calls when rebuilding an instance.
    /// </summary>
    [System.Serializable]
    public class TitleBarStyleInfoStore : StyleInfoStore
    {
        #region Constructors

        /// <summary>
        /// Holds no values of its own at creation; any read of staticData, as through
        /// StaticDataStore, first runs the static field initializers, so every key is registered
        /// before the base uses the shared data.
        /// </summary>
        public TitleBarStyleInfoStore()
        {
        }

        /// <summary>
        /// Deserialization constructor: the base reads the stored values from info, and this class
        /// adds no instance fields of its own to restore.
        /// </summary>
        protected TitleBarStyleInfoStore(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// Each CreateStyleInfoProperty call pairs a value type with a name on the shared
        /// StaticData; the first of these initializers to run is the one that makes GetStaticData
        /// create that instance.
        /// </summary>
        public static readonly StyleInfoProperty FontProperty =
                    GetStaticData().CreateStyleInfoProperty(typeof(Font), "Font");

        /// <summary>
        /// Button foreground colors come in three states, normal, hover and pressed, for each of
        /// Close, Help, Maximize and Minimize; these four keys are the normal state.
        /// </summary>
        public static readonly StyleInfoProperty CloseButtonForeColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "CloseButtonForeColor");

        public static readonly StyleInfoProperty HelpButtonForeColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "HelpButtonForeColor");

        public static readonly StyleInfoProperty MaximizeButtonForeColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "MaximizeButtonForeColor");

        public static readonly StyleInfoProperty MinimizeButtonForeColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "MinimizeButtonForeColor");

        public static readonly StyleInfoProperty CloseButtonHoverForeColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "CloseButtonHoverForeColor");

        public static readonly StyleInfoProperty HelpButtonHoverForeColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "HelpButtonHoverForeColor");

        public static readonly StyleInfoProperty MaximizeButtonHoverForeColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "MaximizeButtonHoverForeColor");

        public static readonly StyleInfoProperty MinimizeButtonHoverForeColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "MinimizeButtonHoverForeColor");

        /// <summary>
        /// Button background keys exist only for the hover and pressed states; no normal-state back
        /// color is declared for any of the four buttons.
        /// </summary>
        public static readonly StyleInfoProperty CloseButtonHoverBackColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "CloseButtonHoverBackColor");

        public static readonly StyleInfoProperty HelpButtonHoverBackColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "HelpButtonHoverBackColor");

        public static readonly StyleInfoProperty MaximizeButtonHoverBackColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "MaximizeButtonHoverBackColor");

        public static readonly StyleInfoProperty MinimizeButtonHoverBackColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "MinimizeButtonHoverBackColor");

        public static readonly StyleInfoProperty CloseButtonPressedForeColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "CloseButtonPressedForeColor");

        public static readonly StyleInfoProperty MaximizeButtonPressedForeColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "MaximizeButtonPressedForeColor");

        public static readonly StyleInfoProperty MinimizeButtonPressedForeColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "MinimizeButtonPressedForeColor");

        public static readonly StyleInfoProperty HelpButtonPressedForeColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "HelpButtonPressedForeColor");

        public static readonly StyleInfoProperty CloseButtonPressedBackColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "CloseButtonPressedBackColor");

        public static readonly StyleInfoProperty MaximizeButtonPressedBackColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "MaximizeButtonPressedBackColor");

        public static readonly StyleInfoProperty MinimizeButtonPressedBackColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "MinimizeButtonPressedBackColor");

        public static readonly StyleInfoProperty HelpButtonPressedBackColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "HelpButtonPressedBackColor");

        /// <summary>
        /// ForeColor, BackColor and BottomBorderColor are bar-wide colors, separate from the
        /// per-button keys above.
        /// </summary>
        public static readonly StyleInfoProperty ForeColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");

        public static readonly StyleInfoProperty BackColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");

        public static readonly StyleInfoProperty BottomBorderColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "BottomBorderColor");

        /// <summary>
        /// Height is stored as a single int, unlike the Size keys declared for the buttons further
        /// down.
        /// </summary>
        public static readonly StyleInfoProperty HeightProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(int), "Height");

        /// <summary>
        /// The vertical alignments use the VisualStyles VerticalAlignment enum, while the
        /// horizontal ones use HorizontalAlignment. The two axes take values from different enum types.
        /// </summary>
        public static readonly StyleInfoProperty IconVerticalAlignmentProperty =
                    GetStaticData().CreateStyleInfoProperty(typeof(VerticalAlignment), "IconVerticalAlignment");

        public static readonly StyleInfoProperty IconHorizontalAlignmentProperty =
                    GetStaticData().CreateStyleInfoProperty(typeof(HorizontalAlignment), "IconHorizontalAlignment");

        /// <summary>
        /// IconBackColor is a plain Color key; the icon's placement is given only by the two
        /// alignment keys above.
        /// </summary>
        public static readonly StyleInfoProperty IconBackColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "IconBackColor");

        public static readonly StyleInfoProperty TextVerticalAlignmentProperty =
                    GetStaticData().CreateStyleInfoProperty(typeof(VerticalAlignment), "TextVerticalAlignment");

        public static readonly StyleInfoProperty TextHorizontalAlignmentProperty =
                    GetStaticData().CreateStyleInfoProperty(typeof(HorizontalAlignment), "TextHorizontalAlignment");

        public static readonly StyleInfoProperty AllowRichTextProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(bool), "AllowRichText");

        /// <summary>
        /// Image keys follow the same button-by-state grid as the colors: normal, hover and pressed
        /// images for each of the four buttons, twelve keys in all.
        /// </summary>
        public static readonly StyleInfoProperty CloseButtonImageProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Image), "CloseButtonImage");

        public static readonly StyleInfoProperty CloseButtonHoverImageProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Image), "CloseButtonHoverImage");

        public static readonly StyleInfoProperty CloseButtonPressedImageProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Image), "CloseButtonPressedImage");

        public static readonly StyleInfoProperty MaximizeButtonImageProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Image), "MaximizeButtonImage");

        public static readonly StyleInfoProperty MaximizeButtonHoverImageProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Image), "MaximizeButtonHoverImage");

        public static readonly StyleInfoProperty MaximizeButtonPressedImageProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Image), "MaximizeButtonPressedImage");

        public static readonly StyleInfoProperty MinimizeButtonImageProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Image), "MinimizeButtonImage");

        public static readonly StyleInfoProperty MinimizeButtonHoverImageProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Image), "MinimizeButtonHoverImage");

        public static readonly StyleInfoProperty MinimizeButtonPressedImageProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Image), "MinimizeButtonPressedImage");

        public static readonly StyleInfoProperty HelpButtonImageProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Image), "HelpButtonImage");

        public static readonly StyleInfoProperty HelpButtonHoverImageProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Image), "HelpButtonHoverImage");

        public static readonly StyleInfoProperty HelpButtonPressedImageProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Image), "HelpButtonPressedImage");

        /// <summary>
        /// CaptionImage pairs with CaptionImageLocation, a Point key, so the caption image gets an
        /// explicit position rather than an alignment like the icon and the text.
        /// </summary>
        public static readonly StyleInfoProperty CaptionImageProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Image), "CaptionImage");

        public static readonly StyleInfoProperty CaptionImageLocationProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Point), "CaptionImageLocation");

        /// <summary>
        /// One Size key per button; unlike the colors and images, sizes have no hover or pressed
        /// variants.
        /// </summary>
        public static readonly StyleInfoProperty CloseButtonSizeProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Size), "CloseButtonSize");

        public static readonly StyleInfoProperty HelpButtonSizeProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Size), "HelpButtonSize");

        public static readonly StyleInfoProperty MaximizeButtonSizeProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Size), "MaximizeButtonSize");

        public static readonly StyleInfoProperty MinimizeButtonSizeProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Size), "MinimizeButtonSize");

        /// <summary>
        /// Padding is the Windows Forms Padding struct, taken from the System.Windows.Forms import.
        /// </summary>
        public static readonly StyleInfoProperty PaddingProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Padding), "Padding");

        #endregion

        #region Methods

        /// <summary>
        /// Gives the base class the shared StaticData on which every key in this class was
        /// registered.
        /// </summary>
        protected override StaticData StaticDataStore
        {
            get { return staticData; }
        }

        /// <summary>
        /// Creates the StaticData lazily, naming this store and TitleBarStyleInfo as the pair it
        /// serves. Being private, it is called only from the field initializers above, which run
        /// once during type initialization, so the null check creates the instance for the first
        /// key and returns it for every later one.
        /// </summary>
        static private StaticData GetStaticData()
        {
            if (staticData == null)
            {
                staticData = new StaticData(typeof(TitleBarStyleInfoStore), typeof(TitleBarStyleInfo), false);
            }
            return staticData;
        }

        #endregion

        /// <summary>
        /// Has no initializer: the key fields above are initialized first, in textual order, and
        /// fill this field through GetStaticData; an explicit null initializer here would run
        /// afterwards and discard the instance they were registered on.
        /// </summary>
        private static StaticData staticData;
    }
}
