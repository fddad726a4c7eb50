// Stand-in for the teach pendant's resource manager: a ResourceManager over a view's resources or the pendant's own texts.
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace ABB.Robotics.Tps.Resources
{
    public class TpsResourceManager : ResourceManager
    {
        /// <summary>The pendant's own texts, such as COMMON_TXT_OK.</summary>
        public TpsResourceManager()
            : base("PendantStandIn.Resources.TpsTexts", typeof(TpsResourceManager).Assembly)
        {
        }

        /// <summary>Resources of that name in the assembly of the code that makes the manager.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TpsResourceManager(string baseName)
            : base(baseName, Assembly.GetCallingAssembly())
        {
        }

        public TpsResourceManager(string baseName, Assembly assembly)
            : base(baseName, assembly)
        {
        }
    }
}
