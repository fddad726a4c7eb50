/*
 * Pairs a section name with its configuration status; NodePath builds one process section child
 * node from each instance.
 */
using ABB.Robotics.RobotStudio.Stations;

namespace ProcessPac.TreeViewNodeData
{
    class ProcessSectionInfo
    {
        public string SectionName;
        public ConfigurationStatus ConfigurationStatus;

        public ProcessSectionInfo() { SectionName = string.Empty; ConfigurationStatus = default(ConfigurationStatus); }
        public ProcessSectionInfo(string SectionName, ConfigurationStatus ConfigurationStatus) { this.SectionName = SectionName; this.ConfigurationStatus = ConfigurationStatus; }
    }
}
