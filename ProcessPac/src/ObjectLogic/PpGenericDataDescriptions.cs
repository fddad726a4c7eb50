/*
 * Keeps a list of data descriptions and answers lookups on it by data type or data name. Type
 * lookups ignore case and take the first matching entry, while name lookup is exact. The copy
 * methods hand back Copy() results, so callers can change them without touching the list, and type
 * lookups that find nothing return a fallback description named UnknownData with process data sync
 * and storage value 3. PpGenericDataDescriptionList is the ArrayList-backed collection behind it.
 */
using System;
using System.Collections;
using ProcessPac.ppSupport;
using System.Xml.Serialization;

namespace ProcessPac.ObjectLogic
{
    public class PpGenericDataDescriptions
    {
        public PpGenericDataDescriptionList List;

        public PpGenericDataDescriptions()
        {
            List = new PpGenericDataDescriptionList();
        }

        public PpGenericDataDescriptions(PpGenericDataDescriptionList List)
        {
            this.List = List;
        }

        public bool Contains(PpGenericDataDescription GenericData)
        {
            for (int i = 0; i<List.Count; i++)
            {
                PpGenericDataDescription tmpDesc = List[i];
                // An entry counts as present when type and name both match, ignoring case; a null
                // DataType or DataName on either side throws.
                if (tmpDesc.DataType.ToLower() == GenericData.DataType.ToLower() && tmpDesc.DataName.ToLower() == GenericData.DataName.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        public bool ContainsDataType(string DataType)
        {
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].DataType.ToLower() == DataType.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        public ArrayList GetSortedListOfKnownDataTypes()
        {
            ArrayList KnownDataTypes = new ArrayList();
            for (int i=0; i<List.Count; i++)
            {
                PpGenericDataDescription tmpDesc = List[i];
                // ArrayList.Contains compares exactly, so types differing only in case, such as
                // tooldata and ToolData, both appear.
                if (!KnownDataTypes.Contains(tmpDesc.DataType))
                {
                    KnownDataTypes.Add(tmpDesc.DataType);
                }
            }
            KnownDataTypes.Sort();
            return KnownDataTypes;
        }

        public PpGenericDataDescription CopyFirstGenericDataByDataType(string DataType)
        {
            for (int i = 0; i < List.Count; i++)
            {
                PpGenericDataDescription TmpDesc = List[i];
                if (TmpDesc.DataType.ToLower() == DataType.ToLower())
                {
                   return TmpDesc.Copy();                 
                }              
            }
            // Fallback for an unknown type: program sync off, process data sync on, storage value
            // 3, empty expression, single value.
            return new PpGenericDataDescription(false, true, 3, DataType, "UnknownData", string.Empty, 0);
        }

        public PpGenericDataDescription CopyFirstGenericDataByDataTypeOrBase(string DataType, string BaseDataType)
        {
            PpGenericDataDescription BaseDesc = null;
            bool SearchBase = false;
            // The base type is searched only when it is non-empty and compares unequal to
            // DataType; the match itself ignores case.
            if (!string.IsNullOrEmpty(BaseDataType) && BaseDataType.CompareTo(DataType) != 0)
            {
                SearchBase = true;
            }
            for (int i = 0; i < List.Count; i++)
            {               
                PpGenericDataDescription tmpDesc = List[i];
                // An exact type match returns at once even when a base match was found earlier,
                // e.g. with entries of type weld then seam, asking for seam with base weld returns
                // the seam copy.
                if (tmpDesc.DataType.ToLower() == DataType.ToLower())
                {
                    return tmpDesc.Copy();
                }
                else
                {
                    if (SearchBase && tmpDesc.DataType.ToLower() == BaseDataType.ToLower())
                    {
                        // Only the first base match is kept; it is retyped to DataType, and for
                        // DataType shpno (case-sensitive) its name becomes sn_.
                        SearchBase = false;
                        BaseDesc = tmpDesc.Copy();
						BaseDesc.DataType = DataType;
						if (string.Compare(DataType, "shpno") == 0)
						{
							BaseDesc.DataName = "sn_";
						}
                    }
                }
            }

            if (BaseDesc != null)
            {
                return BaseDesc;
            }

            return new PpGenericDataDescription(false, true, 3, DataType, "UnknownData", string.Empty, 0);
        }

        public string GetGenericDataDefaultDataName(string DataType)
        {
            for (int i = 0; i < List.Count; i++)
            {
                PpGenericDataDescription TmpDesc = List[i];
                // Returns the registered default name for the type, ignoring case, or an empty
                // string when none is registered.
                if (string.Compare(TmpDesc.DataType, DataType, true) == 0)
                {
                    return TmpDesc.DataName;                   
                }
            }
            return string.Empty;
        }

        public PpGenericDataDescription CopyGenericDataByDataName(string DataName)
        {
            if (string.IsNullOrWhiteSpace(DataName))
            {
                return null;
            }

            for (int i = 0; i < List.Count; i++)
            {
                PpGenericDataDescription TmpDesc = List[i];
                // Matches the name exactly, case included, then restores CanBeModifed and
                // ModuleName, which Copy resets.
                if (DataName.CompareTo(TmpDesc.DataName) == 0)
                {
                    PpGenericDataDescription NewDesc = TmpDesc.Copy();
                    NewDesc.CanBeModifed = TmpDesc.CanBeModifed;
                    NewDesc.ModuleName = TmpDesc.ModuleName;
                    return NewDesc;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Typed wrapper over an ArrayList; the indexer casts each element to PpGenericDataDescription.
    /// </summary>
    public class PpGenericDataDescriptionList : ICollection
    {
        private ArrayList _List = new ArrayList();

        public PpGenericDataDescription this[int index]
        {
            get { return (PpGenericDataDescription)_List[index]; }
        }

        public void CopyTo(Array a, int index)
        {
            _List.CopyTo(a, index);
        }

        public int Count
        {
            get { return (_List.Count); }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public IEnumerator GetEnumerator()
        {
            return _List.GetEnumerator();
        }

        public void Add(PpGenericDataDescription newPpGenericData)
        {
            _List.Add(newPpGenericData);
        }

        public void Clear()
        {
            _List.Clear();
        }

        public void Sort()
        {
            // Sorts by DataName through PpGenericDataDescription.CompareTo.
            _List.Sort();
        }
    }
}
