/*
 * Builds the initial cutting parameter table. BuildInitTable copies an XML template from the
 * controller's remote directory to the local directory, deserializes it with ReadXmlTemplate, and
 * then deletes the local copy. If that read yields null, it falls back to ReadHardCodeTemplate,
 * which assembles a table in code. Each call builds a new table object, and no state is kept
 * between calls.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using String = System.String;

using ABB.Robotics;

using ABB.Robotics.Controllers;	//Controller, ControllerSafetyStatus
using ABB.Robotics.Controllers.RapidDomain;	//Task, RapidSymbol, RapidSymbolSearchProperties, SymbolType, RapidDomainException, RapidSymbolType
using ABB.Robotics.Controllers.FileSystemDomain;	//FileSystem
using ABB.Robotics.Controllers.MotionDomain;
using ABB.Robotics.Controllers.IOSystemDomain;	//IOSystem

using ABB.Robotics.Tps.Resources;
using ABB.Robotics.Tps.Windows.Forms;
using ABB.Robotics.Tps.Taf;
using ABB.Robotics.Taf.Base;

using ABB.Robotics.GTPU.Windows.Forms;	//Editor


namespace TpsView_Calibration
{
    public static class Tablebuilder
    {
        /// <summary>
        /// read the xml file, which was assumed as template
        /// </summary>
        /// <param name="FileName">the template xml file</param>
        /// <returns>if read template file successfully, return the read file data as CuttingParamTable object; if not successfully, return null</returns>
        private static CuttingParamTable ReadXmlTemplate(String FileName)
        {
            // Stays null until Deserialize returns, so any exception before that point leaves the
            // method returning null.
            CuttingParamTable cuttingParamTable = null;
            TextReader readTable = null;
            try
            {
                readTable = new StreamReader(FileName);

                XmlTextReader xmlReader = new XmlTextReader(readTable);
                // With no resolver, the reader does not fetch external resources such as DTDs or
                // external entities that the template file might reference.
                xmlReader.XmlResolver = null;
                XmlSerializer serializeTable = new XmlSerializer(typeof(CuttingParamTable));

                // Malformed XML or XML that does not match the CuttingParamTable shape makes
                // Deserialize throw, and the general Exception handler below catches it.
                cuttingParamTable = (CuttingParamTable)serializeTable.Deserialize(xmlReader);
            }
            catch (ABB.Robotics.GeneralException e1)
            {
                if (cuttingParamTable != null)
                {
                    cuttingParamTable = null;
                }

                FPDebug.WriteToLog("GeneralException with Tablebuilder.ReadXmlTemplate " + e1.Message, DebugLevel.General);
                // The owner passed is null, so the message is not tied to a particular form; after
                // showing it the method carries on and returns null.
                GRM.ShowExceptionMsg(null, "Tablebuilder.ReadXmlTemplate" + e1.Message);
            }
            catch (Exception e2)
            {
                if (cuttingParamTable != null)
                {
                    cuttingParamTable = null;
                }

                FPDebug.WriteToLog("SystemException with Tablebuilder.ReadXmlTemplate " + e2.Message, DebugLevel.General);
                GRM.ShowExceptionMsg(null, "Tablebuilder.ReadXmlTemplate \n" + e2.Message);
            }
            finally
            {
                // Closing the underlying TextReader releases the file handle whether or not
                // deserialization succeeded. BuildInitTable relies on this when it deletes the
                // same file right after this call.
                if (readTable != null)
                {
                    readTable.Close();
                }
            }

            // These checks only log. A table whose cutting or piercing group list is empty is
            // still returned, and BuildInitTable keeps it instead of switching to the hard-coded
            // table.
            if (cuttingParamTable == null)
            {
                FPDebug.WriteToLog("cuttingParamTable == null after Tablebuilder.ReadXmlTemplate ", DebugLevel.General);
            }
            else if (cuttingParamTable.CuttingParamGroups.Count < 1 || cuttingParamTable.PiercingParamGroups.Count < 1)
            {
                FPDebug.WriteToLog("cuttingParamTable.CuttingParamGroups.Count < 1 || cuttingParamTable.PiercingParamGroups.Count < 1  after Tablebuilder.ReadXmlTemplate\nFileName", DebugLevel.General);
            }

            return cuttingParamTable;
        }

        /// <summary>
        /// Since Reading Template file from controller file is failure, here, write a hard code for cutting param table
        /// </summary>
        /// <returns></returns>
        private static CuttingParamTable ReadHardCodeTemplate()
        {
            // The table name is the template file name from the resources with its extension
            // stripped, so a template named Table.xml would give Table.
            CuttingParamTable cuttingParamTable = new CuttingParamTable();
            cuttingParamTable.Name = Path.GetFileNameWithoutExtension(GRM.TpsRM.GetString("XML_FILE_TABLE_TEMPLATE"));
            cuttingParamTable.CuttingParamGroups = new LsArrayList<ParamGroup>();
            cuttingParamTable.PiercingParamGroups = new LsArrayList<ParamGroup>();

            #region CuttingParamTableHead
            // Each ParamAtt takes a type name, an attribute name, a default value and a unit, all
            // as strings. Booleans are therefore written as the text "FALSE", and unitless
            // attributes get an empty unit.
            ParamGroup tableHead = new ParamGroup("CuttingParamTableHead");
            tableHead.attList.Add(new ParamAtt("double", "CutPower", "2000", "w"));
            tableHead.attList.Add(new ParamAtt("double", "FocalLength", "5", "mm"));
            tableHead.attList.Add(new ParamAtt("double", "FocalPoint", "-0.5", "mm"));
            tableHead.attList.Add(new ParamAtt("string", "LaserType", "FL1020", ""));
            tableHead.attList.Add(new ParamAtt("string", "Material", "AISI316", ""));
            tableHead.attList.Add(new ParamAtt("double", "Nozzle", "2", "mm"));
            tableHead.attList.Add(new ParamAtt("double", "Thickness", "2", "mm"));
            cuttingParamTable.TableHead = tableHead;
            #endregion

            #region CuttingParamGroups
            ParamGroup cuttingParamGroup = new ParamGroup("CuttingParamGroups{0}");
            cuttingParamGroup.attList.Add(new ParamAtt("double", "Acceleration", "2", "mm/s*s"));
            cuttingParamGroup.attList.Add(new ParamAtt("double", "CriticalSpeed", "67", "mm/s"));
            cuttingParamGroup.attList.Add(new ParamAtt("double", "CutSpeed", "83", "mm/s"));
            cuttingParamGroup.attList.Add(new ParamAtt("double", "Delay", "0.2", "s"));
            cuttingParamGroup.attList.Add(new ParamAtt("double", "Duty_max", "100", "%"));
            cuttingParamGroup.attList.Add(new ParamAtt("double", "Duty_min", "95", "%"));
            cuttingParamGroup.attList.Add(new ParamAtt("double", "GasFlow", "12", "m*m*m/h"));
            cuttingParamGroup.attList.Add(new ParamAtt("int", "GasType", "1", ""));
            cuttingParamGroup.attList.Add(new ParamAtt("double", "StandOff", "0.7", "mm"));
            cuttingParamGroup.attList.Add(new ParamAtt("bool", "IsPulse", "FALSE", ""));
            cuttingParamGroup.attList.Add(new ParamAtt("double", "MinCutPower", "95", "%"));
            cuttingParamGroup.attList.Add(new ParamAtt("double", "PowerLevel", "100", "%"));
            cuttingParamGroup.attList.Add(new ParamAtt("double", "CutProgram", "10", ""));
            cuttingParamGroup.attList.Add(new ParamAtt("double", "HC_CharCurve", "0", ""));
            cuttingParamGroup.attList.Add(new ParamAtt("bool", "HC_LockOn", "FALSE", ""));
            cuttingParamGroup.attList.Add(new ParamAtt("double", "Kerf", "0", ""));
            // Exactly one cutting group is added, so the hard-coded table passes the "at least one
            // group" condition that ReadXmlTemplate logs against.
            cuttingParamTable.CuttingParamGroups.Add(cuttingParamGroup);
            #endregion

            #region PiercingParamGroups
            ParamGroup piercingParamGroups = new ParamGroup("PiercingParamGroups{0}");
            piercingParamGroups.attList.Add(new ParamAtt("double", "PurgeTime", "0.2", "s"));
            piercingParamGroups.attList.Add(new ParamAtt("double", "GasFlow", "2", "m*m*m/h"));
            piercingParamGroups.attList.Add(new ParamAtt("int", "GasType", "1", ""));
            piercingParamGroups.attList.Add(new ParamAtt("bool", "HC_LockOn", "FALSE", ""));
            piercingParamGroups.attList.Add(new ParamAtt("double", "StandOff", "5", "mm"));
            piercingParamGroups.attList.Add(new ParamAtt("double", "PierceTime", "0.2", "s"));
            piercingParamGroups.attList.Add(new ParamAtt("double", "PowerLevel", "100", "%"));
            piercingParamGroups.attList.Add(new ParamAtt("double", "CutProgram", "20", ""));
            piercingParamGroups.attList.Add(new ParamAtt("bool", "IsPulse", "FALSE", ""));
            piercingParamGroups.attList.Add(new ParamAtt("double", "Duty_max", "100", "%"));
            piercingParamGroups.attList.Add(new ParamAtt("double", "Duty_min", "95", "%"));
            // Exactly one piercing group is added, matching the single cutting group above.
            cuttingParamTable.PiercingParamGroups.Add(piercingParamGroups);
            #endregion

            return cuttingParamTable;
        }


        /// <summary>
        /// build initial table if no preset
        /// </summary>
        /// <param name="strControllerDir"></param>
        /// <returns></returns>
        public static CuttingParamTable BuildInitTable(String strControllerDir)
        {
            // Controller paths are joined with '/' and built from resource strings: the template
            // directory sits under the remote directory and the template file sits inside it.
            String srcDir = SDKWrapper.FileSystem.RemoteDirectory + '/' + GRM.TpsRM.GetString("DIR_XML_FILE_TABLE_TEMPLATE");
            String sourceFile = srcDir + '/' + GRM.TpsRM.GetString("XML_FILE_TABLE_TEMPLATE");
            // The local copy keeps the template's file name, so repeated calls overwrite and then
            // delete the same local path.
            String targetFile = SDKWrapper.FileSystem.LocalDirectory + '/' + GRM.TpsRM.GetString("XML_FILE_TABLE_TEMPLATE");
            // The copy result is not checked. If the copy fails, ReadXmlTemplate cannot open
            // targetFile, logs and shows the error, and returns null, which triggers the
            // hard-coded fallback below.
            FileSysHandle.CopyHomeFileToTemp(sourceFile, targetFile);

            CuttingParamTable customerTable = ReadXmlTemplate(targetFile);
            // The local copy is removed after reading whether the read succeeded or failed, so the
            // file only exists in the local directory for the length of this call.
            if (File.Exists(targetFile))
            {
                File.Delete(targetFile);
            }

            // The fallback applies only when ReadXmlTemplate returns null. A template that was
            // read but has empty group lists is passed through unchanged.
            if (customerTable == null)
            {
                customerTable = ReadHardCodeTemplate();
            }

            return customerTable;
        }
    }
}
