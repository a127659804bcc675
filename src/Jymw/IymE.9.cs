/*
 * Brings parts of a source document into a target document, using an original document as the
 * common base, for adaptive view sets, style sheets and page style sheets, the two annotation
 * field sets and ruler guides. The copy methods compare source with original, store the result as
 * a flag on the changes object, read that flag back, and only then replace the target's part with
 * source items rebuilt against the target. The merge methods hand source, target and original
 * lists to MergeThreeWay, keyed by a Guid and compared with a per-type equality delegate. Both
 * style sheet methods end by calling cODn on all three documents.
 */
using System;
using System.Collections.Generic;

namespace Jymw
{

    public partial class IymE : BODs.jODF, IDisposable
    {

        public partial class n10V
        {

            /// <summary>
            /// Source is compared with original, not with the target, and the result goes into
            /// changes through Gynr. The method then reads it back with fynx, so the replacement
            /// depends on what changes reports. When set, the target's list is rebuilt from the
            /// source, item by item, through closure.ixq, which can reach the target through
            /// dDocTemp. When the flag is false the target is left as it is.
            /// </summary>
            private void CopyAdaptiveViewSetsIfModified(Fyv4.byv5 changes, uODH.DOD9 source, uODH.DOD9 original, uODH.DOD9 target)
            {
                changes.Gynr(IsModified<iOnT.AdaptiveViewSet>(eVaz.mVap.lVD1<iOnT.AdaptiveViewSet>(source.AdaptiveViewSets), eVaz.mVap.lVD1<iOnT.AdaptiveViewSet>(original.AdaptiveViewSets), new QVaW.VVav<iOnT.AdaptiveViewSet, iOnT.AdaptiveViewSet, bool
                >(iOnT.AdaptiveViewSet.bOnE)));
                if(!changes.fynx())
                {
                    return;
                }
                aou closure = new aou();
                closure.dDocTemp = target;
                closure.dDocTemp.AdaptiveViewSets = eVaz.mVap.Select<iOnT.AdaptiveViewSet, iOnT.AdaptiveViewSet>(source.AdaptiveViewSets, new LVaf.gVah<iOnT.AdaptiveViewSet, iOnT.AdaptiveViewSet>(closure.ixq
                ));
            }

            /// <summary>
            /// The parameter order is source, target, original, which differs from the copy methods
            /// (changes, source, original, target), so check it when adding calls. The target's
            /// adaptive view sets are replaced by the MergeThreeWay result, with items matched by
            /// the Guid that aod.isd.ivg returns and compared with bOnE.
            /// </summary>
            private void MergeAdaptiveViewSets(uODH.DOD9 source, uODH.DOD9 target, uODH.DOD9 original)
            {
                target.AdaptiveViewSets = MergeThreeWay<iOnT.AdaptiveViewSet, Guid
                >(eVaz.mVap.lVD1<iOnT.AdaptiveViewSet>(source.AdaptiveViewSets), eVaz.mVap.lVD1<iOnT.AdaptiveViewSet>(target.AdaptiveViewSets), eVaz.mVap.lVD1<iOnT.AdaptiveViewSet>(original.AdaptiveViewSets), target, 
                    new LVaf.gVah<iOnT.AdaptiveViewSet, Guid>(aod.isd.ivg), new QVaW.VVav<iOnT.AdaptiveViewSet, iOnT.AdaptiveViewSet, bool
                >(iOnT.AdaptiveViewSet.bOnE));
            }

