/*
 * Renders and drives three Lanvaria controls in this process: a progress bar drawn into a bitmap
 * and sampled pixel by pixel, a text box whose colors are read after a theme change, and a form
 * whose close button gets simulated mouse events. Private members are reached through Ui.Field and
 * Ui.Call. The class belongs to the xUnit "UI" collection, so its tests do not run in parallel
 * with other tests in that collection.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Tools;
using Lanvaria.WinForms.Controls;
using Xunit;

namespace PLC.Tests
{
    [Collection("UI")]
    public class LanvariaControlTests
    {
        [Fact]
        public void ProgressBarAt40PercentFillsThatShareAndShowsThePercentage()
        {
            // Value 80 on a 0..200 range is 40%, so on a 200 px wide bar the fill covers x 0 to
            // 79. Pixels 78 and 82 sit just on either side of that edge.
            using (ProgressBarAdv bar = new ProgressBarAdv { Size = new Size(200, 24), Minimum = 0, Maximum = 200, Value = 80 })
            using (Bitmap bitmap = new Bitmap(200, 24))
            {
                // No border, no segments, a constant style and no background leave only flat
                // ForeColor and BackColor, so single pixels can be compared exactly.
                bar.BorderStyle = BorderStyle.None;
                bar.ForeSegments = false;
                bar.ProgressStyle = ProgressBarStyles.Constant;
                bar.BackgroundStyle = ProgressBarBackgroundStyles.None;
                bar.ForeColor = Color.Blue;
                bar.BackColor = Color.White;
                bar.TextStyle = ProgressBarTextStyles.Percentage;
                bar.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 24));

                // lastText is the bar's private record of the text it last painted, read here
                // after DrawToBitmap has run a paint.
                Assert.Equal("40%", Ui.Field<object>(bar, "lastText"));
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(5, 2).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(78, 2).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(82, 2).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(195, 2).ToArgb());
            }
        }

        [Theory]
        [InlineData(TextBoxExt.theme.Office2016Colorful, "#444444", "#ffffff")]
        [InlineData(TextBoxExt.theme.Office2016Black, "#ffffff", "#363636")]
        public void TextBoxExtColorsFollowItsTheme(TextBoxExt.theme theme, string text, string fill)
        {
            using (TextBoxExt box = new TextBoxExt())
            {
                // Switching to another theme first makes the next assignment a real change, so the
                // colors must come from that theme and not from the box's initial ones.
                box.Theme = TextBoxExt.theme.Office2016DarkGray;
                box.Theme = theme;
                Assert.Equal(ColorTranslator.FromHtml(text).ToArgb(), box.ForeColor.ToArgb());
                Assert.Equal(ColorTranslator.FromHtml(fill).ToArgb(), box.BackColor.ToArgb());
            }
        }

        [Fact]
        public void SfFormClosesOnAClickInItsCloseButtonRectangle()
        {
            using (SfForm form = new SfForm { Text = "SfForm", Size = new Size(400, 240), ShowInTaskbar = false })
            {
                bool closed = false;
                form.FormClosed += delegate { closed = true; };
                form.Show();
                form.Refresh();
                // Showing, refreshing and pumping messages lets the title bar lay itself out, so
                // CloseRect holds a real rectangle.
                Application.DoEvents();

                object titleBar = Ui.Field<object>(form, "titleBar");
                Rectangle close = (Rectangle)titleBar.GetType().GetProperty("CloseRect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(titleBar);
                Assert.False(close.IsEmpty);
                // The close button must sit at the top right: its right edge within 60 px of the
                // client width and its top above y 20.
                Assert.True(close.Right > form.ClientSize.Width - 60 && close.Top < 20);

                Point centre = new Point(close.X + close.Width / 2, close.Y + close.Height / 2);
                // A press alone must not close the form. Only the release inside the same
                // rectangle does.
                Ui.Call(form, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
                Assert.False(closed);
                Ui.Call(form, typeof(Control), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
                Assert.True(closed);
            }
        }
    }
}
