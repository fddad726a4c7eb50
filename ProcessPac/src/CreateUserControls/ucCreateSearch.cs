/*
 * Builds a panel that inserts a search move instruction. ActivateControl turns the task's process
 * definitions that have a search instruction type into search sequences, each with its joint
 * templates. Choosing a sequence fills the template list, and the position input or a graphic pick
 * moves the search point. OnFinished creates a search target at that point and a move instruction
 * from the chosen sequence and template, copies the template's search arguments and inserts the
 * instruction into the active path procedure. _Point is shared state: ActivateControl sets it and
 * OnFinished reads it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using ProcessPac.RobotConfigurationTools;

namespace ProcessPac.CreateUserControls
{
    /// <summary>
    /// Panel that inserts a search instruction after the active item: the search sequences of the
    /// task (process definitions with a search instruction type) and their templates; the search
    /// point starts at the active target, or the active tool when the item has none, and is moved
    /// by the position input or a pick in the 3D view, as in the cut instruction panel.
    /// </summary>
    public class ucCreateSearch : CommonUCInterface
    {
        private readonly Label m_lbSequence = new Label();
        private readonly ComboBox m_Sequence = new ComboBox();
        private readonly Label m_lbTemplate = new Label();
        private readonly ComboBox m_Template = new ComboBox();
        /// <summary>
        /// Holds the search position. ActivateControl sets it up, GraphicPicker_GraphicPick moves
        /// it, OnFinished reads it and DeactivateControl resets it.
        /// </summary>
        private readonly PosInput m_PosInput = new PosInput(0);
        /// <summary>
        /// Search point frame. Its orientation comes from the active target, or from the active
        /// tool when the item has no target. OnFinished replaces only its translation.
        /// </summary>
        private LgTargetMath _Point;
        private readonly Button m_OK = new Button();
        private readonly Button m_Cancel = new Button();

        public ucCreateSearch()
        {
            UserControlType = eUserControlType.CreateInstruction;
            UserControlHeader = ResManager.GetString("PathView_Create") + " " + ResManager.GetString("PathView_Create_Search_Instruction");
            BuildControls();
        }

        private void BuildControls()
        {
            SuspendLayout();
            // y is the top of the next control. Each row adds the control's height plus a gap. The
            // buttons sit on the final y, with Cancel right-aligned at x 248 and OK 4 pixels to
            // its left.
            int y = 8;
            m_lbSequence.Text = ResManager.GetString("BRW_NODE_SEARCH_TEMPLATES", "Search");
            m_lbSequence.Location = new Point(8, y);
            m_lbSequence.AutoSize = true;
            y += 18;
            m_Sequence.DropDownStyle = ComboBoxStyle.DropDownList;
            m_Sequence.Location = new Point(8, y);
            m_Sequence.Width = 240;
            m_Sequence.SelectedIndexChanged += new EventHandler(m_Sequence_SelectedIndexChanged);
            y += m_Sequence.Height + 6;
            m_lbTemplate.Text = ResManager.GetString("Label_ActiveProcess");
            m_lbTemplate.Location = new Point(8, y);
            m_lbTemplate.AutoSize = true;
            y += 18;
            m_Template.DropDownStyle = ComboBoxStyle.DropDownList;
            m_Template.Location = new Point(8, y);
            m_Template.Width = 240;
            y += m_Template.Height + 6;
            m_PosInput.Location = new Point(8, y);
            m_PosInput.Width = 240;
            y += m_PosInput.Height + 8;
            Controls.AddRange(new Control[] { m_lbSequence, m_Sequence, m_lbTemplate, m_Template, m_PosInput, m_OK, m_Cancel });
            InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, -1);
            InterfaceHelper.DefineButton(this, m_OK, (int)eInterfaceButtonType.OK, -1);
            m_Cancel.Location = new Point(248 - m_Cancel.Width, y);
            m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, y);
            // The width of 256 leaves an 8-pixel margin on each side of the 240-wide controls. The
            // height ends InterfaceHelper.BottomBorder below the buttons.
            ClientSize = new Size(256, m_OK.Bottom + InterfaceHelper.BottomBorder);
            ResumeLayout(true);
        }

        public override void ActivateControl(ItemListView View)
        {
            base.ActivateControl(View);
            // Both lists are rebuilt on every activation, so they follow the task of the view that
            // activates the panel.
            m_Sequence.Items.Clear();
            m_Template.Items.Clear();
            LgTask lgTask = new LgTask(View.ControllerIndex, View.TaskIndex);
            foreach (RsProcessDefinition definition in lgTask.Task.ProcessDefinitions)
            {
                LgPpProcessDefinition lgDefinition = new LgPpProcessDefinition(definition);
                int searchType = lgDefinition.SearchInstructionType;
                // A search instruction type of -1 means the definition has no search instruction,
                // so it gets no sequence.
                if (searchType == -1)
                {
                    continue;
                }
                PpSearchSequence sequence = new PpSearchSequence(definition.Name, searchType);
                foreach (RsProcessTemplate processTemplate in definition.ProcessTemplates)
                {
                    // Only the joint-motion template of each process template is used. Process
                    // templates without one are skipped, and a sequence left with no templates is
                    // not offered.
                    RsInstructionTemplate template = processTemplate.GetTemplate(MotionType.Joint);
                    if (template != null)
                    {
                        sequence.Templates.Add(new PpSearchTemplate(processTemplate.Name, new LgInstructionTemplate(template), MotionType.Joint, searchType));
                    }
                }
                if (sequence.Templates.Count > 0)
                {
                    m_Sequence.Items.Add(sequence);
                }
            }
            if (m_Sequence.Items.Count > 0)
            {
                // Selecting the first sequence raises SelectedIndexChanged, which fills m_Template
                // and selects its first entry. So the OK check below finds a template whenever any
                // sequence exists.
                m_Sequence.SelectedIndex = 0;
            }
            // OK needs both a template and an active item. Without an active item, activation
            // stops here and _Point keeps whatever value it had before.
            m_OK.Enabled = m_Template.SelectedItem != null && View.ActivePathItem != null;
            if (View.ActivePathItem == null)
            {
                return;
            }
            // With a target, the search point starts at that target. Otherwise it is built from a
            // zero translation and the global matrix of the active tool's frame.
            _Point = View.ActivePathItem.HasTarget
                ? new LgTargetMath(View.ActivePathItem.LgTarget.Target)
                : new LgTargetMath(new ABB.Robotics.Math.Matrix4(new ABB.Robotics.Math.Vector3(0, 0, 0)), lgTask.Task.ActiveTool.Frame.GlobalMatrix);
            m_PosInput.InitControl(0, 2);
            // The position input starts at the search point's matrix, so the first pick or edit
            // moves the point from there.
            m_PosInput.ActivateControl(new PosInputData(ResManager.GetString("Label_Text_POSITION"), string.Empty, 16, 5, false, true),
                AppSettings.Global.TemporaryObjectSizes.SphereRadius, _Point.TargetMatrix, true);
            // After this call, picks in the 3D view reach GraphicPicker_GraphicPick.
            EnableGraphicPick();
        }

        public override void DeactivateControl()
        {
            base.DeactivateControl();
            m_PosInput.ResetControl();
        }

        protected override void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            // A pick that hits no object is ignored. A hit sets the position that OnFinished
            // reads.
            if (e.PickedObject != null)
            {
                m_PosInput.Position = e.PickedPosition;
            }
        }

        private void m_Sequence_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is cleared first, so a change of sequence never leaves the previous
            // sequence's templates. With no sequence selected, the list stays empty.
            m_Template.Items.Clear();
            PpSearchSequence sequence = m_Sequence.SelectedItem as PpSearchSequence;
            if (sequence == null)
            {
                return;
            }
            foreach (PpSearchTemplate template in sequence.Templates)
            {
                m_Template.Items.Add(template);
            }
            if (m_Template.Items.Count > 0)
            {
                m_Template.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Creates the search target and instruction and inserts it after the active instruction
        /// (at the start of an empty path).
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();
            PathItem item = _itemLists.ActiveView.ActivePathItem;
            PpSearchSequence sequence = m_Sequence.SelectedItem as PpSearchSequence;
            PpSearchTemplate template = m_Template.SelectedItem as PpSearchTemplate;
            // Nothing is created unless an active item, a sequence and a template are all present.
            if (item == null || sequence == null || template == null)
            {
                return;
            }
            Station station = (Station)Project.ActiveProject;
            RsTask task = station.Irc5Controllers[_itemLists.ActiveView.ControllerIndex].Tasks[_itemLists.ActiveView.TaskIndex];
            // The view's task and the item's path procedure are made active. The instruction below
            // uses the task's active work object and tool, and it is added to the active path
            // procedure.
            station.ActiveTask = task;
            task.ActivePathProcedure = item.PathProcedure;
            LgTask lgTask = new LgTask(task);

            // Only the position changes. The orientation chosen in ActivateControl is kept.
            _Point.SetTargetMatrixTranslation(m_PosInput.Position);
            RobotConfiguration config = _itemLists.ActiveView.GetConfigSetting(item.Index);
            // The robot configuration is taken from the active item's index. The target is marked
            // as a Search instruction of the sequence's search type.
            RsTarget target = lgTask.CreateTarget(_Point, config, (int)LgTarget.e_InstructionType.Search, sequence.SearchType);
            RsMoveInstruction instruction = new RsMoveInstruction(task, sequence.DefinitionName, template.TemplateName, template.MotionType,
                task.ActiveWorkObject.Name, target.Name, task.ActiveTool.Name);
            // Each of the five search arguments is copied only when the template marks it present,
            // the new instruction has an argument of that name and the value is not empty. The
            // argument is then also enabled.
            foreach (PpSearchInstructionArgument argument in new[] { template.SearchName, template.SchSpeed, template.NomWidth, template.InitSchL, template.SetupRadius })
            {
                if (argument.Present && instruction.InstructionArguments.Contains(argument.Name) && argument.Value.Length > 0)
                {
                    instruction.InstructionArguments[argument.Name].Enabled = true;
                    instruction.InstructionArguments[argument.Name].Value = argument.Value;
                }
            }
            // The new instruction is placed relative to the active item's instruction when the
            // path has instructions, the item points to one and the item is not a path divider. In
            // all other cases it is appended.
            if (task.ActivePathProcedure.Instructions.Count > 0 && item.InstructionIndex >= 0 && item.ItemType != (int)PathItem.eType.PathDivider)
            {
                task.ActivePathProcedure.Instructions.Add(instruction, task.ActivePathProcedure.Instructions[item.InstructionIndex]);
            }
            else
            {
                task.ActivePathProcedure.Instructions.Add(instruction);
            }
            // The view is refreshed from the index after the active item.
            _itemLists.ActiveView.RefreshItemList(item.Index + 1, false);
        }
    }
}
