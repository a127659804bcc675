/*
 * Event data that pairs a toolbox section view model with a ToolBoxLayoutState, both fixed at
 * construction and read back through Model and State.
 */
using Quaratia.Component;
using Quaratia.Platform;
using Quaratia.UI.QuaratiaWindows;
using Quaratia.UI.Dialogs;
using Quaratia.UI.Framework;
using Quaratia.UI.Panels;
using System;
using System.Windows.Forms;
using Quaratia.Framework;
using Quaratia.Client;
using Quaratia.Context;
using System.Resources;
using System.Net.Http;
using System.Net.Http.Headers;
using MelsaVan.Properties;
using System.Text.Json;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Diagram.ValueConverters;
using Quaratia.Platform.DocumentManager.ObjectPersistanceContext;

namespace Quaratia.UI.Controls
{
    public class ToolboxLayoutStateEventArgs : EventArgs
    {
        private readonly ToolboxSectionViewModel _Section;
        private readonly Quaratia.Platform.ToolBoxLayoutState _State;

        /// <summary>
        /// The parameter named state is the section view model returned by Model; layoutState is
        /// the value returned by the State property.
        /// </summary>
        public ToolboxLayoutStateEventArgs(ToolboxSectionViewModel state, Quaratia.Platform.ToolBoxLayoutState layoutState)
        {
            _Section = state;
            _State = layoutState;
        }

        /// <summary>
        /// Returns the same instance passed to the constructor.
        /// </summary>
        public ToolboxSectionViewModel Model()
        {
            return _Section;
        }

        public Quaratia.Platform.ToolBoxLayoutState State
        {
            get { return _State; }
        }
    }
}
