/*
 * Carries drag-and-drop event data: a payload, the allowed and chosen drop effects, an indicator
 * flag, and a location handlers can override temporarily.
 */
using System;
using Quaratia.Platform;
using I2Z;
using vxqL = global::Geometry.Vector2D;

namespace pvQ
{
  public class DragDropEventArgs : EventArgs
  {
    public b24 Data { get; }

    public vxqL Location { get; private set; }

    public bool ShowIndicator { get; set; }

    public AxDragDropEffects AllowedDropEffect { get; }

    public AxDragDropEffects DropEffect { get; set; }



    public DragDropEventArgs(b24 data, AxDragDropEffects allowedDropEffect, AxDragDropEffects dropEffect, vxqL location)
    {
      Data = data;
      AllowedDropEffect = allowedDropEffect;
      DropEffect = dropEffect;
      // Rounded to zero decimals with midpoints away from zero; SetLocation later stores values
      // unrounded.
      Location = location.Round(0, MidpointRounding.AwayFromZero);
    }

    public DragDropEventArgs()
    {
    }



    /// <summary>
    /// Disposing the returned handle restores the prior location; dispose nested overrides in
    /// reverse order.
    /// </summary>
    public IDisposable SetLocation(vxqL location)
    {
      var oldLocation = Location;
      Location = location;
      return new Disposables.DisposableAction(() => { Location = oldLocation; }, null);
    }
  }
}
