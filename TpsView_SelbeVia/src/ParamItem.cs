/*
 * Plain holder for one command parameter: its type, prefix type, name, value and whether it is
 * optional; values are stored and returned as given, with no checks.
 */
using System;

namespace TpsView_SelbeVia
{
	public class ParamItem
	{
		private string type;
		private string prefixType;
		private string name;
		private string val;
		private bool optionalFlag;

		public string Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}

		public string PrefixType
		{
			get
			{
				return prefixType;
			}
			set
			{
				prefixType = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string Value
		{
			get
			{
				return val;
			}
			set
			{
				val = value;
			}
		}

		public bool Optional
		{
			get
			{
				return optionalFlag;
			}
			set
			{
				optionalFlag = value;
			}
		}

		public ParamItem() 
		{
		}
	
	}
}
