/*
 * Lets banner text attach to standard combo boxes that accept typed text. The constructor records
 * ComboBox as the handled type, CanExtend adds a style check on top of the base check, and
 * GetExtendableTexBox wraps the whole combo box in an ExtendableComboBoxTextBox.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Lanvaria.Windows.Forms.Tools;

namespace Lanvaria.Windows.Forms.ComponentBannerTextProviders
{
	/// <summary>
	/// Summary description for ComboBoxBannerTextProvider.
	/// </summary>
	public class ComboBoxBannerTextProvider : ComponentBannerTextProviderBase
	{
        public ComboBoxBannerTextProvider()
        {
            m_type = typeof(System.Windows.Forms.ComboBox);
        }

        public override bool CanExtend(Component extendee)
		{
			bool bCan = false;
			// The style is checked only when the base check also passes. DropDownList combo boxes
			// have no editable text area, so they are refused.
			if(extendee is System.Windows.Forms.ComboBox && base.CanExtend(extendee))
			{
				bCan = ((System.Windows.Forms.ComboBox)extendee).DropDownStyle != ComboBoxStyle.DropDownList;
			}
			return bCan;
		}

		public override IExtendableTexBox GetExtendableTexBox(Component extendee, BannerTextProvider provider)
		{
			// Any component that is not a ComboBox gets null.
			IExtendableTexBox etb = null;
            if (extendee is System.Windows.Forms.ComboBox)
			{
                etb = new ExtendableComboBoxTextBox((System.Windows.Forms.ComboBox)extendee);
			}
			return etb;
		}
	}
}
