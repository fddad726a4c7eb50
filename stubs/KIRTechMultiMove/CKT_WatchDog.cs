// Stand-in for the multi-move library's watchdog switch.
namespace KIRTech.MultiMove.API
{
    public class CKT_WatchDog
    {
        public bool Enabled { get; set; }
    }
}
