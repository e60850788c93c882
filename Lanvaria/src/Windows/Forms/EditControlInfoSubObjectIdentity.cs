/*
 * Identity type for edit control style sub-objects; it adds nothing to its cached base besides the
 * constructor.
 */
namespace Lanvaria.Windows.Forms
{
	public class EditControlInfoSubObjectIdentity : Lanvaria.Styles.CachedStyleInfoSubObjectIdentity
	{
		public EditControlInfoSubObjectIdentity(Lanvaria.Styles.StyleInfoBase owner, Lanvaria.Styles.StyleInfoProperty sip)
			: base(owner, sip)
		{ }
	}
}
