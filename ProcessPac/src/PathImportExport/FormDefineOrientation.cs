/*
 * A dialog for defining a frame from three points: a first and second point on the X axis and a
 * point toward Y, each typed in or picked in the graphics. While it is open, the parent
 * PathFromEdge and tab switching stay disabled, and closing the form restores both. Each pick or
 * edit stores the point, then UpdateIndicator rebuilds an orthonormal frame and a preview
 * indicator once all three points are set. On OK, a complete frame is copied to the parent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.RobotStudio.Stations;

using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using ProcessPac.PathViews;

namespace ProcessPac.PathImportExport
{
	public class FormDefineOrientation : CommonFormInterface
	{
		private System.ComponentModel.Container components = null;
		private Button m_OK;
		private Button m_Cancel;

		private PathFromEdge _pForm;
		/// <summary>
		/// Points in the active display unit, indexed 0 origin, 1 second X point and 2 Y point,
		/// with _arrStatus marking which are set.
		/// </summary>
		private Vector3[] _arrVec = new Vector3[3];
		private Boolean[] _arrStatus = new Boolean[3];
		/// <summary>
		/// Input that receives the next graphic pick, or -1 when picks are ignored.
		/// </summary>
		private Int32 _CurSelectIndex;

		/// <summary>
		/// Frame in SI units, handed to the parent on OK.
		/// </summary>
		private Matrix4 _defOrient = Matrix4.Identity;
		/// <summary>
		/// Set once all three points exist and cleared again only when the axes are degenerate.
		/// </summary>
		private Boolean _CompleteFlag;
		private IndicatorObject _geomObj;

		private PosInput m_posPtOrg;
		private PosInput m_posPtX;
		private PosInput m_posPtY;

		private ABB.Robotics.RobotStudio.Quantity m_quantity = ABB.Robotics.RobotStudio.Quantity.Length;

		/// <summary>
		/// The parent stays disabled and registered to this form until FormClosed undoes both.
		/// </summary>
		public FormDefineOrientation(PathFromEdge parentForm)
		{
			MainClass.DisableTabSwitch = true;
			parentForm.Enabled = false;
			_pForm = parentForm;
			_pForm.FormDefineOrient = this;

			InitializeComponent();
			BuildControls();

			_arrStatus[0] = _arrStatus[1] = _arrStatus[2] = false;
		}

		private void BuildControls()
		{
			this.SuspendLayout();

			this.Text = ResManager.GetString("PathEdge_DefOrient");

			m_posPtOrg.PosInputData = new PosInputData("", "", 16, 0, false, true);
			m_posPtX.PosInputData = new PosInputData("", "", 16, 0, false, true);
			m_posPtY.PosInputData = new PosInputData("", "", 16, 0, false, true);

			m_posPtOrg.NumTextBoxArray.LabelText = ResManager.GetString("TXT_FirstPtOnXAxis") + " (" + m_quantity.ActiveMeasuringUnit.DisplayName + ")";
			m_posPtX.NumTextBoxArray.LabelText = ResManager.GetString("TXT_SecondPtOnXAxis") + " (" + m_quantity.ActiveMeasuringUnit.DisplayName + ")";
			m_posPtY.NumTextBoxArray.LabelText = ResManager.GetString("TXT_PtOnYAxis") + " (" + m_quantity.ActiveMeasuringUnit.DisplayName + ")";

			m_posPtOrg.ShowArrow = true;
			m_posPtX.ShowArrow = false;
			m_posPtY.ShowArrow = false;

			InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, -1);
			InterfaceHelper.DefineButton(this, m_OK, (int)eInterfaceButtonType.OK, -1);

			// Picking starts at the origin input, matching the arrow shown on it.
			_CurSelectIndex = 0;
			EnableGraphicPick();

			m_OK.Enabled = false;
			TopMost = true;
			this.MaximumSize = new Size(this.Size.Width, this.Size.Height);
			this.MinimumSize = new Size(this.Size.Width, this.Size.Height);

			this.ResumeLayout();
		}

		public override void m_OK_Click(System.Object sender, System.EventArgs e)
		{
			if(_CompleteFlag) 
			{
				_pForm.DefOrient = _defOrient;
				_pForm.IsSetDefOrient = _CompleteFlag;
			}

			base.m_OK_Click(sender, e);
		}

		public override void m_Cancel_Click(object sender, EventArgs e)
		{
			base.m_Cancel_Click(sender, e);
		}

		/// <summary>
		/// Picked positions arrive in SI and are converted to the display unit used by the inputs
		/// and _arrVec. The write suppresses ValueChanged, so UpdateIndicator is called here
		/// directly.
		/// </summary>
		protected override void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
		{
			if(_CurSelectIndex < 0 || e.PickedObject == null) 
				return;

			Vector3 pos = e.PickedPosition;
			pos.x = m_quantity.ActiveMeasuringUnit.ConvertFromSI(pos.x);
			pos.y = m_quantity.ActiveMeasuringUnit.ConvertFromSI(pos.y);
			pos.z = m_quantity.ActiveMeasuringUnit.ConvertFromSI(pos.z);

			UpdatePosInputValueByIndex(_CurSelectIndex, pos);
			UpdateIndicator();
			ShowNextPosInputArrow();
		}

		private void FormDefineOrientation_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			DisableGraphicPick();
			MainClass.DisableTabSwitch = false;
			_pForm.Enabled = true;
			_pForm.FormDefineOrient = null;
			RemoveIndicator();
		}

		/// <summary>
		/// Selecting another input moves the arrow to it. Selecting the current one again toggles
		/// its arrow, and turning it off leaves no pick target.
		/// </summary>
		private void posinputPos_SelectPosInput(Object r, System.EventArgs e)
		{
			PosInput pp = r as PosInput;
			
			Int32 Index = GetPosInputIndex(pp);

			if(_CurSelectIndex < 0) 
			{
				_CurSelectIndex = Index;
				pp.ShowArrow = true;
			}
			else 
			{
				if(Index != _CurSelectIndex) 
				{
					GetPosInputByIndex(_CurSelectIndex).ShowArrow = false;
					pp.ShowArrow = true;
					_CurSelectIndex = Index;
				}
				else 
				{
					pp.ShowArrow = !pp.ShowArrow;
				}
			}

			if(!pp.ShowArrow) 
			{
				_CurSelectIndex = -1;
			}
		}

		private void posinputPos_ValueChanged(Object r, System.EventArgs e)
		{
			// Skips the echo of programmatic writes from UpdatePosInputValueByIndex.
			if(_blockEventFlag == true)
				return;

			PosInput pp = r as PosInput;
			
			Int32 Index = GetPosInputIndex(pp);
			UpdateSavedVectorByIndex(Index);
		}

		private Int32 GetPosInputIndex(PosInput pos)
		{
			Int32 index = -1;

			if(pos == null) 
				return index;

			if(pos == m_posPtOrg) 
				index = 0;
			else if(pos == m_posPtX) 
				index = 1;
			else if(pos == m_posPtY) 
				index = 2;

			return index;
		}

		private void UpdateSavedVectorByIndex(Int32 index)
		{
			PosInput pp = GetPosInputByIndex(index);
			if(pp == null) 
				return;

			_arrVec[index] = new Vector3(pp.NumTextBoxArray[0].Value, pp.NumTextBoxArray[1].Value, pp.NumTextBoxArray[2].Value);
			_arrStatus[index] = true;
			UpdateIndicator();
		}

		private void UpdatePosInputValueByIndex(Int32 index, Vector3 vec)
		{
			PosInput pp = GetPosInputByIndex(index);
			if(pp == null) 
				return;

			// Stays true across all three box writes so ValueChanged does not store a partly
			// updated vector.
			_blockEventFlag = true;
			pp.NumTextBoxArray[0].Value = vec.x;
			pp.NumTextBoxArray[1].Value = vec.y;
			pp.NumTextBoxArray[2].Value = vec.z;
			_arrVec[index] = vec;
			_arrStatus[index] = true;
			_blockEventFlag = false;
		}

		private PosInput GetPosInputByIndex(Int32 index)
		{
			PosInput pp = null;
			
			if(index < 0 || index > 2) 
				return pp;
			
			switch(index) 
			{
				case 0: 
					pp = m_posPtOrg;
					break;
				case 1: 
					pp = m_posPtX;
					break;
				case 2: 
					pp = m_posPtY;
					break;
			}

			return pp;
		}

		/// <summary>
		/// Rebuilds the preview from scratch, so the old indicator is removed first.
		/// </summary>
		private void UpdateIndicator()
		{
			RemoveIndicator();

			if(!_CompleteFlag) 
				_CompleteFlag = _arrStatus[0] && _arrStatus[1] && _arrStatus[2];
			
			if(_CompleteFlag) 
			{
				// Example: points (0,0,0), (10,0,0) and (3,5,0) give x (1,0,0) and z (0,0,1). Y is
				// then recomputed as z cross x, giving (0,1,0), so the third point only fixes the
				// plane.
				Vector3 xaxis = _arrVec[1] - _arrVec[0];
				Vector3 yaxis = _arrVec[2] - _arrVec[0];
				Vector3 zeroVec = new Vector3(0, 0, 0);
				// Zero-length axes are tested before normalizing because they have no direction.
				Boolean zeroAxis = xaxis.AlmostEquals(zeroVec) || yaxis.AlmostEquals(zeroVec);
				if(!zeroAxis) 
				{
					xaxis.Normalize();
					yaxis.Normalize();
				}

				// Parallel or opposite axes give a zero cross product, so no frame is built and OK
				// stays off until a point changes.
				if(zeroAxis || xaxis.AlmostEquals(yaxis) || xaxis.AlmostEquals(-yaxis)) 
				{
					_CompleteFlag = false;
					m_OK.Enabled = false;

					MessageBox.Show("The specified X axis and Y axis are in the same direction.");
				}
				else 
				{
					Vector3 zaxis = xaxis.Cross(yaxis);
					zaxis.Normalize();
					yaxis = zaxis.Cross(xaxis);
					yaxis.Normalize();

					// The origin is converted back to SI because _arrVec holds display-unit
					// values.
					Vector3 zPos = _arrVec[0];
					zPos.x = m_quantity.ActiveMeasuringUnit.ConvertToSI(zPos.x);
					zPos.y = m_quantity.ActiveMeasuringUnit.ConvertToSI(zPos.y);
					zPos.z = m_quantity.ActiveMeasuringUnit.ConvertToSI(zPos.z);

					_defOrient = new Matrix4(xaxis, yaxis, zaxis, zPos);

					// The preview frame is drawn with Y and Z negated relative to _defOrient.
					Matrix4 ftm = new Matrix4(xaxis, -yaxis, -zaxis, zPos);

					_geomObj = new IndicatorObject(1, false, ftm, AppSettings.Global.TemporaryObjectSizes.SelectToolHeight, 2);

					m_OK.Enabled = true;
				}
			}
			else 
			{
				m_OK.Enabled = false;
			}
		}

		private void RemoveIndicator()
		{
			if(_geomObj != null) 
				_geomObj.Remove();

			_geomObj = null;
		}

		/// <summary>
		/// After a pick, the arrow moves to the next input. After the Y point none is selected, so
		/// further picks are ignored until the user selects an input.
		/// </summary>
		private void ShowNextPosInputArrow()
		{
			if(_CurSelectIndex < 0 || _CurSelectIndex > 2) 
				return;

			PosInput pp1 = GetPosInputByIndex(_CurSelectIndex);
			pp1.ShowArrow = false;

			if(_CurSelectIndex < 2) 
			{
				_CurSelectIndex ++;
				PosInput pp2 = GetPosInputByIndex(_CurSelectIndex);
				pp2.ShowArrow = true;
			}
			else 
			{
				_CurSelectIndex = -1;
			}
		}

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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.m_OK = new System.Windows.Forms.Button();
			this.m_Cancel = new System.Windows.Forms.Button();
			this.m_posPtOrg = new ProcessPac.ppUserControls.PosInput();
			this.m_posPtX = new ProcessPac.ppUserControls.PosInput();
			this.m_posPtY = new ProcessPac.ppUserControls.PosInput();
			this.SuspendLayout();
			// 
			// m_OK
			// 
			this.m_OK.Location = new System.Drawing.Point(76, 228);
			this.m_OK.Name = "m_OK";
			this.m_OK.Size = new System.Drawing.Size(75, 33);
			this.m_OK.TabIndex = 0;
			this.m_OK.Text = "OK";
			this.m_OK.UseVisualStyleBackColor = true;
			// 
			// m_Cancel
			// 
			this.m_Cancel.Location = new System.Drawing.Point(221, 228);
			this.m_Cancel.Name = "m_Cancel";
			this.m_Cancel.Size = new System.Drawing.Size(75, 33);
			this.m_Cancel.TabIndex = 1;
			this.m_Cancel.Text = "Cancel";
			this.m_Cancel.UseVisualStyleBackColor = true;
			// 
			// m_posPtOrg
			// 
			this.m_posPtOrg.Index = 0;
			this.m_posPtOrg.IsActive = false;
			this.m_posPtOrg.Location = new System.Drawing.Point(52, 23);
			this.m_posPtOrg.Name = "m_posPtOrg";
			this.m_posPtOrg.ShowArrow = false;
			this.m_posPtOrg.Size = new System.Drawing.Size(262, 52);
			this.m_posPtOrg.TabIndex = 2;
			this.m_posPtOrg.SelectPosInput += new ProcessPac.ppUserControls.PosInput.PosInputEventHandler(this.posinputPos_SelectPosInput);
			this.m_posPtOrg.ValueChanged += new ProcessPac.ppUserControls.PosInput.PosInputEventHandler(this.posinputPos_ValueChanged);
			// 
			// m_posPtX
			// 
			this.m_posPtX.Index = 0;
			this.m_posPtX.IsActive = false;
			this.m_posPtX.Location = new System.Drawing.Point(52, 92);
			this.m_posPtX.Name = "m_posPtX";
			this.m_posPtX.ShowArrow = false;
			this.m_posPtX.Size = new System.Drawing.Size(262, 52);
			this.m_posPtX.TabIndex = 3;
			this.m_posPtX.SelectPosInput += new ProcessPac.ppUserControls.PosInput.PosInputEventHandler(this.posinputPos_SelectPosInput);
			this.m_posPtX.ValueChanged += new ProcessPac.ppUserControls.PosInput.PosInputEventHandler(this.posinputPos_ValueChanged);
			// 
			// m_posPtY
			// 
			this.m_posPtY.Index = 0;
			this.m_posPtY.IsActive = false;
			this.m_posPtY.Location = new System.Drawing.Point(52, 160);
			this.m_posPtY.Name = "m_posPtY";
			this.m_posPtY.ShowArrow = false;
			this.m_posPtY.Size = new System.Drawing.Size(253, 51);
			this.m_posPtY.TabIndex = 4;
			this.m_posPtY.SelectPosInput += new ProcessPac.ppUserControls.PosInput.PosInputEventHandler(this.posinputPos_SelectPosInput);
			this.m_posPtY.ValueChanged += new ProcessPac.ppUserControls.PosInput.PosInputEventHandler(this.posinputPos_ValueChanged);
			// 
			// FormDefineOrientation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(369, 290);
			this.ControlBox = false;
			this.Controls.Add(this.m_posPtY);
			this.Controls.Add(this.m_posPtX);
			this.Controls.Add(this.m_posPtOrg);
			this.Controls.Add(this.m_Cancel);
			this.Controls.Add(this.m_OK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDefineOrientation";
			this.Text = "Define Orientation";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormDefineOrientation_FormClosed);
			this.ResumeLayout(false);
		}
		#endregion
	}

	/// <summary>
	/// Pairs a selected edge with its face.
	/// </summary>
	public struct SelectedEdgeFaceInfo 
	{
		public Edge SelEdge;
		public Face SelFace;

		public SelectedEdgeFaceInfo(Face face, Edge edge) 
		{
			SelFace = face;
			SelEdge = edge;
		}
	}
}
