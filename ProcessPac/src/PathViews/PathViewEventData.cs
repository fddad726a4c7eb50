/*
 * Bundles an action code and an undo step name with an object name and two flags. Every
 * constructor sets ObjectName to empty and sets any flag it does not take to false, so ObjectName
 * can only be given a value by assignment after construction.
 */
namespace ProcessPac.PathViews
{
    public class PathViewEventData
    {
        public enum eAction
        {
            Start,
            End,
            None
        }

        /// <summary>
        /// Stored as an int rather than eAction; casting the enum gives Start 0, End 1 and None 2.
        /// </summary>
        public int Action;
        public string UndoStepName;
        public string ObjectName;
        public bool AppendIfPossible;
        public bool ForceEndUndoStep;

        public PathViewEventData(int Action, string UndoStepName)
        {
            this.Action = Action;
            this.UndoStepName = UndoStepName;
            this.ObjectName = string.Empty;
            this.AppendIfPossible = false;
            this.ForceEndUndoStep = false;
        }

        public PathViewEventData(int Action, string UndoStepName, bool AppendIfPossible)
        {
            this.Action = Action;
            this.UndoStepName = UndoStepName;
            this.ObjectName = string.Empty;
            this.AppendIfPossible = AppendIfPossible;
            this.ForceEndUndoStep = false;
        }

        public PathViewEventData(int Action, string UndoStepName, bool AppendIfPossible, bool ForceEndUndoStep)
        {
            this.Action = Action;
            this.UndoStepName = UndoStepName;
            this.ObjectName = string.Empty;
            this.AppendIfPossible = AppendIfPossible;
            this.ForceEndUndoStep = ForceEndUndoStep;
        }
    }
}
