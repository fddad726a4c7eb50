/*
 * Loads, holds and copies cutting parameter tables. A table is a head group plus lists of cutting
 * and piercing groups, and each group is a named list of type/name/value/unit attributes. Every
 * table starts from the layout that Tablebuilder.BuildInitTable returns, and a file's values are
 * applied on top of it. Reading, checking and writing are done by visitor objects passed to the
 * Accept methods, while Clone and the copy constructors copy down to each attribute. RapidTool
 * pulls single values out of RAPID source lines, and LsArrayList with LsEnumerator is the
 * ArrayList-backed collection these types use.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using ABB.Robotics.RobotStudio;

namespace ProcessPac.InstTemplates
{
    /// <summary>
    /// List of tables read from a directory. loadFiles only appends and never clears, so loading
    /// the same directory twice adds its tables twice.
    /// </summary>
    public class CuttingParamTableList : LsArrayList<CuttingParamTable>
	{
		public CuttingParamTableList()
		{
			// LsArrayList already creates LsArray in its field initializer; this replaces it with
			// another empty list before any table is added.
			LsArray = new ArrayList();
		}
		/// <summary>
		/// Builds a table from each .mod file in strDir and keeps only those that VisitorValid
		/// accepts under the "TABLE" key. If the directory does not exist, nothing is added and
		/// nothing is logged.
		/// </summary>
		public void loadFiles(string strDir)
		{
			try
			{
				if (System.IO.Directory.Exists(strDir))
				{
					string[] FileList = System.IO.Directory.GetFiles(strDir, "*.mod");
					if (FileList == null)
					{
                        ppSupport.PPDebug.WriteToLog("no files were found in " + strDir, ProcessPac.ppSupport.DebugLevel.General);
					}
					else
					{
						int l = FileList.Length;
                        // Logs how many .mod files were found, before any of them is parsed.
                        ppSupport.PPDebug.WriteToLog(l.ToString(), ProcessPac.ppSupport.DebugLevel.General);

						foreach (string FileName in FileList)
						{
                            ProcessPac.ppSupport.PPDebug.WriteToLog(FileName, ProcessPac.ppSupport.DebugLevel.General);
							// The extension test is exact and case-sensitive, so only files ending
							// in ".mod" in lower case go on to be parsed.
							if (System.IO.File.Exists(FileName) &&
								System.IO.Path.GetExtension(FileName) == ".mod")
							{
								// This constructor reads the file through VisitorReadRapid and
								// logs errors instead of throwing. A table whose read failed
								// therefore still reaches the validity check below, holding only
								// its initial values.
								CuttingParamTable table = new CuttingParamTable(string.Empty, FileName);
								LsVisitor visitor = new VisitorValid();
								if (table.Accept("TABLE", visitor))
								{
									Add(table);
								}
							}
						}
					}
				}
			}
			catch (System.Exception exception1)
			{
				// Any exception ends the scan. Tables added before it stay in the list, and the
				// log message carries the directory and the count so far.
				ProcessPac.ppSupport.PPDebug.WriteToLog(strDir + LsArray.Count.ToString() + " CuttingParamTableList.loadFiles" + exception1.Message, ProcessPac.ppSupport.DebugLevel.General);
			}
		}
    }

    /// <summary>
    /// Holds one table list. The copying constructor fills it with clones, so editing the copy
    /// leaves the passed-in tables untouched.
    /// </summary>
    public class CuttingParamTables
    {
        public CuttingParamTableList tableList = new CuttingParamTableList();

        public CuttingParamTables()
        {
        }
        public CuttingParamTables(CuttingParamTableList tables)
        {
            foreach (CuttingParamTable oldTable in tables)
            {
                tableList.Add(oldTable.Clone() as CuttingParamTable);
            }
        }
    }

    /// <summary>
    /// One parameter kept as four strings; the value is stored as text whatever _type says.
    /// </summary>
    public class ParamAtt : ICloneable
    {
        public string _type;
        public string _name;
        public string _value;
        public string _unit;

        private ParamAtt()
        {

        }
        public ParamAtt(string type, string name, string value, string unit)
        {
            _type = type;
            _name = name;
            _value = value;
            _unit = unit;
        }

        /// <summary>
        /// Strings are immutable, so copying the four references gives a fully independent
        /// attribute.
        /// </summary>
        public object Clone()
        {
            return new ParamAtt(_type, _name, _value, _unit);
        }

        /// <summary>
        /// Hands the attribute to the visitor and returns its result. obj is passed through
        /// unchanged.
        /// </summary>
        public bool Accept(object obj, LsVisitor visitor)
        {
            return visitor.VisitAtt(obj, this);
        }
    }

    /// <summary>
    /// Named list of attributes, plus a free-text rule string reached through getRule and setRule.
    /// </summary>
    public class ParamGroup : ICloneable
    {
        public string GroupName;
        string ruleDes = string.Empty;
        public string getRule()
        {
            return ruleDes;
        }
        public void setRule(string rule)
        {
            ruleDes = rule;
        }
        public LsArrayList<ParamAtt> attList = new LsArrayList<ParamAtt>();

        private ParamGroup()
        {
        }
        public ParamGroup(string name)
        {
            GroupName = name;
        }
        /// <summary>
        /// Deep copy: each attribute is cloned. An empty name keeps the source's GroupName and any
        /// other name replaces it; a null name throws NullReferenceException at ToString.
        /// </summary>
        public ParamGroup(ParamGroup oldParams, string name)
        {
            if (name == string.Empty)
            {
                GroupName = oldParams.GroupName;
            }
            else
            {
                GroupName = name.ToString();
            }
            foreach (ParamAtt att in oldParams.attList)
            {
                attList.Add(att.Clone() as ParamAtt);
            }
            ruleDes = oldParams.ruleDes ;
        }
        /// <summary>
        /// Linear search by exact, case-sensitive _name that returns the first match, or null if
        /// there is none. There is no setter, so attributes are added through attList.
        /// </summary>
        public ParamAtt this[string index]
        {
            get
            {
                for (int i = 0; i < attList.Count; i++)
                {
                    if (attList[i]._name == index)
                    {
                        return attList[i];
                    }
                }
                return null;
            }
        }
        public object Clone()
        {
            return new ParamGroup(this, string.Empty);
        }

        public bool Accept(object obj, LsVisitor visitor)
        {
            return visitor.VisitGroup(obj, this);
        }
    }

    public class CuttingParamTable : ICloneable
    {
        public string Name;
        private string _strControllerDir ;
        public double version = 0.0d;
        /// <summary>
        /// Takes name, version and a copy of the head from a freshly built initial table and
        /// appends clones of its groups. The group lists are not cleared first, so this relies on
        /// being called from constructors while the lists are still empty.
        /// </summary>
        void initialTable()
        {
            // _strControllerDir must be set before this call, as both constructors that use it do.
            CuttingParamTable newTable = Tablebuilder.BuildInitTable(_strControllerDir);
            Name = newTable.Name;
            version = newTable.version;
            TableHead = newTable.TableHead.Clone() as ParamGroup;
            foreach (ParamGroup group in newTable.CuttingParamGroups)
            {
                CuttingParamGroups.Add(group.Clone() as ParamGroup);
            }
            foreach (ParamGroup group in newTable.PiercingParamGroups)
            {
                PiercingParamGroups.Add(group.Clone() as ParamGroup);
            }
        }

        public ParamGroup TableHead = new ParamGroup("TableHead");
        public LsArrayList<ParamGroup> CuttingParamGroups = new LsArrayList<ParamGroup>();
        public LsArrayList<ParamGroup> PiercingParamGroups = new LsArrayList<ParamGroup>();

        /// <summary>
        /// Leaves the "TableHead" group empty, both group lists empty and version at 0.
        /// </summary>
        public CuttingParamTable()
        {
        }
        public CuttingParamTable(string strControllerDir )
        {
            _strControllerDir = strControllerDir;
            initialTable();
        }
        /// <summary>
        /// Copy constructor: groups and attributes are cloned, so the copy can be edited on its
        /// own. An empty NewName keeps oldTable.Name.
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

            version = oldTable.version;

            TableHead = oldTable.TableHead.Clone() as ParamGroup;
            foreach (ParamGroup group in oldTable.CuttingParamGroups)
            {
                CuttingParamGroups.Add(group.Clone() as ParamGroup);
            }
            foreach (ParamGroup group in oldTable.PiercingParamGroups)
            {
                PiercingParamGroups.Add(group.Clone() as ParamGroup);
            }
        }
        /// <summary>
        /// Starts from the initial layout and, for a .mod file (extension compared ignoring case),
        /// lets VisitorReadRapid apply the file on top. Errors are logged rather than thrown, so
        /// the caller always gets an object, possibly holding only initial values.
        /// </summary>
        public CuttingParamTable(string strControllerDir , string FileName)
        {
            try
            {
                _strControllerDir = strControllerDir;
                initialTable();
                        

                LsVisitor visitor = null;
                if (System.IO.Path.GetExtension(FileName).ToLower() == ".xml")
                {
                }
                else if (System.IO.Path.GetExtension(FileName).ToLower() == ".mod")
                {
                    visitor = new VisitorReadRapid();
                }

                else
                {
                    ppSupport.PPDebug.WriteToLog(FileName + " is not a valid table file name.\nPlease Input a valid file name.", ProcessPac.ppSupport.DebugLevel.FunctionCheck);
                }

                if (visitor != null)
                {
                    Accept(FileName, visitor);
                }
            }
            catch (System.Exception exception1)
            {
                ProcessPac.ppSupport.PPDebug.WriteToLog("tables.tables" + exception1.Message, ProcessPac.ppSupport.DebugLevel.General);
            }
        }

        /// <summary>
        /// Returns whatever the visitor's VisitTable returns; loadFiles treats that value as pass
        /// or fail.
        /// </summary>
        public bool Accept(object obj, LsVisitor visitor)
        {
            return visitor.VisitTable(obj, this);
        }

        /// <summary>
        /// Chooses the writer by extension, ignoring case: .xml uses VisitorWriteXml and .mod uses
        /// VisitorWriteRapid. Any other extension writes nothing, and the visitor's result is
        /// dropped.
        /// </summary>
        public void Save(string FileName)
        {
            LsVisitor visitor = null;
            if (System.IO.Path.GetExtension(FileName).ToLower() == ".xml")
            {
                visitor = new VisitorWriteXml();
            }
            else if (System.IO.Path.GetExtension(FileName).ToLower() == ".mod")
            {
                visitor = new VisitorWriteRapid();
            }
            if (visitor != null)
            {
                Accept(FileName, visitor);
            }
        }

        /// <summary>
        /// Same as Clone but with a new name; an empty NewName keeps the current one.
        /// </summary>
        public CuttingParamTable Copy(string NewName)
        {
            return new CuttingParamTable(this, NewName);
        }

        public object Clone()
        {
            return new CuttingParamTable(this, string.Empty);
        }
    }

    /// <summary>
    /// Typed wrapper over the public LsArray. Every read casts back to T, so LsArray must hold only
    /// T values.
    /// </summary>
    public class LsArrayList<T> : ICollection<T>, System.Collections.IEnumerable
    {
        /// <summary>
        /// Read-only indexer; an index out of range throws ArgumentOutOfRangeException from
        /// ArrayList.
        /// </summary>
        public T this[int index]
        {
            get
            {
                return (T)LsArray[index];
            }
        }

        /// <summary>
        /// obj must not be null, because Equals is called on it. The types in this file do not
        /// override Equals, so for them this test compares references.
        /// </summary>
        public bool Contains(T obj)
        {
            for (int i = 0; i < LsArray.Count; i++)
            {
                T t = (T)LsArray[i];
                if (obj.Equals(t))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes only the first item equal to obj and returns whether one was found.
        /// </summary>
        public bool Remove(T obj)
        {
            bool flag = false;
            for (int i = 0; i < LsArray.Count; i++)
            {
                if (((T)LsArray[i]).Equals(obj))
                {
                    LsArray.RemoveAt(i);
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        public void RemoveAt(int index)
        {
            LsArray.RemoveAt(index);
        }

        public int Count
        {
            get
            {
                return LsArray.Count;
            }
        }

        public void Add(T obj)
        {
            LsArray.Add(obj);
        }

        /// <summary>
        /// Both enumerators read by position through the indexer, so adding or removing items
        /// during a foreach does not throw but can skip or repeat items.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return new LsEnumerator<T>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new LsEnumerator<T>(this);
        }

        public ArrayList LsArray = new ArrayList();

        public LsArrayList() { }

        public void Clear()
        {
            LsArray.Clear();
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            LsArray.CopyTo(array, arrayIndex);
        }

        public bool IsReadOnly
        {
            get { return false; }
        }
    }//end of LsArrayList class

    /// <summary>
    /// Walks an LsArrayList by index, starting from -1.
    /// </summary>
    public class LsEnumerator<T> : IEnumerator<T>
    {
        private LsArrayList<T> _collection;
        private int curIndex;
        private T curBox;

        public LsEnumerator(LsArrayList<T> collection)
        {
            _collection = collection;
            curIndex = -1;
            curBox = default(T);
        }

        /// <summary>
        /// Pre-increments, so the first call moves to index 0, and an empty list returns false at
        /// once. Count is read on every call, so items added during the walk are reached.
        /// </summary>
        public bool MoveNext()
        {
            if (++curIndex >= _collection.Count)
                return false;
            else
                curBox = _collection[curIndex];
            return true;
        }

        /// <summary>
        /// Resets only the index; Current keeps the last element until the next MoveNext.
        /// </summary>
        public void Reset() { curIndex = -1; }

        void IDisposable.Dispose() { }

        /// <summary>
        /// Before the first MoveNext this is default(T); after the end it is the last element read.
        /// </summary>
        public T Current
        {
            get { return curBox; }
        }

        object System.Collections.IEnumerator.Current
        {
            get { return Current; }
        }

    }//end of LsEnumerator class

	/// <summary>
	/// Each reader splits a line on space, double quote, semicolon, equals sign and colon, drops
	/// empty pieces, and never uses the first piece.
	/// </summary>
	public static class RapidTool
	{
		/// <summary>
		/// Chooses the reader from type, ignoring case, and writes the parsed result back as text.
		/// For an unknown type, value is left unchanged.
		/// </summary>
		public static void ReadRapidItem(string line, string type, ref string value)
		{
			if(type.ToLower() == "double")
			{
				double data;
				ReadDoubleFrRapid(line, out data);
				value = data.ToString();
			}
			else if(type.ToLower() == "int")
			{
				int data;
				ReadIntFrRapid(line, out data);
				value = data.ToString();
			}
			else if(type.ToLower() == "bool")
			{
				bool data;
				ReadBooleanFrRapid(line, out data);
				value = data.ToString();
			}
			else if(type.ToLower() == "string")
			{
				string data;
				ReadStringFrRapid(line, out data);
				value = data.ToString();
			}
		}

		/// <summary>
		/// Takes the first token after the first one that IsRapidNumValue accepts. With fewer than
		/// two tokens, or no accepted token, data stays 0.0.
		/// </summary>
		public static void ReadDoubleFrRapid(string str, out double data)
		{
			data = 0.0;
			string[] strArray1 = null;
			strArray1 = str.Split(new char[] { ' ', '"', ';', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
			if (strArray1.Length > 1)
			{
				for (int i = 1; i < strArray1.Length; i++)
				{
					if (ppSupport.PpHelper.IsRapidNumValue(strArray1[i]))
					{
						data = ppSupport.PpHelper.ConvertToDouble(strArray1[i], data);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Always takes the second token. Because space and quote both split the line, quoted text
		/// keeps only its first word: name:="a b"; gives tokens name, a, b, so data is "a".
		/// </summary>
		public static void ReadStringFrRapid(string str, out string data)
		{
			data = "";
			string[] strArray1 = null;
			strArray1 = str.Split(new char[] { ' ', '"', ';', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
			if (strArray1.Length > 1)
			{
				data = strArray1[1];
			}
		}

		/// <summary>
		/// Skips tokens containing "activeLsCutTable" and converts the first other token after the
		/// first one; data stays false if there is none.
		/// </summary>
		public static void ReadBooleanFrRapid(string str, out bool data)
		{
			data = false;
			string[] strArray1 = null;
			strArray1 = str.Split(new char[] { ' ', '"', ';', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
			if (strArray1.Length > 1)
			{
				for (int i = 1; i < strArray1.Length; i++)
				{
					if (!strArray1[i].Contains("activeLsCutTable"))
					{
						data = ppSupport.PpHelper.ConvertToBoolean(strArray1[i], data);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Same search as ReadDoubleFrRapid; data stays 0 when no token qualifies.
		/// </summary>
		public static void ReadIntFrRapid(string str, out int data)
		{
			data = 0;
			string[] strArray1 = null;
			strArray1 = str.Split(new char[] { ' ', '"', ';', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
			if (strArray1.Length > 1)
			{
				for (int i = 1; i < strArray1.Length; i++)
				{
					if (ppSupport.PpHelper.IsRapidNumValue(strArray1[i]))
					{
						data = ppSupport.PpHelper.ConvertToInt(strArray1[i], data);
						return;
					}
				}
			}
		}

	}
}
