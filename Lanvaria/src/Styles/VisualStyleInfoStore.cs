using System;
using System.Runtime.Serialization;

namespace Lanvaria.Styles
{
    /// <summary>
    /// The store of a visual style.
    /// </summary>
    [Serializable]
    public abstract class VisualStyleInfoStore : StyleInfoStore
    {
        protected VisualStyleInfoStore()
        {
        }

        protected VisualStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
