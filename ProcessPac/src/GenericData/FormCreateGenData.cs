/*
 * Lets the user create one RAPID data item of the argument's data type in chosen tasks of the
 * controller that owns the given task. For the "tasks" data type it instead builds a task-list
 * array whose value is generated from the checked tasks. The constructor copies a default data
 * description, gives it a unique name, fills the storage-kind list from the argument's access
 * mode, adds one checkbox per controller task and then lays the controls out. The OK handler
 * copies the typed name, storage kind and value into that shared description. CreateData writes
 * whatever the description holds at the time into each checked task.
 */
namespace ProcessPac.GenericData
{
    using ABB.Robotics.RobotStudio.Stations;
    using ProcessPac.ObjectLogic;
    using ProcessPac.OtherForms;
    using ProcessPac.PathViews;
    using ProcessPac.ppSupport;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormCreateGenData : CommonFormInterface
    {
        private Button m_Close;
        private Button m_OK;
        private Label m_lbDataName;
        private Container components;
        /// <summary>
        /// Task the form was opened for. Its Parent is cast to RsIrc5Controller, whose task list
        /// supplies the checkboxes, and its name marks the checkbox that is forced on.
        /// </summary>
        private RsTask _Task;
        private PpInstructionArgumentData InstructionArgumentData;
        private GroupBox m_grTaskList;
        private TextBox m_DataName;
        private ComboBox m_StorageType;
        private TextBox m_Expression;
        /// <summary>
        /// Description being edited. It is shared by the constructor, the checkbox handler,
        /// SetExpression, SetVariableName, the OK handler and CreateData.
        /// </summary>
        private PpGenericDataDescription _GenericData;
        private Point _StartLocation;
        /// <summary>
        /// Module name given to the description before each non-task-list creation. It is set to
        /// "Module1" in the constructor.
        /// </summary>
        private string _ProgramModuleName;
        /// <summary>
        /// Keeps the copied default's name from before it is replaced by a unique name.
        /// </summary>
        private string _DefaultPrefixName;

        public FormCreateGenData(RsTask Task, string Header, PpInstructionArgumentData InstructionArgumentData, string InitialName, Point StartLocation)
        {
            this._ProgramModuleName = "Module1";
            this._DefaultPrefixName = string.Empty;
            this.InitializeComponent();
            this._Task = Task;
            base.Text = Header + " " + InstructionArgumentData.DataType;
            this.InstructionArgumentData = InstructionArgumentData;
            this._StartLocation = StartLocation;
            // Layout stays suspended while controls are built, moved and filled, and is applied
            // once by ResumeLayout(true) at the end.
            base.SuspendLayout();
            this.BuildControls();
            LgTask lgTask = new LgTask(this._Task);
            // The "tasks" check ignores case, while the "partadv" check below is case-sensitive.
            if (this.InstructionArgumentData.DataType.ToLower() == "tasks")
            {
                this.m_grTaskList.Text = ResManager.GetString("GROUP_TaskList");
                // In task-list mode every box starts checked. The expression and array length are
                // then derived from the boxes, e.g. three tasks give length 3.
                this.TasksFillDataList(true);
                this._GenericData = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType(this.InstructionArgumentData.DataType);
                this._GenericData.Expression = this.CreateTaskListExpression();
                this._GenericData.ArrayLength = this.TaskListArrayLength();
            }
            else
            {
                this.m_grTaskList.Text = ResManager.GetString("GROUP_CreateInTasks");
                this.TasksFillDataList(false);
                new CreateGenericData(lgTask.Task);
                if (InstructionArgumentData.DataType == "partadv")
                {
                    this._GenericData = lgTask.GetDefaultPartAdvData;
                }
                else
                {
                    this._GenericData = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataTypeOrBase(this.InstructionArgumentData.DataType, this.InstructionArgumentData.BaseDataType);
                }
            }
            // Keeps the default's name before one of the two branches below replaces it with a
            // unique one.
            this._DefaultPrefixName = this._GenericData.DataName;
            // A supplied initial name is turned into a valid RAPID name through LgTask. Otherwise
            // a name is derived from the data type and the default's name.
            if (InitialName != string.Empty)
            {
                this._GenericData.DataName = lgTask.GetValidRapidName(string.Empty, InitialName, 1);
            }
            else
            {
                this._GenericData.DataName = lgTask.GetValidGenericDataName(this.InstructionArgumentData.DataType, this._GenericData.DataName);
            }
            this.m_DataName.Text = this._GenericData.DataName;
            this.m_Expression.Text = this._GenericData.Expression;
            this.m_DataName.Focus();
            FillStorageTypeList(this.m_StorageType, this.InstructionArgumentData.AccessMode);
            // The default's storage kind is selected only if the access mode offers it; otherwise
            // the first offered kind is selected.
            if (this.m_StorageType.Items.Contains((RapidStorageType)this._GenericData.RapidStorageType))
            {
                this.m_StorageType.SelectedItem = (RapidStorageType)this._GenericData.RapidStorageType;
            }
            else
            {
                this.m_StorageType.SelectedIndex = 0;
            }
            this.LayoutArgControls();
            // Centres roughly on the start point by shifting a quarter of the form's size, e.g.
            // start (500,400) with a 400x300 form requests (400,325) before PpHelper adjusts it.
            base.Location = PpHelper.AdjustedFormStartLocation(this._StartLocation.X - (base.Width / 4), this._StartLocation.Y - (base.Height / 4), base.Width, base.Height);
            base.ResumeLayout(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._Task = null;
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. BuildControls and LayoutArgControls later move and resize these
        /// controls, so these positions are only starting values.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Close = new Button();
            this.m_OK = new Button();
            this.m_lbDataName = new Label();
            this.m_grTaskList = new GroupBox();
            this.m_DataName = new TextBox();
            this.m_StorageType = new ComboBox();
            this.m_Expression = new TextBox();
            base.SuspendLayout();
            this.m_Close.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_Close.Location = new Point(0xf3, 0x101);
            this.m_Close.Name = "m_Close";
            this.m_Close.Size = new Size(0x5c, 0x18);
            this.m_Close.TabIndex = 0;
            this.m_Close.Text = "Close";
            this.m_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_OK.Location = new Point(0x83, 0x101);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new Size(0x58, 0x18);
            this.m_OK.TabIndex = 1;
            this.m_OK.Text = "OK";
            this.m_lbDataName.AutoSize = true;
            this.m_lbDataName.Location = new Point(8, 9);
            this.m_lbDataName.Name = "m_lbDataName";
            this.m_lbDataName.Size = new Size(0x23, 13);
            this.m_lbDataName.TabIndex = 3;
            this.m_lbDataName.Text = "Name";
            this.m_grTaskList.Location = new Point(11, 0x70);
            this.m_grTaskList.Name = "m_grTaskList";
            this.m_grTaskList.Size = new Size(0x144, 0x8b);
            this.m_grTaskList.TabIndex = 4;
            this.m_grTaskList.TabStop = false;
            this.m_grTaskList.Text = "Task List";
            this.m_DataName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_DataName.Location = new Point(11, 0x19);
            this.m_DataName.Name = "m_DataName";
            this.m_DataName.Size = new Size(0x144, 20);
            this.m_DataName.TabIndex = 5;
            this.m_DataName.Text = "Name";
            this.m_StorageType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_StorageType.FormattingEnabled = true;
            this.m_StorageType.Location = new Point(11, 0x33);
            this.m_StorageType.Name = "m_StorageType";
            this.m_StorageType.Size = new Size(0x144, 0x15);
            this.m_StorageType.TabIndex = 6;
            this.m_Expression.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_Expression.Location = new Point(11, 0x4e);
            this.m_Expression.Name = "m_Expression";
            this.m_Expression.Size = new Size(0x144, 20);
            this.m_Expression.TabIndex = 7;
            base.AutoScaleBaseSize = new Size(5, 13);
            base.ClientSize = new Size(0x153, 0x12b);
            base.ControlBox = false;
            base.Controls.Add(this.m_Expression);
            base.Controls.Add(this.m_StorageType);
            base.Controls.Add(this.m_DataName);
            base.Controls.Add(this.m_grTaskList);
            base.Controls.Add(this.m_lbDataName);
            base.Controls.Add(this.m_OK);
            base.Controls.Add(this.m_Close);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormCreateGenData";
            base.ShowInTaskbar = false;
            base.SizeGripStyle = SizeGripStyle.Show;
            base.StartPosition = FormStartPosition.Manual;
            this.Text = "FormCreateGenData";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Stacks the name label, name box, storage combo, expression box and task group from top
        /// 8, with 4-pixel gaps. Each control is as wide as the client area minus twice the left
        /// margin.
        /// </summary>
        private void BuildControls()
        {
            InterfaceHelper.FormSettings(this);
            int left = 4;
            int top = 8;
            this.m_lbDataName.Location = new Point(left, top);
            this.m_lbDataName.Text = ResManager.GetString("NAME");
            top += this.m_lbDataName.Height;
            this.m_DataName.Location = new Point(left, top);
            this.m_DataName.Width = base.ClientSize.Width - (2 * this.m_DataName.Left);
            top += this.m_DataName.Height + 4;
            this.m_StorageType.Location = new Point(left, top);
            this.m_StorageType.Width = this.m_DataName.Width;
            top += this.m_StorageType.Height + 4;
            this.m_Expression.Location = new Point(left, top);
            this.m_Expression.Width = this.m_DataName.Width;
            top += this.m_Expression.Height + 4;
            this.m_grTaskList.Location = new Point(left, top);
            // A provisional group height of 150; LayoutArgControls later shrinks or grows it to
            // fit the checkboxes.
            this.m_grTaskList.Size = new Size(this.m_DataName.Width, 150);
            top += this.m_grTaskList.Height + 4;
            InterfaceHelper.DefineButton(this, this.m_Close, 2, -1);
            InterfaceHelper.DefineButton(this, this.m_OK, 0x100, -1);
            // Close sits 12 pixels from the right edge and OK 4 pixels to its left. The minimum
            // width fits two button widths plus 48.
            this.m_Close.Location = new Point((base.ClientSize.Width - this.m_Close.Width) - 12, top);
            this.m_OK.Location = new Point((this.m_Close.Left - this.m_OK.Width) - 4, this.m_Close.Top);
            base.MinimumSize = new Size((2 * this.m_Close.Width) + 0x30, 100);
            // The client height ends at the bottom of the buttons plus the helper's bottom border.
            base.ClientSize = new Size(base.ClientSize.Width, (this.m_Close.Top + this.m_Close.Height) + InterfaceHelper.BottomBorder);
        }

        /// <summary>
        /// Returns true only when creation succeeded in the form's own task. Results in other
        /// checked tasks are created but do not affect the return value.
        /// </summary>
        public bool CreateData()
        {
            bool result = false;
            RsIrc5Controller parent = (RsIrc5Controller)this._Task.Parent;
            if (this.InstructionArgumentData.DataType.ToLower() == "tasks")
            {
                this._GenericData.Expression = this.m_Expression.Text;
                // A task list needs more than one checked task. With only the forced own task, a
                // message is shown and false is returned.
                if (this._GenericData.ArrayLength > 1)
                {
                    for (int i = 0; i < this.m_grTaskList.Controls.Count; i++)
                    {
                        // The group holds only the checkboxes added by TasksFillDataList, so each
                        // cast holds.
                        CheckBox m_grTaskList = (CheckBox)this.m_grTaskList.Controls[i];
                        if (m_grTaskList.Checked)
                        {
                            // The checkbox Tag is the index of its task in the controller's task
                            // list.
                            RsTask task = parent.Tasks[(int)m_grTaskList.Tag];
                            // Because of short-circuit evaluation, the name comparison runs only
                            // after a successful creation.
                            if (new CreateGenericData(task).CreateNew(this._GenericData, true) && (this._Task.Name == task.Name))
                            {
                                result = true;
                            }
                        }
                    }
                    return result;
                }
                new UserMessage(this._GenericData.DataName, UserMessage.eType.InvalidTaskListCount);
                return result;
            }
            for (int j = 0; j < this.m_grTaskList.Controls.Count; j++)
            {
                CheckBox checkBox = (CheckBox)this.m_grTaskList.Controls[j];
                if (checkBox.Checked)
                {
                    RsTask task2 = parent.Tasks[(int)checkBox.Tag];
                    this._GenericData.ModuleName = this._ProgramModuleName;
                    if (new CreateGenericData(task2).CreateNew(this._GenericData, true) && (this._Task.Name == task2.Name))
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Keeps the text box and the description in step; Update repaints the form at once.
        /// </summary>
        public void SetExpression(string exp)
        {
            this.m_Expression.Text = exp;
            this._GenericData.Expression = exp;
            base.Update();
        }

        /// <summary>
        /// A null or empty name is ignored, so the current name stays.
        /// </summary>
        public void SetVariableName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                this._GenericData.DataName = name;
                this.m_DataName.Text = name;
                base.Update();
            }
        }

        /// <summary>
        /// Offers fewer storage kinds as access gets stricter. ReadWrite offers all four, Read and
        /// ReadWriteReadOnly drop Constant, and WriteRead offers only Persistent and Task. Any
        /// other mode leaves the list empty.
        /// </summary>
        private void FillStorageTypeList(ComboBox Cb, ParameterAccessMode AccessMode)
        {
            Cb.Items.Clear();
            switch (AccessMode)
            {
                case ParameterAccessMode.ReadWrite:
                    Cb.Items.Add(RapidStorageType.Constant);
                    Cb.Items.Add(RapidStorageType.Variable);
                    Cb.Items.Add(RapidStorageType.Persistent);
                    Cb.Items.Add(RapidStorageType.Task);
                    return;

                case ParameterAccessMode.Read:
                case ParameterAccessMode.ReadWriteReadOnly:
                    Cb.Items.Add(RapidStorageType.Variable);
                    Cb.Items.Add(RapidStorageType.Persistent);
                    Cb.Items.Add(RapidStorageType.Task);
                    return;

                case ParameterAccessMode.WriteRead:
                    Cb.Items.Add(RapidStorageType.Persistent);
                    Cb.Items.Add(RapidStorageType.Task);
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// Adds one checkbox per controller task, tagged with its index. The own task's box is
        /// checked and disabled, so it is always included. Other boxes start checked only in
        /// task-list mode.
        /// </summary>
        private void TasksFillDataList(bool CreateTaskList)
        {
            this.m_grTaskList.Controls.Clear();
            this.m_grTaskList.Tag = CreateTaskList;
            RsIrc5Controller parent = (RsIrc5Controller)this._Task.Parent;
            for (int j = 0; j < parent.Tasks.Count; j++)
            {
                RsTask task = parent.Tasks[j];
                CheckBox control = new CheckBox {
                    Tag = j,
                    Text = task.Name
                };
                if (this._Task.Name == task.Name)
                {
                    control.Enabled = false;
                    control.Checked = true;
                }
                else
                {
                    control.Checked = CreateTaskList;
                }
                this.m_grTaskList.Controls.Add(control);
                // Checked is set before the handler is attached, so building the list raises no
                // change events. The constructor computes the first expression itself.
                if (CreateTaskList)
                {
                    control.CheckedChanged += taskList_CheckedChanged;
                }
            }
        }

        /// <summary>
        /// Each toggle regenerates the expression and the array length, so both always match the
        /// checked boxes.
        /// </summary>
        private void taskList_CheckedChanged(object sender, EventArgs e)
        {
            this.m_Expression.Text = this.CreateTaskListExpression();
            this._GenericData.ArrayLength = this.TaskListArrayLength();
        }

        /// <summary>
        /// Counts the checked boxes, the forced own-task box included.
        /// </summary>
        private int TaskListArrayLength()
        {
            int num = 0;
            for (int i = 0; i < this.m_grTaskList.Controls.Count; i++)
            {
                if (((CheckBox)this.m_grTaskList.Controls[i]).Checked)
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Builds a RAPID array literal of the checked task names, e.g. tasks A and B give
        /// [["A"],["B"]]. With none checked it gives "[]".
        /// </summary>
        private string CreateTaskListExpression()
        {
            char ch = '"';
            string str = "[";
            for (int i = 0; i < this.m_grTaskList.Controls.Count; i++)
            {
                CheckBox box = (CheckBox)this.m_grTaskList.Controls[i];
                if (box.Checked)
                {
                    // A length of 1 means only the opening bracket is present, so the first
                    // element gets no leading comma.
                    if (str.Length == 1)
                    {
                        str = str + "[" + ch.ToString() + box.Text + ch.ToString() + "]";
                    }
                    else
                    {
                        str = str + ",[" + ch.ToString() + box.Text + ch.ToString() + "]";
                    }
                }
            }
            return (str + "]");
        }

        /// <summary>
        /// Stacks the checkboxes inside the group from top 12 and sizes the group to fit them. For
        /// example, three 24-pixel boxes end at 84, giving a group height of 88. The buttons and
        /// form height then follow the group.
        /// </summary>
        private void LayoutArgControls()
        {
            int left = 4;
            int top = 12;
            if (this.m_grTaskList.Controls.Count > 0)
            {
                for (int i = 0; i < this.m_grTaskList.Controls.Count; i++)
                {
                    this.m_grTaskList.Controls[i].Location = new Point(left, top);
                    this.m_grTaskList.Controls[i].Width = this.m_grTaskList.Width - (2 * left);
                    top += this.m_grTaskList.Controls[i].Height;
                }
                this.m_grTaskList.Height = top + 4;
                top = (this.m_grTaskList.Top + this.m_grTaskList.Height) + 4;
                this.m_grTaskList.Visible = true;
                // While the task list is shown the expression cannot be typed. In task-list mode
                // it is generated from the checkboxes.
                this.m_Expression.Enabled = false;
            }
            else
            {
                // With no tasks the group is hidden and the buttons move up under the expression
                // box.
                top = (this.m_Expression.Top + this.m_Expression.Height) + 4;
                this.m_grTaskList.Visible = false;
                // The expression is editable only when the default left it empty and the type is
                // not "syncident".
                if ((this.m_Expression.Text != string.Empty) || (this._GenericData.DataType.ToLower() == "syncident"))
                {
                    this.m_Expression.Enabled = false;
                }
                else
                {
                    this.m_Expression.Enabled = true;
                }
            }
            this.m_Close.Location = new Point((base.ClientSize.Width - this.m_Close.Width) - 12, top);
            this.m_OK.Location = new Point((this.m_Close.Left - this.m_OK.Width) - 4, this.m_Close.Top);
            base.MinimumSize = new Size((2 * this.m_Close.Width) + 0x30, 100);
            base.ClientSize = new Size(base.ClientSize.Width, (this.m_Close.Top + this.m_Close.Height) + InterfaceHelper.BottomBorder);
        }

        /// <summary>
        /// The description's name, as last set by the constructor, SetVariableName or OK.
        /// </summary>
        public string DataName =>
            this._GenericData.DataName;

        /// <summary>
        /// The chosen storage kind, the typed name and the typed value are copied into the data
        /// before the base handler runs.
        /// </summary>
        public override void m_OK_Click(object sender, EventArgs e)
        {
            try
            {
                // If no storage kind is selected, this unboxing throws, and the catch below then
                // skips the base handler.
                this._GenericData.RapidStorageType = (int)this.m_StorageType.SelectedItem;
                this._GenericData.DataName = this.m_DataName.Text;
                this._GenericData.Expression = this.m_Expression.Text;
                base.m_OK_Click(sender, e);
            }
            catch (Exception)
            {
            }
        }
    }
}
