/*
 * Manages the master tree panel: it builds and refreshes a context menu, runs master commands, and
 * guards deletes and drops of masters that are still in use. The constructor calls
 * dLvA.DLvO.MTTr(), then attaches handlers to the yKE commands, then builds the menu. The menu
 * items are bound to those same command objects, so picking an item runs the matching handler
 * here. ALui reads the current selection and toggles the menu fields that CreateContextMenu
 * stored. ApplyMasterToPages and RemoveMasterFromPages add or remove reference objects on page
 * diagrams chosen in a dialog. ConfirmMastersNotInUse checks whether a master is used before it is
 * deleted or moved.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.GarbageCollection;
using Quaratia.Platform;

namespace XrSz
{
    public class trSp : Yrum.trud
    {
        /// <summary>
        /// Built once by CreateContextMenu; rLXT refreshes it through ALui and returns this same
        /// instance each time.
        /// </summary>
        private lMoT.MMoH contextMenu;

        /// <summary>
        /// This field and the menu fields below are kept so that ALui can change their visibility
        /// or text for each selection.
        /// </summary>
        private global::Menus.MenuItem addItem;

        private NMoE.tMoG addChildMenu;

        private global::Menus.MenuItem addChildItem;

        private NMoE.tMoG masterModeMenu;

        private global::Menus.MenuItem usageReportItem;

        private global::Menus.MenuItem applyToPagesItem;

        private global::Menus.MenuItem removeFromPagesItem;

        public trSp()
        {
            dLvA.DLvO.MTTr();
            RegisterCommandHandlers();
            CreateContextMenu();
        }

        protected override YruF.rruL ILuj()
        {
            return new frSJ.UrS8();
        }

        /// <summary>
        /// Sets the empty-panel label sKv. ALWB(sKv) always runs first; if the tree has items the
        /// method returns right after it. Blank text gives a single centered message. Any other
        /// text gives a three-run line built around the text.
        /// </summary>
        protected override void ULXB(string text)
        {
            bool isBlank = EVXj.StringExtensions.IsNullOrEmpty(text);
            // Computed before ALWB runs, so the early return below uses the item count as it was
            // on entry.
            bool hasItems = ySD() != 0;
            ALWB(sKv);

            if (hasItems)
            {
                return;
            }

            if (isBlank)
            {
                // Blank or null text shows one localized message, centered and as wide as the
                // panel.
                sKv.Y = 20d;
                sKv.NUmr(lLQ0.ELQe.ULf1(63700), null, null);
                sKv.AttributedString.F1Dr().HorizontalAlignment = AxStringAlignment.Center;
                sKv.Width = Width;
                vOFS(sKv, true);
                return;
            }

            sKv.Y = 20d;
            // Run order: a localized prefix in the medium color, then the text itself in the GAo7
            // variant of the font in the primary color, then a localized suffix. For example, text
            // "abc" renders as prefix, "abc", suffix on one centered line.
            Y1ko.g1kh[] runs =
                new Y1ko.g1kh[3]
            {
                new Y1ko.g1kh(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64098)), null)
                {
                    Typeface = sKv.Font.HAQ1(),
                    Color = gUig.yUir.zUBD().MediumTextColor
                },
                new Y1ko.g1kh(text ?? "", null)
                {
                    Typeface = sKv.Font.GAo7().HAQ1(),
                    Color = gUig.yUir.zUBD().PrimaryTextColor
                },
                new Y1ko.g1kh(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(37130)), null)
                {
                    Typeface = sKv.Font.HAQ1(),
                    Color = gUig.yUir.zUBD().MediumTextColor
                }
            };
            // The three runs become a single centered paragraph that replaces the label's previous
            // attributed string.
            sKv.AttributedString = new c17M.P17A(new M1kH.V1k9[1]
            {
                new M1kH.V1k9(runs, AxStringAlignment.Center, 0.0d, default(DAAo.LAAh))
            });
            sKv.Width = Width;
            vOFS(sKv, true);
        }

        public Lc1K.Mc1u DiagramEditor
        {
            get
            {
                // Returns null while no Client is attached.
                return Client != null ? (Lc1K.Mc1u)Client.DiagramEditor : null;
            }
        }

        /// <summary>
        /// Returns false when Client.GTx() is true. Otherwise it returns true only when this
        /// panel's horizontal center lies right of the diagram editor's center. Both centers come
        /// from Sruc, so both controls must be XOFN.YOFg instances.
        /// </summary>
        protected override bool xLXo()
        {
            if (Client != null && Client.GTx())
            {
                return false;
            }

            global::Quaratia.Geometry.Vector2D center = Sruc(this);
            return center.X > Sruc(DiagramEditor).X;
        }

        /// <summary>
        /// Builds a new master: a MasterRootObject plus a MasterBlobLink that shares its PackageId.
        /// The link is typed with the ULf1(2338) key and given the requested name. Only the link is
        /// added to the document here; the root object is returned to the caller.
        /// </summary>
        protected override oyUQ.gyUo mLub(string name)
        {
            MasterEvents.MasterRootObject diagram = new MasterEvents.MasterRootObject((uODH.DOD9)qrKW(), Client.GLnl());
            dIDy.DesignDocument document = qrKW();
            kOSb.MasterBlobLink master = new kOSb.MasterBlobLink((uODH.DOD9)qrKW());
            // Copying PackageId is what ties the document link to the returned root object.
            master.PackageId = diagram.PackageId;
            master.GOl4(lLQ0.ELQe.ULf1(2338));
            master.QOl2(name);
            document.yODa(master);
            return diagram;
        }

        public override cy9b.uy9j Document
        {
            get { return base.Document; }
            set { base.Document = value; }
        }

        public override Quaratia.Platform.CommandContext CommandContext
        {
            // Fixed to Mastermap whatever the panel state.
            get { return Quaratia.Platform.CommandContext.Mastermap; }
        }

        private void RegisterCommandHandlers()
        {
            // The three mode commands, the apply and remove commands and the usage report command
            // each get their handler. The menu built later reuses these same command objects.
            yKE.gMC7().dMf6(new EventHandler(SetMasterAsNormal));
            yKE.IMCC().dMf6(new EventHandler(SetMasterAsBackground));
            yKE.MMC6().dMf6(new EventHandler(SetMasterAsCustomWidget));
            yKE.DMC5().dMf6(new EventHandler(ApplyMasterToPages));
            yKE.fMC8().dMf6(new EventHandler(RemoveMasterFromPages));
            yKE.GMC2().dMf6(new EventHandler(MasterUsageReport));
        }

        /// <summary>
        /// Does nothing when no outline nodes are selected. Otherwise it wraps one SetMode edit
        /// covering the whole selection and passes it to PerformEdit. The Background and
        /// CustomWidget handlers below differ only in the mode they pass to YyI8.
        /// </summary>
        private void SetMasterAsNormal(object sender, EventArgs e)
        {
            List<byyy.NyyI> selection = SelectedOutlineNodes;

            if (selection.Count <= 0)
            {
                return;
            }

            CyI5.CyIP edit = new CyI5.CyIP((IyyN.Byyg)Document, selection, MasterTreeMapEditType.SetMode);
            edit.YyI8(Quaratia.Platform.ObjectPersistanceContext.MasterMode.Normal);
            PerformEdit(new V15o.N15m<R1w1.D1wy>(edit));
        }

        private void SetMasterAsBackground(object sender, EventArgs e)
        {
            List<byyy.NyyI> selection = SelectedOutlineNodes;

            if (selection.Count <= 0)
            {
                return;
            }

            CyI5.CyIP edit = new CyI5.CyIP((IyyN.Byyg)Document, selection, MasterTreeMapEditType.SetMode);
            edit.YyI8(Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background);
            PerformEdit(new V15o.N15m<R1w1.D1wy>(edit));
        }

        private void SetMasterAsCustomWidget(object sender, EventArgs e)
        {
            List<byyy.NyyI> selection = SelectedOutlineNodes;

            if (selection.Count <= 0)
            {
                return;
            }

            CyI5.CyIP edit = new CyI5.CyIP((IyyN.Byyg)Document, selection, MasterTreeMapEditType.SetMode);
            edit.YyI8(Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget);
            PerformEdit(new V15o.N15m<R1w1.D1wy>(edit));
        }

        /// <summary>
        /// Adds a reference to the focused master onto each page the user picks. Order: dialog,
        /// then CommitOuterObject, then an optional team checkout that narrows the page list, then
        /// a per-page loop, then aLet. A Guid.Empty focus or a non-OK dialog result stops before
        /// anything changes.
        /// </summary>
        private void ApplyMasterToPages(object sender, EventArgs e)
        {
            Guid masterId = FocusedNodeGuid;

            if (masterId == Guid.Empty)
            {
                return;
            }

            // The final true argument marks this as the apply dialog; RemoveMasterFromPages passes
            // false. The formatted title includes SOlJ() of the master's entry.
            var dialog = new Hgnu.agnS(qrKW().Sitemap, AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(64164), new object[] { qrKW().gODS(masterId).SOlJ() }), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64190)), true);

            if (dialog.cNUw() != AxDialogResult.OK)
            {
                return;
            }

            List<Guid> pageIds = eVaz.mVap.lVD1<Guid>(dialog.HgeN());

            // Pending edits are committed before any page package is read or changed.
            Client.CommitOuterObject(true);

            // When O1XW() is true, Vc8e asks for the pages to be checked out. Cancelling it aborts
            // everything. Otherwise only pages in the returned set are kept, in dialog order. For
            // example, picked {A, B, C} with checked out {A, C} leaves [A, C].
            if (Client.QLna().Team.O1XW())
            {
                if (Lc8A.ic8O.Vc8e(Client, dialog.HgeN(), true, out IEnumerable<Guid> checkedOut) !=
                    AxDialogResult.OK)
                {
                    return;
                }

                zVPW.PVPe<Guid> checkedOutSet = new zVPW.PVPe<Guid>(checkedOut);

                pageIds = eVaz.mVap.lVD1<Guid>(eVaz.mVap.CVkx<Guid>(dialog.HgeN(), checkedOutSet.Contains));
            }

            // fL2m gets the value of eMwk() for the duration of the loop and is set back to
            // Default at the end of the method.
            B12G.C123.O127().fL2m(BMwZ.mMwX.eMwk());

            foreach (ryfv.Lyff page in new MyfS.FyfZ(Client.QLna(), pageIds))
            {
                // A kLp9 scope is opened for each page and disposed in finally, so the continue
                // below still releases it.
                YVS5.dVSP scope = B12G.C123.O127().kLp9(GCLevel.Normal);

                try
                {
                    bool apply = true;

                    // When zgeI() is set, pages that already use this master (ROlW) are left
                    // alone.
                    if (dialog.zgeI() && qrKW().gODS(page.PackageId).ROlW(masterId))
                    {
                        apply = false;
                    }

                    if (!apply)
                    {
                        continue;
                    }

                    cOam.GOad package = page.Nyfe();

                    // A page with no package gets a fresh one keyed by its own PackageId. The
                    // 12554 key makes CreatePackage return an IyUx, which the cast below expects.
                    if (package is null)
                    {
                        package = CreatePackage(page.PackageId, lLQ0.ELQe.ULf1(12554));
                    }

                    var diagramPackage = (qyUr.IyUx)package;

                    // This root object only carries masterId through sOan; the
                    // ReferenceDiagramObject built from it is what points the diagram at the
                    // master.
                    MasterEvents.MasterRootObject masterReference = new MasterEvents.MasterRootObject((uODH.DOD9)qrKW(), (eOKA.DOKO)null);

                    masterReference.sOan(masterId);

                    ReferenceDiagramObject reference = new ReferenceDiagramObject(diagramPackage.FORD(), masterReference)
                    {
                        CacheService = Client.GLnl()
                    };

                    diagramPackage.Diagram.DiagramObjects.Add(reference);

                    // A background reference is not positioned. Otherwise BI6D places it at the
                    // dialog's dgeq/lges coordinates.
                    if (dialog.PlaceInBackground)
                    {
                        reference.IsBackground = true;
                    }
                    else
                    {
                        reference.BI6D(new global::Quaratia.Geometry.Vector2D(dialog.dgeq(), dialog.lges()), true, true);
                    }

                    // SendToBack runs after Add, so the new reference ends up below the diagram's
                    // existing objects.
                    if (dialog.SendToBack)
                    {
                        diagramPackage.Diagram.DiagramObjects.SendToBack(reference);
                    }

                    // Hands the changed package to QLna().gymp together with its kyUe() value.
                    Client.QLna().gymp(diagramPackage, diagramPackage.kyUe());
                }
                finally
                {
                    if (scope != null)
                    {
                        ((IDisposable)scope).Dispose();
                    }
                }
            }

            B12G.C123.O127().fL2m(BMwZ.mMwX.Default);

            Client.aLet();
        }

        /// <summary>
        /// Only two type keys are accepted. The ULf1(12554) key creates a qyUr.IyUx, the ULf1(2338)
        /// key creates a MasterRootObject, and any other key throws with a localized message. The
        /// new package's id is set to packageId so that it matches the page that asked for it.
        /// </summary>
        private cOam.GOad CreatePackage(Guid packageId, string packageType)
        {
            cOam.GOad package;

            if (packageType == lLQ0.ELQe.ULf1(12554))
            {
                package = new qyUr.IyUx((uODH.DOD9)qrKW(), (eOKA.DOKO)null);
            }
            else if (packageType == lLQ0.ELQe.ULf1(2338))
            {
                package = new MasterEvents.MasterRootObject((uODH.DOD9)qrKW(), (eOKA.DOKO)null);
            }
            else
            {
                throw new Exception(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(12578)));
            }

            package.sOan(packageId);

            return package;
        }

        /// <summary>
        /// Mirror of ApplyMasterToPages, using the same dialog, commit, checkout narrowing and
        /// per-page scope. Pages that have no package, or that ROlW reports as not using the
        /// master, are skipped.
        /// </summary>
        private void RemoveMasterFromPages(object sender, EventArgs e)
        {
            Guid masterId = FocusedNodeGuid;

            if (masterId == Guid.Empty)
            {
                return;
            }

            var dialog =
                new Hgnu.agnS(qrKW().Sitemap,
                              AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(64238), new object[] { qrKW().gODS(masterId).SOlJ() }),
                              AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64274)),
                              false);

            if (dialog.cNUw() != AxDialogResult.OK)
            {
                return;
            }

            List<Guid> pageIds = eVaz.mVap.lVD1<Guid>(dialog.HgeN());

            Client.CommitOuterObject(true);

            if (Client.QLna().Team.O1XW())
            {
                if (Lc8A.ic8O.Vc8e(Client, dialog.HgeN(), true, out IEnumerable<Guid> checkedOut) !=
                    AxDialogResult.OK)
                {
                    return;
                }

                zVPW.PVPe<Guid> checkedOutSet = new zVPW.PVPe<Guid>(checkedOut);
                pageIds = eVaz.mVap.lVD1<Guid>(eVaz.mVap.CVkx<Guid>(dialog.HgeN(), checkedOutSet.Contains));
            }

            B12G.C123.O127().fL2m(BMwZ.mMwX.eMwk());

            foreach (ryfv.Lyff page in new MyfS.FyfZ(Client.QLna(), pageIds))
            {
                YVS5.dVSP scope = B12G.C123.O127().kLp9(GCLevel.Normal);

                try
                {
                    if (page.Nyfe() == null)
                    {
                        continue;
                    }

                    // A non-null package here is assumed to be an IyUx; a different type would
                    // throw on this cast.
                    qyUr.IyUx diagramPackage = (qyUr.IyUx)page.Nyfe();

                    if (!qrKW().gODS(page.PackageId).ROlW(masterId))
                    {
                        continue;
                    }

                    var removed = new List<cOam.GOad>();

                    // Matching references from XICY(true, false, true) with ReferredPackageId
                    // equal to masterId are first copied into a list by lVD1. Removing them from
                    // their owners inside the loop therefore does not change the sequence being
                    // iterated.
                    foreach (ReferenceDiagramObject reference in
                             eVaz.mVap.lVD1<ReferenceDiagramObject>(eVaz.mVap.CVkx<ReferenceDiagramObject>(diagramPackage.Diagram.XICY<ReferenceDiagramObject>(true,
                                                                                                                                                              false,
                                                                                                                                                              true),
                                                                                                           rdo => rdo.ReferredPackageId == masterId)))
                    {
                        reference.OI4z().Remove(reference);
                        // The FORD() object of each removed reference is collected so that TymJ
                        // can process all of them in one call per page.
                        removed.Add(reference.FORD());
                    }

                    Client.QLna().TymJ(removed, diagramPackage.kyUe());
                }
                finally
                {
                    if (scope != null)
                    {
                        ((IDisposable)scope).Dispose();
                    }
                }
            }

            B12G.C123.O127().fL2m(BMwZ.mMwX.Default);

            Client.aLet();
        }

        /// <summary>
        /// Commits pending edits, maps each selected node to its tree id, and keeps only the ids
        /// that are Guids. It then shows the usage report for those masters. If the report returns
        /// a non-empty JNK7, the client navigates there through nLec.
        /// </summary>
        private void MasterUsageReport(object sender, EventArgs e)
        {
            Client.CommitOuterObject(true);

            List<byyy.NyyI> selection = SelectedOutlineNodes;
            List<Guid> masterIds = new List<Guid>();

            foreach (var node in selection)
            {
                if (Document.dy9E(node) is Guid masterId)
                {
                    masterIds.Add(masterId);
                }
            }

            string title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64332));

            qNK0.UNKe report =
                new qNK0.UNKe(qrKW(), masterIds, title, false);

            report.cNUw();

            if (report.JNK7 != Guid.Empty)
            {
                Client.nLec(report.JNK7, default(Guid), false);
            }
        }

        /// <summary>
        /// Builds the menu tree. The add and organize submenus are local, the other entries ALui
        /// toggles are stored in fields, and each item is bound to a yKE command. The mode submenu
        /// reuses the gMC7/IMCC/MMC6 commands that RegisterCommandHandlers wired, and ALui sets
        /// their checked values.
        /// </summary>
        private void CreateContextMenu()
        {
            NMoE.tMoG addMenu = new NMoE.tMoG(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64380)), 0);
            addMenu.AddItems(new global::Menus.MenuItem[]
            {
                new global::Menus.MenuItem(yKE.oMC9(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64392)), pU1q.HU1M.add_folder),
                new global::Menus.MenuItem(yKE.uMD2(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64410)), pU1q.HU1M.HUF4()),
                new global::Menus.MenuItem(yKE.WMDz(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64448)), pU1q.HU1M.BUFJ()),
                new global::Menus.MenuItem(yKE.AMD8(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64484)), pU1q.HU1M.aUFP())
            });

            NMoE.tMoG organizeMenu = new NMoE.tMoG(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64520)), 0);
            organizeMenu.AddItems(new global::Menus.MenuItem[]
            {
                new global::Menus.MenuItem(yKE.FMD7(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64534)), pU1q.HU1M.move_dynamic_panel_state_up),
                new global::Menus.MenuItem(yKE.iMDC(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64554)), pU1q.HU1M.move_dynamic_panel_state_down),
                new global::Menus.MenuItem(yKE.BMD6(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64578)), pU1q.HU1M.indent_16),
                new global::Menus.MenuItem(yKE.CMD5(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64596)), pU1q.HU1M.outdent_16)
            });

            // Stored separately because ALui swaps its text depending on whether masters are
            // selected.
            addChildItem = new global::Menus.MenuItem(yKE.AMCT(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64616)), null);

            addChildMenu = new NMoE.tMoG(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64640)), 0);
            addChildMenu.AddItems(new global::Menus.MenuItem[]
            {
                addChildItem,
                new global::Menus.MenuItem(yKE.HMCb(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64664)), null)
            });

            masterModeMenu = new NMoE.tMoG(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64682)), 0);
            masterModeMenu.AddItems(new global::Menus.MenuItem[]
            {
                new global::Menus.MenuItem(yKE.gMC7(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64714)), null),
                new global::Menus.MenuItem(yKE.IMCC(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64748)), null),
                new global::Menus.MenuItem(yKE.MMC6(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64806)), null)
            });

            addItem = new global::Menus.MenuItem(yKE.yMCr(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64832)), null);
            usageReportItem = new global::Menus.MenuItem(yKE.GMC2(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64850)), null);
            applyToPagesItem = new global::Menus.MenuItem(yKE.DMC5(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64886)), null);
            removeFromPagesItem = new global::Menus.MenuItem(yKE.fMC8(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64922)), null);

            lMoT.MMoH menu = new lMoT.MMoH(null);
            // The final six entries come from base-class factory methods and are appended after
            // this panel's own items.
            menu.AddItems(new global::Menus.MenuItem[]
            {
                addMenu,
                organizeMenu,
                new global::Menus.MenuItem(yKE.vMCN(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(16578)), pU1q.HU1M.lUFp()),
                new global::Menus.MenuItem(yKE.lMC3(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64968)), pU1q.HU1M.cut_16),
                new global::Menus.MenuItem(yKE.mMCB(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(19000)), pU1q.HU1M.copy_16),
                new global::Menus.MenuItem(yKE.KMCE(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(19014)), pU1q.HU1M.paste_16),
                addItem,
                addChildMenu,
                global::Menus.MenuItem.YMQR,
                masterModeMenu,
                global::Menus.MenuItem.YMQR,
                applyToPagesItem,
                removeFromPagesItem,
                global::Menus.MenuItem.YMQR,
                usageReportItem,
                global::Menus.MenuItem.YMQR,
                Yrup(),
                ArKO(),
                UrKr(),
                MrKy(),
                CrKc(),
                XrKq()
            });
            contextMenu = menu;
        }

        /// <summary>
        /// Sets menu state from the selection. Add and add-child need exactly one FuT() item. Mode
        /// and usage report need at least one selected Guid. Apply and remove need both. Example:
        /// two masters selected gives singleSelection false and hasMasters true, so mode and report
        /// are shown and apply and remove are hidden.
        /// </summary>
        public override void ALui()
        {
            bool singleSelection = eVaz.mVap.Count((object)FuT()) == 1;
            List<Guid> masterIds = eVaz.mVap.lVD1<Guid>(SelectedNodeGuids);
            bool hasMasters = masterIds.Count > 0;

            addItem.Visible = singleSelection;
            addChildMenu.Visible = singleSelection;
            masterModeMenu.Visible = hasMasters;
            usageReportItem.Visible = hasMasters;
            applyToPagesItem.Visible = singleSelection & hasMasters;
            removeFromPagesItem.Visible = singleSelection & hasMasters;
            addChildItem.Text = hasMasters
                ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64980))
                : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64392));

            // Finds one shared mode across the selected MasterBlobLinks. Ids that are not
            // MasterBlobLink are skipped, and the first differing mode sets sameMode false. With
            // no links found, mode stays Normal and sameMode stays true, so only the Normal
            // command ends up set.
            Quaratia.Platform.ObjectPersistanceContext.MasterMode mode = Quaratia.Platform.ObjectPersistanceContext.MasterMode.Normal;
            bool first = true;
            bool sameMode = true;

            foreach (Guid masterId in masterIds)
            {
                kOSb.MasterBlobLink master = qrKW().gODS(masterId) as kOSb.MasterBlobLink;

                if (master is null)
                {
                    continue;
                }

                if (first)
                {
                    mode = master.GetMasterMode();
                    first = false;
                }
                else if (mode != master.GetMasterMode())
                {
                    sameMode = false;
                    break;
                }
            }

            // Each mode command gets true only if every counted master shares that mode, so a
            // mixed selection leaves all three false.
            yKE.gMC7().Info.SetValueSilently((object)(sameMode && mode == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Normal));
            yKE.IMCC().Info.SetValueSilently((object)(sameMode && mode == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background));
            yKE.MMC6().Info.SetValueSilently((object)(sameMode && mode == Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget));

            // The base refresh runs after this class has set its own item states.
            base.ALui();
        }

        /// <summary>
        /// The node argument is not used; state comes from the current selection through ALui.
        /// </summary>
        public override lMoT.MMoH rLXT(fD0.rDe node)
        {
            ALui();
            return contextMenu;
        }

        protected override cy9b.uy9j QLuB()
        {
            return Client.hLn7().GetPackageTree();
        }

        /// <summary>
        /// While a Client is attached, the set comes from DocumentSettings.nyti() instead of the
        /// base implementation.
        /// </summary>
        public override zVPW.PVPe<Guid> XLXY()
        {
            if (Client != null)
            {
                return DocumentSettings.nyti();
            }

            return base.XLXY();
        }

        /// <summary>
        /// With a Client attached, the node's XLZw() id is stored through DocumentSettings.eywB;
        /// without one, the base handles it. wLXE below follows the same pattern with Hywi.
        /// </summary>
        public override void wLXG(fD0.rDe node)
        {
            if (Client == null)
            {
                base.wLXG(node);
                return;
            }

            DocumentSettings.eywB(node.XLZw());
        }

        public override void wLXE(fD0.rDe node)
        {
            if (Client == null)
            {
                base.wLXE(node);
                return;
            }

            DocumentSettings.Hywi(node.XLZw());
        }

        /// <summary>
        /// Passes false, so the user may still be asked to confirm before the delete.
        /// </summary>
        public override bool DeleteSelectedNodes()
        {
            return pLSK(false);
        }

        /// <summary>
        /// These branches call base.DeleteSelectedNodes rather than this class's override, so they
        /// never come back into pLSK. When nLad() is false the nodes are deleted with no master
        /// checks.
        /// </summary>
        protected override bool pLSK(bool skipConfirmation)
        {
            if (!nLad())
            {
                return base.DeleteSelectedNodes();
            }

            List<byyy.NyyI> selection = SelectedOutlineNodes;

            // The selection is expanded through each node's lyyt(), mapped through Document.dy9E,
            // and filtered to Guids. If any of those masters is in use, the delete is refused.
            if (!ConfirmMastersNotInUse(eVaz.mVap.qVk1<Guid>(eVaz.mVap.Select<byyy.NyyI, object>(eVaz.mVap.mVkR<byyy.NyyI, byyy.NyyI>(selection, node => node.lyyt(), false), Document.dy9E))))
            {
                return false;
            }

            // When AV7e over !Myyj() is false, the delete goes ahead without a prompt.
            if (!eVaz.mVap.AV7e<byyy.NyyI>(selection, node => !node.Myyj()))
            {
                return base.DeleteSelectedNodes();
            }

            if (skipConfirmation)
            {
                return base.DeleteSelectedNodes();
            }

            // The localized prompt from S12e decides the delete; declining it returns false with
            // nothing removed.
            if (B12G.C123.S12e(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(65004)), null))
            {
                return base.DeleteSelectedNodes();
            }

            return false;
        }

        /// <summary>
        /// Returns true when none of the masters is referenced, after committing pending edits.
        /// Each master is checked against every NIDX() id and then against tree ids outside the
        /// candidate set. The search stops at the first hit, after which the usage report opens.
        /// </summary>
        private bool ConfirmMastersNotInUse(IEnumerable<Guid> masterIds)
        {
            Client.CommitOuterObject(true);
            bool inUse = false;

            foreach (Guid masterId in masterIds)
            {
                foreach (Guid pageId in qrKW().NIDX())
                {
                    if (qrKW().gODS(pageId).ROlW(masterId))
                    {
                        inUse = true;
                        break;
                    }
                }

                if (inUse)
                {
                    break;
                }

                foreach (Guid otherId in qrKW().GetPackageTreeIds())
                {
                    // Ids that belong to the candidate set are skipped, so masters being removed
                    // together do not block one another. For example, deleting A and B where B
                    // uses A passes this check, but a page that uses A still blocks it.
                    if (!eVaz.mVap.IVRU<Guid>(masterIds, otherId) && qrKW().gODS(otherId).ROlW(masterId))
                    {
                        inUse = true;
                        break;
                    }
                }

                if (inUse)
                {
                    break;
                }
            }

            if (inUse)
            {
                string title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(64332));
                qNK0.UNKe report = new qNK0.UNKe(qrKW(), eVaz.mVap.lVD1<Guid>(masterIds), title, true);
                report.cNUw();

                if (report.JNK7 != Guid.Empty)
                {
                    Client.nLec(report.JNK7, default(Guid), false);
                }
            }

            return !inUse;
        }

        protected override void KLuA(object sender, J1fs.n1fF args)
        {
            IEnumerable<object> items = Client.hLn7().GetPackageTree().gy9w(args.X1f9());
            bool cancel = args.Cancel;
            // The check runs only when every dragged item is a Guid. An existing Cancel is kept by
            // the OR below, never cleared.
            bool inUse = eVaz.mVap.All<object>(items, x => x is Guid) && !ConfirmMastersNotInUse(eVaz.mVap.qVk1<Guid>(items));
            args.Cancel = cancel | inUse;
        }

        /// <summary>
        /// Attaches drag data only for a single node whose tree id is a Guid. It adds a jr2h built
        /// with that id and the ULf1(2338) key, registered under the jr2h type. Multi-node drags
        /// add nothing.
        /// </summary>
        protected override void CLXe(List<fD0.rDe> nodes, G1Ch.m1Cm data)
        {
            if (nodes.Count == 1)
            {
                byyy.NyyI node = ((DrZd.ErZt)nodes[0]).NrZQ();
                object id = Client.hLn7().GetPackageTree().dy9E(node);

                if (id is Guid masterId)
                {
                    Mr2o.jr2h dragData = new Mr2o.jr2h((rVnT.aVnH)Client, data, masterId, lLQ0.ELQe.ULf1(2338));
                    data.D1CS(typeof(Mr2o.jr2h), dragData);
                }
            }
        }

        /// <summary>
        /// Returns a control's center: its Location mapped through uOFt, plus half its size.
        /// Example: a mapped location of (100, 50) and a size of 40×20 give (120, 60). The argument
        /// must be an XOFN.YOFg or the cast throws.
        /// </summary>
        internal static global::Quaratia.Geometry.Vector2D Sruc(object control)
        {
            XOFN.YOFg item = (XOFN.YOFg)control;
            global::Quaratia.Geometry.Vector2D location = item.uOFt(item.Location);
            global::Geometry.Size2D size = item.Size;
            return location + size.ToPoint() * 0.5;
        }
    }
}
