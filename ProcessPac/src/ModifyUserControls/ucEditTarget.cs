/*
 * Lets the user edit a path target as two matrices held in an LgTargetMath: a reference frame and
 * a target frame shown relative to it. ActivateControl reads the active path item into Data,
 * builds the reference coordinate systems and sets which inputs are enabled from the target's
 * reference type. After that, each input changes Data and then calls UpdateOutputBoxes, which
 * rewrites every control from Data and enables Apply. These inputs are the position inputs, the
 * orientation vector picks, the rotation box, the three sliders and Present. All handlers share
 * _blockEventFlag, so writes made while refreshing or configuring controls do not feed back into
 * Data. OnFinished writes Data back to the target and then updates dependent via point, search
 * distance, reference vector and approach or depart data.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.ComponentModel;

//SDK
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Diagnostics;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Math;

//Application
using ProcessPac.UI;
using ProcessPac.PathViews;
using ProcessPac.ppUserControls;
using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;
#endregion Using directives

namespace ProcessPac.ModifyUserControls
{
    #region Class ucEditTarget
    /// <summary>
    /// Derives from CommonUCInterface, which supplies _blockEventFlag, _itemLists, the graphic pick
    /// mode state and the base Present and finish handlers that the overrides below call.
    /// </summary>
    public class ucEditTarget : CommonUCInterface
    {
        #region Enum

        enum eTargetType
        {
            Default = 0,
            Process = 1,
            Air = 2,
        }

        #endregion Enum

        #region Fields

        private System.Windows.Forms.Label m_lbRefCoordSystem;
        private ReferenceComboBox m_RefCoordSystem;
        /// <summary>
        /// Holds the four systems built in ActivateControl. It stays null until a target item has
        /// been activated, and UpdateOutputBoxes and m_RefCoordSystem_SelectionChanged check for
        /// that before converting orientations.
        /// </summary>
        private RefCoordSys refCoordSys = null;
        private WorldRefCoordSys    worldRefCoordSys    = null;
        private UcsRefCoordSys      ucsRefCoordSys      = null;
        private ParentRefCoordSys   parentRefCoordSys   = null;
        private LocalRefCoordSys    localRefCoordSys    = null;
        /// <summary>
        /// Kept across activations and set only by the combo's selection handler. It starts at 0,
        /// which is the first system added in ActivateControl, World.
        /// </summary>
        private int                 _SelectedRefCoordIndex;

        private System.Windows.Forms.GroupBox m_grReference;
        private System.Windows.Forms.GroupBox m_grOffset;

        private CheckBox m_LinkToTarget;

        private Button m_Cancel;
        private Button m_Apply;
        private Button m_Present;

        private PosInput m_RefPosition;
        private NumericTextBoxArray m_RefOrientation;

        private ComboBox m_RefModifyType;
        private NumericTextBoxArray m_RefRotation;
        private PosInput m_RefOrientVector;
        
        /// <summary>
        /// One remembered combo index per target reference type, indexed by the type value. Entries
        /// start at 0, so the first mode in the list is chosen the first time a type is edited.
        /// </summary>
        private int[] _RefModifyTypeSelIndex = new int[6];

        /// <summary>
        /// Read from the item in ActivateControl. EnableControls writes the Process value into it
        /// again in its Process branch.
        /// </summary>
        private int _TargetReferenceType;

        private PosInput m_TargetPosition;

        private ToolTip m_ToolTip;

        private System.Windows.Forms.Label m_lbOrinetSliders;

        private ImageList m_ImageList;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// These three settings objects are created fresh in each ActivateControl. EnableControls
        /// changes their Enabled values, and ActivateControl then applies them after the type
        /// branch, so the order of those calls matters.
        /// </summary>
        private ControlSettings _RefCoordSystem;
        private ControlSettings _grReference;
        private ControlSettings _grOffset;

        #endregion Fields

        #region Properties

        public bool FormVisible = false;
        #endregion Properties

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The handler added in BuildControls is removed here, so the combo box no longer calls
            // into a disposed control.
            m_RefCoordSystem.SelectionChanged -= new System.EventHandler(m_RefCoordSystem_SelectionChanged);
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose


        #region Declaration

        /// <summary>
        /// Index 0 is the X angle and index 2 the spin angle. Index 1 is the Y angle, or the search
        /// clear distance in search mode.
        /// </summary>
        private SliderEx[] m_Sliders = new SliderEx[3];
        /// <summary>
        /// Holds the reference and target matrices being edited. It is replaced on each activation,
        /// every handler changes it before redrawing, and OnFinished writes it to the target.
        /// </summary>
        public LgTargetMath Data = new LgTargetMath();
        /// <summary>
        /// Remembered pick settings for the orientation vector input in Process mode. After a face
        /// pick the input's active settings are stored back here, so the next activation of that
        /// mode reuses them.
        /// </summary>
        private PosInputData _ProcessVectPosInputData = new PosInputData();
        /// <summary>
        /// The same kind of remembered pick settings, used when the selected mode belongs to a
        /// search target.
        /// </summary>
        private PosInputData _SearchVectPosInputData = new PosInputData();
        /// <summary>
        /// One settings slot per axis 0..2 for the air modes, indexed by the mode's SetVector
        /// value. All three are filled in BuildControls.
        /// </summary>
        private PosInputData[] _AirVectPosInputData = new PosInputData[3];
        /// <summary>
        /// Created in BuildControls and replaced by the input's active settings after each
        /// reference position pick, then passed to ActivateControl on the next activation.
        /// </summary>
        private PosInputData _RefPositionPosInputData;
        private PosInputData _TargetPositionPosInputData;
        /// <summary>
        /// Temporary 3D markers for the tool and the reference frame. They are created on first use
        /// by UpdateIndicator and set back to null by RemoveIndicator.
        /// </summary>
        private IndicatorObject m_IndicatorTool;
        private IndicatorObject m_IndicatorReference;
        private int _InstructionType;
        /// <summary>
        /// Controller and task indexes of the view at activation, used by m_Present_Click to find
        /// the task whose active tool gives the present position.
        /// </summary>
        private int _ControllerIndex;
        private int _TaskIndex;
        private int _PathViewListIndex;
        /// <summary>
        /// Base matrix for the rotation box. It is set whenever UpdateOutputBoxes is called with
        /// StoreRefMatrix true and whenever the rotation box gets focus.
        /// </summary>
        private Matrix4 _StoredRefMatrix;
        private bool _IsViaTarget;
        private bool _IsCircTarget;
        /// <summary>
        /// Non-null only for a search-reference target that is not a via target. Its presence
        /// switches the middle slider from Y angle to clear distance in both Sliders_ValueChanged
        /// and UpdateOutputBoxes.
        /// </summary>
        private SearchData _SearchData;
        #endregion Declaration

        #region Constructor

        /// <summary>
        /// Sets the panel type and header, then creates the designer controls before BuildControls.
        /// BuildControls positions and wires those designer controls, so it must run second.
        /// </summary>
        public ucEditTarget()
        {
            UserControlType = eUserControlType.EditTarget;
            // The header joins two resource strings with a space. DisableControls later restores
            // Text from it.
            UserControlHeader = ResManager.GetString("PathView_Edit") + " " + ResManager.GetString("PathView_Edit_Target");

            // This call is required by the Windows Form Designer.
            InitializeComponent();
            BuildControls();
        }

        #endregion Constructor

        #region Build Controls

        /// <summary>
        /// Stacks the controls from top to bottom, each at the previous control's bottom plus a
        /// small gap. It creates the orientation, modify-type, rotation and vector inputs and the
        /// three sliders in code and hooks their events. The running top value restarts at 16
        /// inside each group box, because child positions there are relative to the group.
        /// </summary>
        private void BuildControls()
        {
            SuspendLayout();
            // The flag is raised here and not cleared in this method. Handlers that fire while the
            // controls are being built therefore return early until ActivateControl or
            // UpdateOutputBoxes clears it.
            _blockEventFlag = true;

            int Space = 6;
            int top = 8;

            m_lbRefCoordSystem.Text = "Ref";
            m_lbRefCoordSystem.Location = new Point(Space, top);

            // The combo's top is the label's top plus its height. For example, a label at 8 that
            // is 13 high puts the combo at 21, directly under it.
            top = m_lbRefCoordSystem.Top + m_lbRefCoordSystem.Height;
            m_RefCoordSystem.Location = new Point(Space, top);
            // The width leaves the same margin on both sides: client width minus twice the left
            // offset.
            m_RefCoordSystem.Width = ClientSize.Width - 2 * m_RefCoordSystem.Left;
            m_RefCoordSystem.SelectionChanged += new EventHandler(m_RefCoordSystem_SelectionChanged);
            m_RefCoordSystem.ShowGraphicalFrame = false;

            top = m_RefCoordSystem.Top + m_RefCoordSystem.Height + 4;
            m_grReference.Text = ResManager.GetString("Label_Text_TARGET_REFERENCE");
            m_grReference.Location = new Point(Space, top);
            // The group is sized to the panel width here. Its height is set later, once its
            // contents have been placed.
            m_grReference.Width = ClientSize.Width - 2 * m_grReference.Left;

            //Reference
            top = 16;
            // The same object is handed to the reference position input on every activation until
            // a pick replaces it.
            _RefPositionPosInputData = new PosInputData(ResManager.GetString("Label_Text_POSITION"), string.Empty, 16, 1, false, true);
            m_RefPosition.Location = new Point(Space, top);
            m_RefPosition.Width = m_grReference.ClientSize.Width - 2 * m_RefPosition.Left;

            //Output X,Y,Z Boxes Rotations
            top = m_RefPosition.Top + m_RefPosition.Height + 4;
            m_RefPosition.SelectPosInput += new PosInput.PosInputEventHandler(m_RefPosition_SelectPosInput);
            m_RefPosition.ValueChanged += new PosInput.PosInputEventHandler(m_RefPosition_ValueChanged);

            //Reference Orientation
            m_RefOrientation = new NumericTextBoxArray();
            // Added to the reference group, so its Location is measured from the group's corner
            // and not from the panel's.
            m_grReference.Controls.Add(m_RefOrientation);
            m_RefOrientation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            m_RefOrientation.LabelQuantity = BuiltinQuantity.Angle;
            m_RefOrientation.Name = "m_RefOrientation";
            m_RefOrientation.NumTextBoxes = 3;
            m_RefOrientation.ShowLabel = true;
            m_RefOrientation.TabIndex = 4;
            m_RefOrientation.Text = string.Empty;
            m_RefOrientation.VerticalLayout = false;
            m_RefOrientation.LabelText = ResManager.GetString("Label_Text_ROTATION") + " (" + Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")";
            m_RefOrientation.Location = new System.Drawing.Point(Space, top);
            // Made 16 pixels narrower than the position input above it.
            m_RefOrientation.Width = m_RefPosition.Width - 16;

            top = m_RefOrientation.Top + m_RefOrientation.Height + 4;

            //Prepare ModifyType box
            m_RefModifyType = new ComboBox();
            m_RefModifyType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // DropDownList lets the user choose only from the modes EnableControls adds, with no
            // free text.
            m_RefModifyType.DropDownStyle = ComboBoxStyle.DropDownList;
            m_RefModifyType.Location = new System.Drawing.Point(Space, top);
            m_RefModifyType.Width = m_RefOrientation.Width;
            m_RefModifyType.Name = "m_RefModifyType";
            m_grReference.Controls.Add(m_RefModifyType);

            top = m_RefModifyType.Top + m_RefModifyType.Height + 4;
            // Hooked while the list is still empty. The handler ignores events while the list is
            // empty or events are blocked, so filling the list in EnableControls does not trigger
            // it.
            m_RefModifyType.SelectedIndexChanged += new System.EventHandler(this.m_RefModifyType_SelectedIndexChanged);

            m_RefRotation = new NumericTextBoxArray();
            m_grReference.Controls.Add(m_RefRotation);
            m_RefRotation.Name = "m_RefRotation";
            m_RefRotation.ShowLabel = true;
            m_RefRotation.TabIndex = 6;
            // A single box holds one angle, the amount to turn about the axis of the selected
            // mode.
            m_RefRotation.NumTextBoxes = 1;
            m_RefRotation.LabelText = ResManager.GetString("Label_Text_ROTATION") + " (" + Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")";
            m_RefRotation.Location = new System.Drawing.Point(Space, top);
            // Three quarters of the position input's width. For example, 223 pixels gives 167.
            m_RefRotation.Width = (int)(0.75 * m_RefPosition.Width);
            m_RefRotation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // Only the first text box is wired, because the array has just that one.
            this.m_RefRotation[0].ValueChanged += new System.EventHandler(this.m_RefRotation_ValueChanged);
            // Entering the box captures the current reference matrix as the base that later typed
            // angles rotate.
            this.m_RefRotation.GotFocus += new System.EventHandler(this.m_RefRotation_GotFocus);

            // Placed at the same top as the rotation box and top is not advanced for it. The two
            // share one slot, and EnableRotationControls makes only one of them visible.
            m_RefOrientVector = new PosInput(1, 2);
            m_RefOrientVector.TabIndex = 7;
            m_RefOrientVector.Location = new System.Drawing.Point(Space, top);
            m_RefOrientVector.Width = m_RefPosition.Width;
            m_RefOrientVector.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            // The Process and search settings share the same label and flags. They are still kept
            // apart, because each is overwritten by its own mode after a pick.
            _ProcessVectPosInputData = new PosInputData(ResManager.GetString("Label_Text_POSITION"), InterfaceHelper.TextBasePlateNormal, 16, 0, true, false, true);
            _SearchVectPosInputData = new PosInputData(ResManager.GetString("Label_Text_POSITION"), InterfaceHelper.TextBasePlateNormal, 16, 0, true, false, true);
            // Axis 0 and 1 settings differ from axis 2 only in their numeric arguments and the
            // axis text.
            _AirVectPosInputData[0] = new PosInputData(ResManager.GetString("Label_Text_POSITION"), InterfaceHelper.TextVectorIndex(0) + " " + InterfaceHelper.Textvector, 0, 5, false, false, true);
            _AirVectPosInputData[1] = new PosInputData(ResManager.GetString("Label_Text_POSITION"), InterfaceHelper.TextVectorIndex(1) + " " + InterfaceHelper.Textvector, 0, 5, false, false, true);
            _AirVectPosInputData[2] = new PosInputData(ResManager.GetString("Label_Text_POSITION"), InterfaceHelper.TextVectorIndex(2) + " " + InterfaceHelper.Textvector, 16, 0, false, false, true);
            m_RefOrientVector.AutoViewCenter = false;

            m_RefOrientVector.SelectPosInput += new PosInput.PosInputEventHandler(this.m_RefOrientVector_SelectPosInput);
            m_RefOrientVector.ValueChanged += new PosInput.PosInputEventHandler(this.m_RefOrientVector_ValueChanged);
            m_grReference.Controls.Add(this.m_RefOrientVector);

            //Link Box
            top = m_RefOrientVector.Top + m_RefOrientVector.Height;
            m_LinkToTarget.Text = ResManager.GetString("Label_Text_LINK_TO_TARGET");
            m_LinkToTarget.Location = new Point(Space, top);
            // Checked by default. Its state is passed to every call that changes RefMatrix and to
            // the Present branch.
            m_LinkToTarget.Checked = true;

            top = m_LinkToTarget.Top + m_LinkToTarget.Height + 4;
            // Resizes the reference group so that it ends just below the link box, whatever height
            // the designer gave it.
            m_grReference.ClientSize = new Size(m_grReference.ClientSize.Width, top);

            //Tool Control
            top = m_grReference.Top + m_grReference.Height + 4;
            m_grOffset.Text = ResManager.GetString("Label_Text_TARGET");
            m_grOffset.Location = new Point(Space, top);
            m_grOffset.Width = ClientSize.Width - 2 * m_grOffset.Left;

            top = 16;
            _TargetPositionPosInputData = new PosInputData(ResManager.GetString("Label_Text_OFFSET"), string.Empty, 16, 1, false, true);
            m_TargetPosition.Location = new Point(Space, top);
            m_TargetPosition.Width = m_grOffset.ClientSize.Width - 2 * m_grOffset.Left;

            // The next row starts under the offset input, with a 4 pixel gap.
            top = m_TargetPosition.Top + m_TargetPosition.Height + 4;
            m_TargetPosition.SelectPosInput += new PosInput.PosInputEventHandler(m_TargetPosition_SelectPosInput);
            m_TargetPosition.ValueChanged += new PosInput.PosInputEventHandler(m_TargetPosition_ValueChanged);

            //Angle Label
            m_lbOrinetSliders.Location = new Point(Space, top);
            top = m_lbOrinetSliders.Top + m_lbOrinetSliders.Height;

            //Angle Control
            for (int i = 0; i < m_Sliders.Length; i++)
            {
                m_Sliders[i] = new SliderEx();
                // Tag stores the slider's index 0..2. Sliders_ValueChanged reads it back to know
                // which slider moved.
                m_Sliders[i].Tag = i;
                m_grOffset.Controls.Add(m_Sliders[i]);
                m_Sliders[i].Location = new Point(Space, top);
                m_Sliders[i].Width = m_grOffset.ClientSize.Width - Space * 2;
                m_Sliders[i].Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                m_Sliders[i].TabIndex = 12 + i;
                // Arrow and page steps are 1 and 10 in the active display unit. Fine tuning is
                // off, with a step of 0.1 if it is turned on.
                m_Sliders[i].SmallDelta = 1;
                m_Sliders[i].LargeDelta = 10;
                m_Sliders[i].FineTune = false;
                m_Sliders[i].FineTuneDelta = 0.1;
                m_Sliders[i].AllowEdit = true;

                // Each slider overlaps the previous one by one pixel.
                top += m_Sliders[i].Height - 1;
                m_Sliders[i].ValueChanged += new EventHandler(Sliders_ValueChanged);
                m_Sliders[i].Click += new EventHandler(Sliders_Click);

                switch (i)
                {
                    case 0:
                        // Angles are limited in SI radians and converted into the active display
                        // unit. Y is kept to plus or minus pi/2 and X and spin to plus or minus
                        // pi.
                        SetSliderAngularLimit(m_Sliders[i], Math.PI, -Math.PI);
                        break;
                    case 1:
                        SetSliderAngularLimit(m_Sliders[i], Math.PI / 2, -Math.PI / 2);
                        break;
                    case 2:
                        SetSliderAngularLimit(m_Sliders[i], Math.PI, -Math.PI);
                        break;
                }
            }

            // The target group ends 10 pixels under the last slider.
            m_grOffset.ClientSize = new System.Drawing.Size(m_grOffset.ClientSize.Width, top + 10);

            InterfaceHelper.DefineButton(this, m_Cancel, 4, -1);
            InterfaceHelper.DefineButton(this, m_Apply, 512, -1);
            InterfaceHelper.DefineButton(this, m_Present, 64, -1);

            //Set Button Position
            m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 12, m_grOffset.Top + m_grOffset.Height + 4);
            m_Apply.Location = new Point(m_Cancel.Left - m_Apply.Width - 4, m_Cancel.Top);
            m_Present.Location = new Point(m_Apply.Left - m_Present.Width - 4, m_Cancel.Top);

            //Set User Control Sice
            ClientSize = new Size(MinimumSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);

            //Set User Control Anchor
            Dock = DockStyle.Fill;

            ResumeLayout(true);
        }

        /// <summary>
        /// Takes both limits in radians. For example, with degrees as the active unit, pi and -pi
        /// become 180 and -180 on the slider.
        /// </summary>
        private void SetSliderAngularLimit(SliderEx Slider, double Max, double Min)
        {
            // The inner limits match the outer limits, so the whole range can be reached.
            Slider.OuterMaxLimit = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(Max);
            Slider.OuterMinLimit = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(Min);
            Slider.InnerMaxLimit = Slider.OuterMaxLimit;
            Slider.InnerMinLimit = Slider.OuterMinLimit;
        }

        /// <summary>
        /// Same as the angular version but in metres. For example, a maximum of 0.01 m shows as 10
        /// when millimetres are active.
        /// </summary>
        private void SetSliderLengthLimit(SliderEx Slider, double Max, double Min)
        {
            Slider.OuterMaxLimit = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Max);
            Slider.OuterMinLimit = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Min);
            Slider.InnerMaxLimit = Slider.OuterMaxLimit;
            Slider.InnerMinLimit = Slider.OuterMinLimit;
        }

        #endregion Build Controls

        #region Activated, Deactivate, Finish

        /// <summary>
        /// True once a change has been made since activation. EnableControls and DisableControls
        /// turn it off, and UpdateOutputBoxes turns it on.
        /// </summary>
        public bool IsApplyEnabled { get { return m_Apply.Enabled; } }

        /// <summary>
        /// ActivateControl
        /// </summary>
        /// <param name="View"></param>
        public override void ActivateControl(ItemListView View)
        {
            // The base activation runs first, so the base state is set before this panel reads the
            // view.
            base.ActivateControl(View);

            // Only the active item is edited. The view itself is read only for its selection state
            // and indexes.
            PathItem Item = View.ActivePathItem;

            // Range selections, missing or invalid items and items of type 4 cannot be edited
            // here, so the panel is deactivated.
            if (View.RangeSelected || Item == null || !Item.IsValid || Item.ItemType == (int)PathItem.eType.PathDivider)
            {
                // DeactivateControl disables the groups and resets the inputs, so the panel stays
                // empty for these items.
                DeactivateControl();
                return;
            }

            SuspendLayout();
            // Handlers fired while the inputs are loaded return early, so loading does not change
            // Data or enable Apply.
            _blockEventFlag = true;

            // New settings objects are made for each activation, so nothing from the previous item
            // carries over.
            _RefCoordSystem = new ControlSettings(m_RefCoordSystem, true, false);
            _grReference = new ControlSettings(m_grReference, true, false);
            _grOffset = new ControlSettings(m_grOffset, true, false);

            // Only items of type 1 are edited fully. Other items get an inverted default matrix
            // with the controls disabled.
            if (Item.ItemType == (int)PathItem.eType.Target)
            {
                _RefCoordSystem.Enabled = true;
                // Any pick and the indicators of a previously loaded item are cleared before the
                // new one is read.
                DisableGraphicPick();
                RemoveIndicator();

                _ControllerIndex  = View.ControllerIndex;
                _TaskIndex        = View.TaskIndex;
                _PathViewListIndex = View.PathViewListIndex;
                // These values are copied from the item because EnableControls, Present and the
                // search branch read them after the item may have changed.
                _InstructionType = Item.LgTarget.InstructionType;
                _TargetReferenceType = Item.LgTarget.TargetReferenceType;
                _IsCircTarget = Item.IsCircTarget;
                _IsViaTarget = Item.IsViaTarget;
                RsTarget rsTarget;

                // A search target that is not a via target gets SearchData. Its clearance limits
                // and wire or gas-cup mode depend on whether the move instruction carries the wire
                // argument, and if it does, on whether that argument is on.
                if (_TargetReferenceType == (int)LgTarget.eTargetReferenceType.NormalSearch && !_IsViaTarget) // Search Target and Not Via Target
                {
                    // The instruction at the item's index is cast to a move instruction to get its
                    // tool and wire argument. A search target is expected to sit on a move
                    // instruction.
                    LgMoveInstruction moveInstr = new LgMoveInstruction((RsMoveInstruction)Item.PathProcedure.Instructions[Item.InstructionIndex]);
                    // The tool's geometry supplies the two clearance values, the maximum
                    // clearances, the search points and the wire diameter used later by the middle
                    // slider.
                    ProcessPacToolGeometryProperties Prop = new LgPpTool(moveInstr.ToolData).Properties;
                    if (moveInstr.HasWireArgument)
                    {
                        if (moveInstr.WireArgumentOn)
                            _SearchData = new SearchData(Prop, Item.LgTarget.GetSearchClearDistance(Prop.GasCupClearanceWireSearch), true, Prop.MaxGasCupClearance);
                        else
                            _SearchData = new SearchData(Prop, Item.LgTarget.GetSearchClearDistance(Prop.WireClearanceGasCupSearch), false, Prop.MaxWireClearance);
                    }
                    else
                    {
                        // Without the argument, the target's own GasCupSearch flag chooses
                        // instead. When it is true, the wire clearance is used with UseWire false;
                        // when it is false, the gas-cup clearance is used with UseWire true.
                        if (Item.LgTarget.GasCupSearch)
                            _SearchData = new SearchData(Prop, Item.LgTarget.GetSearchClearDistance(Prop.WireClearanceGasCupSearch), false, Prop.MaxWireClearance);
                        else
                            _SearchData = new SearchData(Prop, Item.LgTarget.GetSearchClearDistance(Prop.GasCupClearanceWireSearch), true, Prop.MaxGasCupClearance);
                    }
                }
                else
                    _SearchData = null;

                rsTarget = View.ActivePathItem.LgTarget.Target;
                // Data is rebuilt from the target, so any edits that were not applied before are
                // dropped.
                Data = new LgTargetMath(rsTarget);

                //Create RefCoordSys
                refCoordSys = new RefCoordSys();
                // The parent system is named after the target's work object and uses its object
                // frame. The local system uses the target's reference frame. World and UCS get no
                // transform here.
                worldRefCoordSys = new WorldRefCoordSys("World");
                ucsRefCoordSys = new UcsRefCoordSys("UCS");
                parentRefCoordSys = new ParentRefCoordSys(rsTarget.WorkObject.Name);
                parentRefCoordSys.Transform = rsTarget.WorkObject.ObjectFrame;
                localRefCoordSys = new LocalRefCoordSys("Local");
                localRefCoordSys.Transform = rsTarget.ReferenceFrame;

                // The order of Add sets the combo indexes: 0 World, 1 parent, 2 UCS, 3 Local.
                // _SelectedRefCoordIndex refers to this order.
                refCoordSys.Items.Add(worldRefCoordSys);
                refCoordSys.Items.Add(parentRefCoordSys);
                refCoordSys.Items.Add(ucsRefCoordSys);
                refCoordSys.Items.Add(localRefCoordSys);

                //RefCoordsys ComboBox
                m_RefCoordSystem.RefCoordSys = refCoordSys;
                // The last chosen reference system index is restored, so the choice carries over
                // between activations.
                m_RefCoordSystem.SelectedIndex = _SelectedRefCoordIndex;

                m_RefPosition.InitControl(0, 0, refCoordSys);
                // The reference position input shows Data.RefMatrix with a sphere sized from the
                // global temporary object settings.
                m_RefPosition.ActivateControl(_RefPositionPosInputData, AppSettings.Global.TemporaryObjectSizes.SphereRadius, Data.RefMatrix, false);
                m_RefPosition.AutoViewCenter = false;

                // The vector input gets only its coordinate systems here. Its pick settings and
                // matrix come from EnableRotationControls once a mode is selected.
                m_RefOrientVector.InitControl(1, 0, refCoordSys);
                m_RefOrientVector.AutoViewCenter = false;

                // The target position is edited relative to the reference matrix, not in the
                // coordinate systems list.
                m_TargetPosition.InitControl(2, 0, Data.RefMatrix);
                m_TargetPosition.ActivateControl(_TargetPositionPosInputData, AppSettings.Global.TemporaryObjectSizes.SphereRadius, Data.TargetMatrix, false);
                m_TargetPosition.AutoViewCenter = false;

                // EnableControls must run first: it fills the mode list that
                // EnableRotationControls reads the selected item from.
                EnableControls(_TargetReferenceType, _IsCircTarget, _IsViaTarget);
                EnableRotationControls();
                DisableGraphicPick();
                // The flag is raised on entry, so this call fills the controls without enabling
                // Apply or moving the indicators.
                UpdateOutputBoxes(true, false, -1);
                // Passing true creates or moves only the reference indicator. The tool indicator
                // appears with the first change.
                UpdateIndicator(true);
            }
            else
            {
                Data = new LgTargetMath();
                Data.SetRefMatrixInvertOfTarget();
                // The computed matrices are still shown, but both groups and the buttons are
                // disabled.
                DisableControls();
                UpdateOutputBoxes(true, false, -1);
            }

            // Applied after the branch, so the Enabled values EnableControls set on these three
            // settings take effect.
            _RefCoordSystem.ActivateSettings();
            _grReference.ActivateSettings();
            _grOffset.ActivateSettings();

            // Items that belong to a prior path are shown but kept read-only.
            if (View.ActivePathItem.PriorPath)
                DisableControls();

            ResumeLayout(true);

            // Events are unblocked last, after all controls hold their values, so setting up the
            // controls does not enable Apply.
            _blockEventFlag = false;
        }

        /// <summary>
        /// Returns the clear distance in SI units from the search data, or 0 when the target has
        /// none. OnFinished reads it for wire search.
        /// </summary>
        public double SearchClearDistance { get {
            if (_SearchData != null)
                return _SearchData.ClearDistance;
            else
                return 0;
        } }

        /// <summary>
        /// DeactivateControl
        /// </summary>
        public override void DeactivateControl()
        {
            // After the base deactivation, the groups and buttons are disabled and each input that
            // exists is reset.
            base.DeactivateControl();
            DisableControls();
            if (m_RefPosition != null)
                m_RefPosition.ResetControl();

            if (m_RefOrientVector != null)
                m_RefOrientVector.ResetControl();

            if (m_TargetPosition != null)
                m_TargetPosition.ResetControl();
        }

        /// <summary>
        /// Reads the view's active item again instead of keeping a reference from activation, then
        /// writes Data into its target before any dependent update runs.
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();

            PathItem item = _itemLists.ActiveView.ActivePathItem;
            // The target is always written back. The via-point update, the clear distance and the
            // approach or depart update apply only to the instruction types listed.
            item.LgTarget.SetTargetMatrix(Data);
            // For a search instruction that is not a via target, the via point at the item's index
            // is adjusted to the newly written target.
            if (item.InstructionType == (int)LgTarget.e_InstructionType.Search && !item.IsViaTarget)
            {
                _itemLists.ActiveView.AdjustViaPoint(item.Index);
                // The clear distance from the slider is saved only for wire search, type 0.
                if (item.LgTarget.SearchType == 0) // wire search
                    item.LgTarget.SearchClearDistance = this.SearchClearDistance;
            }

            // Runs for every item. It returns without changes unless the move instruction has both
            // reference vector arguments.
            UpdateInstructionReferenceVector();

            int itemIndex;
            switch (item.InstructionType)
            {
                case 32:    // Update Default Depart if we move an approach point
                case 128:   // Update Default Approach if we move a depart point
                    // The item is looked up again by its target, because the neighbouring approach
                    // or depart point is found through the item's index.
                    itemIndex = _itemLists.ActiveView.FindItemIndexByTarget(item.LgTarget.Target);
                    // A negative index means the target was not found, and the neighbour update is
                    // skipped.
                    if (itemIndex >=0)
                        _itemLists.ActiveView.UpdateApproachOrDepartPoint(itemIndex);
                    break;
            }
        }

        #endregion Activated, Deactivate, Finish

        #region Control Methods Enable, Disable

        /// <summary>
        /// Builds settings for each control, lets a switch on the reference type adjust them and
        /// fill the mode list, then applies every setting once at the end. The group Enabled values
        /// go into the class-level settings, which ActivateControl applies afterwards.
        /// </summary>
        private void EnableControls(int TargetReferenceType, bool IsCircTarget, bool IsViaTarget)
        {
            ControlSettings refPositionControl = new ControlSettings(m_RefPosition, true, false);
            ControlSettings refOrientationControl = new ControlSettings(m_RefOrientation, true, false);
            ControlSettings targetPositionControl = new ControlSettings(m_TargetPosition, true, true);
            // The label text includes the active angle unit. Search mode replaces it with the
            // clear distance and spin text.
            ControlSettings lbRotationControl = new ControlSettings(m_lbOrinetSliders, true, true, ResManager.GetString("Label_Text_ANGLE_XYS") + " (" + Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")");
            ControlSettings sliders0Control = new ControlSettings(m_Sliders[0], true, true);
            ControlSettings sliders1Control = new ControlSettings(m_Sliders[1], true, true);
            ControlSettings sliders2Control = new ControlSettings(m_Sliders[2], true, true);
            ControlSettings presentControl = new ControlSettings(m_Present, true, true);

            // Each tooltip names its angle and the active unit. For a search target that is not a
            // via target, the middle tooltip is replaced with the clear distance text in the
            // length unit.
            m_ToolTip.SetToolTip(m_Sliders[0], ResManager.GetString("Tooltip_SLIDER_ANGLE_X") + " (" + Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")");
            m_ToolTip.SetToolTip(m_Sliders[1], ResManager.GetString("Tooltip_SLIDER_ANGLE_Y") + " (" + Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")");
            m_ToolTip.SetToolTip(m_Sliders[2], ResManager.GetString("Tooltip_SLIDER_ANGLE_Z") + " (" + Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")");

            // The list is cleared so that modes from a previous activation do not pile up.
            // ApproachDepart and via search targets leave it empty, and EnableRotationControls
            // then does not make the mode box visible.
            m_RefModifyType.Items.Clear();

            switch (TargetReferenceType)
            {
                // Approach and depart targets get the Y limit and the offset group only. No
                // reference modes are added, so the reference group is not enabled here.
                case (int)LgTarget.eTargetReferenceType.ApproachDepart: // VTP
                    SetSliderAngularLimit(m_Sliders[1], Math.PI / 2, -Math.PI / 2);
                    _grOffset.Enabled = true;
                    break;
                case (int)LgTarget.eTargetReferenceType.NormalSearch: // ST
                    // Present is disabled for every search target, via or not.
                    presentControl.Enabled = false;
                    _grOffset.Enabled = true;
                    // A via search target keeps its sliders disabled, so only the offset position
                    // stays editable in the target group.
                    if (IsViaTarget)
                    {
                        sliders0Control.Enabled = false;
                        sliders1Control.Enabled = false;
                        sliders2Control.Enabled = false;
                        SetSliderAngularLimit(m_Sliders[1], Math.PI / 2, -Math.PI / 2);
                    }
                    else
                    {
                        // The X slider is hidden because, in search mode, the middle slider sets
                        // the clearance and the last sets spin.
                        sliders0Control.Visible = false;
                        sliders0Control.Enabled = false;
                        lbRotationControl.Text = ResManager.GetString("Label_Text_ANGLE_CLEARDIST_SPIN");
                        m_ToolTip.SetToolTip(m_Sliders[1], ResManager.GetString("Tooltip_SLIDER_SEARCH_CLEAR_DIST") + " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName + ")");
                        _grReference.Enabled = true;
                        refPositionControl.Enabled = true;
                        // _SearchData is non-null here only because ActivateControl creates it for
                        // reference type 1 targets that are not via targets. The middle slider
                        // then uses the tool's clearance range in length units.
                        SetSliderLengthLimit(m_Sliders[1], _SearchData.MaxClearance, _SearchData.MinClearance);
                        // The target offset is disabled for a search target that is not a via
                        // target. Its position comes from the clearance slider through
                        // SetAsNormalSearchPoint instead.
                        targetPositionControl.Enabled = false;
                        // Only two modes are offered for search, against six in the default
                        // branch.
                        m_RefModifyType.Items.Add(new ReferenceModifyType(TargetReferenceType, -1, 0));
                        m_RefModifyType.Items.Add(new ReferenceModifyType(TargetReferenceType, 2, -1));
                        // _RefModifyTypeSelIndex has six slots, so reference types above 5 would
                        // throw here and in the default branch.
                        m_RefModifyType.SelectedIndex =_RefModifyTypeSelIndex[TargetReferenceType];
                        m_RefModifyType.Enabled = true;
                    }
                    break;
                case (int)LgTarget.eTargetReferenceType.Process:
                    // Process targets are limited on Y like the other branches and get both
                    // groups.
                    SetSliderAngularLimit(m_Sliders[1], Math.PI / 2, -Math.PI / 2);
                    // The stored type is set again to 5. When a face is picked, type 5 then uses
                    // the rotate-about-X behaviour.
                    _TargetReferenceType = (int)LgTarget.eTargetReferenceType.Process;
                    _grReference.Enabled = true;
                    _grOffset.Enabled = true;
                    refPositionControl.Enabled = true;
                    m_RefModifyType.Items.Add(new ReferenceModifyType(TargetReferenceType, -1, 0));
                    m_RefModifyType.Items.Add(new ReferenceModifyType(TargetReferenceType, 2, -1));
                    m_RefModifyType.SelectedIndex = _RefModifyTypeSelIndex[TargetReferenceType];
                    break;
                // The default branch offers six modes: three rotation modes, one per axis, and
                // three vector modes, one per axis.
                default: //Definition of ReferenceType not yet defined
                    SetSliderAngularLimit(m_Sliders[1], Math.PI / 2, -Math.PI / 2);
                    _grReference.Enabled = true;
                    _grOffset.Enabled = true;
                    refPositionControl.Enabled = true;
                    m_RefModifyType.Items.Add(new ReferenceModifyType(TargetReferenceType, -1, 0));
                    m_RefModifyType.Items.Add(new ReferenceModifyType(TargetReferenceType, -1, 1));
                    m_RefModifyType.Items.Add(new ReferenceModifyType(TargetReferenceType, -1, 2));
                    m_RefModifyType.Items.Add(new ReferenceModifyType(TargetReferenceType, 0, -1));
                    m_RefModifyType.Items.Add(new ReferenceModifyType(TargetReferenceType, 1, -1));
                    m_RefModifyType.Items.Add(new ReferenceModifyType(TargetReferenceType, 2, -1));
                    m_RefModifyType.SelectedIndex = _RefModifyTypeSelIndex[TargetReferenceType];
                    break;
            }

            // All settings are applied together after the switch, so each control changes state
            // only once.
            refPositionControl.ActivateSettings();
            refOrientationControl.ActivateSettings();
            targetPositionControl.ActivateSettings();
            lbRotationControl.ActivateSettings();
            sliders0Control.ActivateSettings();
            sliders1Control.ActivateSettings();
            sliders2Control.ActivateSettings();
            presentControl.ActivateSettings();
            // Apply starts disabled. It is enabled only after the user changes something, through
            // UpdateOutputBoxes.
            m_Apply.Enabled = false;
        }

        /// <summary>
        /// Shows the controls for the selected modify mode. The mode box is made visible whenever
        /// the list has entries. Then either the vector input, set up with the pick settings kept
        /// for that mode, or the rotation box is made visible, since the two share one slot.
        /// </summary>
        private void EnableRotationControls()
        {
            DisableGraphicPick();

            ControlSettings modifyTypeControl = new ControlSettings(m_RefModifyType, false, true);
            ControlSettings refrotationControl = new ControlSettings(m_RefRotation, false, true);
            ControlSettings carOrientVectorControl = new ControlSettings(m_RefOrientVector, false, true);

            if (m_RefModifyType.Items.Count > 0)
            {
                modifyTypeControl.Visible = true;
                // The cast holds because EnableControls adds only ReferenceModifyType items to the
                // list.
                ReferenceModifyType Selected = (ReferenceModifyType)m_RefModifyType.SelectedItem;
                // SetVector -1 marks a rotation mode, which shows the numeric rotation box. Any
                // other value picks an axis direction using the vector input.
                if (Selected.SetVector != -1)
                {
                    carOrientVectorControl.Visible = true;
                    switch (Selected.TargetReferenceType)
                    {
                        case (int)LgTarget.eTargetReferenceType.NormalSearch:
                            m_RefOrientVector.ActivateControl(_SearchVectPosInputData, AppSettings.Global.TemporaryObjectSizes.SphereRadius, Data.RefMatrix, Selected.SetVector, false);
                            break;
                        case (int)LgTarget.eTargetReferenceType.Process:
                            m_RefOrientVector.ActivateControl(_ProcessVectPosInputData, AppSettings.Global.TemporaryObjectSizes.SphereRadius, Data.RefMatrix, Selected.SetVector, false);
                            break;
                        default:
                            // The air modes index _AirVectPosInputData with SetVector, so
                            // SetVector must be 0..2 here.
                            m_RefOrientVector.ActivateControl(_AirVectPosInputData[Selected.SetVector], AppSettings.Global.TemporaryObjectSizes.SphereRadius, Data.RefMatrix, Selected.SetVector, false);
                            break;
                    }
                }
                else
                    refrotationControl.Visible = true;
            }

            modifyTypeControl.ActivateSettings();
            refrotationControl.ActivateSettings();
            carOrientVectorControl.ActivateSettings();
        }

        /// <summary>
        /// Leaves the panel read-only: ends any pick, removes the indicators, restores the header
        /// text and disables both groups and the Present and Apply buttons. Cancel is left as it
        /// is.
        /// </summary>
        private void DisableControls()
        {
            DisableGraphicPick();
            RemoveIndicator();
            Text = UserControlHeader;
            m_grReference.Enabled = false;
            m_grOffset.Enabled = false;
            m_Present.Enabled = false;
            m_Apply.Enabled = false;
        }

        #endregion Control Methods Enable, Disable

        #region Overrides

        /// <summary>
        /// Moves the target to the current global frame of the active tool in the task that was
        /// recorded at activation.
        /// </summary>
        public override void m_Present_Click(object sender, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                // The project is cast to a Station, and the indexes saved in ActivateControl
                // select the controller and task.
                RsTask Task = ((Station)Project.ActiveProject).Irc5Controllers[this._ControllerIndex].Tasks[this._TaskIndex];
                // The reference follows the target only for instruction type 1 with Link to Target
                // checked. Otherwise only the target moves.
                Data.TargetMatrix = Task.ActiveTool.Frame.GlobalMatrix;

                if (_InstructionType == (int)LgTarget.e_InstructionType.Air && m_LinkToTarget.Checked)
                    Data.SetRefMatrixInvertOfTarget();
                
                DisableGraphicPick();
                // The values are refreshed and focus moves to Apply, so the user can confirm at
                // once.
                UpdateOutputBoxes(true, true, -1);
            }
            // The base handler runs whether or not events were blocked.
            base.m_Present_Click(sender, e);
        }

        /// <summary>
        /// A click ends any pick and refreshes. This enables Apply even when the value did not
        /// change.
        /// </summary>
        private void Sliders_Click(object sender, System.EventArgs e)
        {
            if (!_blockEventFlag)
            {
                DisableGraphicPick();
                UpdateOutputBoxes(true, false, -1);
            }
        }

        /// <summary>
        /// Converts the moved slider from display units to SI and updates Data, then refreshes
        /// every control except that slider.
        /// </summary>
        private void Sliders_ValueChanged(object sender, System.EventArgs e)
        {
            if (!_blockEventFlag)
            {
                // Tag holds the slider index 0..2 that was assigned in BuildControls. It goes back
                // to UpdateOutputBoxes so that this slider keeps the value the user set.
                int tag = (int)((SliderEx)sender).Tag;
                // Starts from Data's current angles, so the components a branch does not set keep
                // their values.
                Vector3 vector = Data.AngleXYS;
                // With search data, slider 1 sets the clearance distance, slider 0 is hidden and
                // slider 2 sets only the spin angle. Each angle slider is applied on its own, so
                // changing one never recomputes the other angles from slider values.
                if (_SearchData != null)
                {
                    if (tag == 1)
                    {
                        Vector3 vecCreateSearchPoint;
                        if (_SearchData.UseWire)
                            vecCreateSearchPoint = _SearchData.ToolGeometryProperties.BottomOfGasCup;
                        else
                            vecCreateSearchPoint = _SearchData.ToolGeometryProperties.SearchHitPoint;
                        // The slider value is in the active length unit. It is converted to SI
                        // before being stored, because SearchClearDistance is written back to the
                        // target in OnFinished.
                        _SearchData.ClearDistance = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_Sliders[1].Value);
                        Data.SetAsNormalSearchPoint(vecCreateSearchPoint, _SearchData.ClearDistance, _SearchData.ToolGeometryProperties.WireDiameter, _SearchData.UseWire);
                    }
                    else
                    {
                        // Only z is taken from a slider here; x and y stay as Data holds them. The
                        // hidden X slider cannot change them.
                        vector.z = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Sliders[2].Value);
                        Data.SetAngleXYS(vector);
                    }
                }
                else
                {
                    // Each slider is converted from the display unit. For example, 90 degrees
                    // becomes about 1.5708 radians.
                    vector.x = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Sliders[0].Value);
                    vector.y = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Sliders[1].Value);
                    vector.z = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Sliders[2].Value);
                    Data.SetAngleXYS(vector);
                }
                // The moved slider is excluded, so rounding during the recompute does not jump it
                // away under the user's pointer.
                UpdateOutputBoxes(true, false, tag);
            }
        }

        /// <summary>
        /// Hides every arrow, but only while pick mode is on, then lets the base end pick mode.
        /// When nothing is picking, the call simply reaches the base.
        /// </summary>
        public override void DisableGraphicPick()
        {
            if (_GraphicPickModeActive)
            {
                if (m_RefPosition.ShowArrow)
                    m_RefPosition.ShowArrow = false;

                if (m_RefOrientVector.ShowArrow)
                    m_RefOrientVector.ShowArrow = false;

                if (m_TargetPosition.ShowArrow)
                    m_TargetPosition.ShowArrow = false;
            }
            base.DisableGraphicPick();
        }

        /// <summary>
        /// Routes a 3D click to whichever input shows an arrow, checked in the order reference
        /// position, target position, orientation vector. Only one arrow is shown at a time, so at
        /// most one branch runs. Each handled pick saves that input's settings, updates Data, ends
        /// picking and focuses Apply.
        /// </summary>
        protected override void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            if (m_RefPosition.ShowArrow)
            {
                _RefPositionPosInputData = m_RefPosition.GetActivePosInputData();
                // Moves only the reference origin. The link flag decides whether the target moves
                // with it.
                Data.RefMatrix_SetTranslation(e.PickedPosition, m_LinkToTarget.Checked);
                DisableGraphicPick();
                UpdateOutputBoxes(true, true, -1);
            }
            else if (m_TargetPosition.ShowArrow)
            {
                _TargetPositionPosInputData = m_TargetPosition.GetActivePosInputData();
                // Only the target's translation changes. Its orientation and the reference frame
                // stay as they were.
                Data.SetTargetMatrixTranslation(e.PickedPosition);
                DisableGraphicPick();
                UpdateOutputBoxes(true, true, -1);
            }
            else if (m_RefOrientVector.ShowArrow)
            {
                // While a face must be picked, clicks that miss a face are ignored and the pick
                // mode stays active.
                if (m_RefOrientVector.SelectFace && e.PickedObject == null)
                    return;

                if (m_RefOrientVector.SelectFace && !(e.PickedObject is Face))
                    return;

                if (e.PickedObject is Face && m_RefModifyType.Items.Count > 0)
                {
                    // The picked face is wrapped so that a normal can be computed at the clicked
                    // point.
                    LgPpFace Face = new LgPpFace((Face)e.PickedObject);

                    // The reference is changed only when a normal can be found at the picked
                    // point.
                    if (Face.UpdateNormalVector(e.PickedPosition))
                    {
                        ReferenceModifyType Selected = (ReferenceModifyType)m_RefModifyType.SelectedItem;
                        // Type 5 rotates the reference about its X axis towards the normal. Type 1
                        // sets X directly. Other types set the axis chosen by SetVector.
                        if (Selected.TargetReferenceType == (int)LgTarget.eTargetReferenceType.Process)
                        {
                            _ProcessVectPosInputData = m_RefOrientVector.GetActivePosInputData();
                            Data.RefMatrix_RotateAround_X_To_Vector(Face.NormalVector, m_LinkToTarget.Checked);
                            DisableGraphicPick();
                            UpdateOutputBoxes(true, true, -1);
                        }
                        else if (Selected.TargetReferenceType == (int)LgTarget.eTargetReferenceType.NormalSearch)
                        {
                            _SearchVectPosInputData = m_RefOrientVector.GetActivePosInputData();
                            Data.RefMatrix_SetX(Face.NormalVector, m_LinkToTarget.Checked);
                            DisableGraphicPick();
                            UpdateOutputBoxes(true, true, -1);
                        }
                        else
                        {
                            // The settings are stored in the slot indexed by SetVector, so in
                            // these modes SetVector must be 0..2.
                            _AirVectPosInputData[Selected.SetVector] = m_RefOrientVector.GetActivePosInputData();
                            switch (Selected.SetVector)
                            {
                                case 0:
                                    Data.RefMatrix_SetX(Face.NormalVector, m_LinkToTarget.Checked);
                                    break;
                                case 1:
                                    Data.RefMatrix_SetY(Face.NormalVector, m_LinkToTarget.Checked);
                                    break;
                                case 2:
                                    Data.RefMatrix_SetZ(Face.NormalVector, m_LinkToTarget.Checked);
                                    break;
                            }
                            DisableGraphicPick();
                            UpdateOutputBoxes(true, true, -1);
                        }
                    }
                }
                else if (m_RefModifyType.Items.Count > 0)
                {
                    ReferenceModifyType Selected = (ReferenceModifyType)m_RefModifyType.SelectedItem;
                    // The input's settings are stored before the length check, so even a click
                    // that is then ignored updates the slot.
                    _AirVectPosInputData[Selected.SetVector] = m_RefOrientVector.GetActivePosInputData();
                    Vector3 VectorBuffer = new Vector3();
                    VectorBuffer = e.PickedPosition;
                    VectorBuffer = VectorBuffer.Subtract(Data.RefMatrix.Translation);
                    // A click exactly on the reference origin gives a zero vector, which cannot be
                    // normalized. It is ignored and pick mode stays on.
                    if (VectorBuffer.Length() > 0)
                    {
                        VectorBuffer.Normalize();
                        switch (Selected.SetVector)
                        {
                            case 0:
                                Data.RefMatrix_SetX(VectorBuffer, m_LinkToTarget.Checked);
                                break;
                            case 1:
                                Data.RefMatrix_SetY(VectorBuffer, m_LinkToTarget.Checked);
                                break;
                            case 2:
                                Data.RefMatrix_SetZ(VectorBuffer, m_LinkToTarget.Checked);
                                break;
                        }
                        DisableGraphicPick();
                        UpdateOutputBoxes(true, true, -1);
                    }
                }
            }
        }

        /// <summary>
        /// A second click on the same input while it is picking switches picking off. This makes
        /// the input behave as a toggle.
        /// </summary>
        private void m_RefPosition_SelectPosInput(object r, EventArgs e)
        {
            if (m_RefPosition.ShowArrow)
            {
                DisableGraphicPick();
                return;
            }

            // Any other active pick is turned off first, so that only one input shows an arrow at
            // a time.
            DisableGraphicPick();
            m_RefPosition.ShowArrow = true;
            EnableGraphicPick();

            // Starting a pick also refreshes the panel, which enables Apply unless events are
            // blocked.
            UpdateOutputBoxes(true, false, -1);
        }

        /// <summary>
        /// Handles a position typed into the box. The new matrix replaces the reference frame, and
        /// the link flag decides whether the target follows.
        /// </summary>
        private void m_RefPosition_ValueChanged(object r, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                Data.RefMatrix_Set(m_RefPosition.Matrix, m_LinkToTarget.Checked);
                DisableGraphicPick();
                UpdateOutputBoxes(true, false, -1);
            }
        }

        /// <summary>
        /// Works as the same on-off toggle as the reference position input, for the orientation
        /// vector.
        /// </summary>
        private void m_RefOrientVector_SelectPosInput(object r, EventArgs e)
        {
            if (m_RefOrientVector.ShowArrow)
            {
                DisableGraphicPick();
                return;
            }

            DisableGraphicPick();
            m_RefOrientVector.ShowArrow = true;
            EnableGraphicPick();

            UpdateOutputBoxes(true, false, -1);
        }

        /// <summary>
        /// Handles a typed orientation vector. In Process mode it rotates the reference about X
        /// towards the vector; in other modes it sets the axis chosen by SetVector. Values of
        /// SetVector outside 0..2 change nothing.
        /// </summary>
        private void m_RefOrientVector_ValueChanged(object r, EventArgs e)
        {
            if (!_blockEventFlag && m_RefModifyType.Items.Count > 0)
            {
                ReferenceModifyType Selected = (ReferenceModifyType)m_RefModifyType.SelectedItem;
                if (Selected.TargetReferenceType == (int)LgTarget.eTargetReferenceType.Process)
                    Data.RefMatrix_RotateAround_X_To_Vector(m_RefOrientVector.FaceNormal, m_LinkToTarget.Checked);
                else
                {
                    switch (Selected.SetVector)
                    {
                        case 0:
                            Data.RefMatrix_SetX(m_RefOrientVector.FaceNormal, m_LinkToTarget.Checked);
                            break;
                        case 1:
                            Data.RefMatrix_SetY(m_RefOrientVector.FaceNormal, m_LinkToTarget.Checked);
                            break;
                        case 2:
                            Data.RefMatrix_SetZ(m_RefOrientVector.FaceNormal, m_LinkToTarget.Checked);
                            break;
                    }
                }
                UpdateOutputBoxes(true, false, -1);
            }
        }

        /// <summary>
        /// Works as the same on-off toggle, for the target position input.
        /// </summary>
        private void m_TargetPosition_SelectPosInput(object r, EventArgs e)
        {
            if (m_TargetPosition.ShowArrow)
            {
                DisableGraphicPick();
                return;
            }

            DisableGraphicPick();
            m_TargetPosition.ShowArrow = true;
            EnableGraphicPick();

            UpdateOutputBoxes(true, false, -1);
        }

        private void m_TargetPosition_ValueChanged(object r, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                // Only the target matrix is replaced; the reference frame stays as it is.
                Data.TargetMatrix = m_TargetPosition.Matrix;
                DisableGraphicPick();
                UpdateOutputBoxes(true, false, -1);
            }
        }

        /// <summary>
        /// Each change rotates _StoredRefMatrix again from scratch instead of the current
        /// RefMatrix. For example, typing 10 and then 30 gives 30 degrees in total, not 40. The
        /// axis comes from the stored matrix as well, so it stays fixed while the user edits.
        /// </summary>
        private void m_RefRotation_ValueChanged(object sender, System.EventArgs e)
        {
            if (!_blockEventFlag && m_RefModifyType.Items.Count > 0)
            {
                ReferenceModifyType Selected = (ReferenceModifyType)m_RefModifyType.SelectedItem;
                // X is the fallback axis when RotateAroundVector is not 0, 1 or 2.
                Vector3 vector = new Vector3(1, 0, 0);

                // The axis is read from the stored matrix's column. For example,
                // RotateAroundVector 2 turns about the stored Z axis.
                switch (Selected.RotateAroundVector)
                {
                    case 0:
                        vector = new Vector3(_StoredRefMatrix.x);
                        break;
                    case 1:
                        vector = new Vector3(_StoredRefMatrix.y);
                        break;
                    case 2:
                        vector = new Vector3(_StoredRefMatrix.z);
                        break;
                }

                // Normalized so that a scaled column still gives a unit rotation axis.
                vector.Normalize();
                // The typed angle is converted to radians. For example, 45 degrees becomes about
                // 0.785.
                double angle = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_RefRotation[0].Value);
                Matrix4 refMatrix = _StoredRefMatrix;
                // Rotating about the stored translation keeps the reference origin fixed and
                // changes only its orientation.
                refMatrix.Rotate(_StoredRefMatrix.Translation, vector, angle);
                Data.RefMatrix_Set(refMatrix, m_LinkToTarget.Checked);

                // The stored matrix is not refreshed here. Otherwise each keystroke would reset
                // the rotation base.
                UpdateOutputBoxes(false, false, -1);
            }
        }

        //Display the last matrix
        private void m_RefRotation_GotFocus(object sender, System.EventArgs e)
        {
            // Captures the rotation base when the user enters the box. UpdateIndicator(false) also
            // creates or moves the tool indicator.
            _StoredRefMatrix = Data.RefMatrix;
            DisableGraphicPick();
            UpdateIndicator(false);
        }

        private void m_RefModifyType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!_blockEventFlag && m_RefModifyType.Items.Count > 0)
            {
                ReferenceModifyType Selected = (ReferenceModifyType)m_RefModifyType.SelectedItem;
                // The flag is raised while EnableRotationControls reconfigures controls, so the
                // events this causes do not change Data. UpdateOutputBoxes clears the flag again,
                // and the line after it clears it as well.
                _blockEventFlag = true;

                // The selected index is remembered per TargetReferenceType, indexed 0..5 in a
                // six-slot array. The next activation of the same type then selects the same item
                // again.
                _RefModifyTypeSelIndex[Selected.TargetReferenceType] = m_RefModifyType.SelectedIndex;
                EnableRotationControls();
                // Vector-type modes start picking in the 3D view at once. Rotation-type modes use
                // the numeric box instead.
                if (Selected.SetVector != -1)
                {
                    // Vector modes turn the vector input's arrow on and enter pick mode, so the
                    // next 3D click sets the axis.
                    m_RefOrientVector.ShowArrow = true;
                    EnableGraphicPick();
                }
                // The flag is raised here, so this call refreshes the controls without enabling
                // Apply: switching modes alone changes no data.
                UpdateOutputBoxes(true, false, -1);

                _blockEventFlag = false;
            }
        }

        #endregion Overrides

        #region UpdateOutputBoxes

        /// <summary>
        /// StoreRefMatrix resets the rotation base, SetFocusToApply moves focus to Apply after a
        /// pick or Present, and ExcludeSlider gives the index of the slider to leave as it is.
        /// </summary>
        private void UpdateOutputBoxes(bool StoreRefMatrix, bool SetFocusToApply, int ExcludeSlider)
        {
            // Apply is enabled and the indicators are moved only when the call does not come from
            // inside a blocked section. During activation the panel is refreshed without marking
            // the target as changed.
            if (!_blockEventFlag)
            {
                m_Apply.Enabled = true;

                // Passing false also creates or moves the tool indicator, so it appears with the
                // first real change.
                UpdateIndicator(false);

                if (SetFocusToApply)
                    m_Apply.Focus();
            }

            // The flag is raised before the controls are rewritten, so the ValueChanged handlers
            // those writes trigger return at once instead of feeding the shown values back into
            // Data. It is always cleared again at the end, so a caller that held it raised loses
            // it here.
            _blockEventFlag = true;
            if (StoreRefMatrix)
            {
                // Zeroing the rotation box and storing the current reference matrix sets a new
                // base for m_RefRotation_ValueChanged. Rotations typed later are applied to this
                // stored matrix and do not add up on top of each other.
                m_RefRotation[0].Value = 0;
                _StoredRefMatrix = Data.RefMatrix;
            }
            // Every input is rewritten from Data. The target offset input is given the reference
            // matrix too, so it shows the target relative to the reference.
            m_RefPosition.MatrixUpdate(Data.RefMatrix);
            m_RefOrientVector.MatrixUpdate(Data.RefMatrix);
            m_TargetPosition.MatrixUpdate(Data.TargetMatrix, Data.RefMatrix);

            Matrix4 mat = Data.RefMatrix;
            // Orientation is shown relative to the chosen reference system. Without a refCoordSys,
            // for example before the first activation, world values are shown.
            if (refCoordSys != null)
                mat = refCoordSys.Current.GetMatrixInReference(null, mat);
            // The three Euler ZYX components fill the three orientation boxes in order x, y, z,
            // each converted to the display unit.
            Vector3 vector = mat.EulerZYX;
            m_RefOrientation[0].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(vector.x);
            m_RefOrientation[1].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(vector.y);
            m_RefOrientation[2].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(vector.z);

            // The sliders show Data's X, Y and spin angles, not the Euler values used for the
            // boxes above.
            vector = Data.AngleXYS;
            // ExcludeSlider keeps the slider the user is dragging from being overwritten by its
            // recomputed value. Pass -1 to refresh all three sliders.
            if (ExcludeSlider != 0)
                m_Sliders[0].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(vector.x);
            if (ExcludeSlider != 1)
            {
                // In search mode the middle slider shows the clear distance as a length and not
                // the Y angle. Both this branch and the one in Sliders_ValueChanged depend on
                // _SearchData being non-null.
                if (_SearchData != null)
                    m_Sliders[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(_SearchData.ClearDistance);
                else
                    m_Sliders[1].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(vector.y);
            }
            if (ExcludeSlider != 2)
                m_Sliders[2].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(vector.z);
            _blockEventFlag = false;
        }

        /// <summary>
        /// With ShowRefMatrixOnly true, the tool indicator is neither created nor moved, only the
        /// reference one.
        /// </summary>
        private void UpdateIndicator(bool ShowRefMatrixOnly)
        {
            // Indicators are created on first use and moved after that. RemoveIndicator sets them
            // to null so they are created again later.
            if (m_IndicatorReference == null)
                m_IndicatorReference = new IndicatorObject(4, false, Data.RefMatrix, 2.0 * AppSettings.Global.TemporaryObjectSizes.RefFrame, 1);
            else
                m_IndicatorReference.Position = Data.RefMatrix;

            if (!ShowRefMatrixOnly)
            {
                if (m_IndicatorTool == null)
                    m_IndicatorTool = new IndicatorObject(1, false, Data.TargetMatrix, AppSettings.Global.TemporaryObjectSizes.ModifyToolHeight, 7);
                else
                    m_IndicatorTool.Position = Data.TargetMatrix;
            }
        }

        /// <summary>
        /// Removes both markers from the 3D view and clears the fields, so the next UpdateIndicator
        /// creates fresh ones.
        /// </summary>
        private void RemoveIndicator()
        {
            if (m_IndicatorReference != null)
            {
                m_IndicatorReference.Remove();
                m_IndicatorReference = null;
            }

            if (m_IndicatorTool != null)
            {
                m_IndicatorTool.Remove();
                m_IndicatorTool = null;
            }
        }

        /// <summary>
        /// Remembers the chosen system for the next activation and shows the reference position and
        /// orientation again in that system.
        /// </summary>
        private void m_RefCoordSystem_SelectionChanged(object sender, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                DisableGraphicPick();

                _SelectedRefCoordIndex = m_RefCoordSystem.SelectedIndex;
                // The position boxes are refreshed for the new system. Data itself is not changed.
                m_RefPosition.UpdateNumTextBoxArray();

                Matrix4 mat = Data.RefMatrix;
                if (refCoordSys != null)
                    mat = refCoordSys.Current.GetMatrixInReference(null, mat);
                // This repeats the orientation display of UpdateOutputBoxes without enabling
                // Apply, because changing the reference system changes no data.
                Vector3 vector = mat.EulerZYX;
                m_RefOrientation[0].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(vector.x);
                m_RefOrientation[1].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(vector.y);
                m_RefOrientation[2].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(vector.z);
            }
        }

        #endregion UpdateOutputBoxes

        /// <summary>
        /// The library command has instructions that have a reference to 
        /// Searchbase. Vector and SearchbaseOrigin.
        /// </summary>
        private void UpdateInstructionReferenceVector()
        {
            // Uses the view's active item, the same one OnFinished has just written its target to.
            PathItem pathItem = _itemLists.ActiveView.ActivePathItem;
            LgMoveInstruction lgMoveInstruction = pathItem.GetLgMoveInstruction;

            if (lgMoveInstruction == null)
                return;
            // check if instruction has these arguments
            if (!lgMoveInstruction.MoveInstruction.InstructionArguments.Contains("RefVectX") ||
                !lgMoveInstruction.MoveInstruction.InstructionArguments.Contains("RefVectZ"))
                return;

            // The task is taken as the procedure's parent. The as cast gives null when that parent
            // is not an RsTask.
            PpHelper.UpdateReferencVectorsInMoveInst(pathItem.PathProcedure.Parent as RsTask, lgMoveInstruction.MoveInstruction);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucEditTarget));
            this.m_Present = new System.Windows.Forms.Button();
            this.m_Apply = new System.Windows.Forms.Button();
            this.m_lbOrinetSliders = new System.Windows.Forms.Label();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_grOffset = new System.Windows.Forms.GroupBox();
            this.m_TargetPosition = new ProcessPac.ppUserControls.PosInput();
            this.m_LinkToTarget = new System.Windows.Forms.CheckBox();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_grReference = new System.Windows.Forms.GroupBox();
            this.m_RefPosition = new ProcessPac.ppUserControls.PosInput();
            this.m_RefCoordSystem = new ABB.Robotics.RobotStudio.Stations.Forms.ReferenceComboBox();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_lbRefCoordSystem = new System.Windows.Forms.Label();
            this.m_grOffset.SuspendLayout();
            this.m_grReference.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_Present
            // 
            this.m_Present.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_Present.Location = new System.Drawing.Point(54, 525);
            this.m_Present.Name = "m_Present";
            this.m_Present.Size = new System.Drawing.Size(64, 24);
            this.m_Present.TabIndex = 22;
            this.m_Present.Text = "Present";
            // 
            // m_Apply
            // 
            this.m_Apply.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_Apply.Location = new System.Drawing.Point(125, 525);
            this.m_Apply.Name = "m_Apply";
            this.m_Apply.Size = new System.Drawing.Size(64, 24);
            this.m_Apply.TabIndex = 23;
            this.m_Apply.Text = "Apply";
            // 
            // m_lbOrinetSliders
            // 
            this.m_lbOrinetSliders.AutoSize = true;
            this.m_lbOrinetSliders.Location = new System.Drawing.Point(7, 99);
            this.m_lbOrinetSliders.Name = "m_lbOrinetSliders";
            this.m_lbOrinetSliders.Size = new System.Drawing.Size(58, 13);
            this.m_lbOrinetSliders.TabIndex = 11;
            this.m_lbOrinetSliders.Text = "Orientation";
            // 
            // m_Cancel
            // 
            this.m_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_Cancel.Location = new System.Drawing.Point(195, 525);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(64, 24);
            this.m_Cancel.TabIndex = 24;
            this.m_Cancel.Text = "Cancel";
            // 
            // m_grOffset
            // 
            this.m_grOffset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_grOffset.Controls.Add(this.m_lbOrinetSliders);
            this.m_grOffset.Controls.Add(this.m_TargetPosition);
            this.m_grOffset.Location = new System.Drawing.Point(12, 253);
            this.m_grOffset.MinimumSize = new System.Drawing.Size(0, 200);
            this.m_grOffset.Name = "m_grOffset";
            this.m_grOffset.Size = new System.Drawing.Size(247, 266);
            this.m_grOffset.TabIndex = 21;
            this.m_grOffset.TabStop = false;
            this.m_grOffset.Text = "Target";
            // 
            // m_TargetPosition
            // 
            this.m_TargetPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.m_TargetPosition.Index = 0;
            this.m_TargetPosition.IsActive = false;
            this.m_TargetPosition.Location = new System.Drawing.Point(8, 48);
            this.m_TargetPosition.Name = "m_TargetPosition";
            this.m_TargetPosition.ShowArrow = false;
            this.m_TargetPosition.Size = new System.Drawing.Size(223, 37);
            this.m_TargetPosition.TabIndex = 10;
            // 
            // m_LinkToTarget
            // 
            this.m_LinkToTarget.Location = new System.Drawing.Point(6, 148);
            this.m_LinkToTarget.Name = "m_LinkToTarget";
            this.m_LinkToTarget.Size = new System.Drawing.Size(233, 26);
            this.m_LinkToTarget.TabIndex = 9;
            this.m_LinkToTarget.Text = "Link to Target";
            // 
            // m_ImageList
            // 
            this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "");
            this.m_ImageList.Images.SetKeyName(1, "");
            // 
            // m_grReference
            // 
            this.m_grReference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grReference.Controls.Add(this.m_RefPosition);
            this.m_grReference.Controls.Add(this.m_LinkToTarget);
            this.m_grReference.Location = new System.Drawing.Point(12, 67);
            this.m_grReference.Name = "m_grReference";
            this.m_grReference.Size = new System.Drawing.Size(247, 180);
            this.m_grReference.TabIndex = 20;
            this.m_grReference.TabStop = false;
            this.m_grReference.Text = "Target Reference";
            // 
            // m_RefPosition
            // 
            this.m_RefPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RefPosition.Index = 0;
            this.m_RefPosition.IsActive = false;
            this.m_RefPosition.Location = new System.Drawing.Point(8, 24);
            this.m_RefPosition.Name = "m_RefPosition";
            this.m_RefPosition.ShowArrow = false;
            this.m_RefPosition.Size = new System.Drawing.Size(223, 38);
            this.m_RefPosition.TabIndex = 3;
            // 
            // m_RefCoordSystem
            // 
            this.m_RefCoordSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RefCoordSystem.GraphicalFrameSize = 0.25;
            this.m_RefCoordSystem.GraphicalFrameWidth = 5;
            this.m_RefCoordSystem.Location = new System.Drawing.Point(12, 35);
            this.m_RefCoordSystem.Name = "m_RefCoordSystem";
            this.m_RefCoordSystem.RefCoordSys = null;
            this.m_RefCoordSystem.ShowGraphicalFrame = true;
            this.m_RefCoordSystem.Size = new System.Drawing.Size(197, 21);
            this.m_RefCoordSystem.TabIndex = 19;
            // 
            // m_lbRefCoordSystem
            // 
            this.m_lbRefCoordSystem.AutoSize = true;
            this.m_lbRefCoordSystem.Location = new System.Drawing.Point(12, 11);
            this.m_lbRefCoordSystem.Name = "m_lbRefCoordSystem";
            this.m_lbRefCoordSystem.Size = new System.Drawing.Size(57, 13);
            this.m_lbRefCoordSystem.TabIndex = 18;
            this.m_lbRefCoordSystem.Text = "Reference";
            this.m_lbRefCoordSystem.Visible = false;
            // 
            // ucEditTarget
            // 
            this.AutoScroll = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_Present);
            this.Controls.Add(this.m_Apply);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_grReference);
            this.Controls.Add(this.m_RefCoordSystem);
            this.Controls.Add(this.m_lbRefCoordSystem);
            this.Controls.Add(this.m_grOffset);
            this.Name = "ucEditTarget";
            this.Size = new System.Drawing.Size(276, 566);
            this.m_grOffset.ResumeLayout(false);
            this.m_grOffset.PerformLayout();
            this.m_grReference.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Component Designer generated code
    }
    #endregion Class ucEditTarget
}
