using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PlcIde;

namespace PlcBridge
{
    /// <summary>
    /// The managed side of the bridge: each function converts to and from the IDE's own records and hands
    /// the call on to the IDE (its variable manager, the PLC connection, its dialogs).
    /// </summary>
    public static unsafe partial class ManageWrapper
    {
        /// <summary>0 when the name may be given to a new variable; below 0 (with the reason in msg) when it is no identifier or already used.</summary>
        public static int CVarDataMgr_isValidVarName(string name, ref string msg)
        {
            string reason;
            int ret = VarManager.CheckNewName(name, out reason);
            msg = reason;
            return ret;
        }

        /// <summary>
        /// Looks a variable up by its full name (GVL.x, MAIN.x, GVL.st.member, GVL.arr[1], GVL.w.3); a bare global
        /// name is completed to GVL.x. Atomic: types = { type }. Array: types = { type, element type }. Bit of a
        /// word: types = { word type, "BIT" }. arrLength is the size in bits (a BOOL counts one).
        /// Below 0 when there is no such variable.
        /// </summary>
        public static int getVarInfoByName(ref string name, ref bool isAtom, ref List<string> types, ref int arrLength)
        {
            if (types == null)
                types = new List<string>();
            types.Clear();
            ResolvedVar r = VarManager.Resolve(null, name);
            if (r == null)
                return -1;
            name = r.FullName;
            int low, high;
            string element;
            if (r.IsBit)
            {
                isAtom = false;
                types.Add(r.ParentType);
                types.Add("BIT");
            }
            else if (StTypes.IsArray(r.Type, out low, out high, out element))
            {
                isAtom = false;
                types.Add(r.Type);
                types.Add(element);
            }
            else
            {
                isAtom = StTypes.IsElementary(r.Type);
                types.Add(r.Type);
            }
            arrLength = StTypes.BitSize(r.Type);
            return 0;
        }

        /// <summary>The IDE's input help: picks a variable of one of the allowed types; 0 when one was picked.</summary>
        public static int showVarInputHelp(ref string name, List<string> allowedTypes)
        {
            return IdeDialogs.PickVariable(ref name, allowedTypes);
        }

        /// <summary>The IDE's create-variable dialog; the variable goes into the global list. 0 when it was created.</summary>
        public static int showCVarAutoCreateDlg(string name, ref string type, bool typeIsList)
        {
            return IdeDialogs.CreateVariable(name, ref type, typeIsList);
        }

        /// <summary>The IDE's initial-value dialog; 0 when a value was given.</summary>
        public static int showVarInitValDlg(string name, string type, ref string initValue)
        {
            return IdeDialogs.EditInitValue(name, type, ref initValue);
        }

        /// <summary>Hands a POU's declaration text to the IDE's variable manager (the globals under the POU name "GVL").</summary>
        public static void sendSTDeclarToVarMgr(string pouName, string declText)
        {
            VarManager.SetDeclaration(pouName, declText);
        }

        /// <summary>The declaration text of a POU as the variable manager holds it; below 0 when it has none.</summary>
        public static int getSTDeclarData(string pouName, int pouType, ref string declText)
        {
            string text = VarManager.GetDeclaration(pouName);
            if (text == null)
                return -1;
            declText = text;
            return 0;
        }

        /// <summary>Parses declaration text into its variables; below 0 when it does not parse. With apply the variable manager takes the text.</summary>
        public static int getSTDeclarVarinfo(string pouName, string declText, List<ManagedVariableInfo> varList, bool apply)
        {
            PouDecl pou = VarManager.Parse(pouName, declText ?? string.Empty);
            if (pou.Errors.Count > 0)
                return -1;
            foreach (VarDecl v in pou.Vars)
            {
                ManagedVariableInfo info = ToInfo(v.Name, v, v.Type);
                info.StartLineNumber = info.EndLineNumber = v.Line;
                info.StartColNumber = v.Col;
                info.EndColNumber = v.Col - 1 + v.Name.Length;
                varList.Add(info);
            }
            if (apply)
                VarManager.SetDeclaration(pouName, declText);
            return pou.Vars.Count;
        }

        /// <summary>
        /// Each use of a declared variable in implementation code: Name is the access path as written, lines are
        /// 1-based, StartColNumber is the 1-based first column and EndColNumber the column just after the last (the
        /// editor's lexem Column + length, the key the ST editor's monitor binds values by).
        /// </summary>
        public static int getSTImplementVarinfo(string pouName, string instanceName, string code, List<ManagedVariableInfo> varList)
        {
            List<VarRef> refs = StCode.References(pouName, code ?? string.Empty);
            foreach (VarRef r in refs)
            {
                ManagedVariableInfo info = ToInfo(r.Path, r.Var);
                SetRange(info, r.First, r.Last);
                varList.Add(info);
            }
            return refs.Count;
        }

