/*
 * Static geometry helpers for path generation on RobotStudio geometry. They cover a rotation-side
 * test, arc-length sampling of an edge, projecting a point onto a line, and putting wires and
 * edges into connected chains. The chaining code forms one pipeline: ArrangeEdges walks a wire's
 * edges outward from its first coedge, and GetVertexOfWire reads the chain's outer vertices from
 * that order. The tolerance overload of FindClosestWire compares those vertices in world
 * coordinates, and JoinCurves uses it to merge wires greedily. ArrangeWires uses the vertex-based
 * FindClosestWire overloads instead and can reverse the wires it is given.
 */
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
namespace ProcessPac.PathGeneration
{
    /// <summary>
    /// Has no fields and every member is static, so calls share no state; only the geometry objects
    /// passed in can be changed.
    /// </summary>
    class MathCommon
    {
        /// <summary>
        /// Builds a basis with x = vectorFrom, y = rotationAxis × vectorFrom and z = rotationAxis,
        /// then expresses vectorTo in it. Returns true when vectorTo's y coordinate is zero or
        /// positive, meaning it lies on the side that a right-handed rotation of vectorFrom about
        /// the axis reaches first.
        /// </summary>
        public static bool CaculateSign(Vector3 vectorFrom, Vector3 vectorTo,Vector3 rotationAxis)
        {
            Matrix4 m1 = new Matrix4();
            m1.x = new Vector4(vectorFrom, 0);
            m1.y = new Vector4(rotationAxis.Cross(vectorFrom), 0);
            m1.z = new Vector4(rotationAxis, 0);
            // The zero translation makes MultiplyPoint a pure change of basis, so vectorTo is
            // treated as a direction, not as a position.
            m1.t = new Vector4(0, 0, 0, 1);
            m1.x.Normalize();
            m1.y.Normalize();
            m1.z.Normalize();
            // Because the basis vectors are normalized to positive lengths, only their directions
            // set the sign of v1.y.
            Vector3 v1 = m1.Inverse().MultiplyPoint(vectorTo);
            // Example: vectorFrom (1,0,0) and axis (0,0,1) give y axis (0,1,0). A vectorTo of
            // (0,-1,0) gives v1.y = -1 and returns false. A vectorTo equal to vectorFrom gives 0
            // and returns true.
            if (v1.y < 0)
            {
                return false;
            }
            else if (v1.y >= 0)
            {
                return true;
            }
            else
            {
                // Reached only when v1.y is NaN, because both comparisons are then false.
                throw new Exception("CaculateSign get a exception.");
            }
        }
        /// <summary>
        /// Samples the edge at arc lengths from the smaller to the larger bound in steps of length.
        /// Each sample's curve parameter and point go into the parallel output arrays. The last
        /// sample always sits exactly at the upper bound.
        /// </summary>
        public static void FacetEdgeByLength(Edge edge, double startLength, double endLength, double length, out Vector3[] points, out double[] parameters)
        {
            // Swapping the bounds lets callers pass them in either order. The samples always run
            // from the smaller length to the larger.
            if (startLength > endLength)
            {
                double temp = endLength;
                endLength = startLength;
                startLength = temp;
            }
            List<Vector3> pointList = new List<Vector3>();
            List<double> parameterList = new List<double>();
            // Example: bounds 0 and 10 with step 4 give lengths 0, 4, 8 and the clamped 10, so
            // four points. Equal bounds give a single point.
            for (double i = startLength; i <= endLength; )
            {
                double parameter = edge.GetParameterAtLength(i);
                Vector3 point = edge.GetPointAtParameter(parameter);
                pointList.Add(point);
                parameterList.Add(parameter);
                // Stops only after the sample at endLength has been added, so the end of the range
                // is always included.
                if (i >= endLength)
                {
                    break;
                }
                else
                {
                    i += length;
                    // Clamping the overshoot to endLength makes the final interval shorter than
                    // length instead of skipping the end.
                    if (i > endLength)
                    {
                        i = endLength;
                    }
                }
            }
            points = pointList.ToArray();
            parameters = parameterList.ToArray();

        }

