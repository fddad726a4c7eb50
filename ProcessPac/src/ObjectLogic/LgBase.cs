/*
 * Declares LgBase, an internal class in the object logic namespace that has no fields, properties
 * or methods of its own.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.ppSupport;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ProcessPac.ObjectLogic
{
	internal class LgBase
	{
	}
}
