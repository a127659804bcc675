using C9f;
using N90;
using System;
using System.Collections.Generic;
using txxe;
using x2q;

namespace D2x
{
	/// <summary>
	/// Represents a (hyper)link, and its contents.
	/// </summary>
	/// <para>
	/// This instance must have a host.
	/// </para>
	public class C2s : n9w.N9n
	{
		public static Guid DvuL = new Guid("00000000-0000-0000-0000-000000000000");


		private readonly object host;



		public C2s(IEnumerable<z9O> inlines, object host, IMaster options = null) : base(inlines, options)
		{
			// A link without a host is rejected at construction, so NvuA() never returns null.
			this.host = host ?? throw new NullReferenceException();
		}

		public object NvuA() => host;

		public override void uCQU(IMaster options)
		{
			base.uCQU(options);
			_ = Paragraph;
		}


		

		// == & != ============================================================


		public static bool operator ==(C2s a, object b)
		{
			if (a is null)
			{
				return b == null;
			}

			return a.kvup((C2s)b, false);
		}

		public static bool operator !=(C2s a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return kvup(obj as C2s);
		}

		public override bool Equals(z9O obj, bool loose = false)
		{
			return kvup(obj as C2s, loose);
		}

		public bool kvup(C2s other, bool loose = false)
		{
			if (!Evun(other, loose))
			{
				return false;
			}

			if (loose)
			{
				return true;
			}

			// Loose comparison checks only the children; strict comparison also requires equal
			// hosts.
			return NvuA().Equals(other.NvuA());
		}
        
		/// <summary>
		/// Determines whether this inline contains
		/// 'â€™'.
		/// </summary>
		public bool FvuX()
		{
			return Text.Contains("â€™");
		}

		/// <summary>
		/// Moves a trailing 'â€™' of this link out to a new inline
		/// right after it, then flattens.
		/// </summary>
		public override void KCiT()
		{
			var last = jCiC();

			if (last.Text.EndsWith("â€™"))
			{
				if (Inlines.Count == 1 && last.Text == "â€™")
				{
					// The link holds nothing but the quote:
					// replace the link by its text.
					UVR.EV6.nTiJ($"[C2s.KCiT]Stranger:{FvuH()}");

					// The link is swapped for its only run at the same position in its owner.
					var self = Wgh.zgc.RT4C<z9O>(FvuH().Inlines, this);
					FvuH().Inlines.RemoveAt(self);
					FvuH().Inlines.Insert(self, last);
				}
				else
				{
					// Move the quote to new position after this inline

					var index = Wgh.zgc.RT4C<z9O>(FvuH().Inlines, this);
					last.Text = last.Text.Remove(last.Length - 1);

					// The new run is inserted right after this link in the owner and built from
					// the link's current last run.
					FvuH().Inlines.Insert(index + 1, new j27("", jCiC())
					{
						Text = "â€™"
					});
				}
			}

			// The base pass runs after the marker has been moved.
			base.KCiT();
		}

		public override bool Combine(Q9t inline)
		{

			if (inline is C2s link)
			{
				// Only links whose hosts compare equal are merged; the other link's children are
				// appended after this link's own.
				if (NvuA().Equals(link.NvuA()))
				{
					Inlines.AddRange(link.Inlines);

					return true;
				}
			}

			return false;
		}

		public override object Clone()
		{
			return new C2s(mvuU(), NvuA());
		}

		internal override z9O GCiw(bool ToUpper)
		{
			return new C2s(OvuY(ToUpper), NvuA());
		}
	}
}
