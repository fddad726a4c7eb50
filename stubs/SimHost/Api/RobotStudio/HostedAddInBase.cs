// Stand-in for the simulation host: base class of an add-in that the host loads and activates.
namespace ABB.Robotics.RobotStudio
{
    public abstract class HostedAddInBase
    {
        /// <summary>True between a successful OnActivate and Deactivate; the host program sets it.</summary>
        public bool IsActive { get; set; }

        public virtual void OnLoad() { }

        public virtual bool CanActivate(out string reason)
        {
            reason = string.Empty;
            return true;
        }

        public virtual bool OnActivate() => true;

        public virtual bool CanDeactivate(out string reason)
        {
            reason = string.Empty;
            return true;
        }

        public virtual bool OnDeactivate() => true;

        /// <summary>Asks the host to deactivate the add-in: CanDeactivate, then OnDeactivate (a call from inside OnDeactivate returns at once).</summary>
        public bool Deactivate()
        {
            if (!IsActive) return true;
            if (!CanDeactivate(out string reason)) return false;
            IsActive = false;
            if (OnDeactivate()) return true;
            IsActive = true;
            return false;
        }
    }
}
