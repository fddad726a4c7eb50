/*
 * Shows a finished calibration for review as a grid of target parameter names and assigned target
 * names, with buttons to edit a target, take a screenshot, create the routine or close. Editing
 * copies the current settings into a Callibration snapshot and opens UCSelect in the right tool
 * window. Creating raises the static Pointsdata event with the CalibrationInfo and the chosen
 * routine name, and subscribers act on it. Closing clears CalibrationInfo.JointTargetMatrices,
 * which every calibration shares.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using HostWpfUserControl;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.Calibration.Data;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.TreeViewForms;
using System.Windows.Forms;
namespace ProcessPac.Calibration.UI
{
    /// <summary>
    /// Interaction logic for UCVerifyCalibInstruction.xaml
    /// </summary>
    public partial class UCVerifyCalibInstruction : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// These arguments carry the CalibrationInfo and the routine name to Pointsdata
        /// subscribers.
        /// </summary>
        public class TargetEventArgs : EventArgs
        {
            private CalibrationInfo calib;
            private String strCalibName;
            public TargetEventArgs(CalibrationInfo message, String calibName)
            {
                this.calib = new CalibrationInfo();
                calib = message;
                this.strCalibName = calibName;
            }

            public CalibrationInfo Calib
            {
                get { return calib; }
            }

            public String CalibName
            {
                get { return strCalibName; }
            }
        }
        public delegate void DataHandler(object sender, TargetEventArgs myArgs);
        /// <summary>
        /// The event is static, so a handler subscribed once receives the create requests of every
        /// instance of this control.
        /// </summary>
        public static event DataHandler Pointsdata;

        public string InitialRoutineName;
        public TreeNode tr;

        /// <summary>
        /// CallibrationPoints is replaced with one row per TargetInfo, so each TargetInfo needs a
        /// TargetLabel and a Target. The routine name is read last, which generates one if none is
        /// cached.
        /// </summary>
        public UCVerifyCalibInstruction(CalibrationInfo calibInfo)
        {

            InitializeComponent();
            calibInfoCreated = calibInfo;
            calibInfo.CallibrationPoints = new ObservableCollection<CallibrationPoint>();

            foreach (var tg in calibInfo.AllTargetInfos)
            {
                calibInfo.CallibrationPoints.Add(new CallibrationPoint(tg.TargetLabel.ParameterName, tg.Target.Name));
            }
            dgCalibPoints.ItemsSource = calibInfo.CallibrationPoints;
            DataContext = calibInfo;

            InitialRoutineName = calibInfoCreated.Routine;
        }
        string partName;
        public UCVerifyCalibInstruction(CalibrationInfo calibInfo, string part_name)
            : this(calibInfo)
        {
            partName = part_name;
        }

        /// <summary>
        /// This constructor neither loads the XAML nor sets calibInfoCreated; the handlers rely on
        /// what the other constructors set.
        /// </summary>
        public UCVerifyCalibInstruction()
        {
        }
        CalibrationInfo calibInfoCreated;

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // The handler walks up the visual tree from the clicked element until it finds a
                // DataGridCell or a column header; clicks on a header or outside the grid do
                // nothing.
                DependencyObject dep = (DependencyObject)e.OriginalSource;

                while ((dep != null) && !(dep is System.Windows.Controls.DataGridCell) && !(dep is DataGridColumnHeader))
                {
                    dep = VisualTreeHelper.GetParent(dep);
                }

                if (dep is System.Windows.Controls.DataGridCell)
                {
                    System.Windows.Controls.DataGridCell cell = (System.Windows.Controls.DataGridCell)dep;
                    CallibrationPoint dgRow = (CallibrationPoint)cell.DataContext;
                    Callibration forEdit = new Callibration();

                    // Template, Module, Tool, WorkObject and MoveInstruction must all be set; a
                    // missing one throws, and the catch below logs it as a warning instead of
                    // opening the editor.
                    forEdit.SelectedType = calibInfoCreated.Type;
                    forEdit.TemplateDescriptionName = calibInfoCreated.Template.DescriptionName;
                    forEdit.ModuleName = calibInfoCreated.Module.Name;
                    forEdit.ToolName = calibInfoCreated.Tool.Name;
                    forEdit.WorkobjectName = calibInfoCreated.WorkObject.Name;
                    forEdit.SelectedTarget = dgRow.TargetValue;
                    forEdit.SelectedTargetName = dgRow.TargetName;
                    forEdit.InstructionName = calibInfoCreated.MoveInstruction.InstructionName;
                    forEdit.WorkobjectReference = calibInfoCreated.ReferenceFrame;
                    // If several targets share the parameter name, the last one found wins.
                    foreach (TargetInfo info in calibInfoCreated.AllTargetInfos)
                    {
                        if (info.TargetLabel.ParameterName == dgRow.TargetName)
                        {
                            forEdit.selectedTargetInfo = info;
                        }
                    }
                    UCSelect ucSelect = new UCSelect(calibInfoCreated, forEdit ,partName);

                    UCHost ucHost = new UCHost(ucSelect, "Calibration", new Size(ucSelect.Width, ucSelect.Height));
                    UIManager.Instance.ShowUCIntoRightTW(ucHost);
                }
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Warning, "Edit", ex.Message);
            }
        }

        private void ScreenShotButton_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ArrayList TargetStationList = new ArrayList();
                foreach (var tg in calibInfoCreated.AllTargetInfos)
                {
                    TargetStationList.Add(tg.Target);
                }
                FormCalibPtScreenShot frmObject = new FormCalibPtScreenShot("Calibration Screenshot") { FormBorderStyle = FormBorderStyle.FixedDialog };
                // The timestamp format begins with an underscore, so routine Calib_1 gives a name
                // like Calib_1__yyyyMMdd_HHmmss.jpg.
                string stationRpstFileName = string.Format("{0}_{1}.jpg", calibInfoCreated.Routine, DateTime.Now.ToString("_yyyyMMdd_HHmmss"));
                frmObject.UpdateControl(TargetStationList, tr, stationRpstFileName, partName);
                frmObject.ShowDialog(UIEnvironment.MainWindow);
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Warning, "Screenshot", ex.Message);
            }
        }

        private void BtnCreate_OnClick(object sender, RoutedEventArgs e)
        {
            calibInfoCreated.PartName = partName;
            string RoutineInputText = RoutineTextBox.Text;
            // Clearing the cached routine makes the getter generate a new valid name, which is
            // offered as the alternative if the typed name clashes.
            calibInfoCreated.Routine = null;
            string TempRoutine = calibInfoCreated.Routine;
            int noOfCalibNodes = 0;
            if (PpBrowser.trCalibration != null)
            {
                noOfCalibNodes = PpBrowser.trCalibration.Nodes.Count;
            }

            for (int i = 0; i < noOfCalibNodes; i++)
            {
                TreeNode node = PpBrowser.trCalibration.Nodes[i];

                // Only top-level nodes of the calibration tree are checked, and the comparison is
                // case-sensitive.
                if (RoutineInputText.Equals(node.Text))
                {
                    DialogResult result = System.Windows.Forms.MessageBox.Show(RoutineTextBox.Text + " Routine already exists.\n Do you want to use routine name as: " + TempRoutine, "Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    // Yes creates the routine under the generated name; No and Cancel stop without
                    // raising the event.
                    if (result == DialogResult.Yes)
                    {
                        TargetEventArgs myArgs = new TargetEventArgs(calibInfoCreated, TempRoutine);
                        CallEvent(myArgs);
                        return;
                    }
                    else if (result == DialogResult.No)
                    {
                        return;
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        return;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            // This is reached when no node matches, and the typed text is passed as is, even when
            // empty.
            TargetEventArgs e1 = new TargetEventArgs(calibInfoCreated, RoutineInputText);
            CallEvent(e1);
        }
        public void CallEvent(TargetEventArgs e)
        {
            // Nothing happens when no handler is subscribed.
            if (Pointsdata != null)
                Pointsdata(this, e);
        }
        private void BtnClose_OnClick(object sender, RoutedEventArgs e)
        {
            // This clears the static list for every CalibrationInfo before the tool window closes.
            CalibrationInfo.JointTargetMatrices.Clear();
            UIManager.Instance.CloseRightTWControl();
        }

    }
}
