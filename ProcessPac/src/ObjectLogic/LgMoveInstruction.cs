/*
 * Wraps one RobotStudio move instruction and answers questions about it by resolving its argument
 * values, which are data names, against the declarations of the task that owns it: to, via and
 * circle robtargets, joint targets, tool and work object. Setting MoveInstruction derives _Task,
 * and the constructor then builds _lgTask from it, so every lookup depends on that order. On top
 * of these lookups sit storage-type and validity checks, and the rewriting of module names and
 * sync flags for referenced data in UpdateSyncReferences. Several ways of rebuilding the
 * instruction under another template pass argument values through CopyInstructionArg, and string
 * attributes are kept on the instruction under fixed keys.
 */
using System;
using System.Collections;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Math;
using ProcessPac.ppSupport;
using ProcessPac.InstTemplates;

namespace ProcessPac.ObjectLogic
{
	// Wrapper class for RsMoveInstruction class.
	
    public class LgMoveInstruction
	{
		/// <summary>
		/// Task that owns the wrapped instruction. The MoveInstruction setter recomputes it, and it
		/// serves instruction descriptions, target searches and data declaration scans.
		/// </summary>
		RsTask _Task;
		RsMoveInstruction _moveInstruction;
		/// <summary>
		/// Task helper built once in the constructor from _Task. It resolves names to robtargets,
		/// joint targets and generic data, and it decides sync flags.
		/// </summary>
		LgTask _lgTask;

		/// <summary>
		/// Attribute keys under which CutName, FreeFormPathInfo, BSplineInfo and
		/// OptimizeSettingInfo are stored on the instruction object through ObjAttributes.
		/// </summary>
		const string cKeyCutName = "ppKeyCutName";
		const string cKeyFreeFormPathInfo = "ppKeyFreeFormPathInfo";
		const string cKeyBSplineInfo = "ppKeyBSplineInfo";
		const string cKeyOptimizeSettingInfo = "ppKeyOptimizeSettingInfo";

		public RsMoveInstruction MoveInstruction
		{
			get
			{
				return _moveInstruction;
			}
			// Assigning the instruction also re-resolves _Task from it, but _lgTask is only
			// created in the constructor and is not rebuilt here.
			set
			{
				_moveInstruction = value;
				_Task = LgTask.GetRsTask(MoveInstruction);
			}
		}
		
		/// <summary>
		/// Four message slots written by GetPpInstructionArgumentDatas: a lead-in, the instruction
		/// or description concerned, the reason, and a closing hint. They only hold meaningful text
		/// after that call.
		/// </summary>
		public string[] ErrorMessage = new string[] { String.Empty, String.Empty, String.Empty, String.Empty };
		
        /// <summary>
        /// The property assignment must come first, because it fills _Task, which the LgTask
        /// constructor on the next line needs.
        /// </summary>
        public LgMoveInstruction( RsMoveInstruction MoveInstruction )
		{
			this.MoveInstruction = MoveInstruction;
			_lgTask = new LgTask( _Task );
        }

		/// <summary>
		/// Reports whether the to point is declared as a variable or a constant. It uses the first
		/// parameter in group order whose point type is TCPPoint and whose data type is robtarget,
		/// compared case-insensitively. A ReadWrite parameter gives Variable and any other access
		/// mode gives Constant; a missing description or no matching parameter also gives Constant.
		/// </summary>
		public RapidStorageType ToPointStorageType()
		{
			RsMoveInstructionDescription RsMIDescription = (RsMoveInstructionDescription)_Task.InstructionDescriptions[MoveInstruction.Name];
			if(RsMIDescription != null)
			{
				for(int gidx = 0; gidx < RsMIDescription.InstructionParameterGroups.Count; gidx++)
				{
					RsInstructionParameterGroup RsParameterGroup = RsMIDescription.InstructionParameterGroups[gidx];

					for( int idx = 0; idx < RsParameterGroup.InstructionParameters.Count; idx++ )
					{
						RsInstructionParameter RsInstructionParameter = RsParameterGroup.InstructionParameters[idx];
						if( RsInstructionParameter.PointType == RsPointType.TCPPoint && 
							RsInstructionParameter.DataType.ToLower() == "robtarget")
						{
							if(RsInstructionParameter.AccessMode == ParameterAccessMode.ReadWrite)
							{
								return RapidStorageType.Variable;
							}
							else
							{
								return RapidStorageType.Constant;
							}
						}
					}
				}
			}
		
			return RapidStorageType.Constant;
		}

		/// <summary>
		/// Same search as ToPointStorageType, but for the parameter with point type MovePoint,
		/// which SetViaPointName and GetViaPointInstArg also treat as the via point.
		/// </summary>
		public RapidStorageType ViaPointStorageType()
		{
			RsMoveInstructionDescription RsMIDescription = (RsMoveInstructionDescription)_Task.InstructionDescriptions[MoveInstruction.Name];
			if(RsMIDescription != null)
			{
				for(int gidx = 0; gidx < RsMIDescription.InstructionParameterGroups.Count; gidx++)
				{
					RsInstructionParameterGroup RsParameterGroup = RsMIDescription.InstructionParameterGroups[gidx];

					for( int idx = 0; idx < RsParameterGroup.InstructionParameters.Count; idx++ )
					{
						RsInstructionParameter RsInstructionParameter = RsParameterGroup.InstructionParameters[idx];
						if( RsInstructionParameter.PointType == RsPointType.MovePoint && 
							RsInstructionParameter.DataType.ToLower() == "robtarget")
						{
							if(RsInstructionParameter.AccessMode == ParameterAccessMode.ReadWrite)
							{
								return RapidStorageType.Variable;
							}
							else
							{
								return RapidStorageType.Constant;
							}
						}
					}
				}
			}
			
			return RapidStorageType.Constant;
		}

		/// <summary>
		/// Same search again, for the CircPoint parameter; an instruction without one reports
		/// Constant.
		/// </summary>
		public RapidStorageType CirPointStorageType()
		{		
			RsMoveInstructionDescription RsMIDescription = (RsMoveInstructionDescription)_Task.InstructionDescriptions[MoveInstruction.Name];
			if(RsMIDescription != null)
			{
				for(int gidx = 0; gidx < RsMIDescription.InstructionParameterGroups.Count; gidx++)
				{
					RsInstructionParameterGroup RsParameterGroup = RsMIDescription.InstructionParameterGroups[gidx];

					for( int idx = 0; idx < RsParameterGroup.InstructionParameters.Count; idx++ )
					{
						RsInstructionParameter RsInstructionParameter = RsParameterGroup.InstructionParameters[idx];
						if( RsInstructionParameter.PointType == RsPointType.CircPoint && 
							RsInstructionParameter.DataType.ToLower() == "robtarget")
						{
							if(RsInstructionParameter.AccessMode == ParameterAccessMode.ReadWrite)
							{
								return RapidStorageType.Variable;
							}
							else
							{
								return RapidStorageType.Constant;
							}
						}
					}
				}
			}
			
			return RapidStorageType.Constant;
		}
		
		/// <summary>
		/// Linear moves accept only a via argument that names a robtarget with a target. Joint
		/// moves also accept a named joint target. Any other motion type, a missing description or
		/// a failed lookup gives false and writes an error line naming the parent and the
		/// instruction.
		/// </summary>
		public bool ViaPointValid()
		{
			bool ViaPointIsValid = false;
			
			RsMoveInstructionDescription RsMIDescription = (RsMoveInstructionDescription)_Task.InstructionDescriptions[MoveInstruction.Name];
			if(RsMIDescription != null)
			{
				if(RsMIDescription.MotionType == MotionType.Linear)
				{
					if(pvTargetIsValid(_Task, MoveInstruction.GetViaPointArgument()) )
					{
						// A wrapper over the resolved via target receives this instruction's
						// InstructionType. The joint branch below does the same, but a via that
						// resolves only as a joint target skips this step.
						LgTarget TestPoint = new LgTarget(ViaPoint);
					
						TestPoint.InstructionType = InstructionType;
						ViaPointIsValid = true;
					}
				}
				else if(RsMIDescription.MotionType == MotionType.Joint)
				{
					if(pvTargetIsValid(_Task, MoveInstruction.GetViaPointArgument()) )
					{
						LgTarget TestPoint = new LgTarget(ViaPoint);
						TestPoint.InstructionType = InstructionType;
						ViaPointIsValid = true;
					}
					else if(pvJointTargetIsValid(_Task, MoveInstruction.GetViaPointArgument()) )
					{
						ViaPointIsValid = true;
					}
				}
			}

			if( !ViaPointIsValid )
			{
				MainClass.OutputLog( LogMessageSeverity.Error, MoveInstruction.Parent.Name + " " + MoveInstruction.Name, 
					ResManager.GetString("OUTPUT_ViaPointNOTValid"));
			}
			
			return ViaPointIsValid;
		}
		
