/*
 * Holds the shared state for tool-orientation optimization. A singleton manager, created lazily,
 * keeps the operation's input points and computed result points, the sweep range and step, and the
 * spin angle chosen for each point. It also keeps the robot configuration and the previous joint
 * values used to chain solutions from point to point, a cancel flag and a progress callback.
 * Kinematic models are built once per mechanism and cached. The optimizer and its callers read and
 * write these fields directly between passes.
 */
using System.Collections;
using System.Collections.Generic;

using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Math;
using ABB.Robotics.Process.Motion;

namespace ABB.Robotics.Optimization
{
    /// <summary>
    /// Pairs each path point's input with its result. Every optimizer pass clears outPoints and
    /// then appends one ResultPoint per inPoint, in the same order.
    /// </summary>
    internal class OperationData
    {
        public List<OperationPoint> inPoints;
        public List<ResultPoint> outPoints;

        public OperationData()
        {
            this.inPoints = new List<OperationPoint>();
            this.outPoints = new List<ResultPoint>();
        }

        public void Clear()
        {
            this.inPoints.Clear();
            this.outPoints.Clear();
        }
    }
    
    /// <summary>
    /// Spin sweep range and step in degrees. With the defaults the optimizer samples (180 - (-180))
    /// / 5 + 1 = 73 angles per point. The column count uses integer division, so a step that does
    /// not divide the range drops the remainder, and a zero step fails with a division error.
    /// </summary>
    public class OptimizationSetting
    {
        public int Max = 180;
        public int Min = -180;
        public int Step = 5;
    }
    
    /// <summary>
    /// DeltaAngles holds one chosen spin, in degrees, per operation point. ParsePath rejects a
    /// curve whose array length differs from the point count.
    /// </summary>
    public class OptimizationCurve
    {
        private OptimizationType OptType;
        public RotationAxisType RotAxis;
        public Vector3 UserRotationAxis;
        public double[] DeltaAngles;

        public OptimizationCurve(OptimizationType type)
        {
            this.OptType = type;
            this.RotAxis = RotationAxisType.Z;
        }
    }

    /// <summary>
    /// The data used to define an operation point
    /// </summary>
    public class OperationPoint
    {
        /// <summary>
        /// RcsMatrix is the reference frame that spin angles are measured against when the current
        /// and initial tool directions differ.
        /// </summary>
        public Matrix4 RcsMatrix;
        public Matrix4 InitMatrix; //Initial matrix associated with target
        public Matrix4 CurrMatrix; //Recalculated matrix associated with target
        public ExternalAxisValues InitExtAxis;
        public ExternalAxisValues CurrExtAxis;
        private MotionType motionType;

        public OperationPoint(Matrix4 normal, MotionType type)
        {
            this.RcsMatrix = normal;
            this.motionType = type;
        }

        /// <summary>
        /// Captures the original target pose and external axes. Call it before the target moves, so
        /// the optimizer can compare the moved pose against it.
        /// </summary>
        public void InitByRsTarget(RsTarget target)
        {
            this.InitMatrix = target.Transform.Matrix;
            this.InitExtAxis = target.RobTarget.GetExternalAxes(false);
        }

        /// <summary>
        /// Captures the target after it was moved. If this is never called, CurrMatrix keeps its
        /// default value and the optimizer falls back to InitMatrix.
        /// </summary>
        public void SetCurrentRsTarget(RsTarget target)
        {
            this.CurrMatrix = target.Transform.Matrix;
            this.CurrExtAxis = target.RobTarget.GetExternalAxes(false);
        }
    }

    /// <summary>
    /// Optimization result data about a specified path point
    /// </summary>
    public class ResultPoint
    {
        private Matrix4 resultMatrix;
        private ConfigurationData configData;
        private ExternalAxisValues extAxis;
        private double[] JointValues;
        private MotionErrorType mError;

        public MotionErrorType ErrorType
        {
            get { return this.mError; }
        }
        
        #region ABB Robotics Lab Changes
        /// <summary>
        /// Only solved results carry their configuration. UpdateSolution sets Collision only after
        /// a successful inverse kinematics solve, so Collision keeps the data, while any other
        /// error yields a fresh default configuration.
        /// </summary>
        public ConfigurationData ConfigData
        {
            get
            {
                if (this.mError == MotionErrorType.None || this.mError == MotionErrorType.Collision) {
                    return this.configData;
                }
                return new ConfigurationData();
            }
        }
        #endregion
		
