/*
 * Registers the typed keys that ToolTipVisualStyle reads and writes: each static field pairs a
 * value type with a name on one shared StaticData, created by GetStaticData during static field
 * initialization and returned to the VisualStyleInfoStore base through StaticDataStore. The class
 * is serializable, with a deserialization constructor that defers to its base.
 */
namespace Lanvaria.WinForms.Controls.Styles
{
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Runtime.Serialization;
    using System.Windows.Forms.VisualStyles;
    using Lanvaria.WinForms.Controls.Design;
    using Lanvaria.WinForms.Controls.Enums;
    using Lanvaria.Styles;
    using Lanvaria.WinForms.Core;
    using Lanvaria.WinForms.Theme;

    /// <summary>
    /// Performs the mapping between the property names and actual type of stored values.
    /// </summary>
    [Serializable]
    public class ToolTipVisualStyleInfoStore : VisualStyleInfoStore
    {
        #region Constructors

        public ToolTipVisualStyleInfoStore()
        {
        }

        /// <summary>
        /// Called by runtime serialization when rebuilding an instance; the base restores the
        /// stored values.
        /// </summary>
        protected ToolTipVisualStyleInfoStore(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// The value type given to each key is the type ToolTipVisualStyle's getters cast to, for
        /// example Color for BorderColor, so changing one here means changing the matching cast
        /// there.
        /// </summary>
        public static readonly StyleInfoProperty BorderColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");

        public static readonly StyleInfoProperty BorderThicknessProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(int), "BorderThickness");

        public static readonly StyleInfoProperty ForeColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");

        public static readonly StyleInfoProperty BackColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");

        public static readonly StyleInfoProperty FontProperty =
           GetStaticData().CreateStyleInfoProperty(typeof(Font), "Font");

        public static readonly StyleInfoProperty GradientBrushProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(BrushInfo), "GradientBrush");

        public static readonly StyleInfoProperty TextAlignmentProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.ContentAlignment), "TextAlignment");

        public static readonly StyleInfoProperty ImageAlignmentProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(ToolTipImageAlignment), "ImageAlignment");

        public static readonly StyleInfoProperty ImageSizeProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Size), "ImageSize");

        public static readonly StyleInfoProperty SeparatorColorProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(Color), "SeparatorColor");

        public static readonly StyleInfoProperty SeparatorStyleProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(DashStyle), "SeparatorStyle");

        public static readonly StyleInfoProperty SeparatorPatternProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(float[]), "SeparatorPattern");

        public static readonly StyleInfoProperty ImageToTextOffsetProperty =
            GetStaticData().CreateStyleInfoProperty(typeof(int), "ImageToTextOffset");

        /// <summary>
        /// Internal, like the BeakBackColor property that reads it, so only this assembly can reach
        /// the key.
        /// </summary>
        internal static readonly StyleInfoProperty BeakBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BeakBackColor");

        #endregion

        #region Methods

        protected override StaticData StaticDataStore
        {
            get { return staticData; }
        }

        /// <summary>
        /// Lazily creates the StaticData for this store and ToolTipVisualStyle; it is private and
        /// called only from the field initializers above, which run once during type
        /// initialization.
        /// </summary>
        static private StaticData GetStaticData()
        {
            if (staticData == null)
            {
                staticData = new StaticData(typeof(ToolTipVisualStyleInfoStore), typeof(ToolTipVisualStyle), false);
            }
            return staticData;
        }

        #endregion

        /// <summary>
        /// No initializer: an explicit null here would run after the key initializers above, in
        /// textual order, and drop the StaticData they were registered on.
        /// </summary>
        private static StaticData staticData;
    }
}
