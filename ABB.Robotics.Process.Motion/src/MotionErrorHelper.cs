namespace ABB.Robotics.Process.Motion
{
    public class MotionErrorHelper
    {
        /// <summary>
        /// Maps a numeric severity code to a group: below 0 is Undefined, 0 is None, below 4 is
        /// Static, below 8 is Dynamic, and anything from 8 up is Collision.
        /// </summary>
        static MotionErrorGroupType ErrorGroupType(double error)
        {
            // -1 - ISSUE: This should never occur.
            if (error < 0)
            {
                return MotionErrorGroupType.Undefined;
            }

            // 0 - No issues
            if (error == 0)
            {
                return MotionErrorGroupType.None;
            }

            // 1...3 - Static errors which will not cause TCP to stop or error.
            if (error < 4.0)
            {
                return MotionErrorGroupType.Static;
            }

            // 4...7 - Dynamic errors which will cause TCP to stop or error.
            if (error < 8.0)
            {
                return MotionErrorGroupType.Dynamic;
            }

            // 8+ - This is used to signal a collision.
            return MotionErrorGroupType.Collision;
        }
        /// <summary>
        /// Any enum value not listed here, including ones added later, falls through to Undefined.
        /// </summary>
        static MotionErrorGroupType ErrorGroupType(MotionErrorType error)
        {
            switch (error)
            {
                case MotionErrorType.None:

                    return MotionErrorGroupType.None;
                case MotionErrorType.OutsideReach:
                case MotionErrorType.OutOfRange:
                case MotionErrorType.Singularity:
                    return MotionErrorGroupType.Static;

                case MotionErrorType.WristFlip:
                case MotionErrorType.LargeJointChange:
                    return MotionErrorGroupType.Dynamic;

                case MotionErrorType.Collision:
                    return MotionErrorGroupType.Collision;
            }
            return MotionErrorGroupType.Undefined;
        }
    }
}
