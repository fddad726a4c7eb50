/*
 * Builds a RobotStudio user control that creates a cut instruction following a 2D shape read from
 * a .cad file in the first IRC5 controller's HOME\CwCadShapes folder. InitCutTemplate creates a
 * single position input and the picture, and BuildControls then lays out every control, including
 * the shape-name text box and browse button. BuildControls indexes posInputs, so InitCutTemplate
 * must fill it first. UpdateMatrix turns the position input into the cut frame and target matrix.
 * CreateGeometryTemplate and CreateCutInstruction read that frame and the shape name from
 * tbShapeDataName, and the browse button writes the name. AddRsInstructionTemplates fills the
 * process combo box with matching definitions.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Math;

using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;

namespace ProcessPac.CreateForms
{
    public class ucCreateCut2DShape : ucCreateCutBase
    {
        /// <summary>
        /// Created and placed by BuildControls, not in the constructor.
        /// </summary>
        private Label lblShapeData;
        /// <summary>
        /// Holds the shape file name without its extension; CreateCutInstruction and
        /// CreateGeometryTemplate append ".cad" to it and prefix the controller's HOME\CwCadShapes
        /// path.
        /// </summary>
        private TextBox tbShapeDataName;
        private Button btnSelectShapeDataFile;

        #region Constructor & destructor

        public ucCreateCut2DShape()
        {
        }

        /// <summary>
        /// Sets every position input to Z-vector mode against refCoordSys, then activates only the
        /// first one. Active inputs are stacked below the reference combo box and inactive ones are
        /// hidden. The first input gets the pick arrow, and OK stays disabled until the base logic
        /// re-enables it.
        /// </summary>
        protected override void ActivateGeometryTemplate()
        {
            double sphereRadius = AppSettings.Global.TemporaryObjectSizes.SphereRadius;

            for (int i = 0; i < posInputs.Length; i++)
            {
                posInputs[i].InitControl(i, PosInput.ZVECTOR, refCoordSys);
            }

            int top = 0;

            EnableGraphicPick();

            posInputs[0].ActivateControl(posInputData[0], sphereRadius);
            // Stacking starts 4 px below the reference combo box.
            top = refCBCoordSystem.Bottom + 4;

            for (int i = 0; i < posInputs.Length; i++)
            {
                if (posInputs[i].IsActive)
                {
                    posInputs[i].Visible = true;
                    posInputs[i].Top = top;
                    // Each active input sits 2 px below the previous one; with a Bottom of 60 the
                    // next input's Top is 62.
                    top = posInputs[i].Bottom + 2;
                }
                else
                {
                    posInputs[i].Visible = false;
                }
            }
 
            // arrow showing on first input
            activePosInput = posInputs[0];
            activePosInput.ShowArrow = true;
            btnOK.Enabled = false;
            autoIncrementEnabled = true;
        }

        protected override void UpdateMatrix()
        {
            Matrix4 mat = lgTargetMath.TargetMatrix;

            if (refCoordSys != null)
                mat = refCoordSys.Current.GetMatrixInReference(null, mat);

            // The cut frame is derived entirely from the single position input: its translation is
            // the centre and its z axis is the normal.
            center = posInputs[0].Matrix.Translation;

            normal = new Vector3(posInputs[0].Matrix.z);
            cutFrameY = new Vector3(posInputs[0].Matrix.y);
            // X = Y × normal makes (X, Y, normal) right-handed. For example, with y = (0,1,0) and
            // z = (0,0,1), X = (1,0,0). X is computed before the inputs are normalized, so it is
            // normalized as well.
            cutFrameX = cutFrameY.Cross(normal);
            cutFrameX.Normalize();
            cutFrameY.Normalize();
            normal.Normalize();

            // The target negates X and the normal but keeps Y, which is a 180° turn about Y. The
            // frame stays right-handed and the target's Z points against the normal.
            mat = new Matrix4(-cutFrameX, cutFrameY, -normal, center);

            // The frame is expressed in the selected reference, so it is converted to global
            // coordinates when a reference exists.
            if (refCoordSys != null)
                lgTargetMath.TargetMatrix = refCoordSys.Current.GetGlobalMatrixFromReference(mat);
            else
                lgTargetMath.TargetMatrix = mat;

            // RefMatrix keeps the unflipped frame (X, Y, normal) and is not passed through the
            // reference conversion.
            lgTargetMath.RefMatrix = new Matrix4(cutFrameX, cutFrameY, normal, center);
        }

        /// <summary>
        /// Adds one move instruction, plus a via point when the definition has one, but only when
        /// the selected definition has a to-point. Otherwise nothing is added and the method still
        /// returns true. LastIndex advances once per created target.
        /// </summary>
        protected override bool CreateCutInstruction(RsTask Task, RsInstruction InstBefore, ref int LastIndex, ProcessPac.RobotConfigurationTools.RobotConfiguration ConfigSetting)
        {
            bool isOk = true;

            LgTask lgTask = new LgTask(Task);
            Definition SelectedDefinition = SelectedInstDefinition;

            if (SelectedDefinition.HasToPoint)
            {
                RsTarget viaTarget = null;

                if (SelectedDefinition.HasViaPoint) 
                {
                    // The via target starts at the same pose as the to-target and is then offset
                    // 0.1 along Z.
                    viaTarget = lgTask.CreateTarget(lgTargetMath, ConfigSetting, 1);
                    LgTarget lgTar = new LgTarget(viaTarget);
                    lgTar.SetOffset(new Vector3(0, 0, 0.1), false);
                }

                RsTarget toTarget = lgTask.CreateTarget(lgTargetMath, ConfigSetting, 1);

                Definition def = SelectedInstDefinition;
                RsMoveInstruction inst = new RsMoveInstruction(Task, def.DefinitionName, def.TemplateName,
                    def.MotionType, Task.ActiveWorkObject.Name, toTarget.Name,
                    Task.ActiveTool.Name);

                double radius;
                // Only an argument named exactly "CadShapeName" is set; it receives the text box
                // content converted to a RAPID string value.
                foreach (RsInstructionArgument ria in inst.InstructionArguments)
                {
                    if (ria.Name == "CadShapeName")
                    {
                        ria.Value = PpHelper.RapidStringValue(tbShapeDataName.Text);
                    }
                }

                // The path points into the first IRC5 controller's system folder. When the minimum
                // radius can be read, geometrySize becomes radius × 2000, so a radius of 0.005
                // gives 10. On failure geometrySize keeps its previous value.
                if (PpHelper.GetMinumRadiusFromFile((Project.ActiveProject as ABB.Robotics.RobotStudio.Stations.Station).Irc5Controllers[0].SystemPath + "\\HOME\\CwCadShapes\\" + tbShapeDataName.Text + ".cad", out  radius))
                {
                    geometrySize = radius *2000;
                }

                // Instruction data is created before the instruction is added to the procedure.
                CreateCutInstructionData(Task, inst);

                // With no InstBefore the instruction is appended to the active path procedure;
                // otherwise it is inserted relative to InstBefore.
                if (InstBefore == null)
                {
                    Task.ActivePathProcedure.Instructions.Add(inst);
                }
                else
                {
                    Task.ActivePathProcedure.Instructions.Add(inst, InstBefore);
                }

                LastIndex = LastIndex + 1;

                if (viaTarget != null)
                {
                    // The via-point argument is filled only after the instruction has been added,
                    // and it counts as a second index step.
                    inst.GetViaPointArgument().Value = viaTarget.RobTarget.Name;
                    LastIndex = LastIndex + 1;
                }
            }

            return isOk;
        }

        /// <summary>
        /// Collects definitions from every non-private process definition whose name contains
        /// "CutCad". Each of their templates is tried twice, once as Joint and once as Linear, and
        /// only valid results are kept. The list is sorted and loaded into cbActiveProcess.
        /// </summary>
        protected override void AddRsInstructionTemplates(ABB.Robotics.RobotStudio.Stations.RsTask Task)
        {
            ArrayList definitions = new ArrayList();
            foreach (RsProcessDefinition PD in Task.ProcessDefinitions)
            {
                if (ObjAttributes.RsProcessDefinitionIsPrivate(PD)) 
                    continue;
                foreach (RsProcessTemplate PT in PD.ProcessTemplates)
                {
                    if (PD.Name.Contains("CutCad"))
                    {
                        ABB.Robotics.RobotStudio.Stations.MotionType MT = MotionType.Joint;

                        ProcessPac.InstTemplates.Definition def = new ProcessPac.InstTemplates.Definition(Task, PD.Name, PT.Name, MT, false, false, true);

                        if (def.Valid)
                        {
                            definitions.Add(def);
                        }

                        ABB.Robotics.RobotStudio.Stations.MotionType MT2 = MotionType.Linear;

                        ProcessPac.InstTemplates.Definition def2 = new ProcessPac.InstTemplates.Definition(Task, PD.Name, PT.Name, MT2, false, false, true);

                        if (def2.Valid)
                        {
                            definitions.Add(def2);
                        }
                    }
                }
            }

            // The combo box is cleared even when no definition matches, leaving it empty.
            cbActiveProcess.Items.Clear();
            if (definitions.Count > 0)
            {
                // ArrayList.Sort relies on Definition's own comparison, so the combo box order
                // follows that comparison.
                definitions.Sort();
                for (int i = 0; i < definitions.Count; i++)
                {
                    cbActiveProcess.Items.Add((Definition)definitions[i]);
                }
            }
        }

        /// <summary>
        /// Sizes both arrays to one entry, so this template has exactly one position input,
        /// labelled "Point 1".
        /// </summary>
        protected override void InitCutTemplate()
        {
            posInputData = new PosInputData[1];
            posInputs = new PosInput[1];

            // Load cut pictures 
 
            pbCutPicture.BackgroundImage = (Image)pictureResources .GetObject("Template_CutCAD");
            pbCutPicture.BackgroundImageLayout = ImageLayout.Stretch;

            // Init Pos Inputs.
            for (int i = 0; i < posInputData.Length; i++)
            {
               // The label is 1-based: index 0 gives "Point 1".
               string s = "Point " + (i + 1).ToString();
                posInputData[i] = new PosInputData(s, string.Empty,
                    16, 0, false, true);
            }

            for (int i = 0; i < posInputs.Length; i++)
            {
                posInputs[i] = new PosInput(i);
            }
        }

        /// <summary>
        /// Builds the preview from the shape file using the target matrix and cut axes last
        /// computed by UpdateMatrix, together with defLeadData. The file path is built the same way
        /// as in CreateCutInstruction.
        /// </summary>
        protected override IndicatorObject CreateGeometryTemplate()
        {
           IndicatorObject geoTemplate = new IndicatorObject();
            Station station = Project.ActiveProject as Station;
            geoTemplate.Create2DShapeTemplate(lgTargetMath.TargetMatrix, cutFrameX, cutFrameY, station.Irc5Controllers[0].SystemPath + "\\HOME\\CwCadShapes\\" + tbShapeDataName.Text + ".cad", defLeadData);

            return geoTemplate;
        }
       #endregion
        #region DialogBox Controls
        /// <summary>
        /// Places controls top to bottom with a running top offset. Outside the group box they use
        /// an 8 px side margin; inside it, positions restart at 16 px.
        /// </summary>
        protected override void BuildControls()
        {
            this.SuspendLayout();

            ref_Z_Vector = new PosInput(0, PosInput.ZVECTOR);
            ref_X_Vector = new PosInput(1, PosInput.XVECTOR);

            refCBCoordSystem = new ReferenceComboBox();

            refCBCoordSystem.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            refCBCoordSystem.GraphicalFrameSize = 0.25;
            refCBCoordSystem.GraphicalFrameWidth = 5;
            refCBCoordSystem.Location = new Point(16, 32);
            refCBCoordSystem.Name = "m_RefCoordSystem";
            refCBCoordSystem.RefCoordSys = null;
            refCBCoordSystem.ShowGraphicalFrame = true;
            refCBCoordSystem.Size = new Size(352, 21);
            refCBCoordSystem.TabIndex = 1;
            refCBCoordSystem.Text = "referenceComboBox1";
            refCBCoordSystem.Click += new EventHandler(OnRefCoordSystemClick);

            gbDataInputs.Controls.Add(refCBCoordSystem);


            //  Tool tipp 
            toolTip = new ToolTip(components);

            //  AutoOK 
            chkAutoOK = new CheckBox();
            chkAutoOK.AutoSize = true;
            chkAutoOK.Location = new Point(8, 261);
            chkAutoOK.Name = "m_AutoOk";
            chkAutoOK.Size = new Size(66, 17);
            chkAutoOK.TabIndex = 5;
            chkAutoOK.Text = "Auto OK";
            chkAutoOK.UseVisualStyleBackColor = true;
            this.Controls.Add(chkAutoOK);

            //  air position input
            airPosInputData = new PosInputData(ResManager.GetString("Label_Text_POSITION"), string.Empty,
                    16, 0, false, true);

            int side = 8;
            int width = ClientSize.Width - 2 * side;
            int right = side + width;

            //
            //  btnNailed
            //
            InterfaceHelper.DefineButton(this, btnNailed, 16, -1);

            int top = 0;
            // The nailed button is right-aligned on the first row, and the rows below start under
            // it.
            btnNailed.Location = new Point(right - btnNailed.Width, top);

            top += btnNailed.Height + 4;

            //
            //  cbActiveProcess
            //
            cbActiveProcess.Location = new Point(side, top);
            // The width leaves equal margins on both sides, because Left equals the side margin.
            cbActiveProcess.Width = this.ClientSize.Width - 2 * cbActiveProcess.Left;
            // The label's bottom edge lines up with the combo box's top, placing it just above the
            // combo box.
            lblActiveProcess.Location = new Point(side, cbActiveProcess.Top - lblActiveProcess.Height);
            lblActiveProcess.Text = ResManager.GetString("Label_ActiveProcess");
            top += cbActiveProcess.Height + 4;

            //
            //  lblToolData
            //
            lblToolData.Location = new Point(side, top);
            lblToolData.Text = ResManager.GetString("Label_Tool");
            top += lblToolData.Height;

            //
            //  cbToolData
            //
            cbToolData.Location = new Point(side, top);
            cbToolData.Width = cbActiveProcess.Width;
            top += cbToolData.Height + 4;

            //
            //  lblWObjData
            //
            lblWObjData.Location = new Point(side, top);
            lblWObjData.Text = ResManager.GetString("Label_WorkObject");
            top += lblWObjData.Height;

            //
            //  cbWObjData
            //
            cbWObjData.Location = new Point(side, top);
            cbWObjData.Width = cbActiveProcess.Width;
            top += cbWObjData.Height + 2;

            lblShapeData = new Label();
            lblShapeData.Text = "Shape Data";
            this.Controls.Add(lblShapeData);
            lblShapeData.Location = new Point(side, top);
            top += lblShapeData.Height;
        
            tbShapeDataName = new TextBox();
            tbShapeDataName.Size = new Size(150, 20);
                                    
            this.Controls.Add(tbShapeDataName);
            tbShapeDataName.Location = new Point(side, top);

            btnSelectShapeDataFile = new Button();
            btnSelectShapeDataFile.Text = " ...";
            btnSelectShapeDataFile.Size = new  Size(30,20);
            
            this.Controls.Add(btnSelectShapeDataFile);
            // The browse button sits 2 px to the right of the text box: 8 + 150 + 2 = 160.
            btnSelectShapeDataFile.Location = new Point(side + tbShapeDataName.Width + 2, top);
            btnSelectShapeDataFile.MouseClick +=new MouseEventHandler(btnSelectShapeDataFile_MouseClick);
            
            top += tbShapeDataName.Height + 2;


            gbDataInputs.Location = new Point(side, top);
            gbDataInputs.Width = width;

            gbDataInputs.Text = InterfaceHelper.TextDataInput;

            // From here on, positions are relative to the group box's client area.
            width = gbDataInputs.ClientSize.Width - 2 * side;
            top = 16;

            lblRefCoordSystem.Location = new Point(side, top);
            lblRefCoordSystem.Text = ResManager.GetString("Label_Text_REFERENCE");
            top += lblRefCoordSystem.Height;

            refCBCoordSystem.Location = new Point(side, top);
            refCBCoordSystem.Width = width;
            top += refCBCoordSystem.Height + 4;



            // The loop bound comes from posInputData but indexes posInputs; InitCutTemplate
            // creates both with the same length.
            for (int i = 0; i < posInputData.Length; i++)
            {
                posInputs[i].Width = width;
                posInputs[i].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                posInputs[i].SelectPosInput += new PosInput.PosInputEventHandler(PosInput_SelectPosInput);
                posInputs[i].ValueChanged += new PosInput.PosInputEventHandler(PosInput_ValueChanged);

                gbDataInputs.Controls.Add(posInputs[i]);

                posInputs[i].Location = new Point(side, top);

                top += posInputs[i].Height + 4;
            }

            // The group box height shrinks to fit the last input plus its 4 px gap.
            gbDataInputs.ClientSize = new Size(gbDataInputs.ClientSize.Width, top);

            top = gbDataInputs.Top + gbDataInputs.Height + 4;

            //
            //  pbCutPicture
            //
            pbCutPicture.Location = new Point(gbDataInputs.Left, top);

            pbCutPicture.Size = new Size(gbDataInputs.Width, 150);
            top = pbCutPicture.Top + pbCutPicture.Height + 4;

            //
            //  btnCancel
            //
            InterfaceHelper.DefineButton(this, btnCancel, 4, -1);

            //
            //  btnOK, btnPresent
            //
            InterfaceHelper.DefineButton(this, btnOK, 256, -1);
            InterfaceHelper.DefineButton(this, btnPresent, 64, -1);

            //
            //  chkAutoOK
            //
            chkAutoOK.Location = new Point(gbDataInputs.Left, top);

            top = chkAutoOK.Top + chkAutoOK.Height;

            // Buttons are placed right to left: Cancel at the group box's right edge, then OK and
            // Present each 4 px further left.
            btnCancel.Location = new Point(gbDataInputs.Left + gbDataInputs.Width - btnCancel.Width, top);
            btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 4, btnCancel.Top);
            btnPresent.Location = new Point(btnOK.Left - btnPresent.Width - 4, btnOK.Top);

            //
            //  Translator
            //
            toolTip.SetToolTip(btnNailed, ResManager.GetString("Tooltip_NAILED_UP"));
           
            chkAutoOK.Text = ResManager.GetString("Label_Text_AUTO_OK");
            toolTip.SetToolTip(chkAutoOK, ResManager.GetString("Tooltip_AUTO_OK"));

            // The form height ends at the bottom of the Cancel button plus the bottom border, and
            // the width is the minimum width.
            ClientSize = new Size(MinimumSize.Width, btnCancel.Top + btnCancel.Height +
                InterfaceHelper.BottomBorder);

            gbDataInputs.Visible = true;

            refCBCoordSystem.SelectionChanged += new EventHandler(OnRefCoordSystemSelectionChanged);

            // The graphical frame is turned off once layout is complete, overriding the earlier
            // true.
            refCBCoordSystem.ShowGraphicalFrame = false;

            this.ResumeLayout(true);
        }
        #endregion

        /// <summary>
        /// Lets the user pick a shape file starting in the controller's HOME\CwCadShapes folder.
        /// Only the bare name is stored, so "Star.cad" becomes "Star". Because ".cad" is always
        /// appended later, choosing a file with another extension still refers to a .cad file of
        /// that name. Cancelling leaves the text unchanged.
        /// </summary>
        private void btnSelectShapeDataFile_MouseClick(object sender, MouseEventArgs e)
            {
            Station station = Project.ActiveProject as Station;
            OpenFileDialog openCadFile = new OpenFileDialog();
            openCadFile.Filter = "All files (*.*)| *.*";
            openCadFile.InitialDirectory = station.Irc5Controllers[0].SystemPath + "\\HOME\\CwCadShapes";
            openCadFile.RestoreDirectory = true;
            DialogResult dr = openCadFile.ShowDialog();
            if (dr == DialogResult.OK)
                {
                string cadFileName =  System.IO.Path.GetFileName( openCadFile.FileName);
                tbShapeDataName.Text = System.IO.Path.GetFileNameWithoutExtension(cadFileName);
                // Called after the new name is stored.
                UpdateIndicators();
                }
            return;
            }
    }
}
