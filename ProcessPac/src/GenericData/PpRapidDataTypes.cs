/*
 * Converts two RAPID records, part data and menu data, between bracketed expression text and typed
 * fields, and also keeps a small holder of task names. Each record's parsing constructor passes
 * the text to RapidDataHelper. The helper strips the outer brackets, splits at every comma,
 * removes quotes at each end and all closing brackets, and then each field is read from a fixed
 * position, with a default when the field is missing or does not parse. ToString writes the fields
 * back in the same positions with string fields quoted. Valid stations are kept as a byte bit mask
 * and turned into digit text and back by RapidDataHelper.
 */
using System.ComponentModel;
using System;
using System.Collections;
using ABB.Robotics.RobotStudio.Environment;
using System.Text;

namespace ProcessPac.GenericData
{
  #region **************************** Partdata ************************************
  public class PartData
  {
    /// <summary>
    /// Field positions in the expression; ToString writes the fields in this same order, so both
    /// must change together.
    /// </summary>
    private const int ip_PathProcName = 0;
    private const int ip_Description = 1;
    private const int ip_TaskList = 2;
    private const int ip_ValidStation = 3;
    private const int ip_PlcCode = 4;
    private const int ip_ImageFileName = 5;
    private const int ip_AdvPart = 6;

    private int _plcCode;
    private string _pathProcName = string.Empty;
    private string _description = string.Empty;
    private string _taskList = string.Empty;
    /// <summary>
    /// Bit mask of stations 1 to 8, where 1 means station 1 only. The parameterless constructor
    /// keeps this value, while the parsing constructor sets 0 when the field is missing or
    /// unreadable.
    /// </summary>
    private byte _validStation = 1;
    private string _imageFileName = string.Empty;
    private string _advPart = string.Empty;

    public string Description
    {
      get { return _description; }
      set { _description = value; }
    }
    public string PathProcName
    {
      get { return _pathProcName; }
      set { _pathProcName = value; }
    }

     public string TaskList
    {
      get { return _taskList ; }
      set { _taskList = value; }
    }

    /// <summary>
    /// Substring test on the raw list text, so "ROB1" also matches a list holding "T_ROB1".
    /// </summary>
    public bool TaskListContains(string TaskName)
    {
      return _taskList.Contains(TaskName);
    }


    public byte ValidStation
    {
      get { return _validStation ; }
      set { _validStation = value; }
    }


    /// <summary>
    /// Digit text of the set bits, for example 5 gives "13".
    /// </summary>
    public string ValidStationAsText
    {
      get { return RapidDataHelper.ConvertValidStationToText(_validStation); }
    }

    public void UpdateValidStation(string TextString)
    {
      _validStation = RapidDataHelper.ConvertValidStationFromText(TextString);
    }




    public int PlcCode
    {
      get { return _plcCode; }
      set { _plcCode = value; }
    }


    public string ImageFileName
    {
      get { return _imageFileName; }
      set { _imageFileName = value; }
    }

    public string AdvPart
    {
      get { return _advPart; }
      set { _advPart = value; }
    }


    /// <summary>
    /// True when the name holds exactly one '@', as in "host@Part1"; no '@' or two of them give
    /// false.
    /// </summary>
    public bool IsDynamic
    {
      get
      {
        return _pathProcName.Split(new char[] { '@' }).Length == 2 ;
      }
    }

    /// <summary>
    /// With exactly one '@', url is the text before it and name the text after it; otherwise url is
    /// empty, name is the whole text and the result is false.
    /// </summary>
    public bool SplitPartNameAndUrl(out string url, out string name)
    {
        string[] split = _pathProcName.Split(new char[] { '@' });
        if (split.Length == 2)
        {
            url = split[0];
            name = split[1];
            return true;
        }
        else
        {
            url = "";
            name = _pathProcName;
            return false;
        }
    }

    /// <summary>
    /// The same split for any given name, without a PartData instance.
    /// </summary>
    public static bool SplitPartNameAndUrl(string procName, out string url, out string name)
    {
        string[] split = procName.Split(new char[] { '@' });
        if (split.Length == 2)
        {
            url = split[0];
            name = split[1];
            return true;
        }
        else
        {
            url = "";
            name = procName;
            return false;
        }
    }
     

    


    public PartData()
    {
    }

