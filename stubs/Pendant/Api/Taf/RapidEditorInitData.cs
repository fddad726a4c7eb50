// Stand-in for the teach pendant's start data of its RAPID editor: the module to show and the row.
namespace ABB.Robotics.Tps.Taf
{
    public class RapidEditorInitData
    {
        public RapidEditorInitData(string taskName, string moduleName, int row)
        {
            TaskName = taskName;
            ModuleName = moduleName;
            Row = row;
        }

        public string TaskName { get; set; }

        public string ModuleName { get; set; }

        public int Row { get; set; }
    }
}
