// Stand-in for the simulation host's station model: checks collision sets by the overlap of the objects' bounding boxes.
using System;
using System.Collections.Generic;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public static class CollisionDetector
    {
        static readonly HashSet<string> colliding = new HashSet<string>();

        /// <summary>When on, the sets of the active station are checked each time a mechanism moves (see Check).</summary>
        public static bool AutoCheck { get; set; }

        public static event EventHandler<CollisionEventArgs> Collision;

        /// <summary>Collision when the boxes overlap, near miss when they are within the distance.</summary>
        public static CollisionType CheckCollision(GraphicComponent first, GraphicComponent second, double nearMissDistance)
        {
            BoundingBox a = first.GetBoundingBox(true), b = second.GetBoundingBox(true);
            double gap = 0;
            for (int i = 0; i < 3; i++)
                gap = System.Math.Max(gap, System.Math.Max(a.min[i] - b.max[i], b.min[i] - a.max[i]));
            bool overlap = a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
            return overlap ? CollisionType.Collision : gap <= nearMissDistance ? CollisionType.NearMiss : CollisionType.None;
        }

        /// <summary>Forgets the set's collision state, so present collisions are reported again.</summary>
        public static void ResetCollisions(CollisionSet set) => colliding.RemoveWhere(k => k.StartsWith(set.UniqueId));

        /// <summary>Checks every pair of the station's sets and raises Collision for each one that starts or ends.</summary>
        public static void Check(Station station)
        {
            if (!AutoCheck || station == null) return;
            foreach (CollisionSet set in station.CollisionSets)
                foreach (GraphicComponent a in set.FirstGroup)
                    foreach (GraphicComponent b in set.SecondGroup)
                    {
                        string key = set.UniqueId + a.UniqueId + b.UniqueId;
                        bool now = CheckCollision(a, b, 0) == CollisionType.Collision;
                        if (now == colliding.Contains(key)) continue;
                        if (now) colliding.Add(key); else colliding.Remove(key);
                        Collision?.Invoke(null, new CollisionEventArgs(set, a, b, now ? CollisionEvent.CollisionStarted : CollisionEvent.CollisionEnded));
                    }
        }
    }
}
