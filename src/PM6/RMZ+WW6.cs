/*
 * Pastes a prepared payload into the active diagram. PasteData first checks the payload for a
 * reference object, screenshot or repeater selected by checks held on the context object, and
 * stops with a message near the first one found. Otherwise it filters background references,
 * duplicates the rest into the active diagram's container, and for clipboard pastes may hand off
 * to the editor's paste handler, enter a dynamic panel or ask about existing copies. It then
 * places the copies by recorded offsets, may cascade them, refreshes styles and passes the result
 * to the editor. The fields hyn5, Eyne, myn2 and zynf keep state from one paste to the next.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Quaratia;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

using vxqL = global::Geometry.Vector2D;
using gYu;
using nF8;
using pxsC;
using vzf;
using VJc;
using System;

namespace PM6
{
    public partial class RMZ
    {
        internal partial class WW6 : VWR
        {
            public void PasteData(LYq data, bool cascade, vxqL offset = default(vxqL), bool fromClipboard = false, bool incrementSequence = false)
            {
                // The context gets this instance before any delegate is built from its members at
                // 31, 42 and 48.
                WW6.sg context = new WW6.sg();
                context.ezs = this;
                qFa pasteObjects = new qFa();
                // The first reference object this check selects blocks the paste. The message is
                // placed at its location plus offset, shifted 10 units right and converted to
                // screen coordinates.
                context.badRdo = Wgh.zgc.dTqq<ReferenceDiagramObject>(data.Diagram.T0wv<ReferenceDiagramObject>(true, false, true), new HgT.ag8<ReferenceDiagramObject>(context.ezt));
                if (context.badRdo != null)
                {
                    // A reference holding an inner repeater gets the same message as a stray
                    // repeater at 48, not the circular-chain message.
                    if (context.badRdo.ContainsInnerRepeater)
                    {
                        g0X.r0p.VswQ(global::Quaratia.Export.Messages.ExportMessages.QT3p, hVv.VV2.DT1g(wxDc.FxDB.bJku(68268)), Editor.PointToScreen(((YJv.oJ2)context.badRdo).Location + offset + new vxqL(10.0, 0.0)), true);
                        return;
                    }
                    // Lists the names mapped from CircularChainIds, with false as the second
                    // argument, where the screenshot case at 45 passes true.
                    g0X.r0p.VswQ(global::Quaratia.Export.Messages.ExportMessages.OT36, global::Quaratia.Export.Messages.ExportMessages.FormatNameList(Wgh.zgc.Select<Guid, string>(context.badRdo.CircularChainIds, new YgM.igb<Guid, string>(context.ezu)), false), Editor.PointToScreen(((YJv.oJ2)context.badRdo).Location + offset + new vxqL(10.0, 0.0)), true);
                    return;
                }
                context.badScreenshot = Wgh.zgc.dTqq<Screenshot>(data.Diagram.T0wv<Screenshot>(true, false, true), new HgT.ag8<Screenshot>(context.ezv));
                if (context.badScreenshot != null)
                {
                    g0X.r0p.VswQ(global::Quaratia.Export.Messages.ExportMessages.CT3r, global::Quaratia.Export.Messages.ExportMessages.FormatNameList(Wgh.zgc.Select<Guid, string>(context.badScreenshot.CircularChainIds, new YgM.igb<Guid, string>(context.ezw)), true), Editor.PointToScreen(((YJv.oJ2)context.badScreenshot).Location + offset + new vxqL(10.0, 0.0)), true);
                    return;
                }
                Repeater repeater = Wgh.zgc.dTqq<Repeater>(data.Diagram.T0wv<Repeater>(true, false, false), new HgT.ag8<Repeater>(context.ezx));
                if (repeater != null)
                {
                    g0X.r0p.VswQ(global::Quaratia.Export.Messages.ExportMessages.QT3p, hVv.VV2.DT1g(wxDc.FxDB.bJku(68268)), Editor.PointToScreen(((YJv.oJ2)repeater).Location + offset + new vxqL(10.0, 0.0)), true);
                    return;
                }
                // Keeps every non-reference object. Drops a background reference whose
                // ReferredMaster is already in the target diagram, and removes it from whatever
                // X0TH returns when that is not null.
                foreach (YJv.oJ2 current in data.Diagram.DiagramObjects)
                {
                    ReferenceDiagramObject referenceObject = current as ReferenceDiagramObject;
                    if (referenceObject == null)
                    {
                        pasteObjects.Add(current);
                        continue;
                    }
                    if (referenceObject.IsBackground && Diagram.DiagramObjects.h0Wk(referenceObject.ReferredMaster))
                    {
                        if (referenceObject.X0TH() != null)
                        {
                            referenceObject.X0TH().Remove(referenceObject);
                        }
                        continue;
                    }
                    pasteObjects.Add(referenceObject);
                }
                // If filtering left nothing, the paste ends here and the editor is not touched.
                if (pasteObjects.Count == 0)
                {
                    return;
                }
                // Filled by M0Wx with source-to-copy pairs, then used for the offset pass at 110
                // and passed to DMYs at 153.
                Dictionary<YJv.oJ2, YJv.oJ2> duplicateMap = new Dictionary<YJv.oJ2, YJv.oJ2>();
                List<YJv.oJ2> pasted = Wgh.zgc.ITqD<YJv.oJ2>(pasteObjects.M0Wx(Editor.GetActiveDiagram().Vmsi(), duplicateMap, false));
                if (fromClipboard)
                {
                    // When the editor's paste handler accepts the copies, none of the later steps
                    // run.
                    if (Editor.pMp3().Paste(pasted))
                    {
                        return;
                    }
                    // Enters the selected dynamic panel's current diagram when an explicit offset
                    // is given, or when CanEnterPanel allows it without one.
                    if (Wgh.zgc.rTqR<DynamicPanel>(Selection, out DynamicPanel dynamicPanel) && (!offset.IsZero() || CanEnterPanel(dynamicPanel, pasted, data)))
                    {
                        Editor.eM6m(dynamicPanel.CurrentPanelDiagram, null);
                    }
                }
                fcl.Dcr location = Editor.Client.qCQ9();
                // samePage compares location.Fourth with L0PC. sameContainer needs both the
                // container id and the active diagram id to match the payload.
                bool samePage = location.Fourth == data.L0PC();
                bool sameContainer = location.First == data.J0PI() && Editor.GetActiveDiagram().EmsJ() == data.X0PQ();
                if (fromClipboard && !samePage)
                {
                    if (sameContainer)
                    {
                        List<YJv.oJ2> existing = Wgh.zgc.ITqD<YJv.oJ2>(ExceptById(pasteObjects, DiagramObjects));
                        // existing holds objects in this diagram that share an id with a pasted
                        // source. If the user answers OK in the 400 by 110 dialog, they go to wMSr
                        // and the paste ends before any later step runs.
                        if (existing.Count > 0 && Quaratia.Dialogs.MessageDialog.ShowMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(208708)), hVv.VV2.DT1g(wxDc.FxDB.bJku(208740)), hVv.VV2.DT1g(wxDc.FxDB.bJku(209000)), hVv.VV2.DT1g(wxDc.FxDB.bJku(20994)), new global::Quaratia.SizeD(400.0, 110.0)) == AxDialogResult.OK)
                        {
                            Editor.wMSr(existing);
                            return;
                        }
                    }
                    // Reached when the container differs, when no ids match or when the user
                    // declines. Each copy then runs CopyViewToAll with B0PD.
                    foreach (YJv.oJ2 current in pasted)
                    {
                        current.CopyViewToAll(data.B0PD(), true);
                    }
                }
                // Recorded per-object offsets apply only when no explicit offset was given and the
                // tTqa check on ObjectIdToEditorOffset passes.
                if (offset.IsZero() && Wgh.zgc.tTqa<KeyValuePair<Guid, vxqL>>(data.ObjectIdToEditorOffset))
                {
                    foreach (KeyValuePair<YJv.oJ2, YJv.oJ2> pair in duplicateMap)
                    {
                        // Looked up by the source object's id. A copy whose source has no entry
                        // keeps its position.
                        if (data.ObjectIdToEditorOffset.TryGetValue(pair.Key.EmsJ(), out vxqL editorOffset))
                        {
                            YJv.oJ2 copy = pair.Value;
                            vxqL target = copy.W0Tq();
                            // Example: base SCYu is (50, 30) and editorOffset is (5, 5), so target
                            // is (55, 35). A copy at (40, 40) then moves by delta (15, -5).
                            if (data.B0Pd())
                            {
                                if (Editor.FMzQ())
                                {
                                    target = Editor.mMz1().SCYu() + editorOffset;
                                }
                                else
                                {
                                    OYs.oFz frame = Editor.GetActiveDiagram() as OYs.oFz;
                                    // With no oFz frame, editorOffset itself becomes the target.
                                    target = (frame != null) ? frame.SCYu() + editorOffset : editorOffset;
                                }
                            }
                            else if (Editor.FMzQ())
                            {
                                target = Editor.mMz1().SCYu() + editorOffset;
                            }
                            vxqL delta = target - copy.W0Tq();
                            // A zero delta skips MoveAdaptive, so copies already in place are not
                            // moved.
                            if (!delta.IsZero())
                            {
                                copy.MoveAdaptive(delta, Wgh.zgc.WTqS<YJv.oJ2>(copy), true);
                            }
                        }
                    }
                }
                if (cascade)
                {
                    // Cascading may move the copies again after the offset pass, using the
                    // payload's source ids and paste id.
                    CascadePastedObjects(pasted, data.X0PQ(), data.J0PI(), data.U0PT());
                }
                // Restyles each visible object in the flattened tree when I0Mm with the payload's
                // StyleCache returns true.
                foreach (YJv.oJ2 current in LJz.DiagramObjectExtensions.Visible(LJz.DiagramObjectExtensions.FlattenObjects(pasted, true, true, true, true, false, false, null)))
                {
                    if (current.I0Mm(data.StyleCache))
                    {
                        current.Update(Qwt.awv.Csrd(Editor.wMpA()));
                    }
                }
                // Bounds are shifted by the same explicit offset later passed to DMYs.
                Editor.CMYc(LJz.DiagramObjectExtensions.SizingBounds(pasted) + offset);
                bool flag = false;
                // With incrementSequence, the sequence passed is one past q0P3, for example 4 when
                // q0P3 returns 3. Otherwise null is passed.
                Editor.DMYs(pasted, offset, data.Y0PH(), data.AnnTreeFrag, duplicateMap, incrementSequence ? new int?(data.q0P3() + 1) : null, flag);
                // Pastes not from the clipboard leave hyn5 and Eyne unchanged.
                if (!fromClipboard)
                {
                    return;
                }
                // Stores the paste id and the copied panel's id, or Guid.Empty, for CanEnterPanel
                // on a later paste.
                hyn5 = data.U0PT();
                DynamicPanel copiedPanel;
                Eyne = Wgh.zgc.rTqR<DynamicPanel>(pasted, out copiedPanel) ? copiedPanel.EmsJ() : Guid.Empty;
            }

            /// <summary>
            /// Allows entering when the VTqO check on pasted fails. Otherwise it uses Eyne if the
            /// last clipboard paste had this payload's id, or CopiedSinglePanelId if not, and
            /// allows entering only into a panel with a different id.
            /// </summary>
            private bool CanEnterPanel(DynamicPanel panel, List<YJv.oJ2> pasted, LYq data)
            {
                if (!Wgh.zgc.VTqO<DynamicPanel>(pasted))
                {
                    return true;
                }
                Guid copiedPanelId = (Eyne != Guid.Empty && hyn5 == data.U0PT()) ? Eyne : data.CopiedSinglePanelId;
                return panel.EmsJ() != copiedPanelId;
            }

            /// <summary>
            /// A null collection does nothing. Each element is cast to Guid by the foreach, and
            /// E0dy runs only for ids that Wm04 does not find.
            /// </summary>
            public void ReloadMissingPackages(ICollection packageIds)
            {
                if (packageIds != null)
                {
                    foreach (Guid current in packageIds)
                    {
                        if (Client.rCA5().Wm04(current) == null)
                        {
                            Client.PCAU().E0dy(current);
                        }
                    }
                }
            }

            /// <summary>
            /// Copies a package unless it is found and is a master folder. v01p runs once before
            /// the first copy and k01X once after the loop, and only if something was copied. Each
            /// copy is added and bound to a new child node in the default configuration tree.
            /// </summary>
            public void ImportPackages(IEnumerable<wzO> packages)
            {
                VJc.ProjectDocument fJB = Client.rCA5();
                bool flag = false;
                foreach (czA.DzH current in packages)
                {
                    wzO wzO = fJB.Wm04(current.PackageId);
                    if (wzO == null || !fJB.IsMasterFolder(wzO.PackageId))
                    {
                        if (!flag)
                        {
                            fJB.DefaultConfiguration.v01p();
                            flag = true;
                        }
                        wzO = (wzO)current.Copy(fJB);
                        fJB.im0a(wzO);
                        iFk.TreeMapNode node = fJB.DefaultConfiguration.Tree.CreateChild();
                        fJB.DefaultConfiguration.WCa1(node, wzO.PackageId);
                    }
                }
                if (flag)
                {
                    fJB.DefaultConfiguration.k01X();
                }
            }

            private static IEnumerable<YJv.oJ2> ExceptById(IEnumerable<YJv.oJ2> pasteDataObjects, IEnumerable<YJv.oJ2> objects)
            {
                // Keeps the objects whose id matches a pasted object. The check scans the pasted
                // list for every candidate.
                return Wgh.zgc.bTuF<YJv.oJ2>(objects, (YJv.oJ2 candidate) => pasteDataObjects.Count((YJv.oJ2 pasted) => pasted.EmsJ() == candidate.EmsJ()) != 0);
            }

            /// <summary>
            /// The annotations are copied with duplicateMap and the target's Vmsi result, then
            /// assigned with MCcK. Either cast throws InvalidCastException on a wrong type.
            /// </summary>
            public static void ApplyAnnotations(object target, object annotations, Dictionary<YJv.oJ2, YJv.oJ2> duplicateMap)
            {
                ((pJE.tJh)target).MCcK(((NJe.DJK)annotations).Copy(duplicateMap, ((gxsT)target).Vmsi()));
            }

            /// <summary>
            /// Cascades when the active diagram and the container match the source, or when pasteId
            /// equals the one last seen in myn2, as in a repeated paste. A new pasteId resets zynf
            /// and Eyne. myn2 is updated only when a diagram was resolved.
            /// </summary>
            private void CascadePastedObjects(IEnumerable<YJv.oJ2> objects, Guid sourceDiagramId, Guid sourceContainerId, Guid pasteId)
            {
                bool flag = false;
                pxsC.gxsT gxsT = Client.cCAx();
                if (gxsT is yFn.SFf)
                {
                    gxsT = ((yFn.SFf)gxsT).Diagram;
                }
                if (gxsT != null)
                {
                    if (Editor.GetActiveDiagram().EmsJ() == sourceDiagramId && gxsT.Vmsi().WCEd() == sourceContainerId)
                    {
                        flag = true;
                    }
                    if (this.myn2 != pasteId)
                    {
                        this.zynf = vxqL.Zero;
                        this.Eyne = Guid.Empty;
                    }
                    else
                    {
                        flag = true;
                    }
                    if (flag)
                    {
                        this.AdvanceCascadeOffset();
                        foreach (YJv.oJ2 current in objects)
                        {
                            // Every object moves by the same accumulated zynf, with the whole set
                            // passed along to each Move call.
                            current.Move(this.zynf, objects, true, false, true);
                        }
                    }
                    this.myn2 = pasteId;
                }
            }

            /// <summary>
            /// Adds 10.0 through the vector's scalar addition, then wraps once Y minus a quarter of
            /// the diagonal passes 200. With X equal to Y, diagonal is 20 and num is 5, so once Y
            /// exceeds 205 the offset becomes (25, 5).
            /// </summary>
            private void AdvanceCascadeOffset()
            {
                this.zynf += 10.0;
                double diagonal = this.zynf.X - this.zynf.Y + 20.0;
                double num = diagonal / 4.0;
                if (this.zynf.Y - num > 200.0)
                {
                    this.zynf = new vxqL(diagonal + num, num);
                }
            }

            static WW6()
            {
                // Seven property names, covering location, size, button size, visibility,
                // placement and two rotations.
                CopiedProperties = new PName[]
                {
                PName.LOCATION,
                PName.SIZE,
                PName.BUTTON_SIZE,
                PName.VISIBLE,
                PName.PLACED,
                PName.ROTATION,
                PName.TEXT_ROTATION
                };
            }

            /// <summary>
            /// Needs "&lt;repeater/&gt;" anywhere in the text and the trimmed text ending in
            /// "&lt;/portData&gt;". The text is written to clipdata.xml in the session temp folder,
            /// replacing an earlier file, and the path goes to aynk with the state's location.
            /// state is only read here.
            /// </summary>
            private bool TryPastePortData(string clipboardText, ref sd state)
            {
                if (!clipboardText.Contains("<repeater/>"))
                {
                    return false;
                }
                if (!clipboardText.Trim().EndsWith("</portData>"))
                {
                    return false;
                }
                // Initialize runs before SessionPath is read for the file path.
                TempStorage.TempFolders.Initialize();
                string path = Path.Combine(TempStorage.TempFolders.SessionPath, "clipdata.xml");
                using (StreamWriter streamWriter = new StreamWriter(path))
                {
                    streamWriter.Write(clipboardText);
                }
                return this.aynk(Wgh.zgc.WTqS<string>(path), state.location, true);
            }
        }
    }
}
