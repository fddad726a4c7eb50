/*
 * Round trips of Matrix4 between the matrix, its inverse, Euler angles and a quaternion, and the
 * circle fitted through three points. Each result is checked with AlmostEquals or to a fixed
 * number of decimals.
 */
using ABB.Robotics.Math;
using Xunit;

namespace Tests.Motion
{
    public class MathTests
    {
        [Fact]
        public void InverseEulerQuaternionRoundTrip()
        {
            var m = new Matrix4(new Vector3(0.3, -0.2, 1.1), new Vector3(0.4, -1.2, 2.5));
            Assert.True(m.Multiply(m.Inverse()).AlmostEquals(Matrix4.Identity));
            Assert.True(new Vector3(0.4, -1.2, 2.5).AlmostEquals(m.EulerZYX));

            var q = new Matrix4(m.Translation, m.Quaternion);
            Assert.True(q.AlmostEquals(m));

            var e = new Matrix4();
            e.EulerXYZ = new Vector3(0.1, 0.7, -2.0);
            Assert.True(new Vector3(0.1, 0.7, -2.0).AlmostEquals(e.EulerXYZ));
            Assert.True(e.IsRigid());
        }

        [Fact]
        public void ThreePointCircle()
        {
            double r = 0;
            Vector3 c = new Vector3(), n = new Vector3();
            // All three points lie in the plane z = 5 at distance 2 from (1, 1, 5); for example
            // (3, 1, 5) minus (1, 1, 5) is (2, 0, 0).
            Assert.True(MathFunctions.ThreePointCircle(new Vector3(3, 1, 5), new Vector3(1, 3, 5), new Vector3(-1, 1, 5), ref r, ref c, ref n));
            Assert.Equal(2, r, 9);
            Assert.True(c.AlmostEquals(new Vector3(1, 1, 5)));
            Assert.True(n.AlmostEquals(Vector3.ZVector));

            // Collinear points define no circle, so the call returns false.
            Assert.False(MathFunctions.ThreePointCircle(new Vector3(0, 0, 0), new Vector3(1, 1, 1), new Vector3(2, 2, 2), ref r, ref c, ref n));
        }
    }
}
