/*
 * Builds undoable add edits that put diagram objects into the editor's active diagram, and handles
 * library items and masters dropped onto the canvas. DMYs is the main entry: it sets up reference
 * objects, gets an add edit from NMYB, and wraps it with link and ordering edits when needed
 * before passing it to mMUh. Drops go through UMYq. A master goes to FMYR; any other library item
 * first copies styles, variables and annotation fields into the project (JMY4) if it comes from a
 * widget library, then goes to CMYO. FMYR and CMYO both build a temporary diagram and paste it
 * through EMYu. BMYa runs on each drag-over: it converts the pointer position, lets BMYi switch
 * the open dynamic panel state, updates drop feedback, and then notifies every diagram mode in
 * oyw2.
 */
using Quaratia;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Ix7j;
using exQj;
using Qc5;
using MelsaVan.Quaratia;
using dFt;
using GnV;
using PM6;
using ugr;
using NJe;
using xFg;
using RFO;
using c8N;
using vzf;
using gxqi;
using HxxX;
using IFe;
using gYu;
using czA;
using cSr;
using lcK;
using YJv;
using yFn;
using wEP;
using YJW;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using global::MelsaVanLib.Edits;
using pJE;
using MelsaVan;
using pxsC;
using ipv;
using Jr9;
using HgT;
using YgM;
using Wintellect.PowerCollections;
using static Quaratia.Constants.PName;
using K4os.Compression.LZ4;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using System.Net.Http;
using ICSharpCode.SharpZipLib.Zip;
using System.Text.Json.Nodes;
using System.Text.Json;
using SharpDX;
using SharpDX.DXGI;
using SharpDX.Direct2D1;
using SharpDX.Direct3D11;
using SharpDX.DirectComposition;
using Device = SharpDX.Direct3D11.Device;
using Bitmap = SharpDX.Direct2D1.Bitmap;
using AlphaMode = SharpDX.Direct2D1.AlphaMode;
using PixelFormat = SharpDX.Direct2D1.PixelFormat;
using Pt = System.Drawing.Point;
using Factory = SharpDX.DXGI.Factory;
using ImageMagick;
using System.Security.Cryptography.X509Certificates;
using SharpDX.Mathematics.Interop;
using Newtonsoft.Json.Linq;
using System.Xml.Serialization;
using Microsoft.AspNetCore.Hosting;

