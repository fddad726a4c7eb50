/*
 * Produces the starting cutting parameter table for a controller. BuildInitTable first
 * deserializes the template XML from the controller's LsCuttingParamTables directory. If that
 * yields null, because the file is missing, unreadable or malformed, it builds a fixed default
 * table in code instead. The default has one table head, one cutting group and one piercing group,
 * each a list of typed attributes with default values and units. Its version is derived from the
 * application version.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Windows.Forms;
using ProcessPac.ppSupport;


namespace ProcessPac.InstTemplates
{
    /// <summary>
    /// Builds the initial CuttingParamTable.
    /// </summary>
    public static class Tablebuilder
    {
        /// <summary>
        /// Builds a CuttingParamTable by parsing the file <c>FileName</c> using xml serializer.
        /// </summary>
        /// <param name="FileName">The name of the file to parse.</param>
        /// <returns>A fresh CuttingParamTable.</returns>
        private static CuttingParamTable ReadXmlTemplate(string FileName)
        {
            CuttingParamTable cuttingParamTable = null;
            TextReader textReader = null;
            try
            {
                textReader = new StreamReader(FileName);
                XmlTextReader xmlReader = new XmlTextReader(textReader);
                xmlReader.XmlResolver = null;
                XmlSerializer serializer = new XmlSerializer(typeof(CuttingParamTable));

                // Any exception while opening or deserializing goes to the catch, which logs it
                // and leaves the result null, so the caller falls back to the hard-coded table.
                cuttingParamTable = (CuttingParamTable)serializer.Deserialize(xmlReader);
            }
            catch (Exception e)
            {
                cuttingParamTable = null;
                PPDebug.WriteToLog("SystemException with Tablebuilder.ReadXmlTemplate " + e.Message, DebugLevel.General);
                MainClass.OutputLog( ABB.Robotics.RobotStudio.LogMessageSeverity.Error, ResManager.GetString("BROWSER_POPUPMENU_IMPORT_CUTTING_PARAM_TABLE_FORM"), e.Message);
            }
            finally
            {
                if (textReader != null)
                {
                    // The reader is closed in finally on both success and failure.
                    textReader.Close();
                }
            }

            // Both checks only write to the debug log; the result is returned unchanged either
            // way.
            if (cuttingParamTable == null)
            {
                                PPDebug.WriteToLog("cuttingParamTable == null after Tablebuilder.ReadXmlTemplate " , DebugLevel.General);
            }
			else if( cuttingParamTable.CuttingParamGroups.Count < 1 || cuttingParamTable.PiercingParamGroups.Count < 1)
            {
				PPDebug.WriteToLog("cuttingParamTable.CuttingParamGroups.Count < 1 || cuttingParamTable.PiercingParamGroups.Count < 1  after Tablebuilder.ReadXmlTemplate\nFileName", DebugLevel.General);
            }
            return cuttingParamTable;
        }



        /// <summary>
        /// Builds a hardcoded CuttingParamTable from scratch
        /// </summary>
        /// <returns>A fresh CuttingParamTable.</returns>
        private static CuttingParamTable ReadHardCodeTemplate()
        {
            CuttingParamTable cuttingParamTable = new CuttingParamTable();
            // Set the name of the table to the template file unless it is filled in by other method
			cuttingParamTable.Name = Path.GetFileNameWithoutExtension(ResManager.GetString("LS_CUT_TABLE_TEMPLATE"));
			ApplicationInformation appInfo = AppSettings.Information.Version;
			// The version becomes Major plus the minor digits as a fraction: Major 6 and Minor 13
			// give 13, then 1.3, then 0.13, so the version is 6.13. A Minor of exactly 1 becomes 0.1
			// and gives 6.1.
			cuttingParamTable.version = appInfo.Minor;
			// A Minor of 0 skips the loop and leaves the version equal to Major. A Minor of 10 is
			// divided twice, to 0.1, the same fraction a Minor of 1 gives.
			while( cuttingParamTable.version >= 1.0)
				cuttingParamTable.version /= 10.0;
			cuttingParamTable.version += appInfo.Major;


            // Create the groups

			cuttingParamTable.CuttingParamGroups = new LsArrayList<ParamGroup>();
			// Fresh lists replace whatever the constructor set, so each call yields exactly one
			// group of each kind.
			cuttingParamTable.PiercingParamGroups = new LsArrayList<ParamGroup>();

            // Construct the table head
			ParamGroup tableHead = new ParamGroup("CuttingParamTableHead");
			// Values are kept as strings next to a type name, and VisitorValid parses "double",
			// "int" and "bool" values. A value changed here must still parse as its declared type,
			// or the table fails validation.
			tableHead.attList.Add( new ParamAtt( "double", "CutPower","200","w"	));
			tableHead.attList.Add( new ParamAtt( "double", "FocalLength","5","mm"));
			tableHead.attList.Add( new ParamAtt( "double", "FocalPoint","-0.3","mm" ));
			tableHead.attList.Add( new ParamAtt( "string", "LaserType", "FL1020", "" ));
			tableHead.attList.Add( new ParamAtt( "string", "Material", "AISI316", "" ));
			tableHead.attList.Add( new ParamAtt( "double", "Nozzle", "1", "mm"));
			tableHead.attList.Add( new ParamAtt( "double", "Thickness", "1", "mm" ));
			cuttingParamTable.TableHead = tableHead;


            // Construct the cutting groups

			ParamGroup cuttingItem = new ParamGroup("CuttingParamGroups{0}");
			// The group name keeps the literal "{0}" text; no formatting is applied to it in this
			// method.
			cuttingItem.attList.Add( new ParamAtt( "double", "CutSpeed","50","mm/s"));
			cuttingItem.attList.Add( new ParamAtt( "double", "PowerLevel","100","%"));
			cuttingItem.attList.Add( new ParamAtt( "double", "MinPowerLevel","60","%" ));
			cuttingItem.attList.Add( new ParamAtt( "double", "CriticalSpeed","0" ,"mm/s" ));
			cuttingItem.attList.Add( new ParamAtt( "double", "Acceleration","20", "mm/s*s"));
			cuttingItem.attList.Add( new ParamAtt( "double", "CutProgram","0","" ));
			cuttingItem.attList.Add( new ParamAtt( "double", "Duty_max","100","%" ));
			cuttingItem.attList.Add( new ParamAtt( "double", "Duty_min","100","%" ));
			cuttingItem.attList.Add( new ParamAtt( "int", "GasType","1",""));
			cuttingItem.attList.Add( new ParamAtt( "double", "GasFlow","0","m*m*m/h"));
			cuttingItem.attList.Add( new ParamAtt( "double", "HC_StandOff","1","mm" ));
			// The bool values are written as "FALSE"; bool.Parse in VisitorValid ignores case, so
			// they validate.
			cuttingItem.attList.Add( new ParamAtt( "bool", "HC_LockOn","FALSE",""));
			cuttingItem.attList.Add( new ParamAtt( "double", "HC_CharCurve","1","" ));
			cuttingItem.attList.Add( new ParamAtt( "double", "Kerf", "0", "" ));

			cuttingParamTable.CuttingParamGroups.Add( cuttingItem );

			// Construct the piercing groups
			ParamGroup piercingItem = new ParamGroup("PiercingParamGroups{0}");
			piercingItem.attList.Add( new ParamAtt( "int", "GasType", "1", "" ));
			piercingItem.attList.Add( new ParamAtt( "double", "GasFlow", "0", "m*m*m/h") );
			piercingItem.attList.Add( new ParamAtt( "double", "PurgeTime", "0.1", "s" ) );
			piercingItem.attList.Add( new ParamAtt( "double", "PowerLevel", "100", "%" ) );
			piercingItem.attList.Add( new ParamAtt( "double", "PierceTime", "0.1", "s") );
			piercingItem.attList.Add( new ParamAtt( "double", "CutProgram", "0", "") );
			piercingItem.attList.Add( new ParamAtt( "double", "Duty_max", "100", "%") );
			piercingItem.attList.Add( new ParamAtt( "double", "Duty_min", "100", "%") );
			piercingItem.attList.Add( new ParamAtt( "double", "HC_StandOff", "1.5", "mm") );
			piercingItem.attList.Add( new ParamAtt( "bool", "HC_LockOn", "FALSE","") );

			cuttingParamTable.PiercingParamGroups.Add( piercingItem );

			return cuttingParamTable;
        }

        /// <summary>
        /// Reads the table template of the controller, or builds a hardcoded one if it can't be read.
        /// </summary>
        public static CuttingParamTable BuildInitTable(String strControllerDir)
        {
            // The path joins this controller's LsCuttingParamTables directory from AppSettings and
            // the template file name from resources with a backslash. The same resource also names
            // the hard-coded table.
            CuttingParamTable PhysicalTableTemplate = Tablebuilder.ReadXmlTemplate(AppSettings.GetRSDirectoryToLoadXmlDetails(strControllerDir, "LsCuttingParamTables") + "\\" + ResManager.GetString("LS_CUT_TABLE_TEMPLATE"));

            if (null == PhysicalTableTemplate)
            {
                // Only a null result triggers the fallback; a table read from XML is returned even
                // if its group lists are empty.
                PhysicalTableTemplate=ReadHardCodeTemplate();
            }
			return PhysicalTableTemplate;
		}
    }
}