        /// <summary>
        /// Finds the foot of the perpendicular from point onto the infinite line through linePoint
        /// with direction line. It builds a plane that contains the line, faces toward point, and
        /// projects point onto that plane.
        /// </summary>
        public static void GetNormalFromPointToLine(Vector3 point, Vector3 line, Vector3 linePoint, out Vector3 hitPoint)
        {
            hitPoint = new Vector3();
            // A zero direction vector has no defined line, so the method throws before any
            // geometry is built.
            if (line.Length() <= 0)
            {
                throw new Exception("line's length can not be 0!");
            }
            Vector3 vTemp1 = point.Subtract(linePoint);
            if (vTemp1.Length() > 0)
            {
                // vTemp2 is normal to the plane spanned by the line and the offset to point. It is
                // zero when point lies on the line.
                Vector3 vTemp2 = vTemp1.Cross(line);
                if (vTemp2.Length() > 0)
                {
                    // vNorTemp lies in that plane and is perpendicular to the line. A plane
                    // through linePoint with this normal therefore contains the line, and
                    // projecting onto it drops point straight onto the line.
                    Vector3 vNorTemp = line.Cross(vTemp2);
                    Plane planeTemp = new Plane(vNorTemp, linePoint);
                    // Example: line (1,0,0), linePoint at the origin and point (2,3,0) give vTemp2
                    // (0,0,-3) and normal (0,3,0). The projection is (2,0,0).
                    hitPoint = planeTemp.ProjectPoint(point);
                    return;
                }
                else
                {
                    // When point is collinear with the line, the projection is not computed and
                    // hitPoint is linePoint.
                    hitPoint = linePoint;
                    return;
                }
            }
            else
            {
                // When point coincides with linePoint, that point is already the foot of the
                // perpendicular.
                hitPoint = linePoint;
                return;
            }
        }

        /// <summary>
        /// Returns the first and last vertex of the wire's edges in chain order, taken from
        /// ArrangeEdges. The wire must have at least one coedge, because the lists are indexed at
        /// 0.
        /// </summary>
        public static void GetVertexOfWire(Wire wire, out Vector3 startVertex, out Vector3 endVertex)
        {
            List<Edge> arrangedEdges = new List<Edge>();
            List<bool> arrangedEdgeDirections = new List<bool>();
            ArrangeEdges(wire, out arrangedEdges, out arrangedEdgeDirections);
            // A true direction means the edge is walked from start to end, so its StartVertex
            // begins the chain. A false direction means its EndVertex does.
            if (arrangedEdgeDirections[0])
            {
                startVertex = arrangedEdges[0].StartVertex.Position;
            }
            else
            {
                startVertex = arrangedEdges[0].EndVertex.Position;
            }
            // The same rule applied to the last edge: a forward edge ends the chain at its
            // EndVertex, a reversed one at its StartVertex.
            if (arrangedEdgeDirections[arrangedEdgeDirections.Count - 1])
            {
                endVertex = arrangedEdges[arrangedEdges.Count - 1].EndVertex.Position;
            }
            else
            {
                endVertex = arrangedEdges[arrangedEdges.Count - 1].StartVertex.Position;
            }
        }

        #region JoinCurves

