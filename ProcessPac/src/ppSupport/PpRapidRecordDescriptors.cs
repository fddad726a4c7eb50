using System.Collections.Generic;
using ProcessPac.GenericData;

namespace ProcessPac.ppSupport
{
    /// <summary>
    /// Known layouts of RAPID record types, found by data type name (case is ignored).
    /// </summary>
    public class PpRapidRecordDescriptors
    {
        public List<PpRapidRecordDescriptor> List = new List<PpRapidRecordDescriptor>();

        /// <summary>Null when the type has no layout.</summary>
        public PpRapidRecordDescriptor GetRapidRecordDescriptor(string DataType)
        {
            return List.Find(d => string.Equals(d.DataType, DataType, System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
