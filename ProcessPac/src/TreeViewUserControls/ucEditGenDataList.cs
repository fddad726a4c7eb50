/*
 * Shows the data declarations of a RobotStudio task as a tree, grouped by data type, and lets the
 * user edit or delete them. ActivateControl must run first, because it creates the task wrapper
 * that every later handler reads. It then builds one top-level node per known type name that has
 * data, with one child GenericDataDescriptionNode per declaration. A right-button press on a data
 * node selects it and sets a flag, and the matching release then opens the context menu, whose
 * Popup handler rebuilds its items from the current selection. Each edit and delete is wrapped in
 * an UndoStepStart/UndoStepEnd pair that raises start and end events through the base class.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio;

using ProcessPac.ObjectLogic;
using ProcessPac.GenericData;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;

using System.Collections.Generic;
using ProcessPac.OtherForms;


namespace ProcessPac.TreeViewUserControls
{
    /// <summary>
    /// Summary description for ucEditGenDataList.
    /// </summary>
    public class ucEditGenDataList : CommonUCInterface
    {
        /// <summary>
        /// Wrapper around the task given to ActivateControl. It is null before that call and after
        /// Dispose, and every list, edit and delete path dereferences it.
        /// </summary>
        private LgTask          _lgTask;
        /// <summary>
        /// Context menu whose items are cleared and re-added at every popup, so they always match
        /// the selection at the moment it opens.
        /// </summary>
        private ContextMenu     m_Menu;
        /// <summary>
        /// Tree that exposes both SelectedNode and a SelectedNodes collection. The menu and delete
        /// logic read the collection, while edit and double-click read the single node.
        /// </summary>
        private TreeViewMS      m_GenDataList;
        /// <summary>
        /// Resource keys that ResManager.GetString turns into the Delete and Edit menu item texts.
        /// </summary>
        const string cPopUpMenuDelete = "BROWSER_POPUPMENU_DELETE";
        const string cPopUpMenuEditPropGenData = "BROWSER_EDIT_PROPERTIES_GEN_DATA";
        /// <summary>
        /// Set only when the right button goes down over a data node. MouseUp shows the menu only
        /// while it is set, so right-clicking a type header or empty space shows nothing.
        /// </summary>
        bool _MouseIsDown;

        /// <summary>
        /// Width of the edit form, passed to each new form and updated from the last one shown, so
        /// the user's resizing carries over between edits.
        /// </summary>
        private int _widthGenDataPropertiesForm = 1000;
        
        public ucEditGenDataList()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            // BuildControls attaches the mouse handlers to m_GenDataList, so it must follow
            // InitializeComponent, which creates that tree.
            BuildControls();

            // Rebuilding the items on Popup rather than once lets Delete and Edit appear or vanish
            // with the selection.
            m_Menu.Popup += new EventHandler(m_Menu_Popup);
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the task reference is dropped here, and only on explicit disposal. base.Dispose
            // runs in both cases.
            if( disposing )
            {
                _lgTask = null;
            }
            base.Dispose( disposing );
        }

        //
        //Helper, Control event handlers etc.
        //
        private void InitializeComponent()
        {
            m_GenDataList = new TreeViewMS();
            m_Menu = new ContextMenu();
            SuspendLayout();
            // 
            // m_GenDataList
            // 
            m_GenDataList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            m_GenDataList.Location = new System.Drawing.Point(3, 0);
            m_GenDataList.Name = "m_GenDataList";
            m_GenDataList.Size = new System.Drawing.Size(381, 559);
            m_GenDataList.TabIndex = 0;
            // 
            // ucEditGenData
            // 
            Controls.Add(m_GenDataList);
            Name = "ucEditGenData";
            Size = new System.Drawing.Size(387, 562);
            ResumeLayout(false);

        }
        /// <summary>
        /// Creates the controls.
        /// </summary>
        private void BuildControls()
        {
            // Replaces the designer size. Below, the height is recalculated from the tree, and the
            // tree's width is set to the control's width.
            Size = new System.Drawing.Size(270, 320);
            int yPos = 0, xPos = 0;

            m_GenDataList.Location = new System.Drawing.Point(xPos, yPos);
            m_GenDataList.MouseDown += new MouseEventHandler(m_GenDataList_MouseDown);
            m_GenDataList.MouseUp += new MouseEventHandler(m_GenDataList_MouseUp);
            m_GenDataList.DoubleClick +=new EventHandler(m_GenDataList_DoubleClick);
            // yPos becomes the tree's height plus a 4-pixel gap. For example, a tree 317 pixels
            // high gives a control height of 321.
            yPos += m_GenDataList.Height + 4;
            m_GenDataList.Width = this.Width;
            _MouseIsDown = false;

            //Resize the control
            Height = yPos;
        }

        /// <summary>
        /// Rebuilds the whole tree from scratch for the given task, so call it again whenever the
        /// task or its data changes. SuspendLayout and ResumeLayout(true) batch the node insertions
        /// into one layout pass.
        /// </summary>
        public void ActivateControl(RsTask Task)
        {
            SuspendLayout();
            _lgTask = new LgTask(Task);
            this.m_GenDataList.Nodes.Clear();
            // The sorted type names come from application defaults, not from the task. Each name
            // yields one candidate top-level node.
            ArrayList TypesLst = ppSupport.AppSettings.DefaultRapidData.GenericRapidDatas.GetSortedListOfKnownDataTypes();
            for (int i = 0; i < TypesLst.Count; i++)
            {
                TreeNode TypeNode = new TreeNode((string)TypesLst[i]);
                PpGenericDataDescriptionList DataList = pvGetGenDataList((string)TypesLst[i]);
                // Children under each type node appear in the order defined by
                // PpGenericDataDescriptionList.Sort.
                DataList.Sort();
                for (int j = 0; j < DataList.Count; j++)
                {
                    GenericDataDescriptionNode DataListNode = new GenericDataDescriptionNode(DataList[j]);
                    // The comparison is case-insensitive, so "MenuData" and "menudata" both take
                    // this branch.
                    if (DataListNode.GenericDataDescription.DataType.ToLower() == "menudata")
                    {
                        //Display the menu data in red if it does not match the data name of its path procedure
                        MenuData MenuData = new MenuData(DataListNode.GenericDataDescription.Expression);
                        // The procedure named inside the menu data expression is looked up in the
                        // task. A missing procedure marks the node red.
                        RsPathProcedure PathProc = _lgTask.FindPathProcedure(MenuData.PathProcName);
                        if (PathProc != null)
                        {
                            LgPath lgPath = new LgPath(PathProc);
                            // For a setup or service cycle, the node turns red when its data name
                            // differs from the path's setup or service data name. Other path types
                            // keep the default colour.
                            if(lgPath.PathType == ProcessPac.TreeViewNodeData.NodeBase.ENodeType.SetupCycle)
                            {
                                if (DataListNode.GenericDataDescription.DataName != lgPath.SetupDataName)
                                {
                                    DataListNode.ForeColor = Color.Red;
                                }
                            }
                            else if(lgPath.PathType == ProcessPac.TreeViewNodeData.NodeBase.ENodeType.ServiceCycle)
                            {
                                if (DataListNode.GenericDataDescription.DataName != lgPath.ServiceDataName)
                                {
                                    DataListNode.ForeColor = Color.Red;
                                }
                            }
                        }
                        else
                        {
                            DataListNode.ForeColor = Color.Red;
                        }
                    }
                    TypeNode.Nodes.Add(DataListNode);
                }
                // Type nodes with no children are never added, so the tree shows only types that
                // have at least one declaration.
                if (TypeNode.Nodes.Count > 0)
                {
                    this.m_GenDataList.Nodes.Add(TypeNode);
                }
            }
            ResumeLayout(true);
        }

        /// <summary>
        /// Collects descriptions for one type name. Robtargets come from the task's Targets
        /// collection, joint targets from a typed declaration search, and any other type from all
        /// generic declarations whose type name matches case-insensitively. For example, "ToolData"
        /// matches a declaration typed "tooldata".
        /// </summary>
        private PpGenericDataDescriptionList pvGetGenDataList(string DataTypeName)
        {
            PpGenericDataDescriptionList DescriptionLst = new PpGenericDataDescriptionList();
            switch(DataTypeName.ToLower())
            {
                case "robtarget":
                    // One description is added per target in the task.
                    for(int i = 0;i < _lgTask.Task.Targets.Count;i++)
                    {
                        PpGenericDataDescription DataDescription = new PpGenericDataDescription(_lgTask.Task.Targets[i]);
                        DescriptionLst.Add(DataDescription);
                    }
                    break;
                case "jointtarget":
                    foreach (RsJointTarget JointTarget in _lgTask.Task.FindDataDeclarationsByType(typeof(RsJointTarget)))
                    {
                        PpGenericDataDescription DataDescription = new PpGenericDataDescription(JointTarget);
                        DescriptionLst.Add(DataDescription);
                    }
                    break;
                default:
                    // Every generic declaration is scanned for each type name. Declarations of
                    // other types are simply skipped.
                    foreach (RsGenericDataDeclaration GenData in _lgTask.Task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration)))
                    {
                        if (GenData.DataType.ToLower() == DataTypeName.ToLower())
                        {
                            PpGenericDataDescription DataDescription = new PpGenericDataDescription(GenData);
                            DescriptionLst.Add(DataDescription);
                        }
                    }
                    break;
            }
            return DescriptionLst;
        }

        /// <summary>
        /// Returns the selected nodes that are data nodes, in SelectedNodes order. Type header
        /// nodes fail the cast and are dropped, so the result may be empty.
        /// </summary>
        private List<GenericDataDescriptionNode> pvFindGenericDataDescriptionNodes()
        {
            List<GenericDataDescriptionNode> GenericDataDescriptionNodeLst = new List<GenericDataDescriptionNode>();

            foreach (object SelItem in m_GenDataList.SelectedNodes)
            {
                GenericDataDescriptionNode GenericDataDescriptionNode = SelItem as GenericDataDescriptionNode;
                if (GenericDataDescriptionNode != null)
                {
                    GenericDataDescriptionNodeLst.Add(GenericDataDescriptionNode);
                }
            }
            return GenericDataDescriptionNodeLst;
        }

        /// <summary>
        /// Delete is offered when at least one selected data node still resolves to a generic
        /// declaration in the task. Edit is offered when exactly one node of any kind is selected.
        /// </summary>
        private void m_Menu_Popup(object sender, System.EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            bool DataSelectedFound = false;
            foreach (GenericDataDescriptionNode GenericDataDescriptionNode in pvFindGenericDataDescriptionNodes())
            {
                if(null != _lgTask.FindGenericDataByTypeAndName(GenericDataDescriptionNode.GenericDataDescription.DataType,
                                                                                            GenericDataDescriptionNode.GenericDataDescription.DataName))
                {
                    DataSelectedFound = true;
                }
            }
            if (DataSelectedFound == true)
            {
                m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuDelete), new EventHandler(mnuDeleteNode_Click)));
            }

            // If that single node is a type header, mnuEditNode_Click passes null to pvModifyNode,
            // which then does nothing.
            if (m_GenDataList.SelectedNodes.Count == 1)
            {
                m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuEditPropGenData), new EventHandler(mnuEditNode_Click))); 
            }
        }

        private void mnuEditNode_Click(object sender, System.EventArgs e)
        {
            // The as-cast yields null for header nodes, and pvModifyNode checks for that.
            GenericDataDescriptionNode GenDataNode = m_GenDataList.SelectedNode as GenericDataDescriptionNode;
            pvModifyNode(GenDataNode);
        }

        /// <summary>
        /// Opens the modal edit form at the cursor. On OK, it applies the form's result to the
        /// matching task object, chosen by data type, inside one undo step. The form's width is
        /// remembered whether the user confirmed or cancelled.
        /// </summary>
        private void pvModifyNode(GenericDataDescriptionNode SelctedDataNode)
        {
            if (SelctedDataNode != null)
            {
                //Modify generic data
                FormEditGenericdata frmEditGenericdata = new FormEditGenericdata(_lgTask, SelctedDataNode.GenericDataDescription, new Point(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y), this._widthGenDataPropertiesForm);

                if (frmEditGenericdata.ShowDialog() == DialogResult.OK)
                {
                    switch (SelctedDataNode.GenericDataDescription.DataType.ToLower())
                    {
                        case "robtarget":
                            // The robtarget is found by its name, then the targets that use it.
                            // Only the first such target is updated, and if none exists the form
                            // result is discarded.
                            RsTarget[] Targets = _lgTask.Task.FindTargetsByRobTarget(_lgTask.FindRsRobTargetByName(SelctedDataNode.GenericDataDescription.DataName));
                            if (Targets.Length > 0)
                            {
                                LgTarget Target = new LgTarget(Targets[0]);
                                string modType = InterfaceHelper.TextApplicationName + ": Modify: " + Target.Target.RobTarget.Name;
                                UndoStepStart(modType);

                                string ModuleName = frmEditGenericdata.GenericDataDescription.ModuleName;
                                // An empty module name from the form falls back to "Module1"
                                // before the sync setting is considered.
                                if (ModuleName == string.Empty)
                                {
                                    ModuleName = "Module1";
                                }
                                Target.Target.RobTarget.IsInline = frmEditGenericdata.GenericDataDescription.SyncAsInline;
                                Target.SyncToModuleSetting = frmEditGenericdata.GenericDataDescription.SyncToModuleSetting;
                                // A sync setting of 3 switches to the task's process-data module
                                // name, and 4 to its calibration-data module name. Either falls
                                // back to the global default when the task's name is empty. Any
                                // other value keeps the form's module name or "Module1".
                                if (Target.SyncToModuleSetting == 3)
                                {
                                    ModuleName = _lgTask.VcProcDataModuleName;
                                    if (ModuleName == string.Empty)
                                    {
                                        ModuleName = AppSettings.Global.VcSettings.DefaultProcDataModuleName;
                                    }
                                }
                                else if (Target.SyncToModuleSetting == 4)
                                {
                                    ModuleName = _lgTask.VcCalibDataModuleName;
                                    if (ModuleName == string.Empty)
                                    {
                                        ModuleName = AppSettings.Global.VcSettings.DefaultCalibDataModuleName;
                                    }
                                }
                                Target.Target.RobTarget.ModuleName = ModuleName;
                                // The form stores the storage type as a number, which is cast here
                                // to the RobotStudio enum.
                                Target.Target.RobTarget.StorageType = (RapidStorageType)frmEditGenericdata.GenericDataDescription.RapidStorageType;

                                // The property setter also resets the node's text, so the tree
                                // shows the edited description immediately.
                                SelctedDataNode.GenericDataDescription = frmEditGenericdata.GenericDataDescription;
                                UndoStepEnd(modType);
                            }
                            break;
                        // Applies the same module, inline, sync and storage steps to a joint
                        // target found by name. A joint target that is no longer in the task is
                        // skipped.
                        case "jointtarget" :
                            RsJointTarget JointTarget = _lgTask.FindJointTargetByName(SelctedDataNode.GenericDataDescription.DataName);
                            if (JointTarget != null)
                            {
                                LgPpJointTarget PpJointTarget = new LgPpJointTarget(JointTarget);
                                string modType = InterfaceHelper.TextApplicationName + ": Modify: " + PpJointTarget.JointTarget.Name;
                                UndoStepStart(modType);

                                string ModuleName = frmEditGenericdata.GenericDataDescription.ModuleName;
                                if (ModuleName == string.Empty)
                                {
                                    ModuleName = "Module1";
                                }
                                PpJointTarget.JointTarget.IsInline = frmEditGenericdata.GenericDataDescription.SyncAsInline;
                                PpJointTarget.SyncToModuleSetting = frmEditGenericdata.GenericDataDescription.SyncToModuleSetting;
                                if (PpJointTarget.SyncToModuleSetting == 3)
                                {
                                    ModuleName = _lgTask.VcProcDataModuleName;
                                    if (ModuleName == string.Empty)
                                    {
                                        ModuleName = AppSettings.Global.VcSettings.DefaultProcDataModuleName;
                                    }
                                }
                                else if (PpJointTarget.SyncToModuleSetting == 4)
                                {
                                    ModuleName = _lgTask.VcCalibDataModuleName;
                                    if (ModuleName == string.Empty)
                                    {
                                        ModuleName = AppSettings.Global.VcSettings.DefaultCalibDataModuleName;
                                    }
                                }
                                PpJointTarget.JointTarget.ModuleName = ModuleName;
                                PpJointTarget.JointTarget.StorageType = (RapidStorageType)frmEditGenericdata.GenericDataDescription.RapidStorageType;

                                SelctedDataNode.GenericDataDescription = frmEditGenericdata.GenericDataDescription;
                                UndoStepEnd(modType);
                            }
                            break;
                        default:
                            // The lookup uses the node's old type and name, before the node's
                            // description is replaced. Update then copies all edited values onto
                            // the declaration.
                            RsGenericDataDeclaration GenericDataOriginal = _lgTask.FindGenericDataByTypeAndName(SelctedDataNode.GenericDataDescription.DataType, SelctedDataNode.GenericDataDescription.DataName);
                            if (GenericDataOriginal != null)
                            {
                                string modType = InterfaceHelper.TextApplicationName + ": Modify: " + GenericDataOriginal.Name;
                                UndoStepStart(modType);
                                LgGenericDataDeclaration LgGenericDataOriginal = new LgGenericDataDeclaration(GenericDataOriginal);
                                LgGenericDataOriginal.Update(frmEditGenericdata.GenericDataDescription);

                                SelctedDataNode.GenericDataDescription = frmEditGenericdata.GenericDataDescription;
                                UndoStepEnd(modType);
                            }
                            break;
                    }
                }
                // Stored even after Cancel, so the next form opens at the width the user last
                // left.
                this._widthGenDataPropertiesForm = frmEditGenericdata.Width;
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the selected generic declarations from the task and
        /// from the tree as one undo step. With no data node selected, it returns without
        /// prompting.
        /// </summary>
        private void mnuDeleteNode_Click(object sender, System.EventArgs e)
        {
            UserMessage GenDataDeleteUserMessage = null;
            string UserMessageText = string.Empty;
            List<GenericDataDescriptionNode> GenericDataDescriptionNodeLst = pvFindGenericDataDescriptionNodes();

            int Count = GenericDataDescriptionNodeLst.Count;
            if (Count > 1)
            {
                GenericDataDescriptionNode FirstGenericDataDescriptionNode = GenericDataDescriptionNodeLst[0];
                GenericDataDescriptionNode LastGenericDataDescriptionNode = GenericDataDescriptionNodeLst[Count - 1];

                // Several nodes are summarised by count, first name and last name. For example,
                // three selected nodes A, B and C give "3 items: A...C".
                UserMessageText = Count.ToString() + " items: " + FirstGenericDataDescriptionNode.GenericDataDescription.DataName + "..." + LastGenericDataDescriptionNode.GenericDataDescription.DataName;
                GenDataDeleteUserMessage = new UserMessage(UserMessageText, UserMessage.eType.DeleteGenData);
            }
            else if (Count > 0)
            {
                UserMessageText = GenericDataDescriptionNodeLst[0].GenericDataDescription.DataName;
                GenDataDeleteUserMessage = new UserMessage(UserMessageText, UserMessage.eType.DeleteGenData);
            }


            if (GenDataDeleteUserMessage == null)
            {
                return;
            }

            // Nothing changes unless the user answers Yes. The undo step name reuses the same
            // summary text.
            if (GenDataDeleteUserMessage.ShowDeleteMessageYesNo(MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                string modType = InterfaceHelper.TextApplicationName + ": Delete: " + UserMessageText;
                UndoStepStart(modType);
                foreach (GenericDataDescriptionNode GenericDataDescriptionNode in GenericDataDescriptionNodeLst)
                {
                    // Nodes that no longer resolve to a generic declaration are passed over, so
                    // they stay in the tree.
                    RsGenericDataDeclaration RsGenericData = _lgTask.FindGenericDataByTypeAndName(GenericDataDescriptionNode.GenericDataDescription.DataType,
                                                                                                                        GenericDataDescriptionNode.GenericDataDescription.DataName);
                    if (RsGenericData != null)
                    {
                        _lgTask.Task.DataDeclarations.Remove(RsGenericData);
                        TreeNode ParentNode = GenericDataDescriptionNode.Parent;
                        
                        // Selection moves to the previous sibling before the node is removed. For
                        // example, removing index 2 selects index 1, and removing index 0 selects
                        // the type header.
                        if (GenericDataDescriptionNode.Index >= 1)
                        {
                            m_GenDataList.SelectedNode = ParentNode.Nodes[GenericDataDescriptionNode.Index - 1];
                        }
                        else
                        {
                            m_GenDataList.SelectedNode = ParentNode;
                        }

                        // The type header stays even after its last child is removed, until
                        // ActivateControl rebuilds the tree.
                        ParentNode.Nodes.Remove(GenericDataDescriptionNode);
                    }
                }
                UndoStepEnd(modType);
            }
        }

        /// <summary>
        /// Double-clicking a data node opens the same editor as the Edit menu item. Any exception
        /// from the edit is swallowed, so a failed edit leaves the tree as it was.
        /// </summary>
        private void m_GenDataList_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                GenericDataDescriptionNode SelctedDataNode = m_GenDataList.SelectedNode as GenericDataDescriptionNode;
                if (SelctedDataNode != null)
                {
                    pvModifyNode(SelctedDataNode);
                }
            }
            catch
            {
            }
        }
        private void m_GenDataList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                try
                {
                    // GetNodeAt gives the node under the cursor, and the cast fails for type
                    // headers and empty space.
                    GenericDataDescriptionNode GenDataNode = m_GenDataList.GetNodeAt(e.X, e.Y) as GenericDataDescriptionNode;
                    if (GenDataNode != null)
                    {
                        _MouseIsDown = true;
                        // The clicked node becomes the selection only when at most one node is
                        // selected, so right-clicking inside a multi-selection keeps it intact for
                        // Delete.
                        if (m_GenDataList.SelectedNodes.Count <= 1)
                        {
                            m_GenDataList.SelectedNode = GenDataNode;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        private void m_GenDataList_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_MouseIsDown)
            {
                // Cleared before the button check, so a press-release pair opens at most one menu.
                _MouseIsDown = false;
                if (e.Button == MouseButtons.Right)
                {
                    // The menu opens at the release point in tree coordinates, which triggers
                    // m_Menu_Popup to build its items.
                    m_Menu.Show(m_GenDataList, new Point(e.X, e.Y));
                }
            }
        }
        #region Generate Undo/Redo steps
        /// <summary>
        /// EditGenDataEventData and SendEditGenDataEvent come from CommonUCInterface. Callers pair
        /// each start with an end that carries the same name string, so the receiver can group the
        /// changes into one undo step.
        /// </summary>
        void UndoStepStart(string name)
        {
            EditGenDataEventData = new PathViewEventData((int)PathViews.PathViewEventData.eAction.Start, name);
            SendEditGenDataEvent();
        }
        void UndoStepEnd(string Name)
        {
            EditGenDataEventData = new PathViewEventData((int)PathViews.PathViewEventData.eAction.End, Name);
            SendEditGenDataEvent();
        }
        #endregion
    }
    /// <summary>
    /// Tree node carrying one data description, whose display text always equals the description's
    /// ToString.
    /// </summary>
    internal class GenericDataDescriptionNode : TreeNode
    {
        PpGenericDataDescription _GenericDataDescription;
        public GenericDataDescriptionNode(PpGenericDataDescription GenericDataDescription)
        {
            _GenericDataDescription = GenericDataDescription;
            this.Text = _GenericDataDescription.ToString();
        }
        public PpGenericDataDescription GenericDataDescription
        {
            get { return _GenericDataDescription;}
            // Replacing the description also refreshes Text, so edits show without rebuilding the
            // tree.
            set
            {
                _GenericDataDescription = value;
                this.Text = _GenericDataDescription.ToString();
            }
        }
        /// <summary>
        /// Returns the description's text instead of TreeNode's default, matching the node's
        /// displayed label.
        /// </summary>
        override public string ToString() { return _GenericDataDescription.ToString(); }
    }
}
