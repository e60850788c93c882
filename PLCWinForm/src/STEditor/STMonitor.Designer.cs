namespace PLCWinForm.STEditor
{
    partial class StMonitor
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            MonitorTree = new DevExpress.XtraTreeList.TreeList();
            varCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            typeCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            monitorCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            readyCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            fullNameCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            fullNameAliasCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            readCountCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            jinzhiCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            refFlagCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            selecAll = new DevExpress.XtraBars.BarButtonItem();
            addToMonitor = new DevExpress.XtraBars.BarButtonItem();
            behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(components);
            popupMenu1 = new DevExpress.XtraBars.PopupMenu(components);
            bar1 = new DevExpress.XtraBars.Bar();
            bar2 = new DevExpress.XtraBars.Bar();
            bar3 = new DevExpress.XtraBars.Bar();
            ((System.ComponentModel.ISupportInitialize)MonitorTree).BeginInit();
            ((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)behaviorManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupMenu1).BeginInit();
            SuspendLayout();
            // 
            // MonitorTree
            // 
            MonitorTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { varCol, typeCol, monitorCol, readyCol, fullNameCol, readCountCol, jinzhiCol, fullNameAliasCol, refFlagCol });
            MonitorTree.Dock = System.Windows.Forms.DockStyle.Fill;
            MonitorTree.Location = new System.Drawing.Point(0, 0);
            MonitorTree.LookAndFeel.SkinName = "Office 2016 Colorful";
            MonitorTree.LookAndFeel.UseDefaultLookAndFeel = false;
            MonitorTree.MenuManager = barManager1;
            MonitorTree.Name = "MonitorTree";
            MonitorTree.OptionsBehavior.EditorShowMode = DevExpress.XtraTreeList.TreeListEditorShowMode.MouseDownFocused;
            MonitorTree.OptionsMenu.EnableColumnMenu = false;
            MonitorTree.OptionsMenu.EnableFooterMenu = false;
            MonitorTree.OptionsMenu.EnableNodeMenu = false;
            MonitorTree.OptionsMenu.ShowAddNodeItems = DevExpress.Utils.DefaultBoolean.False;
            MonitorTree.OptionsMenu.ShowAutoFilterRowItem = false;
            MonitorTree.OptionsMenu.ShowExpandCollapseItems = false;
            MonitorTree.OptionsSelection.MultiSelect = true;
            MonitorTree.Size = new System.Drawing.Size(680, 529);
            MonitorTree.TabIndex = 0;
            MonitorTree.ViewStyle = DevExpress.XtraTreeList.TreeListViewStyle.TableView;
            MonitorTree.CustomNodeCellEdit += MonitorTree_CustomNodeCellEdit;
            MonitorTree.BeforeCollapse += MonitorTree_BeforeCollapse;
            MonitorTree.AfterExpand += MonitorTree_AfterExpand;
            MonitorTree.ShownEditor += MonitorTree_ShownEditor;
            MonitorTree.CellValueChanged += MonitorTree_CellValueChanged;
            MonitorTree.DoubleClick += MonitorTree_DoubleClick;
            MonitorTree.MouseClick += MonitorTree_MouseClick;
            // 
            // varCol
            // 
            varCol.AppearanceCell.BorderColor = System.Drawing.Color.White;
            varCol.AppearanceCell.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            varCol.AppearanceCell.Options.UseBorderColor = true;
            varCol.AppearanceCell.Options.UseFont = true;
            varCol.Caption = Base.Languange.GetString("STR_36020");
            varCol.FieldName = "VarName";
            varCol.Name = "varCol";
            varCol.OptionsColumn.AllowEdit = false;
            varCol.OptionsColumn.AllowMove = false;
            varCol.OptionsColumn.AllowMoveToCustomizationForm = false;
            varCol.OptionsColumn.AllowSort = false;
            varCol.OptionsFilter.AllowAutoFilter = false;
            varCol.OptionsFilter.AllowFilter = false;
            varCol.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            varCol.Visible = true;
            varCol.VisibleIndex = 0;
            varCol.Width = 146;
            // 
            // typeCol
            // 
            typeCol.AppearanceCell.Font = new System.Drawing.Font("宋体", 10F);
            typeCol.AppearanceCell.ForeColor = System.Drawing.Color.Blue;
            typeCol.AppearanceCell.Options.UseFont = true;
            typeCol.AppearanceCell.Options.UseForeColor = true;
            typeCol.Caption = Base.Languange.GetString("STR_36021");
            typeCol.FieldName = "TypeName";
            typeCol.Name = "typeCol";
            typeCol.OptionsColumn.AllowEdit = false;
            typeCol.OptionsColumn.AllowMove = false;
            typeCol.OptionsColumn.AllowMoveToCustomizationForm = false;
            typeCol.OptionsColumn.AllowSort = false;
            typeCol.OptionsFilter.AllowAutoFilter = false;
            typeCol.OptionsFilter.AllowFilter = false;
            typeCol.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            typeCol.Visible = true;
            typeCol.VisibleIndex = 1;
            typeCol.Width = 169;
            // 
            // monitorCol
            // 
            monitorCol.AppearanceCell.Font = new System.Drawing.Font("宋体", 10F);
            monitorCol.AppearanceCell.ForeColor = System.Drawing.Color.Gray;
            monitorCol.AppearanceCell.Options.UseFont = true;
            monitorCol.AppearanceCell.Options.UseForeColor = true;
            monitorCol.Caption = Base.Languange.GetString("STR_36022");
            monitorCol.FieldName = "MonitorValue";
            monitorCol.Name = "monitorCol";
            monitorCol.OptionsColumn.AllowEdit = false;
            monitorCol.OptionsColumn.AllowMove = false;
            monitorCol.OptionsColumn.AllowMoveToCustomizationForm = false;
            monitorCol.OptionsColumn.AllowSort = false;
            monitorCol.OptionsFilter.AllowAutoFilter = false;
            monitorCol.OptionsFilter.AllowFilter = false;
            monitorCol.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            monitorCol.Visible = true;
            monitorCol.VisibleIndex = 2;
            monitorCol.Width = 170;
            // 
            // readyCol
            // 
            readyCol.AppearanceCell.Font = new System.Drawing.Font("宋体", 10F);
            readyCol.AppearanceCell.Options.UseFont = true;
            readyCol.Caption = Base.Languange.GetString("STR_36023");
            readyCol.FieldName = "ReadyValue";
            readyCol.Name = "readyCol";
            readyCol.OptionsColumn.AllowMove = false;
            readyCol.OptionsColumn.AllowMoveToCustomizationForm = false;
            readyCol.OptionsColumn.AllowSort = false;
            readyCol.OptionsFilter.AllowAutoFilter = false;
            readyCol.OptionsFilter.AllowFilter = false;
            readyCol.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            readyCol.Width = 170;
            // 
            // fullNameCol
            // 
            fullNameCol.Caption = "FullNAme";
            fullNameCol.FieldName = "FullName";
            fullNameCol.MinWidth = 16;
            fullNameCol.Name = "fullNameCol";
            fullNameCol.OptionsColumn.AllowEdit = false;
            fullNameCol.OptionsColumn.AllowFocus = false;
            fullNameCol.OptionsColumn.AllowMove = false;
            fullNameCol.OptionsColumn.AllowMoveToCustomizationForm = false;
            fullNameCol.OptionsColumn.AllowSize = false;
            fullNameCol.OptionsColumn.AllowSort = false;
            fullNameCol.OptionsColumn.ReadOnly = true;
            fullNameCol.OptionsFilter.AllowAutoFilter = false;
            fullNameCol.OptionsFilter.AllowFilter = false;
            fullNameCol.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            fullNameCol.Width = 16;
            // 
            // readCountCol
            // 
            readCountCol.Caption = "ReadCount";
            readCountCol.FieldName = "ReadCount";
            readCountCol.MinWidth = 16;
            readCountCol.Name = "readCountCol";
            readCountCol.OptionsColumn.AllowEdit = false;
            readCountCol.OptionsColumn.AllowFocus = false;
            readCountCol.OptionsColumn.AllowMove = false;
            readCountCol.OptionsColumn.AllowMoveToCustomizationForm = false;
            readCountCol.OptionsColumn.AllowSize = false;
            readCountCol.OptionsColumn.AllowSort = false;
            readCountCol.OptionsColumn.ReadOnly = true;
            readCountCol.OptionsFilter.AllowAutoFilter = false;
            readCountCol.OptionsFilter.AllowFilter = false;
            readCountCol.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            readCountCol.Width = 16;
            // 
            // jinzhiCol
            // 
            jinzhiCol.Caption = "JinZhi";
            jinzhiCol.FieldName = "JinZhi";
            jinzhiCol.MinWidth = 16;
            jinzhiCol.Name = "jinzhiCol";
            jinzhiCol.OptionsColumn.AllowEdit = false;
            jinzhiCol.OptionsColumn.AllowFocus = false;
            jinzhiCol.OptionsColumn.AllowMove = false;
            jinzhiCol.OptionsColumn.AllowMoveToCustomizationForm = false;
            jinzhiCol.OptionsColumn.AllowSize = false;
            jinzhiCol.OptionsColumn.AllowSort = false;
            jinzhiCol.OptionsColumn.ReadOnly = true;
            jinzhiCol.OptionsFilter.AllowAutoFilter = false;
            jinzhiCol.OptionsFilter.AllowFilter = false;
            jinzhiCol.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            jinzhiCol.Width = 16;
            // 
            // fullNameAliasCol
            // 
            fullNameAliasCol.Caption = "FullNAmeAlias";
            fullNameAliasCol.FieldName = "FullNameAlias";
            fullNameAliasCol.MinWidth = 16;
            fullNameAliasCol.Name = "fullNameAliasCol";
            fullNameAliasCol.OptionsColumn.AllowEdit = false;
            fullNameAliasCol.OptionsColumn.AllowFocus = false;
            fullNameAliasCol.OptionsColumn.AllowMove = false;
            fullNameAliasCol.OptionsColumn.AllowMoveToCustomizationForm = false;
            fullNameAliasCol.OptionsColumn.AllowSize = false;
            fullNameAliasCol.OptionsColumn.AllowSort = false;
            fullNameAliasCol.OptionsColumn.ReadOnly = true;
            fullNameAliasCol.OptionsFilter.AllowAutoFilter = false;
            fullNameAliasCol.OptionsFilter.AllowFilter = false;
            fullNameAliasCol.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            fullNameAliasCol.Width = 16;
            // 
            // refFlagCol
            // 
            refFlagCol.Caption = "RefFalg";
            refFlagCol.FieldName = "RefFalg";
            refFlagCol.MinWidth = 16;
            refFlagCol.Name = "refFlagCol";
            refFlagCol.OptionsColumn.AllowEdit = false;
            refFlagCol.OptionsColumn.AllowFocus = false;
            refFlagCol.OptionsColumn.AllowMove = false;
            refFlagCol.OptionsColumn.AllowMoveToCustomizationForm = false;
            refFlagCol.OptionsColumn.AllowSize = false;
            refFlagCol.OptionsColumn.AllowSort = false;
            refFlagCol.OptionsColumn.ReadOnly = true;
            refFlagCol.OptionsFilter.AllowAutoFilter = false;
            refFlagCol.OptionsFilter.AllowFilter = false;
            refFlagCol.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            refFlagCol.Width = 16;
            // 
            // barManager1
            // 
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { selecAll, addToMonitor });
            barManager1.MaxItemId = 22;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Manager = barManager1;
            barDockControlTop.Size = new System.Drawing.Size(680, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point(0, 529);
            barDockControlBottom.Manager = barManager1;
            barDockControlBottom.Size = new System.Drawing.Size(680, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            barDockControlLeft.Manager = barManager1;
            barDockControlLeft.Size = new System.Drawing.Size(0, 529);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point(680, 0);
            barDockControlRight.Manager = barManager1;
            barDockControlRight.Size = new System.Drawing.Size(0, 529);
            // 
            // selecAll
            // 
            selecAll.Caption = Base.Languange.GetString("STR_36024");
            selecAll.Id = 17;
            selecAll.Name = "selecAll";
            selecAll.ItemClick += SelecAll_ItemClick;
            // 
            // addToMonitor
            // 
            addToMonitor.Caption = Base.Languange.GetString("STR_36025");
            addToMonitor.Id = 21;
            addToMonitor.Name = "addToMonitor";
            // 
            // popupMenu1
            // 
            popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(selecAll), new DevExpress.XtraBars.LinkPersistInfo(addToMonitor) });
            popupMenu1.Manager = barManager1;
            popupMenu1.MenuAppearance.AppearanceMenu.Disabled.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            popupMenu1.MenuAppearance.AppearanceMenu.Disabled.BorderColor = System.Drawing.Color.Aqua;
            popupMenu1.MenuAppearance.AppearanceMenu.Disabled.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            popupMenu1.MenuAppearance.AppearanceMenu.Disabled.Options.UseBackColor = true;
            popupMenu1.MenuAppearance.AppearanceMenu.Disabled.Options.UseBorderColor = true;
            popupMenu1.MenuAppearance.AppearanceMenu.Disabled.Options.UseFont = true;
            popupMenu1.Name = "popupMenu1";
            // 
            // bar1
            // 
            bar1.BarName = "Custom 2";
            bar1.DockCol = 0;
            bar1.DockRow = 0;
            bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            bar1.Text = "Custom 2";
            // 
            // bar2
            // 
            bar2.BarName = "Custom 3";
            bar2.DockCol = 0;
            bar2.DockRow = 1;
            bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            bar2.Text = "Custom 3";
            // 
            // bar3
            // 
            bar3.BarName = "Custom 2";
            bar3.DockCol = 0;
            bar3.DockRow = 0;
            bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            bar3.Text = "Custom 2";
            // 
            // StMonitor
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(MonitorTree);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "StMonitor";
            Size = new System.Drawing.Size(680, 529);
            ((System.ComponentModel.ISupportInitialize)MonitorTree).EndInit();
            ((System.ComponentModel.ISupportInitialize)barManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)behaviorManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupMenu1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        public DevExpress.XtraTreeList.TreeList MonitorTree;
        public DevExpress.XtraTreeList.Columns.TreeListColumn monitorCol;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        public DevExpress.XtraTreeList.Columns.TreeListColumn readCountCol;
        public DevExpress.XtraTreeList.Columns.TreeListColumn jinzhiCol;
        public DevExpress.XtraTreeList.Columns.TreeListColumn fullNameCol;
        public DevExpress.XtraTreeList.Columns.TreeListColumn fullNameAliasCol;
        public DevExpress.XtraTreeList.Columns.TreeListColumn refFlagCol;
        public DevExpress.XtraTreeList.Columns.TreeListColumn readyCol;
        public DevExpress.XtraTreeList.Columns.TreeListColumn typeCol;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarButtonItem selecAll;
        public DevExpress.XtraTreeList.Columns.TreeListColumn varCol;
        public DevExpress.XtraBars.BarButtonItem addToMonitor;
    }
}
