/*
 * Defines the tree-view nodes for calibration sets, calibration points, calibration work objects,
 * cutting parameter tables, table rules and process templates, each built on NodeBase with a node
 * type and controller, task and path-view indices. NodeCalibration resolves each named calibration
 * procedure in its task, creating and registering any that is missing, and places every wrapped
 * path in the configured calibration data module. CalibSupport finds the Part a work object is
 * attached to and computes a correction frame from three nominal and three measured points. The
 * four calibration node classes set their label at construction and refresh it through
 * UpdateTreeNode overrides.
 */
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;
using ProcessPac.PathViews;
using System.Collections.Generic;
using System;
using ABB.Robotics.Math;
using System.IO;

namespace ProcessPac.TreeViewNodeData
{
    class NodeCalibrationList : NodeBase
    {
        public NodeCalibrationList(int controllerIndex, int taskIndex, int pathViewListIndex)
            : base(ENodeType.CalibrationList, controllerIndex, taskIndex, pathViewListIndex)
        {
            NodeText = ResManager.GetString("BRW_NODE_CALIBRATIONS");
            AllowLabelEdit = false;
        }

        /// <summary>
        /// Re-reads the resource string rather than using the stored NodeText, so the label follows
        /// the current resource text on every refresh.
        /// </summary>
        public override void UpdateTreeNode(TreeNode treeNode)
        {
            treeNode.Text = ResManager.GetString("BRW_NODE_CALIBRATIONS");
        }
    }

    class NodeCalibration : NodeBase
    {
        public NodeCalibration(int controllerIndex, int taskIndex, int pathViewListIndex, List<string> calibrationProcs, string setName, string pictureName, string partName)
            : base(ENodeType.Calibration, controllerIndex, taskIndex, pathViewListIndex)
        {
            // GetLgTask resolves the task from the indices stored by the base constructor, which
            // in C# has already run when this body executes.
            LgTask lgt = NodeBase.GetLgTask(this);
            foreach (string procName in calibrationProcs)
            {
                RsPathProcedure rsp = lgt.FindPathProcedure(procName);
                // A name not found in the task gets a new empty procedure, and the stored
                // procedure count is refreshed after each addition. Two missing names give two
                // adds and two calls.
                if (rsp == null)
                {
                    rsp = new RsPathProcedure(procName);
                    lgt.Task.PathProcedures.Add(rsp);
                    lgt.StorePathProceduresCount();
                }
                // The module name is assigned to every wrapped path, both found and newly created
                // ones.
                LgPath lgp = new LgPath(rsp);
                lgp.Path.ModuleName = AppSettings.Global.VcSettings.DefaultCalibDataModuleName;
                _lgCalibrationProcs.Add(lgp);
            }
            _pictureName = pictureName;
            // A null part name is stored as empty. The PartName setter will never store an empty
            // value.
            _partName = partName != null ? partName : string.Empty;
            _setName = setName;
            NodeText = setName;
            AllowLabelEdit = false;
        }

        public override void UpdateTreeNode(TreeNode treeNode)
        {
            treeNode.Text = _setName;
        }
        public string PartName
        {
            get
            {
                return _partName;
            }
            set
            {
                // Null or empty input keeps the previous part name and only logs an error.
                if (!string.IsNullOrEmpty(value))
                {
                    _partName = value;
                }
                else
                {
                    PpHelper.OutputLog("CuttingPP: Select a Part to create Calibration Process", LogMessageSeverity.Error);
                }
            }
        }
        /// <summary>
        /// Built lazily and cached. The controller base directory, the HOME folder and PictureName
        /// are combined, for example base directory C:\Ctrl and name cal.png give
        /// C:\Ctrl\HOME\cal.png. The cache is cleared only by the PictureName setter.
        /// </summary>
        public string PictureFullName
        {
            get
            {
                if (_pictureFullName != string.Empty)
                {
                    return _pictureFullName;
                }
                else
                {
                    LgController lgc = new LgController((RsIrc5Controller)NodeBase.GetLgTask(this).Task.Parent);
                    string baseDir = Path.Combine(lgc.BaseDirectory, "HOME");
                    _pictureFullName = Path.Combine(baseDir, PictureName);
                    return _pictureFullName;
                }
            }           
        }
        public string PictureName
        {
            get
            {
                return _pictureName;
            }
            set
            {
                // Assigning the same name keeps the cached full path. Only a real change empties
                // it so the next read rebuilds it.
                if (!_pictureName.Equals(value))
                {
                    _pictureName = value;
                    _pictureFullName = string.Empty;
                }
            }
        }
        public List<LgPath> LgCalibrationProcs
        {
            get
            {
                return _lgCalibrationProcs;
            }
        }

