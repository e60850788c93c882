/*
 * Shows MessageBoxAdv boxes in each style on a separate STA thread, driven by a ModalDriver timer
 * on that same thread. The tests check the button returned, the details pane toggling, the heights
 * of a resizable box as details open and close, and how Escape is handled. ShowAndDrive only lets
 * each step act on the box with the test caption, keeps a thrown exception, and adds a closing
 * step at the end. The test thread then joins with a time limit and rethrows what was kept.
 * MessageBoxAdv settings are static, so a test that changes them restores them in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Lanvaria.Windows.Forms;
using Xunit;

namespace PLC.Tests
{
    [Collection("UI")]
    public class MessageBoxTests
    {
        /// <summary>
        /// The caption is how a step tells the test's box apart from any other open form.
        /// </summary>
        private const string Caption = "MessageBoxTests";

        /// <summary>
        /// Shows a box through MessageBoxAdv.Show on its own STA thread and runs one step per timer
        /// tick while it is open. A box still open after the last step is closed with No, as is a
        /// box whose step failed.
        /// </summary>
        private static DialogResult ShowAndDrive(MessageBoxAdv.Style style, MessageBoxButtons buttons, string details, params Action<Form>[] steps)
        {
            DialogResult result = DialogResult.None;
            Exception error = null;
            // onBox turns each step into a ModalDriver predicate. A form with another caption
            // returns false, so the step stays queued. An exception is stored and closes the box
            // with No. Either way the step counts as done and is dequeued.
            Func<Action<Form>, Func<Form, bool>> onBox = step => form =>
            {
                if (form.Text != Caption)
                    return false;
                try
                {
                    step(form);
                }
                catch (Exception ex)
                {
                    error = ex;
                    form.DialogResult = DialogResult.No;
                }
                return true;
            };
            Thread thread = new Thread(() =>
            {
                try
                {
                    // The appended step answers No to a box still open after the given steps, so
                    // Show returns and the thread ends.
                    using (new ModalDriver(steps.Concat(new Action<Form>[] { box => box.DialogResult = DialogResult.No }).Select(onBox).ToArray()))
                    {
                        MessageBoxAdv.MessageBoxStyle = style;
                        // Button2 is the default button. With YesNo that is No, which the first
                        // test reads back from AcceptButton.
                        result = MessageBoxAdv.Show(null, "Message text", Caption, buttons, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2, 0, false, null, details);
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            // WinForms windows and their modal loops need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // The 30 s limit turns a box that never closes into a failed assertion instead of a
            // hung test run.
            Assert.True(thread.Join(30000), "the box did not close");
            if (error != null)
                throw new Exception("while the box was shown", error);
            return result;
        }

        [Theory]
        [InlineData(MessageBoxAdv.Style.Metro)]
        [InlineData(MessageBoxAdv.Style.Office2013)]
        [InlineData(MessageBoxAdv.Style.Office2016)]
        public void BoxReturnsPressedButtonAndTogglesDetails(MessageBoxAdv.Style style)
        {
            DialogResult defaultResult = DialogResult.None;
            List<bool> paneShown = new List<bool>();
            DialogResult result = ShowAndDrive(style, MessageBoxButtons.YesNo, "Details text",
                box =>
                {
                    // The accept button's DialogResult shows which button Button2 made the
                    // default.
                    defaultResult = ((IButtonControl)box.AcceptButton).DialogResult;
                    MessageBoxAdvDetailsContainer pane = Ui.All(box).OfType<MessageBoxAdvDetailsContainer>().FirstOrDefault();
                    Button details = Ui.All(box).OfType<Button>().FirstOrDefault(b => b.Name == "m_default");
                    // The pane visibility is recorded before the button named m_default is
                    // clicked, after one click and after a second click, giving false, true,
                    // false.
                    paneShown.Add(pane.IsVisible);
                    details.PerformClick();
                    paneShown.Add(pane.IsVisible);
                    Assert.Equal("Details text", pane.RichTextBox.Text);
                    details.PerformClick();
                    paneShown.Add(pane.IsVisible);
                },
                box => Ui.All(box).OfType<Button>().FirstOrDefault(b => b.Name == "m_yes").PerformClick());

            // The default is No, the pane toggles back and forth, and the second step's click on
            // m_yes makes Show return Yes.
            Assert.Equal(DialogResult.No, defaultResult);
            Assert.Equal(new[] { false, true, false }, paneShown);
            Assert.Equal(DialogResult.Yes, result);
        }

        [Theory]
        [InlineData(MessageBoxAdv.Style.Metro)]
        [InlineData(MessageBoxAdv.Style.Office2013)]
        [InlineData(MessageBoxAdv.Style.Office2016)]
        public void ResizableBoxWithButtonFontTogglesDetailsBetweenTwoHeights(MessageBoxAdv.Style style)
        {
            // With a ButtonFont the button panel holds a plain spacer control beside the buttons,
            // and Details takes its own branch, which must record both heights as the other does.
            // The first expand adds 100 px; later toggles go back to the recorded heights.
            List<int> heights = new List<int>();
            // Both settings are static and shared by every box, so they are saved here and
            // restored in finally.
            bool canResize = MessageBoxAdv.CanResize;
            Font buttonFont = MessageBoxAdv.ButtonFont;
            MessageBoxAdv.CanResize = true;
            MessageBoxAdv.ButtonFont = new Font(FontFamily.GenericSansSerif, 10);
            try
            {
                ShowAndDrive(style, MessageBoxButtons.YesNo, "Details text",
                    box =>
                    {
                        Button details = Ui.All(box).OfType<Button>().FirstOrDefault(b => b.Name == "m_default");
                        heights.Add(box.Height);
                        for (int i = 0; i < 3; i++)
                        {
                            details.PerformClick();
                            heights.Add(box.Height);
                        }
                    });
            }
            finally
            {
                MessageBoxAdv.ButtonFont = buttonFont;
                MessageBoxAdv.CanResize = canResize;
            }

            // The first expand adds 100 px and later toggles return to the recorded heights.
            // Starting at 200 px, for example, the list must read 200, 300, 200, 300.
            Assert.Equal(new[] { heights[0], heights[0] + 100, heights[0], heights[0] + 100 }, heights);
        }

        [Theory]
        [InlineData(MessageBoxAdv.Style.Metro, MessageBoxButtons.YesNoCancel, DialogResult.Cancel)]
        [InlineData(MessageBoxAdv.Style.Metro, MessageBoxButtons.YesNo, DialogResult.No)]
        [InlineData(MessageBoxAdv.Style.Office2013, MessageBoxButtons.YesNoCancel, DialogResult.Cancel)]
        [InlineData(MessageBoxAdv.Style.Office2016, MessageBoxButtons.YesNo, DialogResult.No)]
        public void EscapeClosesOnlyABoxWithCancel(MessageBoxAdv.Style style, MessageBoxButtons buttons, DialogResult expected)
        {
            // The key goes through the application's message filters as a key press would. A box
            // without Cancel stays open on Escape and is then closed with No.
            DialogResult result = ShowAndDrive(style, buttons, null,
                box =>
                {
                    // 0x0100 is the Windows key-down message, with the Escape virtual key as its
                    // wParam, addressed to the box's handle.
                    Message escape = Message.Create(box.Handle, 0x0100, (IntPtr)(int)Keys.Escape, IntPtr.Zero);
                    // FilterMessage hands the message to the application's registered filters,
                    // which is where the box is expected to react to Escape.
                    Application.FilterMessage(ref escape);
                },
                box => { });

            // The empty second step gives the box a tick to close on Escape. A box with Cancel
            // returns Cancel; one without stays open until the appended step answers No.
            Assert.Equal(expected, result);
        }
    }
}
