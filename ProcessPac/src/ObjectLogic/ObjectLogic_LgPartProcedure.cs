/*
 * Keeps per-path settings as named attributes on an RsPathProcedure, using ObjAttributes with one
 * of the cKey constants and a default for unset values. SetPartDataName renames the path's
 * partdata declaration to the task's default name for that path and rewrites the path reference
 * inside its initial expression. Collision settings are stored as one serialized string.
 * PpCollisionSetting holds live station and task objects, PpTextCollisionSetting holds only their
 * names, GetAttributeString goes from objects to names to string, and GetObjectFromAttrString
 * parses the string and resolves the names again. Any name that no longer matches leaves its
 * member null.
 */
using ABB.Robotics.RobotStudio.Stations;
using System;
using ABB.Robotics.RobotStudio;
using ProcessPac.GenericData;
using ABB.Robotics.RobotStudio.Environment;
using ProcessPac.TreeViewNodeData;
using ProcessPac.ppSupport;

namespace ProcessPac.ObjectLogic
{
    internal class LgPartProcedure
    {
        /// <summary>
        /// Every attribute read and write targets this path; SetPartDataName and
        /// UpdateSyncReferences skip their work when it is null.
        /// </summary>
        public RsPathProcedure Path;

        public LgPartProcedure(RsPathProcedure Path)
        {
            this.Path = Path;
        }
        /// <summary>
        /// The node's text is used as the procedure name within the task built from the node's
        /// data.
        /// </summary>
        public LgPartProcedure(NodePath PathNode)
        {
            LgTask lgTask = new LgTask(PathNode.RsData);
            Path = lgTask.FindPathProcedure(PathNode.NodeText);
        }
        public int SyncAsInlineDataSetting
        {
            get
            {
                // Returns 0 when the attribute has never been written.
                return ObjAttributes.ReadInt(Path, cKeySyncAsInlineDataSetting, 0);
            }
            set
            {
                ObjAttributes.WriteInt(Path, cKeySyncAsInlineDataSetting, value);
            }
        }
        public NodeBase.ENodeType PathType
        {
            get
            {
                return ObjAttributes.ReadInt(Path, cKeyPathType, NodeBase.ENodeType.ServiceCycle);
            }
            set
            {
                ObjAttributes.WriteInt(Path, cKeyPathType, (int)value);
            }
        }
        public string PartDataName
        {
            get
            {
                return ObjAttributes.ReadString(Path, cKeyPartDataName, string.Empty);
            }
            set
            {
                ObjAttributes.WriteString(Path, cKeyPartDataName, value);
            }
        }
        public string PathBeforeName
        {
            get
            {
                return ObjAttributes.ReadString(Path, cKeyPathBeforeName, string.Empty);
            }
            set
            {
                ObjAttributes.WriteString(Path, cKeyPathBeforeName, value);
            }
        }
        public string PathAfterName
        {
            get
            {
                return ObjAttributes.ReadString(Path, cKeyPathAfterName, string.Empty);
            }
            set
            {
                ObjAttributes.WriteString(Path, cKeyPathAfterName, value);
            }
        }
        /// <summary>
        /// Writes only when the value differs, so an unchanged name causes no attribute write.
        /// </summary>
        public void UpdatePathBeforeName(string NewName)
        {
            if (PathBeforeName != NewName)
            {
                PathBeforeName = NewName;
            }
        }
        public void UpdatePathAfterName(string NewName)
        {
            if (PathAfterName != NewName)
            {
                PathAfterName = NewName;
            }
        }
        /// <summary>
        /// The module name is set first, then the parameterless overload runs against the same
        /// path.
        /// </summary>
        public void UpdateSyncReferences(string NewModuleName)
        {
            this.Path.ModuleName = NewModuleName;
            UpdateSyncReferences();
        }
        public void SetPartDataName()
        {
            try
            {
                if (this.Path != null)
                {
                    LgTask GetLogicTask = new LgTask(LgTask.GetRsTask(Path));
                    // The declaration is found through the stored PartDataName; if none matches,
                    // nothing is renamed or rewritten.
                    RsGenericDataDeclaration WeavePartData_PM = GetLogicTask.FindGenericDataByTypeAndName("partdata", PartDataName);
                    if (WeavePartData_PM != null)
                    {
                        string compareName = GetLogicTask.DefaultPartDataName(Path.Name);
                        // The new name is applied only if it is a valid RAPID name in the task's
                        // scope; otherwise the declaration and the stored attribute both keep
                        // their old name.
                        if (GetLogicTask.Task.IsValidRapidNameInTaskScope(compareName))
                        {
                            // The declaration and the stored attribute are renamed together, so
                            // later lookups through PartDataName still find the declaration.
                            WeavePartData_PM.Name = compareName;
                            PartDataName = compareName;
                            PartData PD = new PartData(WeavePartData_PM.InitialExpression);
                            // For dynamic partdata the part name is kept in front of the path
                            // name, e.g. part "Cube" and path "Path_10" give "Cube@Path_10"; if
                            // the split fails, PathProcName is left as parsed.
                            if (PD.IsDynamic)
                            {
                                string PartName;
                                string Url;
                                if (PD.SplitPartNameAndUrl(out PartName, out Url))
                                {
                                    PD.PathProcName = PartName + "@" + Path.Name;
                                }
                            }
                            else
                            {
                                PD.PathProcName = Path.Name;
                            }
                            // The edited PartData is serialized back, since changing PD alone does
                            // not touch the declaration.
                            WeavePartData_PM.InitialExpression = PD.ToString();
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Exceptions are logged with the method name as prefix instead of propagating, and
                // any rename done before the failure stays in place.
                MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "SetPartDataName: " + Ex.Message);
            }
        }
        public void UpdateSyncReferences()
        {
            try
            {
                if (this.Path != null)
                {
                    LgTask lgTask = new LgTask(LgTask.GetRsTask(Path));
                    RsGenericDataDeclaration genericData = lgTask.FindGenericDataByTypeAndName("partdata", PartDataName);
                    if (genericData != null)
                    {
                        LgGenericDataDeclaration lgGenericData = new LgGenericDataDeclaration(genericData);
                        PartData PD = new PartData(genericData.InitialExpression);
                    }
                }
            }
            catch (Exception Ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "UpdateSyncReferences: " + Ex.Message);
            }
        }

        public PpCollisionSetting CollisionSetting
        {
            get
            {
                // The task is resolved from the path so that stored tool and work object names can
                // be matched against that task's declarations.
                RsTask task = LgTask.GetRsTask(this.Path);
                string str = ObjAttributes.ReadString(this.Path, cKeyCollisionSetting, string.Empty);
                return PpCollisionSetting.GetObjectFromAttrString(task, str);
            }
            set
            {
                // Only the names of the referenced objects are stored, not the objects themselves.
                string strAttr = PpCollisionSetting.GetAttributeString(value);
                ObjAttributes.WriteString(this.Path, cKeyCollisionSetting, strAttr);
            }
        }
        #region Attribute keys
        private const string cKeyPathStatus = "ppKeyPathStatus";
        private const string cKeyPathType = "ppKeyPathType";
        private const string cKeyPartDataName = "ppKeyPartDataName";
        private const string cKeyPathBeforeName = "ppKeyPathBeforeName";
        private const string cKeyPathAfterName = "ppKeyPathAfterName";
        private const string cKeySyncAsInlineDataSetting = "ppKeySyncAsInlineDataSetting";
        private const string cKeyCollisionSetting = "ppKeyCollisionSetting";
        #endregion
    }

