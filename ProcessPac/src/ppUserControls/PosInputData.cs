namespace ProcessPac.ppUserControls
{
    public class PosInputData
    {
        /* This is a class to help simplify the input of Robtargets in the custom
         * UserControls shown to the end-user.
         */

        public int SelectionMode; //dropdown selection for SelectionMode
        //GEOMETRY_TARGET = 0
        //JOINT_TARGET = 1
        //POINT_NORMAL = 10

        public int SnapMode; //dropdown selection for SnapMode
        //SNAP_NONE = 0x00
        //SNAP_OBJECT = 0x01
        //SNAP_EDGE = 0x02
        //SNAP_CORNER = 0x04
        //SNAP_CENTER = 0x08
        //SNAP_CURVECENTER = 0x10
        //SNAP_AXIS = 0x20
        //SNAP_PLANECENTER = 0x40
        //SNAP_FACE = 0x80
        //SNAP_VIRTUAL = 0x100
        //SnapToNearestObject = 0x2001
        //SnapToWorldCoordinates = 0x101
        //SnapToFacePoint = 0x81

        public bool SelectFace; //Will the .tgt Pos be selectable by 'Face'

        public string LabelText; //Text to be assigned to the Position Label
        public string VectorText; //Text to be shown in the Vector Text Box

        /// <summary>
        /// Position and vector editing are set apart, so a panel can lock one and leave the other
        /// open.
        /// </summary>
        public bool PosChangable; //can the target position be changed

        public bool VectorChangable; //can the target vector be changed


        public PosInputData()
        {
            /*
             * Default to safe values, so that if one accidentally does not fill in one or more
             * of the input vars exactly right, no fatal error -just something different.
             */
            LabelText = string.Empty;
            // Empty strings rather than null, so the panels can show the texts without a null
            // check.
            VectorText = string.Empty;
            // Zero matches the listed GEOMETRY_TARGET, and zero snap matches SNAP_NONE, so a
            // default input picks a geometry target with no snapping.
            SelectionMode = 0;
            SnapMode = 0;
            SelectFace = false;
            PosChangable = false;
            VectorChangable = false;
        }

        /// <summary>
        /// Same as the full form but VectorChangable is always false, so the vector stays fixed for
        /// inputs built this way.
        /// </summary>
        public PosInputData(string LabelText, string VectorText, int SelectionMode, int SnapMode, bool SelectFace, bool PosChangable)
        {
            this.LabelText = LabelText;
            this.VectorText = VectorText;
            this.SelectionMode = SelectionMode;
            this.SnapMode = SnapMode;
            this.SelectFace = SelectFace;
            this.PosChangable = PosChangable;
            this.VectorChangable = false;
        }

        /// <summary>
        /// Full form of the constructor; every field comes from the caller, so no defaults apply
        /// and null strings are stored as given.
        /// </summary>
        public PosInputData(string LabelText, string VectorText, int SelectionMode, int SnapMode, bool SelectFace, bool PosChangable, bool VectorChangable)
        {
            this.LabelText = LabelText;
            this.VectorText = VectorText;
            this.SelectionMode = SelectionMode;
            this.SnapMode = SnapMode;
            this.SelectFace = SelectFace;
            this.PosChangable = PosChangable;
            this.VectorChangable = VectorChangable;
        }

    }
}
