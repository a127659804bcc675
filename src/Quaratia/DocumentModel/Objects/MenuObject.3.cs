using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Controls;
using Quaratia.Platform;
using Quaratia.Utilities;
using Quaratia.Constants;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The menu's bounds and its item selection on build C's model: the submenu rects join
    /// oJ2's EnclosingRectsInternal (the old base's GetNodesInternal), and the menu-item
    /// dependencies take and give oJ2s. The members that wait on pieces build C's model lacks are
    /// in MenuObject.4.cs.
    /// </summary>
    public partial class MenuObject
    {
        protected override IEnumerable<nxqb.IPointQuad> EnclosingRectsInternal(bool shadow, bool border, bool footnote, bool hidden, bool @fixed)
        {
            foreach (var node in base.EnclosingRectsInternal(shadow, border, footnote, hidden, @fixed))
            {
                yield return node;
            }
            // Submenus are drawn as separate children, so their nodes are added here only for
            // shadow or hidden queries, and only for visible submenus.
            if (shadow | hidden)
            {
                foreach (MenuObject menu in this.SubMenuObjects.Where(m => m.Visible))
                {
                    foreach (var node in menu.GetEnclosingRects(shadow, border, footnote, hidden, @fixed))
                    {
                        yield return node;
                    }
                }
            }
        }

        public static IEnumerable<YJv.oJ2> MenuDependencies(IEnumerable<YJv.oJ2> selection)
        {
            return Wgh.zgc.ATqM(selection.OfType<TableCell>(), cell => cell.ParentMenu.Items, false);
        }

        public static IEnumerable<YJv.oJ2> GetSiblingsAndDescendants(IEnumerable<YJv.oJ2> selection)
        {
            return Wgh.zgc.ATqM(selection.OfType<TableCell>(), cell => cell.ParentMenu.ItemsRecursive, false);
        }
    }
}
