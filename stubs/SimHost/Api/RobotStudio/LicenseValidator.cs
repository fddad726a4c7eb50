// Stand-in for the simulation host's licence service: no licence is ever available here.
namespace ABB.Robotics.RobotStudio
{
    public static class LicenseValidator
    {
        /// <summary>Always false: this stand-in holds no licences.</summary>
        public static bool IsValidLicenseAvailable(string feature) => false;

        /// <summary>Fills in the feature name only; there is no licence, so no expiry date.</summary>
        public static bool GetLicenseInformation(string feature, ref LicenseInformation info)
        {
            if (info == null) info = new LicenseInformation();
            info.Feature = feature;
            info.ExpirationDate = System.DateTime.MinValue;
            return false;
        }
    }
}
