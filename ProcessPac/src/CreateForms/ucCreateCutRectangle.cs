/*
 * Builds a rectangular cut with rounded corners from four picked points and turns it into a cut
 * instruction in the active path procedure. The first two points give one edge; the third point,
 * which must project outside that edge, sets both the full edge length and the corner radius. The
 * fourth point sets the width across the edge and, with the first two, the plane. UpdateMatrix
 * runs after the points change and fills x, y, radius, the cut frame and lgTargetMath.
 * CreateGeometryTemplate and CreateCutInstruction then read those values.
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
    /// Summary description for ucCreateCutRectangle.	
    /// </summary> 
    public class ucCreateCutRectangle : ucCreateCutBase
    {
        /// <summary>
        /// Corner radius in metres. It is first measured from the picks, then capped by the
        /// rectangle size and raised to the instruction's minimum radius if one is set.
        /// </summary>
        double radius;
        /// <summary>
        /// Full rectangle length along the edge from point 1 to point 2, in metres (SI). It is
        /// converted with ConvertFromSI for the shape check and multiplied by 1000 for the
        /// instruction argument.
        /// </summary>
        double x; //x length
        /// <summary>
        /// Rectangle width in metres: the perpendicular distance of point 4 from the line through
        /// points 1 and 2.
        /// </summary>
        double y; //y length

        #region Standard Methods
        //--------------------------------------------------------------------------
        // Name : Constructor
        // Description:
        //--------------------------------------------------------------------------
        public ucCreateCutRectangle()
            : base()
        {
        }

        //--------------------------------------------------------------------------
        // Name : ActivateGeometryTemplate
        // Description:
        //--------------------------------------------------------------------------
        protected override void ActivateGeometryTemplate()
        {
            // All four markers use the sphere size from the global settings.
            double selectedSphereRadius = AppSettings.Global.TemporaryObjectSizes.SphereRadius;

            // Every input gets mode 2 and the current reference coordinate system before it is
            // activated.
            for (int i = 0; i < posInputs.Length; i++)
                posInputs[i].InitControl(i, 2, refCoordSys);

            int top = 0;
            EnableGraphicPick();
            // All four inputs are activated, so each one takes part in the layout loop below.
            posInputs[0].ActivateControl(posInputData[0], selectedSphereRadius);
            posInputs[1].ActivateControl(posInputData[1], selectedSphereRadius);
            posInputs[2].ActivateControl(posInputData[2], selectedSphereRadius);
            posInputs[3].ActivateControl(posInputData[3], selectedSphereRadius);

            // Inputs are stacked 4 px under the coordinate system combo box, then 2 px apart.
            // Inactive inputs are hidden and take up no space.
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

            // Picking starts at the first input. OK stays disabled until the base class finds a
            // valid geometry.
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
			// Each error branch below returns early, leaving lgTargetMath, x, y and radius as they
			// were on the last valid pass. A warning lets the computation continue.
			ClearInfo();

            //Verify collinearity
            if (IsThreePointsCollinear(posInputs[0].Matrix.Translation, posInputs[1].Matrix.Translation, posInputs[3].Matrix.Translation))
            {
                infoLevel = eInfoLevel.ERROR;
                msgErrorWarning = ResManager.GetString("MSG_CreateCut_Rect_Collinear");
                return;
            }

            //Ensuring that 3rd point does not lie between point 1 and point 2
            Vector3 vector1 = posInputs[1].Matrix.Translation - posInputs[0].Matrix.Translation;
            // The angle tests look at the triangle formed by points 1, 2 and 3. A negative cosine
            // at point 1 or at point 2 means point 3 projects beyond that end of the segment. If
            // both cosines are zero or positive, point 3 lies over the edge itself, and the corner
            // radius cannot be derived.
            Vector3 vector2 = posInputs[2].Matrix.Translation - posInputs[0].Matrix.Translation;
            Vector3 vector3 = posInputs[2].Matrix.Translation - posInputs[1].Matrix.Translation;
            double cosineAngle1 = vector1.Dot(vector2) / (vector1.Length() * vector2.Length());
            double cosineAngle2 = vector3.Dot(-vector1) / (vector1.Length() * vector3.Length());
            bool isPointOutside = false;
            if (cosineAngle1 < 0 || cosineAngle2 < 0)
                isPointOutside = true;
            if (!isPointOutside)
            {
                infoLevel = eInfoLevel.ERROR;
                msgErrorWarning = ResManager.GetString("MSG_CreateCut_Rect_InvalidPoint");
                return;
            }

            //Calculate plane local coordinates
            Plane plane = new Plane(posInputs[0].Matrix.Translation,
                                    posInputs[1].Matrix.Translation,
                                    posInputs[3].Matrix.Translation);
            // The plane is built from points 1, 2 and 4, so point 3 does not affect the
            // rectangle's orientation.
            normal = plane.Normal;

            //Handle reference coordinate system
            Matrix4 refMatrix = lgTargetMath.TargetMatrix;
            if (refCoordSys != null)
                refMatrix = refCoordSys.Current.GetMatrixInReference(null, refMatrix);

            //Calculate radius and rectangle length and width
            Vector3 vector4 = posInputs[1].Matrix.Translation - posInputs[0].Matrix.Translation;
            // vector6 is a unit vector in the plane, perpendicular to the first edge. The width y
            // and the centre offset are both measured along it.
            Vector3 vector5 = posInputs[3].Matrix.Translation - posInputs[0].Matrix.Translation;
            Vector3 vector6 = normal.Cross(vector4);
            vector6.Normalize();
            // x is twice the distance, along the edge, from the edge midpoint to point 3's
            // projection. Example: p1=(0,0,0), p2=(0.1,0,0), p3=(0.12,0,0) gives
            // vector7=(0.07,0,0), a dot product of 0.007, then ×2/0.1, so x=0.14.
            Vector3 vector7 = posInputs[2].Matrix.Translation - (posInputs[0].Matrix.Translation + posInputs[1].Matrix.Translation) / 2.0;
            x = Math.Abs(vector7.Dot(vector4) * 2 / vector4.Length());
            y = Math.Abs(vector5.Dot(vector6));
            Vector3 vector8 = posInputs[2].Matrix.Translation - posInputs[1].Matrix.Translation;
            vector1.Normalize();
            // The radius is the distance along the edge from point 2 to point 3's projection. With
            // the numbers above it is 0.02, which equals (0.14−0.1)/2.
            radius = Math.Abs(vector8.Dot(vector1));

            //In case radius exceeds half the length of shorter edge, adjust it
            bool isRadiusAdjusted = false;
            // The radius is capped at 95% of half the shorter side. Example: x=0.14 and y=0.06
            // give maxRadius=0.0285.
            double maxRadius = Math.Min(x, y)/2.0*0.95;
            if (radius > maxRadius)
            {
                radius = maxRadius;
                isRadiusAdjusted = true;
            }

            //Check if radius has to be changed, due to limitation for this instruction
            DataRange paramData;
            // Looks up the instruction's allowed range for "Radius". The minimum is stored in the
            // active display unit and is converted to SI before it is compared with the metre
            // values.
            if (AppSettings.CutInstDataChecker.GetParamDataRangeWithInstructionName("CutRect", true, "Radius",
                    out paramData))
            {
                if (paramData.IsMinSet)
                {
                    double minRadiusToPoints = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(paramData.MinVal);
                    //If distance to points is less than minimum
                    if (maxRadius < minRadiusToPoints)
                    {
                        infoLevel = eInfoLevel.ERROR;
                        msgErrorWarning = ResManager.GetString("MSG_CreateCut_Rect_ShortDist");
                        return;
                    }
                    //If radius calculated is less than minimum
                    if (radius < minRadiusToPoints)
                    {
                        radius = minRadiusToPoints;
                        isRadiusAdjusted = true;
                    }
                }
            }

            //Build target matrix--------------------------------------
            //Display information message about radius being adjusted
            if (isRadiusAdjusted)
            {
                // The adjustment is reported as a warning only; the adjusted radius is still used
                // for the frame and the instruction.
                infoLevel = eInfoLevel.WARNING;
                msgErrorWarning = ResManager.GetString("MSG_CreateCut_AdjustPoints1") + "\n" +
                                              ResManager.GetString("MSG_CreateCut_AdjustPoints2");
            }

            //Calculate rectangle center
            center = (posInputs[0].Matrix.Translation + posInputs[1].Matrix.Translation)
                        / 2.0 + vector6 * y / 2.0;

            //Cut direction
            if (normal.Dot(new Vector3(posInputs[0].Matrix.z)) < 0)
            {
                normal = -normal;
                cutDirection = eCutDirection.iCW;
            }
            else
            {
                cutDirection = eCutDirection.iCCW;
                vector4 = -vector4;
            }

            //Cut frame
            cutFrameX = vector4;
            cutFrameY = normal.Cross(cutFrameX);
            cutFrameX.Normalize();
            cutFrameY.Normalize();
            normal.Normalize();
            // The tool target uses the reversed X axis and the reversed normal, so its z axis
            // points into the plane, opposite the cut frame's normal.
            refMatrix = new Matrix4(-cutFrameX, cutFrameY, -normal, center);

            //Ref coordsys
            if (refCoordSys != null)
                lgTargetMath.TargetMatrix = refCoordSys.Current.GetGlobalMatrixFromReference(refMatrix);
            else
                lgTargetMath.TargetMatrix = refMatrix;

            // RefMatrix keeps the cut frame in its un-reversed form, with the same centre as the
            // target.
            lgTargetMath.RefMatrix = new Matrix4(cutFrameX, cutFrameY, normal, center);

            //Set Rectangle dimensions for template
            double xInWorldLength = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(x);
            double yInWorldLength = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(y);

            // Calculate the minimum distance X, Y, Radius
            int isLessMinimumValue = CheckShapeParameter("CutRect", "X", xInWorldLength);

            // Y is checked only when X passes, so only the first failing dimension is reported. A
            // result of 1 means below the minimum; any other non-zero result gives the maximum
            // message.
            if (isLessMinimumValue == 0)
                isLessMinimumValue = CheckShapeParameter("CutRect", "Y", yInWorldLength);

            if (isLessMinimumValue != 0)
            {
                if (isLessMinimumValue == 1)
                    msgErrorWarning = ResManager.GetString("MSG_CreateCut_MinimumShape");
                else
                    msgErrorWarning = ResManager.GetString("MSG_CreateCut_MaximumShape");

                infoLevel = eInfoLevel.ERROR;
            }

            // geometrySize is the rectangle diagonal in millimetres. Example: x=0.14 and y=0.06
            // give sqrt(140²+60²)≈152.3.
            geometrySize = Math.Sqrt(x*1000.0*(x*1000.0)+y*1000.0*(y*1000.0));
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
            // Point-based templates produce robtargets. Joint-based templates are handled in the
            // second branch. A definition with neither creates nothing and returns true.
            if (instTemplate.HasToPoint)
            {
                //Create 'via target'
                RsTarget viaTarget = null;
                if (instTemplate.HasViaPoint)
                {
                    // The via target is created before the to target, from the same lgTargetMath,
                    // then offset 0.1 along z to give an approach point above the cut centre.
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
                    if (arg.Name == "Radius")
                    {
                        // Metres are converted to millimetres and rounded to the configured number
                        // of decimals. The invariant culture keeps a '.' decimal separator.
                        // Example: radius 0.0285 gives "28.5".
                        arg.Value = Convert.ToString(Math.Round(radius * 1000, AppSettings.OutputDecimalNumber),
                            System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (arg.Name == "X")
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

                // The cut instruction data is set up before the instruction is inserted into the
                // path.
                CreateCutInstructionData(Task, moveInst);

                // Insert instruction in active PathProc,
                if (InstBefore == null)
                {
                    Task.ActivePathProcedure.Instructions.Add(moveInst);
                }
                else
                {
                    // With InstBefore given, the new instruction is placed relative to it; without
                    // it, the instruction is appended to the end of the procedure.
                    Task.ActivePathProcedure.Instructions.Add(moveInst, InstBefore);
                }
                // LastIndex counts one for the move instruction and one more when a via point is
                // attached.
                LastIndex = LastIndex + 1;

                // if viaTarget is used!
                if (viaTarget != null)
                {
                    moveInst.GetViaPointArgument().Value = viaTarget.RobTarget.Name;
                    LastIndex = LastIndex + 1;
                }
                
            }
            else if (instTemplate.HasToJointPos)
            {
                // Only six robot axes are filled from the inverse kinematics; external axes are
                // copied from their present values.
                Mechanism mechanism = Task.Mechanism;

                double[] jointValues = new double[6];
                RsJointTarget viaTarget = null;

                LgTargetMath viaTargetMath, toTargetMath;

                Matrix4 refMatrix = new Matrix4(new Vector3());

                //Revert the ref matrix
                Matrix4 refMatrixInvert = (mechanism.Transform.Matrix).Inverse();
                // The target is expressed relative to the mechanism base by multiplying with the
                // inverse of the mechanism transform, so the inverse kinematics works in the
                // robot's own frame.
                toTargetMath = new LgTargetMath(refMatrix, refMatrixInvert.Multiply(lgTargetMath.TargetMatrix));
                toTargetMath.SetRefMatrixInvertOfTarget();
                bool isSafe = true;
                if (instTemplate.HasViaPoint)
                {
                    //Add approach for viaTarget
                    viaTargetMath = toTargetMath.Copy();
                    // The via pose is a copy of the to pose, moved 0.1 along z, matching the
                    // approach offset in the point branch.
                    viaTargetMath.SetOffset(new Vector3(0, 0, 0.1), false);

                    if (mechanism.CalculateInverseKinematics(viaTargetMath.TargetMatrix, 
                                                            Task.ActiveTool.Frame.Matrix, false, ref jointValues) == true)
                    {
                        //Create viaTarget as jointTarget
                        viaTarget = new RsJointTarget();
                        viaTarget.Name = lgTask.GetJointTargetName(AppSettings.Global.CreateDefaults.JointTargetPrefix);
                        Task.DataDeclarations.Add(viaTarget);

                        //Set jointValues;
                        RobotAxisValues robotJointValues = new RobotAxisValues();
                        robotJointValues.Rax_1 = jointValues[0];
                        robotJointValues.Rax_2 = jointValues[1];
                        robotJointValues.Rax_3 = jointValues[2];
                        robotJointValues.Rax_4 = jointValues[3];
                        robotJointValues.Rax_5 = jointValues[4];
                        robotJointValues.Rax_6 = jointValues[5];
                        viaTarget.SetRobotAxes(robotJointValues, true);
                        viaTarget.SetExternalAxes(lgTask.GetPresentExtAxValues(), true);
                    }
                    else
                    {
                        // If the via pose is unreachable, isSafe skips the to target as well, and
                        // the method reports failure and writes a warning to the log.
                        bCreateInstReturn = false;
                        isSafe = false;

                        string[] strMessages = new string[] { ResManager.GetString("OUTPUT_PointUnReachable") };
                        UserMessage msg = new UserMessage(ResManager.GetString("OUTPUT_CreateAirInstruction"), strMessages, true);

                        MainClass.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("OUTPUT_CreateAirInstruction"), 
                            ResManager.GetString("OUTPUT_PointUnReachable"));
                    }
                }
                if (isSafe)
                {
                    // jointValues is reused; the via solution is overwritten by the to solution
                    // here.
                    if (mechanism.CalculateInverseKinematics(toTargetMath.TargetMatrix,
                        Task.ActiveTool.Frame.Matrix, false, ref jointValues) == true)
                    {
                        //Create toTarget as jointTarget
                        RsJointTarget toTarget = new RsJointTarget();
                        toTarget.Name = lgTask.GetJointTargetName(AppSettings.Global.CreateDefaults.JointTargetPrefix);
                        Task.DataDeclarations.Add(toTarget);

                        //Set jointValues;
                        RobotAxisValues robotJointValues = new RobotAxisValues();
                        robotJointValues.Rax_1 = jointValues[0];
                        robotJointValues.Rax_2 = jointValues[1];
                        robotJointValues.Rax_3 = jointValues[2];
                        robotJointValues.Rax_4 = jointValues[3];
                        robotJointValues.Rax_5 = jointValues[4];
                        robotJointValues.Rax_6 = jointValues[5];
                        toTarget.SetRobotAxes(robotJointValues, true);
                        toTarget.SetExternalAxes(lgTask.GetPresentExtAxValues(), true);

                        //Create Instruction with correct inputs
                        RsMoveInstruction instTo = new RsMoveInstruction(Task, instTemplate.DefinitionName,
                                                                        instTemplate.TemplateName, toTarget.Name);

                        // The joint instruction is built with only the target name. The tool
                        // argument is filled afterwards, if the template has one.
                        if (InstBefore == null)
                        {
                            Task.ActivePathProcedure.Instructions.Add(instTo);
                        }
                        else
                        {
                            Task.ActivePathProcedure.Instructions.Add(instTo, InstBefore);
                        }

                        LastIndex = LastIndex + 1;

                        RsInstructionArgument toolArg = instTo.GetToolArgument();
                        if (toolArg != null)
                        {
                            toolArg.Value = Task.ActiveTool.Name;
                        }
                       
                        // if viaTarget is used!
                        if (viaTarget != null)
                        {
                            instTo.GetViaPointArgument().Value = viaTarget.Name;
                            LastIndex = LastIndex + 1;
                        }
                    }
                    else
                    {
                        // An unreachable to pose returns false, and no instruction is added.
                        bCreateInstReturn = false;
                        string[] strMessages = new string[] { ResManager.GetString("OUTPUT_ApproachPointUnReachable") };
                        UserMessage msg = new UserMessage(ResManager.GetString("OUTPUT_CreateAirInstruction"),
                            strMessages, true);

                        MainClass.OutputLog(LogMessageSeverity.Warning, 
                            ResManager.GetString("OUTPUT_CreateAirInstruction"),
                            ResManager.GetString("OUTPUT_PointUnReachable"));
                    }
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
                    // Only definitions whose name contains "CutRect" are offered. Each of their
                    // templates is tried once as a joint move and once as a linear move, and only
                    // valid combinations are kept.
                    if (definition.Name.Contains("CutRect"))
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
            if (definitionList.Count > 0)
            {
                // The sort relies on Definition's own ordering, which the ArrayList uses here.
                definitionList.Sort();
                for (int i = 0; i < definitionList.Count; i++)
                    cbActiveProcess.Items.Add((Definition)definitionList[i]);
            }
        }

        //--------------------------------------------------------------------------
        // Name : InitCutTemplate
        //--------------------------------------------------------------------------
        protected override void InitCutTemplate()
        {
            // This cut needs exactly four point inputs, and ActivateGeometryTemplate indexes all
            // four directly.
            posInputData = new PosInputData[4];
            posInputs = new PosInput[4];

            pbCutPicture.BackgroundImage = (Image)pictureResources.GetObject("Template_CutRectangle");
            pbCutPicture.BackgroundImageLayout = ImageLayout.Stretch;

            //Plane point 1 
            posInputData[0] = new PosInputData("point1", string.Empty, 16, 4, false, true);

            //Plane point 2
            posInputData[1] = new PosInputData("point2", string.Empty, 16, 4, false, true);

            //Plane point 3
            posInputData[2] = new PosInputData("point3", string.Empty, 16, 5, false, true);

            //Plane point 4 
            posInputData[3] = new PosInputData("point4", string.Empty, 16, 5, false, true);

            for (int i = 0; i < posInputs.Length; i++)
                posInputs[i] = new PosInput(i);
        }

        //--------------------------------------------------------------------------
        // Name : CreateGeometryTemplate
        //--------------------------------------------------------------------------
        protected override IndicatorObject CreateGeometryTemplate()
        {
            IndicatorObject indObj = new IndicatorObject();

            // The preview takes the rectangle dimensions and radius directly, with no extra frame
            // vectors, unlike the slot preview.
            indObj.CreateCutRectangleTemplate(lgTargetMath.TargetMatrix, null, null, x, y, radius, defLeadData);

            return indObj;
        }
		#endregion
    }
}