            /// <summary>
            /// Each sheet is handled in two stages. If the uAAc lists differ, the default style and
            /// WAAM are rebuilt against the target. If rAAq differs, rAAq is rebuilt and the
            /// sheet's flag is set to true. That later call comes after the first stored result, so
            /// a change found only in rAAq still leaves the flag set. NAAL is always assigned from
            /// the source, whatever the flags say.
            /// </summary>
            private void CopyStyleSheetsIfModified(Fyv4.byv5 changes, uODH.DOD9 source, uODH.DOD9 original, uODH.DOD9 target)
            {
                aov closure = new aov();
                closure.dDocTemp = target;
                changes.tyny(IsModified<UO8i.zO8b>(eVaz.mVap.lVD1<UO8i.zO8b>(source.StyleSheet.uAAc()), eVaz.mVap.lVD1<UO8i.zO8b>(original.StyleSheet.uAAc()), new QVaW.VVav<UO8i.zO8b, UO8i.zO8b, bool
                >(UO8i.zO8b.PO83)));
                if(changes.JynI())
                {
                    // uORh is given the target, so the copied default style is built for the
                    // target document rather than left as the source's object.
                    closure.dDocTemp.StyleSheet.DefaultStyle = (UO8i.zO8b)source.StyleSheet.DefaultStyle.uORh(closure.dDocTemp, false);
                    closure.dDocTemp.StyleSheet.WAAM = eVaz.mVap.lVD1<UO8i.zO8b>(eVaz.mVap.Select<UO8i.zO8b, UO8i.zO8b>((IEnumerable<UO8i.zO8b>)source.StyleSheet.WAAM, new LVaf.gVah<UO8i.zO8b, UO8i.zO8b>(closure.ixr
                    )));
                }
                if(IsModified<UO8i.zO8b>(eVaz.mVap.lVD1<UO8i.zO8b>(source.StyleSheet.rAAq), eVaz.mVap.lVD1<UO8i.zO8b>(original.StyleSheet.rAAq), new QVaW.VVav<UO8i.zO8b, UO8i.zO8b, bool
                >(UO8i.zO8b.PO83)))
                {
                    closure.dDocTemp.StyleSheet.rAAq = eVaz.mVap.lVD1<UO8i.zO8b>(eVaz.mVap.Select<UO8i.zO8b, UO8i.zO8b>((IEnumerable<UO8i.zO8b>)source.StyleSheet.rAAq, new LVaf.gVah<UO8i.zO8b, UO8i.zO8b>(closure.ixr
                    )));
                    changes.tyny(true);
                }
                // This line runs even when neither comparison found a change, so the target's NAAL
                // always ends up as the source's NAAL.
                closure.dDocTemp.StyleSheet.NAAL = source.StyleSheet.NAAL;
                // The same two stages as for the style sheet, with iynO and vynU as the page-sheet
                // flag, eOzt as the equality test and closure.ixt to rebuild each item.
                changes.iynO(IsModified<OOzw.gOzE>(eVaz.mVap.lVD1<OOzw.gOzE>(source.PageStyleSheet.uAAc()), eVaz.mVap.lVD1<OOzw.gOzE>(original.PageStyleSheet.uAAc()), new QVaW.VVav<OOzw.gOzE, OOzw.gOzE, bool
                >(OOzw.gOzE.eOzt)));
                if(changes.vynU())
                {
                    closure.dDocTemp.PageStyleSheet.DefaultStyle = (OOzw.gOzE)source.PageStyleSheet.DefaultStyle.uORh(closure.dDocTemp, false);
                    closure.dDocTemp.PageStyleSheet.WAAM = eVaz.mVap.lVD1<OOzw.gOzE>(eVaz.mVap.Select<OOzw.gOzE, OOzw.gOzE>((IEnumerable<OOzw.gOzE>)source.PageStyleSheet.WAAM, new LVaf.gVah<OOzw.gOzE, OOzw.gOzE>(
                        closure.ixt)));
                }
                if(IsModified<OOzw.gOzE>(eVaz.mVap.lVD1<OOzw.gOzE>(source.PageStyleSheet.rAAq), eVaz.mVap.lVD1<OOzw.gOzE>(original.PageStyleSheet.rAAq), new QVaW.VVav<OOzw.gOzE, OOzw.gOzE, bool
                >(OOzw.gOzE.eOzt)))
                {
                    closure.dDocTemp.PageStyleSheet.rAAq = eVaz.mVap.lVD1<OOzw.gOzE>(eVaz.mVap.Select<OOzw.gOzE, OOzw.gOzE>((IEnumerable<OOzw.gOzE>)source.PageStyleSheet.rAAq, new LVaf.gVah<OOzw.gOzE, OOzw.gOzE>(
                        closure.ixt)));
                    changes.iynO(true);
                }
                closure.dDocTemp.PageStyleSheet.NAAL = source.PageStyleSheet.NAAL;
                // cODn runs on all three documents after both sheets are done, whether or not
                // anything was copied.
                source.cODn();
                original.cODn();
                closure.dDocTemp.cODn();
            }

