/*
 * Builds a hexagon-shaped cut from three picked points and turns it into a preview and a cut move
 * instruction. UpdateMatrix takes the perpendicular distance of the third point from the line
 * through the first two as y, derives a corner radius from y and the first two points' spacing,
 * and sets the center, the cut direction and the target frame in fields and base-class state.
 * CreateGeometryTemplate and CreateCutInstruction only read the values UpdateMatrix last stored.
 * InitCutTemplate creates the three point inputs, which ActivateGeometryTemplate then wires up and
 * stacks, and AddRsInstructionTemplates fills the process list.
 */
namespace ProcessPac.CreateForms
{
	using ABB.Robotics.Math;
	using ABB.Robotics.RobotStudio.Environment;
	using static ABB.Robotics.RobotStudio.Quantity;
	using ABB.Robotics.RobotStudio.Stations;
	using ProcessPac.InstTemplates;
	using ProcessPac.ObjectLogic;
	using ProcessPac.ppSupport;
	using ProcessPac.ppUserControls;
	using ProcessPac.RobotConfigurationTools;
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Globalization;

	public class ucCreateCutHexagon : ucCreateCutBase
	{
		/// <summary>
		/// Corner radius and distance across flats, both in SI length units; they are multiplied by
		/// 1000 when written into instruction arguments.
		/// </summary>
		private double radius;
		private double y;

		public ucCreateCutHexagon()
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
			// 2-pixel gaps; inactive ones are hidden and take no space.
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
			// OK stays disabled when the form opens, before any shape has been computed.
			btnOK.Enabled = false;
			autoIncrementEnabled = true;
		}

		protected override ProcessPac.IndicatorObject CreateGeometryTemplate()
		{
			ProcessPac.IndicatorObject indicatorObject = new ProcessPac.IndicatorObject();
			indicatorObject.CreateCutHexagonTemplate(lgTargetMath.TargetMatrix, cutFrameX, cutFrameY, radius, y, defLeadData);
			return indicatorObject;
		}

		protected override bool CreateCutInstruction(RsTask Task, RsInstruction InstBefore, ref int LastIndex, RobotConfiguration ConfigSetting)
		{
            bool isSuccess = true;
            LgTask task = new LgTask(Task);
			Definition selectedInstDefinition = this.SelectedInstDefinition;
			// Only definitions with a to-point create anything; for any other definition nothing
			// is added and the method still returns true.
			if (selectedInstDefinition.HasToPoint)
			{
				RsTarget rsTarget = null;
				// The via target is created first and offset by 0.1 along its own Z axis, so it
				// sits apart from the main target built from the same math.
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
					if (instructionArgument.Name == "Radius")
					{
						// Radius goes out multiplied by 1000 and rounded, for example 0.01536 with
						// two output decimals gives "15.36"; the invariant culture always uses a
						// dot as decimal separator.
						instructionArgument.Value = Convert.ToString(Math.Round(radius * 1000, AppSettings.OutputDecimalNumber), CultureInfo.InvariantCulture);
					}
					else if (instructionArgument.Name == "Y")
					{
						instructionArgument.Value = Convert.ToString(Math.Round(y * 1000, AppSettings.OutputDecimalNumber), CultureInfo.InvariantCulture);
					}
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
				// LastIndex advances once for the move instruction and once more when a via target
				// was added.
				int lastIndex = LastIndex;
				LastIndex = lastIndex + 1;
				if (rsTarget != null)
				{
					rsMoveInstruction.GetViaPointArgument().Value = rsTarget.RobTarget.Name;
					lastIndex = LastIndex;
					LastIndex = lastIndex + 1;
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
					// Only process definitions whose name contains "CutHex" are offered; each of
					// their templates is tried as both a joint and a linear definition, and only
					// valid ones are kept.
					if (!processDefinition.Name.Contains("CutHex"))
					{
						continue;
					}
					Definition jointDefinition = new Definition(Task, processDefinition.Name, processTemplate.Name, MotionType.Joint, false, false, true);
					if (jointDefinition.Valid)
					{
						definitions.Add(jointDefinition);
					}
					Definition linearDefinition = new Definition(Task, processDefinition.Name, processTemplate.Name, MotionType.Linear, false, false, true);
					if (linearDefinition.Valid)
					{
						definitions.Add(linearDefinition);
					}
				}
			}
			// The combo box is cleared even when no definition matches, so it ends up empty in
			// that case.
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
			this.pbCutPicture.BackgroundImage = (Image)base.pictureResources.GetObject("Template_CutHexagon");
			this.pbCutPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			for (int i = 0; i < this.posInputData.Length; i++)
			{
				string str = string.Concat("Point ", (i + 1).ToString());
				if (i < 2)
				{
					// The first two points differ from the third only in the fourth constructor
					// argument.
					this.posInputData[i] = new PosInputData(str, string.Empty, 16, 4, false, true);
				}
				else
				{
					this.posInputData[i] = new PosInputData(str, string.Empty, 16, 5, false, true);
				}
			}
			for (int j = 0; j < this.posInputs.Length; j++)
			{
				this.posInputs[j] = new PosInput(j);
			}
		}

