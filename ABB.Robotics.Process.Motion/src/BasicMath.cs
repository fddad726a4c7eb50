/*
 * Converts robot poses between three flat-array forms and measures differences between them. The
 * forms are a 16-element row-major 4x4 homogeneous transform with translation at indices 3, 7 and
 * 11; a 7-element point quaternion [x, y, z, w, qx, qy, qz]; and a 6-element point with roll,
 * pitch and yaw in degrees. Composite conversions chain the primitive ones: RPY to transform goes
 * through the quaternion, and transform to RPY goes through the quaternion too. Array results come
 * back through ref parameters that are replaced by newly allocated arrays, so callers may pass
 * null; the one exception is CalibXFormMultiply's derivative output, which is added into.
 */
using System;
using System.Linq;
using ABB.Robotics.Math;

namespace ABB.Robotics.Process.Motion
{
    using Math = System.Math;

    class BasicMath
    {
        /// <summary>
        /// Template transforms in the row-major layout used here. They are public mutable static
        /// arrays shared by all callers, so code that needs a transform it can change should copy
        /// them or use XFormMakeIdentity.
        /// </summary>
        public static double[] XFormIdentity = { 1, 0, 0, 0,
                                   0, 1, 0, 0,
                                   0, 0, 1, 0,
                                   0, 0, 0, 1};
        public static double[] XFormZero = new double[16];

        /// <summary>
        /// The tolerance applies to the norm, not the squared norm. Example: (0.5, 0.5, 0.5, 0.5)
        /// has norm exactly 1 and passes, and (1, 0.01, 0, 0) has norm about 1.00005 and also
        /// passes.
        /// </summary>
        public static bool QuaternionValidation(double q1, double q2, double q3, double q4)
        {
            // q1 and q2, q3, q4 are supposed to be the form of [cos(theta/2), sin(theta/2)*n]
            // so the formula sqrt(q1*q1 + q2*q2 + q3*q3 + q4*q4) has to be 1.0
            // if the absolute difference from 1.0 is greater than 0.0001, it means quaternion is not well formed.
            if (Math.Abs(Math.Sqrt(q1 * q1 + q2 * q2 + q3 * q3 + q4 * q4) - 1.0) > 0.0001)
                return false;
            else
                return true;
        }
		
		/// <summary>
		/// Euclidean distance between the four quaternion components (indices 3 to 6) of two
		/// 7-element points; positions are ignored. Components are compared directly, so (1, 0, 0,
		/// 0) against (0, 0, 0, 1) gives sqrt(2).
		/// </summary>
		public static double ErrorOrientation(double[] inPointQuaternion1, double[] inPointQuaternion2)
		{
			double d1,d2,d3,d4;
			d1=inPointQuaternion1[3]-inPointQuaternion2[3];
			d2=inPointQuaternion1[4]-inPointQuaternion2[4];
			d3=inPointQuaternion1[5]-inPointQuaternion2[5];
			d4=inPointQuaternion1[6]-inPointQuaternion2[6];
			return Math.Sqrt(d1*d1+d2*d2+d3*d3+d4*d4);
		}
		
		/// <summary>
		/// Euclidean distance between the positions (indices 0 to 2); orientation is ignored.
		/// Example: (0, 0, 0) and (3, 4, 0) give 5.
		/// </summary>
		public static double ErrorPosition(double[] inPointQuaternion1, double[] inPointQuaternion2)
		{
			double d1,d2,d3;
			d1=inPointQuaternion1[0]-inPointQuaternion2[0];
			d2=inPointQuaternion1[1]-inPointQuaternion2[1];
			d3=inPointQuaternion1[2]-inPointQuaternion2[2];
			return Math.Sqrt(d1*d1+d2*d2+d3*d3);
		}
		
