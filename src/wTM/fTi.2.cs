using Quaratia.DocumentModel.Interaction;

namespace wTM;

// The panel-building switch of fTi.ahso. It waits on the action panels: most are lost in build C
// (gyr.HyI, wyg.NyU, qyF.UyJ, Iis.uyz, ny6.HyZ, Xyn.wyf, iiA.niH, yyT.dyG, yyi.uyy, Nyk.MyN, Nyu.cyq,
// aim.siw, yii.niy, Ci1.fi5, iib.uiR, DiP.pil, kiE.wih, DbP.fbl), the others are out with the panel
// base ibo.GbY.
public partial class fTi
{
    partial void CreateEditor()
    {
        // Each action type name maps to exactly one panel class. A name with no match leaves
        // the row with no panel, and the steps after this block are then skipped.
        string typeName = this.GetAction().TypeName;
        if (typeName == wxDc.FxDB.bJku(58406))
        {
            this.ahsS(new gyr.HyI((IxLinkWindowAction)this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(58756))
        {
            this.ahsS(new wyg.NyU());
        }
        else if (typeName == wxDc.FxDB.bJku(58830))
        {
            this.ahsS(new qyF.UyJ(this.Diagram, (IxLinkFrameAction)this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(59056))
        {
            this.ahsS(new Iis.uyz(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(4638))
        {
            this.ahsS(new Editors.Fading.FadeActionPanel(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(4708))
        {
            // The event type comes from the event two parent levels above the action node. The
            // cast assumes that node maps to an IxEvent.
            Quaratia.Constants.IxEventType eventType = ((IxEvent)this.GetAction().IxMap.J01S(this.GetActionNode().ltDO().ParentNode.ParentNode)).EventType;
            this.ahsS(new Editors.Moving.MoveActionPanel(this.Diagram, this.GetAction(), eventType, this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(4778))
        {
            this.ahsS(new ny6.HyZ(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(59536))
        {
            this.ahsS(new Xyn.wyf(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(4852))
        {
            this.ahsS(new iiA.niH(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(4928))
        {
            this.ahsS(new cb3.jbV(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(92768))
        {
            // Set-function actions get one of two panels, chosen by whether the action targets
            // a variable.
            if (((IxActionSetFunction)this.GetAction()).ForVariable)
            {
                this.ahsS(new yyT.dyG(this.GetClient(), this.Diagram, (IxActionSetFunction)this.GetAction()));
            }
            else
            {
                this.ahsS(new sye.lyK(this.GetClient(), this.Diagram, (IxActionSetFunction)this.GetAction()));
            }
        }
        else if (typeName == wxDc.FxDB.bJku(59994))
        {
            this.ahsS(new iyW.TyD(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(60060))
        {
            this.ahsS(new yyi.uyy(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(60138))
        {
            this.ahsS(new Nyk.MyN((IxSetAdaptiveViewAction)this.GetAction(), this.GetClient(), RFO.SF0.AdaptiveViewSet(this.GetActionNode().Diagram)));
        }
        else if (typeName == wxDc.FxDB.bJku(60206))
        {
            this.ahsS(new WyA.fyH(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(60450))
        {
            this.ahsS(new PyS.XyM(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(60532))
        {
            this.ahsS(new Nyu.cyq(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(91818))
        {
            this.ahsS(new GMs.Giz(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(60988))
        {
            this.ahsS(new ii2.Oi9(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(61072))
        {
            this.ahsS(new aim.siw(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(61166))
        {
            this.ahsS(new UiO.Hi0(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(61264))
        {
            this.ahsS(new qio.ViY(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(61354))
        {
            this.ahsS(new yii.niy(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(61442))
        {
            this.ahsS(new Ci1.fi5(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(61540))
        {
            this.ahsS(new iib.uiR(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(61624))
        {
            this.ahsS(new DiP.pil(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(61718))
        {
            this.ahsS(new kiE.wih(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(61802))
        {
            this.ahsS(new mik.ActionEditorHost(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(61896))
        {
            this.ahsS(new Mig.PlainActionEditor(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(2280))
        {
            this.ahsS(new GbF.JbJ((IxWaitAction)this.GetAction()));
        }
        else if (typeName == wxDc.FxDB.bJku(61976))
        {
            this.ahsS(new ebr.NbI((IxOtherAction)this.GetAction()));
        }
        else if (typeName == wxDc.FxDB.bJku(62108))
        {
            IxFireEventsAction ixFireEventsAction = (IxFireEventsAction)this.GetAction();
            // Fire-events actions likewise choose their panel by the Raised flag.
            if (ixFireEventsAction.Raised)
            {
                this.ahsS(new DbP.fbl(this.GetClient(), this.Diagram, ixFireEventsAction));
            }
            else
            {
                this.ahsS(new VariableDetails.VariableDetailsDropDown(this.Diagram, ixFireEventsAction, this.GetClient()));
            }
        }
    }
}
