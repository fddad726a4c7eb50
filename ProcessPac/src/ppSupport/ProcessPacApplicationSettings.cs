/*
 * Holds the application settings as plain classes with public fields. Each class also has a
 * parameterless constructor, which is the shape XmlSerializer can fill.
 * ProcessPacApplicationSettings gathers the nested settings objects and several name lists, and
 * Valid reports whether the required parts are present. AliasDataTypes resolves a data type name
 * to its base type through an AliasDataTypeList. TemplateNames and AliasDataTypeList are typed
 * ICollection wrappers over an ArrayList.
 */
using System;
using System.Windows.Forms;
using System.Collections;

using System.Xml.Serialization;

using ABB.Robotics.Math;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;

namespace ProcessPac.ppSupport
{
    /// <summary>
    /// Top-level settings object. Built with the parameterless constructor, its nested settings are
    /// null and its template lists are empty, so Valid is false until they are filled. The full
    /// constructor yields an object that passes Valid when its settings arguments are non-null and
    /// the file name is not empty.
    /// </summary>
    public class ProcessPacApplicationSettings
    {
        public PpMoveToSettings MoveToSettings;
        public PpCreateDefaults CreateDefaults;
        public PpTemporaryObjectSizes TemporaryObjectSizes;

        public PpVisibilitySettings VisibilitySettings;
        public PpSyncSettings SyncSettings;
        public int JumpToWaitTime = 200;

        public PpVcSettings VcSettings;

        public AliasDataTypes AliasDataTypes;

        // The default templates
        public string DefaultProcessTemplate = "ProcessAsMove";
        /// <summary>
        /// These lists are created in the field initialisers, so they exist even after the
        /// parameterless constructor. Valid reads Count on the cut and search lists directly.
        /// </summary>
        public TemplateNames DefaultCutProcessTemplates = new TemplateNames();
        public TemplateNames DefaultSearchTemplates = new TemplateNames();
        public TemplateNames DefaultNavigatorSearchTemplates = new TemplateNames();

        public string DefaultGenericDatasFileName = String.Empty;
        public PpVirtualArcSettings VirtualArcSettings = new PpVirtualArcSettings();

        // Renaming System
        public TemplateNames DefaultActUnitInstructions = new TemplateNames();         // "ActUnit", "ActUnitFlex"
        public TemplateNames DefaultProcedureArgumentNames = new TemplateNames();      // "ServRoutine", "ProcName"
        public TemplateNames DefaultMultiMoveInstructions = new TemplateNames();       // "WaitSyncTask", "SyncMoveOn", "SyncMoveOff"

        /// <summary>
        /// The default constructor. It should not be used since it creates an
        /// object without values.
        /// </summary>
        public ProcessPacApplicationSettings()
        {
        }

        /// <summary>
        /// Copies each argument into the field of the same name, using this. because the parameters
        /// hide the fields. It then replaces every name list with a fresh one holding the built-in
        /// defaults, for example one cut template, four search templates and three multi-move
        /// instructions.
        /// </summary>
        public ProcessPacApplicationSettings(string DefaultGenericDatasFileName,
                    PpVisibilitySettings VisibilitySettings, 
                    PpSyncSettings SyncSettings,
                    int JumpToWaitTime,
                    PpMoveToSettings MoveToSettings,
                    PpVcSettings VcSettings,
                    PpCreateDefaults CreateDefaults,
                    AliasDataTypes AliasDataTypes,
                    PpTemporaryObjectSizes TemporaryObjectSizes,
                    string DefaultProcessTemplate)
        {
            this.DefaultGenericDatasFileName = DefaultGenericDatasFileName;
            this.CreateDefaults = CreateDefaults;
            this.VisibilitySettings = VisibilitySettings;
            this.SyncSettings = SyncSettings;
            this.JumpToWaitTime = JumpToWaitTime;
            this.MoveToSettings = MoveToSettings;
            this.VcSettings = VcSettings;
            this.AliasDataTypes = AliasDataTypes;
            this.TemporaryObjectSizes = TemporaryObjectSizes;
            this.DefaultProcessTemplate = DefaultProcessTemplate;

            DefaultCutProcessTemplates = new TemplateNames();
            DefaultCutProcessTemplates.Add("CutDefault");

            DefaultSearchTemplates = new TemplateNames();
            DefaultSearchTemplates.Add("Search_Wire_1D");
            DefaultSearchTemplates.Add("Search_GasCup_1D");
            DefaultSearchTemplates.Add("Search_Wire_3D");
            DefaultSearchTemplates.Add("Search_GasCup_3D");

            DefaultNavigatorSearchTemplates = new TemplateNames();
            DefaultNavigatorSearchTemplates.Add("Measure");
            DefaultNavigatorSearchTemplates.Add("Measure_GasCup");

            DefaultActUnitInstructions = new TemplateNames();
            DefaultActUnitInstructions.Add("ActUnit");
            DefaultActUnitInstructions.Add("ActUnitFlex");

            DefaultProcedureArgumentNames = new TemplateNames();
            DefaultProcedureArgumentNames.Add("ServRoutine");
            DefaultProcedureArgumentNames.Add("ProcName");

            DefaultMultiMoveInstructions = new TemplateNames();
            DefaultMultiMoveInstructions.Add("WaitSyncTask");
            DefaultMultiMoveInstructions.Add("SyncMoveOn");
            DefaultMultiMoveInstructions.Add("SyncMoveOff");

        }

