/*
 * Edits one arc process of a robot task and saves it to the station. UpdateControl fills the
 * description, the base definition list, the parameter groups, the six instruction rows and the
 * follow-up instructions. ApplyChanges reads them back, converts lengths and angles to SI,
 * rebuilds the templates, the weld data and the generic data list, and then saves. Many methods
 * share _Task, _Process and _ProcessProperties, so UpdateControl must run before ApplyChanges or
 * any handler, and DeactivateControl clears them. Argument element i matches panel control i, and
 * _blockEventFlag keeps handlers quiet while code sets controls.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ProcessPac.Common;
using ProcessPac.GenericData;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;

namespace ProcessPac.TreeViewUserControls
{
	/// <summary>
	/// Property panel for one arc process. UpdateControl loads a process into the controls,
	/// ApplyChanges writes them back, and a timer follows an external VirtualArc run through status
	/// files.
	/// </summary>
	public class ucProcessProperties : CommonUCInterface
	{
        /// <summary>
        /// The stored values for _VirtualArcStatus; tiUpdateData_Tick steps Starting -&gt;
        /// LoadingCase -&gt; Running and drops back to Non on timeout or when the process has
        /// exited.
        /// </summary>
        public enum eVirtualArcAction
        {
            Non= 0,
            Starting = 1,
            LoadingCase = 2,
            Running = 3
        }


        /// <summary>
        /// Set by UpdateControl and cleared by DeactivateControl. Its parent is cast to
        /// RsIrc5Controller when the base definition list is built, and every template, data and
        /// declaration lookup in this class goes through it.
        /// </summary>
        private RsTask _Task;
        /// <summary>
        /// The process being edited. It supplies the argument arrays per instruction type, the
        /// definition per type that FillInstList and UpdateInstructionArgumentDatas use, and
        /// SaveToStationObject, which ApplyChanges calls last.
        /// </summary>
        private Process _Process;
        /// <summary>
        /// Taken from _Process.ArcProcessProperties in UpdateControl. ApplyChanges writes every
        /// control into it before saving, and loading a case through pvLoadCaseFile replaces its
        /// ProcessParameters and its case file link.
        /// </summary>
        private ArcProcessProperties _ProcessProperties;
        private string _InitialDirectory = string.Empty;

        /// <summary>
        /// One array per instruction type. Element i lines up with control i in the matching
        /// argument panel, so both must always be rebuilt together.
        /// </summary>
        public PpInstructionArgumentData[] _AirInstructionArgumentDatas;
        public PpInstructionArgumentData[] _ApproachInstructionArgumentDatas;
        public PpInstructionArgumentData[] _ProcStartInstructionArgumentDatas;
        public PpInstructionArgumentData[] _ProcViaInstructionArgumentDatas;
        public PpInstructionArgumentData[] _ProcEndInstructionArgumentDatas;
        public PpInstructionArgumentData[] _DepartInstructionArgumentDatas;


        /// <summary>
        /// Created in BuildControls rather than by the designer. Boxes 0 to 2 hold x, y and z in
        /// the active length unit, and ApplyChanges converts them to SI when it writes TcpPosition.
        /// </summary>
        private NumericTextBoxArray m_TcpPosition;
        /// <summary>
        /// Two boxes: box 0 is the stickout extension and box 1 the offset, both in the active
        /// length unit. It sits at the same place as m_TcpPosition, and m_OffsetType decides which
        /// of the two is visible.
        /// </summary>
        private NumericTextBoxArray m_ElectrodePosition;
        /// <summary>
        /// Three boxes in the active angle unit, written to TorchAngle x, y and z after conversion
        /// to SI.
        /// </summary>
        private NumericTextBoxArray m_TorchAngle;
        /// <summary>
        /// Voltage, weld speed and wire speed each use a single box. Their values are stored as
        /// entered, without any unit conversion in either direction.
        /// </summary>
        private NumericTextBoxArray m_WeldVoltage;
        private NumericTextBoxArray m_WeldSpeed;
        private NumericTextBoxArray m_WireSpeed;
        /// <summary>
        /// Assigned on each launch. Whether the program is still running is decided by a scan of
        /// process names in pvVirtualArcIsRunning, not through this object.
        /// </summary>
        private System.Diagnostics.Process virtualArcProcess;
        /// <summary>
        /// Overwritten in the constructor with a folder under the user temp path; this value is
        /// used only before that.
        /// </summary>
        private string cVirtualArcStatusFileDirectory = @"c:\Temp";

        /// <summary>
        /// Approach and depart offsets, three boxes each for x, y and z in the active length unit.
        /// When the matching offset is disabled, UpdateArcProcessParametersControls shows a default
        /// offset in them instead of the stored one.
        /// </summary>
        private NumericTextBoxArray m_ApproachOffset;
        private NumericTextBoxArray m_DepartOffset;

        /// <summary>
        /// Holds an eVirtualArcAction value stored as int. 1 is Starting, which is why several
        /// places stop the progress bar when it equals 1.
        /// </summary>
        private int _VirtualArcStatus= 0;
        /// <summary>
        /// Counts timer ticks within the current phase. Because the interval is 1000 ms, each count
        /// is about one second.
        /// </summary>
        private int _VirtualArcStartCount = 0;
        /// <summary>
        /// Remembers the last width the user gave the generic data edit form, so the next dialog
        /// opens at that width.
        /// </summary>
        private int _widthGenDataPropertiesForm = 1000;
        /// <summary>
        /// Height of the caption row. Value controls sit at this y in the instruction rows and in
        /// every argument panel, and captions sit at y 0 above them.
        /// </summary>
        private int _labelHeight = 14;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip m_ToolTip;
        /// <summary>
        /// The interval is 1000 ms and Tick is wired in InitializeComponent. Only the launch button
        /// starts it, while UpdateControl, ApplyChanges, DeactivateControl, the case selection and
        /// the tick itself stop it.
        /// </summary>
        private System.Windows.Forms.Timer tiUpdateData;
        private System.Windows.Forms.ToolTip m_FixedToolTip;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel m_ParameterPanel;
        private System.Windows.Forms.TabControl m_ParameterTabs;
        private System.Windows.Forms.TabPage m_TabAddApprDep;
        private System.Windows.Forms.GroupBox m_grAddApprDep;
        private System.Windows.Forms.CheckBox m_AddDepart;
        private System.Windows.Forms.CheckBox m_AddApproach;
        private System.Windows.Forms.TabPage m_tabRobotConfiguration;
        private System.Windows.Forms.GroupBox m_grRobotConfiguration;
        private System.Windows.Forms.ComboBox m_OffsetType;
        private System.Windows.Forms.TabPage m_tabWeldData;
        private System.Windows.Forms.GroupBox m_grWeldData;
        private System.Windows.Forms.TabPage m_tabArcSimulationData;
        private System.Windows.Forms.GroupBox m_grArcSimulationData;
        private System.Windows.Forms.DataGridView m_ArcSimulationData;
        private System.Windows.Forms.DataGridViewTextBoxColumn SimulationDataName;
        private System.Windows.Forms.DataGridViewTextBoxColumn SimulationDataValue;
        private System.Windows.Forms.TabPage m_tabArcObjectConfig;
        private System.Windows.Forms.GroupBox m_grArcObjectConfig;
        private System.Windows.Forms.DataGridView m_ArcObjectConfiguration;
        private System.Windows.Forms.DataGridViewTextBoxColumn ObjectConfName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ObjectConfValue;
        private System.Windows.Forms.TabPage m_tabArcProcess;
        private System.Windows.Forms.GroupBox m_grArcProcess;
        private System.Windows.Forms.DataGridView m_ArcProcess;
        private System.Windows.Forms.DataGridViewTextBoxColumn ArcProcName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ArcProcessValue;
        private System.Windows.Forms.TabPage m_tabPowerSource;
        private System.Windows.Forms.GroupBox m_grPowerSource;
        private System.Windows.Forms.DataGridView m_PowerSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn PowerSourceName;
        private System.Windows.Forms.DataGridViewTextBoxColumn PowerSourceValue;
        /// <summary>
        /// Its Checked state becomes ProcessParameters.Enabled in ApplyChanges. Through
        /// EnableDisableProcessProperties it also decides whether the parameter groups can be
        /// edited at all.
        /// </summary>
        private System.Windows.Forms.CheckBox m_UseProcessParameters;
        private System.Windows.Forms.Button m_LaunchVirtArc;
        /// <summary>
        /// Hidden in BuildControls together with its label and the launch button, but still wired
        /// to m_VirtualArcCaseName_SelectedIndexChanged.
        /// </summary>
        private System.Windows.Forms.ComboBox m_VirtualArcCaseName;
        private System.Windows.Forms.Label m_lbBaseRsTemplates;
        private System.Windows.Forms.Label m_lbVirtualArcTemplateName;
        private System.Windows.Forms.GroupBox m_grInstructionsAfter;
        private System.Windows.Forms.TextBox m_InstructionsAfter;
        private System.Windows.Forms.TextBox m_Description;
        private System.Windows.Forms.GroupBox m_grTemplates;
        private System.Windows.Forms.Panel m_DepartArgList;
        private System.Windows.Forms.Label m_lbAir;
        private System.Windows.Forms.ComboBox m_AirInstruction;
        private System.Windows.Forms.Panel m_AirArgList;
        private System.Windows.Forms.ComboBox m_DepartInstruction;
        private System.Windows.Forms.Panel m_ProcEndArgList;
        private System.Windows.Forms.Label m_lbApproach;
        private System.Windows.Forms.Panel m_ProcViaArgList;
        private System.Windows.Forms.ComboBox m_ProcEndInstruction;
        private System.Windows.Forms.Panel m_ProcStartArgList;
        private System.Windows.Forms.ComboBox m_ApproachInstruction;
        private System.Windows.Forms.Panel m_ApproachArgList;
        private System.Windows.Forms.ComboBox m_ProcViaInstruction;
        private System.Windows.Forms.Label m_lbProcStart;
        private System.Windows.Forms.ComboBox m_ProcStartInstruction;
        private System.Windows.Forms.Label m_lbDepart;
        private System.Windows.Forms.Label m_lbProcVia;
        private System.Windows.Forms.Label m_lbProcEnd;
        private System.Windows.Forms.Label m_lbDescription;
        /// <summary>
        /// Item 0 is the document in use. Later items are .xml file names found in the template
        /// folders, each listed once.
        /// </summary>
        private System.Windows.Forms.ComboBox m_BaseRsTemplates;


		public ucProcessProperties()
		{
			// InitializeComponent creates the controls that BuildControls then positions and
			// labels, so these two calls must stay in this order.
			InitializeComponent();
            // BuildControls leaves _blockEventFlag set, so no handler reacts to anything until the
            // first UpdateControl ends.
            BuildControls();
            // The status files written by VirtualArc are watched in this folder, so it is created
            // up front.
            cVirtualArcStatusFileDirectory = Path.Combine(Path.GetTempPath(), "VirtualArc"); ;
            InterfaceHelper.CreateDir(cVirtualArcStatusFileDirectory);

		}



        /// <summary>
        /// Loads a process into the panel. Handlers are blocked for the whole fill, so the
        /// programmatic selections below do not run the change logic or open dialogs.
        /// </summary>
        public void UpdateControl(RsTask Task, Process Process, string Header)
        {
            // Set first, so that every selection made below, both here and in the helpers called
            // from here, is ignored by the change handlers.
            _blockEventFlag = true;
            // A tick could otherwise call pvLoadCaseFile and write a case into _ProcessProperties
            // while the panel is being switched to another process. The status value itself is
            // left as it was.
            tiUpdateData.Stop();
            // A progress bar from an earlier launch would keep running, because the timer is
            // stopped here.
            if (_VirtualArcStatus == 1) GraphicHelper.StopProgressBar();


            // Suspends layout and hides the template group until ResumeLayoutAll, so the six
            // argument panels are not drawn while they are only partly rebuilt.
            SuspendLayoutAll();
            // Commits any cell still being edited, so the editor cannot write stale text over the
            // values loaded below.
            m_ArcSimulationData.EndEdit();
            m_ArcProcess.EndEdit();
            m_PowerSource.EndEdit();
            m_ArcObjectConfiguration.EndEdit();

            // The header is also used as the prefix of the event texts sent when generic data is
            // created or modified from this panel.
            UserControlHeader = Header;
			UserControlType =  eUserControlType.EditTemplate;
            _Task = Task;
			_Process = Process;
            // Every later read and write in this class goes through this object, so from here on
            // the controls describe this process.
            _ProcessProperties = _Process.ArcProcessProperties;

            // The list is rebuilt on every load, so names left from an earlier process or an
            // earlier folder scan do not remain.
            m_BaseRsTemplates.Items.Clear();
            // Index 0 is always the document currently in use. ApplyChanges and the selection
            // handler treat only a different index as a change.
            m_BaseRsTemplates.Items.Add(_ProcessProperties.ProcessDefinitionDocumentName);
            m_BaseRsTemplates.SelectedIndex = 0;

            // Add Process Definition documents from Robot System if any, if any miss match then will be shown as modified
            // and build the Robot System again and will be corrected.
            LgController LgController = new LgController((RsIrc5Controller) _Task.Parent);
            // Robot system documents are added before the program ones. Names already in the list
            // are skipped, so the first source wins.
            AddProcessDefinitionDocuments(AppSettings.GetRSDirectoryToLoadXmlDetails( LgController.BaseDirectory, @"ProcessTemplates\RSTemplates"));
            // Add Process Defination documents from TechPac and TechPac Install as well
            AddProcessDefinitionDocuments(AppSettings.cProcTemplateRsProcDefDirectory);

            // A name that is only the default marker is cleared, so no VirtualArc case is shown as
            // selected.
            if (_ProcessProperties.ProcessParameters.Name == "Default data")
            {
                _ProcessProperties.ProcessParameters.Name = "";
            }
            else if (_ProcessProperties.VirtualArcCaseFile == null)
            {
                // During upgrading the parameters are transfered to robtargets in this case. Set name to empty in that case
                _ProcessProperties.ProcessParameters.Name = "";
            }

            // Set while handlers are blocked, so no change event reacts to the loaded text.
            m_Description.Text = _ProcessProperties.Description;
            // Because the flag is set, the CheckedChanged handler does nothing here. That is why
            // EnableDisableProcessProperties is called directly on the next line.
            m_UseProcessParameters.Checked =  _ProcessProperties.ProcessParameters.Enabled;
            // The launch button needs both the parameters switched on and a loaded case file.
            EnableDisableProcessProperties(m_UseProcessParameters.Checked, _ProcessProperties.VirtualArcCaseFile != null);
            // Fills every parameter control from the stored values and converts SI lengths and
            // angles into the active display units.
            UpdateArcProcessParametersControls(_ProcessProperties.ProcessParameters);
            // Removes the tooltips of the old argument captions and buttons before the panels are
            // rebuilt. The fixed tooltips set once in BuildControls are held by m_FixedToolTip and
            // are kept.
            m_ToolTip.RemoveAll();

            // Each type reads its argument data first, then fills the instruction list, then
            // builds the panel. The panel reads the array that was just set.
            _AirInstructionArgumentDatas = _Process.GetPpInstructionArgumentDatas(_Task, (int)PpInstructionType.PpAir);
            // FillInstList sets SelectedIndex on the instruction combo. With the flag set, the
            // combo handler neither fetches a new array nor rebuilds the panel, so the array read
            // just above stays in use.
            FillInstList((int)PpInstructionType.PpAir);
            FillInstArgumentPanel((int)PpInstructionType.PpAir);

            _ApproachInstructionArgumentDatas = _Process.GetPpInstructionArgumentDatas(_Task, (int)PpInstructionType.PpApproach);
            FillInstList((int)PpInstructionType.PpApproach);
            FillInstArgumentPanel((int)PpInstructionType.PpApproach);

            _ProcStartInstructionArgumentDatas = _Process.GetPpInstructionArgumentDatas(_Task, (int)PpInstructionType.PpProcStart);
            FillInstList((int)PpInstructionType.PpProcStart);
            FillInstArgumentPanel((int)PpInstructionType.PpProcStart);

            _ProcViaInstructionArgumentDatas = _Process.GetPpInstructionArgumentDatas(_Task, (int)PpInstructionType.PpProcVia);
            FillInstList((int)PpInstructionType.PpProcVia);
            FillInstArgumentPanel((int)PpInstructionType.PpProcVia);

            _ProcEndInstructionArgumentDatas = _Process.GetPpInstructionArgumentDatas(_Task, (int)PpInstructionType.PpProcEnd);
            FillInstList((int)PpInstructionType.PpProcEnd);
            FillInstArgumentPanel((int)PpInstructionType.PpProcEnd);

            _DepartInstructionArgumentDatas = _Process.GetPpInstructionArgumentDatas(_Task, (int)PpInstructionType.PpDepart);
            FillInstList((int)PpInstructionType.PpDepart);
            FillInstArgumentPanel((int)PpInstructionType.PpDepart);

            // The stored follow-up instructions are shown one per line, and ApplyChanges parses
            // the lines back into instructions.
            PpActionInstructions InstructionList = _ProcessProperties.ActionInstructionsAfter;
            m_InstructionsAfter.Lines = InstructionList.Lines();
            
            m_Description.Focus();



            // Cleared before ResumeLayoutAll, so layout-driven events after this point are handled
            // normally.
            _blockEventFlag = false;
            // Restores layout and shows the template group again, after the flag has been cleared.
            ResumeLayoutAll();



        }

        /// <summary>
        /// Adds the names of the .xml files in the folder to the base template list. A missing
        /// folder adds nothing. The extension test ignores case, but the duplicate test on names is
        /// case-sensitive.
        /// </summary>
        private void AddProcessDefinitionDocuments(string DirectoryName)
        {
            // A missing folder is skipped without an error, so either of the two template sources
            // may be absent.
            if (Directory.Exists(DirectoryName))
            {
                // Only files directly in the folder are listed. Subfolders are not searched.
                string[] Files = Directory.GetFiles(DirectoryName);
                if (Files.Length > 0)
                {
                    for (int i = 0; i < Files.Length; i++)
                    {
                        // For example, Arc.XML and Arc.xml both pass, while Arc.xml.bak has the
                        // extension .bak and is skipped.
                        if (Path.GetExtension(Files[i]).ToLower() == ".xml")
                        {
                            string  Name = Path.GetFileNameWithoutExtension(Files[i]);
                            bool AlreadyExistsInList = false;
                            for (int j = 0; j < m_BaseRsTemplates.Items.Count; j++)
                            {
                                if (Name == (string)m_BaseRsTemplates.Items[j])
                                {
                                    AlreadyExistsInList = true;
                                    break;
                                }
                            }
                            if (!AlreadyExistsInList)
                            {
                                m_BaseRsTemplates.Items.Add(Name);
                            }
                        }

                    }
                }

            }
        }


        /// <summary>
        /// Item 0 is always the empty "no case" entry. When the process has a case name, item 1 is
        /// that name and is selected. The folder scan below skips that name so it is not listed
        /// twice.
        /// </summary>
        private void pvInitCaseNameList()
        {


            // The list is rebuilt from scratch on each call, so entries from an earlier call do
            // not remain.
            m_VirtualArcCaseName.Items.Clear();
            m_VirtualArcCaseName.Items.Add("");
            if (_ProcessProperties.ProcessParameters.Name != "")
            {
                m_VirtualArcCaseName.Items.Add(_ProcessProperties.ProcessParameters.Name);
                m_VirtualArcCaseName.SelectedIndex = 1;
                // We have a case name so enable start if VirtualArc is installed
                if ( AppSettings.Global.VirtualArcSettings.Installed)
                {
                    m_LaunchVirtArc.Enabled = true;
                }
                else
                {
                    m_LaunchVirtArc.Enabled = false;
                }
            }
            else
            {
                m_VirtualArcCaseName.SelectedIndex = 0;
                m_LaunchVirtArc.Enabled = false;
            }

            // Only direct subfolders of the cases root are listed, and each one is kept only if
            // IsValidCaseDirectory accepts it.
            string[] CaseDirectories = System.IO.Directory.GetDirectories(AppSettings.cVirtualArcCasesDirectory);
            foreach (string CaseDirectory in CaseDirectories)
            {
                if (IsValidCaseDirectory(CaseDirectory))
                {
                    // Strips the cases root and its separator. For example, a root of C:\Cases and
                    // C:\Cases\Fillet1 give "Fillet1".
                    string ShortCaseName = CaseDirectory.Substring(AppSettings.cVirtualArcCasesDirectory.Length + 1);
                    // SelectedIndex is 1 here exactly when the process already had a case name,
                    // which was set at the top of this method.
                    if (m_VirtualArcCaseName.SelectedIndex == 1)
                    {
                        if (ShortCaseName != _ProcessProperties.ProcessParameters.Name)
                        {
                            m_VirtualArcCaseName.Items.Add(ShortCaseName);
                        }
                    }
                    else
                    {
                        m_VirtualArcCaseName.Items.Add(ShortCaseName);
                    }
                }
            }
        }

        /// <summary>
        /// A folder counts as a case only when it holds both indat.txt and Result.xml. Names are
        /// compared case-sensitively, and it returns as soon as both have been seen.
        /// </summary>
        private bool IsValidCaseDirectory(string FullPath)
        {
            // Both flags start false, so an empty or missing folder gives false.
            bool IndatFilePresent = false;
            bool ResulFilePresent = false;

            if (Directory.Exists(FullPath))
            {
                string[] Files = System.IO.Directory.GetFiles(FullPath);
                foreach (string FileName in Files)
                {
                    // Each listed path is checked with File.Exists before its file name is
                    // compared.
                    if (System.IO.File.Exists(FileName))
                    {
                        if (Path.GetFileName(FileName) == "indat.txt") IndatFilePresent = true;
                        if (Path.GetFileName(FileName) == "Result.xml") ResulFilePresent = true;
                        if ((IndatFilePresent) && (ResulFilePresent) ) return true; ;
                    }
                }
            }
            return false;


        }

		/// <summary>
		/// Writes every control back into _ProcessProperties, updates the templates and generic
		/// data, and saves to the station object. Lengths and angles are converted from the display
		/// unit to SI.
		/// </summary>
		public void ApplyChanges()
		{
            // Stopped before anything is written, so no tick can run pvLoadCaseFile in the middle
            // of the write-back.
            tiUpdateData.Stop();  // Just to be sure
            if (_VirtualArcStatus == 1) GraphicHelper.StopProgressBar();

			// The status is reset so that a timer tick arriving later cannot load a case into a
			// process that has already been saved.
			_VirtualArcStatus = 0; // Set status to not started. Otherwise data will not be updated if projec is closed while VirtualArc is running
            // Description and the enable flag are copied as shown, without checks.
            _ProcessProperties.Description = m_Description.Text;
			_ProcessProperties.ProcessParameters.Enabled = m_UseProcessParameters.Checked;

                // Index 0 is the current document, so only picking another entry changes the
                // definition.
                if (m_BaseRsTemplates.SelectedIndex != 0)
                {
                    _ProcessProperties.ProcessDefinitionDocumentName = (string)m_BaseRsTemplates.SelectedItem;
                }


            // Update process parameters
            ArcApproachOffset ApproachOffset = _ProcessProperties.ProcessParameters.ApproachOffset;
            // Offsets are converted from the active length unit to SI metres. For example, with
            // millimetres shown, a z of 50 is stored as 0.05.
            ApproachOffset.Enabled = m_AddApproach.Checked;
            ApproachOffset.Offset.x = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachOffset[0].Value);
            ApproachOffset.Offset.y = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachOffset[1].Value);
            ApproachOffset.Offset.z = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachOffset[2].Value);

            ArcDepartOffset DepartOffset = _ProcessProperties.ProcessParameters.DepartOffset;
            DepartOffset.Enabled = m_AddDepart.Checked;
            DepartOffset.Offset.x = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartOffset[0].Value);
            DepartOffset.Offset.y = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartOffset[1].Value);
            DepartOffset.Offset.z = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartOffset[2].Value);



            ArcRobotConfiguration RobotConfiguration = _ProcessProperties.ProcessParameters.RobotConfiguration;
            // Index 0 is "position in target reference" (TCP offset) and index 1 is stickout.
            // Exactly one of the two is enabled. The values of both are still saved.
            if (m_OffsetType.SelectedIndex == 0)
            {
                RobotConfiguration.TcpPosition.Enable = true;
                RobotConfiguration.ElectrodePosition.Enable = false;
            }
            else
            {
                RobotConfiguration.TcpPosition.Enable = false;
                RobotConfiguration.ElectrodePosition.Enable = true;
            }
            RobotConfiguration.TcpPosition.Value.x = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_TcpPosition[0].Value);
            RobotConfiguration.TcpPosition.Value.y = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_TcpPosition[1].Value);
            RobotConfiguration.TcpPosition.Value.z = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_TcpPosition[2].Value);
            RobotConfiguration.ElectrodePosition.Extension = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ElectrodePosition[0].Value);
            RobotConfiguration.ElectrodePosition.Offset = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ElectrodePosition[1].Value);
            // Angles are stored in radians. With degrees shown, 90 becomes about 1.571.
            RobotConfiguration.TorchAngle.Value.x = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_TorchAngle[0].Value);
            RobotConfiguration.TorchAngle.Value.y = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_TorchAngle[1].Value);
            RobotConfiguration.TorchAngle.Value.z = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_TorchAngle[2].Value);

            // Voltage and speeds are stored as entered, with no unit conversion.
            RobotConfiguration.Voltage = (float)m_WeldVoltage[0].Value;
            RobotConfiguration.WeldSpeed = (float)m_WeldSpeed[0].Value;
            RobotConfiguration.WireSpeed = (float)m_WireSpeed[0].Value;



            // Rows 0 and 1, voltage and current, are plain numbers. Rows 2 to 4 are lengths that
            // GetLengthDoubleData converts to SI.
            ArcSimulationData SimulationData = _ProcessProperties.ProcessParameters.SimulationData;
            // A cell that cannot be parsed keeps the previous value.
            SimulationData.Voltage = PpHelper.ReadCellAsDouble(m_ArcSimulationData[1,0], SimulationData.Voltage);
            SimulationData.Current = PpHelper.ReadCellAsDouble(m_ArcSimulationData[1,1], SimulationData.Current);
            // When a cell does not parse, GetLengthDoubleData also rewrites that cell with the
            // kept value in display units.
            SimulationData.Throat = GetLengthDoubleData(m_ArcSimulationData[1, 2], SimulationData.Throat);
            SimulationData.Leg = GetLengthDoubleData(m_ArcSimulationData[1, 3], SimulationData.Leg);
            SimulationData.Depth = GetLengthDoubleData(m_ArcSimulationData[1, 4], SimulationData.Depth);

            ArcObjectConfiguration ObjectConfiguration = _ProcessProperties.ProcessParameters.ObjectConfiguration;
            // Text cells are cast directly, so an empty cell can store null.
            ObjectConfiguration.Joint = (string)m_ArcObjectConfiguration[1, 0].Value;
            ObjectConfiguration.WeldPosition = (string)m_ArcObjectConfiguration[1, 1].Value;
            // Plate thicknesses use the same length conversion, so 5 shown in millimetres is
            // stored as 0.005.
            ObjectConfiguration.Plate1Thickness = GetLengthDoubleData(m_ArcObjectConfiguration[1, 2], ObjectConfiguration.Plate1Thickness);
            ObjectConfiguration.Plate2Thickness = GetLengthDoubleData(m_ArcObjectConfiguration[1, 3], ObjectConfiguration.Plate2Thickness);

            ArcProcess ArcProcess = _ProcessProperties.ProcessParameters.Process;
            // Rows 0 to 3, 5 and 6 are text cells. Row 4, the wire size, is a length and goes
            // through GetLengthDoubleData.
            ArcProcess.Type = (string)m_ArcProcess[1, 0].Value;
            ArcProcess.Mode = (string)m_ArcProcess[1, 1].Value;
            ArcProcess.Material = (string)m_ArcProcess[1, 2].Value;
            ArcProcess.WireType = (string)m_ArcProcess[1, 3].Value;
            // For example, a wire size of 1.2 shown in millimetres is stored as 0.0012.
            ArcProcess.WireSize = GetLengthDoubleData(m_ArcProcess[1, 4], ArcProcess.WireSize);
            ArcProcess.WireStandard = (string)m_ArcProcess[1, 5].Value;
            ArcProcess.GasType  = (string)m_ArcProcess[1, 6].Value;

            PowerSource PowerSource = _ProcessProperties.ProcessParameters.PowerSource;
            // Row 0 is the power source name and row 1 the manufacturer. Both are stored as text.
            PowerSource.Name = (string)m_PowerSource[1, 0].Value;
            PowerSource.Manufacturer = (string)m_PowerSource[1, 1].Value;



            // Runs for all six types. Each one clears and rebuilds its argument list from the
            // panel controls.
            UpdateInstructionArgumentDatas(_Task, (int)PpInstructionType.PpAir);
            UpdateInstructionArgumentDatas(_Task, (int)PpInstructionType.PpApproach);
            UpdateInstructionArgumentDatas(_Task, (int)PpInstructionType.PpProcStart);
            UpdateInstructionArgumentDatas(_Task, (int)PpInstructionType.PpProcVia);
            UpdateInstructionArgumentDatas(_Task, (int)PpInstructionType.PpProcEnd);
            UpdateInstructionArgumentDatas(_Task, (int)PpInstructionType.PpDepart);

            // Also update the generic data for speed, voltage, wire feed and current
            if (_ProcessProperties.ProcessParameters.Enabled)
            {
                // Update the main weldata data
                RsGenericDataDeclaration WeldData = GetGenDataUsedInInstruction(_Task, (int)PpInstructionType.PpProcStart, "welddata");
                if (WeldData != null)
                {
                    // The editor works on the declaration's expression. Components are changed in
                    // the editor and copied back to the declaration in one step below.
                    PpRapidExpressionEditor GenEditor = new PpRapidExpressionEditor(WeldData);
                    // Each component is written to both the main_ and the org_ names. A failure is
                    // logged and the remaining components are still tried.
                    if (!GenEditor.UpdateComponentValue("weld_speed", RobotConfiguration.WeldSpeed.ToString("0.0")))
                    {
                        // The format "0.0" keeps one decimal, so a weld speed of 12.34 is written
                        // as "12.3".
                        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_FailedToSet") +" "+ WeldData.Name + ".weld_speed=", RobotConfiguration.WeldSpeed.ToString("0.0"));
                        
                    }
                    // For old compability
                    if (!GenEditor.UpdateComponentValue("org_weld_speed", RobotConfiguration.WeldSpeed.ToString("0.0")))
                    {
                        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_FailedToSet") + " " + WeldData.Name + ".org_weld_speed=", RobotConfiguration.WeldSpeed.ToString("0.0"));
                    }
                    if (!GenEditor.UpdateComponentValue("main_arc.voltage", RobotConfiguration.Voltage.ToString("0.0")))
                    {
                        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_FailedToSet") + " " + WeldData.Name + ".main_arc.voltage=", RobotConfiguration.Voltage.ToString("0.0"));
                    }
                    // For old compability
                    if (!GenEditor.UpdateComponentValue("org_arc.voltage", RobotConfiguration.Voltage.ToString("0.0")))
                    {
                        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_FailedToSet") + " " + WeldData.Name + ".org_arc.voltage=", RobotConfiguration.Voltage.ToString("0.0"));
                    }
                    // Convert from m/min to mm/s
                    float WireSpeed = (RobotConfiguration.WireSpeed / 60 * 1000);
                    // For example, a WireSpeed of 10 gives 10 / 60 * 1000 = 166.67 here, which the
                    // "0" format writes as "167".
                    if (!GenEditor.UpdateComponentValue("main_arc.wirefeed", WireSpeed.ToString("0")))
                    {
                        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_FailedToSet") + " " + WeldData.Name + ".main_arc.wirefeed=", WireSpeed.ToString("0"));
                    }
                    // For old compability
                    if (!GenEditor.UpdateComponentValue("org_arc.wirefeed", WireSpeed.ToString("0")))
                    {
                        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_FailedToSet") + " " + WeldData.Name + ".org_arc.wirefeed=", WireSpeed.ToString("0"));
                    }
                    // Current comes from the simulation grid, not from the weld data boxes, and is
                    // written without decimals.
                    if (!GenEditor.UpdateComponentValue("main_arc.current", SimulationData.Current.ToString("0")))
                    {
                        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_FailedToSet") + " " + WeldData.Name + ".main_arc.current=", SimulationData.Current.ToString("0"));
                    }
                    // For old compability
                    if (!GenEditor.UpdateComponentValue("org_arc.current", SimulationData.Current.ToString("0")))
                    {
                        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_FailedToSet") + " " + WeldData.Name + ".org_arc.current=", SimulationData.Current.ToString("0"));
                    }
                    // Only the expression built up in the editor reaches the declaration, so this
                    // assignment must follow every UpdateComponentValue call.
                    WeldData.InitialExpression = GenEditor.Expression;
                }
                
            }

            PpGenericDataDescriptions GenDatas = _ProcessProperties.GenericDataDescriptions;
            // Rebuilt from scratch on each apply, so data that is no longer referenced drops out.
            // Contains inside the helpers prevents duplicates.
            GenDatas.List.Clear();
            // The six types are scanned in a fixed order, so listed data follows the order Air,
            // Approach, ProcStart, ProcVia, ProcEnd and Depart.
            AddUsedGenericRapidDatasFromMoveInst(_Task, GenDatas, (int)PpInstructionType.PpAir);
            AddUsedGenericRapidDatasFromMoveInst(_Task, GenDatas, (int)PpInstructionType.PpApproach);
            AddUsedGenericRapidDatasFromMoveInst(_Task, GenDatas, (int)PpInstructionType.PpProcStart);
            AddUsedGenericRapidDatasFromMoveInst(_Task, GenDatas, (int)PpInstructionType.PpProcVia);
            AddUsedGenericRapidDatasFromMoveInst(_Task, GenDatas, (int)PpInstructionType.PpProcEnd);
            AddUsedGenericRapidDatasFromMoveInst(_Task, GenDatas, (int)PpInstructionType.PpDepart);

            PpActionInstructions ActionInstructions = _ProcessProperties.ActionInstructionsAfter;
            // The stored list is emptied and rebuilt only from the lines that parse below.
            ActionInstructions.Clear();
            // Only lines that parse into an action instruction are kept. Other lines, blank ones
            // included, are dropped without a message.
            for (int i = 0; i < m_InstructionsAfter.Lines.Length; i++)
            {
                // The line is parsed here only as a test. A separate PpRapidInstruction is built
                // from the same text for storage.
                LgActionInstruction ActInst = new LgActionInstruction(_Task, new PpRapidInstruction(m_InstructionsAfter.Lines[i]));
                if (ActInst.ActionInstruction != null)
                {
                    // Data referenced by a follow-up line is checked after all the
                    // move-instruction data has been listed.
                    AddUsedGenericRapidDatasFromActionInst(_Task, GenDatas, ActInst);
                    ActionInstructions.Add(new PpRapidInstruction(m_InstructionsAfter.Lines[i]));
                }
            }


            // Stamps the format version saved with the properties.
            _ProcessProperties.Version = "5.14";
            // Everything above changes only _ProcessProperties and the task data. This call stores
            // the properties on the station object.
            _Process.SaveToStationObject(_Task, _ProcessProperties);



        }

        /// <summary>
        /// Reads a length cell and converts it to SI. When the cell does not parse, the default is
        /// written back in the display unit, so the grid shows the value that was kept.
        /// </summary>
        private double GetLengthDoubleData(DataGridViewCell Cell, double DefaultValue)
        {
            double Value;
            // For example, with millimetres shown, a cell of 5 returns 0.005. A cell of abc with a
            // default of 0.005 is rewritten to 5, and 0.005 is returned.
            if (PpHelper.ConvertCellValueToDouble(Cell, out Value))
            {
                return Quantity.Length.ActiveMeasuringUnit.ConvertToSI(Value);
            }
            else
            {
                Cell.Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(DefaultValue);
                return DefaultValue;
            }
        }


		/// <summary>
		/// Stops the VirtualArc polling and releases the process references. After this, handlers
		/// that reach _ProcessProperties must not run until UpdateControl is called again.
		/// </summary>
		public override void DeactivateControl()
		{
            tiUpdateData.Stop();  // Just to be sure
            // Unlike the other stops, the progress bar is stopped here whatever the status.
            GraphicHelper.StopProgressBar();
            _VirtualArcStatus = 0; // Set status to not started. Otherwise data will not be updated if projec is closed while VirtualArc is running

            // Only these three references are cleared. The argument arrays and the control
            // contents are kept until the next UpdateControl replaces them.
            _Task = null;
            _Process = null;
            _ProcessProperties = null;
            // Pending cell edits are committed after the references are cleared, so they reach
            // only the grids and not the process properties.
            m_ArcSimulationData.EndEdit();
            m_ArcProcess.EndEdit();
            m_PowerSource.EndEdit();
            m_ArcObjectConfiguration.EndEdit();
		}


		/// <summary>
		/// Creates the numeric field arrays and sizes the groups. The fixed sizes set by the
		/// designer are overridden here.
		/// </summary>
		private  void BuildControls()
		{
            // Layout is suspended for the whole build, and the ResumeLayout at the end applies it
            // once.
            this.SuspendLayout();


            // Clears any fixed tooltips first, so they are not set twice on the same controls.
            m_FixedToolTip.RemoveAll();

            // Label texts come from the resource manager and replace the designer texts.
            m_lbDescription.Text = ResManager.GetString("Label_Description");
            m_lbVirtualArcTemplateName.Text = ResManager.GetString("Label_VirtualArcTemplateName");
            m_UseProcessParameters.Text = ResManager.GetString("Label_UseProcessParameters");
            m_LaunchVirtArc.Text = ResManager.GetString("Label_LaunchVirtArc");
 


            // Stays set after BuildControls. It is only cleared at the end of the first
            // UpdateControl.
            _blockEventFlag = true;
            // Top and Left act as a running cursor, and each group below resets them before
            // placing its own controls.
            int Top = 0;
            int Left = 0;
            // Width of the instruction combos and their labels, and also the left indent of every
            // argument panel.
            int InstructionListWidth = 100;
            // Height given to each instruction combo.
            int ArgListsHeight = 21;

            // Checked while the flag is set, so the CheckedChanged handler does nothing.
            m_UseProcessParameters.Checked = true;
            m_FixedToolTip.SetToolTip(m_UseProcessParameters, ResManager.GetString("Tooltip_UseProcessParameters"));

            m_FixedToolTip.SetToolTip(m_VirtualArcCaseName, ResManager.GetString("Tooltip_VirtualArcTemplateName"));
            m_FixedToolTip.SetToolTip(m_LaunchVirtArc, ResManager.GetString("Tooltip_LaunchVirtArc"));

            m_lbBaseRsTemplates.Text = ResManager.GetString("Label_BaseRSProcessDefinitions")+":";
            m_FixedToolTip.SetToolTip(m_BaseRsTemplates, ResManager.GetString("Tooltip_BaseRSProcessDefinitions"));



            // Tracks the tallest parameter group. It starts at 100, so the tabs are never sized
            // below that.
            int GroupBoxHeight = 100;
            m_grAddApprDep.Text = ResManager.GetString("Label_AddApprDep");
            m_AddApproach.Text =  ResManager.GetString("Label_AddApproach");
            m_AddDepart.Text = ResManager.GetString("Label_AddDepart");
            Left = 2;
            Top = 4;


            // The group keeps its designer width. The controls inside are sized from it and
            // anchored left and right, so they stretch with it.
            m_grAddApprDep.Location = new Point(Left, Top);
            Left = 4; Top = 16;


            m_AddApproach.Location = new Point(Left, Top);
            // For example, a group 696 pixels wide gives a check box width of 696 - 2 * 4 = 688.
            m_AddApproach.Width = m_grAddApprDep.Width - 2 * Left;
            m_FixedToolTip.SetToolTip(m_AddApproach, ResManager.GetString("Tooltip_AddApproach"));
            Top += m_AddApproach.Height + 2;


            // The offset arrays are created in code and added to the group here, because the
            // designer does not hold them.
            m_ApproachOffset = new NumericTextBoxArray();
            m_ApproachOffset.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_ApproachOffset.Location = new Point(Left, Top);
            m_ApproachOffset.Name = "m_ApproachOffset";
            m_ApproachOffset.NumTextBoxes = 3;
            m_ApproachOffset.ShowLabel = true;
            m_ApproachOffset.Width  = m_grAddApprDep.Width - 2 * Left;
            m_grAddApprDep.Controls.Add(m_ApproachOffset);
            // The cursor moves below the array with a 4 pixel gap before the depart check box is
            // placed.
            Top += m_ApproachOffset.Height + 4;
            // The unit name in the label is read once, when the control is built.
            m_ApproachOffset.LabelText = ResManager.GetString("Label_Text_OFFSET_XYZ") + " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";


            m_AddDepart.Location = new Point(Left, Top);
            m_AddDepart.Width = m_grAddApprDep.Width - 2 * Left;
            m_FixedToolTip.SetToolTip(m_AddDepart, ResManager.GetString("Tooltip_AddDepart"));
            Top += m_AddDepart.Height + 2;


            m_DepartOffset = new NumericTextBoxArray();
            m_DepartOffset.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_DepartOffset.Location = new Point(Left, Top);
            m_DepartOffset.Name = "m_ApproachOffset";
            m_DepartOffset.NumTextBoxes = 3;
            m_DepartOffset.ShowLabel = true;
            m_DepartOffset.Width = m_grAddApprDep.Width - 2 * Left;
            m_DepartOffset.LabelText = ResManager.GetString("Label_Text_OFFSET_XYZ") + " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
            m_grAddApprDep.Controls.Add(m_DepartOffset);
            Top += m_DepartOffset.Height + 4;


            // The group height follows the content: the bottom of the last control plus 4.
            m_grAddApprDep.Height = Top;
            // Keeps the larger of this group's height and the running maximum.
            GroupBoxHeight = m_grAddApprDep.Height > GroupBoxHeight ? m_grAddApprDep.Height : GroupBoxHeight; 







            m_grRobotConfiguration.Text = ResManager.GetString("Label_RobotConfiguration");
            Left = 2;
            Top = 4;

            // Each group sits on its own tab page, so all of them can share the same top.
            m_grRobotConfiguration.Location = new Point(2, m_grAddApprDep.Top);
            Left = 4; Top = 16;

            m_OffsetType.Location = new Point(Left, Top);
            m_OffsetType.Width = m_grRobotConfiguration.Width - 2 * Left;
            Top += m_OffsetType.Height + 4;


            // The item order is fixed: index 0 is the TCP offset and index 1 the stickout.
            // ApplyChanges and UpdateArcProcessParametersControls read the index the same way.
            m_OffsetType.Items.Add(ResManager.GetString("OffsetType_PositionInTargetReference"));
            m_OffsetType.Items.Add(ResManager.GetString("OffsetType_PositionAsStickout"));
            // Set while events are blocked, so m_OffsetType_SelectedIndexChanged does not run. The
            // visibility is set directly a few lines below.
            m_OffsetType.SelectedIndex = 0;


            m_TcpPosition = new NumericTextBoxArray();
            m_TcpPosition.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_TcpPosition.Location = new Point(Left, Top);
            m_TcpPosition.Name = "m_TcpPosition";
            m_TcpPosition.NumTextBoxes = 3;
            m_TcpPosition.ShowLabel = true;
            m_TcpPosition.Width = m_OffsetType.Width;
            m_TcpPosition.LabelText = ResManager.GetString("Label_Text_OFFSET_XYZ") + " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
            m_grRobotConfiguration.Controls.Add(m_TcpPosition);

            m_ElectrodePosition = new NumericTextBoxArray();
            m_ElectrodePosition.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            // The electrode array shares its location with the TCP array. Only one of the two is
            // visible, depending on m_OffsetType.
            m_ElectrodePosition.Location = new Point(Left, Top);
            m_ElectrodePosition.Name = "m_ElectrodePosition";
            // Two boxes only: box 0 is the extension and box 1 the offset.
            m_ElectrodePosition.NumTextBoxes = 2;
            m_ElectrodePosition.ShowLabel = true;
            m_ElectrodePosition.Width = m_OffsetType.Width;
            m_ElectrodePosition.LabelText =   ResManager.GetString("Label_StickOutOffset")+ " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName +")";
            m_grRobotConfiguration.Controls.Add(m_ElectrodePosition);

            // Top advances only once for the two overlapping arrays.
            Top += m_ElectrodePosition.Height + 4;
            m_TcpPosition.Visible = true;
            m_ElectrodePosition.Visible = false;

            m_TorchAngle = new NumericTextBoxArray();
            m_TorchAngle.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_TorchAngle.Location = new Point(Left, Top);
            m_TorchAngle.Name = "m_ElectrodePosition";
            m_TorchAngle.NumTextBoxes = 3;
            m_TorchAngle.ShowLabel = true;
            m_TorchAngle.Width = m_OffsetType.Width;
            // The label names the active angle unit, while the values are stored in radians.
            m_TorchAngle.LabelText = ResManager.GetString("Label_Text_ANGLE_XYS") + " (" + Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")";
            m_grRobotConfiguration.Controls.Add(m_TorchAngle);
            // The cursor moves on, but the group height below is not taken from it.
            Top += m_TorchAngle.Height + 15;


            // Takes the height of the approach/depart group, so both tabs match.
            m_grRobotConfiguration.Height = m_grAddApprDep.Height;
            GroupBoxHeight = m_grRobotConfiguration.Height > GroupBoxHeight ? m_grRobotConfiguration.Height : GroupBoxHeight; 




            m_grWeldData.Text = ResManager.GetString("Template_WeldData");
            Left = 2;
            Top = 4;



            m_grWeldData.Location = new Point(Left, m_grRobotConfiguration.Top);
            Left = 4; Top = 16;

            // Weld speed, voltage and wire speed each get one box with a label and no unit name.
            m_WeldSpeed = new NumericTextBoxArray();
            m_WeldSpeed.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_WeldSpeed.Location = new Point(Left, Top);
            m_WeldSpeed.Name = "m_WeldSpeed";
            m_WeldSpeed.NumTextBoxes = 1;
            m_WeldSpeed.ShowLabel = true;
            m_WeldSpeed.Width = m_OffsetType.Width;
            m_WeldSpeed.LabelText = ResManager.GetString("Label_WeldSpeed");
            m_grWeldData.Controls.Add(m_WeldSpeed);
            Top += m_WeldSpeed.Height + 4;

            m_WeldVoltage = new NumericTextBoxArray();
            m_WeldVoltage.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_WeldVoltage.Location = new Point(Left, Top);
            m_WeldVoltage.Name = "m_WeldVoltage";
            m_WeldVoltage.NumTextBoxes = 1;
            m_WeldVoltage.ShowLabel = true;
            m_WeldVoltage.Width = m_OffsetType.Width;
            m_WeldVoltage.LabelText = ResManager.GetString("Label_WeldVoltage");
            m_grWeldData.Controls.Add(m_WeldVoltage);
            Top += m_WeldVoltage.Height + 4;


            m_WireSpeed = new NumericTextBoxArray();
            m_WireSpeed.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_WireSpeed.Location = new Point(Left, Top);
            m_WireSpeed.Name = "m_WireSpeed";
            m_WireSpeed.NumTextBoxes = 1;
            m_WireSpeed.ShowLabel = true;
            m_WireSpeed.Width = m_OffsetType.Width;
            m_WireSpeed.LabelText = ResManager.GetString("Label_WireFeedSpeed");
            m_grWeldData.Controls.Add(m_WireSpeed);
            Top += m_WireSpeed.Height + 4;

            // The weld data group keeps its designer height. The cursor above does not change it.
            GroupBoxHeight = m_grWeldData.Height > GroupBoxHeight ? m_grWeldData.Height : GroupBoxHeight; 





            // Arc Data
            m_grArcSimulationData.Text = ResManager.GetString("Template_SimulationData");
            Left = 2;
            Top = 4;
            m_grArcSimulationData.Location = new Point( 2, m_grWeldData.Top);
            m_ArcSimulationData.Location = new Point(4, 16);
            // The grid fills the group and leaves 4 pixels on each side and 16 at the top for the
            // caption. A 676 by 216 group gives a 668 by 196 grid.
            m_ArcSimulationData.Size = new Size(m_grArcSimulationData.Width - 8, m_grArcSimulationData.Height - 20);
            m_ArcSimulationData.Rows.Clear();
            // The row order here fixes the indices read in ApplyChanges and written in
            // UpdateArcProcessParametersControls (row 0 voltage ... row 4 depth). Keep all three
            // in step.
            m_ArcSimulationData.Rows.Add(5);
            UpdateDataGridView(m_ArcSimulationData[0, 0], ResManager.GetString("Simulation_Voltage"));
            UpdateDataGridView(m_ArcSimulationData[0, 1], ResManager.GetString("Simulation_Current"));
            UpdateDataGridView(m_ArcSimulationData[0, 2], ResManager.GetString("Simulation_Throat"));
            UpdateDataGridView(m_ArcSimulationData[0, 3], ResManager.GetString("Simulation_Leg"));
            UpdateDataGridView(m_ArcSimulationData[0, 4], ResManager.GetString("Simulation_Depth"));
            // With no new-row line the row count stays at exactly 5, which the fixed row indices
            // elsewhere depend on.
            m_ArcSimulationData.AllowUserToAddRows = false;
            GroupBoxHeight = m_grArcSimulationData.Height > GroupBoxHeight ? m_grArcSimulationData.Height : GroupBoxHeight; 



            // Object Configuration
            m_grArcObjectConfig.Text = ResManager.GetString("Template_ObjectConfiguration");
            Left = 2;
            Top = 4;
            m_grArcObjectConfig.Location = new Point(Left, m_grArcSimulationData.Top);
            m_ArcObjectConfiguration.Location = new Point(4, 16);
            m_ArcObjectConfiguration.Size = new Size(m_grArcObjectConfig.Width - 8, m_grArcObjectConfig.Height - 20);
            m_ArcObjectConfiguration.Rows.Clear();
            // Rows 0-3 map to Joint, WeldPosition, Plate1 and Plate2 in ApplyChanges.
            m_ArcObjectConfiguration.Rows.Add(4);
            UpdateDataGridView(m_ArcObjectConfiguration[0, 0], ResManager.GetString("ObjectConfiguration_Joint"));
            UpdateDataGridView(m_ArcObjectConfiguration[0, 1], ResManager.GetString("ObjectConfiguration_Position"));
            UpdateDataGridView(m_ArcObjectConfiguration[0, 2], ResManager.GetString("ObjectConfiguration_Plate_1_thickness"));
            UpdateDataGridView(m_ArcObjectConfiguration[0, 3], ResManager.GetString("ObjectConfiguration_Plate_2_thickness"));
            m_ArcObjectConfiguration.AllowUserToAddRows = false;
            GroupBoxHeight = m_grArcObjectConfig.Height > GroupBoxHeight ? m_grArcObjectConfig.Height : GroupBoxHeight;  



            // Arc Process
            m_grArcProcess.Text = ResManager.GetString("Template_ArcProcess");
            Left = 2;
            Top = 4;
            m_grArcProcess.Location = new Point(Left, m_grArcObjectConfig.Top);
            m_ArcProcess.Location = new Point(4, 16);
            m_ArcProcess.Size = new Size(m_grArcProcess.Width - 8, m_grArcProcess.Height - 20);
            m_ArcProcess.Rows.Clear();
            // Rows 0-6 map to Type through GasType in ApplyChanges.
            m_ArcProcess.Rows.Add(7);
            UpdateDataGridView(m_ArcProcess[0, 0], ResManager.GetString("ArcProcess_Type"));
            UpdateDataGridView(m_ArcProcess[0, 1], ResManager.GetString("ArcProcess_Mode"));
            UpdateDataGridView(m_ArcProcess[0, 2], ResManager.GetString("ArcProcess_Material"));
            UpdateDataGridView(m_ArcProcess[0, 3], ResManager.GetString("ArcProcess_WireType"));
            UpdateDataGridView(m_ArcProcess[0, 4], ResManager.GetString("ArcProcess_WireSize"));
            UpdateDataGridView(m_ArcProcess[0, 5], ResManager.GetString("ArcProcess_WireStandard"));
            UpdateDataGridView(m_ArcProcess[0, 6], ResManager.GetString("ArcProcess_GasType"));
            m_ArcProcess.AllowUserToAddRows = false;
            GroupBoxHeight = m_grArcProcess.Height > GroupBoxHeight ? m_grArcProcess.Height : GroupBoxHeight; 




            // Power Source
            m_grPowerSource.Text = ResManager.GetString("Template_PowerSource");
            Left = 2;
            Top = 4;
            m_grPowerSource.Location = new Point(Left, m_grArcProcess.Top);
            m_PowerSource.Location = new Point(4, 16);
            m_PowerSource.Size = new Size(m_grPowerSource.Width - 8, m_grPowerSource.Height - 20);
            m_PowerSource.Rows.Clear();
            // Two rows: row 0 is the name and row 1 the manufacturer.
            m_PowerSource.Rows.Add(2);
            UpdateDataGridView(m_PowerSource[0, 0], ResManager.GetString("PowerSource_Name"));
            UpdateDataGridView(m_PowerSource[0, 1], ResManager.GetString("PowerSource_Manufacturer"));
            m_PowerSource.AllowUserToAddRows = false;
            GroupBoxHeight = m_grPowerSource.Height > GroupBoxHeight ? m_grPowerSource.Height : GroupBoxHeight; 


            // For example, a tallest group of 218 gives tabs 228 high and a panel 238 high.
            m_ParameterTabs.Height =  GroupBoxHeight + 10;
            m_ParameterPanel.Height = GroupBoxHeight + 20;
            // The panel is 10 pixels narrower than this control.
            m_ParameterPanel.Width = this.Size.Width - 10;


            m_grTemplates.Text = ResManager.GetString("Template_templates");
            Left = 2;
            // The templates group starts 4 pixels below the parameter panel.
            Top = m_ParameterPanel.Top + m_ParameterPanel.Height + 4;
            m_grTemplates.Location = new Point(Left, Top);
            // Set to the full width of this control.
            m_grTemplates.Width = this.Width;


            Left = 4; Top = 16;
            // Left 4 and Top 16 leave room for the group caption above the first row.
            m_lbAir.Location = new Point(Left, Top);
            // Each instruction row is a label with the instruction combo below it at _labelHeight,
            // and the argument panel to their right.
            m_AirInstruction.Location = new Point(Left, Top + _labelHeight);
            m_AirInstruction.Size = new Size(InstructionListWidth, ArgListsHeight);
            m_lbAir.Size = new System.Drawing.Size(InstructionListWidth, _labelHeight);
            m_AirArgList.Location = new Point(Left + InstructionListWidth, Top);
            // For example, a group 725 wide gives panels 725 - 8 - 100 = 617 wide. The height of
            // 52 is more than the 14 pixel caption row plus the 21 pixel controls.
            m_AirArgList.Size = new Size(m_grTemplates.Width - 2 * Left -InstructionListWidth, 52);
            // Each row moves down by the panel height plus 4, so the rows start 56 pixels apart.
            Top += m_AirArgList.Height + 4;

            m_lbApproach.Location = new Point(Left, Top);
            m_ApproachInstruction.Location = new Point(Left, Top+ _labelHeight);
            m_ApproachInstruction.Size = new Size(InstructionListWidth, ArgListsHeight);
            // The later rows copy the Air row's label and panel sizes.
            m_lbApproach.Size = m_lbAir.Size;
            m_ApproachArgList.Location = new Point(Left + InstructionListWidth, Top);
            m_ApproachArgList.Size = m_AirArgList.Size;
            Top += m_ApproachArgList.Height + 4;

            m_lbProcStart.Location = new Point(Left, Top);
            m_ProcStartInstruction.Location = new Point(Left, Top + _labelHeight);
            m_ProcStartInstruction.Size = new Size(InstructionListWidth, ArgListsHeight);
            m_lbProcStart.Size = m_lbAir.Size;
            m_ProcStartArgList.Location = new Point(Left + InstructionListWidth, Top);
            m_ProcStartArgList.Size = m_AirArgList.Size;
            Top += m_ProcStartArgList.Height + 4;

            m_lbProcVia.Location = new Point(Left, Top);
            m_ProcViaInstruction.Location = new Point(Left, Top + _labelHeight);
            m_ProcViaInstruction.Size = new Size(InstructionListWidth, ArgListsHeight);
            m_lbProcVia.Size = m_lbAir.Size;
            m_ProcViaArgList.Location = new Point(Left + InstructionListWidth, Top);
            m_ProcViaArgList.Size = m_AirArgList.Size;
            Top += m_ProcViaArgList.Height + 4;

            m_lbProcEnd.Location = new Point(Left, Top);
            m_ProcEndInstruction.Location = new Point(Left, Top + _labelHeight);
            m_ProcEndInstruction.Size = new Size(InstructionListWidth, ArgListsHeight);
            m_lbProcEnd.Size = m_lbAir.Size;
            m_ProcEndArgList.Location = new Point(Left + InstructionListWidth, Top);
            m_ProcEndArgList.Size = m_AirArgList.Size;
            Top += m_ProcEndArgList.Height + 4;

            m_lbDepart.Location = new Point(Left, Top);
            m_DepartInstruction.Location = new Point(Left, Top + _labelHeight);
            m_DepartInstruction.Size = new Size(InstructionListWidth, ArgListsHeight);
            m_lbDepart.Size = m_lbAir.Size;
            m_DepartArgList.Location = new Point(Left + InstructionListWidth, Top);
            m_DepartArgList.Size = m_AirArgList.Size;
            Top += m_DepartArgList.Height + 4;



            // The group ends 4 pixels below the last argument panel.
            m_grTemplates.Height = Top;
            Top = m_grTemplates.Top + m_grTemplates.Height + 4;

            m_lbAir.Text = ResManager.GetString("Text_InstructionType_Air");
            m_lbApproach.Text = ResManager.GetString("Text_InstructionType_Approach");
            m_lbProcStart.Text = ResManager.GetString("Text_InstructionType_ProcStart");
            m_lbProcVia.Text = ResManager.GetString("Text_InstructionType_ProcVia");
            m_lbProcEnd.Text = ResManager.GetString("Text_InstructionType_ProcEnd");
            m_lbDepart.Text = ResManager.GetString("Text_InstructionType_Depart");


            m_grInstructionsAfter.Text = ResManager.GetString("Label_ActionInstructionsAfter");


            // The 80 matches the height given to the instructions-after group below.
            this.Height = Top + 80 + 4 + 2;
            panel1.Height = Top + 80 + 4;

            // The follow-up instructions group is placed 4 pixels below the templates group.
            m_grInstructionsAfter.Location = new Point(Left, Top);
            m_grInstructionsAfter.Size = new Size(m_grTemplates.Width, 80);

            m_InstructionsAfter.Location = new Point(Left, 16);
            // The text box fills the group below its caption and leaves 4 pixels on the sides and
            // at the bottom. For an 80 high group it is 80 - 16 - 4 = 60 pixels high.
            m_InstructionsAfter.Size = new Size(m_grInstructionsAfter.Width - 2*m_InstructionsAfter.Left, m_grInstructionsAfter.Height - m_InstructionsAfter.Top - 4);
            Top = m_grInstructionsAfter.Bottom + 4;
            // Each focus gain of this control writes a line to the output log.
            this.GotFocus += new System.EventHandler(ucProcessProperties_GotFocus);
            // These tabs are taken off the tab control, but their groups are still filled and
            // read, so their values keep round-tripping.
            m_ParameterTabs.Controls.Remove(m_tabWeldData);
            m_ParameterTabs.Controls.Remove(m_tabArcProcess);

            // Hide paramter, Virtual Arc stuff
            m_lbVirtualArcTemplateName.Visible = false;
            m_VirtualArcCaseName.Visible = false;
            m_LaunchVirtArc.Visible = false;



            this.ResumeLayout();
		}


        /// <summary>
        /// Writes an information line to the output log on every focus gain. Nothing else changes.
        /// </summary>
        private void ucProcessProperties_GotFocus(object sender, System.EventArgs e)
        {
            MainClass.OutputLog(LogMessageSeverity.Information, "ucProcessProperties_GotFocus", "");
        }


        /// <summary>
        /// Turns the column 0 cell into a read-only caption, leaving only column 1 editable.
        /// </summary>
        private void UpdateDataGridView(DataGridViewCell Cell, string Label)
        {
            // Column 0 holds the caption, and column 1 is read and written by the code that maps
            // rows to properties.
            Cell.Value = Label;
            Cell.Style.BackColor = SystemColors.Control;
            Cell.ReadOnly = true;
        }






        /// <summary>
        /// Parses a VirtualArc Result.xml into new parameters. An attribute that is missing keeps
        /// the ArcProcessParameters default. Any exception is logged, ProcessParameters comes back
        /// null and the method returns false.
        /// </summary>
        private bool ReadVirtualArcResultFile(string FileName, out ArcProcessParameters ProcessParameters)
        {
            // A fresh object, so any attribute or element missing from the file keeps the
            // constructor's default.
            ArcProcessParameters ArcProcessParameters = new ArcProcessParameters();
            // Declared outside the try, so the catch block can close it.
            TextReader Reader = null;
            const string NodeNameTemplate = "Template";
            const string NodeNamePowerSource = "PowerSource";
            const string NodeNameProcess = "Process";
            const string NodeNameObjectConfig = "ObjectConfig";
            const string NodeNameRobotConfig = "RobotConfig";
            const string NodeNameSimulation = "Simulation";
            try
            {
                // Opening a missing file throws here, and the catch block below handles it.
                Reader = new StreamReader(FileName);
                XmlTextReader XmlTextReader = new XmlTextReader(Reader);
                // DTDs are ignored and no resolver is set, so reading the file never fetches
                // external resources.
                XmlTextReader.DtdProcessing = DtdProcessing.Ignore;
                XmlTextReader.XmlResolver = null;

                // The first node is read here and is never examined by the switch.
                XmlTextReader.Read();
                // Each pass moves one node forward, and the loop ends when the reader reaches the
                // end of the file.
                while (XmlTextReader.Read())
                {
                    // MoveToContent skips whitespace, comments and processing instructions, so
                    // only content nodes reach the element test.
                    XmlTextReader.MoveToContent();
                    if (XmlTextReader.NodeType == XmlNodeType.Element)
                    {
                        // Elements are matched by name wherever they appear in the tree. Any other
                        // element name is ignored.
                        switch (XmlTextReader.Name)
                        {
                            case NodeNameTemplate:
                                {
                                    // GetAttribute returns null for a missing attribute, which is
                                    // why each value is tested before it is stored.
                                    string Name = XmlTextReader.GetAttribute("Name");
                                    if (Name != null)
                                    {
                                        ArcProcessParameters.Name = Name;
                                    }

                                    string Version = XmlTextReader.GetAttribute("Version");
                                    if (Version != null)
                                    {
                                        ArcProcessParameters.Version = Version;
                                    }
                                    break;
                                }
                            case NodeNamePowerSource:
                                {
                                    string Name = XmlTextReader.GetAttribute("Name");
                                    if (Name != null)
                                    {
                                        ArcProcessParameters.PowerSource.Name = Name;
                                    }

                                    string Manuf = XmlTextReader.GetAttribute("Manufacturer");
                                    if (Manuf != null)
                                    {
                                        ArcProcessParameters.PowerSource.Manufacturer = Manuf;
                                    }

                                    break;
                                }
                            case NodeNameProcess:
                                {

                                    // Text attributes of the process element are copied as they
                                    // stand, without checks.
                                    string Type = XmlTextReader.GetAttribute("Type");
                                    if (Type != null)
                                    {
                                        ArcProcessParameters.Process.Type = Type;
                                    }
                                    string Mode = XmlTextReader.GetAttribute("Mode");
                                    if (Mode != null)
                                    {
                                        ArcProcessParameters.Process.Mode = Mode;
                                    }
                                    string Material = XmlTextReader.GetAttribute("Material");
                                    if (Material != null)
                                    {
                                        ArcProcessParameters.Process.Material = Material;
                                    }

                                    string WireType = XmlTextReader.GetAttribute("WireType");
                                    if (WireType != null)
                                    {
                                        ArcProcessParameters.Process.WireType = WireType;
                                    }
                                    string WireSize = XmlTextReader.GetAttribute("WireSize");
                                    if (WireSize != null)
                                    {
                                        // The file gives millimetres. For example, "1.2" becomes
                                        // 0.0012 m. Text that does not parse falls back to 1.2 mm.
                                        ArcProcessParameters.Process.WireSize = PpHelper.ConvertToDouble(WireSize, 1.2) / 1000; // Presented in mm
                                    }
                                    string WireStandard = XmlTextReader.GetAttribute("WireStandard");
                                    if (WireStandard != null)
                                    {
                                        ArcProcessParameters.Process.WireStandard = WireStandard;
                                    }
                                    string GasType = XmlTextReader.GetAttribute("GasType");
                                    if (GasType != null)
                                    {
                                        ArcProcessParameters.Process.GasType = GasType;
                                    }

                                    break;
                                }
                            case NodeNameObjectConfig:
                                {
                                    string Joint = XmlTextReader.GetAttribute("Joint");
                                    if (Joint != null)
                                    {
                                        ArcProcessParameters.ObjectConfiguration.Joint = Joint;
                                    }


                                    string WeldPos = XmlTextReader.GetAttribute("WeldPos");
                                    if (WeldPos != null)
                                    {
                                        ArcProcessParameters.ObjectConfiguration.WeldPosition = WeldPos;
                                    }


                                    string Plate1Thickness = XmlTextReader.GetAttribute("Plate1Thickness");
                                    if (Plate1Thickness != null)
                                    {
                                        // Millimetres to metres, with 5 mm when the text does not
                                        // parse. So "8" becomes 0.008 and "x" becomes 0.005.
                                        ArcProcessParameters.ObjectConfiguration.Plate1Thickness = PpHelper.ConvertToDouble(Plate1Thickness, 5) / 1000; // Presented in mm
                                    }



                                    string Plate2Thickness = XmlTextReader.GetAttribute("Plate2Thickness");
                                    if (Plate2Thickness != null)
                                    {
                                        ArcProcessParameters.ObjectConfiguration.Plate2Thickness = PpHelper.ConvertToDouble(Plate2Thickness, 5) / 1000; // Presented in mm
                                    }

                                    break;
                                }
                            case NodeNameRobotConfig:
                                {
                                    ArcRobotConfiguration ArcRobotConfiguration = ArcProcessParameters.RobotConfiguration;
                                    // A case always sets up the tool in stickout mode, so loading
                                    // one switches m_OffsetType to index 1.
                                    ArcRobotConfiguration.ElectrodePosition.Enable = true;



                                    string Voltage = XmlTextReader.GetAttribute("Voltage");
                                    if (Voltage != null)
                                    {
                                        // Voltage, weld speed and wire feed speed are stored
                                        // without conversion. Text that does not parse gives 0 for
                                        // the voltage and 10 for each speed.
                                        ArcRobotConfiguration.Voltage = PpHelper.ConvertToFloat(Voltage, 0);
                                    }
                                    string WeldSpeed = XmlTextReader.GetAttribute("WeldSpeed");
                                    if (WeldSpeed != null)
                                    {
                                        ArcRobotConfiguration.WeldSpeed = PpHelper.ConvertToFloat(WeldSpeed, 10);
                                    }
                                    string WireFeedSpeed = XmlTextReader.GetAttribute("WireFeedSpeed");
                                    if (WireFeedSpeed != null)
                                    {
                                        ArcRobotConfiguration.WireSpeed = PpHelper.ConvertToFloat(WireFeedSpeed, 10);
                                    }

                                    string EE = XmlTextReader.GetAttribute("EE");
                                    if (EE != null)
                                    {
                                        // Stickout extension in millimetres. "15" becomes 0.015 m,
                                        // and text that does not parse gives 0.01 m.
                                        ArcRobotConfiguration.ElectrodePosition.Extension = PpHelper.ConvertToDouble(EE, 10) / 1000; // Presented in mm
                                    }

                                    string TorchAngle = XmlTextReader.GetAttribute("TorchAngle");
                                    if (TorchAngle != null)
                                    {
                                        // Degrees to radians, with the sign inverted. For example,
                                        // 45 becomes -0.785. PushDragAngle below keeps its sign.
                                        ArcRobotConfiguration.TorchAngle.Value.x = -System.Math.PI * (PpHelper.ConvertToDouble(TorchAngle, 45) / 180);
                                    }

                                    string PushDragAngle = XmlTextReader.GetAttribute("PushDragAngle");
                                    if (PushDragAngle != null)
                                    {
                                        // Degrees to radians without a sign change, so 10 becomes
                                        // about 0.1745.
                                        ArcRobotConfiguration.TorchAngle.Value.y = System.Math.PI * (PpHelper.ConvertToDouble(PushDragAngle, 45) / 180);
                                    }
                                    break;

                                }
                            case NodeNameSimulation:
                                {
                                    string Voltage = XmlTextReader.GetAttribute("Voltage");
                                    if (Voltage != null)
                                    {
                                        // Voltage and current are stored as read, with 25 and 200
                                        // when the text does not parse.
                                        ArcProcessParameters.SimulationData.Voltage = PpHelper.ConvertToDouble(Voltage, 25);
                                    }
                                    string Current = XmlTextReader.GetAttribute("Current");
                                    if (Current != null)
                                    {
                                        ArcProcessParameters.SimulationData.Current = PpHelper.ConvertToDouble(Current, 200);
                                    }
                                    string Throat = XmlTextReader.GetAttribute("Throat");
                                    if (Throat != null)
                                    {
                                        // Throat, leg and depth are millimetres converted to
                                        // metres, with 5 mm when the text does not parse.
                                        ArcProcessParameters.SimulationData.Throat = PpHelper.ConvertToDouble(Throat, 5) / 1000; // Presented in mm
                                    }
                                    string Leg = XmlTextReader.GetAttribute("Leg");
                                    if (Leg != null)
                                    {
                                        ArcProcessParameters.SimulationData.Leg = PpHelper.ConvertToDouble(Leg, 5) / 1000; // Presented in mm
                                    }
                                    string Depth = XmlTextReader.GetAttribute("Depth");
                                    if (Depth != null)
                                    {
                                        ArcProcessParameters.SimulationData.Depth = PpHelper.ConvertToDouble(Depth, 5) / 1000; // Presented in mm
                                    }
                                    break;
                                }
                        }
                    }
                }
                // Reached only when the whole file was read without an exception.
                Reader.Close();
                ProcessParameters = ArcProcessParameters;
                return true;

            }
            catch (Exception ex)
            {
                if (Reader != null) Reader.Close();
                MainClass.OutputLog(LogMessageSeverity.Warning, "ReadVirtualArcResultFile: ", ex.Message);
                ProcessParameters = null;
                return false;

            }

        }




        /// <summary>
        /// Fills the controls from parameters held in SI units. The handlers stay blocked or only
        /// toggle visibility, so this does not write back.
        /// </summary>
        private void UpdateArcProcessParametersControls(ArcProcessParameters ProcessParameters)
        {
            // m_AddApproach and m_AddDepart have no change handler, so checking them here only
            // changes what is shown.
            ArcApproachOffset ApproachOffset = ProcessParameters.ApproachOffset;
            if (ApproachOffset.Enabled)
            {
                m_AddApproach.Checked = true;
                // For example, an SI offset of 0.01 shows as 10 when millimetres are active.
                m_ApproachOffset[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(ApproachOffset.Offset.x);
                m_ApproachOffset[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(ApproachOffset.Offset.y);
                m_ApproachOffset[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(ApproachOffset.Offset.z);
            }
            else
            {
                m_AddApproach.Checked = false;
                // A disabled offset shows the default of (0, 0, 0.05 m), which is 50 mm along z,
                // rather than the stored values.
                m_ApproachOffset[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(0);
                m_ApproachOffset[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(0);
                m_ApproachOffset[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(0.05);

            }

            ArcDepartOffset DepartOffset = ProcessParameters.DepartOffset;
            if (DepartOffset.Enabled)
            {
                m_AddDepart.Checked = true;
                m_DepartOffset[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(DepartOffset.Offset.x);
                m_DepartOffset[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(DepartOffset.Offset.y);
                m_DepartOffset[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(DepartOffset.Offset.z);
            }
            else
            {
                m_AddDepart.Checked = false;
                m_DepartOffset[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(0);
                m_DepartOffset[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(0);
                m_DepartOffset[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(0.05);
            }

            ArcRobotConfiguration RobotConfiguration = ProcessParameters.RobotConfiguration;
            // The offset type and the visibility of both position arrays are set together here.
            // Every caller in this class sets _blockEventFlag first, so the combo handler does not
            // run.
            if (RobotConfiguration.ElectrodePosition.Enable)
            {
                m_OffsetType.SelectedIndex = 1;
                m_TcpPosition.Visible = false;
                m_ElectrodePosition.Visible = true;
            }
            else
            {
                m_OffsetType.SelectedIndex = 0;
                m_TcpPosition.Visible = true;
                m_ElectrodePosition.Visible = false;
            }
            // Both position arrays are filled, whichever one is visible, so switching the offset
            // type shows stored values.
            m_TcpPosition[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(RobotConfiguration.TcpPosition.Value.x);
            m_TcpPosition[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(RobotConfiguration.TcpPosition.Value.y);
            m_TcpPosition[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(RobotConfiguration.TcpPosition.Value.z);
            m_ElectrodePosition[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(RobotConfiguration.ElectrodePosition.Extension);
            m_ElectrodePosition[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(RobotConfiguration.ElectrodePosition.Offset);

            m_TorchAngle[0].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(RobotConfiguration.TorchAngle.Value.x);
            m_TorchAngle[1].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(RobotConfiguration.TorchAngle.Value.y);
            m_TorchAngle[2].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(RobotConfiguration.TorchAngle.Value.z);

            float Voltage = RobotConfiguration.Voltage;
            // Voltage and both speeds are shown as stored, without unit conversion.
            m_WeldVoltage[0].Value = (double)Voltage;
            m_WeldSpeed[0].Value = RobotConfiguration.WeldSpeed;
            m_WireSpeed[0].Value = RobotConfiguration.WireSpeed;

            ArcSimulationData ArcSimulationData = ProcessParameters.SimulationData;
            // The row indices match those read in ApplyChanges. Voltage and current are shown raw,
            // and throat, leg and depth in the display length unit.
            m_ArcSimulationData[1, 0].Value = ArcSimulationData.Voltage;
            m_ArcSimulationData[1, 1].Value = ArcSimulationData.Current;
            m_ArcSimulationData[1, 2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(ArcSimulationData.Throat);
            m_ArcSimulationData[1, 3].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(ArcSimulationData.Leg);
            m_ArcSimulationData[1, 4].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(ArcSimulationData.Depth);

            ArcObjectConfiguration ObjectConfiguration = ProcessParameters.ObjectConfiguration;
            // Text rows are set as stored, and a null string leaves the cell empty.
            m_ArcObjectConfiguration[1, 0].Value = ObjectConfiguration.Joint;
            m_ArcObjectConfiguration[1, 1].Value = ObjectConfiguration.WeldPosition;
            m_ArcObjectConfiguration[1, 2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(ObjectConfiguration.Plate1Thickness);
            m_ArcObjectConfiguration[1, 3].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(ObjectConfiguration.Plate2Thickness);

            ArcProcess ArcProcess = ProcessParameters.Process;
            m_ArcProcess[1, 0].Value = ArcProcess.Type;
            m_ArcProcess[1, 1].Value = ArcProcess.Mode;
            m_ArcProcess[1, 2].Value = ArcProcess.Material;
            m_ArcProcess[1, 3].Value = ArcProcess.WireType;
            m_ArcProcess[1, 4].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(ArcProcess.WireSize);
            m_ArcProcess[1, 5].Value = ArcProcess.WireStandard;
            m_ArcProcess[1, 6].Value = ArcProcess.GasType;

            PowerSource PowerSource = ProcessParameters.PowerSource;
            m_PowerSource[1, 0].Value = PowerSource.Name;
            m_PowerSource[1, 1].Value = PowerSource.Manufacturer;


        }













		/// <summary>
		/// Adds the generic data referenced by modifiable arguments of one type. Data that cannot
		/// be found in the task is skipped.
		/// </summary>
		private void AddUsedGenericRapidDatasFromMoveInst(RsTask Task, PpGenericDataDescriptions GenericRapidDatas, int InstructionType)
		{
            // A new LgTask wrapper is made on each call to search the task's data.
            LgTask LgTask = new LgTask(Task);
            PpInstructionArgumentData[] ArgumentDatas = GetArgDataArray(InstructionType);
            // An instruction type without an argument array adds nothing.
            if(ArgumentDatas == null) return;
			foreach(PpInstructionArgumentData InstArgData in ArgumentDatas)
			{
				// Only arguments that are modifiable and that reference data are looked up.
				if((InstArgData.ModifyEnabled) & InstArgData.IsDataReferenced )
				{
                    // The lookup uses the argument's data type and its value as the data name. A
                    // name with no declaration in the task is skipped.
                    RsGenericDataDeclaration GenericRapidData =  LgTask.FindGenericData(InstArgData.DataType, InstArgData.Value);
					if(GenericRapidData != null)
					{
						PpGenericDataDescription GenDataDesc = new PpGenericDataDescription( GenericRapidData);
						if(!GenericRapidDatas.Contains(GenDataDesc))
						{
							GenericRapidDatas.List.Add( GenDataDesc);
						}
					}
				}
			}
		}


        /// <summary>
        /// Returns the first match in argument order. The type comparison ignores case. Unlike the
        /// sibling helpers there is no null check on the array.
        /// </summary>
        private RsGenericDataDeclaration GetGenDataUsedInInstruction(RsTask Task, int InstructionType, string DataType)
        {
            LgTask LgTask = new LgTask(Task);
            PpInstructionArgumentData[] ArgumentDatas = GetArgDataArray(InstructionType);
            foreach (PpInstructionArgumentData InstArgData in ArgumentDatas)
            {
                // Both sides are compared in lower case, so a base type of "WeldData" also matches
                // "welddata".
                if ((InstArgData.ModifyEnabled) & InstArgData.IsDataReferenced && InstArgData.Enabled && InstArgData.BaseDataType.ToLower() == DataType.ToLower())
                {
                    RsGenericDataDeclaration GenericRapidData = LgTask.FindGenericData(InstArgData.DataType, InstArgData.Value);
                    // The search stops at the first declaration found, and later arguments are not
                    // checked.
                    if (GenericRapidData != null) return GenericRapidData;
                }
            }
            return null;
        }



		/// <summary>
		/// Collects the generic data referenced by one parsed follow-up instruction. Its arguments
		/// come from the parsed instruction, not from a panel array, and only modifiable,
		/// data-referencing arguments whose data exists in the task are added.
		/// </summary>
		private void AddUsedGenericRapidDatasFromActionInst(RsTask Task, PpGenericDataDescriptions GenericRapidDatas, LgActionInstruction lgActionInst)
		{
            LgTask LgTask = new LgTask(Task);
			PpInstructionArgumentData [] ArgumentDatas = lgActionInst.GetPpInstructionArgumentDatas();
			// An instruction without arguments adds nothing.
			if(ArgumentDatas == null) return;
			foreach(PpInstructionArgumentData InstArgData in ArgumentDatas)
			{
				if((InstArgData.ModifyEnabled) & InstArgData.IsDataReferenced )
				{
                    RsGenericDataDeclaration GenericRapidData = LgTask.FindGenericData(InstArgData.DataType, InstArgData.Value);
					if(GenericRapidData != null)
					{
						PpGenericDataDescription GenDataDesc = new PpGenericDataDescription( GenericRapidData);
                        // Data used only by the follow-up instructions is listed but is marked not
                        // to sync to the program module.
                        GenDataDesc.SyncToProgramModule = false;
						if(!GenericRapidDatas.Contains(GenDataDesc))
						{
							GenericRapidDatas.List.Add( GenDataDesc);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the argument panel back into the argument data and the template's common argument
		/// list. It relies on panel control i matching ArgumentDatas[i], which
		/// FillInstArgumentPanel guarantees.
		/// </summary>
		private void UpdateInstructionArgumentDatas(RsTask Task, int InstructionType)
		{
			// The common data for this type is rebuilt, not merged: its argument list is emptied
			// here and filled again below.
			PpRsProcessTemplateCommonData ProcessTemplateCommonData = _ProcessProperties.GetCommonProcessTemplateData(InstructionType);
			ProcessTemplateCommonData.ArgumentList.Clear();

            // The motion type is the item selected in this type's instruction combo.
            PpActiveMotionType ActiveMotionType = GetActiveMotionType(InstructionType);
            ProcessTemplateCommonData.ActiveMotionType = ActiveMotionType.MotionType;
            // The motion type picked in the instruction combo is pushed to both the common data
            // and the process definition.
            _Process.GetDefinitionByInstructionType(InstructionType).MotionType = ProcessTemplateCommonData.ActiveMotionType;


            PpInstructionArgumentData[] ArgumentDatas = GetArgDataArray(InstructionType);
            Panel ArgList = GetArgList(InstructionType);

			// With no array the list stays empty, the motion type is still set, and the template
			// is not updated.
			if (ArgumentDatas == null) return;
			for(int i = 0 ; i < ArgumentDatas.Length; i++)
			{
				// Controls shown as labels are skipped, so read-only arguments are never added to
				// the common argument list.
				if(ArgList.Controls[i] is ComboBox)
				{
					ComboBox cb = (ComboBox)ArgList.Controls[i];
					ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)cb.Tag;
					PpInstructionArgumentData InstArgData = ArgumentDatas[i];

					// Only string and num arguments use DropDown, so only there can the user type
					// a value.
					if(cb.DropDownStyle == ComboBoxStyle.DropDown)
					{
						string ValueString = string.Empty; 
						object SelectedItem = cb.SelectedItem;
						// If the user typed text, it wins over the selected item. The text is
						// normalised as a RAPID num or string literal.
						if(SelectedItem != null && !TagInfo.TextChanged)
						{
							ValueString = SelectedItem.ToString(); 
						}
						else
						{
							// Text made only of spaces becomes empty, which turns an optional
							// argument off below.
							ValueString = cb.Text.Trim();
							if(ValueString.Length > 0)
							{
								if(InstArgData.BaseDataType == "num" )
								{
									// Num text goes through RapidNumValue with InitValue as its
									// fallback, and string text through RapidStringValue. Other
									// base types keep the trimmed text.
									ValueString = PpHelper.RapidNumValue(ValueString, InstArgData.InitValue, false);
								}
								else if(InstArgData.BaseDataType == "string")
								{
									ValueString = PpHelper.RapidStringValue(ValueString);
								}
							}
							else
							{
								ValueString = string.Empty;   
							}
						}


						// Only a changed value sets Modified. An unchanged one leaves the flags as
						// they were.
						if(ValueString != InstArgData.Value)
						{
							InstArgData.Value = ValueString;
							InstArgData.Modified = true;
							// An optional argument is enabled exactly when it has a value.
							if(InstArgData.Optional) 
							{
								if(InstArgData.Value.Length > 0)
									InstArgData.Enabled = true;
								else
									InstArgData.Enabled = false;
							}
						}
					}
                    else if (InstArgData.DataType.ToLower() == "switch")
                    {
                        // For a switch, Value holds the selected index as "0" or "1" (set when the
                        // panel is built). Index 1 means enabled. Value itself is not updated
                        // here.
                        if (cb.SelectedIndex.ToString() != InstArgData.Value)
                        {
                            InstArgData.Modified = true;
                            if (cb.SelectedIndex == 1)
                                InstArgData.Enabled = true;
                            else
                                InstArgData.Enabled = false;
                        }

                    }
					else
					{
						// For the other list-only types the chosen item is the value. With nothing
						// selected the stored value is kept.
						object SelectedItem = cb.SelectedItem;
						if(SelectedItem != null && SelectedItem.ToString() != InstArgData.Value)
						{
							InstArgData.Value = SelectedItem.ToString();
							InstArgData.Modified = true;
							if(InstArgData.Optional) 
							{
								if(InstArgData.Value.Length > 0)
									InstArgData.Enabled = true;
								else
									InstArgData.Enabled = false;
							}
						}
					}
					if(InstArgData.Enabled)
					{
						// A switch is written by name only, with an empty value.
						if(InstArgData.DataType.ToLower() == "switch")
						{
							ProcessTemplateCommonData.ArgumentList.Add(new PpCommonInstructionArgument(InstArgData.ParameterName, ""));
						}
						else
						{
							ProcessTemplateCommonData.ArgumentList.Add(new PpCommonInstructionArgument(InstArgData.ParameterName, InstArgData.Value));
						}
					}

				}
			}
            // Hands the edited array and the chosen motion type to the process, which updates its
            // template for this instruction type.
            _Process.UpdateRsProcessTemplate(Task, InstructionType, ArgumentDatas, ProcessTemplateCommonData.ActiveMotionType);
		}





		/// <summary>
		/// Lists the Joint template first and the Linear template second. Only the ones
		/// that exist are added. The active one is selected; if neither is active, item 0 is
		/// selected.
		/// </summary>
		private void FillInstList(int InstructionType)
		{
            // Stays 0 unless the active motion type is found among the templates added below.
            int ListIndex = 0;
			ComboBox cbInstructionList = GetInstructionList(InstructionType);
			cbInstructionList.Items.Clear();
            Definition Definition = _Process.GetDefinitionByInstructionType(InstructionType);
            LgTask LgTask = new LgTask(_Task);
            // The process template is looked up by the definition name and template name of this
            // instruction type.
            RsProcessTemplate ProcessTemplate =  LgTask.GetRsProcessTemplate(Definition.DefinitionName, Definition.TemplateName);

            RsInstructionTemplate JointTemplate = ProcessTemplate.GetTemplate(MotionType.Joint);
			if(JointTemplate != null)
			{
                // Each item carries its template name and motion type, and GetActiveMotionType
                // casts SelectedItem back to this type.
                cbInstructionList.Items.Add(new PpActiveMotionType(JointTemplate.Name, MotionType.Joint));
                if (ProcessTemplate.ActiveMotionType == MotionType.Joint)
                {
                    // For example, when both templates exist and Linear is active, the items are
                    // Joint and Linear and the index is 1.
                    ListIndex = cbInstructionList.Items.Count - 1;
                }
			}

            RsInstructionTemplate LinearTemplate = ProcessTemplate.GetTemplate(MotionType.Linear);
            if (LinearTemplate != null)
			{
                cbInstructionList.Items.Add(new PpActiveMotionType(LinearTemplate.Name, MotionType.Linear));
                if (ProcessTemplate.ActiveMotionType == MotionType.Linear)
                {
                    ListIndex = cbInstructionList.Items.Count - 1;
                }
			}

		    // If the flag were clear, this selection would make the instruction handler fetch a
		    // new array. The only caller in this class runs it with the flag set.
		    cbInstructionList.SelectedIndex = ListIndex;

		}








		/// <summary>
		/// Builds the panel in two passes: all value controls first, then all caption labels.
		/// LayoutArgControls and UpdateInstructionArgumentDatas depend on that order and on one
		/// control per argument.
		/// </summary>
		private void FillInstArgumentPanel(int InstructionType)
		{
            PpInstructionArgumentData[] ArgumentDatas = GetArgDataArray(InstructionType);
            Panel ArgList = GetArgList(InstructionType);

            // The old controls are removed first, so an instruction type without an array leaves
            // its panel empty.
            ArgList.Controls.Clear();
			if (ArgumentDatas == null) return;
			for(int i = 0 ; i < ArgumentDatas.Length; i++)
			{
				PpInstructionArgumentData InstArgData = ArgumentDatas[i];
				if(InstArgData.DataType == "switch")
				{
					// A switch always gets a list of two, index 0 disabled and index 1 enabled,
					// selected from the Enabled flag.
					ComboBox cb = new ComboBox();
                    cb.DropDownStyle = ComboBoxStyle.DropDownList;
					ArgList.Controls.Add(cb);
                    cb.Items.Add(ResManager.GetString("FUNCTION_DISABLED"));
                    cb.Items.Add(ResManager.GetString("FUNCTION_ENABLED"));
					if(InstArgData.Enabled)
						cb.SelectedIndex = 1;
					else
						cb.SelectedIndex = 0;
					// The index string is stored so that a later change can be detected by
					// comparing against SelectedIndex.ToString().
					InstArgData.Value = cb.SelectedIndex.ToString();
					// The tag holds the array index, the current selection and the instruction
					// type, which the handlers use to find the argument again.
					ComboBoxTagInfo TagInfo = new ComboBoxTagInfo(i, cb.SelectedIndex, InstructionType);
                    // A switch list is complete already, so cb_Enter must not append data names to
                    // it.
                    TagInfo.ListFilled = true;
                    cb.Tag = TagInfo;
                    cb.Enter += new System.EventHandler(cb_Enter);
					cb.SelectedIndexChanged += new System.EventHandler(cb_SelectedIndexChanged);
					cb.TextChanged += new System.EventHandler(cb_TextChanged);
				}
                else if (InstArgData.ModifyEnabled == false || ArgumentAssignedWhenCreated(InstArgData))
                {
                    Label Label = new Label();
                    Label.TextAlign = ContentAlignment.MiddleLeft;
                    Label.BorderStyle = BorderStyle.FixedSingle;
                    ArgList.Controls.Add(Label);
                    Label.Text = InstArgData.Value;
                }
				else if (InstArgData.BaseDataType.ToLower()  == "string")  
				{
					ComboBox cb = new ComboBox();
                    cb.DropDownStyle = ComboBoxStyle.DropDown;
					ArgList.Controls.Add(cb);
					if(InstArgData.Optional)
					{
						// An empty entry lets an optional argument be switched off.
						cb.Items.Add(string.Empty);
					}
					if(InstArgData.Enabled)
					{
						cb.Items.Add(InstArgData.Value);
					}
					// The last item is selected. An optional, enabled argument has the empty entry
					// and its value, so index 1. A disabled one has only the empty entry, so index
					// 0.
					cb.SelectedIndex = cb.Items.Count - 1;
					ComboBoxTagInfo TagInfo = new ComboBoxTagInfo(i, cb.SelectedIndex, InstructionType);
					cb.Tag = TagInfo;
					cb.Enter += new System.EventHandler(cb_Enter);
					cb.SelectedIndexChanged += new System.EventHandler(cb_SelectedIndexChanged);
					cb.TextChanged += new System.EventHandler(cb_TextChanged);				
				}
				else if(InstArgData.BaseDataType.ToLower() == "num")
				{
					// A num argument is editable so that a number can be typed, and cb_TextChanged
					// normalises the text as it changes.
					ComboBox cb = new ComboBox();
                    cb.DropDownStyle = ComboBoxStyle.DropDown;
					ArgList.Controls.Add(cb);
					if (InstArgData.Optional)
					{
						cb.Items.Add(string.Empty);
						if(InstArgData.Enabled)
						{
							cb.Items.Add(InstArgData.Value);
						}
                        if (InstArgData.IsDataReferenced)
                        {
                            cb.Items.Add(ResManager.GetString("CREATE_NEW_GEN_DATA"));
                        }
					}
					else
					{
						cb.Items.Add(InstArgData.Value);
                        if (InstArgData.IsDataReferenced)
                        {
                            cb.Items.Add(ResManager.GetString("CREATE_NEW_GEN_DATA"));
                        }
					}
                    if (InstArgData.IsDataReferenced)
                    {
                        // The create-new entry is always last, so Count - 2 selects the current
                        // value, or the empty entry when there is none.
                        cb.SelectedIndex = cb.Items.Count - 2;
                    }
                    else
                    {
					    cb.SelectedIndex = cb.Items.Count - 1;
                    }
					ComboBoxTagInfo TagInfo = new ComboBoxTagInfo(i, cb.SelectedIndex, InstructionType);
					cb.Tag = TagInfo;
					cb.Enter += new System.EventHandler(cb_Enter);
					cb.SelectedIndexChanged += new System.EventHandler(cb_SelectedIndexChanged);
					cb.TextChanged += new System.EventHandler(cb_TextChanged);				
				}
				else
				{
					// Any other base type can only be chosen from the list. The task's data names
					// are added the first time the combo is entered.
					ComboBox cb = new ComboBox();
                    cb.DropDownStyle = ComboBoxStyle.DropDownList;
					ArgList.Controls.Add(cb);
					if (InstArgData.Optional)
					{
						cb.Items.Add(string.Empty);
						if(InstArgData.Enabled)
						{
							cb.Items.Add(InstArgData.Value);
						}
                        if (InstArgData.IsDataReferenced)
                        {
                            cb.Items.Add(ResManager.GetString("CREATE_NEW_GEN_DATA"));
                        }
					}
					else
					{
						cb.Items.Add(InstArgData.Value);
                        if (InstArgData.IsDataReferenced)
                        {
                            cb.Items.Add(ResManager.GetString("CREATE_NEW_GEN_DATA"));
                        }
					}
                    if (InstArgData.IsDataReferenced)
                    {
                        cb.SelectedIndex = cb.Items.Count - 2;
                    }
                    else
                    {
                        cb.SelectedIndex = cb.Items.Count - 1;
                    }
					// The same tag as on the other combos, set without a local variable.
					cb.Tag = new ComboBoxTagInfo(i, cb.SelectedIndex, InstructionType);
					cb.Enter += new System.EventHandler(cb_Enter);
					cb.SelectedIndexChanged += new System.EventHandler(cb_SelectedIndexChanged);
					cb.TextChanged += new System.EventHandler(cb_TextChanged);				
				}
			}
				
			// Captions are added after all value controls. Each argument added exactly one value
			// control above, so the caption of argument i sits at control index i plus the
			// argument count.
			for(int i = 0 ; i < ArgumentDatas.Length; i++)
			{
				Label ArgLabel = new Label();
                ArgLabel.AutoSize = false;
                ArgLabel.TextAlign = ContentAlignment.MiddleLeft;
				ArgLabel.BorderStyle = BorderStyle.FixedSingle;
				ArgList.Controls.Add(ArgLabel);
				PpInstructionArgumentData InstArgData = ArgumentDatas[i];
                ArgLabel.Text = InstArgData.ParameterText;
                m_ToolTip.SetToolTip(ArgLabel, InstArgData.ToolTipText);
			}
            // LayoutArgControls may add one button per data-referencing combo, after the captions.
            LayoutArgControls(ArgList, ArgumentDatas);

		}




        /// <summary>
        /// These data types, and the SeamName string, get their values when the instruction is
        /// created, so they are shown read-only.
        /// </summary>
        private bool ArgumentAssignedWhenCreated(PpInstructionArgumentData ArgData)
        {
            // Data types are compared exactly as written, including case.
            if (ArgData.DataType == "robtarget") return true;
            if (ArgData.DataType == "jointtarget") return true;
            if (ArgData.DataType == "tooldata") return true;
            if (ArgData.DataType == "wobjdata") return true;
            if (ArgData.DataType == "syncident") return true;
            if (ArgData.DataType == "identno") return true;
            // A string argument is read-only only when its parameter is named SeamName.
            if (ArgData.DataType == "string")
            {
                if (ArgData.ParameterName == "SeamName")
                    return true;
                else
                    return false;
            }
            return false;
        }



		/// <summary>
		/// Places value controls on row _labelHeight and captions on row 0, side by side.
		/// ComboBoxCount is taken before any "..." buttons are appended. Buttons go to the end of
		/// the collection, so index i + ComboBoxCount still reaches the caption.
		/// </summary>
		private void LayoutArgControls(Panel ArgList, PpInstructionArgumentData[] InstructionArgumentDatas)
		{
            ArgList.SuspendLayout(); 

			// Every value control and caption is 21 pixels high, and placement starts at x 4.
			int Height = 21;
			int Left = 4;
			int Top = 0;

			
			int ControlCount = ArgList.Controls.Count;

			if(ControlCount > 0)
			{
				// Half the controls are value controls. For example, 4 arguments give 8 controls
				// and 4 columns.
				int ComboBoxCount = ControlCount/2;
				int ArgumentButtonWidth = 24;
				for(int i = 0; i < ComboBoxCount; i++)
				{
					// Default column width for combos. Read-only labels use 65 instead.
					int Width = 85;
					if(ArgList.Controls[i] is ComboBox)
					{
						ComboBox cb = (ComboBox)ArgList.Controls[i];
						ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)cb.Tag;

						if(InstructionArgumentDatas[TagInfo.Index].IsDataReferenced)
						{
							Button ModifyGenDataButton = new Button();
							// The button's Tag is the control index, which is what
							// modifyGenDataButton_Click uses to find its combo.
							ModifyGenDataButton.Tag = i;
							ModifyGenDataButton.Text = "...";
							ArgList.Controls.Add(ModifyGenDataButton);
							ModifyGenDataButton.Size = new Size(ArgumentButtonWidth, Height);
							// The combo keeps 85 pixels and the button is placed right after it.
							ArgList.Controls[i].Size = new Size(Width, Height);
							ArgList.Controls[i].Location = new Point(Left, _labelHeight);
							ModifyGenDataButton.Location = new Point(Left + ArgList.Controls[i].Width, _labelHeight);
							// The caption above is widened by the button, so it spans 85 + 24 =
							// 109 px.
							Width += ArgumentButtonWidth;
							ModifyGenDataButton.Click += new System.EventHandler(modifyGenDataButton_Click);
							m_ToolTip.SetToolTip(ModifyGenDataButton, ResManager.GetString("Tooltip_Modify") + " " + InstructionArgumentDatas[TagInfo.Index].ParameterName +" "+ResManager.GetString("Tooltip_Data"));
						}
						else
						{
							ArgList.Controls[i].Size = new Size(Width, Height);
							ArgList.Controls[i].Location = new Point(Left, _labelHeight);
						}
						// The drop-down list is half again as wide as the box, so 85 gives 127.
						cb.DropDownWidth = cb.Width + cb.Width/2;
					}
                    else if (ArgList.Controls[i] is Label)
					{
						// Read-only value labels are narrower, so both their column and their
						// caption are 65 wide.
						Width = 65;
						ArgList.Controls[i].Size = new Size(Width, Height);
						ArgList.Controls[i].Location = new Point(Left, _labelHeight);
					}
					else
					{
						ArgList.Controls[i].Size = new Size(Width, Height);
						ArgList.Controls[i].Location = new Point(Left, _labelHeight);
					}

					Label ArgLabel = (Label)ArgList.Controls[i + ComboBoxCount];
					// Minimum, size and maximum are equal, so turning AutoSize on keeps the
					// caption at the column width.
					ArgLabel.MinimumSize = new Size(Width, _labelHeight);
					ArgLabel.Size = new Size(Width, _labelHeight);
					ArgLabel.MaximumSize = new Size(Width, _labelHeight);
					ArgLabel.AutoSize = true;
					
					ArgList.Controls[i + ComboBoxCount].Location = new Point(Left, Top);
					// Columns are 1 pixel apart. Three plain combos start at x 4, 90 and 176.
					Left += Width + 1;
				}
			}
			ArgList.ResumeLayout(); 


		}


		/// <summary>
		/// Opens the editor for the data named in the combo. Changes are applied between a Start
		/// event and a Started event, so listeners can group them.
		/// </summary>
		private void modifyGenDataButton_Click(object sender, System.EventArgs e)
		{
			Button ClickedButton = (Button)sender;
			// The tag is the value control's index in the panel, set in LayoutArgControls.
			int i = (int)ClickedButton.Tag;
			Panel ArgList = (Panel) ClickedButton.Parent;
			ComboBox cb = (ComboBox)ArgList.Controls[i];
			ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)cb.Tag;
			PpInstructionArgumentData [] ArgumentDatas = GetArgDataArray(TagInfo.InstructionType);
			PpInstructionArgumentData InstArgData = ArgumentDatas[TagInfo.Index];

			// The data name is the combo text, so a typed name is used as well as a selected one.
			string DataName = cb.Text;

			if(DataName.Length > 0)
			{
				LgTask LgTask= new  LgTask(_Task);
				// Searched by the argument's data type and the name. When there is no match, a
				// message is shown instead of the dialog.
				RsGenericDataDeclaration GenDataDecl =  LgTask.FindGenericDataByTypeAndName(InstArgData.DataType, DataName);
					
				if (GenDataDecl != null)
				{
					PpGenericDataDescription GenDataDesc = new PpGenericDataDescription(GenDataDecl);

                    // The dialog opens at the mouse position, with the width remembered from the
                    // last OK.
                    FormEditGenericdata Form = new FormEditGenericdata(LgTask, GenDataDesc, new Point(Control.MousePosition.X, Control.MousePosition.Y),_widthGenDataPropertiesForm);
                    if (Form.ShowDialog() == DialogResult.OK)
                    {
                        // The width is remembered only when the dialog is closed with OK.
                        _widthGenDataPropertiesForm = Form.Width;
                        CreateGenDataEventData = new PathViewEventData((int)PathViews.PathViewEventData.eAction.Start, UserControlHeader + " Modify: " + DataName);
                        SendCreateGenDataEvent();
                        LgGenericDataDeclaration LgGenDataDecl = new LgGenericDataDeclaration(GenDataDecl);
                        // The declaration is updated from the dialog's description between the
                        // Start and the End event.
                        LgGenDataDecl.Update(Form.GenericDataDescription);
                        CreateGenDataEventData.Action = (int)PathViews.PathViewEventData.eAction.End;
                        SendCreateGenDataEvent();
                    }


				}
				else
				{
                    MessageBox.Show(ResManager.GetString("Tooltip_Data") + " " + InstArgData.DataType + " "+ DataName + " "+ResManager.GetString("Tooltip_NotDeclaredInTheStation"), InterfaceHelper.TextApplicationName + " " + ResManager.GetString("Tooltip_ModifyData"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			else
			{
                MessageBox.Show(InstArgData.ParameterName + " " + ResManager.GetString("Tooltip_NoDataSelected"), InterfaceHelper.TextApplicationName + " " + ResManager.GetString("Tooltip_ModifyData"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}

		}

        /// <summary>
        /// The list of data names is loaded only the first time the combo is entered, which keeps
        /// panel builds cheap.
        /// </summary>
        private void cb_Enter(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)cb.Tag;
            PpInstructionArgumentData[] ArgumentDatas = GetArgDataArray(TagInfo.InstructionType);
            // ListFilled is set after the first fill, so later entries do not add the names again.
            if (!TagInfo.ListFilled)
            {
                PpInstructionArgumentData InstArgData = ArgumentDatas[TagInfo.Index];
                FillArgumentList(cb, InstArgData);
                TagInfo.ListFilled = true;
            }
        }

        /// <summary>
        /// Appends the task's data of this type, sorted, leaving out the current value because it
        /// is already in the list. Tool data is found by RsToolData declarations; other types are
        /// found by type name.
        /// </summary>
        private void FillArgumentList(ComboBox cb, PpInstructionArgumentData ArgumentData)
        {
            // This hidden combo only sorts the names before they are appended to cb.
            ComboBox LocDataComboBox = new ComboBox();
            LocDataComboBox.Sorted = true; // Note that this wont work if data should be sorted by modul 
            LocDataComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            string CurrentValue = ArgumentData.Value;
            if (ArgumentData.DataType == "tooldata")
            {
                // Tool data is found by its declaration class instead of a type name.
                RsDataDeclaration[] Decls = _Task.FindDataDeclarationsByType(typeof(RsToolData));
                foreach (RsDataDeclaration Decl in Decls)
                {
                    if (CurrentValue != Decl.Name)
                    {
                        LocDataComboBox.Items.Add(Decl.Name);

                    }
                }
            }
            else
            {
                LgTask Task = new LgTask(_Task);
                // The value of each dictionary entry is a data name, and each one other than the
                // current value is collected.
                IDictionaryEnumerator idEnum = Task.GetDataNamesByTypeName(ArgumentData.DataType, true, ArgumentData.IsDataReferenced).GetEnumerator();

                while (idEnum.MoveNext())
                {
                    if (CurrentValue != (string)idEnum.Value)
                    {
                        LocDataComboBox.Items.Add((string)idEnum.Value);
                    }
                }
            }


            // Names are appended after the existing items, so the indices of the empty, current
            // and create-new entries do not change.
            for (int i = 0; i < LocDataComboBox.Items.Count; i++)
            {
                cb.Items.Add((string)LocDataComboBox.Items[i]);
            }
        }





		private void cb_TextChanged(object sender, System.EventArgs e)
		{

			if(!_blockEventFlag)
			{
                ComboBox cb = (ComboBox)sender;
				// Unhooked while cb.Text is rewritten below, so the rewrite does not call this
				// handler again.
				cb.TextChanged -= new System.EventHandler(cb_TextChanged);
				ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)cb.Tag;
				// Only typing that does not come with a selection change marks the text as edited.
				// UpdateInstructionArgumentDatas then prefers the text.
				if(TagInfo.LastSelectedIndex == cb.SelectedIndex || cb.SelectedIndex == -1)
				{
					PpInstructionArgumentData [] ArgumentDatas = GetArgDataArray(TagInfo.InstructionType);
					PpInstructionArgumentData InstArgData = ArgumentDatas[TagInfo.Index];
					string Text = cb.Text.Trim();
					if(Text.Length > 0)
					{
						if(InstArgData.BaseDataType == "num" )
						{
							// Only num arguments are rewritten while the user types. String text
							// is left alone until ApplyChanges normalises it.
							cb.Text = PpHelper.RapidNumValue(Text, InstArgData.InitValue, true);
						}
					}
					// Any text event that passes the test marks the text as typed, even when the
					// text is empty.
					TagInfo.TextChanged = true;
				}
                // Hooked again whether or not the text was rewritten.
                cb.TextChanged += new System.EventHandler(cb_TextChanged);
			}

		}


		private void m_BaseRsTemplates_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!_blockEventFlag)
			{
				// Index 0 is the current document, and resetting to it does not ask again.
				// Answering No reverts the choice.
				if(m_BaseRsTemplates.SelectedIndex != 0)
				{

					string Msg1 = ResManager.GetString("MSG_ChangeRSDefinition_I");
					string Msg2 = ResManager.GetString("MSG_ChangeRSDefinition_II");
                    string Msg3 = ResManager.GetString("MSG_ChangeRSDefinition_III");
					// The message joins three resource lines with line breaks.
					DialogResult result = MessageBox.Show(Msg1+"\r\n"+Msg2+"\r\n"+Msg3, InterfaceHelper.TextApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
					if(result == DialogResult.No)
					{
						// This assignment raises the handler again, but at index 0 it asks
						// nothing.
						m_BaseRsTemplates.SelectedIndex = 0;
					}
				}		
			}
		}

		/// <summary>
		/// Both the flag and the unhook are needed. The SelectedIndex assignments below would
		/// otherwise call this handler again and other handlers would react.
		/// </summary>
		private void cb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            
            if (!_blockEventFlag)
			{
				_blockEventFlag = true;
				ComboBox cb = (ComboBox)sender;
                cb.SelectedIndexChanged -= new System.EventHandler(cb_SelectedIndexChanged);
                ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)cb.Tag;
				PpInstructionArgumentData [] ArgumentDatas = GetArgDataArray(TagInfo.InstructionType);
				PpInstructionArgumentData InstArgInfo = ArgumentDatas[TagInfo.Index];

                // Check create new generic data
                if (cb.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    if ((string)cb.SelectedItem == ResManager.GetString("CREATE_NEW_GEN_DATA"))
                    {
                        string DataName = string.Empty;
                        int Nr;
                        // The name of the previous selection, with any index number removed, is
                        // offered as the starting name for the new data.
                        if (!TagInfo.TextChanged && TagInfo.LastSelectedIndex != -1)
                        {
                            // The number that RemoveIndexNumber returns through Nr is not used.
                            // Only the remaining name is offered.
                            DataName = PpHelper.RemoveIndexNumber(cb.Items[TagInfo.LastSelectedIndex].ToString(), out Nr);
                        }
                        // The dialog opens at the mouse position over the main window and receives
                        // the argument and the suggested name.
                        FormCreateGenData inputForm = new FormCreateGenData(_Task, ResManager.GetString("CREATE_NEW_GEN_DATA"), InstArgInfo, DataName, new Point(Control.MousePosition.X, Control.MousePosition.Y));
                        if (inputForm.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
                        {
                            CreateGenDataEventData = new PathViewEventData((int)PathViews.PathViewEventData.eAction.Start, UserControlHeader + " Create: " + inputForm.DataName);
                            SendCreateGenDataEvent();
                            // The Start and End events are sent whether or not the data can be
                            // created.
                            if (inputForm.CreateData())
                            {
                                cb.Items.Add(inputForm.DataName);
                                // The new name is appended last and selected. With the handler
                                // unhooked, this does not call it again.
                                cb.SelectedIndex = cb.Items.Count - 1;
                            }
                            else
                            {
                                // If creating the data fails or the dialog is cancelled, the combo
                                // goes back to the last selection, so the create-new entry never
                                // stays selected.
                                cb.SelectedIndex = TagInfo.LastSelectedIndex;
                            }
                            CreateGenDataEventData.Action = (int)PathViews.PathViewEventData.eAction.End;
                            SendCreateGenDataEvent();
                        }
                        else
                        {
                            // A cancelled dialog sends no events and restores the last selection.
                            cb.SelectedIndex = TagInfo.LastSelectedIndex;
                        }
                    }
                }
                else
                {
                    if (cb.Text == ResManager.GetString("CREATE_NEW_GEN_DATA"))
                    {
                        string DataName = string.Empty; 
                        int Nr;
                        if (!TagInfo.TextChanged && TagInfo.LastSelectedIndex != -1)
                        {
                            DataName = PpHelper.RemoveIndexNumber(cb.Items[TagInfo.LastSelectedIndex].ToString(), out Nr);
                        }
                        FormCreateGenData inputForm = new FormCreateGenData(_Task, ResManager.GetString("CREATE_NEW_GEN_DATA"), InstArgInfo, DataName, new Point(Control.MousePosition.X, Control.MousePosition.Y));
                        if (inputForm.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
                        {
                            CreateGenDataEventData = new PathViewEventData((int)PathViews.PathViewEventData.eAction.Start, UserControlHeader + " Create: " + inputForm.DataName);
                            SendCreateGenDataEvent();
                            if (inputForm.CreateData())
                            {
                                cb.Items.Add(inputForm.DataName);
                                cb.SelectedIndex = cb.Items.Count - 1;
                            }
                            else
                            {
                                cb.SelectedIndex = TagInfo.LastSelectedIndex;
                            }

                            CreateGenDataEventData.Action = (int)PathViews.PathViewEventData.eAction.End;
                            SendCreateGenDataEvent();
                        }
                        else
                        {
                            cb.SelectedIndex = TagInfo.LastSelectedIndex;
                        }
                    }
                }
				// Only a change the user made, with the combo focused, clears the other members of
				// a parameter group.
				if( cb.Focused && (!TagInfo.LastSelectedIndex.Equals( cb.SelectedIndex)) )
				{
					// Only optional arguments that belong to a group of more than one clear their
					// group members.
					if(InstArgInfo.Optional && InstArgInfo.ParameterGroupCount > 1)
					{
						UpdateParameterGroup(InstArgInfo, TagInfo.InstructionType);
					}
				}
				// The new selection becomes the baseline for the next change, and the typed flag
				// is cleared.
				TagInfo.LastSelectedIndex = cb.SelectedIndex;
                TagInfo.TextChanged = false;
                cb.SelectedIndexChanged += new System.EventHandler(cb_SelectedIndexChanged);
				_blockEventFlag = false;
			}



		}

		/// <summary>
		/// Resets every other member of the argument's group to item 0, the empty entry for
		/// optional arguments. For example, ArgumentIndex 5, ParameterGroupIndex 2 and count 3
		/// cover controls 3 to 5.
		/// </summary>
		private void UpdateParameterGroup(PpInstructionArgumentData InstArgData, int InstructionType)
		{
            Panel ArgList = GetArgList(InstructionType);

			int FirstParaGrIndex = (InstArgData.ArgumentIndex - InstArgData.ParameterGroupIndex);
			int LastParaGrIndex = FirstParaGrIndex + InstArgData.ParameterGroupCount - 1;

			for(int i = FirstParaGrIndex ; i <= LastParaGrIndex; i++)
			{
				if(i != InstArgData.ArgumentIndex)
				{
					// Each group member is cast to a combo found at the panel index equal to its
					// argument index.
					ComboBox cb = (ComboBox)ArgList.Controls[i];
					ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)cb.Tag;
					// This raises cb_SelectedIndexChanged for that combo, but the caller has set
					// _blockEventFlag, so the handler returns at once.
					cb.SelectedIndex = 0;
                    TagInfo.TextChanged = false;
                    TagInfo.LastSelectedIndex = cb.SelectedIndex;

				}
			}


		}
        /// <summary>
        /// Codes 0x01, 0x08, 0x10, 0x20, 0x40 and 0x80 select Air, Approach, Depart, ProcStart,
        /// ProcVia and ProcEnd. Any other value falls back to Air. The same mapping is used in the
        /// three lookups below.
        /// </summary>
        private PpActiveMotionType GetActiveMotionType(int InstructionType)
        {
            switch (InstructionType)
            {
                case 0x01:
                    return (PpActiveMotionType)m_AirInstruction.SelectedItem;
                case 0x08:
                    return (PpActiveMotionType)m_ApproachInstruction.SelectedItem;
                case 0x20:
                    return (PpActiveMotionType)m_ProcStartInstruction.SelectedItem;
                case 0x40:
                    return (PpActiveMotionType)m_ProcViaInstruction.SelectedItem;
                case 0x80:
                    return (PpActiveMotionType)m_ProcEndInstruction.SelectedItem;
                case 0x10:
                    return (PpActiveMotionType)m_DepartInstruction.SelectedItem;
                default:
                    return (PpActiveMotionType)m_AirInstruction.SelectedItem;
            }
        }

        private PpInstructionArgumentData[] GetArgDataArray(int InstructionType)
        {
            switch (InstructionType)
            {
                case 0x01:
                    return _AirInstructionArgumentDatas;
                case 0x08:
                    return _ApproachInstructionArgumentDatas;
                case 0x20:
                    return _ProcStartInstructionArgumentDatas;
                case 0x40:
                    return _ProcViaInstructionArgumentDatas;
                case 0x80:
                    return _ProcEndInstructionArgumentDatas;
                case 0x10:
                    return _DepartInstructionArgumentDatas;
                default:
                    return _AirInstructionArgumentDatas;
            }
        }

        private void SuspendLayoutAll()
        {
            this.SuspendLayout();
            // The template group is hidden while its panels are rebuilt and shown again in
            // ResumeLayoutAll.
            m_grTemplates.Visible = false;

        }

        private void ResumeLayoutAll()
        {
            // ResumeLayout(true) performs the pending layout before the group becomes visible.
            this.ResumeLayout(true);
            m_grTemplates.Visible = true;

        }

 

        private Panel GetArgList(int InstructionType)
        {
            switch (InstructionType)
            {
                case 0x01:
                    return m_AirArgList;
                case 0x08:
                    return m_ApproachArgList;
                case 0x20:
                    return m_ProcStartArgList;
                case 0x40:
                    return m_ProcViaArgList;
                case 0x80:
                    return m_ProcEndArgList;
                case 0x10:
                    return m_DepartArgList;
                default:
                    return m_AirArgList;
            }

        }

        private ComboBox GetInstructionList(int InstructionType)
        {
            switch (InstructionType)
            {
                case 0x01:
                    return m_AirInstruction;
                case 0x08:
                    return m_ApproachInstruction;
                case 0x20:
                    return m_ProcStartInstruction;
                case 0x40:
                    return m_ProcViaInstruction;
                case 0x80:
                    return m_ProcEndInstruction;
                case 0x10:
                    return m_DepartInstruction;
                default:
                    return m_AirInstruction;
            }
        }


		private void m_AirInstruction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				PpActiveMotionType ActiveMotionType = (PpActiveMotionType)m_AirInstruction.SelectedItem;

                // A new motion type has its own argument set, so the array and the panel are
                // replaced and earlier edits to them are dropped.
                _AirInstructionArgumentDatas = _Process.GetPpInstructionArgumentDatas(_Task, (int)PpInstructionType.PpAir, ActiveMotionType.MotionType);
				// The rebuilt panel gets new tooltips in m_ToolTip, and Controls.Clear in
				// FillInstArgumentPanel removes the old panel's controls.
				FillInstArgumentPanel((int)PpInstructionType.PpAir);

			}
		}




		private void m_ApproachInstruction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				PpActiveMotionType ActiveMotionType = (PpActiveMotionType)m_ApproachInstruction.SelectedItem;

				_ApproachInstructionArgumentDatas = _Process.GetPpInstructionArgumentDatas(_Task, (int)PpInstructionType.PpApproach, ActiveMotionType.MotionType);
				FillInstArgumentPanel((int)PpInstructionType.PpApproach);

			}
		}



		private void m_ProcStartInstruction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				PpActiveMotionType ActiveMotionType = (PpActiveMotionType)m_ProcStartInstruction.SelectedItem;

				_ProcStartInstructionArgumentDatas = _Process.GetPpInstructionArgumentDatas(_Task, (int)PpInstructionType.PpProcStart, ActiveMotionType.MotionType);
				FillInstArgumentPanel((int)PpInstructionType.PpProcStart);

			}
		}

		private void m_ProcViaInstruction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				PpActiveMotionType ActiveMotionType = (PpActiveMotionType)m_ProcViaInstruction.SelectedItem;

				_ProcViaInstructionArgumentDatas = _Process.GetPpInstructionArgumentDatas(_Task, (int)PpInstructionType.PpProcVia, ActiveMotionType.MotionType);
				FillInstArgumentPanel((int)PpInstructionType.PpProcVia);

			}
		}

		private void m_ProcEndInstruction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				PpActiveMotionType ActiveMotionType = (PpActiveMotionType)m_ProcEndInstruction.SelectedItem;
				ActiveMotionType = (PpActiveMotionType)m_ProcEndInstruction.SelectedItem;
				_ProcEndInstructionArgumentDatas = _Process.GetPpInstructionArgumentDatas(_Task, (int)PpInstructionType.PpProcEnd, ActiveMotionType.MotionType);
				FillInstArgumentPanel((int)PpInstructionType.PpProcEnd);

			}
		}


		private void m_DepartInstruction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				PpActiveMotionType ActiveMotionType = (PpActiveMotionType)m_DepartInstruction.SelectedItem;

				_DepartInstructionArgumentDatas = _Process.GetPpInstructionArgumentDatas(_Task, (int)PpInstructionType.PpDepart, ActiveMotionType.MotionType);
				FillInstArgumentPanel((int)PpInstructionType.PpDepart);

			}
		}

		private void m_UseProcessParameters_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
                // Re-evaluates which groups and launch controls are enabled, from the new check
                // state and from whether a case file is linked.
                EnableDisableProcessProperties(m_UseProcessParameters.Checked, _ProcessProperties.VirtualArcCaseFile != null);

			}

		}



        /// <summary>
        /// With parameters off, every parameter group and the case controls are disabled. With them
        /// on, launching also needs a case and an installed VirtualArc.
        /// </summary>
        private void EnableDisableProcessProperties(bool ProcessPropertiesEnabled, bool UsesVirtualArcCase)
        {
            if (ProcessPropertiesEnabled)
            {
                m_grAddApprDep.Enabled = true;
                m_grRobotConfiguration.Enabled = true;
                m_grArcObjectConfig.Enabled = true;
                m_grWeldData.Enabled = true;
                m_grArcSimulationData.Enabled = true;
                m_grArcProcess.Enabled = true;
                m_grPowerSource.Enabled = true;
                m_VirtualArcCaseName.Enabled = true;
                if (UsesVirtualArcCase && AppSettings.Global.VirtualArcSettings.Installed)
                {
                    m_LaunchVirtArc.Enabled = true;
               }
                else
                {
                    m_LaunchVirtArc.Enabled = false;
                }
            }
            else
            {
                m_grAddApprDep.Enabled = false;
                m_grRobotConfiguration.Enabled = false;
                m_grArcObjectConfig.Enabled = false;
                m_grWeldData.Enabled = false;
                m_grArcSimulationData.Enabled = false;
                m_grArcProcess.Enabled = false;
                m_grPowerSource.Enabled = false;
                m_VirtualArcCaseName.Enabled = false;
                m_LaunchVirtArc.Enabled = false;
            }
            // Commits any simulation grid edit in progress whenever the enable state is applied.
            m_ArcSimulationData.EndEdit();


        }

        private void m_OffsetType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only the visibility changes here. ApplyChanges sets the stored enable flags from the
            // index.
            if (!_blockEventFlag)
            {
                if (m_OffsetType.SelectedIndex == 0)   // Position in Target Reference
                {
                    m_TcpPosition.Visible = true;
                    m_ElectrodePosition.Visible = false;
                }
                else
                {
                    m_TcpPosition.Visible = false;
                    m_ElectrodePosition.Visible = true;

                }
            }
        }

		private void m_grProcessParameters_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Writes the case files and starts VirtualArc, then polls its status files once per
		/// second. Only one running instance is allowed. Any failure is reported as VirtualArc not
		/// being found.
		/// </summary>
		private void m_LaunchVirtArc_Click(object sender, System.EventArgs e)
        {

            // The check is by process name, so any running instance with that name blocks a second
            // launch.
            if (!pvVirtualArcIsRunning())
            {

                try
                {
                    // The case folder is the cases root joined with the process's case name.
                    string CaseFolderPath = AppSettings.cVirtualArcCasesDirectory + @"\" + _ProcessProperties.ProcessParameters.Name;
                    // The input file and the current parameters are written into the case folder
                    // before the program starts.
                    _ProcessProperties.VirtualArcCaseFile.SaveIndatFile(CaseFolderPath);
                    _ProcessProperties.ProcessParameters.SaveResultFile(CaseFolderPath);

                    // The status folder is created again before its files are cleared.
                    InterfaceHelper.CreateDir(cVirtualArcStatusFileDirectory);
                    // Status files left over from a previous run are deleted first, so that they
                    // are not mistaken for progress from this launch.
                    InterfaceHelper.DeleteFile(Path.Combine(cVirtualArcStatusFileDirectory, "Started.txt"));
                    InterfaceHelper.DeleteFile(Path.Combine(cVirtualArcStatusFileDirectory, "LoadedCase.txt"));
                    InterfaceHelper.DeleteFile(Path.Combine(cVirtualArcStatusFileDirectory, "CaseUpdated.txt"));
                    // This file is in the user directory, not in the status folder.
                    InterfaceHelper.DeleteFile(Path.Combine(AppConfiguration.UserRobotStudioDirectory, "VirtualArc\\cases\\NameUpdatedCase.txt"));

                    virtualArcProcess = new System.Diagnostics.Process();
                    // Started by executable name from the configured application folder through
                    // the shell, with a visible window.
                    virtualArcProcess.StartInfo.FileName = AppSettings.Global.VirtualArcSettings.ProcessName + ".exe";
                    virtualArcProcess.StartInfo.WorkingDirectory = AppSettings.Global.VirtualArcSettings.ApplicationDirectory;
                    virtualArcProcess.StartInfo.UseShellExecute = true;
                    virtualArcProcess.StartInfo.CreateNoWindow = false;




                    virtualArcProcess.StartInfo.Arguments = "-c<VIRTUALARC_LAUNCH_KEY>$" + m_VirtualArcCaseName.Text;

                    virtualArcProcess.Start();

                    // Polling starts in the Starting phase with the tick count at 0, at one tick
                    // per second.
                    _VirtualArcStatus = (int)eVirtualArcAction.Starting;
                    _VirtualArcStartCount = 0;
                    tiUpdateData.Interval = 1000;
                    tiUpdateData.Start();
                }
                catch
                {
                    MessageBox.Show(ResManager.GetString("MSG_NotAbleToFindVirtualArc") + "\r\n" + ResManager.GetString("MSG_RestartRobotStudio"), ResManager.GetString("MSG_MissingFile"));
                }
            }
            else
            {
                MessageBox.Show(ResManager.GetString("MSG_VirtualArcNeedToBeStopped"), ResManager.GetString("MSG_VirtualArcIsAlreadyRunning"));

            }

        }

        /// <summary>
        /// Picking a case replaces all process parameters with that case's results. The empty entry
        /// resets them to defaults.
        /// </summary>
        private void m_VirtualArcCaseName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!_blockEventFlag)
            {
                // While loading, the flag keeps control changes from setting off other handlers.
                _blockEventFlag = true;

                tiUpdateData.Stop();  // Just to be sure
                GraphicHelper.StopProgressBar();
                _VirtualArcStatus = 0; // Set status to not started. Otherwise data will not be updated if projec is closed while VirtualArc is running

                // The empty entry passes "", which resets the parameters to defaults.
                pvLoadCaseFile((string)m_VirtualArcCaseName.SelectedItem);
                // The launch button follows whether the load left a case file linked.
                EnableDisableProcessProperties(m_UseProcessParameters.Checked, _ProcessProperties.VirtualArcCaseFile != null);

                _blockEventFlag = false;


            }
        }


        /// <summary>
        /// Loading always turns the parameters on. If the file cannot be read, the parameters fall
        /// back to defaults and the case link is cleared.
        /// </summary>
        private void pvLoadCaseFile(string CaseName)
        {
            if (CaseName != "")
            {
                // For a case named Fillet1, the file read is Result.xml inside the Fillet1 folder
                // under the cases root.
                string FileName = AppSettings.cVirtualArcCasesDirectory + @"\" + CaseName + @"\" + "Result.xml";
                ArcProcessParameters NewProcessParameters;
                if (ReadVirtualArcResultFile(FileName, out NewProcessParameters))
                {
                    // On success the parameters are replaced as a whole, and the case folder is
                    // linked.
                    _ProcessProperties.ProcessParameters = NewProcessParameters;
                    _ProcessProperties.VirtualArcCaseFile = new ArcVirtualArcCaseFile(AppSettings.cVirtualArcCasesDirectory + @"\" + CaseName);
                    _ProcessProperties.ProcessParameters.Enabled = true;

                    UpdateArcProcessParametersControls(_ProcessProperties.ProcessParameters);
                    MainClass.OutputLog(LogMessageSeverity.Information, ResManager.GetString("OUTPUT_LoadedVirtualArcCase") + ":", _ProcessProperties.ProcessParameters.Name);

                }
                else
                {
                    _ProcessProperties.ProcessParameters = new ArcProcessParameters();
                    _ProcessProperties.VirtualArcCaseFile = null;
                    _ProcessProperties.ProcessParameters.Enabled = true;
                    UpdateArcProcessParametersControls(_ProcessProperties.ProcessParameters);
                }
            }
            else
            {
                _ProcessProperties.ProcessParameters = new ArcProcessParameters();
                _ProcessProperties.VirtualArcCaseFile = null;
                _ProcessProperties.ProcessParameters.Enabled = true;
                UpdateArcProcessParametersControls(_ProcessProperties.ProcessParameters);
            }
            
        }


        /// <summary>
        /// Matches the process name without ".exe", which is the form Process.ProcessName reports.
        /// </summary>
        private bool pvVirtualArcIsRunning()
        {
            // Every process on the machine is listed, and the first name match returns true.
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();

            foreach (System.Diagnostics.Process process in processes)
            {
                if (process.ProcessName == AppSettings.Global.VirtualArcSettings.ProcessName) return true;
            }
            return false;

        }

        /// <summary>
        /// Check the Virtual Arc status file.
        /// </summary>
        private void tiUpdateData_Tick(object sender, System.EventArgs e)
        {
            // The count is not reset between phases, so the 500 tick limit in LoadingCase includes
            // the ticks spent in Starting.
            if (_VirtualArcStatus == (int)eVirtualArcAction.Starting)
            {
                // Without Started.txt, the launch is abandoned after 11 ticks, about 11 s.
                _VirtualArcStartCount++;
                // Started.txt in the status folder moves the state to loading and starts the
                // progress bar.
                if (File.Exists(Path.Combine(cVirtualArcStatusFileDirectory, "Started.txt")))
                {
                    MainClass.OutputLog(LogMessageSeverity.Information, "VirtualArc:", ResManager.GetString("OUTPUT_Loading")+"...");
                    _VirtualArcStatus = (int)eVirtualArcAction.LoadingCase;
                    GraphicHelper.StartProgressBar();
                }
                else
                {
                    if (_VirtualArcStartCount > 10) _VirtualArcStatus = (int)eVirtualArcAction.Non;
                }

            }
            else if (_VirtualArcStatus == (int)eVirtualArcAction.LoadingCase)
            {
                _VirtualArcStartCount++;
                //Force to stop if it is not found befor the program is stopped
                if (File.Exists(Path.Combine(cVirtualArcStatusFileDirectory, "LoadedCase.txt")))
                {
                    MainClass.OutputLog(LogMessageSeverity.Information, "VirtualArc:", ResManager.GetString("OUTPUT_CaseLoaded"));
                    // LoadedCase.txt moves the state to Running and stops the bar.
                    _VirtualArcStatus = (int)eVirtualArcAction.Running;
                    GraphicHelper.StopProgressBar();
                }
                else
                {
                    // Loading is given up after about 500 s, or at once if the process has exited.
                    if (_VirtualArcStartCount > 500 || !pvVirtualArcIsRunning()) _VirtualArcStatus = (int)eVirtualArcAction.Non;
                }
            }
            else if (_VirtualArcStatus == (int)eVirtualArcAction.Running)
            {
                // The first line of CaseUpdated.txt names the case that was saved in VirtualArc.
                string TempFile = Path.Combine(cVirtualArcStatusFileDirectory, "CaseUpdated.txt");
                // While Working.txt exists, a tick only logs. CaseUpdated.txt is checked only on
                // ticks when Working.txt is absent.
                if (File.Exists(Path.Combine(cVirtualArcStatusFileDirectory, "Working.txt")))
                {
                     MainClass.OutputLog(LogMessageSeverity.Information, "VirtualArc:", ResManager.GetString("OUTPUT_Analysing") + "...");
                }
                else if (File.Exists(TempFile))
                {
                    StreamReader SReader = null;
                    try
                    {
                        SReader = new StreamReader(TempFile);

                        // Only the first line is used, as the case name.
                        string CaseName = SReader.ReadLine();
                        SReader.Close();
                        // Deleted before loading so that the next tick does not load the same
                        // update again. The flag keeps the case combo handler from resetting the
                        // timer state.
                        InterfaceHelper.DeleteFile(TempFile);
                        _blockEventFlag = true;
                        pvLoadCaseFile(CaseName);
                        InterfaceHelper.DeleteFile(TempFile);
                        _blockEventFlag = false;
                       
                    }
                    catch
                    {
                        // A read error is dropped after the reader is closed. If the file is still
                        // there, the next tick tries again.
                        if(SReader != null) SReader.Close();
                    }
                    
                }
                // Working.txt is deleted on every tick, so the "analysing" message appears once
                // each time VirtualArc writes the file again.
                InterfaceHelper.DeleteFile(Path.Combine(cVirtualArcStatusFileDirectory, "Working.txt"));
                // Once the program has exited, the status becomes Non and the next tick stops the
                // timer.
                if(!pvVirtualArcIsRunning())
                {
                    _VirtualArcStatus = (int)eVirtualArcAction.Non;
                }
            }
            else
            {
                // Non, including after a timeout, stops the timer and the bar, one tick after the
                // phase ended.
                tiUpdateData.Stop();
                GraphicHelper.StopProgressBar();
            }



        }


        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns the tooltips and the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Designer setup. BuildControls later replaces part of the sizes, positions and texts set
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tiUpdateData = new System.Windows.Forms.Timer(this.components);
            this.m_FixedToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_ParameterPanel = new System.Windows.Forms.Panel();
            this.m_ParameterTabs = new System.Windows.Forms.TabControl();
            this.m_TabAddApprDep = new System.Windows.Forms.TabPage();
            this.m_grAddApprDep = new System.Windows.Forms.GroupBox();
            this.m_AddDepart = new System.Windows.Forms.CheckBox();
            this.m_AddApproach = new System.Windows.Forms.CheckBox();
            this.m_tabRobotConfiguration = new System.Windows.Forms.TabPage();
            this.m_grRobotConfiguration = new System.Windows.Forms.GroupBox();
            this.m_OffsetType = new System.Windows.Forms.ComboBox();
            this.m_tabWeldData = new System.Windows.Forms.TabPage();
            this.m_grWeldData = new System.Windows.Forms.GroupBox();
            this.m_tabArcSimulationData = new System.Windows.Forms.TabPage();
            this.m_grArcSimulationData = new System.Windows.Forms.GroupBox();
            this.m_ArcSimulationData = new System.Windows.Forms.DataGridView();
            this.SimulationDataName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SimulationDataValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_tabArcObjectConfig = new System.Windows.Forms.TabPage();
            this.m_grArcObjectConfig = new System.Windows.Forms.GroupBox();
            this.m_ArcObjectConfiguration = new System.Windows.Forms.DataGridView();
            this.ObjectConfName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ObjectConfValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_tabArcProcess = new System.Windows.Forms.TabPage();
            this.m_grArcProcess = new System.Windows.Forms.GroupBox();
            this.m_ArcProcess = new System.Windows.Forms.DataGridView();
            this.ArcProcName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ArcProcessValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_tabPowerSource = new System.Windows.Forms.TabPage();
            this.m_grPowerSource = new System.Windows.Forms.GroupBox();
            this.m_PowerSource = new System.Windows.Forms.DataGridView();
            this.PowerSourceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PowerSourceValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_UseProcessParameters = new System.Windows.Forms.CheckBox();
            this.m_LaunchVirtArc = new System.Windows.Forms.Button();
            this.m_VirtualArcCaseName = new System.Windows.Forms.ComboBox();
            this.m_lbBaseRsTemplates = new System.Windows.Forms.Label();
            this.m_lbVirtualArcTemplateName = new System.Windows.Forms.Label();
            this.m_grInstructionsAfter = new System.Windows.Forms.GroupBox();
            this.m_InstructionsAfter = new System.Windows.Forms.TextBox();
            this.m_Description = new System.Windows.Forms.TextBox();
            this.m_grTemplates = new System.Windows.Forms.GroupBox();
            this.m_DepartArgList = new System.Windows.Forms.Panel();
            this.m_lbAir = new System.Windows.Forms.Label();
            this.m_AirInstruction = new System.Windows.Forms.ComboBox();
            this.m_AirArgList = new System.Windows.Forms.Panel();
            this.m_DepartInstruction = new System.Windows.Forms.ComboBox();
            this.m_ProcEndArgList = new System.Windows.Forms.Panel();
            this.m_lbApproach = new System.Windows.Forms.Label();
            this.m_ProcViaArgList = new System.Windows.Forms.Panel();
            this.m_ProcEndInstruction = new System.Windows.Forms.ComboBox();
            this.m_ProcStartArgList = new System.Windows.Forms.Panel();
            this.m_ApproachInstruction = new System.Windows.Forms.ComboBox();
            this.m_ApproachArgList = new System.Windows.Forms.Panel();
            this.m_ProcViaInstruction = new System.Windows.Forms.ComboBox();
            this.m_lbProcStart = new System.Windows.Forms.Label();
            this.m_ProcStartInstruction = new System.Windows.Forms.ComboBox();
            this.m_lbDepart = new System.Windows.Forms.Label();
            this.m_lbProcVia = new System.Windows.Forms.Label();
            this.m_lbProcEnd = new System.Windows.Forms.Label();
            this.m_lbDescription = new System.Windows.Forms.Label();
            this.m_BaseRsTemplates = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            this.m_ParameterPanel.SuspendLayout();
            this.m_ParameterTabs.SuspendLayout();
            this.m_TabAddApprDep.SuspendLayout();
            this.m_grAddApprDep.SuspendLayout();
            this.m_tabRobotConfiguration.SuspendLayout();
            this.m_grRobotConfiguration.SuspendLayout();
            this.m_tabWeldData.SuspendLayout();
            this.m_tabArcSimulationData.SuspendLayout();
            this.m_grArcSimulationData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ArcSimulationData)).BeginInit();
            this.m_tabArcObjectConfig.SuspendLayout();
            this.m_grArcObjectConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ArcObjectConfiguration)).BeginInit();
            this.m_tabArcProcess.SuspendLayout();
            this.m_grArcProcess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ArcProcess)).BeginInit();
            this.m_tabPowerSource.SuspendLayout();
            this.m_grPowerSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PowerSource)).BeginInit();
            this.m_grInstructionsAfter.SuspendLayout();
            this.m_grTemplates.SuspendLayout();
            this.SuspendLayout();
            // 
            // tiUpdateData
            // 
            this.tiUpdateData.Interval = 1000;
            this.tiUpdateData.Tick += new System.EventHandler(this.tiUpdateData_Tick);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.m_ParameterPanel);
            this.panel1.Controls.Add(this.m_UseProcessParameters);
            this.panel1.Controls.Add(this.m_LaunchVirtArc);
            this.panel1.Controls.Add(this.m_VirtualArcCaseName);
            this.panel1.Controls.Add(this.m_lbBaseRsTemplates);
            this.panel1.Controls.Add(this.m_lbVirtualArcTemplateName);
            this.panel1.Controls.Add(this.m_grInstructionsAfter);
            this.panel1.Controls.Add(this.m_Description);
            this.panel1.Controls.Add(this.m_grTemplates);
            this.panel1.Controls.Add(this.m_lbDescription);
            this.panel1.Controls.Add(this.m_BaseRsTemplates);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(735, 840);
            this.panel1.TabIndex = 0;
            // 
            // m_ParameterPanel
            // 
            this.m_ParameterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ParameterPanel.AutoScroll = true;
            this.m_ParameterPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_ParameterPanel.Controls.Add(this.m_ParameterTabs);
            this.m_ParameterPanel.Location = new System.Drawing.Point(8, 93);
            this.m_ParameterPanel.Name = "m_ParameterPanel";
            this.m_ParameterPanel.Size = new System.Drawing.Size(725, 262);
            this.m_ParameterPanel.TabIndex = 31;
            // 
            // m_ParameterTabs
            // 
            this.m_ParameterTabs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ParameterTabs.Controls.Add(this.m_TabAddApprDep);
            this.m_ParameterTabs.Controls.Add(this.m_tabRobotConfiguration);
            this.m_ParameterTabs.Controls.Add(this.m_tabWeldData);
            this.m_ParameterTabs.Controls.Add(this.m_tabArcSimulationData);
            this.m_ParameterTabs.Controls.Add(this.m_tabArcObjectConfig);
            this.m_ParameterTabs.Controls.Add(this.m_tabArcProcess);
            this.m_ParameterTabs.Controls.Add(this.m_tabPowerSource);
            this.m_ParameterTabs.Location = new System.Drawing.Point(4, 7);
            this.m_ParameterTabs.Multiline = true;
            this.m_ParameterTabs.Name = "m_ParameterTabs";
            this.m_ParameterTabs.SelectedIndex = 0;
            this.m_ParameterTabs.Size = new System.Drawing.Size(720, 250);
            this.m_ParameterTabs.TabIndex = 7;
            // 
            // m_TabAddApprDep
            // 
            this.m_TabAddApprDep.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_TabAddApprDep.Controls.Add(this.m_grAddApprDep);
            this.m_TabAddApprDep.Location = new System.Drawing.Point(4, 22);
            this.m_TabAddApprDep.Name = "m_TabAddApprDep";
            this.m_TabAddApprDep.Padding = new System.Windows.Forms.Padding(3);
            this.m_TabAddApprDep.Size = new System.Drawing.Size(712, 224);
            this.m_TabAddApprDep.TabIndex = 0;
            this.m_TabAddApprDep.Text = "Approach/Depart";
            this.m_TabAddApprDep.UseVisualStyleBackColor = true;
            // 
            // m_grAddApprDep
            // 
            this.m_grAddApprDep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grAddApprDep.Controls.Add(this.m_AddDepart);
            this.m_grAddApprDep.Controls.Add(this.m_AddApproach);
            this.m_grAddApprDep.Location = new System.Drawing.Point(6, 6);
            this.m_grAddApprDep.Name = "m_grAddApprDep";
            this.m_grAddApprDep.Size = new System.Drawing.Size(696, 208);
            this.m_grAddApprDep.TabIndex = 6;
            this.m_grAddApprDep.TabStop = false;
            this.m_grAddApprDep.Text = "Approach/Depart";
            // 
            // m_AddDepart
            // 
            this.m_AddDepart.AutoSize = true;
            this.m_AddDepart.Location = new System.Drawing.Point(6, 73);
            this.m_AddDepart.Name = "m_AddDepart";
            this.m_AddDepart.Size = new System.Drawing.Size(86, 17);
            this.m_AddDepart.TabIndex = 1;
            this.m_AddDepart.Text = "Add Deapart";
            this.m_AddDepart.UseVisualStyleBackColor = true;
            // 
            // m_AddApproach
            // 
            this.m_AddApproach.AutoSize = true;
            this.m_AddApproach.Location = new System.Drawing.Point(6, 20);
            this.m_AddApproach.Name = "m_AddApproach";
            this.m_AddApproach.Size = new System.Drawing.Size(94, 17);
            this.m_AddApproach.TabIndex = 0;
            this.m_AddApproach.Text = "Add Approach";
            this.m_AddApproach.UseVisualStyleBackColor = true;
            // 
            // m_tabRobotConfiguration
            // 
            this.m_tabRobotConfiguration.Controls.Add(this.m_grRobotConfiguration);
            this.m_tabRobotConfiguration.Location = new System.Drawing.Point(4, 22);
            this.m_tabRobotConfiguration.Name = "m_tabRobotConfiguration";
            this.m_tabRobotConfiguration.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabRobotConfiguration.Size = new System.Drawing.Size(708, 224);
            this.m_tabRobotConfiguration.TabIndex = 1;
            this.m_tabRobotConfiguration.Text = "Tool Position";
            this.m_tabRobotConfiguration.UseVisualStyleBackColor = true;
            // 
            // m_grRobotConfiguration
            // 
            this.m_grRobotConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grRobotConfiguration.Controls.Add(this.m_OffsetType);
            this.m_grRobotConfiguration.Location = new System.Drawing.Point(6, 6);
            this.m_grRobotConfiguration.Name = "m_grRobotConfiguration";
            this.m_grRobotConfiguration.Size = new System.Drawing.Size(670, 212);
            this.m_grRobotConfiguration.TabIndex = 0;
            this.m_grRobotConfiguration.TabStop = false;
            this.m_grRobotConfiguration.Text = "Tool Position";
            // 
            // m_OffsetType
            // 
            this.m_OffsetType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OffsetType.FormattingEnabled = true;
            this.m_OffsetType.Location = new System.Drawing.Point(6, 19);
            this.m_OffsetType.Name = "m_OffsetType";
            this.m_OffsetType.Size = new System.Drawing.Size(658, 21);
            this.m_OffsetType.TabIndex = 0;
            this.m_OffsetType.SelectedIndexChanged += new System.EventHandler(this.m_OffsetType_SelectedIndexChanged);
            // 
            // m_tabWeldData
            // 
            this.m_tabWeldData.Controls.Add(this.m_grWeldData);
            this.m_tabWeldData.Location = new System.Drawing.Point(4, 22);
            this.m_tabWeldData.Name = "m_tabWeldData";
            this.m_tabWeldData.Size = new System.Drawing.Size(708, 224);
            this.m_tabWeldData.TabIndex = 2;
            this.m_tabWeldData.Text = "Weld Data";
            this.m_tabWeldData.UseVisualStyleBackColor = true;
            // 
            // m_grWeldData
            // 
            this.m_grWeldData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grWeldData.Location = new System.Drawing.Point(3, 3);
            this.m_grWeldData.Name = "m_grWeldData";
            this.m_grWeldData.Size = new System.Drawing.Size(676, 218);
            this.m_grWeldData.TabIndex = 1;
            this.m_grWeldData.TabStop = false;
            this.m_grWeldData.Text = "Weld Data";
            // 
            // m_tabArcSimulationData
            // 
            this.m_tabArcSimulationData.Controls.Add(this.m_grArcSimulationData);
            this.m_tabArcSimulationData.Location = new System.Drawing.Point(4, 22);
            this.m_tabArcSimulationData.Name = "m_tabArcSimulationData";
            this.m_tabArcSimulationData.Size = new System.Drawing.Size(708, 224);
            this.m_tabArcSimulationData.TabIndex = 3;
            this.m_tabArcSimulationData.Text = "Simulation Data";
            this.m_tabArcSimulationData.UseVisualStyleBackColor = true;
            // 
            // m_grArcSimulationData
            // 
            this.m_grArcSimulationData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grArcSimulationData.Controls.Add(this.m_ArcSimulationData);
            this.m_grArcSimulationData.Location = new System.Drawing.Point(3, 5);
            this.m_grArcSimulationData.Name = "m_grArcSimulationData";
            this.m_grArcSimulationData.Size = new System.Drawing.Size(676, 216);
            this.m_grArcSimulationData.TabIndex = 4;
            this.m_grArcSimulationData.TabStop = false;
            this.m_grArcSimulationData.Text = "Simulation Data";
            // 
            // m_ArcSimulationData
            // 
            this.m_ArcSimulationData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ArcSimulationData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_ArcSimulationData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_ArcSimulationData.ColumnHeadersVisible = false;
            this.m_ArcSimulationData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SimulationDataName,
            this.SimulationDataValue});
            this.m_ArcSimulationData.Location = new System.Drawing.Point(6, 19);
            this.m_ArcSimulationData.Name = "m_ArcSimulationData";
            this.m_ArcSimulationData.RowHeadersVisible = false;
            this.m_ArcSimulationData.RowTemplate.Height = 20;
            this.m_ArcSimulationData.Size = new System.Drawing.Size(664, 194);
            this.m_ArcSimulationData.TabIndex = 0;
            // 
            // SimulationDataName
            // 
            this.SimulationDataName.HeaderText = "Column1";
            this.SimulationDataName.Name = "SimulationDataName";
            // 
            // SimulationDataValue
            // 
            this.SimulationDataValue.HeaderText = "Column1";
            this.SimulationDataValue.Name = "SimulationDataValue";
            // 
            // m_tabArcObjectConfig
            // 
            this.m_tabArcObjectConfig.Controls.Add(this.m_grArcObjectConfig);
            this.m_tabArcObjectConfig.Location = new System.Drawing.Point(4, 22);
            this.m_tabArcObjectConfig.Name = "m_tabArcObjectConfig";
            this.m_tabArcObjectConfig.Size = new System.Drawing.Size(708, 224);
            this.m_tabArcObjectConfig.TabIndex = 4;
            this.m_tabArcObjectConfig.Text = "Object Configuration";
            this.m_tabArcObjectConfig.UseVisualStyleBackColor = true;
            // 
            // m_grArcObjectConfig
            // 
            this.m_grArcObjectConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grArcObjectConfig.Controls.Add(this.m_ArcObjectConfiguration);
            this.m_grArcObjectConfig.Location = new System.Drawing.Point(3, 3);
            this.m_grArcObjectConfig.Name = "m_grArcObjectConfig";
            this.m_grArcObjectConfig.Size = new System.Drawing.Size(676, 218);
            this.m_grArcObjectConfig.TabIndex = 3;
            this.m_grArcObjectConfig.TabStop = false;
            this.m_grArcObjectConfig.Text = "Object Configuration";
            // 
            // m_ArcObjectConfiguration
            // 
            this.m_ArcObjectConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ArcObjectConfiguration.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_ArcObjectConfiguration.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_ArcObjectConfiguration.ColumnHeadersVisible = false;
            this.m_ArcObjectConfiguration.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ObjectConfName,
            this.ObjectConfValue});
            this.m_ArcObjectConfiguration.Location = new System.Drawing.Point(4, 16);
            this.m_ArcObjectConfiguration.Name = "m_ArcObjectConfiguration";
            this.m_ArcObjectConfiguration.RowHeadersVisible = false;
            this.m_ArcObjectConfiguration.RowTemplate.Height = 20;
            this.m_ArcObjectConfiguration.Size = new System.Drawing.Size(666, 193);
            this.m_ArcObjectConfiguration.TabIndex = 0;
            // 
            // ObjectConfName
            // 
            this.ObjectConfName.HeaderText = "Column1";
            this.ObjectConfName.Name = "ObjectConfName";
            // 
            // ObjectConfValue
            // 
            this.ObjectConfValue.HeaderText = "Column1";
            this.ObjectConfValue.Name = "ObjectConfValue";
            // 
            // m_tabArcProcess
            // 
            this.m_tabArcProcess.Controls.Add(this.m_grArcProcess);
            this.m_tabArcProcess.Location = new System.Drawing.Point(4, 22);
            this.m_tabArcProcess.Name = "m_tabArcProcess";
            this.m_tabArcProcess.Size = new System.Drawing.Size(708, 224);
            this.m_tabArcProcess.TabIndex = 5;
            this.m_tabArcProcess.Text = "Arc Process";
            this.m_tabArcProcess.UseVisualStyleBackColor = true;
            // 
            // m_grArcProcess
            // 
            this.m_grArcProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grArcProcess.Controls.Add(this.m_ArcProcess);
            this.m_grArcProcess.Location = new System.Drawing.Point(3, 3);
            this.m_grArcProcess.Name = "m_grArcProcess";
            this.m_grArcProcess.Size = new System.Drawing.Size(676, 218);
            this.m_grArcProcess.TabIndex = 2;
            this.m_grArcProcess.TabStop = false;
            this.m_grArcProcess.Text = "Arc Process";
            // 
            // m_ArcProcess
            // 
            this.m_ArcProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ArcProcess.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_ArcProcess.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_ArcProcess.ColumnHeadersVisible = false;
            this.m_ArcProcess.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ArcProcName,
            this.ArcProcessValue});
            this.m_ArcProcess.Location = new System.Drawing.Point(6, 16);
            this.m_ArcProcess.Name = "m_ArcProcess";
            this.m_ArcProcess.RowHeadersVisible = false;
            this.m_ArcProcess.RowTemplate.Height = 20;
            this.m_ArcProcess.Size = new System.Drawing.Size(664, 196);
            this.m_ArcProcess.TabIndex = 0;
            // 
            // ArcProcName
            // 
            this.ArcProcName.HeaderText = "Column1";
            this.ArcProcName.Name = "ArcProcName";
            // 
            // ArcProcessValue
            // 
            this.ArcProcessValue.HeaderText = "Column1";
            this.ArcProcessValue.Name = "ArcProcessValue";
            // 
            // m_tabPowerSource
            // 
            this.m_tabPowerSource.Controls.Add(this.m_grPowerSource);
            this.m_tabPowerSource.Location = new System.Drawing.Point(4, 22);
            this.m_tabPowerSource.Name = "m_tabPowerSource";
            this.m_tabPowerSource.Size = new System.Drawing.Size(708, 224);
            this.m_tabPowerSource.TabIndex = 6;
            this.m_tabPowerSource.Text = "Power Source";
            this.m_tabPowerSource.UseVisualStyleBackColor = true;
            // 
            // m_grPowerSource
            // 
            this.m_grPowerSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grPowerSource.Controls.Add(this.m_PowerSource);
            this.m_grPowerSource.Location = new System.Drawing.Point(3, 8);
            this.m_grPowerSource.Name = "m_grPowerSource";
            this.m_grPowerSource.Size = new System.Drawing.Size(676, 213);
            this.m_grPowerSource.TabIndex = 5;
            this.m_grPowerSource.TabStop = false;
            this.m_grPowerSource.Text = "Power Source";
            // 
            // m_PowerSource
            // 
            this.m_PowerSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_PowerSource.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_PowerSource.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_PowerSource.ColumnHeadersVisible = false;
            this.m_PowerSource.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PowerSourceName,
            this.PowerSourceValue});
            this.m_PowerSource.Location = new System.Drawing.Point(6, 19);
            this.m_PowerSource.Name = "m_PowerSource";
            this.m_PowerSource.RowHeadersVisible = false;
            this.m_PowerSource.RowTemplate.Height = 20;
            this.m_PowerSource.Size = new System.Drawing.Size(664, 201);
            this.m_PowerSource.TabIndex = 0;
            // 
            // PowerSourceName
            // 
            this.PowerSourceName.HeaderText = "Column1";
            this.PowerSourceName.Name = "PowerSourceName";
            // 
            // PowerSourceValue
            // 
            this.PowerSourceValue.HeaderText = "Column1";
            this.PowerSourceValue.Name = "PowerSourceValue";
            // 
            // m_UseProcessParameters
            // 
            this.m_UseProcessParameters.AutoSize = true;
            this.m_UseProcessParameters.Location = new System.Drawing.Point(8, 44);
            this.m_UseProcessParameters.Name = "m_UseProcessParameters";
            this.m_UseProcessParameters.Size = new System.Drawing.Size(142, 17);
            this.m_UseProcessParameters.TabIndex = 30;
            this.m_UseProcessParameters.Text = "Use Process Parameters";
            this.m_UseProcessParameters.UseVisualStyleBackColor = true;
            this.m_UseProcessParameters.CheckedChanged += new System.EventHandler(this.m_UseProcessParameters_CheckedChanged);
            // 
            // m_LaunchVirtArc
            // 
            this.m_LaunchVirtArc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LaunchVirtArc.Location = new System.Drawing.Point(660, 67);
            this.m_LaunchVirtArc.Name = "m_LaunchVirtArc";
            this.m_LaunchVirtArc.Size = new System.Drawing.Size(72, 22);
            this.m_LaunchVirtArc.TabIndex = 34;
            this.m_LaunchVirtArc.Text = "Edit Case";
            this.m_LaunchVirtArc.UseVisualStyleBackColor = true;
            this.m_LaunchVirtArc.Click += new System.EventHandler(this.m_LaunchVirtArc_Click);
            // 
            // m_VirtualArcCaseName
            // 
            this.m_VirtualArcCaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_VirtualArcCaseName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_VirtualArcCaseName.FormattingEnabled = true;
            this.m_VirtualArcCaseName.Location = new System.Drawing.Point(123, 67);
            this.m_VirtualArcCaseName.Name = "m_VirtualArcCaseName";
            this.m_VirtualArcCaseName.Size = new System.Drawing.Size(531, 21);
            this.m_VirtualArcCaseName.TabIndex = 35;
            this.m_VirtualArcCaseName.SelectedIndexChanged += new System.EventHandler(this.m_VirtualArcCaseName_SelectedIndexChanged);
            // 
            // m_lbBaseRsTemplates
            // 
            this.m_lbBaseRsTemplates.AutoSize = true;
            this.m_lbBaseRsTemplates.Location = new System.Drawing.Point(181, 45);
            this.m_lbBaseRsTemplates.Name = "m_lbBaseRsTemplates";
            this.m_lbBaseRsTemplates.Size = new System.Drawing.Size(140, 13);
            this.m_lbBaseRsTemplates.TabIndex = 36;
            this.m_lbBaseRsTemplates.Text = "Base RS Process Definition:";
            // 
            // m_lbVirtualArcTemplateName
            // 
            this.m_lbVirtualArcTemplateName.AutoSize = true;
            this.m_lbVirtualArcTemplateName.Location = new System.Drawing.Point(4, 70);
            this.m_lbVirtualArcTemplateName.Name = "m_lbVirtualArcTemplateName";
            this.m_lbVirtualArcTemplateName.Size = new System.Drawing.Size(113, 13);
            this.m_lbVirtualArcTemplateName.TabIndex = 33;
            this.m_lbVirtualArcTemplateName.Text = "Virtual;Arc Case Name";
            this.m_lbVirtualArcTemplateName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_grInstructionsAfter
            // 
            this.m_grInstructionsAfter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grInstructionsAfter.Controls.Add(this.m_InstructionsAfter);
            this.m_grInstructionsAfter.Location = new System.Drawing.Point(8, 766);
            this.m_grInstructionsAfter.Name = "m_grInstructionsAfter";
            this.m_grInstructionsAfter.Size = new System.Drawing.Size(725, 73);
            this.m_grInstructionsAfter.TabIndex = 32;
            this.m_grInstructionsAfter.TabStop = false;
            this.m_grInstructionsAfter.Text = "Instructions After";
            // 
            // m_InstructionsAfter
            // 
            this.m_InstructionsAfter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_InstructionsAfter.Location = new System.Drawing.Point(4, 16);
            this.m_InstructionsAfter.Multiline = true;
            this.m_InstructionsAfter.Name = "m_InstructionsAfter";
            this.m_InstructionsAfter.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_InstructionsAfter.Size = new System.Drawing.Size(714, 55);
            this.m_InstructionsAfter.TabIndex = 0;
            this.m_InstructionsAfter.WordWrap = false;
            // 
            // m_Description
            // 
            this.m_Description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Description.Location = new System.Drawing.Point(8, 18);
            this.m_Description.Name = "m_Description";
            this.m_Description.Size = new System.Drawing.Size(725, 20);
            this.m_Description.TabIndex = 27;
            // 
            // m_grTemplates
            // 
            this.m_grTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grTemplates.Controls.Add(this.m_DepartArgList);
            this.m_grTemplates.Controls.Add(this.m_lbAir);
            this.m_grTemplates.Controls.Add(this.m_AirInstruction);
            this.m_grTemplates.Controls.Add(this.m_AirArgList);
            this.m_grTemplates.Controls.Add(this.m_DepartInstruction);
            this.m_grTemplates.Controls.Add(this.m_ProcEndArgList);
            this.m_grTemplates.Controls.Add(this.m_lbApproach);
            this.m_grTemplates.Controls.Add(this.m_ProcViaArgList);
            this.m_grTemplates.Controls.Add(this.m_ProcEndInstruction);
            this.m_grTemplates.Controls.Add(this.m_ProcStartArgList);
            this.m_grTemplates.Controls.Add(this.m_ApproachInstruction);
            this.m_grTemplates.Controls.Add(this.m_ApproachArgList);
            this.m_grTemplates.Controls.Add(this.m_ProcViaInstruction);
            this.m_grTemplates.Controls.Add(this.m_lbProcStart);
            this.m_grTemplates.Controls.Add(this.m_ProcStartInstruction);
            this.m_grTemplates.Controls.Add(this.m_lbDepart);
            this.m_grTemplates.Controls.Add(this.m_lbProcVia);
            this.m_grTemplates.Controls.Add(this.m_lbProcEnd);
            this.m_grTemplates.Location = new System.Drawing.Point(8, 362);
            this.m_grTemplates.Name = "m_grTemplates";
            this.m_grTemplates.Size = new System.Drawing.Size(725, 398);
            this.m_grTemplates.TabIndex = 29;
            this.m_grTemplates.TabStop = false;
            this.m_grTemplates.Text = "Templates";
            // 
            // m_DepartArgList
            // 
            this.m_DepartArgList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DepartArgList.AutoScroll = true;
            this.m_DepartArgList.Location = new System.Drawing.Point(112, 337);
            this.m_DepartArgList.Name = "m_DepartArgList";
            this.m_DepartArgList.Size = new System.Drawing.Size(607, 51);
            this.m_DepartArgList.TabIndex = 2;
            // 
            // m_lbAir
            // 
            this.m_lbAir.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lbAir.Location = new System.Drawing.Point(6, 16);
            this.m_lbAir.Name = "m_lbAir";
            this.m_lbAir.Size = new System.Drawing.Size(100, 13);
            this.m_lbAir.TabIndex = 0;
            this.m_lbAir.Text = "Air";
            this.m_lbAir.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_AirInstruction
            // 
            this.m_AirInstruction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_AirInstruction.FormattingEnabled = true;
            this.m_AirInstruction.Location = new System.Drawing.Point(6, 40);
            this.m_AirInstruction.Name = "m_AirInstruction";
            this.m_AirInstruction.Size = new System.Drawing.Size(100, 21);
            this.m_AirInstruction.TabIndex = 9;
            this.m_AirInstruction.SelectedIndexChanged += new System.EventHandler(this.m_AirInstruction_SelectedIndexChanged);
            // 
            // m_AirArgList
            // 
            this.m_AirArgList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_AirArgList.AutoScroll = true;
            this.m_AirArgList.Location = new System.Drawing.Point(112, 16);
            this.m_AirArgList.Name = "m_AirArgList";
            this.m_AirArgList.Size = new System.Drawing.Size(607, 51);
            this.m_AirArgList.TabIndex = 1;
            // 
            // m_DepartInstruction
            // 
            this.m_DepartInstruction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_DepartInstruction.FormattingEnabled = true;
            this.m_DepartInstruction.Location = new System.Drawing.Point(6, 361);
            this.m_DepartInstruction.Name = "m_DepartInstruction";
            this.m_DepartInstruction.Size = new System.Drawing.Size(100, 21);
            this.m_DepartInstruction.TabIndex = 10;
            this.m_DepartInstruction.SelectedIndexChanged += new System.EventHandler(this.m_DepartInstruction_SelectedIndexChanged);
            // 
            // m_ProcEndArgList
            // 
            this.m_ProcEndArgList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ProcEndArgList.AutoScroll = true;
            this.m_ProcEndArgList.Location = new System.Drawing.Point(115, 271);
            this.m_ProcEndArgList.Name = "m_ProcEndArgList";
            this.m_ProcEndArgList.Size = new System.Drawing.Size(604, 60);
            this.m_ProcEndArgList.TabIndex = 2;
            // 
            // m_lbApproach
            // 
            this.m_lbApproach.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lbApproach.Location = new System.Drawing.Point(6, 73);
            this.m_lbApproach.Name = "m_lbApproach";
            this.m_lbApproach.Size = new System.Drawing.Size(100, 13);
            this.m_lbApproach.TabIndex = 2;
            this.m_lbApproach.Text = "Approach";
            this.m_lbApproach.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_ProcViaArgList
            // 
            this.m_ProcViaArgList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ProcViaArgList.AutoScroll = true;
            this.m_ProcViaArgList.Location = new System.Drawing.Point(115, 205);
            this.m_ProcViaArgList.Name = "m_ProcViaArgList";
            this.m_ProcViaArgList.Size = new System.Drawing.Size(604, 60);
            this.m_ProcViaArgList.TabIndex = 2;
            // 
            // m_ProcEndInstruction
            // 
            this.m_ProcEndInstruction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ProcEndInstruction.FormattingEnabled = true;
            this.m_ProcEndInstruction.Location = new System.Drawing.Point(6, 291);
            this.m_ProcEndInstruction.Name = "m_ProcEndInstruction";
            this.m_ProcEndInstruction.Size = new System.Drawing.Size(100, 21);
            this.m_ProcEndInstruction.TabIndex = 10;
            this.m_ProcEndInstruction.SelectedIndexChanged += new System.EventHandler(this.m_ProcEndInstruction_SelectedIndexChanged);
            // 
            // m_ProcStartArgList
            // 
            this.m_ProcStartArgList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ProcStartArgList.AutoScroll = true;
            this.m_ProcStartArgList.Location = new System.Drawing.Point(115, 139);
            this.m_ProcStartArgList.Name = "m_ProcStartArgList";
            this.m_ProcStartArgList.Size = new System.Drawing.Size(604, 60);
            this.m_ProcStartArgList.TabIndex = 8;
            // 
            // m_ApproachInstruction
            // 
            this.m_ApproachInstruction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ApproachInstruction.FormattingEnabled = true;
            this.m_ApproachInstruction.Location = new System.Drawing.Point(6, 97);
            this.m_ApproachInstruction.Name = "m_ApproachInstruction";
            this.m_ApproachInstruction.Size = new System.Drawing.Size(100, 21);
            this.m_ApproachInstruction.TabIndex = 10;
            this.m_ApproachInstruction.SelectedIndexChanged += new System.EventHandler(this.m_ApproachInstruction_SelectedIndexChanged);
            // 
            // m_ApproachArgList
            // 
            this.m_ApproachArgList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ApproachArgList.AutoScroll = true;
            this.m_ApproachArgList.Location = new System.Drawing.Point(112, 73);
            this.m_ApproachArgList.Name = "m_ApproachArgList";
            this.m_ApproachArgList.Size = new System.Drawing.Size(607, 60);
            this.m_ApproachArgList.TabIndex = 7;
            // 
            // m_ProcViaInstruction
            // 
            this.m_ProcViaInstruction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ProcViaInstruction.FormattingEnabled = true;
            this.m_ProcViaInstruction.Location = new System.Drawing.Point(6, 224);
            this.m_ProcViaInstruction.Name = "m_ProcViaInstruction";
            this.m_ProcViaInstruction.Size = new System.Drawing.Size(100, 21);
            this.m_ProcViaInstruction.TabIndex = 10;
            this.m_ProcViaInstruction.SelectedIndexChanged += new System.EventHandler(this.m_ProcViaInstruction_SelectedIndexChanged);
            // 
            // m_lbProcStart
            // 
            this.m_lbProcStart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lbProcStart.Location = new System.Drawing.Point(6, 139);
            this.m_lbProcStart.Name = "m_lbProcStart";
            this.m_lbProcStart.Size = new System.Drawing.Size(100, 13);
            this.m_lbProcStart.TabIndex = 3;
            this.m_lbProcStart.Text = "ProcStart";
            this.m_lbProcStart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_ProcStartInstruction
            // 
            this.m_ProcStartInstruction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ProcStartInstruction.FormattingEnabled = true;
            this.m_ProcStartInstruction.Location = new System.Drawing.Point(6, 162);
            this.m_ProcStartInstruction.Name = "m_ProcStartInstruction";
            this.m_ProcStartInstruction.Size = new System.Drawing.Size(100, 21);
            this.m_ProcStartInstruction.TabIndex = 10;
            this.m_ProcStartInstruction.SelectedIndexChanged += new System.EventHandler(this.m_ProcStartInstruction_SelectedIndexChanged);
            // 
            // m_lbDepart
            // 
            this.m_lbDepart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lbDepart.Location = new System.Drawing.Point(6, 337);
            this.m_lbDepart.Name = "m_lbDepart";
            this.m_lbDepart.Size = new System.Drawing.Size(100, 13);
            this.m_lbDepart.TabIndex = 6;
            this.m_lbDepart.Text = "Depart";
            this.m_lbDepart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lbProcVia
            // 
            this.m_lbProcVia.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lbProcVia.Location = new System.Drawing.Point(6, 200);
            this.m_lbProcVia.Name = "m_lbProcVia";
            this.m_lbProcVia.Size = new System.Drawing.Size(100, 13);
            this.m_lbProcVia.TabIndex = 4;
            this.m_lbProcVia.Text = "ProcVia";
            this.m_lbProcVia.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lbProcEnd
            // 
            this.m_lbProcEnd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lbProcEnd.Location = new System.Drawing.Point(6, 267);
            this.m_lbProcEnd.Name = "m_lbProcEnd";
            this.m_lbProcEnd.Size = new System.Drawing.Size(100, 13);
            this.m_lbProcEnd.TabIndex = 5;
            this.m_lbProcEnd.Text = "ProcEnd";
            this.m_lbProcEnd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lbDescription
            // 
            this.m_lbDescription.AutoSize = true;
            this.m_lbDescription.Location = new System.Drawing.Point(4, 2);
            this.m_lbDescription.Name = "m_lbDescription";
            this.m_lbDescription.Size = new System.Drawing.Size(60, 13);
            this.m_lbDescription.TabIndex = 28;
            this.m_lbDescription.Text = "Description";
            // 
            // m_BaseRsTemplates
            // 
            this.m_BaseRsTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BaseRsTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_BaseRsTemplates.FormattingEnabled = true;
            this.m_BaseRsTemplates.Location = new System.Drawing.Point(337, 41);
            this.m_BaseRsTemplates.Name = "m_BaseRsTemplates";
            this.m_BaseRsTemplates.Size = new System.Drawing.Size(396, 21);
            this.m_BaseRsTemplates.TabIndex = 37;
            this.m_BaseRsTemplates.SelectedIndexChanged += new System.EventHandler(this.m_BaseRsTemplates_SelectedIndexChanged);
            // 
            // ucProcessProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(4, 4);
            this.AutoScrollMinSize = new System.Drawing.Size(948, 850);
            this.Controls.Add(this.panel1);
            this.Name = "ucProcessProperties";
            this.Size = new System.Drawing.Size(667, 786);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.m_ParameterPanel.ResumeLayout(false);
            this.m_ParameterTabs.ResumeLayout(false);
            this.m_TabAddApprDep.ResumeLayout(false);
            this.m_grAddApprDep.ResumeLayout(false);
            this.m_grAddApprDep.PerformLayout();
            this.m_tabRobotConfiguration.ResumeLayout(false);
            this.m_grRobotConfiguration.ResumeLayout(false);
            this.m_tabWeldData.ResumeLayout(false);
            this.m_tabArcSimulationData.ResumeLayout(false);
            this.m_grArcSimulationData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_ArcSimulationData)).EndInit();
            this.m_tabArcObjectConfig.ResumeLayout(false);
            this.m_grArcObjectConfig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_ArcObjectConfiguration)).EndInit();
            this.m_tabArcProcess.ResumeLayout(false);
            this.m_grArcProcess.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_ArcProcess)).EndInit();
            this.m_tabPowerSource.ResumeLayout(false);
            this.m_grPowerSource.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_PowerSource)).EndInit();
            this.m_grInstructionsAfter.ResumeLayout(false);
            this.m_grInstructionsAfter.PerformLayout();
            this.m_grTemplates.ResumeLayout(false);
            this.ResumeLayout(false);

        }



	}
}
