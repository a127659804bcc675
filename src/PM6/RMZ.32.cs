/*
 * Lazily yields the parts of one rectangle that lie outside another, through a hand-written
 * iterator class that checks the left, right, top and bottom strips in that order. yMrP only
 * stores both rectangles on a new uf. GetEnumerator copies them into the working fields, and each
 * MoveNext call resumes from the state number saved in fht.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using SharpDX.Direct2D1;
using YJv;
using global::MelsaVan.Models.Grid;
using gxqi;
using Shared.Numerics;
using Jr9;
using R0q;
using vxqL = global::Geometry.Vector2D;
using System.Runtime.ExceptionServices;
namespace PM6
{
	public partial class RMZ : GridTrackSizeList
	{
		/// <summary>
		/// Bundles an RMZ, a brh of YJv.oJ2 items and a vxqL offset.
		/// </summary>
		private struct ud
		{
			public RMZ fhr;
			public brh<YJv.oJ2> objects;
			public vxqL offset;
		}

		/// <summary>
		/// The strips of targetRect that lie outside baseRect (left, right, top, bottom), or the
		/// whole of targetRect when baseRect is empty; the iterator body is uf.
		/// </summary>
		private static IEnumerable<Qxqy> yMrP(Qxqy targetRect, Qxqy baseRect)
		{
			// The -2 state marks an enumerable that has not been enumerated yet; GetEnumerator
			// moves it to 0.
			uf result = new uf(-2);
			result.fhw = targetRect;
			result.fhx = baseRect;
			return result;
		}
		private sealed partial class uf : IEnumerable<Qxqy>, IEnumerable, IEnumerator<Qxqy>, IEnumerator, IDisposable
		{
			bool IEnumerator.MoveNext()
			{
				int state = fht;
				// Only states 0, 2, 3 and 4 can still yield; 1 (after the whole target) and 5
				// (after the bottom strip) end the sequence.
				if (state < 0 || state > 5)
				{
					return false;
				}
				// Set to -1 before any test, so a call after a false return keeps returning false.
				fht = -1;
				if (state == 0)
				{
					if (targetRect.IsEmpty(false))
					{
						return false;
					}
					if (baseRect.IsEmpty(false))
					{
						fhu = targetRect;
						fht = 1;
						return true;
					}
					// Example: target (0,0,10,10) and base (2,2,4,4) yield left (0,0,2,10), right
					// (6,0,4,10), top (2,0,4,2) and bottom (2,6,4,4). The side strips span the
					// combined height, while the top and bottom strips span only the base width,
					// so no corner area is yielded twice.
					if (targetRect.X < baseRect.Left)
					{
						fhu = new Qxqy(targetRect.X, NumberExtensions.Min(targetRect.Y, baseRect.Y), baseRect.X - targetRect.X, NumberExtensions.Max(targetRect.Bottom, baseRect.Bottom) - NumberExtensions.Min(targetRect.Y, baseRect.Y));
						fht = 2;
						return true;
					}
					// Falling through lets a single call go on to test the next strip when this
					// one is absent.
					state = 2;
				}
				if (state == 2)
				{
					if (targetRect.Right > baseRect.Right)
					{
						fhu = new Qxqy(baseRect.Right, NumberExtensions.Min(targetRect.Y, baseRect.Y), targetRect.Right - baseRect.Right, NumberExtensions.Max(targetRect.Bottom, baseRect.Bottom) - NumberExtensions.Min(targetRect.Y, baseRect.Y));
						fht = 3;
						return true;
					}
					state = 3;
				}
				if (state == 3)
				{
					if (targetRect.Y < baseRect.Y)
					{
						fhu = new Qxqy(baseRect.X, targetRect.Y, baseRect.Width, baseRect.Y - targetRect.Y);
						fht = 4;
						return true;
					}
					state = 4;
				}
				if (state == 4)
				{
					if (targetRect.Bottom > baseRect.Bottom)
					{
						fhu = new Qxqy(baseRect.X, baseRect.Bottom, baseRect.Width, targetRect.Bottom - baseRect.Bottom);
						fht = 5;
						return true;
					}
				}
				return false;
			}

			Qxqy IEnumerator<Qxqy>.Current
			{
				[DebuggerHidden]
				get
				{
					return fhu;
				}
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return fhu;
				}
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				// To walk the strips again, call GetEnumerator instead.
				throw new NotSupportedException();
			}

			[DebuggerHidden]
			IEnumerator<Qxqy> IEnumerable<Qxqy>.GetEnumerator()
			{
				uf obj;
				int num = fht;
				// Reuses this object only for its first enumeration on the thread stored in fhv;
				// every other call gets a new enumerator, so each walk keeps its own state.
				if (num == -2 && fhv == Environment.CurrentManagedThreadId)
				{
					fht = 0;
					obj = this;
				}
				else
				{
					obj = new uf(0);
				}
				obj.baseRect = fhx;
				obj.targetRect = fhw;
				return obj;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<Qxqy>)this).GetEnumerator();
			}

			// The obfuscator's static slot read by kyd1 and pyda; nothing sets it, so it stays null.
			private static uf FydO;

			internal static bool kyd1()
			{
				return FydO == null;
			}

			internal static uf pyda()
			{
				return FydO;
			}
		}
	}
}
