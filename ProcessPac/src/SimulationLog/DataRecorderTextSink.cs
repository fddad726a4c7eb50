/*
 * Collects simulation data-recorder samples as time-stamped log items in memory, can also write
 * each one as a separator-joined text line, and later replays the recorded joint positions onto
 * the robot and its external axes. OnData is the single entry point and dispatches on the signal
 * name. It buffers component signals (TCP X/Y/Z, quaternion Q1–Q4, six joints, six motor torques
 * and six motor speeds) and emits one combined item only when the last component arrives with the
 * same time stamp as the others. Each joint record's ItemList position is also appended to
 * MotionItemIndexList, which the jump methods search by time. Units registered through
 * AddRsMechanicalUnit receive their own joint samples and are moved together with the robot on
 * replay. The remaining classes hold a parsed RAPID module: procedures found between PROC and
 * ENDPROC lines and keyed by name, each holding instruction lines keyed by row, with an
 * instruction description that maps names to process and motion types.
 */
using System;
using System.Collections;
using System.IO;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Math;
using System.Collections.Generic;

namespace ProcessPac.SimulationLog
{
    /// <summary>
    /// Represents a recorded signals in a data recorder (used in simulation log)
    /// </summary>
    public class DataRecorderTextSink : DataRecorderSinkBase, IDisposable
    {
        #region Public members

        public delegate void DataRecorderTextSinkEventHandler(object r, System.EventArgs e);

        /// <summary>
        /// Raised after a TargetChanged signal resolves to a known data declaration, and after
        /// JumpToLogItem(double) updates LastTargetName; targets logged as Inline do not raise it.
        /// </summary>
        public event DataRecorderTextSinkEventHandler TargetChanged;

        /// <summary>
        /// Supplies data-declaration and target lookups during recording, and the mechanism whose
        /// joints are set during replay.
        /// </summary>
        public RsTask Task;
        
        /// <summary>
        /// Only MoveRobotAndExtAxesToItem sets these two fields, from the replayed item's Index and
        /// TimeStamp; -1 and 0 mean that no item has been replayed through that path.
        /// </summary>
        public int LastMotionItemIndex = -1;
        public double LastMotionItemTimeStamp = 0;

        /// <summary>
        /// Each LastTime array holds the time at which each component last arrived; a combined
        /// record is emitted only when every earlier slot equals the time of the final component.
        /// </summary>
        private double[] tcpPosLastTime = new double[3];
        private double[] tcpQuaternionLastTime = new double[4];
        private double[] jointAngleLastTime = new double[6];
        /// <summary>
        /// Latest joint values as received; they are stored unchanged, and only the text line
        /// converts them to degrees with 180/π.
        /// </summary>
        private double[] jointAngles = new double[6];
        private double[] motorSpeedLastTime = new double[6];
        private double[] motorSpeed = new double[6];
        private double[] motorTorqueLastTime = new double[6];
        private double[] motorTorque = new double[6];

        /// <summary>
        /// Prefix that marks a signal as a joint of the main mechanism; OnData tests it after all
        /// named TCP, speed, target, event and limit signals and before motor, I/O and
        /// external-axis signals.
        /// </summary>
        public string _MechanismName = string.Empty;
        
        /// <summary>
        /// Every LogDataItem in arrival order. MotionItemIndexList and JumpToLogItem(int) refer to
        /// positions in this list, so inserting or removing entries would shift what those indices
        /// point at.
        /// </summary>
        public ArrayList ItemList = new ArrayList();

        /// <summary>
        /// ItemList positions of joint records in recording order; GetMotionLogIndex scans them and
        /// stops at the first time at or after the query, so it relies on rising times.
        /// </summary>
        public ArrayList MotionItemIndexList = new ArrayList();
               
        #endregion

        #region Private members

        /// <summary>
        /// Opened by OnStart only when _CreatelogFile is set, and closed by OnStop; every write in
        /// OnData is guarded by the same flag.
        /// </summary>
        private StreamWriter _stream;
        
        /// <summary>
        /// SimulationMechUnit entries. Order matters, because IsExternalAxesMechUnit takes the
        /// first unit whose mechanism name prefixes the signal name.
        /// </summary>
        private ArrayList _RsMechanicalUnitList = new ArrayList();

        /// <summary>
        /// Gates both the file creation in OnStart and every WriteLine in OnData.
        /// </summary>
        private bool _CreatelogFile;

        /// <summary>
        /// Scratch buffers filled one component at a time; each emitted record gets a new Vector3
        /// or Quaternion built from their current values.
        /// </summary>
        private Vector3 tcpPos = new Vector3();
        private Quaternion tcpQuaternion = new Quaternion();

        /// <summary>
        /// Incremented once for each TargetChanged value that parses into at least four tokens,
        /// whether or not a declaration resolves, so Inline entries also use up an index.
        /// </summary>
        private int _TargetIndex = 0;

        /// <summary>
        /// Set to the resolved declaration name, to "Inline" when none resolves, or to the replayed
        /// record's target name by JumpToLogItem(double).
        /// </summary>
        private string _LastTargetName = string.Empty;

        /// <summary>
        /// Time of the most recent OnData call for any signal, including signals that are only
        /// buffered.
        /// </summary>
        public double TimeStampLast = 0;

        #endregion

        /// <summary>
        /// Constructs a data recorder sink that uses <paramref name="fileName"/>
        /// as the log file.
        /// </summary>
        /// <param name="sinkId">The id of the sink.</param>
        /// <param name="fileName">Name of the log file.</param>
        public DataRecorderTextSink(string sinkId, string fileName)
            : base(sinkId)
        {
            FileName = fileName;
            DisplayName = "Text Sink";
            // Changing Seperator affects only the written lines; the TargetChanged parser looks
            // for its own literal ';' regardless of this value.
            Seperator = ";";
        }

