/*
 * Adds helpers to the partial RMZ class and the nested WW6 clipboard handler. The helpers find the
 * enclosing panel of an object, test widgets against positions and sets, set flags, and move
 * objects together with connectors. To copy, WW6 has fynJ clone the selected objects into a
 * package, recording editor offsets, masters and CSV text. CopyToClipboard then serializes that
 * package into a data object, adds text and possibly a rendered image, and puts it on the
 * clipboard. Paste reads the clipboard back and takes the first matching path, with a serialized
 * package ahead of tables, vector shapes, JSON, port data, images, text, styles and single-widget
 * edits. OynO builds a package from JSON, swaps in optimized images and positions it before
 * handing it to PasteData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;

namespace PM6
{
    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        /// <summary>
        /// Walks upward from item and returns the first cYx whose p0gZ() holds. Each step moves to
        /// the M0TD() of the item's PCYZ() owner. The walk ends with null when the owner or parent
        /// is null, or when the parent is not an oFz. Any item reached that is not a matching cYx
        /// must be an oFz, because the explicit cast on the owner lookup throws
        /// InvalidCastException otherwise.
        /// </summary>
        public static yYd.cYx vMrx(object item)
        {
            while (item != null)
            {
                yYd.cYx widget = item as yYd.cYx;
                if (widget != null && widget.p0gZ())
                {
                    return widget;
                }
                YJv.oJ2 owner = ((OYs.oFz)item).PCYZ();
                pJE.tJh parent = owner != null ? owner.M0TD() : null;
                // A parent of any other type becomes null here, which ends the loop.
                item = parent as OYs.oFz;
            }
            return null;
        }

        /// <summary>
        /// A widget is eligible only if h0yX() holds, it is not a Connector, it is not the GetOpenContainerWidget()
        /// widget, and its W0TY() key is in jMp5().
        /// </summary>
        private bool IsEligible(YJv.oJ2 widget)
        {
            if (!widget.h0yX())
                return false;
            if (widget is Connector)
                return false;
            if (widget == GetOpenContainerWidget())
                return false;
            return jMp5().Contains(widget.W0TY());
        }

        private bool IsOtherPanel(yYd.cYx panel) { return panel != mMz1(); }

        private bool IsOtherDynamicPanel(DynamicPanel panel) { return panel != GetOpenDynamicPanel(); }

        private void SetSuppressed(bool value)
        {
            uytu = value;
        }

        private bool IsInActiveSet(YJv.oJ2 widget)
        {
            return jMp5().Contains(widget.W0TY());
        }

        /// <summary>
        /// Forwards to IsSelected with the fixed flags false and true.
        /// </summary>
        private bool CheckWidget(YJv.oJ2 widget)
        {
            return IsSelected(widget, false, true);
        }

        private void SetTracking(bool value)
        {
            eytU = value;
        }

        private void SetModified(bool value)
        {
            mytY = value;
        }

        private void SetHandled(bool value)
        {
            QytN = value;
        }

        /// <summary>
        /// True when the widget's top edge is at or past the reference Y, which is DMLM().Y plus
        /// the padding offset's Y. For example, 100 + 10 gives 110, so a top of 110 passes and a
        /// top of 109 does not.
        /// </summary>
        private bool IsBelowOrigin(YJv.oJ2 widget)
        {
            gxqi.Qxqy bounds = widget.SizingRect.BoundingRect;
            return bounds.Top >= DMLM().Y + GetContainerPaddingOffset().Y;
        }

        /// <summary>
        /// The mirror test uses the bottom edge against the same reference. A widget spanning 100
        /// to 120 against a reference of 110 fails both this test and IsBelowOrigin.
        /// </summary>
        private bool IsAboveOrigin(YJv.oJ2 widget)
        {
            gxqi.Qxqy bounds = widget.SizingRect.BoundingRect;
            return bounds.Bottom <= DMLM().Y + GetContainerPaddingOffset().Y;
        }

        /// <summary>
        /// Tests the stored point qyhh against the panel's rectangle as fitted in the editor.
        /// </summary>
        private bool ContainsStoredPoint(yYd.cYx panel)
        {
            gxqi.Qxqy bounds = panel.FitBoundingRectInEditor();
            return bounds.Contains(qyhh);
        }

        private void SetCaptured(bool value)
        {
            lyhb = value;
        }

        private void ClearState()
        {
            HMLN(false);
        }

        /// <summary>
        /// The connectors from yyh2.UvyC are merged into move.objects, and the scope returned with
        /// them is disposed only after every object has moved. Each object is moved by the same
        /// offset and receives the whole set, so every move is told which other objects move with
        /// it.
        /// </summary>
        private void MoveWithConnectors(ref RMZ.ud move)
        {
            using (Disposables.DisposableAction scope = yyh2.UvyC(out List<Connector> connectors))
            {
                // UnionWith adds only connectors that are not already in the set, so none is moved
                // twice.
                move.objects.UnionWith(connectors);
                foreach (var item in move.objects)
                {
                    item.Move(move.offset, move.objects, Diagram.uCEn().EditAllAdaptive, false, true);
                }
            }
        }

        private void SetActive(bool value)
        {
            oytc = value;
        }

        internal partial class WW6 : RMZ.VWR
        {
            /// <summary>
            /// sourceId and sourceOffset are cleared together by IynW. All ids start as Guid.Empty
            /// in the constructor.
            /// </summary>
            private Guid sourceId;
            private global::Geometry.Vector2D sourceOffset;
            private Guid targetId;
            private Guid containerId;
            private static readonly PName[] CopiedProperties;
            private global::Geometry.Vector2D dragOffset;
            private bool isDragging;
            internal static RMZ.WW6 Instance;
            // Cascade state: the last paste id, its offset, and the clipboard paste id with its copied panel id.
            private Guid myn2;
            private global::Geometry.Vector2D zynf;
            private Guid hyn5;
            private Guid Eyne;

            /// <summary>
            /// The scale passed to package.I0PM when the clipboard image is rendered: 1.0 on Mac
            /// and 2.0 on other systems.
            /// </summary>
            private static double ImageScale
            {
                get
                {
                    if (AppRuntime.AppHost.OperatingSystem == Quaratia.Platform.OS.Mac)
                    {
                        return 1.0;
                    }
                    else
                    {
                        return 2.0;
                    }
                }
            }

            /// <summary>
            /// Starts with empty ids and a zero offset, and subscribes this instance's handlers to
            /// two events of Editor.mywd.
            /// </summary>
            public WW6(RMZ shortcutContext)
            : base(shortcutContext)
            {
                sourceId = Guid.Empty;
                sourceOffset = global::Geometry.Vector2D.Zero;
                targetId = Guid.Empty;
                containerId = Guid.Empty;

                Editor.mywd.TextChanged += OnCanvasMouseEnter;
                Editor.mywd.EnabledChanged += OnCanvasMouseLeave;
            }

            public void IynW()
            {
                sourceOffset = global::Geometry.Vector2D.Zero;
                sourceId = Guid.Empty;
            }

            private gxqi.Qxqy VisibleArea { get { return Editor.aMjO(); } }

            /// <summary>
            /// Selection must hold at least one item, since Selection[0] is offered to
            /// Editor.pMp3().Copy first. When that call returns true, the general package copy is
            /// skipped.
            /// </summary>
            public bool Copy(bool copyText = false) // copy
            {
                if (Editor.pMp3().Copy(Selection[0]))
                {
                    return true;
                }
                return CopyToClipboard(Client, Diagram, Selection, Editor.IsOwnerEnabled(), copyText);
            }

            /// <summary>
            /// Always returns true, even when placing the data on the clipboard fails. Exactly one
            /// package is produced: either a table-cell package from CopyTableCells or a full
            /// package from fynJ that includes masters and text.
            /// </summary>
            internal static bool CopyToClipboard(object client, object diagram, IEnumerable<YJv.oJ2> selection, bool renderAll, bool copyText = false)
            {
                Guid[] masterIds = null;
                // When CopyTableCells yields a package, masterIds stays null and the text comes from it,
                // so no masters are gathered.
                gYu.LYq package = lMo.IMY.CopyTableCells(selection, client, out string text);
                if (package == null)
                {
                    package = fynJ(client, diagram, selection, true, out masterIds, true, true, true, out text);
                }

                // Serialize the copied data and add it to the data object
                Stream packageStream = AppRuntime.AppHost.Services.WClT();
                zzz.yzm writer = new zzz.yzm(package, null);
                writer.Kmy5(Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling.SaveAllInternally);
                writer.fmMN();
                global::Quaratia.Platform.ObjectPersistence.Save(writer, packageStream);

                I2Z.b24 dataObject = new I2Z.b24(true);
                // Paste reads this same format back as a byte array, and a non-null value there
                // takes priority over every other clipboard content.
                dataObject.gvR4(R2i.w2y.XvRI, KVB.pVo.oT3o(packageStream));
                // The master ids go under the key that Paste passes to PasteObjects, and they are
                // null for table-cell packages.
                dataObject.gvR4(wxDc.FxDB.bJku(208286), masterIds);

                if (global::MelsaVan.StringExtensions.IsNotEmpty(text))
                {
                    MemoryStream textStream = new MemoryStream();
                    StreamWriter stream = new StreamWriter(textStream);
                    // With AutoFlush on, each Write reaches the MemoryStream at once, so the
                    // writer needs no explicit flush before the stream is stored.
                    stream.AutoFlush = true;
                    // Trailing newlines are removed, so "a,b\n1,2\n" is stored as "a,b\n1,2".
                    stream.Write(text.TrimEnd('\n'));
                    dataObject.gvR4(wxDc.FxDB.bJku(208336), textStream);
                    // Paste uses this tab-separated copy as its fallback text key. For example,
                    // "a,b" becomes "a\tb" here.
                    if (copyText)
                    {
                        dataObject.gvR4(wxDc.FxDB.bJku(80194), text.Replace(',', '\t'));
                    }
                }

                // If package is small enough, write an image to the clipboard
                if (G2e.a2K.OvxN(AppRuntime.AppHost.Options.wCns()) ||
                    package.DiagramObjects.g0W5().pWy1() < 2.5e+07)
                {
                    using (ox7b.IImage bitmapValue = package.I0PM(renderAll, ImageScale))
                    {
                        dataObject.gvR4(wxDc.FxDB.bJku(66654), bitmapValue);
                    }
                }

                // Put package on the clipboard
                try
                {
                    // Any exception from placing the data object is caught and turned into a
                    // warning message, so Copy still reports success.
                    AppRuntime.AppHost.Services.qCt5().mCnH(dataObject);
                }
                catch
                {
                    AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(190050)), null);
                }
                return true;
            }

            /// <summary>
            /// Returns a package bound to the diagram's Vmsi() and the client's qCQ9(). When the
            /// selection is empty or matches no flattened diagram object, the package is returned
            /// without objects and both out values are null. masterIds is set only when
            /// includeMasters is true, and text only when includeText is true.
            /// </summary>
            public static gYu.LYq fynJ(object client, object diagram, IEnumerable<YJv.oJ2> selection, bool includeMasters, out Guid[] masterIds, bool includeLocked, bool cloneOption, bool includeText, out string text)
            {
                gYu.LYq package = new gYu.LYq(((pxsC.gxsT)diagram).Vmsi(), ((hdw.Xdn)client).qCQ9());
                package.q0Pl(((pxsC.gxsT)diagram).Vmsi().WCEd());
                text = null;
                masterIds = null;
                if (Wgh.zgc.IsEmpty(selection))
                {
                    return package;
                }

                global::TwoWayCollections.TwoWayDictionary<YJv.oJ2, YJv.oJ2> clones = new global::TwoWayCollections.TwoWayDictionary<YJv.oJ2, YJv.oJ2>();
                // Flattens the diagram's objects, keeps those present in selection, flattens
                // layers and builds the object set. The objects therefore come from the diagram,
                // not from selection directly.
                nF8.qFa objects = LJz.DiagramObjectExtensions.ToObjectSet(LJz.DiagramObjectExtensions.FlattenLayers(
                    Wgh.zgc.bTuF<YJv.oJ2>(
                        LJz.DiagramObjectExtensions.FlattenObjects(((pJE.tJh)diagram).DiagramObjects, false, true, false, true, false, false, null),
                        widget => selection.Contains(widget)), true));
                if (objects.IsEmpty())
                {
                    return package;
                }

                // The package gets the U0TJ() value of the object that RTqu picks from the qT4b
                // ordering, or int.MaxValue when that yields null.
                YJv.oJ2 last = Wgh.zgc.RTqu<YJv.oJ2>(Wgh.zgc.qT4b<YJv.oJ2>(objects));
                package.T0P1(last == null ? int.MaxValue : last.U0TJ());
                package.StyleProps = ((hdw.Xdn)client).Controller.Style.Props;

                // Offload information about the widget's editor location. Currently only relevant for panels.
                Dictionary<YJv.oJ2, global::Geometry.Vector2D> offsets = new Dictionary<YJv.oJ2, global::Geometry.Vector2D>();
                // Only objects whose parent is not the diagram itself and is a cYx or yYH get an
                // offset. The offset is kept to move their clone later. Their editor location is
                // recorded by EmsJ() id relative to the editor panel from NMrR when the editor's
                // FMzQ() holds, or else relative to the parent when it is an oFz.
                foreach (YJv.oJ2 widget in objects)
                {
                    if (widget.M0TD() != (pJE.tJh)diagram &&
                        (widget.M0TD() is yYd.cYx || widget.M0TD() is zYA.yYH))
                    {
                        yYd.cYx editorPanel = ((hdw.Xdn)client).Editor.FMzQ() ? RMZ.NMrR(widget) : null;
                        global::Geometry.Vector2D offset = widget.OffsetToEditorDiagram((pJE.tJh)diagram);
                        offsets[widget] = offset;
                        if (editorPanel != null)
                        {
                            package.ObjectIdToEditorOffset[widget.EmsJ()] = widget.LocationInDiagram + widget.OffsetToEditorDiagram(editorPanel);
                        }
                        else
                        {
                            OYs.oFz container = widget.M0TD() as OYs.oFz;
                            if (container != null)
                            {
                                package.ObjectIdToEditorOffset[widget.EmsJ()] = widget.LocationInDiagram + widget.OffsetToEditorDiagram(container);
                            }
                        }
                    }
                }

                // M0Wx clones the objects and fills clones with original-to-copy pairs, which the
                // offset loop and the annotation tree both read.
                nF8.qFa copies = new nF8.qFa(objects.M0Wx(((pxsC.gxsT)diagram).Vmsi(), clones, cloneOption));

                // Each offset key comes from objects, so this relies on clones having an entry for
                // every such original; a missing one throws KeyNotFoundException. Each clone is
                // moved alone, with itself as the only member of the moving set.
                foreach (YJv.oJ2 original in offsets.Keys)
                {
                    YJv.oJ2 copy = clones[original];
                    copy.MoveAdaptive(offsets[original], Wgh.zgc.WTqS<YJv.oJ2>(copy), true);
                }

                package.AnnTreeFrag = CreateAnnotationTree(clones, diagram);
                package.P0Pt(copies);
                // CopiedSinglePanelId is set only when rTqR reports a DynamicPanel among the
                // copied objects.
                if (Wgh.zgc.rTqR<DynamicPanel>(objects, out DynamicPanel singlePanel))
                {
                    package.CopiedSinglePanelId = singlePanel.EmsJ();
                }

                if (includeMasters)
                {
                    // populate master file with all masters used
                    ArrayList embedded = copies.t0Wg(true, true);
                    List<vzf.wzO> masters = new List<vzf.wzO>();
                    // An id whose master Wm04 cannot resolve is left out of the package's masters
                    // but stays in masterIds.
                    foreach (Guid masterId in embedded)
                    {
                        vzf.wzO master = ((hdw.Xdn)client).rCA5().Wm04(masterId);
                        if (master != null)
                        {
                            masters.Add((vzf.wzO)master.Copy(((pxsC.gxsT)diagram).Vmsi()));
                        }
                    }
                    package.S0Pm(masters);

                    // The same master copies stored in the package are also handed to the client
                    // through PCAU().S0dM.
                    AddMasters(client, masters);

                    masterIds = (Guid[])embedded.ToArray(typeof(Guid));
                }
                if (includeText)
                {
                    List<YJv.oJ2> allObjects = objects.l0WK();
                    // The text is built by iT4y from each copied object's GetCsv() result.
                    text = Wgh.zgc.iT4y<YJv.oJ2>(allObjects, static widget => widget.GetCsv());
                }
                return package;
            }

            private static void AddMasters(object client, object masters)
            {
                ((hdw.Xdn)client).PCAU().S0dM((ICollection)masters);
            }

            private static NJe.DJK CreateAnnotationTree(IDictionary<YJv.oJ2, YJv.oJ2> clones, object diagram)
            {
                return ((pJE.tJh)diagram).G0wD(clones, null);
            }

            /// <summary>
            /// Returns false only when there is no diagram, and true on every other path whatever
            /// was pasted.
            /// </summary>
            public bool Paste(global::Geometry.Vector2D? location = null)
            {
                if (Diagram == null)
                {
                    return false;
                }
                // TryPastePortData reads the paste location through this closure struct.
                sd portState = new sd { ezp = this, location = location };

                I2Z.b24 dataObject = AppRuntime.AppHost.Services.qCt5().fC6y();
                byte[] packageBytes = dataObject.BvRB(R2i.w2y.XvRI) as byte[];
                object imageData = dataObject.cvRW(typeof(ox7b.IImage));
                ox7b.IImage bitmap = imageData as ox7b.IImage;
                string imageText = imageData as string;
                List<string> imageFiles = imageData as List<string>;
                // When the primary text key is absent, the tab-separated text written by
                // CopyToClipboard with copyText is used instead.
                string text = dataObject.BvRB(wxDc.FxDB.bJku(114204)) as string;
                if (text == null)
                {
                    text = dataObject.BvRB(wxDc.FxDB.bJku(80194)) as string;
                }
                Y2a.I2u vectorShape = DalvoBex.LxHj.ImGG(dataObject, Diagram.Vmsi());
                MemoryStream textStream = dataObject.BvRB(wxDc.FxDB.bJku(208336)) as MemoryStream;
                string packageText;
                if (textStream != null)
                {
                    packageText = new StreamReader(textStream).ReadToEnd();
                }
                else
                {
                    packageText = null;
                }
                string directText = dataObject.BvRB(wxDc.FxDB.bJku(208346)) as string;
                string widgetJson = dataObject.BvRB(wxDc.FxDB.bJku(72976)) as string;
                string jsonPrefix = wxDc.FxDB.bJku(208366);
                byte[] styleBytes = dataObject.BvRB(wxDc.FxDB.bJku(83880)) as byte[];

                // A serialized package is pasted with its stored master ids, and no other
                // clipboard format is considered.
                if (packageBytes != null)
                {
                    PasteObjects(packageBytes, dataObject.BvRB(wxDc.FxDB.bJku(208286)) as Guid[], true, false, location);
                    return true;
                }

                DynamicPanel panelTarget;
                // When the data fails the JvRE check, holds no style bytes, and a DynamicPanel is
                // found in the selection, the editor switches to that panel's current diagram
                // before the remaining paths run.
                if (!E2b.M2R.JvRE(dataObject) &&
                    styleBytes == null &&
                    Wgh.zgc.rTqR<DynamicPanel>(Selection, out panelTarget))
                {
                    Editor.eM6m(panelTarget.CurrentPanelDiagram, null);
                }

                // Plain text is preferred as the table source, with the package text as the
                // fallback. The second argument tells ParseTable which of the two it got.
                if (packageText != null)
                {
                    string tableSource = text;
                    if (text == null)
                    {
                        tableSource = packageText;
                    }

                    YJa.Grid<string> table = ParseTable(tableSource, text != null);
                    // Only grids larger than one cell are handled here. A 1×1 result falls through
                    // to the later paths. If a bitmap is also present, the user's answer picks
                    // between the table and the image at scale 1.
                    if (table.Rows > 1 || table.Columns > 1)
                    {
                        if (bitmap == null ||
                            AppRuntime.AppHost.AskYesQuestion(hVv.VV2.DT1g(wxDc.FxDB.bJku(208384)), hVv.VV2.DT1g(wxDc.FxDB.bJku(208588))))
                        {
                            PasteTable(table);
                        }
                        else
                        {
                            using (bitmap)
                                Vyng(bitmap, location, 1d);
                        }
                        return true;
                    }
                }

                if (vectorShape != null)
                {
                    PasteText(null, vectorShape, location);
                }
                else if (!string.IsNullOrEmpty(widgetJson) || !string.IsNullOrEmpty(text) && text.StartsWith(jsonPrefix))
                {
                    string json = widgetJson;
                    if (widgetJson == null)
                    {
                        // The prefix is stripped, so the text "prefix{...}" yields "{...}". An
                        // empty remainder pastes nothing.
                        json = text.Substring(jsonPrefix.Length);
                    }
                    if (!string.IsNullOrEmpty(json))
                    {
                        OynO(json, location);
                    }
                }
                else if (directText == null || !TryPastePortData(directText, ref portState))
                {
                    if (imageText != null)
                    {
                        // A single image string is wrapped into a one-item list so it goes down
                        // the same path as a list of files.
                        aynk(Wgh.zgc.WTqS<string>(imageText), location, false);
                    }
                    else if (imageFiles != null)
                    {
                        aynk(imageFiles, location, false);
                    }
                    else if (bitmap != null)
                    {
                        using (bitmap)
                            Vyng(bitmap, location, 1d);
                    }
                    else if (text != null)
                    {
                        // Text that TryPastePortData does not handle becomes table cells only when a TableCell
                        // is selected and the text contains the separator. Otherwise it is pasted
                        // as a text widget.
                        if (!TryPastePortData(text, ref portState))
                        {
                            if (Selection.Count > 0 && Selection[0] is TableCell && text.Contains(wxDc.FxDB.bJku(208620)))
                            {
                                PasteTable(ParseTable(text, true));
                            }
                            else
                            {
                                PasteText(text, null, location);
                            }
                        }
                    }
                    else if (styleBytes != null)
                    {
                        syn4(styleBytes);
                    }
                    else if (Selection.Count == 1)
                    {
                        // The last case applies when exactly one widget is selected. The edit
                        // built by jCaS().S04v runs only if it is not null.
                        global::MelsaVanLib.Edits.CommandEditBase note = Selection[0].jCaS().S04v(Client.PCAU(), null, pdN.Yd3.CB0(), false, false, null, null);
                        if (note != null)
                            Editor.mMUh(note, false);
                    }
                }

                return true;
            }

            /// <summary>
            /// Loads styles from the bytes through a read-only stream and prepares them with KtrS.
            /// Each selected widget is compared against its own style stack, and its style is set
            /// only when PTqx accepts the computed edits. The style-edit trigger receives arguments
            /// built from the selection before the loop.
            /// </summary>
            public void syn4(byte[] styleData)
            {
                MemoryStream styleStream = new MemoryStream(styleData, false);
                HxxX.lxxp styles = (HxxX.lxxp)Editor.Client.PCAU().e0dd(styleStream, Diagram.Vmsi(), true, Client.aCAs());
                YGy.wGb.KtrS(styles);
                var editArgs = new eh0.dht(Selection, false, null);
                foreach (YJv.oJ2 widget in Selection)
                {
                    List<dxd7.PropertyValue> edits = styles.GetEdit<HxxX.lxxp>((nxxY.StyleStack<HxxX.lxxp>)widget.r00O());
                    if (Wgh.zgc.PTqx<dxd7.PropertyValue>(edits))
                    {
                        widget.SetStyle(edits, false);
                    }
                }
                ((LxTE.yxTh)Client.DCA6().TriggerIxStyleEdit.Info).nWdN(editArgs, true);
            }

            /// <summary>
            /// Imports the JSON into a fresh package diagram and collects its image assets. When
            /// there are any, it runs ImageOptimizationDialog and reports a failed document through
            /// VswQ. Optimized images replace the background image of VectorShape items and the
            /// image of ImageBox items.
            /// </summary>
            public void OynO(string json, global::Geometry.Vector2D? location)
            {
                gYu.LYq package = new gYu.LYq(Diagram.Vmsi(), Client.qCQ9());
                Quaratia.Axvg.Exports.AddObjectsFromJson(json, package.Diagram, Diagram.Vmsi().aCAs());
                Dictionary<YJv.oJ2, BmV.ImageAsset> images = hKg.eKU.PyKC(package.Diagram);
                Dictionary<YJv.oJ2, BmV.ImageAsset> importedImages = null;
                if (images.Count > 0)
                {
                    gjp.ImageOptimizationDialog importer = new gjp.ImageOptimizationDialog(Client);
                    importer.SourceImages = images;
                    importer.Khp2();
                    if (importer.FailedDocument != null)
                        g0X.r0p.VswQ(importer.FailedDocument.Item1, importer.FailedDocument.Item2, importer.FailedDocument.Item3, false);
                    importedImages = importer.OptimizedImages;
                }
                if (Wgh.zgc.tTqa(importedImages))
                {
                    foreach (var item in importedImages)
                    {
                        if (item.Key is VectorShape vectorShape)
                            vectorShape.r00O().BackImage = item.Value;
                        else if (item.Key is ImageBox imageBox)
                            imageBox.Image = item.Value;
                    }
                }
                gxqi.Qxqy bounds = package.Diagram.Bounds;
                // A given location becomes an offset that puts the package bounds' top-left corner
                // at that point. For example, bounds at (50,30) and a location of (200,100) give
                // (150,70).
                if (location.HasValue)
                    location -= bounds.Location;
                else
                {
                    // Without a location, the bounds are centered in the visible area, and the
                    // centered corner is passed through Min with Vector2D.Zero before the bounds'
                    // location is subtracted.
                    gxqi.Qxqy centered = exQj.dxQC.Center(bounds, VisibleArea);
                    location = centered.Location.Min(global::Geometry.Vector2D.Zero) - bounds.Location;
                }

                // Both branches above assign location, so reading location.Value here cannot fail.
                PasteData(package, false, location.Value, true, false);
            }
        }
    }
}
