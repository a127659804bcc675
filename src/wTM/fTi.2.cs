using Quaratia.DocumentModel.Interaction;

namespace wTM;

// The panel-building switch of fTi.ahso, for the action types whose panels the tree holds; the
// types whose panels are lost in build C are handed to CreateLostEditor (fTi.3.cs).
public partial class fTi
{
    partial void CreateEditor()
    {
        // Each action type name maps to exactly one panel class. A name with no match leaves
        // the row with no panel, and the steps after this block are then skipped.
        string typeName = this.GetAction().TypeName;
        if (typeName == wxDc.FxDB.bJku(4638))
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
        else if (typeName == wxDc.FxDB.bJku(4928))
        {
            this.ahsS(new cb3.jbV(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(59994))
        {
            this.ahsS(new iyW.TyD(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(60206))
        {
            this.ahsS(new WyA.fyH(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(60450))
        {
            this.ahsS(new PyS.XyM(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(91818))
        {
            this.ahsS(new GMs.Giz(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(60988))
        {
            this.ahsS(new ii2.Oi9(this.Diagram, this.GetAction(), this.GetClient()));
        }
        else if (typeName == wxDc.FxDB.bJku(61166))
        {
            this.ahsS(new UiO.Hi0(this.Diagram, this.GetAction(), this.GetClient()));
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
        else
        {
            this.CreateLostEditor(typeName);
        }
    }

    // The action types whose panels are lost or out (fTi.3.cs).
    partial void CreateLostEditor(string typeName);
}
