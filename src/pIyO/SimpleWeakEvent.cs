using dLvA;
using lIy9;
using System;

namespace pIyO
{

  /// <summary>
  /// Provides a weak event pipeline with plain event arguments.
  /// </summary>
  /// 
  public class SimpleWeakEvent : WeakEvent<EventArgs>
  {

    /// <summary>
    /// Initializes the event pipeline.
    /// </summary>
    /// 
    public SimpleWeakEvent() => DLvO.MTTr();
  }
}
