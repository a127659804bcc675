/*
 * Shows the project's document folders as rows in a two-column tree and lets the user add, edit,
 * copy, rename, delete and mark them as a project default. manual_OnCreated builds the toolbar and
 * tree, then InitSpecList fills them. The constructor hooks the host's Shown and closing events
 * and the file's save event, and Dispose unhooks the same three. Each action maps the selected row
 * to a config id through ItemLinkedArtifact and works on the config that Project.Wm04 returns for
 * that id. LoadSpecs rebuilds both tree and map, so actions that change default ids or remove
 * folders call it to refresh labels and buttons.
 */
using System;
using System.Collections.Generic;

namespace Quaratia.ProjectManagerViewer.SpecManager
{
    internal partial class SpecView : H4h.k4c
    {
        private k0J.s0k SpecTree;
        /// <summary>
        /// Maps each tree row to the config id it shows. It is filled only by AddSpecItem, and the
        /// handlers index it with the current selection, so they rely on a row being selected.
        /// </summary>
        private Dictionary<GnV.JnP, Guid> ItemLinkedArtifact;
        /// <summary>
        /// Set only when AllowGenerateSpec is on; otherwise it stays null and AddSpec is used
        /// instead.
        /// </summary>
        private Qf6.QfZ SelectList;
        private Eff.wfO AddSpec;
        private Eff.wfO EditSpec;
        private Eff.wfO CopySpec;
        private Eff.wfO DeleteSpec;
        private Eff.wfO MakeDefaultSpec;
        /// <summary>
        /// Becomes true once the host starts closing. DisplaySpecificPackageConfigDialog reads it
        /// to decide whether to open a fresh view.
        /// </summary>
        private bool IsCloseInExport;
        private Ppf.opO client;

        /// <summary>
        /// Builds the list for the client's project and attaches the handlers that Dispose
        /// detaches (host shown and closing, document save). Neither twin (build B's BTm.OTp,
        /// build A's fg5u.Lg5S) keeps its constructor; C's callers (cLi.TLy in tHQ.iHA,
        /// H6X.PrintDialog, JZb.cZR) pass only the client. The dialog title is left unset: no
        /// file holds its hidden string.
        /// </summary>
        public SpecView(Ppf.opO client)
        {
            VxDz.txDm.oWct5B();
            Client = client;
            // Must run before InitSpecList, because InitSpecList and LoadSpecs use the SpecTree
            // and buttons created here.
            manual_OnCreated();
            InitSpecList();
            // Each registration here has a matching removal in Dispose. For the Shown event, the
            // new delegate built there still removes this one, since C# delegates compare by
            // target and method.
            qhp5().Shown += new EventHandler(OnHostShown);
            qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(OnHostClosing));
            Client.PCAU().X09V(new EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(OnDocumentSave));
        }

        public override void Dispose()
        {
            // Unhooks before Client is cleared, because the save event is reached through
            // Client.PCAU(). After this, Project and File, which both read Client, can no longer
            // be used.
            qhp5().Shown -= new EventHandler(OnHostShown);
            qhp5().vhAd(new EventHandler<h2J.VariableEventArgs>(OnHostClosing));
            Client.PCAU().V092(new EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(OnDocumentSave));
            Client = null;
            base.Dispose();
        }

        private void OnHostClosing(object sender, h2J.VariableEventArgs e)
        {
            // Blurs the tree and raises the flag before the dialog result is checked.
            SpecTree.Blur();
            IsCloseInExport = true;
            if (qhp5().DialogResult == Quaratia.Platform.AxDialogResult.OK)
            {
                // On an OK close, the selected row's config dialog is opened exactly as the Edit
                // button would open it.
                e.Value = true;
                toolBarButtonEditSpec_ButtonClick(this, EventArgs.Empty);
            }
        }

        private void toolBarButtonEditSpec_ButtonClick(object sender, EventArgs e)
        {
            // Also reached from OnHostClosing, not only from the Edit button.
            var configid = ItemLinkedArtifact[(GnV.JnP)SpecTree.usTS()];
            DisplaySpecificPackageConfigDialog(configid);
        }

        private void OnHostShown(object sender, EventArgs e)
        {
            SpecTree.csh2();
        }

        public VJc.ProjectDocument Project
        {
            get { return Client.rCA5(); }
        }

        private Ppf.opO Client
        {
            get { return client; }
            set { client = value; }
        }

