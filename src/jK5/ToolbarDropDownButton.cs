/*
 * A command button that always reports a drop-down. A left press shows a popup built from the
 * client and then calls kqFe(true) on the event. Each ShowDropDown call places the popup at the
 * button's right edge when the button is not compact, or below it when it is compact. Non-compact
 * buttons also get a small triangle caret painted near their right edge after the base paint. GFrm
 * yields a single copy of the button, with an empty tooltip and the same lYka state, copied from
 * EYkM.
 */
using System.Collections.Generic;
using Quaratia.Platform;
using hOX;
using Ywq;

namespace jK5
{
	public partial class ToolbarDropDownButton : oK1.ToolbarCommandButton
	{
		private readonly WKu.JK6 popup;

		/// <summary>
		/// The client is kept for the copies made in GFrm and to build the drop-down popup.
		/// </summary>
		public ToolbarDropDownButton(iej.eew client, DrkD.irkI command, bool compact, bool showCaption, bool standalone)
			: base(command, compact, showCaption, standalone, null, 4d)
		{
			Lraj.eraw.uYtZJ6();
			Client = client;
			popup = new WKu.JK6(client, false, true);
		}

		public override bool HasDropDown
		{
			get
			{
				return true;
			}
		}
		protected override void OnButtonMouseDown(object a, P57.H55 b)
		{
			if (l50.i5Q.Left(b.hqFc()))
			{
		{
					ShowDropDown();
					b.kqFe(true);
				}
			}
		}
		public override void HideDropDown()
		{
		{
				popup.Hide();
			}
		}
		public override void ShowDropDown()
		{
		{
				if (!popup.Visible)
				{
		{
						// The popup is shown only when it is hidden and jYlD returns true.
						if (popup.jYlD())
						{
		{
								popup.Show();
							}
						}
					}
				}
				// The offset is reassigned on every call, even when the popup was already visible.
				popup.eYip = ((!isCompact)) ? new irxv.srxh(Width, 0) : new irxv.srxh(0, Height);
			}
		}
		public override void OnPaint(N7s.v7P a)
		{
			base.OnPaint(a);
			if (!isCompact)
			{
		{
					lrbk.FrbA c = a.OqSN();
					ShapeGeometry.ShapePath d = new ShapeGeometry.ShapePath();
					xrnm.wrnp caretSize;
					caretSize = new xrnm.wrnp(5, 4);
					DrxM.prxs caretBounds;
					// Example: with Width 40 and Height 24, the 5 by 4 caret sits at x = 40 - 5 -
					// 6 = 29 and y = 12 - 2 + 1 = 11.
					caretBounds = new DrxM.prxs(Width - caretSize.Width - 6, Height / 2 - caretSize.Height / 2 + 1, caretSize);
					DrxM.prxs e;
					e = caretBounds.Vcjt(0);
					d.Triangle(e, 90, Quaratia.Platform.Drawing.TurnDirection.None);
					c.kFQ9(XrKJ.WrKo.InTI().mnQn(), d);
				}
			}
		}
		private iej.eew client;

		private iej.eew Client
		{
			get
			{
				return client;
			}
			set
			{
		{
					client = value;
				}
			}
		}
		public override void Dispose()
		{
		{
				base.Dispose();
				// The client reference is dropped after the base disposal runs.
				Client = null;
			}
		}
		public override System.Collections.Generic.IEnumerable<oK1.ToolbarCommandButton> GFrm()
		{
			ToolbarDropDownButton a = new ToolbarDropDownButton(Client, ToolCommand, false, false, false);
			a.Content.ToolTip = "";
			a.ToolButton.lYka(ToolButton.EYkM());
			oK1.ToolbarCommandButton b = a;
			YKY.YKi.MhD(b, ToolCommand);
			yield return b;
		}

	}

}
