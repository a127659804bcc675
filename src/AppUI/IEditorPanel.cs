/*
 * Declares a disposable editor panel implementing XUkp.FUk2. It offers changed and committed
 * notifications, a DateTime timestamp with getter and setter, and a content size.
 */
using System;

namespace AppUI
{
    public interface IEditorPanel : XUkp.FUk2, IDisposable
    {
        /// <summary>
        /// Handlers are attached and detached through explicit Add/Remove methods rather than event
        /// syntax. Both notifications use v142.Q14J arguments.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] void AddChangedHandler(EventHandler<v142.Q14J> handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveChangedHandler(EventHandler<v142.Q14J> handler);
        [System.Runtime.CompilerServices.SpecialName] void AddCommittedHandler(EventHandler<v142.Q14J> handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveCommittedHandler(EventHandler<v142.Q14J> handler);
        [System.Runtime.CompilerServices.SpecialName] DateTime GetTimestamp();
        [System.Runtime.CompilerServices.SpecialName] void SetTimestamp(DateTime value);
        global::Geometry.Size2D GetContentSize();
    }
}
