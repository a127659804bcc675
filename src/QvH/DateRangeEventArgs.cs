/*
 * Immutable event data holding start and end times, with no order check.
 */
using System;

namespace QvH
{
  public class DateRangeEventArgs : EventArgs
  {
    public DateTime Start { get; }
    public DateTime End { get; }


    public DateRangeEventArgs(DateTime start, DateTime end)
    {
      Start = start;
      End = end;
    }
  }
}
