// Stand-in for the simulation host: writes station data and procedures into the controller stand-in's task modules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.RobotStudio.Stations;

namespace ABB.Robotics.RobotStudio.Controllers
{
    public static class ControllerSync
    {
        /// <summary>Reads the module's text from the controller task (an empty module when missing), edits it and loads it back.</summary>
        public static bool Write(RsTask task, string module, string id, Func<string, string> edit, List<SyncLogMessage> messages)
        {
            try
            {
                using (Controller controller = new Controller())
                {
                    ABB.Robotics.Controllers.RapidDomain.Task rapidTask = controller.Rapid.GetTask(task.Name);
                    if (rapidTask == null)
                    {
                        messages?.Add(new SyncLogMessage(SyncLogSeverity.Error, id, "task " + task.Name + " not found in the controller"));
                        return false;
                    }
                    Module existing = rapidTask.GetModule(module);
                    string text = existing != null ? existing.GetText() : "MODULE " + module + System.Environment.NewLine + "ENDMODULE" + System.Environment.NewLine;
                    string dir = Path.Combine(Path.GetTempPath(), "simhost_sync_" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(dir);
                    string file = Path.Combine(dir, module + ".mod");
                    File.WriteAllText(file, edit(text));
                    rapidTask.LoadModuleFromFile(file, RapidLoadMode.Replace);
                    Directory.Delete(dir, true);
                }
                messages?.Add(new SyncLogMessage(SyncLogSeverity.Information, id, "synchronized"));
                return true;
            }
            catch (Exception ex)
            {
                messages?.Add(new SyncLogMessage(SyncLogSeverity.Error, id, ex.Message));
                return false;
            }
        }

        /// <summary>Replaces the declaration of that name, or adds it after the MODULE line.</summary>
        public static string ReplaceData(string text, string name, string declaration)
        {
            Regex decl = new Regex(@"^[ \t]*(LOCAL\s+|TASK\s+)?(PERS|VAR|CONST)\s+\w+\s+" + Regex.Escape(name) + @"\b[^;]*;[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            if (decl.IsMatch(text)) return decl.Replace(text, "  " + declaration, 1);
            Match header = new Regex(@"^[ \t]*MODULE\b.*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Match(text);
            int at = header.Success ? header.Index + header.Length : 0;
            return text.Insert(at, System.Environment.NewLine + "  " + declaration);
        }

        /// <summary>Replaces the procedure of that name, or adds it before ENDMODULE.</summary>
        public static string ReplaceProcedure(string text, string name, string procedure)
        {
            Regex proc = new Regex(@"^[ \t]*(LOCAL\s+)?PROC\s+" + Regex.Escape(name) + @"\s*\(.*?^[ \t]*ENDPROC[ \t]*\r?\n?", RegexOptions.Multiline | RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (proc.IsMatch(text)) return proc.Replace(text, procedure.Replace("$", "$$"), 1);
            int end = text.LastIndexOf("ENDMODULE", StringComparison.OrdinalIgnoreCase);
            return end < 0 ? text + procedure : text.Insert(end, procedure);
        }

        /// <summary>True when an instruction of the path names the data in one of its arguments.</summary>
        public static bool IsUsedBy(RsPathProcedure path, string dataName)
        {
            Regex word = new Regex(@"\b" + Regex.Escape(dataName) + @"\b", RegexOptions.IgnoreCase);
            foreach (RsInstruction i in path.Instructions)
                foreach (RsInstructionArgument a in i.InstructionArguments)
                    if (a.Enabled && a.Value != null && word.IsMatch(a.Value)) return true;
            return false;
        }
    }
}
