/*
 * A locked, non-clickable row that is not a drop target and stands for one action info under a
 * parent ActionControl, found by its Guid. Selection is not stored here: mCRX asks the object from
 * RC6d about the Guid, and GC4Z writes through that same object. GetRowHeight prefers the live
 * view's height and otherwise measures the action's display text and caches the result in
 * CachedHeight. Deleting the row removes its action info from the Model by id.
 */
using System;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform.RichTextServices;

namespace aTy {
    public partial class HTb : ETU.jTp<uTC.ETT> {
        private Guid guid;
        public double? CachedHeight;

        public override Guid GetId() {
            return Guid;
        }
        public override WTr.mTI RC6d() {
            return phWW().RC6d();
        }
        public override bool mCRX() {
            return RC6d().jhmp(Guid);
        }
        /// <summary>
        /// The Model
        /// </summary>
        public Quaratia.UserInterface.Diagram.ActionControl Model {
            get {
                // The cast is unchecked, so a parent that is not an ActionControl throws
                // InvalidCastException here and in every member that goes through Model.
                return (Quaratia.UserInterface.Diagram.ActionControl)GetParent();
            }
        }
        public IxAction Action {
            get {
                return Model.Action;
            }
        }
        public int ConditionIndent {
            get {
                return 4;
            }
        }

        public int VerticalIndent {
            get {
                return 3;
            }
        }

        public int HorizontalIndent {
            // Evaluates to 7 (4 + 3) and is added to the measured text height in GetRowHeight.
            get {
                return ConditionIndent + VerticalIndent;
            }
        }

        /// <summary>
        /// Get/Sets the guid of the action for this item
        /// </summary>
        public Guid Guid {
            get {
                return guid;
            }
            set {
                guid = value;
            }
        }
        /// <summary>
        /// The UI Level
        /// </summary>
        public override int Indent {
            get {
                return 3;
            }
        }

        public HTb() {
            VxDz.txDm.oWct5B();
            SetClickable(false);
            SetDropTarget(false);
            SetUsesAttributedText(true);
            SetLocked(true);
        }

        public override string GetName() {
            return wxDc.FxDB.bJku(92752);
        }

        public override void SetName(string name) {
            base.SetName(name);
        }
        public override void GC4Z(bool selected, bool extend = false) {
            if (EhWq()) {
                return;
            }
            // Returns when the requested state already matches, so a repeated call neither changes
            // selection nor notifies the controller.
            if (selected == mCRX()) {
                return;
            }
            if (selected) {
                phWW().bh0q(true);
            }
            phWW().RC6d().uhmr(Guid, selected, extend);
            if (ohm0() != null && !ohm0().Ls7z()) {
                ohm0().QC4V();
                ohm0().PCRH();
                ohm0().Focus();
                if (ohm0().Host != null) {
                    ohm0().Host.HsVB();
                }
            }
            GetController().X96(false);
        }
        public override double GetRowHeight() {
            if (ohm0() != null && !ohm0().Ls7z()) {
                return ohm0().Height;
            }
            // A selected row without a usable view gets one built, so its height comes from the
            // view and not from the cache.
            if (mCRX()) {
                CreateView();
                return ohm0().Height;
            }
            // The cached value is reused until CachedHeight is set back to null, which this class
            // never does.
            if (CachedHeight.HasValue) {
                return CachedHeight.Value;
            }
            var displayInfo = Action.GetDisplayInfo(Guid);
            string textFull = string.Concat(IxAction.RemoveDisplayInfoMarkup(displayInfo.Item1), wxDc.FxDB.bJku(3272), displayInfo.Item2);
            double width = phWW().Width;
            int leftOffset = 27;
            int iconOffset = Model.LinkedControl().IsHidden() ? 8 : 16;
            // Subtracts 27 on the left, 16 for the icon (8 when the linked control is hidden) and
            // 15; a width of 300 with the icon shown leaves 242.
            double maxWidth = width - (leftOffset + iconOffset + 15);
            global::Quaratia.SizeD layout = YwE.hwh.Ps6A(textFull, aT1.wTg<uTC.ETT>.MhmE(), LineHeightOptions.Default, maxWidth, true);
            // The result is at least 23 before mhWE() is added: text measured at 12 high gives
            // max(19, 23) = 23.
            double height = global::Shared.Numerics.NumberExtensions.Max(layout.Height + HorizontalIndent, 23d) + mhWE();
            CachedHeight = height;
            return height;
        }
        public override bool cC4u() {
            // Defers to the Model only when EhWq() is false and this row's own eC4A() is true.
            if (!EhWq() && eC4A()) {
                return Model.eC4A();
            }
            return false;
        }

        public override int zC4I() {
            if (cC4u()) {
                return OGC.HGT.Vt62((QCU.JCX)Model.GetParent());
            }
            return 0;
        }

        public bool Branching {
            get {
                return Model.IsLinkedControlIdle();
            }
        }

        public override void tC49() {
            Model.DeleteActionInfos(new Guid[] { GetId() });
        }
    }
}