        /// <summary>
        /// Inverts a rigid transform without general matrix inversion: the rotation block R becomes
        /// its transpose and the translation t becomes -R^T t. This is the inverse only when the
        /// 3x3 block is orthonormal; a scaled or sheared input gives a matrix that is not the
        /// inverse.
        /// </summary>
        public static void XFormInverse(double[] inXForm, ref double[] outXForm)
        {
            double[] matrix33 = new double[9];
            double[] vector3 = new double[3];
            double[] minus1 = new double[9];
            double[] inv_v3 = new double[3];

            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    matrix33[3 * i + j] = inXForm[i * 4 + j];

            for (int i = 0; i < 3; i++)
                vector3[i] = inXForm[i * 4 + 3];

            //calculate invesers

            MatrixTranspose(matrix33, 3, 3, ref minus1);
            // minus1 holds R^T in its first nine entries, since MatrixTranspose returns a
            // 16-element array. Multiplying it by the 3x1 translation gives R^T t, which is
            // negated below.
            MatrixMultiply(minus1, 3, 3, vector3, 1, ref inv_v3);

            //Form output arrays/values
            for (int i = 0; i < 3; i++)
                inv_v3[i] = -inv_v3[i];

            outXForm = new double[16];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    outXForm[i * 4 + j] = minus1[3 * i + j];
            for (int i = 0; i < 3; i++)
                outXForm[i * 4 + 3] = inv_v3[i];
            // The bottom row is set to 0 0 0 1 whatever the input's bottom row holds.
            for (int i = 0; i < 3; i++)
                outXForm[12 + i] = 0.0;
            outXForm[15] = 1;

        }

        /// <summary>
        /// Copies the translation and converts the rotation block to a quaternion [w, x, y, z] in
        /// slots 3 to 6. The qq names read the rotation column by column: qq1 to qq3 are the first
        /// column (m00, m10, m20), qq4 to qq6 the second, and qq7 to qq9 the third.
        /// </summary>
        public static void XFormToQuaternion(double[] inXForm, ref double[] outPointQuaternion)
        {
            int iMaxAxis;
            double qq1, qq2, qq3, qq4, qq5, qq6, qq7, qq8, qq9;
            double pc = 1.0, pc2 = 0.0, pc3 = 0.0, pc4 = 0.0, pc1max;
            double[] pcdiag = new double[3];

            outPointQuaternion = new double[7];

            qq1 = inXForm[0];
            qq2 = inXForm[4];
            qq3 = inXForm[8];
            qq4 = inXForm[1];
            qq5 = inXForm[5];
            qq6 = inXForm[9];
            qq7 = inXForm[2];
            qq8 = inXForm[6];
            qq9 = inXForm[10];

            outPointQuaternion[0] = inXForm[3];
            outPointQuaternion[1] = inXForm[7];
            outPointQuaternion[2] = inXForm[11];

            // Trace of the rotation, from which w = sqrt(trace + 1) / 2. A trace at or below -1 (a
            // half turn) has no real root, so w is set to 0. Example: identity has trace 3, so w =
            // sqrt(4) / 2 = 1.
            pc1max = qq1 + qq5 + qq9;
            if (pc1max + 1 > 0)
            {
                pc = Math.Sqrt(pc1max + 1) / 2;
            }
            else
            {
                pc = 0;
            }


            // When w is clearly nonzero, each vector component's magnitude comes from the
            // diagonal, e.g. |x| = sqrt(1 + 2*m00 - trace) / 2. Its sign comes from the skew pair:
            // x is negated when m21 < m12, matching x = (m21 - m12) / (4w). Abs absorbs tiny
            // negative values from rounding.
            if (Math.Abs(pc) > 0.0002)
            {
                pc2 = Math.Sqrt(Math.Abs(1 + 2 * qq1 - pc1max)) / 2;
                if (qq6 < qq8) pc2 = pc2 * (-1);
                pc3 = Math.Sqrt(Math.Abs(1 + 2 * qq5 - pc1max)) / 2;
                if (qq7 < qq3) pc3 = pc3 * -1;
                pc4 = Math.Sqrt(Math.Abs(1 + 2 * qq9 - pc1max)) / 2;
                if (qq2 < qq4) pc4 = pc4 * -1;
            }
            else
            {
                // Near a half turn, w is taken as 0 and the off-diagonal pairs no longer give
                // signs. The axis with the largest diagonal-based magnitude is solved first, and
                // the other two are divided by it, which keeps the divisor away from zero.
                // Example: a half turn about z has diagonal (-1, -1, 1), so pcdiag is (0, 0, 1),
                // axis 2 wins, z = 1 and x = y = 0.
                pc = 0.0;
                pcdiag[0] = Math.Sqrt(Math.Abs(qq1 + 1) / 2);
                pcdiag[1] = Math.Sqrt(Math.Abs(qq5 + 1) / 2);
                pcdiag[2] = Math.Sqrt(Math.Abs(qq9 + 1) / 2);
                iMaxAxis = 0;
                pc1max = pcdiag[0];

                // The strict < keeps the lowest axis index on ties.
                for (int i = 0; i < 3; i++)
                {
                    if (pc1max < pcdiag[i])
                    {
                        iMaxAxis = i;
                        pc1max = pcdiag[i];
                    }
                }

                switch (iMaxAxis)
                {
                    case 0:
                        pc2 = pcdiag[0];
                        // With w = 0, m10 = 2xy, so y = m10 / (2x); the other cases use the
                        // matching off-diagonal entries the same way.
                        pc3 = qq2 / (2 * pcdiag[0]);
                        pc4 = qq3 / (2 * pcdiag[0]);
                        break;
                    case 1:
                        pc3 = pcdiag[1];
                        pc2 = qq4 / (2 * pcdiag[1]);
                        pc4 = qq6 / (2 * pcdiag[1]);
                        break;
                    case 2:
                        pc4 = pcdiag[2];
                        pc2 = qq7 / (2 * pcdiag[2]);
                        pc3 = qq8 / (2 * pcdiag[2]);
                        break;
                }

            }

            outPointQuaternion[3] = pc;
            outPointQuaternion[4] = pc2;
            outPointQuaternion[5] = pc3;
            outPointQuaternion[6] = pc4;

        }//void XFormToQuaternion

