using System;
using PlcIde;

namespace PlcBridge
{
    /// <summary>
    /// The bridge calls of the Ethernet (Modbus-TCP) link dialogs, handed on to the IDE's link store.
    /// </summary>
    public static unsafe partial class ManageWrapper
    {
        /// <summary>0 when the name is free for a new link; below 0 (with the reason in info) when it is no identifier or already names a variable, POU, type or link.</summary>
        public static int CVarDataMgr_isValidPOUName(string name, ref string info)
        {
            string reason;
            int ret = EthernetLinks.CheckNewLinkName(name, out reason);
            info = reason;
            return ret;
        }

        /// <summary>Replaces ip with an address no link of the project uses (the same one when it is free).</summary>
        public static int CEther_getIPNotRepeated(ref string ip)
        {
            ip = EthernetLinks.FreeIp(ip);
            return 0;
        }

        /// <summary>Sum of the connection counts of the slave links other than linkId (-1: a new link, so all of them).</summary>
        public static int CEther_getSlaveConnNumCount(int linkId, ref int count)
        {
            count = EthernetLinks.SlaveConnectionCount((uint)linkId);
            return 0;
        }

        /// <summary>Below 0 when the project already holds maxCount links of the protocol besides linkId.</summary>
        public static int CEther_linkCountIfOverflowByProtocol(int protocolIndex, ref int maxCount, int linkId)
        {
            return EthernetLinks.LinkCount(protocolIndex, (uint)linkId) >= maxCount ? -1 : 0;
        }

        /// <summary>
        /// Below 0 when another link already uses this IP and port. A loaded link (isLoad) is not
        /// compared with itself; a new one is compared with every link.
        /// </summary>
        public static int CEthernet_IPAndPortRepetition(string ip, uint port, uint linkId, bool isLoad)
        {
            return EthernetLinks.IsIpAndPortUsed(ip, port, isLoad ? linkId : EthernetLinks.NewLinkId) ? -1 : 0;
        }

        /// <summary>True while the IDE is online with the PLC and monitors the program.</summary>
        public static bool PLCDataControl_IsPrgMonitoring()
        {
            return SimulatedPlc.Online;
        }
    }
}
