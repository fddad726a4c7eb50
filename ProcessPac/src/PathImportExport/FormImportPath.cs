/*
 * Builds and drives a dialog that sets up the import of a saved path or part, then hands the
 * chosen settings back to its caller. The constructor lays out the designer-made controls, and
 * UpdateControl then fills them from a PpXmlRapidDescription and from the task's tool and work
 * object data. While the user edits names, reference frame, tool, work object and module,
 * _blockEventFlag stops the handlers from reacting to programmatic changes, and the Tag of each
 * name control keeps the proposed name so that only edited names are checked again. OK passes
 * validation before the base class closes the form. The caller then reads the properties, and some
 * of them rewrite the copied part or menu data to match the new name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ProcessPac.OtherForms;
using ProcessPac.ObjectLogic;
using static ProcessPac.TreeViewNodeData.NodeBase;
using ProcessPac.GenericData;
using ProcessPac.WELSAVO;
using ProcessPac.ppSupport;

namespace ProcessPac.PathImportExport
{
	public class FormImportPath : ProcessPac.PathViews.CommonFormInterface
	{
		/// <summary>
		/// Reference frames built in UpdateControl and read back by Reference; their Text values
		/// become the first three entries of m_ImportReference.
		/// </summary>
		WorldRefCoordSys				worldRefCoordSys;
		LocalRefCoordSys				robotBase;
		UcsRefCoordSys					ucsRefCoordSys;

		/// <summary>
		/// Task, node type and name set stored by UpdateControl; the getters, handlers and
		/// validation read them after the dialog is shown.
		/// </summary>
		LgTask							_lgTask;
		ENodeType						_NodeType;
		/// <summary>
		/// Copies of the part and menu data taken from the imported description; they stay null
		/// when the file carried none, which is what IncludePartData and IncludeMenuData test.
		/// </summary>
		PpGenericDataDescription		_PartDataDescription;
		PpGenericDataDescription		_MenuDataDescription;
		PpAllRapidNames					_RapidNames;
		/// <summary>
		/// Stays null until the module combo is first entered; pvGetModuleName checks for null
		/// before using it.
		/// </summary>
		PpModuleInfoList				_ModuleInfoList;
		/// <summary>
		/// Tool and work object names used by the imported data, listed in the missing-data
		/// warnings when no tool or work object is chosen.
		/// </summary>
		ArrayList						_UsedToolNames;
		ArrayList						_UsedWorkObjectNames;

		#region Windows Form designer generated code

	    private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label m_lbDescription;
		private System.Windows.Forms.Label m_lbExportedWithReference;
		private System.Windows.Forms.Label m_ExportedWithReference;
		private System.Windows.Forms.Label m_lbImportReference;
		private System.Windows.Forms.Button m_Cancel;
		private System.Windows.Forms.Button m_OK;
		private System.Windows.Forms.ComboBox m_Tool;
		private System.Windows.Forms.Label m_lbTool;
		private System.Windows.Forms.ComboBox m_WorkObject;
		private System.Windows.Forms.Label m_lbWorkObject;
		private System.Windows.Forms.TextBox m_Description;
		private System.Windows.Forms.ComboBox m_ImportReference;
		private System.Windows.Forms.ToolTip m_ToolTip;
		private System.Windows.Forms.Label m_lbNewPathPartName;
		private System.Windows.Forms.TextBox m_NewPathPartName;
		private System.Windows.Forms.Panel m_ProcessPaths;
		private System.Windows.Forms.Label m_lbProcessPaths;
		private System.Windows.Forms.ComboBox m_ModuleName;
		private System.Windows.Forms.Label m_lbModuleName;
		private System.Windows.Forms.CheckBox m_CreateNewProgramData;
		private System.Windows.Forms.CheckBox m_RestoreConfigSetting;

		#endregion

		/// <summary>
		/// Opens at the mouse pointer. InitializeComponent has to run before BuildControls, because
		/// BuildControls moves and sizes the controls it creates.
		/// </summary>
		public FormImportPath(string Header)
		{
			FormType		= ProcessPac.PathViews.eFormType.CreateData;
			FormHeader		= Header;
			StartLocation	= new Point(Control.MousePosition.X, Control.MousePosition.Y);

			InitializeComponent();

			BuildControls();

		}
		
		/// <summary>
		/// Stacks the controls top-down with a running Top: each label adds its height, each input
		/// adds its height plus a 4-pixel gap. The inputs take the width of m_Description, which is
		/// the client width less twice the 4-pixel left margin.
		/// </summary>
		private void BuildControls()
		{
			int							ColumnWidth;
			int							Left, Top;

			SuspendLayout();

			Text = FormHeader;

			InterfaceHelper.FormSettings(this, 2);

			Left	= 4;
			Top		= 4;
			
			m_lbDescription.Location 	= new Point(Left, Top);
			m_lbDescription.Text		= ResManager.GetString("Label_Description");
			Top += m_lbDescription.Height;

			m_Description.Location  = new Point(Left, Top);
			// With Left = 4 and the designer client width of 340, the description box is 340 - 8 =
			// 332 pixels wide.
			m_Description.Size		= new Size(ClientSize.Width - m_Description.Left * 2, 70);
			Top +=	m_Description.Height + 4;
			
			m_lbExportedWithReference.Location	= new Point(Left, Top);
			m_lbExportedWithReference.Text		= ResManager.GetString("Label_ExportedWithReferenceFrame");
			Top += m_lbExportedWithReference.Height;

			m_ExportedWithReference.Location = new Point(Left, Top);
			m_ExportedWithReference.Width=m_Description.Width;
			Top += m_ExportedWithReference.Height + 8;
			
			m_lbImportReference.Location = new Point(Left, Top);
			m_lbImportReference.Text	= ResManager.GetString("Label_ImportReferenceFrame");
			Top += m_lbImportReference.Height;

			m_ImportReference.Location = new Point(Left, Top);
			m_ImportReference.Width = m_Description.Width;
			Top += m_ImportReference.Height + 4;
        
			m_CreateNewProgramData.Location = new Point(Left, Top);
			m_CreateNewProgramData.Text	= ResManager.GetString("Label_CreateNewProgramData");
			Top += m_CreateNewProgramData.Height + 4;

			m_RestoreConfigSetting.Location = new Point(Left, Top);
			m_RestoreConfigSetting.Text	= ResManager.GetString("Label_RestoreConfigurationStatus");
			Top += m_RestoreConfigSetting.Height + 4;
			
			m_lbTool.Location = new Point(Left, Top);
			m_lbTool.Text	= ResManager.GetString("Label_Tool");
			Top += m_lbTool.Height;

			m_Tool.Location = new Point(Left, Top);
			m_Tool.Width = m_Description.Width;
			Top += m_Tool.Height + 4;

			m_lbWorkObject.Location = new Point(Left, Top);
			m_lbWorkObject.Text	= ResManager.GetString("Label_WorkObject");
			Top += m_lbWorkObject.Height;

			m_WorkObject.Location = new Point(Left, Top);
			m_WorkObject.Width = m_Description.Width;
			Top += m_WorkObject.Height + 4;

			m_lbModuleName.Location = new Point(Left, Top);
			Top += m_lbModuleName.Height;

			m_ModuleName.Location = new Point(Left, Top);
			m_ModuleName.Width = m_Description.Width;
			Top += m_ModuleName.Height + 4;

			// The module label text is set after positioning; the designer gives it only a
			// placeholder character.
			m_lbModuleName.Text	= ResManager.GetString("Label_ModuleName");
			m_ToolTip.SetToolTip(m_ModuleName,ResManager.GetString("Tooltip_ModuleName"));

			m_lbNewPathPartName.Location = new Point(Left, Top);
			m_lbNewPathPartName.Text = "Name";
			Top += m_lbNewPathPartName.Height;

			m_NewPathPartName.Location = new Point(Left, Top);
			m_NewPathPartName.Width = m_Description.Width;
			Top += m_NewPathPartName.Height + 4;
			m_NewPathPartName.TextChanged += new EventHandler(m_NewPathPartName_TextChanged);

			// The process path label and panel are indented 8 pixels and narrowed by 8 to match,
			// so the text boxes read as children of the part name.
			m_lbProcessPaths.Location = new Point(Left + 8, Top);
			m_lbProcessPaths.Text	= ResManager.GetString("Label_ProcessPathsNames");
			Top += m_lbProcessPaths.Height;

			m_ProcessPaths.Location = new Point(Left + 8, Top);
			m_ProcessPaths.Size = new Size(m_Description.Width - 8, 100);
			Top += m_ProcessPaths.Height + 4;

			m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 12, Top);
			m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);

			// Shrinks or grows the client area so it ends just below the buttons, whatever height
			// the stack reached.
			ClientSize	= new Size(ClientSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);

			// The minimum is the laid-out size and the maximum keeps the same height, so the form
			// can only be widened, up to 1000 pixels.
			MinimumSize	= Size;
			MaximumSize	= new Size(1000, Height);

			m_ToolTip.SetToolTip(m_ImportReference,ResManager.GetString("ToolTip_ImportPath_ImportReference"));
			m_ToolTip.SetToolTip(m_CreateNewProgramData,ResManager.GetString("ToolTip_ImportPath_CreateNewProgramData"));
			m_ToolTip.SetToolTip(m_RestoreConfigSetting,ResManager.GetString("ToolTip_ImportPath_RestoreConfigSetting_I") + "\r\n" + ResManager.GetString("ToolTip_ImportPath_RestoreConfigSetting_II"));
			m_ToolTip.SetToolTip(m_Tool,ResManager.GetString("ToolTip_PathImportTool_I") + "\r\n" + ResManager.GetString("ToolTip_PathImportTool_II"));
			m_ToolTip.SetToolTip(m_WorkObject,ResManager.GetString("ToolTip_PathImportWorkObject_I") + "\r\n" + ResManager.GetString("ToolTip_PathImportWorkObject_II"));
			m_ToolTip.SetToolTip(m_NewPathPartName,ResManager.GetString("ToolTip_NewPathPartName"));

			InterfaceHelper.DefineButton(this, m_Cancel, 4, 9);
			InterfaceHelper.DefineButton(this, m_OK, 256, 9);

			ResumeLayout();	

			// Placed after ResumeLayout so the helper gets the final Width and Height when it fits
			// the form around the start point.
			Location			= ProcessPac.ppSupport.PpHelper.AdjustedFormStartLocation(StartLocation.X,StartLocation.Y, Width, Height, true);
		}

		/// <summary>
		/// Fills every control from the imported description and the task. Handlers are blocked
		/// while it runs, and it returns true with an empty ErrorMessage. Exactly one of the part
		/// or path branches sets the name and module; when the description has neither, both stay
		/// empty.
		/// </summary>
		public bool UpdateControl(LgTask lgTask, PpXmlRapidDescription	XmlRapidDescription, ENodeType NodeType, PpAllRapidNames RapidNames, out string ErrorMessage)
		{
			string				s;


			_blockEventFlag	= true;

			_RapidNames		= RapidNames;
			_lgTask			= lgTask;
			_NodeType		= NodeType;
			ErrorMessage	= "";

			Station							Station = (Station)Project.ActiveProject;
			
			_UsedToolNames					= XmlRapidDescription.UsedToolNames();
			_UsedWorkObjectNames			= XmlRapidDescription.UsedWorkObjectNames();

			m_Description.Text				= XmlRapidDescription.Description;
			m_ExportedWithReference.Text	= XmlRapidDescription.ReferenceName;

			worldRefCoordSys				= new WorldRefCoordSys();
			robotBase                       = new LocalRefCoordSys(lgTask.Task.Mechanism.Name);
			robotBase.Transform				= lgTask.Task.Mechanism.Transform;
			ucsRefCoordSys                  = new UcsRefCoordSys();

			// The order of these three items fixes the index meaning that Reference and
			// m_ImportReference_SelectedIndexChanged rely on: 0 world, 1 robot base, 2 UCS, and
			// work objects from 3 on.
			m_ImportReference.Items.Add(worldRefCoordSys.Text);
			m_ImportReference.Items.Add(robotBase.Text);
			m_ImportReference.Items.Add(ucsRefCoordSys.Text);

			m_WorkObject.Items.Clear();
			// An empty first entry means no work object is chosen; pvDataIsValidInTask then warns
			// about missing work objects.
			m_WorkObject.Items.Add("");
			m_WorkObject.SelectedIndex = 0;

			int	SelectedIndex				= 0;

			string	UsedWorkObjectName		= XmlRapidDescription.UsedWorkObjectName();

			// Each work object goes into both combos, so their indices differ by the three fixed
			// frames. A work object reference file selects by exact name against ReferenceName;
			// otherwise the used work object name is matched without regard to case.
			foreach(RsWorkObject	WrkObj in _lgTask.Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
			{
				m_ImportReference.Items.Add(WrkObj.Name);
				m_WorkObject.Items.Add(WrkObj.Name);

				if(XmlRapidDescription.ReferenceType == (int)PpPathFile.eReferenceType.WorkObject)
				{
					if(WrkObj.Name == XmlRapidDescription.ReferenceName)
					{
						SelectedIndex = m_ImportReference.Items.Count - 1;
						m_WorkObject.SelectedIndex = m_WorkObject.Items.Count - 1;
					}
				}
				else if(UsedWorkObjectName != string.Empty)
				{
					if(WrkObj.Name.ToLower() == UsedWorkObjectName.ToLower())
					{
						SelectedIndex				= m_ImportReference.Items.Count - 1;
						m_WorkObject.SelectedIndex	= m_WorkObject.Items.Count - 1;
					}
				}
			}

			// For non-work-object files the reference type value itself becomes the combo index,
			// so it picks one of the three fixed frames.
			if(XmlRapidDescription.ReferenceType != (int)PpPathFile.eReferenceType.WorkObject)
			{
				SelectedIndex = XmlRapidDescription.ReferenceType;
			}

			m_ImportReference.SelectedIndex = SelectedIndex;

			// Selects the task tool whose name matches the used tool name without regard to case,
			// or keeps the empty entry when none matches.
			s								= XmlRapidDescription.UsedToolName();

			m_Tool.Items.Clear();
			m_Tool.Items.Add("");
			m_Tool.SelectedIndex = 0;

			foreach(RsToolData	Tool in _lgTask.Task.FindDataDeclarationsByType(typeof(RsToolData)))
			{
				m_Tool.Items.Add(Tool.Name);

				if(Tool.Name.ToLower() == s.ToLower())
				{
					m_Tool.SelectedIndex	= m_Tool.Items.Count - 1;
				}
			}


			// Part import: Checked is set here, which fires m_CreateNewProgramData_CheckedChanged
			// and enables the reference combo, since that handler does not test _blockEventFlag.
			if(XmlRapidDescription.PartDescription != null)
			{
				m_CreateNewProgramData.Checked			= true;
				m_lbNewPathPartName.Text				= ResManager.GetString("Label_PartName");
				m_lbProcessPaths.Visible				= true;
				m_ProcessPaths.Visible					= true;

				if(XmlRapidDescription.PartDescription.PartDataDescription != null)
				{
					_PartDataDescription				= XmlRapidDescription.PartDescription.PartDataDescription.Copy();
				}

				int						Top = 0;

				// Adds one text box per procedure name, stacked by each box's height. Tag keeps
				// the proposed name so that pvDataIsValidInTask checks only edited entries.
				for(int i=0; i<XmlRapidDescription.PartDescription.PartCycle.ProcNames.Count; i++)
				{
					TextBox tb     = new TextBox();
					tb.Location    = new Point(0, Top);
					tb.Width       = m_ProcessPaths.ClientSize.Width;
					tb.Anchor      = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
					Top						+= tb.Height;
					tb.Text					= XmlRapidDescription.PartDescription.PartCycle.ProcNames[i];
					tb.Tag					= tb.Text;
					m_ProcessPaths.Controls.Add(tb);
				}

				string	ModuleName = "Module1";

				if(lgTask.IsValidPathName("",XmlRapidDescription.PartDescription.PartName, XmlRapidDescription.PartDescription.ModuleName) == true)
				{
					m_NewPathPartName.Text			= XmlRapidDescription.PartDescription.PartName;
					ModuleName						= XmlRapidDescription.PartDescription.ModuleName;
				}
				else
				{
					// When the stored part name is not valid in the task, a new one is proposed
					// and the path boxes are renamed after it. For part "P2" with two paths they
					// become "P2_Pth_1" and "P2_Pth_2", and the module becomes "m" plus the name
					// trimmed to MaxRapidNameLength - 1, leaving room for the prefix.
					m_NewPathPartName.Text			= _lgTask.GetValidPartName(XmlRapidDescription.PartDescription.PartName, XmlRapidDescription.PartDescription.ModuleName, RapidNames, m_ProcessPaths.Controls.Count);

					for(int i=0; i<m_ProcessPaths.Controls.Count; i++)
					{
						int n = i + 1;
						TextBox tb		 = (TextBox)m_ProcessPaths.Controls[i];
						tb.Text		     = m_NewPathPartName.Text + "_Pth_" + n.ToString();
						tb.Tag			 = tb.Text;
					}
					ModuleName = "m" + ppSupport.PpHelper.TrimStringLengthKeepEnd(m_NewPathPartName.Text, _lgTask.MaxRapidNameLength - 1, false);
				}
				m_NewPathPartName.Tag    = m_NewPathPartName.Text;

				m_ModuleName.Items.Add(ModuleName);
				m_ModuleName.SelectedIndex	= 0;
				// The full module list is loaded only when the combo gets focus; until then it
				// holds only the proposed module.
				m_ModuleName.Enter	+= new EventHandler(m_ModuleName_Enter);
			}
			else if(XmlRapidDescription.PathDescription != null)
			{
				// For path import the Create new Program Data box starts checked only for process
				// paths. The process path panel is hidden, and m_NewPathPartName_TextChanged tests
				// its visibility to ignore path-only edits.
				if(XmlRapidDescription.PathDescription.PathType == ENodeType.ProcessPath)
				{
					m_CreateNewProgramData.Checked		= true;
				}
				else
				{
					m_CreateNewProgramData.Checked		= false;
				}

				if(XmlRapidDescription.PathDescription.MenuDataDescription != null)
				{
					_MenuDataDescription				= XmlRapidDescription.PathDescription.MenuDataDescription.Copy();

				}

				m_lbNewPathPartName.Text					= ResManager.GetString("Label_PathName");
				m_lbProcessPaths.Visible					= false;
				m_ProcessPaths.Visible						= false;
				

				if(lgTask.IsValidPathName("",XmlRapidDescription.PathDescription.PathName, XmlRapidDescription.PathDescription.ModuleName) == true)
				{
					m_NewPathPartName.Text			= XmlRapidDescription.PathDescription.PathName;
				}
				else
				{
					m_NewPathPartName.Text			= lgTask.GetValidPathName(XmlRapidDescription.PathDescription.PathName, XmlRapidDescription.PathDescription.ModuleName);
				}

				m_ModuleName.Items.Add(XmlRapidDescription.PathDescription.ModuleName);
				m_ModuleName.SelectedIndex	= 0;
				m_ModuleName.Enter	+= new EventHandler(m_ModuleName_Enter);
			}
			
			// Keeps the proposed module name so that validation checks it again only after the
			// user changes it.
			m_ModuleName.Tag           = m_ModuleName.Text;
			_blockEventFlag			= false;
			return true;
		}

		/// <summary>
		/// Part name with double quotes removed; PathName returns the raw text instead.
		/// </summary>
		public string PartName
		{
			get
			{
				return PpHelper.RemoveDoubleQuotes(m_NewPathPartName.Text);
			}
		}

		/// <summary>
		/// One entry per process path box, in panel order with quotes removed; empty for path
		/// imports.
		/// </summary>
		public string [] PathList
		{
			get
			{
				string[]		PathNames;

				PathNames                      = new string[m_ProcessPaths.Controls.Count];

				for(int i=0; i<m_ProcessPaths.Controls.Count; i++)
				{
					TextBox tb     = (TextBox)m_ProcessPaths.Controls[i];
					PathNames[i]   = PpHelper.RemoveDoubleQuotes(tb.Text);
				}

				return PathNames;
			}
		}

		public string PathName
		{
			get
			{
				return m_NewPathPartName.Text;
			}
		}

		public string ModuleName
		{
			get
			{
				return pvGetModuleName();
			}
		}

		public bool CreateNewProgramData
		{
			get
			{
				return m_CreateNewProgramData.Checked;
			}
		}

		public bool RestoreConfigSetting
		{
			get
			{
				return m_RestoreConfigSetting.Checked;
			}
		}

		public string ToolName
		{
			get
			{
				return m_Tool.Text;
			}
		}

		public string WorkObjectName
		{
			get
			{
				return m_WorkObject.Text;
			}
		}

		public bool IncludePartData
		{
			get
			{
				if(_PartDataDescription != null) return true;

				return false;
			}
		}

		/// <summary>
		/// Each read rewrites the stored copy: the data name is derived from the current part name
		/// and PathProcName is rebuilt from the entered text. If the entered text splits into Name
		/// "P1" and Url "U", PathProcName becomes "P1@U". An empty name falls back to the old part
		/// name, and if that is empty too only the Url is kept.
		/// </summary>
		public PpGenericDataDescription PartDataDescription
		{
			get
			{
				if(_PartDataDescription != null)
				{
					_PartDataDescription.DataName	= _lgTask.DefaultPartDataName(m_NewPathPartName.Text);

					PartData		PartDataClass	= new PartData(_PartDataDescription.Expression);

					string			OldPartName;
					string			OldUrlName;
					string			Name;
					string			Url;
					
					PartDataClass.SplitPartNameAndUrl(out OldPartName, out OldUrlName);
					PartData.SplitPartNameAndUrl(m_NewPathPartName.Text, out Name, out Url);

					if(Name == string.Empty)
					{
						Name = OldPartName;
					}

					if(Name.Length > 0)
					{
						PartDataClass.PathProcName	= Name + "@" + Url;
					}
					else
					{
						PartDataClass.PathProcName	= Url;
					}

					_PartDataDescription.Expression	= PartDataClass.ToString();

					return _PartDataDescription;
				}

				return null;
			}
		}

		public bool IncludeMenuData
		{
			get
			{
				if(_MenuDataDescription != null) return true;

				return false;
			}
		}

		/// <summary>
		/// Renames the menu data and sets its path name and type from the current name. A
		/// SetupCycle node uses type 1 for both the data name and the Type field; any other node
		/// uses 2.
		/// </summary>
		public PpGenericDataDescription MenuDataDescription
		{
			get
			{
				if(_MenuDataDescription != null)
				{
					if(_NodeType == ENodeType.SetupCycle)
					{
						_MenuDataDescription.DataName	= _lgTask.DefaultMenuDataName(m_NewPathPartName.Text, 1);
					}
					else
					{
						_MenuDataDescription.DataName	= _lgTask.DefaultMenuDataName(m_NewPathPartName.Text, 2);
					}

					MenuData		MenuDataClass	= new MenuData(_MenuDataDescription.Expression);
					MenuDataClass.PathProcName		= m_NewPathPartName.Text;

					if(_NodeType == ENodeType.SetupCycle)
					{
						MenuDataClass.Type		= 1;
					}
					else
					{
						MenuDataClass.Type		= 2;
					}
					
					_MenuDataDescription.Expression	= MenuDataClass.ToString();

					return _MenuDataDescription;
				}

				return null;
			}
		}

		/// <summary>
		/// Maps the combo index to a global matrix: 0 or no selection gives world, 1 robot base, 2
		/// UCS, and above 2 the work object with the selected name. If no work object matches, the
		/// default-constructed Matrix4 is returned.
		/// </summary>
		public Matrix4 Reference
		{
			get
			{
				Matrix4	m;

				m=new Matrix4();

				if(m_ImportReference.SelectedIndex <= 0)
				{
					m	= worldRefCoordSys.Transform.GlobalMatrix;
				}
				else if(m_ImportReference.SelectedIndex <= 1)
				{
					m	= robotBase.Transform.GlobalMatrix;
				}
				else if(m_ImportReference.SelectedIndex <= 2)
				{
					m	= ucsRefCoordSys.Transform.GlobalMatrix;
				}
				else
				{
					foreach(RsWorkObject	WrkObj in _lgTask.Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
					{
						if(WrkObj.Name == m_ImportReference.SelectedItem.ToString())
						{
							m	= WrkObj.ObjectFrame.GlobalMatrix;
							break;
						}
					}
				}

				return m;
			}
		}

		/// <summary>
		/// Works only for part imports, where the panel is visible. A valid part name renames the
		/// module to "m" plus the trimmed name and renames each path to
		/// "&lt;name&gt;_Pth_&lt;n&gt;". Handlers are blocked meanwhile so that setting the module
		/// text does not feed back.
		/// </summary>
		void m_NewPathPartName_TextChanged(object sender, EventArgs e)
		{
			if(_blockEventFlag == false && m_ProcessPaths.Visible == true)
			{
				string	s				= PpHelper.RemoveDoubleQuotes(m_NewPathPartName.Text);

				if(s.Length > 0 && _lgTask.IsValidPartName(s, m_ModuleName.SelectedText, _RapidNames, m_ProcessPaths.Controls.Count))
				{
					_blockEventFlag				= true;

					m_ModuleName.Text			= "m" + ppSupport.PpHelper.TrimStringLengthKeepEnd(s, _lgTask.MaxRapidNameLength - 1, false);

					for(int i=0; i<m_ProcessPaths.Controls.Count; i++)
					{
						int n = i + 1;
						TextBox tb		 = (TextBox)m_ProcessPaths.Controls[i];
						tb.Text		     = s + "_Pth_" + n.ToString();
						tb.Tag			 = tb.Text;
					}
					_blockEventFlag				= false;
				}
			}
		}


		/// <summary>
		/// A failed check leaves the form open, because the base OK handling is skipped.
		/// </summary>
		public override void m_OK_Click(object sender, EventArgs e)
		{
			if(pvDataIsValidInTask(_lgTask))
			{
				base.m_OK_Click(sender, e);
			}
		}

		/// <summary>
		/// Selecting a work object as import reference also selects the same name in the work
		/// object combo. Choosing one of the three fixed frames leaves the work object choice
		/// unchanged.
		/// </summary>
		private void m_ImportReference_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(_blockEventFlag == false)
			{
				if(m_ImportReference.SelectedIndex > 2)
				{
					for(int i=0; i<m_WorkObject.Items.Count; i++)
					{
						if(m_ImportReference.SelectedItem.ToString() == m_WorkObject.Items[i].ToString())
						{
							m_WorkObject.SelectedIndex = i;
							break;
						}
					}

				}
			}
		}

		/// <summary>
		/// Fills the list on entry only while it holds just the proposed module; once entries are
		/// added, later entries skip the work. The task's modules and the used modules are merged
		/// and sorted when there are two or more, and only open, non-system modules other than the
		/// selected text are added.
		/// </summary>
		void m_ModuleName_Enter(object sender, System.EventArgs e)
		{
			if(m_ModuleName.Items.Count == 1)
			{
				_ModuleInfoList					= MainClass.myVc.GetModuleList(_lgTask.Task);

				PpModuleInfoList	UsedModuleList	= _lgTask.GetUsedModuleList();

				if(UsedModuleList.Count > 0)
				{
					_ModuleInfoList.AddList(UsedModuleList);
				}

				if(_ModuleInfoList.Count > 0)
				{
					if(_ModuleInfoList.Count > 1)
					{
						_ModuleInfoList.Sort();
					}
					for(int i=0; i<_ModuleInfoList.Count; i++)
					{
						if(_ModuleInfoList[i].Name != m_ModuleName.SelectedText && _ModuleInfoList[i].IsOpen == true && _ModuleInfoList[i].IsSystem == false)
						{
							m_ModuleName.Items.Add(_ModuleInfoList[i]);
						}
					}
				}
			}
		}


		void m_WorkObject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// The import reference can be changed only while new program data is to be created.
		/// </summary>
		private void m_CreateNewProgramData_CheckedChanged(object sender, System.EventArgs e)
		{
			if(m_CreateNewProgramData.Checked == false)
			{
                m_ImportReference.Enabled = false;
			}
			else
			{
                m_ImportReference.Enabled = true;
			}
		}
		/// <summary>
		/// Prefers the selected ppModuleInfo item. Otherwise it uses the trimmed typed text with
		/// quotes removed, swapped for the listed entry's Name when the loaded module list contains
		/// it, and returns an empty string when nothing is entered.
		/// </summary>
		private string pvGetModuleName()
		{
			string			ModuleName = string.Empty;

			if(m_ModuleName.SelectedItem != null && m_ModuleName.SelectedItem is ppModuleInfo)
			{
				ModuleName = ((ppModuleInfo)m_ModuleName.SelectedItem).Name;
			}

			if(ModuleName == string.Empty && m_ModuleName.Text.Trim().Length > 0)
			{
				ModuleName = PpHelper.RemoveDoubleQuotes(m_ModuleName.Text.Trim());

				if(_ModuleInfoList != null && _ModuleInfoList.Contains(ModuleName))
				{
					ModuleName = _ModuleInfoList.GetByModuleName(ModuleName).Name;
				}
			}

			return ModuleName;
		}

		/// <summary>
		/// Checks in order: the part or path name and the module name when edited, duplicate names
		/// among the part and its paths, each edited path name, then missing tools and work
		/// objects. Any failure or a Cancel answer returns false.
		/// </summary>
		private bool pvDataIsValidInTask(LgTask LgTask)
		{
			if(PartName != (string)m_NewPathPartName.Tag)
			{
				if(LgTask.IsValidRapidName(m_lbNewPathPartName.Text, string.Empty, PartName, true) == false)
				{
					return false;
				}
			}

			string			NewModuleName = pvGetModuleName();
			
			
			if(NewModuleName != (string)m_ModuleName.Tag)
			{
				if(LgTask.IsValidRapidName(m_lbModuleName.Text, string.Empty, NewModuleName, true) == false)
				{
					return false;
				}
			}
			
			// The part name is the first key, so a process path named like the part counts as a
			// duplicate. Contains is tested before Add, so the duplicate message is shown instead
			// of Add throwing.
			Hashtable	Paths = new Hashtable();
			Paths.Add(PartName, string.Empty);

			for(int i=0; i<m_ProcessPaths.Controls.Count; i++)
			{
				TextBox tb     = (TextBox)m_ProcessPaths.Controls[i];
				string		PathName = ppSupport.PpHelper.RemoveDoubleQuotes(tb.Text);

				if(Paths.Contains(PathName))
				{
					string[]		Message = {m_lbProcessPaths.Text + ": " + PathName, ResManager.GetString("MSG_DuplicateName")};
					new UserMessage(LgTask.Task.Name + " " + FormHeader, Message);
					return false;
				}
				Paths.Add(PathName, string.Empty);

				if(PathName != (string)tb.Tag)
				{
					if(LgTask.IsValidRapidName(m_lbProcessPaths.Text, string.Empty, PathName, true) == false)
					{
						return false;
					}					
				}
			}


			// Only runs with the empty tool entry. The message starts with two header lines, so
			// Count > 2 means at least one used tool is missing: with used tools "t1" and "t2" and
			// only "t2" missing, Count is 3 and the warning is shown. OK carries on and Cancel
			// rejects.
			if(m_Tool.Text == "")
			{
				ArrayList	Message = new ArrayList();
				Message.Add(ResManager.GetString("MSG_MissingTools"));
				Message.Add(ResManager.GetString("MSG_FollowingToolsAreMissing"));

				for(int i=0; i<_UsedToolNames.Count; i++)
				{
					if(LgTask.FindToolData((string)_UsedToolNames[i]) == null)
					{
						Message.Add((string)_UsedToolNames[i]);
					}
				}

				if(Message.Count > 2)
				{
					Message.Add(" ");
					Message.Add(ResManager.GetString("MSG_AddMissingTools"));
					Message.Add(ResManager.GetString("MSG_ActiveToolWillBeUsed"));

					if(ShowDataMissingMessageBox(LgTask.Task.Name + " " + FormHeader, Message) == DialogResult.Cancel) return false;
				}
			}

			// The same warning for work objects, shown only when no work object is chosen and at
			// least one used name is missing from the task.
			if(m_WorkObject.Text == "")
			{
				ArrayList	Message = new ArrayList();
				Message.Add(ResManager.GetString("MSG_MissingWorkObjects"));
				Message.Add(ResManager.GetString("MSG_FollowingWorkObjectsAreMissing"));

				for(int i=0; i<_UsedWorkObjectNames.Count; i++)
				{
					if(LgTask.FindWorkObject((string)_UsedWorkObjectNames[i]) == null)
					{
						Message.Add((string)_UsedWorkObjectNames[i]);
					}
				}

				if(Message.Count > 2)
				{
					Message.Add(" ");
					Message.Add(ResManager.GetString("MSG_AddMissingWorkObjects"));
					Message.Add(ResManager.GetString("MSG_ActiveWorkObjectsWillBeUsed"));

					if(ShowDataMissingMessageBox(LgTask.Task.Name + " " + FormHeader, Message) == DialogResult.Cancel) return false;
				}
			}
			
			return true;
		}

		/// <summary>
		/// Joins the lines with CRLF under a caption made of the application name and header, and
		/// returns OK or Cancel from the warning box.
		/// </summary>
		private DialogResult ShowDataMissingMessageBox(string Header, ArrayList MessageList)
		{
			string				Caption = InterfaceHelper.TextApplicationName + " " + Header;

			string				Message = string.Empty;

			for(int i=0; i<MessageList.Count; i++)
			{
				Message += MessageList[i].ToString() + "\r\n";
			}

			return MessageBox.Show(Message, Caption, 
				MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container, which owns the tooltip, only on an explicit
			// dispose, then lets the base form release its controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.m_lbDescription = new System.Windows.Forms.Label();
            this.m_lbExportedWithReference = new System.Windows.Forms.Label();
            this.m_ExportedWithReference = new System.Windows.Forms.Label();
            this.m_lbImportReference = new System.Windows.Forms.Label();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Tool = new System.Windows.Forms.ComboBox();
            this.m_lbTool = new System.Windows.Forms.Label();
            this.m_WorkObject = new System.Windows.Forms.ComboBox();
            this.m_lbWorkObject = new System.Windows.Forms.Label();
            this.m_Description = new System.Windows.Forms.TextBox();
            this.m_ImportReference = new System.Windows.Forms.ComboBox();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_lbNewPathPartName = new System.Windows.Forms.Label();
            this.m_NewPathPartName = new System.Windows.Forms.TextBox();
            this.m_ProcessPaths = new System.Windows.Forms.Panel();
            this.m_lbProcessPaths = new System.Windows.Forms.Label();
            this.m_ModuleName = new System.Windows.Forms.ComboBox();
            this.m_lbModuleName = new System.Windows.Forms.Label();
            this.m_CreateNewProgramData = new System.Windows.Forms.CheckBox();
            this.m_RestoreConfigSetting = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_lbDescription
            // 
            this.m_lbDescription.AutoSize = true;
            this.m_lbDescription.Location = new System.Drawing.Point(12, 9);
            this.m_lbDescription.Name = "m_lbDescription";
            this.m_lbDescription.Size = new System.Drawing.Size(60, 13);
            this.m_lbDescription.TabIndex = 0;
            this.m_lbDescription.Text = "Description";
            // 
            // m_lbExportedWithReference
            // 
            this.m_lbExportedWithReference.AutoSize = true;
            this.m_lbExportedWithReference.Location = new System.Drawing.Point(12, 82);
            this.m_lbExportedWithReference.Name = "m_lbExportedWithReference";
            this.m_lbExportedWithReference.Size = new System.Drawing.Size(124, 13);
            this.m_lbExportedWithReference.TabIndex = 2;
            this.m_lbExportedWithReference.Text = "Exported with Reference";
            // 
            // m_ExportedWithReference
            // 
            this.m_ExportedWithReference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ExportedWithReference.BackColor = System.Drawing.SystemColors.Window;
            this.m_ExportedWithReference.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_ExportedWithReference.Location = new System.Drawing.Point(12, 95);
            this.m_ExportedWithReference.Name = "m_ExportedWithReference";
            this.m_ExportedWithReference.Size = new System.Drawing.Size(316, 20);
            this.m_ExportedWithReference.TabIndex = 3;
            this.m_ExportedWithReference.Text = "Export reference  text";
            this.m_ExportedWithReference.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lbImportReference
            // 
            this.m_lbImportReference.AutoSize = true;
            this.m_lbImportReference.Location = new System.Drawing.Point(12, 115);
            this.m_lbImportReference.Name = "m_lbImportReference";
            this.m_lbImportReference.Size = new System.Drawing.Size(89, 13);
            this.m_lbImportReference.TabIndex = 4;
            this.m_lbImportReference.Text = "Import Reference";
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(268, 499);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(60, 25);
            this.m_Cancel.TabIndex = 5;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(187, 499);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(60, 25);
            this.m_OK.TabIndex = 6;
            this.m_OK.Text = "Ok";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_Tool
            // 
            this.m_Tool.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Tool.FormattingEnabled = true;
            this.m_Tool.Location = new System.Drawing.Point(9, 212);
            this.m_Tool.Name = "m_Tool";
            this.m_Tool.Size = new System.Drawing.Size(319, 21);
            this.m_Tool.TabIndex = 7;
            // 
            // m_lbTool
            // 
            this.m_lbTool.AutoSize = true;
            this.m_lbTool.Location = new System.Drawing.Point(12, 196);
            this.m_lbTool.Name = "m_lbTool";
            this.m_lbTool.Size = new System.Drawing.Size(28, 13);
            this.m_lbTool.TabIndex = 8;
            this.m_lbTool.Text = "Tool";
            // 
            // m_WorkObject
            // 
            this.m_WorkObject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_WorkObject.FormattingEnabled = true;
            this.m_WorkObject.Location = new System.Drawing.Point(9, 252);
            this.m_WorkObject.Name = "m_WorkObject";
            this.m_WorkObject.Size = new System.Drawing.Size(319, 21);
            this.m_WorkObject.TabIndex = 9;
            this.m_WorkObject.SelectedIndexChanged += new System.EventHandler(this.m_WorkObject_SelectedIndexChanged);
            // 
            // m_lbWorkObject
            // 
            this.m_lbWorkObject.AutoSize = true;
            this.m_lbWorkObject.Location = new System.Drawing.Point(12, 236);
            this.m_lbWorkObject.Name = "m_lbWorkObject";
            this.m_lbWorkObject.Size = new System.Drawing.Size(67, 13);
            this.m_lbWorkObject.TabIndex = 10;
            this.m_lbWorkObject.Text = "Work Object";
            // 
            // m_Description
            // 
            this.m_Description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Description.BackColor = System.Drawing.SystemColors.Window;
            this.m_Description.Location = new System.Drawing.Point(12, 25);
            this.m_Description.Multiline = true;
            this.m_Description.Name = "m_Description";
            this.m_Description.ReadOnly = true;
            this.m_Description.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_Description.Size = new System.Drawing.Size(316, 44);
            this.m_Description.TabIndex = 11;
            // 
            // m_ImportReference
            // 
            this.m_ImportReference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ImportReference.FormattingEnabled = true;
            this.m_ImportReference.Location = new System.Drawing.Point(12, 131);
            this.m_ImportReference.Name = "m_ImportReference";
            this.m_ImportReference.Size = new System.Drawing.Size(316, 21);
            this.m_ImportReference.TabIndex = 12;
            this.m_ImportReference.SelectedIndexChanged += new System.EventHandler(this.m_ImportReference_SelectedIndexChanged);
            // 
            // m_lbNewPathPartName
            // 
            this.m_lbNewPathPartName.AutoSize = true;
            this.m_lbNewPathPartName.Location = new System.Drawing.Point(12, 316);
            this.m_lbNewPathPartName.Name = "m_lbNewPathPartName";
            this.m_lbNewPathPartName.Size = new System.Drawing.Size(109, 13);
            this.m_lbNewPathPartName.TabIndex = 13;
            this.m_lbNewPathPartName.Text = "New Part/ Part Name";
            // 
            // m_NewPathPartName
            // 
            this.m_NewPathPartName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_NewPathPartName.Location = new System.Drawing.Point(9, 332);
            this.m_NewPathPartName.Name = "m_NewPathPartName";
            this.m_NewPathPartName.Size = new System.Drawing.Size(319, 20);
            this.m_NewPathPartName.TabIndex = 14;
            // 
            // m_ProcessPaths
            // 
            this.m_ProcessPaths.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ProcessPaths.AutoScroll = true;
            this.m_ProcessPaths.Location = new System.Drawing.Point(9, 371);
            this.m_ProcessPaths.Name = "m_ProcessPaths";
            this.m_ProcessPaths.Size = new System.Drawing.Size(319, 122);
            this.m_ProcessPaths.TabIndex = 15;
            // 
            // m_lbProcessPaths
            // 
            this.m_lbProcessPaths.AutoSize = true;
            this.m_lbProcessPaths.Location = new System.Drawing.Point(12, 355);
            this.m_lbProcessPaths.Name = "m_lbProcessPaths";
            this.m_lbProcessPaths.Size = new System.Drawing.Size(75, 13);
            this.m_lbProcessPaths.TabIndex = 16;
            this.m_lbProcessPaths.Text = "Process Paths";
            // 
            // m_ModuleName
            // 
            this.m_ModuleName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ModuleName.FormattingEnabled = true;
            this.m_ModuleName.Location = new System.Drawing.Point(9, 292);
            this.m_ModuleName.Name = "m_ModuleName";
            this.m_ModuleName.Size = new System.Drawing.Size(319, 21);
            this.m_ModuleName.TabIndex = 17;
            // 
            // m_lbModuleName
            // 
            this.m_lbModuleName.AutoSize = true;
            this.m_lbModuleName.Location = new System.Drawing.Point(12, 276);
            this.m_lbModuleName.Name = "m_lbModuleName";
            this.m_lbModuleName.Size = new System.Drawing.Size(10, 13);
            this.m_lbModuleName.TabIndex = 18;
            this.m_lbModuleName.Text = "`";
            // 
            // m_CreateNewProgramData
            // 
            this.m_CreateNewProgramData.AutoSize = true;
            this.m_CreateNewProgramData.Location = new System.Drawing.Point(12, 158);
            this.m_CreateNewProgramData.Name = "m_CreateNewProgramData";
            this.m_CreateNewProgramData.Size = new System.Drawing.Size(148, 17);
            this.m_CreateNewProgramData.TabIndex = 19;
            this.m_CreateNewProgramData.Text = "Create new Program Data";
            this.m_CreateNewProgramData.UseVisualStyleBackColor = true;
            this.m_CreateNewProgramData.CheckedChanged += new System.EventHandler(this.m_CreateNewProgramData_CheckedChanged);
            // 
            // m_RestoreConfigSetting
            // 
            this.m_RestoreConfigSetting.AutoSize = true;
            this.m_RestoreConfigSetting.Location = new System.Drawing.Point(12, 176);
            this.m_RestoreConfigSetting.Name = "m_RestoreConfigSetting";
            this.m_RestoreConfigSetting.Size = new System.Drawing.Size(161, 17);
            this.m_RestoreConfigSetting.TabIndex = 20;
            this.m_RestoreConfigSetting.Text = "Restore Configuration Status";
            this.m_RestoreConfigSetting.UseVisualStyleBackColor = true;
            // 
            // FormImportPath
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 530);
            this.ControlBox = false;
            this.Controls.Add(this.m_RestoreConfigSetting);
            this.Controls.Add(this.m_CreateNewProgramData);
            this.Controls.Add(this.m_lbModuleName);
            this.Controls.Add(this.m_ModuleName);
            this.Controls.Add(this.m_lbProcessPaths);
            this.Controls.Add(this.m_ProcessPaths);
            this.Controls.Add(this.m_NewPathPartName);
            this.Controls.Add(this.m_lbNewPathPartName);
            this.Controls.Add(this.m_ImportReference);
            this.Controls.Add(this.m_Description);
            this.Controls.Add(this.m_lbWorkObject);
            this.Controls.Add(this.m_WorkObject);
            this.Controls.Add(this.m_lbTool);
            this.Controls.Add(this.m_Tool);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_lbImportReference);
            this.Controls.Add(this.m_ExportedWithReference);
            this.Controls.Add(this.m_lbExportedWithReference);
            this.Controls.Add(this.m_lbDescription);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormImportPath";
            this.Text = "FormImportPath";
            this.ResumeLayout(false);
            this.PerformLayout();

		}


		#endregion

	}
}
