/*
 * Merges parts of a design document three ways: changes from source, measured against original as
 * the baseline, are applied into target. Methods that take a jt6 change record compare a source
 * collection with the original one through IsModified, record the result on that record, and, when
 * the flag they read back is set, replace target's collection with copies of source's made through
 * KngJ(target, ...). The other methods merge element by element through hqn5, given the three
 * collections, a key selector and an equality function. vqne merges ruler guides by hand and
 * reports any change by calling PgT1(true) on the merge object. The style-sheet methods end by
 * calling VnOx on all three documents.
 */
using System;
using System.Collections.Generic;
#pragma warning disable 1591

namespace gD8
{
    public partial class eDa : global::fryx.hryb, global::System.IDisposable
    {
        public partial class tFx
        {
            /// <summary>
            /// Walks source's regular guides to add or update them in target, then walks original's
            /// guides to remove from target those that source no longer has; merge is only touched
            /// through PgT1(true), and only when target actually changes.
            /// </summary>
            static void vqne(Object merge, Object target, Object original, Object source)
            {
                // All three documents must be CRD.DesignDocument, or these casts throw
                // InvalidCastException.
                FIZ.BIB originalGuides = ((CRD.DesignDocument)original).DocumentReference;
                FIZ.BIB sourceGuides = ((CRD.DesignDocument)source).DocumentReference;
                FIZ.BIB targetGuides = ((CRD.DesignDocument)target).DocumentReference;

                System.Collections.Generic.List<RulerGuides.RulerGuideInfo> addedGuides =
                    new System.Collections.Generic.List<RulerGuides.RulerGuideInfo>();

                //update guidelines
                foreach (RulerGuides.RulerGuide guide in AIP.HorizontalVerticalGuidesCollectionExtension.Regular(sourceGuides.vgyC()))
                {
                    // Target has no guide with this id, so it is either new in source or was
                    // deleted in target.
                    if (!targetGuides.wgyv(guide.RulerGuideId))
                    {
                        // The view set is looked up in source, while the viewport is resolved in
                        // target from the same view set id and view id, so the added guide is
                        // bound to target's own viewport.
                        olb.ElV viewSet = ((mryS.bryn)source).CnOS(
                                    guide.AdaptiveViewSetId);
                        dln.ulx viewport =
                                    ((mryS.bryn)target).xnOJ(
                                    guide.AdaptiveViewSetId,
                                    guide.ViewId,
                                    null);

                        // Neither original nor target has the guide, so it was added in source and
                        // is queued for adding.
                        if (!originalGuides.wgyv(guide.RulerGuideId))
                        {
                            addedGuides.Add(new RulerGuides.RulerGuideInfo(
                                    guide.RulerGuideId,
                                    viewSet,
                                    viewport,
                                    guide.Orientation,
                                    guide.Value,
                                    guide.Locked, true));
                        }
                        else
                        {
                            // Target deleted a guide that original and source still hold; it is
                            // brought back only if source changed its value, so a guide left
                            // unchanged in source stays deleted.
                            RulerGuides.RulerGuide originalGuide = originalGuides.JgyX(guide.RulerGuideId);
                            if (guide.Value != originalGuide.Value)
                            {
                                addedGuides.Add(new RulerGuides.RulerGuideInfo(
                                    guide.RulerGuideId,
                                    viewSet,
                                    viewport,
                                    guide.Orientation,
                                    guide.Value,
                                    guide.Locked, true));
                            }
                        }
                    }
                    else
                    {
                        // Present in target but not original means both sides have it without a
                        // baseline, and target's copy is kept as is.
                        if (!originalGuides.wgyv(guide.RulerGuideId))
                            continue;

                        RulerGuides.RulerGuide originalGuide = originalGuides.JgyX(guide.RulerGuideId);
                        if (guide.Value != originalGuide.Value)
                        {
                            // A source change wins over target even when target also changed it:
                            // original 10, source 20, target 15 ends with target at 20.
                            targetGuides.JgyX(guide.RulerGuideId).Value = guide.Value;
                            ((global::Otu.jt6)merge).PgT1(true);
                        }
                    }
                }
                // Guides are added as one batch after the loop rather than while target's guides
                // are being looked up.
                if (addedGuides.Count > 0)
                {
                    targetGuides.YgyM(addedGuides);
                    ((global::Otu.jt6)merge).PgT1(true);
                }

                //remove guidelines
                System.Collections.Generic.List<RulerGuides.RulerGuide> removedGuides =
                    new System.Collections.Generic.List<RulerGuides.RulerGuide>();

                // Original guides that the DgyP filter rejects are considered for removal.
                foreach (RulerGuides.RulerGuide guide in FHt.jHD.n2EQ<RulerGuides.RulerGuide>(originalGuides.vgyC(),
                    new kHp.VHP<RulerGuides.RulerGuide, bool>(originalGuides.DgyP)))
                {
                    // A guide still present in source was not deleted there and must not be
                    // removed.
                    if (sourceGuides.wgyv(guide.RulerGuideId))
                        continue;

                    // A guide already gone from target has nothing left to remove.
                    if (!targetGuides.wgyv(guide.RulerGuideId))
                        continue;

                    // The instance taken from target, not original's, is queued so that LgyV
                    // receives objects belonging to target.
                    removedGuides.Add(targetGuides.JgyX(guide.RulerGuideId));
                }

                if (removedGuides.Count > 0)
                {
                    targetGuides.LgyV(removedGuides);
                    ((global::Otu.jt6)merge).PgT1(true);
                }
            }