        /// <summary>The identifiers of the text that name nothing declared, with a guessed type (DataType, may be empty) and their 1-based lines.</summary>
        public static int getSTAutoCreateVarinfo(string pouName, string text, List<ManagedVariableInfo> varList)
        {
            List<Undeclared> names = StCode.UndeclaredNames(pouName, text ?? string.Empty);
            foreach (Undeclared u in names)
            {
                ManagedVariableInfo info = new ManagedVariableInfo(u.Token.Text, u.Type, string.Empty, string.Empty, string.Empty);
                SetRange(info, u.Token, u.Token);
                varList.Add(info);
            }
            return names.Count;
        }

        /// <summary>The variable under a 1-based column of a line (the tooltip), with its members; below 0 when none.</summary>
        public static int getVarInfoOfOffset(string pouName, string text, string line, string lexem, int lineNo, int col, ref ManagedVariableInfo varInfo)
        {
            col--; // the editor's columns are 1-based, the line's character indexes 0-based
            string path = StCode.PathAt(line ?? string.Empty, col, lexem);
            ResolvedVar r = path.Length == 0 ? null : VarManager.Resolve(pouName, path);
            if (r == null)
            {
                // a device address (%IX0.0, %MW4): a device variable, its comment comes from getDevComment
                foreach (Match m in Regex.Matches(line ?? string.Empty, @"%[IQM]([XBWDL]?)\d+(\.\d+)?", RegexOptions.IgnoreCase))
                {
                    if (col < m.Index || col >= m.Index + m.Length)
                        continue;
                    string size = m.Groups[1].Value.ToUpperInvariant();
                    varInfo = new ManagedVariableInfo(m.Value, size == "B" ? "BYTE" : size == "W" ? "WORD" : size == "D" ? "DWORD" : size == "L" ? "LWORD" : "BOOL",
                        string.Empty, string.Empty, string.Empty);
                    varInfo.ReadCount = -1;
                    return 0;
                }
                return -1;
            }
            varInfo = ToInfo(path, r);
            if (!r.IsBit)
                varInfo.MemberList = Members(r.Type, path);
            return 0;
        }

        /// <summary>The comment of the variable mapped to a device address (%IX0.0 ...).</summary>
        public static int getDevComment(string name, ref string comment)
        {
            foreach (PouDecl pou in VarManager.Pous)
                foreach (VarDecl v in pou.Vars)
                    if (v.Address.Length > 0 && VarManager.Same(v.Address, name))
                    {
                        comment = v.Comment;
                        return 0;
                    }
            return -1;
        }

        /// <summary>The access path of the variable under a 1-based column of a line; below 0 when none.</summary>
        public static int getSTVarNameOfPos(string pouName, string line, string lexem, int col, ref string varName)
        {
            string path = StCode.PathAt(line ?? string.Empty, col - 1, lexem);
            if (path.Length == 0 || VarManager.Resolve(pouName, path) == null)
                return -1;
            varName = path;
            return 0;
        }

        /// <summary>
        /// Completion list. nestedType "x." lists the members of x (GVL., a program, a struct or function-block
        /// variable); otherwise the data types (declaration part) or the variables, POUs and types of the project.
        /// </summary>
        public static int getAutoCompleteInfo(string pouName, bool isDeclaration, string nestedType, List<ManagedAutoCompeleteInfo> list)
        {
            int count = list.Count;
            if (!string.IsNullOrEmpty(nestedType))
            {
                string owner = nestedType.TrimEnd('.');
                PouDecl pou = VarManager.GetPou(owner);
                if (VarManager.Same(owner, VarManager.GlobalPou))
                    AddVars(list, VarManager.Globals, "varGlobal");
                else if (pou != null && (pou.Kind == "PROGRAM" || VarManager.Same(owner, pouName)))
                    AddVars(list, pou.Vars.Where(v => v.Scope != "VAR_TEMP" && v.Scope != "VAR_GLOBAL"), "varLocal");
                else
                {
                    ResolvedVar r = VarManager.Resolve(pouName, owner);
                    PouDecl type = r == null ? null : VarManager.FindType(r.Type);
                    if (type == null)
                        return -1;
                    AddVars(list, type.Kind == "FUNCTION_BLOCK"
                        ? type.Vars.Where(v => v.Scope == "VAR_INPUT" || v.Scope == "VAR_OUTPUT" || v.Scope == "VAR_IN_OUT")
                        : type.Vars, "varLocal");
                }
                return list.Count - count;
            }
            if (isDeclaration)
            {
                AddTypes(list);
                return list.Count - count;
            }
            PouDecl own = VarManager.GetPou(pouName);
            if (own != null)
                AddVars(list, own.Vars.Where(v => v.Scope != "VAR_GLOBAL"), "varLocal");
            AddVars(list, VarManager.Globals, "varGlobal");
            AddPous(list);
            AddTypes(list);
            return list.Count - count;
        }

