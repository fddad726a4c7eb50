/*
 * Holds the path items that bound one robot move: a Start and a To point, plus an optional Circ
 * point that makes the move circular.
 */
namespace ProcessPac.Operations
{
    public class PathSegment
    {
        public ProcessPac.ppUserControls.PathItem Start;
        public ProcessPac.ppUserControls.PathItem Circ;
        public ProcessPac.ppUserControls.PathItem To;

        public PathSegment() // Construct empty segment
        {
            Start = null;
            Circ = null;
            To = null;
        }

        public PathSegment(ProcessPac.ppUserControls.PathItem Start, ProcessPac.ppUserControls.PathItem To)
        {
            this.Start = Start;
            this.Circ = null;
            this.To = To;
        }

        public PathSegment(ProcessPac.ppUserControls.PathItem Start, ProcessPac.ppUserControls.PathItem Circ, ProcessPac.ppUserControls.PathItem To)
        {
            this.Start = Start;
            this.Circ = Circ;
            this.To = To;
        }

        /// <summary>
        /// The segment counts as circular exactly when Circ is set, whatever Start and To hold.
        /// </summary>
        public bool IsCircular
        {
            get
            {
                if (Circ != null)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
