/*
 * Provides banner text for TextBox controls. The recorded type is the wider TextBoxBase, but
 * CanExtend accepts only TextBox instances.
 */
using System.Windows.Forms;
using System.ComponentModel;

using Lanvaria.Windows.Forms;

namespace Lanvaria.Windows.Forms.ComponentBannerTextProviders
{
	/// <summary>
	/// Summary description for TextBoxBannerTextProvider.
	/// </summary>
	public class TextBoxBannerTextProvider : ComponentBannerTextProviderBase
	{
		public TextBoxBannerTextProvider()
			: base()
		{
			m_type = typeof(System.Windows.Forms.TextBoxBase);
		}

		public override bool CanExtend(Component extendee)
		{
			bool bCan = false;
			if(extendee is System.Windows.Forms.TextBox && base.CanExtend(extendee))
			{
				bCan = true;
			}
			return bCan;
		}

		public override IExtendableTexBox GetExtendableTexBox(Component extendee, BannerTextProvider provider)
		{
			return new ExtendableTextBox((System.Windows.Forms.TextBoxBase)extendee);
		}
	}
}
