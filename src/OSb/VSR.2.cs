/*
 * Builds a path on a vector shape from pointer input: points are shifted into local space by
 * subtracting Wyv3().Origin, snapped by syO7 while Shift is held, and stored as anchors or segment
 * moves. nyOC starts or continues a session and opens a VectorShapeEdit, while fyO9, ByOH and OyOf
 * finish it, undoing when fewer than two segments exist. The Myxw flag, read through wyRl and set
 * by HyRZ, stops KyOI, fyO9 and FyOV once on.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using global::MelsaVanLib.Edits;
using CxA6;
using exQj;
using fM3;
using gcD;
using hhY;
using hxuX;
using Ix7j;
using OSi;
using Qc5;
using SxQx = global::Quaratia.RectD;
using rxAc;
using SxqS;
using zxA9 = global::Strokes.StrokePen;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using YJv;

namespace OSb
{
	public partial class VSR : UMV
	{
		public void KyOI(jx7C context)
		{
			if (wyRl())
			{
				return;
			}
			if (!PyRQ())
			{
				return;
			}
			using (dxQC.km68(context, Wyv3().Origin, double.NaN, double.NaN))
			{
				// Both the 15-unit square and the 2-unit stroke scale by 1 / Editor.BMAA(); a
				// value of 2 gives side 7.5 and stroke 1.
				double num = 1.0 / Editor.BMAA();
				PathData box = PathData.FromRoundedRectangle(WyRX.Mm7B.SquareAt(15.0 * num, Position.Center), default(SxQx?), BoxModel.BorderBox, 0.0);
				context.tCyd(new zxA9(nxAg.NxAU.ImHq(), 2.0 * num), box);
			}
		}

		internal void iyOl(vxqL point, jx7C context)
		{
			// Clearing wyRj stops ByOH from returning early on the kept state.
			wyRj = false;
			point -= Wyv3().Origin;
			// With Shift held syO7 snaps the point relative to FyRY and kyOk is skipped.
			if (!syO7(ref point, FyRY, dismissLowerSegment: false))
			{
				kyOk(ref point, FyRY, context);
			}
			SyOb(point);
			fyRR(false);
		}

		internal void cyOZ()
		{
			if (zgc.Count((object)uyR8()) != 1)
			{
				return;
			}
			cWv segment = qyRF();
			// The segment qualifies if nothing follows it, or if it heads its group and the
			// group's last segment has nothing after it, in which case myO6 handles the whole
			// group.
			bool flag = !segment.HigherSegmentExists;
			if (!flag)
			{
				List<cWv> segments = QyOn(segment.IyXY);
				if ((object)segment == (object)segments[0] && !zgc.Last<cWv>(segments).HigherSegmentExists)
				{
					byOR();
					myO6(segments);
					flag = true;
				}
			}
			if (flag)
			{
				byOR();
				Wyv3().DrawingMode.ThirdTool.CyxT();
				nyOi(segment.Location);
			}
		}

		internal void nyOC(vxqL point, double size, bool continuing, tcg d = null)
		{
			// Continuing keeps the current edit; a fresh start refreshes editors when fewer than
			// two segments exist, otherwise commits control points and opens a new
			// VectorShapeEdit.
			if (continuing)
			{
				kyR5.SetOverrideFill(Dxup.VWuF());
				yyRL = true;
				LyRz = d;
			}
			else
			{
				if (GyO8())
				{
					Editor.UpdateEditors();
				}
				else
				{
					UpdateControlPoints(false);
					iyRO();
					LyRz?.n0z1();
					Wyv3().edit = new VectorShapeEdit(kyR5)
					{
						CaptureOnRollBack = false
					};
				}
				fyRR(false);
				// A fresh start ignores the passed point and uses ayR3()'s position.
				point = ayR3().Mm7B;
			}
			YyOc(true);
			ryRM(PyR2());
			ryR1(lxAZ.Im74);
			UyOQ(size);
			nyOi(point);
		}

		private void SyOb(vxqL point)
		{
			// WyRX ends as the first matching anchor and previous as the last one; every match is
			// marked as having a higher segment.
			WyRX = lxAZ.Im74;
			vxqL previous = vxqL.NaN;
			foreach (cWv item in dyRb())
			{
				if (item.IyXY != PyR2())
				{
					continue;
				}
				if (WyRX.vm7v())
				{
					WyRX = item.pyXS;
				}
				previous = item.pyXS.Mm7B;
				item.pyXS.HigherSegmentExists = true;
			}
			// When dxQC.Im6z matches the point to the first anchor within 15 / JyvE(), no new
			// anchor is set.
			gyRA = dxQC.Im6z(point, WyRX.Mm7B, 15.0 / JyvE());
			if (gyRA)
			{
				ryR1(lxAZ.Im74);
				return;
			}
			ryR1(new lxAZ(point, false));
			if (!previous.HasNaN() && previous != point)
			{
				JyRr = true;
			}
		}

		internal void CyOD(vxqL point, vxqL origin, jx7C context)
		{
			point -= Wyv3().Origin;
			// FyRY replaces the passed origin whenever it has no NaN component.
			if (!FyRY.HasNaN())
			{
				origin = FyRY;
			}
			if (!syO7(ref point, origin, dismissLowerSegment: true))
			{
				kyOk(ref point, origin, context);
			}
			qyRF().ryX7(point, !AppRuntime.AppHost.IsAltKeyDown);
			fyRR(false);
		}

		internal static bool dyRE()
		{
			return AppRuntime.AppHost.IsShiftKeyDown;
		}

		/// <summary>
		/// The larger offset is kept; the smaller becomes zero if under half of it, else equals it
		/// with its own sign. From (0,0), (10,3) becomes (10,0) and (10,8) becomes (10,10).
		/// dismissLowerSegment always zeroes the smaller axis; equal offsets keep x.
		/// </summary>
		internal static bool syO7(ref vxqL point, vxqL origin, bool dismissLowerSegment)
		{
			if (!dyRE())
			{
				return false;
			}
			double num = point.X - origin.X;
			double num2 = point.Y - origin.Y;
			bool flag = num > 0.0;
			bool flag2 = num2 > 0.0;
			double val = flag ? num : (0.0 - num);
			double val2 = flag2 ? num2 : (0.0 - num2);
			double x;
			double y;
			if (val < val2)
			{
				y = num2;
				if (dismissLowerSegment || val < val2 * 0.5)
				{
					x = 0.0;
				}
				else
				{
					x = flag ? val2 : (0.0 - val2);
				}
			}
			else
			{
				x = num;
				if (dismissLowerSegment || val2 < val * 0.5)
				{
					y = 0.0;
				}
				else
				{
					y = flag2 ? val : (0.0 - val);
				}
			}
			point = origin + new vxqL(x, y);
			return true;
		}

		internal bool SyOo()
		{
			lxAZ anchor = ayR3();
			return !anchor.vm7v();
		}

		internal bool GyO8()
		{
			return zgc.Count((object)dyRb()) < 2;
		}

		internal void eyOd(bool closing)
		{
			// dyO5 leaves HigherSegmentExists set only when closing and gyRA both hold.
			dyO5(!closing || !gyRA, PyR2());
			cyOP();
		}

		public void fyO9(bool keep)
		{
			wyRj = keep;
			if (wyRl())
			{
				return;
			}
			if (SyOo())
			{
				eyOd(false);
			}
			if (keep)
			{
				return;
			}
			if (GyO8())
			{
				Editor.Client.Undo();
			}
			HyRZ(true);
		}

		/// <summary>
		/// Returns false only when nothing is kept, Jyvl() is false, an anchor is pending and fewer
		/// than two segments exist.
		/// </summary>
		public bool ByOH()
		{
			if (wyRj)
			{
				return true;
			}
			if (Jyvl())
			{
				return true;
			}
			if (!SyOo())
			{
				return true;
			}
			if (GyO8())
			{
				return false;
			}
			fyO9(true);
			return true;
		}

		internal void KyOF(bool closing)
		{
			// Falls back to the first segment when fyR9() yields none.
			cWv segment = zgc.RTqu<cWv>(fyR9()) ?? zgc.First<cWv>(dyRb());
			FyOV();
			using (segment.myXa(true))
			{
				dyO5(closing, segment.IyXY);
			}
			if (closing)
			{
				ryRM(segment.IyXY);
				cyOZ();
			}
		}

		private bool FyOV()
		{
			if (!(Editor.cMjt() is xSy view))
			{
				return false;
			}
			if (wyRl())
			{
				return false;
			}
			view.CyxT();
			return true;
		}

		public bool wyRl()
		{
			return Myxw;
		}

		public void HyRZ(bool value)
		{
			// Only a change acts; turning on drops the override render.
			if (Myxw != value)
			{
				Myxw = value;
				if (Myxw)
				{
					kyR5?.ClearOverrideRender();
				}
				Editor.sMnH();
			}
		}

		public void UyO2()
		{
			HyRZ(true);
			yyRL = false;
			YyOc(false);
		}

		public void OyOf()
		{
			fyO9(false);
			// A flat single shape with two or more segments that passes Svac and HyRS is refit to
			// its line rectangle and made a horizontal line, both as one combined edit.
			if (kyR5.R0Tc() != null && !GyO8() && kyR5.AllAreSingleFlat() && G2e.a2K.Svac(kyR5.Shape) && HyRS)
			{
				AutoFitEdit shapes = new AutoFitEdit((IEnumerable<oJ2>)zgc.WTqS<VectorShape>(kyR5));
				SxqM lineRectangle = kyR5.LineRectangle();
				kyR5.j0hZ(lineRectangle.RCh7(), true);
				kyR5.SetRotation(lineRectangle.Rotation, lineRectangle.Rotation);
				CommandEditBase action = VectorShapeEdit.DoShapeChange(kyR5, Shape.HorizontalLine, false);
				Editor.mMUh(new wce(new CommandEditBase[] { shapes, action }), true);
			}
			Wyv3().edit = null;
			WyRX = lxAZ.Im74;
			yyRc?.SetStyle(null);
		}

		private void dyO5(bool closing, int index)
		{
			ryR1(lxAZ.Im74);
			// Closing clears HigherSegmentExists; an open end keeps it true.
			uyOY(index).pyXS.HigherSegmentExists = !closing;
			fyRR(false);
			YyOc(true);
		}

		private cWv uyOe()
		{
			cWv segment = new cWv(this);
			syxt.Add(segment);
			VyOv(segment);
			return segment;
		}
	}
}
