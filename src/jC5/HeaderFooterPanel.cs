/*
 * Hosts a header and a footer child and keeps the region RqpZ placed below the header. Replacing
 * either child detaches the old one's handlers and attaches new ones. Header changes set RqpZ.Top,
 * and footer size changes resize the panel through UpdateSize. With ShowBounds on, painting
 * strokes an outline around both children.
 */
using System;
using System.Collections.Generic;
using Quaratia;
using Quaratia.Platform;

namespace jC5
{
  using log = hOX.TOf;

  public class HeaderFooterPanel: sO9.UIBase
  {
    public static readonly double HeaderSpacing;

    private Qw3.kwG header;
    private Qw3.kwG footer;
    private bool showBounds;

		public Qw3.kwG Footer
		{
			get =>
				footer;
			// The old footer is detached before the new one is stored. The new width is the panel
			// Width less Indent and its dYLO width, e.g. 300 − 20 − 10 = 270.
			set
			{
				if (footer == value)
					return;

				if (footer != null)
				{
					nFrK(footer);
					footer.lYhJ(OnFooterSizeChanged);
				}

				footer = value;

				if (footer == null)
					return;

				footer.Width = Width - Indent - footer.dYLO().Width;
				lYUx(footer, true);
				if (SYUU() == 1 && header != null)
				{
					ArrangeHeader();
				}

				footer.tYhy(OnFooterSizeChanged);
			}
		}

    public Qw3.kwG Header
    {
      get
      {
        return header;
      }
      set
      {
        if (header == value)
          return;

        // The old header is unhooked before nFrK takes it out, so its bounds events no longer move
        // RqpZ.
        if (header != null)
        {
          header.GYhS(OnHeaderBoundsChanged);
          nFrK(header);
        }

        header = value;

        if (header == null)
          return;

        header.Location = new irxv.srxh(header.dYLO().Left, header.dYLO().Top);
        // RqpZ.Top sits below the header, e.g. height 40 plus dYLO height 8 plus spacing 4 gives
        // 52.
        RqpZ.Top = header.Height + Header.dYLO().Height + HeaderSpacing;

        header.iYhF(OnHeaderBoundsChanged);
        header.tYhy(OnHeaderSizeChanged);

        if (SYUU() != 0)
        {
          ArrangeHeader();
        }
      }
    }

    public string HeaderText
    {
      get
      {
        var text = header as eCr.MCy;
        if (text == null)
          return "";
        return text.Text;
      }
    }

    void ArrangeHeader()
    {
      lYUx(header, true);
      // Height is replaced only by a positive fYLJ(); zero or less keeps the current height.
      if (header.fYLJ() > 0)
      {
        header.Height = header.fYLJ();
      }
      UpdateSize();
    }

    void OnFooterSizeChanged(object a, System.EventArgs b)
    {
      UpdateSize();
    }
    void UpdateSize()
    {
      // Each axis adds fYLJ() and the footer's dYLO extent to RqpZ's size.
      LYL7(new xrnm.wrnp(RqpZ.Width + footer.fYLJ() + footer.dYLO().Width,
        RqpZ.Height + footer.fYLJ() + footer.dYLO().Height));
    }
    void OnHeaderBoundsChanged(object a, System.EventArgs b)
    {
      RqpZ.Top = header.Height + header.dYLO().Height + HeaderSpacing;
    }

    void OnHeaderSizeChanged(object a, System.EventArgs b)
    {
      if (header.fYLJ() > 0)
      {
        header.Height = header.fYLJ();
      }
    }

    public bool ShowBounds
    {
      get
      {
        return showBounds;
      }
      set
      {
        showBounds = value;
      }
    }

		public double Indent {
			get {
				return RqpZ.Left;
			}
			set {
				RqpZ.Left = value;
			}
		}


		public override void OnPaint(N7s.v7P a)
    {
      base.OnPaint(a);
      if (ShowBounds)
      {
        var a2 = new Rendering.Stroke(XrKJ.WrKo.hnQT(), 2d);

        a.OqSN().rF5z(a2, header.xYLk());
        a.OqSN().rF5z(a2, footer.xYLk());
      }
    }
    public override IEnumerable<Qw3.kwG> EnumerateChildren()
    {
      yield return Header;
      yield return Footer;
    }
    static HeaderFooterPanel()
    {
      // Read once in the static constructor, then added to every header placement.
      HeaderSpacing = log.Current.RqVL;
    }
  }
}
