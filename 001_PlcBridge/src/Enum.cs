namespace PlcBridge.Enum
{
    /// <summary>The IDE's edit modes, as the editors compare them with their EditMode.</summary>
    public enum E_EditMode
    {
        EditMode_Online = 17,
    }

    /// <summary>The IDE's POU kinds, as the editors compare them with their PouType.</summary>
    public enum EnumPouBlockType
    {
        Program = 8,
    }
}
