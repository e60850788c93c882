/*
 * Each component that has banner text owns one IExtendableTexBox, kept in m_textBoxes. CanExtend
 * and SetBannerText both go through GetProvider, which asks the providers in array order and takes
 * the first one that accepts the component. Setting non-empty text creates or updates the wrapper.
 * Setting empty text removes and disposes it. Disposing this component disposes every wrapper
 * still held. GetBannerText only reads the map, so a component that was never given text reports
 * "".
 */
using System.Collections.Generic;
using System.ComponentModel;
using Lanvaria.Windows.Forms.ComponentBannerTextProviders;
using Lanvaria.Windows.Forms.Design;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Gives text boxes and editable combo boxes a BannerText property: a grey hint shown while the
    /// control is empty and not focused. Which controls qualify, and how the hint is attached, is
    /// left to the component banner-text providers.
    /// </summary>
    [ProvideProperty("BannerText", typeof(Component))]
    [Designer(typeof(BannerTextProviderDesigner))]
    public class BannerTextProvider : Component, IExtenderProvider
    {
        /// <summary>
        /// The order matters: GetProvider returns the first provider that accepts the component, so
        /// the text box provider is asked before the combo box provider.
        /// </summary>
        private readonly ComponentBannerTextProviderBase[] m_providers = new ComponentBannerTextProviderBase[]
        {
            new TextBoxBannerTextProvider(),
            new ComboBoxBannerTextProvider()
        };

        /// <summary>
        /// An entry exists only while its component's banner text is non-empty, and this class
        /// disposes the wrapper when it removes the entry.
        /// </summary>
        private readonly Dictionary<Component, IExtendableTexBox> m_textBoxes = new Dictionary<Component, IExtendableTexBox>();

        public BannerTextProvider()
        {
        }

        public BannerTextProvider(IContainer container)
        {
            // Adding to the container makes it dispose this provider along with its other
            // components, and that releases the wrappers. A null container throws here.
            container.Add(this);
        }

        public bool CanExtend(object extendee)
        {
            return GetProvider(extendee as Component) != null;
        }

        [DefaultValue("")]
        [Description("Hint text shown while the control is empty and not focused.")]
        public string GetBannerText(Component extendee)
        {
            IExtendableTexBox etb;
            // A component with no entry answers "", which matches DefaultValue, so the designer
            // serializes nothing for it.
            return m_textBoxes.TryGetValue(extendee, out etb) ? etb.BannerText : "";
        }

        public void SetBannerText(Component extendee, string text)
        {
            IExtendableTexBox etb;
            // If a wrapper already exists, empty text drops and disposes it, and any other text
            // updates it in place; no second wrapper is ever made.
            if (m_textBoxes.TryGetValue(extendee, out etb))
            {
                if (string.IsNullOrEmpty(text))
                {
                    m_textBoxes.Remove(extendee);
                    etb.Dispose();
                }
                else
                {
                    etb.BannerText = text;
                }
                return;
            }
            // With no wrapper, empty text has nothing to undo, so none is created.
            if (string.IsNullOrEmpty(text))
                return;
            ComponentBannerTextProviderBase provider = GetProvider(extendee);
            // The provider may decline by returning null; the text is then not stored, and
            // GetBannerText keeps answering "".
            etb = provider == null ? null : provider.GetExtendableTexBox(extendee, this);
            if (etb == null)
                return;
            etb.BannerText = text;
            m_textBoxes.Add(extendee, etb);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (IExtendableTexBox etb in m_textBoxes.Values)
                    etb.Dispose();
                // The wrappers are disposed before the map is cleared, so none is lost undisposed.
                m_textBoxes.Clear();
            }
            base.Dispose(disposing);
        }

        private ComponentBannerTextProviderBase GetProvider(Component extendee)
        {
            foreach (ComponentBannerTextProviderBase provider in m_providers)
            {
                if (provider.CanExtend(extendee))
                    return provider;
            }
            return null;
        }
    }
}
