/*
 * Event data wrapping a Request-derived value fixed at construction, plus a settable Handled flag.
 */
using System;
using GnV;

namespace k2n
{
  public class VariableEventArgs<TValue> : EventArgs where TValue : Request
  {
    private readonly TValue value;

    public TValue Value => value;

    public bool Handled { get; set; }
    
    public VariableEventArgs(TValue value)
    {
      this.value = value;
    }

  }
}
