/*
 * Extends YKi with a centred, micro-sized caption label built once from the caption; hFrd later
 * shows that label only while zhN is set and the shared Gei.deX.rIl setting is on.
 */
using Quaratia.Platform;
using YKY;

namespace NK9
{
  public abstract class KKR : YKi
  {
    private readonly eCr.MCy captionLabel;

    protected eCr.MCy uol() => this.captionLabel;

    protected KKR(string key, string caption, bool showCaption = true, bool persistVisibility = false)
      : base(key, caption, showCaption, persistVisibility)
    {
      Lraj.eraw.uYtZJ6();
      this.captionLabel = this.CreateCaptionLabel();
    }

    private eCr.MCy CreateCaptionLabel()
    {
      return new eCr.MCy(this.RhX(), (orKY.DrKi) null, AxStringAlignment.Center, AxStringAlignment.Center, ControlSize.Micro, true)
      {
        Visible = Gei.deX.rIl
      };
    }

    /// <summary>
    /// Wraps the given controls, such as content plus the caption label from uol, in one cwp.AwM
    /// container.
    /// </summary>
    protected static cwp.AwM bou(params Qw3.kwG[] withControls) => new cwp.AwM(true, 3.0, false, withControls);

    public override void hFrd()
    {
      eCr.MCy mcy = this.uol();
      mcy.Visible = this.zhN() ? Gei.deX.rIl : false;
    }
  }
}
