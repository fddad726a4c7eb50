/*
 * Keeps a tool's geometry properties and related tool data as XML strings in attributes on the
 * tool. The constructor reads both back. When an attribute is empty, it loads defaults from a file
 * in the product's app data folder, writing built-in values to that file when it is missing or
 * cannot be read. The Write methods serialize the current objects back into the attributes, so
 * changes are stored on the tool only after those calls.
 */
using System;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ppSupport;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Text;

namespace ProcessPac.ObjectLogic
{
	/// <summary>
	/// Summary description for LgPpTool.
	/// </summary>
	internal class LgPpTool
	{
		public RsToolData ToolData;
		public ProcessPacToolGeometryProperties Properties;
		public ProcessPacToolRelatedToolData RelatedToolData;

		private const string cKeyToolProperties = "ppToolProperties";
		private const string cKeyToolRelatedToolData = "ppToolRelatedToolData";

		public LgPpTool(RsToolData ToolData)
		{
			this.ToolData = ToolData;

			Properties = ReadPropertiesFromObject();

			if (Properties == null)
				Properties = LoadDefaultData(AppSettings.cProductAppDataDirectory + "InitToolGeometryProperties_5_08.xml");
			// The name from the stored XML or the defaults file is replaced, so defaults carry
			// this tool's name.
			Properties.Name = ToolData.Name;

			RelatedToolData = ReadRelatedToolDataFromObject();

			if (RelatedToolData == null)
				RelatedToolData = LoadDefaulRelatedToolData(AppSettings.cProductAppDataDirectory + "InitToolReleatedToolDatas_5_08.xml");
			RelatedToolData.Name = ToolData.Name;
		}

		/// <summary>
		/// Drops the references to the tool and its geometry properties.
		/// </summary>
		public void Dispose()
		{
			ToolData = null;
			Properties = null;
		}

		#region Serializing writing

		/// <summary>
		/// Serialization or attribute errors are logged as a warning instead of being thrown.
		/// </summary>
		public void WritePropertiesToObject()
		{
			try
			{
				var s = new XmlSerializer(typeof(ProcessPacToolGeometryProperties));
				var sb = new StringBuilder();
				s.Serialize(new StringWriter(sb), this.Properties);
				ObjAttributes.WriteString(ToolData, cKeyToolProperties, sb.ToString());
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Warning, "WriteToolPropertiesToObject", ex.Message);
			}
		}

