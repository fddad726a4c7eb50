/*
 * Loads per-instruction parameter limits from an XML file and validates parameter values against
 * them. LoadInstDataRange fills a map from instruction template name to InstDataRanges, and each
 * InstDataRanges maps parameter names to a DataRange with an optional minimum and maximum. A check
 * runs as StartCheck(name), then AddParamCheckItem calls and optional UpdateParameterDataRange
 * calls, then Check and EndCheck. The start flag and the current instruction name are state shared
 * by these calls, and each per-check method returns a neutral result when no check has started.
 * Comparisons allow a tolerance of 1e-6.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using ABB.Robotics.RobotStudio;
using IntlProvider = ProcessPac.InterfaceHelper;

namespace ProcessPac
{
	namespace ppSupport
	{
		public class ParamCheckItem
		{
			public string ParamName;
			public double ToCheckValue;
		}

		/// <summary>
		/// Minimum and maximum are set independently. orgMinVal and orgMaxVal keep the value from
		/// the last SetMin or SetMax so later updates can be compared with it. Reset clears only
		/// the flags, not the stored values.
		/// </summary>
		public class DataRange
		{
			public static double Tolerance = 0.000001;
			public bool IsMinSet;
			public bool IsMaxSet;
			public double MinVal;
			public double MaxVal;
			private double orgMinVal = double.NaN;
			private double orgMaxVal = double.NaN;

			public DataRange()
			{
				IsMaxSet = false;
				IsMinSet = false;
			}

			public void Reset()
			{
				IsMaxSet = false;
				IsMinSet = false;
			}

			/// <summary>
			/// Reports only the minimum flag, so a range with just a maximum returns false.
			/// </summary>
			public bool HasSetRange()
			{
				return IsMinSet;
			}

			public void SetMax(double val)
			{
				IsMaxSet = true;
				MaxVal = val;
				orgMaxVal = val;
			}
			/// <summary>
			/// If SetMax was called earlier, SelectMin keeps the new value from exceeding that
			/// original and SelectMax keeps it from falling below it; any other update type takes
			/// val as given. Example: original 100 with SelectMin gives 100 for val 120 and 80 for
			/// val 80.
			/// </summary>
			public void UpdateMax(double val, eUpdateDataRangeType updateType)
			{
				if(IsMaxSet && !double.IsNaN(orgMaxVal))
				{
					if(updateType == eUpdateDataRangeType.SelectMin)
					{
						val = Math.Min(val, orgMaxVal);
					}
					else if(updateType == eUpdateDataRangeType.SelectMax)
					{
						val = Math.Max(val, orgMaxVal);
					}
				}

				IsMaxSet = true;
				MaxVal = val;
			}
			public void SetMin(double val)
			{
				IsMinSet = true;
				MinVal = val;
				orgMinVal = val;
			}
			/// <summary>
			/// Same clamping rule as UpdateMax, applied to the minimum and its original value from
			/// SetMin.
			/// </summary>
			public void UpdateMin(double val, eUpdateDataRangeType updateType)
			{
				if(IsMinSet && !double.IsNaN(orgMinVal))
				{
					if(updateType == eUpdateDataRangeType.SelectMin)
					{
						val = Math.Min(val, orgMinVal);
					}
					else if(updateType == eUpdateDataRangeType.SelectMax)
					{
						val = Math.Max(val, orgMinVal);
					}
				}
				
				IsMinSet = true;
				MinVal = val;
			}
			/// <summary>
			/// True only when var1 is below var2 by more than Tolerance, so 4.9999995 versus 5
			/// (difference -5e-7) is not less.
			/// </summary>
			public static bool Less(double var1, double var2)
			{
				if(var1 - var2 < -Tolerance)
				{
					return true;
				}

				return false;
			}
			public static bool Greater(double var1, double var2)
			{
				if(var1 - var2 > Tolerance)
				{
					return true;
				}

				return false;
			}
			/// <summary>
			/// With no limits every value passes. The minimum is tested before the maximum, and the
			/// first failure returns the localized text followed by the limit.
			/// </summary>
			public bool ValidateRange(double value,out string errMsg)
			{
				errMsg = string.Empty;

				if(!IsMinSet && !IsMaxSet)
				{
					return true;
				}
				else
				{
					if(IsMinSet && Less(value, MinVal))
					{
						errMsg = ResManager.GetString("MSG_RANGE_General_Min") + MinVal.ToString();
						return false;
					}
					else if(IsMaxSet && Greater(value, MaxVal))
					{
						errMsg = ResManager.GetString("MSG_RANGE_General_Max") + MaxVal.ToString();
						return false;
					}
					else
					{
						return true;
					}
				}
			}
		}

		public class InstDataRanges
		{			
			private Dictionary<string, DataRange> _DataRanges;

			public InstDataRanges()
			{
				_DataRanges = new Dictionary<string, DataRange>();
			}

			public bool IsEmpty()
			{
				return _DataRanges.Count == 0;
			}
			/// <summary>
			/// Dictionary.Add throws on a duplicate parameter name; during loading, the catch in
			/// LoadInstDataRange handles that and loading stops.
			/// </summary>
			public void AddDataRange(string paramName, DataRange range)
			{
				_DataRanges.Add(paramName, range);
			}

			public bool NeedCheckParameter(string paramName)
			{
				return _DataRanges.ContainsKey(paramName);
			}
			public DataRange GetRangeByParameterName(string paramName)
			{
				if(!_DataRanges.ContainsKey(paramName))
				{
					return null;
				}

				return _DataRanges[paramName];
			}

			/// <summary>
			/// setMaxOrMin true updates the maximum and false the minimum. An unknown parameter
			/// returns false and no range is created for it.
			/// </summary>
			public bool UpdateParameterDataRange(string paramName, double val, bool setMaxOrMin, eUpdateDataRangeType updateType)
			{
				if(!_DataRanges.ContainsKey(paramName))
				{
					return false;
				}

				if(setMaxOrMin)
				{
					_DataRanges[paramName].UpdateMax(val, updateType);
				}
				else
				{
					_DataRanges[paramName].UpdateMin(val,updateType);
				}

				return true;
			}
	
			/// <summary>
			/// Parameters without a range pass. When RefVectZ fails, the message is always the
			/// RefVectZ max text followed by MaxVal; for other parameters, the failure text is
			/// prefixed with the localized parameter label and the name.
			/// </summary>
			public bool CheckParamItem(ParamCheckItem checkItem, out string errMsg)
			{
				bool ret = true;
				errMsg = string.Empty;

				if(_DataRanges.ContainsKey(checkItem.ParamName))
				{
					ret = _DataRanges[checkItem.ParamName].ValidateRange(checkItem.ToCheckValue, out errMsg);

					if(!ret)
					{
						if(checkItem.ParamName.CompareTo("RefVectZ")==0)
						{
							errMsg = ResManager.GetString("MSG_RANGE_RefVectZ_Max") + _DataRanges[checkItem.ParamName].MaxVal.ToString();
						}
						else
						{
							errMsg = ResManager.GetString("TextParameter") + checkItem.ParamName + errMsg;
						}
					}
				}
				return ret;
			}
		}

		public class CutInstructionDataChecker
		{
			private Dictionary<string, InstDataRanges> _InstDataRanges;
			private List<ParamCheckItem> _CheckItemList;
			
			private bool _StartCheckFlag;
			private string _CurrentInstName;

			public string CurrentInstName
			{
				get
				{
					if(_StartCheckFlag)
					{
						return _CurrentInstName;
					}
					else
					{
						return string.Empty;
					}
				}
			}
			public InstDataRanges CurrentInstDataRanges
			{
				get
				{
					if(_StartCheckFlag)
					{
						// StartCheck only raises the flag for a name present in the map, so this
						// lookup succeeds while a check is running.
						return _InstDataRanges[_CurrentInstName];
					}
					else
					{
						return null;
					}
				}
			}

			public CutInstructionDataChecker()
			{
				_InstDataRanges = new Dictionary<string, InstDataRanges>();
				_CheckItemList = new List<ParamCheckItem>();
				_CurrentInstName = string.Empty;

				_StartCheckFlag = false;
			}

			/// <summary>
			/// On success the previous check items are cleared. A null, blank or unknown name
			/// lowers the flag and returns false, leaving the old items unused until the next
			/// successful start clears them.
			/// </summary>
			public bool StartCheck(string instName)
			{
				if(string.IsNullOrWhiteSpace(instName))
				{
					_StartCheckFlag = false;
				}
				else
				{
					if(_InstDataRanges.ContainsKey(instName))
					{
						_CheckItemList.Clear();
						_CurrentInstName = instName;
						_StartCheckFlag = true;
					}
					else
					{
						_StartCheckFlag = false;
					}
				}

				return _StartCheckFlag;
			}

			public bool NeedCheckParameter(string paramName)
			{
				if(!_StartCheckFlag)
				{
					return false;
				}

				return _InstDataRanges[_CurrentInstName].NeedCheckParameter(paramName);
			}

			public bool UpdateParameterDataRange(string paramName, double val, bool setMaxOrMin, eUpdateDataRangeType updateType)
			{
				if(!_StartCheckFlag)
				{
					return false;
				}

				return _InstDataRanges[_CurrentInstName].UpdateParameterDataRange(paramName, val, setMaxOrMin,updateType);
			}

			/// <summary>
			/// Returns 0 when added, 1 when no check is running, and 2 when addOnlyNeed is set and
			/// the parameter has no range. Without addOnlyNeed, unranged items are still added and
			/// simply pass in Check.
			/// </summary>
			public int AddParamCheckItem(ParamCheckItem checkItem,bool addOnlyNeed)
			{
				if(!_StartCheckFlag)
				{
					return 1;
				}
				else
				{
					if(addOnlyNeed)
					{
						if(!_InstDataRanges[_CurrentInstName].NeedCheckParameter(checkItem.ParamName))
						{
							return 2;
						}
					}
					_CheckItemList.Add(checkItem);
					return 0;
				}
			}

			/// <summary>
			/// Items are checked in insertion order and the first failure stops the loop, leaving
			/// that item's message in errMsg. With no running check or no items, the result is
			/// true.
			/// </summary>
			public bool Check(out string errMsg)
			{
				errMsg = string.Empty;

				if(!_StartCheckFlag || _CheckItemList.Count == 0)
				{
					return true;
				}

				InstDataRanges dataRanges = CurrentInstDataRanges;
				bool ret = true;

				foreach(ParamCheckItem item in _CheckItemList)
				{
					ret = dataRanges.CheckParamItem(item, out errMsg);
					if(!ret)
					{
						return ret;
					}
				}

				return ret;
			}

			/// <summary>
			/// Only lowers the flag; the items and the name are kept until the next successful
			/// StartCheck.
			/// </summary>
			public void EndCheck()
			{
				_StartCheckFlag = false;
			}

			/// <summary>
			/// Returns the first item whose name compares equal, or null.
			/// </summary>
			private ParamCheckItem GetCheckItemByParamName(string paramName)
			{
				foreach(ParamCheckItem item in _CheckItemList)
				{
					if(item.ParamName.CompareTo(paramName)==0)
					{
						return item;
					}
				}

				return null;
			}


			/// <summary>
			/// Streams the file: an attribute-bearing JointInstructionTemplate or
			/// LinearInstructionTemplate element opens a block named by its name attribute. Until
			/// the matching end element, every later attribute-bearing element is read as a
			/// parameter with optional max and min attributes, parsed in the invariant culture.
			/// </summary>
			public void LoadInstDataRange(string fileName)
			{
				InstDataRanges instDataRange = null;

				XmlTextReader reader = new XmlTextReader(fileName);
				// Setting the resolver to null stops the reader from fetching external DTDs or
				// entities.
				reader.XmlResolver = null;
				string instName = string.Empty;
				bool hasStarted = false;

				try
				{	
					while(reader.Read())
					{	
						if(reader.NodeType == XmlNodeType.Element && reader.HasAttributes)
						{
							if(!hasStarted)
							{
								if(reader.Name.CompareTo("JointInstructionTemplate")==0 ||
									reader.Name.CompareTo("LinearInstructionTemplate")==0)
								{
									instDataRange = new InstDataRanges();
									instName = reader.GetAttribute("name");

									hasStarted = true;
								}
							}
							else
							{
								bool isSucess = false;
								DataRange dataRange = null;
								string strVal = reader.GetAttribute("max");
								double valDouble = 0.0;

								// A range is kept only if max parses or min is non-empty. For
								// example, max="abc" with no min is skipped, while min="abc" adds
								// a range with no limits set, because a failed parse leaves that
								// bound unset.
								if(!string.IsNullOrEmpty(strVal))
								{
									dataRange = new DataRange();

									if(double.TryParse(strVal, NumberStyles.Any, CultureInfo.InvariantCulture, out valDouble))
									{
										dataRange.SetMax(valDouble);
										isSucess = true;
									}
								}
							
								strVal = string.Empty;
								strVal = reader.GetAttribute("min");
								if(!string.IsNullOrEmpty(strVal))
								{
									if(!isSucess)
									{
										// If max did not parse, any range created for it is
										// replaced here.
										dataRange = new DataRange();
										isSucess = true;
									}
									
									valDouble = 0.0;
									if(double.TryParse(strVal, NumberStyles.Any, CultureInfo.InvariantCulture, out valDouble))
									{
										dataRange.SetMin(valDouble);
									}
								}

								if(isSucess)
								{
									string parameterName = reader.GetAttribute("name");
								
									if(!string.IsNullOrEmpty(parameterName))
									{
										instDataRange.AddDataRange(parameterName, dataRange);	
									}
								}
							}
						}

						if(hasStarted && reader.NodeType == XmlNodeType.EndElement)
						{
							if(reader.Name.CompareTo("JointInstructionTemplate")==0 ||
								reader.Name.CompareTo("LinearInstructionTemplate")==0)
							{
								// A block with no parsed ranges is dropped, and a later block with
								// the same name replaces an earlier one.
								if(!string.IsNullOrEmpty(instName) && instDataRange != null && !instDataRange.IsEmpty())
								{
									if(_InstDataRanges.ContainsKey(instName))
									{
										_InstDataRanges.Remove(instName);
									}

									_InstDataRanges.Add(instName,instDataRange);
								}
								instName = string.Empty;
								instDataRange = null;
								hasStarted = false;
							}
						}
					}
				}
				catch( Exception E )
				{
					// Any failure, such as a missing file, malformed XML or a duplicate parameter,
					// is logged and ends loading; blocks already completed stay in the map.
					MainClass.OutputLog( LogMessageSeverity.Error, IntlProvider.TextApplicationName, "SetServiceDataName: " + E.Message );
				}
			}

			public bool GetParamDataRangeWithInstructionName(string instName, bool isPartialInstName, string paramName, out DataRange dataRange)
			{
				dataRange = null;
				// In exact mode, a known instruction returns true even when the parameter has no
				// range and dataRange is null.
				if(!isPartialInstName)
				{
					if(_InstDataRanges.ContainsKey(instName))
					{
						dataRange = _InstDataRanges[instName].GetRangeByParameterName(paramName);
						return true;
					}
					else
					{
                        return false;
					}
				}
				else
				{
					// In partial mode, the first key containing instName that has a range for the
					// parameter wins; if several keys match, the choice follows Dictionary
					// enumeration order.
					foreach(string key in _InstDataRanges.Keys)
					{
						if(key.Contains(instName))
						{
							 dataRange = _InstDataRanges[key].GetRangeByParameterName(paramName);

							if(dataRange != null)
							{
								return true;
							}
						}
					}
					return false;
				}
			}
		}
	}

}
