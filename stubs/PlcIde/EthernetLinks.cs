// Stand-in for the IDE's native side: the project's store of Ethernet (Modbus-TCP) links and the
// link checks the IDE answers for the link dialog through PlcBridge.ManageWrapper.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PlcIde
{
    /// <summary>
    /// One link of the project as the IDE keeps it. Protocol 0 is the master, 1 the slave.
    /// </summary>
    public class EthernetLink
    {
        public uint Id;
        public int Protocol;
        public string Ip;
        public uint Port;
        public uint ConnNum;
        public string Name;
    }

    /// <summary>
    /// The project's Ethernet links. A link saved from the dialog is registered here; the dialog's
    /// checks (IP and port in use, slave connection total, links per protocol, a free IP, a free
    /// link name) look at the others.
    /// </summary>
    public static class EthernetLinks
    {
        /// <summary>Id of a link not yet saved in the project.</summary>
        public const uint NewLinkId = uint.MaxValue;

        private static readonly List<EthernetLink> _links = new List<EthernetLink>();
        private static readonly object _sync = new object();

        public static List<EthernetLink> All
        {
            get { lock (_sync) { return _links.ToList(); } }
        }

        /// <summary>
        /// Saves a link: a known Id replaces that link, a new link (NewLinkId or an Id not in the
        /// project) is added, a new link taking the next free Id. Returns the link's Id.
        /// </summary>
        public static uint Save(EthernetLink link)
        {
            lock (_sync)
            {
                int index = _links.FindIndex(l => l.Id == link.Id);
                if (index >= 0)
                {
                    _links[index] = link;
                    return link.Id;
                }
                if (link.Id == NewLinkId)
                {
                    link.Id = _links.Count == 0 ? 0 : _links.Max(l => l.Id) + 1;
                }
                _links.Add(link);
                return link.Id;
            }
        }

        public static void Clear()
        {
            lock (_sync)
            {
                _links.Clear();
            }
        }

        /// <summary>
        /// 0 when the name may be given to a new link: a valid identifier that no variable, POU,
        /// type or link of the project uses. Below 0 with the reason otherwise.
        /// </summary>
        public static int CheckNewLinkName(string name, out string msg)
        {
            int ret = VarManager.CheckNewName(name, out msg);
            if (ret < 0)
            {
                return ret;
            }
            lock (_sync)
            {
                if (_links.Any(l => VarManager.Same(l.Name, (name ?? string.Empty).Trim())))
                {
                    msg = "'" + name + "' is already used by a link.";
                    return -4;
                }
            }
            return 0;
        }

        /// <summary>
        /// True when another link (not linkId) already uses this IP and port. Slaves carry no IP, so
        /// two slaves clash on the port alone.
        /// </summary>
        public static bool IsIpAndPortUsed(string ip, uint port, uint linkId)
        {
            string key = ip ?? string.Empty;
            lock (_sync)
            {
                return _links.Any(l => l.Id != linkId && (l.Ip ?? string.Empty) == key && l.Port == port);
            }
        }

        /// <summary>
        /// Sum of the connection counts of the slave links other than linkId.
        /// </summary>
        public static int SlaveConnectionCount(uint linkId)
        {
            lock (_sync)
            {
                return _links.Where(l => l.Protocol == 1 && l.Id != linkId).Sum(l => (int)l.ConnNum);
            }
        }

        /// <summary>
        /// Number of links of the protocol other than linkId.
        /// </summary>
        public static int LinkCount(int protocol, uint linkId)
        {
            lock (_sync)
            {
                return _links.Count(l => l.Protocol == protocol && l.Id != linkId);
            }
        }

        /// <summary>
        /// Returns ip when no link uses it, else the next address in its subnet's host range
        /// (last part 1..254) that none uses; ip itself when it does not parse or all are taken.
        /// </summary>
        public static string FreeIp(string ip)
        {
            string[] parts = (ip ?? string.Empty).Split('.');
            if (parts.Length != 4 || !int.TryParse(parts[3], out int last))
            {
                return ip;
            }
            string prefix = string.Join(".", parts, 0, 3) + ".";
            lock (_sync)
            {
                for (int i = 0; i < 254; i++)
                {
                    string candidate = prefix + ((last - 1 + i) % 254 + 1);
                    if (!_links.Any(l => l.Ip == candidate))
                    {
                        return candidate;
                    }
                }
            }
            return ip;
        }
    }
}