        private void OnDocumentSave(object sender, S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
        {
            // Rebuilds the list after each save so that rows and names follow the saved document.
            InitSpecList();
        }

        public qoX.Dop File
        {
            get { return Client.PCAU(); }
        }

        private void manual_OnCreated()
        {
            // The outer grid holds the toolbar and then the tree: one Fit track for the toolbar
            // and one OneProportion track for the tree, which takes the remaining space.
            var line1 = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            line1.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            line1.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            line1.Margin = new global::Quaratia.RectD(0, 0, 0, 5);
            line1.NshR(5);
            line1.cshi(10);

            var toolBar = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            toolBar.cshi(10);
            toolBar.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            // Five tracks match the five controls added below: the add control, Edit, Copy,
            // MakeDefault and the delete wrapper. Only the last track is OneProportion.
            toolBar.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });

            // Stays null when AllowGenerateSpec is off. The check further down tests the same
            // flag, so the null is never added.
            THI.jH1 specList = null;
            if (Quaratia.Platform.Configuration.Configurations.Active.AllowGenerateSpec)
            {
                // Items are the strings from DHZ.nH4.dlK() passed through XsAJ.
                // SelectList_ItemClick turns a clicked label back into a type with asAu.
                specList = new THI.jH1(uvO.Hv0.@add, hVv.VV2.DT1g(wxDc.FxDB.bJku(37884)),
                    Wgh.zgc.Select<string, string>(DHZ.nH4.dlK(), type => hmT.NmG.XsAJ(type)), 44);
                SelectList = specList.SelectList;
                SelectList.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(129880));
                SelectList.Bs1I(new EventHandler<tvx.evs>(SelectList_ItemClick));
            }
            else
            {
                this.AddSpec = new gfv.Wf2(uvO.Hv0.@add, hVv.VV2.DT1g(wxDc.FxDB.bJku(37884)), 5) { ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37884)) };
                AddSpec.osDP(new EventHandler<C20.a2t>(toolBarButtonAddSpec_ButtonClick));
            }

            this.EditSpec = new gfv.Wf2(uvO.Hv0.edit_state, hVv.VV2.DT1g(wxDc.FxDB.bJku(83952)), 5) { ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(100282)) };
            EditSpec.osDP(new EventHandler<C20.a2t>(toolBarButtonEditSpec_ButtonClick));
            this.CopySpec = new gfv.Wf2(uvO.Hv0.duplicate, hVv.VV2.DT1g(wxDc.FxDB.bJku(99532)), 5) { ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(99532)) };
            CopySpec.osDP(new EventHandler<C20.a2t>(toolBarButtonCopySpec_ButtonClick));
            this.DeleteSpec = new gfv.Wf2(uvO.Hv0.delete, hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)), 5) { ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)) };
            // Wraps DeleteSpec in a stretched provider aligned Far, so it sits at the far end of
            // the wide last track.
            var deleteButton = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD))
            {
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far,
                Content = DeleteSpec
            };
            DeleteSpec.osDP(new EventHandler<C20.a2t>(toolBarButtonDeleteSpec_ButtonClick));
            this.MakeDefaultSpec = new gfv.Wf2(uvO.Hv0.make_default, hVv.VV2.DT1g(wxDc.FxDB.bJku(114490)), 5) { ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(129950)) };
            MakeDefaultSpec.osDP(new EventHandler<C20.a2t>(toolBarButtonMakeDefaultSpec_ButtonClick));

            if (Quaratia.Platform.Configuration.Configurations.Active.AllowGenerateSpec)
            {
                toolBar.AddControl(specList, true);
            }
            else
            {
                toolBar.AddControl(AddSpec, true);
            }
            toolBar.AddControls(new GnV.JnP[] { EditSpec, CopySpec, MakeDefaultSpec, deleteButton });

            // Two header strings give two columns, matching the two strings AddSpecItem passes to
            // MsMu (display name and type name).
            SpecTree = new k0J.s0k
            {
                Header = new[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(130024)), hVv.VV2.DT1g(wxDc.FxDB.bJku(130054)) }
            };
            SpecTree.vsy1(true);
            SpecTree.js0C += new EventHandler<k2n.VariableEventArgs<GnV.JnP>>(SpecTree_ItemDoubleClick);
            SpecTree.TextValidating += new EventHandler<tvx.evs>(SpecTree_ItemRenamed);
            SpecTree.Bs0I += new EventHandler(SpecTree_ItemSelectionChangeCommited);
            SpecTree.gs0F(new EventHandler(SpecTree_HasSelectionChanged));
            SpecTree.ls0d(new EventHandler(SpecTree_CanDeleteChanged));

            line1.AddControls(new GnV.JnP[] { toolBar, SpecTree });
            Content = line1;
        }

        private void toolBarButtonMakeDefaultSpec_ButtonClick(object sender, C20.a2t e)
        {
            // Writes the selected config's PackageId into one project default field, chosen by
            // type. The first two types share StickyIconLibraryFolderId.
            var config = Project.Wm04(ItemLinkedArtifact[(GnV.JnP)SpecTree.usTS()]);
            var type = config.gmh8();
            if (type == wxDc.FxDB.bJku(29440) || type == wxDc.FxDB.bJku(29542))
            {
                Project.StickyIconLibraryFolderId = config.PackageId;
            }
            else if (type == wxDc.FxDB.bJku(29354))
            {
                Project.LibrarySourcePackageId = config.PackageId;
            }
            else if (type == wxDc.FxDB.bJku(29644))
            {
                Project.RibbonWidgetLibraryFolderId = config.PackageId;
            }
            // Reloads so that GetDisplayName re-marks the new and old defaults and UpdateButtons
            // re-evaluates the buttons.
            LoadSpecs();
        }

        private void toolBarButtonDeleteSpec_ButtonClick(object sender, C20.a2t e)
        {
            var configId = ItemLinkedArtifact[(GnV.JnP)SpecTree.usTS()];
            // Any id equal to one of the three project defaults is refused with a message, and
            // nothing is removed.
            if (IsDefaultSpec(configId))
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(130076)));
                return;
            }
            Project.RemoveDocumentFolder(configId);
            LoadSpecs();
            SpecTree.Isyy();
        }

        private void toolBarButtonCopySpec_ButtonClick(object sender, C20.a2t e)
        {
            var artifact = Project.Wm04(ItemLinkedArtifact[(GnV.JnP)SpecTree.usTS()]);
            var clone = (vzf.wzO)artifact.Copy((gzw.qzn)Project);
            // The unique name is computed before the clone's folder is registered, so GetSpecNames
            // checks only the existing configs.
            var name = norratra.HtN.Dvey(artifact.rmhH(), GetSpecNames(), false, false);
            var cloneId = Guid.NewGuid();
            clone.QmhF(name);
            clone.PackageId = cloneId;
            // The folder is registered before im0a stores the clone. AddSpecItem appends a single
            // row instead of running a full reload.
            Project.AddDocumentFolder(cloneId);
            Project.im0a(clone);
            AddSpecItem(cloneId);

            var dic = new Dictionary<Guid, Guid>();
            // Maps the source PackageId to the clone's new id; File.w0dF receives this together
            // with the source artifact.
            dic.Add(artifact.PackageId, clone.PackageId);
            File.w0dF(File, new vzf.wzO[] { artifact }, dic, new Dictionary<Guid, Guid>());
        }

        private void SpecTree_CanDeleteChanged(object sender, EventArgs e)
        {
            // Both this handler and UpdateButtons set DeleteSpec, and whichever runs last wins.
            DeleteSpec.SetActive(SpecTree.CanRemove);
        }

        private void SpecTree_HasSelectionChanged(object sender, EventArgs e)
        {
            // All three buttons follow only whether a row is selected. UpdateButtons can then
            // narrow MakeDefaultSpec by type.
            EditSpec.SetActive(SpecTree.Ks0B());
            CopySpec.SetActive(SpecTree.Ks0B());
            MakeDefaultSpec.SetActive(SpecTree.Ks0B());
        }

        private void toolBarButtonAddSpec_ButtonClick(object sender, C20.a2t e)
        {
            // Without the generate list, the add button always creates the single type that
            // MakeDefault maps to LibrarySourcePackageId.
            AddSpecOfType(wxDc.FxDB.bJku(29354));
        }

        private void SelectList_ItemClick(object sender, tvx.evs e)
        {
            AddSpecOfType(hmT.NmG.asAu(((V0H.TextLabel)e.nvgd()).Text));
            // Resets the list caption to the same text the add button uses, so the chosen item is
            // not left displayed.
            SelectList.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(37884));
        }

        private void AddSpecOfType(string type)
        {
            var config = DHZ.nH4.Plk(type, Project);
            var configId = config.PackageId;
            // Arguments are evaluated before Am0W runs, so the unique name is checked against
            // folders that exist before this add.
            Project.Am0W(configId, config.TypeName, norratra.HtN.Dvey(GetDefaultSpecName(config.TypeName), GetSpecNames(), false, false));
            File.ImportPackage(config, null);
            Project.AddDocumentFolder(configId);
            Client.UCAX();
            AddSpecItem(configId);
            // Selects the last row, where AddSpecItem appends the new one, and then calls usyT.
            SpecTree.LsTg(SpecTree.Tsyt() - 1);
            SpecTree.usyT();
        }

        /// <summary>
        /// Maps four known types to a base name and every other type to a fallback. Callers pass
        /// the result through Dvey to make it unique.
        /// </summary>
        private string GetDefaultSpecName(string type)
        {
            if (type == wxDc.FxDB.bJku(29354))
            {
                return wxDc.FxDB.bJku(130162);
            }
            if (type == wxDc.FxDB.bJku(29542))
            {
                return wxDc.FxDB.bJku(130210);
            }
            if (type == wxDc.FxDB.bJku(29256))
            {
                return wxDc.FxDB.bJku(130266);
            }
            if (type == wxDc.FxDB.bJku(29644))
            {
                return wxDc.FxDB.bJku(130298);
            }
            return wxDc.FxDB.bJku(130348);
        }

        private IEnumerable<string> GetSpecNames()
        {
            // Collects the names of the configs behind every current folder id; callers use them
            // as the set a new name must avoid.
            return Wgh.zgc.Select<Guid, string>(Project.DocumentFolderIds, new YgM.igb<Guid, string>(GetSpecName));
        }

        private void SpecTree_ItemSelectionChangeCommited(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void SpecTree_ItemRenamed(object sender, tvx.evs e)
        {
            var item = (V0H.TextLabel)e.nvgd();
            if (item == null)
            {
                // Throws with the selected id and its config when the event carries no label.
                throw new Exception(string.Format(wxDc.FxDB.bJku(130386), ItemLinkedArtifact[(GnV.JnP)SpecTree.usTS()], Project.Wm04(ItemLinkedArtifact[(GnV.JnP)SpecTree.usTS()])));
            }
            // Reads the value stored on the label under ksFi. AddSpecItem first stores the
            // config's raw name there.
            var name = fnN.xn3.AsF1<string>(item, GnV.JnP.ksFi);
            var configId = ItemLinkedArtifact[(GnV.JnP)SpecTree.usTS()];
            var config = Project.Wm04(configId);
            if (config == null)
            {
                throw new Exception(string.Format(wxDc.FxDB.bJku(130466), item.Text, name, configId));
            }
            var package = File.a0d8(config.PackageId, config.gmh8());
            if (package == null)
            {
                throw new Exception(string.Format(wxDc.FxDB.bJku(130606), new object[] { item.Text, name, configId, config.rmhH(), config.PackageId, config.gmh8(), config }));
            }
            package.Name = name;
            config.QmhF(name);
            // The label is rewritten through GetDisplayName, so the default and type wrappings are
            // applied again around the new name.
            item.Text = GetDisplayName(configId);
        }

        private void SpecTree_ItemDoubleClick(object sender, k2n.VariableEventArgs<GnV.JnP> e)
        {
            // Calls IvgF(true) on the event, then opens the dialog for the double-clicked row
            // rather than the current selection.
            e.IvgF(true);
            DisplaySpecificPackageConfigDialog(ItemLinkedArtifact[e.nvgd()]);
        }

        void DisplaySpecificPackageConfigDialog(Guid configId)
        {
            Icq.SpecSettings config;
            // Generates only when rl3 returns true.
            if (DHZ.nH4.rl3(Client, configId, out config, false, qhp5()))
            {
                DHZ.nH4.Generate(File, config, Client);
            }
            // A new SpecView is shown through Khp2 only when the host is closing, has the property
            // and its value is false.
            if (IsCloseInExport && qhp5().HasProperty(wxDc.FxDB.bJku(30464)) && !qhp5().GetProperty<bool>(wxDc.FxDB.bJku(30464)))
            {
                new SpecView(Client).Khp2();
            }
        }

        private void InitSpecList()
        {
            // Calls fsh5(0, true) on the tree and then fills it. The constructor and every save go
            // through here.
            SpecTree.fsh5(0, true);
            LoadSpecs();
        }

        /// <summary>
        /// Rebuilds the tree from Project.DocumentFolderIds; the row map is replaced, not cleared, so stale
        /// rows from the previous load can never resolve to an id.
        /// </summary>
        private void LoadSpecs()
        {
            SpecTree.isML();
            SpecTree.esyw();
            ItemLinkedArtifact = new Dictionary<GnV.JnP, Guid>();
            foreach (var configId in Project.DocumentFolderIds)
            {
                AddSpecItem(configId);
            }
            SpecTree.Isyy();
            // Must follow the rebuild, because UpdateButtons looks up the selection in the new
            // map.
            UpdateButtons();
            SpecTree.YsMz();
        }

        private void UpdateButtons()
        {
            // Passes whether a row is selected to the host through ghAO.
            qhp5().ghAO(SpecTree.Ks0B());
            var selected = SpecTree.usTS();
            // With nothing selected, only the tooltips are reset; the active states from the
            // selection handlers stay as they are.
            if (selected == null)
            {
                DeleteSpec.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(113006));
                MakeDefaultSpec.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(129918));
                return;
            }
            var configId = ItemLinkedArtifact[(GnV.JnP)selected];
            // Example: if the selected id equals Project.LibrarySourcePackageId, canDelete is
            // false. Delete is then disabled with its own tooltip, and MakeDefault is disabled
            // with the general tooltip.
            var canDelete = !IsDefaultSpec(configId);
            DeleteSpec.SetActive(canDelete);
            DeleteSpec.ToolTip = canDelete ? hVv.VV2.DT1g(wxDc.FxDB.bJku(113006)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(130802));
            MakeDefaultSpec.SetActive(canDelete ? CanMakeDefault(configId) : false);
            // The separate tooltip is shown only for a deletable spec whose type CanMakeDefault
            // rejects.
            if (canDelete && !CanMakeDefault(configId))
            {
                MakeDefaultSpec.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(130904));
            }
            else
            {
                MakeDefaultSpec.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(129918));
            }
        }

        private bool CanMakeDefault(Guid configId)
        {
            // Accepts the same four types that toolBarButtonMakeDefaultSpec_ButtonClick handles,
            // so an enabled button always reaches one of its branches.
            var type = Project.Wm04(configId).gmh8();
            return type == wxDc.FxDB.bJku(29440)
                || type == wxDc.FxDB.bJku(29542)
                || type == wxDc.FxDB.bJku(29354)
                || type == wxDc.FxDB.bJku(29644);
        }

        private void AddSpecItem(Guid configId)
        {
            var config = Project.Wm04(configId);
            var typeName = hmT.NmG.XsAJ(config.gmh8());
            var isPrototype = config.gmh8() == wxDc.FxDB.bJku(29440) || config.gmh8() == wxDc.FxDB.bJku(29542);
            // With AllowGenerateSpec off, only the two isPrototype types get a row. Other configs
            // stay in the project but have neither a row nor a map entry.
            if (!Quaratia.Platform.Configuration.Configurations.Active.AllowGenerateSpec && !isPrototype)
            {
                return;
            }
            var item = SpecTree.MsMu(new string[] { GetDisplayName(configId), typeName });
            // Stores the raw name on the first cell; SpecTree_ItemRenamed later reads it back
            // under the same key.
            fnN.xn3.TsF3<string>(item.GetControl(0), GnV.JnP.ksFi, config.rmhH());
            // The indexer assigns, so adding the same row again replaces its id rather than
            // throwing.
            ItemLinkedArtifact[(GnV.JnP)item] = configId;
        }

        private string GetDisplayName(Guid configId)
        {
            var config = Project.Wm04(configId);
            var name = config.rmhH();
            if (IsDefaultSpec(configId))
            {
                // A default spec's name is wrapped first. A config of the type checked next is
                // wrapped again around that result, so it can carry both marks.
                name = hVv.VV2.IT1i(wxDc.FxDB.bJku(131038), new object[] { name });
            }
            if (config.gmh8() == wxDc.FxDB.bJku(29440))
            {
                name = hVv.VV2.IT1i(wxDc.FxDB.bJku(131068), new object[] { name });
            }
            return name;
        }

        private bool IsDefaultSpec(Guid configId)
        {
            // An id counts as default when it equals any of the three project fields that
            // toolBarButtonMakeDefaultSpec_ButtonClick writes.
            return configId == Project.LibrarySourcePackageId
                || configId == Project.StickyIconLibraryFolderId
                || configId == Project.RibbonWidgetLibraryFolderId;
        }

        private string GetSpecName(Guid configId)
        {
            return Project.Wm04(configId).rmhH();
        }
    }
}
