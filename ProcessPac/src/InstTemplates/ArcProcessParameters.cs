using System;
using System.Collections.Generic;
using System.IO;

using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Math;

namespace ProcessPac.InstTemplates
{
  /// <summary>
	/// Summary description for ProcessInstruction.
	/// </summary>
	public class ArcProcessParameters
	{
    ///<summary>Tells if VirtualArc functionality is enabled</summary>
    public Boolean Enabled = false;
    ///<summary>The name of the current ArcInstruction</summary>
    public string Name = "";
    ///<summary>The version of the current ArcInstruction</summary>
    public string Version = "";
    ///<summary>Powersource information</summary>
    public PowerSource PowerSource = new PowerSource();
    ///<summary>Process information</summary>
    public ArcProcess Process = new ArcProcess();
    ///<summary>Object configuration information</summary>
    public ArcObjectConfiguration ObjectConfiguration = new ArcObjectConfiguration();
    ///<summary>Robot configuration information</summary>
    public ArcRobotConfiguration RobotConfiguration = new ArcRobotConfiguration();
    ///<summary>Approach offset information</summary>
    public ArcApproachOffset ApproachOffset = new ArcApproachOffset();
    ///<summary>Depart offset information</summary>
    public ArcDepartOffset DepartOffset = new ArcDepartOffset();
    ///<summary>Simulation specific data</summary>
    public ArcSimulationData SimulationData = new ArcSimulationData();
    #region Constructor
    /// <summary>Constructor
    /// </summary>
    public ArcProcessParameters()
    {
    }
    #endregion
    #region Show description
    /// <summary>Show Description
    /// </summary>
    public override string ToString()
    {
      string retvalue = "VirtualArc CaseName: " + Name;
      // When there is no case name, the heading "Manual Input" replaces the CaseName line.
      if (Name.Length == 0)
      {
        retvalue = "Manual Input";
      }
      // Each section goes on its own line, in the order robot, simulation, object, process, power
      // source.
      retvalue += "\r\n" + this.RobotConfiguration.ToString();
      retvalue += "\r\n" + this.SimulationData.ToString();
      retvalue += "\r\n" + this.ObjectConfiguration.ToString();
      retvalue += "\r\n" + this.Process.ToString();
      retvalue += "\r\n" + this.PowerSource.ToString();
      return(retvalue);
    }
    #endregion
    #region Save result file
    /// <summary>Saves the case data to Result.xml in the case directory
    /// </summary>
    public void SaveResultFile(string CaseDirectory)
    {
      // Character 34 is the double quote that surrounds every attribute value. Values are written
      // as they are with no escaping, so a quote or '<' in a name would produce malformed XML.
      char q = (char)34;
      InterfaceHelper.CreateDir(CaseDirectory);
      string ResultFile = CaseDirectory + @"\Result.xml";
      // Deletes any earlier result file first, so the file only ever holds the data of this call.
      InterfaceHelper.DeleteFile(ResultFile);
      using (StreamWriter sw = new StreamWriter(ResultFile))
      {
        sw.WriteLine("<VirtualArcData>");
        sw.WriteLine("<Template Name=" + q + this.Name + q + " Version=" + q + this.Version + q + "/>");
        sw.WriteLine("<PowerSource Name=" + q + this.PowerSource.Name + q + " Manufacturer=" + q + this.PowerSource.Manufacturer + q + "/>");
        // Lengths are stored in meters and written in millimeters, so 0.0012 m is written as 1.2.
        // Numbers are formatted with the current culture, so the decimal separator can be a comma.
        double wiresize = this.Process.WireSize * 1000.0; // Convert to mm
        sw.WriteLine("<Process Type=" + q + this.Process.Type + q + " Mode=" + q + this.Process.Mode + q + " Material=" + q + this.Process.Material + q + " WireType=" + q + this.Process.WireType + q + " WireSize=" + q + wiresize + q + " WireStandard=" + q + this.Process.WireStandard + q + " GasType=" + q + this.Process.GasType + q + "/>");
        double plate1thickness = ObjectConfiguration.Plate1Thickness * 1000.0; // Convert to mm
        double plate2thickness = ObjectConfiguration.Plate2Thickness * 1000.0; // Convert to mm
        sw.WriteLine("<ObjectConfig Joint=" + q + this.ObjectConfiguration.Joint + q + " WeldPos=" + q + this.ObjectConfiguration.WeldPosition + q + " Plate1Thickness=" + q + plate1thickness + q + " Plate2Thickness=" + q + plate2thickness + q + "/>");
        double extension = this.RobotConfiguration.ElectrodePosition.Extension * 1000.0; // Convert to mm
        // Converts radians to degrees. The x angle is negated, so 0.1 rad is written as about
        // -5.73. Note that the x value is written under the TorchAngle attribute and the y value
        // under PushDragAngle, not under the attribute names the variable names suggest.
        double TorchDragPushAngle = -180.0 * RobotConfiguration.TorchAngle.Value.x / Math.PI; 
        double TorchPositionAngle = 180.0 * RobotConfiguration.TorchAngle.Value.y / Math.PI; 
        // The XML attribute named WireFeedSpeed comes from the WireSpeed field.
        sw.WriteLine("<RobotConfig Voltage=" + q + RobotConfiguration.Voltage + q + " WeldSpeed=" + q + RobotConfiguration.WeldSpeed + q + " WireFeedSpeed=" + q + RobotConfiguration.WireSpeed + q + " EE=" + q + extension + q + " TorchAngle=" + q + TorchDragPushAngle + q + " PushDragAngle=" + q + TorchPositionAngle + q + "/>");
        double throat=SimulationData.Throat * 1000.0; // Convert back to mm
        double leg= SimulationData.Leg * 1000.0; // Convert back to mm
        double depth = SimulationData.Depth * 1000.0; // Convert back to mm
        sw.WriteLine("<Simulation Voltage=" + q + SimulationData.Voltage + q + " Current=" + q + SimulationData.Current + q + " Throat=" + q + throat + q + " Leg=" + q + leg + q + " Depth=" + q + depth + q + "/>");
        sw.WriteLine("</VirtualArcData>");
      }

      return;
    }
    #endregion
  }

