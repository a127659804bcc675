using System;

namespace BIpd
{
    /// <summary>
    /// An element that owns an interaction map (build C's twin is uJ0.ILifeCycleItem, build B's
    /// IIxHost): it hands out its map and raises a change event to subscribed handlers.
    /// </summary>
    public interface yIpt
    {
        void AL6q(EventHandler handler);
        void FL6L(EventHandler handler);
        TycJ.pyc8 QL6A();
        void yL6U();
        void cL6O();
        string TypeName { get; }
        cOam.GOad dLRx();
    }
}
