/*
 * Lets the user choose a robot's arm, wrist and tool configuration for the motion instruction
 * selected in a path view. ActivateControl reads the active item and the motion item before it. It
 * shows the target's desired setting as framed pictures and the reached setting as white picture
 * backgrounds, and it may jump the robot to the target. In search mode, picture clicks and combo
 * choices go through SelectNewSolution and MoveMechanism, which move the robot to a
 * SelectConfiguration solution; otherwise clicks only record the desired setting for Apply.
 * OnFinished writes the result back, and _blockEventFlag stops programmatic combo changes from
 * re-entering the handlers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.Math;

namespace ProcessPac.RobotConfigurationTools
{
	/// <summary>
	/// User control to select the robot configuration of a target in the path view.
	/// </summary>
	public class ucSetRobotConfig : ProcessPac.PathViews.CommonUCInterface
	{
		#region Designer Variables
		private System.Windows.Forms.GroupBox	grArmConfig;
		private System.Windows.Forms.GroupBox	grWristConfig;
		private System.Windows.Forms.GroupBox	grToolConfig;
		private System.Windows.Forms.PictureBox pbArm1;
		private System.Windows.Forms.PictureBox pbArm2;
		private System.Windows.Forms.PictureBox pbArm3;
		private System.Windows.Forms.PictureBox pbArm4;
		private System.Windows.Forms.PictureBox pbArm3B;
		private System.Windows.Forms.PictureBox pbArm2B;
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pbWrist1;
		private System.Windows.Forms.PictureBox pbWrist2;
		private System.Windows.Forms.PictureBox pbTool1;
		private System.Windows.Forms.PictureBox pbTool2;
		private System.Windows.Forms.PictureBox pbTool3;
		/// <summary>
		/// Desired configuration, using the same numbers as the picture tags set in BuildControls
		/// (arm 1, -1, 2, -2; wrist 1, -1; tool 1, 0, -1); ConfigSetting builds a
		/// RobotConfiguration from these three fields.
		/// </summary>
		private int		_ArmConfig;
		private int		_WristConfig;
		private int		_ToolConfig;
		private System.Windows.Forms.Button m_Cancel;
		private System.Windows.Forms.Button m_Apply;
		/// <summary>
		/// Layout gaps in pixels used by AdjustObjectSizes; the code uses both of them for
		/// horizontal and for vertical spacing.
		/// </summary>
		private const int	XSpace = 8;
		private const int	YSpace = 4;
		private int			_ControllerIndex;
		private int			_TaskIndex;
		private System.Windows.Forms.ComboBox m_Solutions;
		/// <summary>
		/// True when the caller asked for a solution search: clicks then move the robot and
		/// OnFinished writes the chosen solution to the active item, instead of only storing the
		/// desired setting on the selected targets.
		/// </summary>
		private bool		_SearchSolutions;
		private System.Windows.Forms.ToolTip m_ToolTip;
		/// <summary>
		/// Holds the solutions for the active target; it is created by FillSolutionList and set to
		/// null by DeactivateControl, so ConfigStatus, ConfigData and the handlers need a fill to
		/// have happened first.
		/// </summary>
		private SelectConfiguration		_SelectConfig;
		private string		_TaskName;
		private System.Windows.Forms.Label m_PreviousConfig;
		private System.Windows.Forms.Label m_lbPreviousConfig;
		private System.Windows.Forms.Label m_lbCurrentConfig;
		private System.Windows.Forms.Label m_lbChangeFromPrevious;
		private System.Windows.Forms.Label m_ChangeFromPrevious;
		/// <summary>
		/// When true, SetArmConfigVisibility shows the alternative B arm pictures, and
		/// ValidatePpConfigsetting maps arm settings 2 and -1 to 1.
		/// </summary>
		private bool				_MechHasParallelArm;
		private ppUserControls.PathItem	_ActivePathItem;
		/// <summary>
		/// Back colour of the pictures as built; a picture shows the reached configuration by
		/// turning white and returns to this colour otherwise.
		/// </summary>
		Color	_DefaultBackColor;
		/// <summary>
		/// Joint values of the previous motion item, kept only when it has exactly six of them;
		/// CalcChangeFromPrevious subtracts them from the current joints.
		/// </summary>
		double[]	_JointValuesLastMotionItem		= new double[0];
		bool		_HasJointValuesLastMotionItem	= false;
		/// <summary>
		/// Configuration of the previous motion instruction; FillSolutionList passes it to each
		/// PpConfigurationData it builds before the list is sorted.
		/// </summary>
		ConfigurationData	_ConfDataLastMotionInst;
		#endregion
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public ucSetRobotConfig(string Header)
		{
			// Kept true until ActivateControl finishes, so combo events raised while the control
			// is being built do nothing.
			_blockEventFlag	    = true;
			UserControlHeader   = Header;
			UserControlType = PathViews.eUserControlType.EditTarget;
			InitializeComponent();
			BuildControls();
		}
		#endregion
		#region Destructors
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Public Members
		/// <summary>
		/// Call this method on every Activate event of every ViewList.
		/// </summary>
		public override void ActivateControl( ppUserControls.ItemListView View )
		{
			// This overload only turns the control off, with a log message, for range selections,
			// invalid items and the task end; for any other item it does nothing after the base
			// call.
			base.ActivateControl( View );
			ppUserControls.PathItem	PathItem = View.ActivePathItem;
			if( View.RangeSelected || PathItem == null || PathItem.IsValid == false || PathItem.ItemType == (int)Common.eItemType.TaskEnd )
			{
				DeactivateControl();
				MainClass.OutputLog( LogMessageSeverity.Information, ResManager.GetString("TOPMENU_ARCWELD_APPNAME")+":", ResManager.GetString("PathView_Edit_Config_Set") + " is not allowed for multiple targets / instructions");
				return;
			}
		}
		/// <summary>
		/// Call this method on every Activate event of every ViewList.
		/// </summary>
		public void ActivateControl( PathViews.PathItemLists ItemLists, bool SearchSolutions)
		{
			// Blocks the combo handlers while the list and images are rebuilt below; each path out
			// of this method sets the flag back to false.
			_blockEventFlag = true;
			bool	JumpTo = false;

			// Every input starts disabled and the list starts empty, and only the branches below
			// that succeed turn them back on.
			_SearchSolutions = SearchSolutions;
			m_Solutions.Items.Clear();
			m_Apply.Enabled		  = false;
			m_Solutions.Enabled   = false;
			grArmConfig.Enabled   = false;
			grWristConfig.Enabled = false;
			grToolConfig.Enabled  = false;


			ppUserControls.ItemListView View = ItemLists.ActiveView;
			_TaskName = View.TaskName;
			_ActivePathItem = View.ActivePathItem;
			if( _ActivePathItem == null || _ActivePathItem.IsValid == false || _ActivePathItem.ItemType == (int)Common.eItemType.TaskEnd )
			{
				DeactivateControl();
				_blockEventFlag = false;
				return;
			}
			_ControllerIndex	= View.ControllerIndex;
			_TaskIndex			= View.TaskIndex;
			// The task is looked up by the view's controller and task indexes in the active
			// station, so those indexes must match the station's controller and task lists.
			RsTask	RsTask		= ((Station)Project.ActiveProject).Irc5Controllers[_ControllerIndex].Tasks[_TaskIndex];

			// Only motion instructions on a robot mechanism are handled; anything else falls to
			// DeactivateControl at the end.
			if( _ActivePathItem.IsMotionInst && RsTask.Mechanism.MechanismType == MechanismType.Robot)
			{
				PpConfigurationData	OldConfigData	= null;
				_JointValuesLastMotionItem		 = new double[0];
				_HasJointValuesLastMotionItem	= false;

				Mechanism		Mechanism			= RsTask.Mechanism;
				ObjectLogic.LgMech		LgMech		= new ObjectLogic.LgMech( Mechanism );
				_MechHasParallelArm					= LgMech.HasParallelArm;
				// The argument is true when the robot has no parallel arm, so a parallel-arm robot
				// shows the B arm pictures.
				SetArmConfigVisibility((_MechHasParallelArm == false));
				// The previous motion item supplies the reference for the Change row and for
				// sorting solutions. Its configuration comes from its target, else from its six
				// joint values, else from the current mechanism pose; with no previous item the
				// default ConfigurationData is used.
				ppUserControls.PathItem				PrevPathItem	 = View.GetPriorMotionPathItemByIndex( _ActivePathItem.Index, false, false, true );
				_ConfDataLastMotionInst = new ConfigurationData();
				if( PrevPathItem != null )
				{
					if( PrevPathItem.JointValues.Length == 6)
					{
						_JointValuesLastMotionItem		= PrevPathItem.JointValues;
						_HasJointValuesLastMotionItem	= true;
					}
					if( PrevPathItem.HasTarget )
						_ConfDataLastMotionInst = PrevPathItem.LgTarget.Target.RobTarget.ConfigurationData;
					else if( _HasJointValuesLastMotionItem )
						_ConfDataLastMotionInst	= LgMech.Mechanism.GetConfiguration( _JointValuesLastMotionItem);
					else
						_ConfDataLastMotionInst	= LgMech.Mechanism.GetConfiguration();
				}

				RobotConfiguration	ConfigSetting = new RobotConfiguration();

				// Only items with a target get a desired setting and clickable groups;
				// joint-target items show no desired frame.
				if( _ActivePathItem.HasTarget )
				{
					grArmConfig.Enabled   = true;
					grWristConfig.Enabled = true;
					grToolConfig.Enabled  = true;
					ConfigSetting = _ActivePathItem.LgTarget.ConfigSetting;
					ObjectLogic.LgTarget	LgTarget	= _ActivePathItem.LgTarget;
					ConfigurationStatus	Status			= LgTarget.Target.RobTarget.ConfigurationStatus;
					// For Ok or Near status, the target's stored configuration becomes the Current
					// text, falling back to the item's joint values when the configuration carries
					// none.
					if( Status == ConfigurationStatus.Ok || Status == ConfigurationStatus.Near)
					{
						OldConfigData = new PpConfigurationData( LgTarget.Target.RobTarget.ConfigurationData );
						if( OldConfigData.jointValues.Length == 0 )
							OldConfigData.jointValues = _ActivePathItem.JointValues;
					}
					else
					{
						// A target with an unusable configuration and no stored setting gets one
						// derived here. It comes from the target's own six joint values if
						// present, otherwise from the pose reached by jumping the item there, and
						// the whole step is wrapped in one undo block.
						if( LgTarget.HasConfigSetting == false )
						{
							UndoEventData = new PathViews.PathViewEventData( 0, _TaskName + " JumpTo: " + _ActivePathItem.ItemNameWithID);
							SendUndoHandler();
							ppUserControls.PathItem	PathItem = _ActivePathItem;
							// Presumably inverts the target into a reference matrix when the
							// item's reference frame is zero, before the configuration is set.
							if( LgTarget.ReferenceFrameIsZerro )
								LgTarget.SetRefMatrixInvertOfTarget();
							LgTarget.SetConfiguration( ConfigurationStatus.Ok );
							if( LgTarget.Target.RobTarget.ConfigurationData.GetJointValues().Length == 6)
							{
								SelectConfiguration	SelectConfig = new SelectConfiguration( PathItem, LgTarget.Target.RobTarget.ConfigurationData, true );
								LgTarget.SetConfiguration( ConfigurationStatus.Ok );
								ConfigSetting = LgTarget.ConfigSetting;
							}
							else if( PathItem.JumpTo(false) )
							{
								ConfigurationData	ConfigData = Mechanism.GetConfiguration();
								SelectConfiguration	SelectConfig = new SelectConfiguration( PathItem, ConfigData, true );
								LgTarget.SetConfiguration( ConfigurationStatus.Ok );
								ConfigSetting = LgTarget.ConfigSetting;
							}
							UndoEventData.Action = (int)PathViews.PathViewEventData.eAction.End;
							SendUndoHandler();
						}
						// Targets that were not Ok or Near get a full solution search, but only
						// when search mode is on.
						JumpTo = _SearchSolutions;
					}
					SetDesiredConfigImage( ConfigSetting );
				}
				else
				{
					ResetDesiredConfigImage();
				}

				if( OldConfigData != null )
				{
					m_PreviousConfig.Text = OldConfigData.ToString();
				}
				else
				{
					m_PreviousConfig.Text = String.Empty;
				}

				// Range selection or manual mode: only the desired frames are shown, and clicks
				// just enable Apply. The header shows the selected index range.
				if( View.RangeSelected || _SearchSolutions == false )
				{
					this.Text = UserControlHeader + " " + View.SelectedIndexMin.ToString() + " - " + View.SelectedIndexMax.ToString();
					m_PreviousConfig.Text = String.Empty;
					m_ChangeFromPrevious.Text = String.Empty;
					ResetActiveConfigImage();
					EnableClickControls();
				}
				else if( JumpTo )
				{
					this.Text = UserControlHeader + ": " + _ActivePathItem.ItemNameWithID;
					if( GetAllSolutionsForActivePathItem( ItemLists ) )
						EnableClickControls();
					else
					{
						m_Solutions.BackColor = Color.Red;
						m_ChangeFromPrevious.Text = String.Empty;
					}
				}
				else if( _ActivePathItem.HasTarget)
				{
					this.Text = UserControlHeader + ": " + _ActivePathItem.ItemNameWithID;
					UndoEventData = new PathViews.PathViewEventData( 0, _TaskName + " JumpTo: " + _ActivePathItem.ItemNameWithID);
					SendUndoHandler();
					
					Operations.JumpTo	MoveToTarget = new ProcessPac.Operations.JumpTo( ItemLists );
					if( MoveToTarget.PerformOperation( 2, false ) == 0 )
					{
						ConfigurationData	NewConfigData = Mechanism.GetConfiguration();
						RobotConfiguration	NewConfigSetting = LgMech.GetConfigSetting( NewConfigData );
						SetActiveConfigImage( NewConfigSetting );
						if( OldConfigData.jointValues.Length == 0 )
							OldConfigData.jointValues = _ActivePathItem.JointValues;
						m_ChangeFromPrevious.Text = CalcChangeFromPrevious( OldConfigData.jointValues );
						m_PreviousConfig.Text = OldConfigData.ToString();
						EnableClickControls();
					}
					else
					{
						ResetActiveConfigImage();
						m_Solutions.BackColor = Color.Red;
						m_ChangeFromPrevious.Text = String.Empty;
						// On failure the user is told which item the jump stopped at, using the
						// operation's item index and error message.
						new OtherForms.UserMessage( ItemLists.ActiveView, MoveToTarget.ItemIndex, OtherForms.UserMessage.eType.JumpToFailed, MoveToTarget.ErrorMessage );
					}
					UndoEventData.Action = (int)PathViews.PathViewEventData.eAction.End;
					SendUndoHandler();
				}
				else if( _ActivePathItem.HasJointTarget)
				{
					this.Text = UserControlHeader + ": " + _ActivePathItem.ItemNameWithID;
					UndoEventData = new PathViews.PathViewEventData( 0, _TaskName + " JumpTo: " + _ActivePathItem.ItemNameWithID);
					SendUndoHandler();
					if( _ActivePathItem.JumpTo(false) )
					{
						ConfigurationData	NewConfigData = Mechanism.GetConfiguration();
						RobotConfiguration	NewConfigSetting = LgMech.GetConfigSetting( NewConfigData );
						SetActiveConfigImage( NewConfigSetting );
						OldConfigData = new PpConfigurationData( Mechanism.GetConfiguration() );
						if( OldConfigData.jointValues.Length == 0 )
							OldConfigData.jointValues = _ActivePathItem.JointValues;
						m_ChangeFromPrevious.Text = CalcChangeFromPrevious( OldConfigData.jointValues );
						m_PreviousConfig.Text = OldConfigData.ToString();
					}
					else
					{
						ResetActiveConfigImage();
						m_PreviousConfig.Text = String.Empty;
					}
					m_Solutions.BackColor = Color.White;
					UndoEventData.Action = (int)PathViews.PathViewEventData.eAction.End;
					SendUndoHandler();
				}
				else
				{
					this.Text = UserControlHeader;
					ResetActiveConfigImage();
					m_Solutions.BackColor = Color.White;
					m_PreviousConfig.Text = String.Empty;
					m_ChangeFromPrevious.Text = String.Empty;
				}
			}
			else
				DeactivateControl();
			_blockEventFlag = false;
		}

		/// <summary>
		/// Re-enables the picture groups and clears a red error colour; the solution list is
		/// enabled only in search mode.
		/// </summary>
		void	EnableClickControls()
		{
			m_Solutions.BackColor = Color.White;
			grArmConfig.Enabled	  = true;
			grWristConfig.Enabled = true;
			grToolConfig.Enabled  = true;
			if( _SearchSolutions )
				m_Solutions.Enabled	  = true;
		}
		/// <summary>
		/// Get the configuration status of the selected solution.
		/// </summary>
		public ConfigurationStatus	ConfigStatus
		{
			get
			{
				// Ok only when the last fill found at least one solution; with no solutions the
				// status is Unknown.
				if( _SelectConfig.SolutionCount > 0 )
					return ConfigurationStatus.Ok;
				else
					return ConfigurationStatus.Unknown;
			}
		}
		/// <summary>
		/// Get the desired configuration setting.
		/// </summary>
		public RobotConfiguration	ConfigSetting
		{
			get
			{
				return new RobotConfiguration( _ArmConfig, _WristConfig, _ToolConfig );
			}
		}
		/// <summary>
		/// Get the configuration data of the selected solution.
		/// </summary>
		public ConfigurationData	ConfigData
		{
			get
			{
				// Returns the solution currently chosen in _SelectConfig, or a default
				// ConfigurationData when there are none.
				if( _SelectConfig.SolutionCount > 0 )
					return _SelectConfig.ConfigData;
				else
					return new ConfigurationData();
			}
		}
		/// <summary>
		/// Get whether a configuration solution is to be set.
		/// </summary>
		public bool	SetConfig
		{
			get
			{
				return _SearchSolutions;
			}
		}
		/// <summary>
		/// Deactivate control - Clears prior info
		/// </summary>
		public override void DeactivateControl()
		{
			// Returns every picture, label, list and input to its empty, disabled state and drops
			// the active item and solution set.
			this.Text = UserControlHeader;
			ResetActiveConfigImage();
			ResetDesiredConfigImage();
			_SelectConfig		= null;
			_ActivePathItem		= null;
			m_Solutions.Items.Clear();
			m_Solutions.BackColor = Color.White;
			m_Solutions.Enabled	  = false;
			m_Apply.Enabled		  = false;
			m_PreviousConfig.Text = String.Empty;
			m_ChangeFromPrevious.Text = String.Empty;
			grArmConfig.Enabled	  = false;
			grWristConfig.Enabled = false;
			grToolConfig.Enabled  = false;
		}
		public override void	OnFinished()
		{
			base.OnFinished();
			// In search mode the selected solution, the desired setting and the status go to the
			// active item, and on success the program pointer moves to it. Otherwise the desired
			// setting is stored on every target in the selected index range; items without a
			// target are skipped.
			if( SetConfig )
			{
				_itemLists.ActiveView.ActivePathItem.SetConfiguration( ConfigData, ConfigSetting, ConfigStatus );
				if( ConfigStatus == ConfigurationStatus.Ok )
				{
					_itemLists.ActiveView.SetProgPointer( _itemLists.ActiveView.ActiveIndex );
				}
			}
			else
			{
				for( int Index = _itemLists.ActiveView.SelectedIndexMin; Index <= _itemLists.ActiveView.SelectedIndexMax; Index++ )
				{
					// Assumes the list panel's child controls are PathItems ordered by item index.
					ppUserControls.PathItem PathItem = (ppUserControls.PathItem)_itemLists.ActiveView.pnItemList.Controls[Index];
					if( PathItem.HasTarget )
					{
						PathItem.LgTarget.SetConfigSetting( ConfigSetting );
					}
				}
			}
		}
		#endregion
		#region Designer Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucSetRobotConfig));
			this.grArmConfig = new System.Windows.Forms.GroupBox();
			this.pbArm4 = new System.Windows.Forms.PictureBox();
			this.pbArm3 = new System.Windows.Forms.PictureBox();
			this.pbArm2 = new System.Windows.Forms.PictureBox();
			this.pbArm1 = new System.Windows.Forms.PictureBox();
			this.pbArm2B = new System.Windows.Forms.PictureBox();
			this.pbArm3B = new System.Windows.Forms.PictureBox();
			this.grWristConfig = new System.Windows.Forms.GroupBox();
			this.pbWrist2 = new System.Windows.Forms.PictureBox();
			this.pbWrist1 = new System.Windows.Forms.PictureBox();
			this.grToolConfig = new System.Windows.Forms.GroupBox();
			this.pbTool3 = new System.Windows.Forms.PictureBox();
			this.pbTool2 = new System.Windows.Forms.PictureBox();
			this.pbTool1 = new System.Windows.Forms.PictureBox();
			this.m_Apply = new System.Windows.Forms.Button();
			this.m_Cancel = new System.Windows.Forms.Button();
			this.m_Solutions = new System.Windows.Forms.ComboBox();
			this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_PreviousConfig = new System.Windows.Forms.Label();
			this.m_lbPreviousConfig = new System.Windows.Forms.Label();
			this.m_lbCurrentConfig = new System.Windows.Forms.Label();
			this.m_lbChangeFromPrevious = new System.Windows.Forms.Label();
			this.m_ChangeFromPrevious = new System.Windows.Forms.Label();
			this.grArmConfig.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbArm4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbArm3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbArm2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbArm1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbArm2B)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbArm3B)).BeginInit();
			this.grWristConfig.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbWrist2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbWrist1)).BeginInit();
			this.grToolConfig.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbTool3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbTool2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbTool1)).BeginInit();
			this.SuspendLayout();
			// 
			// grArmConfig
			// 
			this.grArmConfig.Controls.Add(this.pbArm4);
			this.grArmConfig.Controls.Add(this.pbArm3);
			this.grArmConfig.Controls.Add(this.pbArm2);
			this.grArmConfig.Controls.Add(this.pbArm1);
			this.grArmConfig.Controls.Add(this.pbArm2B);
			this.grArmConfig.Controls.Add(this.pbArm3B);
			this.grArmConfig.Location = new System.Drawing.Point(1, 0);
			this.grArmConfig.Name = "grArmConfig";
			this.grArmConfig.Size = new System.Drawing.Size(190, 134);
			this.grArmConfig.TabIndex = 0;
			this.grArmConfig.TabStop = false;
			this.grArmConfig.Text = "Arm";
			// 
			// pbArm4
			// 
			this.pbArm4.Image = ((System.Drawing.Image)(resources.GetObject("pbArm4.Image")));
			this.pbArm4.Location = new System.Drawing.Point(111, 76);
			this.pbArm4.Name = "pbArm4";
			this.pbArm4.Size = new System.Drawing.Size(69, 54);
			this.pbArm4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbArm4.TabIndex = 3;
			this.pbArm4.TabStop = false;
			// 
			// pbArm3
			// 
			this.pbArm3.Image = ((System.Drawing.Image)(resources.GetObject("pbArm3.Image")));
			this.pbArm3.Location = new System.Drawing.Point(17, 76);
			this.pbArm3.Name = "pbArm3";
			this.pbArm3.Size = new System.Drawing.Size(68, 54);
			this.pbArm3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbArm3.TabIndex = 2;
			this.pbArm3.TabStop = false;
			// 
			// pbArm2
			// 
			this.pbArm2.BackColor = System.Drawing.SystemColors.Control;
			this.pbArm2.Image = ((System.Drawing.Image)(resources.GetObject("pbArm2.Image")));
			this.pbArm2.Location = new System.Drawing.Point(111, 19);
			this.pbArm2.Name = "pbArm2";
			this.pbArm2.Size = new System.Drawing.Size(69, 51);
			this.pbArm2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbArm2.TabIndex = 1;
			this.pbArm2.TabStop = false;
			// 
			// pbArm1
			// 
			this.pbArm1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbArm1.Image = ((System.Drawing.Image)(resources.GetObject("pbArm1.Image")));
			this.pbArm1.Location = new System.Drawing.Point(17, 19);
			this.pbArm1.Name = "pbArm1";
			this.pbArm1.Size = new System.Drawing.Size(68, 51);
			this.pbArm1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbArm1.TabIndex = 0;
			this.pbArm1.TabStop = false;
			// 
			// pbArm2B
			// 
			this.pbArm2B.Image = ((System.Drawing.Image)(resources.GetObject("pbArm2B.Image")));
			this.pbArm2B.Location = new System.Drawing.Point(111, 19);
			this.pbArm2B.Name = "pbArm2B";
			this.pbArm2B.Size = new System.Drawing.Size(69, 51);
			this.pbArm2B.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbArm2B.TabIndex = 5;
			this.pbArm2B.TabStop = false;
			// 
			// pbArm3B
			// 
			this.pbArm3B.Image = ((System.Drawing.Image)(resources.GetObject("pbArm3B.Image")));
			this.pbArm3B.Location = new System.Drawing.Point(16, 76);
			this.pbArm3B.Name = "pbArm3B";
			this.pbArm3B.Size = new System.Drawing.Size(69, 54);
			this.pbArm3B.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbArm3B.TabIndex = 4;
			this.pbArm3B.TabStop = false;
			// 
			// grWristConfig
			// 
			this.grWristConfig.Controls.Add(this.pbWrist2);
			this.grWristConfig.Controls.Add(this.pbWrist1);
			this.grWristConfig.Location = new System.Drawing.Point(2, 136);
			this.grWristConfig.Name = "grWristConfig";
			this.grWristConfig.Size = new System.Drawing.Size(98, 142);
			this.grWristConfig.TabIndex = 1;
			this.grWristConfig.TabStop = false;
			this.grWristConfig.Text = "Wrist";
			// 
			// pbWrist2
			// 
			this.pbWrist2.Image = ((System.Drawing.Image)(resources.GetObject("pbWrist2.Image")));
			this.pbWrist2.Location = new System.Drawing.Point(16, 73);
			this.pbWrist2.Name = "pbWrist2";
			this.pbWrist2.Size = new System.Drawing.Size(68, 58);
			this.pbWrist2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbWrist2.TabIndex = 1;
			this.pbWrist2.TabStop = false;
			// 
			// pbWrist1
			// 
			this.pbWrist1.Image = ((System.Drawing.Image)(resources.GetObject("pbWrist1.Image")));
			this.pbWrist1.Location = new System.Drawing.Point(16, 15);
			this.pbWrist1.Name = "pbWrist1";
			this.pbWrist1.Size = new System.Drawing.Size(68, 53);
			this.pbWrist1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbWrist1.TabIndex = 0;
			this.pbWrist1.TabStop = false;
			// 
			// grToolConfig
			// 
			this.grToolConfig.Controls.Add(this.pbTool3);
			this.grToolConfig.Controls.Add(this.pbTool2);
			this.grToolConfig.Controls.Add(this.pbTool1);
			this.grToolConfig.Location = new System.Drawing.Point(106, 136);
			this.grToolConfig.Name = "grToolConfig";
			this.grToolConfig.Size = new System.Drawing.Size(85, 142);
			this.grToolConfig.TabIndex = 2;
			this.grToolConfig.TabStop = false;
			this.grToolConfig.Text = "Tool";
			// 
			// pbTool3
			// 
			this.pbTool3.Image = ((System.Drawing.Image)(resources.GetObject("pbTool3.Image")));
			this.pbTool3.Location = new System.Drawing.Point(16, 97);
			this.pbTool3.Name = "pbTool3";
			this.pbTool3.Size = new System.Drawing.Size(53, 34);
			this.pbTool3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbTool3.TabIndex = 2;
			this.pbTool3.TabStop = false;
			// 
			// pbTool2
			// 
			this.pbTool2.Image = ((System.Drawing.Image)(resources.GetObject("pbTool2.Image")));
			this.pbTool2.Location = new System.Drawing.Point(16, 57);
			this.pbTool2.Name = "pbTool2";
			this.pbTool2.Size = new System.Drawing.Size(53, 36);
			this.pbTool2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbTool2.TabIndex = 1;
			this.pbTool2.TabStop = false;
			// 
			// pbTool1
			// 
			this.pbTool1.Image = ((System.Drawing.Image)(resources.GetObject("pbTool1.Image")));
			this.pbTool1.Location = new System.Drawing.Point(16, 15);
			this.pbTool1.Name = "pbTool1";
			this.pbTool1.Size = new System.Drawing.Size(53, 37);
			this.pbTool1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbTool1.TabIndex = 0;
			this.pbTool1.TabStop = false;
			// 
			// m_Apply
			// 
			this.m_Apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_Apply.Location = new System.Drawing.Point(12, 427);
			this.m_Apply.Name = "m_Apply";
			this.m_Apply.Size = new System.Drawing.Size(80, 24);
			this.m_Apply.TabIndex = 3;
			this.m_Apply.Text = "Apply";
			// 
			// m_Cancel
			// 
			this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_Cancel.Location = new System.Drawing.Point(111, 427);
			this.m_Cancel.Name = "m_Cancel";
			this.m_Cancel.Size = new System.Drawing.Size(80, 24);
			this.m_Cancel.TabIndex = 4;
			this.m_Cancel.Text = "Cancel";
			// 
			// m_Solutions
			// 
			this.m_Solutions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_Solutions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_Solutions.Location = new System.Drawing.Point(8, 393);
			this.m_Solutions.Name = "m_Solutions";
			this.m_Solutions.Size = new System.Drawing.Size(183, 21);
			this.m_Solutions.TabIndex = 5;
			// 
			// m_PreviousConfig
			// 
			this.m_PreviousConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_PreviousConfig.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_PreviousConfig.Location = new System.Drawing.Point(7, 299);
			this.m_PreviousConfig.Name = "m_PreviousConfig";
			this.m_PreviousConfig.Size = new System.Drawing.Size(184, 34);
			this.m_PreviousConfig.TabIndex = 6;
			this.m_PreviousConfig.Text = "[0,0,0,0]";
			// 
			// m_lbPreviousConfig
			// 
			this.m_lbPreviousConfig.Location = new System.Drawing.Point(5, 369);
			this.m_lbPreviousConfig.Name = "m_lbPreviousConfig";
			this.m_lbPreviousConfig.Size = new System.Drawing.Size(50, 21);
			this.m_lbPreviousConfig.TabIndex = 7;
			this.m_lbPreviousConfig.Text = "New";
			this.m_lbPreviousConfig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_lbCurrentConfig
			// 
			this.m_lbCurrentConfig.Location = new System.Drawing.Point(5, 281);
			this.m_lbCurrentConfig.Name = "m_lbCurrentConfig";
			this.m_lbCurrentConfig.Size = new System.Drawing.Size(50, 18);
			this.m_lbCurrentConfig.TabIndex = 8;
			this.m_lbCurrentConfig.Text = "Current";
			this.m_lbCurrentConfig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_lbChangeFromPrevious
			// 
			this.m_lbChangeFromPrevious.Location = new System.Drawing.Point(5, 333);
			this.m_lbChangeFromPrevious.Name = "m_lbChangeFromPrevious";
			this.m_lbChangeFromPrevious.Size = new System.Drawing.Size(50, 18);
			this.m_lbChangeFromPrevious.TabIndex = 9;
			this.m_lbChangeFromPrevious.Text = "Change";
			this.m_lbChangeFromPrevious.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_ChangeFromPrevious
			// 
			this.m_ChangeFromPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ChangeFromPrevious.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_ChangeFromPrevious.Location = new System.Drawing.Point(8, 351);
			this.m_ChangeFromPrevious.Name = "m_ChangeFromPrevious";
			this.m_ChangeFromPrevious.Size = new System.Drawing.Size(183, 18);
			this.m_ChangeFromPrevious.TabIndex = 10;
			this.m_ChangeFromPrevious.Text = "{0,0,0,0}";
			this.m_ChangeFromPrevious.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSetRobotConfig
			// 
			this.AutoScroll = true;
			this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.Controls.Add(this.m_ChangeFromPrevious);
			this.Controls.Add(this.m_lbChangeFromPrevious);
			this.Controls.Add(this.m_lbCurrentConfig);
			this.Controls.Add(this.m_lbPreviousConfig);
			this.Controls.Add(this.m_PreviousConfig);
			this.Controls.Add(this.m_Solutions);
			this.Controls.Add(this.m_Cancel);
			this.Controls.Add(this.m_Apply);
			this.Controls.Add(this.grToolConfig);
			this.Controls.Add(this.grArmConfig);
			this.Controls.Add(this.grWristConfig);
			this.Name = "SetRobotConfig";
			this.Size = new System.Drawing.Size(201, 465);
			this.grArmConfig.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbArm4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbArm3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbArm2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbArm1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbArm2B)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbArm3B)).EndInit();
			this.grWristConfig.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbWrist2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbWrist1)).EndInit();
			this.grToolConfig.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbTool3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbTool2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbTool1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Private Functions
		/// <summary>
		/// Localises labels and tooltips, wires the buttons and click handlers, and lays out the
		/// pictures; it runs once after InitializeComponent.
		/// </summary>
		void	BuildControls()
		{
			this.SuspendLayout();
			m_lbPreviousConfig.Text			= ResManager.GetString("Label_RobotConfig_New");
			m_lbCurrentConfig.Text			= ResManager.GetString("Label_RobotConfig_Current");
			m_lbChangeFromPrevious.Text		= ResManager.GetString("Label_RobotConfig_Change");

			InterfaceHelper.DefineButton( this, m_Cancel, (int)eInterfaceButtonType.Cancel, -1 );
			InterfaceHelper.DefineButton( this, m_Apply,  (int)eInterfaceButtonType.Apply, -1 );
			_DefaultBackColor	= pbArm1.BackColor;
			// Tags carry each picture's configuration value; the click handlers,
			// SetActiveConfigImage and the Set*Config methods all compare against them, so
			// changing a tag changes what that picture selects and highlights.
			pbArm1.Tag			= 1;
			pbArm2.Tag			= -1;
			pbArm3.Tag			= 2;
			pbArm4.Tag			= -2;
			pbWrist1.Tag		= 1;
			pbWrist2.Tag		= -1;
			pbTool1.Tag			= 1;
			pbTool2.Tag			= 0;
			pbTool3.Tag			= -1;

			// The B arm pictures have no tag and no click handler and stay disabled, so they can
			// only be displayed.
			pbArm2B.Enabled     = false;
			pbArm3B.Enabled     = false;

			pbArm1.Click		+= new System.EventHandler(this.pbArm_Click);
			pbArm2.Click		+= new System.EventHandler(this.pbArm_Click);
			pbArm3.Click		+= new System.EventHandler(this.pbArm_Click);
			pbArm4.Click		+= new System.EventHandler(this.pbArm_Click);
			pbWrist1.Click		+= new System.EventHandler(this.pbWrist_Click);
			pbWrist2.Click		+= new System.EventHandler(this.pbWrist_Click);
			pbTool1.Click		+= new System.EventHandler(this.pbTool_Click);
			pbTool2.Click		+= new System.EventHandler(this.pbTool_Click);
			pbTool3.Click		+= new System.EventHandler(this.pbTool_Click);

			m_ToolTip.SetToolTip( pbArm1,   ResManager.GetString("Tooltip_Arm1"));
			m_ToolTip.SetToolTip( pbArm2,   ResManager.GetString("Tooltip_Arm2"));
			m_ToolTip.SetToolTip( pbArm3,   ResManager.GetString("Tooltip_Arm3"));
			m_ToolTip.SetToolTip( pbArm4,   ResManager.GetString("Tooltip_Arm4"));
			m_ToolTip.SetToolTip( pbWrist1, ResManager.GetString("Tooltip_Wrist1"));
			m_ToolTip.SetToolTip( pbWrist2, ResManager.GetString("Tooltip_Wrist2"));
			m_ToolTip.SetToolTip( pbTool1,  ResManager.GetString("Tooltip_Tool1"));
			m_ToolTip.SetToolTip( pbTool2,  ResManager.GetString("Tooltip_Tool2"));
			m_ToolTip.SetToolTip( pbTool3,  ResManager.GetString("Tooltip_Tool3"));
			m_ToolTip.SetToolTip( m_PreviousConfig, ResManager.GetString("Tooltip_PreviousConfig"));
			m_ToolTip.SetToolTip( m_Solutions, ResManager.GetString("Tooltip_Solutions"));
			m_ToolTip.SetToolTip( m_ChangeFromPrevious, ResManager.GetString("Tooltip_ChangedFromPrevious"));

			// Sizes depend on the control's current Width and Height, so this must run after
			// InitializeComponent has set them.
			AdjustObjectSizes();
			m_Solutions.SelectedIndexChanged	+= new EventHandler(m_Solutions_SelectedIndexChanged);
			m_Solutions.MouseEnter				+= new EventHandler(m_Solutions_MouseEnter);
			this.Location = new Point(0, 0);

			this.ResumeLayout( true );
		}
		/// <summary>
		/// Swaps arm pictures 2 and 3 for their B versions when UsesCfx is false, which leaves only
		/// arm choices 1 and -2 clickable.
		/// </summary>
		void	SetArmConfigVisibility(bool UsesCfx)
		{
			if( UsesCfx )
			{
				pbArm2.Visible	= true;
				pbArm3.Visible	= true;
				pbArm2B.Visible	= false;
				pbArm3B.Visible	= false;
			}
			else
			{
				pbArm2B.Visible	= true;
				pbArm3B.Visible	= true;
				pbArm2.Visible	= false;
				pbArm3.Visible	= false;
			}
		}
		/// <summary>
		/// Maps a stored setting onto the values the pictures can show. Without Cfx, arm 2 or -1
		/// becomes 1; unknown arm or wrist values become 1 and an unknown tool value becomes 0. For
		/// example, arm 2, wrist 5, tool 3 with Cfx becomes 2, 1, 0.
		/// </summary>
		void ValidatePpConfigsetting( RobotConfiguration Setting, bool UsesCfx)
		{
			switch( Setting.ArmConfig )
			{
				case 1 :
					_ArmConfig = 1;
					break;
				case 2 :
					if( UsesCfx)
						_ArmConfig = 2;
					else
						_ArmConfig = 1;
					break;
				case -1 :
					if( UsesCfx)
						_ArmConfig = -1;
					else
						_ArmConfig = 1;
					break;
				case -2 :
					_ArmConfig = -2;
					break;
				default :
					_ArmConfig = 1;
					break;
			}
			switch( Setting.WristConfig )
			{
				case -1 :
					_WristConfig = -1;
					break;
				case 1 :
					_WristConfig = 1;
					break;
				default :
					_WristConfig = 1;
					break;
			}
			switch( Setting.ToolConfig )
			{
				case 1 :
					_ToolConfig = 1;
					break;
				case 0 :
					_ToolConfig = 0;
					break;
				case -1 :
					_ToolConfig = -1;
					break;
				default :
					_ToolConfig = 0;
					break;
			}
		}
		/// <summary>
		/// Builds the per-joint change from the previous motion item, converted from SI units to
		/// the active angle unit and rounded to whole numbers. For example, joints 0.5 and 0.1 rad
		/// against 0.4 and 0.2 rad in degrees give "(  6, -6 )". The result is empty when the
		/// previous item had no six joint values or the input is empty.
		/// </summary>
		string	CalcChangeFromPrevious( double[] JointValues )
		{
			string		Text = String.Empty;
			if( _HasJointValuesLastMotionItem && JointValues.Length > 0)
			{
				Text = Text + "( ";
				for( int Index = 0; Index < JointValues.Length; Index++ )
				{
					double	Angle = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI( JointValues[Index] - _JointValuesLastMotionItem[Index] );
					if( Index == 0 )
						Text = Text + " " + Angle.ToString("0");
					else
						Text = Text + ", " + Angle.ToString("0");
				}
				Text = Text + " )";
			}
			return Text;
		}
		private void pbArm_Click(object sender, System.EventArgs e)
		{
			PictureBox PB = (PictureBox)sender;
			// The clicked picture's tag becomes the desired arm value; in search mode the robot
			// then moves to a matching solution.
			_ArmConfig = (int)PB.Tag;
			SetArmConfig( _ArmConfig );
			if( _SearchSolutions )
			{
				SelectNewSolution();
			}
			else
				m_Apply.Enabled = true;
		}
		private void pbWrist_Click(object sender, System.EventArgs e)
		{
			PictureBox PB = (PictureBox)sender;
			_WristConfig = (int)PB.Tag;
			SetWristConfig( _WristConfig );
			if( _SearchSolutions )
			{
				SelectNewSolution();
			}
			else
				m_Apply.Enabled = true;
		}
		private void pbTool_Click(object sender, System.EventArgs e)
		{
			PictureBox PB = (PictureBox)sender;
			_ToolConfig = (int)PB.Tag;
			SetToolConfig( _ToolConfig );
			if( _SearchSolutions )
			{
				SelectNewSolution();
			}
			else
				m_Apply.Enabled = true;
		}

		private void SetRobotConfig_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
		}
		/// <summary>
		/// Fills the solution list for the active target inside one undo block. If the item has no
		/// joint values yet, it takes them from the selected solution, and a red combo marks that
		/// no solutions were found.
		/// </summary>
		void	GetAllSolutions( bool SearchBestSolution )
		{
			UndoEventData = new PathViews.PathViewEventData( 0, _TaskName + " Test Configuration: " + _ActivePathItem.ItemNameWithID);
			SendUndoHandler();
			if( FillSolutionList( _ActivePathItem.LgTarget.Target, _ControllerIndex, _TaskIndex, SearchBestSolution ) )
			{
				if( _ActivePathItem.JointValues.Length == 0 )
					_ActivePathItem.JointValues = _SelectConfig.ConfigData.GetJointValues();
				_ActivePathItem.ShowProgPointer = true;
				m_ChangeFromPrevious.Text = CalcChangeFromPrevious(_SelectConfig.ConfigData.GetJointValues());
				m_Solutions.BackColor		= Color.White;
				m_Solutions.Enabled			= true;
			}
			else
			{
				m_Solutions.BackColor = Color.Red;
				m_ChangeFromPrevious.Text = String.Empty;
			}
			UndoEventData.Action = (int)PathViews.PathViewEventData.eAction.End;
			SendUndoHandler();
		}
		/// <summary>
		/// Jumps the active item first, then fills the list with the best solution and stores that
		/// solution on the item as Ok. It returns false if either step fails, and both steps share
		/// one undo block.
		/// </summary>
		bool	GetAllSolutionsForActivePathItem( PathViews.PathItemLists ItemLists)
		{
			bool			Result = true;
			ppUserControls.ItemListView	View = ItemLists.ActiveView;

			UndoEventData = new PathViews.PathViewEventData( 0, _TaskName + " " + this.Text);
			SendUndoHandler();
			if( MoveObject( ItemLists )  )
			{
				if( FillSolutionList( View.ActivePathItem.LgTarget.Target, _ControllerIndex, _TaskIndex, true ) )
				{
					View.ActivePathItem.SetConfiguration( _SelectConfig.ConfigData, _SelectConfig.ConfigSetting, ConfigurationStatus.Ok);
					PpConfigurationData	ConfigData = new PpConfigurationData( _SelectConfig.ConfigData );
					m_PreviousConfig.Text	= ConfigData.ToString();
					View.ActivePathItem.ShowProgPointer = true;
					m_ChangeFromPrevious.Text = CalcChangeFromPrevious(_SelectConfig.ConfigData.GetJointValues());
				}
				else
				{
					Result = false;
				}
			}
			else
			{
				Result = false;
			}
			UndoEventData.Action = (int)PathViews.PathViewEventData.eAction.End;
			SendUndoHandler();
			return Result;
		}
		bool	MoveObject( PathViews.PathItemLists ItemLists )
		{
			bool	Result = true;
			// After a successful jump, a target whose sync data names a user-frame mechanical unit
			// also has that object moved; a failed move shows a message and returns false.
			if( ItemLists.ActiveView.ActivePathItem.JumpTo(true) )
			{
				if( ItemLists.ActiveView.ActivePathItem.HasTarget )
				{
					if( ItemLists.ActiveView.ActivePathItem.SyncMoveData.UfMechUnitName != String.Empty )
					{
						Operations.JumpTo	MoveToTarget = new ProcessPac.Operations.JumpTo( ItemLists );
						if( MoveToTarget.MoveObject( ItemLists.ActiveView.ActivePathItem.Index ) == false )
						{
							Result = false;
							new OtherForms.UserMessage( ItemLists.ActiveView, MoveToTarget.ItemIndex, OtherForms.UserMessage.eType.JumpToFailed, MoveToTarget.ErrorMessage );
						}
					}
				}
			}
			else
			{
				Result = false;
			}
			return Result;
		}
		bool	FillSolutionList( RsTarget Target, int ControllerIndex, int TaskIndex, bool SearchBestSolutions)
		{
			// The solutions are wrapped with their original index and sorted, so a combo position
			// no longer equals a solution index, and SolutionListSelectIndex maps between the two.
			// Returns false when the target has no solutions.
			m_Solutions.Items.Clear();
			ObjectLogic.LgTarget	LgTarget=	new ObjectLogic.LgTarget( Target );
			m_Solutions.Text				=	LgTarget.ConfigurationAsText;
			_SelectConfig			        =	new SelectConfiguration( Target, ControllerIndex, TaskIndex );
			if( _SelectConfig.SolutionCount > 0 )
			{
				ArrayList	SortedList = new ArrayList();
				for( int Index=0; Index < _SelectConfig.SolutionCount; Index++ )
				{
					PpConfigurationData	ConfigData = new PpConfigurationData( _SelectConfig.GetRobotConfiguration( Index ), Index, _ConfDataLastMotionInst );
					SortedList.Add( ConfigData );
				}
				SortedList.Sort();
				for( int Index=0; Index < SortedList.Count; Index++ )
				{
					m_Solutions.Items.Add(SortedList[Index]);
				}
				if( SearchBestSolutions )
				{
					// Selecting the best entry here raises SelectedIndexChanged, so callers keep
					// _blockEventFlag set to stop it from moving the robot a second time.
					SolutionListSelectIndex( _SelectConfig.IndexBestSolution);
					RobotConfiguration	TestConfig = _SelectConfig.MoveMechToIndex( _SelectConfig.IndexBestSolution );
					SetActiveConfigImage( TestConfig );
				}
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Finds the combo entry whose SolutionIndex matches; if none matches, the selection is
		/// left unchanged.
		/// </summary>
		void	SolutionListSelectIndex( int SolutionIndex)
		{
			for( int Index = 0; Index < m_Solutions.Items.Count; Index++ )
			{
				if(( (PpConfigurationData)m_Solutions.Items[Index]).SolutionIndex == SolutionIndex )
				{
					m_Solutions.SelectedIndex = Index;
					return;
				}
			}
		}
		private void m_Solutions_MouseEnter(object sender, System.EventArgs e)
		{
			// Loads solutions lazily the first time the pointer enters an empty list in search
			// mode; the flag guards the selection made during the fill.
			if( _SearchSolutions && _blockEventFlag == false )
			{
				if( m_Solutions.Items.Count == 0 )
				{
					_blockEventFlag = true;
					GetAllSolutions( true );
					_blockEventFlag = false;
				}
			}
		}
		private void m_Solutions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A user choice in the list becomes the chosen solution, moves the robot there and
			// copies that solution's setting into the desired frames.
			if( _blockEventFlag == false )
			{
				if( m_Solutions.Items.Count > 0 )
				{
					PpConfigurationData	ConfigData = (PpConfigurationData)m_Solutions.SelectedItem;
					_SelectConfig.IndexBestSolution = ConfigData.SolutionIndex;
					MoveMechanism( true );
					m_Apply.Enabled = true;
				}
			}
		}
		/// <summary>
		/// Handles a picture click in search mode. It loads solutions if needed, hands the clicked
		/// setting to _SelectConfig, selects the entry at IndexBestSolution and moves the robot
		/// there. The flag stops the selection from re-entering SelectedIndexChanged, and
		/// MoveMechanism(false) keeps the user's clicked frames.
		/// </summary>
		void	SelectNewSolution()
		{
			if( _blockEventFlag == false )
			{
				_blockEventFlag = true;
				if( m_Solutions.Items.Count == 0 )
				{
					GetAllSolutions( false );
				}
				if( _SelectConfig.SolutionCount > 0 )
				{
					_SelectConfig.ConfigSetting = ConfigSetting;
					SolutionListSelectIndex( _SelectConfig.IndexBestSolution);

					MoveMechanism( false );
					m_Apply.Enabled = true;
				}
				_blockEventFlag = false;
			}
		}
		/// <summary>
		/// Moves the robot to the solution selected in the combo, so an item must be selected
		/// first; it then marks the reached setting white and updates the Change row inside one
		/// undo block.
		/// </summary>
		void	MoveMechanism( bool UpdateDesiredConfigImage )
		{
			UndoEventData = new PathViews.PathViewEventData( 0, _TaskName + " Test Configuration: " + _ActivePathItem.ItemNameWithID);
			SendUndoHandler();
			
			PpConfigurationData	ConfigData = (PpConfigurationData)m_Solutions.SelectedItem;
			RobotConfiguration TestConfig = _SelectConfig.MoveMechToIndex( ConfigData.SolutionIndex );
			SetActiveConfigImage( TestConfig );
			if( UpdateDesiredConfigImage)
			{
				RobotConfiguration Config = _SelectConfig.ConfigSetting;
				_ArmConfig = Config.ArmConfig;
				_WristConfig = Config.WristConfig;
				_ToolConfig = Config.ToolConfig;
				SetArmConfig( _ArmConfig );
				SetWristConfig( _WristConfig);
				SetToolConfig( _ToolConfig );
			}
			m_ChangeFromPrevious.Text = CalcChangeFromPrevious(_SelectConfig.ConfigData.GetJointValues());
			UndoEventData.Action = (int)PathViews.PathViewEventData.eAction.End;
			SendUndoHandler();
		}
		/// <summary>
		/// Turns each picture white when its tag equals the matching value of the reached
		/// configuration. The B arm pictures are never highlighted.
		/// </summary>
		void	SetActiveConfigImage( RobotConfiguration ConfigSetting )
		{
			if( ConfigSetting.ArmConfig == (int)pbArm1.Tag )
				pbArm1.BackColor = Color.White;
			else
				pbArm1.BackColor = _DefaultBackColor;
			if( ConfigSetting.ArmConfig == (int)pbArm2.Tag )
				pbArm2.BackColor = Color.White;
			else
				pbArm2.BackColor = _DefaultBackColor;
			if( ConfigSetting.ArmConfig == (int)pbArm3.Tag )
				pbArm3.BackColor = Color.White;
			else
				pbArm3.BackColor = _DefaultBackColor;
			if( ConfigSetting.ArmConfig == (int)pbArm4.Tag )
				pbArm4.BackColor = Color.White;
			else
				pbArm4.BackColor = _DefaultBackColor;
			if( ConfigSetting.WristConfig == (int)pbWrist1.Tag )
				pbWrist1.BackColor = Color.White;
			else
				pbWrist1.BackColor = _DefaultBackColor;
			if( ConfigSetting.WristConfig == (int)pbWrist2.Tag )
				pbWrist2.BackColor = Color.White;
			else
				pbWrist2.BackColor = _DefaultBackColor;
			if( ConfigSetting.ToolConfig == (int)pbTool1.Tag )
				pbTool1.BackColor = Color.White;
			else
				pbTool1.BackColor = _DefaultBackColor;
			if( ConfigSetting.ToolConfig == (int)pbTool2.Tag )
				pbTool2.BackColor = Color.White;
			else
				pbTool2.BackColor = _DefaultBackColor;
			if( ConfigSetting.ToolConfig == (int)pbTool3.Tag )
				pbTool3.BackColor = Color.White;
			else
				pbTool3.BackColor = _DefaultBackColor;
		}
		void	ResetActiveConfigImage()
		{
			pbArm1.BackColor  = _DefaultBackColor;
			pbArm2.BackColor  = _DefaultBackColor;
			pbArm3.BackColor  = _DefaultBackColor;
			pbArm4.BackColor  = _DefaultBackColor;
			pbWrist1.BackColor= _DefaultBackColor;
			pbWrist2.BackColor= _DefaultBackColor;
			pbTool1.BackColor = _DefaultBackColor;
			pbTool2.BackColor = _DefaultBackColor;
			pbTool3.BackColor = _DefaultBackColor;
		}
		/// <summary>
		/// Clamps the setting to what the pictures can show before framing it, and stores the
		/// clamped values as the desired configuration.
		/// </summary>
		void	SetDesiredConfigImage( RobotConfiguration Setting  )
		{
			ValidatePpConfigsetting( Setting, (_MechHasParallelArm == false) );
			SetArmConfig( _ArmConfig );
			SetWristConfig( _WristConfig );
			SetToolConfig( _ToolConfig );
		}
		void	ResetDesiredConfigImage()
		{
			pbArm1.BorderStyle  = BorderStyle.None;
			pbArm2.BorderStyle  = BorderStyle.None;
			pbArm3.BorderStyle  = BorderStyle.None;
			pbArm4.BorderStyle  = BorderStyle.None;
			pbWrist1.BorderStyle= BorderStyle.None;
			pbWrist2.BorderStyle= BorderStyle.None;
			pbTool1.BorderStyle = BorderStyle.None;
			pbTool2.BorderStyle = BorderStyle.None;
			pbTool3.BorderStyle = BorderStyle.None;
		}
		/// <summary>
		/// Frames only the arm picture whose tag matches; a value no tag matches, such as 0, leaves
		/// all four unframed.
		/// </summary>
		void	SetArmConfig( int ArmConfig )
		{
			if( ArmConfig == (int)pbArm1.Tag )
				pbArm1.BorderStyle = BorderStyle.FixedSingle;
			else
				pbArm1.BorderStyle = BorderStyle.None;
			if( ArmConfig == (int)pbArm2.Tag )
				pbArm2.BorderStyle = BorderStyle.FixedSingle;
			else
				pbArm2.BorderStyle = BorderStyle.None;
			if( ArmConfig == (int)pbArm3.Tag )
				pbArm3.BorderStyle = BorderStyle.FixedSingle;
			else
				pbArm3.BorderStyle = BorderStyle.None;
			if( ArmConfig == (int)pbArm4.Tag )
				pbArm4.BorderStyle = BorderStyle.FixedSingle;
			else
				pbArm4.BorderStyle = BorderStyle.None;
		}
		void 	SetWristConfig( int WristConfig )
		{
			if( WristConfig == (int)pbWrist1.Tag )
				pbWrist1.BorderStyle = BorderStyle.FixedSingle;
			else
				pbWrist1.BorderStyle = BorderStyle.None;
			if( WristConfig == (int)pbWrist2.Tag )
				pbWrist2.BorderStyle = BorderStyle.FixedSingle;
			else
				pbWrist2.BorderStyle = BorderStyle.None;
		}
		void	SetToolConfig( int ToolConfig )
		{
			if( ToolConfig == (int)pbTool1.Tag )
				pbTool1.BorderStyle = BorderStyle.FixedSingle;
			else
				pbTool1.BorderStyle = BorderStyle.None;
			if( ToolConfig == (int)pbTool2.Tag )
				pbTool2.BorderStyle = BorderStyle.FixedSingle;
			else
				pbTool2.BorderStyle = BorderStyle.None;
			if( ToolConfig == (int)pbTool3.Tag )
				pbTool3.BorderStyle = BorderStyle.FixedSingle;
			else
				pbTool3.BorderStyle = BorderStyle.None;
		}
		/// <summary>
		/// Sizes the pictures to the smaller of a height-based and a width-based edge. Each uses a
		/// fixed 24 when the space is small, and tool pictures get three quarters of that edge.
		/// With the designer size 201x465 and label heights totalling 130, height gives
		/// (465-138-28)/4 = 74 and width gives (201-32)/2 = 84, so Dim is 74 and Dim2 is 55.
		/// </summary>
		void	AdjustObjectSizes()
		{
			int		Dim;
			int		Dim2;

			int		AreaWristTool	= m_lbChangeFromPrevious.Height + m_ChangeFromPrevious.Height + m_lbCurrentConfig.Height + m_lbPreviousConfig.Height + m_PreviousConfig.Height +  m_Solutions.Height;

			AreaWristTool	= AreaWristTool + XSpace;
			int		DimByHeight	= this.Height - AreaWristTool;
			int		DimByWidth	= 0;
			if( DimByHeight < 124 )
				DimByHeight		= 24;
			else
				DimByHeight		= (DimByHeight-28) / 4;

			if( this.Width < 72 )
				DimByWidth		= 24;
			else
				DimByWidth		= (this.Width - 32)/2;

			Dim = DimByWidth;
			if( DimByWidth > DimByHeight )
				Dim = DimByHeight;
			Dim2 = (int)(Dim * 0.75);

			pbArm1.Size			= new Size( Dim, Dim );
			pbArm2.Size			= new Size( Dim, Dim );
			pbArm3.Size			= new Size( Dim, Dim );
			pbArm4.Size			= new Size( Dim, Dim );
			pbArm2B.Size		= new Size( Dim, Dim );
			pbArm3B.Size		= new Size( Dim, Dim );
			pbWrist1.Size		= new Size( Dim, Dim );
			pbWrist2.Size		= new Size( Dim, Dim );
			pbTool1.Size		= new Size( Dim2, Dim2 );
			pbTool2.Size		= new Size( Dim2, Dim2 );
			pbTool3.Size		= new Size( Dim2, Dim2 );
			
			// All three groups share the tool group's height; with Dim2 55 that is 55*3+40 = 205.
			grToolConfig.Size	= new System.Drawing.Size(pbTool1.Width + 16, pbTool1.Height * 3 + 40);
			grArmConfig.Size	= new System.Drawing.Size(pbArm1.Width * 2 + 24, grToolConfig.Height);
			grWristConfig.Size	= new System.Drawing.Size(pbWrist1.Width + 16, grToolConfig.Height);
			
			grArmConfig.Location	= new Point(XSpace, 0);
			int	YPos				= grArmConfig.Bottom + YSpace;
			grWristConfig.Location	= new System.Drawing.Point(XSpace, YPos);
			grToolConfig.Location	= new System.Drawing.Point(grWristConfig.Right + XSpace, YPos);

			pbTool1.Location	= new Point(XSpace, 16);
			pbTool2.Location	= new Point(XSpace, XSpace + pbTool1.Bottom );
			pbTool3.Location	= new Point(XSpace, XSpace + pbTool2.Bottom );

			// Splits the arm group's spare height into quarters to place the two picture rows.
			// With a height of 205 and Dim 74, YOffset is 14, so the rows start at 28 and 116.
			int	YOffset		= (grArmConfig.Height - pbArm2.Height * 2)/4;
			pbArm1.Location		= new Point(XSpace, YOffset * 2);
			pbArm2.Location		= new Point(XSpace + pbArm1.Right, YOffset * 2 );
			pbArm2B.Location	= pbArm2.Location;
			pbArm3.Location		= new Point(XSpace, YOffset + pbArm1.Bottom);
			pbArm3B.Location	= pbArm3.Location;
			pbArm4.Location		= new Point(XSpace + pbArm3.Right, pbArm3.Top);
			pbWrist1.Location	= new Point(XSpace, YOffset * 2);
			pbWrist2.Location	= new Point(XSpace, YOffset + pbWrist1.Bottom);

			int	XOffset		= XSpace;
			// Stacks the labels, the Change row, the solution list and the buttons under the wrist
			// group, each as wide as the Current box.
			YPos			= grWristConfig.Bottom + YSpace;
			m_lbCurrentConfig.Location		= new Point( XOffset, YPos );
			YPos					    	+= m_lbCurrentConfig.Height;
			m_PreviousConfig.Location		= new Point( m_lbCurrentConfig.Left, YPos );
			m_PreviousConfig.Width			= this.Width - m_PreviousConfig.Left - XOffset;
			YPos								+= m_PreviousConfig.Height + YSpace;;
            
			m_lbChangeFromPrevious.Location	= new Point( XOffset, YPos );
			YPos								+= m_lbChangeFromPrevious.Height;
			m_ChangeFromPrevious.Location	= new Point( m_lbCurrentConfig.Left, YPos );
			m_ChangeFromPrevious.Width		= m_PreviousConfig.Width;
			YPos								+= m_ChangeFromPrevious.Height + YSpace;;

			m_lbPreviousConfig.Location		= new Point( XOffset, YPos );
			YPos					    	+= m_lbPreviousConfig.Height;
			m_Solutions.Location			= new Point( m_lbCurrentConfig.Left, YPos );
			m_Solutions.Width				= m_PreviousConfig.Width;
			YPos						    += m_Solutions.Height + YSpace;

			m_Cancel.Location				= new Point(m_PreviousConfig.Left + m_PreviousConfig.Width - m_Cancel.Width, YPos );
			m_Apply.Location				= new Point(m_Cancel.Left - m_Apply.Width - 8, m_Cancel.Top );
			// Shrinks the client area to fit the right edge of the tool group and the bottom of
			// the buttons.
			this.ClientSize			        = new System.Drawing.Size( grToolConfig.Left + grToolConfig.Width + YSpace, m_Apply.Top + m_Apply.Height + XSpace );
		}
		#endregion
	}
}
