/*
 * Defines the property keys and shared metadata that DialogBoxStyleInfo reads and writes through.
 * Each key is a static field registered with one StaticData object, which links this store type to
 * DialogBoxStyleInfo. StaticDataStore hands that same object to the base class, and a
 * serialization constructor lets the base class restore stored values.
 */
using Lanvaria.Styles;
using System.Drawing;
using System;
using System.Runtime.Serialization;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// The Serializable attribute and the protected (SerializationInfo, StreamingContext)
    /// constructor together follow the pattern the runtime's formatters use to rebuild a type
    /// during deserialization.
    /// </summary>
    [Serializable]
    public class DialogBoxStyleInfoStore : VisualStyleInfoStore
    {

        /// <summary>
        /// Keep this field declared above the key fields. Static initializers run in text order, so
        /// this null assignment runs first and the first GetStaticData call then creates the
        /// object. If it were declared below the keys, it would reset the field to null after they
        /// were registered.
        /// </summary>
        static StaticData staticData = null;

        #region Serialization & Construction

        public DialogBoxStyleInfoStore()
        { }

        // serialization constructor
        protected DialogBoxStyleInfoStore(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        #endregion

        #region Static StyleInfoProperty Fields

        /// <summary>
        /// Each key is created on the shared StaticData in declaration order, with the value type
        /// its getter in DialogBoxStyleInfo casts to (Color, Font or int).
        /// </summary>
        public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");
        public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");
        public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");
        public static readonly StyleInfoProperty ListBoxBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ListBoxBackColor");
        public static readonly StyleInfoProperty ListBoxForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ListBoxForeColor");
        public static readonly StyleInfoProperty ListBoxSelectionBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ListBoxSelectionBackColor");
        public static readonly StyleInfoProperty ListBoxSelectionForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ListBoxSelectionForeColor");
        public static readonly StyleInfoProperty FontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font), "Font");
        public static readonly StyleInfoProperty ListBoxFontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font), "ListBoxFont");
        public static readonly StyleInfoProperty BorderThicknessProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "BorderThickness");

        #endregion

        #region Overrides

        protected override StaticData StaticDataStore
        {
            get
            {
                // Returns the field without calling GetStaticData. Reading it runs the type's
                // static initializers first, and those fill it through the key declarations.
                return staticData;
            }
        }


        static StaticData GetStaticData()
        {
            if (staticData == null)
            {
                // Created only on the first call, pairing this store type with DialogBoxStyleInfo
                // as its style type. Every later call returns the same object.
                staticData = new StaticData(typeof(DialogBoxStyleInfoStore), typeof(DialogBoxStyleInfo), false);
            }

            return staticData;
        }

        #endregion
    }
}
