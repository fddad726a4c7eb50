using ProcessPac.ppSupport;


namespace ProcessPac.InstTemplates
{
    /// <summary>
	/// Checks that a CuttingParamTable holds values matching their declared types.
    /// </summary>
    public class VisitorValid : LsVisitor
    {
        /// <summary>
        /// Validates the table head and all groups of the table.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        public override bool VisitTable(object obj, CuttingParamTable table)
        {
			if (table == null)
				return false;
			bool valid = true;
			// check that the table isn't totally empty
			if( table.TableHead == null  || table.CuttingParamGroups.Count == 0 || table.PiercingParamGroups.Count == 0 )
				valid = false;

			// used when reading an XML file to check the "name" : (skip it here for speed)
			else if( obj as string != "TABLE" )
			{
				if (table.TableHead.Accept(obj, this) == false)
					valid = false;
				foreach( ParamGroup group in table.PiercingParamGroups)
				{
					// Stops at the first bad group; the head result is still kept in valid.
					if (group.Accept(obj, this) == false)
					{
						valid = false;
						break;
					}
				}
				foreach( ParamGroup group in table.CuttingParamGroups)
				{
					if (group.Accept(obj, this) == false)
					{
						valid = false;
						break;
					}
				}
			}
			return valid;
        }
        /// <summary>
        /// Validates all attributes of the group.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public override bool VisitGroup(object obj, ParamGroup group)
        {
			if (group == null)
				return false;
			bool valid = true;
			// used when reading an XML file to check the "name" : (skip it here for speed)
			if( obj as string != "GROUP" )
			{
				foreach( ParamAtt att in group.attList )
				{
					if (att.Accept(obj, this) == false)
					{
						valid = false;
						break;
					}
				}
			}
			return valid;
        }



        /// <summary>
        /// Checks that the value of the attribute can be parsed as its type.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="att"></param>
        /// <returns></returns>
        public override bool VisitAtt(object obj, ParamAtt att)
        {
			if (att == null)
				return false;
			bool ok = true;

			// NOTE: "string" type parameters will always return true;
			try
			{
				if(att._type.ToLower() == "double")
					{
						double d = System.Convert.ToDouble(att._value);
					}
				else if(att._type.ToLower() == "bool")
					{
						// bool.Parse ignores case, so "FALSE" and "true" both pass.
						bool b = bool.Parse(att._value);
					}
				else if(att._type.ToLower() == "int")
					{
						int i = int.Parse(att._value);
					}
			}
			catch
			{
                PPDebug.WriteToLog(att._name + "=\""+ att._value + "\" is not a valid " + att._type, DebugLevel.General);
				ok = false;
			}
			return ok;
        }
    }
}
