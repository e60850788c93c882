/*
 * Registers the six collapse-button style properties against one StaticData, which is created on
 * first use and links this store type to GroupBarCollapseButtonStyleInfo. The static property
 * fields are the keys that GroupBarCollapseButtonStyleInfo passes to GetValue, SetValue and
 * HasValue.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    [Serializable]
    public class GroupBarCollapseButtonStyleInfoStore : VisualStyleInfoStore
    {
        private static StaticData staticData;

        public GroupBarCollapseButtonStyleInfoStore()
        {}

        /// <summary>
        /// The runtime uses this constructor to deserialize a [Serializable] type; the base
        /// restores the stored values.
        /// </summary>
        protected GroupBarCollapseButtonStyleInfoStore(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}

        protected override StaticData StaticDataStore
        {
            // The getter returns the field directly. The static field initializers below run
            // during type initialization, before any instance exists, so the field is already set
            // when this is read.
            get { return staticData; }
        }

        private static StaticData GetStaticData()
        {
            // The first field initializer to call this creates the data, and later calls reuse it.
            if (staticData == null)
            {
                staticData = new StaticData(typeof(GroupBarCollapseButtonStyleInfoStore), typeof(GroupBarCollapseButtonStyleInfo), false);
            }
            return staticData;
        }

        public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");
        public static readonly StyleInfoProperty HoverBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverBackColor");
        internal static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");
        internal static readonly StyleInfoProperty HoverForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverForeColor");
        public static readonly StyleInfoProperty CollapseImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "CollapseImage");
        public static readonly StyleInfoProperty ExpandImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(Image), "ExpandImage");
    }
}
