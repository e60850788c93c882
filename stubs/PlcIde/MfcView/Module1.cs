// Stand-in for the IDE's native module behind PlcBridge.PrgVariableDefineView: the functions that
// create, drive and release the MFC variable-table view of a POU, and the two user32 calls the
// bridge makes on the view's window. Each CWnd*/CView* is a block of native memory holding at byte
// offset 32 the handle of the managed window that stands in for it (a frame panel, or the
// PrgVariableTable grid for the view), so the bridge's pointer code reads it as it would natively.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PlcIde;

namespace PlcBridge
{
    public static unsafe class Module1
    {
        private const int HwndOffset = 32;
        private const int BlockSize = 64;
        private const uint RDW_INVALIDATE = 0x1;
        private const uint RDW_UPDATENOW = 0x100;
        private const uint WM_COPYROWS = 5131;
        private const uint WM_CUTROWS = 5132;
        private const uint WM_PASTEROWS = 5133;

        private static readonly Dictionary<IntPtr, Control> Blocks = new Dictionary<IntPtr, Control>();

        /// <summary>Allocates the native block of a window and keeps its handle at offset 32.</summary>
        private static void* NewBlock(Control window)
        {
            IntPtr block = Marshal.AllocHGlobal(BlockSize);
            for (int i = 0; i < BlockSize; i += 4)
                Marshal.WriteInt32(block, i, 0);
            Blocks[block] = window;
            Marshal.WriteInt32(block, HwndOffset, (int)window.Handle);
            window.HandleCreated += delegate
            {
                if (Blocks.ContainsKey(block))
                    Marshal.WriteInt32(block, HwndOffset, (int)window.Handle);
            };
            return (void*)block;
        }

        private static Control WindowOf(void* block)
        {
            Control window;
            return block != null && Blocks.TryGetValue((IntPtr)block, out window) ? window : null;
        }

        private static PrgVariableTable TableOf(CPrgVariableDefineView* view)
        {
            return WindowOf(view) as PrgVariableTable;
        }

        /// <summary>Creates a frame window as a child of the window hwndParent, filling it.</summary>
        public static CWnd* CreateFrame(int hwndParent)
        {
            Control parent = Control.FromHandle((IntPtr)hwndParent);
            if (parent == null)
                return null;
            Panel frame = new Panel { Bounds = new Rectangle(Point.Empty, parent.ClientSize) };
            parent.Controls.Add(frame);
            return (CWnd*)NewBlock(frame);
        }

        /// <summary>Creates the variable-table view of a POU in the frame and loads its variables.</summary>
        public static CView* CreatePrgVariableDefineView(CWnd* frame, string pouName, CDocument* document, int pouType)
        {
            Control parent = WindowOf(frame);
            if (parent == null)
                return null;
            PrgVariableTable table = new PrgVariableTable(pouName, pouType);
            table.Bounds = new Rectangle(Point.Empty, parent.ClientSize);
            parent.Controls.Add(table);
            table.Reload();
            return (CView*)NewBlock(table);
        }

        /// <summary>Destroys a window made by CreateFrame or CreatePrgVariableDefineView and frees its block.</summary>
        public static void DestroyWindow(CWnd* wnd)
        {
            Control window = WindowOf(wnd);
            if (window == null)
                return;
            Blocks.Remove((IntPtr)wnd);
            window.Dispose();
            Marshal.FreeHGlobal((IntPtr)wnd);
        }

        public static void SetPouName(CPrgVariableDefineView* view, string pouName)
        {
            PrgVariableTable table = TableOf(view);
            if (table != null)
                table.PouName = pouName;
        }

        public static void AddVarToMonitorForm(CPrgVariableDefineView* view, string name, string dataType, int readCount, bool refFlag)
        {
            if (TableOf(view) != null)
                MonitorForm.Add(name, dataType, readCount, refFlag);
        }

        public static int RedrawWindow(int hwnd, int rect, int region, uint flags)
        {
            Control window = Control.FromHandle((IntPtr)hwnd);
            if (window == null)
                return 0;
            if ((flags & RDW_INVALIDATE) != 0)
                window.Invalidate(true);
            if ((flags & RDW_UPDATENOW) != 0)
                window.Update();
            return 1;
        }

        public static int SendMessageW(int hwnd, uint msg, uint wParam, int lParam)
        {
            PrgVariableTable table = Control.FromHandle((IntPtr)hwnd) as PrgVariableTable;
            if (table == null)
                return 0;
            switch (msg)
            {
                case WM_COPYROWS:
                    table.CopyRows();
                    return 1;
                case WM_CUTROWS:
                    table.CutRows();
                    return 1;
                case WM_PASTEROWS:
                    table.PasteRows();
                    return 1;
            }
            return 0;
        }

        /// <summary>Moves and sizes a window.</summary>
        public static void cao(CWnd* wnd, int x, int y, int cx, int cy, int repaint)
        {
            Control window = WindowOf(wnd);
            if (window == null)
                return;
            window.SetBounds(x, y, cx, cy);
            if (repaint != 0)
                window.Invalidate(true);
        }

        /// <summary>Inserts a line.</summary>
        public static void cse(CPrgVariableDefineView* view)
        {
            TableOf(view)?.InsertLine();
        }

        /// <summary>Moves the current line up.</summary>
        public static void csf(CPrgVariableDefineView* view)
        {
            TableOf(view)?.MoveLine(-1);
        }

        /// <summary>Moves the current line down.</summary>
        public static void csg(CPrgVariableDefineView* view)
        {
            TableOf(view)?.MoveLine(1);
        }

        /// <summary>Deletes the selected lines.</summary>
        public static void csh(CPrgVariableDefineView* view)
        {
            TableOf(view)?.DeleteLines();
        }

        public static bool csi(CPrgVariableDefineView* view)
        {
            PrgVariableTable table = TableOf(view);
            return table != null && table.CanInsert;
        }

        public static bool csj(CPrgVariableDefineView* view)
        {
            PrgVariableTable table = TableOf(view);
            return table != null && table.CanMove(-1);
        }

        public static bool csk(CPrgVariableDefineView* view)
        {
            PrgVariableTable table = TableOf(view);
            return table != null && table.CanMove(1);
        }

        public static bool csl(CPrgVariableDefineView* view)
        {
            PrgVariableTable table = TableOf(view);
            return table != null && table.HasSelection;
        }

        /// <summary>Reloads the table from the variable manager.</summary>
        public static void cry(CPrgVariableDefineView* view)
        {
            TableOf(view)?.Reload();
        }

        public static bool csb(CPrgVariableDefineView* view)
        {
            PrgVariableTable table = TableOf(view);
            return table != null && table.CanPaste;
        }

        public static bool crz(CPrgVariableDefineView* view)
        {
            PrgVariableTable table = TableOf(view);
            return table != null && table.HasSelection;
        }

        public static bool csa(CPrgVariableDefineView* view)
        {
            PrgVariableTable table = TableOf(view);
            return table != null && table.HasSelection;
        }

        /// <summary>Whether the declarations were changed in the table since it was last loaded.</summary>
        public static bool csd(CPrgVariableDefineView* view)
        {
            PrgVariableTable table = TableOf(view);
            return table != null && table.Modified;
        }
    }
}
