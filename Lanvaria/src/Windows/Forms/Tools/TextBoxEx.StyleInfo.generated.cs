/*
 * Declares a serializable store of thirteen text box style properties: eleven colors, one font and
 * one integer corner radius. Each property descriptor is created through one shared StaticData
 * object that pairs the store with TextBoxExtVisualStyle and is built on first use. The second
 * class only forwards an owner style and a property to its cached base identity.
 */
using System;
using System.Drawing;

namespace Lanvaria.Windows.Forms.Tools {
    [System.SerializableAttribute()]
    public class TextBoxExtStyleInfoStore : Lanvaria.Styles.VisualStyleInfoStore {
        
        /// <summary>
        /// Declared before the property fields on purpose: static initializers run in textual
        /// order, so this null assignment happens before GetStaticData fills the field, and moving
        /// it below them would wipe the created StaticData.
        /// </summary>
        private static Lanvaria.Styles.StaticData staticData = null;
        
        /// <summary>
        ///  Constructors
        /// </summary>
        public TextBoxExtStyleInfoStore() {
        }

        /// <summary>
        /// Deserialization constructor; it passes the stored values to the base class, which the
        /// Serializable attribute relies on.
        /// </summary>
        protected TextBoxExtStyleInfoStore(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }
        
        /// <summary>
        ///  Implements StaticDataStore
        /// </summary>
        protected override Lanvaria.Styles.StaticData StaticDataStore {
            // Returns the field directly; it is already set once type initialization has run the
            // property initializers below.
            get {
                return staticData;
            }
        }
        
        private static Lanvaria.Styles.StaticData GetStaticData() {
            // Only the first caller creates the instance, so all thirteen descriptors register
            // with the same StaticData.
            if ((staticData == null)) {
                staticData = new Lanvaria.Styles.StaticData(typeof(TextBoxExtStyleInfoStore), typeof(TextBoxExtVisualStyle), false);
            }

            return staticData;
        }
        
        /// <summary>
        /// Property Descriptors
        /// </summary>
        public static readonly Lanvaria.Styles.StyleInfoProperty NegativeForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "NegativeForeColor");
        
        /// <summary>
        /// Each descriptor pairs a value type with a name, for example Color with "ZeroForeColor";
        /// the name must be unique within this store.
        /// </summary>
        public static readonly Lanvaria.Styles.StyleInfoProperty ZeroForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ZeroForeColor");
        
        public static readonly Lanvaria.Styles.StyleInfoProperty ReadOnlyBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ReadOnlyBackColor");
        
        public static readonly Lanvaria.Styles.StyleInfoProperty FontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font), "Font");
        
        /// <summary>
        /// The only integer-typed property; the rest hold Color values, apart from FontProperty.
        /// </summary>
        public static readonly Lanvaria.Styles.StyleInfoProperty CornerRadiusProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "CornerRadius");
        
        public static readonly Lanvaria.Styles.StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");
        
        public static readonly Lanvaria.Styles.StyleInfoProperty DisabledBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledBackColor");
        
        public static readonly Lanvaria.Styles.StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");
        
        public static readonly Lanvaria.Styles.StyleInfoProperty DisabledForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledForeColor");
        
        public static readonly Lanvaria.Styles.StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");
        
        public static readonly Lanvaria.Styles.StyleInfoProperty FocusedBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "FocusedBorderColor");
        
        public static readonly Lanvaria.Styles.StyleInfoProperty DisabledBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledBorderColor");
        
        public static readonly Lanvaria.Styles.StyleInfoProperty HoverBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverBorderColor");
    }
    
    /// <summary>
    /// Adds no members; it identifies a nested style object by its owner and the property holding
    /// it.
    /// </summary>
    public class TextBoxExtInfoSubObjectIdentity : Lanvaria.Styles.CachedStyleInfoSubObjectIdentity {
        
        /// <summary>
        ///  Constructors
        /// </summary>
        public TextBoxExtInfoSubObjectIdentity(Lanvaria.Styles.StyleInfoBase owner, Lanvaria.Styles.StyleInfoProperty sip) : 
                base(owner, sip) {
        }
    }
}
