/*
 * Cached sub-object identity for FormVisualStyle properties, passing owner and property straight
 * to its base.
 */
using Lanvaria.Styles;

namespace Lanvaria.WinForms.Controls.Styles
{
    public class FormVisualStyleInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
    {
        public FormVisualStyleInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip)
          : base(owner, sip)
        {
        }
    }
}
