/*
 * A panel that lists events for a target object, in one of two modes. In the raised mode it shows
 * and edits the owner's raised events; otherwise it shows the event types the target document or
 * diagram object supports, and checking an item adds that type to the target. The constructors
 * build a button column and an event list, and ApplyMode shows the buttons only in raised mode.
 * RefreshItems rebuilds the list from the source that ShowsRaisedEvents picks. The add, move,
 * delete, check and rename handlers change the owner or the target and then call RL6h(true) on the
 * owner.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AIVB;
using aAHd;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using B12G;
using B148;
using b14t;
using BAW8;
using cOam;
using CguN;
using eVaz;
using gUig;
using hlJ;
using HUwh;
using iOII;
using iU02;
using kgcm;
using lLQ0;
using MasterEvents;
using nUd5;
using oOIL;
using oyUQ;
using pU1q;
using rgHl;
using Prototype.Library.Core;
using rVnT;
using SOPd;
using vUEa;
using WUWq;
using XOFN;

namespace xNdn
{
  public class uNdv : lgct<ngHK>
  {
    private readonly bool raised;
    private readonly aVnH client;
    private oUEl rootPanel;
    private GridDefinition mainGrid;
    private GridDefinition buttonGrid;
    private zOIq upButton;
    private zOIq downButton;
    private zOIq deleteButton;
    private Xl8 eventList;
    /// <summary>
    /// Passed with the source event types to mVap.QVkB in RefreshItems, so these two types take
    /// part only in the non-raised list.
    /// </summary>
    private static readonly IxEventType[] ExcludedEventTypes =
    {
      IxEventType.OnItemLoad,
      IxEventType.OnItemResize
    };

    /// <summary>
    /// Filled only by the non-raised branch of RefreshItems, keyed by display text. If two event
    /// types share a text, the later one wins. GetSelectedEventType indexes it directly, so a key
    /// that is not present throws.
    /// </summary>
    private readonly Dictionary<string, IxEventType> eventTypesByName;
    private MasterRootObject owner;
    /// <summary>
    /// Set after a rename error has been shown, so that the next invalid rename reverts the text
    /// instead of showing the error again.
    /// </summary>
    private bool nameErrorShown;

    private bool Raised
    {
      get { return raised; }
    }

    private aVnH Client
    {
      get { return client; }
    }

    /// <summary>
    /// Only creates the map: no layout is built and client stays null.
    /// </summary>
    public uNdv()
    {
      eventTypesByName = new Dictionary<string, IxEventType>();
    }

    public uNdv(aVnH client, bool raised)
    {
      eventTypesByName = new Dictionary<string, IxEventType>();
      VerticalAlignment = LayoutAlignment.Fill;
      this.client = client;
      this.raised = raised;
      BuildLayout();
      // ApplyMode must run after BuildLayout, because it reads buttonGrid and eventList.
      ApplyMode();
    }

    public uNdv(aVnH client, MasterRootObject owner)
    {
      eventTypesByName = new Dictionary<string, IxEventType>();
      this.client = client;
      VerticalAlignment = LayoutAlignment.Fill;
      BuildLayout();
      // Set before ANdp, because ANdp refreshes the items and ShowsRaisedEvents reads this flag.
      raised = true;
      eventList.eaA(false);
      ANdp(owner);
      ApplyMode();
    }

    /// <summary>
    /// mainGrid holds buttonGrid and the list. buttonGrid has four entries (add, up, down, and a
    /// panel aligning delete to the far side), which match its four sizes.
    /// </summary>
    private void BuildLayout()
    {
      rootPanel = new oUEl(LayoutAlignment.Far, LayoutAlignment.Far, new BoundingBox());
      rootPanel.KO99(new BoundingBox(0.0, 0.0, 0.0, 5.0));
      mainGrid = new GridDefinition();
      mainGrid.iUWR(new[] { iU02.GridSize.PUWI });
      mainGrid.bUWD(new[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
      mainGrid.KO99(new BoundingBox(0.0, 5.0, 0.0, 0.0));
      buttonGrid = new GridDefinition();
      buttonGrid.KO99(yUir.Current.mU3C());
      buttonGrid.PUWJ(10.0);
      buttonGrid.bUWD(new[] { iU02.GridSize.VUWy });
      buttonGrid.iUWR(new[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI });
      var addButton = new mOIV(HU1M.add, sIVi.UIVh(ELQe.ULf1(36738)), 5.0);
      addButton.GOLJ(OnAddClick);
      upButton = new mOIV(HU1M.up, sIVi.UIVh(ELQe.ULf1(99346)), 5.0);
      upButton.GOLJ(OnUpClick);
      downButton = new mOIV(HU1M.down, sIVi.UIVh(ELQe.ULf1(99354)), 5.0);
      downButton.GOLJ(OnDownClick);
      deleteButton = new mOIV(HU1M.delete, sIVi.UIVh(ELQe.ULf1(36654)), 5.0);
      var deletePanel = new oUEl(LayoutAlignment.Far, LayoutAlignment.Far, new BoundingBox())
      {
        HorizontalAlignment = LayoutAlignment.Far,
        Content = deleteButton
      };
      deleteButton.GOLJ(OnDeleteClick);
      eventList = new Xl8();
      eventList.eaG(OnItemCheckedChanged);
      eventList.sOjE(OnItemRenamed);
      // Seeds the enabled state from the list. The three handlers registered below keep it in step
      // afterwards.
      upButton.nO94(eventList.iU5O());
      downButton.nO94(eventList.GU5q());
      deleteButton.nO94(eventList.TU5s());
      eventList.uU5S(OnCanMoveUpChanged);
      eventList.pU5l(OnCanMoveDownChanged);
      eventList.vU57(OnCanDeleteChanged);
      buttonGrid.WOFX(new YOFg[] { addButton, upButton, downButton, deletePanel });
      mainGrid.WOFX(new YOFg[] { buttonGrid, eventList });
      rootPanel.vOFS(mainGrid, true);
      Content = rootPanel;
    }

    private void OnCanMoveUpChanged(object sender, EventArgs e)
    {
      upButton.nO94(eventList.iU5O());
    }

    private void OnCanMoveDownChanged(object sender, EventArgs e)
    {
      downButton.nO94(eventList.GU5q());
    }

    private void OnCanDeleteChanged(object sender, EventArgs e)
    {
      deleteButton.nO94(eventList.TU5s());
    }

    /// <summary>
    /// Raised mode always shows raised events. Otherwise the result is false when OcJ9().Pyga()
    /// holds (the test RefreshItems uses to read types from the document), and true only when the
    /// diagram object is a ReferenceDiagramObject. The target must be non-null unless the panel is
    /// raised.
    /// </summary>
    private bool ShowsRaisedEvents()
    {
      if (Raised)
      {
        return true;
      }

      if (Wgce().OcJ9().Pyga())
      {
        return false;
      }

      return Wgce().DiagramObject is ReferenceDiagramObject;
    }

    /// <summary>
    /// Reloads the list with the target's CgHJ() as owner each time this override runs, and does
    /// nothing when there is no target.
    /// </summary>
    protected override void tLKO()
    {
      if (Wgce() == null)
      {
        return;
      }

      ANdp(Wgce().CgHJ());
    }

    private void ApplyMode()
    {
      buttonGrid.Visible = Raised;
      if (Raised)
      {
        eventList.TUPu(true);
      }
    }

    private void RefreshItems()
    {
      if (ShowsRaisedEvents())
      {
        // Each raised event becomes an item through CreateRaisedEventItem. The list gets null
        // instead when mVap.yV7Q rejects the result.
        List<IOPt> raisedItems = mVap.lVD1(mVap.Select<IxRaisedEventInfo, IOPt>(RNd2().GetRaisedEvents(), CreateRaisedEventItem));
        eventList.Aa9(mVap.yV7Q(raisedItems) ? raisedItems : null);
        return;
      }

      // Cleared only here, because raised items are looked up by id and not through this map.
      eventTypesByName.Clear();
      bool fromDocument = Wgce().OcJ9().Pyga();
      GOad document = Wgce().Ggca().FORD();
      IEnumerable<IxEventType> eventTypes;
      if (fromDocument)
      {
        eventTypes = ((gyUo) (object) document).QyAO();
      }
      else
      {
        eventTypes = Wgce().DiagramObject.SupportedIxEventTypes;
      }

      var items = new List<IOPt>();
      foreach (IxEventType eventType in mVap.QVkB(eventTypes, ExcludedEventTypes))
      {
        var text = IxEvent.e1IL(eventType, fromDocument);
        eventTypesByName[text] = eventType;
        // The item holds the display text, and it is checked when the target's UgHk reports the
        // event type.
        items.Add(new IOPt(document, (object) text, Wgce().UgHk(eventType)));
      }

      eventList.Aa9(mVap.yV7Q(items) ? items : null);
    }

    /// <summary>
    /// The document comes from the target when one exists and falls back to the owner otherwise.
    /// The DAHt carries the name and id that GetSelectedEventId reads back. The item is selected
    /// only when a target exists and ygHa accepts the id.
    /// </summary>
    private IOPt CreateRaisedEventItem(IxRaisedEventInfo info)
    {
      GOad document;
      if (Wgce() != null)
      {
        document = Wgce().Ggca().FORD();
      }
      else
      {
        document = RNd2();
      }

      var property = new DAHt(document, info.Name, info.RaisedEventInfoId);
      bool selected = Wgce() != null && Wgce().ygHa(info.RaisedEventInfoId);
      return new IOPt(document, (object) property, selected);
    }

    protected MasterRootObject RNd2()
    {
      return owner;
    }

    protected void ANdp(MasterRootObject value)
    {
      owner = value;
      RefreshItems();
    }

    private Guid GetSelectedEventId()
    {
      // The cast holds only for raised items, which are the only ones built with a DAHt.
      return ((DAHt) eventList.mai().nOPh()).PropertyNameId;
    }

    private IxEventType GetSelectedEventType()
    {
      string key = eventList.mai().HOPn();
      return eventTypesByName[key];
    }

    /// <summary>
    /// Checks run in order (empty, name already used in the owner, pattern match), and the first
    /// failure sets the message and returns false. The duplicate message includes the name.
    /// </summary>
    private bool ValidateName(string name, out string error)
    {
      error = "";
      if (name.Length == 0)
      {
        error = sIVi.UIVh(ELQe.ULf1(157830));
        return false;
      }

      if (RNd2().FindRaisedEventByName(name) != null)
      {
        error = sIVi.CIVm(ELQe.ULf1(157956), name);
        return false;
      }

      if (!new Regex(ELQe.ULf1(158060)).Match(name).Success)
      {
        error = sIVi.UIVh(ELQe.ULf1(158118));
        return false;
      }

      error = "";
      return true;
    }

    private void OnAddClick(object sender, c14w e)
    {
      // yUir.lUiN derives the new name from a base text and the existing names.
      RNd2().AddRaisedEvent(yUir.lUiN(sIVi.UIVh(ELQe.ULf1(158332)), RNd2().GetRaisedEventNames(), false, false));
      RNd2().RL6h(true);
      Client.DLnw();
      RefreshItems();
      // Selects the last item, for example index 2 after the add leaves three events.
      eventList.EUPH(eventList.gU6K() - 1);
      eventList.QU6P(null);
    }

    private void OnUpClick(object sender, c14w e)
    {
      // The owner and the list are moved one step each, so their orders stay matched without a
      // full refresh.
      RNd2().MoveRaisedEvent(GetSelectedEventId(), -1);
      eventList.qUPc();
      RNd2().RL6h(true);
    }

    private void OnDownClick(object sender, c14w e)
    {
      RNd2().MoveRaisedEvent(GetSelectedEventId(), 1);
      eventList.oUPV();
      RNd2().RL6h(true);
    }

    private void OnDeleteClick(object sender, c14w e)
    {
      // Nothing is deleted unless the C123.S12e prompt returns true.
      if (!C123.S12e(sIVi.UIVh(ELQe.ULf1(158352)), null))
      {
        return;
      }

      Guid guid = GetSelectedEventId();
      if (guid == Guid.Empty)
      {
        return;
      }

      ngHK target = Wgce();
      if (target != null)
      {
        // The target drops the id first, the same call that unchecking uses, so it keeps no
        // reference to the removed event.
        target.MgHC(guid);
      }

      RNd2().RemoveRaisedEvent(guid);
      RNd2().RL6h(true);
      RefreshItems();
      eventList.AU6l(false, false);
    }

    private void OnItemCheckedChanged(object sender, EventArgs e)
    {
      SetSelected(((IUwm) eventList.FUPi()).Selected);
    }

    /// <summary>
    /// In the non-raised branch the event type is added or removed through MgHD or vgHR, and it
    /// returns without calling RL6h. The raised branch works by id and then calls RL6h(true) on the
    /// owner.
    /// </summary>
    private void SetSelected(bool selected)
    {
      if (!ShowsRaisedEvents())
      {
        if (selected)
        {
          Wgce().MgHD(GetSelectedEventType());
        }
        else
        {
          Wgce().vgHR(GetSelectedEventType());
        }

        return;
      }

      if (selected)
      {
        Wgce().PgH7(GetSelectedEventId());
      }
      else
      {
        Wgce().MgHC(GetSelectedEventId());
      }

      RNd2().RL6h(true);
    }

    private void OnItemRenamed(object sender, r144 e)
    {
      string newName = ControlExtensions.GetValue<string>(e.o147(), YOFg.XObJ);
      string oldName = ((yUdP) e.o147()).Text;
      // ggug.bguH may change newName in place, with 50 as its limit.
      ggug.bguH(ref newName, 50);
      // The comparison ignores case, so a rename that changes only letter case is dropped.
      if (newName.Equals(oldName, StringComparison.CurrentCultureIgnoreCase))
      {
        return;
      }

      bool errorWasShown = nameErrorShown;
      // Cleared on every attempt, so invalid renames alternate between showing the error and
      // reverting.
      nameErrorShown = false;
      if (ValidateName(newName, out var error))
      {
        RNd2().FindRaisedEvent(GetSelectedEventId()).Name = newName;
        ((yUdP) e.o147()).Text = newName;
        RNd2().RL6h(true);
        return;
      }

      // When the message is shown and C123.y12X returns true, the edit is cancelled through
      // C14R(false) and the flag is set.
      if (!errorWasShown && C123.y12X(error))
      {
        e.C14R(false);
        nameErrorShown = true;
        return;
      }

      // Otherwise the editor value goes back to the old name.
      ControlExtensions.SetValue<string>(e.o147(), YOFg.XObJ, oldName);
    }
  }
}
