// Stands in for the DevExpress extension namespaces that the trace view imports; nothing from them is used, so each
// holds only a type that keeps the namespace in the assembly.
namespace DevExpress.Data.Extensions
{
    internal static class NamespaceHolder
    {
    }
}

namespace DevExpress.Utils.Extensions
{
    internal static class NamespaceHolder
    {
    }
}
