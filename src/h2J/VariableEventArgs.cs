/*
 * Event data carrying a settable boolean flag that defaults to false.
 */
using System;

namespace h2J
{
  public class VariableEventArgs : EventArgs
  {

    public VariableEventArgs(bool v = false)
    {
      Value = v;
    }

    public bool Value { get; set; }
  }
}
