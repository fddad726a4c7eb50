using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
									
namespace ProcessPac.GenericData
{
	public partial class FormEditGenericdata :  ProcessPac.PathViews.CommonFormInterface
	{
		/// <summary>
		/// The caller's description object, edited in place: sync settings, storage type and the
		/// final expression are written straight into it, so the caller sees the changes through
		/// its own reference.
		/// </summary>
		public ProcessPac.ObjectLogic.PpGenericDataDescription		GenericDataDescription;

		/// <summary>
		/// Parsed station expression; every editor's Tag indexes into it, and its Expression
		/// property is what OK stores back.
		/// </summary>
		private PpRapidExpressionEditor								_stationDataExpressionEditor;
		/// <summary>
		/// Parsed copy of the data as it currently exists in the task on the controller; null when
		/// the task has no such data, which hides the controller row and disables the up-arrow
		/// button.
		/// </summary>
		private PpRapidExpressionEditor								_controllerDataExpressionEditor;
		/// <summary>
		/// Read-only labels that show controller values, each tagged with its component index;
		/// pvUpdateVCExpressionToUIValue refreshes them in place, or creates them when the list is
		/// empty.
		/// </summary>
		private List<Control>										_controllerDataControlList = new List<Control>();
		/// <summary>
		/// Station editors or read-only value labels, in the order they were created.
		/// </summary>
		private List<Control>										_stationDataControlList = new List<Control>();
		/// <summary>
		/// Header labels showing component names, one per non-null station component, in column
		/// order.
		/// </summary>
		private List<Label>											_stationDataNameControlList = new List<Label>();
		/// <summary>
		/// Built from the task's parent controller; supplies BaseDirectory and the image directory
		/// list used by the image file picker.
		/// </summary>
		private ProcessPac.ObjectLogic.LgController					_lgController;

		private System.Windows.Forms.Button m_Cancel;
		private System.Windows.Forms.ToolTip m_ToolTip;
		private System.Windows.Forms.Button m_OK;
		private System.Windows.Forms.CheckBox m_SyncToProcDataModule;
		private System.Windows.Forms.CheckBox m_SyncToProgramModule;
		private System.Windows.Forms.ComboBox m_SyncToModule;
		private System.Windows.Forms.Label m_lbSyncToModule;
        private System.Windows.Forms.Label m_lbVariableType;
		private System.Windows.Forms.ComboBox m_VariableType;
		private System.Windows.Forms.Label m_lbExpression;
		private System.Windows.Forms.Label m_lbControllerData;
		private System.Windows.Forms.Button m_UpdateToStnData;
		private System.Windows.Forms.Panel m_DataComponentList;
		private System.Windows.Forms.Label m_lbStationData;
		private System.Windows.Forms.ToolTip m_DynToolTip;
		private System.Windows.Forms.CheckBox m_SyncAsInline;
		private System.Windows.Forms.CheckBox m_SyncToCalibModule;
		private Button m_SyncToVC;
		/// <summary>
		/// Kept so the down-arrow button can build the declaration and re-read the controller value
		/// for the same task.
		/// </summary>
		private ProcessPac.ObjectLogic.LgTask _lgTask;


		/// <summary>
		/// Optional hook that receives the station expression and AxisType before it is stored:
		/// returning null rejects the edit and disables OK, any other string replaces the
		/// expression.
		/// </summary>
		public delegate string GenericDataValidAdjustCallBack(string exp, Axis axisType); 
        /// <summary>
        /// Not read by the form itself except to pass it unchanged to DataValidAdjustCallBack.
        /// </summary>
        public Axis AxisType;
		public GenericDataValidAdjustCallBack DataValidAdjustCallBack;
		/// <summary>
		/// The order is needed: FormHeader and StartLocation must be set before BuildControls reads
		/// them, and the station editor must exist before pvUpdateControl walks its components.
		/// LgTask.Task.Parent is cast to RsIrc5Controller, so a task under any other parent type
		/// throws InvalidCastException here.
		/// </summary>
		public FormEditGenericdata(ProcessPac.ObjectLogic.LgTask LgTask, ProcessPac.ObjectLogic.PpGenericDataDescription GenericDataDescription, Point StartLocation, int InitWidth)
		{
			AxisType = default(Axis); 
			// Stays true through construction so the handlers wired in BuildControls ignore the
			// values pvUpdateControl assigns; pvUpdateControl clears it as its last step.
			_blockEventFlag = true;
			
			this.GenericDataDescription = GenericDataDescription;

			// For example DataType "num" and DataName "n1" give the window title "num : n1".
			FormHeader = this.GenericDataDescription.DataType +  " : " + this.GenericDataDescription.DataName;
			this.StartLocation = StartLocation;

			InitializeComponent();
			// InitWidth becomes the form width; the height is recomputed inside BuildControls to
			// end just below the buttons.
			BuildControls(InitWidth);

			_stationDataExpressionEditor = new PpRapidExpressionEditor(this.GenericDataDescription.DataName, this.GenericDataDescription.DataType, this.GenericDataDescription.Expression);

			RsIrc5Controller irc5 = (RsIrc5Controller)LgTask.Task.Parent;
			_lgController = new ProcessPac.ObjectLogic.LgController(irc5);
            this._lgTask = LgTask;

			pvUpdateControl(LgTask);
		}

		#region Private

