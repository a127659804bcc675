/*
 * Builds a menu for the client's menu bar, titled by P1p, once the class is attached to a client.
 * OnClientAttached subscribes to two client events and then calls BuildMenu. BuildMenu fills the
 * menu with a view-options submenu, a pane submenu, a reset-view item, a shortcut item bound to
 * o1L, a masks submenu and three display toggles. BuildMenu ends by calling R1Y, which adds one
 * pane-submenu entry per client pane. Reset-view clicks reach OnResetView.
 */
using System;
using System.Collections.Generic;

namespace MHH
{
    public class dHd : Layout.ClientBoundBase
    {
        /// <summary>
        /// Read once in the static constructor through hVv.VV2.DT1g and used as the menu's title in
        /// BuildMenu.
        /// </summary>
        public static readonly string P1p;
        private readonly Dictionary<AXq.IX7, mxTP.VxTl> _itemsByPane;
        private mxTP.VxTl _viewOptionsItem;
        /// <summary>
        /// Stays null until BuildMenu runs, so R1Y, which appends to it, must not be called before
        /// the client is attached.
        /// </summary>
        private SxTg.ExTU _paneMenu;
        /// <summary>
        /// Created in the constructor with a flag set of keys; the shortcut item in BuildMenu is
        /// bound to it.
        /// </summary>
        public readonly jxTc.fxTB o1L;

        static dHd()
        {
            VxDz.txDm.oWct5B();
            P1p = hVv.VV2.DT1g(wxDc.FxDB.bJku(20868));
        }

        public dHd()
        {
            VxDz.txDm.oWct5B();
            _itemsByPane = new Dictionary<AXq.IX7, mxTP.VxTl>();
            // The AxKeys values are flags OR-ed into one combined value that is passed to vxT9.
            o1L = new jxTc.fxTB(wxDc.FxDB.bJku(20832), new ixT2.vxT9(false, Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt), null, null, null, null);
        }

        /// <summary>
        /// Builds the View menu and adds it to the menu bar; it runs once, from OnClientAttached.
        /// </summary>
        private void BuildMenu()
        {
            _viewOptionsItem = new mxTP.VxTl(null, hVv.VV2.DT1g(wxDc.FxDB.bJku(20078)), null);
            _viewOptionsItem.aWoN(new mxTP.VxTl[3]
            {
                new mxTP.VxTl(Client.DCA6().oWFm(), hVv.VV2.DT1g(wxDc.FxDB.bJku(20100)), null),
                new mxTP.VxTl(Client.DCA6().FWF4(), hVv.VV2.DT1g(wxDc.FxDB.bJku(20130)), null),
                new mxTP.VxTl(Client.DCA6().pWFJ(), hVv.VV2.DT1g(wxDc.FxDB.bJku(20186)), null)
            });

            // Attaches OnResetView to the ResetView command, which the reset item created next is
            // bound to.
            Client.DCA6().ResetView.Info.uW9Q(OnResetView);

            var resetViewItem = new mxTP.VxTl(Client.DCA6().ResetView, hVv.VV2.DT1g(wxDc.FxDB.bJku(20218)), null);

            _paneMenu = new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(20244)), 0);
            _paneMenu.aWoN(new mxTP.VxTl[3]
            {
                new mxTP.VxTl(Client.DCA6().ToggleLeftToolboxes, hVv.VV2.DT1g(wxDc.FxDB.bJku(20260)), null),
                new mxTP.VxTl(Client.DCA6().ToggleRightToolboxes, hVv.VV2.DT1g(wxDc.FxDB.bJku(20300)), null),
                mxTP.VxTl.PW8R
            });

