/*
 * Builds a frame at a picked point on a face, with z along the surface normal there and x taken
 * from the owning part's x axis laid into the face plane. UpdateNormalVector shows a wait cursor
 * on the first document window's graphics view while it works. It logs any exception and leaves
 * the result in AlignedMatrix, which NormalVector reads back as its z axis.
 */
using System;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Math;

using System.Windows.Forms;

namespace ProcessPac.ObjectLogic {
    class LgPpFace {

        Face Face;
        /// <summary>
        /// Starts at the origin. Each UpdateNormalVector call first resets it to a matrix at the
        /// picked position, so it holds that position even when no normal is found.
        /// </summary>
        public Matrix4 AlignedMatrix;

        public LgPpFace(Face Face) {
            this.Face = Face;
            this.AlignedMatrix = new Matrix4(new Vector3(0, 0, 0));
        }

        public Vector3 NormalVector {
            get {
                return new Vector3(this.AlignedMatrix.z);
            }
        }

        public bool UpdateNormalVector(Vector3 PickedPos) {

            bool retVal = false;
            Cursor SavedCursor = Cursors.Default;
            GraphicControl graphicControl = pvGetGraphicControl();

            if (graphicControl != null) {
                SavedCursor = graphicControl.Cursor;
                graphicControl.Cursor = Cursors.WaitCursor;
            }

            try {

                this.AlignedMatrix = new Matrix4(PickedPos);

                Part part = pvGetPart(this.Face);

                if (part != null) {
                    Vector3 OutPickedPosition;
                    OutPickedPosition = new Vector3();
                    Vector3 Direction = new Vector3(0, 0, 1);

                    if (this.Face.GetNormalToSurface(PickedPos, ref OutPickedPosition, ref Direction)) {
                        Vector3 FaceZ = Direction;
                        FaceZ.Normalize();

                        Vector3 FaceX = new Vector3(part.Transform.GlobalMatrix.x);
                        Vector3 FaceY = new Vector3(part.Transform.GlobalMatrix.y);

                        // When the normal lies along the part's x axis, crossing with it gives no
                        // usable direction, so the part's y axis seeds the frame instead. In both
                        // branches the crosses are ordered so that x cross y gives z.
                        if (FaceZ.AlmostEquals(FaceX) || FaceZ.AlmostEquals(-FaceX)) {
                            FaceX = FaceY.Cross(FaceZ);
                            FaceX.Normalize();
                            FaceY = FaceZ.Cross(FaceX);
                            FaceY.Normalize();
                        }
                        else {
                            FaceY = FaceZ.Cross(FaceX);
                            FaceY.Normalize();
                            FaceX = FaceY.Cross(FaceZ);
                            FaceX.Normalize();
                        }

                        AlignedMatrix.x = new Vector4(FaceX, 0);
                        AlignedMatrix.y = new Vector4(FaceY, 0);
                        AlignedMatrix.z = new Vector4(FaceZ, 0);

                        retVal = true;
                    }
                }
            }
            catch (Exception ex) {
                MainClass.OutputLog("Exception occured: ", ex.Message);
            }

            // Exceptions from the work above are caught, so this restore still runs after a
            // failure.
            if (graphicControl != null) {
                graphicControl.Cursor = SavedCursor;
                graphicControl = null;
            }

            return retVal;
        }

        private GraphicControl pvGetGraphicControl() {

            // Returns the graphics control of the first document window that has one, or null;
            // with null the cursor is left alone.
            foreach (Window wnd in UIEnvironment.Windows) {
                GraphicControl retVal = wnd.Control as GraphicControl;
                if (retVal != null && (wnd is DocumentWindow))
                    return retVal;
            }

            return null;
        }

        /// <summary>
        /// Looks up to four parent levels above the face for the owning part, and returns null when
        /// none of them is a Part.
        /// </summary>
        private Part pvGetPart(Face selectedFace) {
            if (selectedFace.Parent is Part)
                return selectedFace.Parent as Part;
            else if (selectedFace.Parent.Parent is Part)
                return selectedFace.Parent.Parent as Part;
            else if (selectedFace.Parent.Parent.Parent is Part)
                return selectedFace.Parent.Parent.Parent as Part;
            else if (selectedFace.Parent.Parent.Parent.Parent is Part)
                return selectedFace.Parent.Parent.Parent.Parent as Part;

            return null;
        }
    }
}
