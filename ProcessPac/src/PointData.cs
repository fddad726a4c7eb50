/*
 * Builds a point on a path with a travel direction (tangent) and an approach direction (normal),
 * and draws it as temporary graphics in the active view. Each constructor fills these vectors,
 * either from a frame matrix or from an edge and optional face, then draws. Every drawing call
 * first clears the graphics the instance already owns in tmpGfx, so redrawing replaces rather than
 * stacks them. Visible, Highlight and Clear all act on that same list.
 */
using System;
using System.Collections.Generic;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using System.Drawing;

namespace ProcessPac {
	class PointData {
		Vector3 _point;
		Vector3 _tangent;
		Vector3 _normal;

		Color TravelColor { get; set; }
		Color ApproachColor { get; set; }

		internal bool Visible {
			set {
				foreach( var g in tmpGfx ) {
					g.Visible = value;
				}
			}
		}

		internal PointData( Matrix4 mat, bool reversed,
				bool FirstSegment, bool LastPoint ) {

			SetColors();
			_point = mat.Translation;
			_tangent = new Vector3( mat.x );
			_normal = new Vector3( mat.z );

			Draw( GraphicControl.ActiveGraphicControl.TemporaryGraphics,
					TravelColor, ApproachColor,
					FirstSegment, LastPoint, true );

		}

		internal PointData(Matrix4 mat, bool reversed, bool FirstSegment, bool LastPoint, bool bShowArrows) {
			SetColors();
			_point = mat.Translation;
			_tangent = new Vector3(mat.x);
			_normal = new Vector3(mat.z);
			Draw(GraphicControl.ActiveGraphicControl.TemporaryGraphics, TravelColor, ApproachColor, FirstSegment, LastPoint, bShowArrows);
		}

		internal PointData( Vector3 point, Face face, Edge edge,
				bool reversed, double RotationAroundPath_X ) {

			SetColors();
			_point = point;
			Matrix4 m = edge.Body.Transform.GlobalMatrix;
			Matrix4 mi = m.Inverse();
			Vector3 pl = mi.MultiplyPoint( _point );
			_tangent = reversed ? edge.GetTangent( pl ) : -edge.GetTangent( pl );
			_tangent = m.MultiplyVector( _tangent );
			if( face != null ) {
				Vector3 n = default( Vector3 );
				if( face.GetNormalToSurface( point, ref n, ref _normal ) ) {

					if( !_tangent.AlmostEquals( _normal ) &&
							!_tangent.AlmostEquals( -_normal ) ) {

						// Two cross products make the normal exactly perpendicular to the tangent;
						// the parallel check above avoids a zero-length cross product.
						Vector3 newY = _normal.Cross( _tangent );
						newY.Normalize();
						_normal = _tangent.Cross( newY );
						_normal.Normalize();

						Matrix4 voffset = new Matrix4(
								_tangent, newY, _normal, _point );

						// Turns the frame about the tangent axis, so the normal tilts by
						// RotationAroundPath_X while the tangent stays fixed.
						voffset.Rotate( _point, _tangent,
								RotationAroundPath_X );

						_normal = new Vector3( voffset.z );
					}


					// If no surface normal is found, nothing is drawn.
					Draw( GraphicControl.ActiveGraphicControl.TemporaryGraphics,
						TravelColor, ApproachColor, false, false, true );
				}
			} else {
				DrawPoint( GraphicControl.ActiveGraphicControl.TemporaryGraphics );
			}
		}

		List<TemporaryGraphic> tmpGfx = new List<TemporaryGraphic>();

		internal void SetColors() {
			// Option indices map in pairs to a color: 0 or 3 gives red, 1 or 4 green, 2 or 5 blue;
			// any other value leaves the color unset.
			int appIdx = (int)Options.GetValue( "RobotStudio",
					"Mechanism.ApproachVector" );
			int travIdx = (int)Options.GetValue( "RobotStudio",
					"Mechanism.TravelVector" );
			if( travIdx == 0 || travIdx == 3 ) { TravelColor = Color.Red; }
			if( travIdx == 1 || travIdx == 4 ) { TravelColor = Color.Green; }
			if( travIdx == 2 || travIdx == 5 ) { TravelColor = Color.Blue; }
			if( appIdx == 0 || appIdx == 3 ) { ApproachColor = Color.Red; }
			if( appIdx == 1 || appIdx == 4 ) { ApproachColor = Color.Green; }
			if( appIdx == 2 || appIdx == 5 ) { ApproachColor = Color.Blue; }
		}

		internal void Clear() {
			foreach( var g in tmpGfx ) {
				g.Delete();
			}
			tmpGfx.Clear();
		}

		internal void Draw( TemporaryGraphicCollection coll,
				Color travelColor, Color approachColor,
				bool FirstSegment, bool LastPoint, bool bShowArrows ) {

			// All sizes scale with the current frame size; for example, a size of 100 gives a
			// first-segment sphere of radius 10 and an approach arrow starting 150 along the
			// normal.
			double size = (double)Options.GetValue( "RobotStudio",
					"Graphics.FrameSize.Current" );
			// Clearing first keeps the sphere at index 0 of tmpGfx, which Highlight relies on.
			Clear();
			if( FirstSegment ) {
				tmpGfx.Add( coll.DrawSphere( _point, size * 0.1,
						Color.FromArgb( 128, Color.Blue ) ) );
				if (bShowArrows) {
					tmpGfx.Add(coll.DrawArrow(_point + _normal * size * 1.5, _point, size * 0.4, 2.0, approachColor));
				}
			} else if( LastPoint ) {
				tmpGfx.Add( coll.DrawSphere( _point, size * 0.1,
						Color.FromArgb( 128, Color.DarkMagenta ) ) );
				if (bShowArrows) {
					tmpGfx.Add(coll.DrawArrow(_point + _normal * size * 0.75, _point, size * 0.3, 2.0, approachColor));
				}
			} else {
				tmpGfx.Add( coll.DrawSphere( _point, size * 0.08,
						Color.FromArgb( 128, Color.Yellow ) ) );
				if (bShowArrows) {
					tmpGfx.Add(coll.DrawArrow(_point + _normal * size, _point, size * 0.2, 2.0, approachColor));
				}
			}
			if (bShowArrows) {
				// The travel arrow is added last, after the sphere and any approach arrow.
				tmpGfx.Add(coll.DrawArrow(_point + _tangent * size, _point, size * 0.2, 2.0, travelColor));
			}
		}

		internal void DrawPoint( TemporaryGraphicCollection coll ) {
			double size = (double)Options.GetValue( "RobotStudio",
					"Graphics.FrameSize.Current" );
			Clear();
			tmpGfx.Add( coll.DrawSphere( _point, size * 0.05,
					Color.FromArgb( 128, Color.Yellow ) ) );
		}

		/// <summary>
		/// Only the sphere is highlighted, not the arrows.
		/// </summary>
		internal void Highlight( bool highlight ) {
			if( tmpGfx.Count > 0 ) {
				tmpGfx[0].Highlight( highlight );
			}
		}
	}
}