            oxTW.exTD menuBar = JCQv();
            SxTg.ExTU menu = new SxTg.ExTU(P1p, 3);
            // The ten slots are filled by index, and this index order is the order in which aWoN
            // receives the entries.
            mxTP.VxTl[] obj = new mxTP.VxTl[10];
            obj[0] = _viewOptionsItem;
            obj[1] = _paneMenu;
            obj[2] = resetViewItem;
            mxTP.VxTl shortcutItem = new mxTP.VxTl(o1L, hVv.VV2.DT1g(wxDc.FxDB.bJku(20342)), null);
            // Visibility depends only on SitePageFileLookup.NCnL() at the time the menu is built.
            shortcutItem.Visible = AppRuntime.AppHost.SitePageFileLookup.NCnL();
            shortcutItem.HWoI(false);
            obj[3] = shortcutItem;
            obj[4] = mxTP.VxTl.PW8R;
            obj[5] = Client.DCA6().UW5N();
            SxTg.ExTU masksMenu = new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(20366)), 0);
            masksMenu.aWoN(new mxTP.VxTl[6]
            {
                new mxTP.VxTl(uxCs.jxTz.MaskHiddenObjects, hVv.VV2.DT1g(wxDc.FxDB.bJku(20382)), null),
                new mxTP.VxTl(uxCs.jxTz.MaskMasters, hVv.VV2.DT1g(wxDc.FxDB.bJku(20426)), null),
                new mxTP.VxTl(uxCs.jxTz.MaskDynamicPanels, hVv.VV2.DT1g(wxDc.FxDB.bJku(20456)), null),
                new mxTP.VxTl(uxCs.jxTz.MaskRepeaters, hVv.VV2.DT1g(wxDc.FxDB.bJku(20500)), null),
                new mxTP.VxTl(uxCs.jxTz.MaskHyperlinks, hVv.VV2.DT1g(wxDc.FxDB.bJku(20534)), null),
                new mxTP.VxTl(uxCs.jxTz.MaskImageMaps, hVv.VV2.DT1g(wxDc.FxDB.bJku(20570)), null)
            });
            obj[6] = masksMenu;
            // The footnotes entry always uses the ShowFootnotes command; only its label text
            // changes with AllowAnnotations in the active configuration.
            string footnotesText = Quaratia.Platform.Configuration.Configurations.Active.AllowAnnotations
                ? hVv.VV2.DT1g(wxDc.FxDB.bJku(20658))
                : hVv.VV2.DT1g(wxDc.FxDB.bJku(20604));
            obj[7] = new mxTP.VxTl(uxCs.jxTz.ShowFootnotes, footnotesText, null);
            obj[8] = new mxTP.VxTl(uxCs.jxTz.ShowLocSizeTooltip, hVv.VV2.DT1g(wxDc.FxDB.bJku(20730)), null);
            obj[9] = new mxTP.VxTl(uxCs.jxTz.ShowBackgroundStyles, hVv.VV2.DT1g(wxDc.FxDB.bJku(20796)), null);
            menu.aWoN(obj);
            menuBar.AW7G(menu);

            // Runs last because it appends to _paneMenu, placing the pane entries after the two
            // toolbox toggles and PW8R.
            R1Y();
        }

        /// <summary>
        /// Casting Client to hdw.Xdn throws InvalidCastException if the client is any other type.
        /// </summary>
        private void OnResetView(object sender, EventArgs e)
        {
            ((hdw.Xdn)Client).fxV().PCv0();
        }

        protected override void OnClientAttached(EventArgs e)
        {
            // Both subscriptions are made before the menu is built and before the base class
            // handles the attach.
            Client.hCAt().ItemAdded += OnContextChanged;
            Client.PCAU().X09V(OnDocumentChanged);
            BuildMenu();
            base.OnClientAttached(e);
        }

        private void OnDocumentChanged(object sender, S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
        {
        }

        private void OnContextChanged(object sender, global::Events.IndexedValueEventArgs<AXa.EXu> e)
        {
        }

        /// <summary>
        /// Walks Client.aCAn() and appends to _paneMenu one item per accepted pane, labelled with
        /// pane.DCDL() and bound to a new command built from pane.kCPG() and the pane's Kzc.
        /// </summary>
        public void R1Y()
        {
            foreach (AXq.IX7 pane in Client.aCAn())
            {
                Quaratia.Platform.ToolBoxContext context = pane.FCMQ();
                // Panes whose context passes fviy are skipped and get no entry.
                if (G2e.a2K.fviy(context))
                {
                    continue;
                }

                if (!G2e.a2K.aviw(context) && !G2e.a2K.xviM(context) && !G2e.a2K.kvih(context))
                {
                    return;
                }

                // The cast to v7S.s7M throws InvalidCastException for a pane of any other type.
                var item = new mxTP.VxTl(new jxTc.fxTB(pane.kCPG(), ((v7S.s7M)pane).Kzc, null, null, null, null), pane.DCDL(), null);
                _paneMenu.mWoP(item);
            }
        }

        private bool IsPaneIncluded(AXq.IX7 pane)
        {
            return true;
        }
    }
}
