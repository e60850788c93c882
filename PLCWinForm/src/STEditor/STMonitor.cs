/*
 * Shows a list of PLC variables as a virtual DevExpress tree and lets the user type a pending
 * value for each one. InitData wraps the list in a VarListItem root, and the tree asks for nodes
 * and cells through the VirtualTreeGetChildNodes and VirtualTreeGetCellValue handlers, where every
 * node object is an Item. Expanding a variable that has members asks ManageWrapper for those
 * members and builds their dotted names from the parent's. The ReadyValue column is the one column
 * not marked AllowEdit false; its edit events choose an editor length, prefill a value, check the
 * typed text against the variable's type with StCheck, and normalize it. Expanding a node also
 * passes each child's alias name and type to the enclosing STEditorControl, one child at a time.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using PlcBridge;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PLCWinForm.STEditor
{
    public partial class StMonitor : UserControl
    {
        /// <summary>
        /// List last given to InitData; the root VarListItem keeps a reference to this same list.
        /// </summary>
        List<ManagedVariableInfo> _listVarInfo = new List<ManagedVariableInfo>();

        /// <summary>
        /// InitializeComponent has to run first, because InitConfig attaches handlers to the
        /// MonitorTree it creates.
        /// </summary>
        public StMonitor()
        {
            InitializeComponent();
            InitConfig();
        }

        /// <summary>
        /// The data source and nodes are cleared before the new root is set, so nodes built from
        /// the previous list are dropped and the virtual tree asks the new root for its children.
        /// The return value is always 0.
        /// </summary>
        public int InitData(List<ManagedVariableInfo> listVarInfo)
        {
            _listVarInfo = listVarInfo;
            MonitorTree.DataSource = null;
            MonitorTree.ClearNodes();
            MonitorTree.DataSource = new VarListItem(_listVarInfo);
            MonitorTree.Refresh();

            return 0;
        }

        /// <summary>
        /// Attaches the virtual-tree and editor events that are not wired in the designer, then
        /// sets the tree-line option on the grid skin object returned for the tree's look and feel.
        /// </summary>
        private void InitConfig()
        {
            MonitorTree.VirtualTreeGetChildNodes += OnMonitorTreeListGetChildNodes;
            MonitorTree.VirtualTreeGetCellValue += OnMonitorTreeListGetCellValue;
            MonitorTree.FocusedNodeChanged += OnMonitorTreeListFocusedNodeChanged;
            MonitorTree.TopVisibleNodeIndexChanged += OnTreeVisibleNodeChanged;//monitortree顶部在不可见Monitor中垂直坐标 节点改变响应。
            MonitorTree.ShowingEditor += MonitorTree_ShowingEditor;
            //强制初始化。提前创建TreeListColumn数据模型
            MonitorTree.ForceInitialize();
            //开启显示树线
            DevExpress.Skins.Skin skin = DevExpress.Skins.GridSkins.GetSkin(MonitorTree.LookAndFeel);
            skin.Properties[DevExpress.Skins.GridSkins.OptShowTreeLine] = true;

        }

        /// <summary>
        /// Runs before any cell editor opens. A variable that ManageWrapper reports as constant
        /// (its full name is passed by ref) gets a message and no editor, whatever the column. In
        /// the ReadyValue column, types that IsEditorType rejects also get no editor.
        /// </summary>
        private void MonitorTree_ShowingEditor(object sender, CancelEventArgs e)
        {
            if (this.MonitorTree == null)
            {
                return;
            }
            TreeListNode focusedNode = this.MonitorTree.FocusedNode;
            TreeListColumn focusedColumn = this.MonitorTree.FocusedColumn;
            if ((null == focusedNode) || (null == focusedColumn))
            {
                return;
            }
            var simpleName = focusedNode.GetValue(fullNameCol).ToString();
            if (ManageWrapper.checkIsConstant(ref simpleName))
            {
                // 禁止显示编辑框
                e.Cancel = true;
                MessageBox.Show(Base.Languange.GetString("STR_36050"));
            }
            // The constant check does not return, so for a constant in this column both checks run
            // and both set Cancel.
            if (focusedColumn.FieldName == "ReadyValue")
            {
                if (!IsEditorType(focusedNode))
                    e.Cancel = true;
            }

        }

        /// <summary>
        /// Index 1 is the second column in the Columns.AddRange order, which is typeCol. An empty
        /// type gives false; otherwise the upper-cased type must be in StCheck.ValidTypes.
        /// </summary>
        private bool IsEditorType(TreeListNode crrNode)
        {
            var itemType = crrNode.GetValue(1).ToString();
            if (string.IsNullOrEmpty(itemType))
            {
                return false;
            }
            var itType = itemType.ToUpperInvariant();
            return StCheck.ValidTypes.Contains(itType);
        }

        private void OnDropNodeExpand(object sender, AfterDropNodeEventArgs e)
        {
            AddNowViewVariable();
        }

        /// <summary>
        /// Raised when the index of the top visible node changes, as on vertical scrolling.
        /// </summary>
        private void OnTreeVisibleNodeChanged(object sender, EventArgs e)
        {
            AddNowViewVariable();
        }

        private void AddNowViewVariable()
        {
            var bl = StCheck.FindParentOfType<STEditorControl>(this);
        }

        private void MonitorTree_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            AddNowViewVariable();
        }


        /// <summary>
        /// 获取子节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMonitorTreeListGetChildNodes(object sender, VirtualTreeGetChildNodesInfo e)
        {
            // Shows a wait cursor while children are built, since VarItem.GetChildNodes may call
            // ManageWrapper, then puts the previous cursor back.
            var currentCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // The node objects in this tree are the Item instances the tree was given, the root
            // VarListItem or a VarItem, so the cast holds for every node.
            e.Children = ((Item)e.Node).GetChildNodes();
            System.Windows.Forms.Cursor.Current = currentCursor;
        }

        /// <summary>
        /// 获取单元格值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMonitorTreeListGetCellValue(object sender, VirtualTreeGetCellValueInfo e)
        {
            // Columns are matched by reference to the designer fields; a column not listed here
            // leaves CellData unset.
            if (e.Column == varCol)
            {
                e.CellData = ((Item)e.Node).VarName;
            }
            if (e.Column == typeCol)
            {
                e.CellData = ((Item)e.Node).TypeName;
            }
            if (e.Column == monitorCol)
            {
                e.CellData = ((Item)e.Node).MonitorValue;
            }
            if (e.Column == readyCol)
            {
                e.CellData = ((Item)e.Node).ReadyValue;
            }
            if (e.Column == fullNameCol)
            {
                e.CellData = ((Item)e.Node).FullName;
            }
            if (e.Column == readCountCol)
            {
                e.CellData = ((Item)e.Node).ReadCount;
            }
            if (e.Column == jinzhiCol)
            {
                e.CellData = ((Item)e.Node).JinZhi;
            }
            if (e.Column == fullNameAliasCol)
            {
                e.CellData = ((Item)e.Node).FullNameAlias;
            }
            if (e.Column == refFlagCol)
            {
                e.CellData = ((Item)e.Node).RefFlag;
            }
        }
        private void OnMonitorTreeListFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            var mTree = this.MonitorTree.FocusedNode;//获取到当前结点
        }

        /// <summary>
        /// Checks and normalizes text typed into the ReadyValue column, choosing the StCheck
        /// validator from the node's type in column index 1.
        /// </summary>
        private void MonitorTree_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var NewVal = e.Value.ToString();
            string itType = string.Empty;
            string vType = string.Empty;
            int iErr = 0;
            if (e.Node == null)
                return;
            if (e.Column == this.readyCol)
            {
                itType = e.Node.GetValue(1).ToString();
                if (itType.Equals("REAL") || itType.Equals("LREAL"))
                {
                    iErr = StCheck.IsValidFloatVal(ref itType, ref NewVal, ref vType);
                }
                else if (itType.Equals("TIME") || itType.Equals("TIME_OF_DAY") || itType.Equals("DATE") || itType.Equals("DATE_AND_TIME") || itType.Equals("LTIME"))
                {
                    iErr = StCheck.IsValidTimeVal(ref itType, ref NewVal, ref vType);
                }
                else if (itType.Equals("BOOL"))
                {
                    NewVal = NewVal.ToUpperInvariant();
                    iErr = StCheck.IsValidBOOL(ref itType, ref NewVal, ref vType);
                }
                else
                {
                    iErr = StCheck.IsValidIntegerVal(ref itType, ref NewVal, ref vType);
                }

                // A failed check on non-empty text puts the old value back and shows the message
                // the validator left in vType. Empty text skips this and is replaced below by the
                // type's default.
                if (iErr < 0 && NewVal != string.Empty)
                {
                    NewVal = e.OldValue.ToString();

                    MessageBox.Show(vType);
                }
                if (NewVal == string.Empty)
                {
                    NewVal = StCheck.GetDefaultReadlyVal(itType);
                }
                //全为0，去掉前面的0
                if (NewVal.All(ch => ch == '0'))
                {
                    // Text made only of zeros collapses to a single "0", for example "000" becomes
                    // "0".
                    NewVal = "0";
                }
                else if (NewVal.All(char.IsDigit))
                {
                    // Only SINT, DINT, INT and LINT parse as signed; every other type whose text
                    // is all digits goes through UInt64. For example "0042" for INT gives "42" via
                    // Int64.Parse, and "0042" for UDINT gives "42" via UInt64.Parse. Text with a
                    // sign, point or letter is left as it is.
                    if (itType == "SINT" || itType == "DINT" || itType == "INT" || itType == "LINT")
                    {
                        NewVal = Int64.Parse(NewVal).ToString();
                    }
                    else
                    {
                        NewVal = UInt64.Parse(NewVal).ToString();
                    }
                }

                // Writing e.Value back makes the normalized text the stored cell value.
                e.Value = NewVal;
            }
        }

        /// <summary>
        /// Prefills the editor when it opens on an empty ReadyValue cell of an editable type, so
        /// one confirm sets a useful value.
        /// </summary>
        private void MonitorTree_ShownEditor(object sender, EventArgs e)
        {
            var crrNode = this.MonitorTree.FocusedNode;
            var focuseCol = this.MonitorTree.FocusedColumn;
            //焦点单元为空，退出
            if (crrNode == null || focuseCol != readyCol)
            {
                return;
            }
            var typeVal = crrNode.GetValue(typeCol).ToString();
            var readyValue = crrNode.GetValue(readyCol).ToString();
            //只针对可编辑类型且编辑框的值为空
            if (typeVal.Equals(string.Empty) || !readyValue.Equals(string.Empty) || focuseCol != readyCol || !IsEditorType(crrNode))
            {
                return;
            }
            string boolvalue = string.Empty;
            if (typeVal.Equals("BOOL"))
            {
                // BOOL proposes the opposite of the monitored value: "TRUE" gives "FALSE", and any
                // other text gives "TRUE". BIT does the same with "1" and "0".
                boolvalue = crrNode.GetValue(monitorCol).ToString().Equals("TRUE") ? "FALSE" : "TRUE";
            }
            else if (typeVal.Equals("BIT"))
            {
                boolvalue = crrNode.GetValue(monitorCol).ToString().Equals("1") ? "0" : "1";
            }
            else
            {
                boolvalue = StCheck.GetDefaultReadlyVal(typeVal);
            }
            this.MonitorTree.EditingValue = boolvalue;
        }

        /// <summary>
        /// Gives the ReadyValue column a fresh text editor whose MaxLength is chosen from the type
        /// of the focused node: 30 for REAL, LREAL and the time and date types, 5 for BOOL (the
        /// length of "FALSE"), and 20 for every other type.
        /// </summary>
        private void MonitorTree_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            if (e.Column == readyCol)
            {
                RepositoryItemTextEdit edit = new RepositoryItemTextEdit();
                //获取焦点节点
                TreeListNode activeNode = this.MonitorTree.FocusedNode;
                TreeListColumn focusedColumn = this.MonitorTree.FocusedColumn;
                if ((null == activeNode) || (null == focusedColumn))
                {
                    return;
                }
                string strType = activeNode.GetValue(typeCol).ToString();
                if (strType.Equals("REAL") || strType.Equals("LREAL"))
                {
                    edit.MaxLength = 30;
                }
                else if (strType.Equals("TIME") || strType.Equals("TIME_OF_DAY") || strType.Equals("DATE") || strType.Equals("DATE_AND_TIME") || strType.Equals("LTIME"))
                {
                    edit.MaxLength = 30;
                }
                else if (strType.Equals("BOOL"))
                {
                    edit.MaxLength = 5;
                }
                else
                {
                    edit.MaxLength = 20;
                }
                e.RepositoryItem = edit;
            }

        }

        /// <summary>
        /// A right click focuses the node under a cell, opens the popup menu, and enables "add to
        /// monitor" only when at least one node is selected. Exceptions raised here are caught and
        /// dropped.
        /// </summary>
        private void MonitorTree_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                TreeList tls = (TreeList)sender;
                if (e.Button == MouseButtons.Right)
                {
                    // Cursor.Position is in screen coordinates, which ShowPopup takes, while
                    // e.Location is in client coordinates and is used for the hit test.
                    Point pPoint = new Point(Cursor.Position.X, Cursor.Position.Y);
                    //计算并返回位于给点坐标处的信息
                    TreeListHitInfo tli = tls.CalcHitInfo(e.Location);
                    if (tli.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell)
                    {
                        tls.SetFocusedNode(tli.Node);
                    }
                    this.popupMenu1.ShowPopup(pPoint);

                    TreeListSelection ls = tls.Selection;
                    if (ls.Count == 0)
                        this.addToMonitor.Enabled = false;
                    if (ls.Count > 0)
                        this.addToMonitor.Enabled = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void SelecAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.MonitorTree.SelectAll();
        }
        /// <summary>
        /// Acts only when the control three Parent levels up is an STEditorControl. Each child with
        /// a non-blank alias and type is passed to AddVariableAsync with 1 as the third argument,
        /// awaited in turn, so children are registered in node order.
        /// </summary>
        private async void MonitorTree_AfterExpand(object sender, NodeEventArgs e)//展开当前节点
        {

            if (this.Parent.Parent.Parent is STEditorControl stEditorCtrl)
            {
                if (e.Node.Nodes.Count==0)
                {
                    return;
                }
                TreeListNodes treeListNodes = e.Node.Nodes;
                foreach (TreeListNode crrNode in treeListNodes)
                {
                    var fullname = crrNode.GetValue(fullNameAliasCol).ToString();
                    var type = crrNode.GetValue(typeCol).ToString();
                    if (!string.IsNullOrWhiteSpace(fullname) && !string.IsNullOrWhiteSpace(type))
                    {
                        await stEditorCtrl.AddVariableAsync(fullname, type,1);
                    }
                }

            }
        }

        /// <summary>
        /// Double-clicking a BOOL cell in the ReadyValue column toggles it: "TRUE" becomes "FALSE",
        /// and any other text, empty included, becomes "TRUE".
        /// </summary>
        private void MonitorTree_DoubleClick(object sender, EventArgs e)
        {
            TreeListNode crrNode = this.MonitorTree.FocusedNode;
            TreeListColumn focusedColumn = this.MonitorTree.FocusedColumn;
            if (null == focusedColumn || crrNode == null)
            {
                return;
            }
            if (focusedColumn != this.readyCol)
                return;

            if (crrNode.GetValue(typeCol).ToString().Equals("BOOL"))
            {
                var boolvalue = crrNode.GetValue(readyCol).ToString().Equals("TRUE") ? "FALSE" : "TRUE";
                crrNode.SetValue(readyCol, boolvalue);
            }
        }

        /// <summary>
        /// Root node given to the tree. Its base is built with null info, so its display properties
        /// keep their defaults, and ReadyValue always reads as null and ignores writes.
        /// </summary>
        public class VarListItem : Item
        {
            /// <param name="listVarInfo"></param>
            public VarListItem(List<ManagedVariableInfo> listVarInfo) : base(null)
            {
                ListVarInfo = listVarInfo;
            }

            public override string ReadyValue
            {
                get
                {
                    return null;
                }
                set
                {

                }
            }

            /// <returns></returns>
            public override List<Item> GetChildNodes()
            {
                // Builds one VarItem for each entry in ListVarInfo, in list order; an empty list
                // gives a root with no children.
                List<Item> tempList = new List<Item>(10);
                foreach (ManagedVariableInfo itemVarInfo in ListVarInfo)
                {
                    tempList.Add(new VarItem(itemVarInfo));
                }
                return tempList;
            }
        }

        /// <summary>
        /// Tree node for one variable or one member; its children come from ManageWrapper when the
        /// variable has members.
        /// </summary>
        public class VarItem : Item
        {
            public VarItem(ManagedVariableInfo varInfo) : base(varInfo)
            {

            }

            public override List<Item> GetChildNodes()
            {

                List<Item> tempList = new List<Item>(10);
                // Only variables flagged HasMember get children. A negative result from
                // getVarListByType, or an empty member list, gives no children.
                if (CurrentVarInfo != null && CurrentVarInfo.HasMember)
                {
                    List<ManagedVariableInfo> listDtlInfo = new List<ManagedVariableInfo>();
                    if (ManageWrapper.getVarListByType(CurrentVarInfo.Name, CurrentVarInfo.DataType, listDtlInfo) < 0 || listDtlInfo.Count == 0)
                    {
                        return tempList;
                    }
                    var mParent = FullName; var pAlias = FullNameAlias;
                    // For an array type the last dotted segment of the name is removed before
                    // member names are appended, so a FullName of "P.A" with a member named "m"
                    // gives "P.m"; other types give "P.A.m". A name with no dot is kept whole.
                    if (IsArrayType(CurrentVarInfo.DataType) && mParent.LastIndexOf('.') >= 0)
                    {
                        mParent = mParent.Substring(0, mParent.LastIndexOf('.'));
                    }
                    if (IsArrayType(CurrentVarInfo.DataType) && pAlias.LastIndexOf('.') >= 0)
                    {
                        pAlias = pAlias.Substring(0, pAlias.LastIndexOf('.'));
                    }
                    foreach (ManagedVariableInfo itemVarInfo in listDtlInfo)
                    {
                        // Both names are written onto the member info objects before VarItem
                        // copies them, so every child node carries its full dotted path.
                        itemVarInfo.FullName = mParent + "." + itemVarInfo.Name;
                        itemVarInfo.FullNameAlias = pAlias + "." + itemVarInfo.Name;
                        tempList.Add(new VarItem(itemVarInfo));
                    }
                }
                return tempList;
            }

            /// <summary>
            /// Matches names such as "ARRAY[0..9] OF INT", and multi-dimensional ones such as
            /// "ARRAY[0..1,0..2] OF REAL" through the repeated range group. The match is
            /// case-sensitive and not anchored, so the pattern may appear anywhere in the text.
            /// </summary>
            private bool IsArrayType(string dataType)
            {
                if (string.IsNullOrEmpty(dataType))
                {
                    return false;
                }

                // 支持多维数组的正则表达式
                string pattern = @"ARRAY\[((\d+)\.{2}(\d+)\,?\s?)+\] OF (\w+)";
                return Regex.IsMatch(dataType, pattern);
            }
        }

        /// <summary>
        /// Base for all tree nodes: a node copies its display values from its ManagedVariableInfo
        /// once, in the constructor, and subclasses supply its children.
        /// </summary>
        public abstract class Item
        {
            public ManagedVariableInfo CurrentVarInfo = null;
            public abstract List<Item> GetChildNodes();
            public List<ManagedVariableInfo> ListVarInfo = new List<ManagedVariableInfo>();

            public Item(ManagedVariableInfo info)
            {
                CurrentVarInfo = info;
                // With null info, as for the root, the strings stay null, the numbers 0 and
                // RefFlag false.
                if (info != null)
                {
                    // Starting ReadyValue as empty is what lets MonitorTree_ShownEditor prefill
                    // the editor on first edit.
                    ReadyValue = string.Empty;
                    TypeName = info.DataType;
                    MonitorValue = info.InitValue;
                    VarName = info.Name;
                    FullName = info.FullName;
                    FullNameAlias = info.FullNameAlias;
                    ReadCount = info.ReadCount;
                    JinZhi = info.JinZhi;
                    RefFlag = info.RefFlag;
                }
            }

            public static Size ImageSize { get; set; }


            public string VarName
            {
                get;
                private set;
            }

            public string FullName
            {
                get;
                private set;
            }

            public string FullNameAlias
            {
                get;
                private set;
            }
            public int ReadCount
            {
                get;
                private set;
            }
            public int JinZhi
            {
                get;
                private set;
            }
            public string TypeName
            {
                get;
                private set;
            }
            public string MonitorValue
            {
                get;
                private set;
            }

            //1为数组data 或者结构体、功能块成员。
            public bool RefFlag
            {
                get;
                private set;
            }
            /// <summary>
            /// Virtual so that VarListItem can override it.
            /// </summary>
            public virtual string ReadyValue { get; set; }


        }
    }
}
