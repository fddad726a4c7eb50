/*
 * Collects the string keys for the optimization view's buttons, each text key paired with a
 * matching key ending in Tip; the run button also has a second pair, OptView_Update and
 * OptView_UpdateTip.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac;
using ProcessPac.ObjectLogic;
using ProcessPac.OtherForms;
using ProcessPac.ppSupport;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows;
using System.Windows.Forms;

namespace ProcessPac.Optimization
{
	internal sealed class OptViewInterfaceHelper
	{
		public const string cButtonRun = "OptView_Run";

		public const string cButtonRunTip = "OptView_RunTip";

		/// <summary>
		/// Second text key for the run button, paired with its own tip key below.
		/// </summary>
		public const string cButtonRunOtherText = "OptView_Update";

		public const string cButtonRunOtherTextTip = "OptView_UpdateTip";

		public const string cButtonSetting = "OptView_Setting";

		public const string cButtonSettingTip = "OptView_SettingTip";

		public const string cButtonAcceptOptChange = "OptView_Accept";

		public const string cButtonAcceptOptChangeTip = "OptView_AcceptTip";

		public const string cButtonCancelOptChange = "OptView_Cancel";

		public const string cButtonCancelOptChangeTip = "OptView_CancelTip";

		public const string cButtonAbortCalculation = "OptView_Abort";

		public const string cButtonAbortCalculationTip = "OptView_AbortTip";

		public const string cButtonCheckCollision = "OptView_Collision";

		public const string cButtonCheckCollisionTip = "OptView_CollisionTip";
	}
}
