/*
 * Opens a compiled HTML Help file at a topic chosen by a string ID. Assigning HelpParent hooks the
 * control's HelpRequested event, so a help request on that control calls the instance ShowHelp,
 * which passes the stored HelpID to the static ShowHelp. The static method looks for the .chm file
 * and a text .alias file in a Help\en folder beside the executing assembly. It scans the alias
 * lines for the first name that equals the ID and opens the .chm at that inner page, or at its
 * default page when no line matches. Nothing happens if either file is missing.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using System.Text.RegularExpressions;


using ABB.Robotics.RobotStudio.Stations;
namespace ProcessPac.OtherForms
{
    /// <summary>
    /// Holds one help ID and one control, so each help target needs its own instance.
    /// </summary>
    public class HelpTool : System.ComponentModel.Component
    {
        //---------------------------------------

        [DllImport("HHCtrl.ocx",EntryPoint="HtmlHelp")]
        static extern int HtmlHelp(int nHwnd,string strFile,int nCmd,int nData);

        //---------------------------------------

        string m_Alias = "";
        /// <summary>
        /// Control whose help requests open this help topic; it stays null until HelpParent is
        /// assigned.
        /// </summary>
        System.Windows.Forms.Control m_Ctrl;

        public HelpTool() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            m_Alias="";
        }

        //------------------------------------------
        //
        //  Help Settings:
        //
        //------------------------------------------
        [Category("Help"),DescriptionAttribute("HelpID in the help file"),
        System.ComponentModel.Bindable(true)]
        public string HelpID {
            get {
                return m_Alias;
            }
            set {
                m_Alias = value;
            }
        }

        [Category("Help"),DescriptionAttribute("Select object to get help for"),
        System.ComponentModel.Bindable(true)]
        public System.Windows.Forms.Control HelpParent {
            get {
                return m_Ctrl;
            }
            set {
                try {
                    // Register inside for HelpRequested event
                    m_Ctrl = value;
                    // Assigning null makes the += throw, which lands in the catch below and shows
                    // a message instead of propagating.
                    m_Ctrl.HelpRequested += new System.Windows.Forms.HelpEventHandler(HelpRequested);
                } catch (System.Exception) {
                    MessageBox.Show(ResManager.GetString("MSG_HelpParentPropertyNotSet"));
                }
            }
        }
        //------------------------------------------
        //
        //  Handler:
        //
        //------------------------------------------
        private void HelpRequested(Object sender, HelpEventArgs ex) {
            ShowHelp();
            // Marking the event handled stops WinForms from passing the same help request on to
            // parent controls.
            ex.Handled = true;
        }

        /// <summary>
        /// Matches lines such as "#define Intro intro.htm", giving alias "Intro" and html
        /// "intro.htm"; the html group allows only word characters and dots. The compiled instance
        /// is static and shared by every HelpTool.
        /// </summary>
        private static System.Text.RegularExpressions.Regex m_regexAlias = new System.Text.RegularExpressions.Regex(@"#define\s+(?<alias>\w+)\s+(?<html>[\.\w]+)", System.Text.RegularExpressions.RegexOptions.Compiled);

        
        //------------------------------------------
        //
        //  Access for other components:
        //
        //------------------------------------------
        public static void ShowHelp(string helpID) {
            // Need the directory where the control is located to find Help file
            // Determine HELP path
            string HelpPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Help\en\";
            // Both files must sit together in the same language folder under the assembly's
            // directory.
            string strHelpFile = HelpPath + "CuttingPowerPac.chm";
            string strAliasFile = HelpPath + "CuttingPowerPac.alias";

            // A missing help or alias file makes the call return silently, with no message.
            if (!File.Exists(strHelpFile))
                return;
            if (!File.Exists(strAliasFile))
                return;

            // Stays empty when no alias matches, and the .chm then opens at its default page.
            string htmlFilePath = string.Empty; // This is the html file path inside the compiled help file

            try
            {
                StreamReader s = File.OpenText(strAliasFile);
                string line;
                while ((line = s.ReadLine()) != null)
                {
                    Match m = m_regexAlias.Match(line);
                    if(m.Success)
                    {
                        // The comparison is exact and case-sensitive; an empty or null ID never
                        // matches because the alias group needs at least one character.
                        if (helpID != m.Result("${alias}"))
                            continue;

                        htmlFilePath = m.Result("${html}");
                        break;
                    }
                    else
                    {
                        // Lines that do not fit the pattern, such as blank lines, are only traced,
                        // and scanning goes on to the next line.
                        Trace.WriteLine("HelpTool: Failed to parse line in alias file:");
                        Trace.WriteLine(line);
                    }
                }
                s.Close();
            }
            catch (Exception ex)
            {
                // Any error while reading the alias file is shown to the user, and the help window
                // is not opened.
                MessageBox.Show(ex.Message);
                return;
            }

            string strDestination = strHelpFile;
            if (htmlFilePath != string.Empty)
            {
                // The "::" separator tells HTML Help to open a page inside the .chm, for example
                // "...\Help\en\file.chm::intro.htm".
                strDestination += "::";
                strDestination += htmlFilePath;
            }

            // Command 0 is HH_DISPLAY_TOPIC; the window handle 0 gives the help window no owner.
            int helpCode = 0;
            try
            {
                // An exception here, for example when HHCtrl.ocx cannot be loaded, is shown as a
                // message rather than rethrown.
                HtmlHelp(0, strDestination, helpCode, 0);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

        }
        //
        // Empty Help provides the help file top level
        // Create alias number 0 in the help file allocated with the top level HTML-file text
        //
        public void ShowHelp() {
            // Uses whatever HelpID currently holds, so set it before the help request arrives.
            ShowHelp(m_Alias);
        }
    }  // class HelpTool
}
