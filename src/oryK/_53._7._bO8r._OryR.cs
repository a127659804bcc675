/*
 * Hosts a Pryx toolbar inside an application toolbar slot and keeps it in step with the client.
 * TL0Z builds the toolbar, adds it to a one-row, one-column grid, and subscribes handlers to
 * client selection changes and to three commands. Selection changes refill the toolbar's diagram
 * object list, and right-clicks open a context menu. A toggle command shows or hides this panel
 * and saves that choice in ClientSettings.
 */
using System;
using System.Collections.Generic;
using Aj4;
using Quaratia.Client;
using Quaratia.Platform;
using cryr;
using DrNV;
using eI6b;
using eVaz;
using iU02;
using CheckCommands;
using wrbF;

namespace oryK
{
    
    public class Eryu : VrNc
    {
        #region Fields and properties

        /// <summary>
        /// Stays null until TL0Z runs, so handlers subscribed there can use it without null checks.
        /// </summary>
        private Pryx propertiesToolbar;

        #endregion

        #region VrNc

        public override ToolBoxContext wL0e => ToolBoxContext.AppToolbar;

        public override string UL00 => "FindPropertiesText";

        public override int jL0W => 400;

        public override string pLSg => AIVB.sIVi.UIVh("CtlMainMenu.ViewProperties");

        public override Quaratia.UI.Controls.ControlHost NLee => Host;

        public override void FL0X()
        {
            // Both calls pass 31, so the fixed height is applied twice.
            this.EO9n(31d);
            this.Height = 31d;
        }

        public override void TL0Z()
        {
            // Creates the toolbar before any event subscription below, because every handler
            // dereferences it.
            this.propertiesToolbar = new Pryx(Client);
            this.propertiesToolbar.DLlo("propertiesToolbar");
            this.bUWD(new List<iU02.GridSize> { iU02.GridSize.VUWy });
            this.iUWR(new List<iU02.GridSize> { iU02.GridSize.PUWI });
            this.vOFS(this.propertiesToolbar, true);
            Client.aLnI(new EventHandler(this.OnClientSelectionChanged));
            Client.qLnu().SyncOuterObject.Info.OnFire += new EventHandler(this.OnSyncOuterObject);
            Client.qLnu().FocusLocAndSizeEditor.Info.OnFire += new EventHandler(this.OnFocusLocAndSizeEditor);
            Client.qLnu().BM0U().Info.OnFire += new EventHandler(this.OnShowPropToolbarChanged);
            // Seeds the toggle command from the saved setting that OnShowPropToolbarChanged
            // writes.
            Client.qLnu().BM0U().Info.Value = ClientSettings.ShowPropToolbar;
            this.aOT9(new EventHandler<q1JU.P1J1>(this.wrNq));
        }

        protected override void GL0S(b14t.c14w e)
        {
            // Only the right button opens the menu, at the point mapped by uOFt; every press still
            // reaches the base handler.
            if (e.r14Q() == AxMouseButtons.Right)
            {
                Client.ShowContextMenu(Client.zHb().gFE.NmJ, this.propertiesToolbar.uOFt(e.g14h()));
                e.U14n(true);
            }

            base.GL0S(e);
        }

        protected override void OnResize(m12L.X12q e)
        {
            // Null-conditional because a resize can arrive before TL0Z creates the toolbar.
            this.propertiesToolbar?.eryV();
            base.OnResize(e);
        }

        #endregion

        #region Event Handlers

        private void OnClientSelectionChanged(object sender, EventArgs args)
        {
            mj5 project;

            project = Client.OLnh() as mj5;

            // Without an mj5 project, the list is replaced with an empty list rather than null.
            this.propertiesToolbar.hryZ.DiagramObjects = project == null ? new List<FI6j>() : mVap.lVD1<FI6j>(project.Editor.rcAT(false));
        }

        private void OnSyncOuterObject(object sender, EventArgs args)
        {
            ((srbL)(object)this.propertiesToolbar.hryZ.jrbO).erbj(Client.DLeb());
        }

        private void OnFocusLocAndSizeEditor(object sender, EventArgs args)
        {
            this.propertiesToolbar.hryZ.Focus();
        }

        private void OnShowPropToolbarChanged(object sender, EventArgs args)
        {
            // Assumes the sender is a CheckCommand holding a bool; any other sender makes the
            // casts throw.
            bool visible = (bool)((CheckCommand)sender).Value;
            this.Visible = visible;
            ClientSettings.ShowPropToolbar = visible;
        }

        #endregion
        public Eryu()
        {
            
        }
    }
}
