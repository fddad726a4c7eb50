/*
 * Splits a RAPID data expression such as ["abc",12,TRUE] into an ordered list of components. While
 * reading the text one character at a time, it types each value component as bool, num or string.
 * After values are edited, it rebuilds the expression from the components. PpRapidExpressionEditor
 * does the splitting in InitClass, then UpdateComponentIndex numbers the value components and
 * attaches names and per-type descriptors, taken from the record descriptor found through
 * AppSettings for the data type or from generic defaults. Commas, brackets and any text that fits
 * no type stay in separator components, so joining every component in order gives the text back.
 * The descriptor classes carry component names, bool captions, string options, num limits and num
 * enumerations, which PpRapidDataComponent.ToString uses for display.
 */
using System;
using System.Globalization;
using System.Collections ;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ppSupport;


namespace ProcessPac.GenericData
{
  /// <summary>
  /// Holds one parsed expression as a list of components; value components are reached by index or
  /// by name, and Expression joins all of them back into text.
  /// </summary>
  internal class PpRapidExpressionEditor
  {
    /// <summary>
    /// Stored as int in the AtomicDataType fields; NONE marks a separator component rather than a
    /// fourth value type.
    /// </summary>
    public enum eRapidAtomicDataType
    {
      NONE, BOOL, NUM, STRING
    }

    /// <summary>
    /// Components in text order, separators included; Expression concatenates exactly this list, so
    /// its order must not change.
    /// </summary>
    ArrayList _dataComponents ;
    string DataName ;
    string DataType ;
    /// <summary>
    /// Rebuilt from scratch on every read of Expression, so it holds nothing between reads.
    /// </summary>
    string _Expression ;  
    
    /// <summary>
    /// Number of non-separator components, set by UpdateComponentIndex; value components carry
    /// indexes 0 to ComponentCount - 1.
    /// </summary>
    public int ComponentCount = 0;


    /// <summary>
    /// Takes name, type and initial value from the station's data declaration.
    /// </summary>
    public PpRapidExpressionEditor(RsGenericDataDeclaration Data )
    {
      InitClass(Data.Name, Data.DataType , Data.InitialExpression) ;
    }

    public PpRapidExpressionEditor(string DataName,string DataType , string Expression)
    {
      InitClass(DataName, DataType, Expression);
    }

    /// <summary>
    /// Tokenizes in one pass: a comma or bracket closes a value component, a character after a
    /// separator opens a new one, and AddChar sets each component's type as characters arrive.
    /// Example "[1,TRUE]" gives "[", "1" (num), ",", "TRUE" (bool), "]", and the two values get
    /// indexes 0 and 1.
    /// </summary>
    void InitClass(string DataName, string DataType, string initialExpression)
    {
      this.DataName = DataName;
      this.DataType = DataType;


      // The first component starts empty and counts as a separator. When the first character is
      // not a comma or bracket, this empty component is stored before the first real one and adds
      // nothing to the rebuilt text.
      _dataComponents = new ArrayList();
      PpRapidDataComponent myCurrentDataComponent = new PpRapidDataComponent();
      for (int i = 0; i < initialExpression.Length; i++)
      {
        Char MyTestChar = initialExpression[i];
        if (MyTestChar == ',')
        {
          // A comma inside an unclosed string literal is text, so "a,b" stays one string
          // component.
          if (myCurrentDataComponent.IsString && !myCurrentDataComponent.StringComplete)
          {
            myCurrentDataComponent.AddChar(MyTestChar);
          }
          else
          {
            // A comma ends a value component, while separator characters in a row, such as "],[",
            // are gathered into one separator component.
            if (!myCurrentDataComponent.IsSeparator)
            {
              _dataComponents.Add(myCurrentDataComponent);
              myCurrentDataComponent = new PpRapidDataComponent();
              myCurrentDataComponent.AddChar(MyTestChar);
            }
            else
            {
              myCurrentDataComponent.AddChar(MyTestChar);
            }
          }
        }
        else if (MyTestChar == '[' || MyTestChar == ']')
        {
          // Outside an open string literal, brackets land in a separator component, even right
          // after a comma, so ",[" is kept as one separator.
          if (!myCurrentDataComponent.IsSeparator && !(myCurrentDataComponent.IsString && !myCurrentDataComponent.StringComplete))
          {
            _dataComponents.Add(myCurrentDataComponent);
            myCurrentDataComponent = new PpRapidDataComponent();
          }
          myCurrentDataComponent.AddChar(MyTestChar);
        }
        else
        {
          // Any other character after a separator starts a new component; inside a value
          // component, including a closed string, it is appended. A space or a letter that cannot
          // start TRUE or FALSE leaves the new component untyped, so each such character becomes
          // its own separator component.
          if (myCurrentDataComponent.IsSeparator)
          {
            _dataComponents.Add(myCurrentDataComponent);
            myCurrentDataComponent = new PpRapidDataComponent();
          }
          myCurrentDataComponent.AddChar(MyTestChar);
        }
      }
      // The last component is kept unless it is empty, so an empty expression gives no components
      // and ComponentCount 0.
      if (myCurrentDataComponent.ComponentValue.Length > 0)
      {
        _dataComponents.Add(myCurrentDataComponent);
      }
      // Runs only once the list is complete, because indexes follow each value's final position
      // among the value components.
      UpdateComponentIndex();

    }


