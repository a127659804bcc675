/*
 * Shows the packages of the document returned by qg4O() in a two-column tree and lets the user
 * add, edit, duplicate, delete and mark packages as default. packageIds links each tree row to its
 * package Guid: LoadTree rebuilds it, AddTreeItem extends it, and every button handler looks up
 * the selected row there. Any document change rebuilds the tree through RefreshTree. Closing the
 * dialog with OK opens the selected package through OpenPackage, which relies on isClosing being
 * set first. Dispose detaches the dialog and document handlers before clearing Client.
 */
using Quaratia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace fg5u
{
    internal partial class Lg5S : CNUY.lNUB
    {
        #region Fields
        /// <summary>
        /// Maps each tree row to its package Guid. Rows that AddTreeItem skips get no entry, so
        /// lookups by SelectedItem only work for rows that AddTreeItem created.
        /// </summary>
        Dictionary<XOFN.YOFg, Guid> packageIds;

        /// <summary>
        /// Assigned only when AllowGenerateSpec is true; otherwise it stays null and addButton is
        /// used instead.
        /// </summary>
        private Quaratia.Components.ComboBox generateList;

        // controls
        private oOIL.zOIq addButton;
        private oOIL.zOIq editButton;
        private oOIL.zOIq duplicateButton;
        private oOIL.zOIq deleteButton;
        private oOIL.zOIq defaultButton;
        VUXB.cUXi packageTree;
        /// <summary>
        /// Set by OnDialogClosing and read by OpenPackage, which only offers to reopen this dialog
        /// while it is closing.
        /// </summary>
        private bool isClosing = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Fetches the document from Client on every call, so it fails once Dispose has set Client
        /// to null.
        /// </summary>
        public dIDy.DesignDocument qg4O() => Client.hLn7();
        #endregion

        #region Methods
        /// <summary>
        /// The document handler is detached through Client.QLna(), so that step must run before
        /// Client is cleared.
        /// </summary>
        public override void Dispose()
        {
            TNUd().Shown -= OnShown;
            TNUd().JNAd(OnDialogClosing);
            Client.QLna().Eyo3(new EventHandler<V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(OnDocumentChanged));
            Client = null;
            base.Dispose();
        }

        /// <summary>
        /// isClosing is set before OnEditClick runs so that OpenPackage continues past its first
        /// check; with any result other than OK, no package is opened.
        /// </summary>
        private void OnDialogClosing(object sender, O155.J15P e)
        {
            packageTree.COF5();
            isClosing = true;
            if (TNUd().GetDialogResult() == Quaratia.Platform.AxDialogResult.OK)
            {
                e.d158(true);
                OnEditClick(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Looks up the Guid of the selected row and opens that package; the same path serves the
        /// edit button and an OK close.
        /// </summary>
        void OnEditClick(object sender, EventArgs e) => OpenPackage(packageIds[(XOFN.YOFg)packageTree.SelectedItem]);

        private void OnShown(object sender, EventArgs e) => packageTree.XUXE();

        private rVnT.aVnH Client { get; set; }
        /// <summary>
        /// Any document change clears the tree and reloads every row from the document.
        /// </summary>
        private void OnDocumentChanged(object sender, V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction> e) => RefreshTree();

        // shortcut
        public Jymw.IymE File => Client.QLna();

        /// <summary>
        /// Builds the outer grid from the button panel and the tree. The button panel holds the add
        /// control plus the edit, duplicate, default and delete controls, one per entry in its
        /// five-item iUWR call.
        /// </summary>
        private void BuildLayout()
        {
            // layout
            WUWq.GridDefinition layout = new WUWq.GridDefinition();
            layout.bUWD(new[] {
                    iU02.GridSize.VUWy,
                    iU02.GridSize.PUWI });
            layout.iUWR(new[] {
                    iU02.GridSize.PUWI });
            layout.KO99(new BAW8.BoundingBox(0, 0, 0, 5));
            layout.EUW5(5);
            layout.PUWJ(10);

            // tree buttons
            WUWq.GridDefinition buttonPanel = new WUWq.GridDefinition();
            buttonPanel.PUWJ(10);
            buttonPanel.bUWD(new[] {
                    iU02.GridSize.VUWy });
            buttonPanel.iUWR(new[] {
                    iU02.GridSize.VUWy,
                    iU02.GridSize.VUWy,
                    iU02.GridSize.VUWy,
                    iU02.GridSize.VUWy,
                    iU02.GridSize.PUWI });

            IQw.PQE generateSelect = default;
            // Read once here to choose the add control; AddTreeItem reads the same setting again
            // for each row.
            bool AllowGenerateSpec = Quaratia.Platform.Configuration.Configurations.Active.AllowGenerateSpec;
            if (AllowGenerateSpec)
            {
                // Fills the select list with the display text that fOeR gives for each type from
                // CtxMenuView; OnGenerateTypeSelected turns the chosen text back into a type with
                // bOe6.
                generateSelect = new IQw.PQE(pU1q.HU1M.add, AIVB.sIVi.UIVh("40B240F560E3EE1828AB6CC064809722"), PublishGeneration.CtxMenuGroupsForDocOperations.CtxMenuView().Select(type => bOe7.NOek.fOeR(type)), 44);
                generateList = generateSelect.SelectList;
                generateList.ToolTip = AIVB.sIVi.UIVh("0C5D40C8E0BC98D48E9FBF852E345EE1");
                generateList.nON7(OnGenerateTypeSelected);
            }
            else
            {
                // Without generate support, a single button adds one fixed type via OnAddClick.
                addButton = new iOII.mOIV(pU1q.HU1M.add, AIVB.sIVi.UIVh("40B240F560E3EE1828AB6CC064809722"), 5)
                {
                    ToolTip = AIVB.sIVi.UIVh("40B240F560E3EE1828AB6CC064809722")
                };
                addButton.GOLJ(OnAddClick);
            }

            editButton = new iOII.mOIV(pU1q.HU1M.edit_state, AIVB.sIVi.UIVh("927820C8BAAC471D0FF2CD165257F940"), 5)
            {
                ToolTip = AIVB.sIVi.UIVh("08080EBBE50DD7DAFB8CF88C93CDA35C")
            };
            editButton.GOLJ(OnEditClick);
            duplicateButton = new iOII.mOIV(pU1q.HU1M.duplicate, AIVB.sIVi.UIVh("EC270E7F2FBC4F9428DD6EE7C7EEE79A"), 5)
            {
                ToolTip = AIVB.sIVi.UIVh("EC270E7F2FBC4F9428DD6EE7C7EEE79A")
            };
            duplicateButton.GOLJ(OnDuplicateClick);
            deleteButton = new iOII.mOIV(pU1q.HU1M.delete, AIVB.sIVi.UIVh("53D014E12D4C2604312731D92BD806F2"), 5)
            {
                ToolTip = AIVB.sIVi.UIVh("53D014E12D4C2604312731D92BD806F2")
            };

            // The delete button goes into the panel inside this wrapper with far horizontal
            // alignment, so the wrapper, not the button, is passed to WOFX.
            vUEa.oUEl deleteAlignment = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Center, new BAW8.BoundingBox())
            {
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far,
                Content = deleteButton
            };
            deleteButton.GOLJ(OnDeleteClick);

            defaultButton = new iOII.mOIV(pU1q.HU1M.make_default, AIVB.sIVi.UIVh("DA7865BD379E9FCD2F2A7BFC21BE683C"), 5)
            {
                ToolTip = AIVB.sIVi.UIVh("CEC0B12E5D3CBD483C5D40BEBCFE040A")
            };
            defaultButton.GOLJ(OnDefaultClick);

            if (AllowGenerateSpec)
            {
                buttonPanel.vOFS(generateSelect, true);
            }
            else
            {
                buttonPanel.vOFS(addButton, true);
            }
            // Children are placed in this order after the add control: edit, duplicate, default,
            // then the delete wrapper.
            buttonPanel.WOFX(new XOFN.YOFg[] { editButton, duplicateButton, defaultButton, deleteAlignment });

            // panel
            VUXB.cUXi tree = new VUXB.cUXi();
            // Two header columns, matching the two cell texts AddTreeItem passes for each row: the
            // display name and the type text.
            tree.Header = new[] { AIVB.sIVi.UIVh("4F08B6F6C0F073D7B9A412790B1608D4"), AIVB.sIVi.UIVh("DF8EEABF702AD7A3676428979EEF2C35") };
            tree.mUSy(true);
            packageTree = tree;
            packageTree.YUKF(OnTreeSelectedItemChanged);
            packageTree.sOjE(OnItemRenamed);
            packageTree.vUKH(OnItemActivated);
            packageTree.KUKb(OnTreeItemsChanged);
            packageTree.uUKY(OnTreeSelectionChanged);

            layout.WOFX(new XOFN.YOFg[] { buttonPanel, packageTree });
            Content = layout;
        }

        /// <summary>
        /// Sets the delete button from rUuR whenever the rows change; UpdateButtons later also
        /// disables it for default packages.
        /// </summary>
        private void OnTreeItemsChanged(object sender, EventArgs e) => deleteButton.nO94(packageTree.rUuR());
        /// <summary>
        /// Edit, duplicate and default all follow AUuJ; UpdateButtons may then disable default for
        /// the selected package.
        /// </summary>
        private void OnTreeSelectionChanged(object sender, EventArgs e)
        {
            editButton.nO94(packageTree.AUuJ());
            duplicateButton.nO94(packageTree.AUuJ());
            defaultButton.nO94(packageTree.AUuJ());
        }

        private void OnAddClick(object sender, b14t.c14w e) => AddPackage("8D4D6A741BFBB79AA8FB4930F36299D2");

        /// <summary>
        /// Maps the chosen display text back to a type and adds it, then resets the list text to
        /// the add label so the list can be used again.
        /// </summary>
        private void OnGenerateTypeSelected(object sender, B148.r144 e)
        {
            AddPackage(bOe7.NOek.bOe6(((nUd5.yUdP)e.o147()).Text));
            generateList.Text = AIVB.sIVi.UIVh("40B240F560E3EE1828AB6CC064809722");
        }
        #endregion

        /// <summary>
        /// The selected package's type chooses which document default is set: two types share the
        /// masters setter, and types outside the three branches set nothing. The tree is reloaded
        /// in every case so that the default markers in display names and the button states are
        /// recomputed.
        /// </summary>
        private void OnDefaultClick(object sender, b14t.c14w e)
        {
            var package = qg4O().gODS(packageIds[(XOFN.YOFg)packageTree.SelectedItem]);
            var type = package.fOl5();
            if (type == "D8F4007019343FB3B468E5000476EF42" || type == "A5C1E56C208438C185D82E37212C9D3B")
            {
                qg4O().SetMastersPackageId(package.PackageId);
            }
            else if (type == "DB9E770F6920616A2044255ED650C7EA")
            {
                qg4O().SetPrototypesPackageId(package.PackageId);
            }
            else if (type == "8D4D6A741BFBB79AA8FB4930F36299D2")
            {
                qg4O().SetSitemapPackageId(package.PackageId);
            }
            LoadTree();
        }

        /// <summary>
        /// Default packages cannot be deleted; the user gets a message and the model is left
        /// unchanged.
        /// </summary>
        private void OnDeleteClick(object sender, b14t.c14w e)
        {
            var packageId = packageIds[(XOFN.YOFg)packageTree.SelectedItem];
            if (IsDefault(packageId))
            {
                B12G.C123.u12S(AIVB.sIVi.UIVh("3FE08625D2DBF3C84AC11958E1DC48A8"));
                return;
            }

            qg4O().RemovePackage(packageId);
            LoadTree();
            packageTree.BUZ7();
        }

        /// <summary>
        /// Copies the selected package under a unique name and a new Guid, adds it to the model and
        /// the tree, then calls jyhb with a map from the source Guid to the copy's Guid.
        /// </summary>
        private void OnDuplicateClick(object sender, b14t.c14w e)
        {
            var source = qg4O().gODS(packageIds[(XOFN.YOFg)packageTree.SelectedItem]);

            var copy = (uOlo.mOlh)source.Copy((cOam.GOad)qg4O());

            // lUiN takes the source name and every current package name, so the copy's name does
            // not clash with any of them.
            copy.QOl2(gUig.yUir.lUiN(source.SOlJ(), GetPackageNames(), false, false));

            Guid packageId = Guid.NewGuid();
            // The copy gets a fresh Guid, so it is never confused with the source in packageIds or
            // in the document.
            copy.PackageId = packageId;

            // add to model
            qg4O().AddPackageId(packageId);
            qg4O().yODa(copy);
            // add to tree
            AddTreeItem(packageId);
            var dictionary = new Dictionary<Guid, Guid>
            {
                { source.PackageId, copy.PackageId }
            };
            File.jyhb(File, new uOlo.mOlh[] { source }, dictionary, new Dictionary<Guid, Guid>());
        }

        /// <summary>
        /// Creates a package of the given type, names it with a unique default name, registers it
        /// with the file and the document, calls Client.DLnw, then adds its row and selects the
        /// last row by index.
        /// </summary>
        private void AddPackage(string type)
        {
            var package = PublishGeneration.CtxMenuGroupsForDocOperations.CreateConfiguration(type, qg4O());

            var packageId = package.PackageId;
            // The name comes from GetDefaultName for the type, made unique against the names of
            // all existing packages.
            qg4O().pODe(packageId, package.TypeName, gUig.yUir.lUiN(GetDefaultName(package.TypeName), GetPackageNames(), false, false));
            File.gymp(package, null);
            qg4O().AddPackageId(packageId);
            Client.DLnw();

            // add to tree
            AddTreeItem(packageId);
            packageTree.WUuI(packageTree.iUZl() - 1);
            packageTree.MUZD();
        }

        /// <summary>
        /// Maps four known type strings to their default names; any other type, including unknown
        /// ones, gets the final fallback name.
        /// </summary>
        private string GetDefaultName(string type)
        {
            if (type == "8D4D6A741BFBB79AA8FB4930F36299D2")
            {
                return "B082A515CAB64543B26AA9EA8AC1EB8F";
            }

            if (type == "A5C1E56C208438C185D82E37212C9D3B")
            {
                return "63F19C8DA2C764D5DD4036505F7803A9";
            }

            if (type == "929229489BAE2A006FC8EEF1E5DB3EA6")
            {
                return "7909E357097519D5FCA47CB68E97A2E9";
            }

            return type == "DB9E770F6920616A2044255ED650C7EA" ? "BD479C6A3EDD06CA32193A8D8C373FD6" : "BC4A2DDF338966C1C2C0DE3E3B8A30A8";
        }

        /// <summary>
        /// Collects the name of every package in the document; AddPackage and OnDuplicateClick pass
        /// these to lUiN so new names do not clash with them.
        /// </summary>
        private IEnumerable<string> GetPackageNames() => qg4O().GetPackageIds().Select(new Func<Guid, string>(GetPackageName));

        // events
        private void OnTreeSelectedItemChanged(object sender, EventArgs e) => UpdateButtons();

        /// <summary>
        /// Reads the edited value stored under XObJ in the editor, then renames both the file item
        /// found by Guid and type and the package itself. Each lookup that finds nothing throws.
        /// </summary>
        private void OnItemRenamed(object sender, B148.r144 e)
        {
            // find name and corresponding object
            var textBox = (nUd5.yUdP)e.o147();
            // With a direct cast, this is null only when o147 returns null; a value of another
            // type would throw on the cast instead.
            if (textBox == null)
            {
                throw new Exception(string.Format("8776C25B2F3A6E2379603210C2A64A1CBCE1BDF7DE175F8CD77BB0AA5C026A355B7EC28AEE1496398A7877DCEB30EE057E7B9B64AE8FDA4B987D1F080114C84D3B856C10922CD9F3BB1D3AA2FAE9DFFAA544B73627A2CFA07D784CC5C78F25511AA9F3B138C3777205A1BA49DAB0E370273019068A6B9D5EC8952912DAB3F14CC637C04CCE65823F1B1791E3586A1F736FC08", packageIds[(XOFN.YOFg)packageTree.SelectedItem], qg4O().gODS(packageIds[(XOFN.YOFg)packageTree.SelectedItem])));
            }

            string text = global::Prototype.Library.Core.ControlExtensions.GetValue<string>(textBox, XOFN.YOFg.XObJ);
            var packageId = packageIds[(XOFN.YOFg)packageTree.SelectedItem];
            var package = qg4O().gODS(packageId);
            if (package == null)
            {
                throw new Exception(string.Format("AF1E6F975565F139BFD91FA9240F5F90F3DB04D2F73175015F771CE676A2B23B366B68C89438E631F40A875849F622B7EA65AAA4EFDD1DF72497A0C04669482F3AC067DCADB257CFAC6ABAF873F4BF6DB25376D164E7495DE546AE382B1C27E", textBox.Text, text, packageId));
            }

            var item = File.jyh9(package.PackageId, package.fOl5());
            if (item == null)
            {
                throw new Exception(string.Format("Rename failed: {0} -> {1} ({2}); {3}, {4}, {5}, {6}", textBox.Text, text, packageId, package.SOlJ(), package.PackageId, package.fOl5(), package));
            }

            // The file item and the package both get the new name, so later lookups by either one
            // see the same value.
            item.Name = text;
            package.QOl2(text);
            // The cell shows the display name again, so default and group markers are reapplied
            // after editing the raw name.
            textBox.Text = GetDisplayName(packageId);
        }


        /// <summary>
        /// The event is marked with C14R(true) before the package is opened.
        /// </summary>
        private void OnItemActivated(object sender, P14K.o14S<XOFN.YOFg> e)
        {
            e.C14R(true);
            OpenPackage(packageIds[e.o147()]);
        }

        #region Display

        /// <summary>
        /// Generates only when ConfigureGeneration returns true. After that, a new dialog on the
        /// same Client is opened only while this one is closing and TNUd() has the flag value set
        /// to false; if the value is missing or true, nothing more happens.
        /// </summary>
        private void OpenPackage(Guid packageId)
        {
            if (PublishGeneration.CtxMenuGroupsForDocOperations.ConfigureGeneration(Client, packageId, out l1FS.R1FZ generation, false, TNUd()))
            {
                PublishGeneration.CtxMenuGroupsForDocOperations.Generate(File, generation, Client);
            }
            if (!isClosing)
            {
                return;
            }
            if (!TNUd().HasValue("8B7585FBFC580116D5EAE27E20BFC5BB"))
            {
                return;
            }
            if (TNUd().GetValue<bool>("8B7585FBFC580116D5EAE27E20BFC5BB"))
            {
                return;
            }
            new Lg5S(Client).cNUw();
        }
        /// <summary>
        /// Calls hUXt on the tree before reloading it from the document.
        /// </summary>
        private void RefreshTree()
        {
            packageTree.hUXt(0, true);
            LoadTree();
        }
        /// <summary>
        /// Replaces packageIds with a new dictionary so that no stale row keeps a Guid, then adds a
        /// row for each package in the order GetPackageIds returns them.
        /// </summary>
        private void LoadTree()
        {
            packageTree.qUZS();
            packageTree.eUZK();
            packageIds = new Dictionary<XOFN.YOFg, Guid>();
            
            foreach (var packageId in qg4O().GetPackageIds())
            {
                AddTreeItem(packageId);
            }

            packageTree.BUZ7();
            // Button state is recomputed after reloading, because the selection may now point to a
            // different package.
            UpdateButtons();

            packageTree.LUZu();

        }
        /// <summary>
        /// Sets the dialog state from AUuJ. With no selection, only the tooltips are reset and the
        /// enabled states are left as OnTreeSelectionChanged set them. Otherwise, delete is enabled
        /// only for packages that are not default, and the default button also needs CanBeDefault.
        /// </summary>
        private void UpdateButtons()
        {
            TNUd().mNAy(packageTree.AUuJ());
            var selected = packageTree.SelectedItem;
            if (selected == null)
            {
                deleteButton.ToolTip = AIVB.sIVi.UIVh("9386A4DEF866CAE186585E59B968CA53");
                defaultButton.ToolTip = AIVB.sIVi.UIVh("A29FFBFF15BAEAA1154D86E6D3A0E40A");
                return;
            }
            var packageId = packageIds[(XOFN.YOFg)selected];
            bool canDelete = !IsDefault(packageId);
            deleteButton.nO94(canDelete);
            deleteButton.ToolTip = (canDelete ? AIVB.sIVi.UIVh("9386A4DEF866CAE186585E59B968CA53") : AIVB.sIVi.UIVh("E821035357E8DE2549391355D8E0101D"));
            defaultButton.nO94(canDelete && CanBeDefault(packageId));

            // Uses the first tooltip when the package is already a default or can become one; uses
            // the second when it is not a default and its type cannot be made default.
            defaultButton.ToolTip = (!canDelete || CanBeDefault(packageId)) ? AIVB.sIVi.UIVh("A29FFBFF15BAEAA1154D86E6D3A0E40A") : AIVB.sIVi.UIVh("F9162B3570C877BE47743E9A0EAACCC4");
        }
        /// <summary>
        /// Lists the same four types that OnDefaultClick handles: the two that set the masters
        /// default and one each for the prototypes and sitemap defaults.
        /// </summary>
        private bool CanBeDefault(Guid packageId)
        {
            string text = qg4O().gODS(packageId).fOl5();
            return text == "D8F4007019343FB3B468E5000476EF42" || text == "A5C1E56C208438C185D82E37212C9D3B" || text == "8D4D6A741BFBB79AA8FB4930F36299D2" || text == "DB9E770F6920616A2044255ED650C7EA";
        }
        /// <summary>
        /// Without generate support, only packages of the two group types get a row. Other packages
        /// get neither a row nor a packageIds entry.
        /// </summary>
        private void AddTreeItem(Guid packageId)
        {
            var package = qg4O().gODS(packageId);

            // text
            string text = bOe7.NOek.fOeR(package.fOl5());

            bool isGroup = package.fOl5() == "D8F4007019343FB3B468E5000476EF42" || package.fOl5() == "A5C1E56C208438C185D82E37212C9D3B";
            if (!Quaratia.Platform.Configuration.Configurations.Active.AllowGenerateSpec && !isGroup)
            {
                return;
            }

            var item = packageTree.CUXJ(new[] { GetDisplayName(packageId), text });
            // Stores the plain package name under XObJ on the first cell, so renaming starts from
            // the name without markers; OnItemRenamed reads the value back from the same key.
            global::Prototype.Library.Core.ControlExtensions.SetValue<string>(item.mOFa(0), XOFN.YOFg.XObJ, package.SOlJ());
            packageIds[(XOFN.YOFg)item] = packageId;
        }

        /// <summary>
        /// A default package has its name wrapped by the first template. A package of the first
        /// group type is then wrapped by the second, so a package that is both gets both wrappers,
        /// with the group one outermost.
        /// </summary>
        private string GetDisplayName(Guid packageId)
        {
            var package = qg4O().gODS(packageId);
            var name = package.SOlJ();
            if (IsDefault(packageId))
            {
                name = AIVB.sIVi.CIVm("A5C7AB68D81A3AD0F787B8F50B521DB6", new object[] { name });
            }
            if (package.fOl5() == "D8F4007019343FB3B468E5000476EF42")
            {
                name = AIVB.sIVi.CIVm("BA29A938BDE0A1BC6BB0B6F3B6731C18", new object[] { name });
            }
            return name;
        }

        /// <summary>
        /// A package counts as default when its Guid equals any of the document's sitemap, masters
        /// or prototypes package IDs.
        /// </summary>
        private bool IsDefault(Guid packageId) => packageId == qg4O().GetSitemapPackageId() || packageId == qg4O().GetMastersPackageId() || packageId == qg4O().GetPrototypesPackageId();
        private string GetPackageName(Guid packageId) => qg4O().gODS(packageId).SOlJ();
        #endregion
    }
}
