/*
 * Keeps frmConfigDialog usable as an obsolete subclass of ConfigurationDialog that adds no members
 * of its own.
 */
using Lanvaria.Windows.Forms.Edit.Dialogs;
using Lanvaria.Windows.Forms.Edit.Implementation.Config;

namespace Lanvaria.Windows.Forms.Edit.Dialogs {
    [System.Obsolete("This class has been renamed. Please use ConfigurationDialog instead.")]
    public class frmConfigDialog : ConfigurationDialog {
        /// <summary>
        /// Passes both arguments unchanged to the base constructor and does nothing else.
        /// </summary>
        public frmConfigDialog(Config configurator, Interfaces.IConfigLanguage activeLang) : base(configurator, activeLang) {
        }
    }
}
