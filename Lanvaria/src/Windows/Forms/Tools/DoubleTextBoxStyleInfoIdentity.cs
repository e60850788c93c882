using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Represents the style info identity of the double text box.
    /// </summary>
    public class DoubleTextBoxStyleInfoIdentity : TextBoxExtStyleInfoIdentity
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="control">The control the identity applies to; may be null.</param>
        public DoubleTextBoxStyleInfoIdentity(Control control)
            : base(control)
        {
        }
    }
}
