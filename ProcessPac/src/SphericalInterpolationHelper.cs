/*
 * Reorients a list of pose matrices so that each keeps its own Z-axis direction and translation,
 * while the spin about that axis comes from a fixed base frame instead of the input.
 * ApplyInterpolation drives the work: for each pose it flips into the internal convention, picks
 * one of two adjustment strategies by _type, flips back and can add an extra spin about the
 * result's Z axis. Both strategies tilt the base frame onto the target direction with
 * RotateMatrix. A target straight along ±Z gives no usable rotation axis, so that case starts from
 * the last adjusted pose kept in _matPreviousTarget, and _bSetPreviousTarget records whether such
 * a pose exists. These two fields persist across calls, so results depend on earlier points and
 * earlier calls.
 */
using System.Collections.Generic;
using System;
using ABB.Robotics.Math;

namespace ProcessPac
{
    public class SphericalInterpolationHelper
    {
        public enum eSphericalInterpType //지름 방향( Vector )의 게산 방법. 
        {
            WithZRotation, // Matix의 Z-rotation을 유지하며 (Lead Angle, Tilt Angle을 유지),
            NoZRotation    //  down-axis( matrix의 z vector )에 최대한 맞추어 Vector 계산
        }

        private enum eUserValueType // 사용자가 입력하는 값의 type
        {
            RCS = 0,        // DGN, Robot coordinate value
            TCP = 1         // Visual, tool coordinate value
        }

        /// <summary>
        /// The forced build fills _listBaseMatrix up front, and setting _preType equal to _type
        /// lets the next ApplyInterpolation reuse that list.
        /// </summary>
        public SphericalInterpolationHelper()
        {
            _type = eSphericalInterpType.WithZRotation;
            _preType = _type;
            _userValueType = eUserValueType.TCP;
            BuildBaseMatrixList(true);
        }

        /// <summary>
        /// Only the mode changes here. The base list is rebuilt lazily on the next
        /// ApplyInterpolation because _preType then differs. The remembered pose and its flag are
        /// not reset, so a pose kept in the other mode can still seed pole cases.
        /// </summary>
        public void SetInterpConfiguration(eSphericalInterpType type)
        {
            _type = type;
        }

        /// <summary>
        /// Each element is replaced in place, in index order, because each result can become the
        /// remembered pose for later ones. For example, if pose 0 points along internal +Z, it gets
        /// the bare base frame and clears the flag. At i == 1 bAdjustFirstPoint is then set, and
        /// once pose 1 is adjusted and remembered, pose 0 is rebuilt from it.
        /// </summary>
        public void ApplyInterpolation(ref List<Matrix4> listMat, double rotatedAng)
        {
            bool bAdjustFirstPoint = false;

            BuildBaseMatrixList(false);

            for (int i = 0; i < listMat.Count; i++)
            {
                bAdjustFirstPoint = false;
                // The check is made before pose 1 is adjusted, so it reflects only what pose 0 (or
                // an earlier call, for pose 0's own input) left behind.
                if (i == 1 && !_bSetPreviousTarget)
                {
                    bAdjustFirstPoint = true;
                }
                Matrix4 srcMat = listMat[i];
                ConvertUserTypeToInternalType(ref srcMat);

                //calculate the target matrix
                Matrix4 targetMat = GetAdjustedMatrix(srcMat);
                ConvertInternalTypeToUserType(ref targetMat);

                // The extra spin turns about the result's own Z axis through its translation, so
                // the position and the Z direction stay as computed. It is skipped when the angle
                // is exactly zero.
                if (rotatedAng != 0.0)
                {
                    targetMat.Rotate(
                        targetMat.Translation,
                        new Vector3(targetMat.z),
                        rotatedAng);
                }

                //Return the result
                listMat[i] = targetMat;
                if (bAdjustFirstPoint)
                {
                    pvAdjustFirstPoint(ref listMat, rotatedAng);
                }
            }
        }

