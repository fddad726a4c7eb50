using System;
using System.Drawing;
using System.Windows.Forms;
using ProcessPac.ppUserControls;

namespace ProcessPac.PathViews.UserControls.Edit
{
	public partial class ucOptimizeTargets : CommonUCInterface
	{
		private bool _FormInitialized;
		private bool _AxesValuesAlreadyRead;
		private ABB.Robotics.RobotStudio.Stations.ExternalAxisValues _ExtAxValuesFirst;
		private ABB.Robotics.RobotStudio.Stations.ExternalAxisValues _ExtAxValuesLast;

		/// <summary>
		/// Configure the ppOptimizeFor User Control
		/// </summary>
		public ucOptimizeTargets()
		{
			UserControlHeader = ResManager.GetString("PathView_Edit") + " "+  ResManager.GetString("PathView_Optimize_SelectedTargets") ;
			UserControlType = eUserControlType.EditTarget;
			InitializeComponent();
			BuildControl();
		}

	
		public override void ActivateControl(PathItemLists ItemLists)
		{
			base.ActivateControl(ItemLists);
			_AxesValuesAlreadyRead = false;

			ppUserControls.PathItem item = _itemLists.ActiveView.ActivePathItem;

			EnableControls();

			m_rbSpinXToRobotBase.Enabled = false;
			m_rbSetXtoSelected.Enabled = false;
			m_rbSetOriToSelected.Enabled = false;
			m_rbInterpolateTargets.Enabled = false;
			m_rbInterpolateExtAxes.Enabled = false;
			m_rbInterpolateRobotWrist.Enabled = false;
			m_rbMinimizeAxesMove.Enabled = false;
			m_rbPivotToolX.Enabled = false;

			if (_itemLists.ActiveView.RangeSelected)
			{
				m_rbSpinXToRobotBase.Enabled = true;
				m_rbSetXtoSelected.Enabled = true;
				m_rbSetOriToSelected.Enabled = true;
				m_rbInterpolateTargets.Enabled = true;
				m_rbInterpolateExtAxes.Enabled = true;
				m_rbInterpolateRobotWrist.Enabled = true;
				m_rbMinimizeAxesMove.Enabled = true;
				m_rbPivotToolX.Enabled = true;
			}
			else if (item.ItemType == (int)PathItem.eType.JointTarget)
			{
				m_rbSpinXToRobotBase.Enabled = true;
				m_rbPivotToolX.Enabled = true;
			}

			SetControlVisibility();
		}

		public override void DeactivateControl()
		{
			base.DeactivateControl();
			DisableControls();
		}

		private void EnableControls()
		{
			m_rbSpinXToRobotBase.Enabled = true;
			m_rbSetXtoSelected.Enabled = true; 
			m_rbSetOriToSelected.Enabled = true; 
			m_rbInterpolateTargets.Enabled = true; 
			m_rbInterpolateExtAxes.Enabled = true; 
			m_rbInterpolateRobotWrist.Enabled = true; 
			m_rbMinimizeAxesMove.Enabled = true; 
			m_rbPivotToolX.Enabled = true; 

			m_grOptimizeOperation.Enabled = true;
			m_grInterpolateTargets.Enabled = true;
			m_grMinimizeAxesMove.Enabled = true;
			m_grPivotToolX.Enabled = true;
			m_grShowOptimizeInfo.Enabled = true;
		}

		private void DisableControls()
		{
			m_rbSpinXToRobotBase.Enabled = false;
			m_rbSetXtoSelected.Enabled = false;
			m_rbSetOriToSelected.Enabled = false;
			m_rbInterpolateTargets.Enabled = false;
			m_rbInterpolateExtAxes.Enabled = false;
			m_rbInterpolateRobotWrist.Enabled = false;
			m_rbMinimizeAxesMove.Enabled = false;
			m_rbPivotToolX.Enabled = false;

			m_grOptimizeOperation.Enabled = false;
			m_grInterpolateTargets.Enabled = false;
			m_grMinimizeAxesMove.Enabled = false;
			m_grPivotToolX.Enabled = false;
			m_grShowOptimizeInfo.Enabled = false;
		}