  public class PowerSource
  {
    /// <summary>PowerSource
    /// </summary>
    public string Name = "Unknown";
    /// <summary>PowerSource
    /// </summary>
    public string Manufacturer = "Unknown";

    /// <summary>Constructor
    /// </summary>
   
    public PowerSource()
    {
    }

    /// <summary>Show Description
    /// </summary>
    public override string ToString()
    {
      return "PowerSource, Name:= "+this.Name + "  Manufacturer:= "+ this.Manufacturer;
    }
  }
   /// <summary>Class ArcProcess
   /// </summary>
   public class ArcProcess
   {
    ///<summary>MIG, TIG</summary>
    public string Type = "MIG";
    ///<summary>PULSE, CONV, SHORT,... </summary>
    public string Mode = "SHORT";
    ///<summary>FE, AL</summary>
    public string Material = "FE";
    ///<summary>FE, AL</summary>
    public string WireType = "FE";
    ///<summary>wiresize in diameter meters</summary>
    public double WireSize = 0.0012;
    ///<summary>The material Standard specification</summary>
    public string WireStandard = "DIN8559:SG2";
    ///<summary>Gas type, CO2, 2-CO2-2, 3-CO2-2, Ar, Ar-CO2</summary>
    public string GasType = "CO2";
    /// <summary>Constructor
    /// </summary>
      public ArcProcess()
      {
      }

