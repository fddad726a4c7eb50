/*
 * Checks a table's shape and values without changing it. The context string sets the depth:
 * "TABLE" stops at the table's structure, "GROUP" stops a group before its attributes, and any
 * other value checks every attribute's text against its declared type.
 */
using System;

namespace TpsView_Calibration
{
    public class VisitorValid : LsVisitor
    {
        public override bool VisitTable(Object obj, CuttingParamTable table)
        {
            if (table == null)
            {
                return false;
            }
            bool success = true;
            // A table fails when its header is missing or either group list is empty, even with
            // the "TABLE" marker.
            if ((table.TableHead == null) || (table.CuttingParamGroups.Count == 0) || (table.PiercingParamGroups.Count == 0))
            {
                success = false;
            }
            else if ((obj as string) != "TABLE")
            {
                /////////////////TableHead////////////////////////
                ParamGroup gp = table.TableHead;
                // A header failure marks the table invalid, but the group lists are still checked;
                // each list stops at its first failing group.
                if (!gp.Accept(obj, this))
                {
                    success = false;
                }
                //////////////////PiercingGroup/////////////////
                foreach (ParamGroup group in table.PiercingParamGroups)
                {
                    if (!group.Accept(obj, this))
                    {
                        success = false;
                        break;
                    }
                }

                ///////////////Cutting Group///////////////////
                foreach (ParamGroup group in table.CuttingParamGroups)
                {
                    if (!group.Accept(obj, this))
                    {
                        success = false;
                        break;
                    }
                }


            }
            return success;
        }
        public override bool VisitGroup(Object obj, ParamGroup group)
        {
            if (group == null)
            {
                return false;
            }
            bool success = true;
            // The table passes its own obj down, so a table visited with any string other than
            // "TABLE" or "GROUP" gets attribute checks here.
            if ((obj as string) != "GROUP")
            {
                foreach (ParamAtt att in group.attList)
                {
                    if (!att.Accept(obj, this))
                    {
                        success = false;
                        break;
                    }
                }
            }
            return success;
        }
        public override bool VisitAtt(Object obj, ParamAtt att)
        {
            if (att == null)
            {
                return false;
            }
            bool success = true;
            try
            {

                if (att._type.ToLower() == "double")
                {
                    Double d = Convert.ToDouble(att._value);
                }
                else if (att._type.ToLower() == "bool")
                {
                    Boolean.Parse(att._value);
                }
                else if (att._type.ToLower() == "int")
                {
                    Int32.Parse(att._value);
                }

            }
            catch (System.Exception)
            {
                FPDebug.WriteToLog((att._name + "=\"" + att._value + "\" is not a valid " + att._type), DebugLevel.General);
                success = false;
            }
            return success;
        }
    }
}
