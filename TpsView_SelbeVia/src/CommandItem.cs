/*
 * Holds a parsed command line and the format that describes a command's parameters. CommandItem
 * keeps a line index, a command name, the raw parameter text and an ordered list of ParamItem
 * values. CommandFormat keeps an ordered list of ParamFormat descriptions that is read back one at
 * a time: call StartGetParam, then GetNextParam until it returns null.
 */
using System;
using System.Collections;

namespace TpsView_SelbeVia
{
	/// <summary>
	/// Summary description for CommandItem.
	/// </summary>
	public class CommandItem
	{
		private int lineIndex;
		private string cmdName;
		private string fullParams;
		private ArrayList paramList;

		public CommandItem()
		{
			lineIndex = 0;
			cmdName = null;
			fullParams = null;
			paramList = new ArrayList();
		}

		/// <summary>
		/// Resets the fields and drops the list. Afterwards only GetParam stays usable and returns
		/// null; AddParam and ParamArray need the list and must not be called.
		/// </summary>
		public void Dispose()
		{
			lineIndex = -1;
			cmdName = string.Empty;
			fullParams = string.Empty;
			paramList.Clear();
			paramList = null;
		}

		public CommandItem(int index, string name, string fullparams)
		{
			lineIndex = index;
			cmdName = name;
			fullParams = fullparams;
			paramList = new ArrayList();
		}

		public void AddParam(ref ParamItem param)
		{
			paramList.Add(param);
		}

		/// <summary>
		/// Returns null instead of throwing for a negative index, an index past the end, an empty
		/// list or a disposed item. For example, with two parameters, index 2 gives null.
		/// </summary>
		public ParamItem GetParam(int paraIndex)
		{
			if (paraIndex < 0 || paramList == null || paramList.Count <= 0 || paraIndex >=paramList.Count)
				return null;

			ParamItem paraItem = paramList[paraIndex] as ParamItem;
			return paraItem;
		}

		public string CommandName
		{
			get
			{
				return cmdName;
			}
			set
			{
				cmdName = value;
			}
		}

		public int LineIndex
		{
			get
			{
				return lineIndex;
			}
			set
			{
				lineIndex = value;
			}
		}

		public string FullParamStr
		{
			get
			{
				return fullParams;
			}
			set
			{
				fullParams = value;
			}
		}

		/// <summary>
		/// Builds a new typed array on each read, so changing the returned array does not change
		/// the stored list.
		/// </summary>
		public ParamItem[] ParamArray
		{
			get
			{
				return (ParamItem[])paramList.ToArray(typeof(ParamItem));
			}
		}
	}


	public class ParamFormat
	{
		public string paramType;
		public string paramName;
		public bool optionalFlag;
		public bool bitwiseOrFlag;
		public string prefixType;

		public ParamFormat()
		{
			optionalFlag = false;
			bitwiseOrFlag = false;
			prefixType = null;
		}

		public ParamFormat(string type, string name, bool optional)
		{
			paramType = type;
			paramName = name;
			optionalFlag = optional;
			bitwiseOrFlag = false;
			prefixType = null;
		}
	}

	public class CommandFormat
	{
		public string cmdName;
		private ArrayList paramList;
		private int index;

		public ArrayList PARAMLIST
		{
			get
			{
				return paramList;
			}
		}

		public CommandFormat()
		{
			paramList = new ArrayList();
		}
		public CommandFormat(string name)
		{
			cmdName = name;
			paramList = new ArrayList();
		}

		public void AddParam(ref ParamFormat param)
		{
			paramList.Add(param);
		}
		public bool StartGetParam()
		{
			index = 0;
			return true;
		}

		/// <summary>
		/// Returns the entry at the cursor and advances it. The cursor starts at 0 and only
		/// StartGetParam resets it, so a second pass needs that call first.
		/// </summary>
		public ParamFormat GetNextParam()
		{
			if (index >= paramList.Count)
				return null;
			return (ParamFormat)paramList[index++];
		}


	}
}