      /// <summary>Show Description
      /// </summary>
      public override string ToString()
      {
        // Meters become millimeters with one decimal, so 0.0012 is shown as "1.2".
        double wire = this.WireSize*1000.0; // Convert to mm
        return "ArcProcess, Type= " + this.Type 
                          + "  Mode= " + this.Mode
                          + "  Material= " + this.Material
                          + "  WireType= " + this.WireType
                          + "  WireSize= " + wire.ToString("0.0");
      }
   }
  /// <summary>Class ArcObjectConfiguration
  /// </summary>
   public class ArcObjectConfiguration
   {
    ///<summary>SPLASH, LAP, BUTT, PLI1, PLI2, OTHER</summary>
    public string Joint = "LAP";
    ///<summary>H, S, V, O</summary>
    public string WeldPosition = "H";
    ///<summary>valid if lap joint</summary>
    public double Plate1Thickness = 0.005; // m
    ///<summary>valid if lap joint</summary>
    public double Plate2Thickness = 0.005; // m
    /// <summary>Constructor
    /// </summary>
      public ArcObjectConfiguration()
      {
      }

      /// <summary>Show Description
      /// </summary>
      public override string ToString()
      {
        double plate1 = this.Plate1Thickness*1000.0; // Convert to mm
        double plate2 = this.Plate2Thickness*1000.0; // Convert to mm
        return "Object, Joint= " + this.Joint 
                         + "  WeldPosition= " + this.WeldPosition
                         + "  Plate1= " + plate1.ToString("0.0")
                         + "  Plate2= " + plate2.ToString("0.0");
      }
   }
   /// <summary>Class RobotConfiguration
   /// </summary>
   public class ArcRobotConfiguration
   {
    ///<summary>V</summary>
    public float Voltage = 25.0f;
    ///<summary>mm/sec</summary>
    public float WeldSpeed = 10.0f;
    ///<summary>m/min</summary>
    public float WireSpeed = 10.0f;
    ///<summary>TCP position in work object, 2 or 4 points</summary>
    public PpVector TcpPosition = new PpVector(true, new Vector3(0, 0, 0));
    ///<summary>Distance between gun and joint</summary>
    public ArcElectrodePosition ElectrodePosition = new ArcElectrodePosition();
    ///<summary>Torch angle ,changing around Walk Angle</summary>
    public PpVector TorchAngle = new PpVector(false, new Vector3(0, 0, 0));
    ///<summary>Max positive Work Angle change</summary>
    public PpVector MaxPosRelativeTorchAngleChange = new PpVector(false, new Vector3(45.0 * Math.PI / 180, 22.5 * Math.PI / 180, 360.0 * Math.PI / 180));
    ///<summary>Max negative Work Angle change</summary>
    public PpVector MaxNegRelativeTorchAngleChange = new PpVector(false, new Vector3(45.0 * Math.PI / 180, 22.5 * Math.PI / 180, 360.0 * Math.PI / 180));
    /// <summary>Constructor
    /// </summary>
      public ArcRobotConfiguration()
      {
      }

      /// <summary>Show Description
      /// </summary>
      public override string ToString()
      {
        return "Robot, WeldSpeed= " + this.WeldSpeed.ToString("0.0")
                     + "  Voltage= " + this.Voltage.ToString("0.0")
                     + "  WireFeedSpeed= " + this.WireSpeed.ToString("0.0");
      }
   }
   /// <summary>Class ArcApproachOffset
   /// </summary>
   public class ArcApproachOffset
   {
    ///<summary>Tells if the approach offset is used</summary>
    public Boolean Enabled = true;
    ///<summary>Approach offset in work object</summary>
    public Vector3 Offset = new Vector3(0, 0, 0.05);
     /// <summary>Constructor
      /// </summary>
      public ArcApproachOffset()
      {
      }
   }
  /// <summary>Class ArcDepartOffset
  /// </summary>
  public class ArcDepartOffset
  {
    ///<summary>Tells if the depart offset is used</summary>
    public Boolean Enabled = true;
    ///<summary>Depart offset in work object</summary>
    public Vector3 Offset = new Vector3(0, 0, 0.05);
    /// <summary>Constructor
    /// </summary>
    public ArcDepartOffset()
    {
    }
  }
 
