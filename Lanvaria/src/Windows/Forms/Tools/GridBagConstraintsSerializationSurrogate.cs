/*
 * Lets a formatter that uses a surrogate selector save and restore GridBagConstraints.
 * GetObjectData writes twelve properties under fixed string keys. SetObjectData reads the same
 * keys back into the instance the formatter passes in. The key strings in both methods must stay
 * identical, because a renamed or missing key makes the matching Get call throw
 * SerializationException on load.
 */
using System.Runtime.Serialization;

namespace Lanvaria.Windows.Forms.Tools
{
    public class GridBagConstraintsSerializationSurrogate : ISerializationSurrogate
    {
        void ISerializationSurrogate.GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            // The cast throws InvalidCastException if the selector routes any other type to this
            // surrogate.
            GridBagConstraints gridBagConstraints = (GridBagConstraints)obj;
            info.AddValue("gridPosX", gridBagConstraints.GridPosX);
            info.AddValue("gridPosY", gridBagConstraints.GridPosY);
            info.AddValue("cellSpanX", gridBagConstraints.CellSpanX);
            info.AddValue("cellSpanY", gridBagConstraints.CellSpanY);
            info.AddValue("weightX", gridBagConstraints.WeightX);
            info.AddValue("weightY", gridBagConstraints.WeightY);
            // Anchor, Fill and Insets are stored as objects, so reading them back needs GetValue
            // with the exact type rather than a typed getter.
            info.AddValue("anchor", gridBagConstraints.Anchor);
            info.AddValue("fill", gridBagConstraints.Fill);
            info.AddValue("insets", gridBagConstraints.Insets);
            info.AddValue("ipadX", gridBagConstraints.IpadX);
            info.AddValue("ipadY", gridBagConstraints.IpadY);
            info.AddValue("isEmpty", gridBagConstraints.IsEmpty);
        }

        object ISerializationSurrogate.SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            GridBagConstraints gridBagConstraints = (GridBagConstraints)obj;
            gridBagConstraints.GridPosX = info.GetInt32("gridPosX");
            gridBagConstraints.GridPosY = info.GetInt32("gridPosY");
            gridBagConstraints.CellSpanX = info.GetInt32("cellSpanX");
            gridBagConstraints.CellSpanY = info.GetInt32("cellSpanY");
            gridBagConstraints.WeightX = info.GetInt32("weightX");
            gridBagConstraints.WeightY = info.GetInt32("weightY");
            gridBagConstraints.Anchor = (AnchorTypes)info.GetValue("anchor", typeof(AnchorTypes));
            gridBagConstraints.Fill = (FillType)info.GetValue("fill", typeof(FillType));
            gridBagConstraints.Insets = (Insets)info.GetValue("insets", typeof(Insets));
            gridBagConstraints.IpadX = info.GetInt32("ipadX");
            gridBagConstraints.IpadY = info.GetInt32("ipadY");
            gridBagConstraints.IsEmpty = info.GetBoolean("isEmpty");
            // Returning the populated obj tells the formatter to keep that same instance rather
            // than substitute another.
            return gridBagConstraints;
        }
    }
}
