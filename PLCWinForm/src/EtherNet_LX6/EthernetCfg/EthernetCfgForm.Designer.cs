using PLCWinForm.Base;

namespace PLCWinForm.EtherNet_LX6.EthernetCfg
{
	partial class EthernetCfgForm
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码

		private void InitializeComponent()
		{
			this._butOK = new System.Windows.Forms.Button();
			this._butCancel = new System.Windows.Forms.Button();
			this._saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this._backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this._panelIpAddress = new System.Windows.Forms.Panel();
			this._chkElement = new System.Windows.Forms.CheckBox();
			this._btnElement = new System.Windows.Forms.Button();
			this._sttIp = new System.Windows.Forms.Label();
			this._sttPort = new System.Windows.Forms.Label();
			this._edtPort = new System.Windows.Forms.TextBox();
			this._edtTimeOut = new System.Windows.Forms.TextBox();
			this._edtElement = new System.Windows.Forms.TextBox();
			this._sttTimeOut = new System.Windows.Forms.Label();
			this._cmbProtocolType = new System.Windows.Forms.ComboBox();
			this._sttProtocolType = new System.Windows.Forms.Label();
			this._sttMaxNet = new System.Windows.Forms.Label();
			this._edtMaxNet = new System.Windows.Forms.TextBox();
			this._groupBox1 = new System.Windows.Forms.GroupBox();
			this._groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _butOK
			// 
			this._butOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(219)))), ((int)(((byte)(233)))));
			this._butOK.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
			this._butOK.FlatAppearance.BorderSize = 2;
			this._butOK.ForeColor = System.Drawing.Color.Black;
			this._butOK.Location = new System.Drawing.Point(107, 256);
			this._butOK.Name = "_butOK";
			this._butOK.Size = new System.Drawing.Size(75, 23);
			this._butOK.TabIndex = 8;
			this._butOK.Text = Languange.GetString("STR_36040", "PLCWinForm", "STR");
			this._butOK.UseVisualStyleBackColor = false;
			this._butOK.Click += new System.EventHandler(this.Button2Click);
			// 
			// _butCancel
			// 
			this._butCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(219)))), ((int)(((byte)(233)))));
			this._butCancel.ForeColor = System.Drawing.SystemColors.InfoText;
			this._butCancel.Location = new System.Drawing.Point(188, 256);
			this._butCancel.Name = "_butCancel";
			this._butCancel.Size = new System.Drawing.Size(75, 23);
			this._butCancel.TabIndex = 9;
			this._butCancel.Text = Languange.GetString("STR_36041", "PLCWinForm", "STR");
			this._butCancel.UseVisualStyleBackColor = false;
			this._butCancel.Click += new System.EventHandler(this.Button1Click);
			// 
			// _panelIpAddress
			// 
			this._panelIpAddress.BackColor = System.Drawing.Color.White;
			this._panelIpAddress.Location = new System.Drawing.Point(129, 49);
			this._panelIpAddress.Name = "_panelIpAddress";
			this._panelIpAddress.Size = new System.Drawing.Size(109, 21);
			this._panelIpAddress.TabIndex = 0;
			// 
			// _chkElement
			// 
			this._chkElement.AutoSize = true;
			this._chkElement.Location = new System.Drawing.Point(15, 206);
			this._chkElement.Name = "_chkElement";
			this._chkElement.Size = new System.Drawing.Size(114, 16);
			this._chkElement.TabIndex = 3;
			this._chkElement.Text = Languange.GetString("STR_36042", "PLCWinForm", "STR");
			this._chkElement.UseVisualStyleBackColor = true;
			this._chkElement.CheckedChanged += new System.EventHandler(this.ChkElementCheckedChanged);
			// 
			// _btnElement
			// 
			this._btnElement.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(234)))), ((int)(((byte)(242)))));
			this._btnElement.Enabled = false;
			this._btnElement.Location = new System.Drawing.Point(206, 201);
			this._btnElement.Name = "_btnElement";
			this._btnElement.Size = new System.Drawing.Size(35, 23);
			this._btnElement.TabIndex = 6;
			this._btnElement.Text = "...";
			this._btnElement.UseVisualStyleBackColor = false;
			this._btnElement.Click += new System.EventHandler(this.Button3Click);
			// 
			// _sttIp
			// 
			this._sttIp.AutoSize = true;
			this._sttIp.Location = new System.Drawing.Point(33, 62);
			this._sttIp.Name = "_sttIp";
			this._sttIp.Size = new System.Drawing.Size(59, 12);
			this._sttIp.TabIndex = 7;
			this._sttIp.Text = Languange.GetString("STR_36043", "PLCWinForm", "STR");
			// 
			// _sttPort
			// 
			this._sttPort.AutoSize = true;
			this._sttPort.Location = new System.Drawing.Point(33, 98);
			this._sttPort.Name = "_sttPort";
			this._sttPort.Size = new System.Drawing.Size(59, 12);
			this._sttPort.TabIndex = 8;
			this._sttPort.Text = Languange.GetString("STR_36044", "PLCWinForm", "STR");
			// 
			// _edtPort
			// 
			this._edtPort.BackColor = System.Drawing.Color.White;
			this._edtPort.Location = new System.Drawing.Point(131, 93);
			this._edtPort.Name = "_edtPort";
			this._edtPort.Size = new System.Drawing.Size(110, 21);
			this._edtPort.TabIndex = 9;
			this._edtPort.Text = "502";
			this._edtPort.TextChanged += new System.EventHandler(this.PortTextBox1TextChanged);
			this._edtPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EdtPortKeyPress);
			// 
			// _edtTimeOut
			// 
			this._edtTimeOut.BackColor = System.Drawing.Color.White;
			this._edtTimeOut.Location = new System.Drawing.Point(131, 129);
			this._edtTimeOut.Name = "_edtTimeOut";
			this._edtTimeOut.Size = new System.Drawing.Size(110, 21);
			this._edtTimeOut.TabIndex = 10;
			this._edtTimeOut.Text = "500";
			this._edtTimeOut.TextChanged += new System.EventHandler(this.EdtTimeOutTextChanged);
			this._edtTimeOut.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EdtTimeoutKeyPress);
			// 
			// _edtElement
			// 
			this._edtElement.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(234)))), ((int)(((byte)(242)))));
			this._edtElement.Enabled = false;
			this._edtElement.Location = new System.Drawing.Point(131, 202);
			this._edtElement.Name = "_edtElement";
			this._edtElement.Size = new System.Drawing.Size(77, 21);
			this._edtElement.TabIndex = 11;
			this._edtElement.TextChanged += new System.EventHandler(this.EdtElementTextChanged);
			this._edtElement.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EdtElementKeyPress);
			// 
			// _sttTimeOut
			// 
			this._sttTimeOut.AutoSize = true;
			this._sttTimeOut.Location = new System.Drawing.Point(33, 135);
			this._sttTimeOut.Name = "_sttTimeOut";
			this._sttTimeOut.Size = new System.Drawing.Size(95, 12);
			this._sttTimeOut.TabIndex = 12;
			this._sttTimeOut.Text = Languange.GetString("STR_36045", "PLCWinForm", "STR");
			// 
			// _cmbProtocolType
			// 
			this._cmbProtocolType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(234)))), ((int)(((byte)(242)))));
			this._cmbProtocolType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbProtocolType.FormattingEnabled = true;
			this._cmbProtocolType.Items.AddRange(new object[] {
			Languange.GetString("STR_36046", "PLCWinForm", "STR"),
			Languange.GetString("STR_36047", "PLCWinForm", "STR")});
			this._cmbProtocolType.Location = new System.Drawing.Point(131, 22);
			this._cmbProtocolType.Name = "_cmbProtocolType";
			this._cmbProtocolType.Size = new System.Drawing.Size(110, 20);
			this._cmbProtocolType.TabIndex = 14;
			this._cmbProtocolType.SelectedIndexChanged += new System.EventHandler(this.ComboBox1SelectedIndexChanged);
			// 
			// _sttProtocolType
			// 
			this._sttProtocolType.AutoSize = true;
			this._sttProtocolType.Location = new System.Drawing.Point(33, 28);
			this._sttProtocolType.Name = "_sttProtocolType";
			this._sttProtocolType.Size = new System.Drawing.Size(71, 12);
			this._sttProtocolType.TabIndex = 15;
			this._sttProtocolType.Text = Languange.GetString("STR_36048", "PLCWinForm", "STR");
			// 
			// _sttMaxNet
			// 
			this._sttMaxNet.AutoSize = true;
			this._sttMaxNet.Location = new System.Drawing.Point(33, 171);
			this._sttMaxNet.Name = "_sttMaxNet";
			this._sttMaxNet.Size = new System.Drawing.Size(83, 12);
			this._sttMaxNet.TabIndex = 17;
			this._sttMaxNet.Text = Languange.GetString("STR_36049", "PLCWinForm", "STR");
			// 
			// _edtMaxNet
			// 
			this._edtMaxNet.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(234)))), ((int)(((byte)(242)))));
			this._edtMaxNet.Enabled = false;
			this._edtMaxNet.Location = new System.Drawing.Point(131, 164);
			this._edtMaxNet.Name = "_edtMaxNet";
			this._edtMaxNet.Size = new System.Drawing.Size(110, 21);
			this._edtMaxNet.TabIndex = 18;
			this._edtMaxNet.TextChanged += new System.EventHandler(this.EdtMaxNetTextChanged);
			this._edtMaxNet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EdtMaxNetKeyPress);
			// 
			// _groupBox1
			// 
			this._groupBox1.Controls.Add(this._edtMaxNet);
			this._groupBox1.Controls.Add(this._sttMaxNet);
			this._groupBox1.Controls.Add(this._sttProtocolType);
			this._groupBox1.Controls.Add(this._cmbProtocolType);
			this._groupBox1.Controls.Add(this._sttTimeOut);
			this._groupBox1.Controls.Add(this._edtElement);
			this._groupBox1.Controls.Add(this._edtTimeOut);
			this._groupBox1.Controls.Add(this._edtPort);
			this._groupBox1.Controls.Add(this._sttPort);
			this._groupBox1.Controls.Add(this._sttIp);
			this._groupBox1.Controls.Add(this._btnElement);
			this._groupBox1.Controls.Add(this._chkElement);
			this._groupBox1.Location = new System.Drawing.Point(-3, -7);
			this._groupBox1.Name = "_groupBox1";
			this._groupBox1.Size = new System.Drawing.Size(325, 374);
			this._groupBox1.TabIndex = 10;
			this._groupBox1.TabStop = false;
			// 
			// EthernetCfgForm
			// 
			this.AcceptButton = this._butOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(234)))), ((int)(((byte)(242)))));
			this.ClientSize = new System.Drawing.Size(271, 305);
			this.Controls.Add(this._panelIpAddress);
			this.Controls.Add(this._butOK);
			this.Controls.Add(this._butCancel);
			this.Controls.Add(this._groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EthernetCfgForm";
			this.ShowIcon = false;
			this.Text = Languange.GetString("STR_36050", "PLCWinForm", "STR");
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EthernetCfgForm_FormClosing);
			this.Load += new System.EventHandler(this.InitModbusTcpLoad);
			this._groupBox1.ResumeLayout(false);
			this._groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button _butOK;
		private System.Windows.Forms.Button _butCancel;
		private System.Windows.Forms.SaveFileDialog _saveFileDialog1;
		private System.ComponentModel.BackgroundWorker _backgroundWorker1;
		private System.Windows.Forms.Panel _panelIpAddress;
		private System.Windows.Forms.CheckBox _chkElement;
		private System.Windows.Forms.Button _btnElement;
		private System.Windows.Forms.Label _sttIp;
		private System.Windows.Forms.Label _sttPort;
		private System.Windows.Forms.TextBox _edtPort;
		private System.Windows.Forms.TextBox _edtTimeOut;
		private System.Windows.Forms.TextBox _edtElement;
		private System.Windows.Forms.Label _sttTimeOut;
		private System.Windows.Forms.ComboBox _cmbProtocolType;
		private System.Windows.Forms.Label _sttProtocolType;
		private System.Windows.Forms.Label _sttMaxNet;
		private System.Windows.Forms.TextBox _edtMaxNet;
		private System.Windows.Forms.GroupBox _groupBox1;
	}
}