		/// <summary>
		/// Fills the sync and storage controls from the description, then rebuilds the whole
		/// component grid, so calling it again replaces earlier editors. It also decides whether a
		/// controller row exists by asking the task for the same data type and name.
		/// </summary>
		private void pvUpdateControl(ProcessPac.ObjectLogic.LgTask LgTask)
		{
			// OK starts disabled; only a user edit, a sync or storage change, or the up-arrow
			// button turns it on.
			m_OK.Enabled = false;

			m_SyncToModule.Items.Clear();

			// The description's own module goes in first so it heads the dropdown; an empty name
			// adds nothing.
			if(GenericDataDescription.ModuleName.Length > 0)
			{
				m_SyncToModule.Items.Add(GenericDataDescription.ModuleName);
			}
			ProcessPac.WELSAVO.PpModuleInfoList allModuleInfoList = MainClass.myVc.GetModuleList(LgTask.Task);
			ProcessPac.WELSAVO.PpModuleInfoList thisModuleInfoList = LgTask.GetUsedModuleList();
			// The task's process data and calibration data modules are appended so they are
			// offered along with the used modules.
			thisModuleInfoList.Add(LgTask.VcProcessDataModuleInfo);
			thisModuleInfoList.Add(LgTask.VcCalibDataModuleInfo);
			if(thisModuleInfoList.Count > 0)
			{
				allModuleInfoList.AddList(thisModuleInfoList);
			}

			for(int i= 0; i < allModuleInfoList.Count; i++)
			{
				// Only open modules are offered, and the description's own module is skipped
				// because it is already at the top.
				if(allModuleInfoList[i].IsOpen)
				{
					if(allModuleInfoList[i].Name != GenericDataDescription.ModuleName)
					{
						m_SyncToModule.Items.Add(allModuleInfoList[i].Name);
					}
				}
			}

			// The checkboxes follow SyncToModuleSetting first; the inline block below then
			// overrides them when inline sync is both enabled and chosen.
			pvSetSyncToSettingControls();

			if(GenericDataDescription.SyncAsInlineEnabled && GenericDataDescription.SyncAsInline)
			{
				m_SyncAsInline.Checked = true;
				m_SyncToProgramModule.Checked = false;
				m_SyncToProcDataModule.Checked = false;
				m_SyncToCalibModule.Checked = false;
				m_SyncToModule.Enabled = false;
				m_SyncToModule.Text = string.Empty;
			}

			// The stored number is used as a position in this list on load and read back as
			// SelectedIndex on save, so this order fixes the mapping: 0 Constant, 1 Persistent, 2
			// Variable, 3 Local.
			m_VariableType.Items.Add(RapidStorageType.Constant);
			m_VariableType.Items.Add(RapidStorageType.Persistent);
			m_VariableType.Items.Add(RapidStorageType.Variable);
			m_VariableType.Items.Add(RapidStorageType.Local);

			m_VariableType.SelectedIndex = GenericDataDescription.RapidStorageType;

			// When the task already declares this data, storage type is locked and the controller
			// row is shown; if the lookup returns null, or the data is absent, the row label is
			// hidden and storage type stays editable.
			if(LgTask.IsGenericDataPresent(GenericDataDescription.DataType, GenericDataDescription.DataName, true, false))
			{
				ProcessPac.ObjectLogic.PpGenericDataDescription DataDescription = MainClass.myVc.GetGenericDatasInTask(LgTask.Task, GenericDataDescription.DataType, GenericDataDescription.DataName);

				if(DataDescription != null)
				{
					m_VariableType.Enabled = false;
					_controllerDataExpressionEditor = new PpRapidExpressionEditor(DataDescription.DataName, DataDescription.DataType, DataDescription.Expression);
					m_UpdateToStnData.Enabled = GenericDataDescription.CanBeModifed;
                    // If the component counts differ, the station expression is replaced by the
                    // controller's so both rows line up index for index. This changes
                    // GenericDataDescription.Expression at once, before OK; for example 3 station
                    // components against 4 on the controller yields 4 columns holding controller
                    // values.
                    if(_controllerDataExpressionEditor.ComponentCount != _stationDataExpressionEditor.ComponentCount)
                    {
                        GenericDataDescription.Expression = DataDescription.Expression;
                        _stationDataExpressionEditor = new PpRapidExpressionEditor(GenericDataDescription.DataName, GenericDataDescription.DataType, GenericDataDescription.Expression);
                    }
				}
				else
				{
					_controllerDataExpressionEditor = null;
					m_VariableType.Enabled = true;
					m_UpdateToStnData.Enabled = false;
					m_lbControllerData.Visible = false;
				}
			}
			else
			{
				_controllerDataExpressionEditor = null;
				m_VariableType.Enabled = true;
				m_UpdateToStnData.Enabled = false;
				m_lbControllerData.Visible = false;
			}

			m_SyncToVC.Enabled = GenericDataDescription.CanBeModifed;

			// Read-only data whose module name contains "DefaultData" gets every sync checkbox
			// cleared and every sync and storage control disabled.
			if(!GenericDataDescription.CanBeModifed)
			{
				if(GenericDataDescription.ModuleName.Contains("DefaultData"))
				{
					m_SyncToProgramModule.Checked = false;
					m_SyncToProcDataModule.Checked = false;
					m_SyncToCalibModule.Checked = false;
					m_SyncToProgramModule.Enabled = false;
					m_SyncToProcDataModule.Enabled = false;
					m_SyncToCalibModule.Enabled = false;
					m_SyncToModule.Enabled = false;
					m_VariableType.Enabled = false;
				}
			}
			// Old editors and their bookkeeping lists are cleared together so Tag indexes and list
			// positions start fresh.
			m_DataComponentList.Controls.Clear();
			_controllerDataControlList.Clear();
			_stationDataControlList.Clear();
			_stationDataNameControlList.Clear();


			// Columns start at x 0, editors sit one header height below the header row, and
			// controller labels a further objectHeight below; with a header height of 13, editors
			// are at y 13 and controller labels at y 34.
			int		xPos= 0;
			int		yPos = m_lbExpression.Height;
			int		objectHeight = 21;

			m_DynToolTip.RemoveAll();

			// One column per non-null component; its width is the header label width after
			// pvCalcObjectWidth widens it to the type's minimum, and each column starts 1 pixel
			// right of the previous.
			for(int i= 0; i < _stationDataExpressionEditor.ComponentCount; i++)
			{
				PpRapidDataComponent dataComponent = _stationDataExpressionEditor.GetDataComponent(i);

				if(dataComponent !=null)
				{
					Label	headerLabel = new Label();
				
					headerLabel.BorderStyle = BorderStyle.FixedSingle;
					headerLabel.AutoSize = true;
					headerLabel.Location = new Point(xPos, 0);
					headerLabel.TextAlign = ContentAlignment.MiddleCenter;
					headerLabel.Text = dataComponent.ComponentName;
					_stationDataNameControlList.Add(headerLabel);
					m_DataComponentList.Controls.Add(headerLabel);

					// Editable data gets a typed editor per atomic type; a component of any other
					// type gets only its header label.
					if(GenericDataDescription.CanBeModifed)			// Station Data, changeable
					{
						switch(dataComponent.AtomicDataType)
						{
							// Index 0 is the false item and index 1 the true item; any stored
							// value other than the exact text "FALSE" selects the true item.
							case (int)PpRapidExpressionEditor.eRapidAtomicDataType.BOOL:
								ComboBox	cmbBox = new ComboBox();

								cmbBox.DropDownStyle = ComboBoxStyle.DropDownList;
								cmbBox.Location = new Point(xPos, yPos);
								headerLabel.TextAlign = ContentAlignment.MiddleLeft;
								cmbBox.Width = pvCalcObjectWidth(headerLabel, 75);
								cmbBox.Height = objectHeight;
								cmbBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
								cmbBox.Tag = i;
								cmbBox.Items.Add(dataComponent.BoolDataDescriptor.FalseItem);
								cmbBox.Items.Add(dataComponent.BoolDataDescriptor.TrueItem);

								if(dataComponent.ComponentValue == "FALSE")
								{
									cmbBox.SelectedIndex = 0;
								}
								else
								{
									cmbBox.SelectedIndex = 1;
								}

								cmbBox.SelectedIndexChanged += new EventHandler(cmbBox_SelectedIndexChanged);
								pvSetBoolToolTip(cmbBox, dataComponent);

								_stationDataControlList.Add(cmbBox);
								m_DataComponentList.Controls.Add(cmbBox);
								break;

							case (int)PpRapidExpressionEditor.eRapidAtomicDataType.NUM:
								// With enumerations, the items are enumeration entries; the save
								// code casts SelectedItem to PpRapidDataSelectionItem and stores
								// its Value.
								if(dataComponent.NumDataDescriptor.Enumerations.Enabled)
								{
									ComboBox	numDataCmbBox = new ComboBox();

									numDataCmbBox.Location = new Point(xPos, yPos);
									headerLabel.TextAlign = ContentAlignment.MiddleLeft;
									numDataCmbBox.Width = pvCalcObjectWidth(headerLabel, 150);
									numDataCmbBox.Height = objectHeight;
									numDataCmbBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
									numDataCmbBox.Tag = i;

									for(int j= 0; j < dataComponent.NumDataDescriptor.Enumerations.Items.Count; j++)
									{
										numDataCmbBox.Items.Add(dataComponent.NumDataDescriptor.Enumerations.Items[j]);
									}

									// Enumerations only: a fixed list whose selection comes from
									// GetCurrentIndex; its text is never validated because it
									// cannot be typed.
									if(dataComponent.NumDataDescriptor.Enumerations.UseEnumerationsOnly)
									{
										pvSetNumToolTip(numDataCmbBox, dataComponent);
										numDataCmbBox.DropDownStyle = ComboBoxStyle.DropDownList;
										numDataCmbBox.SelectedIndex = dataComponent.NumDataDescriptor.Enumerations.GetCurrentIndex(dataComponent.ComponentValue, out _);
										numDataCmbBox.SelectedIndexChanged += new EventHandler(cmbBox_SelectedIndexChanged);
									}
									else
									{
										// Free entry: selects the matching enumeration item when
										// found, otherwise shows the raw value. Typed text is
										// checked as INT only when the descriptor is integer-only
										// and the current value is an integer; otherwise as NUM.
										numDataCmbBox.DropDownStyle = ComboBoxStyle.DropDown;
										var index = dataComponent.NumDataDescriptor.Enumerations.GetCurrentIndex(dataComponent.ComponentValue, out var found);
										if (found)
										{
											numDataCmbBox.SelectedIndex = index;
										}
										else
										{
											numDataCmbBox.Text =  dataComponent.ComponentValue;
										}
										numDataCmbBox.SelectedIndexChanged += new EventHandler(cmbBox_SelectedIndexChanged);
										if(dataComponent.NumDataDescriptor.IntegerOnly && dataComponent.ComponentValueIsInteger)
										{
											pvSetIntToolTip(numDataCmbBox, dataComponent);
											numDataCmbBox.TextChanged += new EventHandler(cmbBox_TextChangedInt);
										}
										else
										{
											pvSetNumToolTip(numDataCmbBox, dataComponent);
											numDataCmbBox.TextChanged += new EventHandler(cmbBox_TextChangedNum);
										}
									}
									_stationDataControlList.Add(numDataCmbBox);
									m_DataComponentList.Controls.Add(numDataCmbBox);
								}
								else
								{
									// No enumerations: a centered text box, at least 50 pixels
									// wide for integers and 100 for other numbers.
									TextBox	numDataTxtBox = new TextBox();

									numDataTxtBox.Location = new Point(xPos, yPos);
									numDataTxtBox.TextAlign = HorizontalAlignment.Center;
									numDataTxtBox.Height = objectHeight;
									numDataTxtBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
									numDataTxtBox.Tag = i;
									numDataTxtBox.Text = dataComponent.ComponentValue;

									if(dataComponent.NumDataDescriptor.IntegerOnly && dataComponent.ComponentValueIsInteger)
									{
										numDataTxtBox.Width = pvCalcObjectWidth(headerLabel, 50);
										numDataTxtBox.TextChanged += new EventHandler(txtBox_TextChangedInt);
										pvSetIntToolTip(numDataTxtBox, dataComponent);
									}
									else
									{
										numDataTxtBox.Width = pvCalcObjectWidth(headerLabel, 100);
										numDataTxtBox.TextChanged += new EventHandler(txtBox_TextChangedNum);
										pvSetNumToolTip(numDataTxtBox, dataComponent);
									}
									_stationDataControlList.Add(numDataTxtBox);
									m_DataComponentList.Controls.Add(numDataTxtBox);
								}
								break;

							case (int)PpRapidExpressionEditor.eRapidAtomicDataType.STRING:
								// A non-empty list type name means the value is picked from names
								// of data of that type in the task.
								if(dataComponent.StringDataDescriptor.ListDataTypeName != "")
								{
									ComboBox	dataCmbBox = new ComboBox();

									dataCmbBox.DropDownStyle = ComboBoxStyle.DropDownList;
									dataCmbBox.Location = new Point(xPos, yPos);
									headerLabel.TextAlign = ContentAlignment.MiddleLeft;
									dataCmbBox.Width = pvCalcObjectWidth(headerLabel, 150);
									dataCmbBox.Height = objectHeight;
									dataCmbBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
									dataCmbBox.Tag = i;

									// Index 0 holds the quoted empty string; the current value is
									// added at index 1 only when longer than two characters, i.e.
									// more than its two quotes. A value of "\"wobj1\"" (7
									// characters) selects index 1, while "\"\"" selects index 0.
									dataCmbBox.Items.Add("\"\"");		// "" first in list always

									if(dataComponent.ComponentValue.Length > 2)
									{
										dataCmbBox.Items.Add(dataComponent.ComponentValue);
										dataCmbBox.SelectedIndex = 1;
									}
									else
									{
										dataCmbBox.SelectedIndex = 0;
									}

									ArrayList	listOfDataNames = LgTask.GetDataNamesByTypeAsSortedList(dataComponent.StringDataDescriptor.ListDataTypeName, true, true, ppSupport.PpHelper.RemoveDoubleQuotes(dataComponent.ComponentValue));
									if (listOfDataNames.Count > 0)
									{
										for( int k = 0; k < listOfDataNames.Count; k++)
										{
											// Names are stored quoted, so they match the quoted
											// form used for the current value and for controller
											// values.
											dataCmbBox.Items.Add(ppSupport.PpHelper.RapidStringValue((string)listOfDataNames[k], true));
										}
									}
									pvSetStringToolTip(dataCmbBox, dataComponent);
									dataCmbBox.SelectedIndexChanged += new EventHandler(cmbBox_SelectedIndexChanged);
									_stationDataControlList.Add(dataCmbBox);
									m_DataComponentList.Controls.Add(dataCmbBox);
								}
								else	// Normal text box
								{
									// Plain strings are edited with their quotes visible;
									// txtBox_TextChanged checks the length without quotes.
									TextBox	stringDataTxtBox = new TextBox();

									stringDataTxtBox.Location = new Point(xPos, yPos);
									stringDataTxtBox.TextAlign = HorizontalAlignment.Left;
									headerLabel.TextAlign = ContentAlignment.MiddleLeft;
									stringDataTxtBox.Height = objectHeight;
									stringDataTxtBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
									stringDataTxtBox.Tag = i;
									stringDataTxtBox.BorderStyle = BorderStyle.FixedSingle;

									stringDataTxtBox.Text = dataComponent.ComponentValue;
									pvSetStringToolTip(stringDataTxtBox, dataComponent);

									_stationDataControlList.Add(stringDataTxtBox);
									m_DataComponentList.Controls.Add(stringDataTxtBox);

									if(dataComponent.StringDataDescriptor.IsImageFileName)
									{
										Button	DirectoryButton = new Button();

                                        // The Tag is the text box's position in
                                        // m_DataComponentList.Controls (Count - 1 right after
                                        // adding it), not a component index;
                                        // selectImageButton_Click uses it to find the text box.
                                        DirectoryButton.Tag = m_DataComponentList.Controls.Count - 1;       // Tag to corresponding textbox
										DirectoryButton.AutoSize = false;
										DirectoryButton.Text = "...";
										DirectoryButton.TextAlign = ContentAlignment.MiddleCenter;
										DirectoryButton.FlatStyle = FlatStyle.Flat;
										DirectoryButton.Size = new Size(24, objectHeight);
                                        // The text box, a 1-pixel gap and the 24-pixel button
                                        // share the column; at the 200-pixel minimum the text box
                                        // is 200 - 24 - 1 = 175 pixels.
                                        stringDataTxtBox.Width = pvCalcObjectWidth(headerLabel, DirectoryButton, 200);
										DirectoryButton.Location = new Point(stringDataTxtBox.Left + stringDataTxtBox.Width + 1, stringDataTxtBox.Top);
										m_DynToolTip.SetToolTip(DirectoryButton, ResManager.GetString("Tooltip_SelectImageFile"));
										m_DataComponentList.Controls.Add(DirectoryButton);
										DirectoryButton.Click += new EventHandler(selectImageButton_Click);
									}
                                    else
                                    {
                                        stringDataTxtBox.Width = pvCalcObjectWidth(headerLabel, 200);
                                    }
									// Hooked after Text is set, so the initial value is not
									// length-checked.
									stringDataTxtBox.TextChanged += new EventHandler(txtBox_TextChanged);
								}
								break;

							default:
								break;
						}
					}
					else							// Station Data, read only
					{
						// Read-only data shows each value as a bordered label, with minimum widths
						// by type: 75 for BOOL, 150 for enumerated NUM, 100 for other NUM, 200 for
						// STRING.
						Label	valueLabel = new Label();

						valueLabel.AutoSize = false;
						valueLabel.Size = headerLabel.Size;
						valueLabel.BorderStyle = BorderStyle.FixedSingle;
						valueLabel.Location = new Point(xPos, yPos);
						valueLabel.TextAlign = headerLabel.TextAlign;
						valueLabel.Text = dataComponent.ToString();
						valueLabel.Tag = i;

						switch(dataComponent.AtomicDataType)
						{
							case (int)PpRapidExpressionEditor.eRapidAtomicDataType.BOOL:
								valueLabel.Width = pvCalcObjectWidth(headerLabel, 75);
								break;

							case (int)PpRapidExpressionEditor.eRapidAtomicDataType.NUM:
								if(dataComponent.NumDataDescriptor.Enumerations.Enabled)
								{
									valueLabel.Width = pvCalcObjectWidth(headerLabel, 150);
								}
								else
								{
									valueLabel.Width = pvCalcObjectWidth(headerLabel, 100);
								}
								break;

							case (int)PpRapidExpressionEditor.eRapidAtomicDataType.STRING:
								valueLabel.Width = pvCalcObjectWidth(headerLabel, 200);
								break;

							default:
								break;
						}
						_stationDataControlList.Add(valueLabel);
						m_DataComponentList.Controls.Add(valueLabel);
					}
					
//					Controller Data

					if(_controllerDataExpressionEditor !=null)
					{
						// The controller editor is read with the same index i, relying on the
						// count check above to keep the columns aligned.
						PpRapidDataComponent dcC = _controllerDataExpressionEditor.GetDataComponent(i);

						if(dcC !=null)
						{
							Label	C_ValueLabel = new Label();

							C_ValueLabel.AutoSize = false;
							C_ValueLabel.Size = headerLabel.Size;
							C_ValueLabel.BorderStyle = BorderStyle.FixedSingle;
							C_ValueLabel.Location = new Point(headerLabel.Left, yPos + objectHeight);
							C_ValueLabel.TextAlign = headerLabel.TextAlign;
							C_ValueLabel.Text = dcC.ToString();
							C_ValueLabel.Tag = i;

							_controllerDataControlList.Add(C_ValueLabel);
							m_DataComponentList.Controls.Add(C_ValueLabel);
						}
					}
					// Columns advance by the final header width, which pvCalcObjectWidth may have
					// just enlarged.
					xPos += headerLabel.Width +1;		// Just 1 pixel in between
				}
			}
			// Moves the row captions to line up with the editor row; the controller caption goes
			// one header height lower.
			m_lbStationData.Top = m_DataComponentList.Top +yPos;
			m_lbControllerData.Top = m_lbStationData.Top + m_lbExpression.Height;

			// From here on, change handlers react to user edits.
			_blockEventFlag = false;
		}


