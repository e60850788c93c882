// Stand-in for the IDE's native MFC classes CWnd, CView, CDocument and CPrgVariableDefineView, which
// PlcBridge.PrgVariableDefineView holds only as pointers. Here each pointer is a block of native
// memory (see Module1) whose int at byte offset 32 is the window handle, as in the native CWnd.

namespace PlcBridge
{
    /// <summary>A native window (frame). Only used through pointers.</summary>
    public struct CWnd
    {
    }

    /// <summary>A native document view. Only used through pointers.</summary>
    public struct CView
    {
    }

    /// <summary>The IDE's document of an open POU. Only used through pointers.</summary>
    public struct CDocument
    {
    }

    /// <summary>The IDE's variable-table view of a POU. Only used through pointers.</summary>
    public struct CPrgVariableDefineView
    {
    }
}
