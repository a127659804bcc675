using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;

namespace DbP
{
    /// <summary>
    /// Action page of a raised fire-events action (C's type id 62108 with Raised set; Ebc.hbB
    /// makes it where A's tNDH.CaseEditorDialog makes wN7n.JN7v). Build C's port of A's JN7v:
    /// A's base FNaU.aNa1 is JbL.sbj, WUWq.GridDefinition is GridTrackSizeList (iUWR/bUWD are
    /// Oshq/nshJ, PUWI/VUWy are OneProportion/Fit), nUd5.yUdP is V0H.TextLabel (NUmr is evr9),
    /// vOFS is AddControl.
    /// The caption (A's ULf1(183488)) is a hidden string whose build C id is not known, so it is
    /// left unset.
    /// The second row is the raised-event list, A's xNdn.uNdv(client, true) ported as
    /// DbP.RaisedEventList (no build holds a C or B twin; see there for what it leaves out),
    /// loaded with C's PTR.lT6 for A's rgHl.ngHK row: Hyl9(diagram.Vmsi()) (A's ycJF(FORD())),
    /// DiagramObject = Wej.keC.fyZM(action.Vmsi()) (A's kcJS.mcJZ.fcJl, declared there as
    /// CreatePageObject) and Action = action, handed to the list by KtpZ (A's Rgc0). The client
    /// is kept in the signature the callers use, though the list no longer needs it.
    /// A's never-assigned static instance field and its two accessors are left out.
    /// </summary>
    public class fbl : JbL.sbj
    {
        public fbl(hdw.Xdn client, pJE.tJh diagram, IxFireEventsAction action)
        {
            VxDz.txDm.oWct5B();
            global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
            });
            grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fixed(100d, double.MinValue)
            });
            V0H.TextLabel name = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            grid.AddControl(name, true);
            RaisedEventList eventList = new RaisedEventList();
            PTR.lT6 row = new PTR.lT6();
            row.Hyl9(diagram.Vmsi());
            // The list item points at the diagram object of the fired action, not of the editor's
            // diagram.
            row.DiagramObject = Wej.keC.fyZM(action.Vmsi());
            row.Action = action;
            eventList.KtpZ(row);
            grid.AddControl(eventList, true);
            Content = grid;
        }
    }
}
