using System;
using System.Drawing;

namespace ProcessPac.PathLists
{
    /// <summary>
    /// Defines the properties for the event when an item is selected in the interface
    /// </summary>
    public class PathItemEventData
    {
        
        /// <summary>
        /// Index allows to track which item triggered the event
        /// </summary>
        private int _Index;
        /// <summary>
        /// ItemType allows to track which kind of item triggered the event
        /// </summary>
        private int _ItemType;
        /// <summary>
        /// Action allows to track which action triggered the event
        /// </summary>
        private int _Action;
        /// <summary>
        /// MousePosition allows to track where the mouse click is done
        /// </summary>
        private Point _MousePosition;

        /// <summary>
        /// Actions are passed as int in the constructors and the Action property, so callers cast
        /// these values. Reordering the members changes the numbers they map to.
        /// </summary>
        public enum eAction
        {
            ActivateItemList,
            ControlClick,
            Click,
            MarkOne,
            MarkRange,
            MarkSpecial,
            ShowMenu,
            ConnectorMenu,
            ClosePath,
            /// <summary>
            /// Raised by a click on an arrow pointer that is not null.
            /// </summary>
            ShowPointer,  //When clicking on a no null arrow pointer
            /// <summary>
            /// Raised by a click on the instruction itself.
            /// </summary>
            ShowCursor //When clicking on the instruction
        }





        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Index"></param>
        public PathItemEventData(int Index, int ItemType, int Action)
        {
            this._Index = Index;
            this._ItemType = ItemType;
            this._Action = Action;
            // This overload carries no click location, so MousePosition reads as the origin.
            _MousePosition = new Point(0, 0);
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="MousePosition"></param>
        public PathItemEventData(int Index, int ItemType, int Action, Point MousePosition)
        {
            this._Index = Index;
            this._ItemType = ItemType;
            this._Action = Action;
            // Point is a struct, so the position is stored as a copy.
            this._MousePosition = MousePosition;
        }


        /// <summary>
        /// Return the Index
        /// </summary>
        public int Index
        {
            get { return (this._Index); }
        }

        /// <summary>
        /// Return the ItemType
        /// </summary>
        public int ItemType
        {
            get { return (this._ItemType); }
        }

        /// <summary>
        /// Return the Action
        /// </summary>
        public int Action
        {
            get { return (this._Action); }
        }

        /// <summary>
        /// Return the MousePosition
        /// </summary>
        public Point MousePosition
        {
            get { return (this._MousePosition); }
        }

    }
}
