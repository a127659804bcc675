/*
 * Event data pairing a base-class value with a settable boolean flag.
 */
namespace H2o
{
  public class VariableEventArgs<TValue> : S2p.ValueEventArgs<TValue>
  {

    public VariableEventArgs(TValue value = default, bool v = false) : base(value)
    {
      Value = v;
    }

    public bool Value { get; set; }

  }
}
