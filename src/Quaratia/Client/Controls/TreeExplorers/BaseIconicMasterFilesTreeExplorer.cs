/*
 * Shows design packages and folders as a tree and runs clipboard, duplicate, drag-and-drop and
 * team (update, check-out, check-in) commands on the selected nodes. Every tree node maps through
 * SFIc().agJs to an identifier: a Guid for a package or an m9H.C9U for a folder, and most methods
 * branch on which one they get. The constructor registers the command handlers and builds the team
 * menu items, and oFI0 later sets their visibility and enabled state from the selection. Assigning
 * Client moves the event subscriptions to the new client, and those events keep the tree, the
 * package store and the selection highlight in step with the document.
 */
namespace Quaratia.Client.Controls.TreeExplorers
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public abstract class BaseIconicMasterFilesTreeExplorer : dn7.Un5
    {
        /// <summary>
        /// Team menu items. CreateMenuItems fills them through the setters below, and oFI0 shows,
        /// hides, enables and disables them for the current selection.
        /// </summary>
        private urkG.hrkq updateItem;
        private urkG.hrkq checkOutItem;
        private urkG.hrkq undoCheckOutItem;
        private urkG.hrkq checkInItem;
        private urkG.hrkq checkInKeepLockItem;
        /// <summary>
        /// Submenu that holds the five branch-scoped items. CreateMenuItems adds them to it in a
        /// fixed order.
        /// </summary>
        private erkJ.MenuItem branchMenu;
        private urkG.hrkq updateBranchItem;
        private urkG.hrkq checkOutBranchItem;
        private urkG.hrkq undoCheckOutBranchItem;
        private urkG.hrkq checkInBranchItem;
        private urkG.hrkq checkInBranchKeepLockItem;
        /// <summary>
        /// True only while DuplicateSelection inserts its copy, so code reached through IjQe can
        /// tell a duplicate from a normal insert by reading OjhZ.
        /// </summary>
        private bool isDuplicating;
        /// <summary>
        /// When false, YFvo ignores key presses and also skips the base handler.
        /// </summary>
        private bool handlesShortcuts;
        private bool optionEnabled;
        /// <summary>
        /// Package store whose ControlLibraryChanged event is watched. Only Jjhv sets it, so the
        /// handler moves with the store. EFN8 reads it when there is no Client.
        /// </summary>
        private CRD.DesignDocument packageStore;

        /// <summary>
        /// Factory for the package node type. EFN8 calls it for every node that is not a folder.
        /// </summary>
        protected abstract inz.nnl gFIe();

        /// <summary>
        /// Creates an empty package for an image with the given name. CreateImagePackage then fills
        /// its diagram.
        /// </summary>
        protected abstract E92.f9C AFIO(string imgName);

        /// <summary>
        /// Supplies the tree model. RefreshTree passes it to dFIp to rebuild the view.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected abstract fIG.OIq CFIP();

        /// <summary>
        /// Accessor pairs for the menu item fields. Setters only store the reference; attaching
        /// items to menus happens in CreateMenuItems.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected urkG.hrkq Kjhn()
        {
            return updateItem;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void zjhc(urkG.hrkq item)
        {
            updateItem = item;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected urkG.hrkq VjhE()
        {
            return checkOutItem;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void djhe(urkG.hrkq item)
        {
            checkOutItem = item;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected urkG.hrkq Fjhu()
        {
            return undoCheckOutItem;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void Njhl(urkG.hrkq item)
        {
            undoCheckOutItem = item;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected urkG.hrkq Ujhi()
        {
            return checkInItem;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void zjh3(urkG.hrkq item)
        {
            checkInItem = item;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected urkG.hrkq EjhS()
        {
            return checkInKeepLockItem;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void ijh5(urkG.hrkq item)
        {
            checkInKeepLockItem = item;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public erkJ.MenuItem ijhJ()
        {
            return branchMenu;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void vjh4(erkJ.MenuItem menu)
        {
            branchMenu = menu;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected urkG.hrkq gjhk()
        {
            return updateBranchItem;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void HjhA(urkG.hrkq item)
        {
            updateBranchItem = item;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected urkG.hrkq yjhs()
        {
            return checkOutBranchItem;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void kjhx(urkG.hrkq item)
        {
            checkOutBranchItem = item;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected urkG.hrkq Ljhm()
        {
            return undoCheckOutBranchItem;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void vjhU(urkG.hrkq item)
        {
            undoCheckOutBranchItem = item;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected urkG.hrkq hjhL()
        {
            return checkInBranchItem;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void Cjhh(urkG.hrkq item)
        {
            checkInBranchItem = item;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected urkG.hrkq EjhK()
        {
            return checkInBranchKeepLockItem;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void Qjhf(urkG.hrkq item)
        {
            checkInBranchKeepLockItem = item;
        }

        /// <summary>
        /// Shortcuts and the option flag start enabled. Commands are registered before the menu
        /// items are built because each item is built from its command object.
        /// </summary>
        protected BaseIconicMasterFilesTreeExplorer()
            : base()
        {
            handlesShortcuts = true;
            optionEnabled = true;
            RegisterCommands();
            CreateMenuItems();
        }

        /// <summary>
        /// Binds each command object from cPi to its handler here. The same command objects later
        /// back the menu items, so a menu click and a command call reach the same method.
        /// </summary>
        private void RegisterCommands()
        {
            cPi.Hcvx().pchS(new System.EventHandler(AddFolder));
            cPi.Dcvm().pchS(new System.EventHandler(Duplicate));
            cPi.ycvQ().pchS(new System.EventHandler(DuplicateBranch));
            cPi.fcvh().pchS(new System.EventHandler(OnCopy));
            cPi.fcvK().pchS(new System.EventHandler(OnCut));
            cPi.CcvT().pchS(new System.EventHandler(OnPaste));
            cPi.qcvP().pchS(new System.EventHandler(Update));
            cPi.Ccvw().pchS(new System.EventHandler(CheckOut));
            cPi.hcva().pchS(new System.EventHandler(UndoCheckOut));
            cPi.IcvV().pchS(new System.EventHandler(CheckInKeepLock));
            cPi.tcvp().pchS(new System.EventHandler(CheckInReleaseLock));
            cPi.KcvX().pchS(new System.EventHandler(UpdateBranch));
            cPi.Kcvb().pchS(new System.EventHandler(CheckOutBranch));
            cPi.wcv0().pchS(new System.EventHandler(UndoCheckOutBranch));
            cPi.Tcv8().pchS(new System.EventHandler(CheckInBranchKeepLock));
            cPi.Ecvz().pchS(new System.EventHandler(CheckInBranchReleaseLock));
        }

        /// <summary>
        /// Builds each item from its command, a localized caption and an optional icon. Items built
        /// with a null icon have none. The five branch items are then added to the branch submenu.
        /// </summary>
        private void CreateMenuItems()
        {
            zjhc(new urkG.hrkq(
                cPi.qcvP(),
                DfF.nf1.i2JE("Update_diagram"),
                t7O.c77.team_get_changes_directory
            ));
            djhe(new urkG.hrkq(
                cPi.Ccvw(),
                DfF.nf1.i2JE("Check_Out_Model"),
                t7O.c77.team_check_out
            ));
            Njhl(new urkG.hrkq(
                cPi.hcva(),
                DfF.nf1.i2JE("UNDO_CHECK_OUT_MODEL"),
                null
            ));
            ijh5(new urkG.hrkq(
                cPi.IcvV(),
                DfF.nf1.i2JE("Check_In_submit"),
                t7O.c77.team_send_changes_directory
            ));
            zjh3(new urkG.hrkq(
                cPi.tcvp(),
                DfF.nf1.i2JE("Check_In_diagram"),
                t7O.c77.team_check_in
            ));
            vjh4(new erkJ.MenuItem(DfF.nf1.i2JE("TEAM_SET_ROOT"), 0));
            HjhA(new urkG.hrkq(
                cPi.KcvX(),
                DfF.nf1.i2JE("Update_Team_Project"),
                null
            ));
            kjhx(new urkG.hrkq(
                cPi.Kcvb(),
                DfF.nf1.i2JE("Clone_diagram_to"),
                null
            ));
            vjhU(new urkG.hrkq(
                cPi.wcv0(),
                DfF.nf1.i2JE("Switch_to_branch_by_clone"),
                null
            ));
            Qjhf(new urkG.hrkq(
                cPi.Tcv8(),
                DfF.nf1.i2JE("Make_a_branch"),
                null
            ));
            Cjhh(new urkG.hrkq(
                cPi.Ecvz(),
                DfF.nf1.i2JE("NEW_FOLDER"),
                null
            ));
            // The order of these calls sets the submenu order: update, check-in keep-lock,
            // check-out, check-in, undo check-out.
            ijhJ().lcQQ(gjhk());
            ijhJ().lcQQ(EjhK());
            ijhJ().lcQQ(yjhs());
            ijhJ().lcQQ(hjhL());
            ijhJ().lcQQ(Ljhm());
        }

        /// <summary>
        /// Before the base refresh, passes the package nodes found in the current selection (bZc)
        /// to the Kcpz command.
        /// </summary>
        public override void eFIu()
        {
            cPi.Kcpz().fchP(FHt.jHD.F2en<inz.nnl>(FHt.jHD.S2Eh<inz.nnl>(bZc())));
            base.eFIu();
        }

        /// <summary>
        /// A selection change refreshes the command state first, then lets the base class handle
        /// the change.
        /// </summary>
        protected override void GFrQ(eVe.AVr.SelectionType selectionType)
        {
            eFIu();
            base.GFrQ(selectionType);
        }

        /// <summary>
        /// Builds a new folder object for the current tree. The name is VWg, or a localized default
        /// when D2qK reports VWg as empty.
        /// </summary>
        public object HjLw()
        {
            string name = hUM.aUs.D2qK(VWg) ? DfF.nf1.i2JE(fraD.xraI.qESJ(66250)) : VWg;
            // A name that starts with this marker string gets another string put in front of it. A
            // name that ends with the marker gets the localized default appended.
            if (name.StartsWith(fraD.xraI.qESJ(3272))) {
                name = string.Concat(fraD.xraI.qESJ(33154), name);
            }
            if (name.EndsWith(fraD.xraI.qESJ(3272))) {
                name = string.Concat(name, DfF.nf1.i2JE(fraD.xraI.qESJ(66250)));
            }
            return new m9H.C9U(SFIc().TngZ(), name);
        }

        /// <summary>
        /// Decides whether dropped data can be accepted. Data that carries a "Packages" list of
        /// tree items is refused, which keeps this path for external content.
        /// </summary>
        protected override bool zFdZ(b5T.p5v data)
        {
            if (data.OquX("Packages") is List<jVJ.OVo>)
                return false;

            object packagesVal = data.OquX("Package");
            if (packagesVal == null)
                return false;

            // A single image or a single string path is accepted here. Whether the path loads is
            // checked only on drop, in CreateImagePackage.
            if (packagesVal is BrbP.Jrb4 || packagesVal is string)
                return true;

            // Any other non-enumerable value is refused. An enumerable is accepted only if
            // FileHelper.i2RA passes every entry, so an empty enumerable is accepted.
            if (!(packagesVal is IEnumerable<string> listStr))
                return false;

            foreach (string x in listStr) {
                if (!Gfg.FileHelper.i2RA(x))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Drops the data at the given node and index. Every dropped image becomes its own package
        /// inserted into the tree.
        /// </summary>
        protected override void IFdb(b5T.p5v data, jVJ.OVo node, int index)
        {
            object packagesVal = data.OquX("Package");
            // Single item: a string is used as the path and an image as its Name. If the image
            // can't be loaded, nothing is inserted.
            if (packagesVal is BrbP.Jrb4 || packagesVal is string) {
                string imgName = packagesVal is string text ? text : ((BrbP.Jrb4)packagesVal).Name;
                E92.f9C package = CreateImagePackage(imgName);
                if (package != null) {
                    gjQ1(node, index, package.PackageId, null);
                }
                return;
            }

            // Several paths: failed loads are skipped. The remaining ids go to wjQu together with
            // an array of the same length, whose slots start out null, as the tree nodes.
            if (packagesVal is IEnumerable<string> lst) {
                List<object> ids = new List<object>();
                foreach (string str in lst) {
                    E92.f9C loopPackage = CreateImagePackage(str);
                    if (loopPackage != null) {
                        ids.Add(loopPackage.PackageId);
                    }
                }
                wjQu(node, index, ids, FHt.jHD.c2ed<s9X.g9f>(new s9X.g9f[ids.Count]));
            }
        }

        /// <summary>
        /// Loads the image at path and wraps it in a new package holding one ImageBox at the
        /// origin. Returns null when the image can't be loaded.
        /// </summary>
        private E92.f9C CreateImagePackage(string path)
        {
            Yl3.ImageAsset? image = uBJ.YBo.fO4S(path, true, false, 0, true);
            if (!image.HasValue) {
                return null;
            }
            // The package name comes from the file name alone, passed through FileHelper.i2RQ, so
            // the directory part of the path is dropped.
            E92.f9C package = AFIO(Gfg.FileHelper.i2RQ(Path.GetFileName(path)));
            BrbP.Jrb4 source = image.Value.GetImage();
            // Size comes from the raster image when there is one, otherwise 200 x 200. Vector
            // images replace this with their own GetSize, so a vector at 50 x 80 gets a 50 x 80
            // box.
            xrnm.wrnp imageSize = source != null ? U75.t7F.Cq9K(source) : new xrnm.wrnp(200d, 200d);
            if (image.Value.IsVector()) {
                imageSize = image.Value.GetSize();
            }
            Quaratia.DocumentModel.Objects.ImageBox imageBox = new Quaratia.DocumentModel.Objects.ImageBox(package);
            imageBox.Bgj3(new DrxM.prxs(0d, 0d, imageSize.Width, imageSize.Height), true);
            imageBox.Image = image.Value;
            package.Diagram.DiagramObjects.Add(imageBox);
            // Registers the finished package with the document after its diagram is filled, so it
            // is stored with the image box already in place.
            Client.MF3x().Kghz(package, null);
            return package;
        }

        /// <summary>
        /// Creates the view node for a tree node. Folders become NamedItemNode. Packages use the
        /// gFIe node, filled from the package found by the tree node's Guid.
        /// </summary>
        protected internal override snF.Un1 EFN8(s9X.g9f treeNode, eVe.AVr selection)
        {
            m9H.C9U folder = SFIc().agJs(treeNode) as m9H.C9U;
            if (folder != null) {
                JnC.NamedItemNode folderNode = new JnC.NamedItemNode(folder);
                folderNode.SetTree(selection);
                return folderNode;
            }

            inz.nnl node = gFIe();
            node.SetTree(selection);
            Guid packageId = SFIc().bFit(treeNode);

            // Without a Client, looks the package up in packageStore (Wjhp), so Jjhv must have set
            // a store first. Returns null when the id is not found, which leaves the tree node
            // without a view.
            MzC.xzO package = Client == null ? Wjhp().UnOh(packageId) : Client.bF35().UnOh(packageId);
            if (package == null) {
                return null;
            }
            node.CFIh(package);
            node.UHo(VT0());
            return node;
        }

        /// <summary>
        /// Only package nodes pass this test. Folder nodes fail it.
        /// </summary>
        public override bool rFIg(s9X.g9f treeNode)
        {
            return !(SFIc().agJs(treeNode) is m9H.C9U);
        }

        private void AddFolder(object sender, System.EventArgs e)
        {
            EjQI(HjLw());
        }

        /// <summary>
        /// Forwards to tjQc.
        /// </summary>
        protected override void RFrG()
        {
            tjQc();
        }

        /// <summary>
        /// Adds a new folder made by HjLw, skipping the add if it returns null.
        /// </summary>
        protected override void JFrq()
        {
            object folder = HjLw();
            if (folder != null) {
                EjQI(folder);
            }
        }

        /// <summary>
        /// Commits pending edits before copying so the duplicate holds the latest state. A
        /// resource-not-found failure is rethrown as the same exception type, with the original
        /// kept as the inner exception.
        /// </summary>
        private void Duplicate(object sender, System.EventArgs e)
        {
            try {
                Client.CommitOuterObject(true);
                DuplicateSelection(false);
            } catch (XVK.XVKResourceNotFoundException n) {
                throw new XVK.XVKResourceNotFoundException(
                    string.Format(
                        "Widget_name_numbers_wrapped_in_brackets_or_parentherees_can_cause_fix1%1_fix2%2_fix3%3_fix4%4_fix5%5",
                        VWg,
                        FHt.jHD.Count(YTh()),
                        FHt.jHD.Count<s9X.g9f>(SFIc().Tree.RguZ())
                    ),
                    n
                );
            }
        }

        private void OnCopy(object sender, System.EventArgs e)
        {
            CopySelection();
        }

        private void OnCut(object sender, System.EventArgs e)
        {
            CutSelection();
        }

        private void OnPaste(object sender, System.EventArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// Ignores the flag and forwards to the parameterless qFNi. CutSelection calls it right
        /// after copying.
        /// </summary>
        protected virtual bool qFNi(bool a)
        {
            return qFNi();
        }

        /// <summary>
        /// Needs a selection (TZi). Commits pending edits, gathers the selected tree nodes with
        /// their packages, puts them on the clipboard, then saves those packages.
        /// </summary>
        private void CopySelection()
        {
            if (!TZi())
                return;

            Client.CommitOuterObject(true);
            List<MzC.xzO> pkgs = new List<MzC.xzO>();
            List<s9X.g9f> nodesToCopy = new List<s9X.g9f>();
            foreach (jVJ.OVo selection in bZc()) {
                // Selected items without a tree node are skipped, so they add neither a node nor
                // packages.
                s9X.g9f node = ((snF.Un1)selection).pjU0();
                if (node == null)
                    continue;
                nodesToCopy.Add(node);
                pkgs.AddRange(GetPackages(node));
            }
            b5T.p5v data = CreateClipboardData(nodesToCopy, pkgs);
            B7o.O78.jq5V().LFRS().fFRo(data);
            Client.MF3x().SavePackages(pkgs);
        }

        /// <summary>
        /// Returns the package of the node itself plus the packages of the nodes from SguW. Folder
        /// identifiers add nothing. A node with no packages gives an empty list.
        /// </summary>
        private List<MzC.xzO> GetPackages(s9X.g9f treeNode)
        {
            List<MzC.xzO> pkgs = new List<MzC.xzO>();
            object node = SFIc().agJs(treeNode);
            if (node is Guid pkgId) {
                pkgs.Add(Client.bF35().UnOh(pkgId));
            }
            foreach (s9X.g9f childSel in treeNode.SguW()) {
                object childNode = SFIc().agJs(childSel);
                if (childNode is Guid childPkgId) {
                    pkgs.Add(Client.bF35().UnOh(childPkgId));
                }
            }
            return pkgs;
        }

        /// <summary>
        /// Builds the clipboard payload under three keys. "Nodes" holds the whole tree model
        /// serialized. "ids" holds the identifiers of the copied root nodes. "Pkgs" holds the
        /// packages serialized through a LibraryActionFolder.
        /// </summary>
        private b5T.p5v CreateClipboardData(IEnumerable<s9X.g9f> nodesToCopy, IEnumerable<MzC.xzO> pkgs)
        {
            b5T.p5v retVal = new b5T.p5v(false);
            Qzj.ezw copier = new Qzj.ezw(SFIc(), null);
            // The copier is prepared with Dn7n before saving. The same steps are done for the
            // package copier below.
            copier.Dn7n();
            using (MemoryStream ms = new MemoryStream()) {
                vlv.Wlh.Save(copier, ms);
                retVal.mqu0("Nodes", ms.ToArray());
            }
            List<Guid> items = new List<Guid>();
            foreach (s9X.g9f selection in nodesToCopy) {
                object node = SFIc().agJs(selection);
                // Folders are stored by FolderId and packages by their Guid. Any other identifier
                // is left out of "ids".
                if (node is m9H.C9U f) {
                    items.Add(f.FolderId);
                }
                else if (node is Guid pkgId) {
                    items.Add(pkgId);
                }
            }
            retVal.mqu0("ids", items);
            C9D.LibraryActionFolder pkgLoader = new C9D.LibraryActionFolder(Client.bF35());
            pkgLoader.xguN(pkgs);
            Qzj.ezw loaderCopier = new Qzj.ezw(pkgLoader, null);
            loaderCopier.Dn7n();
            using (MemoryStream ms = new MemoryStream()) {
                vlv.Wlh.Save(loaderCopier, ms);
                retVal.mqu0("Pkgs", ms.ToArray());
            }
            return retVal;
        }

        /// <summary>
        /// A cut is a copy followed by qFNi(true). The order matters: the nodes are on the
        /// clipboard before qFNi acts on the selection.
        /// </summary>
        private void CutSelection()
        {
            CopySelection();
            qFNi(true);
        }

        /// <summary>
        /// Pastes clipboard content written by CreateClipboardData. Every listed root is rebuilt
        /// with new ids, its packages are cloned, and the new node is inserted after the current
        /// selection.
        /// </summary>
        private void PasteFromClipboard()
        {
            b5T.p5v paste = B7o.O78.jq5V().LFRS().gFIG();
            object ids = paste.OquX("ids");
            byte[] nodes = paste.OquX("Nodes") as byte[];
            byte[] pkg = paste.OquX("Pkgs") as byte[];

            // Does nothing unless both "Nodes" and "ids" are present. "Pkgs" is optional and
            // counts as an empty package list when absent.
            if (nodes == null || ids == null) {
                return;
            }

            s91.ActionFolder childToPaste;
            using (MemoryStream ms = new MemoryStream(nodes, false)) {
                childToPaste = (s91.ActionFolder)Client.MF3x().LoadDocument(ms, Client.bF35(), false, null);
            }

            // The serialized tree must match this model in both TypeName and vngU. Otherwise the
            // paste is dropped without any message.
            if (childToPaste.TypeName != SFIc().TypeName
            || childToPaste.vngU() != SFIc().vngU()) {
                return;
            }

            List<MzC.xzO> pkgs;
            if (pkg == null) {
                pkgs = new List<MzC.xzO>();
            }
            else {
                using (MemoryStream ms = new MemoryStream(pkg, false)) {
                    C9D.LibraryActionFolder pkgCol = (C9D.LibraryActionFolder)Client.MF3x().LoadDocument(ms, Client.bF35(), false, null);
                    pkgs = FHt.jHD.c2ed<MzC.xzO>(FHt.jHD.S2Eh<MzC.xzO>(pkgCol.Ugub()));
                }
            }

            s9X.g9f currentNode;
            if (TZi()) {
                currentNode = ((snF.Un1)GZF()).pjU0();
            }
            else {
                currentNode = null;
            }

            // Inserts after the selected node under the same parent. With no selection, the index
            // is the root's tguf() value, the same count oFI0 tests to see if a node has children.
            s9X.g9f parent = currentNode == null ? null : currentNode.ParentNode;
            int index = currentNode == null ? SFIc().Tree.tguf() : currentNode.IndexInParent + 1;

            // The ids are reversed because each one is inserted at the same fixed index. For
            // example, [A, B, C] becomes [C, B, A]; inserting each at index 3 leaves A, B, C at
            // positions 3, 4 and 5, the order they were copied in.
            List<Guid> idList = (List<Guid>)ids;
            idList.Reverse();

            foreach (Guid id in idList) {
                s9X.g9f node = childToPaste.TgJU(id);
                // Each root gets its own old-to-new id map, filled by CopyNode and then used to
                // repoint the cloned packages.
                Dictionary<Guid, Guid> oldIdToNewIdMap = new Dictionary<Guid, Guid>();
                List<MzC.xzO> pkgsToCopy = new List<MzC.xzO>();

                s9X.g9f nodeToPaste = CopyNode(childToPaste, node, null, pkgs, oldIdToNewIdMap);

                // Clones every package in pkgs, rewrites its references through the map (anrT),
                // and gives it the new id when its own old id is in the map.
                foreach (MzC.xzO pkg2Paste in pkgs) {
                    MzC.xzO pkg2PasteCloned = (MzC.xzO)pkg2Paste.Copy(Client.bF35());
                    pkg2PasteCloned.anrT(oldIdToNewIdMap);
                    if (oldIdToNewIdMap.ContainsKey(pkg2PasteCloned.PackageId)) {
                        pkg2PasteCloned.PackageId = oldIdToNewIdMap[pkg2PasteCloned.PackageId];
                    }
                    pkgsToCopy.Add(pkg2PasteCloned);
                }

                object resultNodeIdentifier = SFIc().agJs(nodeToPaste);

                // Package content is copied under the mapped ids before the cloned entries are
                // added to the store with GnOT, so the store receives ids whose content already
                // exists.
                if (pkgs.Count > 0) {
                    Client.MF3x().CopyPackagesFrom(Client.MF3x(), pkgs, oldIdToNewIdMap, oldIdToNewIdMap);
                    foreach (MzC.xzO pkgToCopy in pkgsToCopy) {
                        Client.bF35().GnOT(pkgToCopy);
                    }
                }

                IjQe(
                    parent,
                    index,
                    resultNodeIdentifier,
                    nodeToPaste
                );

                // If the inserted node has a view item, that item is passed to cTn.
                jVJ.OVo resultNode = IjQ5(nodeToPaste);
                if (resultNode != null)
                    cTn(resultNode);
            }
        }

        /// <summary>
        /// Recursively rebuilds fromNode and its children in this model. Each package gets a new
        /// Guid, recorded in packagesIdMap. Folders are recreated with their name. Returns null for
        /// any other identifier, and then its children are not copied either.
        /// </summary>
        private s9X.g9f CopyNode(fIG.OIq fromModel, s9X.g9f fromNode, s9X.g9f toNode, List<MzC.xzO> toPkgs, IDictionary<Guid, Guid> packagesIdMap)
        {
            fIG.OIq toModel = SFIc();
            object identifier = fromModel.agJs(fromNode);
            object newNodeIdentifier = null;
            if (identifier is Guid pkgId) {
                Client.MF3x().XghM(pkgId);
                // A package that is not yet in toPkgs is added as a new entry built from its id,
                // so the caller's clone loop also covers packages that were not in the clipboard.
                if (!FHt.jHD.b2eI<MzC.xzO>(toPkgs, pkgInfo => pkgInfo.PackageId == pkgId)) {
                    MzC.xzO toPkgInfo = new MzC.xzO(Client.bF35(), pkgId);
                    toPkgs.Add(toPkgInfo);
                }
                Guid newPkgId = Guid.NewGuid();
                packagesIdMap[pkgId] = newPkgId;
                newNodeIdentifier = newPkgId;
            }
            else if (identifier is m9H.C9U folder) {
                newNodeIdentifier = new m9H.C9U(fromNode.TngZ(), folder.Name);
            }
            if (newNodeIdentifier == null) {
                return null;
            }
            s9X.g9f retNode;
            // The root of the copy is a new node with a new id. Children are obtained from their
            // new parent through pguy.
            if (toNode != null) {
                retNode = toNode.pguy();
            }
            else {
                retNode = new s9X.g9f(fromNode.TngZ(), Guid.NewGuid());
            }

            toModel.LFif(retNode, newNodeIdentifier);
            // The identifier is bound to the node first, and then the node is attached to this
            // tree.
            retNode.ngu5(SFIc().Tree);

            foreach (s9X.g9f child in fromNode.Children) {
                CopyNode(fromModel, child, retNode, toPkgs, packagesIdMap);
            }

            return retNode;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected bool OjhZ()
        {
            return isDuplicating;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void SetDuplicating(bool value)
        {
            isDuplicating = value;
        }

        /// <summary>
        /// Same as Duplicate but includes the node's children, and without the exception wrapping.
        /// </summary>
        private void DuplicateBranch(object sender, System.EventArgs e)
        {
            Client.CommitOuterObject(true);
            DuplicateSelection(true);
        }

        /// <summary>
        /// Copies the single selected node, or its whole subtree when withChildren is true. The
        /// copy gets new package ids and a name derived from its siblings, and is inserted right
        /// after the original.
        /// </summary>
        private void DuplicateSelection(bool withChildren)
        {
            if (!TZi())
                return;
            s9X.g9f node = ((snF.Un1)GZF()).pjU0();
            if (node == null) {
                return;
            }

            Dictionary<Guid, Guid> packagesIdMap =
            new Dictionary<Guid, Guid>();
            List<MzC.xzO> pkgsToCopy =
            new List<MzC.xzO>();
            List<MzC.xzO> pkgInfosToCopy =
            new List<MzC.xzO>();

            fIG.OIq model = SFIc();
            // CloneNode records the root's package before recursing, so the first entry of
            // pkgsToCopy, and of the clones made from it, belongs to the root.
            s9X.g9f newNode = CloneNode(model, node, null, pkgsToCopy, packagesIdMap, withChildren);
            foreach (MzC.xzO pkg in pkgsToCopy) {
                MzC.xzO pkgInstance = (MzC.xzO)pkg.Copy(Client.bF35());
                pkgInstance.anrT(packagesIdMap);
                if (packagesIdMap.ContainsKey(pkgInstance.PackageId)) {
                    pkgInstance.PackageId = packagesIdMap[pkgInstance.PackageId];
                }
                pkgInfosToCopy.Add(pkgInstance);
            }

            object newIdentifier = model.agJs(newNode);

            // A folder copy takes a name computed by QqwV from the original name and the names of
            // the original's siblings. A package copy gets its name the same way, set on its
            // cloned entry.
            if (newIdentifier is m9H.C9U folder) {
                folder.Name = hOX.TOf.QqwV(
                    folder.Name,
                    FHt.jHD.Select<s9X.g9f, string>(node.ParentNode.Children, new kHp.VHP<s9X.g9f, string>(model.gFZ5)),
                    false,
                    true
                );
            }
            else {
                MzC.xzO pkg = FHt.jHD.First<MzC.xzO>(pkgInfosToCopy);
                pkg.inj7(hOX.TOf.QqwV(
                    pkg.jnjj(),
                    FHt.jHD.Select<s9X.g9f, string>(node.ParentNode.Children, new kHp.VHP<s9X.g9f, string>(model.gFZ5)),
                    false,
                    true
                ));
            }

            // Package content is copied under the new ids before the cloned entries are added to
            // the store, the same order PasteFromClipboard uses.
            if (pkgsToCopy.Count > 0) {
                Client.MF3x().CopyPackagesFrom(Client.MF3x(), pkgsToCopy, packagesIdMap, packagesIdMap);
                foreach (MzC.xzO pkgInstance in pkgInfosToCopy) {
                    Client.bF35().GnOT(pkgInstance);
                }
            }

            // The flag is cleared in finally so that an exception thrown by the insert can't leave
            // it set.
            SetDuplicating(true);
            try {
                IjQe(
                    node.ParentNode,
                    node.IndexInParent + 1,
                    newIdentifier,
                    newNode
                    );
            }
            finally {
                SetDuplicating(false);
            }
        }

        /// <summary>
        /// Same recursion as CopyNode, except that it binds identifiers through fromModel, adds
        /// every package it meets to toPkgs, and descends only when withChildren is true.
        /// </summary>
        private s9X.g9f CloneNode(fIG.OIq fromModel, s9X.g9f fromNode, s9X.g9f toNode, List<MzC.xzO> toPkgs, IDictionary<Guid, Guid> packagesIdMap, bool withChildren)
        {
            object identifier = fromModel.agJs(fromNode);
            object newNodeIdentifier = null;
            if (identifier is Guid pkgId) {
                Guid oldPkgId = pkgId;
                Guid newPkgId = Guid.NewGuid();
                packagesIdMap[oldPkgId] = newPkgId;
                toPkgs.Add(Client.bF35().UnOh(oldPkgId));
                newNodeIdentifier = newPkgId;
            }
            else if (identifier is m9H.C9U folder) {
                newNodeIdentifier = new m9H.C9U(fromNode.TngZ(), folder.Name);
            }
            if (newNodeIdentifier == null) {
                return null;
            }
            s9X.g9f retNode;
            if (toNode != null) {
                retNode = toNode.pguy();
            }
            else {
                retNode = new s9X.g9f(fromNode.TngZ(), Guid.NewGuid());
            }
            fromModel.LFif(retNode, newNodeIdentifier);
            retNode.ngu5(SFIc().Tree);

            if (withChildren) {
                foreach (s9X.g9f child in fromNode.Children) {
                    CloneNode(fromModel, child, retNode, toPkgs, packagesIdMap, true);
                }
            }

            return retNode;
        }

        /// <summary>
        /// The team commands below take the package ids of the selected nodes (BjQW) and pass them
        /// to the matching wZK.cZN call.
        /// </summary>
        private void Update(object sender, System.EventArgs e)
        {
            wZK.cZN.AO6v(
                Client,
                GetPackageIds(BjQW())
            );
        }

        private void CheckOut(object sender, System.EventArgs e)
        {
            wZK.cZN.FO6M(
                Client,
                GetPackageIds(BjQW())
            );
        }

        private void UndoCheckOut(object sender, System.EventArgs e)
        {
            wZK.cZN.oO6D(
                Client,
                GetPackageIds(BjQW())
            );
        }

        /// <summary>
        /// The two check-in handlers differ only in the last flag: false for the keep-lock variant,
        /// true for the release-lock variant.
        /// </summary>
        private void CheckInKeepLock(object sender, System.EventArgs e)
        {
            wZK.cZN.eO6T(
                Client,
                GetPackageIds(BjQW()),
                false
            );
        }

        private void CheckInReleaseLock(object sender, System.EventArgs e)
        {
            wZK.cZN.eO6T(
                Client,
                GetPackageIds(BjQW()),
                true
            );
        }

        /// <summary>
        /// The branch variants first widen the selection with WithDescendants, then run the same
        /// team calls.
        /// </summary>
        private void UpdateBranch(object sender, System.EventArgs e)
        {
            wZK.cZN.AO6v(
                Client,
                GetPackageIds(WithDescendants(BjQW()))
            );
        }

        private void CheckOutBranch(object sender, System.EventArgs e)
        {
            wZK.cZN.FO6M(
                Client,
                GetPackageIds(WithDescendants(BjQW()))
            );
        }

        private void UndoCheckOutBranch(object sender, System.EventArgs e)
        {
            wZK.cZN.oO6D(
                Client,
                GetPackageIds(WithDescendants(BjQW()))
            );
        }

        private void CheckInBranchKeepLock(object sender, System.EventArgs e)
        {
            wZK.cZN.eO6T(
                Client,
                GetPackageIds(WithDescendants(BjQW())),
                false
            );
        }

        private void CheckInBranchReleaseLock(object sender, System.EventArgs e)
        {
            wZK.cZN.eO6T(
                Client,
                GetPackageIds(WithDescendants(BjQW())),
                true
            );
        }

        /// <summary>
        /// Maps nodes to their identifiers, passes them with the folder type to Y2Eo, and yields
        /// the result through j2EX as Guids for the team calls.
        /// </summary>
        private IEnumerable<Guid> GetPackageIds(IEnumerable<s9X.g9f> nodes)
        {
            return FHt.jHD.j2EX<Guid>(FHt.jHD.Y2Eo<object>(FHt.jHD.Select<s9X.g9f, object>(nodes, new kHp.VHP<s9X.g9f, object>(SFIc().agJs)), typeof(m9H.C9U)));
        }

        /// <summary>
        /// Package id of the node in fZq, or Guid.Empty when that node is not a package node.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public Guid Xjhw()
        {
            inz.nnl raw = fZq() as inz.nnl;
            if (raw == null)
                return Guid.Empty;
            return raw.AFIF().PackageId;
        }

        /// <summary>
        /// Selects the tree node for id only if it is not already current, which avoids a redundant
        /// reselect.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void TjhM(Guid id)
        {
            if (Xjhw() != id) {
                TjQs(SFIc().TgJU(id));
            }
        }

        /// <summary>
        /// Builds a list holding each node followed by what RguZ returns for it. The branch
        /// commands act on this wider set.
        /// </summary>
        private IEnumerable<s9X.g9f> WithDescendants(IEnumerable<s9X.g9f> nodes)
        {
            BGc.IGt<s9X.g9f> retList = new BGc.IGt<s9X.g9f>();
            foreach (s9X.g9f node in nodes) {
                retList.Add(node);
                retList.Add(node.RguZ());
            }
            return retList;
        }

        /// <summary>
        /// Refreshes the team menu. All of it is hidden when Team.NqnW() is false. Otherwise
        /// everything is shown and disabled, and then enabled step by step from the status of the
        /// selected packages and their child packages.
        /// </summary>
        public virtual void oFI0()
        {
            if (!Client.MF3x().Team.NqnW()) {
                Kjhn().Visible = false;
                Ujhi().Visible = false;
                VjhE().Visible = false;
                EjhS().Visible = false;
                Fjhu().Visible = false;
                yjhs().Visible = false;
                Ljhm().Visible = false;
                hjhL().Visible = false;
                EjhK().Visible = false;
                gjhk().Visible = false;
                ijhJ().Visible = false;
                return;
            }

            Kjhn().Visible = true;
            Ujhi().Visible = true;
            VjhE().Visible = true;
            EjhS().Visible = true;
            Fjhu().Visible = true;
            ijhJ().Visible = true;
            yjhs().Visible = true;
            hjhL().Visible = true;
            EjhK().Visible = true;
            gjhk().Visible = true;
            Ljhm().Visible = true;

            // Every item starts disabled. EnableIf can only turn an item on, so one package that
            // allows an action is enough to enable it.
            Kjhn().acQb().fchP(false);
            VjhE().acQb().fchP(false);
            Ujhi().acQb().fchP(false);
            EjhS().acQb().fchP(false);
            Fjhu().acQb().fchP(false);
            gjhk().acQb().fchP(false);
            yjhs().acQb().fchP(false);
            hjhL().acQb().fchP(false);
            EjhK().acQb().fchP(false);
            Ljhm().acQb().fchP(false);

            foreach (s9X.g9f node in BjQW()) {
                object identifier = SFIc().agJs(node);
                // A node with no identifier ends the whole scan, not just this node, so later
                // nodes leave their items as they are.
                if (identifier == null)
                    return;

                // Folders have no team status, so only packages feed the item-level flags.
                if (!(identifier is m9H.C9U)) {
                    otd.Pt3 info = Client.MF3x().Team.pqqo((Guid)identifier);
                    EnableIf(Kjhn().acQb(), info.ogPO());
                    EnableIf(VjhE().acQb(), info.ggZC());
                    EnableIf(Fjhu().acQb(), info.sgZt());
                    EnableIf(Ujhi().acQb(), info.rgPr());
                    EnableIf(EjhS().acQb(), info.MgZB());
                }

                // Nodes whose tguf() count is zero or less have no children to scan for the branch
                // items.
                if (node.tguf() <= 0)
                    continue;

                IEnumerable<object> children = FHt.jHD.Select<s9X.g9f, object>(node.SguW(), new kHp.VHP<s9X.g9f, object>(GetIdentifier));
                // Null and folder identifiers are passed to n2EQ with this test, and each value it
                // yields is cast to a Guid package id.
                foreach (object childObj in FHt.jHD.n2EQ<object>(children, x => x == null || x is m9H.C9U)) {
                    Guid childPkgId = (Guid)childObj;
                    // A branch item is enabled if its item-level counterpart is already on or this
                    // child package allows the action.
                    EnableIf(gjhk().acQb(), Kjhn().acQb().echZ() || Client.MF3x().Team.pqqo(childPkgId).ogPO());
                    EnableIf(yjhs().acQb(), VjhE().acQb().echZ() || Client.MF3x().Team.pqqo(childPkgId).ggZC());
                    EnableIf(Ljhm().acQb(), Fjhu().acQb().echZ() || Client.MF3x().Team.pqqo(childPkgId).sgZt());
                    EnableIf(hjhL().acQb(), Ujhi().acQb().echZ() || Client.MF3x().Team.pqqo(childPkgId).rgPr());
                    EnableIf(EjhK().acQb(), EjhS().acQb().echZ() || Client.MF3x().Team.pqqo(childPkgId).MgZB());

                    // When all five branch items are on, checking more children can't change
                    // anything, so the loop ends early.
                    if (gjhk().acQb().echZ()
                        && yjhs().acQb().echZ()
                        && Ljhm().acQb().echZ()
                        && hjhL().acQb().echZ()
                        && EjhK().acQb().echZ())
                        break;
                }
            }
        }

        /// <summary>
        /// Ors the new flag into the current state. It never disables an enabled item.
        /// </summary>
        private static void EnableIf(DrkD.irkI item, bool enable)
        {
            item.fchP(item.echZ() | enable);
        }

        /// <summary>
        /// Opens the package behind a package node. Null nodes and nodes without a package are
        /// ignored.
        /// </summary>
        protected virtual void Open(inz.nnl ptn)
        {
            if (ptn == null || ptn.AFIF() == null) {
                return;
            }
            Client.uFYD(ptn.AFIF().PackageId, Guid.Empty, false);
        }

        /// <summary>
        /// Opens the node first, then lets the base class handle the same event.
        /// </summary>
        protected override void NFIL(jVJ.OVo node)
        {
            Open(node as inz.nnl);
            base.NFIL(node);
        }

        /// <summary>
        /// Passes a new Guid to xjQE.
        /// </summary>
        public override void bFNb()
        {
            xjQE(Guid.NewGuid());
        }

        /// <summary>
        /// Opens every id from sjQD. Returns true even when there were no ids to open.
        /// </summary>
        public override bool EditNode()
        {
            foreach (Guid id in FHt.jHD.c2ed<Guid>(sjQD())) {
                Client.uFYD(id, Guid.Empty, false);
            }
            return true;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool bjhH()
        {
            return handlesShortcuts;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void BjhV(bool value)
        {
            handlesShortcuts = value;
        }

        /// <summary>
        /// Handles keys only while shortcuts are on. Cut, copy and paste shortcuts are matched
        /// against the client's command shortcuts, and the base handler runs last.
        /// </summary>
        protected internal override void YFvo(P7V.y7K args)
        {
            if (!bjhH())
                return;

            switch (args.sqFb()) {
            case Quaratia.Constants.AxKeys.Back:
            case Quaratia.Constants.AxKeys.Delete:
                // Delete and Back count as handled only if VFdv() is false and qFNi() returns
                // true.
                args.CqFz(!VFdv() && qFNi());
                break;
            case Quaratia.Constants.AxKeys.Enter:
                // Enter opens the selected package, and focus returns to the tree afterwards.
                args.CqFz(OpenSelected());
                Focus();
                break;
            // This combined key value duplicates the selection the same way the Duplicate command
            // does, but without the exception wrapping.
            case Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control:
                Client.CommitOuterObject(true);
                DuplicateSelection(false);
                args.CqFz(true);
                break;
            }

            // Clipboard shortcuts are skipped while VFdv() is true or no Client is set. They run
            // in addition to the switch above, not in place of it.
            if (!VFdv() && Client != null) {
                if (args.sqFb() == Client.KF3R().Cut.Shortcut) {
                    CutSelection();
                    args.CqFz(true);
                }
                else if (args.sqFb() == Client.KF3R().Copy.Shortcut) {
                    CopySelection();
                    args.CqFz(true);
                }
                else if (args.sqFb() == Client.KF3R().Paste.Shortcut) {
                    PasteFromClipboard();
                    args.CqFz(true);
                }
            }

            base.YFvo(args);
        }

        /// <summary>
        /// Returns false when nothing is selected (Guid.Empty) or there is no Client. Otherwise it
        /// opens the package.
        /// </summary>
        private bool OpenSelected()
        {
            Guid selectedId = FjQH();
            if (selectedId == Guid.Empty || Client == null) {
                return false;
            }
            Client.uFYD(selectedId, Guid.Empty, false);
            return true;
        }

        /// <summary>
        /// Builds an ECW object for a package node, sized from the package model and filled with a
        /// rendering of it. Returns null for folders and for missing models. Any exception is
        /// logged and also gives null.
        /// </summary>
        protected override Qw3.kwG XFdm(jVJ.OVo node)
        {
            try {
                if (!(SFIc().agJs(((snF.Un1)node).pjU0()) is Guid pkgId))
                    return null;
                BrbP.Jrb4 model = K95.f9F.egRY(Client.MF3x(), pkgId);

                if (model == null) {
                    return null;
                }

                pCw.ECW address = new pCw.ECW();
                address.mYqX(false);
                address.VYqC(
                    model.Size
                );
                address.EYqm(true);
                address.HYqw(true);
                address.dYYG(
                    U75.t7F.fq96(
                        model,
                        "",
                        -1d,
                        true
                    )
                );

                return address;
            }
            catch (System.Exception e) {
                Rf4.Logger.ErrorException(e);
            }
            return null;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool gFri()
        {
            return optionEnabled;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override void mFrs(bool value)
        {
            optionEnabled = value;
        }

        /// <summary>
        /// Moves every event subscription from the old client to the new one.
        /// </summary>
        public override iej.eew Client {
            get {
                return base.Client;
            }
            set {
                // Unsubscribes from the old client before base.Client changes, because after the
                // change the old client can no longer be reached.
                if (Client != null) {
                    Client.MF3x().DocumentChanged -=
                        new System.EventHandler<C5a.j5B<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(rjhj);
                    Client.KF3R().SyncOuterObject.Info.qcoT(
                        new System.EventHandler(OnSyncInfoChanged)
                        );
                    Client.WF3c(
                        new System.EventHandler(OnActiveEditorChanged)
                        );
                    Client.MF3x().Team.Lqnb(
                        new System.EventHandler<dDZ.YDB>(Vjhq)
                        );
                }
                base.Client = value;
                // Setting null leaves the explorer with no subscriptions.
                if (Client == null) {
                    return;
                }
                Client.MF3x().DocumentChanged +=
                    new System.EventHandler<C5a.j5B<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(rjhj);
                Client.KF3R().SyncOuterObject.Info.ncof(
                    new System.EventHandler(OnSyncInfoChanged)
                );
                Client.pF31(
                    new System.EventHandler(OnActiveEditorChanged)
                );
                Client.MF3x().Team.qqnB(
                    new System.EventHandler<dDZ.YDB>(Vjhq)
                );
            }
        }

        /// <summary>
        /// After a document change, points the package store at the client's current store,
        /// rebuilds the tree, then calls the nFNd hook.
        /// </summary>
        public void rjhj(object sender, C5a.j5B<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
        {
            Jjhv(Client.bF35());
            RefreshTree();
            nFNd();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public CRD.DesignDocument Wjhp()
        {
            return packageStore;
        }

        /// <summary>
        /// Moves the ControlLibraryChanged handler from the old store to the new one. Passing null
        /// only detaches it.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void Jjhv(CRD.DesignDocument store)
        {
            if (Wjhp() != null) {
                Wjhp().ControlLibraryChanged -= new System.EventHandler(OnPackagesChanged);
            }
            packageStore = store;

            if (Wjhp() != null) {
                Wjhp().ControlLibraryChanged += new System.EventHandler(OnPackagesChanged);
            }
        }

        /// <summary>
        /// Releases the store subscription after the base class has disposed.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Jjhv(null);
        }

        private void OnPackagesChanged(object sender, System.EventArgs e)
        {
            RefreshTree();
        }

        /// <summary>
        /// Rebuilds only while the client has a package store.
        /// </summary>
        private void RefreshTree()
        {
            if (Client.bF35() != null) {
                dFIp(
                    CFIP()
                );
            }
        }

        /// <summary>
        /// Called after each document-change refresh. Does nothing here, for subclasses to
        /// override.
        /// </summary>
        protected virtual void nFNd()
        {
        }

        /// <summary>
        /// Follows the active editor only when it is not this explorer and LFYl() returns a value.
        /// </summary>
        private void OnActiveEditorChanged(object sender, System.EventArgs e)
        {
            if ((object)Client.LF3U() != this && Client.LFYl() != null) {
                SyncSelection();
            }
        }

        private void OnSyncInfoChanged(object sender, System.EventArgs e)
        {
            SyncSelection();
        }

        /// <summary>
        /// Marks and selects the tree item that matches the client's current object. The item is
        /// selected only if YTh contains it; otherwise the selection is cleared.
        /// </summary>
        private void SyncSelection()
        {
            if (Client == null || SFIc() == null) {
                return;
            }

            // Clears the mark on every item where HH4() is true and redraws it, so no stale mark
            // is left from an earlier sync.
            foreach (jVJ.OVo item in FHt.jHD.G2Em<jVJ.OVo>(GTK(), n => n.HH4())) {
                item.xHd(false);
                hfC(item, -1);
            }

            // Nothing to follow, so the selection is cleared.
            if (Client.sFYo() == null) {
                jZY(null);
                return;
            }

            Guid selectedNodeId = Guid.Empty;
            s9X.g9f selectedNode = SFIc().SgJm(Client.viB());
            if (selectedNode != null) {
                selectedNodeId = selectedNode.vngU();
            }

            // The Guid.Empty default won't match any item unless an item's GetId returns
            // Guid.Empty.
            jVJ.OVo match = FHt.jHD.i2e2<jVJ.OVo>(GTK(), tn => tn.GetId() == selectedNodeId);
            if (match != null) {
                match.xHd(true);
            }

            // For a Vnj.unw explorer, when LFYl is a ReferenceDiagramObject, the item is marked
            // but the selection is not changed.
            if (this is Vnj.unw && Client.LFYl() is Quaratia.DocumentModel.Objects.ReferenceDiagramObject) {
                return;
            }

            jZY(match == null || !FHt.jHD.D21i<jVJ.OVo>(YTh(), match) ? null : match);
            wfB();
        }

        /// <summary>
        /// Re-syncs the selection after the base has done its work.
        /// </summary>
        public override void dFdO()
        {
            base.dFdO();
            SyncSelection();
        }

        /// <summary>
        /// Team status handler. Package nodes whose ids the event reports are refreshed, and those
        /// also in YTh with a ufq result are redrawn.
        /// </summary>
        protected void Vjhq(object sender, dDZ.YDB args)
        {
            foreach (inz.nnl n in FHt.jHD.G2Em<inz.nnl>(FHt.jHD.S2Eh<inz.nnl>(GTK()), node => args.cghk(node.AFIF().PackageId))) {
                n.pjLs();
                if (!FHt.jHD.D21i<jVJ.OVo>(YTh(), n))
                    continue;
                if (ufq(n) != null)
                    hfC(n, -1);
            }
        }

        /// <summary>
        /// Identifier lookup as a method group, so it can be passed to Select in oFI0.
        /// </summary>
        private object GetIdentifier(s9X.g9f node)
        {
            return SFIc().agJs(node);
        }
    }
}
