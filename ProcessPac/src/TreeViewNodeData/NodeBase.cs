/*
 * Holds the data attached to tree view nodes for robot tasks: a node type plus the controller,
 * task and path-list indices that locate its data in the active RobotStudio station. The
 * constructors store those indices, derive label editability from the type and then call
 * UpdateData, which picks the base image index and a caption for the type. Setting NodeType later
 * reruns UpdateData but keeps the text of editable nodes. Lookups keyed on the type drive image
 * choice, label editing and which nodes accept drops, and GetLgTask turns the stored indices back
 * into a task wrapper.
 */
using System;
using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;

namespace ProcessPac.TreeViewNodeData
{
[System.Serializable()]
    public class NodeBase
    {
        /// <summary>
        /// Set from the node type in the constructors but public, so subclasses can override it;
        /// the NodeType setter reads it to decide whether to regenerate NodeText.
        /// </summary>
        public bool AllowLabelEdit;

        private ENodeType _NodeType;
        /// <summary>
        /// Indices into the station's controller list, that controller's task list and the path
        /// view list; they have no setters, so they are fixed after construction.
        /// </summary>
        private int _ControllerIndex;
        private int _TaskIndex;
        private int _PathViewListIndex;
        /// <summary>
        /// Cached by UpdateData from the node type; subclasses add status offsets to it to pick an
        /// image variant.
        /// </summary>
        private int _BaseImageIndex;
        private string _NodeText;


        #region Constructors...

        /// <summary>
        /// Without an explicit type the node starts as ServiceCycle, so AllowLabelEdit is true and
        /// NodeText is the placeholder until a subclass assigns its own values.
        /// </summary>
        public NodeBase(int ControllerIndex, int TaskIndex, int PathViewListIndex)
        {
            _NodeType = ENodeType.ServiceCycle;
            _ControllerIndex = ControllerIndex;
            _TaskIndex = TaskIndex;
            _PathViewListIndex = PathViewListIndex;
            AllowLabelEdit = SetAllowLabelEdit(_NodeType);
            // Passing true always sets NodeText from the type, so types without a fixed caption
            // start with the placeholder text.
            UpdateData(true);
        }

        public NodeBase(ENodeType NodeType, int ControllerIndex, int TaskIndex, int PathViewListIndex)
        {
            _NodeType = NodeType;
            _ControllerIndex = ControllerIndex;
            _TaskIndex = TaskIndex;
            _PathViewListIndex = PathViewListIndex;
            AllowLabelEdit = SetAllowLabelEdit(_NodeType);
            UpdateData(true);
        }

        #endregion

        /// <summary>
        /// Builds a new PpRsData from the stored indices on every access.
        /// </summary>
        public PpRsData RsData { get { return new PpRsData(_ControllerIndex, _TaskIndex); } }

        /// <summary>
        /// Compares only controller and task indices; node type and path list index are ignored, so
        /// two different paths in one task count as the same task.
        /// </summary>
        public bool IsSameTask(NodeBase nb)
        {
            return (ControllerIndex == nb.ControllerIndex && TaskIndex == nb.TaskIndex);
        }

        /// <summary>
        /// True only when this node is a path procedure and the other node is one of six listed
        /// types. For example, this ProcessPath with nb a PartCycle gives true, while a PartCycle
        /// node gives false whatever nb is.
        /// </summary>
        public bool ValidDropDestinationNode(NodeBase nb)
        {
            if (IsPathProcedure) // Valid sources 
            {
                if (nb.NodeType == ENodeType.PartCycle) { return true; }
                if (nb.NodeType == ENodeType.ProcessPath) { return true; }
                if (nb.NodeType == ENodeType.SetupCycles) { return true; }
                if (nb.NodeType == ENodeType.SetupCycle) { return true; }
                if (nb.NodeType == ENodeType.ServiceCycles) { return true; }
                if (nb.NodeType == ENodeType.ServiceCycle) { return true; }

                return false;
            }



            return false;
        }

