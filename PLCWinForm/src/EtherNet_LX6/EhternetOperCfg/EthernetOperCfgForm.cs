/*
 * Edits the operation table of one Ethernet link as a twelve-column grid and converts it to and
 * from the link's XML: LoadFormData fills the rows from XML through XmlStructConverter, and
 * GetFormStructData reads them back into an Ethernet_LINK_T tagged as a Modbus TCP master and
 * serializes it. In between, the TextChanged, KeyPress and paste handlers filter typing,
 * CellValidating runs per-column checks that ask ManageWrapper about PLC variables, and the "…"
 * cells open a variable picker. A red foreground is the shared error mark: OK rechecks the
 * variable columns and will not accept while any cell is red. The slave address column's header
 * text is the only record of hex or decimal display, and the filters, checks and save all read it.
 * LoadFormData must run before GetFormStructData, since it supplies the link Id and name that are
 * written back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CsP6_EthernetStructDefine;
using PLCWinForm.Base;
using PlcBridge;
using System.Xml;

namespace PLCWinForm.EtherNet_LX6.EhternetOperCfg
{
	/// <summary>
	/// Once InitializeCustomColumns has run, every row has twelve cells in this order: 0 number, 1
	/// name, 2 slave ID, 3 trigger mode, 4 cycle length, 5 trigger condition, 6 function, 7 slave
	/// register address, 8 count, 9 map address, 10 retries, 11 completion mark. The code reaches
	/// cells by these indexes and by offsets between them; seen from the function cell at 6, for
	/// example, the count is at +2 and the map address at +3.
	/// </summary>
	public  class EthernetOperCfgForm : System.Windows.Forms.Form
    {
		/// <summary>
		/// Set by every edit path and by the hex/decimal switch. It is cleared at the end of the
		/// constructor and of LoadFormData, so loading never counts as a change. Cancel,
		/// FormClosing and the monitoring prompt in Button1Click read it.
		/// </summary>
		private bool _dataChange = false;
		/// <summary>
		/// Set just before Button1Click or Button2Click closes the form, so
		/// EthernetCfgForm_FormClosing skips its own discard prompt. A close by Escape or the title
		/// bar leaves it false and gets the prompt.
		/// </summary>
		private bool _isBtuClick = false;
		/// <summary>
		/// Holds the last state passed to FormSetReadOnly or SetMonitoring. The monitoring prompt
		/// on OK asks ManageWrapper for the live state instead.
		/// </summary>
		private bool _isMonitoring = false;
		/// <summary>
		/// True only after the user confirmed saving changed data while the program was being
		/// monitored. The caller reads it through GetIsChangeInMonitoring once the dialog returns.
		/// </summary>
		private bool _isDataChangeInMonitoring = false;

        /// <summary>
        /// Designer container; it owns the context menu and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip _toolStrip1;
        private System.Windows.Forms.ToolStripButton _btuNew;
        private System.Windows.Forms.ToolStripButton _btuInster;
        private System.Windows.Forms.ToolStripButton _btuUp;
        private System.Windows.Forms.ToolStripButton _btuDown;
        private System.Windows.Forms.ToolStripButton _btuDelete;
        private System.Windows.Forms.ToolStripSeparator _toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _btuClear;
        private System.Windows.Forms.DataGridView _dataGridView1;
        private System.Windows.Forms.Button _buttonExpotr;
        private System.Windows.Forms.Button _buttonImport;
        private System.Windows.Forms.Button _buttonCancel;
        private System.Windows.Forms.Button _buttonOk;
        /// <summary>
        /// Opened under the slave register address header by DataGridView1ColumnHeaderMouseClick;
        /// its two items switch that column between hex and decimal display.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip _contextMenuStrip1;
        /// <summary>
        /// Switches the address column to hex (header STR_36073) and converts the values already in
        /// the grid.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem _ToolStripMenuItem1;
        /// <summary>
        /// Switches the address column to decimal (header STR_36074); the constructor clicks it, so
        /// every form starts in decimal.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem _ToolStripMenuItem2;
        private System.Windows.Forms.DataGridViewTextBoxColumn sortNumColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn slaveIDColumn;
        /// <summary>
        /// Its items are, in order, the STR_36061 text (CIRCULATION) and the STR_36062 text (saved
        /// as EDGE_TAIGGER). ComboBox_SelectedIndexChanged relies on that order by index.
        /// </summary>
        private System.Windows.Forms.DataGridViewComboBoxColumn tiggerModeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cycleLengthColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn funCodeColumn;
        /// <summary>
        /// Its HeaderText doubles as the display mode: STR_36073 means hex and STR_36074 means
        /// decimal. IsHexDigit, the input filters, CheckSlaveRigisterAddr and GetFormStructData all
        /// compare against these texts.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn slaveRegisterAddrColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn operNumColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn retranNumColumn;

        /// <summary>
        /// Replaced by a new instance in Form1Load. It shows the full text of button cells whose
        /// text is wider than their text area.
        /// </summary>
        private ToolTip _toolTip = new ToolTip();
        /// <summary>
        /// Delays that tooltip. Form1Load sets its interval to 1000 and CellMouseEnter starts it;
        /// its Tick handler shows the tip and stops the timer.
        /// </summary>
        private Timer _tooltipTimer = new Timer();
        
		/// <summary>
		/// GetFormStructData serializes with FORM_TYPE.ALL_CFG rather than with this value.
		/// </summary>
		public const FORM_TYPE formType = FORM_TYPE.OPER_CFG_FORM;

		/// <summary>
		/// Can be set from outside, but only code inside this class can read it.
		/// </summary>
		public int nXmlId { private get; set; }

		/// <summary>
		/// Rebuilt by each LoadFormData and GetFormStructData call, so nothing is carried between
		/// the two through it.
		/// </summary>
		private XmlDocument xmlDoc;
		/// <summary>
		/// Link identity read in LoadFormData and written back in GetFormStructData. Before any
		/// load it is 0, and _linkVarName is null.
		/// </summary>
		private uint _linkId;
        private string _linkVarName;
		/// <summary>
		/// The order matters here. InitializeCustomColumns inserts the three button columns into
		/// the designer's nine, so the handlers, the sort modes and the Columns[7] styling below
		/// all see the final twelve-column layout.
		/// </summary>
		public EthernetOperCfgForm()
		{
			this.InitializeComponent();
			this.InitializeCustomColumns();
			this.ShowInTaskbar = false;
			////绑定方法
            this._dataGridView1.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.DataGridView1_RowPostPaint);
			// These handlers are attached here, while the click and mouse handlers are attached in
			// InitializeComponent. Validation and editing-control setup run only for cells the
			// user edits, because LoadFormData fills cells in code, which raises no
			// CellValidating.
			this._dataGridView1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DataGridView1_EditingControlShowing);
			this._dataGridView1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.DataGridView1_CellValidating);
			this._dataGridView1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridView1ColumnHeaderMouseClick);
			this._dataGridView1.SelectionChanged += new System.EventHandler(this.DataGridView1SelectionChanged);
            this._dataGridView1.CellMouseEnter += new DataGridViewCellEventHandler(DataGridView1CellMouseEnter);
            this._dataGridView1.CellMouseLeave += new DataGridViewCellEventHandler(DataGridView1CellMouseLeave);
            this.Load += new EventHandler(Form1Load);

			// Every column must be NotSortable. DataGridView1_CellMouseDown switches SelectionMode
			// to ColumnHeaderSelect, and the grid refuses that mode while any column keeps
			// automatic sorting.
			foreach (DataGridViewColumn dgvc in this._dataGridView1.Columns)
			{
				dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;
			}

			// Index 7 is the slave register address column after the inserts, not the designer's
			// eighth column (operNumColumn).
			this._dataGridView1.Columns[7].HeaderCell.Style.WrapMode = DataGridViewTriState.False;//禁止自动换行，需要滚动条查看
			this._dataGridView1.Columns[7].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;//自动加宽
			this._dataGridView1.BackgroundColor = Color.White;

            this._dataGridView1.ShowCellToolTips = true;//显示单元格的工具提示
            this.StartPosition = FormStartPosition.CenterScreen;
            // The designer header is the hex text, so this click switches to decimal while the
            // grid is still empty and converts nothing. The click sets _dataChange, which the next
            // line clears.
            this._ToolStripMenuItem2.PerformClick();
            _dataChange = false;
		}
		
		/// <summary>
		/// Fills the grid from the link XML and returns 0 on every path it completes. Rows are
		/// appended to whatever the grid already holds, and malformed XML throws from LoadXml.
		/// </summary>
		public int LoadFormData(string sXMLData)
		{
			Ethernet_LINK_T sTempPrjCfg = new Ethernet_LINK_T();
            // Because Id is seeded from _linkId, the value read back after parsing stays the old
            // one unless XMLToStruct overwrites it.
            sTempPrjCfg.Id = _linkId;
			//获取数据
			this.xmlDoc = new XmlDocument();
			this.xmlDoc.LoadXml(sXMLData);
			XmlStructConverter.XMLToStruct(xmlDoc,ref sTempPrjCfg);
            _linkId = sTempPrjCfg.Id;
            this._linkVarName = sTempPrjCfg.VarName;

            // The title is the STR_36082 text followed by the link name and "(address:port)" from
            // the parsed struct.
            this.Text = Languange.GetString("STR_36082", "PLCWinForm", "STR") + sTempPrjCfg.VarName + " (" + sTempPrjCfg.Ip + ":" + sTempPrjCfg.Port.ToString() + ")";


			// With no operations the grid stays empty and only the address header is set. A scale
			// type that is neither HEXADECIMAL nor DECIMALISM leaves the decimal header the
			// constructor chose.
			if(sTempPrjCfg.EthernetOperCfg.DicOpet == null || sTempPrjCfg.EthernetOperCfg.DicOpet.Count == 0)
			{
				if(sTempPrjCfg.EthernetOperCfg.ScaleType == SCALE_TYPE.HEXADECIMAL)
				{
					this.slaveRegisterAddrColumn.HeaderText = Languange.GetString("STR_36073", "PLCWinForm", "STR");
				}
				else if(sTempPrjCfg.EthernetOperCfg.ScaleType == SCALE_TYPE.DECIMALISM)
				{
					this.slaveRegisterAddrColumn.HeaderText = Languange.GetString("STR_36074", "PLCWinForm", "STR");
				}

				this._dataChange = false;

				return 0;
			}


			// DicOpet is read by keys 1..Count, not by enumeration, so it must be keyed by
			// consecutive IDs starting at 1. With keys {1,3}, for example, the lookup of key 2
			// throws KeyNotFoundException. Rows come out in key order.
			for (uint i=1; i <= sTempPrjCfg.EthernetOperCfg.DicOpet.Count; i++)
			{
				Ethernet_OPER_T OPTemp = sTempPrjCfg.EthernetOperCfg.DicOpet[i];
				string function = string.Empty;

				// Turns the enum into the localized text that the function combo lists. An
				// unmatched code leaves the cell text empty, which GetFormStructData cannot map
				// back.
				switch (OPTemp.FunctionCode)
				{
					case FUNCTION_CODE.READ_COIL:
						function = Languange.GetString("STR_36065", "PLCWinForm", "STR");
						break;
					case FUNCTION_CODE.READ_DISCRETE_INPUTS:
						function = Languange.GetString("STR_36066", "PLCWinForm", "STR");
						break;
					case FUNCTION_CODE.READ_HOLDING_REGISTERS:
						function = Languange.GetString("STR_36067", "PLCWinForm", "STR");
						break;
					case FUNCTION_CODE.READ_INPUT_REGISTERS:
						function = Languange.GetString("STR_36068", "PLCWinForm", "STR");
						break;
					case FUNCTION_CODE.WRIET_SINGLE_COIL:
						function = Languange.GetString("STR_36069", "PLCWinForm", "STR");
						break;
					case FUNCTION_CODE.WTITE_SINGLE_REGISTER:
						function = Languange.GetString("STR_36070", "PLCWinForm", "STR");
						break;
					case FUNCTION_CODE.WRITE_MULTIPLE_COILS:
						function = Languange.GetString("STR_36071", "PLCWinForm", "STR");
						break;
					case FUNCTION_CODE.WRITE_MULTIPLE_REGISTERS:
						function = Languange.GetString("STR_36072", "PLCWinForm", "STR");
						break;
				}


                // Values go in the twelve-column order. The slave ID and slave address go in as
                // the struct's own values, not as strings; the code elsewhere reads every cell
                // through ToString, so both forms work.
                int j = _dataGridView1.Rows.Add(new object[]{
                        i.ToString(),
                        OPTemp.Name,
                        OPTemp.SlaveID,
                        OPTemp.TriggerMode == TRIGGER_MODE.CIRCULATION ? Languange.GetString("STR_36061", "PLCWinForm", "STR") : Languange.GetString("STR_36062", "PLCWinForm", "STR"),
                        OPTemp.TriggerTime.ToString(),
                        OPTemp.TriggerElem,
                        function,
                        OPTemp.SlaveAddress,//slaveRegisterAddrTextBox
                        OPTemp.Count.ToString(),
                        OPTemp.MapAddress,
                        OPTemp.ResendSum.ToString(),
                        OPTemp.FinishFlag});
				////设置功能码下拉框
				if(OPTemp.SlaveID.ToString() == "0" )
				{
					// A slave ID of 0 gets its own function cell that offers only the four write
					// texts (STR_36069 to STR_36072, the write codes in the switch above). This
					// replaces the column's eight-item default for this row only.
					DataGridViewComboBoxCell cbCell;
					cbCell = new DataGridViewComboBoxCell();
					cbCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
					cbCell.Items.AddRange(new string[]{Languange.GetString("STR_36069", "PLCWinForm", "STR"),
						Languange.GetString("STR_36070", "PLCWinForm", "STR"),
						Languange.GetString("STR_36071", "PLCWinForm", "STR"),
						Languange.GetString("STR_36072", "PLCWinForm", "STR")});
					// A function text that contains the XML_36000 text is shown as STR_36072
					// (WRITE_MULTIPLE_REGISTERS). Otherwise the loaded text is kept, and an empty
					// one leaves the new cell without a value.
					if(this._dataGridView1.Rows[j].Cells[6].Value.ToString().Contains(Languange.GetString("XML_36000", "PLCWinForm", "XML")))
					{
						cbCell.Value = Languange.GetString("STR_36072", "PLCWinForm", "STR");
					}
					else if(!string.IsNullOrEmpty(this._dataGridView1.Rows[j].Cells[6].Value.ToString()))
					{
						cbCell.Value = this._dataGridView1.Rows[j].Cells[6].Value;
					}
					// Assigning into Cells[6] swaps the cell object. The text placed by Rows.Add
					// is discarded, and only cbCell's item list and value apply.
					this._dataGridView1.Rows[j].Cells[6] = cbCell;
                }

                // For any mode other than CIRCULATION the cycle length is blanked and locked gray.
                // This matches what ComboBox_SelectedIndexChanged does when the user picks the
                // second mode, and GetFormStructData then saves TriggerTime as 0.
                if (OPTemp.TriggerMode != TRIGGER_MODE.CIRCULATION)
                {
                    this._dataGridView1.Rows[j].Cells[4].Value = string.Empty;
                    this._dataGridView1.Rows[j].Cells[4].ReadOnly = true;
					this._dataGridView1.Rows[j].Cells[4].Style.BackColor = Color.LightGray;
                }
			}

            if (sTempPrjCfg.EthernetOperCfg.ScaleType == SCALE_TYPE.HEXADECIMAL)
            {
                // The grid is in decimal at this point, so the click converts every loaded address
                // to hex text; 300 becomes "12C" and 10 becomes "0A". The click also sets
                // _dataChange, which is cleared below.
                this._ToolStripMenuItem1.PerformClick();
            }
			else
			{
				// Any scale type other than HEXADECIMAL shows decimal here, not just DECIMALISM.
				this.slaveRegisterAddrColumn.HeaderText = Languange.GetString("STR_36074", "PLCWinForm", "STR");
			}


			// Runs the variable checks over every cell, so bad trigger, completion and map
			// variables are red as soon as the form opens. ChechDataGridView also replaces null
			// values with empty strings, and the ToString calls elsewhere rely on that.
			foreach (DataGridViewRow row in this._dataGridView1.Rows)
			{
				foreach (DataGridViewCell cell in row.Cells)
				{
					this.ChechDataGridView(cell);
				}
			}
			
			this._dataChange = false;
			
			return 0;
		}
		
		/// <summary>
		/// Locks or unlocks editing for monitoring and records the state in _isMonitoring.
		/// </summary>
		public void FormSetReadOnly(bool isReadOnly)
		{
			this._dataGridView1.ReadOnly = isReadOnly;
			this._toolStrip1.Enabled = !isReadOnly;
			this._buttonOk.Enabled = !isReadOnly;
			this._isMonitoring = isReadOnly;
			//修改为监控状态，移除grid的点击事件
			if (isReadOnly)
			{
				// After the CellClick handler is removed, cells clicked from now on never get
				// Cell_ButtonClicked wired, while cells already wired keep it. A later call with
				// false does not add the handler back.
				this._dataGridView1.CellClick -= this.DataGridView1Click;
			}
		}

        public void SetMonitoring(bool isMonitoring)
        {
            this._isMonitoring = isMonitoring;
        }

        /// <summary>
        /// Meaningful only after Button1Click has run. It stays false when the program is not being
        /// monitored or when the save prompt was declined.
        /// </summary>
        public bool GetIsChangeInMonitoring()
        {
            return this._isDataChangeInMonitoring;
        }

		/// <summary>
		/// Serializes the grid into sXMLData and always returns 0. It relies on every cell holding
		/// a value, which ChechDataGridView ensures by replacing nulls with empty strings during
		/// loading and on OK.
		/// </summary>
		public int GetFormStructData(ref string sXMLData)
		{
			Ethernet_LINK_T sTempPrjCfg = new Ethernet_LINK_T();
			sTempPrjCfg.EthernetOperCfg.DicOpet = new Dictionary<uint, Ethernet_OPER_T>();
            // The scale type comes from the header text alone; anything other than the decimal
            // text saves as HEXADECIMAL.
            if (this.slaveRegisterAddrColumn.HeaderText == Languange.GetString("STR_36074", "PLCWinForm", "STR"))
			{
				sTempPrjCfg.EthernetOperCfg.ScaleType = SCALE_TYPE.DECIMALISM;
			}
			else
			{
				sTempPrjCfg.EthernetOperCfg.ScaleType = SCALE_TYPE.HEXADECIMAL;
			}

			for (int i=0; i < this._dataGridView1.RowCount; i++)
			{
				Ethernet_OPER_T sTempOPET = new Ethernet_OPER_T();
				// A failed TryParse leaves 0 in the out field. Column 0 always holds the row
				// position 1..N (see RowPostPaint), so the IDs are unique and consecutive, which
				// LoadFormData's 1..Count lookup needs on the next load.
				UInt32.TryParse(this._dataGridView1[0,i].Value.ToString(), out sTempOPET.ID);
				sTempOPET.Name = this._dataGridView1[1,i].Value.ToString();
				UInt32.TryParse(this._dataGridView1[2,i].Value.ToString(), out sTempOPET.SlaveID);
                // Any text other than the STR_36061 text saves as EDGE_TAIGGER.
                if (this._dataGridView1[3, i].Value.ToString() == Languange.GetString("STR_36061", "PLCWinForm", "STR"))
				{
					sTempOPET.TriggerMode = TRIGGER_MODE.CIRCULATION;
				}
				else
				{
					sTempOPET.TriggerMode = TRIGGER_MODE.EDGE_TAIGGER;
				}
				// An edge-mode row has an empty cycle cell, so its TriggerTime saves as 0.
				UInt32.TryParse(this._dataGridView1[4,i].Value.ToString(),out sTempOPET.TriggerTime);
				var triggerElemObj = this._dataGridView1[5,i].Value;
				if(triggerElemObj != null && !string.IsNullOrEmpty(triggerElemObj.ToString()))
				{
					sTempOPET.TriggerElem = triggerElemObj.ToString();
				}
				else
				{
					sTempOPET.TriggerElem = string.Empty;
				}
				// The displayed text is mapped back by comparing it with each localized function
				// text. A text that matches none leaves FunctionCode at the struct's default.
				string function = this._dataGridView1[6,i].Value.ToString();
                if (function == Languange.GetString("STR_36065", "PLCWinForm", "STR"))
				{
					sTempOPET.FunctionCode = FUNCTION_CODE.READ_COIL;
				}
                else if (function == Languange.GetString("STR_36066", "PLCWinForm", "STR"))
				{
					sTempOPET.FunctionCode = FUNCTION_CODE.READ_DISCRETE_INPUTS;
				}
                else if (function == Languange.GetString("STR_36067", "PLCWinForm", "STR"))
				{
					sTempOPET.FunctionCode = FUNCTION_CODE.READ_HOLDING_REGISTERS;
				}
                else if (function == Languange.GetString("STR_36068", "PLCWinForm", "STR"))
				{
					sTempOPET.FunctionCode = FUNCTION_CODE.READ_INPUT_REGISTERS;
				}
                else if (function == Languange.GetString("STR_36069", "PLCWinForm", "STR"))
				{
					sTempOPET.FunctionCode = FUNCTION_CODE.WRIET_SINGLE_COIL;
				}
                else if (function == Languange.GetString("STR_36070", "PLCWinForm", "STR"))
				{
					sTempOPET.FunctionCode = FUNCTION_CODE.WTITE_SINGLE_REGISTER;
				}
                else if (function == Languange.GetString("STR_36071", "PLCWinForm", "STR"))
				{
					sTempOPET.FunctionCode = FUNCTION_CODE.WRITE_MULTIPLE_COILS;
				}
                else if (function == Languange.GetString("STR_36072", "PLCWinForm", "STR"))
				{
					sTempOPET.FunctionCode = FUNCTION_CODE.WRITE_MULTIPLE_REGISTERS;
				}

				////如果执行表显示为16进制，则让数据存储为10进制
				if(sTempPrjCfg.EthernetOperCfg.ScaleType == SCALE_TYPE.HEXADECIMAL)
				{
					// Hex text is parsed in base 16 and stored as a number; "12C" becomes 300 and
					// "0A" becomes 10.
					UInt32.TryParse(Convert.ToInt32(this._dataGridView1[7,i].Value.ToString(),16).ToString(),out sTempOPET.SlaveAddress);
				}
				else
				{
					UInt32.TryParse(this._dataGridView1[7,i].Value.ToString(),out sTempOPET.SlaveAddress);
				}
				UInt32.TryParse(this._dataGridView1[8,i].Value.ToString(),out sTempOPET.Count);
				// The map address and the completion flag are saved as the visible text, including
				// names that the checks rewrote through the variable lookup.
				sTempOPET.MapAddress = this._dataGridView1[9,i].Value.ToString();
				UInt32.TryParse(this._dataGridView1[10,i].Value.ToString(),out sTempOPET.ResendSum);
				sTempOPET.FinishFlag = this._dataGridView1[11,i].Value.ToString();

				// The key is the row number. Add throws ArgumentException on a repeated key, and
				// the renumbering keeps keys from repeating.
				sTempPrjCfg.EthernetOperCfg.DicOpet.Add(sTempOPET.ID,sTempOPET);
			}
			// The protocol is always set to MODBUSTCP_MASTER, whatever the loaded XML said.
			sTempPrjCfg.Protocol = PTOTOCOL_TYPE.MODBUSTCP_MASTER;
            // The identity comes from LoadFormData; without these two lines the new struct would
            // carry its default Id and VarName.
            sTempPrjCfg.Id = _linkId;
            sTempPrjCfg.VarName = _linkVarName;
			//获取数据
			this.xmlDoc = new XmlDocument();
			XmlStructConverter.GetXML(ref this.xmlDoc,ref sTempPrjCfg,FORM_TYPE.ALL_CFG);
			
            sXMLData = this.xmlDoc.OuterXml;
			return 0;
		}
		
		
		//窗体退出
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Escape goes through Close, so FormClosing still asks before discarding changes.
			// Returning true stops the key from reaching the grid.
			if (keyData == Keys.Escape)
			{
				this.Close();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		
		//新建
		void ToolStripButton1Click(object sender, EventArgs e)
		{
            // AllowUserToAddRows is off, so RowCount counts only real rows and 255 is a hard cap
            // for added rows.
            if(this._dataGridView1.RowCount == 255)
			{
                MessageBox.Show(Languange.GetString("MSG_36017", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			// The new row is appended at the end with fixed defaults: name "slave", slave ID 255,
			// circulation mode with cycle 1000, the STR_36067 function (READ_HOLDING_REGISTERS),
			// address 0, count 1, map address "D200", one retry, and no trigger or completion
			// variable. RowPostPaint corrects the "1" in column 0.
			this._dataChange = true;

            // 增加一行
            int rowIndex = this._dataGridView1.Rows.Add(new object[]{
                    "1",
                    "slave",
                    "255",
                    Languange.GetString("STR_36061", "PLCWinForm", "STR"),
                    "1000",
                    string.Empty,
                    Languange.GetString("STR_36067", "PLCWinForm", "STR"),
                    "0",
                    "1",
                    "D200",
                    "1",
                    string.Empty});

            ////新增行，选中新行
			if (rowIndex >= 0)
			{
				// RowHeaderSelect together with Selected marks the whole row. That raises
				// SelectionChanged, which enables the row buttons for it.
				this._dataGridView1.ClearSelection();
				this._dataGridView1.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
				this._dataGridView1.Rows[rowIndex].Selected = true;
			}
        }
		
		/// <summary>
		/// Runs on CellClick before the cell's own OnMouseClick, so a button cell is already
		/// subscribed when it decides whether its button area was hit.
		/// </summary>
		void DataGridView1Click(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex > -1 && e.ColumnIndex > -1)
			{

				var selectedColumn = this._dataGridView1.Columns[e.ColumnIndex];
			    switch (selectedColumn)
			    {
			        // The when clauses repeat the outer RowIndex test. The match is on the column
			        // type, which for the three ButtonTextBoxColumns means the trigger condition,
			        // map address and completion mark.
			        case ButtonTextBoxColumn _ when e.RowIndex >= 0:
			        {
			            if (this._dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex] is ButtonTextBoxCell buttonCell)
			            {
			                // Unsubscribing first keeps one subscription per cell, however often
			                // it is clicked. Without it, each click would add a handler and the
			                // picker would open once for every earlier click.
			                buttonCell.TableButtonClicked -= Cell_ButtonClicked;
			                buttonCell.TableButtonClicked += Cell_ButtonClicked;
			            }

			            break;
			        }
			        case DataGridViewComboBoxColumn _ when e.RowIndex >= 0:
			        {
			            if (this._dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewComboBoxCell comboCell)
			            {
			                // A single click puts a combo cell into edit mode, so its list can be
			                // opened without a second click.
			                if (!this._dataGridView1.IsCurrentCellInEditMode)
			                    this._dataGridView1.BeginEdit(false);
			                this._dataGridView1.CurrentCell = comboCell;
			            }

			            break;
			        }
			    }
			}
		}
		
		/// <summary>
		/// Handles the "…" button of the three variable columns: it opens ManageWrapper's variable
		/// picker filtered by type, then checks the chosen name before writing it into the cell. It
		/// acts only when the first selected cell is the cell that raised the event, so a
		/// subscription on another cell does nothing.
		/// </summary>
		void Cell_ButtonClicked(object sender, EventArgs e)
		{
            DataGridViewCell selectedCell;
			if (this._dataGridView1.SelectedCells.Count > 0)
            {
                selectedCell = this._dataGridView1.SelectedCells[0];
				if (selectedCell == sender)
				{
					string sVarName = string.Empty;
					if(selectedCell.Value != null)
					{
						sVarName = selectedCell.Value.ToString();
					}

                    // Column 9 is the map address. The other two button columns (trigger condition
                    // at 5 and completion mark at 11) take the BOOL-only branch below.
                    if (selectedCell.ColumnIndex == 9)
                    {
						int nRow = selectedCell.RowIndex;
						int nCol = selectedCell.ColumnIndex;
						
						// nCol - 3 is column 6, the function; its text decides which types the
						// picker offers.
						string function = this._dataGridView1.Rows[nRow].Cells[nCol-3].Value.ToString();
						List<string> requiredTypes = new List<string>() { "BOOL", "BYTE", "WORD", "DWORD", "LWORD", "SINT", "USINT", "INT", "UINT", "DINT", "UDINT", "LINT", "TIME", "TIME_OF_DAY", "DATE", "DATE_AND_TIME", "LTIME", "REAL", "LREAL" };
						bool isFloat = false;
                        // Rows whose function contains the XML_36001 text are treated as isFloat:
                        // BOOL and BYTE are dropped, and lengths are counted at 16 per item below.
                        // All other functions drop REAL and LREAL.
                        if (function.Contains(Languange.GetString("XML_36001", "PLCWinForm", "XML")))
						{
							requiredTypes.Add("REAL");
							requiredTypes.RemoveAll(item => item == "BOOL");
							requiredTypes.RemoveAll(item => item == "BYTE");
							isFloat = true;
						}
						else
						{
							requiredTypes.RemoveAll(item => item == "REAL");
							requiredTypes.RemoveAll(item => item == "LREAL");
							isFloat = false;
						}
						
						// A negative return means the picker was cancelled and nothing changes.
						// Otherwise sVarName holds the chosen name.
						if (ManageWrapper.showVarInputHelp(ref sVarName, requiredTypes) >= 0)
					    {
					        bool isAtomVar = true;
					        var structMemberList = new List<string>();
					        int arrLength = 0;
					        // The lookup fills isAtomVar, the type/member list and arrLength for
					        // the name, and may rewrite sVarName by reference.
					        int ret = ManageWrapper.getVarInfoByName(ref sVarName, ref isAtomVar, ref structMemberList, ref arrLength);
					        if (ret < 0)
					        {
					            this._dataGridView1.Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
					            // The unresolved name is still shown, in red, so the user sees
					            // what failed. The write is posted, so it lands after this handler
					            // has finished, including the CurrentCell reset at its end.
					            this._dataGridView1.BeginInvoke((System.Action)(() =>
					            {
					                this._dataGridView1.Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex].Value = sVarName;
					            }));
					            return;
					        }

					        int varLength = 0;
					        int cellValue;
					        // Cell 8 is the count. If it is not a number, the count cell turns
					        // red, the error is shown and focus is posted there, while the map
					        // cell still receives the picked name.
					        if (!int.TryParse(this._dataGridView1.Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex - 1].Value.ToString(), out cellValue))
					        {
					            MessageBox.Show(Languange.GetString("MSG_36018", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
					            this._dataGridView1.Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex - 1].Style.ForeColor = System.Drawing.Color.Red;
					            this._dataGridView1.BeginInvoke((System.Action)(() =>
					            {
					                this._dataGridView1.CurrentCell = this._dataGridView1.Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex - 1];
					            }));
					            this._dataGridView1.Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex].Value = sVarName;
					            return;
					        }

					        if (isFloat)
					        {
					            // For example, a count of 4 on an isFloat row needs an arrLength
					            // of at least 64; on any other row 4 is enough.
					            varLength = 16 * cellValue;
					        }
					        else
					        {
					            varLength = cellValue;
					        }
					        // A variable shorter than the requested length is still written but
					        // marked red, so OK refuses it until it is fixed.
					        if (varLength > arrLength)
					        {
					            MessageBox.Show(Languange.GetString("MSG_36019", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
					            this._dataGridView1.Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
					            this._dataGridView1.Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex].Value = sVarName;
					            return;
					        }
					        // On success the name is written directly, shown in black and
					        // unlocked, and the form counts as changed.
					        selectedCell.Value = sVarName;
					        selectedCell.Style.ForeColor = Color.Black;
					        selectedCell.ReadOnly = false;


					        this._dataChange = true;
					    }
                    }
                    else
                    {
                        // The trigger condition and completion mark accept only BOOL variables.
                        // Unlike the map address, the picked name here is written without a
                        // lookup.
                        List<string> requiredTypes = new List<string> { "BOOL" };
						if(ManageWrapper.showVarInputHelp(ref sVarName, requiredTypes) < 0)
                        {
                            return;
                        }

                        selectedCell.Value = sVarName;
                        selectedCell.Style.ForeColor = Color.Black;
                        selectedCell.ReadOnly = false;

                        this._dataChange = true;

                        // The trigger and completion variables of a row must differ. A matching
                        // pair keeps the name but is marked red for OK to catch.
                        if (this._dataGridView1.Rows[selectedCell.RowIndex].Cells[5].Value.ToString() == this._dataGridView1.Rows[selectedCell.RowIndex].Cells[11].Value.ToString())
                        {
                            selectedCell.Style.ForeColor = System.Drawing.Color.Red;
                            MessageBox.Show(Languange.GetString("MSG_36020", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this._dataGridView1.Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex].Value = sVarName;

                        }
					}
				}

				// Clearing the current cell ends any edit and leaves no cell focused after the
				// picker closes.
				this._dataGridView1.CurrentCell = null;
			}
		}
		
		/// <summary>
		/// Inserts a copy of the selected row directly below it, or appends a default row at the
		/// end when the selected row has an error. It has the same 255-row limit as
		/// ToolStripButton1Click.
		/// </summary>
		void BtuInsterClick(object sender, EventArgs e)
		{
			if(this._dataGridView1.RowCount == 255)
			{
                MessageBox.Show(Languange.GetString("MSG_36021", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// 如果选中行数大于 0
			if (this._dataGridView1.SelectedCells.Count > 0)
			{
				// The form counts as changed as soon as a selection exists, before any row is
				// added.
				this._dataChange = true;

				// 获取当前选中行的索引
				int index = this._dataGridView1.SelectedCells[0].OwningRow.Index;

				if (index < this._dataGridView1.Rows.Count)
				{
					// 获取当前选中行
					DataGridViewRow selectedRow = this._dataGridView1.Rows[index];
					// A red foreground anywhere in the selected row marks the row as invalid. An
					// invalid row is not copied; a fresh row with the ToolStripButton1Click
					// defaults is appended at the end instead.
					bool hasError = false;
				
					foreach (DataGridViewCell cell in selectedRow.Cells)
					{
						// 如果单元格的前景色为红色
						if (cell.Style.ForeColor == Color.Red)
						{
							hasError = true;
							break;
						}
					}
				
					if (hasError)
					{
                        int rowIndex = this._dataGridView1.Rows.Add(new object[]{
                                "1",
                                "slave",
                                "255",
                                Languange.GetString("STR_36061", "PLCWinForm", "STR"),
                                "1000",
                                string.Empty,
                                Languange.GetString("STR_36067", "PLCWinForm", "STR"),
                                "0",
                                "1",
                                "D200",
                                "1",
                                string.Empty});
                    }
					else
					{

						// 复制当前行
						DataGridViewRow copiedRow = (DataGridViewRow)selectedRow.Clone();

						// 在索引下方插入新行
						this._dataGridView1.Rows.Insert(index + 1, new object[]{selectedRow.Cells[0].Value,
                                        selectedRow.Cells[1].Value,
                                        selectedRow.Cells[2].Value,
                                        selectedRow.Cells[3].Value,
                                        selectedRow.Cells[4].Value,
                                        selectedRow.Cells[5].Value,
                                        selectedRow.Cells[6].Value,
                                        selectedRow.Cells[7].Value,
                                        selectedRow.Cells[8].Value,
                                        selectedRow.Cells[9].Value,
                                        selectedRow.Cells[10].Value,
                                        selectedRow.Cells[11].Value});

						// 克隆新行中的单元格样式和属性
						this._dataGridView1.Rows[index + 1].Cells[4].ReadOnly = this._dataGridView1.Rows[index].Cells[4].ReadOnly;
						// Values are copied but styles are not, so the cycle cell's lock and gray
						// background are carried over by hand to match the copied trigger mode.
						this._dataGridView1.Rows[index + 1].Cells[4].Style.BackColor = this._dataGridView1.Rows[index].Cells[4].Style.BackColor;
						// The copy gets the column's ordinary eight-item function cell, not the
						// write-only cell that a slave-0 row carries, so a copied slave ID of 0
						// becomes 1. Copying a slave-0 row with STR_36070, for example, gives
						// slave 1 with the same function text.
						if (this._dataGridView1.Rows[index + 1].Cells[2].Value.ToString() == "0")
						{
							this._dataGridView1.Rows[index + 1].Cells[2].Value = "1";
						}

						// 取消其他行的选择状态
						this._dataGridView1.ClearSelection();

						// 选中新行
						this._dataGridView1.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
						// The new row becomes the selection, so repeated clicks copy the newest
						// copy downward.
						this._dataGridView1.Rows[index + 1].Selected = true;
					}
				}
				else
				{
                    int rowIndex = this._dataGridView1.Rows.Add(new object[]{
                            "1",
                            "slave",
                            "255",
                            Languange.GetString("STR_36061", "PLCWinForm", "STR"),
                            "1000",
                            string.Empty,
                            Languange.GetString("STR_36067", "PLCWinForm", "STR"),
                            "0",
                            "1",
                            "D200",
                            "1",
                            string.Empty});
                }
			}
		}
		
		/// <summary>
		/// Moves the selected row up one place by removing and reinserting the same row object. The
		/// row keeps its cells, including a replaced function cell, and their styles; the numbers
		/// in column 0 are fixed on the next paint.
		/// </summary>
		void BtuUpClick(object sender, EventArgs e)
		{
			// 如果选中行数大于0
			if (this._dataGridView1.SelectedCells.Count > 0)
			{

				// 获取当前选中行的索引
				int index = this._dataGridView1.SelectedCells[0].OwningRow.Index;

				// The first row cannot move up, and SelectionChanged also disables the button
				// there.
				if (index > 0 && index < this._dataGridView1.Rows.Count)
				{
					this._dataChange = true;

					DataGridViewRow selectedRow = this._dataGridView1.Rows[index];
					this._dataGridView1.Rows.Remove(selectedRow);
					this._dataGridView1.Rows.Insert(index - 1, selectedRow);

					this._dataGridView1.ClearSelection();
					this._dataGridView1.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
					// Reselecting at the new index keeps the moved row selected, so the button can
					// be pressed again.
					this._dataGridView1.Rows[index - 1].Selected = true;
				}
			}
		}

		/// <summary>
		/// Works like BtuUpClick but one place down; the last row (index Count-1) stays where it
		/// is.
		/// </summary>
		void BtuDownClick(object sender, EventArgs e)
		{
			// 如果选中行数大于0
			if (this._dataGridView1.SelectedCells.Count > 0)
			{
				this._dataChange = true;
				// 获取当前选中行的索引
				int index = this._dataGridView1.SelectedCells[0].OwningRow.Index;

				if (index <= this._dataGridView1.Rows.Count - 2)
				{
					DataGridViewRow selectedRow = this._dataGridView1.Rows[index];
					this._dataGridView1.Rows.Remove(selectedRow);
					this._dataGridView1.Rows.Insert(index + 1, selectedRow);

					this._dataGridView1.ClearSelection();
					this._dataGridView1.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
					this._dataGridView1.Rows[index + 1].Selected = true;
				}
			}
		}

		/// <summary>
		/// Deletes only the row of the first selected cell; with several rows selected, the others
		/// remain. Numbering closes up on the next paint.
		/// </summary>
		void BtuDeleteClick(object sender, EventArgs e)
		{
			// 如果选中行数大于0
			if (this._dataGridView1.SelectedCells.Count > 0)
			{
				this._dataChange = true;
				// 获取当前选中行的索引
				int index = this._dataGridView1.SelectedCells[0].OwningRow.Index;

                DataGridViewRow selectedRow = this._dataGridView1.Rows[index];
				this._dataGridView1.Rows.Remove(selectedRow);
			}
		}
        
		/// <summary>
		/// Removes every row without asking. The change flag makes closing prompt before the empty
		/// table is discarded.
		/// </summary>
		void BtuClearClick(object sender, EventArgs e)
		{
			this._dataChange = true;
			// 清空表格中的所有行
			this._dataGridView1.Rows.Clear();
		}
		
		/// <summary>
		/// Runs once per row painted, and each run scans all rows, so a full repaint of 255 rows
		/// does 255 × 255 comparisons. Cells are written only after reorders, inserts and deletes.
		/// </summary>
		void DataGridView1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			if(sender is DataGridView)
			{
				// Column 0 is derived, not edited. Every row paint renumbers all rows to their
				// position, so reordering, inserting and deleting need no renumbering of their
				// own. Only a changed number is written: each write repaints the cell, which would
				// run this handler again without end.
				for (int i = 0; i<this._dataGridView1.Rows.Count; i++)
				{
					if (!object.Equals(this._dataGridView1.Rows[i].Cells[0].Value, (i + 1).ToString()))
						this._dataGridView1.Rows[i].Cells[0].Value = (i + 1).ToString(); //序号
				}
			}

		}
		
		/// <summary>
		/// Opens the hex/decimal menu just below the slave register address header; clicks on other
		/// headers do nothing.
		/// </summary>
		void DataGridView1ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			
			try
			{
                // Computed for every click, before the column test. The catch below turns an
                // out-of-range index from GetCellDisplayRectangle into a message instead of an
                // unhandled exception.
                Rectangle r = _dataGridView1.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                //表格的列头 菜单钮鼠标右键事件
                if (e.RowIndex == -1 && e.ColumnIndex >= 0 && e.ColumnIndex == 7)
                {
                    Point p = new Point(r.Left, r.Bottom);
                    _contextMenuStrip1.Show(_dataGridView1, p);
                }
			}
			catch (ArgumentOutOfRangeException argumentOutOfRangeException)
			{
				///出错时显示异常信息
                MessageBox.Show("Error: " + argumentOutOfRangeException.Message, "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}
		
		/// <summary>
		/// The grid reuses one editing control per type across cells, so each handler is removed
		/// before it is added. Otherwise every edit would stack another subscription, and each
		/// KeyPress or TextChanged would run several times.
		/// </summary>
		void DataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			DataGridView dgv = sender as DataGridView;
            // DropDown on every combo editor resets a red color while the list is open.
            if (e.Control is ComboBox combo)
            {
                combo.DropDown -= ComboBoxDropDown;
                combo.DropDown += ComboBoxDropDown;

                if (this._dataGridView1.Columns.Contains("tiggerModeColumn"))
                {
                    // The same ComboBox serves both the trigger mode column and the function
                    // column. The mode handler is therefore attached only while a trigger mode
                    // cell is edited and removed otherwise; if it were left in place, picking a
                    // function would run the mode logic on the wrong cells.
                    if (dgv.CurrentCell.ColumnIndex == dgv.Columns["tiggerModeColumn"].Index)
                    {
						combo.SelectionChangeCommitted -= new EventHandler(ComboBox_SelectedIndexChanged);
						combo.SelectionChangeCommitted += new EventHandler(ComboBox_SelectedIndexChanged);
                    }
					else
					{
						combo.SelectionChangeCommitted -= new EventHandler(ComboBox_SelectedIndexChanged);
					}
                }
            }


			//从表设备地址16进制时添加键盘输入事件限制  2024年5月28日
            if (this._dataGridView1.CurrentCell.ColumnIndex == this._dataGridView1.Columns["slaveRegisterAddrColumn"].Index)
			{
				////从表设备地址输入框
                if (e.Control is TextBox addrTextBox)
                {
                    //设置从站设备地址输入框属性
                    addrTextBox.KeyPress -= ElseTxtKeyPress;
					// The address editor filters keys as hex or decimal digits. The other key
					// filter is removed first because the same TextBox serves every text column.
					addrTextBox.KeyPress -= new KeyPressEventHandler(TxtKeyPress);
                    addrTextBox.KeyPress += new KeyPressEventHandler(TxtKeyPress);
                    addrTextBox.TextChanged -= new EventHandler(TxtTextChanged);
                    addrTextBox.TextChanged += new EventHandler(TxtTextChanged);
                    addrTextBox.PreviewKeyDown -= new PreviewKeyDownEventHandler(TextBox_PreviewKeyDown);
                    addrTextBox.PreviewKeyDown += new PreviewKeyDownEventHandler(TextBox_PreviewKeyDown);
                }
			}
			else
			{
                if (e.Control is TextBox elseTextBox)
                {
                    // Every other text column, the name included, filters keys through IsValidText
                    // on the typed character. The address filter is removed for the same
                    // shared-TextBox reason.
                    elseTextBox.KeyPress -= TxtKeyPress;
					elseTextBox.KeyPress -= ElseTxtKeyPress;
                    elseTextBox.KeyPress += ElseTxtKeyPress;
                    elseTextBox.TextChanged -= TxtTextChanged;
					elseTextBox.TextChanged += TxtTextChanged;
                    elseTextBox.PreviewKeyDown -= TextBox_PreviewKeyDown;
                    elseTextBox.PreviewKeyDown += TextBox_PreviewKeyDown;
                }
			}
		}

		
		//KeyPress时，植入粘贴的内容，判断文本是否允许并保持输入不变，使用Text_PreviewKeyDown事件
		private void TextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Catches Ctrl+V before the paste. The text the box would hold is built by removing
			// the selection and inserting the clipboard text at the caret; with "12" in the box,
			// the caret after "1", nothing selected and "9" on the clipboard, that gives "192".
			// IsValidText judges it, a failure shows MSG_36000, and whatever text results still
			// passes through TxtTextChanged's trimming.
			if (sender is TextBox textBox)
			{
				//判断用户是否按下<Ctrl+V>
				if (e.Control && e.KeyCode == Keys.V)
				{
					//获取剪贴板中的数据
					string newText = Clipboard.GetText();
					//保存输入位置
					int selectionStart = textBox.SelectionStart;
					//保存选中文本的长度
					int selectionLnegth = textBox.SelectionLength;
					//删除选中文字
					string text = textBox.Text.Remove(selectionStart, selectionLnegth);
					//插入新文字
					text = text.Insert(selectionStart, newText);

					//判断新文本是否符合规定
					if (!this.IsValidText(textBox, text))
					{
						//不符合则不接
						e.IsInputKey = false;

						MessageBox.Show(Languange.GetString("MSG_36000", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		private bool IsValidChar(Char c)
		{
			return char.IsDigit(c) || char.IsLetter(c) || c == '_' || c == '.' || c == '[' || c == ']';
		}
		
		/// <summary>
		/// Rewrites the edited text after every change so the cell can hold only an in-range value.
		/// Each assignment to Text raises TextChanged again, so the rules below repeat until the
		/// text stops changing. In the slave ID column, for example, a box holding "0" plus a typed
		/// "7" gives "07", then the leading zero is dropped to "7"; typing "300" ends as "255".
		/// </summary>
		private void TxtTextChanged(object sender, EventArgs e)
		{
            // Read before the column test, so this runs for every text column, not only the count.
            string funCodeValue = this._dataGridView1.Rows[this._dataGridView1.CurrentCell.RowIndex].Cells[6].Value.ToString();
            if (sender is TextBox textBox)
            {
                string currentColumn = this._dataGridView1.CurrentCell.OwningColumn.Name;
                if (currentColumn == "slaveRegisterAddrColumn")
                {
                    //从表设备地址最大长度初始化
                    int maxLength = (this.slaveRegisterAddrColumn.HeaderText == Languange.GetString("STR_36073", "PLCWinForm", "STR") ? 4 : 5);
                    // An emptied box shows "0", so the value never parses as empty. The caret is
                    // moved to the end after each rewrite because setting Text resets it.
                    if (textBox.Text.Length == 0)
                    {
                        textBox.Text = "0";
                        textBox.SelectionStart = textBox.Text.Length;
                    }
                    // Only one leading zero is removed per pass, and the re-raised event removes
                    // the next: "007" becomes "07", then "7".
                    if (textBox.Text.Length > 1 && textBox.Text[0] == '0')
                    {
                        //此种改法解决起始无效0对文本内容解析影响，删除或修改起始有效0均无效果  2024年5月28日
                        textBox.Text = textBox.Text.Substring(1);
                        textBox.SelectionStart = textBox.Text.Length;
                    }
                    // Four hex digits reach FFFF and five decimal digits reach 65535, so longer
                    // text is cut to its first maxLength characters.
                    if (textBox.Text.Length > maxLength)
                    {
                        textBox.Text = textBox.Text.Substring(0, maxLength);
                        textBox.SelectionStart = textBox.Text.Length;
                    }
                    //保证文本框中内容的有效性，去除非法字符
                    string filteredText = string.Empty;
                    // Removes characters that are not digits in the current mode; "1G2" in hex
                    // mode, for example, becomes "12". The caret stays where it was, or moves to
                    // the new end if that is nearer.
                    foreach (char c in textBox.Text)
                    {
                        if (this.IsHexDigit(c))
                        {
                            filteredText += c;
                        }
                    }

                    if (filteredText != textBox.Text)
                    {
                        int cursorPosition = textBox.SelectionStart;
                        textBox.Text = filteredText;
                        textBox.SelectionStart = Math.Min(cursorPosition, filteredText.Length);
                    }
                    //16进制从表设备地址的最大值处理
                    if (this.slaveRegisterAddrColumn.HeaderText == Languange.GetString("STR_36073", "PLCWinForm", "STR"))
                    {
                        // Values above FFFF in hex or 65535 in decimal are replaced by that
                        // maximum; "70000" in decimal becomes "65535".
                        if (int.TryParse(textBox.Text, System.Globalization.NumberStyles.HexNumber, null, out int outNumber))
                        {
                            if (outNumber > 0xffff)
                            {
                                textBox.Text = "FFFF";
                                textBox.SelectionStart = textBox.Text.Length;
                            }
                        }
                    }
                    //10进制从表设备地址的最大值处理
                    else
                    {
                        if (int.TryParse(textBox.Text, out int outNumber))
                        {
                            if (outNumber > 65535)
                            {
                                textBox.Text = "65535";
                                textBox.SelectionStart = textBox.Text.Length;
                            }
                        }
                    }
                }
                else if (currentColumn == "slaveIDColumn" || currentColumn == "cycleLengthColumn" || currentColumn == "operNumColumn" || currentColumn == "retranNumColumn")
                {
                    //设置输入窗口最大长度
                    int maxLength = 1;
                    //设置数值最大值
                    int maxValue = 255;

                    // Length and value limits per column: slave ID 3 digits up to 255, cycle
                    // length 5 digits up to 32767, retries 2 digits up to 15, and count 4 digits
                    // with a maximum set by the row's function.
                    switch (currentColumn)
                    {
                        case "slaveIDColumn":
                            maxLength = 3;
                            maxValue = 255;
                            break;
                        case "cycleLengthColumn":
                            maxLength = 5;
                            maxValue = 32767;
                            break;
                        // Count maximum by function: 2000 for READ_COIL and READ_DISCRETE_INPUTS,
                        // 1968 for WRITE_MULTIPLE_COILS, 125 for READ_HOLDING_REGISTERS and
                        // READ_INPUT_REGISTERS, 123 for WRITE_MULTIPLE_REGISTERS, and 1 for the
                        // two single writes. A function text matching none keeps the default of
                        // 255.
                        case "operNumColumn":
                            maxLength = 4;
                            if (funCodeValue == Languange.GetString("STR_36065", "PLCWinForm", "STR") || funCodeValue == Languange.GetString("STR_36066", "PLCWinForm", "STR"))
                            {
                                maxValue = 2000;
                            }
                            else if (funCodeValue == Languange.GetString("STR_36071", "PLCWinForm", "STR"))
                            {
                                maxValue = 1968;
                            }
                            else if (funCodeValue == Languange.GetString("STR_36067", "PLCWinForm", "STR") || funCodeValue == Languange.GetString("STR_36068", "PLCWinForm", "STR"))
                            {
                                maxValue = 125;
                            }
                            else if (funCodeValue == Languange.GetString("STR_36072", "PLCWinForm", "STR"))
                            {
                                maxValue = 123;
                            }
                            else if (funCodeValue == Languange.GetString("STR_36069", "PLCWinForm", "STR") || funCodeValue == Languange.GetString("STR_36070", "PLCWinForm", "STR"))
                            {
                                maxValue = 1;
                            }
                            break;
                        case "retranNumColumn":
                            maxLength = 2;
                            maxValue = 15;
                            break;
                    }

                    // The same empty-box and leading-zero rules as in the address column.
                    if (textBox.Text.Length == 0)
                    {
                        textBox.Text = "0";
                        textBox.SelectionStart = textBox.Text.Length;
                    }
                    if (textBox.Text.Length > 1)
                    {
                        if (textBox.Text[0] == '0')
                        {
                            //此种改法解决起始无效0对文本内容解析影响，删除或修改起始有效0均无效果  2024年5月28日
                            textBox.Text = textBox.Text.Substring(1);
                            textBox.SelectionStart = textBox.Text.Length;
                        }
                    }
                    //保证文本框中内容的有效性，只保留数字
                    string filteredText = string.Empty;
                    // These columns keep only decimal digits, whatever the address mode.
                    foreach (char c in textBox.Text)
                    {
                        if (char.IsDigit(c))
                        {
                            filteredText += c;
                        }
                    }

                    if (filteredText != textBox.Text)
                    {
                        int cursorPosition = textBox.SelectionStart;
                        textBox.Text = filteredText;
                        textBox.SelectionStart = Math.Min(cursorPosition, filteredText.Length);
                    }
                    // Here truncation runs after filtering, the reverse of the address branch. The
                    // maximum check then clamps; retries "40", for example, becomes "15".
                    if (textBox.Text.Length > maxLength)
                    {
                        textBox.Text = textBox.Text.Substring(0, maxLength);
                        textBox.SelectionStart = textBox.Text.Length;
                    }
                    //最大值判断
                    if (int.TryParse(textBox.Text, out int outNumber))
                    {
                        if (outNumber > maxValue)
                        {
                            textBox.Text = maxValue.ToString();
                            textBox.SelectionStart = textBox.Text.Length;
                        }
                    }
                }
                else if (currentColumn == "nameColumn")
                {
                    //设置输入窗口最大长度
                    int maxLength = 10;

                    //设置变量名输入字符检查规则
                    if (textBox.Text.Length > maxLength)
                    {
                        // Names are cut to 10 characters before the character filter, so a name
                        // that loses characters can end up shorter than 10.
                        textBox.Text = textBox.Text.Substring(0, maxLength);
                        textBox.SelectionStart = textBox.Text.Length;
                    }
                    // Allowed are CJK ideographs U+4E00 to U+9FA5, ASCII letters and digits, '_'
                    // and '.'; any other character is removed, so "a-b c" becomes "abc".
                    string regexStr = @"^[\u4E00-\u9FA5a-zA-Z0-9_.]*$";
                    if (!Regex.IsMatch(textBox.Text, regexStr))
                    {
                        textBox.Text = Regex.Replace(textBox.Text, @"[^\u4E00-\u9FA5a-zA-Z0-9_.]", string.Empty);
                        textBox.SelectionStart = textBox.Text.Length;
                    }
                }
                else
                {
                    //设置输入窗口最大长度
                    int maxLength = 256;

                    // The three variable columns (trigger condition, map address, completion mark)
                    // land here and are limited to 256 characters; their content is checked on
                    // validation instead.
                    if (textBox.Text.Length > maxLength)
                    {
                        textBox.Text = textBox.Text.Substring(0, maxLength);
                        textBox.SelectionStart = textBox.Text.Length;
                    }
                }
            }
		}

		//处理最大字符长度，字符串合法性检查规则
		private bool IsValidText(TextBox textBox, string newText)
		{
			// Judges a whole candidate text against the same limits TxtTextChanged enforces,
			// returning false instead of correcting it. The paste check passes the full resulting
			// text, while ElseTxtKeyPress passes only the typed character; for a keystroke, a
			// letter fails the digit test and "2" fails when the count maximum is 1, and the
			// length limit is enforced afterwards by TxtTextChanged.
			string currentColumn = this._dataGridView1.CurrentCell.OwningColumn.Name;
			if (currentColumn == "slaveRegisterAddrColumn")
			{
				//从表设备地址最大长度初始化
				int maxLength = (this.slaveRegisterAddrColumn.HeaderText == Languange.GetString("STR_36073", "PLCWinForm", "STR") ? 4 : 5);
                
				//判断文本框是否超最大长度
                if (newText.Length > maxLength)
                {
                    return false;
                }
                
				// Characters are judged by IsHexDigit, so hex letters pass only while the header
				// shows hex.
				foreach (char c in newText)
                {
                    //判断16进制设备地址是否规范
                    if (!this.IsHexDigit(c))
                    {
                        return false;
                    }
                }
                //16进制从表设备地址的最大值判断
                if (this.slaveRegisterAddrColumn.HeaderText == Languange.GetString("STR_36073", "PLCWinForm", "STR"))
                {
                    // Text that does not parse, such as an empty string, skips the range check and
                    // counts as valid.
                    if (int.TryParse(newText, System.Globalization.NumberStyles.HexNumber, null, out int outNumber))
                    {
                        if (outNumber > 0xffff)
                        {
                            return false;
                        }
                    }
                }
                //10进制从表设备地址的最大值判断
                else
                {
                    if (int.TryParse(newText, out int outNumber))
                    {
                        if (outNumber > 65535)
                        {
                            return false;
                        }
                    }
                }
			}
			else if (currentColumn == "slaveIDColumn" || currentColumn == "cycleLengthColumn" || currentColumn == "operNumColumn" || currentColumn == "retranNumColumn")
			{
                //初始化最大长度
                int maxLength = 1;
                //初始化最大值
                int maxValue = 255;
                //获取当前功能码
                string funCodeValue = this._dataGridView1.Rows[this._dataGridView1.CurrentCell.RowIndex].Cells[6].Value.ToString();

                // The same per-column limits as in TxtTextChanged; the two copies must be changed
                // together.
                switch (currentColumn)
                {
                    case "slaveIDColumn":
                        maxLength = 3;
                        maxValue = 255;
                        break;
                    case "cycleLengthColumn":
                        maxLength = 5;
                        maxValue = 32767;
                        break;
                    case "operNumColumn":
                        maxLength = 4;
                        if (funCodeValue == Languange.GetString("STR_36065", "PLCWinForm", "STR") || funCodeValue == Languange.GetString("STR_36066", "PLCWinForm", "STR"))
                        {
                            maxValue = 2000;
                        }
                        else if (funCodeValue == Languange.GetString("STR_36071", "PLCWinForm", "STR"))
                        {
                            maxValue = 1968;
                        }
                        else if (funCodeValue == Languange.GetString("STR_36067", "PLCWinForm", "STR") || funCodeValue == Languange.GetString("STR_36068", "PLCWinForm", "STR"))
                        {
                            maxValue = 125;
                        }
                        else if (funCodeValue == Languange.GetString("STR_36072", "PLCWinForm", "STR"))
                        {
                            maxValue = 123;
                        }
                        else if (funCodeValue == Languange.GetString("STR_36069", "PLCWinForm", "STR") || funCodeValue == Languange.GetString("STR_36070", "PLCWinForm", "STR"))
                        {
                            maxValue = 1;
                        }
                        break;
                    case "retranNumColumn":
                        maxLength = 2;
                        maxValue = 15;
                        break;
                }

                if (newText.Length > maxLength)
                {
                    return false;
                }

                // Only decimal digits are allowed.
                foreach (char c in newText)
                {
                    if (!char.IsDigit(c))
                    {
                        return false;
                    }
                }

                //判断最大值
                if (int.TryParse(newText, out int outNumber))
                {
                    if (outNumber > maxValue)
                    {
                        return false;
                    }
                }
			}
			else if (currentColumn == "nameColumn")
			{
				//设置输入窗口最大长度
				int maxLength = 10;
				//判断文本框是否超最大长度
				if (newText.Length > maxLength)
				{
					return false;
				}
						
				//设置变量名输入字符检查规则
				string regexStr = @"^[\u4E00-\u9FA5a-zA-Z0-9_.]*$";
				// The same character set as the name filter in TxtTextChanged.
				if (!Regex.IsMatch(newText, regexStr))
				{
					return false;
				}
            }
            else
            {
                //设置输入窗口最大长度
                int maxLength = 256;
                //判断文本框是否超最大长度
                if (newText.Length > maxLength)
                {
                    return false;
                }
            }

            // Columns outside these rules accept any text up to 256 characters.
            return true;
		}
		
		/// <summary>
		/// Validation paints a cell's foreground red, and the combo editor takes the cell's style,
		/// so the color is reset to normal control text while the list is open.
		/// </summary>
		private void ComboBoxDropDown(object sender, EventArgs e)
		{
			ComboBox combo = sender as ComboBox;
			if(combo != null)
			{
				combo.ForeColor = SystemColors.ControlText;
			}
		}

		/// <summary>
		/// Runs when the user leaves an edited cell. The checks only recolor cells and show
		/// messages; e.Cancel is never set, so the edit is always committed, and the red color is
		/// what Button1Click later looks for.
		/// </summary>
		private void DataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if(e.FormattedValue == null)
			{
				return;
			}
            // A null cell value is replaced by an empty string so the comparison below can call
            // ToString.
            if(this._dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null)
            {
                this._dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = string.Empty;
            }
			// Leaving a cell unchanged neither flags a change nor repeats the check, so a cell
			// that is already red stays red until it is edited or rechecked by ChechDataGridView.
			if(e.FormattedValue.ToString() == this._dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString())
			{
				return;
			}

			this._dataChange = true;
			// Dispatch is by column name, and the number, name and trigger mode columns have no
			// check here. Names such as "triggerConditionColunm" must match the ones set in
			// InitializeCustomColumns letter for letter.
			switch(this._dataGridView1.Columns[e.ColumnIndex].Name)
			{
				case "slaveIDColumn":
					this.CheckSlaveID(e);
					break;
				case "cycleLengthColumn":
					this.CheckCycleLength(e);
					break;
				case "triggerConditionColunm":
					this.CheckTriggerConditon(e);
					break;
				case "funCodeColumn":
					this.CheckFunCode(e);
					break;
				case "slaveRegisterAddrColumn":
					this.CheckSlaveRigisterAddr(e);
					break;
				case "operNumColumn":
					this.CheckOperNum(e);
					break;
				case "mapAddrColunm":
					this.CheckMapAddr(e);
					break;
				case "retranNumColumn":
					this.CheckRetranNum(e);
					break;
				case "completionMarkColumn":
					this.CheckCompletionMark(e);
					break;
			}

		}
		
		//通讯方式改变事件
		void ComboBox_SelectedIndexChanged(object sender,EventArgs e)
		{
            // Runs when the user commits a choice in the trigger mode combo;
            // DataGridView1_EditingControlShowing attaches it only for that column. Cells are
            // found by offset from the current cell (column 3): +1 is the cycle length and +2 the
            // trigger condition.
            ComboBox cb = sender as ComboBox;
			string modeStr = cb.SelectedItem.ToString();
			int modeType = cb.SelectedIndex;
			int row = this._dataGridView1.CurrentCell.RowIndex;
			int col = this._dataGridView1.CurrentCell.ColumnIndex;
			DataGridViewCell cell1 = this._dataGridView1.Rows[row].Cells[col+1];
			// Index 0 is the STR_36061 (CIRCULATION) item: the cycle cell is unlocked and reset to
			// 1000, and an empty trigger condition stays empty.
			if(modeType == 0)
			{
				cell1.ReadOnly = false;
				cell1.Value = "1000";
				cell1.Style.BackColor = Color.White;
                cell1.Style.ForeColor = Color.Black;
				DataGridViewCell cell2 = this._dataGridView1.Rows[row].Cells[col+2];
				if(cell2.Value == null || cell2.Value.ToString() == string.Empty)
				{
					cell2.Value = string.Empty;
					cell2.Style.ForeColor = Color.Black;
				}
			}
			else if(modeType == 1)
			{
				// Index 1 locks and blanks the cycle cell. If no trigger condition is set, it
				// fills in "M0"; an existing condition is kept.
				cell1.Value = string.Empty;
				cell1.ReadOnly = true;
				cell1.Style.BackColor = Color.LightGray;
				DataGridViewCell cell2 = this._dataGridView1.Rows[row].Cells[col+2];
				if(cell2.Value == null || cell2.Value.ToString() == string.Empty)
				{
					// "M0" is written without a variable lookup and shown in black. It is checked
					// only when the user edits that cell or presses OK.
					cell2.Value = "M0";
					cell2.Style.ForeColor = Color.Black;
				}
            }
		}
		
        private void MenuStrip1ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{

		}
		
        private void ContextMenuStrip1Opening(object sender, CancelEventArgs e)
		{

		}
		
		/// <summary>
		/// Switches to hex display. It returns at once if the column is already hex, so values are
		/// never converted twice. Each address that parses as a decimal int is rewritten in
		/// uppercase hex and padded to two digits: 10 becomes "0A", 255 becomes "FF" and 300
		/// becomes "12C". Cells that do not parse are left as they are.
		/// </summary>
		void ToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			if(this.slaveRegisterAddrColumn.HeaderText == Languange.GetString("STR_36073", "PLCWinForm", "STR"))
			{
				return;
			}

			this._dataChange = true;
			this.slaveRegisterAddrColumn.HeaderText = Languange.GetString("STR_36073", "PLCWinForm", "STR");
			foreach (DataGridViewRow row in this._dataGridView1.Rows)
			{
				DataGridViewCell cell = row.Cells["slaveRegisterAddrColumn"];
				if(cell.Value != null && !string.IsNullOrEmpty(cell.Value.ToString()))
				{
					if(int.TryParse(cell.Value.ToString(),out int value))
					{
						string hex = value.ToString("X");
                        if (hex.Length == 1)
						{
							hex = "0" + hex;
						}
						cell.Value = hex;
                    }
				}
            }
        }

		/// <summary>
		/// Switches to decimal display, the reverse of ToolStripMenuItem1_Click: each non-empty
		/// address is read as hex and stored as an int, so "0A" becomes 10 and "12C" becomes 300.
		/// It returns at once if the column is already decimal, so a decimal value is never reread
		/// as hex.
		/// </summary>
		void ToolStripMenuItem2_Click(object sender, EventArgs e)
		{
            if (this.slaveRegisterAddrColumn.HeaderText == Languange.GetString("STR_36074", "PLCWinForm", "STR"))
			{
				return;
			}

			this._dataChange = true;
			this.slaveRegisterAddrColumn.HeaderText = Languange.GetString("STR_36074", "PLCWinForm", "STR");
			foreach (DataGridViewRow row in this._dataGridView1.Rows)
			{
				DataGridViewCell cell = row.Cells["slaveRegisterAddrColumn"];
				if(cell.Value != null && !string.IsNullOrEmpty(cell.Value.ToString()))
				{
					// Convert.ToInt32 throws FormatException on text that is not hex; while in hex
					// mode, the input filters keep address cells to hex digits.
					int value = Convert.ToInt32(cell.Value.ToString(),16);
					cell.Value = value;
				}
			}
		}

        //窗体 确认
        /// <summary>
        /// 确定保存
        /// </summary>
        void Button1Click(object sender, EventArgs e)
		{
			// Rechecks every cell in row order, stops at the first red one, makes it current and
			// shows MSG_36023. Only the variable columns are re-judged by ChechDataGridView; red
			// set earlier by CellValidating on other columns stays until that cell is edited
			// again.
			bool isError = false;
			Point point = Point.Empty;

			foreach (DataGridViewRow row in this._dataGridView1.Rows)
			{
				foreach (DataGridViewCell cell in row.Cells)
				{
					// Each call may also replace null values with empty strings, which
					// GetFormStructData relies on afterwards.
					this.ChechDataGridView(cell);

					if (cell.Style.ForeColor == Color.Red)
					{
						isError = true;
						point = new Point(cell.ColumnIndex, cell.RowIndex);
						this._dataGridView1.CurrentCell = cell;
						break;
						
					}
				}

				if (isError)
				{
					break;
				}
			}

			if (isError)
			{
                MessageBox.Show(Languange.GetString("MSG_36023", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

            //监控状态下修改数据
            if (PlcBridge.ManageWrapper.PLCDataControl_IsPrgMonitoring() && _dataChange)
            {
                // While the PLC program is being monitored, changed data needs an extra
                // confirmation. Declining leaves the form open with _isDataChangeInMonitoring
                // false.
                if (MessageBox.Show(Languange.GetString("MSG_36001", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    this._isDataChangeInMonitoring = true;
                    ////确认点击，窗口关闭
                    // _isBtuClick is set before DialogResult and Close (a modal form may close as
                    // soon as DialogResult is set) so FormClosing does not ask again.
                    this._isBtuClick = true;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    this._isDataChangeInMonitoring = false;
                }
            }
            else
            {
                //确认点击，窗口关闭
                this._isBtuClick = true;
                // When the program is not being monitored or nothing changed, the form closes with
                // OK at once.
                DialogResult = DialogResult.OK;
                this.Close();
            }

        }
		
		//空白处点击，取消表格的当前单元格
        private void Form_Click(object sender, EventArgs e)
		{
			// Clicking the form's empty area ends any cell edit, which runs CellValidating on that
			// cell.
			this._dataGridView1.CurrentCell = null;
		}
		
		void DataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// 限制双击发生的前提是CellClick和双击后直接展开所选下拉菜单
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 &&  this._dataGridView1.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
			{
				this._dataGridView1.BeginEdit(true);

				// 展开下拉菜单
				var combo = this._dataGridView1.EditingControl as ComboBox;
				if (combo != null)
				{
					combo.DroppedDown = true;
				}
			}
		}
		
		//鼠标事件
		void DataGridView1_MouseDown(object sender, MouseEventArgs e)
		{
			//表示在空白无单元格处鼠标左键点击
			if (this._dataGridView1.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.None)
			{
				//如果前一个单元格处于编辑状态，则使单元格不处于编辑状态
				if(this._dataGridView1.IsCurrentCellInEditMode)
				{
					this._dataGridView1.CurrentCell = null;
				}
			}
		}
		
        /// <summary>
        /// Replaces the field's ToolTip and sets its timings in milliseconds: the tip stays 5 s,
        /// appears after 1 s and reshows after 0.1 s. The timer makes CellMouseEnter's tip wait 1
        /// s.
        /// </summary>
        private void Form1Load(object sender, EventArgs e)
		{
            this._toolTip = new ToolTip();
            this._toolTip.AutoPopDelay = 5000;
            this._toolTip.InitialDelay = 1000;
            this._toolTip.ReshowDelay = 100;
            this._toolTip.ShowAlways = true;
            this._tooltipTimer.Interval = 1000;
            this._dataGridView1.ClearSelection(); // 取消默认选中的行
        }

        /// <summary>
        /// For a button cell whose text is wider than its text area, shows the full text in a
        /// tooltip after the timer's delay; when the text fits, any tip is hidden.
        /// </summary>
        private void DataGridView1CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                if (this._dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex] is ButtonTextBoxCell cell)
                {
                    string cellText = cell.Value?.ToString();

                    if (!string.IsNullOrEmpty(cellText))
                    {
                        using (Graphics g = this._dataGridView1.CreateGraphics())
                        {
                            SizeF textSize = g.MeasureString(cellText, this._dataGridView1.Font);

                            // The text area is the left three quarters of the column, as in
                            // ButtonTextBoxCell.Paint; for a 130-pixel column that is 97 pixels.
                            int buttonLength = this._dataGridView1.Columns[e.ColumnIndex].Width * 3 / 4;

                            if (textSize.Width > buttonLength)
                            {
                                Rectangle cellDisplayRect = this._dataGridView1.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);

                                if (this._toolTip == null)
                                {
                                    this._toolTip = new ToolTip();
                                }

                                // The grid's own cell tooltips are turned off so they do not
                                // overlap this one.
                                this._dataGridView1.ShowCellToolTips = false;

                                // Once the timer fires, the tip appears 6 pixels right and 13
                                // pixels below the cell's corner and stays for 10 seconds.
                                this._tooltipTimer.Tick += (s, args) =>
                                {
                                    this._toolTip.Show(cellText, this._dataGridView1, cellDisplayRect.X + 6, cellDisplayRect.Y + 13, 10000);
                                    this._tooltipTimer.Stop();
                                };
                                this._tooltipTimer.Start();
                            }
                            else
                            {
                                // 如果无需设置工具提示，则隐藏 ToolTip 对话框
                                this._toolTip.Hide(this._dataGridView1);
                                this._tooltipTimer.Stop();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the pointer leaves any cell, a pending tip is stopped and a shown one is hidden.
        /// </summary>
        private void DataGridView1CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            //鼠标离开单元格时关闭提示框
            this._tooltipTimer.Stop();
            this._toolTip.Hide(this._dataGridView1);
        }

        /// <summary>
        /// A click on empty grid area, outside any cell, header or row, ends editing by clearing
        /// the current cell.
        /// </summary>
        private void DataGridView1MouseClick(object sender, MouseEventArgs e)
        {
            //表示在空白无单元格处鼠标左键点击
            if (this._dataGridView1.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.None)
            {
                this._dataGridView1.CurrentCell = null;
            }
        }

        /// <summary>
        /// Asks MSG_36006 before discarding when something changed; declining keeps the form open.
        /// In both closing paths _isBtuClick is set first, so FormClosing does not ask a second
        /// time.
        /// </summary>
        private void Button2Click(object sender, EventArgs e)
		{
			if(this._dataChange)
			{
				if(MessageBox.Show(Languange.GetString("MSG_36006", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
				{
					this._isBtuClick = true;
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
				}
				else
				{
					return;
				}
			}

			this._isBtuClick = true;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
		}

		/// <summary>
		/// Re-judges one cell and colors it black if valid or red if not. Only the trigger
		/// condition, completion mark and map address columns are judged; other columns return
		/// false and keep their color. Callers here ignore the return value and read the color. It
		/// also replaces null values in the cell and in cells 5 and 11 of its row with empty
		/// strings.
		/// </summary>
		private bool ChechDataGridView(DataGridViewCell cell)
		{
			if (cell.Value == null)
			{
				cell.Value = string.Empty;
			}

			if (this._dataGridView1.Rows[cell.RowIndex].Cells[5].Value == null)
			{
				this._dataGridView1.Rows[cell.RowIndex].Cells[5].Value = string.Empty;
			}

			if (this._dataGridView1.Rows[cell.RowIndex].Cells[11].Value == null)
			{
				this._dataGridView1.Rows[cell.RowIndex].Cells[11].Value = string.Empty;
			}

			// The trigger condition and completion mark follow one rule: empty is allowed;
			// otherwise the variable must exist and be a BOOL, or a struct member whose second
			// type entry is "BIT", and the two cells must differ.
			if (this._dataGridView1.Columns[cell.ColumnIndex].Name == "triggerConditionColunm" || this._dataGridView1.Columns[cell.ColumnIndex].Name == "completionMarkColumn")
			{
				////允许为空
				string sVarName = cell.FormattedValue.ToString();
				if (sVarName == string.Empty)
				{
					return true;
				}
				
				bool isAtomVar = true;
				List<string> structMemberList = new List<string>();
				int arrLength = 0;
				// A name the lookup rejects, including one not created yet, is red here; unlike
				// CellValidating, this path never offers to create it.
				int ret = ManageWrapper.getVarInfoByName(ref sVarName, ref isAtomVar, ref structMemberList, ref arrLength);
				if(ret < 0)
				{
					this._dataGridView1.Rows[cell.RowIndex].Cells[cell.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
					return false;
				}
				
				// For a plain variable the first list entry is its type, so only "BOOL" passes.
				if (isAtomVar && structMemberList.Count > 0)
				{
					if(structMemberList[0] != "BOOL")
					{
					    this._dataGridView1.Rows[cell.RowIndex].Cells[cell.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
					    return false;
					}
				}
				
				// A non-atomic variable needs at least two list entries with "BIT" second; a list
				// of 0 or 1 entries fails.
				if ((!isAtomVar && structMemberList.Count > 1 && structMemberList[1] != "BIT") || (!isAtomVar && structMemberList.Count <= 1))
				{
					this._dataGridView1.Rows[cell.RowIndex].Cells[cell.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
					return false;
				}
				
                // This comparison comes after the type checks, so a valid name used in both
                // columns is still red.
                if (this._dataGridView1.Rows[cell.RowIndex].Cells[5].Value.ToString() == this._dataGridView1.Rows[cell.RowIndex].Cells[11].Value.ToString())
                {
					this._dataGridView1.Rows[cell.RowIndex].Cells[cell.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
					return false;
                }

				this._dataGridView1.Rows[cell.RowIndex].Cells[cell.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
				return true;
            }
			else if(this._dataGridView1.Columns[cell.ColumnIndex].Name == "mapAddrColunm")
			{
                // Map address rules: the variable must exist and be long enough for the count. It
                // must also either have an allowed type, or be a struct member with a non-empty
                // second entry that is not "BIT" on an isFloat row; on other rows any non-empty
                // second entry passes.
                int nRow = cell.RowIndex;
                int nCol = cell.ColumnIndex;
				string function = this._dataGridView1.Rows[nRow].Cells[nCol-3].Value.ToString();

				List<string> requiredTypes = new List<string>() { "BOOL", "BYTE", "WORD", "DWORD", "LWORD", "SINT", "USINT", "INT", "UINT", "DINT", "UDINT", "LINT", "TIME", "TIME_OF_DAY", "DATE", "DATE_AND_TIME", "LTIME", "REAL", "LREAL" };
				bool isFloat = false;
                if (function.Contains(Languange.GetString("XML_36001", "PLCWinForm", "XML")))
				{
					requiredTypes.RemoveAll(item => item == "BOOL");
					requiredTypes.RemoveAll(item => item == "BYTE");
					isFloat = true;
				}
				else
				{
					requiredTypes.RemoveAll(item => item == "REAL");
					requiredTypes.RemoveAll(item => item == "LREAL");
					isFloat = false;
				}

                string sVarName = cell.FormattedValue.ToString();
                bool isAtomVar = true;
                List<string> structMemberList = new List<string>();
                int arrLength = 0;
                int ret = ManageWrapper.getVarInfoByName(ref sVarName, ref isAtomVar, ref structMemberList, ref arrLength);
                if (ret < 0)
                {
					structMemberList.Add(string.Empty);
                    this._dataGridView1.Rows[cell.RowIndex].Cells[cell.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                    return false;
                }

                int varLength = 0;
                int cellValue;
                // A non-numeric count reddens the count cell and moves focus there once the
                // current event is over; the map cell keeps its old color.
                if (!int.TryParse(this._dataGridView1.Rows[cell.RowIndex].Cells[cell.ColumnIndex - 1].Value.ToString(), out cellValue))
                {
                    this._dataGridView1.Rows[cell.RowIndex].Cells[cell.ColumnIndex - 1].Style.ForeColor = System.Drawing.Color.Red;
                    this._dataGridView1.BeginInvoke((System.Action)(() =>
                    {
                        this._dataGridView1.CurrentCell = this._dataGridView1.Rows[cell.RowIndex].Cells[cell.ColumnIndex - 1];
                    }));
                    return false;
                }

                if (isFloat)
                {
                    // For example, a count of 2 on an isFloat row needs an arrLength of at least
                    // 32.
                    varLength = 16 * cellValue;
                }
                else
                {
                    varLength = cellValue;
                }
                if (varLength > arrLength)
                {
                    this._dataGridView1.Rows[cell.RowIndex].Cells[cell.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                    return false;
                }

				// An atomic variable whose type is in the list is accepted without the member test
				// below.
				foreach (var type in requiredTypes)
				{
					if (isAtomVar && structMemberList.Count > 0 && type == structMemberList[0])
					{
						this._dataGridView1.Rows[cell.RowIndex].Cells[cell.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
						return true;
					}
				}
				
				// Cases that pass neither test fall through to red and false.
				if (structMemberList.Count > 1 && structMemberList[1] != string.Empty)
				{
					if (!isFloat || (isFloat && structMemberList[1] != "BIT"))
					{
					    this._dataGridView1.Rows[cell.RowIndex].Cells[cell.ColumnIndex].Value = sVarName;
					    this._dataGridView1.Rows[cell.RowIndex].Cells[cell.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
					    return true;
					}
				}
				
				this._dataGridView1.Rows[cell.RowIndex].Cells[cell.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
			}
			return false;
		}
		
		/// <summary>
		/// Keeps the toolbar in step with the selection. With no selection the row buttons are off;
		/// otherwise up is off on the first row and down on the last. With 3 rows and row index 2
		/// selected, for example, only up, insert and delete are on.
		/// </summary>
		private void DataGridView1SelectionChanged(object sender, EventArgs e)
		{
			// 检查是否选中了数据表的某行
			if(this._dataGridView1.SelectedCells.Count > 0)
			{
			    // 获取选中行的索引
				int selectedRowIndex = this._dataGridView1.SelectedCells[0].OwningRow.Index;

			    // 检查选中行的索引，禁用或启用"上移"、"下移"按钮
				int totalRows = this._dataGridView1.RowCount;

				this._btuUp.Enabled = selectedRowIndex > 0;
				this._btuDown.Enabled = selectedRowIndex < totalRows - 1;
				this._btuDelete.Enabled = true;
				this._btuInster.Enabled = true;
			}
			else
			{
				this._btuDelete.Enabled = false;
				this._btuInster.Enabled = false;
				this._btuDown.Enabled = false;
				this._btuUp.Enabled = false;
			}
		}
		
		/// <summary>
		/// Key filter for the address column. Control characters such as Backspace pass; any other
		/// character that is not valid in the current mode is swallowed, so A–F are accepted only
		/// in hex mode.
		/// </summary>
		private void TxtKeyPress(object sender, KeyPressEventArgs e)
		{
			if (char.IsControl(e.KeyChar))//是控制字符
			{
				return;
			}

			if (!this.IsHexDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Filters each typed character in the other text columns by asking IsValidText about that
		/// one character alone.
		/// </summary>
		private void ElseTxtKeyPress(object sender, KeyPressEventArgs e)
		{
			if (char.IsControl(e.KeyChar))//是控制字符
			{
				return;
			}

			if (sender is TextBox textBox)
			{
				string newText = e.KeyChar.ToString();
				if (!this.IsValidText(textBox, newText))
				{
					e.Handled = true;
				}
			}
		}
		
		//检查从表设备地址字符是否合规
		private bool IsHexDigit(char c)
		{
            // Decides whether a character is a digit in the address column's current mode. Hex
            // accepts 0–9, a–f and A–F; decimal, and any other header text, accept only 0–9.
            if (this.slaveRegisterAddrColumn.HeaderText == Languange.GetString("STR_36073", "PLCWinForm", "STR"))
            {
                bool isValid = ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'));
                return isValid;
            }
            else if (this.slaveRegisterAddrColumn.HeaderText == Languange.GetString("STR_36074", "PLCWinForm", "STR"))
            {
				return c >= '0' && c <= '9';
            }
			else
			{
                return c >= '0' && c <= '9';
            }
        }

        //校验从站设备号
        private bool CheckSlaveID(DataGridViewCellValidatingEventArgs updateCellEven)
		{
			// Checks a new slave ID in the range 0 to 255, then swaps the row's function cell to
			// match it. The new value comes from FormattedValue, while Cells[2].Value still holds
			// the old one because validation runs before the commit.
			if (this._dataGridView1.Columns[updateCellEven.ColumnIndex].Name == "slaveIDColumn")
			{
				if(!int.TryParse(updateCellEven.FormattedValue.ToString(), out int slaveId) || slaveId > 255 || slaveId < 0)
				{
					MessageBox.Show(Languange.GetString("MSG_36024", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
					// InvalidateCell forces a repaint, so the red shows at once.
					this._dataGridView1.InvalidateCell(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex]);
					return false;
				}
			}

			this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;//校验结果为正确
			
			//从机设备号设为0时，功能码只能选写操作
			if (updateCellEven.FormattedValue.ToString() == "0")
			{
				// This is the same write-only cell that LoadFormData builds for slave 0. The
				// current non-empty function text is carried over, and a text containing the
				// XML_36000 text becomes STR_36072.
				DataGridViewComboBoxCell cbCell;
				cbCell = new DataGridViewComboBoxCell();
				cbCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
				cbCell.Items.AddRange(new string[]{Languange.GetString("STR_36069", "PLCWinForm", "STR"),
					Languange.GetString("STR_36070", "PLCWinForm", "STR"),Languange.GetString("STR_36071", "PLCWinForm", "STR"),Languange.GetString("STR_36072", "PLCWinForm", "STR")});
                if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[6].Value.ToString().Contains(Languange.GetString("XML_36000", "PLCWinForm", "XML")))
				{
					cbCell.Value = Languange.GetString("STR_36072", "PLCWinForm", "STR");
				}
				else if (!string.IsNullOrEmpty(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[6].Value.ToString()))
				{
					cbCell.Value = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[6].Value;
				}
				this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[6] = cbCell;
			}
			else if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[2].Value.ToString() == "0" && updateCellEven.FormattedValue.ToString() != "0")
			{
				// Changing the ID from 0 to any other value restores the full eight-item list and
				// keeps the current function text. A change between two non-zero IDs keeps the
				// cell as it is: old "0" to new "5" takes this branch, but old "3" to new "5"
				// takes neither.
				DataGridViewComboBoxCell cbCell2;
				cbCell2 = new DataGridViewComboBoxCell();
				cbCell2.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
				cbCell2.Items.AddRange(new string[]{Languange.GetString("STR_36065", "PLCWinForm", "STR"),
					Languange.GetString("STR_36066", "PLCWinForm", "STR"),Languange.GetString("STR_36067", "PLCWinForm", "STR"),
					Languange.GetString("STR_36068", "PLCWinForm", "STR"),Languange.GetString("STR_36069", "PLCWinForm", "STR"),
					Languange.GetString("STR_36070", "PLCWinForm", "STR"),Languange.GetString("STR_36071", "PLCWinForm", "STR"),
					Languange.GetString("STR_36072", "PLCWinForm", "STR")});
				cbCell2.Value = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[6].Value;
				this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[6] = cbCell2;
			}

			return true;
		}
		
		//校验循环范围
		private bool CheckCycleLength(DataGridViewCellValidatingEventArgs updateCellEven)
		{
			// The cycle length must parse as 0 to 32767; the editor's TextChanged filter already
			// clamps typed text to that range.
			if (this._dataGridView1.Columns[updateCellEven.ColumnIndex].Name == "cycleLengthColumn")
			{
				if(!int.TryParse(updateCellEven.FormattedValue.ToString(), out int cyclelength) || cyclelength > 32767 || cyclelength < 0)
				{
					MessageBox.Show(Languange.GetString("MSG_36025", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
					this._dataGridView1.InvalidateCell(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex]);
					return false;
				}
			}

			this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
			return true;
		}
		
		//校验重发次数
		private bool CheckRetranNum(DataGridViewCellValidatingEventArgs updateCellEven)
		{
			// Retries must be 0 to 15.
			if (this._dataGridView1.Columns[updateCellEven.ColumnIndex].Name == "retranNumColumn")
			{
				if (!int.TryParse(updateCellEven.FormattedValue.ToString(), out int retranNum) || retranNum > 15 || retranNum < 0)
				{
					MessageBox.Show(Languange.GetString("MSG_36026", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                    this._dataGridView1.InvalidateCell(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex]);
					return false;
				}
			}

            this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
			return true;
		}
		
		//校验从设备地址
		private bool CheckSlaveRigisterAddr(DataGridViewCellValidatingEventArgs updateCellEven)
		{
			// The address is parsed as decimal when the header shows the decimal text and as hex
			// otherwise, and must lie in 0..0xFFFF (65535) either way. "FFFF", for example, passes
			// in hex mode but does not parse in decimal mode.
			int slaveRegisterAddr = 0;
			if (this._dataGridView1.Columns[updateCellEven.ColumnIndex].Name == "slaveRegisterAddrColumn")
			{
				if((this.slaveRegisterAddrColumn.HeaderText == Languange.GetString("STR_36074", "PLCWinForm", "STR") && 
					!int.TryParse(updateCellEven.FormattedValue.ToString(), out slaveRegisterAddr)) || 
					(this.slaveRegisterAddrColumn.HeaderText != Languange.GetString("STR_36074", "PLCWinForm", "STR") && 
						!int.TryParse(updateCellEven.FormattedValue.ToString(), System.Globalization.NumberStyles.HexNumber, null, out slaveRegisterAddr))
					|| slaveRegisterAddr > 0xffff || slaveRegisterAddr < 0)
				{
					MessageBox.Show(Languange.GetString("MSG_36027", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
					this._dataGridView1.InvalidateCell(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex]);
					return false;
				}
			}

			this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
			return true;
		}

		//校验触发条件
		private bool CheckTriggerConditon(DataGridViewCellValidatingEventArgs updateCellEven)
		{
			// Checks the trigger condition in column 5, reading the trigger mode at column 3 (-2)
			// and the completion mark at column 11 (+6). An empty condition is fine in circulation
			// mode but an error in the STR_36062 mode, and a name equal to the completion mark is
			// rejected. Otherwise the variable is looked up, offered for creation when missing, or
			// checked for BOOL type.
			if(this._dataGridView1.Columns[updateCellEven.ColumnIndex].Name == "triggerConditionColunm")
            {
				//通讯方式为边沿触发时，触发条件不能为空
                if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-2].Value.ToString() == Languange.GetString("STR_36061", "PLCWinForm", "STR") && updateCellEven.FormattedValue.ToString() == string.Empty)
                {
                    this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
                    return true;
                }
                if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-2].Value.ToString() == Languange.GetString("STR_36062", "PLCWinForm", "STR") && updateCellEven.FormattedValue.ToString() == string.Empty)
                {
					MessageBox.Show(Languange.GetString("MSG_36028", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                    return false;
                }

                if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Value.ToString() == updateCellEven.FormattedValue.ToString() && updateCellEven.FormattedValue.ToString() != string.Empty)
                {
                    return false;
                }

                // A null completion cell is replaced by an empty string so the comparison can call
                // ToString.
                if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 6].Value == null)
                {
                    this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 6].Value = string.Empty;
                }
				// The trigger and completion cells must name different variables.
				if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex+6].Value.ToString() == updateCellEven.FormattedValue.ToString() && updateCellEven.FormattedValue.ToString() != string.Empty)
				{
                    this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
					MessageBox.Show(Languange.GetString("MSG_36020", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
					return false;
				}



				string sError = string.Empty;
                ManageWrapper.CVarDataMgr_isValidVarName(updateCellEven.FormattedValue.ToString(), ref sError);

                if (updateCellEven.FormattedValue.ToString().Length != 0)
				{
                    string sVarName = updateCellEven.FormattedValue.ToString();
                    List<string> requiredTypes = new List<string> { "BOOL" };

                    bool isAtomVar = true;
                    List<string> structMemberList = new List<string>();
                    int arrLength = 0;
                    // The lookup may return sVarName rewritten, and the later writes and
                    // comparisons use that form.
                    int ret = ManageWrapper.getVarInfoByName(ref sVarName, ref isAtomVar, ref structMemberList, ref arrLength);
					// A missing variable whose name ManageWrapper also rejects is an error. Focus
					// is posted back to the cell, because changing CurrentCell inside validation
					// is a reentrant call the grid does not allow.
					if (ret < 0 && ManageWrapper.CVarDataMgr_isValidVarName(sVarName, ref sError) < 0)
					{
						MessageBox.Show(Languange.GetString("MSG_36029", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                        this._dataGridView1.BeginInvoke((System.Action)(() =>
                        {
                            this._dataGridView1.CurrentCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex];
                        }));
                        return false;
					}
                    //变量不存在时，自动创建BOOL型变量
					else if (ret < 0)
                    {
                        // A missing but valid name is offered for creation as a BOOL global; a
                        // name without the "GVL." prefix gets it, so "Start" becomes "GVL.Start".
                        // Declining or failing the dialog marks the cell red.
                        string newVarName;
                        string strDataType = "BOOL";
                        if (sVarName.StartsWith("GVL."))
                        {
                            newVarName = sVarName;
                        }
                        else
                        {
                            newVarName = "GVL." + sVarName;
                        }
                        if (ManageWrapper.showCVarAutoCreateDlg(newVarName, ref strDataType, false) < 0)
						{
                            MessageBox.Show(Languange.GetString("MSG_36029", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
							return false;
						}
                        // The new name is posted rather than written now, because the grid stores
                        // the edited text into the cell after this handler returns and would
                        // overwrite a direct write.
                        this._dataGridView1.BeginInvoke((System.Action)(() =>
                        {
                            this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Value = newVarName;
						}));

                        this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
                        return true;
					}
					else
					{
						// 检查 datatype 是否有效
						if (isAtomVar && structMemberList.Count > 0 && structMemberList[0] != "BOOL")
						{
							// An existing variable must be an atomic BOOL or a non-atomic member
							// whose second entry is "BIT".
							MessageBox.Show(Languange.GetString("MSG_36029", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
							this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
							return false;
						}
						// 检查是否为 BIT 类型的结构体成员
						if ((!isAtomVar && structMemberList.Count > 1 && structMemberList[1] != "BIT") || (!isAtomVar && structMemberList.Count <= 1))
						{
							MessageBox.Show(Languange.GetString("MSG_36029", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
							this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
							return false;
						}

                        this._dataGridView1.BeginInvoke((System.Action)(() =>
                        {
                            this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Value = sVarName;
						}));

                        // The comparison is repeated with the lookup's form of the name, catching
                        // two spellings that resolve to the same variable.
                        if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex+6].Value.ToString() == sVarName.ToString() && updateCellEven.FormattedValue.ToString() != string.Empty)
                        {
							MessageBox.Show(Languange.GetString("MSG_36020", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                            this._dataGridView1.BeginInvoke((System.Action)(() =>
                            {
                                this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Value = sVarName;
							}));
							return false;
						}

                        this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;

                        // After the trigger changes, the completion cell is re-judged once this
                        // edit is committed, so a pair that no longer clashes loses its red.
                        this._dataGridView1.BeginInvoke((System.Action)(() =>
                        {
                            ChechDataGridView(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex+6]);
						}));
                        return true;
					}
				}
                else if (updateCellEven.FormattedValue.ToString() == this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 6].Value.ToString() || updateCellEven.FormattedValue.ToString() == string.Empty)
                {
                    // Reached with an empty condition when the mode cell holds neither mode text.
                    MessageBox.Show(Languange.GetString("MSG_36030", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    MessageBox.Show(Languange.GetString("MSG_36010", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
                this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                this._dataGridView1.InvalidateCell(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex]);
                return false;
			}

			return true;
		}

		//校验映射地址
		private bool CheckMapAddr(DataGridViewCellValidatingEventArgs updateCellEven)
		{
			// Checks a new map address in column 9, reading the function at 6 (-3) and the count
			// at 8 (-1). An empty address is an error, and a missing variable with a valid name is
			// offered for creation with the allowed types. The variable must then have an allowed
			// type or be a suitable struct member, and hold at least the count (16 per item on
			// isFloat rows).
			if (updateCellEven.FormattedValue.ToString() == string.Empty)
			{
                MessageBox.Show(Languange.GetString("MSG_36031", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                return false;
			}
				
            int nRow = updateCellEven.RowIndex;
            int nCol = updateCellEven.ColumnIndex;
			string function = this._dataGridView1.Rows[nRow].Cells[nCol-3].Value.ToString();

			List<string> requiredTypes = new List<string>() { "BOOL", "BYTE", "WORD", "DWORD", "LWORD", "SINT", "USINT", "INT", "UINT", "DINT", "UDINT", "LINT", "TIME", "TIME_OF_DAY", "DATE", "DATE_AND_TIME", "LTIME", "REAL", "LREAL" };
			bool isFloat = false;
            if (function.Contains(Languange.GetString("XML_36001", "PLCWinForm", "XML")))
			{
				requiredTypes.RemoveAll(item => item == "BOOL");
				requiredTypes.RemoveAll(item => item == "BYTE");
				requiredTypes.Add("REAL");
				isFloat = true;
			}
			else
			{
				requiredTypes.RemoveAll(item => item == "REAL");
				requiredTypes.RemoveAll(item => item == "LREAL");
				isFloat = false;
			}

			if (updateCellEven.FormattedValue.ToString().Length != 0)
			{
				string sVarName = updateCellEven.FormattedValue.ToString();
				
				// 检查变量是否存在
				bool isAtomVar = true;
				List<string> structMemberList = new List<string>();
				int arrLength = 0;
				int ret = ManageWrapper.getVarInfoByName(ref sVarName, ref isAtomVar, ref structMemberList, ref arrLength);
				string sError = string.Empty;
				if (ret < 0 && ManageWrapper.CVarDataMgr_isValidVarName(sVarName, ref sError) < 0)
				{
					MessageBox.Show(Languange.GetString("MSG_36044", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                    this._dataGridView1.BeginInvoke((System.Action)(() =>
                    {
                        this._dataGridView1.CurrentCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex];
					}));
                    return false;
				}
				
				//变量不存在时，在自动创建对话框中创建
				if(ret < 0)
				{
					var newVarName = string.Empty;
                    string strTypeList = string.Empty;
                    // The type list offered to the create dialog leaves out BYTE, SINT and USINT
                    // on isFloat rows. A non-isFloat row, for example, offers
                    // "BOOL,BYTE,WORD,...,LTIME," with a trailing comma.
                    foreach (var type in requiredTypes)
                    {
						if (!isFloat || (type != "BYTE" && type != "SINT" && type != "USINT"))
						{
                            strTypeList += type + ",";
						}
                    }
                    
                    if (sVarName.StartsWith("GVL."))
                    {
                        newVarName = sVarName;
                    }
                    else
                    {
                        newVarName = "GVL." + sVarName;
                    }
                    // If creation fails, the message formats strTypeList as it stands after the
                    // dialog call.
                    if (ManageWrapper.showCVarAutoCreateDlg(newVarName, ref strTypeList, true) < 0)
					{
                        structMemberList.Add(string.Empty);
						MessageBox.Show(string.Format(Languange.GetString("MSG_36033", "PLCWinForm", "MSG"), strTypeList), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
						return false;
					}

					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
                    this._dataGridView1.BeginInvoke((System.Action)(() =>
                    {
                        this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Value = newVarName;
					}));

					// The created variable is looked up again under its new name, so the type and
					// length checks below see it.
					ret = ManageWrapper.getVarInfoByName(ref newVarName, ref isAtomVar, ref structMemberList, ref arrLength);
					if (ret < 0)
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
						return false;
					}
				}

				// 使用类型是否符合要求
				bool isAllowed = false;
				foreach (string type in requiredTypes)
				{
					if (isAtomVar && structMemberList.Count > 0 && type == structMemberList[0])
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
						isAllowed = true;
						break;
					}
				}
				
				if (structMemberList.Count > 1 && structMemberList[1] != string.Empty)
				{
					if(isFloat == false || (isFloat == true && structMemberList[1] != "BIT"))
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
						isAllowed = true;
						
                        this._dataGridView1.BeginInvoke((System.Action)(() =>
                        {
                            this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Value = sVarName;
                        }));
                    }
				}
				
				if (!isAllowed)
				{
					string strTypeList = string.Empty;
					foreach (var type in requiredTypes)
					{
						strTypeList += type + ",";
					}
					MessageBox.Show(string.Format(Languange.GetString("MSG_36033", "PLCWinForm", "MSG"), strTypeList), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
					return false;
				}

				int nValue = 0;
				int cellValue;
				// Cell 8 must hold a number; otherwise the count cell is reddened and focus is
				// posted to it.
				if (!int.TryParse(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex - 1].Value.ToString(), out cellValue))
				{
					MessageBox.Show(Languange.GetString("MSG_36018", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex - 1].Style.ForeColor = System.Drawing.Color.Red;
                    this._dataGridView1.BeginInvoke((System.Action)(() =>
                    {
                        this._dataGridView1.CurrentCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex - 1];
					}));
					return false;
				}
				
				if (isFloat)
				{
                    nValue = 16 * cellValue;
				}
				else
				{
                    nValue = cellValue;
				}
				// For example, a count of 10 needs an arrLength of at least 10 on a plain row and
				// 160 on an isFloat row.
				if (nValue > arrLength)
				{
					MessageBox.Show(Languange.GetString("MSG_36019", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
					return false;
				}

				this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
				return false;
			}

			MessageBox.Show(Languange.GetString("MSG_36010", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
			this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
            this._dataGridView1.InvalidateCell(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex]);
			return false;
		}
		
		//校验完成标记
		private bool CheckCompletionMark(DataGridViewCellValidatingEventArgs updateCellEven)
		{
			//允许为空
			string sVarName = updateCellEven.FormattedValue.ToString();
			// Checks a new completion mark in column 11, mirroring CheckTriggerConditon with the
			// trigger condition at column 5 (-6). Empty is allowed here in every mode, the two
			// columns must differ, and a missing but valid name can be created as a BOOL in GVL.
			if (sVarName == string.Empty)
			{
                this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
                return true;
			}
            if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-6].Value == null)
            {
                this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex - 6].Value = string.Empty;
            }
			if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-6].Value.ToString() == updateCellEven.FormattedValue.ToString() && updateCellEven.FormattedValue.ToString() != string.Empty)
			{
				MessageBox.Show(Languange.GetString("MSG_36020", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                return false;
			}



			string error = string.Empty;
            ManageWrapper.CVarDataMgr_isValidVarName(updateCellEven.FormattedValue.ToString(), ref error);

            if (updateCellEven.FormattedValue.ToString().Length != 0)
			{
                List<string> requiredTypes = new List<string> { "BOOL" };

                bool isAtomVar = true;
                List<string> structMemberList = new List<string>();
                int arrLength = 0;
                int ret = ManageWrapper.getVarInfoByName(ref sVarName, ref isAtomVar, ref structMemberList, ref arrLength);
				if (ret < 0 && ManageWrapper.CVarDataMgr_isValidVarName(sVarName, ref error) < 0)
				{
					MessageBox.Show(Languange.GetString("MSG_36035", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                    this._dataGridView1.BeginInvoke((System.Action)(() =>
                    {
                        this._dataGridView1.CurrentCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex];
                    }));
                    return false;
				}
                //变量不存在时，自动创建BOOL型变量
                else if (ret < 0)
                {
                    // The same creation path as the trigger condition: the "GVL." prefix is added
                    // when missing, and the dialog is given the single type BOOL.
                    string newVarName;
                    string strTypeList = "BOOL";
                    if (sVarName.StartsWith("GVL."))
                    {
                        newVarName = sVarName;
                    }
                    else
                    {
                        newVarName = "GVL." + sVarName;
                    }
                    if (ManageWrapper.showCVarAutoCreateDlg(newVarName, ref strTypeList, false) < 0)
                    {
                        MessageBox.Show(Languange.GetString("MSG_36035", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                        return false;
                    }
                    this._dataGridView1.BeginInvoke((System.Action)(() =>
                    {
                        this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Value = newVarName;
                    }));
               
                    this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;

                    return true;
                }
                else
				{

					// 检查 datatype 是否有效
					if (isAtomVar && structMemberList.Count > 0 && structMemberList[0] != "BOOL" )
					{
						MessageBox.Show(Languange.GetString("MSG_36035", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                        return false;
					}
					
					// 检查是否为 BIT 类型的结构体成员
					if ((!isAtomVar && structMemberList.Count > 1 && structMemberList[1] != "BIT") || (!isAtomVar && structMemberList.Count <= 1))
					{
						MessageBox.Show(Languange.GetString("MSG_36035", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
						return false;
					}

                    this._dataGridView1.BeginInvoke((System.Action)(() =>
                    {
                        this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Value = sVarName;
                    }));

                    // The comparison with the trigger condition is repeated using the lookup's
                    // form of the name.
                    if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-6].Value.ToString() == sVarName.ToString() && updateCellEven.FormattedValue.ToString() != string.Empty)
                    {
                        MessageBox.Show(Languange.GetString("MSG_36020", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                        this._dataGridView1.BeginInvoke((System.Action)(() =>
                        {
                            this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Value = sVarName;
						}));
						return false;
					}
					else
					{
                        this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;

                        // After the completion mark changes, the trigger cell is re-judged once
                        // this edit is committed.
                        this._dataGridView1.BeginInvoke((System.Action)(() =>
                        {
                            ChechDataGridView(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-6]);
						}));
						return true;
					}
				}
			}
            else
            {
                MessageBox.Show(Languange.GetString("MSG_36010", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		    this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
		    this._dataGridView1.InvalidateCell(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex]);
		    return false;
		}

		//校验功能码
		private bool CheckFunCode(DataGridViewCellValidatingEventArgs updateCellEven)
		{
			// Runs when the function changes and re-judges the rest of the row against it: the map
			// variable at +3 for type and length, and the count at +2 for number and per-function
			// range. The first failure's message is kept and range messages are appended, so one
			// combined message with the allowed type list is shown; focus then moves to the last
			// failing cell.
			int nValue = 0;
			DataGridViewCell selectCell = null;
			string tipMsg = string.Empty;

			if (this._dataGridView1.Columns[updateCellEven.ColumnIndex].Name == "funCodeColumn")
			{
				string function = updateCellEven.FormattedValue.ToString();
				List<string> requiredTypes = new List<string>() { "BOOL", "BYTE", "WORD", "DWORD", "LWORD", "SINT", "USINT", "INT", "UINT", "DINT", "UDINT", "LINT", "TIME", "TIME_OF_DAY", "DATE", "DATE_AND_TIME", "LTIME", "REAL", "LREAL" };
				bool isFloat = false;
                if (function.Contains(Languange.GetString("XML_36001", "PLCWinForm", "XML")))
				{
					requiredTypes.Add("REAL");
					requiredTypes.RemoveAll(item => item == "BOOL");
					requiredTypes.RemoveAll(item => item == "BYTE");
					isFloat = true;
				}
				else
				{
					requiredTypes.RemoveAll(item => item == "REAL");
					requiredTypes.RemoveAll(item => item == "LREAL");
					isFloat = false;
				}
				
				// 检查变量类型
				var memoryData = string.Empty;
				if(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 3].Value != null)
				{
				    memoryData = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 3].Value.ToString();
				}
				
				bool isAtomVar = true;
				List<string> structMemberList = new List<string>();
				int arrLength = 0;
                // A failed lookup only marks the map cell; the type and length tests below still
                // run on whatever the lookup left behind.
                int ret = ManageWrapper.getVarInfoByName(ref memoryData, ref isAtomVar, ref structMemberList, ref arrLength);
				if (ret < 0)
				{
					// Only the first problem sets tipMsg, and later problems keep it.
					if (tipMsg == string.Empty)
					{
						tipMsg = Languange.GetString("MSG_36047", "PLCWinForm", "MSG");
					}
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 3].Style.ForeColor = System.Drawing.Color.Red;
					selectCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 3];
				}

				bool isAllowed = false;
				foreach (var type in requiredTypes)
				{
					if (isAtomVar && structMemberList.Count > 0 && type == structMemberList[0])
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 3].Style.ForeColor = System.Drawing.Color.Black;
						isAllowed = true;
					}
				}
				
				if (!isAllowed && structMemberList.Count > 1 && structMemberList[1] != string.Empty)
				{
					if(isFloat == false || (isFloat == true && structMemberList[1] != "BIT"))
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 3].Style.ForeColor = System.Drawing.Color.Black;
						isAllowed = true;
					}
				}

				if (!isAllowed)
				{
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 3].Style.ForeColor = System.Drawing.Color.Red;
					if (tipMsg == string.Empty)
					{
						tipMsg = Languange.GetString("MSG_36047", "PLCWinForm", "MSG");
					}
					selectCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 3];
				}

				// 检查地址
				int varLength = 0;
				int cellValue;
				if (!int.TryParse(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Value.ToString(), out cellValue))
				{
					if (tipMsg == string.Empty)
					{
						tipMsg = Languange.GetString("MSG_36018", "PLCWinForm", "MSG");
					}
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Style.ForeColor = System.Drawing.Color.Red;
					selectCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2];
				}

				if (isFloat)
				{
					varLength = 16 * cellValue;
				}
				else
				{
					varLength = cellValue;
				}
				if (varLength > arrLength)
				{
					if (tipMsg == string.Empty)
					{
						tipMsg = Languange.GetString("MSG_36019", "PLCWinForm", "MSG");
					}
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 3].Style.ForeColor = System.Drawing.Color.Red;
					selectCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 3];
				}
				
				// The count cell is set black here and then re-judged by the range checks below,
				// which also fail on text that is not a number.
				this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Style.ForeColor = System.Drawing.Color.Black;

				// 检查数量范围
				if (updateCellEven.FormattedValue.ToString() == Languange.GetString("STR_36065", "PLCWinForm", "STR") || updateCellEven.FormattedValue.ToString() == Languange.GetString("STR_36066", "PLCWinForm", "STR"))
				{
					// Ranges for the new function: 1–2000 for READ_COIL and READ_DISCRETE_INPUTS,
					// 1–1968 for WRITE_MULTIPLE_COILS, 1–125 for the two register reads, 1–123 for
					// WRITE_MULTIPLE_REGISTERS, and exactly 1 for the single writes. Switching a
					// row with count 4 to WRIET_SINGLE_COIL, for example, marks the count red.
					if (!int.TryParse(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Value.ToString(), out nValue) || nValue > 2000 || nValue < 1)
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Style.ForeColor = System.Drawing.Color.Red;
						tipMsg += Languange.GetString("MSG_36038", "PLCWinForm", "MSG");
						selectCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2];
					}
				}
				else if (updateCellEven.FormattedValue.ToString() == Languange.GetString("STR_36071", "PLCWinForm", "STR"))
				{
					if (!int.TryParse(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Value.ToString(), out nValue) || nValue > 1968 || nValue < 1)
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Style.ForeColor = System.Drawing.Color.Red;
						tipMsg += Languange.GetString("MSG_36039", "PLCWinForm", "MSG");
						selectCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2];
					}
				}
				else if (updateCellEven.FormattedValue.ToString() == Languange.GetString("STR_36067", "PLCWinForm", "STR") || updateCellEven.FormattedValue.ToString() == Languange.GetString("STR_36068", "PLCWinForm", "STR"))
				{
					if (!int.TryParse(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Value.ToString(), out nValue) || nValue > 125 || nValue < 1)
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Style.ForeColor = System.Drawing.Color.Red;
						tipMsg += Languange.GetString("MSG_36040", "PLCWinForm", "MSG");
						selectCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2];
					}
				}
				else if (updateCellEven.FormattedValue.ToString() == Languange.GetString("STR_36072", "PLCWinForm", "STR"))
				{
					if (!int.TryParse(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Value.ToString(), out nValue) || nValue > 123 || nValue < 1)
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Style.ForeColor = System.Drawing.Color.Red;
						tipMsg += Languange.GetString("MSG_36041", "PLCWinForm", "MSG");
						selectCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2];
					}
				}
				else if (updateCellEven.FormattedValue.ToString() == Languange.GetString("STR_36069", "PLCWinForm", "STR") || updateCellEven.FormattedValue.ToString() == Languange.GetString("STR_36070", "PLCWinForm", "STR"))
				{
					if (!int.TryParse(this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Value.ToString(), out nValue) || nValue != 1)
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Style.ForeColor = System.Drawing.Color.Red;
						tipMsg += Languange.GetString("MSG_36042", "PLCWinForm", "MSG");
						selectCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2];
					}
				}
				else
				{
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Style.ForeColor = System.Drawing.Color.Black;
				}

				if (selectCell != null)
				{
					// The combined message ends with MSG_36043 and the allowed types, each
					// followed by a comma, then "。". On a non-isFloat row these are the 17 types
					// from BOOL to LTIME.
					if (tipMsg != string.Empty)
					{
						tipMsg += Languange.GetString("MSG_36043", "PLCWinForm", "MSG");
						foreach (var type in requiredTypes)
						{
							tipMsg += type + ",";
						}
						tipMsg += "。";

						MessageBox.Show(tipMsg ?? "", "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}

                    // Focus is posted to the failing cell, because the grid does not allow
                    // CurrentCell to change inside validation.
                    this._dataGridView1.BeginInvoke((System.Action)(() =>
                    {
                        this._dataGridView1.CurrentCell = selectCell;
                    }));
                    return false;
				}

                this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
                this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 2].Style.ForeColor = System.Drawing.Color.Black;
				this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex + 3].Style.ForeColor = System.Drawing.Color.Black;
				return true;
			}
			
			return false;
		}

		//校验数量
		private bool CheckOperNum(DataGridViewCellValidatingEventArgs updateCellEven)
		{
			// Checks a new count in column 8, with the function at 6 (-2) and the map variable at
			// 9 (+1). The map variable must exist and be long enough for the new count, and the
			// count must then lie in the function's range, the same table CheckFunCode uses.
			int nValue = 0;
            int nRow = updateCellEven.RowIndex;
            int nCol = updateCellEven.ColumnIndex;
			string function = this._dataGridView1.Rows[nRow].Cells[nCol-2].Value.ToString();

			List<string> requiredTypes = new List<string>() { "BOOL", "BYTE", "WORD", "DWORD", "LWORD", "SINT", "USINT", "INT", "UINT", "DINT", "UDINT", "LINT", "TIME", "TIME_OF_DAY", "DATE", "DATE_AND_TIME", "LTIME", "REAL", "LREAL" };
			bool isFloat = false;
            if (function.Contains(Languange.GetString("XML_36001", "PLCWinForm", "XML")))
			{
				requiredTypes.RemoveAll(item => item == "BOOL");
				requiredTypes.RemoveAll(item => item == "BYTE");
				requiredTypes.Add("REAL");
				isFloat = true;
			}
			else
			{
				requiredTypes.RemoveAll(item => item == "REAL");
				requiredTypes.RemoveAll(item => item == "LREAL");
				isFloat = false;
			}

			//检查地址
			if (updateCellEven.FormattedValue.ToString().Length != 0)
			{
				// The map name is read from cell 9's stored value, not from an edit in progress.
				string sVarName = this._dataGridView1.Rows[nRow].Cells[nCol+1].Value.ToString();
				
				// 检查变量是否存在
				bool isAtomVar = true;
				List<string> structMemberList = new List<string>();
				int arrLength = 0;
				int ret = ManageWrapper.getVarInfoByName(ref sVarName, ref isAtomVar, ref structMemberList, ref arrLength);
				string sError = string.Empty;
				if (ret < 0 && ManageWrapper.CVarDataMgr_isValidVarName(sVarName, ref sError) < 0)
				{
					MessageBox.Show(Languange.GetString("MSG_36044", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex+1].Style.ForeColor = System.Drawing.Color.Red;
                    this._dataGridView1.BeginInvoke((System.Action)(() =>
                    {
                        this._dataGridView1.CurrentCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex+1];
					}));
                    return false;
				}
				
				int cellValue;
				if (!int.TryParse(updateCellEven.FormattedValue.ToString(), out cellValue))
				{
					MessageBox.Show(Languange.GetString("MSG_36018", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex+1].Style.ForeColor = System.Drawing.Color.Red;
                    this._dataGridView1.BeginInvoke((System.Action)(() =>
                    {
                        this._dataGridView1.CurrentCell = this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex+1];
					}));
					return false;
				}
				
				int varLength = 0;
				if (isFloat)
				{
					varLength = 16 * cellValue;
				}
				else
				{
					varLength = cellValue;
				}
                // For example, raising the count from 1 to 5 on an isFloat row needs an arrLength
                // of at least 80.
                if (varLength > arrLength)
                {
                    MessageBox.Show(Languange.GetString("MSG_36045", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
                    return false;
                }
			}


			//检查数量范围
			if (this._dataGridView1.Columns[updateCellEven.ColumnIndex].Name == "operNumColumn")
			{
				if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-2].Value.ToString() == Languange.GetString("STR_36065", "PLCWinForm", "STR") || this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-2].Value.ToString() == Languange.GetString("STR_36066", "PLCWinForm", "STR"))
				{
					if (!int.TryParse(updateCellEven.FormattedValue.ToString(), out nValue) || nValue > 2000 || nValue < 1)
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
						MessageBox.Show(Languange.GetString("MSG_36038", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
				else if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-2].Value.ToString() == Languange.GetString("STR_36071", "PLCWinForm", "STR"))
				{
					if (!int.TryParse(updateCellEven.FormattedValue.ToString(), out nValue) || nValue > 1968 || nValue < 1)
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
						MessageBox.Show(Languange.GetString("MSG_36039", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
				else if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-2].Value.ToString() == Languange.GetString("STR_36067", "PLCWinForm", "STR") || this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-2].Value.ToString() == Languange.GetString("STR_36068", "PLCWinForm", "STR"))
				{
					if (!int.TryParse(updateCellEven.FormattedValue.ToString(), out nValue) || nValue > 125 || nValue < 1)
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
						MessageBox.Show(Languange.GetString("MSG_36040", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
				else if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-2].Value.ToString() == Languange.GetString("STR_36072", "PLCWinForm", "STR"))
				{
					if (!int.TryParse(updateCellEven.FormattedValue.ToString(), out nValue) || nValue > 123 || nValue < 1)
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
						MessageBox.Show(Languange.GetString("MSG_36041", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
				else if (this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-2].Value.ToString() == Languange.GetString("STR_36069", "PLCWinForm", "STR") || this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-2].Value.ToString() == Languange.GetString("STR_36070", "PLCWinForm", "STR"))
				{
					if (!int.TryParse(updateCellEven.FormattedValue.ToString(), out nValue) || nValue != 1)
					{
						this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Red;
						MessageBox.Show(Languange.GetString("MSG_36042", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
				else
				{
					// An unmatched function accepts any count.
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
					this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-2].Style.ForeColor = System.Drawing.Color.Black;
					return true;
				}
				
				this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex].Style.ForeColor = System.Drawing.Color.Black;
				this._dataGridView1.Rows[updateCellEven.RowIndex].Cells[updateCellEven.ColumnIndex-2].Style.ForeColor = System.Drawing.Color.Black;
			}
			
			return true;
		}
		
		//窗体关闭确认
		private void EthernetCfgForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Ending an edit first makes CellValidating run on it, so a last change still sets
			// _dataChange before the check below.
			if(this._dataGridView1.IsCurrentCellInEditMode)
			{
				this._dataGridView1.CurrentCell = null;
			}
			
			// Closes through OK or Cancel skip this block. Any other close asks before discarding
			// changes and cancels the close if the user declines.
			if(!this._isBtuClick)
			{
				if(this._dataChange)
				{

					if(MessageBox.Show(Languange.GetString("MSG_36006", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
					{
						this.DialogResult = DialogResult.Cancel;
					}
					else
					{
						e.Cancel = true;
                        this._isBtuClick = false;
                    }
                }
                else
                {
                    this.DialogResult = DialogResult.Cancel;
                }
            }
		}
		
		/// <summary>
		/// A press on a column header (row index -1) clears the current cell and switches to
		/// ColumnHeaderSelect; a press inside the rows switches back to RowHeaderSelect.
		/// </summary>
		void DataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			// 禁用行标题的选择功能
			if (e.RowIndex < 0)
			{
				this._dataGridView1.CurrentCell = null;
				this._dataGridView1.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
			}
			else
			{
				this._dataGridView1.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
			}
		}
		
		void DataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// 检查点击的单元格的索引
			if (e.ColumnIndex < this._dataGridView1.FirstDisplayedScrollingColumnIndex || e.ColumnIndex >= this._dataGridView1.FirstDisplayedScrollingColumnIndex + this._dataGridView1.DisplayedColumnCount(true))
			{
				this._dataGridView1.ClearSelection();
			}
		}

        /// <summary>
        /// A text cell drawn with its text in the left three quarters and a "…" button in the right
        /// quarter. It raises TableButtonClicked when that quarter is clicked and leaves all other
        /// editing to the text cell base.
        /// </summary>
        public class ButtonTextBoxCell : DataGridViewTextBoxCell
        {
            /// <summary>
            /// Raised with the cell as sender; Cell_ButtonClicked compares the sender with the
            /// selected cell.
            /// </summary>
            public event EventHandler TableButtonClicked;
            /// <summary>
            /// Empty until the first paint; a click before that hits a zero-size rectangle and
            /// raises nothing.
            /// </summary>
            private Rectangle _cellBounds;

            protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
                                          DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
                                          DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
                                          DataGridViewPaintParts paintParts)
            {
                // 绘制单元格
                graphics.FillRectangle(Brushes.White, cellBounds);
                // The bounds from the last paint are kept because OnMouseClick needs them to find
                // the button. For a 130-pixel cell, text gets 97 pixels and the button outline
                // starts at +97 and is 27 wide (130/4 - 5).
                this._cellBounds = cellBounds;
                // Base painting is limited to the left three quarters, so the text stays clear of
                // the button.
                base.Paint(graphics, clipBounds, new Rectangle(cellBounds.X, cellBounds.Y, cellBounds.Width * 3 / 4, cellBounds.Height), rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

                // 绘制按钮
                int buttonX = cellBounds.X + cellBounds.Width * 3 / 4;
                Rectangle buttonRect = new Rectangle(buttonX, cellBounds.Y, cellBounds.Width / 4 - 5, cellBounds.Height - 4);
                graphics.DrawRectangle(Pens.Gray, buttonRect);

                // 绘制 "..." 符号，并设置居中样式
                string buttonText = "…";
                // The dots are centered in a rectangle 2 pixels wider than the outline.
                Rectangle dotsRect = new Rectangle(buttonX + 1, cellBounds.Y + 1, cellBounds.Width / 4 - 3, cellBounds.Height - 2);
                TextRenderer.DrawText(graphics, buttonText, cellStyle.Font, dotsRect, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }

            protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
            {
                // The click comes after the grid's CellClick, where the form subscribes, and is
                // raised whether or not the grid began editing the cell on this click. While the
                // cell is edited, clicks on its text go to the text box.
                base.OnMouseClick(e);

                // 检查是否点击了按钮区域
                Point clickPoint = e.Location;
                // The hit area is the full right quarter, slightly wider than the drawn outline,
                // in the cell's own coordinates as the click gives them.
                Rectangle buttonRect = new Rectangle(this._cellBounds.Width * 3 / 4, 0, this._cellBounds.Width / 4, this._cellBounds.Height);

                if (buttonRect.Contains(clickPoint))
                {
                    // An edit the grid began with this click ends first, so its text box does not
                    // write the old text over the name picked through the button.
                    this.DataGridView.EndEdit();
                    TableButtonClicked?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Its template is ButtonTextBoxCell, so every row added under this column gets a button
        /// cell, and DataGridView1Click recognizes the three variable columns by this type.
        /// </summary>
        public class ButtonTextBoxColumn : DataGridViewColumn
        {
            public ButtonTextBoxColumn() : base(new ButtonTextBoxCell()) { }
        }

        #region 自定义的列类型
        private ButtonTextBoxColumn triggerConditonColumn;
        private ButtonTextBoxColumn completionMarkColumn;
        private ButtonTextBoxColumn mapAddrColumn;
        /// <summary>
        /// Inserts the three variable columns into the designer's nine. The inserts run in
        /// ascending index order, so each index already counts the earlier inserts: 5 for the
        /// trigger condition, then 9 for the map address (before retries), then 11 for the
        /// completion mark (last).
        /// </summary>
        private void InitializeCustomColumns()
        {
            // 创建自定义列
            this.triggerConditonColumn = new ButtonTextBoxColumn();
            this.completionMarkColumn = new ButtonTextBoxColumn();
            this.mapAddrColumn = new ButtonTextBoxColumn();

            this._dataGridView1.Columns.Insert(5, this.triggerConditonColumn);
            this._dataGridView1.Columns.Insert(9, this.mapAddrColumn);
            this._dataGridView1.Columns.Insert(11, this.completionMarkColumn);

            this.triggerConditonColumn.HeaderText = Languange.GetString("STR_36083", "PLCWinForm", "STR");
            // CellValidating's dispatch and ChechDataGridView use these names as keys,
            // misspellings included.
            this.triggerConditonColumn.Name = "triggerConditionColunm";
            this.triggerConditonColumn.Width = 130;
			
			this.mapAddrColumn.HeaderText = Languange.GetString("STR_36084", "PLCWinForm", "STR");
			this.mapAddrColumn.Name = "mapAddrColunm";
			this.mapAddrColumn.Width = 130;
			
			this.completionMarkColumn.HeaderText = Languange.GetString("STR_36085", "PLCWinForm", "STR");
			this.completionMarkColumn.Name = "completionMarkColumn";
			this.completionMarkColumn.Width = 130;
        }

        #endregion

		/// <summary>
		/// Disposes the designer container, and with it the context menu, before the base form
		/// disposes its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the toolbar, the grid with its first nine columns, the buttons and the
		/// hex/decimal menu, and wires the click handlers. AllowUserToAddRows is off, so the grid
		/// has no empty new row and every row comes from code. The import and export buttons are
		/// created hidden and have no click handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this._toolStrip1 = new System.Windows.Forms.ToolStrip();
			this._btuNew = new System.Windows.Forms.ToolStripButton();
			this._btuInster = new System.Windows.Forms.ToolStripButton();
			this._btuUp = new System.Windows.Forms.ToolStripButton();
			this._btuDown = new System.Windows.Forms.ToolStripButton();
			this._btuDelete = new System.Windows.Forms.ToolStripButton();
			this._toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._btuClear = new System.Windows.Forms.ToolStripButton();
			this._dataGridView1 = new System.Windows.Forms.DataGridView();
			this.sortNumColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.slaveIDColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tiggerModeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.cycleLengthColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.funCodeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.slaveRegisterAddrColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.operNumColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.retranNumColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._buttonExpotr = new System.Windows.Forms.Button();
			this._buttonImport = new System.Windows.Forms.Button();
			this._buttonCancel = new System.Windows.Forms.Button();
			this._buttonOk = new System.Windows.Forms.Button();
			this._contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this._ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this._toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._dataGridView1)).BeginInit();
			this._contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _toolStrip1
			// 
			this._toolStrip1.BackColor = System.Drawing.Color.FromArgb(231, 234, 242);
			this._toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._btuNew,
			this._btuInster,
			this._btuUp,
			this._btuDown,
			this._btuDelete,
			this._toolStripSeparator1,
			this._btuClear});
			this._toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this._toolStrip1.Location = new System.Drawing.Point(0, 0);
			this._toolStrip1.Name = "_toolStrip1";
			this._toolStrip1.Size = new System.Drawing.Size(1167, 24);
			this._toolStrip1.TabIndex = 8;
			this._toolStrip1.Text = "toolStrip1";
			// 
			// _btuNew
			// 
			this._btuNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._btuNew.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._btuNew.Name = "_btuNew";
			this._btuNew.Size = new System.Drawing.Size(36, 21);
			this._btuNew.Text = Languange.GetString("STR_36051", "PLCWinForm", "STR");
			this._btuNew.Click += new System.EventHandler(this.ToolStripButton1Click);
			// 
			// _btuInster
			// 
			this._btuInster.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._btuInster.Enabled = false;
			this._btuInster.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._btuInster.Name = "_btuInster";
			this._btuInster.Size = new System.Drawing.Size(36, 21);
			this._btuInster.Text = Languange.GetString("STR_36052", "PLCWinForm", "STR");
			this._btuInster.Click += new System.EventHandler(this.BtuInsterClick);
			// 
			// _btuUp
			// 
			this._btuUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._btuUp.Enabled = false;
			this._btuUp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._btuUp.Name = "_btuUp";
			this._btuUp.Size = new System.Drawing.Size(36, 21);
			this._btuUp.Text = Languange.GetString("STR_36053", "PLCWinForm", "STR");
			this._btuUp.Click += new System.EventHandler(this.BtuUpClick);
			// 
			// _btuDown
			// 
			this._btuDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._btuDown.Enabled = false;
			this._btuDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._btuDown.Name = "_btuDown";
			this._btuDown.Size = new System.Drawing.Size(36, 21);
			this._btuDown.Text = Languange.GetString("STR_36054", "PLCWinForm", "STR");
			this._btuDown.Click += new System.EventHandler(this.BtuDownClick);
			// 
			// _btuDelete
			// 
			this._btuDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._btuDelete.Enabled = false;
			this._btuDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._btuDelete.Name = "_btuDelete";
			this._btuDelete.Size = new System.Drawing.Size(36, 21);
			this._btuDelete.Text = Languange.GetString("STR_36055", "PLCWinForm", "STR");
			this._btuDelete.Click += new System.EventHandler(this.BtuDeleteClick);
			// 
			// _toolStripSeparator1
			// 
			this._toolStripSeparator1.Name = "_toolStripSeparator1";
			this._toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
			// 
			// _btuClear
			// 
			this._btuClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._btuClear.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._btuClear.Name = "_btuClear";
			this._btuClear.Size = new System.Drawing.Size(36, 21);
			this._btuClear.Text = Languange.GetString("STR_36056", "PLCWinForm", "STR");
			this._btuClear.Click += new System.EventHandler(this.BtuClearClick);
			// 
			// _dataGridView1
			// 
			this._dataGridView1.AllowUserToAddRows = false;
			this._dataGridView1.AllowUserToResizeRows = false;
			this._dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.sortNumColumn,
			this.nameColumn,
			this.slaveIDColumn,
			this.tiggerModeColumn,
			this.cycleLengthColumn,
			this.funCodeColumn,
			this.slaveRegisterAddrColumn,
			this.operNumColumn,
			this.retranNumColumn});
			this._dataGridView1.GridColor = System.Drawing.SystemColors.ButtonFace;
			this._dataGridView1.Location = new System.Drawing.Point(0, 27);
			this._dataGridView1.Name = "_dataGridView1";
			this._dataGridView1.RowTemplate.Height = 23;
			this._dataGridView1.Size = new System.Drawing.Size(1166, 400);
			this._dataGridView1.TabIndex = 9;
			this._dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView1Click);
			this._dataGridView1.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridView1_CellMouseDown);
			this._dataGridView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DataGridView1MouseClick);
			// 
			// sortNumColumn
			// 
			this.sortNumColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("楷体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.sortNumColumn.DefaultCellStyle = dataGridViewCellStyle1;
			this.sortNumColumn.HeaderText = Languange.GetString("STR_36057", "PLCWinForm", "STR");
			this.sortNumColumn.Name = "sortNumColumn";
			this.sortNumColumn.ReadOnly = true;
			this.sortNumColumn.Width = 60;
			// 
			// nameColumn
			// 
			this.nameColumn.HeaderText = Languange.GetString("STR_36058", "PLCWinForm", "STR");
			this.nameColumn.Name = "nameColumn";
			this.nameColumn.Width = 80;
			// 
			// slaveIDColumn
			// 
			this.slaveIDColumn.HeaderText = Languange.GetString("STR_36059", "PLCWinForm", "STR");
			this.slaveIDColumn.Name = "slaveIDColumn";
			this.slaveIDColumn.Width = 60;
			// 
			// tiggerModeColumn
			// 
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.tiggerModeColumn.DefaultCellStyle = dataGridViewCellStyle2;
			this.tiggerModeColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
			this.tiggerModeColumn.HeaderText = Languange.GetString("STR_36060", "PLCWinForm", "STR");
			this.tiggerModeColumn.Items.AddRange(new object[] {
			Languange.GetString("STR_36061", "PLCWinForm", "STR"),
			Languange.GetString("STR_36062", "PLCWinForm", "STR")});
			this.tiggerModeColumn.Name = "tiggerModeColumn";
			this.tiggerModeColumn.Width = 60;
			// 
			// cycleLengthColumn
			// 
			this.cycleLengthColumn.HeaderText = Languange.GetString("STR_36063", "PLCWinForm", "STR");
			this.cycleLengthColumn.Name = "cycleLengthColumn";
			// 
			// funCodeColumn
			// 
			this.funCodeColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
			this.funCodeColumn.HeaderText = Languange.GetString("STR_36064", "PLCWinForm", "STR");
			this.funCodeColumn.Items.AddRange(new object[] {
			Languange.GetString("STR_36065", "PLCWinForm", "STR"),
			Languange.GetString("STR_36066", "PLCWinForm", "STR"),
			Languange.GetString("STR_36067", "PLCWinForm", "STR"),
			Languange.GetString("STR_36068", "PLCWinForm", "STR"),
			Languange.GetString("STR_36069", "PLCWinForm", "STR"),
			Languange.GetString("STR_36070", "PLCWinForm", "STR"),
			Languange.GetString("STR_36071", "PLCWinForm", "STR"),
			Languange.GetString("STR_36072", "PLCWinForm", "STR")});
			this.funCodeColumn.Name = "funCodeColumn";
			this.funCodeColumn.Width = 110;
			// 
			// slaveRegisterAddrColumn
			// 
			dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.slaveRegisterAddrColumn.DefaultCellStyle = dataGridViewCellStyle3;
			this.slaveRegisterAddrColumn.HeaderText = Languange.GetString("STR_36073", "PLCWinForm", "STR");
			this.slaveRegisterAddrColumn.Name = "slaveRegisterAddrColumn";
			this.slaveRegisterAddrColumn.ToolTipText = Languange.GetString("STR_36075", "PLCWinForm", "STR");
			this.slaveRegisterAddrColumn.Width = 140;
			// 
			// operNumColumn
			// 
			this.operNumColumn.HeaderText = Languange.GetString("STR_36076", "PLCWinForm", "STR");
			this.operNumColumn.Name = "operNumColumn";
			this.operNumColumn.Width = 60;
			// 
			// retranNumColumn
			// 
			this.retranNumColumn.HeaderText = Languange.GetString("STR_36077", "PLCWinForm", "STR");
			this.retranNumColumn.Name = "retranNumColumn";
			this.retranNumColumn.Width = 60;
			// 
			// _buttonExpotr
			// 
			this._buttonExpotr.Location = new System.Drawing.Point(126, 445);
			this._buttonExpotr.Name = "_buttonExpotr";
			this._buttonExpotr.Size = new System.Drawing.Size(78, 33);
			this._buttonExpotr.TabIndex = 13;
			this._buttonExpotr.Text = Languange.GetString("STR_36081", "PLCWinForm", "STR");
			this._buttonExpotr.UseVisualStyleBackColor = true;
			this._buttonExpotr.Visible = false;
			// 
			// _buttonImport
			// 
			this._buttonImport.Location = new System.Drawing.Point(29, 445);
			this._buttonImport.Name = "_buttonImport";
			this._buttonImport.Size = new System.Drawing.Size(77, 33);
			this._buttonImport.TabIndex = 12;
			this._buttonImport.Text = Languange.GetString("STR_36080", "PLCWinForm", "STR");
			this._buttonImport.UseVisualStyleBackColor = true;
			this._buttonImport.Visible = false;
			// 
			// _buttonCancel
			// 
			this._buttonCancel.BackColor = System.Drawing.Color.FromArgb(214, 219, 233);
			this._buttonCancel.Location = new System.Drawing.Point(1053, 445);
			this._buttonCancel.Name = "_buttonCancel";
			this._buttonCancel.Size = new System.Drawing.Size(80, 33);
			this._buttonCancel.TabIndex = 11;
			this._buttonCancel.Text = Languange.GetString("STR_36041", "PLCWinForm", "STR");
			this._buttonCancel.UseVisualStyleBackColor = false;
			this._buttonCancel.Click += new System.EventHandler(this.Button2Click);
			// 
			// _buttonOk
			// 
			this._buttonOk.BackColor = System.Drawing.Color.FromArgb(214, 219, 233);
			this._buttonOk.Location = new System.Drawing.Point(950, 445);
			this._buttonOk.Name = "_buttonOk";
			this._buttonOk.Size = new System.Drawing.Size(78, 33);
			this._buttonOk.TabIndex = 10;
			this._buttonOk.Text = Languange.GetString("STR_36040", "PLCWinForm", "STR");
			this._buttonOk.UseVisualStyleBackColor = false;
			this._buttonOk.Click += new System.EventHandler(this.Button1Click);
			// 
			// _contextMenuStrip1
			// 
			this._contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._ToolStripMenuItem1,
			this._ToolStripMenuItem2});
			this._contextMenuStrip1.Name = "contextMenuStrip1";
			this._contextMenuStrip1.Size = new System.Drawing.Size(125, 48);
			this._contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1Opening);
			// 
			// _ToolStripMenuItem1
			// 
			this._ToolStripMenuItem1.Name = "_ToolStripMenuItem1";
			this._ToolStripMenuItem1.Size = new System.Drawing.Size(124, 22);
			this._ToolStripMenuItem1.Text = Languange.GetString("STR_36078", "PLCWinForm", "STR");
			this._ToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripMenuItem1_Click);
			// 
			// _ToolStripMenuItem2
			// 
			this._ToolStripMenuItem2.Name = "_ToolStripMenuItem2";
			this._ToolStripMenuItem2.Size = new System.Drawing.Size(124, 22);
			this._ToolStripMenuItem2.Text = Languange.GetString("STR_36079", "PLCWinForm", "STR");
			this._ToolStripMenuItem2.Click += new System.EventHandler(this.ToolStripMenuItem2_Click);
			// 
			// EthernetOperCfgForm
			// 
			this.AcceptButton = this._buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(231, 234, 242);
			this.ClientSize = new System.Drawing.Size(1167, 497);
			this.Controls.Add(this._buttonExpotr);
			this.Controls.Add(this._buttonImport);
			this.Controls.Add(this._buttonCancel);
			this.Controls.Add(this._buttonOk);
			this.Controls.Add(this._dataGridView1);
			this.Controls.Add(this._toolStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EthernetOperCfgForm";
			this.ShowIcon = false;
			this.Text = Languange.GetString("STR_36082", "PLCWinForm", "STR");
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EthernetCfgForm_FormClosing);
			this.Click += new System.EventHandler(this.Form_Click);
			this._toolStrip1.ResumeLayout(false);
			this._toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._dataGridView1)).EndInit();
			this._contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}
