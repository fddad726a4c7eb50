namespace TpsView_SelbeVia
{
    /// <summary>
    /// Hands the table that the editor saved back to the table list; null when nothing was saved.
    /// </summary>
    internal static class TableEditHelp
    {
        public static CuttingParamTable Table;
    }
}
