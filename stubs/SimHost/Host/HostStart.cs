// Stand-in for the simulation host: the start of the host program (main window, station, add-in).
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations.Forms;

namespace SimHost
{
    /// <summary>Opens a station, shows the main window's parts and loads the add-in the way the host does.</summary>
    public class HostStart
    {
        public const string AddInAssembly = "ProcessPac.dll";
        public const string AddInType = "ProcessPac.MainClass";
        const string Category = "SimHost";

        public HostedAddInBase AddIn { get; private set; }
        public bool? CanActivate { get; private set; }
        public string CanActivateReason { get; private set; }
        public bool? Activated { get; private set; }

        /// <summary>Output window, document window with the 3D view, station, then the add-in.</summary>
        public void Run(string stationFile)
        {
            CreateWindows();
            OpenStation(stationFile);
            LoadAddIn(Path.Combine(Path.GetDirectoryName(typeof(HostStart).Assembly.Location), AddInAssembly));
        }

        static void Log(string text, LogMessageSeverity severity = LogMessageSeverity.Information) =>
            Logger.AddMessage(new LogMessage(text, Category, severity));

        public static void CreateWindows()
        {
            if (!Logger.CategoryCaptions.ContainsKey(Category)) Logger.CategoryCaptions.Add(Category, "Simulation host");
            if (UIEnvironment.Windows["Output"] == null)
                UIEnvironment.Windows.AddDocked(new ToolWindow("Output", new OutputPane(), "Output"), DockStyle.Bottom);
            if (UIEnvironment.RibbonTabs["Home"] == null)
            {
                var home = new RibbonTab("Home", "Home");
                UIEnvironment.RibbonTabs.Add(home);
                UIEnvironment.ActiveRibbonTab = home;
            }
            UIEnvironment.MainWindow.RebuildRibbon();
        }

        public void OpenStation(string stationFile)
        {
            Project station = StationFile.Open(stationFile);
            Project.ActiveProject = station;
            var view = new GraphicControl { RootObject = station };
            UIEnvironment.Windows.Add(new DocumentWindow("GraphicView", view, Path.GetFileNameWithoutExtension(stationFile)));
            Log("Station opened: " + stationFile);
        }

        /// <summary>Creates the add-in from its assembly file, then OnLoad, CanActivate and, when allowed, OnActivate.</summary>
        public void LoadAddIn(string assemblyFile)
        {
            if (!File.Exists(assemblyFile)) throw new FileNotFoundException("Add-in assembly not found; build ProcessPac into the host's folder", assemblyFile);
            Assembly assembly = Assembly.LoadFrom(assemblyFile);
            AddIn = (HostedAddInBase)Activator.CreateInstance(assembly.GetType(AddInType, true));
            Log("Add-in loaded: " + AddInType + " from " + assemblyFile);

            AddIn.OnLoad();
            Log("OnLoad done");

            CanActivate = AddIn.CanActivate(out string reason);
            CanActivateReason = reason;
            Log("CanActivate: " + CanActivate + (string.IsNullOrEmpty(reason) ? string.Empty : " (" + reason + ")"),
                CanActivate == true ? LogMessageSeverity.Information : LogMessageSeverity.Warning);
            if (CanActivate != true) return;

            Activated = AddIn.OnActivate();
            AddIn.IsActive = Activated == true;
            Log("OnActivate: " + Activated, Activated == true ? LogMessageSeverity.Information : LogMessageSeverity.Warning);
        }
    }
}
