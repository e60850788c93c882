// Stands in for DevExpress.XtraTreeList.TreeList: a tree of nodes shown as rows of cells. In virtual mode it asks its
// VirtualTreeGetChildNodes handlers for a node's children and its VirtualTreeGetCellValue handlers for cell values, as
// nodes are shown and expanded; cells are edited in place with the repository item a CustomNodeCellEdit handler gives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Internal;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeList : CellTable, ISupportInitialize
    {
        private const int LevelIndent = 16;

        private readonly TreeListNodes _nodes;
        private readonly List<TreeListNode> _rows = new List<TreeListNode>();
        private List<TreeListColumn> _visibleColumns = new List<TreeListColumn>();
        private object _dataSource;
        private bool _needLoad;
        private TreeListNode _focusedNode;

        public TreeList()
        {
            Columns = new ColumnCollection<TreeListColumn>(OnColumnsChanged);
            _nodes = new TreeListNodes(this, null);
            Selection = new TreeListSelection(this);
            LookAndFeel = new UserLookAndFeel();
            LookAndFeel.StyleChanged += (s, e) => Invalidate();
            OptionsBehavior = new TreeListOptionsBehavior();
            OptionsMenu = new TreeListOptionsMenu();
            OptionsSelection = new TreeListOptionsSelection();
        }

        public ColumnCollection<TreeListColumn> Columns { get; }

        public TreeListNodes Nodes => _nodes;

        public TreeListSelection Selection { get; }

        public UserLookAndFeel LookAndFeel { get; }

        /// <summary>The bar manager that gives menus; the tree shows none of its own.</summary>
        public XtraBars.BarManager MenuManager { get; set; }

        public TreeListOptionsBehavior OptionsBehavior { get; }

        public TreeListOptionsMenu OptionsMenu { get; }

        public TreeListOptionsSelection OptionsSelection { get; }

        /// <summary>The tree draws lines between cells in every style, so this is kept only.</summary>
        public TreeListViewStyle ViewStyle { get; set; }

        /// <summary>The object whose children, asked through VirtualTreeGetChildNodes, are the top nodes.</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                ClearNodes();
                _dataSource = value;
                _needLoad = value != null;
                if (IsHandleCreated)
                {
                    EnsureLoaded();
                }
            }
        }

        public event VirtualTreeGetChildNodesEventHandler VirtualTreeGetChildNodes;

        public event VirtualTreeGetCellValueEventHandler VirtualTreeGetCellValue;

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public event EventHandler TopVisibleNodeIndexChanged;

        public event CancelEventHandler ShowingEditor;

        public event EventHandler ShownEditor;

        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;

        public event BeforeCollapseEventHandler BeforeCollapse;

        public event NodeEventHandler AfterExpand;

        public event CellValueChangedEventHandler CellValueChanged;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            OnColumnsChanged();
        }

        /// <summary>Reads the data source now rather than when the tree is first shown.</summary>
        public void ForceInitialize()
        {
            EnsureLoaded();
        }

        public void ClearNodes()
        {
            CloseEditor(false);
            _nodes.Items.Clear();
            _needLoad = false;
            Selection.Clear();
            RebuildRows();
            SetFocusedNodeCore(null);
        }

        [Browsable(false)]
        public TreeListNode FocusedNode => _focusedNode;

        [Browsable(false)]
        public TreeListColumn FocusedColumn
        {
            get
            {
                int index = FocusedColumnIndex;
                return index >= 0 && index < _visibleColumns.Count ? _visibleColumns[index] : null;
            }
        }

        /// <summary>Focuses a node, expanding its parents so it shows, and makes it the selection.</summary>
        public void SetFocusedNode(TreeListNode node)
        {
            for (TreeListNode parent = node?.ParentNode; parent != null; parent = parent.ParentNode)
            {
                if (!parent.Expanded)
                {
                    ExpandNode(parent);
                }
            }
            Selection.SetOnly(node);
            SetFocusedNodeCore(node);
        }

        private void SetFocusedNodeCore(TreeListNode node)
        {
            int row = node == null ? -1 : _rows.IndexOf(node);
            SetFocusedCell(row, FocusedColumnIndex);
            if (row < 0 && _focusedNode != null)
            {
                _focusedNode = null;
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(null));
            }
        }

        /// <summary>Selects every shown node when several may be selected.</summary>
        public void SelectAll()
        {
            if (OptionsSelection.MultiSelect)
            {
                Selection.Set(_rows);
                Invalidate();
            }
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            HitTest(point, out int row, out int column);
            TreeListHitInfo info = new TreeListHitInfo();
            if (row < 0)
            {
                info.HitInfoType = column >= 0 ? HitInfoType.Column : HitInfoType.Empty;
                return info;
            }
            info.Node = _rows[row];
            bool inIndent = column == 0 && point.X < CellBounds(row, 0).X + RowIndent(row);
            info.HitInfoType = inIndent ? (InExpandButton(row, point) ? HitInfoType.Button : HitInfoType.RowIndent) : HitInfoType.Cell;
            return info;
        }

        // Loading through the virtual tree.

        internal void EnsureLoaded()
        {
            if (!_needLoad)
            {
                return;
            }
            _needLoad = false;
            LoadChildren(null, RequestChildren(_dataSource), _nodes);
            RebuildRows();
            if (_rows.Count > 0)
            {
                SetFocusedNode(_rows[0]);
            }
        }

        private IList RequestChildren(object data)
        {
            VirtualTreeGetChildNodesInfo info = new VirtualTreeGetChildNodesInfo(data);
            VirtualTreeGetChildNodes?.Invoke(this, info);
            return info.Children;
        }

        private void LoadChildren(TreeListNode parent, IList childData, TreeListNodes into)
        {
            into.Items.Clear();
            if (childData != null)
            {
                foreach (object data in childData)
                {
                    into.Items.Add(new TreeListNode(this, parent, data));
                }
            }
            if (parent != null)
            {
                parent.ChildrenLoaded = true;
            }
        }

        internal object RequestCellValue(TreeListNode node, TreeListColumn column)
        {
            if (node.VirtualData == null)
            {
                return null;
            }
            VirtualTreeGetCellValueInfo info = new VirtualTreeGetCellValueInfo(node.VirtualData, column);
            VirtualTreeGetCellValue?.Invoke(this, info);
            return info.CellData;
        }

        /// <summary>Whether a node has children; a virtual node's children are asked for once, to draw its button.</summary>
        internal bool NodeHasChildren(TreeListNode node)
        {
            if (node.ChildrenLoaded)
            {
                return node.Nodes.Count > 0;
            }
            if (node.ChildData == null && node.VirtualData != null)
            {
                node.ChildData = RequestChildren(node.VirtualData) ?? new object[0];
            }
            return node.ChildData != null && node.ChildData.Count > 0;
        }

        internal void ExpandNode(TreeListNode node)
        {
            if (node.Expanded || !NodeHasChildren(node))
            {
                return;
            }
            if (!node.ChildrenLoaded)
            {
                LoadChildren(node, node.ChildData, node.Nodes);
            }
            node.SetExpanded(true);
            RebuildRows();
            AfterExpand?.Invoke(this, new NodeEventArgs(node));
        }

        internal void CollapseNode(TreeListNode node)
        {
            if (!node.Expanded)
            {
                return;
            }
            // Handlers cannot stop the collapse in this stub, which always goes on to collapse the
            // node; DevExpress's BeforeCollapse arguments have a CanCollapse property that lets a
            // handler keep the node open.
            BeforeCollapse?.Invoke(this, new BeforeCollapseEventArgs(node));
            node.SetExpanded(false);
            // A focused node inside the collapsed one gives the focus to it.
            for (TreeListNode parent = _focusedNode?.ParentNode; parent != null; parent = parent.ParentNode)
            {
                if (parent == node)
                {
                    RebuildRows();
                    SetFocusedNode(node);
                    return;
                }
            }
            RebuildRows();
        }

        /// <summary>Lays out the shown nodes as rows; the focused node keeps its row.</summary>
        private void RebuildRows()
        {
            CloseEditor(true);
            _rows.Clear();
            AddRows(_nodes.Items);
            KeepFocusedRow(_focusedNode == null ? -1 : _rows.IndexOf(_focusedNode));
            RowsChanged();
        }

        private void AddRows(List<TreeListNode> nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                _rows.Add(node);
                if (node.Expanded)
                {
                    AddRows(node.Nodes.Items);
                }
            }
        }

        internal void OnColumnsChanged()
        {
            _visibleColumns = Columns.VisibleColumns();
            Invalidate();
        }

        // The table's content.

        protected override int RowCount
        {
            get
            {
                EnsureLoaded();
                return _rows.Count;
            }
        }

        protected override IReadOnlyList<CellTableColumn> ShownColumns => _visibleColumns;

        protected override object CellValue(int row, int column)
        {
            return _rows[row].GetValue(_visibleColumns[column]);
        }

        protected override bool IsRowSelected(int row)
        {
            return Selection.Contains(_rows[row]);
        }

        protected override bool CanFocusColumn(int column)
        {
            return _visibleColumns[column].OptionsColumn.AllowFocus;
        }

        protected override bool CanEditCell(int row, int column)
        {
            TreeListOptionsColumn options = _visibleColumns[column].OptionsColumn;
            return options.AllowEdit && !options.ReadOnly;
        }

        protected override bool RaiseShowingEditor()
        {
            CancelEventArgs args = new CancelEventArgs();
            ShowingEditor?.Invoke(this, args);
            return !args.Cancel;
        }

        protected override RepositoryItem EditorItem(int row, int column)
        {
            GetCustomNodeCellEditEventArgs args = new GetCustomNodeCellEditEventArgs(_rows[row], _visibleColumns[column]);
            CustomNodeCellEdit?.Invoke(this, args);
            return args.RepositoryItem;
        }

        protected override void RaiseShownEditor()
        {
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Stores an edited value; CellValueChanged handlers may replace the value stored.</summary>
        protected override void PostEditorValue(int row, int column, object value)
        {
            TreeListNode node = _rows[row];
            TreeListColumn treeColumn = _visibleColumns[column];
            object oldValue = node.GetValue(treeColumn);
            if (Equals(oldValue, value))
            {
                return;
            }
            node.SetValue(treeColumn, value);
            CellValueChangedEventArgs args = new CellValueChangedEventArgs(treeColumn, node, value, oldValue);
            CellValueChanged?.Invoke(this, args);
            if (!Equals(args.Value, value))
            {
                node.SetValue(treeColumn, args.Value);
            }
        }

        protected override void OnFocusedCellChanged(int oldRow, int oldColumn)
        {
            TreeListNode node = FocusedRowIndex >= 0 && FocusedRowIndex < _rows.Count ? _rows[FocusedRowIndex] : null;
            if (node == _focusedNode)
            {
                return;
            }
            _focusedNode = node;
            // The arguments carry only the newly focused node in this stub, and the same holds
            // where focus is lost in SetFocusedNodeCore; DevExpress's FocusedNodeChangedEventArgs
            // also give the previous node as OldNode.
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(node));
        }

        protected override void OnRowMouseDown(int row, Keys modifiers)
        {
            TreeListNode node = _rows[row];
            if (!OptionsSelection.MultiSelect || modifiers == Keys.None)
            {
                Selection.SetOnly(node);
            }
            else if ((modifiers & Keys.Control) != 0)
            {
                Selection.Toggle(node);
            }
            else if ((modifiers & Keys.Shift) != 0)
            {
                int from = Math.Max(0, FocusedRowIndex);
                Selection.Set(_rows.GetRange(Math.Min(from, row), Math.Abs(from - row) + 1));
            }
            Invalidate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            TreeListNode node = _focusedNode;
            if (node != null && (e.KeyCode == Keys.Add || e.KeyCode == Keys.Subtract || e.KeyCode == Keys.Multiply))
            {
                node.Expanded = e.KeyCode != Keys.Subtract;
                e.Handled = true;
                return;
            }
            int oldRow = FocusedRowIndex;
            base.OnKeyDown(e);
            if (FocusedRowIndex != oldRow && _focusedNode != null && (!OptionsSelection.MultiSelect || !e.Control))
            {
                Selection.SetOnly(_focusedNode);
            }
        }

        /// <summary>A double-click is left to DoubleClick handlers.</summary>
        protected override bool SecondClickOpensEditor => false;

        protected override void OnTopRowChanged()
        {
            TopVisibleNodeIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        // The indent: a level's room, tree lines and the expand button.

        protected override int RowIndent(int row)
        {
            return (_rows[row].Level + 1) * LevelIndent;
        }

        private Rectangle ExpandButton(int row)
        {
            Rectangle cell = CellBounds(row, 0);
            int x = cell.X + _rows[row].Level * LevelIndent + (LevelIndent - 9) / 2;
            return new Rectangle(x, cell.Y + (cell.Height - 9) / 2, 9, 9);
        }

        private bool InExpandButton(int row, Point point)
        {
            Rectangle button = ExpandButton(row);
            button.Inflate(3, 3);
            return _rows[row].HasChildren && button.Contains(point);
        }

        protected override bool IndentMouseDown(int row, Point location)
        {
            if (!InExpandButton(row, location))
            {
                return false;
            }
            TreeListNode node = _rows[row];
            node.Expanded = !node.Expanded;
            return true;
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            ToggleNodeAt(PointToClient(Cursor.Position));
            base.OnDoubleClick(e);
        }

        /// <summary>A double-click on a node's cell opens or closes the node.</summary>
        private void ToggleNodeAt(Point point)
        {
            TreeListHitInfo info = CalcHitInfo(point);
            if (info.HitInfoType == HitInfoType.Cell && info.Node.HasChildren && !IsEditorShown)
            {
                info.Node.Expanded = !info.Node.Expanded;
            }
        }

        protected override void DrawRowIndent(Graphics g, int row, Rectangle indent)
        {
            g.FillRectangle(SystemBrushes.Window, indent);
            TreeListNode node = _rows[row];
            int midY = indent.Y + indent.Height / 2;
            if (GridSkinsShowTreeLine())
            {
                using (Pen pen = new Pen(SystemColors.ControlDark) { DashStyle = DashStyle.Dot })
                {
                    int midX = indent.X + node.Level * LevelIndent + LevelIndent / 2;
                    bool hasNext = !IsLast(node);
                    bool hasPrevious = node.ParentNode != null || _nodes.Items.IndexOf(node) > 0;
                    g.DrawLine(pen, midX, hasPrevious ? indent.Y : midY, midX, hasNext ? indent.Bottom : midY);
                    g.DrawLine(pen, midX, midY, indent.Right - 2, midY);
                    for (TreeListNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
                    {
                        if (!IsLast(parent))
                        {
                            int x = indent.X + parent.Level * LevelIndent + LevelIndent / 2;
                            g.DrawLine(pen, x, indent.Y, x, indent.Bottom);
                        }
                    }
                }
            }
            if (node.HasChildren)
            {
                Rectangle button = ExpandButton(row);
                g.FillRectangle(SystemBrushes.Window, button);
                g.DrawRectangle(SystemPens.ControlDark, button);
                int cx = button.X + button.Width / 2;
                int cy = button.Y + button.Height / 2;
                g.DrawLine(SystemPens.ControlText, button.X + 2, cy, button.Right - 2, cy);
                if (!node.Expanded)
                {
                    g.DrawLine(SystemPens.ControlText, cx, button.Y + 2, cx, button.Bottom - 2);
                }
            }
        }

        private bool GridSkinsShowTreeLine()
        {
            return Skins.GridSkins.GetSkin(LookAndFeel).GetBool(Skins.GridSkins.OptShowTreeLine);
        }

        private bool IsLast(TreeListNode node)
        {
            List<TreeListNode> siblings = node.ParentNode == null ? _nodes.Items : node.ParentNode.Nodes.Items;
            return siblings.Count == 0 || siblings[siblings.Count - 1] == node;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            EnsureLoaded();
        }
    }

    /// <summary>The tree's selected nodes.</summary>
    public class TreeListSelection
    {
        private readonly TreeList _treeList;
        private readonly List<TreeListNode> _nodes = new List<TreeListNode>();

        internal TreeListSelection(TreeList treeList)
        {
            _treeList = treeList;
        }

        public int Count => _nodes.Count;

        internal bool Contains(TreeListNode node)
        {
            return _nodes.Contains(node);
        }

        internal void Clear()
        {
            _nodes.Clear();
        }

        internal void SetOnly(TreeListNode node)
        {
            _nodes.Clear();
            if (node != null)
            {
                _nodes.Add(node);
            }
            _treeList.Invalidate();
        }

        internal void Toggle(TreeListNode node)
        {
            if (!_nodes.Remove(node))
            {
                _nodes.Add(node);
            }
        }

        internal void Set(IEnumerable<TreeListNode> nodes)
        {
            _nodes.Clear();
            _nodes.AddRange(nodes.Distinct());
        }
    }
}
