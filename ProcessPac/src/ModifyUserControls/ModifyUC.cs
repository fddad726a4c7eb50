/*
 * Provides two edit panels for the path view, one for stick-out offset and one for external axis
 * values, plus three small value holders. Both panels follow the same cycle. The constructor lays
 * out the controls. ActivateControl fills the fields from the view's active path item while
 * _blockEventFlag is set, so change handlers stay silent. OnFinished then walks the active view's
 * inclusive SelectedIndexMin..SelectedIndexMax range and applies the edited values to each
 * selected or marked item. Values are shown in the active measuring unit and converted to SI when
 * read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Controllers;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ProcessPac;
using ProcessPac.PathViews;
using ProcessPac.ObjectLogic;
using ProcessPac.ppUserControls;
using ProcessPac.ModifyUserControls;
using ProcessPac.ppSupport;

namespace ProcessPac.ModifyUserControls
{
	/// <summary>
	/// Stores a wanted Visible, Enabled and Text state for one control so that it can be written
	/// back later in a single call.
	/// </summary>
	internal class ControlSettings
	{
		public Control Control;
		public bool Visible, Enabled;
		public string Text;

		/// <summary>
		/// Reads Text from the control at construction, so the control must be non-null, and later
		/// text changes are not captured.
		/// </summary>
		public ControlSettings(Control Control, bool Visible, bool Enabled)
		{
			this.Control = Control;
			this.Visible = Visible;
			this.Enabled = Enabled;
			this.Text = Control.Text;
		}

		/// <summary>
		/// Lets the caller supply the text to apply instead of taking the control's current text.
		/// </summary>
		public ControlSettings(Control Control, bool Visible, bool Enabled, string Text)
		{
			this.Control = Control;
			this.Visible = Visible;
			this.Enabled = Enabled;
			this.Text = Text;
		}

		/// <summary>
		/// Writes all three properties, so even a snapshot taken with the first constructor resets
		/// Text to the value captured then.
		/// </summary>
		public void ActivateSettings()
		{
			Control.Visible = Visible;
			Control.Enabled = Enabled;
			Control.Text = Text;
		}
	}

	/// <summary>
	/// SearchData to use when searching for target with shapes in LgTargetsearch
	/// </summary>
	internal class SearchData
	{
		public bool UseWire;
		public double ClearDistance;
		public ProcessPacToolGeometryProperties ToolGeometryProperties;
		public double MaxClearance;
		public double MinClearance;

		/// <summary>
		/// MinClearance is derived rather than passed in: it is the tool's MinWireClearance when
		/// UseWire is true and 0 otherwise.
		/// </summary>
		public SearchData(ProcessPacToolGeometryProperties ToolGeometryProperties, double ClearDistance, bool UseWire, double MaxClearance)
		{
			this.ToolGeometryProperties = ToolGeometryProperties;
			this.ClearDistance = ClearDistance;
			this.UseWire = UseWire;
			this.MaxClearance = MaxClearance;

			// The tool properties are dereferenced only in the wire case, so a null
			// ToolGeometryProperties gets through only when UseWire is false.
			if (this.UseWire)
				this.MinClearance = this.ToolGeometryProperties.MinWireClearance;
			else
				this.MinClearance = 0;
		}
	}

	/// <summary>
	/// ReferenceModifyType to use when modifyuserconrol used
	/// The first index selects type of referens to modify
	/// ex:targetreferencetype == 1 means that searchvector is selected, 5 means flatplane normal
	/// the second index selects moving vector to a new direction
	/// the third selects the vector index to move around another vector
	/// </summary>
	internal class ReferenceModifyType
	{
		/// <summary>
		/// SetVector equal to -1 switches ToString into rotate-around mode, which then reads
		/// RotateAroundVector.
		/// </summary>
		public int	TargetReferenceType,
					SetVector,
					RotateAroundVector;

		public ReferenceModifyType(int TargetReferenceType, int SetVector, int RotateAroundVector)
		{
			this.TargetReferenceType = TargetReferenceType;
			this.SetVector = SetVector;
			this.RotateAroundVector = RotateAroundVector;
		}

		/// <summary>
		/// For example, (NormalSearch, 0, -1) yields the rotate-around text for RotateAroundVector
		/// -1, and (NormalSearch, 2, 0) yields the set-search-vector text.
		/// </summary>
		public override string ToString()
		{
			if (SetVector != -1)
			{
				return SetVectorText(this.TargetReferenceType, this.SetVector);
			}
			else
			{
				return InterfaceHelper.TextRotateAround + " " + InterfaceHelper.TextVectorIndex(RotateAroundVector);
			}
		}

		/// <summary>
		/// Compares the TargetReferenceType field: Process gives the base plate normal text,
		/// NormalSearch gives the search vector text, and every other type gives a numbered vector
		/// text built from SetVector.
		/// </summary>
		private string SetVectorText(int TargetReferenceType, int SetVector)
		{
			if (this.TargetReferenceType == (int)LgTarget.eTargetReferenceType.Process)
			{
				return InterfaceHelper.TextSet + " " + InterfaceHelper.TextBasePlateNormal;
			}
			else if (this.TargetReferenceType == (int)LgTarget.eTargetReferenceType.NormalSearch)
			{
				return InterfaceHelper.TextSet + " " + InterfaceHelper.TextSearchVector;
			}
			else
			{
				return InterfaceHelper.TextSet + " " + InterfaceHelper.TextVectorIndex(SetVector) + " " + InterfaceHelper.Textvector;
			}
		}

	}

    /// <summary>
    /// This user control will handle modification of Stickout to a robot target.
    /// It can be accessed by selecting one or several Robot targets and push the Stickout toolbutton in toolstrip or
    /// the equivalent context menu
    /// </summary>
    public class ucModifyStickOut : CommonUCInterface
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button m_Cancel;
        private Button m_OK;
        /// <summary>
        /// Two boxes in the active length unit: box 0 holds the z component of the stick-out offset
        /// and box 1 holds the y component.
        /// </summary>
        private NumericTextBoxArray m_OffsetStickOut;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ucModifyStickOut()
        {
            UserControlType = eUserControlType.EditTarget;
            UserControlHeader = ResManager.GetString("PathView_Edit") + " " + ResManager.GetString("PathView_Edit_StickOut");
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Must run after InitializeComponent, because it wires events and positions the
            // controls that the designer code creates.
            BuildControls();
        }


        /// <summary>
        /// The offset to use for the stickout opperation
        /// </summary>
        public Vector3 OffsetStickOut
        {
            get
            {
                // x is always 0, y comes from box 1 and z from box 0, each converted to SI. With
                // millimetres active, boxes showing 15 and 2 give (0, 0.002, 0.015).
                return new Vector3(0, Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_OffsetStickOut[1].Value),
                                      Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_OffsetStickOut[0].Value));
            }
        }

        /// <summary>
        /// Shows the stick-out currently in effect for the active item. Only a process-section item
        /// with a target is read; for any other item both boxes are set to zero.
        /// </summary>
        public override void ActivateControl(ItemListView View)
        {
            base.ActivateControl(View);
            // Stops the programmatic Value writes below from reaching
            // ucModifyStickOut_ValueChanged and enabling OK.
            _blockEventFlag = true;
            PathItem pathItem = View.ActivePathItem;
            if (pathItem.HasTarget && pathItem.IsProcessSection)
            {
                LgTargetMath TMath = new LgTargetMath(pathItem.LgTarget.Target);
                ProcessPacToolGeometryProperties tool = new LgPpTool(pathItem.Tool).Properties;
                // The offset is measured from the target relative to the tool's NominalStickOut,
                // so it is the deviation from nominal, in SI.
                Vector3 NowStickOutOffset = TMath.GetStickOut(tool.NominalStickOut);
                m_OffsetStickOut[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(NowStickOutOffset.y);
                // The y and z components go into boxes 1 and 0, the same slots the OffsetStickOut
                // getter reads back.
                m_OffsetStickOut[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(NowStickOutOffset.z);
            }
            else
            {
                m_OffsetStickOut[1].Value = 0;
                m_OffsetStickOut[0].Value = 0;
            }
            // Cleared only after both boxes are written, so later edits by the user enable OK
            // again.
            _blockEventFlag = false;
        }

        /// <summary>
        /// The user control is opend and controls must be placed to be well 
        /// displayed to the user
        /// </summary>
        private void BuildControls()
        {
            m_OffsetStickOut.LabelText = ResManager.GetString("Label_StickOutOffset");
            m_OffsetStickOut[0].ValueChanged += new EventHandler(ucModifyStickOut_ValueChanged);
            m_OffsetStickOut[1].ValueChanged += new EventHandler(ucModifyStickOut_ValueChanged);
            // Cancel is right-aligned 4 px below the box array, OK sits 4 px to its left, and the
            // client height is then shrunk to end just under the buttons.
            m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width, m_OffsetStickOut.Bottom + 4);
            m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);
            this.ClientSize = new Size(ClientSize.Width, m_Cancel.Bottom + InterfaceHelper.BottomBorder);
            InterfaceHelper.DefineButton(this, m_Cancel, 4, -1);
            InterfaceHelper.DefineButton(this, m_OK, 256, -1);
        }


        /// <summary>
        /// Select value of parameter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucModifyStickOut_ValueChanged(object sender, EventArgs e)
        {
            // Changes made during ActivateControl are ignored; any later edit in either box
            // enables OK.
            if (_blockEventFlag)
                return;
            m_OK.Enabled = true;
        }


        /// <summary>
        /// Notify parent after user finish his/her selection
		/// Called by parent view
        /// </summary>
        public override void OnFinished()
        {
            // Only items inside the inclusive selected index range are visited, so a marked item
            // outside that range is left unchanged.
            base.OnFinished();
			ItemListView ActiveListView = _itemLists.ActiveView;
			// Modify all marked target
			for (int i = ActiveListView.SelectedIndexMin; i <= ActiveListView.SelectedIndexMax; i++)
			{
				// Assumes every control at these indices in pnItemList is a PathItem; any other
				// control type makes the cast throw.
				PathItem item = (PathItem)ActiveListView.pnItemList.Controls[i];
				// Modify all selected and marked items
				if (item.Selected || item.Marked)
				{
					if (item.HasTarget)
					{
                        if (item.IsProcessSection)
                        {
                            // Only process-section items with a target are changed, and the offset
                            // getter converts the boxes to SI on each call.
                            item.SetOffsetFromStickOut(this.OffsetStickOut);
                        }
					}
				}
			}
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_OffsetStickOut = new ABB.Robotics.RobotStudio.Stations.Forms.NumericTextBoxArray();
            this.SuspendLayout();
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(141, 82);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(73, 25);
            this.m_Cancel.TabIndex = 3;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(61, 82);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(73, 25);
            this.m_OK.TabIndex = 2;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_OffsetStickOut
            // 
            this.m_OffsetStickOut.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.m_OffsetStickOut.ErrorProviderControl = null;
            this.m_OffsetStickOut.ExpressionErrorString = "Bad Expression";
            this.m_OffsetStickOut.LabelQuantity = ABB.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.m_OffsetStickOut.LabelText = null;
            this.m_OffsetStickOut.Location = new System.Drawing.Point(4, 4);
            this.m_OffsetStickOut.MaxValueErrorString = "Value exceeds maximum";
            this.m_OffsetStickOut.MinValueErrorString = "Value is below minimum";
            this.m_OffsetStickOut.Name = "m_OffsetStickOut";
            this.m_OffsetStickOut.NumTextBoxes = 2;
            this.m_OffsetStickOut.ReadOnly = false;
            this.m_OffsetStickOut.ShowLabel = true;
            this.m_OffsetStickOut.Size = new System.Drawing.Size(209, 33);
            this.m_OffsetStickOut.TabIndex = 4;
            this.m_OffsetStickOut.Text = "numericTextBoxArray1";
            this.m_OffsetStickOut.VerticalLayout = false;
            // 
            // ucModifyStickOut
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_OffsetStickOut);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.Name = "ucModifyStickOut";
            this.Size = new System.Drawing.Size(217, 110);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// This user control will handle modification of external axes values to a robot target.
    /// It can be accessed by selecting one or several Robot targets/positions and push the Change tool button in toolstrip or
    /// the equivalent context menu
    /// </summary>
    public class ucModifyExtAxes : CommonUCInterface
    {
        /// <summary>
        /// If selection is valid than press OK else return CANCEL
        /// </summary>
        bool _ValidSelection;

        /// <summary>
        /// Holds the active item's external axis values. InitControls resets it, UpdateNumTextBoxes
        /// reads it, and the ExtAxesValues getter overwrites its checked axes.
        /// </summary>
        ExternalAxisValues _ExternalAxesValues;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CheckBox			m_ModRelative;
        private GroupBox m_grExternalAxes;
        private ToolTip m_ToolTip;
        /// <summary>
        /// Reused for each axis and switched between Length and Angle depending on the joint type
        /// stored in a text box's Tag.
        /// </summary>
        private Quantity m_quantity = Quantity.Angle;
        /// <summary>
        /// Constants
        /// </summary>
        private const double  cAXIS_NOT_USED = 9E+09;

        //Use to get info after mechanical joints mapping
        Hashtable m_ExtAxesMechs;
        //Variables for each external axis
        NumericTextBox[] m_ExtAxesValues = new NumericTextBox[6];
        /// <summary>
        /// Slot i in both arrays belongs to logical axis i + 7, so logical axes 7 to 12 map to
        /// slots 0 to 5.
        /// </summary>
        CheckBox[] m_ExtAxesCb = new CheckBox[6];
        private Button m_Cancel;
        private Button m_OK;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public ucModifyExtAxes()
        {
            UserControlType = eUserControlType.EditTarget;
            UserControlHeader = ResManager.GetString("PathView_Edit") + " " + ResManager.GetString("PathView_Edit_ExternalAxes");
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // BuildControls creates the six axis rows and the mechanism table that ActivateControl
            // needs, so this call must come after InitializeComponent.
            BuildControls();
        }
        
        /// <summary>
        /// Notify User control that it has been selected and that it should 
        /// update its controls for an opperation.
        /// </summary>
        public override void ActivateControl(ItemListView View)
        {
            // Finds which of the six slots match a movable joint of an active unit in the item's
            // task, fills those rows and hides the rest.
            base.ActivateControl(View);
            // We do not want any event triggering while we update.
            _blockEventFlag = true;
            //
            // Initiate variables
            //
            InitControls();
            //
            // Masks control
            // 
            bool[] AxesValid = new bool[6];

            // Selected pathItem item
            PathItem CurrentPathItem = View.ActivePathItem;
            // Targets read external axes from their RobTarget; joint targets use the separate
            // branch below with the same mapping logic.
            if (CurrentPathItem.ItemType == (int)PathItem.eType.Target)
            {
                _ExternalAxesValues = CurrentPathItem.LgTarget.Target.RobTarget.GetExternalAxes(true);

                RsTask pTask = LgTask.GetRsTask(CurrentPathItem.PathProcedure);
                RsMechanicalUnit[] pMechanicalUnits = RsIrc5Controller.FindMechanicalUnitsByTask(pTask);
                foreach(RsMechanicalUnit pMechanicalUnit in pMechanicalUnits)
                { //Find external axes
                    // Only active units of type Mechanical or Robot are considered; all other
                    // units are skipped.
                    if ((pMechanicalUnit.MechanicalUnitType == MechanicalUnitType.Mechanical ||
                        pMechanicalUnit.MechanicalUnitType == MechanicalUnitType.Robot) &&
                        pMechanicalUnit.ActivationMode == MechanicalUnitActivationMode.Active)
                    {
                        // The key joins the mechanism name and the unit name, so each unit is
                        // mapped at most once per activation; InitControls clears the table
                        // beforehand.
                        string sMechUnitIdentifier = pMechanicalUnit.Mechanism.Name + "_" + pMechanicalUnit.Name;
                        if (!m_ExtAxesMechs.Contains(sMechUnitIdentifier))
                        {// Mech not present, add it
                            m_ExtAxesMechs.Add(sMechUnitIdentifier, pMechanicalUnit.Mechanism);
                        
                            _ExternalAxesValues.GetAxisValues();
                            double[] highLimits, lowLimits;
                            pMechanicalUnit.Mechanism.GetJointLimits(out lowLimits, out highLimits);
                            if (lowLimits == highLimits)
                                MainClass.OutputLog("edit ext axes", "(staticMin == staticMax)");
                            // The joint index, logical axis and joint type arrays are read in
                            // parallel by j, so they must be at least as long as pMechJointIndex.
                            int[] pMechJointIndex = pMechanicalUnit.GetMechanismJointIndex();
                            int[] pLogicalAxis = pMechanicalUnit.GetLogicalAxis();
                            JointType[] pJointType = pMechanicalUnit.Mechanism.GetJointTypes();
                            string kinematicModelFile = string.Empty;

                            // The kinematic model name is looked up only for robot mechanisms; for
                            // any other mechanism it stays empty.
                            if (pMechanicalUnit.Mechanism.MechanismType == MechanismType.Robot)
                            {
                                LgController lgController = new LgController((RsIrc5Controller)pTask.Parent);
                                if (lgController != null)
                                    kinematicModelFile = lgController.GetRobotTypeName(pMechanicalUnit.Name);
                            }

                            //Joints data
							for(int j=0; j< pMechJointIndex.Length; ++j)
							{
							    int DrivenJointIndex = pMechJointIndex[j];
							    int LogicalAxis = pLogicalAxis[j];
							    JointType joinType = pJointType[j];
								
							    ExtAxesMapping TagTemp = new ExtAxesMapping(pMechanicalUnit.Name, sMechUnitIdentifier, DrivenJointIndex, LogicalAxis, joinType, kinematicModelFile);
								
							    // Joints that AxesCanBeMoved rejects get no slot and are only
							    // logged.
							    if (TagTemp.AxesCanBeMoved(ref lowLimits, ref highLimits))
							    {
							        // Logical axis 7 goes to slot 0 and 12 to slot 5; a value
							        // outside 7 to 12 would fall outside the six-element arrays.
							        int Index = TagTemp.LogicalAxis - 7;
							        AxesValid[Index] = true;
							        // The mapping stored in Tag is later used to choose Length or
							        // Angle units when values are shown or read back.
							        m_ExtAxesValues[Index].Tag = TagTemp;
							        m_ToolTip.SetToolTip(m_ExtAxesCb[Index], TagTemp.InfoString);
							        // The check box label is the mechanism name followed by " J"
							        // and the joint index, and the tooltip carries the mapping's
							        // info string.
							        m_ExtAxesCb[Index].Text = TagTemp.MechanismName + " J" + TagTemp.JointIndex.ToString();

								}
								else
								{
                                    MainClass.OutputLog("EditAxesValues", "Not moving" + j.ToString() +
								     " jointIndex: " + DrivenJointIndex.ToString() + " logicalAxis: " + LogicalAxis.ToString());
								}
							}
						}
					}
				}
			}
			else if (CurrentPathItem.ItemType == (int)PathItem.eType.JointTarget)
			{
				// Same mapping procedure as the target branch, but the starting values come from
				// the joint target.
				_ExternalAxesValues = CurrentPathItem.JointTarget.GetExternalAxes(true);

                RsTask pTask = LgTask.GetRsTask(CurrentPathItem.PathProcedure);
				RsMechanicalUnit[] pMechanicalUnits = RsIrc5Controller.FindMechanicalUnitsByTask(pTask);
				foreach(RsMechanicalUnit pMechanicalUnit in pMechanicalUnits)
				{ // Find external axes
					if ((pMechanicalUnit.MechanicalUnitType == MechanicalUnitType.Mechanical ||
						pMechanicalUnit.MechanicalUnitType == MechanicalUnitType.Robot) &&
						pMechanicalUnit.ActivationMode == MechanicalUnitActivationMode.Active)
                    {
                        string sMechUnitIdentifier = pMechanicalUnit.Mechanism.Name + "_" + pMechanicalUnit.Name;
						if (!m_ExtAxesMechs.Contains(sMechUnitIdentifier))
						{// Mech not present, add it
							m_ExtAxesMechs.Add(sMechUnitIdentifier, pMechanicalUnit.Mechanism);
						
							_ExternalAxesValues.GetAxisValues();

							double[] highLimits, lowLimits;
							pMechanicalUnit.Mechanism.GetJointLimits(out lowLimits, out highLimits);
							int[] pMechJointIndex = pMechanicalUnit.GetMechanismJointIndex();
							int[] pLogicalAxis = pMechanicalUnit.GetLogicalAxis();
							JointType[] pJointType = pMechanicalUnit.Mechanism.GetJointTypes();
                            string kinematicModelFile = string.Empty;

                            if (pMechanicalUnit.Mechanism.MechanismType == MechanismType.Robot)
                            {
                                LgController lgController = new LgController((RsIrc5Controller)pTask.Parent);
                                if (lgController != null)
                                    kinematicModelFile = lgController.GetRobotTypeName(pMechanicalUnit.Name);
                            }

							//Joints data
							for(int j=0; j< pMechJointIndex.Length; ++j)
							{
							    int DrivenJointIndex = pMechJointIndex[j];
							    int LogicalAxis = pLogicalAxis[j];
							    JointType joinType = pJointType[j];
								
							    ExtAxesMapping TagTemp = new ExtAxesMapping(pMechanicalUnit.Name, sMechUnitIdentifier, DrivenJointIndex, LogicalAxis, joinType, kinematicModelFile);
								
							    if (TagTemp.AxesCanBeMoved(ref lowLimits, ref highLimits))
							    {
							        // Same slot rule as above: the logical axis minus 7 picks one
							        // of the six rows.
							        int Index = TagTemp.LogicalAxis - 7;
							        m_ExtAxesValues[Index].Tag = TagTemp;
							        AxesValid[Index] = true;
							        m_ToolTip.SetToolTip(m_ExtAxesCb[Index], TagTemp.InfoString);
							        m_ExtAxesCb[Index].Text = TagTemp.MechanismName + " J" + TagTemp.JointIndex.ToString();

								}
								else
								{
                                    MainClass.OutputLog("EditAxesValues", "Not moving" + j.ToString() +
								     " jointIndex: " + DrivenJointIndex.ToString() + " logicalAxis: " + LogicalAxis.ToString());
								}
							}
						}
					}
				}
			}
			//
			// Initiate
			//
            _ValidSelection = false;
            // A slot is checked and visible only if a joint was mapped to it, so hidden slots
            // never appear in ExtAxMask.
            for (int i = 0; i < AxesValid.Length; ++i)
			{
				m_ExtAxesCb[i].Checked = AxesValid[i];
				m_ExtAxesCb[i].Visible = AxesValid[i];
				m_ExtAxesValues[i].Visible = AxesValid[i];
				if (AxesValid[i])
					_ValidSelection = true;
			}
			UpdateNumTextBoxes();
			// OK is enabled only when at least one axis slot was mapped.
			m_OK.Enabled = this.ValidSelection;
			_blockEventFlag = false;
		}
		
		/// <summary>
		/// Resets state from the previous activation; clearing the Tags makes UpdateNumTextBoxes
		/// skip slots that have no mapping now.
		/// </summary>
		private void InitControls()
		{
			_ExternalAxesValues = new ExternalAxisValues();
			m_ToolTip.RemoveAll();
			m_ExtAxesMechs.Clear();
			for (int i = 0; i < m_ExtAxesValues.Length; ++i)
			{
				m_ExtAxesValues[i].Tag = null;
			}
		}

		/// <summary>
		/// Get value of parameter
		/// </summary>
		public bool ValidSelection
		{
			get{return _ValidSelection;}
		}

		/// <summary>
		/// Get value of parameter
		/// </summary>

		public bool ModifyRelative
		{
			get{if(m_ModRelative.Checked)return true; return false;}
		}

		/// <summary>
		/// Get value of parameter
		/// </summary>
		public bool[] ExtAxMask
		{
			// Gives one flag per slot in slot order; OnFinished passes it along so that only
			// checked axes are modified.
			get{ return new bool[] {m_ExtAxesCb[0].Checked,
									m_ExtAxesCb[1].Checked,
									m_ExtAxesCb[2].Checked,
									m_ExtAxesCb[3].Checked,
									m_ExtAxesCb[4].Checked,
									m_ExtAxesCb[5].Checked};}
		}

		/// <summary>
		/// Get value of parameter
		/// </summary>
		public ExternalAxisValues ExtAxesValues
		{
			// Writes converted values only for checked slots, so unchecked axes keep what was read
			// at activation. It returns the same shared instance each time.
			get
			{
				if(m_ExtAxesCb[0].Checked)
					_ExternalAxesValues.Eax_a = ConvertedExtAxesSliderValue(0);
				if(m_ExtAxesCb[1].Checked)
					_ExternalAxesValues.Eax_b = ConvertedExtAxesSliderValue(1);
				if(m_ExtAxesCb[2].Checked)
					_ExternalAxesValues.Eax_c = ConvertedExtAxesSliderValue(2);
				if(m_ExtAxesCb[3].Checked)
					_ExternalAxesValues.Eax_d = ConvertedExtAxesSliderValue(3);
				if(m_ExtAxesCb[4].Checked)
					_ExternalAxesValues.Eax_e = ConvertedExtAxesSliderValue(4);
				if(m_ExtAxesCb[5].Checked)
					_ExternalAxesValues.Eax_f = ConvertedExtAxesSliderValue(5);
				return _ExternalAxesValues;
			}
		}

        
		/// <summary>
		///	convert to SI-value from current values used by user
		/// </summary>
		private double ConvertedExtAxesSliderValue(int Index)
		{
            // Relies on the Tag that ActivateControl sets for each slot it checks. Linear joints
            // convert as lengths, all others as angles; for example, 500 with millimetres active
            // gives 0.5.
            if (((ExtAxesMapping)m_ExtAxesValues[Index].Tag).JointType == JointType.Linear)
                this.m_quantity = Quantity.Length;
            else
                this.m_quantity = Quantity.Angle;

            return m_quantity.ActiveMeasuringUnit.ConvertToSI(m_ExtAxesValues[Index].Value);

		}

		#region GUI
		/// <summary>
		/// The user control is opend and controls must be placed to be well 
		/// displayed to the user
		/// </summary>
		private void BuildControls()
		{
			_blockEventFlag = true;
			int NowX = 0;
			int NowY = 0;
			m_grExternalAxes.Text = ResManager.GetString("Label_ExternalAxes");

			m_ModRelative.Text = ResManager.GetString("Label_Relative");
			m_ModRelative.Location = new Point(NowX, NowY);

			// The group box starts 4 px below the Relative check box.
			NowY = m_ModRelative.Top + m_ModRelative.Height + 4;
			m_grExternalAxes.Location = new Point(NowX, NowY);

			//Create controls for info on ext axes
            NowX = 4;
			// Rows start 30 px down inside the group box, leaving room for its caption.
			NowY = 30;

			int ExtAxesHeight = 0;
			for (int i = 0; i < 6; i++)
			{
				m_ExtAxesCb[i] = new CheckBox();
				// Check box Tags hold the slot number, while text box Tags hold the
				// ExtAxesMapping.
				m_ExtAxesCb[i].Tag = i;
				m_ExtAxesCb[i].TextAlign = ContentAlignment.MiddleLeft;
				m_ExtAxesCb[i].Name = "m_ExtAxesCb_" + i.ToString();
				m_ExtAxesCb[i].Height = 40;
				m_grExternalAxes.Controls.Add(m_ExtAxesCb[i]);
				m_ExtAxesCb[i].Anchor = AnchorStyles.Top | AnchorStyles.Left;

				m_ExtAxesValues[i] = new NumericTextBox();
				m_ExtAxesValues[i].Name = "m_ExtAxesValues_" + i.ToString();
				m_ExtAxesValues[i].Width = m_grExternalAxes.Width - m_ExtAxesValues[i].Left - 4;
				m_ExtAxesValues[i].ShowLabel = false;
				m_ExtAxesValues[i].Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_grExternalAxes.Controls.Add(m_ExtAxesValues[i]);
			
				// Centres the 40 px check box on its text box: with a 20 px box, the check box
				// starts 10 px above the row.
				m_ExtAxesCb[i].Location = new Point(NowX, NowY + (m_ExtAxesValues[i].Height - m_ExtAxesCb[i].Height)/2);
				m_ExtAxesValues[i].Location = new Point(m_ExtAxesCb[i].Right + 2, NowY);
		
				// Each row is as tall as the taller of its two controls, and that height is added
				// to the total used to size the group.
				int Height = Math.Max(m_ExtAxesCb[i].Height, m_ExtAxesValues[i].Height);

				NowY += Height;
				ExtAxesHeight += Height;
			}

			// Adds 30 px to the summed row heights, matching the top offset where the first row
			// starts.
			m_grExternalAxes.Height = ExtAxesHeight + 30;
            AdjustControlsWidth();
		
			NowY = m_grExternalAxes.Bottom;
			m_Cancel.Location = new Point(this.ClientSize.Width - m_Cancel.Width - 12, NowY + 4);
			m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);
			this.ClientSize = new Size(ClientSize.Width, m_Cancel.Bottom + InterfaceHelper.BottomBorder);
            InterfaceHelper.DefineButton(this, m_Cancel, 4, -1);
            InterfaceHelper.DefineButton(this, m_OK, 256, -1);
			
			// Created here rather than in ActivateControl, because InitControls clears it on every
			// activation.
			m_ExtAxesMechs = new Hashtable();
            // Recomputes the row widths whenever the group box lays out, so the rows follow the
            // group when the control is resized.
            m_grExternalAxes.Layout += new LayoutEventHandler(m_grExternalAxes_Layout);
		}

        void m_grExternalAxes_Layout(object sender, LayoutEventArgs e)
        {
            AdjustControlsWidth();
        }

        private void AdjustControlsWidth()
        {
            // Splits the inner width into thirds: the check box gets two thirds and the text box
            // one third. With a width of 255 and a left margin of 4, (255-8)/3 = 82, giving 164
            // and 82.
            int width = (m_grExternalAxes.Width - 2 * m_ExtAxesCb[0].Left)/3;
            for (int i = 0; i < 6; ++i)
            {
                m_ExtAxesCb[i].Width = 2 * width;
                m_ExtAxesValues[i].Width = width;
                m_ExtAxesValues[i].Left = m_ExtAxesCb[i].Right;
            }
        }

		void UpdateNumTextBoxes()
		{
			// In relative mode every box shows 0, so whatever is typed is treated as an offset
			// rather than an absolute value.
			if (m_ModRelative.Checked)
			{
				for (int i = 0; i < m_ExtAxesValues.Length; ++i)
				{
					 m_ExtAxesValues[i].Value = 0;
				}
			}
			else
			{
				for (int i = 0; i < m_ExtAxesValues.Length; ++i)
				{
                    ExtAxesMapping item = (ExtAxesMapping)m_ExtAxesValues[i].Tag;
					if(item != null)
                    {
						// The slot comes from the mapping, which equals i because ActivateControl
						// stored each mapping at its LogicalAxis - 7 slot.
						int Index = item.LogicalAxis - 7;
						int pLogAxInd = Index;
						// Stored values are SI and are converted to the active unit, as a length
						// for linear joints and as an angle otherwise.
						double[] AxisValues = _ExternalAxesValues.GetAxisValues();
                        if (item.JointType == JointType.Linear)
                            m_quantity = Quantity.Length;
                        else
                            m_quantity = Quantity.Angle;

						m_ExtAxesValues[Index].Value =
                                    m_quantity.ActiveMeasuringUnit.ConvertFromSI(AxisValues[pLogAxInd]);
					}
				}
			}
		}
		#endregion GUI

		/// <summary>
		/// Select value of parameter
		/// </summary>
		private void m_ModRelative_CheckedChanged(object sender, System.EventArgs e)
		{
			// Toggling Relative rewrites every box, either to zero or to the current values, so
			// any values typed before the toggle are lost.
			if (_blockEventFlag)return;
			UpdateNumTextBoxes();
		}

		/// <summary>
		/// Notify parent after user finish his/her selection
		/// Called by parent view
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();
            // The values and the mask are computed once and applied to every item in the loop.
            ExternalAxisValues axesValues = this.ExtAxesValues;
            bool [] axesMask = this.ExtAxMask;

            for(int i = _itemLists.ActiveView.SelectedIndexMin; i <= _itemLists.ActiveView.SelectedIndexMax; ++i)
            {
                //
                // Use bool array to determine which ext axes that shall be modifed.
                // Bool is transfered from User Control to Modify method.
                //
                PathItem item = (PathItem)_itemLists.ActiveView.pnItemList.Controls[i];
                if (item.Selected || item.Marked)
                {//Modify all selected and marked items
                    if (item.HasTarget)
                    {
                        // Approach and depart instructions are skipped. After another target is
                        // modified, its approach or depart point is updated to follow it.
                        if (item.InstructionType != (int)LgTarget.e_InstructionType.Approach &&
                            item.InstructionType != (int)LgTarget.e_InstructionType.Depart)
                        {
                            item.LgTarget.ModifyExternalAxes(axesValues, true, axesMask, this.ModifyRelative);
                            _itemLists.ActiveView.UpdateApproachOrDepartPoint(item.Index);
                        }
                        
                    }
                    else if (item.HasJointTarget)
                    {
                        // Joint targets are changed through the LgPpJointTarget wrapper with the
                        // same values, mask and relative flag.
                        LgPpJointTarget ljointTarget = new LgPpJointTarget(item.JointTarget);
                        ljointTarget.ModifyExternalAxes(axesValues, axesMask, this.ModifyRelative);
                    }

                    // For a synchronized item, the matching item in each other list view that has
                    // open nodes is found, and its target configuration is set to automatic.
                    if (item.SyncMoveData.SyncIdentName != string.Empty)
                    {
                         //If the new configuration will need to be changed. Set config to auto.
                        for (int j = 0; j < _itemLists.List.Count; j++)
                        {
                            ItemListView listView = _itemLists.List[j];
                            if (listView.HasOpenNodes && listView.PathViewListIndex != _itemLists.ActiveView.PathViewListIndex)
                            {
                                PathItem pathItem = listView.GetPathItemBySyncIdentAndIdentNo(0, item.SyncMoveData);
                                if (pathItem != null && (pathItem.HasTarget))
                                {
                                    pathItem.LgTarget.SetConfiguration(ConfigurationStatus.ConfigurationStatus_Auto);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_ModRelative = new System.Windows.Forms.CheckBox();
            this.m_grExternalAxes = new System.Windows.Forms.GroupBox();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_ModRelative
            // 
            this.m_ModRelative.AutoSize = true;
            this.m_ModRelative.Location = new System.Drawing.Point(0, 0);
            this.m_ModRelative.Name = "m_ModRelative";
            this.m_ModRelative.Size = new System.Drawing.Size(65, 17);
            this.m_ModRelative.TabIndex = 0;
            this.m_ModRelative.Text = "Relative";
            this.m_ModRelative.UseVisualStyleBackColor = true;
            this.m_ModRelative.CheckedChanged += new System.EventHandler(this.m_ModRelative_CheckedChanged);
            // 
            // m_grExternalAxes
            // 
            this.m_grExternalAxes.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.m_grExternalAxes.Location = new System.Drawing.Point(3, 23);
            this.m_grExternalAxes.Name = "m_grExternalAxes";
            this.m_grExternalAxes.Size = new System.Drawing.Size(255, 129);
            this.m_grExternalAxes.TabIndex = 1;
            this.m_grExternalAxes.TabStop = false;
            this.m_grExternalAxes.Text = "External axes";
            // 
            // m_Cancel
            // 
            this.m_Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_Cancel.Location = new System.Drawing.Point(199, 165);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(59, 25);
            this.m_Cancel.TabIndex = 3;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_OK
            // 
            this.m_OK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_OK.Location = new System.Drawing.Point(137, 165);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(59, 25);
            this.m_OK.TabIndex = 2;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // ucModifyExtAxes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_grExternalAxes);
            this.Controls.Add(this.m_ModRelative);
            this.Name = "ucModifyExtAxes";
            this.Size = new System.Drawing.Size(261, 193);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