    /// <summary>
    /// Each field is read in its own try block, so a missing or unparsable field takes its default
    /// without affecting the others. Example: ["P1","desc"] yields PathProcName P1, Description
    /// desc, and empty text or 0 for the rest. The split is at every comma, quoted or not.
    /// </summary>
    public PartData(string Expression)
    {
      string[] myValues;
      RapidDataHelper.GetSubValues(Expression, out myValues);
      myValues = RapidDataHelper.TrimArrayQuotes(myValues);
      myValues = RapidDataHelper.RemoveBrackets(myValues);

      try
      {
        _pathProcName = myValues[ip_PathProcName];
      }
      catch
      {
        _pathProcName = "";
      }

      try
      {
        _description = myValues[ip_Description];
      }
      catch
      {
        _description = "";
      }

      try
      {
        _taskList = myValues[ip_TaskList];
      }
      catch
      {
        _taskList = "";
      }

      try
      {
        // Byte.Parse fails on text and on values above 255, which leaves 0, no station, rather
        // than the initializer's 1.
        _validStation = Byte.Parse(myValues[ip_ValidStation]);
      }
      catch
      {
        _validStation = 0;
      }

      try
      {
        _plcCode = Int32.Parse(myValues[ip_PlcCode]);
      }
      catch
      {
        _plcCode = 0;
      }

      try
      {
        _imageFileName = myValues[ip_ImageFileName];
      }
      catch
      {
        _imageFileName = "";
      }


      try
      {
        _advPart = myValues[ip_AdvPart];
      }
      catch
      {
        _advPart = "";
      }
    }

    /// <summary>
    /// Writes the fields in position order with string fields quoted and numbers bare; a
    /// parameterless part with only name and description set gives ["P1","desc","",1,0,"",""].
    /// </summary>
    public override string ToString()
    {
      StringBuilder myText = new StringBuilder();
      myText.Append("[");
      myText.Append("\"" + _pathProcName + "\"");
      myText.Append(",");
      myText.Append("\"" + _description + "\"");
      myText.Append(",");
      myText.Append("\"" + _taskList + "\"");
      myText.Append(",");
      myText.Append(_validStation.ToString());
      myText.Append(",");
      myText.Append(_plcCode.ToString());
      myText.Append(",");
      myText.Append("\"" + _imageFileName + "\"");
      myText.Append(",");
      myText.Append("\"" + _advPart + "\"");
      myText.Append("]");
      return myText.ToString();
    }
  }
  #endregion

  #region **************************** Menudata ************************************
  public class MenuData
  {
    /// <summary>
    /// Positions of the eleven menu fields; ToString uses the same order, so a change here needs a
    /// matching change there.
    /// </summary>
    private const int ip_Description = 0;
    private const int ip_ImageFileName = 1;
    private const int ip_PathProcName = 2;
    private const int ip_ValidStation = 3;
    private const int ip_TaskList = 4;
    private const int ip_ValidPosition = 5;
    private const int ip_PromptBefore = 6;
    private const int ip_Type = 7;
    private const int ip_UserLevel = 8;
    private const int ip_BlockOthers = 9;
    private const int ip_PlcCode = 10;

    /// <summary>
    /// Has no initializer, so it is null after the parameterless constructor; ToString still writes
    /// "" because concatenating null adds nothing.
    /// </summary>
    private string _imageFileName;
    private bool _blockOtherTasks;
    private int _plcCode;
    private string _description = string.Empty;
    private string _procName = string.Empty;
    /// <summary>
    /// The initializer defaults (255 for stations and position, AllowAfterError true) hold only for
    /// the parameterless constructor; the parsing constructor falls back to 0, 0 and false.
    /// </summary>
    private byte _validStation = 255;
    private string _taskList = string.Empty;
    private byte _validPosition = 255;
    private bool _allowAfterError = true;
    private int _type = 1;
    private byte _minUserLevel = 255;

    public string Description
    {
      get { return _description; }
      set { _description = value; }
    }

    public string PathProcName
    {
      get { return _procName; }
      set { _procName = value; }
    }

    public string TaskList
    {
      get { return _taskList; }
      set { _taskList = value; }
    }


    public bool TaskListContains(string TaskName)
    {
      return _taskList.Contains(TaskName);
    }


    public byte ValidStation
    {
      get { return _validStation; }
      set { _validStation = value; }
    }

    public int PlcCode
    {
      get { return _plcCode; }
      set { _plcCode = value; }
    }

    public byte ValidPosition
    {
      get { return _validPosition; }
      set { _validPosition = value; }
    }




    public string ValidStationAsText
    {
      get { return RapidDataHelper.ConvertValidStationToText(_validStation); }
    }

    public void UpdateValidStation(string TextString)
    {
      _validStation = RapidDataHelper.ConvertValidStationFromText(TextString);
    }




