/*
 * Event data holding one value fixed at construction; omitting it stores the type's default.
 */
using System;

namespace S2p
{
  public class ValueEventArgs<TValue> : EventArgs
  {
    private readonly TValue value;

    public TValue Value => value;
    
    public ValueEventArgs(TValue value = default)
    {
      this.value = value;
    }

  }
}