        /// <summary>
        /// Has no initializer because both the constructor and the setter always assign it.
        /// </summary>
        private string _partName;
        private string _setName = string.Empty;
        private string _pictureFullName = string.Empty;
        private string _pictureName = string.Empty;
        private List<LgPath> _lgCalibrationProcs = new List<LgPath>();
    }

    /// <summary>
    /// Wraps either a Cartesian target or a joint target. The integer type is stored exactly as
    /// given by the caller.
    /// </summary>
    class NodeCalibPoint : NodeBase
    {
        private int _targetType;
        private LgTarget _lgCalibPoint;

        public NodeCalibPoint(int controllerIndex, int taskIndex, int pathViewListIndex, RsTarget target, int type)
            : base(ENodeType.CalibrationPoint, controllerIndex, taskIndex, pathViewListIndex)
        {
            _lgCalibPoint = new LgTarget(target);

            _lgCalibPoint.Target.RobTarget.ModuleName = AppSettings.Global.VcSettings.DefaultCalibDataModuleName;
            _targetType = type;

            NodeText = _lgCalibPoint.Target.Name;
            AllowLabelEdit = false;
        }

        /// <summary>
        /// The extra integer parameter tells this joint-target overload apart from the Cartesian
        /// one.
        /// </summary>
        public NodeCalibPoint(int controllerIndex, int taskIndex, int pathViewListIndex, RsJointTarget target, int type, int Joint)
            : base(ENodeType.CalibrationPoint, controllerIndex, taskIndex, pathViewListIndex)
        {
            _lgCalibPoint = new LgTarget(target);

            _lgCalibPoint.JointTarget.ModuleName = AppSettings.Global.VcSettings.DefaultCalibDataModuleName;
            _targetType = type;

            NodeText = _lgCalibPoint.JointTarget.Name;
            AllowLabelEdit = false;
        }

        public int TargetType
        {
            get
            {
                return _targetType;
            }
        }

        public LgTarget LgCalibPoint
        {
            get
            {
                return _lgCalibPoint;
            }
        }

        /// <summary>
        /// A null Target marks a node created from a joint target, so the joint target's name is
        /// shown instead.
        /// </summary>
        public override void UpdateTreeNode(TreeNode treeNode)
        {
            if (_lgCalibPoint.Target != null)
            {
                treeNode.Text = _lgCalibPoint.Target.Name;
            }
            else
            {
                treeNode.Text = _lgCalibPoint.JointTarget.Name;
            }
        }
    }

    /// <summary>
    /// A null work object is accepted. The label is then left as the base default, and
    /// UpdateTreeNode leaves the tree text unchanged.
    /// </summary>
    class NodeCalibWOBJ : NodeBase
    {
        private RsWorkObject _workObject = null;

        public NodeCalibWOBJ(int controllerIndex, int taskIndex, int pathViewListIndex, RsWorkObject wobj)
            : base(ENodeType.CalibWobj, controllerIndex, taskIndex, pathViewListIndex)
        {
                      
            _workObject = wobj;
            if (_workObject != null)
            {
                NodeText = _workObject.Name;
            }
            AllowLabelEdit = false;
        }

        public RsWorkObject WorkObject
        {
            get { return _workObject; }
        }

        public override void UpdateTreeNode(TreeNode treeNode)
        {
            if (_workObject == null)
            {
                return;
            }
            treeNode.Text = _workObject.Name;
        }
    }

