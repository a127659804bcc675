using dLvA;
using System;

namespace IIyM
{
  /// <summary>
  /// Provides the shared target used for static event handlers.
  /// </summary>
  /// 
  public class WeakEventBase
  {
    /// <summary>
    /// Stands in as the target of static handlers.
    /// </summary>
    /// 
    protected static readonly object StaticTarget;

    /// <summary>
    /// A weak reference to the static handler target.
    /// </summary>
    /// 
    protected static readonly WeakReference StaticTargetReference;

    /// <summary>
    /// Creates the base.
    /// </summary>
    /// 
    public WeakEventBase() => DLvO.MTTr();

    /// <summary>
    /// Initializes the static handler target.
    /// </summary>
    /// 
    static WeakEventBase()
    {
      DLvO.MTTr();
      // The sentinel is held strongly by this static field for the life of the process, so
      // StaticTargetReference never loses its target.
      StaticTarget = new object();
      StaticTargetReference = new WeakReference(StaticTarget);
    }
  }
}
