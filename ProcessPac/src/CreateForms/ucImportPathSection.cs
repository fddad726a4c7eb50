/*
 * Collects the settings for importing a path file (PpPathFile) into the active path procedure of a
 * robot task, and performs the import when the host calls OnFinished. ActivateControl must run
 * first. It binds the task and path file, decides between a process-section (template) import and
 * a standard one, and fills the tool, work object, process template and import-reference lists.
 * When the reference is manual input, graphic picks fill the PosInput slots, and pvAllDataEntered
 * validates them and computes _manualInputRefFrame and _TargetRotSign, which Reference, Offset and
 * AngleXYS read later. m_OK_Click applies process and target settings to the path file and checks
 * for missing tools and work objects before SendOKPressed. OnFinished then creates generic data,
 * setup and service paths and the main instructions through ImportPathSections.
 */
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.ppUserControls;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.OtherForms;
using ProcessPac.ppSupport;
using ProcessPac.PathImportExport;
using ProcessPac.PathViews;
using ProcessPac.RobotConfigurationTools;
using ProcessPac.TreeViewNodeData;
using ProcessPac.GenericData;
using ProcessPac.Properties;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ProcessPac.CreateForms
{
   /// <summary>
   /// Overrides DeactivateControl, TemporaryShowOrHideControl, OnFinished, m_OK_Click and
   /// GraphicPicker_GraphicPick from CommonUCInterface. Everything else is driven by
   /// ActivateControl and by the event handlers of its own controls.
   /// </summary>
   public class ucImportPathSection : CommonUCInterface
   {

      //csection User controls

      //cUser controls
      private ComboBox m_ActiveProcess;
      private Label m_lbActiveProcess;
      private ComboBox m_ImportReference;
      private Label m_lbImportReference;

      // control variables for RapidManualInput Controls
      private WorldRefCoordSys inputWorldRefCoordSys;
      /// <summary>
      /// Created by UpdateReferenceInputChoices with the task mechanism's transform. Its text is
      /// the second import-reference entry, and Reference returns its global matrix when index 1 is
      /// selected.
      /// </summary>
      private LocalRefCoordSys inputRobotBase;
      /// <summary>
      /// Third import-reference entry (index 2). Like the other two input frames, it stays null
      /// until UpdateReferenceInputChoices has run.
      /// </summary>
      private UcsRefCoordSys inputUcsRefCoordSys;

      //
      private RefCoordSys refCoordSys;
      /// <summary>
      /// These three frames fill refCoordSys, the list that m_RefCoordSystem shows and every
      /// PosInput uses to display picked coordinates. UpdateDataInputRefCoordSystem rebuilds them
      /// on activation, and m_WObjData_SelectedIndexChanged rebuilds them on a work object change.
      /// </summary>
      private WorldRefCoordSys worldRefCoordSys;
      private UcsRefCoordSys ucsRefCoordSys;
      private ParentRefCoordSys parentRefCoordSys;

      /// <summary>
      /// Position in refCoordSys (0 world, 1 work object, 2 UCS). It is kept across list rebuilds
      /// so the chosen display frame survives a work object change, and it starts at 0.
      /// </summary>
      private int _SelectedRefCoordIndex;

      /// <summary>
      /// Five point-input slots, all created in BuildControls. The linear case activates slots 0 to
      /// 2 and the circular case slots 0 to 3, so this class never activates slot 4; it is only
      /// reset and hidden.
      /// </summary>
      private PosInput[] posInputs = new PosInput[5];
      /// <summary>
      /// Slot descriptors handed to PosInput.ActivateControl, indexed by e_FirstTargetType and
      /// slot. Each successful pick writes the slot's current data back into its cell.
      /// </summary>
      private PosInputData[,] posInputData;
      /// <summary>
      /// The slot that the next graphic pick fills. It is null until pvActivateManualStartRefInput
      /// runs, and the pick and select handlers return early while it is null.
      /// </summary>
      private PosInput m_ActivePosInput;
      /// <summary>
      /// When true, a pick that leaves the data incomplete moves on to the next active slot.
      /// PosInput_SelectPosInput clears it once all data is present, so later picks overwrite the
      /// chosen slot instead.
      /// </summary>
      private bool _AutoIncrementEnabled;

      //Typpen hos de fößa bestämmer hur de underliggande Manual Start Ref datat skall hanteras.

      private enum e_FirstTargetType 
      { 
         /// <summary>
         /// The numeric values are cast to int and used as the first index of posInputData, so they
         /// must stay 0 and 1.
         /// </summary>
         Linear = 0, 
         Circular = 1,
      }

      /// <summary>
      /// Set in ActivateControl from the first motion type in the file: Joint gives Linear and any
      /// other motion type gives Circular. It selects the slot layout, the validation and the frame
      /// math.
      /// </summary>
      private e_FirstTargetType m_activeManualInputType;
      /// <summary>
      /// Loaded once by LoadPickCursor and shown over the graphics window while manual input is
      /// enabled.
      /// </summary>
      private Cursor m_pickCursor;

      // control variables
      private GraphicControl m_GraphicControl;
      /// <summary>
      /// Bound in ActivateControl and cleared in DeactivateControl. The list-building methods,
      /// Reference and m_OK_Click all depend on it, so they must not run outside an activation.
      /// </summary>
      private RsTask _Task;

      //
      public LgTargetMath targetMathData;
      /// <summary>
      /// The file being imported. ActivateControl sets it and DeactivateControl sets it to null, so
      /// ActivePathFile is null outside an activation.
      /// </summary>
      private PpPathFile _PathFile;

      /// <summary>
      /// Three length boxes for the TCP offset x, y and z in the active display unit. They are
      /// created in BuildControls rather than InitializeComponent.
      /// </summary>
      private NumericTextBoxArray m_Offset; // m_Tcp
      /// <summary>
      /// Three torch-angle boxes in the active angle display unit. AngleXYS reads them back with
      /// the sign rules shown there.
      /// </summary>
      private NumericTextBoxArray m_Angle;  // m_Angle
      private Button m_OK;
      private Button m_Cancel;
      /// <summary>
      /// Approach offset x, y and z in the display unit. It defaults to 0, 0 and 0.05 m and is
      /// enabled or disabled together with m_ModifyApproach by pvUpdateAppDepOffsetAngle.
      /// </summary>
      private NumericTextBoxArray m_ApproachDist;
      /// <summary>
      /// Depart offset boxes, with the same defaults and enabling rule as the approach boxes.
      /// </summary>
      private NumericTextBoxArray m_DepartDist;

      /// <summary>
      /// Browser node whose child nodes carry NodeProcess tags, set by UpdateProcessTemplates.
      /// m_ActiveProcess_SelectedIndexChanged writes the chosen index into its NodeProcesses tag so
      /// the choice is remembered.
      /// </summary>
      private TreeNode _ProcessesNode;

      /// <summary>
      /// Guards the selection handlers. It is false while ActivateControl or
      /// m_WObjData_SelectedIndexChanged rebuild lists, so selections made from code do not
      /// re-enter the handlers.
      /// </summary>
      private bool _ControlActivated = false;

      private TextBox m_SeamName;
      private Label m_lbSeamName;
      private ToolTip m_ToolTip;

      // Robtarget Setting   
      public PositionData GeometryPositions = new PositionData();
      /// <summary>
      /// The side sign from CalcAngleSign, either 1 or -1. It stays 1 until a manual frame has been
      /// computed, and Offset and AngleXYS use it to mirror values.
      /// </summary>
      private int _TargetRotSign = 1;
      /// <summary>
      /// Nominal stickout of the preselected tool, set in UpdateToolAndWorkObjectList.
      /// pvUpdateAppDepOffsetAngle uses it when electrode positioning is enabled.
      /// </summary>
      private double _NominalStickout = 0.0;
      private ComboBox m_ToolData;
      private ComboBox m_WObjData;
      private Label m_lbToolData;
      private Label m_lbWObjData;
      /// <summary>
      /// Taken from the view in ActivateControl. The tool and work object lookups wrap it in an
      /// LgTask to search declarations by name.
      /// </summary>
      public PpRsData RsData;
      private Button m_ShowProcInfo;
      private TabControl m_ImportPathSectionTabs;
      private TabPage m_tabPage1;
      private TabPage m_tabPage2;
      /// <summary>
      /// Fallback parameters used whenever the chosen process template has its own parameters
      /// disabled. They are created enabled, so loading them also switches UseTargetSettings on,
      /// and m_OK_Click stores the panel values back into them.
      /// </summary>
      private ArcProcessParameters _DefaultProcessParameters = null;
      private GroupBox m_DataInput;
      private Label m_lbRefCoordSystem;
      private ReferenceComboBox m_RefCoordSystem;
      private CheckBox m_bUseTargetSetting;
      private GroupBox m_grTargetSetting;
      private CheckBox m_ModifyApproach;
      private CheckBox m_ModifyDepart;
      /// <summary>
      /// True when the file carries a process section description. It controls which panel parts
      /// are visible, whether the tool and work object lists get an empty first entry, and which
      /// AddInstructionsFromPathFile variant is used.
      /// </summary>
      private bool _isImportPathAsTemplate = false;
      private TextBox m_Description;
      private Label m_lbDescription;
      private Label m_lbExportedWithReference;
      private Label m_ExportedWithReference;
      /// <summary>
      /// Text of the fourth import-reference entry (index 3), which selects manual point input.
      /// </summary>
      private string strManualInput = ResManager.GetString("Combo_Reference_ManualInput");
      private const string strKeepOriginalSetting = "";
      private CheckBox m_CreateNewProgramData;

      /// <summary>
      /// Frame built from the picked points by getManualInputRefFrame, refreshed each time
      /// pvAllDataEntered succeeds. Reference returns it for index 3.
      /// </summary>
      private Matrix4 _manualInputRefFrame;
      private string strMechName = string.Empty;

      /// <summary>
      /// Owns the tooltip created in BuildControls and is disposed in Dispose.
      /// </summary>
      private IContainer components = new System.ComponentModel.Container();

      public ucImportPathSection(
      ) : base()
      {
         // Marks the control as an instruction-creation panel and builds its header from two
         // resource strings. ActivateControl later appends the active item name to this header.
         UserControlType = eUserControlType.CreateInstruction;
         UserControlHeader = ResManager.GetString("PathView_Create") + " " + ResManager.GetString("PathView_Import_PathSection");

         _ControlActivated = false;
         InitializeComponent();
         // Torch angle z is zeroed on the defaults. Because Enabled is true, choosing a template
         // with disabled parameters still loads these values and turns target settings on.
         _DefaultProcessParameters = new ArcProcessParameters();
         _DefaultProcessParameters.Enabled = true;
         _DefaultProcessParameters.RobotConfiguration.TorchAngle.Value.z = 0;
         
         // Subscriber till VisualStyle_Changed händelse om förändringar av temat i RobotStudio
         UIEnvironment.VisualStyle.ThemeChanged += VisualStyle_ThemeChanged;

         // BuildControls must follow InitializeComponent: it repositions the designer controls and
         // creates the numeric arrays, the PosInput slots and the tooltip that later code relies
         // on.
         BuildControls();
         // The pick cursor is loaded last, and it is only needed once manual input is enabled.
         LoadPickCursor();
      }

      protected override void Dispose(
         bool disposing)
      {
         try
         {
            // Clears the task and file references and resets the pick inputs before the components
            // are disposed. Any exception raised during disposal is caught and ignored.
            DeactivateControl();

            if (disposing && components != null)
            {
               components.Dispose();
            }
            base.Dispose(disposing);
         }
         catch
         {
         }
      }

      /// <summary>
      /// Designer-style creation of the fixed controls. Most locations and texts set here are
      /// overwritten by BuildControls. Handlers are attached here for the process, import
      /// reference, work object, info button, use-settings and new-program-data controls; OK and
      /// Cancel are wired later through InterfaceHelper.
      /// </summary>
      private void InitializeComponent()
      {
         m_ActiveProcess = new ComboBox();
         m_lbActiveProcess = new Label();
         m_ImportReference = new ComboBox();
         m_lbImportReference = new Label();
         m_OK = new Button();
         m_Cancel = new Button();
         m_SeamName = new TextBox();
         m_lbSeamName = new Label();
         m_ToolData = new ComboBox();
         m_WObjData = new ComboBox();
         m_lbToolData = new Label();
         m_lbWObjData = new Label();
         m_ShowProcInfo = new Button();
         m_ImportPathSectionTabs = new TabControl();
         m_tabPage1 = new TabPage();
         m_grTargetSetting = new GroupBox();
         m_ModifyDepart = new CheckBox();
         m_ModifyApproach = new CheckBox();
         m_bUseTargetSetting = new CheckBox();
         m_tabPage2 = new TabPage();
         m_CreateNewProgramData = new CheckBox();
         m_ExportedWithReference = new Label();
         m_lbExportedWithReference = new Label();
         m_Description = new TextBox();
         m_lbDescription = new Label();
         m_DataInput = new GroupBox();
         m_RefCoordSystem = new ReferenceComboBox();
         m_lbRefCoordSystem = new Label();
         m_ImportPathSectionTabs.SuspendLayout();
         m_tabPage1.SuspendLayout();
         m_grTargetSetting.SuspendLayout();
         m_tabPage2.SuspendLayout();
         m_DataInput.SuspendLayout();
         SuspendLayout();
         // 
         // m_ActiveProcess
         // 
         m_ActiveProcess.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         m_ActiveProcess.DropDownStyle =  ComboBoxStyle.DropDownList;
         m_ActiveProcess.Location = new Point(6, 86);
         m_ActiveProcess.Name = "m_ActiveProcess";
         m_ActiveProcess.Size = new Size(191, 21);
         m_ActiveProcess.TabIndex = 1;
         m_ActiveProcess.SelectedIndexChanged += m_ActiveProcess_SelectedIndexChanged;
         // 
         // m_lbActiveProcess
         // 
         m_lbActiveProcess.AutoSize = true;
         m_lbActiveProcess.Location = new Point(6, 70);
         m_lbActiveProcess.Name = "m_lbActiveProcess";
         m_lbActiveProcess.Size = new Size(92, 13);
         m_lbActiveProcess.TabIndex = 2;
         m_lbActiveProcess.Text = "Process Template";
         // 
         // m_ImportReference
         // 
         m_ImportReference.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         m_ImportReference.DropDownStyle =  ComboBoxStyle.DropDownList;
         m_ImportReference.Location = new Point(3, 120);
         m_ImportReference.Name = "m_ImportReference";
         m_ImportReference.Size = new Size(226, 21);
         m_ImportReference.TabIndex = 3;
         m_ImportReference.SelectedIndexChanged += m_ImportReference_SelectedIndexChanged;
         // 
         // m_lbImportReference
         // 
         m_lbImportReference.AutoSize = true;
         m_lbImportReference.Location = new Point(3, 104);
         m_lbImportReference.Name = "m_lbImportReference";
         m_lbImportReference.Size = new Size(89, 13);
         m_lbImportReference.TabIndex = 4;
         m_lbImportReference.Text = "Import Reference";
         // 
         // m_OK
         // 
         m_OK.Anchor =  AnchorStyles.Bottom | AnchorStyles.Right;
         m_OK.Location = new Point(128, 465);
         m_OK.Name = "m_OK";
         m_OK.Size = new Size(56, 24);
         m_OK.TabIndex = 8;
         m_OK.Text = "OK";
         // 
         // m_Cancel
         // 
         m_Cancel.Anchor =  AnchorStyles.Bottom | AnchorStyles.Right;
         m_Cancel.Location = new Point(190, 466);
         m_Cancel.Name = "m_Cancel";
         m_Cancel.Size = new Size(56, 23);
         m_Cancel.TabIndex = 9;
         m_Cancel.Text = "Cancel";
         // 
         // m_SeamName
         // 
         m_SeamName.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         m_SeamName.Location = new Point(6, 34);
         m_SeamName.Name = "m_SeamName";
         m_SeamName.Size = new Size(223, 20);
         m_SeamName.TabIndex = 10;
         // 
         // m_lbSeamName
         // 
         m_lbSeamName.AutoSize = true;
         m_lbSeamName.Location = new Point(6, 18);
         m_lbSeamName.Name = "m_lbSeamName";
         m_lbSeamName.Size = new Size(63, 13);
         m_lbSeamName.TabIndex = 11;
         m_lbSeamName.Text = "Seam name";
         // 
         // m_ToolData
         // 
         m_ToolData.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         m_ToolData.DropDownStyle =  ComboBoxStyle.DropDownList;
         m_ToolData.FormattingEnabled = true;
         m_ToolData.Location = new Point(6, 133);
         m_ToolData.Name = "m_ToolData";
         m_ToolData.Size = new Size(223, 21);
         m_ToolData.TabIndex = 14;
         // 
         // m_WObjData
         // 
         m_WObjData.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         m_WObjData.DropDownStyle =  ComboBoxStyle.DropDownList;
         m_WObjData.FormattingEnabled = true;
         m_WObjData.Location = new Point(6, 174);
         m_WObjData.Name = "m_WObjData";
         m_WObjData.Size = new Size(223, 21);
         m_WObjData.TabIndex = 15;
         m_WObjData.SelectedIndexChanged += m_WObjData_SelectedIndexChanged;
         // 
         // m_lbToolData
         // 
         m_lbToolData.AutoSize = true;
         m_lbToolData.Location = new Point(11, 117);
         m_lbToolData.Name = "m_lbToolData";
         m_lbToolData.Size = new Size(28, 13);
         m_lbToolData.TabIndex = 16;
         m_lbToolData.Text = "Tool";
         // 
         // m_lbWObjData
         // 
         m_lbWObjData.AutoSize = true;
         m_lbWObjData.Location = new Point(11, 158);
         m_lbWObjData.Name = "m_lbWObjData";
         m_lbWObjData.Size = new Size(67, 13);
         m_lbWObjData.TabIndex = 17;
         m_lbWObjData.Text = "Work Object";
         // 
         // m_ShowProcInfo
         // 
         m_ShowProcInfo.Anchor =  AnchorStyles.Top | AnchorStyles.Right;
         m_ShowProcInfo.Location = new Point(203, 86);
         m_ShowProcInfo.Name = "m_ShowProcInfo";
         m_ShowProcInfo.Size = new Size(26, 21);
         m_ShowProcInfo.TabIndex = 18;
         m_ShowProcInfo.Text = "i";
         m_ShowProcInfo.UseVisualStyleBackColor = true;
         m_ShowProcInfo.Click += m_ShowProcInfo_Click;
         // 
         // m_ImportPathSectionTabs
         // 
         m_ImportPathSectionTabs.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         m_ImportPathSectionTabs.Appearance =  TabAppearance.FlatButtons;
         m_ImportPathSectionTabs.Controls.Add(m_tabPage1);
         m_ImportPathSectionTabs.Controls.Add(m_tabPage2);
         m_ImportPathSectionTabs.Location = new Point(3, 3);
         m_ImportPathSectionTabs.Multiline = true;
         m_ImportPathSectionTabs.Name = "m_ImportPathSectionTabs";
         m_ImportPathSectionTabs.SelectedIndex = 0;
         m_ImportPathSectionTabs.Size = new Size(243, 456);
         m_ImportPathSectionTabs.TabIndex = 19;
         // 
         // m_tabPage1
         // 
         m_tabPage1.BackColor = SystemColors.Control;
         m_tabPage1.Controls.Add(m_grTargetSetting);
         m_tabPage1.Controls.Add(m_bUseTargetSetting);
         m_tabPage1.Controls.Add(m_SeamName);
         m_tabPage1.Controls.Add(m_lbWObjData);
         m_tabPage1.Controls.Add(m_ShowProcInfo);
         m_tabPage1.Controls.Add(m_lbToolData);
         m_tabPage1.Controls.Add(m_lbSeamName);
         m_tabPage1.Controls.Add(m_WObjData);
         m_tabPage1.Controls.Add(m_ToolData);
         m_tabPage1.Controls.Add(m_ActiveProcess);
         m_tabPage1.Controls.Add(m_lbActiveProcess);
         m_tabPage1.Location = new Point(4, 25);
         m_tabPage1.Name = "m_tabPage1";
         m_tabPage1.Padding = new Padding(3);
         m_tabPage1.Size = new Size(235, 427);
         m_tabPage1.TabIndex = 0;
         m_tabPage1.Text = "I";
         // 
         // m_grTargetSetting
         // 
         m_grTargetSetting.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         m_grTargetSetting.Controls.Add(m_ModifyDepart);
         m_grTargetSetting.Controls.Add(m_ModifyApproach);
         m_grTargetSetting.Location = new Point(9, 225);
         m_grTargetSetting.Name = "m_grTargetSetting";
         m_grTargetSetting.Size = new Size(220, 196);
         m_grTargetSetting.TabIndex = 20;
         m_grTargetSetting.TabStop = false;
         m_grTargetSetting.Text = "Target Setting";
         // 
         // m_ModifyDepart
         // 
         m_ModifyDepart.AutoSize = true;
         m_ModifyDepart.Location = new Point(8, 42);
         m_ModifyDepart.Name = "m_ModifyDepart";
         m_ModifyDepart.Size = new Size(80, 17);
         m_ModifyDepart.TabIndex = 1;
         m_ModifyDepart.Text = "Add Depart";
         m_ModifyDepart.UseVisualStyleBackColor = true;
         // 
         // m_ModifyApproach
         // 
         m_ModifyApproach.AutoSize = true;
         m_ModifyApproach.Location = new Point(8, 19);
         m_ModifyApproach.Name = "m_ModifyApproach";
         m_ModifyApproach.Size = new Size(94, 17);
         m_ModifyApproach.TabIndex = 0;
         m_ModifyApproach.Text = "Add Approach";
         m_ModifyApproach.UseVisualStyleBackColor = true;
         // 
         // m_bUseTargetSetting
         // 
         m_bUseTargetSetting.AutoSize = true;
         m_bUseTargetSetting.Location = new Point(13, 202);
         m_bUseTargetSetting.Name = "m_bUseTargetSetting";
         m_bUseTargetSetting.Size = new Size(84, 17);
         m_bUseTargetSetting.TabIndex = 19;
         m_bUseTargetSetting.Text = "Use settings";
         m_bUseTargetSetting.UseVisualStyleBackColor = true;
         m_bUseTargetSetting.CheckedChanged += UseTargetSetting_CheckChanged;
         // 
         // m_tabPage2
         // 
         m_tabPage2.BackColor = SystemColors.Control;
         m_tabPage2.Controls.Add(m_CreateNewProgramData);
         m_tabPage2.Controls.Add(m_ExportedWithReference);
         m_tabPage2.Controls.Add(m_lbExportedWithReference);
         m_tabPage2.Controls.Add(m_Description);
         m_tabPage2.Controls.Add(m_lbDescription);
         m_tabPage2.Controls.Add(m_DataInput);
         m_tabPage2.Controls.Add(m_lbImportReference);
         m_tabPage2.Controls.Add(m_ImportReference);
         m_tabPage2.Location = new Point(4, 25);
         m_tabPage2.Name = "m_tabPage2";
         m_tabPage2.Padding = new Padding(3);
         m_tabPage2.Size = new Size(235, 427);
         m_tabPage2.TabIndex = 1;
         m_tabPage2.Text = "II";
         // 
         // m_CreateNewProgramData
         // 
         m_CreateNewProgramData.AutoSize = true;
         m_CreateNewProgramData.Location = new Point(6, 147);
         m_CreateNewProgramData.Name = "m_CreateNewProgramData";
         m_CreateNewProgramData.Size = new Size(147, 17);
         m_CreateNewProgramData.TabIndex = 12;
         m_CreateNewProgramData.Text = "Create New ProgramData";
         m_CreateNewProgramData.UseVisualStyleBackColor = true;
         m_CreateNewProgramData.CheckedChanged += m_CreateNewProgramData_CheckedChanged;
         // 
         // m_ExportedWithReference
         // 
         m_ExportedWithReference.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         m_ExportedWithReference.BackColor = SystemColors.Window;
         m_ExportedWithReference.BorderStyle =  BorderStyle.FixedSingle;
         m_ExportedWithReference.Location = new Point(3, 86);
         m_ExportedWithReference.Name = "m_ExportedWithReference";
         m_ExportedWithReference.Size = new Size(226, 18);
         m_ExportedWithReference.TabIndex = 11;
         m_ExportedWithReference.Text = "Export reference  text";
         m_ExportedWithReference.TextAlign =  ContentAlignment.MiddleLeft;
         // 
         // m_lbExportedWithReference
         // 
         m_lbExportedWithReference.AutoSize = true;
         m_lbExportedWithReference.Location = new Point(4, 73);
         m_lbExportedWithReference.Name = "m_lbExportedWithReference";
         m_lbExportedWithReference.Size = new Size(124, 13);
         m_lbExportedWithReference.TabIndex = 10;
         m_lbExportedWithReference.Text = "Exported with Reference";
         // 
         // m_Description
         // 
         m_Description.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         m_Description.BackColor = SystemColors.Window;
         m_Description.Location = new Point(3, 27);
         m_Description.Multiline = true;
         m_Description.Name = "m_Description";
         m_Description.ReadOnly = true;
         m_Description.ScrollBars =  ScrollBars.Vertical;
         m_Description.Size = new Size(226, 39);
         m_Description.TabIndex = 9;
         // 
         // m_lbDescription
         // 
         m_lbDescription.AutoSize = true;
         m_lbDescription.Location = new Point(3, 11);
         m_lbDescription.Name = "m_lbDescription";
         m_lbDescription.Size = new Size(60, 13);
         m_lbDescription.TabIndex = 8;
         m_lbDescription.Text = "Description";
         // 
         // m_DataInput
         // 
         m_DataInput.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         m_DataInput.Controls.Add(m_RefCoordSystem);
         m_DataInput.Controls.Add(m_lbRefCoordSystem);
         m_DataInput.Location = new Point(3, 173);
         m_DataInput.Name = "m_DataInput";
         m_DataInput.Size = new Size(226, 248);
         m_DataInput.TabIndex = 7;
         m_DataInput.TabStop = false;
         m_DataInput.Text = "Data Input";
         // 
         // m_RefCoordSystem
         // 
         m_RefCoordSystem.Anchor = (( AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
         m_RefCoordSystem.GraphicalFrameSize = 0.25;
         m_RefCoordSystem.GraphicalFrameWidth = 5;
         m_RefCoordSystem.Location = new Point(10, 36);
         m_RefCoordSystem.Name = "m_RefCoordSystem";
         m_RefCoordSystem.RefCoordSys = null;
         m_RefCoordSystem.ShowGraphicalFrame = true;
         m_RefCoordSystem.Size = new Size(210, 21);
         m_RefCoordSystem.TabIndex = 1;
         m_RefCoordSystem.Text = "Reference";
         // 
         // m_lbRefCoordSystem
         // 
         m_lbRefCoordSystem.AutoSize = true;
         m_lbRefCoordSystem.Location = new Point(7, 20);
         m_lbRefCoordSystem.Name = "m_lbRefCoordSystem";
         m_lbRefCoordSystem.Size = new Size(57, 13);
         m_lbRefCoordSystem.TabIndex = 0;
         m_lbRefCoordSystem.Text = "Reference";
         // 
         // ucImportPathSection
         // 
         AutoScaleDimensions = new SizeF(6F, 13F);
         AutoScaleMode =  AutoScaleMode.Font;
         Controls.Add(m_Cancel);
         Controls.Add(m_OK);
         Controls.Add(m_ImportPathSectionTabs);
         MaximumSize = new Size(600, 600);
         MinimumSize = new Size(100, 400);
         Name = "ucImportPathSection";
         Size = new Size(249, 492);
         m_ImportPathSectionTabs.ResumeLayout(false);
         m_tabPage1.ResumeLayout(false);
         m_tabPage1.PerformLayout();
         m_grTargetSetting.ResumeLayout(false);
         m_grTargetSetting.PerformLayout();
         m_tabPage2.ResumeLayout(false);
         m_tabPage2.PerformLayout();
         m_DataInput.ResumeLayout(false);
         m_DataInput.PerformLayout();
         ResumeLayout(false);

      }

      /// <summary>
      /// Lays out both tab pages top to bottom. Each control is placed below the previous one's
      /// Bottom, and the width I1 is reduced by two margins at every nesting level. For example, a
      /// tab client width of 230 gives I1 = 214 on the page and 198 inside the group boxes.
      /// </summary>
      private void BuildControls()
      {
         SuspendLayout();
		   // ControlLeft is the left margin used at every level, and ControlTop is the running
		   // vertical position.
		   int ControlLeft = 8; // sätt avstånd (marginal) mellan komponentkant och kontrollerna
		   int ControlTop = 0;

         // ta ett avstånd från båda kanter för att origo till tabControllen kan ställas in
         // själva borderavståndet
         m_ImportPathSectionTabs.Width = ClientSize.Width - ControlLeft;

         // Applies the current theme's tab background before the layout is built.
         SetThemedBackColorForTabs();

		   // bestäm var omrkningen skall passeras för vertika pilarna
		   int I1 = m_ImportPathSectionTabs.ClientSize.Width - 2 * ControlLeft;

//*********
//***** <tab page 1>
         m_ToolTip = new ToolTip(components);
         // AutomaticDelay 500 ms before a tip shows, and AutoPopDelay 60000 ms keeps tips visible
         // for a minute.
         m_ToolTip.Active = true;
         m_ToolTip.AutomaticDelay = 500;
         m_ToolTip.AutoPopDelay = 60000;

         //Row 1 in tab page 1
         m_lbSeamName.Location = new Point(ControlLeft, 4);
         m_lbSeamName.Text = ResManager.GetString("TextSeamName");

         // LocationNextControl puts the text box directly under its label with no extra gap.
         m_SeamName.Location = LocationNextControl(m_lbSeamName, ControlLeft, 0);
         m_SeamName.Width = I1;

         //Row 2 in tab page 1
         m_lbActiveProcess.Location = LocationNextControl(m_SeamName, ControlLeft, 4);
         m_lbActiveProcess.Text = ResManager.GetString("Label_ProcessTemplate");

         m_ActiveProcess.Location = LocationNextControl(m_lbActiveProcess, ControlLeft, 0);
         // Leaves room for the info button plus a 2-pixel gap on the same row.
         m_ActiveProcess.Width = I1 - m_ShowProcInfo.Width - 2;

         m_ShowProcInfo.Text = "i";
         // Places the button right after the combo, 2 pixels to its right and aligned to its top.
         m_ShowProcInfo.Location = new Point(m_ActiveProcess.Left + m_ActiveProcess.Width + 2, m_ActiveProcess.Top) ;
         m_ShowProcInfo.Anchor = AnchorStyles.Right | AnchorStyles.Top;

         //Row 3 in tab page 1
         m_lbToolData.Location = LocationNextControl(m_ActiveProcess, ControlLeft, 4);
         m_lbToolData.Text = ResManager.GetString("Label_Tool");

         m_ToolData.Location = LocationNextControl(m_lbToolData, ControlLeft, 0);
         m_ToolData.Width = I1;

         //Row 4 in tab page 1
         m_lbWObjData.Location = LocationNextControl(m_ToolData, ControlLeft, 4);
         m_lbWObjData.Text = ResManager.GetString("Label_WorkObject");

         m_WObjData.Location = LocationNextControl(m_lbWObjData, ControlLeft, 0);
         m_WObjData.Width= I1;

         //Row 5 in tab page 1
         ControlTop = m_WObjData.Bottom + 4;
         m_bUseTargetSetting.Text = ResManager.GetString("Text_UseTargetSettings");
         m_bUseTargetSetting.Location = new Point(ControlLeft, ControlTop);
         // Target settings start off. pvUpdateAppDepOffsetAngle turns them on when enabled process
         // parameters are loaded.
         m_bUseTargetSetting.Checked = false;

         ControlTop = m_bUseTargetSetting.Bottom + 2;
         m_ToolTip.SetToolTip(m_bUseTargetSetting, ResManager.GetString("ToolTip_UseTargetSettings"));

         // The target-setting group sits just below the checkbox, 2 pixels down.
         m_grTargetSetting.Location = new Point(ControlLeft, ControlTop);
         m_grTargetSetting.Text = InterfaceHelper.TextTargetsSettings;
         m_grTargetSetting.Width = I1;

         // Inner width for controls inside the group box: two more margins are removed.
         I1 -= 2 * ControlLeft; // motsvarar component dubbla bredd

         // Tab page 1 component target settings
         // 
         m_Offset = new NumericTextBoxArray { NumTextBoxes = 3 } ;
         //Placering inom gruppboxen avgör styrs av vänsterkant i boxen
         //Dessa styrs endast av höjden i gruppboxen.
         int TargetGroupBoxControlTop = 15;
         // Inside the group box, positions start at 15 pixels from the top so they clear the group
         // caption.
         m_Offset.Location = new Point(ControlLeft, TargetGroupBoxControlTop);
         m_Offset.Width = I1;
         m_Offset.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

         Vector3 Trans = AppSettings.Global.CreateDefaults.TargetOffset;
         // The stored default offset is in SI metres and is shown in the active length unit. For
         // example, 0.01 m is shown as 10 when the unit is millimetres.
         m_Offset[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Trans.x);
         m_Offset[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Trans.y);
         m_Offset[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Trans.z);
         m_Offset.LabelText = ResManager.GetString("Label_Text_OFFSET_XYZ") + " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";

         m_grTargetSetting.Controls.Add(m_Offset);

         TargetGroupBoxControlTop = m_Offset.Bottom + 4;

         m_Angle = new NumericTextBoxArray { NumTextBoxes = 3 };

         m_Angle.Location = new Point(ControlLeft, TargetGroupBoxControlTop);
         m_Angle.Width = I1;
         m_Angle.Anchor =  AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

         Vector3 Angle = AppSettings.Global.CreateDefaults.TargetAngle;
         // Default angles are stored in radians and shown in the active angle unit.
         m_Angle[0].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(Angle.x);
         m_Angle[1].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(Angle.y);
         m_Angle[2].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(Angle.z);
         m_Angle.LabelText = ResManager.GetString("Label_Text_ANGLE_XYS") + " (" + Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")";

         m_grTargetSetting.Controls.Add(m_Angle);

         // A 15-pixel gap separates the angle boxes from the approach checkbox.
         TargetGroupBoxControlTop =  m_Angle.Bottom + 15;

         //
         m_ModifyApproach.Location = new Point(ControlLeft, TargetGroupBoxControlTop);

         // Select as default
         m_ModifyApproach.Text = ResManager.GetString("Label_ModifyApproach") + ", " + ResManager.GetString("Label_Text_OFFSET_XYZ") + " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
         // Approach is checked by default. pvUpdateAppDepOffsetAngle later sets it from the chosen
         // parameters.
         m_ModifyApproach.Checked = true;
         m_ToolTip.SetToolTip(m_ModifyApproach, ResManager.GetString("Tooltip_AddApproach"));

         m_grTargetSetting.Controls.Add(m_ModifyApproach);


         m_ApproachDist = new NumericTextBoxArray();
         m_ApproachDist.Location = LocationNextControl(m_ModifyApproach, ControlLeft, 2);
         m_ApproachDist.Width = I1;
         m_ApproachDist.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
         m_ApproachDist.LabelText = ResManager.GetString("Label_ApproachOffset");
         m_ApproachDist.ShowLabel = false;
         m_ApproachDist.NumTextBoxes = 3;
         m_ApproachDist[0].Value = 0;
         m_ApproachDist[1].Value = 0;
         // The default approach is 0.05 m straight along z, shown as 50 in millimetres. The label
         // is hidden because the checkbox text already carries the caption and unit.
         m_ApproachDist[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(0.05);

         m_grTargetSetting.Controls.Add(m_ApproachDist);



         TargetGroupBoxControlTop = m_ApproachDist.Bottom;

         // The depart checkbox is moved 5 pixels up from the approach boxes' bottom to tighten the
         // spacing.
         m_ModifyDepart.Location = new Point(ControlLeft, TargetGroupBoxControlTop - 5);

         m_ModifyDepart.Text = ResManager.GetString("Label_ModifyDepart") + " , " + ResManager.GetString("Label_Text_OFFSET_XYZ") + " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
         m_ModifyDepart.Checked = true;
         m_ToolTip.SetToolTip(m_ModifyDepart, ResManager.GetString("Tooltip_AddDepart"));

         m_grTargetSetting.Controls.Add(m_DepartDist);

         //
         m_DepartDist = new NumericTextBoxArray();
         //

         m_DepartDist.Location = LocationNextControl(m_ModifyDepart, ControlLeft, 2);
         m_DepartDist.Width = I1;
         m_DepartDist.Anchor =  AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
         m_DepartDist.LabelText = ResManager.GetString("Label_DepartOffset");
         m_DepartDist.ShowLabel = false;
         m_DepartDist.NumTextBoxes = 3;
         m_DepartDist[0].Value = 0;
         m_DepartDist[1].Value = 0;
         // Same default as the approach: 0.05 m along z.
         m_DepartDist[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(0.05);

         m_grTargetSetting.Controls.Add(m_DepartDist);

         TargetGroupBoxControlTop = m_DepartDist.Bottom + 2;

         // The group's client height is shrunk to end 2 pixels below the depart boxes.
         m_grTargetSetting.ClientSize = new Size(m_grTargetSetting.ClientSize.Width, TargetGroupBoxControlTop);


//***** </tab page 1>
//******

//******
//***** <tab page 2>

         I1 = m_ImportPathSectionTabs.ClientSize.Width - 2 * ControlLeft;

         //Row 1 in tab page 2
         ControlTop = 4;
         m_lbDescription.Location = new Point(ControlLeft, ControlTop);
         m_lbDescription.Text = ResManager.GetString("Label_Description");

         ControlTop = ControlTop + m_lbDescription.Height;
         m_Description.Location = new Point(ControlLeft, ControlTop);
         // The description box has a fixed height of 50 pixels; only its width follows the tab.
         m_Description.Size = new Size(I1, 50);

         //Row 1 in tab page 2
         ControlTop = ControlTop + m_Description.Height + 4;
         m_lbExportedWithReference.Location = new Point(ControlLeft, ControlTop);
         m_lbExportedWithReference.Text = ResManager.GetString("Label_ExportedWithReferenceFrame"); 

         ControlTop = ControlTop + m_lbExportedWithReference.Height;
         m_ExportedWithReference.Location = new Point(ControlLeft, ControlTop);
         m_ExportedWithReference.Width = I1;

         //Row 3 in tab page 2
         ControlTop = ControlTop + m_ExportedWithReference.Height + 8;
         // The import-reference combo sits below the exported-reference text, 8 pixels lower, so
         // the file's original reference and the user's choice are shown together.
         m_lbImportReference.Location = new Point(ControlLeft, ControlTop);
         m_lbImportReference.Text = ResManager.GetString("Label_ImportReferenceFrame"); 

         ControlTop = ControlTop + m_lbImportReference.Height;
         m_ImportReference.Location = new Point(ControlLeft, ControlTop);
         m_ImportReference.Width = I1;

         //Row 4 in tab page 2
         ControlTop = ControlTop + m_ImportReference.Height + 4;
         m_CreateNewProgramData.Location = new Point(ControlLeft, ControlTop);
         m_CreateNewProgramData.Text = ResManager.GetString("Label_CreateNewProgramData");

         //Row 5 in tab page 2
         ControlTop = ControlTop + m_CreateNewProgramData.Height + 4;
         // The data-input group holds the display-frame combo and the point slots. EnableDataInput
         // shows and hides it.
         m_DataInput.Location = new Point(ControlLeft, ControlTop);
         m_DataInput.Text = InterfaceHelper.TextDataInput;
         m_DataInput.Width = I1;
         // Inner width for the reference combo and point slots inside the group.
         I1 = I1 - 2 * ControlLeft; // motsvarar group component dubbla bredd

         // Group Component 
         //
         m_lbRefCoordSystem.Location = new Point(ControlLeft, 16);
         m_lbRefCoordSystem.Text = ResManager.GetString("Label_Text_REFERENCE");

         m_RefCoordSystem.Location = LocationNextControl(m_lbRefCoordSystem, ControlLeft, 0);
         m_RefCoordSystem.Width = I1;

         // Row 2 in group component
         ControlTop = m_RefCoordSystem.Bottom + 4;

         //
         // Add View QuantityDropDown
         //
         for (int I = 0; I < posInputs.Length; I++)
         {
            // Each slot gets its array position as its Index. SelectNexPosInputControl and the
            // second index of posInputData both depend on this identity.
            posInputs[I] = new PosInput(I);

            posInputs[I].Location = new Point(ControlLeft, ControlTop);
            posInputs[I].Width = I1;
            // Slots are stacked 4 pixels apart; pvActivateManualStartRefInput later restacks only
            // the active ones with 2-pixel gaps.
            ControlTop = posInputs[I].Top + posInputs[I].Height + 4;
            posInputs[I].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_DataInput.Controls.Add(posInputs[I]);

            // Both events are raised by the slot itself: selecting a slot and editing its values
            // re-run validation through the handlers below.
            posInputs[I].SelectPosInput += PosInput_SelectPosInput;
            posInputs[I].ValueChanged += PosInput_ValueChanged;
            posInputs[I].Visible = false;
         }

         // The group is sized to hold all five slots for now; activation resizes it to the active
         // ones.
         m_DataInput.ClientSize = new Size(m_DataInput.ClientSize.Width, ControlTop + 4);

         // posInputData must exist before any activation passes its cells to the slots.
         // refCoordSys must exist before UpdateDataInputRefCoordSystem clears its items.
         pvInitializePosInputData();
         pvInitializeRefSystem();

         // Registers the two buttons with InterfaceHelper under the Cancel and OK button types.
         InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, -1);
         InterfaceHelper.DefineButton(this, m_OK, (int)eInterfaceButtonType.OK, -1);

         // The selection handler is attached only after the layout is finished, and the graphical
         // frame of the reference combo is then hidden.
         m_RefCoordSystem.SelectionChanged += m_RefCoordSystem_SelectionChanged;
         m_RefCoordSystem.ShowGraphicalFrame = false;

         m_ToolTip.SetToolTip(m_CreateNewProgramData, ResManager.GetString("ToolTip_ImportPath_CreateNewProgramData"));
         m_ToolTip.SetToolTip(m_ImportReference, ResManager.GetString("ToolTip_ImportPath_ImportReference"));
      
		
      // Docks the control to the top of its container.
      Dock = DockStyle.Top;

      ResumeLayout();
		}

      //
      private Point LocationNextControl(
            Control cntrl, 
            int Left, 
            int Spacing)
		{
			// Returns a point at the given left edge and Spacing pixels below the control's
			// bottom. For example, Bottom 40 with spacing 4 gives (Left, 44).
			return new Point(Left, 
               cntrl.Bottom + Spacing);
		}

      private void SetThemedBackColorForTabs()
      {
         // Per-theme tab background colours. Silver keeps the existing colour, and a theme not
         // listed leaves the tabs unchanged.
         switch (UIEnvironment.VisualStyle.Theme)
         {
            case Theme.Blue:
                  m_tabPage1.BackColor = Color.FromArgb(213, 228, 242);
                  m_tabPage2.BackColor = Color.FromArgb(213, 228, 242);
               break;
            case Theme.Silver:
               break;
            case Theme.SilverDarkFont:
                  m_tabPage1.BackColor = Color.FromArgb(238, 238, 244);
                  m_tabPage2.BackColor = Color.FromArgb(238, 238, 244);
               break;
            case Theme.Dark:
                  m_tabPage1.BackColor = Color.FromArgb(235, 235, 235);
                  m_tabPage2.BackColor = Color.FromArgb(235, 235, 235);
               break;
         }
      }


      // ******************

      public void ActivateControl(ItemListView View, PpPathFile PpPath)
      {
         // Without a path file and its XML description nothing is bound, and the control keeps
         // whatever state it had before.
         if (PpPath == null)
            return;

         if (PpPath.XmlRapidDescription == null)
            return;

         // Handlers stay inert until the end of this method, so the list rebuilds below do not
         // trigger selection logic.
         _ControlActivated = false;
         this.SuspendLayout();

         // The task is found through the view's controller and task indices in the active station.
         Station Station = (Station)Project.ActiveProject;
         _Task = Station.Irc5Controllers[View.ControllerIndex].Tasks[View.TaskIndex];
         new LgTask(_Task);
         _PathFile = PpPath;
         RsData = View.RsData;

         // The window text names the item after which the import is inserted.
         Text = UserControlHeader + " " + InterfaceHelper.TextAfter + ": " + View.ActivePathItem.ItemNameWithID;

         // A process section description makes this a template import. The first motion type then
         // comes from that description instead of from the first process segment.
         if (_PathFile.XmlRapidDescription.ProcessSectionDescription != null)
         {
            // Import as template section 
            _isImportPathAsTemplate = true;

            if (_PathFile.XmlRapidDescription.ProcessSectionDescription.MotionTypeFirstSegment == (int)MotionType.Joint)
               m_activeManualInputType = e_FirstTargetType.Linear;
            else
               m_activeManualInputType = e_FirstTargetType.Circular;

            // A template import always uses the default program data handling, so the checkbox
            // cannot be changed.
            m_CreateNewProgramData.Enabled = false;
         }
         else
         {
            //Import as a standard path
            _isImportPathAsTemplate = false;

            if (_PathFile.XmlRapidDescription.MotionTypeFirstProcessSegment == (int)MotionType.Joint)
               m_activeManualInputType = e_FirstTargetType.Linear;
            else
               m_activeManualInputType = e_FirstTargetType.Circular;

            m_CreateNewProgramData.Enabled = true;
         }

         // Picking is switched off first. The graphic control fetched next must be set before
         // EnableDataInput runs in UpdateReferenceInputChoices, because EnableDataInput sets its
         // cursor.
         DisableGraphicPick();
         m_GraphicControl = GraphicHelper.GetGraphicControl();

         PathItem ActivePathItem = View.ActivePathItem;
         LgPath ActiveRsPath = new LgPath(ActivePathItem.PathProcedure);
         // The station's active task gets the item's procedure as its active path procedure before
         // the lists are filled.
         Station.ActiveTask.ActivePathProcedure = ActivePathItem.PathProcedure;
         // Runs after _isImportPathAsTemplate is set, because that flag decides whether the lists
         // get an empty first entry.
         UpdateToolAndWorkObjectList(View);

         if (_isImportPathAsTemplate)
         {
            // Suggests a seam name for the next seam after the active instruction.
            m_SeamName.Text =  ActiveRsPath.GetSeamNameNextSeam(ActivePathItem.InstructionIndex);
            m_lbSeamName.Visible = true;
            m_SeamName.Visible = true;
            
            // Reads the process name from the process section description, so it is called only
            // for template imports.
            UpdateProcessTemplates(View);
            m_ActiveProcess.Visible = true;
            m_lbActiveProcess.Visible = true;
            m_ShowProcInfo.Visible = true;
            m_bUseTargetSetting.Visible = true;
            m_grTargetSetting.Visible = true;
            // The group's enabled state is copied from the checkbox here, because
            // UseTargetSetting_CheckChanged ignores changes while _ControlActivated is false.
            if (m_bUseTargetSetting.Checked)
               m_grTargetSetting.Enabled = true;
            else
                m_grTargetSetting.Enabled = false;
         }
         else
         {
            // A standard import shows none of the seam, process or target-setting controls.
            m_lbSeamName.Visible = false;
            m_SeamName.Visible = false;
            m_lbActiveProcess.Visible = false;
            m_ActiveProcess.Visible = false;
            m_ShowProcInfo.Visible = false;
            m_bUseTargetSetting.Visible = false;
            m_grTargetSetting.Visible = false;
         }

         m_Description.Text = _PathFile.XmlRapidDescription.Description;
         m_ExportedWithReference.Text = _PathFile.XmlRapidDescription.ReferenceName;
         // The CheckedChanged handler of this box is not guarded by _ControlActivated. If the box
         // was unchecked, setting it here runs that handler before the reference list below is
         // rebuilt.
         m_CreateNewProgramData.Checked = true;

         // Builds the import-reference list and may enable manual input, which hands the
         // refCoordSys object to the slots. The next call then refills that same object's items.
         UpdateReferenceInputChoices();
         UpdateDataInputRefCoordSystem();

         // Handlers become active only after every list has its final selection.
         _ControlActivated = true;
         this.ResumeLayout();
      }

      public override void DeactivateControl()
      {
         // The base class is deactivated first, then the references held by this control are
         // cleared, then the point inputs are reset and picking is turned off.
         base.DeactivateControl();

         _Task = null;
         _PathFile = null;
         _ProcessesNode = null;

         DeactivateDataInputControl();
      }

      public override void TemporaryShowOrHideControl(bool showOrHide)
      {
         // Forwards the temporary show or hide to every slot, then to the base class.
         for (int I = 0; I < posInputs.Length; I++)
         {
            PosInput pprs = posInputs[I];

            if (pprs != null)
               pprs.TemporaryShowControl(showOrHide);
         }

         base.TemporaryShowOrHideControl(showOrHide);
      }

      /// <summary>
      /// Null before ActivateControl and after DeactivateControl. OnFinished reads it before it
      /// deactivates the control.
      /// </summary>
      public PpPathFile ActivePathFile
      {
         get { return _PathFile; }
      }

      public Boolean CreateNewProgramData
      {
         // When true, imported data is created as new program data. Generic menudata and partdata
         // ignore this value.
         get { return m_CreateNewProgramData.Checked; }
      }

      public Boolean IsProcessSection
      {
         get { return _isImportPathAsTemplate; }
      }

      /// <summary>
      /// Returns the selected template as a Process, or null when nothing is selected.
      /// </summary>
      public Process SelectedProcess
      {
         get { return (Process) m_ActiveProcess.SelectedItem; }
      }

      public string SeamName
      {
         get { return m_SeamName.Text; }
      }

      public RsToolData SelectedToolData
      {
         // Matches the combo text against the tool declarations of the RsData task. With no match,
         // including the empty first entry, it falls back to the task's active tool.
         get
         {
            LgTask LgTask = new LgTask(RsData);
            foreach (RsToolData TD in LgTask.Task.FindDataDeclarationsByType(typeof(RsToolData)))
            {
               if (TD.Name == (string)m_ToolData.SelectedItem)
                  return TD;
            }
            return LgTask.Task.ActiveTool;
         }
      }

      // ****

      public void DeactivateDataInputControl()
      {
         // Switches picking off and resets every slot, whether or not it was active.
         DisableGraphicPick();

         for (int I = 0; I < posInputs.Length; I++)
         {
            posInputs[I].ResetControl();
         }
      }

      public string ToolName
      {
         // Returns the selected tool name only if such a declaration exists, and otherwise an
         // empty string. pvDataIsValidInTask treats an empty string as no tool chosen.
         get
         {
            LgTask LgTask = new LgTask(RsData);
            foreach (RsToolData TD in LgTask.Task.FindDataDeclarationsByType(typeof(RsToolData)))
            {
               if (TD.Name == (string)m_ToolData.SelectedItem)
                  return TD.Name;
            }
            return "";
         }
      }

      public RsWorkObject SelectedWorkObject
      {
         // Work object counterpart of SelectedToolData: it looks up by the combo text and falls
         // back to the task's active work object.
         get
         {
            LgTask LgTask = new LgTask(RsData);
            foreach (RsWorkObject WO in LgTask.Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
               if (WO.Name == (string)m_WObjData.SelectedItem)
                  return WO;
            }
            return LgTask.Task.ActiveWorkObject;
         }
      }

      public string WorkObjectName
      {
         // Empty for the blank entry or an unknown name, which makes pvDataIsValidInTask check the
         // file's work objects.
         get
         {
            LgTask LgTask = new LgTask(RsData);
            foreach (RsWorkObject WO in LgTask.Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
               if (WO.Name == (string)m_WObjData.SelectedItem)
                  return WO.Name;
            }
            return "";
         }
      }

      // *****

      public Matrix4 Reference
      {
         get
         {
            // Indices 0 to 2 follow the order in which UpdateReferenceInputChoices adds World,
            // robot base and UCS. These frames are null before that method has run.
            if (m_ImportReference.SelectedIndex == 0)
               return inputWorldRefCoordSys.Transform.GlobalMatrix;
            if (m_ImportReference.SelectedIndex == 1)
               return inputRobotBase.Transform.GlobalMatrix;
            if (m_ImportReference.SelectedIndex == 2)
               return inputUcsRefCoordSys.Transform.GlobalMatrix;
            // Index 3 is the manual-input entry, so this branch returns the frame built from the
            // picked points; indices 0-2 are handled above. Work object names start at index 4 in
            // the combo list.
            if (m_ImportReference.SelectedIndex <= 3)
               return  _manualInputRefFrame;
            
            // Entries from index 4 on are work object names, so the selected text is matched
            // against the task's work object declarations.
            LgTask _Task = new LgTask(this._Task);
            // This lookup searches the task bound in ActivateControl (_Task), not the RsData task
            // used by the tool and work object properties.
            foreach (RsWorkObject RP in _Task.Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
               if (RP.Name == m_ImportReference.SelectedItem.ToString())
                  return RP.ObjectFrame.GlobalMatrix;
            }
            // If no work object matches the selected name, the import falls back to a
            // default-constructed matrix.
            return new Matrix4(new Vector3(), new Vector3());
         }
      }


      public override void OnFinished()
      {
         // The base implementation runs first. The import only proceeds while the view still has
         // an active path item.
         base.OnFinished();

         if (_itemLists.ActiveView.ActivePathItem != null)
         {
            Station Station = (Station)Project.ActiveProject;
            // The target task is resolved again from the view's indices rather than reusing _Task.
            RsTask Task = Station.Irc5Controllers[_itemLists.ActiveView.ControllerIndex].Tasks[_itemLists.ActiveView.TaskIndex];

            bool UseParam = false;

            PpXmlRapidDescription XmlRapidDesc = ActivePathFile.XmlRapidDescription;
            ArrayList MessageList = new ArrayList();
            MessageList.Add(ResManager.GetString("MSG_NotAbleToImport"));
            MessageList.Add(ResManager.GetString("MSG_FollowingTemplatesAreMissing"));
            // AllTemplatesPresent appends the name of each missing template to the list and
            // returns false. The user is then told and the import stops before anything is
            // created.
            if (!XmlRapidDesc.AllTemplatesPresent(Task, MessageList))
            {
               MessageList.Add(" ");
               MessageList.Add(ResManager.GetString("MSG_AddMissingTemplatesAndTryToImportAgain"));
               new UserMessage(Task.Name + " " + ResManager.GetString("PathView_Import_PathSection"), MessageList);
               return;
            }


            // A fresh list collects the service paths that the import will create automatically.
            MessageList = new ArrayList();
            MessageList.Add(ResManager.GetString("MSG_PathWillBeCreatedAutomatically"));
            MessageList.Add(ResManager.GetString("MSG_AndAddToServiceNode"));
            MessageList.Add(" ");

            // When service paths will be created, the user is asked to confirm, and Cancel aborts
            // before any change.
            if (XmlRapidDesc.ServicePathsToCreate(Task, MessageList))
            {
               MessageList.Add(" ");
               MessageList.Add(ResManager.GetString("MSG_PressCancelToAbortImport"));
               string Message = string.Empty;
               for (int I = 0; I < MessageList.Count; I++)
                  Message = Message + MessageList[I] + "\r\n";

               // The messages are joined with CRLF line breaks into one box, and only the OK
               // button continues.
               if (MessageBox.Show(Message,
                  Task.Name + " " + ResManager.GetString("PathView_Import_PathSection"),
                  MessageBoxButtons.OKCancel,
                  MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                  return;
            }

            RsInstruction TempInstruction = null;

            // The active task, procedure, tool and work object are all switched before importing.
            // The tool and work object come from the combo selections, resolved through RsData.
            Station.ActiveTask = Task;

            PathItem Item = _itemLists.ActiveView.ActivePathItem;

            Station.ActiveTask.ActivePathProcedure = Item.PathProcedure;
            Station.ActiveTask.ActiveTool = SelectedToolData;
            Station.ActiveTask.ActiveWorkObject = SelectedWorkObject;
           
            // A path divider item has no instruction of its own to anchor to. With an empty
            // procedure the anchor stays null.
            if (Item.ItemType == (int)PathItem.eType.PathDivider)
            {
               if (Station.ActiveTask.ActivePathProcedure.Instructions.Count > 0)
               {
                  // A copy of the first instruction is inserted next to it so the import has an
                  // anchor instruction. UseParam records that this extra copy must be removed
                  // again afterwards.
                  TempInstruction = Station.ActiveTask.ActivePathProcedure.Instructions[0];
                  RsInstruction NewTempInstruction = (RsInstruction)TempInstruction.Copy();
                  Station.ActiveTask.ActivePathProcedure.Instructions.Add(NewTempInstruction, TempInstruction);
                  UseParam = true;
               }
               else
               {
                  TempInstruction = null;
               }
            }
            else
            {
               // For a non-path item, the import is anchored at the instruction that the active
               // item points to.
               TempInstruction = Station.ActiveTask.ActivePathProcedure.Instructions[_itemLists.ActiveView.ActivePathItem.InstructionIndex];
            }

            // LastIndex starts at the view's active index, is advanced through ref by the import,
            // and is then used to refresh the list.
            int LastIndex = _itemLists.ActiveView.ActiveIndex;

            // The returned instruction is not used here. Failures are logged inside
            // ImportPathSections and the flow continues.
            ImportPathSections(Station.ActiveTask.ActivePathProcedure, TempInstruction, ref LastIndex);

            // Deactivation clears _PathFile, so nothing after this point may read ActivePathFile.
            DeactivateControl();

            // This removes the temporary copy inserted above. It assumes the copy is still at
            // index 0 after the import.
            if (UseParam)
            {
               RsInstruction RemoveInstruction = Station.ActiveTask.ActivePathProcedure.Instructions[0];
               Station.ActiveTask.ActivePathProcedure.Instructions.Remove(RemoveInstruction);
            }

            // The item list is refreshed at the index reached by the import.
            _itemLists.ActiveView.RefreshItemList(LastIndex, false);
         }
      }

      /// <summary>
      /// Imports in a fixed order: generic data, the B then A called procedures as blank setup or
      /// service paths filled from the file, and finally the main procedure at InstBefore. It
      /// returns the instruction from the last AddInstructionsFromPathFile call, InstBefore if the
      /// main list is empty, or null on an exception.
      /// </summary>
      private RsInstruction ImportPathSections(RsPathProcedure Path, RsInstruction InstBefore, ref int LastIndex)
      {
         try
         {
            // The reference frame is read once before any data is created, so every instruction in
            // this import uses the same frame.
            Matrix4 Ref = Reference;

            RsInstruction RetInstBefore = InstBefore;

            PpPathFile PpPath = ActivePathFile;
            PpXmlRapidDescription PpXmlRapid = PpPath.XmlRapidDescription;
            // All data creation and path validation targets the task that owns the destination
            // procedure.
            LgTask LgPathnTask = new LgTask((RsTask)Path.Parent);

            // ****
            //
            // GenericData  
            //
            // ****
            if (PpXmlRapid.GenericDataDescriptions != null)
            {
               // One creator is shared by all generic data items in the file.
               CreateGenericData _Data = new CreateGenericData(LgPathnTask.Task);

               for (int I = 0; I < PpXmlRapid.GenericDataDescriptions.List.Count; I++)
               {
                  // The checkbox value is read for each item so that the type overrides below only
                  // affect that item.
                  bool createNewProgramData = CreateNewProgramData;
                  // Menudata and partdata are always created without new program data, whatever
                  // the checkbox says.
                  if (PpXmlRapid.GenericDataDescriptions.List[I].DataType.ToLower() == "menudata")
                     createNewProgramData = false;

                  if (PpXmlRapid.GenericDataDescriptions.List[I].DataType.ToLower() == "partdata")
                     createNewProgramData = false;

                  // Each description is created with the file's RAPID names; the second argument
                  // is passed as false for every item.
                  _Data.CreateNew(
                     PpXmlRapid.GenericDataDescriptions.List[I], 
                     false, 
                     PpPath.RapidNames, 
                     createNewProgramData);
               }
            }

            // ****
            //
            // Loopa igenom alla callseq, men tag endast med den som heter MOTIONSETUP och SERVICEPROGRAM 
            // om riktningen för pathen är normal(A). Är Path reverserad(B) skall bara den första med namnet
            // MOTIONSERVICE används.
            //
            // ****

            if (PpXmlRapid.CalledProcedureDescriptionsB != null)
            {
               // Counter passed by ref into every AddInstructionsFromPathFile call of this loop.
               // It starts at 0 and is shared by all B procedures.
               int ProcedeureLastInstructionIndex = 0;

               // Browser nodes that receive the new service and setup path nodes for the active
               // controller and task.
               PpBrowser Browser = (PpBrowser)MainClass.BrowserToolWindow.Control;
               TreeNode ServiceCyclesNode = Browser.GetServiceCyclesNode(_itemLists.ActiveView.ControllerIndex, _itemLists.ActiveView.TaskIndex);
               TreeNode SetupCyclesNode = Browser.GetSetupCyclesNode(_itemLists.ActiveView.ControllerIndex, _itemLists.ActiveView.TaskIndex);

               foreach (PpProcedureDescription PPD in PpXmlRapid.CalledProcedureDescriptionsB)
               {
                  // Only descriptions marked as a complete path whose name passes IsValidPathName
                  // for the module are created. Any other description is skipped without a
                  // message.
                  if (PPD.IsCompletePath && 
                     LgPathnTask.IsValidPathName(string.Empty, PPD.ProcName, PPD.ModuleName))
                  {
                     // Setup and service procedures are imported with a default-constructed
                     // transform rather than the chosen import reference.
                     Matrix4 Transform = new Matrix4(new Vector3(), new Vector3());
                     // Service-cycle descriptions go under the service node, and every other type
                     // is added as a setup cycle.
                     if (PPD.PathType == NodeBase.ENodeType.ServiceCycle)
                        AddBlankSetUpOrServicePath(LgPathnTask.Task, ServiceCyclesNode, PPD.ProcName, PPD.ModuleName, NodeBase.ENodeType.ServiceCycle);
                     else
                        AddBlankSetUpOrServicePath(LgPathnTask.Task, SetupCyclesNode, PPD.ProcName, PPD.ModuleName, NodeBase.ENodeType.SetupCycle);

                     // Looks up the blank procedure just added, by its name.
                     RsPathProcedure SetUpPath = LgPathnTask.FindPathProcedure(PPD.ProcName);

                     // This tests the instruction count of the main procedure description, not of
                     // PPD. If the main section is empty, no setup or service instructions are
                     // added.
                     if (((PpPath.XmlRapidDescription.ProcedureDescriptions[0].InstructionList.Count > 0))
                         && (SetUpPath != null))
                     {
                        LgPath SetUpPathLgPath = new LgPath(SetUpPath);
                        // Empty tool and work object names, no anchor instruction, and the
                        // checkbox value for program data; the last argument is false.
                        SetUpPathLgPath.AddInstructionsFromPathFile(PPD, string.Empty, string.Empty, Transform, PpPath.RapidNames, null, ref ProcedeureLastInstructionIndex, CreateNewProgramData, false);
                     }
                  }
               }
            }

            // Loopa igenom alla callseq, men tag endast med den som heter MOTIONSETUP och SERVICEPROGRAM 
            // om riktningen för pathen är normal(A). Är Path reverserad(B) skall bara den första med namnet
            // MOTIONSERVICE används.

            if (PpXmlRapid.CalledProcedureDescriptionsA != null)
            {

               // Same steps as the B loop, with its own counter that again starts at 0.
               int ProcedeureLastInstructionIndex = 0;

               PpBrowser Browser = (PpBrowser)MainClass.BrowserToolWindow.Control;
               TreeNode ServiceCyclesNode = Browser.GetServiceCyclesNode(_itemLists.ActiveView.ControllerIndex, _itemLists.ActiveView.TaskIndex);
               TreeNode SetupCyclesNode = Browser.GetSetupCyclesNode(_itemLists.ActiveView.ControllerIndex, _itemLists.ActiveView.TaskIndex);

               // Descriptions in list A are handled exactly like those in list B.
               foreach (PpProcedureDescription PPD in PpXmlRapid.CalledProcedureDescriptionsA)
               {
                  if (PPD.IsCompletePath &&
                     LgPathnTask.IsValidPathName(string.Empty, PPD.ProcName, PPD.ModuleName))
                  {
                     Matrix4 Transform = new Matrix4(new Vector3(), new Vector3());
                     if (PPD.PathType == NodeBase.ENodeType.ServiceCycle)
                        AddBlankSetUpOrServicePath(LgPathnTask.Task, ServiceCyclesNode, PPD.ProcName, PPD.ModuleName, NodeBase.ENodeType.ServiceCycle);
                     else
                        AddBlankSetUpOrServicePath(LgPathnTask.Task, SetupCyclesNode, PPD.ProcName, PPD.ModuleName, NodeBase.ENodeType.SetupCycle);

                     RsPathProcedure SetUpPath = LgPathnTask.FindPathProcedure(PPD.ProcName);

                     if (((PpPath.XmlRapidDescription.ProcedureDescriptions[0].InstructionList.Count > 0))
                         && (SetUpPath != null))
                     {
                        LgPath SetUpPathLgPath = new LgPath(SetUpPath);
                        SetUpPathLgPath.AddInstructionsFromPathFile(PPD, string.Empty, string.Empty, Transform, PpPath.RapidNames, null, ref ProcedeureLastInstructionIndex, CreateNewProgramData, false);
                     }
                  }
               }
            }

            // ****
            //
            // Hantera pathdata
            //
            // ****

            if (IsProcessSection)
            {
               // A template import inserts the main instructions with the selected process and the
               // configuration at the insert position.
               Process RsProcess = SelectedProcess;
               PpProcessSectionDescription PpProcDescr = PpPath.XmlRapidDescription.ProcessSectionDescription;
               // The robot configuration is taken at the insert position before LastIndex is
               // advanced by the import.
               RobotConfiguration UseSettings = _itemLists.ActiveView.GetConfigSetting(LastIndex);
               if (PpXmlRapid.ProcedureDescriptions[0].InstructionList.Count > 0)
               {
                  LgPath LgPath = new LgPath(Path);
                  // The template variant passes true and the robot configuration in addition to
                  // the arguments of the standard variant. It advances LastIndex through ref.
                  RetInstBefore = LgPath.AddInstructionsFromPathFile(
                                    PpXmlRapid.ProcedureDescriptions[0], 
                                    ToolName, 
                                    WorkObjectName, 
                                    Ref, 
                                    PpPath.RapidNames, 
                                    InstBefore, 
                                    ref LastIndex, 
                                    true, 
                                    UseSettings, 
                                    CreateNewProgramData,false);
               }
            }
            else
            {
               if (PpXmlRapid.ProcedureDescriptions[0].InstructionList.Count > 0)
               {
                  LgPath LgPath = new LgPath(Path);
                  // The standard variant uses the selected tool and work object names, the
                  // reference frame, and the checkbox value for program data.
                  RetInstBefore = LgPath.AddInstructionsFromPathFile(
                                   PpXmlRapid.ProcedureDescriptions[0], 
                                   ToolName, 
                                   WorkObjectName,
                                   Ref,
                                   PpPath.RapidNames,
                                   InstBefore,
                                   ref LastIndex,
                                   CreateNewProgramData,false);
               }
            }

            return RetInstBefore;
         }
         catch (System.Exception e)
         {
            // On any failure the error is logged and null is returned. Data created before the
            // failure stays in the task.
            MainClass.OutputLog(LogMessageSeverity.Error, "ImportPathSections", e.ToString());
            return null;
         }
      }

      /// <summary>
      /// Creates an empty path procedure in the task and adds a browser node for it under the given
      /// setup or service node. The parent node's Tag must be a NodeBase, because its controller,
      /// task and view indices are copied to the new node.
      /// </summary>
      private static void AddBlankSetUpOrServicePath(RsTask Task, TreeNode SetUpOrServiceCyclesNode, string PathName, string ModuleName, NodeBase.ENodeType NewNodeType)
      {
         NodeBase NodeData = (NodeBase) SetUpOrServiceCyclesNode.Tag;

         Station Station = (Station)Project.ActiveProject;
         LgTask LgTask = new LgTask(Task);

         // The procedure is added to the task before its node is built, so the node refers to a
         // procedure that already belongs to the task.
         RsPathProcedure RsPathProcedure = new RsPathProcedure(PathName);
         LgTask.Task.PathProcedures.Add(RsPathProcedure);
         // The stored procedure count is updated right after adding the procedure, before the
         // browser node is created.
         LgTask.StorePathProceduresCount();

         // 
         // Create Path Tree node and add it to the browser
         // 
         NodePath PathNodeData = new NodePath(NewNodeType, NodeData.ControllerIndex, NodeData.TaskIndex, NodeData.PathViewListIndex, RsPathProcedure);
         PathNodeData.NodeText = RsPathProcedure.Name;
         TreeNode PathNode = new TreeNode(PathNodeData.NodeText);
         // The tree node is updated from its data before the data is attached as Tag and the node
         // is added under the parent.
         PathNodeData.UpdateTreeNode(PathNode, false);
         PathNode.Tag = PathNodeData;
         SetUpOrServiceCyclesNode.Nodes.Add(PathNode);

         LgPath LgPath = new LgPath(RsPathProcedure);
         // New paths take the task's path colour.
         LgPath.Color = LgTask.PathColor;

         // An empty module name means the default module is assigned through the tree node.
         if (ModuleName == string.Empty)
            LgTask.SetDefaultModuleName(PathNode);
         else
            RsPathProcedure.ModuleName = ModuleName;
      }

      /// <summary>
      /// Called only from pvAllDataEntered after every active slot has passed validation. Slot 2
      /// always supplies the base-plate face normal. The linear case reads slots 0 and 1, and the
      /// circular case reads slots 0, 1 and 3.
      /// </summary>
      private Matrix4 getManualInputRefFrame()
      {
         // GeometryPositions is rebuilt on every call, so it only holds the frames from the latest
         // picks.
         GeometryPositions.Clear();

         // *****
         //
         // Avgör om typen som inläses skall vara Linje eller Cirkular
         //
         // *****
         if (m_activeManualInputType == e_FirstTargetType.Linear)
         {
            // The sign tells which side of the start-to-end line the base-plate point lies on.
            // Offset and AngleXYS use it to mirror their values.
            _TargetRotSign = CalcAngleSign(posInputs[0].Position, posInputs[1].Position, posInputs[2].Position, posInputs[2].FaceNormal);

            // The linear case uses two frames: start pointing to end, then end pointing back to
            // start. Both share the base-plate normal.
            GeometryPositions.Add(
               new Frames(
                  posInputs[0].Position,
                  posInputs[1].Position,
                  posInputs[2].FaceNormal,
                  (int)PositionData.eCalcMethod.FirstSegment,
                  (int)LgTarget.e_InstructionType.ProcStart,
                  (int)MotionType.Joint,
                  false));

            // The end frame looks back at the start and is marked as the last segment and the
            // process end.
            GeometryPositions.Add(
               new Frames(
                  posInputs[1].Position,
                  posInputs[0].Position,
                  posInputs[2].FaceNormal,
                  (int)PositionData.eCalcMethod.LastSegment,
                  (int)LgTarget.e_InstructionType.ProcEnd,
                  (int)MotionType.Joint,
                  false));
         }
         else
         {
            //Avgör om roteringen av Cirkeln är positiv eller negativ med avseende på vinklarna
            _TargetRotSign = CalcAngleSign(posInputs[0].Position, posInputs[1].Position, posInputs[2].Position, posInputs[2].FaceNormal);

            // Circular start frame: from the start point toward the circle point, marked as the
            // first segment and process start.
            GeometryPositions.Add(
               new Frames(
                  posInputs[0].Position,
                  posInputs[1].Position,
                  posInputs[2].FaceNormal,
                  (int)PositionData.eCalcMethod.FirstSegment,
                  (int)LgTarget.e_InstructionType.ProcStart,
                  (int)MotionType.Joint,
                  false));

            // The middle frame is the circle point, built from start, circle point and end.
            GeometryPositions.Add(
               new Frames(
                  posInputs[1].Position,
                  posInputs[0].Position,
                  posInputs[3].Position,
                  posInputs[2].FaceNormal,
                  64,
                  (int)MotionType.Circular,
                  true));

            // Circular end frame: from the end point back toward the circle point, marked as the
            // last segment with circular motion.
            GeometryPositions.Add(
               new Frames(
                  posInputs[3].Position,
                  posInputs[1].Position,
                  posInputs[2].FaceNormal,
                  (int)PositionData.eCalcMethod.LastSegment,
                  (int)LgTarget.e_InstructionType.ProcEnd,
                  (int)MotionType.Circular,
                  false));

            // For the circular case the frames are passed through the path math. Any reference
            // frame it reports as modified replaces the stored frame at the same index.
            LgPathMath RsPath = new LgPathMath(GeometryPositions, 1);
            // Path vectors are updated before the reference frames, and the reference frames are
            // read in the loop below.
            RsPath.UpdatePathVectors();
            RsPath.UpdateRefFrames();

            // The loop relies on RefFrameDatas having the same order and count as
            // GeometryPositions.
            for (int i = 0; i < RsPath.RefFrameDatas.Count; i++)
            {
               RefFrameData ReFrame = (RefFrameData)RsPath.RefFrameDatas[i];

               if (ReFrame.Modified)
               {
                     // The frame entry is read, given the new matrix, and stored back at the same
                     // index.
                     Frames FramePos = GeometryPositions[i];
                     FramePos.Frame = ReFrame.RefMatrix;
                     GeometryPositions[i] = FramePos;

               }
            }
         }

         // The returned reference is always the frame at the first picked point.
         return GeometryPositions[0].Frame;
      }

      /// <summary>
      /// Gets or sets the use of Target setting when a new process template are selected.
      /// </summary>
      public bool UseTargetSettings
      {
         // Setting this raises the checkbox's CheckedChanged, which enables or disables the group
         // once the control is active.
         set { m_bUseTargetSetting.Checked = value; }
         get { return m_bUseTargetSetting.Checked; }
      }

      /// <summary>
      /// Gets or sets the use of approach point adjustment.
      /// <remarks>Only valid when "UseTargetSettings" is "true"</remarks>
      /// </summary>
      public bool ModifyApproach
      {
         // Setting this only changes the checkbox; the offset boxes' enabled state is set by
         // pvUpdateAppDepOffsetAngle.
         set { m_ModifyApproach.Checked = value; }
         get { return m_ModifyApproach.Checked; }
      }

      /// <summary>
      /// Gets or sets the use of depart point adjustment.
      /// <remarks>Only valid when "UseTargetSettings" is "true"</remarks>
      /// </summary>
      public bool ModifyDepart
      {
         set { m_ModifyDepart.Checked = value; }
         get { return m_ModifyDepart.Checked; }
      }

      /// <summary>
      /// Gets the distance used in the approach point adjustment
      /// <remarks>Only valid when "UseTargetSettings" is "true"</remarks>
      /// </summary>
      public Vector3 ApproachOffset
      {
         get
         {
            // When approach is unchecked, a zero offset is returned, so callers cannot tell
            // "disabled" apart from an approach of 0,0,0.
            if (m_ModifyApproach.Checked == true)
               return new Vector3(
                  Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachDist[0].Value),
                  Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachDist[1].Value),
                  Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachDist[2].Value));
            return new Vector3(0, 0, 0);
         }
      }

      /// <summary>
      /// Gets the distance used in the depart point adjustment
      /// <remarks>Only valid when "UseTargetSettings" is "true"</remarks>
      /// </summary>
      public Vector3 DepartOffset
      {
         get
         {
            // Same rule as ApproachOffset for the depart boxes. For example, a z of 50 in
            // millimetres with depart checked gives (0, 0, 0.05).
            if (m_ModifyDepart.Checked == true)
               return new Vector3(
                  Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartDist[0].Value),
                  Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartDist[1].Value),
                  Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartDist[2].Value));
            return new Vector3(0, 0, 0);
         }
      }

      /// <summary>
      /// Uses the _TargetRotSign from the last successful manual validation. For imports without
      /// manual input it keeps whatever value was computed before, initially 1.
      /// </summary>
      public Vector3 Offset
      {
         get
            {
               // The y offset is multiplied by the rotation sign from the last manual pick. With
               // sign -1 and y shown as 5 mm, the result is -0.005 m.
               return new Vector3
               {
                  x = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[0].Value),
                  y = _TargetRotSign * Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[1].Value),
                  z = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[2].Value)
               };
            }
      }

      public Vector3 AngleXYS
      {
         get
         {
            // x and z are negated and then multiplied by the sign, while y is passed unchanged.
            // With sign 1 and x shown as 10 degrees, x becomes about -0.1745 rad; with sign -1 it
            // becomes about +0.1745 rad.
            return new Vector3
            {
               x = _TargetRotSign * -Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[0].Value),
               y =  Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[1].Value),
               z = _TargetRotSign * -Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[2].Value)
            };
         }
      }

      //
      //
      public int TargetSign
      {
         get
         {
            // This stays at 1 until a manual frame has been computed.
            return _TargetRotSign;
         }
      }

      private void LoadPickCursor()
      {
         try
         {
            // The cursor is built from the embedded resource bytes through a memory stream.
            m_pickCursor = new Cursor(new MemoryStream(Properties.Resources.editpick));
         }
         catch (Exception e)
         {
            MainClass.OutputLog("PosInput", "LoadPickCursor " + e.Message);
            // If the cursor resource cannot be loaded, the default cursor is used so that picking
            // still works.
            m_pickCursor = Cursors.Default;
         }
      }

      private void UpdateToolAndWorkObjectList(ItemListView View)
      {
         Station Station = (Station)Project.ActiveProject;
         LgTask LgTask = new LgTask(_Task);

         PathItem Item = View.ActivePathItem;
         new LgPath(Item.PathProcedure);


         // The task's active work object and tool are the starting preselection.
         string WObjName = LgTask.Task.ActiveWorkObject.Name;
         string ToolName = LgTask.Task.ActiveTool.Name;

         if ( Item.ItemType == (int)PathItem.eType.Target )
         {
            // For a target item, the target's own work object and tool become the preselection.
            // Otherwise the nearest earlier motion item is used, falling back to the task's active
            // data.
            WObjName = Item.LgTarget.Target.WorkObject.Name;
            ToolName = Item.Tool.Name;
         }
         else
         {
            // Looks for the nearest earlier motion item before the active one. When none exists,
            // the active data from above remains.
            PathItem PrevItem = View.GetPriorMotionPathItemByIndex(Item.Index, true, true, true);
            if ( PrevItem!=null )
            {
               WObjName = PrevItem.LgTarget.Target.WorkObject.Name;
               ToolName = PrevItem.Tool.Name;
            }
         }

         // Tool data

         int I = 0;
         // The list is rebuilt from scratch on every activation.
         m_ToolData.Items.Clear();

         // A standard path import gets a leading empty entry, so index 0 selects "none". The
         // ToolName property then returns an empty string, which triggers the missing-tools check.
         if (!_isImportPathAsTemplate)
         {
            m_ToolData.Items.Add("");
         }

         foreach (RsToolData TD in LgTask.Task.FindDataDeclarationsByType(typeof(RsToolData)))
         {
            m_ToolData.Items.Add(TD.Name);
            if (TD.Name == ToolName)
            {
               // If several declarations share the name, the last one wins.
               I = m_ToolData.Items.Count - 1;
               LgPpTool LgTool = new LgPpTool(TD);
               // Nominal stickout is only updated when the matching tool is found. Otherwise the
               // previous value is kept and used by pvUpdateAppDepOffsetAngle.
               _NominalStickout = LgTool.Properties.NominalStickOut;

            }
         }

         // If no name matched, this selects index 0: the empty entry for a standard import, or the
         // first tool for a template import.
         m_ToolData.SelectedIndex = I;

         // Work Object Data

         I = 0;
         // The work object list is rebuilt the same way, with its own empty first entry for
         // standard imports.
         m_WObjData.Items.Clear();

         if (!_isImportPathAsTemplate)
         {
            m_WObjData.Items.Add("");
         }

         // Work objects are listed from Station.ActiveTask here, whereas tools come from _Task.
         foreach (RsWorkObject WO in Station.ActiveTask.FindDataDeclarationsByType(typeof(RsWorkObject)))
         {
            m_WObjData.Items.Add(WO.Name);
            // Like the tool list, the last matching name decides the preselection.
            if (WO.Name == WObjName)
            {
               I = m_WObjData.Items.Count - 1;
            }
         }

         // Setting the index raises m_WObjData_SelectedIndexChanged, which does nothing while
         // _ControlActivated is false during activation.
         m_WObjData.SelectedIndex = I;
      }

      private void UpdateProcessTemplates(ItemListView View)
      {
         LgTask LgTask = new LgTask(_Task);

         PpBrowser Browser = (PpBrowser)MainClass.BrowserToolWindow.Control;
         // The process templates are the child nodes of this browser node for the view's
         // controller and task.
         _ProcessesNode = Browser.GetTemplateNode(View.ControllerIndex, View.TaskIndex, NodeBase.ENodeType.ProcessTemplates);

         m_ActiveProcess.Items.Clear();

         if (_ProcessesNode != null && _ProcessesNode.Nodes.Count > 0)
         {
            string FoundProcessName = null;
            // The file's process name counts as found only if the task also knows a Pp process
            // with that exact name.
            string ProcessName = _PathFile.XmlRapidDescription.ProcessSectionDescription.PpProcessName;
            System.Collections.ArrayList PpProcessNames = LgTask.GetNamesForAllPpProcesses();
            foreach (string N in PpProcessNames)
            {
               if (N == ProcessName)
               {
                  FoundProcessName = N;
                  break;
               }
            }

            int I = 0;
            for (int I2 = 0; I2 < _ProcessesNode.Nodes.Count; I2++)
            {
               NodeProcess ND = (NodeProcess)_ProcessesNode.Nodes[I2].Tag;
               // Items are Process objects, so the combo shows each process's string form and
               // SelectedItem casts back to Process.
               m_ActiveProcess.Items.Add(ND.Process);

               // The index of the template whose process matches the found name. If several match,
               // the last one is taken.
               if (ND.Process.Name == FoundProcessName)
               {
                  I = m_ActiveProcess.Items.Count - 1;
               }
            }


            // A process named in the file takes priority. Otherwise the browser's remembered index
            // is used, limited to the item count.
            if (FoundProcessName != null)
            {
               m_ActiveProcess.SelectedIndex = I;
            }
            else
            {
               // The remembered index is used only if it is within range; otherwise the first
               // template is chosen.
               NodeProcesses ND2 = (NodeProcesses)_ProcessesNode.Tag;
               if (ND2.ActiveProcessIndex < m_ActiveProcess.Items.Count)
                  m_ActiveProcess.SelectedIndex = ND2.ActiveProcessIndex;
               else
                  m_ActiveProcess.SelectedIndex = 0;
            }

            // This assumes at least one template node exists, which the outer check guarantees.
            Process Process = (Process)m_ActiveProcess.SelectedItem;
            // The tooltip and the panel values follow the chosen template, exactly as in
            // m_ActiveProcess_SelectedIndexChanged.
            m_ToolTip.SetToolTip(m_ActiveProcess, Process.ToolTipText);
            if (Process.ArcProcessProperties.ProcessParameters.Enabled)
            {
               pvUpdateAppDepOffsetAngle(Process.ArcProcessProperties.ProcessParameters);
            }
            else
            {
               pvUpdateAppDepOffsetAngle(_DefaultProcessParameters);
            }
         }
      }

      /// <summary>
      /// Writes the current panel values back into the given parameters in SI units. This is the
      /// reverse of pvUpdateAppDepOffsetAngle, except that the electrode-position form is not
      /// written back.
      /// </summary>
      private void pvStoreAppDepOffsetAngle(ArcProcessParameters ProcessParameters)
      {
         //Datastruktur som öeskas Index0:= Apprachoffset.
         ArcApproachOffset Apr = ProcessParameters.ApproachOffset;
         // The enabled flags come from the checkboxes, and each box value is converted from the
         // display unit to SI. For example, 50 mm is stored as 0.05.
         Apr.Enabled = m_ModifyApproach.Checked;
         Apr.Offset.x = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachDist[0].Value);
         Apr.Offset.y = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachDist[1].Value);
         Apr.Offset.z = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachDist[2].Value);
         //Datastruktur som öeskas Index0:= DepartOffset.
         ArcDepartOffset Dpr = ProcessParameters.DepartOffset;
         Dpr.Enabled = m_ModifyDepart.Checked;
         Dpr.Offset.x = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartDist[0].Value);
         Dpr.Offset.y = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartDist[1].Value);
         Dpr.Offset.z = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartDist[2].Value);

         ArcRobotConfiguration TargetSettings = ProcessParameters.RobotConfiguration;
         // The TCP offset and torch angle are copied as shown, without the rotation sign that
         // Offset and AngleXYS apply.
         TargetSettings.TcpPosition.Value.x = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[0].Value);
         TargetSettings.TcpPosition.Value.y = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[1].Value);
         TargetSettings.TcpPosition.Value.z = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[2].Value);
         TargetSettings.TorchAngle.Value.x = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[0].Value);
         TargetSettings.TorchAngle.Value.y = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[1].Value);
         TargetSettings.TorchAngle.Value.z = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[2].Value);
      }

      private void pvUpdateAppDepOffsetAngle(ArcProcessParameters ProcessParameters)
      {
         //Datastruktur som öeskas Index0:= Apprachoffset. 
         if (ProcessParameters.Enabled)
         {
            // Enabled parameters switch target settings on. Disabled ones leave the checkbox
            // unchanged, so it is never turned off here.
            UseTargetSettings = true;
         }

         ArcApproachOffset Apr = ProcessParameters.ApproachOffset;
         m_ModifyApproach.Checked = Apr.Enabled;

         // Offsets are shown in the display unit; for example, 0.05 m is shown as 50 in
         // millimetres.
         m_ApproachDist[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Apr.Offset.x);
         m_ApproachDist[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Apr.Offset.y);
         m_ApproachDist[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Apr.Offset.z);
         // The boxes are editable only while their checkbox is checked.
         m_ApproachDist.Enabled = m_ModifyApproach.Checked;

         //Datastruktur som öeskas Index0:= DepartOffset.
         ArcDepartOffset Dpr = ProcessParameters.DepartOffset;
         m_ModifyDepart.Checked = Dpr.Enabled;

         m_DepartDist[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Dpr.Offset.x);
         m_DepartDist[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Dpr.Offset.y);
         m_DepartDist[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Dpr.Offset.z);
         m_DepartDist.Enabled = m_ModifyDepart.Checked;

         ArcRobotConfiguration TargetSettings = ProcessParameters.RobotConfiguration;

         // With electrode positioning, the TCP offset is derived from torch angles, electrode
         // offset, extension and the tool's nominal stickout. Its y component is shown with the
         // opposite sign.
         if (TargetSettings.ElectrodePosition.Enable)
         {
            LgTargetMath TargetMath = new LgTargetMath();
            // The target sits at the origin with the template's torch angles, so the computed
            // offset depends only on the angles and the stickout.
            TargetMath.SetTargetLocationInRefFrame(new Vector3(0,0,0), 
                                                   TargetSettings.TorchAngle.Value.x,
                                                   TargetSettings.TorchAngle.Value.y,
                                                   TargetSettings.TorchAngle.Value.z);
            // The electrode offset is used as y and the extension as z, together with the nominal
            // stickout from the preselected tool.
            TargetMath.SetOffsetFromStickOut(new Vector3(0,TargetSettings.ElectrodePosition.Offset, 
                                                            TargetSettings.ElectrodePosition.Extension), 
                                                            _NominalStickout);
            m_Offset[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(TargetMath.Offset.x);
            m_Offset[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(-TargetMath.Offset.y);
            m_Offset[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(TargetMath.Offset.z);
         }
         else
         {
            // Without electrode positioning, the stored TCP position is shown directly.
            m_Offset[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(TargetSettings.TcpPosition.Value.x);
            m_Offset[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(TargetSettings.TcpPosition.Value.y);
            m_Offset[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(TargetSettings.TcpPosition.Value.z);
         }

         // The torch angles are shown in both cases.
         m_Angle[0].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(TargetSettings.TorchAngle.Value.x);
         m_Angle[1].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(TargetSettings.TorchAngle.Value.y);
         m_Angle[2].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(TargetSettings.TorchAngle.Value.z);
      }

      private void EnableWorkObjectList(bool enable)
      {
      }

      /// <summary>
      /// Turns manual point input on or off. On requires m_GraphicControl from ActivateControl: it
      /// shows the group, sets the pick cursor, activates the slots (which disables OK), enables
      /// picking and then sets OK from validation. Off hides and resets everything and re-enables
      /// OK.
      /// </summary>
      private void EnableDataInput(bool enable)
      {
         if (enable)
         {
            m_DataInput.Visible = true;
            m_GraphicControl.Cursor = m_pickCursor;
            pvActivateManualStartRefInput();
            EnableGraphicPick();
            // OK is only enabled once every active point is valid. Leaving manual input enables OK
            // unconditionally.
            m_OK.Enabled = pvAllDataEntered();
         }
         else
         {
            m_DataInput.Visible = false;
            m_GraphicControl.Cursor = Cursors.Default;
            DeactivateDataInputControl();
            m_OK.Enabled = true;
         }
      }

      private void UpdateReferenceInputChoices()
      {
         // The list is rebuilt on each activation in a fixed order, so the index rules in
         // Reference and in the handlers hold.
         LgTask LgTask = new LgTask(_Task);
         PpXmlRapidDescription Desc = _PathFile.XmlRapidDescription;

         inputWorldRefCoordSys = new WorldRefCoordSys();
         // The robot-base entry uses the task mechanism's name and transform.
         inputRobotBase = new LocalRefCoordSys(LgTask.Task.Mechanism.Name);
         inputRobotBase.Transform = LgTask.Task.Mechanism.Transform;
         inputUcsRefCoordSys = new UcsRefCoordSys();
  
         // Re-enabled first, since a previous template import may have locked it.
         m_ImportReference.Enabled = true; 
         m_ImportReference.Items.Clear();

         m_ImportReference.Items.Add(inputWorldRefCoordSys.Text);
         m_ImportReference.Items.Add(inputRobotBase.Text);
         m_ImportReference.Items.Add(inputUcsRefCoordSys.Text);
         m_ImportReference.Items.Add(strManualInput);

         int I = 0;
         foreach (RsWorkObject WO in LgTask.Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
         {
            m_ImportReference.Items.Add(WO.Name);
            if (WO.Name == LgTask.Task.ActiveWorkObject.Name)
            {
               I = m_ImportReference.Items.Count - 1;
            }
         }

         // Selecting an index here also raises m_ImportReference_SelectedIndexChanged, but that
         // handler does nothing during activation, so EnableDataInput is called directly.
         if (Desc.ReferenceType == (int)PpPathFile.eReferenceType.RcsFirstProcessStart)
         {
            // Index 3 is the manual-input entry added above. A template import locks the choice
            // there.
            m_ImportReference.SelectedIndex = 3;
            EnableDataInput(true);
            if (_isImportPathAsTemplate)
            {
               // A template import that needs a manual start reference cannot switch to another
               // reference.
               m_ImportReference.Enabled = false;
            }
         }
         else if (Desc.ReferenceType == (int)PpPathFile.eReferenceType.WorkObject)
         {
            // A work object reference preselects the task's active work object, found in the loop
            // above.
            m_ImportReference.SelectedIndex = I;
            EnableDataInput(false);
         }
         else
         {
            // Other reference types are used directly as the combo index, so their values must
            // match the first list positions: World, robot base, UCS.
            m_ImportReference.SelectedIndex = Desc.ReferenceType;
            EnableDataInput(false);
         }
         

      }

      private void UpdateDataInputRefCoordSystem()
      {
         Station Station = (Station)Project.ActiveProject;

         // The items of the same refCoordSys object that the slots received are replaced, so the
         // slots see the new list.
         refCoordSys.Items.Clear();

         worldRefCoordSys = new WorldRefCoordSys("World");
         ucsRefCoordSys = new UcsRefCoordSys("UCS");
         // The parent entry is the active work object of the station's active task, using its
         // object frame.
         parentRefCoordSys = new ParentRefCoordSys(Station.ActiveTask.ActiveWorkObject.Name);
         parentRefCoordSys.Transform = Station.ActiveTask.ActiveWorkObject.ObjectFrame;

         refCoordSys.Items.Add(worldRefCoordSys);
         refCoordSys.Items.Add(parentRefCoordSys);
         refCoordSys.Items.Add(ucsRefCoordSys);

         // The combo gets the refreshed list, and the index is restored below.
         m_RefCoordSystem.RefCoordSys = refCoordSys;
         // The previous choice is restored. The list order World, work object, UCS must stay the
         // same for the index to keep its meaning.
         m_RefCoordSystem.SelectedIndex = _SelectedRefCoordIndex;
      }
      

      private void pvInitializePosInputData()
      {
         // The first index is e_FirstTargetType: 0 for linear and 1 for circular. The second index
         // is the PosInput slot. Row 0 leaves slot 3 unused.
         posInputData = new PosInputData[2, 4];

         // Linear slots are weld start, weld end, and a base plate that also asks for a normal
         // (the seven-argument form).
         posInputData[0, 0] = new PosInputData(InterfaceHelper.TextWeldStart, string.Empty, 16, 1, false, true);
         posInputData[0, 1] = new PosInputData(InterfaceHelper.TextWeldEnd, string.Empty, 16, 5, false, true);
         posInputData[0, 2] = new PosInputData(InterfaceHelper.TextBasePlate, InterfaceHelper.TextBasePlateNormal, 16, 0, true, true, true);

         // Circular slots are weld start, circle point, base plate, and circle end in slot 3.
         posInputData[1, 0] = new PosInputData(InterfaceHelper.TextWeldStart, string.Empty, 16, 5, false, true);
         posInputData[1, 1] = new PosInputData(InterfaceHelper.TextCircPoint, string.Empty, 16, 5, false, true);
         posInputData[1, 2] = new PosInputData(InterfaceHelper.TextBasePlate, InterfaceHelper.TextBasePlateNormal, 16, 0, true, true, true);
         posInputData[1, 3] = new PosInputData(InterfaceHelper.TextEndCircle, string.Empty, 16, 5, false, true);

         // Automatic advancing starts enabled; each activation sets it again.
         _AutoIncrementEnabled = true;
      }
      
      private void pvInitializeRefSystem()
      {
         refCoordSys = new RefCoordSys();
      }

      private bool pvAllDataEntered()
      {
         // Every slot is checked; inactive slots always pass.
         for (int I = 0; I < posInputs.Length; I++)
         {
            if (pvPsInputsDataNotValid(posInputs, I))
               return false;
         }

         // For the circular case, the three points must also form an acceptable arc.
         if (m_activeManualInputType == e_FirstTargetType.Circular && !(IsValidCircleSegment()))
            return false;

         // Only once all checks pass is the manual reference frame recomputed. This is also where
         // _TargetRotSign is updated.
         _manualInputRefFrame = getManualInputRefFrame();

         return true;
      }

      private bool pvPsInputsDataNotValid(PosInput[] posInputs, int Index)
      {
         // An inactive slot is never invalid. An active slot is invalid without a valid pick, or
         // when it coincides with another active slot.
         if (posInputs[Index].IsActive)
         {
            if (posInputs[Index].PickPositionValid == false)
               return true;

            for (int I = 0; I < posInputs.Length; I++)
            {
               if (Index != I && posInputs[I].IsActive)
               {
                  // For example, two picks 0.00005 m (0.05 mm) apart fail, and the failure is
                  // logged.
                  Vector3 Vec = posInputs[Index].Position.Subtract(posInputs[I].Position);
                  // Two active points closer than 0.0001 (0.1 mm in SI metres) count as coincident
                  // and make the input invalid.
                  if (Vec.Length() < 0.0001)
                  {
                     MainClass.OutputLog(LogMessageSeverity.Error, UserControlHeader + ": ", ResManager.GetString("OUTPUT_TARGETS_TOO_CLOSE"));
                     return true;
                  }
               }
            }
         }
         return false;
      }

      /// <summary>
      /// Checks the arc through start, circle point and end. For example, 60 and 60 degrees give
      /// 120 degrees, which is within 180, and the start-to-end angle of 120 exceeds both parts, so
      /// it is valid. Parts of 100 and 100 degrees sum to 200 and are rejected.
      /// </summary>
      private bool IsValidCircleSegment()
      {
         bool RetVal = false;
         Vector3 CirclePoint1 = new Vector3(), CirclePoint2 = new Vector3();
         double CircleRadie = 0;
         try
         {
            if( MathFunctions.ThreePointCircle(
                         posInputs[0].Position, 
                         posInputs[1].Position, 
                         posInputs[3].Position,
                         ref CircleRadie,
                         ref CirclePoint1,
                         ref CirclePoint2) == true)
            {
               // The three direction vectors run from CirclePoint1, returned by ThreePointCircle,
               // to each picked point, and are normalised before their angles are compared.
               Vector3 Line1 = posInputs[0].Position.Subtract(CirclePoint1);
               Line1.Normalize();
               Vector3 Line2 = posInputs[1].Position.Subtract(CirclePoint1);
               Line2.Normalize();
               Vector3 Line3 = posInputs[3].Position.Subtract(CirclePoint1);
               Line3.Normalize();

               double Angle12 = Line1.Angle(Line2);
               double Angle23 = Line2.Angle(Line3);
               double Angle13 = Line1.Angle(Line3);

               // Check Co Incident points
               // Summan av vinklarna 30 och 60 får ej överstiga 180 grader.
               // Detta för att undvika att ARC Generatorn kraschar.
               if ((Angle12 + Angle23 <= Math.PI) && (Angle13 > Angle12) && (Angle13 > Angle23))
               {
                  RetVal = true;
               }
            }
         }
         catch { }

         // Exceptions from the circle math also end up here and are reported as an invalid circle
         // segment.
         if (!RetVal)
         {
            MainClass.OutputLog(LogMessageSeverity.Error, UserControlHeader + " " + ResManager.GetString("MSG_InvalidCircleSegment"), 
               ResManager.GetString("MSG_CirularAngleLessThan180Deg"));
         }

         return RetVal;
      }

      /// <summary>
      /// Resets all five slots, activates the three or four needed for the current type, and
      /// restacks the visible ones below the reference combo. Picking then restarts at slot 0 with
      /// OK disabled.
      /// </summary>
      private void pvActivateManualStartRefInput()
      {
         for (int I = 0; I < posInputs.Length; I++)
         {
            // All slots are reset first, so slots not activated below stay inactive and hidden.
            posInputs[I].InitControl(I, 2, refCoordSys);
         }

         // Every active slot uses the global temporary sphere radius for its marker.
         double sphereSize = AppSettings.Global.TemporaryObjectSizes.SphereRadius;

         // *****
         //
         // Avgör om typen som inläses skall vara Linje eller Cirkular
         //
         // *****
         if (m_activeManualInputType == e_FirstTargetType.Linear)
         {
            posInputs[0].ActivateControl(posInputData[0, 0], sphereSize);
            posInputs[1].ActivateControl(posInputData[0, 1], sphereSize);
            posInputs[2].ActivateControl(posInputData[0, 2], sphereSize);
         }
         else
         {
            posInputs[0].ActivateControl(posInputData[1, 0], sphereSize);
            posInputs[1].ActivateControl(posInputData[1, 1], sphereSize);
            posInputs[2].ActivateControl(posInputData[1, 2], sphereSize);
            posInputs[3].ActivateControl(posInputData[1, 3], sphereSize);
         }

         // Visible slots are stacked with 2-pixel gaps, and the group is resized to end 4 pixels
         // below the last one.
         int ControlTop = m_RefCoordSystem.Top + m_RefCoordSystem.Height + 4;
         for (int I = 0; I < posInputs.Length; I++)
         {
            if (posInputs[I].IsActive)
            {
               posInputs[I].Visible = true;
               posInputs[I].Top = ControlTop;
               ControlTop = ControlTop + posInputs[I].Height + 2;
            }
            else
            {
               posInputs[I].Visible = false;
            }
         }
         
         m_DataInput.ClientSize = new Size(m_DataInput.ClientSize.Width, ControlTop + 4);

         // Picking always restarts at the first point with OK disabled.
         m_ActivePosInput = posInputs[0];
         m_ActivePosInput.ShowArrow = true;
         m_OK.Enabled = false;
         _AutoIncrementEnabled = true;
      }

      private void SelectNexPosInputControl()
      {
         // For example, in the linear case slot 3 is inactive, so a pick on slot 2 keeps slot 2
         // active.
         int MyIndex = m_ActivePosInput.Index;
         // Advancing stops at the last active slot, and the active input stays where it is.
         if ((MyIndex + 1) < posInputs.Length)
         {
            if (posInputs[MyIndex + 1].IsActive)
            {
               m_ActivePosInput.ShowArrow = false;
               m_ActivePosInput = posInputs[MyIndex + 1];
               m_ActivePosInput.ShowArrow = true;
            }
         }
      }

      /// <summary>
      /// VisualStyle_Theme_Changed
      /// </summary>
      private void VisualStyle_ThemeChanged(object sender, EventArgs e) // not HandledEventArgs
      {
         // Backgrundsfärger i Tabcontrol anpassas till varje 
         SetThemedBackColorForTabs();
      }

      /// <summary>
      /// Process, offset, angle, approach and depart settings are applied to the path file before
      /// the missing-data checks. The Offset and AngleXYS values depend on the last computed
      /// _TargetRotSign.
      /// </summary>
      public override void m_OK_Click(Object sender, EventArgs e)
      {
         if (IsProcessSection)
         {
           // The process and target settings are applied to the path file before validation. A
           // later Cancel in the message boxes does not undo them.
           _PathFile.XmlRapidDescription.ApplyNewProcess(SelectedProcess);

            if (UseTargetSettings)
            {
               _PathFile.XmlRapidDescription.ApplyOffsetAngleOnProcessSection(Offset, AngleXYS);

               _PathFile.XmlRapidDescription.ApplyApproachPointSetings(SelectedProcess, ModifyApproach, ApproachOffset);

               _PathFile.XmlRapidDescription.ApplyDepartPointSetings(SelectedProcess, ModifyDepart, DepartOffset);
            }
         }

         // Kvalitetssäkring av borst pos innan dialogresultatet OK exporteras
         LgTask LgTask = new LgTask(_Task);

         // SendOKPressed is reached only if the user accepts every missing-tool or
         // missing-work-object warning.
         if (pvDataIsValidInTask(LgTask))
         {
            Process Process = (Process)m_ActiveProcess.SelectedItem;
            // Panel values are stored in the shared defaults only when the chosen process has its
            // own parameters disabled.
            if (Process != null && !Process.ArcProcessProperties.ProcessParameters.Enabled)
            {
               pvStoreAppDepOffsetAngle(_DefaultProcessParameters);
            }
            SendOKPressed();
         }
      }

      /// <summary>
      /// The checks run only when the tool or work object entry is empty. Each lists the file's
      /// names that the task lacks and lets the user continue with the active data or cancel.
      /// Returns false only on Cancel.
      /// </summary>
      private bool pvDataIsValidInTask(LgTask LgTask)
      {
         // An empty tool name means "none" was chosen. The user is warned about tools from the
         // file that the task lacks; continuing uses the active tool.
         if (ToolName == "")
         {
            ArrayList LisTools = _PathFile.XmlRapidDescription.UsedToolNames();

            ArrayList MessageList = new ArrayList();
            MessageList.Add(ResManager.GetString("MSG_MissingTools"));
            MessageList.Add(ResManager.GetString("MSG_FollowingToolsAreMissing"));
            // For example, if the file uses two tools and the task lacks one, the list has three
            // entries and the warning is shown.
            for (int i = 0; i < LisTools.Count; i++)
            {
               if (LgTask.FindToolData((string)LisTools[i]) == null)
               {
                  MessageList.Add((string)LisTools[i]);
               }
            }

            // The first two entries are headers, so any further entry is a missing name.
            if (MessageList.Count > 2)
            {
               MessageList.Add(" ");
               MessageList.Add(ResManager.GetString("MSG_AddMissingTools"));
               MessageList.Add(ResManager.GetString("MSG_ActiveToolWillBeUsed"));

               if (ShowDataMissingMessageBox(LgTask.Task.Name  + " " + UserControlHeader, MessageList) == DialogResult.Cancel)
                  return false;
            }
         }

         // The same check runs for work objects.
         if (WorkObjectName == "")
         {
            ArrayList WorkObjects = _PathFile.XmlRapidDescription.UsedWorkObjectNames();

            ArrayList MessageList = new ArrayList();
            MessageList.Add(ResManager.GetString("MSG_MissingWorkObjects"));
            MessageList.Add(ResManager.GetString("MSG_FollowingWorkObjectsAreMissing"));
            for (int i = 0; i < WorkObjects.Count; i++)
            {
               if (LgTask.FindWorkObject((string)WorkObjects[i]) == null)
               {
                  MessageList.Add((string)WorkObjects[i]);
               }
            }

            if (MessageList.Count > 2)
            {
               MessageList.Add(" ");
               MessageList.Add(ResManager.GetString("MSG_AddMissingWorkObjects"));
               MessageList.Add(ResManager.GetString("MSG_ActiveWorkObjectsWillBeUsed"));

               if (ShowDataMissingMessageBox(LgTask.Task.Name + " " + UserControlHeader, MessageList) == DialogResult.Cancel)
                  return false;
            }
         }

         return true;
      }

      /// <summary>
      /// Joins the lines with CRLF and shows an OK/Cancel warning whose title is prefixed with the
      /// application name.
      /// </summary>
      private static DialogResult ShowDataMissingMessageBox(string Header, ArrayList MessageList)
      {
         string Title = InterfaceHelper.TextApplicationName + " " + Header;

         string Message = string.Empty;
         for (int I = 0; I < MessageList.Count; I++)
            Message = Message + MessageList[I] + "\r\n";

         return MessageBox.Show(Message, Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
      }

      private void m_ImportReference_SelectedIndexChanged(object sender, EventArgs e)
      {
         // Index 3 is the manual-input entry. Any other choice hides and resets point input and
         // enables OK.
         if (_ControlActivated)
         {
            if (m_ImportReference.SelectedIndex == 3)
               EnableDataInput(true);
            else
               EnableDataInput(false);
         }
      }


      /// <summary>
      /// A face pick on a slot that wants a face stores an aligned matrix with the surface normal.
      /// Any pick on a slot that does not want a face, including a face pick, stores the bare
      /// picked position. A non-face pick on a face slot is ignored.
      /// </summary>
      protected override void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
      {
         try
         {
            if (m_ActivePosInput != null)
            {

               // Picks of nothing are ignored, and the active slot stays unchanged.
               if (e.PickedObject == null)
                  return;

               // This cast relies on Linear = 0 and Circular = 1 matching the first index of
               // posInputData.
               int TypeOfSubInput = (int)m_activeManualInputType;
               int Index = m_ActivePosInput.Index;
               if (e.PickedObject is Face && m_ActivePosInput.SelectFace)
               {
                  // The data is saved before the matrix changes, so the slot keeps the label and
                  // settings shown for it.
                  posInputData[TypeOfSubInput, Index] = m_ActivePosInput.GetActivePosInputData();

                  LgPpFace LF = new LgPpFace((Face)e.PickedObject);
                  // The face pick is accepted only if a normal can be computed at the picked
                  // point. Otherwise nothing changes.
                  if (LF.UpdateNormalVector(e.PickedPosition))
                  {
                     m_ActivePosInput.Matrix = LF.AlignedMatrix;
                     // *****
                     //
                     // Om all data inmatad tillåt OK eller fortsätt nätning med nästa PosInput
                     //
                     // *****           
                     if (pvAllDataEntered())
                     {
                        // With all data present, OK is enabled and the arrow stays on the current
                        // slot.
                        m_OK.Enabled = true;
                        m_ActivePosInput.ShowArrow = true;
                     }
                     else
                     {
                        m_OK.Enabled = false;
                        // Otherwise OK is disabled, and the next active slot is selected unless
                        // automatic advancing was turned off.
                        if (_AutoIncrementEnabled)
                           SelectNexPosInputControl();
                        else
                           m_ActivePosInput.ShowArrow = true;
                     }
                  }
               }
               else if (!m_ActivePosInput.SelectFace)
               {
                  posInputData[TypeOfSubInput, Index] = m_ActivePosInput.GetActivePosInputData();
                  // The slot's matrix is built from the picked position alone.
                  m_ActivePosInput.Matrix =  new ABB.Robotics.Math.Matrix4(e.PickedPosition);

                  // *****
                  //
                  // Om all data inmatad tillåt OK eller fortsätt nätning med nästa PosInput
                  //
                  // *****           
                  if (pvAllDataEntered())
                  {
                     m_OK.Enabled = true;
                     m_ActivePosInput.ShowArrow = true;
                  }
                  else
                  {
                     m_OK.Enabled = false;
                     if (_AutoIncrementEnabled)
                        SelectNexPosInputControl();
                     else
                        m_ActivePosInput.ShowArrow = true;
                  }
               }
            }

         }
         catch
         {
            // Any exception during pick handling is only logged.
            MainClass.OutputLog("GraphicPicker_GraphicPick: catch");
         }

      }

      /// <summary>
      /// Refreshes the number boxes of each slot with a valid pick, for example after the display
      /// frame changes.
      /// </summary>
      private void pvUpdateNumTextBoxArrays()
      {
         try
         {
            for (int I = 0; I < posInputs.Length; I++)
            {
               if (posInputs[I].PickPositionValid)
                  posInputs[I].UpdateNumTextBoxArray();
            }
         }
         catch
         {
            MainClass.OutputLog("UpdateNumTextBoxArrays: catch");
         }
      }

      private void m_RefCoordSystem_SelectionChanged(object sender, EventArgs e)
      {
         // The new index is remembered so that list rebuilds restore it, and the displayed
         // coordinates are refreshed.
         if (_ControlActivated)
         {
            _SelectedRefCoordIndex = m_RefCoordSystem.SelectedIndex;
            pvUpdateNumTextBoxArrays();
         }

      }

      /// <summary>
      /// Builds an orthonormal frame at Trans. x points toward PosX, y is the normal crossed with
      /// x, and z is recomputed as x crossed with y. For example, start (0,0,0), end (1,0,0) and
      /// normal (0,0,1) give y = (0,1,0), so a plate point at (0.5,-0.2,0) returns -1.
      /// </summary>
      private int CalcAngleSign(Vector3 Trans, Vector3 PosX, Vector3 NormalPos, Vector3 zv)
      {
         Vector3 xv = PosX - Trans;
         xv.Normalize();

         zv.Normalize();

         Vector3 yv = zv.Cross(xv);
         zv = xv.Cross(yv);

         // The frame's rows are set from the three axes with a zero fourth component.
         Matrix4 MatTemplate = new Matrix4(Trans);
         MatTemplate.x = new Vector4(xv, 0);
         MatTemplate.y = new Vector4(yv, 0);
         MatTemplate.z = new Vector4(zv, 0);

         // The third point is expressed in the frame built from the start point, the start-to-end
         // x axis and the normal. A negative local y means it lies on the negative side, giving
         // -1.
         if (MatTemplate.Inverse().MultiplyPoint(NormalPos).y < 0)
            return -1;
         return 1;
      }

      private void m_ActiveProcess_SelectedIndexChanged(object sender, EventArgs e)
      {
         // The chosen index is written into the browser node's data so later activations can reuse
         // it. The panel is then reloaded from the template's parameters, or from the defaults
         // when they are disabled.
         if (_ControlActivated)
         {
            ((NodeProcesses)_ProcessesNode.Tag).ActiveProcessIndex = m_ActiveProcess.SelectedIndex;
            Process Process = (Process)m_ActiveProcess.SelectedItem;
            m_ToolTip.SetToolTip(m_ActiveProcess, Process.ToolTipText);
            if (Process.ArcProcessProperties.ProcessParameters.Enabled)
            {
               pvUpdateAppDepOffsetAngle(Process.ArcProcessProperties.ProcessParameters);
            }
            else
            {
               pvUpdateAppDepOffsetAngle(_DefaultProcessParameters);
            }
         }
      }

      private void m_WObjData_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (_ControlActivated)
         {
            // The flag is cleared while the lists are rebuilt so that selection handlers triggered
            // by the rebuild do nothing.
            _ControlActivated = false;
            RsWorkObject ActiveWorkObj = SelectedWorkObject; 

            // The display-frame list is rebuilt with the selected work object as its parent entry,
            // and the remembered index and the slots' number boxes are refreshed.
            if (ActiveWorkObj != null)
            {
               refCoordSys.Items.Clear();

               worldRefCoordSys = new WorldRefCoordSys();
               ucsRefCoordSys = new UcsRefCoordSys();
               parentRefCoordSys = new ParentRefCoordSys(ActiveWorkObj.Name);
               parentRefCoordSys.Transform = ActiveWorkObj.ObjectFrame;

               refCoordSys.Items.Add(worldRefCoordSys);
               refCoordSys.Items.Add(parentRefCoordSys);
               refCoordSys.Items.Add(ucsRefCoordSys);

               m_RefCoordSystem.RefCoordSys = refCoordSys;
               m_RefCoordSystem.SelectedIndex = _SelectedRefCoordIndex;
               pvUpdateNumTextBoxArrays();
            }
         _ControlActivated = true;

         }
      }

      private void m_ShowProcInfo_Click(object sender, EventArgs e)
      {
         // Shows the selected template's tooltip text in a message box titled with its name.
         Process ToolTip = (Process)m_ActiveProcess.SelectedItem;
         MessageBox.Show(ToolTip.ToolTipText, InterfaceHelper.TextApplicationName + " Process: " + ToolTip.Name, 
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

      private void PosInput_SelectPosInput(Object r, EventArgs e)
      {
         if (m_ActivePosInput == null)
            return;

         PosInput pprs = (PosInput)r;

         // Clicking the input that is already active toggles picking off. Clicking any other input
         // makes it active and resumes picking.
         if (m_ActivePosInput.ShowArrow && pprs.Index == m_ActivePosInput.Index)
         {
            DisableGraphicPick();
            m_ActivePosInput.ShowArrow = false; 
         }
         else
         {
            m_ActivePosInput.ShowArrow = false;
            m_ActivePosInput = (PosInput)r;
            m_ActivePosInput.ShowArrow = true;
            if (pvAllDataEntered())
            {
               // Tvinga vy ingen förändring sker i PosInputControlen det laddrar bara vy.
               m_ActivePosInput.SetViewCenter();
              // Once all data is present, manual selection turns off automatic advancing, so later
              // picks replace this point.
              _AutoIncrementEnabled = false;
            }
         // Picking is re-enabled whenever another slot is chosen; it stays off after the
         // toggle-off branch.
         EnableGraphicPick();
         }
      }

      private void PosInput_ValueChanged(Object r, EventArgs e)
      {
         // Every edit of a slot re-runs validation, which also recomputes the manual frame when
         // all data is valid.
         m_OK.Enabled = pvAllDataEntered();
      }

      // *****
      //
      // Enddiagram för USer controller
      //
      // *****

      private void UseTargetSetting_CheckChanged(object sender, EventArgs e)
      {
         // Only reacts once the control is active; during activation ActivateControl copies the
         // state itself.
         if (_ControlActivated == true)
         {
            if (m_bUseTargetSetting.Checked == true)
            {
               m_grTargetSetting.Enabled = true;
            }
            else
            {
               m_grTargetSetting.Enabled = false;
            }
         }
      }

      private void m_CreateNewProgramData_CheckedChanged(object sender, EventArgs e)
      {
         if(m_CreateNewProgramData.Checked)
         {
            // For template imports the reference combo keeps its current locked or unlocked state.
            if (!_isImportPathAsTemplate)
            {
               m_ImportReference.Enabled = true;
            }

            // Manual input comes back only when the manual entry is already selected. Unchecking
            // disables both the reference choice and manual input.
            if (m_ImportReference.SelectedIndex == 3)
               EnableDataInput(true);
         }
         else
         {
            m_ImportReference.Enabled = false;
            EnableDataInput(false);
         }
      }
   }
}
