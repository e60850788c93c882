// Stands in for DevExpress.XtraGrid: a grid control that shows the rows of a bound DataTable through its grid view, whose
// columns give captions, visibility and edit permissions, and whose cells are edited in place with repository items.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Internal;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : CellTable, ISupportInitialize
    {
        private BaseView _mainView;
        private object _dataSource;
        private DataView _rows;
        private List<GridColumn> _visibleColumns = new List<GridColumn>();

        public GridControl()
        {
            RepositoryItems = new List<RepositoryItem>();
            ViewCollection = new List<BaseView>();
        }

        public List<RepositoryItem> RepositoryItems { get; }

        public List<BaseView> ViewCollection { get; }

        public BaseView MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                if (value != null && value.GridControl != this)
                {
                    value.GridControl = this;
                }
                ViewChanged();
            }
        }

        private GridView View => _mainView as GridView;

        /// <summary>A DataTable or DataView whose rows the grid shows.</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                CloseEditor(false);
                if (_rows != null)
                {
                    _rows.ListChanged -= Rows_ListChanged;
                }
                _dataSource = value;
                _rows = value is DataTable table ? table.DefaultView : value as DataView;
                if (_rows != null)
                {
                    _rows.ListChanged += Rows_ListChanged;
                }
                RefreshDataSource();
            }
        }

        /// <summary>Reads the bound rows again.</summary>
        public void RefreshDataSource()
        {
            int count = RowCount;
            if (FocusedRowIndex >= count || (FocusedRowIndex < 0 && count > 0))
            {
                SetFocusedCell(count > 0 ? 0 : -1, FocusedColumnIndex);
            }
            RowsChanged();
        }

        private void Rows_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (!IsEditorShown)
            {
                RefreshDataSource();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            RowsChanged();
        }

        internal DataRowView Row(int rowHandle)
        {
            return _rows != null && rowHandle >= 0 && rowHandle < _rows.Count ? _rows[rowHandle] : null;
        }

        internal int FocusedRow => FocusedRowIndex;

        internal GridColumn FocusedGridColumn
        {
            get
            {
                int index = FocusedColumnIndex;
                return index >= 0 && index < _visibleColumns.Count ? _visibleColumns[index] : null;
            }
        }

        /// <summary>Tells the grid its view or the view's columns changed.</summary>
        internal void ViewChanged()
        {
            _visibleColumns = View?.Columns.VisibleColumns() ?? new List<GridColumn>();
            RowsChanged();
        }


        // The table's content, through the main view.

        protected override int RowCount => _rows?.Count ?? 0;

        protected override IReadOnlyList<CellTableColumn> ShownColumns => _visibleColumns;

        protected override object CellValue(int row, int column)
        {
            return View.GetRowCellValue(row, _visibleColumns[column]);
        }

        protected override AppearanceObject RowAppearance(int row)
        {
            return row == FocusedRowIndex && View != null ? View.Appearance.FocusedRow : null;
        }

        protected override bool CanFocusColumn(int column)
        {
            return _visibleColumns[column].OptionsColumn.AllowFocus;
        }

        protected override bool CanEditCell(int row, int column)
        {
            return _visibleColumns[column].OptionsColumn.AllowEdit;
        }

        protected override bool RaiseShowingEditor()
        {
            return View.RaiseShowingEditor();
        }

        protected override RepositoryItem EditorItem(int row, int column)
        {
            return View.EditorItem(_visibleColumns[column]);
        }

        protected override void PostEditorValue(int row, int column, object value)
        {
            View.PostEditorValue(row, _visibleColumns[column], value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _rows != null)
            {
                _rows.ListChanged -= Rows_ListChanged;
            }
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : CellTableColumn
    {
        /// <summary>The repository item the column's cells are edited with; null for a text editor.</summary>
        public RepositoryItem ColumnEdit { get; set; }

        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        public ColumnFilterOptions OptionsFilter { get; } = new ColumnFilterOptions();
    }

    public class OptionsColumn : ColumnOptions
    {
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A way of showing a grid control's data.</summary>
    public class BaseView : Component, ISupportInitialize
    {
        private GridControl _gridControl;

        public GridControl GridControl
        {
            get { return _gridControl; }
            set
            {
                _gridControl = value;
                if (value != null && value.MainView != this)
                {
                    value.MainView = this;
                }
            }
        }

        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>Shows the grid control's rows as a table of its columns.</summary>
    public class GridView : BaseView
    {
        public GridView()
        {
            Columns = new ColumnCollection<GridColumn>(() => GridControl?.ViewChanged());
        }

        public ColumnCollection<GridColumn> Columns { get; }

        public GridViewAppearances Appearance { get; } = new GridViewAppearances();

        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();

        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public event CancelEventHandler ShowingEditor;

        public event CustomRowCellEditEventHandler CustomRowCellEdit;

        public bool IsEditing => GridControl != null && GridControl.IsEditorShown;

        /// <summary>The value in the open editor.</summary>
        public object EditingValue
        {
            get { return GridControl?.EditingValue; }
            set
            {
                if (GridControl != null)
                {
                    GridControl.EditingValue = value;
                }
            }
        }

        /// <summary>The focused row's index among the bound rows; -1 when there are none.</summary>
        public int FocusedRowHandle => GridControl?.FocusedRow ?? -1;

        public GridColumn FocusedColumn => GridControl?.FocusedGridColumn;

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            DataRowView row = GridControl?.Row(rowHandle);
            return row == null || fieldName == null || !row.Row.Table.Columns.Contains(fieldName) ? null : row[fieldName];
        }

        internal object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return GetRowCellValue(rowHandle, column?.FieldName);
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            SetRowCellValue(rowHandle, column?.FieldName, value);
        }

        internal void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            DataRowView row = GridControl?.Row(rowHandle);
            if (row == null || fieldName == null || !row.Row.Table.Columns.Contains(fieldName))
            {
                return;
            }
            row[fieldName] = value ?? DBNull.Value;
            row.EndEdit();
            GridControl.Invalidate();
        }

        public object GetFocusedRowCellValue(string fieldName)
        {
            return GetRowCellValue(FocusedRowHandle, fieldName);
        }

        public void SetFocusedRowCellValue(string fieldName, object value)
        {
            SetRowCellValue(FocusedRowHandle, fieldName, value);
        }

        /// <summary>The value of the focused cell.</summary>
        public object GetFocusedValue()
        {
            return GetRowCellValue(FocusedRowHandle, FocusedColumn);
        }

        /// <summary>Turns the value an editor holds into the value stored in the cell.</summary>
        protected virtual object ExtractEditingValue(GridColumn column, object editingValue)
        {
            return editingValue;
        }

        internal bool RaiseShowingEditor()
        {
            CancelEventArgs args = new CancelEventArgs();
            ShowingEditor?.Invoke(this, args);
            return !args.Cancel;
        }

        internal RepositoryItem EditorItem(GridColumn column)
        {
            CustomRowCellEditEventArgs args = new CustomRowCellEditEventArgs(column.ColumnEdit);
            CustomRowCellEdit?.Invoke(this, args);
            return args.RepositoryItem;
        }

        internal void PostEditorValue(int rowHandle, GridColumn column, object value)
        {
            value = ExtractEditingValue(column, value);
            object old = GetRowCellValue(rowHandle, column);
            if (!Equals(old is DBNull ? null : old, value))
            {
                SetRowCellValue(rowHandle, column, value);
            }
        }
    }

    public class GridViewAppearances
    {
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();

        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
    }

    /// <summary>What the user may rearrange; the grid offers none of it, so these are kept only.</summary>
    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;

        public bool AllowColumnResizing { get; set; } = true;

        public bool AllowFilter { get; set; } = true;

        public bool AllowGroup { get; set; } = true;

        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
    }

    /// <summary>Lets a handler give the repository item a cell is edited with.</summary>
    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(RepositoryItem repositoryItem)
        {
            RepositoryItem = repositoryItem;
        }

        public RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
}
