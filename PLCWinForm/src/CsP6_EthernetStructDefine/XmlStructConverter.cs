/*
 * Reads and writes one Ethernet link configuration as an XML document with a fixed root, an
 * optional link element and an optional operation table. XMLToStruct overwrites only the fields
 * whose attribute is present and rebuilds the operation dictionary. GetXML clears the document and
 * writes the parts that formType selects. The private helpers keep both directions symmetric: null
 * strings are left out, numbers use the invariant culture, and enums are written by name.
 * Operation keys are not stored, so a round trip renumbers them by position while each ID survives
 * as an attribute.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace CsP6_EthernetStructDefine
{
    /// <summary>
    /// Converts an Ethernet link between Ethernet_LINK_T and its XML form:
    /// &lt;EthernetLink&gt;&lt;Link .../&gt;&lt;Operations ScaleType="..."&gt;&lt;Operation .../&gt;...&lt;/Operations&gt;&lt;/EthernetLink&gt;.
    /// FORM_TYPE decides the parts written: LINK_CFG_FORM the link fields, OPER_CFG_FORM the
    /// operation table, ALL_CFG both. A null string field is left out and read back as null.
    /// </summary>
    public static class XmlStructConverter
    {
        private const string RootName = "EthernetLink";
        private const string LinkName = "Link";
        private const string OperationsName = "Operations";
        private const string OperationName = "Operation";

        /// <summary>
        /// Fills the structure from the parts the document holds; fields of a missing part keep
        /// their values. Operations are keyed 1..N in document order. Returns -1 when the
        /// document is not a link.
        /// </summary>
        public static int XMLToStruct(XmlDocument xmlDoc, ref Ethernet_LINK_T stLink)
        {
            // A null document, or a root with another name, gives -1 before any field is touched.
            XmlElement root = xmlDoc?.DocumentElement;
            if (root == null || root.Name != RootName)
            {
                return -1;
            }

            // The element indexer returns only the first child named Link; any further Link
            // elements are ignored.
            if (root[LinkName] is XmlElement link)
            {
                // stLink is passed by ref, so each assignment reaches the caller at once. If a
                // later attribute fails to parse, the fields read before it stay changed.
                stLink.Id = ReadUInt(link, "Id", stLink.Id);
                stLink.Protocol = ReadEnum(link, "Protocol", stLink.Protocol);
                stLink.Ip = ReadString(link, "Ip", stLink.Ip);
                stLink.Port = ReadUInt(link, "Port", stLink.Port);
                stLink.Timeout = ReadUInt(link, "Timeout", stLink.Timeout);
                stLink.ConnNum = ReadUInt(link, "ConnNum", stLink.ConnNum);
                // XmlConvert.ToBoolean accepts true, false, 1 and 0, and throws on other text such
                // as True.
                stLink.EnCtrl = link.HasAttribute("EnCtrl") ? XmlConvert.ToBoolean(link.GetAttribute("EnCtrl")) : stLink.EnCtrl;
                stLink.CtrlVar = ReadString(link, "CtrlVar", stLink.CtrlVar);
                stLink.VarName = ReadString(link, "VarName", stLink.VarName);
            }

            if (root[OperationsName] is XmlElement operations)
            {
                stLink.EthernetOperCfg.ScaleType = ReadEnum(operations, "ScaleType", stLink.EthernetOperCfg.ScaleType);
                // A fresh dictionary replaces the old one, so operations absent from the document
                // are dropped. An Operations element with no Operation inside yields an empty
                // table.
                var dicOpet = new Dictionary<uint, Ethernet_OPER_T>();
                uint key = 1;
                // GetElementsByTagName matches Operation elements at any depth below Operations,
                // not only direct children, in document order.
                foreach (XmlElement node in operations.GetElementsByTagName(OperationName))
                {
                    var oper = new Ethernet_OPER_T();
                    // A missing ID defaults to the position key. With three Operation nodes where
                    // the second lacks ID, the keys are 1, 2 and 3, and that operation gets ID 2.
                    oper.ID = ReadUInt(node, "ID", key);
                    oper.Name = ReadString(node, "Name", null);
                    oper.SlaveID = ReadUInt(node, "SlaveID", 0);
                    oper.TriggerMode = ReadEnum(node, "TriggerMode", TRIGGER_MODE.CIRCULATION);
                    oper.TriggerTime = ReadUInt(node, "TriggerTime", 0);
                    oper.TriggerElem = ReadString(node, "TriggerElem", null);
                    // FunctionCode falls back to whatever a new Ethernet_OPER_T holds; the other
                    // fields use explicit defaults.
                    oper.FunctionCode = ReadEnum(node, "FunctionCode", oper.FunctionCode);
                    oper.SlaveAddress = ReadUInt(node, "SlaveAddress", 0);
                    oper.Count = ReadUInt(node, "Count", 0);
                    oper.MapAddress = ReadString(node, "MapAddress", null);
                    oper.ResendSum = ReadUInt(node, "ResendSum", 0);
                    oper.FinishFlag = ReadString(node, "FinishFlag", null);
                    // Keys are positions, never the ID attribute, so Add cannot meet a duplicate
                    // even when two nodes share an ID.
                    dicOpet.Add(key++, oper);
                }
                stLink.EthernetOperCfg.DicOpet = dicOpet;
            }
            return 0;
        }

        /// <summary>
        /// Writes the structure into the document, replacing its content. Operations are written
        /// in key order.
        /// </summary>
        public static int GetXML(ref XmlDocument xmlDoc, ref Ethernet_LINK_T stLink, FORM_TYPE formType)
        {
            // Because xmlDoc is passed by ref, the caller receives the new document created for a
            // null argument.
            if (xmlDoc == null)
            {
                xmlDoc = new XmlDocument();
            }
            // RemoveAll drops every child of the document, including any XML declaration, so only
            // the root written below remains.
            xmlDoc.RemoveAll();
            // The root is always written. For a formType matching neither branch, the result is an
            // empty EthernetLink element, which XMLToStruct accepts without changing the
            // structure.
            XmlElement root = xmlDoc.CreateElement(RootName);
            xmlDoc.AppendChild(root);

            if (formType == FORM_TYPE.LINK_CFG_FORM || formType == FORM_TYPE.ALL_CFG)
            {
                XmlElement link = xmlDoc.CreateElement(LinkName);
                // Numbers are formatted with the invariant culture, as ReadUInt parses them, so
                // the text reads back the same under any locale.
                link.SetAttribute("Id", stLink.Id.ToString(CultureInfo.InvariantCulture));
                link.SetAttribute("Protocol", stLink.Protocol.ToString());
                WriteString(link, "Ip", stLink.Ip);
                link.SetAttribute("Port", stLink.Port.ToString(CultureInfo.InvariantCulture));
                link.SetAttribute("Timeout", stLink.Timeout.ToString(CultureInfo.InvariantCulture));
                link.SetAttribute("ConnNum", stLink.ConnNum.ToString(CultureInfo.InvariantCulture));
                link.SetAttribute("EnCtrl", XmlConvert.ToString(stLink.EnCtrl));
                WriteString(link, "CtrlVar", stLink.CtrlVar);
                WriteString(link, "VarName", stLink.VarName);
                root.AppendChild(link);
            }

            if (formType == FORM_TYPE.OPER_CFG_FORM || formType == FORM_TYPE.ALL_CFG)
            {
                XmlElement operations = xmlDoc.CreateElement(OperationsName);
                operations.SetAttribute("ScaleType", stLink.EthernetOperCfg.ScaleType.ToString());
                // A null dictionary still produces an Operations element carrying ScaleType and no
                // children. Reading it back sets DicOpet to an empty dictionary, not null.
                if (stLink.EthernetOperCfg.DicOpet != null)
                {
                    // Sorting by key fixes the document order. Keys 2 and 5 are written in that
                    // order and read back as keys 1 and 2, with their ID attributes kept.
                    foreach (var pair in stLink.EthernetOperCfg.DicOpet.OrderBy(p => p.Key))
                    {
                        Ethernet_OPER_T oper = pair.Value;
                        XmlElement node = xmlDoc.CreateElement(OperationName);
                        node.SetAttribute("ID", oper.ID.ToString(CultureInfo.InvariantCulture));
                        WriteString(node, "Name", oper.Name);
                        node.SetAttribute("SlaveID", oper.SlaveID.ToString(CultureInfo.InvariantCulture));
                        node.SetAttribute("TriggerMode", oper.TriggerMode.ToString());
                        node.SetAttribute("TriggerTime", oper.TriggerTime.ToString(CultureInfo.InvariantCulture));
                        WriteString(node, "TriggerElem", oper.TriggerElem);
                        node.SetAttribute("FunctionCode", oper.FunctionCode.ToString());
                        node.SetAttribute("SlaveAddress", oper.SlaveAddress.ToString(CultureInfo.InvariantCulture));
                        node.SetAttribute("Count", oper.Count.ToString(CultureInfo.InvariantCulture));
                        WriteString(node, "MapAddress", oper.MapAddress);
                        node.SetAttribute("ResendSum", oper.ResendSum.ToString(CultureInfo.InvariantCulture));
                        WriteString(node, "FinishFlag", oper.FinishFlag);
                        operations.AppendChild(node);
                    }
                }
                root.AppendChild(operations);
            }
            return 0;
        }

        /// <summary>
        /// A null value writes no attribute, so ReadString later returns its fallback. An empty
        /// string is written and read back as empty, which keeps null and empty apart.
        /// </summary>
        private static void WriteString(XmlElement node, string name, string value)
        {
            if (value != null)
            {
                node.SetAttribute(name, value);
            }
        }

        private static string ReadString(XmlElement node, string name, string fallback)
        {
            return node.HasAttribute(name) ? node.GetAttribute(name) : fallback;
        }

        private static uint ReadUInt(XmlElement node, string name, uint fallback)
        {
            // uint.Parse throws FormatException on empty or non-numeric text, and
            // OverflowException on a negative or too large value such as -1.
            return node.HasAttribute(name) ? uint.Parse(node.GetAttribute(name), CultureInfo.InvariantCulture) : fallback;
        }

        /// <summary>
        /// Enum values are written by name; a number is read as well.
        /// </summary>
        private static T ReadEnum<T>(XmlElement node, string name, T fallback) where T : struct
        {
            // This Enum.Parse overload is case-sensitive and throws ArgumentException on a name
            // the enum lacks. Values written by GetXML with ToString parse back.
            return node.HasAttribute(name) ? (T)Enum.Parse(typeof(T), node.GetAttribute(name)) : fallback;
        }
    }
}
