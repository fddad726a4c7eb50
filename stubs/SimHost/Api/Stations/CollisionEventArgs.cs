// Stand-in for the simulation host's station model: a change of the collision state between two objects of a set.
using System;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class CollisionEventArgs : EventArgs
    {
        public CollisionEventArgs(CollisionSet set, GraphicComponent first, GraphicComponent second, CollisionEvent collisionEvent)
        {
            CollisionSet = set; FirstPart = first; SecondPart = second; CollisionEvent = collisionEvent;
        }

        public CollisionSet CollisionSet { get; }
        public GraphicComponent FirstPart { get; }
        public GraphicComponent SecondPart { get; }
        public CollisionEvent CollisionEvent { get; }
    }
}
