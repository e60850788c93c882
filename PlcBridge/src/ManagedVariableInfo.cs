using System.Collections.Generic;

namespace PlcBridge
{
    /// <summary>A variable as the IDE's variable manager hands it to the managed controls.</summary>
    public class ManagedVariableInfo
    {
        public string Name = string.Empty;
        public string DataType = string.Empty;
        public string BlockType = string.Empty;
        public string InitValue = string.Empty;
        public string Comment = string.Empty;
        public string FullName = string.Empty;
        public string FullNameAlias = string.Empty;
        public string FullNameShow = string.Empty;
        public string AddrMap = string.Empty;
        public bool HasMember;
        public bool RefFlag;
        /// <summary>Below 0 for a device variable.</summary>
        public int ReadCount;
        /// <summary>The radix its value is shown in.</summary>
        public int JinZhi = 10;
        public int StartLineNumber;
        public int StartColNumber;
        public int EndLineNumber;
        public int EndColNumber;
        /// <summary>0, 1 or 2: whether the call may leave the parameter empty.</summary>
        public int SupportEmptyParam;
        public List<ManagedVariableInfo> MemberList = new List<ManagedVariableInfo>();

        public ManagedVariableInfo(string name, string dataType, string blockType, string initValue, string comment)
        {
            Name = name ?? string.Empty;
            DataType = dataType ?? string.Empty;
            BlockType = blockType ?? string.Empty;
            InitValue = initValue ?? string.Empty;
            Comment = comment ?? string.Empty;
        }
    }
}
