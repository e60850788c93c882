/*
 * Checks smaller Lanvaria pieces: which controls BannerTextProvider extends, a color chosen in the
 * editor's configuration dialog reaching the editor's text format, and round trips through type
 * converters and a binary serialization surrogate. The modal dialog is answered by a ModalDriver
 * step, which waits until the form it accepts is open.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Lanvaria.Windows.Forms;
using Lanvaria.Windows.Forms.Edit;
using Lanvaria.Windows.Forms.Edit.Dialogs;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Tools;
using PlcHost;
using Xunit;

namespace PLC.Tests
{
    public class LanvariaRestTests
    {
        [Theory]
        [InlineData("TextBox", true)]
        [InlineData("RichTextBox", false)]
        [InlineData("DropDown", true)]
        [InlineData("DropDownList", false)]
        public void BannerText_OnlyEditableTextBoxesAndCombos(string kind, bool extended)
        {
            // The kind string picks the control. The two ComboBox cases differ only in whether
            // their text is editable.
            Control control = kind == "TextBox" ? new TextBox()
                : kind == "RichTextBox" ? new RichTextBox()
                : (Control)new ComboBox { DropDownStyle = kind == "DropDown" ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList };
            using (var provider = new BannerTextProvider())
            {
                // Only the plain TextBox and the editable DropDown combo are expected to be
                // extendable. RichTextBox and DropDownList are not.
                Assert.Equal(extended, provider.CanExtend(control));
                provider.SetBannerText(control, "hint");
                // For a control the provider cannot extend, setting the text is expected to leave
                // nothing, so reading it back gives an empty string.
                Assert.Equal(extended ? "hint" : "", provider.GetBannerText(control));
            }
        }

        [Fact]
        public void EditorPage_ConfigurationDialogChangeShowsInTheEditor()
        {
            using (Form view = LanvariaView.CreateForm())
            {
                view.Show();
                EditControl editor = (EditControl)view.Controls.Find("editor", true)[0];
                // The step returns false for any form that is not a ConfigurationDialog. It
                // therefore stays queued until the dialog opens, then sets red and accepts the
                // dialog in one tick.
                using (new ModalDriver(form =>
                {
                    if (!(form is ConfigurationDialog dialog))
                        return false;
                    dialog.SetForeColor(Color.Red);
                    dialog.AcceptButton.PerformClick();
                    return true;
                }))
                {
                    ((Button)view.Controls.Find("configure", true)[0]).PerformClick();
                }
                // The accepted color is expected on the Text format of the editor's parser once
                // the modal call has returned.
                Assert.Equal(Color.Red, editor.Parser.Formats[FormatType.Text].ForeColor);
            }
        }

        [Fact]
        public void ConvertersAndSurrogate_RoundTrip()
        {
            var insets = new Insets(1, 2, 3, 4);
            // Converting to an InstanceDescriptor and invoking it rebuilds the value the way
            // designer serialization does. The assertion relies on Insets comparing equal by its
            // four sides.
            var descriptor = (InstanceDescriptor)TypeDescriptor.GetConverter(insets).ConvertTo(insets, typeof(InstanceDescriptor));
            Assert.Equal(insets, descriptor.Invoke());
            // CreateInstance must build the same Insets from a dictionary keyed by the side names.
            Assert.Equal(insets, TypeDescriptor.GetConverter(insets).CreateInstance(
                new Hashtable { { "Left", 1 }, { "Top", 2 }, { "Right", 3 }, { "Bottom", 4 } }));

            var group = new MaskedEditDataGroupInfo("Year", 4, MaskGroupAlignment.Right);
            // The masked-edit group goes through the same descriptor round trip, and its name,
            // size and alignment are compared as one tuple.
            var copy = (MaskedEditDataGroupInfo)((InstanceDescriptor)TypeDescriptor.GetConverter(group).ConvertTo(group, typeof(InstanceDescriptor))).Invoke();
            Assert.Equal(("Year", 4, MaskGroupAlignment.Right), (copy.DataGroupName, copy.DataGroupSize, copy.DataGroupAlignment));

            var selector = new SurrogateSelector();
            // The surrogate is registered for every streaming context, so the formatter writes and
            // reads GridBagConstraints through it.
            selector.AddSurrogate(typeof(GridBagConstraints), new StreamingContext(StreamingContextStates.All), new GridBagConstraintsSerializationSurrogate());
            var formatter = new BinaryFormatter { SurrogateSelector = selector };
            var constraints = new GridBagConstraints { GridPosX = 2, GridPosY = 3, CellSpanX = 2, WeightX = 1, Anchor = AnchorTypes.East, Fill = FillType.Horizontal, Insets = insets, IpadY = 5 };
            var stream = new MemoryStream();
            formatter.Serialize(stream, constraints);
            stream.Position = 0;
            var read = (GridBagConstraints)formatter.Deserialize(stream);
            // Members left unset are expected back at CellSpanY 1 and IsEmpty false, alongside the
            // values that were set.
            Assert.Equal((2, 3, 2, 1, 1, AnchorTypes.East, FillType.Horizontal, insets, 5, false),
                (read.GridPosX, read.GridPosY, read.CellSpanX, read.CellSpanY, read.WeightX, read.Anchor, read.Fill, read.Insets, read.IpadY, read.IsEmpty));
        }
    }
}
