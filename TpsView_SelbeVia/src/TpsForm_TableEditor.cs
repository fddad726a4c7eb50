/*
 * Hosts the editor screen for one cutting parameter table. UpdateControl clears the tab control,
 * checks the table with VisitorValid and has VisitorShowTableEditor build a Head page plus one
 * page per group. Save and Save As run VisitorSaveTableEditor to copy the edited list values back
 * into a table object. They then write it to a temporary .mod file under FileSysHandle.LocalDir,
 * copy that file into the folder held in strCutTable, and delete the temporary copy. Saving is
 * refused while RAPID execution is running, and a successful save hands the saved table to
 * TableEditHelp.Table.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using System.IO;

using ABB.Robotics;
using ABB.Robotics.Tps.Windows.Forms;
using ABB.Robotics.Controllers.RapidDomain;

namespace TpsView_SelbeVia
{
	/// <summary>
	///This form shows parameter tables. 
	/// </summary>
	public class TpsForm_TableEditor : TpsForm
	{
		/// <summary>
		/// Holds one page per head or parameter group; the save visitor reads values back from
		/// these pages, so they must keep the layout the show visitor gave them.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.TabControl tabControl1;
		/// <summary>
		/// Table currently shown; null until UpdateControl receives a non-null table. Save writes
		/// into this object, while Save As writes into a copy of it.
		/// </summary>
		private CuttingParamTable _table = null;
		/// <summary>
		/// Folder that saved .mod tables are copied into, built once in the constructor from
		/// FileSysHandle.RemoteDir and the DIR_TABLE_MOD resource.
		/// </summary>
		private string strCutTable;
		private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_save;
		private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_saveas;
		private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_close;
		private bool bSaved = false;
		private System.ComponentModel.IContainer components;

		#region Code for UI Text Resource

		/// <summary>
		/// Loads menu and title captions from the resource manager; the title set here is replaced
		/// by the title passed to UpdateControl.
		/// </summary>
		private void UpdateUIText()
		{
			this.menuItem_save.Text = GRM.TpsRM.GetString("TXT_TABLE_SAVE");
            this.menuItem_close.Text = GRM.TpsRM.GetString("TXT_TABLE_CLOSE");
			this.menuItem_saveas.Text = GRM.TpsRM.GetString("TXT_TABLE_SAVEAS");
			this.Text = GRM.TpsRM.GetString("TXT_TABLE_TABLE");
		}
		#endregion
		#region Form_TableEditor

		public TpsForm_TableEditor()
		{
			string strLocalWorkDir = FileSysHandle.RemoteDir;
			strCutTable = strLocalWorkDir + GRM.TpsRM.GetString("DIR_TABLE_MOD");
			InitializeComponent();
            // Must follow InitializeComponent, since it writes to menu items created there.
            UpdateUIText();
		}

		/// <summary>
		/// update control of the form according to the selected table; delete all old tab pages.
		/// </summary>
		public void UpdateControl(CuttingParamTable table,string title) 
		{

			// Close condition
			TableEditHelp.Table = null;
			this.bSaved = false;
			int pageCount = this.tabControl1.Controls.Count;
			// Pages are removed from the last index down, so each removal leaves the lower indices
			// still to be removed unchanged.
			for(int i=pageCount-1;i>=0;i--) 
			{
				this.tabControl1.RemoveTabPage(i);
			}
			// A null table leaves the tab control empty and _table unchanged.
			if(table == null) {
                FPDebug.WriteToLog("NULL table has been assigned to TpsForm_TableEditor.UpdateControl", DebugLevel.General);
				return;
			}
			TpsView_Calibration.LsVisitor visitorVT = new VisitorValid();
			// A table that fails validation is only reported; it is still stored and shown below.
			if (false == table.Accept(null, visitorVT)) 
			{	
				FPDebug.WriteToLog(table.Name + "is not valid. in TpsForm_TableEditor.UpdateControl",DebugLevel.FunctionCheck);
				GRM.ShowExceptionMsg(null, table.Name + "has error.");
			}
		
			_table = table;
			// Text property of the form.
			this.Text = title;

			// Update the page of the selected param table
			try 
			{
				TpsView_Calibration.LsVisitor visitorSTE = new VisitorShowTableEditor();
				// The show visitor receives the tab control as its argument and adds the Head page
				// followed by the cutting and piercing group pages.
				_table.Accept(tabControl1, visitorSTE);
			}
			catch (GeneralException gE)
			{
				FPDebug.WriteToLog("GeneralException with TpsForm_TableEditor.UpdateControl",DebugLevel.General);
				GRM.ShowExceptionMsg(this,"TpsForm_TableEditor.UpdateControl() " + gE.Message);
			}
			catch (Exception ex)
			{
				FPDebug.WriteToLog("SystemException with TpsForm_TableEditor.UpdateControl",DebugLevel.General);
				GRM.ShowExceptionMsg(this,"TpsForm_TableEditor.UpdateControl() " + ex.Message);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The IsDisposed guard makes a second Dispose call do nothing; base.Dispose runs in
			// finally so the base form is released even if releasing a child throws.
			if (!IsDisposed)
			{
				try 
				{
					if(disposing) 
					{
						if(this.menuItem_close != null) {
							// Handlers are detached before disposal so the menu items no longer
							// call into this form.
							this.menuItem_close.Click -=
								new EventHandler(menuItem_close_Click);
							this.menuItem_close.Dispose();
							this.menuItem_close = null;
						}
						if(this.menuItem_save != null) {
							this.menuItem_save.Click -=
								new EventHandler(menuItem_save_Click);
							this.menuItem_save.Dispose();
							this.menuItem_save = null;
						}
						if(this.menuItem_saveas != null) {
							this.menuItem_saveas.Click -= 
								new EventHandler(menuItem_saveas_Click);
							this.menuItem_saveas.Dispose();
							this.menuItem_saveas = null;
						}
						if(this.tabControl1 != null) {
							this.tabControl1.Dispose();
							this.tabControl1 = null;
						}
						if (components != null) 
						{
							components.Dispose();
						}                                 
					}
				}
				finally 
				{
					base.Dispose( disposing );
				}
			}
		}

		/// <summary>
		/// Places the tab control below the 21-pixel top strip at 640x326 and adds Save, Save As
		/// and Close to the main menu in that order, with Close docked to the right.
		/// </summary>
		private void InitializeComponent() 
		{
			this.tabControl1 = new ABB.Robotics.Tps.Windows.Forms.TabControl();
			this.menuItem_save = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
			this.menuItem_saveas = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
			this.menuItem_close = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tabControl1.Font = TpsFont.Font12;
			this.tabControl1.ImageList = null;
			this.tabControl1.Location = new System.Drawing.Point(0, 21);
			this.tabControl1.SelectedIndex = -1;
			this.tabControl1.Size = new System.Drawing.Size(640, 326);
			this.tabControl1.TabIndex = 2;
			// 
			// menuItem_save
			// 
			this.menuItem_save.Checked = false;
			this.menuItem_save.DockToRight = false;
			this.menuItem_save.Enabled = true;
			this.menuItem_save.Image = null;
			this.menuItem_save.ImageSelected = null;
			this.menuItem_save.Index = 0;
			this.menuItem_save.Pressed = false;
			this.menuItem_save.Width = 128;
			this.menuItem_save.Click += new EventHandler(menuItem_save_Click);
			// 
			// menuItem_saveas
			// 
			this.menuItem_saveas.Checked = false;
			this.menuItem_saveas.DockToRight = false;
			this.menuItem_saveas.Enabled = true;
			this.menuItem_saveas.Image = null;
			this.menuItem_saveas.ImageSelected = null;
			this.menuItem_saveas.Index = 1;
			this.menuItem_saveas.Pressed = false;
			this.menuItem_saveas.Width = 128;
			this.menuItem_saveas.Click += new EventHandler(menuItem_saveas_Click);
			// 
			// menuItem_close
			// 
			this.menuItem_close.Checked = false;
			this.menuItem_close.DockToRight = true;
			this.menuItem_close.Enabled = true;
			this.menuItem_close.Image = null;
			this.menuItem_close.ImageSelected = null;
			this.menuItem_close.Index = 2;
			this.menuItem_close.Pressed = false;
			this.menuItem_close.Width = 128;
			this.menuItem_close.Click += new EventHandler(menuItem_close_Click);
			// 
			// TpsForm_TableEditor
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.tabControl1);
			this.MainMenu.MenuItems.Add(menuItem_save);
			this.MainMenu.MenuItems.Add(menuItem_saveas);
			this.MainMenu.MenuItems.Add(menuItem_close);
			this.Size = new System.Drawing.Size(640, 390);
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.ResumeLayout(false);
		}


		private void SaveProgram_FileDialog_EventHandler(object sender, EventArgs e)
		{
			try 
			{
                // Runs when the Save As dialog closes; any result other than OK leaves files and
                // tables unchanged.
                GTPUSaveFileDialog saveDialog = sender as GTPUSaveFileDialog;
				// If the user has selected a Pgmfile
				if(saveDialog.DialogResult == DialogResult.OK) 
				{
					string filename =saveDialog.FileName;
					
					// The name is cut to its base name and made to end in .mod; for example a
					// chosen file table1.mod becomes table1, which has no extension, and is turned
					// back into table1.mod.
					string savestring=Path.GetFileNameWithoutExtension(filename);
					string extension =Path.GetExtension(savestring);
					if (extension != ".mod")
					{
						savestring =Path.ChangeExtension(savestring,".mod");
					}

					TpsView_Calibration.LsVisitor visitorSTE = new VisitorSaveTableEditor();
					FPDebug.WriteToLog(savestring+ "1",DebugLevel.Debug);
					// The edited values go into a copy of _table under the new name, so Save As
					// does not change the table this form is showing.
					CuttingParamTable newTable = new CuttingParamTable(_table, savestring);
					newTable.Accept(tabControl1, visitorSTE);
					FPDebug.WriteToLog("2",DebugLevel.Debug);
					// Any earlier temporary file with this name is removed before the table is
					// written there.
					if (File.Exists(FileSysHandle.LocalDir +savestring))
					{
					File.Delete(FileSysHandle.LocalDir +savestring);
					}

					newTable.Save(FileSysHandle.LocalDir +savestring);
					FPDebug.WriteToLog("3",DebugLevel.Debug);
					// An existing table with the same name in the table folder is deleted so the
					// copy replaces it.
					if (File.Exists(strCutTable + '/' + savestring))
					{
					File.Delete(strCutTable + '/' + savestring);
					}    

					if (FileSysHandle.CopyTempFileToHome(FileSysHandle.LocalDir + savestring,strCutTable + '/' + savestring))
					{
						FPDebug.WriteToLog("4",DebugLevel.Debug);
					}
					else
					{
						// The temp file was not written, so the new table is not published.
						FPDebug.WriteToLog("CopyTempFileToHome failed in TpsForm_TableEditor.SaveProgram_FileDialog_EventHandler",DebugLevel.General);
						GRM.ShowExceptionMsg(this, "TpsForm_TableEditor.SaveProgram_FileDialog_EventHandler() " + savestring + " could not be copied to the table folder.");
						return;
					}

					// The temporary file is removed only after a successful copy; on failure the
					// return above leaves it in place.
					if (File.Exists(FileSysHandle.LocalDir +savestring))
					{
					File.Delete(FileSysHandle.LocalDir +savestring);
					}

					// The new table, not _table, becomes the shared current table, while this form
					// keeps showing and saving _table.
					TableEditHelp.Table = newTable;
					return;
				} 
			} 
			catch (GeneralException gE) 
			{
				FPDebug.WriteToLog("GeneralException with TpsForm_TableEditor.SaveProgram_FileDialog_EventHandler",DebugLevel.General);
				GRM.ShowExceptionMsg(this, "TpsForm_TableEditor.SaveProgram_FileDialog_EventHandler() " + gE.Message);
			} 
			catch (Exception ex) 
			{
				FPDebug.WriteToLog("SystemException with TpsForm_TableEditor.SaveProgram_FileDialog_EventHandler",DebugLevel.General);
				GRM.ShowExceptionMsg(this, "TpsForm_TableEditor.SaveProgram_FileDialog_EventHandler() " + ex.Message);
			} 
		}

		#endregion

		#region MenuEvent Handling

		private void menuItem_close_Click(object sender, System.EventArgs e)
		{
			// Closes the form through the base TpsForm.
			base.CloseMe();
		}

		// Check wether the Controller is running then give a warning message
		private bool _IsRunning()
		{
			// Any execution status other than Running allows saving; the warning is shown here so
			// callers only need to return.
			if(SDKWrapper.GetController().Rapid.ExecutionStatus == ExecutionStatus.Running)
			{
				GRM.ShowWarningMsg(this,GRM.TpsRM.GetString("TXT_PGMRUNNING"));
				return true;
			}
			return false;
		}

		private void menuItem_save_Click(object sender, System.EventArgs e)
		{
			// check if it's safe to change table
			if (_IsRunning())
				return;


			try 
			{
				TpsView_Calibration.LsVisitor visitor = new VisitorSaveTableEditor();
				// Unlike Save As, the tab values are written into _table itself, which also
				// rebuilds its group lists from the tabs.
				_table.Accept(tabControl1,visitor);
				// The file is named after the table and staged in LocalDir before being copied to
				// the table folder.
				_table.Save(FileSysHandle.LocalDir + _table.Name + ".mod");
				FileSysHandle.CopyTempFileToHome(FileSysHandle.LocalDir + _table.Name +".mod",this.strCutTable + '/' + _table.Name +".mod");

				if (File.Exists(FileSysHandle.LocalDir +_table.Name+ ".mod"))
				{
					File.Delete(FileSysHandle.LocalDir +_table.Name + ".mod");
				}

				// Publishing the same object means TableEditHelp.Table and this form share one
				// table instance afterwards.
				TableEditHelp.Table = _table;
			}
			catch (GeneralException gE)
			{
				FPDebug.WriteToLog("GeneralException with TpsForm_TableEditor.button1_Click-save",DebugLevel.General);
				GRM.ShowExceptionMsg(this,"TpsForm_TableEditor.button1_Click-save " + gE.Message);
			}
			catch (Exception ex)
			{
				FPDebug.WriteToLog("SystemException with TpsForm_TableEditor.button1_Click-save",DebugLevel.General);
				GRM.ShowExceptionMsg(this,"TpsForm_TableEditor.button1_Click-save" + ex.Message);
			}
		}

		private void menuItem_saveas_Click(object sender, System.EventArgs e)
		{
			// check if it's safe to change table
			if (_IsRunning())
				return;

            // The dialog opens in the table folder and offers .mod files.
            GTPUSaveFileDialog saveDialog = new GTPUSaveFileDialog();
            saveDialog.InitialDirectory = strCutTable;
			saveDialog.Filter = "mod Table File(*.mod)|*.mod";
			saveDialog.DefaultExt=".mod";
			saveDialog.AddExtension =true;
			// The Closed handler performs the save; this method returns as soon as the dialog is
			// shown.
			saveDialog.ShowMe(this.Parent);
			// Attach an event handler, which is called when the Save Dialog closes
			saveDialog.Closed += new EventHandler(SaveProgram_FileDialog_EventHandler);
		}
		#endregion
	}
}
