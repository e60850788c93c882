/*
 * Declares the three colour properties of the colour list style and creates each one from a single
 * StaticData shared by all instances. Every static field initializer calls GetStaticData, which
 * builds that StaticData on its first call, and StaticDataStore hands the same object to the base
 * store.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// The store of <see cref="ColorListStyleInfo"/>.
    /// </summary>
    [Serializable]
    public class ColorListStyleInfoStore : VisualStyleInfoStore
    {
        /// <summary>
        /// This initializer runs first, so its GetStaticData call is the one that creates
        /// staticData; the next two reuse it.
        /// </summary>
        public static readonly StyleInfoProperty SelectedItemBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SelectedItemBackColor");

        public static readonly StyleInfoProperty PaletteBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "PaletteBorderColor");

        public static readonly StyleInfoProperty SelectedItemForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SelectedItemForeColor");

        /// <summary>
        /// No initializer here: it would run after the property fields and reset the StaticData
        /// they were registered in.
        /// </summary>
        private static StaticData staticData;

        public ColorListStyleInfoStore()
        {
        }

        /// <summary>
        /// This constructor is used by deserialization and leaves restoring the values to the base
        /// store.
        /// </summary>
        protected ColorListStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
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
                // The false argument is passed as given. Every later call returns this same
                // instance.
                staticData = new StaticData(typeof(ColorListStyleInfoStore), typeof(ColorListStyleInfo), false);
            }
            return staticData;
        }
    }
}