		/// <summary>
		/// Only circular descriptions can pass, and the circle argument must name a robtarget that
		/// has a target in the task. On failure an error line is logged, just as in ViaPointValid.
		/// </summary>
		public bool CirclePointValid()
		{
			bool CircPointIsValid = false;
			
			RsMoveInstructionDescription RsMIDescription = (RsMoveInstructionDescription)_Task.InstructionDescriptions[MoveInstruction.Name];
			if(RsMIDescription != null)
			{
				if(RsMIDescription.MotionType == MotionType.Circular)
				{
					if(pvTargetIsValid(_Task, MoveInstruction.GetCirPointArgument()) )
					{
				
						LgTarget TestPoint = new LgTarget(CircPoint);
					
						TestPoint.InstructionType = InstructionType;
						CircPointIsValid = true;
					}
				}
			}
			
			if( !CircPointIsValid )
			{
				MainClass.OutputLog( LogMessageSeverity.Error, MoveInstruction.Parent.Name + " " + MoveInstruction.Name, 
					ResManager.GetString("OUTPUT_CircPointNOTValid"));
			}
			
			return CircPointIsValid;
		}
		
		/// <summary>
		/// Resolves the argument's value as a robtarget name through _lgTask and asks the given
		/// task for targets built on it; true only when at least one exists. A null argument or an
		/// empty value gives false, and any exception during the lookup is logged and also gives
		/// false.
		/// </summary>
		private bool pvTargetIsValid(RsTask Task, RsInstructionArgument InstArg)
		{
			try
			{
				if(InstArg == null)
				{
					return false;
				}
			}
			catch
			{
				return false;
			}

			try
			{
				if(InstArg.Value.Length == 0)
				{
					return false;
				}

				if(Task.FindTargetsByRobTarget(_lgTask.FindRsRobTargetByName(InstArg.Value)).Length > 0)
				{
					return true;
				}
			}
			catch(Exception MyException)
			{
				MainClass.OutputLog("Exception occured: ", MyException.Message);
		    }
			
			return false;
		}
		
