using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.WinForms.Controls.Styles
{
    /// <summary>
    /// The store of <see cref="FormVisualStyle"/>.
    /// </summary>
    [Serializable]
    public class FormStyleInfoStore : VisualStyleInfoStore
    {
        /// <summary>
        /// Field initializers run top to bottom, so this first call creates the shared StaticData
        /// and every later field registers its name and value type into that same instance.
        /// </summary>
        public static readonly StyleInfoProperty TitleBarProperty = GetStaticData().CreateStyleInfoProperty(typeof(TitleBarStyleInfo), "TitleBar");

        public static readonly StyleInfoProperty MdiChildProperty = GetStaticData().CreateStyleInfoProperty(typeof(MdiChildStyleInfo), "MdiChild");

        public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");

        public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");

        public static readonly StyleInfoProperty BorderProperty = GetStaticData().CreateStyleInfoProperty(typeof(Pen), "Border");

        public static readonly StyleInfoProperty InactiveBorderProperty = GetStaticData().CreateStyleInfoProperty(typeof(Pen), "InactiveBorder");

        public static readonly StyleInfoProperty ShadowOpacityProperty = GetStaticData().CreateStyleInfoProperty(typeof(byte), "ShadowOpacity");

        public static readonly StyleInfoProperty InactiveShadowOpacityProperty = GetStaticData().CreateStyleInfoProperty(typeof(byte), "InactiveShadowOpacity");

        public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");

        public static readonly StyleInfoProperty InactiveBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "InactiveBorderColor");

        /// <summary>
        /// No initializer here: it would run after the property fields and reset the StaticData
        /// they were registered in.
        /// </summary>
        private static StaticData staticData;

        public FormStyleInfoStore()
        {
        }

        /// <summary>
        /// Deserialization constructor. The runtime finds it by this exact parameter list, so the
        /// signature must stay even though it adds nothing to the base.
        /// </summary>
        protected FormStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Returns the field without a null check. Any access to a static field first runs the
        /// initializers above, so the field is already set here.
        /// </summary>
        protected override StaticData StaticDataStore
        {
            get { return staticData; }
        }

        /// <summary>
        /// Only the static initializers call this, and the runtime runs them once per type. The
        /// null check therefore needs no locking.
        /// </summary>
        private static StaticData GetStaticData()
        {
            if (staticData == null)
            {
                staticData = new StaticData(typeof(FormStyleInfoStore), typeof(FormVisualStyle), false);
            }
            return staticData;
        }
    }
}