namespace PM6 {
    /// <summary>
    /// Class representing Quaratia editor abstraction.
    /// </summary>
    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList {
        /// <summary>
        /// Adds a single object by building a list from it and calling DMYs with a zero offset, no
        /// ids, no extras, no object map, no insert index and keepOffset false.
        /// </summary>
        public global::MelsaVanLib.Edits.CommandEditBase qMYv(YJv.oJ2 item)
        {
            RMZ editor = this;

            System.Collections.Generic.List<YJv.oJ2> items = Wgh.zgc.WTqS<YJv.oJ2>(item);
            global::Geometry.Vector2D defaultOffset;

            defaultOffset = default(global::Geometry.Vector2D);
            global::Geometry.Vector2D offset = defaultOffset;
            System.Nullable<int> insertIndex;

            insertIndex = default(System.Nullable<int>);
            return editor.DMYs(items, offset, null, null, null, insertIndex, false);
        }

        /// <summary>
        /// Returns the edit it submitted: the bare add edit when there are no extras and no insert
        /// index, otherwise a composite. insertIndex, when given, is passed with the objects to
        /// wEP.uEl.vv0n to build an ordering edit. keepOffset is passed to NMYB, which then leaves
        /// the offset unchanged when a Pyho diagram is set.
        /// </summary>
        public global::MelsaVanLib.Edits.CommandEditBase DMYs(System.Collections.Generic.IEnumerable<YJv.oJ2> objects, global::Geometry.Vector2D offset = default, System.Collections.Generic.IEnumerable<System.Guid> ids = null, NJe.DJK extras = null, System.Collections.Generic.Dictionary<YJv.oJ2, YJv.oJ2> objectMap = null, System.Nullable<int> insertIndex = default, bool keepOffset = false)
        {
            // objects is enumerated several times below (Refs, NMYB, vv0n), so it is materialized
            // once here and every step sees the same set.
            objects = Wgh.zgc.ITqD<YJv.oJ2>(objects);

            // Each reference object among the incoming objects gets the client's cache service
            // before the add edit is built from them.
            System.Collections.Generic.IEnumerator<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> references = LJz.DiagramObjectExtensions.Refs(objects).GetEnumerator();

            try
            {
                while (references.MoveNext())
                {
                    references.Current.CacheService = Client.aCAs();
                }
            }
            finally
            {
                if (references != null)
                {
                    references.Dispose();
                }
            }

            // The add edit targets the active layer, and its Diagram is the diagram that the link
            // and order edits below are built against.
            Qc5.tcg addEdit = NMYB(objects, GetActiveLayer(), offset, ids, keepOffset);

            pJE.tJh diagram = addEdit.Diagram;

            lcK.ScS extrasEdit = null;

            // Extras are used only when present and vTXh() holds. They are copied through
            // objectMap into the target diagram's context before the inner-link edit is made from
            // them.
            if (extras != null && extras.vTXh())
            {
                extras = extras.Copy(objectMap, diagram.Vmsi());
                extrasEdit = lcK.ScS.ForInnerLink(diagram, extras, null);
            }

            wEP.uEl orderEdit;

            if (!insertIndex.HasValue)
            {
                orderEdit = null;
            }
            else
            {
                orderEdit = wEP.uEl.vv0n(diagram, objects, insertIndex.Value);
            }

            wEP.uEl indexEdit = orderEdit;
            global::MelsaVanLib.Edits.CommandEditBase result = addEdit;

            // With no extra edits, the add edit is submitted alone. Otherwise the composite starts
            // with the add edit, followed by the link edit and then the order edit, each only if
            // it exists.
            if (extrasEdit == null && indexEdit == null)
            {
                mMUh(addEdit, true);
            }
            else
            {
                gcD.wce composite = new gcD.wce(new global::MelsaVanLib.Edits.CommandEditBase[] { addEdit });

                if (extrasEdit != null)
                {
                    composite.Add(extrasEdit);
                }

                if (indexEdit != null)
                {
                    composite.Add(indexEdit);
                }

                mMUh(composite, true);

                result = composite;
            }

            return result;
        }

        /// <summary>
        /// Builds an edit from objects on the given layer against the diagram that
        /// LJz.DiagramObjectExtensions.Diagram derives from those objects, passing retain through
        /// to Qc5.tcg.K0zl.
        /// </summary>
        private global::MelsaVanLib.Edits.CommandEditBase uMYm(System.Collections.Generic.IEnumerable<YJv.oJ2> objects, Quaratia.DocumentModel.Objects.Layer layer, Quaratia.DocumentModel.RetainAnn retain)
        {
            pJE.tJh diagram = LJz.DiagramObjectExtensions.Diagram(objects);

            return Qc5.tcg.K0zl(objects, diagram, layer, retain);
        }

        /// <summary>
        /// Single-object form of NMYB, always with keepOffset false.
        /// </summary>
        private Qc5.tcg OMYW(YJv.oJ2 item, Quaratia.DocumentModel.Objects.Layer layer, global::Geometry.Vector2D offset = default, System.Collections.Generic.IEnumerable<System.Guid> ids = null)
        {
            return NMYB(Wgh.zgc.WTqS<YJv.oJ2>(item), layer, offset, ids, false);
        }

        /// <summary>
        /// Chooses the diagram the add edit targets and adjusts the offset for it before
        /// Qc5.tcg.U0zG builds the edit.
        /// </summary>
        private Qc5.tcg NMYB(System.Collections.Generic.IEnumerable<YJv.oJ2> objects, Quaratia.DocumentModel.Objects.Layer layer, global::Geometry.Vector2D offset = default, System.Collections.Generic.IEnumerable<System.Guid> ids = null, bool keepOffset = false)
        {
            pJE.tJh target = Diagram;

            // When Pyho is set, objects go into Pyho instead of Diagram.
            if (pxsC.gxsT.op_Inequality((object)Pyho, (object)null))
            {
                target = Pyho;

                // The offset is reduced by Pyho's SCYu() vector. For example, an offset of (100,
                // 50) with SCYu() of (30, 20) becomes (70, 30). keepOffset true skips this and
                // uses the offset as given.
                if (!keepOffset)
                {
                    offset = offset - ((OYs.oFz)(object)Pyho).SCYu();
                }
            }

            return Qc5.tcg.U0zG(objects, target, layer, offset, ids);
        }

        /// <summary>
        /// Captures the current selection of Diagram through JMS6 and pastes it straight back
        /// through SywF.PasteData with a zero offset. Always returns true.
        /// </summary>
        private bool EMYJ()
        {
            gYu.LYq state;

            iMSx();
            state = JMS6(Diagram, Selection, false, out var ids, false, false);
            SywF.PasteData(state, true, default(global::Geometry.Vector2D), false, true);

            return true;
        }

        /// <summary>
        /// Pastes the whole content of a temporary diagram into the editor, then clears the
        /// selected flag and calls sM6S and iMSW. With a null diagram, only the calls before and
        /// after the paste run.
        /// </summary>
        private void EMYu(pJE.tJh diagram = null, System.Collections.Generic.IEnumerable<System.Guid> selectedIds = null)
        {
            iMSx();
            aMY7();

            if (pxsC.gxsT.op_Inequality((object)diagram, (object)null))
            {
                gYu.LYq state;

                // Unlike EMYJ, which passes only the selection, this captures every object of the
                // given diagram and passes true as the fifth argument of JMS6.
                state = JMS6(diagram, diagram.DiagramObjects, false, out var ids, true, false);

                // When ids are supplied, they are handed to the captured state through B0PF. CMYO
                // supplies the ids of the matched adaptive views here.
                if ((object)selectedIds != null)
                {
                    state.B0PF(Wgh.zgc.ITqD<System.Guid>(selectedIds));
                }

                // The paste uses myhM as its offset. FMYR sets myhM to zero beforehand for
                // background masters.
                SywF.PasteData(state, false, myhM, false, false);
            }

            SetSelected(false);
            sM6S();
            iMSW(nMj9(), null);
        }

        /// <summary>
        /// Handles dropped package data. A master goes to FMYR; anything else is treated as a
        /// library item.
        /// </summary>
        private void UMYq(c8N.T83 data)
        {
            object payload;

            // The payload is requested as yFn.SFf, the common type of both branches below.
            payload = data.PtSQ().cvRW(typeof(yFn.SFf));

            xFg.gFU master;

            if ((object)(master = (payload as xFg.gFU)) != null)
            {
                FMYR(master);

                return;
            }

            // An explicit cast, so a payload that is neither a master nor a dFt.oFv throws here.
            dFt.oFv libraryItem = (dFt.oFv)payload;

            // Only items from a widget library document have their styles, variables and
            // annotation fields brought into the project before the copy.
            if (data.BtSE().Q09P().sm03() == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
            {
                JMY4(data.BtSE(), libraryItem);
            }

            CMYO(libraryItem, data);
        }

        /// <summary>
        /// Copies into the current project whatever styles, global variables and annotation fields
        /// the master's content needs and the project lacks. Only when styles were added does it
        /// run a refresh on the client while the editor is suspended.
        /// </summary>
        private void JMY4(qoX.Dop source, yFn.SFf master)
        {
            VJc.ProjectDocument sourceDocument = source.Q09P();
            VJc.ProjectDocument targetDocument = Client.rCA5();

            Jr9.brh<HxxX.lxxp> styles = new Jr9.brh<HxxX.lxxp>();
            Jr9.brh<string> annotationFields = new Jr9.brh<string>();
            Jr9.brh<string> variables = new Jr9.brh<string>();
            // Walks the flattened object tree of the master's diagram, keeping only objects
            // accepted by si.faa.fel, to collect their styles and the variables their interactions
            // reference.
            System.Collections.Generic.IEnumerator<YJv.oJ2> objects = System.Linq.Enumerable.Where<YJv.oJ2>(LJz.DiagramObjectExtensions.FlattenObjects(master.Diagram.DiagramObjects, true, true, true, true, false, false, null), (YJv.oJ2 y) => si.faa.fel(y)).GetEnumerator();

            try
            {
                while (objects.MoveNext())
                {
                    YJv.oJ2 item = objects.Current;

                    styles.UnionWith(item.p00y());

                    IFe.lFK interactions = item.jCaS();

                    if (pxsC.gxsT.op_Inequality((object)interactions, (object)null))
                    {
                        System.Collections.Generic.IEnumerator<Quaratia.DocumentModel.Interaction.IxCase> cases = interactions.M0qN().GetEnumerator();

                        try
                        {
                            while (cases.MoveNext())
                            {
                                Quaratia.DocumentModel.Interaction.IxCase ixCase = cases.Current;

                                // Variable references come from two places: each case's condition,
                                // if it has one, and the Block of every expression action in that
                                // case.
                                if (pxsC.gxsT.op_Inequality((object)ixCase.Condition, (object)null))
                                {
                                    variables.UnionWith(Quaratia.DocumentModel.Expressions.ExprFunctions.GetReferences(ixCase.Condition, sourceDocument.GlobalVariableSet));
                                }

                                System.Collections.Generic.IEnumerator<Quaratia.DocumentModel.Expressions.Block> blocks = System.Linq.Enumerable.Select<Quaratia.DocumentModel.Interaction.IxExprAction, Quaratia.DocumentModel.Expressions.Block>(System.Linq.Enumerable.OfType<Quaratia.DocumentModel.Interaction.IxExprAction>(interactions.u0qn(ixCase)), (Quaratia.DocumentModel.Interaction.IxExprAction z) => z.Action).GetEnumerator();

                                try
                                {
                                    while (blocks.MoveNext())
                                    {
                                        Quaratia.DocumentModel.Expressions.Block block = blocks.Current;

                                        // Expression actions with no Block are skipped.
                                        if (!pxsC.gxsT.op_Inequality((object)block, (object)null))
                                        {
                                            continue;
                                        }

                                        variables.UnionWith(Quaratia.DocumentModel.Expressions.ExprFunctions.GetBlockReferences(block, sourceDocument.GlobalVariableSet));
                                    }
                                }
                                finally
                                {
                                    if (blocks != null)
                                    {
                                        blocks.Dispose();
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (cases != null)
                            {
                                cases.Dispose();
                            }
                        }
                    }
                }
            }
            finally
            {
                if (objects != null)
                {
                    objects.Dispose();
                }
            }

            // For each annotation on the master's diagram, collects the source document's field
            // names for which ETXm returns false on that annotation.
            System.Collections.Generic.IEnumerator<YJW.mJD> annotations = master.Diagram.xCcf().GetEnumerator();

            try
            {
                while (annotations.MoveNext())
                {
                    YJW.mJD annotation = annotations.Current;

                    // annotation is captured per loop pass, so each filter checks fields against
                    // the current annotation.
                    annotationFields.UnionWith(System.Linq.Enumerable.Where<string>(sourceDocument.DiagramObjectAnnotationFieldSet.jmIH().umlo(), (string z) => !annotation.ETXm(z)));
                }
            }
            finally
            {
                if (annotations != null)
                {
                    annotations.Dispose();
                }
            }

            // Each kind of dependency is first narrowed to the names the target document reports
            // as missing, and only those are added from the source document's definitions.
            System.Collections.Generic.List<HxxX.lxxp> missingStyles = Wgh.zgc.ITqD<HxxX.lxxp>(targetDocument.StyleSheet.Xm1T(styles));
            // hm1q returns whether the style sheet changed. Only this result decides whether the
            // refresh at the end runs; new variables or fields alone do not trigger it.
            bool stylesChanged = targetDocument.StyleSheet.hm1q(null, missingStyles, sourceDocument.StyleSheet);
            System.Collections.Generic.List<string> missingVariables = Wgh.zgc.ITqD<string>(targetDocument.GlobalVariableSet.rsjI(variables));

            targetDocument.GlobalVariableSet.Msjl(missingVariables, sourceDocument.GlobalVariableSet);

            System.Collections.Generic.List<string> missingFields = Wgh.zgc.ITqD<string>(targetDocument.DiagramObjectAnnotationFieldSet.imIZ(annotationFields));

            targetDocument.DiagramObjectAnnotationFieldSet.wmIC(missingFields, null, sourceDocument.DiagramObjectAnnotationFieldSet, false);

            if (!stylesChanged)
            {
                return;
            }

            RMZ editor = Client.Editor;
            System.IDisposable pending;

            // Client.Editor may be null. In that case the refresh runs with no suspension scope.
            if (editor == null)
            {
                pending = null;
            }
            else
            {
                pending = editor.RMNL(true);
            }

            System.IDisposable suspension = pending;

            try
            {
                ipv.sp2.fTTA(Client).G0xz(true, null);
            }
            finally
            {
                if (suspension != null)
                {
                    suspension.Dispose();
                }
            }
        }

        /// <summary>
        /// Pastes a copy of a library item's content into the editor. Dependent packages are
        /// imported first, then copies are placed so the item's bounds start at the origin, and
        /// adaptive styles are moved onto matching views of the current project.
        /// </summary>
        private void CMYO(dFt.oFv libraryItem, c8N.T83 data)
        {
            // Collects the package ids of masters the item's objects depend on.
            var dependentMasterIds = libraryItem.Diagram.DiagramObjects.t0Wg(true, true);

            // When there are dependent ids, only the item's packages with one of those ids are
            // registered with the drop source, reloaded if missing, and imported.
            if (!Wgh.zgc.prs((object)dependentMasterIds))
            {
                System.Collections.Generic.List<vzf.wzO> dependentMasters = Wgh.zgc.ITqD<vzf.wzO>(Wgh.zgc.bTuF<vzf.wzO>(libraryItem.uCEn().Dm0R(), (vzf.wzO v) => dependentMasterIds.Contains(v.PackageId)));

                data.BtSE().S0dM(dependentMasters);
                SywF.ReloadMissingPackages(dependentMasterIds);
                SywF.ImportPackages(dependentMasters);
            }

            gxqi.Qxqy bounds = libraryItem.Diagram.Bounds;

            // The copies go into a new detached diagram built in the current diagram's context,
            // not into Diagram itself. EMYu pastes them later.
            pJE.tJh diagram = new pJE.tJh(Diagram.Vmsi());
            System.Collections.Generic.Dictionary<YJv.oJ2, YJv.oJ2> objectMap = new System.Collections.Generic.Dictionary<YJv.oJ2, YJv.oJ2>();

            // objectMap is filled by M0Wx with each original object and its copy, and G0wD uses it
            // below to point the extras at the copies.
            System.Collections.Generic.IEnumerable<YJv.oJ2> copies = libraryItem.Diagram.DiagramObjects.M0Wx(Diagram.Vmsi(), objectMap, false);

            diagram.DiagramObjects.f0WM(copies);

            System.Collections.Generic.Dictionary<System.Guid, System.Guid> viewMap = new System.Collections.Generic.Dictionary<System.Guid, System.Guid>();
            // Maps each adaptive view of the item to the project's corresponding view. Views with
            // no counterpart are left out, so their styles are not moved.
            System.Collections.Generic.IEnumerator<Jm8.Pma> views = RFO.SF0.AdaptiveViews(libraryItem).GetEnumerator();

            try
            {
                while (views.MoveNext())
                {
                    Jm8.Pma sourceView = views.Current;
                    Jm8.Pma targetView = Client.rCA5().Am0y(sourceView);

                    if (!pxsC.gxsT.op_Inequality((object)targetView, (object)null))
                    {
                        continue;
                    }

                    viewMap[sourceView.Id] = targetView.Id;
                }
            }
            finally
            {
                if (views != null)
                {
                    views.Dispose();
                }
            }

            NJe.DJK extras = libraryItem.Diagram.G0wD(objectMap, diagram.Vmsi());

            diagram.MCcK(extras);

            System.Collections.Generic.IEnumerator<YJv.oJ2> items = diagram.DiagramObjects.GetEnumerator();

            try
            {
                while (items.MoveNext())
                {
                    YJv.oJ2 item = items.Current;

                    // Copies are never kept as background objects.
                    if (item.IsBackground)
                    {
                        item.IsBackground = false;
                    }

                    // Each copy's adaptive style is moved from every source view id to its mapped
                    // project view id.
                    System.Collections.Generic.Dictionary<System.Guid, System.Guid>.Enumerator mappings = viewMap.GetEnumerator();

                    try
                    {
                        while (mappings.MoveNext())
                        {
                            System.Collections.Generic.KeyValuePair<System.Guid, System.Guid> mapping = mappings.Current;

                            item.MoveAdaptiveStyle(mapping.Key, mapping.Value);
                        }
                    }
                    finally
                    {
                        mappings.Dispose();
                    }

                    // Offsets each copy by the negated location of the item's bounds. With bounds
                    // at (200, 120), the offset is (-200, -120), so the group's top-left corner
                    // moves to the origin. Whether this applies across all adaptive views follows
                    // the project's EditAllAdaptive setting.
                    item.SetLocationFromOffsetAdaptive(-bounds.Location, Client.rCA5().EditAllAdaptive);
                }
            }
            finally
            {
                if (items != null)
                {
                    items.Dispose();
                }
            }

            // The project-side view ids are passed as the ids for the paste state.
            EMYu(diagram, new System.Collections.Generic.List<System.Guid>(viewMap.Values));
        }

        /// <summary>
        /// Places a dropped master. A custom widget has its own diagram content pasted. Any other
        /// master is pasted as a single reference object, marked as background for background-mode
        /// packages.
        /// </summary>
        private void FMYR(xFg.gFU master)
        {
            czA.DzH package = (czA.DzH)(object)master.uCEn().Wm04(master.PackageId);

            // Does nothing when the package is absent from the client's current document.
            if (pxsC.gxsT.op_Equality((object)Client.PCAU().Q09P().Wm04(master.PackageId), (object)null))
            {
                return;
            }

            // For a custom widget, the widget's objects are shifted so their joint bounds start at
            // the origin, then pasted, and d0xY is called on the widget afterwards.
            if (package.qszY() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget)
            {
                xFg.gFU widget = (xFg.gFU)(object)Client.PCAU().a0d8(master.PackageId, master.TypeName);

                pJE.tJh widgetDiagram = widget.Diagram;
                gxqi.Qxqy bounds = widgetDiagram.DiagramObjects.g0W5();
                System.Collections.Generic.IEnumerator<YJv.oJ2> items = widgetDiagram.DiagramObjects.GetEnumerator();

                try
                {
                    while (items.MoveNext())
                    {
                        YJv.oJ2 item = items.Current;

                        if (item.IsBackground)
                        {
                            item.IsBackground = false;
                        }

                        // Moves each object by its location minus the bounds location. An object
                        // at (50, 40) inside bounds starting at (10, 10) ends at (40, 30).
                        item.q0h3(item.Location - bounds.Location, true, true);
                    }
                }
                finally
                {
                    if (items != null)
                    {
                        items.Dispose();
                    }
                }

                EMYu(widget.Diagram, null);
                widget.d0xY();

                return;
            }

            // Other master modes paste one reference object that points at the master, created in
            // the current diagram's context.
            Quaratia.DocumentModel.Objects.ReferenceDiagramObject reference = new Quaratia.DocumentModel.Objects.ReferenceDiagramObject(Diagram.Vmsi(), (yFn.SFf)master);

            reference.CacheService = Client.aCAs();
            reference.IsBackground = package.qszY() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background;

            // For a background master, sM6S runs and myhM is zeroed, so EMYu pastes the reference
            // at the origin and not at the last drop offset.
            if (package.qszY() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background)
            {
                sM6S();
                myhM = new global::Geometry.Vector2D(0d, 0d);
            }

            pJE.tJh diagram = new pJE.tJh(Diagram.Vmsi());

            diagram.DiagramObjects.Add(reference);

            // Only when both the master and the current page fragment report W0is, C0xI runs over
            // the current diagram's views with a callback that calls SMYx for each view it
            // receives.
            if (master.W0is() && Diagram.PageFragment.W0is())
            {
                RFO.SF0.C0xI(Diagram, new ugr.Callback<Jm8.Pma>((Jm8.Pma view) => SMYx(reference, master, view)), true);
            }

            EMYu(diagram, null);
        }

        /// <summary>
        /// Links the reference to the master's view with the same display name as the given page
        /// view, storing that view's id as MASTER_VIEW for this page view. Matching is done by
        /// name, not by id, and nothing is set when no name matches.
        /// </summary>
        private void SMYx(Quaratia.DocumentModel.Objects.ReferenceDiagramObject reference, xFg.gFU master, Jm8.Pma view)
        {
            Jm8.Pma masterView = master.AdaptiveViewSet.AspN(view.DisplayName());

            if (pxsC.gxsT.op_Inequality((object)masterView, (object)null))
            {
                reference.N0Mu(Quaratia.Constants.PName.MASTER_VIEW, (object)masterView.Id, view);
            }
        }

        /// <summary>
        /// Drag-over handler that decides the drop effect and indicator, tracks the pointer in
        /// diagram coordinates, and may enter a dynamic panel state under the pointer before it
        /// forwards the event to the diagram modes.
        /// </summary>
        private void BMYa(object sender, pvQ.DragDropEventArgs args)
        {
            // Returns on a non-editable editor, and returns just below when lyhw or JytL is set.
            // These early returns happen before the diagram modes in oyw2 are notified.
            if (!IsEditable())
            {
                return;
            }

            if (lyhw)
            {
                args.DropEffect = Quaratia.Platform.AxDragDropEffects.Copy;
                args.ShowIndicator = true;

                return;
            }

            if (JytL)
            {
                args.DropEffect = Quaratia.Platform.AxDragDropEffects.Copy;
                args.ShowIndicator = true;

                return;
            }

            // rMjn receives the previous diagram point before qyhh is replaced below.
            rMjn(qyhh);

            Ix7j.jx7C context = CreateContext(true);

            try
            {
                // jyht keeps the raw control location. qyhh is the same point after conversion by
                // ymrJ with the context, and the panel hit test in BMYi uses it.
                jyht = args.Location;
                qyhh = exQj.dxQC.ymrJ(jyht, context);

                // When BMYi changes the open diagram, the object being dragged is highlighted only
                // if it comes from a diagram other than the active one.
                if (BMYi())
                {
                    tMYK(true);

                    pJE.tJh sourceDiagram = LJz.DiagramObjectExtensions.Diagram(Oyhf);

                    SetHighlighted(pxsC.gxsT.op_Inequality((object)sourceDiagram, (object)null) && pxsC.gxsT.op_Inequality((object)sourceDiagram, (object)GetActiveDiagram()));
                }

                if (GetOptionB())
                {
                    dMYg((IsHighlighted() || sMjZ()) && !LMLz(), context);
                }

                // When kytz is set, the effect is Copy while LMLz() holds and Move otherwise. The
                // geometry drag feedback runs inside the scope that SetLocation returns.
                if (kytz)
                {
                    try
                    {
                        args.DropEffect = LMLz() ? Quaratia.Platform.AxDragDropEffects.Copy : Quaratia.Platform.AxDragDropEffects.Move;

                        System.IDisposable feedback = args.SetLocation(mywd.PointToScreen(args.Location));

                        try
                        {
                            QMYD(context, Quaratia.Platform.GeometryEditType.Drag);
                        }
                        finally
                        {
                            if (feedback != null)
                            {
                                feedback.Dispose();
                            }
                        }

                        args.ShowIndicator = true;
                    }
                    catch (System.Exception)
                    {
                    }
                }
                else
                {
                    // The other path handles a dragged diagram or package data. The package cast
                    // is explicit, so data of another type throws here, while missing data yields
                    // null.
                    pJE.tJh diagram = args.Data.cvRW(typeof(pJE.tJh)) as pJE.tJh;
                    c8N.T83 packageData = (c8N.T83)args.Data.cvRW(typeof(c8N.T83));

                    // When fMYk rejects the data, the handler returns. The finally block still
                    // disposes the context, but the modes are not notified.
                    if (!fMYk(diagram, packageData))
                    {
                        return;
                    }

                    try
                    {
                        // xM63 runs for a dragged diagram or when option B is on, and dMYo runs
                        // for package data. Both can run for one event.
                        if (GetOptionB() || pxsC.gxsT.op_Inequality((object)diagram, (object)null) || packageData != null)
                        {
                            args.DropEffect = LMLz() ? Quaratia.Platform.AxDragDropEffects.Copy : Quaratia.Platform.AxDragDropEffects.Move;

                            System.IDisposable feedback = args.SetLocation(mywd.PointToScreen(args.Location));

                            try
                            {
                                if (GetOptionB() || pxsC.gxsT.op_Inequality((object)diagram, (object)null))
                                {
                                    xM63(context);
                                }

                                if (packageData != null)
                                {
                                    dMYo(context, args);
                                }
                            }
                            finally
                            {
                                if (feedback != null)
                                {
                                    feedback.Dispose();
                                }
                            }

                            args.ShowIndicator = true;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            finally
            {
                if (context != null)
                {
                    context.Dispose();
                }
            }

            // Runs only after the context has been disposed. Every registered diagram mode
            // receives the same args, with the effect already set.
            System.Collections.Generic.List<cSr.DiagramMode>.Enumerator listeners = oyw2.GetEnumerator();

            try
            {
                while (listeners.MoveNext())
                {
                    listeners.Current.DragOver(args);
                }
            }
            finally
            {
                listeners.Dispose();
            }
        }

        /// <summary>
        /// JyhT marks that BMYi has entered or claimed a dynamic panel during this drag. It stays
        /// set until PMzt() no longer holds.
        /// </summary>
        public bool dMjE()
        {
            return JyhT;
        }

        public void XMjI(bool value)
        {
            JyhT = value;
        }

        /// <summary>
        /// Vyh0 records whether the open dynamic panel equals zMzx(). While set, BMYi switches to
        /// the state that IsOtherPanel selects.
        /// </summary>
        private bool sMjZ()
        {
            return Vyh0;
        }

        private void SMjC(bool value)
        {
            Vyh0 = value;
        }

        /// <summary>
        /// Decides whether the pointer at qyhh should open a different dynamic panel state. It
        /// tries the steps in order until one handles the case. Returns true only if the open
        /// diagram differs from the one open on entry, and returns false at once when zMjD() is
        /// non-null.
        /// </summary>
        private bool BMYi()
        {
            if (pxsC.gxsT.op_Inequality((object)zMjD(), (object)null))
            {
                return false;
            }

            pJE.tJh previous = GetOpenDiagram();
            bool handled = false;

            // First case: a selected dynamic panel under the pointer has its current state opened.
            if (IsSelected() && Wgh.zgc.rTqR<Quaratia.DocumentModel.Objects.DynamicPanel>(Selection, out Quaratia.DocumentModel.Objects.DynamicPanel selectedPanel) && selectedPanel.IsAtPoint(qyhh, false))
            {
                eM6m(selectedPanel.CurrentPanelDiagram, null);
                SMjC(false);

                handled = true;
            }

            // Second case: the hit test runs among jMp5() objects on the active layer, excluding
            // the selection and Oyhf, so none of those can be chosen as the panel to enter. Only a
            // panel other than the one already open is opened. JyhT then blocks this step and the
            // next until it is reset.
            if (!handled && PMzt() && !dMjE())
            {
                Quaratia.DocumentModel.Objects.DynamicPanel panel = (object)LJz.DiagramObjectExtensions.ObjectAtPoint(LJz.DiagramObjectExtensions.ExceptList<YJv.oJ2>(jMp5(), Wgh.zgc.jTqX<YJv.oJ2>(Wgh.zgc.vTqG<YJv.oJ2>(Selection, Oyhf))), qyhh, GetActiveLayer()) as Quaratia.DocumentModel.Objects.DynamicPanel;

                if (panel != null && pxsC.gxsT.op_Inequality((object)panel, (object)GetOpenDynamicPanel()))
                {
                    eM6m(panel.CurrentPanelDiagram, null);
                    XMjI(true);
                    SMjC(false);

                    handled = true;
                }
            }

            // Third case: an already open panel is claimed for this drag. BM6s(false) runs only
            // when that panel is not zMzx().
            if (!handled && PMzt() && !dMjE() && pxsC.gxsT.op_Inequality((object)GetOpenDynamicPanel(), (object)null))
            {
                SMjC(pxsC.gxsT.op_Equality((object)GetOpenDynamicPanel(), (object)zMzx()));

                if (!sMjZ())
                {
                    BM6s(false);
                }

                XMjI(true);

                handled = true;
            }

            // While Vyh0 holds, opens the panel state chosen by IsOtherPanel, if there is one and
            // it is not already open.
            if (!handled && sMjZ())
            {
                yYd.cYx panelDiagram = Wgh.zgc.dTqq<yYd.cYx>(GetOpenDynamicPanel().PanelDiagrams, new HgT.ag8<yYd.cYx>(IsOtherPanel));

                if (pxsC.gxsT.op_Inequality((object)panelDiagram, (object)null) && pxsC.gxsT.op_Inequality((object)panelDiagram, (object)GetOpenDiagram()))
                {
                    eM6m(panelDiagram, null);
                }
            }

            // Once PMzt() no longer holds, the latch is cleared, so a later drag can enter a panel
            // again.
            if (!PMzt() && dMjE())
            {
                XMjI(false);
            }

            return pxsC.gxsT.op_Inequality((object)previous, (object)GetOpenDiagram());
        }
    }
}
