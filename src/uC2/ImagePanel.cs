/*
 * Draws a BrbP.Jrb4 image centred in the control, using Size as the centring area unless XcIQ()
 * holds for it, in which case the image's own size is used.
 */
using Quaratia;
using Quaratia.Platform;
using DrxM;
using lrVk;

namespace uC2
{
  public class ImagePanel: Qw3.kwG
  {
		private BrbP.Jrb4 textImage;

		public BrbP.Jrb4 TextImage
		{
			get => textImage;
			set
			{
				textImage = value;
			}
		}


		private xrnm.wrnp size;

    public xrnm.wrnp Size
    {
      get
      {
	      return size;
      }
      set
      {
        if (size == value)
          return;
        size = value;
			}
    }

    public ImagePanel(BrbP.Jrb4 textImage)
    {
      size = xrnm.wrnp.qcIW;
      this.textImage = textImage;

			// Reads TextImage.Size, so the constructor needs a non-null image even though OnPaint
			// returns early on null later.
			LYL7(TextImage.Size);
    }

    public override void OnPaint(N7s.v7P context)
    {
      if (textImage == null)
        return;

      var g = context.OqSN();
      var wp = TextImage;
      prxs center;
      if (!Size.XcIQ())
      {
	      center = hrVA.Center(Size, CYQ8());
      }
      else
      {
	      center = hrVA.Center(textImage.Size, CYQ8());
      }

			hOX.TOf.XqMF(g, wp, center, ButtonRenderState.Default);
		}
	}
}
