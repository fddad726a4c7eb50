/*
 * Bundles a controller index and a task index into one object that can be passed as a single
 * value.
 */
namespace ProcessPac.ppSupport
{
    public class PpRsData
    {
        public int ControllerIndex;
        public int TaskIndex;

        public PpRsData(int ControllerIndex, int TaskIndex)
        {
            this.ControllerIndex = ControllerIndex;
            this.TaskIndex = TaskIndex;
        }
    }
}
