namespace ProcessPac.GenericData
{
	partial class FormEditGenericdata
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
			this.components = new System.ComponentModel.Container();
			this.m_Cancel = new System.Windows.Forms.Button();
			this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_OK = new System.Windows.Forms.Button();
			this.m_SyncToProcDataModule = new System.Windows.Forms.CheckBox();
			this.m_SyncToProgramModule = new System.Windows.Forms.CheckBox();
			this.m_SyncToModule = new System.Windows.Forms.ComboBox();
			this.m_lbSyncToModule = new System.Windows.Forms.Label();
			this.m_lbVariableType = new System.Windows.Forms.Label();
			this.m_VariableType = new System.Windows.Forms.ComboBox();
			this.m_lbExpression = new System.Windows.Forms.Label();
			this.m_lbControllerData = new System.Windows.Forms.Label();
			this.m_UpdateToStnData = new System.Windows.Forms.Button();
			this.m_DataComponentList = new System.Windows.Forms.Panel();
			this.m_lbStationData = new System.Windows.Forms.Label();
			this.m_DynToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_SyncAsInline = new System.Windows.Forms.CheckBox();
			this.m_SyncToCalibModule = new System.Windows.Forms.CheckBox();
			this.m_SyncToVC = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_Cancel
			// 
			this.m_Cancel.Location = new System.Drawing.Point(278, 286);
			this.m_Cancel.Name = "m_Cancel";
			this.m_Cancel.Size = new System.Drawing.Size(73, 25);
			this.m_Cancel.TabIndex = 0;
			this.m_Cancel.Text = "Cancel";
			this.m_Cancel.UseVisualStyleBackColor = true;
			// 
			// m_OK
			// 
			this.m_OK.Location = new System.Drawing.Point(197, 286);
			this.m_OK.Name = "m_OK";
			this.m_OK.Size = new System.Drawing.Size(75, 25);
			this.m_OK.TabIndex = 1;
			this.m_OK.Text = "OK";
			this.m_OK.UseVisualStyleBackColor = true;
			// 
			// m_SyncToProcDataModule
			// 
			this.m_SyncToProcDataModule.AutoSize = true;
			this.m_SyncToProcDataModule.Location = new System.Drawing.Point(12, 56);
			this.m_SyncToProcDataModule.Name = "m_SyncToProcDataModule";
			this.m_SyncToProcDataModule.Size = new System.Drawing.Size(167, 17);
			this.m_SyncToProcDataModule.TabIndex = 2;
			this.m_SyncToProcDataModule.Text = "Sync to Process Data Module";
			this.m_SyncToProcDataModule.UseVisualStyleBackColor = true;
			// 
			// m_SyncToProgramModule
			// 
			this.m_SyncToProgramModule.AutoSize = true;
			this.m_SyncToProgramModule.Location = new System.Drawing.Point(12, 33);
			this.m_SyncToProgramModule.Name = "m_SyncToProgramModule";
			this.m_SyncToProgramModule.Size = new System.Drawing.Size(142, 17);
			this.m_SyncToProgramModule.TabIndex = 3;
			this.m_SyncToProgramModule.Text = "Sync to Program Module";
			this.m_SyncToProgramModule.UseVisualStyleBackColor = true;
			// 
			// m_SyncToModule
			// 
			this.m_SyncToModule.FormattingEnabled = true;
			this.m_SyncToModule.Location = new System.Drawing.Point(7, 118);
			this.m_SyncToModule.Name = "m_SyncToModule";
			this.m_SyncToModule.Size = new System.Drawing.Size(184, 21);
			this.m_SyncToModule.TabIndex = 4;
			// 
			// m_lbSyncToModule
			// 
			this.m_lbSyncToModule.AutoSize = true;
			this.m_lbSyncToModule.Location = new System.Drawing.Point(9, 102);
			this.m_lbSyncToModule.Name = "m_lbSyncToModule";
			this.m_lbSyncToModule.Size = new System.Drawing.Size(81, 13);
			this.m_lbSyncToModule.TabIndex = 5;
			this.m_lbSyncToModule.Text = "Sync to Module";
			// 
			// m_lbVariableType
			// 
			this.m_lbVariableType.AutoSize = true;
			this.m_lbVariableType.Location = new System.Drawing.Point(9, 142);
			this.m_lbVariableType.Name = "m_lbVariableType";
			this.m_lbVariableType.Size = new System.Drawing.Size(72, 13);
			this.m_lbVariableType.TabIndex = 6;
			this.m_lbVariableType.Text = "Variable Type";
			// 
			// m_VariableType
			// 
			this.m_VariableType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_VariableType.FormattingEnabled = true;
			this.m_VariableType.Location = new System.Drawing.Point(7, 158);
			this.m_VariableType.Name = "m_VariableType";
			this.m_VariableType.Size = new System.Drawing.Size(184, 21);
			this.m_VariableType.TabIndex = 7;
			// 
			// m_lbExpression
			// 
			this.m_lbExpression.AutoSize = true;
			this.m_lbExpression.Location = new System.Drawing.Point(102, 193);
			this.m_lbExpression.Name = "m_lbExpression";
			this.m_lbExpression.Size = new System.Drawing.Size(84, 13);
			this.m_lbExpression.TabIndex = 8;
			this.m_lbExpression.Text = "Data Expression";
			this.m_lbExpression.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_lbControllerData
			// 
			this.m_lbControllerData.Location = new System.Drawing.Point(4, 237);
			this.m_lbControllerData.Name = "m_lbControllerData";
			this.m_lbControllerData.Size = new System.Drawing.Size(90, 21);
			this.m_lbControllerData.TabIndex = 11;
			this.m_lbControllerData.Text = "Controller Data";
			this.m_lbControllerData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_UpdateToStnData
			// 
			this.m_UpdateToStnData.Image = global::ProcessPac.Properties.Resources.ArrowUp;
			this.m_UpdateToStnData.Location = new System.Drawing.Point(161, 286);
			this.m_UpdateToStnData.Name = "m_UpdateToStnData";
			this.m_UpdateToStnData.Size = new System.Drawing.Size(30, 23);
			this.m_UpdateToStnData.TabIndex = 12;
			this.m_UpdateToStnData.Text = "^";
			this.m_UpdateToStnData.UseVisualStyleBackColor = true;
			this.m_UpdateToStnData.Click += new System.EventHandler(this.m_UpdateStnData_Click);
			// 
			// m_DataComponentList
			// 
			this.m_DataComponentList.AutoScroll = true;
			this.m_DataComponentList.BackColor = System.Drawing.SystemColors.Window;
			this.m_DataComponentList.Location = new System.Drawing.Point(105, 209);
			this.m_DataComponentList.Name = "m_DataComponentList";
			this.m_DataComponentList.Size = new System.Drawing.Size(246, 71);
			this.m_DataComponentList.TabIndex = 13;
			// 
			// m_lbStationData
			// 
			this.m_lbStationData.Location = new System.Drawing.Point(4, 209);
			this.m_lbStationData.Name = "m_lbStationData";
			this.m_lbStationData.Size = new System.Drawing.Size(90, 21);
			this.m_lbStationData.TabIndex = 14;
			this.m_lbStationData.Text = "Station Data";
			this.m_lbStationData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_SyncAsInline
			// 
			this.m_SyncAsInline.AutoSize = true;
			this.m_SyncAsInline.Location = new System.Drawing.Point(12, 10);
			this.m_SyncAsInline.Name = "m_SyncAsInline";
			this.m_SyncAsInline.Size = new System.Drawing.Size(92, 17);
			this.m_SyncAsInline.TabIndex = 15;
			this.m_SyncAsInline.Text = "Sync as Inline";
			this.m_SyncAsInline.UseVisualStyleBackColor = true;
			// 
			// m_SyncToCalibModule
			// 
			this.m_SyncToCalibModule.AutoSize = true;
			this.m_SyncToCalibModule.Location = new System.Drawing.Point(14, 79);
			this.m_SyncToCalibModule.Name = "m_SyncToCalibModule";
			this.m_SyncToCalibModule.Size = new System.Drawing.Size(152, 17);
			this.m_SyncToCalibModule.TabIndex = 16;
			this.m_SyncToCalibModule.Text = "Sync to Calib Data Module";
			this.m_SyncToCalibModule.UseVisualStyleBackColor = true;
			// 
			// m_SyncToVC
			// 
			this.m_SyncToVC.Image = global::ProcessPac.Properties.Resources.ArrowDown;
			this.m_SyncToVC.Location = new System.Drawing.Point(124, 286);
			this.m_SyncToVC.Name = "m_SyncToVC";
			this.m_SyncToVC.Size = new System.Drawing.Size(30, 23);
			this.m_SyncToVC.TabIndex = 17;
			this.m_SyncToVC.Text = "^";
			this.m_SyncToVC.UseVisualStyleBackColor = true;
			this.m_SyncToVC.Click += new System.EventHandler(this.m_SyncToVC_Click);
			// 
			// FormEditGenericdata
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(358, 327);
			this.ControlBox = false;
			this.Controls.Add(this.m_SyncToVC);
			this.Controls.Add(this.m_SyncToCalibModule);
			this.Controls.Add(this.m_SyncAsInline);
			this.Controls.Add(this.m_lbStationData);
			this.Controls.Add(this.m_DataComponentList);
			this.Controls.Add(this.m_UpdateToStnData);
			this.Controls.Add(this.m_lbControllerData);
			this.Controls.Add(this.m_lbExpression);
			this.Controls.Add(this.m_VariableType);
			this.Controls.Add(this.m_lbVariableType);
			this.Controls.Add(this.m_lbSyncToModule);
			this.Controls.Add(this.m_SyncToModule);
			this.Controls.Add(this.m_SyncToProgramModule);
			this.Controls.Add(this.m_SyncToProcDataModule);
			this.Controls.Add(this.m_OK);
			this.Controls.Add(this.m_Cancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PropertiesGenericdata";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Process Data";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