    class CalibSupport
    {
        /// <summary>
        /// Scans the active station's attachments and returns the first one whose child equals the
        /// work object and whose parent is a Part. Attachments missing either end are skipped.
        /// Returns null when there is no match.
        /// </summary>
        public static Part FindAttachedPartForWobj(RsWorkObject rw)
        {
            Station RsStation = Project.ActiveProject as Station;
            foreach (Attachment att in RsStation.Attachments)
            {
                ProjectObject child = att.AttachmentParent;
                if ((att.AttachmentParent != null)&&(att.AttachmentChild != null))
                {
                    if ((att.AttachmentChild.Equals(rw)) && (child is Part))
                    {
                        return child as Part;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Calculate difference frame
        /// Assume x1, x2, y1 is calibration frame and cx1, cx2, cy1 is the relative measured frame.
        /// This function will add a frame on top of calibration frame to match measured point.
        /// </summary>
        public static Matrix4 CorrectionFrame(
                                                ABB.Robotics.Math.Vector3 x1, ABB.Robotics.Math.Vector3 x2, ABB.Robotics.Math.Vector3 y1,
                                                ABB.Robotics.Math.Vector3 cx1, ABB.Robotics.Math.Vector3 cx2, ABB.Robotics.Math.Vector3 cy1
                                             )
        {
            // With nominal frame N and measured frame M, the result is C = M·N⁻¹. Because C·N = M,
            // applying C on top of the nominal frame reproduces the measured one.
            Matrix4 frame = Matrix4.FromThreePoint(x1, x2, y1);
            Matrix4 m_c = Matrix4.FromThreePoint(cx1, cx2, cy1);
            frame.Invert();
            return m_c.Multiply(frame);
        }

        /// <summary>
        /// Calculate difference frame
        /// </summary>
        public static Matrix4 GetDiffFrameMatrix(Vector3[] pts, Vector3[] c_pts)
        {
            // Same algebra as CorrectionFrame but takes arrays and uses rigid inversion. Only the
            // first three elements of each array are read, and arrays shorter than three throw.
            Matrix4 frame = Matrix4.FromThreePoint(pts[0], pts[1], pts[2]);
            Matrix4 m_c = Matrix4.FromThreePoint(c_pts[0], c_pts[1], c_pts[2]);

            frame.InvertRigid();
            return m_c.Multiply(frame);
        }
    }

    
    /// <summary>
    /// The template object is held in a public field. The label is copied from its Name only once,
    /// and this class has no refresh override.
    /// </summary>
    public class NodeCuttingParamTable : NodeBase
    {
        public InstTemplates.CuttingParamTable ParamTable;
        public NodeCuttingParamTable(int ControllerIndex, int TaskIndex, int PathViewListIndex, InstTemplates.CuttingParamTable ParamTable)
            : base(ENodeType.CuttingParamTable, ControllerIndex, TaskIndex, PathViewListIndex)
        {
            this.ParamTable = ParamTable;
            base.NodeText = ParamTable.Name;
        }
    }

    /// <summary>
    /// Stores only the index of the active table. No label is set here.
    /// </summary>
    public class NodeCuttingParamTables : NodeBase
    {
        public int ActiveParamTableIndex;
        public NodeCuttingParamTables(int ControllerIndex, int TaskIndex, int PathViewListIndex, int ActiveParamTableIndex)
            : base(ENodeType.CuttingParamTables, ControllerIndex, TaskIndex, PathViewListIndex)
        {
            this.ActiveParamTableIndex = ActiveParamTableIndex;
        }
    }

    /// <summary>
    /// Holds the rule object. No label is set here.
    /// </summary>
    public class NodeCuttingTableRule : NodeBase
    {
        public ProcessPac.InstTemplates.LsTableRules TableRule;

        public NodeCuttingTableRule(int ControllerIndex, int TaskIndex, int PathViewListIndex, InstTemplates.LsTableRules tableRule)
            : base(NodeBase.ENodeType.CuttingTableRule, ControllerIndex, TaskIndex, PathViewListIndex)
        {
            TableRule = tableRule;
        }
    }


    /// <summary>
    /// The label is taken from the process Name once, at construction.
    /// </summary>
    public class NodeProcess : NodeBase
    {
        public InstTemplates.Process Process;
        public NodeProcess(int ControllerIndex, int TaskIndex, int PathViewListIndex, InstTemplates.Process Process)
            : base(ENodeType.ProcessTemplate, ControllerIndex, TaskIndex, PathViewListIndex)
        {
            this.Process = Process;
            base.NodeText = Process.Name;
        }
    }

    /// <summary>
    /// Stores only the index of the active process. No label is set here.
    /// </summary>
    public class NodeProcesses : NodeBase
    {
        public int ActiveProcessIndex;
        public NodeProcesses(int ControllerIndex, int TaskIndex, int PathViewListIndex, int ActiveProcessIndex)
            : base(ENodeType.ProcessTemplates, ControllerIndex, TaskIndex, PathViewListIndex)
        {
            this.ActiveProcessIndex = ActiveProcessIndex;
        }
    }
}
