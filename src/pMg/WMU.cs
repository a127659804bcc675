/*
 * Keeps a hot zone for each diagram object in the active diagram that owns an annotation or is a
 * top-level object with unmatched interactions, and removes the rest. dyTD is the single rebuild
 * path: it runs when SyTZ switches diagrams, when the handlers hooked there fire, and when the
 * document passed to syTF changes. AddZone and RemoveZone keep zonesByObject and the mode's
 * hot-zone list in step. Each zone draws and sizes its object using the same editor factor.
 */
using Quaratia.Platform;
using cSr;
using System;
using System.Collections.Generic;
using System.Linq;
using VJc;
using YJW;
using YJv;

namespace pMg
{
  public class WMU:DiagramMode
  {
    private VJc.ProjectDocument source;
    /// <summary>
    /// Maps each object to its zone, so a second AddZone for the same object does nothing and
    /// lookups by object stay constant-time.
    /// </summary>
    private readonly Dictionary<oJ2, RWS> zonesByObject;
    /// <summary>
    /// The diagram whose handlers are currently hooked; SyTZ uses it to undo them before moving on.
    /// </summary>
    private pJE.tJh currentDiagram;

    [System.Runtime.CompilerServices.SpecialName]
    private IEnumerable<RWS> GetZones()
    {
      return Enumerable.Cast<RWS>(HotZones);
    }

