/*
 * Lazily yields the parts of a target rectangle that lie outside a base rectangle, as up to four
 * strips: left, right, top and bottom. The enumerator is a hand-written state machine: fgv records
 * which strip was yielded last, and fgw holds the current rectangle. GetEnumerator copies the
 * stored rectangles fgz and fgy into baseRect and targetRect before enumeration starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using BGc;
using DrxM;
using FRF;
using irxv;
using MathUtilities;
using GridDefinitions;
namespace sQP
{
	public partial class HQ4 : GridDefinitions.GridDefinition
	{
		[StructLayout(LayoutKind.Auto)]
		private struct uk
		{
			public HQ4 fgt;

			public IGt<sR1> objects;

			public srxh offset;
		}

		private sealed partial class um : IEnumerable<prxs>, IEnumerable, IEnumerator<prxs>, IDisposable, IEnumerator
		{
			prxs IEnumerator<prxs>.Current
			{
				[DebuggerHidden]
				get
				{
					return this.fgw;
				}
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return this.fgw;
				}
			}

			bool IEnumerator.MoveNext()
			{
				// In fgv, 0 means not yet started, -1 means running or finished, and 1 to 5 name
				// the last step yielded (1 is the whole target).
				int state = this.fgv;
				switch (state)
				{
				case 0:
					this.fgv = -1;
					// An empty target yields nothing. An empty base yields the whole target once;
					// the next call then ends through case 1.
					if (this.targetRect.IsEmpty(false))
					{
						return false;
					}
					if (this.baseRect.IsEmpty(false))
					{
						this.fgw = this.targetRect;
						this.fgv = 1;
						return true;
					}
					break;
				case 2:
				case 3:
				case 4:
					this.fgv = -1;
					break;
				case 1:
				case 5:
					this.fgv = -1;
					return false;
				default:
					return false;
				}
				// The state checks make each resumed call skip the strips already tried. For
				// target (0,0,10,10) and base (2,3,4,4), the strips are (0,0,2,10), (6,0,4,10),
				// (2,0,4,3) and (2,7,4,3).
				if (state < 2 && this.targetRect.X < this.baseRect.Left)
				{
					this.fgw = new prxs(this.targetRect.X, MathExtensions.Min(this.targetRect.Y, this.baseRect.Y), this.baseRect.X - this.targetRect.X, MathExtensions.Max(this.targetRect.Bottom, this.baseRect.Bottom) - MathExtensions.Min(this.targetRect.Y, this.baseRect.Y));
					this.fgv = 2;
					return true;
				}
				if (state < 3 && this.targetRect.Right > this.baseRect.Right)
				{
					this.fgw = new prxs(this.baseRect.Right, MathExtensions.Min(this.targetRect.Y, this.baseRect.Y), this.targetRect.Right - this.baseRect.Right, MathExtensions.Max(this.targetRect.Bottom, this.baseRect.Bottom) - MathExtensions.Min(this.targetRect.Y, this.baseRect.Y));
					this.fgv = 3;
					return true;
				}
				if (state < 4 && this.targetRect.Y < this.baseRect.Y)
				{
					// The top and bottom strips use only the base's width, so they do not overlap
					// the side strips, which already span the combined vertical range.
					this.fgw = new prxs(this.baseRect.X, this.targetRect.Y, this.baseRect.Width, this.baseRect.Y - this.targetRect.Y);
					this.fgv = 4;
					return true;
				}
				if (this.targetRect.Bottom > this.baseRect.Bottom)
				{
					this.fgw = new prxs(this.baseRect.X, this.baseRect.Bottom, this.baseRect.Width, this.targetRect.Bottom - this.baseRect.Bottom);
					this.fgv = 5;
					return true;
				}
				return false;
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				throw new NotSupportedException();
			}

			[DebuggerHidden]
			IEnumerator<prxs> IEnumerable<prxs>.GetEnumerator()
			{
				um um;
				// The instance is reused as its own enumerator only on its first request from the
				// creating thread; any other request gets a fresh instance.
				if (this.fgv == -2 && this.fgx == Environment.CurrentManagedThreadId)
				{
					this.fgv = 0;
					um = this;
				}
				else
				{
					um = new um(0);
				}
				um.baseRect = this.fgz;
				um.targetRect = this.fgy;
				return um;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<prxs>)this).GetEnumerator();
			}
		}
	}
}
