// Stand-in for the robot controller's PC API: the controller's file system; HOME is the HOME folder of the system folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace ABB.Robotics.Controllers.FileSystemDomain
{
    /// <summary>
    /// Controller paths are paths on this machine; "HOME:" and "$HOME" at the start stand for the
    /// HOME folder, and a relative path is taken from the remote directory.
    /// </summary>
    public class FileSystem : IDisposable
    {
        private readonly ControllerSystem _system;
        private string _remoteDirectory;

        internal FileSystem(ControllerSystem system)
        {
            _system = system;
            _remoteDirectory = system.HomeDir;
        }

        public string RemoteDirectory
        {
            get { return _remoteDirectory; }
            set { _remoteDirectory = Resolve(value); }
        }

        /// <summary>A folder on this machine that files are fetched into.</summary>
        public string LocalDirectory
        {
            get { return _system.TempDir; }
        }

        private string Resolve(string path)
        {
            foreach (string prefix in new string[] { "HOME:", "$HOME" })
            {
                if (path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    return _system.HomeDir + "/" + path.Substring(prefix.Length).TrimStart('/', '\\');
                }
            }
            return Path.IsPathRooted(path) ? path : Path.Combine(_remoteDirectory, path);
        }

        /// <summary>HOME and TEMP are the HOME folder and a temp folder of the system folder.</summary>
        public string GetEnvironmentVariableValue(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "HOME":
                    return _system.HomeDir;
                case "TEMP":
                    string temp = Path.Combine(_system.Dir, "TEMP");
                    Directory.CreateDirectory(temp);
                    return temp;
                case "SYSTEM":
                    return _system.Dir;
                default:
                    throw new GeneralException("No controller environment variable " + name);
            }
        }

        public bool Exists(string path)
        {
            string p = Resolve(path);
            return File.Exists(p) || Directory.Exists(p);
        }

        public void GetFile(string remoteFile, string localFile)
        {
            GetFile(remoteFile, localFile, true);
        }

        public void GetFile(string remoteFile, string localFile, bool overwrite)
        {
            Copy(Resolve(remoteFile), localFile, overwrite);
        }

        public void PutFile(string localFile, string remoteFile)
        {
            PutFile(localFile, remoteFile, true);
        }

        public void PutFile(string localFile, string remoteFile, bool overwrite)
        {
            Copy(localFile, Resolve(remoteFile), overwrite);
        }

        private static void Copy(string from, string to, bool overwrite)
        {
            if (Directory.Exists(from))
            {
                Directory.CreateDirectory(to);
                foreach (string entry in Directory.GetFileSystemEntries(from))
                {
                    Copy(entry, Path.Combine(to, Path.GetFileName(entry)), overwrite);
                }
                return;
            }
            if (!File.Exists(from))
            {
                throw new GeneralException("File not found: " + from);
            }
            if (File.Exists(to) && !overwrite)
            {
                throw new GeneralException("File exists: " + to);
            }
            string dir = Path.GetDirectoryName(to);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.Copy(from, to, true);
        }

        public void RemoveFile(string path)
        {
            string p = Resolve(path);
            if (!File.Exists(p))
            {
                throw new GeneralException("File not found: " + path);
            }
            File.Delete(p);
        }

        public void RemoveDirectory(string path)
        {
            RemoveDirectory(path, true);
        }

        public void RemoveDirectory(string path, bool recursive)
        {
            string p = Resolve(path);
            if (!Directory.Exists(p))
            {
                throw new GeneralException("Directory not found: " + path);
            }
            Directory.Delete(p, recursive);
        }

        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(Resolve(path));
        }

        /// <summary>The last part of the path may hold * and ? wildcards.</summary>
        public ControllerFileSystemInfo[] GetFilesAndDirectories(string searchPattern)
        {
            string p = Resolve(searchPattern);
            string dir = p;
            string pattern = "*";
            if (!Directory.Exists(p))
            {
                dir = Path.GetDirectoryName(p);
                pattern = Path.GetFileName(p);
            }
            List<ControllerFileSystemInfo> list = new List<ControllerFileSystemInfo>();
            if (!Directory.Exists(dir))
            {
                return list.ToArray();
            }
            string[] entries = Directory.GetFileSystemEntries(dir, pattern);
            Array.Sort(entries, StringComparer.Ordinal);
            foreach (string entry in entries)
            {
                list.Add(new ControllerFileSystemInfo(Path.GetFileName(entry), entry));
            }
            return list.ToArray();
        }

        public void Dispose()
        {
        }
    }
}
