using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;

namespace ELP
{
    /// <summary>
    /// The members of JLl that need what build C's PM6.RMZ and YJv.oJ2 do not declare yet: the
    /// editor's objects that keep their coloured icons (build B's HQ4.cG04, build A's Mc1u.ocHU,
    /// the readable twin's GetObjectsShouldHaveColoredIcons) and the widget's state setter (build
    /// B's sR1.dg7S, build A's FI6j.hIP2, the readable twin's SetState).
    /// </summary>
    public abstract partial class JLl
    {
        protected JLl(PM6.RMZ model, IEnumerable<YJv.oJ2> objects)
        {
            VxDz.txDm.oWct5B();
            this.mh5W = model;
            // A null object list falls back to the current selection; the list is copied so later
            // selection changes leave the targets as they are.
            this.targetObjects = Wgh.zgc.ITqD(objects ?? model.Selection);
            // The editor's objects in the part being edited, those drawn in colour (the readable
            // twin's GetObjectsShouldHaveColoredIcons; joined by role, a guess).
            this.relatedObjects = this.mh5W.mMpz();
            this.Oh5O = new jqe.zqK(true, this.mh5W.Client);
            this.Gh5J = this.mh5W.Diagram.uCEn().StyleSheet;
        }

        protected void FhfV()
        {
            // Every preview object is put back to the Normal state, and placeholder text preview is
            // switched off on plain text objects.
            foreach (YJv.oJ2 item in this.Ehfp())
            {
                item.SetState(IxStyleState.Normal, null, null);
            }
            foreach (PlainTextObject item in Wgh.zgc.ATu5<PlainTextObject>(this.Ehfp()))
            {
                item.PlaceholderPreviewOverride = false;
            }
            // An empty preview set stops here, so First below always has an element.
            if (Wgh.zgc.IsEmpty(this.Ehfp()))
            {
                return;
            }
            zYA.yYH repeaterItem = Wgh.zgc.First(this.Ehfp()).M0TD() as zYA.yYH;
            // Only the first object's diagram is checked; the repeater cache is cleared only when
            // that repeater differs from the one open in the editor.
            if (repeaterItem != null && repeaterItem.Repeater != this.mh5W.GetOpenRepeater())
            {
                repeaterItem.Repeater.ClearEvalCacheAllKeys();
            }
        }
    }
}
