/*
 * Records a repeater's default style and its keyed adaptive styles as a history state, so undo and
 * redo can restore them and the edit can tell whether anything differs from that record. GetState
 * builds the HistoryState, Apply writes the recorded styles back, and HasChanged compares the live
 * repeater against the record once TrackChanges has been called. Combine and CanMerge decide
 * whether a later edit of the same kind is folded into this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using ModelObject = global::eI6b.FI6j;

namespace Edits.Adaptive
{
  public class EditAdaptiveRepeaterName : ObjectEdit
  {
    private bool merge;
    private bool trackChanges;

    public override Edit Combine(Edit edit)
    {
      EditAdaptiveRepeaterName other = edit as EditAdaptiveRepeaterName;
      // The other edit is absorbed only if it has its merge flag set and this edit still accepts
      // merging for that other edit's object.
      if (other != null && other.merge && this.CanMerge(other.EditedObject))
        return this;
      return base.Combine(edit);
    }

    public bool CanMerge(Widget widget)
    {
      if (merge && !EditMerge.IsLocked() && EditedObject == widget)
        return true;
      // Once a merge is refused, the flag stays cleared, so this edit never accepts a later merge
      // either.
      merge = false;
      return false;
    }

    public override void Commit()
    {
      // EditMerge is unlocked before the base commit runs.
      EditMerge.SetLocked(false);
      base.Commit();
    }

    public override void RollBack()
    {
      merge = false;
      base.RollBack();
    }

    public override bool HasChanged
    {
      get
      {
        // HasChanged stays false until TrackChanges has been called, whatever the styles look
        // like.
        if (trackChanges)
          return ((HistoryState)State).StylesChanged((Repeater)EditedObject);
        return false;
      }
    }

    public void TrackChanges()
    {
      trackChanges = true;
    }

    public override EditState GetState(ModelObject obj)
    {
      return new HistoryState((Repeater)obj);
    }

    public class HistoryState : EditHistoryState<Repeater>
    {
      internal readonly RepeaterStyle savedDefaultAdaptiveRepeaterStyle;
      private readonly Dictionary<Guid, RepeaterStyle> savedAdaptiveRepeaterStyles;

      public HistoryState(Repeater repeater) : base(repeater)
      {
        savedDefaultAdaptiveRepeaterStyle = (RepeaterStyle)repeater.MyRepeaterStyle.Copy();
        savedAdaptiveRepeaterStyles = new Dictionary<Guid, RepeaterStyle>();
        foreach (KeyValuePair<Guid, RepeaterStyle> pair in repeater.AdaptiveStyles)
          savedAdaptiveRepeaterStyles[pair.Key] = (RepeaterStyle)pair.Value.Copy();
      }

      public override void Apply()
      {
        Target.CalculateAllDimensionsAndInvalidate();
        Target.MyRepeaterStyle = (RepeaterStyle)savedDefaultAdaptiveRepeaterStyle.Copy();
        // The live dictionary is cleared first, so keys added after the record was taken are
        // removed.
        Target._AdaptiveRepeaterStyles.Clear();
        foreach (KeyValuePair<Guid, RepeaterStyle> pair in savedAdaptiveRepeaterStyles)
          Target._AdaptiveRepeaterStyles[pair.Key] = (RepeaterStyle)pair.Value.Copy();
        Target.ClearRepeaterCache();
      }

      public bool StylesChanged(Repeater r)
      {
        if (!r.MyRepeaterStyle.IsSameStyle(savedDefaultAdaptiveRepeaterStyle))
          return true;
        // All is true on an empty collection, so a repeater with no adaptive styles is judged only
        // by its default style. Every current key must exist in the record, because the dictionary
        // indexer throws for a missing key.
        return !r.AdaptiveStyles.All(pair => pair.Value.IsSameStyle(savedAdaptiveRepeaterStyles[pair.Key]));
      }
    }
  }
}
