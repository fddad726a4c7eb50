using System;
using System.Collections.Generic;
using System.Collections;


namespace TpsView_Calibration
{
    /// <summary>
    /// Represents a parameter of a Rapid instruction.
    /// </summary>
    public class ParamItem
    {
        #region private fields
        /// <summary>
        /// parameter type name
        /// </summary>
        private String type;
        /// <summary>
        /// parameter prefix type name
        /// </summary>
        private String prefixType;
        /// <summary>
        /// parameter name
        /// </summary>
        private String name;
        /// <summary>
        /// parameter value
        /// </summary>
        private String val;
        /// <summary>
        /// parameter optional flag, optional parameter is true
        /// </summary>
        private Boolean optionalFlag;
        #endregion

        #region public fields
        /// <summary>
        /// Gets or sets type name of parameter.
        /// </summary>
        public String Type
        {
            get { return type; }
            set { type = value; }
        }
        /// <summary>
        /// Gets or sets prefix type name of parameter.
        /// </summary>
        public String PrefixType
        {
            get { return prefixType; }
            set { prefixType = value; }
        }
        /// <summary>
        /// Gets or sets parameter name .
        /// </summary>
        public String Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Gets or sets param value.
        /// </summary>
        public String Value
        {
            get { return val; }
            set { val = value; }
        }
        /// <summary>
        /// Gets or sets optional boolean value.
        /// </summary>
        public Boolean Optional
        {
            get { return optionalFlag; }
            set { optionalFlag = value; }
        }
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public ParamItem()
        { }
    }

    /// <summary>
    /// Represents a Rapid instruction.
    /// </summary>
    public class CommandItem
    {
        #region private fields
        /// <summary>
        /// line index
        /// </summary>
        private Int32 lineIndex;
        /// <summary>
        /// instruction name
        /// </summary>
        private string cmdName;
        /// <summary>
        /// all params string of rapid instruction
        /// </summary>
        private string fullParams;
        //list of parameters
        private ArrayList paramList;
        #endregion

        #region public fields
        /// <summary>
        /// line index property
        /// </summary>
        public Int32 LineIndex
        {
            get { return lineIndex; }
            set { lineIndex = value; }
        }
        /// <summary>
        /// Gets or sets command name.
        /// </summary>
        public string CommandName
        {
            get { return cmdName; }
            set { cmdName = value; }
        }
        /// <summary>
        /// Gets or sets full parameter string.
        /// </summary>
        public string FullParamStr
        {
            get { return fullParams; }
            set { fullParams = value; }
        }
        /// <summary>
        /// Gets the parameter array.
        /// </summary>
        public ParamItem[] ParamArray
        {
            get
            {
                // Each call returns a new array copy of the list; it throws InvalidCastException
                // if the list holds an entry that is not a ParamItem.
                return (ParamItem[])paramList.ToArray(typeof(ParamItem));
            }
        }
        #endregion

        #region constuctor and destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public CommandItem()
        {
            lineIndex = 0;
            cmdName = null;
            fullParams = null;
            paramList = new ArrayList();
        }

        /// <summary>
        /// This method is used to destory current instance.
        /// </summary>
        public void Dispose()
        {
            // After Dispose, paramList is null: ParamArray and AddParam throw, while GetParam
            // returns null.
            lineIndex = -1;
            cmdName = String.Empty;
            fullParams = String.Empty;
            paramList.Clear();
            paramList = null;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="index">Line number.</param>
        /// <param name="name">Command name.</param>
        /// <param name="fullparams">Full parameters.</param>
        public CommandItem(Int32 index, string name, string fullparams)
        {
            lineIndex = index;
            cmdName = name;
            fullParams = fullparams;
            paramList = new ArrayList();
        }

        #endregion

        /// <summary>
        /// This method is used to add param.
        /// </summary>
        /// <param name="param">params in Rapid instruction.</param>
        public void AddParam(ref ParamItem param)
        {
            paramList.Add(param);
        }

        /// <summary>
        /// This method is used to Get param by index.
        /// </summary>
        /// <param name="paraIndex">Index of the parameter value.</param>
        /// <returns>Value string.</returns>
        public ParamItem GetParam(Int32 paraIndex)
        {
            // Any index outside the list, or a disposed or empty list, gives null instead of
            // throwing.
            if (paraIndex < 0 || paramList == null || paramList.Count <= 0 || paraIndex >= paramList.Count)
            {
                return null;
            }
            // Using "as" means a non-ParamItem entry also comes back as null.
            ParamItem param = paramList[paraIndex] as ParamItem;
            return param;
        }
    }

    /// <summary>
    /// Represents a parameter and validation rules.
    /// </summary>
    public class ParamFormat
    {
        /// <summary>
        /// Param type: robtarget, speeddata, num, switch
        /// </summary>
        public String paramType;
        /// <summary>
        /// parameter name
        /// </summary>
        public String paramName;
        /// <summary>
        /// Optional flag, if parameter is present ,true.
        /// </summary>
        public Boolean optionalFlag;
        /// <summary>
        ///  True, indicate the param value is a total value of several elements
        /// </summary>
        public Boolean bitwiseOrFlag;
        /// <summary>
        /// parameter prefix type
        /// </summary>
        public String prefixType;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ParamFormat()
        {
            optionalFlag = false;
            bitwiseOrFlag = false;
            prefixType = null;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">parameter type.</param>
        /// <param name="name">parameter name.</param>
        /// <param name="optional">Optional flag.</param>
        public ParamFormat(string type, string name, Boolean optional)
        {
            paramType = type;
            paramName = name;
            optionalFlag = optional;
            bitwiseOrFlag = false;
            prefixType = null;
        }
    }

    /// <summary>
    /// Represents an API format.
    /// </summary>
    public class CommandFormat
    {
        /// <summary>
        /// command name
        /// </summary>
        public String cmdName;
        /// <summary>
        /// List containing All parameters
        /// </summary>
        private ArrayList paramList;
        /// <summary>
        /// list item index
        /// </summary>
        private Int32 index;

        /// <summary>
        /// Gets parameters in a ArrayList.
        /// </summary>
        public ArrayList PARAMLIST
        {
            get { return paramList; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public CommandFormat()
        {
            paramList = new ArrayList();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">command name.</param>
        public CommandFormat(string name)
        {
            cmdName = name;
            paramList = new ArrayList();
        }

        /// <summary>
        /// This method is used to add param in to Param array.
        /// </summary>
        /// <param name="param">A ParamFormat object.</param>
        public void AddParam(ref ParamFormat param)
        {
            paramList.Add(param);
        }

        /// <summary>
        /// This method is used to initilize Param read mechanism.
        /// </summary>
        /// <returns>return true.</returns>
        public Boolean StartGetParam()
        {
            index = 0;
            return true;
        }

        /// <summary>
        /// get the next param of the parameter.
        /// </summary>
        /// <returns>return ParamFormat value accoding to index.</returns>
        public ParamFormat GetNextParam()
        {
            if (index >= paramList.Count)
            {
                return null;
            }
            return (ParamFormat)paramList[index++];
        }
    }
}
