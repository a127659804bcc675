/*
 * Releases the editor's resources and gives short access to its parts. Dispose clears the
 * registered list and the deferred-removal set, disposes hywg, iywP and the mode returned by cMpx,
 * then disposes the base. The remaining methods either forward to the canvas control mywd or pick
 * one mode out of oyw2 by its type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Quaratia.DocumentModel;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;

namespace PM6
{
  public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
  {
    /// <summary>
    /// Own resources are released before base.Dispose. hywg and iywP are disposed only when not
    /// null; the mode from cMpx is disposed as it is found.
    /// </summary>
    public override void Dispose()
    {
      UMXW().Clear();
      sytJ.Clear();
      if (hywg != null)
        hywg.Dispose();
      cMpx().Dispose();
      if (iywP != null)
        iywP.Dispose();
      base.Dispose();
    }

    /// <summary>
    /// The Diagram setter attaches this handler with B0tk. Assigning null runs the setter's full
    /// teardown, so a diagram that fires this detaches itself from the editor.
    /// </summary>
    private void DMnJ(object a, EventArgs b)
    {
      Diagram = null;
    }

    private IEnumerable<Repeater> oMnB(pJE.tJh a)
    {
      // A null diagram yields an empty sequence instead of a call on it.
      return a == null ? Enumerable.Empty<Repeater>() : a.T0wv<Repeater>(true, true, false);
    }

    public void AMXJ(bool a)
    {
      mywd.Ws7G(a);
    }

    public bool bMXq()
    {
      return Pytq;
    }

    /// <summary>The canvas control's own rectangle (build B's twin is sQP.HQ4.xG07).</summary>
    public gxqi.Qxqy PMXo()
    {
      return mywd.Bounds;
    }

    public tn0.Vnt OMpT()
    {
      return mywd.Host;
    }

    /// <summary>
    /// Each of these returns the first mode of oyw2 of the wanted type.
    /// </summary>
    internal lMo.IMY pMp3()
    {
      return Wgh.zgc.First<lMo.IMY>(Wgh.zgc.ATu5<lMo.IMY>(oyw2));
    }

    internal pMg.WMU bMpi()
    {
      return Wgh.zgc.First<pMg.WMU>(Wgh.zgc.ATu5<pMg.WMU>(oyw2));
    }

    internal KKc.DKB uMpO()
    {
      return Wgh.zgc.First<KKc.DKB>(Wgh.zgc.ATu5<KKc.DKB>(oyw2));
    }

    internal tSd.NSx qMpP()
    {
      return Wgh.zgc.First<tSd.NSx>(Wgh.zgc.ATu5<tSd.NSx>(oyw2));
    }

    internal KKj.BKC cMpx()
    {
      return Wgh.zgc.First<KKj.BKC>(Wgh.zgc.ATu5<KKj.BKC>(oyw2));
    }

    internal qSj.OSC aMpK()
    {
      return Wgh.zgc.First<qSj.OSC>(Wgh.zgc.ATu5<qSj.OSC>(oyw2));
    }
  }
}
