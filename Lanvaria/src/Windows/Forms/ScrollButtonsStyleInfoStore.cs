using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;
namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Holds the property values of a <see cref="ScrollButtonsVisualStyle"/>.
    /// </summary>
    ///
    /// <remarks>
    /// Stores the colors and arrow images which are used to draw
    /// <see cref="ScrollButtons"/>.
    /// </remarks>
    [Serializable]
    public class ScrollButtonsStyleInfoStore : VisualStyleInfoStore
    {
        #region Fields

        /// <summary>
        /// Shared by every instance of this store. GetStaticData sets it while the static property
        /// fields below are initialized, which is why it is declared without an initializer.
        /// </summary>
        private static StaticData sd;

        #endregion

        #region Public Static Properties

        /// <summary>
        /// Backcolor property.
        /// </summary>
        public static readonly StyleInfoProperty BackColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");
        /// <summary>
        /// DisabledRightArrowImage property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledRightArrowImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "DisabledRightArrowImage");

        /// <summary>
        /// DisabledLeftArrowImage property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledLeftArrowImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "DisabledLeftArrowImage");

        /// <summary>
        /// RightArrowImage property.
        /// </summary>
        public static readonly StyleInfoProperty RightArrowImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "RightArrowImage");

        /// <summary>
        /// RightArrowHoverImage property.
        /// </summary>
        internal static readonly StyleInfoProperty RightArrowHoverImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "RightArrowHoverImage");

        /// <summary>
        /// HoverColor property.
        /// </summary>
        public static readonly StyleInfoProperty HoverColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverColor");

        /// <summary>
        /// DisabledUpArrowImage property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledUpArrowImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "DisabledUpArrowImage");

        /// <summary>
        /// UpArrowImage property.
        /// </summary>
        public static readonly StyleInfoProperty UpArrowImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "UpArrowImage");

        /// <summary>
        /// UpArrowHoverImage property.
        /// </summary>
        internal static readonly StyleInfoProperty UpArrowHoverImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "UpArrowHoverImage");

        /// <summary>
        /// DisabledDownArrowImage property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledDownArrowImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "DisabledDownArrowImage");

        /// <summary>
        /// LeftArrowImage property.
        /// </summary>
        public static readonly StyleInfoProperty LeftArrowImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "LeftArrowImage");

        /// <summary>
        /// DownArrowImage property.
        /// </summary>
        public static readonly StyleInfoProperty DownArrowImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "DownArrowImage");

        /// <summary>
        /// LeftArrowHoverImage property.
        /// </summary>
        internal static readonly StyleInfoProperty LeftArrowHoverImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "LeftArrowHoverImage");

        /// <summary>
        /// DownArrowHoverImage property.
        /// </summary>
        internal static readonly StyleInfoProperty DownArrowHoverImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "DownArrowHoverImage");

        #endregion

        /// <summary>
        /// Initializes a new instance of the
        /// Lanvaria.Windows.Forms.ScrollButtonsStyleInfoStore
        /// class
        /// </summary>

        public ScrollButtonsStyleInfoStore()
        {
        }


        #region ISerializable Constructor

        /// <summary>
        /// Initializes a new instance of the
        /// Lanvaria.Windows.Forms.ScrollButtonsStyleInfoStore
        /// class using serialization.
        /// </summary>
        protected ScrollButtonsStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion



        /// <summary>
        /// Gets the StaticData object for this type.
        /// </summary>
        protected override StaticData StaticDataStore
        {
            get
            {
                // Reading sd runs the type's static field initializers first. The property fields
                // have therefore already called GetStaticData, and sd is not null here.
                return sd;
            }
        }

        #region Methods

        /// <summary>
        /// Gets the StaticData object for this type.
        /// </summary>
        static StaticData GetStaticData()
        {
            // sd is null only on the first call, made by the initializer of BackColorProperty, the
            // first property field. Every later field reuses the same StaticData, and the
            // properties are created in the order they are written, so reordering the fields
            // changes that order.
            if (sd == null)
            {
                // Ties this store type to ScrollButtonsVisualStyle. Every StyleInfoProperty of
                // this class is created through this one object.
                sd = new StaticData(
                    typeof(ScrollButtonsStyleInfoStore),
                    typeof(ScrollButtonsVisualStyle),
                    false);
            }

            return sd;
        }
        #endregion
    }
}
