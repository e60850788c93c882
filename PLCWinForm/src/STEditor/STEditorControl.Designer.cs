namespace PLCWinForm.STEditor
{
    partial class STEditorControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Lanvaria.Windows.Forms.Tools.TabControlAdv stVarTabControl;
        private Lanvaria.Reflection.TypeLoader designTimeTabTypeLoader;
        private Lanvaria.Windows.Forms.Tools.TabPageAdv tabPageAdv1;
        private Lanvaria.Windows.Forms.Tools.TabPageAdv tabPageAdv2;
        private System.Windows.Forms.SplitContainer stCodeContainer;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.Timer _refreshTimer;

        private StEditor _curFoucsSTEditor;
        public System.Windows.Forms.ImageList imageList3;
        private System.Windows.Forms.Control _activeControl;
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(STEditorControl));
            this.stCodeContainer = new System.Windows.Forms.SplitContainer();
            this.stVarTabControl = new Lanvaria.Windows.Forms.Tools.TabControlAdv();
            this.tabPageAdv1 = new Lanvaria.Windows.Forms.Tools.TabPageAdv();
            this.tabPageAdv2 = new Lanvaria.Windows.Forms.Tools.TabPageAdv();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.designTimeTabTypeLoader = new Lanvaria.Reflection.TypeLoader(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.stCodeContainer)).BeginInit();
            this.stCodeContainer.Panel1.SuspendLayout();
            this.stCodeContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stVarTabControl)).BeginInit();
            this.stVarTabControl.SuspendLayout();
            this.SuspendLayout();

            // stCodeContainer
            this.stCodeContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stCodeContainer.Location = new System.Drawing.Point(0, 0);
            this.stCodeContainer.Name = "stCodeContainer";
            this.stCodeContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 设置上部组件的内容
            this.stCodeContainer.Panel1.Controls.Add(this.stVarTabControl);
            this.stCodeContainer.Size = new System.Drawing.Size(500, 450);
            this.stCodeContainer.SplitterDistance = 180;
            this.stCodeContainer.TabIndex = 0;
            // 
            // stVarTabControl
            // 
            this.stVarTabControl.ActiveTabFont = new System.Drawing.Font("宋体", 9F);
            this.stVarTabControl.ActiveTabForeColor = System.Drawing.Color.Empty;
            this.stVarTabControl.Alignment = System.Windows.Forms.TabAlignment.Right;
            this.stVarTabControl.BeforeTouchSize = new System.Drawing.Size(500, 180);
            this.stVarTabControl.CloseButtonForeColor = System.Drawing.Color.Empty;
            this.stVarTabControl.CloseButtonHoverForeColor = System.Drawing.Color.Empty;
            this.stVarTabControl.CloseButtonPressedForeColor = System.Drawing.Color.Empty;
            this.stVarTabControl.Controls.Add(this.tabPageAdv1);
            this.stVarTabControl.Controls.Add(this.tabPageAdv2);
            this.stVarTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stVarTabControl.InActiveTabForeColor = System.Drawing.Color.Empty;
            this.stVarTabControl.Location = new System.Drawing.Point(0, 0);
            this.stVarTabControl.Name = "stVarTabControl";
            this.stVarTabControl.SeparatorColor = System.Drawing.SystemColors.ControlDark;
            this.stVarTabControl.ShowSeparator = false;
            this.stVarTabControl.ShowToolTips = true;
            this.stVarTabControl.Size = new System.Drawing.Size(500, 180);
            this.stVarTabControl.TabIndex = 0;
            this.stVarTabControl.TabPanelBackColor = System.Drawing.SystemColors.ControlLight;
            this.stVarTabControl.TabStyle = typeof(Lanvaria.Windows.Forms.Tools.TabRendererDockingWhidbey);
            this.stVarTabControl.ThemesEnabled = true;
            // 
            // tabPageAdv1
            // 
            this.tabPageAdv1.Image = null;
            this.tabPageAdv1.ImageSize = new System.Drawing.Size(16, 16);
            this.tabPageAdv1.Location = new System.Drawing.Point(4, 3);
            this.tabPageAdv1.Name = "tabPageAdv1";
            this.tabPageAdv1.ShowCloseButton = true;
            this.tabPageAdv1.Size = new System.Drawing.Size(467, 173);
            this.tabPageAdv1.TabIndex = 1;
            this.tabPageAdv1.Text = "tabPageAdv1";
            this.tabPageAdv1.ThemesEnabled = true;
            // 
            // tabPageAdv2
            // 
            this.tabPageAdv2.Image = null;
            this.tabPageAdv2.ImageSize = new System.Drawing.Size(16, 16);
            this.tabPageAdv2.Location = new System.Drawing.Point(4, 3);
            this.tabPageAdv2.Name = "tabPageAdv2";
            this.tabPageAdv2.ShowCloseButton = true;
            this.tabPageAdv2.Size = new System.Drawing.Size(467, 173);
            this.tabPageAdv2.TabIndex = 2;
            this.tabPageAdv2.Text = "tabPageAdv2";
            this.tabPageAdv2.ThemesEnabled = true;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Tabular.ico");
            this.imageList1.Images.SetKeyName(1, "Textual.ico");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "minus.png");
            this.imageList2.Images.SetKeyName(1, "plus.png");
            this.imageList2.Images.SetKeyName(2, "nochild.bmp");
            this.imageList2.Images.SetKeyName(3, "open.bmp");
            this.imageList2.Images.SetKeyName(4, "closed.bmp");
            this.imageList2.Images.SetKeyName(5, "file.gif");
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "Default");
            this.imageList3.Images.SetKeyName(1, "varLocal");
            this.imageList3.Images.SetKeyName(2, "varGlobal");
            this.imageList3.Images.SetKeyName(3, "keyword");
            this.imageList3.Images.SetKeyName(4, "Struct");
            this.imageList3.Images.SetKeyName(5, "Union");
            this.imageList3.Images.SetKeyName(6, "FC");
            this.imageList3.Images.SetKeyName(7, "FB");
            this.imageList3.Images.SetKeyName(8, "EditUndo.ico");
            this.imageList3.Images.SetKeyName(9, "EditRedo.ico");
            this.imageList3.Images.SetKeyName(10, "EditCut.ico");
            this.imageList3.Images.SetKeyName(11, "EditCopy.ico");
            this.imageList3.Images.SetKeyName(12, "EditPaste.ico");
            this.imageList3.Images.SetKeyName(13, "EditDelete.ico");
            this.imageList3.Images.SetKeyName(14, "SelectionAll");
            this.imageList3.Images.SetKeyName(15, "ExpandAll");
            this.imageList3.Images.SetKeyName(16, "Collapse");
            this.imageList3.Images.SetKeyName(17, "Comment");
            this.imageList3.Images.SetKeyName(18, "Uncomment");
            this.imageList3.Images.SetKeyName(19, "Instruct");
            // 
            // designTimeTabTypeLoader
            // 
            this.designTimeTabTypeLoader.InvokeMemberName = "TabStyleName";
            // 
            // STEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.stCodeContainer);
            this.Name = "STEditorControl";
            this.Size = new System.Drawing.Size(800, 450);
            this.Load += new System.EventHandler(STEditorControl_Load);
            this.stCodeContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stCodeContainer)).EndInit();
            this.stCodeContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stVarTabControl)).EndInit();
            this.stVarTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