        /// <summary>
        /// Returns false at the first part that is missing. That is a null nested settings object,
        /// a generic data file name equal to String.Empty, or an empty cut or search template list.
        /// The navigator search, ActUnit, procedure-argument and multi-move lists are not checked.
        /// A null file name is not equal to String.Empty, so it passes this check.
        /// </summary>
        public Boolean Valid
        {
            get
            {
                if (MoveToSettings == null)
                    return false;

                if (DefaultGenericDatasFileName == String.Empty)
                    return false;

                if (CreateDefaults == null)
                    return false;

                if (TemporaryObjectSizes == null)
                    return false;

                if (VisibilitySettings == null)
                    return false;

                if (SyncSettings == null)
                    return false;

                if (VcSettings == null)
                    return false;

                if (AliasDataTypes == null)
                    return false;

                if (DefaultCutProcessTemplates.Count == 0)
                    return false;

                if (DefaultSearchTemplates.Count == 0)
                    return false;

                return true;
            }
        }


    }

    /// <summary>
    /// Holds version details, a print-out flag and a settings version number, which the full
    /// constructor stores exactly as given.
    /// </summary>
    public class ProcessPacInformation
    {
        public ApplicationInformation Version;
        public bool ShowPrintOuts;
        public int ApplicationSettingVersion;

        public ProcessPacInformation()
        {
        }

        public ProcessPacInformation(ApplicationInformation Version, bool ShowPrintOuts, int ApplicationSettingVersion)
        {
            this.Version = Version;
            this.ShowPrintOuts = ShowPrintOuts;
            this.ApplicationSettingVersion = ApplicationSettingVersion;
        }
    }


    /// <summary>
    /// A name plus a four-part version number (major, minor, build, revision), stored without range
    /// checks.
    /// </summary>
    public class ApplicationInformation
    {
        public string Name;
        public int Major;
        public int Minor;
        public int Build;
        public int Revision;      

        public ApplicationInformation()
        {

        }

        public ApplicationInformation(string Name, int Major, int Minor, int Build, int Revision)
        {
            this.Name = Name;
            this.Major = Major;
            this.Minor = Minor;
            this.Build = Build;
            this.Revision = Revision;
        }
    }

    /// <summary>
    /// Default name prefixes plus a target offset and angle. The parameterless constructor keeps
    /// the initial values, for example the prefix "p" and zero vectors.
    /// </summary>
    public class PpCreateDefaults
    {
        public String JointTargetPrefix = "jt";
        public String TargetPrefix = "p";
        public String PartPrefix = "Part_";
        public String PathPrefix = "Path_";

        public Vector3 TargetOffset = new Vector3(0,0,0);
        public Vector3 TargetAngle = new Vector3(0, 0, 0);

        public PpCreateDefaults()
        {
        }

        public PpCreateDefaults(String JointTargetPrefix, String TargetPrefix, String PartPrefix, String PathPrefix, Vector3 TargetOffset, Vector3 TargetAngle)
        {
            this.JointTargetPrefix = JointTargetPrefix;
            this.TargetPrefix = TargetPrefix;
            this.PartPrefix = PartPrefix;
            this.PathPrefix = PathPrefix;

            this.TargetOffset = TargetOffset;
            this.TargetAngle = TargetAngle;
        }
    }

