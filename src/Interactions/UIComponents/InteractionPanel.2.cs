using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using IxStyleState = Quaratia.Platform.ObjectPersistanceContext.IxStyleState;

namespace Interactions.UIComponents
{
    // Out of build: this constructor chains to InteractionPanel(hdw.Xdn, bool, uTC.ETT, bool), which
    // sets the readonly parts (client, tree, stacks, header, title, events area) and is lost here
    // as in build B's twin (znZ.VnB); it stays out until that overload is rebuilt.
    public partial class InteractionPanel
    {
        /// <summary>
        /// This constructor chains to another overload with a null tree argument; the
        /// InteractionTree property is used below, so that overload must leave _interactionTree
        /// set.
        /// </summary>
        public InteractionPanel(hdw.Xdn client, bool flag, bool showSuggestions, bool secondFlag) : this(client, flag, (uTC.ETT)null, secondFlag)
        {
            // Keeps ReadOnly in step with the client: whenever the sync object changes,
            // SyncInteractionPanel recomputes it from Client.NCQo().
            Client.DCA6().SyncOuterObject.Info.uW9Q(new EventHandler(SyncInteractionPanel));
            InteractionTree.Gt7R(new EventHandler<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>>(HandleTreeSelectionChanged));
            InteractionTree.aVG(new EventHandler(HandleTreeContentChanged));
            _showSuggestions = showSuggestions;

            // The insert-link handler is subscribed only when suggestions are shown, since
            // _suggestionsList is built only in that case and HandleInsertLinkChanged uses it.
            if (_showSuggestions)
            {
                Client.DCA6().InsertLink.oWdD(new EventHandler(HandleInsertLinkChanged));
            }

            // Must run before the EventsStack.AddControl call below, which adds _newInteractionPanel to the events
            // stack.
            BuildNewInteractionPanel();
            EventsStack.AddControl(_newInteractionPanel, true);
            // A fixed 50-unit spacer at the end of the content stack.
            var spacer = new GnV.JnP();
            spacer.MinimumHeight = 50d;
            ContentStack.AddControl(spacer, true);
        }
    }
}

