using System;

namespace TpsView_Calibration
{
    /// <summary>
    /// Represent parameter scope name and paraValue.
    /// </summary>
    public class ParaInfo
    {
        #region private fields
        private String _paraName;
        private String _paraScope;
        #endregion

        #region Public fields
        /// <summary>
        /// Gets or sets parameter name.
        /// </summary>
        public string PARANAME
        {
            set { _paraName = value; }
            get { return _paraName; }
        }
        /// <summary>
        /// Gets or sets parameter scope who defined the parameter.
        /// </summary>
        public string PARASCOPE
        {
            get { return _paraScope; }
            set { _paraScope = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pn">Parameter name.</param>
        /// <param name="ps">Parameter scope.</param>
        public ParaInfo(string pn, string ps)
        {
            // Name and scope are stored as given, and null is allowed.
            _paraName = pn;
            _paraScope = ps;
        }

        #endregion
    }
}
