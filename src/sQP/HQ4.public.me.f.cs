/*
 * Inserts content into the diagram editor: single images, batches of picture files, pasted text
 * and serialized pasted diagram data. Images become ImageBox objects, and each image is attached
 * through a command that is committed before the editor receives the box. Pasted byte data is
 * loaded into a temporary session, and its packages are merged into the outline before UODJ
 * validates, clones and positions the objects. The fields HODo, dODK, mODP, eODW, KODT and RODf
 * carry state from one paste to the next, so repeated pastes of the same content can be offset.
 * Scroll events set eODW, which makes the next text paste recenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

using Point = irxv.srxh;

namespace sQP
{
    public partial class HQ4
    {
        internal partial class r8E : n84
        {
            /// <summary>
            /// Bounds come from the image size divided by scale, placed at location or centered in
            /// SODL(). The image is then attached by a committed command, and the box is passed to
            /// the editor's fGvm and PGv3.
            /// </summary>
            public void jODu(BrbP.Jrb4 imgProp, Point? location = null, double scale = 1.0)
            {
                // Example: a 400x300 image at scale 2.0 yields 200x150 bounds.
                var sizeProp = U75.t7F.Cq9K(imgProp) / scale;
                var format = dODl(imgProp);

                // format comes from dODl and is an empty string for any format other than Gif, Jpg
                // or Tiff.
                var tuple = uBJ.YBo.qO4k(imgProp, format, 0, true);
                var newObject = new ImageBox(Diagram.TngZ());
                // When a location is given it becomes the rectangle's location, so it is not
                // centered on that point.
                newObject.Bgj3(location.HasValue ? new DrxM.prxs(location.Value, sizeProp) : lrVk.hrVA.Center(sizeProp, SODL()), true);
                var cmd = uBJ.YBo.aO4s(newObject, tuple);

                cmd.Commit();
                cmd.sFsw();

                Editor.fGvm(newObject);
                Editor.PGv3(newObject, false, true);
            }

            /// <summary>
            /// The cast throws InvalidCastException when imgProp is not a BrbP.Jrb4, even though
            /// the parameter is typed object.
            /// </summary>
            private static string dODl(object imgProp)
            {
                var format = ((BrbP.Jrb4)imgProp).AFQ3();

                if (format == Quaratia.Platform.AxImageFormat.Gif)
                    return fraD.xraI.qESJ(72166);

                if (format == Quaratia.Platform.AxImageFormat.Jpg)
                    return fraD.xraI.qESJ(72222);

                if (format == Quaratia.Platform.AxImageFormat.Tiff)
                    return fraD.xraI.qESJ(208278);

                // Any format not matched above falls through to the empty string.
                return "";
            }

            /// <summary>
            /// Creates one ImageBox per URL, runs a conversion pass and a fallback pass for
            /// failures, then applies the images. It returns false as soon as any URL fails to
            /// load, before anything collected so far is applied. Otherwise it returns true, even
            /// when vector images were skipped or produced a notice.
            /// </summary>
            public bool VODR(List<string> pictureURLs, Point? location = null, bool checkForLegacy = false)
            {
                // offset counts the boxes actually created, and zODm uses it to place each
                // successive image differently.
                var offset = 0;
                // A vector notice is stored only while error is null, but a caught exception
                // always overwrites it. Only one message is ever shown, after all images are
                // applied.
                Tuple<string, string, Point> error = null;
                Dictionary<FRF.sR1, Yl3.ImageAsset> initialObjects = new Dictionary<FRF.sR1, Yl3.ImageAsset>();

                foreach (var pictureURL in pictureURLs)
                {
                    Yl3.ImageAsset? annotationTuple = uBJ.YBo.fO4S(pictureURL, true, checkForLegacy, -1, true);
                    if (!annotationTuple.HasValue)
                        return false;

                    var img1 = annotationTuple.Value.GetImage();
                    // Width and height starting value 200 pixels
                    var size = img1 == null ? new xrnm.wrnp(200, 200) : U75.t7F.Cq9K(img1);
                    // These bounds are provisional: vector assets recompute them from their own
                    // size below.
                    var newBounds = zODm(size, location, offset);

                    if (annotationTuple.Value.IsVector())
                    {
                        try
                        {
                            // For vector assets, GetSize replaces the raster size, so the bounds
                            // are recomputed with the same offset.
                            size = annotationTuple.Value.GetSize();
                            newBounds = zODm(size, location, offset);

                            if (error == null)
                            {
                                var emf = annotationTuple.Value.GetVectorNotice();
                                if (emf != null)
                                    error = new Tuple<string, string, Point>(emf.Item1, emf.Item2, Editor.HYUR(newBounds.Location + Point.EcjT));
                            }
                        }
                        catch (Exception ex)
                        {
                            // On failure the asset is skipped without incrementing offset, so the
                            // next image takes this slot.
                            error = new Tuple<string, string, Point>(DfF.nf1.i2JE(fraD.xraI.qESJ(197434)), DfF.nf1.i2JE(fraD.xraI.qESJ(197514) + ex.Message), Editor.HYUR(newBounds.Location + Point.EcjT));
                            continue;
                        }
                    }

                    var newObj = new ImageBox(Diagram.TngZ());
                    newObj.Bgj3(newBounds, true);
                    // Each key is a freshly created box, so Add never meets a duplicate key.
                    initialObjects.Add(newObj, annotationTuple.Value);

                    ++offset;
                }

                // tO4o returns the entries that failed conversion, and those are retried through
                // rvo.Xv8 below.
                Dictionary<FRF.sR1, Yl3.ImageAsset> failedConversions = uBJ.YBo.tO4o(initialObjects);

                // additionalObjects stays null when nothing failed conversion.
                Dictionary<FRF.sR1, Yl3.ImageAsset> additionalObjects = null;
                if (failedConversions.Count() > 0)
                {
                    var API = new rvo.Xv8(Client);

                    // The order of calls is load the failures, run J7Nn, report the tuple from
                    // N7AO if there is one, then read the replacements from v7Aj.
                    API.X7kz(failedConversions);
                    API.J7Nn();
                    if (API.N7AO() != null)
                        dC8.FCa.lqzn(API.N7AO().Item1, API.N7AO().Item2, API.N7AO().Item3, false);
                    additionalObjects = API.v7Aj();
                }

                // Replacement assets overwrite the original asset for the same box key.
                if (FHt.jHD.L2ec(additionalObjects))
                    foreach (var kvp in additionalObjects)
                        initialObjects[kvp.Key] = kvp.Value;

                ApplyLegacyImagesToObjects(initialObjects);

                if (error != null)
                    dC8.FCa.lqzn(error.Item1, error.Item2, error.Item3, false);

                return true;
            }

            /// <summary>
            /// Only ImageBox keys get an image command, but every key is passed to QGvU with a
            /// default offset and then to TGvF.
            /// </summary>
            private void ApplyLegacyImagesToObjects(Dictionary<FRF.sR1, Yl3.ImageAsset> objectsToValues)
            {
                foreach (var kvp in objectsToValues)
                {
                    if (kvp.Key is ImageBox)
                    {
                        var cmd = uBJ.YBo.aO4s(kvp.Key, kvp.Value);
                        cmd.Commit();
                        cmd.sFsw();
                    }
                }

                Editor.QGvU(objectsToValues.Keys, default(Point), null, null, null, null, false);
                Editor.TGvF(objectsToValues.Keys, false, true);
            }

            /// <summary>
            /// Pastes text. The CGbp handler gets the first chance to take the paste. A single
            /// selected item with the same text is then checked, and SGXu gets a chance to apply
            /// the text to it. If neither handles it, a new auto-fitting paragraph VectorShape is
            /// created and placed.
            /// </summary>
            private void BOD3(string clipboardExportText, P5x.t5b attrString, Point? location)
            {
                if (Editor.CGbp().Paste(clipboardExportText, attrString))
                    return;

                if ((Editor.Selection.Count == 1) && Editor.wFjP())
                {
                    var selected = Editor.Selection[0];
                    var sameText = false;

                    VectorShape shape = selected as VectorShape;
                    // Only a VectorShape whose xgON() name matches the looked-up style is compared
                    // as text; other selections are tried as InlineLink.
                    if (shape != null && shape.xgON()?.Name == llg.GlS.RYNU(fraD.xraI.qESJ(208290)))
                    {
                        // With rich text the attributed strings are compared by tq17. Without it,
                        // the plain text is compared after conversion by v2q6.
                        sameText = attrString != null
                            ? attrString.tq17(shape.AttributedString, true)
                            : shape.Text == hUM.aUs.v2q6(clipboardExportText);
                    }
                    else
                    {
                        InlineLink link = selected as InlineLink;

                        if (link != null
                            && attrString != null)
                        {
                            sameText = attrString.tq17(link.AttributedString, true);
                        }
                    }

                    // When the text matches the selection, SGXu is skipped and a new shape is
                    // created instead.
                    if (!sameText && Editor.SGXu(clipboardExportText, attrString))
                        return;
                }

                VectorShape child = new VectorShape(Diagram.TngZ(), Quaratia.Platform.Shape.Paragraph, "", VectorLegacyType.None, true)
                {
                    AutoFitHeight = true
                };

                using (child.pFVH().NnO3(true))
                {
                    // The attributed string's text replaces the plain clipboard text for the
                    // length check and the key.
                    if (attrString != null)
                        clipboardExportText = attrString.Text;

                    // Long text gets a fixed 300-wide box: for example 30 characters exceeds 25
                    // and triggers this branch. Text containing the looked-up substring also
                    // triggers it. Shorter text auto-fits its width.
                    if ((FHt.jHD.Count(clipboardExportText) > 25) || hUM.aUs.v2q6(clipboardExportText).Contains(fraD.xraI.qESJ(2700)))
                        child.fgju(new xrnm.wrnp(300, 10), true, true);
                    else
                        child.AutoFitWidth = true;

                    if (attrString != null)
                        child.AttributedString = attrString;
                    else
                        child.Text = hUM.aUs.j2qx(clipboardExportText);

                    child.SyncAttrStringToStyle();

                    // The key is built from the text's hash code, or -1 when Text is null, plus
                    // constant remaining Guid fields. Equal texts therefore give equal keys, and
                    // hash collisions can make different texts share one.
                    var key = new Guid(child.Text?.GetHashCode() ?? -1, 3902, 16971, 129, 9, 230, 33, 147, 188, 47, 110);
                    // An explicit location always wins. Otherwise mODP is recentered only for new
                    // text or after a scroll, so pasting the same text again reuses the previous
                    // point before iODs offsets it.
                    if (location.HasValue)
                    {
                        mODP = location.Value;
                    }
                    else if (HODo != key || eODW)
                    {
                        mODP = lrVk.hrVA.Center(child.Size, SODL()).Location;
                    }
                    // After a scroll, clearing HODo makes iODs treat this key as new and reset
                    // dODK.
                    if (HODo == key && eODW)
                        HODo = Guid.Empty;

                    child.lgjI(mODP, true, true);

                    // Passing Guid.Empty page and document ids means offsetting here depends on
                    // the key matching HODo.
                    if (!location.HasValue)
                        iODs(new q9n.i9x(child), Guid.Empty, Guid.Empty, key);
                }
                Editor.fGvm(child);
                Editor.PGv3(child, true, true);

                // The scroll flag is consumed by every text paste, including ones with an explicit
                // location.
                eODW = false;
            }

            /// <summary>
            /// Subscribes KOD5 through both the Scrolled event and qYPr. CODS removes exactly these
            /// two registrations.
            /// </summary>
            private void gODF(object sender, EventArgs e)
            {
                if (Editor.WGb9() != null)
                {
                    Editor.WGb9().Scrolled += KOD5;
                    Editor.WGb9().qYPr(KOD5);
                }
            }

            private void CODS(object sender, EventArgs e)
            {
                if (Editor.WGb9() != null)
                {
                    Editor.WGb9().Scrolled -= KOD5;
                    Editor.WGb9().QYPj(KOD5);
                }
            }

            /// <summary>
            /// Marks that the view scrolled, so the next text paste recenters instead of reusing
            /// mODP.
            /// </summary>
            private void KOD5(object sender, EventArgs e)
            {
                eODW = true;
            }

            /// <summary>
            /// Unlocks the ids via UODk, then loads the bytes into a temporary session. It merges
            /// the session's packages, computes a target offset and hands the session to UODJ as a
            /// paste.
            /// </summary>
            private void kODy(byte[] pasteData, System.Collections.ICollection locks, bool atDefaultLocation, bool recordHistory, Point? at)
            {
                UODk(locks);

                var session = (eIb.YIV)Client.MF3x().LoadDocument(new MemoryStream(pasteData, false), Diagram.TngZ(), false, Client.HF3S());

                var listPreClone = session.DiagramObjects;

                // When history is not recorded, locked objects that are not background are removed
                // from the session before positioning.
                if (!recordHistory && FHt.jHD.b2eI(listPreClone, x => x.IsLocked))
                {
                    foreach (var _ in FHt.jHD.c2ed(session.DiagramObjects).Where(x => (x.IsLocked && !x.IsBackground)))
                        session.RgFW(_);
                }

                PODA(session.sgFD());

                var base_ = session.DiagramObjects.YgnU();

                if (!at.HasValue)
                {
                    var visibleArea = SODL();

                    // Content already inside the visible area keeps its own location, and the
                    // offset falls back to Point.BcjK.
                    if (!visibleArea.EFWK(base_))
                    {
                        visibleArea = lrVk.hrVA.Center(base_, SODL());
                        at = visibleArea.Location;

                        if (atDefaultLocation)
                        {
                            // The accumulated dODK is applied here, so repeated default pastes
                            // step away from the centered spot.
                            at = at + dODK;
                            LODx();
                        }
                    }
                }

                // Example: base_ at (100,100) and at (400,250) give an offset of (300,150).
                var editorOffset = at.HasValue ? at.Value - base_.Location : Point.BcjK;
                // atDefaultLocation survives only when no target was computed. When a target was
                // computed, the default offset has already been applied above, so UODJ will not
                // call iODs.
                atDefaultLocation = atDefaultLocation && !at.HasValue;

                UODJ(session, atDefaultLocation, editorOffset, true, false);

                // The temporary session diagram is disposed after UODJ returns, including after
                // its early returns.
                session.Diagram.Dispose();
            }

            /// <summary>
            /// The paste stops with a positioned message at the first reference with an empty
            /// ReferredId or null ContainerChain. It also stops at the first screenshot with
            /// circular chain ids, or a repeater with a ReferredMaster. Otherwise the objects are
            /// cloned into the current page, reconciled with the source page and per-object
            /// offsets, restyled and handed to QGvU.
            /// </summary>
            public void UODJ(eIb.YIV session, bool atDefaultLocation, Point offset = default(Point), bool isPaste = false, bool nextIndex = false)
            {
                q9n.i9x pasteObjects = new q9n.i9x();

                var badRdo = FHt.jHD.i2e2(session.Diagram.t2tN<ReferenceDiagramObject>(true, false, true), x => (x.ReferredId == Guid.Empty) || (x.ContainerChain == null));
                if (badRdo != null)
                {
                    // ContainsInnerRepeater selects the message used for repeaters. Otherwise the
                    // circular chain is listed by repeater display names.
                    if (badRdo.ContainsInnerRepeater)
                        dC8.FCa.lqzn(rfc.RfL.H2ya, DfF.nf1.i2JE(fraD.xraI.qESJ(67880)), Editor.HYUR(badRdo.Location + offset + new Point(10, 0)), true);
                    else
                        dC8.FCa.lqzn(rfc.RfL.u2yw, global::Quaratia.International.MessageText.BuildTrace(FHt.jHD.Select(badRdo.CircularChainIds, x => session.RepeaterToDisplayName(x)), false), Editor.HYUR(badRdo.Location + offset + new Point(10, 0)), true);
                    return;
                }
                var badScreenshot = FHt.jHD.i2e2(session.Diagram.t2tN<Screenshot>(true, false, true), x => FHt.jHD.L2ec(x.CircularChainIds));
                if (badScreenshot != null)
                {
                    dC8.FCa.lqzn(rfc.RfL.r2yM, global::Quaratia.International.MessageText.BuildTrace(FHt.jHD.Select(badScreenshot.CircularChainIds, x => session.RepeaterToDisplayName(x)), true), Editor.HYUR(badScreenshot.Location + offset + new Point(10, 0)), true);
                    return;
                }

                var badRepeater = FHt.jHD.i2e2(session.Diagram.t2tN<Repeater>(true, false, false), x => x.ReferredMaster != null);
                if (badRepeater != null)
                {
                    dC8.FCa.lqzn(rfc.RfL.H2ya, DfF.nf1.i2JE(fraD.xraI.qESJ(67880)), Editor.HYUR(badRepeater.Location + offset + new Point(10, 0)), true);
                    return;
                }

                foreach (var diagramObject in session.Diagram.DiagramObjects)
                {
                    ReferenceDiagramObject reference = diagramObject as ReferenceDiagramObject;
                    // Background references whose master DgnI finds in the current diagram are
                    // dropped from their layer instead of being pasted.
                    if (reference != null && reference.IsBackground && Diagram.DiagramObjects.DgnI(reference.ReferredMaster))
                    {
                        if (reference.GetLayer() != null)
                            reference.GetLayer().Remove(reference);
                    }
                    else
                    {
                        pasteObjects.Add(diagramObject);
                    }
                }

                // For example, a paste holding only such background references ends here.
                if (pasteObjects.Count == 0)
                    return;

                var cloneMap = new Dictionary<FRF.sR1, FRF.sR1>();
                // Ygng fills cloneMap from each source object to its clone, and the offset loop
                // below relies on that map.
                var list = FHt.jHD.c2ed(pasteObjects.Ygng(Editor.BG8H().TngZ(), cloneMap, false));

                if (isPaste)
                {
                    if (Editor.CGbp().Paste(list))
                        return;

                    if (FHt.jHD.o2eY(Selection, out DynamicPanel panel))
                    {
                        // jGXQ is called with the panel's current diagram when offset.Ncjx() is
                        // false or when fOD4 allows it.
                        if (!offset.Ncjx() || fOD4(panel, list, session))
                            Editor.jGXQ(panel.CurrentPanelDiagram, null);
                    }
                }

                var clipboardInfo = Editor.Client.pFY0();
                bool sameSource = clipboardInfo.zgzc == session.ygSe();
                // samePage needs both the clipboard's document and the current page id to match
                // the session.
                bool samePage = clipboardInfo.Bgzq == session.pgSc() && Editor.BG8H().vngU() == session.EgSq();

                if (isPaste && !sameSource)
                {
                    if (samePage)
                    {
                        var existing = FHt.jHD.c2ed(PODd(pasteObjects, DiagramObjects));
                        // For a paste from another source onto the same page, objects whose ids
                        // already exist are found. If the user answers OK in the 400x110 dialog,
                        // they go to nGD3 and nothing is pasted.
                        if (existing.Count > 0 && JTM.ATs.ShowMessage(DfF.nf1.i2JE(fraD.xraI.qESJ(208352)), DfF.nf1.i2JE(fraD.xraI.qESJ(208384)), DfF.nf1.i2JE(fraD.xraI.qESJ(208644)), DfF.nf1.i2JE(fraD.xraI.qESJ(20994)), new xrnm.wrnp(400, 110)) == AxDialogResult.OK)
                        {
                            Editor.nGD3(existing);
                            return;
                        }
                    }

                    foreach (var item in list)
                        item.CopyViewToAll(session.DgSu(), true);
                }

                if (offset.Ncjx())
                {
                    // Each clone with a stored editor offset is moved to a base point plus that
                    // offset. For example, base (50,50) plus (10,20) gives (60,70); a clone at
                    // (70,60) moves by (-10,10).
                    if (FHt.jHD.L2ec(session.ObjectIdToEditorOffset))
                        foreach (var pair in cloneMap)
                            if (session.ObjectIdToEditorOffset.TryGetValue(pair.Key.vngU(), out Point editorOffset))
                            {
                                var clone = pair.Value;
                                var target = clone.qgO7();

                                if (session.SgS3())
                                {
                                    if (Editor.MGta())
                                        target = Editor.qGtw().HFsF() + editorOffset;
                                    else if (Editor.BG8H() is E9l.U9j page)
                                        target = page.HFsF() + editorOffset;
                                    else
                                        target = editorOffset;
                                }
                                else if (Editor.MGta())
                                    target = Editor.qGtw().HFsF() + editorOffset;

                                var delta = target - clone.qgO7();

                                // A clone whose delta passes Ncjx is left where it is.
                                if (delta.Ncjx())
                                    continue;

                                clone.MoveAdaptive(delta, FHt.jHD.B2eT(clone), true);
                            }
                }

                if (atDefaultLocation)
                {
                    // For default-location pastes, iODs may shift all clones by the accumulated
                    // offset.
                    iODs(list, session.EgSq(), session.pgSc(), session.QgFa());
                }

                // Only flattened, included objects for which Xgj8 reports true against the
                // session's style cache are updated.
                foreach (FRF.sR1 item in CRj.LogicExtensions.Included(CRj.LogicExtensions.Flattened(list, true, true, true, true, false, false, null)))
                    if (item.Xgj8(session.StyleCache))
                        item.Update(lj5.pjF.pYXz(Editor.UGNy()));

                Editor.IGXE(CRj.LogicExtensions.CombinedSizingRect(list) + offset);

                // nextIndex passes the session index plus one; otherwise null is passed.
                Editor.QGvU(list, offset, session.DgSS(), session.AnnTreeFrag, cloneMap, nextIndex ? (session.QgSO() + 1) : (int?)null, false);

                if (isPaste)
                {
                    //记下贴入的动态面板ID 
                    RODf = session.QgFa();

                    // KODT and RODf are read by fOD4 and iODs on later pastes.
                    KODT = FHt.jHD.o2eY(list, out DynamicPanel pastedPanel) ? pastedPanel.vngU() : Guid.Empty;
                }
            }


            /// <summary>
            /// Returns true when c2eq&lt;DynamicPanel&gt; is false for the pasted list. Otherwise
            /// it returns false when the selected panel is the one last pasted with this key, or
            /// the session's copied single panel.
            /// </summary>
            private bool fOD4(DynamicPanel panel, List<FRF.sR1> pasted, eIb.YIV session)
            {
                if (!FHt.jHD.c2eq<DynamicPanel>(pasted))
                    return true;

                if ((KODT != Guid.Empty && (RODf == session.QgFa())))
                    return panel.vngU() != KODT;
                else
                    return panel.vngU() != session.CopiedSinglePanelId;
            }

            /// <summary>
            /// Returns the existing objects whose GetId matches any pasted object, comparing every
            /// pair.
            /// </summary>
            private static IEnumerable<FRF.sR1> PODd(IEnumerable<FRF.sR1> pasteDataObjects, IEnumerable<FRF.sR1> existingObjects)
            {
                return FHt.jHD.G2Em(existingObjects, x => FHt.jHD.K2eo(pasteDataObjects, y => y.GetId() == x.GetId()));
            }

            /// <summary>
            /// Each element must be a Guid, or the foreach cast throws. Ids that UnOh cannot
            /// resolve are passed to XghM.
            /// </summary>
            public void UODk(System.Collections.ICollection locks)
            {
                if (locks == null)
                    return;

                foreach (Guid id in locks)
                {
                    if (Client.bF35().UnOh(id) == null)
                        Client.MF3x().XghM(id);
                }
            }

            /// <summary>
            /// Copies every package that the outline lacks or whose id lies outside its region.
            /// YgJL runs once before the first copy and TgJh once after the loop, and only when
            /// something was copied.
            /// </summary>
            public void PODA(IEnumerable<MzC.xzO> packages)
            {
                CRD.DesignDocument outline = Client.bF35();

                bool started = false;

                // The loop casts each package to uze.pzr, and a package of another type throws
                // InvalidCastException.
                foreach (uze.pzr package in packages)
                {
                    MzC.xzO existing = outline.UnOh(package.PackageId);

                    if (existing == null || !outline.IsIdInRegion(existing.PackageId))
                    {
                        if (!started)
                        {
                            outline.Region.YgJL();
                            started = true;
                        }

                        existing = (MzC.xzO)package.Copy((SzW.rz2)outline);

                        outline.GnOT(existing);

                        s9X.g9f root = outline.Region.Tree.pguy();
                        outline.Region.LFif(root, existing.PackageId);
                    }
                }
                if (started)
                {
                    outline.Region.TgJh();
                }
            }

            /// <summary>
            /// Both arguments are cast, and a wrong type throws InvalidCastException. rObj is
            /// copied with cmap into mObj's TngZ() and passed to wFb0.
            /// </summary>
            public static void cOD6(object mObj, object rObj, Dictionary<FRF.sR1, FRF.sR1> cmap)
            {
                ((mRL.NRt)mObj).wFb0(((CR0.cRQ)rObj).Copy(cmap, ((MryA.pryg)mObj).TngZ()));
            }

            /// <summary>
            /// Does nothing when the client has no diagram. Otherwise the objects are offset when
            /// the source page and document match the current ones, or when the key equals HODo. A
            /// new key resets dODK and KODT first.
            /// </summary>
            private void iODs(IEnumerable<FRF.sR1> objects, Guid sourcePageId, Guid sourceDocumentId, Guid key)
            {
                bool shouldOffset = false;
                var diagram = Client.sFYo();
                // An E92.f9C wrapper is unwrapped to its Diagram before the null check.
                if (diagram is E92.f9C)
                    diagram = ((E92.f9C)diagram).Diagram;
                if (diagram != null)
                {
                    if (Editor.BG8H().vngU() == sourcePageId && diagram.TngZ().PFVq() == sourceDocumentId)
                    {
                        shouldOffset = true;
                    }

                    if (HODo != key)
                    {
                        dODK = Point.BcjK;
                        KODT = Guid.Empty;
                    }
                    else
                        shouldOffset = true;

                    if (shouldOffset)
                    {
                        // LODx runs before the move, so objects move by dODK as it stands after
                        // that call.
                        LODx();

                        foreach (var item in objects)
                            item.Move(dODK, objects, true, false, true);
                    }

                    // HODo is updated only when a diagram exists, so the next call compares
                    // against this key.
                    HODo = key;
                }
            }
        }
    }
}
