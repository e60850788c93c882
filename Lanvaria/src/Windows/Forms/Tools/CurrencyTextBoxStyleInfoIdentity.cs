using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Represents the style info identity of the currency text box.
    /// </summary>
    public class CurrencyTextBoxStyleInfoIdentity : TextBoxExtStyleInfoIdentity
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="control">The control the identity applies to; may be null.</param>
        public CurrencyTextBoxStyleInfoIdentity(Control control)
            : base(control)
        {
        }
    }
}
