/*
 * Wraps one RAPID task of a controller, found by name, and changes its program through files: it
 * writes temporary .pgf program descriptions and RAPID module text files to the system temp
 * folder, then has the task load them. Enabling, loading and module deletion run under mastership,
 * which is requested only when the client is not already master, except in LoadModuleFromFile,
 * which always requests it. Loading also requires RAPID execution to be stopped. SetProgramName
 * and RemovePpTempSimulationModule load a program holding only the placeholder module mPpTempSim
 * and then delete that module. Failures are mostly logged rather than thrown, and the bool methods
 * report them as false.
 */
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.RobotStudio;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ProcessPac.ppSupport;
using System.Threading;
using System.Windows.Forms;


namespace ProcessPac.WELSAVO
{
  class LgVcTask
  {
    /// <summary>
    /// Task the rest of the class acts on. It stays null when no task of the controller has exactly
    /// the given name, because pvFindTaskByName compares names case-sensitively.
    /// </summary>
    public ABB.Robotics.Controllers.RapidDomain.Task VcTask;

    /// <summary>
    /// Controller that owns the task, used to request mastership and to read execution status.
    /// </summary>
    private Controller _VirtController;

    public LgVcTask(Controller VirtController, string TaskName)
    {
      _VirtController = VirtController;

      VcTask = pvFindTaskByName(TaskName);
    }

    /// <summary>
    /// Linear scan of the controller's tasks that returns the first one whose name matches exactly,
    /// or null when none does; a name that differs only in letter case is not found.
    /// </summary>
    private ABB.Robotics.Controllers.RapidDomain.Task pvFindTaskByName(string TaskName)
    {
      ABB.Robotics.Controllers.RapidDomain.Task[] taskArray = _VirtController.Rapid.GetTasks();
      for (int i = 0; i < taskArray.Length; i++)
      {
        if (taskArray[i].Name == TaskName)
        {
          return taskArray[i];
        }
      }
      return null;
    }

    /// <summary>
    /// Compares names after invariant lower-casing, so "MainModule" and "mainmodule" match. Stops
    /// at the first hit and returns false for a task without modules.
    /// </summary>
    public bool ContainsModule(string ModuleName)
    {

      bool result = false;
      foreach (ABB.Robotics.Controllers.RapidDomain.Module module in this.VcTask.GetModules())
      {
        if (module.Name.ToLower(CultureInfo.InvariantCulture) == ModuleName.ToLower(CultureInfo.InvariantCulture))
        {
          result = true;
          break;
        }
      }

      return result;
    }


