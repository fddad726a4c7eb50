/*
 * Stores two initial Matrix4 transforms, InitRCSMat and InitTCPMat, and a rotation angle, and
 * converts them to and from an XML string with XmlSerializer. The default constructor sets both
 * matrices to identity and the angle to zero.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Math;

namespace ProcessPac
{
	namespace ppSupport
	{
		public class TargetOptimizeData
		{
			public Matrix4 InitRCSMat;
			public Matrix4 InitTCPMat;
			public double RotationAngle;

			public TargetOptimizeData()
			{
				InitRCSMat = Matrix4.Identity;
				InitTCPMat = Matrix4.Identity;
				RotationAngle = 0;
			}

			public TargetOptimizeData(Matrix4 rcsMat,Matrix4 tcpMat,double angle)
			{
				InitRCSMat = rcsMat;
				InitTCPMat = tcpMat;
				RotationAngle = angle;
			}

			public static string GetAttributeString(TargetOptimizeData optData)
			{				
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(TargetOptimizeData));
				StringBuilder builder = new StringBuilder();
                
				xmlSerializer.Serialize(new StringWriter(builder), optData);
				return builder.ToString();
			}

			public static TargetOptimizeData GetObjectFromAttributeString(string attrStr)
			{
				XmlSerializer xmlDeserializer = new XmlSerializer(typeof(TargetOptimizeData));
				StringReader reader = new StringReader(attrStr);
				// Unlike PathGenerateData, no version upgrade is applied after deserializing.
				TargetOptimizeData retObj = xmlDeserializer.Deserialize(reader) as TargetOptimizeData;

				return retObj;
			}


		}
	}
}
