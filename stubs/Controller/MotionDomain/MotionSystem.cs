// Stand-in for the robot controller's PC API: the controller's mechanical units, named in controller.cfg.
using System;

namespace ABB.Robotics.Controllers.MotionDomain
{
    public class MotionSystem : IDisposable
    {
        private readonly ControllerSystem _system;

        internal MotionSystem(ControllerSystem system)
        {
            _system = system;
        }

        public MechanicalUnitCollection GetMechanicalUnits()
        {
            return new MechanicalUnitCollection(_system.Units);
        }

        /// <summary>The unit named by ActiveUnit in controller.cfg, else the first one.</summary>
        public MechanicalUnit GetActiveMechanicalUnit()
        {
            string active;
            _system.Settings.TryGetValue("ActiveUnit", out active);
            foreach (MechanicalUnit unit in _system.Units)
            {
                if (string.Equals(unit.Name, active, StringComparison.OrdinalIgnoreCase))
                {
                    return unit;
                }
            }
            if (_system.Units.Count == 0)
            {
                throw new GeneralException("The controller has no mechanical unit");
            }
            return _system.Units[0];
        }

        public void Dispose()
        {
        }
    }
}