    /// <summary>
    /// Returns true when any searched module holds a procedure of that name, compared
    /// case-insensitively. A module is searched only when it is open or SearchClosedModules is set,
    /// and also only when it is not a system module or IncludeSystemModules is set; with both flags
    /// false, only open user modules count.
    /// </summary>
    public bool ContainsProcedure(string ProcedureName, bool SearchClosedModules, bool IncludeSystemModules)
    {
      //Loop through all the modules
      bool result = false;
      foreach (ABB.Robotics.Controllers.RapidDomain.Module module in this.VcTask.GetModules())
      {
        // In C# the | operator binds tighter than &&, so this reads (open | searchClosed) &&
        // (notSystem | includeSystem). Because | evaluates both sides, pvIsOpenModule runs for
        // every module.
        if (pvIsOpenModule(module) | (SearchClosedModules) && (!module.IsSystem) | (IncludeSystemModules))
        {
          // Search settings are rebuilt for each module and restricted to procedure symbols, with
          // global symbols included and no recursion.
          ABB.Robotics.Controllers.RapidDomain.RapidSymbolSearchProperties properties = new ABB.Robotics.Controllers.RapidDomain.RapidSymbolSearchProperties();
          properties.SearchMethod = ABB.Robotics.Controllers.RapidDomain.SymbolSearchMethod.Block;
          properties.GlobalSymbols = true;
          properties.Recursive = false;
          properties.Types = SymbolTypes.Procedure;

          //Get symbol in module
          ABB.Robotics.Controllers.RapidDomain.RapidSymbol[] rapidSymbolList = pvGetRapidSymbolsInModule(module, properties, string.Empty, string.Empty);

          //check if array is not empty
          if (rapidSymbolList != null)
          {
            // A null list, meaning the search threw, skips the module. The loop does not stop at a
            // match, so later modules are still searched; result only ever changes from false to
            // true.
            foreach (ABB.Robotics.Controllers.RapidDomain.RapidSymbol rapidSymbol in rapidSymbolList)
            {
              try
              {
                if (rapidSymbol.Name.ToLower(CultureInfo.InvariantCulture) == ProcedureName.ToLower(CultureInfo.InvariantCulture))
                {
                  result = true;
                }
              }
              catch (Exception e)
              {
                // A failure while reading one symbol is logged, and the remaining symbols are
                // still checked.
                MainClass.OutputLog(this.VcTask.Name + " SearchTaskForProcName Error: ", e.Message);
              }
            }
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Returns true without writing when the task already has the requested state. Otherwise it
    /// writes directly if this client holds mastership, or inside a requested mastership that the
    /// using block gives back on exit. Any exception is logged and yields false.
    /// </summary>
    public bool SetEnable(bool Enabled)
    {
      bool success = false;

      try
      {
        if (this.VcTask.Enabled != Enabled)
        {
          if (_VirtController.Rapid.IsMaster)
          {
            this.VcTask.Enabled = Enabled;
            success = true;
          }
          else
          {
            using (Mastership MasterShip = Mastership.Request(_VirtController))
            {
              this.VcTask.Enabled = Enabled;
              success = true;
            }
          }
        }
        else
        {
          success = true;
        }
      }
      catch (ABB.Robotics.GeneralException exception1)
      {
        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_SET_ENABLE_TO") + ": " + Enabled.ToString() + ResManager.GetString("OUTPUT_FAILED"), exception1.Message);
      }
      catch (ABB.Robotics.TimeoutException exception2)
      {
        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_SET_ENABLE_TO") + ": " + Enabled.ToString() + ResManager.GetString("OUTPUT_FAILED"), exception2.Message);
      }
      catch
      {
        // This bare catch handles any other exception; it has no exception object, so the log
        // entry gets an empty detail.
        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_SET_ENABLE_TO") + ": " + Enabled.ToString() + ResManager.GetString("OUTPUT_FAILED"), "");
      }

      return success;
    }

    

    /// <summary>
    /// Builds ProgramName.pgf in the temp folder with entry routine main and one Module entry per
    /// list item, writes each module file beside it, then loads the result into the task. For
    /// example, "P1" with modules A and B gives P1.pgf listing A and B with their FileExtension
    /// values. Failures are logged, not returned.
    /// </summary>
    public void LoadEmptyProgram(string ProgramName, PpModuleInfoList ModuleList, bool UnloadProgramFirst)
    {
      // Double-quote character used to build the XML attribute values.
      char quote = '\x0022';
      string ProgramPath = System.IO.Path.GetTempPath();
      string PathToProgramFile = (ProgramPath + ProgramName) + ".pgf";

      // Any old file of the same name is removed first so the writer starts from a fresh file.
      InterfaceHelper.DeleteFile(PathToProgramFile);


      TextWriter writer = new StreamWriter(PathToProgramFile);
      try
      {
        writer.WriteLine("<?xml version=" + quote.ToString() + "1.0" + quote.ToString() + " encoding=" + quote.ToString() + "ISO-8859-1" + quote.ToString() + "?>");
        writer.WriteLine(("<Program entry=" + quote.ToString() + "main") + quote.ToString() + ">");
        if (ModuleList.Count > 0)
        {
          string tempPath = System.IO.Path.GetTempPath();
          // Each module file is written before its entry, so every module named in the .pgf exists
          // on disk when the program loads. An empty list gives a program with no modules. A
          // resource module (the calibration data) gets its text from the add-in's resources.
          for (int i = 0; i < ModuleList.Count; i++)
          {
            CreateModule(tempPath, ModuleList[i]);
            writer.WriteLine(("  <Module>" + ModuleList[i].Name) + ModuleList[i].FileExtension + "</Module>");
          }
        }

        writer.WriteLine("</Program>");
        // Closing the writer before the load flushes the program file to disk, so the controller
        // reads the complete text.
        writer.Close();

        if (LoadProgramFromFile(PathToProgramFile, UnloadProgramFirst) == false)
        {
          MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_LoadEmptyProgram") + ", ", ResManager.GetString("OUTPUT_FAILED"));
        }
      }
      catch (Exception e)
      {
        if (writer != null)
        {
          writer.Close();
        }
        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_LoadEmptyProgram") + ", ", e.Message);
      }
    }

    /// <summary>
    /// Loads a .pgf into the task in Replace mode and returns whether the load call completed.
    /// RAPID execution must be Stopped; in any other state the method logs the current status and
    /// returns false without loading.
    /// </summary>
    public bool LoadProgramFromFile(string FileName, bool UnloadProgramFirst)
    {
      bool success = false;
      string tempFileName = FileName;

      // When the given file is missing, a fallback name is tried: a file name part longer than 32
      // characters is cut to its first 32 and given the .pgf extension in the same folder. A
      // 40-character name therefore looks for its first 32 characters plus .pgf, while a shorter
      // name is looked up unchanged. If the fallback is also absent, false is returned without
      // logging.
      if (File.Exists(FileName) == false)
      {
        string FileNameWithoutExtension = Path.GetFileNameWithoutExtension(FileName);
        string PathWithoutFile = Path.GetDirectoryName(FileName);
        if (FileNameWithoutExtension.Length > 32)
        {
          tempFileName = Path.Combine(PathWithoutFile, FileNameWithoutExtension.Substring(0, 32) + ".pgf");
        }
        if (File.Exists(tempFileName) == false)
        {
          return false;
        }
      }
      try
      {
        // Both branches do the same work; the second first requests mastership and releases it
        // when the using block ends.
        if (_VirtController.Rapid.IsMaster)
        {
          if (_VirtController.Rapid.ExecutionStatus == ExecutionStatus.Stopped)
          {
            // Each Sleep blocks the calling thread for one second, so a successful call takes at
            // least one second, or two with UnloadProgramFirst.
            if (UnloadProgramFirst)
            {
              VcTask.DeleteProgram();
              Thread.Sleep(1000);
            }
            VcTask.LoadProgramFromFile(tempFileName, RapidLoadMode.Replace);
            Thread.Sleep(1000);
            success = true;
          }
          else
          {
            MainClass.OutputLog(LogMessageSeverity.Error, this.VcTask.Name + " " + ResManager.GetString("OUTPUT_LOAD_PROGRAM_FROM_FILE") + " : " + ResManager.GetString("OUTPUT_WRONG_EXECUTION_STATUS") + ": " + _VirtController.Rapid.ExecutionStatus.ToString(), "");
          }
        }
        else
        {
          using (Mastership MasterShip = Mastership.Request(_VirtController))
          {
            if (_VirtController.Rapid.ExecutionStatus == ExecutionStatus.Stopped)
            {
              if (UnloadProgramFirst)
              {
                VcTask.DeleteProgram();
                Thread.Sleep(1000);
              }
              VcTask.LoadProgramFromFile(tempFileName, RapidLoadMode.Replace);
              Thread.Sleep(1000);
              success = true;
            }
            else
            {
              MainClass.OutputLog(LogMessageSeverity.Error, this.VcTask.Name + " " + ResManager.GetString("OUTPUT_LOAD_PROGRAM_FROM_FILE") + " : " + ResManager.GetString("OUTPUT_WRONG_EXECUTION_STATUS") + ": " + _VirtController.Rapid.ExecutionStatus.ToString(), "");
            }
          }
        }
      }
      catch (ABB.Robotics.GeneralException e)
      {
        MainClass.OutputLog(LogMessageSeverity.Error, this.VcTask.Name + " " + ResManager.GetString("OUTPUT_LOAD_PROGRAM_FROM_FILE") + ": ", e.Message);
      }
      catch
      {
        MainClass.OutputLog(LogMessageSeverity.Error, this.VcTask.Name + " " + ResManager.GetString("OUTPUT_LOAD_PROGRAM_FROM_FILE") + ": ", "");
      }
      return success;
    }


    /// <summary>
    /// Saves the task's program into the FilePath directory and creates the directory first if
    /// needed. It proceeds only when an open, non-system module holds a procedure named main,
    /// matched case-insensitively; otherwise it logs that main is missing and returns false.
    /// ProgramName appears only in log messages.
    /// </summary>
    public bool SaveProgram(string FilePath, string ProgramName)
    {
      bool success = false;

      if (ContainsProcedure("main", false, false) == true)
      {
        try
        {
          Directory.CreateDirectory(FilePath);
          VcTask.SaveProgramToFile(FilePath);
          success = true;
        }
        catch (ABB.Robotics.GeneralException e)
        {
          MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_SAVE_PROGRAM") + " " + ResManager.GetString("OUTPUT_FAILED") + ": " + ProgramName, e.Message);
        }
        catch
        {
          MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_SAVE_PROGRAM") + " " + ResManager.GetString("OUTPUT_FAILED") + ": " + ProgramName, "");
        }
      }
      else
      {
        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_SAVE_PROGRAM") + " " + ResManager.GetString("OUTPUT_FAILED") + ": " + ProgramName, ResManager.GetString("OUTPUT_MAIN_PROCEDURE_MISSING"));
      }

      return success;

    }

    /// <summary>
    /// Replaces the task's program with one loaded from ProgramName.pgf in the temp folder, whose
    /// only module is the placeholder mPpTempSim, then deletes that module from the task. The
    /// result starts as true and changes only on failure.
    /// </summary>
    public bool SetProgramName(string ProgramName)
    {
      bool success = true;
      char quote = '\x0022';
      // Passes the same arguments that GetModuleInfoList passes for an open, non-system module.
      // CreateFileFromModuleInfo writes the file, so its name and extension come from
      // FileExtension.
      ppModuleInfo SimModuleInfo = new ppModuleInfo("mPpTempSim", false, true);

      string TempPath = System.IO.Path.GetTempPath();
      string TempProgramFile = (TempPath + ProgramName) + ".pgf";

      InterfaceHelper.DeleteFile(TempProgramFile);

      TextWriter writer = new StreamWriter(TempProgramFile);
      try
      {
        writer.WriteLine("<?xml version=" + quote.ToString() + "1.0" + quote.ToString() + " encoding=" + quote.ToString() + "ISO-8859-1" + quote.ToString() + "?>");
        writer.WriteLine(("<Program entry=" + quote.ToString() + "main") + quote.ToString() + ">");
        CreateFileFromModuleInfo(TempPath, SimModuleInfo);
        writer.WriteLine(("  <Module>" + SimModuleInfo.Name) + SimModuleInfo.FileExtension + "</Module>");
        writer.WriteLine("</Program>");
        writer.Close();

        // success becomes false when the load fails, and that failure is logged. It also becomes
        // false when writing the files throws.
        if (LoadProgramFromFile(TempProgramFile, false))
        {
          // Removal runs only after a successful load. A failed removal is logged inside
          // RemoveModule and does not change the result.
          RemoveModule("mPpTempSim");
        }
        else
        {
          success = false;
          MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_SET_PROGRAM_NAME") + ": ", ResManager.GetString("OUTPUT_FAILED"));
        }
      }
      catch (Exception e)
      {
        if (writer != null)
        {
          writer.Close();
        }
        success = false;
        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_SET_PROGRAM_NAME") + ": ", e.Message);
      }
      return success;

    }

    /// <summary>
    /// Does nothing unless the task has a module named mPpTempSim in any letter case. Otherwise it
    /// reloads the task with a program named ProgramName that holds only the placeholder module,
    /// then deletes that module and logs success or failure; nothing is returned.
    /// </summary>
    public void RemovePpTempSimulationModule(string ProgramName)
    {
      char quote = '\x0022';
      if (ContainsModule("mPpTempSim"))
      {
        ppModuleInfo SimModuleInfo = new ppModuleInfo("mPpTempSim", false, true);

        string TempPath = System.IO.Path.GetTempPath();
        string TempProgramFile = (TempPath + ProgramName) + ".pgf";

        InterfaceHelper.DeleteFile(TempProgramFile);

        TextWriter writer = new StreamWriter(TempProgramFile);
        try
        {
          writer.WriteLine("<?xml version=" + quote.ToString() + "1.0" + quote.ToString() + " encoding=" + quote.ToString() + "ISO-8859-1" + quote.ToString() + "?>");
          writer.WriteLine(("<Program entry=" + quote.ToString() + "main") + quote.ToString() + ">");
          CreateFileFromModuleInfo(TempPath, SimModuleInfo);
          writer.WriteLine(("  <Module>" + SimModuleInfo.Name) + SimModuleInfo.FileExtension + "</Module>");
          writer.WriteLine("</Program>");
          writer.Close();

          if (LoadProgramFromFile(TempProgramFile, false))
          {
            RemoveModule("mPpTempSim");
            MainClass.OutputLog(LogMessageSeverity.Information, VcTask.Name, ResManager.GetString("OUTPUT_RemovePpTempSimulationModule") + ": " + ResManager.GetString("OUTPUT_SUCCEED"));
          }
          else
          {
            MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_RemovePpTempSimulationModule") + ": ", ResManager.GetString("OUTPUT_FAILED"));
          }
        }
        catch (Exception e)
        {
          if (writer != null)
          {
            writer.Close();
          }
          MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_LoadEmptyProgram") + ": ", e.Message);
        }
      }
    }

    /// <summary>
    /// Loads a program whose entry attribute names the module's own procedure instead of main, so
    /// that procedure becomes the program's entry point. Returns true only when the load succeeds;
    /// write errors are logged and give false.
    /// </summary>
    public bool LoadTempSimProgram(string ProgramName, ppModuleInfo ModuleInfo)
    {
      char quote = '\x0022';
      bool success = false;

      string TempPath = System.IO.Path.GetTempPath();
      string TempProgramFile = (TempPath + ProgramName) + ".pgf";

      InterfaceHelper.DeleteFile(TempProgramFile);

      TextWriter writer = new StreamWriter(TempProgramFile);
      try
      {
        writer.WriteLine("<?xml version=" + quote.ToString() + "1.0" + quote.ToString() + " encoding=" + quote.ToString() + "ISO-8859-1" + quote.ToString() + "?>");
        writer.WriteLine(("<Program entry=" + quote.ToString() + ModuleInfo.ProcedureInfo.ProcedureName) + quote.ToString() + ">");

        CreateFileFromModuleInfo(TempPath, ModuleInfo);
        writer.WriteLine(("  <Module>" + ModuleInfo.Name) + ModuleInfo.FileExtension + "</Module>");

        writer.WriteLine("</Program>");
        writer.Close();

        if (LoadProgramFromFile(TempProgramFile, false))
        {
          success = true;
        }
      }
      catch (Exception e)
      {
        if (writer != null)
        {
          writer.Close();
        }
        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_LoadTestProgramFailed"), e.Message);
      }
      return success;

    }

    /// <summary>
    /// Deletes the first module whose name matches exactly; the comparison is case-sensitive,
    /// unlike in ContainsModule. A name with no match does nothing. The module list is read before
    /// mastership is requested, and exceptions are logged, not thrown.
    /// </summary>
    public void RemoveModule(string ModuleName)
    {
      try
      {
        ABB.Robotics.Controllers.RapidDomain.Module[] moduleArray = this.VcTask.GetModules();
        if (_VirtController.IsMaster)
        {
          foreach (ABB.Robotics.Controllers.RapidDomain.Module module1 in moduleArray)
          {
            if (module1.Name == ModuleName)
            {
              module1.Delete();
              break;
            }
          }
        }
        else
        {
          using (Mastership MasterShip = Mastership.Request(_VirtController))
          {
            foreach (ABB.Robotics.Controllers.RapidDomain.Module module2 in moduleArray)
            {
              if (module2.Name == ModuleName)
              {
                module2.Delete();
                break;
              }
            }
          }
        }
      }
      catch (ABB.Robotics.GeneralException e)
      {
        MainClass.OutputLog(LogMessageSeverity.Error, this.VcTask.Name + " " + ResManager.GetString("OUTPUT_RemoveModule") + ": " + ModuleName + " " + ResManager.GetString("OUTPUT_FAILED") + ": ", e.Message);
      }
      catch
      {
        MainClass.OutputLog(LogMessageSeverity.Error, this.VcTask.Name + " " + ResManager.GetString("OUTPUT_RemoveModule") + ": " + ModuleName + " " + ResManager.GetString("OUTPUT_FAILED") + ": ", "");
      }
    }

    /// <summary>
    /// Describes each module of the task. The second argument carries its system flag. The third is
    /// false when the module is encoded, no-view, read-only or view-only and true otherwise, the
    /// same test that pvIsOpenModule applies.
    /// </summary>
    public PpModuleInfoList GetModuleInfoList()
    {
      PpModuleInfoList modules = new PpModuleInfoList();
      foreach (ABB.Robotics.Controllers.RapidDomain.Module vcModule in this.VcTask.GetModules())
      {
        if ((vcModule.IsEncoded || vcModule.IsNoView) || (vcModule.IsReadOnly || vcModule.IsViewOnly))
        {
          modules.Add(new ppModuleInfo(vcModule.Name, vcModule.IsSystem, false));
        }
        else
        {
          modules.Add(new ppModuleInfo(vcModule.Name, vcModule.IsSystem, true));
        }
      }

      return modules;

    }

    /// <summary>
    /// Writes a RAPID module text file named Path\Name plus FileExtension. It contains a %%%
    /// header, a MODULE line with attributes from the system and open flags, an optional comment
    /// line, each generic data line with a semicolon, an optional parameterless procedure, then
    /// ENDMODULE. The method is static, so it runs without a task.
    /// </summary>
    static public void CreateFileFromModuleInfo(string Path, ppModuleInfo ModuleInfo)
    {
      string FileName = (Path + @"\" + ModuleInfo.Name) + ModuleInfo.FileExtension;

      InterfaceHelper.DeleteFile(FileName);

      TextWriter writer = new StreamWriter(FileName);
      try
      {
        writer.WriteLine("%%%");
        writer.WriteLine("  VERSION: 1");
        writer.WriteLine("  LANGUAGE: ENGLISH");
        writer.WriteLine("%%%");
        // A closed system module is also marked VIEWONLY, and a non-system module gets no
        // attributes whatever its open flag.
        if (ModuleInfo.IsSystem && !ModuleInfo.IsOpen)
          writer.WriteLine("MODULE " + ModuleInfo.Name + " (SYSMODULE, VIEWONLY)");
        else if (ModuleInfo.IsSystem)
          writer.WriteLine("MODULE " + ModuleInfo.Name + " (SYSMODULE)");
        else
          writer.WriteLine("MODULE " + ModuleInfo.Name);

        if (string.IsNullOrEmpty(ModuleInfo.Comment) == false)
        {
          writer.WriteLine("! " + ModuleInfo.Comment);
        }

        // Each stored item is written as its own statement line; the code only appends the
        // trailing semicolon.
        if (ModuleInfo.ModuleGenericDatas.List.Count > 0)
        {
          for (int i = 0; i < ModuleInfo.ModuleGenericDatas.List.Count; i++)
          {
            writer.WriteLine(ModuleInfo.ModuleGenericDatas.List[i] + ";");
          }
        }

        // The PROC block is skipped when the procedure name is null or empty, even if statements
        // are listed.
        if (string.IsNullOrEmpty(ModuleInfo.ProcedureInfo.ProcedureName) == false)
        {
          writer.WriteLine("PROC " + ModuleInfo.ProcedureInfo.ProcedureName + "()");
          // Each body statement is indented two spaces and ends with a semicolon.
          for (int i = 0; i < ModuleInfo.ProcedureInfo.List.Count; i++)
          {
            writer.WriteLine("  " + ModuleInfo.ProcedureInfo.List[i] + ";");
          }
          writer.WriteLine("ENDPROC");
        }
        writer.WriteLine("ENDMODULE");
        writer.Close();
      }
      catch (Exception e)
      {
        if (writer != null)
        {
          writer.Close();
        }

        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_CreateModule") + ", ", e.Message);
      }
    }




    /// <summary>
    /// Public entry to pvCreateModule, called by LoadEmptyProgram for each listed module.
    /// </summary>
    public void CreateModule(string path, ppModuleInfo info)
    {
      pvCreateModule(path, info);
    }
    /// <summary>
    /// Deletes the file if it exists; a failure is logged and not rethrown, so the caller carries
    /// on.
    /// </summary>
    private static void pvDeleteFile(string FileName)
    {
      try
      {
        if (File.Exists(FileName))
        {
          File.Delete(FileName);
        }
      }
      catch (Exception e)
      {
        MainClass.OutputLog(LogMessageSeverity.Error, "Failed to delete file.", e.Message);
      }

    }

    /// <summary>
    /// Loads one module file into the task in Replace mode, always under a newly requested
    /// mastership. A missing file returns false without logging; a non-stopped execution state or
    /// any exception is logged and returns false.
    /// </summary>
    public bool LoadModuleFromFile(string FileName)
    {
      bool success = false;
      if (File.Exists(FileName))
      {
        try
        {
          using (Mastership MasterShip = Mastership.Request(_VirtController))
          {
            if (_VirtController.Rapid.ExecutionStatus == ExecutionStatus.Stopped)
            {
              VcTask.LoadModuleFromFile(FileName, RapidLoadMode.Replace);
              // Blocks for one second after the load before reporting success.
              Thread.Sleep(1000);
              success = true;
            }
            else
            {
              MainClass.OutputLog(LogMessageSeverity.Error, this.VcTask.Name + ": Load calibration module from file failed.", "Wrong execution status: " + _VirtController.Rapid.ExecutionStatus.ToString());
            }
          }
        }
        catch (Exception e)
        {
          MainClass.OutputLog(LogMessageSeverity.Error, this.VcTask.Name + ": Load calibration module from file failed.", e.Message);
        }
      }
      return success;
    }

    /// <summary>
    /// Works like CreateFileFromModuleInfo, except that the extension is .sys for system modules
    /// and .mod otherwise, not FileExtension, and resource modules are copied from resources
    /// instead of generated.
    /// </summary>
    private void pvCreateModule(string Path, ppModuleInfo ModuleInfo)
    {
      /*
       * Creates a RAPID module file
       */

      string Extension = ".mod";
      if (ModuleInfo.IsSystem) //check if the file shall be made as a sys file
      {
        Extension = ".sys";
      }

      string FileName = (Path + @"\" + ModuleInfo.Name) + Extension;

      pvDeleteFile(FileName);

      try
      {
        TextWriter writer = new StreamWriter(FileName);


        // A resource module is written only when its name equals the configured default
        // calibration data module name and the resource text is non-empty; the text is then
        // written unchanged.
        if (ModuleInfo.IsResourceFile == true)
        {
          if (ModuleInfo.Name == AppSettings.Global.VcSettings.DefaultCalibDataModuleName)
          {
            string CalibModule = ResManager.GetTextFile("FILE_CALIBRATION_MODULE");
            if (CalibModule != "")
            {
              writer.Write(CalibModule);
              writer.Close();
            }
          }
        }
        else
        {
          writer.WriteLine("%%%");
          writer.WriteLine("  VERSION: 1");
          writer.WriteLine("  LANGUAGE: ENGLISH");
          writer.WriteLine("%%%");
          // Here the VIEWONLY attribute is written without a space after the comma.
          if (ModuleInfo.IsSystem && !ModuleInfo.IsOpen)
            writer.WriteLine("MODULE " + ModuleInfo.Name + " (SYSMODULE,VIEWONLY)");
          else if (ModuleInfo.IsSystem)
            writer.WriteLine("MODULE " + ModuleInfo.Name + " (SYSMODULE)");
          else
            writer.WriteLine("MODULE " + ModuleInfo.Name);

          if (ModuleInfo.Comment != string.Empty)
          {
            writer.WriteLine("! " + ModuleInfo.Comment);
          }

          if (ModuleInfo.ModuleGenericDatas.List.Count > 0)
          {
            for (int i = 0; i < ModuleInfo.ModuleGenericDatas.List.Count; i++)
            {
              writer.WriteLine(ModuleInfo.ModuleGenericDatas.List[i] + ";");
            }
          }

          if (ModuleInfo.ProcedureInfo.ProcedureName != string.Empty)
          {
            writer.WriteLine("PROC " + ModuleInfo.ProcedureInfo.ProcedureName + "()");
            for (int i = 0; i < ModuleInfo.ProcedureInfo.List.Count; i++)
            {
              writer.WriteLine("  " + ModuleInfo.ProcedureInfo.List[i] + ";");
            }
            writer.WriteLine("ENDPROC");
          }
          writer.WriteLine("ENDMODULE");
          writer.Close();
        }
      }
      catch (Exception e)
      {
        MainClass.OutputLog(LogMessageSeverity.Error, this.VcTask.Name + ": Failed to create module.", e.Message);
      }
    }

    /// <summary>
    /// A module counts as open only when none of the four flags is set; a read-only module that is
    /// not encoded still returns false.
    /// </summary>
    private static bool pvIsOpenModule(ABB.Robotics.Controllers.RapidDomain.Module m)
    {
      bool Is_Open = true;
      if (m.IsEncoded || m.IsNoView || m.IsReadOnly || m.IsViewOnly)
        Is_Open = false;

      return Is_Open;
    }

    /// <summary>
    /// Runs the module's symbol search with the given settings and turns any exception into null,
    /// which ContainsProcedure treats as a module with nothing to search.
    /// </summary>
    private static ABB.Robotics.Controllers.RapidDomain.RapidSymbol[] pvGetRapidSymbolsInModule(ABB.Robotics.Controllers.RapidDomain.Module Module, ABB.Robotics.Controllers.RapidDomain.RapidSymbolSearchProperties SearchProperties, string DataType, string SearchExpression)
    {
      try
      {
        return Module.SearchRapidSymbol(SearchProperties, DataType, SearchExpression);
      }
      catch
      {
        return null;
      }
    }


  }
}