    public WMU(PM6.RMZ a):base(a, true)
    {
      zonesByObject=new Dictionary<oJ2, RWS>();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void syTF(VJc.ProjectDocument a)
    {
      if(source!=null)
      {
        source.Changed -= OnSourceChanged;
      }
      source=a;
      if(source!=null)
      {
        source.Changed += OnSourceChanged;
      }
    }

    /// <summary>
    /// Rebuilds the zone set first, then tells each zone that survived or was added to refresh.
    /// </summary>
    private void OnSourceChanged(object a, EventArgs b)
    {
      dyTD();
      foreach(RWS item in GetZones())
      {
        item.OnChanged();
      }
    }

    /// <summary>
    /// Clears every zone and unhooks the old diagram before switching, so no zone outlives the
    /// diagram it belongs to.
    /// </summary>
    public void SyTZ()
    {
      if(currentDiagram!=null)
      {
        foreach(RWS item in Enumerable.ToList(GetZones()))
        {
          RemoveZone(item);
        }
        currentDiagram.s0tC(new EventHandler(OnDiagramChanged));
        currentDiagram.x0tI(new EventHandler(OnDiagramChanged));
      }
      currentDiagram=Diagram;
      if(currentDiagram!=null)
      {
        dyTD();
        currentDiagram.o0tZ(new EventHandler(OnDiagramChanged));
        currentDiagram.o0tE(new EventHandler(OnDiagramChanged));
      }
    }

    /// <summary>
    /// The zone is registered with the mode before myUQ gives it a rectangle; the map entry is
    /// added last.
    /// </summary>
    private void AddZone(oJ2 a)
    {
      if(zonesByObject.ContainsKey(a))
      {
        return;
      }
      RWS rWS=new RWS(this, a);
      AddHotZone(rWS);
      rWS.myUQ();
      zonesByObject[a]=rWS;
    }

    private void OnDiagramChanged(object a, EventArgs b)
    {
      dyTD();
    }

    /// <summary>
    /// Does nothing when there is no active diagram; when footnotes are hidden, every zone is
    /// removed.
    /// </summary>
    public void dyTD()
    {
      pJE.tJh diagram=Editor.GetActiveDiagram();
      if(diagram==null)
      {
        return;
      }
      if(!Editor.GetShowFootnotes())
      {
        // The zone list is copied before the loop because RemoveZone changes the collections being
        // walked.
        foreach(RWS item in Enumerable.ToList(GetZones()))
        {
          RemoveZone(item);
        }
        return;
      }
      // The wanted ids are built from annotation owner ids and the ids of top-level objects that
      // report unmatched interactions.
      IEnumerable<Guid> annotatedIds=Enumerable.Select(Diagram.xCcf(), (mJD ann)=>ann.OwnerId);
      IEnumerable<oJ2> flaggedObjects=Wgh.zgc.KTqA<oJ2>(Wgh.zgc.bTuF<oJ2>(LJz.DiagramObjectExtensions.TopLevel(diagram.DiagramObjects), (oJ2 obj)=>obj.HasUnmatchedInteractions()));
      Jr9.brh<Guid> wantedIds=Wgh.zgc.jTqX<Guid>(Wgh.zgc.vTqG<Guid>(annotatedIds, Enumerable.Select(flaggedObjects, (oJ2 obj)=>obj.EmsJ())));
      // The keys are copied because removing from a Dictionary while enumerating its keys throws.
      foreach(oJ2 current in Enumerable.ToList(zonesByObject.Keys))
      {
        // A zone is also dropped when its object no longer belongs to the active diagram, even if
        // its id is still wanted.
        if(!wantedIds.Contains(current.EmsJ()) || (object)current.M0TD()!=(object)diagram)
        {
          RemoveZoneFor(current);
        }
      }
      IEnumerable<Guid> shownIds=Enumerable.Select(zonesByObject.Keys, (oJ2 obj)=>obj.EmsJ());
      foreach(Guid id in wantedIds)
      {
        // Skips ids whose zone already exists; AddZone's key check is a second guard.
        if(Wgh.zgc.zT4Q<Guid>(shownIds, id))
        {
          continue;
        }
        oJ2 diagramObject=diagram.DiagramObjects.B0WC(id, true, false, true);
        // Objects that belong to a different diagram get no zone.
        if(diagramObject!=null && (object)diagramObject.M0TD()==(object)diagram)
        {
          AddZone(diagramObject);
        }
      }
      // A final pass refreshes every remaining zone and resets its rectangle.
      foreach(RWS item in Enumerable.ToList(GetZones()))
      {
        item.myUQ(true);
      }
    }

    /// <summary>
    /// Refreshes one object's zone; objects without a zone are ignored.
    /// </summary>
    public void myT7(oJ2 a)
    {
      if(zonesByObject.TryGetValue(a, out RWS rWS))
      {
        rWS.myUQ(true);
      }
    }

    private void RemoveZoneFor(oJ2 a)
    {
      RemoveZone(zonesByObject[a]);
    }

    /// <summary>
    /// Removal uses the zone's own object as the map key, so the zone and its entry leave together.
    /// </summary>
    private void RemoveZone(RWS a)
    {
      a.Visible=false;
      RemoveHotZone(a);
      zonesByObject.Remove(a.DiagramObject);
    }

    /// <summary>
    /// Returns null when the object has no zone.
    /// </summary>
    public RWS oyTd(oJ2 a)
    {
      zonesByObject.TryGetValue(a, out RWS result);
      return result;
    }

    public class RWS:ISP.ModeHotZone
    {
      private readonly WMU owner;
      private oJ2 diagramObject;
      public oJ2 DiagramObject
      {
        get
        {
          return diagramObject;
        }
        set
        {
          diagramObject=value;
        }
      }

      public RWS(WMU a, oJ2 b):base(a)
      {
        owner=a;
        DiagramObject=b;
        DiagramObject.DataChanged += new EventHandler<S2p.ValueEventArgs<object>>(OnObjectChanged);
        DiagramObject.ConnectorPointsChanged += new EventHandler(OnObjectChanged);
        Quaratia.Platform.MovementFreedom movementFreedom;
        // Only objects whose parent is of the diagram type can be moved freely; all others are
        // fixed.
        if(DiagramObject.R0Tc() is pJE.tJh)
        {
          movementFreedom=Quaratia.Platform.MovementFreedom.All;
        }
        else
        {
          movementFreedom=Quaratia.Platform.MovementFreedom.None;
        }
        SetMovementFreedom(movementFreedom);
        SetOrder(16);
      }

      [System.Runtime.CompilerServices.SpecialName]
      public override int GetPriority()
      {
        return 0;
      }

      private void OnObjectChanged(object a, EventArgs b)
      {
        myUQ();
      }

      /// <summary>
      /// Hidden whenever footnotes are off, whatever the object reports.
      /// </summary>
      public override bool Visible
      {
        get
        {
          if(Editor.GetShowFootnotes())
          {
            return DiagramObject.m0yf();
          }
          return false;
        }
      }

      [System.Runtime.CompilerServices.SpecialName]
      protected override Quaratia.Platform.ScalingMode GetScalingMode()
      {
        return Quaratia.Platform.ScalingMode.FixedUpperLeft;
      }

      public override void Render(Ix7j.jx7C a)
      {
        owner.Diagram.D0wk(DiagramObject, a, false, false, true, 1.0/Editor.BMAA());
      }

      /// <summary>
      /// With true, raises OnChanged before the rectangle is recomputed; the rectangle uses the
      /// same 1/BMAA factor as Render.
      /// </summary>
      internal void myUQ(bool a = false)
      {
        if(a)
        {
          OnChanged();
        }
        SetRectangle(DiagramObject.R0he().Scale(1.0/Editor.BMAA()));
      }

      public override void Scaled(double a, double b, global::Geometry.Vector2D c)
      {
        // Locked objects skip the editor call, but base scaling still runs.
        if(!DiagramObject.IsLocked)
        {
          Editor.fM6k(DiagramObject);
        }
        base.Scaled(a, b, c);
      }
    }
  }
}
