/*
 * ColorPalette is a palette built from a list of fills supplied by the caller, and
 * ContextMenuColorPalette adds a right-click menu to it. A right click records the clicked cell in
 * _contextItem and shows FillContextMenu. OnFillCommand later raises FillCommand with that cell's
 * fill and clears the record. Other buttons go to the base click handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.Platform
{
    public partial class AxColorPalette
    {
        public class ColorPalette : AxColorPalette
        {
            public ColorPalette(rbg.abS backgroundFill, System.Collections.Generic.IEnumerable<GrVi.drVX> fills, int columns, int rows = 0, bool axClientFix = false, bool drawChecker = true) : base(backgroundFill, drawChecker)
            {
                // All layout fields are set before _calculateInitialRects, which reads them.
                // Columns is clamped to at least 1, and rows 0 lets the row count follow the fill
                // count.
                _allowDragDrop = true;
                _fills = fills.ToList();
                _axClientFix = axClientFix;
                _rows = rows;
                _columns = System.Math.Max(1, columns);
                _calculateInitialRects();
            }
        }

        public partial class ContextMenuColorPalette : ColorPalette
        {
            private readonly doC.coO _contextMenuHost;
            private Vrk8.mrka _contextMenu;
            private ColorPaletteItem _contextItem;
            private readonly WeakEvents.WeakEvent<C5a.j5B<GrVi.drVX>> _fillCommandBacking;

            private Vrk8.mrka FillContextMenu
            {
                get { return _contextMenu; }
                set { _contextMenu = value; }
            }

            public System.Collections.Generic.IEnumerable<GrVi.drVX> Fills
            {
                set
                {
                    // The sequence is copied into a list and the cells are rebuilt from it, so
                    // indexes restart from the new order.
                    _fills = value.ToList();
                    _calculateInitialRects();
                }
            }

            protected override void IFEa(EventArgs e)
            {
                // When xYQN() returns null, the remembered right-clicked cell is dropped before
                // the base handling runs.
                if (xYQN() == null)
                    _contextItem = null;
                base.IFEa(e);
            }

            public event EventHandler<C5a.j5B<GrVi.drVX>> FillCommand
            {
                add { _fillCommandBacking.Add(value, true); }
                remove { _fillCommandBacking.Remove(value); }
            }

            private void OnFillCommand(object sender, EventArgs e)
            {
                if (_contextItem == null) return;

                GrVi.drVX fill = _contextItem.Fill;
                // The cell is cleared before raising, so a second command without a new right
                // click does nothing.
                _contextItem = null;
                _fillCommandBacking.Raise(this, new C5a.j5B<GrVi.drVX>(fill));
            }

            protected override void OnItemMouseClick(object sender, P57.H55 e)
            {
                if (e.hqFc() != Quaratia.Platform.AxMouseButtons.Right)
                {
                    base.OnItemMouseClick(sender, e);
                    return;
                }

                _contextItem = (ColorPaletteItem)sender;
                // The menu position is the event's xqFg() passed through HYUR on the clicked cell.
                _contextMenuHost.ShowContextMenu(FillContextMenu, _contextItem.HYUR(e.xqFg()));
            }
        }
    }
}
