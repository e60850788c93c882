/*
 * Identity that ColorUIControlVisualStyle.CreateSubObjectIdentity makes for nested style values,
 * handing owner and property to its base.
 */
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    public class ColorUIControlInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
    {
        public ColorUIControlInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip)
            : base(owner, sip)
        {

        }
    }
}
