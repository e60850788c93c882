using System;
using System.Reflection;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Resolves a request for an assembly of this library to the copy already loaded, whatever
    /// version the request names.
    /// </summary>
    public static class SharedBaseAssembly
    {
        public static Assembly AssemblyResolver(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.GetName().Name == name)
                    return a;
            }
            return null;
        }
    }
}