        /// <summary>
        /// The list is rebuilt only when forced, when it is empty, or when the mode changed since
        /// the last build. Otherwise the existing matrices are kept. The adjustment methods start
        /// from entry 0 of whichever set is built.
        /// </summary>
        private void BuildBaseMatrixList(bool force)
        {
            if (!force && _listBaseMatrix.Count > 0 && _preType == _type)
            {
                return;
            }
            _listBaseMatrix.Clear();
            _preType = _type;
            if (_type == eSphericalInterpType.WithZRotation)
            {
                // Z-Rotation을 유지

                // 가장 정면 Matrix Axis
                Matrix4 mat = new Matrix4(
                    Vector3.XVector,
                    Vector3.YVector,
                    Vector3.ZVector,
                    Vector3.ZVector);
                _listBaseMatrix.Add(mat);

                //+180 deg rotated in Z-axis
                mat = new Matrix4(
                    -Vector3.ZVector,
                    Vector3.YVector,
                    Vector3.XVector,
                    Vector3.XVector);
                _listBaseMatrix.Add(mat);

                //+90 deg rotated in Z-axis

                mat = new Matrix4(
                   Vector3.XVector,
                   -Vector3.ZVector,
                   Vector3.YVector,
                   Vector3.YVector);
                _listBaseMatrix.Add(mat);

                //-90 deg rotated in Z-axis
                mat = new Matrix4(
                    Vector3.ZVector,
                    Vector3.YVector,
                    -Vector3.XVector,
                    -Vector3.XVector);
                _listBaseMatrix.Add(mat);

                //-90 deg rotated in Y-axis
                mat = new Matrix4(
                    Vector3.XVector,
                    Vector3.ZVector,
                    -Vector3.YVector,
                    -Vector3.YVector);
                _listBaseMatrix.Add(mat);

            }
            else
            {
                //Z-Rotation을 유지하지 않고, Vector를 X-Y평면상에 투영

                //가장 정면 Matrix Axis
                Matrix4 mat = new Matrix4(
                    Vector3.XVector,
                    Vector3.YVector,
                    Vector3.ZVector,
                    Vector3.ZVector);
                _listBaseMatrix.Add(mat);

                //for quadrant #1
                mat = new Matrix4(
                   -Vector3.ZVector,
                   Vector3.YVector,
                   Vector3.XVector,
                   Vector3.XVector);
                _listBaseMatrix.Add(mat);

                //for quadrant #2
                mat = new Matrix4(
                    -Vector3.ZVector,
                    -Vector3.XVector,
                    Vector3.YVector,
                    Vector3.YVector);
                _listBaseMatrix.Add(mat);

                //for quadrant #3
                mat = new Matrix4(
                   -Vector3.ZVector,
                   -Vector3.YVector,
                   -Vector3.XVector,
                   -Vector3.XVector);
                _listBaseMatrix.Add(mat);

                //for quadrant #4
                mat = new Matrix4(
                    -Vector3.ZVector,
                    Vector3.XVector,
                    -Vector3.YVector,
                    -Vector3.YVector);
                _listBaseMatrix.Add(mat);

            }
        }
        /// <summary>
        /// Negating the Y and Z axes is a half-turn about X, which keeps the frame right-handed.
        /// Because it is its own inverse, the reverse conversion below performs the same step. The
        /// constructor sets the TCP value type.
        /// </summary>
        private void ConvertUserTypeToInternalType(ref Matrix4 mat)
        {
            if (_userValueType == eUserValueType.TCP)
            {
                //TCP: Z-Axis = Work Direction = Normal
                //Internal Value: Normal Axis = -Z
                mat.y = -mat.y;
                mat.z = -mat.z;
            }
        }

        private void ConvertInternalTypeToUserType(ref Matrix4 mat)
        {
            if (_userValueType == eUserValueType.TCP)
            {
                //TCP: Z-Axis = Work Direction = Normal
                //Internal Value: Normal Axis = -Z
                mat.y = -mat.y;
                mat.z = -mat.z;
            }
        }
        /// <summary>
        /// Dispatches on the current mode. _listBaseMatrix must already hold the set built for that
        /// mode, which ApplyInterpolation ensures.
        /// </summary>
        private Matrix4 GetAdjustedMatrix(Matrix4 targetMat)
        {
            Matrix4 newMat;
            if (_type == eSphericalInterpType.WithZRotation)
            {

                newMat = AdjustMatrixWithZRotation(targetMat);
            }
            else
            {
                newMat = AdjustMatrixNoZRotation(targetMat);
            }
            return newMat;
        }

