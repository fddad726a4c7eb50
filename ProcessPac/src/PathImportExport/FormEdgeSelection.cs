/*
 * Lets the user pick, in the graphics view, the faces that surround a closed edge loop, starting
 * from the face of a given path segment, and turns them into an ordered list of edge and face
 * pairs. Picked faces go into _listFace and, at the same index, into the list box, and the remove
 * buttons keep the two in step. On OK, ApplyLoopFaceSearch checks that the start edge lies on the
 * listed faces. When there is more than one face, it also checks that each face shares an edge
 * with another and that all faces form one connected group. It then walks the loop and fills
 * _edgeList, which GetSelectedEdgeFaceInfo returns, while a one-shot timer re-shows the selected
 * faces and the start segment after construction and after each pick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.Properties;

namespace ProcessPac.PathImportExport
{
    /// <summary>
    /// Holds the face selection state while the form is open; tab switching is disabled from
    /// construction until ClearActionBeforeClosed runs.
    /// </summary>
    public class FormEdgeSelection : CommonFormInterface
    {
        /// <summary>
        /// Edge and face pairs in walk order, added only by the loop walk in ApplyLoopFaceSearch.
        /// </summary>
        private List<SelectedEdgeFaceInfo> _edgeList = new List<SelectedEdgeFaceInfo>();

        /// <summary>
        /// Segment whose edge starts the loop; its direction picks the vertex the walk leaves from,
        /// and it is drawn in the view while the form is open.
        /// </summary>
        private PathSegment _prevPathSegment = null;
        /// <summary>
        /// Faces in pick order; index i matches list box item i and the ith edge range built in
        /// ApplyLoopFaceSearch.
        /// </summary>
        private List<Face> _listFace = new List<Face>();
        /// <summary>
        /// Number for the next list box label; it only grows while faces remain, so after Face1,
        /// Face2 and Face3 with Face2 removed, the next pick is labelled Face4, and it goes back to
        /// 1 when the list empties.
        /// </summary>
        private uint _count = 1;
        private Face _startFace = null;
        private PathGenerator _segments = new PathGenerator();
        /// <summary>
        /// One-shot delay: each tick stops the timer before redrawing, so each Start gives a single
        /// redraw 300 ms later.
        /// </summary>
        private Timer _Timer = new Timer();
        private IContainer components;
        private Button m_OK;
        private Button m_Cancel;
        private Label m_lblDesc;
        private ListBox m_lsbFace;
        private Button m_btnRemoveFace;
        private Button m_btnClearAll;
        private ToolTip m_ToolTip;

        /// <summary>
        /// The start segment's face is listed first so the user begins with the face that holds the
        /// start edge; AddToListBox skips it if it is null. The timer is enabled here, so the first
        /// redraw comes after the interval rather than at once.
        /// </summary>
        public FormEdgeSelection(PathSegment ps)
        {
            InitializeComponent();
            Setlabels();
            EnableGraphicPick();
            MainClass.DisableTabSwitch = true;
            _Timer.Tick += _Timer_Tick;
            _Timer.Enabled = true;
            _Timer.Interval = 300;
            _prevPathSegment = ps;
            AddToListBox(ps.Face);
            TopMost = true;
        }

        private void Setlabels()
        {
            Text = ResManager.GetString("PathEdge_Selection_Loop");
            m_lblDesc.Text = ResManager.GetString("PathEdge_Loop_Desc");

            InterfaceHelper.DefineButton(this, m_Cancel, 4, -1);
            InterfaceHelper.DefineButton(this, m_OK, 256, -1);

            m_ToolTip.SetToolTip(m_btnRemoveFace, ResManager.GetString("Tooltip_Face_RemoveOne"));
            m_ToolTip.SetToolTip(m_btnClearAll, ResManager.GetString("Tooltip_Face_RemoveAll"));
        }

        private void _Timer_Tick(object sender, EventArgs e)
        {
            _Timer.Stop();
            ShowAllStepSelectionObjs(true);
        }

        /// <summary>
        /// Closes through the base handler only when the loop search succeeds; a failed check,
        /// which has already shown a message, or an exception, which is only logged, leaves the
        /// form open for further edits.
        /// </summary>
        public override void m_OK_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ApplyLoopFaceSearch())
                    return;
            }
            catch (Exception ex)
            {
                ProcessPac.ppSupport.PpHelper.OutputLogDebug(ex);
                return;
            }
            base.m_OK_Click(sender, e);
        }

        /// <summary>
        /// Redraws first because the pick may have changed the selection, then adds only faces not
        /// already listed and restarts the timer for a second redraw 300 ms later.
        /// </summary>
        protected override void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            ShowAllStepSelectionObjs(true);
            if (e.PickedObject == null)
                return;

            var f = e.PickedObject as Face;
            if (f == null)
                return;

            if (_listFace.Contains(f) || _startFace == f)
                return;

            AddToListBox(f);
            _Timer.Start();
        }

        private bool ApplyLoopFaceSearch()
        {
            // lstEdge holds the edges of all listed faces back to back, lstTup the inclusive index
            // range of each face within lstEdge, and lstIdx the indices of edges found on two
            // faces.
            List<Edge> lstEdge = new List<Edge>();
            List<System.Tuple<int, int>> lstTup = new List<Tuple<int, int>>();
            List<int> lstIdx = new List<int>();
            int n = 0;
            foreach (var item in _listFace)
            {
                var edges = item.GetEdges();
                lstEdge.AddRange(edges);
                int cnt = edges.Count();

                // Example: faces with 4 and 3 edges give ranges (0,3) and (4,6); a face with no
                // edges after them would give the empty range (7,6).
                lstTup.Add(new Tuple<int, int>(n, n + cnt - 1));
                n += edges.Count();
            }

            // The start edge must belong to one of the listed faces before any other check is
            // made.
            if (!lstEdge.Contains(_prevPathSegment.Edge))
            {
                MessageBox.Show(ResManager.GetString("EdgeSelection_MSG_StartEdgeBound"));
                return false;
            }

            // With a single face, no shared-edge or connectivity check is made and the walk runs
            // on that face alone.
            if (_listFace.Count > 1)
            {
                List<Tuple<int, int>> lstT = new List<Tuple<int, int>>();
                int faceIdx = -1;
                // For each face, every edge not already paired is looked up among the other faces'
                // entries; a match marks both indices as shared and records the pair of face
                // indices in lstT.
                foreach (var item in lstTup)
                {
                    faceIdx++;
                    bool bFind = false;
                    int min_s = item.Item1;
                    int max_s = item.Item2;
                    for (int i = min_s; i <= max_s; i++) // index
                    {
                        if (lstIdx.Contains(i))
                        {
                            bFind = true;
                            continue;
                        }

                        int sIdx;
                        // The first face has nothing before its range, so only later entries are
                        // searched; other faces look before their range first and then after it.
                        if (min_s == 0)
                        {
                            sIdx = lstEdge.IndexOf(lstEdge[i], max_s + 1);
                        }
                        else
                        {
                            sIdx = lstEdge.IndexOf(lstEdge[i], 0, min_s - 1);
                            if (sIdx < 0)
                                sIdx = lstEdge.IndexOf(lstEdge[i], max_s + 1);
                        }

                        // The owning face of the match is the one whose range holds sIdx.
                        if (sIdx >= 0)
                        {
                            int linkedFaceIdx = faceIdx;
                            for (int x = 0; x < lstTup.Count; x++)
                            {
                                var itx = lstTup[x];
                                int min = itx.Item1;
                                int max = itx.Item2;
                                if (sIdx >= min && sIdx <= max)
                                {
                                    bFind = true;
                                    linkedFaceIdx = x;
                                    break;
                                }
                            }

                            lstIdx.Add(i);
                            lstIdx.Add(sIdx);
                            lstT.Add(new Tuple<int, int>(faceIdx, linkedFaceIdx));
                        }
                    }

                    // A face with no edge already paired or newly matched to another listed face
                    // is rejected.
                    if (bFind == false)
                    {
                        MessageBox.Show(ResManager.GetString("EdgeSelection_MSG_Face"));
                        return false;
                    }
                }

                // contains : List<Tuple<int, int>> lstT의 연결성 찾기 (순환여부 판단)
                List<int> lstFind = new List<int>() { 0 };
                // Grows the set of faces reachable from face 0 through the lstT pairs; a pair with
                // neither end reached yet is deferred to lstNew and retried on the next pass, with
                // at most one pass per face. Example: pairs (1,2) and (0,1) defer (1,2) and add
                // face 1 on pass one, then add face 2 on pass two.
                List<Tuple<int, int>> lstNew = new List<Tuple<int, int>>();
                bool bContains = false;
                int tgt_Cnt = _listFace.Count;
                while (tgt_Cnt-- > 0)
                {
                    foreach (var item in lstT)
                    {
                        if (item.Item1 == item.Item2) // 같은 면으로 찾은 edge간의 self loop form 면은 패스..
                            continue;

                        bool bContains1 = lstFind.Contains(item.Item1);
                        bool bContains2 = lstFind.Contains(item.Item2);
                        if (bContains1 == false && bContains2 == false)
                        {
                            lstNew.Add(item);
                        }
                        else
                        {
                            if (bContains1 == false)
                            {
                                lstFind.Add(item.Item1);
                            }
                            if (bContains2 == false)
                            {
                                lstFind.Add(item.Item2);
                            }
                        }

                        if (lstFind.Count == _listFace.Count)
                        {
                            bContains = true;
                            break;
                        }
                    }

                    if (bContains)
                        break;

                    // With nothing deferred, no further face can be reached, so more passes would
                    // change nothing.
                    if (lstNew.Count == 0)
                        break;

                    lstT.Clear();
                    lstT.AddRange(lstNew);
                    lstNew.Clear();
                }

                // 맞지 않는 순환성 : find 개수가 차이가 난다.
                if (lstFind.Count != _listFace.Count)
                {
                    MessageBox.Show(ResManager.GetString("EdgeSelection_MSG_Face"));
                    return false;
                }

                // The start edge must not be one that two listed faces share; it has to be an edge
                // contributed by just one face.
                foreach (int i in lstIdx)
                {
                    Edge f = lstEdge[i];
                    if (f == _prevPathSegment.Edge)
                    {
                        MessageBox.Show(ResManager.GetString("EdgeSelection_MSG_StartEdgeBound"));
                        return false;
                    }
                }
            }

            var eStart = _prevPathSegment.Edge;
            var eNow = eStart;

            // The walk leaves from the far end of the start edge in the segment's direction:
            // StartVertex when the segment is reversed, otherwise EndVertex.
            var vCheck = _prevPathSegment.Reversed ? eStart.StartVertex : eStart.EndVertex;

            bool bMore = true;
            while (bMore)
            {
                bMore = false;

                // At the current vertex, the first other edge that belongs to a listed face and is
                // not a shared edge becomes the next edge; IndexOf gives its first position in
                // lstEdge.
                Edge[] eAll = vCheck.GetEdges();
                int eIdx = -1;
                foreach (var item in eAll)
                {
                    if (item == eNow)
                        continue;
                    eIdx = lstEdge.IndexOf(item);

                    if (eIdx >= 0 && !lstIdx.Contains(eIdx))
                    {
                        eNow = item;
                        break;
                    }
                }

                // Reaching the start edge again closes the loop; the start edge itself is never
                // added to _edgeList.
                if (eNow == eStart)
                    break;

                // The face whose range holds eIdx is paired with the new edge, and the walk moves
                // to that edge's other vertex so the next step continues away from the vertex it
                // came through.
                if (eIdx >= 0)
                {
                    for (int i = 0; i < lstTup.Count; i++)
                    {
                        var item = lstTup[i];
                        int min = item.Item1;
                        int max = item.Item2;
                        if (eIdx >= min && eIdx <= max)
                        {
                            _edgeList.Add(new SelectedEdgeFaceInfo(_listFace[i], eNow));

                            if (vCheck == eNow.StartVertex)
                                vCheck = eNow.EndVertex;
                            else
                                vCheck = eNow.StartVertex;

                            bMore = true;
                            break;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Keeps _listFace and the list box in step and selects the new item; adding any face
        /// enables OK and both remove buttons.
        /// </summary>
        private void AddToListBox(Face face)
        {
            if (face == null)
                return;

            _listFace.Add(face);
            m_lsbFace.Items.Add("Face" + _count++);
            m_lsbFace.SelectedIndex = m_lsbFace.Items.Count - 1;
            m_btnRemoveFace.Enabled = true;
            m_btnClearAll.Enabled = true;
            m_OK.Enabled = true;
        }

        /// <summary>
        /// Undoes what the constructor and the redraws set up: tab switching, graphic picking, the
        /// selection and the drawn start segment.
        /// </summary>
        public void ClearActionBeforeClosed()
        {
            MainClass.DisableTabSwitch = false;
            DisableGraphicPick();
            Selection.SelectedObjects.Clear();

            pvShowSelectionEdge(false);
        }

        /// <summary>
        /// Returns the list that the loop walk filled, as the same instance rather than a copy.
        /// </summary>
        public List<SelectedEdgeFaceInfo> GetSelectedEdgeFaceInfo()
        {
            return _edgeList;
        }

        /// <summary>
        /// Removing by the list box index also removes the matching face because both lists are
        /// kept in the same order, and the start face can be removed like any other. The same index
        /// stays selected, or the previous one if the last item went: with 3 items and index 2
        /// removed, index 1 is selected. When the list empties, OK and both remove buttons are
        /// disabled and numbering restarts at 1.
        /// </summary>
        private void m_btnRemoveFace_Click(object sender, EventArgs e)
        {
            int idx = m_lsbFace.SelectedIndex;
            if (idx >= 0)
            {
                _listFace.RemoveAt(idx);
                m_lsbFace.Items.RemoveAt(idx);
            }
            if (m_lsbFace.Items.Count == 0)
            {
                m_OK.Enabled = false;
                m_btnRemoveFace.Enabled = false;
                m_btnClearAll.Enabled = false;
                _count = 1;
                m_lsbFace.SelectedIndex = -1;
            }
            else
            {
                m_lsbFace.SelectedIndex = (idx == m_lsbFace.Items.Count) ? (idx - 1) : idx;
            }
            ShowAllStepSelectionObjs(true);
        }

        /// <summary>
        /// Empties both lists together and resets numbering, then redraws so the cleared faces drop
        /// out of the selection.
        /// </summary>
        private void m_btnClearAll_Click(object sender, EventArgs e)
        {
            m_btnClearAll.Enabled = false;
            m_btnRemoveFace.Enabled = false;
            m_lsbFace.Items.Clear();
            _listFace.Clear();
            _count = 1;
            m_OK.Enabled = false;
            ShowAllStepSelectionObjs(true);
        }

        /// <summary>
        /// Optionally clears the selection and the drawn start segment, then selects every listed
        /// face and draws the segment again.
        /// </summary>
        private void ShowAllStepSelectionObjs(bool bClearPrevious)
        {
            if (bClearPrevious)
            {
                Selection.SelectedObjects.Clear();
                pvShowSelectionEdge(false);
            }

            if (_listFace.Count > 0)
            {
                pvShowSelectionFaces(_listFace, true);
            }

            pvShowSelectionEdge(true);
        }

        private void pvShowSelectionFaces(List<Face> listFace, bool bShow)
        {
            foreach (var item in listFace)
            {
                if (bShow)
                    Selection.SelectedObjects.Add(item);
                else
                    Selection.SelectedObjects.Remove(item);
            }
        }

        /// <summary>
        /// Does nothing without a start segment; otherwise draws it with Draw(false) or removes its
        /// drawing.
        /// </summary>
        private void pvShowSelectionEdge(bool bShow)
        {
            if (_prevPathSegment == null)
                return;

            if (bShow)
                _prevPathSegment.Draw(false);
            else
                _prevPathSegment.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_lblDesc = new System.Windows.Forms.Label();
            this.m_lsbFace = new System.Windows.Forms.ListBox();
            this.m_btnClearAll = new System.Windows.Forms.Button();
            this.m_btnRemoveFace = new System.Windows.Forms.Button();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(123, 248);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(75, 22);
            this.m_OK.TabIndex = 0;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(227, 248);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(75, 23);
            this.m_Cancel.TabIndex = 1;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_lblDesc
            // 
            this.m_lblDesc.AutoSize = true;
            this.m_lblDesc.Location = new System.Drawing.Point(15, 24);
            this.m_lblDesc.Name = "m_lblDesc";
            this.m_lblDesc.Size = new System.Drawing.Size(170, 17);
            this.m_lblDesc.TabIndex = 5;
            this.m_lblDesc.Text = "Select Faces for the Loop";
            // 
            // m_lsbFace
            // 
            this.m_lsbFace.FormattingEnabled = true;
            this.m_lsbFace.ItemHeight = 16;
            this.m_lsbFace.Location = new System.Drawing.Point(18, 56);
            this.m_lsbFace.Name = "m_lsbFace";
            this.m_lsbFace.Size = new System.Drawing.Size(223, 164);
            this.m_lsbFace.TabIndex = 21;
            // 
            // m_btnClearAll
            // 
            this.m_btnClearAll.Image = global::ProcessPac.Properties.Resources.Remove;
            this.m_btnClearAll.Location = new System.Drawing.Point(257, 56);
            this.m_btnClearAll.Name = "m_btnClearAll";
            this.m_btnClearAll.Size = new System.Drawing.Size(45, 41);
            this.m_btnClearAll.TabIndex = 23;
            this.m_btnClearAll.UseVisualStyleBackColor = true;
            this.m_btnClearAll.Click += new System.EventHandler(this.m_btnClearAll_Click);
            // 
            // m_btnRemoveFace
            // 
            this.m_btnRemoveFace.Image = global::ProcessPac.Properties.Resources.RemoveLast;
            this.m_btnRemoveFace.Location = new System.Drawing.Point(257, 181);
            this.m_btnRemoveFace.Name = "m_btnRemoveFace";
            this.m_btnRemoveFace.Size = new System.Drawing.Size(45, 39);
            this.m_btnRemoveFace.TabIndex = 22;
            this.m_btnRemoveFace.UseVisualStyleBackColor = true;
            this.m_btnRemoveFace.Click += new System.EventHandler(this.m_btnRemoveFace_Click);
            // 
            // FormEdgeSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(318, 282);
            this.ControlBox = false;
            this.Controls.Add(this.m_btnClearAll);
            this.Controls.Add(this.m_btnRemoveFace);
            this.Controls.Add(this.m_lsbFace);
            this.Controls.Add(this.m_lblDesc);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEdgeSelection";
            this.Text = "FormEdgeSelection";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