		public void WriteRelatedToolDataToObject()
		{
			try
			{
				var s = new XmlSerializer(typeof(ProcessPacToolRelatedToolData));
				var sb = new StringBuilder();
				s.Serialize(new StringWriter(sb), RelatedToolData);
				ObjAttributes.WriteString(ToolData, cKeyToolRelatedToolData, sb.ToString());
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Warning, "WriteRelatedToolDataToObject", ex.Message);
			}
		}

		#endregion

		#region Serializing reading

		/// <summary>
		/// An empty attribute means nothing was stored and gives null, which sends the constructor
		/// to the defaults. A string that fails to deserialize throws from here, because nothing in
		/// this class catches it.
		/// </summary>
		private ProcessPacToolGeometryProperties ReadPropertiesFromObject()
		{
			ProcessPacToolGeometryProperties Properties = null;

			var ToolProperties = ObjAttributes.ReadString(ToolData, cKeyToolProperties, string.Empty);
			if (ToolProperties.Length > 0)
			{
				var s = new XmlSerializer(typeof(ProcessPacToolGeometryProperties));
				Properties = (ProcessPacToolGeometryProperties) s.Deserialize(new StringReader(ToolProperties));
			}

			return Properties;
		}

		private ProcessPacToolRelatedToolData ReadRelatedToolDataFromObject()
		{
			ProcessPacToolRelatedToolData RelatedToolData = null;

			var ToolData = ObjAttributes.ReadString(this.ToolData, cKeyToolRelatedToolData, string.Empty);
			if (ToolData.Length > 0)
			{
				var s = new XmlSerializer(typeof(ProcessPacToolRelatedToolData));
				RelatedToolData = (ProcessPacToolRelatedToolData) s.Deserialize(new StringReader(ToolData));
			}

			return RelatedToolData;
		}

		#endregion


		#region Serializing default data
		
		/// <summary>
		/// When the file is missing, or any step of reading it fails, built-in values are used and
		/// written to FileName. If that write fails inside the catch, its exception leaves the
		/// method.
		/// </summary>
		private ProcessPacToolGeometryProperties LoadDefaultData(string FileName)
		{
			ProcessPacToolGeometryProperties Properties;
			TextReader TextFileReader = null;
			try
			{
				if (File.Exists(FileName))
				{
					var s = new XmlSerializer(typeof(ProcessPacToolGeometryProperties));
					TextFileReader = new StreamReader(FileName);
					var r = new System.Xml.XmlTextReader(TextFileReader);
					// With no resolver, the reader does not fetch external resources named in the
					// file.
					r.XmlResolver = null;

					Properties = (ProcessPacToolGeometryProperties) s.Deserialize(r);
					TextFileReader.Close();
					Properties.Validate();									// If value < min  ->  value = min
																			// If value > max  ->  value = max
				}
				else
				{
					Properties = new ProcessPacToolGeometryProperties("DefaultToolGeometryProperties", 0.015, new Vector3(0.009501, 0.0, 0.0165), 0.003, new Vector3(0.009501, 0.0, 0.0165), 0.003, 0.001);
					SaveDefaultData(Properties, FileName);
				}
			}
			catch
			{
				if (TextFileReader != null)
					TextFileReader.Close();
				Properties = new ProcessPacToolGeometryProperties("DefaultToolGeometryProperties", 0.015, new Vector3(0.009501, 0.0, 0.0165), 0.003, new Vector3(0.009501, 0.0, 0.0165), 0.003, 0.001);
				SaveDefaultData(Properties, FileName);
			}

			return Properties;
		}

		/// <summary>
		/// Writes the file without a try, so any failure throws to the caller.
		/// </summary>
		private void SaveDefaultData(ProcessPacToolGeometryProperties n, string FileName)
		{
			var s = new XmlSerializer(typeof(ProcessPacToolGeometryProperties));
			TextWriter t = new StreamWriter(FileName);
			s.Serialize(t, n);
			t.Close();
		}

		//------------------------------------------------------------------------------
		//		Default related tool data
		//------------------------------------------------------------------------------

		private ProcessPacToolRelatedToolData LoadDefaulRelatedToolData(string FileName)
		{
	
			// Follows the same pattern as LoadDefaultData for related tool data, but no Validate
			// step runs on what is read.
			ProcessPacToolRelatedToolData Properties;
			TextReader TextFileReader = null;
			try
			{
				if(System.IO.File.Exists(FileName))
				{
					var s = new XmlSerializer(typeof(ProcessPacToolRelatedToolData));
					TextFileReader = new StreamReader(FileName);
					var r = new System.Xml.XmlTextReader(TextFileReader);
					r.XmlResolver = null;

					Properties = (ProcessPacToolRelatedToolData) s.Deserialize(r);
					TextFileReader.Close();
				}
				else
				{
					Properties = new ProcessPacToolRelatedToolData("DefaultToolRelatedToolData", new ABB.Robotics.Math.Vector3(0.009501, 0.0, 0.0165),new ABB.Robotics.Math.Vector3(0.009501, 0.0, 0.0165),new ABB.Robotics.Math.Vector3(0.009501, 0.0, 0.0165));
					SaveDefaultData(Properties, FileName);
				}
			}
			catch
			{
				if (TextFileReader != null)
					TextFileReader.Close();
				Properties = new ProcessPacToolRelatedToolData("DefaultToolRelatedToolData", new ABB.Robotics.Math.Vector3(0.009501, 0.0, 0.0165),new ABB.Robotics.Math.Vector3(0.009501, 0.0, 0.0165),new ABB.Robotics.Math.Vector3(0.009501, 0.0, 0.0165));
				SaveDefaultData(Properties, FileName);
			}
			return Properties;
		}

		private void SaveDefaultData(ProcessPacToolRelatedToolData n, string FileName)
		{
			var s = new XmlSerializer(typeof(ProcessPacToolRelatedToolData));
			TextWriter t = new StreamWriter(FileName);
			s.Serialize(t, n);
			t.Close();
		}
		
		#endregion

	}
}
