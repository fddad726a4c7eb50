/*
 * Lets the user build a robot path by picking edges of parts in the graphics view, tunes how each
 * edge is split into linear or circular points, and turns the result into move instructions
 * inserted into the active path procedure. Picked edges live in _segments and are mirrored in
 * listBoxEdges as a "<Start>" row, one row per segment and an "<End>" row, so a list index minus
 * one is a segment index. Creating runs GetPathGenerateData, GetPathFile,
 * pvCreatePathItemsFromPathFile and ApplyTCPAdjustmentForInstructions in that order. Many handlers
 * share _BlockControls so that changes made by code do not re-enter them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Markup;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Diagnostics;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using Microsoft.Win32;
using ProcessPac;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.PathImportExport;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using ProcessPac.Resources;
using ProcessPac.TreeViewNodeData;
using ProcessPac.UI;
using TreeView = System.Windows.Forms.TreeView;

namespace ProcessPac
{
    public partial class PathFromEdge : ToolControlBase
    {
        /// <summary>
        /// Graphic control whose picker is configured for face picking; UpdatePicker restores that
        /// picker's preview option before switching to another control.
        /// </summary>
        private GraphicControl _activeGC;
        /// <summary>
        /// Set when the "&lt;Start&gt;" row is selected, so the next pick in the graphics sets the
        /// start position instead of adding an edge; GraphicPick clears it once used.
        /// </summary>
        private bool _selectStart;
        /// <summary>
        /// Set when the "&lt;End&gt;" row is selected, so the next pick sets the end position
        /// instead of adding an edge; GraphicPick clears it once used.
        /// </summary>
        private bool _selectEnd;
        /// <summary>
        /// When true, the next face pick sets the reference surface of the path instead of adding
        /// an edge, and the flag is cleared.
        /// </summary>
        private bool _SelectFace;
        /// <summary>
        /// Guard shared by many handlers: while true they return at once. Code sets it around its
        /// own control changes so that these do not redraw segments or rewrite state a second time.
        /// </summary>
        private bool _BlockControls;
        /// <summary>
        /// Rotation about the path direction, in radians, applied to every new segment; kept in
        /// step with numericBasePlateRotation (degrees) and checkBoxInvertNormal (0 or pi).
        /// </summary>
        private double _RotationAroundPath_X;
        /// <summary>
        /// Sum of point counts over all segments, shown in the "&lt;End&gt;" row; UpdateEdgeList
        /// recomputes it from scratch, AddToEdgeList adds to it.
        /// </summary>
        private int _TotalPointCount;
        private RsTask _Task;
        private double _NominalStickout;
        private TreeNode _ProcessesNode;
        /// <summary>
        /// Fallback parameters used when the chosen process template has its own parameters
        /// disabled; the constructor enables it and zeroes its torch angle z.
        /// </summary>
        private ArcProcessParameters _DefaultProcessParameters;
        /// <summary>
        /// While true, picks and pick previews in the graphics are ignored; set on tabs 2 and 3 and
        /// while the loop selection dialog is open.
        /// </summary>
        private bool _DisabledPick;
        /// <summary>
        /// Set by SetEditMode; makes creation ask before replacing, delete the old section first,
        /// and allow the cut name the section already had.
        /// </summary>
        private bool _IsEditMode;

        /// <summary>
        /// Holds every picked edge as a segment plus the approximation settings; the numeric
        /// controls write into it in metres while showing millimetres.
        /// </summary>
        private PathGenerator _segments = new PathGenerator();

        /// <summary>
        /// Angle in degrees above which GetPathFile treats a point as a corner and adds approach
        /// points around it; 10 degrees is about 0.1745 rad.
        /// </summary>
        private double _MaxAngleForReorient = 10;
        /// <summary>
        /// Segment indices (list row minus one) selected in listBoxEdges; UpdateEdgeList reselects
        /// rows from it after rebuilding the list.
        /// </summary>
        private List<int> _preSelectedSegmentIndexList = new List<int>();

        /// <summary>
        /// Settings gathered by GetPathGenerateData; stored with the created instruction and copied
        /// into AppSettings for the next session.
        /// </summary>
        private PathGenerateData _PathGenData = new PathGenerateData();
        /// <summary>
        /// Path view item indices of the section being edited; -1 until SetEditMode sets them, and
        /// used only when _IsEditMode is true.
        /// </summary>
        private int _firstItemIndex = -1;
        private int _lastItemIndex = -1;

        private IndicatorObject _materialSideGeomObj = null;
        
        /// <summary>
        /// Cut name of the section being edited, removed from the existing names in
        /// pvValidateCutName so that keeping the same name is accepted.
        /// </summary>
        private string _orgCutNameInEditMode = string.Empty;

        /// <summary>
        /// The numeric boxes hold millimetres and handlers divide by 1000 for metres, so the label
        /// suffix is fixed rather than taken from the active unit.
        /// </summary>
        private string _lengthUnitSuffix = " (mm)";


        /// <summary>
        /// Reading gives _isSetDefOrient; setting true also enables the display check box and
        /// redraws the orientation indicator, while setting false only stores the value.
        /// </summary>
        public bool IsSetDefOrient
        {
            get { return _isSetDefOrient; }
            set
            {
                _isSetDefOrient = value;
                if ( value == true ) {
                    m_chkUserOrientDisplay.Enabled = true;
                    ShowUserOrientGeometry();
                }
            }
        }
        /// <summary>
        /// Builds the UI, copies approximation defaults from _segments into the controls, hooks
        /// graphics picking, marks related tool windows as busy, and finally reapplies the last
        /// used settings if any were saved.
        /// </summary>
        public PathFromEdge()
        {
            //
            // HOW TO SET THE RIGHT SIZE FOR THE CONTROL:
            // For ToolControls InitialLocation and Size properties are not supported.
            // Setting AutoSize is the only way to control the size for now.
            // The AutoSize mode used for ToolControls is GrowAndShrink, see help for AutoSize for other options
            //            
            this.AutoSize = true;
            //
            // REQUIRED for Windows Form Designer support
            //
            InitializeComponent();

            // Construct some other controls manually
            BuildControls();

            // _segments keeps metres and the boxes show millimetres, so values are multiplied by
            // 1000; a changed value fires the box's ValueChanged handler, which writes it back
            // divided by 1000 and redraws. The result must lie within each box's Minimum and
            // Maximum or the setter throws.
            numericMaxDist.Value = (decimal)_segments.MaxDistance * 1000;
            numericMaxCircDist.Value = (decimal)_segments.MaxCircDistance * 1000;
            numericMinDist.Value = (decimal)_segments.MinDistance * 1000;
            // CordaFault is shown scaled by 1000 in numericMinAngle, while the radius goes across
            // unscaled.
            numericMinAngle.Value = (decimal)_segments.CordaFault * 1000;
            numericRadius.Value = (decimal)_segments.MaxRadius;
            circular.Checked = _segments.Circular;
            constant.Checked = _segments.ConstantLength;
            numericCornerAppDist.Value = (decimal)_segments.CornerApprDistance * 1000;
            // Ctrl and Shift-clicking for doing multiple selection of lines.
            // Default SelectionMode is MultiSimple
            // When using middle click, just click on a line that is already selected and it will be deselected.
            // When having multiple selection, do middle click on a line outside the selection and all the others will be deselected at the same time.
            // By pressing ctrl or shift while using middle clicking, it is still possible to get multiple selections.
            listBoxEdges.SelectionMode = SelectionMode.MultiExtended;


            // pick up the active graphic control
            UpdatePicker(GraphicControl.ActiveGraphicControl);
            // listen for active graphic control changes
            GraphicControl.ActiveGraphicControlChanged += new EventHandler(GraphicControl_ActiveGraphicControlChanged);
            // Picks go to this control from now on; PathFromEdge_Activate unhooks the pick handler
            // before hooking it again so one click is handled once.
            GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick);
            GraphicPicker.GraphicPickPreview += new GraphicPickEventHandler(GraphicPicker_GraphicPickPreview);

            // Parameters used by m_cmbActiveProcess_SelectedIndexChanged when a template's own
            // parameters are disabled.
            _DefaultProcessParameters = new ArcProcessParameters();
            _DefaultProcessParameters.Enabled = true;
            _DefaultProcessParameters.RobotConfiguration.TorchAngle.Value.z = 0;

            // Tab pages get their background colour again whenever the theme changes.
            UIEnvironment.VisualStyle.ThemeChanged += VisualStyle_ThemeChanged;
            SetThemedBackColorForTabs();

            SetLabelTexts();

            ActivatePathGeneratationTabPage();

            // false disables the browser and path view while this tool is open;
            // PathFromEdge_Deactivate passes true to enable them again.
            SetRelatedToolWindowStatus(false);

            // SetPathGenerateData also overwrites cut name, tool and work object, which
            // ActivatePathGeneratationTabPage has just filled from the active path item; they are
            // saved first and put back so only the remaining settings come from the last session.
            if (AppSettings.LastPathGenerateDataSetting != null) {
                string cutName = m_txtCutName.Text;
                int toolIndex = m_cmbTool.SelectedIndex;
                int wkObjIndex = m_cmbWorkObj.SelectedIndex;
                SetPathGenerateData(AppSettings.LastPathGenerateDataSetting);
                m_txtCutName.Text = cutName;
                m_cmbTool.SelectedIndex = toolIndex;
                m_cmbWorkObj.SelectedIndex = wkObjIndex;
            }
        }

        /// <summary>
        /// Adds the three angle sliders in code, stacked under m_lblToolAngle inside the axis
        /// configuration group, and wires them so every move redraws the orientation indicator.
        /// </summary>
        private void BuildControls()
        {
            // Construct some other controls manually
            this.SuspendLayout();

            m_sldSpinAngle = new SliderEx();
            m_sldTravelAngle = new SliderEx();
            m_sldWorkAngle = new SliderEx();

            // Sliders start 4 pixels below the label and each one is placed under the previous one
            // using its height; width leaves 30 pixels of the group free.
            int x = m_lblToolAngle.Location.X;
            int y = m_lblToolAngle.Location.Y + m_lblToolAngle.Height + 4;
            int width = m_grpAxisConfig.Width - 30;

            m_sldWorkAngle.Location = new System.Drawing.Point(x, y);
            m_sldWorkAngle.Width = width;

            y += m_sldWorkAngle.Height;
            m_sldTravelAngle.Location = new System.Drawing.Point(x, y);
            m_sldTravelAngle.Width = width;

            y += m_sldTravelAngle.Height;
            m_sldSpinAngle.Location = new System.Drawing.Point(x, y);
            m_sldSpinAngle.Width = width;

            this.m_grpAxisConfig.Controls.Add(this.m_sldTravelAngle);
            this.m_grpAxisConfig.Controls.Add(this.m_sldWorkAngle);
            this.m_grpAxisConfig.Controls.Add(this.m_sldSpinAngle);

            m_sldSpinAngle.FineTuneDelta = 0.1;
            m_sldSpinAngle.InnerMaxLimit = 180;
            m_sldSpinAngle.InnerMinLimit = -180;
            m_sldSpinAngle.OuterMaxLimit = 180;
            m_sldSpinAngle.OuterMinLimit = -180;
            m_sldSpinAngle.ValueChanged += new System.EventHandler(this.Sliders_ValueChanged);
            m_sldSpinAngle.Click += new System.EventHandler(this.Sliders_Click);

            // Travel angle is limited to -90..90, while work and spin angles go from -180 to 180;
            // GetToolAngleXYS further keeps travel off the exact limits.
            m_sldTravelAngle.FineTuneDelta = 0.1;
            m_sldTravelAngle.InnerMaxLimit = 90;
            m_sldTravelAngle.InnerMinLimit = -90;
            m_sldTravelAngle.OuterMaxLimit = 90;
            m_sldTravelAngle.OuterMinLimit = -90;
            m_sldTravelAngle.ValueChanged += new System.EventHandler(this.Sliders_ValueChanged);
            m_sldTravelAngle.Click += new System.EventHandler(this.Sliders_Click);

            m_sldWorkAngle.FineTuneDelta = 0.1;
            m_sldWorkAngle.InnerMaxLimit = 180;
            m_sldWorkAngle.InnerMinLimit = -180;
            m_sldWorkAngle.OuterMaxLimit = 180;
            m_sldWorkAngle.OuterMinLimit = -180;
            m_sldWorkAngle.ValueChanged += new System.EventHandler(this.Sliders_ValueChanged);
            m_sldWorkAngle.Click += new System.EventHandler(this.Sliders_Click);

            this.ResumeLayout();
            this.PerformLayout();
        }

        /// <summary>
        /// status false marks the path view tool window's Tag with this control and disables the
        /// browser and path view; true clears the Tag and enables them. Two ribbon commands follow
        /// the same status, except that they stay disabled when enabling while the path view has a
        /// range selected.
        /// </summary>
        private void SetRelatedToolWindowStatus(bool status)
        {
            bool ribbonStatus;
            if(MainClass.BrowserToolWindow != null) {
                PpBrowser browser = (MainClass.BrowserToolWindow.Control as PpBrowser);
                if(browser != null) browser.Enabled = status;
            }
            ribbonStatus = status;
            if(MainClass.PathViewToolWindow != null) {
                if(status)
                    MainClass.PathViewToolWindow.Tag = null;
                else
                    MainClass.PathViewToolWindow.Tag = this;
                PathView pathView = (MainClass.PathViewToolWindow.Control as PathView);
                if(pathView != null) {
                    if(status && pathView.ItemLists != null && pathView.ItemLists.ActiveView != null && pathView.ItemLists.ActiveView.RangeSelected)
                        ribbonStatus = false;
                    pathView.Enabled = status;
                }
            }
            MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.PathSection, ribbonStatus);
            MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.ShapeData, ribbonStatus);
        }

        private void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            SetThemedBackColorForTabs();
        }

        /// <summary>
        /// Sets the same background on all three tab pages for the Blue, Silver and
        /// Office2007Silver themes; any other theme leaves the current colours.
        /// </summary>
        private void SetThemedBackColorForTabs()
        {
            switch (UIEnvironment.VisualStyle.Theme) {
                case Theme.Blue:
                    tabPage1.BackColor = Color.FromArgb(213, 228, 242);
                    tabPage2.BackColor = Color.FromArgb(213, 228, 242);
                    tabPage3.BackColor = Color.FromArgb(213, 228, 242);
                    break;
                case Theme.Silver:
                    tabPage1.BackColor = Color.FromArgb(235, 235, 235);
                    tabPage2.BackColor = Color.FromArgb(235, 235, 235);
                    tabPage3.BackColor = Color.FromArgb(235, 235, 235);
                    break;
                case Theme.Office2007Silver:
                    tabPage1.BackColor = Color.FromArgb(238, 238, 244);
                    tabPage2.BackColor = Color.FromArgb(238, 238, 244);
                    tabPage3.BackColor = Color.FromArgb(238, 238, 244);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills captions, labels and tooltips from the resource strings; offset and angle labels
        /// carry the active length or angle unit name, while lead labels use the fixed millimetre
        /// suffix.
        /// </summary>
        private void SetLabelTexts()
        {
            this.Caption = ResManager.GetString("PathEdge_DlgCaption");

            label8.Text = ResManager.GetString("PathEdge_RotationAoundX");
            checkBoxInvertNormal.Text = ResManager.GetString("PathEdge_InvertNormal");

            groupBox1.Text = ResManager.GetString("PathEdge_ApprParam");
            label2.Text = ResManager.GetString("PathEdge_MaxLinDist");
            label10.Text = ResManager.GetString("PathEdge_MaxCircDist");
            label11.Text = ResManager.GetString("PathEdge_CornerApprDist");
            label7.Text = ResManager.GetString("PathEdge_MaxRadius");
            label5.Text = ResManager.GetString("PathEdge_MinDist");
            label6.Text = ResManager.GetString("PathEdge_ChordDev");
            linear.Text = ResManager.GetString("PathEdge_Linear");
            circular.Text = ResManager.GetString("PathEdge_Circular");
            constant.Text = ResManager.GetString("PathEdge_Constant");

            button2.Text = ResManager.GetString("COMMAND_BUTTON_TEXT_CANCEL");
            chkBtnShowPoint.Text = ResManager.GetString("PathEdge_ShowPoint");

            m_chkSkipGap.Text = ResManager.GetString("PathEdge_SkipGap");
            m_grpChainingEdges.Text = ResManager.GetString("PathEdge_ChainingEdges");

            m_grpRCS.Text = ResManager.GetString("PathEdge_RCS");

            m_ToolTip.SetToolTip(m_btnReverse, ResManager.GetString("Tooltip_Path_ReversePath"));
            m_ToolTip.SetToolTip(m_btnTangentSelect, ResManager.GetString("Tooltip_Path_TangentSelect"));
            m_ToolTip.SetToolTip(m_btnLoopSelect, ResManager.GetString("Tooltip_Path_LoopSelect"));
            m_ToolTip.SetToolTip(m_btnRemoveLast, ResManager.GetString("Tooltip_Path_RemoveLastEdge"));
            m_ToolTip.SetToolTip(m_btnRemoveAll, ResManager.GetString("Tooltip_Path_RemoveAllEdges"));
            m_ToolTip.SetToolTip(m_btnEndPoint, ResManager.GetString("Tooltip_Path_SetEndPointInfo"));
            m_ToolTip.SetToolTip(m_chkSkipGap, ResManager.GetString("Tooltip_Path_SkipGap"));

            m_grpLeadData.Text = ResManager.GetString("ShapeData_LeadData");
            m_chkLeadIn.Text = ResManager.GetString("PathEdge_LeadIn");
            m_chkLeadOut.Text = ResManager.GetString("PathEdge_LeadOut");

            m_lblInType.Text = ResManager.GetString("ArcProcess_Type");
            m_lblOutType.Text = ResManager.GetString("ArcProcess_Type");
            m_lblInDist.Text = ResManager.GetString("TextDistance") + _lengthUnitSuffix;
            m_lblOutDist.Text = ResManager.GetString("TextDistance") + _lengthUnitSuffix;
            m_lblOverLap.Text = ResManager.GetString("TextOverlap") + _lengthUnitSuffix;
            m_lblMaterialSide.Text = ResManager.GetString("PathEdge_MaterialSide");
            m_chkDisplayMaterialSide.Text = ResManager.GetString("PathEdge_Display");

            m_grpAxisConfig.Text = ResManager.GetString("PathEdge_AxisConfig");
            m_lblAxisConfigType.Text = ResManager.GetString("ArcProcess_Type");
            m_chkUserOrientDisplay.Text = ResManager.GetString("PathEdge_Display");

            m_grpTargetSetting.Text = ResManager.GetString("TextTargetSettings");
            m_btnCreateInst.Text = ResManager.GetString("PathEdge_CreateInst");
            m_lblCutName.Text = ResManager.GetString("TextSeamName");
            m_lblProcess.Text = ResManager.GetString("Label_ProcessTemplate");
            m_lblTool.Text = ResManager.GetString("Label_Tool");
            m_lblWorkObj.Text = ResManager.GetString("Label_WorkObject");
            m_chkUseTargetSetting.Text = ResManager.GetString("Text_UseTargetSettings");
            m_chkModifyApproach.Text = ResManager.GetString("Label_ModifyApproach") + ", " + ResManager.GetString("Label_Text_OFFSET_XYZ") + " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
            m_chkModifyDepart.Text = ResManager.GetString("Label_ModifyDepart") + " , " + ResManager.GetString("Label_Text_OFFSET_XYZ") + " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
            m_numTextArrayOffset.LabelText = ResManager.GetString("Label_Text_OFFSET_XYZ") + " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
            m_lblToolAngle.Text = ResManager.GetString("Label_Text_ANGLE_XYS") + " (" + Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")";
            m_ToolTip.SetToolTip(m_sldWorkAngle, ResManager.GetString("Tooltip_SLIDER_ANGLE_X") + " (" + Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")");
            m_ToolTip.SetToolTip(m_sldTravelAngle, ResManager.GetString("Tooltip_SLIDER_ANGLE_Y") + " (" + Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")");
            m_ToolTip.SetToolTip(m_sldSpinAngle, ResManager.GetString("Tooltip_SLIDER_ANGLE_Z") + " (" + Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")");
        }

        private void PathFromEdge_Apply(object sender, EventArgs e)
        {

            return;
        }

        /// <summary>
        /// Clear button: drops all rows and segments and resets the point total; start and end
        /// percentages are kept.
        /// </summary>
        private void PathFromEdge_Clear(object sender, EventArgs e)
        {
            listBoxEdges.Items.Clear();

            _segments.Clear();
            _TotalPointCount = 0;
        }

        // May be used for hooking up events that are specific for this control but not always when using the RobotStudio Addin service
        private void PathFromEdge_Activate(object sender, EventArgs e)
        {
            // Same hookup as in the constructor, run again each time the tool is activated.
            UpdatePicker(GraphicControl.ActiveGraphicControl);
            GraphicControl.ActiveGraphicControlChanged += new EventHandler(GraphicControl_ActiveGraphicControlChanged);
            // The constructor has hooked the pick already; it is unhooked first so that a click is
            // handled once.
            GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
            GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick);
            GraphicPicker.GraphicPickPreview += new GraphicPickEventHandler(GraphicPicker_GraphicPickPreview);
        }

        // May be used to unhook things in the other Activate event when using the RobotStudio Addin service
        private void PathFromEdge_Deactivate(object sender, EventArgs e)
        {
            // Unhooks graphics events, hands the picker back, drops all segments, closes the
            // orientation form, removes both indicators and enables the related tool windows
            // again.
            GraphicControl.ActiveGraphicControlChanged -= GraphicControl_ActiveGraphicControlChanged;
            GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
            GraphicPicker.GraphicPickPreview -= GraphicPicker_GraphicPickPreview;
            UpdatePicker(null);

            _segments.Clear();
            _TotalPointCount = 0;

            if(FormDefineOrient != null)
                FormDefineOrient.Close();
            RemoveMaterialSideIndicator();
            RemoveUserOrientGeometry();

            SetRelatedToolWindowStatus(true);
        }

        private void GraphicControl_ActiveGraphicControlChanged(object sender, EventArgs e)
        {
            UpdatePicker(GraphicControl.ActiveGraphicControl);
        }

        /// <summary>
        /// Puts the old control's picker back to the RobotStudio selection preview option, then
        /// sets the new one to pick faces with snapping to vertices and points and with preview on.
        /// A null gc only restores the old picker.
        /// </summary>
        private void UpdatePicker(GraphicControl gc)
        {
            GraphicPicker picker = null != _activeGC ? _activeGC.Picker : null;
            // reset the current active gc to previous settings (not needed for graphic picker)
            if (null != picker)
                picker.SelectionPreview = (bool)Options.GetValue("RobotStudio", "Graphics.SelectionPreview");

            // set the new active gc
            _activeGC = gc;

            picker = null != _activeGC ? _activeGC.Picker : null;
            // configure the graphic picker
            if (null != picker) {
                picker.SelectionMode = SelectionModes.Faces;
                picker.SnapMode = SnapMode.Vertices | SnapMode.Points;
                picker.SelectionPreview = true;
            }
        }


        /// <summary>
        /// When exactly one segment exists, pick previews restore its direction to the value
        /// remembered in _IsEdgeOriginalReverse.
        /// </summary>
        private bool _EnableEnhancePreview;
        private bool _IsEdgeOriginalReverse;

        /// <summary>
        /// Shows what a click would do without changing the path: a start or end position in
        /// start/end mode, otherwise the edge of the face under the cursor, or nothing when no face
        /// is hit.
        /// </summary>
        private void GraphicPicker_GraphicPickPreview(object sender, GraphicPickEventArgs e)
        {
            if(_DisabledPick)
                return;

            // With one segment the first preview remembers its Reversed flag; later previews reset
            // the flag if it no longer matches and redraw the segment, so previewing leaves that
            // segment's direction as it was. Any other count forgets the remembered value.
            if(_segments.Count != 1) {
                _EnableEnhancePreview = false;
            } else {
                if(!_EnableEnhancePreview) {
                    _EnableEnhancePreview = true;
                    _IsEdgeOriginalReverse = _segments.GetSegement(0).Reversed;
                }
                var pathSegment = _segments.GetSegement(0);
                if(pathSegment.Reversed != _IsEdgeOriginalReverse) {
                    pathSegment.Reversed = _IsEdgeOriginalReverse;
                    pathSegment.Clear();
                    pathSegment.Draw(chkBtnShowPoint.Checked);
                }
            }

            if (_selectStart || _selectEnd)
            {
                _segments.PreviewStartEnd(e.PickedPosition, _selectStart);
                return;
            }

            Face face = e.PickedObject as Face;
            if (null != face)
            {
                // as we pick a face we use the _RotationAroundPath_X instead
                _segments.EnableGap = m_chkSkipGap.Checked;
                // Gap skipping and the preview flag are switched on only for this call and turned
                // off right after, so later AddSegment calls see their normal values.
                _segments.IsInPreview = true;
                _segments.Preview(face, e.PickedPosition, _RotationAroundPath_X);
                _segments.IsInPreview = false;
                _segments.EnableGap = false;
            }
            else
                _segments.ClearPreview();   
        }

        /// <summary>
        /// Handles a click in the graphics. Start or end mode stores the picked position as a
        /// percentage and rebuilds the list; otherwise a face click sets the reference surface or
        /// appends the face's edge as a new segment. The wait cursor is shown throughout.
        /// </summary>
        private void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            if (_DisabledPick)
                return;

            Cursor.Current = Cursors.WaitCursor;
            if (_selectStart)
            {
                // _BlockControls stays true while UpdateEndPointPercent clears and rebuilds the
                // list, so the selection handler does not run from that.
                _BlockControls = true;
                double percentPos;
                _segments.PickStartPosition(e.PickedPosition, out percentPos);
                _selectStart = false;

                _percentStartPos = percentPos;
                UpdateEndPointPercent(eEndPointUpdateType.UpdateStart);
                _BlockControls = false;
                UpdateButtonState();
                Cursor.Current = Cursors.Default;
                return;
            }
            if (_selectEnd)
            {
                _BlockControls = true;
                double percentPos;
                _segments.PickEndPosition(e.PickedPosition, out percentPos);
                _selectEnd = false;

                _percentEndPos = percentPos;
                UpdateEndPointPercent(eEndPointUpdateType.UpdateEnd);
                _BlockControls = false;
                UpdateButtonState();
                Cursor.Current = Cursors.Default;
                return;
            }

            Face face = e.PickedObject as Face;

            if (null != face)
            {
                if (_SelectFace)
                {
                    // The part is found three parent levels above the face.
                    Part part = face.Parent.Parent.Parent as Part;
                    _SelectFace = false;
                    _segments.SetReferenceSurface(face, part);
                    _segments.UseReferenceSurface = true;
                    _segments.UpdateGraphics();
                }
                else
                {
                    Vector3 center = Vector3.ZeroVector;
                    string name = string.Empty;
                    int pointCount = 0;
                    // The current radio buttons decide how the new edge is approximated.
                    _segments.Circular = circular.Checked;
                    _segments.ConstantLength = constant.Checked;
                    _segments.EnableGap = this.m_chkSkipGap.Checked;

                    // On success the row is added, every graphic window centres on the returned
                    // point, tangent and loop selection become available, and the skip gap box is
                    // cleared so gap skipping applies to one pick only.
                    if (_segments.AddSegment(face, e.PickedPosition, out name, out pointCount, out center, _RotationAroundPath_X))
                    {
                        AddToEdgeList(name, pointCount);
                        SetViewCenter(center);

                        this.m_btnTangentSelect.Enabled = true;
                        this.m_btnLoopSelect.Enabled = true;

                        m_chkSkipGap.Checked = false;
                    }
                    _segments.EnableGap = false;
                }
                // highlight the just added 
                HightlightSelectedSegment();
            }
            _BlockControls = false;
            UpdateButtonState();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns m with its x axis along the bisector of v1 and v2, its z kept as near the old z
        /// as possible and y completing the frame. Example: v1 (1,0,0), v2 (0,1,0) and z (0,0,1)
        /// give x (0.707,0.707,0), y (-0.707,0.707,0), z (0,0,1). When the new x lies along the old
        /// z, m is returned unchanged.
        /// </summary>
        private Matrix4 UpdatedMatrix(Matrix4 m, Vector3 v1, Vector3 v2)
        {
            v1.Normalize();
            v2.Normalize();

            Vector3 newX = v1 + v2;
            newX.Normalize();

            Vector3 newZ = new Vector3(m.z);

            Vector3 newY = newZ.Cross(newX);
            if (newY == Vector3.ZeroVector)
            {
                return m;
            }

            newY.Normalize();

            newZ = newX.Cross(newY);

            if (newZ == Vector3.ZeroVector)
            {
                return m;
            }

            newZ.Normalize();
            return new Matrix4(newX, newY, newZ, m.Translation);
        }

        /// <summary>
        /// Builds the path file from the generated point matrices: inserts corner approach points,
        /// adds lead and overlap points, then emits a linear instruction per Linear point and a
        /// circular one per via/circle pair. Returns null when there are no points or no active
        /// work object; on an exception it logs and rethrows.
        /// </summary>
        private PpPathFile GetPathFile(List<Matrix4> matrixArray, List<PathGenerator.PointType> matrixTypeArray)
        {
            if (matrixArray.Count == 0) // no Matrices
            {
                return null;
            }

            Station StationRoot = Project.ActiveProject as Station;

            RsWorkObject workObject = StationRoot.ActiveTask.ActiveWorkObject;

            if (workObject == null) // No active workobject: Illegal state because all tasks in unsynced project has active workobject wobj0
            {
                return null;
            }
            var pathFile = new PpPathFile();

            RsTask task = workObject.Parent as RsTask;

            // start adding update of tool and workobject here
            foreach (RsToolData tool in task.FindDataDeclarationsByType(typeof(RsToolData)))
            {
                if (tool.Name == (string)m_cmbTool.SelectedItem)
                {
                    StationRoot.ActiveTask.ActiveTool = tool;
                    break;
                }
            }

            foreach (RsWorkObject wobj in task.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
                if (wobj.Name == (string)m_cmbWorkObj.SelectedItem)
                {
                    StationRoot.ActiveTask.ActiveWorkObject = wobj;
                    workObject = wobj;
                    break;
                }
            }
            // end of updating tool and workobject

            int approachVectorAssociation = (int)Options.GetValue("RobotStudio", "Mechanism.ApproachVector");
            int travelVectorAssociation = (int)Options.GetValue("RobotStudio", "Mechanism.TravelVector");

            RsToolData activeTool = task.ActiveTool;

            int totalPoint = 0;
            Cursor.Current = Cursors.WaitCursor;
            List<Matrix4> realMatrixArray = new List<Matrix4>();
            List<PathGenerator.PointType> realMatrixTypeArray = new List<PathGenerator.PointType>();
            // The first point is copied as is. Each later point i is compared with its neighbours:
            // vec is the incoming step, prevVector the outgoing step, expectedAngle the turn at
            // point i and prevAngle the turn found at point i-1 in the previous pass.
            try
            {
                realMatrixArray.Add(matrixArray[0]);
                realMatrixTypeArray.Add(matrixTypeArray[0]);
                if (matrixArray.Count > 1)
                {
                    double prevAngle = 0;
                    double expectedAngle = 0.0;
                    Vector3 prevVector, vec;
                    for (int i = 1; i < matrixArray.Count; i++)
                    {
                        vec = matrixArray[i].Translation - matrixArray[i - 1].Translation;
                        // A corner distance of zero copies every point unchanged.
                        if (_segments.CornerApprDistance == 0)
                        {
                            realMatrixArray.Add(matrixArray[i]);
                            realMatrixTypeArray.Add(matrixTypeArray[i]);
                            continue;
                        }

                        if (i < matrixArray.Count - 1)
                        {
                            prevVector = matrixArray[i + 1].Translation - matrixArray[i].Translation;
                            expectedAngle = vec.Angle(prevVector);
                            // Inside a run of linear points, extra points are placed
                            // CornerApprDistance away from sharp corners. Example: threshold 10
                            // degrees, corner distance 0.015 m, a 0.1 m step with 90 degree turns
                            // at both ends: since 0.1 > 0.045, points are added 0.015 m after the
                            // previous corner and 0.015 m before this one.
                            if (matrixTypeArray[i - 1] == PathGenerator.PointType.Linear &&
                                matrixTypeArray[i] == PathGenerator.PointType.Linear &&
                                matrixTypeArray[i + 1] == PathGenerator.PointType.Linear)
                            {
                                if (expectedAngle > _MaxAngleForReorient * 3.141592653589793 / 180.0 &&
                                    prevAngle > _MaxAngleForReorient * 3.141592653589793 / 180.0 &&
                                    vec.Length() > 3 * _segments.CornerApprDistance)
                                {
                                    //split to 3seg
                                    Matrix4 m11 = matrixArray[i - 1];
                                    vec.Normalize();
                                    m11.Translation = matrixArray[i - 1].Translation + vec * _segments.CornerApprDistance;
                                    realMatrixArray.Add(UpdatedMatrix(m11, vec, vec));
                                    realMatrixTypeArray.Add(matrixTypeArray[i]);
                                    m11.Translation = matrixArray[i].Translation - vec * _segments.CornerApprDistance;
                                    realMatrixArray.Add(UpdatedMatrix(m11, vec, vec));
                                    realMatrixTypeArray.Add(matrixTypeArray[i]);                                    
                                }
                                else if (prevAngle > _MaxAngleForReorient * 3.141592653589793 / 180.0 &&
                                    vec.Length() > 2 * _segments.CornerApprDistance)
                                {
                                    // Only the corner at the previous point is sharp, and the step
                                    // is longer than twice the corner distance: one point is added
                                    // just after it, oriented along the step.
                                    Matrix4 m11 = realMatrixArray[realMatrixArray.Count - 1];
                                    vec.Normalize();
                                    m11.Translation = matrixArray[i - 1].Translation + vec * _segments.CornerApprDistance;
                                    realMatrixArray.Add(UpdatedMatrix(m11, vec, vec));
                                    realMatrixTypeArray.Add(matrixTypeArray[i]);
                                }
                                else if (expectedAngle > _MaxAngleForReorient * 3.141592653589793 / 180.0 &&
                                    vec.Length() > 2 * _segments.CornerApprDistance)
                                {
                                    // Only the corner at this point is sharp: one point is added
                                    // just before it, oriented along the step.
                                    Matrix4 m11 = matrixArray[i - 1];
                                    vec.Normalize();
                                    m11.Translation = matrixArray[i].Translation - vec * _segments.CornerApprDistance;
                                    realMatrixArray.Add(UpdatedMatrix(m11, vec, vec));
                                    realMatrixTypeArray.Add(matrixTypeArray[i]);
                                }

                                // The corner point itself takes an x axis halfway between the
                                // incoming and outgoing directions.
                                realMatrixArray.Add(UpdatedMatrix(matrixArray[i], vec, prevVector));
                                realMatrixTypeArray.Add(matrixTypeArray[i]);
                            }
                            else
                            {
                                // Next to circular points only a point after a sharp previous
                                // linear corner is added; the point itself keeps its orientation.
                                if (matrixTypeArray[i - 1] == PathGenerator.PointType.Linear &&
                                    prevAngle > _MaxAngleForReorient * 3.141592653589793 / 180.0 &&
                                    vec.Length() > 2 * _segments.CornerApprDistance)
                                {
                                    Matrix4 m11 = UpdatedMatrix(matrixArray[i], vec, vec);
                                    vec.Normalize();
                                    m11.Translation = matrixArray[i - 1].Translation + vec * _segments.CornerApprDistance;
                                    realMatrixArray.Add(UpdatedMatrix(m11, vec, vec));
                                    realMatrixTypeArray.Add(matrixTypeArray[i]);
                                }
                                realMatrixArray.Add(matrixArray[i]);
                                realMatrixTypeArray.Add(matrixTypeArray[i]);
                            }
                        }
                        else
                        {
                            // The last point keeps its orientation if it ends an arc; a linear
                            // last point gets its x along the final step and may get a point just
                            // after a sharp previous corner.
                            if (matrixTypeArray[i] == PathGenerator.PointType.CirclePoint)
                            {
                                realMatrixArray.Add(matrixArray[i]);
                                realMatrixTypeArray.Add(matrixTypeArray[i]);
                            }
                            else
                            {
                                Matrix4 newMatrix = UpdatedMatrix(matrixArray[i], vec, vec);
                                if (matrixTypeArray[i - 1] == PathGenerator.PointType.Linear &&
                                    prevAngle > _MaxAngleForReorient * 3.141592653589793 / 180.0 &&
                                    vec.Length() > 2 * _segments.CornerApprDistance)
                                {
                                    Matrix4 m11 = newMatrix;
                                    vec.Normalize();
                                    m11.Translation = matrixArray[i - 1].Translation + vec * _segments.CornerApprDistance;
                                    realMatrixArray.Add(UpdatedMatrix(m11, vec, vec));
                                    realMatrixTypeArray.Add(matrixTypeArray[i]);
                                }
                                realMatrixArray.Add(newMatrix);
                                realMatrixTypeArray.Add(matrixTypeArray[i]);
                            }
                        }
                        prevAngle = expectedAngle;
                    }
                }
                // Lead-in, overlap and lead-out points are added after the corner points so they
                // are not treated as corners.
                InsertLeadInLeadOutData(ref realMatrixArray, ref realMatrixTypeArray);

                Matrix4 startCircleVia = Matrix4.Identity;
                Matrix4 m;
                PathGenerator.PointType prevType = PathGenerator.PointType.Undefined;
                for (int i = 0; i < realMatrixArray.Count; i++)
                {
                    // First point gets 32, last 128 and every other one 64; these equal ProcStart,
                    // ProcEnd and ProcVia in e_InstructionType.
                    int option = 64;
                    if (i == 0)
                    {
                        option = 32;
                    }
                    else if (i == realMatrixArray.Count - 1)
                    {
                        option = 128;
                    }

                    m = realMatrixArray[i];
                    PathGenerator.PointType matrixType = realMatrixTypeArray[i];
                    if (matrixType == PathGenerator.PointType.Linear)
                    {
                        pathFile.XmlRapidDescription.AddLinInstruction(activeTool.Name, workObject.Name, m, option);
                    }
                    else if (matrixType ==PathGenerator.PointType.CircleViaPoint)
                    {
                        // A via point only remembers its matrix; the following circle point emits
                        // the circular instruction with it. A circle point not preceded by a via
                        // point produces nothing.
                        startCircleVia = m;
                    }
                    else if (matrixType == PathGenerator.PointType.CirclePoint &&
                        prevType == PathGenerator.PointType.CircleViaPoint)
                    {
                        pathFile.XmlRapidDescription.AddCircInstruction(activeTool.Name, workObject.Name, startCircleVia, m, option);
                        totalPoint += 2;
                    }
                    prevType = matrixType;
                }
            }
            catch (Exception ex)
            {
                pathFile = null;
                PpHelper.OutputLog(ex.Message, "GenerateTargetsAndPath", ex.StackTrace, LogMessageSeverity.Error);
                throw;
            }
            finally
            {
			    Cursor.Current = Cursors.Default;
            }
            return pathFile;
        }

        /// <summary>
        /// Writes the generated path file to FileName, or nothing when GetPathFile returns null.
        /// </summary>
        private void GenerateDataFile(List<Matrix4> matrixArray, List<PathGenerator.PointType> matrixTypeArray, string FileName)
        {
            var pathFile = GetPathFile(matrixArray, matrixTypeArray);
            if (null == pathFile)
                return;
            pathFile.Save(FileName);
        }

        private int _PreviousSelectedPageIndex;
        /// <summary>
        /// Tabs 2 and 3 need at least one segment; otherwise the first tab is selected again with a
        /// warning. Forcing the index raises this event again, and that call returns at the first
        /// check because the stored index is still the first tab. Leaving the first tab also blocks
        /// picking and switches indicators: material side on tab 2, tool orientation on tab 3.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_PreviousSelectedPageIndex == m_tabControl.SelectedIndex) {
                return;
            }
            if (m_tabControl.SelectedIndex != 0) {
                if(_segments.Count == 0) {
                    m_tabControl.SelectedIndex = 0;
                    MessageBox.Show(ResManager.GetString("MSG_SelectEdge"), this.Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                _DisabledPick = true;
                if (m_tabControl.SelectedIndex == 1) {
                    ShowMaterialSideIndicator();
                    RemoveUserOrientGeometry();
                } else {
                    RemoveMaterialSideIndicator();
                    ShowUserOrientGeometry();
                }
            } else {
                _DisabledPick = false;
                RemoveMaterialSideIndicator();
                RemoveUserOrientGeometry();
            }
            _PreviousSelectedPageIndex = m_tabControl.SelectedIndex;
        }

        /// <summary>
        /// Resets the selection buttons and, when the path view shows an active path item, makes
        /// its task and procedure active, proposes a free cut name and fills the tool, work object
        /// and template lists. Controls that need that item are enabled only then. Lead, overlap,
        /// material side and axis lists then get their defaults.
        /// </summary>
        private void ActivatePathGeneratationTabPage()
        {
            this.m_btnLoopSelect.Enabled = false;
            this.m_btnTangentSelect.Enabled = false;
            this.m_chkSkipGap.Checked = false;

            bool state = false;
            if (MainClass.PathViewToolWindow.Visible) {
                ItemListView view = (MainClass.PathViewToolWindow.Control as PathView).ItemLists.ActiveView;
                if(null != view && null != view.ActivePathItem) {
                    state = true;
                    Station StationRoot = Project.ActiveProject as Station;
                    _Task = StationRoot.Irc5Controllers[view.ControllerIndex].Tasks[view.TaskIndex];
                    StationRoot.ActiveTask = _Task;
                    LgTask LogicTask = new LgTask(_Task);// active task

                    PathItem item = view.ActivePathItem;
                    LgPath pathLogic = new LgPath(item.PathProcedure);
                    StationRoot.ActiveTask.ActivePathProcedure = item.PathProcedure;

                    // A taken name gets a numbered suffix: if "S" and "S_1" exist the proposal
                    // becomes "S_2".
                    string autoGenName = pathLogic.GetSeamNameNextSeam(item.InstructionIndex);
                    string name = autoGenName;
                    List<string> cutNameList = pathLogic.GetAllCutNames();
                    int idx = 1;
                    while (cutNameList.Contains(name)) {
                        name = autoGenName + "_" + idx.ToString();
                        idx++;
                    }

                    // set default cut name
                    m_txtCutName.Text = name;

                    // Populate tool and work object combo boxes
                    UpdateToolAndWorkObjectList(view);

                    // Populate active process template combo box
                    UpdateProcessTemplates(view);
                }
            }
            m_txtCutName.Enabled = state;
            m_cmbActiveProcess.Enabled = state;
            m_cmbTool.Enabled = state;
            m_cmbWorkObj.Enabled = state;
            m_btnCreateInst.Enabled = state;
            m_btnShowProcessInfo.Enabled = state;
            this.m_chkUseTargetSetting.Enabled = state;
            this.m_grpTargetSetting.Enabled = state;
            
            // Configure Lead In
            string textLinear = ResManager.GetString("PathEdge_Linear");
            string textCircular = ResManager.GetString("PathEdge_Circular");
            // Both lead types start linear at 110 degrees and 3 mm, switched off; overlap 3 mm;
            // material side along negative Y.
            m_cmbInType.Items.Add(textLinear);
            m_cmbInType.Items.Add(textCircular);
            m_cmbInType.SelectedIndex = 0;
            m_numInAng.Value = 110;
            m_numInDist.Value = 3;
            m_chkLeadIn.Checked = false;
            m_grpLeadIn.Enabled = false;
            // Configure Lead Out
            m_cmbOutType.Items.Add(textLinear);
            m_cmbOutType.Items.Add(textCircular);
            m_cmbOutType.SelectedIndex = 0;
            m_numOutAng.Value = 110;
            m_numOutDist.Value = 3;
            m_chkLeadOut.Checked = false;
            m_grpLeadOut.Enabled = false;
            // Configure OverLap
            m_numOverLap.Value = 3;

            // Configure Material Side
            string textYPosAxis = ResManager.GetString("TextAlongYPosAxis");
            string textYNegAxis = ResManager.GetString("TextAlongYNegAxis");
            m_cmbMaterialSide.Items.Add(textYPosAxis);
            m_cmbMaterialSide.Items.Add(textYNegAxis);
            m_cmbMaterialSide.SelectedIndex = 1;

            // Configure Axis Orient Type
            m_cmbAxisConfigType.Items.Add(ResManager.GetString("PathEdge_AxisConfig_FollowToolPath"));
            m_cmbAxisConfigType.Items.Add(ResManager.GetString("PathEdge_AxisConfig_FixedOrient"));
            m_cmbAxisConfigType.Items.Add(ResManager.GetString("PathEdge_AxisConfig_SphericalInterp"));
            m_cmbAxisConfigType.SelectedIndex = 0;
        }

        /// <summary>
        /// Copies every control value into _PathGenData. Segment type uses 1 linear, 0 circular and
        /// 2 constant, the same values SetRadioButtonState reads; SubType 0 means the first radio
        /// button.
        /// </summary>
        private void GetPathGenerateData()
        {
            _PathGenData.Version = 1;

            _PathGenData.InterpInfo.RotateAngleX = (double)numericBasePlateRotation.Value;
            _PathGenData.InterpInfo.StartInFirst = _percentStartPos;
            _PathGenData.InterpInfo.EndInLast = _percentEndPos;
            _PathGenData.InterpInfo.LinearMaxDist = (double)this.numericMaxDist.Value;
            _PathGenData.InterpInfo.CornerDist = (double)this.numericCornerAppDist.Value;
            _PathGenData.InterpInfo.MinDist = (double)this.numericMinDist.Value;
            _PathGenData.InterpInfo.CircularMaxDist = (double)this.numericMaxCircDist.Value;
            _PathGenData.InterpInfo.MaxRadius = (double)this.numericRadius.Value;
            _PathGenData.InterpInfo.ChordDist = (double)this.numericMinAngle.Value;

            if(linear.Checked)
                _PathGenData.InterpInfo.LastUsedSegmentType = 1;
            else if(circular.Checked)
                _PathGenData.InterpInfo.LastUsedSegmentType = 0;
            else
                _PathGenData.InterpInfo.LastUsedSegmentType = 2;

            _PathGenData.ConfigInfo.CutName = m_txtCutName.Text;
            _PathGenData.ConfigInfo.TemplateName = m_cmbActiveProcess.Text;
            _PathGenData.ConfigInfo.ToolName = m_cmbTool.Text;
            _PathGenData.ConfigInfo.WorkObjectName = m_cmbWorkObj.Text;
            _PathGenData.ConfigInfo.IsUseTargetSetting = m_chkUseTargetSetting.Checked;
            _PathGenData.ConfigInfo.OffsetX = m_numTextArrayOffset[0].Value;
            _PathGenData.ConfigInfo.OffsetY = m_numTextArrayOffset[1].Value;
            _PathGenData.ConfigInfo.OffsetZ = m_numTextArrayOffset[2].Value;
            _PathGenData.ConfigInfo.AngleX = m_sldWorkAngle.Value;
            _PathGenData.ConfigInfo.AngleY = m_sldTravelAngle.Value;
            _PathGenData.ConfigInfo.AngleZ = m_sldSpinAngle.Value;
            _PathGenData.ConfigInfo.IsModifyApproach = m_chkModifyApproach.Checked;
            _PathGenData.ConfigInfo.ApproachOffsetX = m_numTextArrayApproachOffset[0].Value;
            _PathGenData.ConfigInfo.ApproachOffsetY = m_numTextArrayApproachOffset[1].Value;
            _PathGenData.ConfigInfo.ApproachOffsetZ = m_numTextArrayApproachOffset[2].Value;
            _PathGenData.ConfigInfo.IsModifyDepart = m_chkModifyDepart.Checked;
            _PathGenData.ConfigInfo.ModifyOffsetX = m_numTextArrayDepartOffset[0].Value;
            _PathGenData.ConfigInfo.ModifyOffsetY = m_numTextArrayDepartOffset[1].Value;
            _PathGenData.ConfigInfo.ModifyOffsetZ = m_numTextArrayDepartOffset[2].Value;

            _PathGenData.LeadInfo.LeadInAngleOrRadius = (double)m_numInAng.Value;
            _PathGenData.LeadInfo.LeadInDistance = (double)m_numInDist.Value;
            _PathGenData.LeadInfo.LeadInType = m_cmbInType.SelectedIndex;
            _PathGenData.LeadInfo.SetLeadIn = m_chkLeadIn.Checked;
            _PathGenData.LeadInfo.LeadOutAngleOrRadius = (double)m_numOutAng.Value;
            _PathGenData.LeadInfo.LeadOutDistance = (double)m_numOutDist.Value;
            _PathGenData.LeadInfo.LeadOutType = m_cmbOutType.SelectedIndex;
            _PathGenData.LeadInfo.SetLeadOut = m_chkLeadOut.Checked;
            _PathGenData.LeadInfo.OverLap = (double)m_numOverLap.Value;
            _PathGenData.LeadInfo.MaterialSide = m_cmbMaterialSide.SelectedIndex;

            _PathGenData.AxisConfigInfo.AxisConfigType = m_cmbAxisConfigType.SelectedIndex;
            _PathGenData.AxisConfigInfo.SubType = m_radFixedOrientFirstPt.Checked ? 0 : 1;
            // A user orientation is stored only in fixed orientation mode (second combo item) with
            // the user radio button checked; otherwise identity is stored.
            if (m_cmbAxisConfigType.SelectedIndex == 1) {
                _PathGenData.AxisConfigInfo.IsSetDefOrientation = m_radFixedOrientUser.Checked;
                _PathGenData.AxisConfigInfo.UserDefOrientation = m_radFixedOrientUser.Checked ? DefOrient : Matrix4.Identity;
            } else {
                _PathGenData.AxisConfigInfo.IsSetDefOrientation = false;
                _PathGenData.AxisConfigInfo.UserDefOrientation = Matrix4.Identity;
            }

            _PathGenData.AxisConfigInfo.ToolRorationAngle = 0.0;
        }

        /// <summary>
        /// Puts stored settings back into the controls. Events raised by these assignments run
        /// their handlers, except the radio buttons, which are set under _BlockControls so the
        /// segments' approximation stays untouched.
        /// </summary>
        private void SetPathGenerateData(PathGenerateData pathData)
        {
            numericBasePlateRotation.Value = (decimal)pathData.InterpInfo.RotateAngleX;
            _percentStartPos = pathData.InterpInfo.StartInFirst;
            _percentEndPos = pathData.InterpInfo.EndInLast;
            this.numericMaxDist.Value = (decimal)pathData.InterpInfo.LinearMaxDist;
            this.numericCornerAppDist.Value = (decimal)pathData.InterpInfo.CornerDist;
            this.numericMinDist.Value = (decimal)pathData.InterpInfo.MinDist;
            this.numericMaxCircDist.Value = (decimal)pathData.InterpInfo.CircularMaxDist;
            this.numericRadius.Value = (decimal)pathData.InterpInfo.MaxRadius;
            this.numericMinAngle.Value = (decimal)pathData.InterpInfo.ChordDist;
            var blockControl = _BlockControls;
            _BlockControls = true;
            SetRadioButtonState(pathData.InterpInfo.LastUsedSegmentType);
            _BlockControls = blockControl;

            m_txtCutName.Text = pathData.ConfigInfo.CutName;
            m_cmbActiveProcess.Text = pathData.ConfigInfo.TemplateName;
            m_cmbTool.Text = pathData.ConfigInfo.ToolName;
            m_cmbWorkObj.Text = pathData.ConfigInfo.WorkObjectName;
            m_chkUseTargetSetting.Checked = pathData.ConfigInfo.IsUseTargetSetting;
            m_numTextArrayOffset[0].Value = pathData.ConfigInfo.OffsetX;
            m_numTextArrayOffset[1].Value = pathData.ConfigInfo.OffsetY;
            m_numTextArrayOffset[2].Value = pathData.ConfigInfo.OffsetZ;
            m_sldWorkAngle.Value = pathData.ConfigInfo.AngleX;
            m_sldTravelAngle.Value = pathData.ConfigInfo.AngleY;
            m_sldSpinAngle.Value = pathData.ConfigInfo.AngleZ;
            m_chkModifyApproach.Checked = pathData.ConfigInfo.IsModifyApproach;
            m_numTextArrayApproachOffset[0].Value = pathData.ConfigInfo.ApproachOffsetX;
            m_numTextArrayApproachOffset[1].Value = pathData.ConfigInfo.ApproachOffsetY;
            m_numTextArrayApproachOffset[2].Value = pathData.ConfigInfo.ApproachOffsetZ;
            m_chkModifyDepart.Checked = pathData.ConfigInfo.IsModifyDepart;
            m_numTextArrayDepartOffset[0].Value = pathData.ConfigInfo.ModifyOffsetX;
            m_numTextArrayDepartOffset[1].Value = pathData.ConfigInfo.ModifyOffsetY;
            m_numTextArrayDepartOffset[2].Value = pathData.ConfigInfo.ModifyOffsetZ;

            // Angle limits are widened to 0..180 before the stored values go in, so both an angle
            // and a radius fit; SelectLeadType then narrows them for the stored type.
            m_numInAng.Minimum = 0;
            m_numInAng.Maximum = 180;
            m_numOutAng.Minimum = 0;
            m_numOutAng.Maximum = 180;
            m_numInAng.Value = (decimal)pathData.LeadInfo.LeadInAngleOrRadius;
            m_numInDist.Value = (decimal)pathData.LeadInfo.LeadInDistance;
            m_cmbInType.SelectedIndex = pathData.LeadInfo.LeadInType;
            m_chkLeadIn.Checked = pathData.LeadInfo.SetLeadIn;
            SelectLeadType(true, m_cmbInType.SelectedIndex);
            m_numOutAng.Value = (decimal)pathData.LeadInfo.LeadOutAngleOrRadius;
            m_numOutDist.Value = (decimal)pathData.LeadInfo.LeadOutDistance;
            m_cmbOutType.SelectedIndex = pathData.LeadInfo.LeadOutType;
            m_chkLeadOut.Checked = pathData.LeadInfo.SetLeadOut;
            SelectLeadType(false, m_cmbOutType.SelectedIndex);
            m_numOverLap.Value = (decimal)pathData.LeadInfo.OverLap;
            m_cmbMaterialSide.SelectedIndex = pathData.LeadInfo.MaterialSide;

            // The combo handler runs here with the previously remembered sub choice; the radio
            // buttons are set from SubType right after, so the stored value wins.
            m_cmbAxisConfigType.SelectedIndex = pathData.AxisConfigInfo.AxisConfigType;
            _isSetDefOrient = pathData.AxisConfigInfo.IsSetDefOrientation;
            m_radFixedOrientFirstPt.Checked = pathData.AxisConfigInfo.SubType == 0 ? true : false;
            m_radFixedOrientUser.Checked = pathData.AxisConfigInfo.SubType == 1 ? true : false;
            DefOrient = pathData.AxisConfigInfo.UserDefOrientation;

            if (pathData.AxisConfigInfo.AxisConfigType == 1) {
                _prevSelectFixedOrient = pathData.AxisConfigInfo.SubType;
            } else {
                this.m_sldWorkAngle.Enabled = true;
                this.m_sldTravelAngle.Enabled = true;
                if(pathData.AxisConfigInfo.AxisConfigType == 2) {
                    _prevSelectSphericalInterp = pathData.AxisConfigInfo.SubType;
                }
            }

        }

        /// <summary>
        /// Opens the tool on an existing section: restores its settings, rebuilds the segments from
        /// the stored edges of the station (edges no longer found are skipped), applies the stored
        /// start and end percentages and rebuilds the list. Any exception is only logged.
        /// </summary>
        public void SetEditMode(PathGenerateData pathData, int firstItemIndex, int lastItemIndex)
        {
            try {
                _IsEditMode = true;

                _firstItemIndex = firstItemIndex;
                _lastItemIndex = lastItemIndex;

                this.Caption = ResManager.GetString("PathEdge_Edit_Caption");
                m_btnCreateInst.Text = ResManager.GetString("PathEdge_Regenerate_Insts");

                SetPathGenerateData(pathData);

                _orgCutNameInEditMode = pathData.ConfigInfo.CutName;

                Station StationRoot = Project.ActiveProject as Station;

                int i = 0;
                bool isLastEdge = false;
                foreach(EdgeInfo edgeInfo in pathData.EdgeList) {
                    i++;
                    isLastEdge = (i == pathData.EdgeList.Count);
                    Edge edge = EdgeInfo.GetEdge(StationRoot, edgeInfo);
                    if(null != edge) {
                        string name = string.Empty;
                        int pointCount = 0;
                        _segments.Circular = edgeInfo.IsCircular;
                        _segments.ConstantLength = edgeInfo.IsConstant;

                        if(_segments.AddSegment(edge, edgeInfo, _RotationAroundPath_X, out name, out pointCount, isLastEdge)) {
                            AddToEdgeList(name, pointCount);
                        }
                    }
                }
                if(_segments.Count > 0) {
                    _segments.SetStartPosition(_percentStartPos);
                    _segments.SetEndPosition(_percentEndPos);
                    listBoxEdges.ClearSelected();
                    UpdateEdgeList();

                    this.m_btnTangentSelect.Enabled = true;
                    this.m_btnLoopSelect.Enabled = true;
                }
            } catch(Exception e) {
                PpHelper.OutputLogDebug(e);
            }
        }

        /// <summary>
        /// Rebuilds every row from _segments, recomputes the total, reselects the rows for
        /// _preSelectedSegmentIndexList (segment index plus one) without running the selection
        /// handler, and highlights them.
        /// </summary>
        private void UpdateEdgeList()
        {
            _segments.ClearPreview();

            // Display list on screen
            listBoxEdges.Items.Clear();
            listBoxEdges.Items.Add("<Start>");
            _TotalPointCount = 0;
            for (int i = 0; i < _segments.Count; i++)
            {
                string name = _segments.GetId(i);
                int pointCount = _segments.PointCount(i);
                _TotalPointCount += pointCount;
                listBoxEdges.Items.Add(name + " PointCount: " + pointCount.ToString());
            }
            listBoxEdges.Items.Add("<End> + Total PointCount: " + _TotalPointCount.ToString());
            _BlockControls = true;
            listBoxEdges.SelectedIndices.Clear();
            foreach(int itemIndex in _preSelectedSegmentIndexList) {
                listBoxEdges.SelectedIndices.Add(itemIndex + 1);
            }
            _BlockControls = false;
            HightlightSelectedSegment();

        }

        /// <summary>
        /// Appends one row without rebuilding: the "&lt;End&gt;" row is removed, the new row added
        /// and "&lt;End&gt;" added back with the new total. Example: [Start, A 5, End 5] plus B
        /// with 3 points gives [Start, A 5, B 3, End 8].
        /// </summary>
        private void AddToEdgeList(string id, int PointCount)
        {
            if (listBoxEdges.Items.Count == 0)
            {
                listBoxEdges.Items.Add("<Start>");
            }
            else
            {
                listBoxEdges.Items.RemoveAt(listBoxEdges.Items.Count - 1);
            }
            listBoxEdges.Items.Add(id + " PointCount: " + PointCount.ToString());
            _TotalPointCount += PointCount;
            listBoxEdges.Items.Add("<End> + Total PointCount: " + _TotalPointCount.ToString());
        }

        private void UpdateButtonState()
        {
            // More than two rows means at least one segment besides "<Start>" and "<End>".
            if(listBoxEdges.Items.Count > 2) {
                this.m_btnRemoveLast.Enabled = true;
                EnableCreateButton(true);
            } else {
                this.m_btnRemoveLast.Enabled = false;
                EnableCreateButton(false);
            }
        }

        /// <summary>
        /// Creating needs edges and, as SetRelatedToolWindowStatus sets it, an active path item.
        /// </summary>
        private void EnableCreateButton(bool Enable)
        {
            // m_txtCutName.Enabled is true only when ActivatePathGeneratationTabPage found an
            // active path item.
            m_btnCreateInst.Enabled = Enable && m_txtCutName.Enabled;
        }

        /// <summary>
        /// Centres every graphic window that can take focus on Position.
        /// </summary>
        private void SetViewCenter(Vector3 Position)
        {
            //set the target center on a position in all open graphic windows
            foreach (Window window in UIEnvironment.Windows)
            {
                GraphicControl gc = window.Control as GraphicControl;
                if (null != gc)
                {
                    if(gc.CanFocus)
                        gc.ViewCenter(Position, 0.15f);
                }
            }
        }

        /// <summary>
        /// Selecting "&lt;Start&gt;" or "&lt;End&gt;" arms a start or end pick. The selected
        /// segments are highlighted and the radio buttons show their shared type; mixed types clear
        /// all three. _BlockControls prevents that display from changing the segments.
        /// </summary>
        private void listBoxEdges_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(_BlockControls)
                return;

            this._selectStart = false;
            this._selectEnd = false;
            if (listBoxEdges.SelectedIndex == 0)
                this._selectStart = true;
            else if (listBoxEdges.SelectedIndex == listBoxEdges.Items.Count - 1)
                this._selectEnd = true;

            UnHightlightSegments();
            List<int> listIndex = GetSelectedPathSegmentsIndices();

            if(listIndex.Count > 0) {
                bool isUniformState = true;
                PathSegment segment = _segments.GetSegement(listIndex[0]);
                bool preIsCircular = segment.Circular;
                bool preIsConstant = segment.Constant;
                foreach(int index in listIndex) {
                    PathSegment segm = _segments.GetSegement(index);
                    if(preIsCircular != segm.Circular) {
                        isUniformState = false;
                        break;
                    }
                    if(preIsConstant != segm.Constant) {
                        isUniformState = false;
                        break;
                    }
                }
                bool blockControls = _BlockControls;
                _BlockControls = true;
                int buttonState = -1;
                if(isUniformState) {
                    if(preIsCircular) {
                        buttonState = 0;
                    } else if(preIsConstant) {
                        buttonState = 2;
                    } else {
                        buttonState = 1;
                    }
                }
                SetRadioButtonState(buttonState);
                _BlockControls = blockControls;
            }
            HightlightSegments(listIndex, false);
            _preSelectedSegmentIndexList = listIndex;
        }

        /// <summary>
        /// 0 checks circular, 1 linear, 2 constant; any other value, such as -1 for mixed, unchecks
        /// all three.
        /// </summary>
        private void SetRadioButtonState(int val)
        {
            switch(val) {
                case 0:
                    circular.Checked = true;
                    linear.Checked = false;
                    constant.Checked = false;
                    break;
                case 1:
                    linear.Checked = true;
                    circular.Checked = false;
                    constant.Checked = false;
                    break;
                case 2:
                    constant.Checked = true;
                    linear.Checked = false;
                    circular.Checked = false;
                    break;
                default:
                    circular.Checked = false;
                    linear.Checked = false;
                    constant.Checked = false;
                    break;
            }
        }

        private void UnHightlightSegments()
        {
            _segments.UnhighlightSegments();
        }

        private void HightlightSegments(List<int> listIndex, bool bAppend)
        {
            _segments.HighlightSegments(listIndex, bAppend);
        }

        /// <summary>
        /// Highlights the segments of the selected rows only and stores their indices for later
        /// rebuilds.
        /// </summary>
        private void HightlightSelectedSegment()
        {

            UnHightlightSegments();
            List<int> listIndex = GetSelectedPathSegmentsIndices();

            HightlightSegments(listIndex, false);
            _preSelectedSegmentIndexList = listIndex;
        }

        /// <summary>
        /// Checked rotates by pi, unchecked by 0; the degree box is set to 180 or 0 under
        /// _BlockControls so its handler does not apply the rotation a second time.
        /// </summary>
        private void checkBoxInvertNormal_CheckedChanged(object sender, EventArgs e)
        {
            if(_BlockControls)
                return;
            if(checkBoxInvertNormal.Checked)
                _RotationAroundPath_X = Math.PI;
            else
                _RotationAroundPath_X = 0;

            _BlockControls = true;
            numericBasePlateRotation.Value = (decimal)Math.Round((_RotationAroundPath_X) * 180 / Math.PI);
            _segments.ApplyRotateAroundPathX(_RotationAroundPath_X);
            _BlockControls = false;
        }

        /// <summary>
        /// Degrees become radians; the invert box is checked when the magnitude is within 0.01 rad
        /// of pi, so both 180 and -180 check it and 90 clears it.
        /// </summary>
        private void numericBasePlateRotation_ValueChanged(object sender, EventArgs e)
        {
            if(_BlockControls)
                return;            
            double rotAngle = (double)numericBasePlateRotation.Value;
            _RotationAroundPath_X = (rotAngle) * Math.PI / 180;

            _BlockControls = true;
            if(Math.Abs(Math.Abs(_RotationAroundPath_X) - Math.PI) < 0.01)
                checkBoxInvertNormal.Checked = true;
            else
                checkBoxInvertNormal.Checked = false;

            _segments.ApplyRotateAroundPathX(_RotationAroundPath_X);
            _BlockControls = false;
        }

        /// <summary>
        /// Maps the stored segment indices to their places after reversal: with n segments the list
        /// has n+2 rows, giving n-1-index. Example with 4 segments: [0,2] becomes [3,1] and is
        /// reversed to [1,3]. Must run before _segments.Reverse and UpdateEdgeList.
        /// </summary>
        private void ReverseSelectedIndex()
        {
            _BlockControls = true;
            List<int> listIndex = new List<int>();
            int count = listBoxEdges.Items.Count - 1;
            foreach(int index in _preSelectedSegmentIndexList) {
                int newIndex = count - (index + 1) - 1;
                listIndex.Add(newIndex);
            }
            if(listIndex.Count > 0) {
                listIndex.Reverse();
                _preSelectedSegmentIndexList = listIndex;
            }
            _BlockControls = false;
        }

        /// <summary>
        /// Removes the last segment and rebuilds the list; tangent and loop selection stay enabled
        /// only while segments remain.
        /// </summary>
        private void m_btnRemoveLast_Click(object sender, EventArgs e)
        {
            if (listBoxEdges.Items.Count > 2)
            {
                _segments.RemoveLast();
                listBoxEdges.Items.RemoveAt(listBoxEdges.Items.Count - 2);
                UpdateEdgeList();
            }
            m_btnTangentSelect.Enabled = listBoxEdges.Items.Count > 2;
            m_btnLoopSelect.Enabled = listBoxEdges.Items.Count > 2;
        }

        /// <summary>
        /// Removes every segment and resets start to 0 percent and end to 100 percent.
        /// </summary>
        private void m_btnRemoveAll_Click(object sender, EventArgs e)
        {
            listBoxEdges.Items.Clear();

            _segments.Clear();
            _BlockControls = true;
            _percentStartPos = 0;
            _percentEndPos = 100;
            _TotalPointCount = 0;

            _preSelectedSegmentIndexList.Clear();
            _BlockControls = false;

            this.m_btnTangentSelect.Enabled = false;
            this.m_btnLoopSelect.Enabled = false;
        }

        /// <summary>
        /// The distance boxes show millimetres and _segments uses metres, hence the division by
        /// 1000; each change redraws all segments and rebuilds the list with the new point counts.
        /// </summary>
        private void numericMaxDist_ValueChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            CheckLimits();
            _segments.MaxDistance = (double)this.numericMaxDist.Value / 1000;

            _segments.UpdateGraphics();
            UpdateEdgeList();
            Cursor.Current = Cursors.Default;
        }

        private void numericMaxCircDist_ValueChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            CheckLimits();
            _segments.MaxCircDistance = (double)this.numericMaxCircDist.Value / 1000;

            _segments.UpdateGraphics();
            UpdateEdgeList();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Only stored; it takes effect when GetPathFile inserts corner points, so nothing is
        /// redrawn.
        /// </summary>
        private void numericCornerAppDist_ValueChanged(object sender, EventArgs e)
        {
            _segments.CornerApprDistance = (double)this.numericCornerAppDist.Value / 1000;
        }

        private void numericMinDist_ValueChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            CheckLimits();
            _segments.MinDistance = (double)this.numericMinDist.Value / 1000;

            _segments.UpdateGraphics();
            UpdateEdgeList();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Outside constant mode the minimum distance is pulled down to the maximum. Example:
        /// minimum 20 and maximum 10 become 10 and 10.
        /// </summary>
        private void CheckLimits()
        {
            if(!constant.Checked) {
                if(numericMinDist.Value > numericMaxDist.Value) {
                    numericMinDist.Value = numericMaxDist.Value;
                }
                if(numericMaxDist.Value < numericMinDist.Value) {
                    numericMaxDist.Value = numericMinDist.Value;
                }
            }
        }

        private void numericMinAngle_ValueChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            _segments.CordaFault = (double)this.numericMinAngle.Value / 1000;

            _segments.UpdateGraphics();
            UpdateEdgeList();
            Cursor.Current = Cursors.Default;
        }

        private void circular_CheckedChanged(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Radius goes across without scaling, unlike the distance boxes.
        /// </summary>
        private void numericRadius_ValueChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            _segments.MaxRadius = (double)this.numericRadius.Value;

            _segments.UpdateGraphics();
            UpdateEdgeList();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Shared by all three radio buttons. Fixes the group's checks, applies the chosen type to
        /// _segments and to the selected segments, redraws and rebuilds the list.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if(_BlockControls) return;

            UpdateRadioButtons(sender);

            Cursor.Current = Cursors.WaitCursor;
            _segments.Circular = circular.Checked;
            _segments.ConstantLength = constant.Checked;
            
            UpdateApproximateDatas();

            _segments.UpdateGraphics();
            UpdateEdgeList();

            if(circular.Checked)
            {
                numericRadius.Enabled = true;
                numericMinDist.Enabled = true;
                numericMinAngle.Enabled = true;
            }
            CheckLimits();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Linear and circular are kept as opposites with constant cleared; checking constant
        /// clears both. Done under _BlockControls so the changed buttons do not re-enter
        /// radioButton1_CheckedChanged.
        /// </summary>
        private void UpdateRadioButtons(Object sender)
        {
            RadioButton s = sender as RadioButton;
            if(null == s) return;
            bool blockControl = _BlockControls;
            _BlockControls = true;
            if(s == this.linear) {
                circular.Checked = !s.Checked;
                constant.Checked = false;
                // Correction from Robotstudio: When checking a RadioButton, when uncheck
                // it will uncheck the other RadioButtons in the group (children in the 
                // same parent window). If turning off the checkbox check of the other
                // RadioButtons need to be corrected, otherwise the sender one should
                // be checked as it sholud be
            } else if(s == this.circular) {
                linear.Checked = !s.Checked;
                constant.Checked = false;
            } else if(s == this.constant) {
                if(s.Checked) {
                    linear.Checked = false;
                    circular.Checked = false;
                }
            }
            _BlockControls = blockControl;
        }

        /// <summary>
        /// Switches point arrows for every segment, then highlights the selected ones again.
        /// </summary>
        private void chkBtnShowPoint_CheckedChanged(object sender, EventArgs e)
        {
            _segments.SetAttributeShowArrow(chkBtnShowPoint.Checked);
            PathSegment[] pathSegmentArray = _segments.GetSegementsArray();
            foreach(var p in pathSegmentArray)
                p.DrawPoints(chkBtnShowPoint.Checked);
            
            HightlightSelectedSegment();
        }

        /// <summary>
        /// Only the selected segments are recomputed with the new type; others keep their own.
        /// </summary>
        private void UpdateApproximateDatas()
        {
            _segments.Circular = circular.Checked;
            _segments.ConstantLength = constant.Checked;
            List<int> listIndex = GetSelectedPathSegmentsIndices();
            foreach(var index in listIndex) {
                _segments.RefreshPathSegmentApproximateInfoByIndex(index);
            }
        }

        /// <summary>
        /// Turns selected rows into segment indices by subtracting one, skipping the
        /// "&lt;Start&gt;" and "&lt;End&gt;" rows.
        /// </summary>
        private List<int> GetSelectedPathSegmentsIndices()
        {
            List<int> listIndex = new List<int>();
            foreach(string item in listBoxEdges.SelectedItems) {
                int index = listBoxEdges.Items.IndexOf(item);
                if((index == 0) || (index == listBoxEdges.Items.Count - 1))
                    continue;
                listIndex.Add(index - 1);
            }
            return listIndex;
        }

        private void m_btnTangentSelect_Click(object sender, EventArgs e)
        {
            List<SelectedEdgeFaceInfo> faceEdgeInfo = pvGetTangentEdges();
            this.pvAddSelectedEdges(faceEdgeInfo);

            this.m_btnTangentSelect.Enabled = false;
            m_chkSkipGap.Checked = false;
        }

        /// <summary>
        /// Follows a chain of tangent edges from the free end of the last segment. At each vertex
        /// it looks for an edge whose tangent is parallel or antiparallel within 0.1 rad, excluding
        /// the current and the previous segment's edge; if none is found, vertices of other bodies
        /// within the gap tolerance are tried. Each found edge is paired with the face whose normal
        /// best matches the previous face, and the walk goes on from the edge's other vertex until
        /// nothing is found.
        /// </summary>
        private List<SelectedEdgeFaceInfo> pvGetTangentEdges()
        {
            List<SelectedEdgeFaceInfo> selectedEdges = new List<SelectedEdgeFaceInfo>();
            if(_segments.Count == 0)
                return selectedEdges;
            PathSegment lastSegment = _segments.GetSegement(_segments.Count - 1);
            if (null == lastSegment || null == lastSegment.Edge || null == lastSegment.Face)
                return selectedEdges;
            Edge srcEdge = lastSegment.Edge;
            Face srcFace = lastSegment.Face;
            Vertex srcVertex = lastSegment.Reversed ? srcEdge.StartVertex : srcEdge.EndVertex;

            Edge preSrcEdge = null;
            if (this._segments.Count > 1)
            {
                PathSegment preSegment = _segments.GetSegement(_segments.Count - 2);
                if (null != preSegment && null != preSegment.Edge)
                {
                    preSrcEdge = preSegment.Edge;
                }
            }
            // Gap tolerance is the minimum point distance, but at least 0.0001 m.
            double tolGap = Math.Max(_segments.MinDistance, 0.0001);
            List<Edge> listSelectedEdne = new List<Edge>();

            Vector3 prevNormalInFace;
            GetNormalInFace(srcFace, srcVertex.Position, true, out prevNormalInFace);
            bool isContinue = true;
            while(isContinue)
            {
                isContinue = false;

                Vector3 srcTangent = srcEdge.GetTangent(srcVertex.Position);
                double tolAngle = 0.1;

                List<Edge> nextEdges = this.FindNextTangentEdges(srcVertex, srcTangent, srcEdge, preSrcEdge, ref listSelectedEdne, tolAngle);

                if(nextEdges.Count == 0) {
                    List<Vertex> closeVertexes = this.FindCloseVertexes(srcEdge, srcVertex, tolGap);
                    foreach(Vertex v in closeVertexes) {
                        nextEdges = this.FindNextTangentEdges(v, srcTangent, null, preSrcEdge, ref listSelectedEdne, tolAngle);
                        if(nextEdges.Count > 0) {
                            srcVertex = v;
                            break;
                        }
                    }
                }
                if(nextEdges.Count > 0) {
                    isContinue = true;
                
                    srcEdge = nextEdges[0];
                    Face edgeFace = this.pvGetFaceFromEdge(srcEdge, srcVertex.Position, prevNormalInFace);
                    if(null != edgeFace) {
                        selectedEdges.Add(new SelectedEdgeFaceInfo(edgeFace, srcEdge));
                        listSelectedEdne.Add(srcEdge);
                    }

                    srcVertex = (srcVertex == srcEdge.StartVertex) ? srcEdge.EndVertex : srcEdge.StartVertex;
                    GetNormalInFace(edgeFace, srcVertex.Position, true, out prevNormalInFace);
                }
            }

            return selectedEdges;
        }

        /// <summary>
        /// Asks the face for its normal at point, first moving the point by the body's global
        /// matrix when toTransform is set; returns the face's result, with normal left zero if it
        /// sets none.
        /// </summary>
        private bool GetNormalInFace(Face face, Vector3 point, bool toTransform, out Vector3 normal)
        {
            normal = Vector3.ZeroVector;
            Vector3 p = point;
            if(toTransform)
                p = face.Body.Transform.GlobalMatrix.MultiplyPoint(p);
            Vector3 closest_point = new Vector3();
            return face.GetNormalToSurface(p, ref closest_point, ref normal);
        }

        /// <summary>
        /// Collects edges at the vertex whose tangent there equals the source tangent or its
        /// opposite, or lies within the tolerance of either. Scanning stops at the first edge
        /// already in listSelectedEdge.
        /// </summary>
        private List<Edge> FindNextTangentEdges(Vertex srcVectex, Vector3 srcTangent, Edge startEdge, Edge endEdge, ref List<Edge> listSelectedEdge, double TolAngleInRadian)
        {
            List<Edge> nextEdges = new List<Edge>();
            foreach (Edge edge in srcVectex.GetEdges()) {
                if(edge == startEdge || edge == endEdge) continue;
                if (listSelectedEdge.Contains(edge)) {
                    break;
                }
                Vector3 edgeTan = edge.GetTangent(srcVectex.Position);
                if (srcTangent.AlmostEquals(edgeTan) || srcTangent.AlmostEquals(-edgeTan)) {
                    nextEdges.Add(edge);
                } else {
                    double edgeAngle = srcTangent.Angle(edgeTan);
                    if (Math.Abs(edgeAngle) <= TolAngleInRadian || Math.Abs(Math.PI - edgeAngle) <= TolAngleInRadian)
                        nextEdges.Add(edge);
                }
            }
            return nextEdges;
        }

        /// <summary>
        /// Finds, in each other body of the same part, the closest vertex to vert and keeps those
        /// within gap, nearest first. Example: distances 0.3 then 0.1 give the 0.1 vertex at the
        /// front. A part with one body gives an empty list.
        /// </summary>
        private List<Vertex> FindCloseVertexes(Edge edge, Vertex vert, double gap)
        {
            BodyCollection bodies = (edge.Body.Parent as Part).Bodies;
            List<Vertex> closeVertexes = new List<Vertex>();
            if (bodies.Count > 1)
            {
                Vector3 vertPos = vert.Position;
                List<double> closeValues = new List<double>();
                double closeValue;
                int index;
                foreach(Body body in bodies) {
                    if (body == edge.Body) continue;
                    Vertex closestVert = body.FindClosestVertex(vertPos);
                    closeValue = closestVert.Position.Distance(vertPos);
                    if (closeValue <= gap) {
                        closeValues.Add(closeValue);
                        closeValues.Sort();
                        index = closeValues.IndexOf(closeValue);
                        closeVertexes.Insert(index, closestVert);
                    }
                }
            }
            return closeVertexes;
        }

        /// <summary>
        /// Among the body's faces that contain the edge, returns the one whose normal at the point
        /// is closest in angle to refNormal, or null if none gives a normal.
        /// </summary>
        private Face pvGetFaceFromEdge(Edge edge, Vector3 point, Vector3 refNormal)
        {
            Face retFace = null;
            double minNormalAngle = double.MaxValue;
            Body body = edge.Body;
            point = body.Transform.GlobalMatrix.MultiplyPoint(point);
            foreach (Face face in body.Faces) {
                if (!face.GetEdges().Contains(edge)) continue;
                Vector3 normal;
                if (!GetNormalInFace(face, point, false, out normal))
                    continue;
                double angle = Math.Abs(refNormal.Angle(normal));
                if (angle < minNormalAngle) {
                    minNormalAngle = angle;
                    retFace = face;
                }
            }
            return retFace;
        }
        
        /// <summary>
        /// Appends each edge with its face using the current radio type and rotation; rows are
        /// added only for edges _segments accepts.
        /// </summary>
        private void pvAddSelectedEdges(List<SelectedEdgeFaceInfo> listEdgeFace)
        {
            if(listEdgeFace == null || listEdgeFace.Count == 0)
                return;

            string name = string.Empty;
            int pointCount = 0;
            _segments.Circular = circular.Checked;
            _segments.ConstantLength = constant.Checked;

            foreach(SelectedEdgeFaceInfo info in listEdgeFace) {
                if(_segments.AddSegment(info.SelFace, info.SelEdge, out name, out pointCount, _RotationAroundPath_X)) {
                    AddToEdgeList(name, pointCount);
                }
            }
        }

        /// <summary>
        /// Opens the loop selection dialog for the last segment without blocking; this control and
        /// picking stay disabled until the dialog closes.
        /// </summary>
        private void m_btnLoopSelect_Click(object sender, EventArgs e)
        {
            if (_segments.Count == 0) {
                this.m_btnLoopSelect.Enabled = false;
                return;
            }
            PathSegment lastSegment = _segments.GetSegement(_segments.Count - 1);
            if (null == lastSegment || null == lastSegment.Edge || null == lastSegment.Face) {
                this.m_btnLoopSelect.Enabled = false;
                return;
            }
            FormEdgeSelection dlg = new FormEdgeSelection(lastSegment);
            dlg.FormClosed += this.pvFormEdgeSelection_FormClosed;
            this.Enabled = false;
            dlg.Show();

            _DisabledPick = true;
        }
        /// <summary>
        /// Re-enables the control, collects the edges chosen in the dialog and appends them;
        /// tangent selection is enabled again when some were added.
        /// </summary>
        private void pvFormEdgeSelection_FormClosed(object sender, FormClosedEventArgs e)
        {
            _DisabledPick = false;
            this.Enabled = true;

            FormEdgeSelection dlg = sender as FormEdgeSelection;
            if(dlg == null) {
                MainClass.DisableTabSwitch = false;
                return;
            }
            dlg.ClearActionBeforeClosed();
            List<SelectedEdgeFaceInfo> faceEdgeInfo = dlg.GetSelectedEdgeFaceInfo();

            this.pvAddSelectedEdges(faceEdgeInfo);

            if(faceEdgeInfo.Count > 0) {
                this.m_btnTangentSelect.Enabled = true;
            }
            m_chkSkipGap.Checked = false;
        }

        /// <summary>
        /// Reverses the whole path, rebuilds the list with the selection mapped over, centres the
        /// view on the new end and reads the start and end percentages back from _segments. The
        /// remembered preview direction is dropped so the next preview takes it again.
        /// </summary>
        private void m_btnReverse_Click(object sender, EventArgs e)
        {
            ReverseSelectedIndex();
            _segments.Reverse();
            UpdateEdgeList();
            if (_segments.Count > 0) {
                Vector3 endPoint = _segments.GetSegement(_segments.Count - 1).EndPointGlobalTransform;
                SetViewCenter(endPoint);

                _percentStartPos = _segments.GetStartPosition();
                _percentEndPos = _segments.GetEndPosition();

                this.m_btnLoopSelect.Enabled = true;
                this.m_btnTangentSelect.Enabled = true;
            }
            _EnableEnhancePreview = false;
        }

        /// <summary>
        /// Start and end positions as percentages along the path, 0 and 100 meaning the full path.
        /// </summary>
        private double _percentStartPos = 0;
        private double _percentEndPos = 100.0;
        private void m_btnEndPoint_Click(object sender, EventArgs e)
        {
            FormEndPointSetting formDlg = new FormEndPointSetting();
            formDlg.Init(_percentStartPos, _percentEndPos);
            if(formDlg.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK) {
                formDlg.GetResultValue(out _percentStartPos, out _percentEndPos);
                UpdateEndPointPercent(eEndPointUpdateType.UpdateBoth);
            }
        }
        private enum eEndPointUpdateType { UpdateStart = 0, UpdateEnd = 1, UpdateBoth = 2 }
        /// <summary>
        /// Does nothing without segments. Otherwise applies the percentages, clears the list
        /// selection and rebuilds it; when _BlockControls is false, clearing runs the selection
        /// handler and empties the stored selection, so nothing is reselected.
        /// </summary>
        private void UpdateEndPointPercent(eEndPointUpdateType type)
        {
            if(_segments.Count > 0) {
                switch(type) {
                    case eEndPointUpdateType.UpdateStart:
                        this._segments.SetStartPosition(_percentStartPos);
                        break;
                    case eEndPointUpdateType.UpdateEnd:
                        this._segments.SetEndPosition(_percentEndPos);
                        break;
                    case eEndPointUpdateType.UpdateBoth:
                        this._segments.SetStartPosition(_percentStartPos);
                        this._segments.SetEndPosition(_percentEndPos);
                        break;
                    default:
                        return;
                }

                listBoxEdges.ClearSelected();
                this.UpdateEdgeList();
            }
        }

        private void m_cmbInType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectLeadType(true, m_cmbInType.SelectedIndex);
        }
        private void m_cmbOutType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectLeadType(false, m_cmbOutType.SelectedIndex);
        }

        private void m_chkLeadIn_CheckedChanged(object sender, EventArgs e)
        {
            this.m_grpLeadIn.Enabled = m_chkLeadIn.Checked;
            if (m_chkLeadIn.Checked)
                SelectLeadType(true, m_cmbInType.SelectedIndex);
        }

        private void m_chkLeadOut_CheckedChanged(object sender, EventArgs e)
        {
            this.m_grpLeadOut.Enabled = m_chkLeadOut.Checked;
            if (m_chkLeadOut.Checked)
                SelectLeadType(false, m_cmbOutType.SelectedIndex);
        }

        /// <summary>
        /// Linear leads use an angle of 5..175 degrees, circular leads a radius of 0.1..100 mm.
        /// Changing the limits pulls the current value into range, so an angle of 110 becomes 100
        /// on switching to circular.
        /// </summary>
        private void SelectLeadType(bool isLeadIn, int leadType)
        {
            string angLbl = null;
            NumericUpDown controlAng = isLeadIn ? m_numInAng : m_numOutAng;
            if(leadType == 0) {
                angLbl = ResManager.GetString("TextAngle") + " (" + ResManager.GetString("Label_Deg") + ")";
                controlAng.Maximum = 175;
                controlAng.Minimum = 5;
            } else {
                angLbl = ResManager.GetString("TextRadius") + _lengthUnitSuffix;
                controlAng.Maximum = 100;
                controlAng.Minimum = 0.1m;
            }
            if (isLeadIn)
                m_lblInAng.Text = angLbl;
            else
                m_lblOutAng.Text = angLbl;
        }

        private void m_chkDisplayMaterialSide_CheckedChanged(object sender, EventArgs e)
        {
            ShowMaterialSideIndicator();
        }
        
        /// <summary>
        /// Shows an axis indicator at the first point of the first segment, turned to the chosen
        /// material side and 30 mm long. Matrices are generated for the first segment only, and
        /// fewer than two points logs an error and shows nothing.
        /// </summary>
        private void ShowMaterialSideIndicator()
        {
            RemoveMaterialSideIndicator();
            if(!m_chkDisplayMaterialSide.Checked) {
                return;
            }
            _segments.GenerateMatrices(_segments.GetSegement(0));
            List<Matrix4> matrixArray = _segments.GetMatrices();
            List<PathGenerator.PointType> matrixTypeList = _segments.GetMatrixTypeInPath();
            if(matrixArray.Count < 2) {
                MainClass.OutputLog(LogMessageSeverity.Error, "Show Material Side", "The point number of first edge is less than 2.");
                return;
            }
            Matrix4 m = GetMaterialSideMatrix(matrixArray, matrixTypeList, true);
            double axisLen = 30 / 1000.0;
            int type = 1;
            _materialSideGeomObj = new IndicatorObject(7, false, m, axisLen, type);
        }

        /// <summary>
        /// Takes the first or last matrix and flips y for the negative side, then sets x to y cross
        /// z so the frame stays right-handed. Example: axes (1,0,0), (0,1,0), (0,0,1) flipped give
        /// y (0,-1,0) and x (-1,0,0).
        /// </summary>
        private Matrix4 GetMaterialSideMatrix(List<Matrix4> matList, List<PathGenerator.PointType> typeList, bool isLeadIn)
        {
            int index = isLeadIn ? 0 : matList.Count - 1;
            Matrix4 m = matList[index];
            Vector3 x = m.GetAxisVector(Axis.Vx);
            Vector3 ySide_temp = m.GetAxisVector(Axis.Vy);
            Vector3 z = m.GetAxisVector(Axis.Vz);
            if(m_cmbMaterialSide.SelectedIndex == 1) {
                ySide_temp = -ySide_temp;
            }
            x = ySide_temp.Cross(z);
            m = new Matrix4(x, ySide_temp, z, m.Translation);
            return m;
        }

        private void RemoveMaterialSideIndicator()
        {
            if (_materialSideGeomObj != null) {
                _materialSideGeomObj.Remove();
            }
            _materialSideGeomObj = null;
        }

        private void m_cmbMaterialSide_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowMaterialSideIndicator();
        }

        public FormDefineOrientation FormDefineOrient;
        public Matrix4 DefOrient = Matrix4.Identity;
        private IndicatorObject _defOrientGeomObj = null;
        private Matrix4 _FirstPtOrient = Matrix4.Identity;
        private bool _isSetDefOrient = false;      
        private SphericalInterpolationHelper _sphericalInterpHelper = new SphericalInterpolationHelper();
        
        /// <summary>
        /// Shows the two radio buttons with texts for the mode and restores the choice last made in
        /// that mode. Fixed orientation enables work and travel sliders only for the first-point
        /// choice; an unset choice (-1) checks the user orientation button.
        /// </summary>
        private void m_cmbAxisConfigType_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_sldWorkAngle.Enabled = true;
            m_sldTravelAngle.Enabled = true;
            switch (m_cmbAxisConfigType.SelectedIndex) {
                case AxisConfigType.FixedOrient:
                    m_radFixedOrientFirstPt.Visible = true;
                    m_radFixedOrientFirstPt.Text = ResManager.GetString("PathEdge_FirstOrient");
                    m_radFixedOrientUser.Visible = true;
                    m_radFixedOrientUser.Text = ResManager.GetString("PathEdge_UserDefOrient");
                    bool isFirst = _prevSelectFixedOrient == 0 ? true : false;
                    m_radFixedOrientFirstPt.Checked = isFirst;
                    m_radFixedOrientUser.Checked = !isFirst;
                    m_sldWorkAngle.Enabled = isFirst;
                    m_sldTravelAngle.Enabled = isFirst;
                    break;
                case AxisConfigType.FollowToolPath:
                    m_radFixedOrientFirstPt.Visible = false;
                    m_radFixedOrientUser.Visible = false;
                    break;
                case AxisConfigType.SphericalInterp:
                    m_radFixedOrientFirstPt.Visible = true;
                    m_radFixedOrientFirstPt.Text = ResManager.GetString("PathEdge_WithZRot");
                    m_radFixedOrientUser.Visible = true;
                    m_radFixedOrientUser.Text = ResManager.GetString("PathEdge_NoZRot");
                    m_radFixedOrientFirstPt.Checked = _prevSelectSphericalInterp == 0;
                    m_radFixedOrientUser.Checked = _prevSelectSphericalInterp == 1;
                    break;
            }
            ShowUserOrientGeometry();
        }

        /// <summary>
        /// Sub choice last made in fixed orientation and spherical modes; -1 until a choice is
        /// made.
        /// </summary>
        private int _prevSelectFixedOrient = -1;
        private int _prevSelectSphericalInterp = -1;
        /// <summary>
        /// Each switch raises this for both buttons; the choice is stored each time, but only the
        /// newly checked one redraws.
        /// </summary>
        private void radFixedOrient_CheckedChanged(object sender, EventArgs e)
        {
            switch (m_cmbAxisConfigType.SelectedIndex) {
                case AxisConfigType.FixedOrient:
                    _prevSelectFixedOrient = m_radFixedOrientFirstPt.Checked ? 0 : 1;
                    break;
                case AxisConfigType.SphericalInterp:
                    _prevSelectSphericalInterp = m_radFixedOrientFirstPt.Checked ? 0 : 1;
                    break;
                default:
                    return;
            }
            if (((RadioButton)sender).Checked)
                ShowUserOrientGeometry();
        }

        private void m_chkUserOrientDisplay_CheckedChanged(object sender, EventArgs e)
        {
            ShowUserOrientGeometry();
        }

        /// <summary>
        /// Draws the resulting tool orientation at the first point of the first segment: the point
        /// frame passes through the tool offset and angles, and spherical mode also applies
        /// interpolation with the negative spin angle. Nothing is drawn without segments or with
        /// display off.
        /// </summary>
        private void ShowUserOrientGeometry()
        {
            RemoveUserOrientGeometry();
            if (_segments.Count == 0 || m_chkUserOrientDisplay.Checked == false)
                return;
            Matrix4 tcpMat = Matrix4.Identity;
            switch (m_cmbAxisConfigType.SelectedIndex) {
                case AxisConfigType.FixedOrient:
                    _segments.GetSegement(0).GetPointMatrix(0, ref tcpMat);
                    tcpMat = this.GetResultTCPMatrixFromRCS(tcpMat);
                    break;
                case AxisConfigType.FollowToolPath:
                    _segments.GetSegement(0).GetPointMatrix(0, ref tcpMat);
                    tcpMat = this.GetResultTCPMatrixFromRCS(tcpMat);
                    break;
                case AxisConfigType.SphericalInterp:
                    _segments.GetSegement(0).GetPointMatrix(0, ref tcpMat);
                    tcpMat = this.GetResultTCPMatrixFromRCS(tcpMat);
                    double addAngle = -(this.GetToolAngleXYS(true).z);
                    List<Matrix4> listMat = new List<Matrix4>();
                    listMat.Add(tcpMat);
                    this.pvApplySphericalInterpolation(ref listMat, addAngle);
                    tcpMat = listMat[0];
                    break;
                default:
                    return;
            }
            _defOrientGeomObj = new IndicatorObject(1, false, tcpMat, AppSettings.Global.TemporaryObjectSizes.SelectToolHeight, 2);
        }

        /// <summary>
        /// The predicted matrix keeps x and turns y and z around, a half turn about x; the tool
        /// offset and the work, travel and spin angles are then applied to give the target matrix.
        /// </summary>
        private Matrix4 GetResultTCPMatrixFromRCS(Matrix4 rcsMat)
        {
            Matrix4 predictedMat = new Matrix4(rcsMat.x, -rcsMat.y, -rcsMat.z, rcsMat.t);
            LgTargetMath math = new LgTargetMath(rcsMat, predictedMat);
            math.SetOffset(this.GetToolOffset(), true);
            math.SetAngleXYS(this.GetToolAngleXYS(false));
            return math.TargetMatrix;
        }

        private void RemoveUserOrientGeometry()
        {
            if (_defOrientGeomObj != null) {
                _defOrientGeomObj.Remove();
                _defOrientGeomObj = null;
            }
        }

        /// <summary>
        /// Chooses default tool and work object: those of the active item if it is a target, else
        /// of the preceding motion item, else of the collision setting, else the task's active
        /// ones. The combos list all task declarations and select the match, or the first entry;
        /// the matched tool's nominal stickout is kept.
        /// </summary>
        private void UpdateToolAndWorkObjectList(ItemListView View)
        {
            Station StationRoot = Project.ActiveProject as Station;
            LgTask LogicTask = new LgTask(_Task);
            
            PathItem item = View.ActivePathItem;
            LgPath pathLogic = new LgPath(item.PathProcedure);

            string wobjName = LogicTask.Task.ActiveWorkObject.Name;
            string toolName = LogicTask.Task.ActiveTool.Name;

            if(item.ItemType == (int)PathItem.eType.Target) {
                wobjName = item.LgTarget.Target.WorkObject.Name;
                toolName = item.Tool.Name;
            } else {
                PathItem precedingPathTarget = View.GetPriorMotionPathItemByIndex(item.Index, true, true, true);
                if (precedingPathTarget != null) {
                    wobjName = precedingPathTarget.LgTarget.Target.WorkObject.Name;
                    toolName = precedingPathTarget.Tool.Name;
                } else {
                    PpCollisionSetting collisionSetting = PpBrowser.GetCurrentPpCollisionSetting();
                    if (collisionSetting != null) {
                        if (collisionSetting.Tool != null)
                            toolName = collisionSetting.Tool.Name;
                        if (collisionSetting.WorkObj != null)
                            wobjName = collisionSetting.WorkObj.Name;
                    }
                }
            }

            int toolIndex = 0;
            m_cmbTool.Items.Clear();
            foreach(RsToolData td in LogicTask.Task.FindDataDeclarationsByType(typeof(RsToolData))) {
                m_cmbTool.Items.Add(td.Name);
                if(td.Name == toolName) {
                    toolIndex = m_cmbTool.Items.Count - 1;
                    LgPpTool tool = new LgPpTool(td);
                    _NominalStickout = tool.Properties.NominalStickOut;
                }
            }
            m_cmbTool.SelectedIndex = toolIndex;

            int workObjIndex = 0;
            m_cmbWorkObj.Items.Clear();
            foreach(RsWorkObject wobj in StationRoot.ActiveTask.FindDataDeclarationsByType(typeof(RsWorkObject))) {
                m_cmbWorkObj.Items.Add(wobj.Name);
                if(wobj.Name == wobjName)
                    workObjIndex = m_cmbWorkObj.Items.Count - 1;
            }
            m_cmbWorkObj.SelectedIndex = workObjIndex;
        }
        /// <summary>
        /// Lists the templates of the view's task; laser and general cutting templates go to the
        /// top. The stored active index is selected when it fits the list, otherwise the first
        /// entry.
        /// </summary>
        private void UpdateProcessTemplates(ItemListView view)
        {
            PpBrowser browser = (PpBrowser)(MainClass.BrowserToolWindow.Control);
            _ProcessesNode = browser.GetTemplateNode(view.ControllerIndex, view.TaskIndex, NodeBase.ENodeType.ProcessTemplates);
            m_cmbActiveProcess.Items.Clear();
            if(null == _ProcessesNode || _ProcessesNode.Nodes.Count <= 0)
                return;
            for (int i = 0; i < _ProcessesNode.Nodes.Count; i++)
            {
                NodeProcess nodeProcess = (NodeProcess)_ProcessesNode.Nodes[i].Tag;
                if (nodeProcess.Process.Name.Equals(ppText.Text_LaserCuttingTemplateName) || 
                    nodeProcess.Process.Name.Equals(ppText.Text_GeneralCuttingTemplateName))
                    m_cmbActiveProcess.Items.Insert(0, nodeProcess.Process);
                else
                    m_cmbActiveProcess.Items.Add(nodeProcess.Process);
            }
            NodeProcesses nodeProcesses = (NodeProcesses)_ProcessesNode.Tag;
            if(nodeProcesses.ActiveProcessIndex < this.m_cmbActiveProcess.Items.Count) {
                m_cmbActiveProcess.SelectedIndex = nodeProcesses.ActiveProcessIndex;
            } else {
                m_cmbActiveProcess.SelectedIndex = 0;
            }
        }

        private void m_chkUseTargetSetting_CheckedChanged(object sender, EventArgs e)
        {
            this.m_grpTargetSetting.Enabled = m_chkUseTargetSetting.Checked;
        }

        /// <summary>
        /// Stores the selection as the active template and fills offsets and angles from its
        /// parameters, or from the defaults when its parameters are disabled.
        /// </summary>
        private void m_cmbActiveProcess_SelectedIndexChanged(object sender, EventArgs e)
        {
            NodeProcesses nodeProcesses = (NodeProcesses)_ProcessesNode.Tag;
            nodeProcesses.ActiveProcessIndex = m_cmbActiveProcess.SelectedIndex;

            Process process = (Process)m_cmbActiveProcess.SelectedItem;
            if(process.ArcProcessProperties.ProcessParameters.Enabled == true) {
                pvUpdateAppDepOffsetAngle(process.ArcProcessProperties.ProcessParameters);
            } else {
                pvUpdateAppDepOffsetAngle(_DefaultProcessParameters);
            }
        }

        /// <summary>
        /// Enabled parameters switch on target settings. Approach and depart offsets are converted
        /// from SI to the active unit. With electrode position enabled the tool offset is derived
        /// from torch angle, electrode offset, extension and nominal stickout, with y negated;
        /// otherwise the TCP position is used.
        /// </summary>
        private void pvUpdateAppDepOffsetAngle(ArcProcessParameters ProcessParameters)
        {
            if(ProcessParameters.Enabled == true) {
                this.m_chkUseTargetSetting.Checked = true;
            }

            ArcApproachOffset approachOffset = ProcessParameters.ApproachOffset;
            m_chkModifyApproach.Checked = approachOffset.Enabled;
            m_numTextArrayApproachOffset[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(approachOffset.Offset.x);
            m_numTextArrayApproachOffset[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(approachOffset.Offset.y);
            m_numTextArrayApproachOffset[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(approachOffset.Offset.z);
            m_numTextArrayApproachOffset.Enabled = m_chkModifyApproach.Checked;

            ArcDepartOffset departOffset = ProcessParameters.DepartOffset;
            m_chkModifyDepart.Checked = departOffset.Enabled;
            m_numTextArrayDepartOffset[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(departOffset.Offset.x);
            m_numTextArrayDepartOffset[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(departOffset.Offset.y);
            m_numTextArrayDepartOffset[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(departOffset.Offset.z);
            m_numTextArrayDepartOffset.Enabled = m_chkModifyDepart.Checked;

            ArcRobotConfiguration rc = ProcessParameters.RobotConfiguration;
            if (rc.ElectrodePosition.Enable) {
                LgTargetMath targetMath = new LgTargetMath();
                targetMath.SetTargetLocationInRefFrame(new Vector3(0, 0, 0), rc.TorchAngle.Value.x, rc.TorchAngle.Value.y, rc.TorchAngle.Value.z);
                targetMath.SetOffsetFromStickOut(new Vector3(0, rc.ElectrodePosition.Offset, rc.ElectrodePosition.Extension), _NominalStickout);
                m_numTextArrayOffset[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(targetMath.Offset.x);
                m_numTextArrayOffset[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(-targetMath.Offset.y);
                m_numTextArrayOffset[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(targetMath.Offset.z);
            } else {
                m_numTextArrayOffset[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(rc.TcpPosition.Value.x);
                m_numTextArrayOffset[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(rc.TcpPosition.Value.y);
                m_numTextArrayOffset[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(rc.TcpPosition.Value.z);
            }
        }

        private void m_btnShowProcessInfo_Click(object sender, EventArgs e)
        {
            Process process = (Process)m_cmbActiveProcess.SelectedItem;

            MessageBox.Show(process.ToolTipText, InterfaceHelper.TextApplicationName + " Process: " + process.Name,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The name must not be blank or already used in the active path procedure; in edit mode
        /// the section's own old name is allowed. A missing active view also fails, without a
        /// message.
        /// </summary>
        private bool pvValidateCutName()
        {
            if(string.IsNullOrWhiteSpace(m_txtCutName.Text)) {
                MessageBox.Show(ResManager.GetString("MSG_NoCutName"));
                return false;
            }

            PathItemLists listItemLists = (MainClass.PathViewToolWindow.Control as PathView).ItemLists;
            if(null == listItemLists.ActiveView)
                return false;
            Station station = Project.ActiveProject as Station;
            LgPath path = new LgPath(station.Irc5Controllers[listItemLists.ActiveView.ControllerIndex].Tasks[listItemLists.ActiveView.TaskIndex].ActivePathProcedure);

            List<string> cutNameList = path.GetAllCutNames();
            if(cutNameList.Count > 0) {
                if(this._IsEditMode)
                    cutNameList.Remove(_orgCutNameInEditMode);
                if(cutNameList.Contains(m_txtCutName.Text)) {
                    MessageBox.Show(ResManager.GetString("MSG_CUTNAME_EXIST"));
                    return false;
                }
            }
            return true;
        }

        private void m_chkModifyApproach_CheckedChanged(object sender, EventArgs e)
        {
            m_numTextArrayApproachOffset.Enabled = m_chkModifyApproach.Checked;
        }

        private void m_chkModifyDepart_CheckedChanged(object sender, EventArgs e)
        {
            m_numTextArrayDepartOffset.Enabled = m_chkModifyDepart.Checked;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            ToolControlServices.CloseActiveToolControl();
        }

        /// <summary>
        /// Edit mode asks for confirmation first. Then validates the name, collects settings,
        /// generates the points, builds the path file, applies process and target settings, inserts
        /// the instructions, adjusts their targets, refreshes the view, saves the settings for next
        /// time and closes. Errors are logged and the tool stays open.
        /// </summary>
        private void m_btnCreateInst_Click(object sender, EventArgs e)
        {
            if(_segments.Count==0) return;

            if(_IsEditMode) {
                DialogResult res = MessageBox.Show(ResManager.GetString("MSG_REPLACE_INST1") + "\r\n" +
                    ResManager.GetString("MSG_REPLACE_INST2"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if(res != System.Windows.Forms.DialogResult.Yes)
                    return;
            }
            try
            {
                if (this.pvValidateCutName() == false)
                    return;

                this.GetPathGenerateData();
                // GenerateMatrices returns the edge list to store and fills the matrices and point
                // types read on the next line.
                _PathGenData.EdgeList = _segments.GenerateMatrices();
                var pathFile = GetPathFile(_segments.GetMatrices(), _segments.GetMatrixTypeInPath());
                if (null == pathFile) {
                    return;
                }
                Process process = (Process)m_cmbActiveProcess.SelectedItem;
                pathFile.XmlRapidDescription.ApplyNewProcess(process);

                // With target settings, offsets are converted to SI and applied to the process
                // section together with the angles and the approach and depart settings; without
                // them only nonzero angles are applied.
                if(this.m_chkUseTargetSetting.Checked) {
                    Vector3 approachOffset = new Vector3(0, 0, 0);
                    if(m_chkModifyApproach.Checked) {
                        approachOffset = new Vector3(Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_numTextArrayApproachOffset[0].Value),
                            Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_numTextArrayApproachOffset[1].Value), Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_numTextArrayApproachOffset[2].Value));
                    }

                    Vector3 departOffset = new Vector3(0, 0, 0);
                    if(m_chkModifyDepart.Checked) {
                        departOffset = new Vector3(Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_numTextArrayDepartOffset[0].Value),
                            Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_numTextArrayDepartOffset[1].Value), Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_numTextArrayDepartOffset[2].Value));
                    }
                    Vector3 offset = this.GetToolOffset();
                    Vector3 angleXYS = this.GetToolAngleXYS(false);

                    pathFile.XmlRapidDescription.ApplyOffsetAngleOnProcessSection(offset, angleXYS);
                    
                    pathFile.XmlRapidDescription.ApplyApproachPointSetings(process, m_chkModifyApproach.Checked, approachOffset);
                    pathFile.XmlRapidDescription.ApplyDepartPointSetings(process, m_chkModifyDepart.Checked, departOffset);
                } else {
                    Vector3 angleXYS = this.GetToolAngleXYS(false);
                    if (!angleXYS.AlmostEquals(Vector3.ZeroVector))
                        pathFile.XmlRapidDescription.ApplyOffsetAngleOnProcessSection(Vector3.ZeroVector, angleXYS);
                }
 
                // Call seam creation method
                List<LgMoveInstruction> listMvInst;
                pvCreatePathItemsFromPathFile(pathFile, out listMvInst);
                ApplyTCPAdjustmentForInstructions(listMvInst);

                (MainClass.PathViewToolWindow.Control as PathView).ItemLists.ActiveView.RefreshItemList(false);

                AppSettings.LastPathGenerateDataSetting = _PathGenData.Copy();

                ToolControlServices.CloseActiveToolControl();
            }
            catch(Exception exc) {
                MainClass.OutputLog(LogMessageSeverity.Error, "Create Free Form Path", exc.Message);
            }
        }

        /// <summary>
        /// Converts the offset boxes from the active length unit to SI.
        /// </summary>
        private Vector3 GetToolOffset()
        {
            Vector3 offset = Vector3.ZeroVector;
            offset.x = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_numTextArrayOffset[0].Value);
            offset.y = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_numTextArrayOffset[1].Value);
            offset.z = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_numTextArrayOffset[2].Value);
            return offset;
        }

        /// <summary>
        /// Work and travel angles count only while their sliders are enabled; travel is kept off
        /// exactly ±90, 90 becoming 89.99. Spin is left zero in spherical mode (third combo item)
        /// unless bForceGetZValue is set.
        /// </summary>
        private Vector3 GetToolAngleXYS(bool bForceGetZValue)
        {
            Vector3 anglularXYS = Vector3.ZeroVector;
            anglularXYS.x = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(this.m_sldWorkAngle.Enabled ? this.m_sldWorkAngle.Value : 0);
            double y_value = this.m_sldTravelAngle.Value;
            if(Globals.AlmostEquals(y_value, 90.0))
                y_value = 89.99;
            else if(Globals.AlmostEquals(y_value, -90.0))
                y_value = -89.99;
            anglularXYS.y = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(this.m_sldTravelAngle.Enabled ? y_value : 0);
            if(bForceGetZValue || this.m_cmbAxisConfigType.SelectedIndex != 2)
                anglularXYS.z = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(this.m_sldSpinAngle.Value);
            return anglularXYS;
        }

        /// <summary>
        /// Gathers the inserted targets in path order, a circular via before its end point.
        /// Approach and depart targets are set aside when enabled, the lead points removed from the
        /// copy, and the axis configuration applied to the remaining points. Lead-in targets then
        /// take the first adjusted orientation and lead-out targets the last, each keeping its
        /// position; every other target takes its adjusted matrix.
        /// </summary>
        private void ApplyTCPAdjustmentForInstructions(List<LgMoveInstruction> listMvInst)
        {
            List<RsTarget> listExistTargets = new List<RsTarget>();
            List<Matrix4> listMatrix = new List<Matrix4>();
            List<PathGenerator.PointType> listPointType = new List<PathGenerator.PointType>();

            foreach(LgMoveInstruction inst in listMvInst) {
                PathGenerator.PointType pt = PathGenerator.PointType.Linear;
                if(inst.HasCircPoint) {
                    listExistTargets.Add(inst.CircPoint);
                    listMatrix.Add(inst.CircPoint.Transform.GlobalMatrix);
                    listPointType.Add(PathGenerator.PointType.CircleViaPoint);
                    pt = PathGenerator.PointType.CirclePoint;
                }
                if(inst.HasToPoint) {
                    listExistTargets.Add(inst.ToPoint);
                    listMatrix.Add(inst.ToPoint.Transform.GlobalMatrix);
                    listPointType.Add(pt);
                }
            }
            RsTarget approachTarget = null;
            RsTarget departTarget = null;
            if(this.m_chkUseTargetSetting.Checked && listExistTargets.Count > 0) {
                if(m_chkModifyApproach.Checked) {
                    approachTarget = listExistTargets[0];
                    listExistTargets.RemoveAt(0);
                    listMatrix.RemoveAt(0);
                    listPointType.RemoveAt(0);
                }
                if(m_chkModifyDepart.Checked) {
                    int index = listExistTargets.Count - 1;
                    departTarget = listExistTargets[index];
                    listExistTargets.RemoveAt(index);
                    listMatrix.RemoveAt(index);
                    listPointType.RemoveAt(index);
                }
            }
            
            List<Matrix4> listNewMatrix = new List<Matrix4>(listMatrix);
            List<PathGenerator.PointType> listNewPointType = new List<PathGenerator.PointType>(listPointType);
            // Example: 3 lead-in and 2 lead-out points around 10 process points leave 10 matrices;
            // targets 0..2 get matrix 0, targets 3..12 get matrices 0..9, targets 13..14 get
            // matrix 9.
            if(_countLeadInPoint > 0) {
                listNewMatrix.RemoveRange(0, _countLeadInPoint);
                listNewPointType.RemoveRange(0, _countLeadInPoint);
            }
            if(_countLeadOutPoint > 0) {
                listNewMatrix.RemoveRange(listNewMatrix.Count - _countLeadOutPoint, _countLeadOutPoint);
                listNewPointType.RemoveRange(listNewPointType.Count - _countLeadOutPoint, _countLeadOutPoint);
            }
            
            // The first process point is the reference for fixed orientation.
            _FirstPtOrient = listNewMatrix[0];
            this.ApplyAxisConfiguration(ref listNewMatrix, ref listNewPointType);

            int idx = 0;
            Matrix4 m = Matrix4.Identity;
            foreach(var target in listExistTargets) {
                if(idx < _countLeadInPoint) {
                    m = listNewMatrix[0];
                    m.Translation = target.Transform.GlobalMatrix.Translation;
                } else if(idx < _countLeadInPoint + listNewMatrix.Count) {
                    m = listNewMatrix[idx - _countLeadInPoint];
                } else {
                    m = listNewMatrix[listNewMatrix.Count - 1];
                    m.Translation = target.Transform.GlobalMatrix.Translation;
                }
                target.Transform.GlobalMatrix = m;
                idx++;
                this.SaveInitOptimizationDataToTarget(target);
            }

            // After their neighbours change, approach and depart points are recalculated by the
            // path view.
            if(this.m_chkUseTargetSetting.Checked && listExistTargets.Count > 0) {
                PathItemLists listView = (MainClass.PathViewToolWindow.Control as PathView).ItemLists;
                if(m_chkModifyApproach.Checked) {
                    int itemIndex = listView.ActiveView.FindItemIndexByTarget(listExistTargets[0]);
                    if(itemIndex >= 0)
                        listView.ActiveView.UpdateApproachOrDepartPoint(itemIndex);
                    if(null != approachTarget)
                        SaveInitOptimizationDataToTarget(approachTarget);
                }
                if(m_chkModifyDepart.Checked) {
                    int itemIndex = listView.ActiveView.FindItemIndexByTarget(listExistTargets[listExistTargets.Count - 1]);
                    if(itemIndex >= 0)
                        listView.ActiveView.UpdateApproachOrDepartPoint(itemIndex);
                    if(null != departTarget)
                        SaveInitOptimizationDataToTarget(departTarget);
                }
            }
        }

        /// <summary>
        /// Stores the target's reference frame and local transform as its initial optimization
        /// data.
        /// </summary>
        private void SaveInitOptimizationDataToTarget(RsTarget target)
        {
            LgTarget lgTarget = new LgTarget(target);
            TargetOptimizeData newTargetOptimizeData = new TargetOptimizeData(
                target.ReferenceFrame.Matrix,
                target.Transform.Matrix,
                0);
            lgTarget.OptimizationData = newTargetOptimizeData;
        }

        /// <summary>
        /// Inserts the path file's instructions after the active path item and returns the move
        /// instructions of the new section: the approach just before ProcStart, ProcStart through
        /// ProcEnd, and a depart right after ProcEnd. Nothing happens when the path view is hidden
        /// or has no active item; errors are logged.
        /// </summary>
        private void pvCreatePathItemsFromPathFile(PpPathFile pathFile, out List<LgMoveInstruction> listInsertedMvInst)
        {
            listInsertedMvInst = new List<LgMoveInstruction>();

            if(!MainClass.PathViewToolWindow.Visible)
                return;
            PathItemLists listItemLists = (MainClass.PathViewToolWindow.Control as PathView).ItemLists;
            if(null == listItemLists.ActiveView || null == listItemLists.ActiveView.ActivePathItem)
                return;

            try {
                Station station = Project.ActiveProject as Station;
                RsTask task = station.Irc5Controllers[listItemLists.ActiveView.ControllerIndex].Tasks[listItemLists.ActiveView.TaskIndex];
                bool needRemove = false;
                station.ActiveTask = task;

                PathItem item = listItemLists.ActiveView.ActivePathItem;
                station.ActiveTask.ActivePathProcedure = item.PathProcedure;
                LgPath pathLogic = new LgPath(station.ActiveTask.ActivePathProcedure);

                // start adding update of tool and workobject here
                foreach(RsToolData tool in task.FindDataDeclarationsByType(typeof(RsToolData))) {
                    if(tool.Name == (string)m_cmbTool.SelectedItem) {
                        station.ActiveTask.ActiveTool = tool;
                    }
                }

                foreach(RsWorkObject wobj in task.FindDataDeclarationsByType(typeof(RsWorkObject))) {
                    if(wobj.Name == (string)m_cmbWorkObj.SelectedItem) {
                        station.ActiveTask.ActiveWorkObject = wobj;
                    }
                }
                // end of updating tool and workobject

                int insertInstIdx = 0;
                int viewIndex = listItemLists.ActiveView.ActiveIndex;


                // In edit mode the old section between the stored items is deleted first and the
                // item before it becomes the insertion point.
                if(_IsEditMode) {
                    int firstInstIdx = listItemLists.ActiveView.GetPathItemByIndex(_firstItemIndex).InstructionIndex;
                    int lastInstIdx = listItemLists.ActiveView.GetPathItemByIndex(_lastItemIndex).InstructionIndex;
                    PpBrowser.DeleteCurrentSelectedProcessSectionPath(station.ActiveTask, pathLogic.Path, firstInstIdx, lastInstIdx);

                    item = listItemLists.ActiveView.GetPathItemByIndex(_firstItemIndex - 1);
                    listItemLists.ActiveView.ActivePathItem = item;
                }

                RsInstruction preProcSecMoveInstruction = null;
                // A path divider has no instruction of its own, so a copy of the first instruction
                // is added with that instruction passed as anchor; needRemove makes sure
                // instruction 0 is removed after the insert.
                if(item.ItemType == (int)PathItem.eType.PathDivider) {
                    if(station.ActiveTask.ActivePathProcedure.Instructions.Count > 0) {
                        preProcSecMoveInstruction = station.ActiveTask.ActivePathProcedure.Instructions[0];
                        RsInstruction testPoint = (RsInstruction)preProcSecMoveInstruction.Copy();
                        station.ActiveTask.ActivePathProcedure.Instructions.Add(testPoint, preProcSecMoveInstruction);
                        needRemove = true;
                    } else {
                        preProcSecMoveInstruction = null;
                    }
                } else {
                    preProcSecMoveInstruction = station.ActiveTask.ActivePathProcedure.Instructions[listItemLists.ActiveView.ActivePathItem.InstructionIndex];
                    insertInstIdx = listItemLists.ActiveView.ActivePathItem.InstructionIndex;
                }

                PpXmlRapidDescription xmlRapidDescription = pathFile.XmlRapidDescription;
                LgTask LogicTask = new LgTask(station.ActiveTask.ActivePathProcedure.Parent as RsTask); // active task
                Process process = (Process)m_cmbActiveProcess.SelectedItem;
                PpProcessSectionDescription processSectionDescription = pathFile.XmlRapidDescription.ProcessSectionDescription;
                RobotConfigurationTools.RobotConfiguration rcData = listItemLists.ActiveView.GetConfigSetting(viewIndex);
                if (xmlRapidDescription.ProcedureDescriptions[0].InstructionList.Count > 0) {
                    pathLogic.AddInstructionsFromPathFile(xmlRapidDescription.ProcedureDescriptions[0], (string)m_cmbTool.SelectedItem,
                        (string)m_cmbWorkObj.SelectedItem, Matrix4.Identity, pathFile.RapidNames, preProcSecMoveInstruction, ref viewIndex, true,
                        rcData, false, false);
                    // The scan range is clamped to the procedure's length.
                    int realInstructionCount = pathFile.XmlRapidDescription.ProcedureDescriptions[0].InstructionList.Count;
                    if(insertInstIdx + realInstructionCount > pathLogic.Path.Instructions.Count) {
                        realInstructionCount = pathLogic.Path.Instructions.Count - insertInstIdx;
                    }

                    bool isFindProcSecStart = false;
                    bool isFindProcSecEnd = false;
                    LgMoveInstruction preMvInst = null;
                    for(int i = insertInstIdx; i <= insertInstIdx + realInstructionCount && i < pathLogic.Path.Instructions.Count; ++i) {
                        // The anchor instruction is part of the range but not of the new section,
                        // so it is skipped.
                        if(i == insertInstIdx && preProcSecMoveInstruction != null)
                            continue;
                        LgMoveInstruction mvInst = new LgMoveInstruction((RsMoveInstruction)pathLogic.Path.Instructions[i]);
                        if(isFindProcSecEnd && mvInst.InstructionType == (int)e_InstructionType.Depart) {
                            listInsertedMvInst.Add(mvInst);
                            break;
                        }
                        if(!isFindProcSecStart) {
                            // ProcStart gets the cut name as its SeamName argument and carries the
                            // serialized settings used later by edit mode.
                            if(mvInst.InstructionType == (int)e_InstructionType.ProcStart) {
                                if(pathLogic.Path.Instructions[i].InstructionArguments.Contains("SeamName")) {
                                    pathLogic.Path.Instructions[i].InstructionArguments["SeamName"].Value = m_txtCutName.Text;
                                }
                                mvInst.CutName = m_txtCutName.Text;
                                mvInst.FreeFormPathInfo = PathGenerateData.GetAttributeString(_PathGenData);
                                if(preMvInst != null && preMvInst.InstructionType == (int)e_InstructionType.Approach) {
                                    listInsertedMvInst.Add(preMvInst);
                                }
                                listInsertedMvInst.Add(mvInst);
                                isFindProcSecStart = true;
                            } else {
                                preMvInst = mvInst;
                            }
                        } else {
                            if(mvInst.InstructionType == (int)e_InstructionType.ProcEnd) {
                                isFindProcSecEnd = true;
                            }
                            listInsertedMvInst.Add(mvInst);
                        }
                    }
                }
                
                if(needRemove) {
                    RsInstruction delInst = station.ActiveTask.ActivePathProcedure.Instructions[0];
                    station.ActiveTask.ActivePathProcedure.Instructions.Remove(delInst);
                }

                var myBrowser = (MainClass.BrowserToolWindow.Control as PpBrowser);
                NodeBase activeData = (NodeBase)myBrowser.m_ActiveProcTree.SelectedNode.Tag;
                TreeNode procSecPathNode = null;
                if(activeData.NodeType == NodeBase.ENodeType.ProcessPath)
                    procSecPathNode = myBrowser.m_ActiveProcTree.SelectedNode;
                else if(activeData.NodeType == NodeBase.ENodeType.ProcessSection)
                    procSecPathNode = myBrowser.m_ActiveProcTree.SelectedNode.Parent;
                if(null != procSecPathNode) {
                    myBrowser.UpdateProcessPathNode(procSecPathNode);
                }

                listItemLists.ActiveView.RefreshItemList(viewIndex, false);
            } catch(Exception x) {
                MainClass.OutputLog(LogMessageSeverity.Error, "ImportPathSections", x.ToString());
            }
        }

        private int _countLeadInPoint;
        private int _countLeadOutPoint;

        /// <summary>
        /// Adds lead-in before the points and overlap plus lead-out after them, and records how
        /// many lead points were added for ApplyTCPAdjustmentForInstructions. Lead points take the
        /// neighbouring path orientation and keep their own positions.
        /// </summary>
        private void InsertLeadInLeadOutData(ref List<Matrix4> listMatrix, ref List<PathGenerator.PointType> listPointType)
        {
            Matrix4 leadMat = Matrix4.Identity;
            bool isReversedAxis = m_cmbMaterialSide.SelectedIndex == 1 ? true : false;
            List<Matrix4> leadInPosList = null, leadOutPosList = null;
            List<PathGenerator.PointType> leadInTypeList = null, leadOutTypeList = null;
            List<Matrix4> overlapPosList = null;
            List<PathGenerator.PointType> overlapTypeList = null;
            bool isNeedAddOverlap = false;

            _countLeadInPoint = 0;
            _countLeadOutPoint = 0;

            // Calculation Lead In
            if(m_chkLeadIn.Checked) {
                leadMat = GetMaterialSideMatrix(listMatrix, listPointType, true);
                ConstructLeadData(leadMat, true, isReversedAxis, out leadInPosList, out leadInTypeList);
                for(int i = 0; i < leadInPosList.Count; i++) {
                    Matrix4 m = listMatrix[0];
                    m.Translation = leadInPosList[i].Translation;
                    leadInPosList[i] = m;
                }
            }

            // Calculation overlapping
            isNeedAddOverlap = m_numOverLap.Value > 0;
            if (isNeedAddOverlap) {
                Vector3 srcStartPos = listMatrix[0].Translation;
                isNeedAddOverlap = srcStartPos.AlmostEquals(listMatrix[listMatrix.Count - 1].Translation);
                if (isNeedAddOverlap && m_chkUseTargetSetting.Checked) {
                    Vector3 toolOffset = GetToolOffset();
                    if(!toolOffset.AlmostEquals(Vector3.ZeroVector)) {
                        Matrix4 startMat = listMatrix[0];
                        Matrix4 endMat = listMatrix[listMatrix.Count - 1];
                        startMat.TranslateLocal(toolOffset);
                        endMat.TranslateLocal(toolOffset);
                        srcStartPos = startMat.Translation;
                        isNeedAddOverlap = srcStartPos.AlmostEquals(endMat.Translation);
                    }
                }
            }
            if (isNeedAddOverlap) {
                double overlapDist = (double)m_numOverLap.Value / 1000.0;
                isNeedAddOverlap = _segments.GetSegement(0).GetMatricesByLength(overlapDist, out overlapPosList, out overlapTypeList);
            }


            // Calculation Lead Out
            if (m_chkLeadOut.Checked) {
                if (isNeedAddOverlap) {
                    leadMat = GetMaterialSideMatrix(overlapPosList, overlapTypeList, false);
                } else {
                    leadMat = GetMaterialSideMatrix(listMatrix, listPointType, false);
                }
                ConstructLeadData(leadMat, false, isReversedAxis, out leadOutPosList, out leadOutTypeList);
                leadMat = overlapPosList != null ? overlapPosList[overlapPosList.Count - 1] : listMatrix[listMatrix.Count - 1];
                for(int i = 0; i < leadOutPosList.Count; i++) {
                    Matrix4 m = leadMat;
                    m.Translation = leadOutPosList[i].Translation;
                    leadOutPosList[i] = m;
                }
            }

            // Composite all lead in, out and overlap data
            if (leadInPosList != null && leadInPosList.Count > 0) {
                int lastIndex = leadInPosList.Count - 1;
                // The lead-in's last point is the path start and is dropped; if it ends an arc,
                // the path's first point becomes that arc's end point.
                if (leadInTypeList[lastIndex] == PathGenerator.PointType.CirclePoint) {
                    listPointType[0] = PathGenerator.PointType.CirclePoint;
                }
                leadInPosList.RemoveAt(lastIndex);
                leadInTypeList.RemoveAt(lastIndex);
  
                listMatrix.InsertRange(0, leadInPosList);
                listPointType.InsertRange(0, leadInTypeList);
                _countLeadInPoint = leadInPosList.Count;
            }

            // The closing point's matrix is replaced by the overlap points while its type stays,
            // so the first overlap type is dropped instead to keep both lists the same length.
            if(overlapPosList != null) {
                listMatrix.RemoveAt(listMatrix.Count - 1);
                listMatrix.InsertRange(listMatrix.Count, overlapPosList);
                overlapTypeList.RemoveAt(0);
                listPointType.InsertRange(listPointType.Count, overlapTypeList);
            }

            // The lead-out's first point is where the path ends and is dropped.
            if (leadOutPosList != null && leadOutPosList.Count > 0) {
                leadOutPosList.RemoveAt(0);
                leadOutTypeList.RemoveAt(0);

                listMatrix.InsertRange(listMatrix.Count, leadOutPosList);
                listPointType.InsertRange(listPointType.Count, leadOutTypeList);
                _countLeadOutPoint = leadOutPosList.Count;
            }
        }

        /// <summary>
        /// Reads type, angle or radius and distance for the lead, converts millimetres to metres
        /// and splits the lead with the linear or circular maximum distance. For arcs the distance
        /// is capped at the radius: radius 2 mm and distance 3 mm give 2 mm.
        /// </summary>
        private void ConstructLeadData(Matrix4 mat, bool isLeadIn, bool isReversedXYAxis,
            out List<Matrix4> posList, out List<PathGenerator.PointType> typeList)
        {
            posList = new List<Matrix4>();
            typeList = new List<PathGenerator.PointType>();

            double angleOrRadiusValue = isLeadIn ? (double)m_numInAng.Value : (double)m_numOutAng.Value;
            double distValue = (isLeadIn ? (double)m_numInDist.Value : (double)m_numOutDist.Value) / 1000.0;
            bool isLine = isLeadIn ? (m_cmbInType.SelectedIndex == 0 ? true : false) : (m_cmbOutType.SelectedIndex == 0 ? true : false);
            double maxLen = isLine ? (double)(numericMaxDist.Value) / 1000 : (double)(numericMaxCircDist.Value) / 1000;

            if(isLine) {
                LineInfo info = ConstructLineInfo(mat, angleOrRadiusValue, distValue, isLeadIn, isReversedXYAxis);
                info.Facet(maxLen, out posList, out typeList);
            } else {
                angleOrRadiusValue /= 1000;
                distValue = distValue <= angleOrRadiusValue ? distValue : angleOrRadiusValue;
                CircularArcInfo info = ConstructCircularArcInfo(mat, angleOrRadiusValue, distValue, isLeadIn, isReversedXYAxis);
                info.Facet(maxLen, out posList, out typeList);
            }
        }
        private struct LineInfo
        {
            public Matrix4 StartPt;
            public Matrix4 EndPt;
            /// <summary>
            /// Splits the line into steps of maxLen from the start. Example: length 0.025 and
            /// maxLen 0.01 give points at 0, 0.01, 0.02 and the end.
            /// </summary>
            public void Facet(double maxLen, out List<Matrix4> ptList, out List<PathGenerator.PointType> typeList)
            {
                ptList = new List<Matrix4>();
                typeList = new List<PathGenerator.PointType>();
                ptList.Add(this.StartPt);
                typeList.Add(PathGenerator.PointType.Linear);

                Vector3 expectDir = this.EndPt.Translation - this.StartPt.Translation;
                double expectLen = expectDir.Length();
                expectDir.Normalize();
                Vector3 startPt = this.StartPt.Translation;
                while(expectLen + 1e-6 > maxLen) {
                    Matrix4 m = this.StartPt;
                    m.Translation = startPt + expectDir.Multiply(maxLen);
                    startPt = m.Translation;
                    ptList.Add(m);
                    typeList.Add(PathGenerator.PointType.Linear);
                    expectLen -= maxLen;
                }
                ptList.Add(this.EndPt);
                typeList.Add(PathGenerator.PointType.Linear);
            }
        }

        /// <summary>
        /// The lead leaves the path at the given angle and reaches the given distance along local
        /// y; x is distance divided by tan(angle), zero near 90 degrees. Example lead-in 110
        /// degrees: 70 is used, 0.003 / tan 70 ≈ 0.0011 m, negated unless reversed. Reversed
        /// material side turns both ends a half turn about z; a lead-in runs from the offset point
        /// to the path point.
        /// </summary>
        private PathFromEdge.LineInfo ConstructLineInfo(Matrix4 mat, double angle, double distance, bool isLeadIn, bool isReversedXYAxis)
        {
            double applyAng = isLeadIn ? (180.0 - angle) : angle;
            double x = Math.Abs(applyAng - 90) < 0.1 ? 0 : (distance / Math.Tan(Globals.DegToRad(applyAng)));
            x *= isReversedXYAxis ? 1 : -1;
            Matrix4 endMat = mat;
            endMat.TranslateLocal(x, distance, 0);

            Matrix4 startMat = mat;
            if (isReversedXYAxis) {
                startMat.Rotate(startMat.Translation, new Vector3(startMat.z), Math.PI);
                endMat.Rotate(endMat.Translation, new Vector3(endMat.z), Math.PI);
            }

            return new PathFromEdge.LineInfo() { StartPt = isLeadIn ? endMat : startMat, EndPt = isLeadIn ? startMat : endMat };
        }

        private struct CircularArcInfo
        {
            public Matrix4 StartPt;
            public Matrix4 EndPt;
            public Vector3 Center;
            public double Radius;
            public double Angle;
            /// <summary>
            /// Emits start, then a via and end point for each division, or one via point when the
            /// arc is not divided, ending with the arc end as a circle point.
            /// </summary>
            public void Facet(double maxCirLen, out List<Matrix4> ptList, out List<PathGenerator.PointType> typeList)
            {
                ptList = new List<Matrix4>();
                typeList = new List<PathGenerator.PointType>();
                ptList.Add(this.StartPt);
                typeList.Add(PathGenerator.PointType.Linear);

                List<Matrix4> dividedMatList = this.GetDividedCirclePoint(maxCirLen);
                if (dividedMatList.Count == 0) {
                    ptList.Add(GetMidPoint(this.StartPt, this.EndPt, this.Center));
                    typeList.Add(PathGenerator.PointType.CircleViaPoint);
                } else {
                    Matrix4 startMat = this.StartPt;
                    foreach (var endMat in dividedMatList) {
                        ptList.Add(GetMidPoint(startMat, endMat, this.Center));
                        typeList.Add(PathGenerator.PointType.CircleViaPoint);
                        ptList.Add(endMat);
                        typeList.Add(PathGenerator.PointType.CirclePoint);
                        startMat = endMat;
                    }
                    ptList.Add(GetMidPoint(startMat, this.EndPt, this.Center));
                    typeList.Add(PathGenerator.PointType.CircleViaPoint);
                }
                ptList.Add(this.EndPt);
                typeList.Add(PathGenerator.PointType.CirclePoint);
            }

            /// <summary>
            /// Divisions are floor(arc length / maxCirLen) + 1; below 2 no inner points are made.
            /// Example radius 0.005 m, quarter turn (0.00785 m), maxCirLen 0.003: 3 divisions, 2
            /// inner points every 30 degrees, turned in the arc's direction found from the sign of
            /// (x1 × v)·z1.
            /// </summary>
            private List<Matrix4> GetDividedCirclePoint(double maxCirLen)
            {
                var ret = new List<Matrix4>();
                int divisions = (int)Math.Floor(Radius * Angle / maxCirLen) + 1;
                if(divisions < 2) {
                    return ret;
                }
                Vector3 x1 = this.StartPt.Translation - this.Center;
                x1.Normalize();
                Vector3 z1 = new Vector3(this.StartPt.z);
                Vector3 y1 = z1.Cross(x1);
                Matrix4 c1 = new Matrix4(x1, y1, z1, this.Center);

                Vector3 v = this.EndPt.Translation - this.StartPt.Translation;
                v.Normalize();
                bool isCCW = (x1.Cross(v).Dot(z1)) > 0;
                double angleX = this.Angle / divisions;
                if(!isCCW)
                    angleX = -angleX;
                for(int i = 1; i < divisions; i++) {
                    Matrix4 m = c1;
                    m.Rotate(m.Translation, z1, angleX * i);
                    m.TranslateLocal(Radius, 0, 0);
                    Matrix4 n = this.StartPt;
                    n.Translation = m.Translation;
                    n.Rotate(n.Translation, z1, angleX * i);
                    ret.Add(n);
                }
                return ret;
            }
            /// <summary>
            /// Midpoint lies on the bisector of both radii at the start radius; its frame keeps the
            /// start z, with the first axis the averaged x made perpendicular to z.
            /// </summary>
            public static Matrix4 GetMidPoint(Matrix4 startPt, Matrix4 endPt, Vector3 center)
            {
                Vector3 v1 = startPt.Translation - center;
                Vector3 v2 = endPt.Translation - center;
                Vector3 vd = v1 + v2;
                vd.Normalize();
                Vector3 midPt = center + vd.Multiply(v1.Length());
                Vector3 normZ = new Vector3(startPt.z);
                Vector3 normY = new Vector3(startPt.x + endPt.x);
                normY.Normalize();
                Vector3 normX = normZ.Cross(normY);
                normY = normX.Cross(normZ);
                return new Matrix4(normY, normX, normZ, midPt);
            }
        }

        /// <summary>
        /// Centre lies radius along the local y axis. Reaching the distance needs angle
        /// acos((r-d)/r) and forward offset sqrt(d(2r-d)). Example r = d = 0.003: a quarter turn
        /// and 0.003 forward. The cap in ConstructLeadData keeps the acos argument within 0..1.
        /// </summary>
        private PathFromEdge.CircularArcInfo ConstructCircularArcInfo(Matrix4 mat, double radius, double distance, bool isLeadIn, bool isReversedXYAxis)
        {
            Vector3 newAxis = new Vector3(mat.y);
            Vector3 center = mat.Translation + newAxis.Multiply(radius);
            double angle = Math.Acos((radius - distance) / radius);
            double x = Math.Sqrt(distance * (2 * radius - distance));
            int multiplier = isLeadIn ? -1 : 1;
            multiplier = isReversedXYAxis ? -multiplier : multiplier;
            x *= multiplier;
            Matrix4 sliceEndMat = mat;
            sliceEndMat.TranslateLocal(x, distance, 0);
            sliceEndMat.Rotate(sliceEndMat.Translation, new Vector3(sliceEndMat.z), angle * multiplier);

            Matrix4 sliceStartMat = mat;
            if (isReversedXYAxis) {
                sliceStartMat.Rotate(sliceStartMat.Translation, new Vector3(sliceStartMat.z), Math.PI);
                sliceEndMat.Rotate(sliceEndMat.Translation, new Vector3(sliceEndMat.z), Math.PI);
            }

            return new PathFromEdge.CircularArcInfo() { Radius = radius, Center = center, Angle = angle,
                StartPt = isLeadIn ? sliceEndMat : sliceStartMat, EndPt = isLeadIn ? sliceStartMat : sliceEndMat };
        }

        /// <summary>
        /// Fixed orientation uses the first process point, follow tool path leaves points as they
        /// are, and spherical interpolation uses the negative spin angle.
        /// </summary>
        private void ApplyAxisConfiguration(ref List<Matrix4> listMatrix, ref List<PathGenerator.PointType> listPointType)

        {            
            switch (m_cmbAxisConfigType.SelectedIndex) {
                case AxisConfigType.FixedOrient:
                    this.pvApplyFixedOrientation(this._FirstPtOrient, ref listMatrix, m_radFixedOrientFirstPt.Checked);
                    break;
                case AxisConfigType.FollowToolPath:
                    break;
                case AxisConfigType.SphericalInterp:
                    double angle = (this.GetToolAngleXYS(true)).z;
                    pvApplySphericalInterpolation(ref listMatrix, -angle);
                    break;
            }
        }

        /// <summary>
        /// bOnlyCopyX turns each point about its own z so x faces the fixed x axis; otherwise each
        /// point takes the whole fixed orientation and keeps its position.
        /// </summary>
        private void pvApplyFixedOrientation(Matrix4 fixedOrient, ref List<Matrix4> listMatrix, bool bOnlyCopyX)
        {
            int index = 0;
            int count = listMatrix.Count;
            Vector3 xAxis = fixedOrient.GetAxisVector(Axis.Vx);
            while(index < count){
                if(bOnlyCopyX) {
                    LgTargetMath m = new LgTargetMath(listMatrix[index]);
                    m.TargetMatrix_RotateAround_Z_To_Vector(xAxis);
                    listMatrix[index] = m.TargetMatrix;
                } else {
                    listMatrix[index] = new Matrix4(fixedOrient.x, fixedOrient.y, fixedOrient.z, listMatrix[index].t);
                }
                index++;
            }
        }

        /// <summary>
        /// Aligns each point's x with the path: a linear point points to the next one, while a
        /// point followed by a via point and its arc end gets circle tangents and moves on by two.
        /// The last point is only turned by rotatedAng.
        /// </summary>
        private void pvApplyProfileTracking(ref List<Matrix4> listMatrix, ref List<PathGenerator.PointType> listPointType, double rotatedAng)
        {
            int index = 0;
            int count = listMatrix.Count;

            while(index < count - 1) {
                if(listPointType[index + 1] == PathGenerator.PointType.CircleViaPoint) {
                    Matrix4 m1, m2;
                    GetAdjustedMatrixByPathDirection(listMatrix[index], listMatrix[index + 1], listMatrix[index + 2], rotatedAng, out m1, out m2);
                    listMatrix[index] = m1;
                    listMatrix[index + 1] = m2;
                    index = index + 2;
                } else {
                    Matrix4 m1;
                    GetAdjustedMatrixByPathDirection(listMatrix[index], listMatrix[index + 1], rotatedAng, out m1);
                    listMatrix[index] = m1;
                    index++;
                }
            }
            if(index == count - 1 && rotatedAng != 0) {
                Matrix4 last = listMatrix[index];
                last.Rotate(last.Translation, new Vector3(last.z), rotatedAng);
                listMatrix[index] = last;
            }
        }

        /// <summary>
        /// x is set along the line to the next point and z kept as near as possible, then turned by
        /// rotatedAng about z.
        /// </summary>
        private void GetAdjustedMatrixByPathDirection(Matrix4 lineStartPt, Matrix4 lineEndPt, double rotatedAng, out Matrix4 matStartPt)
        {
            matStartPt = lineStartPt;
            Vector3 t = lineEndPt.Translation - lineStartPt.Translation;
            Vector3 fixed_z = new Vector3(lineStartPt.z);

            matStartPt = this.ConstructOrientByFixedXAxisAndAdjustZAxis(t, fixed_z, lineStartPt.Translation, ref lineStartPt);

            if(rotatedAng != 0) {
                matStartPt.Rotate(matStartPt.Translation, fixed_z, rotatedAng);
            }
        }

        /// <summary>
        /// Finds the circle through the three points; start and via points take the tangent (axis
        /// cross radial) as x. If no circle is found, an error is logged and both points stay as
        /// they were.
        /// </summary>
        private void GetAdjustedMatrixByPathDirection(Matrix4 cirStartPt, Matrix4 cirMiddlePt, Matrix4 cirEndPt, double rotatedAng, out Matrix4 matStartPt, out Matrix4 matMiddlePt)
        {
            matStartPt = cirStartPt;
            matMiddlePt = cirMiddlePt;
            Vector3 center = new Vector3(), axis = new Vector3();
            double radius = 0;
            if(!MathFunctions.ThreePointCircle(cirStartPt.Translation, cirMiddlePt.Translation, cirEndPt.Translation,
                ref radius, ref center, ref axis)) {
                MainClass.OutputLog(LogMessageSeverity.Error, "Axis Configuration - Following Tool Path", "Three points are not in one circle.");
                return;
            }
            Vector3 x = cirStartPt.Translation - center;
            x.Normalize();
            Vector3 newXAxis = axis.Cross(x);
            Vector3 fixed_z = new Vector3(cirStartPt.z);
            matStartPt = this.ConstructOrientByFixedXAxisAndAdjustZAxis(
                newXAxis, fixed_z, cirStartPt.Translation, ref cirStartPt);

            x = cirMiddlePt.Translation - center;
            x.Normalize();
            newXAxis = axis.Cross(x);
            fixed_z = new Vector3(cirMiddlePt.z);
            matMiddlePt = this.ConstructOrientByFixedXAxisAndAdjustZAxis(
                newXAxis, fixed_z, cirMiddlePt.Translation, ref cirMiddlePt);

            if(rotatedAng != 0) {
                matStartPt.Rotate(matStartPt.Translation, new Vector3(matStartPt.z), rotatedAng);
                matMiddlePt.Rotate(matMiddlePt.Translation, new Vector3(matMiddlePt.z), rotatedAng);
            }

        }
        
        /// <summary>
        /// Keeps x, makes z perpendicular to it and completes y; returns possibleMat when x lies
        /// along z.
        /// </summary>
        private Matrix4 ConstructOrientByFixedXAxisAndAdjustZAxis(Vector3 xvec, Vector3 zvec, Vector3 pos, ref Matrix4 possibleMat)
        {
            xvec.Normalize();
            zvec.Normalize();
            Vector3 yvec = zvec.Cross(xvec);
            if(yvec.AlmostEquals(Vector3.ZeroVector))
                return possibleMat;
            yvec.Normalize();
            zvec = xvec.Cross(yvec);
            zvec.Normalize();
            return new Matrix4(xvec, yvec, zvec, pos);        
        }

        
        /// <summary>
        /// The user radio button selects interpolation without rotation about z; otherwise rotation
        /// is included.
        /// </summary>
        private void pvApplySphericalInterpolation(ref List<Matrix4> listMatrix, double rotatedAng)
        {
            SphericalInterpolationHelper.eSphericalInterpType sphericalInterpType =
                SphericalInterpolationHelper.eSphericalInterpType.WithZRotation;
            if (m_radFixedOrientUser.Checked) {
                sphericalInterpType = SphericalInterpolationHelper.eSphericalInterpType.NoZRotation;            
            }
            _sphericalInterpHelper.SetInterpConfiguration(sphericalInterpType);
            _sphericalInterpHelper.ApplyInterpolation(ref listMatrix, rotatedAng);
        }

        private void Sliders_ValueChanged(object sender, EventArgs e)
        {
            this.ShowUserOrientGeometry();
        }

        private void Sliders_Click(object sender, EventArgs e)
        {
            this.ShowUserOrientGeometry();
        }

        /// <summary>
        /// Marked as flags, each member a separate bit; GetPathFile passes 32, 64 and 128 and
        /// pvCreatePathItemsFromPathFile compares against Approach, Depart, ProcStart and ProcEnd.
        /// </summary>
        [Flags]
        public enum e_InstructionType
        {
            Air = 1,
            Search = 2,
            SingleProc = 4,
            Approach = 8,
            Depart = 16,
            ProcStart = 32,
            ProcVia = 64,
            ProcEnd = 128,
            None = 256,
        }
    }
}
