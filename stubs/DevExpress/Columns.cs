// Stands in for what the DevExpress grid and tree list columns share: caption, width, visibility, cell appearance,
// edit and filter options, and a column collection that tells its owner when a column changes.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Internal
{
    public abstract class CellTableColumn
    {
        private bool _visible;
        private int _visibleIndex = -1;
        private int _width = 75;
        private string _caption;

        protected CellTableColumn()
        {
            AppearanceCell = new AppearanceObject();
            AppearanceCell.Changed += (s, e) => Changed();
        }

        /// <summary>Told when the column changes; given by the collection the column is added to.</summary>
        internal Action OwnerChanged { get; set; }

        public AppearanceObject AppearanceCell { get; }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; Changed(); }
        }

        /// <summary>The field of the data the cells show.</summary>
        public string FieldName { get; set; }

        public string Name { get; set; }

        public int MinWidth { get; set; }

        /// <summary>The column's share of the table's width.</summary>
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

        private void Changed()
        {
            OwnerChanged?.Invoke();
        }
    }

    public class ColumnOptions
    {
        public bool AllowEdit { get; set; } = true;

        public bool AllowFocus { get; set; } = true;
    }

    public class ColumnFilterOptions
    {
        public bool AllowAutoFilter { get; set; } = true;

        public bool AllowFilter { get; set; } = true;
    }

    public class ColumnCollection<TColumn> : List<TColumn> where TColumn : CellTableColumn
    {
        private readonly Action _changed;

        internal ColumnCollection(Action changed)
        {
            _changed = changed;
        }

        public new void AddRange(IEnumerable<TColumn> columns)
        {
            foreach (TColumn column in columns)
            {
                column.OwnerChanged = _changed;
                Add(column);
            }
            _changed();
        }

        /// <summary>The shown columns in their order.</summary>
        internal List<TColumn> VisibleColumns()
        {
            return this.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        }
    }
}
