namespace PLCWinForm.STEditor
{
    /// <summary>
    /// varName, varType: variable name and type.
    /// initValue: passed by reference.
    /// </summary>
    public delegate int ShowInitDialogDelegate(string varName, string varType, ref string initValue);
}
