/*
 * Holds the values of a GroupViewVisualStyle. One StaticData, created on first use and shared by
 * all instances, registers fifteen typed properties. Twelve are colors, two are int thicknesses
 * and one is a nested GroupViewItemStyleInfo. These properties are the keys for GetValue, SetValue
 * and HasValue. The static fields define which keys exist and their types, and each instance keeps
 * its own values.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    [Serializable]
    public class GroupViewStyleInfoStore : VisualStyleInfoStore
    {
        private static StaticData staticData;

        public GroupViewStyleInfoStore()
        {}

        /// <summary>
        /// Deserialization constructor; the base restores the stored values.
        /// </summary>
        protected GroupViewStyleInfoStore(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}

        protected override StaticData StaticDataStore
        {
            // Static initializers run before any instance is made, so staticData is already set
            // when this is read.
            get { return staticData; }
        }

        private static StaticData GetStaticData()
        {
            // staticData has no initializer, so it is null until the first property field below
            // calls this method. That call creates it, and the remaining fields reuse it.
            if (staticData == null)
            {
                staticData = new StaticData(typeof(GroupViewStyleInfoStore), typeof(GroupViewVisualStyle), false);
            }
            return staticData;
        }

        #region Public dependence properties

        /// <summary>
        /// Field initializers run in textual order, and each call adds one property of the given
        /// type and name to the shared StaticData.
        /// </summary>
        public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");
        public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");
        /// <summary>
        /// The thicknesses are typed int, matching the int casts in the style's getters.
        /// </summary>
        public static readonly StyleInfoProperty BorderThicknessProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "BorderThickness");
        public static readonly StyleInfoProperty DragDropIndicatorColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DragDropIndicatorColor");
        public static readonly StyleInfoProperty ScrollButtonBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ScrollButtonBackColor");
        public static readonly StyleInfoProperty ScrollButtonHoverBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ScrollButtonHoverBackColor");
        public static readonly StyleInfoProperty ScrollButtonPressedBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ScrollButtonPressedBackColor");
        public static readonly StyleInfoProperty ScrollButtonForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ScrollButtonForeColor");
        public static readonly StyleInfoProperty ScrollButtonHoverForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ScrollButtonHoverForeColor");
        public static readonly StyleInfoProperty ScrollButtonPressedForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ScrollButtonPressedForeColor");
        public static readonly StyleInfoProperty ScrollButtonBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ScrollButtonBorderColor");
        public static readonly StyleInfoProperty ScrollButtonHoverBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ScrollButtonHoverBorderColor");
        public static readonly StyleInfoProperty ScrollButtonPressedBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ScrollButtonPressedBorderColor");
        public static readonly StyleInfoProperty ScrollButtonBorderThicknessProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "ScrollButtonBorderThickness");
        /// <summary>
        /// This is a nested style object rather than a plain value; GroupViewVisualStyle creates
        /// identities for such sub-objects.
        /// </summary>
        public static readonly StyleInfoProperty ItemStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(GroupViewItemStyleInfo), "ItemStyle");

        #endregion
    }
}
