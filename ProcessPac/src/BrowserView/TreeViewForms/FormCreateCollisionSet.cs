/*
 * Asks for a name for a new collision set, proposing the first free "Collision_Set_n", and on OK
 * adds an empty set with that name to the active station. After an OK result the caller reads the
 * accepted name through GetName.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio;
using ProcessPac.PathViews;

namespace ProcessPac.BrowserView.TreeViewForms
{
    public class FormCreateCollisionSet : CommonFormInterface
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_lblCollisionName;
        private System.Windows.Forms.TextBox m_txtCollisionName;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.Button m_btnCancel;

        public FormCreateCollisionSet()
        {
            InitializeComponent();
            SetLabels();
        }

        private void SetLabels()
        {
            Text = ResManager.GetString("Label_CreateCollisionSet");
            m_lblCollisionName.Text = ResManager.GetString("Label_CollisionSetName");
            // button
            InterfaceHelper.DefineButton(this, m_btnCancel, 4, -1);
            InterfaceHelper.DefineButton(this, m_btnOk, 256, -1);

            SetInitName();
        }

        /// <summary>
        /// Tries Collision_Set_1, then 2, 3 and so on until a name not used by the station is
        /// found; for example with _1 and _2 taken the proposal is Collision_Set_3. Once the
        /// counter reaches 1000 the box is left blank for the user to fill in.
        /// </summary>
        private void SetInitName()
        {
            List<string> names = GetAllNames();

            string initName = "Collision_Set_1";
            int count = 2;
            while (count < 1000 && names.Contains(initName))
            {
                initName = "Collision_Set_" + count.ToString();
                count++;
            }

            if( count >= 1000)
            {
                initName = "";
            }
            m_txtCollisionName.Text = initName;
        }

        /// <summary>
        /// An empty name, or one already used by a set in the station, shows a message and returns
        /// without calling the base handler; the name check is exact and case-sensitive. Only a
        /// valid name creates the set, and it is added before the base handler runs.
        /// </summary>
        public override void m_OK_Click(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(m_txtCollisionName.Text))
            {
                MessageBox.Show(ResManager.GetString("MSG_CollisionSet_NameEmpty"));
                return;
            }
            if (GetAllNames().Contains(m_txtCollisionName.Text))
            {
                MessageBox.Show(ResManager.GetString("MSG_CollisionSet_NameExisted"));
                return;
            }

            Station station = Project.ActiveProject as Station;

            CollisionSet cs = new CollisionSet();
            cs.Name = m_txtCollisionName.Text;
            station.CollisionSets.Add(cs);
            base.m_OK_Click(sender, e);
        }

        /// <summary>
        /// Collects the names of the active station's collision sets on each call, so the checks
        /// see sets added since the dialog opened.
        /// </summary>
        private List<string> GetAllNames()
        {
            List<string> list = new List<string>();
            foreach (CollisionSet cs in (Project.ActiveProject as Station).CollisionSets)
            {
                list.Add(cs.Name);
            }

            return list;
        }

        /// <summary>
        /// After an OK result this is the name of the set just added to the station.
        /// </summary>
        public string GetName()
        {
            return m_txtCollisionName.Text;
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
            m_lblCollisionName = new System.Windows.Forms.Label();
            m_txtCollisionName = new System.Windows.Forms.TextBox();
            m_btnOk = new System.Windows.Forms.Button();
            m_btnCancel = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // m_lblCollisionName
            // 
            m_lblCollisionName.AutoSize = true;
            m_lblCollisionName.Location = new System.Drawing.Point(31, 27);
            m_lblCollisionName.Name = "m_lblCollisionName";
            m_lblCollisionName.Size = new System.Drawing.Size(122, 17);
            m_lblCollisionName.TabIndex = 0;
            m_lblCollisionName.Text = "Collision Set Name";
            // 
            // m_txtCollisionName
            // 
            m_txtCollisionName.Location = new System.Drawing.Point(34, 66);
            m_txtCollisionName.Name = "m_txtCollisionName";
            m_txtCollisionName.Size = new System.Drawing.Size(308, 22);
            m_txtCollisionName.TabIndex = 1;
            // 
            // m_btnOk
            // 
            m_btnOk.Location = new System.Drawing.Point(127, 138);
            m_btnOk.Name = "m_btnOk";
            m_btnOk.Size = new System.Drawing.Size(75, 23);
            m_btnOk.TabIndex = 2;
            m_btnOk.Text = "OK";
            m_btnOk.UseVisualStyleBackColor = true;
            // 
            // m_btnCancel
            // 
            m_btnCancel.Location = new System.Drawing.Point(255, 137);
            m_btnCancel.Name = "m_btnCancel";
            m_btnCancel.Size = new System.Drawing.Size(75, 23);
            m_btnCancel.TabIndex = 3;
            m_btnCancel.Text = "Cancel";
            m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormCreateCollisionSet
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(368, 204);
            Controls.Add(m_btnCancel);
            Controls.Add(m_btnOk);
            Controls.Add(m_txtCollisionName);
            Controls.Add(m_lblCollisionName);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormCreateCollisionSet";
            Text = "FormCreateCollisionSet";
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}