        /// <summary>
        /// Join the curves in the input order.
        /// </summary>
        public static Body[] JoinCurves(Wire[] wires, double tolerance)
        {
            // A tolerance of zero or less skips gap closing: the wires go straight to
            // Body.JoinCurves, an empty array returns null, and a single wire is passed twice.
            if (tolerance <= 0)
            {
                if (wires.Length == 0)
                    return null;
                else if (wires.Length == 1)
                    return Body.JoinCurves(new Wire[] { wires[0], wires[0] });
                else
                    return Body.JoinCurves(wires);
            }

            // resWires holds the wires still waiting to be merged, with the current candidate at
            // index 0. joinedWires collects the wires that could not be extended further.
            List<Wire> joinedWires = new List<Wire>();
            List<Wire> resWires = new List<Wire>();

            resWires.AddRange(wires);

            // Every pass either moves one wire to joinedWires or swaps two wires for one merged
            // wire. The pending list shrinks each time, so the loop ends.
            while (resWires.Count > 0)
            {
                Wire firstWire = resWires[0];
                resWires.Remove(firstWire);

                Wire firstWire_prev = null;
                Wire firstWire_next = null;

                // firstWire_prev is the nearest wire whose closest endpoint lies within tolerance.
                // firstWire_next is a straight line bridging the gap, or null when the endpoints
                // already touch.
                FindClosestWire(firstWire, resWires.ToArray(), tolerance, out firstWire_prev, out firstWire_next);

                if (firstWire_prev != null)
                {
                    if (firstWire_next != null)
                    {
                        // The bridging line is joined together with both wires, so a gap up to the
                        // tolerance is filled by a straight segment.
                        Body[] joinBodies = Body.JoinCurves(new Wire[] { firstWire, firstWire_prev, firstWire_next });
                        // One resulting body means the join succeeded. Its wire replaces both
                        // inputs at the front of the list, so it is tried again against the
                        // remaining wires. Example: A, B and C touching end to end become AB, then
                        // ABC.
                        if (joinBodies.Length == 1)
                        {
                            resWires.Remove(firstWire_prev);
                            resWires.Insert(0, joinBodies[0].Shells[0].Wires[0]);
                        }
                        else
                        {
                            // When the join yields several bodies, only firstWire is finished. The
                            // neighbor stays pending and gets its own turn later.
                            joinedWires.Add(firstWire);
                        }
                    }
                    else
                    {
                        Body[] _joinBodies = Body.JoinCurves(new Wire[] { firstWire, firstWire_prev });
                        if (_joinBodies.Length == 1)
                        {
                            resWires.Remove(firstWire_prev);
                            resWires.Insert(0, _joinBodies[0].Shells[0].Wires[0]);
                        }
                        else
                        {
                            joinedWires.Add(firstWire);
                        }
                    }
                }
                else
                {
                    // With no wire within tolerance, firstWire cannot grow and is finished as it
                    // is.
                    joinedWires.Add(firstWire);
                }
            }

            // An empty input with a positive tolerance returns null. A single result is passed
            // twice, as in the zero-tolerance branch.
            if (joinedWires.Count == 0)
            {
                return null;
            }
            else if (joinedWires.Count == 1)
            {
                return Body.JoinCurves(new Wire[] { joinedWires[0], joinedWires[0] });
            }
            else
            {
                return Body.JoinCurves(joinedWires.ToArray());
            }
        }

