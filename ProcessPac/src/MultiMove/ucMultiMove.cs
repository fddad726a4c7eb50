/*
 * Copies the selected section of the active view's path into a temporary path procedure and
 * registers two mechanisms with a KIRTech MultiMove object: the tool task's mechanism and the
 * mechanical unit named in the section's sync-move data. The user can then run a calculation on
 * them. ActivateControl must run before Calc can be used, because it creates the MultiMove object,
 * the temporary path and the view references. DeactivateControl undoes this by disposing the
 * object and removing the temporary path, and Dispose calls it. Calc applies the tool tolerance
 * settings, performs the calculation and enables OK only when the resulting simulation is valid.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;

using KIRTech.MultiMove.API;

namespace ProcessPac.MultiMove
{
    /// <summary>
    /// Summary description for ucMultiMove.
    /// </summary>
    public class ucMultiMove : PathViews.CommonUCInterface
    {
        private System.Windows.Forms.Button m_OK;
        private System.Windows.Forms.Button m_Cancel;
        private System.Windows.Forms.Label m_lbToolMech;
        private System.Windows.Forms.Label m_lbObjectMech;

        /// <summary>
        /// View that was active at activation; its controller and task indices locate the tool
        /// task, both when the temporary path is created and when it is removed.
        /// </summary>
        private ppUserControls.ItemListView _ToolRobotView;
        /// <summary>
        /// Name produced by GetValidPathName for the temporary path; DeactivateControl removes the
        /// path by this name.
        /// </summary>
        private string _ToolPathName;
        private ppUserControls.ItemListView _ObjectRobotView;
        /// <summary>
        /// Copy of the item lists' views taken at activation and searched by GetObjecItemView.
        /// </summary>
        private System.Collections.ArrayList _Views;

        /// <summary>
        /// Kinematics index 0 holds the tool mechanism; index 1 holds the object mechanism once it
        /// is found.
        /// </summary>
        private CKT_KIRTech _MultiObject;
        


        /// <summary>
        /// Converts the tolerance typed by the user into SI before it is passed to the tool
        /// kinematics.
        /// </summary>
        private ABB.Robotics.RobotStudio.Quantity m_quantity = Quantity.Angle;

        private System.Windows.Forms.Button m_Calculate;
        private System.Windows.Forms.GroupBox m_grToolRbt;


        private System.Windows.Forms.CheckBox m_AllowRotToolZToolRbt;
        
        /// <summary>
        /// Set only when the object mechanical unit is found; it decides whether Calc is enabled.
        /// </summary>
        private bool _Activated = false;


        private ABB.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_ToolToleranceToolRbt;

        private PathViews.PathItemLists _ItemLists;
        

        private System.ComponentModel.Container components = null;

        #region Constructor and destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ucMultiMove()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs after InitializeComponent because it repositions and resizes the controls
            // created there.
            BuildControls();
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes the MultiMove object and removes the temporary path procedure from the
                // tool task.
                DeactivateControl();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_lbToolMech = new System.Windows.Forms.Label();
            this.m_lbObjectMech = new System.Windows.Forms.Label();
            this.m_Calculate = new System.Windows.Forms.Button();
            this.m_grToolRbt = new System.Windows.Forms.GroupBox();
            this.m_ToolToleranceToolRbt = new ABB.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_AllowRotToolZToolRbt = new System.Windows.Forms.CheckBox();
            this.m_grToolRbt.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(160, 248);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(80, 24);
            this.m_OK.TabIndex = 0;
            this.m_OK.Text = "OK";
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(248, 248);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(72, 24);
            this.m_Cancel.TabIndex = 1;
            this.m_Cancel.Text = "Cancel";
            // 
            // m_lbToolMech
            // 
            this.m_lbToolMech.AutoSize = true;
            this.m_lbToolMech.Location = new System.Drawing.Point(8, 16);
            this.m_lbToolMech.Name = "m_lbToolMech";
            this.m_lbToolMech.Size = new System.Drawing.Size(58, 13);
            this.m_lbToolMech.TabIndex = 2;
            this.m_lbToolMech.Text = "Tool Mech";
            this.m_lbToolMech.Click += new System.EventHandler(this.m_lbToolMech_Click);
            // 
            // m_lbObjectMech
            // 
            this.m_lbObjectMech.AutoSize = true;
            this.m_lbObjectMech.Location = new System.Drawing.Point(8, 48);
            this.m_lbObjectMech.Name = "m_lbObjectMech";
            this.m_lbObjectMech.Size = new System.Drawing.Size(68, 13);
            this.m_lbObjectMech.TabIndex = 3;
            this.m_lbObjectMech.Text = "Object Mech";
            // 
            // m_Calculate
            // 
            this.m_Calculate.Location = new System.Drawing.Point(64, 248);
            this.m_Calculate.Name = "m_Calculate";
            this.m_Calculate.Size = new System.Drawing.Size(80, 24);
            this.m_Calculate.TabIndex = 4;
            this.m_Calculate.Text = "Calc";
            this.m_Calculate.Click += new System.EventHandler(this.m_Calculate_Click);
            // 
            // m_grToolRbt
            // 
            this.m_grToolRbt.Controls.Add(this.m_ToolToleranceToolRbt);
            this.m_grToolRbt.Controls.Add(this.m_AllowRotToolZToolRbt);
            this.m_grToolRbt.Location = new System.Drawing.Point(8, 72);
            this.m_grToolRbt.Name = "m_grToolRbt";
            this.m_grToolRbt.Size = new System.Drawing.Size(312, 72);
            this.m_grToolRbt.TabIndex = 5;
            this.m_grToolRbt.TabStop = false;
            this.m_grToolRbt.Text = "Tool Robot";
            // 
            // m_ToolToleranceToolRbt
            // 
            this.m_ToolToleranceToolRbt.ErrorProviderControl = null;
            this.m_ToolToleranceToolRbt.ExpressionErrorString = "Bad Expression";
            this.m_ToolToleranceToolRbt.LabelText = null;
            this.m_ToolToleranceToolRbt.Location = new System.Drawing.Point(136, 16);
            this.m_ToolToleranceToolRbt.MaxValue = 1000000000;
            this.m_ToolToleranceToolRbt.MaxValueErrorString = "Value exceeds maximum";
            this.m_ToolToleranceToolRbt.MinValue = -1000000000;
            this.m_ToolToleranceToolRbt.MinValueErrorString = "Value is below minimum";
            this.m_ToolToleranceToolRbt.Name = "m_ToolToleranceToolRbt";
            this.m_ToolToleranceToolRbt.Quantity = default(ABB.Robotics.RobotStudio.BuiltinQuantity);
            this.m_ToolToleranceToolRbt.ReadOnly = false;
            this.m_ToolToleranceToolRbt.ShowLabel = true;
            this.m_ToolToleranceToolRbt.Size = new System.Drawing.Size(72, 33);
            this.m_ToolToleranceToolRbt.StepSize = 1;
            this.m_ToolToleranceToolRbt.TabIndex = 1;
            this.m_ToolToleranceToolRbt.Text = "numericTextBox1";
            this.m_ToolToleranceToolRbt.UserEdited = false;
            this.m_ToolToleranceToolRbt.Value = 0;
            // 
            // m_AllowRotToolZToolRbt
            // 
            this.m_AllowRotToolZToolRbt.Location = new System.Drawing.Point(8, 24);
            this.m_AllowRotToolZToolRbt.Name = "m_AllowRotToolZToolRbt";
            this.m_AllowRotToolZToolRbt.Size = new System.Drawing.Size(96, 16);
            this.m_AllowRotToolZToolRbt.TabIndex = 0;
            this.m_AllowRotToolZToolRbt.Text = "Allow rot tool Z";
            this.m_AllowRotToolZToolRbt.CheckedChanged += new System.EventHandler(this.m_AllowRotToolZToolRbt_CheckedChanged);
            // 
            // ucMultiMove
            // 
            this.Controls.Add(this.m_grToolRbt);
            this.Controls.Add(this.m_Calculate);
            this.Controls.Add(this.m_lbObjectMech);
            this.Controls.Add(this.m_lbToolMech);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.Name = "ucMultiMove";
            this.Size = new System.Drawing.Size(328, 292);
            this.m_grToolRbt.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Virtual overloading for MultiMove
        /// <summary>
        /// Activate this control to work on data from the supplied view
        /// </summary>
        /// <param name="ItemLists"></param>
        public override void ActivateControl(PathViews.PathItemLists ItemLists)
        {
            // Reset first so that Calc and OK stay disabled if no object mechanical unit is found
            // below.
            _Activated = false;
            m_OK.Enabled = false;
            m_Calculate.Enabled = false;


            _ItemLists = ItemLists;
            // The tool robot is always taken from the view that is active when the control is
            // activated.
            _ToolRobotView = _ItemLists.ActiveView;
            _Views = new ArrayList();
            for (int i = 0; i < _ItemLists.List.Count; i++)
            {
                _Views.Add(_ItemLists.List[i]);
            }

            Station Stat = ((Station)Project.ActiveProject);

            RsTask Task = Stat.Irc5Controllers[_ToolRobotView.ControllerIndex].Tasks[_ToolRobotView.TaskIndex];
            LgTask ToolTask = new LgTask(Task);

            // The section runs from the motion item found from the selection's minimum index to
            // the one found from its maximum index.
            ppUserControls.PathItem startItem = _ToolRobotView.GetNextMotionPathItemByIndex(_ToolRobotView.SelectedIndexMin, false);                                                    
            ppUserControls.PathItem endItem = _ToolRobotView.GetPriorMotionPathItemByIndex(_ToolRobotView.SelectedIndexMax, false, false, true);

            this.Text = "MultiMove";
            m_lbToolMech.Text = Task.Mechanism.Name;
            m_grToolRbt.Text = Task.Mechanism.Name;

            LgPath ToolPath = new LgPath(startItem.PathProcedure);
            // Asks for a name based on "ppTemp" that is valid in the module of the source path, so
            // the copy can sit beside the existing procedures.
            _ToolPathName = ToolTask.GetValidPathName("ppTemp", ToolPath.Path.ModuleName);
            // The instruction indices of the two motion items bound the copied section; the copy
            // is added to the tool task and stays there until DeactivateControl.
            RsPathProcedure tmpPath = ToolPath.GetSectonAsNewPath(_ToolPathName, startItem.InstructionIndex, endItem.InstructionIndex);
            Task.PathProcedures.Add(tmpPath);



            _MultiObject = new CKT_KIRTech();
            // The watchdog is switched off before any kinematics are added.
            _MultiObject.WatchDog.Enabled = false;
            // Added first so it lands at index 0, which DefineToolTolerance reads.
            _MultiObject.KinematicsCollection.Add(Task.Mechanism, CKT_Kinematics.eKT_KinRole.eKT_Tool);
            _MultiObject.KinematicsCollection[0].Enabled = true;


            // Reads _Views, filled above from the item lists' views; DeactivateControl sets it to
            // null.
            _ObjectRobotView = GetObjecItemView(_Views, startItem.SyncMoveData);

            RsTask SyncTask = Stat.Irc5Controllers[_ObjectRobotView.ControllerIndex].Tasks[_ObjectRobotView.TaskIndex];



            if (SyncTask != null)
            {
                var mechUnits = RsIrc5Controller.FindMechanicalUnitsByTask(SyncTask);

                // Matched by the user-frame mechanical unit name in the start item's sync-move
                // data.
                RsMechanicalUnit MechUnit = GetObjectMechanicalUnit(SyncTask, startItem.SyncMoveData);

                if (MechUnit != null)
                {
                    m_lbObjectMech.Text = MechUnit.Mechanism.Name;

                    // Added second, so the object mechanism is at index 1.
                    _MultiObject.KinematicsCollection.Add(MechUnit.Mechanism, CKT_Kinematics.eKT_KinRole.eKT_Object);



                    if (MechUnit.Mechanism.MechanismType == MechanismType.ExternalAxes)
                    {
                        MainClass.OutputLog(MechUnit.Mechanism.Name + " is External axes");
                        int[] jointIndex = MechUnit.GetMechanismJointIndex();
                        int[] logicalAxis = MechUnit.GetLogicalAxis();

                        
                        

                        Double[] rotAxisRef = new Double[6];
                        // Sets a 1 at each joint index of the mechanism; for example, joint
                        // indices {0, 1} give {1, 1, 0, 0, 0, 0}.
                        for (int i = 0; i < jointIndex.Length; i++)
                        {
                            rotAxisRef[jointIndex[i]] = 1;
                            MainClass.OutputLog(i + " jointIndex: " + jointIndex[i] + " logicalAxis: " + logicalAxis[i]);
                        }

                        // Only the external-axes branch sets index 1 enabled; the robot branch
                        // only logs.
                        _MultiObject.KinematicsCollection[1].Enabled = true;
                    }
                    else
                    {
                        MainClass.OutputLog(MechUnit.Mechanism.Name + " is Robot");
                    }






                    // Reached for both external axes and robots, once the unit is found.
                    _Activated = true;
                    
                }
            }


            if (_Activated == true)
            {
                // Hooks the warning handler and closes the loop before Calc is enabled.
                _MultiObject.Calculation.EnabledSimOnline = true;

                _MultiObject.Calculation.Event_Warn += new CKT_Calculation.EventHandler_Warn(Calculation_Event_Warn);
                _MultiObject.Calculation.CloseLoop(true);
                m_Calculate.Enabled = true;
            }
        }



        /// <summary>
        /// DeActivate this control
        /// </summary>
        public override void DeactivateControl()
        {
            MainClass.OutputLog("DeactivateControl");
            // Cleared so that a later activation starts from a fresh list.
            _Views = null;

            if (_MultiObject != null)
            {
                _MultiObject.Dispose();
            }

            // Uses the same controller and task indices as activation. Because the view is set to
            // null afterwards, a second call skips this removal.
            if (_ToolRobotView != null)
            {
                LgTask ToolTask = new LgTask(((Station)Project.ActiveProject).Irc5Controllers[_ToolRobotView.ControllerIndex].Tasks[_ToolRobotView.TaskIndex]);
                ToolTask.RemovePathProcedure(_ToolPathName, false);
            }


            _ToolRobotView = null;
            _ObjectRobotView = null;
            
        }


        /// <summary>
        /// Return the item view that has the active mech unit
        /// </summary>
        /// <param name="SyncMoveData"></param>
        /// <returns></returns>
        private ppUserControls.ItemListView GetObjecItemView(ArrayList Views, ppSupport.PpSyncMoveData SyncMoveData)
        {
            // ActivateControl passes _Views itself, so the loop bound and the indexed list are the
            // same. The first view that has open nodes and contains the named unit wins; null is
            // returned when none matches.
            for (int i = 0; (i < _Views.Count); i++)
            {
                ppUserControls.ItemListView SyncRobotView = (ppUserControls.ItemListView)(Views[i]);
                if ((SyncRobotView.HasOpenNodes == true))
                {
                    if ((SyncRobotView.IsInMechUnitCollection(SyncMoveData.UfMechUnitName) == true))
                    {
                        return SyncRobotView;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Return the task mechanism that has the supplied name
        /// </summary>
        /// <param name="Task"></param>
        /// <param name="MechUnitName"></param>
        /// <returns></returns>
        private Mechanism GetObjectMechanism(RsTask Task, string MechUnitName)
        {
            // Returns the first unit of the task whose name equals the supplied name exactly, or
            // null when none does.
            foreach (RsMechanicalUnit tmpMechUnit in RsIrc5Controller.FindMechanicalUnitsByTask(Task))
            {
                if (tmpMechUnit.Name.ToString() == MechUnitName)
                {
                    return tmpMechUnit.Mechanism;
                }
            }


            return null;
        }

        private RsMechanicalUnit GetObjectMechanicalUnit(RsTask Task, ppSupport.PpSyncMoveData SyncMoveData)
        {
            // Same search as GetObjectMechanism, but returns the unit rather than its mechanism.
            foreach (RsMechanicalUnit tmpMechUnit in RsIrc5Controller.FindMechanicalUnitsByTask(Task))
            {
                if (tmpMechUnit.Name.ToString() == SyncMoveData.UfMechUnitName)
                {
                    return tmpMechUnit;
                }
            }


            return null;
        }

        private void BuildControls()
        {
            int Top = 8;
            int lMrgin = 4;
            int margin = 4;


            InterfaceHelper.DefineButton(this, m_OK, 512, -1);
            InterfaceHelper.DefineButton(this, m_Cancel, 4, -1);
            InterfaceHelper.DefineButton(this, m_Calculate, 128, -1);
            Top = m_lbObjectMech.Top + m_lbObjectMech.Height + lMrgin;

            // The group box sits at the margin, and its width fills the client area less that
            // margin on both sides.
            m_grToolRbt.Location = new Point(lMrgin, margin);
            m_grToolRbt.Width = ClientSize.Width - (2 * m_grToolRbt.Left);


            //-------------------------------
            Top = m_grToolRbt.Top + m_grToolRbt.Height + 4;

            // 
            // m_Cancel
            // 
            m_Cancel.Location = new Point(ClientSize.Width - (m_Cancel.Width + 8), Top);

            // 
            // m_OK
            // 
            m_OK.Location = new Point(m_Cancel.Left - (m_OK.Width + 4), Top);

            //
            // Calculate_Button
            //
            m_Calculate.Location = new Point(m_OK.Left - (m_Calculate.Width + 4), Top);


            // Minimum width fits three OK-sized buttons plus 20 px.
            this.MinimumSize = new Size((3 * m_OK.Width + 20), 100);  //100= Top + Panel +....
            // Height ends just below the button row plus the bottom border. The minimum and
            // maximum height are then pinned to it, so the control can only be resized
            // horizontally.
            this.ClientSize = new Size(this.ClientSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);
            this.MinimumSize = new Size(this.MinimumSize.Width, this.Height);
            this.MaximumSize = new Size(this.MaximumSize.Width, this.Height);
        }
        #endregion





        private void m_lbToolMech_Click(object sender, System.EventArgs e)
        {

        }

        public override void m_OK_Click(object sender, System.EventArgs e)
        {

            // Completion is handled entirely by the base class.
            base.m_OK_Click(sender, e);
        }


        


        /// <summary>
        /// Create a new Robot joint value container and assign the supplied values to it
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        private RobotAxisValues CreateRobAxesValues(double[] values)
        {
            // values must hold at least six entries; elements 0 to 5 map to axes 1 to 6.
            return new RobotAxisValues()
            {
                Rax_1 = values[0],
                Rax_2 = values[1],
                Rax_3 = values[2],
                Rax_4 = values[3],
                Rax_5 = values[4],
                Rax_6 = values[5]

            };
        }

        private void m_Calculate_Click(object sender, System.EventArgs e)
        {
            // Disabled first so OK stays off when the calculation does not give a valid
            // simulation.
            m_OK.Enabled = false;
            // The tolerance must be set on the tool kinematics before Perform runs.
            DefineToolTolerance();
            _MultiObject.Calculation.Perform();
            if (_MultiObject.Simulation.IsValid == true)
            {
                MainClass.OutputLog("m_Calculate_Click: " + _MultiObject.Simulation.Count);
                m_OK.Enabled = true;
            }
        }

        private bool Calculation_Event_Warn(CKT_Calculation parent_calculation, CKT_Calculation.eKT_EventCaller caller, CKT_Calculation.eKT_EventReason reason, CKT_ResultsCollection results_collection)
        {
            MainClass.OutputLog("Calculation_Event_Warn");
            // Logs the warning and returns false for every warning.
            return false;
        }

        private void m_AllowRotToolZToolRbt_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        private void DefineToolTolerance()
        {
            
            // Index 0 is the tool mechanism added in ActivateControl.
            CKT_Kinematics kinTool = _MultiObject.KinematicsCollection[0];
            if (m_AllowRotToolZToolRbt.Checked == true)
            {
                kinTool.EnabledTolerance = true;

                //assign the start tolerance in the Tcp (the balance noticed erlier) around Tool_Z axe. 
                double[] _StartValuesTolerance = new double[6];
                // Converts the entry with the active angle unit; for example, with degrees active,
                // 90 becomes about 1.5708 rad.
                double _ToolTolerance = m_quantity.ActiveMeasuringUnit.ConvertToSI(m_ToolToleranceToolRbt.Value);
                // Only element 5 carries the tolerance; elements 0 to 4 stay zero.
                _StartValuesTolerance[5] = _ToolTolerance;
                kinTool.StartValuesTolerance = _StartValuesTolerance;


                //assign the weights for the rotation below the Tool_Z axe. It means that only the Z will be used in the rotation. 
                _StartValuesTolerance[5] = 1;
                kinTool.WeightsTolerance = _StartValuesTolerance;


                MainClass.OutputLog("ToolTolerance active");

            }
            else
            {
                // With the box unchecked, tolerance is turned off and both the start values and
                // the weights are all zeros.
                kinTool.EnabledTolerance = false;
                double[] _StartValuesTolerance = new double[6];
                kinTool.StartValuesTolerance = _StartValuesTolerance;
                kinTool.WeightsTolerance = _StartValuesTolerance;
                MainClass.OutputLog("ToolTolerance NOT active");
            }
        }
    }
}
