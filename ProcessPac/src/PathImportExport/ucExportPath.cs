/*
 * Builds and fills a panel that gathers what an export of robot program content needs: a
 * description, the target folder and file name, a reference frame, and a list of checkboxes naming
 * paths to include. One of the two UpdateControl overloads has to run first. The tree-node
 * overload describes a whole part cycle or a single path procedure. The path-view overload
 * describes a range of instruction indexes and may recognise exactly one complete process section
 * in it. Both overloads reset the shared description fields, fill the included-paths panel through
 * AddToIncludedPaths, and rebuild the reference-frame list with a default selection. The caller
 * then reads the chosen frame, the checked paths, the suggested file name and the description
 * objects back through the properties.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppUserControls;
using ProcessPac.TreeViewNodeData;
using ABB.Robotics.Math;
using ProcessPac.GenericData;

namespace ProcessPac.PathImportExport
{
    public class ucExportPath : CommonUCInterface
    {
        /// <summary>
        /// Created in BuildControls rather than by the designer, and given a newly built
        /// RefCoordSys on each successful UpdateControl. DeactivateControl disposes it.
        /// </summary>
        private ReferenceComboBox m_RefCoordSystem;
        /// <summary>
        /// Frames are added in a fixed order: world, robot base, UCS, parent work object, and
        /// optionally the first process target. Combo indexes 0 to 4 therefore match the values
        /// ReferenceType returns.
        /// </summary>
        private ABB.Robotics.RobotStudio.Stations.Forms.RefCoordSys refCoordSys;
        private ABB.Robotics.RobotStudio.Stations.Forms.WorldRefCoordSys worldRefCoordSys;
        private ABB.Robotics.RobotStudio.Stations.Forms.LocalRefCoordSys robotBase;
        private ABB.Robotics.RobotStudio.Stations.Forms.UcsRefCoordSys ucsRefCoordSys;
        private ABB.Robotics.RobotStudio.Stations.Forms.ParentRefCoordSys parentRefCoordSys;
        /// <summary>
        /// Created and added as the fifth frame only when the path-view overload ends with a first
        /// process target.
        /// </summary>
        private ABB.Robotics.RobotStudio.Stations.Forms.LocalRefCoordSys rcsFirstProcessTarget;
        /// <summary>
        /// Set only by the path-view overload. It holds the to-point of the first process start, or
        /// else of the first air move on a work object other than "wobj0". Failing both, it holds
        /// the first air move target seen.
        /// </summary>
        private ABB.Robotics.RobotStudio.Stations.RsTarget _FirstProcessTarget;
        /// <summary>
        /// Filled while scanning a path-view selection. ProcessSectionDescription exposes it only
        /// while _IsProcessSection is true.
        /// </summary>
        private PpProcessSectionDescription _ProcessSectionDescription;
        private PpPartDescription _PartDescription;
        private PpPathDescription _PathDescription;

        private string _StationName = "";
        private string _ControllerName = "";
        private string _TaskName = "";
        /// <summary>
        /// Holds the task mechanism's MechanismType cast to int. The initial 2 only applies before
        /// any UpdateControl.
        /// </summary>
        private int _MechanismType = 2;
        /// <summary>
        /// These two fields are an inclusive index range of the selected path-view items. It drives
        /// the scan and also appears in the suggested file name and the description text.
        /// </summary>
        private int _MinPathViewIndex;
        private int _MaxPathViewIndex;
        /// <summary>
        /// Set true only by the path-view overload, and only when the selection holds exactly one
        /// process start and one process end with one shared work object and tool.
        /// </summary>
        private bool _IsProcessSection;
        /// <summary>
        /// Name of the path procedure that owns the first non-null item in the selected range.
        /// </summary>
        private string _FirstPathProcedureName = "";
        /// <summary>
        /// Seam name of the first process start. It is used in the template file name and the
        /// description.
        /// </summary>
        private string _FirstProcSectionSeamName = "";

        #region Controls
        private Label m_lbFileName;
        private Label m_FileName;
        private Label m_lbDescription;
        private TextBox m_Description;
        private Label m_lbReference;

        private Label m_lbFilePath;
        private Label m_FilePath;

        private ToolTip m_ToolTip;
        private System.ComponentModel.IContainer components;
        private Panel m_IncludedPaths;
        private Label m_lbIncludedPaths;
        #endregion

        /// <summary>
        /// BuildControls repositions controls that InitializeComponent creates, so the two calls
        /// must stay in this order.
        /// </summary>
        public ucExportPath(int Width)
        {
            InitializeComponent();
            BuildControls(Width);
        }

        /// <summary>
        /// Stacks each label directly above its field at x = 0, with a 4-pixel gap between groups,
        /// replacing the designer positions. The running y becomes the control height. For example,
        /// y starts at 6, a 13-pixel label brings it to 19, and the 70-pixel text box plus the gap
        /// brings it to 93.
        /// </summary>
        private void BuildControls(int Width)
        {
            this.Width = Width;

            int x = 0;
            int y = 6;
            int dist_v = 4;

            //Description
            m_lbDescription.Location = new Point(x, y);
            m_lbDescription.Text = ResManager.GetString("Label_Description");
            y += m_lbDescription.Height;
            m_Description.Location = new Point(x, y);
            // The description box takes the full client width, which follows the Width just
            // assigned. The other fields copy its width.
            m_Description.Size = new Size(ClientSize.Width, 70);
            y += m_Description.Height + dist_v;

            //Path
            m_lbFilePath.Location = new Point(x, y);
            m_lbFilePath.Text = ResManager.GetString("Label_Path");
            y += m_lbFilePath.Height;
            m_FilePath.Location = new Point(x, y);
            m_FilePath.Width = m_Description.Width;
            y += m_FilePath.Height + dist_v;

            //File Name
            m_lbFileName.Location = new Point(x, y);
            m_lbFileName.Text = ResManager.GetString("Label_FileName");
            y += m_lbFileName.Height;
            m_FileName.Location = new Point(x, y);
            m_FileName.Width = m_Description.Width;
            y += m_FileName.Height + dist_v;

            //Ref Coord System
            m_lbReference.Location = new Point(x, y);
            m_lbReference.Text = ResManager.GetString("Label_ReferenceFrame");
            y += m_lbReference.Height;
            // The combo box is added to Controls here and anchored left and right, so it stretches
            // with the control like the designer fields.
            m_RefCoordSystem = new ReferenceComboBox();
            m_RefCoordSystem.Location = new Point(x, y);
            m_RefCoordSystem.Width = m_Description.Width;
            m_RefCoordSystem.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                                                 | System.Windows.Forms.AnchorStyles.Right);
            this.Controls.Add(m_RefCoordSystem);

            y += m_RefCoordSystem.Height + dist_v;

            //Include
            m_lbIncludedPaths.Location = new Point(x, y);
            m_lbIncludedPaths.Text = ResManager.GetString("Label_IncludedPaths");
            y += m_lbIncludedPaths.Height;
            m_IncludedPaths.Location = new Point(x, y);
            m_IncludedPaths.Width = m_Description.Width;
            y += m_IncludedPaths.Height + dist_v;

            //Tooltips
            m_ToolTip.SetToolTip(m_Description, ResManager.GetString("ToolTip_ExportPath_Description"));
            m_ToolTip.SetToolTip(m_lbReference, ResManager.GetString("ToolTip_ExportPath_RefCoordSys"));
            // One tooltip is built from two resource strings joined by a line break.
            m_ToolTip.SetToolTip(m_lbIncludedPaths, ResManager.GetString("ToolTip_ExportPath_IncludedPaths_I")
                       + "\r\n" + ResManager.GetString("ToolTip_ExportPath_IncludedPaths_II"));

            // The final height is the bottom of the included-paths panel plus one gap.
            Height = y;
        }

        /// <summary>
        /// Describes the selected tree node as either a part cycle or a single path procedure.
        /// Every path returns true, including the missing-procedure case, so a caller detects
        /// failure only through a non-empty ErrorMessage. The description text is refreshed at the
        /// end.
        /// </summary>
        public bool UpdateControl(TreeNode SelectedNode, out string ErrorMessage)
        {
            _IsProcessSection = false;
            ErrorMessage = "";

            // The node's Tag has to be a NodeBase whose ControllerIndex and TaskIndex index the
            // active station's IRC5 controllers and that controller's tasks.
            NodeBase lg = (NodeBase)SelectedNode.Tag;

            Station station = (Station)ABB.Robotics.RobotStudio.Project.ActiveProject;
            LgController lgController = new LgController(station.Irc5Controllers[lg.ControllerIndex]);
            LgTask lgTask = new LgTask(lgController.Controller.Tasks[lg.TaskIndex]);

            _StationName = station.Name;
            _TaskName = lgTask.Task.Name;
            _MechanismType = (int) lgTask.Task.Mechanism.MechanismType;
            _ControllerName = lgController.ShortName();

            // Clears the results of any earlier call, so that only the description matching this
            // node type ends up non-null.
            _ProcessSectionDescription = null;
            _PartDescription = null;
            _PathDescription = null;
            _FirstProcessTarget = null;

            // Will hold the first non-empty work object name other than "wobj0" found on a move
            // with a to-point. It later picks the parent frame.
            string commonWObjName = "";

            m_lbIncludedPaths.Visible = true;
            m_IncludedPaths.Visible = true;
            // The panel is rebuilt on each call. AddToIncludedPaths places boxes by the current
            // count, so clearing restarts the column at the top.
            m_IncludedPaths.Controls.Clear();

            // Part cycle: the node itself and each child that resolves to a path procedure are
            // listed checked but disabled, and every child name goes into the cycle.
            if (lg.NodeType == NodeBase.ENodeType.PartCycle)
            {
                // Disabled entries are skipped by IncludedPaths, so the part and its direct child
                // paths never appear in that list.
                AddToIncludedPaths(SelectedNode.Text, true, false, lg.NodeType);

                PpCycleProcNames names = new PpCycleProcNames();
                for (int i = 0; i < SelectedNode.Nodes.Count; i++)
                {
                    // The name is added to the cycle even when no path procedure of that name
                    // exists in the task.
                    names.Add(SelectedNode.Nodes[i].Text);
                    RsPathProcedure pathProcProcedure = lgTask.FindPathProcedure(SelectedNode.Nodes[i].Text);
                    if (pathProcProcedure != null)
                    {
                        AddToIncludedPaths(pathProcProcedure.Name, true, false, NodeBase.ENodeType.ProcessPath);
                        // Only the first qualifying move across all children sets the work object.
                        // Once it is found, later children are not scanned.
                        if (commonWObjName == "")
                        {
                            for (int j = 0; j < pathProcProcedure.Instructions.Count; j++)
                            {
                                if (pathProcProcedure.Instructions[j] is RsMoveInstruction)
                                {
                                    LgMoveInstruction lgMove = new LgMoveInstruction((RsMoveInstruction)pathProcProcedure.Instructions[j]);
                                    // The comparison ignores case. A move on "WObj0" is skipped,
                                    // while one on any other non-empty name is taken.
                                    if (lgMove.HasToPoint
                                        && lgMove.WObjName.ToLower() != "wobj0" && lgMove.WObjName.Length > 0)
                                    {
                                        commonWObjName = lgMove.WObjName;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                PpCycle cycle = new PpCycle(names);
                cycle.PartName = SelectedNode.Text;

                _PartDescription = new PpPartDescription(cycle);
                _PartDescription.PathType = lg.NodeType;

                // When the part procedure exists, its path type overrides the node type stored
                // just above, and its module and sync setting are copied.
                RsPathProcedure partProcDefinitionDecln = lgTask.FindPartProcedure(SelectedNode.Text, false);
                if (partProcDefinitionDecln != null)
                {
                    LgPartProcedure lgPartProcDefinition = new LgPartProcedure(partProcDefinitionDecln);
                    _PartDescription.PathType = lgPartProcDefinition.PathType;
                    _PartDescription.ModuleName = lgPartProcDefinition.Path.ModuleName;
                    _PartDescription.SyncAsInlineDataSetting = lgPartProcDefinition.SyncAsInlineDataSetting;

                    _PartDescription.PathBeforeName = lgPartProcDefinition.PathBeforeName;
                    // Before and after paths are listed checked and enabled, so the user may drop
                    // them. They are tagged ServiceCycle, so the call scan below does not expand
                    // them.
                    if (_PartDescription.PathBeforeName != string.Empty)
                    {
                        AddToIncludedPaths(_PartDescription.PathBeforeName, true, true, NodeBase.ENodeType.ServiceCycle);
                    }

                    _PartDescription.PathAfterName = lgPartProcDefinition.PathAfterName;
                    if (_PartDescription.PathAfterName != string.Empty)
                    {
                        AddToIncludedPaths(_PartDescription.PathAfterName, true, true, NodeBase.ENodeType.ServiceCycle);
                    }

                    // The part data is looked up as a "partdata" declaration. A non-empty AdvPart
                    // field inside it names a "partadv" declaration, which is captured as well.
                    if (lgPartProcDefinition.PartDataName != "")
                    {
                        RsGenericDataDeclaration dataDecln = lgTask.FindGenericDataByTypeAndName("partdata", lgPartProcDefinition.PartDataName);
                        if (dataDecln != null)
                        {
                            _PartDescription.PartDataDescription = new PpGenericDataDescription(dataDecln);
                            PartData pd = new PartData(dataDecln.InitialExpression);
                            if (pd.AdvPart.Length > 0)
                            {
                                RsGenericDataDeclaration advPartDataDecln = lgTask.FindGenericDataByTypeAndName("partadv", pd.AdvPart);
                                if (advPartDataDecln != null)
                                {
                                    _PartDescription.AdvPartDataDescription 
                                           = new PpGenericDataDescription(advPartDataDecln);
                                }
                            }
                        }
                    }
                }
            }
            else //path
            {
                // Every other node type is treated as one path procedure named by the node text.
                RsPathProcedure pathProcDefintionDecln = lgTask.FindPathProcedure(SelectedNode.Text);
                if (pathProcDefintionDecln != null)
                {
                    LgPath lgPathProcDefinition = new LgPath(pathProcDefintionDecln);
                    AddToIncludedPaths(lgPathProcDefinition.Path.Name, true, false, lg.NodeType);

                    _PathDescription = new PpPathDescription(lgPathProcDefinition.Path.Name);
                    _PathDescription.PathType = lgPathProcDefinition.PathType;
                    _PathDescription.ModuleName = lgPathProcDefinition.Path.ModuleName;
                    _PathDescription.SyncAsInlineDataSetting = lgPathProcDefinition.SyncAsInlineDataSetting;
                    // Setup cycles use SetupDataName and service cycles use ServiceDataName. Both
                    // are resolved as "menudata" declarations, and other path types get no menu
                    // data.
                    if (lg.NodeType == NodeBase.ENodeType.SetupCycle
                        && lgPathProcDefinition.SetupDataName != "")
                    {
                        RsGenericDataDeclaration dataDecln = lgTask.FindGenericDataByTypeAndName("menudata", 
                                                                                  lgPathProcDefinition.SetupDataName);
                        if (dataDecln != null)
                        {
                            _PathDescription.MenuDataDescription = new PpGenericDataDescription(dataDecln);
                        }
                    }
                    else if (lg.NodeType == NodeBase.ENodeType.ServiceCycle
                             && lgPathProcDefinition.ServiceDataName != "")
                    {
                        RsGenericDataDeclaration dataDecln = lgTask.FindGenericDataByTypeAndName("menudata",
                                                                           lgPathProcDefinition.ServiceDataName);
                        if (dataDecln != null)
                        {
                            _PathDescription.MenuDataDescription = new PpGenericDataDescription(dataDecln);
                        }
                    }
                    // Applies the same first-qualifying-move rule as for part children, scanning
                    // only this procedure.
                    if (commonWObjName == "")
                    {
                        for (int j = 0; j < pathProcDefintionDecln.Instructions.Count; j++)
                        {
                            if (pathProcDefintionDecln.Instructions[j] is RsMoveInstruction)
                            {
                                LgMoveInstruction lgMove = new LgMoveInstruction((RsMoveInstruction)pathProcDefintionDecln.Instructions[j]);
                                if (lgMove.HasToPoint
                                    && lgMove.WObjName.ToLower() != "wobj0" && lgMove.WObjName.Length > 0)
                                {
                                    commonWObjName = lgMove.WObjName;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Returns before the frame list and description are rebuilt, so the combo box
                    // keeps whatever frames it held before. The panel shows nothing.
                    ErrorMessage = ResManager.GetString("MSG_Procedure") + ": " + SelectedNode.Text + " " 
                                      + ResManager.GetString("MSG_CouldNotBeFoundInStation");
                    return true;
                }
            }

            //Populate Called Control Paths
            int ctrl = m_IncludedPaths.Controls.Count;
            for (int i = 0; i < ctrl; i++)
            {
                CheckBox ck = (CheckBox)m_IncludedPaths.Controls[i];
                // Tag holds a boxed NodeBase.ENodeType. Entries tagged ServiceCycle are never
                // scanned for calls.
                if ((int)ck.Tag != (int)NodeBase.ENodeType.ServiceCycle)
                {
                    RsPathProcedure pathProcProcedure = lgTask.FindPathProcedure(ck.Text);
                    if (pathProcProcedure != null)
                    {
                        LgPath lgPath = new LgPath(pathProcProcedure);
                        // Callee names come back as strings. Names with no matching path procedure
                        // in the task are skipped.
                        ArrayList calles = lgPath.FindPathProcCalls(true);
                        if (calles.Count > 0)
                        {
                            for (int j = 0; j < calles.Count; j++)
                            {
                                RsPathProcedure pproc = lgTask.FindPathProcedure((string)calles[j]);
                                if (pproc != null)
                                {
                                    LgPath lgPathCalle = new LgPath(pproc);
                                    // Callees are added checked and enabled, so IncludedPaths
                                    // returns them unless unchecked. A name already listed is left
                                    // as it is.
                                    AddToIncludedPaths(pproc.Name, true, true, lgPathCalle.PathType);
                                }
                            }
                        }
                    }
                }
            }
            // newctrl is larger than ctrl only if the first pass added something. Only that newly
            // added slice is scanned.
            int newctrl = m_IncludedPaths.Controls.Count;
            if (ctrl < newctrl)
            {
                for (int i = ctrl; i < newctrl; i++)
                {
                    CheckBox ck = (CheckBox)m_IncludedPaths.Controls[i];
                    if ((int)ck.Tag != (int)NodeBase.ENodeType.ServiceCycle)
                    {
                        RsPathProcedure pathProcProcedure = lgTask.FindPathProcedure(ck.Text);
                        if (pathProcProcedure != null)
                        {
                            LgPath lgPath = new LgPath(pathProcProcedure);
                            ArrayList calles = lgPath.FindPathProcCalls(true);
                            if (calles.Count > 0)
                            {
                                for (int j = 0; j < calles.Count; j++)
                                {
                                    RsPathProcedure pproc = lgTask.FindPathProcedure((string)calles[j]);
                                    if (pproc != null)
                                    {
                                        LgPath lgPathCalle = new LgPath(pproc);
                                        AddToIncludedPaths(pproc.Name, true, true, lgPathCalle.PathType);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every service cycle in the task is offered unchecked. Entries already listed keep
            // their earlier state, because duplicates are not added.
            AddOtherServicePathsToIncludedPaths(lgTask.Task);



            //Default Ref Coord System
            RsWorkObject workObject = lgTask.Task.ActiveWorkObject;
            if (commonWObjName == "")
            {
                commonWObjName = "wobj0";
            }
            foreach (RsWorkObject wobj in 
                                 lgTask.Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
                if (wobj.Name.ToLower() == commonWObjName.ToLower())
                {
                    workObject = wobj;
                    break; 
                }
            }

            // The order here fixes the combo indexes: world 0, robot base 1, UCS 2, parent work
            // object 3.
            refCoordSys = new RefCoordSys();

            worldRefCoordSys = new WorldRefCoordSys();
            refCoordSys.Items.Add(worldRefCoordSys);

            robotBase = new LocalRefCoordSys(lgTask.Task.Mechanism.Name);

            // The robot base frame takes the transform of the task's mechanism.
            robotBase.Transform = lgTask.Task.Mechanism.Transform;
            refCoordSys.Items.Add(robotBase);

            ucsRefCoordSys = new UcsRefCoordSys();
            refCoordSys.Items.Add(ucsRefCoordSys);

            parentRefCoordSys = new ParentRefCoordSys(workObject.Name);

            parentRefCoordSys.Transform = workObject.ObjectFrame; 
            refCoordSys.Items.Add(parentRefCoordSys);

            m_RefCoordSystem.RefCoordSys = refCoordSys;
            // Tree-node exports always start with the parent work object frame selected.
            m_RefCoordSystem.SelectedIndex = 3;

            // Runs after the description objects are set, because the text branches on which of
            // them is non-null.
            SetInitialDescriptionText();
            return true;
        }

        /// <summary>
        /// Describes the selected range of path-view items, checking that the ends are valid. It
        /// detects whether the range is one complete process section and chooses the work object
        /// and first target that seed the reference frames. It returns false with ErrorMessage set
        /// on a rejected selection. It does not call SetInitialDescriptionText.
        /// </summary>
        public bool UpdateControl(ItemListView View, out string ErrorMessage)
        {
            ErrorMessage = "";
            _IsProcessSection = false;

            Station station = (Station)ABB.Robotics.RobotStudio.Project.ActiveProject;
            _StationName = station.Name;

            // The task comes from the view's RsData, and the controller is that task's parent cast
            // to RsIrc5Controller.
            LgTask lgTask = new LgTask(View.RsData);

            _TaskName = lgTask.Task.Name;
            _MechanismType = (int) lgTask.Task.Mechanism.MechanismType;

            LgController lgController = new LgController((RsIrc5Controller)lgTask.Task.Parent);
            _ControllerName = lgController.ShortName();

            RsWorkObject workObject = lgTask.Task.ActiveWorkObject;

            _ProcessSectionDescription = null;
            _PartDescription = null;
            _PathDescription = null;
            _FirstPathProcedureName = "";
            _FirstProcessTarget = null;
            //Defaults
                 int n_ProcessStart = 0;
                 int n_Process = 0;
                 int n_Depart = 0;
                 int n_Approach = 0;
                 int n_ProcessStyleSync = 0;
                 bool foundProcessStart = false;
            _MinPathViewIndex = View.SelectedIndexMin;
            _MaxPathViewIndex = View.SelectedIndexMax;

            m_lbIncludedPaths.Visible = true;
            m_IncludedPaths.Visible = true;
            m_IncludedPaths.Controls.Clear();

            // A single ProcStart item, not a range, is widened to its section's start and end
            // items, so the whole section is exported.
            if (!View.RangeSelected && View.ActivePathItem.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
            {
                PathItem startSectionItem = View.GetStartOfProcessItem(View.ActivePathItem.Index, true);
                if (startSectionItem == null)
	            {
		             ErrorMessage = ResManager.GetString("MSG_ProcStartNotFound");
		             return false;
	            }
                _MinPathViewIndex = startSectionItem.Index;

                PathItem endSectionItem = View.GetEndOfProcessItem(View.ActivePathItem.Index, true);
                if (endSectionItem == null)
                {
                    ErrorMessage = ResManager.GetString("MSG_ProcEndNotFound");
                    return false;
                }
                _MaxPathViewIndex = endSectionItem.Index;
            }

            bool firstProcessTargetFound = false;
            string commonWObjName = "wobj0";
            string commonToolName = "tool0";
            // Inclusive scan. Indexes with no item are skipped.
            for (int j = _MinPathViewIndex; j <= _MaxPathViewIndex; j++)
            {
                PathItem item = View.GetPathItemByIndex(j);
                if (item != null)
                {
                    if (item.ItemType == (int)PathItem.eType.Rapid
                        || item.ItemType == (int)PathItem.eType.Rapid)
                    {
                        // For a Rapid item, a path-procedure call adds the called name; otherwise
                        // the names taken from argument values are added as one entry. These
                        // entries are tagged ServiceCycle and are not expanded further.
                        LgActionInstruction lg = new LgActionInstruction((RsActionInstruction)item.PathProcedure.Instructions[item.InstructionIndex]);
                        if (lg.IsPathProcedureCall)
                        {
                            AddToIncludedPaths(lg.ActionInstruction.Name, true, true, NodeBase.ENodeType.ServiceCycle);
                        }
                        else
                        {
                            string procs = lg.GetProcCallsByArgumentValue();
                            if (procs != string.Empty)
                            {
                                AddToIncludedPaths(procs, true, true, NodeBase.ENodeType.ServiceCycle);
                            }
                        }
                    }

                    // Records the procedure of the first non-null item, which is used in the
                    // fallback file name and description.
                    if (_FirstPathProcedureName == "") 
                    {
                        _FirstPathProcedureName = item.PathProcedure.Name;
                    }

                    // Boundary checks run in this order, and the first failure returns false: a
                    // lone item cannot be Approach, the first cannot be Depart, and the last
                    // cannot be Approach, circular or via.
                    if (j == _MinPathViewIndex && _MinPathViewIndex == _MaxPathViewIndex
                          && item.InstructionType == (int)LgTarget.e_InstructionType.Approach)
                    {
                        ErrorMessage = ResManager.GetString("MSG_OnlySelectedItemCannotBeApproach");
                        return false;
                    }
                    if (j == _MinPathViewIndex && item.InstructionType == (int)LgTarget.e_InstructionType.Depart)
                    {
                        ErrorMessage = ResManager.GetString("MSG_FirstCannotBeDepart");
                        return false;
                    }
                    if (j == _MaxPathViewIndex && item.InstructionType == (int)LgTarget.e_InstructionType.Approach)
                    {
                        ErrorMessage = ResManager.GetString("MSG_LastCannotBeApproach");
                        return false; 
                    }
                    if (j == _MaxPathViewIndex)
                    {
                        if (item.IsCircTarget || item.IsViaTarget)
                        {
                            ErrorMessage = ResManager.GetString("MSG_LastCannotBeCircOrVia");
                            return false;
                        }
                    }

                    // Only items with an ordinary target (not circular or via) take part in the
                    // work object and tool checks and the counts.
                    if (item.HasTarget && !item.IsCircTarget && !item.IsViaTarget)
                    {
                        LgPath lgPath = new LgPath(item.PathProcedure);
                        LgMoveInstruction lgMove = new LgMoveInstruction((RsMoveInstruction)lgPath.Path.Instructions[item.InstructionIndex]);

                        // The common work object starts as "wobj0", and the first other name
                        // replaces it. A later different name sets it to "", and it stays "" from
                        // then on. Example: wobj0, wA, wA gives "wA"; wA, wB gives "".
                        if (lgMove.WObjName.ToLower() != "wobj0")
                        {
                            if (commonWObjName.ToLower() == "wobj0")
                            {
                                commonWObjName = lgMove.WObjName;
                            }
                            else if (commonWObjName.ToLower() != lgMove.WObjName.ToLower())
                            {
                                commonWObjName = "";
                            }
                        }

                        // The tool follows the same rule with "tool0" as the neutral name.
                        if (lgMove.ToolName.ToLower() != "tool0")
                        {
                            if (commonToolName.ToLower() == "tool0")
                            {
                                commonToolName = lgMove.ToolName;
                            }
                            else if (commonToolName.ToLower() != lgMove.ToolName.ToLower())
                            {
                                commonToolName = "";
                            }
                        }

                        //process section
                        if (item.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
                        {
                            n_ProcessStart++;
                            if (n_ProcessStart == 1)
                            {
                                if (n_Process + n_ProcessStyleSync + n_Depart == 0)
                                {
                                    foundProcessStart = true;
                                }
                                //Look for SeamName
                                _FirstProcSectionSeamName = lgMove.GetSeamName(true);
                                if (_FirstProcSectionSeamName == string.Empty)
                                {
                                    _FirstProcSectionSeamName = lgPath.GetSeamNameNextSeam(item.InstructionIndex);
                                }

                                _FirstProcessTarget = lgMove.ToPoint;
                                // From here on, the parent frame uses the work object of the first
                                // process target.
                                workObject = _FirstProcessTarget.WorkObject;
                                firstProcessTargetFound = true;
                                Process ppProcess = lgMove.PpProcess();
                                _ProcessSectionDescription = new PpProcessSectionDescription(ppProcess.Name);
                                // RelatedIndex -1 means there is no linked item. A linked Approach
                                // item's target becomes the approach offset.
                                if (item.RelatedIndex != -1)
                                {
                                    PathItem startsectionItem = View.GetPathItemByIndex(item.RelatedIndex);
                                    if (startsectionItem != null)
                                    {
                                        if (startsectionItem.InstructionType == (int)LgTarget.e_InstructionType.Approach)
                                        {
                                            LgTarget lt = startsectionItem.LgTarget;
                                            _ProcessSectionDescription.ApproachOffset
                                                                            = new TargetFrameData(new LgTargetMath(lt.Target));
                                        }
                                    }
                                }
                            }
                        }
                        else if (item.InstructionType == (int)LgTarget.e_InstructionType.ProcVia)
                        {
                            n_Process++;
                            // The first ProcVia after a single start supplies the first segment's
                            // motion type.
                            if (n_Process == 1 && n_ProcessStart == 1)
                            {
                                _ProcessSectionDescription.MotionTypeFirstSegment = item.MotionType;
                            }
                        }
                        else if (item.InstructionType == (int)LgTarget.e_InstructionType.ProcEnd)
                        {
                            n_ProcessStyleSync++;
                            // When the end comes with no via before it, the end's own motion type
                            // is the first segment's. A linked Depart item supplies the depart
                            // offset.
                            if (n_ProcessStart == 1)
                            {
                                if (n_Process == 0)
                                {
                                    _ProcessSectionDescription.MotionTypeFirstSegment = item.MotionType;
                                }
                                if (item.RelatedIndex != -1)
                                {
                                    PathItem endSectionItem = View.GetPathItemByIndex(item.RelatedIndex);
                                    if (endSectionItem != null)
                                    {
                                        if (endSectionItem.InstructionType == (int)LgTarget.e_InstructionType.Depart)
                                        {
                                            LgTarget lt = endSectionItem.LgTarget;
                                            _ProcessSectionDescription.DepartOffset = new TargetFrameData(new LgTargetMath(lt.Target));
                                        }
                                    }
                                }
                            }
                        }
                        else if (item.InstructionType == (int)LgTarget.e_InstructionType.Approach)
                        {
                            n_Approach++;
                        }
                        else if (item.InstructionType == (int)LgTarget.e_InstructionType.Depart)
                        {
                            n_Depart++;
                        }
                        else if (item.InstructionType == (int)LgTarget.e_InstructionType.Air
                                  && !firstProcessTargetFound
                                  && lgMove.HasToPoint)
                        {
                            if (lgMove.WObjName.ToLower() != "wobj0")
                            {
                                _FirstProcessTarget = lgMove.ToPoint;
                                workObject = _FirstProcessTarget.WorkObject;
                                firstProcessTargetFound = true;
                            }
                            else
                            {
                                if (_FirstProcessTarget == null)
                                {
                                    _FirstProcessTarget = lgMove.ToPoint;
                                }
                            }
                        }
                    }
                }
            }
            // A section needs exactly one start and one end and a uniform work object and tool.
            // The instruction count is starts plus vias plus ends, for example 1 + 3 + 1 = 5.
            if (n_ProcessStart == 1 && n_ProcessStyleSync == 1
                 && commonWObjName != "" && commonToolName != "")
            {
                if (foundProcessStart)
                {
                    _ProcessSectionDescription.ToolName = commonToolName;
                    _ProcessSectionDescription.WorkObjectName = commonWObjName;
                    _ProcessSectionDescription.NumberOfProcessInstructons = n_ProcessStart + n_Process + n_ProcessStyleSync;
                    _IsProcessSection = true;
                }
                else
                {
                    // A lone start and end that were preceded by a via, end or depart are rejected
                    // as an incomplete section.
                    _ProcessSectionDescription = null;
                    ErrorMessage = ResManager.GetString("MSG_SelectionMustIncludeCompleteSections");
                    return false;  
                }
            }
            else
            {
                // In the other cases, vias without any start or end, or unequal start and end
                // counts, are rejected. Equal counts, such as 0 and 0, 2 and 2, or 1 and 1 with
                // mixed work objects, export as a plain section with no description.
                if (n_ProcessStart == 0 && n_ProcessStyleSync == 0 && n_Process != 0)
                {
                    _ProcessSectionDescription = null;
                    ErrorMessage = ResManager.GetString("MSG_SelectionMustIncludeCompleteSections");
                    return false;
                }
                else if (n_ProcessStart != n_ProcessStyleSync)
                {
                    _ProcessSectionDescription = null;
                    ErrorMessage = ResManager.GetString("MSG_SelectionMustIncludeCompleteSections");
                    return false;
                }
                else
                {
                    _ProcessSectionDescription = null;
                }
            }


            // With no qualifying target, the parent frame is the "wobj0" declaration if one
            // exists, otherwise the active work object.
            if (!firstProcessTargetFound)
            {
                foreach (RsWorkObject wobj in
                                     lgTask.Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
                {
                    if (wobj.Name.ToLower() == "wobj0")
                    {
                        workObject = wobj;
                        break;
                    }
                }
            }
            refCoordSys = new RefCoordSys();

            worldRefCoordSys = new WorldRefCoordSys();
            refCoordSys.Items.Add(worldRefCoordSys);

            robotBase = new LocalRefCoordSys(lgTask.Task.Mechanism.Name);
            robotBase.Transform = lgTask.Task.Mechanism.Transform;
            refCoordSys.Items.Add(robotBase);

            ucsRefCoordSys = new UcsRefCoordSys();
            refCoordSys.Items.Add(ucsRefCoordSys);

            parentRefCoordSys = new ParentRefCoordSys(workObject.Name);
            parentRefCoordSys.Transform = workObject.ObjectFrame;
            refCoordSys.Items.Add(parentRefCoordSys);


            if (_FirstProcessTarget != null)
            {
                // The fifth frame, at index 4, is named "RCS: " plus the robtarget name and uses
                // the target's reference frame.
                rcsFirstProcessTarget = new LocalRefCoordSys("RCS: " + _FirstProcessTarget.RobTarget.Name);
                rcsFirstProcessTarget.Transform = _FirstProcessTarget.ReferenceFrame;
                refCoordSys.Items.Add(rcsFirstProcessTarget);
            }

            m_RefCoordSystem.RefCoordSys = refCoordSys;
            // Index 4 is chosen for a process section, or when a first target exists and at least
            // one ProcStart was seen. Otherwise the parent work object at index 3 is chosen.
            if (_IsProcessSection)
            {
                m_RefCoordSystem.SelectedIndex = 4;
            }
            else if (_FirstProcessTarget != null && n_ProcessStart > 0)
            {
                m_RefCoordSystem.SelectedIndex = 4;
            } 
            else
            {
                m_RefCoordSystem.SelectedIndex = 3;
            }

            return true;
        }

        public override void DeactivateControl()
        {
            // Disposes the combo box created in BuildControls before the base deactivation runs.
            if (m_RefCoordSystem != null) m_RefCoordSystem.Dispose();
            base.DeactivateControl();
        }

        /// <summary>
        /// Returns, in panel order, the texts of the boxes that are both enabled and checked.
        /// Disabled mandatory entries are never returned.
        /// </summary>
        public ArrayList IncludedPaths()
        {
            ArrayList included = new ArrayList();
            if (m_IncludedPaths.Controls.Count > 0)
            {
                for (int i = 0; i < m_IncludedPaths.Controls.Count; i++)
                {
                    CheckBox ck = (CheckBox)m_IncludedPaths.Controls[i];
                    if (ck.Enabled && ck.Checked)
                    {
                        included.Add(ck.Text);
                    }
                }
            }
            return included;
        }

        /// <summary>
        /// Suggests a file name with the priority process section, part, path, then index range.
        /// Example: task T1, seam S1 and range 5 to 12 give "Template_T1_S1_Ind_5_12". Only the
        /// "NoName.xml" start value carries an extension, and every branch replaces it.
        /// </summary>
        public string InitialFileName
        {
            get
            {
                string name = "NoName.xml";
                if (_IsProcessSection)
                {
                    name = "Template_" + _TaskName + "_" + _FirstProcSectionSeamName + "_Ind_" + _MinPathViewIndex.ToString() + "_" 
                           + _MaxPathViewIndex.ToString();
                }
                else if (_PartDescription != null)
                {
                    name = "Part_" + _TaskName + "_" + _PartDescription.PartName;
                }
                else if (_PathDescription != null)
                {
                    name = "Path_" + _TaskName + "_" + _PathDescription.PathName;
                }
                else
                {
                    name = "Section_" + _TaskName + "_" + _FirstPathProcedureName + "_Ind_" + _MinPathViewIndex.ToString() + "_"
                           + _MaxPathViewIndex.ToString(); 
                }
                return name;
            }
        }

        /// <summary>
        /// Rewrites the whole description using the same priority as InitialFileName, which
        /// replaces any text the user typed. Station and task lines are always appended.
        /// </summary>
        public void SetInitialDescriptionText()
        {
            if (_IsProcessSection)
            {
                m_Description.Text = "Template Section Path: " + _FirstPathProcedureName;
                m_Description.Text += "\r\nSeamName: " + _FirstProcSectionSeamName;
                m_Description.Text += "\r\n" + ResManager.GetString("Text_FromIndex") + ": " + _MinPathViewIndex.ToString()
                                       + " " + ResManager.GetString("Text_ToIndex") + ": " + _MaxPathViewIndex.ToString();
            }
            else if (_PartDescription != null)
            {
                m_Description.Text = "Part " + _PartDescription.PartName; 
            }
            else if (_PathDescription != null)
            {
                m_Description.Text = "Path " + _PathDescription.PathName;
            }
            else
            {
                m_Description.Text = "PathView Section Path: " + _FirstPathProcedureName;
                m_Description.Text += "\r\n" + ResManager.GetString("Text_FromIndex") + ": " + _MinPathViewIndex.ToString()
                                       + " " + ResManager.GetString("Text_ToIndex") + ": " + _MaxPathViewIndex.ToString();
            }
            m_Description.Text += "\r\nStation: " + _StationName;
            m_Description.Text += "\r\nTask: " + _TaskName;
        }

        /// <summary>
        /// Write-only. The text is shown only in the label.
        /// </summary>
        public string FilePath
        {
            set { m_FilePath.Text = value; }
        }

        public string FileName
        {
            set { m_FileName.Text = value; }
        }

        public string StationName
        {
            get { return _StationName; }
        }

        public string ControllerName
        {
            get { return _ControllerName; }
        }

        public string TaskName
        {
            get { return _TaskName; }
        }

        public int MechanismType
        {
            get { return _MechanismType; }
        }

        public string Description
        {
            get { return m_Description.Text; }
        }

        public PpPartDescription PartDescription
        {
            get { return _PartDescription; }
        }

        public PpPathDescription PathDescription
        {
            get { return _PathDescription; }
        }

        public bool RefCoordSystemEnable { set { m_RefCoordSystem.Enabled = value; } }

        /// <summary>
        /// The setter lets a caller turn section export off. ProcessSectionDescription then returns
        /// null even though the description is kept.
        /// </summary>
        public bool IsProcessSection { get { return _IsProcessSection; } set { _IsProcessSection = value; } }

        public PpProcessSectionDescription ProcessSectionDescription
        {
            get
            {
                if (_IsProcessSection) return _ProcessSectionDescription;
                return null;
            }
        }

        /// <summary>
        /// Maps combo indexes 0 to 4 to themselves. Any other index, including -1 when nothing is
        /// selected, gives 0, the world frame.
        /// </summary>
        public int ReferenceType
        {
            get 
            {
                switch (m_RefCoordSystem.SelectedIndex)
                {
                    case 0:  //world
                        return 0;
                    case 1: //robotBase
                        return 1;
                    case 2: //ucs
                        return 2;
                    case 3://parent
                        return 3;
                    case 4: //UserDefined
                        return 4;
                    default:
                        return 0;
                }
            }
        }

        public string ReferenceName
        {
            get { return m_RefCoordSystem.SelectedItem.Text; }
        }

        /// <summary>
        /// The global matrix of the frame the RefCoordSys reports as current. It needs an
        /// UpdateControl that has built refCoordSys.
        /// </summary>
        public Matrix4 Reference
        {
            get
            {
                return refCoordSys.Current.Transform.GlobalMatrix;
            }
        }

        /// <summary>
        /// Adds a box only if no existing box has exactly this text (the comparison is
        /// case-sensitive). The box goes in a single column at count times its height, so the third
        /// box sits at twice the height. Tag keeps the path type for the call scan.
        /// </summary>
        private void AddToIncludedPaths(string PathName, bool Checked, bool Enabled, NodeBase.ENodeType PathType)
        {
            bool add = true;
            for (int i = 0; i < m_IncludedPaths.Controls.Count; i++)
            {
                CheckBox ck = (CheckBox)m_IncludedPaths.Controls[i];
                if (PathName == ck.Text)
                {
                    add = false;
                    break;
                }
            }
            if (add)
            {
                CheckBox ck = new CheckBox();
                ck.Tag = PathType;
                ck.Appearance = Appearance.Normal;
                ck.Location = new Point(0, m_IncludedPaths.Controls.Count * ck.Height);
                // The box is 20 pixels narrower than the panel's client area and stretches with
                // it.
                ck.Width = m_IncludedPaths.ClientSize.Width - 20;
                ck.Text = PathName;
                ck.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                                               | System.Windows.Forms.AnchorStyles.Right;
                ck.Checked = Checked;
                ck.Enabled = Enabled;
                m_IncludedPaths.Controls.Add(ck);
            }
        } 

        /// <summary>
        /// Offers every path procedure of the task whose type is ServiceCycle, unchecked but
        /// enabled.
        /// </summary>
        private void AddOtherServicePathsToIncludedPaths(RsTask Task)
        {
            for (int i = 0; i < Task.PathProcedures.Count; i++)
            {
                LgPath lgPath = new LgPath(Task.PathProcedures[i]);
                if (lgPath.PathType == NodeBase.ENodeType.ServiceCycle)
                {
                    AddToIncludedPaths(lgPath.Path.Name, false, true, lgPath.PathType);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container, which owns the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. BuildControls later replaces these positions, the description height
        /// and the label texts, and adds the reference combo box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_lbFileName = new System.Windows.Forms.Label();
            this.m_FileName = new System.Windows.Forms.Label();
            this.m_lbDescription = new System.Windows.Forms.Label();
            this.m_Description = new System.Windows.Forms.TextBox();
            this.m_lbReference = new System.Windows.Forms.Label();
            this.m_lbFilePath = new System.Windows.Forms.Label();
            this.m_FilePath = new System.Windows.Forms.Label();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_IncludedPaths = new System.Windows.Forms.Panel();
            this.m_lbIncludedPaths = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_lbFileName
            // 
            this.m_lbFileName.AutoSize = true;
            this.m_lbFileName.Location = new System.Drawing.Point(0, 88);
            this.m_lbFileName.Name = "m_lbFileName";
            this.m_lbFileName.Size = new System.Drawing.Size(54, 13);
            this.m_lbFileName.TabIndex = 0;
            this.m_lbFileName.Text = "File Name";
            // 
            // m_FileName
            // 
            this.m_FileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_FileName.BackColor = System.Drawing.SystemColors.Window;
            this.m_FileName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_FileName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_FileName.Location = new System.Drawing.Point(3, 101);
            this.m_FileName.Name = "m_FileName";
            this.m_FileName.Size = new System.Drawing.Size(313, 20);
            this.m_FileName.TabIndex = 1;
            this.m_FileName.Text = "FileName";
            this.m_FileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lbDescription
            // 
            this.m_lbDescription.AutoSize = true;
            this.m_lbDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lbDescription.Name = "m_lbDescription";
            this.m_lbDescription.Size = new System.Drawing.Size(60, 13);
            this.m_lbDescription.TabIndex = 2;
            this.m_lbDescription.Text = "Description";
            // 
            // m_Description
            // 
            this.m_Description.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_Description.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_Description.Location = new System.Drawing.Point(0, 17);
            this.m_Description.Multiline = true;
            this.m_Description.Name = "m_Description";
            this.m_Description.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_Description.Size = new System.Drawing.Size(313, 35);
            this.m_Description.TabIndex = 3;
            this.m_Description.Text = "Line 1 \r\nLine 2\r\nLine 3";
            // 
            // m_lbReference
            // 
            this.m_lbReference.AutoSize = true;
            this.m_lbReference.Location = new System.Drawing.Point(0, 131);
            this.m_lbReference.Name = "m_lbReference";
            this.m_lbReference.Size = new System.Drawing.Size(57, 13);
            this.m_lbReference.TabIndex = 4;
            this.m_lbReference.Text = "Reference";
            // 
            // m_lbFilePath
            // 
            this.m_lbFilePath.AutoSize = true;
            this.m_lbFilePath.Location = new System.Drawing.Point(0, 55);
            this.m_lbFilePath.Name = "m_lbFilePath";
            this.m_lbFilePath.Size = new System.Drawing.Size(29, 13);
            this.m_lbFilePath.TabIndex = 5;
            this.m_lbFilePath.Text = "Path";
            // 
            // m_FilePath
            // 
            this.m_FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_FilePath.BackColor = System.Drawing.SystemColors.Window;
            this.m_FilePath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_FilePath.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_FilePath.Location = new System.Drawing.Point(0, 68);
            this.m_FilePath.Name = "m_FilePath";
            this.m_FilePath.Size = new System.Drawing.Size(313, 20);
            this.m_FilePath.TabIndex = 6;
            this.m_FilePath.Text = "File Path";
            this.m_FilePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_IncludedPaths
            // 
            this.m_IncludedPaths.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_IncludedPaths.AutoScroll = true;
            this.m_IncludedPaths.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_IncludedPaths.Location = new System.Drawing.Point(3, 185);
            this.m_IncludedPaths.Name = "m_IncludedPaths";
            this.m_IncludedPaths.Size = new System.Drawing.Size(307, 165);
            this.m_IncludedPaths.TabIndex = 7;
            // 
            // m_lbIncludedPaths
            // 
            this.m_lbIncludedPaths.AutoSize = true;
            this.m_lbIncludedPaths.Location = new System.Drawing.Point(0, 169);
            this.m_lbIncludedPaths.Name = "m_lbIncludedPaths";
            this.m_lbIncludedPaths.Size = new System.Drawing.Size(78, 13);
            this.m_lbIncludedPaths.TabIndex = 8;
            this.m_lbIncludedPaths.Text = "Included Paths";
            // 
            // ucExportPath
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lbIncludedPaths);
            this.Controls.Add(this.m_IncludedPaths);
            this.Controls.Add(this.m_FilePath);
            this.Controls.Add(this.m_lbFilePath);
            this.Controls.Add(this.m_lbReference);
            this.Controls.Add(this.m_Description);
            this.Controls.Add(this.m_lbDescription);
            this.Controls.Add(this.m_FileName);
            this.Controls.Add(this.m_lbFileName);
            this.Name = "ucExportPath";
            this.Size = new System.Drawing.Size(313, 364);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
