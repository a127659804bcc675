/*
 * Adjusts base editing behaviour for a diagram of action nodes. Both copy methods return Dhvx()
 * and supply no id map. After a paste, or after an edit is committed, the code calls
 * SHR(Guid.Empty), takes focus and raises Et73 with a null edit. jC6z finds the node for a link
 * and either shows its picker or passes one of its child elements to NFg and refreshes it. KMIT
 * inserts a new element just after a node's infos, and LMI0 passes a neighbour to NFg before
 * removing an element.
 */
using System;
using System.Collections.Generic;

namespace Pb1
{
    public class Nb5 : uTC.ETT
    {
        public Nb5()
        {
            VxDz.txDm.oWct5B();
        }

        public override bool cC24()
        {
            return true;
        }

        protected override bool wC4J()
        {
            return false;
        }

        protected override void kC4N(tQX.ElementBase values)
        {
            // Elements of type YCI.PC1 skip the base handling entirely.
            if (values is YCI.PC1)
            {
                return;
            }

            base.kC4N(values);
        }

        public override IFe.lFK FC6m(out Dictionary<Guid, Guid> naviCopy)
        {
            // Callers never get an id mapping from this copy.
            naviCopy = null;
            return Dhvx();
        }

        public override IFe.lFK dC68()
        {
            return Dhvx();
        }

        public override void DC6k(IFe.lFK packageCcopy, IFe.lFK pastedPackage, Dictionary<Guid, Guid> naviCopy, bool isUndo = false)
        {
            SHR(Guid.Empty);
            Focus();
            Et73.Raise(this, new S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>(null));
        }

        public override void JCDQ(S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase> e)
        {
            var item = e.Value;
            // A null edit is tolerated: nothing is committed, but the reset, focus and event still
            // happen.
            if (item != null)
            {
                item.Commit();
            }

            SHR(Guid.Empty);
            Focus();
            Et73.Raise(this, new S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>(null));
        }

        public override bool yCDR()
        {
            bool proceed = base.yCDR();
            if (proceed)
            {
                // b9Z is raised only when the base returns true, and the base result is returned
                // unchanged.
                b9Z(EventArgs.Empty);
            }

            return proceed;
        }

        public override void jC6z(Quaratia.DocumentModel.Interaction.IxAction link, pxsC.gxsT path, bool registerModif = true)
        {
            // The direct cast throws if btDV returns an element of another type.
            var actionNode = (Quaratia.UserInterface.Diagram.ActionControl)btDV(Dhvx().H01Y(link));
            var pendingEdit = q9i(actionNode) as Quaratia.UserInterface.Diagram.ActionControl.ActionHeader;
            if (pendingEdit == null)
            {
                return;
            }

            // With registerModif false, the method stops after the header check and changes
            // nothing.
            if (!registerModif)
            {
                return;
            }

            // When ShowsTargetPicker holds, the pending edit handles the change and no path is removed.
            if (actionNode.ShowsTargetPicker())
            {
                pendingEdit.ShowPicker();
                return;
            }

            tQX.ElementBase removePath = null;
            // A null path means the node's own GetChildren result is used instead of looking the path up.
            if (path == null)
            {
                removePath = Wgh.zgc.RTqu<tQX.ElementBase>(actionNode.GetChildren());
            }
            else
            {
                removePath = actionNode.FindInfoControl(path.EmsJ());
            }

            // A non-null element of another type makes this cast throw; a null result ends the
            // method below.
            var target = (aTy.HTb)removePath;
            if (target == null)
            {
                return;
            }

            NFg(target);
            target.RefreshContainer();
        }

        public aTy.HTb KMIT(Guid ns, Quaratia.UserInterface.Diagram.ActionControl path)
        {
            int insertPos = 0;
            var p2 = ah0c(ns, path);
            // For a node at index 3 whose action has InfoCounts 2, insertPos is 5, which places
            // the new element after that node's infos.
            insertPos = Wgh.zgc.GT4Z<tQX.ElementBase>(zHS(), path) + path.Action.InfoCounts;
            oHu(p2, insertPos);
            NFg(p2);
            return p2;
        }

        public void LMI0(aTy.HTb p)
        {
            // A negative result from qyDP leaves p untouched.
            if (hVH.qyDP(p) < 0)
            {
                return;
            }

            // The next sibling, previous sibling and parent are gathered in that order, and ATuf
            // and RTqu reduce them to the one element passed to NFg.
            List<tQX.ElementBase> listslide = new List<tQX.ElementBase>();
            listslide.Add(p.GetNextSibling());
            listslide.Add(p.GetPreviousSibling());
            listslide.Add(p.GetParent());
            NFg(Wgh.zgc.RTqu<tQX.ElementBase>(Wgh.zgc.ATuf<tQX.ElementBase>(listslide)));
            // Removal comes after NFg, so the neighbours were read while p was still in place.
            FMIv(p);
        }

        public void FMIv(tQX.ElementBase p)
        {
            hVH.Remove(p);
        }

        public override bool EditNode()
        {
            return base.EditNode();
        }
    }
}