        /// <summary>
        /// Among searchListofWires, finds the wire whose nearest endpoint pair with currentWire is
        /// within tolerance and smallest. When the gap is nonzero, it also builds a straight line
        /// wire across that gap as connectWire.
        /// </summary>
        public static void FindClosestWire(Wire currentWire, Wire[] searchListofWires, double tolerance, out Wire findWire, out Wire connectWire)
        {
            // Starting the minimum at the tolerance means only pairs no farther apart than the
            // tolerance can be selected. findWire stays null when none are.
            double minDistance = tolerance;
            findWire = null;
            connectWire = null;

            Vector3 vStart, vEnd;
            // The endpoints come from the arranged edge order, so they are the true ends of
            // multi-edge wires.
            GetVertexOfWire(currentWire, out vStart, out vEnd);

            // Each wire's vertices are mapped through its body's global matrix, so wires on
            // differently placed bodies are compared in one frame.
            vStart = vStart.TransformPoint(currentWire.Body.Transform.GlobalMatrix, Matrix4.Identity);
            vEnd = vEnd.TransformPoint(currentWire.Body.Transform.GlobalMatrix, Matrix4.Identity);

            foreach (Wire tmpWire in searchListofWires)
            {
                Vector3 vStart_tmp, vEnd_tmp;
                GetVertexOfWire(tmpWire, out vStart_tmp, out vEnd_tmp);

                vStart_tmp = vStart_tmp.TransformPoint(tmpWire.Body.Transform.GlobalMatrix, Matrix4.Identity);
                vEnd_tmp = vEnd_tmp.TransformPoint(tmpWire.Body.Transform.GlobalMatrix, Matrix4.Identity);

                double distance_ss = vStart.Distance(vStart_tmp);
                double distance_se = vStart.Distance(vEnd_tmp);
                double distance_es = vEnd.Distance(vStart_tmp);
                double distance_ee = vEnd.Distance(vEnd_tmp);

                // Only the closest of the four endpoint pairings is considered for each wire. Ties
                // are settled in the order start-start, start-end, end-start, end-end.
                if (distance_ss <= distance_se && distance_ss <= distance_es && distance_ss <= distance_ee)
                {
                    // The comparison uses <=, so a later wire at exactly the current minimum
                    // distance replaces an earlier one.
                    if (distance_ss <= minDistance)
                    {
                        minDistance = distance_ss;
                        findWire = tmpWire;
                        if (distance_ss > 0)
                        {
                            Vector3 _vTemp1 = vStart;
                            Vector3 _vTemp2 = vStart_tmp;
                            // Distances above zero that AlmostEquals still treats as coincident
                            // need no bridge, so connectWire stays null.
                            if (_vTemp1.AlmostEquals(_vTemp2))
                            {
                                connectWire = null;
                            }
                            else
                            {
                                try
                                {
                                    Body body = Body.CreateLine(_vTemp1, _vTemp2);
                                    connectWire = body.Shells[0].Wires[0];
                                }
                                catch (Exception e)
                                {
                                    // If the line cannot be created, findWire is still reported
                                    // but without a bridge. JoinCurves then tries the join without
                                    // one.
                                    string error = e.Message;
                                    connectWire = null;
                                }
                            }

                        }
                        else
                        {
                            connectWire = null;
                        }
                    }
                }
                else if (distance_se <= distance_ss && distance_se <= distance_es && distance_se <= distance_ee)
                {
                    if (distance_se <= minDistance)
                    {
                        minDistance = distance_se;
                        findWire = tmpWire;
                        if (distance_se > 0)
                        {
                            Vector3 _vTemp1 = vStart;
                            Vector3 _vTemp2 = vEnd_tmp;
                            if (_vTemp1.AlmostEquals(_vTemp2))
                            {
                                connectWire = null;
                            }
                            else
                            {
                                try
                                {
                                    Body body = Body.CreateLine(_vTemp1, _vTemp2);
                                    connectWire = body.Shells[0].Wires[0];
                                }
                                catch (Exception e)
                                {
                                    string error = e.Message;
                                    connectWire = null;
                                }
                            }

                        }
                        else
                        {
                            connectWire = null;
                        }
                    }
                }
                else if (distance_es <= distance_ss && distance_es <= distance_se && distance_es <= distance_ee)
                {
                    if (distance_es <= minDistance)
                    {
                        minDistance = distance_es;
                        findWire = tmpWire;
                        if (distance_es > 0)
                        {
                            Vector3 _vTemp1 = vEnd;
                            Vector3 _vTemp2 = vStart_tmp;
                            if (_vTemp1.AlmostEquals(_vTemp2))
                            {
                                connectWire = null;
                            }
                            else
                            {
                                try
                                {
                                    Body body = Body.CreateLine(_vTemp1, _vTemp2);
                                    connectWire = body.Shells[0].Wires[0];
                                }
                                catch (Exception e)
                                {
                                    string error = e.Message;
                                    connectWire = null;
                                }
                            }

                        }
                        else
                        {
                            connectWire = null;
                        }
                    }
                }
                else if (distance_ee <= minDistance)
                {
                    minDistance = distance_ee;
                    findWire = tmpWire;
                    if (distance_ee > 0)
                    {
                        Vector3 _vTemp1 = vEnd;
                        Vector3 _vTemp2 = vEnd_tmp;
                        if (_vTemp1.AlmostEquals(_vTemp2))
                        {
                            connectWire = null;
                        }
                        else
                        {
                            try
                            {
                                Body body = Body.CreateLine(_vTemp1, _vTemp2);
                                connectWire = body.Shells[0].Wires[0];
                            }
                            catch (Exception e)
                            {
                                string error = e.Message;
                                connectWire = null;
                            }

                        }
                    }
                    else
                    {
                        connectWire = null;
                    }
                }

            }
        }

        #endregion // JoinCurves

