using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Represents the style info identity of the gradient panel.
    /// </summary>
    public class GradientPanelExtStyleInfoIdentity : GradientPanelStyleInfoIdentity
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="control">The control the identity applies to; may be null.</param>
        public GradientPanelExtStyleInfoIdentity(Control control)
            : base(control)
        {
        }
    }
}
