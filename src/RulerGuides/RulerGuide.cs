/*
 * Defines two data holders for ruler guides. RulerGuidesEventArgs carries a copied list of guides
 * for an event. RulerGuideInfo is an immutable snapshot of a guide's position, lock state and view
 * ids, which RulerGuide's snapshot constructor reads back.
 */
using System;
using System.Collections.Generic;

namespace RulerGuides
{
    public class RulerGuidesEventArgs : EventArgs
    {
      private readonly List<RulerGuide> guides;

      public RulerGuidesEventArgs(IEnumerable<RulerGuide> guides)
      {
       // Copies the input so later changes to the caller's collection do not alter the event; a
       // null sequence throws.
       this.guides = new List<RulerGuide>(guides);
      }

      public IEnumerable<RulerGuide> Guides
      {
        get { return guides; }
      }
    }
}

namespace RulerGuides
{
    public class RulerGuideInfo
    {
      private readonly Quaratia.Platform.Orientation orientation;
      private readonly bool locked;
      private readonly int value;
      private readonly Guid rulerGuideId;
      private readonly Guid adaptiveViewSetId;
      private readonly Guid viewId;
      private readonly bool isGlobal;

    public Quaratia.Platform.Orientation Orientation
    {
      get { return orientation; }
    }

    public bool Locked
    {
      get { return locked; }
    }

    public int Value
    {
      get { return value; }
    }

    public Guid RulerGuideId
    {
      get { return rulerGuideId; }
    }

    public Guid AdaptiveViewSetId
    {
      get { return adaptiveViewSetId; }
    }

    public Guid ViewId
    {
      get { return viewId; }
    }

    public bool IsGlobal()
    {
      return isGlobal;
    }

    /// <summary>
    /// A null view set gives Guid.Empty, and a null view gives dln.ulx.JYNA, matching RulerGuide's
    /// own defaults.
    /// </summary>
    public RulerGuideInfo(Guid rulerGuideId, olb.ElV adaptiveViewSet, dln.ulx view, Quaratia.Platform.Orientation orientation, int value, bool locked, bool isGlobal)
    {
      this.rulerGuideId = rulerGuideId;
      Guid id;
      if (adaptiveViewSet != null)
      {
        id = adaptiveViewSet.Id;
      }
      else
      {
        id = Guid.Empty;
      }
      adaptiveViewSetId = id;
      Guid id2;
      if (view != null)
      {
        id2 = view.Id;
      }
      else
      {
        id2 = dln.ulx.JYNA;
      }
      viewId = id2;
      this.orientation = orientation;
      this.value = value;
      this.locked = locked;
      // Stored for IsGlobal, but RulerGuide's snapshot constructor takes its own isGlobal argument
      // instead of reading this.
      this.isGlobal = isGlobal;
    }
    }
}
