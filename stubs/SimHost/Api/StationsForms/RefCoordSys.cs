// Stand-in for the simulation host: the reference frames a reference combo box offers, and the chosen one.
using System;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class RefCoordSys
    {
        RefCoordSysItem current;

        public List<RefCoordSysItem> Items { get; } = new List<RefCoordSysItem>();

        /// <summary>The chosen frame; the first item until one is chosen.</summary>
        public RefCoordSysItem Current
        {
            get => current ?? (Items.Count > 0 ? Items[0] : null);
            set => current = value;
        }
    }
}
