/*
 * Holds a read-only snapshot of a ruler guide's id, scoping ids, orientation, position, lock state
 * and global flag. Every field is readonly and is assigned once in the constructor. RulerGuide's
 * third constructor copies these values, apart from the global flag, into a live guide.
 */
using Quaratia.Platform;
using gmu;
using Jm8;
using System;

namespace rYS {
  public class RulerGuideInfo {
    public Orientation Orientation { get { return orientation; } }
    private readonly Orientation orientation;
    public Boolean Locked { get { return locked; } }
    private readonly Boolean locked;
    public Int32 Value { get { return value; } }
    private readonly Int32 value;
    public Guid RulerGuideId { get { return rulerGuideId; } }
    private readonly Guid rulerGuideId;
    public Guid AdaptiveViewSetId { get { return adaptiveViewSetId; } }
    private readonly Guid adaptiveViewSetId;
    public Guid ViewId { get { return viewId; } }
    private readonly Guid viewId;
    /// <summary>
    /// RulerGuide's snapshot constructor takes its own isGlobal argument, so this flag is not read
    /// there.
    /// </summary>
    public Boolean IsGlobal() {
      return this.isGlobal;
    }
    private readonly Boolean isGlobal;

    public RulerGuideInfo(Guid rulerGuideId, Cmq viewSet, Pma view, Orientation orientation, Int32 value, Boolean locked, Boolean isGlobal) {
      this.rulerGuideId = rulerGuideId;
      // A null view set gives Guid.Empty and a null view gives Pma.BaseId. These match a
      // RulerGuide's own defaults, so a snapshot without a view round-trips.
      this.adaptiveViewSetId = ((viewSet != null) ? viewSet.Id : Guid.Empty);
      this.viewId = ((view != null) ? view.Id : Pma.BaseId);
      this.orientation = orientation;
      this.value = value;
      this.locked = locked;
      this.isGlobal = isGlobal;
    }
  }
}
