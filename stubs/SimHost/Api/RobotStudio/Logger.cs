// Stand-in for the simulation host: the output log that the host program shows in its output pane.
using System;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio
{
    public static class Logger
    {
        static readonly List<LogMessage> messages = new List<LogMessage>();

        /// <summary>Category id to caption, as shown in the output pane.</summary>
        public static Dictionary<string, string> CategoryCaptions { get; } = new Dictionary<string, string>();

        /// <summary>All messages written so far, oldest first.</summary>
        public static IList<LogMessage> Messages => messages.AsReadOnly();

        /// <summary>Raised after a message was added; the host's output pane listens.</summary>
        public static event EventHandler<LogMessage> MessageAdded;

        public static void AddMessage(LogMessage message)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));
            lock (messages) messages.Add(message);
            MessageAdded?.Invoke(null, message);
        }
    }
}