            /// <summary>
            /// The default style is taken from the source only when the source changed it from the
            /// original, so a target-only edit survives. WAAM and rAAq are merged three-way by the
            /// Guid that aod.isd.ivh gives (aod.isd.ivj for page styles). NAAL entries are overlaid
            /// from the source.
            /// </summary>
            private void MergeStyleSheets(dIDy.DesignDocument source, dIDy.DesignDocument target, dIDy.DesignDocument original)
            {
                if (!UO8i.zO8b.PO83(source.StyleSheet.DefaultStyle, original.StyleSheet.DefaultStyle)) {
                    target.StyleSheet.DefaultStyle = (UO8i.zO8b)source.StyleSheet.DefaultStyle.uORh(target, false);
                }
                target.StyleSheet.WAAM = MergeThreeWay<UO8i.zO8b, Guid>(source.StyleSheet.WAAM, target.StyleSheet.WAAM, original.StyleSheet.WAAM, target, 
                    new LVaf.gVah<UO8i.zO8b, Guid>(aod.isd.ivh), new QVaW.VVav<UO8i.zO8b, UO8i.zO8b, bool
                >(UO8i.zO8b.PO83));
                target.StyleSheet.rAAq = MergeThreeWay<UO8i.zO8b, Guid>(source.StyleSheet.rAAq, target.StyleSheet.rAAq, original.StyleSheet.rAAq, target, 
                    new LVaf.gVah<UO8i.zO8b, Guid>(aod.isd.ivh), new QVaW.VVav<UO8i.zO8b, UO8i.zO8b, bool
                >(UO8i.zO8b.PO83));
                // After the merge, any rAAq entry whose Id matches a style in the target's uAAc
                // list is removed from rAAq.
                foreach (UO8i.zO8b style in eVaz.mVap.lVD1<UO8i.zO8b>(target.StyleSheet.rAAq))
                {
                    foreach (UO8i.zO8b existing in target.StyleSheet.uAAc())
                    {
                        if (existing.Id == style.Id)
                        {
                            target.StyleSheet.rAAq.Remove(style);
                        }
                    }
                }
                // Source entries overwrite entries with the same key, and keys found only in the
                // target stay. Example: target {A→B, C→D} with source {A→E} gives {A→E, C→D}.
                foreach (KeyValuePair<Guid, Guid> keyValuePair in source.StyleSheet.NAAL)
                {
                    target.StyleSheet.NAAL[keyValuePair.Key] = keyValuePair.Value;
                }
                if (!OOzw.gOzE.eOzt(source.PageStyleSheet.DefaultStyle, original.PageStyleSheet.DefaultStyle))
                {
                    target.PageStyleSheet.DefaultStyle = (OOzw.gOzE)source.PageStyleSheet.DefaultStyle.uORh(target, false);
                }
                target.PageStyleSheet.WAAM = MergeThreeWay<OOzw.gOzE, Guid>(source.PageStyleSheet.WAAM, target.PageStyleSheet.WAAM, original.PageStyleSheet.WAAM, target, 
                    new LVaf.gVah<OOzw.gOzE, Guid>(aod.isd.ivj), new QVaW.VVav<OOzw.gOzE, OOzw.gOzE, bool
                >(OOzw.gOzE.eOzt));
                target.PageStyleSheet.rAAq = MergeThreeWay<OOzw.gOzE, Guid>(source.PageStyleSheet.rAAq, target.PageStyleSheet.rAAq, original.PageStyleSheet.rAAq, target, 
                    new LVaf.gVah<OOzw.gOzE, Guid>(aod.isd.ivj), new QVaW.VVav<OOzw.gOzE, OOzw.gOzE, bool
                >(OOzw.gOzE.eOzt));
                foreach (OOzw.gOzE pageStyle in eVaz.mVap.lVD1<OOzw.gOzE>(target.PageStyleSheet.rAAq))
                {
                    foreach (OOzw.gOzE existing in target.PageStyleSheet.uAAc())
                    {
                        if (existing.Id == pageStyle.Id)
                        {
                            target.PageStyleSheet.rAAq.Remove(pageStyle);
                        }
                    }
                }
                foreach (KeyValuePair<Guid, Guid> keyValuePair in source.PageStyleSheet.NAAL)
                {
                    target.PageStyleSheet.NAAL[keyValuePair.Key] = keyValuePair.Value;
                }
                // As in the copy method, cODn is called on every document at the end.
                source.cODn();
                target.cODn();
                original.cODn();
            }

