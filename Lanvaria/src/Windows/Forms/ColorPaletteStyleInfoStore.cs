using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// The store of <see cref="ColorPaletteStyleInfo"/>.
    /// </summary>
    [Serializable]
    public class ColorPaletteStyleInfoStore : VisualStyleInfoStore
    {
        public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");

        public static readonly StyleInfoProperty SelectedBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SelectedBorderColor");

        /// <summary>
        /// No initializer here: it would run after the property fields and reset the StaticData
        /// they were registered in.
        /// </summary>
        private static StaticData staticData;

        public ColorPaletteStyleInfoStore()
        {
        }

        protected ColorPaletteStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override StaticData StaticDataStore
        {
            get { return staticData; }
        }

        private static StaticData GetStaticData()
        {
            if (staticData == null)
            {
                staticData = new StaticData(typeof(ColorPaletteStyleInfoStore), typeof(ColorPaletteStyleInfo), false);
            }
            return staticData;
        }
    }
}
