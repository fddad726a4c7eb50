/*
 * Writes a cutting parameter table as a RAPID module file. VisitTable writes the module header and
 * one local procedure. It then passes the same TextWriter to the head and to each group through
 * Accept, and each group passes it on to its attributes. The output is a series of assignment
 * lines inside CopyTableParams, taking the module name and values directly from the table.
 * VisitTable expects obj to be a file path, while VisitGroup and VisitAtt expect a TextWriter.
 */
using System.Windows.Forms;
using System.IO;
using ProcessPac.ppSupport;


namespace ProcessPac.InstTemplates
{
    /// <summary>
	/// Write a CuttingParamTable as RAPID code
    /// </summary>
    public class VisitorWriteRapid : LsVisitor
    {
        /// <summary>
        /// Writes the table as a RAPID module to the given file.
        /// </summary>
        /// <param name="obj">name of file to write as RAPID</param>
        /// <param name="table">the table to write</param>
        /// <returns>false if writing failed</returns>
        public override bool VisitTable(object obj, CuttingParamTable table)
        {
            bool valid = true;
            TextWriter tw = null;
			// The old name is saved so it can be put back if writing fails; on success the table
			// keeps the name taken from the file name.
			string tableName = table.Name;
            try
            {
                // Example: obj "Steel1.mod" renames the table to Steel1, which becomes both the
                // module name and the tableName value written below.
                table.Name = Path.GetFileNameWithoutExtension( obj as string );
                tw = new StreamWriter(obj as string);
                tw.WriteLine("%%%");
                tw.WriteLine("  VERSION:1");
                tw.WriteLine( "  LANGUAGE:ENGLISH" );
                tw.WriteLine("%%%");
                tw.WriteLine();


                string head = @"MODULE " + table.Name;
                tw.WriteLine(head);
                tw.WriteLine();


                string procHead = @"LOCAL PROC CopyTableParams(" ;
                string proclocalTableHead=@"        INOUT string tableName)";
				tw.WriteLine(procHead);
				tw.WriteLine(proclocalTableHead);
                tw.WriteLine();

                tw.WriteLine("\ttableName := \"{0}\";", table.Name  );
                // The counts written are one less than the list sizes, which matches the loops
                // below: they start at index 1 and never write group 0.
                tw.WriteLine("\tnumCuttingGroups := {0};",(table.CuttingParamGroups.Count - 1));
                tw.WriteLine("\tnumPiercingGroups := {0};",(table.PiercingParamGroups.Count-1) );
                table.TableHead.Accept(tw, this);
                for (int i=1; i<table.CuttingParamGroups.Count; i++)
                {
                    bool uniq = true;
                    // A group whose name already appeared at an earlier index, counting from 1, is
                    // skipped, so each name is written once. Example: cutting groups named A, B,
                    // B, C write B and C, while numCuttingGroups is 3.
                    for (int j = 1; j < i; j++)
                    {
                        if (table.CuttingParamGroups[j].GroupName == table.CuttingParamGroups[i].GroupName)
                        {
                            uniq = false;
                            break;
                        }
                    }
                    if (uniq)
                        table.CuttingParamGroups[i].Accept(tw, this);
                }
                for (int i = 1; i < table.PiercingParamGroups.Count; i++)
                {
                    bool uniq = true;
                    for (int j = 1; j < i; j++)
                    {
                        if (table.PiercingParamGroups[j].GroupName == table.PiercingParamGroups[i].GroupName)
                        {
                            uniq = false;
                            break;
                        }
                    }
                    if (uniq)
                        table.PiercingParamGroups[i].Accept(tw, this);
                }


                tw.WriteLine("  ENDPROC");
                tw.WriteLine();
                tw.WriteLine("ENDMODULE");
                tw.WriteLine();
                tw.Close();


            }
            catch
            {
                // Any exception while writing returns false, and lines already written before the
                // failure stay in the file.
                valid = false;
                if( tw != null )
                    tw.Close();
				table.Name = tableName;
            }

            if( tw != null )
                tw.Close();
            return valid;
        }




        /// <summary>
        /// Writes the attributes of a group.
        /// </summary>
        /// <param name="obj">the TextWriter to write to</param>
        /// <param name="group">the group to write</param>
        /// <returns>always true</returns>
        public override bool VisitGroup(object obj, ParamGroup group)
        {
            bool valid = true;
            TextWriter tw;
            tw = obj as TextWriter;
            tw.WriteLine();
            tw.WriteLine("\t!for {0}", group.GroupName);
            foreach (ParamAtt att in group.attList)
            {
                // Each attribute line is prefixed with the group name and a dot, giving lines such
                // as "\tG.X := 5;".
                tw.Write("\t{0}.", group.GroupName);
                att.Accept(tw, this);
            }
            return valid;
        }




        /// <summary>
        /// Writes a single attribute assignment.
        /// </summary>
        /// <param name="obj">the TextWriter to write to</param>
        /// <param name="att">the attribute to write</param>
        /// <returns>always true</returns>
        public override bool VisitAtt(object obj, ParamAtt att)
        {
            bool valid = true;
            TextWriter tw;
            tw = obj as TextWriter;
            // Only a type of exactly "string" gets quotes. Every other type, including a
            // differently cased "String", is written as the raw value text.
            if (att._type == "string")
            {
                tw.Write("{0} := \"{1}\";\n", att._name, att._value );
            }
            else
            {
                tw.Write("{0} := {1};\n", att._name, att._value);
            }
            return valid;
        }
    }
}
