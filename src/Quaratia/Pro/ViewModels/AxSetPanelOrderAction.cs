/*
 * Exposes a panel-order action's single BringToFront flag as a bindable property, reading and
 * writing it on the action at Path.
 */
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform.DocumentModel;
using Quaratia.Pro;
using System;

namespace Quaratia.Pro.ViewModels
{
    public class AxSetPanelOrderAction : ActionViewModel<IxSetPanelOrderAction>
    {
        /// <summary>
        /// BringToFront
        /// </summary>
        public bool BringToFront
        {
            get { return Action.GetBringToFront(Path); }
            set { Action.SetBringToFront(Path, value); }
        }
    }
}
