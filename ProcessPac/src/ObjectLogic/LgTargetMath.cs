/*
 * Holds two 4x4 frames in world coordinates, a reference frame and a target frame, and edits one
 * relative to the other to place robot targets such as approach, departure and search points. Most
 * operations first express the target in the reference as inverse(ref) times target. They then
 * change either the reference or that local pose, and rebuild the world target as ref times local,
 * so the target can follow the reference. AngleXYS values are a tilt pair plus a spin about the
 * tool axis: TargetMatrixAngleXYS produces them and Matrix_from_Trans_XYS turns them back into a
 * frame, and the two invert each other. Frames can be read from an RsTarget in the constructor and
 * written back with UpdateTarget.
 */
using System;

namespace ProcessPac.ObjectLogic
{
	/// <summary>
	/// Instances are mutable: nearly every method rewrites m_RefMatrix, m_TargetMatrix or both, so
	/// callers that need the previous state should call Copy first.
	/// </summary>
	public class LgTargetMath
	{
		/// <summary>
		/// The target the frames were read from; null when built from matrices.
		/// </summary>
		public ABB.Robotics.RobotStudio.Stations.RsTarget RsTarget { get; private set; }

		/// <summary>
		/// Starts both frames at the world origin with unit x, y and z axes, so the target's local
		/// pose in the reference is the identity.
		/// </summary>
		public LgTargetMath()
		{
			m_RefMatrix = new ABB.Robotics.Math.Matrix4(new ABB.Robotics.Math.Vector3());
			m_RefMatrix.x = new ABB.Robotics.Math.Vector4(1,0,0);
			m_RefMatrix.y = new ABB.Robotics.Math.Vector4(0,1,0);
			m_RefMatrix.z = new ABB.Robotics.Math.Vector4(0,0,1);
			m_TargetMatrix = new ABB.Robotics.Math.Matrix4(new ABB.Robotics.Math.Vector3());
			m_TargetMatrix.x = new ABB.Robotics.Math.Vector4(1,0,0);
			m_TargetMatrix.y = new ABB.Robotics.Math.Vector4(0,1,0);
			m_TargetMatrix.z = new ABB.Robotics.Math.Vector4(0,0,1);
		}
		/// <summary>
		/// Both frames start equal, so the target sits at the reference origin with zero offset in
		/// it.
		/// </summary>
		public LgTargetMath(ABB.Robotics.Math.Matrix4 RefMatrix)
		{
			m_RefMatrix = RefMatrix;
			m_TargetMatrix = RefMatrix;
		}
        /// <summary>
        /// Takes the two world frames as given, with no rigidity check; RsTarget stays null.
        /// </summary>
        public LgTargetMath(ABB.Robotics.Math.Matrix4 RefMatrix, ABB.Robotics.Math.Matrix4 TargetMatrix)
        {
            m_RefMatrix = RefMatrix;
            m_TargetMatrix = TargetMatrix;
        }
		/// <summary>
		/// Reads both frames from the station target and makes the reference rigid, falling back to
		/// rebuilt axes when CleanRigid alone is not enough.
		/// </summary>
		public LgTargetMath(ABB.Robotics.RobotStudio.Stations.RsTarget Target)
		{
			RsTarget = Target;
			// Init m_RefMatrix
			m_RefMatrix = Target.ReferenceFrame.GlobalMatrix;
			// Force Ref matrix to be rigid
			m_RefMatrix.CleanRigid();

			// Init m_TargetMatrix
			m_TargetMatrix = Target.Transform.GlobalMatrix;

			// Check if ref matrix can be rigid
			if (!m_RefMatrix.IsRigid() && m_TargetMatrix.IsRigid())
            {
				// If the reference cannot be cleaned but the target is rigid, the reference is
				// rebuilt from the target: it is placed at the target's position, turned half a
				// turn about the target's x axis, and construction ends here.
				MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Information, Target.RobTarget.Name,
					ResManager.GetString("OUTPUT_RefMatrixNotRigidTargetMatrixRigid"));
				SetRefMatrixInvertOfTarget();
				return;
			}
			// Reached only when the reference is still not rigid and the target is not rigid
			// either, because the rigid-target case returned above.
			if (!m_RefMatrix.IsRigid())
            {
				MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Information, Target.RobTarget.Name,
					ResManager.GetString("OUTPUT_RefMatrixAndTargetMatrixNotRigid"));

				// Rebuilds from the raw frame rather than the cleaned one: z keeps its direction,
				// y is z cross x, and x is recomputed as y cross z, so x keeps only the part of
				// the original x perpendicular to z. Example: x (1,0,0.2) and z (0,0,1) give y
				// (0,1,0) and x (1,0,0).
				m_RefMatrix = Target.ReferenceFrame.GlobalMatrix;
				//Require x and y but we place z and x.
				ABB.Robotics.Math.Vector3 Vector_x = new ABB.Robotics.Math.Vector3(m_RefMatrix.x);
                Vector_x.Normalize();

				ABB.Robotics.Math.Vector3 Vector_z = new ABB.Robotics.Math.Vector3(m_RefMatrix.z);
                Vector_z.Normalize();

				ABB.Robotics.Math.Vector3 Vector_y = Vector_z.Cross(Vector_x);
                Vector_y.Normalize();

				Vector_x = Vector_y.Cross(Vector_z);
                Vector_x.Normalize();

