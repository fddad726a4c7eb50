/*
 * PathSegment represents one edge of a part's geometry as a parameter interval that can be run in
 * either direction, and turns that interval into robot target matrices and on-screen graphics.
 * Target generation goes through a shared PathGenerator: the segment passes itself to
 * GenerateMatrices, then reads the generator's GetMatrices result, so the two calls must stay in
 * that order. Drawing appends a trace and PointData markers to lists that only Clear or ClearPoint
 * empty. GetEdgeInfo stores where the edge sits as indices into part, body, shell, face or wire,
 * loop and coedge collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Controllers;
using ABB.Robotics.Controllers.RapidDomain;
using RobotStudio.API.Internal;
using ProcessPac.ppSupport;

namespace ProcessPac
{
    public class PathSegment
    {
        /// <summary>
        /// Edge parameters are kept in the edge's own direction whatever Reversed says; the Start
        /// and End properties swap them when Reversed is true.
        /// </summary>
        private double _start;
        private double _end;
        /// <summary>
        /// Cached result of the Part getter's search, which measures from _point; only the (pg,
        /// edge, point) constructor sets _point.
        /// </summary>
        private Part _part;
        private ABB.Robotics.Math.Vector3 _point;
        private PathGenerator _PathGen;
        /// <summary>
        /// Full parameter range of the edge, read at construction; the Start and End setters and
        /// the point setters use it as bounds.
        /// </summary>
        private ParameterRange _pRange;
        private Wire _wire;
        private double _RotationAroundPath_X;
        private bool _FirstSegment;
        /// <summary>
        /// Number of matrices from the most recent generation by GetMatrices, Draw, DrawPoints or
        /// DrawPoint; it stays 0 until one of them runs.
        /// </summary>
        private int _PointCount;
        /// <summary>
        /// Filled by FindEdge when it matches a point, or by UpdateFaceBySelf; when set,
        /// GetEdgeInfo clones it instead of walking the topology.
        /// </summary>
        private EdgeInfo _EdgeInfo = null;
        /// <summary>
        /// Returns true if the path is marked as Circular
        /// </summary>
        public bool Circular
        {
            // Both flags come from _PathApprInfo, which SetApproximateInfo fills from a
            // PathGenerator.
            get { return _PathApprInfo.IsCircular; }
        }
        /// <summary>
        /// Returns true if the path is marked as Constant
        /// </summary>
        public bool Constant
        {
            get { return _PathApprInfo.IsConstant; }
        }
        /// <summary>
        /// Reversed from the original edge. 
        /// If reversed is true, the path runs in the reverse direction of the edge. 
        /// </summary>
        public bool Reversed { get; set; }
        /// <summary>
        /// The Edge object of the segment
        /// </summary>
        public Edge Edge { get; private set; }
        /// <summary>
        /// The Face object of this segment. 
        /// </summary>
        public Face Face { get; private set; }

        /// <summary>
        /// Returns the first coedge in the face's loops whose Edge is this segment's Edge. With no
        /// Face or no match, it falls back to the edge's parent as a Coedge, which is null if that
        /// parent is not a Coedge.
        /// </summary>
        public Coedge Coedge
        {
            get
            {
                if (Face != null)
                {
                    foreach (Loop lp in Face.Loops)
                    {
                        foreach (Coedge coedge in lp.Coedges)
                        {
                            if (coedge.Edge == Edge)
                                return coedge;
                        }
                    }
                }
                return Edge.Parent as Coedge;
            }
        }
        /// <summary>
        /// The part object of the segment.
        /// </summary>
        public Part Part
        {
            get
            {
                if (_part != null)
                    return _part;
                // _findPart is cleared before searching so the search runs at most once, and a
                // null result is cached as well.
                if (_findPart)
                {
                    _findPart = false;
				    var station = Coedge.GetInternalParentOfType<AssemblyRoot>();
                    if (station != null)
                    {
                        Face face = null;
                        // A very large starting distance lets the first part that reports a
                        // surface face win. After that, a part replaces it only if its surface
                        // point p is nearer to _point, so the part owning the nearest face's body
                        // is kept.
                        double dist = 1e27;
                        Vector3 p = new Vector3();
                        Vector3 n = new Vector3();
                        foreach(Part ip in station.ChildInstances.OfType<Part>())
                        {
                            ip.GetNormalToSurface(_point, ref p, ref n, ref face);
                            if (face != null)
                            {
                                if (_point.Distance(p) < dist)
                                {
                                    dist = _point.Distance(p);
                                    _part = (Part)face.Body.Parent;
                                }
                            }
                        }
                    }
                }
                return _part;
            }
        }
        /// <summary>
        /// The global matrix of the body located on the path
        /// This matrix is used to transform the path point from the global coordinate 
        /// system to a relative coordinate system
        /// </summary>
        public Matrix4 RelativeMatrix
        {
            get
            {
                // Combines the part's transform relative to the station with the body's own
                // matrix, so coordinates local to the coedge's body map into the station frame.
                var station = Coedge.GetInternalParentOfType<AssemblyRoot>();
                return ((Part)Coedge.Body.Parent).Transform.GetRelativeTransform(station) * Coedge.Body.Transform.Matrix;
            }
        }

        /// <summary>
        /// The picked point is global, but edge geometry is queried in body-local coordinates, so
        /// the point is mapped through the inverse of the body's global matrix before FindEdge. If
        /// no edge of the face passes through it, Edge stays null and Start and End stay 0.
        /// </summary>
        public PathSegment(PathGenerator pg, Face face, Vector3 point, bool FirstSegment, double RotationAroundPath_X)
        {
            _FirstSegment = FirstSegment;
            _PathGen = pg;
            Face = face;
            _RotationAroundPath_X = RotationAroundPath_X;
            Matrix4 m = face.Body.Transform.GlobalMatrix;
            Matrix4 im = m.Inverse();
            Edge = FindEdge(face, im.MultiplyPoint(point));
            if (Edge != null)
            {
                Edge.GetParameterRange(out _pRange);
                _start = _pRange.Start;
                _end = _pRange.End;
            }
        }
        /// <summary>
        /// Uses a known edge directly, with no point search, and takes its whole parameter range as
        /// the segment.
        /// </summary>
        public PathSegment(PathGenerator pg, Face face, Edge edge, bool FirstSegment, double RotationAroundPath_X)
        {
            _FirstSegment = FirstSegment;
            _PathGen = pg;
            Face = face;
            _RotationAroundPath_X = RotationAroundPath_X;
            Edge = edge;
            if (Edge != null)
            {
                Edge.GetParameterRange(out _pRange);
                _start = _pRange.Start;
                _end = _pRange.End;
            }
        }

        /// <summary>
        /// Begins a path at a picked point. When bNearStart is set, Reversed becomes true if the
        /// point is nearer the end vertex. For example, a start vertex 30 away and an end vertex 5
        /// away give 30 &gt; 5, so Start then returns _end and the path starts at the closer
        /// vertex.
        /// </summary>
        public PathSegment(PathGenerator pg, Face face, Vector3 point, bool bNearStart)
        {
            _FirstSegment = true;
            _PathGen = pg;
            Face = face;
            _RotationAroundPath_X = 0;
            Matrix4 m = face.Body.Transform.GlobalMatrix;
            Matrix4 im = m.Inverse();
            Edge = FindEdge(face, im.MultiplyPoint(point));
            if (Edge != null)
            {
                Edge.GetParameterRange(out _pRange);
                _start = _pRange.Start;
                _end = _pRange.End;
                if (bNearStart)
                {
                    double dist, dist2;
                    Vector3 pt;
                    pt = Edge.StartVertex.Position;
                    pt = pt.Subtract(im.MultiplyPoint(point));
                    dist = pt.Length();
                    pt = Edge.EndVertex.Position;
                    pt = pt.Subtract(im.MultiplyPoint(point));
                    dist2 = pt.Length();
                    Reversed = dist > dist2;
                }
            }
        }
        /// <summary>
        /// Has no Face. The edge must be non-null because its range is read at once, and point is
        /// kept for the Part getter's nearest-surface search.
        /// </summary>
        public PathSegment(PathGenerator pg, Edge edge, Vector3 point)
        {
            _PathGen = pg;
            Edge = edge;
            Edge.GetParameterRange(out _pRange);
            _start = _pRange.Start;
            _end = _pRange.End;
            _point = point;
        }
        /// <summary>
        /// Reads the range into a local instead of _pRange and takes the wire from the edge's
        /// grandparent.
        /// </summary>
        public PathSegment(PathGenerator pg, Face face, Edge edge)
        {
            _PathGen = pg;
            Face = face;
            Edge = edge;
            _wire = edge.Parent.Parent as Wire;
            ParameterRange pr;
            Edge.GetParameterRange(out pr);
            _start = pr.Start;
            _end = pr.End;
        }

        /// <summary>
        /// Same point-to-edge lookup as the first constructor, but FirstSegment, Reversed and the
        /// rotation keep their defaults.
        /// </summary>
        public PathSegment(PathGenerator pg, Face face, Vector3 point)
        {
            _PathGen = pg;
            Face = face;
            Matrix4 m = face.Body.Transform.GlobalMatrix;
            Matrix4 im = m.Inverse();
            Edge = FindEdge(face, im.MultiplyPoint(point));
            if (Edge != null)
            {
                Edge.GetParameterRange(out _pRange);
                _start = _pRange.Start;
                _end = _pRange.End;
            }
        }

        /// <summary>
        /// Only acts when an edge exists. It resolves Face from the given EdgeInfo and stores a
        /// clone of it, so later GetEdgeInfo calls return that location.
        /// </summary>
        public void UpdateFaceBySelf(EdgeInfo edgeInfo)
        {
            if (Edge != null)
            {
                Face = EdgeInfo.GetFace(null, edgeInfo);
                _EdgeInfo = edgeInfo.Clone();
            }
        }

        public bool FirstSegment
        {
            get { return _FirstSegment; }
            set { _FirstSegment = value; }
        }
        private bool _findPart = true;
        private List<TemporaryGraphic> _gfx = new List<TemporaryGraphic>();
        private List<PointData> _points = new List<PointData>();
        private bool _LastSegment = true;
        /// <summary>
        /// Setting the flag redraws, because the last marker depends on it. Clear removes the old
        /// graphics and Draw(true) rebuilds trace and markers, while SetLastSegmentFlag changes the
        /// flag without redrawing.
        /// </summary>
        public bool LastSegment
        {
            get { return _LastSegment; }
            set
            {
                _LastSegment = value;
                Clear();
                Draw(true);
            }
        }

        public void SetLastSegmentFlag(bool bLast)
        {
            _LastSegment = bLast;
        }
        /// <summary>
        /// Only toggles the flag; _start and _end keep their values, and Start and End swap through
        /// it.
        /// </summary>
        public void Reverse()
        {
            Reversed = !Reversed;
        }

        /// <summary>
        /// When Reversed, Start is backed by _end. For example, with range [0,10] and Reversed
        /// true, setting Start to 3 stores _end = 3. When not reversed, a value of 12 exceeds the
        /// range end and is ignored.
        /// </summary>
        public double Start
        {
            get { return Reversed ? _end : _start; }
            set
            {
                if (Reversed && value >= _pRange.Start)
                    _end = value;
                else if (value <= _pRange.End)
                    _start = value;
            }
        }
        /// <summary>
        /// Mirror of Start: when Reversed, End is backed by _start. With range [0,10] not reversed,
        /// End = -1 fails the lower bound and is ignored.
        /// </summary>
        public double End
        {
            get { return Reversed ? _start : _end; }
            set
            {
                if (Reversed && value <= _pRange.End)
                    _start = value;
                else if (value >= _pRange.Start)
                    _end = value;
            }
        }

        private PathApproximateInfo _PathApprInfo = new PathApproximateInfo();

        public double RotationAroundPath_X
        {
            get { return _RotationAroundPath_X; }
            set { _RotationAroundPath_X = value; }
        }
        /// <summary>
        /// EndPoint is in body-local coordinates; it is mapped through the Face's body matrix, so
        /// Face must be non-null here.
        /// </summary>
        public Vector3 EndPointGlobalTransform
        {
            get { return Face.Body.Transform.GlobalMatrix.MultiplyPoint(EndPoint); }
        }
        public Vector3 StartPoint
        {
            get
            {
                // Returns the body-local point at Start; if the edge query throws, a
                // default-constructed Vector3 is returned instead.
                try
                {
                    Vector3 pt = Edge.GetPointAtParameter(Start);
                    return pt;
                }
                catch
                {
                    Vector3 v = new Vector3();
                    return v;
                }
            }
            // Takes a global point, maps it into the edge body's local frame and finds its
            // parameter. On circle edges a parameter below the range start is raised by 2π; for
            // example, 0.2 on a range starting at 0.5 becomes about 6.48. Start is changed only if
            // the edge point at that parameter coincides with the input, so points off the edge
            // leave it unchanged. Exceptions are logged, not rethrown.
            set
            {
                try
                {
                    Matrix4 m = Edge.Body.Transform.GlobalMatrix;
                    Matrix4 im = m.Inverse();
                    Vector3 pt = im.MultiplyPoint(value);
                    double pa = Edge.GetParameterAtPoint(pt);
                    if ((Edge.EdgeType == EdgeType.CircleEdge) && (pa < _pRange.Start))
                        pa += 2 * Math.PI;
                    if (Edge.GetPointAtParameter(pa).AlmostEquals(pt))
                        Start = pa;
                }
                catch (System.Exception e)
                {
                    MainClass.OutputLog("Exception occured: ", e.Message);
                }
            }
        }
        /// <summary>
        /// Same as StartPoint but reads the point at End.
        /// </summary>
        public Vector3 EndPoint
        {
            get
            {
                try
                {
                    Vector3 pt = Edge.GetPointAtParameter(End);
                    return pt;
                }
                catch
                {
                    Vector3 v = new Vector3();
                    return v;
                }
            }
            // Same conversion and 2π circle wrap as the StartPoint setter, but assigns End.
            set
            {
                try
                {
                    Matrix4 m = Edge.Body.Transform.GlobalMatrix;
                    Matrix4 im = m.Inverse();
                    Vector3 pt = im.MultiplyPoint(value);
                    double pa = Edge.GetParameterAtPoint(pt);
                    if ((Edge.EdgeType == EdgeType.CircleEdge) && (pa < _pRange.Start))
                        pa += 2 * Math.PI;
                    if (Edge.GetPointAtParameter(pa).AlmostEquals(pt))
                        End = pa;
                }
                catch (System.Exception e)
                {
                    MainClass.OutputLog("Exception occured: ", e.Message);
                }
            }
        }

        /// <summary>
        /// Projects the point onto the edge and back; it counts as on the edge only if the round
        /// trip lands on the same point. A failing projection returns false instead of throwing.
        /// </summary>
        public bool IsGlobalPointOnEdge(Vector3 point)
        {
            Matrix4 m = Edge.Body.Transform.GlobalMatrix;
            Matrix4 im = m.Inverse();
            Vector3 pt = im.MultiplyPoint(point);
            try
            {
                double pa = Edge.GetParameterAtPoint(pt);
                Vector3 ptOnEdge = Edge.GetPointAtParameter(pa);
                return ptOnEdge.AlmostEquals(pt);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Draw only appends to _gfx and _points, so this must run before a redraw or old traces
        /// and markers stay on screen.
        /// </summary>
        public void Clear()
        {
            foreach (TemporaryGraphic tg in _gfx)
            {
                tg.Delete();
            }
            foreach (PointData pd in _points)
            {
                pd.Clear();
            }
            _gfx.Clear();
            _points.Clear();
        }

        /// <summary>
        /// The generator reads this segment's Start, End and flags inside GenerateMatrices, and
        /// GetMatrices then returns that result. It also records PointCount.
        /// </summary>
        public Matrix4[] GetMatrices()
        {
            List<Matrix4> lstMat = new List<Matrix4>();
            _PathGen.GenerateMatrices(this);
            lstMat.AddRange(_PathGen.GetMatrices());
            _PointCount = lstMat.Count;
            return lstMat.ToArray();
        }

        /// <summary>
        /// Converts a wanted length into a fraction of the arc length between Start and End. For
        /// example, Start at length 20 and End at 120 give a total of 100, and a length of 30 gives
        /// fraction 0.3. A length longer than the segment yields the whole segment.
        /// </summary>
        public bool GetMatricesByLength(double length, out List<Matrix4> listMat, out List<PathGenerator.PointType> listType)
        {
            listMat = new List<Matrix4>();
            listType = new List<PathGenerator.PointType>();
            double st = Edge.GetLengthAtParameter(Start);
            double totalLength = Math.Abs(Edge.GetLengthAtParameter(End) - st);

            if (totalLength < length)
                return GetMatricesByRange(0, 1, out listMat, out listType);

            double end = length / totalLength;
            return GetMatricesByRange(0, end, out listMat, out listType);
        }

        /// <summary>
        /// Fractions are clamped to [0,1] and mapped onto the current Start..End. For example,
        /// Start 2, End 6 and endParam 0.25 give ed2 = 3; reversed, Start 6 and End 2 give ed2 = 5.
        /// Start and End are overridden only for generation and restored after the try, so an
        /// exception does not leave the segment shortened. The result is false if generation
        /// throws, gives fewer than two matrices, or gives a type list of a different length.
        /// </summary>
        private bool GetMatricesByRange(double startParam, double endParam, out List<Matrix4> listMat, out List<PathGenerator.PointType> listType)
        {
            listMat = new List<Matrix4>();
            listType = new List<PathGenerator.PointType>();
            bool bOK = true;
            if (startParam < 0.0)
                startParam = 0.0;
            if (endParam > 1.0)
                endParam = 1.0;

            double st = Start;
            double ed = End;
            double st2 = Start + (End - Start) * startParam;
            double ed2 = Start + (End - Start) * endParam;
            // Fractions almost equal to 0 or 1 snap to the exact current ends, so rounding in the
            // multiplication cannot shift the end parameters.
            if (Globals.AlmostEquals(startParam, 0))
                st2 = Start;
            if (Globals.AlmostEquals(endParam, 1))
                ed2 = End;
            Start = st2;
            End = ed2;
            try
            {
                _PathGen.GenerateMatrices(this);
                listMat = _PathGen.GetMatrices();;
				listType = _PathGen.GetMatrixTypeInPath();
                if (listMat.Count != listType.Count)
                    bOK = false;
                if (listMat.Count < 2)
                    bOK = false;
            }
            catch
            {
                bOK = false;
            }
            Start = st;
            End = ed;
            return bOK;
        }

        /// <summary>
        /// Regenerates all matrices on each call. A negative index or one past the count returns
        /// false and leaves ptMat unchanged.
        /// </summary>
        public bool GetPointMatrix(int index, ref Matrix4 ptMat)
        {
            if (index < 0)
                return false;
            _PathGen.GenerateMatrices(this);
            List<Matrix4> lstMat = _PathGen.GetMatrices();
            if (index >= lstMat.Count)
                return false;
            ptMat = lstMat[index];
            return true;
        }

        public int PointCount
        {
            get { return _PointCount; }
        }

        public void Draw(bool DrawPoints)
        {
            // GetPoints facets _start.._end in edge order. If faceting yields no array, nothing is
            // drawn.
            Vector3[] pts = GetPoints();
            if (pts == null)
                return;
            // Regular drawing means neither preview nor 2D shape data mode. Matrices are generated
            // when points are requested or drawing is regular, but markers are added only when
            // drawing is regular or arrows are shown.
            bool bRegularDraw = !_PathGen.IsInPreview && !_PathGen.Is2DShapeDataMode();
            if (DrawPoints || bRegularDraw)
            {
                bool first = _FirstSegment;
                _PathGen.GenerateMatrices(this);
                List<Matrix4> mats = _PathGen.GetMatrices();
                _PointCount = mats.Count;
                bool bShowArrow = _PathGen.GetAttributeShowArrow();
                if (bRegularDraw || bShowArrow)
                {
                    for (int i = 0; i < mats.Count; i++)
                    {
                        // Only the first matrix gets the segment's first flag, and only the final
                        // matrix of a last segment gets the last flag.
                        bool last = _LastSegment && i == (mats.Count - 1);
                        _points.Add(new PointData(mats[i], Reversed, first, last, bShowArrow));
                        first = false;
                    }
                }
            }
            // Facet points are body-local, so they are mapped by the Face's body matrix, else the
            // Edge's, else identity, before the dark red trace is drawn.
            Matrix4 m = Matrix4.Identity;
            if (Face != null)
                m = Face.Body.Transform.GlobalMatrix;
            else if (Edge != null)
                m = Edge.Body.Transform.GlobalMatrix;

            if (pts.Length > 0)
            {
                TemporaryGraphic t = GraphicControl.ActiveGraphicControl.TemporaryGraphics.DrawTrace(m.MultiplyPoint(pts[0]), 5, double.MaxValue);
                for (int i = 1; i < pts.Length; i++)
                {
                    t.ContinueTrace(m.MultiplyPoint(pts[i]), Color.DarkRed, false);
                }
                _gfx.Add(t);
            }
        }

        /// <summary>
        /// Replaces only the markers, leaving the trace, and always creates them whatever the
        /// preview mode.
        /// </summary>
        public void DrawPoints(bool bShowArrows)
        {
            ClearPoint();
            Vector3[] pt = GetPoints();
            if (pt == null)
                return;
            bool first = _FirstSegment;
            _PathGen.GenerateMatrices(this);
            List<Matrix4> mats = _PathGen.GetMatrices();
            _PointCount = mats.Count;
            for (int i = 0; i < mats.Count; i++)
            {
                bool last = _LastSegment && i == (mats.Count - 1);
                _points.Add(new PointData(mats[i], Reversed, first, last, bShowArrows));
                first = false;
            }
        }

        /// <summary>
        /// Adds one marker without clearing existing ones; an index beyond the generated count
        /// draws nothing.
        /// </summary>
        public void DrawPoint(int index)
        {
            if (index < 0)
                return;
            Vector3[] pt = GetPoints();
            if (pt == null)
                return;
            bool first = _FirstSegment;
            _PathGen.GenerateMatrices(this);
            List<Matrix4> mats = _PathGen.GetMatrices();
            if (mats.Count <= index)
                return;
            _PointCount = mats.Count;
            bool last = _LastSegment && index == (mats.Count - 1);
            _points.Add(new PointData(mats[index], Reversed, first, last));
            first = false;
        }

        public void ClearPoint()
        {
            foreach (PointData pd in _points)
            {
                pd.Clear();
            }
            _points.Clear();
        }

        /// <summary>
        /// This and the next method copy the Circular and Constant settings between a generator and
        /// this segment. That lets a shared generator carry this segment's own settings.
        /// </summary>
        public void SetApproximateInfo(PathGenerator pg)
        {
            _PathApprInfo.IsCircular = pg.Circular;
            _PathApprInfo.IsConstant = pg.ConstantLength;
        }

        public void SetApproximateInfoToPathGenerator(PathGenerator pg)
        {
            pg.Circular = _PathApprInfo.IsCircular;
            pg.ConstantLength = _PathApprInfo.IsConstant;
        }
        
        public void Highlight()
        {
            foreach (TemporaryGraphic tg in _gfx)
            {
                tg.Highlight(true);
            }
            foreach (PointData pd in _points)
            {
                pd.Highlight(true);
            }
        }

        /// <summary>
        /// Unhighlighting also makes every marker visible again, undoing SetPointsVisibleState.
        /// </summary>
        public void Unhighlight()
        {
            foreach (TemporaryGraphic tg in _gfx)
            {
                tg.Highlight(false);
            }
            foreach (PointData pd in _points)
            {
				pd.Visible = true;
                pd.Highlight(false);
            }
        }

        /// <summary>
        /// pointType 0 targets the first marker and 1 the last; other values, or no markers, change
        /// nothing.
        /// </summary>
        public void SetPointsVisibleState(int pointType, bool bVisible)
        {
            if (_points.Count == 0)
                return;
            switch(pointType)
            {
                case 0:
                    _points[0].Visible = bVisible;
                    break;
                case 1:
                    _points[_points.Count - 1].Visible = bVisible;
                    break;
            }
        }
        private Vector3[] GetPoints()
        {
            double[] bend;
            Vector3[] pts;
            Edge.Facet(_start, _end, 1e-3, 0, 0, out pts, out bend);
            return pts;
        }

		/// <summary>
		/// Walks every coedge of every loop and returns the first edge where the point's parameter
		/// lies in range and maps back onto the point. Edges whose projection throws are skipped.
		/// On circle edges a negative parameter is shifted by 2π; for example, -π/2 on a [0, 2π]
		/// range becomes 3π/2.
		/// </summary>
		private Edge FindEdge(Face face, Vector3 point)
        {
            Edge edge;
            foreach (Loop lp in face.Loops)
            {
                foreach (Coedge coedge in lp.Coedges)
                {
                    edge = coedge.Edge;
                    double pa;
                    try
                    {
                        pa = edge.GetParameterAtPoint(point);
                    }
                    catch
                    {
                        continue;
                    }
                    ParameterRange r;
                    bool b = edge.GetParameterRange(out r);
					if (b)
					{
						if (pa < r.Start || pa > r.End)
                        {
                            if ((pa < 0) && (edge.EdgeType == EdgeType.CircleEdge))
                                pa = pa + Math.PI * 2;
                            if (pa < r.Start || pa > r.End)
                                continue;
                        }
					}
                    
                    Vector3 pt = edge.GetPointAtParameter(pa);
                    if (pt.AlmostEquals(point))
                    {
                        // On a match, the loop, coedge, body, shell and face positions are
                        // recorded, assuming the chain face, Shell, Body, Part. These indices let
                        // GetEdgeInfo and EdgeInfo.GetFace find the edge again.
                        _EdgeInfo = new EdgeInfo();
                        _EdgeInfo.IsWire = false;
                        _EdgeInfo.CoedgeIndex = Array.IndexOf(lp.Coedges.ToArray(), coedge);
                        _EdgeInfo.LoopIndex = Array.IndexOf(face.Loops.ToArray(), lp);
                        Shell shell = face.Parent as Shell;
                        Body body = shell.Parent as Body;
                        Part part = body.Parent as Part;
                        _EdgeInfo.PartName = part.Name;
                        _EdgeInfo.BodyIndex = Array.IndexOf(part.Bodies.ToArray(), body);
                        _EdgeInfo.ShellIndex = Array.IndexOf(body.Shells.ToArray(), shell);
                        _EdgeInfo.FaceIndex = Array.IndexOf(shell.Faces.ToArray(), face);
                        return edge;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A cached _EdgeInfo is cloned, then stamped with the current flags and direction.
        /// Otherwise the location is rebuilt from Coedge's parent: a Loop means a face edge, and
        /// anything else is treated as a wire. Indices come from Array.IndexOf, so an entry not
        /// found in its collection gives -1.
        /// </summary>
        public EdgeInfo GetEdgeInfo()
        {
            if (_EdgeInfo != null)
            {
                EdgeInfo ei = _EdgeInfo.Clone();
                ei.IsCircular = _PathApprInfo.IsCircular;
                ei.IsConstant = _PathApprInfo.IsConstant;
                ei.IsReversed = Reversed;
                return ei;
            }
            EdgeInfo edgeInfo = new EdgeInfo();
			edgeInfo.IsCircular = _PathApprInfo.IsCircular;
			edgeInfo.IsConstant = _PathApprInfo.IsConstant;
			edgeInfo.IsReversed = Reversed;

            Loop lp = Coedge.Parent as Loop;
            Face face = null;
            Wire wire = null;
            Shell shell = null;
            if (lp != null)
            {
                edgeInfo.IsWire = false;
                face = lp.Parent as Face;
                shell = face.Parent as Shell;
            }
            else
            {
                edgeInfo.IsWire = true;
                wire = Coedge.Parent as Wire;
                shell = wire.Parent as Shell;
            }
            Body body = shell.Parent as Body;
            Part part = body.Parent as Part;
            edgeInfo.PartName = part.Name;
            edgeInfo.BodyIndex = Array.IndexOf(part.Bodies.ToArray(), body);
            edgeInfo.ShellIndex = Array.IndexOf(body.Shells.ToArray(), shell);
            if (edgeInfo.IsWire && (wire != null))
            {
                edgeInfo.WireIndex = Array.IndexOf(shell.Wires.ToArray(), wire);
                edgeInfo.CoedgeIndex = Array.IndexOf(wire.Coedges.ToArray(), Coedge);
            }
            else
            {
                edgeInfo.FaceIndex = Array.IndexOf(shell.Faces.ToArray(), face);
                if (face != null)
                    edgeInfo.LoopIndex = Array.IndexOf(face.Loops.ToArray(), lp);
                edgeInfo.CoedgeIndex = Array.IndexOf(lp.Coedges.ToArray(), Coedge);
            }
            return edgeInfo;
        }
    }
}
