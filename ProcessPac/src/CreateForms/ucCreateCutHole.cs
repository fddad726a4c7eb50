/*
 * Builds a circular hole cut from three points on its rim and turns it into a preview and either a
 * cut move instruction or a joint-target move. UpdateMatrix fits a circle through the points,
 * aligns its normal with the first point's Z axis to choose the cut direction, and stores radius,
 * center and frame in fields and base-class state that CreateGeometryTemplate and
 * CreateCutInstruction read later. WristFlag switches the process list that
 * AddRsInstructionTemplates builds between wrist and plain circle or hole definitions.
 * InitCutTemplate creates the three point inputs that ActivateGeometryTemplate wires up and
 * stacks.
 */
namespace ProcessPac.CreateForms
{
	using ABB.Robotics.Math;
	using ABB.Robotics.RobotStudio.Environment;
	using static ABB.Robotics.RobotStudio.Quantity;
	using ABB.Robotics.RobotStudio.Stations;
	using ProcessPac.InstTemplates;
	using ProcessPac.ObjectLogic;
	using ProcessPac.OtherForms;
	using ProcessPac.ppSupport;
	using ProcessPac.ppUserControls;
	using ProcessPac.RobotConfigurationTools;
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Globalization;

	public class ucCreateCutHole : ucCreateCutBase
	{
		/// <summary>
		/// Hole radius in SI length units; written out as a diameter multiplied by 1000.
		/// </summary>
		private double radius;

		private bool isWrist;

		/// <summary>
		/// Read by AddRsInstructionTemplates; a change shows only when the process list is rebuilt.
		/// </summary>
		public bool WristFlag
		{
			get
			{
				return isWrist;
			}
			set
			{
				isWrist = value;
			}
		}

		public ucCreateCutHole()
		{
		}

		protected override void ActivateGeometryTemplate()
		{
			double sphereRadius = AppSettings.Global.TemporaryObjectSizes.SphereRadius;
			for (int i = 0; i < posInputs.Length; i++)
			{
				// Every input is initialised against the selected reference coordinate system
				// before any of them is activated.
				posInputs[i].InitControl(i, 2, refCoordSys);
			}
			EnableGraphicPick();
			posInputs[0].ActivateControl(posInputData[0], sphereRadius);
			posInputs[1].ActivateControl(posInputData[1], sphereRadius);
			posInputs[2].ActivateControl(posInputData[2], sphereRadius);
			// Visible inputs are stacked 4 pixels below the coordinate-system combo box with
			// 2-pixel gaps; inactive ones are hidden.
			int top = refCBCoordSystem.Bottom + 4;
			for (int j = 0; j < posInputs.Length; j++)
			{
				if (posInputs[j].IsActive)
				{
					posInputs[j].Visible = true;
					posInputs[j].Top = top;
					top = posInputs[j].Bottom + 2;
				}
				else
				{
					posInputs[j].Visible = false;
				}
			}
			activePosInput = posInputs[0];
			activePosInput.ShowArrow = true;
			btnOK.Enabled = false;
			autoIncrementEnabled = true;
		}

		protected override ProcessPac.IndicatorObject CreateGeometryTemplate()
		{
			ProcessPac.IndicatorObject indicatorObject = new ProcessPac.IndicatorObject();
			indicatorObject.CreateCutHoleTemplate(lgTargetMath.TargetMatrix, cutFrameX, cutFrameY, radius, defLeadData);
			return indicatorObject;
		}

