/*
 * Drives a style-editing dialog for the current selection. The static entry point builds the
 * dialog around a host object and an optional starting style, runs it and returns its result. The
 * overridden hooks supply the style sheet and the current object's style. They count how many
 * affected objects use the selected style to decide whether live refresh may run, and push edits
 * through a shared style cache. They reapply the dialog's value to the styled selection, and in
 * FFEP clear those assignments. The edited style is seeded from a merge of the selected objects'
 * styles, with override flags gathered along their style chain.
 */
namespace ETY
{
    using FTt;
    using doC;
    using Err8;
    using SoF;
    using System;
    using System.Collections.Generic;
    using trea;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Constants;
    using FRF;
    using errR;
    using Xre0;
    using qreK;
    using vrr2;
    using Jrkg;
    using CiA;
    using mrrd;
    using mRL;
    using DrxM;

    public partial class XTi : fTI<rrra>
    {
        /// <summary>
        /// Objects refreshed from styleCache on each live update in aFE0; KFEe flattens and counts
        /// this same list.
        /// </summary>
        readonly List<sR1> affectedObjects;
        /// <summary>
        /// Text rects whose PreviewRect was changed for preview; Dispose puts each back to
        /// prxs.tc7z and drops the list, so a second Dispose skips the loop.
        /// </summary>
        List<TextRectObject> previewTextRects;
        /// <summary>
        /// Set in KFEe; while false, aFE0 returns at once, so edits reach objects only through
        /// rFEO.
        /// </summary>
        bool canUpdateLive;
        /// <summary>
        /// Shared between KFEe, which loads it from S7aI(), and aFE0, which hands it to every
        /// affected object.
        /// </summary>
        readonly brr3 styleCache;