    /// <summary>
    /// Sets the value of the first component whose ComponentName matches exactly and leaves its
    /// type unchanged; returns false when no component has that name. Names are assigned in
    /// UpdateComponentIndex.
    /// </summary>
    public bool UpdateComponentValue(string ComponentName, string ComponentValue)
    {
      for (int i = 0; i < _dataComponents.Count; i++)
      {
        PpRapidDataComponent myDataComponent = (PpRapidDataComponent)_dataComponents[i];
        if (ComponentName == myDataComponent.ComponentName)
        {
          myDataComponent.ComponentValue = ComponentValue;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Linear search by ComponentIndex that returns null when no component has the index.
    /// Separators keep index -1, so asking for -1 returns the first separator.
    /// </summary>
    public PpRapidDataComponent GetDataComponent(int ComponentIndex)
    {
      for (int i = 0; i < _dataComponents.Count; i++)
      {
        PpRapidDataComponent myDataComponent = (PpRapidDataComponent)_dataComponents[i];
        if (myDataComponent.ComponentIndex == ComponentIndex)
        {
          return myDataComponent;
        }
      }
      return null;
    }


    /// <summary>
    /// Concatenates every component, separators included, and trims surrounding whitespace. Num
    /// values pass through pvValidateNumber, so a num edited to "1,5" comes out as 1.5 and one
    /// edited to text that is no number comes out as 0.
    /// </summary>
    public string Expression
    {
      get
      {
        _Expression = "";
        for (int i = 0; i < _dataComponents.Count; i++)
        {
          PpRapidDataComponent myDataComponent = (PpRapidDataComponent)_dataComponents[i];
          if (myDataComponent.IsNum)
          {
            _Expression += pvValidateNumber(myDataComponent.ComponentValue);
          }
          else
          {
            _Expression += myDataComponent.ComponentValue;
          }
        }
        return _Expression.Trim();
      }
    }

    /// <summary>
    /// Treats a comma as the decimal sign, then parses and prints with the invariant culture, as a
    /// float. Examples: "2.50" gives "2.5", "+3" gives "3", "abc" fails to parse and gives "0".
    /// Parsing splits on commas, so a comma can only reach here through UpdateComponentValue.
    /// </summary>
    string pvValidateNumber(string ValueText)
    {
      try
      {
        Char RobKommaSign = ',';
        Char TextKommaSign = '.';

        float myFloat = float.Parse(ValueText.Replace(RobKommaSign, TextKommaSign), CultureInfo.InvariantCulture);
        return myFloat.ToString(CultureInfo.InvariantCulture);
      }
      catch
      {
        return "0";
      }

    }


    /// <summary>
    /// Numbers value components 0, 1, 2 in text order and fills in name, description, type and
    /// per-type descriptor. If DataType has a record descriptor, the component descriptor at the
    /// same index supplies these, and its AtomicDataType replaces the type AddChar found, which
    /// changes whether Expression normalizes the value as a number. Components past the
    /// descriptor's list, or all components when there is no descriptor, are named from their
    /// one-based position (index 0 gives Component_1) and get a default descriptor for their parsed
    /// type.
    /// </summary>
    void UpdateComponentIndex()
    {
      PpRapidRecordDescriptor myPpRapidRecordDescriptor = AppSettings.RapidRecordDescriptors.GetRapidRecordDescriptor(DataType);
      // Reset because the loop counts again from zero.
      ComponentCount = 0 ;
      for (int i = 0; i < _dataComponents.Count; i++)
      {
        if (!((PpRapidDataComponent)_dataComponents[i]).IsSeparator)
        { 
          ((PpRapidDataComponent)_dataComponents[i]).ComponentIndex = ComponentCount;
          
          if (myPpRapidRecordDescriptor != null)
          {
            PpRapidDataComponentDescriptor myPpRapidDataComponentDescriptor = myPpRapidRecordDescriptor.GetRapidDataComponentDescriptor(ComponentCount);
            if (myPpRapidDataComponentDescriptor != null )
            {
              ((PpRapidDataComponent)_dataComponents[i]).ComponentName = myPpRapidDataComponentDescriptor.ComponentName;
              ((PpRapidDataComponent)_dataComponents[i]).ComponentDescription = myPpRapidDataComponentDescriptor.ComponentDescription;
              ((PpRapidDataComponent)_dataComponents[i]).AtomicDataType = myPpRapidDataComponentDescriptor.AtomicDataType;
              // The Get* properties return a new default when the descriptor holds none, so the
              // component never receives null for its own type.
              switch (((PpRapidDataComponent)_dataComponents[i]).AtomicDataType)
              {
                case (int)eRapidAtomicDataType.BOOL:
                  ((PpRapidDataComponent)_dataComponents[i]).BoolDataDescriptor = myPpRapidDataComponentDescriptor.GetBoolDataDescriptor;
                  break;
                case (int)eRapidAtomicDataType.NUM:
                  ((PpRapidDataComponent)_dataComponents[i]).NumDataDescriptor = myPpRapidDataComponentDescriptor.GetNumDataDescriptor;
                  break;
                case (int)eRapidAtomicDataType.STRING:
                  ((PpRapidDataComponent)_dataComponents[i]).StringDataDescriptor = myPpRapidDataComponentDescriptor.GetStringDataDescriptor;
                  break;
              }
            }
            else
            {
              ((PpRapidDataComponent)_dataComponents[i]).ComponentName = "Component_" + (((PpRapidDataComponent)_dataComponents[i]).ComponentIndex + 1).ToString();
              switch (((PpRapidDataComponent)_dataComponents[i]).AtomicDataType)
              {
                case (int)eRapidAtomicDataType.BOOL:
                  ((PpRapidDataComponent)_dataComponents[i]).BoolDataDescriptor = new PpRapidBoolDataDescriptor();
                  break;
                case (int)eRapidAtomicDataType.NUM:
                  ((PpRapidDataComponent)_dataComponents[i]).NumDataDescriptor = new PpRapidNumDataDescriptor();
                  break;
                case (int)eRapidAtomicDataType.STRING:
                  ((PpRapidDataComponent)_dataComponents[i]).StringDataDescriptor = new PpRapidStringDataDescriptor();
                  break;
              }
            }
          }
          else
          {
            ((PpRapidDataComponent)_dataComponents[i]).ComponentName = "Component_" + (((PpRapidDataComponent)_dataComponents[i]).ComponentIndex + 1).ToString();
            switch (((PpRapidDataComponent)_dataComponents[i]).AtomicDataType)
            {
              case (int)eRapidAtomicDataType.BOOL:
                ((PpRapidDataComponent)_dataComponents[i]).BoolDataDescriptor = new PpRapidBoolDataDescriptor();
                break;
              case (int)eRapidAtomicDataType.NUM:
                ((PpRapidDataComponent)_dataComponents[i]).NumDataDescriptor = new PpRapidNumDataDescriptor();
                break;
              case (int)eRapidAtomicDataType.STRING:
                ((PpRapidDataComponent)_dataComponents[i]).StringDataDescriptor = new PpRapidStringDataDescriptor();
                break;
            }
          }


          ComponentCount++;
        }
      }
     }

  }


  /// <summary>
  /// One slice of the expression text, either a bool, num or string value or a separator, plus the
  /// metadata UpdateComponentIndex attaches.
  /// </summary>
  public class PpRapidDataComponent
  {
    /// <summary>
    /// -1 until UpdateComponentIndex numbers the component; separators stay at -1.
    /// </summary>
    public int ComponentIndex = -1; 
    /// <summary>
    /// NONE makes a new component a separator until AddChar recognizes a value.
    /// </summary>
    public int AtomicDataType = (int)PpRapidExpressionEditor.eRapidAtomicDataType.NONE;
    /// <summary>
    /// PpRapidExpressionEditor sets only the descriptor matching AtomicDataType; the other two stay
    /// null.
    /// </summary>
    public PpRapidBoolDataDescriptor BoolDataDescriptor;
    public PpRapidStringDataDescriptor StringDataDescriptor;
    public PpRapidNumDataDescriptor NumDataDescriptor;

    public string ComponentValue = "";
    public string ComponentName = "";
    public string ComponentDescription = "";

    /// <summary>
    /// Shared flag: for a string it means the closing quote was read, for a bool that the text
    /// spells all of TRUE or FALSE.
    /// </summary>
    bool _StringComplete = false;

    public PpRapidDataComponent()
    {
    }
  
    /// <summary>
    /// Appends the character, then applies the first rule that fits. A quote on a string closes it,
    /// and any other quote makes the component a string. A digit, '-' or '+' on an untyped
    /// component makes it num. A prefix of TRUE or FALSE on an untyped component makes it bool.
    /// </summary>
    public void AddChar(char newChar)
    {
      ComponentValue += newChar.ToString();

      // The quote is appended before this test, so a closed string keeps both of its quotes in
      // ComponentValue.
      if (newChar == '\"'&& IsString)
      {
        _StringComplete = true;
        return;
      }

      if (newChar == '\"')
      {
        AtomicDataType = (int)PpRapidExpressionEditor.eRapidAtomicDataType.STRING;
        return;
      }

      if (AtomicDataType == (int)PpRapidExpressionEditor.eRapidAtomicDataType.NONE && Char.IsDigit(newChar))
      {
        AtomicDataType = (int)PpRapidExpressionEditor.eRapidAtomicDataType.NUM;
        return;
      }

      if (AtomicDataType == (int)PpRapidExpressionEditor.eRapidAtomicDataType.NONE && newChar == '-')
      {
        AtomicDataType = (int)PpRapidExpressionEditor.eRapidAtomicDataType.NUM;
        return;
      }
     
      if (AtomicDataType == (int)PpRapidExpressionEditor.eRapidAtomicDataType.NONE && newChar == '+')
      {
        AtomicDataType = (int)PpRapidExpressionEditor.eRapidAtomicDataType.NUM;
        return;
      }

      // Writes _StringComplete through the out parameter, which is why the same flag also tracks
      // bool completeness.
      if (AtomicDataType == (int)PpRapidExpressionEditor.eRapidAtomicDataType.NONE && pvIsBool(ComponentValue, out _StringComplete))
      {
        AtomicDataType = (int)PpRapidExpressionEditor.eRapidAtomicDataType.BOOL;
        return;
      }

      // Each letter added to a bool re-checks the whole text. "TRU" stays bool and incomplete, and
      // "TRUE" completes and is uppercased, so "true" is stored as TRUE. "TRX" is no prefix, so
      // the component falls back to NONE and turns into a separator.
      if (AtomicDataType == (int)PpRapidExpressionEditor.eRapidAtomicDataType.BOOL)
      {
        if (pvIsBool(ComponentValue, out _StringComplete))
        {
          if (_StringComplete)
          {
            ComponentValue = ComponentValue.ToUpper();
          }
        }
        else
        {
          AtomicDataType = (int)PpRapidExpressionEditor.eRapidAtomicDataType.NONE;          
        }
      }
    }

    /// <summary>
    /// Case-insensitive check: TRUE or FALSE returns true with Complate true, and a shorter
    /// non-empty prefix such as "T" or "FAL" returns true with Complate false.
    /// </summary>
    bool pvIsBool(string TextValue, out bool Complate)
    {
      if (TextValue.ToUpper() == "FALSE")
      {
        Complate = true;
        return true;
      }
      if (TextValue.ToUpper() == "TRUE")
      {
        Complate = true;
        return true;
      }
      if (TextValue.ToUpper() == "F" || TextValue.ToUpper() == "FA" || TextValue.ToUpper() == "FAL" || TextValue.ToUpper() == "FALS")
      {
        Complate = false;
        return true;
      }
      if (TextValue.ToUpper() == "T" || TextValue.ToUpper() == "TR"  || TextValue.ToUpper() == "TRU")
      {
        Complate = false;
        return true;
      }
      Complate = false;
      return false;
    }


    /// <summary>
    /// Display text: bool and string show the raw value, a separator shows an empty string, and a
    /// num shows its enumeration item when its descriptor has items.
    /// </summary>
    public override string ToString()
    {
      string myText = "";
      switch (AtomicDataType)
      {
        case (int)PpRapidExpressionEditor.eRapidAtomicDataType.BOOL:
          myText = ComponentValue ;
          break;
        case (int)PpRapidExpressionEditor.eRapidAtomicDataType.NUM:
          // Reads NumDataDescriptor, which UpdateComponentIndex sets for every component typed
          // num.
          if (NumDataDescriptor.Enumerations.Enabled)
          {
            bool myFoundIndex;
            // GetCurrentIndex returns 0 when nothing matches, so in this mode an unlisted value
            // shows as the first item, while the other branch shows the raw value. Example: with
            // items (1) Setup and (2) Service, value "2" shows "(2)  Service".
            if (NumDataDescriptor.Enumerations.UseEnumerationsOnly)
            {
              myText = NumDataDescriptor.Enumerations.Items[NumDataDescriptor.Enumerations.GetCurrentIndex(ComponentValue,out myFoundIndex)].ToString();              
            }
            else
            {
              int myCurrIndex = NumDataDescriptor.Enumerations.GetCurrentIndex(ComponentValue, out myFoundIndex);
              if (myFoundIndex)
              {
                myText = NumDataDescriptor.Enumerations.Items[myCurrIndex].ToString();
              }
              else
              {
                myText = ComponentValue;
              }
            }
          }
          else
          {
            myText = ComponentValue;
          }
          break;
        case (int)PpRapidExpressionEditor.eRapidAtomicDataType.STRING:
          myText = ComponentValue;
          break;
      }
      return myText;
    }

    /// <summary>
    /// Lowercase RAPID type name; a separator reports none.
    /// </summary>
    public string ComponentType
    {
      get
      {
        switch (AtomicDataType)
        {
          case (int)PpRapidExpressionEditor.eRapidAtomicDataType.BOOL:
            return "bool";
          case (int)PpRapidExpressionEditor.eRapidAtomicDataType.NUM:
            return "num";
          case (int)PpRapidExpressionEditor.eRapidAtomicDataType.STRING:
            return "string";
          default:
            return "none";
        }
      }
    }

    /// <summary>
    /// Type NONE alone makes a component a separator, so a value whose text fails to type, such as
    /// "TRX", is also treated as a separator.
    /// </summary>
    public bool IsSeparator
    {
      get
      {
        if (AtomicDataType == (int)PpRapidExpressionEditor.eRapidAtomicDataType.NONE)
          return true;
        else
          return false;
      }
    }

    public bool StringComplete
    {
      get { return _StringComplete; }
    }

    /// <summary>
    /// True only when Convert.ToInt32 accepts the text: "12" and "-3" pass, while "1.5", "" and
    /// values beyond the Int32 range fail.
    /// </summary>
    public bool ComponentValueIsInteger
    {
      get
      {
        if (pvIsInteger(ComponentValue))
          return true;
        else
          return false;
      }
    }

    bool pvIsInteger(string TextString)
    {
      try
      {
        Convert.ToInt32(TextString);
        return true;
      }
      catch
      {
        return false;
      }

    }

    public bool IsString
    {
      get
      {
        if (AtomicDataType == (int)PpRapidExpressionEditor.eRapidAtomicDataType.STRING)
          return true;
        else
          return false;
      }
    }
    public bool IsNum
    {
      get
      {
        if (AtomicDataType == (int)PpRapidExpressionEditor.eRapidAtomicDataType.NUM)
          return true;
        else
          return false;
      }
    }

    public bool IsBool
    {
      get
      {
        if (AtomicDataType == (int)PpRapidExpressionEditor.eRapidAtomicDataType.BOOL)
          return true;
        else
          return false;
      }
    }
  }


  /// <summary>
  /// Describes one RAPID record type: its component descriptors, matched by position to the
  /// record's value components in UpdateComponentIndex.
  /// </summary>
  public class PpRapidRecordDescriptor
  {
    public string DataType = "";
    public PpRapidDataComponentDescriptorList RapidDataComponentDescriptorList = new PpRapidDataComponentDescriptorList();

    public PpRapidRecordDescriptor()
    {
    }

    public PpRapidRecordDescriptor(string DataType)
    {
      this.DataType = DataType;
    }


    /// <summary>
    /// Returns null for an index at or past Count, which makes the caller fall back to a generic
    /// Component_n name.
    /// </summary>
    public PpRapidDataComponentDescriptor GetRapidDataComponentDescriptor(int ComponentIndex)
    {
      if (ComponentIndex < RapidDataComponentDescriptorList.Count)
      {
        return RapidDataComponentDescriptorList[ComponentIndex];
      }
      else
      {
        return null;
      }
    }

  }


  /// <summary>
  /// Typed wrapper over an ArrayList whose insertion order is the component order, since lookups go
  /// by position.
  /// </summary>
  public class PpRapidDataComponentDescriptorList : System.Collections.ICollection
  {
    private System.Collections.ArrayList _List = new System.Collections.ArrayList();

    public PpRapidDataComponentDescriptor this[int index]
    {
      get
      {
        return (PpRapidDataComponentDescriptor)(_List[index]);
      }
    }

    public void CopyTo(Array a, int index)
    {
      _List.CopyTo(a, index);
    }

    public int Count
    {
      get { return _List.Count; }
    }

    /// <summary>
    /// Hands out the list itself as the lock object; the list does no locking of its own.
    /// </summary>
    public object SyncRoot
    {
      get { return this; }
    }

    public bool IsSynchronized
    {
      get { return false; }
    }

    public System.Collections.IEnumerator GetEnumerator()
    {
      return _List.GetEnumerator();
    }

    public void Add(PpRapidDataComponentDescriptor newPpRapidDataComponentDescriptor)
    {
      _List.Add(newPpRapidDataComponentDescriptor);
    }

    public void Clear()
    {
      _List.Clear();
    }

    /// <summary>
    /// Sorting reorders positions and so changes which value component each descriptor is matched
    /// to.
    /// </summary>
    public void Sort()
    {
      _List.Sort();
    }
  }


  /// <summary>
  /// Metadata for one record component: name, description, type and the descriptor for that type.
  /// </summary>
  public class PpRapidDataComponentDescriptor
  {
    public int AtomicDataType = (int)PpRapidExpressionEditor.eRapidAtomicDataType.NONE;
    public PpRapidBoolDataDescriptor BoolDataDescriptor;
    public PpRapidNumDataDescriptor NumDataDescriptor;
    public PpRapidStringDataDescriptor StringDataDescriptor;

    public string ComponentName = "" ;
    public string ComponentDescription = "" ;

    public PpRapidDataComponentDescriptor()
    {
    }

    /// <summary>
    /// Creates only the per-type descriptor matching AtomicDataType; the other two stay null.
    /// </summary>
    public PpRapidDataComponentDescriptor(int AtomicDataType, string ComponentName)
    {
      this.ComponentName = ComponentName;
      this.AtomicDataType = AtomicDataType;
      switch (this.AtomicDataType)
      {
        case (int)PpRapidExpressionEditor.eRapidAtomicDataType.BOOL:
          BoolDataDescriptor = new PpRapidBoolDataDescriptor();
          break;
        case (int)PpRapidExpressionEditor.eRapidAtomicDataType.NUM:
          NumDataDescriptor = new PpRapidNumDataDescriptor();
          break;
        case (int)PpRapidExpressionEditor.eRapidAtomicDataType.STRING:
          StringDataDescriptor = new PpRapidStringDataDescriptor();
          break;
      }
    }
    public PpRapidDataComponentDescriptor(int AtomicDataType, string ComponentName, string ComponentDescription)
    {
      this.ComponentName = ComponentName;
      this.AtomicDataType = AtomicDataType;
      this.ComponentDescription = ComponentDescription;
      switch (this.AtomicDataType)
      {
        case (int)PpRapidExpressionEditor.eRapidAtomicDataType.BOOL:
          BoolDataDescriptor = new PpRapidBoolDataDescriptor();
          break;
        case (int)PpRapidExpressionEditor.eRapidAtomicDataType.NUM:
          NumDataDescriptor = new PpRapidNumDataDescriptor();
          break;
        case (int)PpRapidExpressionEditor.eRapidAtomicDataType.STRING:
          StringDataDescriptor = new PpRapidStringDataDescriptor();
          break;
      }
    }

    /// <summary>
    /// Returns the stored descriptor or, when none is set, a new default instance that is not kept
    /// in this object.
    /// </summary>
    public PpRapidBoolDataDescriptor GetBoolDataDescriptor
    {
      get
      {
        if (BoolDataDescriptor != null)
        {
          return BoolDataDescriptor;
        }
        else
        {
          return new PpRapidBoolDataDescriptor();
        }
      }
    }
    public PpRapidNumDataDescriptor GetNumDataDescriptor
    {
      get
      {
        if (NumDataDescriptor != null)
        {
          return NumDataDescriptor;
        }
        else
        {
          return new PpRapidNumDataDescriptor();
        }
      }
    }
    public PpRapidStringDataDescriptor GetStringDataDescriptor
    {
      get
      {
        if (StringDataDescriptor != null)
        {
          return StringDataDescriptor;
        }
        else
        {
          return new PpRapidStringDataDescriptor();
        }
      }
    }
  }



  /// <summary>
  /// Captions for the two bool values; the second constructor changes only the Names, and the
  /// Values stay TRUE and FALSE.
  /// </summary>
  public class PpRapidBoolDataDescriptor
  {
    public PpRapidDataSelectionItem TrueItem = new PpRapidDataSelectionItem("TRUE", "TRUE");
    public PpRapidDataSelectionItem FalseItem = new PpRapidDataSelectionItem("FALSE", "FALSE");

    public PpRapidBoolDataDescriptor()
    {
    }
    public PpRapidBoolDataDescriptor(string NameTrue, string NameFalse)
    {
      TrueItem.Name = NameTrue;
      FalseItem.Name = NameFalse;
    }
  }




  /// <summary>
  /// Options for a string component; each constructor sets one option and leaves the rest at their
  /// field defaults.
  /// </summary>
  public class PpRapidStringDataDescriptor
  {
    public bool IsImageFileName = false;
    public bool IsPathProcName = false;
    public int MaxStringLength = 80;
    public string ListDataTypeName = "";
    public PpRapidStringDataDescriptor()
    {
    }
    public PpRapidStringDataDescriptor(int MaxStringLength)
    {
      this.MaxStringLength = MaxStringLength;
    }
    public PpRapidStringDataDescriptor(bool IsImageFileName)
    {
      this.IsImageFileName = IsImageFileName;
    }
  }




  /// <summary>
  /// Options for a num component; limits start disabled and enumerations start empty, so ToString
  /// shows the raw value until items are added.
  /// </summary>
  public class PpRapidNumDataDescriptor
  {
    public bool IntegerOnly = false;
    public PpRapidNumDataLimits Limits = new PpRapidNumDataLimits();
    public PpRapidNumEnumerations Enumerations = new PpRapidNumEnumerations();

    public PpRapidNumDataDescriptor()
    {
    }
    public PpRapidNumDataDescriptor(bool IntegerOnly)
    {
      this.IntegerOnly = IntegerOnly;
    }
    public PpRapidNumDataDescriptor(PpRapidNumDataLimits Limits)
    {
      this.Limits = Limits;
    }

    public PpRapidNumDataDescriptor(bool IntegerOnly, PpRapidNumDataLimits Limits)
    {
      this.IntegerOnly = IntegerOnly;
      this.Limits = Limits;
    }
  }

  /// <summary>
  /// Limits stay off unless the min/max constructor is used, which also sets Enabled.
  /// </summary>
  public class PpRapidNumDataLimits
  {
    public bool Enabled = false;
    public float Min = 0;
    public float Max = 0;
    public PpRapidNumDataLimits()
    {
    }
    public PpRapidNumDataLimits(float Min, float Max)
    {
      Enabled = true;
      this.Min = Min;
      this.Max = Max;
    }
  }



  /// <summary>
  /// Named values for a num component; with UseEnumerationsOnly on, PpRapidDataComponent.ToString
  /// maps every value to some item.
  /// </summary>
  public class PpRapidNumEnumerations
  {
    public PpRapidDataSelectionList Items = new PpRapidDataSelectionList();
    public bool UseEnumerationsOnly = true;
    public PpRapidNumEnumerations()
    {
    }
    /// <summary>
    /// Exact string match against item values, and the first match wins. When nothing matches it
    /// returns 0 with FoundIndex false, so callers must check FoundIndex, because 0 is also a valid
    /// item index. Example: "2.0" does not match an item with Value "2".
    /// </summary>
    public int GetCurrentIndex(string ComponentValue, out bool FoundIndex)
    {
      for (int i = 0; i < Items.Count; i++)
      {
        if (ComponentValue == Items[i].Value)
        {
          FoundIndex = true;
          return i;
        }
      }
      FoundIndex = false;
      return 0;
    }

    /// <summary>
    /// Counts as enabled as soon as one item exists; there is no separate switch.
    /// </summary>
    public bool Enabled
    {
      get
      {
        if (Items.Count > 0)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }
  }


  /// <summary>
  /// Same ArrayList wrapper as PpRapidDataComponentDescriptorList, here holding selection items.
  /// </summary>
  public class PpRapidDataSelectionList : System.Collections.ICollection
  {
    private System.Collections.ArrayList _List = new System.Collections.ArrayList();

    public PpRapidDataSelectionItem this[int index]
    {
      get
      {
        return (PpRapidDataSelectionItem)(_List[index]);
      }
    }

    public void CopyTo(Array a, int index)
    {
      _List.CopyTo(a, index);
    }

    public int Count
    {
      get { return _List.Count; }
    }

    public object SyncRoot
    {
      get { return this; }
    }

    public bool IsSynchronized
    {
      get { return false; }
    }

    public System.Collections.IEnumerator GetEnumerator()
    {
      return _List.GetEnumerator();
    }

    public void Add(PpRapidDataSelectionItem newPpRapidDataSelectionItem)
    {
      _List.Add(newPpRapidDataSelectionItem);
    }

    public void Clear()
    {
      _List.Clear();
    }

    public void Sort()
    {
      _List.Sort();
    }
  }


  /// <summary>
  /// A name/value pair used for enumeration items and bool captions.
  /// </summary>
  public class PpRapidDataSelectionItem
  {
    public string Name = "";
    public string Value = "0";

    public PpRapidDataSelectionItem()
    {
    }
    public PpRapidDataSelectionItem(string Name, string Value)
    {
      this.Name = Name;
      this.Value = Value;
    }
    /// <summary>
    /// Num items show value and then name, so Value "1" and Name "Setup" give "(1)  Setup" with two
    /// spaces. Items whose Value is TRUE or FALSE show only the name.
    /// </summary>
    public override string ToString()
    {
      if (Value != "TRUE" && Value != "FALSE")
      {
        return "(" + Value.ToString() + ")  " + Name;
      }
      else
      {
        return Name;
      }

    }
  }
}
