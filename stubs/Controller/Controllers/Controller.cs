// Stand-in for the robot controller's PC API: a connection to the one controller of this machine.
using System;
using ABB.Robotics.Controllers.ConfigurationDomain;
using ABB.Robotics.Controllers.FileSystemDomain;
using ABB.Robotics.Controllers.IOSystemDomain;
using ABB.Robotics.Controllers.MotionDomain;
using ABB.Robotics.Controllers.RapidDomain;

namespace ABB.Robotics.Controllers
{
    public class Controller : IDisposable
    {
        internal readonly ControllerSystem Sys;
        private Rapid _rapid;
        private FileSystem _fileSystem;
        private MotionSystem _motionSystem;
        private ConfigurationDatabase _configuration;

        public Controller()
        {
            Sys = ControllerSystem.Current;
        }

        public Rapid Rapid
        {
            get { return _rapid ?? (_rapid = new Rapid(this)); }
        }

        public FileSystem FileSystem
        {
            get { return _fileSystem ?? (_fileSystem = new FileSystem(Sys)); }
        }

        public IOSystem IOSystem
        {
            get { return Sys.IO; }
        }

        public MotionSystem MotionSystem
        {
            get { return _motionSystem ?? (_motionSystem = new MotionSystem(Sys)); }
        }

        public ConfigurationDatabase Configuration
        {
            get { return _configuration ?? (_configuration = new ConfigurationDatabase(Sys.Config)); }
        }

        public ControllerOperatingMode OperatingMode
        {
            get { return Sys.OperatingMode; }
        }

        public DateTime DateTime
        {
            get { return DateTime.Now; }
        }

        public string Name
        {
            get { return Sys.Name; }
        }

        /// <summary>The stand-in is on this machine, so the connection is never lost.</summary>
        public event EventHandler<ConnectionChangedEventArgs> ConnectionChanged;

        /// <summary>
        /// Always true in this stub, whereas the PC SDK's Connected reports whether the connection
        /// to the controller is live.
        /// </summary>
        public bool Connected
        {
            get { return true; }
        }

        public Level RunLevel
        {
            get { return Level.Auto; }
        }

        /// <summary>True while this connection holds mastership.</summary>
        public bool IsMaster
        {
            get { return Sys.Master == this; }
        }

        /// <summary>
        /// Does nothing in this stub, unlike the PC SDK's Controller, whose Dispose releases the
        /// connection.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
