/*
 * Represents one action entry, keyed by Id, inside a target shape, and works out its selection
 * state and row height. Selection state lives in the object returned by vLKy, which zLXd reads and
 * NLKH writes by Id. KLZ7 uses the height of a live editor from Pgjx when there is one. If the
 * item is selected, it first creates an editor through BLZk. Otherwise it measures the action's
 * source and target text and stores the result in CachedHeight.
 */
using System;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform.RichTextServices;
using Qgj1;
using DgjC;
using sgwh;
using cgTJ;
using XgTH;

namespace kgHz {
    public class pgHp : vgT4<Dg9N.Dg9g> {
        private Guid id;
        public double? CachedHeight;

        public override Guid XLZw () {
            return this.Id;
        }

        public override FgjD vLKy () {
            return this.TargetShape ().vLKy ();
        }

        public override bool zLXd () {
            return this.vLKy ().fgj5 (this.Id);
        }

        public Bgwm ActionItem {
            get {
                return (Bgwm)this.yLZt ();
            }
        }

        public IxAction Action {
            get {
                return this.ActionItem.Action;
            }
        }

        public int CountPadRight {
            get {
                return 4;
            }
        }

        public int CountPadLeft {
            get {
                return 3;
            }
        }

        /// <summary>
        /// Sums to 4 + 3 = 7, the padding KLZ7 adds to the measured text height.
        /// </summary>
        public int IndentPad {
            get {
                return this.CountPadRight + this.CountPadLeft;
            }
        }

        public Guid Id {
            get {
                return this.id;
            }
            set {
                this.id = value;
            }
        }

        public override int Indent {
            get {
                return 3;
            }
        }

        public pgHp () {
            this.YCO (false);
            this.OCo (false);
            this.yCa (true);
            this.SDa (true);
        }

        public override string dLZ3 () {
            return lLQ0.ELQe.ULf1 (91836);
        }

        public override void WLZG (string text) {
            base.WLZG (text);
        }

        /// <summary>
        /// Returns early for frame shapes or when the selection already matches. Otherwise it marks
        /// the shape when selecting, records the change for Id, and then refreshes and focuses any
        /// live editor so that the editor sees the new state.
        /// </summary>
        public override void NLKH (bool selected, bool extend = false) {
            if (this.IsFrameShape ()) {
                return;
            }

            if (selected == this.zLXd ()) {
                return;
            }

            if (selected) {
                this.TargetShape ().Eg9c (true);
            }

            this.TargetShape ().vLKy ().OgjP (this.Id, selected, extend);

            if (this.Pgjx () != null && !this.Pgjx ().xOsn ()) {
                this.Pgjx ().SLKt ();
                this.Pgjx ().QLZI ();
                this.Pgjx ().Focus ();
                if (this.Pgjx ().Host != null) {
                    this.Pgjx ().Host.PerformLayout ();
                }
            }

            this.nCS ().YZD (false);
        }

        public override l7E.i7G BLZk () {
            // A new XgT9 editor is built when none exists or the current one reports xOsn(); an
            // existing editor is only refreshed with QLZI.
            if (this.Pgjx () == null || this.Pgjx ().xOsn ()) {
                this.Vgjr (new XgT9 (this));
            } else {
                this.Pgjx ().QLZI ();
            }

            return this.Pgjx ();
        }

        public override double KLZ7 () {
            if (this.Pgjx () != null && !this.Pgjx ().xOsn ()) {
                return this.Pgjx ().Height;
            }

            // A selected item without a usable editor gets one from BLZk, so Pgjx() is non-null on
            // the next line.
            if (this.zLXd ()) {
                this.BLZk ();
                return this.Pgjx ().Height;
            }

            // Once set, this value is returned without measuring again whenever no editor is live
            // and the item is not selected.
            if (this.CachedHeight.HasValue) {
                return this.CachedHeight.Value;
            }

            var (sourceType, targetType, _) = this.Action.OLP7 (this.Id);
            var text = string.Concat (IxAction.m1xZ (sourceType), lLQ0.ELQe.ULf1 (3272), targetType);
            // Text width is the shape width minus 27, then 8 or 16, then 15; for a width of 200
            // with XLZD() true, 200 - (27 + 8 + 15) = 150.
            var actionsPadding = this.TargetShape ().Width - (27 + (this.ActionItem.ngw8 ().XLZD () ? 8 : 16) + 15);

            var size = TextRendering.TextRendererBase.MeasureText (text, ggjI<Dg9N.Dg9g>.OgjG (), LineHeightOptions.Default, actionsPadding, true);
            // The measured height plus 7 padding passes through jVu5 with 23, for example 16 + 7 =
            // 23, before VerticalMargin is added.
            var height = global::Utilities.Numerics.NumericExtensions.Max (size.Height + this.IndentPad, 23d) + this.VerticalMargin ();
            this.CachedHeight = height;
            return height;
        }

        public override bool LLKT () {
            if (this.IsFrameShape ()) {
                return false;
            }

            if (!this.tLKX ()) {
                return false;
            }

            return this.ActionItem.tLKX ();
        }

        /// <summary>
        /// Returns 0 when LLKT() is false; otherwise the value comes from the action item's yLZt()
        /// cast to fgtU.jgt1.
        /// </summary>
        public override int vLKj () {
            if (!this.LLKT ()) {
                return 0;
            }
            return iggh.Eggm.Nggo ((fgtU.jgt1)this.ActionItem.yLZt ());
        }

        public bool IsActionEnabled {
            get {
                return this.ActionItem.Jgwz ();
            }
        }

        /// <summary>
        /// Needs an editor from BLZk: with Pgjx() null the call to OgTf throws, and an editor of
        /// another type fails the cast.
        /// </summary>
        public void RefreshEditor () {
            ((XgT9)this.Pgjx ()).OgTf ().DLaA ();
        }

        /// <summary>
        /// Passes this item's Id as the only element of the array.
        /// </summary>
        public override void YLKb () {
            this.ActionItem.cgwf (new Guid[] { this.XLZw () });
        }
    }
}
