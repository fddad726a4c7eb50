/*
 * Writes a table as a RAPID module: a header block, then one procedure that assigns the table
 * name, the two group counts and every attribute as group.attribute := value. VisitTable drives
 * the output, VisitGroup writes a comment line and each attribute's group prefix, and VisitAtt
 * finishes each assignment. Index 0 of each group list is not written, which matches
 * VisitorReadRapid keeping the template there.
 */
using System;
using System.IO;

namespace TpsView_Calibration
{
    public class VisitorWriteRapid : LsVisitor
    {
        public override bool VisitTable(Object obj, CuttingParamTable table)
        {
            bool success = true;
            TextWriter writer = null;
            string OldTableName = table.Name;
            try
            {
                // The table is renamed to the file's base name before writing, and the module
                // takes that name; on failure the old name is restored.
                table.Name = Path.GetFileNameWithoutExtension((obj as string));
                FPDebug.WriteToLog("VisitorWriteRapid.VisitTable = " + table.Name, DebugLevel.Debug);
               
                writer = new StreamWriter((obj as string));

                writer.WriteLine("%%%");
                writer.WriteLine("  VERSION:1");
                writer.WriteLine("  LANGUAGE:ENGLISH");
                writer.WriteLine("%%%");
                writer.WriteLine();

                string str = "MODULE " + table.Name;
                writer.WriteLine(str);
                writer.WriteLine();
                writer.WriteLine("LOCAL PROC CopyTableParams(");
                writer.WriteLine("        INOUT string tableName)");
                writer.WriteLine();
                writer.WriteLine("\ttableName := \"{0}\";", table.Name);
                // Index 0 is not written, hence Count - 1: a list of three entries writes 2.
                writer.WriteLine("\tnumCuttingGroups := {0};", (table.CuttingParamGroups.Count - 1));
                writer.WriteLine("\tnumPiercingGroups := {0};", (table.PiercingParamGroups.Count - 1));

                table.TableHead.Accept(writer, this);
                // Of the groups that share a name, only the first from index 1 up is written; for
                // names A, B, A at indices 1 to 3, index 3 is skipped.
                for (int i = 1; i < table.CuttingParamGroups.Count; i++)
                {
                    bool result = true;
                    for (int j = 1; j < i; j++)
                    {
                        if (table.CuttingParamGroups[j].GroupName == table.CuttingParamGroups[i].GroupName)
                        {
                            result = false;
                            break;
                        }
                    }
                    if (result)
                    {
                        table.CuttingParamGroups[i].Accept(writer, this);
                    }
                }
                for (int i = 1; i < table.PiercingParamGroups.Count; i++)
                {
                    bool result = true;
                    for (int j = 1; j < i; j++)
                    {
                        if (table.PiercingParamGroups[j].GroupName == table.PiercingParamGroups[i].GroupName)
                        {
                            result = false;
                            break;
                        }
                    }
                    if (result)
                    {
                        table.PiercingParamGroups[i].Accept(writer, this);
                    }
                }


                writer.WriteLine("  ENDPROC");
                writer.WriteLine();
                writer.WriteLine("ENDMODULE");
                writer.WriteLine();
                writer.Close();
            }
            catch (System.Exception E)
            {
                success = false;
                if (writer != null)
                {
                    writer.Close();
                }
                table.Name = OldTableName;
                FPDebug.WriteToLog("Write File Fail VisitorWriteRapid.VisitTable " + E.Message, DebugLevel.Exception);
            }
            if (writer != null)
            {
                writer.Close();
            }


            return success;
        }

        public override bool VisitGroup(Object obj, ParamGroup group)
        {
            bool success = true;
            // obj must be the TextWriter that VisitTable opened.
            TextWriter writer = (obj as TextWriter);
            writer.WriteLine();
            writer.WriteLine("\t!for {0}", group.GroupName);
            foreach (ParamAtt att in group.attList)
            {
                // The prefix and VisitAtt's output form one line: for group G and a double
                // attribute p with value 1.5, the line is a tab followed by G.p := 1.5;
                writer.Write("\t{0}.", group.GroupName);
                att.Accept(writer, this);
            }
            return success;
        }

        public override bool VisitAtt(Object obj, ParamAtt att)
        {
            bool succese = true;
            TextWriter writer = (obj as TextWriter);

            // Only a type exactly "string", case-sensitive, gets its value quoted; each line ends
            // with an explicit "\n".
            if (att._type == "string")
            {
                writer.Write("{0} := \"{1}\";\n", att._name, att._value);
            }
            else
            {
                writer.Write("{0} := {1};\n", att._name, att._value);
            }
            return succese;
        }
    }
}
