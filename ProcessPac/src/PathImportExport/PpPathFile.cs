/*
 * Loads and saves a serialized RAPID description as XML and tracks the RAPID names it defines so
 * they can be given replacement names. PpPathFile holds the description, fills it through Import
 * or writes it through Save, and lazily builds a PpAllRapidNames from it. PpAllRapidNames collects
 * the part or path names, generic data names and motion-instruction target names into a map from
 * each original name to a replacement name. A replacement stays empty until UpdateRapidList
 * assigns one. Its AutoCreate methods pick new names that are valid in a task's scope and are not
 * among the original names.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Math;
using System.Windows.Forms;
using System.Windows;
using System.Collections.Generic;
using System.Data;
using System.Xml.XPath;
using ABB.Robotics.RobotStudio.Controllers;
using ABB.Robotics.Controllers;
using ProcessPac.ppSupport;

using ProcessPac;
using ProcessPac.ObjectLogic;

namespace ProcessPac.PathImportExport
{
    public class PpPathFile
    {
        /// <summary>
        /// Cache behind RapidNames, built on first access and never cleared by this class.
        /// </summary>
        private PpAllRapidNames _RapidNames;
        /// <summary>
        /// Public and replaceable. Import overwrites it, and RapidNames captures whichever instance
        /// is present on its first access.
        /// </summary>
        public PpXmlRapidDescription XmlRapidDescription = new PpXmlRapidDescription();

        public enum eReferenceType { WorldCoordinateSystem = 0, MechanismBase, UCS, WorkObject, RcsFirstProcessStart }
        public enum eFileType { Unkown = 0, ProcessSection, PathViewSection, Path, Part }

        public PpPathFile()
        {
         
        }

        public PpPathFile(PpXmlRapidDescription XmlRapidDescription)
        {
            this.XmlRapidDescription = XmlRapidDescription;
        }

        /// <summary>
        /// Returns 0, the value of eFileType.Unkown, when no description is held, and otherwise
        /// passes the stored number through.
        /// </summary>
        public int FileType
        {
            get
            {
                if (XmlRapidDescription == null) return 0;
                return XmlRapidDescription.FileType;
            }
        }

        /// <summary>
        /// Any failure while opening or deserializing is caught and leaves a fresh default
        /// description. A failed read therefore shows up as an empty description rather than as an
        /// exception.
        /// </summary>
        public void Import(string FileName)
        {
            TextReader t = null;
            try
            {
                t = new StreamReader(FileName);
                XmlTextReader r = new XmlTextReader(t);
                // With a null resolver the reader does not fetch external DTDs or entities that
                // the file refers to.
                r.XmlResolver = null;
                System.Xml.Serialization.XmlSerializer x =  new System.Xml.Serialization.XmlSerializer(typeof(PpXmlRapidDescription));
                XmlRapidDescription = (PpXmlRapidDescription)x.Deserialize(r);
                t.Close();                
            }
            catch 
            {
                XmlRapidDescription = new PpXmlRapidDescription();
                if(t != null) t.Close();
            }
        }

        public void Save(string FileName)
        {
            // The description is serialized in memory first; the target file is only deleted and
            // rewritten once serialization has succeeded, so a failed serialization keeps the old file.
            System.Xml.Serialization.XmlSerializer x =  new System.Xml.Serialization.XmlSerializer(typeof(PpXmlRapidDescription));
            StringBuilder b = new StringBuilder();
            MemoryStream m = new MemoryStream();
            TextWriter t =  new StreamWriter(m);
            try
            {
                x.Serialize(t, XmlRapidDescription);
                t.Flush();
                InterfaceHelper.DeleteFile(FileName);
                File.WriteAllBytes(FileName, m.ToArray());
                t.Close();   
            }
            catch (Exception e) 
            {
                // On failure the error is logged and rethrown, so the caller can tell that the
                // save did not succeed.
                if(t != null) t.Close();
                MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_SavePathFile") + ", ", e.Message );
                throw;
            }
        }

        /// <summary>
        /// Built once from the description held at the first access. A later Import or a new
        /// assignment of XmlRapidDescription does not rebuild it.
        /// </summary>
        public PpAllRapidNames RapidNames
        {
            get
            { 
                if (_RapidNames == null)
                {
                    _RapidNames = new PpAllRapidNames(XmlRapidDescription);
                }
                return _RapidNames;
            }
        }
    }

    /// <summary>
    /// Maps every RAPID name found in a description to a replacement name, where an empty string
    /// means no replacement has been chosen yet.
    /// </summary>
    public class PpAllRapidNames
    {
        private Dictionary<string, string> _RapidNames;

        public PpAllRapidNames(PpXmlRapidDescription XmlRapidDescription)
        {
            _RapidNames = new Dictionary<string, string>();

            // A part description takes precedence. When it is present, the path description is not
            // consulted at all.
            if(XmlRapidDescription.PartDescription != null)
            {
                this.AddNameToRapidNames(XmlRapidDescription.PartDescription.PartName);
                this.AddNameToRapidNames(XmlRapidDescription.PartDescription.PathBeforeName);
                this.AddNameToRapidNames(XmlRapidDescription.PartDescription.PathAfterName);
                if (XmlRapidDescription.PartDescription.PartDataDescription != null)
                {
                    this.AddNameToRapidNames(XmlRapidDescription.PartDescription.PartDataDescription.DataName);
                }
            }
            else if (XmlRapidDescription.PathDescription != null)
            {
                this.AddNameToRapidNames(XmlRapidDescription.PathDescription.PathName);
                if (XmlRapidDescription.PathDescription.MenuDataDescription != null)
                {
                    this.AddNameToRapidNames(XmlRapidDescription.PathDescription.MenuDataDescription.DataName);
                }
            }            

            // Generic data names are added in list order, and a name already collected is kept
            // only once.
            if (XmlRapidDescription.GenericDataDescriptions != null)
            {
                for (int i = 0; i < XmlRapidDescription.GenericDataDescriptions.List.Count; i++)
                {
                    PpGenericDataDescription Descr = XmlRapidDescription.GenericDataDescriptions.List[i];
                    this.AddNameToRapidNames(Descr.DataName);
                }
            }            

            if (XmlRapidDescription.ProcedureDescriptions != null)
            {
                foreach (PpProcedureDescription PD in XmlRapidDescription.ProcedureDescriptions)
                {
                    foreach (PpInstructionDescription Instr in PD.InstructionList)
                    {
                        // Only motion instructions contribute. Each of the five optional target
                        // slots adds its name when set, so an instruction with both a to-point and
                        // a circ-point adds both names.
                        if (Instr.IsMotionInstruction)
                        {
                            PpTargetData TD = Instr.TargetData;

                            if (TD.ToPoint != null)
                            {
                                this.AddNameToRapidNames(TD.ToPoint.TargetName);
                            }
                            if (TD.CircPoint != null)
                            {
                                this.AddNameToRapidNames(TD.CircPoint.TargetName);
                            }
                            if (TD.ViaPoint != null)
                            {
                                this.AddNameToRapidNames(TD.ViaPoint.TargetName);
                            }
                            if (TD.ToJointPoint != null)
                            {
                                this.AddNameToRapidNames(TD.ToJointPoint.TargetName);
                            }
                            if (TD.ViaJointPoint != null)
                            {
                                this.AddNameToRapidNames(TD.ViaJointPoint.TargetName);
                            }
                        }
                    }
                }                
            }

            // Called procedures are scanned the same way as the main procedures, so a target used
            // in both appears once in the map.
            if (XmlRapidDescription.CalledProcedureDescriptionsA != null)
            {
                foreach (PpProcedureDescription PD in XmlRapidDescription.CalledProcedureDescriptionsA)
                {
                    foreach (PpInstructionDescription Instr in PD.InstructionList)
                    {
                        if (Instr.IsMotionInstruction)
                        {
                            PpTargetData TD = Instr.TargetData;

                            if (TD.ToPoint != null)
                            {
                                this.AddNameToRapidNames(TD.ToPoint.TargetName);
                            }
                            if (TD.CircPoint != null)
                            {
                                this.AddNameToRapidNames(TD.CircPoint.TargetName);
                            }
                            if (TD.ViaPoint != null)
                            {
                                this.AddNameToRapidNames(TD.ViaPoint.TargetName);
                            }
                            if (TD.ToJointPoint != null)
                            {
                                this.AddNameToRapidNames(TD.ToJointPoint.TargetName);
                            }
                            if (TD.ViaJointPoint != null)
                            {
                                this.AddNameToRapidNames(TD.ViaJointPoint.TargetName);
                            }
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Overload that discards the replacement name.
        /// </summary>
        public bool NameHasBeenDefined(string DescriptionName)
        {
            string NewName = "";
            return NameHasBeenDefined(DescriptionName, out NewName);
        }

        // Returns true only if the name is in the list and has been given a non-empty new name
        public bool NameHasBeenDefined(string DescriptionName, out string NewName)
        {
            // Empty names never count as defined, matching AddNameToRapidNames, which never stores
            // them.
            if (DescriptionName == "") 
            {
                NewName = "";
                return false;
            }

            // When the name is absent, TryGetValue leaves NewName null. A known name without a
            // replacement yields false with an empty NewName.
            if(_RapidNames.TryGetValue(DescriptionName, out NewName) && NewName != "") 
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void UpdateRapidList(string DescriptionName, string NewName)
        {
            // Only names collected by the constructor can be assigned, and unknown names are
            // ignored. Passing an empty NewName makes NameHasBeenDefined report false again for
            // that name.
            if (_RapidNames.ContainsKey(DescriptionName)) 
            {
                _RapidNames[DescriptionName] = NewName;
            }
        }

        /// <summary>
        /// Checks original names only. Replacement names stored as values are not searched.
        /// </summary>
        public bool ListContains(string RapdiName)
        {
            return _RapidNames.ContainsKey(RapdiName);
        }

        public string AutoCreateTargetName(RsTask Task)
        {
            LgTask TaskLg = new LgTask(Task);
            string Prefix = TaskLg.DefaultTargetPrefix;
            // Candidates start one past the task's current target count and count upward. For
            // example, with 10 targets the first try is the prefix followed by 11, then 12, and so
            // on. The search stops at the first name that is valid in the task and is not an
            // original name in this map.
            int StartIndex = TaskLg.Task.Targets.Count;
            StartIndex++;

            string TargetName = Prefix + StartIndex.ToString();
            while (!TaskLg.Task.IsValidRapidNameInTaskScope(TargetName) || this.ListContains(TargetName))
            {
                StartIndex++;
                TargetName = Prefix + StartIndex.ToString();
            }

            return TargetName;
        }

        public string AutoCreateRapidDataName(RsTask Task, string InitialName)
        {
            LgTask TaskLg = new LgTask(Task);
            
            int Start;
            // Start receives a number from RemoveIndexNumber along with the prefix. The loop
            // increments it before building the first candidate, so if Start is 3 the first try
            // ends in 4.
            string Prefix = PpHelper.RemoveIndexNumber(InitialName, out Start);

            // Placeholder only, because the do-while body runs at least once and always replaces
            // it.
            string NewName = "Default";            

            int MaxLength = TaskLg.MaxRapidNameLength;

            do
            {
                Start++;
                // Each candidate is cut to the task's maximum RAPID name length by
                // TrimStringLengthKeepEnd before it is checked.
                NewName = PpHelper.TrimStringLengthKeepEnd( Prefix + Start.ToString(), MaxLength, true);
            } while (!TaskLg.Task.IsValidRapidNameInTaskScope(NewName) || ListContains(NewName));

            return NewName;
        }

        /// <summary>
        /// Empty names are skipped and repeated names keep their first entry, so the map holds each
        /// name once with an empty replacement.
        /// </summary>
        private void AddNameToRapidNames(string RapidName)
        {
            if(RapidName != string.Empty)
            {
                if(!_RapidNames.ContainsKey(RapidName))
                {
                    _RapidNames.Add(RapidName, string.Empty);
                }
            }
        }
    }
}
