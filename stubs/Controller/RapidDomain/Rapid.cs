// Stand-in for the robot controller's PC API: the RAPID domain of the controller (tasks, data, execution status).
using System;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public class Rapid : IDisposable
    {
        private readonly ControllerSystem _system;
        private readonly Controller _owner;

        internal Rapid(Controller owner)
        {
            _owner = owner;
            _system = owner.Sys;
        }

        public event ExecutionStatusChangedEventHandler ExecutionStatusChanged
        {
            add { _system.ExecutionStatusChanged += value; }
            remove { _system.ExecutionStatusChanged -= value; }
        }

        public ExecutionStatus ExecutionStatus
        {
            get { return _system.ExecutionStatus; }
        }

        /// <summary>Null when there is no such task.</summary>
        public Task GetTask(string name)
        {
            return _system.FindTask(name);
        }

        public Task[] GetTasks()
        {
            return _system.Tasks.ToArray();
        }

        public bool IsMaster
        {
            get { return _system.Master == _owner; }
        }

        /// <summary>path is { task, module, name }, { task, name } or { name }, the last searched in every task.</summary>
        public RapidData GetRapidData(params string[] path)
        {
            if (path.Length > 1)
            {
                string[] rest = new string[path.Length - 1];
                System.Array.Copy(path, 1, rest, 0, rest.Length);
                return RequireTask(path[0]).GetRapidData(rest);
            }
            foreach (Task t in _system.Tasks)
            {
                RapidData d = t.FindData(path[0]);
                if (d != null)
                {
                    return d;
                }
            }
            throw new GeneralException("RAPID data " + path[0] + " not found");
        }

        /// <summary>Nothing runs, so RAPID is stopped already.</summary>
        public void Stop(StopMode mode)
        {
            _system.SetExecutionStatus(this, ExecutionStatus.Stopped);
        }

        private Task RequireTask(string name)
        {
            Task t = _system.FindTask(name);
            if (t == null)
            {
                throw new GeneralException("Task " + name + " not found");
            }
            return t;
        }

        public void Dispose()
        {
        }
    }
}
