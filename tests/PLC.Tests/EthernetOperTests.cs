using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CsP6_EthernetStructDefine;
using PLCWinForm.Base;
using PLCWinForm.EtherNet_LX6.EhternetOperCfg;
using PlcHost;
using PlcIde;
using Xunit;

namespace PLC.Tests
{
    /// <summary>
    /// The Modbus-TCP operation table: its job through the Host's view and the cell checks its OK
    /// button rests on.
    /// </summary>
    [Collection("PlcIde")]
    public class EthernetOperTests
    {
        private const string LinkFile = "Examples/ethernet-link.xml";

        public EthernetOperTests()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Languange.LoadLanguang((int)LanguageName.English);
            ExampleProject.Load();
        }

        [Fact]
        public void EthernetOperViewSavesTheTableInItsNewOrder()
        {
            int ret;
            var console = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                using (var ui = new ModalDriver(
                    form => Click(form, "_btuNew"),
                    form =>
                    {
                        // The new row keeps its defaults: one register read into the device register D200.
                        return form is EthernetOperCfgForm && Click(form, "_btuUp");
                    },
                    form =>
                    {
                        // Painted as a user sees it before clicking: the paint numbers the rows.
                        form.Refresh();
                        return Click(form, "_buttonOk");
                    }))
                {
                    ret = EthernetOperView.Run(new[] { LinkFile });
                    Assert.Empty(ui.Messages);
                }
            }
            finally
            {
                Console.SetOut(console);
            }
            string output = writer.ToString();

            Assert.Equal(0, ret);
            var doc = new XmlDocument();
            doc.LoadXml(output.Substring(output.IndexOf("<EthernetLink", StringComparison.Ordinal)));
            var link = new Ethernet_LINK_T();
            XmlStructConverter.XMLToStruct(doc, ref link);
            var operations = link.EthernetOperCfg.DicOpet;
            Assert.Equal(new uint[] { 1, 2, 3 }, operations.Keys.ToArray());
            Assert.Equal(new[] { "ReadRegs", "slave", "WriteCoils" }, operations.Values.Select(o => o.Name).ToArray());
            Assert.Equal(new uint[] { 1, 2, 3 }, operations.Values.Select(o => o.ID).ToArray());
            Assert.Equal("D200", operations[2].MapAddress);
            Assert.Equal(FUNCTION_CODE.READ_HOLDING_REGISTERS, operations[2].FunctionCode);
            Assert.Equal(FUNCTION_CODE.WRITE_MULTIPLE_COILS, operations[3].FunctionCode);
            Assert.Equal("GVL.Start", operations[3].TriggerElem);
            Assert.Equal(TRIGGER_MODE.EDGE_TAIGGER, operations[3].TriggerMode);
            Assert.Equal(1u, link.Id);
            Assert.Equal("MB_TCP_MST_0", link.VarName);
        }

        /// <summary>
        /// A cell edited to a refused value shows its message and turns red, and OK then keeps the
        /// table open. Rows of the example link: 0 reads 10 registers into GVL.Registers,
        /// 1 writes 16 coils from GVL.Coils on the edge of GVL.Start.
        /// </summary>
        [Theory]
        [InlineData(0, "funCodeColumn", "STR_36069", "MSG_36042")]
        [InlineData(0, "triggerConditionColunm", "GVL.Counter", "MSG_36029")]
        [InlineData(1, "completionMarkColumn", "GVL.Start", "MSG_36020")]
        public void EditRefusedAndOkKeepsTheTable(int row, string column, string value, string messageId)
        {
            using (var form = new EthernetOperCfgForm())
            {
                form.LoadFormData(File.ReadAllText(LinkFile));
                form.Show();
                var grid = Grid(form);
                DataGridViewCell cell = grid.Rows[row].Cells[column];
                if (value.StartsWith("STR_", StringComparison.Ordinal))
                    value = Languange.GetString(value, "PLCWinForm", "STR");

                using (var ui = new ModalDriver())
                {
                    // The grid's own path for an edited cell: validation, then the value is committed.
                    var args = (DataGridViewCellValidatingEventArgs)typeof(DataGridViewCellValidatingEventArgs)
                        .GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(int), typeof(int), typeof(object) }, null)
                        .Invoke(new object[] { cell.ColumnIndex, row, value });
                    typeof(EthernetOperCfgForm).GetMethod("DataGridView1_CellValidating", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(form, new object[] { grid, args });
                    grid.Rows[row].Cells[column].Value = value;

                    Click(form, "_buttonOk");

                    Assert.Equal(2, ui.Messages.Count);
                    Assert.StartsWith(Languange.GetString(messageId, "PLCWinForm", "MSG"), ui.Messages[0]);
                    Assert.Equal(Languange.GetString("MSG_36023", "PLCWinForm", "MSG"), ui.Messages[1]);
                }
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                Assert.True(form.Visible);
            }
        }

        /// <summary>
        /// A click on the "…" of a variable cell opens the input help, and the variable picked
        /// there goes into the cell: on a cell clicked first, and on the current cell, whose
        /// edit the grid begins with the click.
        /// </summary>
        [Fact]
        public void CellButtonOpensTheInputHelp()
        {
            using (var form = new EthernetOperCfgForm())
            {
                form.LoadFormData(File.ReadAllText(LinkFile));
                form.Show();
                Ui.Wait(() => false, 300);
                var grid = Grid(form);
                IdeDialogs.Answer = dialog =>
                {
                    ((VarPickerDialog)dialog).SelectedName = "GVL.Stop";
                    return DialogResult.OK;
                };
                try
                {
                    ClickCell(grid, 1, "completionMarkColumn", true);
                    ClickCell(grid, 0, "triggerConditionColunm", false);
                    ClickCell(grid, 0, "triggerConditionColunm", true);
                }
                finally
                {
                    IdeDialogs.Answer = null;
                }
                Assert.Equal("GVL.Stop", grid.Rows[1].Cells["completionMarkColumn"].Value);
                Assert.Equal("GVL.Stop", grid.Rows[0].Cells["triggerConditionColunm"].Value);
            }
        }

        /// <summary>A mouse click as the window gets it (down, up, then click) on a cell's text or its button.</summary>
        private static void ClickCell(DataGridView grid, int row, string column, bool onButton)
        {
            Rectangle bounds = grid.GetCellDisplayRectangle(grid.Columns[column].Index, row, false);
            var click = new MouseEventArgs(MouseButtons.Left, 1, onButton ? bounds.Right - 8 : bounds.Left + 8, bounds.Top + bounds.Height / 2, 0);
            foreach (string step in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                Ui.Call(grid, typeof(DataGridView), step, click);
        }

        private static DataGridView Grid(Form form)
        {
            return Ui.Field<DataGridView>(form, "_dataGridView1");
        }

        private static bool Click(Form form, string field)
        {
            if (!(form is EthernetOperCfgForm))
                return false;
            object item = Ui.Field<object>(form, field);
            if (item is ToolStripItem toolItem)
                toolItem.PerformClick();
            else
                ((Button)item).PerformClick();
            return true;
        }
    }
}
