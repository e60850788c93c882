using System.ComponentModel;
using Lanvaria.Windows.Forms.Tools.Design;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// One named data group of an edit mask: its name, its size in characters and its alignment.
    /// </summary>
    [TypeConverter(typeof(MaskedEditDataGroupInfoConverter))]
    public class MaskedEditDataGroupInfo
    {
        public MaskedEditDataGroupInfo(string dataGroupName, int dataGroupSize, MaskGroupAlignment dataGroupAlignment)
        {
            DataGroupName = dataGroupName;
            DataGroupSize = dataGroupSize;
            DataGroupAlignment = dataGroupAlignment;
        }

        public string DataGroupName { get; set; }

        public int DataGroupSize { get; set; }

        public MaskGroupAlignment DataGroupAlignment { get; set; }
    }
}
