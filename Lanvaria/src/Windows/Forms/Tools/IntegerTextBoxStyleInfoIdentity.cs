using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Represents the style info identity of the integer text box.
    /// </summary>
    public class IntegerTextBoxStyleInfoIdentity : TextBoxExtStyleInfoIdentity
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="control">The control the identity applies to; may be null.</param>
        public IntegerTextBoxStyleInfoIdentity(Control control)
            : base(control)
        {
        }
    }
}
