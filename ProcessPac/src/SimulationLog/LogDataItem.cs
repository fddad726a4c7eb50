/*
 * Two plain data holders for simulation logging. LogDataItem pairs a time stamp and a signal name
 * with an untyped payload. TargetChangedData records the index, name, data type, module, procedure
 * and work object of a target. Copy builds a separate TargetChangedData with the same field
 * values, so changing the copy's fields leaves the source unchanged.
 */
using ABB.Robotics.RobotStudio;


namespace ProcessPac.SimulationLog
{
    public class LogDataItem
    {
        public double TimeStamp;
        public string SignalName = string.Empty;
        /// <summary>
        /// Typed as object, so a reader must cast it back to whatever type the producer stored.
        /// </summary>
        public object Data;

        public LogDataItem(double TimeStamp, string SignalName, object Data)
        {
            this.TimeStamp = TimeStamp;
            this.SignalName = SignalName;
            this.Data = Data;
        }
    }

    public class TargetChangedData
    {
        public int TargetIndex;
        public string TargetName = string.Empty;
        public string DataType = string.Empty;
        public string ModuleName = string.Empty;
        public string ProcedureName = string.Empty;
        public string WorkObjectName = string.Empty;

        public TargetChangedData() { }

        public TargetChangedData(int TargetIndex, string TargetName, string DataType, string ModuleName, string ProcedureName, string WorkObjectName)
        {
            this.TargetIndex = TargetIndex;
            this.TargetName = TargetName;
            this.DataType = DataType;
            this.ModuleName = ModuleName;
            this.ProcedureName = ProcedureName;
            this.WorkObjectName = WorkObjectName;
        }

        public TargetChangedData Copy()
        {
            return new TargetChangedData(this.TargetIndex, this.TargetName, this.DataType, this.ModuleName, this.ProcedureName, this.WorkObjectName);
        }
    }
}
