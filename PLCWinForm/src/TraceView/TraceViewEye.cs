/*
 * Holds the setup data for a PLC trace and its series, and a helper that formats time and value
 * text for a plot and shows a hover label. The two structs carry configuration: condition
 * settings, record variables, per-series limits, colours and the conversion offset and gain.
 * DORLEVIAPlot formats values and positions the label using its public formsPlot1, label1 and
 * plotxy fields, so these must be set before its methods or its MouseMove handler run. X values
 * are read as TimeSpan ticks, where 10,000 ticks make one millisecond.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using ScottPlot.Plottable;
using ScottPlot;

namespace PLCWinForm.TraceView
{
    public struct SERIRES_INFO_PLC
    {
        public string Name;              // 名称
        public string RealName;          // 実測定変数
        public int DataType;            // データ型
        public int DrawColor;            // 表示色
        public bool MinWarnEnable;       // 下限値警報機能
        public double LowerLimit;       // 下限値
        public int LowerLimitWarnningColor;// 下限値を超えたときの表示色
        public bool MaxWarnEnable;    // 上限値警報機能
        public double UpperLimit;      // 上限値
        public int UpperLimitWarnningColor;// 上限値を超えたときの表示色
        public bool Show;               // 表示ON/OFF
        public double Offset;		    // 変換オフセット値
        public double Gain;          // 変換ゲイン値


        public string Value;
        public string Time;
        /// <summary>
        /// コンストラクタ
        /// </summary>

        public SERIRES_INFO_PLC(string name)
        {
            // A struct constructor must assign every field before it returns, so each one is set
            // to its empty or zero value.
            Name = string.Empty;
            RealName = string.Empty;
            DataType = 0;
            DrawColor = 0;
            MinWarnEnable = false;
            LowerLimit = 0.0;
            LowerLimitWarnningColor = 0;
            MaxWarnEnable = false;
            UpperLimit = 0.0;
            UpperLimitWarnningColor = 0;
            Show = false;
            Offset = 0.0;
            Gain = 0.0;
            Value = string.Empty;
            Time = string.Empty;
        }
    }

    public struct TRACE_INFO_PLC
    {
        public string Name;               // 定義データ名
        public int ID;               // TRACE ID
        public int TaskID;         // 対象Task_ID
        public bool Enable;       // スコープモニターの使用可否
        public int ConditionMode;  // スコープモニター発動条件
        public double ConditionValue;// スコープモニター発動条件閾値
        public int ConditionType;// エッジ条件
        public int TraceCount;// トレース点数
        public string ConditionVarName; // スコープモニター発動条件監視対象変数（記録用）
        public string ConditionRealVarName; // スコープモニター発動条件監視対象変数（実体）
        public string RecordVarName;        // 記録対象変数（記録用）
        public string RecordRealVarName;        // 記録対象変数（実体）
        public int ValBufSize; // 値保持用のバッファサイズ（トレース点数 × 系列データ数）
        public List<SERIRES_INFO_PLC> ListSeries; // 系列データの一覧

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TRACE_INFO_PLC(string name)
        {
            // Create instances through this constructor: a default instance has a null list, and
            // ReInit would then throw on Clear.
            ListSeries = new List<SERIRES_INFO_PLC>();
            ID = 0;
            TaskID = 0;
            Enable = false;
            ConditionMode = 0;
            ConditionValue = 0.0;
            ConditionType = 0;
            TraceCount = 0;
            ConditionVarName = string.Empty;
            ConditionRealVarName = string.Empty;
            RecordVarName = string.Empty;
            RecordRealVarName = string.Empty;
            ValBufSize = 0;
            Name = name;
        }

        /// <summary>
        /// メンバ再初期化
        /// </summary>
        public void ReInit()
        {
            ID = 0;
            TaskID = 0;
            Enable = false;
            ConditionMode = 0;
            ConditionValue = 0.0;
            ConditionType = 0;
            TraceCount = 0;
            Name = string.Empty;
            ConditionVarName = string.Empty;
            ConditionRealVarName = string.Empty;
            RecordVarName = string.Empty;
            RecordRealVarName = string.Empty;
            ValBufSize = 0;
            // The list is cleared in place, so any copy of this struct that shares the same list
            // also sees it emptied.
            ListSeries.Clear();
        }
    }

	/// <summary>
	/// Pairs one plot control with one series and a floating label that names the point under the
	/// cursor.
	/// </summary>
	public class DORLEVIAPlot
	{
		public FormsPlot formsPlot1;
		public Label label1;
        /// <summary>
        /// The series searched for the point nearest the cursor.
        /// </summary>
        public SignalPlotXY plotxy;
        /// <summary>
        /// Subtracted from formsPlot1.Top when the label is positioned.
        /// </summary>
        public int nTop;
        /// <summary>
        /// Shown as the first line of the hover label.
        /// </summary>
        public string sName;

		// 時間変換
		public string GetTickFormat(double dTime)
		{
			// The cast drops any fractional tick. For example, 12,345,678 ticks gives Seconds 1
			// and Milliseconds 234.
			TimeSpan ts = new TimeSpan((Int64)dTime);
			int nDays = ts.Days;
			int nHours = ts.Hours;
			int nMinute = ts.Minutes;
			int nSecond = ts.Seconds;
			int nMSecond = ts.Milliseconds;
			long nTick = ts.Ticks;

			string strTime = string.Empty;
			// Only the largest nonzero unit chooses the prefix. Days also print hours and minutes,
			// even when those are zero.
			if (nDays > 0)
			{
				strTime += nDays.ToString() + "d" + nHours.ToString() + "h" + nMinute.ToString() + "min";
			}
			else if (nHours > 0)
			{
				strTime += nHours.ToString() + "h" + nMinute.ToString() + "min";
			}
			else if (nMinute > 0)
			{
				strTime += nMinute.ToString() + "min";
			}
			// Seconds are always appended. The part after the dot is microseconds within the
			// millisecond: 12,345,678 % 10000 = 5678, then /10 = 567, which gives "1s234.567ms".
			strTime += ts.Seconds.ToString() + "s" + nMSecond.ToString() + "." + ((nTick % 10000) / 10).ToString() + "ms";

			return (strTime);
		}
		public string GetTickFormatY(double dTime)
		{
			string strValue = string.Empty;

			// Values of 100000 or more in size switch to exponent form, so 123456 becomes
			// "1.234560e+005".
			if ((dTime >= (double)100000) || (dTime <= (double)-100000) )
			{
				strValue = (dTime).ToString("e6");
			} else {
				strValue = (dTime).ToString();
			}
			return (strValue);
		}
		public string GetTickFormatM(double dTime)
		{
			string strTime = string.Empty;

			// The sign is handled as a text prefix, and the TimeSpan below is built from the
			// absolute value.
			if (dTime < 0)
			{
				dTime = -dTime;
				strTime += "-";
			}
			if (0 == dTime)
			{
				strTime = "0s";
				return (strTime);
			}
			
			TimeSpan ts = new TimeSpan((Int64)dTime);
			int nDays = ts.Days;
			int nHours = ts.Hours;
			int nMinute = ts.Minutes;
			int nSecond = ts.Seconds;
			int nMSecond = ts.Milliseconds;
			long nTick = ts.Ticks;

			if (nDays > 0)
			{
				strTime = strTime + nDays.ToString() + "d" + nHours.ToString() + "h" + nMinute.ToString() + "m";
			}
			else if (nHours > 0)
			{
				strTime = strTime + nHours.ToString() + "h" + nMinute.ToString() + "m";
			}
			else if (nMinute > 0)
			{
				strTime = strTime + nMinute.ToString() + "m";
			}
			// The detail shown below a second depends on the X span that is visible now, not on
			// the value being formatted.
			double maxValue = formsPlot1.Plot.GetAxisLimits(0, 0).XMax;
			double minValue = formsPlot1.Plot.GetAxisLimits(0, 0).XMin;
			double diff = maxValue - minValue;

			// Seconds appear only when they are at least one, so 0.5 s on a 10 s span shows as
			// "500ms".
			if (nSecond >= 1)
			{
				strTime = strTime + ts.Seconds.ToString() + "s";
			}
			// A span under 1 s adds microseconds. A span under 15 s adds whole milliseconds. A
			// wider span adds nothing, so 0.5 s on a 20 s span gives an empty string.
			if (diff < TimeSpan.FromSeconds(1).Ticks)	// 1.0
			{
				strTime = strTime + nMSecond.ToString() + "." + ((nTick % 10000)/10).ToString() + "ms";
			}
			else if (diff < TimeSpan.FromSeconds(15).Ticks)	// 15.0
			{
				strTime = strTime + nMSecond.ToString() + "ms";
			}
			else
			{
				strTime=strTime ?? "";
			}

			return (strTime);
		}

		public void FormsPlot_MouseMove(object sender, MouseEventArgs e)
		{
			// Any exception, such as an unset plotxy, is caught so it does not escape the event
			// handler.
			try
			{
				(double mouseCoordX, double mouseCoordY) = formsPlot1.GetMouseCoordinates();
				double xyRatio = formsPlot1.Plot.XAxis.Dims.PxPerUnit / formsPlot1.Plot.YAxis.Dims.PxPerUnit;
				double pointX = 0;
				double pointY = 0;
				double closestDistance = 1e+38;
				// Picks the point of plotxy whose X is nearest the cursor X. closestDistance
				// starts very large, so this point is normally adopted.
				var (pointedx, pointedy, pointindex) = this.plotxy.GetPointNearestX(mouseCoordX);
				if (closestDistance.CompareTo(Math.Abs(pointedy - mouseCoordY)) >= 0)
				{
					closestDistance = Math.Abs(pointedy - mouseCoordY);
					pointY = pointedy;
					pointX = pointedx;
				}

				string strName = string.Empty;
				// The nearest point is looked up again, and the series name is added only when its
				// Y matches the chosen point.
				if (pointY.CompareTo(this.plotxy.GetPointNearestX(mouseCoordX).y) == 0)
				{
					strName += this.sName;
				}

				label1.Visible = false;
				Point point = e.Location;
				double mouseX = formsPlot1.Plot.GetCoordinateX(point.X);
				double mouseY = formsPlot1.Plot.GetCoordinateY(point.Y);

                // The chosen point is mapped back to pixels, so the closeness test below is
                // measured in screen pixels.
                int ptY = (int)formsPlot1.Plot.GetPixelY(pointY);
				int ptX = (int)formsPlot1.Plot.GetPixelX(pointX);
				// The label appears only when the cursor is within 15 pixels of the point, both
				// across and down.
				if (Math.Abs(point.Y - ptY) < 16 && Math.Abs(point.X - ptX) < 16)
				{
					label1.Text = strName + "\nT:" + GetTickFormat(pointX) + ",V:" + GetTickFormatY(pointY);
					// The label is placed one label-height below and 16 pixels right of the
					// cursor, shifted by formsPlot1.Top minus nTop.
					point.Y += this.label1.Height;
					point.Y += formsPlot1.Top - this.nTop;
					point.X += 16;
					label1.Location = point;
					label1.Visible = true;
				}
				else
				{
					label1.Visible = false;
				}
			}
			catch (Exception){}
		}
	}
}