        /// <summary>
        /// Goes through the quaternion form; q may start null because XFormToQuaternion allocates
        /// it, and the translation carries through unchanged.
        /// </summary>
        public static void XFormToRPY(double[] inXForm, ref double[] outPointRPY)
        {
            double[] q = null;

            XFormToQuaternion(inXForm, ref q);
            QuaternionToRPY(q, ref outPointRPY);

        }//void XFormToRPY

        /// <summary>
        /// Replaces the caller's reference with a new identity array rather than writing into the
        /// existing one, so other references to the old array keep their contents.
        /// </summary>
        public static void XFormMakeIdentity(ref double[] inOutXForm)
        {
            inOutXForm = new double[16];
            for (int i = 0; i < 16; i++)
            {
                switch (i)
                {
                    case 0:
                    case 5:
                    case 10:
                    case 15:
                        inOutXForm[i] = 1.0;
                        break;
                    default:
                        inOutXForm[i] = 0.0;
                        break;
                }
            }
        }//void XFormMakeIdentity

        /// <summary>
        /// Row-major product out = inXForm1 * inXForm2, so inXForm2 is expressed in the frame of
        /// inXForm1 and operand order matters. The += accumulation relies on the freshly allocated
        /// array starting at zero.
        /// </summary>
        public static void XFormMultiply(double[] inXForm1, double[] inXForm2, ref double[] outXForm)
        {
            int i = 0;
            int j = 0;
            int k = 0;

            outXForm = new double[16];

            for (i = 0; i < 4; i++)
            {
                for (j = 0; j < 4; j++)
                {
                    for (k = 0; k < 4; k++)
                    {
                        outXForm[i * 4 + j] += inXForm1[i * 4 + k] * inXForm2[k * 4 + j];
                    }
                }
            }
        }//void XFormMultiply


        /// <summary>
        /// Same product as XFormMultiply, plus a derivative. For each of the 16 entries of
        /// inXForm2, inXForm2Dev holds four values (index l), and each is carried through the same
        /// left multiplication by inXForm1, which is treated as constant. outXFormDev is not
        /// allocated here: it must already hold 16 arrays of at least four entries. Results are
        /// added to what they already contain, so the caller zeroes it first to get just this
        /// product's derivative.
        /// </summary>
        public static void CalibXFormMultiply(double[] inXForm1, double[] inXForm2, double[][] inXForm2Dev, ref double[] outXForm, ref double[][] outXFormDev)
        {
            int i = 0;
            int j = 0;
            int k = 0;

            outXForm = new double[16];

            for (i = 0; i < 16; i++)
            {
                outXForm[i] = 0.0;
            }

            for (i = 0; i < 4; i++)
            {
                for (j = 0; j < 4; j++)
                {
                    for (k = 0; k < 4; k++)
                    {

                        outXForm[i * 4 + j] += inXForm1[i * 4 + k] * inXForm2[k * 4 + j];

                        for (int l = 0; l < 4; l++)
                        {
                            outXFormDev[i * 4 + j][l] += inXForm1[i * 4 + k] * inXForm2Dev[k * 4 + j][l];
                        }


                    }
                }
            }

        }//CalibXFormMultiply

