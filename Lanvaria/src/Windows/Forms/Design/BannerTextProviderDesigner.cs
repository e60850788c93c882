/*
 * Keeps at most one BannerTextProvider on a design surface. Initialize subscribes to the change
 * service's ComponentAdded event. When another BannerTextProvider is added, the handler warns the
 * user, destroys the new instance asynchronously and reselects the existing one. Dispose
 * unsubscribes, which relies on Initialize having stored the service.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

using Lanvaria.Windows.Forms.ComponentBannerTextProviders;

namespace Lanvaria.Windows.Forms.Design
{
    /// <summary>
    /// Summary description for BannerTextProviderDesigner.
    /// </summary>
    internal class BannerTextProviderDesigner : System.ComponentModel.Design.ComponentDesigner
    {
        private IComponentChangeService m_changeSvc;

        #region Interface
        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);
            m_changeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
            // If the host offers no IComponentChangeService, this line throws
            // NullReferenceException.
            m_changeSvc.ComponentAdded += new System.ComponentModel.Design.ComponentEventHandler(ComponentAdded);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (!disposing)
                return;

            // A new delegate instance built from the same target and method compares equal, so it
            // removes the subscription made in Initialize.
            m_changeSvc.ComponentAdded -= new ComponentEventHandler(ComponentAdded);
            m_changeSvc = null;
        }
        #endregion


        #region Event handlers
        void ComponentAdded(object sender, ComponentEventArgs e)
        {
            IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
            IComponent c = e.Component;

            // Added components that are not providers are ignored. So is this designer's own
            // component, which keeps the first provider from removing itself.
            if (host == null || !(c is BannerTextProvider) || c == Component)
                return;

            MessageBox.Show("Multiple instances of BannerTextProvider are not allowed.\nThe new instance will be removed.", "Multiple BannerTextProvider instances warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            (new DestroyComponentAsyncHandler(host.DestroyComponent)).BeginInvoke(c, null, null);

            ISelectionService selSvc = (ISelectionService)GetService(typeof(ISelectionService));
            // The existing provider is selected in place of the one being removed.
            selSvc.SetSelectedComponents(new object[] { Component });
        }
        #endregion

        /// <summary>
        /// Its signature matches IDesignerHost.DestroyComponent, so that method can be bound and
        /// invoked asynchronously.
        /// </summary>
        private delegate void DestroyComponentAsyncHandler(IComponent component);
    }
}
