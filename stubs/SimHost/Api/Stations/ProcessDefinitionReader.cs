// Stand-in for the simulation host's station model: reads instruction descriptions and process definitions from their XML form into a task.
using System;
using System.Xml;

namespace ABB.Robotics.RobotStudio.Stations
{
    /// <summary>
    /// The XML form: a ProcessDefinitions root holding
    /// MoveInstructionDescription (Name, MotionType) and ActionInstructionDescription (Name) elements, each with
    /// InstructionParameterGroup (Name, Optional) / InstructionParameter (Name, DataType, AccessMode, Optional, PointType)
    /// and InstructionTemplate (Name) / InstructionArgument (Name, Value, Enabled); and
    /// ProcessDefinition (Name) / ProcessTemplate (Name, ActiveMotionType) / Template (MotionType, Instruction, Name)
    /// elements naming an instruction template by motion type. A description or definition replaces one of the same name.
    /// </summary>
    internal static class ProcessDefinitionReader
    {
        public static void Read(RsTask task, XmlReader reader)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);
            foreach (XmlElement e in doc.DocumentElement.ChildNodes.OfType())
            {
                switch (e.Name)
                {
                    case "MoveInstructionDescription":
                        RsMoveInstructionDescription move = new RsMoveInstructionDescription(e.GetAttribute("Name"));
                        move.MotionType = Enum<MotionType>(e, "MotionType", MotionType.Linear);
                        Replace(task.InstructionDescriptions, ReadDescription(move, e));
                        break;
                    case "ActionInstructionDescription":
                        Replace(task.InstructionDescriptions, ReadDescription(new RsActionInstructionDescription(e.GetAttribute("Name")), e));
                        break;
                    case "ProcessDefinition":
                        Replace(task.ProcessDefinitions, ReadDefinition(task, e));
                        break;
                }
            }
        }

        static System.Collections.Generic.IEnumerable<XmlElement> OfType(this XmlNodeList nodes)
        {
            foreach (XmlNode n in nodes) if (n is XmlElement e) yield return e;
        }

        static T Enum<T>(XmlElement e, string attribute, T fallback) where T : struct =>
            System.Enum.TryParse(e.GetAttribute(attribute), true, out T v) ? v : fallback;

        static bool Flag(XmlElement e, string attribute, bool fallback) =>
            e.HasAttribute(attribute) ? string.Equals(e.GetAttribute(attribute), "true", StringComparison.OrdinalIgnoreCase) : fallback;

        static void Replace<T>(ProjectObjectCollection<T> collection, T item) where T : ProjectObject
        {
            T old = collection[item.Name];
            if (old != null) collection.Remove(old);
            collection.Add(item);
        }

        static RsInstructionDescription ReadDescription(RsInstructionDescription d, XmlElement e)
        {
            d.InformationText = e.GetAttribute("InformationText");
            foreach (XmlElement g in e.ChildNodes.OfType())
            {
                if (g.Name == "InstructionParameterGroup")
                {
                    RsInstructionParameterGroup group = new RsInstructionParameterGroup { Name = g.GetAttribute("Name"), Optional = Flag(g, "Optional", false) };
                    foreach (XmlElement p in g.ChildNodes.OfType())
                        group.InstructionParameters.Add(new RsInstructionParameter
                        {
                            Name = p.GetAttribute("Name"),
                            DataType = p.GetAttribute("DataType"),
                            AccessMode = Enum(p, "AccessMode", ParameterAccessMode.Read),
                            Optional = Flag(p, "Optional", group.Optional),
                            PointType = Enum(p, "PointType", RsPointType.None),
                        });
                    d.InstructionParameterGroups.Add(group);
                }
                else if (g.Name == "InstructionTemplate")
                {
                    RsInstructionTemplate t = new RsInstructionTemplate { Name = g.GetAttribute("Name") };
                    foreach (XmlElement a in g.ChildNodes.OfType())
                        t.InstructionArguments.Add(new RsInstructionArgument(a.GetAttribute("Name"), a.GetAttribute("Value")) { Enabled = Flag(a, "Enabled", true) });
                    d.InstructionTemplates.Add(t);
                }
            }
            return d;
        }

        static RsProcessDefinition ReadDefinition(RsTask task, XmlElement e)
        {
            RsProcessDefinition definition = new RsProcessDefinition { Name = e.GetAttribute("Name") };
            foreach (XmlElement pt in e.ChildNodes.OfType())
            {
                RsProcessTemplate template = new RsProcessTemplate { Name = pt.GetAttribute("Name") };
                foreach (XmlElement t in pt.ChildNodes.OfType())
                {
                    RsInstructionDescription d = task.InstructionDescriptions[t.GetAttribute("Instruction")];
                    RsInstructionTemplate it = d?.InstructionTemplates[t.GetAttribute("Name")];
                    if (it == null) throw new XmlException("Process " + definition.Name + ": no instruction template " + t.GetAttribute("Instruction") + "/" + t.GetAttribute("Name"));
                    template.SetTemplate(Enum(t, "MotionType", MotionType.Linear), it);
                }
                template.ActiveMotionType = Enum(pt, "ActiveMotionType", template.ActiveMotionType);
                definition.ProcessTemplates.Add(template);
            }
            return definition;
        }
    }
}
