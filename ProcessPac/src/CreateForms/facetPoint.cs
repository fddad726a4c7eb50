/*
 * Holds one facet point as a mutable record of a position vector, an instruction type, a frame
 * matrix and a corner flag, all set by the constructor and each read or replaced through its own
 * property.
 */
using ABB.Robotics.Math;
using ProcessPac.ObjectLogic;
using System.Windows.Forms;

namespace ProcessPac.CreateForms
{
    public class facetPoint
    {
        /// <summary>
        /// Arguments are stored as given, with no checks.
        /// </summary>
        public facetPoint(Vector3 point, LgTarget.e_InstructionType pointType, Matrix4 frame, bool isCornerPoint)
        {
            _point = point;
            _pointType = pointType;
            _frame = frame;
            _isCornerPoint = isCornerPoint;
        }

        public bool IsCornerPoint
        {
            get { return _isCornerPoint; }
            set { _isCornerPoint = value; }
        }

        public Matrix4 Frame
        {
            get { return _frame; }
            set { _frame = value; }
        }

        public Vector3 Point
        {
            get { return _point; }
            set { _point = value; }
        }
        public LgTarget.e_InstructionType PointType
        {
            get { return _pointType; }
            set { _pointType = value; }
        }

        #region private

        private Vector3 _point;
        private Matrix4 _frame;
        private bool _isCornerPoint;
        /// <summary>
        /// The constructor always overwrites this None initializer.
        /// </summary>
        private LgTarget.e_InstructionType _pointType = LgTarget.e_InstructionType.None;

        #endregion private
    }
}
