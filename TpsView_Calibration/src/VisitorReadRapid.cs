/*
 * Reads a table back from a RAPID .mod file in the layout VisitorWriteRapid writes. VisitTable
 * takes the group counts from the "numCuttingGroups" and "numPiercingGroups" assignments. It then
 * fills the header group and, for each count, a clone of the template group at index 0. VisitGroup
 * rereads the file for each group, and VisitAtt parses one line into an attribute's value. A table
 * with 3 cutting and 2 piercing groups therefore opens the file seven times.
 */
using System;
using System.Text;
using System.IO;

namespace TpsView_Calibration
{
    public class VisitorReadRapid : LsVisitor
    {
        public override bool VisitTable(Object obj, CuttingParamTable table)
        {
            // The table takes the file's base name: "T1.mod" gives "T1".
            table.Name = Path.GetFileNameWithoutExtension((obj as string));
            int CuttingNum = 0, PiercingNum = 0;
            string strCutting = "numCuttingGroups", strPiercing = "numPiercingGroups";
            bool success = true;
            TextReader reader = null;
            try
            {
                reader = new StreamReader((obj as string));

                int BrakTag = 0;
                string line;
                // Stops once both counts are found; BrakTag counts the two matches.
                while ((line = reader.ReadLine()) != null && BrakTag < 2)  //read the table from file
                {
                    if ((-1 != line.IndexOf(strCutting)) && (-1 != line.IndexOf(":=")))
                    {
                        // Starts at "0" and is passed by ref, so Parse sees "0" when ReadRapidItem
                        // leaves it unchanged.
                        string value = "0";
                        RapidTool.ReadRapidItem(line, "int", ref value);
                        CuttingNum = Int32.Parse(value);

                        BrakTag++;
                    }
                    else if ((-1 != line.IndexOf(strPiercing)) && (-1 != line.IndexOf(":=")))
                    {
                        string value = "0";
                        RapidTool.ReadRapidItem(line, "int", ref value);
                        PiercingNum = Int32.Parse(value);
                        BrakTag++;
                    }
                }
            }
            catch (ABB.Robotics.GeneralException e)
            {
                success = false;
                FPDebug.WriteToLog("GeneralException with VisitorReadRapid.VisitTable " + e.Message, DebugLevel.General);
                GRM.ShowExceptionMsg(null, "VisitorReadRapid.VisitTable " + e.Message);
            }
            catch (System.Exception E)
            {
                success = false;
                FPDebug.WriteToLog("SystemException with VisitorReadRapid.VisitTable " + E.Message, DebugLevel.General);
                GRM.ShowExceptionMsg(null, "VisitorReadRapid.VisitTable " + E.Message);
            }
            finally     // important!!! release the resource.
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            // This is only logged and reading goes on; the loops below clone element 0 of each
            // list as the template for every group they read.
            if ((table.CuttingParamGroups.Count < 1) || (table.PiercingParamGroups.Count < 1))
            {
                FPDebug.WriteToLog("table.CuttingParamGroups.Count < 1 || table.PiercingParamGroups.Count < 1 ", DebugLevel.General);
            }


            // Groups are appended after the template entries. With numCuttingGroups := 2 and one
            // template entry, CuttingParamGroups ends with three entries: the template,
            // "CuttingParamGroups{1}" and "CuttingParamGroups{2}". These names match the prefixes
            // VisitorWriteRapid writes.
            if (success)
            {
                table.TableHead.Accept(obj, this);

                for (int i = 1; i <= CuttingNum; i++)
                {
                    StringBuilder str = new StringBuilder("CuttingParamGroups");
                    str.Append("{");
                    str.Append(i);
                    str.Append("}");
                    ParamGroup groupTemp = new ParamGroup(table.CuttingParamGroups[0], str.ToString());
                    groupTemp.Accept(obj, this);
                    table.CuttingParamGroups.Add(groupTemp);
                }
                for (int i = 1; i <= PiercingNum; i++)
                {
                    StringBuilder str = new StringBuilder("PiercingParamGroups");
                    str.Append("{");
                    str.Append(i);
                    str.Append("}");
                    ParamGroup groupTemp = new ParamGroup(table.PiercingParamGroups[0], str.ToString());
                    groupTemp.Accept(obj, this);
                    table.PiercingParamGroups.Add(groupTemp);
                }
            }

            // Returns true whichever path is taken; read errors are reported through the log and
            // the message box.
            return true;
        }
        public override bool VisitGroup(Object obj, ParamGroup group)
        {
            bool success = true;
            TextReader reader = null;
            try
            {
                reader = new StreamReader((obj as string));

                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Any line containing the group name counts as an attribute line of that
                    // group.
                    string rule = group.GroupName;
                    if (-1 != line.IndexOf(rule))
                    {
                        // The first attribute in list order whose name occurs in the line takes
                        // the value, so when one attribute name contains another, list order
                        // decides which one is set.
                        foreach (ParamAtt att in group.attList)
                        {
                            if (-1 != line.IndexOf(att._name))
                            {
                                att.Accept(line, this);
                                break;
                            }
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                success = false;
                if (reader != null)
                {
                    reader.Close();
                }

            }
            if (reader != null)
            {
                reader.Close();
            }

            return success;
        }
        public override bool VisitAtt(Object obj, ParamAtt att)
        {
            bool succese = true;
            // Parses the line by the attribute's type and writes the result straight into _value
            // through ref.
            RapidTool.ReadRapidItem((obj as string), att._type, ref att._value);
            return succese;
        }

    }
}
