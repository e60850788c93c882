// Stands in for DevExpress.XtraTreeList.Columns: a tree list's columns, with the options only a tree's columns have.
using DevExpress.Utils;
using DevExpress.XtraEditors.Internal;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn : CellTableColumn
    {
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();

        public TreeListOptionsColumnFilter OptionsFilter { get; } = new TreeListOptionsColumnFilter();
    }

    public class TreeListOptionsColumn : ColumnOptions
    {
        public bool AllowMove { get; set; } = true;

        public bool AllowMoveToCustomizationForm { get; set; } = true;

        public bool AllowSize { get; set; } = true;

        public bool AllowSort { get; set; } = true;

        public bool ReadOnly { get; set; }
    }

    public class TreeListOptionsColumnFilter : ColumnFilterOptions
    {
        public DefaultBoolean FilterBySortField { get; set; } = DefaultBoolean.Default;
    }
}
