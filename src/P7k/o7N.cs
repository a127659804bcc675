/*
 * Hosts a property bar inside an application toolbar and keeps it in step with the client. KCMP
 * builds the bar, sets its grid tracks, adds it as a control and subscribes handlers to client
 * events: selection changes refresh the bar's diagram objects, and other signals sync the outer
 * object, focus the editor or toggle visibility. The visibility setting is read from and written
 * back to pdN.Yd3.ShowPropToolbar. Right clicks open the client's context menu, and resizes are
 * passed on to the bar.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using YJv;

namespace P7k
{
    public partial class o7N : v7S.s7M
    {
        /// <summary>
        /// Stays null until KCMP runs, which is why OnResize checks it first.
        /// </summary>
        private n73.P7V propertyBar;

        public o7N()
        {
            VxDz.txDm.oWct5B();
        }

        public override ToolBoxContext FCMQ()
        {
            return ToolBoxContext.AppToolbar;
        }

        public override string UCMM()
        {
            return wxDc.FxDB.bJku(37372);
        }

        public override int XCM2()
        {
            return 400;
        }

        public override string kCPG()
        {
            return hVv.VV2.DT1g(wxDc.FxDB.bJku(37426));
        }

        public override tn0.Vnt GetCache()
        {
            return this.Host;
        }

        public override void uCMR() //打开工具条时调整一次高度，防止将高度覆盖
        {
            this.MinimumHeight = 31;
            this.Height = 31;
        }

        public override void KCMP()
        {
            this.propertyBar = new n73.P7V(this.Client);
            this.propertyBar.tCsB(wxDc.FxDB.bJku(30776));

            var list = new List<global::MelsaVan.Models.Grid.GridTrackSize> { global::MelsaVan.Models.Grid.GridTrackSize.Fit };
            this.nshJ(list);
            var list1 = new List<global::MelsaVan.Models.Grid.GridTrackSize> { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion };
            this.Oshq(list1);

            this.AddControl(this.propertyBar, true);

            Client.gCvO(new EventHandler(UpdateDiagramObjects));
            Client.DCA6().SyncOuterObject.Info.uW9Q(new EventHandler(OnSyncOuterObject));
            Client.DCA6().FocusLocAndSizeEditor.Info.uW9Q(new EventHandler(OnFocusLocAndSizeEditor));
            Client.DCA6().pWFJ().Info.uW9Q(new EventHandler(OnShowPropToolbarChanged));
            // Assigned after the subscription above, so any change notification from this
            // assignment already reaches OnShowPropToolbarChanged.
            Client.DCA6().pWFJ().Info.Value = pdN.Yd3.ShowPropToolbar;

            this.MouseDown += new EventHandler<QvZ.Sv4>(Lz3);
        }

        protected override void UCMD(C20.a2t a)
        {
            // Right clicks open the client's context menu at the pointer, converted to screen
            // coordinates through the property bar; the base handler still runs afterwards.
            if (a.lvgI() == AxMouseButtons.Right)
            {
                this.Client.ShowContextMenu(this.Client.fxV().d4j.contextMenu, this.propertyBar.PointToScreen(a.yvgG()));
                a.BvgC(true);
            }
            base.UCMD(a);
        }

        private void UpdateDiagramObjects(object a, EventArgs b)
        {
            iHx.QHs qHs = this.Client.nCA0() as iHx.QHs;
            // When the current item is not a QHs, or is null, the bar gets an empty list instead
            // of keeping the previous selection.
            this.propertyBar.FtMo.DiagramObjects = qHs == null
                ? new List<YJv.oJ2>()
                : Wgh.zgc.ITqD<YJv.oJ2>(qHs.Editor.GetSelectedObjects(false));
        }

        private void OnSyncOuterObject(object a, EventArgs b)
        {
            ((yqg.mqU)this.propertyBar.FtMo.Yt49).pt4c(this.Client.NCQo());
        }

        private void OnFocusLocAndSizeEditor(object a, EventArgs b)
        {
            this.propertyBar.FtMo.Focus();
        }

        private void OnShowPropToolbarChanged(object a, EventArgs b)
        {
            // The sender's Value must be a bool, or this cast throws; the result both sets
            // visibility and is stored back so it can be restored next time.
            bool showPropToolbar = (bool)((ixT2.vxT9)a).Value;
            this.Visible = showPropToolbar;
            pdN.Yd3.ShowPropToolbar = showPropToolbar;
        }

        protected override void OnResize(Uvp.DvW a)
        {
            n73.P7V p7V = this.propertyBar;
            if (p7V != null)
            {
                p7V.VtMw();
            }
            base.OnResize(a);
        }
    }
}
