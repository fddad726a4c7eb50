using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac;
using ProcessPac.CreateForms;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.RobotConfigurationTools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ProcessPac.PathGeneration
{
    /// <summary>Pass contains a group of Faces and the Wire that they have in common.</summary>
    public class Pass
	{
		#region Declarations
		private WireFaceCollection _wireFaces = new WireFaceCollection();
		#endregion

		#region Constructors /  Destructor
		/// <summary>Constructor for <see cref="Pass"/> object. </summary>
		public Pass()
		{
		}

		/// <summary>Constructor for <see cref="Pass"/> object having feature directly at start</summary>
		/// <param name="wireFaces"><see cref="WireFaceCollection"/> for WireFaces</param>
		public Pass(WireFaceCollection wireFaces)
		{
			_wireFaces = wireFaces;
		}
		#endregion

		#region Properties

		/// <summary>WireFaces for <see cref="Pass"/> object.</summary>
		public WireFaceCollection WireFaces { get { return _wireFaces; } }
		
		/// <summary>Checks whether the <see cref="Pass"/> is closed. </summary>
		public bool Closed
		{
			get 
			{
				if(_wireFaces.Count > 0)
				{
					// A pass is closed when its first start vertex and last end vertex nearly
					// coincide. An empty pass is never closed.
					if (StartVertex.AlmostEquals(EndVertex))
						return true;
					return false;
				}
				return false;
			}
		}

		/// <summary>Length of the <see cref="Pass"/> </summary>
		public double Length
		{
			get 
			{
				double passLength = 0.0;
				Wire prev = null;
				foreach(WireFace wireFace in _wireFaces)
				{
					if(prev != null)
					{ 
						// Gaps between consecutive wires are added to the length. For example,
						// wires of 10 and 20 with a 2-unit gap give 32.
						Vector3 prevEndPoint = prev.EndVertex.Position.TransformPoint(prev.Body.Transform.GlobalMatrix, Matrix4.Identity);
						Vector3 curStartPoint = wireFace.Wire.StartVertex.Position.TransformPoint(wireFace.Wire.Body.Transform.GlobalMatrix, Matrix4.Identity);
						passLength += prevEndPoint.Distance(curStartPoint);
					}
					passLength += wireFace.Wire.Length;
					prev = wireFace.Wire;
				}
				return passLength;
			}
		}

		/// <summary>StartVertex of the <see cref="Pass"/> </summary>
		public Vector3 StartVertex
		{
			get
			{
				return WireFaces[0].Wire.StartVertex.Position.TransformPoint(WireFaces[0].Wire.Body.Transform.GlobalMatrix, Matrix4.Identity);
			}
		}

		/// <summary>EndVertex of the <see cref="Pass"/>. </summary>
		public Vector3 EndVertex
		{
			get
			{
				// Uses the first wire's body transform for the last wire's vertex, so the result
				// is only correct when all wires share one transform.
				return WireFaces[WireFaces.Count - 1].Wire.EndVertex.Position.TransformPoint(WireFaces[0].Wire.Body.Transform.GlobalMatrix, Matrix4.Identity);
			}
		}

		/// <summary>MidVertex of the <see cref="Pass"/>. </summary>
		public Vector3 MiddleVertex
		{
			get
			{
				double dist = 0.0;
				Vector3 midVertex = new Vector3(0.0,0.0,0.0);
				foreach (WireFace wireFace in WireFaces)
				{
					dist += wireFace.Wire.Length;
				}
				dist /= 2.0;

				foreach (WireFace wireFace in WireFaces)
				{
					// Subtracts whole wires until the remaining distance falls inside one. That
					// wire's edges are then scanned, and the midpoint of the first edge that
					// reaches it is returned. An empty pass returns the origin.
					if ((wireFace.Wire.Length) < dist)
					{
						dist -= wireFace.Wire.Length;
					}
					else
					{
						foreach (Coedge coedge in wireFace.Wire.Coedges)
						{
							if ((coedge.Edge.Length) < dist)
							{
								dist -= coedge.Edge.Length;
							}
							else
							{
								midVertex = coedge.Edge.MidPoint;
								return midVertex;
							}
						}
					}
				}
				return midVertex;
			}
		}
		#endregion

		#region Privates
		/// <summary>This method arranges wire sequence of <see cref="Pass"/> object. </summary>
		public void ArrangedWiresSequence()
		{
			if (_wireFaces.Count <= 1)
				return;

			Wire[] wires = _wireFaces.GetWires();
			MathCommon.ArrangeWires(ref wires);

			WireFaceCollection wireFaceNewCollection = new WireFaceCollection();
			foreach (Wire wire in wires)
			{
				// Matches wires by Equals after ArrangeWires. Two wire faces sharing a wire would
				// both map to the first match.
				WireFace wireFace = _wireFaces.GetWireFaceByWire(wire);
				wireFaceNewCollection.Add(wireFace);
			}
			_wireFaces = wireFaceNewCollection;
		}

		/// <summary>This method reverses the direction of the <see cref="Pass"/> object. </summary>
		public void ReverseDirection()
		{
			WireFace[] wireFaces = WireFaces.ToArray();
			WireFaces.Clean();
			foreach(WireFace wireFace in wireFaces)
			{
				wireFace.Wire.ReverseDirection();
				// Inserting each reversed wire at index 0 reverses the order as well, so the old
				// last wire becomes the first.
				WireFaces.Insert(0, wireFace);
			}
		}
		#endregion
	}

	/// <summary>Collection class for holding <see cref="WireFace"/> objects </summary>
	public class WireFaceCollection: ICollection
	{
		#region Declarations
		private ArrayList _wireFaces = new ArrayList();
		#endregion

		#region Constructors /  Destructor
		/// <summary>Default Constructor for <see cref="WireFaceCollection"/>. </summary> 
		public WireFaceCollection()
		{
		}
		#endregion

		#region Properties
		/// <summary>Indexer property for <see cref="WireFace"/> object.</summary>
		public WireFace this [int index]
		{
			get { return _wireFaces[index] as WireFace; }
			set { _wireFaces[index] = value; }
		}

		/// <summary>
		/// Implemented from <see cref="System.Collections.ICollection"/>
		/// </summary>
		public int Count
		{
			get { return _wireFaces.Count; }
		}

		/// <summary>
		/// Implemented from <see cref="System.Collections.ICollection"/>
		/// </summary>
		public bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Implemented from <see cref="System.Collections.ICollection"/>
		/// </summary>
		public object SyncRoot
		{
			get { return this; }
		}
		#endregion

		#region Privates
		/// <summary>Method to add <see cref="WireFace"/>. </summary>
		/// <param name="wireFace">wireface which should be added in the collection</param>
		public void Add(WireFace wireFace)
		{
			_wireFaces.Add(wireFace);
		}

		/// <summary>Method to clean Collection</summary> 
		public void Clean()
		{
			_wireFaces.Clear();
		}

		/// <summary>Method to check whether the <see cref="WireFace"/> object is a part of <see cref="WireFaceCollection"/> object</summary>
		/// <param name="wireFace"><see cref="WireFace"/> which should be checked</param>
		/// <returns>whether the <see cref="WireFace"/> object is a part of <see cref="WireFaceCollection"/> object</returns>
		public bool Contains(WireFace wireFace)
		{
			return _wireFaces.Contains(wireFace);
		}
		
		/// <summary>
		/// Implemented from <see cref="System.Collections.ICollection"/>
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			_wireFaces.CopyTo(array,index);
		}
		/// <summary>
		/// Implemented from <see cref="System.Collections.ICollection"/>
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _wireFaces.GetEnumerator();
		}

		/// <summary>Method to retrieve the <see cref="Wire"/> objects as array from the <see cref="WireFaceCollection"/> object</summary>
		/// <returns><see cref="Wire"/> objects as array</returns>
		public Wire[] GetWires()
		{
			List<Wire> wires = new List<Wire>();
			foreach (Object obj in _wireFaces)
			{
				WireFace wireFace = obj as WireFace;
				wires.Add(wireFace.Wire);
			}
			return wires.ToArray();
		}

		/// <summary>Method to retrieve the <see cref="WireFace"/> objects by the given <see cref="Wire"/> object</summary>
		/// <param name="wire"> <see cref="Wire"/> object</param>
		/// <returns><see cref="WireFace"/> object if found, otherwise null</returns>
		public WireFace GetWireFaceByWire(Wire wire)
		{
			foreach (Object obj in _wireFaces)
			{
				WireFace wireFace = obj as WireFace;
				if (wireFace.Wire.Equals(wire))
				{
					return wireFace;
				}
			}
			return null;
		}

		/// <summary>Method to insert a <see cref="WireFace"/> object at particular position</summary>
		/// <param name="index">position where the <see cref="WireFace"/> Object should be inserted.</param>
		/// <param name="wireFace"><see cref="WireFace"/> object which needs to inserted.</param>
		public void Insert(int index, WireFace wireFace)
		{
			_wireFaces.Insert(index, wireFace);
		}

		/// <summary>Method to remove a <see cref="WireFace"/> object from <see cref="WireFaceCollection"/> object.</summary>
		/// <param name="wireFace">wireface object which needs to be removed. </param>
		public void Remove(WireFace wireFace)
		{
			_wireFaces.Remove(wireFace);
		}

		/// <summary>Method to remove a <see cref="WireFace"/> object at particular posistion</summary>
		/// <param name="index">index from where the <see cref="WireFace"/>object should be removed</param>
		public void RemoveAt(int index)
		{
			_wireFaces.RemoveAt(index);
		}

		/// <summary>Method to represent the current object as an array.</summary>
		public WireFace[] ToArray()
		{
			List<WireFace> wireFaces = new List<WireFace>();
			foreach (WireFace wireFace in _wireFaces)
			{
				wireFaces.Add(wireFace);
			}
			return wireFaces.ToArray();
		}
		#endregion
	}

	/// <summary>WireFace contains a pair of <see cref="Wire"/> object and a <see cref="Face"/> object, where the <see cref="Wire"/> is the Border of the <see cref="Face"/>object. </summary>
	public class WireFace
	{
		#region Declarations
		private Wire _wire;
		private Face _face;
		private bool _reversed;
		#endregion

		#region Constructors /  Destructor
		/// <summary>Constructor for personalized <see cref="WireFace"/>. </summary>
		/// <param name="wire"><see cref="Wire"/> object of the <see cref="Face"/> object</param>
		/// <param name="face"><see cref="Face"/> object of the <see cref="Wire"/> object</param>
		/// <param name="reversed">Wire direction of WireFace.</param>
		public WireFace(Wire wire, Face face, bool reversed)
		{
			_wire = wire;
			_face = face;
			_reversed = reversed;
		}
		#endregion

		#region Properties
		/// <summary>Gets the <see cref="Wire"/> object of the <see cref="WireFace"/> object. </summary>
		public Wire Wire { get { return _wire; } }

		/// <summary>Gets the <see cref="Face"/> object of the <see cref="WireFace"/> object.</summary>
		public Face Face { get { return _face; } }

		/// <summary>Gets whether the direction of teh <see cref="Wire"/> object is reversed in the current <see cref="WireFace"/> object or not. </summary>
		public bool DirectionReversed { get { return _reversed; } }
		#endregion

		#region Privates

		/// <summary>Facets the wire object and retrieves the points contained in it. </summary>
		/// <param name="maxTolerance"></param>
		/// <param name="maxLength"></param>
		/// <param name="maxAngle"></param>
		/// <param name="pointList">List of <see cref="Vector3"/> object</param>
		public void GetFacetPoints(double maxTolerance, double maxLength, double maxAngle, out List<Vector3> pointList, out List<double> parameterList, out List<Edge> edgeList)
		{
			pointList = new List<Vector3>();
			parameterList = new List<double>();
			edgeList = new List<Edge>();
			Edge edge = null;
			int i;
			double start;
			double end;
			Vector3[] data; 
			double[] parameter;
			ParameterRange start_range, end_range;
			
			for (i = 0; i <= _wire.Coedges.Count - 1; i++)
			{
				edge = _wire.Coedges[i].Edge;
				if(!_reversed)
				{
					edge.GetParameterRange(out start_range);
					start = start_range.Start;
					end = start_range.End;
				}
				else
				{
					edge.GetParameterRange(out end_range);
					start = end_range.End;
					end = end_range.Start;
				}
				
				edge.Facet(start, end, maxTolerance, maxLength, maxAngle, out data, out parameter);
				if ((data == null) || (data.Length == 0))
				{
					continue;
				}


				
				// When the range was swapped for a reversed face, the facet output is read
				// backwards so points still run from start to end.
				if (start < end)
				{
					for (int j = 0; j < data.Length; j++)
					{
						pointList.Add(data[j]);
						parameterList.Add(parameter[j]);
						edgeList.Add(edge);
					}
				}
				else
				{
					for (int k = data.Length - 1; k >= 0; k--)
					{
						pointList.Add(data[k]);
						parameterList.Add(parameter[k]);
						edgeList.Add(edge);
					}
				}
			}
		}
		#endregion
	}

	/// <summary>PathFromEdges </summary>
	public class PathFromEdges
	{
		#region Constructors /  Destructor
		/// <summary>Constructor for <see cref="PathFromEdges"/></summary>
		private PathFromEdges()
		{
		}
		#endregion

		#region Privates
		/// <summary>Method to create the <see cref="Pass"/>. </summary>
		/// <param name="joinCurveTolerance">tolerance to create the curve</param>
		/// <param name="edges">collection of the <see cref="Edge"/> objects</param>
		/// <param name="directionReversed">flags indicating the reversal of each Edge.</param>
		/// <param name="pass"><see cref="Pass"/>object</param>
		public static void CreateCurve(double joinCurveTolerance, List<Edge> edges, List<bool> directionReversed, out Pass pass)
		{
			pass = null;
			if(edges != null)
			{
				pass = new Pass();
				for (int i = 0; i < edges.Count; i++)
				{
					Edge edge = edges[i];
					// directionReversed must have at least as many entries as edges; its index is
					// not bounds-checked.
					bool dirReversed = directionReversed[i];
					try
					{
						// Joining an edge with itself turns the single picked edge into a separate
						// body whose wire can be faceted on its own. The new body is given the
						// part's global transform so positions match the picked geometry.
						Body[] jedge = Body.JoinEdges(new Edge[] { edge, edge }, 0);
						Part bodyPart = (Part)edge.Body.Parent;
						jedge[0].Transform.GlobalMatrix = bodyPart.Transform.GlobalMatrix;

						if (jedge[0] != null)
						{
							foreach (Shell shell in jedge[0].Shells)
							{
								foreach (Wire wire in shell.Wires)
								{
									// The face is reached three parents up from the edge. A wrong
									// hierarchy throws, and the catch skips that edge and logs the
									// error, so the pass can contain fewer wire faces than edges.
									pass.WireFaces.Add(new WireFace(wire, (Face)edge.Parent.Parent.Parent, dirReversed));
								}
							}
						}
					}
					catch (Exception ex)
					{
						string error = ex.Message;
						MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "CreateCurve: " + error);
					}
				}
			}
		}

		public static void CreatePointsList(Pass pass, double maxTolerance, double maxLength, double maxAngle, out List<facetPoint> allPointsList)
		{
			allPointsList = new List<facetPoint>();
			// Each facet limit is clamped to at least 0.0001 so zero or negative input cannot
			// produce unbounded point counts.
			if(maxTolerance < 0.0001)
			{
				maxTolerance = 0.0001;
			}
			if(maxLength < 0.0001)
			{
				maxLength = 0.0001;
			}
			if (maxAngle < 0.0001)
			{
				maxAngle = 0.0001;
			}
			
			ObjectLogic.PositionData geometryPositions = new ObjectLogic.PositionData();

			if (pass == null)
			{
				return;
			}

			for (int i = 0; i < pass.WireFaces.Count; i++)
			{
				WireFace wireFace = pass.WireFaces[i];
				Wire wire = wireFace.Wire;
				Face face = wireFace.Face;
				bool reversed = wireFace.DirectionReversed;

				List<Vector3> geometryPoints;
				List<double> parameter;
				List<Edge> edgeOrd;
				wireFace.GetFacetPoints(maxTolerance, maxLength, maxAngle, out geometryPoints, out parameter, out edgeOrd);


				if (geometryPoints != null)
				{
					for (int j = 0; j < geometryPoints.Count; j++)
					{
						Vector3 geometryPos = geometryPoints[j];
						Edge edgeCur = edgeOrd[j];
						geometryPos = geometryPos.TransformPoint(edgeCur.Body.Transform.GlobalMatrix, Matrix4.Identity);

						Matrix4 posFrame = CaculateTargetRCSGlobalFrame(face, edgeCur, reversed, geometryPos);
						// Within each wire face the first facet point is the process start and the
						// last is the process end. A wire face that yields a single point gets
						// only a ProcStart.
						if (j == 0)
						{
							allPointsList.Add(new facetPoint(geometryPos, LgTarget.e_InstructionType.ProcStart, posFrame, false));
						}
						else if (j == geometryPoints.Count - 1)
						{
							allPointsList.Add(new facetPoint(geometryPos, LgTarget.e_InstructionType.ProcEnd, posFrame, false));
						}
						else
						{
							allPointsList.Add(new facetPoint(geometryPos, LgTarget.e_InstructionType.ProcVia, posFrame, false));
						
						}
					}
				}
			}

			//Adding a section to get rid of unecessary corner points
			{
				// Works on a single flat list spanning every wire of the pass, so a pass-end point
				// that coincides with the next pass-start point is treated like any other
				// duplicate and merged.
				int count = allPointsList.Count;
				for (int i = 0; i < count; i++)
				{
					Vector3 preTarget = new Vector3(0, 0, 0);
					Vector3 curTarget = allPointsList[i].Point;
					Vector3 nxtTarget = new Vector3(0, 0, 0);


					if (i > 0)
					{
						preTarget = allPointsList[i - 1].Point;
					}

					bool nxtTargetExists = false;
					if (i < allPointsList.Count - 1)
					{
						nxtTarget = allPointsList[i + 1].Point;
						nxtTargetExists = true;
					}

					//If current target is within 10um of next target, then this target is redundant and can be removed.
					if (nxtTargetExists)
					{
						// Points closer than 0.00001 count as one. The earlier point is dropped
						// and the survivor becomes a via point flagged as a corner. If the dropped
						// point was a ProcStart, the surviving point loses its ProcEnd role as
						// well.
						if (curTarget.Distance(nxtTarget) < 0.00001)
						{
							allPointsList.RemoveAt(i);
							// After RemoveAt(i) the loop guard (i < count - 1) guarantees slot i
							// still exists, so this index never runs past the end.
							allPointsList[i].PointType = LgTarget.e_InstructionType.ProcVia;
                            allPointsList[i].IsCornerPoint = true;
							count--;
							// Steps back after RemoveAt so the element shifted into slot i is
							// compared again. Three coincident points in a row collapse to one.
							i--;
						}
					}
				}
			}
		}//CreatePointsList

        public static RsInstruction CreatePath(List<facetPoint> allPointsList, Vector3 zv, RsInstruction instBefore, ref int lastIndex, string seamName, Process process, Vector3 approachOffset, Vector3 departOffset, Vector3 targetOffSet, Vector3 targetAngleXYS, RobotConfiguration configSetting)
		{
			RsInstruction instSeamStartAdded = null;
			ObjectLogic.PositionData geometryPositions = new ObjectLogic.PositionData();

			for (int i = allPointsList.Count, j = 0; j < i; j++)
			{
				Vector3 curTarget = allPointsList[j].Point;
				Vector3 preTarget = new Vector3(0, 0, 0);
				Vector3 nxtTarget = new Vector3(0, 0, 0);

				if (j > 0)
				{
					preTarget = allPointsList[j - 1].Point;
				}

				if (j < allPointsList.Count - 1)
				{
					nxtTarget = allPointsList[j + 1].Point;
				}

				if (allPointsList[j].PointType == LgTarget.e_InstructionType.ProcStart)
				{
					// The start frame is built from the current and next points; the end frame at
					// 603 is built from the current and previous points. A single-point list gets
					// a zero vector as its neighbour.
					geometryPositions.Add(new Frames(curTarget, nxtTarget, zv, 0, 0x20, 1, false));
				}
				else if (allPointsList[j].PointType == LgTarget.e_InstructionType.ProcVia)
				{
					geometryPositions.Add(new Frames(curTarget, preTarget, nxtTarget, zv, 0x40, 1, false));
				}
				else if (allPointsList[j].PointType == LgTarget.e_InstructionType.ProcEnd)
				{
					geometryPositions.Add(new Frames(curTarget, preTarget, zv, 1, 0x80, 1, false));
				}
				else
				{
					// Any point type other than start, via or end reuses the next point's stored
					// frame. This fails if such a point is last in the list.
					geometryPositions.Add(new Frames(allPointsList[j+1].Frame, 0x80, 1, false));
				}

			}

			// A path needs at least a start and an end, so fewer than two positions produce no
			// instructions and the method returns null.
			if (geometryPositions.Count >= 2)
			{
				instSeamStartAdded = CreatePathInstructions(seamName, process, instBefore, ref lastIndex, geometryPositions, allPointsList, approachOffset, departOffset, targetOffSet, targetAngleXYS, configSetting);
			}
			return instSeamStartAdded;
		}//CreatePath

        public static RsInstruction CreatePathInstructions(string seamName, Process process, RsInstruction instBefore, ref int lastIndex, ObjectLogic.PositionData geometryPositions, List<facetPoint> facetPoints, Vector3 ApproachOffset, Vector3 DepartOffset, Vector3 offSet, Vector3 angleXYS, RobotConfiguration configSetting)
		{
			if (geometryPositions.Count < 2)
			{
				return null;
			}

			int recordCounter = 0;
			Matrix4 nextFrame = geometryPositions[0].Frame;

			RsInstruction newInstruction;
			int nextMotionType = 0x20;
			Process nextProcess = process;
			RsInstruction prevInstruction = instBefore;
			Matrix4 currentFrame = nextFrame;
			Vector3 posOffset = offSet;
			Vector3 angOffset = angleXYS;
			int currMotionType = geometryPositions[0].MotionType;
			bool circTarget = geometryPositions[0].IsCircTarget;
            bool isCurrWeldOn = true;
            string curSeamName = seamName;
			Vector3 currApproachOffset = ApproachOffset;
            RobotConfiguration robotConfig = configSetting;
			// The first instruction carries the seam name and the approach offset. Interior
			// instructions get an empty name and a zero approach offset, and the last instruction
			// gets the depart offset.
			newInstruction = LgPathHelper.CreateWeldInstruction(nextMotionType, nextProcess, prevInstruction, currentFrame, posOffset, angOffset, currMotionType, circTarget, isCurrWeldOn, ref lastIndex, curSeamName, currApproachOffset, robotConfig);
			recordCounter++;

			RsInstruction previousInstruction = newInstruction;

			// Only interior positions run through here. Index 0 was emitted above as the start and
			// Count-1 is emitted below as the end, so corner flags on the first or last point are
			// never read. The loop indexes facetPoints with the same i, so the two lists must stay
			// the same length and order.
			for (int i = 1; i < geometryPositions.Count - 1; i++)
			{
				nextMotionType = 0x40;
				nextProcess = process;
				
				posOffset = offSet;
				angOffset = angleXYS;
				currMotionType = geometryPositions[i].MotionType;
				circTarget = geometryPositions[i].IsCircTarget;
                isCurrWeldOn = true;
				curSeamName = string.Empty;
				currApproachOffset = new Vector3(0.0, 0.0, 0.0);
                robotConfig = configSetting;

                // Corner points get extra targets around them so the tool keeps its frame into and
                // out of the corner. The lead-in target is 10e-3 before the corner, added only
                // when the previous frame is more than 0.01 away.
                if (facetPoints[i].IsCornerPoint)
				{
					if(geometryPositions[i - 1].Frame.Translation.Distance(geometryPositions[i].Frame.Translation) > 0.01)
					{
						prevInstruction = previousInstruction;
						nextFrame = geometryPositions.FrameBefore(i, -10*Math.Pow(10, -3));
						previousInstruction = LgPathHelper.CreateWeldInstruction(nextMotionType, nextProcess, prevInstruction, nextFrame, posOffset, angOffset, currMotionType, circTarget, isCurrWeldOn, ref lastIndex, curSeamName, currApproachOffset, robotConfig);
						recordCounter++;
					}
				}

				prevInstruction = previousInstruction;
				nextFrame = geometryPositions[i].Frame;
				previousInstruction = LgPathHelper.CreateWeldInstruction(nextMotionType, nextProcess, prevInstruction, nextFrame, posOffset, angOffset, currMotionType, circTarget, isCurrWeldOn, ref lastIndex, curSeamName, currApproachOffset, robotConfig);
				recordCounter++;
				if (facetPoints[i].IsCornerPoint)
				{
					// The lead-out target is 10e-3 after the corner. Its distance threshold is
					// 0.02, not the 0.01 used for the lead-in.
					if (geometryPositions[i + 1].Frame.Translation.Distance(geometryPositions[i].Frame.Translation) > 0.02)
					{
						prevInstruction = previousInstruction;
						nextFrame = geometryPositions.FrameAfter(i, 10*Math.Pow(10, -3));
						previousInstruction = LgPathHelper.CreateWeldInstruction(nextMotionType, nextProcess, prevInstruction, nextFrame, posOffset, angOffset, currMotionType, circTarget, isCurrWeldOn, ref lastIndex, curSeamName, currApproachOffset, robotConfig);
						recordCounter++;
					}
				}
			}

			//Do last wld instruction
			nextMotionType = 0x80;
			nextProcess = process;
			prevInstruction = previousInstruction;
			nextFrame = geometryPositions[geometryPositions.Count - 1].Frame;
			posOffset = offSet;
			angOffset = angleXYS;
			currMotionType = geometryPositions[geometryPositions.Count - 1].MotionType;
			circTarget = geometryPositions[geometryPositions.Count - 1].IsCircTarget;
            isCurrWeldOn = true;
			curSeamName = string.Empty;
			currApproachOffset = DepartOffset;
            robotConfig = configSetting;

			RsInstruction lastInstruction = LgPathHelper.CreateWeldInstruction(nextMotionType, nextProcess, prevInstruction, nextFrame, posOffset, angOffset, currMotionType, circTarget, isCurrWeldOn, ref lastIndex, curSeamName, currApproachOffset, robotConfig);
			recordCounter++;

			return lastInstruction;
		}//CreatePathInstructions

        public static Matrix4 CaculateTargetRCSGlobalFrame(Face selectedFace, Edge edge, bool edgeDirectionReversed, Vector3 TargetPosition)
        {
            bool reverseDir = edgeDirectionReversed;
            Edge currentEdge = edge;

            //Get Surface Normal at the picked position
            Vector3 SurfaceNormal = new Vector3();
            Vector3 wcsPos = new Vector3();
            selectedFace.GetNormalToSurface(TargetPosition, ref wcsPos, ref SurfaceNormal);
            SurfaceNormal.Normalize();

            // The tangent is looked up in the edge body's local space, so the global target is
            // mapped back first. The result is mapped to global at 724 only after any reversal.
            Vector3 nTangentVector = currentEdge.GetTangent(TargetPosition.TransformPoint(Matrix4.Identity, currentEdge.Body.Transform.GlobalMatrix));
            if (reverseDir)
            {
                nTangentVector = nTangentVector.Multiply(-1.0);
            }
            nTangentVector = nTangentVector.TransformVector(currentEdge.Body.Transform.GlobalMatrix, Matrix4.Identity);
            nTangentVector.Normalize();

            Vector3 nTangentVector_X = nTangentVector;
            Vector3 nSurfaceNormal_Z = SurfaceNormal;

            //Just to check that theTangent direction is not the same as Normal direction. If that's the case we need to adjust the Z (SurfaceNormal_Z) a bit to avoid errors when we do cross product.
            if (nTangentVector_X.AlmostEquals(nSurfaceNormal_Z) || nTangentVector.AlmostEquals(nSurfaceNormal_Z.Multiply(-1.0)))
            {
                if (nTangentVector_X.z >= nSurfaceNormal_Z.z)
                {
                    nSurfaceNormal_Z.z += 0.001;
                }
                else
                {
                    nSurfaceNormal_Z.z -= 0.001;
                }
            }

            Vector3 nTangentVector_Y;
            // Y = Z × X, then X is rebuilt as Y × Z. This keeps the normal as the tool Z and makes
            // X the tangent projected onto the surface plane, giving a right-handed orthogonal
            // frame.
            nTangentVector_Y = nSurfaceNormal_Z.Cross(nTangentVector_X);
            nTangentVector_X = nTangentVector_Y.Cross(nSurfaceNormal_Z);

            nTangentVector_X.Normalize();
            nTangentVector_Y.Normalize();
            nSurfaceNormal_Z.Normalize();

            Matrix4 posFrame = new Matrix4(nTangentVector_X, nTangentVector_Y, nSurfaceNormal_Z, TargetPosition);
            return posFrame;
        }

        #endregion
    }
}
