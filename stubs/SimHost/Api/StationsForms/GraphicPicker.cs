// Stand-in for the simulation host: picking in the 3D view. The host program or a test raises the picks.
using System;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class GraphicPicker
    {
        public static event GraphicPickEventHandler GraphicPickPreview;
        public static event GraphicPickEventHandler GraphicPick;
        public static event EventHandler<GraphicHoverEventArgs> GraphicHover;

        public SelectionModes SelectionMode { get; set; } = SelectionModes.Part;
        public SnapMode SnapMode { get; set; } = SnapMode.None;
        public bool SelectionPreview { get; set; } = true;

        /// <summary>A pick of <paramref name="pickedObject"/> at <paramref name="position"/>: the preview, then the pick.</summary>
        public static void Pick(object pickedObject, Vector3 position)
        {
            var e = new GraphicPickEventArgs(pickedObject, position);
            GraphicPickPreview?.Invoke(GraphicControl.ActiveGraphicControl, e);
            GraphicPick?.Invoke(GraphicControl.ActiveGraphicControl, e);
        }

        /// <summary>The pointer rests on <paramref name="hoverObject"/>.</summary>
        public static void Hover(object hoverObject) =>
            GraphicHover?.Invoke(GraphicControl.ActiveGraphicControl, new GraphicHoverEventArgs(hoverObject));
    }
}
