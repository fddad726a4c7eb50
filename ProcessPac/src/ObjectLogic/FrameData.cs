/*
 * Builds and stores orientation frames for path targets. Each Frames entry keeps a target pose
 * plus poses facing along the incoming and outgoing path segments, built from a point, its
 * neighbours and a surface normal. PositionData is an indexed list of these entries, and its
 * FrameBefore and FrameAfter methods return a stored pose shifted along its own x axis. Every
 * private builder makes x from path points, takes y as the normal crossed with x, then recomputes
 * z as x crossed with y so the three axes are perpendicular.
 */
using System;
using System.Collections;
using ABB.Robotics.Math;

namespace ProcessPac.ObjectLogic
{
    public class PositionData
	{
		/// <summary>
		/// Matches the int CalcMethod of the Frames constructor that takes one neighbour: 0 builds
		/// x toward the given point, and 1 builds x from it.
		/// </summary>
		public enum eCalcMethod
		{
			FirstSegment = 0,
			LastSegment
		};

		/// <summary>
		/// Untyped storage: the indexer and accessors cast entries to Frames, so only Frames should
		/// be added.
		/// </summary>
		private ArrayList DataArray = new ArrayList();

        public Frames this[ int index ]
		{
			set
			{
				DataArray[ index ] = value;
			}
			get
			{
				Frames temp = (Frames)DataArray[ index ];
				return temp;
			}
		}

        public Matrix4 FrameBefore( int index, double OffsetX )
        {
            // Offsets along the entry's own x axis. With x = (1,0,0) and OffsetX = 5, Translate is
            // given (5,0,0), and a negative offset moves backwards. An index out of range throws
            // from ArrayList.
            Matrix4 temp = ((Frames)DataArray[ index ]).FrameBefore;

            Vector3 VOffset = new Vector3( temp.x );
            temp.Translate( VOffset.Multiply( OffsetX ) );
            return temp;
        }

        public Matrix4 FrameAfter( int index, double OffsetX )
        {
            // Same offset as FrameBefore, but applied to the after-pose.
            Matrix4 temp = ((Frames)DataArray[ index ]).FrameAfter;

            Vector3 VOffset = new Vector3( temp.x );
            temp.Translate( VOffset.Multiply( OffsetX ) );
            return temp;
        }

        public void Add( Frames Positions )
        {
            DataArray.Add( Positions );
        }

        public void RemoveAt( int index )
        {
            DataArray.RemoveAt( index );
        }

		public void InsertAt( int index, Frames Positions )
		{
			DataArray.Insert( index, Positions );
		}

		public int Count
		{
			get { return DataArray.Count; }
		}

		public void Clear()
		{
            DataArray.Clear();
		}
	}

	/// <summary>
	///A frame definition, to be used in RAPID  
	/// </summary>
	public class Frames
    {
        /// <summary>
        /// Pose whose x axis follows the segment arriving at the target.
        /// </summary>
        public Matrix4 FrameBefore;
        public Matrix4 Frame;
        /// <summary>
        /// Pose whose x axis follows the segment leaving the target.
        /// </summary>
        public Matrix4 FrameAfter;
        public int InstructionType;
        public int MotionType;
        public bool IsCircTarget;

        public Frames()
	    {
            FrameBefore = new Matrix4();
            Frame = new Matrix4();
            FrameAfter = new Matrix4();
            InstructionType = 0x0040;
            MotionType = 0x0001;
            IsCircTarget = false;
	    }
	
	    /// <summary>
	    /// All three poses take the same given frame.
	    /// </summary>
	    public Frames( Matrix4 Frame, int InstructionType, int MotionType, bool IsCircTarget )
	    {
		    this.InstructionType = InstructionType;
		    this.MotionType = MotionType;
		    this.IsCircTarget = IsCircTarget;
            this.FrameBefore = Frame;
            this.Frame = Frame;
            this.FrameAfter = Frame;
	    }

        public Frames( Vector3 Trans, Vector3 PosBefore, Vector3 PosAfter, Vector3 zv, int InstructionType, int MotionType, bool IsCircTarget )
	    {
		    this.InstructionType = InstructionType;
		    this.MotionType = MotionType;
		    this.IsCircTarget = IsCircTarget;
            // The before-pose points x from PosBefore to Trans, the after-pose from Trans to
            // PosAfter, and Frame takes the direction between them.
            FrameBefore = RefFrameNegX( Trans, PosBefore, zv );
            Frame = RefFrameFrame( Trans, PosBefore, PosAfter, zv );
            FrameAfter = RefFramePosX( Trans, PosAfter, zv );
	    }
	
