using System;
using MessagePanel = global::Quaratia.Platform.UI.Controls.DialogContent;

namespace MelsaVan
{
    /// <summary>
    /// A message panel that holds an exception.
    /// </summary>
    public class TeamErrorPanel : MessagePanel
    {
        private readonly Exception m_Error;
    }
}
