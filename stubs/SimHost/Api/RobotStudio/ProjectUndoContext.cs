// Stand-in for the simulation host: the project's undo context, Project.UndoContext (step names only; the station keeps its state).
using System;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio
{
    public class ProjectUndoContext
    {
        readonly List<string> steps = new List<string>();
        int depth;

        public event EventHandler Undone;
        public event EventHandler Redone;

        public bool IsInUndoStep => depth > 0;

        public int NumUndoSteps => steps.Count;

        /// <summary>Name of the open step; set to rename it.</summary>
        public string CurrentUndoStepName { get; set; }

        public void BeginUndoStep(string name)
        {
            if (depth++ == 0) CurrentUndoStepName = name;
        }

        /// <summary>Reopens the latest step (or starts one) so that further changes join it.</summary>
        public void AppendToUndoStep(string name)
        {
            if (depth == 0 && steps.Count > 0)
            {
                CurrentUndoStepName = steps[0];
                steps.RemoveAt(0);
            }
            else if (depth == 0 || name != null)
            {
                CurrentUndoStepName = name ?? CurrentUndoStepName;
            }
            depth++;
        }

        public void EndUndoStep()
        {
            if (depth == 0) return;
            if (--depth == 0)
            {
                if (CurrentUndoStepName != null) steps.Insert(0, CurrentUndoStepName);
                CurrentUndoStepName = null;
            }
        }

        /// <summary>Drops the open step: it is not recorded when it ends.</summary>
        public void CancelUndoStep(CancelUndoStepType type)
        {
            if (depth > 0) CurrentUndoStepName = null;
        }

        /// <summary>Step names, newest first.</summary>
        public string[] GetUndoNames() => steps.ToArray();

        public void Clear() => steps.Clear();
    }
}
