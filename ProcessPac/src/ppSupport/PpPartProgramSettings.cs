/*
 * Keeps one tool, one work object and one part component in static fields, so whatever one caller
 * assigns is what every other caller reads back. The properties are plain get/set pairs with no
 * checks, so each value is null until it is first assigned, and a later assignment replaces it for
 * all readers.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;


namespace ProcessPac.ppSupport
{
    /// <summary>
    /// Holds the tool, work object and part used for the current part program.
    /// </summary>
    public static class PpPartProgramSettings
    {
        #region Private variables

        /// <summary>
        /// Shared by the whole process rather than per instance; it can only be reached through the
        /// static Tool property.
        /// </summary>
        private static RsToolData tCurrToTool;
        private static RsWorkObject tCurrWObj;
        private static GraphicComponent tCurrPartComponent;

        #endregion

        #region Public properties

        public static RsToolData Tool
        {
            get
            {
                return tCurrToTool;
            }
            set
            {
                tCurrToTool = value;
            }
        }

        public static RsWorkObject WorkObject
        {
            get
            {
                return tCurrWObj;
            }
            set
            {
                tCurrWObj = value;
            }
        }

        public static GraphicComponent PartComponent
        {
            get
            {
                return tCurrPartComponent;
            }
            set
            {
                tCurrPartComponent = value;
            }
        }


        #endregion

    }
}
