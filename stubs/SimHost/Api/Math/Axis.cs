// Stand-in for the simulation host's axis selector (math namespace).
namespace ABB.Robotics.Math
{
    /// <summary>Selects a frame axis: X/x/Vx the first column, Y/y/Vy the second, Z/z/AZ/Vz the third.</summary>
    public enum Axis
    {
        X,
        Y,
        Z,
        AZ,
        x,
        y,
        z,
        Vx,
        Vy,
        Vz,
    }
}
