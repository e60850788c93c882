using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
    [Serializable]
    public class GroupViewItemStyleInfoStore : VisualStyleInfoStore
    {
        #region Ctors

        /// <summary>
        /// Runtime serialization calls this signature when it rebuilds a serialized store; the
        /// constructor only forwards to the base.
        /// </summary>
        protected GroupViewItemStyleInfoStore(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public GroupViewItemStyleInfoStore()
            : base()
        {
        }
        #endregion

        #region Static Data

        /// <summary>
        /// This field has no initializer, so it stays null until the first StyleInfoProperty field
        /// initializer below calls GetStaticData. Static field initializers run in textual order.
        /// </summary>
        static StaticData staticData;

        /// <summary>
        /// Creates the StaticData on the first call and returns that same object on every later
        /// call, so every property below registers with one StaticData for this store type and
        /// GroupViewItemStyleInfo. The type passed to CreateStyleInfoProperty must match the cast
        /// in the corresponding GroupViewItemStyleInfo getter: Font for Font, int for
        /// BorderThickness and Color for every colour.
        /// </summary>
        private static StaticData GetStaticData()
        {
            if (staticData == null)
                staticData = new StaticData(typeof(GroupViewItemStyleInfoStore), typeof(GroupViewItemStyleInfo), false);

            return staticData;
        }
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.Font"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty FontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font), "Font");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.BackColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.SelectedBackColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty SelectedBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SelectedBackColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.SelectedHoverBackColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty SelectedHoverBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SelectedHoverBackColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.SelectedHoverForeColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty SelectedHoverForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SelectedHoverForeColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.SelectedHoverBorderColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty SelectedHoverBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SelectedHoverBorderColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.HoverBackColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty HoverBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverBackColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.BorderColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.HoverBorderColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty HoverBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverBorderColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.SelectedBorderColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty SelectedBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SelectedBorderColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.DisabledBorderColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledBorderColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.ForeColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.HoverForeColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty HoverForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverForeColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.SelectedForeColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty SelectedForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SelectedForeColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.DisabledForeColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledForeColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.DisabledBackColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledBackColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.ToolTipBackColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty ToolTipBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ToolTipBackColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.ToolTipForeColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty ToolTipForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ToolTipForeColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.ToolTipBorderColor"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty ToolTipBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ToolTipBorderColor");
        /// <summary>
        /// Identifies the <see cref="GroupViewItemStyleInfo.BorderThickness"/> dependency property.
        /// </summary>
        public static readonly StyleInfoProperty BorderThicknessProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "BorderThickness");
        #endregion

        #region Properties
        /// <summary>
        /// Reads the field directly instead of calling GetStaticData. Reading a static field first
        /// runs the type's static initializers, and the first property initializer always creates
        /// staticData, so the value is already set whenever it is read here.
        /// </summary>
        protected override StaticData StaticDataStore
        {
            get
            {
                return staticData;
            }
        }
        #endregion
    }
}
