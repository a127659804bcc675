/*
 * Row type that keeps a Selected flag and reports the width its content needs.
 */
using GnV;
using nth;
using wxDc;

namespace Quaratia
{
  public class ObjectListboxItem<TItem> : VtB<TItem> where TItem : JnP
  {
    private bool selected;

    public bool Selected
    {
      private get { return selected; }
      set
      {
        // Setting the same value again does nothing, so tCsB and Invalidate run only on a real
        // change.
        if (selected != value)
        {
          selected = value;
          tCsB(value ? FxDB.bJku(32850) : FxDB.bJku(31036));
          Invalidate(true, false);
        }
      }
    }

    public double ContentWidth
    {
      // Padding width plus the first child's minimum width, e.g. 4 + 100 gives 104.
      get { return Padding.Width + GetControl(0).MinimumWidth; }
    }
  }
}