    /// <summary>
    /// Default sizes held as doubles. The parameterless constructor keeps the initial values, such
    /// as a sphere radius of 0.001.
    /// </summary>
    public class PpTemporaryObjectSizes
    {
        public double SelectToolHeight = 0.1;
        public double ModifyToolHeight = 0.08;
        public double SphereRadius = 0.001;
        public double RefFrame = 0.008;

        public PpTemporaryObjectSizes()
        {
        }

        public PpTemporaryObjectSizes(double SelectToolHeight, double ModifyToolHeight, double SphereRadius, double RefFrame)
        {
            this.SelectToolHeight = SelectToolHeight;
            this.ModifyToolHeight = ModifyToolHeight;
            this.SphereRadius = SphereRadius;
            this.RefFrame = RefFrame;
        }
    }

    public class AliasDataTypes
    {
        public AliasDataTypeList      List = new AliasDataTypeList();

        public AliasDataTypes()
        {

        }

        public AliasDataTypes(AliasDataTypeList List)
        {
            this.List = List;
        }

        /// <summary>
        /// Walks the list in order and compares lower-cased names, so the first entry that matches
        /// in any letter case wins. For example, with an entry ("mydata", "num"), asking for
        /// "MyData" returns "num". If the matching entry has a null base type, or nothing matches,
        /// the name passed in is returned unchanged.
        /// </summary>
        public string GetBaseDataType(string DataType)
        {
            for (int cnt = 0; cnt < List.Count; cnt++)
            {
                if (List[cnt].DataType.ToLower() == DataType.ToLower())
                {
                    if (List[cnt].BaseDataType != null)
                        return List[cnt].BaseDataType;
                    else
                        return DataType;
                }
            }
            return DataType;
        }


    }


    /// <summary>
    /// Typed collection of AliasDataType entries, read by index in the order they were added.
    /// SyncRoot is the collection itself and IsSynchronized is false, so code sharing it between
    /// threads has to lock on SyncRoot.
    /// </summary>
    public class AliasDataTypeList : ICollection
    {
        private ArrayList  List = new ArrayList();

        public AliasDataType this[int index] 
        {
            get
            {
                // Only Add puts items in the list, so the cast always succeeds. An index outside 0
                // to Count-1 makes the ArrayList throw ArgumentOutOfRangeException.
                return (AliasDataType) List[index];
            }
        }

        /// <summary>
        /// Copies the entries into the array starting at the given position in that array.
        /// </summary>
        public void CopyTo(Array a, Int32 index)
        {
            List.CopyTo(a, index);
        }

        public Int32 Count
        {
            get
            {
                return List.Count;
            }
        }
        public Object SyncRoot
        {
            get
            {
                return this;
            }
        }
        public Boolean IsSynchronized
        {
            get
            {
                return false;
            }
        }
        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }

        /// <summary>
        /// Null entries and duplicate names are accepted. GetBaseDataType uses the first of any
        /// duplicate names.
        /// </summary>
        public void Add(AliasDataType NewAliasDataType)
        {
            List.Add(NewAliasDataType);
        }

    }

    public class AliasDataType
    {
        public string DataType;
        public string BaseDataType;


        public AliasDataType()
        {
            
        }

        public AliasDataType(string DataType, string BaseDataType)
        {
            this.DataType = DataType;
            this.BaseDataType = BaseDataType;
        }


    }


    /// <summary>
    /// Typed collection of strings built the same way as AliasDataTypeList, so items come back by
    /// index in the order they were added.
    /// </summary>
    public class TemplateNames : ICollection
    {
        private ArrayList List = new ArrayList();

        public string this[int index]
        {
            get
            {
                return (string)List[index];
            }
        }

        public void CopyTo(Array a, Int32 index)
        {
            List.CopyTo(a, index);
        }

        public Int32 Count
        {
            get
            {
                return List.Count;
            }
        }
        public Object SyncRoot
        {
            get
            {
                return this;
            }
        }
        public Boolean IsSynchronized
        {
            get
            {
                return false;
            }
        }
        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }

        /// <summary>
        /// Does not check for duplicates or null, so adding the same name twice stores it twice and
        /// increases Count by two.
        /// </summary>
        public void Add(string NewTemplateName)
        {
            List.Add(NewTemplateName);
        }

    }



}
