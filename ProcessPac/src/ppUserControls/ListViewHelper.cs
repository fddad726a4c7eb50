/*
 * Static helpers for a path editor, working from two views: a tree of part cycles, process paths
 * and process sections, and a Panel whose child controls are PathItem rows in display order.
 * FindPathBefore works on the tree. It uses the task's part procedures and path procedures to find
 * the procedure that runs before the selected node, and falls back to the task's go-home path. The
 * other methods scan ItemList.Controls by index, forward or backward. They look for path dividers,
 * process start and end instructions, process template names and neighbouring motion items. Each
 * Panel helper casts the children it visits to PathItem, so the panel must hold only PathItem
 * controls.
 */
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.TreeViewNodeData;
using System.Windows.Forms;

namespace ProcessPac.ppUserControls
{
    internal class ListViewHelper
    {
        /// <summary>
        /// The selected node's Tag must be a NodeBase, and null is returned when no rule finds a
        /// procedure. A part-cycle node uses the PathBeforeName of the part procedure named by the
        /// node text. A section node is first replaced by its parent path node. The first path
        /// under a part uses that part's PathBeforeName, and a later path uses the sibling just
        /// above it. If these find nothing, the first path procedure called inside the path itself
        /// is used, then the go-home path.
        /// </summary>
        public static RsPathProcedure FindPathBefore(LgTask lgTask, TreeNode SelectedNode)
        {
            RsPathProcedure rsPathProcedure = null;
            NodeBase nodeBase = (NodeBase)SelectedNode.Tag;
            if (nodeBase.NodeType == NodeBase.ENodeType.PartCycle)
            {
                RsPathProcedure rsPathProcedure2 = lgTask.FindPartProcedure(SelectedNode.Text, false);
                if (rsPathProcedure2 != null)
                {
                    LgPartProcedure lgPartProcedure = new LgPartProcedure(rsPathProcedure2);
                    rsPathProcedure = lgTask.FindPathProcedure(lgPartProcedure.PathBeforeName);
                }

                // The go-home fallback only applies when the task names a go-home path.
                if (rsPathProcedure == null && lgTask.GoHomePathName != string.Empty)
                {
                    rsPathProcedure = lgTask.GoHomePath;
                }
            }
            else
            {
                TreeNode treeNode = SelectedNode;
                if (nodeBase.NodeType == NodeBase.ENodeType.ProcessSection)
                {
                    // Sections hang under their path node, so the lookup continues from that path.
                    treeNode = SelectedNode.Parent;
                }

                NodeBase nodeBase2 = (NodeBase)treeNode.Tag;
                // A path at index 0 has no sibling before it, so the part procedure's configured
                // before-path is used instead.
                if (nodeBase2.NodeType == NodeBase.ENodeType.ProcessPath && treeNode.Index == 0)
                {
                    TreeNode parent = treeNode.Parent;
                    RsPathProcedure rsPathProcedure3 = lgTask.FindPartProcedure(parent.Text, false);
                    if (rsPathProcedure3 != null)
                    {
                        LgPartProcedure lgPartProcedure2 = new LgPartProcedure(rsPathProcedure3);
                        rsPathProcedure = lgTask.FindPathProcedure(lgPartProcedure2.PathBeforeName);
                    }
                }
                else if (nodeBase2.NodeType == NodeBase.ENodeType.ProcessPath)
                {
                    // For example, a path at index 2 looks up the procedure named by the text of
                    // its sibling at index 1.
                    TreeNode node = treeNode.Parent.Nodes[treeNode.Index - 1];
                    rsPathProcedure = lgTask.FindPathProcedure(node.Text);
                }

                // This also covers node types other than ProcessPath, which skip both branches
                // above.
                if (rsPathProcedure == null)
                {
                    RsPathProcedure rsPathProcedure4 = lgTask.FindPathProcedure(treeNode.Text);
                    if (rsPathProcedure4 != null)
                    {
                        LgPath lgPath = new LgPath(rsPathProcedure4);
                        string text = lgPath.FindFirstPathProcCall();
                        // An empty string means the path calls no other path procedure.
                        if (text != string.Empty)
                        {
                            rsPathProcedure = lgTask.FindPathProcedure(text);
                        }
                    }

                    // The name check keeps the go-home path from being returned as the path before
                    // itself.
                    if (rsPathProcedure == null && lgTask.GoHomePathName != string.Empty && treeNode.Text != lgTask.GoHomePathName)
                    {
                        rsPathProcedure = lgTask.GoHomePath;
                    }
                }
            }

            return rsPathProcedure;
        }

