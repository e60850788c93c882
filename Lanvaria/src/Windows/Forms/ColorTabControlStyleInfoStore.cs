/*
 * Declares the six colour properties of the colour tab control style, such as back, border, fore,
 * item back and selected colours. Each is created from one StaticData shared by every instance.
 * The static field initializers run in textual order, and each calls GetStaticData, which builds
 * the StaticData on its first call and returns it unchanged afterwards. StaticDataStore exposes
 * that same object to the base VisualStyleInfoStore.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// The store of <see cref="ColorTabControlStyleInfo"/>.
    /// </summary>
    [Serializable]
    public class ColorTabControlStyleInfoStore : VisualStyleInfoStore
    {
        /// <summary>
        /// This is the first initializer, so its GetStaticData call creates staticData. The other
        /// five properties are then created from the same instance.
        /// </summary>
        public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");

        public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");

        public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");

        public static readonly StyleInfoProperty ItemBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ItemBackColor");

        public static readonly StyleInfoProperty SelectedForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SelectedForeColor");

        public static readonly StyleInfoProperty SelectedItemBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SelectedItemBackColor");

        /// <summary>
        /// No initializer here: it would run after the property fields and reset the StaticData
        /// they were registered in.
        /// </summary>
        private static StaticData staticData;

        public ColorTabControlStyleInfoStore()
        {
        }

        /// <summary>
        /// This constructor is used by deserialization, and restoring the stored values is left to
        /// the base class.
        /// </summary>
        protected ColorTabControlStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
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
                // Lazy creation here lets the field initializers above run before any assignment
                // to staticData, whatever their number.
                staticData = new StaticData(typeof(ColorTabControlStyleInfoStore), typeof(ColorTabControlStyleInfo), false);
            }
            return staticData;
        }
    }
}
