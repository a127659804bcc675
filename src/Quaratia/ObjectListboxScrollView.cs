/*
 * Sets up a borderless scroll view whose only content is a new OOS item list, configured through
 * several boolean setters, and pins its minimum width to the width it has at construction.
 */
using GnV;
using HOe;
using SxQx = global::Quaratia.RectD;
using VxDz;
using wfu;
using EO3;

namespace Quaratia
{
  public class ObjectListboxScrollView<TItem> : Ofq where TItem : JnP
  {
    public readonly OOS<TItem> ItemList;

    public ObjectListboxScrollView(string name) : base(name, false, false, (kOV)null)
    {
      txDm.oWct5B();

      OOS<TItem> list = new OOS<TItem>(true);
      list.RsBe(true);
      list.esBS(false);
      list.psuu = false;
      list.AsB8(true);
      ItemList = list;

      Content = ItemList;
      MsgR(true);
      hs7F(Quaratia.Platform.BorderStyle.None);
      hsgv(new SxQx(0d));
      // MinimumWidth takes the width at construction, then Width is set again to that same value.
      MinimumWidth = Width;
      Width = Width;
    }
  }
}
