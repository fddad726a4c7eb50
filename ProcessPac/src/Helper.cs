/*
 * Static helpers for a RobotStudio add-in that work on whatever station and project are active
 * when they are called. They cover the active task's tool and work object, finding RAPID data
 * names by type, and loading .rslib library components into the station under unique names. They
 * also attach tools and parts to the robot's first flange or to a work object, and create
 * persistent work object and tool data, asking Yes/No before replacing an existing declaration.
 * The rest frames a graphic view on a bounding box and moves three-field numeric boxes between SI
 * values and the active display unit. Several methods log exceptions through MainClass.OutputLog
 * and return an empty or null result instead of throwing.
 */
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.PC;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using static ABB.Robotics.RobotStudio.Quantity;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.WELSAVO;
using ProcessPac.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;


namespace ProcessPac
{
  public class Helper
  {
    private const string _applicationName = "Cutting PowerPac";

    /// <summary>
    /// Needs an active station with an active task; both accessors read Station.ActiveStation on
    /// every call.
    /// </summary>
    public static RsToolData ActiveTool
    {
      get => Helper.GetStation().ActiveTask.ActiveTool;
      set
      {
        // A null assignment is ignored, so this property cannot clear the task's current tool.
        if (value == null)
          return;
        Helper.GetStation().ActiveTask.ActiveTool = value;
      }
    }

    public static RsWorkObject ActiveWorkObject
    {
      get => Helper.GetStation().ActiveTask.ActiveWorkObject;
      set
      {
        // As with ActiveTool, null is ignored rather than clearing the task's work object.
        if (value == null)
          return;
        Helper.GetStation().ActiveTask.ActiveWorkObject = value;
      }
    }

    /// <summary>
    /// Maps the station-side task to its virtual-controller task through the RsIrc5Controller
    /// parent registered in MainClass.myVc, then delegates to the Task overload. Any failure along
    /// the way is logged and an empty array is returned.
    /// </summary>
    public static string[] GetDataNamesByDataType(
      RsTask tk,
      string DataTypeName)
    {
      string[] source = new string[0];
      try
      {
        LgVcTask lgVcTask = new LgVcTask(MainClass.myVc.RsVirtControllers.FindRsControllerInfo(tk.Parent as RsIrc5Controller).VirtController, tk.Name);
        if (lgVcTask != null)
          source = Helper.GetDataNamesByDataType(lgVcTask.VcTask, DataTypeName);
      }
      catch (Exception ex)
      {
        MainClass.OutputLog(LogMessageSeverity.Error, "", ex.ToString());
      }
      return source;
    }

    /// <summary>
    /// Searches constants, variables and persistents of the given RAPID type, first by scope and
    /// then by block. Names from both passes go into one list with no de-duplication.
    /// </summary>
    public static string[] GetDataNamesByDataType(ABB.Robotics.Controllers.RapidDomain.Task tk, string DataTypeName)
    {
      RapidSymbolSearchProperties properties = RapidSymbolSearchProperties.CreateDefault();
      properties.Types = SymbolTypes.Constant | SymbolTypes.Variable | SymbolTypes.Persistent;
      properties.InUse = false;
      properties.Recursive = true;
      List<string> stringList = new List<string>();
      properties.SearchMethod = SymbolSearchMethod.Scope;
      foreach (NamedObject symbol in tk.SearchRapidSymbol(properties, DataTypeName, string.Empty))
        stringList.Add(symbol.Name);
      properties.SearchMethod = SymbolSearchMethod.Block;
      foreach (NamedObject symbol in tk.SearchRapidSymbol(properties, DataTypeName, string.Empty))
        stringList.Add(symbol.Name);
      return stringList.ToArray();
    }

