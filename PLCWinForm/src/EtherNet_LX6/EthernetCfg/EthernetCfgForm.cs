/*
 * Edits one Ethernet link as either a Modbus TCP master (combo index 0: IP, port, timeout) or a
 * slave (index 1: port, maximum connections), plus an optional BOOL control variable. The host
 * passes link XML to LoadFormData, which parses it into an Ethernet_LINK_T and spreads it over the
 * controls; GetFormStructData rebuilds the struct from the controls and serializes it back to XML.
 * On OK, native checks run through PlcBridge.ManageWrapper, then CheckData, and only then does the
 * dialog close. Key-press and text-changed handlers keep numeric fields in range while typing and
 * set _dataChange, which drives the discard prompts in the Cancel path and FormClosing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PLCWinForm.EtherNet_LX6.EhternetOperCfg;
using CsP6_EthernetStructDefine;

using System.Xml;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using PLCWinForm.Base;

namespace PLCWinForm.EtherNet_LX6.EthernetCfg
{
	/// <summary>
	/// ModBusTCP协议主站/从站编辑设置窗体
	/// </summary>
	public partial class EthernetCfgForm : Form
	{
		/// <summary>
		/// Form kind tag for callers; GetFormStructData passes the same value to
		/// XmlStructConverter.GetXML when the form edits a loaded link.
		/// </summary>
		public const FORM_TYPE _formType = FORM_TYPE.LINK_CFG_FORM;

		/// <summary>
		/// 数据是否已被修改，默认为false；
		/// </summary>
		private bool _dataChange = false;
        /// <summary>
        /// 用于区分按钮点击和关闭
        /// </summary>
        private bool _isBtuClick = false;
        /// <summary>
        /// 还原使用的变量
        /// </summary>
        private string _originalData = string.Empty;

		/// <summary>
		/// 存放Link的XML数据
		/// </summary>
		private XmlDocument _xmlDoc;



		/// <summary>
		/// Link节点的Id
		/// </summary>
		private int _linkId;

		/// <summary>
		/// Link的变量名
		/// </summary>
		private string _linkVarName;

		/// <summary>
		/// Protocol协议变化记录
		/// </summary>
		private int _protocolType = 0;
		/// <summary>
		/// 程序是否正在被监控，是，则为true，否，则为false；
		/// </summary>
		private bool _isMonitoring = false;

		/// <summary>
		/// 监控运行时数据是否被修改，是 则为true；否，则为false；
		/// </summary>
		private bool _dataIsChangedInMonitoring = false;

		/// <summary>
		/// 构造函数
		/// </summary>
		public EthernetCfgForm()
		{
			// Must run before InitSubIPBox, because the IP editor is placed inside
			// _panelIpAddress, which InitializeComponent creates.
			InitializeComponent();
            InitSubIPBox();
			ShowInTaskbar = false;
			// This raises ComboBox1SelectedIndexChanged, but _protocolType is already 0, so the
			// handler returns at once and resets no fields.
			_cmbProtocolType.SelectedIndex = 0;
			// Stays false until LoadFormData fills the form. While false the form is treated as a
			// new link: native checks get id -1 and the XML uses FORM_TYPE.ALL_CFG.
			_bIsLoad = false;
			StartPosition = FormStartPosition.CenterScreen;
			_butOK.Focus();
			_xmlDoc = new XmlDocument();

			//将linkid设为-1，用于判断是否为导入时无ID这种情况，因为正常的ID不可能为-1；
			_linkId = -1;
            // Cleared after all setup, so the dialog opens with no pending edits.
            _dataChange = false;
		}

        /// <summary>
        /// IP editor built at runtime rather than in the designer. Its Text may contain spaces,
        /// which GetIpText removes.
        /// </summary>
        private SubIPBox _edtIp;
        /// <summary>
        /// True once an existing link is loaded. It selects the id passed to native checks, the XML
        /// form type, and whether switching to slave asks for confirmation.
        /// </summary>
        private bool _bIsLoad;

        /// <summary>
        /// 获得IP控件IP地址
        /// </summary>
        /// <returns></returns>
        public string GetIpText()
        {
            return _edtIp.Text.Replace(" ",string.Empty);
        }

        public void SetIpText(string strTemp)
        {
            _edtIp.Text = strTemp;
        }

		/// <summary>
		/// 获得监控模式下的数据是否被修改的信息；
		/// </summary>
		/// <returns></returns>
		public bool GetIsChangeInMonitoring()
		{
			// Set to true only when the user accepts the prompt shown in Button2Click while the
			// program is being monitored.
			return _dataIsChangedInMonitoring;
		}

		/// <summary>
		/// 获得服务器协议；
		/// </summary>
		/// <returns></returns>
		public int GetProtocolType()
		{
			// 0 for master, 1 for slave, as LoadFormData maps them.
			return _cmbProtocolType.SelectedIndex;
		}
		/// <summary>
		/// 获得端口值；
		/// </summary>
		/// <returns></returns>
		public string GetPortText()
		{
			return _edtPort.Text;
		}

		/// <summary>
		/// 将数据加载到窗体
		/// </summary>
		/// <param name="sXMLData">XML数据</param>
		/// <returns></returns>
		public int LoadFormData(string sXMLData)
		{
			_originalData = sXMLData;
            var stLink = new CsP6_EthernetStructDefine.Ethernet_LINK_T();
            // Malformed XML makes LoadXml throw before any control is touched; only _originalData
            // has been updated by then.
            _xmlDoc.LoadXml(sXMLData);
            //将XML转化为结构体
            XmlStructConverter.XMLToStruct(_xmlDoc, ref stLink);
			_linkId = (int)stLink.Id;
			_linkVarName = stLink.VarName;
            // Window title is the localized prefix followed by the link's variable name.
            this.Text = Languange.GetString("STR_36050", "PLCWinForm", "STR") + _linkVarName;

            //判断是主站还是从站
            if ((int) stLink.Protocol == (int) PTOTOCOL_TYPE.MODBUSTCP_MASTER)
            {
                // Changing the index fires ComboBox1SelectedIndexChanged. If it differs from
                // _protocolType, the handler writes defaults (IP, timeout 500). That is why the
                // stored values are assigned after this line.
                _cmbProtocolType.SelectedIndex = 0;
                //IP
                _edtIp.Enabled = true;
                _edtIp.Text = stLink.Ip;
                //端口
                SetEnabled(_edtPort, true);
                _edtPort.Text = stLink.Port.ToString();
                //控制
                _chkElement.Enabled = true;
                SetEnabled(_edtTimeOut, true);
                SetEnabled(_edtMaxNet, false);
                //超时
                _edtTimeOut.Text = stLink.Timeout.ToString();
                //控制变量
                _edtElement.Text = stLink.CtrlVar;
                // When Checked changes, ChkElementCheckedChanged runs. With EnCtrl false it clears
                // the control variable just written at the line above, and in any case it sets
                // _dataChange, which is reset at the end.
                _chkElement.Checked = stLink.EnCtrl;
            }
            else if (stLink.Protocol == PTOTOCOL_TYPE.MODBUSTCP_SLAVE)
            {
                // _bIsLoad is still false here, so the handler's slave branch skips its data-loss
                // prompt. It clears IP and timeout and sets max connections to "1", which is
                // overwritten below.
                _cmbProtocolType.SelectedIndex = 1;
                //IP
                _edtIp.Enabled = false;
                _edtIp.Clear();

                //端口
                SetEnabled(_edtPort, true);
                _edtPort.Text = stLink.Port.ToString();
                _edtElement.Text = stLink.CtrlVar;
                _edtTimeOut.Clear();
                _chkElement.Enabled = true;
                SetEnabled(_edtTimeOut, false);
                // Same order as the master branch: setting Checked to false empties the control
                // variable assigned just before.
                _chkElement.Checked = stLink.EnCtrl;
                SetEnabled(_edtMaxNet, true);
                _edtMaxNet.Text = stLink.ConnNum.ToString();

            }
            // Every assignment above may have fired change handlers, so the form is marked loaded
            // and unchanged only at the end. A protocol other than master or slave leaves the
            // controls as they were but still reaches this point.
            _bIsLoad = true;
            _dataChange = false;
			return 0;
		}

		/// <summary>
		/// 获取窗体上数据的结构
		/// </summary>
		/// <return>sXMLData 返回数据的XML字符串</return>
		public int GetFormStructData(ref string sXMLData)
		{
			// Only the selected protocol's fields are copied; the other protocol's fields keep
			// their struct defaults.
			sXMLData = string.Empty;
            var stLink = new CsP6_EthernetStructDefine.Ethernet_LINK_T();
            if (_cmbProtocolType.SelectedIndex == 0)
            {
                stLink.Protocol = CsP6_EthernetStructDefine.PTOTOCOL_TYPE.MODBUSTCP_MASTER;
                // Raw IP text is stored here, without the space stripping done in GetIpText.
                stLink.Ip = _edtIp.Text;
                // On a failed parse TryParse writes 0, so an empty or non-numeric port or timeout
                // is serialized as 0.
                uint.TryParse(_edtPort.Text, out stLink.Port);
                uint.TryParse(_edtTimeOut.Text, out stLink.Timeout);
                stLink.CtrlVar = _edtElement.Text;
                stLink.EnCtrl = _chkElement.Checked;
            }

            else if (_cmbProtocolType.SelectedIndex == 1)
            {
                stLink.Protocol = CsP6_EthernetStructDefine.PTOTOCOL_TYPE.MODBUSTCP_SLAVE;
                uint.TryParse(_edtPort.Text, out stLink.Port);
                uint.TryParse(_edtMaxNet.Text, out stLink.ConnNum);
                stLink.CtrlVar = _edtElement.Text;
                stLink.EnCtrl = _chkElement.Checked;

            }
            // Always a fresh empty dictionary, so the XML built here carries no operation entries.
            stLink.EthernetOperCfg.DicOpet = new Dictionary<uint, CsP6_EthernetStructDefine.Ethernet_OPER_T>();		// 创建新的Oper结构体字典
            stLink.VarName = _linkVarName;
            // A new name is made when none exists, or when the name lacks the protocol marker:
            // "MST" for _protocolType 0, "SLV" for 1. For example, "MB_TCP_MST_2" switched to
            // slave gets a new SLV name. _protocolType tracks the combo through
            // ComboBox1SelectedIndexChanged.
            if (string.IsNullOrEmpty(_linkVarName) ||
                ((_protocolType == 0 && !_linkVarName.Contains("MST")) ||
                 (_protocolType == 1 && !_linkVarName.Contains("SLV"))))
            {
                CreateLinkVarName();
                stLink.VarName = _linkVarName;
            }
            // For a link that was never loaded, _linkId is -1, which this unchecked cast turns
            // into 4294967295.
            stLink.Id = (uint)_linkId;
            _xmlDoc = new XmlDocument();

            // A loaded link is serialized as LINK_CFG_FORM; otherwise ALL_CFG is used.
            if (_bIsLoad)
            {
                XmlStructConverter.GetXML(ref _xmlDoc, ref stLink, FORM_TYPE.LINK_CFG_FORM);
            }
            else
            {
                //编辑页面调用，获取结构
                XmlStructConverter.GetXML(ref _xmlDoc, ref stLink, FORM_TYPE.ALL_CFG);
            }
            sXMLData = _xmlDoc.OuterXml;

			// Always returns 0; parse failures only show up as zero fields.
			return 0;
		}

		/// <summary>
		/// 设置控件有效性
		/// </summary>
		/// <param name="isReadOnly"></param>
		public void FormSetReadOnly(bool isReadOnly)
		{
			// SetEnabled also switches the background between white and the form colour, so
			// disabled fields look greyed.
			_cmbProtocolType.Enabled = !isReadOnly;
			SetEnabled(_cmbProtocolType, !isReadOnly);
			//ip
			_edtIp.Enabled = !isReadOnly;
			//端口
			SetEnabled(_edtPort, !isReadOnly);
			//超时
			SetEnabled(_edtTimeOut, !isReadOnly);

            // Leaving read-only mode enables every field together, whatever the protocol or the
            // state of the control checkbox.
            SetEnabled(_edtMaxNet, !isReadOnly);
			//控制
			_chkElement.Enabled = !isReadOnly;
			SetEnabled(_edtElement, !isReadOnly);
			_btnElement.Enabled = !isReadOnly;
			//按钮
			_butOK.Enabled = !isReadOnly;
		}

		public void SetMonitoring(bool isMonitoring)
		{
			_isMonitoring = isMonitoring;
		}
		public Form GetForm()
		{
			return this;
		}

		/// <summary>
		/// Escape goes through Close(), so EthernetCfgForm_FormClosing still asks about unsaved
		/// changes. Returning true stops further key handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				Close();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void TextBox1TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// 检测端口字符合法性
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PortTextBox1TextChanged(object sender, EventArgs e)
		{
			// Runs after every change. Because setting Text raises TextChanged again, invalid
			// input is trimmed one character per pass until it parses. For example, pasted "9x9x"
			// becomes "9x9", then "9x", then "9". Which limit applies depends on the combo index
			// matching the protocol enum's integer value.
			var textBox = sender as TextBox;
			if (textBox != null)
			{
				string input = textBox.Text;
				if (_cmbProtocolType.SelectedIndex == (int) PTOTOCOL_TYPE.MODBUSTCP_MASTER)
				{
					int port;
					// 检查输入是否是数字，以及是否在0到65535范围内
					if (!int.TryParse(input, out port) || port < 0 || port > 65535 || input.Length > 5)
					{
						// After a failed parse, port is 0, so non-numeric text falls through to
						// trimming. A value such as 70000 is replaced by the maximum.
						if (port > 65535)
							textBox.Text = "65535";
						else if (input.Length > 1)
							textBox.Text = input.Substring(0, input.Length - 1);
						else
							textBox.Text = string.Empty;
						// After a correction the caret moves to the end, so typing continues after
						// the last kept digit.
						textBox.SelectionStart = textBox.Text.Length; // 将光标移动到文本末尾
					}
				}
				else if (_cmbProtocolType.SelectedIndex == (int) PTOTOCOL_TYPE.MODBUSTCP_SLAVE)
				{
					int port;
					// 检查输入是否是数字，以及是否在0到11000范围内
					if (!int.TryParse(input, out port) || port < 0 || port > 11000 || input.Length > 5)
					{
						// Slave ports are capped at 11000 while typing. CheckData narrows this
						// further to 10000–11000 or exactly 502.
						if (port > 11000)
							textBox.Text = "11000";
						else if (input.Length > 1)
							textBox.Text = input.Substring(0, input.Length - 1);
						else
							textBox.Text = string.Empty;
						textBox.SelectionStart = textBox.Text.Length; // 将光标移动到文本末尾
					}
				}
			}
		}

		/// <summary>
		/// Checks a Ctrl+V paste before it happens. The clipboard text is inserted at the caret
		/// without removing the selection, so with "500" fully selected, pasting "80" is checked as
		/// "80500", which is over the slave limit.
		/// </summary>
		private void EdtPort_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			var textBox = sender as TextBox;
			if (textBox != null && e.Control && e.KeyCode == Keys.V)
			{
				string pasteText = Clipboard.GetText();
				int parsedValue;
				//粘贴根据协议限制有效性
				if (!int.TryParse(textBox.Text.Insert(textBox.SelectionStart, pasteText), out parsedValue) ||
				    parsedValue < 0 ||
				    (_cmbProtocolType.SelectedIndex == (int) PTOTOCOL_TYPE.MODBUSTCP_SLAVE && parsedValue > 11000) ||
				    (_cmbProtocolType.SelectedIndex == (int) PTOTOCOL_TYPE.MODBUSTCP_MASTER && parsedValue > 65535))
				{
					e.IsInputKey = false;
					MessageBox.Show(Languange.GetString("MSG_36000", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}

        /// <summary>
        /// 点击控制变量按钮，打开变量输入帮助；
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button3Click(object sender, EventArgs e)
        {
            string sVarName = _edtElement.Text;
            var instArr = new List<string> { "BOOL" };
            // A non-negative return means the user picked a variable; only then is the field
            // updated and marked changed. The list limits the help to BOOL variables.
            if (0 <= PlcBridge.ManageWrapper.showVarInputHelp(ref sVarName, instArr))
            {
                _edtElement.Text = sVarName;
                _dataChange = true;
            }
        }
        /// <summary>
        /// 点击OK，检查数据校验，如果无误，则关闭窗体；
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button2Click(object sender, EventArgs e)
		{
		    // Empty text (always the case for master) parses to 0, so the connection total below
		    // is then just the count already in use.
		    int.TryParse(_edtMaxNet.Text, out var MaxNet);
            int nMaxNetCount = 0;
			int nEnableNetCount = 0;

            if (_cmbProtocolType.SelectedIndex == (int)PTOTOCOL_TYPE.MODBUSTCP_MASTER)
            {
                // Both protocols start from 32. The value is passed by reference to
                // CEther_linkCountIfOverflowByProtocol, which may change it.
                nEnableNetCount = 32;
            }
            else if (_cmbProtocolType.SelectedIndex == (int)PTOTOCOL_TYPE.MODBUSTCP_SLAVE)
            {
                nEnableNetCount = 32;
            }
            // A loaded link passes its own id and a new link passes -1 when asking the native side
            // for the current connection count.
            if (_bIsLoad)
            {
                PlcBridge.ManageWrapper.CEther_getSlaveConnNumCount(_linkId, ref nMaxNetCount);
            }
            else
            {
                PlcBridge.ManageWrapper.CEther_getSlaveConnNumCount(-1, ref nMaxNetCount);
            }
            uint port;
            if (string.IsNullOrEmpty(_edtPort.Text) || 
                !uint.TryParse(_edtPort.Text, out port))
            {
                MessageBox.Show(Languange.GetString("MSG_36002", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _edtPort.Focus();
                _edtPort.Select();
                return;
            }
            // A negative result rejects the IP and port pair as a repetition. For a slave the IP
            // editor has been cleared, so only the port really differs.
            if (PlcBridge.ManageWrapper.CEthernet_IPAndPortRepetition(_edtIp.Text, port, (uint)_linkId, _bIsLoad) < 0)
            {
                MessageBox.Show(Languange.GetString("MSG_36003", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _edtPort.Focus();
                _edtPort.Select();
                return;
            }
            if (PlcBridge.ManageWrapper.CEther_linkCountIfOverflowByProtocol(_cmbProtocolType.SelectedIndex, ref nEnableNetCount, _linkId) < 0)
            {
                MessageBox.Show(Languange.GetString("MSG_36004", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _butCancel.Focus();
                _butCancel.Select();
                return;
            }
            // This link's connections plus those reported at the call above may not exceed 32. For
            // example, 20 + 15 = 35 is rejected, and the message is formatted with 15.
            if (MaxNet + nMaxNetCount > 32)
            {
                MessageBox.Show(string.Format(Languange.GetString("MSG_36016", "PLCWinForm", "MSG"), nMaxNetCount), "Lanvaria PLC Editor2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _edtMaxNet.Focus();
                _edtMaxNet.Select();
                return;
            }
			// CheckData runs only after the native checks pass. Each failure there shows its own
			// message and focuses the field concerned.
			if (CheckData() == 0)
			{
                string strXML = string.Empty;
                // Called here also for its side effect: it may regenerate _linkVarName through
                // CreateLinkVarName before the dialog closes.
                GetFormStructData(ref strXML);

				//检查修改的数据
				if (PlcBridge.ManageWrapper.PLCDataControl_IsPrgMonitoring() && _dataChange)
				{
					if (MessageBox.Show(Languange.GetString("MSG_36001", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OKCancel,
									MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.OK)
					{
						_dataIsChangedInMonitoring = true;
                        // Set before DialogResult and Close (a modal form may close as soon as
                        // DialogResult is set) so EthernetCfgForm_FormClosing skips its own
                        // unsaved-changes prompt.
						_isBtuClick = true;
                        DialogResult = DialogResult.OK;
						Close();
					}
					else
						_dataIsChangedInMonitoring = false;
				}
		 		else
				{
					// With no monitoring or no edits, OK closes directly; _isBtuClick again stops
					// the closing prompt.
					_isBtuClick = true;
                    DialogResult = DialogResult.OK;
					Close();
				}
			}
		}

		/// <summary>
		/// 点击Cancel按钮，关闭窗体；
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Button1Click(object sender, EventArgs e)
		{
			// Asks only when something was edited. If the user declines, the dialog stays open.
			if (_dataChange)
			{
				if (MessageBox.Show(Languange.GetString("MSG_36006", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2",
								MessageBoxButtons.OKCancel,
								MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.OK)
				{
					_isBtuClick = true;
                    DialogResult = DialogResult.Cancel;
					Close();
				}
				return;
			}
			// Nothing changed, so close at once; _isBtuClick prevents a second prompt in
			// FormClosing.
			_isBtuClick = true;
            DialogResult = DialogResult.Cancel;
			Close();
		}
        /// <summary>
        /// 点击控制框，如果选中，则控制变量框可输入，反之 则不可输入；
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkElementCheckedChanged(object sender, EventArgs e)
		{
			// Any toggle counts as an edit, including ones set from code in LoadFormData, which
			// resets the flag afterwards.
			_dataChange = true;
			if (_chkElement.Checked)
			{
				_btnElement.Enabled = true;
                SetEnabled(_edtElement, true);
			}

			else
			{
				// Unchecking erases the variable name, so checking the box again starts with an
				// empty field.
				_edtElement.Clear();
				_btnElement.Enabled = false;
                SetEnabled(_edtElement, false);
			}
		}

		private void EdtIpMaskInputRejected(object sender, MaskInputRejectedEventArgs e)
		{
		}
		/// <summary>
		/// 添加标识防止重复赋值
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ComboBox1SelectedIndexChanged(object sender, EventArgs e)
		{
			// Reacts only when the index differs from the last recorded protocol. This also stops
			// the nested event raised when a declined prompt sets the index back to 0:
			// _protocolType is still 0 at that moment, so the handler returns.
			if (_protocolType == _cmbProtocolType.SelectedIndex)
			{
				return;
			}
			_dataChange = true;
			// Switching to master re-enables IP and timeout and resets them to defaults. The port
			// is kept.
			if (_cmbProtocolType.SelectedIndex == (int)PTOTOCOL_TYPE.MODBUSTCP_MASTER)
			{
				_edtIp.Enabled = true;
				SetEnabled(_edtPort, true);
				_chkElement.Enabled = true;
				SetEnabled(_edtTimeOut, true);
                SetEnabled(_edtMaxNet, false);
                // Cleared so that Button2Click parses max connections as 0 for a master.
                _edtMaxNet.Text = string.Empty;
				_edtTimeOut.Text = "500";
				_edtIp.Text = "192.168.1.1";
                string strTemp = _edtIp.Text;
                // The default IP is passed by reference; the native call may replace it with an
                // address not already in use.
                PlcBridge.ManageWrapper.CEther_getIPNotRepeated(ref strTemp);
                _edtIp.Text = strTemp;
				_protocolType = _cmbProtocolType.SelectedIndex;
			}
			else if (_cmbProtocolType.SelectedIndex == (int)PTOTOCOL_TYPE.MODBUSTCP_SLAVE)
			{
				// Only a loaded link asks before the master fields are dropped; a new link
				// switches without a prompt.
				if (_bIsLoad)
				{
					//提示数据清空
					if (MessageBox.Show(Languange.GetString("MSG_36007", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2",
									MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
					{
						// Declining puts the combo back on master. The nested SelectedIndexChanged
						// returns early, and the next line records the index.
						_cmbProtocolType.SelectedIndex = 0;
						_protocolType = _cmbProtocolType.SelectedIndex;
						return;
					}
				}
				_edtIp.Enabled = false;
				_edtIp.Clear();
				_edtTimeOut.Clear();
				_edtMaxNet.Clear();
				_chkElement.Enabled = true;
                SetEnabled(_edtTimeOut, false);
                SetEnabled(_edtMaxNet, true);
                // New slave links start with one allowed connection.
                _edtMaxNet.Text = "1";
				_protocolType = _cmbProtocolType.SelectedIndex;
			}
		}

		/// <summary>
		/// 检测输入字符合法性
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EdtElementTextChanged(object sender, EventArgs e)
		{
				// Setting Text inside this handler raises it again. The nested pass sees text that
				// is already valid and changes nothing.
				var textBox = sender as TextBox;
            if (textBox != null)
            {
                string enteredText = textBox.Text;
                // Text over 256 characters, for example a 300-character paste, is cut to 256 and
                // an error is shown.
                if (enteredText.Length > 256)
                {
                    textBox.Text = enteredText.Substring(0, 256); // 截断长度
                    textBox.SelectionStart = textBox.Text.Length; // 将光标移动到文本末尾
                    MessageBox.Show(Languange.GetString("MSG_36008", "PLCWinForm", "MSG"),
                        "Lanvaria PLC Editor2",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                // 过滤掉非字母、数字、下划线、点、[ 和 ] 的字符
                string input = textBox.Text;
                string filteredInput = string.Empty;
                foreach (char c in input)
                {
                    var category = char.GetUnicodeCategory(c);

                    // 保留字母、数字、下划线、点、[ 和 ]，以及其他文字字符（OtherLetter）
                    if (char.IsControl(c) || char.IsDigit(c) || char.IsLetter(c) || c == '_' || c == '.' || c == '[' || c == ']' ||
                        category == System.Globalization.UnicodeCategory.OtherLetter)
                    {
                        filteredInput += c;
                    }
                }
                if (filteredInput != input)
                {
                    // The caret keeps its place, but is clamped to the shorter text.
                    int cursorPosition = textBox.SelectionStart;
                    // 设置文本框内容为过滤后的文本
                    textBox.Text = filteredInput;
                    // 尝试保持光标位置一致，确保光标在新文本的范围内
                    textBox.SelectionStart = Math.Min(cursorPosition, filteredInput.Length);
                }
            }

		}

		private void InitModbusTcpLoad(object sender, EventArgs e)
		{
			_butOK.Select();
			_butOK.Focus();
		}

        /// <summary>
        /// 初始化IP地址输入控件
        /// </summary>
        private void InitSubIPBox()
        {
            // Any text change in the IP editor marks the form as edited.
            _edtIp = new SubIPBox();
            _edtIp.TextChangeEvent += delegate
            {
                _dataChange = true;
            };
            _edtIp.InitSubIpTxtBox(_panelIpAddress, false);
            _edtIp.Text = "192.168.1.1";
            // Clears focus so that no field starts focused.
            ActiveControl = null;

            // Same lookup as when switching to master: the default is offered to the native side,
            // and what it returns is shown.
            string strTemp = _edtIp.Text;
            PlcBridge.ManageWrapper.CEther_getIPNotRepeated(ref strTemp);
            _edtIp.Text = strTemp;
        }
        /// <summary>
        /// 查找最后一个数字的索引位置
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private int FindLastDigitIndex(string text)
        {
            // Scans from the end. For example, "ab12c" gives 3; text with no digits, or empty
            // text, gives -1.
            for (int i = text.Length - 1; i >= 0; i--)
            {
                if (char.IsDigit(text[i]))
                {
                    return i; // 返回最后一个数字的索引
                }
            }
            return -1; // 如果没有找到数字，就返回 -1
        }
        /// <summary>
        /// IP合法性检查
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        private bool IsValidIPv4(string ipAddress)
        {
            // Null, empty or blank input fails before the regex runs.
            if (string.IsNullOrWhiteSpace(ipAddress))
            {
                return false;
            }

            // 正则表达式来匹配IPv4地址。
            Regex ipv4Regex = new Regex(@"^\s*((25[0-5]|2[0-4]\d|1\d{2}|[1-9]?\d)\s*\.\s*){3}(25[0-5]|2[0-4]\d|1\d{2}|[1-9]?\d)\s*$");

            return ipv4Regex.IsMatch(ipAddress);
        }

        /// <summary>
        /// 检查数据
        /// </summary>
        /// <returns>如果校验通过，返回为0.失败，则返回非0</returns>
        private int CheckData()
        {
            // Shared by both branches to hold the parsed port.
            int i;
            if (_cmbProtocolType.SelectedIndex == (int) PTOTOCOL_TYPE.MODBUSTCP_MASTER)
            {
                if (_edtElement.Text == null)
                {
                    _edtElement.Text = string.Empty;
                }
                if (_edtPort.Text == null)
                {
                    _edtPort.Text = string.Empty;
                }
                string oriSVarName = _edtElement.Text;
                List<string> instArr = new List<string>();
                bool result = true;
                int offset = 0;
                // Fills result, instArr and offset, and may rewrite the name through ref. A
                // negative return means the name was not resolved. Later checks treat result true
                // as a plain variable, whose instArr[0] must be "BOOL", and false as a member,
                // whose instArr[1] must be "BIT".
                int retValue = PlcBridge.ManageWrapper.getVarInfoByName(ref oriSVarName, ref result, ref instArr, ref offset);
                string sMsg = string.Empty;
                // An unresolved name with the control box ticked leads to name validation and then
                // the auto-create dialog.
                if (_chkElement.Checked && _edtElement.Text.Length != 0 && (retValue < 0))
                {
                    //1 应该编译器还没有更新，所以导致上面的变量类型为空，但是实际上是存在的。判断下
                    //自动创建变量
                    if (retValue < 0)
                    {
                        if (PlcBridge.ManageWrapper.CVarDataMgr_isValidVarName(oriSVarName, ref sMsg) < 0)
                        {
                            MessageBox.Show(Languange.GetString("MSG_36009", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
                            _edtElement.Focus();
                            _edtElement.Select();
                            return -1;
                        }
                    }
                    instArr.Add(string.Empty);
                    string sVarType = "BOOL";
                    string prgVarName;
                    // Adds the global prefix when it is missing: "Run" becomes "GVL.Run", while
                    // "GVL.Run" stays as it is.
                    if (oriSVarName.StartsWith("GVL."))
                    {
                        prgVarName = oriSVarName;
                    }
                    else
                    {
                        prgVarName = "GVL." + oriSVarName;
                    }
                    if (PlcBridge.ManageWrapper.CVarDataMgr_isValidVarName(oriSVarName, ref sMsg) < 0)
                    {
                        MessageBox.Show(Languange.GetString("MSG_36009", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                         MessageBoxIcon.Error);
                        _edtElement.Focus();
                        _edtElement.Select();
                        return -1;
                    }
                    // After the variable is created, the field shows the prefixed name, but the
                    // method still returns -1. The dialog stays open, and the next OK validates
                    // the newly created variable.
                    var ret = PlcBridge.ManageWrapper.showCVarAutoCreateDlg(prgVarName, ref sVarType, false);
                    if (ret >= 0)
                    {
                        _edtElement.Text = prgVarName;
                        oriSVarName = prgVarName;
                        instArr[0] = "BOOL";
                        return -1;
                    }
                    //自动创建失败
                    _edtElement.Focus();
                    _edtElement.Select();
                    return -1;
                }
                //变量类型判断(非合法变量才进来判断，因为合法变量可能不在我们定义的类型内)
                if (_chkElement.Checked && _edtElement.Text.Length != 0 && (PlcBridge.ManageWrapper.CVarDataMgr_isValidVarName(oriSVarName, ref sMsg) < 0))
                {
                    // Writes back the name as possibly rewritten by getVarInfoByName.
                    _edtElement.Text = oriSVarName;
                    if (result && instArr.Count() > 0 && instArr[0] != "BOOL")
                    {
                        MessageBox.Show(Languange.GetString("MSG_36009", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);
                        _edtElement.Focus();
                        _edtElement.Select();
                        return -1;  //一级变量，则返回不匹配信息
                    }
                    else if (!result && instArr.Count() > 1 && instArr[1] != "BIT")
                    {
                        MessageBox.Show(Languange.GetString("MSG_36009", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                        _edtElement.Focus();
                        _edtElement.Select();
                        return -1;  //二级变量，则返回不匹配信息
                    }
                    else if (!result && instArr.Count() <= 1)
                    {
                        MessageBox.Show(Languange.GetString("MSG_36009", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);
                        _edtElement.Focus();
                        _edtElement.Select();
                        return -1;  //未知变量，则返回不匹配信息
                    }
                }
                // A ticked box with an empty name is rejected.
                if (_chkElement.Checked && _edtElement.Text.Length == 0)
                {
                    MessageBox.Show(Languange.GetString("MSG_36010", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    _edtElement.Focus();
                    _edtElement.Select();
                    return -1;
                }
                //端口为1-65535
                if (_edtPort.Text.Length == 0 || !int.TryParse(_edtPort.Text, out i) || i > 65535 || i < 1)
                {

                    if (_edtPort.Text.Length == 0)
                        MessageBox.Show(Languange.GetString("MSG_36048", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    else
                        MessageBox.Show(Languange.GetString("MSG_36011", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                    _edtPort.Focus();
                    _edtPort.Select();
                    return -1;
                }
                //超时必须在100-10000之间
                int j;
                // Timeout must be 100–10000. For example, 50 is rejected and 10000 passes.
                if (!int.TryParse(_edtTimeOut.Text, out j) || _edtTimeOut.Text.Length == 0 || j > 10000 ||
                    j < 100 || _cmbProtocolType.SelectedIndex == (int) PTOTOCOL_TYPE.MODBUSTCP_MASTER &&
                    _edtTimeOut.Text.Length == 0)
                {
                    MessageBox.Show(Languange.GetString("MSG_36012", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    _edtTimeOut.Focus();
                    _edtTimeOut.Select();
                    return -1;
                }
                //IP合法性检查
                if (!IsValidIPv4(_edtIp.Text) &&
                    _cmbProtocolType.SelectedIndex == (int) PTOTOCOL_TYPE.MODBUSTCP_MASTER)
                {
                    MessageBox.Show(Languange.GetString("MSG_36013", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    _edtIp.Focus();
                    _edtIp.Select();
                    return -1;
                }
                return 0; //校验过了
            }
            else if (_cmbProtocolType.SelectedIndex == (int) PTOTOCOL_TYPE.MODBUSTCP_SLAVE)
                {
                    // Slave branch: the same variable resolution and auto-create path as for a
                    // master, followed by slave port and connection limits.
                    if (_edtPort.Text == null)
                    {
                        _edtPort.Text = string.Empty;
                    }
                    if (_edtElement.Text == null)
                    {
                        _edtElement.Text = string.Empty;
                    }
                string oriSVarName = _edtElement.Text;
                List<string> instArr = new List<string>();
                bool result = true;
                int offset = 0;
                var retValue = PlcBridge.ManageWrapper.getVarInfoByName(ref oriSVarName, ref result, ref instArr, ref offset);
                if (_chkElement.Checked && _edtElement.Text.Length != 0 && (retValue < 0))
                {
                    string sMsg = string.Empty;
                    //1 应该编译器还没有更新，所以导致上面的变量类型为空，但是实际上是存在的。判断下
                    if (retValue < 0)
                    {
                        if (PlcBridge.ManageWrapper.CVarDataMgr_isValidVarName(oriSVarName, ref sMsg) < 0)
                        {
                            MessageBox.Show(Languange.GetString("MSG_36009", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                           MessageBoxIcon.Error);
                            _edtElement.Focus();
                            _edtElement.Select();
                            return -1;
                        }
                    }
                    instArr.Add(string.Empty);
                    string sVarType = "BOOL";
                    string prgVarName;
                    if (oriSVarName.StartsWith("GVL."))
                    {
                        prgVarName = oriSVarName;
                    }
                    else
                    {
                        prgVarName = "GVL." + oriSVarName;
                    }
                    if (PlcBridge.ManageWrapper.CVarDataMgr_isValidVarName(oriSVarName, ref sMsg) < 0)
                    {
                        MessageBox.Show(Languange.GetString("MSG_36009", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                         MessageBoxIcon.Error);
                        _edtElement.Focus();
                        _edtElement.Select();
                        return -1;
                    }
                    var ret = PlcBridge.ManageWrapper.showCVarAutoCreateDlg(prgVarName, ref sVarType, false);
                        if (ret >= 0)
                        {
                            _edtElement.Text = prgVarName;
                            oriSVarName = prgVarName;
                        instArr[0] = "BOOL";
                            return -1;
                        }
                        //自动创建失败
                        _edtElement.Focus();
                        _edtElement.Select();
                        return -1;
                }
                //变量类型判断
                if (_chkElement.Checked && _edtElement.Text.Length != 0)
                {
                    _edtElement.Text = oriSVarName;
                    if (result && instArr.Count() > 0 && instArr[0] != "BOOL")
                    {
                        MessageBox.Show(Languange.GetString("MSG_36009", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);
                        _edtElement.Focus();
                        _edtElement.Select();
                        return -1;  //一级变量，则返回不匹配信息
                    }
                    else if (!result && instArr.Count() > 1 && instArr[1] != "BIT")
                    {
                        MessageBox.Show(Languange.GetString("MSG_36009", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                        _edtElement.Focus();
                        _edtElement.Select();
                        return -1;  //二级变量，则返回不匹配信息
                    }
                    else if (!result && instArr.Count() <= 1)
                    {
                        MessageBox.Show(Languange.GetString("MSG_36009", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);
                        _edtElement.Focus();
                        _edtElement.Select();
                        return -1;  //未知变量，则返回不匹配信息
                    }
                }
                // These checks are chained with else; a failure here shows its message and falls
                // through to the -1 at the end instead of returning at once.
                if (_chkElement.Checked && _edtElement.Text.Length == 0)
                    {
                        MessageBox.Show(Languange.GetString("MSG_36010", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        _edtElement.Focus();
                        _edtElement.Select();
                    }
                    else if (_edtPort.Text.Length == 0 || !int.TryParse(_edtPort.Text, out i) || (i > 11000 || i < 10000) && i != 502)
                        {
                            if (_edtPort.Text.Length == 0)
                                MessageBox.Show(Languange.GetString("MSG_36049", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                            else
                                MessageBox.Show(Languange.GetString("MSG_36015", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                           MessageBoxIcon.Error);
                            _edtPort.Focus();
                            _edtPort.Select();
                        }
                        else
                        {
                            int k;
                            // Max connections must be 0–32 and not empty. Button2Click has already
                            // checked the total against 32.
                            if (_edtMaxNet.Text.Length == 0 || !int.TryParse(_edtMaxNet.Text, out k) || k > 32 || k < 0)
                            {
                            MessageBox.Show(Languange.GetString("MSG_36016", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2", MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);
                                _edtMaxNet.Focus();
                                _edtMaxNet.Select();
                            }
                            else return 0;
                        }
                    
                }
            // Also reached when the combo index matches neither protocol.
            return -1;
        }

        /// <summary>
        /// 端口框输入控制，只允许输入数字；
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EdtPortKeyPress(object sender, KeyPressEventArgs e)
		{
			// Marks an edit on every key press, even a rejected one. Control characters, such as
			// Backspace and the Ctrl+V character, pass through, so pasted text is left for the
			// TextChanged check.
			_dataChange = true;
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// 超时框输入控制，只允许输入数字；
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EdtTimeoutKeyPress(object sender, KeyPressEventArgs e)
		{
			// Same digit-only filter as the port; range is checked in EdtTimeOutTextChanged and
			// CheckData.
			_dataChange = true;
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}
        /// <summary>
        /// 从站用作最大并发数输入控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EdtMaxNetKeyPress(object sender, KeyPressEventArgs e)
        {
            // Digit-only filter; the 0–32 range is enforced in EdtMaxNetTextChanged.
            _dataChange = true;
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }



        /// <summary>
        /// 控制变量输入控制，只允许输入合法字符
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EdtElementKeyPress(object sender, KeyPressEventArgs e)
		{


			// 检查按下的键是否为非法字符
			if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar) || char.IsLetter(e.KeyChar) || e.KeyChar == '_' || e.KeyChar == '.' || e.KeyChar == '[' || e.KeyChar == ']'))
			{
				// Same allowed set as the filter in EdtElementTextChanged, which also catches
				// pasted text.
				e.Handled = true; // 抑制该键的处理，使其不会被输入到文本框
			}

			// Set after the filter, so even a blocked key counts as an edit.
			_dataChange = true;
		}

		/// <summary>
		/// 检测超时输入框字符合法性
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EdtTimeOutTextChanged(object sender, EventArgs e)
		{
			// Only the upper bound is enforced while typing. For example, "12345" becomes "10000",
			// and text longer than 5 characters loses its last character. The 100 minimum is
			// checked in CheckData.
			var textBox = sender as TextBox;
			if (textBox != null)
			{
				string input = textBox.Text;
				int j;
                if (!int.TryParse(input, out j) || j > 10000 ||
                 input.Length > 5) // 截断长度
                {
                    if (j > 10000)
                        textBox.Text = "10000";
                    else if (input.Length > 1)
                        textBox.Text = input.Substring(0, input.Length - 1);
                    else
                        textBox.Text = string.Empty;

                    textBox.SelectionStart = textBox.Text.Length; // 将光标移动到文本末尾
                }
			}
		}

		/// <summary>
		/// Unlike the port check, this removes the selected text before inserting the paste. With
		/// "500" fully selected, pasting "80" is checked as "80", which passes.
		/// </summary>
		private void EdtTiemOut_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			var textBox = sender as TextBox;
			if (textBox != null && e.Control && e.KeyCode == Keys.V)
			{
				string pasteText = Clipboard.GetText();
				int selectionStart = textBox.SelectionStart;
				int selectionLength = textBox.SelectionLength;

				// Remove then Insert rebuilds the text exactly as the paste would leave it.
				string newText = textBox.Text.Remove(selectionStart, selectionLength);
				newText = newText.Insert(selectionStart, pasteText);

				int parsedValue;
				if (!int.TryParse(newText, out parsedValue) || parsedValue > 10000 || newText.Length > 5)
				{
					e.IsInputKey = false;
					MessageBox.Show(Languange.GetString("MSG_36000", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}

        /// <summary>
        /// 从站最大并发数检测输入字符合法性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EdtMaxNetTextChanged(object sender, EventArgs e)
        {
            // Blank text is allowed while typing and rejected later in CheckData. A value such as
            // "40" is replaced by "32".
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                string input = textBox.Text;
                if (string.IsNullOrWhiteSpace(input)) return;
                int j;
                if (!int.TryParse(input, out j) || j < 0 || j > 32)
                {
                    if (j > 32)
                        textBox.Text = "32";
                    else if (input.Length > 1)
                        textBox.Text = input.Substring(0, input.Length - 1);
                    else
                        textBox.Text = string.Empty;

                    textBox.SelectionStart = textBox.Text.Length; // 将光标移动到文本末尾
                }
            }
        }

        /// <summary>
        /// Checks the pasted result against 0–32, inserting at the caret without removing the
        /// selection.
        /// </summary>
        private void EdtMaxNet_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null && e.Control && e.KeyCode == Keys.V)
            {
                string pasteText = Clipboard.GetText();

                int parsedValue;
                if (!int.TryParse(textBox.Text.Insert(textBox.SelectionStart, pasteText), out parsedValue) || parsedValue < 0 || parsedValue > 32)
                {
                    e.IsInputKey = false;
                    MessageBox.Show(Languange.GetString("MSG_36000", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Runs for every close. Button handlers set _isBtuClick and have already asked, so only
        /// the window close box and Escape reach the prompt below.
        /// </summary>
        private void EthernetCfgForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_isBtuClick)
            {
                if (_dataChange)
                {
                    if (MessageBox.Show(Languange.GetString("MSG_36006", "PLCWinForm", "MSG"), "Lanvaria PLC Editor2",
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        DialogResult = DialogResult.Cancel;
                    }
                    else
                    {
                        // Declining cancels the close and keeps the dialog open with its edits.
                        e.Cancel = true;
                        _isBtuClick = false;
                    }
                    return;
                }
                // A close with no edits is reported as Cancel.
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// 设置控件样式
        /// </summary>
        /// <param name="control"></param>
        /// <param name="enable"></param>
        private void SetEnabled(Control control, bool enable)
        {
            // Enabled controls turn white; disabled ones take the form's background.
            if (enable)
            {
                control.Enabled = enable;
                control.BackColor = Color.White;
            }
            else
            {
                control.Enabled = enable;
                control.BackColor = this.BackColor;
            }
        }

		/// <summary>
		/// 创建link变量名
		/// </summary>
		private void CreateLinkVarName()
		{
            // Starts with suffix 0 and loops while the native check returns a negative value.
            // Because i starts at 0, the name "_0" is checked twice before "_1" is tried: "_0",
            // "_0", "_1", "_2" and so on. A _protocolType other than 0 or 1 leaves the name
            // unchanged.
            var sInfo = string.Empty;
            if (_protocolType == 0)
            {
				_linkVarName = "MB_TCP_MST_0";
                var i = 0;
				while (0 > PlcBridge.ManageWrapper.CVarDataMgr_isValidPOUName(_linkVarName, ref sInfo))
                {
                    _linkVarName = "MB_TCP_MST_" + i;
                    i++;
                }
			}
            else if (_protocolType == 1)
            {
				_linkVarName = "MB_TCP_SLV_0";
				var i = 0;
				while (0 > PlcBridge.ManageWrapper.CVarDataMgr_isValidPOUName(_linkVarName, ref sInfo))
				{
					_linkVarName = "MB_TCP_SLV_" + i;
					i++;
				}
			}
        }
    }
}
