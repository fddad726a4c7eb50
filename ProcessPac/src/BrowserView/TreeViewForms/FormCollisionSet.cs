/*
 * Lets the user pick one of the active station's collision sets in a combo box, edit copies of its
 * two object groups in the A and B list boxes, and write them back to the set. The combo holds a
 * blank entry at index 0, a create-new entry at index 1 and the station's sets from index 2 on,
 * and every selection change reloads both list boxes from the chosen set. The add and remove
 * buttons change only the list boxes, and the selected item is previewed in the matching 3D view.
 * The set itself changes only when OK or Apply runs AcceptCollisionSet. The constructor takes, and
 * GetCollisionSetName returns, a name with " ..." appended.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.PathViews;
using ProcessPac.PpSettingCtrl;
using ProcessPac.ppSupport;

namespace ProcessPac.BrowserView.TreeViewForms
{
    public class FormCollisionSet : CommonFormInterface
    {
        private System.ComponentModel.IContainer components;
        private Label m_lblCollisionSet;
        private ComboBox m_cmbCollisionSet;
        private Label m_lblObjA;
        private Button m_btnAddObjA;
        private Button m_btnRemoveObjA;
        private ListBox m_lbxObjA;
        private ListBox m_lbxObjB;
        private Button m_btnRemoveObjB;
        private Button m_btnAddObjB;
        private Label m_lblObjB;
        private Button m_btnOk;
        private Button m_btnCancel;
        private Button m_btnApply;
        private UC3DView m_u3dViewObjA;
        private UC3DView m_u3dViewObjB;

        /// <summary>
        /// The views are activated before the combo is filled because filling it raises a selection
        /// change that sets GraphicCtrl.RootObject on both views, and the designer code leaves
        /// GraphicCtrl null.
        /// </summary>
        public FormCollisionSet(string csName)
        {
            InitializeComponent();
            m_u3dViewObjA.ActivateControl();
            m_u3dViewObjB.ActivateControl();
            SetLabels();
            InitComboxCollisionSet(csName);
        }

        private void SetLabels()
        {
            // form
            Text = ResManager.GetString("Label_CollisionSet");
            m_lblCollisionSet.Text = ResManager.GetString("Label_CollisionSet");
            m_lblObjA.Text = ResManager.GetString("Label_ObjectsA");
            m_lblObjB.Text = ResManager.GetString("Label_ObjectsB");

            InterfaceHelper.DefineButton(this, m_btnCancel, 4, -1);
            InterfaceHelper.DefineButton(this, m_btnApply, 512, -1);
            InterfaceHelper.DefineButton(this, m_btnOk, 256, -1);
            // OK and Apply both commit the current list contents through AcceptCollisionSet; no
            // handler is attached for Cancel, so list edits are not written to the set on that
            // path.
            ApplyPressed += new CommonFormEventPressed(FormCollisionSet_ApplyPressed);
            OKPressed += new CommonFormEventPressed(FormCollisionSet_OKPressed);
        }

        private void FormCollisionSet_OKPressed(object r, EventArgs e)
        {
            AcceptCollisionSet();
        }

        private void FormCollisionSet_ApplyPressed(object r, EventArgs e)
        {
            AcceptCollisionSet();
        }

        /// <summary>
        /// Replaces the selected set's first and second groups with the A and B list box contents;
        /// with the blank or create-new entry selected there is no set and nothing is written.
        /// </summary>
        private void AcceptCollisionSet()
        {
            CollisionSet set = GetCurrentCollisionSet();
            if (set == null)
                return;

            List<GraphicComponent> listA = GetComponentsFromListBox(m_lbxObjA);
            ResetCollisionGroup(set.FirstGroup, listA);

            List<GraphicComponent> listB = GetComponentsFromListBox(m_lbxObjB);
            ResetCollisionGroup(set.SecondGroup, listB);
        }

        /// <summary>
        /// Empties the group and refills it in list order; removal walks from the last index down
        /// so that each Remove does not shift the indices still to be visited.
        /// </summary>
        private void ResetCollisionGroup(CollisionObjectCollection group, List<GraphicComponent> listComp)
        {
            // remove old conent
            for (int i=group.Count-1; i>=0; i--)
            {
                group.Remove(group[i]);
            }
            foreach (var gc in listComp)
            {
                group.Add(gc);
            }
        }

        /// <summary>
        /// Initializes the CollisionSet ComboBox.
        /// </summary>
        /// <param name="csName"></param>
        private void InitComboxCollisionSet(string csName)
        {
            m_cmbCollisionSet.Items.Clear();

            // empty
            m_cmbCollisionSet.Items.Add(string.Empty);

            // create a new collision set ...
            m_cmbCollisionSet.Items.Add(ResManager.GetString("CREATE_NEW_GEN_DATA"));

            // The incoming name carries a trailing " ..." as produced by GetCollisionSetName, and
            // the four characters are cut off, e.g. "Collision_Set_1 ..." gives "Collision_Set_1";
            // a name without that suffix leaves str empty.
            string str = string.Empty;
            if (csName.EndsWith(" ..."))
            {
                str = csName.Remove(csName.Length - 4);
            }

            int selectedIndex = 0;
            int index = 0;
            foreach (CollisionSet set in (Project.ActiveProject as Station).CollisionSets)
            {
                if (set.Name == str)
                {
                    // Offset by 2 because the blank and create-new entries occupy indexes 0 and 1;
                    // if several sets share the name, the last one found wins.
                    selectedIndex = index + 2;
                }
                m_cmbCollisionSet.Items.Add(set.Name);
                index++;
            }

            // After Items.Clear the index is -1, so this assignment always changes it and raises
            // SelectedIndexChanged, which fills the list boxes and previews.
            m_cmbCollisionSet.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// The lists are reloaded first, so choosing create-new, which has no set, empties them.
        /// When the create dialog returns OK it has already added the set to the station; its name
        /// is appended and selected, which re-enters this handler and loads the new set's groups.
        /// On cancel the selection returns to the blank entry.
        /// </summary>
        private void m_cmbCollisionSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            CollisionSet set = GetCurrentCollisionSet();
            InitListBoxByCollisionSet(set);

            if (m_cmbCollisionSet.SelectedIndex == 1)
            {
                FormCreateCollisionSet formCrCS = new FormCreateCollisionSet();
                if (formCrCS.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
                {
                    string name = formCrCS.GetName();
                    m_cmbCollisionSet.Items.Add(name);
                    m_cmbCollisionSet.SelectedIndex = m_cmbCollisionSet.Items.Count - 1;
                }
                else
                {
                    m_cmbCollisionSet.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Returns null for the blank and create-new entries; otherwise it looks the set up by the
        /// displayed text and returns the first set of the active station with that name.
        /// </summary>
        public CollisionSet GetCurrentCollisionSet()
        {
            if (m_cmbCollisionSet.SelectedIndex > 1)
            {
                string selectedName = m_cmbCollisionSet.Text;
                foreach (CollisionSet set in (Project.ActiveProject as Station).CollisionSets)
                {
                    if (set.Name == selectedName)
                    {
                        return set;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Fills both list boxes with wrappers around each group's components and clears both
        /// previews; adding is allowed only while a set is chosen.
        /// </summary>
        private void InitListBoxByCollisionSet(CollisionSet cs)
        {
            m_lbxObjA.Items.Clear();
            m_lbxObjB.Items.Clear();

            // clear previous view
            m_u3dViewObjA.GraphicCtrl.RootObject = null;
            m_u3dViewObjB.GraphicCtrl.RootObject = null;

            if (cs != null)
            {
                foreach (var gc in cs.FirstGroup)
                {
                    m_lbxObjA.Items.Add(new PpGraphicComponentItem(gc));
                }

                foreach (var gc in cs.SecondGroup)
                {
                    m_lbxObjB.Items.Add(new PpGraphicComponentItem(gc));
                }
            }

            m_btnAddObjA.Enabled = cs != null;
            m_btnAddObjB.Enabled = cs != null;
            UpdateRemoveButtonsState();
        }

        /// <summary>
        /// A remove button is enabled only while its list has a selected item.
        /// </summary>
        private void UpdateRemoveButtonsState()
        {
            m_btnRemoveObjA.Enabled = (m_lbxObjA.Items.Count > 0 && m_lbxObjA.SelectedItem != null);
            m_btnRemoveObjB.Enabled = (m_lbxObjB.Items.Count > 0 && m_lbxObjB.SelectedItem != null);
        }

        /// <summary>
        /// Shared by both add buttons. The button's Tag, "Object A" or "Object B" in the designer
        /// code, is passed as text to the picker, and the components already listed are handed to
        /// it through Init.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            var btn = sender as Button;
            if (btn == null)
                return;

            var lbx = GetCurrentListBox(btn);
            if (lbx == null)
                return;

            // exist
            var listComp = GetComponentsFromListBox(lbx);
            FormSelectPart form = new FormSelectPart(btn.Tag.ToString());
            form.Init(listComp);

            // add new components to the listbox
            if (form.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                var listSelected = form.GetSelectedComponents();
                foreach (var item in listSelected)
                {
                    lbx.Items.Add(new PpGraphicComponentItem(item));
                }

                if (listSelected.Count > 0)
                {
                    // Selecting the last added item raises the list's SelectedIndexChanged, which
                    // previews it in the 3D view.
                    lbx.SelectedIndex = lbx.Items.Count - 1;
                    UpdateRemoveButtonsState();
                }
            }
        }


        /// <summary>
        /// Shared by both remove buttons; it removes the selected item from the list box only.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            var btn = sender as Button;
            if (btn == null)
                return;

            var lbx = GetCurrentListBox(btn);
            if (lbx == null)
                return;

            if (lbx.Items.Count == 0)
            {
                btn.Enabled = false;
                return;
            }

            // With no selection the first item is removed.
            int currIndex = (lbx.SelectedIndex < 0) ? 0 : lbx.SelectedIndex;

            lbx.Items.RemoveAt(currIndex);
            if (lbx.Items.Count > 0)
            {
                // delete the last one, then select the last one.
                if (currIndex >= lbx.Items.Count)
                {
                    // Example: with 3 items and index 2 selected, removal leaves 2 items, index 2
                    // is out of range and the selection moves to index 1. Setting the index
                    // refreshes the preview and remove buttons through the list's
                    // SelectedIndexChanged.
                    currIndex = lbx.Items.Count - 1;
                }

                lbx.SelectedIndex = currIndex;
            }
            else
            {
                // Emptying the list disables only the clicked button.
                btn.Enabled = false;
            }
        }

        /// <summary>
        /// Maps an add or remove button to its list box; any other control gives null.
        /// </summary>
        private ListBox GetCurrentListBox(Button btn)
        {
            if (btn == m_btnAddObjA || btn == m_btnRemoveObjA)
            {
                return m_lbxObjA;
            }
            else if (btn == m_btnAddObjB || btn == m_btnRemoveObjB)
            {
                return m_lbxObjB;
            }

            return null;
        }

        /// <summary>
        /// Returns the components behind the list items in display order; a null list box gives an
        /// empty list.
        /// </summary>
        private List<GraphicComponent> GetComponentsFromListBox(ListBox lbx)
        {
            List<GraphicComponent> list = new List<GraphicComponent>();
            if (lbx != null)
            {
                foreach (PpGraphicComponentItem gcItem in lbx.Items)
                {
                    if (gcItem != null)
                    {
                        list.Add(gcItem.Component);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the selected set's name with " ..." appended, or " ..." alone when the blank or
        /// create-new entry is selected. The constructor strips the same suffix, so the value can
        /// be passed back into a new instance to preselect the set.
        /// </summary>
        public string GetCollisionSetName()
        {
            string csName = string.Empty;
            if (m_cmbCollisionSet.SelectedIndex >= 2)
            {
                csName = m_cmbCollisionSet.Text;
            }

            csName += " ...";
            return csName;
        }

        private void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var lbx = sender as ListBox;
            if (lbx == null)
                return;

            if (lbx != m_lbxObjA && lbx != m_lbxObjB)
                return;

            // Each list box has its own preview view, A with A and B with B.
            UC3DView currView = (lbx == m_lbxObjA) ? m_u3dViewObjA : m_u3dViewObjB;

            // A missing or out-of-range selection, for example after the list is cleared, empties
            // the preview and returns before the remove buttons are updated.
            if (lbx.SelectedIndex < 0 || lbx.SelectedIndex >= lbx.Items.Count)
            {
                currView.GraphicCtrl.RootObject = null;
                return;
            }

            var gcItem = lbx.SelectedItem as PpGraphicComponentItem;
            if (gcItem == null)
            {
                currView.GraphicCtrl.RootObject = null;
                return;
            }

            gcItem.ShowInGraphicCtrl(currView.GraphicCtrl);
            UpdateRemoveButtonsState();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_lblCollisionSet = new System.Windows.Forms.Label();
            m_cmbCollisionSet = new System.Windows.Forms.ComboBox();
            m_lblObjA = new System.Windows.Forms.Label();
            m_btnAddObjA = new System.Windows.Forms.Button();
            m_lbxObjA = new System.Windows.Forms.ListBox();
            m_lbxObjB = new System.Windows.Forms.ListBox();
            m_lblObjB = new System.Windows.Forms.Label();
            m_btnOk = new System.Windows.Forms.Button();
            m_btnCancel = new System.Windows.Forms.Button();
            m_btnApply = new System.Windows.Forms.Button();
            m_u3dViewObjA = new ProcessPac.PpSettingCtrl.UC3DView();
            m_u3dViewObjB = new ProcessPac.PpSettingCtrl.UC3DView();
            m_btnRemoveObjB = new System.Windows.Forms.Button();
            m_btnAddObjB = new System.Windows.Forms.Button();
            m_btnRemoveObjA = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // m_lblCollisionSet
            // 
            m_lblCollisionSet.AutoSize = true;
            m_lblCollisionSet.Location = new System.Drawing.Point(31, 28);
            m_lblCollisionSet.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            m_lblCollisionSet.Name = "m_lblCollisionSet";
            m_lblCollisionSet.Size = new System.Drawing.Size(64, 13);
            m_lblCollisionSet.TabIndex = 0;
            m_lblCollisionSet.Text = "Collision Set";
            // 
            // m_cmbCollisionSet
            // 
            m_cmbCollisionSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            m_cmbCollisionSet.FormattingEnabled = true;
            m_cmbCollisionSet.Location = new System.Drawing.Point(33, 55);
            m_cmbCollisionSet.Margin = new System.Windows.Forms.Padding(2);
            m_cmbCollisionSet.Name = "m_cmbCollisionSet";
            m_cmbCollisionSet.Size = new System.Drawing.Size(186, 21);
            m_cmbCollisionSet.TabIndex = 1;
            m_cmbCollisionSet.SelectedIndexChanged += new System.EventHandler(m_cmbCollisionSet_SelectedIndexChanged);
            // 
            // m_lblObjA
            // 
            m_lblObjA.AutoSize = true;
            m_lblObjA.Location = new System.Drawing.Point(33, 110);
            m_lblObjA.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            m_lblObjA.Name = "m_lblObjA";
            m_lblObjA.Size = new System.Drawing.Size(50, 13);
            m_lblObjA.TabIndex = 2;
            m_lblObjA.Text = "ObjectsA";
            // 
            // m_btnAddObjA
            // 
            m_btnAddObjA.Image = Properties.Resources.Add;
            m_btnAddObjA.Location = new System.Drawing.Point(118, 104);
            m_btnAddObjA.Margin = new System.Windows.Forms.Padding(2);
            m_btnAddObjA.Name = "m_btnAddObjA";
            m_btnAddObjA.Size = new System.Drawing.Size(28, 30);
            m_btnAddObjA.TabIndex = 3;
            m_btnAddObjA.Tag = "Object A";
            m_btnAddObjA.UseVisualStyleBackColor = true;
            m_btnAddObjA.Click += new System.EventHandler(buttonAdd_Click);
            // 
            // m_lbxObjA
            // 
            m_lbxObjA.FormattingEnabled = true;
            m_lbxObjA.Location = new System.Drawing.Point(35, 144);
            m_lbxObjA.Margin = new System.Windows.Forms.Padding(2);
            m_lbxObjA.Name = "m_lbxObjA";
            m_lbxObjA.Size = new System.Drawing.Size(184, 108);
            m_lbxObjA.TabIndex = 5;
            m_lbxObjA.SelectedIndexChanged += new System.EventHandler(listBox_SelectedIndexChanged);
            // 
            // m_lbxObjB
            // 
            m_lbxObjB.FormattingEnabled = true;
            m_lbxObjB.Location = new System.Drawing.Point(258, 144);
            m_lbxObjB.Margin = new System.Windows.Forms.Padding(2);
            m_lbxObjB.Name = "m_lbxObjB";
            m_lbxObjB.Size = new System.Drawing.Size(184, 108);
            m_lbxObjB.TabIndex = 9;
            m_lbxObjB.SelectedIndexChanged += new System.EventHandler(listBox_SelectedIndexChanged);
            // 
            // m_lblObjB
            // 
            m_lblObjB.AutoSize = true;
            m_lblObjB.Location = new System.Drawing.Point(256, 110);
            m_lblObjB.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            m_lblObjB.Name = "m_lblObjB";
            m_lblObjB.Size = new System.Drawing.Size(50, 13);
            m_lblObjB.TabIndex = 6;
            m_lblObjB.Text = "ObjectsB";
            // 
            // m_btnOk
            // 
            m_btnOk.Location = new System.Drawing.Point(217, 356);
            m_btnOk.Margin = new System.Windows.Forms.Padding(2);
            m_btnOk.Name = "m_btnOk";
            m_btnOk.Size = new System.Drawing.Size(56, 19);
            m_btnOk.TabIndex = 12;
            m_btnOk.Text = "OK";
            m_btnOk.UseVisualStyleBackColor = true;
            // 
            // m_btnCancel
            // 
            m_btnCancel.Location = new System.Drawing.Point(376, 356);
            m_btnCancel.Margin = new System.Windows.Forms.Padding(2);
            m_btnCancel.Name = "m_btnCancel";
            m_btnCancel.Size = new System.Drawing.Size(56, 19);
            m_btnCancel.TabIndex = 13;
            m_btnCancel.Text = "Cancel";
            m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_btnApply
            // 
            m_btnApply.Location = new System.Drawing.Point(297, 356);
            m_btnApply.Margin = new System.Windows.Forms.Padding(2);
            m_btnApply.Name = "m_btnApply";
            m_btnApply.Size = new System.Drawing.Size(56, 19);
            m_btnApply.TabIndex = 14;
            m_btnApply.Text = "Apply";
            m_btnApply.UseVisualStyleBackColor = true;
            // 
            // m_u3dViewObjA
            // 
            m_u3dViewObjA.ControlHeaderText = null;
            m_u3dViewObjA.ControlVisibleFlag = true;
            m_u3dViewObjA.GraphicCtrl = null;
            m_u3dViewObjA.HelpTopic = null;
            m_u3dViewObjA.LastWindowPosition = new System.Drawing.Point(0, 0);
            m_u3dViewObjA.LastWindowSize = new System.Drawing.Size(0, 0);
            m_u3dViewObjA.Location = new System.Drawing.Point(35, 257);
            m_u3dViewObjA.Name = "m_u3dViewObjA";
            m_u3dViewObjA.ParentObject = null;
            m_u3dViewObjA.Size = new System.Drawing.Size(183, 85);
            m_u3dViewObjA.TabIndex = 15;
            m_u3dViewObjA.UcDataChanged = false;
            m_u3dViewObjA.UcSizable = true;
            m_u3dViewObjA.UndoStepName = null;
            // 
            // m_u3dViewObjB
            // 
            m_u3dViewObjB.ControlHeaderText = null;
            m_u3dViewObjB.ControlVisibleFlag = true;
            m_u3dViewObjB.GraphicCtrl = null;
            m_u3dViewObjB.HelpTopic = null;
            m_u3dViewObjB.LastWindowPosition = new System.Drawing.Point(0, 0);
            m_u3dViewObjB.LastWindowSize = new System.Drawing.Size(0, 0);
            m_u3dViewObjB.Location = new System.Drawing.Point(258, 257);
            m_u3dViewObjB.Name = "m_u3dViewObjB";
            m_u3dViewObjB.ParentObject = null;
            m_u3dViewObjB.Size = new System.Drawing.Size(183, 85);
            m_u3dViewObjB.TabIndex = 16;
            m_u3dViewObjB.UcDataChanged = false;
            m_u3dViewObjB.UcSizable = true;
            m_u3dViewObjB.UndoStepName = null;
            // 
            // m_btnRemoveObjB
            // 
            m_btnRemoveObjB.Image = Properties.Resources.Remove;
            m_btnRemoveObjB.Location = new System.Drawing.Point(394, 104);
            m_btnRemoveObjB.Margin = new System.Windows.Forms.Padding(2);
            m_btnRemoveObjB.Name = "m_btnRemoveObjB";
            m_btnRemoveObjB.Size = new System.Drawing.Size(29, 30);
            m_btnRemoveObjB.TabIndex = 8;
            m_btnRemoveObjB.UseVisualStyleBackColor = true;
            m_btnRemoveObjB.Click += new System.EventHandler(buttonRemove_Click);
            // 
            // m_btnAddObjB
            // 
            m_btnAddObjB.Image = Properties.Resources.Add;
            m_btnAddObjB.Location = new System.Drawing.Point(338, 104);
            m_btnAddObjB.Margin = new System.Windows.Forms.Padding(2);
            m_btnAddObjB.Name = "m_btnAddObjB";
            m_btnAddObjB.Size = new System.Drawing.Size(29, 30);
            m_btnAddObjB.TabIndex = 7;
            m_btnAddObjB.Tag = "Object B";
            m_btnAddObjB.UseVisualStyleBackColor = true;
            m_btnAddObjB.Click += new System.EventHandler(buttonAdd_Click);
            // 
            // m_btnRemoveObjA
            // 
            m_btnRemoveObjA.Image = Properties.Resources.Remove;
            m_btnRemoveObjA.Location = new System.Drawing.Point(170, 104);
            m_btnRemoveObjA.Margin = new System.Windows.Forms.Padding(2);
            m_btnRemoveObjA.Name = "m_btnRemoveObjA";
            m_btnRemoveObjA.Size = new System.Drawing.Size(28, 30);
            m_btnRemoveObjA.TabIndex = 4;
            m_btnRemoveObjA.UseVisualStyleBackColor = true;
            m_btnRemoveObjA.Click += new System.EventHandler(buttonRemove_Click);
            // 
            // FormCollisionSet
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(458, 388);
            Controls.Add(m_u3dViewObjB);
            Controls.Add(m_u3dViewObjA);
            Controls.Add(m_btnApply);
            Controls.Add(m_btnCancel);
            Controls.Add(m_btnOk);
            Controls.Add(m_lbxObjB);
            Controls.Add(m_btnRemoveObjB);
            Controls.Add(m_btnAddObjB);
            Controls.Add(m_lblObjB);
            Controls.Add(m_lbxObjA);
            Controls.Add(m_btnRemoveObjA);
            Controls.Add(m_btnAddObjA);
            Controls.Add(m_lblObjA);
            Controls.Add(m_cmbCollisionSet);
            Controls.Add(m_lblCollisionSet);
            Margin = new System.Windows.Forms.Padding(2);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormCollisionSet";
            Text = "FormCollisionSet";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
