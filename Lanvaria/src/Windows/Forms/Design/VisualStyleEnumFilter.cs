/*
 * An enum converter that removes chosen VisualStyle values from the standard values it offers.
 * GetStandardValues takes the base converter's full list and copies over, in order, only the
 * values not in the skip array.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Lanvaria.Windows.Forms.Design
{
    /// <summary>
    /// Summary description for VisualStyleEnumFilter.
    /// </summary>
    public class VisualStyleEnumFilter : EnumConverter
    {
        #region Protected fields
        /// <summary>
        /// The protected constructor leaves this null, so a subclass must assign it before
        /// GetStandardValues runs.
        /// </summary>
        protected VisualStyle[] m_avsValuesToSkip = null;
        #endregion


        #region Constructors
        protected VisualStyleEnumFilter(Type type)
            : base(type)
        {
        }

        public VisualStyleEnumFilter(Type type, VisualStyle[] valuesToSkip)
            : base(type)
        {
            m_avsValuesToSkip = valuesToSkip;
        }
        #endregion
        #region EnumConverter methods (Overrides)
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            TypeConverter.StandardValuesCollection svc = base.GetStandardValues(context);

            // The size assumes every skip entry is a distinct member of the enum. For example,
            // five enum values with one skipped give four slots.
            VisualStyle[] avs = new VisualStyle[svc.Count - m_avsValuesToSkip.Length];

            for (int i = 0, j = 0; i < svc.Count; i++)
            {
                // The cast requires the converter's enum type to be VisualStyle.
                VisualStyle vs = (VisualStyle)svc[i];
                if (Array.IndexOf(m_avsValuesToSkip, vs) < 0)
                {
                    avs.SetValue(vs, j++);
                }
            }
            return new TypeConverter.StandardValuesCollection(avs);
        }
        #endregion
    }
}
