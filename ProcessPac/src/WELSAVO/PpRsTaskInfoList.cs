using System.Collections.Generic;

namespace ProcessPac.WELSAVO
{
    /// <summary>
    /// The motion tasks of one controller, in controller order.
    /// </summary>
    public class PpRsTaskInfoList
    {
        private readonly List<PpRsTaskInfo> _List = new List<PpRsTaskInfo>();

        public int Count
        {
            get { return _List.Count; }
        }

        public PpRsTaskInfo this[int index]
        {
            get { return _List[index]; }
        }

        public void Add(PpRsTaskInfo TaskInfo)
        {
            _List.Add(TaskInfo);
        }
    }
}