        /// <summary>
        /// Walks backward from ItemIndex, inclusive, to the nearest PathDivider and returns its
        /// index. It returns -1 when none lies at or before it, and also for a negative ItemIndex.
        /// ItemIndex must be below the control count.
        /// </summary>
        public static int ItemIndexForPathOfStart(Panel ItemList, int ItemIndex)
        {
            for (int num = ItemIndex; num >= 0; num--)
            {
                if (((PathItem)ItemList.Controls[num]).ItemType == (int)PathItem.eType.PathDivider)
                {
                    return num;
                }
            }

            return -1;
        }

        /// <summary>
        /// Finds the nearest ProcStart item, starting at ItemIndex inclusive and scanning in the
        /// chosen direction. It returns the name of the Process that PpProcess resolves, or the
        /// name stored on the move instruction when none resolves. It returns an empty string for
        /// an out-of-range index or when no ProcStart is found.
        /// </summary>
        public static string GetProcessTemplateNameByIndex(Panel ItemList, int ItemIndex, bool SearchForward)
        {
            if (ItemIndex >= 0 && ItemIndex < ItemList.Controls.Count)
            {
                if (SearchForward)
                {
                    for (int i = ItemIndex; i < ItemList.Controls.Count; i++)
                    {
                        PathItem pathItem = (PathItem)ItemList.Controls[i];
                        if (pathItem.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
                        {
                            LgMoveInstruction getLgMoveInstruction = pathItem.GetLgMoveInstruction;
                            Process process = getLgMoveInstruction.PpProcess();
                            if (process != null)
                            {
                                return process.Name;
                            }

                            return getLgMoveInstruction.StoredProcessTemplateName;
                        }
                    }
                }
                else
                {
                    for (int num = ItemIndex; num >= 0; num--)
                    {
                        PathItem pathItem2 = (PathItem)ItemList.Controls[num];
                        if (pathItem2.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
                        {
                            LgMoveInstruction getLgMoveInstruction2 = pathItem2.GetLgMoveInstruction;
                            Process process2 = getLgMoveInstruction2.PpProcess();
                            if (process2 != null)
                            {
                                return process2.Name;
                            }

                            return getLgMoveInstruction2.StoredProcessTemplateName;
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Uses the same search as GetProcessTemplateNameByIndex, but returns the name stored on
        /// the item's LgTarget without resolving a Process.
        /// </summary>
        public static string StoredProcessTemplateNameByIndex(Panel ItemList, int ItemIndex, bool SearchForward)
        {
            if (ItemIndex >= 0 && ItemIndex < ItemList.Controls.Count)
            {
                if (SearchForward)
                {
                    for (int i = ItemIndex; i < ItemList.Controls.Count; i++)
                    {
                        PathItem pathItem = (PathItem)ItemList.Controls[i];
                        if (pathItem.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
                        {
                            return pathItem.LgTarget.StoredProcessTemplateName;
                        }
                    }
                }
                else
                {
                    for (int num = ItemIndex; num >= 0; num--)
                    {
                        PathItem pathItem2 = (PathItem)ItemList.Controls[num];
                        if (pathItem2.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
                        {
                            return pathItem2.LgTarget.StoredProcessTemplateName;
                        }
                    }
                }
            }

            return string.Empty;
        }


        /// <summary>
        /// Returns null instead of throwing for an out-of-range index.
        /// </summary>
        public static PathItem PathItemByIndex(Panel ItemList, int ItemIndex)
        {
            if (ItemIndex >= 0 && ItemIndex < ItemList.Controls.Count)
            {
                return (PathItem)ItemList.Controls[ItemIndex];
            }

            return null;
        }

        /// <summary>
        /// Scans backward from the item just before StartIndex, so StartIndex 0 always gives null.
        /// It returns the first Target, or the first JointTarget when TargetItemOnly is false. When
        /// SamePathOnly is set, reaching a PathDivider ends the search with null.
        /// </summary>
        public static PathItem GetPriorMotionItem(Panel ItemList, int StartIndex, bool TargetItemOnly, bool SamePathOnly, bool ExcludeCircPoints)
        {
            if (StartIndex > 0 && StartIndex < ItemList.Controls.Count)
            {
                for (int num = StartIndex - 1; num >= 0; num--)
                {
                    PathItem pathItem = (PathItem)ItemList.Controls[num];
                    if (SamePathOnly && pathItem.ItemType == (int)PathItem.eType.PathDivider)
                    {
                        return null;
                    }

                    // With ExcludeCircPoints, circle targets are passed over and the scan
                    // continues behind them.
                    if (pathItem.ItemType == (int)PathItem.eType.Target && (!ExcludeCircPoints || !pathItem.IsCircTarget))
                    {
                        return pathItem;
                    }

                    if (!TargetItemOnly && pathItem.ItemType == (int)PathItem.eType.JointTarget)
                    {
                        return pathItem;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The item at StartIndex must be in a process section, or -1 is returned. The scan walks
        /// back, inclusive, to the ProcStart. With IncludeApproach, that item's RelatedIndex is
        /// returned when it is set (not -1), otherwise the item's own Index property.
        /// </summary>
        public static int IndexStartProcess(Panel ItemList, int StartIndex, bool IncludeApproach)
        {
            if (StartIndex > 0 && StartIndex < ItemList.Controls.Count && ((PathItem)ItemList.Controls[StartIndex]).IsProcessSection)
            {
                for (int num = StartIndex; num >= 0; num--)
                {
                    PathItem pathItem = (PathItem)ItemList.Controls[num];
                    if (pathItem.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
                    {
                        if (IncludeApproach && pathItem.RelatedIndex != -1)
                        {
                            return pathItem.RelatedIndex;
                        }

                        return pathItem.Index;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Mirrors IndexStartProcess forward, stopping at the first ProcEnd that is not a circle
        /// target. With IncludeDepart, RelatedIndex replaces the item's Index when it is set.
        /// </summary>
        public static int IndexEndProcess(Panel ItemList, int StartIndex, bool IncludeDepart)
        {
            if (StartIndex > 0 && StartIndex < ItemList.Controls.Count && ((PathItem)ItemList.Controls[StartIndex]).IsProcessSection)
            {
                for (int i = StartIndex; i < ItemList.Controls.Count; i++)
                {
                    PathItem pathItem = (PathItem)ItemList.Controls[i];
                    if (!pathItem.IsCircTarget && pathItem.InstructionType == (int)LgTarget.e_InstructionType.ProcEnd)
                    {
                        if (IncludeDepart && pathItem.RelatedIndex != -1)
                        {
                            return pathItem.RelatedIndex;
                        }

                        return pathItem.Index;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Scans forward from StartIndex inclusive. StartIndex must be below Count - 1, so starting
        /// on the last item returns null. Circle targets are not filtered out here.
        /// </summary>
        public static PathItem GetMotionItem(Panel ItemList, int StartIndex, bool TargetItemOnly, bool SamePathOnly)
        {
            if (StartIndex >= 0 && StartIndex < ItemList.Controls.Count - 1)
            {
                for (int i = StartIndex; i < ItemList.Controls.Count; i++)
                {
                    PathItem pathItem = (PathItem)ItemList.Controls[i];
                    if (pathItem.ItemType == (int)PathItem.eType.PathDivider & SamePathOnly)
                    {
                        return null;
                    }

                    if (pathItem.ItemType == (int)PathItem.eType.Target)
                    {
                        return pathItem;
                    }

                    if (pathItem.ItemType == (int)PathItem.eType.JointTarget && !TargetItemOnly)
                    {
                        return pathItem;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Starts after StartIndex and always stops with null at a PathDivider, so the result never
        /// comes from the next path.
        /// </summary>
        public static PathItem GetNextMotionItem(Panel ItemList, int StartIndex, bool TargetItemOnly)
        {
            if (StartIndex >= 0 && StartIndex < ItemList.Controls.Count - 1)
            {
                for (int i = StartIndex + 1; i < ItemList.Controls.Count; i++)
                {
                    PathItem pathItem = (PathItem)ItemList.Controls[i];
                    if (pathItem.ItemType == (int)PathItem.eType.PathDivider)
                    {
                        return null;
                    }

                    if (pathItem.ItemType == (int)PathItem.eType.Target)
                    {
                        return pathItem;
                    }

                    if (pathItem.ItemType == (int)PathItem.eType.JointTarget && !TargetItemOnly)
                    {
                        return pathItem;
                    }
                }
            }

            return null;
        }
    }
}