            /// <summary>
            /// Whole-collection merge of adaptive view sets: any difference between source and
            /// original replaces target's list with copies of source's.
            /// </summary>
            void iqn1(global::Otu.jt6 changes, mryS.bryn source, mryS.bryn original, mryS.bryn target)
            {
                // IsModified is order-sensitive, so a mere reordering of view sets in source also
                // counts as a change.
                changes.WgTR(IsModified<olb.ElV>(FHt.jHD.c2ed<olb.ElV>(source.AdaptiveViewSets),
                            FHt.jHD.c2ed<olb.ElV>(original.AdaptiveViewSets),
                            olb.ElV.tYbe));
                if (changes.RgTl())
                {
                    // Each view set is copied through KngJ(target, false) so the new list holds
                    // objects built for target rather than source's instances.
                    target.AdaptiveViewSets = FHt.jHD.Select<olb.ElV, olb.ElV>(
                                source.AdaptiveViewSets,
                                viewSet => (olb.ElV)viewSet.KngJ(target, false));
                }
            }


            /// <summary>
            /// Element-wise alternative to iqn1: view sets are matched across the three documents
            /// by their Guid from GetId and compared with tYbe.
            /// </summary>
            void fqnu(mryS.bryn source, mryS.bryn target, mryS.bryn original)
            {
                target.AdaptiveViewSets = hqn5<olb.ElV, System.Guid>(
                            FHt.jHD.c2ed<olb.ElV>(source.AdaptiveViewSets),
                            FHt.jHD.c2ed<olb.ElV>(target.AdaptiveViewSets),
                            FHt.jHD.c2ed<olb.ElV>(original.AdaptiveViewSets),
                            target,
                            viewSet => viewSet.GetId(),
                            olb.ElV.tYbe);
            }


