/*
 * Declares the typed property keys that an editable list's visual style reads and writes, plus an
 * identity class for nested style values. The store holds one shared StaticData, created lazily by
 * the first static field initializer that calls GetStaticData. Each StyleInfoProperty field then
 * registers itself there under its value type and name. EditableListVisualStyle uses these fields
 * as keys for GetValue, SetValue and HasValue.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms.Tools
{
    [Serializable]
    public class EditableListStyleInfoStore : VisualStyleInfoStore
    {
        /// <summary>
        /// Shared by every instance through StaticDataStore. It has no initializer, so it starts
        /// null and is not reset after GetStaticData fills it during static field initialization.
        /// </summary>
        private static StaticData sd;

        public EditableListStyleInfoStore()
        {

        }

        /// <summary>
        /// Deserialization constructor for the Serializable pattern; it passes everything to the
        /// base. Static fields such as sd are not serialized, so the registry comes from the type's
        /// static initialization.
        /// </summary>
        protected EditableListStyleInfoStore(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        protected override StaticData StaticDataStore
        {
            get { return sd; }
        }

        /// <summary>
        /// Creates the registry on the first call and returns the same one afterwards. The property
        /// fields below run in textual order, so the first of them triggers creation.
        /// </summary>
        private static StaticData GetStaticData()
        {
            if (sd == null)
            {
                sd = new StaticData(typeof(EditableListStyleInfoStore), typeof(EditableListVisualStyle), false);
            }

            return sd;
        }

        public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");

        public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");

        public static readonly StyleInfoProperty ButtonBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ButtonBackColor");

        public static readonly StyleInfoProperty NormalButtonForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "NormalButtonForeColor");

        /// <summary>
        /// List item style.
        /// </summary>
        public static readonly StyleInfoProperty ListItemStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(ListItemStyleInfo), "ListItemStyle");

        public static readonly StyleInfoProperty DisabledBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledBackColor");

        public static readonly StyleInfoProperty ButtonBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ButtonBorderColor");

        public static readonly StyleInfoProperty ButtonBorderThicknessProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "ButtonBorderThickness");

        public static readonly StyleInfoProperty PressedButtonBorderThicknessProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "PressedButtonBorderThickness");

        public static readonly StyleInfoProperty SelectedButtonForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SelectedButtonForeColor");

        public static readonly StyleInfoProperty HoverButtonForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverButtonForeColor");
    }

    /// <summary>
    /// Identity returned by EditableListVisualStyle.CreateSubObjectIdentity, pairing an owning
    /// style with a property key. It adds nothing to its base.
    /// </summary>
    public class EditableListStyleInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
    {
        public EditableListStyleInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip)
            : base(owner, sip)
        {

        }
    }
}