        /// <summary>
        /// Orders wires into one chain by repeatedly attaching the closest remaining wire to either
        /// end of the chain. Wires are reversed as needed, and the array is replaced with the
        /// result. An array of zero or one wire is left unchanged.
        /// </summary>
        public static void ArrangeWires(ref Wire[] wires)
        {
            if (wires.Length > 1)
            {
                List<Wire> arrangedWires = new List<Wire>();
                List<Wire> selectedWires = new List<Wire>();
                selectedWires.AddRange(wires);

                // The chain is seeded with the first wire in its given direction. Every other wire
                // is oriented relative to it.
                arrangedWires.Add(wires[0]);
                selectedWires.Remove(wires[0]);

                while (selectedWires.Count > 0)
                {
                    // The chain's outer endpoints are read again on each pass, because the
                    // previous pass may have prepended or appended a wire.
                    Vector3 vStart = arrangedWires[0].StartVertex.Position;
                    Vector3 vEnd = arrangedWires[arrangedWires.Count - 1].EndVertex.Position;

                    vStart = vStart.TransformPoint(arrangedWires[0].Body.Transform.GlobalMatrix, Matrix4.Identity);
                    vEnd = vEnd.TransformPoint(arrangedWires[arrangedWires.Count - 1].Body.Transform.GlobalMatrix, Matrix4.Identity);

                    Wire findWire = null;
                    bool reverseWire = false;
                    bool findInStart = false;
                    // The vertex overload returns the wire to attach, whether to flip it, and
                    // whether it goes before the chain start or after the chain end.
                    FindClosestWire(vStart, vEnd, selectedWires.ToArray(), out findWire, out reverseWire, out findInStart);
                    if (reverseWire)
                    {
                        // ReverseDirection changes the wire object itself, so the caller's wires
                        // keep the new direction after this method returns.
                        findWire.ReverseDirection();
                    }
                    if (findInStart)
                    {
                        arrangedWires.Insert(0, findWire);
                    }
                    else
                    {
                        arrangedWires.Add(findWire);
                    }
                    selectedWires.Remove(findWire);
                }
                // When the chain's first start and last end lie within 0.001, the chain is treated
                // as a closed loop. It is rotated so the original first wire leads again.
                if (arrangedWires[0].StartVertex.Position.Distance(arrangedWires[arrangedWires.Count - 1].EndVertex.Position) < 0.001)
                {
                    // Example: a chain [C, A, B] with wires[0] = A moves C to the end and stops at
                    // A, giving [A, B, C]. Iterating over a copy allows the list to be changed
                    // inside the loop.
                    foreach (Wire wire in arrangedWires.ToArray())
                    {
                        if (wire.Equals(wires[0]))
                        {
                            break;
                        }
                        else
                        {
                            arrangedWires.Remove(wire);
                            arrangedWires.Add(wire);
                        }
                    }
                }
                wires = arrangedWires.ToArray();
            }
        }

        /// <summary>
        /// find closest and reverse.
        /// </summary>
        /// <param name="findWireIsInFrontOfCurrentWire">传出变量：false为当前±最前路径和最后路径找，true为当前±当前路径和中间路径间寻找</param>
        /// <param name="needReverseFindWireDirection">传出变量：false为起始-起始或末尾-末尾距离小，true为起始-末尾或末尾-起始距离小</param>
        /// <param name="findWire">传出变量：查询到的路径</param>
        /// <param name="currentWire">传入变量：当前路径</param>
        /// <param name="searchListofWires">传入变量：查询范围</param>
        public static void FindClosestWire(Wire currentWire, Wire[] searchListofWires, out Wire findWire, out bool needReverseFindWireDirection, out bool findWireIsInfrontOfCurrentWire)
        {
            // Maps both endpoints of currentWire into world coordinates, then delegates to the
            // vertex overload.
            Vector3 vStart = currentWire.StartVertex.Position;
            Vector3 vEnd = currentWire.EndVertex.Position;

            vStart = vStart.TransformPoint(currentWire.Body.Transform.GlobalMatrix, Matrix4.Identity);
            vEnd = vEnd.TransformPoint(currentWire.Body.Transform.GlobalMatrix, Matrix4.Identity);

            FindClosestWire(vStart, vEnd, searchListofWires, out findWire, out needReverseFindWireDirection, out findWireIsInfrontOfCurrentWire);
        }

