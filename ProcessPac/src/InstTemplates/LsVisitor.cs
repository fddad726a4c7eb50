/*
 * Moves a cutting parameter table, its groups and their attributes between in-memory models and
 * files, through three visitors that the models' Accept methods call back into. VisitorReadRapid
 * takes a program module path and reads the two group counts. It then builds one group per count
 * from the template group at index 0 and fills each group by rescanning the file, handing matched
 * lines to the attribute. VisitorReadXml walks an XML document from the root elements down to
 * per-attribute nodes, adding only groups whose names are new. VisitorWriteXml serializes
 * whichever model it visits to the given path, first renaming that model after the file.
 */
using System;

namespace ProcessPac.InstTemplates
{
    /// <summary>
    /// Double dispatch: each model's Accept hands itself to one of these, which reads or writes it.
    /// </summary>
    public abstract class LsVisitor
    {
        /// <summary>
        /// What obj holds depends on the visitor and level: a file path for the Rapid reader and
        /// the writer, a path for the XML table read, an XmlNode for XML group and attribute reads,
        /// and a single text line for Rapid attribute reads.
        /// </summary>
        public abstract bool VisitTable(object obj, CuttingParamTable table);
        public abstract bool VisitGroup(object obj, ParamGroup group);
        public abstract bool VisitAtt(object obj, ParamAtt att);
    }

