/*
 * A message panel type that holds an exception in a read-only field.
 */
using System;
using MessagePanel = global::H4h.k4c;

namespace MelsaVan
{
    public class TeamErrorPanel : MessagePanel
    {
        private readonly Exception m_Error;
    }
}
