using System;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// A shape held in a PrimitiveCollection, with the control it belongs to.
    /// </summary>
    public class Primitive : ICloneable
    {
        /// <summary>
        /// The control the shape is on; null once it is taken out of its collection.
        /// </summary>
        public Control OwnerControl { get; set; }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }
}
