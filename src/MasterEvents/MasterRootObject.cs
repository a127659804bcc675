/*
 * Keeps an ordered list of raised-event entries and a map of diagram offsets for a master's root
 * object. yLCi runs the base step and then may fire an OnLoad event, depending on how LORJ
 * compares with fixed thresholds. It may also subscribe OnDiagramEdited to diagram edits. Each
 * edit updates the diagram, records its bounds location in DiagramOffsets, and may move objects
 * back by that location.
 */
using System;
using System.Collections.Generic;
using eI6b;
using Quaratia.DocumentModel.Interaction;
using oyUQ;
using cOam;
using cOf5;
using COnD;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace MasterEvents
{
  public class MasterRootObject : gyUo
  {
    private readonly List<IxRaisedEventInfo> raisedEvents;
    /// <summary>
    /// The key is aOeq() from each edit's arguments, so a later edit with the same key replaces the
    /// stored location.
    /// </summary>
    public Dictionary<string, dAPE> DiagramOffsets;

    public MasterRootObject(Guid id, Guid diagramId)
      : base(id, diagramId)
    {
      dLvA.DLvO.MTTr();
      this.raisedEvents = new List<IxRaisedEventInfo>();
      this.DiagramOffsets = new Dictionary<string, dAPE>();
    }

    public MasterRootObject(uODH.DOD9 context, eOKA.DOKO typeInfo)
      : base(context, typeInfo)
    {
      dLvA.DLvO.MTTr();
      this.raisedEvents = new List<IxRaisedEventInfo>();
      this.DiagramOffsets = new Dictionary<string, dAPE>();
    }

    public IEnumerable<IxRaisedEventInfo> GetRaisedEvents() => (IEnumerable<IxRaisedEventInfo>) this.raisedEvents;

    public IEnumerable<string> GetRaisedEventNames()
    {
      return eVaz.mVap.Select<IxRaisedEventInfo, string>(this.raisedEvents, info => info.Name);
    }

    public override string TypeName => lLQ0.ELQe.ULf1(2338);

    protected override OOzw.gOzE DefaultStyle => OOzw.gOzE.HOzk;

    public IxRaisedEventInfo FindRaisedEvent(Guid id)
    {
      return eVaz.mVap.vV7G<IxRaisedEventInfo>(this.raisedEvents, info => info.RaisedEventInfoId == id);
    }

    public IxRaisedEventInfo FindRaisedEventByName(string name)
    {
      return eVaz.mVap.vV7G<IxRaisedEventInfo>(this.raisedEvents, info => info.Name == name);
    }

    public void AddRaisedEvent(string name) => this.raisedEvents.Add(new IxRaisedEventInfo((GOad) this, name));

    public void RemoveRaisedEvent(Guid id) => this.raisedEvents.RemoveAll(info => info.RaisedEventInfoId == id);

    public void MoveRaisedEvent(Guid id, int toOffset)
    {
      IxRaisedEventInfo raisedEvent = eVaz.mVap.First<IxRaisedEventInfo>(this.raisedEvents, info => info.RaisedEventInfoId == id);
      // The target index is computed before removal. With [A,B,C], moving C by -2 gives index 0
      // and [C,A,B]. Moving A by +1 gives index 1: A is removed, leaving [B,C], then inserted to
      // give [B,A,C].
      int index = this.raisedEvents.IndexOf(raisedEvent) + toOffset;
      // The list changes only when VV6S accepts the computed index.
      if (eVaz.mVap.VV6S(this.raisedEvents, index)) {
        this.raisedEvents.Remove(raisedEvent);
        this.raisedEvents.Insert(index, raisedEvent);
      }
    }

    public kOSb.MasterBlobLink GetMaster() => this.zOal() as kOSb.MasterBlobLink;

    protected override void yLCi()
    {
      base.yLCi();
      // Each step has its own threshold, so one can run without the other. Subscribing also needs
      // a master link.
      if (this.LORJ() < xIFu.xIFS.KIsr)
        this.QL6A().fy9n(null, this.QL6A().Tree, 0, new IxEvent(this.QL6A().FORD(), Quaratia.Constants.IxEventType.OnLoad));
      if (this.LORJ() < xIFu.xIFS.gIsG && this.GetMaster() != null)
        lyUF.QyUL.PyUj(this.Diagram, new bVak.tVal<eOn7>(this.OnDiagramEdited), true);
    }

    private void OnDiagramEdited(eOn7 editArgs)
    {
      this.NormalizeDiagram(editArgs);
    }

    private void NormalizeDiagram(eOn7 editArgs)
    {
      this.Diagram.Update(oOfP.Normal(editArgs, false, false, false, true));
      dAPE location = this.Diagram.Bounds.Location;
      // The location is stored before the early return, so zero locations and background mode are
      // still recorded.
      this.DiagramOffsets[editArgs.aOeq()] = location;
      if (location.IsZero || this.GetMaster().GetMasterMode() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background)
        return;
      vyxV.tyxc diagramObjects = this.Diagram.DiagramObjects;
      foreach (FI6j diagramObject in diagramObjects)
      {
        // Objects with this one type name stay in place. Every other object is moved by the
        // negated bounds location.
        if (diagramObject.TypeName != lLQ0.ELQe.ULf1(17240))
          diagramObject.Move(-location, diagramObjects, false, false, true);
      }
    }
  }
}