        /// <summary>
        /// Constructs a data recorder sink.
        /// </summary>
        /// <param name="sinkId">The id of the sink.</param>
        /// <param name="writer">Not used.</param>
        public DataRecorderTextSink(string sinkId, TextWriter writer)
            : base(sinkId)
        {
        }

        /// <summary>
        /// Registers a unit both for external-axis dispatch in OnData and for repositioning in
        /// MoveAllExtAxesToTimeStamp; duplicates are not filtered.
        /// </summary>
        public void AddRsMechanicalUnit(SimulationMechUnit MechUnit)
        {
            _RsMechanicalUnitList.Add(MechUnit);
        }


        public string MechanismName
        {
            get
            {
                return _MechanismName;
            }
            set
            {
                _MechanismName = value;
            }
        }

        public string LastTargetName
        {
            get
            {
                return _LastTargetName;
            }
        }
               
        /// <summary>
        /// Called when data is stored to the sink. This method overrides
        /// DataRecorderSinkBase.OnData.
        /// </summary>
        /// <param name="time">The time in seconds.</param>
        /// <param name="signal">Signal containing the data.</param>
        /// <param name="value">The value.</param>
        protected override void OnData(double time, DataRecorderSignal signal, object value)
        {
            // Stored before dispatch, so it reflects every signal, including ones whose branch
            // returns early.
            TimeStampLast = time;
            if (signal.Name == "TargetChanged")
            {
                // The value is split on '|' and then scanned for two parts: a segment that
                // contains ';' after its first character, and a '/'-separated path in the final
                // segment.
                string[] targetInfo = value.ToString().Split(new char[] { '|' });
                string quasiProcedure = string.Empty;
                string wobj = string.Empty;

                // Arg0|Arg1| ... gives us the following array
                // { ArgN, null} - null will always be the last value
                // since first argument of log is always the given value, TargetInfo.Length > 1 only if target has been specified.
                if (targetInfo.Length > 1)
                {
                    for (int i = 0; i < targetInfo.Length; i++)
                    {
                        // IndexOf > 0 ignores a ';' at position 0. When several segments qualify,
                        // the last one wins, and a final segment that qualifies is taken as the
                        // instruction rather than as the path.
                        if (targetInfo[i].IndexOf(';') > 0) // found robtarget name
                        {
                            quasiProcedure = targetInfo[i];
                        }
                        else if (i == targetInfo.Length - 1) // last, found module name
                        {
                            string[] arguments = targetInfo[i].Split(new char[] { '/' });
                            // Requiring more than two parts guarantees that a second-to-last
                            // element exists; for example, "A/B/C/" splits into A, B, C and an
                            // empty string, which gives C.
                            if (arguments.Length > 2)
                            {
                                wobj = arguments[arguments.Length - 2]; // second from last element is the module name (last is null)
                            }
                        }
                    }
                }

                if (quasiProcedure != string.Empty && wobj != string.Empty)
                {
                    // Space, comma and backslash all separate tokens, so "MoveL p1,v1 z1;" gives
                    // MoveL, p1, v1 and "z1;", which is four tokens and passes the check. Only the
                    // first three tokens are tried as declaration names.
                    string[] targetContents = quasiProcedure.Split(new char[] { ' ', ',', '\\' });
                    if (targetContents.Length > 3)
                    {
                        // Incremented before the lookup, so the index is used up even when nothing
                        // resolves.
                        _TargetIndex++;
                        bool targetFound = false;
                        // Tokens are tried in order, and the loop stops at the first declaration
                        // found in the module scope named by wobj, so a hit on an earlier token
                        // hides any later ones.
                        for (int i = 0; i < 3; i++)
                        {
                            RsDataDeclaration dataDecl = Task.FindDataDeclarationFromModuleScope(targetContents[i], wobj);
                            if (dataDecl != null)
                            {
                                targetFound = true;
                                _LastTargetName = targetContents[i].ToString();
                                string wobjProcess = string.Empty;
                                if (dataDecl.DataType == "robtarget")
                                {
                                    // The work object is taken only when exactly one target refers
                                    // to the robtarget; zero or several targets leave wobjProcess
                                    // empty.
                                    RsTarget[] targets = Task.FindTargetsByRobTarget((RsRobTarget)dataDecl);
                                    if (targets.Length == 1)
                                    {
                                        wobjProcess = targets[0].WorkObject.Name;
                                    }
                                }

                                // wobj holds the module name taken from the path, while
                                // wobjProcess holds the work object of the single matching target,
                                // if there is one.
                                TargetChangedData targetInfoData = new TargetChangedData(_TargetIndex, _LastTargetName, dataDecl.DataType, wobj, string.Empty, wobjProcess);
                                LogDataItem item = new LogDataItem(time, signal.Name, targetInfoData);
                                this.ItemList.Add(item);

                                // The file line and the TargetChanged event are produced only on
                                // this resolved path.
                                if (_CreatelogFile)
                                {
                                    _stream.WriteLine(time.ToString() + Seperator + signal.Name + Seperator + _LastTargetName);
                                }

                                System.EventArgs e = new System.EventArgs();
                                if (TargetChanged != null)
                                {
                                    TargetChanged(this, e);
                                }

                                break;
                            }
                        }

                        if (!targetFound)
                        {
                            // "*" marks the stored target as unresolved, while LastTargetName
                            // becomes "Inline"; no file line is written and no event is raised.
                            TargetChangedData targetInfoData = new TargetChangedData(_TargetIndex, "*", string.Empty, wobj, string.Empty, string.Empty);
                            _LastTargetName = "Inline";
                            LogDataItem item = new LogDataItem(time, signal.Name, targetInfoData);
                            this.ItemList.Add(item);
                        }
                    }
                }
            }
            else if (signal.Name == "EventLogSignal")
            {
                string[] toLogValues = value.ToString().Split(new char[] { '|' });

                // At least two segments are required. The whole array is stored, but only the
                // first two segments reach the file line.
                if (toLogValues.Length > 1)
                {
                    LogDataItem item = new LogDataItem(time, signal.Name, toLogValues);
                    this.ItemList.Add(item);

                    if (_CreatelogFile)
                    {
                        _stream.WriteLine(time.ToString() + Seperator + signal.Name + Seperator +
                            toLogValues[0].ToString() + Seperator + toLogValues[1].ToString());
                    }
                }

                return;
            }
            else if (signal.Name == "NearJointLimit")
            {
                // Near-joint-limit values go to the file only and are never added to ItemList.
                if (_CreatelogFile)
                {
                    _stream.WriteLine(time.ToString() + Seperator + signal.Name + Seperator +
                        value.ToString());
                }

                return;
            }
            else if (signal.Name == "TCPSpeedInCurrentWorkObject")
            {
                double speed = Convert.ToDouble(value);
                LogDataItem item = new LogDataItem(time, signal.Name, speed);
                this.ItemList.Add(item);

                if (_CreatelogFile)
                {
                    _stream.WriteLine(time.ToString() + Seperator + signal.Name + Seperator +
                            value.ToString());
                }

                return;
            }
            else if (signal.Name == "OrientationSpeedInCurrentWorkObject")
            {
                // Same handling as TCP speed, under this signal's own name.
                double speed = Convert.ToDouble(value);
                LogDataItem item = new LogDataItem(time, signal.Name, speed);
                this.ItemList.Add(item);
                if (_CreatelogFile)
                {
                    _stream.WriteLine(time.ToString() + Seperator + signal.Name + Seperator +
                            value.ToString());
                }

                return;
            }
            else if (signal.Name == "TCPPositionXInCurrentWorkObject")
            {
                // X and Y only buffer their value and stamp their slot; nothing is recorded until
                // Z arrives.
                tcpPos.x = Convert.ToDouble(value);
                tcpPosLastTime[0] = time;
                return;
            }
            else if (signal.Name == "TCPPositionYInCurrentWorkObject")
            {
                tcpPos.y = Convert.ToDouble(value);
                tcpPosLastTime[1] = time;
                return;
            }
            else if (signal.Name == "TCPPositionZInCurrentWorkObject")
            {
                tcpPos.z = Convert.ToDouble(value);
                tcpPosLastTime[2] = time;
                // Z completes the position only when X and Y carry exactly the same time.
                // Otherwise this Z is only buffered, and the method ends without recording
                // anything.
                if (tcpPosLastTime[0] == time && tcpPosLastTime[1] == time)
                {
                    // log TCP position
                    Vector3 itemTcpPos = new Vector3(tcpPos.x, tcpPos.y, tcpPos.z);
                    // The combined record uses a name different from the three incoming ones, so
                    // readers of ItemList look for TCPPositionInCurrentWorkObject.
                    LogDataItem item = new LogDataItem(time, "TCPPositionInCurrentWorkObject", itemTcpPos);
                    this.ItemList.Add(item);

                    if (_CreatelogFile)
                    {
                        _stream.WriteLine(time.ToString() + Seperator + "TCPPositionInCurrentWorkObject" + Seperator +
                                tcpPos.x.ToString() + Seperator + tcpPos.y.ToString() + Seperator + tcpPos.z.ToString());
                    }

                    return;
                }
            }
            else if (signal.Name == "TCPOrientationQ1InCurrentWorkObject")
            {
                // Q1 to Q3 only buffer their value; Q4 completes the set, using the same timing
                // rule as the TCP position.
                tcpQuaternion.q1 = Convert.ToDouble(value);
                tcpQuaternionLastTime[0] = time;
                return;
            }
            else if (signal.Name == "TCPOrientationQ2InCurrentWorkObject")
            {
                tcpQuaternion.q2 = Convert.ToDouble(value);
                tcpQuaternionLastTime[1] = time;
                return;
            }
            else if (signal.Name == "TCPOrientationQ3InCurrentWorkObject")
            {
                tcpQuaternion.q3 = Convert.ToDouble(value);
                tcpQuaternionLastTime[2] = time;
                return;
            }
            else if (signal.Name == "TCPOrientationQ4InCurrentWorkObject")
            {
                tcpQuaternion.q4 = Convert.ToDouble(value);
                tcpQuaternionLastTime[3] = time;
                if (tcpQuaternionLastTime[0] == time && tcpQuaternionLastTime[1] == time && tcpQuaternionLastTime[2] == time)
                {
                    // log TCP Orientation
                    Quaternion itemTcpQuaternion = new Quaternion(tcpQuaternion.q1, tcpQuaternion.q2, tcpQuaternion.q3, tcpQuaternion.q4);
                    // Stored under a combined name that differs from the four incoming names.
                    LogDataItem item = new LogDataItem(time, "TCPOrientationInCurrentWorkObject", itemTcpQuaternion);
                    this.ItemList.Add(item);

                    if (_CreatelogFile)
                    {
                        _stream.WriteLine(time.ToString() + Seperator + "TCPOrientationInCurrentWorkObject" + Seperator +
                                tcpQuaternion.q1.ToString() + Seperator + tcpQuaternion.q2.ToString() + Seperator + tcpQuaternion.q3.ToString() + Seperator + tcpQuaternion.q4.ToString());
                    }

                    return;
                }
            }
            else if (signal.Name.IndexOf(_MechanismName) == 0) // Belongs to active mechanism
            {
                // Joint signals are expected as the mechanism name, '|', and a one-based joint
                // number; names that split into any other number of parts are ignored.
                string[] splitt = signal.Name.Split(new char[] { '|' });
                if (splitt.Length == 2)
                {
                    // The number is expected to be 1 to 6; for example, "R|3" fills slot 2, and
                    // any other number falls outside the six-slot arrays.
                    int jntIndex = Convert.ToInt32(splitt[1]) - 1; // index is one-based

                    // Joint 6 completes the set. Its own time is not stored, and the record is
                    // emitted only when joints 1 to 5 share its time.
                    if (jntIndex == 5)
                    {
                        jointAngles[5] = Convert.ToDouble(value);
                        if (jointAngleLastTime[0] == time && jointAngleLastTime[1] == time &&
                                jointAngleLastTime[2] == time && jointAngleLastTime[3] == time &&
                                    jointAngleLastTime[4] == time)
                        {
                            // log joint angles
                            double[] jointAnglesInDegrees = new double[]{
                                180.0 * jointAngles[0] / Math.PI, 180.0 * jointAngles[1] / Math.PI,
                                180.0 * jointAngles[2] / Math.PI, 180.0 * jointAngles[3] / Math.PI,
                                180.0 * jointAngles[4] / Math.PI, 180.0 * jointAngles[5] / Math.PI};

                            // ItemList receives the values as received, while the text line uses
                            // degrees; a stored value of π/2 is written as 90.
                            double[] jointValues = new double[] { jointAngles[0], jointAngles[1], jointAngles[2],
                                                                    jointAngles[3], jointAngles[4], jointAngles[5] };

                            // Every joint record receives the same fixed task name.
                            SimulationMotionLogItem item = new SimulationMotionLogItem(time, "T_ROB1", jointValues);
                            LogDataItem logItem = new LogDataItem(time, "J1-J6", item);
                            this.ItemList.Add(logItem);
                            // Count - 1 is the position just added; this is the only place where
                            // motion indices are appended.
                            this.MotionItemIndexList.Add(ItemList.Count - 1);

                            if (_CreatelogFile)
                            {
                                _stream.WriteLine(time.ToString() + Seperator + _MechanismName + "_J1-J6" + Seperator +
                                jointAnglesInDegrees[0].ToString() + Seperator +
                                jointAnglesInDegrees[1].ToString() + Seperator +
                                jointAnglesInDegrees[2].ToString() + Seperator +
                                jointAnglesInDegrees[3].ToString() + Seperator +
                                jointAnglesInDegrees[4].ToString() + Seperator +
                                jointAnglesInDegrees[5].ToString());
                            }
                        }
                    }
                    else
                    {
                        jointAngles[jntIndex] = Convert.ToDouble(value);
                        jointAngleLastTime[jntIndex] = time;
                    }
                }
            }
            
            else if (signal.Name.IndexOf("MotorTorqueSignal_") == 0)
            {
                // Slots are matched by exact name, so a name with this prefix and any other suffix
                // is accepted here but changes nothing.
                if (signal.Name == "MotorTorqueSignal_0")
                {
                    motorTorque[0] = Convert.ToDouble(value);
                    motorTorqueLastTime[0] = time;
                }
                if (signal.Name == "MotorTorqueSignal_1")
                {
                    motorTorque[1] = Convert.ToDouble(value);
                    motorTorqueLastTime[1] = time;
                }
                if (signal.Name == "MotorTorqueSignal_2")
                {
                    motorTorque[2] = Convert.ToDouble(value);
                    motorTorqueLastTime[2] = time;
                }
                if (signal.Name == "MotorTorqueSignal_3")
                {
                    motorTorque[3] = Convert.ToDouble(value);
                    motorTorqueLastTime[3] = time;
                }
                if (signal.Name == "MotorTorqueSignal_4")
                {
                    motorTorque[4] = Convert.ToDouble(value);
                    motorTorqueLastTime[4] = time;
                }
                if (signal.Name == "MotorTorqueSignal_5")
                {
                    motorTorque[5] = Convert.ToDouble(value);
                    // As with the joints, slot 5 stores no time of its own, and a record needs
                    // slots 0 to 4 to match the time of slot 5.
                    if (motorTorqueLastTime[0] == time && motorTorqueLastTime[1] == time &&
                            motorTorqueLastTime[2] == time && motorTorqueLastTime[3] == time &&
                                motorTorqueLastTime[4] == time)
                    {
                        // log Motor Torques
                        double[] itmem = new double[] { motorTorque[0], motorTorque[1], motorTorque[2],
                                                                motorTorque[3], motorTorque[4], motorTorque[5] };

                        LogDataItem item = new LogDataItem(time, "MotorTorqueSignal", itmem);
                        this.ItemList.Add(item);

                        if (_CreatelogFile)
                        {
                            _stream.WriteLine(time.ToString() + Seperator + "MotorTorqueSignal" + Seperator +
                            itmem[0].ToString() + Seperator + itmem[1].ToString() + Seperator +
                            itmem[2].ToString() + Seperator + itmem[3].ToString() + Seperator +
                            itmem[4].ToString() + Seperator + itmem[5].ToString());
                        }
                    }
                }
            }
            else if (signal.Name.IndexOf("MotorSpeedSignal_") == 0)
            {
                // Same structure as the torque branch, producing records named MotorSpeedSignal.
                if (signal.Name == "MotorSpeedSignal_0")
                {
                    motorSpeed[0] = Convert.ToDouble(value);
                    motorSpeedLastTime[0] = time;
                }
                if (signal.Name == "MotorSpeedSignal_1")
                {
                    motorSpeed[1] = Convert.ToDouble(value);
                    motorSpeedLastTime[1] = time;
                }
                if (signal.Name == "MotorSpeedSignal_2")
                {
                    motorSpeed[2] = Convert.ToDouble(value);
                    motorSpeedLastTime[2] = time;
                }
                if (signal.Name == "MotorSpeedSignal_3")
                {
                    motorSpeed[3] = Convert.ToDouble(value);
                    motorSpeedLastTime[3] = time;
                }
                if (signal.Name == "MotorSpeedSignal_4")
                {
                    motorSpeed[4] = Convert.ToDouble(value);
                    motorSpeedLastTime[4] = time;
                }
                if (signal.Name == "MotorSpeedSignal_5")
                {
                    motorSpeed[5] = Convert.ToDouble(value);
                    if (motorSpeedLastTime[0] == time && motorSpeedLastTime[1] == time &&
                            motorSpeedLastTime[2] == time && motorSpeedLastTime[3] == time &&
                                motorSpeedLastTime[4] == time)
                    {
                        // log Motor Speeds
                        double[] itmem = new double[] { motorSpeed[0], motorSpeed[1], motorSpeed[2],
                                                                motorSpeed[3], motorSpeed[4], motorSpeed[5] };
                        LogDataItem item = new LogDataItem(time, "MotorSpeedSignal", itmem);
                        this.ItemList.Add(item);

                        if (_CreatelogFile)
                        {
                            _stream.WriteLine(time.ToString() + Seperator + "MotorSpeedSignal" + Seperator +
                                itmem[0].ToString() + Seperator + itmem[1].ToString() + Seperator +
                                itmem[2].ToString() + Seperator + itmem[3].ToString() + Seperator +
                                itmem[4].ToString() + Seperator + itmem[5].ToString());
                        }
                    }
                }
            }
            
            else if (signal.Name.IndexOf("IoSubscription|") == 0)
            {
                string InputName = signal.Name;
                string[] InputNameNet = InputName.Split(new char[] { '|' });
                // The name is expected to have at least four '|' segments: the prefix, a name
                // passed as the item's first text field, a flag, and a name used as the I/O label;
                // for example, "IoSubscription|A|true|B" gives a process event built from A and B.
                if (InputNameNet.Length > 3)
                {
                    double InputSignalValue = Convert.ToDouble(value);
                    // "true" in any letter case selects a process event, and any other text
                    // selects a plain I/O event; both are stored in ItemList under the full signal
                    // name.
                    if (InputNameNet[2].ToLower() == "true")
                    {
                        SimulationProcessEventItem item = new SimulationProcessEventItem(time, InputNameNet[1], InputNameNet[3], InputSignalValue);
                        LogDataItem LogItem = new LogDataItem(time, InputName, item);
                        this.ItemList.Add(LogItem);
                    }
                    else
                    {
                        SimulationIoEventItem item = new SimulationIoEventItem(time, InputNameNet[1], InputNameNet[3], InputSignalValue);
                        LogDataItem LogItem = new LogDataItem(time, InputName, item);
                        this.ItemList.Add(LogItem);
                    }
                    if (_CreatelogFile)
                    {
                        // The file line uses the fixed label IoEvent and the fourth segment, not
                        // the full signal name.
                        _stream.WriteLine(time.ToString() + Seperator + "IoEvent" + Seperator + InputNameNet[3] + Seperator +
                              value.ToString());
                    }
                }
            }
            else // Other mechanisms (External axes)
            {
                SimulationMechUnit MechUnit = null;
                // A signal whose name starts with a registered unit's mechanism name goes to that
                // unit and not to ItemList; any other signal is stored under its own name with the
                // raw value.
                if (IsExternalAxesMechUnit(signal.Name, out MechUnit))
                {
                    double jointValue = Convert.ToDouble(value);
                    // Each sample becomes one event on the unit, with the value converted to
                    // double.
                    MechUnit.AddEvent(time, jointValue);
                    if (_CreatelogFile)
                    {
                        _stream.WriteLine(time.ToString() + Seperator + signal.Name + Seperator + jointValue.ToString());
                    }
                }
                else
                {
                    LogDataItem item = new LogDataItem(time, signal.Name, value);
                    this.ItemList.Add(item);


                    if (_CreatelogFile)
                    {
                        _stream.WriteLine(time.ToString() + Seperator + signal.Name + Seperator + value.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the first registered unit whose mechanism name begins the
        /// signal name. A unit whose name is a prefix of another unit's name takes over that unit's
        /// signals if it was registered earlier. SimMechUnit stays null when nothing matches.
        /// </summary>
        private bool IsExternalAxesMechUnit(string SignalName, out SimulationMechUnit SimMechUnit)
        {
            bool rtnFlag = false;
            SimMechUnit = null;

            if (_RsMechanicalUnitList.Count > 0)
            {
                for (int i = 0; i < _RsMechanicalUnitList.Count; i++)
                {
                    SimulationMechUnit item = (SimulationMechUnit)_RsMechanicalUnitList[i];
                    if (SignalName.IndexOf(item.Mechanism.Name) == 0)
                    {
                        rtnFlag = true;
                        SimMechUnit = item;
                        break;
                    }
                }
            }
            return rtnFlag;
        }

        /// <summary>
        /// Called when the recording is started. This method overrides
        /// DataRecorderSinkBase.OnStart.
        /// </summary>
        protected override void OnStart()
        {
            if (_CreatelogFile)
            {
                // A new file is created at each start; File.CreateText overwrites any existing
                // file with the same name.
                _stream = File.CreateText(FileName);
            }
        }

        /// <summary>
        /// Called when the recording is stopped. This method overrides
        /// DataRecorderSinkBase.OnStop.
        /// </summary>
        /// <param name="duration">Total duration in seconds.</param>
        protected override void OnStop(double duration)
        {
            if (_stream != null)
            {
                _stream.Close();
            }
            // Resetting the field means Dispose finds nothing to close after OnStop, and a later
            // OnStart can open a new stream.
            _stream = null;
        }

        /// <summary>
        /// Returns the name of this data recorder sink.
        /// </summary>
        /// <returns>The name of this sink.</returns>
        public override string ToString()
        {
            // Falls back to the sink Id when DisplayName is null or empty, which happens with the
            // TextWriter constructor because it sets no display name.
            if (!string.IsNullOrEmpty(DisplayName))
            {
                return DisplayName;
            }
            return Id;
        }

        /// <summary>
        /// Gets the filename.
        /// </summary>
        public string FileName
        {
            // Only the file-name constructor assigns it; OnStart reads it.
            get;
            private set;
        }

        /// <summary>
        /// Joins the fields of each written line; the TextWriter constructor leaves it null, and
        /// concatenating null puts nothing between the fields.
        /// </summary>
        public string Seperator
        {
            get;
            set;
        }

        /// <summary>
        /// Closes any stream still open, for example when recording ends without OnStop; unlike
        /// OnStop, it does not reset the field.
        /// </summary>
        public void Dispose()
        {
            if (_stream != null)
            {
                _stream.Close();
            }
        }

        /// <summary>
        /// Finds the joint records on either side of timeStamp by walking MotionItemIndexList to
        /// the first record at or after it. On an exact hit, or when that record is the first one,
        /// both results are that record; otherwise the method returns the previous record and sets
        /// IndexNext to the later one. With records at positions 3, 7 and 11 at times 0.1, 0.2 and
        /// 0.3, a query of 0.25 returns 7 with IndexNext 11, 0.05 returns 3 with 3, and 0.5 returns
        /// 11 with IndexNext -1. An empty list gives -1 for both.
        /// </summary>
        public int GetMotionLogIndex(double timeStamp, out int IndexNext)
        {
            int IndexFound = -1;
            int LastIndexFound = -1;
            IndexNext = IndexFound;
            for (int i = 0; i < MotionItemIndexList.Count; i++)
            {
                IndexFound = (int)MotionItemIndexList[i];
                LogDataItem item = (LogDataItem)ItemList[IndexFound];
                // Non-motion entries would be passed over without updating LastIndexFound, but
                // only joint-record positions are ever added to this list.
                if (item.Data is SimulationMotionLogItem)
                {
                    SimulationMotionLogItem logItem = (SimulationMotionLogItem)item.Data;
                    if (logItem.TimeStamp >= timeStamp)
                    {
                        if ((logItem.TimeStamp == timeStamp) || (i == 0))
                        {
                            IndexNext = IndexFound;
                        }
                        else
                        {
                            IndexNext = IndexFound;
                            // Between two records the earlier one is returned and the later one
                            // goes to IndexNext.
                            IndexFound = LastIndexFound;
                        }
                        break;
                    }
                    LastIndexFound = IndexFound;
                    continue;
                }
            }
            return IndexFound;
        }

        /// <summary>
        /// Returns the earlier of the two records and sets IndexNext only when a distinct later
        /// record exists; -1 therefore means an exact hit, a time before the first record, or a
        /// time past the last.
        /// </summary>
        private SimulationMotionLogItem GetMotionLogItem(double timeStamp, out int IndexNext)
        {
            int i = 0;
            IndexNext = -1;
            int MotionItemIndex = GetMotionLogIndex(timeStamp, out i);
            if (MotionItemIndex >= 0)
            {
                LogDataItem item = (LogDataItem)ItemList[MotionItemIndex];
                if (item.Data is SimulationMotionLogItem)
                {
                    if (MotionItemIndex != i)
                    {
                        IndexNext = i;
                    }
                    return (SimulationMotionLogItem)item.Data;
                }
            }
            return null;
        }


        /// <summary>
        /// Positions the robot for any time. Between two records it asks the earlier record for
        /// values at timeStamp, passing the later record; otherwise it uses the record's own
        /// values. It then refreshes LastTargetName, raises TargetChanged and moves the external
        /// axes. It returns silently when no joint record exists, and unlike the index overload it
        /// does not update LastMotionItemIndex.
        /// </summary>
        public void JumpToLogItem(double timeStamp)
        {
            int i = 0;
            SimulationMotionLogItem item = GetMotionLogItem(timeStamp, out i);
            if (item == null)
            {
                return;
            }

            System.EventArgs e;

            if (i >= 0)
            {
                LogDataItem LogItem = (LogDataItem)ItemList[i];
                double[] jointValues = item.GetJointValues(timeStamp, (SimulationMotionLogItem)LogItem.Data);
                this.Task.Mechanism.SetJointValues(jointValues, false);
            }
            else
            {
                // item is not null here, since the method returns early when no motion entries exist.
                double[] jointValues = item.GetJointValues();
                this.Task.Mechanism.SetJointValues(jointValues, false);
            }

            // The target name comes from the earlier record, even when the joint values are taken
            // between two records.
            _LastTargetName = item.TargetData.TargetName;

            e = new System.EventArgs();
            if (TargetChanged != null)
            {
                TargetChanged(this, e);
            }
            // External axes are moved to the requested time itself, not to the time of the record.
            MoveAllExtAxesToTimeStamp(timeStamp);
        }



        /// <summary>
        /// Clamps the index into ItemList and returns true when clamping was needed or the list is
        /// empty; with ten items, 12 becomes 9 and -3 becomes 0, and both return true. Only joint
        /// records move anything, so other entries leave the robot where it is.
        /// </summary>
        public bool JumpToLogItem(int itemIndex)
        {
            bool endOfLogReached = false;
            if (itemIndex < 0)
            {
                itemIndex = 0;
                endOfLogReached = true;
            }
            else if (itemIndex >= this.ItemList.Count)
            {
                itemIndex = this.ItemList.Count - 1;
                endOfLogReached = true;
            }

            // This check comes after clamping because an empty list clamps the index to -1, which
            // must not be read.
            if (this.ItemList.Count == 0)
            {
                return true;
            }
            LogDataItem item = (LogDataItem)ItemList[itemIndex];
            if (item.Data is SimulationMotionLogItem)
            {
                SimulationMotionLogItem motionItem = (SimulationMotionLogItem)item.Data;
                MoveRobotAndExtAxesToItem(motionItem);
            }

            return endOfLogReached;
        }

        /// <summary>
        /// External axes are set before the robot, and the record's Index and TimeStamp are then
        /// kept as the last replay position.
        /// </summary>
        private void MoveRobotAndExtAxesToItem(SimulationMotionLogItem item)
        {
            if (item != null)
            {
                MoveAllExtAxesToTimeStamp(item.TimeStamp);
                double[] jointValues = item.GetJointValues();
                this.Task.Mechanism.SetJointValues(jointValues, false);

                LastMotionItemIndex = item.Index;
                LastMotionItemTimeStamp = item.TimeStamp;
            }
        }

        /// <summary>
        /// For each registered unit, takes the first logged entry at or after timeStamp, assuming
        /// entries in rising time, and reads its Data as a double array.
        /// </summary>
        private void MoveAllExtAxesToTimeStamp(double timeStamp)
        {
            if (_RsMechanicalUnitList.Count > 0)
            {
                for (int i = 0; i < _RsMechanicalUnitList.Count; i++)
                {
                    SimulationMechUnit item = (SimulationMechUnit)_RsMechanicalUnitList[i];
                    // A unit whose log has nothing at or after timeStamp is set to these six
                    // zeros.
                    double[] jointValues = new double[6];
                    for (int j = 0; j < item.ItemList.Count; j++)
                    {
                        LogDataItem logItem = (LogDataItem)item.ItemList[j];
                        if (logItem.TimeStamp >= timeStamp)
                        {
                            jointValues = (double[])logItem.Data;
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }

                    item.Mechanism.SetJointValues(jointValues, false);
                }
            }
        }
    }


    /***************** PP RAPID ******************/

    class PpRapidModules
    {
        /// <summary>
        /// Keyed by module name; AddModule throws on a duplicate name because Dictionary.Add does.
        /// </summary>
        Dictionary<string, PpRapidModule> _Modules = new Dictionary<string, PpRapidModule>();

        public PpRapidModules()
        {

        }

        public void AddModule(PpRapidModule Module)
        {
            _Modules.Add(Module.Name, Module);
        }

        public bool Contains(string ModuleName)
        {
            // The Count test short-circuits, so an empty collection returns false even for a null
            // name, which ContainsKey alone would reject with an exception.
            if ((_Modules.Count > 0) && (_Modules.ContainsKey(ModuleName)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null for an unknown name or when the collection is empty; as in Contains, an
        /// empty collection also avoids the exception TryGetValue raises for a null key.
        /// </summary>
        public PpRapidModule GetModule(string ModuleName)
        {
            PpRapidModule Module = null;
            if (_Modules.Count > 0)
            {
                if (_Modules.TryGetValue(ModuleName, out Module))
                {
                    return Module;
                }
                return null;
            }
            return null;
        }
    }

    class PpRapidModule
    {
        public string Name;
        Dictionary<string, PpRapidProcedure> _Procedures = new Dictionary<string, PpRapidProcedure>();

        /// <summary>
        /// Reads the file line by line and counts lines from one. A line containing PROC opens a
        /// procedure named by PpRapidHelper, lines up to one containing ENDPROC become instruction
        /// lines, and all other text is ignored. Any exception, such as a missing file or a
        /// repeated procedure name, is logged through MainClass.OutputLog and leaves the module
        /// with whatever was parsed before it.
        /// </summary>
        public PpRapidModule(string Name, string FileName)
        {
            this.Name = Name;
            try
            {
                // FileMode.Open requires an existing file; otherwise the exception goes to the
                // catch block below.
                FileStream fs = new FileStream(FileName, FileMode.Open);

                // Disposing the reader also closes the FileStream it wraps.
                using (StreamReader sr = new StreamReader(fs))
                {
                    string currentLine;
                    bool bInsideProcedure = false;
                    int LineNo = 0;
                    // Placeholder that keeps the variable non-null; it never receives lines,
                    // because bInsideProcedure stays false until a PROC line replaces it.
                    PpRapidProcedure currentProcedure = new PpRapidProcedure();
                    while ((currentLine = sr.ReadLine()) != null)
                    {
                        LineNo++;
                        // ENDPROC must be tested first because it also contains PROC; in the other
                        // order, every end line would open a new procedure.
                        if (currentLine.IndexOf("ENDPROC") >= 0)
                        {
                            bInsideProcedure = false;
                            continue;
                        }

                        // The match is on the substring anywhere in the line, not on the position
                        // of a keyword.
                        if (currentLine.IndexOf("PROC") >= 0)
                        {
                            bInsideProcedure = true;
                            string ProcName = PpRapidHelper.GetProcedureName(currentLine);
                            currentProcedure = new PpRapidProcedure(LineNo, ProcName);
                            // A second procedure with the same name makes Dictionary.Add throw,
                            // which ends parsing through the catch block.
                            _Procedures.Add(ProcName, currentProcedure);
                            continue;
                        }

                        if (bInsideProcedure)
                        {
                            // Rows are the file's one-based line numbers; lines the helper rejects
                            // come back as null and are skipped.
                            InstructionLine InstLine = PpRapidHelper.GetInstructionLine(LineNo, currentLine);
                            if (InstLine != null)
                            {
                                currentProcedure.AddInstructionLine(InstLine);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "PpRapidModule", ex.ToString());
            }
        }

        public bool Contains(string ProcedureName)
        {
            // Same short-circuit as the module collection: an empty procedure table answers false
            // without consulting the dictionary.
            if ((_Procedures.Count > 0) && (_Procedures.ContainsKey(ProcedureName)))
            {
                return true;
            }
            return false;
        }

        public PpRapidProcedure GetProcedure(string ProcedureName)
        {
            PpRapidProcedure Procedure = null;
            if (_Procedures.Count > 0)
            {
                if (_Procedures.TryGetValue(ProcedureName, out Procedure))
                {
                    return Procedure;
                }
                return null;
            }
            return null;
        }
    }

    class PpRapidProcedure
    {
        /// <summary>
        /// Line number of the PROC line that opened this procedure; it is 0 for the placeholder
        /// instance.
        /// </summary>
        public int StartRow;
        public string Name;
        Dictionary<int, InstructionLine> _InstructionLines = new Dictionary<int, InstructionLine>();

        public PpRapidProcedure()
        {
            StartRow = 0;
            Name = string.Empty;
        }

        public PpRapidProcedure(int StartRow, string Name)
        {
            this.StartRow = StartRow;
            this.Name = Name;
        }

        public void AddInstructionLine(InstructionLine InstructionLine)
        {
            // Keyed by the instruction's row, so adding two lines with the same row throws.
            _InstructionLines.Add(InstructionLine.StartRow, InstructionLine);
        }

        /// <summary>
        /// Looks up an instruction by its file row and returns null when no line was added for that
        /// row.
        /// </summary>
        public InstructionLine GetInstructionLine(int StartRow)
        {
            InstructionLine Line = null;
            if (_InstructionLines.Count > 0)
            {
                if (_InstructionLines.TryGetValue(StartRow, out Line))
                {
                    return Line;
                }
                return null;
            }
            return null;
        }
    }

    class InstructionLine
    {
        public InstructionDescription InstDescription;
        public int StartRow;
        /// <summary>
        /// Filled in parse order by the code that builds the line; nothing here enforces the
        /// element type.
        /// </summary>
        public ArrayList ArgumentList = new ArrayList();
        public bool HasToPoint = false;
        public bool HasCircPoint = false;

        public InstructionLine(int StartRow)
        {
            this.StartRow = StartRow;
        }
    }

    class InstructionDescription
    {
        public string InstructionName;
        public InstructionType InstructionType;
        public MotionType MotionType = MotionType.Linear;
        
        /// <summary>
        /// The derived getters read InstructionName, so it must be assigned first. For example,
        /// "LsCutC" gives ProcVia and Circular, "CutCircleJ" gives SingleProc and Joint, and
        /// "MoveL" gives Air and Linear.
        /// </summary>
        public InstructionDescription(string InstructionName)
        {
            this.InstructionName = InstructionName;
            this.InstructionType = GetInstructionType;
            this.MotionType = GetMotionType;
        }

        /// <summary>
        /// Takes the type as given and leaves MotionType at its Linear default, whatever the name.
        /// </summary>
        public InstructionDescription(string InstructionName, InstructionType InstructionType)
        {
            this.InstructionName = InstructionName;
            this.InstructionType = InstructionType;
        }

        /// <summary>
        /// Any name not listed, including ordinary move instructions, counts as Air.
        /// </summary>
        private InstructionType GetInstructionType
        {
            get
            {
                switch (InstructionName)
                {
                    case "CutLStart":
                    case "LsCutLStart":
                        return InstructionType.ProcStart;
                    case "CutL":
                    case "CutC":
                    case "LsCutL":
                    case "LsCutC":
                        return InstructionType.ProcVia;
                    case "CutLEnd":
                    case "CutCEnd":
                    case "LsCutLEnd":
                    case "LsCutCEnd":
                        return InstructionType.ProcEnd;
                    case "CutCircleL":
                    case "CutCircleJ":
                    case "WristCutCircleL":
                    case "WristCutCircleJ":
                    case "CutRectL":
                    case "CutRectJ":
                    case "CutSlotL":
                    case "CutSlotJ":
                    case "CutHexL":
                    case "CutHexJ":
                    case "CutCadL":
                    case "CutCadJ":
                    case "LsCutHoleL":
                    case "LsCutHoleJ":
                    case "LsWristCutHoleL":
                    case "LsWristCutHoleJ":
                    case "LsCutRectL":
                    case "LsCutRectJ":
                    case "LsCutSlotL":
                    case "LsCutSlotJ":
                    case "LsCutHexL":
                    case "LsCutHexJ":
                    case "LsCutCadL":
                    case "LsCutCadJ":
                        return InstructionType.SingleProc;
                    default:
                        return InstructionType.Air;
                }
            }
        }

        /// <summary>
        /// MoveJ and every J-suffixed single-process cut are Joint; MoveC and the circular via and
        /// end cuts are Circular; everything else, including the start instructions, is Linear.
        /// </summary>
        private MotionType GetMotionType
        {
            get
            {
                switch (InstructionName)
                {
                    case "MoveC":
                    case "CutC":
                    case "CutCEnd":
                    case "LsCutC":
                    case "LsCutCEnd":
                        return MotionType.Circular;
                    case "MoveJ":
                    case "CutCircleJ":
                    case "WristCutCircleJ":
                    case "CutRectJ":
                    case "CutSlotJ":
                    case "CutHexJ":
                    case "CutCadJ":
                    case "LsCutHoleJ":
                    case "LsWristCutHoleJ":
                    case "LsCutRectJ":
                    case "LsCutSlotJ":
                    case "LsCutHexJ":
                    case "LsCutCadJ":
                        return MotionType.Joint;
                    default:
                        return MotionType.Linear;
                }
            }
        }


        /// <summary>
        /// Air is returned both for InstructionType.Air and for any value outside the four listed
        /// cases.
        /// </summary>
        public string InstructionTypeAsText
        {
            get
            {
                switch(InstructionType)
                {
                    case InstructionType.ProcStart: return "ProcStart";
                    case InstructionType.ProcVia: return "ProcVia";
                    case InstructionType.ProcEnd: return "ProcEnd";
                    case InstructionType.SingleProc: return "SingleProc";
                }
                return "Air";
            }
        }
    }

    class InstructionArgument
    {
        public string Name;
        public string Value;
        public ABB.Robotics.Controllers.RapidDomain.TextRange Range;

        /// <summary>
        /// Leaves Name and Value null; callers assign the fields afterwards.
        /// </summary>
        public InstructionArgument()
        {

        }

        public InstructionArgument(string Name, string Value, ABB.Robotics.Controllers.RapidDomain.TextRange Range)
        {
            this.Name = Name;
            this.Range = Range;
            this.Value = Value;
        }
    }
}
