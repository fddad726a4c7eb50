/*
 * Records the motion of one robot task during a simulation and then lets the user browse and
 * replay that recording. StartLog hooks joint-change and collision events and sets up a data
 * recorder text sink with named motion, joint, motor, I/O and external-axis signals. ShowLog stops
 * recording and reads the sink's ItemList in several passes. Those passes mark process sections on
 * the motion items, build the path tuning log for the graph and plot, and fill the tree view with
 * collision, event and motion nodes. Choosing a tree node or graph point, or using the play
 * buttons and timer, moves the station to a recorded time or step. DeactivateControl and the
 * Disposed handler undo the subscriptions and close the graph window.
 */
using ABB.Robotics.Controllers.EventLogDomain;
using ABB.Robotics.Controllers.RapidDomain;
using String = System.String;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using RobotStudio.API.Internal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace ProcessPac.SimulationLog
{
	/// <summary>
	/// Hosted as a common user control. The constructor must run before StartLog, and StartLog must
	/// run before ShowLog, because ShowLog reads the sink that StartLog configures.
	/// </summary>
	public class ucSimulationResult : CommonUCInterface
	{
		#region Data to work with Play

		/// <summary>
		/// States of the replay controls. pvEnablePlayControlEnableMode turns each state into a set
		/// of enabled buttons.
		/// </summary>
		private enum PlayControlState
		{
			PCS_WaitingAtStart,
			PCS_WaitingAtEnd,
			PCS_WaitingInMiddle,
			PCS_PlayingForward,
			PCS_PlayingBackward,
			PCS_NothingToPlay
		}

		#endregion

		#region Data

		/// <summary>
		/// Time origin of the current recording. ActivateEvents resets it to the negative sentinel,
		/// and Mechanism_JointValuesChanged fixes it from a task's start time once two joint
		/// samples arrive close enough together.
		/// </summary>
		private double _SimulationStartTimeStamp = SimulationLogHelper.Negative_Time_Stamp;
		private Guid _SimulationIoGuid = Guid.Empty;
		private SimulationTasks _SimulationTasks = new SimulationTasks();
		private IList<DataRecorderSignal> signals = new List<DataRecorderSignal>();
		private string idTcpSpeed = string.Empty;
		private string idTcpSpeed2 = string.Empty;
		/// <summary>
		/// Mixed list of event log, program position, I/O and process items, read by ShowEvents and
		/// the process-update passes. EventLogMessageWritten appends to it, and it is set to null
		/// on dispose.
		/// </summary>
		private System.Collections.ArrayList SimulationEventLog;
		/// <summary>
		/// SimulationCollisionItem entries added by CollisionDetector_Collision and listed by
		/// ShowCollisions.
		/// </summary>
		private System.Collections.ArrayList CollisionEvents;
		/// <summary>
		/// Guards the collision subscription so that repeated starts do not attach the handler
		/// twice.
		/// </summary>
		private bool _collisionDetectorEventEnabled = false;
		/// <summary>
		/// Last relative time computed for a joint sample, in seconds. Controller event log
		/// messages are stamped with it.
		/// </summary>
		private double _LastSimulationTimeStamp = 0;
		/// <summary>
		/// Tasks whose mechanism JointValuesChanged event is hooked. It stops ActivateEvents from
		/// hooking a task twice and lets DeactivateEvents unhook every one.
		/// </summary>
		private List<RsTask> _taskEventAdded = new List<RsTask>();

		// Below are the data needed for playing the simulation element entries
		private int _PlayIndex;
		/// <summary>
		/// Copied into _PlayIndex whenever forward or backward play starts.
		/// </summary>
		private int _LastMotionItemIndex;
		/// <summary>
		/// Chooses between JumpToPrev and JumpToNext in the timer tick.
		/// </summary>
		private bool _PlayReversed;
		/// <summary>
		/// True while timer replay is running. Joint changes caused by replay are then ignored
		/// rather than recorded, and PlayInterval and the track scroll restart the timer only while
		/// it is set.
		/// </summary>
		private bool _IsPlaying;

		private RsIrc5Controller _Irc5Controller;
		private ABB.Robotics.Controllers.Controller _Controller;
		/// <summary>
		/// Controller I/O signals taken from the subscription XML files and actually added to the
		/// sink.
		/// </summary>
		private SimulationIoSubscribtions _IoSubscribtions;
		/// <summary>
		/// Hidden control whose handle is created in BuildControl. It is used to marshal controller
		/// event log callbacks onto that thread.
		/// </summary>
		private Control invoke;

		/// <summary>
		/// Text sink registered under the name MySinkMotion. Its ItemList of LogDataItem entries is
		/// the source for every ShowLog pass.
		/// </summary>
		private DataRecorderTextSink _SinkMotion;
		/// <summary>
		/// Ids of the signals added to the sink, in the same order as they were added.
		/// </summary>
		private ArrayList _SignalIdList;

		/// <summary>
		/// Docked window created by the first ShowGraph call and removed in DeactivateControl.
		/// </summary>
		private ToolWindow _GraphToolToolWindow = null;
		private ucGraphTool _GraphTool = null;
		/// <summary>
		/// Data points rebuilt by UpdateDataLog. The same instance is passed to the graph tool and
		/// the plot.
		/// </summary>
		private PathTuningLog _PathTuningLog;
		/// <summary>
		/// Set once TargetChanged is hooked, so InitializeRecording does not attach it again.
		/// Cleanup clears it.
		/// </summary>
		private bool _SinkMotion_TargetChangedActive = false;
		/// <summary>
		/// Recreated on every ShowPlot; the previous plot is disposed first.
		/// </summary>
		private PlotTool _PathPlot = null;
		/// <summary>
		/// Path view lists given to StartLog. The sink's TargetChanged handler moves their program
		/// pointer.
		/// </summary>
		private PathItemLists _ItemLists;

		/// <summary>
		/// Name keys of the top-level tree nodes. They are also stored as the parent key in child
		/// node tags.
		/// </summary>
		private static string TreeNodeName_Collision = "SimulationLog_Collisions";
		private static string TreeNodeName_Events = "SimulationLog_Events";
		private static string TreeNodeName_RobotMotion = "SimulationLog_RobotMotion";
		private static string TreeNodeName_ExtAxesMotion = "SimulationLog_ExtAxesMotion";

		#endregion
		#region controls
		/// <summary>
		/// The simulator's data recorder, fetched again in InitializeRecording and Cleanup.
		/// </summary>
		internal DataRecorderBase DataRecorder
		{
			get; private set;
		}
		private Button m_Cancel;
		private TreeView m_EventList;
		private CheckBox m_AutoJumpTo;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer m_PlayTimer;
		private Button m_PlayPause;
		private Button m_PlayForward;
		private Button m_PlayBackward;
		private TrackBar m_PlaySpeedTrack;
		private TrackBar m_PlayProcessTrack;
		private ToolTip m_ToolTip;
		/// <summary>
		/// Only flipped by the start and stop methods for the controller event log.
		/// </summary>
		private bool m_listernToControllerEventEnabled = false;
		private Label m_lbPlaySpeed;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Standard designer disposal of the components container, which owns the play timer
			// and tooltip.
			if (disposing && (components != null))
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucSimulationResult));
			this.m_Cancel = new System.Windows.Forms.Button();
			this.m_EventList = new System.Windows.Forms.TreeView();
			this.m_AutoJumpTo = new System.Windows.Forms.CheckBox();
			this.m_PlayTimer = new System.Windows.Forms.Timer(this.components);
			this.m_PlayPause = new System.Windows.Forms.Button();
			this.m_PlayForward = new System.Windows.Forms.Button();
			this.m_PlayBackward = new System.Windows.Forms.Button();
			this.m_PlaySpeedTrack = new System.Windows.Forms.TrackBar();
			this.m_PlayProcessTrack = new System.Windows.Forms.TrackBar();
			this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_lbPlaySpeed = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_PlaySpeedTrack)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_PlayProcessTrack)).BeginInit();
			this.SuspendLayout();
			// 
			// m_Cancel
			// 
			this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_Cancel.Location = new System.Drawing.Point(172, 484);
			this.m_Cancel.Name = "m_Cancel";
			this.m_Cancel.Size = new System.Drawing.Size(70, 27);
			this.m_Cancel.TabIndex = 0;
			this.m_Cancel.Text = "Cancel";
			this.m_Cancel.UseVisualStyleBackColor = true;
			// 
			// m_EventList
			// 
			this.m_EventList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_EventList.Location = new System.Drawing.Point(2, 2);
			this.m_EventList.Name = "m_EventList";
			this.m_EventList.Size = new System.Drawing.Size(243, 374);
			this.m_EventList.TabIndex = 1;
			// 
			// m_AutoJumpTo
			// 
			this.m_AutoJumpTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_AutoJumpTo.AutoSize = true;
			this.m_AutoJumpTo.Location = new System.Drawing.Point(3, 484);
			this.m_AutoJumpTo.Name = "m_AutoJumpTo";
			this.m_AutoJumpTo.Size = new System.Drawing.Size(89, 17);
			this.m_AutoJumpTo.TabIndex = 3;
			this.m_AutoJumpTo.Text = "Auto JumpTo";
			this.m_AutoJumpTo.UseVisualStyleBackColor = true;
			// 
			// m_PlayTimer
			// 
			this.m_PlayTimer.Interval = 10;
			this.m_PlayTimer.Tick += new System.EventHandler(this.m_PlayTimer_Tick);
			// 
			// m_PlayPause
			// 
			this.m_PlayPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_PlayPause.Image = ((System.Drawing.Image)(resources.GetObject("m_PlayPause.Image")));
			this.m_PlayPause.Location = new System.Drawing.Point(49, 436);
			this.m_PlayPause.Name = "m_PlayPause";
			this.m_PlayPause.Size = new System.Drawing.Size(40, 25);
			this.m_PlayPause.TabIndex = 4;
			this.m_PlayPause.UseVisualStyleBackColor = true;
			this.m_PlayPause.Click += new System.EventHandler(this.m_PlayPause_Click);
			// 
			// m_PlayForward
			// 
			this.m_PlayForward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_PlayForward.Image = ((System.Drawing.Image)(resources.GetObject("m_PlayForward.Image")));
			this.m_PlayForward.Location = new System.Drawing.Point(95, 436);
			this.m_PlayForward.Name = "m_PlayForward";
			this.m_PlayForward.Size = new System.Drawing.Size(40, 25);
			this.m_PlayForward.TabIndex = 5;
			this.m_PlayForward.UseVisualStyleBackColor = true;
			this.m_PlayForward.Click += new System.EventHandler(this.m_PlayForward_Click);
			// 
			// m_PlayBackward
			// 
			this.m_PlayBackward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_PlayBackward.Image = ((System.Drawing.Image)(resources.GetObject("m_PlayBackward.Image")));
			this.m_PlayBackward.Location = new System.Drawing.Point(3, 436);
			this.m_PlayBackward.Name = "m_PlayBackward";
			this.m_PlayBackward.Size = new System.Drawing.Size(40, 25);
			this.m_PlayBackward.TabIndex = 7;
			this.m_PlayBackward.UseVisualStyleBackColor = true;
			this.m_PlayBackward.Click += new System.EventHandler(this.m_PlayBackward_Click);
			// 
			// m_PlaySpeedTrack
			// 
			this.m_PlaySpeedTrack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_PlaySpeedTrack.Location = new System.Drawing.Point(141, 433);
			this.m_PlaySpeedTrack.Maximum = 1000;
			this.m_PlaySpeedTrack.Minimum = 1;
			this.m_PlaySpeedTrack.Name = "m_PlaySpeedTrack";
			this.m_PlaySpeedTrack.Size = new System.Drawing.Size(101, 45);
			this.m_PlaySpeedTrack.TabIndex = 10;
			this.m_PlaySpeedTrack.Value = 1;
			this.m_PlaySpeedTrack.Scroll += new System.EventHandler(this.m_PlaySpeedTrack_Scroll);
			// 
			// m_PlayProcessTrack
			// 
			this.m_PlayProcessTrack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_PlayProcessTrack.Location = new System.Drawing.Point(3, 382);
			this.m_PlayProcessTrack.Maximum = 1000;
			this.m_PlayProcessTrack.Name = "m_PlayProcessTrack";
			this.m_PlayProcessTrack.Size = new System.Drawing.Size(236, 45);
			this.m_PlayProcessTrack.TabIndex = 12;
			this.m_PlayProcessTrack.Scroll += new System.EventHandler(this.m_PlayProcessTrack_Scroll);
			// 
			// m_lbPlaySpeed
			// 
			this.m_lbPlaySpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_lbPlaySpeed.AutoSize = true;
			this.m_lbPlaySpeed.Location = new System.Drawing.Point(151, 417);
			this.m_lbPlaySpeed.Name = "m_lbPlaySpeed";
			this.m_lbPlaySpeed.Size = new System.Drawing.Size(38, 13);
			this.m_lbPlaySpeed.TabIndex = 13;
			this.m_lbPlaySpeed.Text = "Speed";
			// 
			// ucSimulationResult
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_lbPlaySpeed);
			this.Controls.Add(this.m_PlayProcessTrack);
			this.Controls.Add(this.m_PlaySpeedTrack);
			this.Controls.Add(this.m_PlayBackward);
			this.Controls.Add(this.m_PlayForward);
			this.Controls.Add(this.m_PlayPause);
			this.Controls.Add(this.m_AutoJumpTo);
			this.Controls.Add(this.m_EventList);
			this.Controls.Add(this.m_Cancel);
			this.Name = "ucSimulationResult";
			this.Size = new System.Drawing.Size(245, 517);
			((System.ComponentModel.ISupportInitialize)(this.m_PlaySpeedTrack)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_PlayProcessTrack)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		#endregion
		#region Methods

		/// <summary>
		/// Prepares the MySinkMotion text sink for rsTask. If the sink already exists, it is
		/// reused: its items are cleared and the id list is rebuilt. Otherwise a new sink is
		/// created that writes a comma-separated file under the controller's base directory and is
		/// filled with signals. Needs _Irc5Controller, so SetController must have run first.
		/// </summary>
		private void InitializeRecording(RsTask rsTask)
		{
			LgController LgController = new ObjectLogic.LgController(_Irc5Controller);
			// The empty sub-folder argument selects the base settings directory, which is created
			// if it is missing.
			string dir = ppSupport.AppSettings.GetRSDirectoryToLoadXmlDetails(LgController.BaseDirectory, "");
			InterfaceHelper.CreateDir(dir);
			string FileName = Path.Combine(dir, "WelbeRioSimLog.csv");
			MainClass.OutputLog(LogMessageSeverity.Information, "WelbeRioSimLog", "FileName: " + FileName);
			
			DataRecorder = Simulator.DataRecorder;
			// The recorder's built-in station sink is switched off while this sink records.
			DataRecorderSinkBase ss = DataRecorder.Sinks["RobotStudio.StationSink"];

			//Disable the station sink 
			if (ss != null)
			{
				ss.Enabled = false;
			}
			// Reuse branch: the sink still holds the signals added by an earlier run, so only its
			// items are dropped.
			if (DataRecorder.Sinks.Contains("MySinkMotion"))
			{
				_SinkMotion = (DataRecorderTextSink)DataRecorder.Sinks["MySinkMotion"];
				_SinkMotion.ItemList.Clear();
				// Each pass of the outer loop rebuilds the list from scratch, so it ends with one
				// id per sink signal in sink order. With zero signals, this branch leaves
				// _SignalIdList as it was.
				for (int i = 0; i < _SinkMotion.Signals.Count; i++)
				{
					_SignalIdList = new ArrayList();
					foreach (DataRecorderSignal sig in _SinkMotion.Signals)
					{
						_SignalIdList.Add(sig.Id);
					}
				}
			}
			else
			{
				// New-sink branch. The id list starts empty, and every signal added below also
				// appends its id.
				_SignalIdList = new ArrayList();
				_SinkMotion = new DataRecorderTextSink("MySinkMotion", FileName);
				// Signals are configured only when the recorder has no text sink under this name.
				if (!(DataRecorder.Sinks["MySinkMotion"] is DataRecorderTextSink))
				{
					DataRecorder.Sinks.Add(_SinkMotion);
					Station stn = (Station)Project.ActiveProject;

					//Set the task
					_SinkMotion.Task = rsTask;
					// Picks the first mechanical unit of robot type on the controller. If there is
					// none, the name stays empty and the lookups below use an empty unit name.
					string MechanicalUnitName = string.Empty;
					for (int i = 0; i < _Irc5Controller.MechanicalUnits.Count; i++)
					{
						if (_Irc5Controller.MechanicalUnits[i].MechanicalUnitType == MechanicalUnitType.Robot)
						{
							MechanicalUnitName = _Irc5Controller.MechanicalUnits[i].Name;
							break;
						}
					}
					// Each built-in motion signal is looked up by system id and unit name. A null
					// result is skipped. Otherwise the signal is renamed to a fixed string and
					// added to both the id list and the sink.
					DataRecorderSignal sigFineReached = stn.BuiltInDataRecorderSignals.ControllerSignals.GetMotionSignal(_Irc5Controller.SystemId, MechanicalUnitName,
						BuiltInDataRecorderMotionSignal.FinePointReached);
					if (sigFineReached != null)
					{
						sigFineReached.Name = "FinePointReached";
						_SignalIdList.Add(sigFineReached.Id);
						_SinkMotion.Signals.Add(sigFineReached);
					}

					DataRecorderSignal sigTargetChanged = stn.BuiltInDataRecorderSignals.ControllerSignals.GetMotionSignal(_Irc5Controller.SystemId, MechanicalUnitName, 
						BuiltInDataRecorderMotionSignal.TargetChanged);
					if (sigTargetChanged != null)
					{
						sigTargetChanged.Name = "TargetChanged";
						_SignalIdList.Add(sigTargetChanged.Id);
						_SinkMotion.Signals.Add(sigTargetChanged);
					}

					DataRecorderSignal sigPosX = stn.BuiltInDataRecorderSignals.ControllerSignals.GetMotionSignal(_Irc5Controller.SystemId, MechanicalUnitName,
						BuiltInDataRecorderMotionSignal.TCPPositionXInCurrentWorkObject);
					if (sigPosX != null)
					{
						sigPosX.Name = "TCPPositionXInCurrentWorkObject";
						_SignalIdList.Add(sigPosX.Id);
						_SinkMotion.Signals.Add(sigPosX);
					}

					DataRecorderSignal sigPosY = stn.BuiltInDataRecorderSignals.ControllerSignals.GetMotionSignal(_Irc5Controller.SystemId, MechanicalUnitName,
						BuiltInDataRecorderMotionSignal.TCPPositionYInCurrentWorkObject);
					if (sigPosY != null)
					{
						sigPosY.Name = "TCPPositionYInCurrentWorkObject";
						_SignalIdList.Add(sigPosY.Id);
						_SinkMotion.Signals.Add(sigPosY);
					}
					DataRecorderSignal sigPosZ = stn.BuiltInDataRecorderSignals.ControllerSignals.GetMotionSignal(_Irc5Controller.SystemId, MechanicalUnitName,
						BuiltInDataRecorderMotionSignal.TCPPositionZInCurrentWorkObject);
					if (sigPosZ != null)
					{
						sigPosZ.Name = "TCPPositionZInCurrentWorkObject";
						_SignalIdList.Add(sigPosZ.Id);
						_SinkMotion.Signals.Add(sigPosZ);
					}
					DataRecorderSignal sigQ1 = stn.BuiltInDataRecorderSignals.ControllerSignals.GetMotionSignal(_Irc5Controller.SystemId, MechanicalUnitName,
						BuiltInDataRecorderMotionSignal.TCPOrientationQ1InCurrentWorkObject);
					if (sigQ1 != null)
					{
						sigQ1.Name = "TCPOrientationQ1InCurrentWorkObject";
						_SignalIdList.Add(sigQ1.Id);
						_SinkMotion.Signals.Add(sigQ1);
					}
					DataRecorderSignal sigQ2 = stn.BuiltInDataRecorderSignals.ControllerSignals.GetMotionSignal(_Irc5Controller.SystemId, MechanicalUnitName,
						BuiltInDataRecorderMotionSignal.TCPOrientationQ2InCurrentWorkObject);
					if (sigQ2 != null)
					{
						sigQ2.Name = "TCPOrientationQ2InCurrentWorkObject";
						_SignalIdList.Add(sigQ2.Id);
						_SinkMotion.Signals.Add(sigQ2);
					}
					DataRecorderSignal sigQ3 = stn.BuiltInDataRecorderSignals.ControllerSignals.GetMotionSignal(_Irc5Controller.SystemId, MechanicalUnitName,
						BuiltInDataRecorderMotionSignal.TCPOrientationQ3InCurrentWorkObject);
					if (sigQ3 != null)
					{
						sigQ3.Name = "TCPOrientationQ3InCurrentWorkObject";
						_SignalIdList.Add(sigQ3.Id);
						_SinkMotion.Signals.Add(sigQ3);
					}
					DataRecorderSignal sigQ4 = stn.BuiltInDataRecorderSignals.ControllerSignals.GetMotionSignal(_Irc5Controller.SystemId, MechanicalUnitName,
						BuiltInDataRecorderMotionSignal.TCPOrientationQ4InCurrentWorkObject);
					if (sigQ4 != null)
					{
						sigQ4.Name = "TCPOrientationQ4InCurrentWorkObject";
						_SignalIdList.Add(sigQ4.Id);
						_SinkMotion.Signals.Add(sigQ4);
					}

					DataRecorderSignal sigSpeed = stn.BuiltInDataRecorderSignals.ControllerSignals.GetMotionSignal(_Irc5Controller.SystemId, MechanicalUnitName,
						BuiltInDataRecorderMotionSignal.TCPSpeedInCurrentWorkObject);
					if (sigSpeed != null)
					{
						sigSpeed.Name = "TCPSpeedInCurrentWorkObject";
						_SignalIdList.Add(sigSpeed.Id);
						_SinkMotion.Signals.Add(sigSpeed);
					}
					DataRecorderSignal sigReorientSpeed = stn.BuiltInDataRecorderSignals.ControllerSignals.GetMotionSignal(_Irc5Controller.SystemId, MechanicalUnitName,
						BuiltInDataRecorderMotionSignal.OrientationSpeedInCurrentWorkObject);
					if (sigReorientSpeed != null)
					{
						sigReorientSpeed.Name = "OrientationSpeedInCurrentWorkObject";
						_SignalIdList.Add(sigReorientSpeed.Id);
						_SinkMotion.Signals.Add(sigReorientSpeed);
					}

					// Adds the controller event log signal for index 0, if the controller provides
					// it.
					DataRecorderSignal sigEventLog = stn.BuiltInDataRecorderSignals.ControllerSignals.GetEventLogSignal(_Irc5Controller.SystemId, 0);
					if (sigEventLog != null)
					{
						sigEventLog.Name = "EventLogSignal";
						_SignalIdList.Add(sigEventLog.Id);
						_SinkMotion.Signals.Add(sigEventLog);
					}
					// Must be set before the joint signals, because their names are built from it.
					// For a mechanism named Robot1, joint 3 becomes Robot1|3.
					_SinkMotion.MechanismName = rsTask.Mechanism.Name;
					// Joints are numbered 1 to 6 here, matching the joint index argument of the
					// lookup.
					DataRecorderSignal sig_1 = stn.BuiltInDataRecorderSignals.ControllerSignals.GetJointSignalByMechanicalUnit(_Irc5Controller.SystemId, MechanicalUnitName, 1);
					if (sig_1 != null)
					{
                        sig_1.Name = _SinkMotion.MechanismName + "|1";
                        _SignalIdList.Add(sig_1.Id);
						_SinkMotion.Signals.Add(sig_1);
					}
					DataRecorderSignal sig_2 = stn.BuiltInDataRecorderSignals.ControllerSignals.GetJointSignalByMechanicalUnit(_Irc5Controller.SystemId, MechanicalUnitName, 2);
					if (sig_2 != null)
					{
						sig_2.Name = _SinkMotion.MechanismName + "|2";
						_SignalIdList.Add(sig_2.Id);
						_SinkMotion.Signals.Add(sig_2);
					}
					DataRecorderSignal sig_3 = stn.BuiltInDataRecorderSignals.ControllerSignals.GetJointSignalByMechanicalUnit(_Irc5Controller.SystemId, MechanicalUnitName, 3);
					if (sig_3 != null)
					{
						sig_3.Name = _SinkMotion.MechanismName + "|3";
						_SignalIdList.Add(sig_3.Id);
						_SinkMotion.Signals.Add(sig_3);
					}
					DataRecorderSignal sig_4 = stn.BuiltInDataRecorderSignals.ControllerSignals.GetJointSignalByMechanicalUnit(_Irc5Controller.SystemId, MechanicalUnitName, 4);
					if (sig_4 != null)
					{
						sig_4.Name = _SinkMotion.MechanismName + "|4";
						_SignalIdList.Add(sig_4.Id);
						_SinkMotion.Signals.Add(sig_4);
					}
					DataRecorderSignal sig_5 = stn.BuiltInDataRecorderSignals.ControllerSignals.GetJointSignalByMechanicalUnit(_Irc5Controller.SystemId, MechanicalUnitName, 5);
					if (sig_5 != null)
					{
						sig_5.Name = _SinkMotion.MechanismName + "|5";
						_SignalIdList.Add(sig_5.Id);
						_SinkMotion.Signals.Add(sig_5);
					}
					DataRecorderSignal sig_6 = stn.BuiltInDataRecorderSignals.ControllerSignals.GetJointSignalByMechanicalUnit(_Irc5Controller.SystemId, MechanicalUnitName, 6);
					if (sig_6 != null)
					{
						sig_6.Name = _SinkMotion.MechanismName + "|6";
						_SignalIdList.Add(sig_6.Id);
						_SinkMotion.Signals.Add(sig_6);
					}
					// Runs after the sink exists and has its motion signals, because all three
					// helpers append to _SinkMotion.Signals and _SignalIdList.
					AddIoSubscriptions();
					AddMotorSignalToSink(MechanicalUnitName);
					AddExternalAxesToSink(stn, rsTask);
				}
				// Comma separator for the CSV output; it is set in the new-sink branch only.
				_SinkMotion.Seperator = ",";
			}
			// TargetChanged is attached only once across repeated starts; Cleanup detaches it and
			// resets the flag.
			if (!_SinkMotion_TargetChangedActive)
			{
				_SinkMotion.TargetChanged += _SinkMotion_TargetChanged;
			}
			_SinkMotion_TargetChangedActive = true;
			_SinkMotion.Enabled = true;

			// The same log object is kept across runs so that the graph tool, which holds it, sees
			// the new data.
			if (_PathTuningLog == null)
			{
				_PathTuningLog = new PathTuningLog();
			}
			_PathTuningLog.Result.List.Clear();

			_PathTuningLog.Task = rsTask;
		}
		/// <summary>
		/// Adds joint signals for every mechanical unit of the task other than the task's own
		/// mechanism and robot-type units. Each such unit with at least one active joint is
		/// registered with the sink as a SimulationMechUnit. One signal is added per active joint,
		/// named Mechanism|joint; for example, a unit Pos1 with active joints 1 and 2 yields Pos1|1
		/// and Pos1|2. Units with no active joints add nothing.
		/// </summary>
		private void AddExternalAxesToSink(Station Stn, RsTask Task)
		{
			foreach (RsMechanicalUnit MUnit in RsIrc5Controller.FindMechanicalUnitsByTask(Task))
			{
				if (MUnit.Mechanism != Task.Mechanism && MUnit.MechanicalUnitType != MechanicalUnitType.Robot)
				{
					SimulationMechUnit SimMechUnit = new SimulationMechUnit(Task.Name, MUnit.Mechanism);
					int[] activeAxes = MUnit.Mechanism.GetActiveJoints();
					if (activeAxes.Length > 0)
					{
						SimMechUnit.NumberOfAxes = activeAxes.Length;
						_SinkMotion.AddRsMechanicalUnit(SimMechUnit);
						for (int i = 0; i < activeAxes.Length; i++)
						{
							// The mechanism name is passed as the mechanical unit name, and the
							// active joint number is passed as the joint index.
							DataRecorderSignal sig_ext = Stn.BuiltInDataRecorderSignals.ControllerSignals.GetJointSignalByMechanicalUnit(_Irc5Controller.SystemId, SimMechUnit.Mechanism.Name, activeAxes[i]);
							if (sig_ext != null)
							{
								sig_ext.Name = SimMechUnit.Mechanism.Name + "|" + activeAxes[i].ToString();
								_SignalIdList.Add(sig_ext.Id);
								_SinkMotion.Signals.Add(sig_ext);
							}
						}
					}
				}	
			}
			
		}
		/// <summary>
		/// Adds the motor torque and motor speed signals of six axes to the sink.
		/// </summary>
		/// <param name="MechanicalUnitName"></param>
		private void AddMotorSignalToSink(string MechanicalUnitName)
		{
			// All twelve signals share this description: real-valued, piecewise constant, and
			// tagged as controller motion signals.
			DataRecorderSignalInfo dataRecorderSignalInfo =
			  new DataRecorderSignalInfo(SignalDataType.Real, SignalInterpolationType.PiecewiceConstant, BuiltInControllerSourceSignals.MotionSignalTag);

			// axisId runs from 0 to 5, so these names end in _0 to _5, unlike the 1-based joint
			// signal names.
			for (int axisId = 0; axisId < 6; axisId++)
			{
				// Find the signal for the motor torque.
				DataRecorderSignal DataRecorderSignalMotorTorque = StationsHelper.GetMotionSignal(_Irc5Controller, MechanicalUnitName, axisId, 1613, dataRecorderSignalInfo, "");
				DataRecorderSignalMotorTorque.Name = "MotorTorqueSignal_" + axisId.ToString();
				_SignalIdList.Add(DataRecorderSignalMotorTorque.Id);
				_SinkMotion.Signals.Add(DataRecorderSignalMotorTorque);

				// Find the signal for the motor speed.
				DataRecorderSignal DataRecorderSignalMotorSpeed = StationsHelper.GetMotionSignal(_Irc5Controller, MechanicalUnitName, axisId, 1565, dataRecorderSignalInfo, "");
				DataRecorderSignalMotorSpeed.Name = "MotorSpeedSignal_" + axisId.ToString();
				_SignalIdList.Add(DataRecorderSignalMotorSpeed.Id);
				_SinkMotion.Signals.Add(DataRecorderSignalMotorSpeed);
			}
		}
		/// <summary>
		/// Follows the program pointer during recording. A non-empty last target name is searched
		/// for from index 0 in the active path view, and the pointer is set to the match; with no
		/// match (-1), the pointer is left where it was. An empty name clears the pointer.
		/// </summary>
		private void _SinkMotion_TargetChanged(object r, EventArgs e)
		{
			if (r is DataRecorderTextSink && _ItemLists != null)
			{
				DataRecorderTextSink sinkMotion = (DataRecorderTextSink)r;
				if (sinkMotion.LastTargetName.Length > 0)
				{
					int index = _ItemLists.ActiveView.FindItemIndexByTargetName(0, sinkMotion.LastTargetName);
					if (index != -1)
					{
						_ItemLists.ActiveView.SetProgPointer(index);
					}
				}
				else
				{ 
					_ItemLists.ActiveView.ClearProgPointer();
				}
			}
		}
		/// <summary>
		/// Builds the I/O subscription list from every XML file in the SimIoSubscribtions folder
		/// except Example.xml, the template written by BuildControl. A file that fails to load
		/// returns null and is skipped. A signal the controller does not know is neither added to
		/// the sink nor copied into _IoSubscribtions.
		/// </summary>
		private void AddIoSubscriptions()
		{
			_IoSubscribtions = new SimulationIoSubscribtions();

			LgController LgController = new ObjectLogic.LgController(_Irc5Controller);
			string dir = ppSupport.AppSettings.GetRSDirectoryToLoadXmlDetails(LgController.BaseDirectory, "SimIoSubscribtions");
			InterfaceHelper.CreateDir(dir);

			foreach (String file in Directory.GetFiles(dir, "*.xml"))
			{
				string path = Path.GetFileNameWithoutExtension(file);
				if (path != "Example")
				{
					SimulationIoSubscribtions IoSubs = LoadSimulationIoSubscribtions(file);
					if (IoSubs != null)
					{
						Station Stn = (Station)Project.ActiveProject;
						for (int i = 0; i < IoSubs.List.Count; i++)
						{
							string SignalName = IoSubs.List[i].SignalName;
							DataRecorderSignal sigIO = Stn.BuiltInDataRecorderSignals.ControllerSignals.GetIOSignal(_Irc5Controller.SystemId, SignalName);
							if (sigIO != null)
							{
								//IoSubscription|TaskName|IsProcessSignal|SignalName
								sigIO.Name = "IoSubscription|" + IoSubs.List[i].TaskName + "|" + IoSubs.List[i].IsProcessSignal.ToString() + "|" + SignalName;
								_SignalIdList.Add(sigIO.Id);
								_SinkMotion.Signals.Add(sigIO);
								_IoSubscribtions.List.Add(IoSubs.List[i].Copy());
							}

						}
					}
				}
			}
		}
		/// <summary>
		/// Rebuilds _PathTuningLog from the sink items. It walks the items in order, keeping the
		/// latest value of each signal, and writes one DataPoint each time the time stamp changes
		/// after a J1-J6 item has been seen. The point carries the previous time stamp. Values
		/// gathered at the final time stamp produce no point, because a point is only written when
		/// a later time stamp arrives.
		/// </summary>
		private void UpdateDataLog()
		{

			if (_SinkMotion is null)
			{
				return;
			}
			if (_SinkMotion.ItemList.Count > 0)
			{
				double lastTS = 0;
				double lastSpeed = 0;
				double lastReorientSpeed = 0;
				pos pos = new pos();
				Quaternion ori;
				ori = new Quaternion();
				robjoint Arm = new robjoint();
				bool bUseNewValues = false;
				int processCount = 0;
				bool processOn = false;
				double[] MotorSpeed = new double[6] { 0, 0, 0, 0, 0, 0 };
				double[] MotorTorque = new double[6] { 0, 0, 0, 0, 0, 0 };
				TargetChangedData targetData = new TargetChangedData();

				// UpdateProcessSections must already have run, because ProcessOn, ProcessCount and
				// TargetData are copied from the motion items it marks.
				_PathTuningLog.Result.List.Clear();
				for (int i = 0; i < _SinkMotion.ItemList.Count; i++)
				{
					LogDataItem item = (LogDataItem)_SinkMotion.ItemList[i];
					// Example: items J1-J6 at 0.10, speed at 0.10, then J1-J6 at 0.12. On the
					// third item, the time stamp differs and the flag is set, so a point is
					// written with time 0.10 and the speed seen at 0.10.
					if ((lastTS != item.TimeStamp) & bUseNewValues)
					{
						// pos and targetData are changed in place by later items, so copies are
						// stored. The motor arrays are copied into the point's own arrays.
						DataPoint dp = new DataPoint(pos.Copy(), ori);
						dp.Time = lastTS;
						dp.Speed = lastSpeed;
						dp.ReorientSpeed = lastReorientSpeed;
						dp.ArmAngle = Arm;
						MotorSpeed.CopyTo(dp.MotorSpeed, 0);
						MotorTorque.CopyTo(dp.MotorTorque, 0);
						dp.ProcessCount = processCount;
						dp.ProcessOn = processOn;
						dp.TargetData = targetData.Copy();
						
						_PathTuningLog.Result.List.Add(dp);
						bUseNewValues = false;						
					}					

					if (item.SignalName == "TCPSpeedInCurrentWorkObject")
					{
						// Scaled by 1000; a recorded 0.25 becomes 250.
						lastSpeed = 1000 * (double)item.Data;
					}
					else if (item.SignalName == "OrientationSpeedInCurrentWorkObject")
					{
						// Radians to degrees; 1.0 becomes about 57.3.
						lastReorientSpeed = (180 / Math.PI) * (double)item.Data;
					}
					else if (item.SignalName == "TCPPositionInCurrentWorkObject")
					{
						Vector3 vec = (Vector3)item.Data;
						pos.x = vec.x;
						pos.y = vec.y;
						pos.z = vec.z;
					}
					else if (item.SignalName == "TCPOrientationInCurrentWorkObject")
					{
						Quaternion quat = (Quaternion)item.Data;
						ori.q1 = (float)quat.q1;
						ori.q2 = (float)quat.q2;
						ori.q3 = (float)quat.q3;
						ori.q4 = (float)quat.q4;

					}
					else if (item.SignalName == "J1-J6")
					{
						SimulationMotionLogItem mli = (SimulationMotionLogItem)item.Data;
						double[] Angles = mli.GetJointValuesDeg();
						Arm = new robjoint();
						Arm.rax_1 = (float)Angles[0];
						Arm.rax_2 = (float)Angles[1];
						Arm.rax_3 = (float)Angles[2];
						Arm.rax_4 = (float)Angles[3];
						Arm.rax_5 = (float)Angles[4];
						Arm.rax_6 = (float)Angles[5];
						targetData = mli.TargetData;
						processCount = mli.ProcessCount;
						processOn = mli.ProcessOn;
						bUseNewValues = true;
					}
					else if (item.SignalName == "MotorSpeedSignal")
					{
						MotorSpeed = (double[])item.Data;
					}
					else if (item.SignalName == "MotorTorqueSignal")
					{
						MotorTorque = (double[])item.Data;
					}
					// Updated after the emission check, so the check always compares against the
					// stamp of the item before this one.
					lastTS = item.TimeStamp;
				}
			}
		}
		/// <summary>
		/// Single pass that copies process state onto every J1-J6 motion item. Process state comes
		/// from I/O subscriptions whose third field is true. A value of 1 starts a new process,
		/// numbered from 1. A value of 0 after a start closes that start event's total time. Other
		/// values, or a 0 before any start, only turn the process off. Each motion item also gets
		/// the latest TCP speed (times 1000), the last TargetChanged data, and a target-changed
		/// flag that only the next motion item sees.
		/// </summary>
		private void UpdateProcessSections()
		{
			SimulationProcessEventItem lastProcEv = null;
			SimulationMotionLogItem lastMotionItem = null;
			bool processOn = false;
			int processCount = 0;
			TargetChangedData ProcessTargetData = new TargetChangedData();
			bool ProcessTargetChanged = false;
			double speed = 0;
			for (int i = 0; i < _SinkMotion.ItemList.Count; i++)
			{
				LogDataItem item = (LogDataItem)_SinkMotion.ItemList[i];
				if (item.SignalName.IndexOf("IoSubscription|") == 0)
				{
					String[] subItems = item.SignalName.Split('|');
					//IoSubscription|TaskName|IsProcessSignal|SignalName
					if  (subItems.Length > 3)
					{
						// Non-process I/O subscriptions do not affect process state here;
						// ShowALLEvents lists them separately.
						if (subItems[2].ToLower() == "true")
						{
							SimulationProcessEventItem ev = (SimulationProcessEventItem)item.Data;
							if (lastProcEv != null && ev.Value == 0)
							{
								lastProcEv.SetTotalTime(ev);
								processOn = false;
							}
							else if (ev.Value == 1)
							{
								processCount++;
								lastProcEv = ev;
								processOn = true;
							}
							else
							{
								processOn = false;
							}
							// A motion item is handled before an I/O event that shares its time
							// stamp. That item is rewritten so it reflects the new process state.
							// Example: a motion item at 1.0 followed by a value 1 at 1.0 makes
							// that item ProcessOn with count 1.
							if (lastMotionItem != null && lastMotionItem.TimeStamp == ev.TimeStamp)
							{
								lastMotionItem.ProcessOn = processOn;
								lastMotionItem.ProcessCount = processCount;
								lastMotionItem.Speed = speed;
								lastMotionItem.TargetData = ProcessTargetData.Copy();
								lastMotionItem.TargetChanged = ProcessTargetChanged;
								// The target-changed flag is consumed by one item only, either
								// here or in the J1-J6 branch.
								ProcessTargetChanged = false;
							}
						}
					}
				}
				else if (item.SignalName == "J1-J6")
				{
					SimulationMotionLogItem mli = (SimulationMotionLogItem)item.Data;
					mli.ProcessOn = processOn;
					mli.ProcessCount = processCount;
					mli.Speed = speed;
					mli.TargetData = ProcessTargetData.Copy();
					mli.TargetChanged = ProcessTargetChanged;
					ProcessTargetChanged = false;
					lastMotionItem = mli;
				}
				else if (item.SignalName == "TargetChanged")
				{
					ProcessTargetData = (TargetChangedData)item.Data;
					ProcessTargetChanged = true;
				}
				else if (item.SignalName == "TCPSpeedInCurrentWorkObject")
				{
					speed = 1000 * (double)item.Data;
				}
			}
		}
		/// <summary>
		/// Adds an Events root with one child per I/O subscription item, in log order. Process
		/// signals are read as SimulationProcessEventItem and other signals as
		/// SimulationIoEventItem. Each child tag stores the task, the root name, the item index and
		/// the time stamp, which JumpToSelectedItem uses. An empty sink returns before the root is
		/// added.
		/// </summary>
		private void ShowALLEvents()
		{
			if (_SinkMotion.ItemList.Count == 0)
			{
				return;
			}
			TreeNode topNode = new TreeNode(ResManager.GetString("TreeNode_SimulationLog_Events"));
			topNode.Name = TreeNodeName_Events;
			SimulationTreeViewNodeTag tag = new SimulationTreeViewNodeTag(topNode.Name);
			topNode.Tag = tag;
			m_EventList.Nodes.Add(topNode);
			for (int i = 0; i < _SinkMotion.ItemList.Count; i++)
			{
				LogDataItem item = (LogDataItem)_SinkMotion.ItemList[i];
				if (item.SignalName.IndexOf("IoSubscription|") == 0)
				{
					String[] subItems = item.SignalName.Split('|');
					//IoSubscription|TaskName|IsProcessSignal|SignalName
					if (subItems.Length > 3) 
					{
						if (subItems[2].ToLower() == "true")
						{
							SimulationProcessEventItem pItem = (SimulationProcessEventItem)item.Data;
							TreeNode subnode = new TreeNode(pItem.ToString());

							SimulationTreeViewNodeTag subtag = new SimulationTreeViewNodeTag(pItem.TaskName, topNode.Name, topNode.Name, i, pItem.TimeStamp);
							subnode.Tag = subtag;
							topNode.Nodes.Add(subnode);
						}
						else
						{
							SimulationIoEventItem ioItem = (SimulationIoEventItem)item.Data;
							TreeNode subnode = new TreeNode(ioItem.ToString());
							SimulationTreeViewNodeTag subtag = new SimulationTreeViewNodeTag(ioItem.TaskName, topNode.Name, topNode.Name, i, ioItem.TimeStamp);
							subnode.Tag = subtag;
							topNode.Nodes.Add(subnode);
						}
					}
				}
			}
		}
		/// <summary>
		/// Groups J1-J6 items under a root fixed to T_ROB1, alternating Process n and Air n nodes.
		/// A process node starts whenever ProcessCount changes. An air node starts only at the
		/// first non-process item or after a process node. Example: off, off, on(1), on(1), off
		/// gives Air 1 (2 items), Process 1 (2 items), Air 2 (1 item). Exceptions are logged and
		/// leave a partial tree.
		/// </summary>
		private void ShowAllRobotMotionLog()
		{
			if (_SinkMotion.ItemList.Count == 0)
			{
				return;
			}
			try
			{
				int lastProcCount = -1;
				int airCount = 0;
				TreeNode topNode = new TreeNode(ResManager.GetString("TreeNode_SimulationLog_Robot_Motion") + ": T_ROB1");
				topNode.Name = TreeNodeName_RobotMotion + "_T_ROB1";
				SimulationTreeViewNodeTag tag = new SimulationTreeViewNodeTag(topNode.Name);
				topNode.Tag = tag;
				m_EventList.Nodes.Add(topNode);
				TreeNode airNode = null;
				TreeNode procNode = null;
				bool bNewProcNode = true;
				string TaskName = "T_ROB1";
				for (int i = 0; i < _SinkMotion.ItemList.Count; i++)
				{
					LogDataItem item = (LogDataItem)_SinkMotion.ItemList[i];
					if (item.SignalName == "J1-J6")
					{
						SimulationMotionLogItem mli = (SimulationMotionLogItem)item.Data;
						if (mli.ProcessOn)
						{
							if (mli.ProcessCount != lastProcCount)
							{
								bNewProcNode = true;
								lastProcCount = mli.ProcessCount;
								procNode = new TreeNode("Process: " + lastProcCount.ToString() + " (" + TaskName + ")");
								procNode.Name = "Process";
								SimulationTreeViewNodeTag tag_proc = new SimulationTreeViewNodeTag(TaskName, topNode.Name, procNode.Name);
								procNode.Tag = tag_proc;
								topNode.Nodes.Add(procNode);
							}
							TreeNode subnode = new TreeNode(mli.ToString());
							if (procNode != null)
							{
								SimulationTreeViewNodeTag subtag = new SimulationTreeViewNodeTag(TaskName, topNode.Name, procNode.Name, i, mli.TimeStamp);
								subnode.Tag = subtag;
								procNode.Nodes.Add(subnode);
							}
						}
						else
						{

							if (bNewProcNode)
							{
								bNewProcNode = false;
								airCount++;
								airNode = new TreeNode("Air: " + airCount.ToString() + " (" + TaskName + ")");
								airNode.Name = "Air";
								SimulationTreeViewNodeTag tag_air = new SimulationTreeViewNodeTag(TaskName, topNode.Name, airNode.Name);
								airNode.Tag = tag_air;
								topNode.Nodes.Add(airNode);
							}
							TreeNode subnode = new TreeNode(mli.ToString());
							// Air children store the group node's Text as their group, while
							// process children store its Name.
							SimulationTreeViewNodeTag subtag = new SimulationTreeViewNodeTag(TaskName, topNode.Name, airNode.Text, i, mli.TimeStamp);
							subnode.Tag = subtag;
							airNode.Nodes.Add(subnode);
						}
						
					}
				}
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, "AddMotionLogToTreeView", ex.Message);
			}
		}

		/// <summary>
		/// Stops following the program pointer and, if the recorder still holds a text sink named
		/// MySinkMotion, detaches TargetChanged, disables the sink and drops its items. Clearing
		/// the flag lets the next InitializeRecording attach the handler again.
		/// </summary>
		private void Cleanup()
		{
			if (_ItemLists != null && _ItemLists.ActiveView != null)
			{
				_ItemLists.ActiveView.ClearProgPointer();
			}
			DataRecorder = Simulator.DataRecorder;
			if (DataRecorder.Sinks["MySinkMotion"] is DataRecorderTextSink)
			{
				if (_SinkMotion != null)
				{
					// A new delegate with the same target and method is equal to the attached one,
					// so this removes it.
					_SinkMotion.TargetChanged -= new DataRecorderTextSink.DataRecorderTextSinkEventHandler(_SinkMotion_TargetChanged);
					_SinkMotion_TargetChangedActive = false;
					_SinkMotion.Enabled = false;
					_SinkMotion.ItemList.Clear();
				}
			}
		}
		/// <summary>
		/// The plot is rebuilt from _PathTuningLog each time. The old plot is disposed first, so
		/// only one exists.
		/// </summary>
		private void ShowPlot()
		{
			if (_PathPlot != null)
			{
				_PathPlot.Dispose();
				_PathPlot = null;
			}
			_PathPlot = new PlotTool(_PathTuningLog, false, Color.Blue);
		}
		/// <summary>
		/// On the first call, this creates the graph control, wraps it in a tool window docked at
		/// the bottom, and hooks its events. Later calls pass the rebuilt log to the existing graph
		/// instead of opening another window.
		/// </summary>
		private void ShowGraph()
		{
			if (_GraphTool is null)
			{
				_GraphTool = new ucGraphTool(_PathTuningLog);
				_GraphToolToolWindow = new ABB.Robotics.RobotStudio.Environment.ToolWindow(
					"GraphTool",
					_GraphTool,
					"WelbeRio Graph Tool");
				UIEnvironment.Windows.AddDocked(
					_GraphToolToolWindow,
					DockStyle.Bottom);
				// Event to Monitor Window
				_GraphToolToolWindow.Closing += _GraphToolToolWindow_Closing;
				_GraphToolToolWindow.VisibleChanged += _GraphToolToolWindow_VisibleChanged;

				_GraphTool.SelectedIndexChanged += _GraphTool_SelectedIndexChanged;
			}
			else
			{
				_GraphTool.UpdateLog(_PathTuningLog);
			}
		}
		private void _GraphTool_SelectedIndexChanged(object r, EventArgs e)
		{
			// A point picked in the graph moves T_ROB1 to that time.
			JumpToJointPosition("T_ROB1", _GraphTool.SelectedTime);
		}
		private void _GraphToolToolWindow_Closing(object sender, CancelEventArgs e)
		{
			Logger.AddMessage(new LogMessage("_GraphToolToolWindow_Closing", "WelbeRioTools", LogMessageSeverity.Information));
		}
		private void _GraphToolToolWindow_VisibleChanged(object sender, EventArgs e)
		{
			Logger.AddMessage(new LogMessage(" _GraphToolToolWindow.Visible: " + _GraphToolToolWindow.Visible.ToString(), "WelbeRioTools", LogMessageSeverity.Information));
		}

		#endregion

		#region Constructors

		/// <summary>
		/// 
		/// </summary>
		/// <param name="SimulationIoGuid"></param>
		/// <param name="Irc5Controller"></param>
		/// <param name="Controller"></param>
		public ucSimulationResult(Guid SimulationIoGuid, RsIrc5Controller Irc5Controller, ABB.Robotics.Controllers.Controller Controller)
		{
			// The order matters: controls must exist before BuildControl sets them up, and
			// SetController must come first because BuildControl writes the example file into a
			// folder derived from _Irc5Controller.
			InitializeComponent();
			SetController(SimulationIoGuid, Irc5Controller, Controller);
			BuildControl();
		}

		#endregion
		#region Build Control
		/// <summary>
		/// Public function to setup controller
		/// </summary>
		/// <param name="SimulationIoGuid"></param>
		/// <param name="Irc5Controller"></param>
		/// <param name="Controller"></param>
		public void SetController(Guid SimulationIoGuid, RsIrc5Controller Irc5Controller, ABB.Robotics.Controllers.Controller Controller)
		{
			// Only stores the references; recording picks them up the next time StartLog runs.
			_SimulationIoGuid = SimulationIoGuid;
			_Irc5Controller = Irc5Controller;
			_Controller = Controller;
		}
		/// <summary>
		/// Private function called from constructor to build controls
		/// </summary>
		private void BuildControl()
		{
			// Creating the control forces its handle on the constructing thread, which makes
			// InvokeRequired and Invoke usable from other threads.
			this.invoke = new Control();
			this.invoke.CreateControl();
			this.UserControlHeader = ResManager.GetString("Simulate Log");
			UserControlType = eUserControlType.ShowInfo;

			//Initialize Data
			SimulationEventLog = new ArrayList();
			CollisionEvents = new ArrayList();

			//Connect Action Listener
			this.m_EventList.AfterSelect += m_EventList_AfterSelect;
			this.Disposed += FormSimulationResult_Disposed;

			// Template with one process and one non-process signal. It is written as Example.xml
			// on every build, and AddIoSubscriptions ignores that file.
			SimulationIoSubscribtions NewList = new SimulationIoSubscribtions();
			NewList.List.Add(new IoSubscribtionSignal("T_ROB1", "Signal1", true));
			NewList.List.Add(new IoSubscribtionSignal("T_ROB1", "Signal2", false));

			// Tree selection jumps straight to the selected time by default.
			m_AutoJumpTo.Checked = true;
			m_PlayPause.Enabled = false;
			m_lbPlaySpeed.Text = ResManager.GetString("SimulationLog_PlaySpeed_Label");
			m_ToolTip.SetToolTip(m_lbPlaySpeed, ResManager.GetString("SimulationLog_PlaySpeed_Label"));
			m_ToolTip.SetToolTip(m_PlaySpeedTrack, ResManager.GetString("SimulationLog_PlaySpeed_Label"));

			SaveExampleSimulationIoSubscribtionsList("Example.xml", NewList);

			InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, (int)(AnchorStyles.Bottom | AnchorStyles.Right));
		}
		/// <summary>
		/// Final teardown: stops events, runs DeactivateControl, and drops the collections and path
		/// view lists.
		/// </summary>
		private void FormSimulationResult_Disposed(object sender, EventArgs e)
		{
			DeactivateEvents();
			DeactivateControl();
			SimulationEventLog = null;
			CollisionEvents = null;
			_IoSubscribtions = null;
			if (_GraphToolToolWindow != null)
			{
				_GraphTool.SelectedIndexChanged -= _GraphTool_SelectedIndexChanged;
				UIEnvironment.Windows.Remove(_GraphToolToolWindow);
				_GraphToolToolWindow.Dispose();
				_GraphToolToolWindow = null;
				if (_GraphTool != null)
				{
					_GraphTool.Dispose();
				}
				_GraphTool = null;
			}
			_ItemLists = null;
		}
		#endregion
		#region User actions
		/// <summary>
		/// Starts Recording Robot Motion in the simulation mode.
		/// </summary>
		public void StartLog(PathItemLists ItemLists, RsTask Task)
		{
			// The path view lists are stored first, so the TargetChanged handler can move the
			// pointer as soon as recording starts.
			_ItemLists = ItemLists;
			pvEnablePlayControlEnableMode(PlayControlState.PCS_WaitingAtStart);
			ActivateEvents(Task);
		}
		/// <summary>
		/// Call after the simulation has run. It detaches recording so that no new samples change
		/// the sink while the passes read it. Then it marks process sections, builds data points
		/// and fills the tree, and the graph and plot follow once the data points exist. It resets
		/// the replay controls and sets the progress track to 0 to the number of motion items. Any
		/// exception is logged, and the remaining steps are skipped.
		/// </summary>
		public void ShowLog()
		{
			try
			{
				//Forget the Events
				DeactivateEvents();

				// Must precede UpdateDataLog and ShowAllRobotMotionLog, which both read the
				// process fields this pass sets.
				UpdateProcessSections();
				UpdateDataLog();
				ShowCollisions();
				ShowALLEvents();
				ShowAllRobotMotionLog();

				ShowGraph();
				ShowPlot();

				pvEnablePlayControlEnableMode(PlayControlState.PCS_WaitingAtStart);
				m_PlayProcessTrack.Minimum = 0;
				m_PlayProcessTrack.Value = 0;
				m_PlayProcessTrack.Maximum = _SinkMotion.MotionItemIndexList.Count;
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, "Simulatin Log: ", ex.Message);
			}
		}
		/// <summary>
		/// Resets the control: stops replay and event hooks, empties the collected lists, and
		/// replaces the task container. It also disables the play buttons, clears the tree,
		/// disposes the plot, and removes and disposes the graph window.
		/// </summary>
		public override void DeactivateControl()
		{
			base.DeactivateControl();
			m_PlayTimer.Stop();
			DeactivateEvents();
			if (SimulationEventLog != null)
			{
				SimulationEventLog.Clear();
			}
			if (CollisionEvents != null)
			{
				CollisionEvents.Clear();
			}
			_SimulationTasks = new SimulationTasks();
			if (_IoSubscribtions != null)
			{
				_IoSubscribtions.List.Clear();
			}
			pvEnablePlayControlEnableMode(PlayControlState.PCS_NothingToPlay);
			m_EventList.Nodes.Clear();
			if (_PathPlot != null)
			{
				_PathPlot.Dispose();
			}			
			_PathPlot = null;
			if (_GraphToolToolWindow != null)
			{
				_GraphToolToolWindow.Closing -= _GraphToolToolWindow_Closing;
				_GraphToolToolWindow.VisibleChanged -= _GraphToolToolWindow_VisibleChanged;
				_GraphTool.SelectedIndexChanged -= _GraphTool_SelectedIndexChanged;
				UIEnvironment.Windows.Remove(_GraphToolToolWindow);
				_GraphToolToolWindow.Dispose();
				_GraphToolToolWindow = null;
				if (_GraphTool != null)
				{
					_GraphTool.Dispose();
				}
				_GraphTool = null;
			}
		}
		/// <summary>
		/// Replay step interval in milliseconds, bounded by the speed track range of 1 to 1000. The
		/// TrackBar rejects values outside that range.
		/// </summary>
		public int PlayInterval
		{
			get
			{
				return m_PlaySpeedTrack.Value;
			}
			set
			{
				m_PlaySpeedTrack.Value = value;
				// The timer is stopped and, if replay is running, restarted so the new interval
				// applies at once. The label then reads, for example, (250 ms).
				m_PlayTimer.Stop();
				m_PlayTimer.Interval = Convert.ToInt32(m_PlaySpeedTrack.Value);
				m_lbPlaySpeed.Text = "(" + m_PlaySpeedTrack.Value.ToString() + " ms)";
				if (_IsPlaying)
				{
					m_PlayTimer.Start();
				}
			}
		}
		#endregion
		#region User Interface Actions
		private void m_EventList_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (m_AutoJumpTo.Checked)
			{
				// Stops replay so a running step does not override the jump.
				m_PlayTimer.Stop();
				JumpToSelectedItem();
			}
		}
		private void JumpToSelectedItem()
		{
			try
			{
				if (m_EventList.SelectedNode.Tag is SimulationTreeViewNodeTag)
				{
					SimulationTreeViewNodeTag NodeTag = (SimulationTreeViewNodeTag)m_EventList.SelectedNode.Tag;

					// Only tags with a DataIndex of zero or more trigger a jump; leaf nodes are
					// built with the log index, which is never negative. With no selected node,
					// the exception is caught and logged.
					if (NodeTag.DataIndex >= 0)
					{
						JumpToJointPosition(NodeTag.TaskName, NodeTag.TimeStamp);
					}
				}
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, "JumpToSelectedItem", ex.Message);
			}
		}
		/// <summary>
		/// Moves the station to the recorded state at TimeStamp through the sink. The move is
		/// wrapped in undo Start and End events with the same description, so the host can treat it
		/// as one step. End is still sent when the jump fails, because the failure is caught.
		/// DoEvents lets the redraw happen before the method returns. TaskName appears only in the
		/// description.
		/// </summary>
		private void JumpToJointPosition(string TaskName, double TimeStamp)
		{
			string jumpTo = TaskName + " + JumpTo simulation time  " + TimeStamp.ToString();
			UndoEventData = new PathViewEventData((int)PathViews.PathViewEventData.eAction.Start, jumpTo);
			SendUndoHandler();
			try
			{
				_SinkMotion.JumpToLogItem(TimeStamp);
				ABB.Robotics.RobotStudio.Stations.Forms.GraphicControl.UpdateAll();
				Application.DoEvents();
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "SetServiceDataName: " + ex.Message);
			}
			UndoEventData = new PathViewEventData((int)PathViews.PathViewEventData.eAction.End, jumpTo);
			SendUndoHandler();
		}

		private void SaveExampleSimulationIoSubscribtionsList(string FileName, SimulationIoSubscribtions IoList)
		{
			LgController LgController = new ObjectLogic.LgController(_Irc5Controller);
			string dir = ppSupport.AppSettings.GetRSDirectoryToLoadXmlDetails(LgController.BaseDirectory, "SimIoSubscribtions");
			InterfaceHelper.CreateDir(dir);
			string FileNameSim = Path.Combine(dir, FileName);
			// Any old file is deleted first, so the template is rewritten in full.
			InterfaceHelper.DeleteFile(FileNameSim);
			XmlSerializer serializer = new XmlSerializer(typeof(SimulationIoSubscribtions));
			StringBuilder sb = new StringBuilder();
			// Opening the writer is outside the try block, so a failure there reaches the caller.
			// A serialization failure is logged, and the writer is closed on both paths.
			TextWriter writer = new StreamWriter(FileNameSim);
			try
			{
				serializer.Serialize(writer, IoList);
				writer.Close();
			}
			catch (Exception ex)
			{
				if (writer != null)
					writer.Close();
				MainClass.OutputLog(LogMessageSeverity.Error, "SaveSimulationIoSubscribtionsList, ", ex.Message);
			}
		}
		private SimulationIoSubscribtions LoadSimulationIoSubscribtions(string FileName)
		{
			TextReader reader = null;
			try
			{
				reader = new StreamReader(FileName);
				XmlTextReader xmlTextReader = new XmlTextReader(reader);
				// With no resolver, the reader does not fetch external DTDs or entities referenced
				// by the file.
				xmlTextReader.XmlResolver = null;
				XmlSerializer serializer = new XmlSerializer(typeof(SimulationIoSubscribtions));
				SimulationIoSubscribtions response = (SimulationIoSubscribtions)serializer.Deserialize(xmlTextReader);
				reader.Close();
				return response;
			}
			catch
			{
				if (reader != null)
					reader.Close();
				return null;
			}
		}
		#region Robot Motion Part from file. Not in use anymore.
		/// <summary>
		/// For each task, pairs that task's process on and off events from SimulationEventLog. Each
		/// pair is numbered from 1, and motion items at or after the on stamp are marked in
		/// process, with their time measured from the start. Example: on at 2.0, off at 3.0, items
		/// at 1.9, 2.5, 3.0, 3.1. Item 1.9 is skipped. Items 2.5, 3.0 and 3.1 get count 1 and
		/// process times 0.5, 1.0 and about 1.1. The first item past the off stamp is also marked,
		/// ends the scan, and becomes the start index for the next pair.
		/// </summary>
		private void UpdateProcessForTCPRobotMotionLog()
		{
			if (SimulationEventLog is null)
			{
				return;
			}
			if (SimulationEventLog.Count == 0)
			{
				return;
			}
			if (_Controller == null)
			{
				return;
			}
			for (int t = 0; t < _SimulationTasks.TaskList.Count; t++)
			{
				SimulationTask SimTask = (SimulationTask)_SimulationTasks.TaskList[t];
				int ProcessCount = 0;
				SimulationProcessEventItem lastSimProc = null;
				int mFirstMotionItemIndex = 0;
				for (int i = 0; i < SimulationEventLog.Count; i++)
				{
					if (SimulationEventLog[i] is SimulationProcessEventItem)
					{
						SimulationProcessEventItem SimProc = (SimulationProcessEventItem)SimulationEventLog[i];
						if (SimProc.TaskName == SimTask.Task.Name)
						{
							if (SimProc.ProcessOn)
							{
								lastSimProc = SimProc;
							}
							else if (lastSimProc != null)
							{
								ProcessCount++;
								for (int j = mFirstMotionItemIndex; j < SimTask.MotionItemList.Count; j++)
								{
									SimulationMotionLogItem MotionItem = SimTask.MotionItemList[j];
									if (MotionItem.TimeStamp >= lastSimProc.TimeStamp)
									{
										if (MotionItem.TimeStamp <= SimProc.TimeStamp)
										{
											MotionItem.ProcessOn = true;
											MotionItem.ProcessCount = ProcessCount;
											MotionItem.ProcessTimeStamp = MotionItem.TimeStamp - lastSimProc.TimeStamp;
											lastSimProc.SetTotalTime(SimProc);
										}
										else
										{
											MotionItem.ProcessOn = true;
											MotionItem.ProcessCount = ProcessCount;
											MotionItem.ProcessTimeStamp = MotionItem.TimeStamp - lastSimProc.TimeStamp;
											lastSimProc.SetTotalTime(SimProc);
											lastSimProc = null;
											mFirstMotionItemIndex = j;
											break;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pairing as the TCP variant, applied to each task's external axes log. It does not
		/// filter events by task name and does not require _Controller.
		/// </summary>
		private void UpdateProcessForExtAxesMotionLog()
		{
			if (SimulationEventLog is null)
			{
				return;
			}
			if (SimulationEventLog.Count == 0)
			{
				return;
			}

			for (int t = 0; t < _SimulationTasks.TaskList.Count; t++)
			{
				SimulationTask SimTask = (SimulationTask)_SimulationTasks.TaskList[t];
				int ProcessCount = 0;
				SimulationProcessEventItem lastSimProc = null;
				int mFirstMotionItemIndex = 0;
				for (int i = 0; i < SimulationEventLog.Count; i++)
				{
					if (SimulationEventLog[i] is SimulationProcessEventItem)
					{
						SimulationProcessEventItem SimProc = (SimulationProcessEventItem)SimulationEventLog[i];
						if (SimProc.ProcessOn)
						{
							lastSimProc = SimProc;
						}
						else if (lastSimProc != null)
						{
							ProcessCount++;
							for (int j = mFirstMotionItemIndex; j < SimTask.ExtAxesMotionLog.Count; j++)
							{
								SimulationExtAxesMotionLogItem MotionItem = (SimulationExtAxesMotionLogItem)SimTask.ExtAxesMotionLog[j];
								if (MotionItem.TimeStamp >= lastSimProc.TimeStamp)
								{
									if (MotionItem.TimeStamp <= SimProc.TimeStamp)
									{
										MotionItem.ProcessOn = true;
										MotionItem.ProcessCount = ProcessCount;
										MotionItem.ProcessTimeStamp = MotionItem.TimeStamp - lastSimProc.TimeStamp;
										lastSimProc.SetTotalTime(SimProc);
									}
									else
									{
										MotionItem.ProcessOn = true;
										MotionItem.ProcessCount = ProcessCount;
										MotionItem.ProcessTimeStamp = MotionItem.TimeStamp - lastSimProc.TimeStamp;
										lastSimProc.SetTotalTime(SimProc);
										lastSimProc = null;
										mFirstMotionItemIndex = j;
										break;
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// For each task, the first pass saves each RAPID module named by that task's program
		/// position items to the temp folder once: .sys for system modules, .mod otherwise. The
		/// second pass finds the routine and the instruction line at BeginRow and copies the
		/// instruction name onto the item. A module or routine that cannot be found leaves the item
		/// unchanged.
		/// </summary>
		private void UpdateRapidModules()
		{
			if (SimulationEventLog is null)
			{
				return;
			}
			if (SimulationEventLog.Count == 0)
			{
				return;
			}
			if (_Controller == null)
			{
				return;
			}

			for (int t = 0; t < _SimulationTasks.TaskList.Count; t++)
			{
				SimulationTask SimTask = (SimulationTask)_SimulationTasks.TaskList[t];

				PpRapidModules SubscribedModules = new PpRapidModules();
				for (int i = 0; i < SimulationEventLog.Count; i++)
				{
					if (SimulationEventLog[i] is SimulationProgramPositionItem)
					{
						SimulationProgramPositionItem ProgPos = (SimulationProgramPositionItem)SimulationEventLog[i];
						if (ProgPos.TaskName == SimTask.Task.Name)
						{
							Module m = _Controller.Rapid.GetTask(SimTask.Task.Name).GetModule(ProgPos.ModuleName);
							if (!SubscribedModules.Contains(m.Name))
							{
								string FileName = Path.Combine(Path.GetTempPath(), m.Name + ".mod");
								if (m.IsSystem)
								{
									FileName = Path.Combine(Path.GetTempPath(), m.Name + ".sys");
								}
								// The stale copy is deleted so the file is the one just saved. The
								// path given to PpRapidModule assumes SaveToFile names the file
								// after the module with that extension.
								InterfaceHelper.DeleteFile(FileName);
								m.SaveToFile(Path.GetTempPath());
								PpRapidModule RapidModule = new PpRapidModule(m.Name, FileName);
								SubscribedModules.AddModule(RapidModule);
							}
						}
					}
				}

				for (int i = 0; i < SimulationEventLog.Count; i++)
				{
					if (SimulationEventLog[i] is SimulationProgramPositionItem)
					{
						SimulationProgramPositionItem ProgPos = (SimulationProgramPositionItem)SimulationEventLog[i];
						if (ProgPos.TaskName == SimTask.Task.Name)
						{
							PpRapidModule Module = SubscribedModules.GetModule(ProgPos.ModuleName);
							if (Module != null)
							{
								PpRapidProcedure Rproc = Module.GetProcedure(ProgPos.RoutineName);
								if (Rproc != null)
								{
									InstructionLine instLine = Rproc.GetInstructionLine(ProgPos.BeginRow);
									ProgPos.InstructionName = instLine.InstDescription.InstructionName;
								}
							}
						}
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Starts recording for rsTask. The task is added to _SimulationTasks, its mechanism's
		/// joint event is hooked once, and the time origin is cleared so the next samples set a new
		/// one. Collision listening then starts and the sink is configured. Each call adds a new
		/// SimulationTask entry; DeactivateControl replaces the container.
		/// </summary>
		private void ActivateEvents(RsTask rsTask)
		{
			// Get Task monitor
			SimulationTask SimTask = new SimulationTask(rsTask);
			_SimulationTasks.AddSimulationTask(SimTask);

			if (!_taskEventAdded.Contains(SimTask.Task))
			{
				SimTask.Task.Mechanism.JointValuesChanged += Mechanism_JointValuesChanged; 
				_taskEventAdded.Add(SimTask.Task);
			}

			_SimulationStartTimeStamp = SimulationLogHelper.Negative_Time_Stamp;
			StartListenToCollisionDetector();

			InitializeRecording(rsTask);
		}

		private void DataRecorder_Tick(object sender, DataRecorderTickEventArgs e)
		{
			// Writes the recorder tick time to the log.
			MainClass.OutputLog(LogMessageSeverity.Information, "", "DataRecorder_Tick  " + e.Time.ToString());
		}
		/// <summary>
		/// Always unhooks every joint handler. Disabling the sink and stopping the collision and
		/// event log listeners happen only when a controller object is set.
		/// </summary>
		private void DeactivateEvents()
		{
			foreach (RsTask task in _taskEventAdded)
			{
				task.Mechanism.JointValuesChanged -= Mechanism_JointValuesChanged;
			}
			_taskEventAdded.Clear();
			if (_Controller != null)
			{
				// Remove the event handling when recording stops.
				if (_SinkMotion != null)
				{
					_SinkMotion.Enabled = false;
				}
				StopListenToCollisionDetector();
				StopListernToContrllerEventLog();
			}
		}
		private void StartListenToCollisionDetector()
		{
			if (!_collisionDetectorEventEnabled)
			{
				// Subscribed once, as tracked by the flag, so StopListenToCollisionDetector can
				// remove it safely.
				CollisionDetector.Collision += CollisionDetector_Collision;
				_collisionDetectorEventEnabled = true;
			}
		}
		private void StopListenToCollisionDetector()
		{
			if (_collisionDetectorEventEnabled)
			{
				// Remove the collision event detection
				CollisionDetector.Collision -= CollisionDetector_Collision;

				_collisionDetectorEventEnabled = false;
			}
		}
		/// <summary>
		/// Stamps the collision with the sink's last time stamp, so that it lines up with recorded
		/// items when jumped to. The collision set, both parts and the event kind are kept.
		/// </summary>
		private void CollisionDetector_Collision(object sender, CollisionEventArgs e)
		{
			SimulationCollisionItem CItem = new SimulationCollisionItem(_SinkMotion.TimeStampLast,
				e.CollisionSet.Name, e.FirstPart.Name, e.SecondPart.Name, e.CollisionEvent);
			CollisionEvents.Add(CItem);
		}

		private void StartListenToControllerEventLog()
		{
			try
			{
				// Only sets the flag; StopListernToContrllerEventLog clears it.
				if (!m_listernToControllerEventEnabled)
				{
					m_listernToControllerEventEnabled = true;
				}
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "SetServiceDataName: " + ex.Message);
			}
		}
		private void StopListernToContrllerEventLog()
		{
			try
			{
				if (m_listernToControllerEventEnabled)
				{
					m_listernToControllerEventEnabled = false;
				}
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, "Simulation Log", "Unscribe VC Events: " + ex.Message);
			}
		}
		/// <summary>
		/// Marshals the controller message, with its sender and arguments, onto the thread that
		/// created invoke. EventLogMessageWritten records it there.
		/// </summary>
		private void EventLog_MessageWritten(object sender, MessageWrittenEventArgs e)
		{
			try
			{
				if (invoke.InvokeRequired)
				{
					invoke.Invoke(new EventHandler(EventLogMessageWritten), new object[] { sender, e });
				}
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "SetServiceDataName: " + ex.Message);
			}
		}
		private void EventLogMessageWritten(object sender, EventArgs e)
		{
			try
			{
				MessageWrittenEventArgs ev = (MessageWrittenEventArgs)e;
				// Stamped with the last motion sample time, so the message sorts with the nearest
				// preceding joint sample.
				SimulationEventLogItem sev = new SimulationEventLogItem(_LastSimulationTimeStamp, ev.Message);
				SimulationEventLog.Add(sev);
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "SetServiceDataName: " + ex.Message);
			}		
		}
		/// <summary>
		/// Records one SimulationMotionLogItem per joint change of a recorded task, with its time
		/// relative to the recording origin in seconds, rounded to 3 decimals. Changes during
		/// replay, and changes of mechanisms not in _SimulationTasks, are ignored.
		/// </summary>
		private void Mechanism_JointValuesChanged(object sender, EventArgs e)
		{
			if (_IsPlaying)
			{
				return;
			}
			Mechanism mechanism = (Mechanism)sender;
			SimulationTask SimTask = _SimulationTasks.GetSimulationTaskByMechanism(mechanism);
			if (SimTask == null)
			{
				return;
			}			
			double[] values = SimTask.Task.Mechanism.GetJointValues();
			double TimeStampDouble = 0;
			// Simulator time is divided by 1000 so the stamps are in seconds.
			double SimulationTimeStampDouble = Simulator.CurrentTime / 1000.0;
			if (_SimulationStartTimeStamp == SimulationLogHelper.Negative_Time_Stamp)
			{
				// While no origin is set, a sample that comes longer than the minimum section
				// offset after the task's last start restarts the section: the list is cleared and
				// the start moves to now. A sample inside the offset fixes the origin at that
				// start. Example: start 5.000, sample at 5.234 inside the offset gives 0.234.
				if (SimulationTimeStampDouble - SimTask.StartTimeStampLast > SimulationLogHelper.Minmum_MotionSection_TimeOffset)
				{
					SimTask.MotionItemList.Clear();
					SimTask.StartTimeStampLast = SimulationTimeStampDouble;
					TimeStampDouble = 0;
				}
				else
				{
					_SimulationStartTimeStamp = SimTask.StartTimeStampLast;
					SimTask.SimulationStartTimeStamp = SimTask.StartTimeStampLast;
					TimeStampDouble = Math.Round(SimulationTimeStampDouble - _SimulationStartTimeStamp, 3);
				}
			}
			else
			{
				SimTask.SimulationStartTimeStamp = _SimulationStartTimeStamp;
				TimeStampDouble = Math.Round(SimulationTimeStampDouble - _SimulationStartTimeStamp, 3);
			}
			_LastSimulationTimeStamp = TimeStampDouble;

			SimTask.Task.Mechanism.GetJointLimits(out double[] LowerLimit, out double[] UpperLimit);
			SimulationMotionLogItem lItem = new SimulationMotionLogItem(
				(double)TimeStampDouble, SimTask.Task.Name,
				values, LowerLimit, UpperLimit);
			// The index equals the item's position in MotionItemList.
			lItem.Index = SimTask.MotionItemList.Count;
			SimTask.MotionItemList.Add(lItem);
		}

		/// <summary>
		/// Adds the Collisions root even when there are no collisions. Each child is tagged to
		/// T_ROB1 with its list index and time stamp.
		/// </summary>
		private void ShowCollisions()
		{
			TreeNode topNode = new TreeNode(ResManager.GetString("TreeNode_SimulationLog_Collisions"));
			topNode.Name = TreeNodeName_Collision;
			SimulationTreeViewNodeTag tag = new SimulationTreeViewNodeTag(topNode.Name);
			topNode.Tag = tag;
			m_EventList.Nodes.Add(topNode);
			for (int i = 0; i < CollisionEvents.Count; i++)
			{
				SimulationCollisionItem CItem = (SimulationCollisionItem)CollisionEvents[i];
				TreeNode subnode = new TreeNode(CollisionEvents[i].ToString());
				SimulationTreeViewNodeTag subtag = new SimulationTreeViewNodeTag("T_ROB1", topNode.Name, topNode.Name, i, CItem.TimeStamp);
				subnode.Tag = subtag;
				topNode.Nodes.Add(subnode);
			}
		}
		/// <summary>
		/// Lists SimulationEventLog items under an Events root. Task names come from the items,
		/// except plain event log items, which are fixed to T_ROB1. Items of any other type get a
		/// default tag.
		/// </summary>
		private void ShowEvents()
		{
			TreeNode topNode = new TreeNode(ResManager.GetString("TreeNode_SimulationLog_Events"));
			topNode.Name = TreeNodeName_Events;
			SimulationTreeViewNodeTag tag = new SimulationTreeViewNodeTag(topNode.Name);
			topNode.Tag = tag;
			m_EventList.Nodes.Add(topNode);
			for (int i = 0; i < SimulationEventLog.Count; i++)
			{
				TreeNode subnode = new TreeNode(SimulationEventLog[i].ToString());
				SimulationTreeViewNodeTag subtag = new SimulationTreeViewNodeTag();
				if (SimulationEventLog[i] is SimulationEventLogItem)
				{
					SimulationEventLogItem e = (SimulationEventLogItem)SimulationEventLog[i];
					subtag = new SimulationTreeViewNodeTag("T_ROB1", topNode.Name, topNode.Name, i, e.TimeStamp);
				}
				else if (SimulationEventLog[i] is SimulationProgramPositionItem)
				{
					SimulationProgramPositionItem e = (SimulationProgramPositionItem)SimulationEventLog[i];
					subtag = new SimulationTreeViewNodeTag(e.TaskName, topNode.Name, topNode.Name, i, e.TimeStamp);

				}
				else if (SimulationEventLog[i] is SimulationIoEventItem)
				{
					SimulationIoEventItem e = (SimulationIoEventItem)SimulationEventLog[i];
					subtag = new SimulationTreeViewNodeTag(e.TaskName, topNode.Name, topNode.Name, i, e.TimeStamp);
				}
				else if (SimulationEventLog[i] is SimulationProcessEventItem)
				{
					SimulationProcessEventItem e = (SimulationProcessEventItem)SimulationEventLog[i];
					subtag = new SimulationTreeViewNodeTag(e.TaskName, topNode.Name, topNode.Name, i, e.TimeStamp);
				}
				subnode.Tag = subtag;
				topNode.Nodes.Add(subnode);
			}
		}
		/// <summary>
		/// Per-task version of ShowAllRobotMotionLog. It reads each task's MotionItemList and names
		/// the root and group nodes after that task, with the same Process and Air grouping.
		/// </summary>
		private void ShowRobotMotionLog()
		{
			if (_SimulationTasks.TaskList.Count == 0)
			{
				return;
			}
			try
			{
				for (int t = 0; t < _SimulationTasks.TaskList.Count; t++)
				{
					int lastProcCount = -1;
					int airCount = 0;
					SimulationTask SimTask = (SimulationTask)_SimulationTasks.TaskList[t];

					TreeNode topNode = new TreeNode(ResManager.GetString("TreeNode_SimulationLog_Robot_Motion") + ": " + SimTask.Task.Name);
					topNode.Name = TreeNodeName_RobotMotion + "_" + SimTask.Task.Name;
					SimulationTreeViewNodeTag tag = new SimulationTreeViewNodeTag(topNode.Name);
					topNode.Tag = tag;
					m_EventList.Nodes.Add(topNode);
					TreeNode airNode = null;
					TreeNode procNode = null;
					bool bNewProcNode = true;
					for (int i = 0; i < SimTask.MotionItemList.Count; i++)
					{
						SimulationMotionLogItem mItem = SimTask.MotionItemList[i];
						if (mItem.ProcessOn)
						{
							if (mItem.ProcessCount != lastProcCount)
							{
								bNewProcNode = true;
								lastProcCount = mItem.ProcessCount;
								procNode = new TreeNode("Process: " + lastProcCount.ToString() + " (" + SimTask.Task.Name + ")");
								procNode.Name = "Process";
								SimulationTreeViewNodeTag tag_proc = new SimulationTreeViewNodeTag(SimTask.Task.Name, topNode.Name, procNode.Name);
								procNode.Tag = tag_proc;
								topNode.Nodes.Add(procNode);
							}
							TreeNode subnode = new TreeNode(mItem.ToString());
							if (procNode != null)
							{
								SimulationTreeViewNodeTag subtag = new SimulationTreeViewNodeTag(SimTask.Task.Name, topNode.Name, procNode.Name, i, mItem.TimeStamp);
								subnode.Tag = subtag;
								procNode.Nodes.Add(subnode);
							}
						}
						else
						{

							if (bNewProcNode)
							{
								bNewProcNode = false;
								airCount++;
								airNode = new TreeNode("Air: " + airCount.ToString() + " (" + SimTask.Task.Name + ")");
								airNode.Name = "Air";
								SimulationTreeViewNodeTag tag_air = new SimulationTreeViewNodeTag(SimTask.Task.Name, topNode.Name, airNode.Name);
								airNode.Tag = tag_air;
								topNode.Nodes.Add(airNode);
							}
							TreeNode subnode = new TreeNode(mItem.ToString());
							SimulationTreeViewNodeTag subtag = new SimulationTreeViewNodeTag(SimTask.Task.Name, topNode.Name, airNode.Text, i, mItem.TimeStamp);
							subnode.Tag = subtag;
							airNode.Nodes.Add(subnode);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, "AddMotionLogToTreeView", ex.Message);
			}
		}
		/// <summary>
		/// Adds the external axes root even when it stays empty. Each task that has an external
		/// axes log adds its own nodes under it.
		/// </summary>
		private void ShowExtAxesMotionLog()
		{
			try
			{
				TreeNode topNode = new TreeNode(ResManager.GetString("TreeNode_SimulationLog_ExtAxes_Motion"));
				topNode.Name = TreeNodeName_ExtAxesMotion;
				SimulationTreeViewNodeTag tag = new SimulationTreeViewNodeTag(topNode.Name);
				topNode.Tag = tag;
				m_EventList.Nodes.Add(topNode);

				for (int t = 0; t < _SimulationTasks.TaskList.Count; t++)
				{
					SimulationTask SimTask = (SimulationTask)_SimulationTasks.TaskList[t];
					if (SimTask.HasExtAxesMotionLog)
					{
						SimTask.ShowExtAxesMotionLogItems(topNode);
					}
				}
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, "AddExtAxesMotionLogToTreeView", ex.Message);
			}
		}
		#endregion
		#region Play Buttons
		#region Private Methods
		/// <summary>
		/// Updates the state of the buttons
		/// </summary>
		/// <param name="mode"></param>
		private void pvEnablePlayControlEnableMode(PlayControlState mode)
		{
			// Enables all three buttons, then disables some per state. At start, only forward
			// stays enabled; at end, only backward. In the middle, backward and forward are
			// enabled. Playing forward leaves backward and pause enabled; playing backward leaves
			// forward and pause. With nothing to play, all are disabled.
			m_PlayBackward.Enabled = true;
			m_PlayForward.Enabled = true;
			m_PlayPause.Enabled = true;

			switch (mode)
			{
				case PlayControlState.PCS_WaitingAtStart:
					m_PlayBackward.Enabled = false;
					m_PlayPause.Enabled = false;
					break;
				case PlayControlState.PCS_WaitingAtEnd:
					m_PlayForward.Enabled = false;
					m_PlayPause.Enabled = false;
					break;
				case PlayControlState.PCS_WaitingInMiddle:
					m_PlayPause.Enabled = false;
					break;
				case PlayControlState.PCS_PlayingForward:
					m_PlayForward.Enabled = false;
					break;
				case PlayControlState.PCS_PlayingBackward:
					m_PlayBackward.Enabled = false;
					break;
				case PlayControlState.PCS_NothingToPlay:
					m_PlayBackward.Enabled = false;
					m_PlayForward.Enabled = false;
					m_PlayPause.Enabled = false;
					// Guards the reset, because the TrackBar throws for a value outside its range.
					if (m_PlayProcessTrack.Minimum >= 0 && m_PlayProcessTrack.Maximum >= 0)
					{
						m_PlayProcessTrack.Value = 0;
					}
					break;
				default:
					break;
			}
		}
		#endregion
		private void m_PlayPause_Click(object sender, EventArgs e)
		{
			pvEnablePlayControlEnableMode(PlayControlState.PCS_WaitingInMiddle);
			m_PlayTimer.Stop();
			// Clearing the flag lets joint changes be recorded again and stops the track scroll
			// from restarting the timer.
			_IsPlaying = false;
		}
		private void m_PlayForward_Click(object sender, EventArgs e)
		{
			_PlayReversed = false;
			// The direction is set before the timer starts, and the speed track value becomes the
			// tick interval in milliseconds.
			_PlayIndex = _LastMotionItemIndex;
			pvEnablePlayControlEnableMode(PlayControlState.PCS_PlayingForward);
			//Start viewing.
			m_PlayTimer.Interval = Convert.ToInt32(m_PlaySpeedTrack.Value);
			m_PlayTimer.Start();
		}
		private void m_PlayBackward_Click(object sender, EventArgs e)
		{
			_PlayReversed = true;
			_PlayIndex = _LastMotionItemIndex;
			pvEnablePlayControlEnableMode(PlayControlState.PCS_PlayingBackward);
			//Start viewing.
			m_PlayTimer.Interval = Convert.ToInt32(m_PlaySpeedTrack.Value);
			m_PlayTimer.Start();
		}

		private void m_PlayTimer_Tick(object sender, EventArgs e)
		{
			// The timer is stopped during the step, because DoEvents below can deliver another
			// tick and run this handler again. The flag is set so the jump's joint changes are not
			// recorded.
			m_PlayTimer.Stop();
			_IsPlaying = true;
			//Set the item to the next event
			string jumpTo = "JumpTo simulation item";
			UndoEventData = new PathViewEventData((int)PathViews.PathViewEventData.eAction.Start, jumpTo);
			SendUndoHandler();
			bool moreSimItems = false;
			try
			{
				if (_PlayReversed)
				{
					// A true result is treated as reaching the boundary: the state moves to
					// waiting at start or end and the timer stays stopped. A false result restarts
					// the timer and enables pause.
					moreSimItems = _SimulationTasks.JumpToPrev();
					if (moreSimItems)
					{
						pvEnablePlayControlEnableMode(PlayControlState.PCS_WaitingAtStart);
					}
				}
				else
				{
					moreSimItems = _SimulationTasks.JumpToNext();
					if (moreSimItems)
					{
						pvEnablePlayControlEnableMode(PlayControlState.PCS_WaitingAtEnd);
					}
				}

				// The progress track follows the largest motion item index among the tasks, but
				// only when that index is inside the track range.
				if (_SimulationTasks.LargestMotionItemIndex >= m_PlayProcessTrack.Minimum &&
					_SimulationTasks.LargestMotionItemIndex <= m_PlayProcessTrack.Maximum) 
				{
					m_PlayProcessTrack.Value = _SimulationTasks.LargestMotionItemIndex;
				}
				ABB.Robotics.RobotStudio.Stations.Forms.GraphicControl.UpdateAll();
				Application.DoEvents();
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, "Cutting", "Log: " + ex.ToString());
			}
			UndoEventData = new PathViewEventData((int)PathViews.PathViewEventData.eAction.End, jumpTo);
			SendUndoHandler();

			if (moreSimItems)
			{
				m_PlayTimer.Stop();
				_IsPlaying = false;
			}
			else
			{
				m_PlayTimer.Start();
				_IsPlaying = true;
				m_PlayPause.Enabled = true;
			}
		}

		private void m_PlaySpeedTrack_Scroll(object sender, EventArgs e)
		{
			// Goes through PlayInterval so the label updates and a running timer restarts with the
			// new interval.
			PlayInterval = m_PlaySpeedTrack.Value;
		}

		private void m_PlayProcessTrack_Scroll(object sender, EventArgs e)
		{
			// Moves all tasks to the chosen motion index. At either end of the track the buttons
			// switch to that end's state; in between the current state is kept, and a running
			// replay resumes.
			m_PlayTimer.Stop();
			_SimulationTasks.JumpToIndex(m_PlayProcessTrack.Value);

			if (m_PlayProcessTrack.Value == m_PlayProcessTrack.Minimum)
			{
				pvEnablePlayControlEnableMode(PlayControlState.PCS_WaitingAtStart);
			}
			if (m_PlayProcessTrack.Value == m_PlayProcessTrack.Maximum)
			{
				pvEnablePlayControlEnableMode(PlayControlState.PCS_WaitingAtEnd);
			}

			if (_IsPlaying)
			{
				m_PlayTimer.Start();
			}
		}
		#endregion
	}
}
