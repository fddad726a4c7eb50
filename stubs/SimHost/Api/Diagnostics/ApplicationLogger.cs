// Stand-in for the simulation host: its diagnostics log; exceptions go to the output log.
using System;

namespace ABB.Robotics.RobotStudio.Diagnostics
{
    public static class ApplicationLogger
    {
        /// <summary>Writes the exception as an error of the given context; <paramref name="showUser"/> marks it for the user.</summary>
        public static void LogException(string context, Exception exception, bool showUser)
        {
            Logger.AddMessage(new LogMessage(context + ": " + exception.Message, string.Empty, exception.ToString(),
                showUser ? LogMessageSeverity.Error : LogMessageSeverity.Warning));
        }
    }
}
