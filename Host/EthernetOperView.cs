using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using CsP6_EthernetStructDefine;
using PLCWinForm.EtherNet_LX6.EhternetOperCfg;

namespace PlcHost
{
    /// <summary>
    /// View "ethernet-oper": the operation table of a Modbus-TCP master link on the example project
    /// and its links, for the link XML file given as argument or an empty master link. After OK
    /// the table's XML goes to standard output.
    /// </summary>
    public static class EthernetOperView
    {
        public static int Run(string[] args)
        {
            ExampleProject.Load();
            EthernetView.LoadLinks();
            string xml = args.Length > 0 ? File.ReadAllText(args[0]) : EmptyMasterLink();
            using (var form = new EthernetOperCfgForm())
            {
                form.LoadFormData(xml);
                form.SetMonitoring(PlcBridge.ManageWrapper.PLCDataControl_IsPrgMonitoring());
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return 1;
                }
                string result = string.Empty;
                form.GetFormStructData(ref result);
                Console.WriteLine(result);
                return 0;
            }
        }

        /// <summary>
        /// A master link as the link dialog makes a new one, with no operations yet.
        /// </summary>
        private static string EmptyMasterLink()
        {
            var link = new Ethernet_LINK_T
            {
                Protocol = PTOTOCOL_TYPE.MODBUSTCP_MASTER,
                Ip = "192.168.1.1",
                Port = 502,
                Timeout = 500,
                VarName = "MB_TCP_MST_0"
            };
            link.EthernetOperCfg.ScaleType = SCALE_TYPE.DECIMALISM;
            link.EthernetOperCfg.DicOpet = new Dictionary<uint, Ethernet_OPER_T>();
            var doc = new XmlDocument();
            XmlStructConverter.GetXML(ref doc, ref link, FORM_TYPE.ALL_CFG);
            return doc.OuterXml;
        }
    }
}