    public bool AllowAfterError
    {
      get { return _allowAfterError; }
      set { _allowAfterError = value; }
    }

    public int Type
    {
      get { return _type; }
      set { _type = value; }
    }

    public byte MinUserLevel
    {
      get { return _minUserLevel; }
      set { _minUserLevel = value; }
    }

    public bool BlockOtherTasks
    {
      get { return _blockOtherTasks; }
      set { _blockOtherTasks = value; }
    }



    public string ImageFileName
    {
      get { return _imageFileName; }
      set { _imageFileName = value; }
    }


    /// <summary>
    /// Exactly one '#' splits the description, so "Tools#Calibrate" gives category Tools and
    /// description Calibrate; with no '#' or several, the category is empty and the whole text is
    /// the description.
    /// </summary>
    public bool SplitCategoryAndDescription(out string Category, out string Description)
    {
      string[] Split = _description.Split(new char[] { '#' });
      if (Split.Length == 2)
      {
        Category = Split[0];
        Description = Split[1];
        return true;
      }
      else
      {
        Category = String.Empty;
        Description = _description;
        return false;
      }
    }
   


    public MenuData()
    {
    }

    public MenuData(string Expression)
    {
      string[] myValues;
      RapidDataHelper.GetSubValues(Expression, out myValues);
      myValues = RapidDataHelper.TrimArrayQuotes(myValues);
      myValues = RapidDataHelper.RemoveBrackets(myValues);
      try
      {
        _description = myValues[ip_Description];
      }
      catch
      {
        _description = "";
      }

      try
      {
        _imageFileName = myValues[ip_ImageFileName];
      }
      catch
      {
        _imageFileName = "";
      }


      try
      {
        _procName = myValues[ip_PathProcName];
      }
      catch
      {
        _procName = "";
      }

      try
      {
        _validStation = Byte.Parse(myValues[ip_ValidStation]);
      }
      catch
      {
        _validStation = 0;
      }

      try
      {
        _taskList = myValues[ip_TaskList];
      }
      catch
      {
        _taskList = "";
      }


      try
      {
        _validPosition = Byte.Parse(myValues[ip_ValidPosition]);
      }
      catch
      {
        _validPosition = 0;
      }
      try
      {
        // The field at the PromptBefore position fills AllowAfterError; Boolean.Parse accepts True
        // or False in any letter case, and anything else gives false.
        _allowAfterError = Boolean.Parse(myValues[ip_PromptBefore]);
      }
      catch
      {
        _allowAfterError = false;
      }
      try
      {
        // A type field that fails to convert keeps the default 1.
        _type = Convert.ToInt32(myValues[ip_Type]);
      }
      catch
      {
        _type = 1;
      }
      try
      {
        _minUserLevel = Byte.Parse(myValues[ip_UserLevel]);
      }
      catch
      {
        _minUserLevel = 255;
      }
      try
      {
        _blockOtherTasks = Boolean.Parse(myValues[ip_BlockOthers]);
      }
      catch
      {
        _blockOtherTasks = false;
      }
      try
      {
        _plcCode = Int32.Parse(myValues[ip_PlcCode]);
      }
      catch
      {
        _plcCode = 0;
      }
    }

    /// <summary>
    /// Bools are written as True or False by bool.ToString, which the parsing constructor reads
    /// back with Boolean.Parse.
    /// </summary>
    public override string ToString()
    {
      StringBuilder myText = new StringBuilder();
      myText.Append("[");
      myText.Append("\"" + _description + "\"");
      myText.Append(",");
      myText.Append("\"" + _imageFileName + "\"");
      myText.Append(",");
      myText.Append("\"" + _procName + "\"");
      myText.Append(",");
      myText.Append(_validStation.ToString());
      myText.Append(",");
      myText.Append("\"" + _taskList + "\"");
      myText.Append(",");
      myText.Append(_validPosition.ToString());
      myText.Append(",");
      myText.Append(_allowAfterError.ToString());
      myText.Append(",");
      myText.Append(_type.ToString());
      myText.Append(",");
      myText.Append(_minUserLevel.ToString());
      myText.Append(",");
      myText.Append(_blockOtherTasks.ToString());
      myText.Append(",");
      myText.Append(_plcCode.ToString());
      myText.Append("]");
      return myText.ToString();
    }


    /// <summary>
    /// Type holds these values as a plain int; 1 is both its default and its parse fallback.
    /// </summary>
    public enum eMenuType
    {
      GAP_SETUP_TYPE = 1,
      GAP_SERVICE_TYPE = 2
    }
  }
  #endregion

