using Quaratia.DocumentModel.Interaction;

namespace wTM;

// The action types of fTi.CreateEditor whose panels are lost in build C (DbP.fbl) or have no
// constructor yet (sye.lyK, qio.ViY); yyT.dyG and iib.uiR are ports of their build A/B twins.
public partial class fTi
{
    partial void CreateLostEditor(string typeName)
    {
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
            this.ahsS(new Editors.Options.OptionsActionPanel(this.Diagram, this.GetAction(), this.GetClient()));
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
        else if (typeName == wxDc.FxDB.bJku(60060))
        {
            this.ahsS(new yyi.uyy(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(60138))
        {
            this.ahsS(new Nyk.MyN((IxSetAdaptiveViewAction)this.GetAction(), this.GetClient(), RFO.SF0.AdaptiveViewSet(this.GetActionNode().Diagram)));
        }
        else if (typeName == wxDc.FxDB.bJku(60532))
        {
            this.ahsS(new Nyu.cyq(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(61072))
        {
            this.ahsS(new aim.siw(this.Diagram, this.GetAction(), this.GetClient()));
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
