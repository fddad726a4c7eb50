/*
 * Creates or updates RAPID data declarations in a RobotStudio task from PpGenericDataDescription
 * objects. All lookups, additions and removals go through the LgTask wrapper built once in the
 * constructor. UpdateGenericData either syncs an already declared item's module, storage type and
 * initial expression, or picks a module sync setting and falls through to CreateNew.
 * CreateNewDefaultData fills a description from the application's default data and also ends in
 * CreateNew. The three CreateNew overloads all reach the four-argument form, which may first
 * rename the item, then builds a robtarget with a hidden target or a generic declaration, and
 * otherwise handles a name clash.
 */
using System;

namespace ProcessPac.GenericData
{
    class CreateGenericData
    {

        /// <summary>
        /// Task wrapper shared by every method; set in the constructor and never replaced, so one
        /// instance always works on the same task.
        /// </summary>
        private ProcessPac.ObjectLogic.LgTask _LgTask;


        // ********** Contructor / Destructor ********** 

        public CreateGenericData(ABB.Robotics.RobotStudio.Stations.RsTask Task)
        {
            _LgTask = new ProcessPac.ObjectLogic.LgTask(Task);
        }

        // ********** Public Methods ********** 

        public bool UpdateGenericData(ProcessPac.ObjectLogic.PpGenericDataDescription GenericDataDescription, bool IsSystemModule)
        {
            // A true result means the item already exists and goes through the update path below.
            // Otherwise control falls through to the creation code after this block.
            if (_LgTask.DataDeclared(GenericDataDescription.DataName, GenericDataDescription.DataType, false, true) == true)
            {
                bool Updated = false;
                ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration GenericData;
                // Lookup by both type and name. A null result here makes the method return false
                // even though DataDeclared reported the item as present.
                GenericData = _LgTask.FindGenericDataByTypeAndName(GenericDataDescription.DataType, GenericDataDescription.DataName);
                if (GenericData != null)
                {
                    ProcessPac.ObjectLogic.LgGenericDataDeclaration LgGenericData = new ProcessPac.ObjectLogic.LgGenericDataDeclaration(GenericData);

                    // "SetModuleAsUserModule"
                    if (GenericData.ModuleName != GenericDataDescription.ModuleName)
                    {
                        // The three module blocks run in order, and a later match overrides the
                        // sync setting set by an earlier one. Example: the item sits in another
                        // module and the description names the process data module. The first
                        // block sets DefinedModule, and the second then replaces it with
                        // ProcDataModule.
                        Updated = true;
                        LgGenericData.SyncToModuleSetting = (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.DefinedModule;
                        GenericData.ModuleName = GenericDataDescription.ModuleName;
                    }

                    // "SetModuleAsProcessDataModule"
                    if(GenericDataDescription.ModuleName == _LgTask.VcProcDataModuleName)
                    {
                        // This block runs whenever the description names the process data module,
                        // even if the item is already there. In that case Updated is still set and
                        // a log line is written.
                        Updated = true;
                        LgGenericData.SyncToModuleSetting = (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.ProcDataModule;
                        GenericData.ModuleName = GenericDataDescription.ModuleName;
                    }

                    // "SetModuleAsCalibModule"
                    if(GenericDataDescription.ModuleName == _LgTask.VcCalibDataModuleName)
                    {
                        // Same as the process data block, for the calibration module. Because it
                        // comes last, it wins if both module names were equal.
                        Updated = true;
                        LgGenericData.SyncToModuleSetting = (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.CalibDataModule;
                        GenericData.ModuleName = GenericDataDescription.ModuleName;

                    }

                    // Update storage type
                    if ((int)GenericData.StorageType != GenericDataDescription.RapidStorageType)
                    {
                        // Storage types are compared as integers because the description holds the
                        // RapidStorageType as an int.
                        Updated = true;
                        GenericData.StorageType = (ABB.Robotics.RobotStudio.Stations.RapidStorageType)GenericDataDescription.RapidStorageType;
                    }

                    //Set initalexpression
                    if (LgGenericData.GenericDataDeclaration.InitialExpression != GenericDataDescription.Expression)
                    {
                        // The storage type was updated above, so this test sees the new value.
                        // Example: a description with Constant storage and a different expression
                        // first switches the item to Constant, and then its expression is left
                        // unchanged.
                        if (GenericData.StorageType != ABB.Robotics.RobotStudio.Stations.RapidStorageType.Constant)// Constaint naot supported
                        {
                            Updated = true;
                            LgGenericData.GenericDataDeclaration.InitialExpression = GenericDataDescription.Expression;
                        }
                    }

                    // Name used only in the log text. Program and process data sync replace it
                    // with fixed labels, while calibration sync keeps the real module name.
                    string ModuleName = GenericData.ModuleName;
                    if (LgGenericData.SyncToProgramModule == true)
                    {
                        ModuleName = "ProgramData";
                    }
                    else if (LgGenericData.SyncToProcDataModule == true)
                    {
                        ModuleName = "ProcessData";
                    }

                            // Output message
                    if (Updated == true)
                    {
                        // The log line shows the description's expression, even when that
                        // expression was not applied because the data is Constant.
                        MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Information, _LgTask.Task.Name, ProcessPac.ResManager.GetString("OUTPUT_Updated") + ": " + ModuleName + " " + GenericData.StorageType.ToString() + " " + GenericDataDescription.DataType + " " + GenericDataDescription.DataName + ":=" + GenericDataDescription.Expression);
                    }
                    // An item found by type and name always returns true, whether or not anything
                    // changed.
                    return true;
                }
                else
                {
                    return false;
                }

            }
            // Undeclared robtarget and jointtarget items are not created on this path; the method
            // just returns true. The comparison ignores case through ToLower.
            if (GenericDataDescription.DataType.ToLower() != "robtarget" && GenericDataDescription.DataType.ToLower() != "jointtarget" )
            {

                // The sync setting is chosen only by comparing module names, so ProgramModule is
                // never picked here.
                if(GenericDataDescription.ModuleName == _LgTask.VcProcDataModuleName)
                {
                    GenericDataDescription.SyncToModuleSetting = (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.ProcDataModule;
                }
                else if (GenericDataDescription.ModuleName == _LgTask.VcCalibDataModuleName)
                {
                    GenericDataDescription.SyncToModuleSetting = (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.CalibDataModule;
                }
                else
                {
                    GenericDataDescription.SyncToModuleSetting = (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.DefinedModule;
                }

                // Passing false for ShowUserMessage sends a name clash to the already-defined
                // handling instead of the invalid-name message. This overload also passes no
                // RapidNames, so no renaming happens.
                return CreateNew(GenericDataDescription, false);
            }
            else
            {
                return true;
            }
        }



        public bool CreateNewDefaultData(string DataType, string DataName)
        {
            // Returns false when the default data has no entry for this type.
            if (ProcessPac.ppSupport.AppSettings.DefaultRapidData.GenericRapidDatas.ContainsDataType(DataType))
            {
                ProcessPac.ObjectLogic.PpGenericDataDescription GenericData;
                // Takes the first default description for the type, then gives it the requested
                // name before creating it.
                GenericData = ProcessPac.ppSupport.AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType(DataType);
                GenericData.DataName = DataName;
                // True for ShowUserMessage means an invalid or clashing name only builds the
                // InvalidRapidName user message. The already-defined handling is skipped.
                return CreateNew(GenericData,true);
            }
            return false;

        }

        public bool CreateNew(ProcessPac.ObjectLogic.PpGenericDataDescription GenericData, bool ShowUserMessage)
        {
            // Passes null names and false, so the renaming step in the full overload is skipped.
            return CreateNew(GenericData, ShowUserMessage, null, false);
        }

        public bool CreateNew(ProcessPac.ObjectLogic.PpGenericDataDescription GenericData, bool ShowUserMessage, ProcessPac.PathImportExport.PpAllRapidNames RapidNames)
        {
            // With a name list supplied, renaming is enabled.
            return CreateNew(GenericData, ShowUserMessage, RapidNames, true);
        }
        public bool CreateNew(ProcessPac.ObjectLogic.PpGenericDataDescription GenericData, bool ShowUserMessage, ProcessPac.PathImportExport.PpAllRapidNames RapidNames, bool CreateNewProgramData)
        {
            string NewRapidName;
            // Renaming applies only when it is enabled, a name list exists, and the item targets
            // the program module.
            if ((CreateNewProgramData == true) && (RapidNames != null) && (GenericData.SyncToModuleSetting == (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.ProgramModule))
            {
                // A name already recorded in the list counts as handled. The method returns true
                // without creating anything.
                if (RapidNames.NameHasBeenDefined(GenericData.DataName) == false)
                {
                    // Data name not previously defined
                    if (_LgTask.Task.IsValidRapidNameInTaskScope(GenericData.DataName) == false)
                    {
                        // A name that is not valid in the task gets a generated replacement. The
                        // old-to-new pair is recorded so later items that share the original name
                        // find it, and the description takes the new name.
                        NewRapidName = RapidNames.AutoCreateRapidDataName(_LgTask.Task, GenericData.DataName);
                        RapidNames.UpdateRapidList(GenericData.DataName, NewRapidName);
                        GenericData.DataName = NewRapidName;

                    }
                }
                else
                {
                    return true;
                }


            }
            
            // A false result here leads to the clash handling in the else branch at the end of the
            // method.
            if (_LgTask.Task.IsValidRapidNameInTaskScope(GenericData.DataName) == true)
            {
                ABB.Robotics.RobotStudio.Stations.RsRobTarget RobTarget;
                ABB.Robotics.RobotStudio.Stations.RsTarget Target;
                try
                {
                    // For robtargets, the module name, expression and sync setting in the
                    // description are not applied. The log always says ProgramData.
                    if (GenericData.DataType.ToLower() == "robtarget")
                    {
                        RobTarget = new ABB.Robotics.RobotStudio.Stations.RsRobTarget();
                        RobTarget.Name = GenericData.DataName;
                        RobTarget.StorageType = (ABB.Robotics.RobotStudio.Stations.RapidStorageType)GenericData.RapidStorageType;
                        _LgTask.Task.DataDeclarations.Add(RobTarget);
                        // The target is tied to the wobj0 work object and kept hidden, so the
                        // robtarget has a station target without cluttering the view.
                        Target = new ABB.Robotics.RobotStudio.Stations.RsTarget(_LgTask.FindWorkObject("wobj0"), RobTarget);
                        Target.Name = RobTarget.Name;
                        Target.ShowReferenceFrame = false;
                        Target.ShowName = false;
                        Target.Visible = false;
                        _LgTask.Task.Targets.Add(Target);
                        MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Information, _LgTask.Task.Name, ResManager.GetString ("OUTPUT_Created") + ": ProgramData " + RobTarget.StorageType.ToString() + "  " + RobTarget.TypeDisplayName + "  " + RobTarget.Name + ";");
                        return true;
                    }
                    else
                    {
                        ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration GenericDataDec;
                        string NameSyntax;
                        // A positive ArrayLength makes a one-dimensional array. Example: name "p"
                        // with length 5 gives the declaration dimensions {5} and the log text
                        // "p{5}".
                        if (GenericData.ArrayLength > 0)
                        {
                            GenericDataDec = new ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration(GenericData.DataName, GenericData.DataType, new int[] { GenericData.ArrayLength });
                            NameSyntax = GenericDataDec.Name + "{" + GenericData.ArrayLength.ToString() + "}";

                        }
                        else
                        {
                            GenericDataDec = new ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration(GenericData.DataName, GenericData.DataType);
                            NameSyntax = GenericDataDec.Name;

                        }

                        // An empty expression leaves the declaration's own initial value
                        // untouched.
                        if (GenericData.Expression != string.Empty)
                        {
                            GenericDataDec.InitialExpression = GenericData.Expression;
                        }

                        GenericDataDec.StorageType = (ABB.Robotics.RobotStudio.Stations.RapidStorageType)GenericData.RapidStorageType;
                        // Storage type, synchronize flag and module are set before the declaration
                        // is added to the task.
                        GenericDataDec.Synchronize = true;
                        GenericDataDec.ModuleName = GenericData.ModuleName;
                        _LgTask.Task.DataDeclarations.Add(GenericDataDec);

                        // The sync setting is applied after adding, with priority program, then
                        // process data, then calibration, then the defined module.
                        ProcessPac.ObjectLogic.LgGenericDataDeclaration LgGenericDataDec = new ProcessPac.ObjectLogic.LgGenericDataDeclaration(GenericDataDec);
                        if (GenericData.SyncToProgramModule == true)
                        {
                            LgGenericDataDec.SyncToModuleSetting = (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.ProgramModule;
                        }
                        else if (GenericData.SyncToProcDataModule == true)
                        {
                            LgGenericDataDec.SyncToModuleSetting = (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.ProcDataModule;
                        }
                        else if (GenericData.SyncToCalibDataModule == true)
                        {
                            LgGenericDataDec.SyncToModuleSetting = (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.CalibDataModule;
                        }
                        else
                        {
                            LgGenericDataDec.SyncToModuleSetting = (int)ProcessPac.ObjectLogic.LgGenericDataDeclaration.eSyncToModuleSetting.DefinedModule;
                        }

                        // Uses the same label mapping as the update path, so program and process
                        // data items are logged under fixed module names.
                        string ModuleName = LgGenericDataDec.GenericDataDeclaration.ModuleName;
                        if(LgGenericDataDec.SyncToProgramModule == true)
                        {
                            ModuleName = "ProgramData";
                        }else if(LgGenericDataDec.SyncToProcDataModule == true)
                        {
                            ModuleName = "ProcessData";
                        }

                        // The expression appears in the log only when the description supplied
                        // one.
                        if (GenericData.Expression != string.Empty)
                        {
                            MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Information, _LgTask.Task.Name, ResManager.GetString("OUTPUT_Created") + ": " + ModuleName + " " + GenericDataDec.StorageType.ToString() + "  " + GenericDataDec.DataType + "  " + NameSyntax + " := " + GenericDataDec.InitialExpression + ";");
                        }
                        else
                        {
                            MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Information, _LgTask.Task.Name, ResManager.GetString("OUTPUT_Created") + ": " + ModuleName + " " + GenericDataDec.StorageType.ToString() + "  " + GenericDataDec.DataType + "  " + NameSyntax  + ";");
                        }

                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception during creation is logged as a warning with the exception
                    // message, and the method returns false.
                    MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Warning, ProcessPac.ResManager.GetString("OUTPUT_CreateGenericData"), ex.Message);
                    return false;
                }

            }
            else
            {
                if (ShowUserMessage == true)
                {
                    // Only the message object is constructed here; nothing else is changed for an
                    // invalid name in this case.
                    ProcessPac.OtherForms.UserMessage MessageForm = new ProcessPac.OtherForms.UserMessage(GenericData.DataName, ProcessPac.OtherForms.UserMessage.eType.InvalidRapidName);
                }
                else
                {
                    
                    // Data already defined
                    ABB.Robotics.RobotStudio.Stations.RsGenericDataDeclaration TestData;
                    // When an item with this type and name exists, it is updated from the
                    // description and reported as already present. The method still returns false.
                    TestData = _LgTask.FindGenericDataByTypeAndName(GenericData.DataType, GenericData.DataName);
                    if (TestData != null)
                    {
                        ProcessPac.ObjectLogic.LgGenericDataDeclaration LgTestData = new ProcessPac.ObjectLogic.LgGenericDataDeclaration(TestData);
                        LgTestData.Update(GenericData);
                        MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Information, _LgTask.Task.Name, ResManager.GetString("MSG_DataAlreadyPresent") + ": " + TestData.ModuleName + " " + TestData.StorageType.ToString() + "  " + TestData.DataType + "  " + TestData.Name + " := " + TestData.InitialExpression + ";");
                    }
                    else
                    {
                        // A name match with a different type is logged as an error, and the user
                        // is asked whether to delete the existing item. The new item is not
                        // created in this call, even if the user agrees.
                        TestData = _LgTask.FindGenericDataByName(GenericData.DataName);
                        if (TestData != null)
                        {
                            MainClass.OutputLog( ABB.Robotics.RobotStudio.LogMessageSeverity.Error, _LgTask.Task.Name, ResManager.GetString ("MSG_Data") + ": " + TestData.DataType + " " + GenericData.DataName + " " + ResManager.GetString("MSG_PresentButDifferentType"));
                            ProcessPac.OtherForms.UserMessage MessageForm = new ProcessPac.OtherForms.UserMessage(TestData.DataType + " " + GenericData.DataName, ProcessPac.OtherForms.UserMessage.eType.DeleteGenData2);
                            if (MessageForm.ShowMessageYesNo(System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                            {
                                _LgTask.Task.DataDeclarations.Remove(TestData);
                            }
                        }
                        else
                        {
                            // No matching item was found by type or by name, yet the name was
                            // still rejected. This case reuses the different-type message.
                            MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, _LgTask.Task.Name, ResManager.GetString ("MSG_Data") + ": " + GenericData.DataName + " " + ResManager.GetString("MSG_PresentButDifferentType"));
                        }

                    }
                }
                
                // False covers every clash outcome, including when existing data was updated or
                // removed.
                return false;
            }

        }

    }
}
