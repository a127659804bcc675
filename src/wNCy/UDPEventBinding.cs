/*
 * Ties a client manager to a preview screenshot. Each preview map change becomes the manager's
 * document, presenter-mode start clears that document, and each event routed to
 * ClientManager_UDPEventFired has its value committed.
 */
namespace wNCy
{
    using System;
    using System.Collections.Generic;
    using Quaratia.DocumentModel.Objects;
    using CNUY;
    using Dg9N;
    using O155;
    using R1w1;
    using V15o;

    public class UDPEventBinding : lNUB
    {
        public Dg9g ClientManager;
        public Screenshot PreviewScreenshot;
        public Dictionary<Guid, Guid> SourceToPreviewEventMap;

        private void UDPEventBinding_PresenterModeStarting(object sender, J15P e)
        {
            // A null Document stays in place until the next PreviewMapChanged assigns the map
            // again.
            this.ClientManager.Document = null;
        }

        private void PreviewScreenshot_PreviewMapChanged(object sender, EventArgs e)
        {
            this.ClientManager.Document = PreviewScreenshot.PreviewMap;
        }

        private void ClientManager_UDPEventFired(object sender, N15m<D1wy> e)
        {
            e.Value.Commit();
        }

        #region Boilerplate

        /// <summary>
        /// The handlers are removed before base.Dispose runs.
        /// </summary>
        public override void Dispose()
        {
            ClientManager.EditPerforming -= new EventHandler<N15m<D1wy>>(this.ClientManager_UDPEventFired);
            PreviewScreenshot.PreviewMapChanged -= this.PreviewScreenshot_PreviewMapChanged;
            base.Dispose();
        }

        #endregion
    }
}
