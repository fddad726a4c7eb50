/*
 * Saves a table, group or attribute on its own as an XML file using XmlSerializer. Before writing,
 * each visit sets the object's name field to the file's base name, and it restores the old name
 * only if the write fails. The context object must be the target path.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace TpsView_Calibration
{
    public class VisitorWriteXml : LsVisitor
    {
        /// <summary>
        /// Opens the file, serializes obj as the given type, and returns false on any exception
        /// instead of throwing.
        /// </summary>
        bool writeXmlFile(string FileName, Type type, object obj)
        {
            bool success = true;
            TextWriter writer = null;
            try
            {
                writer = new StreamWriter(FileName);
                XmlSerializer Serializer = new XmlSerializer(type);
                Serializer.Serialize(writer, obj);
                writer.Close();
            }
            catch (System.Exception)
            {
                success = false;
                if (writer != null)
                {
                    writer.Close();
                }
            }
            if (writer != null)
            {
                writer.Close();
            }
            return success;
        }
        public override bool VisitTable(Object obj, CuttingParamTable table)
        {
            bool success = true;
            string name = table.Name;
            // With "T1.xml", the saved table's Name becomes "T1" and keeps that value after a
            // successful save.
            table.Name = Path.GetFileNameWithoutExtension((obj as string));
            if (!writeXmlFile(obj as string, typeof(CuttingParamTable), table))
            {
                table.Name = name;
                success = false;
            }
            return success;
        }

        public override bool VisitGroup(Object obj, ParamGroup group)
        {
            bool success = true;
            string name = group.GroupName;
            group.GroupName = Path.GetFileNameWithoutExtension((obj as string));
            if (!writeXmlFile(obj as string, typeof(ParamGroup), group))
            {
                group.GroupName = name;
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Returns false when writing fails.
        /// </summary>
        public override bool VisitAtt(Object obj, ParamAtt att)
        {
            bool success = true;
            string name = att._name;
            att._name = Path.GetFileNameWithoutExtension((obj as string));
            if (!writeXmlFile(obj as string, typeof(ParamAtt), att))
            {
                att._name = name;
                success = false;
            }
            return success;
        }
    }
}
