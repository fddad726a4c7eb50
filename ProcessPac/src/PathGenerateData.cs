/*
 * XML-serializable settings for generating a path: the chosen edges, plus interpolation,
 * instruction, lead-in/lead-out and axis configuration data. An object round-trips to a string
 * through XmlSerializer, and deserialization always upgrades it to version 1, which swaps axis
 * configuration types 0 and 1. EdgeInfo stores an edge as a part name plus an index chain through
 * bodies, shells, faces or wires, loops and coedges, and resolves that chain back against a
 * station.
 */
using System;
using System.Collections.Generic;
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
		public class PathGenerateData
		{
			public List<EdgeInfo> EdgeList;
			public InterpolationInfo InterpInfo;
			public InstConfigurationInfo ConfigInfo;
			public LeadDataInfo LeadInfo;
			public AxisConfigurationInfo AxisConfigInfo;
			/// <summary>
			/// Version 0 data has AxisConfigType values 0 and 1 swapped relative to version 1, as
			/// UpdateToNewVersion shows.
			/// </summary>
			public int Version;

			public PathGenerateData()
			{
				EdgeList = new List<EdgeInfo>();
				InterpInfo = new InterpolationInfo();
				ConfigInfo = new InstConfigurationInfo();
				LeadInfo = new LeadDataInfo();
				AxisConfigInfo = new AxisConfigurationInfo();

				Version = 0;	// Old Version
			}

			/// <summary>
			/// Makes a deep copy by serializing and deserializing, so the copy also goes through
			/// the version upgrade. For example, a fresh object with Version 0 and AxisConfigType 0
			/// comes back with Version 1 and AxisConfigType 1.
			/// </summary>
			public PathGenerateData Copy()
			{
				string attrStr = PathGenerateData.GetAttributeString(this);
				return PathGenerateData.GetObjectFromAttributeString(attrStr);
			}

			public void UpdateToNewVersion(int newVersion)
			{
				// Only the upgrade to version 1 is defined. A target at or below the current
				// version does nothing, so a second call never swaps the values back.
				if(newVersion > Version)
				{
					if(newVersion == 1)
					{
						// Update the AxisConfigType to the new definition
						if(AxisConfigInfo.AxisConfigType == 0)
						{
							AxisConfigInfo.AxisConfigType = 1;
						}
						else if(AxisConfigInfo.AxisConfigType == 1)
						{
							AxisConfigInfo.AxisConfigType = 0;
						}

						Version = newVersion;	
					}
				}
			}

			public static string GetAttributeString(PathGenerateData pathGenData)
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(PathGenerateData));
				StringBuilder builder = new StringBuilder();

				// XmlSerializer writes the public fields, so every public field here and in the
				// nested types becomes part of the string.
				xmlSerializer.Serialize(new StringWriter(builder), pathGenData);
				return builder.ToString();
			}

			public static PathGenerateData GetObjectFromAttributeString(string attrStr)
			{
				XmlSerializer xmlDeserializer = new XmlSerializer(typeof(PathGenerateData));
				StringReader reader = new StringReader(attrStr);
				PathGenerateData retObj = xmlDeserializer.Deserialize(reader) as PathGenerateData;

				// Update version and convert to v1
				retObj.UpdateToNewVersion(1);

				return retObj;
			}
		}

		public class EdgeInfo
		{
			public string PartName;
			public int BodyIndex;
			public int ShellIndex;
			public int FaceIndex;
			public int LoopIndex;
			public int WireIndex;
			public int CoedgeIndex;
			public bool IsWire;
			public bool IsCircular;
			public bool IsConstant;
			public bool IsReversed;


			public EdgeInfo()
			{
			}

			public EdgeInfo Clone()
			{
				EdgeInfo tempInfo = new EdgeInfo();
				tempInfo.PartName = PartName;
				tempInfo.BodyIndex = BodyIndex;
				tempInfo.ShellIndex = ShellIndex;
				tempInfo.FaceIndex = FaceIndex;
				tempInfo.LoopIndex = LoopIndex;
				tempInfo.WireIndex = WireIndex;
				tempInfo.CoedgeIndex = CoedgeIndex;
				tempInfo.IsWire = IsWire;
				tempInfo.IsCircular = IsCircular;
				tempInfo.IsConstant = IsConstant;
				tempInfo.IsReversed = IsReversed;

				return tempInfo;
			}

			/// <summary>
			/// The part is looked up by name among the station's top-level components first, then
			/// found by recursive search. IsWire chooses the wire path over the face/loop path. Any
			/// exception, such as an index out of range, yields null.
			/// </summary>
			public static Edge GetEdge(Station station,EdgeInfo edgeInfo)
			{
				Edge tempEdge = null;

				try
				{
					Part tempPart = station.GraphicComponents[edgeInfo.PartName] as Part;
					if(tempPart == null)
					{
						tempPart = GetPartByName(station, edgeInfo.PartName);
					}
					if(tempPart != null)
					{
						if(edgeInfo.IsWire)
						{
							tempEdge = tempPart.Bodies[edgeInfo.BodyIndex].Shells[edgeInfo.ShellIndex].Wires[edgeInfo.WireIndex].Coedges[edgeInfo.CoedgeIndex].Edge;
						}
						else
						{
							tempEdge = tempPart.Bodies[edgeInfo.BodyIndex].Shells[edgeInfo.ShellIndex].Faces[edgeInfo.FaceIndex].Loops[edgeInfo.LoopIndex].Coedges[edgeInfo.CoedgeIndex].Edge;
						}
					}
				}
				catch
				{
					tempEdge = null;	// Failed to get the automation data
				}
				return tempEdge;
			}
			public static Face GetFace(Station station, EdgeInfo edgeInfo)
			{
				Face tempFace = null;

				// Wire edges have no face, so null is returned before any lookup. A null station
				// falls back to the active project.
				if(edgeInfo.IsWire)
				{
					return tempFace;
				}
				try
				{
					if(station == null)
					{
						station = Project.ActiveProject as Station;
					}

					Part tempPart = station.GraphicComponents[edgeInfo.PartName] as Part;
					if(tempPart == null)
					{
						tempPart = GetPartByName(station, edgeInfo.PartName);
					}
					if(tempPart != null)
					{
						tempFace = tempPart.Bodies[edgeInfo.BodyIndex].Shells[edgeInfo.ShellIndex].Faces[edgeInfo.FaceIndex];
					}
				}
				catch
				{
					tempFace = null;	// Failed to get the automation data
				}
				return tempFace;
			}

			/// <summary>
			/// Searches depth first, descending into every component that holds children; such
			/// components are only searched, never matched themselves. A leaf matches when its
			/// TypeDisplayName is "Part" and its name is equal, and the first match found is
			/// returned.
			/// </summary>
			private static Part GetPartByName(IHasGraphicComponents comps,string partName)
			{
				if(comps == null)
				{
					return null;
				}

				Part tempPart = null;
				foreach(GraphicComponent graphicComp in comps.GraphicComponents)
				{
					if(graphicComp is IHasGraphicComponents)
					{
						tempPart = GetPartByName(graphicComp as IHasGraphicComponents, partName);
						if(tempPart == null)
						{
							continue;
						}
						break;
					}
					else
					{
						if(graphicComp.TypeDisplayName == "Part" && graphicComp.Name == partName)
						{
							tempPart = graphicComp as Part;
							break;
						}
					}
				}

				return tempPart;
			}
		}

		public class InterpolationInfo
		{
			public double RotateAngleX;
			public double StartInFirst;
			public double EndInLast;
			public double LinearMaxDist;
			public double CornerDist;
			public double MinDist;
			public double CircularMaxDist;
			public double MaxRadius;
			public double ChordDist;

			public int LastUsedSegmentType;

			public InterpolationInfo()
			{
			}
		}

		public class InstConfigurationInfo
		{
			public string CutName;
			public string TemplateName;
			public string ToolName;
			public string WorkObjectName;
			public bool IsUseTargetSetting;
			public double OffsetX;
			public double OffsetY;
			public double OffsetZ;
			public double AngleX;
			public double AngleY;
			public double AngleZ;
			public bool IsModifyApproach;
			public double ApproachOffsetX;
			public double ApproachOffsetY;
			public double ApproachOffsetZ;
			public bool IsModifyDepart;
			public double ModifyOffsetX;
			public double ModifyOffsetY;
			public double ModifyOffsetZ;

			public InstConfigurationInfo()
			{}
		}

		public class LeadDataInfo
		{
			public bool SetLeadIn;
			public int LeadInType;
			public double LeadInAngleOrRadius;
			public double LeadInDistance;
			public bool SetLeadOut;
			public int LeadOutType;
			public double LeadOutAngleOrRadius;
			public double LeadOutDistance;

			public double OverLap;
			public int MaterialSide;

			public LeadDataInfo()
			{
			}
		}

		public class AxisConfigurationInfo
		{
			public int AxisConfigType;
			public int SubType;
			public Matrix4 UserDefOrientation;
			public bool IsSetDefOrientation;
			public double ToolRorationAngle;


			public AxisConfigurationInfo()
			{
				// A new object starts at type 0, which becomes 1 once it goes through a
				// serialization round trip.
				AxisConfigType = 0;
			}
		}
	}
}
