/*
 * Passes the owner and property straight to CachedStyleInfoSubObjectIdentity;
 * StackedViewGroupBarStyleInfo.CreateSubObjectIdentity creates instances of it.
 */
using Lanvaria.Styles;
namespace Lanvaria.Windows.Forms
{
	public class GroupBarInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
	{
		public GroupBarInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip) : base(owner, sip)
		{
		}
	}
}
