/*
 * Builds robot targets from a chain of CAD edges. Segments are added one at a time, with duplicate
 * and continuity checks. Each segment's edge is then sampled into points and tangents, runs of
 * points are fitted with circular arcs, and each kept point becomes an orientation matrix whose z
 * axis follows a surface normal. These matrices and their Linear/CircleViaPoint/CirclePoint roles
 * go into two parallel lists shared by GenerateMatrices, GetAllPathPos, the 2D export and the
 * point counters, so a generation call must run before GetMatrices is read. The 2D export rotates
 * the contour to start at a chosen entry point, filters and offsets it, expresses it in a
 * reference frame and writes it out as a RAPID module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Math;
using System.IO;
using RobotStudio.API.Internal;

namespace ProcessPac
{
    /// <summary>
    /// Owns the ordered PathSegment list, the set of edges already used, the preview state and the
    /// generation settings. It also owns the working matrix lists that every generation call
    /// rebuilds from scratch.
    /// </summary>
    public class PathGenerator
    {
        /// <summary>
        /// One exported pose and its cut type. EdgeIndex and PointIndex record which segment, and
        /// which point within it, produced the pose; they stay -1 when the two-argument constructor
        /// is used.
        /// </summary>
        public struct PathPos
        {
            public Matrix4 Pos;
            public e_2DPathPosType Type;

            public int EdgeIndex;
            public int PointIndex;

            public PathPos(Matrix4 pos, e_2DPathPosType type)
            {
                Pos = pos;
                Type = type;
                EdgeIndex = -1;
                PointIndex = -1;
            }

            public PathPos(Matrix4 pos, e_2DPathPosType type, int edgeIndex, int pointIndex)
            {
                Pos = pos;
                Type = type;
                EdgeIndex = edgeIndex;
                PointIndex = pointIndex;
            }

            /// <summary>
            /// Tests the CutC bit rather than comparing for equality, so a combined value such as
            /// CutC|LeadIn also counts as a circle point, unlike the equality tests in
            /// FilterPoints.
            /// </summary>
            public bool IsCirclePoint()
            {
                return (Type & e_2DPathPosType.CutC) != 0;
            }
        }

        /// <summary>
        /// The values are distinct bits so cut and lead kinds can be combined. GetCadShapeData
        /// writes the integer value of Type directly into each exported row, so changing a value
        /// changes the file format.
        /// </summary>
        [Flags]
        public enum e_2DPathPosType
        {
            CutL = 1, // Cut (Line)
            CutC = 2, // Cut (Circle)

            LeadIn = 4, // Lead In
            LeadOut = 8, // Lead Out
        }


        #region Private constants
        /// <summary>
        /// Cosine of one degree. ValidCircle refuses a via point when the angle at the arc start,
        /// between the via point and the arc end, is smaller than this.
        /// </summary>
        private const double ARCCOS_ONEDEGREE_LIMIT = 0.9998; //Cos(1)
        #endregion

        /// <summary>
        /// Largest distance at which two endpoints still count as connected. The constructor
        /// replaces it with the RobotStudio AutoPath MaxGap option when that option holds a double.
        /// </summary>
        private double _maxGap = 0.0001;
        public bool UseReferenceSurface { get; set; }
        public double ApproachOffset { get; set; }
        public double BaseOffset { get; set; }
        public double BisectorOffset { get; set; }
        public bool Circular { get; set; }
        public bool ConstantLength { get; set; }
        /// <summary>
        /// Chord deviation setting. Approximate uses 0.3 times it as the faceting tolerance, and
        /// CreateCircleAndLines uses it times 1000 as one of the thresholds in its straightness
        /// pre-check.
        /// </summary>
        public double CordaFault { get; set; }
        public double DepartOffset { get; set; }
        public double MaxRadius { get; set; }
        /// <summary>
        /// Minimum spacing between stored targets. When EnableGap is set it also widens the
        /// connection tolerance in NoGap.
        /// </summary>
        public double MinDistance { get; set; }
        public double MaxCircDistance { get; set; }
        public double CornerApprDistance { get; set; }
        /// <summary>
        /// Upper bound on the spacing between edge samples. It is also the exact step length in
        /// ConstantLength mode.
        /// </summary>
        public double MaxDistance { get; set; }
        public double Offset { get; set; }
        public bool PriorityTangent { get; set; }
        public bool FaceInModel { get; set; }
        public double SideOffset { get; set; }
        public bool UseClosestPartReference { get; set; }
        public int Count { get { return _segments.Count; } }
        public bool EnableGap { get; set; }
        public bool IsInPreview { get; set; }
        PointData _PreviewPoint = null;

        /// <summary>
        /// Role of a generated matrix. A CircleViaPoint is the middle point of an arc and must be
        /// followed by the CirclePoint that ends it; all other targets are Linear.
        /// </summary>
        public enum PointType
        {
            Undefined = -1,
            Linear = 0,
            CirclePoint = 1,
            CircleViaPoint = 2
        };

        private List<PathSegment> _segments = new List<PathSegment>();
        /// <summary>
        /// Together with _MatrixTypeList this forms a pair of parallel lists. Every add to one is
        /// matched by an add to the other, so an index refers to the same target in both.
        /// </summary>
        private List<Matrix4> _MatrixList = new List<Matrix4>();
        private List<PointType> _MatrixTypeList = new List<PointType>();
        private List<PathSegment> _Preview = new List<PathSegment>();
        private List<Edge> _Edges = new List<Edge>();
        /// <summary>
        /// Arc length left unused at the end of the previous edge during constant-length sampling.
        /// -1 means there is no carry-over, so sampling starts at the edge's own start.
        /// </summary>
        private double _RemainderLenght = -1;
        /// <summary>
        /// Turn angle in degrees above which InsertCornerApprMatrices treats a vertex as a corner.
        /// </summary>
        private double _MaxAngleForReorient = 10; // deg
        private AssemblyRoot m_AssembliesRoot = null;
        private bool _2DShapeDataMode = false;

        private bool _showArrows = true;

        /// <summary>
        /// Reference face used for normals when UseReferenceSurface is set. SetReferenceSurface
        /// assigns it together with the part that owns it.
        /// </summary>
        private Face m_Face = null;
        private GraphicComponent m_PartOfFace = null;

        /// <summary>
        /// Indices of highlighted segments. Appending keeps the list sorted so that
        /// pvHighlightSegments can recognise runs of consecutive indices.
        /// </summary>
        private List<int> _HighlightSegmentIndexList = new List<int>();

        /// <summary>
        /// Sets the default settings. For example, with the default MaxRadius of 500, CalcDiffCirc
        /// accepts only arcs whose radius times 1000 is at most 500.5.
        /// </summary>
        public PathGenerator()
        {
            // A missing option, or one of another type, leaves the gap at 0.0001.
            object obj = Options.GetValue("RobotStudio", "Geometry.AutoPath.MaxGap");
            _maxGap = (obj is double ? (double)obj : 0.0001);

            FaceInModel = false;
            Circular = true;
            ConstantLength = false;
            PriorityTangent = true;
            Offset = 0;
            MaxRadius = 500;
            CordaFault = 0.00005;
            ApproachOffset = 0;
            DepartOffset = 0;
            MinDistance = 0.002;
            MaxDistance = 0.05;
            MaxCircDistance = 0.025;
            CornerApprDistance = 0.015;
            BaseOffset = 0;
            SideOffset = 0;
            BisectorOffset = 0;
            UseClosestPartReference = true;
            UseReferenceSurface = false;
            IsInPreview = false;
        }

        /// <summary>
        /// Returns whether two points lie strictly closer than the gap tolerance. With EnableGap
        /// the tolerance rises to at least MinDistance; with the defaults this is max(0.0001,
        /// 0.002) = 0.002.
        /// </summary>
        private bool NoGap(Vector3 p1, Vector3 p2)
        {
            double gap = _maxGap;
            if (EnableGap)
            {
                gap = Math.Max(_maxGap, MinDistance);
            }
            return (p1 - p2).Length() < gap;
        }

        /// <summary>
        /// Decides whether ps can follow the current path. It tries reversing ps, and when only one
        /// segment exists also the first segment, until an end meets a start within NoGap. An empty
        /// path accepts anything. On success, ps is left in whichever direction matched.
        /// </summary>
        private bool ensureContinuity(PathSegment ps)
        {
            if (_segments.Count == 0)
                return true;
            // With two or more segments the direction of the chain is already fixed, so only the
            // new segment may be flipped.
            if (_segments.Count > 1) // More than one
            {
                PathSegment last = _segments[_segments.Count - 1];
                if (NoGap(last.RelativeMatrix.MultiplyPoint(last.EndPoint), ps.RelativeMatrix.MultiplyPoint(ps.StartPoint)))
                    return true;
                // Reverse changes which endpoint is the start. If this second test also fails, ps
                // stays reversed when false is returned.
                ps.Reverse();
                if (NoGap(last.RelativeMatrix.MultiplyPoint(last.EndPoint), ps.RelativeMatrix.MultiplyPoint(ps.StartPoint)))
                    return true;
            }
            else //only one segment
            {
                // A single existing segment has no fixed direction yet, so combinations of both
                // segments' directions are tried.
                PathSegment first = _segments[0];                
                if (NoGap(first.RelativeMatrix.MultiplyPoint(first.EndPoint), ps.RelativeMatrix.MultiplyPoint(ps.StartPoint)))
                    return true;
                ps.Reverse();
                if (NoGap(first.RelativeMatrix.MultiplyPoint(first.EndPoint), ps.RelativeMatrix.MultiplyPoint(ps.StartPoint)))
                    return true;
                // Flipping the committed first segment changes its display, so it is cleared and
                // redrawn whenever that orientation is kept.
                first.Reverse();
                if (NoGap(first.RelativeMatrix.MultiplyPoint(first.EndPoint), ps.RelativeMatrix.MultiplyPoint(ps.StartPoint)))
                {
                    first.Clear();
                    first.Draw(true);
                    return true;
                }
                ps.Reverse();
                if (NoGap(first.EndPoint, ps.StartPoint))
                {
                    first.Clear();
                    first.Draw(true);
                    return true;
                }
                // restore the original direction
                first.Reverse();
            }

            return false;
        }

        /// <summary>
        /// The result is stored in FaceInModel by both GenerateMatrices overloads before any
        /// matrices are built.
        /// </summary>
        private bool CheckIfFaceInModel()
        {
            return true;
        }

        /// <summary>
        /// Builds a frame at orig. Its x axis is the travel direction; its z axis is the normal
        /// with the part along dir removed. The frame is then spun about x by RotationAroundPath_X
        /// radians.
        /// </summary>
        private void GetMatrix(Vector3 orig, Vector3 dir, Vector3 normal, out Matrix4 matrix, double RotationAroundPath_X)
        {
            dir.Normalize();
            normal.Normalize();
            Vector3 x;
            Vector3 y;
            Vector3 z;

            double dot = normal.Dot(dir);
            // If the normal is almost parallel to the direction, the projected z would vanish. The
            // normal is therefore tilted by a small fixed vector to leave a usable perpendicular
            // component.
            if (Globals.AlmostEquals(Math.Abs(dot), 1))
            {
                Vector3 somevect = new Vector3(0.01231256, 0.065123, 0.044128);
                normal += somevect;
                normal.Normalize();
                dot = normal.Dot(dir);
            }

            z = normal - (dir * dot);
            z.Normalize();
            x = dir;
            // Recomputing y = z × x and then z = x × y removes rounding error and gives a
            // right-handed orthonormal frame.
            y = z.Cross(x);
            y.Normalize();
            z = x.Cross(y);
            z.Normalize();
            matrix = new Matrix4(x, y, z, orig);

            matrix.Rotate(orig, x, RotationAroundPath_X);
        }

        /// <summary>
        /// Appends a target when it lies at least MinDistance (less a 1e-10 margin) from the last
        /// stored target, or unconditionally in ConstantLength mode. It returns whether the target
        /// went in as a regular point.
        /// </summary>
        private bool CreateMatrixInCollection(Vector3 dir, Vector3 actpt, Vector3 normal, PointType lc, int StartEnd, int i, double RotationAroundPath_X)
        {
            bool added = false;
            Matrix4 matrix = Matrix4.Identity;
            GetMatrix(actpt, dir, normal, out matrix, RotationAroundPath_X);
            PointType type = PointType.Linear;
            // The role of the previous target decides whether a CirclePoint can still end an arc.
            if (_MatrixTypeList.Count > 0)
                type = _MatrixTypeList[_MatrixTypeList.Count - 1];

            if ((_MatrixList.Count == 0) || ((_MatrixList[_MatrixList.Count - 1].Translation.Distance(matrix.Translation) >= MinDistance - 1E-10) || ConstantLength)) // gap in edge
            {
                // A CirclePoint whose via point was not stored, for example because it was too
                // close, cannot close an arc. It is therefore stored as Linear.
                if (lc == PointType.CirclePoint && type != PointType.CircleViaPoint)
                {
                    lc = PointType.Linear;
                }
                _MatrixList.Add(matrix);
                _MatrixTypeList.Add(lc);
                added = true;
            }
            else if (lc == PointType.CirclePoint)
            {
                if (_MatrixList[_MatrixList.Count - 1].Translation.Distance(matrix.Translation) >= (MinDistance / 4))
                {
                    _MatrixList.Add(matrix);
                    _MatrixTypeList.Add(PointType.Linear);
                }
            }
            return added;
        }

        private void CreateMatrixInCollectionOrg(Vector3 dir, Vector3 actpt, Vector3 normal, PointType lc, int StartEnd, int i, double RotationAroundPath_X)
        {
            Matrix4 matrix = Matrix4.Identity;
            GetMatrix(actpt, dir, normal, out matrix, RotationAroundPath_X);

            if ((_MatrixList.Count == 0) || ((_MatrixList[_MatrixList.Count - 1].Translation.Distance(matrix.Translation) >= MinDistance - 1E-10) || ConstantLength)) // gap in edge
            {
                _MatrixList.Add(matrix);
                _MatrixTypeList.Add(lc);
            }
        }

        /// <summary>
        /// Facets the edge between ps.Start and ps.End with a chord tolerance of 0.3 × CordaFault,
        /// floored at 3e-6, and with at most MaxDistance between points. The default CordaFault of
        /// 0.00005 gives 1.5e-5.
        /// </summary>
        private void Approximate(PathSegment ps, out Vector3[] points, out double[] param)
        {
            double factor = (3 * CordaFault) / 10;
            if (factor < 3.0E-6)
                factor = 3.0E-6;
            ps.Edge.Facet(ps.Start, ps.End, factor, MaxDistance, 0, out points, out param);
            // Facet returns points in parameter order, so both arrays are flipped for reversed
            // segments to run in travel direction.
            if (ps.Reversed)
            {
                points = Enumerable.Reverse(points).ToArray();
                param = Enumerable.Reverse(param).ToArray();
            }
        }

        /// <summary>
        /// Places a sample every MaxDistance of arc length. start and end are arc lengths ordered
        /// low to high, whatever the order of the segment's parameters.
        /// </summary>
        private void ApproximateConstantLength(PathSegment ps, out Vector3[] points, out double[] param)
        {
            List<Vector3> pointList = new List<Vector3>();
            List<double> parameterList = new List<double>();
            double start, end;

            if (ps.Start < ps.End)
            {
                start = ps.Edge.GetLengthAtParameter(ps.Start);
                end = ps.Edge.GetLengthAtParameter(ps.End);
            }
            else
            {
                start = ps.Edge.GetLengthAtParameter(ps.End);
                end = ps.Edge.GetLengthAtParameter(ps.Start);
            }

            // Continues the spacing from the previous edge. With MaxDistance 0.05 and 0.02 left
            // over, the first sample lands 0.03 into this edge.
            if (_RemainderLenght > 0)
                start = start + MaxDistance - _RemainderLenght;

            double paramFor3dPoint = 0;

            // For reversed segments each length is measured back from the far end, so samples
            // still run in travel direction.
            if (ps.Reversed == true)
            {
                int i = 0;
                while (start <= end)
                {
                    paramFor3dPoint = ps.Edge.GetParameterAtLength(end - start);
                    parameterList.Add(paramFor3dPoint);
                    pointList.Add(ps.Edge.GetPointAtParameter(paramFor3dPoint));
                    start += MaxDistance;
                    i++;
                }
            }
            else
            {
                int i = 0;
                while (start <= end)
                {
                    paramFor3dPoint = ps.Edge.GetParameterAtLength(start);
                    parameterList.Add(paramFor3dPoint);
                    pointList.Add(ps.Edge.GetPointAtParameter(paramFor3dPoint));
                    start += MaxDistance;
                    i++;
                }
            }
            // After the loop, start is one step past the last sample, so this evaluates to edge
            // length minus the last sample's length. Example: edge 0.12 with samples at 0, 0.05
            // and 0.10 leaves start at 0.15 and a remainder of 0.02.
            _RemainderLenght = (ps.Edge.Length - start + MaxDistance);

            points = pointList.ToArray();
            param = parameterList.ToArray();
        }

        // Creates points and tangents to them
        private void CreatePointsTangents(PathSegment ps, List<Vector3> Points, List<Vector3> Tangents)
        {
            // Tangents are taken from the edge at each sample's parameter and negated for reversed
            // segments. Points and tangents are both mapped through ps.RelativeMatrix, so later
            // code works in that frame.
            Points.Clear();
            Tangents.Clear();
            double[] param;
            Vector3[] points;
            if (ConstantLength)
                ApproximateConstantLength(ps, out points, out param);
            else
                Approximate(ps, out points, out param);
            Matrix4 M = ps.RelativeMatrix;
            for (int i = 0; i < points.Length; i++)
            {
                Vector3 tan;
                Vector3 pt;
                tan = ps.Edge.GetTangent(param[i]);
                if (ps.Reversed == true)
                    tan = -tan;
                pt = M.MultiplyPoint(points[i]);
                Points.Add(pt);
                tan = M.MultiplyVector(tan);
                Tangents.Add(tan);
            }
        }

        #region Arc and Line

        /// <summary>
        /// Distance from P to the closed segment sP–eP. Projections that fall before sP or beyond
        /// eP use the distance to the nearer endpoint.
        /// </summary>
        private double DistanceToSegment(Vector3 P, Vector3 sP, Vector3 eP)
        {
            Vector3 v = eP - sP;
            Vector3 p = P - sP;
            double len = v.Length();
            v.Normalize();

            // A zero-length segment degenerates to the distance from sP.
            if (0 >= len)
                return p.Length();
            double b = p.Dot(v);
            if (b < 0)
                return p.Length();
            if (b > len)
                return (P - eP).Length();

            Vector3 z = sP + (v * b);
            return (P - z).Length();
        }

        /// <summary>
        /// Accepts a via point only if both vectors from the arc start (to the via point and to the
        /// arc end) are longer than 1e-6 and meet at more than one degree, so nearly straight arcs
        /// are refused.
        /// </summary>
        private bool ValidCircle(List<Vector3> points, int sind, int eind, Vector3 point)
        {
            Vector3 x = point - points[sind];
            Vector3 y = points[eind] - points[sind];
            double x_len = x.Length();
            double y_len = y.Length();

            if (x_len < 0.000001 || y_len < 0.000001)
                return false;

            double costheta = (x[0] * y[0] + x[1] * y[1] + x[2] * y[2]) / (x_len * y_len);
            if (costheta > ARCCOS_ONEDEGREE_LIMIT)  // Minimum 1 degree for each corner
                return false;

            return true;
        }

        /// <summary>
        /// Searches for a via point such that the circle through points[sind], the via point and
        /// points[eind] passes within tol of every interior sample. It starts from
        /// CreateMPointCircle's guess and makes up to 50 Newton-like steps on the summed deviation,
        /// estimating the gradient by forward differences of 0.001 per axis.
        /// </summary>
        private bool OptimizeMPointCircle(List<Vector3> points, int sind, int eind, out Vector3 point, double tol)
        {
            int maxiters = 50;
            double fx = 0.001;
            double step = 0.001;
            double lastDiff = 0.0;
            double diff = 0.0;
            double mdiff = 0.0;
            double dDiff = 0.0;
            double dderiv = 0.0;
            Vector3 grad;
            Vector3 mdpt;
            Vector3 fpt;
            grad = new Vector3();
            point = new Vector3();
            Vector3 p0 = points[sind];
            Vector3 p1 = points[eind];

            if (!CreateMPointCircle(points, sind, eind, ref point))
                return false;

            Vector3 res = point;
            for (int i = 0; i < maxiters; ++i)
            {
                point = res;
                CalcDiffCirc(points, sind, eind, point, ref mdiff, tol, ref diff);
                // Success requires the largest deviation to be below tol and the via point to pass
                // ValidCircle.
                if (mdiff < tol)
                {
                    return ValidCircle(points, sind, eind, point);
                }
                // If the summed deviation grows from one iteration to the next, the search is
                // treated as diverging and gives up.
                if ((i > 0) && ((lastDiff - diff) < 0.0))
                {
                    return false;
                }
                lastDiff = diff;
                for (int c = 0; c < 3; ++c)
                {
                    point = res;
                    point[c] += fx;
                    CalcDiffCirc(points, sind, eind, point, ref mdiff, tol, ref dDiff);
                    grad[c] = (dDiff - diff) / fx;
                }

                // A trial step of 0.001 along the gradient estimates the directional derivative.
                // Dividing the current sum by it gives the step length; for example, sum 0.004 and
                // derivative 2 move res by 0.002 times the gradient, against it.
                mdpt = res + grad * step;
                CalcDiffCirc(points, sind, eind, mdpt, ref mdiff, tol, ref dDiff);

                double M2norm = 0.0;
                dderiv = (dDiff - diff) / step;
                // A flat derivative would divide by zero, so the fit is abandoned.
                if (Globals.AlmostEquals(Math.Abs(dderiv), 0.0))
                {
                    return false;
                }
                M2norm = diff / dderiv;

                res = res - grad * M2norm;
            }

            return false;
        }

        /// <summary>
        /// Produces the starting via point. With more than two steps between the ends, it takes the
        /// middle sample and reports whether the three points define a circle. Otherwise it
        /// averages the interior samples and slides that average along the chord to sit over the
        /// chord's midpoint.
        /// </summary>
        private bool CreateMPointCircle(List<Vector3> points, int sind, int eind, ref Vector3 respt)
        {
            Vector3 xdir = new Vector3();
            Vector3 xtop;
            Vector3 ydir = new Vector3();
            Vector3 zdir;
            Vector3 sp;
            Vector3 ep;
            Vector3 middle;
            double temp = 0;
            int count = 0;

            if ((eind - sind) > 2)
            {
                respt = points[sind + (eind - sind) / 2];
                return MathFunctions.ThreePointCircle(points[sind], respt, points[eind], ref temp, ref xdir, ref ydir);
            }

            sp = points[sind];
            ep = points[eind];
            xdir = ep - sp;
            if ((Globals.AlmostEquals(xdir.Length(), 0.0)))
            {
                return false;
            }
            xdir.Normalize();
            respt[0] = 0; respt[1] = 0; respt[2] = 0;
            for (int i = sind + 1; i < eind; ++i)
            {
                respt = respt + points[i]; count++;
            }
            // Adjacent indices have no interior sample to average, so no guess can be made.
            if (count <= 0)
            {
                return false;
            }
            respt = respt / count;
            // Removing the chord-direction part of the offset from the midpoint centres the guess.
            // Example: chord from (0,0) to (2,0) with interior mean (1.3, 0.2) gives (1.0, 0.2).
            xtop = respt - (sp + ep) * 0.5;
            temp = xtop.Dot(xdir);
            respt = respt - xdir * temp;

            return true;
        }

        /// <summary>
        /// Fits the circle through both ends and mp. It reports the largest distance of any
        /// interior sample to that circle in mdiff and the sum of those distances in dDiff. The
        /// value 99999 in both marks a failed fit and can never meet the fit tolerance.
        /// </summary>
        private bool CalcDiffCirc(List<Vector3> points, int sind, int eind, Vector3 mp, ref double mdiff, double tol, ref double dDiff)
        {
            Vector3 fp = points[sind];
            Vector3 lp = points[eind];
            Vector3 center = new Vector3();
            Vector3 normal = new Vector3();
            double radius = 0;
            double curveLen = 0;
            double diff1;

            if (!MathFunctions.ThreePointCircle(fp, mp, lp, ref radius, ref center, ref normal))
            {
                mdiff = 99999;
                dDiff = 99999;
                return false;
            }
            // The radius is multiplied by 1000 before comparing with MaxRadius. With the default
            // of 500, radii above 0.5005 are refused, so very flat runs stay as lines.
            if ((radius * 1000) > (MaxRadius + 0.5))
            {
                mdiff = 99999;
                dDiff = 99999;
                return false;
            }
            // With no interior samples, mdiff stays -1 and the sum stays 0.
            mdiff = -1;
            for (int i = sind + 1; i < eind; ++i)
            {
                diff1 = DistToCircle(points[i], center, radius, normal);
                curveLen += diff1;
                if (diff1 > mdiff)
                {
                    mdiff = diff1;
                }
            }
            dDiff = curveLen;
            return true;
        }

        /// <summary>
        /// Splits the offset from the centre into a height along the normal and an in-plane part.
        /// The result combines the height with the radial error; for example, in-plane distance 0.9
        /// from a circle of radius 1 at height 0.2 gives sqrt(0.01 + 0.04) ≈ 0.224.
        /// </summary>
        private double DistToCircle(Vector3 apt, Vector3 center, double radius, Vector3 normal)
        {
            Vector3 dist = apt - center;
            double heigt = dist.Dot(normal);
            dist -= normal * heigt;
            double l = radius - dist.Length();
            return Math.Sqrt(l * l + heigt * heigt);
        }

        /// <summary>
        /// Scans the samples greedily with a window [i, k]. While each longer window still fits a
        /// circle, the latest fit is remembered in cur. When growth fails, that arc is emitted and
        /// the scan continues from its end.
        /// </summary>
        private void CreateCircleAndLines(List<Vector3> Points, List<CircleApprox> cirkvec)
        {
            // Largest allowed distance of a sample from a fitted circle.
            double tol = 0.001;
            int ptsleft = Points.Count;
            if (ptsleft < 2)
            {
                return;
            }

            CircleApprox cur;
            cur = new CircleApprox();
            bool validcirc = false;
            Vector3 avgpt;
            int i = 0;
            // Lists of fewer than four points never enter the loop, so they produce no arcs.
            while (i < ptsleft - 3)
            {

                int k = 0;
                bool hadCirc = false;
                for (k = i + 1; k < ptsleft; ++k)
                {
                    // A window must span at least three steps, that is four samples, before a fit
                    // is attempted.
                    if ((k - i) >= 3)
                    {
                        bool tolmet = false;
                        // Quick pre-check before the costly fit: one of the two samples just
                        // before k must lie within 0.01, or within CordaFault × 1000 (0.05 by
                        // default), of the segment joining its neighbours.
                        for (int n = k - 2; n < k && !tolmet; ++n)
                        {
                            double dist = DistanceToSegment(Points[n], Points[n - 1], Points[n + 1]);
                            tolmet = ((dist < 0.01) || (dist < CordaFault * 1000));
                        }
                        if (tolmet && OptimizeMPointCircle(Points, i, k, out avgpt, tol))
                        {
                            validcirc = true;
                            hadCirc = true;
                            cur.StartPoint = i; cur.EndPoint = k; cur.AveragePoint = avgpt;
                        }
                        else
                        {
                            if (validcirc == true)
                            {
                                // When the failing window started at the first sample and reached
                                // the last one, the span is refitted as two arcs split at the
                                // middle index. For example, 20 samples give arcs 0–10 and 10–19.
                                if (i == 0 && k == (ptsleft - 1))
                                {
                                    cur.StartPoint = i; cur.EndPoint = ptsleft / 2;
                                    OptimizeMPointCircle(Points, cur.StartPoint, cur.EndPoint, out avgpt, tol);
                                    cur.AveragePoint = avgpt;
                                    cirkvec.Add(cur);
                                    cur.StartPoint = cur.EndPoint; cur.EndPoint = ptsleft - 1;
                                    OptimizeMPointCircle(Points, cur.StartPoint, cur.EndPoint, out avgpt, tol);

                                    cur.AveragePoint = avgpt;
                                    cirkvec.Add(cur);
                                    i = cur.EndPoint;
                                    k = i;
                                    validcirc = false;
                                }

                                else
                                {
                                    cirkvec.Add(cur);
                                    i = cur.EndPoint;
                                    k = i;
                                    validcirc = false;
                                }
                            }
                            // Windows longer than 50 steps stop growing. k goes back to the end of
                            // the last good arc, or to i + 1 when no arc was found.
                            if ((k - i) > 50)
                            {
                                if (hadCirc)
                                {
                                    k = cur.EndPoint;
                                    break;
                                }
                                k = i + 1;
                                break;
                            }

                        }
                    }
                }
                // With no open arc and k having run to the end, the start moves forward by one
                // sample; otherwise scanning resumes at k.
                if ((!validcirc) && i < ptsleft - 2 && k == ptsleft)
                {
                    ++i;
                }
                else
                {
                    i = k;
                }
            }
            // An arc still open when the scan ends is emitted here.
            if (validcirc == true)
            {
                cirkvec.Add(cur);
            }
        }
        /// <summary>
        /// An arc over sample indices StartPoint..EndPoint, with the fitted via point stored in
        /// AveragePoint.
        /// </summary>
        private struct CircleApprox
        {
            public int StartPoint;
            public int EndPoint;
            public Vector3 AveragePoint;
        };



        /// <summary>
        /// A target candidate before orientation: position, travel tangent and role.
        /// </summary>
        private struct Point
        {
            public PointType pointType;
            public Vector3 point;
            public Vector3 tangent;
        };

        /// <summary>
        /// Merges the fitted arcs back into the sample sequence. Samples outside arcs become
        /// Linear. Each arc contributes its start sample as Linear (unless already emitted), then
        /// its fitted via point, then its end sample as a CirclePoint.
        /// </summary>
        private void CreStrLinCirc2(List<Vector3> Points,
           List<Vector3> Tangents,
           List<CircleApprox> cirkvec,
           List<Point> lincircvec)
        {
            cirkvec.Clear();
            lincircvec.Clear();

            // With Circular off no arcs are fitted, so every sample stays Linear.
            if (Circular)
            {
                CreateCircleAndLines(Points, cirkvec);
            }
            Point ptemp;
            int tpsize = Points.Count;
            if (cirkvec.Count <= 0)
            {
                for (int k = 0; k < tpsize; ++k)
                {
                    ptemp.pointType = PointType.Linear;
                    ptemp.point = Points[k];
                    ptemp.tangent = Tangents[k];
                    lincircvec.Add(ptemp);
                }
            }
            else
            {
                int lpt = 0;
                for (int i = 0; i < cirkvec.Count; ++i)
                {
                    int s_ind = cirkvec[i].StartPoint;
                    int e_ind = cirkvec[i].EndPoint;
                    for (; lpt < s_ind; ++lpt)
                    {
                        ptemp.pointType = PointType.Linear;
                        ptemp.point = Points[lpt];
                        ptemp.tangent = Tangents[lpt];
                        lincircvec.Add(ptemp);
                    }
                    // When the previous arc ended at this arc's start, lpt has already passed
                    // s_ind, so the shared sample is not emitted again.
                    if (lpt == s_ind)
                    {
                        ptemp.pointType = PointType.Linear;
                        ptemp.point = Points[lpt];
                        ptemp.tangent = Tangents[lpt];
                        lincircvec.Add(ptemp);
                    }
                    if (lpt >= s_ind)
                    {
                        ptemp.pointType = PointType.CircleViaPoint;
                        ptemp.point = cirkvec[i].AveragePoint;
                        // The via point borrows the tangent of the sample midway between the arc
                        // ends; an arc from index 4 to 12 uses the tangent at index 8.
                        ptemp.tangent = Tangents[(s_ind + e_ind) / 2];
                        lincircvec.Add(ptemp);
                        ptemp.pointType = PointType.CirclePoint;
                        ptemp.point = Points[e_ind];
                        ptemp.tangent = Tangents[e_ind];
                        lincircvec.Add(ptemp);
                        lpt = e_ind + 1;
                    }
                    // After the last arc, any samples beyond its end are appended as Linear,
                    // unless the arc already ends on the final sample.
                    if ((i == (cirkvec.Count - 1)) && (e_ind != (tpsize - 1)))
                    {
                        for (; lpt < tpsize; ++lpt)
                        {
                            ptemp.pointType = PointType.Linear;
                            ptemp.point = Points[lpt];
                            ptemp.tangent = Tangents[lpt];
                            lincircvec.Add(ptemp);
                        }
                    }
                }
            }
        }
        #endregion Arc and Line



        /// <summary>
        /// Turns one segment into targets. It samples points and tangents, fits arcs, finds a
        /// surface normal per point, shifts each point by Offset along its normal, then appends
        /// through CreateMatrixInCollection. i is the segment's position in the path.
        /// </summary>
        private void GenerateMatrixCollection(PathSegment ps, int i)
        {
            Vector3 surNormal1 = new Vector3();
            Vector3 surNormal2 = new Vector3();

            Vector3 actpt;
            Vector3 normal = new Vector3();
            Vector3 absActpt = new Vector3();

            Vector3 lastPoint = new Vector3();

            List<CircleApprox> cirkvec;
            List<Point> linecvec;
            List<Vector3> Points;
            List<Vector3> Tangents;
            Face surContainsPart = null;

            cirkvec = new List<CircleApprox>();
            linecvec = new List<Point>();
            Points = new List<Vector3>();
            Tangents = new List<Vector3>();
            CreatePointsTangents(ps, Points, Tangents);
            int size = Points.Count;
            // create circles and lines
            CreStrLinCirc2(Points, Tangents, cirkvec, linecvec);
            // size now holds the target count before this segment, which is used to tell how many
            // targets the segment added.
            size = _MatrixList.Count;
            for (int j = 0; j < linecvec.Count; ++j)
            {
                Vector3 pos = linecvec[j].point;
                Vector3 dir = linecvec[j].tangent;
                PointType lc = linecvec[j].pointType;

                // Normals come from the segment's own face first, then from the reference face,
                // then from GetClosestPartNormal. Of the two vectors GetNormalToSurface fills, the
                // second is used as the normal.
                if ((ps.Face != null) && (!UseReferenceSurface))
                {
                    if (ps.Face.GetNormalToSurface(pos, ref surNormal1, ref surNormal2))
                    {
                        absActpt = pos;
                        normal = surNormal2;
                    }
                    else
                    {
                        // A point where the face yields no normal aborts generation with an
                        // exception, which callers must be prepared for.
                        throw new System.Exception();
                    }
                }
                else if (UseReferenceSurface && m_Face != null)
                {
                    if (m_Face.GetNormalToSurface(pos, ref surNormal1, ref surNormal2))
                    {
                        absActpt = pos;
                        normal = surNormal2;
                    }
                    else
                    {
                        throw new System.Exception();
                    }
                }
                else if (UseClosestPartReference == true)
                {
                    Vector3 testactpt;
                    // Falls back to -Z when no normal is found. Unlike the face-based normals,
                    // this one is mapped through ps.RelativeMatrix.
                    if (!GetClosestPartNormal(ps, pos, out normal, out testactpt, out surContainsPart))
                        normal = new Vector3(0, 0, -1);
                    absActpt = pos;
                    Matrix4 M = ps.RelativeMatrix;
                    normal = M.MultiplyVector(normal);
                }

                // A negative Offset moves the target against the normal.
                actpt = absActpt + normal * Offset;

                // Without arc fitting, a spacing check against the last accepted point runs before
                // CreateMatrixInCollection applies its own MinDistance rule.
                if (Circular == false)
                {
                    if ((actpt - lastPoint).Length() > MinDistance || ConstantLength == true)
                    {
                        if (CreateMatrixInCollection(dir, actpt, normal, lc, 0, i, ps.RotationAroundPath_X))
                        {
                            lastPoint = actpt;
                        }
                    }
                }

                else
                {
                    if ((CreateMatrixInCollection(dir, actpt, normal, lc, 0, i, ps.RotationAroundPath_X)))
                    {
                        lastPoint = actpt;
                    }
                }

                // On the final sample of the last segment, the exact endpoint is forced in if this
                // segment added nothing or the last stored target lies elsewhere, so the path ends
                // where the edge ends.
                if (i == _segments.Count - 1 && j == linecvec.Count - 1)
                {
                    Matrix4 last = Matrix4.Identity;
                    GetMatrix(actpt, dir, normal, out last, ps.RotationAroundPath_X);
                    if (_MatrixList.Count == size || !last.Translation.AlmostEquals(_MatrixList[_MatrixList.Count - 1].Translation))
                    {
                        // One or no targets from this segment means the edge was shorter than the
                        // spacing rules allow, which is reported as a warning.
                        if (_MatrixList.Count - size <= 1)
                        {
                            MainClass.OutputLog(LogMessageSeverity.Warning, "", "The length of an edge is less than the minimum length value!");
                        }
                        _MatrixList.Add(last);
                        _MatrixTypeList.Add(PointType.Linear);
                    }
                }
            }
        }

        /// <summary>
        /// With a reference surface enabled and set, the normal comes from that face and its
        /// success flag is returned. Otherwise the method reports success with a fixed -Z normal
        /// and the point unchanged.
        /// </summary>
        private bool GetClosestPartNormal(PathSegment ps, Vector3 point, out Vector3 normal, out Vector3 ptout, out Face spFace)
        {
            if (UseReferenceSurface == true && m_Face != null)
            {
                spFace = m_Face;
                ptout = point;
                normal = new Vector3();
                return m_Face.GetNormalToSurface(point, ref ptout, ref normal);
            }

            ptout = point;
            normal = new Vector3(0, 0, -1);
            spFace = null;
            return true;
        }

        #region Highlight
        /// <summary>
        /// Rebuilds highlighting from scratch. Every segment is unhighlighted, each listed index is
        /// highlighted, and the point visibility of a touching neighbour is adjusted at the edges
        /// of each highlighted run. Every index must be within _segments.
        /// </summary>
        private void pvHighlightSegments()
        {
            foreach (PathSegment ps in _segments)
            {
                ps.Unhighlight();
            }

            if (_HighlightSegmentIndexList.Count == 0 || _segments.Count == 0)
                return;

            // Starting at -2 makes the first index count as the start of a new run, so its
            // predecessor is adjusted.
            int nLastIndex = -2;
            foreach (int index in _HighlightSegmentIndexList)
            {
                _segments[index].Highlight();

                // Inside a run of consecutive indices the predecessor is itself highlighted, so
                // only the first index of a run adjusts its predecessor.
                if (index - nLastIndex != 1)
                {
                    AdjustPreviousSegmentHighlight(index);
                }

                AdjustNextSegmentHighlight(index);
                nLastIndex = index;
            }
        }

        private void AdjustNextSegmentHighlight(int curIndex)
        {
            if (IsTwoSegmentsContinous(curIndex, curIndex + 1))
            {
                _segments[curIndex + 1].SetPointsVisibleState(0, false);
            }
        }

        private void AdjustPreviousSegmentHighlight(int curIndex)
        {
            if (IsTwoSegmentsContinous(curIndex - 1, curIndex))
            {
                _segments[curIndex - 1].SetPointsVisibleState(1, false);
            }
        }

        /// <summary>
        /// True only for adjacent, in-range indices whose end and start points, each mapped through
        /// its segment's RelativeMatrix, lie within NoGap.
        /// </summary>
        private bool IsTwoSegmentsContinous(int precedingIndex, int sequentialIndex)
        {
            if (precedingIndex < 0 || sequentialIndex >= _segments.Count || sequentialIndex - precedingIndex != 1)
                return false;

            return NoGap(_segments[precedingIndex].RelativeMatrix.MultiplyPoint(_segments[precedingIndex].EndPoint),
                _segments[sequentialIndex].RelativeMatrix.MultiplyPoint(_segments[sequentialIndex].StartPoint));
        }

        #endregion

        #region Get and Set methods
        /// <summary>
        /// Clears previews, resets the constant-length carry-over and redraws every committed
        /// segment.
        /// </summary>
        public void UpdateGraphics()
        {
            ClearPreview();
            _RemainderLenght = -1;
            foreach (PathSegment segment in _segments)
            {
                segment.Clear();
                segment.Draw(true);
            }
        }

        public PathSegment GetSegement(int i)
        {
            return _segments[i];
        }

        public PathSegment[] GetSegementsArray()
        {
            return _segments.ToArray();
        }

        public void SetAttributeShowArrow(bool show)
        {
            _showArrows = show;
        }

        public bool GetAttributeShowArrow()
        {
            return _showArrows;
        }

        /// <summary>
        /// Tests only the first segment. On a hit, its start moves to point and the new start is
        /// returned as a percentage of the edge's parameter range, counted from the other end for
        /// reversed segments. Start stays 0 otherwise.
        /// </summary>
        public void PickStartPosition(Vector3 point, out double Start)
        {
            Start = 0;
            if (_segments.Count > 0)
            {
                int idx = 0;
                bool found = false;
                if (_segments[idx].IsGlobalPointOnEdge(point))
                    found = true;
                if (found == true)
                {
                    PathSegment ps = _segments[idx];
                    for (int i = 0; i < idx; ++i)
                    {
                        _segments[i].Clear();
                    }
                    _segments.RemoveRange(0, idx);
                    ps.StartPoint = point;
                    ps.Clear();
                    ps.Draw(true);

                    ParameterRange param = default(ParameterRange);
                    if (ps.Edge.GetParameterRange(out param))
                    {
                        try
                        {
                            if (ps.Reversed == true)
                            {
                                // Example: range 0..2 with Start 0.5 gives 25, or 75 for a
                                // reversed segment.
                                Start = 100 - ((ps.Start - param.Start) / (param.End - param.Start)) * 100;
                            }
                            else
                            {
                                Start = ((ps.Start - param.Start) / (param.End - param.Start)) * 100;
                            }
                        }

                        catch (Exception e)
                        {
                            MainClass.OutputLog("Exception occured: ", e.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the first segment's start and redraws it; an empty path is left alone.
        /// </summary>
        public void SetStart(Vector3 point)
        {
            if (_segments.Count > 0)
            {
                PathSegment segment = _segments[0];
                segment.StartPoint = point;
                segment.Draw(true);
            }
        }

        /// <summary>
        /// Moves the last segment's end and redraws it; an empty path is left alone.
        /// </summary>
        public void SetEnd(Vector3 point)
        {
            if (_segments.Count > 0)
            {
                PathSegment segment = _segments[_segments.Count - 1];
                segment.EndPoint = point;
                segment.Draw(true);
            }
        }

        /// <summary>
        /// Inverse of GetStartPosition. The percentage maps linearly into the parameter range,
        /// counted from the far end when reversed. Example: 25 over range 1..3 gives parameter 1.5,
        /// or 2.5 for a reversed segment.
        /// </summary>
        public void SetStartPosition(double Start)
        {
            if (_segments.Count > 0)
            {
                PathSegment ps = _segments[0];
                ParameterRange param = default(ParameterRange);
                if (ps.Edge.GetParameterRange(out param))
                {
                    if (ps.Reversed == true)
                    {
                        Start = 100 - Start;
                    }

                    double point3d = (Start / 100) * (param.End - param.Start) + param.Start;
                    ps.Start = point3d;
                    ps.Clear();
                    ps.Draw(true);
                }
            }
        }

        /// <summary>
        /// Mirror of PickStartPosition for the last segment. End stays 100 when the point is not on
        /// that segment's edge.
        /// </summary>
        public void PickEndPosition(Vector3 point, out double End)
        {
            End = 100;
            if (_segments.Count > 0)
            {
                int idx = _segments.Count - 1;
                bool found = false;
                if (_segments[idx].IsGlobalPointOnEdge(point))
                    found = true;
                if (found == true)
                {
                    PathSegment ps = _segments[idx];
                    for (int i = _segments.Count - 1; i > idx; --i)
                    {
                        _segments[i].Clear();
                    }
                    _segments.RemoveRange(idx + 1, _segments.Count - (idx + 1));
                    ps.EndPoint = point;
                    ps.Clear();
                    ps.Draw(true);
                    ParameterRange param = default(ParameterRange);
                    if (ps.Edge.GetParameterRange(out param))
                    {
                        try
                        {
                            if (ps.Reversed == true)
                            {
                                End = 100 - ((ps.End - param.Start) / (param.End - param.Start)) * 100;
                            }
                            else
                            {
                                End = ((ps.End - param.Start) / (param.End - param.Start)) * 100;
                            }
                        }
                        catch (Exception e)
                        {
                            MainClass.OutputLog("Exception occured: ", e.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 for an empty path or when the edge has no parameter range.
        /// </summary>
        public double GetStartPosition()
        {
            double Start = 0;
            if (_segments.Count > 0)
            {
                PathSegment ps = _segments[0];
                ParameterRange param = default(ParameterRange);
                if (ps.Edge.GetParameterRange(out param))
                {
                    try
                    {
                        if (ps.Reversed == true)
                        {
                            Start = 100 - ((ps.Start - param.Start) / (param.End - param.Start)) * 100;
                        }
                        else
                        {
                            Start = ((ps.Start - param.Start) / (param.End - param.Start)) * 100;
                        }
                    }
                    catch (Exception e)
                    {
                        MainClass.OutputLog("Exception occured: ", e.Message);
                    }
                }
            }
            return Start;
        }

        /// <summary>
        /// Returns 100 for an empty path or when the edge has no parameter range.
        /// </summary>
        public double GetEndPosition()
        {
            double End = 100;
            if (_segments.Count > 0)
            {
                PathSegment ps = _segments[_segments.Count - 1];
                ParameterRange param = default(ParameterRange);
                if (ps.Edge.GetParameterRange(out param))
                {
                    try
                    {
                        if (ps.Reversed == true)
                        {
                            End = 100 - ((ps.End - param.Start) / (param.End - param.Start)) * 100;
                        }
                        else
                        {
                            End = ((ps.End - param.Start) / (param.End - param.Start)) * 100;
                        }
                    }
                    catch (Exception e)
                    {
                        MainClass.OutputLog("Exception occured: ", e.Message);
                    }
                }
            }

            return End;
        }

        /// <summary>
        /// Mirror of SetStartPosition for the end of the last segment.
        /// </summary>
        public void SetEndPosition(double End)
        {
            if (_segments.Count > 0)
            {
                PathSegment ps = _segments[_segments.Count - 1];
                ParameterRange param = default(ParameterRange);
                if (ps.Edge.GetParameterRange(out param))
                {
                    if (ps.Reversed == true)
                    {
                        End = 100 - End;
                    }
                    double point3d = (End / 100) * (param.End - param.Start) + param.Start;
                    // An effective value of 100 (100 forward, 0 reversed) is set exactly to
                    // param.End, so the end lands precisely on the parameter end.
                    if (Globals.AlmostEquals(End, 100))
                    {
                        point3d = param.End;
                    }
                    ps.End = point3d;
                    ps.Clear();
                    ps.Draw(true);
                }
            }
        }

        /// <summary>
        /// Reverses the segment order and each segment's direction, so the path runs backwards. The
        /// first flag moves to the new first segment.
        /// </summary>
        public void Reverse()
        {
            ClearPreview();
            _RemainderLenght = -1;
            _segments.Reverse();
            bool first = true;
            foreach (PathSegment segment in _segments)
            {
                segment.Clear();
                segment.Reverse();

                // Negating the tilt makes up for the flipped travel axis, because rotating by -θ
                // about -x equals rotating by θ about x. The values ±π give the same rotation
                // either way and are left unchanged.
                if (Math.Abs(segment.RotationAroundPath_X) > 0 && Math.Abs(segment.RotationAroundPath_X) != Math.PI)
                {
                    segment.RotationAroundPath_X = -segment.RotationAroundPath_X;
                }

                segment.FirstSegment = first;
                segment.Draw(true);
                first = false;
            }
        }

        /// <summary>
        /// Throws on an empty path. The edge is also removed from _Edges, so it passes ValidEdge
        /// again.
        /// </summary>
        public void RemoveLast()
        {
            PathSegment segment = _segments[_segments.Count - 1];
            _segments.RemoveAt(_segments.Count - 1);
            _Edges.Remove(segment.Edge);
            segment.Clear();
        }

        public void ClearPreview()
        {
            if (_PreviewPoint != null)
                _PreviewPoint.Clear();

            foreach (PathSegment p in _Preview)
            {
                p.Clear();
            }
            _Preview.Clear();
        }

        /// <summary>
        /// Shows a tentative segment without committing it, after the same edge and continuity
        /// checks as AddSegment. ensureContinuity may flip and redraw the committed single segment
        /// even during a preview.
        /// </summary>
        public void Preview(Face face, Vector3 point, double RotationAroundPath_X)
        {
            ClearPreview();

            PathSegment segment = new PathSegment(this, face, point, false, RotationAroundPath_X);
            if ((segment.Edge != null) && ensureContinuity(segment) && ValidEdge(segment))
            {
                _PreviewPoint = new PointData(point, UseReferenceSurface ? m_Face : face, segment.Edge, !segment.Reversed, RotationAroundPath_X);
                segment.Draw(false);
                _Preview.Add(segment);
            }
        }

        public void Preview(Face face, Vector3 point, bool bNearStart)
        {
            ClearPreview();

            PathSegment segment = new PathSegment(this, face, point, bNearStart);
            if ((segment.Edge != null) && ensureContinuity(segment) && ValidEdge(segment))
            {
                segment.Draw(false);
                _Preview.Add(segment);
            }
        }

        /// <summary>
        /// Refuses an edge already in the path, with one exception: the first segment's edge may
        /// appear again to close a loop, but only when at least two edges are used and the last
        /// segment is not on that edge.
        /// </summary>
        private bool ValidEdge(PathSegment ps)
        {
            if (_Edges.Count == 0 || _segments.Count == 0)
                return true;

            if (_segments.First().Edge == ps.Edge)
            {
                if (_Edges.Count >= 2)
                {
                    if (_segments.Last().Edge != ps.Edge)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            else
            {
                return !_Edges.Contains(ps.Edge);
            }
        }

        /// <summary>
        /// Places a preview marker at point on whichever committed segment contains it.
        /// </summary>
        public void PreviewStartEnd(Vector3 point, bool start)
        {
            if (_PreviewPoint != null)
                _PreviewPoint.Clear();

            PathSegment Segment = GetPathSegment(point);
            if (Segment != null && ValidEdge(Segment))
            {
                _PreviewPoint = new PointData(point, Segment.Face, Segment.Edge, Segment.Reversed, Segment.RotationAroundPath_X);
            }
        }
        /// <summary>
        /// Reversed segments store the negated angle, matching the sign handling in Reverse, so the
        /// tilt stays the same relative to travel.
        /// </summary>
        public void ApplyRotateAroundPathX(double angle)
        {
            if (_segments.Count == 0)
                return;
            ClearPreview();
            foreach (PathSegment segment in _segments)
            {
                segment.Clear();
                segment.RotationAroundPath_X = segment.Reversed ? (-angle) : angle;
                segment.Draw(true);
            }
        }

        /// <summary>
        /// Returns the first segment whose edge contains the global point, or null if none does.
        /// </summary>
        private PathSegment GetPathSegment(Vector3 point)
        {
            foreach (PathSegment segment in _segments)
            {
                if (segment.IsGlobalPointOnEdge(point))
                    return segment;
            }
            return null;
        }

        /// <summary>
        /// Previews every coedge of the wire whose edge is unused and connects to the committed
        /// path. Continuity is checked against committed segments only, not against earlier preview
        /// segments.
        /// </summary>
        public void Preview(Wire wire, Vector3 point)
        {
            ClearPreview();

            foreach (Coedge coedge in wire.Coedges)
            {
                PathSegment seg = new PathSegment(this, coedge.Edge, point);
                if (!_Edges.Contains(seg.Edge))
                    if (ensureContinuity(seg)) // When acknowledge gaps 
                    {
                        seg.Draw(false);
                        _Preview.Add(seg);
                    }
            }
        }

        public void ClearTargetsIndicators()
        {
            foreach (PathSegment ps in _segments)
            {
                ps.Clear();
            }
        }

        public void DrawTargetIndicator(int idx)
        {
            _segments[idx].Draw(true);
        }

        // Add preview segment (no holes in the edge)
        public void Preview(Face face, Vector3 point)
        {
            Preview(face, point, 0);
        }

        /// <summary>
        /// Redraws every segment without clearing it first.
        /// </summary>
        public void Update()
        {
            foreach (PathSegment ps in _segments)
            {
                ps.Draw(true);
            }
        }

        public void RefreshPathSegmentApproximateInfoByIndex(int idx)
        {
            _segments[idx].SetApproximateInfo(this);
        }

        public bool IsCircularPathSegmentByIndex(int idx)
        {
            return _segments[idx].Circular;
        }

        public void Set2DShapeDataMode(bool bMode)
        {
            _2DShapeDataMode = bMode;
        }

        public bool Is2DShapeDataMode()
        {
            return _2DShapeDataMode;
        }

        #endregion

        #region 2D shape data
        /// <summary>
        /// Keeps the first matrix and each later one that lies more than MinDistance from the last
        /// kept matrix, and also the final matrix.
        /// </summary>
        private List<Matrix4> FilterPoints(List<Matrix4> p, double ChordDev, double MinDistance)
        {
            if (p.Count == 0)
                return null;

            List<Matrix4> lp = new List<Matrix4>();
            lp.Add(p[0]);
            double tempMin = MinDistance;
            foreach (Matrix4 item in p)
            {
                Vector3 pos = item.Translation;
                if ((pos.Distance(lp[lp.Count - 1].Translation) > tempMin) ||
                    (p.IndexOf(item) == p.Count - 1))
                {
                    lp.Add(item);
                }
            }
            return lp;
        }

        /// <summary>
        /// Returns null for an empty list; the first entry is kept unconditionally.
        /// </summary>
        private List<PathPos> FilterPoints(List<PathPos> pList, double ChordDev, double MinDistance)
        {
            if (pList.Count == 0)
                return null;

            List<PathPos> retList = new List<PathPos>();
            retList.Add(pList[0]);

            int index = 1;
            // In 2D mode arc points are always kept, because dropping a via point or an arc end
            // would break the arc. Spacing is applied only between line points.
            if (_2DShapeDataMode == true)
            {
                for (; index < pList.Count - 1; index++)
                {
                    if (pList[index].Type == e_2DPathPosType.CutC)
                    {
                        retList.Add(pList[index]);
                        continue;
                    }

                    // A line point directly before an arc point is the arc's start. It is kept
                    // unless it coincides with the input point before it.
                    if (pList[index].Type == e_2DPathPosType.CutL &&
                        pList[index + 1].Type == e_2DPathPosType.CutC)
                    {
                        if (!pList[index].Pos.Translation.AlmostEquals(pList[index - 1].Pos.Translation))
                        {
                            retList.Add(pList[index]);
                        }
                        continue;
                    }

                    if (pList[index].Pos.Translation.Distance(retList[retList.Count - 1].Pos.Translation) > MinDistance)
                    {
                        retList.Add(pList[index]);
                    }
                }
                // After the loop, index refers to the last entry, which is appended
                // unconditionally.
                retList.Add(pList[index]);
            }
            else
            {
                foreach (PathPos pos in pList)
                {
                    Matrix4 matrix = pos.Pos;
                    Vector3 pt = matrix.Translation;
                    // index starts at 1 and counts entries already visited, so index ==
                    // pList.Count marks the final entry, which is always kept. The first entry is
                    // compared with itself and is not duplicated.
                    if (pt.Distance(retList[retList.Count - 1].Pos.Translation) > MinDistance || index == pList.Count)
                    {
                        retList.Add(pos);
                    }

                    index++;
                }
            }

            return retList;
        }

        /// <summary>
        /// Rebuilds each pose with x toward the next point (the first point, for the last entry), z
        /// along refMatrix's z axis and y = z × x, then shifts it by offset in that local frame.
        /// Existing orientations are discarded.
        /// </summary>
        private List<PathPos> OffsetMatrix(List<PathPos> source, Matrix4 refMatrix, Vector3 offset)
        {
            bool CompensateStart = false;
            List<PathPos> retList = new List<PathPos>();

            for (int index = 0; index < source.Count; index++)
            {
                Matrix4 frontMatrix = Matrix4.Identity;
                Matrix4 backMatrix = Matrix4.Identity;

                if (index == source.Count - 1)
                {
                    // When the last point returns to the first, it later reuses the first pose's
                    // shifted position so the contour stays closed.
                    if (index > 0 && source[index].Pos.Translation.AlmostEquals(source[0].Pos.Translation))
                        CompensateStart = true;
                    frontMatrix = source[0].Pos;
                }
                else
                {
                    frontMatrix = source[index + 1].Pos;
                }

                if (index == 0)
                {
                    backMatrix = source[source.Count - 1].Pos;
                }
                else
                {
                    backMatrix = source[index - 1].Pos;
                }

                Matrix4 curMatrix = source[index].Pos;
                Vector3 curX = new Vector3(1, 0, 0);
                Vector3 curZ = new Vector3(0, 0, 1);
                Vector3 curY;

                // When the next point coincides with this one, the direction is taken from the
                // previous point instead; for the first entry, the previous point is the last.
                if (!curMatrix.Translation.AlmostEquals(frontMatrix.Translation))
                {
                    curX = frontMatrix.Translation - curMatrix.Translation;
                }
                else
                {
                    curX = curMatrix.Translation - backMatrix.Translation;
                }

                curZ = new Vector3(refMatrix.z);
                curZ.Normalize();
                curX.Normalize();

                // Travel along the reference z axis leaves no valid frame, so the whole input list
                // is returned unchanged.
                if (curZ.AlmostEquals(curX) || curZ.AlmostEquals(-curX))
                {
                    return source;
                }

                curY = curZ.Cross(curX);
                curY.Normalize();
                Matrix4 newMatrix = new Matrix4(curX, curY, curZ, curMatrix.Translation);

                if (CompensateStart == true)
                {
                    PathPos retStart = retList[0];
                    newMatrix.Translation = retStart.Pos.Translation;
                }
                else
                {
                    // The shift is in the new frame. For example, with z = +Z and travel +X,
                    // offset (0, 0.002, 0) moves the point 0.002 along +Y, to the left of travel
                    // seen from above.
                    newMatrix.TranslateLocal(offset);
                }

                retList.Add(new PathPos(newMatrix, source[index].Type, source[index].EdgeIndex, source[index].PointIndex));
            }
            return retList;
        }

        /// <summary>
        /// Writes the path as a RAPID module. It contains a pthpos array Shape with one
        /// [x,y,0],type row per pose, a pair of entry/exit vectors, and a local procedure that
        /// copies both into its arguments and reports the array size. Any exception is logged and
        /// the writer is closed.
        /// </summary>
        public void Create2DShapeData(string fileName, Matrix4 refMatrix, Vector3 offset, int edgeIndex, int pointIndex)
        {
            TextWriter tw = null;
            Vector3 refPt = refMatrix.Translation;
            try
            {
                String name = Path.GetFileNameWithoutExtension(fileName);
                // Any existing file with this name is removed before writing.
                InterfaceHelper.DeleteFile(fileName);

                List<Vector3> leadPosVectY;

                List<PathPos> points = Get2DExportedPathPos(refMatrix, offset, edgeIndex, pointIndex, out leadPosVectY);
                List<string> cadArrayStr = GetCadShapeData(points, refMatrix);

                tw = new StreamWriter(fileName);
                tw.WriteLine("%%%");
                tw.WriteLine("  VERSION:1");
                tw.WriteLine("  LANGUAGE:ENGLISH");
                tw.WriteLine("%%%");
                tw.WriteLine("");
                tw.WriteLine("MODULE " + name);
                tw.WriteLine("CONST pthpos Shape{" + cadArrayStr.Count.ToString() + "}:=[");

                for (int i = 0; i < cadArrayStr.Count; i++)
                {
                    string str = cadArrayStr[i];
                    tw.WriteLine(str);
                }
                tw.WriteLine("");
                // Reads both direction vectors. These exist only when at least one pose was
                // exported; otherwise the exception ends in the error log.
                tw.WriteLine("CONST pos EntryPointVectY{2}:=[[" + leadPosVectY[0].x.ToString("0.000") + "," + leadPosVectY[0].y.ToString("0.000") + ",0],[" + leadPosVectY[1].x.ToString("0.000") + "," + leadPosVectY[1].y.ToString("0.000") + ",0]];");
                tw.WriteLine("");

                tw.WriteLine("LOCAL PROC CopyCadShape(INOUT pthpos CadShape{*}, INOUT num LastIndex, INOUT pos EntryVectY{*})");
                tw.WriteLine("  LastIndex:=Dim(Shape,1);");
                tw.WriteLine("  EntryVectY{1}:=EntryPointVectY{1};");
                tw.WriteLine("  EntryVectY{2}:=EntryPointVectY{2};");
                tw.WriteLine("  FOR i FROM 1 TO Dim(Shape,1) DO");
                tw.WriteLine("    CadShape{i}:=Shape{i};");
                tw.WriteLine("  ENDFOR");
                tw.WriteLine("ENDPROC");

                tw.WriteLine("ENDMODULE");
                tw.WriteLine("");
                tw.Close();

                MainClass.OutputLog(LogMessageSeverity.Information, "Export 2D Shape Data", "2D shape data is exported");
            }
            catch (Exception e)
            {
                if (tw != null)
                {
                    tw.Close();
                }
                MainClass.OutputLog(LogMessageSeverity.Error, "Export 2D Shape Data", e.Message);
            }
        }

        /// <summary>
        /// Takes the sorted, filtered and offset poses, transforms each position from the identity
        /// frame into refMatrix with TransformPoint, and flattens z to 0. Orientations are kept,
        /// but the edge and point indices are dropped.
        /// </summary>
        private List<PathPos> Get2DExportedPathPos(Matrix4 refMatrix, Vector3 offset, int entryEdgeIndex, int entryPosIndex, out List<Vector3> leadPosVectY)
        {
            leadPosVectY = new List<Vector3>();

            List<PathPos> pathPosList = GetSortedExportedPathPos(refMatrix, offset, entryEdgeIndex, entryPosIndex);

            List<PathPos> lastList = new List<PathPos>();
            foreach (PathPos pathPos in pathPosList)
            {
                Matrix4 localMatrix = pathPos.Pos;
                Vector3 localPos = localMatrix.Translation;
                localPos = localPos.TransformPoint(Matrix4.Identity, refMatrix);
           
                localPos.z = 0;

                localMatrix.Translation = localPos;

                lastList.Add(new PathPos(localMatrix, pathPos.Type));
            }

            if (lastList.Count > 0)
            {
                bool ClockWise = true;

                Vector3 startVectY;
                // The entry direction comes from the first two points for a line start, or the
                // first three for an arc start.
                if (lastList[1].Type == PathGenerator.e_2DPathPosType.CutL)
                {
                    startVectY = GetLineNormalVector(lastList[0].Pos.Translation, lastList[1].Pos.Translation, ClockWise);
                }
                else
                {
                    startVectY = GetArcNormalVector(lastList[0].Pos.Translation, lastList[1].Pos.Translation, lastList[2].Pos.Translation, ClockWise);
                }
                
                
                // The exit direction is computed walking backwards from the last point, so the
                // winding flag is flipped to keep the same side as the entry vector.
                ClockWise = false;
                
                Vector3 endVectY;
                int index = lastList.Count - 1;
                if (lastList[index].Type == PathGenerator.e_2DPathPosType.CutL)
                {
                    endVectY = GetLineNormalVector(lastList[index].Pos.Translation, lastList[index - 1].Pos.Translation, ClockWise);
                }
                else
                {
                    endVectY = GetArcNormalVector(lastList[index].Pos.Translation, lastList[index - 1].Pos.Translation, lastList[index - 2].Pos.Translation, ClockWise);
                }

                // Both vectors are negated before being stored.
                startVectY = startVectY.Multiply(-1);
                endVectY = endVectY.Multiply(-1);
                leadPosVectY.Add(startVectY);
                leadPosVectY.Add(endVectY);
            }


            return lastList;
            
        }

        /// <summary>
        /// Chains GetAllPathPos, FilterPoints and OffsetMatrix. The offset is applied only when it
        /// is nonzero, and a null result becomes an empty list.
        /// </summary>
        public List<PathPos> GetSortedExportedPathPos(Matrix4 refMatrix, Vector3 offset, int entryEdgeIndex, int entryPosIndex)
        {
            Vector3 refP = refMatrix.Translation;

            List<PathPos> aEdgePosList = GetAllPathPos(entryEdgeIndex, entryPosIndex);

            List<PathPos> lastList = FilterPoints(aEdgePosList, CordaFault, MinDistance);

            if (offset != Vector3.ZeroVector)
                lastList = OffsetMatrix(lastList, refMatrix, offset);

            if (lastList == null)
                return new List<PathPos>();
            return lastList;
        }

        private List<PathPos> GetAllPathPos()
        {
            return GetAllPathPos(-1, -1);
        }

        /// <summary>
        /// Regenerates each segment's matrices in turn and converts them to PathPos, tagging arc
        /// points CutC and all others CutL. Once the entry edge and point indices are reached,
        /// later poses go to entryList; the earlier poses are appended after them, so a closed
        /// contour starts at the entry.
        /// </summary>
        private List<PathPos> GetAllPathPos(int entryEdgeIndex, int entryPosIndex)
        {
            List<PathPos> retList = new List<PathPos>();
            List<PathPos> entryList = new List<PathPos>();
            List<PathPos> processingList = retList;
            Matrix4 entryPos = Matrix4.Identity;
            PointType entryType = PointType.Undefined;
            bool FrontList = false;
            int nEdge = 0;
            int nPos = 0;

            foreach (PathSegment ps in _segments)
            {
                // This overload overwrites the shared matrix lists, so they are copied into arrays
                // before the next segment is generated.
                GenerateMatrices(ps);
                Matrix4[] aEdgePosList = GetMatrices().ToArray();
                PointType[] aEdgeTypeList = GetMatrixTypeInPath().ToArray();

                nPos = 0;
                // Check entry
                if (nEdge == entryEdgeIndex && nPos == entryPosIndex)
                {
                    if (processingList.Count > 0)
                    {
                        if (!processingList[processingList.Count - 1].Pos.Translation.AlmostEquals(aEdgePosList[0].Translation))
                        {
                            processingList.Add(new PathPos(aEdgePosList[0], e_2DPathPosType.CutL));
                        }
                    }

                    processingList = entryList;
                    FrontList = true;
                }

                // The first point of each edge is added as CutL, even when it repeats the previous
                // edge's end; FilterPoints later removes such repeats.
                processingList.Add(new PathPos(aEdgePosList[0], e_2DPathPosType.CutL, nEdge, nPos));
                nPos++;

                for (int jPos = 1; jPos < aEdgePosList.Length; jPos++, nPos++)
                {
                    if (nEdge == entryEdgeIndex && nPos == entryPosIndex)
                    {
                        processingList = entryList;
                        FrontList = true;
                        entryPos = aEdgePosList[jPos];
                        entryType = aEdgeTypeList[jPos];

                        // Entry on an arc end: the arc stays whole in the earlier part as CutC,
                        // and the entry part starts from that point as a line.
                        if (entryType == PointType.CirclePoint)
                        {
                            if (aEdgeTypeList[jPos - 1] == PointType.CircleViaPoint)
                            {
                                retList.Add(new PathPos(entryPos, e_2DPathPosType.CutC));
                                entryList.Add(new PathPos(entryPos, e_2DPathPosType.CutL));
                                continue;
                            }
                        }
                        else if (entryType == PointType.CircleViaPoint)
                        {
                            // Entry on a via point: the arc is split there. Each half gets a new
                            // midpoint from SplitArc, so both parts keep three-point arcs.
                            if (jPos < aEdgePosList.Length - 1)
                            {
                                if (aEdgeTypeList[jPos + 1] == PointType.CirclePoint)
                                {
                                    Matrix4 first, second;
                                    SplitArc(aEdgePosList[jPos - 1], aEdgePosList[jPos], aEdgePosList[jPos + 1],
                                        out first, out second);

                                    retList.Add(new PathPos(first, e_2DPathPosType.CutC));
                                    retList.Add(new PathPos(entryPos, e_2DPathPosType.CutC));

                                    entryList.Add(new PathPos(entryPos, e_2DPathPosType.CutL));
                                    entryList.Add(new PathPos(second, e_2DPathPosType.CutC));
                                    continue;
                                }
                            }
                        }
                    }

                    if (aEdgeTypeList[jPos] == PointType.CirclePoint || aEdgeTypeList[jPos] == PointType.CircleViaPoint)
                    {
                        processingList.Add(new PathPos(aEdgePosList[jPos], e_2DPathPosType.CutC, nEdge, nPos));
                    }
                    else
                    {
                        processingList.Add(new PathPos(aEdgePosList[jPos], e_2DPathPosType.CutL, nEdge, nPos));
                    }
                }

                nEdge++;
            }

            // FrontList is set only when the entry was found. Otherwise the poses come back in
            // plain path order.
            if (FrontList)
            {
                // Check loop
                if (retList.Count > 0)
                {
                    // If the earlier part starts where the entry part ends, its first pose is
                    // dropped to avoid a duplicate at the seam.
                    if (retList[0].Pos.Translation.AlmostEquals(entryList[entryList.Count - 1].Pos.Translation))
                    {
                        retList.RemoveAt(0);
                    }
                }

                // Append the matrices that precede the entry to the entry path
                processingList.AddRange(retList);

                // The rotated contour is closed by repeating its first pose when the two ends
                // differ.
                if (processingList.Count > 0 && !processingList[0].Pos.Translation.AlmostEquals(processingList[processingList.Count - 1].Pos.Translation))
                {
                    processingList.Add(new PathPos(processingList[0].Pos, processingList[0].Type));
                }
            }
            return processingList;
        }

        /// <summary>
        /// Finds the arc midpoints of start–mid and mid–end on the circle through all three points.
        /// SplitArc uses these to cut an arc at its via point into two shorter arcs.
        /// </summary>
        private void SplitArc(Matrix4 start, Matrix4 mid, Matrix4 end, out Matrix4 newMid1, out Matrix4 newMid2)
        {
            newMid1 = Matrix4.Identity;
            newMid2 = Matrix4.Identity;

            double radius = 0;
            Vector3 center = new Vector3();
            Vector3 normal = new Vector3();

            MathFunctions.ThreePointCircle(
                start.Translation, mid.Translation, end.Translation, ref radius, ref center, ref normal);

            GetMidPointInArc(start, mid, radius, center, normal, out newMid1);
            GetMidPointInArc(mid, end, radius, center, normal, out newMid2);
        }

        /// <summary>
        /// Builds a frame at the centre with y toward start and z along the normal, rotates it
        /// about the normal by half the start–end angle, then steps one radius along local y. For a
        /// 90° span this rotates the frame by 45°.
        /// </summary>
        private void GetMidPointInArc(
            Matrix4 start, Matrix4 end, double radius, Vector3 center, Vector3 normal,
            out Matrix4 mid)
        {
            Vector3 v1 = start.Translation.Subtract(center);
            v1.Normalize();

            Vector3 v2 = end.Translation.Subtract(center);
            v2.Normalize();

            Vector3 v3 = v1.Cross(normal);
            v3.Normalize();

            double angle = v1.Angle(v2) / 2;

            mid = new Matrix4(v3, v1, normal, center);
            mid.Rotate(mid.Translation, normal, angle);
            mid.TranslateLocal(0, radius, 0);
        }

        /// <summary>
        /// Returns Z × the flattened direction, which is the direction turned 90° counterclockwise
        /// seen from +Z (for example, +X gives +Y), negated when isClockwise is false.
        /// </summary>
        private Vector3 GetLineNormalVector(Vector3 start, Vector3 end, bool isClockwise)
        {
            Vector3 dir;

            dir = end.Subtract(start);
            dir.z = 0;
            dir.Normalize();
            Vector3 normal;
            normal = Vector3.ZVector.Cross(dir);

            if (isClockwise)
            {
                return normal;
            }
            return -normal;
        }

        /// <summary>
        /// Returns the unit vector from the circle centre to start in the XY plane, flipped
        /// according to the winding flag and the sign of the circle normal's z. It returns the zero
        /// vector when the three points define no circle.
        /// </summary>
        private Vector3 GetArcNormalVector(Vector3 start, Vector3 mid, Vector3 end, bool isClockwise)
        {
            double radius = 0;
            Vector3 center = new Vector3();
            Vector3 normal = new Vector3();

            start.z = 0;
            mid.z = 0;
            end.z = 0;

            if (!MathFunctions.ThreePointCircle(start, mid, end, ref radius, ref center, ref normal))
            {
                return Vector3.ZeroVector;
            }

            Vector3 dir;
            dir = start.Subtract(center);
            dir.Normalize();

            if (isClockwise)
            {
                if (normal.z > 0)
                {
                    dir = -dir;
                }
            }
            else
            {
                if (normal.z < 0)
                {
                    dir = -dir;
                }
            }

            return dir;
        }

        /// <summary>
        /// Returns the same poses as the export file as raw reference-frame positions and type
        /// integers, without the -1000 scaling applied in GetCadShapeData.
        /// </summary>
        public void Get2DExportedDataList(Matrix4 refMatrix, Vector3 offset, int entryEdgeIndex, int entryPosIndex, out List<Vector3> pointList, out List<int> pointTypeList, out List<Vector3> leadPosVectY)
        {
            pointList = new List<Vector3>();
            pointTypeList = new List<int>();
            List<PathPos> points = Get2DExportedPathPos(refMatrix, offset, entryEdgeIndex, entryPosIndex, out leadPosVectY);
            foreach (PathPos pathData in points)
            {
                pointList.Add(pathData.Pos.Translation);
                pointTypeList.Add((int)(pathData.Type));
            }
        }

        private List<string> GetCadShapeData(List<PathPos> points, Matrix4 refMatrix)
        {
            List<string> retCadArray = new List<string>();

            try
            {
                int type = 1;
                for (int i = 0; i < points.Count; i++)
                {
                    // Each row ends in "],", and the last one in "]];" to close the array opened
                    // in the header line.
                    string tail = "],";
                    if (i == points.Count - 1)
                    {
                        tail = "]];";
                    }

                    type = (int)(points[i].Type);

                    Vector3 normPos = points[i].Pos.Translation;

                    // Positions are multiplied by -1000 and written with three decimals; for
                    // example, x = 0.0125 becomes -12.500. z is written as 0.
                    normPos = normPos.Multiply(-1000.0);
                    string str = "[[" + normPos.x.ToString("0.000") + "," + normPos.y.ToString("0.000") + ",0]," + type.ToString() + tail;
                    retCadArray.Add(str);
                }
            }
            catch (Exception e)
            {
                MainClass.OutputLog("Exception occured: ", e.Message);
            }

            return retCadArray;
        }

        #endregion

        /// <summary>
        /// Averages the filtered positions of all segment matrices and their z axes, and flips the
        /// mean axis. It builds a frame there whose x is the first matrix's x made perpendicular to
        /// that axis. An empty path returns the identity matrix.
        /// </summary>
        public Matrix4 GetCenter()
        {
            if (_segments.Count == 0)
                return Matrix4.Identity;

            List<Matrix4> Pts = new List<Matrix4>();
            foreach (PathSegment o in _segments)
            {
                Pts.AddRange(o.GetMatrices());
            }

            List<Matrix4> arrPts = FilterPoints(Pts, CordaFault, MinDistance);

            Vector3 mainPos = Vector3.ZeroVector;
            Vector3 mainDir = Vector3.ZeroVector;

            // A closed path repeats its start at the end, so that copy is dropped to keep the
            // start from counting twice in the average.
            if (arrPts[0].Translation.AlmostEquals(arrPts[arrPts.Count - 1].Translation))
                arrPts.RemoveAt(arrPts.Count - 1);

            for (int i = 0; i < arrPts.Count; ++i)
            {
                mainPos += arrPts[i].Translation;
                Vector3 z = new Vector3(arrPts[i].z);
                z.Normalize();
                mainDir += z;
            }

            mainPos /= arrPts.Count;
            mainDir /= arrPts.Count;

            mainDir = -mainDir;

            Vector3 x = new Vector3(arrPts[0].x);
            Vector3 y = mainDir.Cross(x);

            // y = z × x₀ followed by x = y × z removes x₀'s component along the mean axis.
            x = y.Cross(mainDir);

            mainDir.Normalize();
            x.Normalize();
            y.Normalize();
            Matrix4 mat = new Matrix4(x, y, mainDir, mainPos);
            return mat;
        }

        /// <summary>
        /// Removes every segment, its graphics and the used-edge record; the highlight list is left
        /// as it is.
        /// </summary>
        public void Clear()
        {
            ClearPreview();
            foreach (PathSegment segment in _segments)
            {
                segment.Clear();
            }
            _segments.Clear();
            _Edges.Clear();
        }

        /// <summary>
        /// Rebuilds the shared matrix lists from all segments in order, each segment appending
        /// after the previous ones. It returns the edge info of each segment.
        /// </summary>
        public List<ppSupport.EdgeInfo> GenerateMatrices()
        {
            if (_segments == null)
            {
                throw new System.ArgumentNullException();
            }
            List<ppSupport.EdgeInfo> curEdgeList = new List<ppSupport.EdgeInfo>();

            FaceInModel = CheckIfFaceInModel();
            _MatrixList.Clear();
            _MatrixTypeList.Clear();

            int j = 0;

            // Constant-length sampling restarts at the first edge and then carries over from edge
            // to edge.
            _RemainderLenght = -1;
            bool circ = false;
            for (int i = 0; i < _segments.Count; i++)
            {
                curEdgeList.Add(_segments[i].GetEdgeInfo());

                // A segment with a face makes that face the reference surface. The cast chain
                // expects the face's parents to be Shell, Body and Part in that order and throws
                // otherwise.
                if ((_segments[i].Face != null) && (!UseReferenceSurface))
                {
                    Part parent = (Part)((Body)((Shell)_segments[i].Face.Parent).Parent).Parent;
                    SetReferenceSurface(_segments[i].Face, parent);
                }
                _segments[i].SetApproximateInfoToPathGenerator(this);
                if (circ == false)
                    circ = Circular;
                GenerateMatrixCollection(_segments[i], j);
                j++;
            }
            return curEdgeList;
        }

        /// <summary>
        /// Rebuilds the shared lists for one segment only; in 2D mode corner approach targets are
        /// added afterwards.
        /// </summary>
        public void GenerateMatrices(PathSegment ps)
        {
            ps.SetApproximateInfoToPathGenerator(this);
            FaceInModel = CheckIfFaceInModel();
            _MatrixList.Clear();
            _MatrixTypeList.Clear();
            if ((ps.Face != null) && (!UseReferenceSurface))
            {
                Part parent = (Part)((Body)((Shell)ps.Face.Parent).Parent).Parent;
                SetReferenceSurface(ps.Face, parent);
            }
            GenerateMatrixCollection(ps, 0);

            if (_2DShapeDataMode)
            {
                InsertCornerApprMatrices();
            }
        }

        private void AdjustCircleSegments()
        {
            List<Matrix4> AdjMatrixList = new List<Matrix4>();
            List<PointType> AdjMatrixTypeList = new List<PointType>();

            if (_MatrixList.Count > 0 && _MatrixTypeList.Count > 0)
            {
                double lastSegmentAngle = 0;
                Vector3 center = new Vector3();
                Vector3 normal = new Vector3();
                double lastSegmentRadius = 0;

                Matrix4 m1 = new Matrix4();
                Matrix4 m2 = new Matrix4();
                Matrix4 m3 = new Matrix4();

                List<Matrix4> cirMatrixList = new List<Matrix4>();

                for (int i = 0; i < _MatrixList.Count; i++)
                {
                    m1 = m2;
                    m2 = m3;
                    m3 = _MatrixList[i];

                    if (_MatrixTypeList[i] == PointType.CirclePoint) // m3 is circle point for sure
                    {
                        double radius = -1;
                        Vector3 tCenter = new Vector3();
                        Vector3 tNormal = new Vector3();

                        if (cirMatrixList.Count >= 3) // We have at least 2 consecutive segments
                        {
                            if (MathFunctions.ThreePointCircle(m1.Translation, m2.Translation, m3.Translation, ref radius, ref tCenter, ref tNormal))
                            {
                                double radiusDiff = Math.Abs(radius - lastSegmentRadius);
                                double centerDiff = center.Subtract(tCenter).Length();
                                double angle = normal.Angle(tNormal);
                                if (radiusDiff > 0.00001 || centerDiff > 0.00001 || angle > 0.00001)
                                {
                                    double div = Math.Round(lastSegmentAngle * lastSegmentRadius / (2 * MaxDistance));
                                    if (div == 0)
                                    {
                                        div = 1;
                                    }
                                    double count = div * 2;
                                    double step = lastSegmentAngle / count;
                                    Matrix4 start = cirMatrixList[0];

                                    Vector3 xdir = start.Translation.Subtract(center);
                                    xdir.Normalize();

                                    Vector3 ydir = normal.Cross(xdir);
                                    ydir.Normalize();

                                    Matrix4 m = new Matrix4(xdir, ydir, normal, center);

                                    Matrix4 m_inv = m.Inverse();
                                    Matrix4 startAux = m_inv.Multiply(start);
                                    bool viaPoint = true;
                                    for (int j = 0; j < (count - 1); ++j)
                                    {
                                        m.Rotate(m.Translation, normal, step);

                                        Matrix4 subpoint = m.Multiply(startAux);
                                        AdjMatrixList.Add(subpoint);

                                        if (viaPoint)
                                        {
                                            AdjMatrixTypeList.Add(PointType.CircleViaPoint);
                                        }
                                        else
                                        {
                                            AdjMatrixTypeList.Add(PointType.CirclePoint);
                                        }
                                        viaPoint = !viaPoint;
                                    }
                                    AdjMatrixList.Add(cirMatrixList[cirMatrixList.Count - 1]);
                                    AdjMatrixTypeList.Add(PointType.CirclePoint);

                                    cirMatrixList.Clear();

                                    Vector3 diffx = m1.Translation.Subtract(tCenter);
                                    Vector3 diffz = m3.Translation.Subtract(tCenter);
                                    lastSegmentAngle = diffx.Angle(diffz);
                                    double lastSegmentAngleDeg = lastSegmentAngle * 180 / Math.PI;
                                    cirMatrixList.Add(m1);
                                    cirMatrixList.Add(m2);
                                    cirMatrixList.Add(m3);
                                }
                                else
                                {
                                    Vector3 diffx = m1.Translation.Subtract(tCenter);
                                    Vector3 diffz = m3.Translation.Subtract(tCenter);
                                    lastSegmentAngle += diffx.Angle(diffz);
                                    double lastSegmentAngleDeg = lastSegmentAngle * 180 / Math.PI;
                                    cirMatrixList.Add(m2);
                                    cirMatrixList.Add(m3);
                                }
                            }
                        }
                        else if (MathFunctions.ThreePointCircle(m1.Translation, m2.Translation, m3.Translation, ref radius, ref tCenter, ref tNormal))
                        {
                            Vector3 diffx = m1.Translation.Subtract(tCenter);
                            Vector3 diffz = m3.Translation.Subtract(tCenter);
                            lastSegmentAngle = diffx.Angle(diffz);
                            double lastSegmentAngleDeg = lastSegmentAngle * 180 / Math.PI;
                            cirMatrixList.Add(m1);
                            cirMatrixList.Add(m2);
                            cirMatrixList.Add(m3);
                        }
                        lastSegmentRadius = radius;
                        center = tCenter;
                        normal = tNormal;
                    }
                    if (_MatrixTypeList[i] == PointType.Linear || i == _MatrixList.Count - 1)
                    {
                        if (cirMatrixList.Count >= 3) // Previous was circle point
                        {
                            double div = Math.Round(lastSegmentAngle * lastSegmentRadius / (2 * MaxCircDistance));
                            if (div == 0)
                            {
                                div = 1;
                            }
                            double count = div * 2;
                            double step = lastSegmentAngle / count;
                            Matrix4 start = cirMatrixList[0];

                            Vector3 xdir = start.Translation.Subtract(center);
                            xdir.Normalize();

                            Vector3 ydir = normal.Cross(xdir);
                            ydir.Normalize();

                            Matrix4 m = new Matrix4(xdir, ydir, normal, center);

                            Matrix4 m_inv = m.Inverse();
                            Matrix4 startAux = m_inv.Multiply(start);
                            bool viaPoint = true;
                            for (int j = 0; j < (count - 1); ++j)
                            {
                                m.Rotate(m.Translation, normal, step);

                                Matrix4 subpoint = m.Multiply(startAux);
                                AdjMatrixList.Add(subpoint);

                                if (viaPoint)
                                {
                                    AdjMatrixTypeList.Add(PointType.CircleViaPoint);
                                }
                                else
                                {
                                    AdjMatrixTypeList.Add(PointType.CirclePoint);
                                }
                                viaPoint = !viaPoint;
                            }
                            AdjMatrixList.Add(cirMatrixList[cirMatrixList.Count - 1]);
                            AdjMatrixTypeList.Add(PointType.CirclePoint);
                            cirMatrixList.Clear();
                            if (_MatrixTypeList[i] == PointType.Linear)
                            {
                                AdjMatrixList.Add(_MatrixList[i]);
                                AdjMatrixTypeList.Add(PointType.Linear);
                            }
                        }
                        else
                        {
                            AdjMatrixList.Add(_MatrixList[i]);
                            AdjMatrixTypeList.Add(PointType.Linear);
                        }
                    }
                }
            }

            _MatrixList.Clear();
            _MatrixTypeList.Clear();
            for (int i = 0; i < AdjMatrixList.Count; i++)
            {
                _MatrixList.Add(AdjMatrixList[i]);
                _MatrixTypeList.Add(AdjMatrixTypeList[i]);
            }
        }

        /// <summary>
        /// In 2D mode, adds targets CornerApprDistance away from sharp corners between line targets
        /// and turns line targets to point along the travel direction.
        /// </summary>
        private void InsertCornerApprMatrices()
        {
            // A zero distance or fewer than two targets leaves the lists unchanged.
            if (CornerApprDistance == 0 || _MatrixList.Count < 2)
                return;

            List<Matrix4> cornerMatrixList = new List<Matrix4>();
            List<PointType> cornerMatrixTypeList = new List<PointType>();

            cornerMatrixList.Add(_MatrixList[0]);
            cornerMatrixTypeList.Add(_MatrixTypeList[0]);

            double prevAngle = 0;
            double curAngle = 0;

            for (int i = 1; i < _MatrixList.Count; i++)
            {
                // curAngle is the turn at this target and prevAngle the turn at the previous one.
                // A turn counts as a corner above _MaxAngleForReorient, which is 10°.
                Vector3 curDir = _MatrixList[i].Translation - _MatrixList[i - 1].Translation;
                if (i < _MatrixList.Count - 1)
                {
                    Vector3 nextDir = _MatrixList[i + 1].Translation - _MatrixList[i].Translation;
                    curAngle = curDir.Angle(nextDir);
                    if (_MatrixTypeList[i - 1] == PointType.Linear &&
                        _MatrixTypeList[i] == PointType.Linear &&
                        _MatrixTypeList[i + 1] == PointType.Linear)
                    {
                        // A line with corners at both ends, and longer than three approach
                        // distances, gets two extra targets. For example, a 0.1 line with distance
                        // 0.015 gets targets at 0.015 and 0.085 along it.
                        if (curAngle > _MaxAngleForReorient * Math.PI / 180 && prevAngle > _MaxAngleForReorient * Math.PI / 180 && curDir.Length() > 3 * CornerApprDistance)
                        {
                            Matrix4 matrix;

                            matrix = _MatrixList[i - 1];
                            curDir.Normalize();
                            matrix.Translation = _MatrixList[i - 1].Translation.Add(curDir.Multiply(CornerApprDistance));
                            cornerMatrixList.Add(UpdatedMatrix(matrix, curDir, curDir));
                            cornerMatrixTypeList.Add(_MatrixTypeList[i]);

                            matrix.Translation = _MatrixList[i].Translation.Add(-curDir.Multiply(CornerApprDistance));
                            cornerMatrixList.Add(UpdatedMatrix(matrix, curDir, curDir));
                            cornerMatrixTypeList.Add(_MatrixTypeList[i]);
                        }
                        else if (prevAngle > _MaxAngleForReorient * Math.PI / 180 && curDir.Length() > 2 * CornerApprDistance)
                        {
                            Matrix4 matrix = _MatrixList[i - 1];
                            curDir.Normalize();
                            matrix.Translation = _MatrixList[i - 1].Translation.Add(curDir.Multiply(CornerApprDistance));
                            cornerMatrixList.Add(UpdatedMatrix(matrix, curDir, curDir));
                            cornerMatrixTypeList.Add(_MatrixTypeList[i]);
                        }
                        else if (curAngle > _MaxAngleForReorient * Math.PI / 180 && curDir.Length() > 2 * CornerApprDistance)
                        {
                            Matrix4 matrix = _MatrixList[i - 1];
                            curDir.Normalize();
                            matrix.Translation = _MatrixList[i].Translation.Add(-curDir.Multiply(CornerApprDistance));
                            cornerMatrixList.Add(UpdatedMatrix(matrix, curDir, curDir));
                            cornerMatrixTypeList.Add(_MatrixTypeList[i]);
                        }

                        // The corner target itself gets x along the bisector of the incoming and
                        // outgoing directions.
                        cornerMatrixList.Add(UpdatedMatrix(_MatrixList[i], curDir, nextDir));
                        cornerMatrixTypeList.Add(_MatrixTypeList[i]);
                    }
                    else
                    {
                        // Next to arc targets, only a point after a preceding sharp line corner is
                        // added, and the target itself is kept unchanged.
                        if (_MatrixTypeList[i - 1] == PointType.Linear && prevAngle > _MaxAngleForReorient * Math.PI / 180 && curDir.Length() > 2 * CornerApprDistance)
                        {
                            Matrix4 matrix = UpdatedMatrix(_MatrixList[i], curDir, curDir);
                            curDir.Normalize();
                            matrix.Translation = _MatrixList[i - 1].Translation.Add(curDir.Multiply(CornerApprDistance));
                            cornerMatrixList.Add(UpdatedMatrix(matrix, curDir, curDir));
                            cornerMatrixTypeList.Add(_MatrixTypeList[i]);
                        }

                        cornerMatrixList.Add(_MatrixList[i]);
                        cornerMatrixTypeList.Add(_MatrixTypeList[i]);
                    }
                }
                else
                {
                    // The final target: an arc end is kept as is, while a line end is turned along
                    // the last travel direction.
                    if (_MatrixTypeList[i] == PointType.CirclePoint)
                    {
                        cornerMatrixList.Add(_MatrixList[i]);
                        cornerMatrixTypeList.Add(_MatrixTypeList[i]);
                    }
                    else
                    {
                        Matrix4 matrix = UpdatedMatrix(_MatrixList[i], curDir, curDir);
                        if (_MatrixTypeList[i - 1] == PointType.Linear && prevAngle > _MaxAngleForReorient * Math.PI / 180 && curDir.Length() > 2 * CornerApprDistance)
                        {
                            Matrix4 udMatrix = matrix;
                            curDir.Normalize();
                            udMatrix.Translation = _MatrixList[i - 1].Translation.Add(curDir.Multiply(CornerApprDistance));
                            cornerMatrixList.Add(UpdatedMatrix(udMatrix, curDir, curDir));
                            cornerMatrixTypeList.Add(_MatrixTypeList[i]);
                        }

                        cornerMatrixList.Add(matrix);
                        cornerMatrixTypeList.Add(_MatrixTypeList[i]);
                    }
                }

                prevAngle = curAngle;
            }

            _MatrixList.Clear();
            _MatrixTypeList.Clear();
            // The lists are replaced by new instances, so a list obtained earlier from GetMatrices
            // no longer reflects the current targets.
            _MatrixList = cornerMatrixList;
            _MatrixTypeList = cornerMatrixTypeList;
        }

        /// <summary>
        /// Keeps the position. It sets x along the bisector of v1 and v2, y = old z × x and z = x ×
        /// y, so the new z stays as close as possible to the old one. With v1 equal to v2, x is
        /// simply that direction.
        /// </summary>
        private Matrix4 UpdatedMatrix(Matrix4 m, Vector3 v1, Vector3 v2)
        {
            v1.Normalize();
            v2.Normalize();
            Vector3 vFbwd = v1.Add(v2);
            vFbwd.Normalize();
            Vector3 vTemp1 = new Vector3(m.z);
            Vector3 vTemp2 = vTemp1.Cross(vFbwd);
            vTemp2.Normalize();
            vTemp1 = vFbwd.Cross(vTemp2);
            vTemp1.Normalize();
            return new Matrix4(vFbwd, vTemp2, vTemp1, m.Translation);
        }

        /// <summary>
        /// Returns the live list, not a copy. The next generation call clears or replaces it.
        /// </summary>
        public List<Matrix4> GetMatrices()
        {
            return _MatrixList;
        }

        public List<PointType> GetMatrixTypeInPath()
        {
            return _MatrixTypeList;
        }

        /// <summary>
        /// Throws ArgumentException if either argument is null.
        /// </summary>
        public void SetReferenceSurface(Face pFace, GraphicComponent pParentPart)
        {
            if (pFace == null || pParentPart == null)
            {
                throw new System.ArgumentException();
            }
            m_Face = pFace;
            m_PartOfFace = pParentPart;
        }

        /// <summary>
        /// Appends without any checks. The assembly root is taken from the first segment appended
        /// while it is still unset.
        /// </summary>
        public void AddSegment(PathSegment ps)
        {
            _segments.Add(ps);

            if (m_AssembliesRoot == null)
            {
                m_AssembliesRoot = ps.Coedge.GetInternalParentOfType<AssemblyRoot>();
            }
        }

        // On drop
        public bool AddSegment(Face face, Vector3 point, out string id, out int PointCount, out Vector3 EndPoint, double RotationAroundPath_X)
        {
            // Edge validity is checked before continuity, so a reused edge is refused without any
            // segment being reversed.
            bool first = (_segments.Count == 0);
            EndPoint = new Vector3();
            PathSegment segment = new PathSegment(this, face, point, first, RotationAroundPath_X);

            if ((segment.Edge != null) && ValidEdge(segment) && ensureContinuity(segment))
            {
                segment.SetApproximateInfo(this);

                // The previous last segment loses its last flag before the new one is appended.
                if (_segments.Count > 0)
                    _segments[_segments.Count - 1].LastSegment = false;

                ClearPreview();

                AddSegment(segment);
                _Edges.Add(segment.Edge);
                double vlen;
                // Edge length times 1000 is formatted with one decimal into the id; for example,
                // 0.0425 gives "Edge_3 length: 42.5".
                vlen = segment.Edge.Length * 1000;
                segment.Draw(true);
                PointCount = segment.PointCount;
                // Later segments report one point fewer, since their start coincides with the
                // previous segment's end; the count never drops below zero.
                if (!segment.FirstSegment)
                {
                    PointCount = PointCount - 1;
                }
                if (PointCount < 0)
                    PointCount = 0;
                id = "Edge_" + _segments.Count + " length: " + vlen.ToString("0.0");
                // EndPoint is returned in global coordinates through the transform of the face's
                // body.
                Matrix4 M = face.Body.Transform.GlobalMatrix;
                EndPoint = M.MultiplyPoint(segment.EndPoint);
                return true;
            }
            PointCount = 0;
            id = string.Empty;
            return false;
        }

        public bool AddSegment(Face face, Edge edge, out string id, out int PointCount, double RotationAroundPath_X)
        {
            bool first = (_segments.Count == 0);
            // Same flow as the drop overload, but the segment is built from a given edge and no
            // end point is returned.
            PathSegment segment = new PathSegment(this, face, edge, first, RotationAroundPath_X);

            if ((segment.Edge != null) && ValidEdge(segment) && ensureContinuity(segment))
            {
                segment.SetApproximateInfo(this);

                if (_segments.Count > 0)
                    _segments[_segments.Count - 1].LastSegment = false;

                ClearPreview();

                AddSegment(segment);
                _Edges.Add(segment.Edge);
                double vlen;
                vlen = segment.Edge.Length * 1000;
                segment.Draw(true);
                PointCount = segment.PointCount;
                if (!segment.FirstSegment)
                {
                    PointCount = PointCount - 1;
                }
                if (PointCount < 0)
                    PointCount = 0;
                id = "Edge_" + _segments.Count + " length: " + vlen.ToString("0.0");
                return true;
            }
            PointCount = 0;
            id = string.Empty;
            return false;
        }

        public bool AddSegment(Edge edge, Vector3 point, out string id)
        {
            ClearPreview();
            // Edge-only variant. It sets no face and no approximation info, and it checks only for
            // duplicates in _Edges and for continuity.
            PathSegment segment = new PathSegment(this, edge, point);
            if (!_Edges.Contains(segment.Edge))
            {
                if (ensureContinuity(segment))
                {
                    AddSegment(segment);
                    _Edges.Add(segment.Edge);
                    segment.Draw(true);
                    id = "Edge_" + _segments.Count;
                    return true;
                }
            }
            id = string.Empty;
            return false;
        }

        public bool AddSegment(Edge edge, ppSupport.EdgeInfo edgeInfo, double RotationAroundPath_X, out string id, out int PointCount, bool bLastSegment)
        {
            // Rebuilds a segment from stored edge info without continuity or duplicate checks. The
            // face and direction come from edgeInfo, and the caller decides the last flag.
            PathSegment segment = new PathSegment(this, edge, Vector3.ZeroVector);
            segment.FirstSegment = (_segments.Count == 0);
            segment.UpdateFaceBySelf(edgeInfo);
            segment.RotationAroundPath_X = RotationAroundPath_X;
            segment.SetApproximateInfo(this);
            if (edgeInfo.IsReversed)
            {
                segment.Reverse();
            }
            segment.SetLastSegmentFlag(bLastSegment);
            ClearPreview();

            AddSegment(segment);
            _Edges.Add(segment.Edge);
            double vlen = segment.Edge.Length * 1000;
            segment.Draw(true);
            PointCount = segment.PointCount;
            if (!segment.FirstSegment)
            {
                PointCount = PointCount - 1;
            }
            if (PointCount < 0)
                PointCount = 0;
            id = "Edge_" + _segments.Count + " length: " + vlen.ToString("0.0");
            return true;
        }

        /// <summary>
        /// Replaces the path with every edge of the face loop that contains the picked edge. The
        /// edges are ordered head to tail and oriented by AdjustLoopDirection. Returns false when
        /// no edge is found under the point or it is in no loop.
        /// </summary>
        public bool AddLoop(Face face, Vector3 point, out List<string> ids, out Vector3 EndPoint)
        {
            ids = new List<string>();
            EndPoint = Vector3.ZeroVector;
            EndPoint = new Vector3();
            PathSegment segment = new PathSegment(this, face, point);
            if (segment.Edge == null)
            {
                return false;
            }

            Loop currentLoop = null;
            foreach (Loop loop in face.Loops)
            {
                for (int i = 0; i < loop.Coedges.Count; ++i)
                {
                    if (loop.Coedges[i].Edge == segment.Edge)
                    {
                        currentLoop = loop;
                        break;
                    }
                }
                if (currentLoop != null)
                {
                    break;
                }
            }
            if (currentLoop == null)
            {
                return false;
            }

            List<Edge> sortedEdges;
            List<bool> sortedEdgesDir;
            SortEdges(currentLoop, out sortedEdges, out sortedEdgesDir);
            AdjustLoopDirection(face, ref sortedEdges, ref sortedEdgesDir);

            _segments.Clear();
            int index = 1;
            for (int i = 0; i < sortedEdges.Count; ++i)
            {
                segment = new PathSegment(this, face, sortedEdges[i]);
                // Reversed is set where the loop walks an edge from its end vertex to its start
                // vertex.
                segment.Reversed = !sortedEdgesDir[i];
                segment.SetApproximateInfo(this);
                _segments.Add(segment);
                ids.Add("Edge_" + index);
                index++;
            }
            return true;
        }

        /// <summary>
        /// Chains the loop's edges starting from its first coedge. It first walks backwards,
        /// inserting edges that end at the current start, then forwards, inserting edges that start
        /// at the current end. The bool list records whether each edge runs start to end.
        /// </summary>
        private void SortEdges(Loop wire,
            out List<Edge> arrangedEdgeList, out List<bool> arrangedEdgeDirectionList)
        {
            arrangedEdgeList = new List<Edge>();
            arrangedEdgeDirectionList = new List<bool>();

            if (wire.Coedges.Count <= 0)
            {
                return;
            }

            List<Edge> myEdgeSearchList = new List<Edge>();
            foreach (Coedge coedge in wire.Coedges)
            {
                myEdgeSearchList.Add(coedge.Edge);
            }

            Edge currentEdge = wire.Coedges[0].Edge;
            bool currentEdgeDirection = true;
            // Insert in the current position
            arrangedEdgeList.Insert(0, currentEdge);
            arrangedEdgeDirectionList.Add(currentEdgeDirection);
            myEdgeSearchList.Remove(currentEdge);

            // Find the edges that come before the first edge
            while (myEdgeSearchList.Count > 0)
            {
                Edge frontEdge;
                bool frontEdgeDirection;

                FindFrontEdge(currentEdge, currentEdgeDirection, myEdgeSearchList, out frontEdge, out frontEdgeDirection);
                if (frontEdge == null)
                {
                    // A break in the chain stops the backward walk, and the forward walk then
                    // resumes from the first edge. Edges that never connect are left out of the
                    // result.
                    break;
                }

                int pos = arrangedEdgeList.IndexOf(currentEdge);
                arrangedEdgeList.Insert(pos, frontEdge);
                arrangedEdgeDirectionList.Insert(pos, frontEdgeDirection);
                myEdgeSearchList.Remove(frontEdge);

                currentEdge = frontEdge;
                currentEdgeDirection = frontEdgeDirection;
            }

            currentEdge = wire.Coedges[0].Edge;
            currentEdgeDirection = true;

            // Find a sorted list of all other edges in writing order
            while (myEdgeSearchList.Count > 0)
            {
                Edge nextEdge;
                bool nextEdgeDirection;

                FindNextEdge(currentEdge, currentEdgeDirection, myEdgeSearchList, out nextEdge, out nextEdgeDirection);
                if (nextEdge == null)
                {
                    break;
                }

                int pos = arrangedEdgeList.IndexOf(currentEdge) + 1;
                arrangedEdgeList.Insert(pos, nextEdge);
                arrangedEdgeDirectionList.Insert(pos, nextEdgeDirection);
                myEdgeSearchList.Remove(nextEdge);

                currentEdge = nextEdge;
                currentEdgeDirection = nextEdgeDirection;
            }
        }

        /// <summary>
        /// Looks for an unused edge touching the current edge's entry vertex. An edge ending there
        /// runs forward; an edge starting there must be reversed.
        /// </summary>
        void FindFrontEdge(Edge currentEdge, bool currentEdgeDirection, List<Edge> myEdgeSearchList,
            out Edge frontEdge, out bool edgeDirection)
        {
            frontEdge = null;
            edgeDirection = true;

            Vector3 searchPoint;
            if (currentEdgeDirection)
            {
                searchPoint = currentEdge.StartVertex.Position;
            }
            else
            {
                searchPoint = currentEdge.EndVertex.Position;
            }

            foreach (Edge edge in myEdgeSearchList)
            {
                if (searchPoint.AlmostEquals(edge.EndVertex.Position))
                {
                    frontEdge = edge;
                    // The distance comparison settles an edge whose start and end both lie at the
                    // search point, such as a closed curve, keeping it forward when the end is at
                    // least as close.
                    if (searchPoint.Distance(edge.EndVertex.Position) <= searchPoint.Distance(edge.StartVertex.Position))
                    {
                        edgeDirection = true;
                    }
                    else
                    {
                        edgeDirection = false;
                    }
                    break;
                }
                else if (searchPoint.AlmostEquals(edge.StartVertex.Position))
                {
                    frontEdge = edge;
                    edgeDirection = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Mirror of FindFrontEdge at the current edge's exit vertex. An edge starting there runs
        /// forward; an edge ending there is reversed.
        /// </summary>
        void FindNextEdge(Edge currentEdge, bool currentEdgeDirection, List<Edge> myEdgeSearchList,
            out Edge nextEdge, out bool edgeDirection)
        {
            nextEdge = null;
            edgeDirection = true;

            Vector3 searchPoint;
            if (currentEdgeDirection)
            {
                searchPoint = currentEdge.EndVertex.Position;
            }
            else
            {
                searchPoint = currentEdge.StartVertex.Position;
            }

            foreach (Edge edge in myEdgeSearchList)
            {
                if (searchPoint.AlmostEquals(edge.StartVertex.Position))
                {
                    nextEdge = edge;
                    if (searchPoint.Distance(edge.StartVertex.Position) <= searchPoint.Distance(edge.EndVertex.Position))
                    {
                        edgeDirection = true;
                    }
                    else
                    {
                        edgeDirection = false;
                    }
                    break;
                }
                else if (searchPoint.AlmostEquals(edge.EndVertex.Position))
                {
                    nextEdge = edge;
                    edgeDirection = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Takes the chord directions of the first two edges in travel order; their cross product
        /// gives the turning axis at the first corner. This axis is compared, in global
        /// coordinates, with the face normal at that corner. If they point the same way, the order
        /// and every direction flag are flipped, so the first corner turns with its axis against
        /// the normal.
        /// </summary>
        private void AdjustLoopDirection(Face face,
            ref List<Edge> sortedEdges, ref List<bool> sortedEdgesDir)
        {
            if (sortedEdges.Count < 2)
            {
                return;
            }

            Vector3[] dir = new Vector3[2];
            for (int i = 0; i < 2; ++i)
            {
                dir[i] = sortedEdges[i].EndVertex.Position.Subtract(sortedEdges[i].StartVertex.Position);
                dir[i].Normalize();
                if (!sortedEdgesDir[i])
                {
                    dir[i] = -dir[i];
                }
            }

            Vector3 z = dir[0].Cross(dir[1]);
            Matrix4 globalMatrix = face.Body.Transform.GlobalMatrix;
            z = globalMatrix.MultiplyVector(z);

            Vector3 point;
            if (sortedEdgesDir[0])
            {
                point = sortedEdges[0].EndVertex.Position;
            }
            else
            {
                point = sortedEdges[0].StartVertex.Position;
            }

            point = globalMatrix.MultiplyPoint(point);

            Vector3 orig = new Vector3();
            Vector3 normal = new Vector3();
            face.GetNormalToSurface(point, ref orig, ref normal);
            if (normal.Dot(z) > 0)
            {
                sortedEdges.Reverse();
                sortedEdgesDir.Reverse();
                for (int i = 0; i < sortedEdgesDir.Count; ++i)
                {
                    sortedEdgesDir[i] = !sortedEdgesDir[i];
                }
            }
        }

        /// <summary>
        /// Returns a 1-based label with the edge length times 1000, or an empty string for an
        /// out-of-range index.
        /// </summary>
        public string GetId(int Index)
        {
            string retVal = string.Empty;
            if (Index >= 0 && Index < _segments.Count)
            {
                double vlen = _segments[Index].Edge.Length * 1000;
                retVal = "Edge_" + (Index + 1) + " Length: " + vlen.ToString("0.0");
            }
            return retVal;
        }

        /// <summary>
        /// Non-first segments count one point fewer and never go below 0; an out-of-range index
        /// gives 0.
        /// </summary>
        public int PointCount(int Index)
        {
            if (Index >= 0 && Index < _segments.Count)
            {
                PathSegment seg = _segments[Index];

                if (seg.FirstSegment)
                {
                    return seg.PointCount;
                }
                if (seg.PointCount > 0)
                {
                    return seg.PointCount - 1;
                }

                return 0;
            }
            return 0;
        }

        /// <summary>
        /// Runs the full regeneration with no entry point and filtering, which overwrites the
        /// shared matrix lists, and counts the result.
        /// </summary>
        public int GetAllPointCount()
        {
            List<PathPos> aEdgePosList = GetAllPathPos();
            List<PathPos> lastList = FilterPoints(aEdgePosList, CordaFault, MinDistance);
            return lastList == null ? 0 : lastList.Count;
        }

        public void UnhighlightSegments()
        {
            _HighlightSegmentIndexList.Clear();
            pvHighlightSegments();
        }

        /// <summary>
        /// Removes the given indices wherever present and reapplies highlighting.
        /// </summary>
        public void UnhighlightSgements(List<int> listIndex)
        {
            foreach (int index in listIndex)
            {
                _HighlightSegmentIndexList.Remove(index);
            }
            pvHighlightSegments();
        }

        /// <summary>
        /// Replacing copies listIndex without sorting it. Appending skips indices already present
        /// and sorts the list so runs of consecutive indices are detected.
        /// </summary>
        public void HighlightSegments(List<int> listIndex, bool bAppend)
        {
            if (!bAppend)
            {
                _HighlightSegmentIndexList.Clear();
                _HighlightSegmentIndexList = new List<int>(listIndex);
            }
            else
            {
                foreach (int index in listIndex)
                {
                    if (!_HighlightSegmentIndexList.Contains(index))
                    {
                        _HighlightSegmentIndexList.Add(index);
                    }
                }
                _HighlightSegmentIndexList.Sort();
            }

            pvHighlightSegments();
        }

        public void HighlightSegment(int index, bool bAppend)
        {
            List<int> listIndex = new List<int>();
            listIndex.Add(index);
            HighlightSegments(listIndex, bAppend);
        }
    }
}