            void Vqnl(global::Otu.jt6 changes, mryS.bryn source, mryS.bryn original, mryS.bryn target)
            {
                // The first flag is decided from the unJ4 lists; it is then read back through HgT5
                // to decide whether the default style and JnJm are copied.
                changes.JgTy(IsModified<Err8.rrra>(FHt.jHD.c2ed<Err8.rrra>(source.StyleSheet.unJ4()),
                    FHt.jHD.c2ed<Err8.rrra>(original.StyleSheet.unJ4()), Err8.rrra.Dncr));
                if (changes.HgT5())
                {
                    target.StyleSheet.DefaultStyle = (Err8.rrra)source.StyleSheet.DefaultStyle.KngJ(target, false);
                    target.StyleSheet.JnJm = FHt.jHD.c2ed<Err8.rrra>(FHt.jHD.Select<Err8.rrra, Err8.rrra>(
                        source.StyleSheet.JnJm, style => (Err8.rrra)style.KngJ(target, false)));
                }

                // vnJU is compared separately, and a difference there also raises the flag through
                // JgTy(true) after the copy.
                if (IsModified<Err8.rrra>(FHt.jHD.c2ed<Err8.rrra>(source.StyleSheet.vnJU),
                    FHt.jHD.c2ed<Err8.rrra>(original.StyleSheet.vnJU), Err8.rrra.Dncr))
                {
                    target.StyleSheet.vnJU = FHt.jHD.c2ed<Err8.rrra>(FHt.jHD.Select<Err8.rrra, Err8.rrra>(
                        source.StyleSheet.vnJU, style => (Err8.rrra)style.KngJ(target, false)));
                    changes.JgTy(true);
                }
                // wnJQ is assigned from source whether or not anything above was flagged.
                target.StyleSheet.wnJQ = source.StyleSheet.wnJQ;

                // Page styles follow the same two steps as the styles above, with the flag set
                // through hgTd and read through JgT4.
                changes.hgTd(IsModified<errH.zrrU>(FHt.jHD.c2ed<errH.zrrU>(source.PageStyleSheet.unJ4()),
                    FHt.jHD.c2ed<errH.zrrU>(original.PageStyleSheet.unJ4()), errH.zrrU.An1r));

                if (changes.JgT4())
                {
                    target.PageStyleSheet.DefaultStyle = (errH.zrrU)source.PageStyleSheet.DefaultStyle.KngJ(target, false);
                    target.PageStyleSheet.JnJm = FHt.jHD.c2ed<errH.zrrU>(FHt.jHD.Select<errH.zrrU, errH.zrrU>(
                        source.PageStyleSheet.JnJm, style => (errH.zrrU)style.KngJ(target, false)));
                }

                if (IsModified<errH.zrrU>(FHt.jHD.c2ed<errH.zrrU>(source.PageStyleSheet.vnJU),
                    FHt.jHD.c2ed<errH.zrrU>(original.PageStyleSheet.vnJU), errH.zrrU.An1r))
                {
                    target.PageStyleSheet.vnJU = FHt.jHD.c2ed<errH.zrrU>(FHt.jHD.Select<errH.zrrU, errH.zrrU>(
                        source.PageStyleSheet.vnJU, style => (errH.zrrU)style.KngJ(target, false)));
                    changes.hgTd(true);
                }
                target.PageStyleSheet.wnJQ = source.PageStyleSheet.wnJQ;

                // VnOx runs on all three documents after their style sheets have been read or
                // rewritten.
                source.VnOx();
                original.VnOx();
                target.VnOx();
            }

            /// <summary>
            /// Element-wise merge of both style sheets: default styles are taken from source only
            /// when source changed them, and the JnJm and vnJU lists are merged by Guid through
            /// hqn5.
            /// </summary>
            void JqnR(CRD.DesignDocument source, CRD.DesignDocument target, CRD.DesignDocument original)
            {
                // Target's default style is left alone unless source's differs from original's by
                // Dncr; a source change then overrides any target change.
                if (!Err8.rrra.Dncr(source.StyleSheet.DefaultStyle,
                      original.StyleSheet.DefaultStyle))
                {
                    target.StyleSheet.DefaultStyle = (Err8.rrra)source.StyleSheet.DefaultStyle.KngJ(target, false);
                }

                target.StyleSheet.JnJm = hqn5<Err8.rrra, System.Guid>(
                            source.StyleSheet.JnJm,
                            target.StyleSheet.JnJm,
                            original.StyleSheet.JnJm,
                            target,
                            style => style.GetId(),
                            Err8.rrra.Dncr);
                target.StyleSheet.vnJU = hqn5<Err8.rrra, System.Guid>(
                            source.StyleSheet.vnJU,
                            target.StyleSheet.vnJU,
                            original.StyleSheet.vnJU,
                            target,
                            style => style.GetId(),
                            Err8.rrra.Dncr);
                // Removes from the merged vnJU every style whose Id also appears in unJ4, so no Id
                // is kept in both places; the outer loop walks c2ed's result while removals go to
                // vnJU itself.
                foreach (var style in FHt.jHD.c2ed<Err8.rrra>(target.StyleSheet.vnJU))
                {
                    foreach (var other in target.StyleSheet.unJ4())
                    {
                        if (other.Id != style.Id)
                            continue;

                        target.StyleSheet.vnJU.Remove(style);
                    }
                }
                // Per key, source's wnJQ value overwrites target's; keys only target has are kept,
                // unlike Vqnl, which replaces the whole collection.
                foreach (var pair in source.StyleSheet.wnJQ)
                {
                    target.StyleSheet.wnJQ[pair.Key] = pair.Value;
                }

                // Page styles repeat the same default-style rule, list merges and Id cleanup with
                // zrrU and An1r.
                if (!errH.zrrU.An1r(source.PageStyleSheet.DefaultStyle,
                    original.PageStyleSheet.DefaultStyle))
                {
                    target.PageStyleSheet.DefaultStyle = (errH.zrrU)source.PageStyleSheet.DefaultStyle.KngJ(target, false);
                }

                target.PageStyleSheet.JnJm = hqn5<errH.zrrU, System.Guid>(
                            source.PageStyleSheet.JnJm,
                            target.PageStyleSheet.JnJm,
                            original.PageStyleSheet.JnJm,
                            target,
                            style => style.GetId(),
                            errH.zrrU.An1r);
                target.PageStyleSheet.vnJU = hqn5<errH.zrrU, System.Guid>(
                            source.PageStyleSheet.vnJU,
                            target.PageStyleSheet.vnJU,
                            original.PageStyleSheet.vnJU,
                            target,
                            style => style.GetId(),
                            errH.zrrU.An1r);
                foreach (var style in FHt.jHD.c2ed<errH.zrrU>(target.PageStyleSheet.vnJU))
                {
                    foreach (var other in target.PageStyleSheet.unJ4())
                    {
                        if (other.Id != style.Id)
                            continue;

                        target.PageStyleSheet.vnJU.Remove(style);
                    }
                }
                foreach (var pair in source.PageStyleSheet.wnJQ)
                {
                    target.PageStyleSheet.wnJQ[pair.Key] = pair.Value;
                }

                source.VnOx();
                target.VnOx();
                original.VnOx();
            }

