using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Shows the banner text in the text part of an editable combo box, left of its drop-down button.
    /// </summary>
    public class ExtendableComboBoxTextBox : ExtendableTextBox
    {
        public ExtendableComboBoxTextBox(ComboBox comboBox)
            : base(comboBox)
        {
        }

        protected override Rectangle TextArea
        {
            get
            {
                Rectangle r = base.TextArea;
                r.Width -= SystemInformation.VerticalScrollBarWidth;
                return r;
            }
        }
    }
}