        #region ABB_Robotics_Lab
		/// <summary>
		/// Copies the first six joint values, so solution must hold at least six entries. Extra
		/// entries, such as the configuration numbers at indices 6 to 9, are not kept here; they
		/// arrive already converted through refConfig.
		/// </summary>
		public ResultPoint(Matrix4 target, double[] solution, ConfigurationData refConfig, ExternalAxisValues ext, MotionErrorType error)
		{
			this.resultMatrix = new Matrix4();
			this.configData = refConfig;
			this.extAxis = ext;
			this.JointValues = new double[6];
			this.resultMatrix = target;
			for (int i = 0; i < 6; i++) {
			    this.JointValues[i] = solution[i];
			}
		    this.mError = error;
		}
		
		/// <summary>
		/// Used when no inverse kinematics solution exists. Joints stay as six zeros, and the
		/// configuration and external axes keep their defaults.
		/// </summary>
		public ResultPoint (Matrix4 target, MotionErrorType error)
		{
			this.resultMatrix = new Matrix4();
			this.resultMatrix = target;
			this.JointValues = new double[6];
			this.mError = error;
		}
		#endregion
		
        /// <summary>
        /// Calculated matrix for the RsPath tool center point.
        /// </summary>
        public Matrix4 CurrentMatrix {
            get { return this.resultMatrix; }
        }

        /// <summary>
        /// The preview Joint result.
        /// </summary>
        public double[] Joints {
            get { return this.JointValues; }
        }
    }
    
    internal class OptimizationDataManager
    {
        public delegate void ShowProgressHandler(int val);
        
        private static OptimizationDataManager _manager;
        /// <summary>
        /// Kin models keyed by Mechanism, so each robot's DH data is defined only once.
        /// </summary>
        private Hashtable _kinTable;

        //For optimization processing history.
        public int[] config;
        /// <summary>
        /// config is passed to every inverse kinematics call as the required configuration.
        /// prevJoints is read as the reference for joint continuity and is overwritten by
        /// UpdateSolution after each solved point. Both must therefore be assigned before any
        /// optimization pass.
        /// </summary>
        public double[] prevJoints;

        /// <summary>
        /// This is used to backup the Operation Data in optimization.
        /// </summary>
        public OperationData OpData;

        /// <summary>
        /// Orientation Optimization strategy: only rotates self-define axis.
        /// </summary>
        public OptimizationCurve TO_Curve;
        public OptimizationSetting TO_Setting;
        
        /// <summary>
        /// Polled inside the sweep and collision loops, which throw an Exception with message "user
        /// cancelled" when it is set. The loops do not reset it.
        /// </summary>
        public bool CancelOptimization;
        
        /// <summary>
        /// Receives percentages up to 100. A new value is raised only once it has grown by at least
        /// 2 since the last report.
        /// </summary>
        public ShowProgressHandler ShowProgress;

        /// <summary>
        /// Creates the instance on first access; every later access returns that same instance.
        /// </summary>
        public static OptimizationDataManager OptDataManager
        {
            get
            {
                if (OptimizationDataManager._manager == null) {
                    OptimizationDataManager._manager = new OptimizationDataManager();
                }
                
                return OptimizationDataManager._manager;
            }
        }

        private OptimizationDataManager()
        {
            this._kinTable = new Hashtable();
            this.OpData = new OperationData();
            this.TO_Curve = new OptimizationCurve(OptimizationType.TO);
            this.CancelOptimization = false;
            this.TO_Setting = new OptimizationSetting();
        }

        #region ABB_Robotics_Lab
        /// <summary>
        /// Builds and defines a model the first time a mechanism is requested; later calls return
        /// the cached instance. Because of this, settings applied by NewKinmetic persist between
        /// calls.
        /// </summary>
        internal Kin GetKinameticModel(Mechanism mech)
        {
            if (this._kinTable[mech] == null) {
                Kin kin = new Kin();
                kin.DefineRobotDH(mech);
                this._kinTable.Add(mech, kin);
            }
            return (Kin)this._kinTable[mech];
        }
        #endregion

    }
}
