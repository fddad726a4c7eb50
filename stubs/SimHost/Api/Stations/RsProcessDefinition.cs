// Stand-in for the simulation host's station model: a process definition: named process templates naming instruction templates by motion type.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsProcessDefinition : ProjectObject
    {
        public RsProcessDefinition() { ProcessTemplates = new ProjectObjectCollection<RsProcessTemplate>(this); }

        /// <summary>A definition named after the joint instruction template, or the linear one, or the multi-move one.</summary>
        public RsProcessDefinition(string jointTemplateName, string linearTemplateName, string multiMoveTemplateName) : this()
        {
            Name = !string.IsNullOrEmpty(jointTemplateName) ? jointTemplateName : !string.IsNullOrEmpty(linearTemplateName) ? linearTemplateName : multiMoveTemplateName;
        }

        public ProjectObjectCollection<RsProcessTemplate> ProcessTemplates { get; }
    }
}