        //Z-Rotation을 유지
        private Matrix4 AdjustMatrixWithZRotation(Matrix4 targetMat)
        {
            //인덱스에 해당되는 기준 Matrix(지름 방향( Vector )이 정면을 향함)을 가져온 후,
            // Z-axis는 기준 Matrix의 Z-axis로 유지하면서, down axis가 Vector와 일치시키는 방향으로 회전 시킴
            Vector3 vecTarget = targetMat.GetAxisVector(Axis.AZ);
            // Three cases are handled. +Z already matches base 0, so only the translation is
            // copied. -Z is exactly opposite base 0, where the cross product is zero, so the
            // remembered pose is used instead and then forgotten. Any other direction tilts base 0
            // and becomes the new remembered pose.
            Matrix4 matNew;
            if (vecTarget.AlmostEquals(Vector3.ZVector))
            {
                _bSetPreviousTarget = false;
                matNew = _listBaseMatrix[0];
                matNew.Translation = targetMat.Translation;
                return matNew;
            }

            matNew = _listBaseMatrix[0];
            if (vecTarget.AlmostEquals(-Vector3.ZVector))
            {
                if (!_bSetPreviousTarget)
                {
                    // With nothing remembered, the input is returned unchanged, so after
                    // back-conversion the caller gets the original pose.
                    return targetMat;
                }
                _bSetPreviousTarget = false;
                matNew = _matPreviousTarget;
            }
            else
            {
                _bSetPreviousTarget = true;
            }
            matNew = RotateMatrix(matNew, vecTarget);
            matNew.Translation = targetMat.Translation;
            if (_bSetPreviousTarget)
            {
                _matPreviousTarget = matNew;
            }
            return matNew;
        }

        //Z-Rotation을 유지하지 않음
        private Matrix4 AdjustMatrixNoZRotation(Matrix4 targetMat)
        {
            //지름 방향 Vector를 X-Y 평면상으로 Project시켜서, 4Quadrant 중 하나를 선택한 다음에
            // Forward Z-Axis를 일치 시키면서 회전 시킴
            Matrix4 mat = _listBaseMatrix[0];
            // The base frame is first spun about Z to face the projected direction, then tilted up
            // or down onto the full vector. This makes the result's orientation follow the azimuth
            // of the target.
            Vector3 vec = targetMat.GetAxisVector(Axis.AZ);
            QuadrantInfo quadInfo;
            // A vector along Z projects to zero in the X-Y plane and has no quadrant. That case
            // starts from the remembered pose, which stays remembered for later such points.
            if (!GetQuadrantInfoInXYPlane(vec, out quadInfo))
            {
                // edge case 
                if (!_bSetPreviousTarget)
                {
                    return targetMat;
                }
                // Here the flag stays set and _matPreviousTarget is not overwritten, so a run of
                // pole points keeps rotating from the same last non-pole pose.
                mat = RotateMatrix(_matPreviousTarget, vec);
                mat.Translation = targetMat.Translation;
                return mat;
            }
            else
            {
                _bSetPreviousTarget = true;
                // Index times 90 degrees plus the in-quadrant angle gives the counter-clockwise
                // angle from +X. For example, (-0.6, 0.8) gives index 1 and acos(0.8) ≈ 0.644, so
                // the sum is π/2 + 0.644 ≈ 2.214 rad, which is atan2(0.8, -0.6).
                double angle = quadInfo.Angle + quadInfo.Index * (Math.PI / 2);
                mat.Rotate(mat.Translation, mat.GetAxisVector(Axis.AZ), angle);
            }
            mat = RotateMatrix(mat, vec);
            mat.Translation = targetMat.Translation;
            if (_bSetPreviousTarget)
            {
                _matPreviousTarget = mat;
            }
            return mat;
        }

        //현재 Z vector가 destZVec을 향하도록 수정
        private Matrix4 RotateMatrix(Matrix4 mat, Vector3 destZVec)
        {
            //rotation axis
            Vector3 currZVec = mat.GetAxisVector(Axis.AZ);
            // For unit vectors, the cross product is perpendicular to both axes and acos of the
            // dot product is the angle between them. If the two are parallel, the cross product is
            // zero and no axis exists, which is why callers route ±Z targets around this call.
            Vector3 rotationVecInTool = currZVec.Cross(destZVec);
            rotationVecInTool.Normalize();

            //rotation angle
            double angle = Math.Acos(currZVec.Dot(destZVec));

            // Rotating about the origin can move the translation, so every caller assigns
            // Translation again afterwards.
            mat.Rotate(Vector3.ZeroVector, rotationVecInTool, angle); // mat.Rotate는 mat의 local axis 방향으로 회전 시킴.
            return mat;
        }