        public override void Dispose()
        {
            if (this.previewTextRects != null)
            {
                foreach (var text in this.previewTextRects)
                {
                    text.PreviewRect = prxs.tc7z;
                }
                this.previewTextRects = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// The cast to coO means an argument of another type throws InvalidCastException before any
        /// dialog exists; the using block disposes the dialog even if U7Me throws, and its result
        /// is returned unchanged.
        /// </summary>
        public static rrra Y7Mr(object a, rrra b = null)
        {
            rrra result;
            using (XTi dialog = new XTi((coO) a, b))
            {
                result = dialog.U7Me();
            }
            return result;
        }

        protected override jreB<rrra> LFEM()
        {
            return Client.bF35().StyleSheet;
        }

        /// <summary>
        /// Yields null unless Client.LFYl() is an sR1; otherwise that object's own xgON() result.
        /// </summary>
        protected override rrra pFEF()
        {
            if (!(Client.LFYl() is sR1 current))
            {
                return null;
            }
            return current.xgON();
        }

        /// <summary>
        /// Passes each style from t7MW() to zreQ.VnyZ with a null second argument, one call per
        /// style.
        /// </summary>
        protected override void rFEh()
        {
            foreach (var style in this.t7MW())
            {
                zreQ.VnyZ(style, null);
            }
        }

        protected override void KFEe()
        {
            // Counts, among the flattened affected objects, those for which Hgjz reports use of
            // the style from S7aI().
            int count = FHt.jHD.Count<sR1>(CRj.LogicExtensions.Flattened(this.affectedObjects, false, true, true, true, false, false, null),
                new Predicate<sR1>(this.UsesSelectedStyle));
            // Live refresh is capped at 25 matching objects: 25 allows it, 26 turns it off for
            // this pass.
            this.canUpdateLive = (count <= 25);
            // Scales by five per matching object, so 30 objects give 150; NTf scales its header
            // the same way.
            this.v7MM().B7pj(count * 5);
            this.styleCache.vnub(this.S7aI());
        }

        /// <summary>
        /// Commits only when Client.l2OV() exists; the work runs inside the scope returned by
        /// Editor?.xGV4(true), and a null Editor gives a null resource, which using accepts.
        /// </summary>
        protected override void rFEO()
        {
            if (Client.l2OV() != null)
            {
                using (Editor?.xGV4(true))
                {
                    Client.l2OV().UgRV(true, null);
                    // Reassigns c7aG() to each styled object only while D7aj() holds; otherwise
                    // the objects keep what UgRV left.
                    if (this.D7aj())
                    {
                        foreach (sR1 r in this.GetStyledSelection())
                        {
                            r.eg7g(this.c7aG());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each affected object rebuilds from styleCache, then the static ALREADY_SEEN_TO_UPDATE
        /// set is emptied so the next refresh starts with nothing marked seen.
        /// </summary>
        protected override void aFE0()
        {
            if (!this.canUpdateLive)
            {
                return;
            }
            if (Client.l2OV() != null)
            {
                foreach (var r in this.affectedObjects)
                {
                    r.UpdateForCache(this.styleCache);
                }
                ReferenceDiagramObject.ALREADY_SEEN_TO_UPDATE.Clear();
                // Same reassignment as in rFEO, but without the xGV4 scope or the UgRV call.
                if (this.D7aj())
                {
                    foreach (var r in this.GetStyledSelection())
                    {
                        r.eg7g(this.c7aG());
                    }
                }
            }
        }

        protected override void FFEP()
        {
            // Turns a False value on dncv and lncB into IGNORE before the base call, so neither is
            // kept as an explicit false.
            if (yig.False(this.K7MZ().dncv().Value))
            {
                this.K7MZ().dncv().Value = BoolOverride.IGNORE;
            }
            if (yig.False(this.K7MZ().lncB().Value))
            {
                this.K7MZ().lncB().Value = BoolOverride.IGNORE;
            }
            // Clears the per-object assignment with eg7g(null), undoing what rFEO and aFE0 set.
            if (this.D7aj())
            {
                foreach (var r in this.GetStyledSelection())
                {
                    r.eg7g(null);
                }
            }
            // X2tV runs only when SFY9 returns a non-null NRt; ReferenceEquals bypasses any
            // overloaded equality on NRt.
            NRt nrt = Client.SFY9();
            if (!object.ReferenceEquals(null, nrt))
            {
                nrt.X2tV(null);
            }
            base.FFEP();
        }

        /// <summary>
        /// Keeps only selected objects whose capabilities pass lrkS.StyleName; Editor.Selection is
        /// read on every call, so callers see the selection as it is at that moment.
        /// </summary>
        IEnumerable<sR1> GetStyledSelection()
        {
            return FHt.jHD.G2Em<sR1>(Editor.Selection, delegate(sR1 obj)
            {
                return lrkS.StyleName(obj.Capabilities);
            });
        }

        /// <summary>
        /// The chain comes from one representative object: the first styled object, except that a
        /// Table is represented by its first cell and a tree root by its first child node.
        /// </summary>
        jrri<rrra> GetSelectedStyleChain()
        {
            List<sR1> objects = FHt.jHD.c2ed<sR1>(this.GetStyledSelection());
            // Returns null when g21B holds for the list.
            if (FHt.jHD.g21B<sR1>(objects))
            {
                return null;
            }
            sR1 first = FHt.jHD.First<sR1>(objects);
            Table table = first as Table;
            if (table != null)
            {
                first = FHt.jHD.First<TableCell>(table.AllTableCells);
            }
            else
            {
                TreeNodeObject treeNodeObject = first as TreeNodeObject;
                if (treeNodeObject != null && treeNodeObject.IsTreeRoot)
                {
                    first = FHt.jHD.First<TreeNodeObject>(treeNodeObject.ChildNodes);
                }
            }
            return first.GetStyleChain();
        }

        protected override bool sFET()
        {
            return FHt.jHD.F2en<sR1>(this.GetStyledSelection());
        }

        protected override void iFEn()
        {
            List<sR1> objects = FHt.jHD.c2ed<sR1>(this.GetStyledSelection());
            if (FHt.jHD.g21B<sR1>(objects))
            {
                return;
            }
            // Merges the selected objects' styles into one, then clears Overrides so override
            // flags are rebuilt from the chain walk below.
            var mergedStyle = CRj.LogicExtensions.CombinedStyle(objects, fraD.xraI.qESJ(133206), null);
            mergedStyle.Overrides = false;
            // Walks the chain through T21d and b2ev with argument 2; for each level, a property
            // overridden there or in its direct BaseStyle becomes overridden in the merge. Flags
            // are only set here, never cleared, so once any level overrides a property it stays
            // overridden.
            foreach (rrra style in FHt.jHD.b2ev<rrra>(FHt.jHD.T21d<rrra>(this.GetSelectedStyleChain()), 2))
            {
                rrra baseStyle = (rrra) style.BaseStyle;
                foreach (PropertyValue pname in Gryj.sryw.lnYR(mergedStyle.Props, zreQ.ynyD()))
                {
                    var overridden = pname.Overridden;
                    bool flag;
                    if (wrrC.Overridden(style[pname.Name]))
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = (baseStyle != null && wrrC.Overridden(baseStyle[pname.Name]));
                    }
                    pname.Overridden = (overridden || flag);
                }
                // dncv and lncB are reset after every level, so the chain walk never leaves them
                // overridden.
                mergedStyle.dncv().Overridden = false;
                mergedStyle.lncB().Overridden = false;
                // When neither the style nor its base style passes Typeface.xnPG(false), this
                // level leaves the typeface-related flags below untouched.
                if (!style.Typeface.xnPG(false) &&
                    (baseStyle == null || !baseStyle.Typeface.xnPG(false)))
                {
                    continue;
                }
                mergedStyle.kncW().Overridden = true;
                mergedStyle.kncW().Overridden = true;
                mergedStyle.NncM().Overridden = true;
                mergedStyle.hncH().Overridden = true;
            }
            // Properties still marked indeterminate lose both the indeterminate and the overridden
            // flag before the merge is applied.
            foreach (PropertyValue qreN in Gryj.sryw.Indeterminate(mergedStyle.Props))
            {
                qreN.Indeterminate = false;
                qreN.Overridden = false;
            }
            // Prop-changed notifications are held back while the dialog style is replaced, from
            // YnnL() instead of Props when d7a2() holds; b7DW and VnyZ also run inside the
            // suspended scope.
            using (base.Style.SuspendPropChanged())
            {
                base.Style.Onnu(this.d7a2() ? mergedStyle.YnnL() : mergedStyle.Props, false, false);
                this.v7MM().b7DW();
                zreQ.VnyZ(base.Style, null);
            }
        }

        /// <summary>
        /// Predicate for KFEe's count: true when Hgjz reports that the object uses the style from
        /// S7aI().
        /// </summary>
        private bool UsesSelectedStyle(sR1 a)
        {
            return a.Hgjz(this.S7aI());
        }
    }
}
