// Stand-in for the robot controller's PC API: helpers that read and write RAPID literal text.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ABB.Robotics.Controllers.RapidDomain
{
    internal static class RapidLiteral
    {
        /// <summary>Splits "[a,[b,c],"d,e"]" into "a", "[b,c]" and "\"d,e\"".</summary>
        public static List<string> SplitAggregate(string text)
        {
            string s = text == null ? string.Empty : text.Trim();
            if (s.Length < 2 || s[0] != '[' || s[s.Length - 1] != ']')
            {
                throw new RapidDataFormatException("Not an aggregate value: " + text);
            }
            List<string> parts = new List<string>();
            string inner = s.Substring(1, s.Length - 2);
            if (inner.Trim().Length == 0)
            {
                return parts;
            }
            int depth = 0;
            bool inString = false;
            int start = 0;
            for (int i = 0; i < inner.Length; i++)
            {
                char c = inner[i];
                if (c == '"')
                {
                    inString = !inString;
                }
                else if (!inString && c == '[')
                {
                    depth++;
                }
                else if (!inString && c == ']')
                {
                    depth--;
                }
                else if (!inString && depth == 0 && c == ',')
                {
                    parts.Add(inner.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            if (inString || depth != 0)
            {
                throw new RapidDataFormatException("Unbalanced value: " + text);
            }
            parts.Add(inner.Substring(start).Trim());
            return parts;
        }

        public static List<string> SplitAggregate(string text, int count)
        {
            List<string> parts = SplitAggregate(text);
            if (parts.Count != count)
            {
                throw new RapidDataFormatException("Expected " + count + " components: " + text);
            }
            return parts;
        }

        public static double ParseNum(string text)
        {
            double d;
            if (!double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                throw new RapidDataFormatException("Not a number: " + text);
            }
            return d;
        }

        public static float ParseFloat(string text)
        {
            return (float)ParseNum(text);
        }

        public static string FormatNum(double d)
        {
            return d.ToString("R", CultureInfo.InvariantCulture);
        }

        public static string FormatNum(float f)
        {
            return f.ToString("R", CultureInfo.InvariantCulture);
        }

        public static bool ParseBool(string text)
        {
            string t = text.Trim();
            if (string.Equals(t, "TRUE", System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (string.Equals(t, "FALSE", System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            throw new RapidDataFormatException("Not a bool: " + text);
        }

        public static string FormatBool(bool b)
        {
            return b ? "TRUE" : "FALSE";
        }

        /// <summary>Text between quotes with "" read as one quote; unquoted text is taken as it is.</summary>
        public static string Unquote(string text)
        {
            string t = text.Trim();
            if (t.Length >= 2 && t[0] == '"' && t[t.Length - 1] == '"')
            {
                return t.Substring(1, t.Length - 2).Replace("\"\"", "\"");
            }
            return text;
        }

        public static string Quote(string text)
        {
            return "\"" + (text ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        public static string Join(params string[] parts)
        {
            StringBuilder sb = new StringBuilder("[");
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                sb.Append(parts[i]);
            }
            return sb.Append(']').ToString();
        }
    }
}