            /// <summary>
            /// Each field set counts as modified if either its lAs7 list or its kAsP().QA95() list
            /// differs between source and original. Because of the short-circuit ||, the second
            /// comparison is skipped when the first already differs. A modified set is replaced as
            /// a whole by a copy of the source's set built against the target, and nothing is
            /// merged.
            /// </summary>
            private void CopyAnnotationFieldSetsIfModified(Fyv4.byv5 changes, uODH.DOD9 source, uODH.DOD9 original, uODH.DOD9 target)
            {
                changes.nynq(IsModified<tA9I.jA9V>(source.DiagramObjectAnnotationFieldSet.lAs7(), original.DiagramObjectAnnotationFieldSet.lAs7(), new QVaW.VVav<tA9I.jA9V, tA9I.jA9V, bool>(
                    FAsQ.FAso.PAse)) || IsModified<qAHq.TAHM>(source.DiagramObjectAnnotationFieldSet.kAsP().QA95(), original.DiagramObjectAnnotationFieldSet.kAsP().QA95(), 
                        new QVaW.VVav<qAHq.TAHM, qAHq.TAHM, bool>(FAsQ.FAso.YAs0)));
                if(changes.aynM())
                {
                    target.DiagramObjectAnnotationFieldSet = (FAsQ.FAso)source.DiagramObjectAnnotationFieldSet.uORh(target, false);
                }
                changes.Lyns(IsModified<tA9I.jA9V>(source.PageFragmentAnnotationFieldSet.lAs7(), original.PageFragmentAnnotationFieldSet.lAs7(), new QVaW.VVav<tA9I.jA9V, tA9I.jA9V, bool>(
                    FAsQ.FAso.PAse)) || IsModified<qAHq.TAHM>(source.PageFragmentAnnotationFieldSet.kAsP().QA95(), original.PageFragmentAnnotationFieldSet.kAsP().QA95(), 
                        new QVaW.VVav<qAHq.TAHM, qAHq.TAHM, bool>(FAsQ.FAso.YAs0)));
                if(changes.FynF())
                {
                    target.PageFragmentAnnotationFieldSet = (FAsQ.FAso)source.PageFragmentAnnotationFieldSet.uORh(target, false);
                }
            }