  #region ****************************** RapidDataHelper ************************************
  class RapidDataHelper
  {
    /// <summary>
    /// Bit n (value 2 to the power n) maps to digit n+1, lowest bit first, so 5 (1 + 4) gives "13"
    /// and 0 gives an empty string.
    /// </summary>
    public static string ConvertValidStationToText(byte ValidStation)
    {
      string myText = string.Empty;
      if ((ValidStation & 1) != 0)
      {
        myText += "1";
      }
      if ((ValidStation & 2) != 0)
      {
        myText += "2";
      }
      if ((ValidStation & 4) != 0)
      {
        myText += "3";
      }
      if ((ValidStation & 8) != 0)
      {
        myText += "4";
      }
      if ((ValidStation & 16) != 0)
      {
        myText += "5";
      }
      if ((ValidStation & 32) != 0)
      {
        myText += "6";
      }
      if ((ValidStation & 64) != 0)
      {
        myText += "7";
      }
      if ((ValidStation & 128) != 0)
      {
        myText += "8";
      }
      return myText;
    }


    /// <summary>
    /// Inverse of ConvertValidStationToText: each digit 1 to 8 found anywhere sets its bit once, so
    /// "31" and "133" both give 5. Other characters are ignored, and the sum cannot exceed 255.
    /// </summary>
    public static byte ConvertValidStationFromText(string ValidStationAsText)
    {
      byte myByte = 0;
      if (ValidStationAsText.Contains("1"))
      {
        myByte += 1;
      }
      if (ValidStationAsText.Contains("2"))
      {
        myByte += 2;
      }
      if (ValidStationAsText.Contains("3"))
      {
        myByte += 4;
      }
      if (ValidStationAsText.Contains("4"))
      {
        myByte += 8;
      }
      if (ValidStationAsText.Contains("5"))
      {
        myByte += 16;
      }
      if (ValidStationAsText.Contains("6"))
      {
        myByte += 32;
      }
      if (ValidStationAsText.Contains("7"))
      {
        myByte += 64;
      }
      if (ValidStationAsText.Contains("8"))
      {
        myByte += 128;
      }
      return myByte;
    }

    /// <summary>
    /// Removes one pair of outer brackets, then splits at every comma, so inner brackets are split
    /// along with their contents.
    /// </summary>
    public static void GetSubValues(string data, out string[] values)
    {
      data = GetInternalData(data);
      values = data.Split(new char[] { ',' });
    }

    public static string GetInternalData(string data)
    {
      data = data.Trim();
      // Text shorter than 3 characters, such as "[]", or text not wrapped in brackets at both
      // ends, is returned trimmed but otherwise as is.
      if (data.Length >= 3)
      {
        if (data[0] == '[' && data[data.Length - 1] == ']')
        {
          return data.Substring(1, data.Length - 2);
        }
      }
      return data;
    }

    /// <summary>
    /// Removes one leading and one trailing double quote where present.
    /// </summary>
    public static string TrimQuotes(string data)
    {
      if (data[0] == '\"')
      {
        data = data.Remove(0, 1);
      }
      if (data.Length > 0 && data[data.Length - 1] == '\"')
      {
        data = data.Remove(data.Length - 1, 1);
      }
      return data;
    }

    public static string[] TrimArrayQuotes(string[] data)
    {
      for (int i = 0; i < data.Length; i++)
      {
        data[i] = TrimQuotes(data[i]);
      }
      return data;
    }

    /// <summary>
    /// Deletes every ']' from each element in place and returns the same array; '[' is left.
    /// </summary>
    public static string[] RemoveBrackets(string[] inArr)
    {
      for (int i = 0; i <= inArr.Length - 1; i++)
      {
        inArr[i] = inArr[i].Replace("]", "");
      }
      return inArr;
    }
  }
  #endregion

  #region ************************ Object Classes *********


  /// <summary>
  /// Collects task names added through AddTask for the data item named DataName.
  /// </summary>
  public class Tasks
  {
    public string DataName;
    public string Name = "Tasks";

    ArrayList _Tasks;

    public Tasks(string DataName)
    {
      this.DataName = DataName;

      _Tasks = new ArrayList();
    }

    public void AddTask(string TaskName)
    {
      _Tasks.Add(TaskName);
    }



    /// <summary>
    /// Exact, case-sensitive comparison, unlike the substring tests in PartData and MenuData.
    /// </summary>
    bool InTaskList(string TaskName)
    {
      for (int i = 0; i < _Tasks.Count; i++)
      {
        if (TaskName == (string)_Tasks[i])
        {
          return true;
        }
      }
      return false;
    }
  }
  #endregion
}
