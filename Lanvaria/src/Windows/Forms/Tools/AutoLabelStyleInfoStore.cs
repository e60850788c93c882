/*
 * Defines the property registry behind AutoLabelVisualStyle. Each static StyleInfoProperty field
 * registers a typed, named slot through one shared StaticData, and the StaticDataStore override
 * passes that same StaticData to the VisualStyleInfoStore base. Static initializers run in textual
 * order, so the first property field to initialize creates the StaticData and the later fields add
 * their slots to it.
 */
using System.Runtime.Serialization;
using Lanvaria.Styles;
using System.Drawing;
using System;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    [Serializable]
    public class AutoLabelStyleInfoStore : VisualStyleInfoStore
    {
        #region Fields 
        public AutoLabelStyleInfoStore()
            : base()
        {
        }

        /// <summary>
        /// The serialization runtime calls this constructor when it rebuilds an instance; it passes
        /// the SerializationInfo and context straight to the base.
        /// </summary>
        protected AutoLabelStyleInfoStore(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        ///  AutoLabel的角半径设置样式
        /// </summary>
        public static readonly StyleInfoProperty CornerRadiusProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "CornerRadius");

        /// <summary>
        /// AutoLabel的字体设置样式
        /// </summary>
        public static readonly StyleInfoProperty FontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font), "Font");

        /// <summary>
        /// AutoLabel的背景色设置样式
        /// </summary>
        public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");

        /// <summary>
        /// AutoLabel禁用时的背景色设置样式
        /// </summary>
        public static readonly StyleInfoProperty DisabledBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledBackColor");

        /// <summary>
        /// AutoLabel的边界色设置样式
        /// </summary>
        public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");

        /// <summary>
        /// AutoLabel禁用时的边界色设置样式
        /// </summary>
        public static readonly StyleInfoProperty DisabledBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledBorderColor");

        /// <summary>
        /// AutoLabel禁用时的前景色设置样式
        /// </summary>
        public static readonly StyleInfoProperty DisabledForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledForeColor");

        /// <summary>
        /// AutoLabel的前景色设置样式
        /// </summary>
        public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");

        /// <summary>
        /// Every AutoLabelStyleInfoStore instance shares this field. It has no initializer on
        /// purpose: an initializer here would run after the property fields above and overwrite the
        /// StaticData they were registered with.
        /// </summary>
        private static StaticData sd;

        /// <summary>
        /// Gives the base class the same shared registry that the property fields were created
        /// from.
        /// </summary>
        protected override StaticData StaticDataStore
        {
            get { return sd; }
        }

        /// <summary>
        /// The property field initializers call this method while sd is still null, so it creates
        /// the StaticData on the first call. Later calls return that same instance, and reading sd
        /// directly at that point would fail.
        /// </summary>
        private static StaticData GetStaticData()
        {
            if (sd == null)
            {
                sd = new StaticData(typeof(AutoLabelStyleInfoStore), typeof(AutoLabelVisualStyle), false);
            }

            return sd;
        }
        #endregion
    }
}