            /// <summary>
            /// All four arguments are typed object and cast inside. Source and target must be both
            /// dIDy.DesignDocument and uODH.DOD9, and changes must be Fyv4.byv5, or a cast throws
            /// InvalidCastException. Any added, changed or removed guide sets the flag through
            /// syvp(true).
            /// </summary>
            private static void MergeRulerGuides(object changes, object target, object reference, object source)
            {
                IysG.pys3 referenceGuides = ((dIDy.DesignDocument)reference).GetSettings();
                IysG.pys3 sourceGuides = ((dIDy.DesignDocument)source).GetSettings();
                IysG.pys3 targetGuides = ((dIDy.DesignDocument)target).GetSettings();
                List<VysV.Fysc> addedGuides = new List<VysV.Fysc>();
                foreach (MelsaVan.Project.PageGuides.RulerGuide guide in oyFs.kyFF.Regular(sourceGuides.RysK()))
                {
                    // The guide exists in both source and target. A source-only addition that the
                    // target already has is skipped. Otherwise the source value wins only if it
                    // moved from the reference. Example: reference 10, source 20, target 15 gives
                    // 20, but with source 10 the target keeps 15.
                    if(targetGuides.yys0(guide.RulerGuideId))
                    {
                        if(!referenceGuides.yys0(guide.RulerGuideId))
                        {
                            continue;
                        }
                        MelsaVan.Project.PageGuides.RulerGuide referenceGuide = referenceGuides.RysW(guide.RulerGuideId);
                        if(guide.Value != referenceGuide.Value)
                        {
                            targetGuides.RysW(guide.RulerGuideId).Value = guide.Value;
                            ((Fyv4.byv5)changes).syvp(true);
                        }
                    }
                    else
                    {
                        // The guide is missing from the target. If the reference has it with the
                        // same value as the source, the target removed it and it stays removed. If
                        // the value differs or the guide is new, it is re-created on the target's
                        // view with the source's orientation, value and lock state.
                        iOnT.AdaptiveViewSet viewSet = ((uODH.DOD9)source).FODE(guide.AdaptiveViewSetId);
                        COnD.eOn7 view = ((uODH.DOD9)target).sODd(guide.AdaptiveViewSetId, guide.ViewId, null);
                        if(referenceGuides.yys0(guide.RulerGuideId))
                        {
                            MelsaVan.Project.PageGuides.RulerGuide referenceGuide = referenceGuides.RysW(guide.RulerGuideId);
                            if(guide.Value == referenceGuide.Value)
                            {
                                continue;
                            }
                        }
                        addedGuides.Add(new VysV.Fysc(guide.RulerGuideId, viewSet, view, guide.Orientation, guide.Value, guide.Locked, true));
                    }
                }
                // New guides are added in one jyso call, and the flag is set only when at least
                // one was gathered.
                if(addedGuides.Count > 0)
                {
                    targetGuides.jyso(addedGuides);
                    ((Fyv4.byv5)changes).syvp(true);
                }
                List<MelsaVan.Project.PageGuides.RulerGuide> removedGuides = new List<MelsaVan.Project.PageGuides.RulerGuide>();
                // Reference guides that aysd rejects are checked for removal; a guide in the
                // reference that is gone from the source is also removed from the target, if the
                // target has it.
                foreach (MelsaVan.Project.PageGuides.RulerGuide guide in eVaz.mVap.gVkc<MelsaVan.Project.PageGuides.RulerGuide>(referenceGuides.RysK(), new LVaf.gVah<MelsaVan.Project.PageGuides.RulerGuide, bool>(referenceGuides.aysd)))
                {
                    // A guide still present in the source is kept. Only guides the source deleted
                    // are removed, and only when the target still holds them.
                    if(sourceGuides.yys0(guide.RulerGuideId))
                    {
                        continue;
                    }
                    if(targetGuides.yys0(guide.RulerGuideId))
                    {
                        // The target's own guide object is collected rather than the reference
                        // object, so Gysv gets the instances the target holds.
                        removedGuides.Add(targetGuides.RysW(guide.RulerGuideId));
                    }
                }
                if(removedGuides.Count > 0)
                {
                    targetGuides.Gysv(removedGuides);
                    ((Fyv4.byv5)changes).syvp(true);
                }
            }

        }
    }
}