        /// <summary>
        /// find closest and reverse.
        /// </summary>
        /// <param name="findWireIsInFrontOfCurrentWire">传出变量：false为当前±最前路径和最后路径找，true为当前±当前路径和中间路径间寻找</param>
        /// <param name="needReverseFindWireDirection">传出变量：false为起始-起始或末尾-末尾距离小，true为起始-末尾或末尾-起始距离小</param>
        /// <param name="findWire">传出变量：查询到的路径</param>
        /// <param name="currentWire_EndVertex">传入变量：当前路径</param>
        /// <param name="currentWire_StartVertex">传入变量：当前路径</param>
        /// <param name="searchListofWires">传入变量：查询范围</param>
        public static void FindClosestWire(Vector3 currentWire_StartVertex, Vector3 currentWire_EndVertex, Wire[] searchListofWires, out Wire findWire, out bool needReverseFindWireDirection, out bool findWireIsInfrontOfCurrentWire)
        {
            // The -1 is never used for comparison: the first candidate is always accepted through
            // the findWire == null checks.
            double minDistance = -1;
            findWire = null;
            needReverseFindWireDirection = false;
            findWireIsInfrontOfCurrentWire = false;


            Vector3 vStart = currentWire_StartVertex;
            Vector3 vEnd = currentWire_EndVertex;

            foreach (Wire tmpWire in searchListofWires)
            {
                Vector3 vStart_tmp = tmpWire.StartVertex.Position;
                Vector3 vEnd_tmp = tmpWire.EndVertex.Position;

                vStart_tmp = vStart_tmp.TransformPoint(tmpWire.Body.Transform.GlobalMatrix, Matrix4.Identity);
                vEnd_tmp = vEnd_tmp.TransformPoint(tmpWire.Body.Transform.GlobalMatrix, Matrix4.Identity);

                // ss and se compare against the chain's start, es and ee against its end. Matching
                // to the start means the found wire goes in front. Meeting with the same kind of
                // vertex (start-start or end-end) means it must be reversed.
                double distance_ss = vStart.Distance(vStart_tmp);
                double distance_se = vStart.Distance(vEnd_tmp);
                double distance_es = vEnd.Distance(vStart_tmp);
                double distance_ee = vEnd.Distance(vEnd_tmp);

                //end-start
                if (distance_es <= distance_ss && distance_es <= distance_se && distance_es <= distance_ee)
                {
                    // Example: if the chain ends at (0,0,0) and a candidate starts there,
                    // end-start is 0. That wire is appended as it is, with no reversal.
                    if (findWire == null)
                    {
                        minDistance = distance_es;
                        findWire = tmpWire;
                        needReverseFindWireDirection = false;
                        findWireIsInfrontOfCurrentWire = false;
                    }
                    else if (distance_es < minDistance)
                    {
                        // The comparison is strict, so when several wires have the same distance,
                        // the earliest one in the search list is kept.
                        minDistance = distance_es;
                        findWire = tmpWire;
                        needReverseFindWireDirection = false;
                        findWireIsInfrontOfCurrentWire = false;
                    }

                }
                else if (distance_ee <= distance_ss && distance_ee <= distance_se && distance_ee <= distance_es)
                {
                    // End meets end: the wire is appended after the chain and must be reversed, so
                    // that its start meets the chain end.
                    if (findWire == null)
                    {
                        minDistance = distance_ee;
                        findWire = tmpWire;
                        needReverseFindWireDirection = true;
                        findWireIsInfrontOfCurrentWire = false;
                    }
                    else if (distance_ee < minDistance)
                    {
                        minDistance = distance_ee;
                        findWire = tmpWire;
                        needReverseFindWireDirection = true;
                        findWireIsInfrontOfCurrentWire = false;
                    }
                }
                else if (distance_ss <= distance_se && distance_ss <= distance_es && distance_ss <= distance_ee)
                {
                    // Start meets start: the wire is placed before the chain and reversed, so that
                    // its end meets the chain start.
                    if (findWire == null)
                    {
                        minDistance = distance_ss;
                        findWire = tmpWire;
                        needReverseFindWireDirection = true;
                        findWireIsInfrontOfCurrentWire = true;
                    }
                    else if (distance_ss < minDistance)
                    {
                        minDistance = distance_ss;
                        findWire = tmpWire;
                        needReverseFindWireDirection = true;
                        findWireIsInfrontOfCurrentWire = true;
                    }
                }
                else
                {
                    // Reached when start-end is the closest pairing: the wire's end already meets
                    // the chain start, so it is prepended unchanged.
                    if (findWire == null)
                    {
                        minDistance = distance_se;
                        findWire = tmpWire;
                        needReverseFindWireDirection = false;
                        findWireIsInfrontOfCurrentWire = true;
                    }
                    else if (distance_se < minDistance)
                    {
                        minDistance = distance_se;
                        findWire = tmpWire;
                        needReverseFindWireDirection = false;
                        findWireIsInfrontOfCurrentWire = true;
                    }
                }

            }
            // A closed wire has matching start and end, so it is never flagged for reversal.
            if ((findWire != null) && findWire.Closed)
            {
                needReverseFindWireDirection = false;
            }
        }

