/*
 * Ties an owning style to one of its properties, passing both to CachedStyleInfoSubObjectIdentity.
 */
using Lanvaria.Styles;


namespace Lanvaria.Windows.Forms
{
	public class MessageBoxAdvInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
	{
		public MessageBoxAdvInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip)
			: base(owner, sip)
		{
		}
	}

}
