/*
 * Wraps one RsTarget and records its starting placement as matrices relative to the local, world,
 * UCS, tool and work-object frames, for restoring it and for measuring how far it has moved.
 * SetActiveTransform picks a reference transform. GetAllValues reads the target relative to it by
 * premultiplying with the inverse of the reference's global matrix. Execute writes a pose given
 * relative to it by premultiplying with the reference's global matrix. GetOffset subtracts the
 * recorded matrices from a displayed one. The station is captured from Station.ActiveStation once,
 * when the object is created.
 */
using System;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Math;

namespace ProcessPac.Calibration.Data
{
    public class TargetTransformationRS
    {

        private RsTarget m_target;
        private Transform m_currentTransform;

        public RsTarget Target
        {
            get { return m_target; }
            set { m_target = value; }
        }

        public Transform CurrentTransform
        {
            get { return m_currentTransform; }
            set { m_currentTransform = value; }
        }

        public ReferenceFrame CurrentFrame { get; set; }

        /// <summary>
        /// The reference (original) local, global, usedefined, tool and workobject matrix of a target. they are used for Restore
        /// </summary>
        public Matrix4 RefLocalMatrix { get; set; }
        public Matrix4 RefGlobalMatrix { get; set; }
        public Matrix4 RefUserDefinedMatrix { get; set; }
        public Matrix4 RefToolMatrix { get; set; }
        public Matrix4 RefWorkobjectMatrix { get; set; }

        /// <summary>
        /// Field initialisers run before the constructor body, so the null check there sees the
        /// station active at creation. A later change of active station is not picked up.
        /// </summary>
        private Station stn = Station.ActiveStation;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="target">RsTarget</param>
        public TargetTransformationRS(RsTarget target)
        {
            m_target = target;

            // RefLocalMatrix and RefGlobalMatrix are always recorded. The UCS, tool and
            // work-object references are recorded only when a station exists and otherwise keep
            // their default value.
            RefLocalMatrix = m_target.ReferenceFrame.Matrix;
            RefGlobalMatrix = m_target.Transform.GlobalMatrix;

            if(stn != null)
            {
                RefUserDefinedMatrix = m_target.Transform.GetRelativeTransform(stn.UCS);
                RefToolMatrix = m_target.Transform.GetRelativeTransform(stn.ActiveTask.ActiveTool.Frame);
                RefWorkobjectMatrix = m_target.Transform.GetRelativeTransform(m_target.WorkObject.ObjectFrame);
            }
        }