            /// <summary>
            /// The annotation field sets count as modified when either their items from BnA0 or
            /// their data entries from Dn6r().Xn6b() differ from original, in count, order or
            /// content.
            /// </summary>
            void Cqni(global::Otu.jt6 changes, mryS.bryn source, mryS.bryn original, mryS.bryn target)
            {
                changes.FgT6(IsModified<hrN1.hrNc>(source.DiagramObjectAnnotationFieldSet.BnA0(),
                        original.DiagramObjectAnnotationFieldSet.BnA0(), hrNL.erNt.YnAM)
                    || IsModified<DocumentDataItems.DocumentDataEntry>(source.DiagramObjectAnnotationFieldSet.Dn6r().Xn6b(),
                        original.DiagramObjectAnnotationFieldSet.Dn6r().Xn6b(), hrNL.erNt.NnAa));
                if (changes.qgTA())
                {
                    // The whole field set is replaced by one KngJ copy of source's, not merged
                    // item by item.
                    target.DiagramObjectAnnotationFieldSet = (hrNL.erNt)source.DiagramObjectAnnotationFieldSet.KngJ(target, false);
                }

                changes.KgT9(IsModified<hrN1.hrNc>(source.PageFragmentAnnotationFieldSet.BnA0(),
                        original.PageFragmentAnnotationFieldSet.BnA0(), hrNL.erNt.YnAM)
                    || IsModified<DocumentDataItems.DocumentDataEntry>(source.PageFragmentAnnotationFieldSet.Dn6r().Xn6b(),
                        original.PageFragmentAnnotationFieldSet.Dn6r().Xn6b(), hrNL.erNt.NnAa));
                if (changes.LgTx())
                {
                    target.PageFragmentAnnotationFieldSet = (hrNL.erNt)source.PageFragmentAnnotationFieldSet.KngJ(target, false);
                }
            }

