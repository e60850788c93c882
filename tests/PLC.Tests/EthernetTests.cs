/*
 * Tests the Modbus-TCP link dialog in two ways: through EthernetView.Run, with a ModalDriver
 * working the dialog and Console.Out captured to read back the link XML it prints, and directly on
 * EthernetCfgForm and XmlStructConverter. The constructor points the working directory at the test
 * binaries and loads English strings and the example project. EthernetLinks is cleared both when a
 * test starts and in Dispose. RunView and Read turn the printed XML back into an Ethernet_LINK_T,
 * so each test asserts on fields rather than on text. Expected messages are looked up with
 * Languange.GetString, which is why the English strings must be loaded before the tests run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CsP6_EthernetStructDefine;
using PLCWinForm.Base;
using PLCWinForm.EtherNet_LX6.EthernetCfg;
using PlcHost;
using PlcIde;
using Xunit;

namespace PLC.Tests
{
    /// <summary>
    /// The Modbus-TCP link dialog: its job through the Host's view, the checks its OK button
    /// rests on, and the link XML.
    /// </summary>
    // In the collection of the tests on the IDE stand-in: they share its project, and message boxes of
    // test threads running side by side disturb each other under Mono.
    [Collection("PlcIde")]
    public class EthernetTests : IDisposable
    {
        /// <summary>
        /// The relative path "Examples/ethernet-link.xml" resolves against the current directory,
        /// so the constructor sets it to the test binaries' folder.
        /// </summary>
        public EthernetTests()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Languange.LoadLanguang((int)LanguageName.English);
            ExampleProject.Load();
            // Clearing here, and again in Dispose, keeps links that one test saves out of the next
            // test's store.
            EthernetLinks.Clear();
        }

        public void Dispose()
        {
            EthernetLinks.Clear();
        }

        [Fact]
        public void EthernetViewSavesTheEditedLinkAsXml()
        {
            // The step acts only on an EthernetCfgForm and returns false for any other form. It
            // changes only the timeout before pressing OK.
            var (ret, link, messages) = RunView(new[] { "Examples/ethernet-link.xml" }, form =>
            {
                if (!(form is EthernetCfgForm))
                    return false;
                Ui.Field<TextBox>(form, "_edtTimeOut").Text = "800";
                Ui.Field<Button>(form, "_butOK").PerformClick();
                return true;
            });

            Assert.Empty(messages);
            Assert.Equal(0, ret);
            // Timeout is the one field the step edited. The other fields must come back as the
            // dialog loaded them.
            Assert.Equal(800u, link.Timeout);
            Assert.Equal(1u, link.Id);
            Assert.Equal(PTOTOCOL_TYPE.MODBUSTCP_MASTER, link.Protocol);
            Assert.Equal("192.168.1.10", link.Ip);
            Assert.Equal(502u, link.Port);
            Assert.True(link.EnCtrl);
            Assert.Equal("GVL.Start", link.CtrlVar);
            Assert.Equal("MB_TCP_MST_0", link.VarName);
            // The saved link is the project's link 1, edited in place beside the example project's others.
            Assert.Equal(new uint[] { 1, 2, 3 }, EthernetLinks.All.Select(l => l.Id));
        }

        /// <summary>
        /// A new link is offered an IP and a name that the example project's links leave free.
        /// </summary>
        [Fact]
        public void NewLinkTakesWhatTheExampleProjectsLinksLeaveFree()
        {
            // With no arguments the view opens a new link, which needs no input file.
            var (ret, link, messages) = RunView(new string[0], form =>
            {
                if (!(form is EthernetCfgForm))
                    return false;
                Ui.Field<Button>(form, "_butOK").PerformClick();
                return true;
            });

            Assert.Empty(messages);
            Assert.Equal(0, ret);
            // The example links MB_TCP_MST_0 and MB_TCP_MST_1 use 192.168.1.10 and 192.168.1.1.
            Assert.Equal(("192.168.1.2", "MB_TCP_MST_2"), (link.Ip, link.VarName));
            // The count covers the example project's links plus the one just saved.
            Assert.Equal(4, EthernetLinks.All.Count);
        }

        [Theory]
        [InlineData("ethernet", "--lang", "Klingon")]
        [InlineData("ethernet", "--lang")]
        public void UnknownLanguagePrintsTheUsage(params string[] args)
        {
            // Console.Error is swapped out so the usage text can be read. The finally block
            // restores it even when the assertion fails.
            var error = Console.Error;
            var writer = new StringWriter();
            Console.SetError(writer);
            try
            {
                // Exit code 2 is returned both for an unknown language name and for a --lang with
                // no value.
                Assert.Equal(2, Program.Main(args));
            }
            finally
            {
                Console.SetError(error);
            }
            Assert.StartsWith("Usage: PlcHost.exe VIEW", writer.ToString());
        }

        /// <summary>
        /// Each bad value keeps the dialog open with its message. The other links of the project
        /// are in the IDE's link store.
        /// </summary>
        [Theory]
        [InlineData("master port 0", "MSG_36011")]
        [InlineData("timeout 50", "MSG_36012")]
        [InlineData("incomplete IP", "MSG_36013")]
        [InlineData("slave port 9000", "MSG_36015")]
        [InlineData("IP and port in use", "MSG_36003")]
        [InlineData("slave connections over 32", "MSG_36016")]
        [InlineData("33rd master link", "MSG_36004")]
        public void OkRefusesABadValue(string setting, string messageId)
        {
            string expected = Languange.GetString(messageId, "PLCWinForm", "MSG");
            using (var form = new EthernetCfgForm())
            {
                form.Show();
                var protocol = Ui.Field<ComboBox>(form, "_cmbProtocolType");
                var port = Ui.Field<TextBox>(form, "_edtPort");
                form.SetIpText("192.168.1.10");
                switch (setting)
                {
                    case "master port 0":
                        port.Text = "0";
                        break;
                    case "timeout 50":
                        Ui.Field<TextBox>(form, "_edtTimeOut").Text = "50";
                        break;
                    case "incomplete IP":
                        form.SetIpText("192.168..1");
                        break;
                    case "slave port 9000":
                        // Index 1 selects the slave protocol, for which port 9000 is refused.
                        protocol.SelectedIndex = 1;
                        port.Text = "9000";
                        break;
                    case "IP and port in use":
                        // The stored link has the same IP as the form and port 502, so the form's
                        // address is already taken.
                        EthernetLinks.Save(new EthernetLink { Id = 3, Protocol = 0, Ip = "192.168.1.10", Port = 502, Name = "MB_TCP_MST_3" });
                        break;
                    case "slave connections over 32":
                        // The stored slave already uses 30 connections. Adding 3 gives 33, over
                        // the limit of 32, and the expected message is filled in with 30.
                        EthernetLinks.Save(new EthernetLink { Id = 3, Protocol = 1, Ip = "", Port = 502, ConnNum = 30, Name = "MB_TCP_SLV_0" });
                        protocol.SelectedIndex = 1;
                        port.Text = "10000";
                        Ui.Field<TextBox>(form, "_edtMaxNet").Text = "3";
                        expected = string.Format(expected, 30);
                        break;
                    case "33rd master link":
                        for (uint i = 0; i < 32; i++)
                            EthernetLinks.Save(new EthernetLink { Id = i, Protocol = 0, Ip = "10.0.0." + (i + 1), Port = 502, Name = "MB_TCP_MST_" + i });
                        break;
                }

                using (var ui = new ModalDriver())
                {
                    Ui.Field<Button>(form, "_butOK").PerformClick();
                    // Exactly one message must appear, and it must be this case's text.
                    Assert.Equal(new[] { expected }, ui.Messages);
                }
                // A refused OK leaves the form shown, and its DialogResult is not OK.
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                Assert.True(form.Visible);
            }
        }

        /// <summary>
        /// Every field survives GetXML and XMLToStruct in the parts the form type writes; the
        /// operations come back keyed 1..N in their order.
        /// </summary>
        [Theory]
        [InlineData(FORM_TYPE.ALL_CFG)]
        [InlineData(FORM_TYPE.LINK_CFG_FORM)]
        [InlineData(FORM_TYPE.OPER_CFG_FORM)]
        public void LinkXmlRoundTrips(FORM_TYPE formType)
        {
            var link = new Ethernet_LINK_T
            {
                Id = 7, Port = 10502, ConnNum = 4, Timeout = 1500, Protocol = PTOTOCOL_TYPE.MODBUSTCP_SLAVE,
                EnCtrl = true, Ip = "10.1.2.3", CtrlVar = "GVL.Start", VarName = "MB_TCP_SLV_2"
            };
            link.EthernetOperCfg.ScaleType = SCALE_TYPE.HEXADECIMAL;
            // Two operations fill in both kinds of trigger and function code, plus empty strings
            // for the optional trigger and finish-flag fields.
            link.EthernetOperCfg.DicOpet = new Dictionary<uint, Ethernet_OPER_T>
            {
                { 1, new Ethernet_OPER_T { ID = 1, Name = "a", SlaveID = 3, TriggerMode = TRIGGER_MODE.EDGE_TAIGGER, TriggerTime = 0, TriggerElem = "GVL.Start",
                    FunctionCode = FUNCTION_CODE.WRITE_MULTIPLE_COILS, SlaveAddress = 65535, Count = 16, MapAddress = "GVL.Coils", ResendSum = 15, FinishFlag = "GVL.Done" } },
                { 2, new Ethernet_OPER_T { ID = 2, Name = "b", SlaveID = 0, TriggerMode = TRIGGER_MODE.CIRCULATION, TriggerTime = 32767, TriggerElem = "",
                    FunctionCode = FUNCTION_CODE.READ_INPUT_REGISTERS, SlaveAddress = 9, Count = 125, MapAddress = "GVL.Registers", ResendSum = 0, FinishFlag = "" } },
            };
            var doc = new XmlDocument();
            XmlStructConverter.GetXML(ref doc, ref link, formType);

            var back = Read(doc.OuterXml);

            // ALL_CFG writes both parts, LINK_CFG_FORM only the link part and OPER_CFG_FORM only
            // the operations part.
            bool linkPart = formType != FORM_TYPE.OPER_CFG_FORM;
            bool operPart = formType != FORM_TYPE.LINK_CFG_FORM;
            var linkFields = new object[] { link.Id, link.Port, link.ConnNum, link.Timeout, link.Protocol, link.EnCtrl, link.Ip, link.CtrlVar, link.VarName };
            var backFields = new object[] { back.Id, back.Port, back.ConnNum, back.Timeout, back.Protocol, back.EnCtrl, back.Ip, back.CtrlVar, back.VarName };
            // When the link part is not written, VarName stays at the value a fresh
            // Ethernet_LINK_T has.
            if (linkPart)
                Assert.Equal(linkFields, backFields);
            else
                Assert.Equal(new Ethernet_LINK_T().VarName, back.VarName);
            if (operPart)
            {
                Assert.Equal(SCALE_TYPE.HEXADECIMAL, back.EthernetOperCfg.ScaleType);
                Assert.Equal(new uint[] { 1, 2 }, back.EthernetOperCfg.DicOpet.Keys.ToArray());
                Assert.Equal(link.EthernetOperCfg.DicOpet.Values, back.EthernetOperCfg.DicOpet.Values);
            }
            else
            {
                // When the operations part is not written, DicOpet comes back null rather than
                // empty.
                Assert.Null(back.EthernetOperCfg.DicOpet);
            }
        }

        /// <summary>
        /// The Host's view with its dialog driven by the steps: its exit code, the link it printed
        /// and the messages shown.
        /// </summary>
        private static (int, Ethernet_LINK_T, List<string>) RunView(string[] args, params Func<Form, bool>[] steps)
        {
            int ret;
            List<string> messages;
            var console = Console.Out;
            var writer = new StringWriter();
            // The view prints its result to Console.Out, so that is redirected into writer and
            // restored in the finally block.
            Console.SetOut(writer);
            try
            {
                using (var ui = new ModalDriver(steps))
                {
                    ret = EthernetView.Run(args);
                    messages = ui.Messages;
                }
            }
            finally
            {
                Console.SetOut(console);
            }
            string output = writer.ToString();
            // Any text printed before the link is skipped by starting the parse at the first
            // "<EthernetLink".
            return (ret, Read(output.Substring(output.IndexOf("<EthernetLink", StringComparison.Ordinal))), messages);
        }

        /// <summary>
        /// Parses the XML text and fills a fresh Ethernet_LINK_T from it through XMLToStruct.
        /// </summary>
        private static Ethernet_LINK_T Read(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            var link = new Ethernet_LINK_T();
            XmlStructConverter.XMLToStruct(doc, ref link);
            return link;
        }
    }
}
