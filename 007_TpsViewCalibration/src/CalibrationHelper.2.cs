using SDKWrapper;
using ABB.Robotics;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.EventLogDomain;
using ABB.Robotics.Controllers.FileSystemDomain;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Controllers.ConfigurationDomain;
using ABB.Robotics.Tps;
using ABB.Robotics.Tps.Windows.Forms;

using TpsView_Calibration;

namespace TpsView_Calibration
{
    /// <summary>
    /// This class represents the Calibration Helper.
    ///
    /// This class is a singleton.
    /// </summary>
    internal class CalibrationHelper
    {
        #region public

        /// <summary>
        /// Computes the circumcentre in XY of three points. Z is their average, e.g. z values 10,
        /// 20, 30 give 20.
        /// </summary>
        public bool CalcCircleCenter(Vector3 pt1, Vector3 pt2, Vector3 pt3, ref Vector3 cirCenterPt)
        {
            bool retVal = false;
            try
            {
                // a is twice the signed area of the triangle, so it is zero when the points are
                // collinear or repeated.
                double a = pt1.x * (pt2.y - pt3.y) - pt1.y * (pt2.x - pt3.x) + pt2.x * pt3.y - pt3.x * pt2.y;
                double b = (pt1.x * pt1.x + pt1.y * pt1.y) * (pt3.y - pt2.y) + (pt2.x * pt2.x + pt2.y * pt2.y) * (pt1.y - pt3.y) + (pt3.x * pt3.x + pt3.y * pt3.y) * (pt2.y - pt1.y);
                double c = (pt1.x * pt1.x + pt1.y * pt1.y) * (pt2.x - pt3.x) + (pt2.x * pt2.x + pt2.y * pt2.y) * (pt3.x - pt1.x) + (pt3.x * pt3.x + pt3.y * pt3.y) * (pt1.x - pt2.x);
                // With a == 0, double division gives Infinity or NaN rather than throwing, so the
                // method still returns true. Example: (1,0),(0,1),(-1,0) give a=-2, b=0, c=0, so
                // the centre is (0,0).
                double x = -b / (2 * a);
                double y = -c / (2 * a);
                // Turns -0.0 into 0.
                cirCenterPt.x = (x == 0) ? 0 : x;
                cirCenterPt.y = (y == 0) ? 0 : y;
                // The points are assumed to lie roughly in one XY plane; height is averaged, not
                // fitted.
                cirCenterPt.z = (pt1.z + pt2.z + pt3.z) / 3.0d;
                retVal = true;
            }
            catch
            {
            }
            return retVal;
        }
        #endregion
        #region singleton

        /// <summary>
        /// Static constructor (executes before any instance of CalibrationHelper can be created).
        /// </summary>
        static CalibrationHelper()
        {
            // The static constructor runs once, so _instance is set before Instance() can be
            // called.
            if (_instance == null)
            {
                _instance = new CalibrationHelper();
            }
        }

        /// <summary>
        /// Returns the singleton instance of CalibrationHelper.
        /// </summary>
        /// <returns>The singleton CalibrationHelper object.</returns>
        public static CalibrationHelper Instance()
        {
            return _instance;
        }

        /// <summary>
        /// Private singleton instance of CalibrationHelper.
        /// </summary>
        private static CalibrationHelper _instance;
        #endregion
    }
}