        /// <summary>
        /// Changing the type refreshes the base image; the caption is regenerated only for nodes
        /// whose label can't be edited, so a user-given name survives a type change.
        /// </summary>
        public ENodeType NodeType { get { return _NodeType; } set { _NodeType = value; UpdateData(!AllowLabelEdit); } }
        public int ControllerIndex { get { return _ControllerIndex; } }
        public int TaskIndex { get { return _TaskIndex; } }
        public int PathViewListIndex { get { return _PathViewListIndex; } }
        public int BaseImageIndex { get { return _BaseImageIndex; } }
        /// <summary>
        /// Subclasses override this to add a status offset; here it is just the base image.
        /// </summary>
        public virtual int ImageIndex { get { return _BaseImageIndex; } }
        public string NodeText { get { return _NodeText; } set { _NodeText = value; } }
        public bool IsPathProcedure
        {
            get
            {
                // ProcessPath, ServiceCycle and SetupCycle count as path procedures; every other
                // type, including the collection types, does not.
                switch(_NodeType) 
                {
                    case ENodeType.ProcessPath:
                    case ENodeType.ServiceCycle:
                    case ENodeType.SetupCycle:  return true; 
                    default: break; 
                }
                return false; 
            }
        }

        private void UpdateData(bool UpdateNodeText) { _BaseImageIndex = GetBaseImageIndex(_NodeType); if (UpdateNodeText) _NodeText = GetNodeText(_NodeType); }


        // Private methods .........

        private int GetBaseImageIndex(ENodeType NodeType)
        {
            // Types not listed, such as System, Invalid or the cutting types, fall back to the
            // RobotActive image.
            switch (NodeType)
            {
                case ENodeType.Robot:               return ((int)e_TreeViewImage.RobotActive);
                case ENodeType.Templates:           return ((int)e_TreeViewImage.ProcessTemplates); 
                case ENodeType.ProcessTemplates:    return ((int)e_TreeViewImage.ProcessTemplates);
                case ENodeType.ProcessTemplate:     return ((int)e_TreeViewImage.ProcessTemplate);
                case ENodeType.GeometryTemplates:   return ((int)e_TreeViewImage.GeometryTemplates);
                case ENodeType.GeometryTemplate:    return ((int)e_TreeViewImage.GeometryTemplate);
                case ENodeType.SearchTemplates:     return ((int)e_TreeViewImage.SearchTemplates);
                case ENodeType.SearchSequence:      return ((int)e_TreeViewImage.SearchTemplate);
                case ENodeType.SearchTemplate:      return ((int)e_TreeViewImage.SearchTemplate);
                // Tool template nodes reuse the process templates image.
                case ENodeType.ToolTemplates:       return ((int)e_TreeViewImage.ProcessTemplates);
                case ENodeType.ToolTemplate:        return ((int)e_TreeViewImage.ProcessTemplates);
                case ENodeType.PartCycles:          return ((int)e_TreeViewImage.PartCycles);
                case ENodeType.PartCycle:           return ((int)e_TreeViewImage.PartCycle);
                case ENodeType.ProcessPath:         return ((int)e_TreeViewImage.ProcessPath);
                case ENodeType.ProcessSection:      return ((int)e_TreeViewImage.ProcessSection);
                case ENodeType.ServiceCycles:       return ((int)e_TreeViewImage.ServiceCycles);
                case ENodeType.ServiceCycle:        return ((int)e_TreeViewImage.ServiceCycle);
                case ENodeType.SetupCycles:         return ((int)e_TreeViewImage.SetupCycles);
                case ENodeType.SetupCycle:          return ((int)e_TreeViewImage.SetupCycle);
            
                case ENodeType.CalibrationList:     return ((int)e_TreeViewImage.CalibrationList);
                case ENodeType.Calibration:         return ((int)e_TreeViewImage.Calibration);
                case ENodeType.CalibrationPoint:    return ((int)e_TreeViewImage.CalibrationPoint);
                case ENodeType.CalibWobj:           return ((int)e_TreeViewImage.CalibWOBJ);
                case ENodeType.CalibPath:           return ((int)e_TreeViewImage.CalibPath);
             
     

                default: return ((int)e_TreeViewImage.RobotActive);
            }
        }

        /// <summary>
        /// Collection nodes and fixed sections return false, single items such as templates and
        /// cycles return true. SearchTemplate falls through to the PartCycles case and so returns
        /// false. Unlisted types, such as System, CuttingParamTable and the calibration types,
        /// return true.
        /// </summary>
        private bool SetAllowLabelEdit(ENodeType NodeType)
        {
            switch(NodeType)
            {
                case ENodeType.Robot:                   return false;
                case ENodeType.Templates:               return false;
                case ENodeType.ProcessTemplates:        return false;
                case ENodeType.ProcessTemplate:         return true;
                case ENodeType.GeometryTemplates:       return false;
                case ENodeType.GeometryTemplate:        return true;
                case ENodeType.SearchTemplates:         return false;
                case ENodeType.SearchTemplate:
                case ENodeType.PartCycles:              return false;
                case ENodeType.PartCycle:               return true;
                case ENodeType.ProcessPath:             return true;
                case ENodeType.ProcessSection:          return false;
                case ENodeType.ServiceCycles:           return false;
                case ENodeType.ServiceCycle:            return true;
                case ENodeType.SetupCycles:             return false;
                
                case ENodeType.SetupCycle:              return true;
                
               
                
                case ENodeType.SearchSequence:             
                case ENodeType.ToolTemplates:              
                case ENodeType.ToolTemplate:              
                case ENodeType.CuttingParamTables:         
                case ENodeType.CuttingTableRule:          return false;

                default: return true;
            }
        }

