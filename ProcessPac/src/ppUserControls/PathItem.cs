/*
 * A WinForms user control that draws one entry of a path view: a path divider, a process (action)
 * instruction, or a move instruction whose target is either a Cartesian target or a joint target.
 * One of the three Init overloads binds the control to an RsPathProcedure and an instruction
 * index. Each overload first clears the earlier binding and its handlers through pvResetData, then
 * fills the type-specific fields and tooltip, and finally attaches mouse handlers through
 * ActivateEvents. Mouse input becomes PathItemEventData actions raised through ItemClick, and a
 * shared right-button flag on PathView decides between selecting and opening menus. Selection,
 * marking and view activity only change colours and tooltips through pvSetObjectsBackColor, while
 * PositionControls stacks the sub-labels in a 24 by 48 pixel column.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio;
using ProcessPac.PathViews;
using ProcessPac.PathLists;
using ProcessPac.ObjectLogic;
using ProcessPac.Operations;
using ProcessPac.ppSupport;
using ProcessPac.RobotConfigurationTools;
using ABB.Robotics.RobotStudio.Environment;

namespace ProcessPac.ppUserControls
{
    /// <summary>
    /// Summary description for PathItem.
    /// </summary>
    public class PathItem : UserControl
    {
        #region Class Constants      

        #region Items

        /// <summary>
        /// Item kinds are single-bit values, so ItemType can be tested with masks. For example,
        /// (ItemType &amp; (SyncMoveOff | SyncMoveOn | WaitSyncTask)) != 0 matches any sync
        /// instruction. Any (0) is the reset state set by pvResetData. Several checks elsewhere
        /// compare ItemType for exact equality instead, so a combined value would match none of
        /// those branches.
        /// </summary>
        [FlagsAttribute]
        public enum eType
        {
            Any             = 0,
            Target          = 1,
            JointTarget     = 2,
            PathDivider     = 4,
            Rapid           = 8,
            RecoveryPosReset= 16,
            RecoveryPosSet  = 32,
            SyncMoveOff     = 64,
            SyncMoveOn      = 128,
            WaitSyncTask    = 256,
            ActUnit = 512,
            DeactUnit = 1024
        }

        // Pos0 = First possible item position
        private const int _Pos0 = 0;
        // Pos1 = Second possible item position
        private const int _Pos1 = _ItemHeight;
        // Pos2 = Third possible item position
        private const int _Pos2 = _ItemHeight * 2;
        /// <summary>
        /// Every sub-label is one 16-pixel cell, so the three vertical slots are 0, 16 and 32. A
        /// const may use _ItemHeight before its declaration because constants are resolved at
        /// compile time regardless of their order in the file.
        /// </summary>
        private const int _ItemHeight = 16;
        /// <summary>
        /// Width is 16 + 8 = 24, and pvLocateControls makes the whole control 24 wide and 3 × 16 =
        /// 48 high.
        /// </summary>
        private const int _ItemWidth = _ItemHeight + 8;

        #endregion

        #region CursorImage

        /// <summary>
        /// How a path view is closed, as passed to PathView.CloseView.
        /// </summary>
        public enum CloseDataViewSetting
        {
            KeepInTree = 0,
            RemoveFromTree = 1
        }

        /// <summary>
        /// A bit mask kept in lbCursorPP.Tag. Cursor and PP can be shown together (value 3), and
        /// the ShowCursor and ShowProgPointer setters change one bit while keeping the other.
        /// </summary>
        [FlagsAttribute]
        public enum eCursorImage
        {
            Nothing = 0,
            Cursor  = 1,
            PP      = 2
        }

        #endregion

        #endregion

        #region Members

        #region controls

        /// <summary>
        /// The main icon label for action and motion items; for path dividers, lbConnector carries
        /// the icon instead.
        /// </summary>
        private System.Windows.Forms.Label m_Item;
        /// <summary>
        /// Holds the cursor and program-pointer image, and its Tag is read as an eCursorImage mask
        /// by ShowCursor and ShowProgPointer.
        /// </summary>
        private System.Windows.Forms.Label lbCursorPP;
        /// <summary>
        /// Shows the divider image, the approach or depart connector, or a vertical line for sync
        /// instructions inside a process section; it is hidden in the other cases.
        /// </summary>
        private System.Windows.Forms.Label lbConnector;
        /// <summary>
        /// Shows the sync identifier label for SyncMoveOn, SyncMoveOff and WaitSyncTask items;
        /// non-empty text here also moves the connector up in pvGetConnectorPos.
        /// </summary>
        private VLabel m_SyncLabel;
        /// <summary>
        /// One tooltip shared by m_Item and lbConnector; pvSetObjectsBackColor clears it and
        /// reattaches _ToolTipText to whichever of the two labels is brought to the front.
        /// </summary>
        private System.Windows.Forms.ToolTip m_ItemToolTip;
        private System.ComponentModel.IContainer components;

        #endregion

        #region user data

        // position in PathView.m_PathViewItems
        public int Index;
        // position in RsPath
        public int RelatedIndex;
        // PathItem type
        public int ItemType;
        // position of "PathProcedure" in RsPath
        public int InstructionIndex;
        // motion type of MoveInstruction
        public int MotionType;
        // if ItemType==Target
        public LgTarget LgTarget;
        // if ItemType==JointTarget
        public RsJointTarget JointTarget;
        // if ItemType==Target
        public double[] JointValues = new double[0];
        // position of "PathProcedure" in "RsMotionProcedure.Instructions"
        public RsPathProcedure PathProcedure;
        // SyncMove Data
        public PpSyncMoveData SyncMoveData;
        // in SyncMove-on-mode: item is start
        public bool PriorPath;
        // in SyncMove-on-mode: item is end
        public bool NextPath;

        /// <summary>
        /// Mechanical units to activate before a jump. When null, SetMechanicalUnitActivationMode
        /// returns false, and both JumpTo overloads then return false without moving anything.
        /// </summary>
        public PpActiveMechUnits ActiveMechUnits;

        #endregion

        #region private

        /// <summary>
        /// Selection and marking only feed pvSetObjectsBackColor, and both are cleared by
        /// pvResetData on every Init.
        /// </summary>
        private bool _Selected;
        private bool _Marked;

        /// <summary>
        /// True while the owning view is the active one; it switches the click handlers between
        /// activating the item list and acting on this item.
        /// </summary>
        private bool _ViewIsActive;

        /// <summary>
        /// The stored flag is read by IsProcessSection only for types other than Target,
        /// JointTarget and PathDivider. UpdateMotionItem mirrors the target's value here for Target
        /// items.
        /// </summary>
        private bool _IsProcessSection;

        /// <summary>
        /// Raw via and circ flags as passed to Init or UpdateMotionItem; the public IsViaTarget,
        /// IsViaJointPos and IsCircTarget properties also require the matching ItemType bit.
        /// </summary>
        private bool _IsViaTarget;
        private bool _IsCircTarget;

        // tooltip

        private string _ToolTipTextLine1;
        /// <summary>
        /// The full tooltip is _ToolTipTextLine1 (id and procedure name) followed by the
        /// instruction line built by the Update methods.
        /// </summary>
        private string _ToolTipText;

        /// <summary>
        /// Controller and task reference handed to LgTask when the item needs the task or its
        /// mechanism without going through PathProcedure.
        /// </summary>
        private PpRsData _RsData;

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Every user interaction goes through this one delegate, and the action code inside
        /// PathItemEventData tells the receiver what happened.
        /// </summary>
        public delegate void PathItemEventHandler(object r, PathItemEventData e);
        /// <summary>
        /// Raised by the mouse handlers; each raise checks for null, so nothing happens while no
        /// handler is attached.
        /// </summary>
        public event PathItemEventHandler ItemClick;
        /// <summary>
        /// Raised only when ShowCursor or ShowProgPointer turns on a bit that was off; clearing a
        /// bit raises nothing.
        /// </summary>
        public event PathItemEventHandler CursorImageChanged;

        #endregion

        #region Construction

        /// <summary>
        /// Builds an unbound item. Mouse handlers are attached only by Init through ActivateEvents,
        /// so the control does not react to clicks until one Init overload has run.
        /// </summary>
        public PathItem()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because it changes m_Item, lbCursorPP and
            // lbConnector, which the designer code creates.
            BuildControls();

            RelatedIndex = -1; // not used

            // Placeholder values keep _RsData and SyncMoveData non-null until an Init overload
            // replaces them.
            _RsData = new PpRsData(0, 0);
            SyncMoveData = new PpSyncMoveData(-1, string.Empty, false);
        }

        /// <summary>
        /// Create the controls that are not created by the designer.
        /// </summary>
        private void BuildControls()
        {
            // The sync label is created in code and starts hidden; UpdateActionItem shows it only
            // for sync instructions.
            m_SyncLabel = new VLabel();
            m_SyncLabel.Visible = false;
            m_SyncLabel.BorderStyle = BorderStyle.FixedSingle;
            m_SyncLabel.Text = "";
            m_SyncLabel.BackColor = Color.Transparent;
            this.Controls.Add(m_SyncLabel);

            // Transparent labels let the control's own BackColor, which follows the view's active
            // state, show through.
            m_Item.BackColor = Color.Transparent;
            lbCursorPP.BackColor = Color.Transparent;
            lbConnector.BackColor = Color.Transparent;

            _ViewIsActive = false;
            // AutomaticDelay is in milliseconds, so tooltips appear after about one second.
            m_ItemToolTip.AutomaticDelay = 1000;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // References are dropped only on explicit disposal. The tooltip goes with components
            // because InitializeComponent created it inside that container.
            if (disposing)
            {
                PathProcedure = null;
                LgTarget = null;
                JointTarget = null;
                SyncMoveData = null;
                _RsData = null;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer layout; the sizes and positions set here are overwritten by pvLocateControls
        /// once PositionControls is called.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbCursorPP = new System.Windows.Forms.Label();
            this.m_Item = new System.Windows.Forms.Label();
            this.lbConnector = new System.Windows.Forms.Label();
            this.m_ItemToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lbCursorPP
            // 
            this.lbCursorPP.BackColor = System.Drawing.SystemColors.Window;
            this.lbCursorPP.Location = new System.Drawing.Point(23, 0);
            this.lbCursorPP.Name = "lbCursorPP";
            this.lbCursorPP.Size = new System.Drawing.Size(16, 16);
            this.lbCursorPP.TabIndex = 0;
            // 
            // m_Item
            // 
            this.m_Item.BackColor = System.Drawing.SystemColors.Window;
            this.m_Item.Location = new System.Drawing.Point(23, _Pos2);
            this.m_Item.Name = "m_Item";
            this.m_Item.Size = new System.Drawing.Size(_ItemWidth, _ItemHeight);
            this.m_Item.TabIndex = 1;
            // 
            // lbConnector
            // 
            this.lbConnector.BackColor = System.Drawing.SystemColors.Window;
            this.lbConnector.Location = new System.Drawing.Point(-3, _Pos2);
            this.lbConnector.Name = "lbConnector";
            this.lbConnector.Size = new System.Drawing.Size(_ItemWidth, _ItemHeight);
            this.lbConnector.TabIndex = 2;
            // 
            // PathItem
            // 
            this.Controls.Add(this.lbConnector);
            this.Controls.Add(this.m_Item);
            this.Controls.Add(this.lbCursorPP);
            this.Name = "PathItem";
            this.Size = new System.Drawing.Size(50, 57);
            this.ResumeLayout(false);
        }

        #endregion

        #region Methods

        #region public methods

        /// <summary>
        /// Initialize path item as path divider type.
        /// </summary>
        /// <param name="RsData">Ref. Rs controller index/RsTask index.</param>
        /// <param name="Index">The index of the path item.</param>
        /// <param name="PathProcedure">The reference to a path divider item.</param>
        public void Init(int Index, 
            PpRsData RsData, 
            RsPathProcedure PathProcedure)
        {
            // Detaches all handlers from any earlier binding before ActivateEvents adds new ones
            // at the end, so reusing the control never leaves a handler attached twice.
            pvResetData();

            this.Index = Index;
            _RsData = RsData;
            // Each Init creates a fresh sync record keyed by this item's index rather than keeping
            // the previous one.
            SyncMoveData = new PpSyncMoveData(this.Index, string.Empty, false);
            this.PathProcedure = PathProcedure;

            // Dividers use no instruction, and ItemId ignores InstructionIndex for this type, so
            // the id is just [Index+1].
            InstructionIndex = 0;
            ItemType = (int)eType.PathDivider;
            lbConnector.Visible = true;
            // For a divider the whole icon lives on lbConnector, which pvLocateControls later
            // stretches over the full 24 by 48 area.
            lbConnector.Image = AppSettings.GetPathItemImage("PathDivider");
            _ToolTipTextLine1 = ItemId + "  " + PathProcedure.Name.ToString();
            _ToolTipText = _ToolTipTextLine1;
            m_ItemToolTip.SetToolTip(lbConnector, _ToolTipText);

            ActivateEvents();
        }

        /// <summary>
        /// Initialize path item as process instruction type.
        /// </summary>
        /// <param name="Index">The position of the path item.</param>
        /// <param name="RsData">Ref. Rs controller index/RsTask index</param>
        /// <param name="PathProcedure">The "PathProcedure" instance.</param>
        /// <param name="InstructionIndex">The position of the instruction in the PathProcedure.</param>
        public void Init(int Index, 
            PpRsData RsData, 
            RsPathProcedure PathProcedure, 
            int InstructionIndex)
        {
            // Same reset-then-bind order as the divider overload. The trailing colon in line one
            // is followed by the instruction type text that UpdateActionItem appends.
            pvResetData();

            this.Index = Index;
            _RsData = RsData;
            SyncMoveData = new PpSyncMoveData(this.Index, string.Empty, false);
            this.PathProcedure = PathProcedure; // PathProcedure[InstructionIndex]
            this.InstructionIndex = InstructionIndex;
            _ToolTipTextLine1 = ItemId + "  " + PathProcedure.Name.ToString() + ": ";

            // Sets ItemType from the instruction itself, so the action kind is known only after
            // this call, and ActivateEvents follows it.
            UpdateActionItem();
            ActivateEvents();
        }

        /// <summary>
        /// Initialize path item as motion instruction type.
        /// </summary>
        /// <param name="Index">The position in the PathProcedure.</param>
        /// <param name="RsData">Ref. Rs controller index/RsTask index</param>
        /// <param name="PathProcedure">The "PathProcedure" instance.</param>
        /// <param name="InstructionIndex">The position in the PathProcedure.</param>
        public void Init(int Index, 
            PpRsData RsData,
            RsPathProcedure PathProcedure, 
            int InstructionIndex, 
            bool IsCircTarget, 
            bool IsViaTarget, 
            PpSyncMoveData SyncMoveData)
        {
            pvResetData();

            this.Index = Index;
            _RsData = RsData;
            // Copied so that later changes to this item's sync data do not alter the caller's
            // object.
            this.SyncMoveData = SyncMoveData.Copy();
            this.PathProcedure = PathProcedure; // PathProcedure[InstructionIndex]
            this.InstructionIndex = InstructionIndex;
            _IsCircTarget = IsCircTarget;
            _IsViaTarget = IsViaTarget;

            // The task is needed to decide whether joint values can be read as robot axes.
            RsTask RsTask1 = LgTask.GetRsTask(this.PathProcedure);
            // The cast expects a move instruction at InstructionIndex. A joint position in that
            // instruction makes this a JointTarget item; otherwise it becomes a Target item.
            LgMoveInstruction Instruction = new LgMoveInstruction((RsMoveInstruction)this.PathProcedure.Instructions[this.InstructionIndex]);
            if (Instruction.HasJointPos)
            {
                ItemType = (int)eType.JointTarget;
                // The via flag selects the instruction's via joint target instead of its
                // destination.
                if (_IsViaTarget)
                {
                    JointTarget = Instruction.ViaJointTarget;
                }
                else
                {
                    JointTarget = Instruction.JointTarget;
                }

                // Axis values are read only for robot mechanisms; for other mechanisms,
                // JointValues keeps the array it held before.
                if (RsTask1.Mechanism.MechanismType == MechanismType.Robot)
                {
                    RobotAxisValues RobotAxesValues = JointTarget.GetRobotAxes(true);
                    JointValues = RobotAxesValues.GetAxisValues();
                }
                // In a motion item exactly one of LgTarget and JointTarget is non-null, and
                // IsMotionInst, HasTarget and HasJointTarget rely on that.
                LgTarget = null;
            }
            else
            {
                ItemType = (int)eType.Target;
                // Circ takes priority over via when both flags are set: the circ point, else the
                // via point, else the destination point.
                if (_IsCircTarget)
                {
                    LgTarget = new LgTarget(Instruction.CircPoint);
                }
                else if (_IsViaTarget)
                {
                    LgTarget = new LgTarget(Instruction.ViaPoint);
                }
                else
                {
                    LgTarget = new LgTarget(Instruction.ToPoint);
                }
                // Joint values come from the target's stored configuration data;
                // ShowConfigurationWarning compares these between neighbouring items.
                JointValues = LgTarget.Target.RobTarget.ConfigurationData.GetJointValues();
                JointTarget = null;
            }
            _ToolTipTextLine1 = ItemId + "  " + this.PathProcedure.Name.ToString() + ": ";
            // Builds the icon, connector and tooltip and attaches the Modified handler, so it must
            // run after ItemType and LgTarget or JointTarget are set above.
            UpdateMotionItem(IsCircTarget, _IsViaTarget);

            ActivateEvents();
        }

        /// <summary>
        /// Update when path item type is path divider.
        /// </summary>
        public void UpdatePathDevider()
        {
            // Dividers have no target to watch, so this only detaches a leftover Modified handler.
            if (LgTarget != null)
            {
                LgTarget.Modified -= new LgTarget.LgTargetEventHandler(LgTarget_Modified);
            }
        }

        /// <summary>
        /// Update when path item type is Process Instructions.
        /// </summary>
        public void UpdateActionItem()
        {
            // Action items do not watch a target, so any Modified handler is removed here and not
            // reattached.
            if (LgTarget != null)
            {
                LgTarget.Modified -= new LgTarget.LgTargetEventHandler(LgTarget_Modified);
            }

            RsTask RsTask1 = LgTask.GetRsTask(this.PathProcedure);

            // The cast expects an action instruction at InstructionIndex; the wrapper supplies the
            // item type used for the image and for sync handling.
            LgActionInstruction LgInstruction = new LgActionInstruction((RsActionInstruction)PathProcedure.Instructions[InstructionIndex]);
            ItemType = LgInstruction.InstructionType;
            // Calls to path procedures get a fixed "ProcedureCall" label, and other instructions
            // show their type text; both then add the instruction name and its formatted argument
            // list.
            if (LgInstruction.IsPathProcedureCall)
            {
                _ToolTipText = _ToolTipTextLine1 + "ProcedureCall" + Environment.NewLine +
                    LgInstruction.ActionInstruction.Name + ArgumentListFormatter.GetFormattedArgumentList((CodeInstruction)PathProcedure.Instructions[InstructionIndex], null);
            }
            else
            {
                _ToolTipText = _ToolTipTextLine1 + LgInstruction.InstructionTypeAsText + Environment.NewLine +
                    LgInstruction.ActionInstruction.Name + ArgumentListFormatter.GetFormattedArgumentList((CodeInstruction)PathProcedure.Instructions[InstructionIndex], null);
            }
            PathItemHelper.SelectActionItemImage(m_Item, ItemType);
            PathItemHelper.SelectCursorImage(lbCursorPP, (int)eCursorImage.Nothing);
            lbConnector.Image = AppSettings.GetPathItemImage("VerticalLine");

            // Any of the three sync bits qualifies. The label text is looked up per controller,
            // from the browser window's list, using the instruction's SyncID argument.
            if ((ItemType & ((int)(eType.SyncMoveOff | eType.SyncMoveOn | eType.WaitSyncTask))) != 0) // SyncMoveOff, SyncMoveOn, WaitSyncTask
            {
                SyncMoveData.SyncIdentName = LgInstruction.GetArgumentValueByArgName("SyncID");
                PpBrowser b = (PpBrowser)MainClass.BrowserToolWindow.Control;
                m_SyncLabel.Text = b.SyncIdentLabelList.LabelText(_RsData.ControllerIndex, SyncMoveData.SyncIdentName);
                m_SyncLabel.Visible = true;
                // Only an exact SyncMoveOn type sets the flag, and nothing here clears it; it
                // returns to false only when Init or UpdateSyncData replaces SyncMoveData.
                if (ItemType == (int)eType.SyncMoveOn)
                {
                    SyncMoveData.SyncMoveOn = true;
                }
                // Sync items show a vertical connector only inside a process section; for these
                // types IsProcessSection returns the stored _IsProcessSection.
                if (IsProcessSection)
                {
                    lbConnector.Visible = true;
                }
                else
                {
                    lbConnector.Visible = false;
                }
            }
            else
            {
                // Clearing the text matters for layout too, because pvGetConnectorPos tests its
                // length.
                m_SyncLabel.Visible = false;
                m_SyncLabel.Text = string.Empty;
                lbConnector.Visible = false;
            }
            // Reapplies colours and attaches the rebuilt tooltip.
            pvSetObjectsBackColor();
        }

        /// <summary>
        /// Update when path item type is Motion.
        /// </summary>
        public void UpdateMotionItem()
        {
            // Reuses the stored via flag and the type-masked circ flag, so a joint-target item is
            // always refreshed with circ off.
            UpdateMotionItem(IsCircTarget, _IsViaTarget);
        }

        /// <summary>
        /// Update when path item type is Motion.
        /// </summary>
        public void UpdateMotionItem(bool IsCircTarget, 
            bool IsViaTarget)
        {
            RsTask RsTask1;

            // Detaching first means the reattach at the end leaves exactly one Modified
            // subscription, even when LgTarget is replaced below.
            if (LgTarget != null)
            {
                LgTarget.Modified -= new LgTarget.LgTargetEventHandler(LgTarget_Modified);
            }

            // Motion items never show the sync label, which keeps pvGetConnectorPos placing the
            // connector relative to m_Item.
            m_SyncLabel.Visible = false;
            m_SyncLabel.Text = string.Empty;

            RsTask1 = LgTask.GetRsTask(PathProcedure);
            RsMoveInstruction Instruction = (RsMoveInstruction)PathProcedure.Instructions[InstructionIndex];
            LgMoveInstruction LgInstruction = new LgMoveInstruction(Instruction);

            // IdentNo and the user-frame unit are recomputed on every refresh, and UfMechUnitName
            // stays empty unless the work-object test below fills it.
            SyncMoveData.IdentNo = LgInstruction.IdentNo;
            SyncMoveData.UfMechUnitName = string.Empty;

            _IsCircTarget = IsCircTarget;
            _IsViaTarget = IsViaTarget;
            // A bit test for Target. Any other item reaching this method is handled as a joint
            // target, so ItemType must already be Target or JointTarget and the matching reference
            // must be non-null.
            if ((ItemType & (int)eType.Target) != 0)
            {
                // RobTarget can be renamed !
                if (_IsCircTarget)
                {
                    // The target is rewrapped only when the instruction now names a different
                    // point and that point is valid. A renamed point is picked up, while an
                    // invalid one leaves the old target in place.
                    if (LgTarget.Target.RobTarget.Name != LgInstruction.CircPointName && LgInstruction.CirclePointValid())
                    {
                        LgTarget = new LgTarget(LgInstruction.CircPoint);
                    }
                }
                else if (_IsViaTarget)
                {
                    if (LgTarget.Target.RobTarget.Name != LgInstruction.ViaPointName && LgInstruction.ViaPointValid())
                    {
                        LgTarget = new LgTarget(LgInstruction.ViaPoint);
                    }
                }
                else if (LgTarget.Target.RobTarget.Name != LgInstruction.ToPointName && LgInstruction.ToPointValid)
                {
                    LgTarget = new LgTarget(LgInstruction.ToPoint);
                }

                // The approach or depart kind comes from the current target, and the motion type
                // from the task's instruction description.
                int InstructionType = LgTarget.InstructionType;
                MotionType = pvGetMotionType(RsTask1, Instruction);

                // Cached so the stored field agrees with the target for code that reads
                // _IsProcessSection directly.
                _IsProcessSection = LgTarget.IsProcessSection;

                PathItemHelper.SelectTargetItemImage(m_Item, lbConnector, LgTarget.Target, LgTarget.InstructionType, MotionType, _IsCircTarget, _IsViaTarget);

                // Approach and depart moves show their connector image, and every other kind hides
                // the connector.
                if (InstructionType == (int)LgTarget.e_InstructionType.Approach)
                {
                    lbConnector.Image = AppSettings.GetPathItemImage("ConnectApp");
                    lbConnector.Visible = true;
                }
                else if (InstructionType == (int)LgTarget.e_InstructionType.Depart)
                {
                    lbConnector.Image = AppSettings.GetPathItemImage("ConnectDep");
                    lbConnector.Visible = true;
                }
                else
                {
                    lbConnector.Image = AppSettings.GetPathItemImage("Nothing");
                    lbConnector.Visible = false;
                }

                _ToolTipText = _ToolTipTextLine1 + " " + LgTarget.InstructionTypeAsText + Environment.NewLine +
                    Instruction.Name + " " + ArgumentListFormatter.GetFormattedArgumentList((CodeInstruction)PathProcedure.Instructions[InstructionIndex], null);

                // A mechanical unit name is recorded in the sync data only when the work object is
                // neither user-frame-programmed nor robot-held and names a user-frame unit.
                RsWorkObject WorkObject = LgTarget.Target.WorkObject;
                if (!WorkObject.UserFrameProgrammed && !WorkObject.RobotHold && WorkObject.UserFrameMechanicalUnit.Length > 0)
                {
                    SyncMoveData.UfMechUnitName = WorkObject.UserFrameMechanicalUnit;
                }

                // Reattached after any replacement above, so the handler always follows the
                // current LgTarget.
                if (LgTarget != null)
                {
                    LgTarget.Modified += new LgTarget.LgTargetEventHandler(LgTarget_Modified);
                }
            }
            else
            {
                // Joint-target items carry motion type 0 and the fixed MoveAbsJ image, with no
                // connector.
                MotionType = 0;
                // RobTarget can be renamed !
                if (_IsViaTarget)
                {
                    // Same rename rule as for Cartesian targets: the joint target is replaced only
                    // if the name differs and the instruction's point is valid.
                    if (JointTarget.Name != LgInstruction.ViaPointName && LgInstruction.ViaPointValid())
                    {
                        JointTarget = LgInstruction.ViaJointTarget;
                    }
                }
                else if (JointTarget.Name != LgInstruction.JointPosName && LgInstruction.JointTargetValid)
                {
                    JointTarget = LgInstruction.JointTarget;
                }

                m_Item.Image = AppSettings.GetPathItemImage("MoveAbsJ_G");
                lbConnector.Visible = false;

                // The "Air" label marks joint-target moves in the tooltip.
                _ToolTipText = _ToolTipTextLine1 + " Air " + Environment.NewLine + Instruction.Name + " " + ArgumentListFormatter.GetFormattedArgumentList(PathProcedure.Instructions[InstructionIndex], null);
            }

            // Clears any cursor or program-pointer image, so a caller that refreshes an item must
            // set ShowCursor or ShowProgPointer again.
            PathItemHelper.SelectCursorImage(lbCursorPP, (int)eCursorImage.Nothing);
            
            pvSetObjectsBackColor();
        }

        /// <summary>
        /// Get the tool tip.
        /// </summary>
        public string ToolTipText
        {
            get
            {
                return _ToolTipText;
            }
        }

        /// <summary>
        /// Position controls in the path item. Typically called after Process Section property has been changed.
        /// </summary>
        public void PositionControls()
        {
            // Call this after IsProcessSection, the item type or the sync label text changes,
            // because all three affect the vertical slots.
            pvLocateControls() ;
        }

        /// <summary>
        /// Offset target from stickout point.
        /// </summary>
        public void SetOffsetFromStickOut(Vector3 OffsetStickOut)
        {
            // Only Cartesian targets can be offset; the nominal stick-out comes from the tool of
            // this item's move instruction.
            if (HasTarget)
            {
                ProcessPacToolGeometryProperties PpToolProperties = new LgPpTool(Tool).Properties;
                LgTarget.SetOffsetFromStickOut(OffsetStickOut, PpToolProperties.NominalStickOut);
            }
        }

        /// <summary>
        /// Jump to target. If target is based on UserFrame or WorkObject based on RobotHold, the UserFrame 
        /// or WorkObject will be moved to perform an accurate movemet.
        /// </summary>
        public bool JumpTo(bool MoveExtAxesOnly)
        {
            // Short-circuit: the jump runs only if unit activation succeeded, and this overload
            // always asks JumpToHelper to update the controller.
            return SetMechanicalUnitActivationMode() && JumpToHelper.JumpToItem(this, MoveExtAxesOnly, true);
        }

        /// <summary>
        /// Jump to target. If target is based on UserFrame or WorkObject based on RobotHold, the UserFrame 
        /// or WorkObject will be moved to perform an accurate movemet.
        /// </summary>
        public bool JumpTo(bool MoveExtAxesOnly, 
            bool UpdateController)
        {
            // Same order as the overload above, but the caller decides whether the controller is
            // updated.
            return SetMechanicalUnitActivationMode() && JumpToHelper.JumpToItem(this, MoveExtAxesOnly, UpdateController);
        }

        /// <summary>
        /// Applies ActiveMechUnits to the task identified by _RsData and returns that result, or
        /// returns false when no unit set was assigned.
        /// </summary>
        public bool SetMechanicalUnitActivationMode()
        {
            if (ActiveMechUnits != null)
            {
                LgTask LgTask = new LgTask(_RsData);

                return LgTask.SetMechanicalUnitActivationMode(this.ActiveMechUnits);
            }
            return false;
        }

        #endregion

        #region public properties

        /// <summary>
        /// A property for indicating if the item is valid, i.e. RsTask exists
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Any exception while resolving the task is caught and reported as not valid, just
                // like a null task.
                try
                {
                    if (LgTask.GetRsTask(this.PathProcedure) == null)
                    {
                        return false;
                    }
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// A property to get if the Target is a via type.
        /// </summary>
        public bool IsViaTarget { get { return ((ItemType & ((int)eType.Target)) != 0 && _IsViaTarget); } }
        /// <summary>
        /// A property to get if JointPosition is a via type.
        /// </summary>
        public bool IsViaJointPos { get { return ((ItemType & ((int)eType.JointTarget)) != 0 && _IsViaTarget); } }
        /// <summary>
        /// A property to get if the Target is a circ type.
        /// </summary>
        public bool IsCircTarget { get { return ((ItemType & ((int)eType.Target)) != 0 && _IsCircTarget); } }

        /// <summary>
        /// A property to get the item id.
        /// </summary>
        public string ItemId
        {
            get
            {
                // The id is one-based: Index 2 and InstructionIndex 4 give "[3:5]", and a divider
                // with Index 2 gives "[3]".
                int no1 = Index + 1;
                if (ItemType == (int)eType.PathDivider)
                {
                    return "[" + no1.ToString() + "]";
                }
                int no2 = InstructionIndex + 1;
                return "[" + no1.ToString() + ":" + no2.ToString() + "]";
            }
        }

        /// <summary>
        /// A property get the item name.
        /// </summary>
        public string ItemName
        {
            get
            {
                String s1 = String.Empty;

                // An exact type match, so action items and any combined flag value return the
                // empty string.
                switch (ItemType)
                {
                    case (int)PathItem.eType.Target:
                        s1 = LgTarget.Target.RobTarget.Name;
                        break;
                    case (int)PathItem.eType.JointTarget:
                        s1 = JointTarget.Name;
                        break;
                    case (int)PathItem.eType.PathDivider:
                        s1 = PathProcedure.Name;
                        break;
                    default:

                        break;
                }
                return s1;
            }
        }

        /// <summary>
        /// A property to get the item id with name.
        /// </summary>
        public string ItemNameWithID
        {
            get
            {
                return (ItemId + " " + ItemName);
            }
        }

        /// <summary>
        /// A property to get if it is an approach or depart move instruction.
        /// </summary>
        public bool IsApproachOrDepart
        {
            get
            {
                // Only exact Target items can be approach or depart moves; the target decides.
                return (ItemType == (int)PathItem.eType.Target && LgTarget.IsApproachDepart);
            }
        }

        /// <summary>
        /// A property to get or set if the item is a process section.
        /// </summary>
        public bool IsProcessSection
        {
            get
            {
                // Targets read the flag live from LgTarget. Joint targets and dividers are never
                // process sections, and every other type returns the stored field.
                switch (ItemType)
                {
                    case (int)PathItem.eType.Target:
                        return LgTarget.IsProcessSection;
                    case (int)PathItem.eType.JointTarget:
                        return false;
                    case (int)PathItem.eType.PathDivider:
                        return false;
                    default:
                        return this._IsProcessSection;
                }
            }
            set
            {
                // Only ItemType values greater than PathDivider (4) accept a new value, while Any,
                // Target and JointTarget items ignore it. Setting the value rebuilds the action
                // display and lays out the slots again.
                if (ItemType > (int)eType.PathDivider)
                {
                    _IsProcessSection = value;
                    UpdateActionItem();
                    pvLocateControls();
                }
            }
        }

        /// <summary>
        /// A property to get if it is a motion instruction.
        /// </summary>
        public bool IsMotionInst
        {
            get
            {
                // Decided by which reference is set, not by ItemType, so it is false after
                // pvResetData until a motion Init assigns a target.
                if (LgTarget != null)
                {
                    return true;
                }
                else if (JointTarget != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// A property to get the robot configuration setting.
        /// </summary>
        public RobotConfiguration GetConfigSetting
        {
            get
            {
                // Cartesian targets keep their own setting. Joint targets derive one from the
                // task's mechanism, and all other items get a default RobotConfiguration.
                if (LgTarget != null)
                {
                    return LgTarget.ConfigSetting;
                }
                else if (JointTarget != null)
                {
                    Mechanism Mech = new LgTask(_RsData).Task.Mechanism;
                    if (Mech != null)
                    {
                        LgMech LgMech = new LgMech(Mech);
                        return LgMech.GetConfigSetting(JointTarget);
                    }
                    else
                    {
                        return new RobotConfiguration();
                    }
                }
                else
                {
                    return new RobotConfiguration();
                }
            }
        }

        /// <summary>
        /// Set robot configuration.
        /// </summary>
        public void SetConfiguration(ConfigurationData ConfigData,
            RobotConfiguration ConfigSetting,
            ConfigurationStatus ConfigurationStatus)
        {
            // Ignored for joint targets and for non-motion items.
            if (HasTarget)
            {
                JointValues = ConfigData.GetJointValues();

                // Empty configuration data falls back to the mechanism's current joint values, so
                // JointValues still has entries for ShowConfigurationWarning.
                if (JointValues.Length == 0)
                {
                    LgTask LgTask = new LgTask(_RsData);
                    JointValues = LgTask.Task.Mechanism.GetJointValues();
                }

                LgTarget.SetConfiguration(ConfigData, ConfigSetting, ConfigurationStatus);
            }
        }

        /// <summary>
        /// Get the configuration status.
        /// </summary>
        public ConfigurationStatus ConfigurationStatus
        {
            get
            {
                // Joint targets always report Configured, and items without any target report
                // Mandatory.
                if (LgTarget != null)
                {
                    return LgTarget.Target.RobTarget.ConfigurationStatus;
                }
                else if (JointTarget != null)
                {
                    return ConfigurationStatus.Configured;
                }
                return ConfigurationStatus.Mandatory;
            }
        }

        /// <summary>
        /// Compares this item's six joint values with the previous item's and returns true, with a
        /// message, for the first check that fails. Pair sums use twice the limit: with a limit of
        /// 90, deltas of 100 on axis 1 and 90 on axis 4 give 190 &gt; 180, which reports axes 1 and
        /// 4. The per-axis loop runs only when all four pairs pass, so deltas of 95 and 50 report
        /// axis 1 alone.
        /// </summary>
        public bool ShowConfigurationWarning(double[] JointValueLastItem, 
           out string WarningText)
        {
            bool b = false;
            double d;
            WarningText= String.Empty;

            // If either array is not exactly six long, all checks are skipped, and the method
            // returns false with an empty WarningText.
            if (JointValueLastItem.Length == 6 && JointValues.Length == 6)
            {
                // Axes are zero-based in the arrays and one-based in the messages.
                double deltaAx1 = Math.Abs(JointValues[0] - JointValueLastItem[0]);
                double deltaAx3 = Math.Abs(JointValues[2] - JointValueLastItem[2]);
                double deltaAx4 = Math.Abs(JointValues[3] - JointValueLastItem[3]);
                double deltaAx6 = Math.Abs(JointValues[5] - JointValueLastItem[5]);

                if (deltaAx1 + deltaAx4 > 2 * AppSettings.Global.MoveToSettings.LimitConfigCheck)
                {
                    WarningText = ItemNameWithID + ":  Possible configuration problem with axis: 1 and 4 during move";
                    return true;
                }

                if (deltaAx1 + deltaAx6 > 2 * AppSettings.Global.MoveToSettings.LimitConfigCheck)
                {
                    WarningText = ItemNameWithID + ":  Possible configuration problem with axis: 1 and 6 during move";
                    return true;
                }

                if (deltaAx3 + deltaAx4 > 2 * AppSettings.Global.MoveToSettings.LimitConfigCheck)
                {
                    WarningText = ItemNameWithID + ":  Possible configuration problem with axis: 3 and 4 during move";
                    return true;
                }

                if (deltaAx3 + deltaAx6 > 2 * AppSettings.Global.MoveToSettings.LimitConfigCheck)
                {
                    WarningText = ItemNameWithID + ":  Possible configuration problem with axis: 3 and 6 during move";
                    return true;
                }

                // Only the first axis over the limit is reported.
                for (int i = 0; i < JointValues.Length; i++)
                {
                    d = Math.Abs(JointValues[i] - JointValueLastItem[i]);
                    if (d > AppSettings.Global.MoveToSettings.LimitConfigCheck)
                    {
                        int j = i + 1;
                        WarningText = ItemNameWithID + ":  Possible configuration problem with axis: " + j.ToString() + " during move";
                        b = true;
                        break;
                    }
                }
            }
            return b;
        }

        /// <summary>
        /// A property to get if the item has a Target.
        /// </summary>
        public bool HasTarget
        {
            get
            {
                if (LgTarget != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// A property to get if the Item has Joint Position.
        /// </summary>
        public bool HasJointTarget
        {
            get
            {
                if (JointTarget != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// A property to get or set if the view is active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _ViewIsActive;

            }
            set
            {
                // Changing the state repaints the colours at once.
                _ViewIsActive = value;
                pvSetObjectsBackColor();
            }
        }

        /// <summary>
        /// A property to get or set if the item is "selected".
        /// </summary>
        public bool Selected
        {
            get
            {
                return _Selected;
            }
            set
            {
                _Selected = value;
                pvSetObjectsBackColor();
            }
        }


        /// <summary>
        /// A property to get the Instruction Type.
        /// </summary>
        public int InstructionType
        {
            get
            {
                // Cartesian targets return the target's instruction type. Joint targets return the
                // Target value (1), and every other item returns the WaitSyncTask value (256).
                if (HasTarget)
                {
                    return LgTarget.InstructionType;
                }
                else if (HasJointTarget)
                {
                    return (int)PathItem.eType.Target;
                }
                return (int)PathItem.eType.WaitSyncTask;
            }
        }

        /// <summary>
        /// A property to get or set if the item is marked.
        /// </summary>
        public bool Marked
        {
            get
            {
                return _Marked;
            }

            set
            {
                _Marked = value;
                pvSetObjectsBackColor();
            }
        }

        /// <summary>
        /// A property to get or set if the program pointer has been set on this item.
        /// </summary>
        public bool ShowProgPointer
        {
            get
            {
                // Requires lbCursorPP.Tag to hold a boxed int mask; the PP bit decides the result.
                if (((int)(this.lbCursorPP.Tag) & (int)eCursorImage.PP) != 0)
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    if (((int)(this.lbCursorPP.Tag) & (int)eCursorImage.PP) == 0)
                    {
                        // & binds tighter than |, so this keeps the Cursor bit and adds PP: a Tag
                        // of 1 becomes 3.
                        PathItemHelper.SelectCursorImage(this.lbCursorPP, (int)lbCursorPP.Tag & (int)eCursorImage.Cursor | (int)eCursorImage.PP);

                        // The event fires only on this off-to-on change.
                        PathItemEventData e = new PathItemEventData(Index, ItemType, (int)PathItemEventData.eAction.ShowPointer);
                        if (CursorImageChanged != null)
                        {
                            CursorImageChanged(this, e);
                        }
                    }
                }
                else
                {
                    // Keeps only the Cursor bit, so 3 becomes 1 and 2 becomes 0.
                    PathItemHelper.SelectCursorImage(this.lbCursorPP, (int)lbCursorPP.Tag & (int)eCursorImage.Cursor);
                }
            }
        }

        /// <summary>
        /// A property to get or set if the item has the cursor selected.
        /// </summary>
        public bool ShowCursor
        {
            get
            {
                if (((int)(this.lbCursorPP.Tag) & (int)eCursorImage.Cursor) != 0)
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    if (((int)(this.lbCursorPP.Tag) & (int)eCursorImage.Cursor) == 0)
                    {
                        // Keeps the PP bit and adds Cursor: a Tag of 2 becomes 3.
                        PathItemHelper.SelectCursorImage(this.lbCursorPP, (int)lbCursorPP.Tag & (int)eCursorImage.PP | (int)eCursorImage.Cursor);

                        PathItemEventData e = new PathItemEventData(Index, ItemType, (int)PathItemEventData.eAction.ShowCursor);
                        if (CursorImageChanged != null)
                        {
                            CursorImageChanged(this, e);
                        }
                    }
                }
                else
                {
                    // Keeps only the PP bit, so 3 becomes 2 and 1 becomes 0.
                    PathItemHelper.SelectCursorImage(this.lbCursorPP, (int)lbCursorPP.Tag & (int)eCursorImage.PP);
                }
            }
        }

        /// <summary>
        /// A property to get the Rs object Tool.
        /// </summary>
        public RsToolData Tool
        {
            get
            {
                // The cast expects a move instruction at InstructionIndex, and a new wrapper is
                // built on each read.
                LgMoveInstruction Instruction = new LgMoveInstruction((RsMoveInstruction)PathProcedure.Instructions[InstructionIndex]);
                return Instruction.ToolData;

            }
        }

        #endregion

        #region public

        /// <summary>
        /// Update sync move data.
        /// </summary>
        public void UpdateSyncData(PpSyncMoveData SyncMoveData)
        {
            // Copied so the caller keeps its own object. Motion items are then refreshed, because
            // UpdateMotionItem rewrites IdentNo and UfMechUnitName in this copy.
            this.SyncMoveData = SyncMoveData.Copy();

            if (IsMotionInst)
            {
                UpdateMotionItem(IsCircTarget, _IsViaTarget);
            }
        }

        /// <summary>
        /// Ajust InstrctionIndex after sorting
        /// </summary>
        public void IncrementInstructionIndex()
        {
            // Keeps the item on the same instruction after one was inserted before it; motion
            // items then reread the target, tooltip and images from the new position.
            InstructionIndex++;
            if (IsMotionInst)
            {
                UpdateMotionItem(IsCircTarget, _IsViaTarget);
            }
        }

        /// <summary>
        /// Ajust InstrctionIndex after sorting
        /// </summary>
        public void DecrementInstructionIndex()
        {
            // Keeps the item on the same instruction after one before it was removed or moved
            // away; motion items then refresh from the new position.
            InstructionIndex--;
            if (IsMotionInst)
            {
                UpdateMotionItem(IsCircTarget, _IsViaTarget);
            }
        }

        /// <summary>
        /// A property to check if motion instruction has a joint motion procedure.
        /// </summary>
        public bool HasJointProcTemplate
        {
            get
            {
                // Non-motion items return false without reading the instruction.
                if (!IsMotionInst)
                {
                    return false;
                }

                LgMoveInstruction Instruction = new LgMoveInstruction((RsMoveInstruction)PathProcedure.Instructions[InstructionIndex]);
                return Instruction.HasJointProcTemplate;
            }
        }

        /// <summary>
        /// A property to check if motion instruction has a linear motion procedure.
        /// </summary>
        public bool HasLinearProcTemplate
        {
            get
            {
                if (!IsMotionInst)
                {
                    return false;
                }

                LgMoveInstruction Instruction = new LgMoveInstruction((RsMoveInstruction)PathProcedure.Instructions[InstructionIndex]);
                return Instruction.HasLinearProcTemplate;
            }
        }

        /// <summary>
        /// A property to check if motion instruction has a circular motion procedure.
        /// </summary>
        public bool HasCircularProcTemplate
        {
            get
            {
                if (!IsMotionInst)
                {
                    return false;
                }

                LgMoveInstruction Instruction = new LgMoveInstruction((RsMoveInstruction)PathProcedure.Instructions[InstructionIndex]);
                return Instruction.HasCircularProcTemplate;
            }
        }

        /// <summary>
        /// Get the motion instruction based on LgMoveInstruction.
        /// </summary>
        public LgMoveInstruction GetLgMoveInstruction
        {
            get
            {
                // Returns a new wrapper on each call, or null for items without a target.
                if (IsMotionInst)
                {
                    return new LgMoveInstruction((RsMoveInstruction)PathProcedure.Instructions[InstructionIndex]);
                }
                return null;
            }
        }

        /// <summary>
        /// Property for the item to check if any mechanical unit can react to the target.
        /// </summary>
        public bool CanReach()
        {
            RsTask Task = LgTask.GetRsTask(PathProcedure);
            // Items without a Cartesian target, including joint targets, are reported as
            // reachable; the task is still resolved first.
            if (LgTarget == null)
            {
                return true;
            }

            Mechanism Mech = Task.Mechanism;
            // Inverting the mechanism's global placement maps global frames into the mechanism's
            // own coordinate system.
            Matrix4 UnitMatrix = Mech.Transform.GlobalMatrix; // Unit
            UnitMatrix.InvertRigid();

            RsTarget Target = LgTarget.Target;
            RsToolData Tool = this.Tool;
            Matrix4 BaseMatCartPos = new Matrix4();
            Matrix4 FrameMatRelBaseMat = new Matrix4();

            // With a robot-held tool, the target's global frame is the base and the tool frame is
            // the relative part. Otherwise the tool's global frame is the base, and user frame ×
            // object frame × target frame, in that order, form the relative part.
            BaseMatCartPos = Tool.RobotHold ? Target.Transform.GlobalMatrix : Tool.Frame.GlobalMatrix;
            FrameMatRelBaseMat = Tool.RobotHold ? Tool.Frame.Matrix : Target.WorkObject.UserFrame.Matrix * Target.WorkObject.ObjectFrame.Matrix * Target.RobTarget.Frame.Matrix;

            // Left-multiplying by the inverted unit matrix expresses the base frame in unit
            // coordinates before the mechanism is asked.
            Matrix4 FrameMatInUnitCS = UnitMatrix * BaseMatCartPos;

            return Mech.CanReach(FrameMatInUnitCS, FrameMatRelBaseMat);
        }
        #endregion

        #endregion

        #region Event handling

        /// <summary>
        /// Every sub-label reports MouseDown to the shared right-button store so later Click
        /// handlers know the button. Init runs DeactivateEvents first, so these handlers are never
        /// added twice.
        /// </summary>
        private void ActivateEvents()
        {
            m_Item.Click += new System.EventHandler(m_Item_Click);
            m_Item.MouseDown += new MouseEventHandler(PathItem_StoreRightClick);
            m_Item.MouseUp += new MouseEventHandler(m_Item_MouseUp);
            m_Item.DoubleClick += new System.EventHandler(m_Item_DoubleClick);
            this.Click += new System.EventHandler(PathItem_Click);
            this.MouseDown += new MouseEventHandler(PathItem_StoreRightClick);
            this.MouseUp += new MouseEventHandler(PathItem_MouseUp);
            lbConnector.Click += new System.EventHandler(lbConnector_Click);
            lbConnector.MouseDown += new MouseEventHandler(PathItem_StoreRightClick);
            lbConnector.MouseUp += new MouseEventHandler(lbConnector_MouseUp);
            m_SyncLabel.MouseDown += new MouseEventHandler(PathItem_StoreRightClick);
        }

        /// <summary>
        /// Removing a new delegate works because delegate equality compares target and method.
        /// Removing one that was never added does nothing, so this can run on an unbound item.
        /// </summary>
        private void DeactivateEvents()
        {
            lbConnector.Click -= new System.EventHandler(lbConnector_Click);
            lbConnector.MouseDown -= new MouseEventHandler(PathItem_StoreRightClick);
            lbConnector.MouseUp -= new MouseEventHandler(lbConnector_MouseUp);
            m_Item.Click -= new System.EventHandler(m_Item_Click);
            m_Item.MouseDown -= new MouseEventHandler(PathItem_StoreRightClick);
            m_Item.MouseUp -= new MouseEventHandler(m_Item_MouseUp);
            m_Item.DoubleClick -= new System.EventHandler(m_Item_DoubleClick);
            this.Click -= new System.EventHandler(PathItem_Click);
            this.MouseDown -= new MouseEventHandler(PathItem_StoreRightClick);
            this.MouseUp -= new MouseEventHandler(PathItem_MouseUp);
            m_SyncLabel.MouseDown -= new MouseEventHandler(PathItem_StoreRightClick);

            // Only Target items subscribe to Modified.
            if ((ItemType & (int)eType.Target) != 0 && LgTarget != null)
            {
                LgTarget.Modified -= new LgTarget.LgTargetEventHandler(LgTarget_Modified);
            }
        }

        #endregion

        #region Event PathItem methods

        private void PathItem_Click(object sender, EventArgs e)
        {
            // A click on the background activates the item list only in an inactive view and only
            // if the press was not made with the right button. MouseDown runs before Click, so the
            // flag is current.
            if (!_ViewIsActive && !PathView.MouseButtenRightPressed)
            { // user is not activated and not right button pressed
                PathItemEventData EventData = new PathItemEventData(Index, ItemType, (int)PathItemEventData.eAction.ActivateItemList);
                if (ItemClick != null) { ItemClick(this, EventData); }
            }
        }

        /// <summary>
        /// Stored in a static on PathView because Click carries no button information; every press
        /// overwrites it.
        /// </summary>
        private void PathItem_StoreRightClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                PathView.MouseButtenRightPressed = true;
            }
            else
            {
                PathView.MouseButtenRightPressed = false;
            }
        }

        private void PathItem_MouseUp(object sender, MouseEventArgs e)
        {
            // Any button released on the background of an inactive view activates the list. The
            // release point is converted to the parent's coordinates by adding the control's
            // offset to e.X and e.Y.
            if (!_ViewIsActive)
            { // user is not activated
                Point MouseMenuPoint = new Point(e.X + this.Left, e.Y + this.Top);
                PathItemEventData EventData = new PathItemEventData(Index, ItemType, (int)PathItemEventData.eAction.ActivateItemList, MouseMenuPoint);
                if (ItemClick != null) { ItemClick(this, EventData); }
            }
        }
        #endregion

        #region Event m_Item methods
        private void m_Item_DoubleClick(object sender, System.EventArgs e)
        {
            // A double-click acts only inside the active view and reuses the item list view's
            // DoubleClick action code.
            if (_ViewIsActive)
            {
                PathItemEventData EventData =
                    new PathItemEventData(Index, ItemType, (int)ItemListView.e_ItemClickAction.DoubleClick);
                if (ItemClick != null) { ItemClick(this, EventData); }
            }
        }

        private void m_Item_Click(object sender, System.EventArgs e)
        {
            // The reach-check ribbon command is updated with a false status on every click, before
            // any other handling.
            MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.CheckReach, false);
            // In an inactive view a left click activates the list. In an active view, Shift marks
            // a range and Ctrl marks one item, and Shift wins when both are held.
            if (!_ViewIsActive)
            { // button is not activated and program is not edit mode
                if (!PathView.MouseButtenRightPressed)
                { // not selected and not right mouse pressed: set selected
                    PathItemEventData EventData =
                        new PathItemEventData(Index, ItemType, (int)PathItemEventData.eAction.ActivateItemList);
                    if (ItemClick != null) { ItemClick(this, EventData); }
                }
            }
            else if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                PathItemEventData EventData =
                    new PathItemEventData(Index, ItemType, (int)PathItemEventData.eAction.MarkRange);
                if (ItemClick != null) { ItemClick(this, EventData); }
            }
            else if ((Control.ModifierKeys & Keys.Control) != 0)
            {
                PathItemEventData EventData =
                    new PathItemEventData(Index, ItemType, (int)PathItemEventData.eAction.MarkOne);
                if (ItemClick != null) { ItemClick(this, EventData); }
            }
            else
            {
                // A plain click is reported unless it was a right-button press on an item that is
                // already marked or selected, which leaves the current selection in place for the
                // right-button menu.
                if (!PathView.MouseButtenRightPressed
                    || (!_Marked && !_Selected))
                { // not active and right mousebutton not pressed
                    // Logs an error for a target whose parent is gone, but still raises the click.
                    pvCheckIfValid();
                    PathItemEventData EventData =
                        new PathItemEventData(Index, ItemType, (int)PathItemEventData.eAction.Click);
                    if (ItemClick != null) { ItemClick(this, EventData); }
                }
            }
        }

        private void m_Item_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // e.X and e.Y are relative to m_Item, so both the label's offset and the control's
                // offset are added to get a point in the parent's client area.
                Point MouseMenuPoint = new Point(e.X + m_Item.Left + this.Left, e.Y + m_Item.Top + this.Top);
                if (_ViewIsActive)
                {  // view is active
                    PathItemEventData EventData =
                        new PathItemEventData(Index, ItemType, (int)PathItemEventData.eAction.ShowMenu, MouseMenuPoint);
                    if (ItemClick != null) { ItemClick(this, EventData); }
                }
                else
                {
                    PathItemEventData EventData =
                        new PathItemEventData(Index, ItemType, (int)PathItemEventData.eAction.ActivateItemList, MouseMenuPoint);
                    if (ItemClick != null) { ItemClick(this, EventData); }
                }
            }
        }
        #endregion

        #region Event lbConnector methods
        private void lbConnector_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (_ViewIsActive)
                { // view is active
                    // In an active view, a selected exact Target item gets the connector menu, a
                    // divider gets the normal menu, and other types get nothing.
                    if ((ItemType == (int)eType.Target) & _Selected)
                    { // motion target is selected active
                        Point MouseMenuPoint = new Point(e.X + lbConnector.Left + this.Left, e.Y + lbConnector.Top + this.Top);
                        PathItemEventData EventData =
                            new PathItemEventData(Index, ItemType, (int)PathItemEventData.eAction.ConnectorMenu, MouseMenuPoint);
                        if (ItemClick != null) { ItemClick(this, EventData); }
                    }
                    else if (ItemType == (int)eType.PathDivider)
                    {
                        Point MouseMenuPoint = new Point(e.X + lbConnector.Left + this.Left, e.Y + lbConnector.Top + this.Top);
                        PathItemEventData EventData =
                            new PathItemEventData(Index, ItemType, (int)PathItemEventData.eAction.ShowMenu, MouseMenuPoint);
                        if (ItemClick != null) { ItemClick(this, EventData); }
                    }
                }
                else
                {
                    Point MouseMenuPoint = new Point(e.X + lbConnector.Left + this.Left, e.Y + lbConnector.Top + this.Top);
                    PathItemEventData EventData =
                        new PathItemEventData(Index, ItemType, (int)PathItemEventData.eAction.ActivateItemList, MouseMenuPoint);
                    if (ItemClick != null) { ItemClick(this, EventData); }
                }
            }
        }
        private void lbConnector_Click(object sender, System.EventArgs e)
        {
            if (!PathView.MouseButtenRightPressed)
            { // not right mouse pressed
                // In an active view, a connector click on a target or divider is reported with the
                // DoubleClick action code; otherwise it activates the list.
                if (_ViewIsActive && ((ItemType & ((int)(eType.Target | eType.PathDivider))) != 0)) // Target, PathDivider
                { // active: jump
                    PathItemEventData EventData =
                        new PathItemEventData(Index, ItemType, (int)ItemListView.e_ItemClickAction.DoubleClick);
                    if (ItemClick != null) { ItemClick(this, EventData); }
                }
                else
                { // not active: select
                    PathItemEventData EventData =
                        new PathItemEventData(Index, ItemType, (int)PathItemEventData.eAction.ActivateItemList);
                    if (ItemClick != null) { ItemClick(this, EventData); }
                }
            }
        }
        #endregion

        #region Event LgTarget methods

        private void LgTarget_Modified(object r, System.EventArgs e)
        {
            // Redraws the icon when the target changes, reusing the MotionType computed in
            // UpdateMotionItem.
            PathItemHelper.SelectTargetItemImage(m_Item, lbConnector, LgTarget.Target, LgTarget.InstructionType, MotionType, _IsCircTarget, this._IsViaTarget);
        }

        #endregion

        /// <summary>
        /// Reads the motion type from the task's description for this instruction name; when there
        /// is no description, Joint is assumed.
        /// </summary>
        private int pvGetMotionType(RsTask Task, RsMoveInstruction Instruction)
        {
            RsMoveInstructionDescription RsInstructionDescription
                = (RsMoveInstructionDescription)Task.InstructionDescriptions[Instruction.Name];
            if (RsInstructionDescription != null)
            {
                return (int)RsInstructionDescription.MotionType;
            }
            else
            {
                return (int)ABB.Robotics.RobotStudio.Stations.MotionType.Joint;
            }
        }

        private void pvSetObjectsBackColor()
        {
            // Tooltips are cleared and then set again on the front label, so only one label
            // carries the current text.
            m_ItemToolTip.RemoveAll();
            if (_ViewIsActive)
            { // PathView is active 
                this.BackColor = AppSettings.ActiveBackColor;
            }
            else
            {
                this.BackColor = AppSettings.NotActiveBackColor;
            }

            // Dividers colour lbConnector, and all other types colour m_Item. Priority is selected
            // in an inactive view (light blue), then selected in an active view (cyan), then
            // marked (light blue), else transparent.
            if (ItemType == (int)eType.PathDivider)
            {
                if (_Selected && !_ViewIsActive) { lbConnector.BackColor = Color.LightBlue; } // PathView is not active
                else if (_Selected) { lbConnector.BackColor = Color.Cyan; } // PathView is active
                else if (_Marked) { lbConnector.BackColor = Color.LightBlue; }
                else { lbConnector.BackColor = Color.Transparent; }
                m_ItemToolTip.SetToolTip(lbConnector, _ToolTipText);
                lbConnector.BringToFront();
            }
            else
            {
                if (_Selected && !_ViewIsActive) { m_Item.BackColor = Color.LightBlue; } // PathView is not active
                else if (_Selected) { m_Item.BackColor = Color.Cyan; } // PathView is active
                else if (_Marked) { m_Item.BackColor = Color.LightBlue; }
                else { m_Item.BackColor = Color.Transparent; }
                m_ItemToolTip.SetToolTip(m_Item, _ToolTipText);
                m_Item.BringToFront();
            }
        }

        /// <summary>
        /// Only logs: a target or joint target whose Parent is null is reported as an error with
        /// the item's index.
        /// </summary>
        private void pvCheckIfValid()
        {
            if ((ItemType & ((int)(eType.Target))) > 0)
            {
                if (LgTarget.Target.Parent == null)
                {
                    MainClass.OutputLog(LogMessageSeverity.Error, "PathItem: " + Index.ToString(),
                        ResManager.GetString("OUTPUT_NotValid"));
                }
            }
            else if ((ItemType & ((int)(eType.JointTarget))) > 0)
            {
                if (JointTarget.Parent == null)
                {
                    MainClass.OutputLog(LogMessageSeverity.Error, "PathItem: " + Index.ToString(),
                        ResManager.GetString("OUTPUT_NotValid"));
                }
            }

        }

        /// <summary>
        /// With 16-pixel cells, a divider fills 24 × 48 with lbConnector. A process-section item
        /// puts the sync label at 0, the cursor at 16 and the icon at 32; any other item puts the
        /// cursor at 0 and the icon at 16.
        /// </summary>
        private void pvLocateControls()
        {
            this.Size = new System.Drawing.Size(_ItemWidth, _ItemHeight + _ItemHeight + _ItemHeight);

            if (ItemType == (int)eType.PathDivider)
            {
                lbConnector.Size = this.Size;
                lbConnector.Location = new System.Drawing.Point(_Pos0, _Pos0);
            }
            else
            {
                m_Item.Size = new System.Drawing.Size(_ItemWidth, _ItemHeight);
                lbCursorPP.Size = new System.Drawing.Size(_ItemWidth, _ItemHeight);
                lbConnector.Size = new System.Drawing.Size(_ItemWidth, _ItemHeight);
                m_SyncLabel.Size = new System.Drawing.Size(_ItemWidth, _ItemHeight);
                m_SyncLabel.DisplayNormal = true;
                m_SyncLabel.Location = new System.Drawing.Point(0, 0);

                if (IsProcessSection)
                { // IsProcessSection (move)
                    m_Item.Location = new System.Drawing.Point(_Pos0, _Pos2);
                    lbCursorPP.Location = new System.Drawing.Point(_Pos0, _Pos1);
                    // m_Item is placed first because pvGetConnectorPos reads its Top and Height;
                    // here the connector lands at 48 without sync text, or at 16 with it.
                    lbConnector.Location = new System.Drawing.Point(_Pos0, pvGetConnectorPos());
                }
                else // not IsProcessSection (move)
                {
                    m_Item.Location = new System.Drawing.Point(_Pos0, _Pos1);
                    lbCursorPP.Location = new System.Drawing.Point(_Pos0, _Pos0);
                    // Without sync text the connector sits directly below the icon, at 32.
                    lbConnector.Location = new System.Drawing.Point(_Pos0, pvGetConnectorPos());
                }
            }
        }

        /// <summary>
        /// Sync items put the connector in the second slot (16), under the sync label; other items
        /// place it just below m_Item.
        /// </summary>
        private int pvGetConnectorPos()
        {
            if (m_SyncLabel.Text.Length > 0)
            {
                return _ItemHeight;
            }
            else
            {
                return m_Item.Top + m_Item.Height;
            }
        }

        /// <summary>
        /// Returns the item to an unbound state before an Init overload binds it again.
        /// </summary>
        private void pvResetData()
        {
            DeactivateEvents(); // important to avoid call of old instance methods

            PathItemHelper.SelectCursorImage(lbCursorPP, (int)eCursorImage.Nothing);
            m_ItemToolTip.RemoveAll();
            _Selected = false;
            _Marked = false;
            RelatedIndex = -1;
            // Any (0) makes every type test fail until Init sets the real type. JointValues,
            // SyncMoveData and _RsData are not cleared here.
            ItemType = (int)PathItem.eType.Any;
            InstructionIndex = -1;
            MotionType = -1;
            LgTarget = null;
            JointTarget = null;
            _IsProcessSection = false;
        }
    }
}
