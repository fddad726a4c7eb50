/*
 * Presents a dialog that lists the components of the active RobotStudio station, minus a
 * caller-supplied exclusion list, and previews the highlighted one in a 3D view. The constructor
 * sets the title and buttons and activates the preview. The caller must then call Init to fill the
 * list, and can read the choice through GetSelectedComponents. Each selection change redraws the
 * preview from the chosen list item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;

namespace ProcessPac.BrowserView.TreeViewForms
{
	/// <summary>
	/// Summary description for Form_SelectPart.
	/// </summary>
	public class FormSelectPart : CommonFormInterface
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.ListBox m_lbxPart;
        private ProcessPac.PpSettingCtrl.UC3DView m_u3dView;
		

		/// <summary>
		/// btnTag is appended to the localized title after a dash, so the title reads as the label
		/// followed by the caller's tag.
		/// </summary>
		public FormSelectPart(string btnTag)
		{
			InitializeComponent();

            Text = ResManager.GetString("Label_SelectPart") + " - " + btnTag;

            InterfaceHelper.DefineButton(this, m_btnCancel, (int)eInterfaceButtonType.Cancel, -1);
            InterfaceHelper.DefineButton(this, m_btnOK, (int)eInterfaceButtonType.OK, -1);
            

            m_u3dView.ActivateControl();
        }

        /// <summary>
        /// Must be called after construction to fill the list. Each station component not found in
        /// listExcludeComponents becomes one PpGraphicComponentItem, added in station order.
        /// </summary>
        public void Init(List<GraphicComponent> listExcludeComponents)
        {
            List<GraphicComponent> parts = GetAvailableParts(listExcludeComponents);
            foreach (GraphicComponent part in parts)
            {
                m_lbxPart.Items.Add(new PpGraphicComponentItem(part));
            }

          

        }
        /// <summary>
        /// Returns an empty list when nothing is selected. Otherwise it returns a list holding just
        /// the selected component, since the list box keeps its default single selection.
        /// </summary>
        public List<GraphicComponent> GetSelectedComponents()
        {
            List<GraphicComponent> selectedComponents = new List<GraphicComponent>();
            PpGraphicComponentItem selectedItem = m_lbxPart.SelectedItem as PpGraphicComponentItem;
            if (selectedItem != null)
            {
                selectedComponents.Add(selectedItem.Component);
            }

            return selectedComponents;

        }
		

        /// <summary>
        /// Reads the active project as a Station and keeps each of its components that the
        /// exclusion list does not contain. Contains compares by equality, so an empty exclusion
        /// list returns every component.
        /// </summary>
        List<GraphicComponent> GetAvailableParts(List<GraphicComponent> listExcludeComponents)
        {
            Station stn = ABB.Robotics.RobotStudio.Project.ActiveProject as Station;
            
            List<GraphicComponent> list = new List<GraphicComponent>();
            foreach (GraphicComponent gc in stn.GraphicComponents)
            {
                if (!listExcludeComponents.Contains(gc))
                {
                    list.Add(gc);
                }
            }
            return list;

        }

        /// <summary>
        /// Clearing the selection sets the preview's root object to null so no stale part stays on
        /// screen. Otherwise the item draws itself into the preview control.
        /// </summary>
        private void m_lbxPart_SelectedIndexChanged(object sender, EventArgs e)
        {
            PpGraphicComponentItem item = m_lbxPart.SelectedItem as PpGraphicComponentItem;
            if (item == null)
            {
                m_u3dView.GraphicCtrl.RootObject = null;
                return;
            }

            item.ShowInGraphicCtrl(m_u3dView.GraphicCtrl);

        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_lbxPart = new System.Windows.Forms.ListBox();
            this.m_u3dView = new ProcessPac.PpSettingCtrl.UC3DView();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            this.m_btnOK.Location = new System.Drawing.Point(199, 319);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 2;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Location = new System.Drawing.Point(363, 319);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 3;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_lbxPart
            // 
            this.m_lbxPart.FormattingEnabled = true;
            this.m_lbxPart.ItemHeight = 16;
            this.m_lbxPart.Location = new System.Drawing.Point(22, 41);
            this.m_lbxPart.Name = "m_lbxPart";
            this.m_lbxPart.Size = new System.Drawing.Size(220, 244);
            this.m_lbxPart.TabIndex = 4;
            this.m_lbxPart.SelectedIndexChanged += new System.EventHandler(this.m_lbxPart_SelectedIndexChanged);
            // 
            // m_u3dView
            // 
            this.m_u3dView.ControlHeaderText = null;
            this.m_u3dView.ControlVisibleFlag = true;
            this.m_u3dView.GraphicCtrl = null;
            this.m_u3dView.HelpTopic = null;
            this.m_u3dView.LastWindowPosition = new System.Drawing.Point(0, 0);
            this.m_u3dView.LastWindowSize = new System.Drawing.Size(0, 0);
            this.m_u3dView.Location = new System.Drawing.Point(258, 41);
            this.m_u3dView.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_u3dView.Name = "m_u3dView";
            this.m_u3dView.ParentObject = null;
            this.m_u3dView.Size = new System.Drawing.Size(202, 244);
            this.m_u3dView.TabIndex = 5;
            this.m_u3dView.UcDataChanged = false;
            this.m_u3dView.UcSizable = true;
            this.m_u3dView.UndoStepName = null;
            // 
            // FormSelectPart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 364);
            this.Controls.Add(this.m_u3dView);
            this.Controls.Add(this.m_lbxPart);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectPart";
            this.Text = "FormSelectPart";
            this.ResumeLayout(false);

        }
        #endregion
    }


}
