// Stand-in for the simulation host: its option store, with the host's defaults for the options the add-in reads.
using System;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio
{
    public static class Options
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>
        {
            // Index into X, Y, Z, -X, -Y, -Z of the tool frame.
            { "RobotStudio/Mechanism.ApproachVector", 2 },
            { "RobotStudio/Mechanism.TravelVector", 0 },
            // Metres.
            { "RobotStudio/Graphics.FrameSize.Current", 0.1 },
            { "RobotStudio/Geometry.AutoPath.MaxGap", 0.0001 },
            { "RobotStudio/Graphics.SelectionPreview", true },
            { "RobotStudio/OutputWindow.ActivateOnError", true },
        };

        /// <summary>The stored value, or null when the option is unknown.</summary>
        public static object GetValue(string category, string name)
        {
            lock (values) return values.TryGetValue(category + "/" + name, out object v) ? v : null;
        }

        public static void SetValue(string category, string name, object value)
        {
            lock (values) values[category + "/" + name] = value;
        }
    }
}
