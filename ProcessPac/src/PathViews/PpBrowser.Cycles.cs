/*
 * Fills the browser tree with a task's part, setup and service cycles, and adds new path
 * procedures to a task. Each Add method gets the task from the active station by controller and
 * task index and wraps each path procedure in an LgPath. Where needed it retypes the path, then
 * hangs a NodePath-tagged tree node under the given parent. All three share _AddedPathProcedures,
 * keyed by procedure name, so procedures recorded by the part and setup passes stay out of the
 * catch-all second loop of AddServiceCycles. That method therefore belongs after the other two.
 */
namespace ProcessPac.PathViews
{
  using ABB.Robotics.RobotStudio;
  using ABB.Robotics.RobotStudio.Stations;
  using ABB.Robotics.RobotStudio.Stations.Forms;
  using ProcessPac.ObjectLogic;
  using ProcessPac.Resources;
  using ProcessPac.TreeViewNodeData;
  using System;
  using System.Windows.Forms;

  public partial class PpBrowser : UserControl
  {
    /// <summary>
    /// Builds part cycles in two passes. The first pass makes one node per part whose procedure is
    /// found, with children for the procedures that part lists. The second pass appends the task's
    /// other matching procedures that are not yet recorded. Example: a part in module M lists A,
    /// and the task also has B in M; A is added in the first pass and B in the second.
    /// </summary>
    private void AddPartCycles(PpCycles partCycles, TreeNode PartCyclesNode, int ContrIndex, int TaskIndex, int PathViewListIndex)
    {
      RsTask tempRsTask = ((Station)Project.ActiveProject).Irc5Controllers[ContrIndex].Tasks[TaskIndex];
      LgTask lgTask = new LgTask(tempRsTask);

      // Indexed by part cycle position; a slot stays null when its part procedure is not found,
      // and the second pass reads only slots for found parts.
      TreeNode[] partCycleNodes = new TreeNode[partCycles.Count];
      for (int n = 0; n < partCycles.Count; n++)
      {
        // A part whose procedure is not found gets no node, and the procedures it lists are
        // skipped.
        RsPathProcedure partProcedure = lgTask.FindPartProcedure(partCycles[n].PartName, true);
        if (partProcedure != null)
        {
          // Recording the part procedure keeps it from showing up as a child here or as a service
          // cycle later; the containment check guards Add against a repeated key.
          if (!_AddedPathProcedures.ContainsKey(partProcedure.Name))
          {
            _AddedPathProcedures.Add(partProcedure.Name, partProcedure.Name);
          }

          NodePartCycle newNode = new NodePartCycle(ContrIndex, TaskIndex, PathViewListIndex, partProcedure);
          newNode.NodeText = partCycles[n].PartName;
          TreeNode PartCycleNode = new TreeNode(newNode.NodeText, newNode.ImageIndex, newNode.ImageIndex);
          PartCycleNode.Tag = newNode;

          PpCycleProcNames procNames = partCycles[n].ProcNames;
          for (int i = 0; i < procNames.Count; i++)
          {
            String procName = procNames[i];
            // Listed names that do not resolve to a procedure in the task are dropped without a
            // node.
            RsPathProcedure proc = lgTask.FindPathProcedure(procName);
            if (proc != null)
            {
              LgPath lgPath = new LgPath(proc);
              // A listed procedure is kept if it is already typed as a process path or shares the
              // part procedure's module; it is then forced to ProcessPath and written back through
              // UpdatePath.
              if ((lgPath.PathType == NodeBase.ENodeType.ProcessPath) ||
                  (partProcedure.ModuleName == proc.ModuleName))
              {
                lgPath.PathType = NodeBase.ENodeType.ProcessPath;
                lgPath.UpdatePath();
                NodePath newPathNode = new NodePath(ContrIndex, TaskIndex, PathViewListIndex, lgPath);
                TreeNode PathNode = new TreeNode(newPathNode.NodeText);
                newPathNode.UpdateTreeNode(PathNode, true);
                PathNode.Tag = newPathNode;
                PartCycleNode.Nodes.Add(PathNode);
                if (!_AddedPathProcedures.ContainsKey(proc.Name))
                {
                  _AddedPathProcedures.Add(proc.Name, lgPath.Path.Name);
                }
              }
            }
          }

          PartCyclesNode.Nodes.Add(PartCycleNode);
          partCycleNodes[n] = PartCycleNode;
        }
      }

      for (int n = 0; n < partCycles.Count; n++)
      {
        RsPathProcedure partProcedure = lgTask.FindPartProcedure(partCycles[n].PartName, true);
        if (partProcedure != null)
        {
          if (!_AddedPathProcedures.ContainsKey(partProcedure.Name))
          {
            _AddedPathProcedures.Add(partProcedure.Name, partProcedure.Name);
          }

          // The node built for part cycle n in the first pass is reused here; both passes are
          // assumed to find the same part procedures.
          TreeNode PartCycleNode = partCycleNodes[n];

          // Scans every path procedure of the task. Anything already recorded, including the part
          // procedure and the first pass's children, is skipped, so unlisted matches land after
          // the listed ones.
          for (int i = 0; i < tempRsTask.PathProcedures.Count; i++)
          {
            RsPathProcedure proc = tempRsTask.PathProcedures[i];
            LgPath lgPath = new LgPath(proc);

            if ((lgPath.PathType == NodeBase.ENodeType.ProcessPath) ||
                (partProcedure.ModuleName == proc.ModuleName))
            {
              if (!_AddedPathProcedures.ContainsKey(proc.Name))
              {
                lgPath.PathType = NodeBase.ENodeType.ProcessPath;
                lgPath.UpdatePath();
                NodePath newPathNode = new NodePath(ContrIndex, TaskIndex, PathViewListIndex, lgPath);
                TreeNode PathNode = new TreeNode(newPathNode.NodeText);
                newPathNode.UpdateTreeNode(PathNode, true);
                PathNode.Tag = newPathNode;
                PartCycleNode.Nodes.Add(PathNode);

                if (!_AddedPathProcedures.ContainsKey(lgPath.Path.Name))
                {
                  _AddedPathProcedures.Add(proc.Name, proc.Name);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// A procedure counts as a setup cycle if it is already typed SetupCycle or lives in the module
    /// named by ppText.setupModuleName; either way it is forced to SetupCycle and recorded.
    /// </summary>
    private void AddSetupCycles(TreeNode setupCyclesNode, int ContrIndex, int TaskIndex, int PathViewListIndex)
    {
      RsTask tempRsTask = ((Station)Project.ActiveProject).Irc5Controllers[ContrIndex].Tasks[TaskIndex];

      for (int i = 0; i < tempRsTask.PathProcedures.Count; i++)
      {
        RsPathProcedure proc = tempRsTask.PathProcedures[i];
        LgPath lgPath = new LgPath(proc);
        if ((lgPath.PathType == NodeBase.ENodeType.SetupCycle) ||
            (proc.ModuleName == ppText.setupModuleName))
        {
          lgPath.PathType = NodeBase.ENodeType.SetupCycle;
          lgPath.UpdatePath();
          NodePath newPathNode = new NodePath(ContrIndex, TaskIndex, PathViewListIndex, lgPath.Path);
          // When the menu data name is not valid, the setup data name is cleared to empty.
          if (!newPathNode.LgPath.HasValidMenuDataName())
          {
            newPathNode.LgPath.SetupDataName = string.Empty;
          }
          TreeNode PathNode = new TreeNode(newPathNode.NodeText);
          newPathNode.UpdateTreeNode(PathNode, true);
          PathNode.Tag = newPathNode;
          setupCyclesNode.Nodes.Add(PathNode);
          if (!_AddedPathProcedures.ContainsKey(lgPath.Path.Name))
          {
            _AddedPathProcedures.Add(proc.Name, proc.Name);
          }
        }
      }
    }

    /// <summary>
    /// First adds procedures already typed ServiceCycle, then turns every procedure still
    /// unrecorded into a service cycle. Example: with part procedure P, setup-module procedure S
    /// and an untyped X in another module, only X lands here via the second loop.
    /// </summary>
    private void AddServiceCycles(TreeNode serviceCyclesNode, int ContrIndex, int TaskIndex, int PathViewListIndex)
    {
      RsTask tempRsTask = ((Station)Project.ActiveProject).Irc5Controllers[ContrIndex].Tasks[TaskIndex];

      for (int i = 0; i < tempRsTask.PathProcedures.Count; i++)
      {
        RsPathProcedure proc = tempRsTask.PathProcedures[i];
        LgPath lgPath = new LgPath(proc);
        if (lgPath.PathType == NodeBase.ENodeType.ServiceCycle)
        {
          lgPath.UpdatePath();
          NodePath newPathNode = new NodePath(ContrIndex, TaskIndex, PathViewListIndex, lgPath.Path);
          // When the menu data name is not valid, the service data name is cleared to empty.
          if (!newPathNode.LgPath.HasValidMenuDataName())
          {
            newPathNode.LgPath.ServiceDataName = string.Empty;
          }
          TreeNode PathNode = new TreeNode(newPathNode.NodeText);
          newPathNode.UpdateTreeNode(PathNode, true);
          PathNode.Tag = newPathNode;
          serviceCyclesNode.Nodes.Add(PathNode);
          if (!_AddedPathProcedures.ContainsKey(lgPath.Path.Name))
          {
            _AddedPathProcedures.Add(proc.Name, proc.Name);
          }
        }
      }

      // Catch-all loop: these procedures are not recorded, so the dictionary holds only what the
      // typed passes added.
      for (int i = 0; i < tempRsTask.PathProcedures.Count; i++)
      {
        RsPathProcedure proc = tempRsTask.PathProcedures[i];
        if (!_AddedPathProcedures.ContainsKey(proc.Name))
        {
          NodePath newPathNode = new NodePath(ContrIndex, TaskIndex, PathViewListIndex, proc);
          newPathNode.LgPath.PathType = NodeBase.ENodeType.ServiceCycle;
          newPathNode.LgPath.UpdatePath();
          if (!newPathNode.LgPath.HasValidMenuDataName())
          {
            newPathNode.LgPath.ServiceDataName = string.Empty;
          }
          TreeNode PathNode = new TreeNode(newPathNode.NodeText);
          newPathNode.UpdateTreeNode(PathNode, true);
          PathNode.Tag = newPathNode;
          serviceCyclesNode.Nodes.Add(PathNode);
        }
      }
    }

    /// <summary>
    /// Creates a path procedure and a node for it, then returns that node. Returns null for a null
    /// task or a name that is empty or only whitespace.
    /// </summary>
    private TreeNode CreatePathProcedure(RsTask Task, String PathName, TreeNode SelectedNode, NodeBase.ENodeType NodeType,
                                           int ContrIndex, int TaskIndex, int PathViewListIndex, bool IsNewPartCycle,
                                           String ModuleName)
    {
      if (Task == null)
      {
        return null;
      }

      if (string.IsNullOrEmpty(PathName.Trim()))
      {
        return null;
      }

      LgTask lgTask = new LgTask(Task);

      RsPathProcedure pathProcedure = new RsPathProcedure(PathName);
      if (PathName != string.Empty)
      {
        // The procedure is added to the task only when the module scope has none by that name.
        if (Task.FindPathProcedureFromModuleScope(PathName, ModuleName) == null)
        {
          Task.PathProcedures.Add(pathProcedure);
        }
      }
      lgTask.StorePathProceduresCount();

      NodeBase.ENodeType pathType = NodeBase.ENodeType.ProcessPath;
      // Maps the selected node's type to the new path's type: PartCycle and ProcessPath give
      // ProcessPath, the setup types give SetupCycle, and the service types or any other type give
      // ServiceCycle.
      switch (NodeType)
      {
        case NodeBase.ENodeType.PartCycle: pathType = NodeBase.ENodeType.ProcessPath; break;
        case NodeBase.ENodeType.ProcessPath: pathType = NodeBase.ENodeType.ProcessPath; break;
        case NodeBase.ENodeType.SetupCycles: pathType = NodeBase.ENodeType.SetupCycle; break;
        case NodeBase.ENodeType.SetupCycle: pathType = NodeBase.ENodeType.SetupCycle; break;
        case NodeBase.ENodeType.ServiceCycles: pathType = NodeBase.ENodeType.ServiceCycle; break;
        case NodeBase.ENodeType.ServiceCycle: pathType = NodeBase.ENodeType.ServiceCycle; break;
        default:
          pathType = NodeBase.ENodeType.ServiceCycle;
          break;
      }
      NodePath newPathNode = new NodePath(pathType, ContrIndex, TaskIndex, PathViewListIndex, pathProcedure);
      newPathNode.NodeText = pathProcedure.Name;
      TreeNode PathNode = new TreeNode(newPathNode.NodeText);
      newPathNode.UpdateTreeNode(PathNode, true);
      PathNode.Tag = newPathNode;
      // A new part cycle appends the path. A selected container (part cycle, setup or service
      // folder) gets it as its first child. Otherwise the selected node is a path and the new one
      // becomes its next sibling; for example, a selection at index 2 puts the new node at index
      // 3.
      if (IsNewPartCycle)
      {
        SelectedNode.Nodes.Add(PathNode);
      }
      else if ((NodeType == NodeBase.ENodeType.PartCycle) ||
               (NodeType == NodeBase.ENodeType.SetupCycles) ||
               (NodeType == NodeBase.ENodeType.ServiceCycles))
      {
        if (SelectedNode.Nodes.Count > 0)
        {
          SelectedNode.Nodes.Insert(0, PathNode);
        }
        else
        {
          SelectedNode.Nodes.Add(PathNode);
        }
      }
      else
      {
        SelectedNode.Parent.Nodes.Insert(SelectedNode.Index + 1, PathNode);
      }

      LgPath lgPath = new LgPath(pathProcedure);
      lgPath.Color = lgTask.PathColor;

      // An empty module name leaves the module choice to lgTask based on the node's place in the
      // tree; otherwise the given module is assigned directly.
      if (ModuleName == string.Empty)
      {
        lgTask.SetDefaultModuleName(PathNode);
      }
      else
      {
        pathProcedure.ModuleName = ModuleName;
      }

      return PathNode;
    }
  }
}
