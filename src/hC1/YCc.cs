/*
 * Stores Text in upper case and gives Content a value through PYL2, chosen from three static
 * values read once in the static constructor: the JYgB override if set, else IYgC when Text is
 * non-empty, else nYg0. The element's own height follows Content through LYL7 whenever Content
 * changes.
 */
using System;

namespace hC1
{
	public class YCc : sO9.UIBase
	{
		public static readonly NrVy.prKz nYg0;

		public static NrVy.prKz IYgC;

		public static NrVy.prKz dYg8;

		public bool nYgt;

		private NrVy.prKz? preferredSize;

		private string text;

		public NrVy.prKz? JYgB()
		{
			return preferredSize;
		}

		public void xYgb(NrVy.prKz? value)
		{
			preferredSize = value;
		}

		/// <summary>
		/// The content-change handler is attached before the first UpdateHeight, so later Content
		/// changes also reach LYL7.
		/// </summary>
		protected override void HF75(B5z.g5l args)
		{
			Qw3.kwG content = this.Content;
			NrVy.prKz? preferred = this.JYgB();
			NrVy.prKz size;
			if (preferred.HasValue)
			{
				size = preferred.GetValueOrDefault();
			}
			else if (!string.IsNullOrEmpty(this.Text))
			{
				size = YCc.IYgC;
			}
			else
			{
				size = YCc.nYg0;
			}
			content.PYL2(size);
			this.Content.tYhy(new EventHandler(this.OnContentChanged));
			this.UpdateHeight();
			base.HF75(args);
		}

		protected override void wF7Q(B5z.g5l args)
		{
			// Detaches OnContentChanged from the object GqF3 returns, undoing the subscription
			// made in HF75.
			args.GqF3().lYhJ(new EventHandler(this.OnContentChanged));
			base.wF7Q(args);
		}

		private void OnContentChanged(object sender, EventArgs e)
		{
			this.UpdateHeight();
		}

		private void UpdateHeight()
		{
			// Height is the sum of the two Content values tYLj and dYLO.
			this.LYL7(this.Content.tYLj() + this.Content.dYLO());
		}

		public override string Text
		{
			get
			{
				return text;
			}
			set
			{
				// A null value stays null; otherwise the getter returns the upper-cased form, so
				// "ok" is read back as "OK".
				text = value?.ToUpper();
				// When Content is still null, nothing is applied here and HF75 picks the value
				// later.
				if (Content != null)
				{
					Qw3.kwG content = this.Content;
					NrVy.prKz size;
					if (!string.IsNullOrEmpty(this.text))
					{
						size = YCc.IYgC;
					}
					else
					{
						size = YCc.nYg0;
					}
					content.PYL2(size);
				}
				WYUT(false, false);
			}
		}

		public override void OnPaint(N7s.v7P args)
		{
			// The horizontal offset is the sum of the Left parts of dYg8 and IYgC.
			B7o.O78.cq50().IqMY(args.OqSN(), this.CYQ8(), this.Text, this.Font, YCc.dYg8.Left + YCc.IYgC.Left, false);
			base.OnPaint(args);
		}

		static YCc()
		{
			Lraj.eraw.uYtZJ6();
			YCc.nYg0 = hOX.TOf.Current.aqVA();
			YCc.IYgC = hOX.TOf.Current.UqVs();
			YCc.dYg8 = hOX.TOf.Current.bqV9();
		}
	}
}
