/*
 * Turns a run of path targets into frames whose x axis follows the path. The constructors fill
 * RefFrameDatas. UpdatePathVectors then stores at each target the unit direction arriving
 * (PathVect_1) and leaving (PathVect_2), taken from a straight segment or, for circular moves,
 * from the circle through three targets. UpdateRefFrames turns those directions into x axes.
 * UpdateSelectedViaPoint moves the target at Index onto the arc that its neighbours' directions
 * define, then reruns both passes in that order.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ppUserControls;
using ProcessPac.ppSupport;

namespace ProcessPac.ObjectLogic
{
	/// <summary>
	///  Summary description for LgPathMath.
	/// </summary>
	public class LgPathMath
	{
		/// <summary>
		///  Re/ Set as public for the Arc processing
		/// </summary>
		public ArrayList RefFrameDatas;
		/// <summary>
		/// Position of the selected target in RefFrameDatas, not in the panel; constructor 1 leaves
		/// it 0.
		/// </summary>
		public int Index;

		/// <summary>
		/// Constructor 1
		/// </summary>
		public LgPathMath(Panel ItemList, int RangeStartIndex, int RangeEndIndex)
		{
			// Takes each item from RangeStartIndex to RangeEndIndex inclusive that has a target,
			// so items without one leave no entry; PathItemIndex keeps the panel position.
			RefFrameDatas = new ArrayList();

			for (var i = RangeStartIndex; i<= RangeEndIndex; i++)
			{
				var NewItem = (PathItem) ItemList.Controls[i];
				if (NewItem.HasTarget)
				{
					var FrameData = new RefFrameData(NewItem.LgTarget.Target.ReferenceFrame.GlobalMatrix, i, NewItem.InstructionType, NewItem.MotionType, NewItem.IsCircTarget);
					RefFrameDatas.Add(FrameData);
				}
			}
			UpdatePathVectors();
		}

		/// <summary>
		/// Constructor 2
		/// </summary>
		public LgPathMath(Panel ItemList, int ItemIndex)
		{
			// Index records where ItemIndex landed in RefFrameDatas; if that item has no target,
			// Index stays 0.
			RefFrameDatas = new ArrayList();

			var StartIndex = GetPathRangeStartIndex(ItemList, ItemIndex);
			var EndIndex = GetPathRangeEndIndex(ItemList, ItemIndex);

			for (var i = StartIndex; i<= EndIndex; i++)
			{
				var NewItem = (PathItem) ItemList.Controls[i];
				if (NewItem.HasTarget)
				{
					var FrameData = new RefFrameData(NewItem.LgTarget.Target.ReferenceFrame.GlobalMatrix, i, NewItem.InstructionType, NewItem.MotionType, NewItem.IsCircTarget);
					RefFrameDatas.Add(FrameData);
					if (i == ItemIndex)
						Index = RefFrameDatas.Count - 1;
				}
			}
			UpdatePathVectors();
		}

		/// <summary>
		/// Constructor 3
		/// </summary>
		public LgPathMath(PositionData ItemList, int ItemIndex)
		{
			// Copies every PositionData entry and takes Index as given. UpdatePathVectors is not
			// called here, so both path vectors equal each frame's x axis until the caller runs
			// it.
			RefFrameDatas = new ArrayList();

			Index = ItemIndex;

			for (var i = 0; i < ItemList.Count; i++)
			{
				var InputFrame = ItemList[i];
				var FrameData = new RefFrameData(InputFrame.Frame, i, InputFrame.InstructionType, InputFrame.MotionType, InputFrame.IsCircTarget);
				RefFrameDatas.Add(FrameData);
			}
		}


		/// <summary>
		/// Index needs an entry on each side. Each neighbour's tangent gives a circle center; their
		/// average, and its distance L to the previous point, set the arc. The via point goes where
		/// the ray from that center through the chord's middle meets the arc. Example: neighbours
		/// (0,0,0) and (2,0,0), with tangents that put both centers at (1,-1,0), give L = 1.414 and
		/// via point (1,0.414,0).
		/// </summary>
		public void UpdateSelectedViaPoint()
		{
			var PrevFrameData = (RefFrameData) RefFrameDatas[Index -1];
			var RefFrameData = (RefFrameData) RefFrameDatas[Index];
			var NextFrameData = (RefFrameData) RefFrameDatas[Index + 1];

			var Cp1 = CalcCircleCenter(PrevFrameData.RefMatrix.Translation, NextFrameData.RefMatrix.Translation, PrevFrameData.PathVect_1);
			var Xv = NextFrameData.PathVect_2.Multiply(-1);
			var Cp2 = CalcCircleCenter(NextFrameData.RefMatrix.Translation, PrevFrameData.RefMatrix.Translation, Xv);

			var Cp = Cp1.Add(Cp2);
			Cp = Cp.Divide(2);

			var QPrev = PrevFrameData.RefMatrix.Translation;
			var QDiff = QPrev.Subtract(Cp);
			var L = QDiff.Length();

			var DiffLine = NextFrameData.RefMatrix.Translation;
			DiffLine = DiffLine.Add(PrevFrameData.RefMatrix.Translation);
			DiffLine = DiffLine.Divide(2);

			var DiffLineCp = DiffLine.Subtract(Cp);
			DiffLineCp.Normalize();
			var DiffLineL = DiffLineCp.Multiply(L);

			// A tangent along the chord makes the divisor in CalcCircleCenter zero: the center runs
			// off to infinity (or is not a number) and the arc is the straight chord itself, so a
			// radius over a million half chords, or none, puts the via point at the chord's middle.
			var NewViaPoint = L < QPrev.Subtract(DiffLine).Length() * 1e6 ? Cp.Add(DiffLineL) : DiffLine;

			RefFrameData.RefMatrix.Translation = NewViaPoint;
			RefFrameData.Modified = true;

			UpdatePathVectors();
			UpdateRefFrames();
		}

		/// <summary>
		/// Returns the center of the circle through p1 and p2 with tangent xv at p1. x2 ends up as
		/// the part of the chord at right angles to xv, so it points toward the center, and y2 is
		/// the circle plane's normal. Example: p1 (0,0,0), p2 (2,0,0) and xv (1,1,0) over root 2
		/// give res (1.414,1.414,0), ang 45 degrees, r = 2 * 0.707 / 1 = 1.414 and center (1,-1,0).
		/// </summary>
		private Vector3 CalcCircleCenter(Vector3 p1, Vector3 p2, Vector3 xv)
		{
			var x2 = p2.Subtract(p1);
			x2.Normalize();

			var y2 = xv.Cross(x2);
			y2.Normalize();

			x2 = y2.Cross(xv);
			x2.Normalize();

			var m = new Matrix4(p1);
			m.x = new Vector4(xv, 0.0);
			m.y = new Vector4(x2, 0.0);
			m.z = new Vector4(y2, 0.0);

			var m_inv = m.Inverse();

			var res = m_inv.MultiplyPoint(p2);
			
			var ang = res.Angle(new Vector3(0, 1, 0));
			// The angle between chord and y is 90 degrees minus the tangent-chord angle, and r =
			// chord * sin(ang) / sin(pi - 2*ang). A chord along xv gives ang = 90 degrees and a
			// zero divisor sin(0), so r and the center are not finite; the caller then keeps the
			// via point on the chord.
			var r = res.Length() * Math.Sin(ang) / Math.Sin(Math.PI - 2 * ang);
			
			var cp = x2.Multiply(r);
			cp = cp.Add(p1);
			r = r*1000;

			return cp;
		}



		public void ConvertFromAirToProcess()
		{
			UpdateRefFrames();
		}

		public void UpdatePathCoordinateSystem()
		{
			UpdateRefFrames();
		}

		/// <summary>
		/// The first entry is changed only when it is a ProcessStart, and the last only when it is
		/// a ProcessEnd; every entry between them is changed.
		/// </summary>
		public void UpdateRefFrames()
		{
			for (var i = 0; i < RefFrameDatas.Count; i++)
			{
				var RefFrame = (RefFrameData) RefFrameDatas[i];
				if (i == 0)
				{
					if (RefFrame.InstructionType == (int) ppInstructionType.ProcessStart)
						CalcRefFrame(ref RefFrame, true, false);
				}
				else if (i == (RefFrameDatas.Count - 1))
				{
					if (RefFrame.InstructionType == (int) ppInstructionType.ProcessEnd)
						CalcRefFrame(ref RefFrame, false, true);
				}
				else
				{
					CalcRefFrame(ref RefFrame, false, false);
				}
			}
		}

		/// <summary>
		/// x becomes the path direction: the leaving one at the first point, the arriving one at
		/// the last, and their sum elsewhere. y and z are then rebuilt so that z stays as near the
		/// old z as it can. RefFrameData is a class, so the edits land on the entry held in
		/// RefFrameDatas.
		/// </summary>
		private void CalcRefFrame(ref RefFrameData RefFrame, bool FirstPoint, bool LastPoint)
		{
			Vector3 CP;
			CP = new Vector3();
			if (FirstPoint)
				CP = RefFrame.PathVect_2;
			else if (LastPoint)
				CP = RefFrame.PathVect_1;
			else
				CP = RefFrame.PathVect_1.Add(RefFrame.PathVect_2);

			CP.Normalize();

			var v2 = new Vector3(RefFrame.RefMatrix.z);
			v2.Normalize();

			var xp = v2.Cross(CP);
			xp.Normalize();

			v2 = CP.Cross(xp);
			v2.Normalize();

			// Modified is raised when x turns by more than 0.0001, and it is never cleared here.
			if (CP.Angle(new Vector3(RefFrame.RefMatrix.x)) > 0.0001)
			{
				RefFrame.Modified = true;
			}

			RefFrame.RefMatrix.x = new Vector4(CP, 0);
			RefFrame.RefMatrix.y = new Vector4(xp, 0);
			RefFrame.RefMatrix.z = new Vector4(v2, 0);
		}

		public void UpdatePathVectors()
		{
			if (RefFrameDatas.Count < 2)
				return;

			var i = 1;
			do
			{
				// A Circ entry is the arc's middle point and the entry after it ends the arc, so
				// both are consumed and i jumps by two.
				if (((RefFrameData) RefFrameDatas[i]).MotionType == (int) ppMotionType.Circ)
				{
					SetPathVectorsCirc(i);
					i = i + 2;
				}
				else
				{
					SetPathVectorsLin(i);
					i ++;
				}

			} while (i < RefFrameDatas.Count);
		}

			
		/// <summary>
		/// A segment under 1 mm gets length 0 and borrows a direction. It takes the first entry's
		/// arriving direction if that entry's own segment passed the test; otherwise it takes the
		/// direction to the first later entry at least 1 mm away. If no such entry exists, both
		/// vectors stay. Example: (0,0,0), (0.1,0,0), (0.1,0,0) gives the second segment the
		/// direction (1,0,0).
		/// </summary>
		private void SetPathVectorsLin(int Index)
		{
			var VectorLength = 0.0;
			
			var FirstRefFrame = (RefFrameData) RefFrameDatas[Index - 1];
			var SecondRefFrame = (RefFrameData) RefFrameDatas[Index];
			var PathVect = SecondRefFrame.RefMatrix.Translation.Subtract(FirstRefFrame.RefMatrix.Translation);

			if(PathVect.Length() >= 0.001)  //larger than 1 mm
			{
				VectorLength = PathVect.Length();
				PathVect.Normalize();
				FirstRefFrame.PathVect_2 = PathVect;
				SecondRefFrame.PathVect_1 = PathVect;
			}
			else
			{
				if (FirstRefFrame.VectLength >= 0.001)
				{
					FirstRefFrame.PathVect_2 = FirstRefFrame.PathVect_1;
					SecondRefFrame.PathVect_1 = FirstRefFrame.PathVect_2;
				}
				else
				{
					for (var i = Index + 1; i < RefFrameDatas.Count; i++)
					{
						PathVect = ((RefFrameData) RefFrameDatas[i]).RefMatrix.Translation.Subtract(SecondRefFrame.RefMatrix.Translation);
						if (PathVect.Length() >= 0.001)
						{
							PathVect.Normalize();
							FirstRefFrame.PathVect_2 = PathVect;
							SecondRefFrame.PathVect_1 = PathVect;
							break;
						}
					}
				}
			}
			SecondRefFrame.VectLength = VectorLength;
		}

		/// <summary>
		/// Each tangent is the circle normal crossed with the unit vector from the center.
		/// VectLength 0.001 passes the 1 mm test in SetPathVectorsLin, so a zero-length segment
		/// right after the arc keeps the arc's end tangent. When ThreePointCircle reports failure,
		/// nothing changes.
		/// </summary>
		private void SetPathVectorsCirc(int Index)
		{
			bool Status;
		
			var FirstRefFrame = (RefFrameData) RefFrameDatas[Index - 1];
			var SecondRefFrame = (RefFrameData) RefFrameDatas[Index];
			var ThirdRefFrame = (RefFrameData) RefFrameDatas[Index + 1];

			double R = 0.0;
			Vector3 C = new Vector3(), N = new Vector3();

			Status = MathFunctions.ThreePointCircle(FirstRefFrame.RefMatrix.Translation, SecondRefFrame.RefMatrix.Translation, ThirdRefFrame.RefMatrix.Translation,
				ref R, ref C, ref N);

			if (Status)
			{
				var RefVect = FirstRefFrame.RefMatrix.Translation.Subtract(C);
				RefVect.Normalize();
				FirstRefFrame.PathVect_2 = N.Cross(RefVect);
		
				RefVect = SecondRefFrame.RefMatrix.Translation.Subtract(C);
				RefVect.Normalize();
				SecondRefFrame.PathVect_1 = N.Cross(RefVect);
				SecondRefFrame.PathVect_1.Normalize();
				SecondRefFrame.PathVect_2 = SecondRefFrame.PathVect_1;
				SecondRefFrame.VectLength = 0.001;

				RefVect = ThirdRefFrame.RefMatrix.Translation.Subtract(C);
				RefVect.Normalize();
				ThirdRefFrame.PathVect_1 = N.Cross(RefVect);
				ThirdRefFrame.PathVect_1.Normalize();
				ThirdRefFrame.VectLength = 0.001;
			}
		}



		/// <summary>
		/// Called from constructor 2 with ItemIndex as input parameter. 
		/// </summary>
		private int GetPathRangeStartIndex(Panel ItemList, int ItemIndex)
		{
			// Walks back over motion items that are not circle points. NotDefined is passed over,
			// a ProcessStart ends the range on itself, MovePathL and ProcessEnd extend it, and any
			// other type ends it just after. The walk also stops once Points holds three
			// positions, each over 1 mm from the one before; the selected item counts as the
			// first. Example: with ItemIndex 5 a MovePathL, and MovePathL items at 4 and 3 on new
			// positions, the result is 3.
			var StartIndex = ItemIndex;

			var InputPosItem = (PathItem) ItemList.Controls[ItemIndex];
			var Points = new Vector3[3];
			Points[0] = InputPosItem.LgTarget.Target.ReferenceFrame.GlobalMatrix.Translation;

			var CentrePoints = 1;		// 1 => only first point added

			var Finished = false;
			for (var i = ItemIndex; i >= 0; i--)
			{
				var InputItem = (PathItem) ItemList.Controls[i];
				if (InputItem.IsMotionInst && ! InputItem.IsCircTarget)
				{
					switch (InputItem.InstructionType)
					{
						case (int) ppInstructionType.NotDefined:
						{
							break;
						}

						case (int) ppInstructionType.ProcessStart:
						{
							StartIndex = i;
							Finished = true;
							break;
						}

						case (int) ppInstructionType.MovePathL:
						case (int) ppInstructionType.ProcessEnd:
						{
							StartIndex = i;
							Points[CentrePoints] = InputItem.LgTarget.Target.ReferenceFrame.GlobalMatrix.Translation;
							
							var Diff = Points[CentrePoints - 1].Subtract(Points[CentrePoints]);
							if (Diff.Length() > 0.001)
								CentrePoints ++;
					
							if (CentrePoints >= Points.Length)
								Finished = true;

							break;
						}

						default:
						{
							StartIndex = i +1;
							Finished = true;
							break;
						}
					}

					if (Finished)
						break;
				}
			}

			return StartIndex;
		}


		/// <summary>
		/// Called from constructor 2 with ItemIndex as input parameter. 
		/// </summary>
		private int GetPathRangeEndIndex(Panel ItemList, int ItemIndex)
		{
			// Mirrors the start search going forward: ProcessStart and MovePathL extend the range,
			// a ProcessEnd ends it on itself, and any other type ends it just before, with the
			// same three-position limit.
			var EndIndex = ItemIndex;

			var InputPosItem = (PathItem) ItemList.Controls[ItemIndex];
			var Points = new Vector3[3];
			Points[0] = InputPosItem.LgTarget.Target.ReferenceFrame.GlobalMatrix.Translation;

			var CentrePoints = 1;		// 1 => only first point added

			var Finished = false;
			for (var i = ItemIndex; i < ItemList.Controls.Count; i++)
			{
				var InputItem = (PathItem) ItemList.Controls[i];
				if (InputItem.IsMotionInst && ! InputItem.IsCircTarget)
				{
					switch (InputItem.InstructionType)
					{
						case (int) ppInstructionType.NotDefined:
						{
							break;
						}

						case (int) ppInstructionType.ProcessStart:
						case (int) ppInstructionType.MovePathL:
						{
							EndIndex = i;
							Points[CentrePoints] = InputItem.LgTarget.Target.ReferenceFrame.GlobalMatrix.Translation;
							
							var Diff = Points[CentrePoints - 1].Subtract(Points[CentrePoints]);
							if (Diff.Length() > 0.001)
								CentrePoints ++;
					
							if (CentrePoints >= Points.Length)
								Finished = true;

							break;
						}

						case (int) ppInstructionType.ProcessEnd:
						{
							EndIndex = i;
							Finished = true;
							break;
						}

						default:
						{
							EndIndex = i -1;
							Finished = true;
							break;
						}
					}
					if (Finished)
						break;
				}
			}
			return EndIndex;
		}
	}


	/// <summary>
	/// RefFrameData
	/// </summary>
	public class RefFrameData
	{
		public Matrix4 RefMatrix;
		public int PathItemIndex;
		public int InstructionType;
		public int MotionType;
		public bool IsCircTarget;

		/// <summary>
		/// Unit direction arriving at this target; PathVect_2 is the one leaving it.
		/// </summary>
		public Vector3 PathVect_1;
		public Vector3 PathVect_2;
		/// <summary>
		/// Length of the arriving segment: 0 when under 1 mm, and 0.001 at arc points. The next
		/// segment reads it to decide where to borrow a direction.
		/// </summary>
		public double VectLength;
		public bool Modified;

		public RefFrameData(Matrix4 RefMatrix, int PathItemIndex, int InstructionType, int MotionType, bool IsCircTarget)
		{
			this.RefMatrix = RefMatrix;
			this.PathItemIndex = PathItemIndex;
			this.InstructionType = InstructionType;
			this.MotionType = MotionType;
			this.IsCircTarget = IsCircTarget;
			PathVect_1 = new Vector3(this.RefMatrix.x);
			PathVect_2 = PathVect_1;
			VectLength = 0.0;
			Modified = false;
		}
	}
}