  /// <summary>Class ArcSimulationData
  /// </summary>
public class ArcSimulationData
 {
 /// <summary>Voltage
 /// </summary>
   public double Voltage = 25;
  /// <summary>Current
  /// </summary>
   public double Current = 300;
  ///<summary>Throat</summary>
    public double Throat = 0.0;
  ///<summary>Leg</summary>
    public double Leg=0.000;
  ///<summary>Depth</summary>
    public double Depth=0.000;
    /// <summary>Constructor
    /// </summary>
 
      public ArcSimulationData()
      {
      }
   /// <summary>Show Description
      /// </summary>
      public override string ToString()
      {
        double throat = this.Throat*1000.0; // Convert to mm
        double leg = this.Leg*1000.0; // Convert to mm
        double depth = this.Depth*1000.0; // Convert to mm
        return "Simulation, Voltage= " + this.Voltage.ToString("0.0")
                        + "  Current= " + this.Current.ToString("0")
                        + "  Throat:=" + throat.ToString("0.0")
                        + "  Leg= " + leg.ToString("0.0")
                        + "  Depth= " + depth.ToString("0.0");
      }
  }
  public class ArcElectrodePosition
  {
    public bool Enable = false;
    ///<summary>Distance between gun and joint</summary>
    public double Extension = 0.015;
    public double Offset = 0.0;
    public ArcElectrodePosition()
    {
    }
    public ArcElectrodePosition(bool Enable, double Extension, double Offset)
    {
      this.Enable = Enable;
      this.Extension = Extension;
      this.Offset = Offset;
    }

  }
    /// <summary>Class PpVector
  /// </summary>
 public class PpVector
  {
    public bool Enable = false;
    public Vector3 Value = new Vector3(0, 0, 0);
    /// <summary>Constructor
    /// </summary>
    public PpVector()
    {
    }
    public PpVector(bool Enable, Vector3 Value)
    {
      this.Enable = Enable;
      this.Value = Value;
    }

  }

  public class ArcProcessCommonData
  {
    /// <summary>Air motion (missing or movel)
    /// </summary>
    public PpRsProcessTemplateCommonData Air = new PpRsProcessTemplateCommonData(MotionType.Joint);
    /// <summary>Approach motion (missing or movel)
    /// </summary>
    public PpRsProcessTemplateCommonData Approach = new PpRsProcessTemplateCommonData(MotionType.Joint);
    /// <summary>Start motion (missing or movel)
    /// </summary>
    public PpRsProcessTemplateCommonData Start = new PpRsProcessTemplateCommonData(MotionType.Linear);
    /// <summary>Due path geometry motion (movel, movec)
    /// </summary>
    public PpRsProcessTemplateCommonData Via = new PpRsProcessTemplateCommonData(MotionType.Linear);
    /// <summary>Last end motion (missing or movel)
    /// </summary>
    public PpRsProcessTemplateCommonData End = new PpRsProcessTemplateCommonData(MotionType.Linear);
    /// <summary>Depart motion (missing or movel)
    /// </summary>
    public PpRsProcessTemplateCommonData Depart = new PpRsProcessTemplateCommonData(MotionType.Linear);
  }
 
   public class PpRsProcessTemplateCommonData
   {
     /// <summary>What typ of motion moveabsj, moveJ, moveAbsJ or moveL
    /// </summary>
     public MotionType ActiveMotionType = MotionType.Linear;
     public PpCommonInstructionArguments ArgumentList = new PpCommonInstructionArguments();


     public PpRsProcessTemplateCommonData()
     {
     }

     public PpRsProcessTemplateCommonData(MotionType ActiveMotionType)
     {
       this.ActiveMotionType = ActiveMotionType;
     }
 
