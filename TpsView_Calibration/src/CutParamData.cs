/*
 * Value type for one cut-parameter entry. It holds the data name, data type and offset texts that
 * SDKWrapper.FillCutData reads from configuration for each process-data slot.
 */
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.ConfigurationDomain;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Controllers.IOSystemDomain;
using ABB.Robotics.Controllers.EventLogDomain;
using ABB.Robotics.Controllers.UserDomain;
using ABB.Robotics.Controllers.MotionDomain;
using ABB.Robotics.Controllers.FileSystemDomain;

using System.Windows.Forms;

using TpsView_Calibration;
namespace TpsView_Calibration
{
    /*
     * "DATANAME","DATATYPE", "OFFSET"
     * */
    public struct CutParamData
    {
        public string DataName;
        public string DataType;
        public string OffSet;
        /// <summary>
        /// Arguments are stored in order: name, type, offset.
        /// </summary>
        public CutParamData(string dn, string dt, string os) { DataName = dn; DataType = dt; OffSet = os; }
    }
}
