/*
 * Collects the settings for turning a selected range of path instructions into a process seam:
 * seam name, process template, optional approach and depart instructions with distances, and
 * whether to apply process arguments. ActivateControl fills the template combo for the view's
 * controller and task, restores the template last chosen for that view, and proposes a seam name.
 * OnFinished reads the selection bounds, converts the selection, applies the chosen template, and
 * inserts the depart and approach instructions. While controls are being populated,
 * _blockEventFlag is set so the change handlers do nothing.
 */
using System;
using System.Windows.Forms;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Math;

using ProcessPac.TreeViewNodeData;
using ProcessPac.ObjectLogic;
using ProcessPac.InstTemplates;
using ProcessPac.ppUserControls;
using ProcessPac.PathViews;

namespace ProcessPac.ModifyUserControls
{
    public partial class ucConvertToProcess : CommonUCInterface
    {
        //Variables
        private readonly int[] _selectedIndex = new int[5];  //Store the index for all tabs.
        /// <summary>
        /// Set from View.PathViewListIndex and used to index _selectedIndex, which holds only five
        /// slots (0 to 4).
        /// </summary>
        private int _pathViewListIndex;
        /// <summary>
        /// True only when AddProcessTemplates found at least one template; it decides whether OK is
        /// enabled.
        /// </summary>
        private bool _validSelection;

        //Input
        private NumericTextBox _mApproachDist;
        /// <summary>
        /// The two distance boxes are created in BuildControls rather than the designer, and hold
        /// values in the active display length unit.
        /// </summary>
        private NumericTextBox _mDepartDist;

        //==================================================
        //   Constructor
        //--------------------------------------------------
        //public
        public ucConvertToProcess()
        {
            UserControlType = eUserControlType.EditInstruction;
            UserControlHeader = ResManager.GetString("PathView_Convert_Air_To_Weld");

            // BuildControls must run after InitializeComponent because it repositions the
            // designer's controls and adds the distance boxes next to them.
            InitializeComponent();
            BuildControls();
        }

        //========================================================================
        //   Activate Control
        //------------------------------------------------------------------------
        //public virtual
        public override void ActivateControl(ItemListView View)
        {
            base.ActivateControl(View);

            // Blocks OnProcessSelected_IndexChanged while SelectedIndex is set below; tooltips are
            // set explicitly instead.
            _blockEventFlag = true;

            _pathViewListIndex = View.PathViewListIndex;
            mToolTipProcess.RemoveAll();

            _validSelection = AddProcessTemplates(View);
            if (_validSelection)
            {
                // Restores the remembered template when it is still in range; for example, a
                // remembered index of 3 with only 2 templates falls back to 0.
                if (mProcess.Items.Count > _selectedIndex[_pathViewListIndex])
                {
                    mProcess.SelectedIndex = _selectedIndex[_pathViewListIndex];
                }
                else
                {
                    mProcess.SelectedIndex = 0;
                }
                // Writes back the actual selection so the fallback is remembered for this view.
                _selectedIndex[_pathViewListIndex] = mProcess.SelectedIndex;


                _validSelection = true;
                PathItem pi = View.GetMotionItemByIndex(View.SelectedIndexMin, true, true);
                LgPath path = new LgPath(pi.PathProcedure);

                // The proposed seam name is based on the instruction index of the first selected
                // motion item.
                mSeamName.Text = path.GetSeamNameNextSeam(pi.InstructionIndex);

                Process PpProcessTemplate = (Process)mProcess.SelectedItem;

                SetToolTipOnControls();
            }
            else
            {
                _validSelection = false;
            }

            // With no templates for the task, OK stays disabled.
            mOk.Enabled = ValidSelection;

            _blockEventFlag = false;
        }



        #region PROPERTIES
        public string SeamName { get { return mSeamName.Text; } }

        public bool ValidSelection { get { return _validSelection; } }

        public string PpProcessTemplateName
        {
            // OnFinished uses this string to build a Process by name.
            get { return ((Process)mProcess.SelectedItem).ToString(); }
        }

        public bool AddApproach { get { return mAddApproach.Checked; } }

        public bool AddDepart { get { return mAddDepart.Checked; } }

