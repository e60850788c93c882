/*
 * Identity type for nested style objects of GroupViewVisualStyle; its CreateSubObjectIdentity
 * builds one from the owner and the property key.
 */
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    public class GroupViewInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
    {
        public GroupViewInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip)
            : base(owner, sip)
        {}
    }
}