		/// <summary>
		/// Joint-target counterpart of pvTargetIsValid, without exception handling. It is true only
		/// when the non-empty argument value names a joint target that _lgTask can find.
		/// </summary>
		private bool pvJointTargetIsValid(RsTask Task, RsInstructionArgument InstArg)
		{
			if(InstArg == null)
			{
				return false;
			}

			if(InstArg.Value.Length == 0)
			{
				return false;
			}

			if( _lgTask.FindJointTargetByName(InstArg.Value) != null)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// True only when the instruction description defines a Wire parameter and the
		/// instruction's Wire argument exists and is enabled. HasWireArgument checks the parameter
		/// alone.
		/// </summary>
		public bool WireArgumentOn
		{
			get
			{
				RsMoveInstructionDescription InstDescription = GetInstructionDescription(MoveInstruction);
				if(InstDescription == null)
				{
					return false;
				}
				
				// return false if instruction does not have a wire...
				if(InstDescription.FindInstructionParameter("Wire") == null)
				{
					return false;
				}
				
				// return true if wire instruction arg. is enabled
				RsInstructionArgument WireInstructionArg = LgInstruction.GetInstructionArgument(MoveInstruction, "Wire");
				if(WireInstructionArg != null && WireInstructionArg.Enabled)
				{
					return true;
				}
				else
					return false;
			}
		}
		
		/// <summary>
		/// Looks only at the description, so an instruction whose template defines a Wire parameter
		/// reports true even when that argument is disabled.
		/// </summary>
		public bool HasWireArgument
		{
			get
			{
				RsMoveInstructionDescription InstDescription = GetInstructionDescription(MoveInstruction);
				if(InstDescription == null)
				{
					return false;
				}
				
				// return false if instruction does not have a wire...
				if(InstDescription.FindInstructionParameter("Wire") == null)
				{
					return false;
				}
				else
					return true;
			}
		}
		
		/// <summary>
		/// The name is held on the to point target and read back from there through LgTarget.
		/// </summary>
		public string StoredProcessTemplateName
		{
			get
			{
				LgTarget ToPoint = new LgTarget( this.ToPoint );
				
				return ToPoint.StoredProcessTemplateName;
			}
			// Writes to the to point first, then to the circle point when there is one, otherwise
			// to the via point. Because of the early returns, a move with both circle and via
			// names updates only the circle point.
			set
			{
				LgTarget ToPoint = new LgTarget( this.ToPoint );
				ToPoint.StoredProcessTemplateName = value;
				if(HasCircPoint)
				{
					LgTarget CircPoint = new LgTarget( this.CircPoint);
					CircPoint.StoredProcessTemplateName = value;
					return;
				}
				if(HasViaPoint)
				{
					LgTarget ViaPoint = new LgTarget( this.ViaPoint );
					ViaPoint.StoredProcessTemplateName = value;
					return;
				}
			}
		}
		
		/// <summary>
		/// Delegates to LgInstruction; GetSeamName and IdentNo read their arguments through this
		/// method.
		/// </summary>
		public string GetArgumentValueByArgName(string ArgumentName)
		{
			return LgInstruction.GetArgumentValueByArgName(MoveInstruction, ArgumentName);
		}
		
		/// <summary>
		/// Returns the SeamName argument value, with its double quotes removed by PpHelper when
		/// asked. An empty value gives String.Empty whatever the flag.
		/// </summary>
		public string GetSeamName(bool RemoveDoubleQuotes)
		{
			string SeamName = GetArgumentValueByArgName("SeamName");
			if(SeamName.Length > 0)
			{
				if(RemoveDoubleQuotes)
					return PpHelper.RemoveDoubleQuotes(SeamName);
				else 
					return SeamName;
			}
			else
				return String.Empty;
		}

		/// <summary>
		/// Empty names are ignored. Other names are converted by PpHelper.RapidStringValue before
		/// being written, so GetSeamName(true) is the matching read.
		/// </summary>
		public void SetSeamName(string SeamName)
		{
			if(SeamName.Length > 0)
			{
				SetArgumentValueByArgName("SeamName", PpHelper.RapidStringValue(SeamName));
			}
		}
		
		/// <summary>
		/// Enables the named argument if needed, then writes the value. When the instruction has no
		/// argument of that name, nothing happens and no error is raised.
		/// </summary>
		public void SetArgumentValueByArgName(string ArgumentName, string ArgumentValue)
		{
			RsInstructionArgument InstructionArgument = LgInstruction.GetInstructionArgument(MoveInstruction, ArgumentName);
			if(InstructionArgument != null)
			{
				if(InstructionArgument.Enabled == false)
				{
					InstructionArgument.Enabled = true;
				}
				
				InstructionArgument.Value = ArgumentValue;
			}
		}
		
		/// <summary>
		/// Writes TargetName into the first robtarget parameter with point type MovePoint, enabling
		/// it first, and returns true; the data type must equal "robtarget" exactly here. Returns
		/// false when there is no description, no such parameter, or no argument for it.
		/// </summary>
		public bool SetViaPointName(string TargetName)
		{
			RsMoveInstructionDescription RsMIDescription = LgTask.GetRsMoveInstructionDescription(_Task, MoveInstruction.Name);
			if(RsMIDescription == null)
			{
				return false;
			}
			
			for(int gidx = 0; gidx < RsMIDescription.InstructionParameterGroups.Count; gidx++)
			{
				RsInstructionParameterGroup RsParameterGroup = RsMIDescription.InstructionParameterGroups[gidx];

				for( int idx = 0; idx < RsParameterGroup.InstructionParameters.Count; idx++ )
				{
					RsInstructionParameter RsInstructionParameter = RsParameterGroup.InstructionParameters[idx];
					if( RsInstructionParameter.DataType == "robtarget" && 
						RsInstructionParameter.PointType == RsPointType.MovePoint)
					{
						RsInstructionArgument InstructionArgument = LgInstruction.GetInstructionArgument(MoveInstruction, RsInstructionParameter.Name);
						if(InstructionArgument != null)
						{
							if(InstructionArgument.Enabled == false)
							{
								InstructionArgument.Enabled = true;
							}
				
							InstructionArgument.Value = TargetName;
							return true;
						}
					}
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Handles every robtarget parameter that has a point type and ReadWrite access. Its
		/// argument value is resolved to the first target built on it, and that robtarget's storage
		/// type is set to Variable. Names that do not resolve are skipped.
		/// </summary>
		public void SetTargetsStorageType()
		{
			RsMoveInstructionDescription RsMIDescription = LgTask.GetRsMoveInstructionDescription(_Task, MoveInstruction.Name);
			if(RsMIDescription == null)
			{
				return;
			}
			
			for(int gidx = 0; gidx < RsMIDescription.InstructionParameterGroups.Count; gidx++)
			{
				RsInstructionParameterGroup RsParameterGroup = RsMIDescription.InstructionParameterGroups[gidx];

				for( int idx = 0; idx < RsParameterGroup.InstructionParameters.Count; idx++ )
				{
					RsInstructionParameter RsInstructionParameter = RsParameterGroup.InstructionParameters[idx];
					if(		RsInstructionParameter.DataType == "robtarget" && 
							RsInstructionParameter.PointType != RsPointType.None &&
							RsInstructionParameter.AccessMode == ParameterAccessMode.ReadWrite
						)
					{
						RsInstructionArgument InstructionArgument = LgInstruction.GetInstructionArgument(MoveInstruction, RsInstructionParameter.Name);
						if(InstructionArgument != null)
						{
											
							RsTarget[] RsTs = _Task.FindTargetsByRobTarget(_lgTask.FindRsRobTargetByName(InstructionArgument.Value));
							if(RsTs.Length > 0)
							{
								RsTs[0].RobTarget.StorageType = RapidStorageType.Variable;
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Places every datum this instruction references into a RAPID module and sets its
		/// Synchronize flag from _lgTask.ShouldDataBeSynchronized. Tool and work object always go
		/// to the calibration data module. The to, circle and via robtargets, or the joint target
		/// and its via, follow their own sync-to-module setting through pvUpdateModuleName. The
		/// remaining enabled referenced arguments are then handled by data type, and any exception
		/// stops the pass and is logged as an error.
		/// </summary>
		public void UpdateSyncReferences(string ProgramModuleName, bool RealControllerMode, Hashtable UpdatedData, int SyncAsInlineDataSetting)
		{
			try
			{
				// An empty module name stored on the task falls back to the application default.
				// The calibration module below follows the same rule.
				string ProcDataModuleName = _lgTask.VcProcDataModuleName;
				if(ProcDataModuleName == String.Empty)
				{
					ProcDataModuleName = AppSettings.Global.VcSettings.DefaultProcDataModuleName;
				}

				string CalibDataModuleName = _lgTask.VcCalibDataModuleName;
				if(CalibDataModuleName == String.Empty)
				{
					CalibDataModuleName = AppSettings.Global.VcSettings.DefaultCalibDataModuleName;
				}
				
				RsToolData ToolData = this.ToolData;
				if(ToolData != null)
				{
					ToolData.ModuleName = CalibDataModuleName;
					ToolData.Synchronize = _lgTask.ShouldDataBeSynchronized(ToolData.TypeDisplayName, ToolData.Name, RealControllerMode, UpdatedData);
				}
				
				RsWorkObject WorkObject = this.WorkObject;
				if(WorkObject != null)
				{
					WorkObject.ModuleName = CalibDataModuleName;
					WorkObject.Synchronize = _lgTask.ShouldDataBeSynchronized(WorkObject.TypeDisplayName, WorkObject.Name, RealControllerMode, UpdatedData);
				}
				
				// A to point takes precedence: the joint branch runs only when no to point name is
				// present, so an instruction with both is handled as a robtarget move.
				if(HasToPoint) // check points in instruction...
				{
					LgTarget ToPoint = new LgTarget(this.ToPoint);
					
					ToPoint.SetSyncAsInlineDataSetting(SyncAsInlineDataSetting);
					pvUpdateModuleName(ToPoint, ProgramModuleName, ProcDataModuleName, CalibDataModuleName);
					
					ToPoint.Target.RobTarget.Synchronize = _lgTask.ShouldDataBeSynchronized(this.ToPoint.RobTarget.TypeDisplayName, this.ToPoint.Name, RealControllerMode, UpdatedData);
					
					// Because of the &&, CirclePointValid, which logs an error when it fails, runs
					// only when a circle point name is present. The via check below works the same
					// way.
					if(HasCircPoint && CirclePointValid())
					{
						LgTarget CircPoint = new LgTarget(this.CircPoint);
						CircPoint.SetSyncAsInlineDataSetting(SyncAsInlineDataSetting);
						pvUpdateModuleName(CircPoint, ProgramModuleName, ProcDataModuleName, CalibDataModuleName);
						
						CircPoint.Target.RobTarget.Synchronize = _lgTask.ShouldDataBeSynchronized(this.CircPoint.RobTarget.TypeDisplayName, this.CircPoint.Name, RealControllerMode, UpdatedData);
					}
					if(HasViaPoint	&& ViaPointValid())
					{
						LgTarget ViaPoint = new LgTarget(this.ViaPoint);
						ViaPoint.SetSyncAsInlineDataSetting(SyncAsInlineDataSetting);	
						pvUpdateModuleName(ViaPoint, ProgramModuleName, ProcDataModuleName, CalibDataModuleName);
						ViaPoint.Target.RobTarget.Synchronize = _lgTask.ShouldDataBeSynchronized(this.ViaPoint.RobTarget.TypeDisplayName, this.ViaPoint.Name, RealControllerMode, UpdatedData);
					}
				}
				else if(HasJointPos)
				{
					LgPpJointTarget JointTarget = new LgPpJointTarget(this.JointTarget);
							
					JointTarget.SetSyncAsInlineDataSetting(SyncAsInlineDataSetting);
					pvUpdateModuleName(JointTarget, ProgramModuleName, ProcDataModuleName, CalibDataModuleName);
					
					this.JointTarget.Synchronize = _lgTask.ShouldDataBeSynchronized(this.JointTarget.TypeDisplayName, this.JointTarget.Name, RealControllerMode, UpdatedData);
							
					// In this branch the via name is resolved as a joint target, so a via that
					// names a robtarget is left unchanged here.
					if(HasViaPoint)
					{
						RsJointTarget ViaJointTarget = this.ViaJointTarget;
						if(ViaJointTarget != null)
						{
							LgPpJointTarget PpJTarg = new LgPpJointTarget(ViaJointTarget);
							
							PpJTarg.SetSyncAsInlineDataSetting(SyncAsInlineDataSetting);
							pvUpdateModuleName(PpJTarg, ProgramModuleName, ProcDataModuleName, CalibDataModuleName);
							
							ViaJointTarget.Synchronize = _lgTask.ShouldDataBeSynchronized(ViaJointTarget.TypeDisplayName, ViaJointTarget.Name, RealControllerMode, UpdatedData);
						}
					}
				}
					
				// A null result means the instruction description is missing; ErrorMessage then
				// says so, and the argument pass is skipped.
				PpInstructionArgumentData[] PpArgData = GetPpInstructionArgumentDatas();
				if(PpArgData != null)
				{
					for(int idx = 0; idx < PpArgData.Length; idx++)
					{
						PpInstructionArgumentData ArgData = PpArgData[idx];
						
						// Point-type arguments were handled above, so only enabled arguments that
						// reference a datum and have no point type are processed here.
						if(ArgData.Enabled && ArgData.IsDataReferenced && ArgData.PointType == RsPointType.None)
						{
							if(ArgData.DataType.ToLower() == "robtarget")
							{
								// Only the first target built on the named robtarget is updated,
								// and unlike the points above its SyncAsInlineData setting is not
								// touched.
								RsTarget[] Targets = _lgTask.Task.FindTargetsByRobTarget( _lgTask.FindRsRobTargetByName(ArgData.Value) );
								if(Targets.Length > 0)
								{
									LgTarget Target = new LgTarget(Targets[0]);
									pvUpdateModuleName(Target, ProgramModuleName, ProcDataModuleName, CalibDataModuleName);

									Target.Target.RobTarget.Synchronize = _lgTask.ShouldDataBeSynchronized(Targets[0].RobTarget.TypeDisplayName, Targets[0].Name, RealControllerMode, UpdatedData);
								}
							}
							else if(ArgData.DataType.ToLower() == "jointtarget")
							{
								RsJointTarget JointTarget = _lgTask.FindJointTargetByName(ArgData.Value);
								if(JointTarget != null)
								{
									LgPpJointTarget PpJointTarget = new LgPpJointTarget(JointTarget);
									pvUpdateModuleName(PpJointTarget, ProgramModuleName, ProcDataModuleName, CalibDataModuleName);

									JointTarget.Synchronize = _lgTask.ShouldDataBeSynchronized(JointTarget.TypeDisplayName, JointTarget.Name, RealControllerMode, UpdatedData);
								}
							}
							else // all other data types
							{
								RsGenericDataDeclaration GenericDataDec = _lgTask.FindGenericDataByTypeAndName(ArgData.DataType, ArgData.Value);
								
								if(GenericDataDec != null)
								{
									GenericDataDec.Synchronize = _lgTask.ShouldDataBeSynchronized(GenericDataDec.DataType, GenericDataDec.Name, RealControllerMode, UpdatedData);

									LgGenericDataDeclaration ProcGenericdata = new LgGenericDataDeclaration(GenericDataDec);
									// Data flagged as program manager data keeps its module. For
									// other data, a sync-to-module value outside the three listed
									// cases leaves the module unchanged, whereas
									// pvUpdateModuleName moves inline data to the program module.
									if( ! ProcGenericdata.IsProgramManagerData)
									{
										switch(ProcGenericdata.SyncToModuleSetting)
										{
											case (int)ProcessPac.SyncAsReference.ModuleNameSync.SyncToProgramModule:
											ProcGenericdata.GenericDataDeclaration.ModuleName = ProgramModuleName;
											break;
							
											case (int)ProcessPac.SyncAsReference.ModuleNameSync.SyncToProcessDataModule:
											ProcGenericdata.GenericDataDeclaration.ModuleName = ProcDataModuleName;
											break;
							
											case (int)ProcessPac.SyncAsReference.ModuleNameSync.SyncToCalibDataModule:
											ProcGenericdata.GenericDataDeclaration.ModuleName = CalibDataModuleName;
											break;
										}
									}

									// special handling of updating frame for object seamgen generated on the fly
									if(ArgData.ParameterName == "RefFrame" && 
											ArgData.DataType.ToLower() == "pose")
									{
										// The initial value is recomputed from the current to
										// point on each pass, so moving the end target changes the
										// referenced pose at the next update. The three pos cases
										// below take the X, Y and Z reference vectors the same
										// way.
										LgTarget EndPoint = new LgTarget(this.ToPoint);
										GenericDataDec.InitialExpression = EndPoint.RefFrameAsPose;
									}
									else if(ArgData.ParameterName == "RefVectX" && 
											ArgData.DataType.ToLower() == "pos")
									{
										LgTarget EndPoint = new LgTarget(this.ToPoint);
										GenericDataDec.InitialExpression = EndPoint.RefVectXAsPos;
									}
									else if(ArgData.ParameterName == "RefVectY" && 
											ArgData.DataType.ToLower() == "pos")
									{
										LgTarget EndPoint = new LgTarget(this.ToPoint);
										GenericDataDec.InitialExpression = EndPoint.RefVectYAsPos;
									}
									else if(ArgData.ParameterName == "RefVectZ" && 
											ArgData.DataType.ToLower() == "pos")
									{
										LgTarget EndPoint = new LgTarget(this.ToPoint);
										GenericDataDec.InitialExpression = EndPoint.RefVectZAsPos;
									}
								}															
							}	
						}
					}
				}
			}
			catch(Exception e)
			{
				MainClass.OutputLog( LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "MoveInstruction UpdateSyncReferences: " + e.Message);
			}
		}
		
		/// <summary>
		/// Chooses the robtarget's module from the target's sync-to-module setting: program,
		/// process data or calibration data module. Any other setting moves only inline robtargets
		/// into the program module and leaves declared ones where they are.
		/// </summary>
		private void pvUpdateModuleName(LgTarget lgTarget, string ProgramModuleName, string ProcDataModuleName, string CalibDataModuleName)
		{
			switch(lgTarget.SyncToModuleSetting)
			{
				case (int)ProcessPac.SyncAsReference.ModuleNameSync.SyncToProgramModule:
					lgTarget.Target.RobTarget.ModuleName = ProgramModuleName;
					break;
        		case (int)ProcessPac.SyncAsReference.ModuleNameSync.SyncToProcessDataModule:
					lgTarget.Target.RobTarget.ModuleName = ProcDataModuleName;
					break;
				case (int)ProcessPac.SyncAsReference.ModuleNameSync.SyncToCalibDataModule:
					lgTarget.Target.RobTarget.ModuleName = CalibDataModuleName;
					break;
				default:
					if(lgTarget.Target.RobTarget.IsInline)
						lgTarget.Target.RobTarget.ModuleName = ProgramModuleName;
					break;
			}
		}

		/// <summary>
		/// Joint-target version of the robtarget overload above, with the same three cases and the
		/// same inline-only default.
		/// </summary>
		private void pvUpdateModuleName(LgPpJointTarget lgJointTarget, string ProgramModuleName, string ProcDataModuleName, string CalibDataModuleName)
		{
			switch(lgJointTarget.SyncToModuleSetting)
			{
				case (int)ProcessPac.SyncAsReference.ModuleNameSync.SyncToProgramModule:
					lgJointTarget.JointTarget.ModuleName = ProgramModuleName;
					break;
				case (int)ProcessPac.SyncAsReference.ModuleNameSync.SyncToProcessDataModule:
					lgJointTarget.JointTarget.ModuleName = ProcDataModuleName;
					break;
				case (int)ProcessPac.SyncAsReference.ModuleNameSync.SyncToCalibDataModule:
				lgJointTarget.JointTarget.ModuleName = CalibDataModuleName;
					break;
				default:
					if(lgJointTarget.JointTarget.IsInline)
						lgJointTarget.JointTarget.ModuleName = ProgramModuleName;
					break;
			}
		}

		/// <summary>
		/// Builds the per-argument data for the instruction through LgTask by comparing its
		/// arguments with its description, and records the outcome in ErrorMessage. With no
		/// description it returns null, and slot 1 names the instruction. Otherwise slot 2 starts
		/// as the argument-count message and is replaced only when LgTask reports a mismatch index
		/// of 0 or more.
		/// </summary>
		public PpInstructionArgumentData[] GetPpInstructionArgumentDatas()
		{
			ErrorMessage[0] = ResManager.GetString("MSG_SelectedMoveInstruction");
			ErrorMessage[3] = ResManager.GetString("MSG_UpdateMoveInstructionDescriptionAndOrTemplate");
			RsMoveInstructionDescription RsMIDescription = LgTask.GetRsMoveInstructionDescription(_Task, MoveInstruction.Name);
			if(RsMIDescription == null)
			{
				ErrorMessage[1] = ResManager.GetString("MSG_MissingMoveInstructionDescription") + ": " + MoveInstruction.Name;
				ErrorMessage[2] = String.Empty;
				return null;
			}
			ErrorMessage[1] = ResManager.GetString("MSG_AndInstruction") + ": " + RsMIDescription.Name;
			ErrorMessage[2] = ResManager.GetString("MSG_NotHaveSameNumberOfArguments");
			
			int ArgumentNameMisMatchIndex;
			
			RsInstructionParameter InvalidParameter;
			
			PpInstructionArgumentData[] PpArgData = LgTask.GetPpInstructionArgumentDatas(MoveInstruction.InstructionArguments, RsMIDescription, InstructionType, false, out ArgumentNameMisMatchIndex, out InvalidParameter);
			
			if(ArgumentNameMisMatchIndex >= 0)
			{
				ErrorMessage[1] = ResManager.GetString("MSG_AndInstruction") + ": " + RsMIDescription.Name;
				// An index inside the argument list points at an instruction argument whose name
				// differs from InvalidParameter; an index past the end means the instruction lacks
				// that parameter. For example, with 5 arguments, index 2 names argument 2 and the
				// parameter, while index 5 reports the parameter as missing.
				if(ArgumentNameMisMatchIndex < MoveInstruction.InstructionArguments.Count)
				{
					ErrorMessage[2] = ResManager.GetString("MSG_HasArgumentNameMissMatch") + ", Index: " + ArgumentNameMisMatchIndex.ToString()
							+ " Argument: " + MoveInstruction.InstructionArguments[ArgumentNameMisMatchIndex].Name 
							+ " and " + InvalidParameter.Name;	
				}
				else
				{
					ErrorMessage[2] = ResManager.GetString("MSG_HasArgumentNameMissMatch") + ", Index: " + ArgumentNameMisMatchIndex.ToString()
							+ " Argument: " + InvalidParameter.Name + " missing in instruction";	
				}
			}
			
			return PpArgData;
		}
		
		/// <summary>
		/// Parses the ID argument with Convert.ToSingle, which follows the current culture. An
		/// empty value or one that fails to parse gives -1, which looks the same as a stored -1.
		/// For example, "12" gives 12 and "abc" gives -1.
		/// </summary>
		public float IdentNo
		{
			get
			{
				string Value = GetArgumentValueByArgName("ID");
				if(Value.Length > 0)
				{
					float IdentNo;
					try 
					{ 
						IdentNo = Convert.ToSingle(Value); 
					} 
					catch  
					{ 
						IdentNo = -1; 
					}	// exception if string could not convert to float.
					
					return IdentNo;
				}
				else
					return -1;
			}
			// Enables the ID argument if needed and stores value.ToString(), so 3 is written as
			// "3". An instruction without an ID argument is left unchanged.
			set
			{
				RsInstructionArgument InstructionArgument = LgInstruction.GetInstructionArgument(MoveInstruction, "ID");
				if(InstructionArgument != null)
				{
					if(InstructionArgument.Enabled == false)
					{
						InstructionArgument.Enabled = true;
					}
				
					InstructionArgument.Value = value.ToString();
				}
			}
		}
		
		/// <summary>
		/// With a to point, the type is read from the to point target.
		/// </summary>
		public int InstructionType
		{
			get
			{
				if(HasToPoint)
				{
					LgTarget ToPoint = new LgTarget(this.ToPoint);
					return ToPoint.InstructionType;
				}
				else
				{
					// A move to a joint target is air: no section runs through it, and its joint
					// target is editable only for type 1 (PpInstructionArgumentData).
					return (int)PpInstructionType.PpAir;
				}
			}
			// Only instructions with a to point store a type. The circle point, or failing that
			// the via point, is updated first and the to point last; joint moves ignore the
			// assignment.
			set
			{
				if(HasToPoint)
				{
					if(HasCircPoint)
					{
						LgTarget CircPoint = new LgTarget(this.CircPoint);
						CircPoint.InstructionType = value;
					}
					else if(HasViaPoint)
					{
						LgTarget ViaPoint = new LgTarget(this.ViaPoint);
						ViaPoint.InstructionType = value;
					}
					LgTarget ToPoint = new LgTarget(this.ToPoint);
					ToPoint.InstructionType = value;
				}
			}
		}

		/// <summary>
		/// Falls back to Joint when the description is missing, whereas the private GetMotionType
		/// returns MotionType.None in that case.
		/// </summary>
		public MotionType MotionType
		{
			get
			{
				RsMoveInstructionDescription RsMIDescription = LgTask.GetRsMoveInstructionDescription(_Task, MoveInstruction.Name);
				if(RsMIDescription != null)
				{
					return RsMIDescription.MotionType;
				}
				else
				{
					return MotionType.Joint;
				}
			}
		}

		/// <summary>
		/// A null process template makes GetTemplate throw. That exception, like any other, is
		/// logged and reported as false, and the linear and circular checks below follow the same
		/// pattern.
		/// </summary>
		public bool HasJointProcTemplate
		{
			get
			{
				RsInstructionTemplate JointProcTemplate;
				try
				{
					JointProcTemplate = MoveInstruction.GetProcessTemplate().GetTemplate(MotionType.Joint);
					if(JointProcTemplate == null)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				catch(Exception e)
				{
					MainClass.OutputLog("HasJointProcTemplate", e.Message);
					return false;
				}
			}
		}

		public bool HasLinearProcTemplate
		{
			get
			{
				RsInstructionTemplate JointProcTemplate;
				try
				{
					JointProcTemplate = MoveInstruction.GetProcessTemplate().GetTemplate(MotionType.Linear);
					if(JointProcTemplate == null)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				catch(Exception e)
				{
					MainClass.OutputLog("HasLinearProcTemplate", e.Message);
					return false;
				}
			}
		}

		public bool HasCircularProcTemplate
		{
			get
			{
				RsInstructionTemplate JointProcTemplate;
				try
				{
					JointProcTemplate = MoveInstruction.GetProcessTemplate().GetTemplate(MotionType.Circular);
					if(JointProcTemplate == null)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				catch(Exception e)
				{
					MainClass.OutputLog("HasCircularProcTemplate", e.Message);
					return false;
				}
			}
		}

		/// <summary>
		/// False when the instruction has no parent, has no via argument, or its value contains an
		/// opening parenthesis. The three properties below apply the same rule to the circle, to
		/// and joint-position arguments.
		/// </summary>
		public bool HasViaPoint
		{
			get
			{
				if(MoveInstruction.Parent == null)
				{
					return false;
				}
							
				RsInstructionArgument ViaPointInstrucArg = MoveInstruction.GetViaPointArgument();
				if(ViaPointInstrucArg != null)
				{
					// For undefined output instructions the via point name is equal to "(name)"
					if(ViaPointInstrucArg.Value.Contains("("))
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				else
				{
					return false;
				}
			}
		}

		public bool HasCircPoint
		{
			get
			{
				if(MoveInstruction.Parent == null)
				{
					return false;
				}
							
				RsInstructionArgument CircPointInstrucArg = MoveInstruction.GetCirPointArgument();
				if(CircPointInstrucArg != null)
				{
					// For undefined output instructions the via point name is equal to "(name)"
					if(CircPointInstrucArg.Value.Contains("("))
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				else
				{
					return false;
				}
			}
		}

		public bool HasToPoint
		{
			get
			{
				if(MoveInstruction.Parent == null)
				{
					return false;
				}
							
				RsInstructionArgument ToPointInstrucArg = MoveInstruction.GetToPointArgument();
				if(ToPointInstrucArg != null)
				{
					// For undefined output instructions the via point name is equal to "(name)"
					if(ToPointInstrucArg.Value.Contains("("))
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				else
				{
					return false;
				}
			}
		}

		public bool HasJointPos
		{
			get
			{
				if(MoveInstruction.Parent == null)
				{
					return false;
				}
							
				RsInstructionArgument JointPosInstrucArg = MoveInstruction.GetToJointPosArgument();
				if(JointPosInstrucArg != null)
				{
					// For undefined output instructions the via point name is equal to "(name)"
					if(JointPosInstrucArg.Value.Contains("("))
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Returns the raw argument value without the parenthesis check of HasViaPoint, and expects
		/// a via argument whenever there is a parent. CircPointName, ToPointName and JointPosName
		/// behave the same way.
		/// </summary>
		public string ViaPointName
		{
			get
			{
				if(MoveInstruction.Parent == null)
				{
					return String.Empty;
				}
							
				return MoveInstruction.GetViaPointArgument().Value;
			}
		}

		public string CircPointName
		{
			get
			{
				if(MoveInstruction.Parent == null)
				{
					return String.Empty;
				}
							
				return MoveInstruction.GetCirPointArgument().Value;
			}
		}

		public string ToPointName
		{
			get
			{
				if(MoveInstruction.Parent == null)
				{
					return String.Empty;
				}
							
				return MoveInstruction.GetToPointArgument().Value;
			}
		}

		public string JointPosName
		{
			get
			{
				if(MoveInstruction.Parent == null)
				{
					return String.Empty;
				}
							
				return MoveInstruction.GetToJointPosArgument().Value;
			}
		}

		/// <summary>
		/// Unlike the name getters above, ToolName and WObjName do not check for a parent.
		/// </summary>
		public string ToolName
		{
			get
			{
				return MoveInstruction.GetToolArgument().Value;
			}
		}

		/// <summary>
		/// Finds the argument by its tooldata data type rather than by name, and requires a
		/// non-empty value. HasWobjData does the same for wobjdata.
		/// </summary>
		public bool HasToolData()
		{
			RsInstructionArgument ToolInstrucArg = GetToolDataInstArg(_Task, MoveInstruction);
			if(ToolInstrucArg == null)
			{
				return false;
			}
			else
			{
				if(ToolInstrucArg.Value.Length > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public string WObjName
		{
			get
			{
				return MoveInstruction.GetWObjArgument().Value;
			}
		}

		public bool HasWobjData()
		{
			RsInstructionArgument WobjInstrucArg = GetWobjDataInstArg(_Task, MoveInstruction);
			if(WobjInstrucArg == null)
			{
				return false;
			}
			else
			{
				if(WobjInstrucArg.Value.Length > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Resolves the via name as a robtarget and returns the first target built on it, or null.
		/// Unlike CircPoint and ToPoint, any exception during the lookup also gives null.
		/// </summary>
		public RsTarget ViaPoint
		{
			get
			{
				try
				{
					RsInstructionArgument ViaPointInstrucArg = MoveInstruction.GetViaPointArgument();
					if(ViaPointInstrucArg == null)
					{
						return null;
					}
					RsTarget[] RsTs = _Task.FindTargetsByRobTarget(_lgTask.FindRsRobTargetByName(ViaPointInstrucArg.Value));
					if(RsTs.Length > 0)
					{
						return RsTs[0];
					}
					return null;
				}
				catch
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Returns the first target for the circle name, or null when there is no argument or no
		/// target; exceptions from the lookup reach the caller.
		/// </summary>
		public RsTarget CircPoint
		{
			get
			{
				RsInstructionArgument CircPointInstrucArg = MoveInstruction.GetCirPointArgument();
				if(CircPointInstrucArg == null)
				{
					return null;
				}

				RsTarget[] RsTs = _Task.FindTargetsByRobTarget(_lgTask.FindRsRobTargetByName(CircPointInstrucArg.Value));
				if(RsTs.Length > 0)
				{
					return RsTs[0];
				}
			
				return null;
			}
		}

		public RsTarget ToPoint
		{
			get
			{
				RsInstructionArgument ToPointInstrucArg = MoveInstruction.GetToPointArgument();
				if(ToPointInstrucArg == null)
				{
					return null;
				}

				RsTarget[] RsTs = _Task.FindTargetsByRobTarget(_lgTask.FindRsRobTargetByName(ToPointInstrucArg.Value));
				if(RsTs.Length > 0)
				{
					return RsTs[0];
				}
			
				return null;
			}
		}
		
		/// <summary>
		/// Same lookup as ToPoint, reduced to a yes or no; it does not apply the parenthesis rule
		/// of HasToPoint.
		/// </summary>
		public bool ToPointValid
		{
			get
			{
				RsInstructionArgument ToPointInstrucArg = MoveInstruction.GetToPointArgument();
				if(ToPointInstrucArg == null)
				{
					return false;
				}

				if(_Task.FindTargetsByRobTarget(_lgTask.FindRsRobTargetByName(ToPointInstrucArg.Value)).Length > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Scans every jointtarget declaration of the task for an exact, case-sensitive name match
		/// with the joint-position argument. A null task or a missing argument gives false.
		/// </summary>
		public bool JointTargetValid
		{
			get
			{
				RsInstructionArgument JointPointInstrucArg = MoveInstruction.GetToJointPosArgument();
				if(JointPointInstrucArg == null)
				{
					return false;
				}

				if(_Task == null)
				{
					return false;
				}

				// Check if RsJointTarget exists with the name 
				// stored in JointPointInstrucArg.Value 
				foreach(RsJointTarget StudioData in _Task.FindDataDeclarationsByType(typeof(RsJointTarget)))
				{
					if(JointPointInstrucArg.Value == StudioData.Name)
					{
						return true;
					}

				}

				return false;
			}
		}
		
		/// <summary>
		/// Same scan as JointTargetValid, but it returns the first declaration whose name matches
		/// and has no null-task check.
		/// </summary>
		public RsJointTarget JointTarget
		{
			get
			{
				RsInstructionArgument JointPointInstrucArg = MoveInstruction.GetToJointPosArgument();
				if(JointPointInstrucArg == null)
				{
					return null;
				}

				// Check if RsJointTarget exists with the name 
				// stored in JointPointInstrucArg.Value 
				foreach(RsJointTarget StudioData in _Task.FindDataDeclarationsByType(typeof(RsJointTarget)))
				{
					if(JointPointInstrucArg.Value == StudioData.Name)
					{
						return StudioData;
					}

				}

				return null;
			}
		}
		
		/// <summary>
		/// Resolves the via argument as a joint target instead of a robtarget. Any exception gives
		/// null, which UpdateSyncReferences treats as having no via joint target.
		/// </summary>
		public RsJointTarget ViaJointTarget
		{
			get
			{
				try
				{
					RsInstructionArgument ViaPointInstrucArg = MoveInstruction.GetViaPointArgument();
					if(ViaPointInstrucArg == null)
					{
						return null;
					}

					// Check if RsJointTarget exists with the name 
					// stored in ViaPointInstrucArg.Value 
					foreach(RsJointTarget StudioData in _Task.FindDataDeclarationsByType(typeof(RsJointTarget)))
					{
						if(ViaPointInstrucArg.Value == StudioData.Name)
						{
							return StudioData;
						}

					}

					return null;
				}
				catch
				{
					return null;
				}
			}
		}
		
		/// <summary>
		/// Starts from the task's active tool and replaces it with the first tooldata declaration
		/// whose name equals the tool argument, so an unmatched or missing argument yields the
		/// active tool.
		/// </summary>
		public RsToolData ToolData
		{
			get
			{
				RsToolData ActiveToolData = _Task.ActiveTool;
				
				RsInstructionArgument ToolInstrucArg = MoveInstruction.GetToolArgument();
				if(ToolInstrucArg != null)
				{
					foreach(RsDataDeclaration ToolDataDec in _Task.FindDataDeclarationsByType(typeof(RsToolData)) )
					{
						if(ToolDataDec.Name.Equals(ToolInstrucArg.Value))
						{
							ActiveToolData = (RsToolData)ToolDataDec;
							break;
						}
					}
				}
				
				return ActiveToolData;
			}
		}
		
		/// <summary>
		/// Same rule for work objects: the task's active work object is returned unless a
		/// declaration matches the argument value exactly.
		/// </summary>
		public RsWorkObject WorkObject
		{
			get
			{
				RsWorkObject ActiveWorkObject = _Task.ActiveWorkObject;

				RsInstructionArgument WorkObjectInstrucArg = MoveInstruction.GetWObjArgument();
				if(WorkObjectInstrucArg != null)
				{
					foreach(RsDataDeclaration WorkObjectDataDec in _Task.FindDataDeclarationsByType(typeof(RsWorkObject)) )
					{
						if(WorkObjectDataDec.Name.Equals(WorkObjectInstrucArg.Value))
						{
							ActiveWorkObject = (RsWorkObject)WorkObjectDataDec;
							break;
						}
					}
				}
				
				return ActiveWorkObject;
			}
		}
		
		/// <summary>
		/// Stored as a string attribute on the instruction; an absent attribute reads as
		/// String.Empty, as do the other attribute properties below.
		/// </summary>
		public string CutName
		{
			get
			{
				return ObjAttributes.ReadString(_moveInstruction, cKeyCutName, String.Empty);
			}		
			set
			{
				ObjAttributes.WriteString(_moveInstruction, cKeyCutName, value);
			}
		}

		public string FreeFormPathInfo
		{
			get
			{
				return ObjAttributes.ReadString(_moveInstruction, cKeyFreeFormPathInfo, String.Empty);
			}		
			set
			{
				ObjAttributes.WriteString(_moveInstruction, cKeyFreeFormPathInfo, value);
			}
		}

		/// <summary>
		/// Removes only the cut name and free-form path keys; BSplineInfo and OptimizeSettingInfo
		/// stay on the instruction.
		/// </summary>
		public void RemoveCutNameAndPathInfo()
		{	
			ObjAttributes.Remove(_moveInstruction, cKeyCutName);
			ObjAttributes.Remove(_moveInstruction, cKeyFreeFormPathInfo);
		}

		public string BSplineInfo
		{
			get
			{
				return ObjAttributes.ReadString(_moveInstruction, cKeyBSplineInfo, String.Empty);
			}		
			set
			{
				ObjAttributes.WriteString(_moveInstruction, cKeyBSplineInfo, value);
			}
		}
		
						
		public string OptimizeSettingInfo
		{
			get
			{
				return ObjAttributes.ReadString(_moveInstruction, cKeyOptimizeSettingInfo, String.Empty);
			}		
			set
			{
				ObjAttributes.WriteString(_moveInstruction, cKeyOptimizeSettingInfo, value);
			}
		}		
		
		/// <summary>
		/// Rotates the reference frame of the circle point and the to point by pi radians about
		/// their local Z axis; the via point is not rotated. Two calls turn each frame by 2 pi in
		/// total, which returns it to its starting orientation.
		/// </summary>
		public void ReversePathDirection()
		{
			Vector3 RotationZ = new Vector3(0, 0, Math.PI);
			
			if(HasCircPoint)
			{
				LgTarget CircPoint = new LgTarget( this.CircPoint);
				CircPoint.RefMatrixRotateXYZ_Local(RotationZ, false);
			}
	
			if(HasToPoint)
			{
				LgTarget ToPoint = new LgTarget( this.ToPoint );
				ToPoint.RefMatrixRotateXYZ_Local(RotationZ, false);
			}
		}
		
		/// <summary>
		/// Rebuilds the instruction from the process definition registered for the given
		/// instruction type, keeping the work object, point and tool names; circular motion uses
		/// the constructor that takes a circle point. When the source has a non-empty enabled ident
		/// number, only the ident number and zone are copied; otherwise no argument values are
		/// copied. Returns null when no process is found.
		/// </summary>
		public RsMoveInstruction MoveInstructionAsType(int InstructionType)
		{
			RsMoveInstruction NewInst= null;
		
			MotionType MotionType = this.GetMotionType(_Task);

			Process PpProc = GetPpProcess(_Task);
			if(PpProc != null)
			{
				Definition PpMoveDef = PpProc.GetDefinitionByInstructionType(InstructionType);
				if(MotionType == MotionType.Circular)
				{
					NewInst = new RsMoveInstruction(_Task, PpMoveDef.DefinitionName, PpMoveDef.TemplateName, 
								WObjName, CircPointName, ToPointName, ToolName);				
				}
				else
				{
					NewInst = new RsMoveInstruction(_Task, PpMoveDef.DefinitionName, PpMoveDef.TemplateName, 
								MotionType, WObjName, ToPointName, ToolName);
				}
				
				CopyInstructionArg(_Task, this.MoveInstruction, NewInst, true, false, false, false);
			}
		
			return NewInst;

		}
		
		/// <summary>
		/// Builds a copy under InstDefinition. Joint-position moves get the joint position, then
		/// via, tool and wobj values; other moves are built from the work object, circle or motion
		/// type, to point and tool names, plus the via name. With ApplyNewProcess only the ident
		/// number, the seam name and, when an ident number is set, the zone are copied. Without it,
		/// every enabled non-point argument is copied, and disabled ones disable their
		/// counterparts. Any exception gives null.
		/// </summary>
		public RsMoveInstruction CopyWithNewInstTemplate(Definition InstDefinition, bool ApplyNewProcess)
		{
			RsMoveInstruction NewMoveInst = null;

			try
			{
				if(this.HasJointPos)
				{
					NewMoveInst = new RsMoveInstruction(_Task, InstDefinition.DefinitionName, InstDefinition.TemplateName, this.JointPosName);
				
					if(this.HasViaPoint)
					{
						RsInstructionArgument ViaPointInstrucArg = GetViaPointInstArg(_Task, NewMoveInst);
						if(ViaPointInstrucArg != null)
							ViaPointInstrucArg.Value = this.ViaPointName;
					}
		
					RsInstructionArgument ToolInstrucArg = GetToolDataInstArg(_Task, NewMoveInst);
					if(ToolInstrucArg != null && this.HasToolData())
					{
						ToolInstrucArg.Value = this.ToolName;
					}
		
					RsInstructionArgument WobjInstrucArg = GetWobjDataInstArg(_Task, NewMoveInst);
					if(WobjInstrucArg != null && this.HasWobjData())
					{
						WobjInstrucArg.Value = this.WObjName;
					}
				}
				else
				{
					if(this.HasCircPoint)
					{
						NewMoveInst = new RsMoveInstruction(_Task, InstDefinition.DefinitionName, InstDefinition.TemplateName, 
										 WObjName, CircPointName, ToPointName, ToolName);
					}
					else
					{
						NewMoveInst = new RsMoveInstruction(_Task, InstDefinition.DefinitionName, InstDefinition.TemplateName, 
										this.MotionType, WObjName, ToPointName, ToolName);
					}
		
					if(this.HasViaPoint)
					{
						RsInstructionArgument ViaPointInstrucArg = GetViaPointInstArg(_Task, NewMoveInst);
						if(ViaPointInstrucArg != null)
							ViaPointInstrucArg.Value = this.ViaPointName;
					}
				}
		
		
				// Copy values from instruction args 
				if(ApplyNewProcess)
				{
					CopyInstructionArg(_Task, this.MoveInstruction, NewMoveInst, true, false, false, true);
				}
				else
				{
					CopyInstructionArg(_Task, this.MoveInstruction, NewMoveInst, false, true, true, true);
				}
			}
			catch
			{
				NewMoveInst = null;
			}

			return NewMoveInst;
		}
		
		/// <summary>
		/// Finds the argument by its data declaration type, so it works whatever the tool argument
		/// is named; GetWobjDataInstArg does the same for wobjdata.
		/// </summary>
		private RsInstructionArgument GetToolDataInstArg(RsTask Task, RsMoveInstruction Instruction)
		{
			return LgInstruction.GetDataDeclarationArgument(Task, Instruction, "tooldata");
		}

		private RsInstructionArgument GetWobjDataInstArg(RsTask Task, RsMoveInstruction Instruction)
		{
			return LgInstruction.GetDataDeclarationArgument(Task, Instruction, "wobjdata");
		}
		
		/// <summary>
		/// Returns the argument of the first parameter with point type MovePoint in the
		/// instruction's own description. A missing description gives null, and any exception is
		/// logged and also gives null.
		/// </summary>
		private RsInstructionArgument GetViaPointInstArg(RsTask Task, RsMoveInstruction Instruction)
		{
			try
			{
				RsInstructionDescription InstructionDescription = Task.InstructionDescriptions[Instruction.Name];

				if(InstructionDescription == null)
				{
					return null;
				}

				// Search for via point parameter...
				foreach(RsInstructionParameterGroup ParameterGroup in InstructionDescription.InstructionParameterGroups)
				{
					foreach(RsInstructionParameter Parameter in ParameterGroup.InstructionParameters)
					{
						if(Parameter.PointType == RsPointType.MovePoint)
						{
							return Instruction.InstructionArguments[Parameter.Name];
						}
					}
				}
			}
			catch(Exception MyException)
			{
				MainClass.OutputLog("Exception occured: ", MyException.Message);
			}
			
			return null;
		}
		
		public Process PpProcess()
		{
			return GetPpProcess(_Task);
		}
		
		/// <summary>
		/// True when GetPpProcess finds either the instruction's own process or the default one.
		/// </summary>
		public bool HasValidPpProcess()
		{
			Process PpProc = GetPpProcess(_Task);
			if(PpProc != null)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		public string GetRsProcessTemplateName()
		{
			RsProcessTemplate RapidProcTemplate = MoveInstruction.GetProcessTemplate();
			if(RapidProcTemplate != null)
			{
				if(RapidProcTemplate.Parent is RsProcessDefinition)
				{
					RsProcessDefinition RapidProcDef = (RsProcessDefinition)RapidProcTemplate.Parent;
					return RapidProcDef.Name + "." + RapidProcTemplate.Name + "." + MoveInstruction.Name;
				}
				else
				{
					return RapidProcTemplate.Name + "." + MoveInstruction.Name;
				}
			}
			else
			{
				return "Invalid process";
			}
		}

		/// <summary>
		/// Reports the name of the process found by GetPpProcess, which may be the default process
		/// rather than the instruction's own.
		/// </summary>
		public string ProcessTemplateName()
		{
			Process PpProcess = GetPpProcess(_Task);
			if(PpProcess != null)
			{
				return PpProcess.Name;
			}
			else
			{
				return "No process found";
			}
		}

		/// <summary>
		/// Wraps the instruction's process definition, template and motion type into a Definition.
		/// It also tells that Definition whether a to point or joint position is present and
		/// whether the task's mechanism is not a Device. Returns null when there is no template,
		/// its parent is not a process definition, or the Definition is not valid.
		/// </summary>
		public Definition GetPpMoveInstDefinition()
		{
			bool IsExternalAxis = false;
			if(_Task.Mechanism.MechanismType == MechanismType.Device)
			{
				IsExternalAxis = true;
			}
				
			MotionType MotionType = this.GetMotionType(_Task);
		
			RsProcessTemplate RapidProcTemplate = MoveInstruction.GetProcessTemplate();
			if(RapidProcTemplate != null)
			{
				if(RapidProcTemplate.Parent is RsProcessDefinition)
				{
					RsProcessDefinition RapidProcDef = (RsProcessDefinition)RapidProcTemplate.Parent;

					Definition MoveInstDefinition = new Definition(	_Task, 
												RapidProcDef.Name, 
												RapidProcTemplate.Name,
												MotionType,
												HasToPoint,
												HasJointPos,
												!IsExternalAxis);
					if(MoveInstDefinition.Valid)
					{
						return MoveInstDefinition;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Uses the process definition that owns the instruction's template when it forms a valid
		/// Process. A null template, another kind of parent, an invalid process or any exception
		/// all fall back to GetDefaultPpProcess.
		/// </summary>
		private Process GetPpProcess(RsTask Task)
		{
			try
			{
				RsProcessTemplate RapidProcTemplate = MoveInstruction.GetProcessTemplate();
				if(RapidProcTemplate == null)
				{
					return GetDefaultPpProcess(Task);
				}

				if(RapidProcTemplate.Parent is RsProcessDefinition)
				{
					Process PpPro = new Process((RsProcessDefinition)RapidProcTemplate.Parent);
					if(PpPro.Valid)
					{
						return PpPro;
					}
					else
					{
						return GetDefaultPpProcess(Task);

					}
				}
				else
				{
					return GetDefaultPpProcess(Task);
				}
			}
			catch
			{
				return GetDefaultPpProcess(Task);
			}
		}
		
		/// <summary>
		/// Looks up the definition named by the configured default process template with "_2"
		/// appended, so a setting of "X" looks for "X_2". Returns null when that definition is
		/// missing or not valid.
		/// </summary>
		private static Process GetDefaultPpProcess(RsTask Task)
		{
			RsProcessDefinition RapidProcDef = LgTask.GetRsProcessDefinition(Task, AppSettings.Global.DefaultProcessTemplate + "_2");
			if(RapidProcDef != null)
			{
				Process PpPro = new Process(RapidProcDef);
				if(PpPro.Valid)
				{
					return PpPro;
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Diagnostic only: logs definition, template and motion type, logs a line for a null
		/// template, and logs nothing when the template's parent is not a process definition.
		/// </summary>
		public void PrintTemplates()
		{
			try
			{
				MotionType MotionType = GetMotionType(_Task);
		
				RsProcessTemplate RapidProcTemplate = MoveInstruction.GetProcessTemplate();
				if(RapidProcTemplate != null)
				{
					if(RapidProcTemplate.Parent is RsProcessDefinition)
					{
						RsProcessDefinition RapidProcDef = (RsProcessDefinition)RapidProcTemplate.Parent;
						MainClass.OutputLog("LgMoveInstruction", "RsProcessDefinition: " + RapidProcDef.Name + 
								" RsProcessTemplate: " + RapidProcTemplate.Name + " motionType: " + MotionType.ToString());
					}
				}
				else
				{
					MainClass.OutputLog("LgMoveInstruction", "procTmpl == null");
				}
			}
			catch
			{
				MainClass.OutputLog("LgMoveInstruction", "PrintTemplates failed");
			}
		}

		/// <summary>
		/// Builds a plain default-template instruction, choosing "MoveAbs" or "MoveExt" for joint
		/// positions by mechanism type. Speed v1000 and zone fine are written on NewMoveInst.
		/// </summary>
		public RsMoveInstruction GetAsSimpleInst()
		{
			// Only the final branch below uses the motion type; circle moves use the constructor
			// that takes a circle point.
			MotionType MotionType = GetMotionType(_Task);

			RsMoveInstruction NewMoveInst = null;
			if(HasJointPos)
			{
				if(_Task.Mechanism.MechanismType == MechanismType.Device)
				{
					NewMoveInst = new RsMoveInstruction(_Task, "MoveExt", "Default", JointPosName);					
				}
				else
				{
					NewMoveInst = new RsMoveInstruction(_Task, "MoveAbs", "Default", JointPosName);
				}
			}
			else if(HasCircPoint)
			{
				NewMoveInst = new RsMoveInstruction(_Task, "Move", "Default", WObjName, CircPointName, ToPointName, ToolName);
			}
			else
			{
				NewMoveInst = new RsMoveInstruction(_Task, "Move", "Default", MotionType, WObjName, ToPointName, ToolName);
			}
			
			// Each call wraps the new instruction in a fresh helper. Arguments that the default
			// template lacks are skipped without error.
			new LgMoveInstruction(NewMoveInst).SetArgumentValueByArgName("Speed", "v1000");
			new LgMoveInstruction(NewMoveInst).SetArgumentValueByArgName("Zone", "fine");

			return NewMoveInst;
		}		
		
		/// <summary>
		/// Rebuilds the instruction from its current process definition and template so that it
		/// picks up changes to them, then copies the old argument values by name. Returns null when
		/// the description, the definition, the template or a template for the description's motion
		/// type is missing, or on any exception.
		/// </summary>
		public RsMoveInstruction GetCopyBasedOnUpdatedTemplate()
		{
			try
			{
				RsMoveInstructionDescription RsMIDescription = LgTask.GetRsMoveInstructionDescription(_Task, MoveInstruction.Name);
				if(RsMIDescription == null)
				{
					return null;
				}
			
				// The definition is looked up by name in the task, and a name absent from
				// ProcessDefinitions ends the rebuild with null.
				if(!_Task.ProcessDefinitions.Contains(MoveInstruction.ProcessDefinitionName) )
				{
					return null;
				}
			
				RsProcessDefinition RsPD = _Task.ProcessDefinitions[MoveInstruction.ProcessDefinitionName];
				RsProcessTemplate RsPT = null;
			
				// The first template with a matching name wins.
				for(int i = 0; i < RsPD.ProcessTemplates.Count; i++)
				{
					if(RsPD.ProcessTemplates[i].Name == MoveInstruction.ProcessTemplateName)
					{
						RsPT = RsPD.ProcessTemplates[i];
						break;
					}
				}
			
				if(RsPT == null)
				{
					return null;
				}
			
				// only update the instruction if there is a valid process template
				MotionType MotionType = GetMotionType(_Task);

				if(RsPT.GetTemplate(RsMIDescription.MotionType) == null)
				{
					return null;
				}
			
				RsMoveInstruction NewInst = null;
			
				// Circular descriptions take the circle constructor. Others use the joint position
				// when one is present, or else the description's motion type with the to point.
				if(RsMIDescription.MotionType == MotionType.Circular)
				{
					NewInst = new RsMoveInstruction(_Task, 
						MoveInstruction.ProcessDefinitionName, 
						MoveInstruction.ProcessTemplateName, 
						WObjName, CircPointName, ToPointName, ToolName);
				}
				else
				{
					if(HasJointPos)
					{
						NewInst = new RsMoveInstruction(_Task, 
							MoveInstruction.ProcessDefinitionName, 
							MoveInstruction.ProcessTemplateName, 
							JointPosName);
					}
					else
					{
						NewInst = new RsMoveInstruction(_Task, 
							MoveInstruction.ProcessDefinitionName, 
							MoveInstruction.ProcessTemplateName, 
							RsMIDescription.MotionType, 
							WObjName, ToPointName, ToolName);
					}
				}
			
				for(int i = 0; i < NewInst.InstructionArguments.Count; i++)
				{
					RsInstructionArgument NewArg = NewInst.InstructionArguments[i];
				
					// only copy if there's a valid argument and not a point type
					if(MoveInstruction.InstructionArguments.Contains(NewArg.Name))
					{
						RsInstructionArgument OldArg = MoveInstruction.InstructionArguments[NewArg.Name];
						RsInstructionParameter NewParameter = RsMIDescription.FindInstructionParameter(NewArg.Name);
					
						// Arguments whose parameter is a circle, TCP or via point are left as the
						// constructor set them. Other arguments take the old value when it was
						// enabled. A disabled old argument disables the new one only when the
						// parameter is optional, so required arguments stay enabled.
						if(NewParameter != null && 
							NewParameter.PointType != RsPointType.CircPoint && 
							NewParameter.PointType != RsPointType.TCPPoint &&
							NewParameter.PointType != RsPointType.ViaPoint)
						{
							if(OldArg.Enabled)
							{
								NewArg.Enabled = true;
								NewArg.Value = OldArg.Value;
							}
							else
							{
								if(NewParameter.Optional)
								{
									NewArg.Enabled = false;
								}
							}
						}
					}				
				}
			
				return NewInst;
			}
			catch
			{
				return null;
			}
		}
		
		/// <summary>
		/// Copies argument values from FromInst to ToInst. With CopyIdentNumberOnly it returns at
		/// once unless the source has a non-empty enabled ident number or CopySeamName is set; a
		/// set ident number also turns on zone copying. pvValidDataType decides which data types
		/// pass, with CopyIdentNr standing for all remaining types, and SeamName passes by name
		/// when CopySeamName is set. Both sides' types are read from FromInst's description, and an
		/// argument missing from ToInst or of another type is skipped.
		/// </summary>
		private void CopyInstructionArg(RsTask Task, RsMoveInstruction FromInst, RsMoveInstruction ToInst, bool CopyIdentNumberOnly, bool CopySpeed, bool CopyZone, bool CopySeamName)
		{
			bool CopyAllExept_ToFrom_JointP = CopyZone;
			
			bool CopyIdentNr;
			RsInstructionDescription InstructionDescription = Task.InstructionDescriptions[FromInst.Name];
			if(InstructionDescription == null)
			{
				return;
			}
			
			if(CopyIdentNumberOnly)
			{
				if(pvIdentNoEnabled(Task, FromInst))
				{
					CopyIdentNr = false;
					CopyAllExept_ToFrom_JointP = true;
				}
				else if(CopySeamName)
				{
					CopyIdentNr = false;
				}
				else 
				{
					return;
				}
			}
			else
			{
				CopyIdentNr = true;
			}
			
			foreach(RsInstructionArgument RsInstArg in FromInst.InstructionArguments)
			{
				string DataType = LgInstruction.GetDataDeclarationArgumentType(InstructionDescription, RsInstArg);
				
				if(RsInstArg.Enabled)
				{
					if(pvValidDataType(DataType, CopyIdentNr, CopySpeed, CopyAllExept_ToFrom_JointP) || (CopySeamName && RsInstArg.Name.ToLower() == "SeamName".ToLower()))
					{
						RsInstructionArgument ToInstArg = GetInstructionArgument2(ToInst, RsInstArg.Name);

						if(ToInstArg == null)
						{
							continue;
						}
					
						string ToInstDataType = LgInstruction.GetDataDeclarationArgumentType(InstructionDescription, ToInstArg);
						
						if(DataType != ToInstDataType)
						{
							continue;
						}
					
						// Optional switches copy only their enabled state. Other optional
						// arguments are copied only when they have a value, so an empty optional
						// value leaves the target as the constructor made it. Required arguments
						// are always copied.
						if(LgInstruction.GetDataDeclarationArgumentOptional(InstructionDescription, RsInstArg))
						{
							if(DataType == "switch")
							{
								ToInstArg.Enabled = RsInstArg.Enabled;
							}
							else if(RsInstArg.Value.Length > 0)
							{
								ToInstArg.Enabled = RsInstArg.Enabled;
								ToInstArg.Value = RsInstArg.Value;
							}
						}
						else
						{
					
							ToInstArg.Enabled = RsInstArg.Enabled;
							ToInstArg.Value = RsInstArg.Value;
						}
					}
				}
				else
				{
					// Only in full-copy mode does a disabled source argument clear and disable an
					// enabled target argument of the same type, whatever that type is.
					if(!RsInstArg.Enabled && CopyIdentNr) // all other data types are set to disabled...(all except speed,zone and ident number)
					{
						RsInstructionArgument ToInstArg = GetInstructionArgument2(ToInst, RsInstArg.Name);
						if(ToInstArg != null)
						{
							if(ToInstArg.Enabled)
							{
								string ToInstDataType = LgInstruction.GetDataDeclarationArgumentType(InstructionDescription, ToInstArg);

								if(DataType == ToInstDataType)
								{
									ToInstArg.Enabled = false;
									ToInstArg.Value = String.Empty;
								}
							}
						}
					}
				}
			}
		
		}

		/// <summary>
		/// The first enabled identno argument decides: true when its value is non-empty. No enabled
		/// identno argument gives false.
		/// </summary>
		private bool pvIdentNoEnabled(RsTask Task, RsMoveInstruction FromInst)
		{
			RsInstructionDescription InstructionDescription = Task.InstructionDescriptions[FromInst.Name];
			if(InstructionDescription == null)
			{
				return false;
			}
			
			foreach(RsInstructionArgument RsInstArg in FromInst.InstructionArguments)
			{
				string DataType = LgInstruction.GetDataDeclarationArgumentType(InstructionDescription, RsInstArg);
				if(DataType == "identno" && RsInstArg.Enabled)
				{
					if(RsInstArg.Value.Length > 0)
						return true;
					else
						return false;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Decides per data type, compared case-insensitively. Tool, work object and target types
		/// never pass, identno always does, speed and zone follow their flags, and every other type
		/// follows CopyAll; an empty type never passes. For example, with CopyAll false and
		/// CopyZone true, "zonedata" passes and "num" does not.
		/// </summary>
		private bool pvValidDataType(string DataType, bool CopyAll, bool CopySpeed, bool CopyZone)
		{
			if(DataType == String.Empty)
			{
				return false;
			}
			
			switch(DataType.ToLower())
			{
				case "tooldata":
				case "wobjdata":
				case "jointtarget":
				case "robtarget":
					return false;
				case "identno":
					return true;
				case "speeddata":
					return CopySpeed;									
				case "zonedata":
					return CopyZone;
				default:
					return CopyAll;
			}
		}

		/// <summary>
		/// Returns MotionType.None when the task has no description under the instruction's name.
		/// </summary>
		private MotionType GetMotionType(RsTask Task)
		{
			RsMoveInstructionDescription RsMIDescription = (RsMoveInstructionDescription)Task.InstructionDescriptions[MoveInstruction.Name];
			if(RsMIDescription != null)
			{
				return RsMIDescription.MotionType;
			}
			else
			{
				return MotionType.None;
			}
		}
		
		/// <summary>
		/// Any exception from the argument indexer becomes null, which callers treat as a missing
		/// argument.
		/// </summary>
		private RsInstructionArgument GetInstructionArgument2(RsMoveInstruction ToInst, string ArgumentName)
		{
			try
			{
				return ToInst.InstructionArguments[ArgumentName];
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Any exception from the description lookup becomes null, which the wire properties treat
		/// as having no Wire parameter.
		/// </summary>
		private RsMoveInstructionDescription GetInstructionDescription(RsMoveInstruction MoveInstruction)
		{
			try
			{
				return LgTask.GetRsMoveInstructionDescription(_Task, MoveInstruction.Name);
			}
			catch
			{
				return null;
			}
		}
	}
}