        /// <summary>The project's own names the editor highlights: its data types, function blocks, functions, programs and the global list.</summary>
        public static int getAutoCustomCompleteInfo(string pouName, bool isDeclaration, string nestedType, List<ManagedAutoCompeleteInfo> list)
        {
            int count = list.Count;
            AddPous(list);
            foreach (PouDecl pou in VarManager.Pous)
                foreach (PouDecl t in pou.Types)
                    list.Add(TypeItem(t));
            return list.Count - count;
        }

        /// <summary>The built-in names: the standard function blocks and functions.</summary>
        public static int getAutoInnerCompleteInfo(string pouName, bool isDeclaration, string nestedType, List<ManagedAutoCompeleteInfo> list)
        {
            int count = list.Count;
            foreach (PouDecl fb in VarManager.StdFunctionBlocks)
                list.Add(Item(fb.Name, "FUNCTION_BLOCK " + fb.Name, "FB", ClassType.FUN_BLOCK));
            foreach (string f in StCode.StdFunctions)
                list.Add(Item(f, "FUNCTION " + f, "Instruct", ClassType.FUNC));
            return list.Count - count;
        }

        /// <summary>
        /// Members of a variable's type: array elements (named name[i]), struct members or the function block's
        /// variables. With an empty name the type names a POU, whose variables are listed ("GVL": the globals).
        /// </summary>
        public static int getVarListByType(string name, string type, List<ManagedVariableInfo> varList)
        {
            if (string.IsNullOrEmpty(name))
            {
                PouDecl pou = VarManager.GetPou(type);
                if (pou == null)
                    return -1;
                foreach (VarDecl v in pou.Vars)
                    varList.Add(ToInfo(v.Name, v, v.Type));
                return pou.Vars.Count;
            }
            if (!StTypes.IsArray(type, out _, out _, out _) && VarManager.FindType(type) == null)
                return -1;
            List<ManagedVariableInfo> members = Members(type, name);
            // online each member carries the PLC's current value, as a variable read by its full name does
            if (SimulatedPlc.Online)
                foreach (ManagedVariableInfo member in members)
                    readVariablesValue(member.Name.EndsWith("]") ? name + member.Name.Substring(member.Name.LastIndexOf('[')) : name + "." + member.Name,
                        member.DataType, ref member.InitValue, member.JinZhi, member.RefFlag);
            varList.AddRange(members);
            return members.Count;
        }

        /// <summary>True when the variable is declared CONSTANT.</summary>
        public static bool checkIsConstant(ref string fullName)
        {
            ResolvedVar r = VarManager.Resolve(null, fullName);
            return r != null && r.Root.Constant;
        }

        /// <summary>The variables named in a piece of selected code; below 0 when there is none.</summary>
        public static int getVarListForSliceString(string pouName, string text, List<ManagedVariableInfo> varList)
        {
            List<VarRef> refs = StCode.References(pouName, text ?? string.Empty);
            if (refs.Count == 0)
                return -1;
            foreach (VarRef r in refs)
                if (!varList.Any(v => v.Name == r.Path))
                    varList.Add(ToInfo(r.Path, r.Var));
            return varList.Count;
        }

        /// <summary>The elementary data types a variable may have.</summary>
        public static void getValidDataType(ref List<string> types)
        {
            if (types == null)
                types = new List<string>();
            types.AddRange(StTypes.Elementary);
        }

        /// <summary>The element count of an array type; below 0 when the type is no array.</summary>
        public static int getArrayDataType(string type)
        {
            int low, high;
            string element;
            if (!StTypes.IsArray(type, out low, out high, out element))
                return -1;
            return high - low + 1;
        }

