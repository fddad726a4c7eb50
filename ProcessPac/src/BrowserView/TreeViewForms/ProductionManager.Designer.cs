using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace ProcessPac.BrowserView.TreeViewForms
{
    public class FormProductionManager : ProcessPac.PathViews.CommonFormInterface
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initialize the forms ResourceManager
        /// </summary>
        private ResourceManager _images = new ResourceManager("ProcessPac.Resources.ppImages",
                                        System.Reflection.Assembly.GetExecutingAssembly());

        private ProcessPac.ObjectLogic.LgTask _lgTask;
        private ProcessPac.ObjectLogic.LgController _lgController;
        private GroupBox m_grPartData;
        private Label m_DataName;
        private Button m_ClearImage;
        private Label m_lbImageSize;
        private Label m_ImageSize;
        private ComboBox m_AdvPart;
        private Label m_lbDescription;
        private TextBox m_PartUrl;
        private TextBox m_Description;
        private Label m_lbPartUrl;
        private GroupBox m_grTasks;
        private PictureBox m_Image;
        private Label m_ImageFile;
        private Button m_ChangeImage;
        private Label m_lbAdvPart;
        private Label m_lbValidOnStations;
        private Label m_lbImageFile;
        private MaskedTextBox m_ValidOnStations;
        private Label m_lbPlcCode;
        private MaskedTextBox m_PlcCode;
        private System.Windows.Forms.ToolTip m_ToolTip;
        private Button m_btnOk;
        private Button m_btnCancel;

        /// <summary>
        /// Constructor
        /// </summary>
        public FormProductionManager()
        {
            InitializeComponent();
            SetLabels();
        }

        void SetLabels()
        {
            Text = ResManager.GetString("Label_ProductionManager");

            m_lbDescription.Text = ResManager.GetString("Label_Description");
            m_ToolTip.SetToolTip(m_Description, ResManager.GetString("Tooltip_Description"));

            m_lbPartUrl.Text = ResManager.GetString("Label_PartUrl");
            m_ToolTip.SetToolTip(m_PartUrl, ResManager.GetString("Tooltip_PartUrl"));

            m_grTasks.Text = ResManager.GetString("Label_RunInTasks");

            m_lbValidOnStations.Text = ResManager.GetString("Label_ValidOnStations");
            m_ToolTip.SetToolTip(m_ValidOnStations, ResManager.GetString("Tooltip_ValidOnStations"));

            m_lbPlcCode.Text = ResManager.GetString("Label_PlcCode");
            m_ToolTip.SetToolTip(m_PlcCode, ResManager.GetString("Tooltip_PlcCode"));

            m_lbAdvPart.Text = ResManager.GetString("Label_AdvPart");
            m_ToolTip.SetToolTip(m_AdvPart, ResManager.GetString("Tooltip_AdvPart"));

            m_ClearImage.Text = ResManager.GetString("Button_ClearImage");
            m_lbImageFile.Text = ResManager.GetString("Label_ImageFile");
            m_lbImageSize.Text = ResManager.GetString("Label_ImageSize");
            m_ToolTip.SetToolTip(m_ChangeImage, ResManager.GetString("Tooltip_SelectImageFile"));

            m_Image.Image = (Image)_images.GetObject("GapEmptyPart200");
            m_Image.SizeMode = PictureBoxSizeMode.Zoom;

            InterfaceHelper.DefineButton(this, m_btnCancel, (int)eInterfaceButtonType.Cancel, -1);
            InterfaceHelper.DefineButton(this, m_btnOk, (int)eInterfaceButtonType.OK, -1);
        }

        private void m_ChangeImage_Click(object sender, System.EventArgs e)
        {
            this.Enabled = false;
            ProcessPac.Common.ShellOpenFileDialog sfd = new ProcessPac.Common.ShellOpenFileDialog();
            // Title and initial folder
            sfd.Title = "Select Image File";
            string initialfolder = System.IO.Path.Combine(_lgController.BaseDirectory, "HOME");
            sfd.InitialDirectory = initialfolder;
            // Set the file filters
            sfd.SetFilter("Image Files(*.BMP;*.JPG;*.GIF)|*.BMP;*.JPG;*.GIF");

            // Define places where the user can jump directly
            System.Collections.Generic.List<string> PlacesList = new System.Collections.Generic.List<string>(5);
            if (_lgController.VcImageFileDirectoryList.Count > 0)
            {
                for (int i = 0; i < _lgController.VcImageFileDirectoryList.Count; i ++)
                {
                    ProcessPac.ObjectLogic.PpVcImageFileDirectory ifd = _lgController.VcImageFileDirectoryList[i];
                    if  (ifd.ShowInList)
                        PlacesList.Add(ifd.Path);
                }
            }

            // Always add UserProject as last
            PlacesList.Add(ProcessPac.Common.AppConfiguration.UserProjectDirectory);
            sfd.SetPlaces(PlacesList.ToArray());

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string lv_FileName = sfd.FileName;
                // Set the new image file name
                m_ImageFile.Text = System.IO.Path.GetFileName(lv_FileName);

                // Copy the bitmap to virtual controller
                string ImageDirectory = System.IO.Path.GetDirectoryName(lv_FileName);
                if (!_lgController.PathInVcImageFileDirectoryList(ImageDirectory))
                {
                    string DestinationName = _lgController.BaseDirectory + "\\HOME\\" + System.IO.Path.GetFileName(lv_FileName);
                    pvCopyFileIfNotPresent(lv_FileName, DestinationName);
                }

                // Load picture to the image control
                pvLoadImageFileToImageControl(m_ImageFile.Text);
            }
            this.Enabled = true;
        }

        private void pvCopyFileIfNotPresent(string From, string To)
        {
            try
            {
                if  (!System.IO.File.Exists(To))
                    System.IO.File.Copy(From, To);
            }
            catch
            {
                MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Warning, ResManager.GetString("OUTPUT_FailedToCopyFile"), From + " : " + To);
            }
        }

        private void m_ClearImage_Click(object sender, System.EventArgs e)
        {
            m_ImageFile.Text = "";
            m_ImageFile.Tag = m_ImageFile.Text;
            m_Image.Image = (Image)_images.GetObject("GapEmptyPart200");
            m_Image.SizeMode = PictureBoxSizeMode.Zoom;
            m_ImageSize.Text = "";
        }

        private void m_AdvPart_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if ((string) m_AdvPart.SelectedItem == ResManager.GetString("CREATE_NEW_GEN_DATA"))
            {
                ProcessPac.ppSupport.PpInstructionArgumentData ppData = new ProcessPac.ppSupport.PpInstructionArgumentData(256, true, 0, m_lbAdvPart.Text, "partadv", false, true, ABB.Robotics.RobotStudio.Stations.ParameterAccessMode.Var, 0, 1, 0, true, string.Empty, ABB.Robotics.RobotStudio.Stations.RsPointType.None);
                ProcessPac.GenericData.FormCreateGenData frm = new ProcessPac.GenericData.FormCreateGenData(_lgTask.Task, ResManager.GetString("CREATE_NEW_GEN_DATA"),
                                                                 ppData, string.Empty,
                                                                 new Point(Control.MousePosition.X, Control.MousePosition.Y));
                if (frm.ShowDialog(ABB.Robotics.RobotStudio.Environment.UIEnvironment.MainWindow) == DialogResult.OK)
                {
                    if (frm.CreateData())
                    {
                        m_AdvPart.Items.Add(frm.DataName);
                        m_AdvPart.SelectedIndex = m_AdvPart.Items.Count - 1;
                    }
                    else
                    {
                        m_AdvPart.SelectedIndex = (int) m_AdvPart.Tag;
                    }
                }
                else
                {
                    m_AdvPart.SelectedIndex = (int) m_AdvPart.Tag;
                }
            }
            else
            {
                m_AdvPart.Tag = m_AdvPart.SelectedIndex;
            }
        }

        private void pvLoadImageFileToImageControl(string ImageFileName)
        {
            bool Found = false;
            for (int i = 0; i < _lgController.VcImageFileDirectoryList.Count; i ++)
            {
                string FullPath = System.IO.Path.Combine(_lgController.VcImageFileDirectoryList[i].Path, ImageFileName);
                if (System.IO.File.Exists(FullPath))
                {
                    m_Image.Image = System.Drawing.Image.FromFile(FullPath);
                    m_ImageSize.Text = m_Image.Image.Size.ToString();
                    Found = true;
                    break;
                }
            }
            if (!Found)
                m_ImageSize.Text = "";

        }

        public void SetDataName(string dataname)
        {
            this.m_DataName.Text = dataname;
        }

        public void SetInitialValues(ProcessPac.ObjectLogic.LgTask lgTask, ProcessPac.ObjectLogic.LgController lgController, ProductManagerData productData, bool Modify)
        {
            _lgTask = lgTask;
            _lgController = lgController;
            pvFillTasksGrid();
            pvUpdatePartDataControls(productData, Modify);
        }

        public ProductManagerData GetProductManagerData()
        {
            ProductManagerData lv_Return = new ProductManagerData();
            lv_Return.DataName = m_DataName.Text;
            lv_Return.PartUrl = m_PartUrl.Text;
            lv_Return.Description = ProcessPac.ppSupport.PpHelper.RemoveDoubleQuotes(m_Description.Text);
            lv_Return.TaskList = string.Empty;

            for (int i = 0; i < m_grTasks.Controls.Count; i ++)
            {
                CheckBox cb = (CheckBox) m_grTasks.Controls[i];
                if (cb.Checked)
                {
                    if (cb.Text != _lgTask.Task.Name)
                        lv_Return.SelectedOtherTasksIndexList.Add((int) cb.Tag);
                    if (lv_Return.TaskList == string.Empty)
                        lv_Return.TaskList += cb.Text;
                    else
                        lv_Return.TaskList += ":" + cb.Text;
                }
            }
            lv_Return.ValidOnStations = m_ValidOnStations.Text;
            lv_Return.PlcCode = m_PlcCode.Text;
            lv_Return.ImageFileName = m_ImageFile.Text;
            lv_Return.AdvPart = m_AdvPart.Text;

            return lv_Return;
        }

        private void pvFillTasksGrid()
        {
            m_grTasks.Controls.Clear();

            // Fill checkboxes
            ABB.Robotics.RobotStudio.Stations.RsIrc5Controller irc5 = (ABB.Robotics.RobotStudio.Stations.RsIrc5Controller)_lgTask.Task.Parent;
            int X = 4;
            int Y = 12;
            for (int i = 0; i < irc5.Tasks.Count; i++)
            {
                ABB.Robotics.RobotStudio.Stations.RsTask task = irc5.Tasks[i];
                if (task.Mechanism != null)
                {
                    if (task.Mechanism.MechanismType == ABB.Robotics.RobotStudio.Stations.MechanismType.TransferDevice ||
                        task.Mechanism.MechanismType == ABB.Robotics.RobotStudio.Stations.MechanismType.Robot)
                    {
                        CheckBox cb = new CheckBox();
                        cb.Tag = i;
                        cb.AutoSize = true;
                        cb.Text = task.Name;
                        if (_lgTask.Task.Name == task.Name)
                        {
                            cb.Enabled = false;
                            cb.Checked = true;
                        }
                        cb.Location = new Point(X, Y);
                        X = X + cb.PreferredSize.Width + cb.Margin.Horizontal;
                        m_grTasks.Controls.Add(cb);
                    }
                }
            }
        }

        /// <param name="productData"></param>
        /// <param name="Modify"></param>
        private void pvUpdatePartDataControls(ProductManagerData productData, bool Modify)
        {
            m_Description.Text = productData.Description;
            m_PartUrl.Text = productData.PartUrl;
            m_PartUrl.Tag = m_PartUrl.Text;
            m_ValidOnStations.Text = productData.ValidOnStations;
            m_PlcCode.Text = productData.PlcCode;

            m_AdvPart.Items.Clear();
            m_AdvPart.Items.Add(string.Empty);
            if (productData.AdvPart != string.Empty)
            {
                m_AdvPart.Items.Add(productData.AdvPart);
                m_AdvPart.SelectedIndex = 1;
            }
            else
                m_AdvPart.SelectedIndex = 0;
            m_AdvPart.Tag = m_AdvPart.SelectedIndex;
            m_AdvPart.Items.Add(ResManager.GetString("CREATE_NEW_GEN_DATA"));

            System.Collections.ArrayList lv_NamesList = _lgTask.GetDataNamesByTypeAsSortedList("partadv", true, true, productData.AdvPart);
            if (lv_NamesList.Count > 0)
            {
                for (int i = 0; i < lv_NamesList.Count; i++)
                    m_AdvPart.Items.Add((string) lv_NamesList[i]);
            }
            ProcessPac.WELSAVO.PpRsTaskInfo pti = _lgTask.GetPpRsTaskInfo;
            if  (pti != null)
                m_AdvPart.Enabled = (pti.RobotProcess.HasPartAdvData);

            m_ImageFile.Text = productData.ImageFileName;
            m_ImageFile.Tag = m_ImageFile.Text;
            if (m_ImageFile.Text != string.Empty)
                pvLoadImageFileToImageControl(m_ImageFile.Text);
            else
                m_ImageSize.Text = "";

            // Select the tasks in the checkbox
            if (Modify)
            {
                for (int i = 0; i < m_grTasks.Controls.Count; i ++)
                {
                    CheckBox cb = (CheckBox) m_grTasks.Controls[i];
                    if (cb.Text != _lgTask.Task.Name)
                        cb.Checked = productData.TaskList.Contains(cb.Text);
                }
            }
        }

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_grPartData = new System.Windows.Forms.GroupBox();
            this.m_DataName = new System.Windows.Forms.Label();
            this.m_ClearImage = new System.Windows.Forms.Button();
            this.m_lbImageSize = new System.Windows.Forms.Label();
            this.m_ImageSize = new System.Windows.Forms.Label();
            this.m_AdvPart = new System.Windows.Forms.ComboBox();
            this.m_lbDescription = new System.Windows.Forms.Label();
            this.m_PartUrl = new System.Windows.Forms.TextBox();
            this.m_Description = new System.Windows.Forms.TextBox();
            this.m_lbPartUrl = new System.Windows.Forms.Label();
            this.m_grTasks = new System.Windows.Forms.GroupBox();
            this.m_Image = new System.Windows.Forms.PictureBox();
            this.m_ImageFile = new System.Windows.Forms.Label();
            this.m_ChangeImage = new System.Windows.Forms.Button();
            this.m_lbAdvPart = new System.Windows.Forms.Label();
            this.m_lbValidOnStations = new System.Windows.Forms.Label();
            this.m_lbImageFile = new System.Windows.Forms.Label();
            this.m_ValidOnStations = new System.Windows.Forms.MaskedTextBox();
            this.m_lbPlcCode = new System.Windows.Forms.Label();
            this.m_PlcCode = new System.Windows.Forms.MaskedTextBox();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_grPartData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_Image)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grPartData
            // 
            this.m_grPartData.Controls.Add(this.m_DataName);
            this.m_grPartData.Controls.Add(this.m_ClearImage);
            this.m_grPartData.Controls.Add(this.m_lbImageSize);
            this.m_grPartData.Controls.Add(this.m_ImageSize);
            this.m_grPartData.Controls.Add(this.m_AdvPart);
            this.m_grPartData.Controls.Add(this.m_lbDescription);
            this.m_grPartData.Controls.Add(this.m_PartUrl);
            this.m_grPartData.Controls.Add(this.m_Description);
            this.m_grPartData.Controls.Add(this.m_lbPartUrl);
            this.m_grPartData.Controls.Add(this.m_grTasks);
            this.m_grPartData.Controls.Add(this.m_Image);
            this.m_grPartData.Controls.Add(this.m_ImageFile);
            this.m_grPartData.Controls.Add(this.m_ChangeImage);
            this.m_grPartData.Controls.Add(this.m_lbAdvPart);
            this.m_grPartData.Controls.Add(this.m_lbValidOnStations);
            this.m_grPartData.Controls.Add(this.m_lbImageFile);
            this.m_grPartData.Controls.Add(this.m_ValidOnStations);
            this.m_grPartData.Controls.Add(this.m_lbPlcCode);
            this.m_grPartData.Controls.Add(this.m_PlcCode);
            this.m_grPartData.Location = new System.Drawing.Point(10, 11);
            this.m_grPartData.Name = "m_grPartData";
            this.m_grPartData.Size = new System.Drawing.Size(352, 375);
            this.m_grPartData.TabIndex = 42;
            this.m_grPartData.TabStop = false;
            // 
            // m_DataName
            // 
            this.m_DataName.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DataName.Location = new System.Drawing.Point(6, 11);
            this.m_DataName.Name = "m_DataName";
            this.m_DataName.Size = new System.Drawing.Size(339, 16);
            this.m_DataName.TabIndex = 31;
            this.m_DataName.Text = "Name";
            // 
            // m_ClearImage
            // 
            this.m_ClearImage.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ClearImage.Location = new System.Drawing.Point(245, 340);
            this.m_ClearImage.Name = "m_ClearImage";
            this.m_ClearImage.Size = new System.Drawing.Size(90, 23);
            this.m_ClearImage.TabIndex = 18;
            this.m_ClearImage.Text = "Clear Image";
            this.m_ClearImage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_ClearImage.UseVisualStyleBackColor = true;
            this.m_ClearImage.Click += new System.EventHandler(this.m_ClearImage_Click);
            // 
            // m_lbImageSize
            // 
            this.m_lbImageSize.AutoSize = true;
            this.m_lbImageSize.Location = new System.Drawing.Point(87, 305);
            this.m_lbImageSize.Name = "m_lbImageSize";
            this.m_lbImageSize.Size = new System.Drawing.Size(59, 13);
            this.m_lbImageSize.TabIndex = 30;
            this.m_lbImageSize.Text = "Image Size";
            // 
            // m_ImageSize
            // 
            this.m_ImageSize.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ImageSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_ImageSize.Location = new System.Drawing.Point(87, 318);
            this.m_ImageSize.Name = "m_ImageSize";
            this.m_ImageSize.Size = new System.Drawing.Size(249, 16);
            this.m_ImageSize.TabIndex = 29;
            this.m_ImageSize.Text = "ImageSize";
            // 
            // m_AdvPart
            // 
            this.m_AdvPart.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_AdvPart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_AdvPart.FormattingEnabled = true;
            this.m_AdvPart.Location = new System.Drawing.Point(5, 236);
            this.m_AdvPart.Name = "m_AdvPart";
            this.m_AdvPart.Size = new System.Drawing.Size(341, 21);
            this.m_AdvPart.TabIndex = 28;
            this.m_AdvPart.SelectedIndexChanged += new System.EventHandler(this.m_AdvPart_SelectedIndexChanged);
            // 
            // m_lbDescription
            // 
            this.m_lbDescription.AutoSize = true;
            this.m_lbDescription.Location = new System.Drawing.Point(5, 30);
            this.m_lbDescription.Name = "m_lbDescription";
            this.m_lbDescription.Size = new System.Drawing.Size(60, 13);
            this.m_lbDescription.TabIndex = 6;
            this.m_lbDescription.Text = "Description";
            // 
            // m_PartUrl
            // 
            this.m_PartUrl.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_PartUrl.Location = new System.Drawing.Point(5, 85);
            this.m_PartUrl.Name = "m_PartUrl";
            this.m_PartUrl.Size = new System.Drawing.Size(342, 20);
            this.m_PartUrl.TabIndex = 27;
            // 
            // m_Description
            // 
            this.m_Description.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Description.Location = new System.Drawing.Point(5, 46);
            this.m_Description.Name = "m_Description";
            this.m_Description.Size = new System.Drawing.Size(342, 20);
            this.m_Description.TabIndex = 7;
            // 
            // m_lbPartUrl
            // 
            this.m_lbPartUrl.AutoSize = true;
            this.m_lbPartUrl.Location = new System.Drawing.Point(5, 69);
            this.m_lbPartUrl.Name = "m_lbPartUrl";
            this.m_lbPartUrl.Size = new System.Drawing.Size(99, 13);
            this.m_lbPartUrl.TabIndex = 19;
            this.m_lbPartUrl.Text = "Load from Directory";
            // 
            // m_grTasks
            // 
            this.m_grTasks.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grTasks.Location = new System.Drawing.Point(6, 102);
            this.m_grTasks.Name = "m_grTasks";
            this.m_grTasks.Size = new System.Drawing.Size(339, 37);
            this.m_grTasks.TabIndex = 8;
            this.m_grTasks.TabStop = false;
            this.m_grTasks.Text = "Runs in tasks";
            // 
            // m_Image
            // 
            this.m_Image.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_Image.InitialImage = null;
            this.m_Image.Location = new System.Drawing.Point(5, 276);
            this.m_Image.Name = "m_Image";
            this.m_Image.Size = new System.Drawing.Size(80, 80);
            this.m_Image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_Image.TabIndex = 15;
            this.m_Image.TabStop = false;
            // 
            // m_ImageFile
            // 
            this.m_ImageFile.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ImageFile.BackColor = System.Drawing.SystemColors.Window;
            this.m_ImageFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_ImageFile.Location = new System.Drawing.Point(86, 276);
            this.m_ImageFile.Name = "m_ImageFile";
            this.m_ImageFile.Size = new System.Drawing.Size(205, 20);
            this.m_ImageFile.TabIndex = 16;
            this.m_ImageFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_ChangeImage
            // 
            this.m_ChangeImage.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ChangeImage.Location = new System.Drawing.Point(305, 276);
            this.m_ChangeImage.Name = "m_ChangeImage";
            this.m_ChangeImage.Size = new System.Drawing.Size(30, 20);
            this.m_ChangeImage.TabIndex = 18;
            this.m_ChangeImage.Text = "...";
            this.m_ChangeImage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_ChangeImage.UseVisualStyleBackColor = true;
            this.m_ChangeImage.Click += new System.EventHandler(this.m_ChangeImage_Click);
            // 
            // m_lbAdvPart
            // 
            this.m_lbAdvPart.AutoSize = true;
            this.m_lbAdvPart.Location = new System.Drawing.Point(6, 220);
            this.m_lbAdvPart.Name = "m_lbAdvPart";
            this.m_lbAdvPart.Size = new System.Drawing.Size(104, 13);
            this.m_lbAdvPart.TabIndex = 21;
            this.m_lbAdvPart.Text = "Advanced Part Data";
            // 
            // m_lbValidOnStations
            // 
            this.m_lbValidOnStations.AutoSize = true;
            this.m_lbValidOnStations.Location = new System.Drawing.Point(6, 142);
            this.m_lbValidOnStations.Name = "m_lbValidOnStations";
            this.m_lbValidOnStations.Size = new System.Drawing.Size(86, 13);
            this.m_lbValidOnStations.TabIndex = 11;
            this.m_lbValidOnStations.Text = "Valid on Stations";
            // 
            // m_lbImageFile
            // 
            this.m_lbImageFile.AutoSize = true;
            this.m_lbImageFile.Location = new System.Drawing.Point(6, 260);
            this.m_lbImageFile.Name = "m_lbImageFile";
            this.m_lbImageFile.Size = new System.Drawing.Size(52, 13);
            this.m_lbImageFile.TabIndex = 14;
            this.m_lbImageFile.Text = "Image file";
            // 
            // m_ValidOnStations
            // 
            this.m_ValidOnStations.Location = new System.Drawing.Point(8, 159);
            this.m_ValidOnStations.Mask = "0,0,0,0,0,0,0,0";
            this.m_ValidOnStations.Name = "m_ValidOnStations";
            this.m_ValidOnStations.Size = new System.Drawing.Size(80, 20);
            this.m_ValidOnStations.TabIndex = 17;
            // 
            // m_lbPlcCode
            // 
            this.m_lbPlcCode.AutoSize = true;
            this.m_lbPlcCode.Location = new System.Drawing.Point(6, 180);
            this.m_lbPlcCode.Name = "m_lbPlcCode";
            this.m_lbPlcCode.Size = new System.Drawing.Size(55, 13);
            this.m_lbPlcCode.TabIndex = 12;
            this.m_lbPlcCode.Text = "PLC Code";
            // 
            // m_PlcCode
            // 
            this.m_PlcCode.Location = new System.Drawing.Point(8, 197);
            this.m_PlcCode.Mask = "000000";
            this.m_PlcCode.Name = "m_PlcCode";
            this.m_PlcCode.Size = new System.Drawing.Size(80, 20);
            this.m_PlcCode.TabIndex = 13;
            // 
            // m_btnOk
            // 
            this.m_btnOk.Location = new System.Drawing.Point(200, 402);
            this.m_btnOk.Margin = new System.Windows.Forms.Padding(2);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(56, 19);
            this.m_btnOk.TabIndex = 43;
            this.m_btnOk.Text = "OK";
            this.m_btnOk.UseVisualStyleBackColor = true;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Location = new System.Drawing.Point(296, 402);
            this.m_btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(56, 19);
            this.m_btnCancel.TabIndex = 44;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormProductionManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(372, 436);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_grPartData);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProductionManager";
            this.Text = "FormProductionManager";
            this.m_grPartData.ResumeLayout(false);
            this.m_grPartData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_Image)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }

    public class ProductManagerData
    {
        public string Description;
        public string PartUrl;
        public string ValidOnStations;
        public string PlcCode;
        public string ImageFileName;
        public string AdvPart;
        public string DataName;
        public string TaskList;
        public System.Collections.Generic.List<int> SelectedOtherTasksIndexList = new System.Collections.Generic.List<int>();
    }
}
