/*
 * Provides a panel that edits three tool-relative points of a tool: gas-cup hit point, bottom of
 * gas cup and end of contact tip, each in a PosInput control, plus three hidden length fields.
 * UpdateControl wraps the tool data, turns the stored tool-local points into global matrices for
 * display, and starts a one-second timer that centres the view on the tool frame. Choosing a
 * PosInput turns on graphic picking, and each pick moves the active input to the picked position.
 * ApplyNewData converts the positions back to tool-local values and writes them to the tool. It
 * depends on UpdateControl having created _LgToolData, which DeactivateControl disposes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Math;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.InstTemplates;

namespace ProcessPac.TreeViewUserControls
{
    public class ucToolProperties : CommonUCInterface
    {
        /// <summary>
        /// Parallel to posInputDatas. Both are indexed by PosInput.Index: 0 is the hit point, 1 the
        /// bottom of the gas cup and 2 the contact tip.
        /// </summary>
        private ppUserControls.PosInput[] posInputs = new ppUserControls.PosInput[3];
        private System.ComponentModel.IContainer components;
        private ppUserControls.PosInput m_ActivePosInput = null;
        private ppUserControls.PosInputData[] posInputDatas = new ppUserControls.PosInputData[3];
        private NumericTextBoxArray m_WireClearanceGasCupSearch = null;
        private NumericTextBoxArray m_GasCupClearanceWireSearch = null;
        private NumericTextBoxArray m_WireDiamter= null;
        private LgPpTool _LgToolData=null;
        private System.Windows.Forms.Timer tiSetViewCenter;

        /// <summary>
        /// InitializeComponent must run first, because BuildControls configures the timer that it
        /// creates.
        /// </summary>
        public ucToolProperties():base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            BuildControls();
        }

        private void BuildControls()
        {
            // Stays true until the first UpdateControl clears it, so value changes made while
            // building never reach the change handler.
            _blockEventFlag = true;

            // Max width and height
            this.Size = new Size(288, 450);
            // cy stacks the position inputs vertically. Its final value becomes the control
            // height.
            int cy = 0;
            int cx = 0;

            //Wire clearance for gas cup search
            m_WireClearanceGasCupSearch = new NumericTextBoxArray();
            // Length quantities are shown in the active unit and kept in SI. UpdateControl and
            // ApplyNewData do the conversion.
            m_WireClearanceGasCupSearch.NumTextBoxes = 1;
            m_WireClearanceGasCupSearch.LabelQuantity = BuiltinQuantity.Length;
            m_WireClearanceGasCupSearch.LabelText = ResManager.GetString("ToolProperty_WireClearanceForGasCupSearch");
            m_WireClearanceGasCupSearch.Width = this.Width;
            this.Controls.Add(m_WireClearanceGasCupSearch);

            // Distance between gas cup and wire for wire search
            m_GasCupClearanceWireSearch = new NumericTextBoxArray();
            m_GasCupClearanceWireSearch.NumTextBoxes = 1;
            m_GasCupClearanceWireSearch.LabelQuantity = BuiltinQuantity.Length;
            m_GasCupClearanceWireSearch.LabelText = ResManager.GetString("ToolProperty_GasCupClearanceForWireSearch");
            m_GasCupClearanceWireSearch.Width = this.Width;
            this.Controls.Add(m_GasCupClearanceWireSearch);

            // Diameter of wire on the wire spool
            m_WireDiamter= new NumericTextBoxArray();
            m_WireDiamter.NumTextBoxes = 1;
            m_WireDiamter.LabelQuantity = BuiltinQuantity.Length;
            m_WireDiamter.LabelText = ResManager.GetString("ToolProperty_WireDiameter");
            m_WireDiamter.Width = this.Width;
            this.Controls.Add(m_WireDiamter);

            for (int i = 0; i < posInputs.Length; i++)
            {
                // The index given here is the one the handlers use to address posInputDatas.
                posInputs[i] = new ppUserControls.PosInput(i);
                posInputs[i].Location = new Point(cx, cy);
                posInputs[i].Width = this.Width;
                // With inputs H pixels tall, the third input starts at 2H+8 and the final height
                // is 3H+12.
                cy += posInputs[i].Height + 4;
                posInputs[i].Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                this.Controls.Add(posInputs[i]);

                // All three inputs share these handlers. The sender identifies which input raised
                // the event.
                posInputs[i].SelectPosInput +=new ppUserControls.PosInput.PosInputEventHandler(PosInput_SelectPosInput);
                posInputs[i].ValueChanged += new ppUserControls.PosInput.PosInputEventHandler(PosInput_ValueChanged);
            }

            // The wire settings are not used, keep them hidden
            m_WireClearanceGasCupSearch.Visible = false;
            m_GasCupClearanceWireSearch.Visible = false;
            m_WireDiamter.Visible = false;
            posInputDatas[0] = new ppUserControls.PosInputData(ResManager.GetString("ToolProperty_GasCupHitPoint"),string.Empty,16,1,false,true);
            posInputDatas[1] = new ppUserControls.PosInputData(ResManager.GetString("ToolProperty_BottomOfGasCup"), string.Empty, 16,1, false,true);
            posInputDatas[2] = new ppUserControls.PosInputData(ResManager.GetString("ToolProperty_EndOfContactTip"), string.Empty, 16,1, false,true);
            // Timer delays calling ViewCenter with the tip target
            tiSetViewCenter.Interval = 1000;
            tiSetViewCenter.Enabled = false;
            tiSetViewCenter.Stop();
            // Overrides the 450-pixel height set at the top with the stacked height of the inputs.
            Height = cy;
        }

        public void UpdateControl(RsToolData ToolData)
        {
            _blockEventFlag = true;

            // A new wrapper is created on each call. ApplyNewData and the timer tick read this
            // instance.
            _LgToolData = new LgPpTool(ToolData);

            Matrix4[] PosMatrix = new Matrix4[posInputs.Length];

            // Convert local coordinates to global
            LgTargetMath tm = new LgTargetMath(_LgToolData.ToolData.Frame.GlobalMatrix,
                _LgToolData. ToolData.Frame.GlobalMatrix);
            tm.SetRefMatrixInvertOfTarget();
            
            // The stored points are tool-local. ConvertToGlobal turns each one into a global
            // matrix using the reference matrix.
            PosMatrix[0] = ConvertToGlobal(_LgToolData.Properties.SearchHitPoint, tm.RefMatrix);
            PosMatrix[1] = ConvertToGlobal(_LgToolData.Properties.BottomOfGasCup, tm.RefMatrix);

            // The contact tip is stored only as a stick-out along tool z. A stick-out of 0.015
            // becomes the local point (0, 0, 0.015).
            PosMatrix[2] = ConvertToGlobal(new Vector3(0, 0, _LgToolData.Properties.NominalStickOut), tm.RefMatrix);

            for (int i = 0; i < posInputs.Length; i++)
            {
                posInputs[i].InitControl(i, 2, tm.RefMatrix);
                // Every input uses the same reference matrix, and its marker radius is half of the
                // configured sphere radius.
                posInputs[i].ActivateControl(posInputDatas[i], AppSettings.Global.TemporaryObjectSizes.SphereRadius / 2,
                    PosMatrix[i], true);
                posInputs[i].AutoViewCenter = true;  // Only Autoview for now
            }

            // Converts SI to the active unit. For example, 0.001 m is shown as 1 when millimetres
            // are active.
            m_WireClearanceGasCupSearch[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(_LgToolData.Properties.WireClearanceGasCupSearch);
            m_GasCupClearanceWireSearch[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(_LgToolData.Properties.GasCupClearanceWireSearch);
            m_WireDiamter[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(_LgToolData.Properties.WireDiameter);
            // Timer delays calling ViewCenter with the tip target
            tiSetViewCenter.Enabled = true;
            tiSetViewCenter.Start();
           
            // Change handling is re-enabled only after every field has been filled.
            _blockEventFlag = false;
        }

        public void ApplyNewData()
        {
            LgTargetMath tm = new LgTargetMath(_LgToolData.ToolData.Frame.GlobalMatrix,
                _LgToolData.ToolData.Frame.GlobalMatrix);
            tm.SetRefMatrixInvertOfTarget();
            tm.RefMatrix.Inverse();
            // ConvertToLocal inverts the reference matrix internally, reversing ConvertToGlobal.
            _LgToolData.Properties.SearchHitPoint = ConvertToLocal(posInputs[0].Position, tm.RefMatrix);
            _LgToolData.Properties.BottomOfGasCup = ConvertToLocal(posInputs[1].Position, tm.RefMatrix);
            // Nominal stick out for the tip target point
            Vector3 pt = ConvertToLocal(posInputs[2].Position, tm.RefMatrix);
            _LgToolData.Properties.NominalStickOut = pt.z;
            _LgToolData.Properties.WireClearanceGasCupSearch = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_WireClearanceGasCupSearch[0].Value);
            _LgToolData.Properties.GasCupClearanceWireSearch = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_GasCupClearanceWireSearch[0].Value);
            _LgToolData.Properties.WireDiameter = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_WireDiamter[0].Value);

             // Properties reach the tool object only through this write.
             _LgToolData.WritePropertiesToObject();
        }

        /// <summary>
        /// Clears the active input, disposes the wrapper and resets all three inputs before base
        /// cleanup.
        /// </summary>
        public override void DeactivateControl()
        {
            m_ActivePosInput= null;
            if (_LgToolData != null)
            {
                _LgToolData.Dispose();
                _LgToolData=null;
            }
            for (int i = 0; i < posInputs.Length; i++)
                posInputs[i].ResetControl();

            base.DeactivateControl();
        }

        /// <summary>
        /// Choosing a different input moves the arrow to it while picking stays on. Choosing the
        /// active input again turns picking off and clears it. Choosing one when none is active
        /// turns picking on.
        /// </summary>
        private void PosInput_SelectPosInput(Object r, EventArgs e)
        {
            ppUserControls.PosInput t = ((ppUserControls.PosInput)r);
            if (m_ActivePosInput != null)
            {
                if (t.Index != m_ActivePosInput.Index)
                {
                    m_ActivePosInput.ShowArrow = false;
                    m_ActivePosInput = t;
                    m_ActivePosInput.ShowArrow = true;
                }
                else
                {
                    DisableGraphicPick();
                    m_ActivePosInput.ShowArrow = false;
                    m_ActivePosInput = null;
                }
            }
            else
            {
                m_ActivePosInput = t;
                m_ActivePosInput.ShowArrow = true;
                EnableGraphicPick();
            }
        }
		
        private void PosInput_ValueChanged(Object r, EventArgs e)
        {
            if(!_blockEventFlag)
                EnableApplyButton();
        }
        private void EnableApplyButton()
        {
         }

        /// <summary>
        /// Builds a translation matrix from pos and premultiplies it by Reference. The result's
        /// translation is pos expressed through Reference.
        /// </summary>
        private Matrix4 ConvertToGlobal(Vector3 pos, Matrix4 Reference)
        {
            Matrix4 mtfm = new Matrix4(pos);
            return Reference.Multiply(mtfm);
        }
       
        /// <summary>
        /// Inverse of ConvertToGlobal: ConvertToLocal(ConvertToGlobal(p, R).Translation, R) gives
        /// back p.
        /// </summary>
        private Vector3 ConvertToLocal(Vector3 pos, Matrix4 Reference)
        {
            Matrix4 mtfm = new Matrix4(pos);
            Matrix4 invert = Reference.Inverse();
            return invert.Multiply(mtfm).Translation;
        }

        /// <summary>
        /// A pick is ignored unless an input is active and an object was hit. The input's current
        /// data is saved into its slot before the position moves, and any exception is logged
        /// instead of thrown.
        /// </summary>
        protected override void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            try
            {
                if (m_ActivePosInput != null && e.PickedObject != null)
                {
                    posInputDatas[m_ActivePosInput.Index] = m_ActivePosInput.GetActivePosInputData();
                    m_ActivePosInput.Position = e.PickedPosition;
                }
            }
            catch (System.Exception ex)
            {
                MainClass.OutputLog("Modify tool properties", ex.Message);
            }
        }

        /// <summary>
        /// Runs once. The timer stops itself, so the view is recentred once per UpdateControl, and
        /// the tick is skipped if the wrapper was already disposed.
        /// </summary>
        private void tiSetViewCenter_Tick(object sender, EventArgs e)
        {
            //stop the timer
            tiSetViewCenter.Stop();

            tiSetViewCenter.Enabled = false;
            if (_LgToolData != null)
                GraphicHelper.SetViewCenter(_LgToolData.ToolData.Frame.GlobalMatrix.Translation);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container owns the timer, so disposing it also disposes tiSetViewCenter.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the timer and wires its Tick handler. The 236 by 254 size set here is later
        /// replaced by BuildControls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tiSetViewCenter = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tiSetViewCenter
            // 
            this.tiSetViewCenter.Interval = 1000;
            this.tiSetViewCenter.Tick += new System.EventHandler(this.tiSetViewCenter_Tick);
            // 
            // ucToolProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ucToolProperties";
            this.Size = new System.Drawing.Size(236, 254);
            this.ResumeLayout(false);

        }
    }
}
