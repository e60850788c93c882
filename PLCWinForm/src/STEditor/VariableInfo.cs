/*
 * Describes one declared variable: its name, data type, block type, initial value, comment, nested
 * members and the start and end line and column of its span. The longer constructor sets every
 * such field from its arguments, and the shorter one sets only the text fields and leaves the rest
 * at their defaults. AutoCreateVarDelegate receives a pointer to a parent view together with a
 * list of these records.
 */
using System;
using System.Collections.Generic;

namespace PLCWinForm.STEditor
{
    public class VariableInfo
    {
        public string Name = string.Empty;
        public string DataType = string.Empty;
        public string BlockType = string.Empty;
        public string InitValue = string.Empty;
        public string Comment = string.Empty;
        /// <summary>
        /// Neither constructor sets these three names or AddrMap, so they stay empty strings until
        /// assigned directly.
        /// </summary>
        public string FullName = string.Empty;
        public string FullNameAlias = string.Empty;
        public string FullNameShow = string.Empty;
        /// <summary>
        /// Starts as an empty list in both constructors; HasMember is a separate flag and is not
        /// derived from this list's count.
        /// </summary>
        public List<VariableInfo> MemberList = new List<VariableInfo>();
        public bool HasMember;
        public int ReadCount;
        /// <summary>
        /// Defaults to 10 and stays 10 unless the longer constructor supplies another value.
        /// </summary>
        public int JinZhi = 10;
        public bool RefFlag;
        public int StartLineNumber = 1;
        public int StartColNumber = 1;
        public int EndLineNumber = 1;
        public int EndColNumber = 1;
        public string AddrMap = string.Empty;

        public VariableInfo(string name, string datatype, string blocktype, string initvalue, string comment,
            bool hasMember, int readCount, int jinzhi, bool refFlag,
            int startLineNumber, int startColNumber, int endLineNumber, int endColNumber)
        {
            Name = name;
            DataType = datatype;
            BlockType = blocktype;
            InitValue = initvalue;
            Comment = comment;
            HasMember = hasMember;
            ReadCount = readCount;
            JinZhi = jinzhi;
            RefFlag = refFlag;
            StartLineNumber = startLineNumber;
            StartColNumber = startColNumber;
            EndLineNumber = endLineNumber;
            EndColNumber = endColNumber;
        }

        /// <summary>
        /// Re-assigns the same defaults the field initialisers already give: false flags, zero
        /// ReadCount, JinZhi 10 and all positions 1.
        /// </summary>
        public VariableInfo(string name, string datatype, string sBlockType, string sInitValue, string sComment)
        {
            Name = name;
            DataType = datatype;
            BlockType = sBlockType;
            InitValue = sInitValue;
            Comment = sComment;
            HasMember = false;
            ReadCount = 0;
            JinZhi = 10;
            RefFlag = false;
            StartLineNumber = 1;
            StartColNumber = 1;
            EndLineNumber = 1;
            EndColNumber = 1;
        }
    }

    /// <summary>
    /// ptrParentView: pointer to the parent view.
    /// varInfoList: list of new declared variables the user wants to create.
    /// </summary>
    public delegate int AutoCreateVarDelegate(IntPtr ptrParentView, List<VariableInfo> varInfoList);
}
