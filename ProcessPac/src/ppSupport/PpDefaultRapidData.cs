/*
 * Reads the default generic data descriptions from an XML file and always returns an object. An
 * empty name, a missing file or a failed read leaves the empty default list, and only a failed
 * read logs a warning.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using ProcessPac.ObjectLogic;

namespace ProcessPac.ppSupport
{
    /// <summary>
    /// The default generic data descriptions, read from the product's data folder (a
    /// PpGenericDataDescriptions XML file). A missing or unreadable file gives an empty list.
    /// </summary>
    public class PpDefaultRapidData
    {
        public PpGenericDataDescriptions GenericRapidDatas = new PpGenericDataDescriptions();

        public static PpDefaultRapidData Load(string FileName)
        {
            PpDefaultRapidData Data = new PpDefaultRapidData();
            if (string.IsNullOrEmpty(FileName))
            {
                return Data;
            }
            // A rooted name is used as given; any other name is appended to the data folder path
            // by plain string concatenation.
            string FullName = Path.IsPathRooted(FileName) ? FileName : AppSettings.cProductAppDataDirectory + FileName;
            try
            {
                // A missing file is not an error and logs nothing.
                if (File.Exists(FullName))
                {
                    using (StreamReader Reader = new StreamReader(FullName))
                    {
                        Data.GenericRapidDatas = (PpGenericDataDescriptions)new XmlSerializer(typeof(PpGenericDataDescriptions)).Deserialize(Reader);
                    }
                }
            }
            catch (Exception ex)
            {
                // The list is only replaced after a successful deserialization, so a failure keeps
                // the empty default.
                MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Warning, FullName + ":", ex.Message);
            }
            return Data;
        }
    }
}
