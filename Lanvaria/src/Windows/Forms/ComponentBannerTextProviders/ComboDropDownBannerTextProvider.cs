/*
 * Enables banner text on ComboDropDown controls whose style is not DropDownList. Unlike the
 * ComboBox provider, it wraps the control's inner TextBox property in a plain ExtendableTextBox
 * rather than wrapping the control itself.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Lanvaria.Windows.Forms.Tools;

namespace Lanvaria.Windows.Forms.ComponentBannerTextProviders
{
	/// <summary>
	/// Summary description for ComboDropDownBannerTextProvider.
	/// </summary>
	public class ComboDropDownBannerTextProvider : ComponentBannerTextProviderBase
	{
		public ComboDropDownBannerTextProvider()
			: base()
		{
			m_type = typeof(Lanvaria.Windows.Forms.Tools.ComboDropDown);
		}

		public override bool CanExtend(Component extendee)
		{
			bool bCan = false;
			if(extendee is ComboDropDown && base.CanExtend(extendee))
			{
				bCan = ((ComboDropDown)extendee).DropDownStyle != ComboBoxStyle.DropDownList;
			}
			return bCan;
		}

		public override IExtendableTexBox GetExtendableTexBox(Component extendee, BannerTextProvider provider)
		{
			// Any component that is not a ComboDropDown gets null.
			IExtendableTexBox etb = null;
			if(extendee is ComboDropDown)
			{
				etb = new ExtendableTextBox(((ComboDropDown)extendee).TextBox);
			}
			return etb;
		}
	}
}