   /// <summary>Check if the argument exists in the instruction
   /// </summary>
    public Boolean ContainsInsructionArgument(String ArgumentName)
    {
      // Names are compared exactly and case-sensitively. Only the first match counts.
      for (int i =0;i< ArgumentList.Count; i++) // Look for value
      {
        if (ArgumentList[i].Name == ArgumentName)
        {return (true);}
 	    }
      return(false);
    }

  /// <summary>Get an argument in the instruction by it name.
   /// </summary>
    public PpCommonInstructionArgument GetInstructionArgument(String ArgumentName)
    {
      for (int i=0;i< ArgumentList.Count; i++) // Look for value
      {
        if (ArgumentList[i].Name == ArgumentName)
        {return (ArgumentList[i]);}
 	    }
      // Returns null when no argument has this name, so callers must check for it.
      return(null);
    }
  }

  public class PpCommonInstructionArguments : System.Collections.ICollection
 {
    public PpCommonInstructionArgument this[int index]
    {
      get
      {
        // Throws ArgumentOutOfRangeException when the index is outside 0..Count-1.
        return (PpCommonInstructionArgument)List[index];
      }
    }

    #region System.Collections.ICollection Members
    public void CopyTo(Array a, int index)
    {
      List.CopyTo(a, index);
    }

    public int Count
    {
      get
      {
        return List.Count;
      }
    }

    public object SyncRoot
    {
      get
      {
        // Returns the collection itself rather than the inner list, so locking on SyncRoot does
        // not guard the inner list against direct use.
        return this;
      }
    }

    public bool IsSynchronized
    {
      get
      {
        return false;
      }
    }
    #endregion

    #region IEnumerable Members
    public System.Collections.IEnumerator GetEnumerator()
    {
      return List.GetEnumerator();
    }
    #endregion

    #region Add/Clear
    public void Add(PpCommonInstructionArgument NewInstructionArgument)
    {
      List.Add(NewInstructionArgument);
    }

    public void Clear()
    {
      List.Clear();
    }
    #endregion

    private System.Collections.ArrayList List = new System.Collections.ArrayList();

  }

  public class PpCommonInstructionArgument
  {
    public String Name = string.Empty;
    public String Value = string.Empty;

    public PpCommonInstructionArgument()
    {
    }

    public PpCommonInstructionArgument(String Name, string Value)
    {
      this.Name = Name;
      this.Value = Value;
    }
   }
  public class PpActionInstructions : System.Collections.ICollection
  {
  public PpRapidInstruction this[int index]
    {
      get
      {
        return (PpRapidInstruction)List[index];
      }
    }

  #region System.Collections.ICollection Members
  public void CopyTo(Array a, int index)
  {
    List.CopyTo(a, index);
  }

  public int Count
  {
    get
    {
      return List.Count;
    }
  }

  public object SyncRoot
  {
    get
    {
      return this;
    }
  }

  public bool IsSynchronized
  {
    get
    {
      return false;
    }
  }
  #endregion

  #region IEnumerable Members
  public System.Collections.IEnumerator GetEnumerator()
  {
    return List.GetEnumerator();
  }
  #endregion

  #region Add/Clear
  public void Add(PpRapidInstruction newInstruction)
  {
    List.Add(newInstruction);
  }

  public void Clear()
  {
    List.Clear();
  }
  #endregion

  /// <summary>
  /// Returns one line per instruction in the order they were added. A null InstructionLine is
  /// copied as null.
  /// </summary>
  public string[] Lines()
  {
    string[] lines = new string[List.Count];
    for(int i=0; i<List.Count; i++ )
    {
      PpRapidInstruction TmpInstruction = ((PpRapidInstruction)List[i]);
      lines[i]=TmpInstruction.InstructionLine;
     }

    return(lines);
  }


  private System.Collections.ArrayList List = new System.Collections.ArrayList();
}

  public class PpRapidInstruction
  {
    public string InstructionLine; //'ArcMYoperation\Infotype:=ARC_MIG_SHORT_WELD_CMT,...;

    public PpRapidInstruction()
    {
    }

