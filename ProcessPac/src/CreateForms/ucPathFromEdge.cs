/*
 * Provides a panel for building a path along picked edges of a part. The user picks faces in the
 * graphics view, and the edge whose shape touches the picked point is appended to an edge list.
 * The user can then reorder, delete or reverse the edges and pick a face-normal position. Every
 * change regenerates a pass and a point list through PathFromEdges and redraws the indicators.
 * List row 0 is a fixed "add edge" item, so list row i always maps to _edges[i-1] and
 * _directionReversed[i-1]. Edge picking and face-normal picking each attach their own GraphicPick
 * handler, and the code keeps only one of the two active at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms; 
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Math;
using ProcessPac;
using ProcessPac.PathGeneration;
using ProcessPac.PathViews;
using ProcessPac.ppUserControls;
using ProcessPac.ppSupport;
using ProcessPac.ObjectLogic;

namespace ProcessPac.CreateForms
{
    /// <summary>
    /// Summary description for ucPathFromEdge.
    /// </summary>
    public class ucPathFromEdge : CommonUCInterface
    {
        private System.Windows.Forms.Button _btnDelete;
        private System.Windows.Forms.Button _btnClearAllEdges;
        private System.Windows.Forms.Label _edgesListLabel;
        private ListBox _edgeListCtrl;
        private PosInput m_faceNormal;
        private ToolTip m_ToolTip;

        // control which mark if all data are entered
        public bool _pickDataAllEntered = false;
        /// <summary>
        /// Picked edges in path order; this is the list returned by the Edges property, not a copy.
        /// </summary>
        private List<Edge> _edges = new List<Edge>();
        /// <summary>
        /// Parallel to _edges: entry k says whether edge k is traversed from its end vertex to its
        /// start vertex. Every insert, remove and swap in _edges has a matching change here.
        /// </summary>
        private List<bool> _directionReversed = new List<bool>();  //if the direction of edge is different with path from edge
        /// <summary>
        /// Previous list selection; lets the selection handler tell a repeated selection of row 0
        /// (turn picking off) from a fresh one (turn picking on).
        /// </summary>
        private int _lastSelectedIndex = -1;

        Part _referencePart = null;  // part which the edges locate on 
        private bool _enableControl = false;
        /// <summary>
        /// Indicator drawing all generated points; rebuilt only when UpdateIndicator is called with
        /// updatePoints true.
        /// </summary>
        private IndicatorObject _indicatorEdges = null;
        /// <summary>
        /// Indicator for the edge in the selected list row, drawn in its current direction.
        /// </summary>
        private IndicatorObject _indicatorSelectedEdge = null;

        /// <summary>
        /// True while FaceNormalGraphicPicker_GraphicPick is attached to GraphicPicker.GraphicPick.
        /// </summary>
        bool _FaceNormalGrapickPickModeActive = false;
        /// <summary>
        /// Set when TemporaryShowOrHideControl detaches the face-normal handler, so the matching
        /// show call knows to attach it again.
        /// </summary>
        private bool _TemporaryFaceNormalGraphicPickHidden = false;

        private PosInputData posInputData;
        private NumericUpDown _maxLength;
        private Label _lbMaxLen;
        private Label _lbMaxAng;
        private NumericUpDown _maxAngle;
        private Button _btnChangeDirection;
        private Button _btnMoveUp;
        private Button _btnMoveDown;
        private Label _lbLenTolerance;
        private NumericUpDown _lenTolerance;
        private IContainer components = null;

        //All calculated points lists, for pass generation, later this pass will be set to a FaceBasedRoutine
        private PathGeneration.Pass m_pass;  //for we need keep the parameter in face, so cannot push/pop directly
        /// <summary>
        /// Points generated from m_pass; GenerateAllPoints replaces it through an out parameter.
        /// </summary>
        private List<facetPoint> m_allPointsList = new List<facetPoint>();

        /// <summary>
        /// Designer layout. BuildControls later overrides the increments, minimums and decimal
        /// places set here for the three numeric inputs.
        /// </summary>
        private void InitializeComponent()
        {
            _btnDelete = new System.Windows.Forms.Button();
            _btnClearAllEdges = new System.Windows.Forms.Button();
            _edgesListLabel = new System.Windows.Forms.Label();
            _edgeListCtrl = new ListBox();
            m_faceNormal = new PosInput();
            _maxLength = new NumericUpDown();
            _lbMaxLen = new Label();
            _lbMaxAng = new Label();
            _maxAngle = new NumericUpDown();
            _btnChangeDirection = new Button();
            _btnMoveUp = new Button();
            _btnMoveDown = new Button();
            _lbLenTolerance = new Label();
            _lenTolerance = new NumericUpDown();
            ((ISupportInitialize)(_maxLength)).BeginInit();
            ((ISupportInitialize)(_maxAngle)).BeginInit();
            ((ISupportInitialize)(_lenTolerance)).BeginInit();
            SuspendLayout();
            // 
            // _btnDelete
            // 
            _btnDelete.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            _btnDelete.Image = Properties.Resources.Remove;
            _btnDelete.Location = new System.Drawing.Point(226, 115);
            _btnDelete.Name = "_btnDelete";
            _btnDelete.Size = new System.Drawing.Size(25, 23);
            _btnDelete.TabIndex = 4;
            _btnDelete.UseVisualStyleBackColor = true;
            _btnDelete.Click += new System.EventHandler(_btnDelete_Click);
            // 
            // _btnClearAllEdges
            // 
            _btnClearAllEdges.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            _btnClearAllEdges.Location = new System.Drawing.Point(3, 189);
            _btnClearAllEdges.Name = "_btnClearAllEdges";
            _btnClearAllEdges.Size = new System.Drawing.Size(64, 23);
            _btnClearAllEdges.TabIndex = 10;
            _btnClearAllEdges.Text = "Clear All";
            _btnClearAllEdges.UseVisualStyleBackColor = true;
            _btnClearAllEdges.Click += new System.EventHandler(_btnClearAllEdges_Click);
            // 
            // _edgesListLabel
            // 
            _edgesListLabel.AutoSize = true;
            _edgesListLabel.Location = new System.Drawing.Point(3, 3);
            _edgesListLabel.Name = "_edgesListLabel";
            _edgesListLabel.Size = new System.Drawing.Size(54, 13);
            _edgesListLabel.TabIndex = 0;
            _edgesListLabel.Text = "Edge  List";
            // 
            // _edgeListCtrl
            // 
            _edgeListCtrl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            _edgeListCtrl.FormattingEnabled = true;
            _edgeListCtrl.HorizontalScrollbar = true;
            _edgeListCtrl.Location = new System.Drawing.Point(3, 33);
            _edgeListCtrl.Name = "_edgeListCtrl";
            _edgeListCtrl.Size = new System.Drawing.Size(217, 147);
            _edgeListCtrl.TabIndex = 1;
            _edgeListCtrl.SelectedIndexChanged += new System.EventHandler(_edgeListCtrl_SelectedIndexChanged);
            // 
            // m_faceNormal
            // 
            m_faceNormal.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            m_faceNormal.Index = 0;
            m_faceNormal.IsActive = false;
            m_faceNormal.Location = new System.Drawing.Point(3, 296);
            m_faceNormal.Name = "m_faceNormal";
            m_faceNormal.ShowArrow = false;
            m_faceNormal.Size = new System.Drawing.Size(240, 34);
            m_faceNormal.TabIndex = 11;
            // 
            // _maxLength
            // 
            _maxLength.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            _maxLength.Increment = new decimal(new int[] {
                1, 0, 0, 65536});
            _maxLength.Location = new System.Drawing.Point(122, 239);
            _maxLength.Maximum = new decimal(new int[] {
                10000,
                0,
                0,
                0});
            _maxLength.Name = "_maxLength";
            _maxLength.Size = new System.Drawing.Size(121, 20);
            _maxLength.TabIndex = 7;
            _maxLength.ValueChanged += new System.EventHandler(_maxLength_ValueChanged);
            // 
            // _lbMaxLen
            // 
            _lbMaxLen.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            _lbMaxLen.AutoSize = true;
            _lbMaxLen.Location = new System.Drawing.Point(0, 241);
            _lbMaxLen.Name = "_lbMaxLen";
            _lbMaxLen.Size = new System.Drawing.Size(88, 13);
            _lbMaxLen.TabIndex = 6;
            _lbMaxLen.Text = "Max Length(mm):";
            // 
            // _lbMaxAng
            // 
            _lbMaxAng.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            _lbMaxAng.AutoSize = true;
            _lbMaxAng.Location = new System.Drawing.Point(1, 267);
            _lbMaxAng.Name = "_lbMaxAng";
            _lbMaxAng.Size = new System.Drawing.Size(84, 13);
            _lbMaxAng.TabIndex = 8;
            _lbMaxAng.Text = "Max Angle(deg):";
            // 
            // _maxAngle
            // 
            _maxAngle.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            _maxAngle.Increment = new decimal(new int[] {
                1,
                0,
                0,
                131072});
            _maxAngle.Location = new System.Drawing.Point(122, 265);
            _maxAngle.Maximum = new decimal(new int[] {
                360,
                0,
                0,
                0});
            _maxAngle.Name = "_maxAngle";
            _maxAngle.Size = new System.Drawing.Size(121, 20);
            _maxAngle.TabIndex = 9;
            _maxAngle.ValueChanged += new System.EventHandler(_maxAngle_ValueChanged);
            // 
            // _btnChangeDirection
            // 
            _btnChangeDirection.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            _btnChangeDirection.Image = Properties.Resources.ChangeDirection;
            _btnChangeDirection.Location = new System.Drawing.Point(226, 156);
            _btnChangeDirection.Name = "_btnChangeDirection";
            _btnChangeDirection.Size = new System.Drawing.Size(25, 23);
            _btnChangeDirection.TabIndex = 5;
            _btnChangeDirection.UseVisualStyleBackColor = true;
            _btnChangeDirection.Click += new System.EventHandler(_btnChangeDirection_Click);
            // 
            // _btnMoveUp
            // 
            _btnMoveUp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            _btnMoveUp.Image = Properties.Resources.ArrowUp;
            _btnMoveUp.Location = new System.Drawing.Point(226, 33);
            _btnMoveUp.Name = "_btnMoveUp";
            _btnMoveUp.Size = new System.Drawing.Size(25, 23);
            _btnMoveUp.TabIndex = 2;
            _btnMoveUp.UseVisualStyleBackColor = true;
            _btnMoveUp.Click += new System.EventHandler(_btnMoveUp_Click);
            // 
            // _btnMoveDown
            // 
            _btnMoveDown.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            _btnMoveDown.Image = Properties.Resources.ArrowDown;
            _btnMoveDown.Location = new System.Drawing.Point(226, 74);
            _btnMoveDown.Name = "_btnMoveDown";
            _btnMoveDown.Size = new System.Drawing.Size(25, 23);
            _btnMoveDown.TabIndex = 3;
            _btnMoveDown.UseVisualStyleBackColor = true;
            _btnMoveDown.Click += new System.EventHandler(_btnMoveDown_Click);
            // 
            // _lbLenTolerance
            // 
            _lbLenTolerance.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            _lbLenTolerance.AutoSize = true;
            _lbLenTolerance.Location = new System.Drawing.Point(0, 216);
            _lbLenTolerance.Name = "_lbLenTolerance";
            _lbLenTolerance.Size = new System.Drawing.Size(116, 13);
            _lbLenTolerance.TabIndex = 12;
            _lbLenTolerance.Text = "Length Tolerance(mm):";
            // 
            // _lenTolerance
            // 
            _lenTolerance.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            _lenTolerance.Increment = new decimal(new int[] {
                1,
                0,
                0,
                65536});
            _lenTolerance.Location = new System.Drawing.Point(122, 213);
            _lenTolerance.Maximum = new decimal(new int[] {
                10000,
                0,
                0,
                0});
            _lenTolerance.Name = "_lenTolerance";
            _lenTolerance.Size = new System.Drawing.Size(121, 20);
            _lenTolerance.TabIndex = 13;
            _lenTolerance.ValueChanged += new System.EventHandler(_lenTolerance_ValueChanged);
            // 
            // ucPathFromEdge
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_lbLenTolerance);
            Controls.Add(_lenTolerance);
            Controls.Add(_btnMoveDown);
            Controls.Add(_btnMoveUp);
            Controls.Add(_btnChangeDirection);
            Controls.Add(_maxAngle);
            Controls.Add(_lbMaxAng);
            Controls.Add(_lbMaxLen);
            Controls.Add(_maxLength);
            Controls.Add(m_faceNormal);
            Controls.Add(_btnDelete);
            Controls.Add(_btnClearAllEdges);
            Controls.Add(_edgesListLabel);
            Controls.Add(_edgeListCtrl);
            Name = "ucPathFromEdge";
            Size = new System.Drawing.Size(254, 344);
            ((ISupportInitialize)(_maxLength)).EndInit();
            ((ISupportInitialize)(_maxAngle)).EndInit();
            ((ISupportInitialize)(_lenTolerance)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
        #region define properties
        public ucPathFromEdge()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Runs after InitializeComponent because it sets values and tooltips on the controls
            // created there.
            BuildControls();
        }
        public List<Edge> Edges
        {
            get
            {
                return _edges;
            }
        }


        /// <summary>
        /// Switches the panel on or off; nothing happens unless the value actually changes.
        /// </summary>
        public bool EnableControl
        {
            get { return _enableControl; }
            set
            {
                if (_enableControl != value)
                {
                    _enableControl = value;
                    if (_enableControl)
                    {
                        // The flag guards against attaching the handler twice; it is set before
                        // SelectedIndex = 0 below, so the selection handler that fires then does
                        // not attach it again.
                        if (!_GraphicPickModeActive)
                        {
                            ABB.Robotics.RobotStudio.Stations.Forms.GraphicPicker.GraphicPick +=
                                new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                            _GraphicPickModeActive = true;

                            if (GraphicControl.ActiveGraphicControl != null &&
                                GraphicControl.ActiveGraphicControl.Picker != null)
                            {
                                // Face selection with physical-curve snapping is the picker setup
                                // used for edge picking; face-normal picking uses the same mode
                                // but no snapping.
                                GraphicControl.ActiveGraphicControl.Picker.SelectionMode =
                                    ABB.Robotics.RobotStudio.Stations.Forms.SelectionModes.Face;
                                GraphicControl.ActiveGraphicControl.Picker.SnapMode =
                                    SnapMode.PhysicalCurve;
                            }
                        }
                        _edgeListCtrl.SelectedIndex = 0;

                        // reset for marking entering new data
                        _pickDataAllEntered = false;
                        // Only the selected-edge indicator is refreshed here; the point indicator
                        // is left as it is.
                        UpdateIndicator(false);
                    }
                    else
                    {
                        // Turning off discards all picked edges and generated points and restores
                        // the list to just the "add edge" row.
                        _edges.Clear();
                        _directionReversed.Clear();
                        _edgeListCtrl.Items.Clear();
                        _edgeListCtrl.Items.Add(ResManager.GetString("AlongEdge_AddEdge"));
                        m_allPointsList.Clear();
                        SetBtnStatus();
                        if (_GraphicPickModeActive)
                        {
                            _GraphicPickModeActive = false;
                            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                        }
                        if (_FaceNormalGrapickPickModeActive)
                        {
                            _FaceNormalGrapickPickModeActive = false;
                            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(FaceNormalGraphicPicker_GraphicPick);
                        }
                        // Passing true also resets the face-normal input.
                        RemoveIndicator(true);
                    }
                }
            }
        }
        public Part ReferencePart
        {
            get { return _referencePart; }
        }

        /// <summary>
        /// Returns a default-constructed vector when the face-normal input is null.
        /// </summary>
        public Vector3 FaceNormalPos
        {
            get
            {
                if (m_faceNormal != null)
                {
                    return m_faceNormal.Position;
                }
                return new Vector3();
            }
        }

        public Vector3 FaceNormalVector
        {
            get
            {
                if (m_faceNormal != null)
                {
                    return m_faceNormal.FaceNormal;
                }
                return new Vector3();
            }
        }

        public List<facetPoint> PointList
        {
            get { return m_allPointsList; }
        }
        #endregion
        #region event handler

        /// <summary>
        /// Adds the edge nearest the picked point of a face, but only while row 0 is selected and
        /// the control is enabled. A small sphere (radius 0.005) is placed at the picked position.
        /// Each edge of every loop of the face is joined into a body, positioned with the part's
        /// global transform, and tested for an intersection with the sphere. The first edge that
        /// intersects is appended unless it is already in the list, and the method returns.
        /// </summary>
        protected override void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            try
            {
                if (_edgeListCtrl.SelectedIndex == 0 && _enableControl)
                {

                    Face face = e.PickedObject as Face;
                    if (face == null)
                    {
                        return;
                    }

                    Part Part1 = face.Body.Parent as Part;

                    // This sphere is the test probe for the intersection checks below.
                    Body body1 = Body.CreateSolidSphere(new Vector3(), 0.005);
                    body1.Transform.GlobalMatrix = new Matrix4(e.PickedPosition);

                    int Loopcount = face.Loops.Count;
                    for (int i = 0; i < Loopcount; i++)
                    {
                        Loop precLoop = face.Loops[i];
                        int Coedgecount = precLoop.Coedges.Count;
                        for (int j = 0; j < Coedgecount; j++)
                        {
                            Edge E1 = precLoop.Coedges[j].Edge;
                            Body[] bodies = new Body[1];
                            try
                            {
                                //catch join error, for the edge is the line, cannot join to a body
                                bodies = Body.JoinEdges(new Edge[] { E1, E1 }, 0);
                                if (bodies != null && bodies.Length > 0)
                                {
                                    bodies[0].Transform.GlobalMatrix = Part1.Transform.GlobalMatrix;
                                    if (Body.CreateIntersectionCurve(bodies[0], body1) != null)
                                    {
                                        if (!_edges.Contains(E1))
                                        {
                                            // The list text uses the edge's hash code; the Edge
                                            // object itself is kept only in _edges.
                                            _edgeListCtrl.Items.Add("Edge: " + E1.GetHashCode().ToString());
                                            _edges.Add(E1);
                                            // New edges start in their own direction.
                                            _directionReversed.Add(false);
                                            UpdateCurveIndicator();
                                        }

                                        // Keeps row 0 selected so the user can go on picking
                                        // edges.
                                        _edgeListCtrl.SelectedIndex = 0;
                                        return;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles a pick while face-normal picking is active. When the input is in face mode and a
        /// face is hit, the input matrix is aligned to the face normal at the picked point, and
        /// only if LgPpFace can compute that normal. In point mode the matrix becomes a pure
        /// translation to the picked position.
        /// </summary>
        private void FaceNormalGraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            try
            {
                if (m_faceNormal != null && e.PickedObject != null)
                {
                    if (e.PickedObject is Face && m_faceNormal.SelectFace)
                    {
                        posInputData = m_faceNormal.GetActivePosInputData();

                        LgPpFace lgFace = new LgPpFace((Face)e.PickedObject);
                        if (lgFace.UpdateNormalVector(e.PickedPosition))
                        {
                            m_faceNormal.Matrix = lgFace.AlignedMatrix;
                        }
                    }
                    else if (!m_faceNormal.SelectFace)
                    {
                        posInputData = m_faceNormal.GetActivePosInputData();
                        m_faceNormal.Matrix = new Matrix4(e.PickedPosition);
                    }
                }
                // Marked as entered even when no matrix was set, which can enable OK if edges
                // exist.
                _pickDataAllEntered = true;
                SetBtnStatus();
            }
            catch
            {
                MainClass.OutputLog("FaceNormal_GraphicPicker_GraphicPick: catch");
            }
        }

        /// <summary>
        /// Toggles face-normal picking from the position input. If the arrow is showing, picking is
        /// turned off and the arrow hidden. Otherwise edge picking is detached and the list
        /// deselected, and then face-normal picking is attached with face selection and no
        /// snapping.
        /// </summary>
        private void PosInput_SelectPosInput(object r, EventArgs e)
        {
            if (m_faceNormal.ShowArrow)
            {
                //the temporary shape is already active, remove graphic picker as well
                if (_FaceNormalGrapickPickModeActive)
                {
                    _FaceNormalGrapickPickModeActive = false;
                    GraphicPicker.GraphicPick -= new GraphicPickEventHandler(FaceNormalGraphicPicker_GraphicPick);
                }

                m_faceNormal.ShowArrow = false;
            }
            else
            {
                if (_GraphicPickModeActive)
                {
                    _GraphicPickModeActive = false;
                    GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                    // A selection of -1 does nothing in the selection handler except refresh
                    // buttons and indicators, so edge picking stays off.
                    _edgeListCtrl.SelectedIndex = -1;   //deselect current seleced one
                }
                //only activate 
                if (!_FaceNormalGrapickPickModeActive)
                {
                    GraphicPicker.GraphicPick += new GraphicPickEventHandler(FaceNormalGraphicPicker_GraphicPick);
                    _FaceNormalGrapickPickModeActive = true;
                }

                m_faceNormal.ShowArrow = true;

                if (GraphicControl.ActiveGraphicControl != null &&
                    GraphicControl.ActiveGraphicControl.Picker != null)
                {
                    GraphicControl.ActiveGraphicControl.Picker.SelectionMode =
                        ABB.Robotics.RobotStudio.Stations.Forms.SelectionModes.Face;
                    GraphicControl.ActiveGraphicControl.Picker.SnapMode =
                        SnapMode.None;
                }
            }
        }

        /// <summary>
        /// Handles three cases. Row 0 reported again while it was the previous selection turns edge
        /// picking off and clears the selection. Row 0 otherwise turns edge picking on. A row of 1
        /// or more centres the view on that edge's first vertex in path order. Any real selection
        /// also turns off face-normal picking, so the two modes never run together.
        /// </summary>
        private void _edgeListCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (_edgeListCtrl.SelectedIndex == _lastSelectedIndex && _lastSelectedIndex == 0)    //reopen to picking edge
                {
                    _lastSelectedIndex = -1;
                    // The handler is detached around the reset to -1 so that the change does not
                    // re-enter this method.
                    _edgeListCtrl.SelectedIndexChanged -= new System.EventHandler(_edgeListCtrl_SelectedIndexChanged);
                    _edgeListCtrl.SelectedIndex = -1;
                    _edgeListCtrl.SelectedIndexChanged += new System.EventHandler(_edgeListCtrl_SelectedIndexChanged);
                    //should deactivate picking mode
                    if (_GraphicPickModeActive)
                    {
                        GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                        _GraphicPickModeActive = false;
                    }
                }
                else if (_edgeListCtrl.SelectedIndex == 0)  //go to index = 0: set edge picking mode
                {
                    if (!_GraphicPickModeActive)
                    {
                        GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                        _GraphicPickModeActive = true;
                        if (GraphicControl.ActiveGraphicControl != null &&
                            GraphicControl.ActiveGraphicControl.Picker != null)
                        {
                            GraphicControl.ActiveGraphicControl.Picker.SelectionMode =
                                ABB.Robotics.RobotStudio.Stations.Forms.SelectionModes.Face;
                            GraphicControl.ActiveGraphicControl.Picker.SnapMode =
                                SnapMode.PhysicalCurve;

                        }
                    }
                }
                else if (_edgeListCtrl.SelectedIndex >= 1)  //go to a index in the list : should view the edge
                {
                    Edge e1 = _edges[_edgeListCtrl.SelectedIndex - 1];
                    // For a reversed edge the path starts at its end vertex, so the view centres
                    // there. The vertex is transformed by the body's global matrix to get a world
                    // position.
                    if (_directionReversed[_edgeListCtrl.SelectedIndex - 1])
                    {
                        SetViewCenter(e1.EndVertex.Position.TransformPoint(e1.Body.Transform.GlobalMatrix,
                                                       Matrix4.Identity));
                    }
                    else
                    {
                        SetViewCenter(e1.StartVertex.Position.TransformPoint(e1.Body.Transform.GlobalMatrix,
                                                           Matrix4.Identity));
                    }

                }
                // Recorded after the branches so that the next call can detect a repeated
                // selection of row 0.
                _lastSelectedIndex = _edgeListCtrl.SelectedIndex;
                if (_edgeListCtrl.SelectedIndex >= 0)
                {
                    if (m_faceNormal.ShowArrow)
                    {
                        //the temporary shape is already active, remove graphic picker 
                        if (_FaceNormalGrapickPickModeActive)
                        {
                            _FaceNormalGrapickPickModeActive = false;
                            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(FaceNormalGraphicPicker_GraphicPick);
                        }
                        m_faceNormal.ShowArrow = false;
                    }
                }

                SetBtnStatus();
                UpdateIndicator(false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Moves the selected edge one place earlier. Row 1 is excluded because the row above it is
        /// the fixed "add edge" item. Example: selecting row 3 moves _edges[2] to index 1 and swaps
        /// _directionReversed[1] and [2], so each flag stays with its edge.
        /// </summary>
        private void _btnMoveUp_Click(object sender, EventArgs e)
        {
            if (_edgeListCtrl.SelectedIndex >= 2)
            {
                int index1 = _edgeListCtrl.SelectedIndex;
                object selectText = _edgeListCtrl.SelectedItem;
                _edgeListCtrl.Items.RemoveAt(index1);
                _edgeListCtrl.Items.Insert(index1 - 1, selectText);
                // Setting the selection here fires the selection handler before _edges is
                // reordered below.
                _edgeListCtrl.SelectedIndex = index1 - 1;

                int eFindex = index1 - 1;   //in _edges, the order is the same with the list of control, but there is not temporary frame
                Edge e1 = _edges[eFindex];
                _edges.RemoveAt(eFindex);
                _edges.Insert(eFindex - 1, e1);

                bool b1 = _directionReversed[eFindex - 1];
                _directionReversed[eFindex - 1] = _directionReversed[eFindex];
                _directionReversed[eFindex] = b1;

                SetBtnStatus();
                UpdateCurveIndicator();
            }
        }

        /// <summary>
        /// Moves the selected edge one place later; the last row cannot move down. Example: with
        /// rows 0..3, row 2 moves _edges[1] to index 2, and the two direction flags are swapped to
        /// follow it.
        /// </summary>
        private void _btnMoveDown_Click(object sender, EventArgs e)
        {
            if (_edgeListCtrl.SelectedIndex >= 1 && _edgeListCtrl.SelectedIndex < (_edgeListCtrl.Items.Count - 1))
            {
                int index1 = _edgeListCtrl.SelectedIndex;
                object selectText = _edgeListCtrl.SelectedItem;
                _edgeListCtrl.Items.RemoveAt(index1);
                _edgeListCtrl.Items.Insert(index1 + 1, selectText);
                _edgeListCtrl.SelectedIndex = index1 + 1;

                int eFindex = index1 - 1;   //in _edges, the order is the same with the list of control, but there is not temporary frame
                Edge e1 = _edges[eFindex];
                _edges.RemoveAt(eFindex);
                _edges.Insert(eFindex + 1, e1);

                bool b1 = _directionReversed[eFindex + 1];
                _directionReversed[eFindex + 1] = _directionReversed[eFindex];
                _directionReversed[eFindex] = b1;

                SetBtnStatus();
                UpdateCurveIndicator();
            }
        }

        /// <summary>
        /// Deletes the selected edge and its direction flag. The same row stays selected when one
        /// still exists there, so the following edge becomes selected.
        /// </summary>
        private void _btnDelete_Click(object sender, EventArgs e)
        {
            if (_edgeListCtrl.SelectedIndex >= 1)
            {
                int index1 = _edgeListCtrl.SelectedIndex;
                _edgeListCtrl.Items.RemoveAt(index1);
                if (index1 < _edgeListCtrl.Items.Count)
                {
                    _edgeListCtrl.SelectedIndex = index1;
                }
                int eFindex = index1 - 1;   //in _edges, the order is the same with the list of control, but there is not temporary frame
                _edges.RemoveAt(eFindex);       //_edges.Count should equal _edgeListCtrl.Items.Count - 1
                if (eFindex < _directionReversed.Count)
                {
                    _directionReversed.RemoveAt(eFindex);
                }
                SetBtnStatus();
                UpdateCurveIndicator();
            }
        }

        /// <summary>
        /// Clears all edges after an OK/Cancel confirmation; does nothing when only the "add edge"
        /// row exists.
        /// </summary>
        private void _btnClearAllEdges_Click(object sender, EventArgs e)
        {
            if (_edgeListCtrl.Items.Count > 1)
            {
                if (MessageBox.Show(ResManager.GetString("MSG_ClearAllEdges"), this.Text,
                    System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                {
                    _edgeListCtrl.Items.Clear();
                    _edgeListCtrl.Items.Add(ResManager.GetString("AlongEdge_AddEdge"));
                    // Resetting to -1 first makes the selection of row 0 count as a fresh one, so
                    // edge picking is turned on and not off.
                    _lastSelectedIndex = -1;
                    _edgeListCtrl.SelectedIndex = 0;
                    _edges.Clear();
                    _directionReversed.Clear();
                    SetBtnStatus();
                    UpdateCurveIndicator();
                }
            }
        }

        /// <summary>
        /// Flips the traversal direction of the selected edge and regenerates points; the edge
        /// order is unchanged.
        /// </summary>
        private void _btnChangeDirection_Click(object sender, EventArgs e)
        {
            int index1 = _edgeListCtrl.SelectedIndex;
            if (index1 >= 1)
            {
                int edgeIndex = index1 - 1;
                _directionReversed[edgeIndex] = !_directionReversed[edgeIndex];
                UpdateCurveIndicator();
            }
        }

        /// <summary>
        /// Each of the three numeric inputs regenerates the points on change. That includes the
        /// default values set in BuildControls, which arrive before the control is enabled, so the
        /// indicators are not drawn then.
        /// </summary>
        private void _lenTolerance_ValueChanged(object sender, EventArgs e)
        {
            UpdateCurveIndicator();
        }

        private void _maxLength_ValueChanged(object sender, EventArgs e)
        {
            UpdateCurveIndicator();
        }

        private void _maxAngle_ValueChanged(object sender, EventArgs e)
        {
            UpdateCurveIndicator();
        }
        #endregion

        #region member functions
        /// <summary>
        /// Hides or shows this panel's indicators. On hide, an active face-normal handler is
        /// detached and remembered; on show, it is attached again. _FaceNormalGrapickPickModeActive
        /// stays true throughout, so the later clean-up still sees the handler as owned.
        /// </summary>
        public override void TemporaryShowOrHideControl(bool showOrHide)
        {
            //picking edge in side this control is already blocked, just hide the new indicators, faceNormal is changed
            //upper caller interface has been disactivated, no need to recover again

            if (_indicatorEdges != null)
            {
                _indicatorEdges.Visible = showOrHide;
            }
            if (_indicatorSelectedEdge != null)
            {
                _indicatorSelectedEdge.Visible = showOrHide;
            }

            if (showOrHide)
            {
                if (_TemporaryFaceNormalGraphicPickHidden)
                {
                    GraphicPicker.GraphicPick += new GraphicPickEventHandler(FaceNormalGraphicPicker_GraphicPick);
                    _TemporaryFaceNormalGraphicPickHidden = false;
                }
            }
            else
            {
                if (_FaceNormalGrapickPickModeActive)
                {
                    GraphicPicker.GraphicPick -= new GraphicPickEventHandler(FaceNormalGraphicPicker_GraphicPick);
                    _TemporaryFaceNormalGraphicPickHidden = true;
                }
            }
            base.TemporaryShowOrHideControl(showOrHide);
        }

        /// <summary>
        /// Code setup that runs after the designer code. It creates the tooltip container, which
        /// Dispose frees, and sets the defaults: tolerance 1 mm, maximum length 1000 mm and maximum
        /// angle 45 degrees. It also sets up the face-normal input from the world reference frame,
        /// using the global temporary sphere radius.
        /// </summary>
        private void BuildControls()
        {
            components = new System.ComponentModel.Container();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_ToolTip.Active = true;
            this.m_ToolTip.AutomaticDelay = 500;
            this.m_ToolTip.AutoPopDelay = 60000;
            _lenTolerance.Value = 1;
            _maxLength.Value = 1000;
            _maxAngle.Value = 45;

            this.m_ToolTip.SetToolTip(m_faceNormal, ResManager.GetString("ToolTip_PathBaseNormal"));
            this.m_ToolTip.SetToolTip(_edgeListCtrl, ResManager.GetString("ToolTip_EdgeList"));

            m_faceNormal.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_faceNormal.SelectPosInput += new PosInput.PosInputEventHandler(PosInput_SelectPosInput);
            Matrix4 dummyMatrix = new WorldRefCoordSys().Transform.GlobalMatrix;
            m_faceNormal.InitControl(0, 2, dummyMatrix);

            posInputData = new PosInputData(InterfaceHelper.TextBasePlate, InterfaceHelper.TextBasePlateNormal, 16, 0,
              true, true, true);
            double radius = ProcessPac.ppSupport.AppSettings.Global.TemporaryObjectSizes.SphereRadius;
            m_faceNormal.ActivateControl(posInputData, radius);

            _edgesListLabel.Text = ResManager.GetString("AlongEdge_EdgeList");
            _edgeListCtrl.Items.Add(ResManager.GetString("AlongEdge_AddEdge"));
            _btnClearAllEdges.Text = ResManager.GetString("AlongEdge_ClearAllPoints");


            _lenTolerance.Increment = 1;
            // A minimum above zero keeps the tolerance and maximum length from being set to zero.
            _lenTolerance.Minimum = 0.0001M;
            _lenTolerance.DecimalPlaces = 3;
            this.m_ToolTip.SetToolTip(_lenTolerance, ResManager.GetString("ToolTip_FacetLengthTolerance"));
            _maxLength.Increment = 1;
            _maxLength.Minimum = 0.0001M;
            _maxLength.DecimalPlaces = 3;
            this.m_ToolTip.SetToolTip(_maxLength, ResManager.GetString("ToolTip_FacetMaxLength"));
            _maxAngle.Increment = 0.1M;
            _maxAngle.DecimalPlaces = 3;
            this.m_ToolTip.SetToolTip(_maxAngle, ResManager.GetString("ToolTip_FacetMaxAngle"));
            SetBtnStatus();
        }

        protected override void Dispose(bool disposing)
        {
            // Turning the control off clears state, detaches both pick handlers and resets the
            // face-normal input; the checks below cover a handler whose flag is still set.
            this.EnableControl = false;
            if (_GraphicPickModeActive)
            {
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                _GraphicPickModeActive = false;
            }
            if (_FaceNormalGrapickPickModeActive)
            {
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(FaceNormalGraphicPicker_GraphicPick);
                _FaceNormalGrapickPickModeActive = false;
            }
            if (m_faceNormal != null)
            {
                m_faceNormal.ResetControl();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Edge buttons are enabled only while an edge row (1 or more) is selected. OK is turned
        /// off when no edge exists and turned on only when edges exist and face-normal data has
        /// been picked; otherwise its state is left unchanged.
        /// </summary>
        private void SetBtnStatus()
        {
            //deactive all up down, delete body button if no body is selected
            if (_edgeListCtrl.SelectedIndex >= 1)
            {
                _btnMoveUp.Enabled = true;
                _btnMoveDown.Enabled = true;
                _btnDelete.Enabled = true;
                _btnChangeDirection.Enabled = true;
            }
            else
            {
                _btnMoveUp.Enabled = false;
                _btnMoveDown.Enabled = false;
                _btnDelete.Enabled = false;
                _btnChangeDirection.Enabled = false;
            }
            if (_edgeListCtrl.Items.Count <= 1)
            {
                SendOKEnabled(false);
            }
            else
            {
                if (_pickDataAllEntered)
                    SendOKEnabled(true);
            }
        }

        private void SetViewCenter(Vector3 Position)
        {
            // Centres every focusable graphics window on the position; 0.15f is passed through to
            // ViewCenter as is.
            foreach (Window mainWindow in UIEnvironment.Windows)
            {
                if (mainWindow.Control is GraphicControl)
                {
                    GraphicControl control = (GraphicControl)mainWindow.Control;
                    if (control.CanFocus)
                    {
                        control.ViewCenter(Position, 0.15f);
                    }
                }
            }

        }

        /// <summary>
        /// Converts the inputs from millimetres and degrees to metres and radians and regenerates
        /// the points. Example: 1 mm gives 0.001, 1000 mm gives 1.0, and 45 degrees gives 45 / 180
        /// * 3.1415926 ≈ 0.7854.
        /// </summary>
        public void UpdateCurveIndicator()
        {
            //for only _lenTolerance, _maxLength, _maxAngle changed here, update these values
            double curveLengthTolerance, curveMaxLength, curveMaxAngle;
            curveLengthTolerance = (double)_lenTolerance.Value / 1000d;
            curveMaxLength = (double)_maxLength.Value / 1000d;
            curveMaxAngle = (double)_maxAngle.Value / 180d * 3.1415926;

            GenerateAllPoints(curveLengthTolerance, curveMaxLength, curveMaxAngle);
            UpdateIndicator(true);
        }

        /// <summary>
        /// Does nothing while the control is disabled. With updatePoints it rebuilds the point
        /// indicator, and none is drawn if no points exist. The selected-edge indicator is always
        /// rebuilt from the selected row and its direction flag.
        /// </summary>
        public void UpdateIndicator(bool updatePoints)
        {
            if (_enableControl) //avoid called in AddParameters, has not initialized yet
            {
                if (updatePoints)
                {
                    if (_indicatorEdges != null)
                    {
                        _indicatorEdges.Remove();
                        _indicatorEdges = null;
                    }
                    if (m_allPointsList != null && m_allPointsList.Count > 0)
                    {
                        _indicatorEdges = IndicatorObject.CreateIndicatorFromPointLists(m_allPointsList, 1.0, 0);
                    }
                }

                if (_indicatorSelectedEdge != null)
                {
                    _indicatorSelectedEdge.Remove();
                    _indicatorSelectedEdge = null;
                }
                if (_edgeListCtrl.SelectedIndex > 0)
                {
                    Edge e1 = _edges[_edgeListCtrl.SelectedIndex - 1];
                    bool b1 = _directionReversed[_edgeListCtrl.SelectedIndex - 1];
                    if (e1 != null)
                    {
                        _indicatorSelectedEdge = IndicatorObject.CreateIndicatorFromEdge(e1, b1, 2.0, 10);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds _edges from the list rows after row 0, keeping only rows that hold Edge
        /// objects; _directionReversed is not touched.
        /// </summary>
        private void UpdateEdgesFromInterface()
        {
            //collect edges from list to interface
            _edges.Clear();
            for (int index1 = 1; index1 < _edgeListCtrl.Items.Count;index1++ )
            {
                Edge e1 = _edgeListCtrl.Items[index1] as Edge;
                if (e1 != null)
                {
                    _edges.Add(e1);
                }
            }
        }

        /// <summary>
        /// Removes both indicators; the face-normal input is reset only when asked.
        /// </summary>
        private void RemoveIndicator(bool resetFaceNormalIndicator)
        {
            if (_indicatorEdges != null)
            {
                _indicatorEdges.Remove();
                _indicatorEdges = null;
            }
            if (_indicatorSelectedEdge != null)
            {
                _indicatorSelectedEdge.Remove();
                _indicatorSelectedEdge = null;
            }
            if (resetFaceNormalIndicator && m_faceNormal != null)
            {
                m_faceNormal.ResetControl();
            }
        }

        /// <summary>
        /// Builds m_pass from the edges in list order with their direction flags, then splits it
        /// into m_allPointsList using the given tolerance, maximum segment length and maximum angle
        /// (metres and radians, as UpdateCurveIndicator passes them). PointList returns the list
        /// stored by the latest call.
        /// </summary>
        public void GenerateAllPoints(double lengthTolerance, double maxLength, double maxAngle)
        {
            PathFromEdges.CreateCurve(0.001, _edges,_directionReversed, out m_pass);
            PathFromEdges.CreatePointsList(m_pass, lengthTolerance, maxLength, maxAngle, out m_allPointsList);
        }
        #endregion
    }
}
