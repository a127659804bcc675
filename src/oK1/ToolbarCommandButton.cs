/*
 * Wraps a command in a toolbar button. In compact mode it paints a themed highlight, and on a left
 * press it sets the command's Info value when yYLP() holds. It mirrors the command's echZ()
 * through VYLW whenever the command changes. The tooltip is empty unless ShowToolTip is set. The
 * drop-down members do nothing here, so subclasses must override them.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using hOX;
using Ywq;

namespace oK1
{
	public partial class ToolbarCommandButton : YKY.YKi
	{
		public readonly DrkD.irkI ToolCommand;
		protected readonly bool isCompact;
		public readonly sWC.MWO ToolButton;

		private void OnPaintHighlight(object a, N7s.v7P b)
		{
			if (isCompact)
			{
				// The highlight spans the full CYQ8() width and the image height plus XYda(), and
				// HighlightSize is centred on that band.
				xrnm.wrnp c = ToolButton.Image.Size + ToolButton.XYda();
				DrxM.prxs d = new DrxM.prxs(irxv.srxh.BcjK, new xrnm.wrnp(CYQ8().Width, c.Height));
				DrxM.prxs e = HighlightSize.BcIY(d.Center);
				TOf.qqMe(b.OqSN(), e, ToolButton.FYQh(), ToolButton.yYLP(), WFr3(), true, CornerVisibility, CornerRadius, HighlightColor);
			}
		}
		private xrnm.wrnp highlightSize;

		private xrnm.wrnp HighlightSize
		{
			get
			{
				return highlightSize;
			}
			set
			{
		{
					highlightSize = value;
				}
			}
		}
		private string colorKey;

		public string ColorKey
		{
			get
			{
				return colorKey;
			}
			set
			{
		{
					colorKey = value;
				}
			}
		}
		private bool showToolTip;

		public bool ShowToolTip
		{
			get
			{
				return showToolTip;
			}
			set
			{
		{
					showToolTip = value;
				}
			}
		}
		public XrKJ.WrKo HighlightColor
		{
			get
			{
				// The color is looked up from the theme by ColorKey on each read.
				return TOf.Uqam().GetThemeColor(ColorKey);
			}
		}
		protected virtual void OnButtonMouseDown(object a, P57.H55 b)
		{
			if (yYLP())
			{
		{
					if (l50.i5Q.Left(b.hqFc()) && ToolCommand.Info != null)
					{
		{
							ToolCommand.Info.Value = true;
						}
					}
				}
			}
		}
		private void OnCommandChanged(object a, EventArgs b)
		{
		{
				VYLW(ToolCommand.echZ());
			}
		}
		public virtual bool HasDropDown
		{
			get
			{
				return false;
			}
		}
		public override string ToolTip
		{
			get
			{
				if (!ShowToolTip)
				{
		{
						return "";
					}
				}
				return EhV(ToolCommand);
			}
		}
		public virtual void HideDropDown()
		{
		}
		public virtual void ShowDropDown()
		{
		}
		public override System.Collections.Generic.IEnumerable<ToolbarCommandButton> GFrm()
		{
			// Yields exactly one copy of this button, with its tooltip off and the EYkM() state
			// copied through lYka.
			ToolbarCommandButton a = new ToolbarCommandButton(ToolCommand, false, false, false, null, 4);
			a.Content.ToolTip = "";
			a.ToolButton.lYka(ToolButton.EYkM());
			a.ShowToolTip = false;
			YKY.YKi.MhD(a, ToolCommand);
			yield return a;
		}
		public sealed override void hFrd()
		{
		{
				// Text is blank only in compact mode when zhN() and rIl are not both true; in
				// every other case it is RhX().
				ToolButton.Text = ((((zhN() && Gei.deX.rIl)) ? RhX() : ((((isCompact)) ? "" : RhX()))));
			}
		}
		public override void nFrN(DrkD.irkI a)
		{
		{
				// Only the button whose own command is passed gets true; every other button gets
				// false.
				ToolButton.lYka(a == ToolCommand);
			}
		}

	}

}