    public PpRapidInstruction(string InstructionLine)
    {
      this.InstructionLine = InstructionLine;
    }

    public string InstructionName()
    {
      return(PpRapidInstruction.GetInstructionName(this.InstructionLine));
    }

    public PpRapidInstructionArguments InstructionArguments()
    {
      return(PpRapidInstruction.GetRapidInstructionArguments(this.InstructionLine));
    }

    #region Static methods

    /// <summary><para>Get intructuctions name.</para>
    ///<para>The format is :</para>
    ///<o o=1>	<para>Instruction name Argument1 Argument 2 ...</para></o>
    ///<o>	<para>spaces before or after Intruction name and arguments are allowed</para></o>
    ///<o>	<para>Spaces after Argument Name and '\' are allowed</para></o>
    ///<o>	<para>Spaces around Argument name and '\' is allowed</para></o>
    ///<o>	<para>Valid chears for names are: a..z or A..Z</para></o>
    /// </summary>	
    private static string GetInstructionName(string InstructionLine)
    {
      // The name stops at the first space, '\' or ';'. For "MoveL\Conc p1;" the result is "MoveL".
      // A line that starts with one of those characters gives an empty name.
      string TmpStr = InstructionLine.Trim(); // Remove trailing/leading space
      string command = string.Empty;
      for (int i=0; i<TmpStr.Length; i++)
      {
        if(TmpStr[i]==' ' || TmpStr[i]=='\\' || TmpStr[i]==';')
        {break;}

        command+=TmpStr[i].ToString();
      }
  
      return(command);
    }

    /// <summary><para>Get intructuctions arguments from the instruction string.</para>
    ///<para>The format is :</para>
    ///<o o=1>	<para>Instruction name Argument1 Argument 2 ...</para></o>
    ///<o>	<para>spaces before or after Intruction name and arguments are allowed</para></o>
    ///<o>	<para>Spaces after Argument Name and '\' are allowed</para></o>
    ///<o>	<para>Spaces around Argument name and '\' is allowed</para></o>
    ///<o>	<para>Valid chears for names are: a..z or A..Z</para></o>
    ///<o>	<para>Spaces i arguments names values are valid: ServiceType:=ARC MIG SHORT WELD CMT</para></o>
    /// </summary>	

