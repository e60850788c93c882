// Stands in for DevExpress.XtraTreeList.Columns: a tree list's columns, with their captions, widths, visibility,
// cell appearance and edit permissions.
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        private bool _visible;
        private int _visibleIndex = -1;
        private int _width = 75;
        private string _caption;

        public TreeListColumn()
        {
            AppearanceCell = new AppearanceObject();
            AppearanceCell.Changed += (s, e) => Changed();
            OptionsColumn = new TreeListOptionsColumn();
            OptionsFilter = new TreeListOptionsColumnFilter();
        }

        internal TreeList TreeList { get; set; }

        public AppearanceObject AppearanceCell { get; }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; Changed(); }
        }

        public string FieldName { get; set; }

        public string Name { get; set; }

        public int MinWidth { get; set; }

        public int Width
        {
            get { return _width; }
            set { _width = value < MinWidth ? MinWidth : value; Changed(); }
        }

        /// <summary>Whether the column shows; a shown column without a place goes last.</summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (!value)
                {
                    _visibleIndex = -1;
                }
                else if (_visibleIndex < 0)
                {
                    _visibleIndex = int.MaxValue;
                }
                Changed();
            }
        }

        /// <summary>The column's place among the shown columns; a negative place hides it.</summary>
        public int VisibleIndex
        {
            get { return _visibleIndex; }
            set
            {
                _visibleIndex = value;
                _visible = value >= 0;
                Changed();
            }
        }

        public TreeListOptionsColumn OptionsColumn { get; }

        public TreeListOptionsColumnFilter OptionsFilter { get; }

        private void Changed()
        {
            TreeList?.OnColumnsChanged();
        }
    }

    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;

        public bool AllowFocus { get; set; } = true;

        public bool AllowMove { get; set; } = true;

        public bool AllowMoveToCustomizationForm { get; set; } = true;

        public bool AllowSize { get; set; } = true;

        public bool AllowSort { get; set; } = true;

        public bool ReadOnly { get; set; }
    }

    public class TreeListOptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;

        public bool AllowFilter { get; set; } = true;

        public DefaultBoolean FilterBySortField { get; set; } = DefaultBoolean.Default;
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
        private readonly TreeList _treeList;

        internal TreeListColumnCollection(TreeList treeList)
        {
            _treeList = treeList;
        }

        public new void Add(TreeListColumn column)
        {
            column.TreeList = _treeList;
            base.Add(column);
            _treeList.OnColumnsChanged();
        }

        public new void AddRange(IEnumerable<TreeListColumn> columns)
        {
            foreach (TreeListColumn column in columns)
            {
                Add(column);
            }
        }

        /// <summary>The shown columns in their order.</summary>
        internal List<TreeListColumn> VisibleColumns()
        {
            return this.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        }
    }
}
