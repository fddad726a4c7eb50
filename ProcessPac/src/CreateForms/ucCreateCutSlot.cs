/*
 * Builds a slot cut, a rectangle with half-round ends, from three picked points and turns it into
 * a cut instruction. Points 1 and 2 give the centre line's end positions, and point 3 gives the
 * width through its distance from that line. UpdateMatrix derives x, y, the cut frame and
 * lgTargetMath, which CreateGeometryTemplate and CreateCutInstruction then use. Only point-based
 * instruction templates produce an instruction here.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Controllers;

using ProcessPac.ppUserControls;
using ProcessPac.ppSupport;
using ProcessPac.OtherForms;
using ProcessPac.ObjectLogic;
using ProcessPac.InstTemplates;
using ProcessPac.RobotConfigurationTools;

namespace ProcessPac.CreateForms
{
    /// <summary>
    /// Summary description for ucCreateCutSlot.	
    /// </summary> 
    public class ucCreateCutSlot : ucCreateCutBase
    {
        /// <summary>
        /// Overall slot length in metres, including both rounded ends: the distance between points
        /// 1 and 2 plus the width y.
        /// </summary>
        double x; //x length
        /// <summary>
        /// Slot width in metres: the perpendicular distance of point 3 from the line through points
        /// 1 and 2.
        /// </summary>
        double y; //y length

        #region Standard Methods
        //--------------------------------------------------------------------------
        // Name : Constructor
        // Description:
        //--------------------------------------------------------------------------
        public ucCreateCutSlot()
            : base()
        {
        }

		//--------------------------------------------------------------------------
        // Name : ActivateGeometryTemplate
        //--------------------------------------------------------------------------
		protected override void ActivateGeometryTemplate()
		{
            // All three markers use the sphere size from the global settings.
            double selectedSphereRadius = AppSettings.Global.TemporaryObjectSizes.SphereRadius;
			int top = 0;

			for (int i = 0; i < posInputs.Length; i++)
				posInputs[i].InitControl(i, 2, refCoordSys);
					
			EnableGraphicPick();
            // Exactly three inputs exist, and all of them are activated.
            posInputs[0].ActivateControl(posInputData[0], selectedSphereRadius);
            posInputs[1].ActivateControl(posInputData[1], selectedSphereRadius);
            posInputs[2].ActivateControl(posInputData[2], selectedSphereRadius);

			// Visible inputs are stacked 4 px below the coordinate system combo box, then 2 px
			// apart.
			top = refCBCoordSystem.Bottom + 4;
			for (int i = 0; i < posInputs.Length; i++)
			{
				if (posInputs[i].IsActive)
				{
					posInputs[i].Visible = true;
					posInputs[i].Top = top;
					top = posInputs[i].Bottom + 2;
				}
				else
				{
					posInputs[i].Visible = false;
				}
			}
			
			// Picking starts at the first input; OK stays disabled until the geometry is valid.
			activePosInput = posInputs[0];
			activePosInput.ShowArrow = true;
			btnOK.Enabled = false;
			autoIncrementEnabled = true;
		}
		#endregion
          
		#region Update Matrix
        //--------------------------------------------------------------------------
        // Name : UpdateMatrix
        //--------------------------------------------------------------------------
		protected override void UpdateMatrix()
		{
			// A collinear pick returns early, so the previous frame and dimensions are kept.
			ClearInfo();

            //Verify collinearity
            if (IsThreePointsCollinear(posInputs[0].Matrix.Translation, 
                posInputs[1].Matrix.Translation,
                posInputs[2].Matrix.Translation))
            {
                infoLevel = eInfoLevel.ERROR;
                msgErrorWarning = ResManager.GetString("MSG_CreateCut_Collinear");
                return;
            }

            //Handle reference coordinate system
            Matrix4 refMatrix = lgTargetMath.TargetMatrix;
            if (refCoordSys != null)
                refMatrix = refCoordSys.Current.GetMatrixInReference(null, refMatrix);

            //Calculate plane local coordinates
            Plane plane = new Plane(posInputs[0].Matrix.Translation,
                                    posInputs[1].Matrix.Translation,
                                    posInputs[2].Matrix.Translation);
            // All three points define the plane, so point 3 sets both the width and the
            // orientation.
            normal = plane.Normal;

            //Calculate radius and slot length
            Vector3 vector1 = posInputs[1].Matrix.Translation - posInputs[0].Matrix.Translation;
            Vector3 vector2 = posInputs[2].Matrix.Translation - posInputs[0].Matrix.Translation;
            // vector3 is a unit vector in the plane, perpendicular to the line from point 1 to
            // point 2.
            Vector3 vector3 = normal.Cross(vector1);
            vector3.Normalize();
            y = Math.Abs(vector2.Dot(vector3));
            // The length adds y to the point-to-point distance, because each rounded end extends
            // y/2 past its point. Example: p1=(0,0,0), p2=(0.1,0,0), p3=(0.03,0.02,0) give y=0.02
            // and x=0.12.
            x = posInputs[0].Matrix.Translation.Distance(posInputs[1].Matrix.Translation) + y;


            //Build target matrix--------------------------------------

            //Calculate slot center
            center = (posInputs[0].Matrix.Translation + posInputs[1].Matrix.Translation) 
                        / 2.0 + vector3 * y / 2.0;

            //Cut direction
            if (normal.Dot(new Vector3(posInputs[0].Matrix.z)) < 0)
            {
                normal = -normal;
                cutDirection = eCutDirection.iCW;
            }
            else
            {
                cutDirection = eCutDirection.iCCW;
                vector1 = -vector1;
            }

            //Cut frame
            cutFrameX = vector1;
            cutFrameY = normal.Cross(cutFrameX);
            cutFrameX.Normalize();
            cutFrameY.Normalize();
            normal.Normalize();
            // The tool target uses the reversed X axis and the reversed normal, so its z axis
            // points into the plane; RefMatrix below keeps the un-reversed frame.
            refMatrix = new Matrix4(-cutFrameX, cutFrameY, -normal, center);

            //Ref coordsys
            if (refCoordSys != null)
                lgTargetMath.TargetMatrix = refCoordSys.Current.GetGlobalMatrixFromReference(refMatrix);
            else
                lgTargetMath.TargetMatrix = refMatrix;

            lgTargetMath.RefMatrix = new Matrix4(cutFrameX, cutFrameY, normal, center);

            //Set SlotCut dimensions for template
            double xInWorldLength = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(x);
            double yInWorldLength = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(y);

            // Calculate the minimum distance X, Y, Radius
            int isLessMinimumValue = CheckShapeParameter("CutSlot", "X", xInWorldLength);

            // Y is checked only when X passes. A result of 1 selects the minimum message; any
            // other non-zero result selects the maximum message. The frame stays updated even when
            // this reports an error.
            if (isLessMinimumValue == 0)
                isLessMinimumValue = CheckShapeParameter("CutSlot", "Y", yInWorldLength);

            if (isLessMinimumValue != 0)
            {
                if (isLessMinimumValue == 1)
                    msgErrorWarning = ResManager.GetString("MSG_CreateCut_MinimumShape");
                else
                    msgErrorWarning = ResManager.GetString("MSG_CreateCut_MaximumShape");

                infoLevel = eInfoLevel.ERROR;
            }

            // Slot diagonal in millimetres. Example: x=0.12 and y=0.02 give sqrt(120²+20²)≈121.7.
            geometrySize = Math.Sqrt(x * 1000.0 * (x * 1000.0) + y * 1000.0 * (y * 1000.0));
        }
			
		//--------------------------------------------------------------------------
        // Name : CreateCutInstruction
        //--------------------------------------------------------------------------
        protected override bool CreateCutInstruction(RsTask Task, RsInstruction InstBefore, ref int LastIndex, RobotConfiguration ConfigSetting)
		{
			//Declare instruction return value
			bool bCreateInstReturn = true;
			
			//Create Instance of Logic Task
			LgTask lgTask = new LgTask(Task);

            //Declare 
            Definition instTemplate = SelectedInstDefinition;
            // Only templates with a to point create anything. For any other template the method
            // returns true and adds nothing.
            if (instTemplate.HasToPoint)
            {
                //Create 'via target'
                RsTarget viaTarget = null;
                if (instTemplate.HasViaPoint)
                {
                    // The via target is created before the to target and offset 0.1 along z from
                    // the same cut pose.
                    viaTarget = lgTask.CreateTarget(lgTargetMath, ConfigSetting, 1);
                    LgTarget viaLgTarget = new LgTarget(viaTarget);
                    viaLgTarget.SetOffset(new Vector3(0, 0, 0.1), false);
                }

                // Create 'target'
                RsTarget toTarget = lgTask.CreateTarget(lgTargetMath, ConfigSetting, 1);
                
                // Create instruction
                Definition instTemplate2 = SelectedInstDefinition;
                RsMoveInstruction moveInst = new RsMoveInstruction(Task, instTemplate2.DefinitionName,
                    instTemplate2.TemplateName, instTemplate2.MotionType, Task.ActiveWorkObject.Name,
                    toTarget.Name, Task.ActiveTool.Name);

                // Set Values of Instruction Arguments
                foreach (RsInstructionArgument arg in moveInst.InstructionArguments)
                {
                    // Only X and Y are filled, in millimetres rounded to the configured number of
                    // decimals. A slot instruction has no radius argument here.
                    if (arg.Name == "X")
                    {
                        arg.Value = Convert.ToString(Math.Round(x * 1000, AppSettings.OutputDecimalNumber),
                            System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (arg.Name == "Y")
                    {
                        arg.Value = Convert.ToString(Math.Round(y * 1000, AppSettings.OutputDecimalNumber),
                            System.Globalization.CultureInfo.InvariantCulture);
                    }
                }

                CreateCutInstructionData(Task, moveInst);

                // Insert instruction in active PathProc,
                if (InstBefore == null)
                {
                    Task.ActivePathProcedure.Instructions.Add(moveInst);
                }
                else
                {
                    Task.ActivePathProcedure.Instructions.Add(moveInst, InstBefore);
                }
                // LastIndex counts the move instruction, plus one more when a via point is
                // attached.
                LastIndex = LastIndex + 1;

                // if viaTarget is used!
                if (viaTarget != null)
                {
                    moveInst.GetViaPointArgument().Value = viaTarget.RobTarget.Name;
                    LastIndex = LastIndex + 1;
                }
            }

			return bCreateInstReturn;
		}

		//--------------------------------------------------------------------------
        // Name : AddRsInstructionTemplates
        //--------------------------------------------------------------------------
        protected override void AddRsInstructionTemplates(RsTask Task)
        {
            //Unsorted array
            ArrayList definitionList = new ArrayList();

			//Get Process_Definition list in the Task
			foreach (RsProcessDefinition definition in Task.ProcessDefinitions)
			{
                //Check private attribute
                if (ObjAttributes.RsProcessDefinitionIsPrivate(definition))
                    continue;

				//Define all instruction templates
				foreach (RsProcessTemplate procTemplate in definition.ProcessTemplates)
                {
                    // Only definitions whose name contains "CutSlot" are offered. Each template is
                    // tried as both a joint move and a linear move, and only valid combinations
                    // are kept.
                    if (definition.Name.Contains("CutSlot"))
                    {
                        //Checks MoveType = JOINT
                        Definition definitionJ = new Definition(Task, definition.Name,
                                     procTemplate.Name, MotionType.Joint, false, false, true);
                        if (definitionJ.Valid)
                        {
                            definitionList.Add(definitionJ);
                        }

                        //Checks MoveType = LINEAR
                        Definition definitionL = new Definition(Task, definition.Name,
                                     procTemplate.Name, MotionType.Linear, false, false, true);
                        if (definitionL.Valid)
                        {
                            definitionList.Add(definitionL);
                        }
                    }
				}
			}
			
			//UI part to add MoveInstruction to the combo
            cbActiveProcess.Items.Clear();
			if(definitionList.Count > 0)
			{
				definitionList.Sort();
				for(int i = 0; i < definitionList.Count; i++)
					cbActiveProcess.Items.Add((Definition)definitionList[i]);
			}
        }

        //--------------------------------------------------------------------------
        // Name : InitCutTemplate
        //--------------------------------------------------------------------------
        protected override void InitCutTemplate()
        {
            // The slot needs exactly three point inputs.
            posInputData = new PosInputData[3];
            posInputs = new PosInput[3];

            pbCutPicture.BackgroundImage = (Image)pictureResources.GetObject("Template_CutSlot");
            pbCutPicture.BackgroundImageLayout = ImageLayout.Stretch;

            string strPointText;
            for (int i = 0; i < posInputData.Length; i++)
            {
                // Labels run "Point 1" to "Point 3". The first two inputs share one setting, and
                // the third differs only in the fourth argument.
                strPointText = "Point " + (i+1).ToString();
                if(i < 2) 
                    posInputData[i] = new PosInputData(strPointText, string.Empty, 16, 4, false, true);
                else
                    posInputData[i] = new PosInputData(strPointText, string.Empty, 16, 5, false, true);
            }

            for (int i = 0; i < posInputs.Length; i++)
                posInputs[i] = new PosInput(i);
        }

        //--------------------------------------------------------------------------
        // Name : CreateGeometryTemplate
        //--------------------------------------------------------------------------
        protected override IndicatorObject CreateGeometryTemplate()
        {
            IndicatorObject indObj = new IndicatorObject();

            // Unlike the rectangle preview, the slot preview is given the cut frame axes along
            // with the length and width.
            indObj.CreateCutSlotTemplate(lgTargetMath.TargetMatrix, cutFrameX, cutFrameY, x, y, defLeadData);

            return indObj;
        }
		#endregion
    }
}
