using System;

namespace k2n
{
  /// <summary>
  /// The payload is fixed at construction.
  /// </summary>
  public class VariableEventArgs<TValue> : EventArgs
  {
    private readonly TValue value;

    public TValue Value => value;

    /// <summary>
    /// Starts false; handlers set it.
    /// </summary>
    public bool Handled { get; set; }
    
    public VariableEventArgs(TValue value)
    {
      this.value = value;
    }

    /// <summary>Build C's name for <see cref="Value"/>.</summary>
    public TValue nvgd() => value;

    /// <summary>Build C's names for reading and setting <see cref="Handled"/>.</summary>
    public bool HvgH() => Handled;

    public void IvgF(bool handled) => Handled = handled;

  }
}
