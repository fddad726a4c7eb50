/*
 * Defines the table's data. A parameter attribute stores type, name, value and unit as strings,
 * and a group holds a named, ordered list of attributes plus a rule string. Both copy deeply
 * through Clone and hand themselves to a visitor's matching method in Accept.
 */
using System;
using ABB.Robotics.Tps.Windows.Forms;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TpsView_Calibration
{
    public class ParamAtt : ICloneable
    {
        public string _type;
        public string _name;
        /// <summary>
        /// Values stay as text; visitors parse or check them against _type, which they compare with
        /// "double", "bool", "int" and "string".
        /// </summary>
        public string _value;
        public string _unit;
        private ParamAtt()
        {
        }
        public ParamAtt(string type, string name, string value, string unit)
        {
            _type = type;
            _name = name;
            _value = value;
            _unit = unit;
        }
        public object Clone()
        {
            return new ParamAtt(_type, _name, _value, _unit);
        }

        public bool Accept(Object obj, LsVisitor visitor)
        {
            return visitor.VisitAtt(obj, this);
        }
    }

    public class ParamGroup : ICloneable
    {
        public string GroupName;
        /// <summary>
        /// Private and reached only through getRule/setRule, so XmlSerializer, which writes public
        /// members, leaves it out.
        /// </summary>
        private string rule = string.Empty;
        public string getRule()
        {
            return rule;
        }
        public void setRule(string strRule)
        {
            this.rule = strRule;
        }

        public LsArrayList<ParamAtt> attList = new LsArrayList<ParamAtt>();
        private ParamGroup()
        {
        }
        public ParamGroup(string name)
        {
            GroupName = name;
        }

        /// <summary>
        /// An empty name keeps the source's name; each attribute is cloned and the rule copied.
        /// </summary>
        public ParamGroup(ParamGroup oldParams, string name)
        {
            if (name == string.Empty)
            {
                GroupName = oldParams.GroupName;
            }
            else
            {
                GroupName = name.ToString();
            }
            foreach (ParamAtt att in oldParams.attList)
            {
                attList.Add(att.Clone() as ParamAtt);
            }
            rule = oldParams.rule;
        }
        /// <summary>
        /// Linear search by exact name; the first match wins, and an unknown name gives null.
        /// </summary>
        public ParamAtt this[string index]
        {
            get
            {
                for (int i = 0; i < attList.Count; i++)
                {
                    if (attList[i]._name == index)
                    {
                        return attList[i];
                    }
                }
                return null;
            }
        }

        public object Clone()
        {
            return new ParamGroup(this, string.Empty);
        }

        public bool Accept(Object obj, LsVisitor visitor)
        {
            return visitor.VisitGroup(obj, this);
        }
    }
}
