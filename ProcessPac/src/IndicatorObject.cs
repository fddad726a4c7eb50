/*
 * Draws and keeps up temporary 3D indicator graphics in a RobotStudio graphics view. These are
 * tool shapes, spheres, axis arrows, reference frames, path arrows, and cut templates (circle,
 * rounded rectangle, slot, rounded hexagon, free 2D point shapes) with their lead-in and lead-out
 * paths. The typed constructor finds the graphics document window and subscribes to its close and
 * dispose events, then draws the shape that matches the type code. The Position, ObjectSize and
 * ShowCrossHair setters redraw by that same code. Every drawn handle sits in one of two arrays,
 * one for the shape and one for the crosshair, and the Remove methods delete these from the
 * control's TemporaryGraphics.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

namespace ProcessPac
{
    /// <summary>
    /// One indicator in the view: its type code, frame, size and colour index, plus the temporary
    /// graphics drawn for them. Graphics stay in the view until Remove is called or the graphics
    /// window closes.
    /// </summary>
    public class IndicatorObject
    {
        /// <summary>
        /// Codes passed as int to the typed constructor. None and Part match no case there, so
        /// nothing is drawn at construction; the static factories use Part and then draw
        /// explicitly.
        /// </summary>
        public enum eType
        {
            None = 0,
            Tool = 1,
            Sphere = 2,
            Face = 3,
            RefFrame = 4,
            SearchVector = 5,
            Part = 6,
            Direction = 7
        }
        /// <summary>
        /// These values are colour indexes: ColorByIndex maps 5 to Blue and 7 to LightGreen, and a
        /// tool's box uses the next index (6 DarkBlue, 8 Green).
        /// </summary>
        public enum eToolColor
        {
            LargeTool = 5,
            SmallTool = 7
        }
        /// <summary>
        /// Set by GetGraphicControl and reset to null when the window closes or the control is
        /// disposed. The Visible and Remove paths skip work while it is null, but the Create
        /// methods draw through it directly, so they need a graphics document window to be open.
        /// </summary>
        private GraphicControl m_GraphicControl;         // GraphicControl
        /// <summary>
        /// Stored as int and compared against eType casts in every switch.
        /// </summary>
        private int _Type;                          // Type
        // Attributes
        private Matrix4 _Position;                  // Position
        private double _ObjSize;                    // Object size
        private bool _ShowCrossHair;                // Cross Hair
        /// <summary>
        /// Index for ColorByIndex. For Face, SearchVector and Direction the constructor and setters
        /// also pass this value as the axis selector (0 = x, 1 = y, anything else = z).
        /// </summary>
        private int _ColorIndex;                    // Color index 
        /// <summary>
        /// Counts successful lookups in GetGraphicControl and is written to the log when the window
        /// closes.
        /// </summary>
        private int counter;                        // Counter

        /// <summary>
        /// Handles of the main shape. Each Create method swaps in a new array whose length fits
        /// that shape, and slots may stay null (skipped segments, unfilled indexes), so every loop
        /// over it checks for null.
        /// </summary>
        private TemporaryGraphic[] m_TempGraphicObjs = new TemporaryGraphic[1];
        /// <summary>
        /// Crosshair handles; CreateSphereCrossHair fills three slots with the x, y and z lines.
        /// </summary>
        private TemporaryGraphic[] m_TempGraphicCrossHair = new TemporaryGraphic[1];
        /// <summary>
        /// Log source name used by w_Closed; the typed constructor overwrites it according to the
        /// type.
        /// </summary>
        private string Name = "IndicatorObject";

        /// <summary>
        /// Leaves the graphic control unset; the template methods fetch the control themselves, so
        /// they can be called on an object built this way.
        /// </summary>
        public IndicatorObject()
        {
        }

        // Constructor
        public IndicatorObject(int Type, bool ShowCrossHair, Matrix4 Position, double ObjSize, int ColorIndex)
        {
            this._Type = Type;
            this._ShowCrossHair = ShowCrossHair;
            this._Position = Position;
            this._ObjSize = ObjSize;
            this._ColorIndex = ColorIndex;
            // The Disposed subscription on the next line needs a non-null result, so a graphics
            // document window must be open when this constructor runs.
            m_GraphicControl = GetGraphicControl();
            // On dispose the field becomes null, so later Remove and Visible calls turn into
            // no-ops instead of touching the control.
            m_GraphicControl.Disposed += m_GraphicControl_Disposed;
            // Picks the initial drawing from the type code; the Create call runs after all fields
            // are set because each one reads _Position, _ObjSize and _ShowCrossHair.
            switch (this._Type)
            {
                case (int)eType.Tool:
                    Name = "Indicator Tool";
                    CreateTool();
                    break;
                case (int)eType.Sphere:
                    Name = "Indicator Sphere";
                    CreateSphere();
                    break;
                case (int)eType.Face:
                    Name = "Indicator Face";
                    CreateArrow(_ColorIndex);
                    break;
                case (int)eType.SearchVector:
                    Name = "Indicator Face";
                    CreateSearchVector(_ColorIndex);
                    break;
                case (int)eType.RefFrame:
                    Name = "Indicator RefFrame";
                    CreateRefFrame();
                    break;
                case (int)eType.Direction:
                    Name = "Indicator Direction";
                    CreateDirection(_ColorIndex);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Walks UIEnvironment.Windows in order and returns the control of the first DocumentWindow
        /// whose control is a GraphicControl. Each successful call adds another Closed handler and
        /// bumps counter, so calling it again on the same object stacks handlers.
        /// </summary>
        private GraphicControl GetGraphicControl()
        {
            foreach (ABB.Robotics.RobotStudio.Environment.Window window in ABB.Robotics.RobotStudio.Environment.UIEnvironment.Windows)
            {
                if (window.Control is GraphicControl && window is DocumentWindow)
                {
                    // Hooking Closed lets w_Closed delete this indicator's graphics when the view
                    // goes away.
                    window.Closed += w_Closed;
                    counter++;
                    return (GraphicControl)window.Control;
                }
            }
            // No graphics document window was found; callers then hold a null control.
            return null;
        }

        /// <summary>
        /// Removes both graphic sets while the control is still referenced, then drops the
        /// reference. The order matters: both Remove methods do nothing once m_GraphicControl is
        /// null.
        /// </summary>
        void w_Closed(object sender, EventArgs e)
        {
            MainClass.OutputLog(Name.ToString(), "Window_Closed: " + counter.ToString(CultureInfo.InvariantCulture));
            RemoveTempGraphic();
            RemoveCrosshair();
            m_GraphicControl = null;
        }
        

        /// <summary>
        /// Setting the frame redraws by type. Tool only moves its three existing graphics, Sphere
        /// is cleared and redrawn, and Face, SearchVector and RefFrame call Create methods that
        /// clear the old shape themselves. For Direction and Part the new frame is stored but the
        /// drawing is left as it is.
        /// </summary>
        public Matrix4 Position
        {
            get
            {
                return _Position;
            }
            set
            {
                _Position = value;
                switch (_Type)
                {
                    case (int)eType.Tool:
                        ModifyToolPosition();
                        break;
                    case (int)eType.Sphere:
                        // CreateSphere does not clear earlier graphics itself, so the old sphere
                        // is removed first.
                        RemoveTempGraphic();
                        CreateSphere();
                        break;
                    case (int)eType.Face:
                        CreateArrow(_ColorIndex);
                        break;
                    case (int)eType.SearchVector:
                        CreateSearchVector(_ColorIndex);
                        break;
                    case (int)eType.RefFrame:
                        CreateRefFrame();
                        break;
                }
            }
        }

        /// <summary>
        /// Write-only: it shows or hides every non-null handle in both arrays, and does nothing
        /// once the control reference is gone.
        /// </summary>
        public bool Visible
        {
            set
            {
                if (m_GraphicControl != null)
                {
                    for (int i = 0; i < m_TempGraphicObjs.Length; i++)
                    {
                        if (m_TempGraphicObjs[i] != null)
                        {
                            m_TempGraphicObjs[i].Visible = value;
                        }
                    }
                    for (int i = 0; i < m_TempGraphicCrossHair.Length; i++)
                    {
                        if (m_TempGraphicCrossHair[i] != null)
                        {
                            m_TempGraphicCrossHair[i].Visible = value;
                        }
                    }
                }
            }
        }

        // Cross Hair
        public bool ShowCrossHair
        {
            get
            {
                return _ShowCrossHair;
            }
            set
            {
                _ShowCrossHair = value;
                // True draws a crosshair sized by type, false removes it. Sphere uses the object
                // size, so the lines reach ±_ObjSize from the centre. Tool, Face and SearchVector
                // get a fixed small crosshair; RefFrame, Direction and Part get none.
                if (_ShowCrossHair)
                {
                    switch (_Type)
                    {
                        case (int)eType.Sphere:
                            CreateSphereCrossHair(_ObjSize);
                            break;
                        case (int)eType.RefFrame:
                            break;
                        case (int)eType.Tool:
                        case (int)eType.Face:
                        case (int)eType.SearchVector:
                            // Each crosshair line runs from -0.003 to +0.003 along its axis, 6 mm
                            // end to end.
                            CreateSphereCrossHair(0.003); // 3mm
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    RemoveCrosshair();
                }
            }
        }

        // Object size
        public double ObjectSize
        {
            get
            {
                return _ObjSize;
            }
            set
            {
                // Unlike the Position setter, Tool is fully rebuilt here, because its part sizes
                // all scale with _ObjSize. Direction and Part store the size without redrawing.
                _ObjSize = value;
                switch (_Type)
                {
                    case (int)eType.Tool:
                        RemoveTempGraphic();
                        CreateTool();
                        break;
                    case (int)eType.Sphere:
                        RemoveTempGraphic();
                        CreateSphere();
                        break;
                    case (int)eType.Face:
                        CreateArrow(_ColorIndex);
                        break;
                    case (int)eType.SearchVector:
                        CreateSearchVector(_ColorIndex);
                        break;
                    case (int)eType.RefFrame:
                        CreateRefFrame();
                        break;
                }
            }
        }

        // Color
        public Color ObjectColor
        {
            get
            {
                // Computed from the index on each read; indexes outside 0 to 10 give yellow.
                return ColorByIndex(_ColorIndex);
            }
        }

        // Remove
        public void Remove()
        {
            // Clears the shape and the crosshair but keeps the control reference and settings, so
            // a later setter call can draw again.
            RemoveTempGraphic();
            RemoveCrosshair();
        }

        /// <summary>
        /// Builds a Part indicator, which draws nothing at construction, then draws one arrow per
        /// pair of consecutive points. The width argument is stored as _ObjSize, and
        /// CreateFromPointLists uses it as the arrow length.
        /// </summary>
        public static IndicatorObject CreateIndicatorFromPointLists(List<CreateForms.facetPoint> pointList, double width, int edgeColorIndex)
        {
            IndicatorObject indicator = new IndicatorObject((int)eType.Part, false, Matrix4.Identity, width, edgeColorIndex);
            indicator.CreateFromPointLists(pointList);
            return indicator;
        }

        /// <summary>
        /// The width is stored as _ObjSize, but CreateFromEdge sizes its arrow from the edge
        /// segment and fixed limits instead.
        /// </summary>
        public static IndicatorObject CreateIndicatorFromEdge(Edge edge, bool reversed, double width, int edgeColorIndex)
        {
            IndicatorObject indicator = new IndicatorObject((int)eType.Part, false, Matrix4.Identity, width, edgeColorIndex);
            indicator.CreateFromEdge(edge, reversed);
            return indicator;
        }

        // Private methods
        // Remove
        private void RemoveTempGraphic()
        {
            // A failing removal is logged and not rethrown; handles at and after the failing slot
            // stay in the array.
            try
            {
                if (m_GraphicControl != null)
                {
                    for (int i = 0; i < m_TempGraphicObjs.Length; i++)
                    {
                        if (m_TempGraphicObjs[i] != null)
                        {
                            m_GraphicControl.TemporaryGraphics.Remove(m_TempGraphicObjs[i]);
                            // Nulling the slot keeps a second call from removing the same graphic
                            // again and lets Visible skip it.
                            m_TempGraphicObjs[i] = null;
                        }
                    }
                }
            }
            catch (Exception)
            {
                MainClass.OutputLog("IndicatorObject", "RemoveTempGraphic catch");
            }
        }
        private void RemoveCrosshair()
        {
            try
            {
                if (m_GraphicControl != null)
                {
                    for (int i = 0; i < m_TempGraphicCrossHair.Length; i++)
                    {
                        if (m_TempGraphicCrossHair[i] != null)
                        {
                            m_GraphicControl.TemporaryGraphics.Remove(m_TempGraphicCrossHair[i]);
                            m_TempGraphicCrossHair[i] = null;
                        }
                    }
                }
            }
            catch (Exception)
            {
                MainClass.OutputLog("IndicatorObject", "RemoveTempGraphic catch");
            }
        }

        // Create
        // create from the program part point lists
        private void CreateFromPointLists(List<CreateForms.facetPoint> pointList)
        {
            // Old handles must be removed before the array is replaced, or they would stay in the
            // view with no reference to remove them.
            RemoveTempGraphic();
            RemoveCrosshair();
            if (pointList == null)
            {
                return;
            }
            // Sized to the point count, but n points give only n-1 segments (slots 0 to n-2), so
            // the last slot stays null; e.g. 4 points fill slots 0, 1 and 2.
            m_TempGraphicObjs = new TemporaryGraphic[pointList.Count];
            // Pairs point i with point i+1; an empty or one-point list draws nothing.
            for (int i = 0; i < pointList.Count - 1; i++)
            {
                Vector3 start = pointList[i].Point;
                Vector3 end = pointList[i + 1].Point;
                // The instruction type of the segment's first point decides its arrow style.
                ObjectLogic.LgTarget.e_InstructionType type = pointList[i].PointType;
                double length = start.Distance(end);
                // Zero-length segments are skipped and leave their slot null.
                if (length > 0)
                {
                    // Size
                    double arrorWidth = 0.005; // 5 mm
                    double arrowLength = _ObjSize;
                    // Width starts at 0.005, becomes half the segment length when the segment is
                    // under 0.01, and is then raised to at least 0.003. Examples: 0.02 keeps
                    // 0.005; 0.008 gives 0.004; 0.004 gives 0.002, raised to 0.003.
                    if (length < 0.01) // shorter than 10 mm
                    {
                        arrorWidth = length / 2;
                    }
                    // Min limit
                    if (arrorWidth <= 0.003) // 3mm
                    {
                        arrorWidth = 0.003; // 3 mm
                    }
                    // Any _ObjSize at or below 2.5 becomes 2.5, so e.g. 0.01 is passed on as 2.5.
                    if (arrowLength <= 2.5) // 2.5 mm
                    {
                        arrowLength = 2.5;
                    }
                    // draw arrow line from end to start
                    Color color = ColorByIndex(_ColorIndex);
                    // special handling
                    if (type == ObjectLogic.LgTarget.e_InstructionType.ProcEnd)
                    {
                        m_TempGraphicObjs[i] = m_GraphicControl.TemporaryGraphics.DrawArrow(end,
                                                                                    start,
                                                                                    arrorWidth / 4,
                                                                                    arrowLength / 4,
                                                                                    color);
                    }
                    else
                    {
                        m_TempGraphicObjs[i] = m_GraphicControl.TemporaryGraphics.DrawArrow(end,
                                                                                    start,
                                                                                    arrorWidth,
                                                                                    arrowLength,
                                                                                    color);
                    }
                }
            }
        }

        // create from a curve edge
        private void CreateFromEdge(Edge edge, bool reversed)
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            if (edge == null)
            {
                return;
            }
            
            // A single slot holds the one direction arrow.
            m_TempGraphicObjs = new TemporaryGraphic[1];
 
            // first segment to direction
            ParameterRange range = new ParameterRange();
            // The arrow covers the first tenth of the edge's parameter range, e.g. 0 to 0.2 for a
            // range of 0 to 2.
            edge.GetParameterRange(out range);
            double startPar = range.Start;
            double endPar = (range.End - range.Start) * 0.1 + range.Start;
            // When reversed, it covers the last tenth running backwards, e.g. 2 to 1.8 for the
            // same range.
            if (reversed == true)
            {
                startPar = range.End;
                endPar = range.End + (range.Start - range.End) * 0.1;
            }
            Vector3 start = edge.GetPointAtParameter(startPar);
            Vector3 end = edge.GetPointAtParameter(endPar);
            double length = start.Distance(end);
            if (length > 0)
            {
                // Size
                double arrorWidth = 0.005; // 5 mm
                double arrowLength = 2.5;
                // Short segments get width = length/2 and arrow length = 5 × width, and the limits
                // below then raise both. For a 6 mm segment: width 0.003 and length 0.015, then
                // raised to 0.005 and 2.5.
                if (length < 0.01) // shorter than 10 mm
                {
                    arrorWidth = length / 2;
                    arrowLength = 5 * arrorWidth;
                }
                // Min limit
                if (arrorWidth <= 0.005) // 5mm
                {
                    arrorWidth = 0.005; // 5 mm
                }
                if (arrowLength <= 2.5) // 2.5 mm
                {
                    arrowLength = 2.5;
                }
                // The points from the edge parameters are mapped from the body's global frame into
                // the identity frame, so the arrow is drawn where the body sits in the station.
                start = start.TransformPoint(edge.Body.Transform.GlobalMatrix, Matrix4.Identity);
                end = end.TransformPoint(edge.Body.Transform.GlobalMatrix, Matrix4.Identity);
                // draw arrow line from end to start
                Color color = ColorByIndex(_ColorIndex);
                m_TempGraphicObjs[0] = m_GraphicControl.TemporaryGraphics.DrawArrow(end,
                                                                            start,
                                                                            arrorWidth,
                                                                            arrowLength,
                                                                            color);
            }
        }

        private void CreateTool()
        {
            Matrix4[] points = new Matrix4[3];
            // Three graphics, each in its own slot: the cone in 0, the cylinder in 1 and the box
            // in 2. ModifyToolPosition relies on this order. Sizes scale with _ObjSize; for 0.1
            // the cone gets 0.0015625 and 0.0125, the cylinder 0.00625 and 0.075, and the box 0.05
            // × 0.0125 × 0.0125. All parts use alpha 150, and the box uses the next colour index.
            // This method does not clear old graphics, so callers other than the constructor
            // remove them first.
            m_TempGraphicObjs = new TemporaryGraphic[3];
            // Frames come from the same helper ModifyToolPosition uses, so a moved tool lines up
            // exactly with a freshly drawn one.
            CalcToolObjPositions(ref _Position, ref points[0], ref points[1], ref points[2]);

            // Cone
            m_TempGraphicObjs[0] = m_GraphicControl.TemporaryGraphics.DrawCone(points[0], _ObjSize / 64, _ObjSize / 8, Color.FromArgb(150, ColorByIndex(_ColorIndex)));
            // Cylinder
            m_TempGraphicObjs[1] = m_GraphicControl.TemporaryGraphics.DrawCylinder(points[1], _ObjSize / 16, _ObjSize - _ObjSize / 4, Color.FromArgb(150, ColorByIndex(_ColorIndex)));
            // Box
            m_TempGraphicObjs[2] = m_GraphicControl.TemporaryGraphics.DrawBox(points[2], new Vector3(_ObjSize / 2, _ObjSize / 8, _ObjSize / 8), Color.FromArgb(150, ColorByIndex(_ColorIndex + 1)));
            // Cross Hair
            if (_ShowCrossHair)
            {
                // The crosshair is drawn after the parts, so it shares the latest _Position.
                CreateSphereCrossHair(0.003); // 3 mm
            }
        }

        /// <summary>
        /// Moves the three existing tool graphics by setting their matrices instead of redrawing
        /// them. Slots 0 to 2 must still hold the handles from CreateTool.
        /// </summary>
        private void ModifyToolPosition()
        {
            Matrix4[] points = new Matrix4[3];
            CalcToolObjPositions(ref _Position, ref points[0], ref points[1], ref points[2]);
            for (int i = 0; i < points.Length; i++)
            {
                m_TempGraphicObjs[i].Matrix = points[i];
            }
            // Cross Hair
            if (_ShowCrossHair)
            {
                // CreateSphereCrossHair removes the old crosshair first, so it follows the tool
                // without stacking.
                CreateSphereCrossHair(0.003); // 3 mm
            }
        }

        /// <summary>
        /// Works out the three part frames from the tool frame. The cone sits _ObjSize/8 back along
        /// local z. The cylinder frame is turned half a turn about x and starts at that same point,
        /// running away from the tip. The box sits a further 3/4 _ObjSize along the cylinder's z,
        /// shifted by -_ObjSize/16 in x and y. For size 0.08: cone and cylinder at 0.01 behind the
        /// origin, box at 0.07.
        /// </summary>
        private void CalcToolObjPositions(ref Matrix4 Position, ref Matrix4 m1, ref Matrix4 m2, ref Matrix4 m3)
        {
            // Cone
            m1 = Position;
            m1.TranslateLocal(0, 0, -_ObjSize / 8);
            // Cylinder
            m2 = Position;
            // Reverse negates the y and z columns while x stays, which is a 180° turn about the
            // frame's x axis.
            m2.y = Reverse(_Position.y);
            m2.z = Reverse(_Position.z);
            // After the flip, local +z points opposite the original z, so this step moves the
            // cylinder to the same point as the cone.
            m2.TranslateLocal(0, 0, _ObjSize / 8);
            // Box
            m3 = m2;
            m3.TranslateLocal(0, 0, _ObjSize - _ObjSize / 4);
            m3.TranslateLocal(0, -_ObjSize / 16, 0);
            m3.TranslateLocal(-_ObjSize / 16, 0, 0);
        }

        /// <summary>
        /// Draws one translucent sphere at the frame origin with size _ObjSize. It does not clear
        /// earlier graphics; both setters remove them first.
        /// </summary>
        private void CreateSphere()
        {
            m_TempGraphicObjs = new TemporaryGraphic[1];
            m_TempGraphicObjs[0] = m_GraphicControl.TemporaryGraphics.DrawSphere(_Position.Translation, _ObjSize, Color.FromArgb(150, ColorByIndex(_ColorIndex)));
            if (_ShowCrossHair)
            {
                CreateSphereCrossHair(_ObjSize);
            }
        }

        // Creates a point lines of denoted axis
        private void CreateSearchVector(int VectorIndex)
        {
            // Draws one arrow of length _ObjSize along the chosen local axis. The origin is passed
            // as the first point and the offset point second, the reverse of the order used in
            // CreateDirection.
            RemoveTempGraphic();
            Matrix4 Start = _Position;
            Matrix4 End = _Position;
            m_TempGraphicObjs = new TemporaryGraphic[1];
            // Axis colour follows x red, y green, z blue; any index other than 0 or 1 falls to z.
            switch (VectorIndex)
            {
                case 0: // X-axis
                    // Tip length is ArrowTipLength(_ObjSize): 0.004, or half the size if smaller,
                    // e.g. 0.003 for a size of 0.006.
                    Start.TranslateLocal(_ObjSize, 0, 0);
                    m_TempGraphicObjs[0] = m_GraphicControl.TemporaryGraphics.DrawArrow(End.Translation,
                                                    Start.Translation,
                                                    ArrowTipLength(_ObjSize), 8, Color.Red);
                    break;
                case 1: // Y-axis
                    Start.TranslateLocal(0, _ObjSize, 0);
                    m_TempGraphicObjs[0] = m_GraphicControl.TemporaryGraphics.DrawArrow(End.Translation,
                                                    Start.Translation,
                                                    ArrowTipLength(_ObjSize), 8, Color.Green);
                    break;
                default: // Z-axis
                    Start.TranslateLocal(0, 0, _ObjSize);
                    m_TempGraphicObjs[0] = m_GraphicControl.TemporaryGraphics.DrawArrow(End.Translation,
                                                    Start.Translation,
                                                    ArrowTipLength(_ObjSize), 8, Color.Blue);
                    break;
            }
            if (_ShowCrossHair)
            {
                CreateSphereCrossHair(0.003); // 3 mm
            }
        }

        // Create Arrow
        private void CreateArrow(int VectorIndex)
        {
            // Draws a double arrow through the frame origin along one local axis. One arrow runs
            // from 8 × _ObjSize ahead to the origin, the other from the origin to 2 × _ObjSize
            // behind. For size 0.01: 0.08 ahead, 0.02 behind, tip 0.004.
            RemoveTempGraphic();
            Matrix4 MidStart = _Position;
            Matrix4 End = _Position;
            Matrix4 Start = _Position;
            m_TempGraphicObjs = new TemporaryGraphic[2];
            // Both segments use a tip computed from the long length, so the tip is capped at 0.004
            // unless 8 × _ObjSize is under 0.008.
            double scalefactor = 8 * _ObjSize;
            switch (VectorIndex)
            {
                case 0: // X-axis
                    End.TranslateLocal(scalefactor, 0, 0);
                    Start.TranslateLocal(-scalefactor / 4, 0, 0);
                    m_TempGraphicObjs[0] = m_GraphicControl.TemporaryGraphics.DrawArrow(End.Translation,
                                                    MidStart.Translation,
                                                    ArrowTipLength(scalefactor), 8, Color.Red);
                    m_TempGraphicObjs[1] = m_GraphicControl.TemporaryGraphics.DrawArrow(MidStart.Translation,
                                                    Start.Translation,
                                                    ArrowTipLength(scalefactor), 8, Color.Red);
                    break;
                case 1: // Y-axis
                    End.TranslateLocal(0, scalefactor, 0);
                    Start.TranslateLocal(0, -scalefactor / 4, 0);
                    m_TempGraphicObjs[0] = m_GraphicControl.TemporaryGraphics.DrawArrow(End.Translation,
                                                    MidStart.Translation,
                                                    ArrowTipLength(scalefactor), 8, Color.Green);
                    m_TempGraphicObjs[1] = m_GraphicControl.TemporaryGraphics.DrawArrow(MidStart.Translation,
                                                    Start.Translation,
                                                    ArrowTipLength(scalefactor), 8, Color.Green);
                    break;
                default: // Z-axis
                    End.TranslateLocal(0, 0, scalefactor);
                    Start.TranslateLocal(0, 0, -scalefactor / 4);
                    m_TempGraphicObjs[0] = m_GraphicControl.TemporaryGraphics.DrawArrow(End.Translation,
                                                    MidStart.Translation,
                                                    ArrowTipLength(scalefactor), 8, Color.Blue);
                    m_TempGraphicObjs[1] = m_GraphicControl.TemporaryGraphics.DrawArrow(MidStart.Translation,
                                                    Start.Translation,
                                                    ArrowTipLength(scalefactor), 8, Color.Blue);
                    break;
            }
            // Unlike Tool and SearchVector, this crosshair scales with _ObjSize.
            if (_ShowCrossHair)
            {
                CreateSphereCrossHair(_ObjSize);
            }
        }

        /// <summary>
        /// Draws one arrow of length _ObjSize along the chosen local axis, with the offset point
        /// passed first and the origin second, and line width 12 instead of 8.
        /// </summary>
        private void CreateDirection(int VectorIndex)
        {
            RemoveTempGraphic();
            Matrix4 Start = _Position;
            Matrix4 End = _Position;
            m_TempGraphicObjs = new TemporaryGraphic[1];
            // Tip length is 0.01, capped at half the arrow, e.g. 0.0075 for a size of 0.015.
            double tipLen = 0.01;
            if (tipLen > _ObjSize / 2)
            {
                tipLen = _ObjSize / 2;
            }
            switch (VectorIndex)
            {
                case 0: // X-axis
                    End.TranslateLocal(_ObjSize, 0, 0);
                    m_TempGraphicObjs[0] = m_GraphicControl.TemporaryGraphics.DrawArrow(End.Translation,
                                                    Start.Translation, tipLen, 12, Color.Red);
                    break;
                case 1: // Y-axis
                    End.TranslateLocal(0, _ObjSize, 0);
                    m_TempGraphicObjs[0] = m_GraphicControl.TemporaryGraphics.DrawArrow(End.Translation,
                                                    Start.Translation, tipLen, 12, Color.Green);
                    break;
                default: // Z-axis
                    End.TranslateLocal(0, 0, _ObjSize);
                    m_TempGraphicObjs[0] = m_GraphicControl.TemporaryGraphics.DrawArrow(End.Translation,
                                                    Start.Translation, tipLen, 12, Color.Blue);
                    break;
            }
            if (_ShowCrossHair)
            {
                CreateSphereCrossHair(0.003); // 3 mm
            }
        }

        /// <summary>
        /// Returns a fixed 0.004 tip, or half the arrow length when that is smaller; e.g. 0.05
        /// gives 0.004, 0.006 gives 0.003, and 0 gives 0.
        /// </summary>
        private static double ArrowTipLength(double ArrowLength)
        {
            double tipLen = 0.004;  
            if (tipLen > ArrowLength / 2)
            {
                tipLen = ArrowLength / 2;
            }
            return tipLen;
        }

        // Create Ref. Frame
        private void CreateRefFrame()
        {
            // Draws three arrows of length _ObjSize along the frame's local x, y and z axes, with
            // no crosshair.
            RemoveTempGraphic();
            m_TempGraphicObjs = new TemporaryGraphic[3];

            // x-axis
            Matrix4 Start = _Position;
            Matrix4 End = _Position;
            // The x axis uses Tomato, the same colour ColorByIndex returns for index 9.
            End.TranslateLocal(_ObjSize, 0, 0);
            m_TempGraphicObjs[0] = m_GraphicControl.TemporaryGraphics.DrawArrow(End.Translation,
                                            Start.Translation, ArrowTipLength(_ObjSize), 8, Color.Tomato);

            // y-axis
            Start = _Position;
            End = _Position;
            End.TranslateLocal(0, _ObjSize, 0);
            // The y tip is computed from half the length, so it can come out shorter than the
            // others; for size 0.006 the x and z tips are 0.003 and the y tip is 0.0015.
            m_TempGraphicObjs[1] = m_GraphicControl.TemporaryGraphics.DrawArrow(End.Translation,
                                            Start.Translation, ArrowTipLength(_ObjSize / 2), 8, Color.Green);

            // z-axis
            Start = _Position;
            End = _Position;
            End.TranslateLocal(0, 0, _ObjSize);
            m_TempGraphicObjs[2] = m_GraphicControl.TemporaryGraphics.DrawArrow(End.Translation,
                                            Start.Translation, ArrowTipLength(_ObjSize), 8, Color.Blue);
        }

        // Create Sphere Cross Hair
        private void CreateSphereCrossHair(double Size)
        {
            // Clears any earlier crosshair first, so repeated calls from setters do not stack
            // lines.
            RemoveCrosshair();
            // Three white lines of width 4 through _Position, each from -Size to +Size along one
            // local axis.
            m_TempGraphicCrossHair = new TemporaryGraphic[3];
            // X-axis
            Matrix4 Positive = _Position;
            Matrix4 Negative = _Position;
            Positive.TranslateLocal(Size, 0, 0);
            Negative.TranslateLocal(-Size, 0, 0);
            m_TempGraphicCrossHair[0] = m_GraphicControl.TemporaryGraphics.DrawLine(Positive.Translation,
                                                   Negative.Translation, 4, Color.White);
            // Y-axis
            Positive = _Position;
            Negative = _Position;
            Positive.TranslateLocal(0, Size, 0);
            Negative.TranslateLocal(0, -Size, 0);
            m_TempGraphicCrossHair[1] = m_GraphicControl.TemporaryGraphics.DrawLine(Positive.Translation,
                                                   Negative.Translation, 4, Color.White);
            // Z-axis
            Positive = _Position;
            Negative = _Position;
            Positive.TranslateLocal(0, 0, Size);
            Negative.TranslateLocal(0, 0, -Size);
            m_TempGraphicCrossHair[2] = m_GraphicControl.TemporaryGraphics.DrawLine(Positive.Translation,
                                                   Negative.Translation, 4, Color.White);
        }

        // create templates
        public void CreateCutHoleTemplate(Matrix4 position, Vector3? xFrame, Vector3? yFrame, double radius, LeadInOutData leadData)
        {
            // With both vectors present and non-zero, the frame is built from x, y and the
            // normalized x × y at the given origin; x and y are used as passed in. Otherwise the
            // given frame is turned half a turn about its own x axis, which flips its y and z.
            if (xFrame != null && yFrame != null && (xFrame != Vector3.ZeroVector && yFrame!= Vector3.ZeroVector))
            {
                Vector3 xVect = xFrame.Value;
                Vector3 zVect = xVect.Cross(yFrame.Value);
                zVect.Normalize();
                position = new Matrix4(xFrame.Value, yFrame.Value, zVect, position.Translation);
            }
            else
            {
                position.Rotate(position.Translation, new Vector3(position.x), Math.PI);
            }
            _Position = position;
            // The control is looked up again on every template call, and each call adds another
            // Disposed and Closed subscription.
            m_GraphicControl = GetGraphicControl();
            m_GraphicControl.Disposed += m_GraphicControl_Disposed;

            RemoveTempGraphic();
            List<TemporaryGraphic> tempGraphicList = new List<TemporaryGraphic>();
            // The hole is a circle of the given radius in the frame's xy plane.
            tempGraphicList.Add(m_GraphicControl.TemporaryGraphics.DrawCircle(position, radius, 2, Color.Yellow));
            // The leads are laid on the circle: a positive radius means the frames are not
            // flipped, and the overlap is capped at a quarter turn (π/2).
            List<TemporaryGraphic> tempGraphicOfLeadInOut = DrawLeadInOut(position, leadData, 2, Color.Yellow, Math.PI / 2, true, radius);
            if (tempGraphicOfLeadInOut.Count > 0)
            {
                tempGraphicList.AddRange(tempGraphicOfLeadInOut);
            }
            m_TempGraphicObjs = tempGraphicList.ToArray();
        }

        public void CreateCutRectangleTemplate(Matrix4 position, Vector3? xFrame, Vector3? yFrame, double x, double y, double radius, LeadInOutData leadData)
        {
            if (xFrame != null && yFrame != null && (xFrame != Vector3.ZeroVector && yFrame != Vector3.ZeroVector))
            {
                Vector3 xVect = xFrame.Value;
                Vector3 zVect = xVect.Cross(yFrame.Value);
                zVect.Normalize();
                position = new Matrix4(xFrame.Value, yFrame.Value, zVect, position.Translation);
            }
            else
            {
                position.Rotate(position.Translation, new Vector3(position.x), Math.PI);
            }
            _Position = position;
            m_GraphicControl = GetGraphicControl();
            m_GraphicControl.Disposed += m_GraphicControl_Disposed;

            RemoveTempGraphic();
            // Rounded rectangle of size x by y, centred on the origin with corner radius radius.
            // Straight edges take slots 0 to 3 and corner arcs slots 4 to 7. Only those eight
            // slots are copied out below, so slot 8 is never used. For x 0.1, y 0.06, radius 0.01,
            // the top edge runs from (-0.04, 0.03) to (0.04, 0.03).
            m_TempGraphicObjs = new TemporaryGraphic[9];
            Matrix4 ma = position;
            // The top edge is shortened by the radius at both ends so the corner arcs can join it.
            ma.TranslateLocal(-x / 2 + radius, y / 2, 0);
            Vector3 startPos = ma.Translation;
            ma.TranslateLocal(x - 2 * radius, 0, 0);
            Vector3 endPos = ma.Translation;
            m_TempGraphicObjs[0] = m_GraphicControl.TemporaryGraphics.DrawLine(startPos, endPos, 2, Color.Yellow);
            ma.TranslateLocal(0, -radius, 0);
            // The top-right arc is centred at (x/2 - r, y/2 - r) and spans 0 to π/2.
            m_TempGraphicObjs[4] = m_GraphicControl.TemporaryGraphics.DrawArc(ma, radius, 0, Math.PI / 2, 2, Color.Yellow);

            ma = position;
            ma.TranslateLocal(-x / 2 + radius, -y / 2, 0);
            startPos = ma.Translation;
            ma.TranslateLocal(x - 2 * radius, 0, 0);
            endPos = ma.Translation;
            m_TempGraphicObjs[1] = m_GraphicControl.TemporaryGraphics.DrawLine(startPos, endPos, 2, Color.Yellow);
            ma.TranslateLocal(0, radius, 0);
            // The bottom-right arc is centred at (x/2 - r, -y/2 + r) and spans -π/2 to 0.
            m_TempGraphicObjs[5] = m_GraphicControl.TemporaryGraphics.DrawArc(ma, radius, -Math.PI / 2, 0, 2, Color.Yellow);

            ma = position;
            ma.TranslateLocal(-x / 2, y / 2 - radius, 0);
            startPos = ma.Translation;
            ma.TranslateLocal(0, -y + 2 * radius, 0);
            endPos = ma.Translation;
            m_TempGraphicObjs[2] = m_GraphicControl.TemporaryGraphics.DrawLine(startPos, endPos, 2, Color.Yellow);
            ma.TranslateLocal(radius, 0, 0);
            // After the left edge the point is at (-x/2, -y/2 + r); moving r in x gives the
            // bottom-left centre, with an arc from π to 3π/2.
            m_TempGraphicObjs[6] = m_GraphicControl.TemporaryGraphics.DrawArc(ma, radius, Math.PI, 3 * Math.PI / 2, 2, Color.Yellow);

            ma = position;
            ma.TranslateLocal(x / 2, y / 2 - radius, 0);
            startPos = ma.Translation;
            ma.TranslateLocal(0, -y + 2 * radius, 0);
            endPos = ma.Translation;
            m_TempGraphicObjs[3] = m_GraphicControl.TemporaryGraphics.DrawLine(startPos, endPos, 2, Color.Yellow);
            ma = position;
            ma.TranslateLocal(-x / 2 + radius, y / 2 - radius, 0);
            // The top-left arc is centred at (-x/2 + r, y/2 - r) and spans π/2 to π.
            m_TempGraphicObjs[7] = m_GraphicControl.TemporaryGraphics.DrawArc(ma, radius, Math.PI / 2, Math.PI, 2, Color.Yellow);

            List<TemporaryGraphic> tempGraphicList = new List<TemporaryGraphic>();
            for (int i = 0; i < 8; i++)
            {
                tempGraphicList.Add(m_TempGraphicObjs[i]);
            }
            // The leads start at the midpoint of the bottom edge. The overlap cap x/2 - r is half
            // that edge's straight part, e.g. 0.04 for the sizes above.
            position.TranslateLocal(0, -y / 2, 0);
            List<TemporaryGraphic> tempGraphicOfLeadInOut = DrawLeadInOut(position, leadData, 2, Color.Yellow, x / 2 - radius, false, 0);
            if (tempGraphicOfLeadInOut.Count > 0)
            {
                tempGraphicList.AddRange(tempGraphicOfLeadInOut);
            }
            m_TempGraphicObjs = tempGraphicList.ToArray();
        }

        public void CreateCutSlotTemplate(Matrix4 position, Vector3? xFrame, Vector3? yFrame, double x, double y, LeadInOutData leadData)
        {
            // A slot of width y has semicircular ends of radius y/2, so its straight edges span x
            // - y. For x 0.1 and y 0.02 they run from -0.04 to 0.04.
            double radius = y / 2;
            if (xFrame != null && yFrame != null && (xFrame != Vector3.ZeroVector && yFrame != Vector3.ZeroVector))
            {
                Vector3 xVect = xFrame.Value;
                Vector3 zVect = xVect.Cross(yFrame.Value);
                zVect.Normalize();
                position = new Matrix4(xFrame.Value, yFrame.Value, zVect, position.Translation);
            }
            else
            {
                position.Rotate(position.Translation, new Vector3(position.x), Math.PI);
            }
            _Position = position;
            m_GraphicControl = GetGraphicControl();
            m_GraphicControl.Disposed += m_GraphicControl_Disposed;

            RemoveTempGraphic();
            List<TemporaryGraphic> tempGraphicList = new List<TemporaryGraphic>();
            // straight lines
            Matrix4 ma = position;
            ma.TranslateLocal(-x / 2 + radius, y / 2, 0);
            Vector3 startPos = ma.Translation;
            ma.TranslateLocal(x - 2 * radius, 0, 0);
            Vector3 endPos = ma.Translation;
            tempGraphicList.Add( m_GraphicControl.TemporaryGraphics.DrawLine(startPos, endPos, 2, Color.Yellow));

            ma = position;
            ma.TranslateLocal(-x / 2 + radius, -y / 2, 0);
            startPos = ma.Translation;
            ma.TranslateLocal(x - 2 * radius, 0, 0);
            endPos = ma.Translation;
            tempGraphicList.Add(m_GraphicControl.TemporaryGraphics.DrawLine(startPos, endPos, 2, Color.Yellow));

            // arcs
            ma = position;
            // The left end is a half circle from π/2 to 3π/2 centred at -(x/2 - r); the right end
            // spans -π/2 to π/2 centred at +(x/2 - r).
            ma.TranslateLocal(-x / 2 + radius, 0, 0);
            tempGraphicList.Add(m_GraphicControl.TemporaryGraphics.DrawArc(ma, radius, Math.PI / 2, 3 * Math.PI / 2, 2, Color.Yellow));

            ma = position;
            ma.TranslateLocal(x / 2 - radius, 0, 0);
            tempGraphicList.Add(m_GraphicControl.TemporaryGraphics.DrawArc(ma, radius, -Math.PI / 2, Math.PI / 2, 2, Color.Yellow));

            // leads
            ma = position;
            // The leads start at the bottom edge midpoint, and the overlap is capped at half the
            // straight length, x/2 - y/2.
            ma.TranslateLocal(0, -radius, 0);
            List<TemporaryGraphic> tempGraphicOfLeadInOut = DrawLeadInOut(ma, leadData, 2, Color.Yellow, x / 2 - y / 2, false, 0);
            if (tempGraphicOfLeadInOut.Count > 0)
            {
                tempGraphicList.AddRange(tempGraphicOfLeadInOut);
            }
            m_TempGraphicObjs = tempGraphicList.ToArray();
        }

        public void CreateCutHexagonTemplate(Matrix4 position, Vector3? xFrame, Vector3? yFrame, double radius, double y, LeadInOutData leadData)
        {
            if (xFrame != null && yFrame != null && (xFrame != Vector3.ZeroVector && yFrame != Vector3.ZeroVector))
            {
                Vector3 xVect = xFrame.Value;
                Vector3 zVect = xVect.Cross(yFrame.Value);
                zVect.Normalize();
                position = new Matrix4(xFrame.Value, yFrame.Value, zVect, position.Translation);
            }
            else
            {
                position.Rotate(position.Translation, new Vector3(position.x), Math.PI);
            }
            _Position = position;
            // y is the distance across flats, so the side is y/(2·cos 30°), which also equals the
            // distance from centre to corner. For y 0.1 the side is about 0.05774.
            double side = y / (2 * Math.Cos(Math.PI / 6));
            // Length cut from each side at a corner so an arc of the given radius fits the 120°
            // interior angle; radius 0.01 gives about 0.005774.
            double trimLength = radius * Math.Tan(Math.PI / 6);
            // Half of the straight part left on each side, e.g. 0.028868 - 0.005774 ≈ 0.023094.
            double halfLine = side / 2 - trimLength;
            // Distance from a corner to its arc centre along the corner bisector, e.g. 0.011547
            // for radius 0.01.
            double lineToCircleCenter = radius / Math.Cos(Math.PI / 6);
            // Distance from the hexagon centre to each corner arc centre, e.g. 0.05774 - 0.011547
            // ≈ 0.04619.
            double initialPosDistance = side - lineToCircleCenter;

            m_GraphicControl = GetGraphicControl();
            m_GraphicControl.Disposed += m_GraphicControl_Disposed;

            RemoveTempGraphic();
            // Twelve graphics are drawn, lines in the even slots and arcs in the odd slots; only
            // slots 0 to 11 are copied out below.
            m_TempGraphicObjs = new TemporaryGraphic[13];

            Matrix4 ma = position;
            ma.TranslateLocal(-halfLine, y / 2, 0);
            Vector3 startPos = ma.Translation;
            ma.TranslateLocal(2 * halfLine, 0, 0);
            Vector3 endPos = ma.Translation;

            // The arc angles stay fixed because each arc frame is itself rotated about the
            // template's z axis to its corner.
            double startAngle = 2 * Math.PI / 3;
            double endAngle = Math.PI / 3;

            // intialize for f(x,y)
            ma = position;
            ma.TranslateLocal(0, initialPosDistance, 0);
            ma.Rotate(position.Translation, new Vector3(position.z), -Math.PI / 6);
            Matrix4 arcPosition = ma;

            // Each pass draws the current side and one corner arc, then turns both side endpoints
            // a sixth of a turn about the centre to get the next side.
            for (int i=0; i<6; i++)
            {
                // vector rotate at each time
                ma = position;
                ma.TranslateLocal(0, initialPosDistance, 0);
                // The first corner uses a 30° turn, and each later pass adds 60°.
                ma.Rotate(position.Translation, new Vector3(position.z), Math.PI / 6 + i * Math.PI / 3);
                arcPosition = ma;

                m_TempGraphicObjs[2 * i] = m_GraphicControl.TemporaryGraphics.DrawLine(startPos, endPos, 2, Color.Yellow);
                m_TempGraphicObjs[2 * i + 1] = m_GraphicControl.TemporaryGraphics.DrawArc(arcPosition, radius, startAngle, endAngle, 2, Color.Yellow);

                ma = position;
                ma.Translation = startPos;
                // Rotating a copy of the frame whose origin is set to the point moves that point
                // around the template centre while keeping it in the plane.
                ma.Rotate(position.Translation, new Vector3(position.z), Math.PI / 3);
                startPos = ma.Translation;

                ma = position;
                ma.Translation = endPos;
                ma.Rotate(position.Translation, new Vector3(position.z), Math.PI / 3);
                endPos = ma.Translation;
            }

            List<TemporaryGraphic> tempGraphicList = new List<TemporaryGraphic>();
            for (int i = 0; i < 12; i++)
            {
                tempGraphicList.Add(m_TempGraphicObjs[i]);
            }
            ma = position;
            ma.TranslateLocal(0, -y / 2, 0);
            // The leads start at the bottom side's midpoint with an overlap cap of y/2 -
            // radius·sin 60°, e.g. 0.05 - 0.00866 ≈ 0.04134.
            List<TemporaryGraphic> tempGraphicOfLeadInOut = DrawLeadInOut(ma, leadData, 2, Color.Yellow, y / 2 - radius * Math.Sin(Math.PI / 3), false, 0);
            if (tempGraphicOfLeadInOut.Count > 0)
            {
                tempGraphicList.AddRange(tempGraphicOfLeadInOut);
            }
            m_TempGraphicObjs = tempGraphicList.ToArray();
        }

        public void Create2DShapeTemplate(Matrix4 position, Vector3? xFrame, Vector3? yFrame, string fileName, LeadInOutData leadData)
        {
            List<Vector3> allPoints=null, entryPointVectY=null;
            List<int> allPointsType=null;
            // Loads points, the entry Y vectors and the per-point type flags from the file; if the
            // load fails, nothing is drawn and the frame is left as it was.
            if (!ppSupport.PpHelper.GetPointDataFromFile(fileName, out allPoints, out entryPointVectY, out allPointsType))
            {
                return;
            }

            Create2DShapeWithPointList(position, xFrame, yFrame, allPoints, allPointsType, entryPointVectY, leadData);
        }

        public void Create2DShapeWithPointList(Matrix4 position, Vector3? xFrame, Vector3? yFrame, List<Vector3> allPoints, List<int> allPointsType, List<Vector3> entryPointVectY, LeadInOutData leadData)
        {
            // Same frame rule as the cut templates, then draws the outline through the points in
            // the frame and adds leads at the first point.
            if (xFrame != null && yFrame != null && (xFrame != Vector3.ZeroVector && yFrame != Vector3.ZeroVector))
            {
                Vector3 xVect = xFrame.Value;
                Vector3 zVect = xVect.Cross(yFrame.Value);
                zVect.Normalize();
                position = new Matrix4(xFrame.Value, yFrame.Value, zVect, position.Translation);
            }
            else
            {
                position.Rotate(position.Translation, new Vector3(position.x), Math.PI);
            }
            _Position = position;
            // With fewer than two points, _Position is still updated but the control lookup and
            // the old-graphic removal are both skipped.
            if (allPoints.Count < 2)
            {
                return;
            }

            m_GraphicControl = GetGraphicControl();
            m_GraphicControl.Disposed += m_GraphicControl_Disposed;

            RemoveTempGraphic();
            List<TemporaryGraphic> tempGraphicList = new List<TemporaryGraphic>();
            // Each point is joined to the one before it, and all points are offset in the template
            // frame before drawing.
            for (int i = 1; i < allPoints.Count; i++)
            {
                if (i < allPoints.Count - 1 && ((allPointsType[i] & (int)eCutPointType.ARC) != 0) && ((allPointsType[i + 1] & (int)eCutPointType.ARC) != 0))
                {
                    DrawPossibleArcTempGraphic(allPoints, i, position, ref tempGraphicList);
                    i++;
                }
                else
                {
                    Matrix4 ma = position;
                    ma.TranslateLocal(allPoints[i - 1]);
                    Vector3 startPos = ma.Translation;
                    ma = position;
                    ma.TranslateLocal(allPoints[i]);
                    Vector3 endPos = ma.Translation;
                    tempGraphicList.Add(m_GraphicControl.TemporaryGraphics.DrawLine(startPos, endPos, 2, Color.Yellow));
                }
            }

            // draw circle when first or last is arc
            Matrix4 arcPosition = position;
            bool isArc = false;
            Vector3 diretionVect = Vector3.ZeroVector;
            Vector3[] verts = new Vector3[3];
            // Picks where the leads attach. Depending on the cut direction and the ARC flag of
            // point 1 or of the last point, the leads run along a straight direction or along an
            // arc through three points. The arc branches read point 2 or point n-3, so they need
            // at least three points.
            if (leadData.IsCutDirectionClockwise()) // start is arc
            {
                if ((allPointsType[1] & (int)eCutPointType.ARC) != 0)
                {
                    diretionVect = allPoints[0] - allPoints[1];
                }
                else
                {
                    isArc = true;
                    verts[0] = allPoints[2];
                    verts[1] = allPoints[1];
                    verts[2] = allPoints[0];
                }
            }
            else if ((allPointsType[allPointsType.Count - 1] & (int)eCutPointType.ARC) != 0) // end is arc
            {
                // The direction runs from the first point toward the second-to-last point.
                diretionVect = allPoints[allPoints.Count - 2] - allPoints[0];
            }
            else
            {
                isArc = true;
                verts[0] = allPoints[0];
                verts[1] = allPoints[allPoints.Count - 2];
                verts[2] = allPoints[allPoints.Count - 3];
            }

            if (isArc)
            {
                for (int i = 0; i < 3; i++)
                {
                    Matrix4 ma = position;
                    ma.TranslateLocal(verts[i]);
                    verts[i] = ma.Translation;
                }
                // The ThreePointCircle outputs start as placeholders; when the call fails, no
                // leads are drawn at all.
                double radius = -1;
                Vector3 center = new Vector3();
                Vector3 xVect = new Vector3();
                if (MathFunctions.ThreePointCircle(verts[0], verts[1], verts[2], ref radius, ref center, ref xVect))
                {
                    Vector3 entryVectX;
                    int startIndex; // leadin:start;leadout:end
                    if (leadData.IsCutDirectionClockwise())
                    {
                        // The entry vector and start vertex are chosen by direction: clockwise
                        // uses entry vector 0 and vertex 2, counterclockwise uses entry vector 1
                        // and vertex 0.
                        entryVectX = entryPointVectY[0];
                        startIndex = 2;
                    }
                    else // counterclockwise
                    {
                        entryVectX = entryPointVectY[1];
                        startIndex = 0;
                    }

                    // The entry vector is stored in the template frame, so it is mapped into world
                    // space to match the transformed vertices.
                    entryVectX = entryVectX.TransformVector(position, Matrix4.Identity); // save in ref. frame so transform
                    // calculate vectX from the center point
                    int directionToCenter = 1; // same as the entry yAxis
                    diretionVect = verts[0] - center;
                    // The angle between the first and last vertex, seen from the centre, becomes
                    // the angle cap for the lead overlap.
                    double angle = diretionVect.Angle(verts[2] - center);
                    Vector3 vect = center - verts[startIndex];
                    vect.Normalize();
                    // When the unit vector from the start vertex to the centre points the same way
                    // as the entry vector, the sign becomes -1.
                    if (vect.Dot(entryVectX) > 0)
                    {
                        directionToCenter = -1;
                    }
                    Vector3 yAxis = vect.Cross(xVect);
                    // A negative radius tells DrawLeadInOut to treat the leads as idle-to-cut and
                    // flip their frames half a turn about x.
                    radius *= directionToCenter;
                    // The arc frame is centred on the circle with y along the vertex-to-centre
                    // direction, so DrawLeadInOut's step of -radius along y lands back on the
                    // start vertex.
                    arcPosition = new Matrix4(yAxis, vect, xVect, center);

                    List<TemporaryGraphic> tempGraphicOfArc = DrawLeadInOut(arcPosition, leadData, 2, Color.Yellow, angle, true, radius);
                    tempGraphicList.AddRange(tempGraphicOfArc);
                }
            }
            else
            {
                double length = diretionVect.Length();
                // The lead frame is placed at the first point's x and y in the template plane; its
                // z is dropped.
                arcPosition.TranslateLocal(allPoints[0].x, allPoints[0].y, 0);
                Vector3 directionPosX = diretionVect;
                directionPosX.Normalize();
                Vector3 vectZ = Vector3.ZVector;
                // Local x is set along the chosen direction and y = Z × x, so the frame stays in
                // the template plane.
                Vector3 directionPosY = vectZ.Cross(directionPosX);
                Matrix4 rotateAxis = new Matrix4(directionPosX, directionPosY, vectZ, Vector3.ZeroVector);
                arcPosition = arcPosition.Multiply(rotateAxis);

                // The overlap is capped by the length of the direction vector.
                List<TemporaryGraphic> tempGraphicOfLine = DrawLeadInOut(arcPosition, leadData, 2, Color.Yellow, length, false, 0);
                tempGraphicList.AddRange(tempGraphicOfLine);
            }
            m_TempGraphicObjs = tempGraphicList.ToArray();
        }

        private void DrawPossibleArcTempGraphic(List<Vector3> pointsList, int index, Matrix4 position, ref List<TemporaryGraphic> tempGraphicList)
        {
            // The three consecutive points around index are offset into world space; index must
            // have a neighbour on each side.
            Vector3[] verts = new Vector3[3];
            for (int i = 0; i < 3; i++)
            {
                Matrix4 ma = position;
                ma.TranslateLocal(pointsList[index + i - 1]);
                verts[i] = ma.Translation;
            }
            double radius = -1;
            Vector3 center = new Vector3();
            Vector3 xVect = new Vector3();
            // If ThreePointCircle finds no circle, the three points are joined by two straight
            // lines instead.
            if (MathFunctions.ThreePointCircle(verts[0], verts[1], verts[2], ref radius, ref center, ref xVect))
            {
                Matrix4 arcPosition = position;
                // The arc frame keeps the template orientation with its origin moved to the circle
                // centre, so all angles are measured in the template plane.
                arcPosition.Translation = center;
                double startAngle = GetPointAngleRelativeXAxis(arcPosition, verts[0]);
                double endAngle = GetPointAngleRelativeXAxis(arcPosition, verts[1]);
                double checkAngle = GetPointAngleRelativeXAxis(arcPosition, verts[2]);
                // for arc direction
                double min = Math.Min(startAngle, checkAngle);
                // The arc runs the short way when the middle point's angle lies between the first
                // and last angles. Otherwise it wraps through 0 and is split in two. E.g. angles
                // 350°, 10°, 30°: 10° is outside 30°–350°, so the arcs run 350°–360° and 0°–30°.
                double max = Math.Max(startAngle, checkAngle);
                if (endAngle > max || endAngle < min)
                {
                    tempGraphicList.Add(m_GraphicControl.TemporaryGraphics.DrawArc(arcPosition, radius, max, Math.PI * 2, 2, Color.Yellow));
                    tempGraphicList.Add(m_GraphicControl.TemporaryGraphics.DrawArc(arcPosition, radius, 0, min, 2, Color.Yellow));
                }
                else
                {
                    // Example: 30°, 60°, 90° gives a single arc from 30° to 90°.
                    tempGraphicList.Add(m_GraphicControl.TemporaryGraphics.DrawArc(arcPosition, radius, startAngle, checkAngle, 2, Color.Yellow));
                }
            }
            else // straight
            {
                tempGraphicList.Add(m_GraphicControl.TemporaryGraphics.DrawLine(verts[0], verts[1], 2, Color.Yellow));
                tempGraphicList.Add(m_GraphicControl.TemporaryGraphics.DrawLine(verts[1], verts[2], 2, Color.Yellow));
            }
        }

        private double GetPointAngleRelativeXAxis(Matrix4 mat, Vector3 point)
        {
            // Returns the point's angle about the frame origin within 0 to 2π, measured from local
            // x toward local y.
            Vector3 vect = point - mat.Translation;
            vect.Normalize();

            // The unit direction is expressed in the frame's own axes before the angle is
            // measured.
            Vector3 localVect = vect.TransformVector(Matrix4.Identity, mat);

            double angle = localVect.Angle(new Vector3(1, 0, 0));
            // The angle to x alone lies in 0 to π, so points with negative local y are mirrored;
            // e.g. local (0, -1, 0) gives π/2 → 3π/2.
            if (localVect.y < 0)
            {
                angle = Math.PI * 2 - angle;
            }

            return angle;
        }

        private List<TemporaryGraphic> DrawLeadInOut(Matrix4 position, LeadInOutData leadData, double width, Color color, double maxLengthOrAngle, bool isCircle, double radius)
        {
            // Returns the graphics for the lead-in and lead-out. When both lead types are None it
            // returns an empty list, which callers add as is.
            List<TemporaryGraphic> nodeGraphics = new List<TemporaryGraphic>();
            bool isLeadInExist = false;
            if (leadData.LeadIn.Type != eLeadType.None)
            {
                isLeadInExist = true;
            }
            bool isLeadOutExist = false;
            if (leadData.LeadOut.Type != eLeadType.None)
            {
                isLeadOutExist = true;
            }
            if (!isLeadInExist && !isLeadOutExist)
            {
                return nodeGraphics;
            }
            eCutDirection direction = leadData.CutDirection;
            bool isIdleToCut = false;
            // For circles a negative radius marks idle-to-cut and is made positive for the
            // geometry that follows.
            if (isCircle && radius < 0)
            {
                isIdleToCut = true;
                radius = -radius;
            }
            if (isLeadOutExist)
            {
                double overlapLength = 0;
                // lead-in initial
                Matrix4 leadInPos = position;
                Matrix4 leadOutPos = position;
                // Clockwise cutting places the lead-out on the negative side (-1) of the lead-in.
                int unit = 1;
                if (leadData.IsCutDirectionClockwise())
                {
                    unit = -1;
                }

                if (isCircle)
                {
                    overlapLength = leadData.Overlap;
                    double deltaAngle;
                    // On a circle the overlap length becomes an angle, capped by the given
                    // maximum. With radius 0.01 and cap π/2: overlap 0.005 gives 0.5 rad, while
                    // 0.03 exceeds 0.0157 and gives π/2.
                    if (Math.Abs(overlapLength) > radius * maxLengthOrAngle)
                    {
                        deltaAngle = maxLengthOrAngle * unit;
                    }
                    else
                    {
                        deltaAngle = overlapLength / radius * unit;
                    }

                    // lead-in moves to the circle, lead-out is rotated and then moved to the circle
                    leadInPos.TranslateLocal(0, -radius, 0);
                    // The lead-out frame is rotated about the centre by the overlap angle before
                    // being moved onto the circle, so it sits that far along the circle past the
                    // lead-in.
                    leadOutPos.Rotate(leadOutPos.Translation, new Vector3(leadOutPos.z), deltaAngle);
                    leadOutPos.TranslateLocal(0, -radius, 0);
                    if (isIdleToCut)
                    {
                        // Idle-to-cut turns both frames half a turn about their own x axis.
                        leadInPos.Rotate(leadInPos.Translation, new Vector3(leadInPos.x), Math.PI);
                        leadOutPos.Rotate(leadOutPos.Translation, new Vector3(leadOutPos.x), Math.PI);
                    }
                }
                else
                {
                    // Along a straight edge the overlap is limited to the cap, e.g. 0.05 with a
                    // cap of 0.04 gives 0.04; clockwise then moves the lead-out by -0.04 along x.
                    overlapLength = Math.Min(leadData.Overlap, maxLengthOrAngle);
                    leadOutPos.TranslateLocal(overlapLength * unit, 0, 0);
                }
                
                // draw
                if (isLeadInExist)
                {
                    nodeGraphics = DrawLeadNode(leadInPos, leadData.LeadIn, direction, false, width, color);
                }
                // The lead-out is appended after any lead-in, so the list order is lead-in first.
                List<TemporaryGraphic> leadOutNodeOutGraphics = DrawLeadNode(leadOutPos, leadData.LeadOut, direction, true, width, color);
                nodeGraphics.AddRange(leadOutNodeOutGraphics);
            }
            else
            {
                if (isCircle)
                {
                    // Without a lead-out, only the single start point on the circle is needed.
                    position.TranslateLocal(0, -radius, 0);
                    if (isIdleToCut)
                    {
                        position.Rotate(position.Translation, new Vector3(position.x), Math.PI);
                    }
                }
                if (isLeadInExist)
                {
                    nodeGraphics = DrawLeadNode(position, leadData.LeadIn, direction, false, width, color);
                }
                else
                {
                    nodeGraphics = DrawLeadNode(position, leadData.LeadOut, direction, true, width, color);
                }
            }
            return nodeGraphics;
        }

        private List<TemporaryGraphic> DrawLeadNode(Matrix4 position, LeadNodeData nodeData, eCutDirection direction, bool isLeadOut, double width, Color color)
        {
            if (isLeadOut)
            {
                // A lead-out is drawn with the direction whose integer value is the negative of
                // the cut direction's.
                direction = (eCutDirection)(-(int)direction);
            }

            List<TemporaryGraphic> tempGraphics = new List<TemporaryGraphic>();
            if (nodeData.Type == eLeadType.Linear)
            {
                double length = nodeData.Distance;
                double newX;
                // A linear lead ends Distance along local y and Distance / tan(Angle) along local
                // x. E.g. Distance 0.01 and Angle π/4 give (0.01, 0.01).
                double tanTheta = Math.Tan(nodeData.Angle);
                // An infinite tangent makes the lead straight along y.
                if (double.IsInfinity(tanTheta))
                {
                    newX = 0;
                }
                else
                {
                    // A near-zero tangent would give an unbounded x offset, so no lead is drawn.
                    if (Math.Abs(tanTheta) < 0.000001)
                    {
                        return tempGraphics;
                    }
                    newX = length / tanTheta;
                }
                // iCW mirrors x, oCW mirrors both, oCCW mirrors y, and iCCW or any other value
                // keeps the offsets. E.g. oCW turns (0.01, 0.01) into (-0.01, -0.01).
                switch (direction)
                {
                    case eCutDirection.iCW:
                        newX = -newX;
                        break;
                    case eCutDirection.oCW:
                        newX = -newX;
                        length = -length;
                        break;
                    case eCutDirection.oCCW:
                        length = -length;
                        break;
                    case eCutDirection.iCCW:
                    default:
                        break;
                }
                Matrix4 endPos = position;
                endPos.TranslateLocal(newX, length, 0);
                tempGraphics.Add(m_GraphicControl.TemporaryGraphics.DrawLine(position.Translation, endPos.Translation, width, color));
            }
            if (nodeData.Type == eLeadType.Arc)
            {
                double length = nodeData.Distance;
                // The lead distance is capped at the circle's diameter, since the arc cannot rise
                // farther than that.
                if (length > 2 * nodeData.Radius)
                {
                    length = 2 * nodeData.Radius;
                }
                // The swept angle makes the arc rise by the lead distance: radius 0.01 and
                // distance 0.01 give acos(0) = π/2, and distance 0.02 gives π.
                double deltaAngle = Math.Acos((nodeData.Radius - length) / nodeData.Radius);
                double startAngle = 0;
                double endAngle = 0;
                bool isCrossPoint = false;
                switch (direction)
                {
                    case eCutDirection.iCW:
                        // Inside directions put the centre +Radius along y, so the lead point lies
                        // at 3π/2, the bottom of the circle.
                        position.TranslateLocal(0, nodeData.Radius, 0);
                        startAngle = Math.PI * 1.5;
                        endAngle = startAngle + deltaAngle;
                        // Angles past 2π wrap. E.g. Radius 0.01 and distance 0.015 give a sweep of
                        // 2π/3 and an end of 13π/6, which wraps to π/6 and is drawn as 3π/2–2π
                        // plus 0–π/6.
                        if (endAngle > Math.PI * 2)
                        {
                            isCrossPoint = true;
                            endAngle -= Math.PI * 2;
                        }
                        break;
                    case eCutDirection.iCCW:
                        position.TranslateLocal(0, nodeData.Radius, 0);
                        startAngle = Math.PI * 1.5;
                        endAngle = startAngle - deltaAngle;
                        break;
                    case eCutDirection.oCW:
                        position.TranslateLocal(0, -nodeData.Radius, 0);
                        startAngle = Math.PI / 2;
                        endAngle = startAngle - deltaAngle;
                        // Outside directions put the centre -Radius along y with the lead point at
                        // π/2. A negative end wraps; e.g. a sweep of 2π/3 gives -π/6 and is drawn
                        // as 11π/6–2π plus 0–π/2.
                        if (endAngle < 0 )
                        {
                            isCrossPoint = true;
                            startAngle = Math.PI * 2 + endAngle;
                            endAngle = Math.PI / 2;
                        }
                        break;
                    case eCutDirection.oCCW:
                        position.TranslateLocal(0, -nodeData.Radius, 0);
                        startAngle = Math.PI / 2;
                        endAngle = startAngle + deltaAngle;
                        break;
                    default:
                        break;
                }
                if (isCrossPoint)
                {
                    tempGraphics.Add(m_GraphicControl.TemporaryGraphics.DrawArc(position, nodeData.Radius, startAngle, Math.PI * 2, width, color));
                    tempGraphics.Add(m_GraphicControl.TemporaryGraphics.DrawArc(position, nodeData.Radius, 0, endAngle, width, color));
                }
                else
                {
                    // Without wrapping, the end angle is passed first and the start angle second.
                    tempGraphics.Add(m_GraphicControl.TemporaryGraphics.DrawArc(position, nodeData.Radius, endAngle, startAngle, width, color));
                }
            }
            return tempGraphics;
        }

        private static Vector4 Reverse(Vector4 v)
        {
            // Negates the x, y and z parts and keeps w.
            return new Vector4(-v.x, -v.y, -v.z, v.w);
        }

        // Color
        private static Color ColorByIndex(int Index)
        {
            // Maps indexes 0 to 10 to fixed colours; 3 and 8 both give Green, and any other index
            // gives Yellow.
            switch (Index)
            {
                case 0: // yellow
                    return Color.Yellow;
                case 1: // tan // brown
                    return Color.Tan;
                case 2: // cyan
                    return Color.Cyan;
                case 3: // green
                    return Color.Green;
                case 4: // yellow-green
                    return Color.YellowGreen;
                case 5: // blue
                    return Color.Blue;
                case 6: // darkblue
                    return Color.DarkBlue;
                case 7: // lightgreen
                    return Color.LightGreen;
                case 8: // green
                    return Color.Green;
                case 9: // red
                    return Color.Tomato;
                case 10: // white
                    return Color.White;
                default: // yellow
                    return Color.Yellow;
            }
        }

        void m_GraphicControl_Disposed(object sender, EventArgs e)
        {
            // Only the reference is cleared; the handle arrays keep their entries, and later
            // Remove calls skip them.
            m_GraphicControl = null;
        }
    }
}
