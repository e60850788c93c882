using System.ComponentModel;

namespace Lanvaria.Reflection
{
    /// <summary>
    /// Design-time component of a form that names the member through which the designer loads a
    /// type by name (e.g. "TabStyleName"). It does nothing at run time.
    /// </summary>
    public class TypeLoader : Component
    {
        public TypeLoader(IContainer container)
        {
            container.Add(this);
        }

        public string InvokeMemberName { get; set; }
    }
}
