/*
 * Wraps a table list; the copying constructor clones each table, so edits here leave the source
 * tables unchanged.
 */
namespace TpsView_Calibration
{
    public class CuttingParamTables
    {
        public CuttingParamTableList tableList = new CuttingParamTableList();
        public CuttingParamTables()
        {
        }
        public CuttingParamTables(CuttingParamTableList tables)
        {
            foreach (CuttingParamTable table in tables)
            {
                tableList.Add(table.Clone() as CuttingParamTable);
            }
        }

    }
}
