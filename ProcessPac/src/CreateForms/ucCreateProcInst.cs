/*
 * Lets the user insert a linear or circular segment after the selected path target by picking
 * points in the 3D view. ActivateControl records the previous target, the reference frames and any
 * circular move that follows, and UpdateUsedPosInputs then sets up the position inputs for the
 * chosen mode. Each graphic pick enters GraphicPicker_GraphicPick, which stores the point in the
 * active input, may search a nearby part for a surface normal to orient the base-plate (Z) vector,
 * and then moves on to the next input. pvAllDataEntered decides whether OK is enabled and whether
 * the auto-OK timer starts. SendOKPressed turns the points into frames in GeometryPositions, and
 * OnFinished turns those frames into instructions in the active path procedure. _blockEventFlag
 * keeps the handlers from acting between construction and the end of activation.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using ProcessPac.RobotConfigurationTools;

namespace ProcessPac.CreateForms
{

    /// <summary>
    /// Editing panel for one new segment. Position input 0 shows the previous target. Input 1 is
    /// the to-point in linear mode and the circular point in circular mode. Input 2 is used only in
    /// circular mode, as the to-point. m_Ref_Z_Vector holds the base-plate orientation that is
    /// applied to the new frames.
    /// </summary>
    public class ucCreateProcInst : CommonUCInterface
    {

        /// <summary>
        /// Math wrapper around the target that precedes the insertion point. Its RefMatrix feeds
        /// input 0 and the Z-vector control, and its Offset and AngleXYS are copied into every
        /// instruction that OnFinished creates.
        /// </summary>
        public LgTargetMath TargetBefore;

        /// <summary>
        /// Set in ActivateControl when the next motion after the selected target is a circular
        /// target and a further motion follows it. pvAllDataEntered then checks that the new end
        /// point still forms a valid arc with CircTargetAfter and CircEndAfter.
        /// </summary>
        private bool IsMoveCBehindMe;
        /// <summary>
        /// Translation of that following circular target. It stays at zero when no circular move
        /// follows.
        /// </summary>
        private Vector3 CircTargetAfter;
        /// <summary>
        /// Translation of the motion that follows that circular target, which is the end point of
        /// the existing arc.
        /// </summary>
        private Vector3 CircEndAfter;

        private GroupBox m_DataInput;
        private Label m_lbRefCoordSystem;
        private ReferenceComboBox m_RefCoordSystem;

        private RefCoordSys refCoordSys;
        private WorldRefCoordSys worldRefCoordSys;
        private UcsRefCoordSys ucsRefCoordSys;
        private ParentRefCoordSys parentRefCoordSys;
        private LocalRefCoordSys localRefCoordSys;
        /// <summary>
        /// Index into the four frames built in ActivateControl (World, Parent, UCS, Local). It is
        /// kept across activations so the user's choice is restored.
        /// </summary>
        private int _SelectedRefCoordIndex;
        private Button m_OK;
        private CheckBox m_CircularSegment;
        private Button m_Cancel;
        /// <summary>
        /// Three position inputs that use the fixed indices 0, 1 and 2. GraphicPicker_GraphicPick
        /// and SelectNexPosInputControl rely on PosInput.Index matching the slot in this array.
        /// </summary>
        private PosInput[] m_PosInputs = new PosInput[3];
        /// <summary>
        /// Input that receives the next picked point. It is null while the Z-vector control is
        /// being picked, which sends picks to the face branch of GraphicPicker_GraphicPick.
        /// </summary>
        private PosInput m_ActivePosInput;
        /// <summary>
        /// Per-slot input data used in linear mode. Slot 2 carries an empty label because input 2
        /// is hidden in that mode.
        /// </summary>
        private PosInputData[] posInputDataLin = new PosInputData[ 3];
        /// <summary>
        /// Per-slot input data used in circular mode. Picks overwrite the slot that matches the
        /// active input's Index, so values survive a switch between modes.
        /// </summary>
        private PosInputData[] posInputDataCirc = new PosInputData[ 3];

        private PosInput m_Ref_Z_Vector;
        /// <summary>
        /// Data for the Z-vector control. It is refreshed from the control when a face is picked.
        /// </summary>
        private PosInputData _Ref_Z_VectInputData;
        private double _IndicatorSize;
        /// <summary>
        /// Either -1 or +1. It picks the side of the previous frame on which the base-plate search
        /// starts: the y offset in pvShowBasePlateVector is multiplied by this value.
        /// </summary>
        private int _TargetRotSign;

        private Button m_Nailed;
        private ImageList m_FormImages;
        private IContainer components;
        /// <summary>
        /// Frames filled by SendOKPressed and consumed by OnFinished, one frame per instruction to
        /// create.
        /// </summary>
        public PositionData GeometryPositions = new PositionData();
        private int _ControllerIndex;
        private int _TaskIndex;
        /// <summary>
        /// Process template resolved from the selected item. ActiveProcess uses it together with
        /// the controller and task indices.
        /// </summary>
        private string _ProcessTemplateName;

        private CheckBox m_AutoOk;
        private ToolTip m_ToolTip;
        /// <summary>
        /// One-shot delay for auto OK. The Tick handler stops the timer before it sends OK, so one
        /// pick fires at most one OK.
        /// </summary>
        private System.Windows.Forms.Timer tiAutoOk;
        /// <summary>
        /// Part that the last picked point belongs to. pvShowBasePlateVector needs it to search for
        /// a surface normal, and the search can set it to null.
        /// </summary>
        private Part _SelectedPart;
        private CheckBox m_AutoSetBasePlate;
        private ComboBox m_SearchSide;
        private GraphicControl m_GraphicControl;
        /// <summary>
        /// When true, a completed pick moves the arrow to the next input. It is cleared once the
        /// user selects an input or the Z-vector control by hand, so re-picking one point does not
        /// jump ahead.
        /// </summary>
        private bool _AutoIncrementEnabled;
        /// <summary>
        /// Set when the user picks a face for the Z vector. Without automatic search, the computed
        /// fallback vector then no longer overrides it.
        /// </summary>
        private bool _Ref_Z_VectorDefined;

        /// <summary>
        /// Builds the controls and the default input data. The panel stays inert until
        /// ActivateControl is called.
        /// </summary>
        public ucCreateProcInst()
        {

            this.UserControlType = eUserControlType.CreateInstruction;
            this.UserControlHeader = ResManager.GetString("PathView_Create") + " "
                + ResManager.GetString("PathView_Create_Cutting_Instruction");
            // Set before InitializeComponent and BuildControls so that the changes they make to
            // m_SearchSide and m_AutoSetBasePlate do not run the handlers. ActivateControl clears
            // it.
            _blockEventFlag = true;

            InitializeComponent();
            BuildControls();

            // Slot 0 in both modes shows the previous position. Its data is built with the two
            // trailing flags false, unlike slots 1 and 2.
            posInputDataLin[0] = new PosInputData(
                InterfaceHelper.TextPreviousPosition
                , string.Empty, 16, 0, false, false);

            posInputDataLin[1] = new PosInputData(
                InterfaceHelper.TextToPoint
                , string.Empty, 16, 5, false, true);

            posInputDataLin[2] = new PosInputData(
                ""
                , string.Empty, 16, 5, false, true);

            posInputDataCirc[0] = new PosInputData(
                InterfaceHelper.TextPreviousPosition
                , string.Empty, 16, 0, false, false);

            posInputDataCirc[1] = new PosInputData(
                InterfaceHelper.TextCircPoint
                , string.Empty, 16, 5, false, true);

            posInputDataCirc[2] = new PosInputData(
                InterfaceHelper.TextToPoint
                , string.Empty, 16, 5, false, true);



            // The Z-vector data uses the extra constructor argument and the base-plate text, which
            // the point inputs do not.
            _Ref_Z_VectInputData = new PosInputData(
                ResManager.GetString("Label_Text_POSITION")
                , InterfaceHelper.TextBasePlate, 16, 0, true, true, true);
        }



        /// <summary>
        /// Deactivates first, while the inputs still exist, because DeactivateControl resets each
        /// of them. Only then are the inputs disposed and the references dropped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DeactivateControl();

                this.m_GraphicControl = null;

                for (int i = 0; i < m_PosInputs.Length; i++)
                {
                    m_PosInputs[i].Dispose();
                    m_PosInputs[i] = null;
                }
                m_Ref_Z_Vector.Dispose();

                this.m_Ref_Z_Vector = null;
                this.m_ActivePosInput = null;

                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucCreateProcInst));
            this.m_DataInput = new System.Windows.Forms.GroupBox();
            this.m_SearchSide = new System.Windows.Forms.ComboBox();
            this.m_AutoSetBasePlate = new System.Windows.Forms.CheckBox();
            this.m_RefCoordSystem = new ABB.Robotics.RobotStudio.Stations.Forms.ReferenceComboBox();
            this.m_lbRefCoordSystem = new System.Windows.Forms.Label();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_CircularSegment = new System.Windows.Forms.CheckBox();
            this.m_Nailed = new System.Windows.Forms.Button();
            this.m_FormImages = new System.Windows.Forms.ImageList(this.components);
            this.m_AutoOk = new System.Windows.Forms.CheckBox();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tiAutoOk = new System.Windows.Forms.Timer(this.components);
            this.m_DataInput.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_DataInput
            // 
            this.m_DataInput.Controls.Add(this.m_SearchSide);
            this.m_DataInput.Controls.Add(this.m_AutoSetBasePlate);
            this.m_DataInput.Controls.Add(this.m_RefCoordSystem);
            this.m_DataInput.Controls.Add(this.m_lbRefCoordSystem);
            this.m_DataInput.Location = new System.Drawing.Point(0, 32);
            this.m_DataInput.Name = "m_DataInput";
            this.m_DataInput.Size = new System.Drawing.Size(298, 216);
            this.m_DataInput.TabIndex = 0;
            this.m_DataInput.TabStop = false;
            this.m_DataInput.Text = "Data Input";
            // 
            // m_SearchSide
            // 
            this.m_SearchSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_SearchSide.FormattingEnabled = true;
            this.m_SearchSide.Location = new System.Drawing.Point(6, 90);
            this.m_SearchSide.Name = "m_SearchSide";
            this.m_SearchSide.Size = new System.Drawing.Size(286, 21);
            this.m_SearchSide.TabIndex = 4;
            this.m_SearchSide.SelectedIndexChanged += new System.EventHandler(this.m_SearchSide_SelectedIndexChanged);
            // 
            // m_AutoSetBasePlate
            // 
            this.m_AutoSetBasePlate.AutoSize = true;
            this.m_AutoSetBasePlate.Location = new System.Drawing.Point(11, 67);
            this.m_AutoSetBasePlate.Name = "m_AutoSetBasePlate";
            this.m_AutoSetBasePlate.Size = new System.Drawing.Size(114, 17);
            this.m_AutoSetBasePlate.TabIndex = 2;
            this.m_AutoSetBasePlate.Text = "Search Base Plate";
            this.m_AutoSetBasePlate.UseVisualStyleBackColor = true;
            this.m_AutoSetBasePlate.CheckedChanged += new System.EventHandler(this.m_AutoSetBasePlate_CheckedChanged);
            // 
            // m_RefCoordSystem
            // 
            this.m_RefCoordSystem.GraphicalFrameSize = 0.25;
            this.m_RefCoordSystem.GraphicalFrameWidth = 5;
            this.m_RefCoordSystem.Location = new System.Drawing.Point(8, 40);
            this.m_RefCoordSystem.Name = "m_RefCoordSystem";
            this.m_RefCoordSystem.RefCoordSys = null;
            this.m_RefCoordSystem.ShowGraphicalFrame = true;
            this.m_RefCoordSystem.Size = new System.Drawing.Size(282, 21);
            this.m_RefCoordSystem.TabIndex = 1;
            this.m_RefCoordSystem.Text = "referenceComboBox1";
            // 
            // m_lbRefCoordSystem
            // 
            this.m_lbRefCoordSystem.AutoSize = true;
            this.m_lbRefCoordSystem.Location = new System.Drawing.Point(8, 16);
            this.m_lbRefCoordSystem.Name = "m_lbRefCoordSystem";
            this.m_lbRefCoordSystem.Size = new System.Drawing.Size(57, 13);
            this.m_lbRefCoordSystem.TabIndex = 0;
            this.m_lbRefCoordSystem.Text = "Reference";
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(215, 285);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(72, 24);
            this.m_Cancel.TabIndex = 1;
            this.m_Cancel.Text = "Cancel";
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(135, 285);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(72, 24);
            this.m_OK.TabIndex = 2;
            this.m_OK.Text = "OK";
            // 
            // m_CircularSegment
            // 
            this.m_CircularSegment.Location = new System.Drawing.Point(8, 8);
            this.m_CircularSegment.Name = "m_CircularSegment";
            this.m_CircularSegment.Size = new System.Drawing.Size(112, 16);
            this.m_CircularSegment.TabIndex = 3;
            this.m_CircularSegment.Text = "Circular Segment";
            this.m_CircularSegment.CheckedChanged += new System.EventHandler(this.m_CircularSegment_CheckedChanged);
            // 
            // m_Nailed
            // 
            this.m_Nailed.ImageIndex = 0;
            this.m_Nailed.ImageList = this.m_FormImages;
            this.m_Nailed.Location = new System.Drawing.Point(266, 8);
            this.m_Nailed.Name = "m_Nailed";
            this.m_Nailed.Size = new System.Drawing.Size(21, 21);
            this.m_Nailed.TabIndex = 4;
            // 
            // m_FormImages
            // 
            this.m_FormImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_FormImages.ImageStream")));
            this.m_FormImages.TransparentColor = System.Drawing.Color.Transparent;
            this.m_FormImages.Images.SetKeyName(0, "");
            this.m_FormImages.Images.SetKeyName(1, "");
            // 
            // m_AutoOk
            // 
            this.m_AutoOk.AutoSize = true;
            this.m_AutoOk.Location = new System.Drawing.Point(7, 290);
            this.m_AutoOk.Name = "m_AutoOk";
            this.m_AutoOk.Size = new System.Drawing.Size(66, 17);
            this.m_AutoOk.TabIndex = 5;
            this.m_AutoOk.Text = "Auto OK";
            this.m_AutoOk.UseVisualStyleBackColor = true;
            // 
            // tiAutoOk
            // 
            this.tiAutoOk.Interval = 500;
            this.tiAutoOk.Tick += new System.EventHandler(this.tiAutoOk_Tick);
            // 
            // ucCreateProcInst
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.m_AutoOk);
            this.Controls.Add(this.m_Nailed);
            this.Controls.Add(this.m_CircularSegment);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_DataInput);
            this.MaximumSize = new System.Drawing.Size(500, 500);
            this.MinimumSize = new System.Drawing.Size(200, 200);
            this.Name = "ucCreateProcInst";
            this.Size = new System.Drawing.Size(298, 321);
            this.m_DataInput.ResumeLayout(false);
            this.m_DataInput.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Lays the child controls out at runtime from the client width, using a margin of 8. It
        /// also creates the three PosInputs and the Z-vector PosInput in code, because the designer
        /// does not create them.
        /// </summary>
        private void BuildControls()
        {
            this.SuspendLayout();

            int l = 8;
            int width = this.ClientSize.Width - 2 * l;
            int xr_top = l + width;

            //Pin
            InterfaceHelper.DefineButton(this, m_Nailed, 16, -1);
            // Puts the pin button at the top right edge: xr_top is the left margin plus the usable
            // width.
            m_Nailed.Location = new System.Drawing.Point(xr_top - m_Nailed.Width, 0);

            //InputData
            m_DataInput.Location = this.LocationNextControl(m_Nailed, l, 4);
            //m_CircularSegment-----------------------
            m_CircularSegment.Location = new System.Drawing.Point(l, m_DataInput.Top - m_CircularSegment.Height - 4);
            m_CircularSegment.Text = ResManager.GetString("Label_CircularSegment");
            m_DataInput.Width = width;
            width = m_DataInput.ClientSize.Width - 2 * l;


            //m_RefCoordSystem--------------------
            m_lbRefCoordSystem.Location = new System.Drawing.Point(l, 16);
            m_RefCoordSystem.Location = LocationNextControl(m_lbRefCoordSystem, l, 0);
            m_RefCoordSystem.Width = width;

            //m_AutoSetBasePlate--------------------------------------
            m_AutoSetBasePlate.Location = LocationNextControl(this.m_RefCoordSystem, l, 4);
            m_AutoSetBasePlate.Text = ResManager.GetString("Label_SearchBasePlate");
            // Automatic base-plate search starts enabled. The CheckedChanged handler ignores this
            // change because _blockEventFlag is still set.
            m_AutoSetBasePlate.Checked = true;

            m_SearchSide.Location = LocationNextControl(m_AutoSetBasePlate, l, 4);
            m_SearchSide.Width = width;

            this.m_SearchSide.Items.Add(ResManager.GetString("Search_on_the_Right_Side"));
            this.m_SearchSide.Items.Add(ResManager.GetString("Search_on_the_Left_Side"));
            // Index 0 is the right side, which matches _TargetRotSign = -1 in
            // m_SearchSide_SelectedIndexChanged.
            this.m_SearchSide.SelectedIndex = 0;


            //PosInput--------------------------------
            int t = this.m_SearchSide.Top + this.m_SearchSide.Height + 4;


            // Stacks the inputs downward with a gap of 4 starting at t, so each input's Top is the
            // previous input's Bottom plus 4. The Z-vector control is placed below the last one.
            for (int i = 0; i < this.m_PosInputs.Length; i++)
            {
                m_PosInputs[i] = new PosInput(i);
                m_PosInputs[i].Location = new System.Drawing.Point(l, t);
                m_PosInputs[i].Width = width;
                t += m_PosInputs[i].Height + 4;
                m_PosInputs[i].Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                    | AnchorStyles.Right));

                m_DataInput.Controls.Add(m_PosInputs[i]);
            }

            m_Ref_Z_Vector = new PosInput( 0, 2);
            m_DataInput.Controls.Add(m_Ref_Z_Vector);
            m_Ref_Z_Vector.Location = new System.Drawing.Point(l, t);
            m_Ref_Z_Vector.Width = width;
            m_Ref_Z_Vector.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right));
            m_Ref_Z_Vector.AutoViewCenter = false;

            t +=m_Ref_Z_Vector.Height + 4;

            this.m_Ref_Z_Vector.SelectPosInput += new PosInput.PosInputEventHandler(this.m_Ref_Z_Vector_SelectPosInput);
            this.m_Ref_Z_Vector.ValueChanged += new PosInput.PosInputEventHandler(this.m_Ref_Z_Vector_ValueChanged);
            m_DataInput.Text = InterfaceHelper.TextDataInput;

            //m_Cancel--------------------------------
            InterfaceHelper.DefineButton(this, m_Cancel, 4, -1);
            InterfaceHelper.DefineButton(this, m_OK, 256, -1);

            this.pvSetControlHeight();

            // Only inputs 1 and 2 are wired to selection and value events. Input 0 shows the
            // previous target and is not picked.
            this.m_PosInputs[1].SelectPosInput += new PosInput.PosInputEventHandler(this.PosInput_SelectPosInput);
            this.m_PosInputs[2].SelectPosInput += new PosInput.PosInputEventHandler(this.PosInput_SelectPosInput);

            this.m_PosInputs[1].ValueChanged += new PosInput.PosInputEventHandler(this.PosInput_ValueChanged);
            this.m_PosInputs[2].ValueChanged += new PosInput.PosInputEventHandler(this.PosInput_ValueChanged);

            this.m_lbRefCoordSystem.Text = ResManager.GetString("Label_Text_REFERENCE");

            m_RefCoordSystem.SelectionChanged
                += new EventHandler(m_RefCoordSystem_SelectionChanged);
            m_RefCoordSystem.ShowGraphicalFrame = false;

            //m_AutoOk---------------------------
            m_AutoOk.Text = ResManager.GetString("Label_Text_AUTO_OK");
            this.m_ToolTip.SetToolTip(this.m_AutoOk, ResManager.GetString("Tooltip_AUTO_OK"));
            this.m_ToolTip.SetToolTip(this.m_Nailed, ResManager.GetString("Tooltip_NAILED_UP"));
            this.m_ToolTip.SetToolTip(this.m_CircularSegment, ResManager.GetString("Tooltip_CREATE_CIRC_SEGMENT"));
            this.m_ToolTip.SetToolTip(this.m_AutoSetBasePlate, ResManager.GetString("Tooltip_SearchForTheBasePlateAutomatically"));
            this.m_ToolTip.SetToolTip(this.m_SearchSide, ResManager.GetString(
                "Tooltip_SideSeamToSearchForBasePlate"));

            this.tiAutoOk.Interval = 500;
            // The timer is stopped here and started only by a completed pick while Auto OK is
            // checked.
            this.tiAutoOk.Stop();


            this.ResumeLayout();

        }

        /// <summary>
        /// Re-validates after any manual edit, so OK reflects both the distance checks and the arc
        /// checks.
        /// </summary>
        void PosInput_ValueChanged(object r, EventArgs e)
        {
            this.m_OK.Enabled = pvAllDataEntered();
        }



        /// <summary>
        /// Shows input 2 only in circular mode and moves the Z-vector control under the last
        /// visible input. The group box is then resized, and OK, Cancel and Auto OK are moved below
        /// it.
        /// </summary>
        private void pvSetControlHeight()
        {
            if (m_CircularSegment.Checked)
            {
                this.m_PosInputs[2].Visible = true;

                m_Ref_Z_Vector.Top = this.m_PosInputs[2].Bottom + 4;
            }
            else
            {
                this.m_PosInputs[2].Visible = false;

                m_Ref_Z_Vector.Top = this.m_PosInputs[1].Bottom + 4;
            }

            // Fits the group box to its last child plus a margin of 4, so the buttons follow the
            // mode change.
            m_DataInput.Height = m_Ref_Z_Vector.Top + m_Ref_Z_Vector.Height + 4;

            m_Cancel.Location = LocationNextControl(
                m_DataInput, m_DataInput.Left + m_DataInput.Width - m_Cancel.Width, 4);

            m_OK.Location = new System.Drawing.Point(
                m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);


            // Centres the Auto OK checkbox vertically on the OK button.
            m_AutoOk.Location = new System.Drawing.Point(
                this.m_DataInput.Left, m_OK.Top + (m_OK.Height - m_AutoOk.Height) / 2);
        }


        /// <summary>
        /// Returns a point at the given x that sits Spacing below the bottom of cntrl. For example,
        /// a label with Top 16, Height 13 and Spacing 0 gives y = 29.
        /// </summary>
        private Point LocationNextControl(Control cntrl, int Left,
            int  Spacing)
        {
            return (new Point(Left, cntrl.Top + cntrl.Height + Spacing));
        }



        /// <summary>
        /// Prepares the panel for the view's active item. It finds the previous motion target,
        /// builds the reference frames, sets the search side from the target's rotation, configures
        /// the inputs and checks whether a circular move follows. Handlers stay blocked until the
        /// inputs are configured.
        /// </summary>
        public override void ActivateControl(ItemListView View)
        {

            base.ActivateControl(View);

            this.m_GraphicControl = this.pvGetGraphicControl();

            this.tiAutoOk.Stop();
            // Blocks the handlers and clears the inputs left from a previous activation before
            // anything is rebuilt.
            this._blockEventFlag = true;
            this.DeactivateControl();

            this._ControllerIndex = View.ControllerIndex;
            this._TaskIndex = View.TaskIndex;


            PathItem SelPathItem = View.ActivePathItem;

            // When the active item is not a target, such as a logic instruction, the prior motion
            // item supplies the previous position and the process template.
            if (SelPathItem.ItemType != (int)PathItem.eType.Target)
            {
                SelPathItem = View.GetPriorMotionPathItemByIndex(
                    SelPathItem.Index, true, true, true);
            }

            this._ProcessTemplateName = View.GetProcessTemplateName(SelPathItem.Index, false);

            RsTarget P0_RsTarget = SelPathItem.LgTarget.Target;


            // Rebuilt on each activation, because the Parent and Local frames come from the
            // previous target's work object and reference frame.
            this.refCoordSys = new RefCoordSys();
            this.worldRefCoordSys = new WorldRefCoordSys("World");
            this.ucsRefCoordSys = new UcsRefCoordSys("UCS");
            this.parentRefCoordSys = new ParentRefCoordSys(P0_RsTarget.WorkObject.Name);
            this.parentRefCoordSys.Transform = P0_RsTarget.WorkObject.ObjectFrame;
            this.localRefCoordSys = new LocalRefCoordSys("Local");
            this.localRefCoordSys.Transform = P0_RsTarget.ReferenceFrame;

            // This order defines the meaning of _SelectedRefCoordIndex: 0 is World, 1 is Parent, 2
            // is UCS and 3 is Local.
            this.refCoordSys.Items.Add(this.worldRefCoordSys);
            this.refCoordSys.Items.Add(this.parentRefCoordSys);
            this.refCoordSys.Items.Add(this.ucsRefCoordSys);
            this.refCoordSys.Items.Add(this.localRefCoordSys);




            this.m_RefCoordSystem.RefCoordSys = this.refCoordSys;
            // Restores the user's last choice. The SelectionChanged handler does nothing here
            // because _blockEventFlag is still true.
            this.m_RefCoordSystem.SelectedIndex = this._SelectedRefCoordIndex;

            this._IndicatorSize = AppSettings.Global.TemporaryObjectSizes.SphereRadius;

            TargetBefore = new LgTargetMath(P0_RsTarget);

            // Picks the default search side from the previous target's rotation. A positive
            // AngleXYS.x gives sign -1 and the right side (index 0); anything else gives +1 and
            // the left side. The fields are set directly because the handler is blocked.
            if (TargetBefore.AngleXYS.x > 0)
            {
                this._TargetRotSign = -1;
                this.m_SearchSide.SelectedIndex = 0;
            }
            else
            {
                this._TargetRotSign = 1;
                this.m_SearchSide.SelectedIndex = 1;
            }

            // The side selector is enabled only while automatic search is on, which matches
            // m_AutoSetBasePlate_CheckedChanged.
            if( this.m_AutoSetBasePlate.Checked)
            {
                this.m_SearchSide.Enabled = true;
            }
            else
            {
                this.m_SearchSide.Enabled = false;
            }



            // Inputs are configured while handlers are blocked, and auto increment is re-enabled
            // for the new session.
            UpdateUsedPosInputs();
            this._AutoIncrementEnabled = true;
            this._Ref_Z_VectorDefined = false;


            this._blockEventFlag = false;

            IsMoveCBehindMe = false;

            this.CircTargetAfter = new Vector3(0, 0, 0);
            this.CircEndAfter = new Vector3(0, 0, 0);

            // Looks two motions ahead. The flag is set only when the next motion is a circular
            // target and a motion after it exists to supply the arc end point.
            PathItem NextMotionPathItem
                = View.GetNextMotionPathItemByIndex(SelPathItem.Index, true);

            if (NextMotionPathItem != null && NextMotionPathItem.IsCircTarget)
            {
                LgTargetMath NextTarget = new LgTargetMath( NextMotionPathItem.LgTarget.Target);

                this.CircTargetAfter = NextTarget.RefMatrix.Translation;
                NextMotionPathItem = View.GetNextMotionPathItemByIndex( NextMotionPathItem.Index, true);

                if (NextMotionPathItem != null)
                {
                    NextTarget = new LgTargetMath(NextMotionPathItem.LgTarget.Target);
                    this.CircEndAfter = NextTarget.RefMatrix.Translation;
                    IsMoveCBehindMe = true;

                }
            }
        }

        /// <summary>
        /// Returns the control of the first document window that hosts a GraphicControl, or null
        /// when there is none. It hooks that window's Closing event so the cached reference is
        /// dropped when the window goes away.
        /// </summary>
        GraphicControl pvGetGraphicControl()
        {

            foreach (Window w in UIEnvironment.Windows)
            {
                if (w.Control is GraphicControl && w is DocumentWindow)
                {
                    w.Closing += new CancelEventHandler(this.w_Closing);
                    return (GraphicControl)w.Control;
                }
            }
            return null;
        }

        private void m_GraphicControl_Disposed(object sender, System.EventArgs e)
        {
            m_GraphicControl = null;
        }

        /// <summary>
        /// Clears the cached graphic control when its window closes.
        /// </summary>
        void  w_Closing(object sender, CancelEventArgs e)
        {
            m_GraphicControl = null;
        }

		/// <summary>
		/// Configures the inputs for the current mode. Graphic picking is turned off while the
		/// inputs are re-initialised and turned back on once input 1 is active with its arrow
		/// shown.
		/// </summary>
		private void UpdateUsedPosInputs()
		{
			DisableGraphicPick();

            m_PosInputs[0].InitControl(0, 2, refCoordSys);
            m_PosInputs[0].ActivateControl(this.posInputDataLin[0], _IndicatorSize);
            // Input 0 is fixed to the previous target's frame and does not take picks.
            m_PosInputs[0].Matrix = TargetBefore.RefMatrix;
            m_PosInputs[0].AutoViewCenter = false;

            if (m_CircularSegment.Checked)
            {
                m_PosInputs[1].InitControl(1, 2, refCoordSys);
                m_PosInputs[1].ActivateControl(this.posInputDataCirc[1], _IndicatorSize);
                m_PosInputs[1].AutoViewCenter = false;

                m_PosInputs[2].InitControl(2, 2, refCoordSys);
                m_PosInputs[2].ActivateControl(this.posInputDataCirc[2], _IndicatorSize);
                m_PosInputs[2].AutoViewCenter = false;
            }
            else
            {
                m_PosInputs[1].InitControl(1, 2, refCoordSys);
                m_PosInputs[1].ActivateControl(this.posInputDataLin[1], _IndicatorSize);
                m_PosInputs[1].AutoViewCenter = false;
                // In linear mode input 2 is reset and re-initialised without reference frames. Its
                // IsActive state is what keeps it out of validation and lets
                // SelectNexPosInputControl skip to the Z vector.
                m_PosInputs[2].ResetControl();
                m_PosInputs[2].InitControl(1, 2);
            }

            // The Z-vector control starts at the previous target's frame, so a base plate exists
            // even if no search succeeds.
            this.m_Ref_Z_Vector.InitControl(2, 3, refCoordSys);
            this.m_Ref_Z_Vector.ActivateControl(_Ref_Z_VectInputData,
            AppSettings.Global.TemporaryObjectSizes.SphereRadius,
            TargetBefore.RefMatrix, 2,
            true);

            // Picking always begins at input 1 after a reconfiguration.
            this.m_ActivePosInput = m_PosInputs[1];
            this.m_ActivePosInput.ShowArrow = true;

            EnableGraphicPick();

			// OK is re-evaluated because switching mode changes which inputs must be valid.
			this.m_OK.Enabled = pvAllDataEntered();
        }

        /// <summary>
        /// Resolved on each access from the browser tool window, using the indices and template
        /// name captured in ActivateControl.
        /// </summary>
        public InstTemplates.Process ActiveProcess
        {
            get
            {
                PpBrowser ppBrowser
                    = (PpBrowser)MainClass.BrowserToolWindow.Control;

                return ppBrowser.PpProcessDefinitionByName(
                    this._ControllerIndex, this._TaskIndex, this._ProcessTemplateName);

            }
        }

        /// <summary>
        /// Clears the selected part and resets every position input and the Z-vector control, which
        /// removes their graphics. It runs both before re-activation and during Dispose.
        /// </summary>
        public override void DeactivateControl()
        {
            base.DeactivateControl();

            this._SelectedPart = null;

            for (int i = 0; i < m_PosInputs.Length; i++)
            {
                m_PosInputs[i].ResetControl();
            }


            m_Ref_Z_Vector.ResetControl();

            this.m_ActivePosInput = null;
        }
        /// <summary>
        /// Search side as a sign: -1 for the right side, +1 for the left side.
        /// </summary>
        public int TargetSign
        {
            get { return this._TargetRotSign; }
        }

        /// <summary>
        /// The pin state is held in the button image index: 1 means pinned and 0 means unpinned.
        /// m_Nailed_Click toggles it.
        /// </summary>
        public override bool NailedToForm
        {
            get
            {
                if (m_Nailed.ImageIndex == 1)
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
        /// Inserts the instructions for GeometryPositions at the active path item. It passes the
        /// same configuration, offset and angles to every new instruction, chaining each one after
        /// the previous so the order of the list is kept. It then refreshes the view from the final
        /// instruction index.
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();

            PathItem PathItemInsertBefore
                = _itemLists.ActiveView.ActivePathItem;

            int InstructionIndex = PathItemInsertBefore.Index;
            // The robot configuration at the insertion point is reused for the new instructions.
            RobotConfiguration Config = _itemLists.ActiveView.GetConfigSetting(InstructionIndex);

            Station station = (Station)ABB.Robotics.RobotStudio.Project.ActiveProject;
            // The target task and its path procedure are made active, because InstructionAfter is
            // read from station.ActiveTask.ActivePathProcedure.
            RsTask activeTask = station.Irc5Controllers[_itemLists.ActiveView.ControllerIndex].Tasks[_itemLists.ActiveView.TaskIndex];
             station.ActiveTask = activeTask;

             station.ActiveTask.ActivePathProcedure = PathItemInsertBefore.PathProcedure;
            
            int Sync = (int)LgTarget.e_InstructionType.None;



            LgTarget Nextax = null;

            // When the insertion point is a process start, the start role moves to the new
            // instructions: the existing item becomes a plain motion and Sync carries ProcStart
            // into CreateWeldInstruction.
            if (PathItemInsertBefore.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
            {
                PathItemInsertBefore.LgTarget.InstructionType = (int)LgTarget.e_InstructionType.None;
                Sync = (int)LgTarget.e_InstructionType.ProcStart;

                LgPath lgPath = new LgPath(PathItemInsertBefore.PathProcedure);
                // Re-applies the process's Via template to the old start instruction, which is now
                // an intermediate motion.
                lgPath.ApplyNewProcess(this.ActiveProcess.Via, PathItemInsertBefore.InstructionIndex);

                // A Via item right after the old start has its approach/departure point updated
                // after the insertion, in the Nextax block below.
                PathItem Next = _itemLists.ActiveView.GetNextMotionItem(  PathItemInsertBefore.Index);

                if (Next != null && Next.InstructionType == (int)LgTarget.e_InstructionType.ProcVia)
                {
                    Nextax = Next.LgTarget;
                }
            }




            RsInstruction InstructionAfter
                = station.ActiveTask.ActivePathProcedure
                   .Instructions[PathItemInsertBefore.InstructionIndex];



            Vector3 Offset = TargetBefore.Offset;
            Vector3 AngleXYS = TargetBefore.AngleXYS;

            RsInstruction NewInstruction = null ;

            // Makes one instruction per frame. InstructionIndex is passed by ref, so the helper
            // can advance it and the final value is the one used for the refresh.
            for (int i = 0; i < GeometryPositions.Count ; i++)
            {
                NewInstruction
                = LgPathHelper.CreateWeldInstruction(
                    Sync
                    , this.ActiveProcess
                    , InstructionAfter
                    , this.GeometryPositions[i].Frame
                    , Offset
                    , AngleXYS
                    , this.GeometryPositions[i].MotionType
                    , this.GeometryPositions[i].IsCircTarget
                    , NewWeld: false
                    , ref InstructionIndex, String.Empty, new Vector3(0, 0, 0) , Config);

                // The next frame is inserted relative to the instruction just created, which keeps
                // the sequence in order.
                InstructionAfter = NewInstruction;

            }

            // NewInstruction is the last one created. Its to-point becomes the approach/departure
            // point of the following Via instruction.
            if (Nextax != null)
            {
                LgMoveInstruction lgMI = new LgMoveInstruction((RsMoveInstruction)
                    NewInstruction);

                RsTarget Appdep_point = lgMI.ToPoint;

                Nextax.SetAppDepPoint(Appdep_point,false);
            }


            // Refreshes the item list and the path coordinate system at the final instruction
            // index.
            _itemLists.ActiveView.RefreshItemList(
                InstructionIndex, false);

            _itemLists.ActiveView.UpdatePathCoordinateSystem(InstructionIndex);

        }


        /// <summary>
        /// Passes the temporary show/hide state to every position input and to the Z-vector control
        /// before the base class acts on the panel.
        /// </summary>
        public override void TemporaryShowOrHideControl(bool showOrHide)
        {
            for (int i = 0; i < m_PosInputs.Length; i++)
            {
                m_PosInputs[i].TemporaryShowControl(showOrHide);
            }

            m_Ref_Z_Vector.TemporaryShowControl(showOrHide);

            base.TemporaryShowOrHideControl(showOrHide);
        }

        /// <summary>
        /// Remembers the chosen frame for the next activation. Inputs that already hold a valid
        /// pick redisplay their numbers in the new frame; the stored positions are not changed.
        /// </summary>
        private void m_RefCoordSystem_SelectionChanged(object sender, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                this._SelectedRefCoordIndex = m_RefCoordSystem.SelectedIndex;

				for (int i = 0; i < m_PosInputs.Length; i++)
				{
					if( m_PosInputs[i].PickPositionValid)
					{
                        m_PosInputs[i].UpdateNumTextBoxArray () ;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the pick arrows only while pick mode is active, then lets the base class end
        /// picking.
        /// </summary>
        public override void DisableGraphicPick()
        {
            if (this._GraphicPickModeActive)
            {
                for (int i = 0; i < m_PosInputs.Length; i++)
                {
                    if (m_PosInputs[i].ShowArrow)
                    {
                        m_PosInputs[i].ShowArrow = false;
                    }
                }
                if (m_Ref_Z_Vector.ShowArrow)
                {
                    m_Ref_Z_Vector.ShowArrow = false;
                }
            }

            base.DisableGraphicPick();

        }


        /// <summary>
        /// Handles a pick in the 3D view. When the Z-vector arrow is shown, a picked face orients
        /// the base plate. Otherwise the point goes into the active input, the owning part is
        /// tracked, and once all data is valid the base-plate search runs, the arrow advances and
        /// auto OK may start.
        /// </summary>
        protected override void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            try
            {
                // The handler detaches itself while it works. The finally block re-attaches it and
                // marks pick mode active, even after early returns or exceptions.
                GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;

                // Picks can arrive after Dispose has cleared this control.
                if (m_Ref_Z_Vector == null)
                {
                    return;
                }


                // The Z vector takes priority over m_ActivePosInput, so a pick while its arrow is
                // shown is never stored as a point.
                if (m_Ref_Z_Vector.ShowArrow && e.PickedObject != null)
                {
                    // When the Z-vector control asks for a face, picks on anything other than a
                    // Face are ignored.
                    if (m_Ref_Z_Vector.SelectFace
                        && !(e.PickedObject is Face))
                    {
                        return;
                    }

                    if (e.PickedObject is Face)
                    {
                        // The matrix is replaced only when the face normal can be evaluated. The
                        // vector still counts as user-defined, so the no-autosearch path will not
                        // overwrite it.
                        _Ref_Z_VectInputData = m_Ref_Z_Vector.GetActivePosInputData();
                        Face SelFace = (Face)e.PickedObject;

                        this._SelectedPart = this.pvGetPart(SelFace);

                        if (this._SelectedPart != null)
                        {
                            Matrix4 NormalMatrix = new Matrix4();

                            if (
                                 this.pvGetNormalToSurfaceFromFaceAsMatrix(
                                 this._SelectedPart, SelFace, e.PickedPosition , out NormalMatrix

                                 ))
                            {
                                this.m_Ref_Z_Vector.Matrix = NormalMatrix;
                            }
                        }

                        _Ref_Z_VectorDefined = true;
                        m_Ref_Z_Vector.ShowArrow = true;
                    }

                }
                else if (m_ActivePosInput != null && e.PickedObject != null)
                {
                    // The picked point is stored in the active input and mirrored into the data
                    // array of the current mode, indexed by the input's slot.
                    this.m_ActivePosInput.Position = e.PickedPosition;

                    if (this.m_CircularSegment.Checked)
                    {
                        this.posInputDataCirc[this.m_ActivePosInput.Index] = this.m_ActivePosInput.GetActivePosInputData();
                    }
                    else
                    {
                        this.posInputDataLin[this.m_ActivePosInput.Index] = this.m_ActivePosInput.GetActivePosInputData();
                    }

                    // The part is tracked only for the point that ends the segment: input 1 in
                    // linear mode or input 2 in circular mode. The circular midpoint does not
                    // change it.
                    if (!m_CircularSegment.Checked
                        || m_ActivePosInput.Index == 2)
                    {
                        // A picked part is used directly. A face maps to its owning part through
                        // pvGetPart. For a wire, pvUpdateSelectedPart looks for the part nearest
                        // the picked position. Anything else clears the part.
                        if (e.PickedObject is Part)
                        {
                            this._SelectedPart = ((Part)e.PickedObject);
                        }
                        else if (e.PickedObject is Face)
                        {
                            //Point taught does not need to have a normal to face
                            this._SelectedPart = this.pvGetPart(((Face)e.PickedObject));
                        }
                        else if (e.PickedObject is Wire)
                        {
                            //Find closest point to line
                            Wire SelectedCurve = (Wire)e.PickedObject;
                            Vertex FoundVertex = null;
                            this.FindClosestVertexPosition(SelectedCurve,
                                 this.m_ActivePosInput.Position, out FoundVertex);

                            this.pvUpdateSelectedPart( this.m_ActivePosInput.Position);
                        }
                        else
                        {
                            _SelectedPart = null;
                        }
                    }

                    // Further steps run only when every active input is valid and the arc checks
                    // pass. Otherwise OK is disabled and the arrow moves on.
                    if (this.pvAllDataEntered())
                    {
                        // Redraws the view so the new point is shown before the search, which can
                        // be slow.
                        GraphicControl.UpdateAll();

                        // With automatic search, the surface normal of the selected part is
                        // searched for. Without it, pvShowBasePlateVector(false) only places a
                        // fallback Z position, and only while the user has not picked a face.
                        if (this.m_AutoSetBasePlate.Checked)
                        {
                            if (!m_CircularSegment.Checked
                                || m_ActivePosInput.Index == 2)
                            {
                                // If no part is selected, pvShowBasePlateVector returns false and
                                // the handler stops here. OK keeps its previous state and auto OK
                                // does not start.
                                if (!pvShowBasePlateVector( true))
                                {
                                    return;
                                }
                            }

                            if (_AutoIncrementEnabled)
                            {
                                this.SelectNexPosInputControl();
                            }
                            else
                            {
                                this.m_ActivePosInput.ShowArrow = true;
                            }

                            // Auto OK starts the 500 ms timer instead of sending OK at once, so
                            // the redraw can finish first.
                            if (this.m_AutoOk.Checked)
                            {
                                this.tiAutoOk.Start();
                            }
                            
                        }
                        else //No autosearch
                        {
                            if (!_Ref_Z_VectorDefined)
                            {
                                if (!m_CircularSegment.Checked
                                    || m_ActivePosInput.Index == 2)
                                {
                                    if (!pvShowBasePlateVector(false))
                                    {
                                        return;
                                    }
                                }
                            }

                            if (_AutoIncrementEnabled)
                            {
                                this.SelectNexPosInputControl();
                            }
                            else
                            {
                                this.m_ActivePosInput.ShowArrow = true;
                            }

                            if (this.m_AutoOk.Checked)
                            {
                                this.tiAutoOk.Start();
                            }
                        }

                        // Reached only after pvAllDataEntered succeeded, so enabling OK matches
                        // the validation.
                        this.m_OK.Enabled = true;
                    }
                    else
                    {
                        this.m_OK.Enabled = false;
                        this.SelectNexPosInputControl();
                    }

                }

            }

            catch (Exception ex)
            {
                // Errors are logged and do not reach the caller, and the finally block still
                // restores picking.
                MainClass.OutputLog(ResManager.GetString(
                    "OUTPUT_GraphicPicker_GraphicPickError") + ": ", ex.Message);
            }
            finally
            {
                GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;

                this._GraphicPickModeActive = true;
            }
        }



        /// <summary>
        /// Returns the world position of the wire vertex nearest positionOnWire. The search runs in
        /// the body frame, so the point is mapped into it and the result is mapped back to world.
        /// With a null wire or no vertex found, the input position is returned and foundVertex is
        /// null.
        /// </summary>
        private Vector3 FindClosestVertexPosition(Wire wire,
            Vector3 positionOnWire, out Vertex foundVertex)
        {

            foundVertex = null;

            if (wire == null)
            {
                return (positionOnWire);
            }

            ABB.Robotics.RobotStudio.Stations.Body  TargetBody = wire.Body;

            Matrix4 inverseBodyMatrix = TargetBody.Transform.GlobalMatrix.Inverse();
            Vector3 positionOnWireBodyFrame = inverseBodyMatrix.MultiplyPoint(positionOnWire);

            foundVertex = wire.FindClosestVertex(positionOnWireBodyFrame);

            Vector3 foundVertexPosWorldFrame = positionOnWire;

            if (foundVertex != null)
            {
                foundVertexPosWorldFrame = TargetBody.Transform.GlobalMatrix.MultiplyPoint(foundVertex.Position);
            }
            return (foundVertexPosWorldFrame);

        }


        /// <summary>
        /// Keeps the current part when TestPoint lies within 1e-2 of its surface. Otherwise it
        /// scans every Part in the station and keeps the nearest one below that same limit. If none
        /// qualifies, the part becomes null.
        /// </summary>
        private void pvUpdateSelectedPart(Vector3 TestPoint)
        {
            if (this._SelectedPart != null)
            {
                if (this.pvDistanceToTestPoint(this._SelectedPart, TestPoint) < 1e-2)
                {
                    return;
                }
            }

            Station station = ((Station)ABB.Robotics.RobotStudio.Project.ActiveProject);
            this._SelectedPart = null;
            // The threshold is also the starting minimum, so a part must be closer than 1e-2 to be
            // chosen. When two parts tie, the first one found wins.
            double MinDistance = 1e-2;

            IEnumerator Parts
                = station.FindGraphicComponentsByType(typeof(Part)).GetEnumerator();

            while (Parts.MoveNext())
            {
                Part thePart = Parts.Current as Part;
                if (thePart != null)
                {
                    double Distance = this.pvDistanceToTestPoint(thePart, TestPoint);

                    // A distance of -1 means the part is hidden, has no geometry, or the normal
                    // query failed. The lower bound skips such parts.
                    if (Distance >= 0 && Distance < MinDistance)
                    {
                        MinDistance = Distance;
                        this._SelectedPart = thePart;
                    }
                }
            }
        }



        /// <summary>
        /// Returns the distance from TestPoint to the nearest surface point of a visible part that
        /// has geometry, or -1 when there is none. For example, a hit point 0.004 away along one
        /// axis gives 0.004.
        /// </summary>
        private double pvDistanceToTestPoint(Part Part, Vector3 TestPoint)
        {
            double Distance = -1;


            try
            {
                if (Part.Visible && Part.HasGeometry)
                {
                    Vector3 HitPoint = new Vector3();
                    Vector3 HitPointNormal = new Vector3();
                    Face face;

                    if (this.pvGetNormalToSurface(Part, TestPoint, out HitPoint,
                        out HitPointNormal , out face))
                    {
                        Distance = HitPoint.Subtract(TestPoint).Length();
                    }
                }
            }
            catch
            {
                Distance = -1;
            }

            return Distance;

        }



        private bool pvIsPointInsidePart(Part Part, Vector3 GlobalTestPoint)
        {
            Matrix4 LocalToGlobalInvertMatrix = Part.Transform.GlobalMatrix.Inverse();

            Vector3 LocalTestPoint
                = LocalToGlobalInvertMatrix.MultiplyPoint(GlobalTestPoint);

            for (int i = 0; i < Part.Bodies.Count; i++)
            {
                if (Part.Bodies[i].IsPointInside(LocalTestPoint))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the Z-vector control from the part surface near the previous frame. With
        /// FindNormalToSurface set, up to four start points around the previous frame are tried,
        /// and a found normal gives the full matrix. Otherwise a position two steps to the search
        /// side is used. Returns true only when a part is selected. The wait cursor is shown during
        /// the search.
        /// </summary>
        private bool  pvShowBasePlateVector( bool FindNormalToSurface)
        {
            bool Result = false;

            Cursor saveCursor = this.m_GraphicControl.Cursor;

            this.m_GraphicControl.Cursor = Cursors.WaitCursor;

            try
            {
                Frames TempFrame = null;

                if (m_CircularSegment.Checked)
                {
                    TempFrame = new Frames(
                        this.m_PosInputs[1].Position,
                        this.m_PosInputs[0].Position,
                        this.m_PosInputs[2].Position,
                        this.m_PosInputs[0].FaceNormal,
                        (int)LgTarget.e_InstructionType.None, 2, true);

                    // In circular mode, the frame built from the end point and the circular point
                    // supplies FrameBefore for the search.
                    TempFrame = new Frames(
                        this.m_PosInputs[2].Position,
                        this.m_PosInputs[1].Position,
                        this.m_PosInputs[0].FaceNormal,
                        1, (int)LgTarget.e_InstructionType.None, 2, false);
                }
                else
                {
                    // In linear mode, the frame runs from the previous position to the to-point,
                    // and its FrameBefore anchors the start points.
                    TempFrame = new Frames(
                        this.m_PosInputs[1].Position,
                        this.m_PosInputs[0].Position,
                        this.m_PosInputs[0].FaceNormal,
                        1, (int)LgTarget.e_InstructionType.None, 1, false);
                }

                // Alpha rotates the start point about the frame's Z axis. StepLength is its
                // distance from the frame origin.
                double Alpha = 0;
                double StepLength = 0.5e-3;

                bool NormalFound = false;

                if (this._SelectedPart != null & FindNormalToSurface)
                {
                    // Four attempts. A start point that lies inside the part moves 1e-3 further
                    // out. One outside the part rotates by PI/8, so the angles tried are at most
                    // 0, PI/8, 2PI/8 and 3PI/8.
                    for (int i = 0; i < 4; i++)
                    {
                        // A point in the previous frame's xy plane. For example, with Alpha 0,
                        // sign -1 and step 0.5e-3, the local offset is (0, -0.5e-3, 0).
                        Vector3 StartTestPoint = TempFrame.FrameBefore.MultiplyPoint(new Vector3(
                                Math.Sin(Alpha) * _TargetRotSign * StepLength,
                                Math.Cos(Alpha) * _TargetRotSign * StepLength,
                                0));

                        Vector3 HitPointResult = new Vector3();


                        Vector3 HitPointNormalResult = new Vector3(0, 0, 1);


                        bool IsInsidePart;

                        // The search runs along input 0's face normal, up to 5e-3 from the start
                        // point, and may null the part reference.
                        if (this.FindNormalToSurfaceAlongVector(ref this._SelectedPart,
                            StartTestPoint, m_PosInputs[0].FaceNormal,
                            5e-3, out HitPointResult,
                           out HitPointNormalResult, out IsInsidePart))
                        {
                            NormalFound = true;
                            this.m_Ref_Z_Vector.Matrix
                                = this.pvConvertNormalToSurfaceToMatrix(
                                   this._SelectedPart, HitPointResult, HitPointNormalResult);
                            break;
                        }
                        else if (this._SelectedPart == null)
                        {
                            // A null part cannot be searched any further.
                            break;
                        }

                        if (IsInsidePart)
                        {
                            StepLength += 1e-3;
                        }
                        else
                        {
                            Alpha += Math.PI / 8;
                        }
                    }
                }

                // A part without a found normal still returns true, with a position-only fallback.
                if (NormalFound && this._SelectedPart != null)
                {
                    Result = true;
                }
                else if (this._SelectedPart != null)//No normal found
                {

                    // Fallback at twice the final step on the search side. For example, with sign
                    // +1 and step 1.5e-3 the local offset is (0, 3e-3, 0).
                    Vector3 TestPoint = TempFrame.FrameBefore.MultiplyPoint(new Vector3(
                        0,
                        (_TargetRotSign * (2 * StepLength)),
                        0));

                    this.m_Ref_Z_Vector.Position
                        = TestPoint;
                    Result = true;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged at information level. The result then stays false unless it
                // was already set.
                MainClass.OutputLog(LogMessageSeverity.Information, "pvShowBasePlate Error: ", ex.Message);
            }


            // Restores the cursor saved before the search.
            m_GraphicControl.Cursor = saveCursor;

            return Result;
        }

        /// <summary>
        /// Walks TestPoint along SearchVector for up to 10 steps. Each step compares the nearest
        /// surface hit at TestPoint with one 0.003 further on. The search succeeds when the further
        /// point is outside and the first hit lies within 45 degrees of SearchVector and closer
        /// than MaxSearchDistance. IsInsidePart reports the state at the further point.
        /// </summary>
        private bool FindNormalToSurfaceAlongVector(
            ref Part Part,
            Vector3 StartTestPoint,
            Vector3 SearchVector,
            double MaxSearchDistance,
            out Vector3 HitPointResult,
            out Vector3 HitPointNormalResult,
            out bool IsInsidePart)
        {

            bool NormalSearchResult = false;

            HitPointResult = new Vector3();
            HitPointNormalResult = new Vector3(0, 0, 1);
            // IsInsidePart stays true when no comparison is made, so the caller then lengthens its
            // step instead of rotating.
            IsInsidePart = true;

            try
            {
                Vector3 TestPoint = StartTestPoint;

                for (int i = 0; i < 10; i++)
                {
                    if (Part == null)
                    {
                        break;
                    }

                    double TestPointScale = 0.003;
                    // A second sample 0.003 further along the vector shows in which direction the
                    // surface lies.
                    Vector3 TestPoint2 = TestPoint.Add(SearchVector.Multiply(1*TestPointScale));
                    
                    Vector3 HitPoint1;
                    Vector3 HitPointNormal1;
                    bool InsidePart1;

                    bool Found1 = pvSearchNormalToSurface(Part, TestPoint, out HitPoint1, out HitPointNormal1, out InsidePart1);
                    
                    Vector3 HitPoint2;
                    Vector3 HitPointNormal2;
                    bool InsidePart2;

                    bool Found2 = pvSearchNormalToSurface(Part, TestPoint2, out HitPoint2, out HitPointNormal2, out InsidePart2);

                    // If either query fails, the walk ends with no result.
                    if (Found1 && Found2)
                    {
                        IsInsidePart = InsidePart2;

                        Vector3 FirstHitPointOffset = TestPoint.Subtract(HitPoint1);

                        Vector3 SecondSearchPositionOffset = TestPoint.Subtract(StartTestPoint);
                        // Stops once TestPoint has drifted more than MaxSearchDistance from the
                        // start.
                        if (SecondSearchPositionOffset.Length() > MaxSearchDistance)
                        {
                            break;
                        }

                        double Angle = 0;
                        // Below 1e-5 the offset is too short to give a direction, so the angle is
                        // taken as 0.
                        if (FirstHitPointOffset.Length() > 1e-5)
                        {
                            Angle = SearchVector.Angle(FirstHitPointOffset);
                        }

                        
                        // Moving from outside to inside means the surface was crossed facing away
                        // from the search direction, and the walk ends without a result.
                        if (InsidePart2 && !InsidePart1)
                        {

                            break;
                        }

                        else if (!InsidePart2 && Angle < 1 * (Math.PI / 4) && FirstHitPointOffset.Length() < MaxSearchDistance)
                        {
                            // The first hit is accepted as the surface point and normal.
                            HitPointResult = HitPoint1;
                            HitPointNormalResult = HitPointNormal1;
                            NormalSearchResult = true;
                            break;
                        }

                        else if (!InsidePart2 && Angle < 1 * (Math.PI / 8) && FirstHitPointOffset.Length() < 1e-3)
                        {
                            HitPointResult = HitPoint1;
                            HitPointNormalResult = HitPointNormal1;
                            NormalSearchResult = true;
                            break;
                        }

                        else if (InsidePart1)
                        {
                            // While inside the part, the point moves forward along the vector by
                            // the distance to the nearest hit, and by at least 1e-4. For example,
                            // a hit 0.002 away moves it 0.002.
                            double WalkLength = 1e-4;
                            
                            if (FirstHitPointOffset.Length() > WalkLength)
                            {
                                WalkLength = FirstHitPointOffset.Length();
                            }
                            TestPoint = TestPoint.Add(SearchVector.Multiply(WalkLength));
                        }
                        else
                        {
                            // While outside, the point moves back against the vector by the same
                            // rule.
                            double WalkLength = 1e-4;
                            
                            if (FirstHitPointOffset.Length() > WalkLength)
                            {
                                WalkLength = FirstHitPointOffset.Length();
                            }
                            TestPoint = TestPoint.Subtract(SearchVector.Multiply(WalkLength));
                        }
                        // The last hit is kept in the outputs, but success is reported only
                        // through the return value.
                        HitPointResult = HitPoint1;
                        HitPointNormalResult = HitPointNormal1;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Information, "FindNormalToSurfaceAlongVector Error: ", ex.Message);
                NormalSearchResult = false;
            }
            return NormalSearchResult;
        }

        /// <summary>
        /// Like pvGetNormalToSurface, but it also reports whether TestPoint lies inside the body of
        /// the hit face. The test uses part-local coordinates. Returns false with zero outputs on
        /// any exception.
        /// </summary>
        private bool pvSearchNormalToSurface(
            Part Part,
            Vector3 TestPoint,
            out Vector3 HitPoint, 
            out Vector3 HitPointNormal, 
            out Boolean TestPointInside)
        {
            
            bool Result = false;
            Face Face=null;
            HitPoint = new Vector3();
            HitPointNormal = new Vector3();
            try
            {
                Part.GetNormalToSurface(TestPoint, ref HitPoint, ref HitPointNormal, ref Face);

                Matrix4 LocalToGlobalInvertMatrix = Part.Transform.GlobalMatrix.Inverse();
                
                Vector3 LocalTestPoint = LocalToGlobalInvertMatrix.MultiplyPoint(TestPoint);

                // The inside test uses the body of the face that was hit, not every body of the
                // part.
                TestPointInside = Face.Body.IsPointInside(LocalTestPoint);
                Result = true;
            }
            catch
            {
                HitPoint = new Vector3();
                HitPointNormal = new Vector3();
                TestPointInside = false;
            }
            return Result;

        }

        private bool FindNormalToSurfaceAlongVector2(
            Part Part,
            Vector3 StartTestPoint,
            Vector3 SearchVector,
            double SearchDistance,
            out Vector3 HitPoint,
            out Vector3 HitPointNormal,
            out bool IsInsidePart)
        {


            MainClass.OutputLog(LogMessageSeverity.Information, "FindNormalToSurfaceAlongVector", " SearchVector: " + SearchVector.ToString());

            bool NormalSearchResult = false;

            HitPoint = new Vector3();
            HitPointNormal = new Vector3(0, 0, 1);

            IsInsidePart = true;


            Vector3 FirstSearchPosition = StartTestPoint.Subtract(SearchVector.Multiply(SearchDistance * 0.5));

            Vector3 ActualSearchPosition = new Vector3();

            
                
            double WalkStep = SearchDistance / 10;
            double position = 0;

            Matrix4 LocalToGlobalInvertMatrix = Part.Transform.GlobalMatrix.Inverse();
            
            for (int i = 0; i <= 10; i++)
            {
                Vector3 SeratchVector = SearchVector.Multiply(position);
                ActualSearchPosition = FirstSearchPosition.Add(SeratchVector);


                Face face;


                if (pvGetNormalToSurface(Part, ActualSearchPosition, out HitPoint, out HitPointNormal, out face))
                {

                    Vector3 LocalTestPoint = LocalToGlobalInvertMatrix.MultiplyPoint(ActualSearchPosition);
                    Vector3 SearchResult = HitPoint.Subtract(ActualSearchPosition);
                    double Length = SearchResult.Length()*1e3;
                    double Angle = 0;
                    if( SearchResult.Length() > 1e-5)
                    {
                        Angle = SearchVector.Angle(SearchResult);
                    }

                    if (Angle < Math.PI /10 &&  SearchResult.Length() < SearchDistance / 10)
                    {
                        NormalSearchResult = true;

                        IsInsidePart = false;

                        MainClass.OutputLog(LogMessageSeverity.Information, i.ToString()+" Dist: "+position.ToString()+ " Found surface", "Length: "+Length.ToString() + " angle: " + Angle.ToString());
                        
                        break;
                    }

                    if( face.Body.IsPointInside(LocalTestPoint))
                    {
                        MainClass.OutputLog(LogMessageSeverity.Information, i.ToString() + " Dist: " + position.ToString() + " Inside", "Length: " + Length.ToString() + " angle: " + Angle.ToString());
                        if (IsInsidePart == true)
                        {
                            break;
                        }

                        double FineWalkStep =SearchDistance / 100;
                        for (int j = 0; j <= 10; j++)
                        {
                            position -= FineWalkStep;
                           SeratchVector = SearchVector.Multiply(position);
                           ActualSearchPosition = FirstSearchPosition.Add(SeratchVector);
                    
                    
                    
                            if (pvGetNormalToSurface(Part, ActualSearchPosition, out HitPoint, out HitPointNormal, out face))
                            {
              
                                LocalTestPoint = LocalToGlobalInvertMatrix.MultiplyPoint(ActualSearchPosition);
                                SearchResult = HitPoint.Subtract(ActualSearchPosition);
                                
                                SearchResult = HitPoint.Subtract(ActualSearchPosition);
                                
                               Length = SearchResult.Length()*1e3;
                               Angle = 0;
                               if( SearchResult.Length() > 1e-5)
                               {
                                    Angle = SearchVector.Angle(SearchResult);
                               }

                                MainClass.OutputLog(LogMessageSeverity.Information, j.ToString() + " Fine", "Length: " + Length.ToString() + " angle: " + Angle.ToString());

                                if (Angle < Math.PI /10 )
                                {
                                    NormalSearchResult = true;
                                
                                    IsInsidePart = false;
                                
                                    MainClass.OutputLog(LogMessageSeverity.Information, i.ToString()+" Found surface", "Length: "+Length.ToString() + " angle: " + Angle.ToString());
                                    
                                    break;
                                }

                                if( !face.Body.IsPointInside(LocalTestPoint))
                                {
                                    NormalSearchResult = true;

                                    IsInsidePart = false;

                                    MainClass.OutputLog(LogMessageSeverity.Information, i.ToString() + " Outside surface", "Length: " + Length.ToString() + " angle: " + Angle.ToString());
                                    break;
                                }
                            }
                        }
                        break;
                        
                    }

                    MainClass.OutputLog(LogMessageSeverity.Information, i.ToString() + " Dist: " + position.ToString() + " Outside", "Length: " + Length.ToString() + " angle: " + Angle.ToString());
  
                    IsInsidePart = false;
                }

                position += WalkStep;

                
            }
        

            return NormalSearchResult;
        }


        private bool FindNormalToSurfaceAlongVector3(
            Part Part,
            Vector3 StartTestPoint,
            Vector3 SearchVector,
            double SearchDistance,
            out Vector3 HitPoint,
            out Vector3 HitPointNormal,
            out bool InsidePartAtStart)
        {


            MainClass.OutputLog(LogMessageSeverity.Information, "FindNormalToSurfaceAlongVector", " SearchVector: " + SearchVector.ToString());

            bool NormalSearchResult = false;

            HitPoint = new Vector3();
            HitPointNormal = new Vector3(0, 0, 1);

            
            Vector3 FirstSearchPosition = StartTestPoint.Subtract(SearchVector.Multiply(SearchDistance * 0.5));
            InsidePartAtStart = this.pvIsPointInsidePart(Part, FirstSearchPosition);

            if (!InsidePartAtStart)
            {
                bool OutsideFound = false;
                Vector3 OutsideSearchPosition = new Vector3();

                for (int i = 1; i <= 10; i++)
                {
                    Vector3 SeratchVector = SearchVector.Multiply(SearchDistance * (i / 10.0));
                    MainClass.OutputLog(LogMessageSeverity.Information, i.ToString(), " V: " + SeratchVector.ToString());
                    
                    OutsideSearchPosition = FirstSearchPosition.Add(SeratchVector);

                    if( this.pvIsPointInsidePart(Part, OutsideSearchPosition))
                    {
                        OutsideFound = true;
                        break;
                    }
                }

                if (OutsideFound)
                {
                    Vector3 ActualSearchPosition = new Vector3();
                
                    for (int i = 1; i <= 5; i++)
                    {
                        Vector3 SeratchVector = SearchVector.Multiply(SearchDistance * (i / 40.0));
                        MainClass.OutputLog(LogMessageSeverity.Information, i.ToString(), " V: " + SeratchVector.ToString());
                        ActualSearchPosition = OutsideSearchPosition.Subtract(SeratchVector);

                        if (!this.pvIsPointInsidePart(Part, ActualSearchPosition)) //Found!
                        {
                            Face face;

                            if (pvGetNormalToSurface(Part, ActualSearchPosition, out HitPoint, out HitPointNormal, out face))
                            {
                                NormalSearchResult = true;
                            }
                            break;
                        }
                    }


                }
            }
            return NormalSearchResult;
        }

        /// <summary>
        /// Builds a frame at HitPoint whose Z is the unit surface normal. X is taken from the
        /// part's X axis and made orthogonal, so the frame follows the part's orientation. For
        /// example, normal (0,0,1) with part X (1,0,0) gives Y = Z×X = (0,1,0) and X = Y×Z =
        /// (1,0,0).
        /// </summary>
        private Matrix4 pvConvertNormalToSurfaceToMatrix(
            Part Part,
            Vector3 HitPoint,
            Vector3 HitPointNormal)
        {

            Vector3 Z = HitPointNormal;
            Z.Normalize();
            Vector3 X = new Vector3(
                Part.Transform.GlobalMatrix.x);

            Vector3 Y = new Vector3(
                Part.Transform.GlobalMatrix.y);

            // When the normal is parallel to the part's X axis, crossing with X would give a zero
            // vector, so the part's Y axis is used to build X instead.
            if (Z.AlmostEquals(X) || Z.AlmostEquals(-X))
            {
                X = Y.Cross(Z);
                X.Normalize();
                Y = Z.Cross(X);
                Y.Normalize();
            }
            else
            {
                Y = Z.Cross(X);
                Y.Normalize();
                X = Y.Cross(Z);
                X.Normalize();
            }

            // The axis vectors have w = 0 and the translation is HitPoint.
            return new Matrix4(HitPoint)
            {
                x = new Vector4(X, 0),
                y = new Vector4(Y, 0),
                z = new Vector4(Z, 0)
            };

        }

        /// <summary>
        /// Same frame construction as pvConvertNormalToSurfaceToMatrix, but it queries only the
        /// picked face. On failure it returns false and NormalMatrix keeps TestPoint as its
        /// translation with the default axes. The wait cursor is shown during the query.
        /// </summary>
        private bool pvGetNormalToSurfaceFromFaceAsMatrix(
            Part Part, 
            Face SelFace,
            Vector3 TestPoint,
            out Matrix4 NormalMatrix)
        {
            bool Result = false;

            NormalMatrix = new Matrix4(TestPoint);

            Cursor saveCursor = this.m_GraphicControl.Cursor;


            this.m_GraphicControl.Cursor = Cursors.WaitCursor;
            try
            {
                Vector3 HitPoint = new Vector3();
                Vector3 HitPointNormal = new Vector3(0, 0, 1);

                // The face's own normal query is used, so a face picked on one body gives that
                // body's orientation.
                if (SelFace.GetNormalToSurface(TestPoint, ref HitPoint, ref HitPointNormal))
                {
                    Vector3 Z = HitPointNormal;
                    Z.Normalize();
                    Vector3 X = new Vector3(
                        Part.Transform.GlobalMatrix.x);

                    Vector3 Y = new Vector3(
                        Part.Transform.GlobalMatrix.y);

                    if (Z.AlmostEquals(X) || Z.AlmostEquals(-X))
                    {
                        X = Y.Cross(Z);
                        X.Normalize();
                        Y = Z.Cross(X);
                        Y.Normalize();
                    }
                    else
                    {
                        Y = Z.Cross(X);
                        Y.Normalize();
                        X = Y.Cross(Z);
                        X.Normalize();
                    }


                    NormalMatrix.Translation = HitPoint;
                    NormalMatrix.x = new Vector4(X, 0);
                    NormalMatrix.y = new Vector4(Y, 0);
                    NormalMatrix.z = new Vector4(Z, 0);

                    Result = true;
                }
            }
            catch
            {
            }
            // Restores the cursor even after a caught exception.
            this.m_GraphicControl.Cursor = saveCursor;
            return Result;
        }


        private bool pvGetNormalToSurfaceMatrix(
            Part Part,
            Vector3 TestPoint,
            out Matrix4 NormalMatrix)
        {
            bool Result = false;

            NormalMatrix = new Matrix4(TestPoint);
            try
            {

                Vector3 HitPoint = new Vector3();
                Vector3 HitPointNormal = new Vector3(0, 0, 1);

                Face face;

                if (this.pvGetNormalToSurface(Part, 
                    TestPoint, out HitPoint, out HitPointNormal, out face))
                {
                    Vector3 Z = HitPointNormal;
                    Z.Normalize();
                    Vector3 X = new Vector3(
                        Part.Transform.GlobalMatrix.x);

                    Vector3 Y = new Vector3(
                        Part.Transform.GlobalMatrix.y);

                    if (Z.AlmostEquals(X) || Z.AlmostEquals(-X))
                    {
                        X = Y.Cross(Z);
                        X.Normalize();
                        Y = Z.Cross(X);
                        Y.Normalize();
                    }
                    else
                    {
                        Y = Z.Cross(X);
                        Y.Normalize();
                        X = Y.Cross(Z);
                        X.Normalize();
                    }


                    NormalMatrix.Translation = HitPoint;
                    NormalMatrix.x = new Vector4(X, 0);
                    NormalMatrix.y = new Vector4(Y, 0);
                    NormalMatrix.z = new Vector4(Z, 0);

                    Result = true;
                }
            }
            catch
            {
            }
            return Result;
        }


        /// <summary>
        /// Wraps Part.GetNormalToSurface. Returns true with the nearest surface point, its normal
        /// and its face, or false with zero vectors and a null face when the call throws.
        /// </summary>
        private bool pvGetNormalToSurface(
            Part Part,
            Vector3 TestPoint,
            out Vector3 HitPoint,
            out Vector3 HitPointNormal,
            out Face Face
            )
        {
            bool Result = true;

            HitPoint = new Vector3();
            HitPointNormal = new Vector3();
            Face = null;

            try
            {
                Part.GetNormalToSurface(TestPoint, ref HitPoint, ref HitPointNormal, ref Face);
            }
            catch
            {
                Face = null;
                HitPoint = new Vector3();
                HitPointNormal = new Vector3();
                Result = false;
            }

            return Result;

        }

        /// <summary>
        /// Climbs at most four parent levels from the face and returns the first Part it finds, or
        /// null.
        /// </summary>
        private Part pvGetPart(Face selectedFace)
        {
            if (selectedFace.Parent is Part)
            {
                return ((Part)selectedFace.Parent);
            }
            else if (selectedFace.Parent.Parent is Part)
            {
                return ((Part)selectedFace.Parent.Parent);
            }
            else if (selectedFace.Parent.Parent.Parent is Part)
            {
                return ((Part)selectedFace.Parent.Parent.Parent);
            }
            else if (selectedFace.Parent.Parent.Parent.Parent is Part)
            {
                return ((Part)selectedFace.Parent.Parent.Parent.Parent);
            }

            return null;
        }




        /// <summary>
        /// Moves the arrow from the active input to the next slot when that slot is active.
        /// Otherwise, or after the last slot, the arrow goes to the Z-vector control. The active
        /// input itself does not change in that case.
        /// </summary>
        private void SelectNexPosInputControl()
        {
            if( this.m_ActivePosInput != null)
            {
                int i =  this.m_ActivePosInput.Index;
                if (i + 1 < m_PosInputs.Length)
                {
                    // In linear mode input 2 is inactive, so after input 1 the arrow goes straight
                    // to the Z vector.
                    if (m_PosInputs[i + 1].IsActive)
                    {
                        this.m_ActivePosInput.ShowArrow = false;
                        this.m_ActivePosInput = m_PosInputs[i + 1];
                        this.m_ActivePosInput.ShowArrow = true;
                    }
                    else
                    {
                        this.m_ActivePosInput.ShowArrow = false;
                        this.m_Ref_Z_Vector.ShowArrow = true;
                    }
                }

                else//Activate ref vector
                {
                    this.m_ActivePosInput.ShowArrow = false;
                    this.m_Ref_Z_Vector.ShowArrow = true;
                }
            }
        }

        /// <summary>
        /// True when every active input holds a valid pick and none lies within 1e-4 of another.
        /// When a circular move follows, the new end point must form a valid arc with the existing
        /// arc points. In circular mode, the previous, circular and end points must also form a
        /// valid arc. Each failed arc check is logged.
        /// </summary>
        private bool pvAllDataEntered()
        {
            for (int i = 0; i < m_PosInputs.Length; i++)
            {
				if(pvPsInputsDataNotValid(i))
				{
					return false;
				}
            }


            if (IsMoveCBehindMe)
            {
                // The end point of the new segment is input 1 in linear mode and input 2 in
                // circular mode. It becomes the start of the existing arc that follows.
                Vector3 Center = m_PosInputs[1].Position;

                if (m_CircularSegment.Checked)
                {
                    Center = m_PosInputs[2].Position;
                }

                if (!IsValidCircleSegment(Center, CircTargetAfter, CircEndAfter))
                {
                    MainClass.OutputLog(
                        LogMessageSeverity.Error,
                        UserControlHeader + " " + ResManager.GetString("MSG_InvalidCircleSegment") + "(Behind)",
                        ResManager.GetString("MSG_CirularAngleLessThan180Deg"));


                    return false;
                }

            }

            // In circular mode, checks that the three points run in order along an arc of at most
            // 180 degrees.
            if (m_CircularSegment.Checked 
                && !IsValidCircleSegment(m_PosInputs[0].Position,
                    m_PosInputs[1].Position,
                    m_PosInputs[2].Position))
            {
                MainClass.OutputLog(
                       LogMessageSeverity.Error,
                       UserControlHeader +" "+ ResManager.GetString("MSG_InvalidCircleSegment") + "(Created)",
                       ResManager.GetString("MSG_CirularAngleLessThan180Deg"));

                return false;
            }
            return true;
        }



        /// <summary>
        /// Returns true when the input at Index is active and either has no valid pick or lies
        /// within 0.1e-3 (1e-4) of another active input. Inactive inputs never fail.
        /// </summary>
        private bool pvPsInputsDataNotValid(int Index)
        {
            if (m_PosInputs[Index].IsActive)
            {
                if (!m_PosInputs[Index].PickPositionValid)
                {
                    return true;
                }
                else
                {
                    for (int i = 0; i < m_PosInputs.Length; i++)
                    {
                        if (Index != i && m_PosInputs[i].IsActive)
                        {
                            Vector3 VectDiff = m_PosInputs[Index].Position.Subtract(m_PosInputs[i].Position);
                            // For example, points 0.00005 apart fail and the error is logged,
                            // while points 0.0002 apart pass.
                            if (VectDiff.Length() < 0.1 * 1e-3)
                            {
                                MainClass.OutputLog(
                                    LogMessageSeverity.Error,
                                    UserControlHeader + ": ",
                                    ResManager.GetString("OUTPUT_EnteredDataTooCloseToEachOther"));

                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// True when the circle through the three points exists and p2 lies between p1 and p3 on an
        /// arc no longer than PI. For example, (1,0,0), (0,1,0), (-1,0,0) give angles PI/2 and PI/2
        /// with a sum of PI, and a span of PI that is larger than both, so the segment is valid.
        /// Swapping p3 for (0,-1,0) gives a sum of 1.5 PI, so it is invalid.
        /// </summary>
        private bool IsValidCircleSegment(Vector3 p1, Vector3 p2, Vector3 p3)
        {
            bool Result = false;
            Vector3 center = new Vector3(), normal = new Vector3();
            double radius = 0;

            try
            {

                // Collinear or coincident points, or any exception, leave the result false.
                if (ABB.Robotics.Math.MathFunctions.ThreePointCircle(p1, p2, p3, ref radius,
                    ref center, ref normal))
                {
                    Vector3 vec21 = p1.Subtract(center);
                    vec21.Normalize();

                    Vector3 vec22 = p2.Subtract(center);
                    vec22.Normalize();

                    Vector3 vec23 = p3.Subtract(center);
                    vec23.Normalize();

                    double Angle12 = vec21.Angle(vec22);
                    double Angle13 = vec22.Angle(vec23);
                    double Angle123 = vec21.Angle(vec23);

                    // The sum limit caps the arc at half a circle. The span test requires p2 to
                    // lie between p1 and p3.
                    if (Angle12 + Angle13 <= Math.PI &&
                        Angle123 > Angle12 &&
                        Angle123 > Angle13)
                    {
                        Result = true;
                    }
                }
            }
            catch
            { }


            return Result;
        }




        /// <summary>
        /// Stops first so the timer acts as a single delayed click.
        /// </summary>
        private void tiAutoOk_Tick(object sender, EventArgs e)
        {
            this.tiAutoOk.Stop();
            this.SendOKPressed();
        }


        /// <summary>
        /// Fills GeometryPositions from the picks before base.SendOKPressed runs, because
        /// OnFinished reads that list. Circular mode adds two frames, for the circular point and
        /// the end point. Linear mode adds one. Every frame uses the Z-vector control's FaceNormal.
        /// </summary>
        protected override void SendOKPressed()
        {
            this.GeometryPositions.Clear();

            if (m_CircularSegment.Checked)
            {
                // The circular point's frame is built from the previous and end points, and its
                // boolean flag is true.
                this.GeometryPositions.Add( new Frames(
                    this.m_PosInputs[1].Position,
                    this.m_PosInputs[0].Position,
                    this.m_PosInputs[2].Position,
                    this.m_Ref_Z_Vector.FaceNormal,
                    (int)LgTarget.e_InstructionType.None, 2, true));

                this.GeometryPositions.Add( new Frames(
                    this.m_PosInputs[2].Position,
                    this.m_PosInputs[1].Position,
                    this.m_Ref_Z_Vector.FaceNormal,
                    1, (int)LgTarget.e_InstructionType.None, 2, false));
            }
            else
            {
               // A single frame for the to-point, built from the previous point.
               this.GeometryPositions.Add( new Frames(
                    this.m_PosInputs[1].Position,
                    this.m_PosInputs[0].Position,
                    this.m_Ref_Z_Vector.FaceNormal,
                    1, (int)LgTarget.e_InstructionType.None, 1, false));
            }

            base.SendOKPressed();
        }





        /// <summary>
        /// Re-lays the panel for the new mode, then reconfigures the inputs. This also resets the
        /// active input to 1.
        /// </summary>
        private void m_CircularSegment_CheckedChanged(object sender, EventArgs e)
        {
            this.pvSetControlHeight();
            this.UpdateUsedPosInputs();
        }

        /// <summary>
        /// Clicking an input whose arrow is shown ends picking. Any other input becomes the pick
        /// target. If the data is already complete, auto increment is turned off so the next pick
        /// edits only this point.
        /// </summary>
        private void PosInput_SelectPosInput(object r, System.EventArgs e)
        {
            PosInput senderPosInput = (PosInput)r;
            this.m_ActivePosInput = senderPosInput;
            if (m_ActivePosInput.ShowArrow)
            {
                this.DisableGraphicPick();
            }
            else
            {
                if (pvAllDataEntered())
                {
                    _AutoIncrementEnabled = false;
                }
                DisableGraphicPick();

                m_ActivePosInput.ShowArrow = true;

                EnableGraphicPick();

            }

        }

        /// <summary>
        /// Makes the Z-vector control the pick target, or ends picking when its arrow is already
        /// shown. Clearing m_ActivePosInput sends later picks to the face branch, and auto
        /// increment is turned off.
        /// </summary>
        private void m_Ref_Z_Vector_SelectPosInput(object r, System.EventArgs e)
        {
            if (this.m_Ref_Z_Vector.ShowArrow)
            {
                DisableGraphicPick();
            }
            else
            {
                if (pvAllDataEntered())
                {
                    this._AutoIncrementEnabled = false;
                }
                this._AutoIncrementEnabled = false;
                DisableGraphicPick();

                m_Ref_Z_Vector.ShowArrow = true;

                EnableGraphicPick();

            }
            this.m_ActivePosInput = null;
        }

        private void m_Ref_Z_Vector_ValueChanged(object r, System.EventArgs e)
        {
        }

        /// <summary>
        /// Switches the pin image between 0 and 1 before the base class handles the click.
        /// NailedToForm reads the same index.
        /// </summary>
        public override void m_Nailed_Click(object sender, EventArgs e)
        {
            if (m_Nailed.ImageIndex == 1)
            {
                m_Nailed.ImageIndex = 0;
            }
            else
            {
                m_Nailed.ImageIndex = 1;
            }

            base.m_Nailed_Click(sender, e);
        }

        /// <summary>
        /// Keeps the side selector enabled only while automatic search is on. While handlers are
        /// blocked, ActivateControl sets this state itself.
        /// </summary>
        private void m_AutoSetBasePlate_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._blockEventFlag)
            {
                if (this.m_AutoSetBasePlate.Checked)
                {
                    this.m_SearchSide.Enabled = true;
                }
                else
                {
                    this.m_SearchSide.Enabled = false;
                }
            }


        }

        /// <summary>
        /// Index 1 (left) maps to +1 and any other index (right) maps to -1. This matches the
        /// defaults chosen in ActivateControl.
        /// </summary>
        private void m_SearchSide_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this._blockEventFlag)
            {
                if (this.m_SearchSide.SelectedIndex == 1)
                {
                    this._TargetRotSign = 1;
                }
                else
                {
                    this._TargetRotSign = -1;
                }
            }
        }
    }

}
