// Stand-in for the grid of the IDE's native variable-table view (CPrgVariableDefineView): one POU's
// variables as lines (scope, name, type, initial value, comment), read from the variable manager
// and written back to it after every change made in the table.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PlcIde
{
    public class PrgVariableTable : DataGridView
    {
        /// <summary>One line of the table.</summary>
        public class VarLine
        {
            public string Scope = "VAR";
            public string Name = string.Empty;
            public string Address = string.Empty;
            public string DataType = string.Empty;
            public string InitValue = string.Empty;
            public string Comment = string.Empty;

            public VarLine Clone()
            {
                return (VarLine)MemberwiseClone();
            }
        }

        /// <summary>The IDE's clipboard of copied lines, shared by every table.</summary>
        private static readonly List<VarLine> RowClipboard = new List<VarLine>();

        private readonly int _pouType;
        private bool _loaded;
        private bool _loading;
        private bool _storing;

        public PrgVariableTable(string pouName, int pouType)
        {
            PouName = pouName;
            _pouType = pouType;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = true;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            BackgroundColor = SystemColors.Window;
            RowHeadersWidth = 24;
            AddColumn("Scope", "Scope", 20);
            AddColumn("Name", "Name", 25);
            AddColumn("Address", "Address", 12);
            AddColumn("DataType", "Data type", 20);
            AddColumn("InitValue", "Initial value", 15);
            AddColumn("Comment", "Comment", 30);
            CellEndEdit += delegate { Store(); };
            VarManager.DeclarationChanged += OnDeclarationChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                VarManager.DeclarationChanged -= OnDeclarationChanged;
            base.Dispose(disposing);
        }

        /// <summary>Declarations changed elsewhere (the text page, auto-declared variables) show in the table.</summary>
        private void OnDeclarationChanged(string pouName)
        {
            if (_storing || !VarManager.Same(pouName, PouName) || IsDisposed)
                return;
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new Action<string>(OnDeclarationChanged), pouName);
                return;
            }
            int current = CurrentLine;
            bool modified = Modified;
            Reload();
            Modified = modified;
            SelectLine(Math.Min(current, Rows.Count - 1));
        }

        private void AddColumn(string name, string header, float weight)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn { Name = name, HeaderText = header, FillWeight = weight, SortMode = DataGridViewColumnSortMode.NotSortable };
            Columns.Add(column);
        }

        private string _pouName;

        /// <summary>The POU shown; the variable manager knows the table's window by it.</summary>
        public string PouName
        {
            get { return _pouName; }
            set
            {
                _pouName = value;
                if (IsHandleCreated)
                    VarManager.RegisterTable(Handle, value);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            VarManager.RegisterTable(Handle, _pouName);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            VarManager.UnregisterTable(Handle);
            base.OnHandleDestroyed(e);
        }

        /// <summary>Whether a line was changed since the table was last loaded.</summary>
        public bool Modified { get; private set; }

        private int CurrentLine
        {
            get { return CurrentCell != null ? CurrentCell.RowIndex : -1; }
        }

        public bool HasSelection
        {
            get { return CurrentLine >= 0 || SelectedRows.Count > 0; }
        }

        /// <summary>Lines can be inserted once the variable manager gave the POU's declarations.</summary>
        public bool CanInsert
        {
            get { return _loaded; }
        }

        public bool CanPaste
        {
            get { return _loaded && RowClipboard.Count > 0; }
        }

        /// <summary>A line moves only within its own scope block.</summary>
        public bool CanMove(int step)
        {
            int from = CurrentLine;
            int to = from + step;
            return from >= 0 && to >= 0 && to < Rows.Count && LineAt(from).Scope == LineAt(to).Scope;
        }

        public List<VarLine> Lines
        {
            get
            {
                List<VarLine> lines = new List<VarLine>();
                for (int i = 0; i < Rows.Count; i++)
                    lines.Add(LineAt(i));
                return lines;
            }
        }

        private VarLine LineAt(int index)
        {
            DataGridViewCellCollection cells = Rows[index].Cells;
            return new VarLine
            {
                Scope = Convert.ToString(cells["Scope"].Value).Trim(),
                Name = Convert.ToString(cells["Name"].Value).Trim(),
                Address = Convert.ToString(cells["Address"].Value).Trim(),
                DataType = Convert.ToString(cells["DataType"].Value).Trim(),
                InitValue = Convert.ToString(cells["InitValue"].Value).Trim(),
                Comment = Convert.ToString(cells["Comment"].Value).Trim(),
            };
        }

        private void InsertRow(int index, VarLine line)
        {
            Rows.Insert(index, line.Scope, line.Name, line.Address, line.DataType, line.InitValue, line.Comment);
        }

        private void SetLine(int index, VarLine line)
        {
            DataGridViewCellCollection cells = Rows[index].Cells;
            cells["Scope"].Value = line.Scope;
            cells["Name"].Value = line.Name;
            cells["Address"].Value = line.Address;
            cells["DataType"].Value = line.DataType;
            cells["InitValue"].Value = line.InitValue;
            cells["Comment"].Value = line.Comment;
        }

        private void SelectLine(int index)
        {
            ClearSelection();
            if (index < 0 || index >= Rows.Count)
                return;
            CurrentCell = Rows[index].Cells["Name"];
            Rows[index].Selected = true;
        }

        private List<int> SelectedLines()
        {
            List<int> indices = new List<int>();
            foreach (DataGridViewRow row in SelectedRows)
                indices.Add(row.Index);
            if (indices.Count == 0 && CurrentLine >= 0)
                indices.Add(CurrentLine);
            indices.Sort();
            return indices;
        }

        /// <summary>The name, or the name with the first free number appended, unused in the table.</summary>
        private string FreeName(string name)
        {
            HashSet<string> used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < Rows.Count; i++)
                used.Add(LineAt(i).Name);
            if (name.Length > 0 && !used.Contains(name))
                return name;
            int n = 1;
            while (used.Contains(name + n))
                n++;
            return name + n;
        }

        /// <summary>Inserts a BOOL line below the current one, in its scope.</summary>
        public void InsertLine()
        {
            if (!CanInsert)
                return;
            int current = CurrentLine;
            // In an empty table the first line is a global variable in the global list (POU type 34), a local one elsewhere.
            VarLine line = new VarLine { Scope = _pouType == 34 ? "VAR_GLOBAL" : "VAR", Name = FreeName("Var"), DataType = "BOOL" };
            if (current >= 0)
                line.Scope = LineAt(current).Scope;
            else if (Rows.Count > 0)
                line.Scope = LineAt(Rows.Count - 1).Scope;
            int at = current >= 0 ? current + 1 : Rows.Count;
            InsertRow(at, line);
            SelectLine(at);
            Store();
        }

        public void MoveLine(int step)
        {
            if (!CanMove(step))
                return;
            int from = CurrentLine;
            VarLine line = LineAt(from);
            SetLine(from, LineAt(from + step));
            SetLine(from + step, line);
            SelectLine(from + step);
            Store();
        }

        public void DeleteLines()
        {
            List<int> lines = SelectedLines();
            if (lines.Count == 0)
                return;
            for (int i = lines.Count - 1; i >= 0; i--)
                Rows.RemoveAt(lines[i]);
            SelectLine(Math.Min(lines[0], Rows.Count - 1));
            Store();
        }

        public void CopyRows()
        {
            List<int> lines = SelectedLines();
            if (lines.Count == 0)
                return;
            RowClipboard.Clear();
            foreach (int i in lines)
                RowClipboard.Add(LineAt(i));
        }

        public void CutRows()
        {
            CopyRows();
            DeleteLines();
        }

        /// <summary>Inserts the copied lines below the current one, in its scope, renamed where a name is taken.</summary>
        public void PasteRows()
        {
            if (!CanPaste)
                return;
            int current = CurrentLine;
            int at = current >= 0 ? current + 1 : Rows.Count;
            foreach (VarLine copied in RowClipboard)
            {
                VarLine line = copied.Clone();
                if (current >= 0)
                    line.Scope = LineAt(current).Scope;
                line.Name = FreeName(line.Name);
                InsertRow(at++, line);
            }
            SelectLine(at - 1);
            Store();
        }

        /// <summary>Reads the POU's variables from the variable manager.</summary>
        public void Reload()
        {
            _loading = true;
            try
            {
                Rows.Clear();
                List<VarLine> lines = VarTableData.Load(PouName, _pouType);
                _loaded = lines != null;
                if (lines != null)
                {
                    foreach (VarLine line in lines)
                        InsertRow(Rows.Count, line);
                }
                Modified = false;
            }
            finally
            {
                _loading = false;
            }
        }

        /// <summary>Writes the lines back to the variable manager as the POU's declarations.</summary>
        private void Store()
        {
            if (_loading || !_loaded)
                return;
            Modified = true;
            _storing = true;
            try
            {
                VarTableData.Store(PouName, _pouType, Lines);
            }
            finally
            {
                _storing = false;
            }
            Invalidate();
        }
    }
}
