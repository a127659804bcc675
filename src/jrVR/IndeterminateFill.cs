/*
 * Wraps another drVX and passes color, transparency, the letter-named queries and the conversions
 * through to it, while reporting itself as indeterminate.
 */
using System.Runtime.CompilerServices;
using GrVi;
using XrKJ;
using PrKP;
using zrxP;
using DrxM;

namespace jrVR
{
	public class IndeterminateFill : drVX
	{
		[SpecialName]
		public drVX Inner()
		{
			return this.inner;
		}

		public IndeterminateFill(drVX inner)
		{
			this.inner = inner;
		}

		public override WrKo Color
		{
			get
			{
				return this.Inner().Color;
			}
			set
			{
				// Setting the color changes the wrapped instance, so anything else holding that
				// same inner fill sees the change.
				this.Inner().Color = value;
			}
		}

		[SpecialName]
		public override bool rFQH()
		{
			return this.Inner().rFQH();
		}

		public override bool IsTransparent
		{
			get
			{
				return this.Inner().IsTransparent;
			}
		}

		[SpecialName]
		public override bool TFQX()
		{
			return this.Inner().TFQX();
		}

		[SpecialName]
		public override bool XFQy()
		{
			return this.Inner().XFQy();
		}

		public override xrK4 CFQa(Erx4 source, bool option = false)
		{
			return this.Inner().CFQa(source, option);
		}

		public override xrK4 YFQf(prxs source)
		{
			return this.Inner().YFQf(source);
		}

		/// <summary>
		/// The only property not taken from the inner fill: it always reports true, whatever the
		/// wrapped fill says.
		/// </summary>
		public override bool Indeterminate
		{
			get
			{
				return true;
			}
		}

		public override drVX mFQ4()
		{
			return this.Inner().mFQ4();
		}

		public override double gFQt(out drVX scaled)
		{
			return this.Inner().gFQt(out scaled);
		}

		/// <summary>
		/// Equality ignores the wrapped fill, so any two IndeterminateFill instances compare equal,
		/// and no object of another type does.
		/// </summary>
		public override bool Equals(object other)
		{
			return other is IndeterminateFill;
		}

		public override int GetHashCode()
		{
			return this.Inner().GetHashCode();
		}

		private readonly drVX inner;
	}
}