    /// <summary>
    /// Reads a program module text file line by line through substring matching.
    /// </summary>
    public class VisitorReadRapid : LsVisitor
    {
        public override bool VisitTable(object obj, CuttingParamTable table)
        {
            // obj must be the module's path; the table takes the bare file name, e.g.
            // "params/Steel3mm.mod" gives "Steel3mm".
            table.Name = System.IO.Path.GetFileNameWithoutExtension(obj as string);
            int cuttingGroupNum = 0;
            int piercingGroupNum = 0;
            string numCuttingGroups = "numCuttingGroups";
            string numPiercingGroups = "numPiercingGroups";
            bool bReadSuccess = true;
            System.IO.TextReader tr = null;
            try
            {
                tr = new System.IO.StreamReader(obj as string);
                string readLine;
                int findNum = 0;
                // Stops scanning once both group counts have been found; fewer than two matches
                // reads the whole file.
                while ((readLine = tr.ReadLine()) != null && findNum < 2)
                {
                    // Both the counter name and ":=" must be on the line, so a mention without an
                    // assignment is not taken as a count. A number that int.Parse rejects throws
                    // into the catch below, and then no groups are read at all.
                    if (-1 != readLine.IndexOf(numCuttingGroups) && -1 != readLine.IndexOf(":=") )
                    {
                        string cuttingNum = "0";
                        // ReadRapidItem gets the text by reference; the "0" seed is what gets
                        // parsed if the call leaves it unchanged.
                        RapidTool.ReadRapidItem(readLine, "int", ref cuttingNum);
                        cuttingGroupNum = int.Parse(cuttingNum);
                        findNum++;
                    }
                    else if (-1 != readLine.IndexOf(numPiercingGroups) && -1 != readLine.IndexOf(":=") )
                    {
                        string piercingNum = "0";
                        RapidTool.ReadRapidItem(readLine, "int", ref piercingNum);
                        piercingGroupNum = int.Parse(piercingNum);
                        findNum++;
                    }
                }
            }
            catch (System.Exception e)
            {
                // On failure the table keeps the name set above, but the head and group reads
                // below are skipped.
                bReadSuccess = false;
                ProcessPac.ppSupport.PPDebug.WriteToLog("SystemException with VisitorReadRapid.VisitTable "+e.Message, ppSupport.DebugLevel.General);
            }
            finally
            {
                if (tr != null)
                {
                    tr.Close();
                }
            }

            // Only logs the problem. The later loops still index element 0 and throw if either
            // template list is empty.
            if (table.CuttingParamGroups.Count < 1 || table.PiercingParamGroups.Count < 1)
            {
                ProcessPac.ppSupport.PPDebug.WriteToLog("table.CuttingParamGroups.Count < 1 || table.PiercingParamGroups.Count < 1 ", ppSupport.DebugLevel.General);
            }

            if (bReadSuccess)
            {
                // The head is read through this same visitor with the same path before any group
                // is added.
                table.TableHead.Accept(obj, this);
                // Groups are numbered from 1, e.g. "CuttingParamGroups{1}". They are added after
                // the template, so the template stays at index 0 and the count becomes N + 1.
                for (int i = 1; i <= cuttingGroupNum; i++)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder("CuttingParamGroups");
                    sb.Append("{");
                    sb.Append(i);
                    sb.Append("}");
                    // Each new group is built from the template at index 0 under its numbered
                    // name, then reads its own values from the file; a cutting count of 3 yields
                    // "{1}", "{2}" and "{3}".
                    ParamGroup group = new ParamGroup(table.CuttingParamGroups[0], sb.ToString());
                    group.Accept(obj, this);
                    table.CuttingParamGroups.Add(group);
                }
                for (int i = 1; i <= piercingGroupNum; i++)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder("PiercingParamGroups");
                    sb.Append("{");
                    sb.Append(i);
                    sb.Append("}");
                    ParamGroup group = new ParamGroup(table.PiercingParamGroups[0], sb.ToString());
                    group.Accept(obj, this);
                    table.PiercingParamGroups.Add(group);
                }
            }
            // False when the read failed.
            return bReadSuccess;
        }

        /// <summary>
        /// Reopens and rescans the whole file for each group. Any line that contains the group name
        /// and ".name" sets that attribute, and the last match wins.
        /// </summary>
        public override bool VisitGroup(object obj, ParamGroup group)
        {
            bool bReadSuccess = true;
            System.IO.TextReader tr = null;
            try
            {
                // Opening the file once per group means a table with N groups is scanned about N
                // more times after the count pass.
                tr = new System.IO.StreamReader(obj as string);
                string readLine;
                while ((readLine = tr.ReadLine()) != null)
                {
                    string groupName = group.GroupName;
                    // A plain substring test, so "CuttingParamGroups{1}" also matches lines for
                    // "{10}" through "{19}".
                    if (-1 != readLine.IndexOf(groupName))
                    {
                        foreach (ParamAtt att in group.attList)
                        {
                            // The first attribute in attList whose "." plus name appears on the
                            // line takes it, so attList order decides which attribute claims a
                            // line that several names match, e.g. ".speed" also matching
                            // ".speedMax".
                            if (-1 != readLine.IndexOf("." + att._name))
                            {
                                att.Accept(readLine, this);
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception, including one thrown while an attribute parses its line, ends the
                // scan; attributes already set keep their values.
                bReadSuccess = false;
                if (tr != null)
                {
                    tr.Close();
                }
            }
            if (tr != null)
            {
                tr.Close();
            }
            return bReadSuccess;
        }

        public override bool VisitAtt(object obj, ParamAtt att)
        {
            bool bReadSuccess = true;
            // The parsed text goes straight into the attribute's _value field by reference, with
            // the attribute's _type passed along; this always returns true.
            RapidTool.ReadRapidItem(obj as string, att._type, ref att._value);
            return bReadSuccess;
        }
    }

    /// <summary>
    /// Reads a table from XML in the element layout used by the writer.
    /// </summary>
    public class VisitorReadXml : LsVisitor
    {
        public override bool VisitTable(object obj, CuttingParamTable table)
        {
            bool bReadSuccess = true;
            System.Xml.XmlDocument xmlDoc = null;
            try
            {
                xmlDoc = new System.Xml.XmlDocument();
                // With no resolver, external entities and DTDs are not fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(obj as string);
                // A missing element makes the [0] lookup yield null and the following member
                // access throw, which the catch below turns into false while leaving parts already
                // read in place.
                table.Name = xmlDoc.GetElementsByTagName("Name")[0].InnerText;

                System.Xml.XmlNode node = xmlDoc.GetElementsByTagName("TableHead")[0];
                table.TableHead.Accept(node, this);

                System.Xml.XmlNode nodeCt = xmlDoc.GetElementsByTagName("CuttingParamGroups")[0];
                for (int i = 0; i < nodeCt.ChildNodes.Count; i++)
                {
                    System.Xml.XmlNode subNode = nodeCt.ChildNodes[i];
                    // Every child of the group container must carry a GroupName attribute, or the
                    // whole read stops in the catch.
                    string GName = subNode.Attributes.GetNamedItem("GroupName").Value;
                    bool bExist = true;
                    for (int j = 0; j < table.CuttingParamGroups.Count; j++)
                    {
                        // A name already present is skipped. The flag named bExist is true when
                        // the name is absent.
                        if (table.CuttingParamGroups[j].GroupName == GName)
                        {
                            bExist = false;
                            break;
                        }
                    }
                    if (bExist)
                    {
                        // Each new group is built from the template at index 0 under the XML name,
                        // then its node is read into it through VisitGroup.
                        ParamGroup tmpGroup = new ParamGroup(table.CuttingParamGroups[0], GName);
                        tmpGroup.Accept(subNode, this);
                        table.CuttingParamGroups.Add(tmpGroup);
                    }
                }

                System.Xml.XmlNode nodePt = xmlDoc.GetElementsByTagName("PiercingParamGroups")[0];
                for (int i = 0; i < nodePt.ChildNodes.Count; i++)
                {
                    System.Xml.XmlNode subNode = nodePt.ChildNodes[i];
                    string GName = subNode.Attributes.GetNamedItem("GroupName").Value;
                    bool bExist = true;
                    for (int j = 0; j < table.PiercingParamGroups.Count; j++)
                    {
                        if (table.PiercingParamGroups[j].GroupName == GName)
                        {
                            bExist = false;
                            break;
                        }
                    }
                    if (bExist)
                    {
                        // Piercing groups follow the same rule: a name already in the list is
                        // skipped, and the template is the list's first entry.
                        ParamGroup tmpGroup = new ParamGroup(table.PiercingParamGroups[0], GName);
                        tmpGroup.Accept(subNode, this);
                        table.PiercingParamGroups.Add(tmpGroup);
                    }
                }
            }
            catch (Exception e)
            {
                bReadSuccess = false;
                if (xmlDoc != null)
                {
                    xmlDoc = null;
                }
                // Errors go to the trace output here, not to the logs the Rapid reader and the
                // writer use.
                System.Diagnostics.Trace.WriteLine(e.Message);

            }
            if (xmlDoc != null)
            {
                xmlDoc = null;
            }

            return bReadSuccess;
        }

        public override bool VisitGroup(object obj, ParamGroup group)
        {
            // obj is expected to be an XmlNode; a null node, a node without children, or a group
            // without attributes returns false and changes nothing.
            if (obj == null ||
                (obj as System.Xml.XmlNode).HasChildNodes == false ||
                group == null ||
                group.attList == null ||
                group.attList.Count == 0)
            {
                return false;
            }
            // Only the first child, the attribute list, is read.
            System.Xml.XmlNode subNode = (obj as System.Xml.XmlNode).ChildNodes[0];

            if (subNode.HasChildNodes == false)
            {
                return false;
            }

            bool bReadSuccess = true;
            foreach (System.Xml.XmlNode node in subNode.ChildNodes)
            {
                // Each entry must have a _name attribute; entries whose names no attribute in the
                // group has are ignored, and attributes absent from the XML keep their current
                // values.
                string attName = node.Attributes.GetNamedItem("_name").Value;
                for (int i = 0; i < group.attList.Count; i++)
                {
                    if (attName == group.attList[i]._name)
                    {
                        group.attList[i].Accept(node, this);
                        break;
                    }
                }
            }
            return bReadSuccess;
        }

        public override bool VisitAtt(object obj, ParamAtt att)
        {
            bool bReadSuccess = true;
            // The value is taken as raw text; if the _value attribute is missing, GetNamedItem
            // returns null and this line throws.
            att._value = (obj as System.Xml.XmlNode).Attributes.GetNamedItem("_value").Value;
            return bReadSuccess;
        }
    }

    /// <summary>
    /// Serializes the model with XmlSerializer. The file name replaces the object's name in the
    /// output, and the old name is restored only if the write fails.
    /// </summary>
    public class VisitorWriteXml : LsVisitor
    {
        /// <summary>
        /// Shared by all three Visit methods; the serializer is built for the given type, so that
        /// type decides the root element written.
        /// </summary>
        private bool writeXmlFile(string FileName, Type type, object obj)
        {
            bool bWriteSuccess = true;
            System.IO.TextWriter tw = null;
            try
            {
                // StreamWriter overwrites any existing file.
                tw = new System.IO.StreamWriter(FileName);
                System.Xml.Serialization.XmlSerializer xz = new System.Xml.Serialization.XmlSerializer(type);
                xz.Serialize(tw, obj);
                // The writer is closed up to three times on some paths; repeated Close calls on a
                // StreamWriter have no effect.
                tw.Close();
            }
            catch (Exception e)
            {
                bWriteSuccess = false;
                if (tw != null)
                {
                    tw.Close();
                }
                // Failures are reported to the RobotStudio output log under a localized message,
                // and the caller sees false.
                MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, ResManager.GetString("OUTPUT_SAVELSCUTTABLE"), e.Message);
            }
            if (tw != null)
            {
                tw.Close();
            }
            return bWriteSuccess;
        }
        public override bool VisitTable(object obj, CuttingParamTable table)
        {
            bool bWriteSuccess = true;
            string tabName = table.Name;
            // Saving to "out/Steel3mm.xml" stores Name "Steel3mm" in the file, and the table keeps
            // that name in memory once the write succeeds.
            table.Name = System.IO.Path.GetFileNameWithoutExtension(obj as string);
            if (!writeXmlFile(obj as string, typeof(CuttingParamTable), table))
            {
                table.Name = tabName;
                bWriteSuccess = false;
            }
            return bWriteSuccess;
        }

        public override bool VisitGroup(object obj, ParamGroup group)
        {
            bool bWriteSuccess = true;
            string tabName = group.GroupName;
            // The same renaming applies to a group; since the Rapid reader matches lines by
            // GroupName, a successfully saved group is looked up under its new name afterwards.
            group.GroupName = System.IO.Path.GetFileNameWithoutExtension(obj as string);
            if (!writeXmlFile(obj as string, typeof(ParamGroup), group))
            {
                group.GroupName = tabName;
                bWriteSuccess = false;
            }
            return bWriteSuccess;
        }

        public override bool VisitAtt(object obj, ParamAtt att)
        {
            bool bWriteSuccess = true;
            string tabName = att._name;
            // Renaming changes _name, which both readers use to match lines and XML entries, so
            // after a successful save this attribute is found under the file name.
            att._name = System.IO.Path.GetFileNameWithoutExtension(obj as string);
            if (!writeXmlFile(obj as string, typeof(ParamAtt), att))
            {
                att._name = tabName;
            }
            // Returns true even when the write fails.
            return bWriteSuccess;
        }

    }
}
