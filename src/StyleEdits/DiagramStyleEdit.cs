/*
 * Applies a diagram style change and its undo on top of DiagramObjectsEdit. Both directions write
 * a stored style into the sheet's current entry via GO4w, call yyU6(true, null) on the diagram's
 * page fragment and raise the StyleSheet YAOz event. They then run the DiagramObjectsEdit step, so
 * Commit goes on to Y1pD.T1p7.e1z9(false) and undo turns off CanCombine.
 */
using System;

namespace StyleEdits
{
    public partial class DiagramStyleEdit : DiagramObjectEdits.DiagramObjectsEdit
    {
        private readonly UO8i.zO8b style;

        private readonly UO8i.zO8b oldStyle;

        private readonly UO8i.zO8b newStyle;

        private readonly SIDp.xID2 diagram;

        /// <summary>
        /// Resolved by Id on each call, so writes go to the entry the sheet holds at that moment.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private UO8i.zO8b CurrentStyle()
        {
            return style.StyleSheet.pAO8(style.Id);
        }

        [System.Runtime.CompilerServices.SpecialName]
        private UO8i.zO8b OldStyle()
        {
            return oldStyle;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private UO8i.zO8b NewStyle()
        {
            return newStyle;
        }

        private SIDp.xID2 Diagram
        {
            get
            {
                return diagram;
            }
        }

        /// <summary>
        /// Returns true, as in PageStyleSheetEdit. Combine is inherited unchanged, so this edit may
        /// merge with other DiagramObjectsEdit instances while both keep CanCombine.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override bool DL5B()
        {
            return true;
        }

        public override void Commit()
        {
            CurrentStyle().GO4w(NewStyle(), false, false);
            foreach (var iDiagramObject in x1t7)
            {
                // Each affected object runs RefreshAll so it picks up the changed style.
                iDiagramObject.wI8D().RefreshAll();
            }
            Diagram.PageFragment.yyU6(true, null);
            Diagram.rFrX().StyleSheet.YAOz(EventArgs.Empty);
            base.Commit();
        }

        public override void vLCy()
        {
            // Undo writes the old values back; unlike Commit, it does not run RefreshAll on each object.
            CurrentStyle().GO4w(OldStyle(), false, false);
            Diagram.PageFragment.yyU6(true, null);
            Diagram.rFrX().StyleSheet.YAOz(EventArgs.Empty);
            base.vLCy();
        }
    }
}
