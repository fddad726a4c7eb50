/*
 * These are data objects for the calibration dialogs. CallibrationPoint is a grid row that pairs a
 * target's parameter name with its assigned target name and raises PropertyChanged on each set.
 * Callibration is a plain snapshot of one calibration's settings, which the verify dialog fills
 * when a row is edited and hands to UCSelect.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using HostWpfUserControl;
using ProcessPac.WELSAVO;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
namespace ProcessPac.Calibration.Data
{
    public class CallibrationPoint : DependencyObject, INotifyPropertyChanged
    {
        private string targetName;
        private string targetValue;
        private TargetInfo Info;

        public CallibrationPoint(string name, string Target)
        {
            this.TargetName = name;
            this.TargetValue = Target;
        }

        public string TargetName
        {
            get
            {
                return targetName;
            }

            // PropertyChanged is raised on every assignment, even when the value is unchanged;
            // during construction there are no subscribers yet, so nothing is raised.
            set
            {
                targetName = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("TargetName"));
                }
            }
        }

        public string TargetValue
        {
            get
            {
                return targetValue;
            }

            // This setter follows the same notification rule as TargetName.
            set
            {
                targetValue = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("TargetValue"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
    public class Callibration 
    {

        /// <summary>
        /// Names are stored instead of the objects; the selected TargetInfo is the only object
        /// reference kept.
        /// </summary>
        public string TemplateDescriptionName { get; set; }
        public string ModuleName { get; set; }
        public string ToolName { get; set; }

        public string WorkobjectName { get; set; }

        public string InstructionName { get; set; }

        public ReferenceFrame WorkobjectReference { get; set; }

        public double PositionX { get; set; }

        public double PositionY { get; set; }

        public double PositionZ { get; set; }

        public double RotationX { get; set; }

        public double RotationY { get; set; }

        public double RotationZ { get; set; }

        public TargetInfo selectedTargetInfo { get; set; }

        public string SelectedTarget { get; set; }

        public string SelectedTargetName { get; set; }

        public CalibrationType SelectedType;

        public Callibration()
        {

        }
    }
}