		protected override bool CreateCutInstruction(RsTask Task, RsInstruction InstBefore, ref int LastIndex, RobotConfiguration ConfigSetting)
		{
            bool isSuccess = true;
            LgTask task = new LgTask(Task);
			Definition selectedInstDefinition = this.SelectedInstDefinition;
			// A to-point definition creates a cut instruction on robot targets; a
			// to-joint-position definition goes through inverse kinematics instead; any other
			// definition adds nothing and returns true.
			if (selectedInstDefinition.HasToPoint)
			{
				RsTarget rsTarget = null;
				// The via target is created before the main one and offset by 0.1 along its own Z
				// axis.
				if (selectedInstDefinition.HasViaPoint)
				{
					rsTarget = task.CreateTarget(lgTargetMath, ConfigSetting, 1);
					(new LgTarget(rsTarget)).SetOffset(0.1 * Vector3.ZAxis, false);
				}
				RsTarget rsTarget1 = task.CreateTarget(lgTargetMath, ConfigSetting, 1);
				Definition definition = this.SelectedInstDefinition;
				RsMoveInstruction rsMoveInstruction = new RsMoveInstruction(Task, definition.DefinitionName, definition.TemplateName, definition.MotionType, Task.ActiveWorkObject.Name, rsTarget1.Name, Task.ActiveTool.Name);
				foreach (RsInstructionArgument instructionArgument in rsMoveInstruction.InstructionArguments)
				{
					if (instructionArgument.Name != "Diameter")
					{
						continue;
					}
					// Only the Diameter argument is set: twice the radius multiplied by 1000 and
					// rounded, for example radius 0.0125 gives "25".
					instructionArgument.Value = Convert.ToString(Math.Round(radius * 2 * 1000, AppSettings.OutputDecimalNumber), CultureInfo.InvariantCulture);
				}
				base.CreateCutInstructionData(Task, rsMoveInstruction);
				if (InstBefore == null)
				{
					Task.ActivePathProcedure.Instructions.Add(rsMoveInstruction);
				}
				else
				{
					Task.ActivePathProcedure.Instructions.Add(rsMoveInstruction, InstBefore);
				}
				// LastIndex advances once for the instruction and once more when a via target was
				// added.
				int lastIndex = LastIndex;
				LastIndex = lastIndex + 1;
				if (rsTarget != null)
				{
					rsMoveInstruction.GetViaPointArgument().Value = rsTarget.RobTarget.Name;
					lastIndex = LastIndex;
					LastIndex = lastIndex + 1;
				}
			}
			else if (selectedInstDefinition.HasToJointPos)
			{
				Mechanism mechanism = Task.Mechanism;
				double[] numArray = new double[6];
                RsJointTarget rsJointTarget = null;
				ABB.Robotics.Math.Matrix4 targetMatrix = lgTargetMath.TargetMatrix;
				// A matrix built from a zero vector serves as reference, and the target is moved
				// into the mechanism's base frame by multiplying with the inverse of the mechanism
				// transform, the frame the inverse kinematics below works in.
				ABB.Robotics.Math.Matrix4 matrix4 = new ABB.Robotics.Math.Matrix4(default(ABB.Robotics.Math.Vector3));
                var matrix = mechanism.Transform.Matrix;
				LgTargetMath jointTargetMath = new LgTargetMath(matrix4, matrix.Inverse().Multiply(targetMatrix));
				jointTargetMath.SetRefMatrixInvertOfTarget();
				bool flag = true;
				// The via point is solved first; if it is unreachable, flag stays false, the main
				// point is skipped and the method returns false after a message and a log entry.
				if (selectedInstDefinition.HasViaPoint)
				{
					LgTargetMath lgTargetMath1 = jointTargetMath.Copy();
					lgTargetMath1.SetOffset((0.1 * Vector3.ZAxis), false);
					// numArray receives the six robot axis values by reference and is reused for
					// the main point; the via values are copied into RobotAxisValues before that
					// happens.
					if (mechanism.CalculateInverseKinematics(lgTargetMath1.TargetMatrix, Task.ActiveTool.Frame.Matrix, false, ref numArray))
					{
						rsJointTarget = new RsJointTarget();
						rsJointTarget.Name = task.GetJointTargetName(AppSettings.Global.CreateDefaults.JointTargetPrefix);
						Task.DataDeclarations.Add(rsJointTarget);
						RsJointTarget rsJointTarget1 = rsJointTarget;
						RobotAxisValues robotAxisValue = new RobotAxisValues()
						{
							Rax_1 = numArray[0],
							Rax_2 = numArray[1],
							Rax_3 = numArray[2],
							Rax_4 = numArray[3],
							Rax_5 = numArray[4],
							Rax_6 = numArray[5]
						};
						
						rsJointTarget1.SetRobotAxes(robotAxisValue, true);
						// External axes are taken from their present values, not solved.
						rsJointTarget.SetExternalAxes(task.GetPresentExtAxValues(), true);
					}
					else
					{
						isSuccess = false;
						flag = false;
						new UserMessage(ResManager.GetString("OUTPUT_CreateAirInstruction"), new string[] { ResManager.GetString("OUTPUT_PointUnReachable") }, true);
						MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Warning, ResManager.GetString("OUTPUT_CreateAirInstruction"), ResManager.GetString("OUTPUT_PointUnReachable"));
					}
				}
				if (flag)
				{
					if (mechanism.CalculateInverseKinematics(jointTargetMath.TargetMatrix, Task.ActiveTool.Frame.Matrix, false, ref numArray))
					{
						RsJointTarget name = new RsJointTarget();
						name.Name = task.GetJointTargetName(AppSettings.Global.CreateDefaults.JointTargetPrefix);
						Task.DataDeclarations.Add(name);
						RsJointTarget rsJointTarget2 = name;
						RobotAxisValues robotAxisValue1 = new RobotAxisValues()
						{
							Rax_1 = numArray[0],
							Rax_2 = numArray[1],
							Rax_3 = numArray[2],
							Rax_4 = numArray[3],
							Rax_5 = numArray[4],
							Rax_6 = numArray[5]
						};
						rsJointTarget2.SetRobotAxes(robotAxisValue1, true);
						rsJointTarget2.SetExternalAxes(task.GetPresentExtAxValues(), true);
						// The joint move carries only the joint target name; the tool argument,
						// when the template has one, is filled in after the instruction is
						// inserted.
						RsMoveInstruction rsMoveInstruction1 = new RsMoveInstruction(Task, selectedInstDefinition.DefinitionName, selectedInstDefinition.TemplateName, name.Name);
						if (InstBefore == null)
						{
							Task.ActivePathProcedure.Instructions.Add(rsMoveInstruction1);
						}
						else
						{
							Task.ActivePathProcedure.Instructions.Add(rsMoveInstruction1, InstBefore);
						}
						int lastIndex1 = LastIndex;
						LastIndex = lastIndex1 + 1;
						RsInstructionArgument toolArgument = rsMoveInstruction1.GetToolArgument();
						if (toolArgument != null)
						{
							toolArgument.Value = Task.ActiveTool.Name;
						}
						// rsJointTarget is non-null only when the via point was solved, so the via
						// argument and the extra LastIndex step happen only then.
						if (rsJointTarget != null)
						{
							rsMoveInstruction1.GetViaPointArgument().Value = rsJointTarget.Name;
							lastIndex1 = LastIndex;
							LastIndex = lastIndex1 + 1;
						}
					}
					else
					{
						// Returns false without adding an instruction; a via joint target created
						// above stays in the data declarations.
						isSuccess = false;
						new UserMessage(ResManager.GetString("OUTPUT_CreateAirInstruction"), new string[] { ResManager.GetString("OUTPUT_ApproachPointUnReachable") }, true);
						MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Warning, ResManager.GetString("OUTPUT_CreateAirInstruction"), ResManager.GetString("OUTPUT_PointUnReachable"));
					}
				}
			}
			return isSuccess;
		}

		protected override void AddRsInstructionTemplates(RsTask Task)
		{
			ArrayList definitions = new ArrayList();
			foreach (RsProcessDefinition processDefinition in Task.ProcessDefinitions)
			{
				if (ObjAttributes.RsProcessDefinitionIsPrivate(processDefinition))
				{
					continue;
				}
				foreach (RsProcessTemplate processTemplate in processDefinition.ProcessTemplates)
				{
					string definitionName = processDefinition.Name;
					// Wrist names also contain "CutCircle" or "CutHole", so the plain branch must
					// exclude them explicitly; otherwise wrist templates would appear in both
					// lists.
					bool isWristTemplate = definitionName.Contains("WristCutCircle") || definitionName.Contains("WristCutHole");
					bool isMatching = isWrist
						? isWristTemplate
						: (definitionName.Contains("CutCircle") || definitionName.Contains("CutHole")) && !isWristTemplate;
					if (!isMatching)
					{
						continue;
					}
					// Each matching template is tried as both a joint and a linear definition, and
					// only valid ones are kept.
					Definition jointDefinition = new Definition(Task, definitionName, processTemplate.Name, MotionType.Joint, false, false, true);
					if (jointDefinition.Valid)
					{
						definitions.Add(jointDefinition);
					}
					Definition linearDefinition = new Definition(Task, definitionName, processTemplate.Name, MotionType.Linear, false, false, true);
					if (linearDefinition.Valid)
					{
						definitions.Add(linearDefinition);
					}
				}
			}
			// The combo box is cleared even when nothing matches, leaving it empty.
			cbActiveProcess.Items.Clear();
			if (definitions.Count > 0)
			{
				definitions.Sort();
				foreach (Definition definition in definitions)
				{
					cbActiveProcess.Items.Add(definition);
				}
			}
		}

		protected override void InitCutTemplate()
		{
			posInputData = new PosInputData[3];
			posInputs = new PosInput[3];
			pbCutPicture.BackgroundImage = (Image)base.pictureResources.GetObject("Template_CutHole");
			pbCutPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			for (int i = 0; i < posInputData.Length; i++)
			{
				string str = string.Concat("Point ", (i + 1).ToString());
				// All three points share the same input settings.
				posInputData[i] = new PosInputData(str, string.Empty, 16, 5, false,true);
			}
			for (int j = 0; j < posInputs.Length; j++)
			{
				posInputs[j] = new PosInput(j);
			}
		}

		protected override void UpdateMatrix()
		{
			ClearInfo();
			// Three collinear points define no circle, so the method stops with an error and
			// leaves the previous radius, center and frame in place.
			if (IsThreePointsCollinear(posInputs[0].Matrix.Translation, posInputs[1].Matrix.Translation, posInputs[2].Matrix.Translation))
			{
				infoLevel = eInfoLevel.ERROR;
				msgErrorWarning = ResManager.GetString("MSG_CreateCut_Collinear");
				return;
			}
			Matrix4 targetMatrix = lgTargetMath.TargetMatrix;
			if (refCoordSys != null)
			{
				targetMatrix = refCoordSys.Current.GetMatrixInReference(null, targetMatrix);
			}
			// Fills radius, center and normal of the circle through the three points.
			MathFunctions.ThreePointCircle(posInputs[0].Matrix.Translation, posInputs[1].Matrix.Translation, posInputs[2].Matrix.Translation, 
				ref radius, ref center, ref normal);
			// Preview size is the diameter multiplied by 1000.
			geometrySize = radius * 2 * 1000;
			// The normal is flipped to agree with the first point's Z axis; a flip means a
			// clockwise cut, otherwise counterclockwise.
			if (normal.Dot(new Vector3(posInputs[0].Matrix.z)) < 0)
			{
				normal = -normal;
				cutDirection = eCutDirection.iCW;
			}
			else
			{
				cutDirection = eCutDirection.iCCW;
			}
			// The frame's X axis points from the center toward the third point.
			cutFrameX = posInputs[2].Matrix.Translation - center;
			cutFrameY = normal.Cross(cutFrameX);
			cutFrameX.Normalize();
			cutFrameY.Normalize();
			normal.Normalize();
			// The target frame negates X and the normal so its Z axis points against the normal;
			// RefMatrix keeps the unnegated axes.
			targetMatrix = new Matrix4(-cutFrameX, cutFrameY, -normal, center);
			if (refCoordSys != null)
			{
				lgTargetMath.TargetMatrix = refCoordSys.Current.GetGlobalMatrixFromReference(targetMatrix);
			}
			else
			{
				lgTargetMath.TargetMatrix = targetMatrix;
			}
			lgTargetMath.RefMatrix = new Matrix4(cutFrameX, cutFrameY, normal, center);
			double num = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(radius * 2);
			// The diameter is checked in display units against the "CutCircle" Diameter range for
			// hole definitions as well; 1 means below the minimum, any other non-zero value above
			// the maximum.
			int num1 = CheckShapeParameter("CutCircle", "Diameter", num);
			if (num1 != 0)
			{
				if (num1 == 1)
				{
					msgErrorWarning = ResManager.GetString("MSG_CreateCut_MinimumShape");
				}
				else
				{
					msgErrorWarning = ResManager.GetString("MSG_CreateCut_MaximumShape");
				}
				infoLevel = eInfoLevel.ERROR;
			}
		}
	}
}
