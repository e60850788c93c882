using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using PlcHost;
using PlcIde;
using PLCWinForm.STEditor;
using Xunit;

namespace PLC.Tests
{
    /// <summary>What the st view offers around the editor, as the IDE's own windows call into it.</summary>
    [Collection("PlcIde")]
    public class StViewTests
    {
        [Fact]
        public void TheGlobalListAndTypesShowNoImplementation()
        {
            foreach (var (pou, shown) in new[] { ("GVL", false), ("ST_Axis", false), ("FB_Motor", true) })
                using (StView view = StEditorTests.Show(pou, false))
                {
                    Ui.Wait(() => view.Editor.PouType >= 0);
                    Assert.Equal(!shown, view.Editor.Controls.OfType<SplitContainer>().Single().Panel2Collapsed);
                }
        }
    }
}