        /// <summary>
        /// The box value is in the display unit and is converted to SI, then made positive; for
        /// example, with millimetres active, -30 becomes 0.03. Returns 0 when the checkbox is
        /// cleared.
        /// </summary>
        public double ApproachDist
        {
            get
            {
                if (mAddApproach.Checked)
                    return Math.Abs(Quantity.Length.ActiveMeasuringUnit.ConvertToSI(_mApproachDist.Value));
                else
                    return 0.0;
            }
        }

        public double DepartDist
        {
            get
            {
                // Same conversion as ApproachDist: unit to SI, then absolute value, or 0 when
                // unchecked.
                if (mAddDepart.Checked)
                    return Math.Abs(Quantity.Length.ActiveMeasuringUnit.ConvertToSI(_mDepartDist.Value));
                else
                    return 0.0;
            }
        }

        public bool ApplyNewProcess { get { return mApplyNewProcess.Checked; } }
        #endregion

        #region BUILD CONTROLS

        //========================================================================
        //   Build controls
        //------------------------------------------------------------------------
        private void BuildControls()
        {
            // This flag is cleared only at the end of ActivateControl, so the handlers stay
            // inactive until the control is first activated.
            _blockEventFlag = true;

            int left = 0;
            int top = 0;

            mlbSeamName.Location = new System.Drawing.Point(left, top);
            mlbSeamName.Text = InterfaceHelper.TextSeamName;
            // top is a running y coordinate; each control is stacked below the previous one.
            top = mlbSeamName.Top + mlbSeamName.Height;

            mSeamName.Location = new System.Drawing.Point(left, top);
            mSeamName.Width = Width;
            top = mSeamName.Top + mSeamName.Height + 2;

            mlbProcess.Location = new System.Drawing.Point(left, top);
            mlbProcess.Text = InterfaceHelper.TextProcess;
            top = mlbProcess.Top + mlbProcess.Height;

            mAddApproach.Text = InterfaceHelper.TextAddApproach;
            mAddDepart.Text = InterfaceHelper.TextAddDepart;

            mProcess.Location = new System.Drawing.Point(left, top);
            mProcess.Width = Width;
            top = mProcess.Top + mProcess.Height + 2;


            _mApproachDist = new NumericTextBox();
            _mApproachDist.LabelText = InterfaceHelper.TextDistance + " (" + ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
            _mApproachDist.Width = 75;
            _mApproachDist.Value = 50.0;
            // The default is 0.05 in SI, converted to the display unit, such as 50 when
            // millimetres are active.
            _mApproachDist.Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(0.05);
            Controls.Add(_mApproachDist);
            // The distance box sits right of the checkbox, and the checkbox is bottom-aligned with
            // it on the next line.
            _mApproachDist.Location = new System.Drawing.Point(mAddApproach.Width + 4, top);

            mAddApproach.Location = new System.Drawing.Point(left, top + _mApproachDist.Height - mAddApproach.Height);
            mAddApproach.Checked = false;

            top = _mApproachDist.Top + _mApproachDist.Height + 2;

            _mDepartDist = new NumericTextBox();
            _mDepartDist.LabelText = InterfaceHelper.TextDistance + " (" + ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
            _mDepartDist.Width = 75;
            _mDepartDist.Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(0.05);
            Controls.Add(_mDepartDist);
            // Reuses the approach box's Left so both distance boxes line up in one column.
            _mDepartDist.Location = new System.Drawing.Point(_mApproachDist.Left, top);

            mAddDepart.Location = new System.Drawing.Point(left, top + _mDepartDist.Height - mAddDepart.Height);
            mAddDepart.Checked = false;

            top = mAddDepart.Bottom + 6;

            mApplyNewProcess.Location = new System.Drawing.Point(left, top);
            mApplyNewProcess.Checked = false;

            top = mApplyNewProcess.Bottom;

            // Cancel is right-aligned with a 12-pixel margin, and OK sits 4 pixels to its left on
            // the same row.
            mCancel.Location = new System.Drawing.Point(ClientSize.Width - mCancel.Width - 12, top + 4);
            mOk.Location = new System.Drawing.Point(mCancel.Left - mOk.Width - 4, mCancel.Top);

            // The control's height is fitted so it ends just below the buttons plus the shared
            // bottom border.
            ClientSize = new System.Drawing.Size(ClientSize.Width, mCancel.Bottom + InterfaceHelper.BottomBorder);

            InterfaceHelper.DefineButton(this, mCancel, 4, 10);
            InterfaceHelper.DefineButton(this, mOk, 256, 10);
        }

