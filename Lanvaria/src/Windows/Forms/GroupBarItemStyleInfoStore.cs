/*
 * Declares the typed property keys that GroupBarItemStyleInfo passes to GetValue and SetValue.
 * Every key is created from one StaticData that is built lazily by the first field initializer
 * calling GetStaticData and reused by the rest. The store class and the style class are linked in
 * that StaticData, and every instance of this store sees the same StaticData through
 * StaticDataStore.
 */
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    [System.Serializable]
    public class GroupBarItemStyleInfoStore : VisualStyleInfoStore
    {
        /// <summary>
        /// Null until the first static property field calls GetStaticData.
        /// </summary>
        private static StaticData staticData;

        public GroupBarItemStyleInfoStore()
        { }

        // copy constructor
        protected GroupBarItemStyleInfoStore(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Each key pairs a value type with a property name; the casts in GroupBarItemStyleInfo's
        /// getters rely on these types, so a type change here must be matched there.
        /// </summary>
        public static readonly StyleInfoProperty FontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font), "Font");
        public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");
        public static readonly StyleInfoProperty SelectedBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SelectedBackColor");
        public static readonly StyleInfoProperty HoverBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverBackColor");
        public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");
        /// <summary>
        /// The only int-typed key; GroupBarItemStyleInfo.BorderThickness unboxes it as int.
        /// </summary>
        public static readonly StyleInfoProperty BorderThicknessProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "BorderThickness");
        public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");
        public static readonly StyleInfoProperty HoverForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverForeColor");
        public static readonly StyleInfoProperty SelectedForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SelectedForeColor");
        public static readonly StyleInfoProperty DisabledForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledForeColor");
        public static readonly StyleInfoProperty DisabledBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledBackColor");

        /// <summary>
        /// Returns the StaticData that the property keys above were registered with.
        /// </summary>
        protected override StaticData StaticDataStore => staticData;

        private static StaticData GetStaticData()
        {
            if (staticData == null)
            {
                // Ties this store type to GroupBarItemStyleInfo as the class exposing its
                // properties.
                staticData = new StaticData(typeof(GroupBarItemStyleInfoStore), typeof(GroupBarItemStyleInfo), false);
            }

            return staticData;
        }
    }
}
