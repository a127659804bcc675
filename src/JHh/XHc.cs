/*
 * A popup property editor that holds a pair of arrow styles as its Value, read through
 * SelectedArrows. Each style maps to a container control, and children 0 and 2 of that container
 * stand for the two halves of the pair. Clicking a child replaces one half, while activating a
 * container sets both halves to its style. pCMd pushes an incoming value into the children while
 * vb8 is set through a guard.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace JHh
{
    public class XHc : THY.HHF
    {
        /// <summary>
        /// Two-way map: a click finds the style from its container, and a value finds the container
        /// from the style.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<ArrowStyle, GnV.JnP> _styleToControl;
        private readonly List<ArrowStyle> _arrowStyles;

        // The recovered source holds no code that builds the arrow item controls or fills these
        // two collections, so the popup starts empty.
        public XHc(Quaratia.Constants.PName name)
            : base(name)
        {
            VxDz.txDm.oWct5B();
            _styleToControl = new global::TwoWayCollections.TwoWayDictionary<ArrowStyle, GnV.JnP>();
            _arrowStyles = new List<ArrowStyle>();
        }

        private VxT4.pxTL SelectedArrows
        {
            get { return (VxT4.pxTL) Value; }
            set { Value = value; }
        }

        private void OnArrowItemClicked(object sender, EventArgs e)
        {
            var item = (Eff.wfO) sender;
            var control = item.Parent;
            var arrowStyle = _styleToControl.GetKeyFromValue(control);
            var index = control.IndexOfControl(item);

            // Calls ysEm(false) on the child at the clicked position in every container mapped to
            // the same style.
            var matchingControls = Wgh.zgc.Select(
                Wgh.zgc.aTu2(_styleToControl, styleToControl => styleToControl.Key == arrowStyle),
                styleToControl => styleToControl.Value);
            foreach (var matchingControl in matchingControls)
            {
                ((Eff.wfO) matchingControl.GetControl(index)).ysEm(false);
            }

            // Index 0 replaces the first half and keeps fWDx. Any other index keeps fWDR and
            // replaces the second half. For example, clicking child 2 of style 7 gives (old fWDR,
            // 7).
            SelectedArrows = index == 0
                ? new VxT4.pxTL(arrowStyle, SelectedArrows.fWDx)
                : new VxT4.pxTL(SelectedArrows.fWDR, arrowStyle);

            // A set vb8 means a guarded update is running, so the change event is not raised here.
            if (vb8)
            {
                return;
            }

            Indeterminate = false;
            Vbd.Raise(this, EventArgs.Empty);
        }

        private static void MarkItemSelected(object sender, object e)
        {
            ((Eff.wfO) sender).KsEv(true);
        }

        private void OnArrowControlActivated(object sender, C20.a2t e)
        {
            using (Disposables.DisposableAction.Guard(SetSuspendedFromControl, vb8))
            {
                var control = ((Eff.wfO) sender).Parent;
                ((Eff.wfO) control.GetControl(0)).KsEv(true);
                ((Eff.wfO) control.GetControl(2)).KsEv(true);
                var arrowStyle = _styleToControl.GetKeyFromValue(control);
                SelectedArrows = new VxT4.pxTL(arrowStyle, arrowStyle);
            }

            // These run after the guarded block ends, so the event is raised once for the combined
            // change.
            Indeterminate = false;
            Vbd.Raise(this, EventArgs.Empty);
        }

        private static CustomDrawType GetCustomDrawType(ArrowStyle style, bool isEnd = false)
        {
            var styleIndex = (int) style;
            // Only styles 2 to 29 have table entries; any other value, such as 1, gives NoArrow.
            if (styleIndex >= 2 && styleIndex <= 29)
            {
                return isEnd ? norratra.HtN.VvnA[style] : norratra.HtN.pvnX[style];
            }

            return CustomDrawType.NoArrow;
        }

        public override void pCMd(dxd7.PropertyValue a)
        {
            using (Disposables.DisposableAction.Guard(SetSuspendedFromValue, vb8))
            {
                Indeterminate = a.Indeterminate;
                // The cast fails unless the value holds a pxTL pair.
                var arrows = ((yxda.Cxdq<VxT4.pxTL>) a).Value;

                ((Eff.wfO) _styleToControl[arrows.fWDR].GetControl(0)).KsEv(true);
                ((Eff.wfO) _styleToControl[arrows.fWDx].GetControl(2)).KsEv(true);

                Vbd.Raise(this, EventArgs.Empty);
            }
        }

        public override object nCMH()
        {
            return Value;
        }

        /// <summary>
        /// Both setters only write vb8; they differ just in which update path hands them to Guard.
        /// </summary>
        private void SetSuspendedFromControl(bool suspended)
        {
            vb8 = suspended;
        }

        private void SetSuspendedFromValue(bool suspended)
        {
            vb8 = suspended;
        }
    }
}
