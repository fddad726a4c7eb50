// Stand-in for the simulation host: the 3D view. It draws nothing in 3D; it keeps its view settings and the temporary graphics.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class GraphicControl : UserControl
    {
        static readonly List<GraphicControl> all = new List<GraphicControl>();
        static GraphicControl active;
        readonly Dictionary<object, bool> visibility = new Dictionary<object, bool>();

        public GraphicControl()
        {
            BackColor = Color.White;
            lock (all) all.Add(this);
            if (active == null) ActiveGraphicControl = this;
            Enter += (s, e) => ActiveGraphicControl = this;
        }

        public static event EventHandler ActiveGraphicControlChanged;

        /// <summary>The 3D view that has the focus (the first one made, until another gets the focus).</summary>
        public static GraphicControl ActiveGraphicControl
        {
            get => active;
            set
            {
                if (active == value) return;
                active = value;
                ActiveGraphicControlChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        public TemporaryGraphicCollection TemporaryGraphics { get; } = new TemporaryGraphicCollection();
        public GraphicPicker Picker { get; } = new GraphicPicker();

        /// <summary>The object shown (a station or a graphic component).</summary>
        public object RootObject { get; set; }

        public double FieldOfView { get; set; } = System.Math.PI / 4;
        public bool PickingEnabled { get; set; } = true;
        public bool ShowButtons { get; set; }
        public bool ShowCoordinateSystem { get; set; } = true;
        public bool ShowUCSGrid { get; set; } = true;
        public bool ShowFloor { get; set; } = true;

        /// <summary>The point the view looks at.</summary>
        public Vector3 ViewCenterPoint { get; private set; }

        /// <summary>
        /// Only the look-at point is kept and animationTime is ignored, whereas the host's view
        /// moves its camera to the point.
        /// </summary>
        public void ViewCenter(Vector3 position, float animationTime) => ViewCenterPoint = position;

        /// <summary>
        /// distance and animationTime are ignored here, so only the look-at point changes.
        /// </summary>
        public void ExaminePoint(Vector3 position, double distance, float animationTime) => ViewCenterPoint = position;

        public void SetObjectVisible(object item, bool visible) => visibility[item] = visible;

        public Bitmap ScreenShot() => ScreenShot(ScreenshotOptions.Default);

        /// <summary>
        /// options are ignored, and the bitmap holds only the control's caption text, not a
        /// rendered 3D scene as in the host's view.
        /// </summary>
        public Bitmap ScreenShot(ScreenshotOptions options) => ScreenShot(Width, Height);

        /// <summary>The view drawn into a bitmap of the given size.</summary>
        public Bitmap ScreenShot(int width, int height)
        {
            var bitmap = new Bitmap(System.Math.Max(1, width), System.Math.Max(1, height));
            DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            return bitmap;
        }

        public static void CopySettings(GraphicControl from, GraphicControl to)
        {
            to.FieldOfView = from.FieldOfView;
            to.ShowButtons = from.ShowButtons;
            to.ShowCoordinateSystem = from.ShowCoordinateSystem;
            to.ShowUCSGrid = from.ShowUCSGrid;
            to.ShowFloor = from.ShowFloor;
            to.ViewCenterPoint = from.ViewCenterPoint;
        }

        /// <summary>Redraws every 3D view.</summary>
        public static void UpdateAll()
        {
            lock (all) all.ForEach(g => g.Invalidate());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string name = RootObject == null ? "(nothing)" : RootObject.ToString();
            TextRenderer.DrawText(e.Graphics, "3D view: " + name, Font, new Point(4, 4), ForeColor);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (all) all.Remove(this);
                if (active == this) ActiveGraphicControl = all.Count > 0 ? all[0] : null;
            }
            base.Dispose(disposing);
        }
    }
}
