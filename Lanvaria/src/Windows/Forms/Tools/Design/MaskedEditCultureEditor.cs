/*
 * Provides a design-time drop-down editor for choosing the culture of a MaskedEditBox. EditValue
 * fills a borderless ListBox with three special entries followed by every specific culture. It
 * preselects the row that matches the control's SpecialCultureValue and shows the list through the
 * editor service. ValueChanged is wired to the list's selection. It notifies the component change
 * service, closes the drop-down, then writes SpecialCultureValue and Culture directly onto the
 * control. The fields carry the editor service, list, target control and provider from EditValue
 * into ValueChanged, so EditValue must run first.
 */
namespace Lanvaria.Windows.Forms.Tools.Design
{
    using System;
    using System.Windows.Forms;
    using System.Globalization;
    using System.ComponentModel;
    using System.ComponentModel.Design;

    using System.Windows.Forms.Design;

    public class MaskedEditCultureEditor:System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// Set in EditValue; ValueChanged uses it to close the drop-down.
        /// </summary>
        IWindowsFormsEditorService edSvc = null;
        private ListBox lb = null;
        private MaskedEditBox maskedEditBox = null;
        /// <summary>
        /// Kept so ValueChanged can later fetch IComponentChangeService from the same provider.
        /// </summary>
        private IServiceProvider serviceProvider= null;
        
        /// <summary>
        /// Acts only when there is a context with an instance and a provider. It returns value
        /// unchanged on every path, because the chosen culture is written straight to the control
        /// by ValueChanged instead of being returned.
        /// </summary>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null && provider != null)
            {
                this.edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
                this.serviceProvider = provider;
                if (this.edSvc != null)
                {
                    this.lb = new System.Windows.Forms.ListBox();
                    this.lb.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    this.lb.SelectedIndexChanged += new EventHandler(this.ValueChanged);
                    // context.Instance must be a MaskedEditBox; any other instance makes this cast
                    // throw InvalidCastException.
                    this.maskedEditBox = (MaskedEditBox)context.Instance;

                    // The three special rows sit at indices 0 to 2, which the SetSelected calls
                    // below rely on. Their text must match the case labels in ValueChanged
                    // exactly.
                    this.lb.Items.Add("(Default)");
                    this.lb.Items.Add("(UICulture)");
                    this.lb.Items.Add("(InstalledUICulture)");
                    foreach (CultureInfo c in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
                    {
                        // Two spaces separate the name from the English name, as in "fr-FR  French
                        // (France)"; ValueChanged cuts at the first space to recover the name.
                        this.lb.Items.Add((c.Name + "  " + c.EnglishName));
                    }

                    // The handler is already attached, so preselecting a row also raises
                    // ValueChanged. If SpecialCultureValue is None, no row is preselected.
                    if (maskedEditBox.SpecialCultureValue == SpecialCultureValues.CurrentCulture)
                    {
                        this.lb.SetSelected(0, true);
                    }
                    if (maskedEditBox.SpecialCultureValue == SpecialCultureValues.UICulture)
                    {
                        this.lb.SetSelected(1, true);
                    }
                    if (maskedEditBox.SpecialCultureValue == SpecialCultureValues.InstalledCulture)
                    {
                        this.lb.SetSelected(2, true);
                    }

                    this.edSvc.DropDownControl(this.lb);
                }
            }
            return value;
        }

        /// <summary>
        /// The drop-down style is offered only when the editor is bound to an instance; otherwise
        /// the base style applies.
        /// </summary>
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }
            else
            {
                return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
            }
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            if (serviceProvider != null)
            {
                IComponentChangeService srv;
                srv = serviceProvider.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                if (srv != null)
                {
                    // The changing/changed pair with a null member marks the whole component as
                    // changed. It is raised before Culture is assigned.
                    srv.OnComponentChanging(this.maskedEditBox, null);
                    srv.OnComponentChanged(this.maskedEditBox, null, null, null);
                }
            }
            if (edSvc != null)
            {
                edSvc.CloseDropDown();

                // Reads the list that raised the event rather than the field.
                ListBox lb = (ListBox)sender;
                string s = lb.GetItemText(lb.SelectedItem);
                switch (s)
                {
                    case "(Default)":
                        maskedEditBox.SpecialCultureValue = SpecialCultureValues.CurrentCulture;
                        // The culture is rebuilt from the LCID with the control's UseUserOverride,
                        // so its user-override setting carries into the new culture.
                        maskedEditBox.Culture = new CultureInfo(System.Globalization.CultureInfo.CurrentCulture.LCID, maskedEditBox.UseUserOverride);
                        break;
                    case "(UICulture)":
                        maskedEditBox.SpecialCultureValue = SpecialCultureValues.UICulture;
                        maskedEditBox.Culture = new CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.LCID, maskedEditBox.UseUserOverride);
                        break;
                    case "(InstalledUICulture)":
                        maskedEditBox.SpecialCultureValue = SpecialCultureValues.InstalledCulture;
                        maskedEditBox.Culture = new CultureInfo(System.Globalization.CultureInfo.InstalledUICulture.LCID, maskedEditBox.UseUserOverride);
                        break;
                    default:
                        // Example: "fr-FR  French (France)" gives iSep 5, and Substring(0,5)
                        // yields "fr-FR".
                        Int32 iSep = s.IndexOf(' ');
                        string cultureName = s.Substring(0,iSep);
                        maskedEditBox.SpecialCultureValue = SpecialCultureValues.None;
                        maskedEditBox.Culture = new CultureInfo(cultureName, maskedEditBox.UseUserOverride);

                        break;
                }
            }
        }

    }
}
