using System;
using System.ComponentModel.Design;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Design-time editor of a PrimitiveCollection: its items are the collection's Primitive shapes.
    /// </summary>
    public class GradientPanelExtCollectionEditor : CollectionEditor
    {
        public GradientPanelExtCollectionEditor(Type type)
            : base(type)
        {
        }
    }
}
