/*
 * Abstract base for team panels that carries a weak ReadyChanged event, raised by subclasses
 * through OnReadyChanged, and a panel-data hook that ignores data unless overridden.
 */
using System;
using System.Collections.Generic;
using S2p;

namespace MelsaVan
{
    public abstract class TeamPanelBase : VnM.jni
    {
        private readonly lIy9.WeakEvent<ValueEventArgs<bool>> m_ReadyChanged;

        protected TeamPanelBase()
            : base(true, 0d, true, (IEnumerable<GnV.JnP>)null)
        {
            ThreadGuard.EnsureMainThread();
            m_ReadyChanged = new lIy9.WeakEvent<ValueEventArgs<bool>>();
        }

        protected void OnReadyChanged(bool ready)
        {
            // Each call raises the event with this panel as sender, even when the value has not
            // changed since the last call.
            m_ReadyChanged.Invoke(this, new ValueEventArgs<bool>(ready));
        }

        public event EventHandler<ValueEventArgs<bool>> ReadyChanged
        {
            add
            {
                m_ReadyChanged.Add(value, true);
            }
            remove
            {
                m_ReadyChanged.Remove(value);
            }
        }

        protected internal virtual void OnPanelData(object sender, fQd.wQx.Pee e)
        {
        }
    }
}
