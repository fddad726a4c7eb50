/*
 * Joins fixed subfolder names onto one base folder, which is read again on every access, so a
 * change to the variable shows up in later reads.
 */
using System;
using System.IO;

namespace ProcessPac.Common
{
    /// <summary>
    /// The user's document folders that the file dialogs offer. PROCESSPAC_USERDIR overrides the
    /// base folder (the user's documents).
    /// </summary>
    public static class AppConfiguration
    {
        public static string UserRobotStudioDirectory
        {
            get
            {
                // Only a null result falls back to the documents folder, so with the variable
                // unset and documents at D the base is D\ProcessPac.
                return Environment.GetEnvironmentVariable("PROCESSPAC_USERDIR")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "ProcessPac");
            }
        }

        public static string UserProjectDirectory
        {
            // Only builds the path string; the folder is not created or checked here.
            get { return Path.Combine(UserRobotStudioDirectory, "Projects"); }
        }

        public static string UserGeometryDirectory
        {
            get { return Path.Combine(UserRobotStudioDirectory, "Geometry"); }
        }

        public static string UserLibraryDirectory
        {
            get { return Path.Combine(UserRobotStudioDirectory, "Libraries"); }
        }
    }
}