		/// <summary>
		/// The tooltip is the component description, when present, on its own line, followed by the
		/// type name "BOOL".
		/// </summary>
		private void pvSetBoolToolTip(Control Control, PpRapidDataComponent RapidDataComponent)
		{
			string					toolTipText = "";
			
			if(RapidDataComponent.ComponentDescription.Length > 0)	toolTipText = RapidDataComponent.ComponentDescription + "\r\n"; 

			toolTipText += "BOOL";
				
			m_DynToolTip.SetToolTip(Control, toolTipText);
		}
		/// <summary>
		/// Appends the range when limits are enabled; for Min 0 and Max 100 the second line reads
		/// "NUM, " plus the range text and ": 0 - 100".
		/// </summary>
		private void pvSetNumToolTip(Control Control, PpRapidDataComponent RapidDataComponent)
		{
			string					toolTipText = "";
			
			if(RapidDataComponent.ComponentDescription.Length > 0)	toolTipText = RapidDataComponent.ComponentDescription + "\r\n"; 

			if(RapidDataComponent.NumDataDescriptor.Limits.Enabled)
			{
				toolTipText += "NUM, "  + ResManager.GetString("Tooltip_Range") + ": " + RapidDataComponent.NumDataDescriptor.Limits.Min.ToString() + " - " + RapidDataComponent.NumDataDescriptor.Limits.Max.ToString(); 
			}
			else
			{
				toolTipText += "NUM";
			}
				
			m_DynToolTip.SetToolTip(Control, toolTipText);
		}
		/// <summary>
		/// Same layout as pvSetNumToolTip but labelled INT, used for integer-only components.
		/// </summary>
		private void pvSetIntToolTip(Control Control, PpRapidDataComponent RapidDataComponent)
		{
			string					toolTipText = "";
			
			if(RapidDataComponent.ComponentDescription.Length > 0)	toolTipText = RapidDataComponent.ComponentDescription + "\r\n"; 

			if(RapidDataComponent.NumDataDescriptor.Limits.Enabled)
			{
				toolTipText += "INT, "  + ResManager.GetString("Tooltip_Range") + ": " + RapidDataComponent.NumDataDescriptor.Limits.Min.ToString() + " - " + RapidDataComponent.NumDataDescriptor.Limits.Max.ToString(); 
			}
			else
			{
				toolTipText += "INT";
			}
				
			m_DynToolTip.SetToolTip(Control, toolTipText);
		}
		/// <summary>
		/// Adds the string type text and maximum length, plus an extra line when the value is an
		/// image file name.
		/// </summary>
		private void pvSetStringToolTip(Control Control, PpRapidDataComponent RapidDataComponent)
		{
			string					toolTipText = "";
			
			if(RapidDataComponent.ComponentDescription.Length > 0)	toolTipText = RapidDataComponent.ComponentDescription + "\r\n"; 
				
			toolTipText += ResManager.GetString("Tooltip_TypeString") + ", " + ResManager.GetString("Tooltip_StringMaxLength") + ":" + RapidDataComponent.StringDataDescriptor.MaxStringLength.ToString();
				
			if(RapidDataComponent.StringDataDescriptor.IsImageFileName)	toolTipText += "\r\n" + ResManager.GetString("Tooltip_IsImageFile");

			m_DynToolTip.SetToolTip(Control, toolTipText);
		}

