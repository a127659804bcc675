/*
 * Static command handlers and helpers for a diagram editor that turn menu commands and public
 * setter calls into recorded edits. Each helper reaches the editor through the Client and Editor
 * properties. It picks targets either from the editor's deep object set filtered by type name or
 * from the current selection. It then routes the change through SubmitEdit, through ApplyValue
 * (which builds one TEj edit) or through a BeginBatch scope that wraps direct property writes.
 * Several public setters take optional explicit targets and fall back to objects from the current
 * context, via GetContextObjects, when the filtered set comes back empty.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace gM2
{
    public abstract partial class bM9
    {
        private static readonly jxTc.fxTB fyJU;
        private static readonly jxTc.fxTB NyJY;
        private static readonly jxTc.fxTB XyJ6;
        private static readonly jxTc.fxTB EyJr;
        public static SxTg.ExTU XyJp;
        private static readonly jxTc.fxTB SyJX;
        private static readonly jxTc.fxTB QyJA;
        private static readonly jxTc.fxTB byJj;
        private static readonly jxTc.fxTB oyJL;
        private static readonly jxTc.fxTB ryJz;
        private static readonly jxTc.fxTB Nyuw;
        private static readonly jxTc.fxTB myut;
        private static readonly jxTc.fxTB pyuh;
        private static readonly jxTc.fxTB HyuM;
        private static readonly string Fyuy;
        private static readonly string cyuT;
        private static readonly string nyu0;
        private static readonly string yyuv;
        private static readonly string wyus;
        public static SxTg.ExTU Myum;
        public static SxTg.ExTU hyuW;
        /// <summary>
        /// Shared value returned by DyJt and replaced by SetSharedSetting; it has no initializer in
        /// this class, so it holds its type's default until SetSharedSetting runs.
        /// </summary>
        private static SxTg.ExTU QyuB;
        private static SxTg.ExTU cyuJ;
        private static SxTg.ExTU ryuu;
        private static SxTg.ExTU Ryuq;
        private static SxTg.ExTU hyu4;
        private static SxTg.ExTU XyuO;
        private static SxTg.ExTU vyuR;
        private static jxTc.fxTB iyux;
        private static SxTg.ExTU Ayua;
        private static readonly jxTc.fxTB lyui;
        private static readonly jxTc.fxTB Ryug;
        private static readonly jxTc.fxTB ryuP;
        private static readonly jxTc.fxTB Byuk;
        private static readonly jxTc.fxTB Tyu3;
        private static jxTc.fxTB ayu1;
        private static SxTg.ExTU myuK;
        private static SxTg.ExTU nyuQ;
        private static jxTc.fxTB nyuG;
        private static jxTc.fxTB CyuE;
        private static readonly jxTc.fxTB EyuI;
        public static SxTg.ExTU fyul;
        public static SxTg.ExTU LyuZ;
        private static readonly jxTc.fxTB yyuC;
        private static SxTg.ExTU Fyub;
        internal static yxTX.GxTp uyuD;
        private static readonly jxTc.fxTB Eyu7;
        private static readonly jxTc.fxTB vyuo;
        private static readonly jxTc.fxTB Qyu8;
        private static readonly jxTc.fxTB Jyud;
        internal static yxTX.GxTp Gyu9;
        private static readonly jxTc.fxTB ByuH;
        private static readonly jxTc.fxTB VyuF;
        private static readonly jxTc.fxTB HyuV;
        private static readonly jxTc.fxTB lyu2;
        private static yxTX.GxTp tyuf;
        private static mxTP.VxTl Qyu5;
        private static mxTP.VxTl pyue;
        private static mxTP.VxTl uyuc;
        private static mxTP.VxTl nyuN;
        private static mxTP.VxTl QyuS;
        private static mxTP.VxTl Jyun;
        private static TableCell AyuU;
        private static int XyuY;
        private static int Wyu6;
        private static yxTX.GxTp Kyur;
        private static readonly jxTc.fxTB hyup;
        private static readonly jxTc.fxTB LyuX;
        private static readonly jxTc.fxTB eyuA;
        private static readonly jxTc.fxTB kyuj;
        private static readonly jxTc.fxTB QyuL;
        private static readonly jxTc.fxTB Lyuz;
        internal static yxTX.GxTp gyqw;
        private static readonly jxTc.fxTB Wyqt;
        private static SxTg.ExTU Cyqh;
        private static yxTX.GxTp UyqM;
        private static readonly jxTc.fxTB Ryqy;
        private static readonly jxTc.fxTB AyqT;
        private static readonly jxTc.fxTB jyq0;
        private static readonly jxTc.fxTB dyqv;
        private static readonly jxTc.fxTB pyqs;
        private static readonly jxTc.fxTB Eyqm;
        private static readonly jxTc.fxTB byqW;
        private static readonly jxTc.fxTB WyqB;
        private static readonly jxTc.fxTB wyqJ;
        private static readonly jxTc.fxTB Jyqu;
        private static SxTg.ExTU Cyqq;
        private static readonly jxTc.fxTB Hyq4;
        private static readonly jxTc.fxTB vyqO;
        private static readonly jxTc.fxTB CyqR;
        private static readonly jxTc.fxTB oyqx;
        private static readonly jxTc.fxTB Iyqa;
        private static readonly jxTc.fxTB Lyqi;
        private static SxTg.ExTU yyqg;
        internal static yxTX.GxTp ayqP;
        internal static yxTX.GxTp myqk;
        internal static bM9 BHr;

        private static hdw.Xdn Client
        {
            get
            {
                // Nothing is cached: the client is fetched anew on every access, and Editor,
                // Selection, EditorFlag and EditorModel all read through it.
                return hdw.Xdn.kxd();
            }
        }

        private static PM6.RMZ Editor
        {
            get
            {
                // The cast throws InvalidCastException if the client's DiagramEditor is not a
                // PM6.RMZ, so every helper below that touches Editor depends on it.
                return (PM6.RMZ)Client.DiagramEditor;
            }
        }

        private static hF7.SameContainerObjectList Selection
        {
            get
            {
                // Read fresh from the editor on each access, so two reads in one handler may see
                // different selections if the selection changes in between.
                return Editor.GetSelection();
            }
        }

        /// <summary>
        /// The objects the editor hands out through GetSelectedObjects(deep).
        /// </summary>
        private static IEnumerable<YJv.oJ2> GetAllObjects(bool deep = true)
        {
            return Editor.GetSelectedObjects(deep);
        }

        private static IEnumerable<YJv.oJ2> ResolveObjects(ICollection<string> ids)
        {
            // Only when ids is non-null and lacks the one marker entry does the type-name filter
            // run over the deep object set. A null ids, or ids containing that entry, filters the
            // current selection instead.
            if (ids != null && !ids.Contains(wxDc.FxDB.bJku(18186)))
            {
                return LJz.DiagramObjectExtensions.OfTypeName(GetAllObjects(true), ids);
            }

            return LJz.DiagramObjectExtensions.OfTypeName(Selection, ids);
        }

        private static IEnumerable<YJv.oJ2> GetContextObjects()
        {
            // Resolves the objects of the current editing context in three steps: a PanelState is
            // first unwrapped to its StateDiagram, a container yields its DynamicPanels, and a
            // repeater context yields its Repeater.
            pxsC.gxsT context = Client.cCAx();
            global::Quaratia.Diagram.Interface.PanelState wrapper = context as global::Quaratia.Diagram.Interface.PanelState;
            yYd.cYx container;
            if (wrapper != null)
            {
                container = wrapper.StateDiagram;
            }
            else
            {
                container = context as yYd.cYx;
            }

            if (container != null)
            {
                return Wgh.zgc.WTqS<DynamicPanel>(container.j0gK());
            }

            zYA.yYH repeaterContext = context as zYA.yYH;
            if (repeaterContext == null)
            {
                // Null, not an empty sequence, when the context is neither a container nor a
                // repeater context; callers pass this result straight on to their own filters.
                return null;
            }

            return Wgh.zgc.WTqS<Repeater>(repeaterContext.Repeater);
        }

        private static bool EditorFlag
        {
            get
            {
                return Editor.IsEditable();
            }
        }

        private static void ApplyValue<TValue, TObject>(IEnumerable<TObject> objects, TValue value, YgM.igb<TObject, TValue> getter, Hg3.agl<TObject, TValue> setter)
            where TObject : YJv.oJ2
        {
            // Only packages the targets, value, getter and setter into one TEj edit and submits
            // it. The property change itself is left to that edit, so callers must not set the
            // value themselves as well.
            SubmitEdit(new cEZ.TEj<TValue, TObject>(objects, value, getter, setter));
        }

        private static void SubmitEdit(object edit)
        {
            // The edit is cast here, so anything passed in must be an global::MelsaVanLib.Edits.CommandEditBase or this call throws
            // InvalidCastException.
            Editor.mMUh((global::MelsaVanLib.Edits.CommandEditBase)edit, true);
        }

        private static IDisposable BeginBatch(object edit)
        {
            // The edit is held in a vb instance so that its fkq method can be handed to Client.ARd
            // as a callback. The returned IDisposable must be disposed, as the using blocks in
            // Xym3 and bymG do, to end the batch around the direct property writes.
            vb batch = new vb();
            batch.edit = (global::MelsaVanLib.Edits.CommandEditBase)edit;
            return Client.ARd(new Lg5.Ogg(batch.fkq));
        }

        private static lMo.IMY EditorModel
        {
            get
            {
                return Editor.pMp3();
            }
        }

        private static mxTP.VxTl CreatePrimaryMenu(object owner)
        {
            // Casts owner to uxCs.jxTz, which throws for any other type, and builds the menu from
            // that owner's xWcH item with a title looked up by resource key; CreateSecondaryMenu
            // differs only in using pWc2 and another key.
            return new mxTP.VxTl(((uxCs.jxTz)owner).xWcH(), hVv.VV2.DT1g(wxDc.FxDB.bJku(190140)), null);
        }

        private static mxTP.VxTl CreateSecondaryMenu(object owner)
        {
            return new mxTP.VxTl(((uxCs.jxTz)owner).pWc2(), hVv.VV2.DT1g(wxDc.FxDB.bJku(190164)), null);
        }

        private static void OnRunImageCommand(object source, object e)
        {
            hKg.eKU.yyK3(Editor, false);
        }

        private static void OnOptimizeImage(object source, object e)
        {
            hKg.eKU.OptimizeImageFromCommand(Editor);
        }

        private static void OnPreserveCornersToggled(object source, object e)
        {
            // The command's Value is unboxed to bool, so a command whose value is not a boolean
            // throws here. Null ids are passed on to Mymi unchanged.
            Mymi(null, (bool)((MelsaVan.Commands.Command)source).Value);
        }

        private static void OnStartWithOption(object source, object e)
        {
            hKg.eKU.EyKg(Editor, true);
        }

        private static void OnStartWithoutOption(object source, object e)
        {
            hKg.eKU.EyKg(Editor, false);
        }

        public static void Mymi(ICollection<string> ids, bool value)
        {
            // The image list is materialized first, then narrowed by the fow predicate. One
            // PreserveCornersEdit is made per remaining image, and all of them are grouped in a
            // single wce so the change is submitted as one edit.
            List<ImageBox> images = Wgh.zgc.ITqD<ImageBox>(LJz.DiagramObjectExtensions.OfTypeName<ImageBox>(GetAllObjects(true), ids));
            SubmitEdit(new gcD.wce(Wgh.zgc.Select<ImageBox, PreserveCornersEdit>(Wgh.zgc.bTuF<ImageBox>(images, vd.fks.fow), i => CreatePreserveCornersEdit(i, value))));
        }

        private static PreserveCornersEdit CreatePreserveCornersEdit(object image, bool enable)
        {
            ImageBox box = (ImageBox)image;
            gxqi.Qxqy rect;
            // Three cases. Disabling always uses rWyH. Enabling an image that has no preserved
            // corners yet starts from the fixed rectangle (0.25, 0.25, 0.5, 0.5). Enabling one
            // that already has them keeps its current PreserveCornersRect unchanged.
            if (!enable)
            {
                rect = gxqi.Qxqy.rWyH;
            }
            else if (!box.PreserveCornersEnabled)
            {
                rect = new gxqi.Qxqy(0.25, 0.25, 0.5, 0.5);
            }
            else
            {
                rect = box.PreserveCornersRect;
            }

            // The third argument is always passed as null.
            return new PreserveCornersEdit(box, rect, default(gxqi.Qxqy?));
        }

        private static void OnFitSelection(object source, object e)
        {
            // Focus is taken before fMnS runs; the two fit handlers differ only in the boolean
            // passed with the selection.
            Editor.Focus();
            Editor.fMnS(Selection, false);
        }

        private static void OnFitSelectionAlternate(object source, object e)
        {
            Editor.Focus();
            Editor.fMnS(Selection, true);
        }

        public static void Xym3(ICollection<string> ids, bool value)
        {
            // Materialized into a list so the same images feed both the AutoFitEdit and the loop.
            // The edit is constructed before any FitToImage value changes.
            List<ImageBox> images = Wgh.zgc.ITqD<ImageBox>(LJz.DiagramObjectExtensions.OfTypeName<ImageBox>(GetAllObjects(true), ids));
            using (BeginBatch(new hhY.AutoFitEdit(images)))
            {
                foreach (ImageBox image in images) image.FitToImage = value;
            }
        }

        private static void OnApplyToSelectedPanel(object source, object e)
        {
            // Only the first selected object is used, and it becomes null when that object is not
            // a DynamicPanel.
            Editor.iMrO(Wgh.zgc.First<YJv.oJ2>(Selection) as DynamicPanel);
        }

        private static void OnFitToContentToggled(object source, object e)
        {
            bymG(null, (bool)((MelsaVan.Commands.Command)source).Value, null);
        }

        public static void bymG(ICollection<string> ids, bool value, IEnumerable<DynamicPanel> panels = null)
        {
            // Explicit panels take precedence over ids. Unlike GymI and Bymo, this method has no
            // fallback to context objects, so an empty match simply changes nothing inside the
            // batch.
            IEnumerable<DynamicPanel> targets = panels ?? LJz.DiagramObjectExtensions.OfTypeName<DynamicPanel>(GetAllObjects(true), ids);
            using (BeginBatch(new hhY.AutoFitEdit(targets)))
            {
                foreach (DynamicPanel panel in targets) panel.FitToContent = value;
            }
        }

        private static void OnPanelOptionToggled(object source, object e)
        {
            GymI(null, (bool)((MelsaVan.Commands.Command)source).Value, null);
        }

        public static void GymI(ICollection<string> ids, bool value, IEnumerable<DynamicPanel> panels = null)
        {
            IEnumerable<DynamicPanel> targets = panels ?? LJz.DiagramObjectExtensions.OfTypeName<DynamicPanel>(GetAllObjects(true), ids);

            // When PTqx reports false for the targets, the DynamicPanels of the current editing
            // context are used instead. This lets the command act on the panel being edited when
            // nothing matching is selected.
            if (!Wgh.zgc.PTqx<DynamicPanel>(targets))
            {
                targets = Wgh.zgc.ATu5<DynamicPanel>(GetContextObjects());
            }

            // The fox getter and foy setter tell the TEj edit which panel property to read and
            // write.
            ApplyValue<bool, DynamicPanel>(targets, value, vd.fks.fox, vd.fks.foy);
        }

        private static void OnEditorCommand(object source, object e)
        {
            Editor.xMUQ();
        }

        private static void OnScrollbarsBothAsNeeded(object source, object e)
        {
            SetScrollbars(PanelScrollbars.BothAsNeeded);
        }

        private static void OnScrollbarsNone(object source, object e)
        {
            SetScrollbars(PanelScrollbars.None);
        }

        private static void OnScrollbarsVerticalAsNeeded(object source, object e)
        {
            SetScrollbars(PanelScrollbars.VerticalAsNeeded);
        }

        private static void OnScrollbarsHorizontalAsNeeded(object source, object e)
        {
            SetScrollbars(PanelScrollbars.HorizontalAsNeeded);
        }

        private static void SetScrollbars(PanelScrollbars scrollbars)
        {
            // Scrollbar handlers always pass null ids and null panels, so the targets come from
            // the editor's deep object set or, failing that, from the context.
            Bymo(null, scrollbars, null);
        }

        public static void Bymo(ICollection<string> ids, PanelScrollbars value, IEnumerable<DynamicPanel> panels = null)
        {
            // Same selection and fallback pattern as GymI, but both the target set and the
            // fallback are materialized with ITqD before being passed to the edit.
            IEnumerable<DynamicPanel> targets = panels ?? Wgh.zgc.ITqD<DynamicPanel>(LJz.DiagramObjectExtensions.OfTypeName<DynamicPanel>(GetAllObjects(true), ids));

            if (!Wgh.zgc.PTqx<DynamicPanel>(targets))
            {
                targets = Wgh.zgc.ITqD<DynamicPanel>(Wgh.zgc.ATu5<DynamicPanel>(GetContextObjects()));
            }

            ApplyValue<PanelScrollbars, DynamicPanel>(targets, value, vd.fks.foz, vd.fks.fpa);
        }

        private static void OnPinPanel(object source, object e)
        {
            // Only the first selected object is handed on; ShowPinDialog casts it to DynamicPanel,
            // so a null or non-panel first object reaches that cast.
            ShowPinDialog(Wgh.zgc.First<YJv.oJ2>(Selection) as DynamicPanel);
        }

        private static void ShowPinDialog(object panel)
        {
            qbu.Tbq dialog = new qbu.Tbq(new DynamicPanel[] { (DynamicPanel)panel });

            // Any dialog result other than OK returns without submitting anything. Otherwise the
            // dialog's values are read after it closes and packed into a single
            // DynamicPanelPinEdit for the one panel.
            if (dialog.Khp2() != AxDialogResult.OK) return;
            SubmitEdit(new DynamicPanelPinEdit((DynamicPanel)panel, dialog.PinToBrowser,
                dialog.fMQD(),
                dialog.eMQH(), dialog.NMQ8(), dialog.zMQ2(),
                dialog.rMQe()));
        }

        private static void OnEditorModeToggled(object source, object e)
        {
            // A true command value calls YMUJ and a false one calls aMUu, so the command's boolean
            // state alone decides which of the two editor calls runs.
            if ((bool)((MelsaVan.Commands.Command)source).Value)
            {
                Editor.YMUJ();
            }
            else Editor.aMUu();
        }

        private static void OnEditorCleanup(object source, object e)
        {
            Editor.TMU1(null);
        }

        public static void jymV(ICollection<string> ids, bool value, IEnumerable<YJv.oJ2> objects = null)
        {
            // Explicit objects take precedence over ids. When PTqx reports false for the targets,
            // context objects passing the fpb predicate are used instead, and fpc and fpd supply
            // the getter and setter for the edit.
            IEnumerable<YJv.oJ2> targets = objects ?? Wgh.zgc.ITqD<YJv.oJ2>(LJz.DiagramObjectExtensions.OfTypeName(GetAllObjects(true), ids));

            if (!Wgh.zgc.PTqx<YJv.oJ2>(targets))
            {
                targets = Wgh.zgc.ITqD<YJv.oJ2>(Wgh.zgc.bTuF<YJv.oJ2>(GetContextObjects(), vd.fks.fpb));
            }

            ApplyValue<bool, YJv.oJ2>(targets, value, vd.fks.fpc, vd.fks.fpd);
        }

        public static void wym2(ICollection<string> ids, bool value, IEnumerable<YJv.oJ2> objects = null)
        {
            // Identical in shape to jymV, but with fpe for the fallback filter and fpf and fpg as
            // the getter and setter.
            IEnumerable<YJv.oJ2> targets = objects ?? Wgh.zgc.ITqD<YJv.oJ2>(LJz.DiagramObjectExtensions.OfTypeName(GetAllObjects(true), ids));

            if (!Wgh.zgc.PTqx<YJv.oJ2>(targets))
            {
                targets = Wgh.zgc.ITqD<YJv.oJ2>(Wgh.zgc.bTuF<YJv.oJ2>(GetContextObjects(), vd.fks.fpe));
            }

            ApplyValue<bool, YJv.oJ2>(targets, value, vd.fks.fpf, vd.fks.fpg);
        }

        public static SxTg.ExTU DyJt()
        {
            return QyuB;
        }

        private static void SetSharedSetting(object value)
        {
            QyuB = (SxTg.ExTU)value;
        }

        /// <summary>
        /// Turns automatic reflow on for the connectors that have it off: an edit is recorded
        /// before each flag changes, then segments are rebuilt for the orthogonal ones and middle
        /// points set for the simple curves (twin: build B's LQ5.rQF.oOnh).
        /// </summary>
        public static gcD.wce uyWg(IEnumerable<Connector> connectors)
        {
            // Only connectors with reflow off are taken, so connectors already on produce no edit.
            // For example, with three connectors of which one already reflows, two ConnEdits are
            // returned.
            List<Connector> selected = Wgh.zgc.ITqD<Connector>(Wgh.zgc.bTuF<Connector>(connectors, connector => !connector.AutoReflowInEditor));
            gcD.wce edits = new gcD.wce();
            foreach (Connector connector in selected)
            {
                edits.Add(new ConnEdit(connector, true));
                connector.AutoReflowInEditor = true;
            }
            // Runs after every selected flag has been set. Only the orthogonal subset is rebuilt,
            // and the curve loop below looks only at connectors whose ConnType passes p1Rb.
            Connector.BatchInitializeSegments(Wgh.zgc.bTuF<Connector>(selected, connector => connector.IsOrthogonal), false);
            foreach (Connector connector in Wgh.zgc.bTuF<Connector>(selected, connector => connector.ConnType.p1Rb()))
            {
                connector.InitiateMiddlePoint();
            }
            // The grouped edits are returned rather than submitted, so the connectors are already
            // changed when the caller receives them; ReflowConnectors is the caller in this class
            // that submits them.
            return edits;
        }

        /// <summary>
        /// Puts the button of the check boxes and radio buttons of the given type names on the
        /// right (true) or on the left.
        /// </summary>
        public static void ByWO(ICollection<string> ids, bool value)
        {
            // The getter and setter lambdas read and write AlignRight, so the TEj edit can capture
            // each button's current alignment and assign the new one.
            ApplyValue<bool, SelectionButton>(Wgh.zgc.ITqD<SelectionButton>(LJz.DiagramObjectExtensions.OfTypeName<SelectionButton>(GetAllObjects(true), ids)), value, button => button.AlignRight, (button, alignRight) => button.AlignRight = alignRight);
        }

        public static void ReflowConnectors()
        {
            // Only the connectors in the current selection are considered, not the deep object
            // set.
            SubmitEdit(uyWg(Wgh.zgc.ATu5<Connector>(Selection)));
        }

        /// <summary>
        /// Sets the connector type of the connectors of the given type names; a negative index
        /// sets nothing. The index is the ConnectorType value (build B's twin, LQ5.rQF.qOno, reads
        /// it from a list in that order).
        /// </summary>
        public static void dyWP(ICollection<string> ids, int typeIndex)
        {
            // A negative index returns before any edit is built, so nothing at all is submitted.
            // Any index of zero or more is cast straight to ConnectorType, since a C# enum cast
            // does not check the range.
            if (typeIndex >= 0)
            {
                gcD.wce edits = new gcD.wce();
                foreach (Connector connector in Wgh.zgc.ITqD<Connector>(LJz.DiagramObjectExtensions.OfTypeName<Connector>(GetAllObjects(true), ids)))
                {
                    edits.Add(new ConnEdit(connector, (ConnectorType)typeIndex));
                }
                // One ConnEdit per matching connector, grouped in a single wce that is submitted
                // even when no connector matched.
                SubmitEdit(edits);
            }
        }
    }
}
