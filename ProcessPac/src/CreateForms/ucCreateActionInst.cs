/*
 * Presents a panel for picking an action-instruction template of the active robot task, editing
 * its arguments, and inserting the resulting instruction into the active path procedure.
 * ActivateControl loads the sorted templates and the argument data of the selected one.
 * pvFillInstArgumentPanel builds one editor and one parameter label per argument, and
 * pvLayoutArgControls positions them and adds '...' buttons for image and referenced data. Editor
 * events write panel values back into InstructionArgumentDatas and enable OK only when every
 * mandatory modifiable argument has a value. On finish, the Instruction property builds the
 * instruction from the template and the modified arguments, and OnFinished inserts it near the
 * active path item, while the shared _blockEventFlag suppresses handlers whenever code itself
 * changes selections or layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Environment;

using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using ProcessPac.PathViews;
using ProcessPac.GenericData;
using ProcessPac.Common;

namespace ProcessPac.CreateForms
{
	/// <summary>
	/// The argument panel's Controls collection is read by position. For N arguments, indices 0 to
	/// N-1 hold the editors in argument order, N to 2N-1 hold the parameter labels, and any '...'
	/// buttons follow from 2N. Several methods therefore treat Controls[i] as the editor of
	/// InstructionArgumentDatas[i].
	/// </summary>
	public class ucCreateActionInst : CommonUCInterface
	{
		#region Window designer code
		private System.Windows.Forms.Label m_lbInstruction;
		private System.Windows.Forms.ComboBox m_Instruction;
		private System.Windows.Forms.Button m_Cancel;
		private System.Windows.Forms.Button m_OK;
		private System.ComponentModel.IContainer components;

		#endregion
		#region Properties

		/// <summary>
		/// Controller and task positions in the active station, captured in ActivateControl and
		/// used to look the task up again on each access.
		/// </summary>
		private int _ControllerIndex;
		private int _TaskIndex;
		/// <summary>
		/// Height in pixels of every argument row; rows are stacked with a 1 pixel gap, so with 20
		/// the rows start at 0, 21, 42 and so on.
		/// </summary>
		private int _ControlHeight = 20;
		/// <summary>
		/// Replaced by the active procedure's module name whenever that name is not empty.
		/// </summary>
		private string _ModuleName = "module1";
		private PpRsData _RsData;

		/// <summary>
		/// Template index chosen by the user, kept across activations; ActivateControl restores it
		/// when it is still inside the list, otherwise it falls back to 0.
		/// </summary>
		private int _SelectedIndex;
		private System.Windows.Forms.ImageList m_FormImages;
		private System.Windows.Forms.Button m_Nailed;
		private System.Windows.Forms.Panel m_InstArgs;
		private System.Windows.Forms.Label m_lbInstArgs;
		/// <summary>
		/// Argument data of the selected template, parallel to the first N controls of m_InstArgs;
		/// null when the task returned none.
		/// </summary>
		public PpInstructionArgumentData[] InstructionArgumentDatas;

		private System.Windows.Forms.ToolTip m_ToolTip;
		/// <summary>
		/// Name of the active path procedure, left out of the procedure-name choices so a cycle is
		/// not offered to itself.
		/// </summary>
		private string _PresentPathName = "";
		/// <summary>
		/// Width of the data property dialog, carried from one edit to the next; starts at 1000
		/// pixels.
		/// </summary>
		private int _widthGenDataPropertiesForm = 1000;

		#endregion

		#region Base Functions
		/// <summary>
		/// Sets the control type and the localized header, creates the designer controls and then
		/// lays them out with BuildControls.
		/// </summary>
		public ucCreateActionInst()
		{
			UserControlType = eUserControlType.CreateInstruction;
			UserControlHeader = ResManager.GetString("PathView_Create") + " " +
				ResManager.GetString("PathView_Create_Action_Instruction");

			InitializeComponent();
			BuildControls();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucCreateActionInst));
			this.m_lbInstruction = new System.Windows.Forms.Label();
			this.m_Instruction = new System.Windows.Forms.ComboBox();
			this.m_Cancel = new System.Windows.Forms.Button();
			this.m_OK = new System.Windows.Forms.Button();
			this.m_FormImages = new System.Windows.Forms.ImageList(this.components);
			this.m_Nailed = new System.Windows.Forms.Button();
			this.m_InstArgs = new System.Windows.Forms.Panel();
			this.m_lbInstArgs = new System.Windows.Forms.Label();
			this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// m_lbInstruction
			// 
			this.m_lbInstruction.AutoSize = true;
			this.m_lbInstruction.Location = new System.Drawing.Point(8, 8);
			this.m_lbInstruction.Name = "m_lbInstruction";
			this.m_lbInstruction.Size = new System.Drawing.Size(104, 13);
			this.m_lbInstruction.TabIndex = 0;
			this.m_lbInstruction.Text = "Instruction templates";
			// 
			// m_Instruction
			// 
			this.m_Instruction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_Instruction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_Instruction.Location = new System.Drawing.Point(8, 32);
			this.m_Instruction.Name = "m_Instruction";
			this.m_Instruction.Size = new System.Drawing.Size(307, 21);
			this.m_Instruction.TabIndex = 1;
			this.m_Instruction.SelectedIndexChanged += new System.EventHandler(this.m_Instruction_SelectedIndexChanged);
			// 
			// m_Cancel
			// 
			this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_Cancel.Location = new System.Drawing.Point(257, 208);
			this.m_Cancel.Name = "m_Cancel";
			this.m_Cancel.Size = new System.Drawing.Size(59, 25);
			this.m_Cancel.TabIndex = 2;
			this.m_Cancel.Text = "Cancel";
			// 
			// m_OK
			// 
			this.m_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_OK.Location = new System.Drawing.Point(187, 208);
			this.m_OK.Name = "m_OK";
			this.m_OK.Size = new System.Drawing.Size(59, 25);
			this.m_OK.TabIndex = 3;
			this.m_OK.Text = "OK";
			// 
			// m_FormImages
			// 
			this.m_FormImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_FormImages.ImageStream")));
			this.m_FormImages.TransparentColor = System.Drawing.Color.Transparent;
			this.m_FormImages.Images.SetKeyName(0, "");
			this.m_FormImages.Images.SetKeyName(1, "");
			// 
			// m_Nailed
			// 
			this.m_Nailed.ImageIndex = 0;
			this.m_Nailed.ImageList = this.m_FormImages;
			this.m_Nailed.Location = new System.Drawing.Point(292, 0);
			this.m_Nailed.Name = "m_Nailed";
			this.m_Nailed.Size = new System.Drawing.Size(24, 24);
			this.m_Nailed.TabIndex = 5;
			// 
			// m_InstArgs
			// 
			this.m_InstArgs.AutoScroll = true;
			this.m_InstArgs.Location = new System.Drawing.Point(8, 72);
			this.m_InstArgs.Name = "m_InstArgs";
			this.m_InstArgs.Size = new System.Drawing.Size(308, 130);
			this.m_InstArgs.TabIndex = 6;
			// 
			// m_lbInstArgs
			// 
			this.m_lbInstArgs.AutoSize = true;
			this.m_lbInstArgs.Location = new System.Drawing.Point(8, 56);
			this.m_lbInstArgs.Name = "m_lbInstArgs";
			this.m_lbInstArgs.Size = new System.Drawing.Size(43, 13);
			this.m_lbInstArgs.TabIndex = 7;
			this.m_lbInstArgs.Text = "Inst Arg";
			// 
			// ucCreateActionInst
			// 
			this.Controls.Add(this.m_lbInstArgs);
			this.Controls.Add(this.m_InstArgs);
			this.Controls.Add(this.m_Nailed);
			this.Controls.Add(this.m_OK);
			this.Controls.Add(this.m_Cancel);
			this.Controls.Add(this.m_Instruction);
			this.Controls.Add(this.m_lbInstruction);
			this.Name = "ucCreateActionInst";
			this.Size = new System.Drawing.Size(327, 244);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		/// <summary>
		/// Lays the fixed controls out top to bottom with an 8 pixel side margin and 4 pixel gaps,
		/// then sizes the control to end below the buttons. For a client width of 327, controlWidth
		/// is 311 and rightPos 319, so the 24 pixel nail button sits at x 295 and the template list
		/// starts at y 28. The event flag set here is cleared only by ActivateControl once
		/// arguments are loaded, so layout events are ignored until then.
		/// </summary>
		private void BuildControls()
		{
			_blockEventFlag = true;
			SuspendLayout();
			int y = 12;
			int leftPos = 8;
			int controlWidth = ClientSize.Width - 2 * leftPos;
			int rightPos = leftPos + controlWidth;
			int spaceY = 4;

			m_Nailed.Location = new Point(rightPos - m_Nailed.Width, 0);

			y = m_Nailed.Top + m_Nailed.Height + spaceY;
			m_Instruction.Location = new Point(leftPos, y);
			m_lbInstruction.Location = new Point(leftPos, m_Instruction.Top - m_lbInstruction.Height);
			m_lbInstruction.Text = ResManager.GetString("Label_InstructionTemplates");
			m_Instruction.Width = controlWidth;
			y = m_Instruction.Bottom + spaceY;
			m_lbInstArgs.Location = new Point(leftPos, y);
			m_lbInstArgs.Text = ResManager.GetString("Label_InstuctionArguments");
			y = m_lbInstArgs.Bottom;
			m_InstArgs.Location = new Point(leftPos, y);
			m_InstArgs.Size = new Size(m_Instruction.Width, 150);
			m_InstArgs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// Re-lays the argument rows whenever the panel is resized, since it is anchored on all
			// four sides.
			m_InstArgs.Layout += new LayoutEventHandler(this.m_InstArgs_Layout);

			// Cancel keeps a 12 pixel right margin and OK sits 4 pixels to its left;
			// pvLayoutArgControls repeats the same formula after the panel height changes.
			m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 12, m_InstArgs.Bottom + spaceY);
			m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - spaceY, m_Cancel.Top);

			ClientSize = new Size(ClientSize.Width, m_Cancel.Bottom + InterfaceHelper.BottomBorder);

			InterfaceHelper.DefineButton(this, m_Nailed, 16, -1);
			InterfaceHelper.DefineButton(this, m_Cancel, 4, -1);
			InterfaceHelper.DefineButton(this, m_OK, 256, -1);
			ResumeLayout();

		}
		/// <summary>
		/// Rebuilds the panel for the view's current task each time the control is shown. The flag
		/// stays set while the template list is filled and selected, so
		/// m_Instruction_SelectedIndexChanged does not run and the argument data is loaded here
		/// instead. With no templates the panel stays empty and OK stays disabled.
		/// </summary>
		public override void ActivateControl(ItemListView View)
		{
			base.ActivateControl(View);
			_blockEventFlag = true;
			m_InstArgs.Controls.Clear();
			m_OK.Enabled = false;

			_ControllerIndex = View.ControllerIndex;
			_TaskIndex = View.TaskIndex;
			_RsData = View.RsData;

			if (View.ActivePathItem.PathProcedure.ModuleName.Length > 0)
			{
				_ModuleName = View.ActivePathItem.PathProcedure.ModuleName;
			}
			_PresentPathName = View.ActivePathItem.PathProcedure.Name;

			// The task is looked up by position rather than kept, so it reflects the station that
			// is active at this moment.
			Station station = (Station) ABB.Robotics.RobotStudio.Project.ActiveProject;
			LgTask task = new LgTask(station.Irc5Controllers[_ControllerIndex].Tasks[_TaskIndex]);

			PpActionInstructionTemplates instructions = task.ActionInstructionTemplates;		
			instructions.Sort();
			m_Instruction.Items.Clear();
			for (int i = 0; i < instructions.Count; i++)
			{
				m_Instruction.Items.Add(instructions[i]);
			}
			if (m_Instruction.Items.Count > 0)
			{
				// A remembered index past the end, for example 4 when only 3 templates exist now,
				// falls back to the first template.
				if (_SelectedIndex < m_Instruction.Items.Count)
				{
					m_Instruction.SelectedIndex = _SelectedIndex;
				}
				else
				{
					m_Instruction.SelectedIndex = 0;
				}

				InstructionArgumentDatas = 
					task.GetPpActionInstructionArgumentDatas((PpActionInstructionTemplate) m_Instruction.SelectedItem);
				// On failure this returns before the panel is filled, so the panel stays cleared
				// and OK stays disabled.
				if (InstructionArgumentDatas == null)
				{
					System.Diagnostics.Debug.WriteLine("Error ucCreateActionInstruction, ActivateControl: GetPpInstructionArgumentDatas");
					return;
				}
				pvFillInstArgumentPanel(m_InstArgs);
				// Init true creates the '...' buttons; later layout passes only move them.
				pvLayoutArgControls(true);
				m_OK.Enabled = InstructionArgumentsComplete();
				_blockEventFlag = false;
			}
		}
		/// <summary>
		/// Image index 1 of m_FormImages marks the nailed state; m_Nailed_Click toggles the image
		/// between 0 and 1.
		/// </summary>
		public override bool NailedToForm 
		{
			get
			{
				if (m_Nailed.ImageIndex == 1) 
				{
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// Each read creates a new action instruction from the selected template in the task, then
		/// applies only the arguments flagged Modified, so untouched arguments keep the template's
		/// values. Returns null when creation fails; the argument loop requires
		/// InstructionArgumentDatas to be non-null.
		/// </summary>
		public RsActionInstruction Instruction
		{
			get
			{
				Station station = (Station) ABB.Robotics.RobotStudio.Project.ActiveProject;
				LgTask task = new LgTask(station.Irc5Controllers[_ControllerIndex].Tasks[_TaskIndex]);

				RsActionInstruction instruction =  task.CreateActionInstruction((PpActionInstructionTemplate) m_Instruction.SelectedItem);
				if (instruction == null)
				{
					System.Diagnostics.Debug.WriteLine("Error ucCreateActionInstruction, Instruction.get: CreateActionInstruction");
					return null;
				}

				LgInstruction lgInstruction = new LgInstruction(instruction);

				for (int i = 0; i < InstructionArgumentDatas.Length; i++)
				{
					PpInstructionArgumentData argumentData = InstructionArgumentDatas[i];
					if (argumentData.Modified)
					{
						lgInstruction.ModifyArgument(argumentData);
					}
				}

				return (RsActionInstruction) lgInstruction.Instruction;
			}
		}
		#endregion
		#region Virtual Function overrides
		/// <summary>
		/// Inserts the built instruction into the active path procedure next to the instruction of
		/// the active row and refreshes the list. The station's active task and procedure are set
		/// first, since the inserts go through station.ActiveTask.
		/// </summary>
		public override void OnFinished()
		{
			base.OnFinished();

			if (_itemLists.ActiveView.ActivePathItem != null)
			{
				// Set when a temporary copy of the first instruction is added for a divider row,
				// so that the instruction at index 0 is removed again after the insert.
				bool PathProcedureWasEmpty = false;
				PathItem activePathItem = _itemLists.ActiveView.ActivePathItem;
				int activeRowNumber = activePathItem.Index;

				Station station = (Station) ABB.Robotics.RobotStudio.Project.ActiveProject;
				RsTask task = station.Irc5Controllers[_itemLists.ActiveView.ControllerIndex].Tasks[_itemLists.ActiveView.TaskIndex];

				station.ActiveTask = task;
				RsActionInstruction instruction = Instruction;
				if (instruction == null)
				{
					return;
				}
				station.ActiveTask.ActivePathProcedure = activePathItem.PathProcedure;
				RsInstruction ratherneartoinstruction = null;
				// A divider row has no instruction of its own. When the procedure has
				// instructions, the first one becomes the reference and a copy of it is added
				// beside it; when the procedure is empty the reference stays null and the
				// instruction is simply appended.
				if (activePathItem.ItemType == (int)PathItem.eType.PathDivider)
				{
					if (station.ActiveTask.ActivePathProcedure.Instructions.Count > 0)
					{
						ratherneartoinstruction = station.ActiveTask.ActivePathProcedure.Instructions[0];
						RsInstruction copyinstruction = (RsInstruction) ratherneartoinstruction.Copy();
						station.ActiveTask.ActivePathProcedure.Instructions.Add(copyinstruction, ratherneartoinstruction);
						PathProcedureWasEmpty = true;
					}
				}
				else
				{
					// For other rows, the instruction behind the active item, found by its
					// InstructionIndex, is the reference.
					ratherneartoinstruction = station.ActiveTask.ActivePathProcedure.Instructions[_itemLists.ActiveView.ActivePathItem.InstructionIndex];
				}

				if (ratherneartoinstruction != null) 
				{
					station.ActiveTask.ActivePathProcedure.Instructions.Add(instruction, ratherneartoinstruction);
				} 
				else
				{
					station.ActiveTask.ActivePathProcedure.Instructions.Add(instruction);
				}
				// The refresh targets the row after the active one; for active row 3 it passes 4.
				activeRowNumber++;
				if (PathProcedureWasEmpty)
				{
					RsInstruction copiedEmpty = station.ActiveTask.ActivePathProcedure.Instructions[0];
					station.ActiveTask.ActivePathProcedure.Instructions.Remove(copiedEmpty);
				}
				_itemLists.ActiveView.RefreshItemList(activeRowNumber, false, false);
			}
		}
		#endregion

		#region Buttons
        /// <summary>
        /// Commits the panel's current values into the argument data first, so the data matches the
        /// panel before the base handler continues.
        /// </summary>
        public override void m_OK_Click(object sender, System.EventArgs e)
		{
			UpdateInstructionArgumentDatas();
			base.m_OK_Click(sender, e);
		}
        /// <summary>
        /// Toggles the pin image before calling the base handler, so NailedToForm already reports
        /// the new state there.
        /// </summary>
        public override void m_Nailed_Click(object sender, System.EventArgs e)
		{
			if (m_Nailed.ImageIndex == 1)
			{
				m_Nailed.ImageIndex = 0;
			}
			else
			{
				m_Nailed.ImageIndex = 1;
			}
			base.m_Nailed_Click(sender, e);
		}
		#endregion

		#region Control Functions
		/// <summary>
		/// Handles a template change by the user: remembers the index, fetches that template's
		/// argument data and rebuilds the panel. The flag blocks nested handlers while the new
		/// controls get their initial selections. A null result leaves an empty panel, and the
		/// short-circuit keeps InstructionArgumentsComplete from reading a null array.
		/// </summary>
		private void m_Instruction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				_blockEventFlag = true;
				_SelectedIndex = m_Instruction.SelectedIndex;
				Station station = (Station) ABB.Robotics.RobotStudio.Project.ActiveProject;
				LgTask task = new LgTask(station.Irc5Controllers[_ControllerIndex].Tasks[_TaskIndex]);

				// Get the instruction arguments data from the selected instruction
				InstructionArgumentDatas = 
					task.GetPpActionInstructionArgumentDatas((PpActionInstructionTemplate) m_Instruction.SelectedItem);
				pvFillInstArgumentPanel(m_InstArgs);
				pvLayoutArgControls(true);
				m_OK.Enabled = InstructionArgumentDatas != null && InstructionArgumentsComplete();
				_blockEventFlag = false;
			}
		}

		/// <summary>
		/// Builds one editor per argument in argument order and then one parameter label per
		/// argument, giving the index layout described on the class. Tool tips are cleared first
		/// because the old labels and buttons are discarded. The editor kind depends on the type: a
		/// two-entry list for switches, a read-only label when the argument may not be modified,
		/// editable boxes for string and num, and fixed lists otherwise. Only the current value and
		/// entries like the empty one are added here; cb_Enter fills in the rest on first focus.
		/// </summary>
		private void pvFillInstArgumentPanel(Panel ArgList)
		{
			m_ToolTip.RemoveAll();
			ArgList.Controls.Clear();
			if (InstructionArgumentDatas == null)
			{
				return;
			}

			// First create the comboboxes for the parameter/arguments pairs
			for (int i = 0; i < InstructionArgumentDatas.Length; i++)
			{
				PpInstructionArgumentData argumentData = InstructionArgumentDatas[i];
				// Switch controls
				if (argumentData.DataType == "switch")
				{
					// Entry 0 means disabled and entry 1 enabled, and Value is stored as that
					// index text, "0" or "1". The list is marked filled so cb_Enter never appends
					// data names to it.
					ComboBox switchBox = new ComboBox();
					switchBox.DropDownStyle = ComboBoxStyle.DropDownList;
					ArgList.Controls.Add(switchBox);
					switchBox.Items.Add(ResManager.GetString("FUNCTION_DISABLED"));
					switchBox.Items.Add(ResManager.GetString("FUNCTION_ENABLED"));
					if (argumentData.Enabled)
					{
						switchBox.SelectedIndex = 1;
					}
					else
					{
						switchBox.SelectedIndex = 0;
					}
					argumentData.Value = switchBox.SelectedIndex.ToString();
					ComboBoxTagInfo argumentInfo = new ComboBoxTagInfo(i, switchBox.SelectedIndex);
					argumentInfo.ListFilled = true;
					argumentInfo.LastSelectedIndex = switchBox.SelectedIndex;
					switchBox.Tag = argumentInfo;
					switchBox.Enter += new System.EventHandler(this.cb_Enter);
					switchBox.SelectedIndexChanged += new System.EventHandler(this.cb_SelectedIndexChanged);
				}
				else if (!argumentData.ModifyEnabled)
				{ // no combobox but a label instead
					// A label has no tag and is not a ComboBox, so UpdateInstructionArgumentDatas
					// skips it and the argument keeps its Value.
					Label label = new Label();
					label.TextAlign = ContentAlignment.MiddleLeft;
					label.BorderStyle = BorderStyle.FixedSingle;
					ArgList.Controls.Add(label);
					label.Text = argumentData.Value;
				}
				// first create the stringtype controls
				else if (argumentData.BaseDataType.ToLower() == "string")
				{
					ComboBox stringBox = new ComboBox();
					stringBox.DropDownStyle = ComboBoxStyle.DropDown;
					ArgList.Controls.Add(stringBox);
					// An optional argument gets an empty first entry, standing for leaving it out;
					// the current value is added only when it is enabled and not empty, and the
					// last entry is selected. With neither, the box has no items and no selection.
					if (argumentData.Optional)
					{
						stringBox.Items.Add(string.Empty);
					}
					if (argumentData.Enabled && argumentData.Value != string.Empty)
					{
						stringBox.Items.Add(argumentData.Value);
					}
					if (stringBox.Items.Count > 0)
					{
						stringBox.SelectedIndex = stringBox.Items.Count - 1;
					}

					ComboBoxTagInfo argumentInfo = new ComboBoxTagInfo(i, stringBox.SelectedIndex);
					stringBox.Tag = argumentInfo;
					stringBox.Enter += new System.EventHandler(this.cb_Enter);
					stringBox.SelectedIndexChanged += new System.EventHandler(this.cb_SelectedIndexChanged);
					stringBox.TextChanged += new System.EventHandler(this.cb_TextChanged);
				}
				// next create the numerictype controls
				else if (argumentData.BaseDataType.ToLower() == "num")
				{
					ComboBox numericBox = new ComboBox();
					numericBox.DropDownStyle = ComboBoxStyle.DropDown;
					ArgList.Controls.Add(numericBox);
					if (argumentData.Optional)
					{
						numericBox.Items.Add(string.Empty);
					}
					if (argumentData.Enabled)
					{
						numericBox.Items.Add(argumentData.Value);
					}
					// Referenced data gets a create-new entry at the end, and the selection goes
					// to the entry before it. For an optional, enabled, referenced argument the
					// items are empty, value and create-new, so index 1 is selected; with only the
					// create-new entry, Count - 2 gives -1 and nothing is selected.
					if (argumentData.IsDataReferenced)
					{
						numericBox.Items.Add(ResManager.GetString("CREATE_NEW_GEN_DATA"));
					}
					if (argumentData.IsDataReferenced)
					{
						numericBox.SelectedIndex = numericBox.Items.Count - 2;
					}
					else
					{
						numericBox.SelectedIndex = numericBox.Items.Count - 1;
					}
					ComboBoxTagInfo argumentInfo = new ComboBoxTagInfo(i, numericBox.SelectedIndex);
					numericBox.Tag = argumentInfo;
					numericBox.Enter += new System.EventHandler(this.cb_Enter);
					numericBox.SelectedIndexChanged += new System.EventHandler(this.cb_SelectedIndexChanged);
					numericBox.TextChanged += new System.EventHandler(this.cb_TextChanged);
				}
				// create wobjdata/tooldata controls
				else if ((argumentData.BaseDataType.ToLower() == "tooldata") || (argumentData.BaseDataType.ToLower() == "wobjdata"))
				{
					// Tool and work object lists never get a create-new entry. An optional,
					// disabled argument shows only the empty entry; a mandatory one shows its
					// current value even when that value is empty.
					ComboBox genBox = new ComboBox();
					genBox.DropDownStyle = ComboBoxStyle.DropDownList;
					ArgList.Controls.Add(genBox);
					if (argumentData.Optional)
					{
						genBox.Items.Add(string.Empty);
						if (argumentData.Enabled)
						{
							genBox.Items.Add(argumentData.Value);
						}
					}
					else
					{
						genBox.Items.Add(argumentData.Value);
					}
					genBox.SelectedIndex = genBox.Items.Count - 1;
					ComboBoxTagInfo argumentInfo = new ComboBoxTagInfo(i, genBox.SelectedIndex);
					genBox.Tag = argumentInfo;
					genBox.Enter += new System.EventHandler(this.cb_Enter);
					genBox.SelectedIndexChanged += new System.EventHandler(this.cb_SelectedIndexChanged);
				}
				else
				{ // then create all generic datatype controls
					ComboBox genBox = new ComboBox();
					genBox.DropDownStyle = ComboBoxStyle.DropDownList;
					ArgList.Controls.Add(genBox);
					// Same entries as the tool case plus the create-new entry for referenced data,
					// which is again kept out of the initial selection by choosing Count - 2.
					if (argumentData.Optional)
					{
						genBox.Items.Add(string.Empty);
						if (argumentData.Enabled)
						{
							genBox.Items.Add(argumentData.Value);
						}
						if (argumentData.IsDataReferenced)
						{
							genBox.Items.Add(ResManager.GetString("CREATE_NEW_GEN_DATA"));
						}
					}
					else
					{
						genBox.Items.Add(argumentData.Value);
						if (argumentData.IsDataReferenced)
						{
							genBox.Items.Add(ResManager.GetString("CREATE_NEW_GEN_DATA"));
						}
					}
					if (argumentData.IsDataReferenced)
					{
						genBox.SelectedIndex = genBox.Items.Count - 2;
					}
					else
					{
						genBox.SelectedIndex = genBox.Items.Count - 1;
					}
					ComboBoxTagInfo argumentInfo = new ComboBoxTagInfo(i, genBox.SelectedIndex);
					genBox.Tag = argumentInfo;
					genBox.Enter += new System.EventHandler(this.cb_Enter);
					genBox.SelectedIndexChanged += new System.EventHandler(this.cb_SelectedIndexChanged);
				}
			}

			// Now create the labels that show the parameter text field of the arguments
			for (int i = 0; i < InstructionArgumentDatas.Length; i++)
			{
				// These labels take indices N to 2N-1 of the panel and show the parameter text,
				// with the argument's tool tip.
				Label lb = new Label();
				lb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				lb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				ArgList.Controls.Add(lb);
				PpInstructionArgumentData instructionArgumentData = InstructionArgumentDatas[i];
				lb.Text = instructionArgumentData.ParameterText;
				m_ToolTip.SetToolTip(lb, instructionArgumentData.ToolTipText);
			}
		}

		// Update the instruction argument datas with the present panel values
		private void UpdateInstructionArgumentDatas()
		{
			// Relies on Controls[i] being the editor of argument i. Each branch sets Modified only
			// when the new value differs from Value, and Enabled follows whether the new value is
			// non-empty, or for a switch whether index 1 is chosen, so Instruction later applies
			// only real changes.
			for (int argumentIndex = 0; argumentIndex < InstructionArgumentDatas.Length; argumentIndex++)
			{
				if (m_InstArgs.Controls[argumentIndex] is ComboBox)
				{
					ComboBox comboBox = (ComboBox) m_InstArgs.Controls[argumentIndex];
					ComboBoxTagInfo tag = (ComboBoxTagInfo) comboBox.Tag;
					PpInstructionArgumentData argumentData = InstructionArgumentDatas[argumentIndex];
					// Editable boxes exist only for string and num. A list item is used as is
					// unless the user typed since the last selection; typed text is converted to
					// RAPID notation, with InitValue passed for num, and whitespace-only text
					// becomes empty.
					if (comboBox.DropDownStyle == ComboBoxStyle.DropDown)
					{
						// String and Num types
						string argumentValue = string.Empty;
						object selectedItemObject = comboBox.SelectedItem;
						if (selectedItemObject != null && !tag.TextChanged)
						{
							if (pvIsProcedureNameRef(argumentData))
							{
								argumentValue = PpHelper.RapidStringValue(selectedItemObject.ToString());
							}
							else
							{
								argumentValue = selectedItemObject.ToString();
							}
						}
						else
						{
							argumentValue = comboBox.Text.Trim();
							if (argumentValue.Length > 0)
							{
								if (argumentData.BaseDataType == "num")
								{
									argumentValue = PpHelper.RapidNumValue(argumentValue, argumentData.InitValue, false);
								}
								else if (argumentData.BaseDataType == "string")
								{
									argumentValue = PpHelper.RapidStringValue(argumentValue);
								}
							}
							else
							{
								argumentValue = string.Empty;
							}
						}
						if (argumentValue != argumentData.Value)
						{
							argumentData.Value = argumentValue;
							argumentData.Modified = true;
							if (argumentData.Value.Length > 0)
							{
								argumentData.Enabled = true;
							}
							else
							{
								argumentData.Enabled = false;
							}
						}
					}
					else if (argumentData.DataType.ToLower() == "switch")
					{ // Switch type
						if (comboBox.SelectedIndex.ToString() != argumentData.Value)
						{
							argumentData.Value = comboBox.SelectedIndex.ToString();
							argumentData.Modified = true;
							if (comboBox.SelectedIndex == 1)
							{
								argumentData.Enabled = true;
							}
							else
							{
								argumentData.Enabled = false;
							}
						}
					}
					else
					{
						// For the remaining fixed lists, no selection leaves the argument data
						// unchanged.
						object selectedItemObject = comboBox.SelectedItem;
						if (selectedItemObject != null && selectedItemObject.ToString() != argumentData.Value)
						{
							argumentData.Value = selectedItemObject.ToString();
							argumentData.Modified = true;
							if (argumentData.Value.Length > 0)
							{
								argumentData.Enabled = true;
							}
							else
							{
								argumentData.Enabled = false;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills a list lazily the first time it gets focus, so task data is searched only for
		/// arguments the user actually opens. ListFilled prevents a second fill that would
		/// duplicate names.
		/// </summary>
		private void cb_Enter(object sender, System.EventArgs e)
		{		
			ComboBox comboBox = (ComboBox) sender;
			ComboBoxTagInfo tag = (ComboBoxTagInfo) comboBox.Tag;
			if (!tag.ListFilled)
			{
				PpInstructionArgumentData argData = InstructionArgumentDatas[tag.Index];
				FillArgumentList(comboBox, argData);
				tag.ListFilled = true;
			}
		}

		// Check if the user has completed the instruction by
		// checking for all empty mandatory parameter values
		// If there is one found the return is false
		private bool InstructionArgumentsComplete()
		{
			bool ArgumentsComplete = true;

			for (int i = 0; i < InstructionArgumentDatas.Length; i++)
			{
				PpInstructionArgumentData argData = InstructionArgumentDatas[i];
				// Optional and read-only arguments never block completion, and an empty argument
				// array counts as complete.
				if (!argData.Optional && argData.ModifyEnabled)
				{
					if (argData.Value == string.Empty)
					{
						ArgumentsComplete = false;
					}
				}
			}
			return ArgumentsComplete;
		}

		// Fill the combobox arguments depending on the data type
		// all possible combinations of the arguments present in the task are added
		private void FillArgumentList(ComboBox cb, PpInstructionArgumentData ArgumentData)
		{
			// A hidden sorted combo box serves as a sorter. Its items are appended to cb
			// afterwards, so the entries already in cb, including the empty and create-new ones,
			// keep their indices and LastSelectedIndex stays valid.
			ComboBox tempComboBox = new ComboBox();
			tempComboBox.Sorted = true;
			tempComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

			Station station = (Station) ABB.Robotics.RobotStudio.Project.ActiveProject;
			RsTask task = station.Irc5Controllers[_ControllerIndex].Tasks[_TaskIndex];

			// The current name is left out of the added names to avoid a duplicate. For a fixed
			// list with two entries it is the second, the value behind the empty optional entry;
			// with one entry it is that entry.
			string currentText = cb.Text.Trim();
			if (cb.DropDownStyle == ComboBoxStyle.DropDownList && cb.Items.Count == 1)
			{
				currentText = (string) cb.Items[0];
			}
			else if (cb.DropDownStyle == ComboBoxStyle.DropDownList && cb.Items.Count == 2)
			{
				currentText = (string) cb.Items[1];
			}

			string dataType = ArgumentData.DataType;

			// The switch is on DataType, while the editor kind was chosen on BaseDataType, so only
			// these exact type names get the special searches.
			switch (dataType)
			{
				// first the special argument typenames
				case "tooldata":
					RsDataDeclaration[] tools = task.FindDataDeclarationsByType(typeof(RsToolData));
					for (int i = 0; i < tools.Length; i++)
					{
						RsToolData toolData = (RsToolData) tools[i];
						if (currentText != toolData.Name)
						{
							tempComboBox.Items.Add(toolData.Name);
						}
					}
					break;
				case "wobjdata":
					RsDataDeclaration[] wobjs = task.FindDataDeclarationsByType(typeof(RsWorkObject));
					for (int i = 0; i < wobjs.Length; i++)
					{
						RsWorkObject wobj = (RsWorkObject) wobjs[i];
						if (currentText != wobj.Name)
						{
							tempComboBox.Items.Add(wobj.Name);
						}
					}
					break;
				case "robtarget":
					// Rob targets are taken from the task's targets rather than from declarations
					// found by type.
					foreach (RsTarget target in task.Targets)
					{
						if (currentText != target.RobTarget.Name)
						{
							tempComboBox.Items.Add(target.RobTarget.Name);
						}
					}
					break;
				case "jointtarget":
					RsDataDeclaration[] jtargets = task.FindDataDeclarationsByType(typeof(RsJointTarget));
					for (int i = 0; i < jtargets.Length; i++)
					{
						RsJointTarget jointTarget = (RsJointTarget) jtargets[i];
						if (currentText != jointTarget.Name)
						{
							tempComboBox.Items.Add(jointTarget.Name);
						}
					}
					break;
				default:
					LgTask AutoSerTask = new LgTask(task);
					// Procedure-name arguments list the setup and service cycles of this task from
					// the browser tree, quoted as RAPID strings, sorted, and without the present
					// path.
					if (pvIsProcedureNameRef(ArgumentData))
					{ // reference to procedure versionCycle, serviceroutine
						PpBrowser PV = (PpBrowser)MainClass.BrowserToolWindow.Control;
						
						ArrayList ProcedureNameList = new ArrayList();

						TreeNode SetupNode = PV.GetSetupCyclesNode(_ControllerIndex, _TaskIndex);
						if (SetupNode.Nodes.Count > 0)
						{
							for (int i = 0; i < SetupNode.Nodes.Count; i++)
							{
								if (_PresentPathName != SetupNode.Nodes[i].Text)
								{
									ProcedureNameList.Add(PpHelper.RapidStringValue(SetupNode.Nodes[i].Text));
								}
							}
						}
						TreeNode ServiceNode = PV.GetServiceCyclesNode(_ControllerIndex, _TaskIndex);
						if (ServiceNode.Nodes.Count > 0)
						{
							for (int i = 0; i < ServiceNode.Nodes.Count; i++)
							{
								if (_PresentPathName != ServiceNode.Nodes[i].Text)
								{
									ProcedureNameList.Add(PpHelper.RapidStringValue(ServiceNode.Nodes[i].Text));
								}
							}
						}
						ProcedureNameList.Sort();
						for (int i = 0; i < ProcedureNameList.Count; i++)
						{
							tempComboBox.Items.Add((string) ProcedureNameList[i]);
						}
					}
					else
					{
						// Other types ask the task for data names of that type name; only the
						// dictionary values are used as names.
						IDictionaryEnumerator DataLabelsByType = AutoSerTask.GetDataNamesByTypeName(ArgumentData.DataType, true, ArgumentData.IsDataReferenced).GetEnumerator();

						while (DataLabelsByType.MoveNext())
						{
							if (currentText != (string) DataLabelsByType.Value)
							{
								tempComboBox.Items.Add((string) DataLabelsByType.Value);
							}
						}
					}
					break;
			}
			for (int i = 0; i < tempComboBox.Items.Count; i++)
			{
				cb.Items.Add((string) tempComboBox.Items[i]);
			}
		}

		/// <summary>
		/// True only for string arguments whose parameter name matches, ignoring case, one of the
		/// configured default procedure argument names.
		/// </summary>
		private bool pvIsProcedureNameRef(PpInstructionArgumentData ArgumentData)
		{
			if (ArgumentData.BaseDataType.ToLower() != "string")
			{
				return false;
			}
			for (int i = 0; i < AppSettings.Global.DefaultProcedureArgumentNames.Count; i++)
			{
				if (AppSettings.Global.DefaultProcedureArgumentNames[i].ToLower() == ArgumentData.ParameterName.ToLower())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reacts to a new list choice. The handler detaches itself and sets the flag while it
		/// runs, because it sets SelectedIndex itself, which would raise this event again. Choosing
		/// the create-new entry opens the create dialog; the new name is added and selected on
		/// success, and on failure or cancel the previous selection is restored.
		/// </summary>
		private void cb_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			if (!_blockEventFlag)
			{
				_blockEventFlag = true;
				ComboBox comboBox = (ComboBox)sender;
				comboBox.SelectedIndexChanged -= new System.EventHandler(this.cb_SelectedIndexChanged);
				ComboBoxTagInfo tag = (ComboBoxTagInfo) comboBox.Tag;
				PpInstructionArgumentData argumentData = InstructionArgumentDatas[tag.Index];

				// check if the create item is selected
				if (comboBox.DropDownStyle == ComboBoxStyle.DropDownList)
				{
					if ((string) comboBox.SelectedItem == ResManager.GetString("CREATE_NEW_GEN_DATA"))
					{
						Station station = (Station) ABB.Robotics.RobotStudio.Project.ActiveProject;
						RsTask task = station.Irc5Controllers[_ControllerIndex].Tasks[_TaskIndex];
						string newRefName = string.Empty;
						int newRefIndex = 0;
						// The dialog is prefilled from the previously selected name with its index
						// number removed, unless the user typed since then or nothing was
						// selected.
						if (tag.TextChanged == false && tag.LastSelectedIndex != -1)
						{
							newRefName = 
								PpHelper.RemoveIndexNumber(comboBox.Items[tag.LastSelectedIndex].ToString(), out newRefIndex);
						}
						FormCreateGenData dn = new FormCreateGenData(task, ResManager.GetString("CREATE_NEW_GEN_DATA"), argumentData, newRefName, 
							new Point(Control.MousePosition.X, Control.MousePosition.Y));
						if (dn.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
						{
							// Action 0 is sent before the data is created and Action 1 after it,
							// bracketing the change.
							CreateGenDataEventData = new PathViewEventData(0, UserControlHeader + " Create: " + dn.DataName);
							SendCreateGenDataEvent();
							if (dn.CreateData())
							{
								comboBox.Items.Add(dn.DataName);
								comboBox.SelectedIndex = comboBox.Items.Count - 1;
							}
							else
							{
								comboBox.SelectedIndex = tag.LastSelectedIndex;
							}
							CreateGenDataEventData.Action = 1;
							SendCreateGenDataEvent();
						}
						else
						{
							comboBox.SelectedIndex = tag.LastSelectedIndex;
						}
					}
				}
				else // combobox is of dropdowntype
				{
					// Editable boxes detect the create-new entry by their text; otherwise the
					// handling matches the fixed-list branch.
					if (comboBox.Text == ResManager.GetString("CREATE_NEW_GEN_DATA"))
					{
						Station station = (Station) ABB.Robotics.RobotStudio.Project.ActiveProject;
						RsTask task = station.Irc5Controllers[_ControllerIndex].Tasks[_TaskIndex];
						string newRefName = string.Empty;
						int newRefIndex = 0;
						if (tag.TextChanged == false && tag.LastSelectedIndex != -1)
						{
							newRefName = 
								PpHelper.RemoveIndexNumber(comboBox.Items[tag.LastSelectedIndex].ToString(), out newRefIndex);
						}
						FormCreateGenData dn = new FormCreateGenData(task, ResManager.GetString("CREATE_NEW_GEN_DATA"), argumentData, newRefName, 
							new Point(Control.MousePosition.X, Control.MousePosition.Y));
						if (dn.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
						{
							CreateGenDataEventData = new PathViewEventData(0, UserControlHeader + " Create: " + dn.DataName);
							SendCreateGenDataEvent();
							if (dn.CreateData())
							{
								comboBox.Items.Add(dn.DataName);
								comboBox.SelectedIndex = comboBox.Items.Count - 1;
							}
							else
							{
								comboBox.SelectedIndex = tag.LastSelectedIndex;
							}
							CreateGenDataEventData.Action = 1;
							SendCreateGenDataEvent();
						}
						else
						{
							comboBox.SelectedIndex = tag.LastSelectedIndex;
						}
					}
				}

				// Only a focused box counts as user input, so selections set while building the
				// panel or resetting a group do not rewrite the argument data. For optional
				// arguments in a group of more than one member, the other members are reset first.
				if (comboBox.Focused)
				{
					if (comboBox.SelectedIndex != tag.LastSelectedIndex)
					{
						if (argumentData.Optional && argumentData.ParameterGroupCount > 1)
						{
							UpdateParameterGroup(argumentData);
						}
						UpdateInstructionArgumentDatas();
						m_OK.Enabled = InstructionArgumentsComplete();
					}
				}
				// The last index is recorded in every case so the next change, and any create-new
				// restore, can compare against it.
				tag.LastSelectedIndex = comboBox.SelectedIndex;
				tag.TextChanged = false;
				comboBox.SelectedIndexChanged += new System.EventHandler(this.cb_SelectedIndexChanged);
				_blockEventFlag = false;
			}
		}

		/// <summary>
		/// Resets the other members of an argument's parameter group to their first entry. The
		/// group spans ParameterGroupCount arguments starting at ArgumentIndex -
		/// ParameterGroupIndex: for ArgumentIndex 5, group index 2 and count 3, arguments 3 and 4
		/// are reset and 5 is kept. Each member's panel control must be a ComboBox, and the reset
		/// runs while the caller holds the flag, so it raises no nested handling.
		/// </summary>
		private void UpdateParameterGroup(PpInstructionArgumentData InstArgData)
		{
			int FirstIndex = InstArgData.ArgumentIndex - InstArgData.ParameterGroupIndex;
			int LastIndex = FirstIndex + InstArgData.ParameterGroupCount - 1;
			for (int i = FirstIndex; i <= LastIndex; i++)
			{
				if (i != InstArgData.ArgumentIndex)
				{
					ComboBox comboBox = (ComboBox) m_InstArgs.Controls[i];
					ComboBoxTagInfo tag = (ComboBoxTagInfo) comboBox.Tag;
					comboBox.SelectedIndex = 0;
					tag.LastSelectedIndex = comboBox.SelectedIndex;
					tag.TextChanged = false;
				}
			}
		}

		/// <summary>
		/// Handles typing in an editable box. It reacts only when the text change did not come with
		/// a new selection, that is when the index is unchanged or -1. Valid num text is rewritten
		/// into RAPID form, and the handler detaches itself so that assignment does not re-enter.
		/// TextChanged is set afterwards so later reads in UpdateInstructionArgumentDatas use the
		/// typed text rather than the list item.
		/// </summary>
		private void cb_TextChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				ComboBox comboBox = (ComboBox)sender;
				comboBox.TextChanged -= new System.EventHandler(this.cb_TextChanged);
				ComboBoxTagInfo tag = (ComboBoxTagInfo) comboBox.Tag;
				if ((tag.LastSelectedIndex == comboBox.SelectedIndex) | (comboBox.SelectedIndex == -1))
				{
					PpInstructionArgumentData argumentData = InstructionArgumentDatas[tag.Index];
					string argumentValue = comboBox.Text.Trim();
					if ((argumentValue.Length > 0) && (argumentData.BaseDataType == "num"))
					{
						if (PpHelper.IsRapidNumValue(argumentValue))
						{
							comboBox.Text = PpHelper.RapidNumValue(argumentValue, argumentData.InitValue, true);
						}
					}
					UpdateInstructionArgumentDatas();
					m_OK.Enabled = InstructionArgumentsComplete();
					tag.TextChanged = true;
				}
				comboBox.TextChanged += new System.EventHandler(this.cb_TextChanged);
			}		
		}
		#endregion

		#region Function

		/// <summary>
		/// Skipped while the flag is set, so layout raised during panel building does not move
		/// half-built rows.
		/// </summary>
		private void m_InstArgs_Layout(object sender, LayoutEventArgs e)
		{
			if (!_blockEventFlag)
			{
				pvLayoutArgControls(false);
			}
		}

		/// <summary>
		/// Places each argument row with its parameter label on the left and its editor to the
		/// right, then sizes the panel to the rows' total height and moves OK and Cancel beneath
		/// it. With Init true it also creates the '...' buttons; otherwise it only moves the
		/// buttons created before, found by counting from index 2N in the same order, so the set of
		/// rows must not change between passes.
		/// </summary>
		private void pvLayoutArgControls(bool Init)
		{
			m_InstArgs.SuspendLayout();
			if (m_InstArgs.Controls.Count > 0)
			{
				int midPos;
				// When the rows exceed the panel height, room for a vertical scroll bar is kept by
				// subtracting the row height. The count is halved because the panel holds an
				// editor and a label per argument; integer division makes 7 controls count as 3
				// rows.
				if (m_InstArgs.ClientSize.Height < (_ControlHeight * ((m_InstArgs.Controls.Count - 1) / 2)))
				{
					midPos = (m_InstArgs.Width - _ControlHeight) / 2;
				}
				else
				{
					midPos = (m_InstArgs.Width - 2) / 2;
				}

				int controlWidth;
				// The label column is capped at 150 pixels and the editor column gets the rest.
				// For a panel 310 pixels wide without scroll bar, midPos is 154, so labels are 150
				// wide and editors 158 wide starting at x 150.
				if (midPos > 150)
				{
					controlWidth = midPos + (midPos - 150);
					midPos = 150;
				}
				else
				{
					controlWidth = midPos;
				}
				int nrOfArgumentPairs = InstructionArgumentDatas.Length;
				int genDataButtonIndex = nrOfArgumentPairs * 2;
				int yPos = 0;
				for (int i = 0; i < nrOfArgumentPairs; i++)
				{
					Control control = m_InstArgs.Controls[i];
					m_InstArgs.Controls[i + nrOfArgumentPairs].Size = new Size(midPos, _ControlHeight);
					m_InstArgs.Controls[i + nrOfArgumentPairs].Location = new Point(0, yPos);
					control.Location = new Point(midPos, yPos);
					if (control is ComboBox)
					{
						ComboBox comboBox = (ComboBox) control;
						ComboBoxTagInfo tag = (ComboBoxTagInfo) comboBox.Tag;
						PpInstructionArgumentData argdata = InstructionArgumentDatas[tag.Index];
						// Image arguments, and referenced data other than num and string, give 25
						// pixels of editor width to a 24 pixel '...' button placed 1 pixel after
						// the editor. The button's Tag is the row index, which is also the
						// editor's index in the panel.
						if ((argdata.ParameterName.ToLower() == "image") && argdata.BaseDataType.ToLower() == "string")
						{
							comboBox.Size = new Size(controlWidth - 25, _ControlHeight);
							if (Init)
							{
								Button button = new Button();
								button.Tag = i;
								button.Text = "...";
								button.Size = new Size(24, _ControlHeight);
								button.Location = new Point(midPos + comboBox.Width + 1, yPos);
								m_InstArgs.Controls.Add(button);
								// ModifyControlIndex links the editor's tag to its button's index
								// in the panel.
								tag.ModifyControlIndex = genDataButtonIndex;
								button.Click += new System.EventHandler(this.modifySelectNewImage_Click);
								m_ToolTip.SetToolTip(button, ResManager.GetString("Tooltip_SelectImageFile"));
							}
							else
							{
								((Button) m_InstArgs.Controls[genDataButtonIndex]).Location = 
									new Point(midPos + comboBox.Width + 1, yPos);
							}
							genDataButtonIndex = genDataButtonIndex + 1;
						}
						else 
							if (argdata.IsDataReferenced && (argdata.BaseDataType.ToLower() != "num") &&
							(argdata.BaseDataType.ToLower() != "string"))
						{ // all variable references are here
							comboBox.Size = new Size(controlWidth - 25, _ControlHeight);
							if (Init)
							{					
								Button button = new Button();
								button.Tag = i;
								button.Text = "...";
								button.Size = new Size(24, _ControlHeight);
								button.Location = new Point(midPos + comboBox.Width + 1, yPos);
								m_InstArgs.Controls.Add(button);
								tag.ModifyControlIndex = genDataButtonIndex;
								// Rob and joint targets open their own edit handlers; every other
								// data type shares the generic one.
								if (argdata.BaseDataType.ToLower() == "robtarget")
								{
									button.Click += new System.EventHandler(this.modifyRobTargetDataButton_Click);
									m_ToolTip.SetToolTip(button, 
										ResManager.GetString("Tooltip_SetProperties") + " " +
										argdata.ParameterName + " " + ResManager.GetString("Tooltip_Data"));
								}
								else if (argdata.BaseDataType.ToLower() == "jointtarget")
								{
									button.Click += new System.EventHandler(this.modifyJointTargetDataButton_Click);
									m_ToolTip.SetToolTip(button, 
										ResManager.GetString("Tooltip_SetProperties") + " " +
										argdata.ParameterName + " " + ResManager.GetString("Tooltip_Data"));
								}
								else
								{
									button.Click += new System.EventHandler(this.modifyGenDataButton_Click);
									m_ToolTip.SetToolTip(button, 
										ResManager.GetString("Tooltip_Modify") + " " + 
										argdata.ParameterName + " " + ResManager.GetString("Tooltip_Data"));
								}
							} 
							else
							{
								((Button) m_InstArgs.Controls[genDataButtonIndex]).Location = 
									new Point(midPos + comboBox.Width + 1, yPos);
							}
							genDataButtonIndex = genDataButtonIndex + 1;
						}
						else
						{
							comboBox.Size = new Size(controlWidth, _ControlHeight);
						}
					}
					else
					{  // line with the labels
						((Label) control).Size = new Size(controlWidth, _ControlHeight);
					}
					// Rows are stacked with a 1 pixel gap using the editor's actual height.
					yPos = yPos + control.Height + 1;
				}
				// The panel takes exactly the rows' total height, so the buttons placed below
				// follow the content.
				m_InstArgs.Height = yPos;
			}
			m_InstArgs.ResumeLayout();
            m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 12, m_InstArgs.Bottom + 4);
            m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);
		}	

		/// <summary>
		/// Opens the property dialog for the rob target named by the argument and applies the
		/// dialog's settings to the first target that uses it. An empty value, or a name with no
		/// target in the station, only shows a message.
		/// </summary>
		private void modifyRobTargetDataButton_Click(object sender, System.EventArgs e)
		{
			int index = (int) ((Button) sender).Tag;
			ComboBoxTagInfo tag = (ComboBoxTagInfo) m_InstArgs.Controls[index].Tag;
			PpInstructionArgumentData argData = InstructionArgumentDatas[tag.Index];

			if (argData.Value.Length > 0)
			{
				LgTask task = new LgTask(this._RsData);
				RsTarget[] targets = task.Task.FindTargetsByRobTarget(task.FindRsRobTargetByName(argData.Value));
				if (targets.Length != 0)
				{
					LgTarget lgTarget = new LgTarget(targets[0]);
					PpGenericDataDescription gdd = new PpGenericDataDescription(lgTarget.Target);
					FormEditGenericdata GenDataProp = 
						new FormEditGenericdata(task, gdd, new Point(Control.MousePosition.X, Control.MousePosition.Y),
						_widthGenDataPropertiesForm);
					if (GenDataProp.ShowDialog() == DialogResult.OK)
					{
						// The dialog width is remembered for the next edit.
						_widthGenDataPropertiesForm = GenDataProp.Width;
						CreateGenDataEventData = new PathViewEventData(0, UserControlHeader + " Modify: " + lgTarget.Target.Name);
						SendCreateGenDataEvent();
						// Placement of the data: an empty module name becomes Module1, while the
						// program-module and calibration-module settings replace it with the
						// task's process-data or calibration-data module name.
						string modName = GenDataProp.GenericDataDescription.ModuleName;
						if (modName == string.Empty)
						{
							modName = "Module1";
						}
						lgTarget.Target.RobTarget.IsInline = GenDataProp.GenericDataDescription.SyncAsInline;
						lgTarget.SyncToModuleSetting = GenDataProp.GenericDataDescription.SyncToModuleSetting;
						if (lgTarget.SyncToModuleSetting == (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.ProgramModule)
						{
							modName = task.VcProcDataModuleName;
						}
						else if (lgTarget.SyncToModuleSetting == (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.CalibDataModule)
						{
							modName = task.VcCalibDataModuleName;
						}
						lgTarget.Target.RobTarget.ModuleName = modName;
						lgTarget.Target.RobTarget.StorageType = 
							(RapidStorageType) GenDataProp.GenericDataDescription.RapidStorageType;
						CreateGenDataEventData.Action = 1;
						SendCreateGenDataEvent();
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(ResManager.GetString("Tooltip_Data") + " " + argData.DataType + " " + argData.Value + " " +
						ResManager.GetString("Tooltip_NotDeclaredInTheStation"),
						InterfaceHelper.TextApplicationName + " " + ResManager.GetString("Tooltip_ModifyData"), MessageBoxButtons.OK, 
						MessageBoxIcon.Information);
					return;
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(argData.ParameterName + " " + ResManager.GetString("Tooltip_NoDataSelected"),
					InterfaceHelper.TextApplicationName + " " + ResManager.GetString("Tooltip_ModifyData"), MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Same flow as the rob target edit, applied to the joint target declaration found by name.
		/// </summary>
		private void modifyJointTargetDataButton_Click(object sender, System.EventArgs e)
		{
			int index = (int) ((Button) sender).Tag;
			ComboBoxTagInfo tag = (ComboBoxTagInfo) m_InstArgs.Controls[index].Tag;
			PpInstructionArgumentData argData = InstructionArgumentDatas[tag.Index];

			if (argData.Value.Length > 0)
			{
				LgTask task = new LgTask(this._RsData);
				RsJointTarget rsTarget = task.FindJointTargetByName(argData.Value);
				if (rsTarget != null)
				{
					LgPpJointTarget lgTarget = new LgPpJointTarget(rsTarget);
					PpGenericDataDescription gdd = new PpGenericDataDescription(lgTarget.JointTarget);
					FormEditGenericdata GenDataProp = 
						new FormEditGenericdata(task, gdd, new Point(Control.MousePosition.X, Control.MousePosition.Y),
						_widthGenDataPropertiesForm);
					if (GenDataProp.ShowDialog() == DialogResult.OK)
					{
						_widthGenDataPropertiesForm = GenDataProp.Width;
						CreateGenDataEventData = new PathViewEventData(0, UserControlHeader + " Modify: " + lgTarget.JointTarget.Name);
						SendCreateGenDataEvent();
						string modName = GenDataProp.GenericDataDescription.ModuleName;
						if (modName == string.Empty)
						{
							modName = "Module1";
						}
						lgTarget.JointTarget.IsInline = GenDataProp.GenericDataDescription.SyncAsInline;
						lgTarget.SyncToModuleSetting = GenDataProp.GenericDataDescription.SyncToModuleSetting;
						if (lgTarget.SyncToModuleSetting == (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.ProgramModule)
						{
							modName = task.VcProcDataModuleName;
						}
						else if (lgTarget.SyncToModuleSetting == (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.CalibDataModule)
						{
							modName = task.VcCalibDataModuleName;
						}
						lgTarget.JointTarget.ModuleName = modName;
						lgTarget.JointTarget.StorageType = 
							(RapidStorageType) GenDataProp.GenericDataDescription.RapidStorageType;
						CreateGenDataEventData.Action = 1;
						SendCreateGenDataEvent();
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(ResManager.GetString("Tooltip_Data") + " " + argData.DataType + " " + argData.Value + " " +
						ResManager.GetString("Tooltip_NotDeclaredInTheStation"),
						InterfaceHelper.TextApplicationName + " " + ResManager.GetString("Tooltip_ModifyData"), MessageBoxButtons.OK, 
						MessageBoxIcon.Information);
					return;
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(argData.ParameterName + " " + ResManager.GetString("Tooltip_NoDataSelected"),
					InterfaceHelper.TextApplicationName + " " + ResManager.GetString("Tooltip_ModifyData"), MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Edits a generic data declaration found by type and name; the dialog's description is
		/// applied in one step through LgGenericDataDeclaration.Update, between the Action 0 and
		/// Action 1 events.
		/// </summary>
		private void modifyGenDataButton_Click(object sender, System.EventArgs e)
		{
			int index = (int) ((Button) sender).Tag;
			ComboBox cb = (ComboBox) m_InstArgs.Controls[index];
			ComboBoxTagInfo tag = (ComboBoxTagInfo) cb.Tag;
			PpInstructionArgumentData argData = InstructionArgumentDatas[tag.Index];

			if (argData.Value.Length > 0)
			{
				LgTask task = new LgTask(this._RsData);
				RsGenericDataDeclaration genData = task.FindGenericDataByTypeAndName(argData.DataType, argData.Value);
				if (genData != null)
				{
					PpGenericDataDescription gdd = new PpGenericDataDescription(genData);
					FormEditGenericdata GenDataProp = 
						new FormEditGenericdata(task, gdd, new Point(Control.MousePosition.X, Control.MousePosition.Y),
						_widthGenDataPropertiesForm);
					if (GenDataProp.ShowDialog() == DialogResult.OK)
					{
						_widthGenDataPropertiesForm = GenDataProp.Width;
						CreateGenDataEventData = new PathViewEventData(0, UserControlHeader + " Modify: " + argData.Value);
						SendCreateGenDataEvent();
						LgGenericDataDeclaration lgGenData = new LgGenericDataDeclaration(genData);
						lgGenData.Update(GenDataProp.GenericDataDescription);
						CreateGenDataEventData.Action = 1;
						SendCreateGenDataEvent();
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(ResManager.GetString("Tooltip_Data") + " " + argData.DataType + " " + argData.Value + " " +
						ResManager.GetString("Tooltip_NotDeclaredInTheStation"),
						InterfaceHelper.TextApplicationName + " " + ResManager.GetString("Tooltip_ModifyData"), MessageBoxButtons.OK, 
						MessageBoxIcon.Information);
					return;
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(argData.ParameterName + " " + ResManager.GetString("Tooltip_NoDataSelected"),
					InterfaceHelper.TextApplicationName + " " + ResManager.GetString("Tooltip_ModifyData"), MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Lets the user pick an image file and writes its quoted file name into the image editor;
		/// the control is disabled while the dialog is open. The shortcut places are the image
		/// directories marked to show in the list plus the user project directory. A file from
		/// outside the known image directories is copied into the controller's HOME directory.
		/// </summary>
		private void modifySelectNewImage_Click(object sender, System.EventArgs e)
		{
			int index = (int) ((Button) sender).Tag;
			ComboBox cb = (ComboBox) m_InstArgs.Controls[index];
			Enabled = false;

			LgTask Task = new LgTask(_RsData);
			LgController Controller = new LgController((RsIrc5Controller) Task.Task.Parent);
			Controller.UpdateVcImageFileDirectoryList();

			ShellOpenFileDialog fileDialog = new ShellOpenFileDialog();
			fileDialog.Title = "Select Image File";
			string defaultDir = Path.Combine(Controller.BaseDirectory, "HOME");
			fileDialog.InitialDirectory = defaultDir;
			fileDialog.SetFilter("Image Files(*.BMP;*.JPG;*.GIF)|*.BMP;*.JPG;*.GIF");

			List<string> folders = new List<string>(5);
			if (Controller.VcImageFileDirectoryList.Count > 0)
			{
				for (int i = 0; i < Controller.VcImageFileDirectoryList.Count; i++)
				{
					PpVcImageFileDirectory directory = Controller.VcImageFileDirectoryList[i];
					if (directory.ShowInList)
					{
						folders.Add(directory.Path);
					}
				}
			}
			folders.Add(AppConfiguration.UserProjectDirectory);
			fileDialog.SetPlaces(folders.ToArray());

			if (fileDialog.ShowDialog() == DialogResult.OK)
			{
				string fullName = fileDialog.FileName;
				// Setting the text raises the box's TextChanged event, handled by cb_TextChanged.
				cb.Text = PpHelper.RapidStringValue(Path.GetFileName(fullName));
				string directory = Path.GetDirectoryName(fullName);
				if (!Controller.PathInVcImageFileDirectoryList(directory))
				{
					string to = Controller.BaseDirectory + "\\HOME\\" + Path.GetFileName(fullName);
					pvCopyFileIfNotPresent(fullName, to);
				}
			}
			Enabled = true;
		}

		/// <summary>
		/// An existing file at the target is left untouched; any failure of the check or the copy
		/// is logged as a warning instead of being thrown.
		/// </summary>
		private void pvCopyFileIfNotPresent(string From, string To)
		{
			try
			{
				if (!File.Exists(To))
				{
					File.Copy(From, To);
				}
			}
			catch
			{
				MainClass.OutputLog( LogMessageSeverity.Warning, ResManager.GetString("OUTPUT_FailedToCopyFile"), From);
			}
		}

		#endregion
	}
}