        /// <summary>
        /// Orders a wire's edges into a connected chain and records each edge's traversal direction
        /// in a parallel list (true means start to end). Starting from the first coedge's edge, it
        /// extends backward with FindFrontEdge, then forward with FindNextEdge.
        /// </summary>
        public static void ArrangeEdges(Wire wire, out List<Edge> arrangedEdgeList, out List<bool> arrangedEdgeDirectionList)
        {
            arrangedEdgeList = new List<Edge>();
            arrangedEdgeDirectionList = new List<bool>();
            // A wire with no coedges returns two empty lists.
            if (wire.Coedges.Count <= 0)
            {
                return;
            }

            // The pool holds edges not yet placed. Each placed edge is removed so it cannot be
            // matched twice.
            List<Edge> myEdgeSearchList = new List<Edge>();
            foreach (Coedge coedge in wire.Coedges)
            {
                myEdgeSearchList.Add(coedge.Edge);
            }
            // The first coedge's edge seeds the chain and is taken as forward. Every other
            // direction is relative to it.
            Edge firstEdge = wire.Coedges[0].Edge;
            bool firstEdgeDirection = true;
            arrangedEdgeList.Insert(0, firstEdge);
            arrangedEdgeDirectionList.Add(firstEdgeDirection);
            myEdgeSearchList.Remove(firstEdge);
            // Extends backward one touching edge at a time until no remaining edge meets the
            // current front.
            while (myEdgeSearchList.Count > 0)
            {
                Edge frontEdge;
                bool frontEdgeDirection;
                FindFrontEdge(firstEdge, firstEdgeDirection, myEdgeSearchList, out frontEdge, out frontEdgeDirection);
                if (frontEdge == null)
                {
                    break;
                }
                else
                {
                    // The new edge goes directly before the edge it touches, which keeps both
                    // lists in chain order.
                    int firstEdgeIndex = arrangedEdgeList.IndexOf(firstEdge);
                    arrangedEdgeList.Insert(firstEdgeIndex, frontEdge);
                    arrangedEdgeDirectionList.Insert(firstEdgeIndex, frontEdgeDirection);
                    myEdgeSearchList.Remove(frontEdge);
                    firstEdge = frontEdge;
                    firstEdgeDirection = frontEdgeDirection;
                }
            }

            // The forward walk restarts from the seed edge, because the backward walk moved
            // firstEdge to the chain's front.
            firstEdge = wire.Coedges[0].Edge;
            firstEdgeDirection = true;
            while (myEdgeSearchList.Count > 0)
            {
                Edge nextEdge;
                bool nextEdgeDirection;
                FindNextEdge(firstEdge, firstEdgeDirection, myEdgeSearchList, out nextEdge, out nextEdgeDirection);
                if (nextEdge == null)
                {
                    break;
                }
                else
                {
                    // The new edge goes directly after the edge it touches, in both lists.
                    int firstEdgeIndex = arrangedEdgeList.IndexOf(firstEdge) + 1;
                    arrangedEdgeList.Insert(firstEdgeIndex, nextEdge);
                    arrangedEdgeDirectionList.Insert(firstEdgeIndex, nextEdgeDirection);
                    myEdgeSearchList.Remove(nextEdge);
                    firstEdge = nextEdge;
                    firstEdgeDirection = nextEdgeDirection;
                }
            }


            // Edges that never touched the chain stay out of the result, and a log message records
            // that.
            if (wire.Coedges.Count > arrangedEdgeList.Count)
            {
                MainClass.OutputLog("Some is never used to generate path in function ArrangeEdges.");
            }
        }

