using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// The store of <see cref="NavigateArrowStyleInfo"/>.
    /// </summary>
    [Serializable]
    public class NavigateArrowStyleInfoStore : VisualStyleInfoStore
    {
        /// <summary>
        /// Each property is registered in the StaticData that GetStaticData creates on first use.
        /// The static fields initialize in declaration order, so the four properties register in
        /// this order.
        /// </summary>
        public static readonly StyleInfoProperty ArrowForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ArrowForeColor");

        public static readonly StyleInfoProperty HoverArrowForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverArrowForeColor");

        public static readonly StyleInfoProperty PressedArrowForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "PressedArrowForeColor");

        public static readonly StyleInfoProperty DisabledArrowForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledArrowForeColor");

        /// <summary>
        /// No initializer here: it would run after the property fields and reset the StaticData
        /// they were registered in.
        /// </summary>
        private static StaticData staticData;

        public NavigateArrowStyleInfoStore()
        {
        }

        /// <summary>
        /// Deserialization constructor for this serializable type. Everything is passed on to the
        /// base.
        /// </summary>
        protected NavigateArrowStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override StaticData StaticDataStore
        {
            get { return staticData; }
        }

        /// <summary>
        /// Lazy, because the property fields above call it while staticData is still null.
        /// </summary>
        private static StaticData GetStaticData()
        {
            if (staticData == null)
            {
                staticData = new StaticData(typeof(NavigateArrowStyleInfoStore), typeof(NavigateArrowStyleInfo), false);
            }
            return staticData;
        }
    }
}
