/*
 * Tree node data for a single path procedure, tracking whether the path is selected and whether it
 * is open. Selection and open state reach the wrapped LgPath only while PathValid can find its
 * task. UpdateTreeNode shows both states on the WinForms node: an open path only recolours it;
 * otherwise font and image are set and, on request, the process section children are rebuilt.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ProcessPac.ObjectLogic;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;

namespace ProcessPac.TreeViewNodeData
{
    public class NodePath : NodeBase
    {
        private bool _PathOpen;
        private bool _PathSelected;

        public LgPath LgPath;

        #region Constructors...

        /// <summary>
        /// The base constructor makes the node a ServiceCycle. NodeText is set before the type
        /// change, and because that type allows label edits, the NodeType setter keeps the name and
        /// only refreshes the base image.
        /// </summary>
        public NodePath(int ControllerIndex, int TaskIndex, int PathViewListIndex, RsPathProcedure Path) 
            : base(ControllerIndex, TaskIndex, PathViewListIndex)
        {
            _PathOpen = false;
            _PathSelected = false;
            LgPath = new LgPath(Path);

            NodeText = LgPath.Path.Name;
            NodeType = LgPath.PathType;
        }


        public NodePath(int ControllerIndex, int TaskIndex, int PathViewListIndex, LgPath LgPath)
            : base(ControllerIndex, TaskIndex, PathViewListIndex)
        {
            _PathOpen = false;
            _PathSelected = false;
            this .LgPath = LgPath;

            NodeText = this.LgPath.Path.Name;
            NodeType = LgPath.PathType;
        }

        /// <summary>
        /// Here the type comes from the caller and is copied onto the LgPath, the reverse of the
        /// other constructors.
        /// </summary>
        public NodePath(ENodeType NodeType, int ControllerIndex, int TaskIndex, int PathViewListIndex, RsPathProcedure Path) 
            : base(NodeType, ControllerIndex, TaskIndex, PathViewListIndex)
        {
            _PathOpen = false;
            _PathSelected = false;
            LgPath = new LgPath(Path);
            LgPath.PathType = NodeType;
            NodeText = LgPath.Path.Name;
        }

        #endregion

        public bool PathValid
        {
            get
            {
                // Valid only when an LgPath exists and its task can be found; any exception from
                // the lookup counts as invalid.
                if (LgPath != null)
                {
                    try
                    {
                        if (LgTask.GetRsTask(LgPath.Path) != null) { return true; }
                        else { return false; }
                    }
                    catch { return false; }
                }
                return false;
            }
        }

        /// <summary>
        /// For a valid path the selection flag is always recorded, but it is forwarded to the
        /// LgPath only while the path is closed.
        /// </summary>
        public void SelectPath(bool Select) { if (PathValid) { _PathSelected = Select; if (!_PathOpen) LgPath.SelectPath(_PathSelected); } }

        public void SelectPath(bool Select, bool ShowPath)
        {
            if (PathValid)
            {
                LgPath.IsPathVisible = ShowPath;
                SelectPath(Select);
            }
        }

        public bool PathSelected { get { return _PathSelected; } }
        public bool PathIsOpen { get { return _PathOpen; } }

        public void OpenPath(TreeNode n)
        {
            if (PathValid) { _PathOpen = true; LgPath.SetVisibleAsPathOpen(); UpdateTreeNode(n, false); }
        }

        public void ClosePath(TreeNode n)
        {
            // The open flag is cleared even for an invalid path. For a valid one the path is
            // refreshed, its visibility follows the current selection and the section child nodes
            // are rebuilt.
            _PathOpen = false; if (PathValid) { LgPath.UpdatePath();  LgPath.SetVisibleAsPathClose(_PathSelected); UpdateTreeNode(n, true); }
        }

        public void UpdateTreeNode(TreeNode tn, bool RefreshProcessSection)
        {
            // An open path returns here, leaving font, image and child nodes as they were.
            if (_PathOpen) { tn.BackColor = LgPath.Color; return; } // When Path is open treeview shares this color

            tn.BackColor = ppSupport.AppSettings.TreeNodeDefaultBackColor;

            // Underline selected node.. to mark selected path in path viewer.
            if (_PathSelected) tn.NodeFont = new Font(SystemInformation.MenuFont, FontStyle.Underline);
            else tn.NodeFont = new Font(SystemInformation.MenuFont, FontStyle.Regular);

            tn.ImageIndex = GetImageIndex();
            tn.SelectedImageIndex = tn.ImageIndex;
            
            if (RefreshProcessSection)
            {
                // Records the selected child's position so it can be reselected after the rebuild;
                // IndexOf gives -1 when the selected node is not a direct child. For example, if
                // the second child was selected, xsel is 1 and tn.Nodes[1] is reselected when at
                // least two sections come back.
                int xsel = -1;
                if (tn.TreeView != null)
                    if (tn.TreeView.SelectedNode != null) xsel = tn.Nodes.IndexOf(tn.TreeView.SelectedNode);

                // Children are cleared for every node type but rebuilt only for ProcessPath, one
                // NodeProcSection per section info, with the node data stored in Tag.
                tn.Nodes.Clear(); 
                if (this.NodeType == ENodeType.ProcessPath)
                {
                    ArrayList SubPaths = LgPath.ProcessSectionInfoList;
                    for (int i = 0; i < SubPaths.Count; i++) 
                    {
                        ProcessSectionInfo SubPathInfo = (ProcessSectionInfo)SubPaths[i];
                        NodeProcSection np = new NodeProcSection(ControllerIndex, TaskIndex, PathViewListIndex, SubPathInfo.ConfigurationStatus);
                        np.NodeText = SubPathInfo.SectionName;
                        TreeNode tnn = new TreeNode(np.NodeText, np.ImageIndex, np.ImageIndex);
                        tnn.Tag = np;
                        tn.Nodes.Add(tnn);
                    }

                    if (xsel >= 0 && xsel < SubPaths.Count) tn.TreeView.SelectedNode = tn.Nodes[xsel];
                }
            }
        }


        /// <summary>
        /// This version need a flag, IgnorePathOpenStatus, and will ignore highlight color of open path. Path opened by 3d CAD.
        /// </summary>
        /// <param name="tn"></param>
        /// <param name="RefreshProcessSection"></param>
        /// <param name="IgnorePathOpenStatus"></param>
        public void UpdateTreeNode(TreeNode tn, bool RefreshProcessSection, bool IgnorePathOpenStatus)
        {
            // UpdateTreeNode normally adjust the highlight settings for open paths.
            // This method may override the highlight when a path is opened with CAD -model. No need for highlighting
            if (IgnorePathOpenStatus)
            {
                if (_PathOpen) tn.BackColor = LgPath.Color;  // Let the hightlight color stay until path is closed thru RobotStudio.

                // The open flag is cleared only for the inner call, so it runs the full font,
                // image and child refresh, and is then restored so the open state is unchanged.
                bool IsPathOpen = _PathOpen;
                _PathOpen = false;
                UpdateTreeNode(tn, RefreshProcessSection);
                _PathOpen = IsPathOpen;
                return;
            }

            // Without IgnorePathOpenStatus do a normal update
            UpdateTreeNode(tn, RefreshProcessSection);
        }

        public override int ImageIndex { get { return GetImageIndex(); } }

        public void SelectImages(TreeNode n) { n.ImageIndex = n.SelectedImageIndex = GetImageIndex(); }

        public bool ModifyPathName(string newName) 
        {
            // The name is checked against the RAPID naming rules of this node's task. On failure
            // nothing is renamed and false is returned; the TreeNode label is not touched here.
            if (((Station)Project.ActiveProject).Irc5Controllers[ControllerIndex].Tasks[TaskIndex].IsValidRapidNameInTaskScope(newName))
            {
                LgPath.Path.Name = newName;
                NodeText = newName;
                return true;
            }
            return false;
        }

        // Private methods ......

        private int GetImageIndex()
        {
            int i = BaseImageIndex;

            // Shifts the status by one and maps it to an offset from the base image: status -1
            // gives base+1, 0 gives base+2, 1 gives base+3, 2 gives the base and anything else
            // base+2. For example, ProcessPath has base 12, so status 1 gives 15. Any exception,
            // such as a null LgPath, yields the base.
            try { switch ((int)(LgPath.PathStatus + 1)) { case 0: return i + 1; case 1: return i + 2; case 2: return i + 3; case 3: return i; default: return BaseImageIndex + 2; } }
            catch { return i; }
        }
    }
}
