/*
 * Lets the user pick one of the task's setup or service cycle procedures and inserts a call to it
 * into the active path procedure. ActivateControl fills the drop-down from the browser's setup and
 * service cycle nodes and enables OK only when there is something to pick. OnFinished reads the
 * Instruction property to build the instruction, inserts it next to the selected path item and
 * refreshes the item list. _SelectedIndex carries the last chosen position from one activation to
 * the next. The nail button toggles whether the control stays open, and the parent reads this
 * through NailedToForm.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.Discovery;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ProcessPac.ppUserControls;
using ProcessPac.ppSupport;
using ProcessPac.PathViews;
using ProcessPac.ObjectLogic;

namespace ProcessPac.CreateForms
{
    /// <summary>
    /// Extends the ActivateControl, OnFinished and m_Nailed_Click hooks of CommonUCInterface,
    /// calling the base version in each, and uses its ResManager and _itemLists members.
    /// </summary>
    public class ucCreateProcCall : ProcessPac.PathViews.CommonUCInterface
    {
        private System.Windows.Forms.Label m_lbInstruction;
        private System.Windows.Forms.ComboBox	m_Instruction;
        private System.Windows.Forms.Button	m_Cancel;
        private System.Windows.Forms.Button	m_OK;
        private System.Windows.Forms.ImageList m_FormImages;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Copied from the view in ActivateControl; OnFinished reads the indices from
        /// _itemLists.ActiveView instead of these fields.
        /// </summary>
        private int _ControllerIndex;
        private int  _TaskIndex;
        /// <summary>
        /// Position of the last chosen name in the sorted list; starts at 0 and is restored by
        /// position, not by name, on the next activation.
        /// </summary>
        private int _SelectedIndex;
        /// <summary>
        /// Kept at this default when the active path procedure reports an empty module name.
        /// </summary>
        private string _ModuleName = "module1";
        public PpInstructionArgumentData[] InstructionArgumentDatas;
        ppSupport.PpRsData _RsData;
        private System.Windows.Forms.Button m_Nailed;

        /// <summary>
        /// Image indices in m_FormImages; the nail button's current ImageIndex is the nailed state
        /// itself.
        /// </summary>
        enum e_FormImages
        {
            NotNailed = 0,
            Nailed = 1,
            NotSelected = 2,
            Selected = 3,
        }

        /// <summary>
        /// This empty constuctor is needed for the designer to start
        /// (an object is created before passed to a contructor with parameters)
        /// </summary>
        public ucCreateProcCall()
        {
            // Type and header are set before the designer controls exist; BuildControls must run
            // after InitializeComponent because it moves the controls created there.
            UserControlType = PathViews.eUserControlType.CreateInstruction;
            UserControlHeader = ResManager.GetString("PathView_Create") + " " + ResManager.GetString("PathView_Create_Procedure_Call");
            this.InitializeComponent();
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
                    components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucCreateProcCall));
            this.m_lbInstruction = new System.Windows.Forms.Label();
            this.m_Instruction = new System.Windows.Forms.ComboBox();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_FormImages = new System.Windows.Forms.ImageList(this.components);
            this.m_Nailed = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_lbInstruction
            // 
            this.m_lbInstruction.AutoSize = true;
            this.m_lbInstruction.Location = new System.Drawing.Point(8, 8);
            this.m_lbInstruction.Name = "m_lbInstruction";
            this.m_lbInstruction.Size = new System.Drawing.Size(112, 13);
            this.m_lbInstruction.TabIndex = 0;
            this.m_lbInstruction.Text = "Path Procedure Name";
            // 
            // m_Instruction
            // 
            this.m_Instruction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Instruction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_Instruction.Location = new System.Drawing.Point(11, 30);
            this.m_Instruction.Name = "m_Instruction";
            this.m_Instruction.Size = new System.Drawing.Size(309, 21);
            this.m_Instruction.TabIndex = 1;
            this.m_Instruction.SelectedIndexChanged += new System.EventHandler(this.m_Instruction_SelectedIndexChanged);
            // 
            // m_Cancel
            // 
            this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Cancel.Location = new System.Drawing.Point(261, 73);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(59, 25);
            this.m_Cancel.TabIndex = 2;
            this.m_Cancel.Text = "Cancel";
            // 
            // m_OK
            // 
            this.m_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OK.Location = new System.Drawing.Point(196, 73);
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
            this.m_Nailed.Location = new System.Drawing.Point(296, 0);
            this.m_Nailed.Name = "m_Nailed";
            this.m_Nailed.Size = new System.Drawing.Size(24, 24);
            this.m_Nailed.TabIndex = 5;
            // 
            // ucCreateProcCall
            // 
            this.Controls.Add(this.m_Nailed);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_Instruction);
            this.Controls.Add(this.m_lbInstruction);
            this.Name = "ucCreateProcCall";
            this.Size = new System.Drawing.Size(327, 109);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        
        /// <summary>
        /// Replaces the designer layout with one computed from the client width: nail button at the
        /// top right, label and drop-down below it, OK and Cancel under the drop-down, then shrinks
        /// the height to fit.
        /// </summary>
        private void BuildControls()
        {
            SuspendLayout();

            int top = 12;
            int left = 8;
            // For example, with a client width of 327: span = 327 - 16 = 311 and boundRight = 319,
            // so a 24-wide nail button lands at x = 295.
            int controlSpanX = ClientSize.Width - (2 * left);
            int boundRight = left + controlSpanX;
            int yDelta = 4;
            //**************
            //* Nail Button
            InterfaceHelper.DefineButton(this, m_Nailed, 16, -1);
            // Placed after DefineButton so the position uses the width that call leaves on the
            // button.
            m_Nailed.Location = new Point(boundRight - m_Nailed.Width, 0);
            //*************

            //*********
            // just add a little blank space
            top += m_Nailed.Height + yDelta;
            //*********


            m_Instruction.Location = new Point(left, top);
            // The label's bottom edge touches the drop-down's top edge.
            m_lbInstruction.Location = new Point(left, m_Instruction.Top - m_lbInstruction.Height);
            m_lbInstruction.Text = ResManager.GetString("Label_PathProcedureName");
            m_Instruction.Width = controlSpanX;
            top += m_Instruction.Height + yDelta;

            // Cancel sits 12 pixels from the right edge, and OK sits to its left with a yDelta
            // gap.
            m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 12, top);
            m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - yDelta, m_Cancel.Top);

            // Height is cut to the bottom of the buttons plus the helper's border, which drops the
            // designer height of 109.
            ClientSize = new Size(ClientSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);

            // Width can shrink to three Cancel widths, and height can't go below the fitted
            // height.
            MinimumSize = new Size(3 * m_Cancel.Width, Height);

            InterfaceHelper.DefineButton(this, m_Cancel, 4, -1);
            InterfaceHelper.DefineButton(this, m_OK,     256, -1);
            ResumeLayout();
        }

        public override void ActivateControl(ItemListView View)
        {
            base.ActivateControl(View);
            _ControllerIndex = View.ControllerIndex;
            _TaskIndex = View.TaskIndex;
            _RsData = View.RsData;
            // Only a non-empty module name replaces the stored one.
            if (View.ActivePathItem.PathProcedure.ModuleName.Length > 0)
            {
                _ModuleName = View.ActivePathItem.PathProcedure.ModuleName;
            }
            LgTask testObj = new LgTask(((Station)Project.ActiveProject).Irc5Controllers[_ControllerIndex].Tasks[_TaskIndex]);
            PathViews.PpBrowser obj = (PathViews.PpBrowser)MainClass.BrowserToolWindow.Control;            

            ArrayList arrName = new ArrayList();
            // Names come from the browser tree nodes for the controller and task in _RsData, not
            // from the View indices.
            TreeNode setupNode = obj.GetSetupCyclesNode(_RsData.ControllerIndex, _RsData.TaskIndex);            
            if (setupNode.Nodes.Count > 0)
            {
                for (int i = 0; i < setupNode.Nodes.Count; i++)
                {
                    // The procedure being edited is left out of the choices.
                    if (View.ActivePathItem.PathProcedure.Name != setupNode.Nodes[i].Text)
                    {
                        arrName.Add(setupNode.Nodes[i].Text);
                    }
                }
            }
            TreeNode serviceNode = obj.GetServiceCyclesNode(_RsData.ControllerIndex, _RsData.TaskIndex);            
            if (serviceNode.Nodes.Count > 0)
            {
                for (int i = 0; i < serviceNode.Nodes.Count; i++)
                {
                    // Skips the edited procedure and any name already taken from the setup cycles,
                    // so each name appears once.
                    if (View.ActivePathItem.PathProcedure.Name != serviceNode.Nodes[i].Text && !arrName.Contains(serviceNode.Nodes[i].Text))
                    {
                        arrName.Add(serviceNode.Nodes[i].Text);
                    }
                }
            }
            if (arrName.Count > 0)
            {
                // Ordered by the default string comparison before the items are loaded.
                arrName.Sort();    
                m_Instruction.Items.Clear();                
                for (int i = 0; i < arrName.Count; i++)
                {
                    m_Instruction.Items.Add((string)arrName[i]);                    
                }
                // For example, a stored position of 3 with only 2 names falls back to 0.
                if (_SelectedIndex < m_Instruction.Items.Count)
                {
                    m_Instruction.SelectedIndex = _SelectedIndex;
                }
                else
                {
                    m_Instruction.SelectedIndex = 0;
                }
                _SelectedIndex = m_Instruction.SelectedIndex;
                m_OK.Enabled = true;
            }
            else
            {
                // With no names the old items stay in the list, but OK is disabled.
                m_OK.Enabled = false;
            }
        }

        /// <summary>
        /// True only while the nail image is the Nailed one (index 1).
        /// </summary>
        public override bool NailedToForm // this property is being used by the parent
        {                                 // to determine if the user selected the item again
            get                           // or if this form should be deactivated/cancelled
            {
                if (m_Nailed.ImageIndex == (int)e_FormImages.Nailed)
                {
                    return true;
                }
                return false;
            }
        }

         public RsActionInstruction Instruction
        {
            get
            {
                // Records the current choice so the next ActivateControl re-selects the same
                // position.
                _SelectedIndex = m_Instruction.SelectedIndex;
                LgTask paramObj = new LgTask(_RsData);
                // An action instruction from the "default" template is tried first; only when that
                // returns null is a plain procedure call built.
                RsActionInstruction instruction = paramObj.CreateActionInstruction((string)m_Instruction.SelectedItem, "default");
                if (instruction == null)
                {                    
                    instruction = paramObj.CreateProcedureCallInstruction((string)m_Instruction.SelectedItem);
                }
                return instruction;
            }
        }

        /// <summary>
        /// Called from the base class to let the derrived class (this) know we are done and need to package and send back the instruction...
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();
            // Without an active path item nothing is inserted and the list is not refreshed.
            if (_itemLists.ActiveView.ActivePathItem != null)
            {
                // Check to see if we need to workaround a problem adding an instruction before id 1
                bool bBefore = false;
                PathItem SelPathItem = _itemLists.ActiveView.ActivePathItem;
                int selIndex = SelPathItem.Index;
                Station station = Project.ActiveProject as Station;
                RsTask task = station.Irc5Controllers[_itemLists.ActiveView.ControllerIndex].Tasks[_itemLists.ActiveView.TaskIndex];
                // The view's task must be active before its ActivePathProcedure is set below.
                station.ActiveTask = task;
                RsActionInstruction instruction = Instruction;
                // A null instruction returns with the active task already switched but nothing
                // inserted.
                if (instruction == null)
                {                    
                    return;
                }
                station.ActiveTask.ActivePathProcedure = SelPathItem.PathProcedure;
                RsInstruction oInstr = null;
                    // A divider has no instruction of its own, so the procedure's first
                    // instruction is used as the anchor and a copy of it is added first.
                    if (SelPathItem.ItemType == (int)PathItem.eType.PathDivider) // we really go after the code item associated with this comment
                    {
                        if (station.ActiveTask.ActivePathProcedure.Instructions.Count > 0)
                        {
                            oInstr = station.ActiveTask.ActivePathProcedure.Instructions[0];
                            RsInstruction oTempInstr = (RsInstruction)oInstr.Copy();
                            station.ActiveTask.ActivePathProcedure.Instructions.Add(oTempInstr, oInstr); // matches the other code copy constructs
                            // Only this branch sets bBefore, so only this path removes an
                            // instruction afterwards.
                            bBefore = true;
                        }
                    }
                    else
                    {
                        // For code items, the instruction at the item's InstructionIndex is the
                        // anchor.
                        oInstr = station.ActiveTask.ActivePathProcedure.Instructions[_itemLists.ActiveView.ActivePathItem.InstructionIndex];
                    }
                    // oInstr is null only when a divider sits in a procedure with no instructions,
                    // and then the instruction is added without an anchor.
                    if (oInstr != null)                   
                    {
                        station.ActiveTask.ActivePathProcedure.Instructions.Add(instruction, oInstr);
                    }
                    else
                    {
                        station.ActiveTask.ActivePathProcedure.Instructions.Add(instruction);
                    }
                    // The refresh selects the index one past the originally selected item.
                    selIndex++;
                    // remove the vital opening instruction for the intended result
                    if (bBefore)
                    {
                        // Removes whatever is at index 0 after both adds.
                        RsInstruction oToRemove = station.ActiveTask.ActivePathProcedure.Instructions[0];
                        station.ActiveTask.ActivePathProcedure.Instructions.Remove(oToRemove);
                    }        
                    _itemLists.ActiveView.RefreshItemList(selIndex, false);
            }
        }

        /// <summary>
        /// Toggles between the two nail images, then lets the base re-evaluate the nailed state and
        /// move focus to this control.
        /// </summary>
        public override void m_Nailed_Click(object sender, System.EventArgs e)
        {
            if (m_Nailed.ImageIndex == (int)e_FormImages.Nailed)
            {
                m_Nailed.ImageIndex = (int)e_FormImages.NotNailed;
            }
            else
            {
                m_Nailed.ImageIndex = (int)e_FormImages.Nailed;
            }
            // tell the parent to re-evaluate the Nailed status
            // and make the sure this control has focus
            base.m_Nailed_Click(sender, e);
        }

        private void m_Instruction_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
