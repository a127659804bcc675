/*
 * Composite inline node that keeps an ordered list of child q1aW inlines and forwards text,
 * length, emptiness, typeface and trimming work to them. The constructor takes its children from
 * mVap.lVD1, adds an empty g1kh when mVap.owv reports the list empty, then calls R1aS(this) on
 * each child. Text is built by appending every child into one StringBuilder. GL4A and TL4M cut
 * characters by dropping whole children and shortening the boundary child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using eVaz;
using J1aX;
using lLQ0;
using M1kH;
using p1a0;
using QVaW;
using Y1ko;

namespace D1aR
{
	public abstract class D1aC : q1aW
	{
		private List<q1aW> Extended;

		protected D1aC(IEnumerable<q1aW> a, global::Contracts.ITypefaceSource qo8=null) {
			Inlines = mVap.lVD1(a);

			// empty inners destroy content so we fix it.
			if(mVap.owv(Inlines))
				Inlines.Add(new g1kh(""));

			foreach(var inline in Inlines)
				inline.R1aS(this);

			if(qo8 != null)
				mLea(qo8);

		}
		public override void mLea(global::Contracts.ITypefaceSource a)
		{
			// Throws when u1aK() is true, before any child is touched.
			if(u1aK())
				throw new Exception(ELQe.ULf1(374306));
			foreach(var inline in Inlines)
				inline.mLea(a);
		}
		public override List<q1aW> Inlines {
			get {return Extended;}
			protected set { Extended = value;}
		}
		
		public override IEnumerable<g1kh> YL5R() => Inlines.mVkR<q1aW, g1kh>(i => i.YL5R(), false);
		
		/// <summary>
		/// Descends recursively, so nested composites yield their innermost first or last g1kh.
		/// </summary>
		public override g1kh oL56()=> Inlines.First().oL56();
		
		public override g1kh QL4O() => Inlines.Last().QL4O();

		public override string Text {
			get { return K1a6().ToString(); }
			// The value is ignored because the text is always derived from the children.
			set { }
		}

		public StringBuilder K1a6() {
			StringBuilder sb = new StringBuilder();
			
			NL4F(sb);

			return sb;
			
		}

		public override int Length => mVap.jVC0(Inlines, s=>s.Length);

		public override bool IsEmpty() => Inlines.All(a=>a.IsEmpty());
		public override void NL4F(StringBuilder a)
		{
			foreach(var inline in Inlines)
				inline.NL4F(a);
		}

		/// <summary>
		/// Removes the specified amount of characters from the start of the content.
		/// The internal Inlines are shortened in place.
		/// </summary>
		/// <param name="a">The amount of chars to shorten the content by (remove)</param>
		public override void GL4A(int a)
		{
			// Whole children are dropped while they fit in the remaining count; for lengths 3 and
			// 5 with a=4, the first child goes and a becomes 1, then the second is shortened by 1.
			while(true)
			{
				var first = Inlines.First();
				if (first.Length <= a)
				{
					a -= first.Length;
				}
				else
				{
					first.GL4A(a);
					return;
				}
				Inlines.RemoveAt(0);
			}
		}

		public override void TL4M(int a)
		{
			var iterator = Inlines;
			while(true){
				var last = iterator.Last();
				if(last.Length <= a)
				{
					// A V1k9 of exactly the removed length is kept but reduced to its first g1kh
					// with empty text, rather than removed.
					if(last is V1k9 t && t.Length == a)
					{
						var end = t.oL56();
						end.Text = "";
						t.Inlines = new List<q1aW> { end };
						return;
					}
					a -= last.Length;
					Inlines.RemoveAt(Inlines.Count - 1);
					continue;
				}
				last.TL4M(a);
				break;
			}
		}

		public static bool operator ==(D1aC a, D1aC b) {
			if(a is null)
				return b is null;
			return a.n1aP(b);
		}

		public static bool operator !=(D1aC a, D1aC b) => !(a==b);
		
		public override bool Equals(object a)=> n1aP(a as D1aC, false);

		public override bool Equals(q1aW a, bool b = false) => n1aP(a as D1aC, b);

		/// <summary>
		/// Children are compared pairwise in order, passing b through; null or a differing count
		/// gives false.
		/// </summary>
		protected bool n1aP(D1aC a, bool b = false) {
			if(a is null)
				return false;
			if(Inlines.Count != a.Inlines.Count)
				return false;
			for(var i = 0; i < Inlines.Count; ++i)
				if(!Inlines[i].Equals(a.Inlines[i], b))
					return false;
			return true;
		}

		protected IEnumerable<q1aW> i1a5()=>Inlines.Select(inline=>(q1aW)inline.Clone());

		protected IEnumerable<q1aW> K1a4(bool toUpper) => Inlines.Select(inline=>inline.mL4q(toUpper));

		public override void qL4L()
		{
			base.qL4L();
			foreach(var inline in Inlines)
				inline.qL4L();
		}

		public virtual void tL4s()
		{
			if(mVap.CV7d<g1kh>(Inlines))
				return;

			var current = (q1aW)null;

			foreach(var inline in mVap.lVD1(Inlines))
			{
				if(inline.IsEmpty())
				{
					// Empty children are removed, and a child that the previous kept child absorbs
					// through Combine is removed too.
					mVap.FVDY(Inlines, inline);
					continue;
				}
				if(current?.Combine(inline) == true)
				{	mVap.FVDY(Inlines, inline);
					continue;
				}

				(current as D1aC)?.tL4s();

				current = inline;
			}

			(current as D1aC)?.tL4s();
		}

		/// <summary>
		/// A composite never absorbs a neighbour, so tL4s never merges into a D1aC child.
		/// </summary>
		public override bool Combine(e1ae inline) => false;

		/// <summary>
		/// Each child's text is followed by a separator, trailing ';' and spaces are trimmed, and
		/// ";}" is appended.
		/// </summary>
		public override string ToString()
			=> base.GetType().Name + "{" + mVap.NVCd<q1aW, string>(Inlines, "", (current, inline) => current + inline?.ToString() + ELQe.ULf1(312588)).TrimEnd(';', ' ') + ";}";
		
	}
}
