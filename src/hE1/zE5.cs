/*
 * Tracks one edit to a single tree node so it can be committed, undone and merged. Commit either
 * stores the node's current object in UndoState, which NewObject reads back, or writes NewObject
 * back onto the node. RollBack writes back whatever object was last passed to avTU. When dvTp is
 * set on both this edit and the next zE5, Combine folds the newer edit into this one.
 */
using System;
using Quaratia.DocumentModel.Interaction;
using global::MelsaVanLib.Edits;
using Quaratia;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel;
using Quaratia.Constants;

namespace hE1
{
    public class zE5 : xEr.TreeEdit
    {
        public IxAction nvT6;
        object previousObject;
        public bool dvTp;

        public zE5(wYP.wYl document, IxAction action, iFk.TreeMapNode node, Quaratia.DocumentModel.Edit.TreeEditType type)
            : base(type, document, new[] { node })
        {
            nvT6 = action;
        }
        public object NewObject
        {
            get
            {
                return UndoState[wxDc.FxDB.bJku(359722)];
            }
        }

        public object xvTn()
        {
            return previousObject;
        }
        public void avTU(object value)
        {
            previousObject = value;
        }
        public override void Commit()
        {
            DvI.Yv1.ov1C(false);
            if (uCYv())
            {
                UndoState[wxDc.FxDB.bJku(359722)] = ((pxsC.gxsT)Document.J01S(EditNode)).XCaG();
                IFe.lFK node = Document as IFe.lFK;
                if (node != null)
                {
                    Repeater repeater = node.MemberDiagramObjectReference as Repeater;
                    // Refreshes the repeater only when the document is an IFe.lFK, its member
                    // reference is a Repeater, and the event for nvT6 is OnItemLoad.
                    if (repeater != null && node.G0qX(nvT6).EventType == IxEventType.OnItemLoad)
                    {
                        repeater.RefreshItems();
                    }
                }
            }
            else
            {
                Document.WCa1(EditNode, NewObject);
                Document.I01N();
            }
            base.Commit();
        }
        public override CommandEditBase Combine(CommandEditBase edit)
        {
            if (!DvI.Yv1.Iv1Z() && dvTp)
            {
                zE5 other = edit as zE5;
                if (other != null && other.dvTp)
                {
                    // Recommitting refreshes the stored object, and returning this lets one edit
                    // stand for both.
                    IsCurrentState = false;
                    Commit();
                    return this;
                }
            }
            // Any other pairing clears dvTp, so this edit is not merged into later.
            dvTp = false;
            return base.Combine(edit);
        }

        public override void RollBack()
        {
            dvTp = false;
            // The argument is null if avTU was never called.
            Document.WCa1(EditNode, this.xvTn());
            if (Flag)
            {
                Document.n01c(EventArgs.Empty);
            }
            Document.I01N();
            base.RollBack();
        }
    }
}
