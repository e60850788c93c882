using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PlcBridge;
using PlcHost;
using PlcIde;
using Xunit;

namespace PLC.Tests
{
    /// <summary>The bridge calls the editor and dialogs rest on, on the example project the start loads.</summary>
    [Collection("PlcIde")]
    public class BridgeTests
    {
        public BridgeTests()
        {
            ExampleProject.Load();
        }

        [Fact]
        public void Declarations_ParseIntoVariables()
        {
            var vars = new List<ManagedVariableInfo>();
            Assert.True(ManageWrapper.getSTDeclarVarinfo("MAIN", ExampleProject.Declarations["MAIN"], vars, false) > 0);
            var step = vars.Single(v => v.Name == "Step");
            Assert.Equal(("INT", "VAR", "0", "sequence step"), (step.DataType, step.BlockType, step.InitValue, step.Comment));
            Assert.Equal("ARRAY[0..7] OF INT", vars.Single(v => v.Name == "Buffer").DataType);
            Assert.True(ManageWrapper.isPointType(vars.Single(v => v.Name == "pValue").DataType));
            Assert.Equal("VAR_TEMP", vars.Single(v => v.Name == "i").BlockType);

            var members = new List<ManagedVariableInfo>();
            ManageWrapper.getVarListByType("Axis1", "ST_Axis", members);
            Assert.Equal(new[] { "Enable", "Position", "Speed", "Status" }, members.Select(m => m.Name));

            Assert.True(ManageWrapper.getSTDeclarVarinfo("MAIN", "VAR\n x : INT\nEND_VAR", new List<ManagedVariableInfo>(), false) < 0);
        }

        [Fact]
        public void References_FoundAtTheirLineAndColumn()
        {
            var refs = new List<ManagedVariableInfo>();
            ManageWrapper.getSTImplementVarinfo("MAIN", string.Empty, "Step := 1;\nDone := Motor1.Running;\nBuffer[i] := 0;", refs);
            var running = refs.Single(r => r.Name == "Motor1.Running");
            Assert.Equal((2, 9, 2, 22, "BOOL"), (running.StartLineNumber, running.StartColNumber, running.EndLineNumber, running.EndColNumber, running.DataType));
            Assert.Equal("VAR_GLOBAL", refs.Single(r => r.Name == "Done").BlockType);
            Assert.Equal(new[] { "Step", "Done", "Motor1.Running", "Buffer[i]", "i" }, refs.Select(r => r.Name));
        }

        [Fact]
        public void AutoCreate_FindsTheUndeclaredNamesOfALine()
        {
            var found = new List<ManagedVariableInfo>();
            ManageWrapper.getSTAutoCreateVarinfo("MAIN", "IF Start THEN\n  Lamp := TRUE;\n  Motor1(Run := Level > 2.0);\nEND_IF;", found);
            Assert.Equal(new[] { "Lamp", "Level" }, found.Select(v => v.Name));
            Assert.Equal((2, "BOOL"), (found[0].StartLineNumber, found[0].DataType));
        }

        [Theory]
        [InlineData("Motor1.", "Run,SetSpeed,Running,Speed")]
        [InlineData("GVL.Axis1.", "Enable,Position,Speed,Status")]
        public void Completion_AfterADot_ListsTheMembers(string nested, string expected)
        {
            var items = new List<ManagedAutoCompeleteInfo>();
            ManageWrapper.getAutoCompleteInfo("MAIN", false, nested, items);
            Assert.Equal(expected, string.Join(",", items.Select(i => i.Text)));
        }

        [Theory]
        [InlineData("Start", false)]
        [InlineData("GVL.Start", false)]
        [InlineData("1abc", false)]
        [InlineData("IF", false)]
        [InlineData("Lamp", true)]
        public void VarName_InvalidOrTakenIsRefused(string name, bool valid)
        {
            string msg = string.Empty;
            Assert.Equal(valid, ManageWrapper.CVarDataMgr_isValidVarName(name, ref msg) >= 0);
        }

        [Theory]
        [InlineData("Start", "GVL.Start", true, "BOOL", null, 1)]
        [InlineData("GVL.Registers", "GVL.Registers", false, "ARRAY[0..9] OF WORD", "WORD", 160)]
        [InlineData("GVL.StatusWord.3", "GVL.StatusWord.3", false, "WORD", "BIT", 1)]
        public void VarInfoByName_GivesTypesAndBits(string name, string full, bool atom, string type0, string type1, int bits)
        {
            bool isAtom = !atom;
            var types = new List<string>();
            int length = 0;
            Assert.Equal(0, ManageWrapper.getVarInfoByName(ref name, ref isAtom, ref types, ref length));
            Assert.Equal((full, atom, type0, type1, bits), (name, isAtom, types[0], types.ElementAtOrDefault(1), length));
        }

        [Fact]
        public void CreateVariable_AddsItToTheGlobals()
        {
            IdeDialogs.Answer = dialog => { ((CreateVarDialog)dialog).VarType = "WORD"; return DialogResult.OK; };
            try
            {
                string types = "BOOL,WORD,";
                Assert.Equal(0, ManageWrapper.showCVarAutoCreateDlg("GVL.Lamp", ref types, true));
                Assert.Equal("WORD", types);
            }
            finally
            {
                IdeDialogs.Answer = null;
            }
            string name = "Lamp";
            bool atom = false;
            var found = new List<string>();
            int length = 0;
            Assert.Equal(0, ManageWrapper.getVarInfoByName(ref name, ref atom, ref found, ref length));
            Assert.Equal("WORD", found[0]);
        }

        [Fact]
        public void WrittenValue_IsReadBack()
        {
            string value = string.Empty;
            Assert.Equal(0, ManageWrapper.writeVariablesValue("MAIN.Step", "INT", "16#7FFF"));
            Assert.True(ManageWrapper.writeVariablesValue("MAIN.Step", "INT", "40000") < 0);
            ManageWrapper.readVariablesValue("MAIN.Step", "INT", ref value, 10, false);
            Assert.Equal("32767", value);
            ManageWrapper.readVariablesValue("MAIN.Step", "INT", ref value, 16, false);
            Assert.Equal("16#7FFF", value);
        }
    }
}
