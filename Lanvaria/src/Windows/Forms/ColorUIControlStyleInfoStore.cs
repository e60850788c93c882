/*
 * Declares the values a ColorUIControl style can hold: font, back and fore colors, and the
 * palette, tab and list sub-styles. Each is registered once as a static descriptor on a shared
 * StaticData. That StaticData binds this store type to ColorUIControlStyleInfoIdentity and is
 * exposed to the base through StaticDataStore, so every instance shares one property table.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    [Serializable]
    public class ColorUIControlStyleInfoStore : VisualStyleInfoStore
    {
        public static readonly StyleInfoProperty FontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font), "Font");
        public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");
        public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");
        public static readonly StyleInfoProperty ColorPaletteStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(ColorPaletteStyleInfo), "ColorPaletteStyle");
        public static readonly StyleInfoProperty ColorTabControlStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(ColorTabControlStyleInfo), "ColorTabControlStyle");
        public static readonly StyleInfoProperty ColorListStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(ColorListStyleInfo), "ColorListStyle");

        /// <summary>
        /// This field must keep no initializer. Static initializers run in textual order, so the
        /// property fields above fill it through GetStaticData first, and an initializer here would
        /// then reset it.
        /// </summary>
        private static StaticData staticData;

        public ColorUIControlStyleInfoStore()
        {
        }

        protected ColorUIControlStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override StaticData StaticDataStore
        {
            get
            {
                return staticData;
            }
        }

        private static StaticData GetStaticData()
        {
            if (staticData == null)
            {
                staticData = new StaticData(typeof(ColorUIControlStyleInfoStore), typeof(ColorUIControlStyleInfoIdentity),false);
            }
            return staticData;
        }
    }
}