		private void BuildControl()
		{
			m_grOptimizeOperation.Text = ResManager.GetString("OptimizeTargets_Options");

			m_rbSpinXToRobotBase.Text = ResManager.GetString("OptimizeTargets_Spin_X_To_RobotBase");
			m_ToolTip.SetToolTip(this.m_rbSpinXToRobotBase, ResManager.GetString("Tooltip_OptimizeTargets_Spin_X_To_RobotBase") );

			m_rbSetXtoSelected.Text = ResManager.GetString("OptimizeTargets_Copy_X_From_Selected");
			m_ToolTip.SetToolTip(this.m_rbSetXtoSelected, ResManager.GetString("Tooltip_OptimizeTargets_Copy_X_From_Selected"));
		
			m_rbSetOriToSelected.Text = ResManager.GetString("OptimizeTargets_Copy_Ori_From_Selected");
			m_ToolTip.SetToolTip(this.m_rbSetOriToSelected, ResManager.GetString("Tooltip_OptimizeTargets_Copy_Ori_From_Selected"));
		
			m_rbInterpolateTargets.Text = ResManager.GetString("OptimizeTargets_Interpolate_Targets");
			m_ToolTip.SetToolTip(this.m_rbInterpolateTargets, ResManager.GetString("Tooltip_OptimizeTargets_Interpolate_Targets"));

			m_InterpolateInWorld_ZFixed.Text = ResManager.GetString("OptimizeTargets_Interpolate_Targets_World");
			m_InterpolateInObject_ZFixed.Text = ResManager.GetString("OptimizeTargets_Interpolate_Targets_Object");
			m_InterpolateInRCS_AllAngles.Text = ResManager.GetString("OptimizeTargets_Interpolate_Targets_RCS_AllAxes");
			m_InterpolateInRCS_ZFixed.Text = ResManager.GetString("OptimizeTargets_Interpolate_Targets_RCS_ZFixed");

			m_ToolTip.SetToolTip(this.m_InterpolateInWorld_ZFixed, ResManager.GetString("Tooltip_OptimizeTargets_Interpolate_Targets_World"));
			m_ToolTip.SetToolTip(this.m_InterpolateInObject_ZFixed, ResManager.GetString("Tooltip_OptimizeTargets_Interpolate_Targets_Object"));
			m_ToolTip.SetToolTip(this.m_InterpolateInRCS_AllAngles, ResManager.GetString("Tooltip_OptimizeTargets_Interpolate_Targets_RCS_AllAxes"));
			m_ToolTip.SetToolTip(this.m_InterpolateInRCS_ZFixed, ResManager.GetString("Tooltip_OptimizeTargets_Interpolate_Targets_RCS_ZFixed"));

			m_rbInterpolateExtAxes.Text = ResManager.GetString("OptimizeTargets_Interpolate_ExternalAxes");
			m_ToolTip.SetToolTip(this.m_rbInterpolateExtAxes, ResManager.GetString("Tooltip_OptimizeTargets_Interpolate_ExternalAxes"));

			m_rbInterpolateRobotWrist.Text = ResManager.GetString("OptimizeTargets_Interpolate_RobotWrist");
			m_ToolTip.SetToolTip(this.m_rbInterpolateRobotWrist, ResManager.GetString("Tooltip_OptimizeTargets_Interpolate_RobotWrist"));

			m_rbMinimizeAxesMove.Text = ResManager.GetString("OptimizeTargets_Minimize_Axes_Move");
			_lbTestAngleStep.Text = ResManager.GetString("OptimizeTargets_Angle_Step");
			_lbNumberOfTests.Text = ResManager.GetString("OptimizeTargets_Angle_Step_Number");
			_lbJointAngle_Axis5_Min.Text = ResManager.GetString("OptimizeTargets_Axis5_Min_Angle");

			m_rbPivotToolX.Text = ResManager.GetString("OptimizeTargets_Pivot_ToolX");

			this.lbAxesWeights.Text = ResManager.GetString("OptimizeTargets_Weight_Axes_Label");
			int i = 1;
			this._lbWeightAx_1.Text = ResManager.GetString("OptimizeTargets_Weight_Axes") + " " + (i++).ToString();
			this._lbWeightAx_2.Text = ResManager.GetString("OptimizeTargets_Weight_Axes") + " " + (i++).ToString();
			this._lbWeightAx_3.Text = ResManager.GetString("OptimizeTargets_Weight_Axes") + " " + (i++).ToString();
			this._lbWeightAx_4.Text = ResManager.GetString("OptimizeTargets_Weight_Axes") + " " + (i++).ToString();
			this._lbWeightAx_5.Text = ResManager.GetString("OptimizeTargets_Weight_Axes") + " " + (i++).ToString();
			this._lbWeightAx_6.Text = ResManager.GetString("OptimizeTargets_Weight_Axes") + " " + (i++).ToString();
			this.m_cbAxis2_SetZero.Text = ResManager.GetString("OptimizeTargets_Set_Axis2_To_Zero");
			this.m_cbJointAngle_Axis5_Sign.Text = ResManager.GetString("OptimizeTargets_Check_Axis5_Sign_To_JointMoves");
			this.m_cbJointAngle_Axis5_Min.Text = ResManager.GetString("OptimizeTargets_Check_Axis5_MinAngle");

			this.m_ToolTip.SetToolTip(this.m_rbMinimizeAxesMove, ResManager.GetString("Tooltip_OptimizeTargets_Minimize_Axes_Move"));
			this.m_ToolTip.SetToolTip(this.m_TestAngleStep, ResManager.GetString("Tooltip_OptimizeTargets_Angle_Step"));
			this.m_ToolTip.SetToolTip(this.m_NumberOfTests, ResManager.GetString("Tooltip_OptimizeTargets_Angle_Step_Number"));
			this.m_ToolTip.SetToolTip(this.m_JointAngle_Axis5_Min, ResManager.GetString("Tooltip_OptimizeTargets_Axis5_Min_Angle"));
			i = 1;
			this.m_ToolTip.SetToolTip(this.m_WeightAx_1, ResManager.GetString("Tooltip_OptimizeTargets_Weight_Axes") + (i++).ToString());
			this.m_ToolTip.SetToolTip(this.m_WeightAx_2, ResManager.GetString("Tooltip_OptimizeTargets_Weight_Axes") + (i++).ToString());
			this.m_ToolTip.SetToolTip(this.m_WeightAx_3, ResManager.GetString("Tooltip_OptimizeTargets_Weight_Axes") + (i++).ToString());
			this.m_ToolTip.SetToolTip(this.m_WeightAx_4, ResManager.GetString("Tooltip_OptimizeTargets_Weight_Axes") + (i++).ToString());
			this.m_ToolTip.SetToolTip(this.m_WeightAx_5, ResManager.GetString("Tooltip_OptimizeTargets_Weight_Axes") + (i++).ToString());
			this.m_ToolTip.SetToolTip(this.m_WeightAx_6, ResManager.GetString("Tooltip_OptimizeTargets_Weight_Axes") + (i++).ToString());
			this.m_ToolTip.SetToolTip(this.m_cbAxis2_SetZero, ResManager.GetString("Tooltip_OptimizeTargets_Set_Axis2_To_Zero"));
			this.m_ToolTip.SetToolTip(this.m_cbJointAngle_Axis5_Sign, ResManager.GetString("Tooltip_OptimizeTargets_Check_Axis5_Sign_To_JointMoves"));
			this.m_ToolTip.SetToolTip(this.m_cbJointAngle_Axis5_Min, ResManager.GetString("Tooltip_OptimizeTargets_Check_Axis5_MinAngle"));

			this.m_ToolTip.SetToolTip(this.m_rbPivotToolX, ResManager.GetString("Tooltip_OptimizeTargets_OptimizeTargets_Pivot_ToolX")); 

			this._lbZAxisAngle.Text = ResManager.GetString("OptimizeTargets_Pivot_ToolX_AngleLabel");
			this.m_pivotAngleMin.LabelText = ResManager.GetString("OptimizeTargets_Pivot_ToolX_AngleMin");
			this.m_pivotAngleMax.LabelText = ResManager.GetString("OptimizeTargets_Pivot_ToolX_AngleMax");
			this.m_pivotAlignToolX.Text    = ResManager.GetString("OptimizeTargets_Pivot_ToolX_Align");

			this.m_ToolTip.SetToolTip(this.m_pivotAngleMin, ResManager.GetString("Tooltip_OptimizeTargets_Pivot_ToolX_AngleMin"));
			this.m_ToolTip.SetToolTip(this.m_pivotAngleMax, ResManager.GetString("Tooltip_OptimizeTargets_Pivot_ToolX_AngleMax"));
			this.m_ToolTip.SetToolTip(this.m_pivotAlignToolX, ResManager.GetString("Tooltip_OptimizeTargets_Pivot_ToolX_Align"));


			// Initial optimization parameters
			AxesWeight = new Double[6] { 0, 0, 0, 1, 1, 1 };
			NumberOfTests = 25.0;
			TestAngleStep = 1.00 * Math.PI / 180.0;
			JointAngle_Axis5_Min = 10.00 * Math.PI / 180.0;

			Point BaseLocation;
			BaseLocation = new Point(5, m_grOptimizeOperation.Bottom + 4);
			m_grMinimizeAxesMove.Location = BaseLocation;
			m_grInterpolateTargets.Location = BaseLocation;
			m_grPivotToolX.Location = BaseLocation;
			m_grShowOptimizeInfo.Location = BaseLocation;

			// Dynamic spacing
			m_Cancel.Location = new Point(this.ClientSize.Width - m_Cancel.Width - 12, m_grMinimizeAxesMove.Bottom + 4);
			m_Apply.Location = new Point(m_Cancel.Left - m_Apply.Width - 4, m_Cancel.Top);
			this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, m_Cancel.Bottom + InterfaceHelper.BottomBorder);

