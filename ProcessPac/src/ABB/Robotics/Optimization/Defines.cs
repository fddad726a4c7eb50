/*
 * Enumerations of optimization types, rotation axis choices and geometry process types, used by
 * member name.
 */
namespace ABB.Robotics.Optimization
{
	public enum OptimizationType
	{	NONE,
		TO,
		TT,
		TS,
    }

	public enum RotationAxisType
	{	Z,
		NormalX,
		NormalY,
		UserZ,
		UserX,
		UserY,
    }
    
    // Geometry related
    public enum ProcessType
	{	NONE,
		Shape2D,
		Path3D,
    }
}
