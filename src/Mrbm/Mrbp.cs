/*
 * Lays items out by docking. Each item, in enumeration order, claims a strip from an edge of a
 * shrinking free rectangle, so earlier items take the edges first. Delegates read each item's
 * bounds and dock style and write its new bounds.
 */
using System.Collections.Generic;

namespace Mrbm {
   public static class Mrbp {
      public static void An0h<TItem>(xrnm.wrnp area, IEnumerable<TItem> items, kHp.VHP<TItem, DrxM.prxs> getBounds, kHp.VHP<TItem, Quaratia.Platform.DockStyle> getDock, PHd.dHq<TItem, DrxM.prxs> setBounds) {
         // The free space not yet claimed; it shrinks after every Left, Right, Top or Bottom item,
         // and nothing clamps it, so oversized items can drive its width or height negative.
         DrxM.prxs rectangle = area.CcIg();
         foreach (TItem current in items) {
            DrxM.prxs rectangle2 = getBounds(current);
            Quaratia.Platform.DockStyle dockStyle = getDock(current);
            // Side docks keep the item's own width but span the full free height; with free
            // (0,0,100,50), Left width 20 gets (0,0,20,50) and leaves (20,0,80,50).
            if (dockStyle == Quaratia.Platform.DockStyle.Left || dockStyle == Quaratia.Platform.DockStyle.Right) {
               xrnm.wrnp size = new xrnm.wrnp(rectangle2.Width, rectangle.Height);
               irxv.srxh location;
               if (dockStyle == Quaratia.Platform.DockStyle.Left) {
                  location = new irxv.srxh(rectangle.X, rectangle.Y);
                  rectangle = new DrxM.prxs(rectangle.X + size.Width, rectangle.Y, rectangle.Width - size.Width, rectangle.Height);
               } else {
                  location = new irxv.srxh(rectangle.X + rectangle.Width - size.Width, rectangle.Y);
                  rectangle = new DrxM.prxs(rectangle.X, rectangle.Y, rectangle.Width - size.Width, rectangle.Height);
               }
               DrxM.prxs rectangle3 = new DrxM.prxs(location.X, location.Y, size.Width, size.Height);
               setBounds(current, rectangle3);
            } else if (dockStyle == Quaratia.Platform.DockStyle.Top || dockStyle == Quaratia.Platform.DockStyle.Bottom) {
               xrnm.wrnp size2 = new xrnm.wrnp(rectangle.Width, rectangle2.Height);
               irxv.srxh location2;
               if (dockStyle == Quaratia.Platform.DockStyle.Top) {
                  location2 = new irxv.srxh(rectangle.X, rectangle.Y);
                  rectangle = new DrxM.prxs(rectangle.X, rectangle.Y + size2.Height, rectangle.Width, rectangle.Height - size2.Height);
               } else {
                  location2 = new irxv.srxh(rectangle.X, rectangle.Y + rectangle.Height - size2.Height);
                  rectangle = new DrxM.prxs(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height - size2.Height);
               }
               DrxM.prxs rectangle4 = new DrxM.prxs(location2.X, location2.Y, size2.Width, size2.Height);
               setBounds(current, rectangle4);
            } else if (dockStyle == Quaratia.Platform.DockStyle.Fill) {
               setBounds(current, rectangle);
            }
         }
      }
   }
}