        //Each index of returned value means as follows...
        //[0]: index number of quadrant (0: Q1, 1: Q2, 2: Q3, 3: Q4)
        //[1]: rotated angle toward indexed quadrant axis

        private bool GetQuadrantInfoInXYPlane(Vector3 vec, out QuadrantInfo quadInfo)
        {
            // The out fields are set first so they hold zeros on the false returns.
            quadInfo.Index = 0;
            quadInfo.Angle = 0.0;
            //Project the vector to X-Y plane
            vec.z = 0.0;
            if (vec.AlmostEquals(Vector3.ZeroVector))
            {
                // A vector along ±Z projects to zero, so it has no azimuth and no quadrant.
                return false;
            }
            vec.Normalize();
            if (vec.AlmostEquals(Vector3.ZeroVector))
            {
                return false;
            }

            // Points lying on an axis take that axis's index with zero angle: +X→0, +Y→1, -X→2,
            // -Y→3.
            if (Globals.AlmostEquals(vec.x, 0.0))
            {
                quadInfo.Index = vec.y > 0.0 ? 1 : 3;
                quadInfo.Angle = 0.0;
            }
            else if (Globals.AlmostEquals(vec.y, 0.0))
            {
                quadInfo.Index = vec.x > 0.0 ? 0 : 2;
                quadInfo.Angle = 0.0;
            }
            else
            {
                Vector3 targetAxis;
                if (vec.x * vec.y > 0.0)
                {
                    //1st and 3rd quadrant
                    if (vec.x > 0.0)
                    {
                        quadInfo.Index = 0;
                        targetAxis = Vector3.XVector;
                    }
                    else
                    {
                        quadInfo.Index = 2;
                        targetAxis = -Vector3.XVector;
                    }
                }
                else
                {
                    //2nd and 4th quadrant
                    if (vec.x > 0.0)
                    {
                        quadInfo.Index = 3;
                        targetAxis = -Vector3.YVector;
                    }
                    else
                    {
                        quadInfo.Index = 1;
                        targetAxis = Vector3.YVector;
                    }
                }
                // The reference axis is the one at the start of the quadrant going
                // counter-clockwise. The angle therefore lies between 0 and π/2, and adding
                // Index·π/2 in the caller yields a full-turn angle.
                quadInfo.Angle = Math.Acos(targetAxis.Dot(vec));
            }
            return true;
        }
        /// <summary>
        /// Rebuilds pose 0 by tilting the pose just remembered, normally from pose 1, onto pose 0's
        /// own direction. It keeps pose 0's translation and repeats the same conversion and extra
        /// spin that ApplyInterpolation applies.
        /// </summary>
        private void pvAdjustFirstPoint(ref List<Matrix4> listMat, double rotatedAng)
        {
            if (!_bSetPreviousTarget)
            {
                return;
            }
            // The input is read from listMat[0], which already holds pose 0's adjusted output. Its
            // Z direction survives the round trip through conversion, so the direction is still
            // correct.
            Matrix4 matNew = listMat[0];
            ConvertUserTypeToInternalType(ref matNew);
            Vector3 vecTarget = matNew.GetAxisVector(Axis.AZ);
            matNew = RotateMatrix(_matPreviousTarget, vecTarget);
            matNew.Translation = listMat[0].Translation;
            ConvertInternalTypeToUserType(ref matNew);

            if (rotatedAng != 0.0)
            {
                matNew.Rotate(
                    matNew.Translation,
                    new Vector3(matNew.z),
                    rotatedAng);
            }
            listMat[0] = matNew;
        }
        /// <summary>
        /// Holds the quadrant index (0–3, counter-clockwise from +X) and the angle in radians past
        /// that quadrant's starting axis.
        /// </summary>
        private struct QuadrantInfo
        {
            public int Index;
            public double Angle;
        }

        eSphericalInterpType _type;
        eSphericalInterpType _preType;
        eUserValueType _userValueType;
        /// <summary>
        /// The last adjusted pose in internal form. It is only meaningful while _bSetPreviousTarget
        /// is true.
        /// </summary>
        Matrix4 _matPreviousTarget = Matrix4.Identity;
        List<Matrix4> _listBaseMatrix = new List<Matrix4>();
        /// <summary>
        /// True once a non-pole point has been adjusted and stored. The ±Z branches clear it or
        /// test it to decide whether _matPreviousTarget can seed the rotation.
        /// </summary>
        bool _bSetPreviousTarget;
    }
}
