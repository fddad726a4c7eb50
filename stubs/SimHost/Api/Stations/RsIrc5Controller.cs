// Stand-in for the simulation host's station model: a virtual controller in the station, tied to the controller stand-in's system folder.
using System;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsIrc5Controller : RsController
    {
        public RsIrc5Controller() { MechanicalUnits = new ProjectObjectCollection<RsMechanicalUnit>(this); }

        public Guid SystemId { get; } = Guid.NewGuid();

        /// <summary>The virtual controller runs from the moment the station is opened.</summary>
        public SystemState SystemState { get; set; } = SystemState.Motoron;

        /// <summary>The controller system's folder (the controller stand-in reads it through RC_SYSTEM_DIR).</summary>
        public string SystemPath { get; set; }

        public ProjectObjectCollection<RsMechanicalUnit> MechanicalUnits { get; }

        /// <summary>The mechanical units the task moves.</summary>
        public static RsMechanicalUnit[] FindMechanicalUnitsByTask(RsTask task)
        {
            List<RsMechanicalUnit> units = new List<RsMechanicalUnit>();
            if (task?.Parent is RsIrc5Controller controller)
                foreach (RsMechanicalUnit u in controller.MechanicalUnits)
                    if (u.Task == task) units.Add(u);
            return units.ToArray();
        }
    }
}