		/// <summary>
		/// Maps SyncToModuleSetting to checkboxes: 2 program module, 3 process data module, 4
		/// calibration data module, each disabling and clearing the module dropdown; 1 is a named
		/// module, enabling the dropdown with the description's module name. Any other value leaves
		/// the controls untouched.
		/// </summary>
		private void pvSetSyncToSettingControls()
		{
			switch(GenericDataDescription.SyncToModuleSetting)
			{
				case 2:		// program module
					m_SyncAsInline.Checked = false;
					m_SyncToProgramModule.Checked = true;
					m_SyncToProcDataModule.Checked = false;
					m_SyncToCalibModule.Checked = false;
					m_SyncToModule.Enabled = false;
					m_SyncToModule.Text = string.Empty;
					break;

				case 3:		// process data module
					m_SyncAsInline.Checked = false;
					m_SyncToProgramModule.Checked = false;
					m_SyncToProcDataModule.Checked = true;
					m_SyncToCalibModule.Checked = false;
					m_SyncToModule.Enabled = false;
					m_SyncToModule.Text = string.Empty;
					break;

				case 4:		// calibration data module
					m_SyncAsInline.Checked = false;
					m_SyncToProgramModule.Checked = false;
					m_SyncToProcDataModule.Checked = false;
					m_SyncToCalibModule.Checked = true;
					m_SyncToModule.Enabled = false;
					m_SyncToModule.Text = string.Empty;
					break;

				case 1:		// user module
					m_SyncAsInline.Checked = false;
					m_SyncToProgramModule.Checked = false;
					m_SyncToProcDataModule.Checked = false;
					m_SyncToCalibModule.Checked = false;
					m_SyncToModule.Enabled = true;
					m_SyncToModule.Text = GenericDataDescription.ModuleName;
					break;

				default:		
					break;
			}
		}

		/// <summary>
		/// Widens the header label to MinWidth when narrower, turning off AutoSize so the size
		/// sticks, and returns the header width; so a 40-pixel header with minimum 75 gives 75, and
		/// a 120-pixel header gives 120.
		/// </summary>
		private int pvCalcObjectWidth(Label	HeaderLabel, int MinWidth)
		{
			if(HeaderLabel.Width < MinWidth)
			{
				int h = HeaderLabel.Height;
				HeaderLabel.AutoSize = false;
				HeaderLabel.Size = new Size(MinWidth, h);
			}
			return HeaderLabel.Width;
		}

        /// <summary>
        /// Same widening, but returns the width left for the text box beside the button and its
        /// 1-pixel gap.
        /// </summary>
        private int pvCalcObjectWidth(Label HeaderLabel, Button ModifyButton, int MinWidth)
        {
            if (HeaderLabel.Width < MinWidth)
            {
                int h = HeaderLabel.Height;
                HeaderLabel.AutoSize = false;
                HeaderLabel.Size = new Size(MinWidth, h);
            }
            return (HeaderLabel.Width - ModifyButton.Width - 1);
        }
        /// <summary>
        /// Inline wins; otherwise the first checked of program (2), process data (3) and
        /// calibration (4) is stored, and with none checked the setting becomes 1 with the dropdown
        /// text as module name, or "Module1" if it is empty. The inline case leaves
        /// SyncToModuleSetting as it was; storage type is stored in every case.
        /// </summary>
        private void pvUpdateSyncSettingsToStationExpression()
		{
			if(m_SyncAsInline.Checked)
			{
				GenericDataDescription.SyncAsInline = true;
			}
			else
			{
				GenericDataDescription.SyncAsInline = false;
				if(m_SyncToProgramModule.Checked)
				{
					GenericDataDescription.SyncToModuleSetting = 2;
				}
				else
				{
					if(m_SyncToProcDataModule.Checked)
					{
						GenericDataDescription.SyncToModuleSetting = 3;
					}
					else
					{
						if(m_SyncToCalibModule.Checked)
						{
							GenericDataDescription.SyncToModuleSetting = 4;
						}
						else
						{
							GenericDataDescription.SyncToModuleSetting = 1;
					
							if(m_SyncToModule.Text.Length > 0)
							{						
								GenericDataDescription.ModuleName = m_SyncToModule.Text;
							}
							else
							{
								GenericDataDescription.ModuleName = "Module1";
							}						
						}
					}
				}
			}
			GenericDataDescription.RapidStorageType = m_VariableType.SelectedIndex;
		}

