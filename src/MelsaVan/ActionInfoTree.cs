/*
 * Specializes the Mkh.gkk tree for actions and their info nodes, building its content from P7g8()
 * and passing the nodes it adds, finds or falls back to into jZY. New info nodes go right after
 * the info nodes a case node already has. On removal, jZY is pointed at a neighbour before the
 * node leaves mPA. KFwp and KFN6 end the same way: zTO(Guid.Empty), Focus, then JjLG raised with a
 * null-valued j5B.
 */
#region Packages
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
#endregion

namespace MelsaVan
{
    public class ActionInfoTree : Mkh.gkk
    {
        public override bool nFrU()
        {
            return true;
        }

        protected override bool VFwC()
        {
            return false;
        }

        /// <summary>
        /// Items of type Shq.Khu stop here and never reach base.MFwg; every other item is passed
        /// on.
        /// </summary>
        protected override void MFwg(jVJ.OVo item)
        {
            if (item is Shq.Khu)
            {
                return;
            }
            base.MFwg(item);
        }

        /// <summary>
        /// Returns the same P7g8() result as EFwc; idMap is always null on return.
        /// </summary>
        public override y90.h9Q VFw1(out Dictionary<Guid, Guid> idMap)
        {
            idMap = null;
            return P7g8();
        }

        public override y90.h9Q EFwc()
        {
            return P7g8();
        }

        /// <summary>
        /// Ignores source, target, idMap and flag; it only runs the reset tail shared with KFN6.
        /// </summary>
        public override void KFwp(y90.h9Q source, y90.h9Q target, Dictionary<Guid, Guid> idMap, bool flag = false)
        {
            zTO(Guid.Empty);
            Focus();
            JjLG.Raise(this, new C5a.j5B<CL3.EditBase>(null));
        }

        /// <summary>
        /// A null args.Value is allowed and just skips Commit; the reset steps after it run either
        /// way.
        /// </summary>
        public override void KFN6(C5a.j5B<CL3.EditBase> args)
        {
            CL3.EditBase change = args.Value;
            if (change != null)
            {
                change.Commit();
            }
            zTO(Guid.Empty);
            Focus();
            JjLG.Raise(this, new C5a.j5B<CL3.EditBase>(null));
        }

        /// <summary>
        /// df3 runs only when base.qFNi returns true, and the base result is returned unchanged.
        /// </summary>
        public override bool qFNi()
        {
            bool result = base.qFNi();
            if (result)
            {
                df3(EventArgs.Empty);
            }
            return result;
        }

        /// <summary>
        /// Returns early when the case item is missing or activate is false. If caseNode.i7la()
        /// holds, only bOWS is called on the case item. Otherwise an info node is looked up and,
        /// when found, given to jZY and k7q0.
        /// </summary>
        public override void OFwu(IxAction action, MryA.pryg target, bool activate = true)
        {
            s9X.g9f actionNode = P7g8().SgJm(action);
            uho.zh8 caseNode = (uho.zh8)IjQ5(actionNode);
            uho.zh8.oa4 caseItem = ufq(caseNode) as uho.zh8.oa4;
            if (caseItem == null)
            {
                return;
            }
            if (!activate)
            {
                return;
            }
            if (caseNode.i7la())
            {
                caseItem.bOWS();
                return;
            }

            jVJ.OVo found;
            // With no target, the lookup goes through caseNode.GetChildren() instead of the target's key.
            if (target == null)
            {
                found = FHt.jHD.Q2eO<jVJ.OVo>(caseNode.GetChildren());
            }
            else
            {
                found = caseNode.W7lA(target.vngU());
            }

            // The direct cast lets a null result through to the check below, but a non-null node
            // of another type throws InvalidCastException.
            Ykp.GkM infoNode = (Ykp.GkM)found;
            if (infoNode != null)
            {
                jZY(infoNode);
                infoNode.k7q0();
            }
        }

        /// <summary>
        /// The new node goes after the case node's existing infos: with caseNode at position 4 of
        /// YTh() and InfoCounts 2, it is inserted at index 6.
        /// </summary>
        public Ykp.GkM AddInfoNode(Guid infoId, uho.zh8 caseNode)
        {
            Ykp.GkM node = y7gk(infoId, caseNode);
            int index = FHt.jHD.O21y<jVJ.OVo>(YTh(), caseNode) + caseNode.Action.InfoCounts;
            sTr(node, index);
            jZY(node);
            return node;
        }

        public void RemoveInfoNode(Ykp.GkM node)
        {
            // Nodes that aOUl places below zero in mPA are ignored. Candidates are listed as next
            // sibling, previous sibling, then parent. The pick goes to jZY before RemoveItem,
            // while the node's links are still in place.
            if (mPA.aOUl(node) >= 0)
            {
                List<jVJ.OVo> candidates = new List<jVJ.OVo>();
                candidates.Add(node.GetNextSibling());
                candidates.Add(node.GetPreviousSibling());
                candidates.Add(node.GetParent());
                jZY(FHt.jHD.Q2eO<jVJ.OVo>(FHt.jHD.O2EL<jVJ.OVo>(candidates)));
                RemoveItem(node);
            }
        }

        public void RemoveItem(jVJ.OVo item)
        {
            mPA.Remove(item);
        }

        public override bool EditNode()
        {
            return base.EditNode();
        }

        public ActionInfoTree()
        {
        }
    }
}
