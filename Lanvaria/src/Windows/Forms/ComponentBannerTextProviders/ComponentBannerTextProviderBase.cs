using System;
using System.ComponentModel;

namespace Lanvaria.Windows.Forms.ComponentBannerTextProviders
{
    /// <summary>
    /// Lets BannerTextProvider show banner text on one kind of component: says whether a component
    /// is of that kind and wraps it as an IExtendableTexBox.
    /// </summary>
    public abstract class ComponentBannerTextProviderBase
    {
        /// <summary>
        /// The component type this provider serves; set by each provider's constructor.
        /// </summary>
        protected Type m_type;

        public virtual bool CanExtend(Component extendee)
        {
            return extendee != null && m_type != null && m_type.IsInstanceOfType(extendee);
        }

        public abstract IExtendableTexBox GetExtendableTexBox(Component extendee, BannerTextProvider provider);
    }
}
