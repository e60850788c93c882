using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Represents the style info store of the button.
    /// </summary>
    [Serializable()]
    public class ButtonAdvStyleInfoStore : VisualStyleInfoStore
    {
        /// <summary>
        /// One StaticData is shared by all ButtonAdvStyleInfoStore instances. It is filled during
        /// type initialisation: each static StyleInfoProperty field below calls GetStaticData, and
        /// the first of those calls creates it. This field must not gain an initialiser placed
        /// after the property fields. Field initialisers run in textual order and would overwrite
        /// the instance the properties were already registered in.
        /// </summary>
        private static StaticData staticData;

        /// <summary>
        /// Gets the static data store.
        /// </summary>
        protected override StaticData StaticDataStore
        {
            // Reading the static field triggers type initialisation first. The property
            // initialisers have therefore already run and set it, even though this getter does not
            // call GetStaticData.
            get { return staticData; }
        }

        /// <summary>
        /// Gets the static data store.
        /// </summary>
        /// <returns>The static data store.</returns>
        private static StaticData GetStaticData()
        {
            // The first property initialiser finds the field null and creates the instance. Every
            // later one reuses it, so all properties register in the same StaticData.
            if (staticData == null)
            {
                // Links this store type to ButtonAdvVisualStyle, the type whose accessors read
                // these properties.
                staticData = new StaticData(typeof(ButtonAdvStyleInfoStore), typeof(ButtonAdvVisualStyle), false);
            }

            // The same object is returned to every caller, both during registration and
            // afterwards.
            return staticData;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ButtonAdvStyleInfoStore() : base()
        {
        }

        /// <summary>
        /// Constructor, initialize the object by serialization.
        /// </summary>
        /// <param name="info">The SerializationInfo needed to serialize the object.</param>
        /// <param name="context">The StreamingContext needed to serialize the object.</param>
        protected ButtonAdvStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }



        //# Font
        /// <summary>
        /// The font property.
        /// </summary>
        public static readonly StyleInfoProperty FontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font), "Font");

      

        //# Border
        /// <summary>
        /// Corner radius
        /// </summary>
        public static readonly StyleInfoProperty CornerRadiusProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "CornerRadius");
        /// <summary>
        /// The border thickness property.
        /// </summary>
        public static readonly StyleInfoProperty BorderThicknessProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "BorderThickness");
        /// <summary>
        /// The border color property.
        /// </summary>
        public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");
        /// <summary>
        /// The pressed border color property.
        /// </summary>
        public static readonly StyleInfoProperty PressedBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "PressedBorderColor");
        /// <summary>
        /// The focused border color property.
        /// </summary>
        public static readonly StyleInfoProperty FocusedBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "FocusedBorderColor");
        /// <summary>
        /// The hover border color property.
        /// </summary>
        public static readonly StyleInfoProperty HoverBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverBorderColor");
        /// <summary>
        /// The disable border color property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledBorderColor");

        //# Back
        /// <summary>
        /// The back color property.
        /// </summary>
        public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ButtonAdvBackColor");
        /// <summary>
        /// The pressed back color property.
        /// </summary>
        public static readonly StyleInfoProperty PressedBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "PressedBackColor");
        /// <summary>
        /// The focused back color property.
        /// </summary>
        public static readonly StyleInfoProperty FocusedBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "FocusedBackColor");
        /// <summary>
        /// The hover back color property.
        /// </summary>
        public static readonly StyleInfoProperty HoverBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverBackColor");
        /// <summary>
        /// The disabled back color property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledBackColor");
        /// <summary>
        /// The forecolor property.
        /// </summary>
        public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");
        /// <summary>
        /// The hover forecolor property.
        /// </summary>
        public static readonly StyleInfoProperty HoverForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverForeColor");
        /// <summary>
        /// The pressed forecolor property.
        /// </summary>
        public static readonly StyleInfoProperty PressedForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "PressedForeColor");
        /// <summary>
        /// The disabled forecolor property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledForeColor");
    }
}
