// Stands in for the DevExpress.XtraTreeList options, enums, hit information and event arguments a tree list uses.
using System;
using System.Collections;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum TreeListViewStyle
    {
        Default,
        TableView
    }

    public enum TreeListEditorShowMode
    {
        Default,
        /// <summary>A press on the focused cell opens its editor.</summary>
        MouseDownFocused
    }

    public enum HitInfoType
    {
        None,
        Empty,
        Column,
        RowIndent,
        Button,
        Cell
    }

    public class TreeListOptionsBehavior
    {
        public TreeListEditorShowMode EditorShowMode { get; set; }
    }

    /// <summary>Which built-in menus the tree offers; it offers none, so these are kept only.</summary>
    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;

        public bool EnableFooterMenu { get; set; } = true;

        public bool EnableNodeMenu { get; set; } = true;

        public DefaultBoolean ShowAddNodeItems { get; set; } = DefaultBoolean.Default;

        public bool ShowAutoFilterRowItem { get; set; } = true;

        public bool ShowExpandCollapseItems { get; set; } = true;
    }

    public class TreeListOptionsSelection
    {
        /// <summary>Whether Ctrl and Shift clicks and SelectAll select several nodes.</summary>
        public bool MultiSelect { get; set; }
    }

    /// <summary>What lies at a point of the tree.</summary>
    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; internal set; }

        public TreeListNode Node { get; internal set; }
    }

    /// <summary>Asks for the child objects of a node's object (the data source's for the top nodes).</summary>
    public class VirtualTreeGetChildNodesInfo
    {
        internal VirtualTreeGetChildNodesInfo(object node)
        {
            Node = node;
        }

        public object Node { get; }

        public IList Children { get; set; }
    }

    public delegate void VirtualTreeGetChildNodesEventHandler(object sender, VirtualTreeGetChildNodesInfo e);

    /// <summary>Asks for the value of a node's object in a column.</summary>
    public class VirtualTreeGetCellValueInfo
    {
        internal VirtualTreeGetCellValueInfo(object node, TreeListColumn column)
        {
            Node = node;
            Column = column;
        }

        public object Node { get; }

        public TreeListColumn Column { get; }

        public object CellData { get; set; }
    }

    public delegate void VirtualTreeGetCellValueEventHandler(object sender, VirtualTreeGetCellValueInfo e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode node) : base(node)
        {
        }
    }

    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);

    public class AfterDropNodeEventArgs : NodeEventArgs
    {
        public AfterDropNodeEventArgs(TreeListNode node) : base(node)
        {
        }
    }

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode node) : base(node)
        {
        }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    /// <summary>Lets a handler give the repository item a cell is edited with.</summary>
    public class GetCustomNodeCellEditEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellEditEventArgs(TreeListNode node, TreeListColumn column) : base(node)
        {
            Column = column;
        }

        public TreeListColumn Column { get; }

        public RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);

    /// <summary>An edited cell's new and old value; the value a handler sets is the one stored.</summary>
    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value, object oldValue) : base(node)
        {
            Column = column;
            Value = value;
            OldValue = oldValue;
        }

        public TreeListColumn Column { get; }

        public object Value { get; set; }

        public object OldValue { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}

namespace DevExpress.XtraTab
{
    /// <summary>Keeps the namespace the monitor imports; nothing from it is used.</summary>
    internal static class NamespaceHolder
    {
    }
}
