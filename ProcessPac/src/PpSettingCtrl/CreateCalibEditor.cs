/*
 * A RobotStudio setting panel that gathers a calibration name, a work object, a part, three to ten
 * calibration points and a picture name, then builds a calibration tree node and adds it to a
 * task's calibration list. Point rows are PositionControls created at run time, and each row has a
 * type combo. A circle-centre row set to its second sub-option opens a three-point circle tool
 * that writes the result back into that row. The node is built when TnCalibProc is first read or
 * when the preview button is pressed, and it is kept in _trCalibProc until a change to the name, a
 * point or the work object selection clears it. Building adds robtargets to the task inside an
 * undo step, and the step is rolled back if the build fails. The create button then appends the
 * cached node, saves the list and resets the form for the next calibration.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Diagnostics.Eventing.Reader;

using System.Linq;

using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ProcessPac.TreeViewNodeData;
using ProcessPac.OtherForms;
using static ProcessPac.PathViews.CommonFormInterface;
using ProcessPac.TreeViewForms;
using ProcessPac.Resources;

using ProcessPac.ObjectLogic;
using ProcessPac.Calibration.Data;
using ProcessPac.ppSupport;


namespace ProcessPac.PpSettingCtrl
{
    public class CreateCalibEditor : SettingEditor
    {
        private ProcessPac.ObjectLogic.LgTask _lgTask;                      /// the task node
        private TreeNode trCalibrations = null;                             /// treenode，for storage calibration
        private TreeNode _trCalibProc = null;                         /// treenode，operation and taectp
        /// <summary>
        /// Circle tool form, created on first use and reused until it is disposed; its Tag holds
        /// the point row that receives the computed centre.
        /// </summary>
        private FormCircleCenterFr3pts m_FormCircleCenterTool = null;
        /// <summary>
        /// Work object form, created when the "new" entry is picked in comboBox_wobj and set back
        /// to null when it is disposed.
        /// </summary>
        private FormWobj m_FormWobj = null;
        /// <summary>
        /// Set by the work object form's OK handler and applied as the combo selection only when
        /// that form is disposed, after which it is cleared.
        /// </summary>
        private RsWorkObject _newWobj = null;

        private System.ComponentModel.IContainer components = null;
        private GroupBox _gbName;
        private GroupBox groupBox_Wobj;
        private TextBox _tbName;
        private GroupBox PositonZone;
        public Button _btnCreate;
        private Label label_ptsNum;
        private NumericUpDown ptsNum;
        public ComboBox comboBox_wobj;
        private GroupBox groupBox_Picture;
        private TextBox textBox_picName;
        private PictureBox pictureBox_shotScreen;
        private GroupBox groupBox_button;
        public Button button_capture;
        private Label label_part;
        public ComboBox comboBox_part;
        private Label label1;
        private Label label_calibPicName;

        #region propriete
        /// <summary>
        /// The first read after a reset builds the node through creatCalibNode. That call adds a
        /// new set of targets to the task, so each rebuild adds targets again. If the build fails
        /// the field stays null, and the next read tries again.
        /// </summary>
        public TreeNode TnCalibProc
        {
            get { if (_trCalibProc == null) { _trCalibProc = creatCalibNode(); } return _trCalibProc; }
            set { _trCalibProc = value; }
        }

        /// <summary>
        /// Only drops the cached node; the next read of TnCalibProc rebuilds it from the current
        /// inputs.
        /// </summary>
        public void ReSetTnCalibProc()
        {
            _trCalibProc = null;
        }

        #endregion

        /// <summary>
        /// Mirrors ptsNum.Value, which the designer limits to the range 3 to 10.
        /// </summary>
        private int _ptsCout = 3;
        /// <summary>
        /// Point rows in display order. Each row's Tag is its type combo, and that combo's Tag may
        /// hold the sub-type combo created by cb_SelectedValueChanged.
        /// </summary>
        private ArrayList _SelPts = new ArrayList();


        /// <summary>
        /// Does not call InitializeComponent, so no child controls exist; every member that touches
        /// a control needs the other constructor.
        /// </summary>
        public CreateCalibEditor()
        {
        }

        public CreateCalibEditor(ProcessPac.ObjectLogic.LgTask lt, TreeNode calibListNode)
        {
            InitializeComponent();

            this.Caption = ResManager.GetString("TXT_CALIB_TITLE");

            ptsNum.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            _lgTask = lt;

            trCalibrations = calibListNode;

            // The designer sets ptsNum to 3 before its ValueChanged handler is attached, so the
            // three starting rows have to be created here explicitly.
            addPtSel(3);


            label_ptsNum.Text = ResManager.GetString("CalibPtNum");
            _btnCreate.Text = ResManager.GetString("CalibCreate");
            label1.Text = ResManager.GetString("TXT_CALIB_SELECTWOBJ");
            label_part.Text = ResManager.GetString("TXT_CALIB_SELECTPART");
            label_calibPicName.Text = ResManager.GetString("TXT_CALIB_INPUTPICNAME");
            button_capture.Text = ResManager.GetString("TXT_CALIB_PREVIEW");

            // Gives the preview button access to the calibration list node through its Tag.
            button_capture.Tag = trCalibrations;

            // Panel height is derived from the create button, for example top 100 and height 23
            // give 100 + 9 × 23 + 2 = 309.
            this.Height = _btnCreate.Top + 9 * _btnCreate.Height + 2;
            // Caption is the task name followed by its parent's name in brackets.
            _gbName.Text = lt.Task.Name.ToString() + "(" + lt.Task.Parent.Name.ToString() + ")";
            ToDoRefresh();

        }

        /// <summary>
        /// Refills the part combo with the names of the station's Part components and selects the
        /// first one if there is any. Requires the active project to be a Station.
        /// </summary>
        public void UpdateControls()
        {
            Station nlsCurrentWorkingStation = Project.ActiveProject as Station;

            comboBox_part.Items.Clear();
            foreach (GraphicComponent item in nlsCurrentWorkingStation.GraphicComponents)
            {
                if (item is Part)
                {
                    comboBox_part.Items.Add(item.Name);
                }
            }

            if (comboBox_part.Items.Count > 0)
            {
                comboBox_part.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// Resets the form after construction and after each create. It picks a free name, refills
        /// the part list, zeroes and relabels every point row and refills the work object list. It
        /// then forces the create button off and drops the cached node. Zeroing the rows fires
        /// their ValueChanged handler, which also clears the cache.
        /// </summary>
        private void ToDoRefresh()
        {
            updateName();

            Station nlsCurrentWorkingStation = Project.ActiveProject as Station;

            comboBox_part.Items.Clear();
            foreach (GraphicComponent item in nlsCurrentWorkingStation.GraphicComponents)
            {
                if (item is Part)
                {
                    comboBox_part.Items.Add(item.Name);
                }
            }

            if (comboBox_part.Items.Count > 0)
            {
                comboBox_part.SelectedIndex = 0;
            }

            if (_SelPts != null)
            {
                for (int i = 0; i < _SelPts.Count; i++)
                {
                    PositionControl pc = _SelPts[i] as PositionControl;
                    if (pc != null)
                    {
                        pc.Value = new Vector3(0, 0, 0);

                        pc.LabelText = ResManager.GetString("PREFIX_CALIBRATION_POINT") + "_" + (i + 1).ToString();
                    }
                }
            }

            FillList();
            // FillList's selection change may have enabled the button through EnableCapture, so it
            // is switched off again here until a new picture is loaded.
            _btnCreate.Enabled = false;

            button_capture.Enabled = true;
            ReSetTnCalibProc();
        }

        /// <summary>
        /// Keeps asking the task for a RAPID name built from "Calib" and an index until no child of
        /// the calibration list has that text. On a clash, everything after the first six
        /// characters is parsed and the next index is tried. For example, if "Calib_2" already
        /// exists, Substring(6) gives "2" and the loop retries with index 3.
        /// </summary>
        private void updateName()
        {
            string newName = String.Empty;
            bool notBoundToExists = false;
            int index = 1;


            do
            {
                newName = _lgTask.GetValidRapidName("Calib", "_", index);
                // Set to true when a child node already shows this name.
                bool valid = false;
                for (int i = 0; i < trCalibrations.Nodes.Count; i++)
                {
                    TreeNode tnChild = trCalibrations.Nodes[i];
                    if (newName.Equals(tnChild.Text))
                    {
                        valid = true;
                        break;
                    }
                }

                if (valid == false)
                {
                    notBoundToExists = true;
                }
                else
                {
                    index = int.Parse(newName.Substring(6)) + 1;
                }
            } while (notBoundToExists == false || index > 2000);

            _tbName.Text = newName;
        }

        public override string Title
        {
            get { return ResManager.GetString("TW_TITLE_CREATE_CALIBRATION"); }
        }

        /// <summary>
        /// Checks that the name is unused in the calibration data module, and if it is not, warns
        /// and disables the button. Otherwise it takes the cached node, or builds one, and gives up
        /// if the build returned null. It handles a renamed picture, stores the point count,
        /// appends the node, saves the list and resets the form.
        /// </summary>
        private void _btnCreate_Click(object sender, EventArgs e)
        {
            if (_lgTask.IsValidRapidNameNotInUse(_tbName.Text, ppText.CalibData_MODULE_NAME) == false)
            {
                string warning = ResManager.GetString("MSG_DLG_INVALID_NAME");
                string title = ResManager.GetString("PP_APPNAME");
                MessageBox.Show(warning, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _btnCreate.Enabled = false;
                return;
            }

            TreeNode node = TnCalibProc;
            if (node == null)
            {
                return;
            }

            NodeCalibration calnode = node.Tag as NodeCalibration;
            if (calnode.PictureName.Equals(textBox_picName.Text) == false)
            {//外面有改动

                string OldFileName = calnode.PictureFullName;
                //update the name
                calnode.PictureName = textBox_picName.Text;
                File.Copy(OldFileName, calnode.PictureFullName);
            }

            // Every entry in _SelPts is counted, so this equals the number of point rows on
            // screen.
            _lgTask.CalibTargetsNum = _SelPts.Count; // store calibration points num
            trCalibrations.Nodes.Add(node);

            // The last created node is exposed through the public button's Tag.
            _btnCreate.Tag = node;

            // Saving happens after the node is appended so that the saved structure includes it.
            _lgTask.SaveMachiningDataStructure(trCalibrations);
            ToDoRefresh();

        }

        /// <summary>
        /// Create is enabled only when the selected entry is an actual RsWorkObject, not the empty
        /// placeholder or the "new" text entry, and a picture has been loaded.
        /// </summary>
        private void EnableCapture()
        {
            RsWorkObject wobj = comboBox_wobj.SelectedItem as RsWorkObject;
            if (wobj != null && pictureBox_shotScreen.Image != null)
            {
                _btnCreate.Enabled = true;
            }
            else
            {
                _btnCreate.Enabled = false;
            }
        }




        /// <summary>
        /// Optionally switches to another task object, then refills the work object list and
        /// recomputes the create button state from the new selection.
        /// </summary>
        public void updateWobjs(LgTask lg)
        {
            if (lg != null)
            {
                _lgTask = lg;
            }

            FillList();

            _btnCreate.Enabled = false;
            this.EnableCapture();
        }

        /// <summary>
        /// Copies the values of the first three point rows. Rows never drop below three because
        /// ptsNum's minimum is 3 and the constructor creates three. If any of those three entries
        /// is not a PositionControl, the output is null instead of a partial list.
        /// </summary>
        public void GetWobjPts(out List<Vector3> calibPts)
        {
            calibPts = new List<Vector3>();

            for (int i = 0; i < 3; i++)
            {
                PositionControl pc = _SelPts[i] as PositionControl;
                if (pc != null)
                {
                    calibPts.Add(pc.Value);
                }
                else
                {
                    calibPts.Clear();
                    calibPts = null;
                    break;
                }
            }
        }


        /// <summary>
        /// Scans the station's attachments for one whose child is rw and whose parent is a Part,
        /// and returns that parent or null. It also empties comboBox_wobj before the scan.
        /// </summary>
        private Part FindAttachedPartForWobj(RsWorkObject rw)
        {

            Station nlsCurrentWorkingStation = Project.ActiveProject as Station;

            comboBox_wobj.Items.Clear();

            foreach (Attachment item in nlsCurrentWorkingStation.Attachments)
            {
                if (item.AttachmentParent != null && item.AttachmentChild != null)
                {
                    ProjectObject po = item.AttachmentParent;
                    if (item.AttachmentChild.Equals(rw) && po is Part)
                    {
                        return po as Part;
                    }
                }
            }

            return null;
        }



        /// <summary>
        /// Builds a fresh LgTask from the controller and task indices stored on the calibration
        /// list node, so the refilled list includes a work object the form may just have created.
        /// If the form is showing, it is then detached from the main window and hidden.
        /// </summary>
        private void FormWobj_Hide()
        {
            NodeBase nodebase = trCalibrations.Tag as NodeBase;
            LgTask lt = new LgTask((Project.ActiveProject as Station).Irc5Controllers[nodebase.ControllerIndex].Tasks[nodebase.TaskIndex]);

            updateWobjs(lt);

            if (m_FormWobj != null)
            {
                if (m_FormWobj.FormVisible)
                {
                    UIEnvironment.MainWindow.RemoveOwnedForm(m_FormWobj);
                    m_FormWobj.DeactivateControl();
                    m_FormWobj.Hide();

                    m_FormWobj.FormVisible = false;
                }
            }

        }

        /// <summary>
        /// Runs the hide and refill first so that the work object built on OK can be selected in
        /// the new list; a later OK from a recreated form starts from a null _newWobj.
        /// </summary>
        private void m_FormWobj_Disposed(object sender, EventArgs e)
        {
            FormWobj_Hide();
            if (_newWobj != null)
            {
                comboBox_wobj.SelectedItem = _newWobj;
                _newWobj = null;
            }
            m_FormWobj = null;
        }

        private void m_FormWobj_CancelPressed(object sender, EventArgs e)
        {
            FormWobj_Hide();
        }

        /// <summary>
        /// Builds the work object but does not select it; selection waits for the form's Disposed
        /// event.
        /// </summary>
        private void m_FormWobj_OkPressed(object sender, EventArgs e)
        {
            _newWobj = m_FormWobj.BuildWobj(true);
            FormWobj_Hide();
        }

        /// <summary>
        /// On first use, creates the work object form at the mouse pointer and hooks its OK, cancel
        /// and dispose events. It shows the form as owned by the main window if it is hidden. It
        /// then passes in the first three point values, which may be null, from GetWobjPts.
        /// </summary>
        private void CreateWobj(object sender, EventArgs e)
        {
            if (m_FormWobj == null)
            {
                m_FormWobj = new FormWobj();
                m_FormWobj.Disposed += new EventHandler(m_FormWobj_Disposed);
                m_FormWobj.CancelPressed += new PathViews.CommonFormInterface.CommonFormEventPressed(m_FormWobj_CancelPressed);
                m_FormWobj.OKPressed += new PathViews.CommonFormInterface.CommonFormEventPressed(m_FormWobj_OkPressed);

                int X = Control.MousePosition.X;
                int Y = Control.MousePosition.Y;

                m_FormWobj.Location = new Point(X, Y);
                m_FormWobj.FormBorderStyle = FormBorderStyle.FixedDialog;

            }

            if (m_FormWobj.FormVisible == false)
            {
                m_FormWobj.Show();

                UIEnvironment.MainWindow.AddOwnedForm(m_FormWobj);
                m_FormWobj.FormVisible = true;
            }

            List<Vector3> calibPts = null;
            GetWobjPts(out calibPts);

            m_FormWobj.UpdateControl(calibPts);
        }

        /// <summary>
        /// Lists the task's work object declarations except wobj0, compared case-insensitively
        /// through ToLower. An empty entry is added when none exist, and the "new" entry always
        /// goes last. The placeholder keeps index 0 from being the "new" entry, which would
        /// otherwise open the work object form on every refill when the task has no work objects.
        /// </summary>
        private void FillList()
        {
            comboBox_wobj.Items.Clear();
            foreach (RsDataDeclaration rda in _lgTask.Task.DataDeclarations)
            {
                if (rda is RsWorkObject && rda.Name.ToLower() != "wobj0")
                { //not contain wobj0
                    comboBox_wobj.Items.Add(rda as RsWorkObject);
                }
            }

            if (comboBox_wobj.Items.Count == 0)
            {
                comboBox_wobj.Items.Add(String.Empty);
            }
            comboBox_wobj.Items.Add(ResManager.GetString("TXT_CALIB_NEW"));

            comboBox_wobj.SelectedIndex = 0;
        }

        /// <summary>
        /// Picking the "new" text entry opens the work object form; any other pick recomputes the
        /// create button. Either way the cached node is dropped because the selected work object
        /// feeds into its tool data.
        /// </summary>
        private void comboBox_wobj_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (comboBox_wobj.SelectedItem.Equals(ResManager.GetString("TXT_CALIB_NEW")) == true)
            {
                CreateWobj(sender, e);
            }
            else
            {
                EnableCapture();
            }
            ReSetTnCalibProc();


        }

        /// <summary>
        /// Attached to the name box's TextChanged and to every point row's ValueChanged.
        /// </summary>
        private void CalibInput_Changed(object sender, EventArgs e)
        {
            // A changed name or point drops the cached node too, so the next create rebuilds it
            // with the new values.
            ReSetTnCalibProc();
        }


        #region undo step

        /// <summary>
        /// Tells whether an undo step is currently open
        /// </summary>
        /// <returns>True if an undo step is open</returns>
        public static bool UndoStepIsInUndoStep()
        {

            return Project.UndoContext.IsInUndoStep;
        }

        /// <summary>
        /// Gets the name of the current undo step
        /// </summary>
        /// <returns>The name of the current undostep</returns>
        public static string UndoStepCurrentName()
        {

            return Project.UndoContext.CurrentUndoStepName;

        }


        /// <summary>
        /// Call this method before doing any modification through the API
        /// </summary>
        /// <param name="undoStepName">The name of the undostep</param>
        /// <param name="appendIfPossible">E.g. if Undostepname is an default generated name (e.g.ProjectName.rsstation is save changed)</param>
        public static void UndoStepStart(string undoStepName, bool appendIfPossible)
        {
            Cursor.Current = Cursors.WaitCursor;
            // If a step is already open, the call appends to it instead of opening a nested one. A
            // caller that passes appendIfPossible also appends whenever the undo history is not
            // empty. The wait cursor set here is restored only by UndoStepEnd, so each start must
            // be paired with an end.
            if (Project.UndoContext.IsInUndoStep)
            {
                Project.UndoContext.AppendToUndoStep(null);
            }
            else if (appendIfPossible && Project.UndoContext.NumUndoSteps > 0)
            {
                Project.UndoContext.AppendToUndoStep(null);
            }
            else
            {
                Project.UndoContext.BeginUndoStep(undoStepName);
            }

        }

        /// <summary>
        /// Call this method after the succesful modification
        /// </summary>
        public static void UndoStepEnd()
        {

            Project.UndoContext.EndUndoStep();

            Cursor.Current = Cursors.Default;
        }

        public static void UndoStepCLear()
        {
            Project.UndoContext.Clear();

        }

        /// <summary>
        /// Call this method if your modification fails
        /// </summary>
        public static void UndoStepRollback()
        {

            // Callers in this class call this before UndoStepEnd runs in their finally block.
            Project.UndoContext.CancelUndoStep(CancelUndoStepType.Rollback);
        }
        #endregion




        /// <summary>
        /// A type combo that switches to index 1 (the circle-centre entry) gets a sub-combo placed
        /// 4 pixels to its right, with "Center" selected first, and the sub-combo is stored in its
        /// Tag. Any other index removes and disposes that sub-combo. Tab order steps by 10 per
        /// level, for example row 11, type combo 21, sub-combo 31.
        /// </summary>
        private void cb_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBox thisCb = sender as ComboBox;
            if (thisCb != null)
            {
                if (thisCb.SelectedIndex == 1)
                {
                    ComboBox newCb = new ComboBox();
                    newCb.Items.Add(ResManager.GetString("Center"));
                    newCb.Items.Add(ResManager.GetString("CirclrPts"));
                    newCb.SelectedIndex = 0;
                    newCb.Location = new Point(thisCb.Left + thisCb.Width + 4, thisCb.Top);
                    newCb.Height = thisCb.Height;
                    thisCb.Tag = newCb;
                    newCb.TabIndex = thisCb.TabIndex + 10;
                    newCb.DropDownStyle = ComboBoxStyle.DropDownList;

                    thisCb.Parent.Controls.Add(newCb);
                }
                else
                {
                    if (thisCb.Tag != null)
                    {
                        ComboBox removeCb = thisCb.Tag as ComboBox;
                        if (removeCb != null)
                        {
                            thisCb.Parent.Controls.Remove(removeCb);
                            thisCb.Tag = null;
                            removeCb.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only grows the row list, up to num. A num above 10, or one not greater than the current
        /// count, changes nothing. The first row sits under ptsNum with tab index 11, and each
        /// later row sits 2 pixels below the previous one with the next tab index. The group box
        /// height follows the bottom of the last row.
        /// </summary>
        private void addPtSel(int num)
        {
            int cur = _SelPts.Count;

            if (num <= 10 && num > cur)
            {////可以调整
                for (int i = cur; i < num; i++)
                {
                    PositionControl PSelPt = new PositionControl(); //每新建一个控件对象，
                    PSelPt.ErrorProviderControl = null;
                    PSelPt.LabelQuantity = BuiltinQuantity.Length;
                    PSelPt.Name = "_pt" + i; //pt的名称是_pti
                    PSelPt.NumTextBoxes = 3;
                    PSelPt.Value = new Vector3(0, 0, 0); //点坐标初始值为0
                    PSelPt.ReadOnly = false;
                    PSelPt.RefCoordSys = null; //RefCoordSys,全局坐标系
                    PSelPt.ShowLabel = true;
                    PSelPt.VerticalLayout = false;
                    // Entering a row highlights it and may open the circle tool; leaving it clears
                    // the highlight.
                    PSelPt.Enter += new EventHandler(this.PtsEnter);
                    PSelPt.Leave += new EventHandler(this.PtsLeave);
                    PSelPt.ValueChanged += new EventHandler(this.CalibInput_Changed);

                    // initialize location, relative to previous box
                    int nLeft, nTop, nWidth, nTabIndex;

                    if (_SelPts.Count == 0) //_ptsSel为空数组，不包含控件，第一个空间
                    {
                        nLeft = this.PositonZone.Left + 2;
                        nTop = ptsNum.Top + ptsNum.Height + 2;
                        nWidth = label_ptsNum.Width;
                        nTabIndex = 11;
                    }
                    else  //非第一控件
                    {
                        PositionControl lastSel = _SelPts[_SelPts.Count - 1] as PositionControl; //获得前面最后一个控件
                        nLeft = lastSel.Left; //设定左边界和集合中最后一个
                        nTop = lastSel.Top + lastSel.Height + 2; //定义顶部
                        nWidth = lastSel.Width;  ////宽度
                        nTabIndex = (_SelPts[_SelPts.Count - 1] as PositionControl).TabIndex + 1;
                    }

                    PSelPt.Location = new Point(nLeft, nTop); // 设定新控件的位置  (X,Y)坐标
                    PSelPt.LabelText = ResManager.GetString("PREFIX_CALIBRATION_POINT") + "_" + (i + 1).ToString(); //label_text P_i
                    PSelPt.Anchor = AnchorStyles.Top | AnchorStyles.Left;

                    PSelPt.MinimumSize = new Size(nWidth, PSelPt.Height); //最小值，可以变大
                    PSelPt.TabIndex = nTabIndex;

                    _SelPts.Add(PSelPt);

                    ComboBox cb = new ComboBox(); //在每个_ptsSel[i]后面加一个ComboBox
                    cb.Items.Add(ResManager.GetString("GeneralPt"));
                    cb.Items.Add(ResManager.GetString("CCPt"));
                    cb.DropDownStyle = ComboBoxStyle.DropDown;

                    // The selection is set before the SelectedValueChanged handler is attached, so
                    // a new row starts as a general point with no sub-combo.
                    cb.SelectedIndex = 0;

                    cb.Location = new Point(nLeft + PSelPt.Width + 4, nTop + PSelPt.Height / 2);
                    cb.Height = PSelPt.Height / 2;
                    cb.TabIndex = PSelPt.TabIndex + 10;
                    cb.DropDownStyle = ComboBoxStyle.DropDownList;

                    cb.SelectedValueChanged += new EventHandler(cb_SelectedValueChanged);

                    PSelPt.Tag = cb;

                    this.PositonZone.Controls.Add(PSelPt);
                    this.PositonZone.Controls.Add(cb);
                    this.PositonZone.Height = PSelPt.Top + PSelPt.Height;
                }
            }
        }

        /// <summary>
        /// Removes rows from the end until only num remain, taking each row's sub-combo and type
        /// combo out of the group box first; a negative num does nothing.
        /// </summary>
        private void removePtSel(int num)
        {
            if (num < 0) return;

            while (_SelPts.Count > num)
            {
                PositionControl pc = _SelPts[_SelPts.Count - 1] as PositionControl;
                if (pc != null)
                {
                    ComboBox cb = (pc.Tag) as ComboBox;
                    if (cb != null)
                    {
                        if (cb.Tag != null)
                        {
                            ComboBox subcb = cb.Tag as ComboBox;
                            if (subcb != null)
                            {
                                this.PositonZone.Controls.Remove(subcb);
                                subcb.Dispose();
                            }
                            cb.Tag = null;
                        }
                        pc.Tag = null;
                        this.PositonZone.Controls.Remove(cb);
                    }
                    this.PositonZone.Controls.Remove(pc);
                    pc.Dispose();
                }
                _SelPts.RemoveAt(_SelPts.Count - 1);
            }
        }

        /// <summary>
        /// Grows or shrinks the rows to match the spinner. An equal count goes to removePtSel,
        /// which then removes nothing. For example, going from 5 to 3 removes rows 5 and 4.
        /// </summary>
        private void ptsNum_ValueChanged(object sender, EventArgs e)
        {
            _ptsCout = (int)ptsNum.Value;
            if (_SelPts == null)
            {
                _SelPts = new ArrayList();
            }

            if (_SelPts.Count < _ptsCout)
            {
                addPtSel(_ptsCout);
            }
            else
            {
                this.removePtSel(_ptsCout);
            }
        }
        /// <summary>
        /// Re-enables every point row and clears the highlight on the row bound to the tool. If the
        /// tool is showing, it also drops its temporary graphics and hides it while keeping the
        /// instance for reuse.
        /// </summary>
        private void FormCircleCenterTool_Hide()
        {
            foreach (object item in _SelPts)
            {
                (item as PositionControl).Enabled = true;
            }
            if (null != m_FormCircleCenterTool)
            {
                this.PtsLeave(m_FormCircleCenterTool.Tag, EventArgs.Empty);

                if (m_FormCircleCenterTool.FormVisible)
                {
                    UIEnvironment.MainWindow.RemoveOwnedForm(m_FormCircleCenterTool);
                    m_FormCircleCenterTool.removeTempGraphics();
                    m_FormCircleCenterTool.DeactivateControl();
                    m_FormCircleCenterTool.Hide();

                    m_FormCircleCenterTool.FormVisible = false;
                }
            }
        }
        /// <summary>
        /// Writing the position fires the row's ValueChanged, which drops the cached calibration
        /// node.
        /// </summary>
        private void m_FormCircleCenterTool_OkPressed(object sender, EventArgs e)
        {
            PositionControl pc = m_FormCircleCenterTool.Tag as PositionControl;
            if (pc != null)
            {
                pc.Value = m_FormCircleCenterTool.GetPosition();
            }
            FormCircleCenterTool_Hide();
        }
        private void m_FormCircleCenterTool_CancelPressed(object sender, EventArgs e)
        {
            FormCircleCenterTool_Hide();
        }
        /// <summary>
        /// Clears the bound row and the reference, so the next request creates a new tool form.
        /// </summary>
        private void m_FormCircleCenterTool_Disposed(object sender, EventArgs e)
        {
            FormCircleCenterTool_Hide();
            m_FormCircleCenterTool.Tag = null;
            m_FormCircleCenterTool = null;
        }

        /// <summary>
        /// Opened from a row whose type is circle centre with sub-option "circle points". The row
        /// is bound to the tool each time it is opened. Errors are logged, and the
        /// undo step is still ended.
        /// </summary>
        private void AdvancedPointInput_Click(object sender, EventArgs e)
        {
            Station nlsCurrentWorkingStation = Project.ActiveProject as Station;
            string undoStepName = UserMessage.GetUndoStepName(_lgTask.Task.Name, "Circle Center Selecter");
            // Passing false opens a new named step unless one is already open.
            UndoStepStart(undoStepName, false);

            try
            {
                if (m_FormCircleCenterTool == null)
                {
                    m_FormCircleCenterTool = new FormCircleCenterFr3pts(" Circle Center ");
                    m_FormCircleCenterTool.Disposed += new EventHandler(m_FormCircleCenterTool_Disposed);
                    m_FormCircleCenterTool.CancelPressed += new PathViews.CommonFormInterface.CommonFormEventPressed(m_FormCircleCenterTool_CancelPressed);
                    m_FormCircleCenterTool.OKPressed += new PathViews.CommonFormInterface.CommonFormEventPressed(m_FormCircleCenterTool_OkPressed);

                    int X = Control.MousePosition.X;
                    int Y = Control.MousePosition.Y;

                    m_FormCircleCenterTool.Location = new Point(X, Y);
                    m_FormCircleCenterTool.FormBorderStyle = FormBorderStyle.FixedDialog;
                }

                // The row that triggered the tool is rebound on every call, so one reused form can
                // serve different rows.
                PositionControl pc = sender as PositionControl;
                if (pc != null)
                {
                    m_FormCircleCenterTool.Tag = pc;
                }

                if (m_FormCircleCenterTool.FormVisible == false)
                {
                    m_FormCircleCenterTool.Show();

                    UIEnvironment.MainWindow.AddOwnedForm(m_FormCircleCenterTool);
                    m_FormCircleCenterTool.FormVisible = true;

                }
                m_FormCircleCenterTool.UpdateControl(_lgTask);
            }
            catch (Exception myException)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, undoStepName, ResManager.GetString("_FAILED") + myException.Message);
            }
            finally
            {
                UndoStepEnd();// for undo
            }
        }

        private void HighLightUi(PositionControl pc)
        {
            pc.BackColor = AppSettings.HighLightBackColor;
        }

        private void UnHightUI(PositionControl pc)
        {
            pc.ResetBackColor();
            pc.ResetForeColor();
        }

        /// <summary>
        /// Highlights the row. If its type combo is at index 1 and its sub-combo is also at index
        /// 1, all rows are disabled while AdvancedPointInput_Click runs and are re-enabled as soon
        /// as that call returns.
        /// </summary>
        private void PtsEnter(object sender, EventArgs e)
        {
            this.HighLightUi(sender as PositionControl);
            PositionControl pc = sender as PositionControl;
            if (pc != null)
            {
                ComboBox cb = pc.Tag as ComboBox;
                if (cb != null && cb.SelectedIndex == 1)
                {
                    ComboBox subcb = cb.Tag as ComboBox;
                    if (subcb != null && subcb.SelectedIndex == 1)
                    {
                        //重置界面，让3个点都不可用
                        foreach (object item in _SelPts)
                        {
                            (item as PositionControl).Enabled = false;
                        }
                        AdvancedPointInput_Click(sender, e);
                        foreach (object item in _SelPts)
                        {
                            (item as PositionControl).Enabled = true;
                        }
                    }
                }
            }
        }

        private void PtsLeave(object sender, EventArgs e)
        {
            this.UnHightUI(sender as PositionControl);
        }

        /// <summary>
        /// Reading TnCalibProc builds the node if none is cached. The image is then loaded from
        /// that node's PictureFullName, the create button state is recomputed and the picture name
        /// box is set from the node. Any failure is only logged.
        /// </summary>
        public void updatePic(string strPicFile)
        {
            try
            {
                NodeCalibration calnode = this.TnCalibProc.Tag as NodeCalibration;
                pictureBox_shotScreen.Image = Image.FromFile(calnode.PictureFullName);

                if (pictureBox_shotScreen.Image != null)
                { //创建成功
                    this.EnableCapture();
                    //update the name
                    textBox_picName.Text = calnode.PictureName;
                }
            }
            catch (System.Exception ex)
            {
                MainClass.OutputLog("Exception occured: ", ex.Message);
            }
        }

        /// <summary>
        /// Always builds a new node and replaces the cached one, even if a node is already cached.
        /// </summary>
        private void button_capture_Click(object sender, EventArgs e)
        {
            this._trCalibProc = this.creatCalibNode();
        }

        /// <summary>
        /// 通过界面操作得到的点位生成标定数据；
        /// </summary>
        private TreeNode creatCalibNode()
        {
            TreeNode newNode = null;

            string undoStepName = UserMessage.GetUndoStepName(_lgTask.Task.Name, "Create calibration", _tbName.Text);
            UndoStepStart(undoStepName, false);

            try
            {
                NodeBase nodebase = trCalibrations.Tag as NodeBase;

                // Targets are created in wobj0 whatever is picked in comboBox_wobj; the picked
                // work object only shows up in the tool data string.
                RsWorkObject wobjSelected = _lgTask.FindWorkObject("wobj0");
                List<string> tooldata = new List<string>();
                RsWorkObject wobj = comboBox_wobj.SelectedItem as RsWorkObject;
                if (wobj != null)
                {//选现在的workobject才添加
                    // The entry is the calibration name, two underscores, then the work object
                    // name; nothing is added when the placeholder or the "new" entry is selected.
                    tooldata.Add(_tbName.Text + "__" + wobj.Name);
                }

                string workObjName = (comboBox_part.SelectedItem != null) ? comboBox_part.SelectedItem.ToString() : String.Empty;

                NodeCalibration calnode = new NodeCalibration(_lgTask.ControllerIndex, _lgTask.TaskIndex, _lgTask.PathViewListIndex, tooldata, _tbName.Text, textBox_picName.Text, workObjName);
                newNode = new TreeNode(calnode.NodeText, calnode.ImageIndex, calnode.ImageIndex);
                newNode.Tag = calnode;


                for (int i = 0; i < _SelPts.Count; i++)
                {
                    PositionControl pc = _SelPts[i] as PositionControl;
                    if (pc != null)
                    {
                        int type = 0;
                        // For example, with node text "Calib_1" the second row gives
                        // "Calib_1__CAD_P2", or "Calib_1__CAD_P2_CC" with type 1 when its combo is
                        // on index 1. The name is then passed through GetValidRapidName.
                        string name = calnode.NodeText + "__CAD_P" + (i + 1).ToString();
                        ComboBox cb = pc.Tag as ComboBox;
                        if (cb != null && cb.SelectedIndex == 1)
                        {
                            name += "_CC";
                            type = 1;
                        }
                        name = _lgTask.GetValidRapidName(name);

                        NodeCalibPoint nodePoint = new NodeCalibPoint(nodebase.ControllerIndex, nodebase.TaskIndex, nodebase.PathViewListIndex, new RsTarget(wobjSelected, new RsRobTarget()), type);
                        nodePoint.LgCalibPoint.Target.Name = name;
                        nodePoint.LgCalibPoint.Target.RobTarget.Name = name;

                        // Places the target at the row's coordinates, then rotates the frame by π
                        // about an axis built from m4.x passing through that point.
                        Matrix4 m4 = nodePoint.LgCalibPoint.Target.Transform.GlobalMatrix;
                        m4.Translation = pc.Value;
                        m4.Rotate(m4.Translation, new Vector3(m4.x), Math.PI);
                        nodePoint.LgCalibPoint.Target.Transform.GlobalMatrix = m4;

                        // Both the robtarget declaration and the target are added to the task
                        // inside the undo step, so a rollback removes them.
                        _lgTask.Task.DataDeclarations.Add(nodePoint.LgCalibPoint.Target.RobTarget);
                        _lgTask.Task.Targets.Add(nodePoint.LgCalibPoint.Target);

                        TreeNode point = new TreeNode(nodePoint.NodeText, nodePoint.ImageIndex, nodePoint.ImageIndex);
                        point.Tag = nodePoint;
                        nodePoint.UpdateTreeNode(point);
                        newNode.Nodes.Add(point);
                    }
                }


                MainClass.OutputLog(LogMessageSeverity.Information, undoStepName, ResManager.GetString("_SUCCEED"));
            }
            catch (Exception myException)
            {
                // The rollback runs before UndoStepEnd in finally, so a failed build leaves no
                // targets behind. A failed build returns null.
                newNode = null;
                UndoStepRollback();
                MainClass.OutputLog(LogMessageSeverity.Error, undoStepName, ResManager.GetString("_FAILED") + myException.Message);
            }
            finally
            {
                UndoStepEnd();
            }
            return newNode;
        }

        /// <summary>
        ///重建CalibData，没有Attachment关系，call_caliv方式的时候用
        /// </summary>
        public TreeNode creatCalibNode(CalibrationInfo cal, string calibName, LgTask lt, TreeNode tnNode)
        {
            TreeNode newNode = null;
            _lgTask = lt;
            trCalibrations = tnNode;

            string undoStepName = UserMessage.GetUndoStepName(_lgTask.Task.Name, "Create calibration", calibName);
            UndoStepStart(undoStepName, false);

            try
            {
                NodeBase nodebase = trCalibrations.Tag as NodeBase;
                List<string> tooldata = new List<string>();
                RsWorkObject wobyNew = _lgTask.FindWorkObject(cal.WorkObject.ToString());

                string workObjName = cal.PartName;

                NodeCalibration calnode = new NodeCalibration(_lgTask.ControllerIndex, _lgTask.TaskIndex, _lgTask.PathViewListIndex, tooldata, calibName, "testpic", workObjName);
                newNode = new TreeNode(calnode.NodeText, calnode.ImageIndex, calnode.ImageIndex);
                newNode.Tag = calnode;


                for (int i = 0; i < cal.AllTargetInfos.Count; i++)
                {
                    RsJointTarget rj = null;


                    int type = 0;
                    string pointname = cal.CallibrationPoints[i].TargetValue;
                    RsTarget acpoint = _lgTask.FindTarget(pointname);

                    NodeCalibPoint nodePoint;
                    if (acpoint == null)
                    {// is rsjoint target

                        rj = _lgTask.FindJointTargetByName(cal.CallibrationPoints[i].TargetValue);
                        int moveType = 0;
                        nodePoint = new NodeCalibPoint(nodebase.ControllerIndex, nodebase.TaskIndex, nodebase.PathViewListIndex, rj, type, moveType);
                    }
                    else
                    {
                        nodePoint = new NodeCalibPoint(nodebase.ControllerIndex, nodebase.TaskIndex, nodebase.PathViewListIndex, acpoint, type);
                    }

                    TreeNode point = new TreeNode(nodePoint.NodeText, nodePoint.ImageIndex, nodePoint.ImageIndex);
                    point.Tag = nodePoint;
                    nodePoint.UpdateTreeNode(point);
                    newNode.Nodes.Add(point);
                }


                MainClass.OutputLog(LogMessageSeverity.Information, undoStepName, ResManager.GetString("_SUCCEED"));
            }
            catch (Exception myException)
            {
                UndoStepRollback();
                MainClass.OutputLog(LogMessageSeverity.Error, undoStepName, ResManager.GetString("_FAILED") + myException.Message);
            }
            finally
            {
                UndoStepEnd();
            }
            return newNode;
        }

        /// <summary>
        /// Disposes the designer container, then hands off to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The ptsNum range of 3 to 10 matches the cap in addPtSel, and the
        /// spinner's handler is attached only after its initial value is set. The name box's
        /// TextChanged is wired to CalibInput_Changed so edits clear the cached node.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateCalibEditor));
            this._gbName = new GroupBox();
            this._tbName = new TextBox();
            this._btnCreate = new Button();
            this.groupBox_Wobj = new GroupBox();
            this.comboBox_wobj = new ComboBox();
            this.label1 = new Label();
            this.comboBox_part = new ComboBox();
            this.label_part = new Label();
            this.PositonZone = new GroupBox();
            this.label_ptsNum = new Label();
            this.ptsNum = new NumericUpDown();
            this.textBox_picName = new TextBox();
            this.groupBox_Picture = new GroupBox();
            this.pictureBox_shotScreen = new PictureBox();
            this.label_calibPicName = new Label();
            this.groupBox_button = new GroupBox();
            this.button_capture = new Button();
            this._gbName.SuspendLayout();
            this.groupBox_Wobj.SuspendLayout();
            this.PositonZone.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptsNum)).BeginInit();
            this.groupBox_Picture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_shotScreen)).BeginInit();
            this.groupBox_button.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gbName
            // 
            this._gbName.Controls.Add(this._tbName);
            resources.ApplyResources(this._gbName, "_gbName");
            this._gbName.Name = "_gbName";
            this._gbName.TabStop = false;
            // 
            // _tbName
            // 
            resources.ApplyResources(this._tbName, "_tbName");
            this._tbName.Name = "_tbName";
            this._tbName.TextChanged += new EventHandler(this.CalibInput_Changed);
            // 
            // _btnCreate
            // 
            resources.ApplyResources(this._btnCreate, "_btnCreate");
            this._btnCreate.Name = "_btnCreate";
            this._btnCreate.UseVisualStyleBackColor = true;
            this._btnCreate.Click += new EventHandler(this._btnCreate_Click);
            // 
            // groupBox_Wobj
            // 
            resources.ApplyResources(this.groupBox_Wobj, "groupBox_Wobj");
            this.groupBox_Wobj.Controls.Add(this.comboBox_wobj);
            this.groupBox_Wobj.Controls.Add(this.label1);
            this.groupBox_Wobj.Controls.Add(this.comboBox_part);
            this.groupBox_Wobj.Controls.Add(this.label_part);
            this.groupBox_Wobj.Name = "groupBox_Wobj";
            this.groupBox_Wobj.TabStop = false;
            // 
            // comboBox_wobj
            // 
            resources.ApplyResources(this.comboBox_wobj, "comboBox_wobj");
            this.comboBox_wobj.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_wobj.FormattingEnabled = true;
            this.comboBox_wobj.Name = "comboBox_wobj";
            this.comboBox_wobj.SelectedIndexChanged += new EventHandler(this.comboBox_wobj_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBox_part
            // 
            resources.ApplyResources(this.comboBox_part, "comboBox_part");
            this.comboBox_part.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_part.FormattingEnabled = true;
            this.comboBox_part.Name = "comboBox_part";
            // 
            // label_part
            // 
            resources.ApplyResources(this.label_part, "label_part");
            this.label_part.Name = "label_part";
            // 
            // PositonZone
            // 
            resources.ApplyResources(this.PositonZone, "PositonZone");
            this.PositonZone.Controls.Add(this.label_ptsNum);
            this.PositonZone.Controls.Add(this.ptsNum);
            this.PositonZone.Name = "PositonZone";
            this.PositonZone.TabStop = false;
            // 
            // label_ptsNum
            // 
            resources.ApplyResources(this.label_ptsNum, "label_ptsNum");
            this.label_ptsNum.Name = "label_ptsNum";
            // 
            // ptsNum
            // 
            resources.ApplyResources(this.ptsNum, "ptsNum");
            this.ptsNum.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.ptsNum.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.ptsNum.Name = "ptsNum";
            this.ptsNum.Value = new decimal(new int[] { 3, 0, 0, 0 });
            this.ptsNum.ValueChanged += new EventHandler(this.ptsNum_ValueChanged);
            // 
            // textBox_picName
            // 
            resources.ApplyResources(this.textBox_picName, "textBox_picName");
            this.textBox_picName.Name = "textBox_picName";
            // 
            // groupBox_Picture
            // 
            this.groupBox_Picture.Controls.Add(this.pictureBox_shotScreen);
            this.groupBox_Picture.Controls.Add(this.textBox_picName);
            this.groupBox_Picture.Controls.Add(this.label_calibPicName);
            resources.ApplyResources(this.groupBox_Picture, "groupBox_Picture");
            this.groupBox_Picture.Name = "groupBox_Picture";
            this.groupBox_Picture.TabStop = false;
            // 
            // pictureBox_shotScreen
            // 
            resources.ApplyResources(this.pictureBox_shotScreen, "pictureBox_shotScreen");
            this.pictureBox_shotScreen.Name = "pictureBox_shotScreen";
            this.pictureBox_shotScreen.TabStop = false;
            // 
            // label_calibPicName
            // 
            resources.ApplyResources(this.label_calibPicName, "label_calibPicName");
            this.label_calibPicName.Name = "label_calibPicName";
            // 
            // groupBox_button
            // 
            this.groupBox_button.Controls.Add(this._btnCreate);
            this.groupBox_button.Controls.Add(this.button_capture);
            resources.ApplyResources(this.groupBox_button, "groupBox_button");
            this.groupBox_button.Name = "groupBox_button";
            this.groupBox_button.TabStop = false;
            // 
            // button_capture
            // 
            resources.ApplyResources(this.button_capture, "button_capture");
            this.button_capture.Name = "button_capture";
            this.button_capture.UseVisualStyleBackColor = true;
            this.button_capture.Click += new EventHandler(this.button_capture_Click);
            // 
            // CreateCalibEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScrollMinSize = this.Size;
            this.Controls.Add(this.groupBox_Picture);
            this.Controls.Add(this.groupBox_button);
            this.Controls.Add(this.PositonZone);
            this.Controls.Add(this.groupBox_Wobj);
            this.Controls.Add(this._gbName);
            this.MinimumSize = new Size(362, 700);
            this.Name = "CreateCalibEditor";
            this._gbName.ResumeLayout(false);
            this._gbName.PerformLayout();
            this.groupBox_Wobj.ResumeLayout(false);
            this.groupBox_Wobj.PerformLayout();
            this.PositonZone.ResumeLayout(false);
            this.PositonZone.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptsNum)).EndInit();
            this.groupBox_Picture.ResumeLayout(false);
            this.groupBox_Picture.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_shotScreen)).EndInit();
            this.groupBox_button.ResumeLayout(false);
            this.groupBox_button.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
