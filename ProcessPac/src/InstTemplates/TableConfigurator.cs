/*
 * Holds table rules, each made of an index, a RuleType and a min/max range, and turns a rule into
 * display text built from localized strings. Copying an LsTableRules copies every rule one by one,
 * so the copy shares no rule objects with its source.
 */
using System;
using ProcessPac.ppSupport;


namespace ProcessPac.InstTemplates
{
	public class LsTableRules
	{
		public LsArrayList<LsTableRule> rules = new LsArrayList<LsTableRule>();

		/// <summary>Empty rule list, as the XML reader and writer of the rules create it.</summary>
		public LsTableRules() {}

		public LsTableRules(LsTableRules refRule)
		{
			foreach (LsTableRule rule in refRule.rules)
			{
				LsTableRule addRule = new LsTableRule(rule);
				rules.Add(addRule);
			}
		}

	}

	public class LsTableRule
	{
		public int index;
		public RuleType type;
		public double min;
		public double max;

		public String RuleDescription()
		{
			return buildRuleDecription();
		}

		/// <summary>
		/// Example: index 2, Gen2D, min 0.5 and max 3 give "Rule2-&lt;shape type text&gt;: 2D
		/// &lt;large shape text&gt;(0.5,3)". The 3D cases append no range, and any other type
		/// leaves only the prefix.
		/// </summary>
		private String buildRuleDecription()
		{
			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

				strBuilder.Append("Rule");
				strBuilder.Append(index);
				strBuilder.Append("-");
				strBuilder.Append(ResManager.GetString("TXT_RULE_SHAPE_TYPE"));
				strBuilder.Append(": ");

			switch(type)
			{
				case RuleType.Gen2D :
					strBuilder.Append("2D ");
					strBuilder.Append(ResManager.GetString("TXT_RULE_LARGE_SHAPE"));
					strBuilder.Append("(");
					strBuilder.Append(min.ToString());
					strBuilder.Append(",");
					strBuilder.Append(max.ToString());
					strBuilder.Append(")");
					break;

				case RuleType.Special2D :
					strBuilder.Append("2D ");
					strBuilder.Append(ResManager.GetString("TXT_RULE_SMALL_SHAPE"));
					strBuilder.Append("(");
					strBuilder.Append(min.ToString());
					strBuilder.Append(",");
					strBuilder.Append(max.ToString());
					strBuilder.Append(")");
					break;

				case RuleType.Gen3D :
					strBuilder.Append("3D ");
					strBuilder.Append(ResManager.GetString("TXT_RULE_LARGE_SHAPE"));
					break;

				case RuleType.Special3D :
					strBuilder.Append("3D ");
					strBuilder.Append(ResManager.GetString("TXT_RULE_SMALL_SHAPE"));
					break;

			}
			return strBuilder.ToString();
		}
		public LsTableRule() {}
        public LsTableRule(LsTableRule refRule)
		{
			type = refRule.type;
			min  = refRule.min;
			max  = refRule.max;
			index = refRule.index;
		}
	}
}
