// Using directives of namespaces that no file declares and that nothing below names were dropped
// (helper djj): Quaratia.Diagram.Converter, Quaratia.Diagram.Element,
// Quaratia.Diagram.Element.Annotation, Quaratia.Diagram.Elements, Quaratia.Diagram.Elements.action,
// Quaratia.Diagram.Elements.UI, Quaratia.Diagram.Filter.CommandFilter, Quaratia.Diagram.Org,
// Quaratia.Diagram.Org.Elements, Quaratia.Diagram.Visitor, Quaratia.Expression,
// Quaratia.Features.UI.Builder, Quaratia.Features.UI.Builder.Project, Quaratia.Features.UI.Components,
// Quaratia.Features.UI.Diagram, Quaratia.Features.UI.Editors, Quaratia.Features.UI.Libraries,
// Quaratia.SharpvectorAdaptor, cbx, fry, kwH, MsP.zPK, o49, O9u, Ykz, A90, Ix8, Qwd, eqU, S0s, GCm,
// wRn, wag, UxM, xbl, liT, MfN, CMI, YhG, cB1, XPb, m81, NCa, QBH, Kal, Fiu, mUR, Ofm, Ewj, WbU, aPD,
// AWb, LsR, XZl, Wwq, cto, wGP, Afx, CJg, Imn, KRa, VxY, IJw, EaK, nKF, xMz, oNv, hFs, fIJ, Wxt, Yaa,
// KFY, gUg, d4Q, cWl, J0Q, WNF, Caw, Ykj, fOZ, bFI, BZr, Int, Rkq, Otb, WYV, WzQ, xdp, HOW, woj, Q2F,
// Zfn, gKt, Ekn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaratia.Platform;
using TwoWayCollections;
using Quaratia;
using global::MelsaVan.Models.Grid;
using gfv;
using gmu;
using hdw;
using AppRuntime;
using R0q;
using VJc;
using wxsG;
using dFt;
using Tto;
using norratra;
using Cmd;
using gwn;
using Wgh;
using KxP;
using hVv;
using Jm8;
using yFn;
using SxQx = global::Quaratia.RectD;
using MelsaVan.Models.Grid;
using Ppf;
using wxDc;
using Ems;
using Pcy;
using WwO;
using yO2;
using gzw;
using fwm;
using V0H;
using P0y;
using Eff;
using h2J;
using YgM;
using UcM;
using tvx;
using C20;
using HgT;
using pxsC;

namespace sjL
{
    public partial class Djj : H4h.k4c
    {
        /// <summary>
        /// Static table that fills presetCombo, keyed by display text. Keys prefixed with the
        /// wxDc.FxDB.bJku(54606) marker carry negative pairs (-2, -3, -4) and CreatePresetItem
        /// turns them into non-preset entries. Every other pair is read by CreatePresetItem as
        /// value.f0w and value.a0t.
        /// </summary>
        public static readonly global::TwoWayCollections.TwoWayDictionary<string, KxP.KxI<double, double>> oh33;
        /// <summary>
        /// Fixed for the dialog's lifetime. In compact mode the fields grid shows only the name and
        /// base-view rows, and every list item is built with this flag.
        /// </summary>
        private bool compactMode;
        private readonly gmu.Cmq viewSet;
        private global::MelsaVan.Models.Grid.GridTrackSizeList toolbarPanel;
        private MelsaVan.DotNet.Forms.Controls.LinesPanel<Cmd.Pmx> viewList;
        /// <summary>
        /// Copy of the set's default view. It is always shown as list row 0 and can't be deleted or
        /// given a base view.
        /// </summary>
        private readonly Jm8.Pma defaultView;
        /// <summary>
        /// Working copies of the set's other views. RefreshViewList replaces this list with the
        /// tree's order, so index i here matches list row i + 1.
        /// </summary>
        private System.Collections.Generic.List<Jm8.Pma> views;
        private global::MelsaVan.Models.Grid.GridTrackSizeList detailsPanel;
        private Qf6.QfZ presetCombo;
        private P0y.H0b nameBox;
        private R0q.G07 widthBox;
        private R0q.G07 heightBox;
        private V0H.TextLabel baseLabel;
        private Qf6.QfZ baseViewCombo;
        private V0H.TextLabel hintLabel;
        private Eff.wfO duplicateButton;
        private Eff.wfO deleteButton;

