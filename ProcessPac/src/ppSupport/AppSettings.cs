/*
 * Holds the add-in's static state: the data and user folders (worked out once, when the type
 * loads), the global settings, the default RAPID data, the cut instruction checker, the panel
 * colours and a collision flag used when picking images. Global holds the defaults until
 * LoadAppSettings replaces it with the user's settings file. LoadAppSettings then loads
 * DefaultRapidData from the file that those settings name. GetPathItemImage with a status reads
 * the collision flag last set by UpdateTargetCollisionFlag or ClearTargetCollisionFlag, so callers
 * set the flag for a target before asking for its image.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;

namespace ProcessPac
{
    namespace ppSupport
    {
        /// <summary>
        /// Application wide settings and directories of the add-in. The global settings are read
        /// from ProcessPacSettings.xml in the user's ProcessPac folder; when the file is missing or
        /// not valid the defaults are used and written there.
        /// </summary>
        public class AppSettings
        {
            public const string cBackSlash = "\\";
            public const string cSettingsFileName = "ProcessPacSettings.xml";

            /// <summary>Installed data of the product (templates, descriptions, tool defaults), with a trailing backslash.</summary>
            public static readonly string cProductAppDataDirectory = pvDirectory(Environment.GetEnvironmentVariable("PROCESSPAC_DATA")
                ?? Path.Combine(Path.GetDirectoryName(new Uri(typeof(AppSettings).Assembly.CodeBase).LocalPath), "ProcessPacData"));
            /// <summary>The user's own ProcessPac folder, with a trailing backslash.</summary>
            public static readonly string cUserProcessPacDirectory = pvDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ProcessPac"));

            /// <summary>
            /// Static initializers run in the order they are written, so the two base folders above
            /// must stay declared first; placed below, they would still be null here and each path
            /// would be only the folder name. These paths have no trailing backslash: with
            /// cProductAppDataDirectory "C:\P\ProcessPacData\" the first gives
            /// "C:\P\ProcessPacData\ActionInstructionDescriptions".
            /// </summary>
            public static readonly string cActionInstructionDirectory = cProductAppDataDirectory + "ActionInstructionDescriptions";
            public static readonly string cMoveInstructionDirectory = cProductAppDataDirectory + "MoveInstructionDescriptions";
            public static readonly string cProcessDefinitionsDirectory = cProductAppDataDirectory + "ProcessDefinitions";
            public static readonly string cProcTemplateDirectory = cProductAppDataDirectory + "ProcessTemplates";
            public static readonly string cProcTemplateRsProcDefDirectory = cProductAppDataDirectory + @"ProcessTemplates\RSTemplates";
            public static readonly string cSearchTemplateDirectory = cProductAppDataDirectory + "SearchTemplates";
            public static readonly string cParamTableDirectory = cProductAppDataDirectory + "LsCuttingParamTables";
            public static readonly string cVirtualArcCasesDirectory = cUserProcessPacDirectory + "VirtualArcCases";

            /// <summary>
            /// Starts as the defaults, so code that reads Global before LoadAppSettings runs still
            /// gets a full settings object.
            /// </summary>
            public static ProcessPacApplicationSettings Global = DefaultGlobalSettings();
            public static ProcessPacInformation Information = new ProcessPacInformation(new ApplicationInformation("ProcessPac", 5, 14, 0, 0), false, 1);
            public static PpDefaultRapidData DefaultRapidData = new PpDefaultRapidData();
            public static PpRapidRecordDescriptors RapidRecordDescriptors = new PpRapidRecordDescriptors();
            /// <summary>
            /// Stays null until LoadCutInstructionDataRange creates it on first use.
            /// </summary>
            public static CutInstructionDataChecker CutInstDataChecker;
            public static PathGenerateData LastPathGenerateDataSetting;

            public static int OutputDecimalNumber = 3;
            public static bool StopOperation;

            public static Color ActiveBackColor = Color.LightSkyBlue;
            public static Color NotActiveBackColor = SystemColors.Control;
            public static Color HighLightBackColor = Color.Yellow;
            public static Color TreeNodeDefaultBackColor = SystemColors.Window;

            /// <summary>
            /// Looks images up by name in the embedded resource set
            /// "ProcessPac.Resources.PathItemImages" of this assembly.
            /// </summary>
            private static readonly System.Resources.ResourceManager _PathItemImages =
                new System.Resources.ResourceManager("ProcessPac.Resources.PathItemImages", typeof(AppSettings).Assembly);
            /// <summary>
            /// One flag for all targets, not one per target: it stays as last set until
            /// UpdateTargetCollisionFlag or ClearTargetCollisionFlag changes it.
            /// </summary>
            private static bool _TargetInCollision;

            /// <summary>Debug output is written when the settings ask for print outs.</summary>
            public static bool DebugMode
            {
                get { return Information.ShowPrintOuts; }
            }

            public static void LoadAppSettings()
            {
                // cUserProcessPacDirectory always ends with a backslash, so plain concatenation
                // gives a valid path.
                string FileName = cUserProcessPacDirectory + cSettingsFileName;
                XmlSerializer Serializer = new XmlSerializer(typeof(ProcessPacApplicationSettings));
                ProcessPacApplicationSettings Loaded = null;
                // A missing file leaves Loaded null without a log entry; a file that fails to
                // deserialize is logged as a warning and also leaves Loaded null.
                try
                {
                    if (File.Exists(FileName))
                    {
                        using (StreamReader Reader = new StreamReader(FileName))
                        {
                            Loaded = (ProcessPacApplicationSettings)Serializer.Deserialize(Reader);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MainClass.OutputLog(LogMessageSeverity.Warning, FileName + ":", ex.Message);
                }

                // A file that reads but is not Valid is handled like a missing one: the defaults
                // replace it and are written over the user's file.
                if ((Loaded != null) && Loaded.Valid)
                {
                    Global = Loaded;
                }
                else
                {
                    Global = DefaultGlobalSettings();
                    try
                    {
                        // Creates the user folder when it is missing, so the first write can
                        // succeed; when the write fails it is only logged and Global keeps the
                        // defaults in memory.
                        Directory.CreateDirectory(cUserProcessPacDirectory);
                        using (StreamWriter Writer = new StreamWriter(FileName))
                        {
                            Serializer.Serialize(Writer, Global);
                        }
                    }
                    catch (Exception ex)
                    {
                        MainClass.OutputLog(LogMessageSeverity.Warning, FileName + ":", ex.Message);
                    }
                }
                // Runs on both paths, so DefaultRapidData always follows the file name that Global
                // now holds ("DefaultGenericDatas.xml" with the defaults).
                DefaultRapidData = PpDefaultRapidData.Load(Global.DefaultGenericDatasFileName);
            }

            /// <summary>
            /// The controller system's RS folder: INTERNAL\RS when the system has one, else HOME\RS.
            /// SubDirectory is appended when given.
            /// </summary>
            public static string GetRSDirectoryToLoadXmlDetails(string ControllerDirectory, string SubDirectory)
            {
                // Example: for ControllerDirectory "D:\Sys" this gives "D:\Sys\INTERNAL\RS" when
                // that folder exists, else "D:\Sys\HOME\RS", which is not checked for existence;
                // with SubDirectory "Cut" the result is "D:\Sys\HOME\RS\Cut".
                string RsDirectory = ControllerDirectory + @"\INTERNAL\RS";
                if (!Directory.Exists(RsDirectory))
                {
                    RsDirectory = ControllerDirectory + @"\HOME\RS";
                }
                return string.IsNullOrEmpty(SubDirectory) ? RsDirectory : RsDirectory + cBackSlash + SubDirectory;
            }

            /// <summary>Reads the cut instruction limits from one file, or from every xml file of a directory.</summary>
            public static void LoadCutInstructionDataRange(string FileOrDirectoryName, bool IsDirectory)
            {
                // Later calls reuse the same checker rather than creating a new one.
                if (CutInstDataChecker == null)
                {
                    CutInstDataChecker = new CutInstructionDataChecker();
                }
                try
                {
                    // A directory that does not exist loads nothing and logs nothing. Because the
                    // try block surrounds the loop, one failing file ends the loop, so the files
                    // after it are not read; the warning names the directory, not the file.
                    if (!IsDirectory)
                    {
                        CutInstDataChecker.LoadInstDataRange(FileOrDirectoryName);
                    }
                    else if (Directory.Exists(FileOrDirectoryName))
                    {
                        foreach (string FileName in Directory.GetFiles(FileOrDirectoryName, "*.xml"))
                        {
                            CutInstDataChecker.LoadInstDataRange(FileName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MainClass.OutputLog(LogMessageSeverity.Warning, FileOrDirectoryName + ":", ex.Message);
                }
            }

            public static Image GetPathItemImage(string Name)
            {
                // Icon resources are turned into bitmaps. An unknown name, or a resource that is
                // neither Icon nor Image, gives null.
                object Obj = _PathItemImages.GetObject(Name);
                Icon Ico = Obj as Icon;
                return (Ico != null) ? Ico.ToBitmap() : Obj as Image;
            }

            /// <summary>
            /// The move images come in colours: _C in collision, _G configuration ok, _W not yet
            /// checked, _Y unknown and _R any other state.
            /// </summary>
            public static Image GetPathItemImage(string Name, ConfigurationStatus Status)
            {
                // The collision flag takes precedence over the status. Example: Name "MoveL" with
                // status Ok gives "MoveL_G", but while the flag is set it gives "MoveL_C".
                string Suffix;
                if (_TargetInCollision)
                    Suffix = "_C";
                else if (Status == ConfigurationStatus.Ok)
                    Suffix = "_G";
                else if (Status == ConfigurationStatus.Uninitialized)
                    Suffix = "_W";
                else if (Status == ConfigurationStatus.Unknown)
                    Suffix = "_Y";
                else
                    Suffix = "_R";
                return GetPathItemImage(Name + Suffix);
            }

            public static void UpdateTargetCollisionFlag(RsTarget Target)
            {
                // The flag is set from whatever LgTarget reports for this target.
                _TargetInCollision = LgTarget.IsCollisionFlagSetInRsTarget(Target);
            }

            public static void ClearTargetCollisionFlag()
            {
                _TargetInCollision = false;
            }

            private static ProcessPacApplicationSettings DefaultGlobalSettings()
            {
                // Each call creates new setting objects, so the defaults in Global never share
                // instances with defaults created later.
                return new ProcessPacApplicationSettings("DefaultGenericDatas.xml",
                    new PpVisibilitySettings(), new PpSyncSettings(), 200, new PpMoveToSettings(),
                    new PpVcSettings(), new PpCreateDefaults(), new AliasDataTypes(),
                    new PpTemporaryObjectSizes(), "ProcessAsMove");
            }

            private static string pvDirectory(string Directory)
            {
                // Adds a backslash only when there is none at the end: "C:\A" becomes "C:\A\" and
                // "C:\A\" stays as it is. A trailing forward slash is not recognised, so a
                // backslash is added after it.
                return Directory.EndsWith(cBackSlash) ? Directory : Directory + cBackSlash;
            }
        }
    }
}