        //=======================================================================
        //  Get and Add all process templates for current task to listbox
        //-----------------------------------------------------------------------
        private bool AddProcessTemplates(ItemListView View)
        {
            mProcess.Items.Clear();

            // The template node is looked up in the browser tree by the view's controller and task
            // indices; each child's Tag is expected to be a NodeProcess.
            TreeNode node = ((PathViews.PpBrowser)MainClass.BrowserToolWindow.Control).GetTemplateNode(View.ControllerIndex, View.TaskIndex, NodeBase.ENodeType.ProcessTemplates);
            if (node != null && node.Nodes.Count > 0)
            {
                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    NodeProcess child = (NodeProcess)node.Nodes[i].Tag;
                    mProcess.Items.Add(child.Process);
                }
                // Returns true only when the node exists and has at least one child; a missing
                // node or an empty list gives false.
                return true;
            }
            return false;
        }



        #endregion

        //========================================================================
        //   Events
        //------------------------------------------------------------------------

        private void OnApproachIncluded_CheckedChanged(Object sender, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                // The distance box is enabled only while its checkbox is checked.
                _mApproachDist.Enabled = mAddApproach.Checked;

            }
        }

        private void OnDepartIncluded_CheckedChanged(Object sender, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                _mDepartDist.Enabled = mAddDepart.Checked;
            }
        }

        private void OnProcessSelected_IndexChanged(Object sender, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                Process PpProcessTemplate = (Process)mProcess.SelectedItem;

                // Choosing another template refreshes the tooltips so they describe the new
                // selection.
                SetToolTipOnControls();
            }
        }

        private void SetToolTipOnControls()
        {
            // Any failure here, such as having no selected template, is written to the output log
            // rather than thrown.
            try
            {
                mToolTipProcess.RemoveAll();
                Process PpProcessTemplate = (Process)mProcess.SelectedItem;
                mToolTipProcess.SetToolTip(mProcess, PpProcessTemplate.ToolTipText);
                mToolTipProcess.SetToolTip(mApplyNewProcess, ResManager.GetString("ConvertToProcess_Tooltip_ApplyNewProcess"));
            }
            catch (Exception e)
            {
                MainClass.OutputLog("Exception occured: ", e.Message);
            }
        }

                        /// <summary>
        /// Apply all changes in user control to selection
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();

            // The selection bounds are read, and converted to instruction indices, before
            // ConvertSelectionToProcess runs.
            PathItem pathItemMin = _itemLists.ActiveView.GetPathItemByIndex(_itemLists.ActiveView.SelectedIndexMin);
            PathItem pathItemMax = _itemLists.ActiveView.GetPathItemByIndex(_itemLists.ActiveView.SelectedIndexMax);

            int fromIndex = pathItemMin.InstructionIndex;
            int toIndex = pathItemMax.InstructionIndex;

            _itemLists.ActiveView.ConvertSelectionToProcess();

            RsPathProcedure pathProc = pathItemMin.PathProcedure;
            RsTask task = (RsTask)pathProc.Parent;

            LgPath path = new LgPath(pathProc);
            Process process = new Process(task, PpProcessTemplateName);
            // When no template with that name exists for the task, nothing is applied, but the
            // list is still refreshed.
            if (process.Valid)
            {
                path.ApplyPpProcessTmpl(process, fromIndex, toIndex, ApplyNewProcess);

                // The depart is added at toIndex before the approach is inserted at fromIndex, so
                // the depart position is used before any earlier insertion moves it. Each insert
                // moves toIndex on by one; for example, from 4 and to 7 with both options gives 9.
                if (AddDepart)
                {
                    LgPathHelper.AddDepartInstruction(path.Path, toIndex, DepartDist);
                    toIndex++;
                }
                if (AddApproach)
                {
                    LgPathHelper.AddApproachInstruction(path.Path, fromIndex, ApproachDist);
                    toIndex++;
                }
            }
            // Refreshes the view using the final toIndex, which counts any inserted instructions.
            _itemLists.ActiveView.RefreshItemList(toIndex, false);
        }

    }
}
