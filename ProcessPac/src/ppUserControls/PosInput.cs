/*
 * A WinForms control that shows and edits the position of one frame in a RobotStudio graphic view,
 * and optionally one axis of that frame. The frame is held in _Matrix in global coordinates. It is
 * displayed relative to m_RefCoordSys when that is set, otherwise relative to _RefMatrix, and
 * converted from SI to the active length unit. There are two layouts: three editable numeric
 * boxes, or, when ShowVector is 0 to 2, read-only value labels with a Modify dialog. Edits flow
 * back through UpdateMatrix into _Matrix, move the IndicatorObject in the view and raise
 * ValueChanged, while a click on the triangle label raises SelectPosInput. The constructors call
 * InitControl, and an ActivateControl overload then supplies the PosInputData, layout and start
 * position.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using System.IO;
using ProcessPac.OtherForms;
using ProcessPac.ObjectLogic;
using ABB.Robotics.RobotStudio.Controllers;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

namespace ProcessPac.ppUserControls
{
	public class PosInput : UserControl
	{
		/// <summary>
		/// Signature of both events; the sender is always this control.
		/// </summary>
		public delegate void PosInputEventHandler(object r, EventArgs e);

		private IContainer components = null;

		/// <summary>
		/// Supplies label texts, SelectFace, PosChangable, VectorChangable and the picker selection
		/// and snap modes; ActivateControl or the PosInputData setter replaces it.
		/// </summary>
		private PosInputData _PosInputData = new PosInputData();

		/// <summary>
		/// When non-null, this takes precedence over _RefMatrix in every conversion between global
		/// and displayed coordinates.
		/// </summary>
		private RefCoordSys m_RefCoordSys = null;

		/// <summary>
		/// Reference frame used only while m_RefCoordSys is null: displayed values are
		/// _RefMatrix.Inverse() multiplied by _Matrix.
		/// </summary>
		private Matrix4 _RefMatrix;

		/// <summary>
		/// Global frame that everything else is derived from: the boxes, the vector labels and the
		/// indicator position.
		/// </summary>
		private Matrix4 _Matrix;

		private GraphicControl m_GraphicControl = null;

		private bool _IsActive = false;

		private bool _ShowArrow = false;

		private double _IndicatorSize = 0.0;

		private int _Index = 0;

		/// <summary>
		/// Set whenever a position arrives from a setter, an edit or the dialog; ShowArrow and
		/// SetViewCenter act on the position only while it is true.
		/// </summary>
		public bool _PickPositionValid = false;

		/// <summary>
		/// Created lazily in the graphic view and removed from it in ResetControl.
		/// </summary>
		private IndicatorObject m_Indicator = null;

		/// <summary>
		/// Type 0 keeps UpdateIndicator from creating or touching an indicator; ActivateControl can
		/// switch the type to 3 when SelectFace is set.
		/// </summary>
		private int _IndicatorType = 0;

		/// <summary>
		/// Set to _Index, or to the shown axis when the control works on a face or an axis.
		/// </summary>
		private int _IndicatorColorIndex = 0;

		private bool _AutoViewCenter = false;

		public NumericTextBoxArray NumTextBoxArray;

		private Button m_Modify;

		private Quantity m_quantity = Quantity.Length;

		/// <summary>
		/// True by default, which makes a reference change carry _Matrix along so the displayed
		/// values stay put.
		/// </summary>
		private bool _LinkToReference = true;

		private Label m_LabelText;

		private Label m_xv;

		private Label m_yv;

		private Label m_zv;

		private Label m_LabelTriangle;

		private ImageList imList;

		/// <summary>
		/// A value of -1 selects the numeric box layout; 0, 1 or 2 selects the axis shown in the
		/// vector layout.
		/// </summary>
		public int ShowVector;

		/// <summary>
		/// ShowVector values: the axis of the reference frame the input shows and edits.
		/// </summary>
		public const int XVECTOR = 0;
		public const int YVECTOR = 1;
		public const int ZVECTOR = 2;

		public enum Axis
		{
			X = XVECTOR,
			Y = YVECTOR,
			Z = ZVECTOR
		}

		private Vector3 _Vector;

		/// <summary>
		/// Shown over the graphic view while ShowArrow is true.
		/// </summary>
		private Cursor m_pickCursor;

		public event PosInputEventHandler SelectPosInput;

		public event PosInputEventHandler ValueChanged;

		public PosInput()
		{
			ShowVector = -1;
			InitializeComponent();
			BuildControls();
			InitControl(0, 2);
			LoadPickCursor();
		}

		public PosInput(int Index)
		{
			ShowVector = -1;
			InitializeComponent();
			BuildControls();
			InitControl(Index, 2);
			LoadPickCursor();
		}

		public PosInput(int Index, int ShowVector)
		{
			this.ShowVector = ShowVector;
			InitializeComponent();
			BuildControls();
			InitControl(Index, 2);
			LoadPickCursor();
		}

		public PosInput(int Index, RefCoordSys RefCoordSys)
		{
			InitializeComponent();
			BuildControls();
			InitControl(Index, 2, RefCoordSys);
			LoadPickCursor();
		}

		public PosInput(int Index, int IndicatorType, RefCoordSys RefCoordSys)
		{
			InitializeComponent();
			BuildControls();
			InitControl(Index, IndicatorType, RefCoordSys);
			LoadPickCursor();
		}

		/// <summary>
		/// Builds the cursor from embedded resource bytes; if that fails it logs and falls back to
		/// the Cross cursor, so ShowArrow always has a cursor to show.
		/// </summary>
		private void LoadPickCursor()
		{
			try
			{
				m_pickCursor = new Cursor(new MemoryStream(Properties.Resources.editpick));
			}
			catch (Exception ex)
			{
				MainClass.OutputLog("PosInput", "LoadPickCursor " + ex.Message);
				m_pickCursor = Cursors.Cross;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The positions set here are largely overridden by BuildControls and SetControlsWidth.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessPac.ppUserControls.PosInput));
			this.m_LabelTriangle = new System.Windows.Forms.Label();
			this.imList = new System.Windows.Forms.ImageList(this.components);
			this.m_Modify = new System.Windows.Forms.Button();
			this.m_LabelText = new System.Windows.Forms.Label();
			this.m_xv = new System.Windows.Forms.Label();
			this.m_yv = new System.Windows.Forms.Label();
			this.m_zv = new System.Windows.Forms.Label();
			base.SuspendLayout();
			this.m_LabelTriangle.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.m_LabelTriangle.ImageIndex = 0;
			this.m_LabelTriangle.ImageList = this.imList;
			this.m_LabelTriangle.Location = new System.Drawing.Point(224, 25);
			this.m_LabelTriangle.Name = "m_LabelTriangle";
			this.m_LabelTriangle.Size = new System.Drawing.Size(16, 16);
			this.m_LabelTriangle.TabIndex = 1;
			this.m_LabelTriangle.Click += new System.EventHandler(m_LabelTriangle_Click);
			this.imList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imList.ImageStream");
			this.imList.TransparentColor = System.Drawing.Color.Transparent;
			this.imList.Images.SetKeyName(0, "");
			this.imList.Images.SetKeyName(1, "");
			this.m_Modify.AutoSize = true;
			this.m_Modify.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.m_Modify.Location = new System.Drawing.Point(3, 25);
			this.m_Modify.Name = "m_Modify";
			this.m_Modify.Size = new System.Drawing.Size(48, 23);
			this.m_Modify.TabIndex = 2;
			this.m_Modify.Text = "Modify";
			this.m_Modify.UseVisualStyleBackColor = true;
			this.m_Modify.Click += new System.EventHandler(m_Modify_Click);
			this.m_LabelText.AutoSize = true;
			this.m_LabelText.Location = new System.Drawing.Point(0, 0);
			this.m_LabelText.Name = "m_LabelText";
			this.m_LabelText.Size = new System.Drawing.Size(54, 13);
			this.m_LabelText.TabIndex = 3;
			this.m_LabelText.Text = "LabelText";
			this.m_xv.BackColor = System.Drawing.SystemColors.Window;
			this.m_xv.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_xv.Location = new System.Drawing.Point(57, 28);
			this.m_xv.Name = "m_xv";
			this.m_xv.Size = new System.Drawing.Size(38, 20);
			this.m_xv.TabIndex = 4;
			this.m_xv.Text = "0.00";
			this.m_xv.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_yv.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_yv.BackColor = System.Drawing.SystemColors.Window;
			this.m_yv.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_yv.Location = new System.Drawing.Point(101, 28);
			this.m_yv.Name = "m_yv";
			this.m_yv.Size = new System.Drawing.Size(38, 20);
			this.m_yv.TabIndex = 5;
			this.m_yv.Text = "0.00";
			this.m_yv.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_zv.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_zv.BackColor = System.Drawing.SystemColors.Window;
			this.m_zv.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_zv.Location = new System.Drawing.Point(145, 28);
			this.m_zv.Name = "m_zv";
			this.m_zv.Size = new System.Drawing.Size(38, 20);
			this.m_zv.TabIndex = 6;
			this.m_zv.Text = "0.00";
			this.m_zv.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			base.Controls.Add(this.m_zv);
			base.Controls.Add(this.m_yv);
			base.Controls.Add(this.m_xv);
			base.Controls.Add(this.m_LabelText);
			base.Controls.Add(this.m_Modify);
			base.Controls.Add(this.m_LabelTriangle);
			base.Name = "PosInput";
			base.Size = new System.Drawing.Size(240, 53);
			base.Load += new System.EventHandler(PosInput_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Adds the numeric box array in code at the top-left, as wide as the control minus the
		/// triangle, and puts the triangle to its right. Places the Modify button under the vector
		/// text label and the x value label to the right of the button, then hooks Layout and
		/// Resize so the label widths follow the control width.
		/// </summary>
		private void BuildControls()
		{
			int num = 0;
			int num2 = 0;
			Width = 240;
			NumTextBoxArray = new NumericTextBoxArray();
			NumTextBoxArray.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			NumTextBoxArray.LabelText = "Position";
			NumTextBoxArray.Location = new System.Drawing.Point(num, num2);
			NumTextBoxArray.Name = "NumTextBoxArray";
			NumTextBoxArray.NumTextBoxes = 3;
			NumTextBoxArray.ShowLabel = true;
			NumTextBoxArray.Width = Width - m_LabelTriangle.Width;
			NumTextBoxArray.TabIndex = 0;
			NumTextBoxArray.VerticalLayout = false;
			base.Controls.Add(NumTextBoxArray);
			m_LabelTriangle.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			// The triangle's bottom edge sits one pixel above the bottom of the box array.
			m_LabelTriangle.Location = new System.Drawing.Point(NumTextBoxArray.Width, NumTextBoxArray.Height - m_LabelTriangle.Height - 1);
			num = 0;
			num2 = 0;
			m_LabelText.Location = new System.Drawing.Point(num, num2);
			num2 += m_LabelText.Height;
			m_Modify.Text = ResManager.GetString("COMMAND_BUTTON_TEXT_MODIFY");
			m_Modify.Location = new System.Drawing.Point(num, num2);
			m_xv.Location = new System.Drawing.Point(m_Modify.Width + 2, m_Modify.Top + (m_Modify.Height - m_xv.Height) / 2);
			SetControlsWidth();
			SetControlHeight();
			base.Layout += new System.Windows.Forms.LayoutEventHandler(PosInput_Layout);
			base.Resize += new System.EventHandler(PosInput_Resize);
		}

		/// <summary>
		/// Splits the space between the Modify button and the triangle into three equal labels with
		/// 2-pixel gaps. For example, with the triangle at 224 and a 48-wide button, (224-48-6)/3
		/// gives 56, so x spans 50–106, y spans 108–164 and z spans 166–222.
		/// </summary>
		private void SetControlsWidth()
		{
			m_xv.Width = (m_LabelTriangle.Left - m_Modify.Width - 6) / 3;
			m_yv.Width = m_xv.Width;
			m_zv.Width = m_xv.Width;
			m_yv.Location = new System.Drawing.Point(m_xv.Left + m_xv.Width + 2, m_xv.Top);
			m_zv.Location = new System.Drawing.Point(m_yv.Left + m_yv.Width + 2, m_xv.Top);
		}

		/// <summary>
		/// Picks the layout from DisplayVector and shrinks the control height to the visible part;
		/// the triangle is centred on the value labels or bottom-aligned with the box array.
		/// </summary>
		private void SetControlHeight()
		{
			if (DisplayVector())
			{
				Height = m_Modify.Top + m_Modify.Height;
				NumTextBoxArray.Visible = false;
				m_LabelText.Visible = true;
				m_Modify.Visible = true;
				m_xv.Left = m_Modify.Width + 2;
				m_xv.Visible = true;
				m_yv.Visible = true;
				m_zv.Visible = true;
				m_LabelTriangle.Top = m_zv.Top + (m_zv.Height - m_LabelTriangle.Height) / 2;
			}
			else
			{
				Height = NumTextBoxArray.Top + NumTextBoxArray.Height;
				NumTextBoxArray.Visible = true;
				m_LabelText.Visible = false;
				m_Modify.Visible = false;
				m_xv.Visible = false;
				m_yv.Visible = false;
				m_zv.Visible = false;
				m_LabelTriangle.Top = NumTextBoxArray.Height - m_LabelTriangle.Height - 1;
			}
		}

		/// <summary>
		/// True only for ShowVector values 0, 1 and 2; -1 and every other value select the box
		/// layout.
		/// </summary>
		private bool DisplayVector()
		{
			if (ShowVector >= 0 && ShowVector <= 2)
			{
				return true;
			}
			return false;
		}

		private void PosInput_Resize(object sender, EventArgs e)
		{
			SetControlsWidth();
		}

		private void PosInput_Layout(object sender, LayoutEventArgs e)
		{
			SetControlsWidth();
		}

		public int Index
		{
			get
			{
				return _Index;
			}
			set
			{
				_Index = value;
			}
		}

		public bool SelectFace => _PosInputData.SelectFace;

		public bool LinkToReference
		{
			set
			{
				_LinkToReference = value;
			}
		}

		/// <summary>
		/// Replaces the whole global frame, marks it valid, refreshes the displayed values and
		/// moves the indicator without a crosshair.
		/// </summary>
		public Matrix4 Matrix
		{
			get
			{
				return _Matrix;
			}
			set
			{
				_Matrix = value;
				_PickPositionValid = true;
				UpdateNumTextBoxArray();
				UpdateIndicator(ShowCrossHair: false, UpdateIndicatorWithNewMatrix: true);
			}
		}

		/// <summary>
		/// Replaces only the translation, so the orientation of _Matrix is kept.
		/// </summary>
		public Vector3 Position
		{
			get
			{
				return _Matrix.Translation;
			}
			set
			{
				_Matrix.Translation = value;
				_PickPositionValid = true;
				UpdateNumTextBoxArray();
				UpdateIndicator(ShowCrossHair: false, UpdateIndicatorWithNewMatrix: true);
			}
		}

		/// <summary>
		/// When linked, the pose relative to the old reference is reapplied to the new one. Example
		/// with identity rotations: old reference at x=1 and frame at x=3 gives a relative x of 2,
		/// and a new reference at x=5 moves the frame to x=7. When not linked, _Matrix stays where
		/// it is and the displayed values change instead. An indicator is created here without
		/// checking _IndicatorType or _PickPositionValid.
		/// </summary>
		public Matrix4 RefMatrix
		{
			set
			{
				if (_LinkToReference)
				{
					Matrix4 matrix = _RefMatrix.Inverse();
					Matrix4 matrix2 = matrix.Multiply(_Matrix);
					_RefMatrix = value;
					_Matrix = _RefMatrix.Multiply(matrix2);
				}
				else
				{
					_RefMatrix = value;
				}
				UpdateNumTextBoxArray();
				if (m_Indicator == null)
				{
					m_Indicator = new IndicatorObject(_IndicatorType, ShowCrossHair: false, _Matrix, _IndicatorSize, _IndicatorColorIndex);
				}
				else
				{
					m_Indicator.Position = _Matrix;
				}
			}
		}

		/// <summary>
		/// Same scheme as RefMatrix, but only the reference translation changes, so the reference
		/// orientation is kept.
		/// </summary>
		public Vector3 RefFramePosition
		{
			set
			{
				if (_LinkToReference)
				{
					Matrix4 matrix = _RefMatrix.Inverse();
					Matrix4 matrix2 = matrix.Multiply(_Matrix);
					_RefMatrix.Translation = value;
					_Matrix = _RefMatrix.Multiply(matrix2);
				}
				else
				{
					_RefMatrix.Translation = value;
				}
				UpdateNumTextBoxArray();
				if (m_Indicator == null)
				{
					m_Indicator = new IndicatorObject(_IndicatorType, ShowCrossHair: false, _Matrix, _IndicatorSize, _IndicatorColorIndex);
				}
				else
				{
					m_Indicator.Position = _Matrix;
				}
			}
		}

		/// <summary>
		/// The reference is set first so the refresh in the second overload already displays
		/// against it; no link compensation is applied.
		/// </summary>
		public void MatrixUpdate(Matrix4 Position, Matrix4 RefFrame)
		{
			_RefMatrix = RefFrame;
			MatrixUpdate(Position);
		}

		public void MatrixUpdate(Matrix4 Position)
		{
			_Matrix = Position;
			_PickPositionValid = true;
			UpdateNumTextBoxArray();
			UpdateIndicator(ShowCrossHair: false, UpdateIndicatorWithNewMatrix: true);
		}

		/// <summary>
		/// Axis of the global frame chosen by ShowVector; any value other than 0 or 1, including
		/// -1, returns the z axis.
		/// </summary>
		public Vector3 FaceNormal
		{
			get
			{
				switch (ShowVector)
				{
				case 0:
					return new Vector3(_Matrix.x);
				case 1:
					return new Vector3(_Matrix.y);
				default:
					return new Vector3(_Matrix.z);
				}
			}
		}

		public bool AutoViewCenter
		{
			set
			{
				_AutoViewCenter = value;
			}
		}

		public int IndicatorType => _IndicatorType;

		/// <summary>
		/// Also resizes an indicator that already exists, so the change shows at once.
		/// </summary>
		public double IndicatorSize
		{
			set
			{
				_IndicatorSize = value;
				if (m_Indicator != null)
				{
					m_Indicator.ObjectSize = _IndicatorSize;
				}
			}
		}

		/// <summary>
		/// Turning this on enters pick mode: the pick cursor and triangle image 1 are shown, and
		/// the picker's selection and snap modes are copied from _PosInputData. A crosshair is
		/// shown, and optionally the view is centred, only when a position is valid. Turning it off
		/// restores the default cursor and hides the crosshair but keeps the indicator.
		/// m_GraphicControl is dereferenced in both branches.
		/// </summary>
		public bool ShowArrow
		{
			get
			{
				return _ShowArrow;
			}
			set
			{
				_ShowArrow = value;
				if (_ShowArrow)
				{
					m_GraphicControl.Cursor = m_pickCursor;
					m_LabelTriangle.ImageIndex = 1;
					m_GraphicControl.Picker.SelectionMode = (SelectionModes)_PosInputData.SelectionMode;
					m_GraphicControl.Picker.SnapMode = (SnapMode)_PosInputData.SnapMode;
					if (_PickPositionValid)
					{
						UpdateIndicator(ShowCrossHair: true, UpdateIndicatorWithNewMatrix: false);
						if (_AutoViewCenter)
						{
							SetViewCenter(_Matrix.Translation);
						}
					}
				}
				else
				{
					m_GraphicControl.Cursor = Cursors.Default;
					m_LabelTriangle.ImageIndex = 0;
					if (m_Indicator != null)
					{
						m_Indicator.ShowCrossHair = false;
					}
				}
			}
		}

		public void SetViewCenter()
		{
			if (_PickPositionValid)
			{
				SetViewCenter(_Matrix.Translation);
			}
		}

		/// <summary>
		/// Copies the picker's current modes back into _PosInputData, so the next time ShowArrow
		/// turns on it restores them.
		/// </summary>
		public PosInputData GetActivePosInputData()
		{
			_PosInputData.SelectionMode = (int)m_GraphicControl.Picker.SelectionMode;
			_PosInputData.SnapMode = (int)m_GraphicControl.Picker.SnapMode;
			return _PosInputData;
		}

		public bool PickPositionValid => _PickPositionValid;

		public bool IsActive
		{
			get
			{
				return _IsActive;
			}
			set
			{
				_IsActive = value;
			}
		}

		/// <summary>
		/// Appends the active unit's display name in parentheses to the given text.
		/// </summary>
		public string LabelText
		{
			set
			{
				NumTextBoxArray.LabelText = value + " (" + m_quantity.ActiveMeasuringUnit.DisplayName + ")";
			}
		}

		public string VectorText
		{
			set
			{
				m_LabelText.Text = value;
			}
		}

		public PosInputData PosInputData
		{
			set
			{
				_PosInputData = value;
			}
		}

		/// <summary>
		/// Clears state and fetches the graphic control; the three overloads differ only in where
		/// the reference comes from. SetControlHeight is not called here, so the layout changes
		/// only on the next ActivateControl.
		/// </summary>
		public void InitControl(int Index, int IndicatorType)
		{
			_Index = Index;
			_IndicatorType = IndicatorType;
			_RefMatrix = default(Matrix4);
			m_RefCoordSys = null;
			m_GraphicControl = GraphicHelper.GetGraphicControl();
			_IsActive = false;
			_Matrix = new Matrix4(default(Vector3), new Vector3(0.0, 0.0, 0.0));
			_PickPositionValid = false;
			_ShowArrow = false;
			m_LabelTriangle.ImageIndex = 0;
			ShowVector = -1;
		}

		public void InitControl(int Index, int IndicatorType, RefCoordSys RefCoordSys)
		{
			_Index = Index;
			_IndicatorType = IndicatorType;
			_RefMatrix = default(Matrix4);
			m_RefCoordSys = RefCoordSys;
			m_GraphicControl = GraphicHelper.GetGraphicControl();
			_IsActive = false;
			_Matrix = new Matrix4(default(Vector3), new Vector3(0.0, 0.0, 0.0));
			_PickPositionValid = false;
			_ShowArrow = false;
			m_LabelTriangle.ImageIndex = 0;
			ShowVector = -1;
		}

		public void InitControl(int Index, int IndicatorType, Matrix4 RefFrame)
		{
			_Index = Index;
			_IndicatorType = IndicatorType;
			_RefMatrix = RefFrame;
			m_RefCoordSys = null;
			m_GraphicControl = GraphicHelper.GetGraphicControl();
			_IsActive = false;
			_Matrix = new Matrix4(default(Vector3), new Vector3(0.0, 0.0, 0.0));
			_PickPositionValid = false;
			_ShowArrow = false;
			m_LabelTriangle.ImageIndex = 0;
			ShowVector = -1;
		}

		/// <summary>
		/// When SelectFace is set and the indicator type is non-zero, the control switches to the
		/// z-vector layout. The type is forced to 3 unless it is 5, and the colour follows the
		/// axis; otherwise the colour follows _Index. The position stays invalid until something is
		/// entered, picked or set.
		/// </summary>
		public void ActivateControl(PosInputData PosInputData, double IndicatorSize)
		{
			_PosInputData = PosInputData;
			_IndicatorSize = IndicatorSize;
			NumTextBoxArray.LabelText = _PosInputData.LabelText + " (" + m_quantity.ActiveMeasuringUnit.DisplayName + ")";
			m_LabelText.Text = _PosInputData.VectorText;
			if (_IndicatorType != 0 && _PosInputData.SelectFace)
			{
				if (_IndicatorType != 5)
				{
					_IndicatorType = 3;
				}
				ShowVector = 2;
				_IndicatorColorIndex = ShowVector;
			}
			else
			{
				_IndicatorColorIndex = _Index;
			}
			ResetControl();
			// ResetControl has already detached the change handlers, so zeroing the boxes here
			// raises no ValueChanged; ActivateChangeEvents then attaches them once.
			InitNumTextBoxArray();
			ActivateChangeEvents();
			SetControlHeight();
			_IsActive = true;
		}

		/// <summary>
		/// _Matrix is set after ResetControl, which would otherwise zero it. UpdateNumTextBoxArray
		/// re-attaches the change handlers, and an indicator is created only for a valid start
		/// position.
		/// </summary>
		public void ActivateControl(PosInputData PosInputData, double IndicatorSize, Matrix4 InitPosition, bool PickPositionValid)
		{
			_PosInputData = PosInputData;
			_IndicatorSize = IndicatorSize;
			NumTextBoxArray.LabelText = _PosInputData.LabelText + " (" + m_quantity.ActiveMeasuringUnit.DisplayName + ")";
			m_LabelText.Text = _PosInputData.VectorText;
			if (_IndicatorType != 0 && _PosInputData.SelectFace)
			{
				if (_IndicatorType != 5)
				{
					_IndicatorType = 3;
				}
				ShowVector = 2;
				_IndicatorColorIndex = ShowVector;
			}
			else
			{
				_IndicatorColorIndex = _Index;
			}
			ResetControl();
			_PickPositionValid = PickPositionValid;
			_Matrix = InitPosition;
			UpdateNumTextBoxArray();
			if (_PickPositionValid)
			{
				m_Indicator = new IndicatorObject(_IndicatorType, ShowCrossHair: false, _Matrix, _IndicatorSize, _IndicatorColorIndex);
			}
			SetControlHeight();
			_IsActive = true;
		}

		/// <summary>
		/// The caller chooses the shown axis directly and SelectFace is not consulted; the colour
		/// follows the axis only for indicator type 3.
		/// </summary>
		public void ActivateControl(PosInputData PosInputData, double IndicatorSize, Matrix4 InitPosition, int ShowVector, bool PickPositionValid)
		{
			_PosInputData = PosInputData;
			_IndicatorSize = IndicatorSize;
			NumTextBoxArray.LabelText = _PosInputData.LabelText + " (" + m_quantity.ActiveMeasuringUnit.DisplayName + ")";
			m_LabelText.Text = _PosInputData.VectorText;
			this.ShowVector = ShowVector;
			if (_IndicatorType == 3)
			{
				_IndicatorColorIndex = this.ShowVector;
			}
			else
			{
				_IndicatorColorIndex = _Index;
			}
			ResetControl();
			_PickPositionValid = PickPositionValid;
			_Matrix = InitPosition;
			UpdateNumTextBoxArray();
			if (_PickPositionValid)
			{
				m_Indicator = new IndicatorObject(_IndicatorType, ShowCrossHair: false, _Matrix, _IndicatorSize, _IndicatorColorIndex);
			}
			SetControlHeight();
			_IsActive = true;
		}

		/// <summary>
		/// Detaches the handlers first so the reset raises no events. The default cursor is
		/// restored only if pick mode was on, which leaves other cursors alone. The indicator is
		/// removed from the view, and the boxes are enabled according to PosChangable.
		/// </summary>
		public void ResetControl()
		{
			DeactivateChangeEvents();
			_Matrix = new Matrix4(default(Vector3), new Vector3(0.0, 0.0, 0.0));
			_Vector = new Vector3(_Matrix.z);
			_PickPositionValid = false;
			_AutoViewCenter = false;
			if (_ShowArrow)
			{
				m_GraphicControl.Cursor = Cursors.Default;
			}
			_ShowArrow = false;
			m_LabelTriangle.ImageIndex = 0;
			if (m_Indicator != null)
			{
				m_Indicator.Remove();
				m_Indicator = null;
			}
			NumTextBoxArray[0].Enabled = _PosInputData.PosChangable;
			NumTextBoxArray[1].Enabled = _PosInputData.PosChangable;
			NumTextBoxArray[2].Enabled = _PosInputData.PosChangable;
		}

		/// <summary>
		/// Shows or hides the indicator and cursor without changing any state; on show, the pick
		/// cursor returns only while ShowArrow is true.
		/// </summary>
		public void TemporaryShowControl(bool showOrHide)
		{
			if (showOrHide)
			{
				if (m_Indicator != null)
				{
					m_Indicator.Visible = true;
				}
				if (_ShowArrow)
				{
					m_GraphicControl.Cursor = m_pickCursor;
				}
			}
			else
			{
				if (m_Indicator != null)
				{
					m_Indicator.Visible = false;
				}
				m_GraphicControl.Cursor = Cursors.Default;
			}
		}

		private void InitNumTextBoxArray()
		{
			NumTextBoxArray[0].Value = 0.0;
			NumTextBoxArray[1].Value = 0.0;
			NumTextBoxArray[2].Value = 0.0;
			UpdateVector(_Vector);
		}

		/// <summary>
		/// Two decimals; for example, 0.7071 is shown as 0.71.
		/// </summary>
		private void UpdateVector(Vector3 v)
		{
			string format = "0.00";
			m_xv.Text = v.x.ToString(format);
			m_yv.Text = v.y.ToString(format);
			m_zv.Text = v.z.ToString(format);
		}

		/// <summary>
		/// Handlers are detached while the values are written, so a programmatic refresh does not
		/// re-enter SendValueChangedEvent. The global frame is converted into the reference, its
		/// translation from SI into display units, and in the vector layout _Vector takes the
		/// selected axis in reference coordinates. Exceptions are logged and swallowed.
		/// </summary>
		public void UpdateNumTextBoxArray()
		{
			try
			{
				DeactivateChangeEvents();
				Matrix4 matrix = _Matrix;
				matrix = ((m_RefCoordSys == null) ? _RefMatrix.Inverse().Multiply(matrix) : m_RefCoordSys.Current.GetMatrixInReference(null, matrix));
				NumTextBoxArray[0].Value = m_quantity.ActiveMeasuringUnit.ConvertFromSI(matrix.Translation.x);
				NumTextBoxArray[1].Value = m_quantity.ActiveMeasuringUnit.ConvertFromSI(matrix.Translation.y);
				NumTextBoxArray[2].Value = m_quantity.ActiveMeasuringUnit.ConvertFromSI(matrix.Translation.z);
				if (DisplayVector())
				{
					switch (ShowVector)
					{
					case 0:
						_Vector = new Vector3(matrix.x);
						break;
					case 1:
						_Vector = new Vector3(matrix.y);
						break;
					case 2:
						_Vector = new Vector3(matrix.z);
						break;
					}
					UpdateVector(_Vector);
				}
				ActivateChangeEvents();
			}
			catch
			{
				MainClass.OutputLog("UpdateNumTextBoxArray: catch");
			}
		}

		/// <summary>
		/// Uses += on each call, so every call must be paired with a preceding
		/// DeactivateChangeEvents, or each edit fires more than once.
		/// </summary>
		private void ActivateChangeEvents()
		{
			NumTextBoxArray[0].ValueChanged += PosInput_ValueChanged_0;
			NumTextBoxArray[1].ValueChanged += PosInput_ValueChanged_1;
			NumTextBoxArray[2].ValueChanged += PosInput_ValueChanged_2;
			NumTextBoxArray[0].Validated += PosInput_Validated_0;
			NumTextBoxArray[1].Validated += PosInput_Validated_1;
			NumTextBoxArray[2].Validated += PosInput_Validated_2;
		}

		private void DeactivateChangeEvents()
		{
			NumTextBoxArray[0].ValueChanged -= PosInput_ValueChanged_0;
			NumTextBoxArray[1].ValueChanged -= PosInput_ValueChanged_1;
			NumTextBoxArray[2].ValueChanged -= PosInput_ValueChanged_2;
			NumTextBoxArray[0].Validated -= PosInput_Validated_0;
			NumTextBoxArray[1].Validated -= PosInput_Validated_1;
			NumTextBoxArray[2].Validated -= PosInput_Validated_2;
		}

		private void SetNumTextBoxArrayBackColor(Color BackColor)
		{
			m_LabelTriangle.BackColor = BackColor;
		}

		/// <summary>
		/// Nothing happens for type 0. With no indicator yet, one is created at _Matrix with the
		/// crosshair on, whatever the arguments, and the method returns. Otherwise the crosshair is
		/// set and the indicator moves only when asked.
		/// </summary>
		private void UpdateIndicator(bool ShowCrossHair, bool UpdateIndicatorWithNewMatrix)
		{
			if (m_Indicator == null && _IndicatorType != 0)
			{
				m_Indicator = new IndicatorObject(_IndicatorType, ShowCrossHair: true, _Matrix, _IndicatorSize, _IndicatorColorIndex);
				return;
			}
			if (_IndicatorType != 0)
			{
				m_Indicator.ShowCrossHair = ShowCrossHair;
				if (UpdateIndicatorWithNewMatrix)
				{
					m_Indicator.Position = _Matrix;
				}
			}
		}

		/// <summary>
		/// All six handlers funnel into SendValueChangedEvent; typing and leaving a box both fire,
		/// so one edit can raise ValueChanged twice.
		/// </summary>
		private void PosInput_ValueChanged_0(object sender, EventArgs e)
		{
			SendValueChangedEvent();
		}

		private void PosInput_ValueChanged_1(object sender, EventArgs e)
		{
			SendValueChangedEvent();
		}

		private void PosInput_ValueChanged_2(object sender, EventArgs e)
		{
			SendValueChangedEvent();
		}

		private void PosInput_Validated_0(object sender, EventArgs e)
		{
			SendValueChangedEvent();
		}

		private void PosInput_Validated_1(object sender, EventArgs e)
		{
			SendValueChangedEvent();
		}

		private void PosInput_Validated_2(object sender, EventArgs e)
		{
			SendValueChangedEvent();
		}

		/// <summary>
		/// Marks the position valid and rebuilds _Matrix from the boxes before listeners are told,
		/// so they read the new value.
		/// </summary>
		private void SendValueChangedEvent()
		{
			_PickPositionValid = true;
			UpdateMatrix();
			EventArgs e = new EventArgs();
			if (this.ValueChanged != null)
			{
				this.ValueChanged(this, e);
			}
		}

		/// <summary>
		/// Opens the dialog with its vertical centre at the mouse, holding the displayed position
		/// in display units and _Vector in reference coordinates. On OK, both are applied; the
		/// refresh then recomputes _Vector from the new frame before ValueChanged is raised.
		/// </summary>
		private void m_Modify_Click(object sender, EventArgs e)
		{
			Vector3 position = new Vector3(NumTextBoxArray[0].Value, NumTextBoxArray[1].Value, NumTextBoxArray[2].Value);
			FormDataInput formDataInput = new FormDataInput(InterfaceHelper.TextApplicationName + ": " + m_Modify.Text, NumTextBoxArray.LabelText, m_LabelText.Text, position, _Vector, _PosInputData.PosChangable, _PosInputData.VectorChangable);
			formDataInput.Location = new System.Drawing.Point(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y - formDataInput.Height / 2);
			if (formDataInput.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
			{
				_PickPositionValid = true;
				UpdateMatrix(formDataInput.Position, formDataInput.Vector);
				UpdateNumTextBoxArray();
				EventArgs e2 = new EventArgs();
				if (this.ValueChanged != null)
				{
					this.ValueChanged(this, e2);
				}
			}
		}

		/// <summary>
		/// Converts the current frame into the reference, replaces only its translation with the
		/// box values converted to SI, and converts it back, so the orientation survives. Example
		/// with millimetres and a reference at x=0.1 m: a box value of 50 becomes 0.05, giving a
		/// global x of 0.15.
		/// </summary>
		public void UpdateMatrix()
		{
			Matrix4 matrix = _Matrix;
			matrix = ((m_RefCoordSys == null) ? _RefMatrix.Inverse().Multiply(matrix) : m_RefCoordSys.Current.GetMatrixInReference(null, matrix));
			matrix.Translation = new Vector3
			{
				x = m_quantity.ActiveMeasuringUnit.ConvertToSI(NumTextBoxArray[0].Value),
				y = m_quantity.ActiveMeasuringUnit.ConvertToSI(NumTextBoxArray[1].Value),
				z = m_quantity.ActiveMeasuringUnit.ConvertToSI(NumTextBoxArray[2].Value)
			};
			_Matrix = ((m_RefCoordSys != null) ? m_RefCoordSys.Current.GetGlobalMatrixFromReference(matrix) : _RefMatrix.Multiply(matrix));
			if (_PickPositionValid)
			{
				UpdateIndicator(ShowCrossHair: true, UpdateIndicatorWithNewMatrix: true);
			}
		}

		/// <summary>
		/// Same path as the other overload, but also replaces the axis chosen by ShowVector with
		/// NewVector through LgTargetMath. A zero-length vector leaves the orientation unchanged,
		/// and for ShowVector -1 no axis setter is called.
		/// </summary>
		public void UpdateMatrix(Vector3 NewPosition, Vector3 NewVector)
		{
			Matrix4 matrix = _Matrix;
			matrix = ((m_RefCoordSys == null) ? _RefMatrix.Inverse().Multiply(matrix) : m_RefCoordSys.Current.GetMatrixInReference(null, matrix));
			matrix.Translation = new Vector3
			{
				x = m_quantity.ActiveMeasuringUnit.ConvertToSI(NewPosition.x),
				y = m_quantity.ActiveMeasuringUnit.ConvertToSI(NewPosition.y),
				z = m_quantity.ActiveMeasuringUnit.ConvertToSI(NewPosition.z)
			};
			if (NewVector.Length() > 0.0)
			{
				LgTargetMath lgTargetMath = new LgTargetMath(matrix);
				switch (ShowVector)
				{
				case 0:
					lgTargetMath.RefMatrix_SetX(NewVector, false);
					break;
				case 1:
					lgTargetMath.RefMatrix_SetY(NewVector, false);
					break;
				case 2:
					lgTargetMath.RefMatrix_SetZ(NewVector, false);
					break;
				}
				matrix = lgTargetMath.RefMatrix;
			}
			_Matrix = ((m_RefCoordSys != null) ? m_RefCoordSys.Current.GetGlobalMatrixFromReference(matrix) : _RefMatrix.Multiply(matrix));
			if (_PickPositionValid)
			{
				UpdateIndicator(ShowCrossHair: true, UpdateIndicatorWithNewMatrix: true);
			}
		}

		private void PosInput_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// SelectPosInput is raised only when the position or the vector may be changed.
		/// </summary>
		private void m_LabelTriangle_Click(object sender, EventArgs e)
		{
			if (_PosInputData.PosChangable || _PosInputData.VectorChangable)
			{
				EventArgs e2 = new EventArgs();
				if (this.SelectPosInput != null)
				{
					this.SelectPosInput(this, e2);
				}
			}
		}

		/// <summary>
		/// Centres every focusable graphic window on the given global position.
		/// </summary>
		private void SetViewCenter(Vector3 Position)
		{
			foreach (Window window in UIEnvironment.Windows)
			{
				if (window.Control is GraphicControl)
				{
					GraphicControl graphicControl = (GraphicControl)window.Control;
					if (graphicControl.CanFocus)
					{
						graphicControl.ViewCenter(Position, 0.15f);
					}
				}
			}
		}

		private void NumTextBoxArray_Validated(object sender, EventArgs e)
		{
			EventArgs e2 = new EventArgs();
			if (this.ValueChanged != null)
			{
				this.ValueChanged(this, e2);
			}
		}
	}
}
