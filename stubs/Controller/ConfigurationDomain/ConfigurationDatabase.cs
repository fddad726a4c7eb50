// Stand-in for the robot controller's PC API: reads and writes configuration attributes by domain, type, instance and attribute.
namespace ABB.Robotics.Controllers.ConfigurationDomain
{
    public class ConfigurationDatabase
    {
        private readonly ConfigStore _store;

        internal ConfigurationDatabase(ConfigStore store)
        {
            _store = store;
        }

        public string Read(string domain, string type, string instance, string attribute)
        {
            return _store.Read(domain, type, instance, attribute);
        }

        public string Read(string[] path)
        {
            return _store.Read(path[0], path[1], path[2], path[3]);
        }

        public void Write(string value, string domain, string type, string instance, string attribute)
        {
            _store.Write(value, domain, type, instance, attribute);
        }

        public void Write(string value, string[] path)
        {
            _store.Write(value, path[0], path[1], path[2], path[3]);
        }
    }
}
