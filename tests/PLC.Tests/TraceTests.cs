/*
 * Drives the trace view on the simulated PLC and checks what it plots, exports, stores and
 * reloads, both directly and through the Host's trace window and its menu commands. Each test
 * builds an XML configuration with Config, opens a view with Open or OpenView, and then either
 * records for a while or puts samples in by hand and calls the view's methods. Private fields of
 * the view are read through Ui.Field. Every view, file and written variable is noted in the fields
 * below, so Dispose can stop the views, put the variables back and delete the files. Open must
 * configure TraceRecorder before the view is created, then call InitChart, then SetGuid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using PlcBridge;
using PlcHost;
using PlcIde;
using PLCWinForm.TraceView;
using Xunit;

namespace PLC.Tests
{
    /// <summary>
    /// The trace view on the simulated PLC, set up as the IDE does it: the configuration to the PLC and to the view,
    /// then the title and guid. Its job (record, plot, export, reload) and the rules it rests on: decoding of the raw
    /// words, the trigger mark and the zoom limits.
    /// </summary>
    [Collection("PlcIde")]
    public class TraceTests : IDisposable
    {
        /// <summary>
        /// Every view a test creates, so that Dispose stops it and disposes it.
        /// </summary>
        private readonly List<XtraUserControl1> _views = new List<XtraUserControl1>();
        /// <summary>
        /// Store files and exports that Dispose deletes; Track and TempFile add to this list.
        /// </summary>
        private readonly List<string> _files = new List<string>();
        /// <summary>
        /// The value each variable had before the first Write to it, keyed by variable name;
        /// Dispose restores these values.
        /// </summary>
        private readonly Dictionary<string, string> _written = new Dictionary<string, string>();
        /// <summary>
        /// Guid of the view that Open created last; heartBeat calls and Store read it, so it refers
        /// only to the latest Open.
        /// </summary>
        private string _guid;

        public TraceTests()
        {
            // xUnit makes a new instance for each test, so the example project is loaded before
            // every test.
            ExampleProject.Load();
        }

        public void Dispose()
        {
            // Both stop calls run on each view before it is disposed. A view that was never put on
            // a form has no FindForm result, so the view itself is disposed.
            foreach (XtraUserControl1 view in _views)
            {
                view.Stop0();
                view.Stop();
                ((Control)view.FindForm() ?? view).Dispose();
            }
            // Variables are restored only after every view has stopped.
            foreach (var w in _written)
                SimulatedPlc.SetValue(w.Key, w.Value);
            // Files go last, after the views that store into them are disposed; File.Delete does
            // not throw for a path that was never created.
            foreach (string file in _files)
                File.Delete(file);
        }

        [Fact]
        public void Trace_PlotsDecodedSamplesInTimeOrder_ExportsThem_AndTheRecordingReloads()
        {
            // Written before Open, so every recorded sample holds this value.
            Write("GVL.Counter", "-1234");
            XtraUserControl1 view = Open(Config(null, ("GVL.Counter", 3), ("Sine", 13)));
            view.ChangeSize(400, 800);
            view.Start();
            // The condition never holds, so this only lets the PLC record for 800 ms.
            Ui.Wait(() => false, 800);
            view.Stop();

            List<string> series = new List<string>();
            // Index 0 holds the time stamps; each later index holds one channel, in configuration
            // order, as a comma-separated list.
            view.GetStatistics(ref series);
            double[] times = Numbers(series[0]);
            // 800 ms at 10 ms per cycle gives about 80 samples; the test asks for at least 10.
            Assert.True(times.Length >= 10, "samples plotted: " + times.Length);
            // One sample per PLC cycle of 10 ms, in order: 100,000 ticks apart.
            for (int i = 1; i < times.Length; i++)
                Assert.Equal(times[i - 1] + 100000, times[i]);
            // Data type 3 reads the counter as signed, so -1234 comes back unchanged.
            Assert.All(Numbers(series[1]), v => Assert.Equal(-1234, v));
            double[] sine = Numbers(series[2]);
            Assert.All(sine, v => Assert.InRange(v, -100, 100));
            // A sine that moves gives more distinct values than half the sample count.
            Assert.True(sine.Distinct().Count() > times.Length / 2);

            string xml = TempFile(".xml");
            Assert.Equal(0, view.SaveDataToXml(xml));
            XmlDocument doc = new XmlDocument();
            doc.Load(xml);
            XmlNodeList variables = doc.GetElementsByTagName("Variables");
            // The export copies the statistics text exactly: the first Variables element carries
            // the time stamps, and each channel has its own Values.
            Assert.Equal(series[0], variables[0]["TimeStamps"].InnerText);
            Assert.Equal(series[1], variables[0]["Values"].InnerText);
            Assert.Equal(series[2], variables[1]["Values"].InnerText);

            // The recording (the view's store) opened in another view: configuration, then the samples of its window.
            string recording = TempFile(".db");
            // TempFile only names a path. The store save refuses an existing file, as the next
            // assertion shows, so the path must not exist yet.
            File.Delete(recording);
            Assert.Equal(0, view.SaveDataToDb(recording));
            // Saved once: the copy does not overwrite, and says so.
            Assert.Equal(-1, view.SaveDataToDb(recording));
            XtraUserControl1 reopened = new XtraUserControl1();
            _views.Add(reopened);
            reopened.SetGuid("Reopened", NewGuid());
            // The .db file is read first for its configuration and then, after ChangeView, for its
            // samples.
            Assert.Equal(0, reopened.LoadDataFromXml(recording));
            reopened.ChangeView();
            Assert.Equal(0, reopened.CopyDb(recording));
            List<string> back = new List<string>();
            reopened.GetStatistics(ref back);
            double[] backTimes = Numbers(back[0]);
            double[] backCounter = Numbers(back[1]);
            double[] backSine = Numbers(back[2]);
            // The reload reads after the window's left edge (time 0), in 32-bit floats.
            for (int i = 1; i < times.Length; i++)
            {
                // The reload drops the sample at time 0. Back index i-1 matches recorded index i:
                // times 0, 100000, 200000 come back as 100000, 200000. Times are compared to 0
                // decimals and the sine to 3, since the store holds 32-bit floats.
                Assert.Equal(times[i], backTimes[i - 1], 0);
                Assert.Equal(-1234, backCounter[i - 1]);
                Assert.Equal(sine[i], backSine[i - 1], 3);
            }
        }

        /// <summary>A configuration reloaded with fewer channels than were recorded still exports, with the channels it names.</summary>
        [Fact]
        public void ExportAfterReloadingFewerChannels_WritesTheChannelsLeft()
        {
            XtraUserControl1 view = Open(Config(null, ("GVL.Counter", 3), ("Sine", 13)));
            view.Start();
            Ui.Wait(() => false, 400);
            view.Stop();
            // Two channels were recorded, but the configuration now names only Sine.
            view.ReShowChart(Config(null, ("Sine", 13)));

            string xml = TempFile(".xml");
            Assert.Equal(0, view.SaveDataToXml(xml));
            XmlDocument doc = new XmlDocument();
            doc.Load(xml);
            // Single() also checks that the dropped counter channel is not written.
            XmlElement variables = doc.GetElementsByTagName("Variables").Cast<XmlElement>().Single();
            Assert.Equal("Sine", variables["VariableName"].InnerText);
            Assert.NotEmpty(Numbers(variables["Values"].InnerText));
        }

        /// <summary>A stop that comes while the save loop stores a batch leaves none of that batch out of the store.</summary>
        [Fact]
        public void StopWhileABatchIsStored_StoresAllOfIt()
        {
            XtraUserControl1 view = Open(Config(null, ("Sine", 13)));
            // Both fields are reached by reflection. The hand-made rows are added under the view's
            // own lock so they do not mix with the view's own access.
            List<SimpleDataPoint> buffer = Ui.Field<List<SimpleDataPoint>>(view, "_bufferData");
            const int rows = 20000;
            lock (Ui.Field<object>(view, "_syncData"))
            {
                // Negative times, apart from what the PLC records meanwhile.
                for (int i = 1; i <= rows; i++)
                    buffer.Add(new SimpleDataPoint(-i, new List<double> { i }));
            }
            // Only the save loop is started here. The wait ends as soon as the loop has taken rows
            // from the buffer, so Stop comes while that batch is being stored.
            view.Start1();
            Ui.Wait(() => buffer.Count < rows);
            view.Stop();

            // The store is read directly; only the hand-made rows have negative time stamps.
            using (var conn = new System.Data.SQLite.SQLiteConnection("Data Source=" + Store(_guid) + ";Version=3;"))
            using (var count = new System.Data.SQLite.SQLiteCommand("SELECT COUNT(*) FROM TestTable WHERE Timestamp < 0", conn))
            {
                conn.Open();
                Assert.Equal(rows, Convert.ToInt32(count.ExecuteScalar()));
            }
        }

        /// <summary>
        /// Type 4 reads -1 as an unsigned 64-bit value, 2^64-1. Case 13 expects the exact double
        /// 0.1, which a 32-bit float cannot hold; case 12 uses 2.5, which is exact in both.
        /// </summary>
        [Theory]
        [InlineData(0, "GVL.Start", "TRUE", 1.0)]
        [InlineData(4, "GVL.Counter", "-1", 18446744073709551615.0)]
        [InlineData(12, "GVL.Setpoints[1]", "2.5", 2.5)]
        [InlineData(13, "GVL.Setpoints[1]", "0.1", 0.1)]
        [InlineData(3, "GVL.Counter", "-1234", -1234.0)]
        public void RawWords_DecodedByDataType(int dataType, string variable, string value, double expected)
        {
            Write(variable, value);
            XtraUserControl1 view = Open(Config(null, (variable, dataType)));
            // One heartbeat and one read put exactly one sample into _buffer, which Single()
            // checks.
            ManageWrapper.heartBeat(_guid);
            view.GetValueData();
            Assert.Equal(expected, Ui.Field<List<SimpleDataPoint>>(view, "_buffer").Single().ListValues.Single());
        }

        [Fact]
        public void TriggerMark_AtTheFirstSampleMeetingTheCondition_DrawnOnce()
        {
            Write("GVL.Start", "FALSE");
            XtraUserControl1 view = Open(Config("GVL.Start", ("GVL.Start", 0)));
            ManageWrapper.heartBeat(_guid);
            view.GetValueData();
            List<List<ScottPlot.Plottable.VLine>> marks = Ui.Field<List<List<ScottPlot.Plottable.VLine>>>(view, "_listVlines");
            // While the trigger variable is FALSE, no mark is drawn.
            Assert.Empty(marks[0]);

            // The pause gives the TRUE sample a later time than the FALSE one.
            Thread.Sleep(30);
            Write("GVL.Start", "TRUE");
            ManageWrapper.heartBeat(_guid);
            view.GetValueData();
            // A second read after the edge must not add a second mark.
            view.GetValueData();

            SimpleDataPoint first = Ui.Field<List<SimpleDataPoint>>(view, "_buffer").First(p => p.ListValues[0] == 1);
            Assert.Single(marks[0]);
            // The mark's x is the sample's Time multiplied by 10, the scale of the plot axis.
            Assert.Equal(first.Time * 10, MarkX(marks[0][0]));
        }

        [Fact]
        public void WheelZoom_KeepsTheSpanBetween2_5msAnd100s_AndAutoScrollKeepsIt()
        {
            XtraUserControl1 view = Open(Config(null, ("Sine", 12)));
            view.ChangeSize(400, 800);
            ScottPlot.FormsPlot plot = Ui.Field<ScottPlot.FormsPlot>(view, "formsPlot1");
            plot.Refresh();

            // Each call is one wheel notch (delta 120) at the same point. One hundred notches push
            // past the lower limit, which holds at 25,000 ticks, that is 2.5 ms.
            for (int i = 0; i < 100; i++)
                Ui.Call(plot, typeof(Control), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 300, 150, 120));
            ScottPlot.AxisLimits limits = plot.Plot.GetAxisLimits();
            Assert.Equal(25000, limits.XMax - limits.XMin, 3);
            // The view's kept span, which auto-scroll uses, clamps along with the axis.
            Assert.Equal(25000, Ui.Field<double>(view, "_dShowLength"), 3);

            for (int i = 0; i < 100; i++)
                Ui.Call(plot, typeof(Control), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 300, 150, -120));
            limits = plot.Plot.GetAxisLimits();
            // Zooming out stops at 100 s, which is 1,000,000,000 ticks.
            Assert.Equal(TimeSpan.FromSeconds(100).Ticks, limits.XMax - limits.XMin, 3);
            Assert.Equal(TimeSpan.FromSeconds(100).Ticks, Ui.Field<double>(view, "_dShowLength"), 3);
        }

        [Fact]
        public void TraceView_BackToOnePanel_ThePlotFillsThePanelAgain()
        {
            TraceView view = OpenView();
            Command(view, "One panel / panel per channel");
            // Switching twice returns to one panel, and the plot must again take the panel's full
            // height.
            Command(view, "One panel / panel per channel");
            Assert.Equal(Ui.Field<Panel>(view, "_panel").ClientSize.Height, Ui.Field<ScottPlot.FormsPlot>(view.Trace, "formsPlot1").Height);
        }

        [Fact]
        public void TraceView_OpeningANonRecording_SaysSo_AndKeepsTheConfiguration()
        {
            TraceView view = OpenView();
            Ui.Wait(() => false, 500);
            using (var ui = new ModalDriver())
            {
                // ModalDriver collects the message box text; -1 means the file was refused.
                Assert.Equal(-1, view.Open(Path.GetFullPath(TraceView.ExampleFile)));
                Assert.Equal(new[] { "trace.xml is not a trace recording." }, ui.Messages);
            }
            string xml = TempFile(".xml");
            Assert.Equal(0, view.Trace.SaveDataToXml(xml));
            XmlDocument doc = new XmlDocument();
            doc.Load(xml);
            // The three example channels are still configured after the refused open.
            Assert.Equal(3, doc.GetElementsByTagName("Variables").Count);
        }

        [Fact]
        public void TraceView_Clear_RedrawsThePlot()
        {
            TraceView view = OpenView();
            ScottPlot.FormsPlot plot = Ui.Field<ScottPlot.FormsPlot>(view.Trace, "formsPlot1");
            Ui.Wait(() => false, 800);
            Command(view, "Clear");
            // If the bitmap is unchanged by a Refresh, Clear had already redrawn the plot.
            byte[] shown = Snapshot(plot);
            plot.Refresh();
            Assert.True(shown.SequenceEqual(Snapshot(plot)), "the plot shows what it held before Clear");
        }

        /// <summary>
        /// Statistics gives count, minimum, average, sum and maximum for the time stamps and each channel;
        /// Save recording is refused once Clear has emptied the view.
        /// </summary>
        [Fact]
        public void TraceView_Statistics_PerChannel_AndNothingToSaveAfterClear()
        {
            TraceView view = OpenView();
            Ui.Wait(() => false, 800);
            Command(view, "Stop");
            // A file dialog, should one open, is cancelled.
            using (var ui = new ModalDriver(form => form != view && (form.DialogResult = DialogResult.Cancel) != DialogResult.None))
            {
                Command(view, "Statistics");
                Command(view, "Clear");
                Command(view, "Save recording...");

                // One message holds the statistics and the other the refusal after Clear.
                Assert.Equal(2, ui.Messages.Count);
                string[] lines = ui.Messages[0].Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                // Each line starts with its label before the first colon: the interval line, then
                // time, then the example channels.
                Assert.Equal(new[] { "Sample interval (ms)", "Time (ms)", "Pulse", "Triangle", "Sine" }, lines.Select(l => l.Substring(0, l.IndexOf(':'))));
                // One count for the time stamps and every channel: the samples recorded.
                string count = lines.Skip(1).Select(l => Regex.Match(l, @"count (\d+),").Groups[1].Value).Distinct().Single();
                Assert.True(int.Parse(count) > 10, "samples: " + count);
                // One sample per 10 ms PLC cycle: the intervals spread far less than one interval
                double deviation = double.Parse(Regex.Match(lines[0], @"standard deviation ([\d.E+-]+)").Groups[1].Value, CultureInfo.InvariantCulture);
                Assert.InRange(deviation, 0, 10);
                Assert.Equal("Nothing is recorded.", ui.Messages[1]);
            }
        }

        /// <summary>
        /// Once stopped, a second Stop or an Open (here a refused one) stores nothing the PLC recorded since; after
        /// Clear has ended the heartbeat, a new Start records from time 0, so no interval spans the old time base.
        /// </summary>
        [Fact]
        public void TraceView_StoppedStoresNothingMore_AndAfterClearStartsFromZero()
        {
            TraceView view = OpenView();
            Ui.Wait(() => false, 600);
            Command(view, "Stop");
            // Index 1 is the time line, whose count and maximum change if anything more is stored.
            string before = Statistics(view)[1];
            Ui.Wait(() => false, 300);
            using (new ModalDriver())
            {
                Command(view, "Stop");
                view.Open(Path.GetFullPath(TraceView.ExampleFile));
            }
            Assert.Equal(before, Statistics(view)[1]);

            Command(view, "Clear");
            // The 1200 ms gap would appear as a maximum interval of about 1200 ms if the new Start
            // continued the old time base; 10 to 100 ms rules that out.
            Ui.Wait(() => false, 1200);
            Command(view, "Start");
            Ui.Wait(() => false, 600);
            Command(view, "Stop");
            double maximum = double.Parse(Regex.Match(Statistics(view)[0], @"maximum ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
            Assert.InRange(maximum, 10, 100);
        }

        /// <summary>The lines the Statistics command shows.</summary>
        private static string[] Statistics(TraceView view)
        {
            // Runs the command under ModalDriver and splits the single message box into its lines.
            using (var ui = new ModalDriver())
            {
                Command(view, "Statistics");
                return ui.Messages.Single().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        /// <summary>The Host's trace window on the example configuration, its trace started.</summary>
        private TraceView OpenView()
        {
            // Sets the working folder to the test output folder, so relative paths such as the
            // example file resolve there.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            TraceView view = new TraceView(null);
            _views.Add(view.Trace);
            // The window makes its own guid, so it is read from the view and tracked for deletion.
            Track(Ui.Field<string>(view.Trace, "_sGuid"));
            view.Show();
            return view;
        }

        /// <summary>
        /// Clicks the item with this text in the first menu; Single throws if there is no such item
        /// or more than one.
        /// </summary>
        private static void Command(TraceView view, string name)
        {
            ((ToolStripMenuItem)view.MainMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == name).PerformClick();
        }

        /// <summary>
        /// The control drawn into a bitmap and returned as BMP bytes, so two renderings can be
        /// compared byte for byte.
        /// </summary>
        private static byte[] Snapshot(Control control)
        {
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            using (MemoryStream stream = new MemoryStream())
            {
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The recorder is configured under the same title and guid before the view is given them
        /// with SetGuid.
        /// </summary>
        private XtraUserControl1 Open(string config)
        {
            _guid = NewGuid();
            string title = "Trace " + _guid;
            TraceRecorder.Configure(title, _guid, config);
            XtraUserControl1 view = new XtraUserControl1();
            _views.Add(view);
            view.InitChart(config);
            view.SetGuid(title, _guid);
            return view;
        }

        private string NewGuid()
        {
            // Every guid a test makes has its store file tracked for deletion.
            return Track(Guid.NewGuid().ToString());
        }

        /// <summary>The view's store for the guid is deleted after the test.</summary>
        private string Track(string guid)
        {
            _files.Add(Store(guid));
            return guid;
        }

        /// <summary>The file in which the view for the guid stores its samples.</summary>
        private static string Store(string guid)
        {
            // One .sqlite file per guid, in lanvariaTemp under the temp folder.
            return Path.GetTempPath() + "\\lanvariaTemp\\" + guid + ".sqlite";
        }

        private void Write(string variable, string value)
        {
            // Only the first Write to a variable records its original value, so later writes do
            // not hide it.
            if (!_written.ContainsKey(variable))
                _written[variable] = SimulatedPlc.GetValue(variable);
            // 0 is the success result of the write.
            Assert.Equal(0, ManageWrapper.writeVariablesValue(variable, string.Empty, value));
        }

        private string TempFile(string extension)
        {
            // Only a unique path is made; the file itself is not created here.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
            _files.Add(file);
            return file;
        }

        /// <summary>A trace configuration as the IDE gives it, with a rising-edge trigger at 1 when a trigger variable is named.</summary>
        private static string Config(string trigger, params (string name, int dataType)[] channels)
        {
            // Each channel gets one Variables element, with its display name equal to its real
            // name, gain 1, offset 0 and shown.
            string variables = string.Concat(channels.Select(c =>
                "<Variables><VariableName>" + c.name + "</VariableName><VariableRealName>" + c.name + "</VariableRealName>"
                + "<DataType>" + c.dataType + "</DataType><drawColor>1</drawColor><Show>True</Show><Gain>1</Gain><Offset>0</Offset></Variables>"));
            // Concatenating the bool gives "True" or "False". With no trigger, both trigger names
            // are empty. The trace holds 1000 samples.
            return "<root><id>1</id><taskID>0</taskID><conditionEnable>" + (trigger != null) + "</conditionEnable>"
                + "<ConditionMode>0</ConditionMode><ConditionValue>1</ConditionValue><ConditionType>0</ConditionType>"
                + "<TraceCount>1000</TraceCount><ConditionVarName>" + trigger + "</ConditionVarName><ConditionRealVarName>" + trigger
                + "</ConditionRealVarName>" + variables + "</root>";
        }

        private static double[] Numbers(string list)
        {
            // An empty list gives no numbers, because splitting "" yields one empty item that
            // double.Parse would reject; parsing uses the current culture.
            return list.Length == 0 ? new double[0] : list.Split(',').Select(double.Parse).ToArray();
        }

        /// <summary>Where a trigger mark is drawn, read from the line that draws it.</summary>
        private static double MarkX(ScottPlot.Plottable.VLine mark)
        {
            // The x position is read by reflection from the non-public Inner field and its X
            // property.
            object line = typeof(ScottPlot.Plottable.VLine).GetField("Inner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mark);
            return (double)line.GetType().GetProperty("X").GetValue(line);
        }
    }
}
