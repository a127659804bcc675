/*
 * Base for panes that report a grid size and a rectangle with a dock style. xLWF returns the flag
 * that GLWs sets, and ALWi returns the pane itself.
 */
using System;

namespace LayoutPanes
{
    public abstract class LayoutPane : XOFN.YOFg, zeL.Neq
    {
        private bool isFixed;
        public abstract iU02.GridSize GridSize { get; }
        public abstract System.ValueTuple<global::Geometry.Rect, Quaratia.Platform.DockStyle> BLWL();

        public virtual bool xLWF() => isFixed;

        public virtual void GLWs(bool value)
        {
            isFixed = value;
        }

        public XOFN.YOFg ALWi() => this;
    }
}
