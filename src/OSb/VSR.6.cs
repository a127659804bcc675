/*
 * Defines parts of the VSR editor. CWt is a handle for one point of a vector shape: it drags that
 * point through the owner's MoveHandle inside an edit scope, draws a connector from its zone to
 * itself, and commits selection in two steps. vs is an enumerator that yields pairs of an lxAZ and
 * a flag, taken from one of three sources on the owner. The other nested classes hold predicates,
 * selectors and actions over cWv zones, some of them built around one captured value. CWt reaches
 * its owner through SyXi() and its zone through WyA0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using DNa;
using CxA6;
using YgM;
using OSb;
using AppRuntime;
using YJv;
using Ix7j;
using zxA9 = global::Strokes.StrokePen;
using fM3;
using vxqL = global::Geometry.Vector2D;
using oP8;
using gxqi;
using global::MelsaVanLib.Edits;
using exQj;
using Quaratia;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Diagrams;
using Newtonsoft.Json;

namespace OSb
{
	public partial class VSR : fM3.UMV
	{
		internal partial class CWt : SW9
		{
			internal bool Selected
			{
				get
				{
					return AyAs;
				}
				set
				{
					// Selecting calls the owner's yyOz() and sets the zone's Selected to true and
					// then false around storing the flag. Deselecting stores the flag and then
					// calls the zone's Update(). Setting the value the property already has does
					// nothing.
					if (!AyAs && value)
					{
						SyXi().yyOz();
						WyA0.Selected = true;
						AyAs = value;
						WyA0.Selected = false;
						return;
					}
					if (AyAs && !value)
					{
						AyAs = value;
						WyA0.Update();
					}
				}
			}

			protected override void pCUc()
			{
				global::Geometry.Vector2D vxqL = Location;
				if (!vxqL.HasNaN())
				{
					// The handle's rectangle is a zero-size Qxqy at Location with 3.0 added. A NaN
					// location leaves the rectangle unchanged.
					SetRectangle(new Qxqy(Location, global::Quaratia.SizeD.Zero) + 3.0);
				}
			}

			public VectorShapeEdit Edit
			{
				get
				{
					return (VectorShapeEdit)Mode.edit;
				}
			}

			public override CommandEditBase fCUt()
			{
				return new VectorShapeEdit((oJ2)Shape);
			}

			/// <summary>
			/// The dragged point becomes an offset from pyve(). The handle is selected when gyvd()
			/// is true or multi-select is active. The offset may be adjusted before MoveHandle receives
			/// it, and snapping is on when either key check passes on the current modifier state.
			/// </summary>
			public override void Scaled(double x, double y, global::Geometry.Vector2D point, Ix7j.jx7C context)
			{
				global::Geometry.Vector2D offset = point - pyve();
				bool multiSelect = SyXi().byOR();
				if (gyvd() || multiSelect)
				{
					SyXi().nyOi(offset);
					Selected = true;
				}
				if (VSR.syO7(ref offset, WyA0.tyX9(), true))
				{
					SyXi().kyOk(ref offset, SyXi().FyRY, context);
				}
				VSR owner = SyXi();
				cWv zone = WyA0;
				global::Geometry.Vector2D circleCenter = offset;
				bool a_ = VyAt();
				bool snapping = DNa.wNu.eTDt(AppRuntime.AppHost.Services.yCtE()) || DNa.wNu.iTDu(AppRuntime.AppHost.Services.yCtE());
				owner.MoveHandle(zone, circleCenter, a_, snapping, AppRuntime.AppHost.IsAltKeyDown);
				// The edit scope is disposed as soon as fyRR(false) returns, and base.Scaled runs
				// after that.
				using (Disposables.DisposableAction edit = Edit.cvyZ(SyvF(), true))
				{
					SyXi().fyRR(false);
				}
				base.Scaled(x, y, point);
			}

			public override bool xCUT(global::Geometry.Vector2D point)
			{
				// Marks a pending selection in SyAm only while the handle is visible. vCUg turns
				// that mark into Selected later, so the two calls go in that order.
				if (Visible)
				{
					SyAm = true;
					return true;
				}
				return false;
			}

			public override bool vCUg()
			{
				if (!Visible)
				{
					return false;
				}
				// vCUg clears SyAm, so a second vCUg without an xCUT in between deselects the
				// handle.
				Selected = SyAm;
				SyAm = false;
				return true;
			}

			public override void Moved(double dx, double dy)
			{
				ECUl(true);
				SyXi().cyOP();
				base.Moved(dx, dy);
			}

			public override void Render(Ix7j.jx7C context)
			{
				global::Geometry.Vector2D vxqL = Location;
				// A NaN location draws nothing, as in pCUc.
				if (vxqL.HasNaN())
				{
					return;
				}
				Qxqy bounds = GetDeviceRect(context);
				// The connector runs from the zone's Location, converted by dxQC.emru, to the
				// centre of this handle's device rectangle. The handle itself is drawn after the
				// connector.
				uyXj(context, dxQC.emru(WyA0.Location, context), bounds.Center);
				dxQC.hmrG(context, bounds, false, Selected, false);
			}

			internal static void uyXj(object context, global::Geometry.Vector2D start, global::Geometry.Vector2D end)
			{
				// The line is drawn with a 1.0-wide pen inside the state returned by dxQC.fm6d,
				// which is disposed right after drawing.
				using (IDisposable state = dxQC.fm6d(context, default(global::Geometry.Vector2D)))
				{
					((Ix7j.jx7C)context).oCyy(new zxA9(nxAg.NxAU.smdh(), 1.0), start, end);
				}
			}
		}

		private sealed partial class vs : IEnumerable<ValueTypes.ValuePair<lxAZ, bool>>, IEnumerable, IEnumerator<ValueTypes.ValuePair<lxAZ, bool>>, IEnumerator, IDisposable
		{
			/// <summary>
			/// Enumeration state: 0 before the first item, 1 or 2 after a single-item source, -3
			/// inside the zone loop, 3 after a zone item, -1 finished. GetEnumerator reuses this
			/// object only when the state is -2.
			/// </summary>
			private int ftx;

			private ValueTypes.ValuePair<lxAZ, bool> current;

			/// <summary>
			/// The creating thread's id, so that GetEnumerator reuses this instance only on that
			/// same thread.
			/// </summary>
			private int ftz;

			public VSR fua;

			public vs(int state)
			{
				ftx = state;
				ftz = Environment.CurrentManagedThreadId;
			}

			/// <summary>
			/// Open only during states -3 and 3. fuc disposes it.
			/// </summary>
			private IEnumerator<cWv> zones;

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				int state = ftx;
				// Only these two states hold an open zones enumerator that needs disposing.
				if (state == -3 || state == 3)
				{
					fuc();
				}
			}

			bool IEnumerator.MoveNext()
			{
				try
				{
					VSR owner = fua;
					switch (ftx)
					{
					case 0:
						ftx = -1;
						// The three sources are tried in order. If PyRQ() holds and wyRl() does
						// not, it yields one pair for WyRX with false. Otherwise, if SyOo() holds,
						// it yields one pair for ayR3() with true. Otherwise it yields one pair
						// per zone from fyR9().
						if (owner.PyRQ() && !owner.wyRl())
						{
							current = owner.byOK(owner.WyRX, false);
							ftx = 1;
							return true;
						}
						if (owner.SyOo())
						{
							current = owner.byOK(owner.ayR3(), true);
							ftx = 2;
							return true;
						}
						zones = owner.fyR9().GetEnumerator();
						ftx = -3;
						break;
					case 1:
					// A single-item source ends on the next call.
					case 2:
						ftx = -1;
						return false;
					case 3:
						ftx = -3;
						break;
					default:
						return false;
					}
					if (zones.MoveNext())
					{
						cWv zone = zones.Current;
						// The flag is true when the segment found through the zone's IyXY has no
						// higher segment. For example, a next segment whose HigherSegmentExists is
						// false gives true.
						lxAZ next = owner.uyOY(zone.IyXY).pyXS;
						current = owner.byOK(zone.pyXS, !next.HigherSegmentExists);
						ftx = 3;
						return true;
					}
					fuc();
					zones = null;
					return false;
				}
				catch
				{
					((IDisposable)this).Dispose();
					// Dispose closes the zones enumerator before the exception is rethrown.
					throw;
				}
			}

			private void fuc()
			{
				ftx = -1;
				if (zones != null)
				{
					zones.Dispose();
				}
			}

			ValueTypes.ValuePair<lxAZ, bool> IEnumerator<ValueTypes.ValuePair<lxAZ, bool>>.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				// Not supported; a new pass must come from GetEnumerator.
				throw new NotSupportedException();
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			IEnumerator<ValueTypes.ValuePair<lxAZ, bool>> IEnumerable<ValueTypes.ValuePair<lxAZ, bool>>.GetEnumerator()
			{
				vs vs;
				if (ftx == -2 && ftz == Environment.CurrentManagedThreadId)
				{
					ftx = 0;
					vs = this;
				}
				else
				{
					vs = new vs(0);
					vs.fua = fua;
				}
				return vs;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<ValueTypes.ValuePair<lxAZ, bool>>)this).GetEnumerator();
			}
		}

		[Serializable]
		private sealed class vt
		{
			public static readonly vt fud;

			public static igb<cWv, bool> fue;

			public static igb<cWv, int> fuf;

			public static igb<cWv, bool> fug;

			public static igb<cWv, bool> fuh;

			public static igb<cWv, bool> fui;

			public static igb<cWv, int> fuj;

			public static Predicate<cWv> fuk;

			public static igb<cWv, bool> ful;

			public static Func<cWv, bool> fum;

			public static Action<cWv> fun;

			public static Func<cWv, bool> fuo;

			public static igb<cWv, global::Geometry.Vector2D> fup;

			static vt()
			{
				fud = new vt();
			}

			internal bool fur(cWv zone)
			{
				// Zones whose IyXY is negative fail this test.
				return zone.IyXY >= 0;
			}

			internal int fus(cWv zone)
			{
				return zone.IyXY;
			}

			internal bool fut(cWv zone)
			{
				return zone.Selected;
			}

			internal bool fuu(cWv zone)
			{
				return zone.ByX5();
			}

			internal bool fuv(cWv zone)
			{
				return zone.Selected;
			}

			internal int fuw(cWv zone)
			{
				return zone.IyXY;
			}

			internal bool fux(cWv zone)
			{
				return !zone.Selected;
			}

			internal bool fuy(cWv zone)
			{
				return !zone.Selected;
			}

			internal bool fuz(cWv zone)
			{
				// True when either dmDA() or vmDX() holds. fvb, by contrast, is false only when
				// both hold.
				if (zone.pyXS.dmDA())
				{
					return true;
				}
				return zone.pyXS.vmDX();
			}

			internal void fva(cWv zone)
			{
				zone.TyXZ();
			}

			internal bool fvb(cWv zone)
			{
				if (zone.pyXS.dmDA())
				{
					return !zone.pyXS.vmDX();
				}
				return true;
			}

			internal global::Geometry.Vector2D fvc(cWv zone)
			{
				return zone.tyX9();
			}
		}

		private sealed class vu
		{
			/// <summary>
			/// The index that fvd compares against each zone's IyXY.
			/// </summary>
			public int loop;

			internal bool fvd(cWv zone)
			{
				return zone.IyXY == loop;
			}
		}

		private sealed class vv
		{
			public Qxqy rect;

			public igb<cWv, bool> fve;

			internal bool fvf(cWv zone)
			{
				// The test uses the zone's tyX9() point, not its Location.
				return rect.Contains(zone.tyX9());
			}
		}

		private sealed class vw
		{
			public int handleMode;

			internal void fvg(cWv zone)
			{
				// Applies the captured handleMode to each zone it is given.
				zone.FyXC(handleMode);
			}
		}

		private sealed class vx
		{
			public Func<cWv, bool> testToProceed;

			internal bool fvh(cWv zone)
			{
				return testToProceed(zone);
			}
		}

		private sealed class vy
		{
			public global::Geometry.Vector2D offset;

			internal global::Geometry.Vector2D fvi(double ordinate, cWv zone)
			{
				// Both arguments are ignored, so every zone maps to the same captured offset.
				return offset;
			}
		}
	}
}