    /// <summary>
    /// A null or empty message falls back to a default save prompt, so the dialog always shows and
    /// returns Yes, No or Cancel.
    /// </summary>
    public static DialogResult ConfirmClose(string message)
    {
      string message1 = message;
      if (string.IsNullOrEmpty(message1))
        message1 = "Do you want to save your changes";
      return Helper.ShowMessageBox(message1, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
    }

    public static DialogResult ShowMessageBox(
      string msg,
      MessageBoxButtons msgBtn,
      MessageBoxIcon msgIcon)
    {
      // A null message shows no box and reports Yes, so callers treat it as confirmed. An empty
      // string still shows a box.
      return msg == null ? DialogResult.Yes : MessageBox.Show(msg, "Cutting PowerPac", msgBtn, msgIcon);
    }

    /// <summary>
    /// Reading this also reads UserLibFolder, so both the library folder and its Parts subfolder
    /// are created on first access.
    /// </summary>
    public static string UserLibFolderParts
    {
      get
      {
        string path = Helper.UserLibFolder + "\\Parts\\";
        if (!Directory.Exists(path))
          Directory.CreateDirectory(path);
        return path;
      }
    }

    public static string UserLibFolder
    {
      get
      {
        // The folder lives under the user's RobotStudio directory and is created whenever it is
        // missing, so callers can write to it straight away.
        string path = AppConfiguration.UserRobotStudioDirectory + "\\Cutting\\Library\\";
        if (!Directory.Exists(path))
          Directory.CreateDirectory(path);
        return path;
      }
    }

    /// <summary>
    /// Attaches to flange index 0 of the task's mechanism, so the mechanism must expose at least
    /// one flange. AttachPartToLink6 makes the same call.
    /// </summary>
    public static void AttachTool(RsTask task, GraphicComponent gcTool)
    {
      if (task == null || gcTool == null)
        return;
      task.Mechanism.GetFlanges()[0].Attach(gcTool, true);
    }

    public static void DetachTool(RsTask task, GraphicComponent gcTool)
    {
      if (task == null || gcTool == null)
        return;
      task.Mechanism.GetFlanges()[0].Detach(gcTool);
    }

    /// <summary>
    /// The component is cast to Part, so a GraphicComponent that is not a Part throws here. It
    /// attaches with an identity offset.
    /// </summary>
    public static void AttachPartToWorkObject(RsWorkObject workObject, GraphicComponent gcPart)
    {
      if (workObject == null || gcPart == null)
        return;
      ((Part) gcPart).Attach(workObject, false, Matrix4.Identity);
    }

    public static void DetachPartFromWorkObject(RsWorkObject workObject, GraphicComponent gcPart)
    {
      if (workObject == null || gcPart == null)
        return;
      ((Part) gcPart).Detach(workObject);
    }

    public static void AttachPartToLink6(RsTask task, GraphicComponent gcPart)
    {
      if (task == null || gcPart == null)
        return;
      task.Mechanism.GetFlanges()[0].Attach(gcPart, true);
    }

    public static void DetachPartFromLink6(RsTask task, GraphicComponent gcPart)
    {
      if (task == null || gcPart == null)
        return;
      task.Mechanism.GetFlanges()[0].Detach(gcPart);
    }

    public static GraphicComponent LoadLibraryFile(string path)
    {
      return Helper.LoadLibraryFile(path, true);
    }

    /// <summary>
    /// Runs four steps in order: exact-name existence check, extension test, library load with a
    /// copy of its root component, then naming. Load errors are logged and give null. Example:
    /// "C:\Lib\Torch.rslib" whose root is named "Torch", in a station that already has "Torch",
    /// comes back as "Torch_1".
    /// </summary>
    public static GraphicComponent LoadLibraryFile(string path, bool addToStation)
    {
      FileInfo destFile = null;
      if (!Helper.FileExist(path, out destFile))
      {
        MainClass.OutputLog(LogMessageSeverity.Error, "Cannot find library file " + path, "Cannot find library file " + path);
        return null;
      }
      GraphicComponent destGC = null;
      try
      {
        string extension = Path.GetExtension(path);
        // The test is case-insensitive and only checks that the extension contains "rslib".
        if (!extension.ToLower().Contains("rslib"))
        {
          MainClass.OutputLog(LogMessageSeverity.Warning, "Please select a rslib file", "Please select a rslib file");
          return null;
        }
        if (extension.ToLower().Contains("rslib"))
        {
          GraphicComponentLibrary componentLibrary = GraphicComponentLibrary.Load(path, true);
          if (componentLibrary != null)
            destGC = componentLibrary.RootComponent.CopyInstance();
        }
      }
      catch (Exception ex)
      {
        MainClass.OutputLog(LogMessageSeverity.Error, ex.Message, ex.Message);
      }
      // A root component with no name takes the file name without its extension.
      string name = destGC != null ? destGC.Name : string.Empty;
      if (string.IsNullOrEmpty(name))
        name = Path.GetFileNameWithoutExtension(path);
      if (destGC != null)
      {
        destGC.Name = Helper.CreateValidName_GraphicComponent(name);
        if (addToStation)
          Helper.AddGCIntoStn(destGC);
      }
      return destGC;
    }

    /// <summary>
    /// Components that already belong to a project are skipped so they are not added twice. Nothing
    /// happens when there is no active station.
    /// </summary>
    public static void AddGCIntoStn(GraphicComponent gc)
    {
      Station station = Helper.GetStation();
      if (station == null || gc == null || gc.ContainingProject != null)
        return;
      station.GraphicComponents.Add(gc);
    }

    public static Station GetStation() => Station.ActiveStation;

    /// <summary>
    /// When there is no active Station the name is returned unchanged. Otherwise numeric suffixes
    /// are tried until one is free. Example: if "gc" and "gc_1" are taken, the result is "gc_2".
    /// </summary>
    public static string CreateValidName_GraphicComponent(string name)
    {
      if (string.IsNullOrEmpty(name))
        name = "gc";
      if (!(Project.ActiveProject is Station) || Helper.NameIsValid_GraphicComponent(name))
        return name;
      int num = 1;
      while (true)
      {
        string name1 = name + "_" + num.ToString();
        if (Helper.NameIsValid_GraphicComponent(name1))
          return name1;
        ++num;
      }
    }

    public static bool NameIsValid_GraphicComponent(string name)
    {
      Station project = Project.ActiveProject as Station;
      // False when there is no active Station, when the name is empty, or when a component of that
      // name is already in the station.
      if (project == null || string.IsNullOrEmpty(name) || project.GraphicComponents.Contains(name))
        return false;
      return true;
    }

    /// <summary>
    /// Lists the directory and compares file names with a case-sensitive ==. A path whose casing
    /// differs from the file on disk therefore reports false, and destFile stays null.
    /// </summary>
    public static bool FileExist(string filePath, out FileInfo destFile)
    {
      destFile = null;
      if (!string.IsNullOrEmpty(filePath))
      {
        string directoryName = Path.GetDirectoryName(filePath);
        string fileName = Path.GetFileName(filePath);
        DirectoryInfo directoryInfo = new DirectoryInfo(directoryName);
        if (!directoryInfo.Exists)
          return false;
        foreach (FileInfo file in directoryInfo.GetFiles())
        {
          if (file.Name == fileName)
          {
            destFile = file;
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Folder next to the executing assembly. Unlike UserLibFolder, it is not created if missing.
    /// </summary>
    public static string PPLibFolder => Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Library\\Cut Tools";

    /// <summary>
    /// RootObject is set even when gc is null, which clears the view. A shown component is made
    /// visible with picking turned off.
    /// </summary>
    public static void ShowInGraphicControl(GraphicControl graphicControl, GraphicComponent gc)
    {
      if (graphicControl == null)
        return;
      graphicControl.RootObject = gc;
      if (gc == null)
        return;
      gc.Visible = true;
      gc.PickingEnabled = false;
    }

    /// <summary>
    /// Treats size as a box from the origin to size. Example: size (2,4,6) gives centre (1,2,3) and
    /// a radius of 6/2 = 3.
    /// </summary>
    public static void ExamineObjectBySize(GraphicControl graphicControl, Vector3 size)
    {
      Helper.ExamineObjectBySize(graphicControl, size / 2.0, size);
    }

    public static void ExamineObjectBySize(
      GraphicControl graphicControl,
      BoundingBox objectBoundingBox)
    {
      Helper.ExamineObjectBySize(graphicControl, objectBoundingBox, Matrix4.Identity);
    }

    /// <summary>
    /// Moves the box into the given frame, then derives its centre and per-axis absolute extents
    /// before framing.
    /// </summary>
    public static void ExamineObjectBySize(
      GraphicControl graphicControl,
      BoundingBox objectBoundingBox,
      Matrix4 objectOrigin)
    {
      BoundingBox boundingBox = Helper.MoveBoundingBox(objectBoundingBox, objectOrigin);
      Vector3 center = (boundingBox.max + boundingBox.min) / 2.0;
      Vector3 vector3 = boundingBox.max - boundingBox.min;
      Vector3 size = new Vector3(Math.Abs(vector3.x), Math.Abs(vector3.y), Math.Abs(vector3.z));
      Helper.ExamineObjectBySize(graphicControl, center, size);
    }

    public static void ExamineObjectBySize(
      GraphicControl graphicControl,
      Vector3 center,
      Vector3 size)
    {
      // A zero-sized box leaves the view unchanged. Otherwise the view radius is half the largest
      // extent.
      if (graphicControl == null || size.AlmostEquals(new Vector3()))
        return;
      graphicControl.ExaminePoint(center, Math.Max(Math.Max(size.x, size.y), size.z) / 2.0, 0.5f);
    }

    /// <summary>
    /// Transforms only the max and min corners, then sorts each axis so min ≤ max again. Example:
    /// box (0,0,0)-(1,2,3) with a 180° Z rotation maps max to (-1,-2,3), giving box
    /// (-1,-2,0)-(0,0,3).
    /// </summary>
    public static BoundingBox MoveBoundingBox(BoundingBox bb, Matrix4 offset)
    {
      Vector3 vector3_1 = offset.MultiplyPoint(bb.max);
      Vector3 vector3_2 = offset.MultiplyPoint(bb.min);
      double x1 = vector3_1.x > vector3_2.x ? vector3_2.x : vector3_1.x;
      double y1 = vector3_1.y > vector3_2.y ? vector3_2.y : vector3_1.y;
      double z1 = vector3_1.z > vector3_2.z ? vector3_2.z : vector3_1.z;
      double x2 = vector3_1.x < vector3_2.x ? vector3_2.x : vector3_1.x;
      double y2 = vector3_1.y < vector3_2.y ? vector3_2.y : vector3_1.y;
      double z2 = vector3_1.z < vector3_2.z ? vector3_2.z : vector3_1.z;
      return new BoundingBox(new Vector3(x1, y1, z1), new Vector3(x2, y2, z2));
    }

    public static BoundingBox GetBoundingBoxFromGC(GraphicComponent originalGC)
    {
      return Helper.GetBoundingBoxFromGC(originalGC, true);
    }

    /// <summary>
    /// A null component yields a zero box at the origin.
    /// </summary>
    public static BoundingBox GetBoundingBoxFromGC(
      GraphicComponent originalGC,
      bool globalReference)
    {
      Vector3 max = new Vector3();
      Vector3 min = new Vector3();
      try
      {
        if (originalGC != null)
        {
          BoundingBox boundingBox = originalGC.GetBoundingBox(globalReference);
          max = boundingBox.max;
          min = boundingBox.min;
        }
      }
      catch (Exception ex)
      {
        // If the bounding-box query throws, the box collapses to the component's translation
        // point, which ExamineObjectBySize then treats as zero size.
        if (originalGC != null)
        {
          min = originalGC.Transform.Translation;
          max = originalGC.Transform.Translation;
        }
        MainClass.OutputLog(LogMessageSeverity.Error, ex.Message, ex.Message);
      }
      return new BoundingBox(min, max);
    }

    /// <summary>
    /// With createNewWobj, spaces are stripped and "w" is prefixed unless the name already starts
    /// with w or W. Example: "Table 1" becomes "wTable1" and "Work 2" becomes "Work2". Without it,
    /// the name is used verbatim.
    /// </summary>
    public static RsWorkObject CreateWorkObject(
      Station station,
      RsTask task,
      string workObjectName,
      bool createNewWobj)
    {
      string name;
      if (createNewWobj)
      {
        name = workObjectName.StartsWith("w", StringComparison.CurrentCultureIgnoreCase) ? workObjectName.Replace(" ", "") : "w" + workObjectName.Replace(" ", "");
      }
      else
      {
        name = workObjectName;
      }
      RsWorkObject wo = new RsWorkObject();
      wo.Name = name;
      wo.UserFrameMechanicalUnit = string.Empty;
      wo.RobotHold = false;
      wo.UserFrameProgrammed = true;
      wo.Synchronize = true;
      wo.StorageType = RapidStorageType.Persistent;
      wo.ModuleName = ProcessPac.Resources.ppText.CalibData_MODULE_NAME;
      // On a name clash the user chooses: Yes removes the existing declaration, No switches to the
      // next free wObjN name. The resource text's "[ToolData]" placeholder receives the name.
      RsDataDeclaration taskWobj = Helper.GetTaskWobj(task, wo.Name);
      if (taskWobj != null)
      {
        if (MessageBox.Show(ResManager.GetString("MSG_AlreadyExistsWobj").Replace("[ToolData]", wo.Name), InterfaceHelper.TextApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
          task.DataDeclarations.Remove(taskWobj);
        else
          wo.Name = Helper.GetNewUniqueWorkObjectName(task);
      }
      // The scope check uses the computed name, and any failure falls back to the next free wObjN.
      if (!task.IsValidRapidNameInTaskScope(name))
        wo.Name = Helper.GetNewUniqueWorkObjectName(task);
      task.DataDeclarations.Add(wo);
      return wo;
    }

    /// <summary>
    /// Returns the first work object whose Name matches exactly, case-sensitively, or null.
    /// </summary>
    public static RsDataDeclaration GetTaskWobj(RsTask task, string wobjName)
    {
      foreach (RsDataDeclaration taskWobj in task.FindDataDeclarationsByType(typeof (RsWorkObject)))
      {
        RsWorkObject rsWorkObject = taskWobj as RsWorkObject;
        if (rsWorkObject != null && rsWorkObject.Name == wobjName)
          return rsWorkObject;
      }
      return null;
    }

    /// <summary>
    /// Probes wObj1, wObj2 and so on against work object declarations only. Example: with wObj1 and
    /// wObj2 present the result is wObj3.
    /// </summary>
    public static string GetNewUniqueWorkObjectName(RsTask task)
    {
      for (int index = 1; index < int.MaxValue; ++index)
      {
        if (Helper.GetTaskWobj(task, "wObj" + index.ToString()) == null)
          return "wObj" + index.ToString();
      }
      return "";
    }

    public static void RemoveTaskWorkObject(RsTask rsTask, RsWorkObject WObj)
    {
      rsTask.DataDeclarations.Remove(WObj);
    }

    /// <summary>
    /// Matches on DisplayName rather than Name, and returns null for a null task.
    /// </summary>
    public static RsWorkObject CheckForSameWorkObject(RsTask rsTask, string wobjName)
    {
      if (rsTask != null)
      {
        foreach (RsWorkObject taskWobj in Helper.GetTaskWobjs(rsTask))
        {
          if (taskWobj.DisplayName == wobjName)
            return taskWobj;
        }
      }
      return null;
    }

    public static List<RsWorkObject> GetTaskWobjs(RsTask task)
    {
      List<RsWorkObject> taskWobjs = new List<RsWorkObject>();
      foreach (RsDataDeclaration taskWobj in task.FindDataDeclarationsByType(typeof (RsWorkObject)))
      {
        if (taskWobj is RsWorkObject)
          taskWobjs.Add(taskWobj as RsWorkObject);
      }
      return taskWobjs;
    }

    /// <summary>
    /// Builds a persistent tool frame in the calibration module. It is robot-held unless
    /// isStationary is set. A clashing name prompts like CreateWorkObject: Yes replaces, No renames
    /// to the next free ToolDataN.
    /// </summary>
    public static RsToolData GenerateTooldata(
      RsTask task,
      string tdName,
      Matrix4 m4Frame,
      bool isStationary)
    {
      RsToolData toolData1 = new RsToolData();
      toolData1.Name = tdName;
      toolData1.Frame.Matrix = m4Frame;
      toolData1.RobotHold = !isStationary;
      toolData1.Synchronize = true;
      toolData1.ModuleName = ProcessPac.Resources.ppText.CalibData_MODULE_NAME;
      toolData1.StorageType = RapidStorageType.Persistent;
      RsDataDeclaration rsToolData1 = Helper.GetRsToolData(task, toolData1.Name);
      if (rsToolData1 != null)
      {
        if (MessageBox.Show(ResManager.GetString("MSG_AlreadyExistsToolData").Replace("[ToolData]", rsToolData1.Name), InterfaceHelper.TextApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
          task.DataDeclarations.Remove(rsToolData1);
        else
          toolData1.Name = Helper.GetNewUniqueRsToolDataName(task);
      }
      task.DataDeclarations.Add(toolData1);
      // Fixed load data is assigned after the declaration has already been added to the task.
      RsLoadData rsLoadData = new RsLoadData(1.0, new Vector3(0.0, 0.0, 0.01), Quaternion.Identity, new Vector3(0.01, 0.01, 0.01));
      toolData1.LoadData = rsLoadData;
      // This lookup uses tdName (case-insensitive, after any '/'), and it logs a warning when
      // nothing matches.
      if (toolData1 != null && Helper.GetTaskToolData(task, tdName) == null)
        task.DataDeclarations.Add(toolData1);
      return toolData1;
    }

    public static RsDataDeclaration GetRsToolData(RsTask task, string rsToolDataName)
    {
      foreach (RsDataDeclaration rsToolData in task.FindDataDeclarationsByType(typeof (RsToolData)))
      {
        RsToolData rsToolData1 = rsToolData as RsToolData;
        if (rsToolData1 != null && rsToolData1.Name == rsToolDataName)
          return rsToolData1;
      }
      return null;
    }

    /// <summary>
    /// Probes ToolData1, ToolData2 and so on against tool data declarations, returning the first
    /// unused name.
    /// </summary>
    public static string GetNewUniqueRsToolDataName(RsTask task)
    {
      for (int index = 1; index < int.MaxValue; ++index)
      {
        if (Helper.GetRsToolData(task, "ToolData" + index.ToString()) == null)
          return "ToolData" + index.ToString();
      }
      return "";
    }

    /// <summary>
    /// Drops everything up to the last '/' and compares case-insensitively. Example:
    /// "T_ROB1/tTorch" looks for "ttorch". No match logs a warning and returns null.
    /// </summary>
    public static RsToolData GetTaskToolData(RsTask task, string tdName)
    {
      string str = tdName;
      int num = str.LastIndexOf('/');
      if (num >= 0)
        str = tdName.Substring(num + 1);
      foreach (RsToolData rsToolData in Helper.GetTaskToolData(task))
      {
        if (rsToolData.Name.ToLower() == str.ToLower())
          return rsToolData;
      }
      MainClass.OutputLog(LogMessageSeverity.Warning, string.Format("Cannot find tooldata: {0} ({1})", tdName, str), string.Format("Cannot find tooldata: {0} ({1})", tdName, str));
      return null;
    }

    /// <summary>
    /// Collects every RsToolData declaration in the task in the order the task returns them.
    /// </summary>
    public static List<RsToolData> GetTaskToolData(RsTask task)
    {
      Helper.GetStation();
      List<RsToolData> taskToolData = new List<RsToolData>();
      foreach (RsDataDeclaration rsDataDeclaration in task.FindDataDeclarationsByType(typeof(RsToolData)))
      {
        if (rsDataDeclaration is RsToolData)
          taskToolData.Add(rsDataDeclaration as RsToolData);
      }
      return taskToolData;
    }

    /// <summary>
    /// Fields 0, 1 and 2 receive x, y and z. With convertFromSI, a 0.25 m value shows as 250 when
    /// the active length unit is millimetres.
    /// </summary>
    public static void SetNumericArrayLength(
      NumericTextBoxArray con,
      Vector3 value,
      bool convertFromSI)
    {
      if (convertFromSI)
      {
        con[0].Value = Helper.ConvertLengthFromSI(value.x);
        con[1].Value = Helper.ConvertLengthFromSI(value.y);
        con[2].Value = Helper.ConvertLengthFromSI(value.z);
      }
      else
      {
        con[0].Value = value.x;
        con[1].Value = value.y;
        con[2].Value = value.z;
      }
    }

    public static double ConvertLengthFromSI(double l)
    {
      return Length.ActiveMeasuringUnit.ConvertFromSI(l);
    }

    /// <summary>
    /// Same layout as SetNumericArrayLength, but uses the active angle unit.
    /// </summary>
    public static void SetNumericArrayAngle(
      NumericTextBoxArray con,
      Vector3 value,
      bool convertFromSI)
    {
      if (convertFromSI)
      {
        con[0].Value = Helper.ConvertAngleFromSI(value.x);
        con[1].Value = Helper.ConvertAngleFromSI(value.y);
        con[2].Value = Helper.ConvertAngleFromSI(value.z);
      }
      else
      {
        con[0].Value = value.x;
        con[1].Value = value.y;
        con[2].Value = value.z;
      }
    }

    public static double ConvertAngleFromSI(double a)
    {
      return Angle.ActiveMeasuringUnit.ConvertFromSI(a);
    }

    /// <summary>
    /// Reverses SetNumericArrayLength: fields 0, 1 and 2 become x, y and z, converted back to SI
    /// when asked.
    /// </summary>
    public static Vector3 ReadNumericArrayLength(NumericTextBoxArray con, bool convertToSI)
    {
      return convertToSI ? Helper.ConvertLengthToSI(new Vector3(con[0].Value, con[1].Value, con[2].Value)) : new Vector3(con[0].Value, con[1].Value, con[2].Value);
    }

    public static Vector3 ConvertLengthToSI(Vector3 v)
    {
      return new Vector3(Length.ActiveMeasuringUnit.ConvertToSI(v.x), Length.ActiveMeasuringUnit.ConvertToSI(v.y), Length.ActiveMeasuringUnit.ConvertToSI(v.z));
    }

    /// <summary>
    /// Same as ReadNumericArrayLength, but converts with the active angle unit.
    /// </summary>
    public static Vector3 ReadNumericArrayAngle(NumericTextBoxArray con, bool convertToSI)
    {
      return convertToSI ? Helper.ConvertAngleToSI(new Vector3(con[0].Value, con[1].Value, con[2].Value)) : new Vector3(con[0].Value, con[1].Value, con[2].Value);
    }

    public static Vector3 ConvertAngleToSI(Vector3 v)
    {
      return new Vector3(Angle.ActiveMeasuringUnit.ConvertToSI(v.x), Angle.ActiveMeasuringUnit.ConvertToSI(v.y), Angle.ActiveMeasuringUnit.ConvertToSI(v.z));
    }
  }
}
