/*
 * Gives a diagram element a place in a hierarchy of diagrams and passes work up to the diagram at
 * its root. h0gM finds the direct parent, and BaseDiagram keeps climbing through oFz parents to
 * the first parent that is not an oFz. Fill, hot spot, transform and change-log calls go to that
 * parent or to BaseDiagram. Records and relationships that arrive while no base diagram is
 * available are buffered, then sent on by o0iz and G0gw.
 */
using System;
using System.Collections.Generic;

using Quaratia.DocumentModel.Objects;

using Azv;

using GxQJ;

using gzw;

using hxuX;

using IxxO;

using LJz;

using MmN;

using NJe;

using pJE;

using QxsQ;

using rVz;

using VJX;

using vxqL = global::Geometry.Vector2D;

using Wgh;

using YJv;

using YJW;

namespace OYs {
  public abstract class oFz: tJh, Em3, Yz2 {
    public virtual Guid PackageId => EmsJ();
    
    /// <summary>
    /// Holds the handlers added by uCa3 and removed by rCam; the Name setter raises them.
    /// </summary>
    private readonly qVm nameChangedHandlers = new qVm();

    public abstract String NCYJ();

    protected abstract tJh NCYN();

    public abstract oJ2 PCYZ();

    protected oFz(qzn id): base(id) {}

    protected oFz(qzn id, Guid guid): base(id, guid) {}

    public override Guid RCFy() => EmsJ();

    public void uCa3(EventHandler handler) => nameChangedHandlers.Add(handler, true);

    public void rCam(EventHandler handler) => nameChangedHandlers.Remove(handler);

    private String name;

    public override String Name {
      // A null backing field reads as an empty string.
      get => name ?? "";

      set {
        // Only a real change goes further: the object from q0gt is renamed first, then the field
        // is stored, then the handlers run.
        if (name != value) {
          var reference = q0gt();

          if (reference != null) reference.Name = value;

          name = value;

          nameChangedHandlers.Raise(this, EventArgs.Empty);
        }
      }
    }
    
    public uxsA q0gt() => Vmsi().VmMZ().mmhi(EmsJ());

    /// <summary>
    /// When PCYZ() is present, its M0TD() gives the parent; otherwise NCYN() does.
    /// </summary>
    public tJh h0gM() => PCYZ() == null ? NCYN() : PCYZ().M0TD();

    public override vxqL xCFm() => PCYZ().GetLocationInDocument();

    public vxqL E0gT() => PCYZ().LocationInDiagram;

    public virtual vxqL SCYu() => PCYZ().W0Tq();

    public virtual vxqL OffsetToEditorDiagram(tJh diagram = null) => PCYZ().OffsetToEditorDiagram(diagram);

    /// <summary>
    /// A transparent fill defers to the parent's BCFz, so the first non-transparent fill up the
    /// chain wins; with no parent, Dxup.VWuF() is returned.
    /// </summary>
    public override NxQk BCFz() {
      var fill = Fill;

      if (!fill.IsTransparent) return fill;

      var parent = h0gM();

      if (parent == null) return Dxup.VWuF();

      return parent.BCFz();
    }

    /// <summary>
    /// Returns the own hot spot only if its image is non-empty; otherwise it asks the parents in
    /// turn, giving null at the top.
    /// </summary>
    public override hxx0 HCcN() {
      var hotSpot = aCcJ();

      if (hotSpot != null) {
        var image = hotSpot.Image;

        if (!image.IsEmpty()) return hotSpot;
      }

      var parent = h0gM();

      if (parent != null) return parent.HCcN();

      return null;
    }

    /// <summary>
    /// For example, A inside oFz B inside diagram D: A asks B, and B returns D, the first parent
    /// that is not an oFz.
    /// </summary>
    public override tJh BaseDiagram {
      get {
        switch (h0gM()) {
          case oFz parent: return parent.BaseDiagram;

          default: return h0gM();
        }
      }
    }
    
    /// <summary>
    /// Buffers for records and relationships that arrive before a base diagram can take them.
    /// </summary>
    private List<mJD> pendingChangeLogRecords = new List<mJD>();

    private List<DJK> pendingRelationships = new List<DJK>();

    /// <summary>
    /// With no base diagram, an empty list is returned instead of null.
    /// </summary>
    public override IEnumerable<mJD> xCcf() => BaseDiagram?.xCcf() ?? new List<mJD>();

    public override JJp FCcI() => BaseDiagram.FCcI();

    public override void rCc9(JJp transform) {
      BaseDiagram.rCc9(transform);
    }

    public override void RCFx(JJp transform, Boolean update = true) {}

    public override void MCcK(IEnumerable<mJD> records) {
      // Records are buffered while there is no base diagram, or while its FCcI().YmsR() is true.
      if (BaseDiagram == null || BaseDiagram.FCcI().YmsR()) pendingChangeLogRecords.AddRange(records);
      else BaseDiagram.MCcK(records);
    }

    public override void MCcK(DJK relationship) {
      if (BaseDiagram == null) pendingRelationships.Add(relationship);
      else BaseDiagram.MCcK(relationship);
    }

    public override void kCco(IEnumerable<mJD> records) {
      BaseDiagram.kCco(records);
    }

    public override Int32 vCcj(oJ2 relationship) => BaseDiagram.vCcj(relationship);

    public override void WCcp(List<Int32> first, List<Int32> second) => BaseDiagram.WCcp(first, second);

    protected override void NCcZ() {}

    protected override void YCcu() {}

    /// <summary>
    /// Sends the buffered records to BaseDiagram, which must be set, then nulls the buffer so a
    /// second call sends nothing.
    /// </summary>
    public void o0iz() {
      if (pendingChangeLogRecords != null) {
        BaseDiagram.MCcK(pendingChangeLogRecords);
      }

      pendingChangeLogRecords = null;
    }

    /// <summary>
    /// Sends the buffered relationships in order, then nulls the buffer so a second call sends
    /// nothing.
    /// </summary>
    public void G0gw() {
      if (pendingRelationships != null) {
        foreach (var relationship in pendingRelationships) {
          BaseDiagram.MCcK(relationship);
        }
      }

      pendingRelationships = null;

      // After the flush, each DynamicPanel among the flattened DiagramObjects is told through
      // BaseDiagramSet.
      foreach (var panel in Wgh.zgc.ATu5<DynamicPanel>(DiagramObjects.FlattenObjects(false, true, false, true, false, false, null))) {
        panel.BaseDiagramSet();
      }
    }
  }
}
