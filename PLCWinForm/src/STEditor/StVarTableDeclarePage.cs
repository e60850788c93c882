/*
 * Builds a tab page that shows the variable declaration table of one program unit, with a toolbar
 * of four buttons above it for adding a row, moving a row up or down and deleting a row. Init must
 * be called first: it builds the buttons, creates the table from a native document pointer, docks
 * both controls and starts a timer. Every 100 ms the timer asks the table which of the four
 * operations are possible and enables the matching buttons. Each click handler disables its own
 * button before passing the request on to the table.
 */
using PLCWinForm.Properties;
using PlcBridge;
using Lanvaria.Windows.Forms.Tools;
using Lanvaria.Windows.Forms.Tools.XPMenus;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PLCWinForm.STEditor
{
    public class StVarTableDeclarePage : TabPageAdv
    {
        /// <summary>
        /// Stays null until Init runs, so Reload, GetStTableHandle and IsVarChange fall back to
        /// doing nothing, IntPtr.Zero and false.
        /// </summary>
        public PrgVariableDefineView VarDeclearTable;
        public XPToolBar ToolStrip = new XPToolBar();
        public ImageList ImageList = new ImageList();
        private Timer _updateBtnTimer;
        private BarItem _addItem;
        private BarItem _upItem;
        private BarItem _downItem;
        private BarItem _deleteItem;
        private string _pouName;

        /// <summary>
        /// Marked unsafe because the document handle is passed on as a raw pointer. Always returns
        /// 0. The Fill-docked table is added before the Top-docked toolbar, so the toolbar takes
        /// the top strip and the table fills the remaining area.
        /// </summary>
        public unsafe int Init(string pouName, IntPtr document,int nPouType)
        {
            _pouName = pouName;
            ToolStrip.Dock = DockStyle.Top;
            CreateItem();
            VarDeclearTable = new PrgVariableDefineView(pouName, document.ToPointer(), nPouType);
            VarDeclearTable.Dock = DockStyle.Fill;
            Controls.Add(VarDeclearTable);
            Controls.Add(ToolStrip);
            InitializeTimer();
            return 0;
        }

        public void Reload()
        {
            VarDeclearTable?.Reload();
        }

        public IntPtr GetStTableHandle()
        {
            // Before Init this returns IntPtr.Zero rather than a table handle.
            return VarDeclearTable?.getHandleSTTable() ?? IntPtr.Zero;
        }

        public bool IsVarChange()
        {
            return VarDeclearTable?.isSTVarModify() ?? false;
        }
        private void InitializeTimer()
        {
            // The buttons are refreshed by polling every 100 ms rather than by events from the
            // table.
            _updateBtnTimer = new Timer { Interval = 100 };
            _updateBtnTimer.Tick += Timer_Tick;
            // Ties the timer's lifetime to the page, so ticks stop once the page is disposed.
            Disposed += (s, e) => _updateBtnTimer.Dispose();
            _updateBtnTimer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Skips the refresh while no table exists, because the state of every button comes
            // from the table.
            if (VarDeclearTable == null)
            {
                return;
            }
            _addItem.Enabled = VarDeclearTable.OnUpdateInsert();
            _deleteItem.Enabled = VarDeclearTable.OnUpdateDelLine();
            _upItem.Enabled = VarDeclearTable.OnUpdateUpLine();
            _downItem.Enabled = VarDeclearTable.OnUpdateDownLine();
            // Clears any checked look so the buttons act as plain push buttons.
            _upItem.Checked = _downItem.Checked = _addItem.Checked = _deleteItem.Checked = false;
        }

        private void CreateItem()
        {
            _addItem = new BarItem();
            _upItem = new BarItem();
            _downItem = new BarItem();
            _deleteItem = new BarItem();
            // Images are added in the same order as the ImageIndex values 0 to 3 set on the add,
            // up, down and delete items below.
            ImageList.Images.Add(Resources.CreateNewVariable);
            ImageList.Images.Add(Resources.ArrowUp);
            ImageList.Images.Add(Resources.ArrowDown);
            ImageList.Images.Add(Resources.Delete);
            #region 增加行
            _addItem.BarName = "addItem";
            _addItem.CustomTextFont = new Font("Microsoft YaHei UI", 12F, FontStyle.Regular, GraphicsUnit.World);
            _addItem.ImageIndex = 0;
            _addItem.ImageList = ImageList;
            _addItem.ShowToolTipInPopUp = false;
            _addItem.SizeToFit = true;
            _addItem.Click += AddRow;
            #endregion

            #region 向上
            _upItem.BarName = "upItem";
            _upItem.CustomTextFont = new Font("Microsoft YaHei UI", 12F, FontStyle.Regular, GraphicsUnit.World);
            _upItem.ImageIndex = 1;
            _upItem.ImageList = ImageList;
            _upItem.ShowToolTipInPopUp = false;
            _upItem.SizeToFit = true;
            _upItem.Click += UpRow;
            #endregion

            #region 向下
            _downItem.BarName = "downItem";
            _downItem.CustomTextFont = new Font("Microsoft YaHei UI", 12F, FontStyle.Regular, GraphicsUnit.World);
            _downItem.ImageIndex = 2;
            _downItem.ImageList = ImageList;
            _downItem.ShowToolTipInPopUp = false;
            _downItem.SizeToFit = true;
            _downItem.Click += DownRow;
            #endregion

            #region 删除行
            _deleteItem.BarName = "deleteItem";
            _deleteItem.CustomTextFont = new Font("Microsoft YaHei UI", 12F, FontStyle.Regular, GraphicsUnit.World);
            _deleteItem.ImageIndex = 3;
            _deleteItem.ImageList = ImageList;
            _deleteItem.ShowToolTipInPopUp = false;
            _deleteItem.SizeToFit = true;
            _deleteItem.Click += DeleteRow;

            #endregion

            ToolStrip.Bar.Items.AddRange(new BarItem[] {
            _addItem,
            _upItem,
            _downItem,
            _deleteItem});
            ToolStrip.SeparatorIndices.AddRange(new int[] { 1, 3 });
            ToolStrip.Style = Lanvaria.Windows.Forms.VisualStyle.Metro;
        }

        private void AddRow(object sender, EventArgs e)
        {
            // Disabling at once stops a second click from repeating the operation before the next
            // tick, which enables the button again if the table still allows adding.
            _addItem.Enabled = false;
            VarDeclearTable?.OnInsert();
        }

        private void DeleteRow(object sender, EventArgs e)
        {
            _deleteItem.Enabled = false;
            VarDeclearTable?.OnDelLine();
        }

        private void UpRow(object sender, EventArgs e)
        {
            _upItem.Enabled = false;
            VarDeclearTable?.OnUpLine();
        }

        private void DownRow(object sender, EventArgs e)
        {
            _downItem.Enabled = false;
            VarDeclearTable?.OnDownLine();
        }
    }

}