        /// <summary>
        /// Only the six collection types get a fixed caption; every other type gets a placeholder,
        /// which subclasses replace by assigning NodeText.
        /// </summary>
        private string GetNodeText(ENodeType NodeType)
        {
            switch (NodeType)
            {
                case ENodeType.ProcessTemplates:        return "Process templates";
                case ENodeType.GeometryTemplates:       return "Weld templates";
                case ENodeType.SearchTemplates:         return "Search templates";
                case ENodeType.PartCycles:              return "Part programs";
                case ENodeType.SetupCycles:             return "Setup procedures";
                case ENodeType.ServiceCycles:           return "Service procedures";




                
                default: return "No default name";
            }
        }

        // Virtual methods ........

        public virtual void UpdateTreeNode(System.Windows.Forms.TreeNode treeNode)
        {
          
        }

        // Static methods ......
        public static LgTask GetLgTask(NodeBase nc) 
        {
            // Resolves the stored indices against the active project, cast to a Station, and wraps
            // the resulting RsTask in a new LgTask.
            ABB.Robotics.RobotStudio.Stations.RsTask tsk = ((ABB.Robotics.RobotStudio.Stations.Station)ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[nc.ControllerIndex].Tasks[nc.TaskIndex];
            return new LgTask(tsk);
        }

        // Types and enums .........

        public enum e_TreeViewImage
        {
            /// <summary>
            /// Values are positions in the tree view's image list. ProcessPath, ServiceCycle,
            /// SetupCycle and CalibPath all share 0xC and so show the same image. Status-dependent
            /// nodes add 1 to 3 to these values.
            /// </summary>
            RobotActive             = (int)0x4,
            RobotNotActive          = (int)0x5,
            ProcessTemplates        = (int)0x3,
            ProcessTemplate         = (int)0x2,
            GeometryTemplates       = (int)0xB,
            GeometryTemplate        = (int)0xA,
            SearchTemplates         = (int)0x7,
            SearchTemplate          = (int)0x6,
            PartCycles              = (int)0x1,
            PartCycle               = (int)0x0,
            ProcessPath             = (int)0xC,
            ProcessSection          = (int)0x14,
            ServiceCycles           = (int)0x8,
            ServiceCycle            = (int)0xC,
            SetupCycles             = (int)0x9,
            SetupCycle              = (int)0xC,
            Calibration             = (int)0x1D,
            CalibrationPoint        = (int)0x1C,
            CalibrationList         = (int)0x1E,
            CalibWOBJ               = (int)0x1F,
            CalibPath               = (int)0xC,




        }


        /// <summary>
        /// Explicit values make the sequence non-contiguous: SearchTemplate is 8, PartCycles is 9
        /// and the members after it run to SetupCycle at 16. SearchSequence, ToolTemplates and
        /// ToolTemplate are 17 to 19, the cutting types start at 31 and the calibration types at
        /// 41.
        /// </summary>
        public enum ENodeType 
        {
            Invalid = -1,
            System = 0,
            Robot,
            Templates,
            ProcessTemplates,
            ProcessTemplate,
            GeometryTemplates,
            GeometryTemplate,
            SearchTemplates,

              SearchSequence = 17
            , SearchTemplate = 8
            , ToolTemplates = 18
            , ToolTemplate  = 19      

            ,PartCycles = 9,
            PartCycle,
            ProcessPath,
            ProcessSection,
            ServiceCycles,
            ServiceCycle,
            SetupCycles,
            SetupCycle,
            
            CuttingParamTables  = 31
            ,CuttingParamTable  = 32     
            ,CuttingTableRule
            ,Calibration = 41
            ,CalibrationPoint
            ,CalibrationList
            ,CalibWobj
            ,CalibPath
            
        }

        


    }
}
