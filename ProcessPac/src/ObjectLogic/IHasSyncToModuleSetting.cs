namespace ProcessPac.ObjectLogic
{
    interface IHasSyncToModuleSetting
    {
        /// Whether selected target value is synchronized to station value.
        int SyncToModuleSetting { get; set; }
    }
}