		protected override void UpdateMatrix()
		{
			ClearInfo();
			// Collinear points give no plane, so the method stops with an error and keeps the
			// previous frame values.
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
			ABB.Robotics.Math.Plane plane = new ABB.Robotics.Math.Plane(posInputs[0].Matrix.Translation, posInputs[1].Matrix.Translation, posInputs[2].Matrix.Translation);
			normal = plane.Normal;
			Vector3 translation = posInputs[1].Matrix.Translation - posInputs[0].Matrix.Translation;
			Vector3 vector3 = posInputs[2].Matrix.Translation - posInputs[0].Matrix.Translation;
			// vector31 lies in the plane and is perpendicular to the edge from point 1 to point 2,
			// so its dot product with the vector to point 3 is that point's distance from the edge
			// line.
			Vector3 vector31 = normal.Cross(translation);
			vector31.Normalize();
			y = Math.Abs(vector31.Dot(vector3));
			// The angle is 30 degrees, so num = y / √3; for y = 0.1 this gives about 0.05774.
			double num = y / (2 * Math.Cos(0.5235987755982988));
			Vector3 translation1 = posInputs[1].Matrix.Translation;
			double num1 = translation1.Distance(posInputs[0].Matrix.Translation);
			// With num1 = 0.04 and num = 0.05774, radius = 0.01774 / (2·0.57735) ≈ 0.01536.
			radius = (num - num1) / (2 * Math.Tan(0.5235987755982988));
			bool flag = false;
			// A negative radius appears when the first two points are farther apart than num; its
			// magnitude is used and a warning is raised.
			if (radius < 0)
			{
				radius = Math.Abs(radius);
				flag = true;
			}
			// The radius is capped at a quarter of y, for example 0.025 when y is 0.1.
			if (radius > y / 4)
			{
				radius = y / 4;
				flag = true;
			}
			if (AppSettings.CutInstDataChecker.GetParamDataRangeWithInstructionName("CutHex", true, "Radius", out DataRange paramDataRange) && paramDataRange.IsMinSet)
			{
				double si = Length.ActiveMeasuringUnit.ConvertToSI(paramDataRange.MinVal);
				// The configured minimum is converted to SI; when even the largest allowed radius,
				// y/4, is below it, the shape is rejected outright.
				if (y / 4 < si)
				{
					infoLevel = eInfoLevel.ERROR;
					msgErrorWarning = ResManager.GetString("MSG_CreateCut_Hex_ShortDist");
					return;
				}
				if (radius < si)
				{
					radius = si;
					flag = true;
				}
			}
			if (flag)
			{
				infoLevel = eInfoLevel.WARNING;
				msgErrorWarning = ResManager.GetString("MSG_CreateCut_AdjustPoints1") + "\n" + ResManager.GetString("MSG_CreateCut_AdjustPoints2");
			}
			// The center is the midpoint of the first two points shifted half of y along vector31.
			center = (posInputs[0].Matrix.Translation + posInputs[1].Matrix.Translation) / 2 + (vector31 * y) / 2;
			// The plane normal is aligned with the first point's Z axis: when it points the other
			// way it is flipped and the cut runs clockwise, otherwise the cut runs
			// counterclockwise and the edge vector is reversed.
			if (normal.Dot(new Vector3(posInputs[0].Matrix.z)) < 0)
			{
				normal = -normal;
				cutDirection = eCutDirection.iCW;
			}
			else
			{
				cutDirection = eCutDirection.iCCW;
				translation = -translation;
			}
			cutFrameX = translation;
			cutFrameY = normal.Cross(cutFrameX);
			cutFrameX.Normalize();
			cutFrameY.Normalize();
			normal.Normalize();
			// The target frame uses the negated X and normal, so its Z axis points against the
			// normal; RefMatrix keeps the unnegated axes.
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
			double num2 = Length.ActiveMeasuringUnit.ConvertFromSI(y);
			// The range check uses the "CutHex" parameter "Y", in display units.
			int parameterRangeLimit = base.CheckShapeParameter("CutHex", "Y", num2);
			// A result of 1 means below the minimum; any other non-zero result is reported as
			// above the maximum.
			if (parameterRangeLimit != 0)
			{
				switch (parameterRangeLimit)
				{
					case 1:
						{
							msgErrorWarning = ResManager.GetString("MSG_CreateCut_MinimumShape");
							break;
						}
					default:
						{
							msgErrorWarning = ResManager.GetString("MSG_CreateCut_MaximumShape");
							break;
						}
				}
				infoLevel = eInfoLevel.ERROR;
			}
			// y divided by cos 30° is twice num, the distance across corners, multiplied by 1000;
			// for y = 0.1 this is about 115.5.
			geometrySize = y * 1000 / Math.Cos(0.5235987755982988);
		}
	}
}
