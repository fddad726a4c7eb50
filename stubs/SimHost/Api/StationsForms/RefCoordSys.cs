// Stand-in for the simulation host: the reference frames a reference combo box offers, and the chosen one.
using System;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class RefCoordSys
    {
        RefCoordSysItem current;

        public List<RefCoordSysItem> Items { get; } = new List<RefCoordSysItem>();

        public event EventHandler CurrentChanged;

        /// <summary>The chosen frame; the first item until one is chosen.</summary>
        public RefCoordSysItem Current
        {
            get => current ?? (Items.Count > 0 ? Items[0] : null);
            set
            {
                if (current == value) return;
                current = value;
                CurrentChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
