/*
 * Reads one value out of a RAPID assignment line and returns it as text. ReadRapidItem picks one
 * of the four typed readers by the type name and turns the result back into a string. All four
 * readers tokenize the line the same way and take the first usable token. They differ only in how
 * that token is converted. Conversion errors thrown by the readers reach ReadRapidItem, which
 * writes them to FPDebug's log.
 */
using System;

namespace TpsView_Calibration
{
    /// <summary>
    /// Parses one RAPID assignment line such as "\tCuttingParamGroups{1}.speed := 12.5;".
    /// </summary>
    public static class RapidTool
    {
        /// <summary>
        /// Parse failures are logged and leave value unchanged, so the caller keeps its default.
        /// Unknown types also leave it unchanged.
        /// </summary>
        public static void ReadRapidItem(string line, string type, ref string value)
        {
            try
            {
                // The type name is lowercased before each comparison, so "Double" and "DOUBLE"
                // both match. A null type throws NullReferenceException, which the
                // System.Exception catch below logs.
                if (type.ToLower() == "double")
                {
                    double temp;
                    ReadDoubleFrRapid(line, out temp);
                    // Invariant formatting writes '.' as the decimal separator, which matches the
                    // invariant parse in ReadDoubleFrRapid. For example, 12.5 becomes "12.5" on
                    // any locale.
                    value = temp.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (type.ToLower() == "int")
                {
                    int temp;
                    ReadIntFrRapid(line, out temp);
                    value = temp.ToString();
                }
                else if (type.ToLower() == "bool")
                {
                    bool temp;
                    ReadBooleanFrRapid(line, out temp);
                    // Boolean.ToString gives "True" or "False", not RAPID's upper-case form.
                    value = temp.ToString();
                }
                else if (type.ToLower() == "string")
                {
                    string temp;
                    ReadStringFrRapid(line, out temp);
                    value = temp.ToString();
                }

            }
            catch (ABB.Robotics.GeneralException e)
            {
                // Failures from the ABB robotics library are logged under their own label. Parse
                // errors such as FormatException fall through to the general catch below.
                FPDebug.WriteToLog("GeneralException with ReadRapidItem.ReadRapidItem " + line + " " + e.Message, DebugLevel.General);
            }
            catch (System.Exception e)
            {
                FPDebug.WriteToLog("SystemException with ReadRapidItem.ReadRapidItem " + line + " " + e.Message, DebugLevel.General);
            }
        }
        /// <summary>
        /// The line is split on spaces, quotes, ';', '=' and ':'; the first non-empty token without
        /// "cutting" or "piercing" is parsed. For "\tnumCuttingGroups := 3;" that token is "3". A
        /// target that contains neither word is not skipped, so its own name is parsed and throws.
        /// </summary>
        public static void ReadDoubleFrRapid(string str, out double data)
        {
            data = 0;
            string[] strList = null;
            strList = str.Split(' ', '\"', ';', '=', ':');
            if (strList.Length > 0)
            {
                for (int i = 0; i < strList.Length; i++)
                {
                    if (-1 == strList[i].ToLower().IndexOf("cutting")
                        && (strList[i] != string.Empty)
                        && -1 == strList[i].ToLower().IndexOf("piercing"))
                    {
                        // For "\tCuttingParamGroups{1}.speed := 12.5;" the tokens are the target
                        // (skipped for "cutting"), several empty strings (skipped), then "12.5",
                        // which parses to 12.5. If every token is skipped, data stays 0.
                        data = Double.Parse(strList[i], System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// For strings the quotes are separators, so a value holding a space keeps only its first
        /// word.
        /// </summary>
        public static void ReadStringFrRapid(string str, out string data)
        {
            data = "";
            string[] strList = null;
            strList = str.Split(' ', '\"', ';', '=', ':');
            if (strList.Length > 0)
            {
                for (int i = 0; i < strList.Length; i++)
                {
                    if (-1 == strList[i].ToLower().IndexOf("cutting")
                        && (strList[i] != string.Empty)
                        && -1 == strList[i].ToLower().IndexOf("piercing"))
                    {
                        // The token is returned as it is, with no conversion. If every token is
                        // skipped, the result is the empty string.
                        data = strList[i];
                        break;
                    }
                }
            }
        }
        public static void ReadBooleanFrRapid(string str, out bool data)
        {
            data = false;
            string[] strList = null;
            strList = str.Split(' ', '\"', ';', '=', ':');
            if (strList.Length > 0)
            {
                for (int i = 0; i < strList.Length; i++)
                {
                    if (-1 == strList[i].ToLower().IndexOf("cutting")
                        && (strList[i] != string.Empty)
                        && -1 == strList[i].ToLower().IndexOf("piercing"))
                    {
                        // Boolean.Parse ignores case, so RAPID's TRUE and FALSE both parse. Any
                        // other token, such as "1", throws FormatException.
                        data = Boolean.Parse(strList[i]);
                        break;
                    }
                }
            }
        }
        public static void ReadIntFrRapid(string str, out int data)
        {
            data = 0;
            string[] strList = null;
            strList = str.Split(' ', '\"', ';', '=', ':');
            if (strList.Length > 0)
            {
                for (int i = 0; i < strList.Length; i++)
                {
                    if (-1 == strList[i].ToLower().IndexOf("cutting")
                        && (strList[i] != string.Empty)
                        && -1 == strList[i].ToLower().IndexOf("piercing"))
                    {
                        // Int32.Parse rejects a token like "2.0" with FormatException. If no token
                        // qualifies, data stays 0.
                        data = Int32.Parse(strList[i]);
                        break;
                    }
                }
            }
        }
    }
}
