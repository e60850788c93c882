using System;
using System.Collections.Generic;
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
    }
}