    /// <summary>
    /// Each member may be null, either because it was never set or because its stored name could
    /// not be resolved.
    /// </summary>
    public class PpCollisionSetting
    {
        public ABB.Robotics.RobotStudio.Stations.GraphicComponent PartComponent;

        public RsToolData Tool;

        public RsWorkObject WorkObj;

        public CollisionSet Collision;

        public PpCollisionSetting()
        {
        }

        public static string GetAttributeString(PpCollisionSetting obj)
        {
            PpTextCollisionSetting textData = new PpTextCollisionSetting();
            textData.Init(obj);
            return PpHelper.GetSerializationString<PpTextCollisionSetting>(textData);
        }
        public static PpCollisionSetting GetObjectFromAttrString(RsTask task, string str)
        {
            PpCollisionSetting obj = new PpCollisionSetting();
            // A null task, a blank string or a string that does not parse all return an empty
            // setting with every member null, never null itself.
            if ((task != null) && (!string.IsNullOrWhiteSpace(str)))
            {
                PpTextCollisionSetting textData = PpHelper.GetObjectFromString<PpTextCollisionSetting>(str);
                if (textData != null)
                {
                    obj = textData.GetRealObject(task);
                }
            }
            return obj;
        }
    }

    /// <summary>
    /// Name-only counterpart used for serialization; an empty string means the member was not set.
    /// </summary>
    public class PpTextCollisionSetting
    {
        public string PartName = string.Empty;

        public string ToolName = string.Empty;

        public string WorkObjName = string.Empty;

        public string CollisionName = string.Empty;

        public PpTextCollisionSetting()
        {
        }
        public void Init(PpCollisionSetting obj)
        {
            // A null setting leaves all four names empty.
            if (obj == null) return;
            if (obj.PartComponent != null)
            {
                this.PartName = obj.PartComponent.Name;
            }
            if (obj.Tool != null)
            {
                this.ToolName = obj.Tool.Name;
            }
            if (obj.WorkObj != null)
            {
                this.WorkObjName = obj.WorkObj.Name;
            }
            if (obj.Collision != null)
            {
                this.CollisionName = obj.Collision.Name;
            }
        }
        /// <summary>
        /// Names are matched exactly and case-sensitively, and the first match wins. Part and
        /// collision set come from the active station, while tool and work object come from the
        /// task; empty names are skipped and leave that member null.
        /// </summary>
        public PpCollisionSetting GetRealObject(RsTask task)
        {
            PpCollisionSetting obj = new PpCollisionSetting();
            ABB.Robotics.RobotStudio.Stations.Station station = Project.ActiveProject as ABB.Robotics.RobotStudio.Stations.Station;
            if (!string.IsNullOrEmpty(this.PartName))
            {
                foreach (GraphicComponent comp in station.GraphicComponents)
                {
                    if (this.PartName == comp.Name)
                    {
                        obj.PartComponent = comp;
                        break;
                    }
                }
            }
            if (!string.IsNullOrEmpty(this.ToolName))
            {
                // The declarations are filtered by type, so each one can be cast to RsToolData in
                // the loop.
                foreach (RsToolData toolData in task.FindDataDeclarationsByType(typeof(RsToolData)))
                {
                    if (this.ToolName == toolData.Name)
                    {
                        obj.Tool = toolData;
                        break;
                    }
                }
            }
            if (!string.IsNullOrEmpty(this.WorkObjName))
            {
                foreach (RsWorkObject wobjData in task.FindDataDeclarationsByType(typeof(RsWorkObject)))
                {
                    if (this.WorkObjName == wobjData.Name)
                    {
                        obj.WorkObj = wobjData;
                        break;
                    }
                }
            }
            if (!string.IsNullOrEmpty(this.CollisionName))
            {
                foreach (CollisionSet col in station.CollisionSets)
                {
                    if (this.CollisionName == col.Name)
                    {
                        obj.Collision = col;
                        break;
                    }
                }
            }
            return obj;
        }
    }
}