    private static PpRapidInstructionArguments GetRapidInstructionArguments(string InstructionLine)
    {
      PpRapidInstructionArguments returnArguments = new PpRapidInstructionArguments();

      // The loop below keeps only the argument part of the line: everything up to the first space
      // or ';' is the instruction name and is dropped. If a '\' comes first, it is kept so that
      // the first switch argument still starts a new argument. Every space after that point is
      // removed, so "ARC MIG SHORT" becomes "ARCMIGSHORT" in the value.
      string TmpStr = InstructionLine.Trim(); // Remove trailing/leading space

      string command = string.Empty;
      Boolean GetArguments = false; 
      for (int i=0; i<TmpStr.Length; i++)
      {
        if( GetArguments == false && (TmpStr[i]==' ' || TmpStr[i]==';'))
        {GetArguments = true; continue;}

        if( GetArguments == false && TmpStr[i]=='\\')
        {GetArguments = true; command+=TmpStr[i].ToString();}
        else if(GetArguments == true && TmpStr[i] != ' ')
           { command+=TmpStr[i].ToString();}
      
      }
       // Now get the Arguments
      string argument_name = string.Empty;
      string argument_value = string.Empty;
      Boolean valueFound = false;
      // In this loop valueFound set to true means characters go into argument_name. A '\' starts a
      // named argument, and '=' switches back to the value. For "\Infotype:=X,Y;" this gives name
      // "Infotype" with value "X", then a plain value "Y". ':' is dropped, so ":=" acts as a
      // single '='.
      for (int i=0; i<command.Length; i++)
      {
        char currentChar = command[i];
        switch(currentChar)
        {
        case ':':
          //Skip this
          break;
        case ',':
          // Runs of separators such as ",," or ";;" add nothing, because an argument is only
          // stored when its name or value is non-empty.
          if (argument_name.Length>0 || argument_value.Length>0) // Arguments are detected
          {
            PpRapidInstructionArgument argument = new PpRapidInstructionArgument(argument_name,argument_value );
            returnArguments.Add(argument);
          }
          argument_name = string.Empty;
          argument_value = string.Empty;
          valueFound = false;
          break;

        case '=':
          valueFound = false;
          // switch back to read value
          break;

        case ';': // End of arguments
        
          if (argument_name.Length>0 || argument_value.Length>0) // Arguments are detected
          {
            PpRapidInstructionArgument argument = new PpRapidInstructionArgument(argument_name,argument_value );
            returnArguments.Add(argument);
          }
          argument_name = string.Empty;
          argument_value = string.Empty;
          valueFound = false;
          break;

        case '\\': // new argument on the way
        {
          if (argument_name.Length>0 || argument_value.Length>0) // Arguments are detected
          {
            PpRapidInstructionArgument argument = new PpRapidInstructionArgument(argument_name,argument_value );
            returnArguments.Add(argument);
          }
          argument_name = string.Empty;
          argument_value = string.Empty;
          // A switch with no ":=" ends up with a name and an empty value, and ToString writes it
          // back as "\Name".
          valueFound = true;
          break;
        }
        // '<' needs no special case and is stored like any other character.
        case '<':
        default:
          if(valueFound)
            {argument_name +=command[i].ToString();}
          else
            {argument_value +=command[i].ToString();}
          break;
        }
      }

      // Stores the last argument when the line has no closing ';' or ','.
      if (argument_name.Length>0 || argument_value.Length>0) // Arguments are detected
      {
        PpRapidInstructionArgument argument = new PpRapidInstructionArgument(argument_name,argument_value );
        returnArguments.Add(argument);
      }

      return(returnArguments);
    }
     #endregion
  }


  public class PpRapidInstructionArguments : System.Collections.ICollection
 {
    public PpRapidInstructionArgument this[int index]
    {
      get
      {
        return (PpRapidInstructionArgument)List[index];
      }
    }

    #region System.Collections.ICollection Members
    public void CopyTo(Array a, int index)
    {
      List.CopyTo(a, index);
    }

    public int Count
    {
      get
      {
        return List.Count;
      }
    }

    public object SyncRoot
    {
      get
      {
        return this;
      }
    }

    public bool IsSynchronized
    {
      get
      {
        return false;
      }
    }
    #endregion

    #region IEnumerable Members
    public System.Collections.IEnumerator GetEnumerator()
    {
      return List.GetEnumerator();
    }
    #endregion

    #region Add/Clear
    public void Add(PpRapidInstructionArgument NewArgument)
    {
      List.Add(NewArgument);
    }

    public void Clear()
    {
      List.Clear();
    }

    #endregion

    private System.Collections.ArrayList List = new System.Collections.ArrayList();
}
 
  public class PpRapidInstructionArgument
  {
    public string ArgumentName; //ProcessInstructionStart\Infotype:=ARC MIG SHORT WELD CMT,...;
    public string ArgumentValue; //ProcessInstructionStart\Infotype:=ARC MIG SHORT WELD CMT,...;

    public PpRapidInstructionArgument(string ArgumentName, string ArgumentValue)
    {
      this.ArgumentName = ArgumentName;
      this.ArgumentValue = ArgumentValue;
    }

    public override String ToString()
    {
      // Rebuilds the RAPID form of the argument: "\Name:=Value", "\Name", or the plain value. A
      // null name or value throws here.
      if(ArgumentName.Length>0 && ArgumentValue.Length>0)
      {return("\\"+ArgumentName+":="+ArgumentValue);}
      if(ArgumentName.Length>0 && ArgumentValue.Length == 0)
      {return("\\"+ArgumentName);}
      return(ArgumentValue);
    }
  }
}
