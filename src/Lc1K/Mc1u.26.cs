/*
 * Copies a diagram selection into a transfer object that holds several formats, and pastes such an
 * object back in whichever format it finds. CopySelection gets or builds an asset bundle and
 * serializes it to bytes. It then adds reference ids, optional text forms and, within a size
 * bound, a rendered image before passing the object to a platform service. CreateAssetBundle
 * clones the filtered selection with its annotations and referenced items, so the bundle does not
 * share objects with the source diagram. Paste reads the object back and takes one path in a fixed
 * priority order: bundle bytes, table-like text, rich text, SVG, link text, URLs, image, text,
 * style, and finally an action on a single selected object. The PasteAs and PasteIncludingLocked
 * methods each force one of those paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Lc1K
{
    public partial class Mc1u : WUWq.GridDefinition
    {
        /// <summary>
        /// Adds the connectors returned by KcYP.T1oY to the state's object set. It then moves every
        /// object in that set by state.offset while that call's scope is still open, passing the
        /// whole set with each move. Because state is taken by ref, the caller's value is used
        /// rather than a copy.
        /// </summary>
        private void AddConnectorsAndMove(ref Mc1u.ud state)
        {
            List<Quaratia.DocumentModel.Objects.Connector> connectors;
            using (YVS5.dVSP scope = KcYP.T1oY(out connectors))
            {
                // The connectors are added before the loop, so they are moved along with the other
                // objects.
                state.objects.Add(connectors);
                foreach (eI6b.FI6j obj in state.objects)
                {
                    obj.Move(state.offset, state.objects, Diagram.rFrX().EditAllAdaptive, false, true);
                }
            }
        }

        private void SetFlag(bool value)
        {
            rcB2 = value;
        }

        internal partial class TVHc : Mc1u.NVHa
        {
            /// <summary>
            /// Guid.Empty here, together with a zero repeatPasteOffset, is the reset state that
            /// ResetPasteOffset restores.
            /// </summary>
            private Guid repeatPasteSourceId = Guid.Empty;
            private global::Quaratia.Geometry.Vector2D repeatPasteOffset = global::Quaratia.Geometry.Vector2D.Zero;
            private Guid lastCopiedDiagramId = Guid.Empty;
            private Guid lastPastedDiagramId = Guid.Empty;
            private static readonly Quaratia.Constants.PName[] pasteProperties;
            private global::Quaratia.Geometry.Vector2D lastPasteLocation;
            private bool pasteInProgress;
            private static Mc1u.TVHc current;

            /// <summary>
            /// Gives 2 on Mac and 1 on other platforms. It is the render scale for copied images
            /// and for PasteAsImage, while Paste itself inserts images at scale 1.
            /// </summary>
            private static double ImageScale
            {
                get { return B12G.C123.G1pF() == Quaratia.Platform.OS.Mac ? 2 : 1; }
            }

            /// <summary>
            /// PasteSvg uses this editor rectangle to center content when it is given no location.
            /// </summary>
            private global::Geometry.Rect VisibleArea
            {
                get { return Editor.ycT3(); }
            }

            /// <summary>
            /// Passes AttachViewHandlers and DetachViewHandlers to the editor's HciR member as
            /// EventHandler delegates, one per call, after calling dLvA.DLvO.MTTr.
            /// </summary>
            public TVHc(Mc1u owner) : base(owner)
            {
                dLvA.DLvO.MTTr();
                Editor.HciR.XOHX(new EventHandler(AttachViewHandlers));
                Editor.HciR.hOHe(new EventHandler(DetachViewHandlers));
            }

            /// <summary>
            /// Puts both repeat-paste fields back to the values their initializers set.
            /// </summary>
            public void ResetPasteOffset()
            {
                repeatPasteOffset = global::Quaratia.Geometry.Vector2D.Zero;
                repeatPasteSourceId = Guid.Empty;
            }

            /// <summary>
            /// The editor's ics0 object gets the first selected item first; if it returns true,
            /// CopySelection is skipped. Selection[0] is read without a count check, so the
            /// selection must not be empty here.
            /// </summary>
            public bool Copy(bool copyText = false)
            {
                if (Editor.ics0().Copy(Selection[0]))
                {
                    return true;
                }
                return CopySelection(Client, Diagram, Selection, Editor.Rc92(), copyText);
            }

            /// <summary>
            /// Builds the transfer object in order: bundle, serialized bytes, reference ids,
            /// optional text, optional image. It then stores it with the platform service. It
            /// returns true in every case, including when storing throws, which shows an error
            /// message instead.
            /// </summary>
            internal static bool CopySelection(object client, object diagram, IEnumerable<eI6b.FI6j> selection, bool useAdvanced, bool copyText = false)
            {
                // Stays null unless CreateAssetBundle runs, so the stored reference entry can be
                // null.
                Guid[] referenceIds = null;
                string plainText;
                // mcdv.hcdf.rcd2 gets the first chance to supply the bundle and plain text; only a
                // null result falls back to CreateAssetBundle.
                ayq1.iyqy bundle = mcdv.hcdf.rcd2(selection, client, out plainText);
                if (bundle is null)
                {
                    // The fallback requests references, locked objects, retained ids and collected
                    // text.
                    bundle = CreateAssetBundle(client, diagram, selection, true, out referenceIds, true, true, true, out plainText);
                }

                Stream stream = B12G.C123.O127().fLpT();
                OOa2.PackageContext wrapper = new OOa2.PackageContext(bundle, null);
                // The SaveAllInternally sub-package handling is set before saving, so it applies
                // to the serialized bytes.
                wrapper.eO7x(Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling.SaveAllInternally);
                wrapper.QOkN();
                fO0g.YO0r.Save(wrapper, stream);

                G1Ch.m1Cm transferObject = new G1Ch.m1Cm(true);
                // The bundle bytes go under the F1C2.Q1Cz key, which Paste, PasteIncludingLocked
                // and PasteAsAnnotation read back as byte[].
                transferObject.Q1CZ(I1Cp.F1C2.Q1Cz, lIcW.StreamExtensions.ToByteArray(stream));
                // Paste and PasteIncludingLocked read this entry back as Guid[].
                transferObject.Q1CZ(lLQ0.ELQe.ULf1(213128), referenceIds);

                // Neither text entry is added when the plain text is null or empty.
                if (EVXj.StringExtensions.IsNotNullOrEmpty(plainText))
                {
                    // As a plain text string
                    MemoryStream textStream = new MemoryStream();
                    // AutoFlush makes the text reach the MemoryStream at once. Trailing newlines
                    // are trimmed first, so "a,b\n\n" is written as "a,b".
                    StreamWriter writer = new StreamWriter(textStream);
                    writer.AutoFlush = true;
                    writer.Write(plainText.TrimEnd('\n'));
                    // Paste reads this entry back as a MemoryStream and uses it for table
                    // detection.
                    transferObject.Q1CZ(lLQ0.ELQe.ULf1(213178), textStream);
                    // With copyText, commas become tabs in the untrimmed text, so "1,2\n" is
                    // stored as "1\t2\n".
                    if (copyText)
                    {
                        // As a string
                        transferObject.Q1CZ(lLQ0.ELQe.ULf1(79278), plainText.Replace(',', '\t'));
                    }
                }

                // The image is skipped only when U16i is false and the outline's IA4t value is not
                // below 2.5e7. For example, 3e7 skips it and 1e7 keeps it; when U16i holds, the
                // image is always added.
                bool tooLarge = !global::Quaratia.Platform.PlatformEnumExtensions.U16i(B12G.C123.Information.oLJQ())
                    && !(global::eIpl.DiagramObjectExtensions.OutlineBounds(bundle.DiagramObjects).IA4t() < 2.5e+07);
                if (!tooLarge)
                {
                    // The image is disposed as soon as the using block ends, right after it is
                    // added.
                    using (EAkj.xAkT image = bundle.lyqM(useAdvanced, ImageScale))
                    {
                        transferObject.Q1CZ(lLQ0.ELQe.ULf1(65678), image);
                    }
                }

                // A failure while storing is caught and reported through X12Z with a localized
                // message; the method still returns true.
                try
                {
                    B12G.C123.O127().uL2e().OLJ5(transferObject);
                }
                catch
                {
                    B12G.C123.X12Z(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(195850)), null);
                }

                return true;
            }

            /// <summary>
            /// Starts from a bundle built for the diagram's FORD value and the client, and fills it
            /// only when the filtered selection yields objects. Both out values start as null and
            /// stay null on the early returns.
            /// </summary>
            public static ayq1.iyqy CreateAssetBundle(object client, object diagram, IEnumerable<eI6b.FI6j> selection, bool includeReferences, out Guid[] referenceIds, bool includeLocked, bool retainIds, bool collectText, out string plainText)
            {
                Mc1u.TVHc.rx filter = new Mc1u.TVHc.rx();
                filter.selection = selection;
                filter.includeLocked = includeLocked;

                ayq1.iyqy bundle = new ayq1.iyqy(((wORE.RORG)diagram).FORD(), ((qsM.MsA)client).DLe9());
                bundle.PyqW(((wORE.RORG)diagram).FORD().kFra());

                plainText = null;
                referenceIds = null;

                // An empty selection returns the bare bundle.
                if (eVaz.mVap.IsEmpty((object)filter.selection))
                {
                    return bundle;
                }

                // Maps each original to its clone. The dyxi call fills it; it is then used to
                // place clones and to build the annotation fragment.
                global::TwoWayCollections.TwoWayDictionary<eI6b.FI6j, eI6b.FI6j> cloneMap = new global::TwoWayCollections.TwoWayDictionary<eI6b.FI6j, eI6b.FI6j>();
                // Takes the diagram's descendants, keeps those that filter.exu accepts, flattens
                // layers and forms a set. The filter holds the selection and the includeLocked
                // flag.
                vyxV.tyxc objects = eIpl.DiagramObjectExtensions.ToObjectSet(eIpl.DiagramObjectExtensions.FlattenLayers(eVaz.mVap.CVkx<eI6b.FI6j>(eIpl.DiagramObjectExtensions.Descendants(((SIDp.xID2)diagram).DiagramObjects, false, true, false, true, false, false, null), new LVaf.gVah<eI6b.FI6j, bool>(filter.exu)), true));
                // Nothing passed the filter, so no objects are added.
                if (objects.IsEmpty())
                {
                    return bundle;
                }

                eI6b.FI6j topmost = eVaz.mVap.WV7Y<eI6b.FI6j>(eVaz.mVap.XVRw<eI6b.FI6j>(objects));
                // When the object picked through XVRw and WV7Y is null, int.MaxValue is passed in
                // place of its eI4e value.
                bundle.nyqQ(topmost != null ? topmost.eI4e() : int.MaxValue);
                bundle.StyleProps = ((qsM.MsA)client).Controller.Style.Props;

                // Diagram-space locations of nested objects, recorded so that each clone can be
                // set back to its original's position after cloning.
                Dictionary<eI6b.FI6j, global::Quaratia.Geometry.Vector2D> locations = new Dictionary<eI6b.FI6j, global::Quaratia.Geometry.Vector2D>();
                foreach (eI6b.FI6j obj in objects)
                {
                    if (obj.OI4z() != diagram)
                    {
                        // Only objects whose parent is a ByMI or an ayMD are recorded. Other
                        // nested objects keep whatever position cloning gives them.
                        if (obj.OI4z() is SyMy.ByMI || obj.OI4z() is uyMC.ayMD)
                        {
                            // The frame lookup through wcFd runs only when the editor's TcbS check
                            // holds; otherwise frame is null and the container branch is tried.
                            SyMy.ByMI frame = ((qsM.MsA)client).Editor.TcbS() ? Mc1u.wcFd(obj) : null;
                            global::Quaratia.Geometry.Vector2D location = obj.FLRY((SIDp.xID2)diagram);
                            locations[obj] = location;
                            if (frame != null)
                            {
                                // The offset is keyed by the original's id: LocationInDiagram plus
                                // the position relative to the frame, or else relative to an lyA4
                                // container. If there is neither, no offset is stored.
                                bundle.ObjectIdToEditorOffset[obj.bORZ()] = obj.LocationInDiagram + obj.FLRY(frame);
                            }
                            else
                            {
                                HyA8.lyA4 container = obj.OI4z() as HyA8.lyA4;
                                if (container != null)
                                {
                                    bundle.ObjectIdToEditorOffset[obj.bORZ()] = obj.LocationInDiagram + obj.FLRY(container);
                                }
                            }
                        }
                    }
                }

                // Cloning uses the diagram's FORD value and the retainIds flag, and fills cloneMap
                // as it runs.
                vyxV.tyxc clones = new vyxV.tyxc(objects.dyxi(((wORE.RORG)diagram).FORD(), cloneMap, retainIds));
                foreach (eI6b.FI6j original in locations.Keys)
                {
                    // Reads the clone for each recorded original from cloneMap and places it at
                    // the original's diagram location through lL6g, passing the clone itself as a
                    // one-item sequence.
                    eI6b.FI6j clone = cloneMap[original];
                    clone.lL6g(locations[original], eVaz.mVap.yVDZ<eI6b.FI6j>(clone), true);
                }

                // The diagram's bIC6 builds the annotation fragment from the original-to-clone
                // map.
                bundle.AnnTreeFrag = CreateAnnotationFragment(cloneMap, diagram);
                bundle.AyqO(clones);

                Quaratia.DocumentModel.Objects.DynamicPanel panel;
                // When EV7h finds a DynamicPanel among the originals, that panel's id is stored as
                // CopiedSinglePanelId.
                if (eVaz.mVap.EV7h<Quaratia.DocumentModel.Objects.DynamicPanel>(objects, out panel))
                {
                    bundle.CopiedSinglePanelId = panel.bORZ();
                }

                if (includeReferences)
                {
                    // Each id from uyx3 is looked up through the client, and ids with no match are
                    // skipped. referenceIds still lists every id, so it can hold more ids than
                    // there are copied references.
                    ArrayList ids = clones.uyx3(true, true);
                    List<uOlo.mOlh> references = new List<uOlo.mOlh>();
                    foreach (Guid id in ids)
                    {
                        uOlo.mOlh reference = ((qsM.MsA)client).hLn7().gODS(id);
                        if (reference != null)
                        {
                            // Each found reference is copied into the diagram's FORD context
                            // before it is added.
                            references.Add((uOlo.mOlh)reference.Copy(((wORE.RORG)diagram).FORD()));
                        }
                    }
                    bundle.nyqH(references);
                    RegisterReferences(client, references);
                    // ArrayList.ToArray with typeof(Guid) throws InvalidCastException if any
                    // element is not a Guid.
                    referenceIds = (Guid[])ids.ToArray(typeof(Guid));
                }

                if (collectText)
                {
                    // Joins nyxd of the original objects with the static exz selector; plainText
                    // stays null when collectText is false.
                    plainText = eVaz.mVap.yVCi<eI6b.FI6j>(objects.nyxd(), new LVaf.gVah<eI6b.FI6j, string>(Mc1u.TVHc.ry.exv.exz));
                }

                return bundle;
            }

            private static void RegisterReferences(object client, object references)
            {
                ((qsM.MsA)client).QLna().yymS((ICollection)references);
            }

            private static KIK0.AnnotationCollection CreateAnnotationFragment(IDictionary<eI6b.FI6j, eI6b.FI6j> cloneMap, object diagram)
            {
                return ((SIDp.xID2)diagram).bIC6(cloneMap, null);
            }

            /// <summary>
            /// Returns false only when there is no diagram. Every other path returns true, whether
            /// or not anything was inserted.
            /// </summary>
            public bool Paste(global::Quaratia.Geometry.Vector2D? location = null)
            {
                // Holds this and the location, and is passed by ref to xVHQ, so that call works on
                // the same instance.
                Mc1u.TVHc.rz scope = new Mc1u.TVHc.rz();
                scope.eyc = this;
                scope.location = location;

                if (Diagram == null)
                {
                    return false;
                }

                // Every entry is read up front; the branches below then pick one format by
                // priority.
                G1Ch.m1Cm transferObject = B12G.C123.O127().uL2e().wLKc();
                byte[] bundleBytes = transferObject.H1Cf(I1Cp.F1C2.Q1Cz) as byte[];
                // The single picture entry is tried as an image, a url string and a url list, and
                // at most one of the three casts succeeds.
                object picture = transferObject.g1CQ(typeof(EAkj.xAkT));
                EAkj.xAkT image = picture as EAkj.xAkT;
                string url = picture as string;
                List<string> urls = picture as List<string>;
                // When the first text key holds no string, the second key is used.
                string text = transferObject.H1Cf(lLQ0.ELQe.ULf1(113312)) as string;
                if (text == null)
                {
                    text = transferObject.H1Cf(lLQ0.ELQe.ULf1(79278)) as string;
                }
                c17M.P17A richText = DAqb.rAqj.EALq(transferObject, Diagram.FORD());
                MemoryStream textStream = transferObject.H1Cf(lLQ0.ELQe.ULf1(213178)) as MemoryStream;
                string plainText = textStream != null ? new StreamReader(textStream).ReadToEnd() : null;
                string linkText = transferObject.H1Cf(lLQ0.ELQe.ULf1(213188)) as string;
                string svg = transferObject.H1Cf(lLQ0.ELQe.ULf1(71892)) as string;
                string svgPrefix = lLQ0.ELQe.ULf1(213208);
                byte[] styleBytes = transferObject.H1Cf(lLQ0.ELQe.ULf1(82964)) as byte[];

                // Bundle bytes win over every other format. The fourth argument is false here,
                // while PasteIncludingLocked passes true.
                if (bundleBytes != null)
                {
                    pVHY(bundleBytes, transferObject.H1Cf(lLQ0.ELQe.ULf1(213128)) as Guid[], true, false, scope.location);
                }
                else
                {
                    Quaratia.DocumentModel.Objects.DynamicPanel panel;
                    // If the K1C8 check fails, there are no style bytes and EV7h finds a
                    // DynamicPanel in the selection, the editor's RcLH gets that panel's
                    // CurrentPanelDiagram before anything is pasted.
                    if (!K1C8.b1C4.S1CJ(transferObject) && styleBytes == null && eVaz.mVap.EV7h<Quaratia.DocumentModel.Objects.DynamicPanel>(Selection, out panel))
                    {
                        Editor.RcLH(panel.CurrentPanelDiagram, null);
                    }

                    if (plainText != null)
                    {
                        // Text from the string keys is preferred over the stream text, and the
                        // second argument is true only when such text exists.
                        JIZK.jIZS<string> table = HVHq(text ?? plainText, text != null);
                        // Any result larger than one cell counts as a table, for example 2 rows by
                        // 1 column. A 1 by 1 result falls through to the later formats.
                        if (table.Rows > 1 || table.Columns > 1)
                        {
                            // With no image, the table is pasted directly. With an image, S12e is
                            // called with two localized strings; true pastes the table and false
                            // inserts the image at scale 1.
                            if (image == null || B12G.C123.S12e(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(213226)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(213430))))
                            {
                                wVHF(table);
                            }
                            else
                            {
                                using (image)
                                {
                                    NVHs(image, scope.location, 1d);
                                }
                            }
                            return true;
                        }
                    }

                    // Rich text takes precedence over SVG, links, URLs, images and plain text.
                    if (richText != null)
                    {
                        UVHj(null, richText, scope.location);
                    }
                    else if (!string.IsNullOrEmpty(svg) || !string.IsNullOrEmpty(text) && text.StartsWith(svgPrefix))
                    {
                        // Uses the SVG entry, or else the text after the prefix; an empty result
                        // inserts nothing.
                        string svgText = svg ?? text.Substring(svgPrefix.Length);
                        if (!string.IsNullOrEmpty(svgText))
                        {
                            PasteSvg(svgText, scope.location);
                        }
                    }
                    else if (linkText == null || !xVHQ(linkText, ref scope))
                    {
                        // Reached when there is no link text, or when xVHQ returns false for it.
                        if (url != null)
                        {
                            // A single url is wrapped as a one-item sequence, so the same XVHH
                            // call handles both the single url and the list.
                            XVHH(eVaz.mVap.yVDZ<string>(url), scope.location, false);
                        }
                        else if (urls != null)
                        {
                            XVHH(urls, scope.location, false);
                        }
                        else if (image != null)
                        {
                            using (image)
                            {
                                NVHs(image, scope.location, 1d);
                            }
                        }
                        else if (text != null)
                        {
                            // Text goes to xVHQ first; only a false result leads to table or
                            // plain-text insertion.
                            if (!xVHQ(text, ref scope))
                            {
                                // When a TableCell is selected and the text contains the
                                // ULf1(213462) string, the text is parsed into a table instead of
                                // inserted as text.
                                if (Selection.Count > 0 && Selection[0] is Quaratia.DocumentModel.Objects.TableCell && text.Contains(lLQ0.ELQe.ULf1(213462)))
                                {
                                    wVHF(HVHq(text, true));
                                }
                                else
                                {
                                    UVHj(text, null, scope.location);
                                }
                            }
                        }
                        else if (styleBytes != null)
                        {
                            PasteStyle(styleBytes);
                        }
                        else if (Selection.Count == 1)
                        {
                            // Last resort when exactly one object is selected: an action is built
                            // from its QL6A value with the client's action durations, and the
                            // editor runs it if it is not null.
                            R1w1.D1wy action = Selection[0].QL6A().NyVE(Client.QLna(), null, Quaratia.Client.ClientSettings.ActionDurations, false, false, null, null);
                            if (action != null)
                            {
                                Editor.ycM1(action, false);
                            }
                        }
                    }
                }

                return true;
            }

            /// <summary>
            /// Deserializes a style from the bytes and captures the selection state before any edit
            /// is made. It then applies the per-object edits and finally calls Apply on the style
            /// edit command with that captured state.
            /// </summary>
            public void PasteStyle(byte[] data)
            {
                // The stream is opened read-only over the given bytes.
                MemoryStream stream = new MemoryStream(data, false);
                UO8i.zO8b style = (UO8i.zO8b)Editor.Client.QLna().kyhH(stream, Diagram.FORD(), true, Client.GLnl());
                IgNh.InteractiveBrushTextBox.agNa(style);
                K1oZ.c1oX selectionState = new K1oZ.c1oX(Selection, false);
                foreach (eI6b.FI6j obj in Selection)
                {
                    List<tA1v.lA1f> edits = style.GetEdit<UO8i.zO8b>((Quaratia.Styling.StyleStack<UO8i.zO8b>)obj.wI8D());
                    if (eVaz.mVap.yV7Q<tA1v.lA1f>(edits))
                    {
                        obj.PLR2(edits, false);
                    }
                }
                ((StyleEditCommands.StyleEditCommand)Client.qLnu().TriggerIxStyleEdit.Info).Apply(selectionState, true);
            }

            /// <summary>
            /// Converts the SVG into the bundle's own diagram and fills in large images. It then
            /// turns the target into an offset from the bundle's bounds and hands the bundle to
            /// dVHG.
            /// </summary>
            public void PasteSvg(string svg, global::Quaratia.Geometry.Vector2D? location)
            {
                ayq1.iyqy bundle = new ayq1.iyqy(Diagram.FORD(), Client.DLe9());
                Quaratia.Axvg.Exports.mInA(svg, bundle.Diagram, Diagram.FORD().GLnl());
                Dictionary<eI6b.FI6j, SOWk.CacheableImageSource> images = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.FindLargeImages(bundle.Diagram);
                Dictionary<eI6b.FI6j, SOWk.CacheableImageSource> loadedImages = null;
                // Loading runs only when large images were found. A non-null rgXA result is passed
                // to RUe4 as its three items before the loaded images are collected.
                if (images.Count > 0)
                {
                    kgWp.XgW2 loader = new kgWp.XgW2(Client);
                    loader.TgXI(images);
                    loader.cNUw();
                    if (loader.rgXA() != null)
                    {
                        KUeR.rUeC.RUe4(loader.rgXA().Item1, loader.rgXA().Item2, loader.rgXA().Item3, false);
                    }
                    loadedImages = loader.AgX1();
                }

                if (eVaz.mVap.jV7v<KeyValuePair<eI6b.FI6j, SOWk.CacheableImageSource>>(loadedImages))
                {
                    // A loaded image becomes a VectorShape's back image or an ImageBox's image;
                    // other object types are left unchanged.
                    foreach (KeyValuePair<eI6b.FI6j, SOWk.CacheableImageSource> pair in loadedImages)
                    {
                        Quaratia.DocumentModel.Objects.VectorShape vectorShape = pair.Key as Quaratia.DocumentModel.Objects.VectorShape;
                        if (vectorShape != null)
                        {
                            vectorShape.wI8D().BackImage = pair.Value;
                        }
                        else
                        {
                            Quaratia.DocumentModel.Objects.ImageBox imageBox = pair.Key as Quaratia.DocumentModel.Objects.ImageBox;
                            if (imageBox != null)
                            {
                                imageBox.Image = pair.Value;
                            }
                        }
                    }
                }

                global::Geometry.Rect bounds = bundle.Diagram.Bounds;
                // A given location becomes an offset by subtracting the bounds' corner. For
                // example, location (100,50) with bounds at (20,10) gives (80,40).
                if (location.HasValue)
                {
                    location = location.Value - bounds.Location;
                }
                else
                {
                    // With no location, the bounds are centered in VisibleArea, and the offset
                    // comes from that rectangle's corner after Min with zero, minus the bounds'
                    // corner.
                    global::Geometry.Rect visible = eAZd.PAZt.Center(bounds, VisibleArea);
                    global::Quaratia.Geometry.Vector2D center = visible.Location;
                    location = center.Min(global::Quaratia.Geometry.Vector2D.Zero) - bounds.Location;
                }
                dVHG(bundle, false, location.Value, true, false);
            }

            /// <summary>
            /// Reads the same two text keys as Paste but always parses the text as a table; null or
            /// empty text does nothing.
            /// </summary>
            public void PasteAsTable()
            {
                G1Ch.m1Cm transferObject = B12G.C123.O127().uL2e().wLKc();
                string text = transferObject.H1Cf(lLQ0.ELQe.ULf1(113312)) as string;
                if (text == null)
                {
                    text = transferObject.H1Cf(lLQ0.ELQe.ULf1(79278)) as string;
                }
                if (!string.IsNullOrEmpty(text))
                {
                    wVHF(HVHq(text, true));
                }
            }

            /// <summary>
            /// First calls jcXi(false) on the editor's McTM value when it is a pcXs. Rich text is
            /// reduced to its Text; otherwise the string entry is used, and nothing is inserted
            /// when neither exists.
            /// </summary>
            public void PasteAsPlainText(global::Quaratia.Geometry.Vector2D? location)
            {
                vcX9.pcXs parent = Editor.McTM() as vcX9.pcXs;
                if (parent != null)
                {
                    parent.jcXi(false);
                }

                G1Ch.m1Cm transferObject = B12G.C123.O127().uL2e().wLKc();
                string text = transferObject.H1Cf(lLQ0.ELQe.ULf1(113312)) as string;
                if (text == null)
                {
                    text = transferObject.H1Cf(lLQ0.ELQe.ULf1(79278)) as string;
                }
                c17M.P17A document = DAqb.rAqj.EALq(transferObject, Diagram.FORD());
                if (document != null)
                {
                    UVHj(document.Text, null, location);
                    return;
                }
                if (text != null)
                {
                    UVHj(text, null, location);
                }
            }

            /// <summary>
            /// Inserts at ImageScale, while Paste uses 1. The image is disposed after insertion,
            /// and nothing happens without an image entry.
            /// </summary>
            public void PasteAsImage(global::Quaratia.Geometry.Vector2D? location)
            {
                EAkj.xAkT image = B12G.C123.O127().uL2e().wLKc().g1CQ(typeof(EAkj.xAkT)) as EAkj.xAkT;
                if (image != null)
                {
                    using (image)
                    {
                        NVHs(image, location, ImageScale);
                    }
                }
            }

            /// <summary>
            /// Only bundle bytes are used, with true where Paste passes false; all other formats
            /// are ignored.
            /// </summary>
            public void PasteIncludingLocked(global::Quaratia.Geometry.Vector2D? location)
            {
                G1Ch.m1Cm transferObject = B12G.C123.O127().uL2e().wLKc();
                byte[] byteArray = transferObject.H1Cf(I1Cp.F1C2.Q1Cz) as byte[];
                if (byteArray != null)
                {
                    Guid[] referenceIds = transferObject.H1Cf(lLQ0.ELQe.ULf1(213128)) as Guid[];
                    pVHY(byteArray, referenceIds, true, true, location);
                }
            }

            /// <summary>
            /// Deserializes the bundle and applies its annotation fragment to the selected objects
            /// that eya accepts, as one editor action; without bundle bytes nothing happens.
            /// </summary>
            public void PasteAsAnnotation()
            {
                byte[] byteArray = B12G.C123.O127().uL2e().wLKc().H1Cf(I1Cp.F1C2.Q1Cz) as byte[];
                if (byteArray == null)
                {
                    return;
                }

                MemoryStream memoryStream = new MemoryStream(byteArray, false);
                ayq1.iyqy bundle = (ayq1.iyqy)Client.QLna().kyhH(memoryStream, Diagram.FORD(), true, Client.GLnl());
                HIz6.TopLevelObjectList selection = Selection;
                List<eI6b.FI6j> targets = eVaz.mVap.lVD1<eI6b.FI6j>(eVaz.mVap.CVkx<eI6b.FI6j>(selection, new LVaf.gVah<eI6b.FI6j, bool>(Mc1u.TVHc.ry.exv.eya)));
                // The action runs only when yV7Q accepts the target list and CIKP holds for the
                // fragment.
                if (eVaz.mVap.yV7Q<eI6b.FI6j>(targets) && bundle.AnnTreeFrag.CIKP())
                {
                    Editor.ycM1(C1Gg.F1Gr.d1GV(Editor.Diagram, bundle.AnnTreeFrag, targets), true);
                }
            }
        }
    }
}
