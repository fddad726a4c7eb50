namespace ProcessPac
{
    /// <summary>
    /// Button kinds of InterfaceHelper.DefineButton. The values are the bits of
    /// eInterfaceButtonType; callers pass them as plain ints (for example 256 for OK, 4 for Cancel,
    /// 2 for Close, 2048 for Sync to station).
    /// </summary>
    public static class COMMAND_TYPE
    {
        public const int COMMAND_BUTTON_SYNC_TO_STATION = (int)eInterfaceButtonType.SyncToStation;
        public const int COMMAND_BUTTON_ADD = (int)eInterfaceButtonType.Add;
        public const int COMMAND_BUTTON_CANCEL = (int)eInterfaceButtonType.Cancel;
        public const int COMMAND_BUTTON_CLOSE = (int)eInterfaceButtonType.Close;
        public const int COMMAND_BUTTON_NAILED = (int)eInterfaceButtonType.Nail;
        public const int COMMAND_BUTTON_MODIFY = (int)eInterfaceButtonType.Modify;
        public const int COMMAND_BUTTON_PRESENT = (int)eInterfaceButtonType.Present;
        public const int COMMAND_BUTTON_OK = (int)eInterfaceButtonType.OK;
        public const int COMMAND_BUTTON_APPLY = (int)eInterfaceButtonType.Apply;
        public const int COMMAND_BUTTON_INVERT = (int)eInterfaceButtonType.Invert;
    }
}
