/*
 * Keeps a node's child inlines in an ordered list and answers Text, Length, IsEmpty and text
 * output by walking those children in order. The constructor copies the given sequence, tags each
 * child with this container through NvuF, and applies options last when they are given. CCiV and
 * OCi7 trim characters across child boundaries, and KCiT tidies the tree by dropping empty
 * children and merging neighbours. Equality compares children pairwise in order, and derived types
 * such as C2s build copies from mvuU and OvuY.
 */
using C9f;
using N90;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using T2Q;
using txxe;
using x2q;

namespace n9w
{
	public abstract class N9n : z9O
	{
		protected N9n(IEnumerable<z9O> inlines, IMaster options = null)
		{
            // ToList builds a new list, so later edits here leave the caller's sequence untouched.
            Inlines = inlines.ToList();

			// Force no empty

			if (Wgh.zgc.prs(Inlines))
			{
				Inlines.Add(new j27(""));
			}

            // Tag each inline with its owner

            foreach (var inline in Inlines)
			{
				inline.NvuF(this);
			}

            if (options != null)
            {
                // This is a virtual call, so an override of uCQU runs before the derived
                // constructor body has run.
                uCQU(options);
            }
        }

        public override void uCQU(IMaster options)
		{
			// It throws before any child receives the options.
			if (qvu2())
			{
				throw new Exception();
			}

			foreach (var inline in Inlines)
			{
				inline.uCQU(options);
			}
		}

		public override List<z9O> Inlines { get; protected set; }


		public override IEnumerable<j27> cCYH()
		{
			return Wgh.zgc.ATqM<z9O, j27>(Inlines, inline => inline.cCYH(), false);
		}

		public override j27 eCYb()
		{
			// The call descends through first children down to a j27; it needs at least one child
			// at each level.
			return Inlines.First().eCYb();
		}

		public override j27 jCiC()
		{
			return Inlines.Last().jCiC();
		}

		public override string Text
		{
			get
			{
				// The text is rebuilt from the children on every read, and the setter ignores the
				// value.
				return CvuS().ToString();
			}

			set
			{ }
		}


        public StringBuilder CvuS()
		{
			var sb = new StringBuilder();
			nCiB(sb);

            return sb;
        }

		public override int Length => Inlines.Sum(inline => inline.Length);

		public override bool IsEmpty()
		{
			return Inlines.All(inline => inline.IsEmpty());
		}

		
		/// <summary>
		/// Appends inline text into a StringBuilder.
		/// </summary>
		public override void nCiB(StringBuilder sb)
		{
			foreach (var inline in Inlines)
			{
				inline.nCiB(sb);
			}
		}

		/// <summary>
		/// Removes the specified count of char from the start of
		/// inline.
		/// </summary>
		public override void CCiV(int count)
		{
			while (true)
			{
				var child = Inlines.First();

				// Example: for children of lengths 3 and 4 with count 5, the first child is
				// removed and count becomes 2, then the second child is cut to length 2. A child
				// of exactly count length is removed, not trimmed.
				if (child.Length > count)
				{
					child.CCiV(count);
					return;
				}

				// If count exceeds Length, the list empties and First() throws
				// InvalidOperationException.
				Inlines.RemoveAt(0);
				count -= child.Length;
			}
		}

		/// <summary>
		/// Removes the specified count of char from the end of
		/// inline. A last paragraph of exactly that length is
		/// cleared instead of removed.
		/// </summary>
		public override void OCi7(int count)
		{
			while (true)
			{
				var child = Inlines.Last();

				// General case.

				if (child.Length > count)
				{
					child.OCi7(count);
					return;
				}

				if (child is M2A p)
				{
					// Paragraph case.
					// Due to paragraph is always self-containing,
					// simply clear it.

					if (p.Length == count)
					{
						var first = p.eCYb();
						first.Text = "";
						p.Inlines = new List<z9O> { first };
						return;
					}
				}

				Inlines.RemoveAt(Inlines.Count - 1);
				count -= child.Length;
			}
		}

		// == & != ============================================================


		public static bool operator ==(N9n a, object b)
		{
			if (a is null)
			{
				return b == null;
			}

			// A non-null b that is not an N9n makes this cast throw.
			return a.Evun((N9n)b, false);
		}

		public static bool operator !=(N9n a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this.Evun(obj as N9n);
		}

		public override bool Equals(z9O obj, bool loose = false)
		{
			return Evun(obj as N9n, loose);
		}

		protected bool Evun(N9n other, bool loose = false)
		{
			if (other is null)
			{
				return false;
			}

			if (Inlines.Count != other.Inlines.Count)
			{
				return false;
			}

			// Order matters, and the loose flag is passed down to each child comparison.
			for (int i = 0; i < Inlines.Count; i++)
			{
				if (!Inlines[i].Equals(other.Inlines[i], loose))
				{
					return false;
				}
			}

			return true;
		}

		protected IEnumerable<z9O> mvuU()
		{
			return Inlines.Select(inline => (z9O)inline.Clone());
		}

		protected IEnumerable<z9O> OvuY(bool ToUpper)
		{
			return Inlines.Select(inline => inline.GCiw(ToUpper));
		}

        // === Others

        public override void CCiX()
		{
			base.CCiX();

            foreach (var child in Inlines)
			{
				child.CCiX();
			}
		}

		/// <summary>
		/// Removes empty inlines and merges neighbouring inlines
		/// that can be combined, going down into nested containers.
		/// </summary>
        public virtual void KCiT()
		{
			if (Wgh.zgc.VTqO<j27>(Inlines))
			{
				return;
			}

			z9O last = null;
			// The loop walks a snapshot, because QTqF removes children from Inlines during it.
			foreach (var child in Inlines.ToList())
			{
				if (child.IsEmpty())
				{
                    Wgh.zgc.QTqF(Inlines, child);
                    continue;
				}

				// On a merge, last is kept, so further children can be absorbed into it as well.
				if (last != null && last.Combine(child))
				{
                    Wgh.zgc.QTqF(Inlines, child);

					continue;
				}

				// A child is tidied only after nothing more can merge into it.
				if (last is N9n container)
				{
					container.KCiT();
				}

				last = child;
			}

			// The last kept child has no follower to trigger its tidy, so it is tidied here.
			if (last is N9n lastContainer)
			{
				lastContainer.KCiT();
			}
		}

		public override bool Combine(Q9t inline)
		{
			return false;
		}

		public override string ToString()
		{
			var name = GetType().Name;
			// For example, children a and b give "Name(a; b)".
			var content = $"({Wgh.zgc.OT4v(Inlines, "", (cur, inline) => cur + inline + "; ").TrimEnd(';', ' ')})";

			return name + content;
		}
	}

}
