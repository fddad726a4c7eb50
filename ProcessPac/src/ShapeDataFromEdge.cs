/*
 * Collects edge loops from faces picked in the graphics window into one PathGenerator set to 2D
 * shape data mode, lists their edge ids, and writes the result as a RAPID module. Each graphic
 * pick is routed by _Pick: normally it adds the loop of the picked face, but after the reference
 * button it stores a location and after the nearest-point button it sets the entry edge and point.
 * _Pick falls back to Edge after every pick. ReferenceMatrix, Offset and the entry indices are
 * read from the controls only at export time. Deactivating the control unsubscribes from picks and
 * empties the generator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.ppSupport;

namespace ProcessPac
{
    /// <summary>
    /// Tool control of "Create 2D shape data": picks edge loops of faces, the reference frame
    /// (centre of the shape or a picked location) and the entry point, and writes the shape as a
    /// RAPID data module (PathGenerator.Create2DShapeData).
    /// </summary>
    public class ShapeDataFromEdge : ToolControlBase
    {
        /// <summary>
        /// Holds the segments of every picked loop; drawing, the entry-point search and the export
        /// all read it, and it is emptied by Clear and on deactivation.
        /// </summary>
        private PathGenerator _segments = new PathGenerator();
        /// <summary>
        /// Decides what the next graphic pick means; the two pick buttons arm it and the pick
        /// handler resets it.
        /// </summary>
        private enum ePick { Edge, Location, EntryPoint }
        private ePick _Pick = ePick.Edge;
        /// <summary>
        /// Last picked reference location; it is used only while m_rbLocation is checked and stays
        /// the zero vector until a location is picked.
        /// </summary>
        private Vector3 _Location = Vector3.ZeroVector;

        private ListBox listBoxEdges = new ListBox();
        private RadioButton m_rbCenter = new RadioButton();
        private RadioButton m_rbLocation = new RadioButton();
        private Button m_btnPickLocation = new Button();
        private NumericUpDown m_numEntryEdge = new NumericUpDown();
        private NumericUpDown m_numEntryPoint = new NumericUpDown();
        private Button m_btnPickNearest = new Button();
        private NumericUpDown m_numOffsetX = new NumericUpDown();
        private NumericUpDown m_numOffsetY = new NumericUpDown();
        private Button m_btnClear = new Button();
        private Button m_btnCreate = new Button();
        private Button m_btnClose = new Button();

        public ShapeDataFromEdge()
        {
            this.AutoSize = true;
            this.Caption = ResManager.GetString("ShapeData_DlgCaption");
            BuildControls();
            // Set before any loop is added, so every segment the generator builds is in 2D shape
            // data mode.
            _segments.Set2DShapeDataMode(true);

            // The subscription is removed in the Deactivate handler.
            GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;
            this.Deactivate += ShapeDataFromEdge_Deactivate;
        }

        /// <summary>Number of edges picked so far.</summary>
        public int EdgeCount
        {
            get { return listBoxEdges.Items.Count; }
        }

        private void BuildControls()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.FlowDirection = FlowDirection.TopDown;
            panel.AutoSize = true;
            panel.WrapContents = false;

            listBoxEdges.Size = new Size(220, 100);
            m_rbCenter.Text = ResManager.GetString("ShapeData_Center");
            m_rbCenter.Checked = true;
            m_rbLocation.Text = ResManager.GetString("ShapeData_Location");
            m_btnPickLocation.Text = ResManager.GetString("ShapeData_RefCoordSys");
            m_btnPickLocation.Click += delegate { _Pick = ePick.Location; };
            m_btnPickNearest.Text = ResManager.GetString("ShapeData_PickNearestPt");
            m_btnPickNearest.Click += delegate { _Pick = ePick.EntryPoint; };
            // Entry edge and point are whole indices from 0 to 10000, since the default minimum is
            // 0 and no decimal places are set.
            m_numEntryEdge.Maximum = 10000;
            m_numEntryPoint.Maximum = 10000;
            // Offsets are shown with one decimal in mm, so 25.5 becomes 0.0255 m in Offset.
            foreach (NumericUpDown num in new NumericUpDown[] { m_numOffsetX, m_numOffsetY })
            {
                num.DecimalPlaces = 1;
                num.Minimum = -10000;
                num.Maximum = 10000;
            }
            m_btnClear.Text = ResManager.GetString("AlongEdge_ClearAllPoints");
            m_btnClear.Click += delegate { ClearEdges(); };
            m_btnCreate.Text = ResManager.GetString("ShapeData_CreateCut");
            m_btnCreate.Click += m_btnCreate_Click;
            m_btnClose.Text = ResManager.GetString("COMMAND_BUTTON_TEXT_CLOSE");
            m_btnClose.Click += delegate { ToolControlServices.CloseActiveToolControl(); };

            panel.Controls.Add(NewLabel("ShapeData_Edge"));
            panel.Controls.Add(listBoxEdges);
            panel.Controls.Add(NewLabel("ShapeData_PathFrame"));
            panel.Controls.Add(m_rbCenter);
            panel.Controls.Add(m_rbLocation);
            panel.Controls.Add(m_btnPickLocation);
            panel.Controls.Add(NewLabel("ShapeData_EntryPoint"));
            panel.Controls.Add(m_numEntryEdge);
            panel.Controls.Add(NewLabel("ShapeData_PointInEdge"));
            panel.Controls.Add(m_numEntryPoint);
            panel.Controls.Add(m_btnPickNearest);
            panel.Controls.Add(NewLabel("ShapeData_LeadData"));
            panel.Controls.Add(m_numOffsetX);
            panel.Controls.Add(m_numOffsetY);
            panel.Controls.Add(m_btnClear);
            panel.Controls.Add(m_btnCreate);
            panel.Controls.Add(m_btnClose);
            this.Controls.Add(panel);
        }

        private static Label NewLabel(string Key)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Text = ResManager.GetString(Key);
            return label;
        }

        /// <summary>The shape's frame: its centre, or the picked location with the centre's orientation.</summary>
        public Matrix4 ReferenceMatrix
        {
            get
            {
                Matrix4 refMatrix = _segments.GetCenter();
                // The orientation always comes from the centre frame; only the translation is
                // replaced, so a picked point moves the frame without turning it.
                if (m_rbLocation.Checked)
                {
                    refMatrix.Translation = _Location;
                }
                return refMatrix;
            }
        }

        /// <summary>Offset of the shape in the reference frame, in metres (the controls show mm).</summary>
        public Vector3 Offset
        {
            get { return new Vector3((double)m_numOffsetX.Value / 1000, (double)m_numOffsetY.Value / 1000, 0); }
        }

        /// <summary>Adds the edge loop of the face around the picked point after the loops picked before.</summary>
        public bool AddLoop(Face face, Vector3 point)
        {
            List<string> ids;
            Vector3 endPoint;
            // Snapshot of the loops already picked, taken before the generator's AddLoop changes
            // its path.
            PathSegment[] picked = _segments.GetSegementsArray();
            if (!_segments.AddLoop(face, point, out ids, out endPoint))
            {
                // Nothing is added to the list box when the generator rejects the pick.
                return false;
            }
            // The generator's AddLoop replaces its path by the loop, so the loops picked before go
            // in again ahead of it: the shape holds every listed edge.
            PathSegment[] loop = _segments.GetSegementsArray();
            _segments.Clear();
            foreach (PathSegment segment in picked.Concat(loop))
            {
                _segments.AddSegment(segment);
            }
            // The list box entries, not the segments, are what EdgeCount and the Create guard
            // count.
            foreach (string id in ids)
            {
                listBoxEdges.Items.Add(id);
            }
            // Redraws once, after the path has been rebuilt from both parts.
            _segments.UpdateGraphics();
            return true;
        }

        /// <summary>Sets the entry point to the generated position nearest to the given point.</summary>
        public void SetNearestEntryPoint(Vector3 point)
        {
            double minDistance = double.MaxValue;
            // Positions are computed in the current reference frame with a zero offset; the search
            // only reads them and changes nothing in the generator.
            foreach (PathGenerator.PathPos pos in _segments.GetSortedExportedPathPos(ReferenceMatrix, Vector3.ZeroVector, -1, -1))
            {
                double distance = pos.Pos.Translation.Distance(point);
                // Positions with a negative EdgeIndex are skipped; the strict less-than keeps the
                // first of equally near positions, and if none qualifies the controls keep their
                // values.
                if ((pos.EdgeIndex >= 0) && (distance < minDistance))
                {
                    minDistance = distance;
                    m_numEntryEdge.Value = pos.EdgeIndex;
                    m_numEntryPoint.Value = pos.PointIndex;
                }
            }
        }

        /// <summary>Writes the shape data module to the file.</summary>
        public void CreateShapeData(string FileName)
        {
            // The decimal control values are cast to int, so the indices shown are passed
            // unchanged.
            _segments.Create2DShapeData(FileName, ReferenceMatrix, Offset, (int)m_numEntryEdge.Value, (int)m_numEntryPoint.Value);
        }

        private void ClearEdges()
        {
            // Both are cleared together so the list and the path stay in step.
            _segments.Clear();
            listBoxEdges.Items.Clear();
        }

        private void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            switch (_Pick)
            {
                case ePick.Location:
                    // Checking the location option makes ReferenceMatrix use the picked point at
                    // once.
                    _Location = e.PickedPosition;
                    m_rbLocation.Checked = true;
                    break;
                case ePick.EntryPoint:
                    SetNearestEntryPoint(e.PickedPosition);
                    break;
                default:
                    // In edge mode, picks on anything other than a Face are ignored.
                    Face face = e.PickedObject as Face;
                    if (face != null)
                    {
                        AddLoop(face, e.PickedPosition);
                    }
                    break;
            }
            // Reset after every pick, so each button press arms a single pick only.
            _Pick = ePick.Edge;
        }

        private void m_btnCreate_Click(object sender, EventArgs e)
        {
            // Without picked edges the export is refused with a warning, before any file dialog
            // opens.
            if (listBoxEdges.Items.Count == 0)
            {
                MessageBox.Show(ResManager.GetString("MSG_SelectEdge"), this.Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The dialog is disposed after use; cancelling writes nothing.
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = this.Caption;
                dlg.DefaultExt = "mod";
                dlg.Filter = "RAPID Files(*.mod)|*.mod";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    CreateShapeData(dlg.FileName);
                }
            }
        }

        private void ShapeDataFromEdge_Deactivate(object sender, EventArgs e)
        {
            // Unsubscribing stops picks from reaching a control that is no longer active, and
            // clearing drops the picked path.
            GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
            _segments.Clear();
        }
    }
}