		/// <summary>
		/// Walks every grid control and copies each TextBox or ComboBox value into the station
		/// component named by its Tag; labels and buttons are skipped. Numeric text that is empty,
		/// "+" or "-" is not stored and turns the control red instead. The result comes from
		/// pvEnableOK, so a red control from this pass or from earlier validation makes it false.
		/// </summary>
		private bool pvUpdateDataValueToStationExpression()
		{
			for(int i=0; i < m_DataComponentList.Controls.Count; i++)
			{
				
				if(m_DataComponentList.Controls[i] is TextBox)
				{
					TextBox	txtBox = (TextBox)m_DataComponentList.Controls[i];
					int	index = (int)txtBox.Tag;

					PpRapidDataComponent dcS = _stationDataExpressionEditor.GetDataComponent(index);

                    if (dcS.IsString)
                    {
                        // String values are stored quoted via RapidStringValue, so the text box
                        // content becomes a valid RAPID string value.
                        dcS.ComponentValue = ppSupport.PpHelper.RapidStringValue(txtBox.Text, true);
                    }
                    else
                    {
                        if (pvIsPlussMinusOrEmpty(txtBox.Text))
                        {
                            txtBox.BackColor = Color.Red;
                        }
                        else
                        {
                            dcS.ComponentValue = txtBox.Text;
                        }
                    }
				}
			
				if(m_DataComponentList.Controls[i] is ComboBox)
				{
					ComboBox	cmbBox = (ComboBox)m_DataComponentList.Controls[i];
					int  index = (int)cmbBox.Tag;

					PpRapidDataComponent dcS = _stationDataExpressionEditor.GetDataComponent(index);

					// Fixed lists: string lists already hold quoted names, so the text is stored
					// as is; other fixed lists store the Value of the selected
					// PpRapidDataSelectionItem.
					if(cmbBox.DropDownStyle == ComboBoxStyle.DropDownList)
					{
						if(dcS.IsString)
						{
							dcS.ComponentValue = cmbBox.Text;
						}
						else
						{
							PpRapidDataSelectionItem item = (PpRapidDataSelectionItem)cmbBox.SelectedItem;
							dcS.ComponentValue = item.Value;
						}
					}
					else
					{
						// An editable combo still showing its selected item's text stores that
						// item's Value; text typed over it is stored quoted for strings or trimmed
						// for numbers.
						if(cmbBox.SelectedItem != null)
						{
							PpRapidDataSelectionItem item = (PpRapidDataSelectionItem)cmbBox.SelectedItem;
							
							if(item.ToString() == cmbBox.Text)
							{
								dcS.ComponentValue = item.Value;
							}
							else
							{
								if(dcS.IsString)
								{
									dcS.ComponentValue = ppSupport.PpHelper.RapidStringValue(cmbBox.Text, true);
								}
								else
								{
                                    if(pvIsPlussMinusOrEmpty(cmbBox.Text))
                                    {
                                        cmbBox.BackColor = Color.Red;
                                    }
                                    else
                                    {
                                        dcS.ComponentValue = cmbBox.Text.Trim();
                                    }
								}
							}
						}
						else
						{
							if(dcS.IsString)
							{
								dcS.ComponentValue = ppSupport.PpHelper.RapidStringValue(cmbBox.Text, true);
							}
							else
							{
                                if(pvIsPlussMinusOrEmpty(cmbBox.Text))
                                {
                                    cmbBox.BackColor = Color.Red;
                                }
                                else
                                {
                                    dcS.ComponentValue = cmbBox.Text.Trim();
                                }
							}
						}
					}
				}
			}
			return pvEnableOK();
		}

		/// <summary>
		/// Shows controller values. If controller labels exist, each is refreshed from the
		/// controller editor by its Tag; otherwise labels are created under the station control at
		/// the same position i, and the row caption is made visible. Returns pvEnableOK.
		/// </summary>
		private bool pvUpdateVCExpressionToUIValue()
		{
			if(_controllerDataControlList.Count > 0)
			{
				for(int i=0; i < _controllerDataControlList.Count; i++)
				{
					Label	label = (Label)_controllerDataControlList[i];
					int	index = (int)_controllerDataControlList[i].Tag;
					PpRapidDataComponent dc = _controllerDataExpressionEditor.GetDataComponent(index);
					label.Text = dc.ToString();
				}
			}
			else
			{
				if(_controllerDataExpressionEditor != null)
				{
					for(int i=0; i < _controllerDataExpressionEditor.ComponentCount; i++)
					{
						PpRapidDataComponent dcC = _controllerDataExpressionEditor.GetDataComponent(i);

						if(dcC !=null)
						{
							Control			s_Control = _stationDataControlList[i];
							Label			s_HeaderLabel = _stationDataNameControlList[i];
							Label			c_ValueLabel = new Label();

							c_ValueLabel.AutoSize = false;
							c_ValueLabel.Size = s_HeaderLabel.Size;
							c_ValueLabel.BorderStyle = BorderStyle.FixedSingle;
							c_ValueLabel.Location = new Point(s_Control.Left, s_Control.Bottom);
							c_ValueLabel.TextAlign = s_HeaderLabel.TextAlign;
							c_ValueLabel.Text = dcC.ToString();
							c_ValueLabel.Tag = i;

							_controllerDataControlList.Add(c_ValueLabel);
							m_DataComponentList.Controls.Add(c_ValueLabel);
						}
					}
					m_lbControllerData.Visible = true;
				}
			}
			return pvEnableOK();
		}
		