        /// <summary>
        /// Fills the preset table once per type. Indexer assignment replaces an existing key rather
        /// than throwing, so a repeated key keeps only its last pair.
        /// </summary>
        static Djj()
        {
            VxDz.txDm.oWct5B();
            oh33 = new global::TwoWayCollections.TwoWayDictionary<string, KxP.KxI<double, double>>();
            // First marker entry. Its key is the marker string followed by a translated text, and
            // that marker is what CreatePresetItem looks for with Contains.
            oh33[wxDc.FxDB.bJku(54606) + hVv.VV2.DT1g(wxDc.FxDB.bJku(99210))] = new KxP.KxI<double, double>(-2d, -2d);
            // A second value of -1 is clamped to 0 by Math.Max in CreatePresetItem, so this entry
            // yields a width of 1200 and a height of 0.
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(99220))] = new KxP.KxI<double, double>(1200d, -1d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(99250))] = new KxP.KxI<double, double>(1024d, -1d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(99286))] = new KxP.KxI<double, double>(768d, -1d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(99320))] = new KxP.KxI<double, double>(480d, -1d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(99354))] = new KxP.KxI<double, double>(320d, -1d);
            oh33[wxDc.FxDB.bJku(54606) + hVv.VV2.DT1g(wxDc.FxDB.bJku(53974))] = new KxP.KxI<double, double>(-3d, -3d);
            // From here until the next marker, both values are positive, so CreatePresetItem
            // passes them through unchanged (375 and 667 here).
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(53988))] = new KxP.KxI<double, double>(375d, 667d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(54008))] = new KxP.KxI<double, double>(414d, 736d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(54038))] = new KxP.KxI<double, double>(375d, 812d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(54106))] = new KxP.KxI<double, double>(414d, 896d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(54156))] = new KxP.KxI<double, double>(390d, 844d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(54190))] = new KxP.KxI<double, double>(428d, 926d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(54228))] = new KxP.KxI<double, double>(768d, 1024d);
            oh33[wxDc.FxDB.bJku(54606) + hVv.VV2.DT1g(wxDc.FxDB.bJku(54244))] = new KxP.KxI<double, double>(-4d, -4d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(54262))] = new KxP.KxI<double, double>(360d, 740d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(54284))] = new KxP.KxI<double, double>(360d, 760d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(99386))] = new KxP.KxI<double, double>(412d, 869d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(54372))] = new KxP.KxI<double, double>(411d, 731d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(54390))] = new KxP.KxI<double, double>(412d, 824d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(54432))] = new KxP.KxI<double, double>(393d, 830d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(54408))] = new KxP.KxI<double, double>(412d, 847d);
            oh33[hVv.VV2.DT1g(wxDc.FxDB.bJku(54450))] = new KxP.KxI<double, double>(800d, 1280d);
        }

        /// <summary>
        /// The dialog edits copies of the set's default view and views; the callers write them back
        /// to the set only when the dialog closes with OK. The given view, when there is one, starts
        /// selected (matched by id). Ported from build A's twin Hgv3.AdaptiveViewsDialog.
        /// </summary>
        public Djj(gmu.Cmq viewSet, Jm8.Pma initialView, bool compactMode)
        {
            VxDz.txDm.oWct5B();
            this.viewSet = viewSet;
            this.compactMode = compactMode;
            // The dialog edits copies, so Cancel leaves the set untouched. The callers copy these
            // fields back only on OK.
            defaultView = (Jm8.Pma)viewSet.DefaultAdaptiveView.Copy();
            // Each adaptive view is copied one by one into a new list. Views added, duplicated or
            // deleted in the dialog only touch this list.
            views = Wgh.zgc.ITqD<Jm8.Pma>(Wgh.zgc.Select<Jm8.Pma, Jm8.Pma>(viewSet.AdaptiveViews, new YgM.igb<Jm8.Pma, Jm8.Pma>(view => (Jm8.Pma)view.Copy())));
            // Must run before RefreshViewList and the SelectedView setter, because viewList and
            // the detail controls are created here.
            BuildLayout();
            // Registers OnCommitting on the qhp5() object's VhA8 event.
            qhp5().VhA8(new System.EventHandler<h2J.VariableEventArgs>(OnCommitting));
            // The first refresh orders views into the tree and builds the list items before any
            // selection is made.
            RefreshViewList();
            // With no initial view, selection stays as RefreshViewList left it.
            if (pxsC.gxsT.op_Inequality(initialView, null))
            {
                SelectedView = initialView;
            }
        }

        private gmu.Cmq ViewSet
        {
            get { return viewSet; }
        }

        private wxsG.ixs8 Project
        {
            get { return ViewSet.uCEn(); }
        }

        private Eff.wfO DuplicateButton
        {
            get { return duplicateButton; }
            set { duplicateButton = value; }
        }

        private Eff.wfO DeleteButton
        {
            get { return deleteButton; }
            set { deleteButton = value; }
        }

        /// <summary>
        /// Maps between a list row and its view. The setter looks a view up by Id, so it works for
        /// a view from the real set, whose copy here is a different object.
        /// </summary>
        private Jm8.Pma SelectedView
        {
            get
            {
                // With no row selected this returns null, and ShowDetails then disables the
                // details panel.
                Cmd.Pmx item = viewList.SelectedItem;
                if (item != null)
                {
                    return item.Page();
                }

                return null;
            }
            set
            {
                System.Guid id = WwO.Gw0.BinId(value);
                // The +1 skips row 0, the default view. If no copy has the id, IndexOf(null) gives
                // -1, so the index becomes 0 and the default view is selected.
                viewList.SelectedIndex = views.IndexOf(Wgh.zgc.dTqq<Jm8.Pma>(views, new HgT.ag8<Jm8.Pma>(view => view.Id == id))) + 1;
            }
        }

        /// <summary>
        /// Edits an existing view set. The three object parameters are cast to their types inside,
        /// so passing the wrong type throws InvalidCastException.
        /// </summary>
        public static void XhkY(object editor, object targetViewSet, object initialView)
        {
            ((Ppf.opO)editor).CommitOuterObject(true);
            // Opened in full mode, so the preset, width and height fields are shown.
            Djj dialog = new Djj((gmu.Cmq)targetViewSet, (Jm8.Pma)initialView, false);
            dialog.qhp5()[wxDc.FxDB.bJku(99516)] = editor;
            // On any result other than OK nothing is written back, and the dialog's copies are
            // discarded.
            if (dialog.Khp2() == Quaratia.Platform.AxDialogResult.OK)
            {
                // Both assignments happen inside one OR8 scope on the editor, which is disposed
                // when the block ends.
                using (((hdw.Xdn)editor).OR8(true, null))
                {
                    ((gmu.Cmq)targetViewSet).DefaultAdaptiveView = dialog.defaultView;
                    ((gmu.Cmq)targetViewSet).AdaptiveViews = dialog.views;
                }

                // Only when the edited set is the document's current one (the bm09() result) must
                // the shown view be refreshed. A null current set counts as not current.
                gmu.Cmq current = ((Ppf.opO)editor).rCA5().bm09();
                bool isCurrent;
                if (pxsC.gxsT.op_Inequality(current, null))
                {
                    isCurrent = pxsC.gxsT.op_Equality(current, targetViewSet);
                }
                else
                {
                    isCurrent = false;
                }

                if (isCurrent)
                {
                    System.Guid currentViewId = ((Ppf.opO)editor).rCA5().CurrentAdaptiveView.Id;
                    VJc.ProjectDocument document = ((Ppf.opO)editor).rCA5();
                    // The document's current view object belonged to the old lists. Looking it up
                    // by Id in the new set finds the matching view, and the default view is used
                    // if that id is gone, for example after a delete in the dialog.
                    Jm8.Pma view = ((gmu.Cmq)targetViewSet).FspS(currentViewId, null) ?? ((gmu.Cmq)targetViewSet).DefaultAdaptiveView;
                    document.vm0T(view, null, true);
                    object shown = ((Ppf.opO)editor).cCAx();
                    // tCaO(true) runs only when the editor's shown object (cCAx()) is a qzn page.
                    if (shown is gzw.qzn page)
                    {
                        page.tCaO(true);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new view set for the document, seeding its default view's size from target
        /// when one is given. A null target is allowed, and then no outer object is committed and
        /// no size is copied.
        /// </summary>
        public static void lhk6(object editor, object target)
        {
            if (gzw.qzn.op_Inequality(target, null))
            {
                ((Ppf.opO)editor).CommitOuterObject(true);
            }

            VJc.ProjectDocument document = ((Ppf.opO)editor).rCA5();
            // The set exists only locally until OK, so cancelling leaves nothing to undo in the
            // document.
            gmu.Cmq newViewSet = new gmu.Cmq((gzw.qzn)document);
            Jm8.Pma baseView = newViewSet.DefaultAdaptiveView;
            if (gzw.qzn.op_Inequality(target, null))
            {
                // target must be a yFn.SFf here, or the cast throws.
                baseView.Size = ((yFn.SFf)target).Size;
            }

            Djj dialog = new Djj(newViewSet, null, false);
            dialog.qhp5()[wxDc.FxDB.bJku(99516)] = editor;
            // Returning early drops newViewSet, because Bm0B is called only below.
            if (dialog.Khp2() != Quaratia.Platform.AxDialogResult.OK)
            {
                return;
            }

            using (((hdw.Xdn)editor).OR8(true, null))
            {
                newViewSet.DefaultAdaptiveView = dialog.defaultView;
                newViewSet.AdaptiveViews = dialog.views;
                // The set is added to the document only after it has received the edited views.
                document.Bm0B(newViewSet);
                // With a target, an scb command built from target and the new set's Id is run
                // through the editor. Its second argument is false, as in the other two entry
                // points.
                if (gzw.qzn.op_Inequality(target, null))
                {
                    ((hdw.Xdn)editor).Editor.mMUh(new Pcy.scb((dFt.oFv)target, newViewSet.Id), false);
                }
            }
        }

        /// <summary>
        /// Opens the dialog in compact mode for target. With no targetViewSet a fresh one is
        /// created from target, so target must then be a gzw.qzn.
        /// </summary>
        public static void Shkr(object editor, object target, gmu.Cmq targetViewSet = null, Jm8.Pma initialView = null)
        {
            ((Ppf.opO)editor).CommitOuterObject(true);
            if (pxsC.gxsT.op_Equality(targetViewSet, null))
            {
                targetViewSet = new gmu.Cmq((gzw.qzn)target);
            }

            Djj dialog = new Djj(targetViewSet, initialView, true);
            dialog.qhp5()[wxDc.FxDB.bJku(99516)] = editor;
            if (dialog.Khp2() == Quaratia.Platform.AxDialogResult.OK)
            {
                using (((hdw.Xdn)editor).OR8(true, null))
                {
                    // Same write-back as XhkY, followed by a vci command that pairs target with
                    // the set. Both run inside the same OR8 scope.
                    targetViewSet.DefaultAdaptiveView = dialog.defaultView;
                    targetViewSet.AdaptiveViews = dialog.views;
                    ((hdw.Xdn)editor).Editor.mMUh(new UcM.vci((yFn.SFf)target, targetViewSet), false);
                }

                ((gzw.qzn)target).tCaO(true);
            }
        }

        /// <summary>
        /// Handler for the commit event hooked in the constructor. e.Value receives the list's
        /// IsActive flag.
        /// </summary>
        private void OnCommitting(object sender, h2J.VariableEventArgs e)
        {
            // Blur runs first so that a name still being typed reaches the view through nameBox's
            // LostFocus handler before the dialog commits.
            Blur();
            e.Value = viewList.IsActive;
        }

        /// <summary>
        /// Builds all controls once. Left column: the toolbar above the view list. Right column:
        /// the details grid and hint label. Handlers are wired here, so construction order matters
        /// only in that viewList must exist before details reads viewList.Top.
        /// </summary>
        private void BuildLayout()
        {
            global::MelsaVan.Models.Grid.GridTrackSizeList root = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            root.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            // Two proportional columns of 0.5 each split the width evenly between the list side
            // and the details side.
            root.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Proportional(0.5, double.MinValue, double.MaxValue), global::MelsaVan.Models.Grid.GridTrackSize.Proportional(0.5, double.MinValue, double.MaxValue) });
            root.eshP(15d);
            root.Margin = new global::Quaratia.RectD(0d, 0d, 0d, 10d);

            global::MelsaVan.Models.Grid.GridTrackSizeList toolbar = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            toolbar.Margin = norratra.HtN.Current.yvSU();
            toolbar.cshi(10d);
            toolbar.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            // The first two columns fit the add and duplicate buttons. The third takes the
            // remaining width, and its Far-aligned host pushes delete to the right edge.
            toolbar.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            toolbarPanel = toolbar;

            gfv.Wf2 addButton = new gfv.Wf2(uvO.Hv0.add, hVv.VV2.DT1g(wxDc.FxDB.bJku(37884)), 5d);
            addButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37884));
            addButton.osDP(new System.EventHandler<C20.a2t>(OnAddClicked));

            gfv.Wf2 duplicate = new gfv.Wf2(uvO.Hv0.duplicate, hVv.VV2.DT1g(wxDc.FxDB.bJku(99532)), 5d);
            duplicate.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(99532));
            DuplicateButton = duplicate;
            DuplicateButton.osDP(new System.EventHandler<C20.a2t>(OnDuplicateClicked));

            gfv.Wf2 delete = new gfv.Wf2(uvO.Hv0.delete, hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)), 5d);
            delete.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37800));
            // Delete starts inactive. OnViewListStateChanged and OnViewListSelectionChanged both
            // set its state later, whichever of them runs last.
            delete.SetActive(false);
            DeleteButton = delete;

            Tto.JnPProvider deleteHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD));
            deleteHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            deleteHost.Content = DeleteButton;
            DeleteButton.osDP(new System.EventHandler<C20.a2t>(OnDeleteClicked));
            toolbarPanel.AddControls(new GnV.JnP[] { addButton, DuplicateButton, deleteHost });

            global::MelsaVan.Models.Grid.GridTrackSizeList listPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            listPanel.Margin = new global::Quaratia.RectD(0d, 1d, 0d, 0d);
            // The toolbar row is sized to fit, and the list row takes all remaining height.
            listPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            listPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });

            MelsaVan.DotNet.Forms.Controls.LinesPanel<Cmd.Pmx> list = new MelsaVan.DotNet.Forms.Controls.LinesPanel<Cmd.Pmx>(wxDc.FxDB.bJku(99554));
            list.BorderFillWidget = wxDc.FxDB.bJku(15078);
            viewList = list;
            viewList.SelectionChanged += new System.EventHandler(OnViewListSelectionChanged);
            viewList.CanRemoveChanged += new System.EventHandler(OnViewListStateChanged);
            listPanel.AddControls(new GnV.JnP[] { toolbarPanel, viewList });

            Qf6.QfZ presets = new Qf6.QfZ();
            presets.Cs1s(true);
            presets.ys3i(true);
            presets.zskA(false);
            presets.VCGd(new global::Quaratia.RectD(10d, 5d, 10d, 5d));
            // One combo item per table entry, built by CreatePresetItem, in the order the table
            // enumerates.
            presets.Items = Wgh.zgc.Select<System.Collections.Generic.KeyValuePair<string, KxP.KxI<double, double>>, V0H.TextLabel>(oh33, new YgM.igb<System.Collections.Generic.KeyValuePair<string, KxP.KxI<double, double>>, V0H.TextLabel>(CreatePresetItem));
            presets.Margin = new global::Quaratia.RectD(0d, 0d, 0d, 5d);
            presetCombo = presets;
            presetCombo.Bs1I(new System.EventHandler<tvx.evs>(OnPresetSelected));

            R0q.G07 width = new R0q.G07(true);
            width.nvLH(Quaratia.Platform.ControlSize.Regular);
            widthBox = width;
            widthBox.pvXv(new System.EventHandler(OnWidthChanged));

            R0q.G07 height = new R0q.G07(true);
            height.nvLH(Quaratia.Platform.ControlSize.Regular);
            heightBox = height;
            heightBox.pvXv(new System.EventHandler(OnHeightChanged));

            P0y.H0b name = new P0y.H0b();
            name.nvLH(Quaratia.Platform.ControlSize.Regular);
            nameBox = name;
            nameBox.LostFocus += new System.EventHandler(OnNameChanged);

            Qf6.QfZ baseViews = new Qf6.QfZ();
            baseViews.Cs1s(true);
            baseViews.ys3i(true);
            baseViews.zskA(false);
            baseViewCombo = baseViews;
            baseViewCombo.Bs1I(new System.EventHandler<tvx.evs>(OnBaseViewSelected));

            global::MelsaVan.Models.Grid.GridTrackSizeList details = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            details.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            details.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            // The top margin is read from viewList.Top at this point.
            details.Margin = new global::Quaratia.RectD(0d, viewList.Top, 0d, 0d);
            details.NshR(10d);
            detailsPanel = details;

            baseLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(99574)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

            global::MelsaVan.Models.Grid.GridTrackSizeList fields = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // Compact mode adds only name and base rows. The preset, width and height controls are
            // still created and hooked above, but they are not placed in the grid.
            if (compactMode)
            {
                fields.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                fields.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(72d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                fields.NshR(17d);
                fields.AddControls(new GnV.JnP[] { new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(74476)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), nameBox, baseLabel, baseViewCombo });
            }
            else
            {
                // Five rows: preset, name, width, height, base view. Each row has a label in the
                // fixed 72-unit column and its control in the remaining width.
                fields.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                fields.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(72d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                fields.NshR(17d);
                V0H.TextLabel presetLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(99602)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                presetLabel.Margin = new global::Quaratia.RectD(0d, 0d, 0d, 0d);
                fields.AddControls(new GnV.JnP[]
                {
                    presetLabel,
                    presetCombo,
                    new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(74476)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true),
                    nameBox,
                    new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(99620)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true),
                    widthBox,
                    new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(99634)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true),
                    heightBox,
                    baseLabel,
                    baseViewCombo
                });
            }

            hintLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(99650)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            hintLabel.Visible = false;
            detailsPanel.AddControls(new GnV.JnP[] { fields, hintLabel });
            root.AddControls(new GnV.JnP[] { listPanel, detailsPanel });
            AddControl(root, true);
        }

        /// <summary>
        /// Duplicate and delete both follow the list's CanRemove flag when it changes.
        /// </summary>
        private void OnViewListStateChanged(object sender, System.EventArgs e)
        {
            bool hasSelection = viewList.CanRemove;
            DuplicateButton.SetActive(hasSelection);
            DeleteButton.SetActive(hasSelection);
        }

        /// <summary>
        /// A null selection is ignored. Any other item is cast to Ems.cwz and its mspx() result is
        /// applied to the selected view.
        /// </summary>
        private void OnPresetSelected(object sender, tvx.evs e)
        {
            object selected = e.nvgd();
            if (selected == null)
            {
                return;
            }

            SelectedView.Apply(((Ems.cwz)selected).mspx());
            // Refresh so that the list text and the detail boxes show the new size.
            RefreshViewList();
        }

        /// <summary>
        /// Each edit writes straight into the working copy and then refreshes, which rebuilds the
        /// tree and shows details again.
        /// </summary>
        private void OnWidthChanged(object sender, System.EventArgs e)
        {
            SelectedView.Width = widthBox.Value;
            RefreshViewList();
        }

        private void OnHeightChanged(object sender, System.EventArgs e)
        {
            SelectedView.Height = heightBox.Value;
            RefreshViewList();
        }

        /// <summary>
        /// Hooked to LostFocus, not to text changes, so the name is stored only when focus leaves
        /// the box.
        /// </summary>
        private void OnNameChanged(object sender, System.EventArgs e)
        {
            SelectedView.Name = nameBox.Text;
            RefreshViewList();
        }

        /// <summary>
        /// The chosen item's Page() becomes the new parent. The refresh then rebuilds the tree, so
        /// the view moves under that parent.
        /// </summary>
        private void OnBaseViewSelected(object sender, tvx.evs e)
        {
            object selected = e.nvgd();
            SelectedView.SetParentView(((Cmd.Pmx)selected).Page());
            RefreshViewList();
        }

        /// <summary>
        /// Row 0 is the default view, so only rows above 0 can be deleted or given a base. Example:
        /// index 0 turns all three off, and index 2 turns them on.
        /// </summary>
        private void OnViewListSelectionChanged(object sender, System.EventArgs e)
        {
            if (viewList.SelectedIndex != -1)
            {
                ShowDetails(SelectedView);
            }

            bool canChangeBase = viewList.SelectedIndex > 0;
            DeleteButton.SetActive(canChangeBase);
            baseViewCombo.SetActive(canChangeBase);
            baseLabel.SetActive(canChangeBase);
        }

        /// <summary>
        /// Rebuilds the tree, the views order and the list items, then restores the selection.
        /// select defaults to the view selected before the rebuild.
        /// </summary>
        private void RefreshViewList(Jm8.Pma select = null)
        {
            if (pxsC.gxsT.op_Equality(select, null))
            {
                select = SelectedView;
            }

            // Read before Items is replaced, to serve as a fallback position.
            int previousIndex = viewList.SelectedIndex;
            gwn.Awf tree = new gwn.Awf(defaultView, views);
            // views takes the tree's order so that views.IndexOf(x) + 1 stays equal to x's row in
            // the list.
            views = Wgh.zgc.ITqD<Jm8.Pma>(tree.ViewList);
            // Tree nodes become items with their level. The default view is added as its own item
            // with level 0.
            viewList.Items = Wgh.zgc.vTql<Cmd.Pmx>(Wgh.zgc.Select<gwn.Awf.zxCf, Cmd.Pmx>(tree.Nodes, new YgM.igb<gwn.Awf.zxCf, Cmd.Pmx>(CreateListItem)), new Cmd.Pmx[] { new Cmd.Pmx(defaultView, 0, compactMode) });
            int index = views.IndexOf(select) + 1;
            // A view not in views gives 0, and the old index is kept. Example: after deleting the
            // view in row 3, select is that deleted view, so row 3 stays selected and now holds
            // the next view. Selecting the default view gives 0 and keeps row 0.
            viewList.SelectedIndex = index != 0 ? index : previousIndex;
            viewList.UpdateItems(false, false);
            ShowDetails(SelectedView);
        }

        /// <summary>
        /// Fills the detail controls for view, or clears and disables them when view is null. The
        /// base-view part reads SelectedView directly, so callers pass SelectedView.
        /// </summary>
        private void ShowDetails(Jm8.Pma view)
        {
            if (pxsC.gxsT.op_Equality(view, null))
            {
                detailsPanel.SetActive(false);
                widthBox.Text = "";
                heightBox.Text = "";
                nameBox.Text = "";
                baseViewCombo.Items = null;
            }
            else
            {
                detailsPanel.SetActive(true);
                // A width or height of 0 is shown as an empty box rather than as 0.
                if (view.Width != 0d)
                {
                    widthBox.Value = view.Width;
                }
                else
                {
                    widthBox.Text = "";
                }

                if (view.Height != 0d)
                {
                    heightBox.Value = view.Height;
                }
                else
                {
                    heightBox.Text = "";
                }

                nameBox.Text = view.Name;
                // The default view has no base, so only other views get base candidates.
                if (pxsC.gxsT.op_Inequality(SelectedView, defaultView))
                {
                    gwn.Awf tree = new gwn.Awf(defaultView, views);
                    // The selected view is taken out of this temporary tree so it can't be offered
                    // as its own base. The tree built from views itself is not changed.
                    tree.Remove(SelectedView);
                    // Candidates are the remaining tree views plus the default view, all built
                    // with level 0.
                    System.Collections.Generic.List<Cmd.Pmx> candidates = Wgh.zgc.ITqD<Cmd.Pmx>(Wgh.zgc.Select<Jm8.Pma, Cmd.Pmx>(Wgh.zgc.vTql<Jm8.Pma>(tree.ViewList, new Jm8.Pma[] { defaultView }), new YgM.igb<Jm8.Pma, Cmd.Pmx>(CreateBaseItem)));
                    baseViewCombo.Items = candidates;
                    // A BaseViewId that matches no view falls back to the default view.
                    Jm8.Pma baseView = Wgh.zgc.dTqq<Jm8.Pma>(views, new HgT.ag8<Jm8.Pma>(IsBaseOfSelected)) ?? defaultView;
                    Cmd.Pmx baseItem = Wgh.zgc.dTqq<Cmd.Pmx>(candidates, new HgT.ag8<Cmd.Pmx>(item => pxsC.gxsT.op_Equality(item.Page(), baseView)));
                    // If the base is missing from the candidates, the first candidate is chosen so
                    // the combo never shows an empty selection.
                    if (baseItem == null)
                    {
                        baseItem = Wgh.zgc.First<Cmd.Pmx>(candidates);
                    }

                    baseViewCombo.UskO(baseItem);
                }
                else
                {
                    // For the default view the base combo is cleared and its text emptied.
                    // OnViewListSelectionChanged disables it for row 0.
                    baseViewCombo.DsPf();
                    baseViewCombo.Text = "";
                }
            }

            // The preset combo's text is reset on every call, so it never keeps showing the last
            // preset applied.
            presetCombo.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(99998));
        }

        /// <summary>
        /// Adds a view as a child of the current selection, selects it, and puts focus in the name
        /// box with its text selected so typing replaces it.
        /// </summary>
        private void OnAddClicked(object sender, C20.a2t e)
        {
            Jm8.Pma view = new Jm8.Pma(ViewSet.Vmsi(), ViewSet);
            // The name is built by norratra.HtN.Dvey from a base text and the names of all current
            // views.
            view.Name = norratra.HtN.Dvey(hVv.VV2.DT1g(wxDc.FxDB.bJku(100032)), Wgh.zgc.Select<Jm8.Pma, string>(views, new YgM.igb<Jm8.Pma, string>(existing => existing.Name)), false, false);
            view.SetParentView(SelectedView);
            views.Add(view);
            // Passing the new view forces the refresh to select it instead of the old selection.
            RefreshViewList(view);
            nameBox.Focus();
            nameBox.SelectAll();
        }

        /// <summary>
        /// The copy is inserted as a sibling of the source and then selected.
        /// </summary>
        private void OnDuplicateClicked(object sender, C20.a2t e)
        {
            Jm8.Pma source = SelectedView;
            Jm8.Pma copy = (Jm8.Pma)source.Copy();
            // A fresh Id is required because selection, base lookup and deletion all match views
            // by Id.
            copy.Id = System.Guid.NewGuid();
            // Set explicitly so the copy gets the same base view as its source.
            copy.BaseViewId = source.BaseViewId;
            if (string.IsNullOrEmpty(copy.Name))
            {
                copy.Name = hVv.VV2.DT1g(wxDc.FxDB.bJku(100032));
            }

            views.Add(copy);
            RefreshViewList(copy);
        }

        /// <summary>
        /// After a Yes answer, removes the selected view and gives its direct children the deleted
        /// view's base. Example: with A the base of B and B the base of C, deleting B makes A the
        /// base of C.
        /// </summary>
        private void OnDeleteClicked(object sender, C20.a2t e)
        {
            if (!AppRuntime.AppHost.AskYesQuestion(hVv.VV2.DT1g(wxDc.FxDB.bJku(100052)), null))
            {
                return;
            }

            System.Guid deletedId = SelectedView.Id;
            // SelectedView still returns the deleted view inside this loop, because the list is
            // not rebuilt until RefreshViewList.
            foreach (Jm8.Pma child in Wgh.zgc.bTuF<Jm8.Pma>(views, new YgM.igb<Jm8.Pma, bool>(view => view.BaseViewId == deletedId)))
            {
                child.BaseViewId = SelectedView.BaseViewId;
            }

            // Removal happens after re-parenting, so no remaining view points at the removed Id
            // when the tree is rebuilt.
            views.Remove(SelectedView);
            RefreshViewList();
        }

        /// <summary>
        /// Keeps the node's Level() so the list can show tree depth. Row 0 (the default view) is
        /// built separately with level 0.
        /// </summary>
        private Cmd.Pmx CreateListItem(gwn.Awf.zxCf node)
        {
            return new Cmd.Pmx(node.View, node.Level(), compactMode);
        }

        /// <summary>
        /// Base candidates are built with level 0, so the base combo is flat.
        /// </summary>
        private Cmd.Pmx CreateBaseItem(Jm8.Pma view)
        {
            return new Cmd.Pmx(view, 0, compactMode);
        }

        /// <summary>
        /// Matches by Id because BaseViewId stores an id, not a reference. SelectedView must be
        /// non-null when this is called.
        /// </summary>
        private bool IsBaseOfSelected(Jm8.Pma view)
        {
            return view.Id == SelectedView.BaseViewId;
        }

        /// <summary>
        /// Turns one table entry into a combo item. Marker keys become a QfZ.VsPN item with the
        /// marker removed. Other keys become an Ems.cwz around an Aww.
        /// </summary>
        private static V0H.TextLabel CreatePresetItem(System.Collections.Generic.KeyValuePair<string, KxP.KxI<double, double>> preset)
        {
            if (!preset.Key.Contains(wxDc.FxDB.bJku(54606)))
            {
                // Negative second values are clamped to 0. Example: (1200, -1) yields 1200 and 0,
                // while (375, 667) passes through unchanged.
                return new Ems.cwz(new fwm.Aww(preset.Key, preset.Value.f0w, System.Math.Max(0d, preset.Value.a0t), Quaratia.Platform.LogicalComparison.LessThanEqualTo));
            }

            return Qf6.QfZ.VsPN(preset.Key.Replace(wxDc.FxDB.bJku(54606), ""));
        }
    }
}
