// Stand-in for the simulation host: one message of the output log.
using System;

namespace ABB.Robotics.RobotStudio
{
    public class LogMessage
    {
        public LogMessage(string text) : this(text, string.Empty, null, LogMessageSeverity.Information) { }
        public LogMessage(string text, LogMessageSeverity severity) : this(text, string.Empty, null, severity) { }
        public LogMessage(string text, string category, LogMessageSeverity severity) : this(text, category, null, severity) { }

        public LogMessage(string text, string category, string detailedText, LogMessageSeverity severity)
        {
            Text = text;
            Category = category ?? string.Empty;
            DetailedText = detailedText;
            Severity = severity;
        }

        public string Text { get; }
        public string Category { get; }
        public string DetailedText { get; }
        public LogMessageSeverity Severity { get; }

        public override string ToString()
        {
            string caption = Category;
            if (Category.Length > 0 && Logger.CategoryCaptions.TryGetValue(Category, out string c)) caption = c;
            return Severity + "\t" + (caption.Length > 0 ? caption + "\t" : string.Empty) + Text;
        }
    }
}