		/// <summary>
		/// A new selection is always a valid choice, so this clears only this combo's red mark
		/// before recomputing OK.
		/// </summary>
		private void cmbBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!_blockEventFlag)
			{
				ComboBox cmbBox = (ComboBox)sender;
				cmbBox.BackColor = SystemColors.Window;	// BackColor is red if invalid string
				m_OK.Enabled = pvEnableOK();
			}
		}
		/// <summary>
		/// Typed text that still matches the selected item's text needs no check; any other text is
		/// validated as NUM. A failed check opens a message box from pvEnteredNumIsValid on that
		/// keystroke and marks the combo red.
		/// </summary>
		private void cmbBox_TextChangedNum(object sender, System.EventArgs e)
		{
			if(!_blockEventFlag)
			{
				ComboBox		cmbBox = (ComboBox)sender;
				int				index = (int)cmbBox.Tag;
				PpRapidDataComponent	dataComponent = _stationDataExpressionEditor.GetDataComponent(index);

				if (cmbBox.SelectedItem != null)
				{
					if(((PpRapidDataSelectionItem)cmbBox.SelectedItem).ToString() != cmbBox.Text)
					{
						if(pvEnteredNumIsValid(cmbBox.Text, dataComponent))
						{
							cmbBox.BackColor = SystemColors.Window;
						}
						else
						{
							cmbBox.BackColor = Color.Red;
						}
					}
				}
				else
				{
					if(pvEnteredNumIsValid(cmbBox.Text, dataComponent))
					{
						cmbBox.BackColor = SystemColors.Window;
					}
					else
					{
						cmbBox.BackColor = Color.Red;
					}
				}
				m_OK.Enabled = pvEnableOK();
			}
		}
		/// <summary>
		/// Same flow as cmbBox_TextChangedNum, validated with pvEnteredIntIsValid.
		/// </summary>
		private void cmbBox_TextChangedInt(object sender, System.EventArgs e)
		{
			if(!_blockEventFlag)
			{
				ComboBox		cmbBox = (ComboBox)sender;
				int				index = (int)cmbBox.Tag;
				PpRapidDataComponent	dataComponent = _stationDataExpressionEditor.GetDataComponent(index);

				if (cmbBox.SelectedItem != null)
				{
					if(((PpRapidDataSelectionItem)cmbBox.SelectedItem).ToString() != cmbBox.Text)
					{
						if(pvEnteredIntIsValid(cmbBox.Text, dataComponent))
						{
							cmbBox.BackColor = SystemColors.Window;
						}
						else
						{
							cmbBox.BackColor = Color.Red;
						}
					}
				}
				else
				{
					if(pvEnteredIntIsValid(cmbBox.Text, dataComponent))
					{
						cmbBox.BackColor = SystemColors.Window;
					}
					else
					{
						cmbBox.BackColor = Color.Red;
					}
				}
				m_OK.Enabled = pvEnableOK();
			}
		}
		/// <summary>
		/// Checks the length without the double quotes against MaxStringLength; with a maximum of
		/// 16, a 17-character value turns the box red and shows a message.
		/// </summary>
		private void txtBox_TextChanged(object sender, System.EventArgs e)
		{
			if(!_blockEventFlag)
			{
				TextBox	txtBox = (TextBox)sender;
				int	index = (int)txtBox.Tag;
				PpRapidDataComponent		dataComponent = _stationDataExpressionEditor.GetDataComponent(index);

				if(ppSupport.PpHelper.RemoveDoubleQuotes(txtBox.Text).Length > dataComponent.StringDataDescriptor.MaxStringLength)
				{
					MessageBox.Show(ResManager.GetString("MSG_StringTooLong") + ": " + dataComponent.StringDataDescriptor.MaxStringLength.ToString(),
						InterfaceHelper.TextApplicationName + ResManager.GetString("MSG_InvalidInput"), MessageBoxButtons.OK, MessageBoxIcon.Hand);

					txtBox.BackColor = Color.Red;
				}
				else
				{
					txtBox.BackColor = SystemColors.Window;
				}
				m_OK.Enabled = pvEnableOK();
			}
		}
		/// <summary>
		/// Disables the form and blocks events while the file dialog is open. The chosen file's
		/// name alone, quoted, goes into the text box found via the button's Tag; because events
		/// are blocked then, txtBox_TextChanged does not length-check it. A file outside the
		/// controller's image directories is copied into HOME under the controller base directory.
		/// </summary>
		private void selectImageButton_Click(object sender, System.EventArgs e)
		{
            if (!_blockEventFlag)
            {
                this.Enabled = false;
                _blockEventFlag = true;
				// Refreshes the directory list before it is used for both the places list and the
				// copy decision.
				_lgController.UpdateVcImageFileDirectoryList();

				Button selButton = (Button)sender;

				ProcessPac.Common.ShellOpenFileDialog fDialog = new ProcessPac.Common.ShellOpenFileDialog();

				fDialog.Title = "Select Image File";
                string ctrlImageDirectory = Path.Combine(_lgController.BaseDirectory, "HOME");
                fDialog.InitialDirectory = ctrlImageDirectory;

				fDialog.SetFilter("Image Files(*.BMP;*.JPG;*.GIF)|*.BMP;*.JPG;*.GIF");

				// Places are the controller image directories marked ShowInList, followed always
				// by the user project directory.
				List<string> places = new List<string>(5);
				if (_lgController.VcImageFileDirectoryList.Count > 0)
				{
					for (int i = 0; i < _lgController.VcImageFileDirectoryList.Count; i++)
					{
                        ProcessPac.ObjectLogic.PpVcImageFileDirectory pvObj = _lgController.VcImageFileDirectoryList[i];
						if (pvObj.ShowInList)	
						{
							places.Add(pvObj.Path);
						}
					}
				}
				places.Add(ProcessPac.Common.AppConfiguration.UserProjectDirectory);

                fDialog.SetPlaces(places.ToArray());

				if (fDialog.ShowDialog() == DialogResult.OK)
				{
					string selectedWorkDirectory = fDialog.FileName;

                    int index = (int)selButton.Tag;
                    TextBox t = (TextBox)m_DataComponentList.Controls[index];
					t.Text = ppSupport.PpHelper.RapidStringValue(Path.GetFileName(selectedWorkDirectory), true);

                    string selectDir = Path.GetDirectoryName(selectedWorkDirectory);

                    if(!_lgController.PathInVcImageFileDirectoryList(selectDir))
					{
                        // For a file chosen as a.bmp, the target is the base directory followed by
                        // \HOME\a.bmp.
                        string destFile = _lgController.BaseDirectory + @"\HOME\" + Path.GetFileName(selectedWorkDirectory);
                        pvCopyFileIfNotPresent(selectedWorkDirectory, destFile);
					}
				}

                m_OK.Enabled = pvEnableOK();
                _blockEventFlag = false;
                this.Enabled = true;
            }
        }
        /// <summary>
        /// An existing target file is left as it is; any exception from the check or copy is logged
        /// as a warning with the source path and not rethrown.
        /// </summary>
        private void pvCopyFileIfNotPresent(string From, string To)
		{
			try
			{
				if(!File.Exists(To))
				{
					File.Copy(From, To);
				}
			}
			catch
			{
				MainClass.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("OUTPUT_FailedToCopyFile"), From);
			}
        }
        /// <summary>
        /// Validates a plain NUM text box on each change, marking it red on failure and recomputing
        /// OK.
        /// </summary>
        private void txtBox_TextChangedNum(object sender, System.EventArgs e)
		{
			if(!_blockEventFlag)
			{
				TextBox		txtBox = (TextBox)sender;
				int			index = (int)txtBox.Tag;
				PpRapidDataComponent		dataComponent = _stationDataExpressionEditor.GetDataComponent(index);

				if(pvEnteredNumIsValid(txtBox.Text, dataComponent))
				{
					txtBox.BackColor = SystemColors.Window;
				}
				else
				{
					txtBox.BackColor = Color.Red;
				}
				m_OK.Enabled = pvEnableOK();
			}
		}
		/// <summary>
		/// Empty text, "+" and "-" count as valid so partial input does not raise messages while
		/// typing. Other text is parsed as float with the invariant culture, so "." is the decimal
		/// point, then checked against the enabled limits, where values equal to Min or Max pass.
		/// Text that does not parse, such as "abc", shows a message and returns false.
		/// </summary>
		private bool pvEnteredNumIsValid(string EnteredText, PpRapidDataComponent DataComponent)
		{
			if(pvIsPlussMinusOrEmpty(EnteredText)) return true;

			try
			{
				float value = System.Single.Parse(EnteredText, System.Globalization.CultureInfo.InvariantCulture);
				if(DataComponent.NumDataDescriptor.Limits.Enabled)
				{
					if(value > DataComponent.NumDataDescriptor.Limits.Max)
					{
						MessageBox.Show(ResManager.GetString("MSG_ValueMoreThanMaxLimit") + ": " + DataComponent.NumDataDescriptor.Limits.Max.ToString (),
							InterfaceHelper.TextApplicationName + ResManager.GetString("MSG_InvalidInput"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return false;
					}
					if(value < DataComponent.NumDataDescriptor.Limits.Min)
					{
						MessageBox.Show(ResManager.GetString("MSG_ValueLessThanMinLimit") + ": " + DataComponent.NumDataDescriptor.Limits.Min.ToString (),
							InterfaceHelper.TextApplicationName + ResManager.GetString("MSG_InvalidInput"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return false;
					}
				}
			}
			catch
			{
				MessageBox.Show(ResManager.GetString("MSG_MustBeANumber"), InterfaceHelper.TextApplicationName + ResManager.GetString("MSG_InvalidInput"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same flow as txtBox_TextChangedNum, validated as an integer.
		/// </summary>
		private void txtBox_TextChangedInt(object sender, System.EventArgs e)
		{
			if(!_blockEventFlag)
			{
				TextBox		txtBox = (TextBox)sender;
				int			index = (int)txtBox.Tag;
				PpRapidDataComponent		dataComponent = _stationDataExpressionEditor.GetDataComponent(index);

				if(pvEnteredIntIsValid(txtBox.Text, dataComponent))
				{
					txtBox.BackColor = SystemColors.Window;
				}
				else
				{
					txtBox.BackColor = Color.Red;
				}
				m_OK.Enabled = pvEnableOK();
			}
		}

		/// <summary>
		/// Convert.ToInt32 parses with the current culture and throws on fractions such as "2.5" or
		/// on values beyond the int range; both land in the catch and show the must-be-a-number
		/// message.
		/// </summary>
		private bool pvEnteredIntIsValid(string EnteredText, PpRapidDataComponent DataComponent)
		{
			if(pvIsPlussMinusOrEmpty(EnteredText)) return true;

			try
			{
				int value = System.Convert.ToInt32(EnteredText);
				if(DataComponent.NumDataDescriptor.Limits.Enabled)
				{
					if(value > DataComponent.NumDataDescriptor.Limits.Max)
					{
						MessageBox.Show("Value > Max, Limit: " + DataComponent.NumDataDescriptor.Limits.Max.ToString (),
							InterfaceHelper.TextApplicationName + ResManager.GetString("MSG_InvalidInput"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return false;
					}
					if(value < DataComponent.NumDataDescriptor.Limits.Min)
					{
						MessageBox.Show("Value < Min, Limit: " + DataComponent.NumDataDescriptor.Limits.Min.ToString (),
							InterfaceHelper.TextApplicationName + ResManager.GetString("MSG_InvalidInput"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return false;
					}
				}
			}
			catch
			{
				MessageBox.Show("Must be a number", InterfaceHelper.TextApplicationName + ResManager.GetString("MSG_InvalidInput"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Trims first, so whitespace-only text counts as empty.
		/// </summary>
		private bool pvIsPlussMinusOrEmpty(string TextString)
		{
			string testString = TextString.Trim();
			if(testString.Length == 0) return true;
			if(testString == "-") return true;
			if(testString == "+") return true;
			return false;
		}
		/// <summary>
		/// A red background is the only invalid marker: OK is allowed exactly when no TextBox or
		/// ComboBox in the grid is red.
		/// </summary>
		private bool pvEnableOK()
		{
			for(int i=0; i < m_DataComponentList.Controls.Count; i++)
			{
				if(m_DataComponentList.Controls[i] is TextBox)
				{
					// text color is red if invalid string
					if(((TextBox)m_DataComponentList.Controls[i]).BackColor == Color.Red)	
					{
						return false;
					}
				}

				if(m_DataComponentList.Controls[i] is ComboBox)
				{
					// text color is red if invalid string
					if(((ComboBox)m_DataComponentList.Controls[i]).BackColor == Color.Red)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Lays out the fixed controls top-down from (4, 4) with localized text and tooltips, then
		/// places the grid right of the row captions and the buttons below it. The handlers are
		/// wired last, so they already exist when pvUpdateControl runs, where _blockEventFlag keeps
		/// them quiet.
		/// </summary>
		private void BuildControls(int InitWidth)
		{
			this.SuspendLayout();

			m_ToolTip.RemoveAll();

			this.Text = FormHeader;
			InterfaceHelper.FormSettings(this);

			// Raises the limit so the temporary 1000-pixel height is not clamped before the real
			// height is computed.
			this.MaximumSize = new Size(5000, 5000);

			Size = new Size(InitWidth, 1000);

			int				X = 4;		
			int				Y = 4;			
			

			// Sync To Program module
			if(GenericDataDescription.SyncAsInlineEnabled)
			{
				m_SyncAsInline.Visible = true;
				m_SyncAsInline.Location = new Point(X, Y);
				m_SyncAsInline.Text = ResManager.GetString("CHECK_SyncAsInlineData");

				Y += m_SyncAsInline.Height+4;
				m_ToolTip.SetToolTip(m_SyncAsInline, ResManager.GetString("Tooltip_SyncAsInlineData"));
			}
			else
			{
				m_SyncAsInline.Visible = false;
			}

			m_SyncToProgramModule.Location = new Point(X, Y);
			m_SyncToProgramModule.Text = ResManager.GetString("CHECK_SyncToProgramModule");

			Y += m_SyncToProgramModule.Height + 4;
			m_ToolTip.SetToolTip(m_SyncToProgramModule, ResManager.GetString("Tooltip_SyncToProgramModule"));

			m_SyncToProcDataModule.Location = new Point(X, Y);
			Y += m_SyncToProcDataModule.Height + 4;
			m_SyncToProcDataModule.Text = ResManager.GetString("CHECK_SyncToProcessDataModule");
			m_ToolTip.SetToolTip(m_SyncToProcDataModule, ResManager.GetString("Tooltip_SyncToProcessDataModule"));

			m_SyncToCalibModule.Location = new Point(X, Y);
			Y += m_SyncToCalibModule.Height + 4;
			m_SyncToCalibModule.Text = ResManager.GetString("CHECK_SyncToCalibrationDataModule");
			m_ToolTip.SetToolTip(m_SyncToCalibModule, ResManager.GetString("Tooltip_SyncToCalibrationDataModule"));

			m_lbSyncToModule.Location = new Point(X, Y);
			Y += m_lbSyncToModule.Height + 2;
			m_lbSyncToModule.Text = ResManager.GetString("Label_SyncToModule");

			m_SyncToModule.Location = new Point(X, Y);
			m_SyncToModule.Width = 200;
			Y += m_SyncToModule.Height + 4;
			m_ToolTip.SetToolTip(m_SyncToModule, ResManager.GetString("Tooltip_SyncToModule"));

			m_lbVariableType.Location = new Point(X, Y);
			Y += m_lbVariableType.Height + 2;
			m_lbVariableType.Text = ResManager.GetString("Label_VariableType");

			m_VariableType.Location = new Point(X, Y);
			m_VariableType.Width = 200;
			Y += m_VariableType.Height + 6;
			
			m_ToolTip.SetToolTip(m_VariableType, ResManager.GetString("Tooltip_VariableType"));

			m_lbExpression.Text = ResManager.GetString("Label_Expression");
			m_lbExpression.Location = new Point(X, Y);
			Y += m_lbExpression.Height + 4;

			m_lbStationData.Text = ResManager.GetString("Label_StationData");
			m_lbStationData.Size = new Size(80, 21);
			m_lbStationData.Location = new Point(X, Y + m_lbExpression.Height);
			m_ToolTip.SetToolTip(m_lbStationData, ResManager.GetString("Tooltip_StationData"));

			m_lbControllerData.Text = ResManager.GetString("Label_ControllerData");
			m_lbControllerData.Size = m_lbStationData.Size;
			m_lbControllerData.Location = new Point(X, m_lbStationData.Top + m_lbStationData.Height + 2);
			m_ToolTip.SetToolTip(m_lbControllerData, ResManager.GetString("Tooltip_ControllerData"));

			m_DataComponentList.Location = new Point(X + m_lbStationData.Width + 4, Y);
			m_lbExpression.Left =m_DataComponentList.Left;
			m_DataComponentList.Width = ClientSize.Width - m_DataComponentList.Left - X;
			// Room for three 21-pixel rows plus 30 pixels: 3 * 21 + 30 = 93 pixels.
			m_DataComponentList.Height = (m_lbStationData.Height * 3) + 30;
			m_DataComponentList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Y += m_DataComponentList.Height + 4;

			// define the buttons
			InterfaceHelper.DefineButton(this, m_Cancel, 4, -1);
			InterfaceHelper.DefineButton(this, m_OK, 256, -1);
			InterfaceHelper.DefineButton(this, m_UpdateToStnData, 1, -1);
			InterfaceHelper.DefineButton(this, m_SyncToVC, 1, -1);

			// Buttons run right to left from 12 pixels inside the right edge: Cancel, OK, up
			// arrow, down arrow, each 4 pixels apart.
			m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 12, Y);
			m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);
			m_UpdateToStnData.Text = "";
			m_UpdateToStnData.Width = 30;
			m_UpdateToStnData.Location = new Point(m_OK.Left - m_UpdateToStnData.Width - 4, m_OK.Top);
			m_ToolTip.SetToolTip(m_UpdateToStnData, ResManager.GetString("Tooltip_UpdateStnData"));

			m_SyncToVC.Text = "";
			m_SyncToVC.Width = 30;
			m_SyncToVC.Location = new Point(m_UpdateToStnData.Left - m_SyncToVC.Width - 4, m_OK.Top);
			m_ToolTip.SetToolTip(m_SyncToVC, ResManager.GetString("Tooltip_UpdateVCData"));

			// Shrinks the client height to end just below the buttons.
			ClientSize = new Size (ClientSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);

			// Minimum and maximum height both equal the current height, so only the width can
			// change, between 250 pixels (200 + 50) and 2000.
			this.MinimumSize = new Size(m_VariableType.Width + 50, this.Height);
			this.MaximumSize = new Size(2000, this.Height);
			
			Location = ppSupport.PpHelper.AdjustedFormStartLocation(StartLocation.X, StartLocation.Y, this.Width, this.Height, true);

			m_SyncAsInline.CheckedChanged += new EventHandler(m_SyncAsInline_CheckedChanged);
			m_SyncToProgramModule.CheckedChanged += new EventHandler(m_SyncToProgramModule_CheckedChanged);
			m_SyncToProcDataModule.CheckedChanged += new EventHandler(m_SyncToProcDataModule_CheckedChanged);
			m_SyncToCalibModule.CheckedChanged += new EventHandler(m_SyncToCalibModule_CheckedChanged);
			m_VariableType.SelectedIndexChanged += new EventHandler(m_VariableType_SelectedIndexChanged);
			m_SyncToModule.TextChanged += new EventHandler(m_SyncToModule_TextChanged);

			this.BackColor = Color.White;
			m_DataComponentList.BackColor = Color.White;

			this.ResumeLayout(true);
		}

		#endregion

		/// <summary>
		/// Any module name change enables OK without validation.
		/// </summary>
		private void m_SyncToModule_TextChanged(object sender, System.EventArgs e)
		{
			if(!_blockEventFlag)
			{
				m_OK.Enabled = true;
			}
		}

		/// <summary>
		/// A storage type change likewise enables OK without validation.
		/// </summary>
		private void m_VariableType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!_blockEventFlag)
			{
				m_OK.Enabled = true;
			}
		}


		/// <summary>
		/// Checking inline clears the other boxes, disables the dropdown and writes setting 1 to
		/// the description at once. Unchecking rebuilds the boxes from the stored setting, which
		/// after a check is 1, so the dropdown returns enabled with the module name. The flag stops
		/// the programmatic box changes from running their own handlers.
		/// </summary>
		private void m_SyncAsInline_CheckedChanged(object sender, EventArgs e)
		{
			if(!_blockEventFlag)
			{
				_blockEventFlag = true;
				m_OK.Enabled = true;
				if(m_SyncAsInline.Checked)
				{
					m_SyncToProgramModule.Checked = false;
					m_SyncToProcDataModule.Checked = false;
					m_SyncToCalibModule.Checked = false;
					m_SyncToModule.Enabled = false;
					m_SyncToModule.Text = GenericDataDescription.ModuleName;
					GenericDataDescription.SyncToModuleSetting = 1;
				}
				else
				{
					pvSetSyncToSettingControls();
				}
				_blockEventFlag = false;
			}
		}

		/// <summary>
		/// Checking sets setting 3 and clears the other boxes; unchecking falls back to a named
		/// module (setting 1) with the description's module name. The flag keeps the cleared boxes'
		/// handlers from also resetting the setting to 1.
		/// </summary>
		private void m_SyncToProcDataModule_CheckedChanged(object sender, EventArgs e)
		{
			if(!_blockEventFlag)
			{
				_blockEventFlag = true;
				m_OK.Enabled = true;

				if(m_SyncToProcDataModule.Checked)
				{
					m_SyncAsInline.Checked = false;
					m_SyncToProgramModule.Checked = false;
					m_SyncToCalibModule.Checked = false;
					m_SyncToModule.Enabled = false;
					m_SyncToModule.Text = string.Empty;
					GenericDataDescription.SyncToModuleSetting = 3;
				}
				else
				{
					m_SyncToModule.Enabled = true;
					m_SyncToModule.Text = GenericDataDescription.ModuleName;
					GenericDataDescription.SyncToModuleSetting = 1;
				}
				_blockEventFlag = false;
			}
		}

		/// <summary>
		/// Same pattern as the process data box, with setting 2.
		/// </summary>
		private void m_SyncToProgramModule_CheckedChanged(object sender, EventArgs e)
		{
			if(!_blockEventFlag)
			{
				_blockEventFlag = true;
				m_OK.Enabled = true;
				if(m_SyncToProgramModule.Checked)
				{
					m_SyncAsInline.Checked = false;
					m_SyncToProcDataModule.Checked = false;
					m_SyncToCalibModule.Checked = false;
					m_SyncToModule.Enabled = false;
					m_SyncToModule.Text = string.Empty;
					GenericDataDescription.SyncToModuleSetting = 2;
				}
				else
				{
					m_SyncToModule.Enabled = true;
					m_SyncToModule.Text = GenericDataDescription.ModuleName;
					GenericDataDescription.SyncToModuleSetting = 1;
				}
				_blockEventFlag = false;
			}
		}
		/// <summary>
		/// Same pattern as the process data box, with setting 4.
		/// </summary>
		private void m_SyncToCalibModule_CheckedChanged(object sender, EventArgs e)
		{
			if(!_blockEventFlag)
			{
				_blockEventFlag = true;
				m_OK.Enabled = true;
				if(m_SyncToCalibModule.Checked)
				{
					m_SyncAsInline.Checked = false;
					m_SyncToProgramModule.Checked = false;
					m_SyncToProcDataModule.Checked = false;
					m_SyncToModule.Enabled = false;
					m_SyncToModule.Text = string.Empty;
					GenericDataDescription.SyncToModuleSetting = 4;
				}
				else
				{
					m_SyncToModule.Enabled = true;
					m_SyncToModule.Text = GenericDataDescription.ModuleName;
					GenericDataDescription.SyncToModuleSetting = 1;
				}
				_blockEventFlag = false;
			}
		}

		/// <summary>
		/// Sync settings are written first, so the description changes even if value validation
		/// then fails. With valid values the callback may rewrite the expression or reject it with
		/// null, which disables OK and keeps the dialog open; otherwise the base handler runs.
		/// Invalid values show a message and disable OK.
		/// </summary>
		public override void m_OK_Click(object sender, EventArgs e)
		{
			pvUpdateSyncSettingsToStationExpression();
			if(pvUpdateDataValueToStationExpression())
			{
				if(this.DataValidAdjustCallBack!=null)
				{
					string expr = this.DataValidAdjustCallBack(this._stationDataExpressionEditor.Expression,AxisType);
					if(expr == null)
					{
						m_OK.Enabled = false;
						return;
					}
					else
					{
						GenericDataDescription.Expression = expr;
					}
				}
				else
				{
					GenericDataDescription.Expression = _stationDataExpressionEditor.Expression;
				}
				
				base.m_OK_Click(sender, e);
			}
			else
			{
				MessageBox.Show(ResManager.GetString("MSG_OneOrMoreItemsAreInvalid"), InterfaceHelper.TextApplicationName + ResManager.GetString("MSG_InvalidInput"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				m_OK.Enabled = false;
			}
		}

		/// <summary>
		/// Copies controller values into the station editors with events blocked, so no validation
		/// runs and existing red marks stay; OK is enabled. The station editor itself is updated
		/// only on OK or the down-arrow button.
		/// </summary>
		private void m_UpdateStnData_Click(object sender, EventArgs e)
		{
			if(_controllerDataExpressionEditor !=null)
			{
				_blockEventFlag = true;
				m_OK.Enabled = true;

				for(int i=0; i < m_DataComponentList.Controls.Count; i++)
				{
				
					if(m_DataComponentList.Controls[i] is TextBox)
					{
						TextBox	txtBox = (TextBox)m_DataComponentList.Controls[i];
						int	index = (int)txtBox.Tag;

						PpRapidDataComponent dcS = _controllerDataExpressionEditor.GetDataComponent(index);
						// Text boxes take the raw controller value, including quotes for strings.
						txtBox.Text = dcS.ComponentValue;
					}
			
					else if(m_DataComponentList.Controls[i] is ComboBox)
					{
						ComboBox	cmbBox = (ComboBox)m_DataComponentList.Controls[i];
						int  index = (int)cmbBox.Tag;

						PpRapidDataComponent dc_ = _stationDataExpressionEditor.GetDataComponent(index);
						PpRapidDataComponent dcc = _controllerDataExpressionEditor.GetDataComponent(index);

						if(dc_.IsBool)
						{
							if(dcc.ComponentValue == "FALSE")
								cmbBox.SelectedIndex = 0;
							else
								cmbBox.SelectedIndex = 1;
						}
						else if(dc_.IsString)
						{
							bool	found = false;									
							for(int ix=0; ix < cmbBox.Items.Count; ix++)
							{
								// The exact comparison works because list items and controller
								// string values are both quoted; a value not in the list is
								// appended and selected.
								if((string)cmbBox.Items[ix] == dcc.ComponentValue)
								{
									cmbBox.SelectedIndex = ix;
									found = true;
									break;
								}
							}
							if(!found)
							{
								cmbBox.Items.Add(dcc.ComponentValue);
								cmbBox.SelectedIndex = cmbBox.Items.Count - 1;
							}
						}
						else
						{
							if(dc_.NumDataDescriptor.Enumerations.UseEnumerationsOnly)
							{
								// Numeric combos pick the matching enumeration index; free-entry
								// combos show the raw value when no item matches.
								cmbBox.SelectedIndex = dc_.NumDataDescriptor.Enumerations.GetCurrentIndex(dcc.ComponentValue, out _);
							}
							else
							{
								
								int	index_ = dc_.NumDataDescriptor.Enumerations.GetCurrentIndex(dcc.ComponentValue, out var found);
								if (found)
								{
									cmbBox.SelectedIndex = index_;
								}
								else
								{
									cmbBox.Text = dcc.ComponentValue;
								}
							}
						}
					}
				}
				_blockEventFlag = false;
			}
		}


		/// <summary>
		/// Stores sync settings and, when values pass, the (possibly adjusted) expression, as OK
		/// does; a null from the callback returns before anything is pushed. It then updates the
		/// task's declaration from the description, syncs it to the virtual controller, and
		/// re-reads it to rebuild the controller editor and row.
		/// </summary>
		private void m_SyncToVC_Click(object sender, EventArgs e)
		{
			pvUpdateSyncSettingsToStationExpression();
			
			if(pvUpdateDataValueToStationExpression())
			{
				if(DataValidAdjustCallBack != null)
				{
					string expr = DataValidAdjustCallBack.Invoke(_stationDataExpressionEditor.Expression, AxisType);

					if(expr == null)
					{
						m_OK.Enabled = false;
						return;
					}
					else
					{
						GenericDataDescription.Expression = expr;
					}
				}
				else
				{
					GenericDataDescription.Expression = _stationDataExpressionEditor.Expression;
				}
			}
			// Nothing is pushed when no declaration exists in the task for this data type and
			// name.
			ProcessPac.ObjectLogic.LgGenericDataDeclaration	genericData = new ProcessPac.ObjectLogic.LgGenericDataDeclaration(_lgTask.Task, GenericDataDescription.DataType, GenericDataDescription.DataName);

			if(genericData.GenericDataDeclaration != null)
			{
				genericData.Update(GenericDataDescription);
				genericData.SyncDataToVc();

				ProcessPac.ObjectLogic.PpGenericDataDescription DataDescription = MainClass.myVc.GetGenericDatasInTask(_lgTask.Task, GenericDataDescription.DataType, GenericDataDescription.DataName);

				if(DataDescription != null)
				{
					_controllerDataExpressionEditor = new PpRapidExpressionEditor(DataDescription.DataName, DataDescription.DataType, DataDescription.Expression);
					pvUpdateVCExpressionToUIValue();

					// The controller now holds data, so the up-arrow button follows whether the
					// data may be modified.
					m_UpdateToStnData.Enabled = GenericDataDescription.CanBeModifed;
				}
			}
		}
	}
}
