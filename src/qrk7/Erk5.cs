/*
 * Bool-valued command that also holds an srxh item and an image, and raises an image-changed weak
 * event whenever the image is assigned.
 */
using Quaratia.Constants;
using Quaratia.Platform.Component.Commands;
using BrbP;
using irxv;
using System;
using System.Collections.Generic;
using fraD;
using crkO = Quaratia.Commands.Command;
using EventHelpers;
using DfF;

namespace qrk7
{
  public class Erk5 : crkO
  {
    private srxh item;
    private readonly WeakEvent imageChanged;
    private Jrb4 image;

    public srxh kcoq() => this.item;

    public void ccoY(srxh value)
    {
      this.item = value;
    }

    public void qcoE(EventHandler handler) => this.imageChanged.Add(handler, true);

    public void Tcoe(EventHandler handler) => this.imageChanged.Remove(handler);

    public Jrb4 Image
    {
      get => this.image;
      set
      {
        // The event is raised on every assignment, even when the same image is set again.
        this.image = value;
        this.imageChanged.Raise(this, new EventArgs());
      }
    }

    public override object Value
    {
      set
      {
        // Non-bool values, null included, throw InvalidOperationException.
        if (!(value is bool))
          throw new InvalidOperationException(nf1.i2JE(xraI.qESJ(545992)));
        base.Value = value;
      }
    }
  }
}