				m_RefMatrix.x = new ABB.Robotics.Math.Vector4(Vector_x, 0);
				m_RefMatrix.y = new ABB.Robotics.Math.Vector4(Vector_y, 0);
				m_RefMatrix.z = new ABB.Robotics.Math.Vector4(Vector_z, 0);
			}
		}
		/// <summary>
		/// Setting RefMatrix or TargetMatrix replaces that frame directly; unlike RefMatrix_Set,
		/// the other frame does not follow.
		/// </summary>
		public ABB.Robotics.Math.Matrix4 RefMatrix
		{
			get{return m_RefMatrix;}
			set{m_RefMatrix = value;}
		}
		public ABB.Robotics.Math.Matrix4 TargetMatrix
		{
			get{return m_TargetMatrix;}
			set{m_TargetMatrix = value;}
		}
		/// <summary>
		/// Euler angles of the target in world coordinates, not relative to the reference;
		/// TargetMatrix_Set_EulerXYZ sets them relative to a chosen frame instead.
		/// </summary>
		public ABB.Robotics.Math.Vector3 EulerXYZ
		{
			get{return m_TargetMatrix.EulerXYZ;}
			set{m_TargetMatrix.EulerXYZ=value;}
		}
		/// <summary>
		/// Returns inverse(ref) times target, which is the target's pose in reference coordinates;
		/// the helper calls before the return assign no fields.
		/// </summary>
		public ABB.Robotics.Math.Matrix4 TargetMatrixInRefMatrix
		{
			get
            {
				ABB.Robotics.Math.Matrix4 mat = m_RefMatrix.Inverse().Multiply(m_TargetMatrix);
				ABB.Robotics.Math.Vector3 Offset = TargetMatrixOffset();
				ABB.Robotics.Math.Vector3 Angle = TargetMatrixAngleXYS();
				Matrix_from_Trans_XYS(Offset, Angle);
				return mat;
			}
		}
		/// <summary>
		/// Returns a rigid version of NewData. CleanRigid is tried first; if that fails, an
		/// information message is logged and the axes are rebuilt from the raw input, keeping z's
		/// direction and the part of x perpendicular to it, then cleaned once more.
		/// </summary>
		private ABB.Robotics.Math.Matrix4 pvMakeRigid(ABB.Robotics.Math.Matrix4 NewData)
		{
			ABB.Robotics.Math.Matrix4 RetMat = NewData;
			RetMat.CleanRigid();
			if (!RetMat.IsRigid())
            {
				MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Information, ResManager.GetString("OUTPUT_MatrixNotRigid") ,"");
				RetMat = NewData;
				//Require x and y but we place z and x.
				ABB.Robotics.Math.Vector3 Vector_x = new ABB.Robotics.Math.Vector3(RetMat.x);
				Vector_x.Normalize();

				ABB.Robotics.Math.Vector3 Vector_z = new ABB.Robotics.Math.Vector3(RetMat.z);
                Vector_z.Normalize();

				ABB.Robotics.Math.Vector3 Vector_y = Vector_z.Cross(Vector_x);
                Vector_y.Normalize();

				Vector_x = Vector_y.Cross(Vector_z);
                Vector_x.Normalize();

				RetMat.x = new ABB.Robotics.Math.Vector4(Vector_x,0);
				RetMat.y = new ABB.Robotics.Math.Vector4(Vector_y,0);
				RetMat.z = new ABB.Robotics.Math.Vector4(Vector_z,0);
				RetMat.CleanRigid();
			}
			return RetMat;
		}
		/// <summary>
		/// Copies only the two frames; RsTarget is not carried over and stays null in the copy.
		/// </summary>
		public LgTargetMath Copy()
		{
			return new LgTargetMath(m_RefMatrix, m_TargetMatrix);
		}
		/// <summary>
		/// Returns the elevation of the reference x axis above the horizontal plane, negated, so an
		/// x axis that climbs gives a negative angle. Example: x (1,0,1) gives den 1 and atan(1) =
		/// π/4, and since z &gt; 0 the result is −π/4.
		/// </summary>
		public double GetPathAngle()
		{
			ABB.Robotics.Math.Vector3 tempVect = new ABB.Robotics.Math.Vector3(m_RefMatrix.x);
			double den = Math.Sqrt(tempVect.x * tempVect.x + tempVect.y * tempVect.y);
			double pA;
			// Below a horizontal length of 0.001 the axis is treated as vertical, and the
			// magnitude is π/2 instead of a division by a near-zero value.
			if (den > 0.001)
				pA = Math.Abs(Math.Atan(tempVect.z / den));
			else
				pA = Math.PI / 2;
			if (tempVect.z > 0.0)
				return 0 - pA;
			else
				return pA;
		}
		/// <summary>
		/// Measures the tool's tilt across the path. A frame is built at the target position with
		/// world z up and with x set to the horizontal part of the reference x, and the target is
		/// expressed in it. The result is the magnitude of the reversed tool z axis's angle from
		/// that frame's z, measured in its y–z plane.
		/// </summary>
		public double GetToolAngleInYZ_Plane()
		{
			ABB.Robotics.Math.Matrix4 transMat = new ABB.Robotics.Math.Matrix4( m_TargetMatrix.Translation );
			ABB.Robotics.Math.Vector3 Vector_x = new ABB.Robotics.Math.Vector3(m_RefMatrix.x);
			ABB.Robotics.Math.Vector3 Vector_y = new ABB.Robotics.Math.Vector3();
			ABB.Robotics.Math.Vector3 Vector_z = new ABB.Robotics.Math.Vector3(0,0,1);
			double angle;
			// A vertical reference x leaves no horizontal direction to build from, so π/2 is
			// returned.
			if (Vector_z.AlmostEquals(Vector_x)||Vector_z.AlmostEquals(-Vector_x))
			{
				angle=Math.PI/2;
				return Math.Abs(angle);
			}
			Vector_y = Vector_z.Cross( Vector_x );
			Vector_y.Normalize();
			Vector_x = Vector_y.Cross( Vector_z );
			Vector_x.Normalize();

			transMat.x = new ABB.Robotics.Math.Vector4(Vector_x,0);
			transMat.y = new ABB.Robotics.Math.Vector4(Vector_y,0);
			transMat.z = new ABB.Robotics.Math.Vector4(Vector_z,0);
	
			ABB.Robotics.Math.Matrix4 mat = transMat.Inverse().Multiply(m_TargetMatrix);
			ABB.Robotics.Math.Vector3 EndPointZ = new ABB.Robotics.Math.Vector3( mat.z );
			ABB.Robotics.Math.Vector3 EndPointZ_Reverse = EndPointZ.Multiply( -1);
			// Example: a reversed tool z of (0,1,1) in the local frame gives atan2(1,1) = π/4.
			angle=Math.Atan2( EndPointZ_Reverse.y , EndPointZ_Reverse.z );
			return Math.Abs(angle);
		}
		/// <summary>
		/// Angle between the reference z axis and the reversed target z axis, both in reference
		/// coordinates, in the range 0 to π. Example: a target whose z points opposite the
		/// reference z gives a reversed z of (0,0,1) and an angle of 0.
		/// </summary>
		public double TargetMatrixAngleToolZandRefZ()
		{
			ABB.Robotics.Math.Matrix4 RefMatrixInv = m_RefMatrix.Inverse();
			ABB.Robotics.Math.Matrix4 mat = RefMatrixInv.Multiply(m_TargetMatrix);
			mat.z=Reverse(mat.z);
			return Math.Atan2(Math.Sqrt(mat.z.x*mat.z.x+mat.z.y*mat.z.y),mat.z.z);
		}
		/// <summary>
		/// Places the target so its stick-out and side offset match OffsetStickOut, measured in a
		/// frame built at the reference origin. That frame's x is the reference x, its y is normal
		/// to that x and the reversed tool z, and its z is the part of the reversed tool z
		/// perpendicular to x. The target's orientation is kept and only its translation in that
		/// frame is replaced; GetStickOut reads the values back the same way.
		/// </summary>
		public void SetOffsetFromStickOut(ABB.Robotics.Math.Vector3 OffsetStickOut, double NominalStickout)
		{
			// Read before the target is moved, so the sign test below uses the tilt of the current
			// orientation.
			ABB.Robotics.Math.Vector3 angles = TargetMatrixAngleXYS();

			ABB.Robotics.Math.Matrix4 transMat = new ABB.Robotics.Math.Matrix4(m_RefMatrix.Translation);
			ABB.Robotics.Math.Vector3 Vector_x = new ABB.Robotics.Math.Vector3(m_RefMatrix.x);
			ABB.Robotics.Math.Vector3 mzPoint3D = new ABB.Robotics.Math.Vector3(m_TargetMatrix.z.Multiply(-1));

			// When the reversed tool z is parallel to the reference x no plane is defined, and the
			// target is left untouched.
			if (mzPoint3D.AlmostEquals(Vector_x)||mzPoint3D.AlmostEquals(-Vector_x))
				return;

			ABB.Robotics.Math.Vector3 Vector_y = mzPoint3D.Cross( Vector_x );
			Vector_y.Normalize();
			ABB.Robotics.Math.Vector3 Vector_z = Vector_x.Cross( Vector_y );
			Vector_z.Normalize();

			transMat.x = new ABB.Robotics.Math.Vector4(Vector_x,0);
			transMat.y = new ABB.Robotics.Math.Vector4(Vector_y,0);
			transMat.z = new ABB.Robotics.Math.Vector4(Vector_z,0);
			
			ABB.Robotics.Math.Matrix4 invTransMat = transMat.Inverse();
			ABB.Robotics.Math.Matrix4 resMat;
			resMat = invTransMat.Multiply(m_TargetMatrix);

			// Only the difference from the nominal stick-out is applied. Example: OffsetStickOut.z
			// of 20 and NominalStickout of 15 give 5; with angle 0 the translation becomes (0,
			// OffsetStickOut.y, 5).
			double stickout = OffsetStickOut.z - NominalStickout;
			// The angle is the tilt of the reversed tool z towards the reference x; the stick-out
			// change is split into an x part (sin) and a z part (cos) along that tilted tool axis.
			double angle = Vector_z.Angle(mzPoint3D);
			double deltaX = stickout * Math.Sin(angle);

			// Together the two branches flip deltaX whenever the y component of the tilt angles is
			// negative; with zero stick-out, deltaX is already 0.
			if (stickout > 0.0 && angles.y < 0.0)
				deltaX *= -1;
			else if (stickout < 0.0 && angles.y < 0.0)
				deltaX *= -1;
			
			resMat.Translation = new ABB.Robotics.Math.Vector3(deltaX, OffsetStickOut.y, stickout * Math.Cos(angle));
			m_TargetMatrix = transMat.Multiply(resMat);
		}
		/// <summary>
		/// Inverse reading of SetOffsetFromStickOut: returns (0, side offset y, NominalStickout
		/// plus the signed length along the tilted tool axis), measured in the same constructed
		/// frame.
		/// </summary>
		public ABB.Robotics.Math.Vector3 GetStickOut(double NominalStickout)
		{
			ABB.Robotics.Math.Matrix4 transMat = new ABB.Robotics.Math.Matrix4( m_RefMatrix.Translation );
			ABB.Robotics.Math.Vector3 Vector_x = new ABB.Robotics.Math.Vector3(m_RefMatrix.x);
			ABB.Robotics.Math.Vector3 mzPoint3D = new ABB.Robotics.Math.Vector3(m_TargetMatrix.z.Multiply(-1));
			// In the degenerate frame the nominal stick-out is returned with no offsets.
			if (mzPoint3D.AlmostEquals(Vector_x)||mzPoint3D.AlmostEquals(-Vector_x))
				return new ABB.Robotics.Math.Vector3(0,0,NominalStickout);;

			ABB.Robotics.Math.Vector3 Vector_y = mzPoint3D.Cross( Vector_x );
			Vector_y.Normalize();
			ABB.Robotics.Math.Vector3 Vector_z = Vector_x.Cross( Vector_y );
			Vector_z.Normalize();

			transMat.x = new ABB.Robotics.Math.Vector4(Vector_x,0);
			transMat.y = new ABB.Robotics.Math.Vector4(Vector_y,0);
			transMat.z = new ABB.Robotics.Math.Vector4(Vector_z,0);

			ABB.Robotics.Math.Matrix4 invTransMat = transMat.Inverse();
			ABB.Robotics.Math.Matrix4 resMat = invTransMat.Multiply(m_TargetMatrix);

			//Gap and DeltaY
			ABB.Robotics.Math.Vector3 RetOffsetStickOut = new ABB.Robotics.Math.Vector3( 0  ,resMat.Translation.y ,NominalStickout  );

			//DeltaX
			if (resMat.Translation.z  != 0)
			{
				// With a local z of tz, deltaX = tz·tan(angle), and the length sqrt(deltaX² + tz²)
				// equals |tz|/cos(angle), with its sign taken from tz. Example: tz 5 and angle 0
				// give 5, so z becomes NominalStickout + 5. A zero tz skips this and leaves z at
				// the nominal value.
				double angle = Vector_z.Angle(mzPoint3D);
				double deltaX = resMat.Translation.z * Math.Tan(angle);
				double stickout = Math.Sqrt(deltaX * deltaX + resMat.Translation.z * resMat.Translation.z);

			
				if (resMat.Translation.z >= 0.0)
					RetOffsetStickOut.z = RetOffsetStickOut.z + stickout;
				else
					RetOffsetStickOut.z = RetOffsetStickOut.z - stickout;
			}

			return RetOffsetStickOut;
		}
		public ABB.Robotics.Math.Vector3 Offset
		{
			get{return TargetMatrixOffset();}
		}
		public ABB.Robotics.Math.Vector3 AngleXYS
		{
			get{return TargetMatrixAngleXYS();}
		}
		/// <summary>
		/// Moves the reference origin along the reference's own axes. The masked components of
		/// NewPos build a translation that is post-multiplied onto m_RefMatrix, and unmasked
		/// components stay 0 so that axis does not move. Mask needs at least three entries.
		/// </summary>
		public void SetRcsPosition(ABB.Robotics.Math.Vector3 NewPos, bool[] Mask, bool ModifyTargetMatrix)
		{
			// Get position of Target Matrix in RefMatrix
			ABB.Robotics.Math.Matrix4 InverseRefMat = m_RefMatrix.Inverse();
			// Taken before the reference moves, so the target can keep its local pose afterwards.
			ABB.Robotics.Math.Matrix4 RefInTargetMat = InverseRefMat.Multiply(m_TargetMatrix);
			// Create Matrix with new position
			ABB.Robotics.Math.Matrix4 TranslationMatrix = new ABB.Robotics.Math.Matrix4(new ABB.Robotics.Math.Vector3(0, 0, 0), new ABB.Robotics.Math.Vector3(0, 0, 0));
			ABB.Robotics.Math.Vector3 Translation = TranslationMatrix.Translation;
			if (Mask[0])
				Translation.x = NewPos.x;
			if (Mask[1])
				Translation.y = NewPos.y;
			if (Mask[2])
				Translation.z = NewPos.z;
			TranslationMatrix.Translation = Translation;
			// Change Ref Mat
			m_RefMatrix = m_RefMatrix.Multiply(TranslationMatrix);
			// Modify target matrix
			if (ModifyTargetMatrix)
			{
				m_TargetMatrix = m_RefMatrix.Multiply(RefInTargetMat);
			}
		}
		/// <summary>
		/// Sets the reference origin in Reference's coordinates while keeping the reference's
		/// orientation. Masked components either replace the position seen from Reference
		/// (ModRelative false) or add to it (ModRelative true). Example: a position of (100,0,50)
		/// in Reference, with NewPos (10,0,0), only x masked and relative mode, becomes (110,0,50).
		/// </summary>
		public void SetRcsPosition(ABB.Robotics.Math.Matrix4 Reference, ABB.Robotics.Math.Vector3 NewPos, bool[] Mask, bool ModRelative, bool ModifyTargetMatrix)
		{
			// Get position of Target Matrix in RefMatrix
			ABB.Robotics.Math.Matrix4 InverseRefMat = m_RefMatrix.Inverse();
			ABB.Robotics.Math.Matrix4 RefInTargetMat = InverseRefMat.Multiply(m_TargetMatrix);

			// Get position of Ref Matrix in Reference.
			ABB.Robotics.Math.Matrix4 InverseReference = Reference.Inverse();
			// The reference's origin and axes expressed in Reference; only its translation is
			// edited below.
			ABB.Robotics.Math.Matrix4 NewRefMatrix = InverseReference.Multiply(m_RefMatrix);

			ABB.Robotics.Math.Vector3 Translation = NewRefMatrix.Translation;

			if (ModRelative)
			{
				// Modify position relative to position.
				if (Mask[0])
					Translation.x = Translation.x + NewPos.x;
				if (Mask[1])
					Translation.y = Translation.y + NewPos.y;
				if (Mask[2])
					Translation.z = Translation.z + NewPos.z;
			}
			else
			{
				// Modify absolute position
				if (Mask[0])
					Translation.x = NewPos.x;
				if (Mask[1])
					Translation.y = NewPos.y;
				if (Mask[2])
					Translation.z = NewPos.z;
			}

			NewRefMatrix.Translation = Translation;

			// Now create result matrix
			m_RefMatrix = Reference.Multiply(NewRefMatrix);
			// Modify target matrix
			if (ModifyTargetMatrix)
			{
				m_TargetMatrix = m_RefMatrix.Multiply(RefInTargetMat);
			}

		}
		/// <summary>
		/// The same masked absolute-or-relative edit as SetRcsPosition, applied to the target's
		/// position as seen from Reference; the reference frame and the target's orientation are
		/// untouched.
		/// </summary>
		public void SetTargetPosition(ABB.Robotics.Math.Matrix4 Reference, ABB.Robotics.Math.Vector3 NewPos, bool[] Mask, bool ModRelative)
		{
			// Get position of Target Matrix in DepRef
			ABB.Robotics.Math.Matrix4 InverseDepRef = Reference.Inverse();
			ABB.Robotics.Math.Matrix4 DepRefInTargetMat = InverseDepRef.Multiply(m_TargetMatrix);

			ABB.Robotics.Math.Vector3 Translation = DepRefInTargetMat.Translation;

            if (ModRelative)
			{
				// Modify position relative to position.
				if (Mask[0])
					Translation.x = Translation.x + NewPos.x;
				if (Mask[1])
					Translation.y = Translation.y + NewPos.y;
				if (Mask[2])
					Translation.z = Translation.z + NewPos.z;
			}
			else
			{
				// Modify absolute position
				if (Mask[0])
					Translation.x = NewPos.x;
				if (Mask[1])
					Translation.y = NewPos.y;
				if (Mask[2])
					Translation.z = NewPos.z;
			}

			DepRefInTargetMat.Translation = Translation;

			// Now create result matrix
            m_TargetMatrix = Reference.Multiply(DepRefInTargetMat);
		}
		/// <summary>
		/// With AddRelative true, NewOffset is added to the target's current position in the
		/// reference frame; with false, it replaces that position.
		/// </summary>
		public void SetOffset(ABB.Robotics.Math.Vector3 NewOffset, bool AddRelative)
		{
			SetTargetOffset(NewOffset, AddRelative);
		}
		/// <summary>
		/// Only the masked components of the reference-frame offset change; the others keep the
		/// value read from Offset, and the whole vector is then written back as an absolute offset.
		/// </summary>
		public void SetOffset(ABB.Robotics.Math.Vector3 NewOffset, bool[] Mask)
		{
			ABB.Robotics.Math.Vector3 OldOffset = Offset;
			if (Mask[0])
				OldOffset.x = NewOffset.x;
			if (Mask[1])
				OldOffset.y = NewOffset.y;
			if (Mask[2])
				OldOffset.z = NewOffset.z;
			SetTargetOffset(OldOffset, false);
		}
		public void SetAngleXYS(ABB.Robotics.Math.Vector3 NewAngleXYS)
		{
			SetTargetAngleXYS(NewAngleXYS);
		}
		/// <summary>
		/// Masked version of SetAngleXYS: unmasked components keep their current AngleXYS values,
		/// and the orientation is rebuilt from all three at the current offset.
		/// </summary>
		public void SetAngleXYS(ABB.Robotics.Math.Vector3 NewAngleXYS, bool[] Mask)
		{
			ABB.Robotics.Math.Vector3 XYS = AngleXYS;
			if (Mask[0])
				XYS.x = NewAngleXYS.x;
			if (Mask[1])
				XYS.y = NewAngleXYS.y;
			if (Mask[2])
				XYS.z = NewAngleXYS.z;
			SetTargetAngleXYS(XYS);
		}
		/// <summary>
		/// Places the target at Pos in the reference frame, with its orientation built from the
		/// tilt pair and the spin. Example: all angles 0 give local axes x (1,0,0), y (0,−1,0) and
		/// z (0,0,−1), so the tool z points opposite the reference z.
		/// </summary>
		public void SetTargetLocationInRefFrame(ABB.Robotics.Math.Vector3 Pos, double RX, double RY, double Spin)
		{
			ABB.Robotics.Math.Matrix4 LocalInReference = Matrix_from_Trans_XYS(Pos, new ABB.Robotics.Math.Vector3(RX, RY, Spin));
			m_TargetMatrix = m_RefMatrix.Multiply(LocalInReference);
		}
        public void UpdateTarget(ref ABB.Robotics.RobotStudio.Stations.RsTarget Target)
        {
            UpdateTarget(ref Target, false);
        }
		/// <summary>
		/// Writes the reference frame and then the target transform back to the station target; the
		/// configuration status is captured before both writes and restored only when
		/// KeepConfigurationStatus is true.
		/// </summary>
		public void UpdateTarget(ref ABB.Robotics.RobotStudio.Stations.RsTarget Target, bool KeepConfigurationStatus)
		{
			ABB.Robotics.RobotStudio.Stations.ConfigurationStatus TempConf = Target.RobTarget.ConfigurationStatus;
			Target.ReferenceFrame.GlobalMatrix = m_RefMatrix;
			Target.Transform.GlobalMatrix = m_TargetMatrix;
			if (KeepConfigurationStatus)
				Target.RobTarget.ConfigurationStatus = TempConf;
		}
		/// <summary>
		/// Puts the reference at the target's position with the target's x and negated y and z,
		/// which is a half turn about the target's x axis; negating two axes keeps the frame
		/// right-handed. CleanRigid is applied last.
		/// </summary>
		public void SetRefMatrixInvertOfTarget()
		{
			m_RefMatrix.Translation = m_TargetMatrix.Translation;
			m_RefMatrix.x = m_TargetMatrix.x;
			m_RefMatrix.y = Reverse(m_TargetMatrix.y);
			m_RefMatrix.z = Reverse(m_TargetMatrix.z);
			m_RefMatrix.CleanRigid();
		}
		/// <summary>
		/// Builds an approach/departure reference at the reference target's position. Its z is the
		/// target's reversed z, and its x is the part of that target's reference-frame x
		/// perpendicular to that z, so the cross products need those two directions not to be
		/// parallel. The target frame is not changed.
		/// </summary>
		public void SetRefMatrixAsAppDep(ABB.Robotics.RobotStudio.Stations.RsTarget ReferenceTarget)
		{
			// Set X in the plateane of object Y and target Z
			// Get Z axis
			m_RefMatrix = new ABB.Robotics.Math.Matrix4(ReferenceTarget.Transform.GlobalMatrix.Translation);
			ABB.Robotics.Math.Vector3 Vector_z = new ABB.Robotics.Math.Vector3(ReferenceTarget.Transform.GlobalMatrix.z);
			Vector_z = Vector_z.Multiply(-1);
			ABB.Robotics.Math.Vector3 Vector_x = new ABB.Robotics.Math.Vector3(ReferenceTarget.ReferenceFrame.GlobalMatrix.x);

			ABB.Robotics.Math.Vector3 Vector_y = Vector_z.Cross( Vector_x );
			Vector_y.Normalize();
			Vector_x = Vector_y.Cross( Vector_z );
			Vector_x.Normalize();

			m_RefMatrix.x = new ABB.Robotics.Math.Vector4(Vector_x,0);
			m_RefMatrix.y = new ABB.Robotics.Math.Vector4(Vector_y,0);
			m_RefMatrix.z = new ABB.Robotics.Math.Vector4(Vector_z,0);
		}
		/// <summary>
		/// Builds the same reference as SetRefMatrixAsAppDep, then places the target with the
		/// reference target's orientation at Offset, expressed in that new reference.
		/// </summary>
		public void SetAppDepPoint(ABB.Robotics.RobotStudio.Stations.RsTarget ReferenceTarget, ABB.Robotics.Math.Vector3 Offset)
		{
			// Set X in the plateane of object Y and target Z
			// Get Z axis
			m_RefMatrix = new ABB.Robotics.Math.Matrix4(ReferenceTarget.Transform.GlobalMatrix.Translation);
			ABB.Robotics.Math.Vector3 Vector_z = new ABB.Robotics.Math.Vector3(ReferenceTarget.Transform.GlobalMatrix.z);
			Vector_z = Vector_z.Multiply(-1);
			ABB.Robotics.Math.Vector3 Vector_x = new ABB.Robotics.Math.Vector3(ReferenceTarget.ReferenceFrame.GlobalMatrix.x);

			ABB.Robotics.Math.Vector3 Vector_y = Vector_z.Cross( Vector_x );
			Vector_y.Normalize();
			Vector_x = Vector_y.Cross( Vector_z );
			Vector_x.Normalize();

			m_RefMatrix.x = new ABB.Robotics.Math.Vector4(Vector_x,0);
			m_RefMatrix.y = new ABB.Robotics.Math.Vector4(Vector_y,0);
			m_RefMatrix.z = new ABB.Robotics.Math.Vector4(Vector_z,0);
			// Set the target matrix
			m_TargetMatrix = ReferenceTarget.Transform.GlobalMatrix;
			// Set the offset
			ABB.Robotics.Math.Matrix4 Temp = m_RefMatrix.Inverse();
			ABB.Robotics.Math.Matrix4 Temp2 = Temp.Multiply(m_TargetMatrix);
			// Only the translation of the local pose is replaced, so the orientation stays equal
			// to the reference target's.
			Temp2.Translation = Offset;
			m_TargetMatrix = m_RefMatrix.Multiply(Temp2);
		}
		/// <summary>
		/// Works like the Offset overload with Offset (0,0,AppDepDistance). Because the reference z
		/// is the reversed tool z, a distance of 50 places the point 50 units from the reference
		/// target, opposite its tool z direction.
		/// </summary>
		public void SetAppDepPoint(ABB.Robotics.RobotStudio.Stations.RsTarget ReferenceTarget, double AppDepDistance)
		{
			// Set X in the plateane of object Y and target Z
			// Get Z axis
			m_RefMatrix = new ABB.Robotics.Math.Matrix4(ReferenceTarget.Transform.GlobalMatrix.Translation);
			ABB.Robotics.Math.Vector3 Vector_z = new ABB.Robotics.Math.Vector3(ReferenceTarget.Transform.GlobalMatrix.z);
			Vector_z = Vector_z.Multiply(-1);
			ABB.Robotics.Math.Vector3 Vector_x = new ABB.Robotics.Math.Vector3(ReferenceTarget.ReferenceFrame.GlobalMatrix.x);

			ABB.Robotics.Math.Vector3 Vector_y = Vector_z.Cross( Vector_x );
			Vector_y.Normalize();
			Vector_x = Vector_y.Cross( Vector_z );
			Vector_x.Normalize();

			m_RefMatrix.x = new ABB.Robotics.Math.Vector4(Vector_x,0);
			m_RefMatrix.y = new ABB.Robotics.Math.Vector4(Vector_y,0);
			m_RefMatrix.z = new ABB.Robotics.Math.Vector4(Vector_z,0);
			// Set the target matrix
			m_TargetMatrix = ReferenceTarget.Transform.GlobalMatrix;
			// Set the offset
			ABB.Robotics.Math.Matrix4 Temp = m_RefMatrix.Inverse();
			ABB.Robotics.Math.Matrix4 Temp2 = Temp.Multiply(m_TargetMatrix);
			Temp2.Translation = new ABB.Robotics.Math.Vector3(0,0,AppDepDistance);
			m_TargetMatrix = m_RefMatrix.Multiply(Temp2);
		}
		/// <summary>
		/// Rebuilds the reference from ReferenceTarget as SetAppDepPoint does, but keeps the
		/// target's previous local position. The point therefore follows a moved or reoriented
		/// reference target while taking that target's orientation.
		/// </summary>
		public void ModifyAppDepPoint(ABB.Robotics.RobotStudio.Stations.RsTarget ReferenceTarget)
		{
			// Get old position of target in Ref Matrix
			ABB.Robotics.Math.Matrix4 InverseRef = m_RefMatrix.Inverse();
			// Saved from the old reference before it is replaced; only its translation is reused.
			ABB.Robotics.Math.Matrix4 DepRefInTargetMatrix = InverseRef.Multiply(m_TargetMatrix);
			// Set the ref matrix
			m_RefMatrix = new ABB.Robotics.Math.Matrix4(ReferenceTarget.Transform.GlobalMatrix.Translation);
			ABB.Robotics.Math.Vector3 Vector_z = new ABB.Robotics.Math.Vector3(ReferenceTarget.Transform.GlobalMatrix.z);
			Vector_z = Vector_z.Multiply(-1);
			ABB.Robotics.Math.Vector3 Vector_x = new ABB.Robotics.Math.Vector3(ReferenceTarget.ReferenceFrame.GlobalMatrix.x);
			ABB.Robotics.Math.Vector3 Vector_y = Vector_z.Cross( Vector_x );
			Vector_y.Normalize();
			Vector_x = Vector_y.Cross( Vector_z );
			Vector_x.Normalize();

			m_RefMatrix.x = new ABB.Robotics.Math.Vector4(Vector_x,0);
			m_RefMatrix.y = new ABB.Robotics.Math.Vector4(Vector_y,0);
			m_RefMatrix.z = new ABB.Robotics.Math.Vector4(Vector_z,0);
			
			// Now recreate the Target Matrix with the old offset
			m_TargetMatrix = ReferenceTarget.Transform.GlobalMatrix;
			// Set the offset
			InverseRef = m_RefMatrix.Inverse();
			ABB.Robotics.Math.Matrix4 Temp2 = InverseRef.Multiply(m_TargetMatrix);
			Temp2.Translation = DepRefInTargetMatrix.Translation;
			
			m_TargetMatrix = m_RefMatrix.Multiply(Temp2);
		}
		/// <summary>
		/// Swings the reference, and the target with it, towards PivotTarget. The reference is
		/// first turned about its own z so its x points at the pivot's projection. It is then
		/// turned about the new y by the pivot's angle from z, clamped to [MinAngle, MaxAngle]. A
		/// pivot lying along the reference z changes nothing.
		/// </summary>
		public void PivotToolTowardsPosition(ABB.Robotics.Math.Vector3 PivotTarget, double MinAngle, double MaxAngle)
		{

			// 1) Modify X axis to point toward target
			ABB.Robotics.Math.Vector3 trans = PivotTarget.Subtract(m_RefMatrix.Translation);
			trans.Normalize();
			ABB.Robotics.Math.Vector3 vectorZ = new ABB.Robotics.Math.Vector3(m_RefMatrix.z);
			if (trans.AlmostEquals(vectorZ) || trans.AlmostEquals(-vectorZ))
				return;

			ABB.Robotics.Math.Vector3 vectorY = vectorZ.Cross(trans);
			vectorY.Normalize();
			trans = vectorY.Cross(vectorZ);
			trans.Normalize();
			ABB.Robotics.Math.Matrix4 newMat = new ABB.Robotics.Math.Matrix4(m_RefMatrix.Translation);
			newMat.x = new ABB.Robotics.Math.Vector4(trans,0);
			newMat.y = new ABB.Robotics.Math.Vector4(vectorY,0);
			newMat.z = new ABB.Robotics.Math.Vector4(vectorZ,0);
			// Rotate around Y
			
			ABB.Robotics.Math.Matrix4 RefInv = newMat.Inverse();
			ABB.Robotics.Math.Vector3 LocalTarget = RefInv.MultiplyPoint(PivotTarget);

			// After the first turn the pivot's local y is near 0, so this is its angle from z in
			// the x–z plane. Example: a local position of (1,0,1) gives π/4. Because the MinAngle
			// test runs last, MinAngle wins if it is larger than MaxAngle.
			double rotationAngle = Math.Atan2(LocalTarget.x, LocalTarget.z);

			//Limitation in angle
			if (rotationAngle > MaxAngle)
				rotationAngle = MaxAngle;
			if (rotationAngle < MinAngle)
				rotationAngle = MinAngle;

			// Modify target by the same transformation;
			ABB.Robotics.Math.Matrix4 Temp = RefInv.Multiply(m_TargetMatrix);
			newMat.Rotate(newMat.Translation, new ABB.Robotics.Math.Vector3(newMat.y), rotationAngle);//RefToNew

			m_TargetMatrix = newMat.Multiply(Temp);
			m_RefMatrix = newMat;
		}

        /// <summary>
        /// Rotate RefMatrix around X to be towards Z_Vect
        /// </summary>
        /// <param name="Z_Vect">Vector to point towards</param>
        public void RefMatrix_RotateAround_X_To_Vector(ABB.Robotics.Math.Vector3 Z_Vect, bool ModifyTargetMatrix)
        {
            // Save target in ref matrix
            ABB.Robotics.Math.Matrix4 InvRef = m_RefMatrix.Inverse();
            ABB.Robotics.Math.Matrix4 mat = InvRef.Multiply(m_TargetMatrix);

            // Handle vectors
            ABB.Robotics.Math.Vector3 tempVect = Z_Vect;
            // Keeps the reference x and turns the frame about it so that z is as close as possible
            // to Z_Vect. The new y, held in vectorZ, is Z_Vect cross x, and z is x cross y. A
            // Z_Vect parallel to x returns without change.
            tempVect.Normalize();

            ABB.Robotics.Math.Vector3 vectorX = new ABB.Robotics.Math.Vector3(m_RefMatrix.x);
            ABB.Robotics.Math.Vector3 vectorZ = new ABB.Robotics.Math.Vector3();

            // Ok - check if ok
            if (vectorX.AlmostEquals(tempVect) || vectorX.AlmostEquals(-tempVect))
                return;
            // Calculate
            vectorZ = tempVect.Cross(vectorX);
            vectorZ.Normalize();
            tempVect = vectorX.Cross(vectorZ);
            tempVect.Normalize();

            // Now set the values
            m_RefMatrix.x = new ABB.Robotics.Math.Vector4(vectorX, 0);
            m_RefMatrix.y = new ABB.Robotics.Math.Vector4(vectorZ, 0);
            m_RefMatrix.z = new ABB.Robotics.Math.Vector4(tempVect, 0);

            // Modify target matrix
            if (ModifyTargetMatrix)
            {
                m_TargetMatrix = m_RefMatrix.Multiply(mat);
            }
        }
        /// <summary>
        /// Sets the reference x to Vector and rebuilds y and z so the frame stays orthonormal and
        /// right-handed. Normally y = z × x and then z = x × y, which keeps z as close as possible
        /// to its old direction. If Vector is parallel to the current z, that pair would collapse,
        /// so the current y is used instead: z = x × y, then y = z × x.
        /// </summary>
        public void RefMatrix_SetX(ABB.Robotics.Math.Vector3 Vector, bool ModifyTargetMatrix)
        {
            // Save target in ref matrix
            ABB.Robotics.Math.Matrix4 mat = new ABB.Robotics.Math.Matrix4();
            // The target's local pose is computed only when the target is to follow.
            if (ModifyTargetMatrix)
                mat = m_RefMatrix.Inverse().Multiply(m_TargetMatrix);

            // Handle vectors
            ABB.Robotics.Math.Vector3 vectorX = Vector;
            vectorX.Normalize();

            ABB.Robotics.Math.Vector3 vectorY = new ABB.Robotics.Math.Vector3(m_RefMatrix.y);
            ABB.Robotics.Math.Vector3 vectorZ = new ABB.Robotics.Math.Vector3(m_RefMatrix.z);

            // Ok - check if ok
            if (vectorX.AlmostEquals(vectorZ) || vectorX.AlmostEquals(-vectorZ))
            {
                vectorZ = vectorX.Cross(vectorY);
                vectorZ.Normalize();
                vectorY = vectorZ.Cross(vectorX);
                vectorY.Normalize();
            }
            else
            {
                vectorY = vectorZ.Cross(vectorX);
                vectorY.Normalize();
                vectorZ = vectorX.Cross(vectorY);
                vectorZ.Normalize();
            }

            // Now set the values
            m_RefMatrix.x = new ABB.Robotics.Math.Vector4(vectorX, 0);
            m_RefMatrix.y = new ABB.Robotics.Math.Vector4(vectorY, 0);
            m_RefMatrix.z = new ABB.Robotics.Math.Vector4(vectorZ, 0);

            // Modify target matrix
            if (ModifyTargetMatrix)
            {
                m_TargetMatrix = m_RefMatrix.Multiply(mat);
            }
        }
        /// <summary>
        /// The same scheme for y: normally x = y × z and then z = x × y; when Vector is parallel to
        /// the current z, z = x × y and then x = y × z are built from the current x.
        /// </summary>
        public void RefMatrix_SetY(ABB.Robotics.Math.Vector3 Vector, bool ModifyTargetMatrix)
        {
            // Save target in ref matrix
            ABB.Robotics.Math.Matrix4 mat = new ABB.Robotics.Math.Matrix4();
            if (ModifyTargetMatrix)
                mat = m_RefMatrix.Inverse().Multiply(m_TargetMatrix);

            // Handle vectors
            ABB.Robotics.Math.Vector3 vectorY = Vector;
            vectorY.Normalize();

            ABB.Robotics.Math.Vector3 vectorX = new ABB.Robotics.Math.Vector3(m_RefMatrix.x);
            ABB.Robotics.Math.Vector3 vectorZ = new ABB.Robotics.Math.Vector3(m_RefMatrix.z);

            // Ok - check if ok
            if (vectorY.AlmostEquals(vectorZ) || vectorY.AlmostEquals(-vectorZ))
            {
                vectorZ = vectorX.Cross(vectorY);
                vectorZ.Normalize();
                vectorX = vectorY.Cross(vectorZ);
                vectorX.Normalize();
            }
            else
            {
                vectorX = vectorY.Cross(vectorZ);
                vectorX.Normalize();
                vectorZ = vectorX.Cross(vectorY);
                vectorZ.Normalize();
            }

            // Now set the values
            m_RefMatrix.x = new ABB.Robotics.Math.Vector4(vectorX, 0);
            m_RefMatrix.y = new ABB.Robotics.Math.Vector4(vectorY, 0);
            m_RefMatrix.z = new ABB.Robotics.Math.Vector4(vectorZ, 0);

            // Modify target matrix
            if (ModifyTargetMatrix)
            {
                m_TargetMatrix = m_RefMatrix.Multiply(mat);
            }
        }
        /// <summary>
        /// The same scheme for z: normally y = z × x and then x = y × z; when Vector is parallel to
        /// the current x, x = y × z and then y = z × x are built from the current y.
        /// </summary>
        public void RefMatrix_SetZ(ABB.Robotics.Math.Vector3 Vector, bool ModifyTargetMatrix)
        {
            // Save target in ref matrix
            ABB.Robotics.Math.Matrix4 mat = new ABB.Robotics.Math.Matrix4();
            if (ModifyTargetMatrix)
                mat = m_RefMatrix.Inverse().Multiply(m_TargetMatrix);

            // Handle vectors
            ABB.Robotics.Math.Vector3 vectorZ = Vector;
            vectorZ.Normalize();

            ABB.Robotics.Math.Vector3 vectorX = new ABB.Robotics.Math.Vector3(m_RefMatrix.x);
            ABB.Robotics.Math.Vector3 vectorY = new ABB.Robotics.Math.Vector3(m_RefMatrix.y);

            // Ok - check if ok
            if (vectorZ.AlmostEquals(vectorX) || vectorZ.AlmostEquals(-vectorX))
            {
                vectorX = vectorY.Cross(vectorZ);
                vectorX.Normalize();
                vectorY = vectorZ.Cross(vectorX);
                vectorY.Normalize();
            }
            else
            {
                vectorY = vectorZ.Cross(vectorX);
                vectorY.Normalize();
                vectorX = vectorY.Cross(vectorZ);
                vectorX.Normalize();
            }

            // Now set the values
            m_RefMatrix.x = new ABB.Robotics.Math.Vector4(vectorX, 0);
            m_RefMatrix.y = new ABB.Robotics.Math.Vector4(vectorY, 0);
            m_RefMatrix.z = new ABB.Robotics.Math.Vector4(vectorZ, 0);

            // Modify target matrix
            if (ModifyTargetMatrix)
            {
                m_TargetMatrix = m_RefMatrix.Multiply(mat);
            }
        }
		/// <summary>
		/// Rotates the reference about its own origin in three steps: by Rotation.x around its x
		/// axis, then by Rotation.y around y as it stands after the first turn, then by Rotation.z
		/// around the resulting z. The order matters because each axis is read after the previous
		/// rotation.
		/// </summary>
		public void RefMatrix_RotateXYZ_Local(ABB.Robotics.Math.Vector3 Rotation, bool ModifyTargetMatrix)
		{
			// Save target in ref matrix
			ABB.Robotics.Math.Matrix4 InvRef = m_RefMatrix.Inverse();
			ABB.Robotics.Math.Matrix4 mat = InvRef.Multiply(m_TargetMatrix);
			// Rotate X axis
			ABB.Robotics.Math.Vector3 vector = new ABB.Robotics.Math.Vector3(m_RefMatrix.x);
			m_RefMatrix.Rotate( m_RefMatrix.Translation, vector, Rotation.x); 
			// Rotate Y axis
			vector = new ABB.Robotics.Math.Vector3(m_RefMatrix.y);
			m_RefMatrix.Rotate( m_RefMatrix.Translation, vector, Rotation.y); 
			// Rotate Z axis
			vector = new ABB.Robotics.Math.Vector3(m_RefMatrix.z);
			m_RefMatrix.Rotate( m_RefMatrix.Translation, vector, Rotation.z); 
			// Modify target matrix
			if (ModifyTargetMatrix)
			{
				m_TargetMatrix = m_RefMatrix.Multiply(mat);
			}
		}
		/// <summary>
		/// Replaces the reference. With ModifyTargetMatrix true, the target's pose relative to the
		/// old reference is reapplied to the new one; otherwise the target stays where it is in
		/// world coordinates.
		/// </summary>
		public void RefMatrix_Set(ABB.Robotics.Math.Matrix4 RefMatrix, bool ModifyTargetMatrix)
		{
			// Save target in ref matrix
			ABB.Robotics.Math.Matrix4 InvRef = m_RefMatrix.Inverse();
			ABB.Robotics.Math.Matrix4 mat = InvRef.Multiply(m_TargetMatrix);
			// Now copy matrix
			m_RefMatrix = RefMatrix;
			// Modify target matrix
			if (ModifyTargetMatrix)
			{
				m_TargetMatrix = m_RefMatrix.Multiply(mat);
			}
		}
		/// <summary>
		/// Writes the three axes as given, without normalising or crossing them, and keeps the
		/// translation; the target does not follow.
		/// </summary>
		public void RefMatrix_SetOrient(ABB.Robotics.Math.Vector3 xv, ABB.Robotics.Math.Vector3 yv, ABB.Robotics.Math.Vector3 zv)
		{
			// Now set the values
			m_RefMatrix.x = new ABB.Robotics.Math.Vector4(xv, 0);
			m_RefMatrix.y = new ABB.Robotics.Math.Vector4(yv, 0);
			m_RefMatrix.z = new ABB.Robotics.Math.Vector4(zv, 0);
		}
		/// <summary>
		/// Moves the reference origin to RefMatrixTranslation and keeps its axes; with
		/// ModifyTargetMatrix true the target is translated by the same amount.
		/// </summary>
		public void RefMatrix_SetTranslation(ABB.Robotics.Math.Vector3 RefMatrixTranslation, bool ModifyTargetMatrix)
		{
			if (ModifyTargetMatrix)
			{
				// Save target in ref matrix
				ABB.Robotics.Math.Matrix4 InvRef = m_RefMatrix.Inverse();
				ABB.Robotics.Math.Matrix4 mat = InvRef.Multiply(m_TargetMatrix);
				//Set RefMatrixTranslation
				m_RefMatrix.Translation = RefMatrixTranslation;
				// Modify target matrix
				m_TargetMatrix = m_RefMatrix.Multiply(mat);
			}
			else
			{
				m_RefMatrix.Translation = RefMatrixTranslation;
			}
		}
		/// <summary>
		/// Sets only the z Euler angle of the target as seen from RefFrame, keeping its x and y
		/// Euler angles and its position in that frame.
		/// </summary>
		public void TargetMatrix_SetZ_Of_EulerXYZ(ABB.Robotics.Math.Matrix4 RefFrame, double EulerZ)
		{
			// Get new target matrix in ref
			ABB.Robotics.Math.Matrix4 InvRefFrame = RefFrame.Inverse();
			ABB.Robotics.Math.Matrix4 targetInFrame = InvRefFrame.Multiply(m_TargetMatrix);
			// Set Euler around Z in Frame
			ABB.Robotics.Math.Vector3 eulerAngles = targetInFrame.EulerXYZ; 
			eulerAngles.z = EulerZ; 
			targetInFrame.EulerXYZ = eulerAngles;
			// Now set in official targetMatrix
			m_TargetMatrix = RefFrame.Multiply(targetInFrame);
		}
		/// <summary>
		/// Sets all three Euler angles of the target as seen from RefFrame, keeping its position.
		/// </summary>
		public void TargetMatrix_Set_EulerXYZ(ABB.Robotics.Math.Matrix4 RefFrame, ABB.Robotics.Math.Vector3 Euler)
		{
			// Get new target matrix in ref
			ABB.Robotics.Math.Matrix4 InvRefFrame = RefFrame.Inverse();
			ABB.Robotics.Math.Matrix4 targetInFrame = InvRefFrame.Multiply(m_TargetMatrix);
			// Set Euler angles in Frame
			targetInFrame.EulerXYZ = Euler; 
			// Now set in official targetMatrix
			m_TargetMatrix = RefFrame.Multiply(targetInFrame);
		}
		/// <summary>
		/// The same sequential local rotation as RefMatrix_RotateXYZ_Local, applied to the target
		/// about its own origin; the reference is not changed.
		/// </summary>
		public void TargetMatrix_RotateXYZ_Local(ABB.Robotics.Math.Vector3 Rotation)
		{
			// Rotate X axis
			ABB.Robotics.Math.Vector3 vector = new ABB.Robotics.Math.Vector3(m_TargetMatrix.x);
			m_TargetMatrix.Rotate( m_TargetMatrix.Translation, vector, Rotation.x); 
			// Rotate Y axis
			vector = new ABB.Robotics.Math.Vector3(m_TargetMatrix.y);
			m_TargetMatrix.Rotate( m_TargetMatrix.Translation, vector, Rotation.y); 
			// Rotate Z axis
			vector = new ABB.Robotics.Math.Vector3(m_TargetMatrix.z);
			m_TargetMatrix.Rotate( m_TargetMatrix.Translation, vector, Rotation.z); 
		}
		/// <summary>
		/// Keeps the target z and turns the target about it so that x points along the part of
		/// X_Vect perpendicular to z; a vector parallel to z leaves the target unchanged.
		/// </summary>
		public void TargetMatrix_RotateAround_Z_To_Vector(ABB.Robotics.Math.Vector3 X_Vect)
		{
			// Handle vectors
			ABB.Robotics.Math.Vector3 tempVect = X_Vect;
			tempVect.Normalize();

			ABB.Robotics.Math.Vector3 vectorZ = new ABB.Robotics.Math.Vector3(m_TargetMatrix.z);
			ABB.Robotics.Math.Vector3 vectorY = new ABB.Robotics.Math.Vector3();

			// Ok - check if ok
			if (vectorZ.AlmostEquals(tempVect) || vectorZ.AlmostEquals(-tempVect))
				return;
			// Calculate
			vectorY = vectorZ.Cross(tempVect);
			vectorY.Normalize();
			tempVect = vectorY.Cross(vectorZ);
			tempVect.Normalize();

			// Now set the values
			m_TargetMatrix.x = new ABB.Robotics.Math.Vector4(tempVect, 0);
			m_TargetMatrix.y = new ABB.Robotics.Math.Vector4(vectorY, 0);
			m_TargetMatrix.z = new ABB.Robotics.Math.Vector4(vectorZ, 0);
		}
		
		

		/// <summary>
		/// Works like TargetMatrix_RotateAround_Z_To_Vector, using the direction from the target
		/// origin to Point; a point on the target's z line leaves it unchanged.
		/// </summary>
		public void TargetMatrix_RotateAround_Z_Towards_Point(ABB.Robotics.Math.Vector3 Point)
		{
			// Handle vectors
			ABB.Robotics.Math.Vector3 tempVect = Point.Subtract(m_TargetMatrix.Translation);
			tempVect.Normalize();

			ABB.Robotics.Math.Vector3 vectorZ = new ABB.Robotics.Math.Vector3(m_TargetMatrix.z);
			ABB.Robotics.Math.Vector3 vectorY = new ABB.Robotics.Math.Vector3();

			// Ok - check if ok
			if (vectorZ.AlmostEquals(tempVect) || vectorZ.AlmostEquals(-tempVect))
				return;
			// Calculate
			vectorY = vectorZ.Cross(tempVect);
			vectorY.Normalize();
			tempVect = vectorY.Cross(vectorZ);
			tempVect.Normalize();

			// Now set the values
			m_TargetMatrix.x = new ABB.Robotics.Math.Vector4(tempVect, 0);
			m_TargetMatrix.y = new ABB.Robotics.Math.Vector4(vectorY, 0);
			m_TargetMatrix.z = new ABB.Robotics.Math.Vector4(vectorZ, 0);


		}
		/// <summary>
		/// Moves the reference origin to SearchPoint and its x to SearchVector, leaving the target
		/// behind, then builds the search target relative to that reference.
		/// </summary>
		public void SetAsNormalSearchPoint(ABB.Robotics.Math.Vector3 SearchPoint, ABB.Robotics.Math.Vector3 SearchVector, ABB.Robotics.Math.Vector3 GasCupData, double ClearDistance, double WireDiameter, bool WireSearch)
		{
			// First set Ref matrix position and Vector.x
			m_RefMatrix.Translation = SearchPoint;
			RefMatrix_SetX(SearchVector, false);
			SetAsNormalSearchPoint(GasCupData, ClearDistance, WireDiameter, WireSearch);

		}
		/// <summary>
		/// Places the target for a search so that the wire tip or the gas cup rim clears the
		/// reference point by ClearDistance. The target is first put at a base location in the
		/// reference with zero angles and tilted about the reference y by CalcRotAngle. It is then
		/// turned about its own z so its x matches the target's previous x direction.
		/// </summary>
		public void SetAsNormalSearchPoint(ABB.Robotics.Math.Vector3 GasCupData, double ClearDistance, double WireDiameter, bool WireSearch)
		{
			double WireRadius = WireDiameter / 2.0;
			// Both values are read before the target is replaced: the target's x direction is
			// restored at the end, and the rotation axis must be the reference y.
			ABB.Robotics.Math.Vector3 Vector_far=new ABB.Robotics.Math.Vector3(m_TargetMatrix.x);
			ABB.Robotics.Math.Vector3 Vector_y=new ABB.Robotics.Math.Vector3(m_RefMatrix.y);

			double RotAngle = CalcRotAngle(GasCupData, ClearDistance, WireRadius, WireSearch);

			// Calc distance and approach direction
			if (WireSearch)
			{
				// Set Target Local Transform to point to the tip of the wire colliding with the gas cup, and rotate it around Y local
				SetTargetLocationInRefFrame(new ABB.Robotics.Math.Vector3(WireRadius, 0, 0), 0, 0, 0);
				m_TargetMatrix.Rotate(m_TargetMatrix.Translation, Vector_y, RotAngle);
			}
			else
			{
				// Set Target Local Transform to point to the tip of the gascup, and rotate it around Y local and ref point
				double PlaneDistance = Math.Sqrt(GasCupData.x * GasCupData.x + GasCupData.y * GasCupData.y);
				SetTargetLocationInRefFrame(new ABB.Robotics.Math.Vector3(PlaneDistance, 0, -GasCupData.z), 0, 0, 0);
				// Here the rotation centre is the reference origin, so the target swings around
				// the search point instead of turning in place.
				m_TargetMatrix.Rotate(m_RefMatrix.Translation, Vector_y, RotAngle);
			}
			// Keeps the tool axis produced by the tilt and turns the target about it, back towards
			// its earlier x direction.
			TargetMatrix_RotateAround_Z_To_Vector(Vector_far);
		}
		/// <summary>
		/// Computes the tilt angle. InitAngle is the gas cup point's angle from the local z axis,
		/// and Beta = atan(e/√(d² − e²)) = asin(e/d) is the extra angle that gives clearance e at
		/// distance d. Wire search adds Beta and gas cup search subtracts it. Example: gas cup
		/// (8,0,15), ClearDistance 3, wire radius 0.6, wire search gives plane 8, d 17, InitAngle ≈
		/// 0.490, e 2.4, height ≈ 16.83, Beta ≈ 0.142 and a result of ≈ 0.632 rad.
		/// </summary>
		private double CalcRotAngle(ABB.Robotics.Math.Vector3 GasCupData, double ClearDistance, double WireRadius, bool WireSearch)
		{
			// Calc distance and approach direction
			double PlaneDistance = Math.Sqrt(GasCupData.x * GasCupData.x + GasCupData.y * GasCupData.y);
			// A GasCupData.z of 0 makes the division give infinity in double arithmetic, so the
			// angle is π/2 for a positive plane distance.
			double InitAngle = Math.Atan(PlaneDistance / GasCupData.z);
			double ZDistance = Math.Sqrt(GasCupData.z * GasCupData.z + PlaneDistance * PlaneDistance);
			if (WireSearch)
			{
				// Approach from below, omega is ClearDistance-Radius of wire
				double ExtClearDistance = ClearDistance - WireRadius;
				// The cap keeps e no larger than GasCupData.z (or the plane distance in the other
				// branch), and both are at most d, so the square root stays real for non-negative
				// e.
				if (ExtClearDistance> GasCupData.z)
					ExtClearDistance = GasCupData.z;
				double height = Math.Sqrt(ZDistance * ZDistance - ExtClearDistance * ExtClearDistance);
				double Beta = Math.Atan(ExtClearDistance / height);
				return InitAngle + Beta;
			}
			else
			{
				// Approach from above, omega is ClearDistance+Radius of wire
				double ExtClearDistance = ClearDistance + WireRadius;
				if (ExtClearDistance> PlaneDistance)
					ExtClearDistance = PlaneDistance;
				double height = Math.Sqrt(ZDistance * ZDistance - ExtClearDistance * ExtClearDistance);
				double Beta = Math.Atan(ExtClearDistance / height);
				return InitAngle - Beta;
			}
		}
		public void SetTargetMatrixTranslation(ABB.Robotics.Math.Vector3 Translation)
		{
			m_TargetMatrix.Translation = Translation;
		}
		/// <summary>
		/// Works in the reference frame: the target is expressed there, its translation is replaced
		/// or added to, and the result is mapped back, so the orientation and the reference are
		/// unchanged. Example: a local position of (10,0,5) with Offset (0,2,0) and AddRelative
		/// true gives (10,2,5).
		/// </summary>
		private void SetTargetOffset(ABB.Robotics.Math.Vector3 Offset, bool AddRelative)
		{
			ABB.Robotics.Math.Vector3 TranState;
			ABB.Robotics.Math.Matrix4 InvRef = m_RefMatrix.Inverse();
			ABB.Robotics.Math.Matrix4 BufferedMatrix = InvRef.Multiply(m_TargetMatrix);

			if (AddRelative)
			{
				TranState = BufferedMatrix.Translation;
				TranState = TranState.Add(Offset);
				BufferedMatrix.Translation = TranState;
			}
			else
			{
				BufferedMatrix.Translation = Offset;
			}

			m_TargetMatrix = m_RefMatrix.Multiply(BufferedMatrix);
		}
		/// <summary>
		/// The target's position in reference coordinates; the Offset property returns this.
		/// </summary>
		private ABB.Robotics.Math.Vector3 TargetMatrixOffset()
		{
			ABB.Robotics.Math.Matrix4 InvRef = m_RefMatrix.Inverse();
			ABB.Robotics.Math.Matrix4 BufferedMatrix = InvRef.Multiply(m_TargetMatrix);
			return BufferedMatrix.Translation;
		}

		/// <summary>
		/// The spin of targetMat about its reversed z axis, measured in refMat, using the same
		/// flipped-axis convention as TargetMatrixAngleXYS.
		/// </summary>
		public double SpinAngleToRCS(ABB.Robotics.Math.Matrix4 refMat, ABB.Robotics.Math.Matrix4 targetMat)   // Using current unit matrix
		{
			ABB.Robotics.Math.Matrix4 RCSMat = (refMat.Inverse() * targetMat);
			RCSMat.y = Reverse(RCSMat.y);
			RCSMat.z = Reverse(RCSMat.z);

			return SpinAngle(ref RCSMat);
		}

		/// <summary>
		/// Decodes the target's local orientation into (first tilt, second tilt, spin). y and z are
		/// negated first, so a target whose tool z points opposite the reference z reads as zero
		/// tilt. The first component is −atan2(y, z) of that flipped z, and the second is atan(x /
		/// √(y² + z²)). Example: a flipped z of (0,0,1) gives (0, 0, spin).
		/// </summary>
		private ABB.Robotics.Math.Vector3 TargetMatrixAngleXYS()
		{
			ABB.Robotics.Math.Matrix4 InvRef = m_RefMatrix.Inverse();
			ABB.Robotics.Math.Matrix4 BufferedMatrix = InvRef.Multiply(m_TargetMatrix);

			BufferedMatrix.y = Reverse(BufferedMatrix.y);
			BufferedMatrix.z = Reverse(BufferedMatrix.z);

			double spin = SpinAngle(ref BufferedMatrix);
			ABB.Robotics.Math.Vector3 tempV = new ABB.Robotics.Math.Vector3(BufferedMatrix.z);
			double Ry = -Math.Atan2(tempV.y, tempV.z);
			double distance = Math.Sqrt(tempV.y * tempV.y + tempV.z * tempV.z );
			double Rx = Math.Atan(tempV.x / distance);
			
			ABB.Robotics.Math.Vector3 ResultVector = new ABB.Robotics.Math.Vector3(Ry, Rx, spin);

			return ResultVector;
		}

		/// <summary>
		/// Computes the spin about mat's z axis. A base frame is built with that z and with x as
		/// the part of (1,0,0) perpendicular to it, and the angle of mat's x in that base frame is
		/// returned, from −π to π. Matrix_from_Trans_XYS builds its base frame the same way, so
		/// spins round-trip.
		/// </summary>
		private double SpinAngle(ref ABB.Robotics.Math.Matrix4 mat)
		{
			ABB.Robotics.Math.Vector3 tempVector = new ABB.Robotics.Math.Vector3(mat.z);
			ABB.Robotics.Math.Vector3 XVector = new ABB.Robotics.Math.Vector3(1, 0, 0);
			// Near ±x the seed (1,0,0) is almost parallel to z and the cross product would
			// collapse, so it is nudged by ∓0.001 in z; Matrix_from_Trans_XYS applies the same
			// nudge, so both agree.
			if (tempVector.x > 0.999)
				XVector.z = -0.001;
			else if (tempVector.x < -0.999)
				XVector.z = 0.001;
			XVector.Normalize();
			ABB.Robotics.Math.Vector3 NyVector = tempVector.Cross(XVector);
			NyVector.Normalize();
			XVector = NyVector.Cross(tempVector);
			XVector.Normalize();

			ABB.Robotics.Math.Matrix4 NewMat = new ABB.Robotics.Math.Matrix4(new ABB.Robotics.Math.Vector3());
			NewMat.x = new ABB.Robotics.Math.Vector4(XVector,0);
			NewMat.y = new ABB.Robotics.Math.Vector4(NyVector,0);
			NewMat.z = new ABB.Robotics.Math.Vector4(tempVector,0);

			// Inverted in place, so from here on NewMat is the inverse of the base frame.
			NewMat.Invert();
			ABB.Robotics.Math.Matrix4 LocalGlob = NewMat.Multiply(mat);

			ABB.Robotics.Math.Vector3 vx = new ABB.Robotics.Math.Vector3(LocalGlob.x);
			return  Math.Atan2(vx.y, vx.x);
		}
		/// <summary>
		/// Keeps the target's position in the reference and replaces its local orientation with one
		/// rebuilt from the tilt pair and the spin.
		/// </summary>
		private void SetTargetAngleXYS(ABB.Robotics.Math.Vector3 XYZ)
		{
			ABB.Robotics.Math.Matrix4 InvRef = m_RefMatrix.Inverse();
			ABB.Robotics.Math.Matrix4 BufferedGlobMatrix = InvRef.Multiply(m_TargetMatrix);
			ABB.Robotics.Math.Matrix4 NewMatrixLoc = Matrix_from_Trans_XYS(BufferedGlobMatrix.Translation, XYZ);

	
			m_TargetMatrix = m_RefMatrix.Multiply(NewMatrixLoc);
		}
		/// <summary>
		/// Builds a local frame at translation from a tilt pair and a spin. The tool direction is
		/// (tan XYZ.y, −sin XYZ.x, cos XYZ.x), normalised, and a base frame is made around it. A
		/// turn of XYZ.z about its z is applied, and y and z are negated to match the convention
		/// TargetMatrixAngleXYS reads. Example: XYZ.x 0 and XYZ.y π/4 give the direction
		/// (1,0,1)/√2, which reads back as 0 and atan(1/1) = π/4.
		/// </summary>
		private ABB.Robotics.Math.Matrix4 Matrix_from_Trans_XYS(ABB.Robotics.Math.Vector3 translation, ABB.Robotics.Math.Vector3 XYZ)
		{
			ABB.Robotics.Math.Vector3 tempVector = new ABB.Robotics.Math.Vector3();

			tempVector.x = Math.Tan(XYZ.y);
			tempVector.y = -Math.Sin(XYZ.x);
			tempVector.z = Math.Cos(XYZ.x);
			tempVector.Normalize();

			ABB.Robotics.Math.Vector3 Vector_x;
			if (tempVector.x > 0.999)
				Vector_x = new ABB.Robotics.Math.Vector3(1, 0,-0.001);
			else if (tempVector.x < -0.999)
				Vector_x = new ABB.Robotics.Math.Vector3(1, 0, 0.001);
			else
				Vector_x = new ABB.Robotics.Math.Vector3(1, 0, 0);
			Vector_x.Normalize();

			ABB.Robotics.Math.Vector3 Vector_y = tempVector.Cross(Vector_x);
			Vector_y.Normalize();
			Vector_x = Vector_y.Cross(tempVector);
			Vector_x.Normalize();

			ABB.Robotics.Math.Matrix4 NewMat = new ABB.Robotics.Math.Matrix4();
			NewMat.x = new ABB.Robotics.Math.Vector4(Vector_x,0);
			NewMat.y = new ABB.Robotics.Math.Vector4(Vector_y,0);
			NewMat.z = new ABB.Robotics.Math.Vector4(tempVector,0);

			// Builds the spin matrix: x at angle XYZ.z in the base x–y plane, z as (0,0,1), and y
			// = z × x. Example: a spin of π/2 gives x (0,1,0) and y (−1,0,0).
			Vector_x.x = Math.Cos(XYZ.z); 
			Vector_x.y = Math.Sin(XYZ.z); 
			Vector_x.z = 0; 
			Vector_x.Normalize();

			tempVector = new ABB.Robotics.Math.Vector3(0,0,1);
			Vector_y = tempVector.Cross(Vector_x);
			Vector_y.Normalize();

			ABB.Robotics.Math.Matrix4 XYZMat = new ABB.Robotics.Math.Matrix4();
			XYZMat.x = new ABB.Robotics.Math.Vector4(Vector_x,0);
			XYZMat.y = new ABB.Robotics.Math.Vector4(Vector_y,0);
			XYZMat.z = new ABB.Robotics.Math.Vector4(tempVector,0);
			
			ABB.Robotics.Math.Matrix4 Newdata = NewMat.Multiply(XYZMat);

			ABB.Robotics.Math.Matrix4 ResultMatrix = new ABB.Robotics.Math.Matrix4(translation);
			ResultMatrix.x = Newdata.x;
			ResultMatrix.y = Reverse(Newdata.y);
			ResultMatrix.z = Reverse(Newdata.z);

			return ResultMatrix;
		}
		/// <summary>
		/// Negates the direction part of a 4-vector and keeps w, so an axis flips without its
		/// homogeneous component changing.
		/// </summary>
		private ABB.Robotics.Math.Vector4 Reverse(ABB.Robotics.Math.Vector4 v)
		{
			return new ABB.Robotics.Math.Vector4( 0 - v.x,  0 - v.y,  0 - v.z, v.w);
		}


		/// <summary>
		/// The reference frame in world coordinates; most target edits are made relative to it.
		/// </summary>
		private ABB.Robotics.Math.Matrix4 m_RefMatrix = new ABB.Robotics.Math.Matrix4(new ABB.Robotics.Math.Vector3());
		/// <summary>
		/// The target frame in world coordinates, which UpdateTarget writes back as the target's
		/// transform.
		/// </summary>
		private ABB.Robotics.Math.Matrix4 m_TargetMatrix = new ABB.Robotics.Math.Matrix4(new ABB.Robotics.Math.Vector3());
	}
}
