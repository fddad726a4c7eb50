/*
 * Static helper shared by the view. It lazily caches the executing assembly and a text resource
 * manager, and builds embedded resource names by putting a fixed prefix before a file name. From
 * those resources it returns images and XML readers. It also shows message boxes whose captions
 * come from the text resources, and holds shared constants. Both caches are created on first
 * access and cleared by Destory, so any later access builds them again. The XML lookup picks its
 * resource folder from the process type reported by SDKWrapper.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

using ABB.Robotics.Tps.Resources;
using ABB.Robotics.Tps.Windows.Forms;
using ABB.Robotics.Tps.Taf;
using ABB.Robotics.Taf.Base;

namespace TpsView_Calibration
{
    internal class GRM
    {
        private static Assembly m_assem = null;
        private static TpsResourceManager m_tpsRM = null;
        private static string m_imageurl = "TpsView_SelbeVia.Images.";
        private static string m_UndefinedUrl = "<EXP>";
        private static string m_GCUrl = "TpsView_SelbeVia.XML.GeneralCut.";
        private static string m_LCUrl = "TpsView_SelbeVia.XML.LaserCut.";
        public static string specifiedLabel = "RobotWare Cutting";
        private static ITpsViewLaunchServices m_iTpsSite = null;

        public static string GetUndefinedUrl { get { return m_UndefinedUrl; } }
        public static ITpsViewLaunchServices ITpsSite
        {
            get { return m_iTpsSite; }
            set { m_iTpsSite = value; }
        }
        /// <summary>
        /// Nulls the cached assembly and releases every resource held by the text manager. Both
        /// getters are lazy, so any later access builds them again.
        /// </summary>
        public static void Destory()
        {
            m_assem = null;

            if (null != m_tpsRM)
            {
                m_tpsRM.ReleaseAllResources();
                m_tpsRM = null;
            }
        }
        public static Assembly AssemRef
        {
            get
            {
                if (null == m_assem)
                {
                    m_assem = Assembly.GetExecutingAssembly();
                }
                return m_assem;
            }
        }
        public static string GetEmbeddedImageResourceName(string filename)
        {
            return m_imageurl + filename;
        }
        /// <summary>
        /// GetManifestResourceStream returns null for an unknown name, and the Bitmap constructor
        /// then throws, so filename must name an embedded image under the image prefix.
        /// </summary>
        public static Image GetEmbeddedImage(string filename)
        {
            string imagename = GetEmbeddedImageResourceName(filename);
            return new Bitmap(AssemRef.GetManifestResourceStream(imagename));
        }
        /// <summary>
        /// Created on first access from the strings resources in a separately loaded texts
        /// assembly. The message helpers below read their captions through it, so the first message
        /// box triggers that load.
        /// </summary>
        public static TpsResourceManager TpsRM
        {
            get
            {
                if (null == m_tpsRM)
                {
                    m_tpsRM
                        = new TpsResourceManager(
                                "TpsView_SelbeVia.strings",
                                TafAssembly.Load("TpsView_SelbeViaTexts.dll")
			    );
                }
                return m_tpsRM;
            }
        }
        /// <summary>
        /// Only the two known process types choose a folder; for any other, the name stays empty. A
        /// SystemException while building the reader is logged and null is returned, so callers
        /// must check for null. An exception from reading the process type is not caught here.
        /// </summary>
        public static XmlTextReader GetXMLFromResource(string filename)
        {
            string xmlname = string.Empty;
            string processLowStr = SDKWrapper.GetProcessType.ToLower();
            if (processLowStr == "cutinstructions")
            {
                xmlname = m_GCUrl + filename;
            }
            else if (processLowStr == "lscutinstructions")
            {
                xmlname = m_LCUrl + filename;
            }

            XmlTextReader xmlReader = null;
            try
            {
                System.IO.Stream manifestResourceStream = AssemRef.GetManifestResourceStream(xmlname);
                xmlReader = new XmlTextReader(manifestResourceStream);
                // Without a resolver the reader does not fetch external resources, such as DTDs
                // referenced by the XML.
                xmlReader.XmlResolver = null;
            }
            catch (System.SystemException)
            {
                FPDebug.WriteToLog("Failed to GetXMLFromResource from " + filename, DebugLevel.General);
            }
            return xmlReader;
        }
        public static void ShowErrorMsg(Control owner, string message)
        {
            GTPUMessageBox.Show(owner, null, message, TpsRM.GetString("TXT_MSGCAPTION_ERROR"), MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
        }
        public static void ShowExceptionMsg(Control owner, string message)
        {
            GTPUMessageBox.Show(owner, null, message, TpsRM.GetString("TXT_MSGCAPTION_EXCEPTION"), MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
        }
        public static void ShowInfoMsg(Control owner, string message)
        {
            GTPUMessageBox.Show(owner, null, message, TpsRM.GetString("TXT_MSGCAPTION_INFO"), MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
        }
        public static void ShowWarningMsg(Control owner, string message)
        {
            GTPUMessageBox.Show(owner, null, message, TpsRM.GetString("TXT_MSGCAPTION_WARNING"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
        }
        public static string m_cdvDefault = "cdvdefault";
        public static int defaultFric = 100;
        public static int errorFric = 0;
        /// <summary>
        /// These values are distinct powers of two, so any combination of them can be OR-ed into
        /// one int and tested bit by bit.
        /// </summary>
        public static int _CW_FRIC_TUNE = 16;
        public static int _CW_ILC_INIT = 32;
        public static int _CW_ILC_CONT = 64;
        public static int _CW_Process = 1;
        public static int _CW_LASERGAS = 2;
        public static int _UNICODEMSG_LENGTH = 7;
    }
}
