/*
 * Undoable z-order edit that rearranges diagram objects. The target order either arrives
 * precomputed through the removed parameter (the path mv0Y uses) or is computed on the first
 * Commit through j0WE, from a layer index or an insertAfter object. Commit snapshots the current
 * order before applying the target, and RollBack reapplies that snapshot. Both go through tv06,
 * which also calls X0w2 on the diagram. Subclasses use the protected accessors to prepare the
 * target themselves.
 */
namespace wEP
{
    public class uEl : global::MelsaVanLib.Edits.CommandEditBase
    {
        private readonly pJE.tJh diagram;
        private readonly System.Collections.Generic.List<YJv.oJ2> objects;
        private System.Collections.Generic.List<YJv.oJ2> targetOrder;
        private System.Collections.Generic.List<YJv.oJ2> previousOrder;
        /// <summary>
        /// Defaults to -1 when no index is given. Bv0U passes -1 and relies on insertAfter instead.
        /// </summary>
        private int layerZOrder;
        private YJv.oJ2 insertAfter;

        protected pJE.tJh Diagram
        {
            get
            {
                return this.diagram;
            }
        }

        public System.Collections.Generic.List<YJv.oJ2> Objects
        {
            get
            {
                return this.objects;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected System.Collections.Generic.List<YJv.oJ2> Lv0X()
        {
            return this.targetOrder;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void Dv0A(System.Collections.Generic.List<YJv.oJ2> a)
        {
            this.targetOrder = a;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private System.Collections.Generic.List<YJv.oJ2> GetPreviousOrder()
        {
            return this.previousOrder;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void SetPreviousOrder(System.Collections.Generic.List<YJv.oJ2> a)
        {
            this.previousOrder = a;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected int pvvt()
        {
            return this.layerZOrder;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void mvvh(int a)
        {
            this.layerZOrder = a;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected YJv.oJ2 hvvy()
        {
            return this.insertAfter;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void dvvT(YJv.oJ2 a)
        {
            this.insertAfter = a;
        }

        protected uEl(pJE.tJh diagram, System.Collections.Generic.List<YJv.oJ2> removed, System.Collections.Generic.IEnumerable<YJv.oJ2> objects, int layerZOrder = -1, YJv.oJ2 insertAfter = null)
          : base(true)
        {
            this.diagram = diagram;
            this.objects = Wgh.zgc.ITqD<YJv.oJ2>(objects);
            // The parameter named removed becomes the target order, not a removal list. A null
            // value defers computing the order to Commit.
            this.Dv0A(removed);
            this.mvvh(layerZOrder);
            this.dvvT(insertAfter);
        }

        public static uEl fv0S(object diagram, object obj, int layerZOrder)
        {
            return uEl.vv0n(diagram, Wgh.zgc.WTqS<YJv.oJ2>((YJv.oJ2)obj), layerZOrder);
        }

        public static uEl vv0n(object diagram, System.Collections.Generic.IEnumerable<YJv.oJ2> objects, int layerZOrder)
        {
            return new uEl((pJE.tJh)diagram, (System.Collections.Generic.List<YJv.oJ2>)null, objects, layerZOrder, (YJv.oJ2)null);
        }

        public static uEl Bv0U(object diagram, System.Collections.Generic.IEnumerable<YJv.oJ2> objects, object insertAfter)
        {
            return new uEl((pJE.tJh)diagram, (System.Collections.Generic.List<YJv.oJ2>)null, objects, -1, (YJv.oJ2)insertAfter);
        }

        public static uEl mv0Y(Quaratia.DocumentModel.Edit.ZOrderEditAction editAction, object diagram, System.Collections.Generic.IEnumerable<YJv.oJ2> objects)
        {
            System.Collections.Generic.List<YJv.oJ2> orNullIfNothingToDo;
            // Each action maps to a DiagramObjects method that yields a proposed order.
            switch (editAction)
            {
                case Quaratia.DocumentModel.Edit.ZOrderEditAction.BringToFront:
                    orNullIfNothingToDo = ((pJE.tJh)diagram).DiagramObjects.X0WQ(objects);
                    break;
                case Quaratia.DocumentModel.Edit.ZOrderEditAction.SendToBack:
                    orNullIfNothingToDo = ((pJE.tJh)diagram).DiagramObjects.Y0WG(objects);
                    break;
                case Quaratia.DocumentModel.Edit.ZOrderEditAction.BringForward:
                    orNullIfNothingToDo = ((pJE.tJh)diagram).DiagramObjects.c0Wl(objects);
                    break;
                case Quaratia.DocumentModel.Edit.ZOrderEditAction.SendBackward:
                    orNullIfNothingToDo = ((pJE.tJh)diagram).DiagramObjects.x0WI(objects);
                    break;
                default:
                    // Any other enum value throws, with the value formatted into the message.
                    throw new System.Exception(string.Format(wxDc.FxDB.bJku(359962), (object)editAction));
            }
            // When LTqb, called with the proposed and current orders and true, returns true, no
            // edit is built and null is returned, so callers must handle null.
            if (!Wgh.zgc.LTqb<YJv.oJ2>(orNullIfNothingToDo, ((pJE.tJh)diagram).DiagramObjects, true))
                return new uEl((pJE.tJh)diagram, orNullIfNothingToDo, objects, -1, (YJv.oJ2)null);
            return (uEl)null;
        }

        public override void Commit()
        {
            if (this.Lv0X() == null)
            {
                // With insertAfter set, the index is one past M0WB's result for it; for example, 3
                // gives 4. Otherwise the stored layerZOrder is used.
                this.mvvh(this.hvvy() != null ? this.Diagram.DiagramObjects.M0WB(this.hvvy()) + 1 : this.pvvt());
                this.Dv0A(this.Diagram.DiagramObjects.j0WE(this.Objects, this.pvvt()));
                // Caching the target and clearing insertAfter means a later Commit after RollBack
                // reapplies the same order instead of recomputing it from the changed diagram.
                this.dvvT((YJv.oJ2)null);
            }
            // Taken after the target is known but before it is applied, so RollBack returns to
            // exactly this state.
            this.SetPreviousOrder(Wgh.zgc.ITqD<YJv.oJ2>(this.Diagram.DiagramObjects));
            uEl.tv06(this.Diagram, this.Lv0X());
            base.Commit();
        }

        /// <summary>
        /// Commit and RollBack here, and both paths of iEN, apply orders through this method, so
        /// X0w2 follows each reorder.
        /// </summary>
        internal static void tv06(object diagram, System.Collections.Generic.IEnumerable<YJv.oJ2> objects)
        {
            ((pJE.tJh)diagram).DiagramObjects.e0WZ(objects);
            ((pJE.tJh)diagram).X0w2();
        }

        public override void RollBack()
        {
            uEl.tv06(this.Diagram, this.GetPreviousOrder());
            base.RollBack();
        }

        public override System.Collections.Generic.IEnumerable<YJv.oJ2> GetObjectsToSelect(bool alternate = false)
        {
            // Selection is always the edit's own objects, whatever alternate is.
            return (System.Collections.Generic.IEnumerable<YJv.oJ2>)this.Objects;
        }
    }
}