	    public Frames( Vector3 Trans, Vector3 PosX, Vector3 zv, int CalcMethod, int InstructionType, int MotionType, bool IsCircTarget )
	    {
		    this.InstructionType = InstructionType;
		    this.MotionType = MotionType;
		    this.IsCircTarget = IsCircTarget;
		
		    // Unrecognised values fall back to the FirstSegment case. The single pose is then
		    // shared by all three fields.
		    switch ( CalcMethod )
		    {
			    case 0:
					FrameBefore = RefFramePosX( Trans, PosX, zv );
				    break;
			    case 1:
					FrameBefore = RefFrameNegX( Trans, PosX, zv );
				    break;
			    default:
					FrameBefore = RefFramePosX( Trans, PosX, zv );
				    break;
		    }
		    Frame = FrameBefore;
		    FrameAfter = FrameBefore;
	    }

        private static Matrix4 RefFrameFrame( Vector3 Trans, Vector3 NegX, Vector3 PosX, Vector3 zv )
	    {
		    // x is the bisector of the outgoing and incoming unit directions: incoming (1,0,0) and
		    // outgoing (0,1,0) sum to (1,1,0), which normalises to about (0.707,0.707,0).
		    Vector3 xv = PosX - Trans;
		    xv.Normalize();
		
		    Vector3 xm = Trans - NegX;
		    xm.Normalize();
		
		    Vector3 xvec = xv + xm;
		    // A full reversal makes the sum zero, so the outgoing direction is used instead.
		    if ( xvec.AlmostEquals( new Vector3( 0, 0, 0 ) ) )
		    {
			    xvec = xv;
		    }
		    xvec.Normalize();
		
		    Vector3 zvec = zv;
		    zvec.Normalize();

            // With normal (0,0,1) and x = (1,0,0), y becomes (0,1,0) and z is recomputed as
            // (0,0,1).
            Vector3 yvec = zvec.Cross( xvec );
		    // A normal parallel to x gives a near-zero y. This is only logged, and the frame is
		    // still built.
		    if ( yvec.Length() < 0.00000001 )
		    {
                MainClass.OutputLog( global::ABB.Robotics.RobotStudio.LogMessageSeverity.Error, ResManager.GetString( "OUTPUT_TARGET_MATH_ERROR" ) + ": ", ResManager.GetString( "OUTPUT_FaceNormalParallelToPath" ) );
		    }
		    yvec.Normalize();
		
		    // Recomputing z from x and y replaces the supplied normal with one exactly
		    // perpendicular to x, keeping the axes orthonormal and right-handed.
		    zvec = xvec.Cross( yvec );
		    zvec.Normalize();
		
            return new Matrix4( Trans ) { x = new Vector4( xvec, 0 ), y = new Vector4( yvec, 0 ), z = new Vector4( zvec, 0 ) };
	    }

        private static Matrix4 RefFramePosX( Vector3 Trans, Vector3 PosX, Vector3 zv )
	    {
		    // x points from the target toward the next point.
		    Vector3 xvec = PosX - Trans;
		    xvec.Normalize();
		
		    Vector3 zvec = zv;
		    zvec.Normalize();
		
		    Vector3 yvec = zvec.Cross( xvec );
		    if ( yvec.Length() < 0.00000001 )
		    {
                MainClass.OutputLog( global::ABB.Robotics.RobotStudio.LogMessageSeverity.Error, ResManager.GetString( "OUTPUT_TARGET_MATH_ERROR" ) + ": ", ResManager.GetString( "OUTPUT_FaceNormalParallelToPath" ) );
		    }
		    yvec.Normalize();
		
		    zvec = xvec.Cross( yvec );
		    zvec.Normalize();
		
            return new Matrix4( Trans ) { x = new Vector4( xvec, 0 ), y = new Vector4( yvec, 0 ), z = new Vector4( zvec, 0 ) };
	    }

        private static Matrix4 RefFrameNegX( Vector3 Trans, Vector3 NegX, Vector3 zv )
	    {
		    // x points from the previous point toward the target, so it keeps the direction of
		    // travel.
		    Vector3 xvec = Trans - NegX;
		    xvec.Normalize();
		
		    Vector3 zvec = zv;
		    zvec.Normalize();
		
		    Vector3 yvec = zvec.Cross( xvec );
		
            if ( yvec.Length() < 0.00000001 )
		    {
                MainClass.OutputLog( global::ABB.Robotics.RobotStudio.LogMessageSeverity.Error, ResManager.GetString( "OUTPUT_TARGET_MATH_ERROR" ) + ": ", ResManager.GetString( "OUTPUT_FaceNormalParallelToPath" ) );
		    }
		    yvec.Normalize();
		    zvec = xvec.Cross( yvec );
		    zvec.Normalize();
            return new Matrix4( Trans ) { x = new Vector4( xvec, 0 ), y = new Vector4( yvec, 0 ), z = new Vector4( zvec, 0 ) };
            }
	}
}