        /// <summary>
        /// Index form of the selector: 0 local, 1 world, 2 work object, 3 UCS. Any other index
        /// leaves CurrentTransform and CurrentFrame unchanged. Unlike the ReferenceFrame overload,
        /// it has no tool entry.
        /// </summary>
        public void SetActiveTransform(int index)
        {
            switch (index)
            {
                case 0:
                    CurrentTransform = Target.Transform;
                    CurrentFrame = ReferenceFrame.Local;
                    break;
                case 1:
                    CurrentTransform = stn.Transform;
                    CurrentFrame = ReferenceFrame.World;
                    break;
                case 2:
                    CurrentTransform = m_target.WorkObject.ObjectFrame;
                    CurrentFrame = ReferenceFrame.Workobject;
                    break;
                case 3:
                    CurrentTransform = stn.UCS;
                    CurrentFrame = ReferenceFrame.UCS;
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Sets the active CurrentTransform property.
        /// </summary>
        /// <param name="frame"></param>
        public void SetActiveTransform(ReferenceFrame frame)
        {
            switch (frame)
            {
                case ReferenceFrame.World:
                    CurrentTransform = stn.Transform;
                    CurrentFrame = ReferenceFrame.World;
                    break;
                case ReferenceFrame.Local:
                    CurrentTransform = Target.Transform;
                    CurrentFrame = ReferenceFrame.Local;
                    break;
                case ReferenceFrame.Tool:
                    CurrentTransform = stn.ActiveTask.ActiveTool.Frame;
                    CurrentFrame = ReferenceFrame.Tool;
                    break;
                case ReferenceFrame.UCS:
                    CurrentTransform = stn.UCS;
                    CurrentFrame = ReferenceFrame.UCS;
                    break;
                case ReferenceFrame.Workobject:
                    CurrentTransform = m_target.WorkObject.ObjectFrame;
                    CurrentFrame = ReferenceFrame.Workobject;
                    break;
            }
        }

        /// <summary>
        /// A helper function to get the 4*4 matrix, which is the translation and orientation of the target in reference of the CurrentTransform property.
        /// </summary>
        /// <returns>The Matrix</returns>
        internal Matrix4 GetAllValues()
        {
            // Example: in the Local frame the reference is the target's own transform, so the
            // product is its inverse times itself and the result is the identity.
            Matrix4 mat = new Matrix4();
            
            Transform trf = m_target.Transform;

            if (trf != null)
            {
                mat = GetMatrixInReference(trf);
            }

            return mat;
        }
        /// <summary>
        /// A helper function to get the 4*4 matrix, which is the translation and orientation of the obj transform in reference of the CurrentTransform property.
        /// </summary>
        /// <param name="objectTrf"></param>
        /// <returns></returns>
        private Matrix4 GetMatrixInReference(Transform objectTrf)
        {
            Matrix4 mat = new Matrix4();
            // With no reference set, the result is the plain global matrix, meaning world terms.
            Matrix4 refMat = this.CurrentTransform != null ? this.CurrentTransform.GlobalMatrix.Inverse() : Matrix4.Identity;
            Matrix4 objMat = objectTrf != null ? objectTrf.GlobalMatrix : Matrix4.Identity;
            mat = refMat * objMat;
            return mat;
        }

        #region Manipulation

        internal void Execute(Vector3 translation, Vector3 orientation)
        {
            Transform trf = m_target.Transform;
            ApplyPosition(trf, translation, orientation);
        }

        /// <summary>
        /// Record the translation and orientation. Apply to the target by the reference frame
        /// </summary>
        /// <param name="translation"></param>
        /// <param name="orientation"></param>
        /// <param name="frame"></param>
        internal void Execute(Vector3 translation, Vector3 orientation, ReferenceFrame frame)
        {
            // For Local, the translation and orientation passed in are ignored, and the target is
            // put back at the global matrix recorded at construction. Other frames apply the pose
            // relative to CurrentTransform.
            if (frame == ReferenceFrame.Local)
            {
                // Here using RefLocalMatrix can not work correctly.
                m_target.Transform.GlobalMatrix = RefGlobalMatrix;
            }
            else
            {
                Transform trf = m_target.Transform;
                ApplyPosition(trf, translation, orientation);
            }
        }


        private void ApplyPosition(Transform trf, Vector3 translation, Vector3 orientation)
        {
            trf.GlobalMatrix = GetGlobalResult(translation, orientation);
        }

        private Matrix4 GetGlobalResult(Vector3 translation, Vector3 orientation)
        {
            // The pose starts from the identity, then takes the translation and then the ZYX Euler
            // angles as orientation.
            Matrix4 mat = Matrix4.Identity;
            mat.Translation = translation;
            mat.EulerZYX = orientation;

            return GetGlobalMatrixFromReference(mat);
        }


        /// <summary>
        /// Reverses GetMatrixInReference: R times (R inverse times G) is G. Feeding back the
        /// translation and Euler angles read through GetAllValues in the same frame therefore
        /// leaves the target where it is.
        /// </summary>
        public virtual Matrix4 GetGlobalMatrixFromReference(Matrix4 mat)
        {
            if (this.CurrentTransform == null)
                return mat;

            return this.CurrentTransform.GlobalMatrix * mat;
        }

        #endregion

        #region Color
        /// <summary>
        /// Get the offset (difference) of a translation and orientation
        /// </summary>
        /// <param name="CurrentReferenceFrame"></param>
        /// <param name="CurrentDisplayMatrix"></param>
        /// <returns></returns>
        internal Tuple<Vector3, Vector3> GetOffset(ReferenceFrame CurrentReferenceFrame, Matrix4 CurrentDisplayMatrix)
        {
            // For Local, CurrentDisplayMatrix is not used: the target's live ReferenceFrame matrix
            // is compared with RefLocalMatrix. The other frames compare the supplied matrix with
            // the value recorded for that frame. Example: a world translation of (0.1, 0, 0)
            // against a recorded (0.08, 0, 0) gives (0.02, 0, 0). Rotation offsets are plain
            // per-axis differences of Euler angles.
            Vector3 offsetT = new Vector3();
            Vector3 offsetR = new Vector3();

            switch (CurrentReferenceFrame)
            {
                case ReferenceFrame.World:
                    offsetT = CurrentDisplayMatrix.Translation - RefGlobalMatrix.Translation;
                    offsetR = CurrentDisplayMatrix.EulerZYX - RefGlobalMatrix.EulerZYX;
                    break;
                case ReferenceFrame.Local:
                    offsetT = Target.ReferenceFrame.Matrix.Translation - RefLocalMatrix.Translation;
                    offsetR = Target.ReferenceFrame.Matrix.EulerZYX - RefLocalMatrix.EulerZYX;
                    break;
                case ReferenceFrame.Tool:
                    offsetT = CurrentDisplayMatrix.Translation - RefToolMatrix.Translation;
                    offsetR = CurrentDisplayMatrix.EulerZYX - RefToolMatrix.EulerZYX;
                    break;
                case ReferenceFrame.UCS:
                    offsetT = CurrentDisplayMatrix.Translation - RefUserDefinedMatrix.Translation;
                    offsetR = CurrentDisplayMatrix.EulerZYX - RefUserDefinedMatrix.EulerZYX;
                    break;
                case ReferenceFrame.Workobject:
                    offsetT = CurrentDisplayMatrix.Translation - RefWorkobjectMatrix.Translation;
                    offsetR = CurrentDisplayMatrix.EulerZYX - RefWorkobjectMatrix.EulerZYX;
                    break;
            }

            return new Tuple<Vector3, Vector3>(offsetT, offsetR);
        }
        #endregion
    }
}
