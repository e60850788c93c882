/*
 * Checks the layered values of EditControlVisualStyle. A value set on a style wins over the
 * default, and only a set value is reported by HasValue. A nested ContextChoiceStyle write lands
 * in the owning style and repaints its control without touching the shared defaults. Set values
 * survive a BinaryFormatter round trip of the store.
 */
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Lanvaria.Windows.Forms;
using Xunit;

namespace PLC.Tests
{
    public class StyleTests
    {
        /// <summary>
        /// RefreshCounter counts Refresh calls instead of painting, so a test can see how many
        /// repaints a style change asks for.
        /// </summary>
        private class RefreshCounter : Control
        {
            public int Refreshes;

            public override void Refresh()
            {
                Refreshes++;
            }
        }

        [Fact]
        public void SetValueWinsOverDefaultAndOnlyItHasValue()
        {
            var style = new EditControlVisualStyle();
            style.LineNumberForeColor = Color.Red;

            Assert.Equal(Color.Red, style.LineNumberForeColor);
            Assert.True(style.HasValue(EditControlStyleInfoStore.LineNumberForeColorProperty));
            // An unset property reports no value, yet still reads the default, #E6E6E6 for the
            // splitter.
            Assert.False(style.HasValue(EditControlStyleInfoStore.SplitterBackColorProperty));
            Assert.Equal(ColorTranslator.FromHtml("#E6E6E6"), style.SplitterBackColor);
            Assert.Equal(ColorTranslator.FromHtml("#0078d4"), EditControlVisualStyle.DefaultStyle.LineNumberForeColor);
        }

        [Fact]
        public void NestedWriteThroughOwnerLeavesSharedDefaultAndRepaints()
        {
            var control = new RefreshCounter();
            // The identity ties this style to the control, so its changes call that control's
            // Refresh.
            var style = new EditControlVisualStyle(new EditControlStyleInfoIdentity(control));
            var other = new EditControlVisualStyle();
            Color white = ColorTranslator.FromHtml("#ffffff");

            style.ContextChoiceStyle.BackColor = Color.Red;

            Assert.Equal(Color.Red, style.ContextChoiceStyle.BackColor);
            // A fresh style, the shared default and the nested type's own default all keep white,
            // so the write stayed with its owner.
            Assert.Equal(white, other.ContextChoiceStyle.BackColor);
            Assert.Equal(white, EditControlVisualStyle.DefaultStyle.ContextChoiceStyle.BackColor);
            Assert.Equal(white, ContextChoiceStyleInfo.DefaultStyle.BackColor);
            // One write must cause exactly one repaint.
            Assert.Equal(1, control.Refreshes);
        }

        [Fact]
        public void SerializationRoundTripKeepsSetValues()
        {
            var store = new EditControlStyleInfoStore();
            // The style writes into the given store, so serializing the store alone carries the
            // set values.
            var style = new EditControlVisualStyle(store);
            style.LineNumberForeColor = Color.Red;
            style.ContextChoiceStyle.ForeColor = Color.Blue;

            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, store);
            stream.Position = 0;
            var copy = new EditControlVisualStyle((EditControlStyleInfoStore)formatter.Deserialize(stream));

            Assert.Equal(Color.Red, copy.LineNumberForeColor);
            Assert.Equal(Color.Blue, copy.ContextChoiceStyle.ForeColor);
            // A value never set must still be unset after the round trip and fall back to the
            // default.
            Assert.False(copy.HasValue(EditControlStyleInfoStore.SplitterBackColorProperty));
            Assert.Equal(ColorTranslator.FromHtml("#E6E6E6"), copy.SplitterBackColor);
        }
    }
}
