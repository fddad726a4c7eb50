// Stand-in for the simulation host's station model: the placement of a station object: a local matrix under a parent frame.
using System;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class Transform
    {
        readonly Func<Matrix4> parent;
        readonly Func<Matrix4> getLocal;
        readonly Action<Matrix4> setLocal;
        Matrix4 local = Matrix4.Identity;

        public Transform() : this(null) { }

        /// <summary>A transform that keeps its own local matrix under the given parent frame.</summary>
        internal Transform(Func<Matrix4> parent)
        {
            this.parent = parent ?? (() => Matrix4.Identity);
            getLocal = () => local;
            setLocal = m => local = m;
        }

        /// <summary>A transform whose local matrix is stored elsewhere (a target's robtarget frame).</summary>
        internal Transform(Func<Matrix4> parent, Func<Matrix4> getLocal, Action<Matrix4> setLocal)
        {
            this.parent = parent ?? (() => Matrix4.Identity);
            this.getLocal = getLocal;
            this.setLocal = setLocal;
        }

        public Matrix4 Matrix
        {
            get => getLocal();
            set => setLocal(value);
        }

        public Matrix4 GlobalMatrix
        {
            get => parent() * getLocal();
            set => setLocal(parent().Inverse() * value);
        }

        public Vector3 Translation
        {
            get => getLocal().Translation;
            set { Matrix4 m = getLocal(); m.Translation = value; setLocal(m); }
        }

        public double X { get => Translation.x; set { Vector3 t = Translation; t.x = value; Translation = t; } }
        public double Y { get => Translation.y; set { Vector3 t = Translation; t.y = value; Translation = t; } }
        public double Z { get => Translation.z; set { Vector3 t = Translation; t.z = value; Translation = t; } }

        /// <summary>This frame expressed in the other frame.</summary>
        public Matrix4 GetRelativeTransform(Transform reference) => reference.GlobalMatrix.Inverse() * GlobalMatrix;

        /// <summary>This frame expressed in the station (world) frame.</summary>
        public Matrix4 GetRelativeTransform(Station station) => GlobalMatrix;
    }
}