        /// <summary>
        /// Transposes a row x col row-major matrix into a col x row row-major result, moving
        /// element (i, j) to index row*j + i. The output is always a 16-element array with only its
        /// first row*col entries filled, e.g. 9 for the 3x3 use in XFormInverse.
        /// </summary>
        public static void MatrixTranspose(double[] inMatrix, int row, int col, ref double[] outMatrix)
        {
            outMatrix = new double[16];

            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < col; j++)
                {
                    outMatrix[row * j + i] = inMatrix[col * i + j];
                }
            }
        }//void MatrixTranspose

        /// <summary>
        /// Row-major product of a row1 x col1 matrix with a col1 x col2 matrix; inMatrix2 is read
        /// as having col1 rows. XFormInverse calls it with col2 = 1 to multiply a 3x3 by a column
        /// vector.
        /// </summary>
        public static void MatrixMultiply(double[] inMatrix1, int row1, int col1, double[] inMatrix2, int col2, ref double[] outMatrix)
        {
            outMatrix = new double[row1 * col2];
            for (int i = 0; i < row1; i++)
            {
                for (int j = 0; j < col2; j++)
                {
                    outMatrix[col2 * i + j] = 0;

                    for (int k = 0; k < col1; k++)
                    {
                        outMatrix[col2 * i + j] += inMatrix1[col1 * i + k] * inMatrix2[col2 * k + j];
                    }
                }
            }
        }//void MatrixMultiply

        /// <summary>
        /// Builds the rotation block from the quaternion in slots 3 to 6 (w = qq4, then x, y, z)
        /// using doubled products, e.g. m00 = 1 - 2(y^2 + z^2), and puts the position at 3, 7 and
        /// 11. The 1 - ... form yields a rotation only for a unit quaternion, which
        /// QuaternionValidation checks. Example: (1, 0, 0, 0) gives the identity block.
        /// </summary>
        public static void QuaternionToXForm(double[] inPointQuaternion, ref double[] outXForm)
        {
            double xs, ys, zs, wx, wy, wz, xx, xy, xz, yy, yz, zz;

            double qq1, qq2, qq3, qq4, qq5, qq6, qq7;
            qq1 = inPointQuaternion[0];
            qq2 = inPointQuaternion[1];
            qq3 = inPointQuaternion[2];
            qq4 = inPointQuaternion[3];
            qq5 = inPointQuaternion[4];
            qq6 = inPointQuaternion[5];
            qq7 = inPointQuaternion[6];

            xs = qq5 + qq5; ys = qq6 + qq6; zs = qq7 + qq7;
            wx = qq4 * xs;
            wy = qq4 * ys;
            wz = qq4 * zs;
            xx = qq5 * xs;
            xy = qq5 * ys;
            xz = qq5 * zs;
            yy = qq6 * ys;
            yz = qq6 * zs;
            zz = qq7 * zs;

            outXForm = new double[16];

            outXForm[0] = 1.0 - (yy + zz);
            outXForm[1] = xy - wz;
            outXForm[2] = xz + wy;
            outXForm[3] = qq1;
            outXForm[4] = xy + wz;
            outXForm[5] = 1.0 - (xx + zz);
            outXForm[6] = yz - wx;
            outXForm[7] = qq2;
            outXForm[8] = xz - wy;
            outXForm[9] = yz + wx;
            outXForm[10] = 1.0 - (xx + yy);
            outXForm[11] = qq3;
            outXForm[12] = 0.0;
            outXForm[13] = 0.0;
            outXForm[14] = 0.0;
            outXForm[15] = 1.0;

        }//void QuaternionToXForm

        /// <summary>
        /// Rebuilds the rotation matrix and extracts angles for R = Rz(yaw) * Ry(pitch) * Rx(roll),
        /// returned in degrees. Every entry is quadratic in the quaternion, so a non-unit
        /// quaternion scales all entries by its squared norm. The atan2 ratios, and so the angles,
        /// stay the same.
        /// </summary>
        public static void QuaternionToRPY(double[] inPointQuaternion, ref double[] outPointRPY)
        {
            double qq4, qq5, qq6, qq7;
            double[,] rot = new double[3, 3];
            double Roll, Pitch, Yaw;
            double Pi = 3.1415926;

            qq4 = inPointQuaternion[3];
            qq5 = inPointQuaternion[4];
            qq6 = inPointQuaternion[5];
            qq7 = inPointQuaternion[6];

            rot[0, 0] = qq4 * qq4 + qq5 * qq5 - qq6 * qq6 - qq7 * qq7;
            rot[0, 1] = 2 * qq5 * qq6 - 2 * qq4 * qq7;
            rot[0, 2] = 2 * qq5 * qq7 + 2 * qq4 * qq6;

            rot[1, 0] = 2 * qq5 * qq6 + 2 * qq4 * qq7;
            rot[1, 1] = qq4 * qq4 - qq5 * qq5 + qq6 * qq6 - qq7 * qq7;
            rot[1, 2] = 2 * qq6 * qq7 - 2 * qq4 * qq5;

            rot[2, 0] = 2 * qq5 * qq7 - 2 * qq4 * qq6;
            rot[2, 1] = 2 * qq6 * qq7 + 2 * qq4 * qq5;
            rot[2, 2] = qq4 * qq4 - qq5 * qq5 - qq6 * qq6 + qq7 * qq7;

            // atan2 with a non-negative second argument keeps pitch between -90 and 90 degrees.
            Pitch = Math.Atan2(-rot[2, 0], Math.Sqrt(rot[0, 0] * rot[0, 0] + rot[1, 0] * rot[1, 0]));

            // Singular condition.
            double eps = 0.0005;
            // Within eps degrees of +90 pitch, roll and yaw cannot be told apart. Yaw is fixed at
            // 0 and the combined turn goes into roll, read from r01 and r11.
            if (Pitch * 180.0 / Pi < 90.0 + eps && Pitch * 180.0 / Pi > 90.0 - eps)
            {
                Yaw = 0;
                Pitch = Pi / 2;
                Roll = Math.Atan2(rot[0, 1], rot[1, 1]);
            }
            else if (Pitch * 180.0 / Pi > -90.0 - eps && Pitch * 180.0 / Pi < -90.0 + eps)
            {
                Yaw = 0;
                Pitch = -Pi / 2;
                // At -90 pitch the combined turn appears in r01 with the opposite sign, hence the
                // negation.
                Roll = -Math.Atan2(rot[0, 1], rot[1, 1]);
            }
            else
            {
                // Regular case. Example: 90 degrees about z, quaternion (0.7071, 0, 0, 0.7071),
                // gives r00 = 0, r10 = 1 and r20 = 0, so pitch is 0, yaw = atan2(1, 0) = about 90
                // degrees and roll = atan2(0, 1) = 0.
                Yaw = Math.Atan2(rot[1, 0], rot[0, 0]);
                Roll = Math.Atan2(rot[2, 1], rot[2, 2]);
            }

            outPointRPY = new double[6];
            outPointRPY[0] = inPointQuaternion[0];
            outPointRPY[1] = inPointQuaternion[1];
            outPointRPY[2] = inPointQuaternion[2];
            outPointRPY[3] = Roll * 180.0 / Pi;
            outPointRPY[4] = Pitch * 180.0 / Pi;
            outPointRPY[5] = Yaw * 180.0 / Pi;

            // Magnitudes below 1e-5 are snapped to 0, and this applies to the three position
            // entries as well as the angles.
            for (int i = 0; i < 6; i++)
            {
                if (Math.Abs(outPointRPY[i]) < 0.00001)
                {
                    outPointRPY[i] = 0;
                }
            }
        }//void QuaternionToRPY

        /// <summary>
        /// Builds the quaternion for R = Rz(yaw) * Ry(pitch) * Rx(roll) from half-angle sines and
        /// cosines, with angles in degrees. Away from ±90 pitch it is the inverse of
        /// QuaternionToRPY.
        /// </summary>
        public static void RPYToQuaternion(double[] inPointRPY, ref double[] outPointQuaternion)
        {
            double qqw, qqx, qqy, qqz, qqyy, qqpp, qqrr, qqS;
            double[] temp1 = new double[4];
            double pi = 3.1415926;

            qqrr = inPointRPY[3];
            qqpp = inPointRPY[4];
            qqyy = inPointRPY[5];

            // The names do not follow the angles: qqS, qqx and qqy are the cosines of half roll,
            // pitch and yaw, and qqz, qqw and qqrr are their sines.
            qqS = Math.Cos((qqrr / 2) * pi / 180);
            qqx = Math.Cos((qqpp / 2) * pi / 180);
            qqy = Math.Cos((qqyy / 2) * pi / 180);
            qqz = Math.Sin((qqrr / 2) * pi / 180);
            qqw = Math.Sin((qqpp / 2) * pi / 180);
            // qqrr is reused for sin(yaw/2), so this line must stay after both uses of it as the
            // roll angle above.
            qqrr = Math.Sin((qqyy / 2) * pi / 180);

            // The order is w, x, y, z. Example: roll = pitch = 0 and yaw = 90 give w = z = 0.7071
            // and x = y = 0, which QuaternionToRPY maps back to yaw 90.
            temp1[0] = qqS * qqx * qqy + qqz * qqw * qqrr;
            temp1[1] = qqz * qqx * qqy - qqS * qqw * qqrr;
            temp1[2] = qqS * qqw * qqy + qqz * qqx * qqrr;
            temp1[3] = qqS * qqx * qqrr - qqz * qqw * qqy;

            outPointQuaternion = new double[7];
            outPointQuaternion[0] = inPointRPY[0];
            outPointQuaternion[1] = inPointRPY[1];
            outPointQuaternion[2] = inPointRPY[2];
            outPointQuaternion[3] = temp1[0];
            outPointQuaternion[4] = temp1[1];
            outPointQuaternion[5] = temp1[2];
            outPointQuaternion[6] = temp1[3];
        }//void RPYToQuaternion

        /// <summary>
        /// q may start null because RPYToQuaternion allocates it.
        /// </summary>
        public static void RPYToXForm(double[] inPointRPY, ref double[] outXForm)
        {
            double[] q = null;
            RPYToQuaternion(inPointRPY, ref q);
            QuaternionToXForm(q, ref outXForm);
        }//void RPYToXform



        /// <summary>
        /// Returns the position followed by the third rotation column (indices 2, 6 and 10), i.e.
        /// the frame's z axis in base coordinates. IJKToRPY places its normal vector in that same
        /// column.
        /// </summary>
        public static void RPYToIJK(double[] inPointRPY, ref double[] outPointIJK)
        {
            double[] lfTempXForm = null;

            RPYToXForm(inPointRPY, ref lfTempXForm);

            outPointIJK = new double[6];

            outPointIJK[0] = lfTempXForm[3];
            outPointIJK[1] = lfTempXForm[7];
            outPointIJK[2] = lfTempXForm[11];

            outPointIJK[3] = lfTempXForm[2];
            outPointIJK[4] = lfTempXForm[6];
            outPointIJK[5] = lfTempXForm[10];
        }//void RPYToIJK

        /// <summary>
        /// Turns the pose about one of its own axes: the elementary rotation is multiplied on the
        /// right, so the axis belongs to the pose's frame, not the base frame. iAxis 0, 1 and 2
        /// select x, y and z; any other value leaves matrixForm as identity, so the pose is just
        /// converted there and back. Example: a zero pose, iAxis 2 and 90 degrees yield yaw of
        /// about 90.
        /// </summary>
        public static void RPYRotate(double[] inPointRPY, int iAxis, bool bAbsolute, float fDegree, ref double[] outPointRPY)
        {
            float fRadian;
            double[] lfTempXForm = null;
            double[] matrixForm = null;

            double[] l_xfOut = null;

            XFormMakeIdentity(ref matrixForm);

            RPYToXForm(inPointRPY, ref lfTempXForm);

            // Degrees to radians in single precision; Cos and Sin widen the value to double.
            fRadian = fDegree * (float)3.1415925 / 180;

            switch (iAxis)
            {
                case 0:
                    matrixForm[5] = System.Math.Cos(fRadian);
                    matrixForm[6] = -System.Math.Sin(fRadian);
                    matrixForm[9] = System.Math.Sin(fRadian);
                    matrixForm[10] = System.Math.Cos(fRadian);
                    break;
                case 1:
                    matrixForm[0] = System.Math.Cos(fRadian);
                    matrixForm[2] = System.Math.Sin(fRadian);
                    matrixForm[8] = -System.Math.Sin(fRadian);
                    matrixForm[10] = System.Math.Cos(fRadian);
                    break;
                case 2:
                    matrixForm[0] = System.Math.Cos(fRadian);
                    matrixForm[1] = -System.Math.Sin(fRadian);
                    matrixForm[4] = System.Math.Sin(fRadian);
                    matrixForm[5] = System.Math.Cos(fRadian);
                    break;
            }//switch

            XFormMultiply(lfTempXForm, matrixForm, ref l_xfOut);
            XFormToRPY(l_xfOut, ref outPointRPY);

        }

        /// <summary>
        /// Builds a right-handed orthonormal frame from a normal and an approximate direction. The
        /// normal becomes the z column unchanged, and y = normal x direction. The direction is then
        /// recomputed as y x normal, so it lies perpendicular to the normal in their common plane.
        /// If either input has zero length, or the direction is parallel to the normal, a magnitude
        /// is zero and the divisions give NaN or infinity.
        /// </summary>
        public static void IJKToRPY(double[] inPosition, double[] vDirection, double[] vNormal, ref double[] outPointRPY)
        {
            double wx, wy, wz, xx, xy, xz, yx, yy, yz;
            double mag;

            wx = vDirection[0];
            wy = vDirection[1];
            wz = vDirection[2];

            mag = Math.Sqrt(wx * wx + wy * wy + wz * wz);

            wx = wx / mag;
            wy = wy / mag;
            wz = wz / mag;

            xx = vNormal[0];
            xy = vNormal[1];
            xz = vNormal[2];

            mag = Math.Sqrt(xx * xx + xy * xy + xz * xz);

            xx = xx / mag;
            xy = xy / mag;
            xz = xz / mag;

            yx = xy * wz - xz * wy;
            yy = xz * wx - xx * wz;
            yz = xx * wy - xy * wx;

            mag = Math.Sqrt(yx * yx + yy * yy + yz * yz);

            yx = yx / mag;
            yy = yy / mag;
            yz = yz / mag;

            // Recomputing the direction removes any component along the normal, while the normal
            // itself is left unchanged.
            wx = yy * xz - yz * xy;
            wy = yz * xx - yx * xz;
            wz = yx * xy - yy * xx;

            mag = Math.Sqrt(wx * wx + wy * wy + wz * wz);
            wx = wx / mag;
            wy = wy / mag;
            wz = wz / mag;

            // The columns are the direction (x axis), y, and the normal (z axis), with the
            // position as the translation.
            double[] xform = { wx,yx,xx,inPosition[0],
                           wy, yy, xy, inPosition[1], 
                           wz, yz, xz, inPosition[2], 
                           0.0, 0.0, 0.0, 1.0};

            XFormToRPY(xform, ref outPointRPY);

        }//void IJKToRPY

        /// <summary>
        /// Uses the base x axis as the direction and the origin as position, so only the normal (i,
        /// j, k) sets the orientation. Example: (0, 0, 1) gives y = (0, 1, 0) and direction (1, 0,
        /// 0), the identity frame, so all three angles are 0. A normal along ±x is parallel to the
        /// direction and gives NaN.
        /// </summary>
        public static void IJKToRPY(double i, double j, double k, ref double roll, ref double pitch, ref double yaw)
        {
            double[] zero = {0.0, 0.0, 0.0};
            double[] ex = {1.0, 0.0, 0.0};
            double[] normal = {i, j, k};
            double[] outPointRPY = null;

            IJKToRPY(zero, ex, normal, ref outPointRPY);
            roll = outPointRPY[3];
            pitch = outPointRPY[4];
            yaw = outPointRPY[5];
        }

    }//class BasicMath
}
