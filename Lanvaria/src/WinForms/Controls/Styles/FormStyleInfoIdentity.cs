/*
 * Binds a form style to an SfForm: each style change first asks the form to refresh through
 * RefreshForm, then runs the base change handling.
 */
using System.Windows.Forms;
using Lanvaria.Styles;
using Lanvaria.Styles.Design;

namespace Lanvaria.WinForms.Controls.Styles
{
    public class FormStyleInfoIdentity : StyleInfoSubObjectIdentity
    {
        SfForm sfForm;

        public FormStyleInfoIdentity(SfForm sfForm):base(null,null)
        {
            this.sfForm = sfForm;
        }

        public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            return null;
        }

        public override void OnStyleChanged(Lanvaria.Styles.StyleInfoBase style, Lanvaria.Styles.StyleInfoProperty sip)
        {
            // A null form is accepted by the constructor; the change then only reaches the base
            // handling.
            if (sfForm != null)
            {
                sfForm.RefreshForm();
            }

            base.OnStyleChanged(style, sip);
        }
    }
}
