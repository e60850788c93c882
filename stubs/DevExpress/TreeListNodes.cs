// Stands in for DevExpress.XtraTreeList.Nodes: a tree list's nodes, each holding its cell values and its child nodes.
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly Dictionary<TreeListColumn, object> _values = new Dictionary<TreeListColumn, object>();
        private bool _expanded;

        internal TreeListNode(TreeList treeList, TreeListNode parentNode, object virtualData)
        {
            TreeList = treeList;
            ParentNode = parentNode;
            VirtualData = virtualData;
            Nodes = new TreeListNodes(treeList, this);
        }

        internal TreeList TreeList { get; }

        internal TreeListNode ParentNode { get; }

        public TreeListNodes Nodes { get; }

        internal int Level => ParentNode == null ? 0 : ParentNode.Level + 1;

        /// <summary>The object a virtual tree made this node for.</summary>
        internal object VirtualData { get; }

        /// <summary>The child objects the virtual tree gave, asked once; the nodes are made when the node expands.</summary>
        internal IList ChildData { get; set; }

        internal bool ChildrenLoaded { get; set; }

        internal bool HasChildren => TreeList.NodeHasChildren(this);

        internal bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (value)
                {
                    TreeList.ExpandNode(this);
                }
                else
                {
                    TreeList.CollapseNode(this);
                }
            }
        }

        internal void SetExpanded(bool expanded)
        {
            _expanded = expanded;
        }

        public object GetValue(TreeListColumn column)
        {
            if (column == null)
            {
                return null;
            }
            if (!_values.TryGetValue(column, out object value))
            {
                value = TreeList.RequestCellValue(this, column);
                _values[column] = value;
            }
            return value;
        }

        /// <summary>The value in the column at this index of the tree's Columns.</summary>
        public object GetValue(int columnIndex)
        {
            return columnIndex >= 0 && columnIndex < TreeList.Columns.Count ? GetValue(TreeList.Columns[columnIndex]) : null;
        }

        public void SetValue(TreeListColumn column, object value)
        {
            _values[column] = value;
            TreeList.Invalidate();
        }
    }

    /// <summary>The child nodes of a node, or the tree's top nodes.</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> _nodes = new List<TreeListNode>();

        internal TreeListNodes(TreeList treeList, TreeListNode parentNode)
        {
            TreeList = treeList;
            ParentNode = parentNode;
        }

        internal TreeList TreeList { get; }

        internal TreeListNode ParentNode { get; }

        public int Count => ListForRead.Count;

        /// <summary>The top nodes of a tree whose data source is not read yet are read first.</summary>
        private List<TreeListNode> ListForRead
        {
            get
            {
                if (ParentNode == null)
                {
                    TreeList.EnsureLoaded();
                }
                return _nodes;
            }
        }

        internal List<TreeListNode> Items => _nodes;

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return ListForRead.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