			// Delegate 
			InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, -1);
			InterfaceHelper.DefineButton(this, m_Apply, (int)eInterfaceButtonType.Apply, -1);

			SetControlVisibility();

			_FormInitialized = true;
		}

		#region Handle Control results

		public bool InterpolateInWorld_ZFixed
		{
			get
			{
				return m_InterpolateInWorld_ZFixed.Checked;
			}
		}

		public bool InterpolateInWorld_SpinRcsY
		{
			get
			{
				return m_InterpolateInWorld_SpinRcsY.Checked;
			}
		}


		public bool InterpolateInRCS
		{
			get
			{
				return m_InterpolateInRCS_AllAngles.Checked | m_InterpolateInRCS_ZFixed.Checked;
			}
		}

		public bool InterpolateInRCS_AllAngles
		{
			get
			{
				return m_InterpolateInRCS_AllAngles.Checked;
			}
		}
	
		public Double[] AxesWeight
		{
			get
			{
				Double[] Result = new Double[6] { (Double)m_WeightAx_1.Value,(Double)m_WeightAx_2.Value,(Double)m_WeightAx_3.Value,
												  (Double)m_WeightAx_4.Value,(Double)m_WeightAx_5.Value,(Double)m_WeightAx_6.Value} ;
				return Result;
			}
			set
			{
				m_WeightAx_1.Value = (Decimal)value[0];
				m_WeightAx_2.Value = (Decimal)value[1];
				m_WeightAx_3.Value = (Decimal)value[2];
				m_WeightAx_4.Value = (Decimal)value[3];
				m_WeightAx_5.Value = (Decimal)value[4];
				m_WeightAx_6.Value = (Decimal)value[5];
			}
		}

		public Boolean CheckJointAngle_Axis5_Sign
		{
			get
			{
				return m_cbJointAngle_Axis5_Sign.Checked;
			}
			set
			{
				m_cbJointAngle_Axis5_Sign.Checked = value;
			}
		}

		public Boolean CheckJointAngle_Axis5_Min
		{
			get
			{
				return m_cbJointAngle_Axis5_Min.Checked;
			}
		}

		public Double JointAngle_Axis5_Min
		{
			get
			{
				return ((Double)m_JointAngle_Axis5_Min.Value) * (Math.PI / 180.0);
			}
			set
			{
				m_JointAngle_Axis5_Min.Value = (Decimal)(value / Math.PI) * 180;
			}
		}

		public Double NumberOfTests
		{
			get
			{
				return (Double)m_NumberOfTests.Value;
			}
			set
			{
				m_NumberOfTests.Value = (Decimal)value;
			}
		}

		public Double TestAngleStep
		{
			get
			{
				return (Double)m_TestAngleStep.Value * (Math.PI / 180.0);
			}
			set
			{
				m_TestAngleStep.Value = (Decimal)(value / Math.PI) * 180;
			}
		}

		public Boolean SetAxis2_InitZero
		{
			get
			{
				return m_cbAxis2_SetZero.Checked;
			}
			set
			{
				m_cbAxis2_SetZero.Checked = value;
			}
		}


		public Double PivotAngleMin
		{
			get
			{
				return Math.PI * (m_pivotAngleMin.Value / 180.0);
			}
		}

		public Double PivotAngleMax
		{
			get
			{
				return Math.PI * (m_pivotAngleMax.Value / 180.0);
			}
		}

		public Boolean PivotAlignToolX
		{
			get
			{
				return m_pivotAlignToolX.Checked;
			}
		}
		#endregion



		#region Control Events
		void m_RadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (_FormInitialized == false)
				return;

			SetControlVisibility();
		}

		void m_CheckJointAxis5_MinAngle_CheckedChanged(object sender, EventArgs e)
		{
			if (m_cbJointAngle_Axis5_Min.Checked == true)
				m_JointAngle_Axis5_Min.Enabled = true;
			else
				m_JointAngle_Axis5_Min.Enabled = false;
		}
		#endregion

		private void m_rbInterpolateTargets_EnabledChanged(object sender, EventArgs e)
		{
			m_grInterpolateTargets.Enabled = m_rbInterpolateTargets.Enabled;
		}

		private void m_rbMinimizeAxesMove_EnabledChanged(object sender, EventArgs e)
		{
			m_grMinimizeAxesMove.Enabled = m_rbMinimizeAxesMove.Enabled;
		}

		private void m_rbPivotToolX_EnabledChanged(object sender, EventArgs e)
		{
			m_grPivotToolX.Enabled = m_rbPivotToolX.Enabled;
		}

		private void SetControlVisibility()
		{
			m_grInterpolateTargets.Visible = false;
			m_grMinimizeAxesMove.Visible = false;
			m_grPivotToolX.Visible = false;
			m_grShowOptimizeInfo.Visible = false;

			if (m_rbInterpolateTargets.Checked)
			{
				m_grInterpolateTargets.Visible = true;
			}
			else if (m_rbMinimizeAxesMove.Checked)
			{
				m_grMinimizeAxesMove.Visible = true;
			}
			else if (m_rbPivotToolX.Checked)
			{
				m_grPivotToolX.Visible = true;
			}
			else if (m_rbInterpolateExtAxes.Checked)
			{
				m_grShowOptimizeInfo.Visible = true;
				ShowValuesOfInterpolateRange();
			}
		}




		private void ShowValuesOfInterpolateRange()
		{
			Point showLocation = new Point(10 , 10 );

			if (m_rbInterpolateExtAxes.Checked)
			{
				if (!_AxesValuesAlreadyRead)
				{
					ppUserControls.ItemListView ItemList = _itemLists.ActiveView;

					ObjectLogic.LgTask currentTask = new ObjectLogic.LgTask(ItemList.RsData);

					ABB.Robotics.RobotStudio.Stations.MechanismType type = currentTask.Task.Mechanism.MechanismType;
					_ExtAxValuesFirst = new ABB.Robotics.RobotStudio.Stations.ExternalAxisValues();
					_ExtAxValuesLast = new ABB.Robotics.RobotStudio.Stations.ExternalAxisValues();
					if (type == ABB.Robotics.RobotStudio.Stations.MechanismType.Robot)
					{
						ppUserControls.PathItem item = ItemList.GetPathItemByIndex(ItemList.SelectedIndexMin);
						_ExtAxValuesFirst = GetExternalAxesValueOnPathItem(item);

						item = ItemList.GetPathItemByIndex(ItemList.SelectedIndexMax);
						_ExtAxValuesLast = GetExternalAxesValueOnPathItem(item);
					}
					_AxesValuesAlreadyRead = true;
				}

				m_grShowOptimizeInfo.Controls.Clear();

				Label lbStartLabel = new Label();
				lbStartLabel.Location = new Point(showLocation.X + 10, showLocation.Y);
				lbStartLabel.Text = "Start (deg): ";
				m_grShowOptimizeInfo.Controls.Add(lbStartLabel);

				Point newLoc = new Point(lbStartLabel.Left , lbStartLabel.Bottom + 5);
		
				Point showLoc = ShowExeAxesValuesOnUI( m_grShowOptimizeInfo, newLoc, true, _ExtAxValuesFirst.GetAxisValues() );
				showLocation.X = lbStartLabel.Right + 10;

				Label lbLastLabel = new Label();
				lbLastLabel.Location = showLocation;
				lbLastLabel.Text = "Last (deg): ";
				m_grShowOptimizeInfo.Controls.Add(lbLastLabel);

				Point newLoc2 = new Point(lbLastLabel.Left, lbLastLabel.Bottom + 5);

				Point showLoc2 = ShowExeAxesValuesOnUI(m_grShowOptimizeInfo, newLoc2, true, _ExtAxValuesLast.GetAxisValues());
				
				m_grShowOptimizeInfo.Height = Math.Max(showLoc.Y, showLoc2.Y) + 10;

			}
		}

		private ABB.Robotics.RobotStudio.Stations.ExternalAxisValues GetExternalAxesValueOnPathItem( ppUserControls.PathItem item)
		{
			ABB.Robotics.RobotStudio.Stations.ExternalAxisValues retVal = new ABB.Robotics.RobotStudio.Stations.ExternalAxisValues();
			if (item.IsMotionInst && !item.IsViaTarget && !item.IsCircTarget)
			{
				ObjectLogic.LgMoveInstruction mir = item.GetLgMoveInstruction;
				if (mir == null)
				{
					return retVal;
				}

				if (mir.HasToPoint)
				{
					retVal = mir.ToPoint.RobTarget.GetExternalAxes(true);   // true -> no external axis values are null. Nulls are set to zero
				}
				else if (mir.HasJointPos)
				{
					if (item.JumpTo(false))
					{
						retVal = mir.JointTarget.GetExternalAxes(true);   // true -> no external axis values are null. Nulls are set to zero
					}
					else
					{
						return retVal;
					}
				}
			}
			return retVal;
		}

		private Point ShowExeAxesValuesOnUI(Control parent, Point startPosition, Boolean verticalAlign, double[] values)
		{
			int startX = startPosition.X;
			int startY = startPosition.Y;

			for (int i = 0; i < values.Length; i++)
			{
				Label lbValue = new Label();
				lbValue.Location = new Point(startX, startY);
				parent.Controls.Add(lbValue);

				if (values[i] < 9e+6)
					lbValue.Text = (values[i] * 180.0 / Math.PI).ToString("0.00");
				else
					lbValue.Text = "*";

				if (verticalAlign)
					startY = lbValue.Bottom + 5;
				else
					startX = lbValue.Right + 5;
			}

			Point newPosition = new Point(startX, startY);
			return newPosition;
		}



		/// <summary>
		/// Execute the optimize command 
		/// </summary>
		public override void OnFinished()
		{
			int newTargetsStartIndex;

			if (m_rbSpinXToRobotBase.Checked)
			{
				if (_itemLists.SpinXToBase(out newTargetsStartIndex))
				{
					_itemLists.ActiveView.RefreshItemList(newTargetsStartIndex, false);
				}
			}

			if (m_rbSetXtoSelected.Checked)
			{
				if (_itemLists.AlignToolXtoSelectedToolX(out newTargetsStartIndex))
				{
					_itemLists.ActiveView.RefreshItemList(newTargetsStartIndex, false);
				}
			}
			
			if (m_rbSetOriToSelected.Checked)
			{
				if (_itemLists.ApplyOrientationFromSelected(out newTargetsStartIndex))
				{
					_itemLists.ActiveView.RefreshItemList(newTargetsStartIndex, false);
				}
			}

			if (m_rbInterpolateTargets.Checked)
			{
				if (_itemLists.InterpolateTargetAngles(out newTargetsStartIndex, this.InterpolateInWorld_ZFixed,
														this.InterpolateInRCS, this.InterpolateInRCS_AllAngles, this.InterpolateInWorld_SpinRcsY))
				{
					_itemLists.ActiveView.RefreshItemList(newTargetsStartIndex, false);
				}
			}

			if (m_rbInterpolateTargetOffset.Checked)
			{
				if (_itemLists.InterpolateTargetOffset(out newTargetsStartIndex, false))
				{
					_itemLists.ActiveView.RefreshItemList(newTargetsStartIndex, false);
				}
			}

			if (m_rbInterpolateExtAxes.Checked)
			{
				_itemLists.InterpolateExternalAxes(_itemLists.IndexActiveView, _itemLists.ActiveView.SelectedIndexMin, _itemLists.ActiveView.SelectedIndexMax);
			}

			if (m_rbInterpolateRobotWrist.Checked)
			{
				if (_itemLists.InterpolateRobotWristAxes(out newTargetsStartIndex))
				{
					_itemLists.ActiveView.RefreshItemList(newTargetsStartIndex, false);
				}
			}

			if (m_rbMinimizeAxesMove.Checked)
			{
				if (_itemLists.OptimizeSpinAngle(out newTargetsStartIndex, this.NumberOfTests, this.TestAngleStep, this.AxesWeight, this.CheckJointAngle_Axis5_Sign, this.CheckJointAngle_Axis5_Min, this.JointAngle_Axis5_Min, this.SetAxis2_InitZero))
				{
					_itemLists.ActiveView.RefreshItemList(newTargetsStartIndex, false);
				}
			}

			if (m_rbPivotToolX.Checked)
			{
				if (_itemLists.PivotToolFromTCPTowardsRCS(out newTargetsStartIndex, this.PivotAngleMin, this.PivotAngleMax, this.PivotAlignToolX))
				{
					_itemLists.ActiveView.RefreshItemList(newTargetsStartIndex, false);
				}
			}


		}

		private void m_rbInterpolateTargetOffset_CheckedChanged(object sender, EventArgs e)
		{
		
		}

		private void m_Apply_Click_1(object sender, EventArgs e)
		{
		}



	}
}
