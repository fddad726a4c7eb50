/*
 * Holds one cutting parameter table: a header group plus lists of cutting and piercing parameter
 * groups, all deep copies rather than shared objects. Loading and saving go through visitors:
 * Accept passes a context object and the table to a visitor, which then walks the groups and their
 * attributes, and the file extension picks the reader or writer. A table built with a controller
 * directory first copies the template from Tablebuilder.BuildInitTable; a .mod read then appends
 * the file's groups after the template entries.
 */
using System;
using System.IO;
using ABB.Robotics.Tps.Windows.Forms;
using System.Windows.Forms;
using System.Xml.Serialization;
namespace TpsView_Calibration
{
    public class CuttingParamTable : ICloneable
    {
        public string Name;
        public double version;
        /// <summary>
        /// Starts as an empty group named "TableHead"; the constructors that copy a template or
        /// another table replace it with a clone.
        /// </summary>
        public ParamGroup TableHead = new ParamGroup("TableHead");
        public LsArrayList<ParamGroup> CuttingParamGroups = new LsArrayList<ParamGroup>();
        public LsArrayList<ParamGroup> PiercingParamGroups = new LsArrayList<ParamGroup>();
        private string _strControllerDir;
        /// <summary>
        /// Clones every group of the freshly built template, so later edits to this table never
        /// reach the template. Groups are appended, so the lists must still be empty when this
        /// runs.
        /// </summary>
        private void initialTable()
        {
            CuttingParamTable tag = Tablebuilder.BuildInitTable(_strControllerDir);
            Name = tag.Name;
            version = tag.version;
            TableHead = tag.TableHead.Clone() as ParamGroup;
            foreach (ParamGroup gp in tag.CuttingParamGroups)
            {
                CuttingParamGroups.Add(gp.Clone() as ParamGroup);
            }
            foreach (ParamGroup gp in tag.PiercingParamGroups)
            {
                PiercingParamGroups.Add(gp.Clone() as ParamGroup);
            }
        }

        public CuttingParamTable()
        {
        }
        public CuttingParamTable(string strControllerDir)
        {
            _strControllerDir = strControllerDir;
            initialTable();
        }
        /// <summary>
        /// An empty NewName keeps the old name, and each group is cloned, not shared. The
        /// controller directory is not carried over.
        /// </summary>
        public CuttingParamTable(CuttingParamTable oldTable, string NewName)
        {
            if (NewName == string.Empty)
            {
                Name = oldTable.Name;
            }
            else
            {
                Name = NewName;
            }
            this.version = oldTable.version;
            TableHead = oldTable.TableHead.Clone() as ParamGroup;
            foreach (ParamGroup gp in oldTable.CuttingParamGroups)
            {
                CuttingParamGroups.Add(gp.Clone() as ParamGroup);
            }
            foreach (ParamGroup gp in oldTable.PiercingParamGroups)
            {
                PiercingParamGroups.Add(gp.Clone() as ParamGroup);
            }
        }

        /// <summary>
        /// Always starts from the template and reads the file only for a .mod extension, compared
        /// case-insensitively, so "T1.MOD" is read. A .xml file sets no visitor, and the table
        /// keeps only the template content. Any other extension shows an error and also keeps only
        /// the template. Exceptions are reported and swallowed, so the caller always gets an
        /// object.
        /// </summary>
        public CuttingParamTable(string strControllerDir, string FileName)
        {
            try
            {
                _strControllerDir = strControllerDir;
                initialTable();
                LsVisitor visitor = null;
                if (Path.GetExtension(FileName).ToLower() != ".xml")
                {
                    if (Path.GetExtension(FileName).ToLower() == ".mod")
                    {
                        visitor = new VisitorReadRapid();
                    }
                    else
                    {
                        string message = FileName + " is not a valid table file name.\nPlease Input a valid file name.";
                        GTPUMessageBox.Show(null, null, message, new object[] { "File Name Error", null });
                        FPDebug.WriteToLog(FileName + " is not a valid table file name.\nPlease Input a valid file name.", DebugLevel.FunctionCheck);
                    }
                }
                if (visitor != null)
                {
                    Accept(FileName, visitor);
                }
            }
            catch (ABB.Robotics.GeneralException e)
            {
                FPDebug.WriteToLog("tables.tables" + e.Message, DebugLevel.General);
                GRM.ShowExceptionMsg(null, "tables.tables" + e.Message);
            }
            catch (System.Exception e)
            {
                FPDebug.WriteToLog("tables.tables" + e.Message, DebugLevel.General);
                GRM.ShowExceptionMsg(null, "tables.tables" + e.Message);
            }
        }

        /// <summary>
        /// obj is the visitor's context: a file path for readers and writers, or a marker string
        /// such as "TABLE" for VisitorValid.
        /// </summary>
        public bool Accept(Object obj, LsVisitor visitor)
        {
            return visitor.VisitTable(obj, this);
        }
        /// <summary>
        /// Picks the writer by extension, case-insensitively; other extensions leave visitor null
        /// and nothing is written. The writer renames the table to the file's base name.
        /// </summary>
        public void Save(string FileName)
        {
            FPDebug.WriteToLog("tables.Save " + FileName, DebugLevel.General);
            LsVisitor visitor = null;
            if (Path.GetExtension(FileName).ToLower() == ".xml")
            {
                visitor = new VisitorWriteXml();
            }
            else if (Path.GetExtension(FileName).ToLower() == ".mod")
            {
                visitor = new VisitorWriteRapid();
            }

            if (visitor != null)
            {
                Accept(FileName, visitor);
            }
        }
        public CuttingParamTable Copy(string NewName)
        {
            CuttingParamTable newTable = new CuttingParamTable(this, NewName);
            return newTable;
        }
        /// <summary>
        /// Same deep copy as Copy with an empty name, so the clone keeps Name.
        /// </summary>
        public object Clone()
        {
            return new CuttingParamTable(this, string.Empty);
        }
    }
}
