/*
 * Reads lead-in, lead-out and cut-direction settings from station data into plain fields, and
 * supplies shared UI helpers for the path views. LeadInOutData resolves a data name to a
 * declaration in the task's module scope or, failing that, to an expression fetched through
 * MainClass.myVc. It wraps either in an expression editor and passes it to one parser that scales
 * lengths and converts angles. ResManager reads strings, images, streams and text from one
 * embedded resource set and returns defaults instead of throwing. InterfaceHelper sizes dialogs
 * and wires standard buttons to their parent's handlers, and GraphicHelper works on open graphics
 * and tool windows and keeps one flag pairing progress-bar starts and stops.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Text;
using ProcessPac.PathViews;

namespace ProcessPac
{
	/// <summary>
	/// Class that maintains the LeadinOut Data
	/// </summary>
	public class LeadNodeData
	{
		public eLeadType Type;
		/// <summary>
		/// Set by LeadInOutData.InitClass to the stored value divided by 1000, so a stored 25
		/// becomes 0.025.
		/// </summary>
		public double Distance;
		/// <summary>
		/// Held in radians when filled by InitClass: a stored 90 becomes 90 / 180 * π ≈ 1.5708.
		/// </summary>
		public double Angle;
		/// <summary>
		/// Scaled like Distance: a stored 5 becomes 0.005.
		/// </summary>
		public double Radius;
	}

	/// <summary>
	/// Class that maintains the LeadInOut Data
	/// </summary>
	public class LeadInOutData
	{
		#region members
		/// <summary>
		/// Both nodes are created with the object so InitClass can write into them directly;
		/// components missing from the data leave their previous values in place.
		/// </summary>
		public LeadNodeData LeadIn = new LeadNodeData();
		public LeadNodeData LeadOut = new LeadNodeData();
		/// <summary>
		/// Zone and Overlap are set only from numeric components named exactly Zone and Overlap;
		/// Overlap is stored divided by 1000, so 2 becomes 0.002.
		/// </summary>
		public int Zone = 0;
		public double Overlap = 0.0;
		/// <summary>
		/// Defaults to iCW, which both IsCutDirectionClockwise and IsCutDirectionInside report as
		/// true until a cut-direction value is read.
		/// </summary>
		public eCutDirection CutDirection = eCutDirection.iCW;

		#endregion

		#region constructors
		/// <summary>
		/// Leaves every field at its default; UpdateLeadData fills them later.
		/// </summary>
		public LeadInOutData()
		{
		}

		/// <summary>
		/// Either declaration may be null, in which case that part keeps its defaults.
		/// </summary>
		public LeadInOutData(
			ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration leadGenData,
			ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration cdGenData)
		{
			InitClass(leadGenData, cdGenData);
		}
		#endregion

		#region members
		/// <summary>
		/// Loads the data named by two instruction arguments. A null argument or a blank value
		/// skips its part, so the matching fields keep their current values rather than being
		/// reset.
		/// </summary>
		public void UpdateLeadData(
			ABB.Robotics.RobotStudio.Stations.RsTask task, 
			ABB.Robotics.RobotStudio.Stations.RsInstructionArgument leadParam,
			ABB.Robotics.RobotStudio.Stations.RsInstructionArgument cutDirection)
		{
			// Both editors stay null unless a lookup succeeds, and a null editor makes InitClass
			// skip that part.
			GenericData.PpRapidExpressionEditor leadExpEditor = null;
			GenericData.PpRapidExpressionEditor cdExpEditor = null;
			
			if (leadParam != null && !string.IsNullOrWhiteSpace(leadParam.Value))
			{
				// A declaration visible from the task's module scope takes precedence; the
				// controller is asked only when this lookup finds nothing or finds data that isn't
				// generic data.
				ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration genData =
					task.FindDataDeclarationFromModuleScope(
					leadParam.Value, "") as ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration;
				if (genData != null)
				{
					leadExpEditor = new GenericData.PpRapidExpressionEditor(genData);
				}
				else
				{
					// The controller is queried with the type name leaddata; a null or empty
					// answer leaves the editor null, so the lead fields stay unchanged.
					string value = MainClass.myVc.GetGenericDataExpressionFromController(task, "leaddata", leadParam.Value);
					if (!string.IsNullOrEmpty(value))
					{
						leadExpEditor = new GenericData.PpRapidExpressionEditor(leadParam.Value, "leaddata", value);
					}
				}
			}

			if (cutDirection != null && !string.IsNullOrWhiteSpace(cutDirection.Value))
			{
				ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration genData =
					task.FindDataDeclarationFromModuleScope(
					cutDirection.Value, "") as ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration;
				if (genData != null)
				{
					cdExpEditor = new GenericData.PpRapidExpressionEditor(genData);
				}
				else
				{
					// Same fallback as for the lead data, with the type name cwdirection.
					string value = MainClass.myVc.GetGenericDataExpressionFromController(task, "cwdirection", cutDirection.Value);
					if (!string.IsNullOrEmpty(value))
					{
						cdExpEditor = new GenericData.PpRapidExpressionEditor(cutDirection.Value, "cwdirection", value);
					}
				}
			}

			InitClass(leadExpEditor, cdExpEditor);
		}

		/// <summary>
		/// Same two-step resolution as the argument overload, taking the data names directly; blank
		/// names skip their part.
		/// </summary>
		public void UpdateLeadData(ABB.Robotics.RobotStudio.Stations.RsTask task, string leadVarName, string cutDirectionVarName)
		{
			GenericData.PpRapidExpressionEditor leadExpEditor = null;
			GenericData.PpRapidExpressionEditor cdExpEditor = null;
	        
			if (!string.IsNullOrWhiteSpace(leadVarName))
			{
				ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration genData =
					task.FindDataDeclarationFromModuleScope(leadVarName, "") 
					as ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration;
				if (genData != null)
				{
					leadExpEditor = new GenericData.PpRapidExpressionEditor(genData);
				}
				else
				{
					string value = MainClass.myVc.GetGenericDataExpressionFromController(task, "leaddata", leadVarName);
					if (!string.IsNullOrEmpty(value))
					{
						leadExpEditor = new GenericData.PpRapidExpressionEditor(leadVarName, "leaddata", value);
					}
				}
			}

			if (!string.IsNullOrWhiteSpace(cutDirectionVarName))
			{
				ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration genData =
					task.FindDataDeclarationFromModuleScope(
					cutDirectionVarName, "") as ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration;
				if (genData != null)
				{
					cdExpEditor = new GenericData.PpRapidExpressionEditor(genData);
				}
				else
				{
					string value = MainClass.myVc.GetGenericDataExpressionFromController(task, "cwdirection", cutDirectionVarName);
					if (!string.IsNullOrEmpty(value))
					{
						cdExpEditor = new GenericData.PpRapidExpressionEditor(cutDirectionVarName, "cwdirection", value);
					}
				}
			}
			// Runs even when both editors are null, which then changes nothing.
			InitClass(leadExpEditor, cdExpEditor);
		}

		/// <summary>
		/// Wraps each non-null declaration in an expression editor and hands both to the
		/// editor-based parser.
		/// </summary>
		private void InitClass(
			ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration leadGenData,
			ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration cdGenData)
		{
			GenericData.PpRapidExpressionEditor leadExpEditor = null;
			if (leadGenData != null)
			{
				leadExpEditor = new GenericData.PpRapidExpressionEditor(leadGenData);
			}
			GenericData.PpRapidExpressionEditor cdExpEditor = null;
			if (cdGenData != null)
			{
				cdExpEditor = new GenericData.PpRapidExpressionEditor(cdGenData);
			}

			InitClass(leadExpEditor, cdExpEditor);
		}

		/// <summary>
		/// Parses lead components by name. Zone and Overlap need an exact name and a numeric
		/// component; every other name is routed by substring, first to LeadIn or LeadOut, then to
		/// Type, Distance, Angle or Radius. For example, a component LeadInDistance with value 10
		/// sets LeadIn.Distance to 0.01. Components matching neither node are skipped, and earlier
		/// checks win, so a name containing both LeadIn and LeadOut goes to LeadIn.
		/// </summary>
		private void InitClass(
			GenericData.PpRapidExpressionEditor leadExpEditor,
			GenericData.PpRapidExpressionEditor cdExpEditor)
		{
			if (leadExpEditor != null)
			{
				LeadNodeData leadNodeData = null;

				// Components are visited in index order, so if a name appears twice the later
				// value wins.
				for (int i = 0; i < leadExpEditor.ComponentCount; ++i)
				{
					GenericData.PpRapidDataComponent component = leadExpEditor.GetDataComponent(i);
					if (component.IsNum && component.ComponentName.CompareTo("Zone") == 0)
					{
						// Convert throws if the value can't be converted; nothing here catches it,
						// so the caller sees the exception with the fields read so far already
						// set.
						Zone = Convert.ToInt32(component.ComponentValue);
					}
					else if (component.IsNum && component.ComponentName.CompareTo("Overlap") == 0)
					{
						Overlap = Convert.ToDouble(component.ComponentValue) / 1000;
					}
					else
					{
						if (component.ComponentName.Contains("LeadIn"))
						{
							// leadNodeData is chosen afresh for every routed component, so the
							// target never carries over from one component to the next.
							leadNodeData = LeadIn;
						}
						else if (component.ComponentName.Contains("LeadOut"))
						{
							leadNodeData = LeadOut;
						}
						else
							continue;

						if (component.ComponentName.Contains("Type"))
						{
							// The integer is cast straight to eLeadType; a number with no named
							// member is stored as that raw value.
							leadNodeData.Type = (eLeadType) Convert.ToInt32(component.ComponentValue);
						}
						else if (component.ComponentName.Contains("Distance"))
						{
							leadNodeData.Distance = Convert.ToDouble(component.ComponentValue)/1000;
						}
						else if (component.ComponentName.Contains("Angle"))
						{
							// Degrees to radians: 45 gives 45 / 180 * π ≈ 0.7854.
							leadNodeData.Angle = Convert.ToDouble(component.ComponentValue) / 180 * Math.PI;
						}
						else if (component.ComponentName.Contains("Radius"))
						{
							leadNodeData.Radius = Convert.ToDouble(component.ComponentValue)/1000;
						}
					}
				}
			}
			
			// Only the first component of the cut-direction data is read and cast to
			// eCutDirection; null or empty data leaves CutDirection unchanged.
			if (cdExpEditor != null  && cdExpEditor.ComponentCount > 0)
			{
				GenericData.PpRapidDataComponent component = cdExpEditor.GetDataComponent(0);
				CutDirection = (eCutDirection)(Convert.ToInt32(component.ComponentValue));
			}
		}
		#endregion
		
		#region methods
		/// <summary>
		/// True for iCW and oCW; every other value gives false.
		/// </summary>
		public bool IsCutDirectionClockwise()
		{
			return CutDirection.Equals(eCutDirection.iCW) || CutDirection.Equals(eCutDirection.oCW);
		}
		
		/// <summary>
		/// True for iCW and iCCW, the two inside directions; the o-prefixed values give false.
		/// </summary>
		public bool IsCutDirectionInside()
		{
			return CutDirection.Equals(eCutDirection.iCW) || CutDirection.Equals(eCutDirection.iCCW);
		}

		#endregion
		
		
	}

	/// <summary>
	/// management of strings given by resource file
	/// </summary>
	public class ResManager
	{
		/// <summary>
		/// Created once for the type; the base name selects the embedded resource set in the
		/// running assembly, and string lookups follow the current UI culture.
		/// </summary>
		static System.Resources.ResourceManager _rm =
			new System.Resources.ResourceManager("ProcessPac.Resources.ppText", Assembly.GetExecutingAssembly());
		private ResManager()
		{
		}
		/// <summary>
		/// Returns the localized string, or DefaultString when the key is missing or the lookup
		/// throws, for instance when the resource set can't be found; the exception message goes to
		/// the console.
		/// </summary>
		public static string GetString(string keyName, string DefaultString)
		{
			try
			{
				if (_rm != null)
				{
					string Value = _rm.GetString(keyName);
					if (Value != null)
					{
						return Value;
					}
					else
					{
						return DefaultString;
					}
				}
				else
				{
					return DefaultString;
				}
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.Message);
				return DefaultString;
			}
		}

		/// <summary>
		/// Uses the key itself as the fallback, so a missing entry shows its key instead of an
		/// empty text.
		/// </summary>
		public static string GetString(string keyName)
		{
            return GetString(keyName, keyName);
		}

		/// <summary>
		/// Returns null when the key is missing, the lookup throws, or the stored object isn't an
		/// Image, since the failed cast is caught as well.
		/// </summary>
		public static Image GetImage(String keyName)
		{
			try
			{
				if (_rm != null)
				{
					Image Value = (Image) _rm.GetObject(keyName);
					if (Value != null)
					{
						return Value;
					}
					else
					{
						return null;
					}
				}
				else
					return null;
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.Message);
				return null;
			}
		}


		/// <summary>
		/// Returns null on any failure; otherwise the caller owns the returned stream and is
		/// responsible for disposing it.
		/// </summary>
		public static Stream GetStream(string keyName)
		{
			try
			{
				return _rm != null ? _rm.GetStream(keyName) : null;
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.Message);
				return null;
			}
		}

		/// <summary>
		/// Turns a stored byte array into a string, one char per byte with the byte's numeric
		/// value, so bytes 72 and 105 give "Hi"; no text encoding is applied. A missing key leaves
		/// bytes null, the loop throws, and the catch returns an empty string.
		/// </summary>
		public static string GetTextFile(String keyName)
		{
			try
			{
				if (_rm != null)
				{
					byte[] bytes = _rm.GetObject(keyName) as byte[];
                    string Value = "";
					for(int i=0; i< bytes.Length; i++)
					{
						Value += ((char)bytes[i]).ToString();
					}
					return Value;

				}
				else
					return "";
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.Message);
				return "";
			}
		}
	}


	/// <summary>
	/// Holds the resource keys for the path-view menus, toolbar buttons and simulation settings as
	/// constants; the private constructor keeps the class from being instantiated.
	/// </summary>
	public sealed class PathViewInterfaceHelper
	{
		//Menu
		public const string cMenuCreate = "PathView_Create";
		public const string cMenuCreateToolTip = "PathView_Create_ToolTip";
		public const string cButtonSetViewCenter = "PathView_Toolbar_SetViewCenter";
		public const string cButtonSetViewCenterHelp = "PathView_Toolbar_SetViewCenter_Help";
		public const string cMenuCreateWeld = "PathView_Create_Cutting";
		public const string cMenuCreateWeldInst = "PathView_Create_Cutting_Instruction";
		public const string cMenuCreateCut = "PathView_Create_Cut";
		public const string cMenuCreateCutInst = "PathView_Create_Cut_Instruction";
		public const string cMenuCreateAirInst = "PathView_Create_Air_Instruction";
		public const string cMenuCreateAbsJoint = "PathView_Create_AbsJoint_Instruction";
		public const string cMenuCreateSearch = "PathView_Create_Search_Instruction";
		public const string cMenuCreateActionInst = "PathView_Create_Action_Instruction";
		public const string cMenuCreateProcCall = "PathView_Create_Procedure_Call";
		public const string cMenuCreateApproachInst = "PathView_Create_Approach_Instruction";
		public const string cMenuCreateDepartInst = "PathView_Create_Depart_Instruction";
		public const string cMenuShapes = "PathView_Shapes";
		public const string cMenuShapesToolTip = "PathView_Shapes_ToolTip";
		public const string cMenuCreateCutHole = "PathView_Create_CutHole_Instruction";
		public const string cMenuCreateCutWristHole = "PathView_Create_CutWristHole_Instruction";
		public const string cMenuCreateCutRectangle = "PathView_Create_CutRectangle_Instruction";
		public const string cMenuCreateCutSlot = "PathView_Create_CutSlot_Instruction";
		public const string cMenuCreateCutHexagon = "PathView_Create_CutHexagon_Instruction";
		public const string cMenuCreateCut2DShape = "PathView_Create_Cut2DShape_Instruction";

		public const string cMenuEdit = "PathView_Edit";
		public const string cMenuEditToolTip = "PathView_Edit_Tooltip";
		public const string cMenuEditInst = "PathView_Edit_Instruction";
		public const string cMenuEditTarget = "PathView_Edit_Target";
		public const string cMenuEditJointTarget = "PathView_Edit_JointTarget";
		public const string cMenuEditRefVect = "PathView_Edit_RefVect";
		public const string cMenuEditSelectedTargets = "PathView_Edit_SelectedTargets";
		public const string cMenuEditSelectedInstructions = "PathView_Edit_SelectedInstructions";
		public const string cMenuConvertAirToWeld = "PathView_Convert_Air_To_Weld";
		public const string cMenuConvertWeldToAir = "PathView_Convert_Weld_To_Air";
		public const string cMenuConvertLinToCirc = "PathView_Convert_Linear_To_Circular";
		public const string cMenuConvertCircToLin = "PathView_Convert_Circular_To_Linear";
		public const string cMenuConvertLinToJoint = "PathView_Convert_Linear_To_Joint";
		public const string cMenuConvertJointToLin = "PathView_Convert_Joint_To_Linear";
		public const string cMenuConvertAppDepToAir = "PathView_Convert_AppDep_To_Air";
		public const string cMenuConvertAirToApp = "PathView_Convert_Air_To_Approach";
		public const string cMenuConvertAirToDep = "PathView_Convert_Air_To_Depart";
		public const string cMenuConvertToProcVia = "PathView_Convert_To_Via";
		public const string cMenuAdjustCirclePoint = "PathView_Adjust_CircPoint";
		public const string cMenuInterpolateExtAxes = "PathView_Interpolate_ExternalAxes";
		public const string cMenuOptimizeSelectedTargets = "PathView_Optimize_SelectedTargets";
		public const string cMenuEditOffset = "PathView_Edit_Offset";
		public const string cMenuEditTargetPos = "PathView_Edit_target_Pos";

		public const string cMenuEditRcsPos = "PathView_Edit_RCS_Pos";
		public const string cMenuEditRcsRot = "PathView_Edit_RCS_Rot";
		public const string cMenuEditExtAxes = "PathView_Edit_ExternalAxes";
		public const string cMenuEditStickOut = "PathView_Edit_StickOut";

		public const string cMenuReSquenceMultiMove = "PathView_Resequence_MultiMove";
		public const string cMenuCheckMultiMove = "PathView_Check_MultiMove";
		public const string cMenuShowItemInfo = "PathView_Show_ItemInfo";
		public const string cMenuSetRCSAsUCS = "PathView_Set_RCS_As_UCS";
		
		public const string cMenuJumpTo = "PathView_Menu_JumpTo";
		public const string cMenuMoveTo = "PathView_Menu_MoveTo";
		public const string cMenuCreateMultiMove = "PathView_Create_MultiMove";
		public const string cMenuExportPathSection = "PathView_Export_PathSection";
		public const string cMenuImportPathSection = "PathView_Import_PathSection";
		public const string cMenuSelectInstruction = "PathView_Select_Instructions";
		public const string cMenuEditConfig = "PathView_Edit_Config";
		public const string cMenuEditConfigToolTip = "PathView_Edit_Config_ToolTip";
		public const string cMenuEditConfigCheck = "PathView_Edit_Config_Check";
		public const string cMenuEditConfigSet = "PathView_Edit_Config_Set";
		public const string cMenuEditAppDistance = "PathView_Edit_Approach_Distance";
		public const string cMenuEditDepDistance = "PathView_Edit_Depart_Distance";
		
		//buttons
		public const string cButtonEditConfigArm = "PathView_Button_Edit_Config_Arm";
		public const string cButtonEditConfigArmHelp = "PathView_Button_Edit_Config_Arm_Help";
		public const string cButtonEditConfigWrist = "PathView_Button_Edit_Config_Wrist";
		public const string cButtonEditConfigWristHelp = "PathView_Button_Edit_Config_Wrist_Help";
		public const string cButtonEditConfigTool = "PathView_Button_Edit_Config_Tool";
		public const string cButtonEditConfigToolHelp = "PathView_Button_Edit_Config_Tool_Help";
		public const string cButtonExecJumpTo = "PathView_Button_Execute_JumpTo";
		public const string cButtonExecJumpToHelp = "PathView_Button_Execute_JumpTo_Help";
		public const string cButtonExecMoveTo = "PathView_Button_Execute_MoveTo";
		public const string cButtonExecMoveToHelp = "PathView_Button_Execute_MoveTo_Help";
		public const string cButtonExecSimulate = "PathView_Button_Execute_Simulate";
		public const string cButtonExecSimulateHelp = "PathView_Button_Execute_Simulate_Help";
		public const string cButtonExecStop = "PathView_Button_Execute_Stop";
		public const string cButtonExecStopHelp = "PathView_Button_Execute_Stop_Help";

		public const string cMenuSimulationSetting = "PathView_Simulation_Setting";
		public const string cMenuSimulationSettingToolTip = "PathView_Simulation_Setting_ToolTip";
		public const string cMenuSimulationSettingUseLog = "PathView_Simulation_Setting_Use_Log";
		public const string cMenuSimulationSettingUseViewer = "PathView_Simulation_Setting_Use_Viewer";
		public const string cMenuSimulationSettingUseAutoJumpTo = "PathView_Simulation_Setting_Use_AutoJumpTo";


		/// <summary>
		/// Close, delete and sync entries; cMenuSyncToVC is the only key in this class without the
		/// PathView_ prefix.
		/// </summary>
		public const string cMenuClosePath = "PathView_Close_Path";
		public const string cMenuCloseAll = "PathView_Close_Path_All";
		public const string cMenuDeleteItem = "PathView_Delete_Item";
		public const string cMenuSyncToVC = "Menu_Synchronize_To_VC";

		private PathViewInterfaceHelper()
		{
		}
	}

	/// <summary>
	/// Static helpers for dialog layout, localized labels, command buttons and file-system calls;
	/// the private constructor keeps it from being instantiated.
	/// </summary>
	public sealed class InterfaceHelper
	{
		private InterfaceHelper()
		{
		}

        /// <summary>
        /// Applies layout preset 1, giving a 300×400 form.
        /// </summary>
        public static void FormSettings(System.Windows.Forms.Form Form)
		{
			FormSettings(Form, 1);
		}

		/// <summary>
		/// Size picks a preset: 1 gives 300×400, 2 gives 300×475 with the height cap raised to 800,
		/// 3 gives 700×700 capped at 700×800, and any other number gives 300×450. The 600×600
		/// maximum is set first so presets 2 and 3 can override it. The form gets a size grip but
		/// no control box, stays out of the taskbar, and uses manual start position, so its
		/// Location decides where it opens.
		/// </summary>
		public static void FormSettings(System.Windows.Forms.Form Form, int Size)
		{

			Form.MinimumSize = new System.Drawing.Size(100, 100);
			Form.MaximumSize = new System.Drawing.Size(600, 600);
			switch (Size)
			{
				case 1:
					Form.Size = new System.Drawing.Size(300, 400);
					break;
				case 2:
					Form.Size = new System.Drawing.Size(300, 475);
					Form.MaximumSize = new System.Drawing.Size(600, 800);
					break;
				case 3:
					Form.Size = new System.Drawing.Size(700, 700);
					Form.MaximumSize = new System.Drawing.Size(700, 800);
					break;
				default:
					Form.Size = new System.Drawing.Size(300, 450);
					break;
			}
			Form.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			Form.MinimizeBox = false;
			Form.MaximizeBox = false;
			Form.ControlBox = false;
			Form.ShowInTaskbar = false;
			Form.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			Form.BackColor = System.Drawing.SystemColors.Control;
		}

        public static int BottomBorder
        {
            get
            {
                return 12;
            }
        }

        /// <summary>
        /// Each label property below looks its key up on every get, so it follows the current UI
        /// culture and shows the key itself when the entry is missing.
        /// </summary>
        public static string TextRelativeModification
        {
            get
            {
                return ResManager.GetString("RELATIVE_MODIFICATION");
            }
        }
        public static string TextPositionXYZ
        {
            get
            {
				return ResManager.GetString("TextPositionXYZ");
            }
        }
        public static string TextRotationXYS
        {
            get
            {
				return ResManager.GetString("TextRotationXYS");
            }
        }
        public static string TextAngle
        {
            get
            {
				return ResManager.GetString("TextAngle");
            }
        }

        public static string TextApplyOnProcInst
        {
            get
            {
                return ResManager.GetString("TextApplyOnProcInst");
            }
        }
        public static string TextApplyOn
        {
            get
            {
                return ResManager.GetString("TextApplyOn");
            }
        }
        public static string TextInstruction
        {
            get
            {
                return ResManager.GetString("TextInstruction");
            }
        }
        public static string TextSeamName
        {
            get
            {
                return ResManager.GetString("TextSeamName");
            }
        }
        public static string TextProcess
        {
			get
            {
				return ResManager.GetString("TextProcess");
            }
        }
        public static string TextTemplate
        {
			get
            {
				return ResManager.GetString("TextTemplate");
            }
        }
        public static string TextAddApproach
        {
			get
            {
				return ResManager.GetString("TextAddApproach");
            }
        }
        public static string TextAddDepart
        {
			get
            {
				return ResManager.GetString("TextAddDepart");
            }
        }
        public static string TextDistance
        {
			get
            {
				return ResManager.GetString("TextDistance");
            }
        }
        public static string TextAfter
        {
			get
            {
				return ResManager.GetString("TextAfter");
            }
        }
        public static string TextDataInput
        {
			get
            {
				return ResManager.GetString("TextDataInput");
            }
        }
        public static string TextTargetsSettings
        {
			get
            {
				return ResManager.GetString("TextTargetSettings");
            }
        }
        public static string TextLinkToTargetRef
        {
			get
            {
				return ResManager.GetString("TextLinkToTargetRef");
            }
        }
        public static string TextEnable
        {
			get
            {
				return ResManager.GetString("TextEnable");
            }
        }
        public static string TextAlign
        {
			get
            {
				return ResManager.GetString("TextAlign");
            }
        }
        public static string Textrotation
        {
			get
            {
				return ResManager.GetString("Textrotation");
            }
        }
        public static string TextRotateAround
        {
			get
            {
				return ResManager.GetString("TextRotateAround");
            }
        }
        public static string Textvector
        {
			get
            {
				return ResManager.GetString("Textvector");
            }
        }
        public static string TextSet
        {
			get
            {
				return ResManager.GetString("TextSet");
            }
        }
        public static string TextNormalVector
        {
			get
            {
				return ResManager.GetString("TextNormalVector");
            }
        }
        public static string TextInvert
        {
			get
            {
				return ResManager.GetString("TextInvert");
            }
        }
        public static string TextWeldStart
        {
			get
            {
				return ResManager.GetString("TextWeldStart");
            }
        }
        public static string TextWeldEnd
        {
			get
            {
				return ResManager.GetString("TextWeldEnd");
            }
        }
        public static string TextBasePlate
        {
			get
            {
				return ResManager.GetString("TextBasePlate");
            }
        }
        public static string TextCorner
        {
			get
            {
				return ResManager.GetString("TextCorner");
            }
        }
        public static string TextBasePlateNormal
        {
			get
            {
				return ResManager.GetString("TextBasePlateNormal");
            }
        }
        public static string TextSearchVector
        {
			get
            {
				return ResManager.GetString("TextSearchVector");
            }
        }
        public static string TextStartCircle
        {
			get
            {
				return ResManager.GetString("TextStartCircle");
            }
        }
        public static string TextEndCircle
        {
			get
            {
				return ResManager.GetString("TextEndCircle");
            }
        }
        public static string TextPreviousPosition
        {
			get
            {
				return ResManager.GetString("TextPreviousPosition");
            }
        }
        public static string TextToPoint
        {
			get
            {
				return ResManager.GetString("TextToPoint");
            }
        }
        public static string TextCircPoint
        {
			get
            {
				return ResManager.GetString("TextCircPoint");
            }
        }
        public static string TextImportReferencePos
        {
			get
            {
				return ResManager.GetString("TextImportReferencePos");
            }
        }

		public static string TextApplicationName
		{
			get
			{
				return ResManager.GetString("TOPMENU_ARCWELD_APPNAME");
			}
		}
	
	/// <summary>
	/// Maps 0, 1 and 2 to x, y and z; any other index, negative ones included, falls back to x.
	/// </summary>
	public static string TextVectorIndex(int Index)
		{
			switch (Index)
			{
				case 0:
					return "x";
				case 1:
					return "y";
				case 2:
					return "z";
				default:
					return "x";
			}
		}

        /// <summary>
        /// Sets up a 66×29 command button. A non-negative anchorStyle is cast straight to
        /// AnchorStyles flags, so 5 gives Top|Left; a negative one gives Right|Top. ButtonType
        /// selects the text and click handler from COMMAND_TYPE; an unknown type keeps the size and
        /// anchor but changes nothing else.
        /// </summary>
        public static void DefineButton(System.Windows.Forms.Control parentControl, 
			System.Windows.Forms.Button Button, int ButtonType, int anchorStyle)
		{
			Button.Size = new System.Drawing.Size(66, 29);

			if (anchorStyle >= 0)
			{
				Button.Anchor = (System.Windows.Forms.AnchorStyles) anchorStyle;
			}
			else
			{
				Button.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
			}

			// Handlers are attached only when the parent implements CommonUCInterface or
			// CommonFormInterface, the first taking precedence; for any other parent the buttons
			// get their text but no click handler.
			CommonUCInterface tmpCommonUCInterface = parentControl as CommonUCInterface;
			CommonFormInterface tmpCommonFormInterface = parentControl as CommonFormInterface;

			switch (ButtonType)
			{
				// Add always ends up anchored Left|Top, overriding whatever anchorStyle set.
				case COMMAND_TYPE.COMMAND_BUTTON_ADD:
					Button.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top;
					Button.Text = ResManager.GetString("COMMAND_BUTTON_TEXT_ADD");
					break;
				case COMMAND_TYPE.COMMAND_BUTTON_OK:
					Button.Text = ResManager.GetString("COMMAND_BUTTON_TEXT_OK");
					if (tmpCommonUCInterface != null)
						Button.Click += 
							new EventHandler(tmpCommonUCInterface.m_OK_Click);
					else if (tmpCommonFormInterface != null)
						Button.Click += 
							new EventHandler(tmpCommonFormInterface.m_OK_Click);
					break;
				case COMMAND_TYPE.COMMAND_BUTTON_APPLY:
					Button.Text = ResManager.GetString("COMMAND_BUTTON_TEXT_APPLY");
					if (tmpCommonUCInterface != null)
						Button.Click += 
							new EventHandler(tmpCommonUCInterface.m_Apply_Click);
					else if (tmpCommonFormInterface != null)
						Button.Click += 
							new EventHandler(tmpCommonFormInterface.m_Apply_Click);
					break;
				case COMMAND_TYPE.COMMAND_BUTTON_CLOSE:
					Button.Text = ResManager.GetString("COMMAND_BUTTON_TEXT_CLOSE");
					if (tmpCommonUCInterface != null)
						Button.Click += 
							new EventHandler(tmpCommonUCInterface.m_Close_Click);
					else if (tmpCommonFormInterface != null)
						Button.Click += 
							new EventHandler(tmpCommonFormInterface.m_Close_Click);
					break;
				case COMMAND_TYPE.COMMAND_BUTTON_CANCEL:
					Button.Text = ResManager.GetString("COMMAND_BUTTON_TEXT_CANCEL");
					if (tmpCommonUCInterface != null)
						Button.Click += 
							new EventHandler(tmpCommonUCInterface.m_Cancel_Click);
					else if (tmpCommonFormInterface != null)
						Button.Click += 
							new EventHandler(tmpCommonFormInterface.m_Cancel_Click);
					break;
				// Invert, Modify and sync-to-station get no click handler here; Modify also starts
				// disabled.
				case COMMAND_TYPE.COMMAND_BUTTON_INVERT:
					Button.Text = InterfaceHelper.TextInvert;
					break;
				case COMMAND_TYPE.COMMAND_BUTTON_MODIFY:
					Button.Text = ResManager.GetString("COMMAND_BUTTON_TEXT_MODIFY");
					Button.Enabled = false;
					break;
				case COMMAND_TYPE.COMMAND_BUTTON_PRESENT:
					Button.Text = ResManager.GetString("COMMAND_BUTTON_TEXT_PRESENT");
					if (tmpCommonUCInterface != null)
						Button.Click += 
							new EventHandler(tmpCommonUCInterface.m_Present_Click);
					else if (tmpCommonFormInterface != null)
						Button.Click += 
							new EventHandler(tmpCommonFormInterface.m_Present_Click);
					break;
				// Nailed becomes a 21-wide image-only button showing image 0, which appears only
				// if the button has an image list assigned.
				case COMMAND_TYPE.COMMAND_BUTTON_NAILED:
					Button.Width = 21;
					Button.Text = "";
					Button.ImageIndex = 0;
					if (tmpCommonUCInterface != null)
						Button.Click += 
							new EventHandler(tmpCommonUCInterface.m_Nailed_Click);
					else if (tmpCommonFormInterface != null)
						Button.Click +=
							new EventHandler(tmpCommonFormInterface.m_Nailed_Click);

					break;
				// Widened to 140 to fit its longer text.
				case COMMAND_TYPE.COMMAND_BUTTON_SYNC_TO_STATION:
					Button.Width = 140;
					Button.Text = ResManager.GetString("COMMAND_BUTTON_SYNC_TO_STATION");
					break;
				
			}
		}
		
		/// <summary>
		/// Creates the directory and any missing parents; an existing directory is not an error,
		/// and failures are logged rather than thrown.
		/// </summary>
		public static void CreateDir(string DirName)
		{
			try
			{
				System.IO.Directory.CreateDirectory(DirName);
			}
			catch (System.Exception e)
			{
				MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, ResManager.GetString(
					"OUTPUT_CreateDirectory") + ", ", e.Message);
			}		
		}
		/// <summary>
		/// Clears the file's attributes first so a read-only file can still be deleted; a missing
		/// file is a no-op and failures are logged rather than thrown.
		/// </summary>
		public static void DeleteFile(string FileName)
		{
			try
			{
				if (System.IO.File.Exists(FileName))
				{
					System.IO.File.SetAttributes(FileName, System.IO.FileAttributes.Normal);
					System.IO.File.Delete(FileName);
				}
			}
			catch(System.Exception e)
			{
				MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, ResManager.GetString(
					"OUTPUT_DeleteFile") + ", ", e.Message);
			}
		}

		
	}


	/// <summary>
	/// Static helpers over the environment's window list: graphics views, tool windows and the
	/// shared progress pane.
	/// </summary>
	public sealed class GraphicHelper
	{
	  private GraphicHelper()
	  {}

		/// <summary>
		/// Returns the control of the first window hosting a graphics view, or null when none is
		/// open.
		/// </summary>
		public static ABB.Robotics.RobotStudio.Stations.Forms.GraphicControl GetGraphicControl()
		{
			foreach(ABB.Robotics.RobotStudio.Environment.Window w in ABB.Robotics.RobotStudio.Environment.UIEnvironment.Windows)
			{
				if(w.Control is ABB.Robotics.RobotStudio.Stations.Forms.GraphicControl)
					return (ABB.Robotics.RobotStudio.Stations.Forms.GraphicControl) w.Control;
			}
			return null;
		}


	  /// <summary>
	  /// Recentres every graphics view that can take focus; views that can't are skipped without
	  /// error.
	  /// </summary>
	  public static void SetViewCenter(ABB.Robotics.Math.Vector3 ViewCenter)
	  {
		  foreach(ABB.Robotics.RobotStudio.Environment.Window w in ABB.Robotics.RobotStudio.Environment.UIEnvironment.Windows)
		  {
			  if(w.Control is ABB.Robotics.RobotStudio.Stations.Forms.GraphicControl)
			  {
				  ABB.Robotics.RobotStudio.Stations.Forms.GraphicControl gc = (ABB.Robotics.RobotStudio.Stations.Forms.GraphicControl) w.Control;
				  if(gc.CanFocus)
					  gc.ViewCenter(ViewCenter, 0.15f);
			  }
		  }
      }

      /// <summary>
      /// Removes every tool window registered under windowsID; errors are logged instead of thrown.
      /// </summary>
      public static void RemoveWindowsByID(object windowsID)
      {
          try
          {
              foreach (ABB.Robotics.RobotStudio.Environment.ToolWindow toolWindow in
                  ABB.Robotics.RobotStudio.Environment.UIEnvironment.Windows.FindWindows<ABB.Robotics.RobotStudio.Environment.ToolWindow>(windowsID))
              {
                  ABB.Robotics.RobotStudio.Environment.UIEnvironment.Windows.Remove(toolWindow);
              }
          }
          catch (System.Exception e)
          {
              MainClass.OutputLog("Exception occured: ", e.Message);
          }
      }

      /// <summary>
      /// Removes all tool windows sharing tw's Id, not only tw itself; a null tw fails on tw.Id and
      /// is logged like any other error.
      /// </summary>
      public static void RemoveWindowsByObject(ABB.Robotics.RobotStudio.Environment.ToolWindow tw)
      {
          try
          {
              foreach (ABB.Robotics.RobotStudio.Environment.ToolWindow toolWindow in
                  ABB.Robotics.RobotStudio.Environment.UIEnvironment.Windows.FindWindows<ABB.Robotics.RobotStudio.Environment.ToolWindow>(tw.Id))
              {
                  ABB.Robotics.RobotStudio.Environment.UIEnvironment.Windows.Remove(toolWindow);
              }
          }
          catch (System.Exception e)
          {
              MainClass.OutputLog("Exception occured: ", e.Message);
          }
      }

      /// <summary>
      /// Shared by all callers: repeated starts or stops are no-ops, and one caller's stop ends a
      /// bar another caller started.
      /// </summary>
      static bool _processBarStarted = false;
      public static void StartProgressBar()
      {
        if (_processBarStarted == false)
        {
          Common.ThreadedProgressPane.StartProgressBar();
          _processBarStarted = true;
        }
      }

      public static void StopProgressBar()
      {
        if (_processBarStarted == true)
        {
          Common.ThreadedProgressPane.StopProgressBar();
          _processBarStarted = false;
        }
      }
      
	}

}
