/*
 * Carries a fixed list of panel states to event handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PanelState = global::Quaratia.Diagram.Interface.PanelState;

namespace Quaratia.DocumentModel.Objects
{
    public class PanelStatesEventArgs : EventArgs
    {
        private readonly IEnumerable<PanelState> panelStates;

        public PanelStatesEventArgs(IEnumerable<PanelState> panelStates)
        {
            // ToList copies the sequence when the event is built, so later changes to the source
            // are not seen; a null argument throws ArgumentNullException.
            this.panelStates = panelStates.ToList();
        }

        public IEnumerable<PanelState> PanelStates {
            get {
                return this.panelStates;
            }
        }
    }
}
