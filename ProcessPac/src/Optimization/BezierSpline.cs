/*
 * Keeps an editable chain of cubic Bezier segments drawn inside a rectangle, where each segment
 * holds screen points for drawing and hit tests and normalized parameter points for storage.
 * InitRatio turns the draw rectangle and the shown value range into a pixel mapping, then
 * reprojects every segment's screen points from its parameters; ResetParamValueForSubCurve does
 * the inverse after screen edits. Mouse editing runs as SelectControlPoint (records segment index
 * and point type), AdjustMovePoint (clamps the target), then SetCurrentControlPoint (moves the
 * point and its neighbour). SplitCurve snaps new joints to a grid set by RepresentPointsCount.
 * Definitions round-trip through XML via BSplineDef, and GetDiscreteValues samples the curve back
 * into real values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Xml.Serialization;
using System.IO;

namespace ProcessPac.Optimization
{
    public class BezierSpline
    {
        /// <summary>
        /// One cubic segment. StartPt..EndPt are pixel positions used for drawing and hit tests;
        /// the Param fields hold the stored form. The outer class keeps the two in sync, because
        /// neither set updates the other by itself.
        /// </summary>
        public class BSubCurve
        {
            public BSubCurve() { }

            public BSubCurve(PointF stPt, PointF cntlPt1, PointF cntlPt2, PointF endPt)
            {
                StartPt = stPt;
                ControlPt1 = cntlPt1;
                ControlPt2 = cntlPt2;
                EndPt = endPt;
            }

            /// <summary>
            /// Copies only the Param points, so they must be refreshed from the screen points first
            /// (GetSplineDefinition does this); otherwise the definition holds values from the last
            /// sync.
            /// </summary>
            public BSubCurveDef GetDefinition()
            {
                BSubCurveDef def = new BSubCurveDef()
                {
                    StartPt = this.ParamStartPt,
                    ControlPt1 = this.ParamControlPt1,
                    ControlPt2 = this.ParamControlPt2,
                    EndPt = this.ParamEndPt,
                    StartPosInSpline = this.StartPosInSpline
                };
                return def;
            }

            /// <summary>
            /// Fills only the Param points; the screen points stay at their defaults until
            /// ResetShowPointForSubCurve projects them, as CreatSubCurveFromDef does next.
            /// </summary>
            public void SetDefinition(BSubCurveDef def)
            {
                ParamStartPt = def.StartPt;
                ParamControlPt1 = def.ControlPt1;
                ParamControlPt2 = def.ControlPt2;
                ParamEndPt = def.EndPt;
                this.StartPosInSpline = def.StartPosInSpline;
            }

            /// <summary>
            /// Tests vertical distance only: the curve is evaluated at pt.X and its Y compared with
            /// pt.Y. Example: curve Y 100 at X 50, click (50,104) gives 4 &lt; 6, a hit. When pt.X
            /// lies outside the segment, GetBezierPointByXCoordinate yields (0,0), so only clicks
            /// with Y near 0 match there.
            /// </summary>
            public bool IsPointInCurve(PointF pt)
            {
                const float tolerance = 6;
                bool isInShow = false;

                float yShow = GetBezierPointByXCoordinate(pt.X).Y;
                if (Math.Abs(yShow - pt.Y) < tolerance)
                    isInShow = true;

                return isInShow;
            }

            /// <summary>
            /// Evaluates the cubic in power form x(t) = c t^3 + b t^2 + a t + x0 (here a is the
            /// linear coefficient). The coefficients are chosen so t = 0 gives StartPt and t = 1
            /// gives c + b + a + x0 = EndPt.
            /// </summary>
            private PointF GetBezierPoint(float t)
            {
                float ax = 3 * (ControlPt1.X - StartPt.X);
                float bx = 3 * (ControlPt2.X - ControlPt1.X) - ax;
                float cx = EndPt.X - StartPt.X - ax - bx;
                float ay = 3 * (ControlPt1.Y - StartPt.Y);
                float by = 3 * (ControlPt2.Y - ControlPt1.Y) - ay;
                float cy = EndPt.Y - StartPt.Y - ay - by;
                float tCube = t * t * t;
                float tQuadrac = t * t;
                float x = (cx * tCube) + (bx * tQuadrac) + ax * t + StartPt.X;
                float y = (cy * tCube) + (by * tQuadrac) + ay * t + StartPt.Y;
                return new PointF(x, y);
            }

            /// <summary>
            /// Same X polynomial as GetBezierPoint without the Y part, so the search on t evaluates
            /// only what it compares.
            /// </summary>
            private float GetXCoordinateFromParam(float t)
            {
                float ax = 3 * (ControlPt1.X - StartPt.X);
                float bx = 3 * (ControlPt2.X - ControlPt1.X) - ax;
                float cx = EndPt.X - StartPt.X - ax - bx;
                float tCube = t * t * t;
                float tQuadrac = t * t;
                float x = (cx * tCube) + (bx * tQuadrac) + ax * t + StartPt.X;
                return x;
            }

            /// <summary>
            /// A found parameter lies in [0,1] and the failure value is -1, so the -0.1 threshold
            /// separates them; on failure the result is the default point (0,0).
            /// </summary>
            public PointF GetBezierPointByXCoordinate(float xCoord)
            {
                const float paramStart = 0.0f;
                const float paramEnd = 1.0f;
                float param = GetParamValueFromXCoordinate(paramStart, paramEnd, xCoord);
                if (param > -0.1)
                    return GetBezierPoint(param);
                else
                    return new PointF();
            }

            /// <summary>
            /// Finds t with x(t) = xCoord by bisecting [tLeft,tRight]. Returns -1 at once when
            /// xCoord is outside [x(tLeft), x(tRight)]. Stops when the t interval is narrower than
            /// Tolerance, when the midpoint X is within Tolerance of the target, or when the X span
            /// is at most one pixel, where it interpolates linearly. Example with X linear from 0
            /// to 100 and target 30: midpoints 0.5 (X 50) then 0.25 (X 25) then 0.375, narrowing
            /// until the span is one pixel.
            /// </summary>
            private float GetParamValueFromXCoordinate(float tLeft, float tRight, float xCoord)
            {
                float ret = -1;
                float xLeft = GetXCoordinateFromParam(tLeft);
                float xRight = GetXCoordinateFromParam(tRight);
                if (xCoord < xLeft || xCoord > xRight)
                    return ret;

                do
                {
                    if (Math.Abs(tLeft - tRight) < Tolerance)
                    {
                        ret = tLeft;
                        return ret;
                    }
                    if (tLeft > tRight)
                        return ret;
                    // Within a single pixel the curve is treated as a straight line in X, so the
                    // answer is a proportional step inside the interval.
                    if (Math.Abs(xRight - xLeft) <= 1.0)
                    {
                        return tLeft + (xCoord - xLeft) / (xRight - xLeft) * (tRight - tLeft);
                    }
                    float paramMid = (tLeft + tRight) / 2;
                    float xMid = GetXCoordinateFromParam(paramMid);
                    if (Math.Abs(xMid - xCoord) < Tolerance)
                    {
                        return paramMid;
                    }
                    // bmidLeft true means the target is to the right of the midpoint, so the left
                    // bound moves up; the flip covers an X that decreases with t.
                    bool bmidLeft = xMid < xCoord;
                    if (xLeft > xRight)
                    {
                        bmidLeft = !bmidLeft;
                    }
                    if (bmidLeft)
                    {
                        tLeft = paramMid;
                        xLeft = xMid;
                    }
                    else
                    {
                        tRight = paramMid;
                        xRight = xMid;
                    }
                }
                while (tRight >= tLeft);
                return -1;
            }

            /// <summary>
            /// Subdivides with de Casteljau at the t whose X is xCoord: B, C and D interpolate the
            /// control polygon, E and F interpolate those, and G would be the curve point. H from
            /// the polynomial is that same point, so the halves (Start, B, E, H) and (H, F, D, End)
            /// meet exactly at H and together retrace the original curve.
            /// </summary>
            public List<BSubCurve> Split(float xCoord)
            {
                float t = GetParamValueFromXCoordinate(0.0f, 1.0f, xCoord);
                PointF B = lerp(StartPt, ControlPt1, t);
                PointF C = lerp(ControlPt1, ControlPt2, t);
                PointF D = lerp(ControlPt2, EndPt, t);
                PointF E = lerp(B, C, t);
                PointF F = lerp(C, D, t);
                PointF G = lerp(E, F, t);

                PointF H = GetBezierPoint(t);
                BSubCurve curve1 = new BSubCurve(StartPt, B, E, H);
                BSubCurve curve2 = new BSubCurve(H, F, D, EndPt);
                return new List<BSubCurve>() { curve1, curve2 };
            }

            /// <summary>
            /// Linear interpolation: t = 0 gives a and t = 1 gives b. Example: a (0,0), b (10,20),
            /// t 0.25 gives (2.5,5).
            /// </summary>
            private PointF lerp(PointF a, PointF b, float t)
            {
                PointF ptNew = new PointF()
                {
                    X = a.X + (b.X - a.X) * t,
                    Y = a.Y + (b.Y - a.Y) * t
                };
                return ptNew;
            }


            /// <summary>
            /// Moves an end point and shifts the adjacent handle's Y by the same amount, clamped to
            /// the rectangle, so the handle keeps its vertical offset while its X is left alone.
            /// Example: start Y 100 to 80 moves a ControlPt1 Y of 90 to 70.
            /// </summary>
            public void AdjustStartOrEndPoint(PointF ptNew, bool isStart, ref System.Drawing.Rectangle refRect)
            {
                float shiftedValue;
                if (isStart)
                {
                    shiftedValue = this.ControlPt1.Y + (ptNew.Y - this.StartPt.Y);
                    shiftedValue = RoundValue(shiftedValue, ref refRect);
                    this.ControlPt1.Y = shiftedValue;
                    this.StartPt = ptNew;
                }
                else
                {
                    shiftedValue = this.ControlPt2.Y + (ptNew.Y - this.EndPt.Y);
                    shiftedValue = RoundValue(shiftedValue, ref refRect);
                    this.ControlPt2.Y = shiftedValue;
                    this.EndPt = ptNew;
                }
            }

            /// <summary>
            /// Sets this segment's handle at a shared joint to the mirror of refPoint through that
            /// joint (StartPt when isFirst, else EndPt), so both handles stay collinear and the
            /// joint stays smooth. The new point is joint + ratio * (joint - refPoint), with ratio
            /// cut to keep the arm no wider than the segment and inside the rectangle, less 2%.
            /// Example: joint (200,50), ref (350,70), segment width 100: ratio 100/150*0.98 =
            /// 0.653, giving (102, 36.9) when Top is 0.
            /// </summary>
            public void AjustFirstOrSecondControlPoint(PointF refPoint, bool isFirst, ref System.Drawing.Rectangle refRect)
            {
                float ratio = 1.0f;

                PointF ptToAdjsut = isFirst ? this.StartPt : this.EndPt;
                float diffXValue = Math.Abs(refPoint.X - ptToAdjsut.X);
                float distX = this.EndPt.X - this.StartPt.X;
                if (diffXValue > distX)
                {
                    ratio = distX / diffXValue;
                    ratio = ratio * 0.98f;
                }
                float diffYValue = refPoint.Y - ptToAdjsut.Y;
                float diffAllowed = 0;
                // A positive Y difference means refPoint is below the joint on screen, so the
                // mirror goes upward and the room left is the distance to Top; otherwise it is the
                // distance to Bottom.
                if (diffYValue > 0)
                {
                    diffAllowed = ptToAdjsut.Y - refRect.Top;
                }
                else
                {
                    diffYValue = Math.Abs(diffYValue);
                    diffAllowed = refRect.Bottom - ptToAdjsut.Y;
                }
                if (diffYValue > diffAllowed)
                {
                    float rY = diffAllowed / diffYValue;
                    rY *= 0.98f;
                    ratio = rY < ratio ? rY : ratio;
                }
                PointF newPt = new PointF();

                newPt.X = (1 + ratio) * ptToAdjsut.X - ratio * refPoint.X;
                newPt.Y = (1 + ratio) * ptToAdjsut.Y - ratio * refPoint.Y;
                if (isFirst)
                {
                    ControlPt1 = newPt;
                }
                else
                {
                    ControlPt2 = newPt;
                }
            }

            /// <summary>
            /// Clamps val into [Top, Bottom] of the rectangle; no other change is made.
            /// </summary>
            private float RoundValue(float val, ref System.Drawing.Rectangle refRect)
            {
                float retVal = val;
                if (retVal < refRect.Top)
                    retVal = refRect.Top;
                if (retVal > refRect.Bottom)
                    retVal = refRect.Bottom;
                return retVal;
            }

            /// <summary>
            /// Passed through GetDefinition and SetDefinition unchanged.
            /// </summary>
            public float StartPosInSpline = 0.0f;

            /// <summary>
            /// Stored form: X is the fraction of the draw width from its left edge, and Y is the
            /// real value divided by the spline's RealValueMapToOne.
            /// </summary>
            public PointF ParamStartPt, ParamControlPt1, ParamControlPt2, ParamEndPt;
            /// <summary>
            /// Pixel positions; Y grows downward, so larger real values have smaller Y.
            /// </summary>
            public PointF StartPt, ControlPt1, ControlPt2, EndPt;
            /// <summary>
            /// Used both as the smallest t interval and as the X match distance in the parameter
            /// search.
            /// </summary>
            private static float Tolerance = 0.001f;
        }
        /// <summary>
        /// Plain public-field record that XmlSerializer writes and reads for one segment.
        /// </summary>
        public class BSubCurveDef
        {
            public float StartPosInSpline = 0.0f;
            public PointF StartPt;
            public PointF ControlPt1;
            public PointF ControlPt2;
            public PointF EndPt;
        }

        /// <summary>
        /// Root object for XmlSerializer; the parameterless constructor is what the serializer uses
        /// to create it.
        /// </summary>
        public class BSplineDef
        {
            public BSplineDef()
            {
            }

            public List<BSubCurveDef> ListSubCurveDef = new List<BSubCurveDef>();

            /// <summary>
            /// The real value that a parameter Y of 1 stands for.
            /// </summary>
            public float RealValueMapToOne = 180f;
        }

        /// <summary>
        /// Which of the four points of the selected segment is being dragged; None means no point
        /// is held.
        /// </summary>
        private enum ControlPtType
        {
            None = 0,
            PtStart = 1,
            PtCont1 = 2,
            PtCont2 = 3,
            PtEnd = 4,
        }

        /// <summary>
        /// Screen Y at which the real value 0 lies, set by InitRatio.
        /// </summary>
        private float m_yZeroVal;
        /// <summary>
        /// Pixels per unit of parameter Y. Example: Top 0, Height 360, range -180..180 gives 1
        /// pixel per real unit, m_yZeroVal 180 and m_yMap 180, so parameter Y 0.5 draws at screen Y
        /// 90.
        /// </summary>
        private float m_yMap;

        private Pen m_CurvePen;
        private Pen m_LinePen;
        private Brush m_PointBrush;
        private Pen m_PointPen;

        private Rectangle m_drawRect = new Rectangle(0, 0, 100, 100); // rectangle for drawing droped points.
        private float m_heightMaxValue = 180; // to define the range when showing on the draw rectangle
        private float m_heightMinValue = -180;
        /// <summary>
        /// Changed only when a definition is loaded; every other path keeps the default.
        /// </summary>
        private float m_yRealValMapToOne = 180;

        /// <summary>
        /// Segments in left-to-right order; SplitCurve creates neighbours sharing a joint, and
        /// SetCurrentControlPoint moves both sides of a joint together.
        /// </summary>
        private List<BSubCurve> m_listSubCurve = new List<BSubCurve>();

        public bool ShowAllControlPoint;

        /// <summary>
        /// Selection state written by SelectControlPoint and CheckPointInCurve and read by
        /// SetCurrentControlPoint and AdjustMovePoint.
        /// </summary>
        private int m_curIndex = -1;
        private ControlPtType m_curSelectedType = ControlPtType.None;
        /// <summary>
        /// A changed rectangle reprojects screen points from the Param values, so screen edits not
        /// yet saved with UpdateParamValues are replaced.
        /// </summary>
        public Rectangle DrawRect
        {
            set
            {
                bool isChange = false;
                if (!this.m_drawRect.Equals(value))
                {
                    isChange = true;
                }
                m_drawRect = value;
                if (isChange)
                    InitRatio();
            }
            get { return m_drawRect; }
        }

        /// <summary>
        /// Values not above the minimum are ignored, which keeps the divisor in InitRatio positive.
        /// </summary>
        public float ShowMaxValue
        {
            get { return m_heightMaxValue; }
            set
            {
                if (value > m_heightMinValue)
                {
                    bool isChange = false;
                    if (this.m_heightMaxValue != value)
                        isChange = true;
                    this.m_heightMaxValue = value;
                    if (isChange)
                        InitRatio();
                }
            }
        }

        /// <summary>
        /// Values not below the maximum are ignored, for the same reason as ShowMaxValue.
        /// </summary>
        public float ShowMinValue
        {
            get { return m_heightMinValue; }
            set
            {
                if (value < m_heightMaxValue)
                {
                    bool isChange = false;
                    if (this.m_heightMinValue != value)
                        isChange = true;

                    this.m_heightMinValue = value;
                    if (isChange)
                        InitRatio();
                }
            }
        }

        private int _representPointsCount;
        /// <summary>
        /// Number of grid points across the draw width, spaced Width/(count-1) apart. Values of 1
        /// or less are ignored, so it stays 0 until set, and 0 makes splitting and the end point
        /// listing return nothing.
        /// </summary>
        public int RepresentPointsCount
        {
            set
            {
                if (value > 1)
                    this._representPointsCount = value;
            }
        }

        /// <summary>
        /// Indexes at or past the segment count become -1; negative values are stored as given, and
        /// users of the index check for &gt;= 0.
        /// </summary>
        public int CurrentIndex
        {
            set
            {
                if (value < m_listSubCurve.Count)
                {
                    m_curIndex = value;
                }
                else
                    m_curIndex = -1;
            }

            get
            {
                return m_curIndex;
            }
        }

        /// <summary>
        /// InitRatio runs on the default 100x100 rectangle and ±180 range; the list is still empty,
        /// so only the mapping is set.
        /// </summary>
        public BezierSpline()
        {
            m_CurvePen = new Pen(Color.YellowGreen);
            m_LinePen = new Pen(Color.Blue);
            m_PointBrush = new SolidBrush(Color.MediumAquamarine);
            m_PointPen = new Pen(Color.FromArgb(64, 64, 64));

            m_CurvePen.Width = 3;
            m_LinePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            InitRatio();
        }

        /// <summary>
        /// Sets rectangle and range together so the mapping is recomputed at most once; when
        /// showMaxVal is below showMinVal nothing changes.
        /// </summary>
        public void InitConfig(Rectangle drawRect, float showMaxVal, float showMinVal)
        {
            if (showMaxVal < showMinVal)
                return;

            bool isChange = false;
            if (!this.m_drawRect.Equals(drawRect))
            {
                isChange = true;

            }
            m_drawRect = drawRect;

            if (!isChange)
                isChange = this.m_heightMaxValue != showMaxVal;
            m_heightMaxValue = showMaxVal;
            
            if (!isChange)
                isChange = this.m_heightMinValue != showMinVal;
            m_heightMinValue = showMinVal;
            if (isChange)
                InitRatio();
        }

        /// <summary>
        /// ratio is pixels per real unit; zero sits ratio*max pixels below Top. Example: Top 0,
        /// Height 360, range -180..180 gives ratio 1 and zero at 180. Every segment is then
        /// reprojected from its Param values.
        /// </summary>
        private void InitRatio()
        {
            float ratio = m_drawRect.Height / (m_heightMaxValue - m_heightMinValue);
            m_yMap = m_yRealValMapToOne * ratio;

            m_yZeroVal = m_drawRect.Top + ratio * m_heightMaxValue;

            UpdateShowPoints();
        }

        /// <summary>
        /// Parameter to screen: X scales by the width from the left edge, Y is subtracted from the
        /// zero line since screen Y grows downward.
        /// </summary>
        private void ResetShowPointForSubCurve(BSubCurve subCurve)
        {
            subCurve.StartPt = new PointF(m_drawRect.X + subCurve.ParamStartPt.X * m_drawRect.Width, m_yZeroVal - subCurve.ParamStartPt.Y * m_yMap);
            subCurve.ControlPt1 = new PointF(m_drawRect.X + subCurve.ParamControlPt1.X * m_drawRect.Width, m_yZeroVal - subCurve.ParamControlPt1.Y * m_yMap);
            subCurve.ControlPt2 = new PointF(m_drawRect.X + subCurve.ParamControlPt2.X * m_drawRect.Width, m_yZeroVal - subCurve.ParamControlPt2.Y * m_yMap);
            subCurve.EndPt = new PointF(m_drawRect.X + subCurve.ParamEndPt.X * m_drawRect.Width, m_yZeroVal - subCurve.ParamEndPt.Y * m_yMap);
        }

        /// <summary>
        /// Exact inverse of ResetShowPointForSubCurve. Example with the mapping above: screen Y 90
        /// gives (180 - 90)/180 = 0.5.
        /// </summary>
        private void ResetParamValueForSubCurve(BSubCurve subCurve)
        {
            float wShow = m_drawRect.Width;
            subCurve.ParamStartPt.X = (subCurve.StartPt.X - m_drawRect.X) / wShow;
            subCurve.ParamStartPt.Y = (m_yZeroVal - subCurve.StartPt.Y) / m_yMap;

            subCurve.ParamControlPt1.X = (subCurve.ControlPt1.X - m_drawRect.X) / wShow;
            subCurve.ParamControlPt1.Y = (m_yZeroVal - subCurve.ControlPt1.Y) / m_yMap;

            subCurve.ParamControlPt2.X = (subCurve.ControlPt2.X - m_drawRect.X) / wShow;
            subCurve.ParamControlPt2.Y = (m_yZeroVal - subCurve.ControlPt2.Y) / m_yMap;

            subCurve.ParamEndPt.X = (subCurve.EndPt.X - m_drawRect.X) / wShow;
            subCurve.ParamEndPt.Y = (m_yZeroVal - subCurve.EndPt.Y) / m_yMap;
        }

        /// <summary>
        /// SetDefinition has to come before the projection, which reads the Param values it fills.
        /// </summary>
        private BSubCurve CreatSubCurveFromDef(BSubCurveDef subDef)
        {
            BSubCurve subCurve = new BSubCurve();
            subCurve.SetDefinition(subDef);
            ResetShowPointForSubCurve(subCurve);
            return subCurve;
        }
        
        /// <summary>
        /// Builds one flat segment across the rectangle at mid-height with handles one sixth of the
        /// width in from each end (for width 600, at Left+100 and Right-100), then derives its
        /// Param values from those screen points.
        /// </summary>
        public bool InitSpline()
        {
            float wShow = m_drawRect.Width / 6f;
            float yShow = m_drawRect.Top + m_drawRect.Height / 2f;
            PointF[] point = new PointF[4];
     
            point[0] = new PointF(m_drawRect.Left, yShow);
            point[1] = new PointF(m_drawRect.Left + wShow, yShow);
            point[2] = new PointF(m_drawRect.Right - wShow, yShow);
            point[3] = new PointF(m_drawRect.Right, yShow);

            m_listSubCurve.Clear();
            m_listSubCurve.Add(new BSubCurve(point[0], point[1], point[2], point[3]));
            this.ResetParamValueForSubCurve(m_listSubCurve[0]);

            return true;
        }
            
        /// <summary>
        /// Null or empty text falls back to the default flat segment. Any exception, including a
        /// null deserialization result, returns false; it can occur after the old segments were
        /// cleared, leaving the list partly rebuilt.
        /// </summary>
        public bool InitSpline(string strDef)
        {
            if (string.IsNullOrEmpty(strDef))
            {
                return InitSpline();
            }

            bool isSucceed = false;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(BSplineDef));
                StringReader sr = new StringReader(strDef);
                BSplineDef splineDef = serializer.Deserialize(sr) as BSplineDef;
                m_yRealValMapToOne = splineDef.RealValueMapToOne;
                // The mapping factor changes before the rebuild, so InitRatio runs first and the
                // new segments are projected with it.
                InitRatio();
                this.Clear();
                foreach (BSubCurveDef subDef in splineDef.ListSubCurveDef)
                {
                    this.m_listSubCurve.Add(CreatSubCurveFromDef(subDef));
                }
                isSucceed = true;
            }
            catch
            {
                isSucceed = false;
            }

            return isSucceed;
        }


        /// <summary>
        /// Syncs every segment's Param values from its screen points before copying, so calling
        /// this also updates the live segments.
        /// </summary>
        public string GetSplineDefinition()
        {
            string strDef = string.Empty;
            BSplineDef splineDef = new BSplineDef();
            splineDef.RealValueMapToOne = m_yRealValMapToOne;
            foreach (BSubCurve subCurve in m_listSubCurve)
            {
                this.ResetParamValueForSubCurve(subCurve);
                splineDef.ListSubCurveDef.Add(subCurve.GetDefinition());
            }
            XmlSerializer serializer = new XmlSerializer(typeof(BSplineDef));
            StringBuilder strBuilder = new StringBuilder();
            serializer.Serialize(new StringWriter(strBuilder), splineDef);
            return strBuilder.ToString();
        }

        /// <summary>
        /// Run after screen edits so the Param values match what is drawn.
        /// </summary>
        public void UpdateParamValues()
        {
            foreach (BSubCurve subCurve in m_listSubCurve)
            {
                ResetParamValueForSubCurve(subCurve);
            }
        }

        /// <summary>
        /// Run after a mapping change so the drawn points match the Param values.
        /// </summary>
        public void UpdateShowPoints()
        {
            foreach (BSubCurve subCurve in m_listSubCurve)
            {
                ResetShowPointForSubCurve(subCurve);
            }
        }

        /// <summary>
        /// Resets the index but not the selected point type; SetCurrentControlPoint checks the
        /// index first.
        /// </summary>
        public void Clear()
        {
            m_listSubCurve.Clear();
            m_curIndex = -1;
        }

        /// <summary>
        /// End points are filled circles of radius 6 with an outline, handles radius 4 without one;
        /// handles and dashed lines from each end to its handle appear only when
        /// ShowAllControlPoint is set.
        /// </summary>
        public void Draw(Graphics gc)
        {
            const int radius = 4;
            foreach (BSubCurve subCurve in m_listSubCurve)
            {
                gc.DrawBezier(m_CurvePen, subCurve.StartPt, subCurve.ControlPt1, subCurve.ControlPt2, subCurve.EndPt);
                DrawPoint(gc, m_PointBrush, subCurve.StartPt, (int)(radius * 1.5));
                DrawPointBoundary(gc, m_PointPen, subCurve.StartPt, (int)(radius * 1.5));
                DrawPoint(gc, m_PointBrush, subCurve.EndPt, (int)(radius * 1.5));
                DrawPointBoundary(gc, m_PointPen, subCurve.EndPt, (int)(radius * 1.5));
                if (ShowAllControlPoint)
                {
                    DrawPoint(gc, m_PointBrush, subCurve.ControlPt1, radius);
                    DrawPoint(gc, m_PointBrush, subCurve.ControlPt2, radius);
                    gc.DrawLine(m_LinePen, subCurve.StartPt, subCurve.ControlPt1);
                    gc.DrawLine(m_LinePen, subCurve.ControlPt2, subCurve.EndPt);
                }
            }
        }

        /// <summary>
        /// The ellipse's bounding square has side 2*radius, so the circle is centered on pt.
        /// </summary>
        private void DrawPoint(Graphics gc, Brush brush, PointF pt, int radius)
        {
            gc.FillEllipse(brush, pt.X - radius, pt.Y - radius, 2 * radius, 2 * radius);
        }

        private void DrawPointBoundary(Graphics gc, Pen pen, PointF pt, int radius)
        {
            gc.DrawEllipse(pen, pt.X - radius, pt.Y - radius, 2 * radius, 2 * radius);
        }

        /// <summary>
        /// The first hit wins, checking Start, Cont1, Cont2 and End within each segment from the
        /// left, so a shared joint is taken as the End of the left segment. Handles can be hit even
        /// when not drawn. On a miss the type becomes None while m_curIndex keeps its old value.
        /// </summary>
        public bool SelectControlPoint(Point pt, int tolerance)
        {
            bool isSelected = false;
            m_curSelectedType = ControlPtType.None;

            int index = -1;
            foreach (BSubCurve subCurve in m_listSubCurve)
            {
                index++;
                if (IsTwoPointsSame(pt, subCurve.StartPt, tolerance))
                {
                    m_curSelectedType = ControlPtType.PtStart;
                    m_curIndex = index;
                    isSelected = true;
                    break;
                }
                if (IsTwoPointsSame(pt, subCurve.ControlPt1, tolerance))
                {
                    m_curSelectedType = ControlPtType.PtCont1;
                    m_curIndex = index;
                    isSelected = true;
                    break;
                }
                if (IsTwoPointsSame(pt, subCurve.ControlPt2, tolerance))
                {
                    m_curSelectedType = ControlPtType.PtCont2;
                    m_curIndex = index;
                    isSelected = true;
                    break;
                }
                if (IsTwoPointsSame(pt, subCurve.EndPt, tolerance))
                {
                    m_curSelectedType = ControlPtType.PtEnd;
                    m_curIndex = index;
                    isSelected = true;
                    break;
                }
            }

            return isSelected;
        }

        /// <summary>
        /// True when pt2 lies in the square of side 2*tol around pt1; RectangleF.Contains includes
        /// the left and top edges and excludes the right and bottom ones.
        /// </summary>
        private bool IsTwoPointsSame(PointF pt1, PointF pt2, int tol)
        {
            RectangleF rFrom = new RectangleF(pt1.X - tol, pt1.Y - tol, 2 * tol, 2 * tol);
            return rFrom.Contains(pt2);
        }

        /// <summary>
        /// Picks the first segment within the 6-pixel vertical band and stores its index; the
        /// selected point type is left unchanged.
        /// </summary>
        public bool CheckPointInCurve(Point pt)
        {
            bool isInWave = false;
            int index = -1;
            foreach (BSubCurve subCurve in m_listSubCurve)
            {
                index++;
                if (subCurve.IsPointInCurve(pt))
                {
                    isInWave = true;
                    m_curIndex = index;
                    break;
                }
            }

            return isInWave;
        }

        /// <summary>
        /// Only the first segment passing IsPointInCurve is tried; if its snapped split is rejected
        /// the method returns false without trying the others. On success the segment is replaced
        /// in place by its two halves, whose Param values come from their screen points.
        /// </summary>
        public bool SplitCurve(PointF pt)
        {
            bool isSucceed = false;
            List<BSubCurve> newSubCurveList = new List<BSubCurve>();

            int index = 0;
            for (index = 0; index < m_listSubCurve.Count; index++)
            {
                BSubCurve subCurve = m_listSubCurve[index];
                if (subCurve.IsPointInCurve(pt))
                {
                    float xCoord = pt.X;
                    if (!GetAdjustedSplitPointXCoord(ref xCoord, index))
                        return false;

                    newSubCurveList = subCurve.Split(xCoord);
                    for (int i = 0; i < newSubCurveList.Count; i++ )
                    {
                        BSubCurve newSubCurve = newSubCurveList[i];
                        this.ResetParamValueForSubCurve(newSubCurve);
                    }
                    break;
                }
            }
            // The list is filled only after a hit, and index then holds that segment's position,
            // because the loop broke there.
            if (newSubCurveList.Count > 0)
            {
                m_listSubCurve.RemoveAt(index);
                m_listSubCurve.InsertRange(index, newSubCurveList);
                isSucceed = true;
            }

            return isSucceed;
        }

        /// <summary>
        /// Snaps the split X to the grid of RepresentPointsCount points. Example: Left 0, Width
        /// 100, count 11 gives spacing 10; a segment 0..100 clicked at 43 snaps to 40, at 47 to 50,
        /// and at 8 to 10, because the start cell moves up one index. Returns false for segments
        /// under 1.98 spacings wide or clicks within half a spacing of either end.
        /// </summary>
        private bool GetAdjustedSplitPointXCoord(ref float adjustedXCoord, int indexCurve)
        {
            if (this._representPointsCount == 0)
                return false;
            float distance = (float)m_drawRect.Width / (_representPointsCount - 1);

            float curveStartXCoord = m_listSubCurve[indexCurve].StartPt.X;
            float curveEndXCoord = m_listSubCurve[indexCurve].EndPt.X;

            float halfDistance = distance / 2;
            //test 1. not separate it when its subcurve is small.
            if (curveEndXCoord - curveStartXCoord < 1.98 * distance)
            {
                return false;
            }
            //test 2. not separate it at headside or tailside
            if (adjustedXCoord < curveStartXCoord + halfDistance ||
                adjustedXCoord > curveEndXCoord - halfDistance)
                return false;

            int startIndex = (int)Math.Floor((curveStartXCoord - this.m_drawRect.Left) / distance);
            int endIndex = (int)Math.Floor((curveEndXCoord - this.m_drawRect.Left) / distance);

            if (endIndex <= startIndex)
                return false;

            //deal with pos to make sure the two subcurves are disconnected
            if (endIndex - startIndex == 1)
                endIndex++;

            //get proper index
            int currentIndex = (int)Math.Floor((adjustedXCoord - m_drawRect.Left) / distance);

            //If it's not an absolute index, we redefine it.
            if (currentIndex == startIndex)
            {
                currentIndex++;
            }
            else if (currentIndex < endIndex - 1)
            {
                float refX = m_drawRect.Left + currentIndex * distance;
                if (adjustedXCoord - refX >= halfDistance)
                {
                    currentIndex++;
                }
            }

            adjustedXCoord = m_drawRect.Left + currentIndex * distance;
            return true;
        }

        /// <summary>
        /// Endpoints also move the neighbour's shared endpoint so the joint stays connected; a
        /// handle is set directly and the neighbour's handle across the joint is mirrored through
        /// it. Only screen points change, so UpdateParamValues or GetSplineDefinition is needed to
        /// keep the edit. Pass pt through AdjustMovePoint first.
        /// </summary>
        public void SetCurrentControlPoint(PointF pt)
        {
            if (m_curIndex >= 0)
            {
                switch (m_curSelectedType)
                {
                    case ControlPtType.PtStart:
                        m_listSubCurve[m_curIndex].AdjustStartOrEndPoint(pt, true, ref m_drawRect);
                        if (m_curIndex > 0)
                            m_listSubCurve[m_curIndex - 1].AdjustStartOrEndPoint(pt, false, ref m_drawRect);
                        break;
                    case ControlPtType.PtCont1:
                        m_listSubCurve[m_curIndex].ControlPt1 = pt;
                        if (m_curIndex > 0)
                            m_listSubCurve[m_curIndex - 1].AjustFirstOrSecondControlPoint(pt, false, ref m_drawRect);
                        break;
                    case ControlPtType.PtCont2:
                        m_listSubCurve[m_curIndex].ControlPt2 = pt;
                        if (m_curIndex < m_listSubCurve.Count - 1)
                            m_listSubCurve[m_curIndex + 1].AjustFirstOrSecondControlPoint(pt, true, ref m_drawRect);
                        break;
                    case ControlPtType.PtEnd:
                        m_listSubCurve[m_curIndex].AdjustStartOrEndPoint(pt, false, ref m_drawRect);
                        if (m_curIndex < m_listSubCurve.Count - 1)
                            m_listSubCurve[m_curIndex + 1].AdjustStartOrEndPoint(pt, true, ref m_drawRect);
                        break;

                }
            }
        }

        /// <summary>
        /// Clamps Y into the rectangle. End points keep their X, so joints move only vertically;
        /// handles are kept within both the rectangle and the segment's horizontal span.
        /// </summary>
        public void AdjustMovePoint(ref PointF pt)
        {
            if (m_curIndex < 0 || m_curSelectedType == ControlPtType.None)
                return;
            if (pt.Y < m_drawRect.Top)
                pt.Y = m_drawRect.Top;
            if (pt.Y > m_drawRect.Bottom)
                pt.Y = m_drawRect.Bottom;

            BSubCurve curve = m_listSubCurve[m_curIndex];
            if (m_curSelectedType == ControlPtType.PtStart)
            {
                pt.X = curve.StartPt.X;
            }
            else if (m_curSelectedType == ControlPtType.PtEnd)
            {
                pt.X = curve.EndPt.X;
            }
            else
            {
                float fLeft = Math.Max(m_drawRect.Left, curve.StartPt.X);
                float fRight = Math.Min(m_drawRect.Right, curve.EndPt.X);
                if (pt.X < fLeft)
                    pt.X = fLeft;
                if (pt.X > fRight)
                    pt.X = fRight;
            }
        }

        /// <summary>
        /// With bConsiderRangeWidth the samples sit at cell centers. Example: width 100, num 5
        /// gives offsets 10 and points at Left+10, 30, 50, 70, 90; with num 1 only the left offset
        /// of 50 applies, giving the center.
        /// </summary>
        public List<double> GetDiscreteVaules(int num, bool bConsiderRangeWidth)
        {
            if (num < 1)
                return new List<double>();

            float offsetBegin = 0.0f;
            float offsetEnd = 0.0f;

            if (bConsiderRangeWidth)
            {
                offsetBegin = (float)m_drawRect.Width / num / 2;

                if (num > 1)
                {
                    offsetEnd = offsetBegin;
                }
            }

            return GetDiscreteValues(num, offsetBegin, offsetEnd);
        }


        /// <summary>
        /// Offsets outside (0, Width) are ignored. Returns an empty list when there are no
        /// segments, num &lt; 1, or the offsets leave no range. The first and last samples are set
        /// to the bounds exactly rather than summed from gap.
        /// </summary>
        public List<double> GetDiscreteValues(int num, float leftOffset, float rightOffset)
        {
            List<double> retList = new List<double>();
            if (m_listSubCurve.Count == 0 || num < 1)
                return retList;

            float fLeft = m_drawRect.Left, fRight = m_drawRect.Right;
            if (leftOffset > 0 && leftOffset < m_drawRect.Width)
            {
                fLeft += leftOffset;
            }
            if (rightOffset > 0 && rightOffset < m_drawRect.Width)
            {
                fRight -= rightOffset;
            }

            if (fLeft >= fRight)
                return retList;

            float gap = (num == 1) ? 0 : (fRight - fLeft) / (num - 1);
            for (int i = 0; i < num; i++)
            {
                float xCoord = 0;
                if (i == 0)
                {
                    xCoord = fLeft;
                }
                else if (i == num - 1)
                {
                    xCoord = fRight;
                }
                else
                {
                    xCoord = fLeft + gap * i;
                }

                float yCoord = this.GetYCoordFromXCoord(xCoord);
                retList.Add(ConvertToYRealValue(yCoord));
            }


            return retList;
        }

        /// <summary>
        /// Uses the first segment whose X span contains xCoord, so a joint takes the left segment's
        /// value; an X covered by no segment gives screen Y 0.
        /// </summary>
        private float GetYCoordFromXCoord(float xCoord)
        {
            float yCoord = 0.0f;
            foreach (BSubCurve subCurve in m_listSubCurve)
            {
                if (xCoord >= subCurve.StartPt.X && xCoord <= subCurve.EndPt.X)
                {
                    PointF bzierPt = subCurve.GetBezierPointByXCoordinate(xCoord);
                    yCoord = bzierPt.Y;
                    break;
                }
            }

            return yCoord;
        }

        /// <summary>
        /// Linear map from screen Y to real value: Bottom gives the minimum and Top the maximum.
        /// Example: Top 0, Height 360, range -180..180, Y 90 gives -180 + 360*270/360 = 90.
        /// </summary>
        private float ConvertToYRealValue(float yCoord)
        {
            float rRangeLength = m_heightMaxValue - m_heightMinValue;
            float rLenghtCoord = m_drawRect.Height;
            float rBottomCoord = m_drawRect.Bottom;
            return m_heightMinValue + rRangeLength * (rBottomCoord - yCoord) / rLenghtCoord;
        }

        private float GetYRealValueFromXCoord(float xCoord)
        {
            float yCoord = this.GetYCoordFromXCoord(xCoord);
            return this.ConvertToYRealValue(yCoord);
        }

        /// <summary>
        /// Lists (grid index, real value) pairs: index 0 at the left edge, each interior joint that
        /// lies close to a grid point, and the last index at the right edge. Joints away from any
        /// grid point are left out.
        /// </summary>
        public List<Tuple<int, double>> GetAllAvailableEndPointsValues()
        {
            List<Tuple<int, double>> listStandardEndpoints = new List<Tuple<int, double>>();
            if (this.m_listSubCurve.Count == 0 || this._representPointsCount == 0)
                return listStandardEndpoints;

            float step = (float)m_drawRect.Width / (_representPointsCount - 1);
            const float leftOffset = 0;
            float rightOffset = leftOffset;
            float start = m_drawRect.Left + leftOffset;
            float end = m_drawRect.Right - rightOffset;

            listStandardEndpoints.Add(new Tuple<int, double>(0, this.GetYRealValueFromXCoord(start)));

            for (int i = 1; i < m_listSubCurve.Count; i++)
            {
                float targetPointXCoord = m_listSubCurve[i].StartPt.X;
                int index;
                if (this.GetIndexByXCoord(targetPointXCoord, start, end, step, out index))
                {
                    listStandardEndpoints.Add(new Tuple<int, double>(index, this.GetYRealValueFromXCoord(targetPointXCoord)));
                }
            }

            listStandardEndpoints.Add(new Tuple<int, double>(_representPointsCount - 1, this.GetYRealValueFromXCoord(end)));

            return listStandardEndpoints;
        }

        /// <summary>
        /// Accepts X only within a tenth of a step of a grid point, not within 0.9 step of either
        /// end, and only when the step is at least one pixel. Example: step 10, start 0: 40.5 and
        /// 39.5 both give index 4, while 45 gives false.
        /// </summary>
        private bool GetIndexByXCoord(float xcoord, float start, float end, float step, out int index)
        {
            index = -1;
            const float factor = 0.9f;
            bool bFound = false;

            if (step < 1.0f || xcoord < start + step * factor || xcoord > end - step * factor)
                return false;

            int temp = (int)Math.Floor((xcoord - start) / step);
            temp++;
            if (xcoord < (temp - factor) * step + start)
            {
                index = temp - 1;
                bFound = true;
            }
            else if (xcoord > (temp - 1 + factor) * step + start)
            {
                index = temp;
                bFound = true;
            }

            return bFound;
        }
    }
}