            /// <summary>
            /// Merges annotation field entries and diagram object items by Guid, then keeps one
            /// element per ItemId in what is written to target.
            /// </summary>
            void Hqn3(CRD.DesignDocument source, CRD.DesignDocument target, CRD.DesignDocument original)
            {
                // The merged page fragment entries are only held here; target is not updated until
                // rn6N below.
                System.Collections.Generic.List<DocumentDataItems.DocumentDataEntry> mergedFields = hqn5<DocumentDataItems.DocumentDataEntry, System.Guid>(
                            source.PageFragmentAnnotationFieldSet.Dn6r().Xn6b(),
                            target.PageFragmentAnnotationFieldSet.Dn6r().Xn6b(),
                            original.PageFragmentAnnotationFieldSet.Dn6r().Xn6b(),
                            target,
                            field => field.GetId(),
                            hrNL.erNt.NnAa);

                // HashSet.Add returns false for an ItemId already seen, so the predicate passed to
                // G2Em is true only for the first element with each ItemId; entries with ids a, b,
                // a yield a, b.
                System.Collections.Generic.HashSet<string> hash = new System.Collections.Generic.HashSet<string>();
                target.PageFragmentAnnotationFieldSet.Dn6r().rn6N(new System.Collections.Generic.List<DocumentDataItems.DocumentDataEntry>(
                    FHt.jHD.G2Em<DocumentDataItems.DocumentDataEntry>(mergedFields, field => hash.Add(field.ItemId))));

                mergedFields = hqn5<DocumentDataItems.DocumentDataEntry, System.Guid>(
                            source.DiagramObjectAnnotationFieldSet.Dn6r().Xn6b(),
                            target.DiagramObjectAnnotationFieldSet.Dn6r().Xn6b(),
                            original.DiagramObjectAnnotationFieldSet.Dn6r().Xn6b(),
                            target,
                            field => field.GetId(),
                            hrNL.erNt.NnAa);
                // The set is cleared before each list so ItemIds from one list do not suppress
                // elements of the next.
                hash.Clear();
                target.DiagramObjectAnnotationFieldSet.Dn6r().rn6N(new System.Collections.Generic.List<DocumentDataItems.DocumentDataEntry>(
                    FHt.jHD.G2Em<DocumentDataItems.DocumentDataEntry>(mergedFields, field => hash.Add(field.ItemId))));

                // Diagram object items come from BnA0 and are written back through WnAC after the
                // same ItemId filtering.
                System.Collections.Generic.List<hrN1.hrNc> mergedItems = hqn5<hrN1.hrNc, System.Guid>(
                            source.DiagramObjectAnnotationFieldSet.BnA0(),
                            target.DiagramObjectAnnotationFieldSet.BnA0(),
                            original.DiagramObjectAnnotationFieldSet.BnA0(),
                            target,
                            item => item.GetId(),
                            hrNL.erNt.YnAM);
                hash.Clear();
                target.DiagramObjectAnnotationFieldSet.WnAC(FHt.jHD.c2ed<hrN1.hrNc>(
                    FHt.jHD.G2Em<hrN1.hrNc>(mergedItems, item => hash.Add(item.ItemId))));
            }

            /// <summary>
            /// Global variables are merged keyed by their name, not by a Guid.
            /// </summary>
            void XqnF(CRD.DesignDocument source, CRD.DesignDocument target, CRD.DesignDocument original)
            {
                // Because Name is the key, a variable whose Name matches across source, target and
                // original is merged as the same variable.
                target.GlobalVariableSet.fY0C(hqn5<ql6.llH, string>(
                                            FHt.jHD.c2ed<ql6.llH>(source.GlobalVariableSet.VY00()),
                                            FHt.jHD.c2ed<ql6.llH>(target.GlobalVariableSet.VY00()),
                                            FHt.jHD.c2ed<ql6.llH>(original.GlobalVariableSet.VY00()),
                                            target,
                                            variable => variable.Name,
                                            glq.ylu.tY0M));
            }

            /// <summary>
            /// Replaces target's global variables with copies of source's when the variable lists
            /// of source and original differ.
            /// </summary>
            void yqnS(global::Otu.jt6 changes, mryS.bryn source, mryS.bryn original, mryS.bryn target)
            {
                changes.dgTF(IsModified<ql6.llH>(FHt.jHD.c2ed<ql6.llH>(
                        source.GlobalVariableSet.VY00()),
                        FHt.jHD.c2ed<ql6.llH>(original.GlobalVariableSet.VY00()),
                        glq.ylu.tY0M));

                if (changes.JgT3())
                {
                    // Copies are made through the single-argument KngJ(target), unlike the
                    // two-argument calls used for styles and view sets.
                    target.GlobalVariableSet.fY0C(FHt.jHD.Select<ql6.llH, ql6.llH>(
                                                source.GlobalVariableSet.VY00(),
                                                variable => (ql6.llH)variable.KngJ(target)
                                            ));
                }
            }

            /// <summary>
            /// Compares two lists position by position: a different count or any pair that isSame
            /// rejects counts as modified.
            /// </summary>
            bool IsModified<T>(System.Collections.Generic.List<T> list1,
                               System.Collections.Generic.List<T> list2,
                               lHZ.KHm<T, T, bool> isSame)
            {
                // Count is checked first so the loop below can index both lists up to list1.Count
                // without running past list2; null lists throw here.
                if (list1.Count != list2.Count)
                    return true;

                for (int i = 0; i < list1.Count; i++)
                {
                    // For [a, b] against [b, a], isSame(a, b) is tried first, so a reordering
                    // counts as a change whenever those elements differ.
                    if (!isSame(list1[i], list2[i]))
                        return true;
                }
                // Two empty lists, or lists whose every pair matches, are unmodified.
                return false;
            }
        }
    }
}
