// Stand-in for the simulation host's station model: a RAPID task of a controller: its data, targets, paths, instruction descriptions and process definitions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using ABB.Robotics.RobotStudio.Controllers;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsTask : ProjectObject
    {
        static readonly Regex RapidName = new Regex("^[A-Za-z][A-Za-z0-9_]{0,31}$");

        public RsTask()
        {
            DataDeclarations = new RsDataDeclarationCollection(this);
            Targets = new ProjectObjectCollection<RsTarget>(this);
            PathProcedures = new ProjectObjectCollection<RsPathProcedure>(this);
            InstructionDescriptions = new ProjectObjectCollection<RsInstructionDescription>(this);
            ProcessDefinitions = new ProjectObjectCollection<RsProcessDefinition>(this);
        }

        public Mechanism Mechanism { get; set; }
        public RsToolData ActiveTool { get; set; }
        public RsWorkObject ActiveWorkObject { get; set; }
        public RsPathProcedure ActivePathProcedure { get; set; }
        public string EntryPoint { get; set; } = "main";

        public RsDataDeclarationCollection DataDeclarations { get; }
        public ProjectObjectCollection<RsTarget> Targets { get; }
        public ProjectObjectCollection<RsPathProcedure> PathProcedures { get; }
        public ProjectObjectCollection<RsInstructionDescription> InstructionDescriptions { get; }
        public ProjectObjectCollection<RsProcessDefinition> ProcessDefinitions { get; }

        public RsDataDeclaration FindDataDeclarationFromModuleScope(string name, string moduleName)
        {
            RsDataDeclaration found = null;
            foreach (RsDataDeclaration d in DataDeclarations)
            {
                if (!string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase)) continue;
                if (string.Equals(d.ModuleName, moduleName, StringComparison.OrdinalIgnoreCase)) return d;
                if (d.StorageType != RapidStorageType.Local && found == null) found = d;
            }
            return found;
        }

        public RsDataDeclarationCollection FindDataDeclarationsByType(Type type)
        {
            RsDataDeclarationCollection result = new RsDataDeclarationCollection(null);
            foreach (RsDataDeclaration d in DataDeclarations)
                if (type.IsInstanceOfType(d)) result.AddFound(d);
            return result;
        }

        public RsPathProcedure FindPathProcedureFromModuleScope(string name, string moduleName)
        {
            RsPathProcedure found = null;
            foreach (RsPathProcedure p in PathProcedures)
            {
                if (!string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) continue;
                if (string.Equals(p.ModuleName, moduleName, StringComparison.OrdinalIgnoreCase)) return p;
                if (found == null) found = p;
            }
            return found;
        }

        public RsTarget[] FindTargetsByRobTarget(RsRobTarget robTarget)
        {
            List<RsTarget> list = new List<RsTarget>();
            foreach (RsTarget t in Targets) if (t.RobTarget == robTarget) list.Add(t);
            return list.ToArray();
        }

        public RsTarget[] FindTargetsByWorkObject(RsWorkObject workObject)
        {
            List<RsTarget> list = new List<RsTarget>();
            foreach (RsTarget t in Targets) if (t.WorkObject == workObject) list.Add(t);
            return list.ToArray();
        }

        /// <summary>A RAPID identifier: a letter, then letters, digits or underscores, at most 32 characters.</summary>
        public static bool IsValidRapidName(string name) => name != null && RapidName.IsMatch(name);

        /// <summary>A valid RAPID name that no data or procedure of the task uses yet.</summary>
        public bool IsValidRapidNameInTaskScope(string name) =>
            IsValidRapidName(name) && DataDeclarations[name] == null && PathProcedures[name] == null;

        /// <summary>Reads instruction descriptions and process definitions (see ProcessDefinitionReader) into the task.</summary>
        public void ImportProcessDefinitions(XmlReader reader) => ProcessDefinitionReader.Read(this, reader);

        /// <summary>Writes the declaration named "Module/Name" into the controller task's module.</summary>
        public bool SyncData(string id, SyncDirection direction, List<SyncLogMessage> messages)
        {
            // The direction argument is not used: this stub only writes from the station into the
            // controller's module, while the host synchronizes the way the direction names.
            SplitId(id, out string module, out string name);
            RsDataDeclaration data = FindDataDeclarationFromModuleScope(name, module);
            if (data == null)
            {
                messages?.Add(new SyncLogMessage(SyncLogSeverity.Error, id, "not found in the station"));
                return false;
            }
            return ControllerSync.Write(this, module, id, text => ControllerSync.ReplaceData(text, data.Name, data.RapidDeclaration), messages);
        }

        /// <summary>Writes the procedure named "Module/Name", and the data it uses, into the controller task's module.</summary>
        public bool SyncPathProcedure(string id, SyncDirection direction, System.Collections.ArrayList messages)
        {
            // As in SyncData, direction is ignored here and the write always goes to the
            // controller.
            SplitId(id, out string module, out string name);
            RsPathProcedure path = FindPathProcedureFromModuleScope(name, module);
            List<SyncLogMessage> log = new List<SyncLogMessage>();
            if (path == null)
            {
                messages?.Add(new SyncLogMessage(SyncLogSeverity.Error, id, "not found in the station"));
                return false;
            }
            bool done = ControllerSync.Write(this, module, id, text =>
            {
                foreach (RsDataDeclaration d in DataDeclarations)
                    if (d.Synchronize && string.Equals(d.ModuleName, module, StringComparison.OrdinalIgnoreCase) && ControllerSync.IsUsedBy(path, d.Name))
                        text = ControllerSync.ReplaceData(text, d.Name, d.RapidDeclaration);
                return ControllerSync.ReplaceProcedure(text, path.Name, path.RapidText());
            }, log);
            messages?.AddRange(log);
            return done;
        }

        static void SplitId(string id, out string module, out string name)
        {
            int slash = id.IndexOf('/');
            module = slash < 0 ? "Module1" : id.Substring(0, slash);
            name = slash < 0 ? id : id.Substring(slash + 1);
        }
    }
}
