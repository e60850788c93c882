using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using CsP6_EthernetStructDefine;
using PLCWinForm.EtherNet_LX6.EthernetCfg;
using PlcIde;

namespace PlcHost
{
    /// <summary>
    /// View "ethernet": the Modbus-TCP link dialog on the example project, its links in the IDE's
    /// link store, as a new link or on the link XML file given as argument. After OK the link's XML goes to standard output and the link
    /// is saved in the project's link store.
    /// </summary>
    public static class EthernetView
    {
        /// <summary>The example project's links, each as the link dialog writes one.</summary>
        public const string LinksFile = "Examples/ethernet-links.xml";

        public static int Run(string[] args)
        {
            ExampleProject.Load();
            LoadLinks();
            using (var form = new EthernetCfgForm())
            {
                if (args.Length > 0)
                {
                    string xml = File.ReadAllText(args[0]);
                    // A link with an Id is one of the project's links; one without is still new.
                    if (ToLink(xml).Id != EthernetLinks.NewLinkId)
                    {
                        SaveLink(xml);
                    }
                    form.LoadFormData(xml);
                }
                form.SetMonitoring(PlcBridge.ManageWrapper.PLCDataControl_IsPrgMonitoring());
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return 1;
                }
                string result = string.Empty;
                form.GetFormStructData(ref result);
                SaveLink(result);
                Console.WriteLine(result);
                return 0;
            }
        }

        /// <summary>
        /// Puts the example project's links into the IDE's link store, as the IDE holds a project's
        /// links before the link dialog opens.
        /// </summary>
        public static void LoadLinks()
        {
            EthernetLinks.Clear();
            var doc = new XmlDocument();
            doc.Load(LinksFile);
            foreach (XmlElement link in doc.DocumentElement.GetElementsByTagName("EthernetLink"))
            {
                SaveLink(link.OuterXml);
            }
        }

        /// <summary>
        /// Registers the link of the XML in the IDE's link store, as the IDE does with a saved link.
        /// Returns its Id there.
        /// </summary>
        public static uint SaveLink(string xml)
        {
            Ethernet_LINK_T link = ToLink(xml);
            return EthernetLinks.Save(new EthernetLink
            {
                Id = link.Id,
                Protocol = (int)link.Protocol,
                Ip = link.Ip,
                Port = link.Port,
                ConnNum = link.ConnNum,
                Name = link.VarName
            });
        }

        private static Ethernet_LINK_T ToLink(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            var link = new Ethernet_LINK_T();
            link.Id = EthernetLinks.NewLinkId;
            XmlStructConverter.XMLToStruct(doc, ref link);
            return link;
        }
    }
}
