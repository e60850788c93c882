using System;
using System.Runtime.Serialization;
using System.Drawing;

using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Class that supplies visual style information for ProgressBarAdv control.
    /// </summary>
    [Serializable]
    public class ProgressBarAdvStyleInfoStore : VisualStyleInfoStore
    {
        #region ProgressBarAdvVisualStyle - Constructors
        /// <summary>
        /// Initializes a new instance of the ProgressBarAdvStyleInfoStore class.  This is the default constructor.
        /// </summary>
        public ProgressBarAdvStyleInfoStore()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ProgressBarAdvStyleInfoStore class from a serialization.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected ProgressBarAdvStyleInfoStore(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion	//ProgressBarAdvStyleInfoStore - Constructors

        #region StaticDataStore

        /// <summary>
        /// Gets the storage mechanism for the StyleInfoProperty enumeration and the data types they represent.
        /// </summary>
        protected override StaticData StaticDataStore
        {
            // Every instance of this store shares the one static table, filled in while the
            // class's static fields initialize.
            get { return ProgressBarAdvStyleInfoStore.sd; }
        }
        #endregion	//StaticDataStore

        #region StaticData

        //Static storage of StyleInfoProperty and their default values.
        private static StaticData sd;

        //Initiates the storage of the data types of the StyleInfoProperty values that will be stored,
        //and initiates the storage of its default values.
        private static StaticData GetStaticData()
        {
            // Each property field below calls this in its initializer. The lazy check makes sd
            // exist before the first CreateStyleInfoProperty call, whatever the declaration order.
            if (sd == null)
            {
                // The table is keyed to this store type and to ProgressBarAdvVisualStyle. The type
                // given for each property must match the cast in that class's getter: int for
                // BorderThickness and FillPadding, Font for Font, Color for the rest. Each name
                // string matches the property name there and in its ShouldSerialize method.
                sd = new StaticData(typeof(ProgressBarAdvStyleInfoStore), typeof(ProgressBarAdvVisualStyle), false);
            }
            // Later calls return the same table, so all eleven properties are registered on one
            // instance.
            return sd;
        }
        #endregion

        #region Store Id's

        /// <summary>
        /// Identifies the BorderThickness Style Property.
        /// </summary>
        public static readonly StyleInfoProperty BorderThicknessProperty = ProgressBarAdvStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(int), "BorderThickness");

        /// <summary>
        /// Identifies the FillPadding Style Property.
        /// </summary>
        public static readonly StyleInfoProperty FillPaddingProperty = ProgressBarAdvStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(int), "FillPadding");

        /// <summary>
        /// Identifies the BackColor Style Property.
        /// </summary>
        public static readonly StyleInfoProperty BackColorProperty = ProgressBarAdvStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");

        /// <summary>
        /// Identifies the BorderColor Style Property.
        /// </summary>
        public static readonly StyleInfoProperty BorderColorProperty = ProgressBarAdvStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");

        /// <summary>
        /// Identifies the Font Style Property.
        /// </summary>
        public static readonly StyleInfoProperty FontProperty = ProgressBarAdvStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Font), "Font");

        /// <summary>
        /// Identifies the ForeColor Style Property.
        /// </summary>
        public static readonly StyleInfoProperty ForeColorProperty = ProgressBarAdvStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");

        /// <summary>
        /// Identifies the FillColor Style Property.
        /// </summary>
        public static readonly StyleInfoProperty FillColorProperty = ProgressBarAdvStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "FillColor");

        /// <summary>
        /// Identifies the DisabledBackColor Style Property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledBackColorProperty = ProgressBarAdvStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledBackColor");

        /// <summary>
        /// Identifies the DisabledBorderColor Style Property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledBorderColorProperty = ProgressBarAdvStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledBorderColor");

        /// <summary>
        /// Identifies the DisabledForeColor Style Property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledForeColorProperty = ProgressBarAdvStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledForeColor");

        /// <summary>
        /// Identifies the DisabledFillColor Style Property.
        /// </summary>
        public static readonly StyleInfoProperty DisabledFillColorProperty = ProgressBarAdvStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "DisabledFillColor");

        #endregion //Store Id's
    }
}
