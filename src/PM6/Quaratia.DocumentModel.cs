/*
 * Holds small helper classes of RMZ, each bundling a few captured fields with a method that is
 * called once per view or once per object. One group places objects again after diagram changes,
 * one builds vector shape edits, one filters objects for snapping, selection and shortcuts, and
 * one puts a style sheet back. In tm, tp and ts, one method records a per-view dictionary of
 * object-to-style entries in viewToObjectsToStyles and a second method reads that dictionary back,
 * so the recording call for a view must run first. tp and ts also shift the recorded locations by
 * an offset taken from the reference object or panel for that view.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace PM6
{
    public partial class RMZ
    {
        private sealed partial class tl
        {
            internal void fgm(Jm8.Pma view)
            {
                var
                diagrams =
                adaptiveViewState
                [view];

                // Bounds are computed only from the entries whose keys are Layer objects, each
                // passed through si.faa.fdk, and the resulting location becomes the common origin
                // for the steps below.
                var bounds = exQj.dxQC.em6p(
                    Wgh.zgc.Select(
                        Wgh.zgc.jT4U(diagrams, LJz.DiagramObjectExtensions.WhereType<Quaratia.DocumentModel.Objects.Layer>(diagrams.Keys)),
                        new YgM.igb<HxxX.lxxp, SxqS.SxqM>(si.faa.fdk)));

                var location = bounds.Location;

                // The parent is moved to that location before z0hx receives the values, and the
                // same location is passed to RestoreObjectRects, so all three steps use one
                // origin.
                subDiagramParent.F0hK(location, view);

                subDiagramParent
                .z0hx(
                diagrams .Values, view);

                // fgl stores the delegate to fgn the first time it is needed, so later calls reuse
                // that one delegate instead of creating a new one.
                RMZ.RestoreObjectRects(fgl ?? (fgl = fgn), diagrams, view, location);
            }

            /// <summary>
            /// Finds the object in the sub diagram that matches the given one under SameObject.
            /// </summary>
            internal YJv.oJ2 fgn(YJv.oJ2 oldObject) =>
                Wgh.zgc.dTqq(
                    subDiagram.DiagramObjects,
                    new HgT.ag8<YJv.oJ2>(oldObject.SameObject));
        }

        /// <summary>
        /// Records styles for objects per view and later applies them to newObjects, matching each
        /// recorded key to a new object through SameObject.
        /// </summary>
        private sealed class tm
        {
            public Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> viewToObjectsToStyles;
            public hF7.SameContainerObjectList objects;
            public List<YJv.oJ2> newObjects;

            /// <summary>
            /// Replaces any earlier entry for this view with styles built from objects through
            /// si.faa.fdl.
            /// </summary>
            internal void fgo(Jm8.Pma view)
            {
                viewToObjectsToStyles[view] =
                (IDictionary<YJv.oJ2,
                HxxX.lxxp>)Wgh.zgc.mT4H<YJv.oJ2,
                YJv.oJ2,
                HxxX.lxxp>(
                objects,
                si.faa.fdl,
                false);
            }

            internal void fgq(Jm8.Pma view)
            {
                foreach
                (
                KeyValuePair<YJv.oJ2,
                HxxX.lxxp>
                p
                in
                viewToObjectsToStyles
                [view]
                )
                {
                    // Takes the first new object for which the recorded key's SameObject returns
                    // true.
                    YJv.oJ2
                    obj1 =
                    Wgh.zgc.First(
                    newObjects,
                    new YgM.igb<YJv.oJ2, bool>(p.Key.SameObject));

                    HxxX.lxxp
                    style=
                    p .Value;

                    obj1.F0hK(
                    style.Location ,view);

                    // Adds SizeD.Zero when TvRF(obj1.BoxModel) is true and SizeD.One otherwise.
                    // For example, a recorded size of 100 by 40 becomes 101 by 41 when the test is
                    // false.
                    obj1.t0hI(
                    style .Size+
                    (G2e.a2K.TvRF(
                    obj1.BoxModel) ?
                    global::Quaratia.SizeD.Zero
                    : global::Quaratia.SizeD.One),
                    view);

                    // Location, size and placement are applied in that order, all for the same
                    // view.
                    obj1.C0ha(
                    style .Placed ,view);
                }
            }
        }

        private sealed class tp
        {
            public Quaratia.DocumentModel.Objects.ReferenceDiagramObject rdo;
            public Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> viewToObjectsToStyles;
            public pJE.tJh diagram;
            public Dictionary<YJv.oJ2, YJv.oJ2> oldToNewDeep;
            public Dictionary<Jm8.Pma, Jm8.Pma> parentToMasterView;

            /// <summary>
            /// Reads the offset of rdo for this view, then records styles for the flattened objects
            /// of diagram.
            /// </summary>
            internal void fgr(Jm8.Pma view)
            {
                var
                p =
                rdo .L0hQ
                ( view);

                viewToObjectsToStyles
                [view] =
                (IDictionary<YJv.oJ2,
                HxxX.lxxp>)Wgh.zgc.mT4H<YJv.oJ2,
                YJv.oJ2,
                HxxX.lxxp>(
                LJz.DiagramObjectExtensions.FlattenObjects(diagram.DiagramObjects, false, true, false, false, false, false, null),
                si.faa.fdm,
                false);

                foreach
                (
                KeyValuePair<YJv.oJ2,
                HxxX.lxxp>
                p2
                in
                viewToObjectsToStyles
                [view]
                )
                {
                    // Only objects whose M0TD() returns diagram itself get the offset p added. For
                    // example, a location of (10,20) with p of (100,50) becomes (110,70); nested
                    // objects keep their recorded location.
                    if (p2.Key.M0TD() == diagram)
                    {
                        HxxX.lxxp
                        dios=
                        p2 .Value;

                        dios
                        .Location =
                        dios .Location + p;
                    }
                }
            }

            internal void fgs(Jm8.Pma view)
            {
                // Hands over the same dictionary that fgr filled, together with the deep
                // old-to-new map and the parent-to-master view map.
                RMZ.tMUK
                (viewToObjectsToStyles
                , view , oldToNewDeep, parentToMasterView);
            }
        }

        private sealed class tq
        {
            public CF6.oFZ subPath;
            public YgM.igb<YJv.oJ2, bool> fgt;

            /// <summary>
            /// Accepts an object when subPath.v0Js returns true for the Guid values that WTqS
            /// builds from obj.EmsJ().
            /// </summary>
            internal bool fgu(YJv.oJ2 obj) =>
            subPath .v0Js(Wgh.zgc.WTqS<Guid>(obj
            .EmsJ()));
        }

        private sealed class tr
        {
            public Dictionary<YJv.oJ2, YJv.oJ2> oldToNew;

            /// <summary>
            /// Dictionary indexer: an object missing from oldToNew throws KeyNotFoundException
            /// instead of returning null.
            /// </summary>
            internal YJv.oJ2 fgv(YJv.oJ2 oldObject) =>
            oldToNew [oldObject];
        }

        private sealed class ts
        {
            public Quaratia.DocumentModel.Objects.DynamicPanel panel;
            public Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> viewToObjectsToStyles;
            public yYd.cYx diagram;
            public Dictionary<YJv.oJ2, YJv.oJ2> oldToNew;

            /// <summary>
            /// Like tp.fgr, except that styles come straight from diagram.DiagramObjects and every
            /// entry is shifted by the panel's offset, with no filter.
            /// </summary>
            internal void fgw(Jm8.Pma view)
            {
                var vector =
                panel.L0hQ(view);

                viewToObjectsToStyles
                    [view] =
                    (IDictionary<YJv.oJ2,
                    HxxX.lxxp>)Wgh.zgc.mT4H<YJv.oJ2,
                    YJv.oJ2,
                    HxxX.lxxp>(
                    diagram
                    .DiagramObjects,
                    si.faa.fdn,
                    false);

                foreach
                ( HxxX.lxxp style in
                viewToObjectsToStyles
                    [view].Values)
                {
                    style .Location =
                    style .Location + vector;
                }
            }
            internal void fgx(Jm8.Pma view)
            {
                // Passes null for the master view map, unlike tp.fgs.
                RMZ.tMUK
                    (viewToObjectsToStyles,
                    view,oldToNew,null);
            }
        }

        private sealed class tt
        {
            public RMZ fgy;
            public bool deleting;

            internal global::MelsaVanLib.Edits.CommandEditBase fgz(Quaratia.DocumentModel.Objects.VectorShape s)
            {
                // When deleting is true the edit uses RetainAnn.Forward, otherwise
                // RetainAnn.Reverse.
                return this.fgy.uMYm(
                    Wgh.zgc.WTqS<Quaratia.DocumentModel.Objects.VectorShape>(s),
                    s.X0TH(),
                    this.deleting ? Quaratia.DocumentModel.RetainAnn.Forward : Quaratia.DocumentModel.RetainAnn.Reverse);
            }
        }

        private sealed class tu
        {
            public bool isHorizontal;

            /// <summary>
            /// Builds a flip edit for one shape; isHorizontal is passed through unchanged to
            /// DoFlipEdit.
            /// </summary>
            internal global::MelsaVanLib.Edits.CommandEditBase fha(
            Quaratia.DocumentModel.Objects.VectorShape vector) =>
            Quaratia.DocumentModel.
            Objects
            .VectorShapeEdit.DoFlipEdit
            (vector ,this .isHorizontal );
        }

        private sealed class tv
        {
            public hF7.SameContainerObjectList newSelection;
            public Quaratia.DocumentModel.Objects.Layer layer;
            public YgM.igb<YJv.oJ2, bool> fhb;

            internal bool fhc(YJv.oJ2 obj)
            {

                // A null object returns false before HasSameContainer is called.
                return obj != null ? this.newSelection.HasSameContainer(obj) : false;
            }

            internal YJv.oJ2 fhd(YJv.oJ2 obj)
            {
                return obj.R0M0(this.layer);
            }

            internal YJv.oJ2 fhe(YJv.oJ2 obj)
            {
                // CommonLayer is worked out again on every call, so it follows the current
                // contents of newSelection.
                return obj.R0M0(LJz.DiagramObjectExtensions.CommonLayer(this.newSelection));
            }
        }

        private sealed class tw
        {
            public YJW.mJD ann;

            /// <summary>
            /// True when the value that ann.TTXJ returns for key is not empty by
            /// StringExtensions.IsNotEmpty.
            /// </summary>
            internal bool fhf(string key) =>
            global::MelsaVan.StringExtensions.IsNotEmpty
            (this.ann.TTXJ(key));
        }

        private sealed class tx
        {
            public ArrayList depMasterGuids;

            internal bool fhg(vzf.wzO info)
            {
                // ArrayList.Contains scans the list in order and compares each item with Equals.
                return this.depMasterGuids.Contains(info.PackageId);
            }
        }

        private sealed class ty
        {
            public RMZ fhi;
            public xFg.gFU master;
            public Quaratia.DocumentModel.Objects.ReferenceDiagramObject rdo;

            internal void fhj(Jm8.Pma view)
            {
                this.fhi.SMYx(this.rdo,
                this.master, view);
            }
        }

        private sealed class tz
        {
            public Quaratia.DocumentModel.Objects.DynamicPanel activePanel;
            public Quaratia.DocumentModel.Objects.Layer currentLayer;
            public YgM.igb<YJv.oJ2, bool> fhk;

            /// <summary>
            /// Checks run in this order: the object must allow snapping, must pass m0yf, and must
            /// not be the active panel when that panel fits to its content. With no current layer,
            /// every object that gets this far is accepted; otherwise only the current layer is
            /// rejected.
            /// </summary>
            internal bool fhm(YJv.oJ2 obj)
            {
                if (!obj.SnapToThis)
                    return false;
                if (!obj.m0yf())
                    return false;
                if (this.activePanel != null
                    && this.activePanel.FitToContent
                    && obj == this.activePanel)
                    return false;
                if (this.currentLayer == null)
                    return true;
                return obj != this.currentLayer;
            }
        }

        private sealed class ua
        {
            public yFn.SFf page;

            internal void fhn()
            {
                // Calls s0xj with only the fourth flag set to true.
                this.page.s0xj(false, false, false, true);
            }
        }

        private sealed class ub
        {
            public bool val;

            internal void fho(YJv.oJ2 obj)
            {
                // Gives every object it is called on the same captured value.
                obj.w0s2 = val;
            }
        }

        /// <summary>
        /// Holds a saved copy of a source sheet's styles and per-object style ids, which fhq writes
        /// back.
        /// </summary>
        private sealed class uc
        {
            public nxde.UxdK targetSheet;
            public nxde.UxdK sourceSheet;
            public HxxX.lxxp originalDefaultStyle;
            public List<HxxX.lxxp> originalCustomStyles;
            public Dictionary<Guid, Guid> originalIdToDuplicate;
            public Dictionary<YJv.oJ2, Guid> dict;
            public IEnumerable<Quaratia.DocumentModel.Objects.Repeater> repeaters;

            /// <summary>
            /// Uses the target sheet's style with the same Id, and falls back to the given style
            /// when GetStyle returns null.
            /// </summary>
            internal HxxX.lxxp fhp(HxxX.lxxp style) =>
                this.targetSheet.GetStyle(style.Id) ?? style;

            internal void fhq()
            {
                this.sourceSheet.DefaultStyle = originalDefaultStyle;
                this.sourceSheet.Styles = originalCustomStyles;
                this.sourceSheet.DuplicateStyleIds = originalIdToDuplicate;

                // Puts back each object's saved style id after the sheet-level values have been
                // restored.
                foreach (KeyValuePair<YJv.oJ2, Guid> keyValuePair in this.dict)
                {
                    keyValuePair.Key.MyStyle.qmBp().Value = keyValuePair.Value;
                }

                // The cached styles are cleared only after all the values above are back in place,
                // and the repeater caches are cleared after that.
                this.sourceSheet.ClearCachedStyles();

                foreach (Quaratia.DocumentModel.Objects.Repeater repeater in this.repeaters)
                {
                    repeater.ClearEvalCacheAllKeys();
                }
            }
        }

        private sealed class ue
        {
            public Quaratia.Constants.AxKeys key;

            internal bool fhs(
            MelsaVan.Commands.Shortcuts.CommandShortcut shortcut) =>

            shortcut .aW9e ()
            == key;
        }

        private sealed partial class uf : IEnumerable<gxqi.Qxqy>, IEnumerable, IEnumerator<gxqi.Qxqy>, IEnumerator, IDisposable
        {
            private int fht;
            private gxqi.Qxqy fhu;
            private int fhv;
            private gxqi.Qxqy targetRect;
            public gxqi.Qxqy fhw;
            private gxqi.Qxqy baseRect;
            public gxqi.Qxqy fhx;

            [DebuggerHidden]
            public uf(int a)
            {
                // Stores the constructor argument in fht and the id of the creating thread in fhv.
                this.fht = a;
                this.fhv = Environment.CurrentManagedThreadId;
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
            }

        }
    }
}
