/*
 * Keeps a gradient's stops sorted by position in an OrderedBag, so enumerating Stops yields them
 * in ascending position order, and stops at equal positions can coexist. Loading takes two steps.
 * LoadObjectData reads the stored stop references into a side list. OnLoadComplete or
 * ApplyLoadedStops then adds them to the sorted bag and empties that list.
 */
using System;
using System.Collections.Generic;
using Fills;
using GradientStops;
using hzT;
using Wintellect.PowerCollections;
using yz5;

namespace GradientFills
{
  public abstract class GradientFill : Fill
  {
    private readonly OrderedBag<GradientStop> stops;
    private readonly List<GradientStop> loadedStops;

    protected GradientFill(gzw.qzn owner)
      : base(owner)
    {
      VxDz.txDm.oWct5B();
      this.stops = new OrderedBag<GradientStop>(GradientFill.CompareByPosition);
      this.loadedStops = new List<GradientStop>();
    }

    protected GradientFill(gzw.qzn owner, Guid id)
      : base(owner, id)
    {
      VxDz.txDm.oWct5B();
      this.stops = new OrderedBag<GradientStop>(GradientFill.CompareByPosition);
      this.loadedStops = new List<GradientStop>();
    }

    /// <summary>
    /// Orders stops by Position only, so two stops at the same position compare equal and the bag
    /// keeps both.
    /// </summary>
    private static int CompareByPosition(GradientStop x, GradientStop y) => x.Position.CompareTo(y.Position);

    public void AddStop(GradientStop stop)
    {
      this.stops.Add(stop);
    }

    public IEnumerable<GradientStop> Stops
    {
      get => this.stops;
      // Replaces the whole set: the bag is cleared before the new stops are added and sorted.
      set
      {
        this.stops.Clear();
        this.stops.AddMany(value);
      }
    }

    public override void LoadObjectData()
    {
      Azg storedStops = (Azg) this.Lmsk().Vszu(wxDc.FxDB.bJku(285790));
      // Clearing first means a repeated load replaces the pending stops rather than adding to
      // them.
      this.loadedStops.Clear();
      foreach (FzG reference in storedStops)
        this.loadedStops.Add((GradientStop) reference.vCE1());
    }

    public void ApplyLoadedStops()
    {
      foreach (GradientStop stop in this.loadedStops)
        this.AddStop(stop);
      this.loadedStops.Clear();
    }

    protected override void OnLoadComplete()
    {
      foreach (GradientStop stop in this.loadedStops)
        this.AddStop(stop);
      this.loadedStops.Clear();
      base.OnLoadComplete();
    }
  }
}
