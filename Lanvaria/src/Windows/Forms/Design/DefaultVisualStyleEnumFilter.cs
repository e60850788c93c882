/*
 * A VisualStyle enum filter whose skip list always begins with Office2007Outlook and can be
 * extended with extra values.
 */
using System;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Design
{
    /// <summary>
    /// Summary description for DefaultVisualStyleEnumFilter.
    /// </summary>
    public class DefaultVisualStyleEnumFilter : VisualStyleEnumFilter
    {
        #region Static fields
        private static readonly VisualStyle[] r_avsValuesToSkip = new VisualStyle[]{
        VisualStyle.Office2007Outlook};
        #endregion


        #region Constructors
        public DefaultVisualStyleEnumFilter(Type type)
            : base(type, (VisualStyle[])r_avsValuesToSkip.Clone())
        {
        }

        public DefaultVisualStyleEnumFilter(Type type, VisualStyle[] valuesToSkip)
            : this(type)
        {
            // An empty array keeps the default list. A null array throws NullReferenceException.
            if (valuesToSkip.Length == 0) return;

            // With the one default and two extras, the new array holds three entries, default
            // first. Extras must be distinct from it and from each other.
            VisualStyle[] avsAll = new VisualStyle[m_avsValuesToSkip.Length + valuesToSkip.Length];

            m_avsValuesToSkip.CopyTo(avsAll, 0);
            valuesToSkip.CopyTo(avsAll, m_avsValuesToSkip.Length);

            m_avsValuesToSkip = avsAll;
        }
        #endregion
    }
}