        /// <summary>
        /// 寻找最前面的分段
        /// </summary>
        /// <param name="currentEdge">当前分段</param>
        /// <param name="currentEdgeDirection">当前分段方向</param>
        /// <param name="myEdgeSearchList">寻找搜索范围</param>
        /// <param name="frontEdge">传出变量，找到的分段</param>
        /// <param name="edgeDirection">传出变量，找到的分段方向</param>
        static void FindFrontEdge(Edge currentEdge, bool currentEdgeDirection, List<Edge> myEdgeSearchList, out Edge frontEdge, out bool edgeDirection)
        {
            frontEdge = null;
            edgeDirection = true;
            Vector3 vPoint_current;
            // The point the chain enters at is the current edge's start when it is walked forward,
            // or its end when reversed.
            if (currentEdgeDirection)
            {
                vPoint_current = currentEdge.StartVertex.Position;
            }
            else
            {
                vPoint_current = currentEdge.EndVertex.Position;
            }
            // The first edge in the pool that touches the point is used. Later candidates are not
            // compared.
            foreach (var path in myEdgeSearchList)
            {
                if (vPoint_current.AlmostEquals(path.EndVertex.Position))
                {
                    frontEdge = path;
                    // For a very short edge, both ends can match the point. The nearer end decides
                    // the direction, and ties keep it forward.
                    if (vPoint_current.Distance(path.EndVertex.Position) <= vPoint_current.Distance(path.StartVertex.Position))
                    {
                        edgeDirection = true;
                    }
                    else
                    {
                        edgeDirection = false;
                    }
                    break;
                }
                else if (vPoint_current.AlmostEquals(path.StartVertex.Position))
                {
                    // An edge whose start touches the point is walked end to start to reach it, so
                    // it is reversed.
                    frontEdge = path;
                    edgeDirection = false;
                    break;
                }
            }
        }

        /// <summary>
        /// 寻找最后面的分段
        /// </summary>
        /// <param name="currentEdge">当前分段</param>
        /// <param name="currentEdgeDirection">当前分段方向</param>
        /// <param name="myEdgeSearchList">寻找搜索范围</param>
        /// <param name="nextEdge">传出变量，找到的分段</param>
        /// <param name="edgeDirection">传出变量，找到的分段方向</param>
        static void FindNextEdge(Edge currentEdge, bool currentEdgeDirection, List<Edge> myEdgeSearchList, out Edge nextEdge, out bool edgeDirection)
        {
            nextEdge = null;
            edgeDirection = true;
            Vector3 vPoint_current;
            // The point the chain leaves from is the current edge's end when it is walked forward,
            // or its start when reversed.
            if (currentEdgeDirection)
            {
                vPoint_current = currentEdge.EndVertex.Position;
            }
            else
            {
                vPoint_current = currentEdge.StartVertex.Position;
            }
            foreach (var path in myEdgeSearchList)
            {
                // As in FindFrontEdge, the first touching edge in pool order wins.
                if (vPoint_current.AlmostEquals(path.StartVertex.Position))
                {
                    nextEdge = path;
                    // For an edge whose two ends both match the point, the nearer end decides. A
                    // tie keeps the edge forward.
                    if (vPoint_current.Distance(path.StartVertex.Position) <= vPoint_current.Distance(path.EndVertex.Position))
                    {
                        edgeDirection = true;
                    }
                    else
                    {
                        edgeDirection = false;
                    }
                    break;
                }
                else if (vPoint_current.AlmostEquals(path.EndVertex.Position))
                {
                    // An edge whose end touches the point is walked backward from it, so it is
                    // reversed.
                    nextEdge = path;
                    edgeDirection = false;
                    break;
                }
            }
        }
    }
}