        public static bool isPointType(string type)
        {
            string target;
            return StTypes.IsPointer(type, out target) && type.TrimStart().StartsWith("POINTER", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>1 when the POU is a PROGRAM, 0 when it is another POU, below 0 when there is no such POU.</summary>
        public static int isPouProgramType(string pouName)
        {
            PouDecl pou = VarManager.GetPou(pouName);
            if (pou == null)
                return -1;
            return pou.Kind == "PROGRAM" ? 1 : 0;
        }

        /// <summary>Makes the variables used as array indices full names: "Buffer[i]" of MAIN shown for instance "MAIN" gives "Buffer[MAIN.i]".</summary>
        public static void getFullVarNameOfArray(string pouName, string instanceName, ref string varName)
        {
            if (string.IsNullOrEmpty(varName) || varName.IndexOf('[') < 0)
                return;
            PouDecl pou = VarManager.GetPou(pouName);
            varName = Regex.Replace(varName, @"\[([^\]]*)\]", m => "[" + Regex.Replace(m.Groups[1].Value, @"(?<![\w.#])[A-Za-z_]\w*(?![\w#])", id =>
            {
                if (pou != null && pou.Vars.Any(v => v.Scope != "VAR_GLOBAL" && VarManager.Same(v.Name, id.Value)))
                    return instanceName + "." + id.Value;
                if (VarManager.Globals.Any(v => VarManager.Same(v.Name, id.Value)))
                    return VarManager.GlobalPou + "." + id.Value;
                return id.Value;
            }) + "]");
        }

        /// <summary>Adds the variables to the declarations of the POU whose variable table has this window handle (VAR_GLOBAL ones to the global list); below 0 when a local one has no such table.</summary>
        public static int autoCreateVarList(List<ManagedVariableInfo> varList, void* tableHwnd)
        {
            string pouName = VarManager.TablePou((IntPtr)tableHwnd);
            int added = 0;
            foreach (ManagedVariableInfo info in varList)
            {
                string scope = string.IsNullOrEmpty(info.BlockType) ? "VAR" : info.BlockType.Trim();
                string target = scope.Contains("VAR_GLOBAL") ? VarManager.GlobalPou : pouName;
                if (target == null)
                    return -1;
                PouDecl pou = VarManager.GetPou(target);
                if (pou != null && pou.Vars.Any(v => VarManager.Same(v.Name, info.Name)))
                    continue;
                VarManager.AddVariable(target, new VarDecl
                {
                    Name = info.Name, Type = info.DataType, Scope = scope, Init = info.InitValue ?? string.Empty, Comment = info.Comment ?? string.Empty,
                });
                added++;
            }
            return added;
        }

        /// <summary>Registers a variable for cyclic reading by a view (its title); below 0 when the PLC has no such variable.</summary>
        public static int addReadVariables(string name, string type, int elementNum, string viewTitle, bool refFlag)
        {
            if (SimulatedPlc.Resolve(name) == null)
                return -1;
            SimulatedPlc.AddRead(viewTitle, name, elementNum);
            return 0;
        }

        public static void clearReadVariables(string viewTitle)
        {
            SimulatedPlc.ClearReads(viewTitle);
        }

        /// <summary>The variable's current value in the radix (2, 8, 10, 16); below 0 when the PLC has no such variable.</summary>
        public static int readVariablesValue(string name, string type, ref string value, int radix, bool refFlag)
        {
            if (SimulatedPlc.Resolve(name) == null)
                return -1;
            value = SimulatedPlc.Read(name, type, radix);
            return 0;
        }

        /// <summary>Writes a value to the PLC; below 0 when the variable is unknown or constant or the value does not fit the type.</summary>
        public static int writeVariablesValue(string name, string type, string value)
        {
            return SimulatedPlc.Write(name, type, value);
        }

        public static bool isVisibleOfFrame(void* frameWnd)
        {
            return IdeFrames.IsVisible((IntPtr)frameWnd);
        }

        /// <summary>True for a POU created while the IDE is online.</summary>
        public static bool IsNewCreatePouOfOnlineW(string pouName)
        {
            return SimulatedPlc.IsCreatedOnline(pouName);
        }

        /// <summary>The IDE's message box (MB_ flags); returns IDOK 1, IDCANCEL 2, IDYES 6, IDNO 7.</summary>
        public static int showMessageBox(string text, uint flags)
        {
            return IdeDialogs.MessageBox(text, flags);
        }

        static ManagedVariableInfo ToInfo(string name, ResolvedVar r)
        {
            VarDecl d = r.Last;
            bool whole = !r.IsBit && !name.TrimEnd().EndsWith("]");
            ManagedVariableInfo info = ToInfo(name, d, r.Type);
            if (!whole)
            {
                info.BlockType = r.IsBit ? string.Empty : info.BlockType;
                info.InitValue = string.Empty;
            }
            return info;
        }

        static ManagedVariableInfo ToInfo(string name, VarDecl d, string type)
        {
            ManagedVariableInfo info = new ManagedVariableInfo(name, type, d.Scope, d.Init, d.Comment);
            int low, high;
            string element;
            bool array = StTypes.IsArray(type, out low, out high, out element);
            info.AddrMap = d.Address;
            info.HasMember = array || (VarManager.FindType(type)?.Vars.Count ?? 0) > 0;
            info.RefFlag = type.TrimStart().StartsWith("REFERENCE", StringComparison.OrdinalIgnoreCase);
            if (array)
                info.ReadCount = StTypes.IsElementary(element) ? high - low + 1 : 0;
            else
                info.ReadCount = StTypes.IsElementary(type) || type == "BIT" || StTypes.IsPointer(type, out _) ? 1 : 0;
            return info;
        }

        static List<ManagedVariableInfo> Members(string type, string name)
        {
            List<ManagedVariableInfo> list = new List<ManagedVariableInfo>();
            int low, high;
            string element;
            if (StTypes.IsArray(type, out low, out high, out element))
            {
                List<string> segs = VarManager.SplitPath(name);
                string last = segs.Count > 0 ? segs[segs.Count - 1] : name;
                for (int i = low; i <= high; i++)
                {
                    ManagedVariableInfo info = ToInfo(last + "[" + i + "]", new VarDecl { Type = element, Scope = string.Empty }, element);
                    list.Add(info);
                }
                return list;
            }
            PouDecl t = VarManager.FindType(type);
            if (t != null)
                foreach (VarDecl v in t.Vars.Where(v => v.Scope != "VAR_TEMP"))
                    list.Add(ToInfo(v.Name, v, v.Type));
            return list;
        }

        static void SetRange(ManagedVariableInfo info, StToken first, StToken last)
        {
            info.StartLineNumber = first.Line;
            info.StartColNumber = first.Col;
            info.EndLineNumber = last.Line;
            info.EndColNumber = last.Col + last.Text.Length;
        }

        static ManagedAutoCompeleteInfo Item(string text, string tip, string image, ClassType type)
        {
            return new ManagedAutoCompeleteInfo { Text = text, Tip = tip, InsertData = text, DataType = image, Type = type };
        }

        /// <summary>The completion entry of a data type: a union, else a structure.</summary>
        static ManagedAutoCompeleteInfo TypeItem(PouDecl t)
        {
            bool union = t.Kind == "UNION";
            return Item(t.Name, t.Kind + " " + t.Name, union ? "Union" : "Struct", union ? ClassType.UNION : ClassType.STRUCT);
        }

        static void AddVars(List<ManagedAutoCompeleteInfo> list, IEnumerable<VarDecl> vars, string image)
        {
            foreach (VarDecl v in vars)
                list.Add(Item(v.Name, v.Scope + " " + v.Name + " : " + v.Type + (v.Comment.Length > 0 ? " // " + v.Comment : string.Empty), image, ClassType.NULL));
        }

        static void AddPous(List<ManagedAutoCompeleteInfo> list)
        {
            foreach (PouDecl pou in VarManager.Pous)
            {
                if (pou.Kind == "PROGRAM")
                    list.Add(Item(pou.Name, "PROGRAM " + pou.Name, "Default", ClassType.PROGRAM));
                else if (pou.Kind == "FUNCTION_BLOCK")
                    list.Add(Item(pou.Name, "FUNCTION_BLOCK " + pou.Name, "FB", ClassType.FUN_BLOCK));
                else if (pou.Kind == "FUNCTION")
                    list.Add(Item(pou.Name, "FUNCTION " + pou.Name + " : " + pou.ReturnType, "FC", ClassType.FUNC));
                else if (pou.Kind == "GVL")
                    list.Add(Item(pou.Name, "VAR_GLOBAL", "varGlobal", ClassType.GLOBAL));
            }
        }

        static void AddTypes(List<ManagedAutoCompeleteInfo> list)
        {
            foreach (PouDecl t in VarManager.Types)
            {
                if (list.Any(i => i.Text == t.Name))
                    continue;
                if (t.Kind == "FUNCTION_BLOCK")
                    list.Add(Item(t.Name, "FUNCTION_BLOCK " + t.Name, "FB", ClassType.FUN_BLOCK));
                else if (t.Kind == "STRUCT" || t.Kind == "UNION")
                    list.Add(TypeItem(t));
            }
        }
    }
}
