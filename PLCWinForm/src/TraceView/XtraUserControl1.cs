/*
 * Shows live PLC trace samples on ScottPlot charts, either all on one panel or one panel per shown
 * series, and stores the samples in a per-guid SQLite file in the temp folder. Start runs three
 * threads: a heartBeat caller, a poller that queues each converted getTraceData row for display
 * and for the database, and a writer for the database queue. A 100 ms UI timer moves the display
 * queue into fixed arrays shared by the data signals and scrolls the view; with auto-scroll off,
 * views reload from the database instead. Load configuration with InitChart or ReShowChart before
 * SetGuid, whose schema takes the series count.
 */
using DevExpress.Data.Extensions;
using DevExpress.Utils.Extensions;
using ScottPlot.Drawing;
using ScottPlot.Plottable;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PLCWinForm.TraceView
{
    public partial class XtraUserControl1 : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Shared x buffer of 600,000 slots for every data signal on every panel. Entries hold
        /// sample Time multiplied by 10, which the tick formatters read as TimeSpan ticks (10,000
        /// per millisecond). Only indexes below _nextPointIndex are valid. Slot k pairs with slot k
        /// of each _listV array, so any shift or reload must move all of them together.
        /// </summary>
        double[] _times = new double[10 * 60000];
        /// <summary>
        /// One value array per series, each as long as _times, with list position equal to the
        /// series index. The constructor adds series 0 and AddSeries adds the rest. Nothing removes
        /// arrays, so arrays beyond the current series count stay in place and ChangeView hides
        /// their signals.
        /// </summary>
        List<double[]> _listV = new List<double[]>();
        double[] _fpsBuffer = new double[10];
        long _lastIndex = 0;
        long _lastTime = 0;
        double _lastFPSUpdateTime = 0;

        private SensorDataGenerator _dataGenerator;
        private System.Data.SqlClient.SqlDataReader _reader;
        /// <summary>
        /// Trace configuration: trigger settings plus the series list. Its series count decides how
        /// many Value columns CreateDb creates and how many the insert statements name. Series
        /// order maps to signal, panel and column order.
        /// </summary>
        private TRACE_INFO_PLC _info = new TRACE_INFO_PLC(string.Empty);

        /// <summary>
        /// The three worker threads. Stop0 and Stop1 join them and set the fields to null, so
        /// Start0 and Start1 build fresh Thread objects; a Thread that has finished cannot be
        /// started again.
        /// </summary>
        private System.Threading.Thread _generatingThread;
        private System.Threading.Thread _bufferThread;
        private System.Threading.Thread _dataSaveThread;
        /// <summary>
        /// Rows waiting to be drawn. GetValueData fills it on the poll thread and the UI timer
        /// drains it, both under _sync. GetValueData drops the oldest row once the count exceeds
        /// the _times length.
        /// </summary>
        private List<SimpleDataPoint> _buffer = new List<SimpleDataPoint>();
        /// <summary>
        /// Run flag for BufferLoop and DataSaveLoop. Start1 sets it before starting them. Stop1
        /// clears it and then joins both, and DataSaveLoop also checks it in the middle of a batch.
        /// </summary>
        private bool _generatingEnabled = false;
        /// <summary>
        /// Run flag for GeneratingLoop. While it is true, Start0 does nothing, so a second
        /// heartbeat thread is not started.
        /// </summary>
        private bool _bSendHeartBeat = false;
        /// <summary>
        /// True draws all series on formsPlot1 and leaves that panel without a series name. False
        /// gives each shown series its own panel, with series 0 kept on formsPlot1.
        /// </summary>
        private bool _bSingalMode = true;
        /// <summary>
        /// Names the temp database file. While it is empty, the methods that check it skip their
        /// database work, and DataSaveLoop keeps its rows in memory.
        /// </summary>
        private string _sGuid = string.Empty;
        /// <summary>
        /// Key passed to getTraceData on each poll; SetGuid sets it.
        /// </summary>
        private string _sTitle = string.Empty;
        /// <summary>
        /// Rows waiting to be written to the database, guarded by _syncData. DataSaveLoop drains it
        /// and may put an unwritten tail back at the front on a stop request. Stop writes whatever
        /// is left.
        /// </summary>
        private List<SimpleDataPoint> _bufferData = new List<SimpleDataPoint>();
        /// <summary>
        /// One helper per extra panel, created by ChangeView. Entry i - 1 belongs to panel i and
        /// receives that panel's mouse moves and title text.
        /// </summary>
        private List<DORLEVIAPlot> _listWplot = new List<DORLEVIAPlot>();
        /// <summary>
        /// The locks: _syncData guards _bufferData, _sync guards _buffer, and _syncDb serializes
        /// access to the database file. The only nesting shown takes _syncDb and then _syncData, in
        /// DataSaveLoop on a stop request. Keep that order in any new nesting to avoid deadlock.
        /// </summary>
        private object _syncData = new object();
        private object _sync = new object();
        private object _syncDb = new object();
        /// <summary>
        /// Data signals on formsPlot1, one per series index. Each plots _times against the matching
        /// _listV array, and MaxRenderIndex marks how much of the shared arrays it draws.
        /// </summary>
        private List<ScottPlot.Plottable.SignalPlotXY> _listSignalPlot = new List<SignalPlotXY>();
        /// <summary>
        /// Data signals on the extra panels. Entry i - 1 is on panel i and plots series i against
        /// _times.
        /// </summary>
        private List<ScottPlot.Plottable.SignalPlotXY> _listSignalPlotMulti = new List<SignalPlotXY>();
        /// <summary>
        /// A 100 ms UI-thread timer that runs SynchronousTimer_Tick. Start enables it, and Stop and
        /// Stop0 disable it.
        /// </summary>
        private System.Windows.Forms.Timer synchronousTimer;
        /// <summary>
        /// Number of valid samples in _times and _listV, which is also the next slot to write.
        /// Timer appends advance it, and database reloads set it to the number of rows read.
        /// </summary>
        private int _nextPointIndex = 0;
        /// <summary>
        /// While true, the timer appends new rows and keeps the newest sample in view, and the
        /// database reload methods return early. A left mouse press and CopyDb clear it; AutoScroll
        /// and Start set it.
        /// </summary>
        private bool _bAutoScroll = true;
        /// <summary>
        /// Width in ticks of the window kept in view while following new data; 10 s is 100,000,000
        /// ticks. The mouse wheel handlers set it to the current visible width.
        /// </summary>
        private double _dShowLength = TimeSpan.FromSeconds(10).Ticks;
        private List<ScottPlot.Plottable.SignalPlotXY> _listSignalPlots = new List<ScottPlot.Plottable.SignalPlotXY>();
        private double _dLeft = -1;
        private double _dRight = -1;
        /// <summary>
        /// Time of the newest polled row as received, not multiplied by 10. AutoScroll scales it by
        /// 10 before comparing it with the axis limits.
        /// </summary>
        private double _dLastTime = 0;
        /// <summary>
        /// Record-time lines added by GetValueData, one list per panel at the same index as
        /// _listFormPlots, so ClearData can remove them.
        /// </summary>
        private List<List<VLine>> _listVlines = new List<List<VLine>>();
        /// <summary>
        /// All chart panels. Index 0 is formsPlot1, and index i shows series i in multi-panel mode.
        /// _listVlines is kept index-aligned with it.
        /// </summary>
        private List<ScottPlot.FormsPlot> _listFormPlots = new List<ScottPlot.FormsPlot>();
        /// <summary>
        /// Text appended to each title: a resource string while running, and empty after Stop.
        /// SwitchChannel puts a colon after the series name only while this is non-empty.
        /// </summary>
        private string _sTitleSuffix = string.Empty;
        /// <summary>
        /// Last record time that got a line; UInt64.MaxValue means none. Stop and Stop0 reset it,
        /// so the first record time of a new run draws a line even if it repeats the last one.
        /// </summary>
        private UInt64 _nRecordTime = UInt64.MaxValue;

        /// <summary>
        /// Sets up formsPlot1 with series 0 and registers it as panel 0. The timer is created here,
        /// but only Start enables it.
        /// </summary>
        public XtraUserControl1()
        {
            InitializeComponent();
            // Series 0 value array and its signal on formsPlot1. The signal stays hidden and draws
            // only index 0 until samples arrive.
            double[] v0 = new double[10 * 60000];
            _listV.Add(v0);
            this.label1.Hide();
            this._listSignalPlot.Add(formsPlot1.Plot.AddSignalXY(this._times, this._listV[0]));
            // One white point placed 100 days before zero, far left of the 0 to 10 s starting
            // range. Unlike the data signal, it stays visible.
            double[] x1 = { -TimeSpan.FromDays(100).Ticks };
            double[] v1 = new double[] { 0 };
            formsPlot1.Plot.AddSignalXY(x1, v1, Color.White);
            _listSignalPlot[0].MaxRenderIndex = 0;
            _listSignalPlot[0].IsVisible = false;
            // GetTickFormatM formats x ticks as durations and GetTickFormatY formats y ticks. With
            // the vertical axis locked, mouse pan and zoom change only x; AxisAutoY refits y on
            // each timer tick and reload.
            formsPlot1.Configuration.DoubleClickBenchmark = false;
            formsPlot1.Plot.XAxis.TickLabelFormat(GetTickFormatM);
            formsPlot1.Plot.YAxis.TickLabelFormat(GetTickFormatY);
            formsPlot1.Configuration.LockVerticalAxis = true;
            //单独范围重置时,X轴按照开始值10s显示
            formsPlot1.RightClicked -= formsPlot1.DefaultRightClickEvent;
            // The explicit 0 to 10 s limits set the opening x view, matching the 10 s default of
            // _dShowLength.
            formsPlot1.Plot.AxisScale(100);
            formsPlot1.Plot.SetAxisLimits(xMin: TimeSpan.FromSeconds(0).Ticks, xMax: TimeSpan.FromSeconds(10).Ticks);

            //X轴缩放限制
            formsPlot1.Plot.XAxis.SetZoomOutLimit(TimeSpan.FromSeconds(100).Ticks);
            // Zoom-in stops at a view 25,000 ticks (2.5 ms) wide. Zoom-out stops at 100 s, which
            // is 1,000,000,000 ticks.
            formsPlot1.Plot.XAxis.SetZoomInLimit(5 * 5000);
            formsPlot1.MouseMove += FormsPlot1_MouseMove;

            // Panel 0 gets its own line list, which keeps _listFormPlots and _listVlines
            // index-aligned.
            this._listFormPlots.Add(formsPlot1);
            this._listVlines.Add(new List<VLine>());
            // Slot 0 is set to -1e30 so it sits far left of any view until the first sample
            // overwrites it. ClearData does the same.
            if (_times.Length > 1)
            {
                _times[0] = -1e30;
            }
            // A left press stops auto-scroll so the timer does not drag the view back. A left
            // release or a wheel turn reloads the visible range from the database.
            formsPlot1.MouseWheel += new MouseEventHandler(FormsPlot1_MouseWheel);
            formsPlot1.MouseDown += new MouseEventHandler(this.FormsPlot1_MouseDown);
            formsPlot1.MouseUp += new MouseEventHandler(this.FormsPlot1_MouseUp);
            DoubleBuffered = true;
            // Ticks run on the UI thread, so the tick handler can touch the plots directly.
            synchronousTimer = new System.Windows.Forms.Timer();
            synchronousTimer.Interval = 100;
            synchronousTimer.Tick += SynchronousTimer_Tick;
        }
        /// <summary>
        /// Adds a hidden extra panel below formsPlot1 with the same axis setup. Its wheel handler
        /// and its mouse-up, for any button, run the same database reload as formsPlot1. ChangeView
        /// calls this once per series beyond the panels already present, and ChangeSize positions
        /// and shows the panel.
        /// </summary>
        public void AddFormPlot()
        {
            ScottPlot.FormsPlot formsPlot = new ScottPlot.FormsPlot();
            formsPlot.Location = new Point(0, 308);
            formsPlot.Margin = new Padding(3, 2, 3, 2);
            formsPlot.Name = "formsPlot2";
            formsPlot.Size = new Size(974, 277);
            formsPlot.Configuration.DoubleClickBenchmark = false;
            formsPlot.Plot.XAxis.TickLabelFormat(GetTickFormatM);
            formsPlot.Plot.YAxis.TickLabelFormat(GetTickFormatY);
            formsPlot.Configuration.LockVerticalAxis = true;
            //单独范围重置时,X轴按照开始值10s显示
            formsPlot.RightClicked -= formsPlot.DefaultRightClickEvent;
            formsPlot.Plot.AxisScale(100);
            formsPlot.Plot.SetAxisLimits(xMin: TimeSpan.FromSeconds(0).Ticks, xMax: TimeSpan.FromSeconds(10).Ticks);

            //X轴缩放限制
            formsPlot.Plot.XAxis.SetZoomOutLimit(TimeSpan.FromSeconds(100).Ticks);
            formsPlot.Plot.XAxis.SetZoomInLimit(5 * 5000);

            formsPlot.MouseWheel += new MouseEventHandler(this.FormsPlot1_MouseWheel1);
            formsPlot.MouseDown += new MouseEventHandler(this.FormsPlot1_MouseDown);
            formsPlot.MouseUp += new MouseEventHandler(this.FormsPlot1_test);

            formsPlot.TabIndex = 2 + _listFormPlots.Count;
            // The panel stays hidden until ChangeSize shows it in multi-panel mode for a shown
            // series.
            formsPlot.Hide();
            this.Controls.Add(formsPlot);
            this._listFormPlots.Add(formsPlot);
            this._listVlines.Add(new List<VLine>());
        }
        /// <summary>
        /// Creates the temp database for the current guid under %TEMP%\lanvariaTemp. CreateFile
        /// replaces an existing file with an empty one, so samples already stored for this guid are
        /// lost. Does nothing without a guid; errors are only logged.
        /// </summary>
        public void CreateDb()
        {
            if (this._sGuid == string.Empty)
            {
                return;
            }

            // The folder check runs outside the try, so an I/O error here reaches the caller
            // instead of being logged.
            if (!System.IO.Directory.Exists(System.IO.Path.GetTempPath() + "\\lanvariaTemp"))
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetTempPath() + "\\lanvariaTemp");
            }
            try
            {
                lock (_syncDb)
                {
                    string dbPath = System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite";
                    // The column count is fixed here from the loaded series. The insert statements
                    // name one Value column per current series, so the series list must be loaded
                    // before this runs and must not grow without recreating the file.
                    int nSize = _info.ListSeries.Count;
                    System.Data.SQLite.SQLiteConnection.CreateFile(dbPath);
                    string connectionString = $"Data Source={dbPath};Version=3;";
                    using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connectionString))
                    {
                        conn.Open();
                        var trans = conn.BeginTransaction();
                        // With two series the statement becomes CREATE TABLE TestTable (Timestamp
                        // REAL PRIMARY KEY, Value0 REAL, Value1 REAL, Level INTEGER). Timestamp is
                        // the key, so two rows with the same time cannot both be stored.
                        string columDescrition = "CREATE TABLE TestTable (Timestamp REAL PRIMARY KEY,";
                        for (int i = 0; i < nSize; i++)
                        {
                            columDescrition = columDescrition + " Value" + i.ToString() + " REAL,";
                        }
                        // Level is the last column. The readers rely on this and stop before the
                        // final field when they copy values.
                        columDescrition = columDescrition + " Level" + " INTEGER)";
                        using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(columDescrition, conn))
                        {
                            command.ExecuteNonQuery();
                        }
                        trans.Commit();
                        conn.Close();
                    }
                    using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connectionString))
                    {
                        conn.Open();
                        var trans = conn.BeginTransaction();
                        // ID is the series index. LoadInfoFromDb reads Name, RealName, DataType,
                        // DrawColor and Show back by column positions 1 to 5.
                        using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("CREATE TABLE SerierTable (ID INTEGER PRIMARY KEY, Name TEXT, RealName TEXT,DataType INTEGER,DrawColor INTEGER,Show INTEGER)", conn))
                        {
                            command.ExecuteNonQuery();
                        }
                        trans.Commit();
                        conn.Close();
                    }
                    using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connectionString))
                    {
                        conn.Open();
                        // synchronous = OFF is a per-connection SQLite setting, so every
                        // connection that writes sets it again. Writes then skip waiting for the
                        // disk.
                        using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("PRAGMA synchronous = OFF;", conn))
                        {
                            command.ExecuteNonQuery();
                        }
                        var trans = conn.BeginTransaction();
                        for (int i = 0; i < _info.ListSeries.Count; i++)
                        {

                            using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("INSERT INTO SerierTable (ID, Name, RealName,DataType,DrawColor,Show) VALUES (@ID, @Name, @RealName,@DataType,@DrawColor,@Show)", conn))
                            {
                                command.Parameters.AddWithValue("@ID", i);
                                command.Parameters.AddWithValue("@Name", _info.ListSeries[i].Name);
                                command.Parameters.AddWithValue("@RealName", _info.ListSeries[i].RealName);
                                command.Parameters.AddWithValue("@DataType", _info.ListSeries[i].DataType);
                                command.Parameters.AddWithValue("@DrawColor", _info.ListSeries[i].DrawColor);
                                command.Parameters.AddWithValue("@Show", _info.ListSeries[i].Show);
                                command.ExecuteNonQuery();
                            }
                        }
                        trans.Commit();
                        conn.Close();
                    }

                    using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connectionString))
                    {
                        conn.Open();
                        var trans = conn.BeginTransaction();
                        // The column order here must match the positions 0 to 10 that
                        // LoadInfoFromDb reads. That reader also rejects rows with 10 or fewer
                        // fields.
                        using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("CREATE TABLE ConfigTable (ID INTEGER PRIMARY KEY, Name TEXT,TaskID INTEGER, Enable INTEGER, ConditionMode INTEGER, ConditionValue REAL, TraceCount INTEGER, ConditionVarName TEXT, ConditionRealVarName TEXT, RecordVarName TEXT, RecordRealVarName TEXT)", conn))
                        {
                            command.ExecuteNonQuery();
                        }
                        trans.Commit();
                        conn.Close();
                    }
                    using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connectionString))
                    {
                        conn.Open();
                        using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("PRAGMA synchronous = OFF;", conn))
                        {
                            command.ExecuteNonQuery();
                        }
                        var trans = conn.BeginTransaction();
                        // A single row keyed by the trace ID holds the trigger settings.
                        using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("INSERT INTO ConfigTable (ID, Name, TaskID,Enable,ConditionMode,ConditionValue,TraceCount,ConditionVarName,ConditionRealVarName,RecordVarName,RecordRealVarName) VALUES (@ID, @Name,@TaskID,@Enable,@ConditionMode,@ConditionValue,@TraceCount,@ConditionVarName,@ConditionRealVarName,@RecordVarName,@RecordRealVarName)", conn))
                        {
                            command.Parameters.AddWithValue("@ID", _info.ID);
                            command.Parameters.AddWithValue("@Name", _info.Name);
                            command.Parameters.AddWithValue("@TaskID", _info.TaskID);
                            command.Parameters.AddWithValue("@Enable", _info.Enable);
                            command.Parameters.AddWithValue("@ConditionMode", _info.ConditionMode);
                            command.Parameters.AddWithValue("@ConditionValue", _info.ConditionValue);
                            command.Parameters.AddWithValue("@TraceCount", _info.TraceCount);
                            command.Parameters.AddWithValue("@ConditionVarName", _info.ConditionVarName);
                            command.Parameters.AddWithValue("@ConditionRealVarName", _info.ConditionRealVarName);
                            command.Parameters.AddWithValue("@RecordVarName", _info.RecordVarName);
                            command.Parameters.AddWithValue("@RecordRealVarName", _info.RecordRealVarName);
                            command.ExecuteNonQuery();
                        }
                        trans.Commit();
                        conn.Close();
                    }
                }
            }
            catch (Exception)
            {
                // Any SQLite failure lands here after the earlier steps have committed, so a
                // partly built file can remain.
                Console.WriteLine("errrro");
            }
        }
        
        /// <summary>
        /// Formats a tick value as a duration for the hover label. 12,345,678 ticks is 1 s, 234 ms
        /// and 5,678 leftover ticks, which gives 1s234.567ms. 900,000,000 ticks (90 s) gives
        /// 1min30s0.0ms. Days, hours or minutes lead only when non-zero, and seconds are always
        /// written.
        /// </summary>
        public string GetTickFormat(double dTime)
        {
            TimeSpan timeSpan = new TimeSpan((long)dTime);
            int days = timeSpan.Days;
            int hours = timeSpan.Hours;
            int minutes = timeSpan.Minutes;
            int seconds = timeSpan.Seconds;
            int milliseconds = timeSpan.Milliseconds;
            long ticks = timeSpan.Ticks;
            string stDisplay = string.Empty;
            if (days > 0)
            {
                stDisplay = stDisplay + days.ToString() + "d" + hours.ToString() + "h" + minutes.ToString() + "min";
            }
            else if (hours > 0)
            {
                stDisplay = stDisplay + hours.ToString() + "h" + minutes.ToString() + "min";
            }
            else if (minutes > 0)
            {
                stDisplay = stDisplay + minutes.ToString() + "min";
            }
            // ticks % 10000 is the part below one millisecond (0 to 9,999 ticks). Dividing it by
            // 10 turns it into microseconds from 0 to 999.
            stDisplay = stDisplay + timeSpan.Seconds.ToString() + "s" + milliseconds.ToString() + "." + ((ticks % 10000) / 10).ToString() + "ms";
            return stDisplay;
        }
        /// <summary>
        /// Y tick text. Magnitudes of 100,000 or more use six-decimal exponent form, so 123456
        /// becomes 1.234560e+005. Smaller values use the default ToString.
        /// </summary>
        public string GetTickFormatY(double dTime)
        {
            string stDisplay = string.Empty;
            if (dTime >= 100000 || dTime <= -100000)
            {
                stDisplay = dTime.ToString("e6");
            }
            else
            {
                stDisplay = dTime.ToString();
            }
            return stDisplay;
        }
        /// <summary>
        /// X tick text. A minus sign is kept for negative values, and zero is 0s. Days, hours and
        /// minutes use d, h and m, and seconds appear only when at least one. The sub-second part
        /// depends on the width of formsPlot1's view: under 1 s it shows milliseconds and
        /// microseconds, under 15 s whole milliseconds, and otherwise nothing. Example: 15,000,000
        /// ticks (1.5 s) reads 1s500ms in a 10 s view and 1s in a 20 s view.
        /// </summary>
        public string GetTickFormatM(double dTime)
        {
            string stDisplay = string.Empty;
            if (dTime < 0)
            {
                dTime = -dTime;
                stDisplay += "-";
            }
            if (0 == dTime)
            {
                stDisplay = "0s";
                return stDisplay;
            }
            TimeSpan timeSpan = new TimeSpan((long)dTime);
            int days = timeSpan.Days;
            int hours = timeSpan.Hours;
            int minutes = timeSpan.Minutes;
            int seconds = timeSpan.Seconds;
            int milliseconds = timeSpan.Milliseconds;
            long ticks = timeSpan.Ticks;
            if (days > 0)
            {
                stDisplay = stDisplay + days.ToString() + "d" + hours.ToString() + "h" + minutes.ToString() + "m";
            }
            else if (hours > 0)
            {
                stDisplay = stDisplay + hours.ToString() + "h" + minutes.ToString() + "m";
            }
            else if (minutes > 0)
            {
                stDisplay = stDisplay + minutes.ToString() + "m";
            }
            // The range comes from formsPlot1 even when this formatter labels another panel's
            // axis, so every panel picks its precision from the main panel's width.
            double dMax = formsPlot1.Plot.GetAxisLimits().XMax;
            double dMin = formsPlot1.Plot.GetAxisLimits().XMin;
            double dRange = dMax - dMin;

            string temp = string.Empty;
            if (seconds >= 1)
            {
                stDisplay = stDisplay + timeSpan.Seconds.ToString() + "s";
            }

            if (dRange < TimeSpan.FromSeconds(1).Ticks)
            {
                stDisplay = stDisplay + milliseconds.ToString() + "." + ((ticks % 10000) / 10).ToString() + "ms";
            }
            else if (dRange < TimeSpan.FromSeconds(15).Ticks)
            {
                stDisplay = stDisplay + milliseconds.ToString() + "ms";
            }
            else
            {
                // In views 15 s or wider, a tick under one second gets no text at all; 5,000,000
                // ticks (0.5 s) yields an empty label.
                stDisplay = stDisplay ?? "";
            }
            return stDisplay;
        }

        /// <summary>
        /// Adds a value array and a hidden formsPlot1 signal for one more series, both using
        /// _times. Both branches leave the signal drawing only index 0, whatever is already
        /// buffered. The next timer tick or database reload raises MaxRenderIndex to the sample
        /// count.
        /// </summary>
        public void AddSeries(int pointsCount, bool showProgressPanel)
        {
            double[] v1 = new double[10 * 60000];
            this._listV.Add(v1);
            this._listSignalPlot.Add(this.formsPlot1.Plot.AddSignalXY(this._times, this._listV[this._listV.Count - 1]));
            this._listSignalPlot[this._listSignalPlot.Count - 1].IsVisible = false;
            if (this._nextPointIndex - 1 > 0)
            {
                this._listSignalPlot[this._listSignalPlot.Count - 1].MinRenderIndex = 0;
                this._listSignalPlot[this._listSignalPlot.Count - 1].MaxRenderIndex = 0;
                return;
            }
            this._listSignalPlot[this._listSignalPlot.Count - 1].MinRenderIndex = 0;
            this._listSignalPlot[this._listSignalPlot.Count - 1].MaxRenderIndex = 0;

        }
        /// <summary>
        /// Jumps formsPlot1 back to the newest sample and turns auto-scroll on. The view moves only
        /// when the newest time, scaled by 10, lies beyond the right edge. It then ends 1,000 ticks
        /// past that time and keeps _dShowLength of width; while the newest time is shorter than
        /// that width, only the right edge moves. Example with a 10 s width: a newest time of 12 s
        /// gives a view from 2 s to about 12.0001 s.
        /// </summary>
        public void AutoScroll()
        {
            var limits = this.formsPlot1.Plot.GetAxisLimits();
            double dMaxX = limits.XMax;
            double dMinX = limits.XMin;
            if (_dLastTime * 10 > dMaxX && _dLastTime * 10 - _dShowLength > 0)
            {
                this.formsPlot1.Plot.SetAxisLimits(xMin: _dLastTime * 10 - _dShowLength, xMax: _dLastTime * 10 + 1000);
            }
            else if (_dLastTime * 10 > dMaxX && _dLastTime * 10 - _dShowLength < 0)
            {
                this.formsPlot1.Plot.SetAxisLimits(xMax: _dLastTime * 10 + 1000);
            }
            Console.WriteLine("_dLastTime：" + _dLastTime.ToString());
            this.formsPlot1.Refresh(); // 重绘
            // LoadDataFromDb runs before the flag is set and returns early while auto-scroll is
            // on, so it reloads only when auto-scroll was off beforehand. When it does run, it
            // also refits y and redraws every panel.
            LoadDataFromDb();
            this._bAutoScroll = true;
        }
        public bool GetAutoScroll()
        {
            return this._bAutoScroll;
        }
        public void SetAutoScroll(bool bEnable)
        {
            this._bAutoScroll = bEnable;
        }
        /// <summary>
        /// Begins a recording run. It stops any previous run, sets series visibility for the
        /// current mode and titles the panels with the running suffix. It then starts the heartbeat
        /// thread if none is running, starts the poll and save threads, and enables the timer.
        /// </summary>
        public void Start()
        {
            lock (_sync)
            {
                // The display queue is emptied before Stop, so rows pulled by Stop's final
                // GetValueData stay queued and are drawn on the first tick.
                this._buffer.Clear();
            }
            _dLastTime = 0;
            // Stop joins and nulls the poll and save threads so Start1 can create new ones. It
            // also writes any rows still queued to the database.
            Stop();
            _bAutoScroll = true;
            // Extra-panel signals are made visible for every series that exists, whatever its Show
            // flag. ChangeView and ChangeSize apply Show to the panels.
            for (int i = 0; i < this._listSignalPlotMulti.Count; i++)
            {
                if (i >= _info.ListSeries.Count)
                {
                    break;
                }
                _listSignalPlotMulti[i].IsVisible = true;
            }
            // Single mode shows each main signal according to its Show flag. Multi mode leaves
            // only series 0 on formsPlot1, since the other series have their own panels.
            if (this._bSingalMode)
            {
                for (int i = 0; i < this._listSignalPlot.Count; i++)
                {
                    if (i >= _info.ListSeries.Count)
                    {
                        break;
                    }

                    this._listSignalPlot[i].IsVisible = this._info.ListSeries[i].Show;
                }
            }
            else
            {
                //只显示第一个通道
                for (int i = 1; i < this._listSignalPlot.Count; i++)
                {
                    this._listSignalPlot[i].IsVisible = false;
                }
            }
            // The suffix is a resource string looked up by key. Titles take the form name: suffix,
            // except panel 0 in single mode, which shows the suffix alone.
            _sTitleSuffix = PLCWinForm.Base.Languange.GetString("STR_36090", "PLCWinForm", "STR");
            for (int i = 0; i < _info.ListSeries.Count; i++)
            {
                if (i < this._listFormPlots.Count)
                {
                    string stTitle = _info.ListSeries[i].Name + ":";
                    if (i == 0 && _bSingalMode)
                    {
                        stTitle = string.Empty;
                    }
                    this._listFormPlots[i].Plot.Title(stTitle + _sTitleSuffix);
                    this._listFormPlots[i].Refresh();
                }
            }
            // Start0 does nothing while the heartbeat flag is set, so repeated starts keep a
            // single heartbeat thread. Start1 always starts the two data threads.
            this.Start0();
            this.Start1();

            synchronousTimer.Enabled = true;
        }

        /// <summary>
        /// Ends a recording run and flushes it. The timer stops, the poll and save threads are
        /// joined and one last poll is taken. Everything in the database queue is then written in
        /// one transaction, and the running suffix is removed from the titles. The heartbeat thread
        /// keeps running; Stop0 ends it.
        /// </summary>
        public void Stop()
        {
            synchronousTimer.Enabled = false;
            // Resetting the record time lets the next run draw a line for a record time equal to
            // the last one.
            _nRecordTime = UInt64.MaxValue;

            // After this join no worker thread writes _bufferData. DataSaveLoop has put any rows
            // it did not insert back into that queue.
            Stop1();

            try
            {
                // A final poll picks up rows available since the poll thread's last pass. Its
                // errors are ignored so the flush below still runs.
                this.GetValueData();
            }
            catch
            {
            }
            // The queue is moved to a local list under _syncData, and the lock is released before
            // the slower database work.
            List<SimpleDataPoint> data = new List<SimpleDataPoint>();
            object syncObj = this._syncData;
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(syncObj, ref lockTaken);
                data.AddRange(this._bufferData);
                this._bufferData.Clear();
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(syncObj);
            }
            //存数据库
            if (this._sGuid != string.Empty)
            {
                // Any database error is logged, and the rows taken from the queue are lost because
                // they are not put back.
                try
                {
                    int nSize = _info.ListSeries.Count;
                    syncObj = _syncDb;
                    lockTaken = false;
                    try
                    {
                        System.Threading.Monitor.Enter(syncObj, ref lockTaken);
                        string dbPath = System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite";
                        string connectionString = $"Data Source={dbPath};Version=3;";

                        using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connectionString))
                        {
                            conn.Open();
                            using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("PRAGMA synchronous = OFF;", conn))
                            {
                                command.ExecuteNonQuery();
                            }
                            var trans = conn.BeginTransaction();
                            for (int i = 0; i < data.Count; i++)
                            {
                                // The statement is rebuilt for every row from the current series
                                // count. With two series it reads INSERT INTO TestTable
                                // (Timestamp, Value0, Value1, Level) VALUES(@timestamp, @value0,
                                // @value1, @Level).
                                string columDescrition = "INSERT INTO TestTable (Timestamp,";

                                string columValues = " VALUES(@timestamp,";
                                for (int j = 0; j < nSize; j++)
                                {
                                    columDescrition = columDescrition + " Value" + j.ToString() + ",";
                                    columValues = columValues + " @value" + j.ToString() + ",";
                                }
                                columDescrition = columDescrition + " Level" + ")";
                                columValues = columValues + " @Level" + ")";
                                using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(columDescrition + columValues, conn))
                                {
                                    // Rows with no values are skipped. Time is stored multiplied
                                    // by 10, the same scale as _times, so database reloads can be
                                    // copied straight into it. Level alternates between 0 and 1
                                    // with the row's position in this batch.
                                    if (data[i].ListValues.Count > 0)
                                    {
                                        command.Parameters.AddWithValue("@TestTable", i % 2);
                                        command.Parameters.AddWithValue("@timestamp", data[i].Time * 10);
                                        for (int j = 0; j < nSize; j++)
                                        {
                                            if (j < data[i].ListValues.Count)
                                            {
                                                command.Parameters.AddWithValue("@value" + j.ToString(), data[i].ListValues[j]);
                                            }
                                        }
                                        command.Parameters.AddWithValue("@Level", i % 2);
                                        command.ExecuteNonQuery();
                                    }
                                }
                            }
                            // One commit covers the whole batch. If any insert throws, for example
                            // on a repeated timestamp, control leaves before Commit and the batch
                            // is not stored.
                            trans.Commit();
                            conn.Close();
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                            System.Threading.Monitor.Exit(syncObj);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    Console.WriteLine("save errrrror");
                }
            }
            try
            {
                {
                    // The titles drop the suffix and colon and keep the series names, with panel 0
                    // left untitled in single mode.
                    _sTitleSuffix = "";
                    for (int i = 0; i < _info.ListSeries.Count; i++)
                    {
                        if (i < this._listFormPlots.Count)
                        {
                            string stTitle = _info.ListSeries[i].Name;
                            if (i == 0 && _bSingalMode)
                            {
                                stTitle = string.Empty;
                            }                            
                            this._listFormPlots[i].Plot.Title(stTitle + _sTitleSuffix);
                            this._listFormPlots[i].Refresh();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("save redraw errrror: " + e.Message);
            }
        }
        /// <summary>
        /// Sets the database key and the poll key, then builds a new empty database that replaces
        /// any file for this guid. Call it after the configuration is loaded, since the schema
        /// takes its Value column count from the series list.
        /// </summary>
        public void SetGuid(string sTitle, string sGuid)
        {
            this._sGuid = sGuid;
            _sTitle = sTitle;
            this.CreateDb();
        }
        /// <summary>
        /// Resets the control to an empty trace. It stops all threads, empties the in-memory view
        /// and replaces the database with an empty one. It then removes the record lines and
        /// restores the 0 to 10 s view and width.
        /// </summary>
        public void ClearData()
        {
            // Stop0 ends the heartbeat first. Stop then flushes queued rows into the old database,
            // which is deleted below.
            Stop0();
            Stop();
            _nextPointIndex = 0;

            if (_times.Length > 1)
            {
                _times[0] = -1e30;
            }

            // Setting MaxRenderIndex to 0 hides old samples without clearing the arrays. Later
            // appends overwrite them from slot 0.
            for (int i = 0; i < this._listSignalPlot.Count; i++)
            {
                this._listSignalPlot[i].MaxRenderIndex = 0;
            }

            for (int i = 0; i < this._listSignalPlotMulti.Count; i++)
            {
                this._listSignalPlotMulti[i].MaxRenderIndex = 0;
            }

            // Without a guid there is no file to delete or recreate.
            if (_sGuid != string.Empty)
            {
                //删除数据库
                try
                {
                    if (System.IO.File.Exists(System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite"))
                    {
                        System.IO.File.Delete(System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite");
                    }
                }
                catch
                {
                    Console.WriteLine("errrror");
                }
                //重新创建空数据库
                this.CreateDb();
            }
            _dLastTime = 0;
            // Each panel's record lines are removed from its plot before the lists are emptied.
            for (int i = 0; i < this._listVlines.Count; i++)
            {
                if (i < this._listFormPlots.Count)
                {
                    for (int j = 0; j < this._listVlines[i].Count; j++)
                    {
                        this._listFormPlots[i].Plot.Remove(_listVlines[i][j]);
                    }
                    this._listVlines[i].Clear();
                }
            }
            for (int i = 0; i < this._listFormPlots.Count; i++)
            {
                this._listFormPlots[i].Plot.SetAxisLimits(xMin: TimeSpan.FromSeconds(0).Ticks, xMax: TimeSpan.FromSeconds(10).Ticks);
                this._listFormPlots[i].Refresh();
            }
            _dShowLength = TimeSpan.FromSeconds(10).Ticks;
        }
        /// <summary>
        /// Loads configuration XML into _info and rebuilds signals, panels, titles and colors to
        /// match.
        /// </summary>
        public void InitChart(string sData)
        {
            LoadData(sData, ref _info);
            ChangeView();
        }
        /// <summary>
        /// Empties the series list before loading, since LoadData appends one series per Variables
        /// element.
        /// </summary>
        public void ReShowChart(string sData)
        {
            _info.ListSeries.Clear();
            LoadData(sData, ref _info);
            ChangeView();
        }
        /// <summary>
        /// Writes the configuration and the in-memory samples to an XML file and returns 0;
        /// XmlDocument.Save errors reach the caller. Times go in a TimeStamps element under the
        /// first series only, and each series gets a Values element. GetStatistics limits values to
        /// the last 1,000 samples while the times cover all of them. With 1,500 samples, TimeStamps
        /// holds 1,500 entries and each Values element holds 1,000.
        /// </summary>
        public int SaveDataToXml(string sFileName)
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            System.Xml.XmlDeclaration xmlDecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlDoc.AppendChild(xmlDecl);
            System.Xml.XmlElement rootNode = xmlDoc.CreateElement("root");
            xmlDoc.AppendChild(rootNode);

            System.Xml.XmlElement eleVersion = xmlDoc.CreateElement("version");
            eleVersion.InnerText = "1000";
            rootNode.AppendChild(eleVersion);
            System.Xml.XmlElement eleID = xmlDoc.CreateElement("id");
            eleID.InnerText = _info.ID.ToString();
            rootNode.AppendChild(eleID);

            System.Xml.XmlElement eleTaskID = xmlDoc.CreateElement("taskID");
            eleTaskID.InnerText = _info.TaskID.ToString();
            rootNode.AppendChild(eleTaskID);

            System.Xml.XmlElement eleConditionEnable = xmlDoc.CreateElement("conditionEnable");
            eleConditionEnable.InnerText = _info.Enable.ToString();
            rootNode.AppendChild(eleConditionEnable);

            System.Xml.XmlElement eleConditionMode = xmlDoc.CreateElement("ConditionMode");
            eleConditionMode.InnerText = _info.ConditionMode.ToString();
            rootNode.AppendChild(eleConditionMode);

            System.Xml.XmlElement eleConditionValue = xmlDoc.CreateElement("ConditionValue");
            eleConditionValue.InnerText = _info.ConditionValue.ToString();
            rootNode.AppendChild(eleConditionValue);

            System.Xml.XmlElement eleConditionType = xmlDoc.CreateElement("ConditionType");
            eleConditionType.InnerText = _info.ConditionType.ToString();
            rootNode.AppendChild(eleConditionType);

            System.Xml.XmlElement eleTraceCount = xmlDoc.CreateElement("TraceCount");
            eleTraceCount.InnerText = _info.TraceCount.ToString();
            rootNode.AppendChild(eleTraceCount);

            System.Xml.XmlElement eleConditionVarName = xmlDoc.CreateElement("ConditionVarName");
            eleConditionVarName.InnerText = _info.ConditionVarName;
            rootNode.AppendChild(eleConditionVarName);

            System.Xml.XmlElement eleConditionRealVarName = xmlDoc.CreateElement("ConditionRealVarName");
            eleConditionRealVarName.InnerText = _info.ConditionRealVarName;
            rootNode.AppendChild(eleConditionRealVarName);

            System.Xml.XmlElement eleRecordVarName = xmlDoc.CreateElement("RecordVarName");
            eleRecordVarName.InnerText = _info.RecordVarName;
            rootNode.AppendChild(eleRecordVarName);

            System.Xml.XmlElement eleRecordRealVarName = xmlDoc.CreateElement("RecordRealVarName");
            eleRecordRealVarName.InnerText = _info.RecordRealVarName;
            rootNode.AppendChild(eleRecordRealVarName);

            System.Xml.XmlElement eleValBufSize = xmlDoc.CreateElement("ValBufSize");
            eleValBufSize.InnerText = _info.ValBufSize.ToString();
            rootNode.AppendChild(eleValBufSize);


            int nSeriesIndex = 0;
            List<string> listV = new List<string>();
            GetStatistics(ref listV);
            foreach (var serier in _info.ListSeries)
            {
                System.Xml.XmlElement eleVariables = xmlDoc.CreateElement("Variables");
                System.Xml.XmlElement eleVariableName = xmlDoc.CreateElement("VariableName");
                eleVariableName.InnerText = serier.Name;
                eleVariables.AppendChild(eleVariableName);
                System.Xml.XmlElement eleVariableRealName = xmlDoc.CreateElement("VariableRealName");
                eleVariableRealName.InnerText = serier.RealName;
                eleVariables.AppendChild(eleVariableRealName);
                System.Xml.XmlElement eleDataType = xmlDoc.CreateElement("DataType");
                eleDataType.InnerText = serier.DataType.ToString();
                eleVariables.AppendChild(eleDataType);
                System.Xml.XmlElement eleDrawColor = xmlDoc.CreateElement("drawColor");
                eleDrawColor.InnerText = serier.DrawColor.ToString();
                eleVariables.AppendChild(eleDrawColor);
                System.Xml.XmlElement elTimeMinWarnEnable = xmlDoc.CreateElement("MinWarnEnable");
                elTimeMinWarnEnable.InnerText = serier.MinWarnEnable.ToString();
                eleVariables.AppendChild(elTimeMinWarnEnable);
                System.Xml.XmlElement eleLowerLimit = xmlDoc.CreateElement("LowerLimit");
                eleLowerLimit.InnerText = serier.LowerLimit.ToString();
                eleVariables.AppendChild(eleLowerLimit);
                System.Xml.XmlElement eleLowerLimitWarnningColor = xmlDoc.CreateElement("LowerLimitWarnningColor");
                eleLowerLimitWarnningColor.InnerText = serier.LowerLimitWarnningColor.ToString();
                eleVariables.AppendChild(eleLowerLimitWarnningColor);
                System.Xml.XmlElement eleMaxWarnEnable = xmlDoc.CreateElement("MaxWarnEnable");
                eleMaxWarnEnable.InnerText = serier.MaxWarnEnable.ToString();
                eleVariables.AppendChild(eleMaxWarnEnable);
                System.Xml.XmlElement eleUpperLimit = xmlDoc.CreateElement("UpperLimit");
                eleUpperLimit.InnerText = serier.UpperLimit.ToString();
                eleVariables.AppendChild(eleUpperLimit);
                System.Xml.XmlElement eleUpperLimitWarnningColor = xmlDoc.CreateElement("UpperLimitWarnningColor");
                eleUpperLimitWarnningColor.InnerText = serier.UpperLimitWarnningColor.ToString();
                eleVariables.AppendChild(eleUpperLimitWarnningColor);
                System.Xml.XmlElement eleShow = xmlDoc.CreateElement("Show");
                eleShow.InnerText = serier.Show.ToString();
                eleVariables.AppendChild(eleShow);
                System.Xml.XmlElement eleGain = xmlDoc.CreateElement("Gain");
                eleGain.InnerText = serier.Gain.ToString();
                eleVariables.AppendChild(eleGain);
                System.Xml.XmlElement eleOffset = xmlDoc.CreateElement("Offset");
                eleOffset.InnerText = serier.Offset.ToString();
                eleVariables.AppendChild(eleOffset);

                if (nSeriesIndex == 0)
                {
                    if (listV.Count > 0)
                    {
                        string sTimes = listV[0];
                        System.Xml.XmlElement eleTimeStamps = xmlDoc.CreateElement("TimeStamps");
                        eleTimeStamps.InnerText = sTimes;
                        eleVariables.AppendChild(eleTimeStamps);
                    }
                }

                System.Xml.XmlElement eleValues = xmlDoc.CreateElement("Values");
                // GetStatistics returns one time entry plus one entry per series, so each series'
                // Variables element is appended here.
                if (listV.Count > nSeriesIndex + 1)
                {
                    string sValues = listV[nSeriesIndex + 1];
                    eleValues.InnerText = sValues;
                    eleVariables.AppendChild(eleValues);
                    rootNode.AppendChild(eleVariables);
                }
                nSeriesIndex++;
            }
            xmlDoc.Save(sFileName);
            return 0;
        }
        /// <summary>
        /// Builds the same configuration XML with empty TimeStamps and Values elements, returns it
        /// through sConfigData and returns 0. On an exception it returns -1 and leaves sConfigData
        /// unchanged.
        /// </summary>
        public int SaveDataToData(ref string sConfigData)
        {
            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                System.Xml.XmlDeclaration xmlDecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDoc.AppendChild(xmlDecl);
                System.Xml.XmlElement rootNode = xmlDoc.CreateElement("root");
                xmlDoc.AppendChild(rootNode);

                System.Xml.XmlElement eleVersion = xmlDoc.CreateElement("version");
                eleVersion.InnerText = "1000";
                rootNode.AppendChild(eleVersion);
                System.Xml.XmlElement eleID = xmlDoc.CreateElement("id");
                eleID.InnerText = _info.ID.ToString();
                rootNode.AppendChild(eleID);

                System.Xml.XmlElement eleTaskID = xmlDoc.CreateElement("taskID");
                eleTaskID.InnerText = _info.TaskID.ToString();
                rootNode.AppendChild(eleTaskID);

                System.Xml.XmlElement eleConditionEnable = xmlDoc.CreateElement("conditionEnable");
                eleConditionEnable.InnerText = _info.Enable.ToString();
                rootNode.AppendChild(eleConditionEnable);

                System.Xml.XmlElement eleConditionMode = xmlDoc.CreateElement("ConditionMode");
                eleConditionMode.InnerText = _info.ConditionMode.ToString();
                rootNode.AppendChild(eleConditionMode);

                System.Xml.XmlElement eleConditionValue = xmlDoc.CreateElement("ConditionValue");
                eleConditionValue.InnerText = _info.ConditionValue.ToString();
                rootNode.AppendChild(eleConditionValue);

                System.Xml.XmlElement eleConditionType = xmlDoc.CreateElement("ConditionType");
                eleConditionType.InnerText = _info.ConditionType.ToString();
                rootNode.AppendChild(eleConditionType);

                System.Xml.XmlElement eleTraceCount = xmlDoc.CreateElement("TraceCount");
                eleTraceCount.InnerText = _info.TraceCount.ToString();
                rootNode.AppendChild(eleTraceCount);

                System.Xml.XmlElement eleConditionVarName = xmlDoc.CreateElement("ConditionVarName");
                eleConditionVarName.InnerText = _info.ConditionVarName;
                rootNode.AppendChild(eleConditionVarName);

                System.Xml.XmlElement eleConditionRealVarName = xmlDoc.CreateElement("ConditionRealVarName");
                eleConditionRealVarName.InnerText = _info.ConditionRealVarName;
                rootNode.AppendChild(eleConditionRealVarName);

                System.Xml.XmlElement eleRecordVarName = xmlDoc.CreateElement("RecordVarName");
                eleRecordVarName.InnerText = _info.RecordVarName;
                rootNode.AppendChild(eleRecordVarName);

                System.Xml.XmlElement eleRecordRealVarName = xmlDoc.CreateElement("RecordRealVarName");
                eleRecordRealVarName.InnerText = _info.RecordRealVarName;
                rootNode.AppendChild(eleRecordRealVarName);

                System.Xml.XmlElement eleValBufSize = xmlDoc.CreateElement("ValBufSize");
                eleValBufSize.InnerText = _info.ValBufSize.ToString();
                rootNode.AppendChild(eleValBufSize);

                int nSeriesIndex = 0;
                List<string> listV = new List<string>();
                foreach (var serier in _info.ListSeries)
                {
                    System.Xml.XmlElement eleVariables = xmlDoc.CreateElement("Variables");
                    System.Xml.XmlElement eleVariableName = xmlDoc.CreateElement("VariableName");
                    eleVariableName.InnerText = serier.Name;
                    eleVariables.AppendChild(eleVariableName);
                    System.Xml.XmlElement eleVariableRealName = xmlDoc.CreateElement("VariableRealName");
                    eleVariableRealName.InnerText = serier.RealName;
                    eleVariables.AppendChild(eleVariableRealName);
                    System.Xml.XmlElement eleDataType = xmlDoc.CreateElement("DataType");
                    eleDataType.InnerText = serier.DataType.ToString();
                    eleVariables.AppendChild(eleDataType);
                    System.Xml.XmlElement eleDrawColor = xmlDoc.CreateElement("drawColor");
                    eleDrawColor.InnerText = serier.DrawColor.ToString();
                    eleVariables.AppendChild(eleDrawColor);
                    System.Xml.XmlElement elTimeMinWarnEnable = xmlDoc.CreateElement("MinWarnEnable");
                    elTimeMinWarnEnable.InnerText = serier.MinWarnEnable.ToString();
                    eleVariables.AppendChild(elTimeMinWarnEnable);
                    System.Xml.XmlElement eleLowerLimit = xmlDoc.CreateElement("LowerLimit");
                    eleLowerLimit.InnerText = serier.LowerLimit.ToString();
                    eleVariables.AppendChild(eleLowerLimit);
                    System.Xml.XmlElement eleLowerLimitWarnningColor = xmlDoc.CreateElement("LowerLimitWarnningColor");
                    eleLowerLimitWarnningColor.InnerText = serier.LowerLimitWarnningColor.ToString();
                    eleVariables.AppendChild(eleLowerLimitWarnningColor);
                    System.Xml.XmlElement eleMaxWarnEnable = xmlDoc.CreateElement("MaxWarnEnable");
                    eleMaxWarnEnable.InnerText = serier.MaxWarnEnable.ToString();
                    eleVariables.AppendChild(eleMaxWarnEnable);
                    System.Xml.XmlElement eleUpperLimit = xmlDoc.CreateElement("UpperLimit");
                    eleUpperLimit.InnerText = serier.UpperLimit.ToString();
                    eleVariables.AppendChild(eleUpperLimit);
                    System.Xml.XmlElement eleUpperLimitWarnningColor = xmlDoc.CreateElement("UpperLimitWarnningColor");
                    eleUpperLimitWarnningColor.InnerText = serier.UpperLimitWarnningColor.ToString();
                    eleVariables.AppendChild(eleUpperLimitWarnningColor);
                    System.Xml.XmlElement eleShow = xmlDoc.CreateElement("Show");
                    eleShow.InnerText = serier.Show.ToString();
                    eleVariables.AppendChild(eleShow);
                    System.Xml.XmlElement eleGain = xmlDoc.CreateElement("Gain");
                    eleGain.InnerText = serier.Gain.ToString();
                    eleVariables.AppendChild(eleGain);
                    System.Xml.XmlElement eleOffset = xmlDoc.CreateElement("Offset");
                    eleOffset.InnerText = serier.Offset.ToString();
                    eleVariables.AppendChild(eleOffset);

                    if (nSeriesIndex == 0)
                    {

                        System.Xml.XmlElement eleTimeStamps = xmlDoc.CreateElement("TimeStamps");
                        eleTimeStamps.InnerText = "";
                        eleVariables.AppendChild(eleTimeStamps);
                    }

                    System.Xml.XmlElement eleValues = xmlDoc.CreateElement("Values");

                    eleValues.InnerText = "";
                    eleVariables.AppendChild(eleValues);
                    rootNode.AppendChild(eleVariables);
                }
                // InnerXml includes the declaration as well as the root element.
                sConfigData = xmlDoc.InnerXml;
            }
            catch (Exception e)
            {
                Console.WriteLine("save data errrror: " + e.Message);
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Copies the temp database to sFileName. File.Copy here does not overwrite, so the target
        /// must not exist. -1 when the temp file is missing or the copy fails.
        /// </summary>
        public int SaveDataToDb(string sFileName)
        {
            try
            {
                if (!System.IO.File.Exists(System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite"))
                {
                    return -1;
                }
                System.IO.File.Copy(System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite", sFileName);
            }
            catch
            {
                return -1;
            }
            return 0;
        }
        public void SaveDataToCsv(string sFileName)
        {

        }
        public void SaveDataToPng(string sFileName)
        {
            // Only formsPlot1 is saved, so in multi-panel mode the extra panels are not in the
            // image. The image format follows the file name's extension.
            formsPlot1.Plot.SaveFig(sFileName);
        }
        /// <summary>
        /// Reads trigger settings from ConfigTable and appends the series rows from SerierTable to
        /// info.ListSeries, using the column positions that CreateDb lays out. Returns -1 when
        /// ConfigTable yields no row with more than 10 fields or on a connection error, and 0
        /// otherwise. The list is not cleared here. A read error in the series table is swallowed,
        /// so a partial series list can come back with 0.
        /// </summary>
        int LoadInfoFromDb(string sFileName, ref TRACE_INFO_PLC info)
        {
            try
            {
                string dbPath = sFileName;
                string connectionString = $"Data Source={dbPath};Version=3;";

                #region _info
                using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connectionString))
                {
                    conn.Open();
                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("PRAGMA synchronous = OFF;", conn))
                    {
                        command.ExecuteNonQuery();
                    }
                    var trans = conn.BeginTransaction();
                    string sql = $"SELECT * FROM ConfigTable";
                    bool hasData = false;
                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sql, conn))
                    {
                        Console.WriteLine("SELECT * FROM ConfigTable is done!");
                        try
                        {
                            System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader();
                            while (reader.Read())
                            {
                                // A row needs at least 11 fields, positions 0 to 10, before any
                                // value is read. A shorter row ends the loop and leaves hasData
                                // false.
                                if (10 >= reader.FieldCount)
                                {
                                    break;
                                }
                                hasData = true;
                                info.ID = reader.GetInt32(0);
                                info.Name = reader.GetString(1);
                                info.TaskID = reader.GetInt32(2);
                                // Booleans are stored as integers: zero reads as false and
                                // anything else as true.
                                info.Enable = reader.GetInt32(3) == 0 ? false : true;
                                Console.WriteLine("info.enable:" + info.Enable.ToString());
                                info.ConditionMode = reader.GetInt32(4);
                                info.ConditionValue = reader.GetFloat(5);
                                info.TraceCount = reader.GetInt32(6);
                                info.ConditionVarName = reader.GetString(7);
                                info.ConditionRealVarName = reader.GetString(8);
                                info.RecordVarName = reader.GetString(9);
                                info.RecordRealVarName = reader.GetString(10);
                            }
                            reader.Close();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Without a config row the series table is not read, and the caller gets -1.
                    if (!hasData)
                    {
                        return -1;
                    }
                    trans.Commit();
                    conn.Close();
                }
                #endregion
                #region _info.ListSeries
                using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connectionString))
                {
                    conn.Open();
                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("PRAGMA synchronous = OFF;", conn))
                    {
                        command.ExecuteNonQuery();
                    }
                    using (System.Data.SQLite.SQLiteCommand queryCommand = new System.Data.SQLite.SQLiteCommand("SELECT * FROM SerierTable", conn))
                    {
                        try
                        {
                            System.Data.SQLite.SQLiteDataReader reader = queryCommand.ExecuteReader();
                            while (reader.Read())
                            {
                                // Only Name, RealName, DataType, DrawColor and Show are stored per
                                // series, so the other series fields keep their defaults.
                                var series = new SERIRES_INFO_PLC();
                                series.Name = reader.GetString(1);
                                series.RealName = reader.GetString(2);
                                series.DataType = reader.GetInt32(3);
                                series.DrawColor = reader.GetInt32(4);
                                series.Show = reader.GetInt32(5) == 0 ? false : true;
                                Console.WriteLine("show:" + series.Show.ToString() + " reader:" + reader.GetInt32(5).ToString());
                                info.ListSeries.Add(series);
                            }
                            Console.WriteLine("reader close");
                        }
                        catch (Exception)
                        {
                        }
                    }
                    Console.WriteLine("trans.Commit();");
                    Console.WriteLine("conn.Close();");
                    conn.Close();
                    Console.WriteLine("!!!!");
                }
                #endregion
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Replaces this control's temp database with a copy of sFileName, then turns auto-scroll
        /// off and reloads the current x range from it. Returns -1 only when sFileName does not
        /// exist. A failed copy is logged, and the reload still runs and 0 is returned.
        /// </summary>
        public int CopyDb(string sFileName)
        {
            try
            {
                Console.WriteLine("copy db");
                if (!System.IO.File.Exists(sFileName))
                {
                    return -1;
                }
                Console.WriteLine("copy:" + sFileName + "-" + System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite");
                if (System.IO.File.Exists(System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite"))
                {
                    System.IO.File.Delete(System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite");
                }
                System.IO.File.Copy(sFileName, System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine("errrrr:" + sFileName + "-" + System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite");
            }
            this._bAutoScroll = false;
            LoadDataFromDb();
            return 0;
        }
        /// <summary>
        /// Reads the file as a SQLite database through LoadInfoFromDb. The series list is cleared
        /// first, even when the file is missing or empty and -1 is returned. Samples are not loaded
        /// here; CopyDb does that.
        /// </summary>
        public int LoadDataFromXml(string sFileName)
        {
            Console.WriteLine("LoadDataFromXml");
            _info.ListSeries.Clear();
            FileInfo fileInfo = new FileInfo(sFileName);
            if (fileInfo.Exists)
            {
                long nFileSize = fileInfo.Length;
                if (nFileSize == 0)
                {
                    return -1;
                }
                Console.WriteLine(string.Format("File size: {0} bytes", nFileSize));
            }
            else
            {
                return -1;
            }
            return LoadInfoFromDb(sFileName, ref _info);
        }
        /// <summary>
        /// True when no series are configured or no samples are in memory. Samples held only in the
        /// database do not count.
        /// </summary>
        public bool IsEmptyData()
        {
            if (_info.ListSeries.Count == 0)
            {
                return true;
            }
            if (this._nextPointIndex == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Appends statistics to listData in a fixed order. The first three come from the gaps
        /// between in-memory times: the smallest non-zero gap, the largest gap and the population
        /// standard deviation. With a guid, the database then supplies COUNT, MIN, AVG, SUM and MAX
        /// of Timestamp, followed by the same five for each Value column in series order.
        /// </summary>
        public void GetyStaticsInfo(ref List<double> listData)
        {
            List<string> listSql = new List<string>();
            listSql.Add($"SELECT COUNT(timestamp) FROM TestTable;");
            listSql.Add($"SELECT MIN(timestamp) FROM TestTable;");
            listSql.Add($"SELECT AVG(timestamp) FROM TestTable;");
            listSql.Add($"SELECT SUM(timestamp) FROM TestTable;");
            listSql.Add($"SELECT MAX(timestamp) FROM TestTable;");
            for (int i = 0; i < _info.ListSeries.Count; i++)
            {
                listSql.Add($"SELECT COUNT(Value" + i.ToString() + ") FROM TestTable;");
                listSql.Add($"SELECT MIN(Value" + i.ToString() + ") FROM TestTable;");
                listSql.Add($"SELECT AVG(Value" + i.ToString() + ") FROM TestTable;");
                listSql.Add($"SELECT SUM(Value" + i.ToString() + ") FROM TestTable;");
                listSql.Add($"SELECT MAX(Value" + i.ToString() + ") FROM TestTable;");
            }

            double fStandardDeviation = 0;
            double fSum = 0;
            double fSquareSum = 0;
            double fSumV = 0;
            double fMax = 0;
            // fMin starts at 100,000,000 and skips zero gaps, so when no non-zero gap is below
            // that, 100,000,000 is reported.
            double fMin = 100000000.0;
            double dead = 0;
            // The first gap is measured from 0, so it equals the first stored time. Example: times
            // 0, 100 and 300 give gaps of 0, 100 and 200. That is an average of 100, a minimum of
            // 100, a maximum of 200 and a deviation of about 81.65.
            for (int i = 0; i < this._nextPointIndex; i++)
            {
                fSum = fSum + (this._times[i] - dead);
                dead = this._times[i];
            }
            dead = 0;
            double fAverage = 0;
            if (_nextPointIndex != 0)
            {
                fAverage = fSum / this._nextPointIndex;
            }
            for (int i = 0; i < this._nextPointIndex; i++)
            {
                double fV = this._times[i] - dead;
                dead = this._times[i];
                fSumV = fSumV + fV;
                fMax = Math.Max(fMax, fV);
                if (fV != 0)
                {
                    fMin = Math.Min(fMin, fV);
                }
                fSquareSum = fSquareSum + Math.Pow((fV - fAverage), 2);
            }
            double fStandard = 0;
            if (_nextPointIndex != 0)
            {
                fStandard = Math.Sqrt(fSquareSum / _nextPointIndex);
            }
            listData.Add(fMin);
            listData.Add(fMax);
            listData.Add(fStandard);

            try
            {
                lock (_syncDb)
                {
                    // Without a guid only the three gap statistics are returned.
                    if (_sGuid == string.Empty)
                    {
                        return;
                    }
                    string dbPath = System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite";
                    string connectionString = $"Data Source={dbPath};Version=3;";
                    DateTime time = DateTime.Now;
                    using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connectionString))
                    {
                        conn.Open();
                        using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("PRAGMA synchronous = OFF;", conn))
                        {
                            command.ExecuteNonQuery();
                        }
                        var trans = conn.BeginTransaction();
                        for (int i = 0; i < listSql.Count; i++)
                        {
                            using (System.Data.SQLite.SQLiteCommand queryCommand = new System.Data.SQLite.SQLiteCommand(listSql[i], conn))
                            {
                                try
                                {
                                    System.Data.SQLite.SQLiteDataReader reader = queryCommand.ExecuteReader();
                                    while (reader.Read())
                                    {
                                        Console.WriteLine("statics:" + reader.GetFloat(0).ToString());
                                        // GetFloat rounds each result to single precision. A query
                                        // that throws adds nothing, so the later statistics move
                                        // to earlier positions.
                                        listData.Add(reader.GetFloat(0));
                                    }
                                    reader.Close();
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        trans.Commit();
                        conn.Close();
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("static:" + e.Message);
            }
        }
        /// <summary>
        /// listData[0] is every time up to _nextPointIndex, joined by commas. listData[k + 1] holds
        /// series k from index max(0, n - 1000): with n = 1500 that is indexes 500 to 1499. Value
        /// strings are indexed by _listV position, for as many arrays as there are series.
        /// </summary>
        public void GetStatistics(ref List<string> listData)
        {
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            string sTimes = string.Empty;
            for (int i = 0; i < this._nextPointIndex; i++)
            {
                if (sTimes != string.Empty)
                {
                    sTimes = sTimes + ",";
                }
                sTimes = sTimes + _times[i].ToString();
            }
            listData.Add(sTimes);

            // One empty string per series is reserved first, so listData[j + 1] exists for every
            // series even when no samples are kept.
            for (int i = 0; i < _info.ListSeries.Count; i++)
            {
                string sValues = string.Empty;
                listData.Add(sValues);
            }
            for (int j = 0; j < this._listV.Count && j < _info.ListSeries.Count; j++)
            {
                // Only the newest 1,000 samples of each series are written.
                for (int i = _nextPointIndex > 1000 ? _nextPointIndex - 1000 : 0; i < this._nextPointIndex; i++)
                {
                    if (listData[j + 1] != string.Empty)
                    {
                        listData[j + 1] = listData[j + 1] + ",";
                    }
                    listData[j + 1] = listData[j + 1] + this._listV[j][i].ToString();
                }
            }
            sw.Stop();
            Console.WriteLine("耗时: " + sw.Elapsed.ToString());
        }

        /// <summary>
        /// Resizes the control and lays out panels for the current mode. Single mode stretches
        /// formsPlot1 over the control, hides every other panel and applies Show to the main
        /// signals from index 1. Multi mode stacks one panel per shown series, up to three per
        /// height; with three or more shown, the control grows to six times height. Example: height
        /// 600 with two shown gives two 300-pixel panels at tops 0 and 300. Five shown give
        /// 200-pixel panels at tops 0 to 800.
        /// </summary>
        public void ChangeSize(int height, int width)
        {
            try
            {
                this.Height = height;
                this.Width = width;

                if (this._bSingalMode)
                {
                    this.formsPlot1.Height = this.Height;
                    this.formsPlot1.Width = this.Width;
                    this.formsPlot1.Left = this.Left;
                    this._listFormPlots[0].Show();
                    for (int i = 1; i < this._listFormPlots.Count; i++)
                    {
                        this._listFormPlots[i].Hide();
                    }
                    for (int i = 1; i < this._listSignalPlot.Count; i++)
                    {
                        if (i >= _info.ListSeries.Count)
                        {
                            break;
                        }
                        this._listSignalPlot[i].IsVisible = this._info.ListSeries[i].Show;
                    }
                }
                else
                {
                    // nIndex is the next panel top. With no series shown nSize ends at 0, but the
                    // division runs only for shown series, so it is never reached.
                    int nIndex = 0;
                    int nSize = 3;
                    int nShowSize = 0;
                    for (int i = 0; i < this._info.ListSeries.Count; i++)
                    {
                        if (this._info.ListSeries[i].Show)
                        {
                            nShowSize++;
                        }
                    }
                    if (nShowSize < 3)
                    {
                        nSize = nShowSize;
                    }
                    else
                    {
                        this.Height = 6 * height;
                    }

                    // Main-panel signals other than series 0 are hidden, since their series are
                    // drawn on their own panels.
                    for (int i = 1; i < this._listSignalPlot.Count; i++)
                    {
                        this._listSignalPlot[i].IsVisible = false;
                    }
                    for (int i = 0; i < this._info.ListSeries.Count; i++)
                    {
                        if (i < this._listFormPlots.Count)
                        {
                            if (this._info.ListSeries[i].Show)
                            {
                                this._listFormPlots[i].Top = nIndex;
                                this._listFormPlots[i].Left = this.Left;
                                nIndex = nIndex + height / nSize;
                                Console.WriteLine("1 this._listFormPlots[i].Height = height / nSize" + i.ToString() + " size:" + nSize.ToString() + " this._listFormPlots.Count:" + this._listFormPlots.Count.ToString());

                                try
                                {
                                    this._listFormPlots[i].Height = height / nSize;
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine(e.Message);
                                }

                                Console.WriteLine("2 this._listFormPlots[i].Height = height / nSize");
                                this._listFormPlots[i].Width = this.Width;
                                this._listFormPlots[i].Show();
                            }
                            else
                            {
                                this._listFormPlots[i].Hide();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(" public void ChangeSize(int height, int width):" +  e.Message);
            }
            this.Refresh();
        }
        /// <summary>
        /// Brings signals and panels up to the loaded series count and applies titles, visibility
        /// and colors. AddSeries adds a missing main signal and AddFormPlot a missing panel. From
        /// series 1 onward, a new panel also gets its own signal, a helper object and a far-left
        /// white point. Visibility here follows each Show flag regardless of mode; ChangeSize and
        /// Start apply the mode-specific rules. Main signals beyond the series count are hidden,
        /// and nothing is removed.
        /// </summary>
        public void ChangeView()
        {
            Console.WriteLine("this._info size is " + _info.ListSeries.Count);
            System.Diagnostics.Stopwatch sw1 = new System.Diagnostics.Stopwatch();
            sw1.Start();
            int nSize = this._listFormPlots.Count;
            for (int i = 0; i < this._info.ListSeries.Count; i++)
            {
                Console.WriteLine("ChangeView:" + _info.ListSeries[i].Name);
                // i + 1 > Count means series i has no main signal yet. AddSeries appends both its
                // value array and its signal.
                if (i + 1 > this._listSignalPlot.Count)
                {
                    this.AddSeries(0, false);
                }

                Console.WriteLine("this._times[0]:" + this._times[0].ToString());
                if (i + 1 > this._listFormPlots.Count)
                {
                    AddFormPlot();
                    if (i != 0 && this._listFormPlots.Count > i)
                    {
                        Console.WriteLine("add:" + i + " listV" + (_listV.Count - 1));
                        // The panel's signal uses the last value array, which is series i's array
                        // when AddSeries has just added it in this pass.
                        this._listSignalPlotMulti.Add(this._listFormPlots[i].Plot.AddSignalXY(_times, this._listV[this._listV.Count - 1]));
                        // The helper gets the panel, its signal, formsPlot1's top, the series name
                        // and the shared hover label, and it handles mouse moves on this panel.
                        DORLEVIAPlot wclplot = new DORLEVIAPlot();
                        wclplot.formsPlot1 = this._listFormPlots[i];
                        wclplot.plotxy = this._listSignalPlotMulti[this._listSignalPlotMulti.Count - 1];
                        wclplot.nTop = formsPlot1.Top;
                        if (i < this._listFormPlots.Count)
                        {
                            wclplot.sName = this._info.ListSeries[i].Name;
                        }
                        wclplot.label1 = this.label1;
                        this._listWplot.Add(wclplot);
                        this._listFormPlots[i].MouseMove += wclplot.FormsPlot_MouseMove;

                        double[] x1 = { -TimeSpan.FromDays(100).Ticks };
                        double[] v1 = new double[] { 0 };
                        this._listFormPlots[i].Plot.AddSignalXY(x1, v1, Color.White);
                        int nRenderIndex = 0;
                        if (nRenderIndex < 0)
                        {
                            nRenderIndex = 0;
                        }
                        // The new signal draws only index 0 and stays hidden. Later in this pass
                        // the Show flag sets its visibility, and the timer sets how many points it
                        // draws.
                        this._listSignalPlotMulti[this._listSignalPlotMulti.Count - 1].MaxRenderIndex = nRenderIndex;
                        this._listSignalPlotMulti[this._listSignalPlotMulti.Count - 1].IsVisible = false;

                    }
                }

                if (i < this._listFormPlots.Count)
                {
                    string stTitle = _info.ListSeries[i].Name;
                    if (i == 0 && _bSingalMode)
                    {
                        stTitle = string.Empty;
                    }
                    // Helper entry i - 1 belongs to panel i and receives the same title text.
                    if (this._listWplot.Count >= i && i >= 1)
                    {
                        this._listWplot[i - 1].sName = stTitle;
                    }
                    Console.WriteLine("sname----:" + stTitle);
                    this._listFormPlots[i].Plot.Title(stTitle + _sTitleSuffix);
                }
                this._listSignalPlot[i].IsVisible = this._info.ListSeries[i].Show;

                //2.2 颜色模式
                Color color = Color.Black;

                // DrawColor maps 0 to 5 onto black, blue, green, red, gray and yellow, and any
                // other value keeps black. The color goes to the main signal and to the series'
                // own panel signal.
                int index = _info.ListSeries[i].DrawColor;
                switch (index)
                {
                    case 0:
                        color = Color.Black;
                        break;
                    case 1:
                        color = Color.Blue;
                        break;
                    case 2:
                        color = Color.Green;
                        break;
                    case 3:
                        color = Color.Red;
                        break;
                    case 4:
                        color = Color.Gray;
                        break;
                    case 5:
                        color = Color.Yellow;
                        break;
                    default:
                        break;
                }
                this._listSignalPlot[i].Color = color;
                if (i != 0)
                {
                    Console.WriteLine("set:" + i + " _listSignalPlotMulti" + _listSignalPlotMulti.Count);
                    if (_listSignalPlotMulti.Count > i - 1 && _info.ListSeries.Count > i)
                    {
                        this._listSignalPlotMulti[i - 1].IsVisible = this._info.ListSeries[i].Show;
                        this._listSignalPlotMulti[i - 1].Color = color;
                    }
                }
            }
            // Main signals past the series count are hidden and draw only index 0.
            for (int i = _info.ListSeries.Count; i < this._listSignalPlot.Count; i++)
            {
                this._listSignalPlot[i].MaxRenderIndex = 0;
                this._listSignalPlot[i].IsVisible = false;
            }
            sw1.Stop();
            Console.WriteLine("Change View耗时: " + sw1.ElapsedMilliseconds.ToString());

            Console.WriteLine("change view ");
            System.Diagnostics.Stopwatch sw2 = new System.Diagnostics.Stopwatch();
            sw2.Stop();
            Console.WriteLine("Change View耗时: " + sw2.ElapsedMilliseconds.ToString());
            Console.WriteLine("change view ");
            for (int i = 0; i < this._listFormPlots.Count; i++)
            {
                this._listFormPlots[i].Refresh();
            }
        }
        #region
        /// <summary>
        /// Re-applies the current mode's layout and titles.
        /// </summary>
        public void SwitchChannel()
        {
            this.SwitchChannel(this._bSingalMode);
            return;

        }
        /// <summary>
        /// Sets single or multi-panel mode, lays the panels out for the current size and rewrites
        /// the titles. The colon after a name appears only while a run's suffix is set.
        /// </summary>
        public void SwitchChannel(bool bSingle)
        {
            Console.WriteLine("switch channel:" + bSingle.ToString());
            this._bSingalMode = bSingle;
            this.ChangeSize(this.Height, this.Width);
            for (int i = 0; i < this._info.ListSeries.Count; i++)
            {
                if (i < this._listFormPlots.Count)
                {
                    string stTitle = _info.ListSeries[i].Name;
                    if (this._sTitleSuffix != string.Empty)
                    {
                        stTitle = stTitle + ":";
                    }
                    if (i == 0 && _bSingalMode)
                    {
                        stTitle = string.Empty;
                    }
                    this._listFormPlots[i].Plot.Title(stTitle + _sTitleSuffix);
                    this._listFormPlots[i].Refresh();
                }
            }
        }
        /// <summary>
        /// Starts the heartbeat thread unless one is already flagged as running. The flag is set
        /// before the thread starts, so GeneratingLoop keeps looping after its first call.
        /// </summary>
        public void Start0()
        {
            Console.WriteLine("start0:" + _bSendHeartBeat.ToString());
            if (!this._bSendHeartBeat)
            {
                this._bSendHeartBeat = true;
                if (this._generatingThread == null)
                {
                    this._generatingThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.GeneratingLoop));
                }
                Console.WriteLine("1");
                this._generatingThread.Start();
                Console.WriteLine("2");
            }
        }
        /// <summary>
        /// Ends the heartbeat. It disables the timer, resets the record time, clears the flag and
        /// waits for GeneratingLoop, which can mean waiting out the rest of its 100 ms sleep.
        /// </summary>
        public void Stop0()
        {
            synchronousTimer.Enabled = false;
            _nRecordTime = UInt64.MaxValue;
            this._bSendHeartBeat = false;
            if (this._generatingThread != null)
            {
                this._generatingThread.Join();
                Console.WriteLine(" this._generatingThread.Join()");
                this._generatingThread = null;
            }

        }
        /// <summary>
        /// Creates the poll and save threads when absent and starts both with the run flag set. The
        /// fields must be null or hold unstarted threads, which Stop1 ensures.
        /// </summary>
        public void Start1()
        {
            if (this._bufferThread == null)
            {
                this._bufferThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.BufferLoop));
            }
            if (this._dataSaveThread == null)
            {
                this._dataSaveThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.DataSaveLoop));
            }
            this._generatingEnabled = true;
            this._bufferThread.Start();
            this._dataSaveThread.Start();
        }
        /// <summary>
        /// Clears the run flag, then joins the poll thread and then the save thread, so the save
        /// thread can finish or requeue its batch. Both fields end null.
        /// </summary>
        public void Stop1()
        {
            this._generatingEnabled = false;
            if (this._bufferThread != null)
            {
                this._bufferThread.Join();
                this._bufferThread = null;
            }

            if (this._dataSaveThread != null)
            {
                this._dataSaveThread.Join();
                Console.WriteLine("stop:"+ this._generatingEnabled.ToString());
                this._dataSaveThread = null;
            }
        }
        /// <summary>
        /// Calls heartBeat with the guid and sleeps 100 ms, repeating while the flag stays set. The
        /// do-while makes at least one call per start.
        /// </summary>
        public void GeneratingLoop()
        {
            do
            {
                PlcBridge.ManageWrapper.heartBeat(_sGuid);
                System.Threading.Thread.Sleep(100);
            }
            while (this._bSendHeartBeat);
            Console.WriteLine("GeneratingLoop break");
        }
        /// <summary>
        /// When the window handle goes away, Stop flushes the run to the database before Stop0 ends
        /// the heartbeat.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            Console.WriteLine("close");
            this.Stop();
            this.Stop0();
            base.OnHandleDestroyed(e);
        }

        #endregion
        #region
        public void SaveDbData()
        { }
        /// <summary>
        /// The save thread. Each pass moves _bufferData to a local list, inserts it into TestTable
        /// in one transaction under _syncDb, then sleeps 10 ms. A pass that throws keeps its rows,
        /// so they are retried together with the rows that follow. Without a guid, rows stay in the
        /// local list until a guid is set. The loop ends when the run flag is cleared.
        /// </summary>
        public void DataSaveLoop()
        {
            List<SimpleDataPoint> data = new List<SimpleDataPoint>();
            // The Value column count is taken once when the thread starts, so the series list
            // should not change during a run.
            int nSize = _info.ListSeries.Count;
            while (true)
            {
                if (_generatingEnabled == false)
                {
                    break;
                }

                {
                    // Taking the whole queue and releasing the lock at once keeps the poll thread
                    // from waiting on database writes.
                    List<SimpleDataPoint> moved = new List<SimpleDataPoint>();
                    object syncObj = this._syncData;
                    bool lockTaken = false;
                    try
                    {
                        System.Threading.Monitor.Enter(syncObj, ref lockTaken);
                        moved.AddRange(this._bufferData);
                        this._bufferData.Clear();
                    }
                    finally
                    {
                        if (lockTaken)
                            System.Threading.Monitor.Exit(syncObj);
                    }
                    data.AddRange(moved);
                    
                }
                DateTime startTime = DateTime.Now;

                if (this._sGuid != string.Empty)
                {
                    try
                    {
                        object syncObj = _syncDb;
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(syncObj, ref lockTaken);
                            string dbPath = System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite";
                            string connectionString = $"Data Source={dbPath};Version=3;";

                            using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connectionString))
                            {
                                conn.Open();
                                using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("PRAGMA synchronous = OFF;", conn))
                                {
                                    command.ExecuteNonQuery();
                                }
                                var trans = conn.BeginTransaction();
                                for (int i = 0; i < data.Count; i++)
                                {
                                    string columDescrition = "INSERT INTO TestTable (Timestamp,";

                                    string columValues = " VALUES(@timestamp,";
                                    for (int j = 0; j < nSize; j++)
                                    {
                                        columDescrition = columDescrition + " Value" + j.ToString() + ",";
                                        columValues = columValues + " @value" + j.ToString() + ",";
                                    }
                                    columDescrition = columDescrition + " Level" + ")";
                                    columValues = columValues + " @Level" + ")";
                                    // A stop request ends the batch here. Rows inserted so far are
                                    // committed, and the rest of data goes back to the front of
                                    // _bufferData, so Stop flushes it with the rows still there.
                                    if (!_generatingEnabled)
                                    {
                                        lock (_syncData)
                                        {
                                            this._bufferData.InsertRange(0, data.GetRange(i, data.Count - i));
                                        }
                                        break;
                                    }
                                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(columDescrition + columValues, conn))
                                    {
                                        // Rows without values are skipped. Time is stored
                                        // multiplied by 10, and Level alternates by position, as
                                        // in Stop.
                                        if (data[i].ListValues.Count > 0)
                                        {
                                            command.Parameters.AddWithValue("@TestTable", i % 2);
                                            command.Parameters.AddWithValue("@timestamp", data[i].Time * 10);
                                            for (int j = 0; j < nSize; j++)
                                            {
                                                if (j < data[i].ListValues.Count)
                                                {
                                                    command.Parameters.AddWithValue("@value" + j.ToString(), data[i].ListValues[j]);
                                                }
                                            }
                                            command.Parameters.AddWithValue("@Level", i % 2);
                                            command.ExecuteNonQuery();
                                        }
                                    }


                                }
                                trans.Commit();
                                conn.Close();
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(syncObj);
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        // continue skips data.Clear, so the failed batch stays for the next pass.
                        continue;
                    }
                    DateTime endTime = DateTime.Now;
                    var elapsed = endTime.Subtract(startTime);
                    // Rows leave the local list only after a successful commit.
                    data.Clear();
                    // After a stop request, the requeued tail is left for Stop to write.
                    if (!_generatingEnabled)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(10);


                }
                else
                {
                    System.Threading.Thread.Sleep(10);
                }
            }
            return;
        }
        /// <summary>
        /// Polls getTraceData once for _sTitle. Each returned row holds a time at index 0 followed
        /// by one raw 64-bit value per series. Values are converted by the series DataType and
        /// clamped. Each row then goes both to _bufferData for the database and to _buffer for the
        /// display. Returns -1 when no rows came back, and 0 otherwise. It runs on the poll thread
        /// and once from Stop on the caller's thread.
        /// </summary>
        public unsafe int GetValueData()
        {
            List<List<long>> listValueTest = new List<List<long>>();

            string stTitle = _sTitle;
            long tempMin = 0;
            {
                PlcBridge.ManageWrapper.getTraceData(stTitle, ref listValueTest, ref tempMin);
            }
            {
                // tempMin is reinterpreted as unsigned in the default unchecked context, so -1
                // becomes UInt64.MaxValue, which means no record time. Any other value that
                // differs from the last one adds a vertical line at that time times 10 on every
                // panel. The lines are kept in _listVlines so ClearData can remove them. This may
                // run on the buffer thread, so each plot is locked against drawing meanwhile.
                UInt64 nCurTime = (UInt64)tempMin;
                if (nCurTime != UInt64.MaxValue && _nRecordTime != nCurTime)
                {
                    _nRecordTime = nCurTime;
                    for (int i = 0; i < this._listVlines.Count; i++)
                    {
                        if (i < this._listFormPlots.Count)
                        {
                            this._listFormPlots[i].Plot.RenderLock();
                            this._listVlines[i].Add(this._listFormPlots[i].Plot.AddVerticalLine(nCurTime * 10, Color.DarkSeaGreen, 5, ScottPlot.LineStyle.Solid));
                            this._listFormPlots[i].Plot.RenderUnlock();
                        }
                    }
                }
            }


            // The record-line check above runs even when no rows come back.
            if (listValueTest.Count == 0)
            {
                return -1;
            }
            try
            {
                for (int i = 0; i < listValueTest.Count; i++)
                {
                    List<double> listValue = new List<double>();
                    // Index j in a row is series j - 1. Values beyond the series count are
                    // converted as plain numbers.
                    for (int j = 1; j < listValueTest[i].Count; j++)
                    {
                        double dv;
                        long lv = listValueTest[i][j];
                        if (j - 1 >= 0 && j - 1 < this._info.ListSeries.Count)
                        {
                            // DataType chooses how the raw long becomes a double. Type 0 keeps lv
                            // % 2, so 5 becomes 1 and -3 becomes -1. Types 4, 12 and 13
                            // reinterpret the stored bits, and any other type converts the number
                            // as it is.
                            if (this._info.ListSeries[j - 1].DataType == 0)
                            {
                                dv = Convert.ToDouble(lv % 2);
                            }
                            else if (this._info.ListSeries[j - 1].DataType == 4)
                            {
                                // The eight bytes are read as an unsigned value, so -1 becomes
                                // 18,446,744,073,709,551,615, about 1.8e19.
                                ulong uLLongValue;
                                ulong* uLLongPointer = &uLLongValue;
                                Buffer.MemoryCopy(&lv, uLLongPointer, sizeof(long), sizeof(long));
                                dv = uLLongValue;
                            }
                            else if (this._info.ListSeries[j - 1].DataType == 12)
                            {
                                // Only the first four bytes in memory are read as a float. On
                                // little-endian hardware these are the low 32 bits.
                                float floatValue;
                                float* floatPointer = &floatValue;
                                Buffer.MemoryCopy(&lv, floatPointer, sizeof(float), sizeof(float));
                                dv = floatValue;
                            }
                            else if (this._info.ListSeries[j - 1].DataType == 13)
                            {
                                // The eight bytes are read as a double, without numeric
                                // conversion.
                                double doubleValue;
                                double* doublePointer = &doubleValue;
                                Buffer.MemoryCopy(&lv, doublePointer, sizeof(long), sizeof(long));
                                dv = doubleValue;
                            }
                            else
                            {
                                dv = Convert.ToDouble(listValueTest[i][j]);
                            }
                        }
                        else
                        {
                            dv = Convert.ToDouble(listValueTest[i][j]);
                        }

                        // Values are kept within ±1e306, and tiny non-zero values within ±1e-306
                        // become 0. Double.CompareTo orders NaN below every number, so NaN fails
                        // the first test, passes the second and becomes -1e306. The first two
                        // tests clamp infinities.
                        if (dv.CompareTo(1e306) >= 0)
                        {
                            dv = 1e306;
                        }
                        else if (dv.CompareTo(-1e306) <= 0)
                        {
                            dv = -1e306;
                        }
                        else if ((dv.CompareTo(1e-306) <= 0 && dv.CompareTo(0) > 0) || (dv.CompareTo(-1e-306) >= 0 && dv.CompareTo(0) < 0))
                        {
                            dv = 0;
                        }
                        else if (double.IsNaN(dv)
                            || Double.IsInfinity(dv)
                            || Double.IsNegativeInfinity(dv) || Double.IsPositiveInfinity(dv)
                            )
                        {
                            dv = 0;
                        }
                        listValue.Add(dv);
                    }
                    //添加
                    if (listValueTest[i].Count > 0)
                    {

                        object syncObj = _syncData;
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(syncObj, ref lockTaken);
                            // The database queue gets every row with its raw time. DataSaveLoop
                            // and Stop scale the time by 10 on insert.
                            this._bufferData.Add(new SimpleDataPoint(listValueTest[i][0], listValue));
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(syncObj);
                        }
                        {
                            syncObj = _sync;
                            lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(syncObj, ref lockTaken);
                                // With more than 600,000 rows queued for display, the oldest is
                                // removed before each add, which keeps the queue at no more than
                                // 600,001 rows.
                                if (this._buffer.Count > this._times.Length)
                                {
                                    this._buffer.RemoveAt(0);
                                }
                                // _dLastTime tracks the newest row, unscaled, for AutoScroll.
                                _dLastTime = listValueTest[i][0];
                                _buffer.Add(new SimpleDataPoint(listValueTest[i][0], listValue));
                            }
                            finally
                            {
                                if (lockTaken)
                                    System.Threading.Monitor.Exit(syncObj);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // A conversion error ends the loop silently. Rows queued before the error stay, and 0
            // is still returned.
            return 0;
        }
        /// <summary>
        /// Applies the same clamping as GetValueData to values read back from the database. It
        /// keeps the ±1e306 limits, turns tiny non-zero values into 0, and turns NaN into -1e306
        /// because CompareTo orders NaN lowest.
        /// </summary>
        public void GetNewValue(ref double value)
        {
            if (value.CompareTo(1e306) >= 0)
            {
                value = 1e306;
            }
            else if (value.CompareTo(-1e306) <= 0)
            {
                value = -1e306;
            }
            else if ((value.CompareTo(1e-306) <= 0 && value.CompareTo(0) > 0) || (value.CompareTo(-1e-306) >= 0 && value.CompareTo(0) < 0))
            {
                value = 0;
            }
            else if (double.IsNaN(value)
                || Double.IsInfinity(value)
                || Double.IsNegativeInfinity(value) || Double.IsPositiveInfinity(value)
                )
            {
                value = 0;
            }
        }
        /// <summary>
        /// The poll thread calls GetValueData about every 10 ms until the run flag clears. The flag
        /// is checked before and after each poll, so a stop does not wait for another poll.
        /// </summary>
        public void BufferLoop()
        {
            while (true)
            {
                if (_generatingEnabled == false)
                {
                    break;
                }
                this.GetValueData();

                if (_generatingEnabled == false)
                {
                    break;
                }
                System.Threading.Thread.Sleep(10);
            }
        }
        #endregion

        private void Chart_CustomPaint(object sender, DevExpress.XtraCharts.CustomPaintEventArgs e)
        {
        }

        /// <summary>
        /// Parses trace configuration XML into info and appends one series per Variables element.
        /// Settings are looked up with //name, so the first matching element anywhere in the
        /// document is used. An absent element yields null, which Convert turns into 0 or false. An
        /// empty element is skipped and the earlier value kept. Parse errors are logged, and 0 is
        /// returned with whatever was read so far.
        /// </summary>
        private int LoadData(string sData, ref TRACE_INFO_PLC info)
        {
            try
            {
                info.ReInit();
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(sData);
                System.Xml.XmlNode rootNode = xmlDoc.DocumentElement;
                string sId = rootNode.SelectSingleNode("//id")?.InnerText;
                if (sId != string.Empty)
                {
                    info.ID = Convert.ToInt32(sId);
                }
                string sTaskId = rootNode.SelectSingleNode("//taskID")?.InnerText;
                if (sTaskId != string.Empty)
                {
                    info.TaskID = Convert.ToInt32(sTaskId);
                }
                string sEnable = rootNode.SelectSingleNode("//conditionEnable")?.InnerText;
                if (sEnable != string.Empty)
                {
                    info.Enable = Convert.ToBoolean(sEnable);
                }
                // Files without a ConditionMode element fall back to an nConditionMode element.
                if (rootNode.SelectSingleNode("//ConditionMode") != null)
                {
                    //新格式配置
                    string sConditionMode = rootNode.SelectSingleNode("//ConditionMode")?.InnerText;
                    info.ConditionMode = Convert.ToInt32(sConditionMode);
                }
                else
                {
                    string sCondMode = rootNode.SelectSingleNode("//nConditionMode")?.InnerText;
                    info.ConditionMode = Convert.ToInt32(sCondMode);
                }
                string sConditionValue = rootNode.SelectSingleNode("//ConditionValue")?.InnerText;
                if (sConditionValue != string.Empty)
                {
                    info.ConditionValue = Convert.ToDouble(sConditionValue);
                }
                string sConditionType = rootNode.SelectSingleNode("//ConditionType")?.InnerText;
                if (sConditionType != string.Empty)
                {
                    info.ConditionType = Convert.ToInt32(sConditionType);
                }
                string sTraceCount = rootNode.SelectSingleNode("//TraceCount")?.InnerText;
                if (sTraceCount != string.Empty)
                {
                    info.TraceCount = Convert.ToInt32(sTraceCount);
                }
                // These names are copied as found, so an absent element leaves null.
                info.ConditionVarName = rootNode.SelectSingleNode("//ConditionVarName")?.InnerText;
                info.ConditionRealVarName = rootNode.SelectSingleNode("//ConditionRealVarName")?.InnerText;
                info.RecordVarName = rootNode.SelectSingleNode("//RecordVarName")?.InnerText;
                info.RecordRealVarName = rootNode.SelectSingleNode("//RecordRealVarName")?.InnerText;

                string sValBufSize = rootNode.SelectSingleNode("//ValBufSize")?.InnerText;
                if (sValBufSize != string.Empty)
                {
                    info.ValBufSize = Convert.ToInt32(sValBufSize);
                }

                System.Xml.XmlNodeList nodeList = xmlDoc.GetElementsByTagName("Variables");
                int nSeriesIndex = 0;
                string stTimes = string.Empty;
                foreach (System.Xml.XmlNode node in nodeList)
                {
                    nSeriesIndex++;
                    SERIRES_INFO_PLC m = new SERIRES_INFO_PLC(string.Empty);
                    m.Name = node["VariableName"]?.InnerText;
                    m.RealName = node["VariableRealName"]?.InnerText;
                    string sDataType = node["DataType"]?.InnerText;
                    if (sDataType != string.Empty)
                    {
                        m.DataType = Convert.ToInt32(sDataType);
                    }
                    string sDrawColor = node["drawColor"]?.InnerText;
                    if (sDrawColor != string.Empty)
                    {
                        m.DrawColor = Convert.ToInt32(sDrawColor);
                    }
                    string sMinWarnEnable = node["MinWarnEnable"]?.InnerText;
                    if (sMinWarnEnable != string.Empty)
                    {
                        m.MinWarnEnable = Convert.ToBoolean(sMinWarnEnable);
                    }
                    // Numbers are parsed with the current culture, the same culture the save
                    // methods format them with. A file written under a culture with a different
                    // decimal separator may not parse.
                    string sLowerLimit = node["LowerLimit"]?.InnerText;
                    if (sLowerLimit != string.Empty)
                    {
                        m.LowerLimit = Convert.ToDouble(sLowerLimit);
                    }
                    string sLowerLimitWarnningColor = node["LowerLimitWarnningColor"]?.InnerText;
                    if (sLowerLimitWarnningColor != string.Empty)
                    {
                        m.LowerLimitWarnningColor = Convert.ToInt32(sLowerLimitWarnningColor);
                    }
                    string sMaxWarnEnable = node["MaxWarnEnable"]?.InnerText;
                    if (sMaxWarnEnable != string.Empty)
                    {
                        m.MaxWarnEnable = Convert.ToBoolean(sMaxWarnEnable);
                    }
                    string sUpperLimit = node["UpperLimit"]?.InnerText;
                    if (sUpperLimit != string.Empty)
                    {
                        m.UpperLimit = Convert.ToDouble(sUpperLimit);
                    }
                    string sUpperLimitWarnningColor = node["UpperLimitWarnningColor"]?.InnerText;
                    if (sUpperLimitWarnningColor != string.Empty)
                    {
                        m.UpperLimitWarnningColor = Convert.ToInt32(sUpperLimitWarnningColor);
                    }
                    // Convert.ToBoolean accepts True or False in any letter case, which matches
                    // what the save methods write with ToString.
                    string sShow = node["Show"]?.InnerText;
                    if (sShow != string.Empty)
                    {
                        m.Show = Convert.ToBoolean(sShow);
                    }
                    string sGain = node["Gain"]?.InnerText;
                    if (sGain != string.Empty)
                    {
                        m.Gain = Convert.ToDouble(sGain);
                    }
                    string sOffset = node["Offset"]?.InnerText;
                    if (sOffset != string.Empty)
                    {
                        m.Offset = Convert.ToDouble(sOffset);
                    }
                    string sVariableName = node["VariableName"]?.InnerText;
                    m.Name = sVariableName;
                    info.ListSeries.Add(m);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return 0;
        }

        /// <summary>
        /// Shows the hover label on formsPlot1 when the pointer sits on a sample of a visible main
        /// signal. The label is hidden when there are no series or no samples.
        /// </summary>
        private void FormsPlot1_MouseMove(object sender, MouseEventArgs e)
        {
            if (_info.ListSeries.Count == 0 || _nextPointIndex == 0)
            {
                label1.Visible = false;
                return;
            }
            //获取当前的点
            var (mouseX, mouseY) = formsPlot1.GetMouseCoordinates();
            double ratio = formsPlot1.Plot.XAxis.Dims.PxPerUnit / formsPlot1.Plot.YAxis.Dims.PxPerUnit;
            var distance = 0.0;
            var yMax = 0.0;
            double tempMin = 1e38;
            //找到最近的一点
            for (int i = 0; i < this._listSignalPlot.Count; i++)
            {
                // First pass: for each visible signal, take the sample nearest the mouse x and
                // keep the one closest in y. On an equal distance the later signal wins.
                if (this._listSignalPlot[i].IsVisible)
                {
                    var (pointX, pointY, index) = this._listSignalPlot[i].GetPointNearestX(mouseX);
                    if (tempMin.CompareTo(Math.Abs(pointY - mouseY)) >= 0)
                    {
                        tempMin = Math.Abs(pointY - mouseY);
                        yMax = pointY;
                        distance = pointX;
                    }

                }
            }
            //找出包含点
            string sName = string.Empty;
            for (int i = 0; i < this._listSignalPlot.Count; i++)
            {
                if (this._listSignalPlot[i].IsVisible)
                {
                    var (pointX, pointY, index) = this._listSignalPlot[i].GetPointNearestX(mouseX);

                    // The second pass collects every visible series whose nearest sample has
                    // exactly that y, joined with 、. Example: at one x, A and B are at 5 and C is
                    // at 8. With the mouse at y 6, the label names A and B.
                    if (yMax.CompareTo(pointY) == 0 && this._info.ListSeries.Count > i)
                    {
                        if (sName != string.Empty)
                        {
                            sName = sName + "、";
                        }
                        sName += this._info.ListSeries[i].Name;
                    }
                }
            }
            label1.Visible = false;

            Point point = e.Location;
            double targetX = formsPlot1.Plot.GetCoordinateX(point.X);
            double targetY = formsPlot1.Plot.GetCoordinateY(point.Y);
            int nY = (int)this.formsPlot1.Plot.GetPixelY(yMax);
            int nX = (int)this.formsPlot1.Plot.GetPixelX(distance);
            // The label shows only within 16 pixels vertically and under 1 pixel horizontally of
            // that sample, that is, in the sample's own pixel column. It is placed 16 pixels right
            // of the pointer and one label height below it.
            if (Math.Abs(point.Y - nY) < 16 && Math.Abs(point.X - nX) < 1)
            {
                label1.Text = sName + "\n" + "T:" + GetTickFormat(distance) + ",V:" + GetTickFormatY(yMax);
                point.Y = point.Y + label1.Height;
                point.X = point.X + 16;
                label1.Location = point;
                label1.Visible = true;
            }
            else
            {
                label1.Visible = false;
            }
        }
        /// <summary>
        /// Hover label for panel 1 only, using the first extra-panel signal and the name of series
        /// 1. It accepts 16 pixels of slack in both directions. It shifts the label by the panel's
        /// offset from formsPlot1, because the label belongs to the control.
        /// </summary>
        private void FormsPlot2_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (_info.ListSeries.Count == 0 || _nextPointIndex == 0)
                {
                    label1.Visible = false;
                    return;
                }
                //获取当前的点
                if (_listSignalPlotMulti.Count < 1)
                {
                    return;
                }
                var (mouseX, mouseY) = _listFormPlots[1].GetMouseCoordinates();
                double ratio = _listFormPlots[1].Plot.XAxis.Dims.PxPerUnit / _listFormPlots[1].Plot.YAxis.Dims.PxPerUnit;

                var distance = 0.0;
                var yMax = 0.0;
                double tempMin = 1e38;
                //找到最近的一点
                {
                    var (pointX, pointY, index) = this._listSignalPlotMulti[0].GetPointNearestX(mouseX);
                    if (tempMin.CompareTo(Math.Abs(pointY - mouseY)) >= 0)
                    {
                        tempMin = Math.Abs(pointY - mouseY);
                        yMax = pointY;
                        distance = pointX;
                    }

                }
                string sName = string.Empty;
                //找出包含点
                {
                    var (pointX, pointY, index) = this._listSignalPlotMulti[0].GetPointNearestX(mouseX);

                    if (yMax.CompareTo(pointY) == 0 && _info.ListSeries.Count > 1)
                    {
                        sName += this._info.ListSeries[1].Name;
                    }
                }
                label1.Visible = false;

                Point point = e.Location;
                double targetX = _listFormPlots[1].Plot.GetCoordinateX(point.X);
                double targetY = _listFormPlots[1].Plot.GetCoordinateY(point.Y);
                int nY = (int)this._listFormPlots[1].Plot.GetPixelY(yMax);
                int nX = (int)this._listFormPlots[1].Plot.GetPixelX(distance);

                if (Math.Abs(point.Y - nY) < 16 && Math.Abs(point.X - nX) < 16)
                {
                    label1.Text = sName + "\n" + "T:" + GetTickFormat(distance) + ",V:" + GetTickFormatY(yMax);
                    point.Y = point.Y + label1.Height;
                    point.Y += this._listFormPlots[1].Top - this.formsPlot1.Top;
                    point.X = point.X + 16;
                    label1.Location = point;
                    label1.Visible = true;
                }
                else
                {
                    label1.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Timer handler on the UI thread. It takes all queued display rows and, while auto-scroll
        /// is on, appends them to the shared arrays, updates how far every signal draws and scrolls
        /// every panel to the newest time. With auto-scroll off, the taken rows are dropped from
        /// the display, though they still reach the database through _bufferData.
        /// </summary>
        private void SynchronousTimer_Tick(object sender, EventArgs e)
        {
            List<SimpleDataPoint> data = new List<SimpleDataPoint>();
            lock (_sync)
            {
                data.AddRange(this._buffer);
                this._buffer.Clear();
            }
            if (data.Count == 0)
            {
                return;
            }
            if (this._bAutoScroll)
            {
                double lastTime = 0;
                int nDataSize = data.Count;

                // A batch at least as long as the arrays is cut to its first 599,999 rows.
                if (this._times.Length <= data.Count)
                {
                    nDataSize = this._times.Length - 1;
                }
                // When the batch would run past the end, every array shifts left by the batch
                // size, dropping the oldest samples. Example: 599,990 stored plus 20 new would
                // overflow, so the arrays shift by 20, writing starts at 599,970 and the count
                // ends at 599,990.
                if (this._nextPointIndex + nDataSize > this._times.Length)
                {
                    Array.Copy(sourceArray: _times, sourceIndex: nDataSize, destinationArray: _times, destinationIndex: 0, length: _times.Length - nDataSize);
                    for (int i = 0; i < _listV.Count; i++)
                    {
                        Array.Copy(sourceArray: _listV[i], sourceIndex: nDataSize, destinationArray: _listV[i], destinationIndex: 0, length: _listV[i].Length - nDataSize);
                    }
                    this._nextPointIndex -= nDataSize;
                }
                // A count at or below 0, or at the end of the arrays, restarts writing at slot 0.
                // On the first batch this overwrites the -1e30 value in slot 0.
                if (this._nextPointIndex <= 0 || this._nextPointIndex >= this._times.Length)
                {

                    this._nextPointIndex = 0;
                }
                for (int j = 0; j < nDataSize; j++)
                {
                    lastTime = data[j].Time;
                    if (_times.Length > this._nextPointIndex)
                    {
                        if (j < data.Count)
                        {
                            // Times are stored multiplied by 10. Any series a row has no value for
                            // keeps its old slot contents.
                            _times[this._nextPointIndex] = data[j].Time * 10;
                        }
                    }
                    for (int i = 0; i < _listV.Count; i++)
                    {
                        if (_listV[i].Length > this._nextPointIndex)
                        {
                            if (i < data[j].ListValues.Count)
                            {
                                _listV[i][this._nextPointIndex] = data[j].ListValues[i];
                            }
                        }
                    }
                    this._nextPointIndex++;
                }
                // MaxRenderIndex is the last valid slot, count - 1, floored at 0.
                for (int i = 0; i < this._listSignalPlot.Count; i++)
                {
                    int nIndex = this._nextPointIndex - 1;
                    if (nIndex < 0)
                    {
                        nIndex = 0;
                    }
                    this._listSignalPlot[i].MaxRenderIndex = nIndex;
                }
                for (int i = 0; i < this._listSignalPlotMulti.Count; i++)
                {
                    int nIndex = this._nextPointIndex - 1;
                    if (nIndex < 0)
                    {
                        nIndex = 0;
                    }
                    this._listSignalPlotMulti[i].MaxRenderIndex = nIndex;
                }
                double dMax = formsPlot1.Plot.GetAxisLimits().XMax;
                this.formsPlot1.Plot.AxisZoom(1, 1);
                // The view moves only when the newest scaled time passes formsPlot1's right edge
                // as read before this tick. It then ends 1,000 ticks past that time with
                // _dShowLength of width; while the time is still under that width, only the right
                // edge moves. A time exactly equal to the width matches neither test, and the view
                // stays where it is.
                if (lastTime * 10 > dMax && lastTime * 10 - _dShowLength > 0)
                {
                    this.formsPlot1.Plot.SetAxisLimits(xMin: lastTime * 10 - _dShowLength, xMax: lastTime * 10 + 1000);

                }
                else if (lastTime * 10 > dMax && lastTime * 10 - _dShowLength < 0)
                {
                    this.formsPlot1.Plot.SetAxisLimits(xMax: lastTime * 10 + 1000);
                }
                int nV = _nextPointIndex;
                try
                {
                    for (int i = 0; i < this._listFormPlots.Count; i++)
                    {

                        // Each panel, formsPlot1 included, applies the same test against
                        // formsPlot1's earlier right edge, so all panels scroll together. y is
                        // refitted to the data on every tick.
                        if (lastTime * 10 > dMax && lastTime * 10 - _dShowLength > 0)
                        {
                            this._listFormPlots[i].Plot.SetAxisLimits(xMin: lastTime * 10 - _dShowLength, xMax: lastTime * 10 + 1000);
                        }
                        else if (lastTime * 10 > dMax && lastTime * 10 - _dShowLength < 0)
                        {
                            this._listFormPlots[i].Plot.SetAxisLimits(xMax: lastTime * 10 + 1000);
                        }
                        this._listFormPlots[i].Plot.YAxis.ResetLayout();
                        this._listFormPlots[i].Plot.AxisAutoY();
                        this._listFormPlots[i].Refresh();
                    }
                }
                catch
                {
                }
                this.formsPlot1.Refresh(); // 重绘
            }
        }
        /// <summary>
        /// A left press stops following new data, so the next tick does not override a drag pan.
        /// </summary>
        private void FormsPlot1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this._bAutoScroll = false;
            }
        }
        /// <summary>
        /// Releasing the left button reloads the data for the view just panned to.
        /// </summary>
        private void FormsPlot1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                FormsPlot1_test(sender, e);
            }
        }
        /// <summary>
        /// Reloads formsPlot1's visible x range from the database into the shared arrays, replacing
        /// what they held, then refits y and redraws every panel. The read is skipped when there is
        /// no guid or file, while auto-scroll is on, or when the in-memory samples already extend
        /// past both edges. It reads rows with times from the left edge to 10,000 ticks (1 ms) past
        /// the right edge, up to 600,000 rows.
        /// </summary>
        private void FormsPlot1_test(System.Object sender, System.EventArgs e)
        {
            //根据范围读取数据
            double dMax = formsPlot1.Plot.GetAxisLimits().XMax;
            double dMin = formsPlot1.Plot.GetAxisLimits().XMin;
            if (_sGuid == string.Empty)
            {
                return;
            }
            if (!System.IO.File.Exists(System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite"))
            {
                return;
            }
            string dbPath = System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite";
            string connectionString = $"Data Source={dbPath};Version=3;";


            System.Data.DataTable pDt = new System.Data.DataTable();

            // In the covered case the first stored time is left of the view and the last stored
            // time is right of it, so the arrays already span the view and nothing is read.
            if (this._bAutoScroll || (this._times[0] < dMin && this._nextPointIndex > 1 && this._times[this._nextPointIndex - 1] > dMax))
            {
                return;
            }
            List<double> listX = new List<double>();
            List<List<double>> listVvalues = new List<List<double>>();
            for (int i = 0; i < this._listV.Count; i++)
            {
                listVvalues.Add(new List<double>());
            }

            try
            {
                lock (_syncDb)
                {
                    DateTime startTime = DateTime.Now;
                    using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connectionString))
                    {
                        conn.Open();
                        using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("PRAGMA synchronous = OFF;", conn))
                        {
                            command.ExecuteNonQuery();
                        }
                        var trans = conn.BeginTransaction();
                        //从数据库读数据
                        string sql = "SELECT * FROM TestTable WHERE Timestamp >= @min AND   Timestamp <= @max";
                        // Both branches add the same limit, the array length, so a read never
                        // exceeds the arrays.
                        if (dMax - dMin > TimeSpan.FromSeconds(10).Ticks)
                        {
                            sql = sql + " LIMIT " + _times.Length;
                        }
                        else
                        {
                            sql = sql + " LIMIT " + _times.Length;
                        }

                        using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sql, conn))
                        {
                            command.Parameters.AddWithValue("@min", dMin);
                            command.Parameters.AddWithValue("@max", dMax + 10000);
                            try
                            {
                                System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader();
                                int size = 0;
                                while (reader.Read())
                                {
                                    listX.Add(reader.GetFloat(0));

                                    for (int i = 0; i < listVvalues.Count; i++)
                                    {
                                        // Field 0 is the timestamp and fields 1 onward are series
                                        // values. The loop stops before the last field, Level.
                                        // With two series there are four fields, and i = 0 and i =
                                        // 1 read fields 1 and 2.
                                        if (i + 1 >= reader.FieldCount - 1)
                                        {
                                            break;
                                        }
                                        {
                                            // Values are read as float, then clamped like polled
                                            // values.
                                            double dv = reader.GetFloat(i + 1);
                                            GetNewValue(ref dv);
                                            listVvalues[i].Add(dv);
                                        }
                                    }
                                    size++;
                                }
                                reader.Close();
                            }
                            catch (Exception)
                            {
                            }
                        }
                        trans.Commit();
                        conn.Close();
                    }
                    int nSize = listX.Count;
                    DateTime readTime = DateTime.Now;
                    var readElapsed = readTime.Subtract(startTime);

                    if (listX.Count > 0)
                    {
                        double[] arrayX = listX.ToArray();
                        List<double[]> lisArray = new List<double[]>();
                        for (int i = 0; i < _listV.Count; i++)
                        {
                            double[] values = listVvalues[i].ToArray();
                            lisArray.Add(values);
                        }
                        // The rows read overwrite the arrays from slot 0, and the count becomes
                        // the row count. Samples outside the range leave memory until later
                        // appends or reloads.
                        Array.Copy(sourceArray: arrayX, destinationArray: _times, length: arrayX.Length);
                        for (int i = 0; i < _listV.Count; i++)
                        {
                            Array.Copy(sourceArray: lisArray[i], destinationArray: _listV[i], length: lisArray[i].Length);
                            // Every signal, on the main panel and on the extra panels, draws up to
                            // the last row read.
                            this._nextPointIndex = nSize;

                            int nIndex = _nextPointIndex - 1;
                            if (nIndex < 0)
                            {
                                nIndex = 0;
                            }
                            this._listSignalPlot[i].MaxRenderIndex = nIndex;
                        }
                        for (int i = 0; i < this._listSignalPlotMulti.Count; i++)
                        {
                            int nIndex = _nextPointIndex - 1;
                            if (nIndex < 0)
                            {
                                nIndex = 0;
                            }
                            this._listSignalPlotMulti[i].MaxRenderIndex = nIndex;
                        }
                    }
                    DateTime endTime = DateTime.Now;
                    var copyElapsed = endTime.Subtract(readTime);
                }
            }
            catch
            {
            }
            // The refit and redraw run even when the read failed or returned nothing.
            try
            {
                for (int i = 0; i < this._listFormPlots.Count; i++)
                {
                    this._listFormPlots[i].Plot.AxisAutoY();
                    this._listFormPlots[i].Refresh();
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// A wheel zoom on formsPlot1 stores the new visible width as the follow width, then
        /// reloads the range. The reload is skipped while auto-scroll is on, since the wheel does
        /// not clear it.
        /// </summary>
        private void FormsPlot1_MouseWheel(System.Object sender, MouseEventArgs e)
        {
            double dMax = formsPlot1.Plot.GetAxisLimits().XMax;
            double dMin = formsPlot1.Plot.GetAxisLimits().XMin;

            _dShowLength = dMax - dMin;
            Console.WriteLine("wheel length:" + _dShowLength.ToString());
            FormsPlot1_test(sender, e);
        }
        /// <summary>
        /// Wheel on an extra panel. The width is read from formsPlot1's limits rather than from the
        /// panel turned, and then the range reloads.
        /// </summary>
        private void FormsPlot1_MouseWheel1(System.Object sender, MouseEventArgs e)
        {
            double dMax = formsPlot1.Plot.GetAxisLimits().XMax;
            double dMin = formsPlot1.Plot.GetAxisLimits().XMin;

            _dShowLength = dMax - dMin;
            FormsPlot1_test(sender, e);
        }
        /// <summary>
        /// Public reload of formsPlot1's visible range from the database, used by AutoScroll and
        /// CopyDb. It matches the mouse reload with three differences. It does not check that the
        /// file exists. It takes times strictly inside the range and stops 1,000 ticks short of the
        /// right edge. It skips the redraw when an exception escapes the read.
        /// </summary>
        public void LoadDataFromDb()
        {
            //根据范围读取数据
            double dMax = formsPlot1.Plot.GetAxisLimits().XMax;
            double dMin = formsPlot1.Plot.GetAxisLimits().XMin;
            if (_sGuid == string.Empty)
            {
                return;
            }
            string dbPath = System.IO.Path.GetTempPath() + "\\lanvariaTemp\\" + _sGuid + ".sqlite";
            string connectionString = $"Data Source={dbPath};Version=3;";


            System.Data.DataTable pDt = new System.Data.DataTable();

            if (this._bAutoScroll || (this._times[0] < dMin && this._nextPointIndex > 1 && this._times[this._nextPointIndex - 1] > dMax))
            {
                return;
            }
            List<double> listX = new List<double>();
            List<List<double>> listVvalues = new List<List<double>>();
            for (int i = 0; i < this._listV.Count; i++)
            {
                listVvalues.Add(new List<double>());
            }

            try
            {
                lock (_syncDb)
                {
                    DateTime startTime = DateTime.Now;
                    using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connectionString))
                    {
                        conn.Open();
                        using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("PRAGMA synchronous = OFF;", conn))
                        {
                            command.ExecuteNonQuery();
                        }
                        var trans = conn.BeginTransaction();
                        //从数据库读数据
                        string sql = "SELECT * FROM TestTable WHERE Timestamp > @min AND   Timestamp < @max";
                        if (dMax - dMin > TimeSpan.FromSeconds(10).Ticks)
                        {
                            sql = sql + " LIMIT " + _times.Length;
                        }
                        else
                        {
                            sql = sql + " LIMIT " + _times.Length;
                        }
                        Console.WriteLine(sql);
                        using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sql, conn))
                        {
                            command.Parameters.AddWithValue("@min", dMin);
                            // The upper bound is 1,000 ticks left of the right edge, the position
                            // where AutoScroll and the timer place the newest sample.
                            command.Parameters.AddWithValue("@max", dMax - 1000);
                            try
                            {
                                System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader();
                                int size = 0;
                                while (reader.Read())
                                {
                                    var dt = reader.GetFloat(0);
                                    if (dt == 0 || dt < dMin)
                                    {
                                        Console.WriteLine("get info : " + dt.ToString() + "  " + dMin.ToString());
                                    }
                                    listX.Add(reader.GetFloat(0));

                                    for (int i = 0; i < listVvalues.Count; i++)
                                    {
                                        if (i + 1 >= reader.FieldCount - 1)
                                        {
                                            break;
                                        }
                                        {
                                            double dv = reader.GetFloat(i + 1);
                                            GetNewValue(ref dv);
                                            listVvalues[i].Add(dv);
                                        }
                                    }
                                    size++;
                                }
                                reader.Close();
                            }
                            catch (Exception)
                            {
                            }
                        }
                        trans.Commit();
                        conn.Close();
                    }
                    int nSize = listX.Count;
                    DateTime readTime = DateTime.Now;
                    var readElapsed = readTime.Subtract(startTime);

                    if (listX.Count > 0)
                    {
                        double[] arrayX = listX.ToArray();
                        List<double[]> lisArray = new List<double[]>();
                        for (int i = 0; i < _listV.Count; i++)
                        {
                            double[] values = listVvalues[i].ToArray();
                            lisArray.Add(values);
                        }
                        Array.Copy(sourceArray: arrayX, destinationArray: _times, length: arrayX.Length);
                        Console.WriteLine("time is " + arrayX[0].ToString());
                        for (int i = 0; i < _listV.Count; i++)
                        {
                            Array.Copy(sourceArray: lisArray[i], destinationArray: _listV[i], length: lisArray[i].Length);
                            this._nextPointIndex = nSize;

                            int nIndex = _nextPointIndex - 1;
                            if (nIndex < 0)
                            {
                                nIndex = 0;
                            }
                            this._listSignalPlot[i].MaxRenderIndex = nIndex;
                        }
                        for (int i = 0; i < this._listSignalPlotMulti.Count; i++)
                        {
                            int nIndex = _nextPointIndex - 1;
                            if (nIndex < 0)
                            {
                                nIndex = 0;
                            }
                            this._listSignalPlotMulti[i].MaxRenderIndex = nIndex;
                        }
                    }
                    DateTime endTime = DateTime.Now;
                    var copyElapsed = endTime.Subtract(readTime);
                }
            }
            catch
            {
                return;
            }
            try
            {
                for (int i = 0; i < this._listFormPlots.Count; i++)
                {
                    this._listFormPlots[i].Plot.AxisAutoY();
                    this._listFormPlots[i].Refresh();
                }
            }
            catch
            {
            }
        }
        public void Chart_AxisVisualRangeChanged(object sender, DevExpress.XtraCharts.AxisRangeChangedEventArgs e)
        {
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        private void FormsPlot1_test1(object sender, DragEventArgs e)
        {
            Console.WriteLine("FormsPlot1_test1");
        }
    }
}
