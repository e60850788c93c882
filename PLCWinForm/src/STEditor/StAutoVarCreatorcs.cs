/*
 * Runs a fixed-size dialog in which the user sets scope, data type, initial value, flags and
 * comment for the variables in a grid. The grid is bound to a DataTable, and the dialog then
 * declares those variables in one of two ways. Before showing the dialog, the caller sets
 * TableHandle, TabIndex, ParentForm, LineNumber and LineText and calls Init. On OK, btnOk_Click
 * turns every row into two parallel lists: one for the native variable table and one for the
 * parent editor. TabIndex chooses which list is used. The parent editor is then asked to rewrite
 * the source line for names whose scope changed.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using DevExpress.XtraEditors.Repository;
using PLCWinForm.Base;

namespace PLCWinForm.STEditor
{
    public partial class StAutoVarCreatorcs : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// InitConfig must run after InitializeComponent, because it hooks events on the repository
        /// items and grid view that InitializeComponent creates.
        /// </summary>
        public StAutoVarCreatorcs()
        {
            InitializeComponent();
            InitConfig();
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
        }
        #region Variable

        /// <summary>
        /// Native table pointer handed to autoCreateVarList; IntPtr.Zero means no native table, so
        /// the native path is skipped.
        /// </summary>
        private IntPtr _tableHandle;

        public IntPtr TableHandle
        {
            get { return _tableHandle; }
            set { _tableHandle = value; }
        }

        private int _tableIndex;
        /// <summary>
        /// Selects the target: 0 writes through the native table at TableHandle, 1 goes through the
        /// parent STEditorControl, and any other value declares nothing.
        /// </summary>
        public int TabIndex
        {
            get { return _tableIndex; }
            set { _tableIndex = value; }
        }

        /// <summary>
        /// Together with LineText, passed to ReplaceGlobalVar after OK so the parent editor can
        /// rewrite that source line.
        /// </summary>
        private int _lineNumber;
        public int LineNumber
        {
            get { return _lineNumber; }
            set { _lineNumber = value; }
        }

        private string _lineText;
        public string LineText
        {
            get { return _lineText; }
            set { _lineText = value; }
        }

        /// <summary>
        /// Used only when it is an STEditorControl; any other control, or null, skips both the
        /// editor path and the line rewrite.
        /// </summary>
        private Control _parentForm;
        public Control ParentForm
        {
            get { return _parentForm; }
            set { _parentForm = value; }
        }

        /// <summary>
        /// One popup is shared by all rows: ShowingEditor loads the focused cell's comment into the
        /// rich text box, and the popup's Closed handler writes it back.
        /// </summary>
        private DevExpress.XtraEditors.PopupContainerControl _commentPopup;
        private RichTextBox _commentRichText;
        #endregion
        /// <summary>
        /// nType picks the scope choices: 1, 34 and 35 offer VAR and VAR_GLOBAL, 8 offers all six
        /// scopes, 9 offers the same without VAR_TEMP, and any other value leaves the scope list
        /// empty. The type list is refilled from StCheck.ValidTypes, and the method always returns
        /// 0.
        /// </summary>
        public int Init(int nType)
        {
            scopeCombox.Items.Clear();
            switch (nType)
            {
                case 1:
                case 34:
                case 35:
                    scopeCombox.Items.Add("VAR");
                    scopeCombox.Items.Add("VAR_GLOBAL");
                    break;
                case 8:
                    scopeCombox.Items.Add("VAR");
                    scopeCombox.Items.Add("VAR_INPUT");
                    scopeCombox.Items.Add("VAR_OUTPUT");
                    scopeCombox.Items.Add("VAR_IN_OUT");
                    scopeCombox.Items.Add("VAR_TEMP");
                    scopeCombox.Items.Add("VAR_GLOBAL");
                    break;
                case 9:
                    scopeCombox.Items.Add("VAR");
                    scopeCombox.Items.Add("VAR_INPUT");
                    scopeCombox.Items.Add("VAR_OUTPUT");
                    scopeCombox.Items.Add("VAR_IN_OUT");
                    scopeCombox.Items.Add("VAR_GLOBAL");
                    break;
            }
            //添加数据类型
            typeCombox.Items.Clear();
            foreach (string t in StCheck.ValidTypes)
                typeCombox.Items.Add(t);
            return 0;
        }
        public void setDefaultButton()
        {
            // Giving the OK button focus lets the Enter key press it.
            this.ActiveControl = button1;
        }
        /// <summary>
        /// Declares one plain VAR variable straight away, without the grid, using the same TabIndex
        /// routing as btnOk_Click. Unlike btnOk_Click, it does not rewrite the source line or close
        /// the form, and it always returns 0.
        /// </summary>
        public unsafe int CreateVar(string sDataType, string sVarName)
        {
            List<PlcBridge.ManagedVariableInfo> list_OfVars = new List<PlcBridge.ManagedVariableInfo>();
            List<VarTableInfo> varinfo = new List<VarTableInfo>();
            VarTableInfo temp = new VarTableInfo();
            temp.BlockType = "VAR";
            temp.Name = sVarName;
            temp.DataType = sDataType;
            varinfo.Add(temp);
            PlcBridge.ManagedVariableInfo t1 = new PlcBridge.ManagedVariableInfo(temp.Name, temp.DataType, temp.BlockType, temp.InitValue, temp.Comment);
            list_OfVars.Add(t1);
            STEditorControl pteParentForm = _parentForm as STEditorControl;
            if (TabIndex == 0 && TableHandle != IntPtr.Zero)
            {
                PlcBridge.ManageWrapper.autoCreateVarList(list_OfVars, TableHandle.ToPointer());
            }
            else if (TabIndex == 1 && pteParentForm != null)
            {
                pteParentForm.AutoCreateVars(varinfo);
                pteParentForm.UpdateDeclare();
            }
            return 0;
        }
        private void InitConfig()
        {
            TableHandle = IntPtr.Zero;
            TabIndex = 0;
            _parentForm = null;
            //初始化一个弹出注释的控件
            _commentPopup = new DevExpress.XtraEditors.PopupContainerControl();
            _commentRichText = new RichTextBox();
            _commentPopup.Controls.Add(_commentRichText);
            _commentRichText.Dock = DockStyle.Fill;
            _commentRichText.BorderStyle = BorderStyle.None;
            _commentRichText.KeyDown += CommentRichText_KeyDown;
            // The 128-character cap matches the length check in CommentRichText_KeyDown, which
            // stops Ctrl+Enter from adding a line break once the cap is reached.
            _commentRichText.MaxLength = 128;
            Label msgTips = new Label();
            msgTips.Text = Languange.GetString("STR_36136", "PLCWinForm", "STR");
            msgTips.BorderStyle = BorderStyle.None;
            msgTips.Dock = DockStyle.Bottom;
            msgTips.AutoSize = true;
            msgTips.ForeColor = Color.Gray;
            msgTips.Padding = new Padding(0, 5, 0, 0);
            _commentPopup.Controls.Add(msgTips);
            _commentPopup.Size = new Size(200, 100);
            _commentPopup.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            // Without this handler, edits made in the popup would never reach the grid, because
            // CustomGridView discards the popup editor's own value.
            _commentControl.Closed += _commentControl_Closed;
            _commentControl.PopupControl = _commentPopup;
            //注册ComboBox的EditValueChanged事件
            typeCombox.EditValueChanged += TypeCombox_EditValueChanged;
            //设置窗体不允许改变大小
            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            //设置成只读（不允许用户输入）
            scopeCombox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            typeCombox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            //设置皮肤
            LookAndFeel.SkinName = DevExpress.LookAndFeel.SkinStyle.VisualStudio2013Blue;
            LookAndFeel.UseDefaultLookAndFeel = false;
            FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Shadow;
            // ShowingEditor replaces the normal in-cell editing of the InitCol and CommentCol
            // columns.
            varDefineView.ShowingEditor += VarDefineView_ShowingEditor;
            varDefineView.CustomRowCellEdit += VarDefineView_CustomRowCellEdit;
            CancelButton = button2;
        }
        private void _commentControl_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
            // Cancel-mode closes, and closes that happen when no cell is being edited, leave the
            // cell unchanged. Otherwise the comment is written to the focused cell, which is the
            // comment cell that opened the popup.
            if (varDefineView == null || !varDefineView.IsEditing || e.CloseMode == DevExpress.XtraEditors.PopupCloseMode.Cancel)
            {
                return;
            }
            varDefineView.SetRowCellValue(varDefineView.FocusedRowHandle, varDefineView.FocusedColumn, _commentRichText.Text);
        }

        private void VarDefineView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
        }

        /// <summary>
        /// Negative row handles, which the grid uses for rows that are not data rows, are skipped.
        /// </summary>
        private void TypeCombox_EditValueChanged(object sender, EventArgs e)
        {
            // An initial value given for the old type may not fit the new one, so it is cleared.
            if (varDefineView.FocusedRowHandle >= 0)
            {
                varDefineView.SetFocusedRowCellValue("InitCol", string.Empty);
            }
        }

        /// <summary>
        /// For InitCol, the in-cell editor is cancelled and the native initial-value dialog opens
        /// instead. It receives the row's name and type, with the current value passed by ref, and
        /// a result of 0 or more writes the edited value back. For CommentCol, the popup box is
        /// preloaded with the cell text and the caret is placed at its end.
        /// </summary>
        private void VarDefineView_ShowingEditor(object sender, CancelEventArgs e)
        {
            if (varDefineView.FocusedColumn.FieldName == "InitCol")
            {
                e.Cancel = true;
                var varName = varDefineView.GetFocusedRowCellValue("VarNameCol")?.ToString();
                if (varName == null) varName = string.Empty;
                var varType = varDefineView.GetFocusedRowCellValue("TypeCol")?.ToString() ?? string.Empty;
                var varInitValue = varDefineView.GetFocusedRowCellValue("InitCol")?.ToString() ?? string.Empty;
                if (PlcBridge.ManageWrapper.showVarInitValDlg(varName, varType, ref varInitValue) >= 0)
                {
                    varDefineView.SetFocusedRowCellValue("InitCol", varInitValue);
                }
            }
            else if (varDefineView.FocusedColumn.FieldName == "CommentCol")
            {
                _commentRichText.Text = varDefineView.GetFocusedValue().ToString();
                _commentRichText.SelectionStart = _commentRichText.TextLength;
                _commentRichText.Focus();
            }
        }

        /// <summary>
        /// Ctrl+Enter inserts a line break at the caret, but only while the text is under 128
        /// characters. A plain Enter, with no modifier keys, hides the popup instead. Both suppress
        /// the key so the box gets no extra input.
        /// </summary>
        private void CommentRichText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.Return)
            {
                if (_commentRichText.Text.Length < 128)
                {
                    int currentPos = _commentRichText.SelectionStart;
                    int textLen = _commentRichText.Text.Length;
                    _commentRichText.Text = _commentRichText.Text.Insert(currentPos, Environment.NewLine);
                    // The caret moves by the measured growth in length, not by the length of the
                    // inserted string, because the control may store the line break with a
                    // different length. For example, "ab" with the caret at 1 puts the caret just
                    // after the new break.
                    _commentRichText.SelectionStart = currentPos + (_commentRichText.Text.Length - textLen);
                    _commentRichText.Focus();
                    e.SuppressKeyPress = true;
                }
            }
            else if (!e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.Return)
            {
                // Hiding the window that hosts the box ends comment entry.
                _commentPopup.Parent?.Hide();
                e.SuppressKeyPress = true;
            }
        }

        #region UI Event
        /// <summary>
        /// Every row becomes both a ManagedVariableInfo and a VarTableInfo. The DataTable must
        /// contain the columns ScopeCol, VarNameCol, TypeCol, InitCol, FlagCol, InitScopeCol and
        /// CommentCol, because the DataRow indexer throws for a missing column. DBNull cells turn
        /// into empty strings through ToString.
        /// </summary>
        private unsafe void btnOk_Click(object sender, EventArgs e)
        {
            List<PlcBridge.ManagedVariableInfo> varlist = new List<PlcBridge.ManagedVariableInfo>();
            List<VarTableInfo> varinfo = new List<VarTableInfo>();
            List<string> listGlobalVarName = new List<string>();
            List<string> listLocalVarName = new List<string>();
            VarTableInfo temp;
            DataTable dt = varDefineGrid.DataSource as DataTable;
            if (dt == null)
                return;
            foreach (DataRow varVarible in dt.Rows)
            {
                temp = new VarTableInfo();
                string varType = varVarible["ScopeCol"]?.ToString() ?? string.Empty;
                string name = varVarible["VarNameCol"]?.ToString() ?? string.Empty;
                string varTypes = varVarible["TypeCol"]?.ToString() ?? string.Empty;
                string initValue = varVarible["InitCol"]?.ToString() ?? string.Empty;
                // The checked combo joins its choices with commas, so "RETAIN, PERSISTENT" becomes
                // "RETAIN  PERSISTENT". Below, this is appended to the scope, for example
                // "VAR_GLOBAL RETAIN  PERSISTENT".
                string flag = varVarible["FlagCol"]?.ToString().Replace(",", string.Empty) ?? string.Empty;
                string scope = varVarible["InitScopeCol"]?.ToString();
                if (scope == null) scope = string.Empty;
                if (!string.IsNullOrEmpty(flag))
                {
                    varType = varType + " " + flag;
                }
                // Only names whose combined scope differs from InitScopeCol are listed for the
                // line rewrite. For example, "VAR" changed to "VAR_GLOBAL" goes to the global
                // list. "VAR" with RETAIN added becomes "VAR RETAIN", which no longer equals
                // "VAR", so it goes to the local list.
                if (scope != varType)
                {
                    if (varType.Contains("VAR_GLOBAL"))
                    {
                        listGlobalVarName.Add(name);
                    }
                    else
                        listLocalVarName.Add(name);
                }
                string comment = varVarible["CommentCol"]?.ToString() ?? string.Empty;
                // Argument order is name, data type, scope with flags, initial value, comment.
                PlcBridge.ManagedVariableInfo parram = new PlcBridge.ManagedVariableInfo(name, varTypes, varType, initValue, comment);
                temp.BlockType = varType;
                temp.Name = name;
                temp.DataType = varTypes;
                temp.InitValue = initValue;
                temp.Flag = flag;
                temp.Comment = comment;
                //插入一行
                varlist.Add(parram);
                varinfo.Add(temp);
            }
            STEditorControl pteParentForm = _parentForm as STEditorControl;
            if (TabIndex == 0 && TableHandle != IntPtr.Zero)
            {
                PlcBridge.ManageWrapper.autoCreateVarList(varlist, TableHandle.ToPointer());
            }
            else if (TabIndex == 1 && pteParentForm != null)
            {
                pteParentForm.AutoCreateVars(varinfo);
                pteParentForm.UpdateDeclare();
            }

            // A property cannot be passed by ref, so a local copy is used. Both calls share it, so
            // the second call sees the first call's edits; LineText itself stays unchanged. The
            // final argument is false for the global names and true for the local names.
            if (pteParentForm != null)
            {
                var lineText = LineText;
                pteParentForm.ReplaceGlobalVar(listGlobalVarName, LineNumber, ref lineText, false);
                pteParentForm.ReplaceGlobalVar(listLocalVarName, LineNumber, ref lineText, true);
            }
            // The form closes whichever target was used, including when neither one was.
            this.Close();
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            // button2 also carries DialogResult.Cancel and is the form's CancelButton, so Esc
            // takes this path too.
            this.Close();
        }
        #endregion


        #region 自动生成变量窗口定义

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

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StAutoVarCreatorcs));
            this.varDefineGrid = new DevExpress.XtraGrid.GridControl();
            this.varDefineView = new StAutoVarCreatorcs.CustomGridView();
            this.scopeCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.scopeCombox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.varNameCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.varNameTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.typeCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.typeCombox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.initCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.initTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.initComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
            this.flagCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.flagComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
            this.commentCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.varNameEdit = new DevExpress.XtraEditors.Repository.RepositoryItemFontEdit();
            this.repositoryItemFontEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemFontEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemRichTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this._commentControl = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            ((System.ComponentModel.ISupportInitialize)(this.varDefineGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.varDefineView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scopeCombox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.varNameTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeCombox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.initTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.initComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flagComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.varNameEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemFontEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRichTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._commentControl)).BeginInit();
            this.SuspendLayout();
            // 
            // varDefineGrid
            // 
            this.varDefineGrid.Location = new System.Drawing.Point(12, 4);
            this.varDefineGrid.MainView = this.varDefineView;
            this.varDefineGrid.Name = "varDefineGrid";
            this.varDefineGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.scopeCombox,
            this.varNameEdit,
            this.typeCombox,
            this.repositoryItemFontEdit1,
            this.repositoryItemCheckEdit1,
            this.repositoryItemRichTextEdit1,
            this.flagComboBox,
            this.initTextEdit1,
            this.varNameTextEdit,
            this.repositoryItemPopupContainerEdit1,
            this.initComboBox});
            this.varDefineGrid.Size = new System.Drawing.Size(631, 295);
            this.varDefineGrid.TabStop = false;
            this.varDefineGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.varDefineView});
            // 
            // varDefineView
            // 
            this.varDefineView.Appearance.FocusedRow.BackColor = System.Drawing.Color.DodgerBlue;
            this.varDefineView.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.varDefineView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.varDefineView.Appearance.FocusedRow.Options.UseForeColor = true;
            this.varDefineView.Appearance.SelectedRow.BackColor = System.Drawing.Color.DodgerBlue;
            this.varDefineView.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.varDefineView.Appearance.SelectedRow.Options.UseBackColor = true;
            this.varDefineView.Appearance.SelectedRow.Options.UseForeColor = true;
            this.varDefineView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.scopeCol,
            this.varNameCol,
            this.typeCol,
            this.initCol,
            this.flagCol,
            this.commentCol});
            this.varDefineView.GridControl = this.varDefineGrid;
            this.varDefineView.Name = "varDefineView";
            this.varDefineView.OptionsCustomization.AllowColumnMoving = false;
            this.varDefineView.OptionsCustomization.AllowColumnResizing = false;
            this.varDefineView.OptionsCustomization.AllowFilter = false;
            this.varDefineView.OptionsCustomization.AllowGroup = false;
            this.varDefineView.OptionsCustomization.AllowQuickHideColumns = false;
            this.varDefineView.OptionsView.ShowGroupPanel = false;
            // 
            // scopeCol
            // 
            this.scopeCol.Caption = Languange.GetString("STR_36128", "PLCWinForm", "STR");
            this.scopeCol.ColumnEdit = this.scopeCombox;
            this.scopeCol.FieldName = "ScopeCol";
            this.scopeCol.Name = "scopeCol";
            this.scopeCol.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.scopeCol.OptionsFilter.AllowFilter = false;
            this.scopeCol.Visible = true;
            this.scopeCol.VisibleIndex = 0;
            // 
            // scopeCombox
            // 
            this.scopeCombox.AutoHeight = false;
            this.scopeCombox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.scopeCombox.Name = "scopeCombox";
            // 
            // varNameCol
            // 
            this.varNameCol.AppearanceCell.BackColor = System.Drawing.Color.LightGray;
            this.varNameCol.AppearanceCell.ForeColor = System.Drawing.Color.White;
            this.varNameCol.AppearanceCell.Options.UseBackColor = true;
            this.varNameCol.AppearanceCell.Options.UseForeColor = true;
            this.varNameCol.Caption = Languange.GetString("STR_36129", "PLCWinForm", "STR");
            this.varNameCol.ColumnEdit = this.varNameTextEdit;
            this.varNameCol.FieldName = "VarNameCol";
            this.varNameCol.Name = "varNameCol";
            this.varNameCol.OptionsColumn.AllowEdit = false;
            this.varNameCol.OptionsColumn.AllowFocus = false;
            this.varNameCol.OptionsFilter.AllowAutoFilter = false;
            this.varNameCol.Visible = true;
            this.varNameCol.VisibleIndex = 1;
            // 
            // varNameTextEdit
            // 
            this.varNameTextEdit.AutoHeight = false;
            this.varNameTextEdit.Name = "varNameTextEdit";
            // 
            // typeCol
            // 
            this.typeCol.Caption = Languange.GetString("STR_36130", "PLCWinForm", "STR");
            this.typeCol.ColumnEdit = this.typeCombox;
            this.typeCol.FieldName = "TypeCol";
            this.typeCol.Name = "typeCol";
            this.typeCol.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.typeCol.Visible = true;
            this.typeCol.VisibleIndex = 2;
            // 
            // typeCombox
            // 
            this.typeCombox.AutoHeight = false;
            this.typeCombox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.typeCombox.Name = "typeCombox";
            // 
            // initCol
            // 
            this.initCol.Caption = Languange.GetString("STR_36131", "PLCWinForm", "STR");
            this.initCol.ColumnEdit = this.initComboBox;
            this.initCol.FieldName = "InitCol";
            this.initCol.Name = "initCol";
            this.initCol.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.initCol.Visible = true;
            this.initCol.VisibleIndex = 3;
            // 
            // initTextEdit1
            // 
            this.initTextEdit1.AutoHeight = false;
            this.initTextEdit1.Name = "initTextEdit1";
            // 
            // initComboBox
            // 
            this.initComboBox.AutoHeight = false;
            this.initComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            this.initComboBox.PopupSizeable = false;
            this.initComboBox.ShowPopupCloseButton = false;
            this.initComboBox.SelectAllItemVisible = false;
            this.initComboBox.Name = "initComboBox";
            // 
            // flagCol
            // 
            this.flagCol.Caption = Languange.GetString("STR_36132", "PLCWinForm", "STR");
            this.flagCol.ColumnEdit = this.flagComboBox;
            this.flagCol.FieldName = "FlagCol";
            this.flagCol.Name = "flagCol";
            this.flagCol.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.flagCol.Visible = true;
            this.flagCol.VisibleIndex = 4;
            // 
            // flagComboBox
            // 
            this.flagComboBox.AutoHeight = false;
            this.flagComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.flagComboBox.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("CONSTANT"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("RETAIN"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("PERSISTENT")});
            this.flagComboBox.PopupSizeable = false;
            this.flagComboBox.ShowButtons = false;
            this.flagComboBox.ShowPopupCloseButton = false;
            this.flagComboBox.SelectAllItemVisible = false;
            this.flagComboBox.Name = "flagComboBox";
            // 
            // commentCol
            // 
            this.commentCol.Caption = Languange.GetString("STR_36133", "PLCWinForm", "STR");
            this.commentCol.ColumnEdit = this._commentControl;
            this.commentCol.FieldName = "CommentCol";
            this.commentCol.Name = "commentCol";
            this.commentCol.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.commentCol.Visible = true;
            this.commentCol.VisibleIndex = 5;
            // 
            // repositoryItemPopupContainerEdit1
            // 
            this.repositoryItemPopupContainerEdit1.AutoHeight = false;
            this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            // 
            // varNameEdit
            // 
            this.varNameEdit.AutoHeight = false;
            this.varNameEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.varNameEdit.Name = "varNameEdit";
            // 
            // repositoryItemFontEdit1
            // 
            this.repositoryItemFontEdit1.AutoHeight = false;
            this.repositoryItemFontEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemFontEdit1.Name = "repositoryItemFontEdit1";
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemRichTextEdit1
            // 
            this.repositoryItemRichTextEdit1.Name = "repositoryItemRichTextEdit1";
            this.repositoryItemRichTextEdit1.ShowCaretInReadOnly = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(432, 312);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(98, 30);
            this.button1.TabIndex = 0;
            this.button1.Text = Languange.GetString("STR_36134", "PLCWinForm", "STR");
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // button2
            // 
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Location = new System.Drawing.Point(545, 312);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(98, 30);
            this.button2.TabIndex = 1;
            this.button2.Text = Languange.GetString("STR_36135", "PLCWinForm", "STR");
            this.button2.UseVisualStyleBackColor = true;
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // _commentControl
            // 
            this._commentControl.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._commentControl.Name = "_commentControl";
            this._commentControl.ShowPopupCloseButton = false;
            this._commentControl.PopupSizeable = false;
            // 
            // StAutoVarCreatorcs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 354);
            this.Controls.Add(this.varDefineGrid);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.IconOptions.Image = ((System.Drawing.Image)(resources.GetObject("StAutoVarCreatorcs.IconOptions.Image")));
            this.Name = "StAutoVarCreatorcs";
            this.Text = Languange.GetString("STR_36127", "PLCWinForm", "STR");
            ((System.ComponentModel.ISupportInitialize)(this.varDefineGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.varDefineView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scopeCombox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.varNameTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeCombox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.initTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.initComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flagComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.varNameEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemFontEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRichTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._commentControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
        /// <summary>
        /// CustomGridView
        /// </summary>
        public class CustomGridView : DevExpress.XtraGrid.Views.Grid.GridView
        {
            /// <summary>
            /// For CommentCol, the popup editor's value is ignored and the cell's current value is
            /// returned. This means the comment is written only by _commentControl_Closed; every
            /// other column passes its edited value through.
            /// </summary>
            protected override object ExtractEditingValue(DevExpress.XtraGrid.Columns.GridColumn column, object editingValue)
            {
                if (column.FieldName == "CommentCol")
                {
                    this.EditingValue = this.GetRowCellValue(this.FocusedRowHandle, "CommentCol");
                    return this.EditingValue;
                }
                return editingValue;
            }
        }
        #endregion
    }
}
