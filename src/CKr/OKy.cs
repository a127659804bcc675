/*
 * Builds shared pieces for a popup UI, with subclasses supplying the sizes. BLg puts an HKe
 * element beside a column of title, user-name and email labels and cuts long text to fit a width.
 * zLq makes a list panel indented by oFrL().Width, and BLY makes a horizontal separator. YFvo
 * hides gLc when Escape is pressed.
 */
using System.Collections.Generic;
using aKN;
using Quaratia.Constants;
using Quaratia.Platform;
using BrbP;
using cwp;
using f21;
using GCp;
using NrVy;
using nWe;
using MathUtilities;
using P7V;
using Qw3;
using sO9;
using xrnm;
using zOY;

namespace CKr
{
	public abstract class OKy : UIBase
	{
		protected readonly TWr gLc;

		protected string JLI;

		protected Jrb4 HLE;

		protected AwM pLe;

		protected AwM qL1;

		[System.Runtime.CompilerServices.SpecialName]
		protected abstract wrnp oFrL();

		[System.Runtime.CompilerServices.SpecialName]
		protected abstract int GFrc();

		[System.Runtime.CompilerServices.SpecialName]
		protected abstract wrnp bFrp();

		[System.Runtime.CompilerServices.SpecialName]
		protected abstract wrnp CFru();

		[System.Runtime.CompilerServices.SpecialName]
		protected virtual int RFr1()
		{
			return 4;
		}

		public AwM BLg(string text, UserLoginInfo relation, int width, Jrb4 image = null)
		{
			AwM container = new AwM(false, 14.0, true, (IEnumerable<kwG>)null);
			wrnp iconSize = oFrL();
			container.PYL2(new prKz(iconSize.Width, iconSize.Height));
			container.GYxz(false);
			AwM labels = new AwM(true, 2.0, true, (IEnumerable<kwG>)null);
			if (hUM.aUs.Y2qf(text))
			{
				eCr.MCy titleLabel = new eCr.MCy(text, B7o.O78.cq50().EqHg(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				labels.lYUx(titleLabel, true);
			}
			// Width left for the labels: with width 300, an oFrL().Width of 20 and a CFru().Width
			// of 32, it is 300 - 40 - 32 - 14 = 214.
			double availableWidth = width - oFrL().Width * 2.0 - CFru().Width - 14.0;
			if (relation != null)
			{
				string name = relation.userName;
				if (hUM.aUs.Y2qf(name))
				{
					eCr.MCy nameLabel = new eCr.MCy(name, B7o.O78.cq50().EqHg().UnWP(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
					// A name that is too wide keeps its full text in the tooltip and is shortened
					// by the label's average character width. For 20 characters at width 260
					// against 214, that is 13 per character and 46 over, so ceil(3.54) = 4
					// characters go and 16 are kept through e2qh.
					if (nameLabel.Width > availableWidth)
					{
						nameLabel.ToolTip = name;
						double charWidth = nameLabel.Width / name.Length;
						int visibleLength = name.Length - (int)MathExtensions.Ceiling((nameLabel.Width - availableWidth) / charWidth);
						nameLabel.Text = hUM.aUs.e2qh(name, visibleLength, false);
					}
					labels.lYUx(nameLabel, true);
				}
				string detail = relation.email;
				if (hUM.aUs.Y2qf(detail))
				{
					eCr.MCy detailLabel = new eCr.MCy(detail, B7o.O78.cq50().EqHg(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
					if (detailLabel.Width > availableWidth)
					{
						detailLabel.ToolTip = detail;
						double charWidth = detailLabel.Width / detail.Length;
						// Drops the overflowing characters plus three more, then appends the
						// string from qESJ(31940), so an email ends up shorter than a name with
						// the same overflow.
						detailLabel.Text = string.Concat(detail.Substring(0, detail.Length - (int)MathExtensions.Ceiling((detailLabel.Width - availableWidth) / charWidth) - 3), fraD.xraI.qESJ(31940));
					}
					labels.lYUx(detailLabel, true);
				}
			}
			// The HKe element is created even for a null relation, so the row still appears,
			// holding only the title label if one was given.
			container.LYU6(new kwG[] { new HKe(relation, image, CFru()), labels });
			return container;
		}

		protected ListWidget<eCr.MCy> zLq(int verticalPosition)
		{
			ListWidget<eCr.MCy> panel = new ListWidget<eCr.MCy>(null);
			panel.iYe9(value: true);
			panel.dYeo(value: true);
			panel.VYeW(value: false);
			panel.OYej(value: false);
			panel.cYea(value: false);
			panel.Padding = new prKz(oFrL().Width + RFr1(), verticalPosition);
			panel.PYL2(new prKz(0.0, 7.0));
			return panel;
		}

		public static tCM BLY()
		{
			tCM separator = new tCM(false);
			separator.Height = 2.0;
			separator.Vertical = false;
			separator.mqtD(fraD.xraI.qESJ(31950));
			separator.PYL2(new prKz(0.0));
			return separator;
		}

		protected void WLn()
		{
			gLc.Hide();
		}

		/// <summary>
		/// Acts only on Escape while gLc is visible: it hides gLc and passes true to CqFz; any
		/// other key, or a hidden gLc, leaves the event untouched.
		/// </summary>
		protected internal override void YFvo(y7K e)
		{
			if (e.sqFb() != AxKeys.Escape)
			{
				return;
			}
			if (!gLc.Visible)
			{
				return;
			}
			gLc.Hide();
			e.CqFz(true);
		}
	}
}
