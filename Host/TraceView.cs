using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using PlcIde;
using PLCWinForm.TraceView;

namespace PlcHost
{
    /// <summary>
    /// The trace window: the trace view with the IDE's trace commands in a menu. Without a file it gives the
    /// example configuration (Examples/trace.xml) to the PLC and to the view and starts the trace; with a file it
    /// opens a recording saved before.
    /// Usage: PlcHost.exe trace [RECORDING]
    /// </summary>
    public class TraceView : Form
    {
        public const string ExampleFile = "Examples/trace.xml";

        public readonly XtraUserControl1 Trace = new XtraUserControl1();
        private readonly Panel _panel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
        private readonly MenuStrip _menu = new MenuStrip();
        private bool _single = true;
        private bool _running;

        /// <summary>Sets the trace up as the IDE does: the configuration to the PLC and to the view, then the title and guid.</summary>
        public TraceView(string recording)
        {
            Text = "Trace";
            ClientSize = new Size(1000, 640);
            _panel.Controls.Add(Trace);
            Controls.Add(_panel);
            Controls.Add(_menu);
            MainMenuStrip = _menu;
            AddCommands();

            string title = "Trace1";
            string guid = Guid.NewGuid().ToString();
            if (recording == null)
            {
                string config = File.ReadAllText(ExampleFile);
                TraceRecorder.Configure(title, guid, config);
                Trace.InitChart(config);
                Trace.SetGuid(title, guid);
            }
            else
            {
                Trace.SetGuid(title, guid);
                Open(recording);
            }
            _panel.Resize += delegate { Trace.ChangeSize(_panel.ClientSize.Height, _panel.ClientSize.Width); };
            Trace.ChangeSize(_panel.ClientSize.Height, _panel.ClientSize.Width);
            if (recording == null)
            {
                Trace.Start();
                _running = true;
            }
        }

        public static int Run(string[] args)
        {
            Application.Run(new TraceView(args.Length > 0 ? Path.GetFullPath(args[0]) : null));
            return 0;
        }

        /// <summary>
        /// Loads a recording (the trace store saved with Save recording): its configuration, then its samples.
        /// A file that is not a recording leaves the configuration the view had, and says so.
        /// </summary>
        public int Open(string recording)
        {
            StopRunning();
            string config = string.Empty;
            Trace.SaveDataToData(ref config);
            int ret = Trace.LoadDataFromXml(recording);
            if (ret < 0)
            {
                Trace.ReShowChart(config);
                MessageBox.Show(this, Path.GetFileName(recording) + " is not a trace recording.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return ret;
            }
            Trace.ChangeView();
            Trace.ChangeSize(_panel.ClientSize.Height, _panel.ClientSize.Width);
            return Trace.CopyDb(recording);
        }

        private void AddCommands()
        {
            ToolStripMenuItem trace = new ToolStripMenuItem("Trace");
            trace.DropDownItems.Add("Start", null, delegate { Trace.Start(); _running = true; });
            trace.DropDownItems.Add("Stop", null, delegate { StopRunning(); });
            trace.DropDownItems.Add("Clear", null, delegate { Trace.ClearData(); _running = false; });
            trace.DropDownItems.Add("Follow newest", null, delegate { Trace.AutoScroll(); });
            trace.DropDownItems.Add("One panel / panel per channel", null, delegate
            {
                _single = !_single;
                Trace.SwitchChannel(_single);
                Trace.ChangeSize(_panel.ClientSize.Height, _panel.ClientSize.Width);
            });
            trace.DropDownItems.Add("Statistics", null, delegate
            {
                if (Recorded())
                {
                    ShowStatistics();
                }
            });
            trace.DropDownItems.Add(new ToolStripSeparator());
            trace.DropDownItems.Add("Save recording...", null, delegate
            {
                string file = Recorded() ? AskFile(new SaveFileDialog(), "Trace recording (*.db)|*.db") : null;
                if (file != null)
                {
                    File.Delete(file);
                    if (Trace.SaveDataToDb(file) != 0)
                    {
                        MessageBox.Show(this, Path.GetFileName(file) + " could not be saved.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            });
            trace.DropDownItems.Add("Open recording...", null, delegate
            {
                string file = AskFile(new OpenFileDialog(), "Trace recording (*.db)|*.db");
                if (file != null)
                {
                    Open(file);
                }
            });
            trace.DropDownItems.Add("Export XML...", null, delegate
            {
                string file = AskFile(new SaveFileDialog(), "XML (*.xml)|*.xml");
                if (file != null)
                {
                    Trace.SaveDataToXml(file);
                }
            });
            trace.DropDownItems.Add("Save picture...", null, delegate
            {
                string file = AskFile(new SaveFileDialog(), "PNG (*.png)|*.png");
                if (file != null)
                {
                    Trace.SaveDataToPng(file);
                }
            });
            _menu.Items.Add(trace);
        }

        /// <summary>
        /// Stops the trace if it runs. A stopped trace's Stop would read what the PLC recorded since (the heartbeat
        /// keeps it recording) into the store, but not into the plot.
        /// </summary>
        private void StopRunning()
        {
            if (_running)
            {
                Trace.Stop();
                _running = false;
            }
        }

        /// <summary>False, with a message, while nothing is recorded (the IDE's check before saving).</summary>
        private bool Recorded()
        {
            if (Trace.IsEmptyData())
            {
                MessageBox.Show(this, "Nothing is recorded.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows what GetyStaticsInfo computes: the sample interval's minimum, maximum and standard deviation,
        /// then count, minimum, average, sum and maximum of the time stamps and of each channel. Times in ms.
        /// </summary>
        private void ShowStatistics()
        {
            const double TicksPerMs = 10000;
            List<double> figures = new List<double>();
            Trace.GetyStaticsInfo(ref figures);
            string config = string.Empty;
            Trace.SaveDataToData(ref config);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(config);
            List<string> rows = new List<string> { "Time (ms)" };
            rows.AddRange(doc.GetElementsByTagName("VariableName").Cast<XmlNode>().Select(n => n.InnerText));

            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Format("Sample interval (ms): minimum {0}, maximum {1}, standard deviation {2}",
                figures[0] / TicksPerMs, figures[1] / TicksPerMs, figures[2] / TicksPerMs));
            // Five figures a row after the first three: count, minimum, average, sum, maximum.
            for (int i = 0; i < rows.Count && 3 + 5 * i + 4 < figures.Count; i++)
            {
                int at = 3 + 5 * i;
                double unit = i == 0 ? TicksPerMs : 1;
                text.AppendLine(string.Format("{0}: count {1}, minimum {2}, average {3}, sum {4}, maximum {5}", rows[i], figures[at],
                    figures[at + 1] / unit, figures[at + 2] / unit, figures[at + 3] / unit, figures[at + 4] / unit));
            }
            MessageBox.Show(this, text.ToString(), "Statistics");
        }

        private string AskFile(FileDialog dialog, string filter)
        {
            using (dialog)
            {
                dialog.Filter = filter;
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
