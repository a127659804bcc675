/*
 * Base for inline elements that hold an ordered list of child inlines and act through them. Text,
 * first and last runs, options, emptiness and equality all come from the children in order. The
 * constructor makes this group the owner of each child. MFkK and AFk3 trim characters from the
 * front or back by dropping whole children and cutting the child where the count runs out. WFkd
 * tidies the list by dropping empty children and merging neighbours via Combine.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using zFC;
using FHt;

namespace wFW
{
	public abstract class UF2 : InlineElement
	{
		List<InlineElement> _inlines;
		protected UF2(IEnumerable<InlineElement> inlines, qrr0.BrrQ options = null)
		{
			Inlines = inlines.c2ed();
			if (((object)Inlines).pqo())
				Inlines.Add(new U5V.I5K("", null));
			// Owners are linked before options are applied to the children.
			foreach (InlineElement inline in Inlines)
				inline.SetOwner(this);
			if (options != null)
				OFYx(options);
		}

		public override void OFYx(qrr0.BrrQ options)
		{
			// Options can't be applied once IsReadOnly() reports true.
			if (IsReadOnly())
				throw new Exception();
			foreach (InlineElement inline in Inlines)
				inline.OFYx(options);
		}

		public override List<InlineElement> Inlines { get => _inlines; protected set => _inlines = value; }

		public override IEnumerable<U5V.I5K> OFkl() => Inlines.D2EN(inline => inline.OFkl());

		public override U5V.I5K SFk9() => Inlines.First().SFk9();

		public override U5V.I5K sFkB() => Inlines.Last().sFkB();
		
		public override string Text { get => RqEs().ToString(); set { } }

		public System.Text.StringBuilder RqEs()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			HFkr(builder);
			return builder;
		}

		public override int Length => Inlines.a21G(inline => inline.Length);

		public override bool IsEmpty() => Inlines.All(inline => inline.IsEmpty());

		public override void HFkr(System.Text.StringBuilder builder)
		{
			foreach (InlineElement inline in Inlines)
				inline.HFkr(builder);
		}
		
		/// <summary>
		/// A child exactly as long as count is removed whole. For example, with lengths 3 and 5 and
		/// a count of 4, the first child is dropped and 1 character is trimmed from the second.
		/// </summary>
		public override void MFkK(int count)
		{
			while (true)
			{
				InlineElement first = Inlines.First();
				if (first.Length > count)
				{
					first.MFkK(count);
					return;
				}
				count = count - first.Length;
				Inlines.RemoveAt(0);
			}
		}

		public override void AFk3(int count)
		{
			while (true)
			{
				InlineElement last = Inlines.Last();
				if (last.Length > count)
				{
					last.AFk3(count);
					return;
				}
				// Unlike MFkK, a paragraph whose length equals the remaining count is kept,
				// reduced to its first run with that run's text emptied, instead of being removed.
				if (last is H5N.B5e paragraph && paragraph.Length == count)
				{
					U5V.I5K run = paragraph.SFk9();
					run.Text = "";
					paragraph.Inlines = new List<InlineElement> { run };
					return;
				}
				count = count - last.Length;
				Inlines.RemoveAt(Inlines.Count - 1);
			}
		}

		public static bool operator ==(UF2 left, UF2 right)
		{
			if ((object)left != null)
				return left.aqEx(right);
			return (object)right == null;
		}

		public static bool operator !=(UF2 left, UF2 right) => !(left == right);

		public override bool Equals(object obj) => aqEx(obj as UF2);

		public override bool Equals(InlineElement other, bool textOnly = false) => aqEx(other as UF2, textOnly);

		protected bool aqEx(UF2 other, bool textOnly = false)
		{
			if (other is null)
				return false;
			// Children are compared pairwise in order, so the same children in a different order
			// are unequal.
			if (Inlines.Count != other.Inlines.Count)
				return false;
			for (int index = 0; index < Inlines.Count; index++)
				if (!Inlines[index].Equals(other.Inlines[index], textOnly))
					return false;
			return true;
		}
		
		protected IEnumerable<InlineElement> WqE9() => Inlines.Select(inline => (InlineElement)inline.Clone());
		
		protected IEnumerable<InlineElement> oqEm(bool toUpper) => Inlines.Select(inline => inline.UFkY(toUpper));

		public override void pFkv()
		{
			base.pFkv();
			foreach (InlineElement inline in Inlines)
				inline.pFkv();
		}

		public virtual void WFkd()
		{
			if (Inlines.c2eq<U5V.I5K>())
				return;
			InlineElement previous = null;
			// The loop removes from Inlines while walking the c2ed result. previous is not
			// advanced after a merge, so several following children can fold into it.
			foreach (InlineElement inline in Inlines.c2ed())
			{
				if (inline.IsEmpty())
				{
					Inlines.X2em(inline);
					continue;
				}
				if (previous != null && previous.Combine(inline))
				{
					Inlines.X2em(inline);
					continue;
				}
				// A nested group is normalized only once the next child fails to merge into it, or
				// after the loop for the last one.
				if (previous is UF2 previousGroup)
					previousGroup.WFkd();
				previous = inline;
			}
			if (previous is UF2 lastGroup)
				lastGroup.WFkd();
		}
		
		public override bool Combine(yF7.kF5 inline) => false;

		/// <summary>
		/// Renders as TypeName&lt;child;child&gt; with the trailing separator trimmed.
		/// </summary>
		public override string ToString() => $"{GetType().Name}<{Inlines.Q2et("", (current, inline) => $"{current}{inline};").TrimEnd(';', ' ')}>";
	}
}
