using dLvA;
using eVaz;
using IIyM;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace lIy9
{
  /// <summary>
  /// Provides a list of event handlers whose targets may be held weakly.
  /// </summary>
  /// 
  /// <typeparam name="TEventArgs">The provided event arguments.</typeparam>
  /// 
  public class WeakEvent<TEventArgs> : WeakEventBase where TEventArgs : EventArgs
  {
    /// <summary>
    /// Encapsulates a single handler.
    /// </summary>
    /// 
    [DebuggerDisplay("Target: {Target} -- Method: {Method}")]
    private class Handler
    {
      /// <summary>
      /// The weakly held target.
      /// </summary>
      /// 
      private readonly WeakReference targetReference;
      /// <summary>
      /// Holds the target alive when the handler was added with weak set to false; exactly one of
      /// the two target fields is set for an instance method.
      /// </summary>
      private readonly object strongTarget;
      private readonly MethodInfo method;

      /// <summary>
      /// Creates a handler from a delegate.
      /// </summary>
      /// 
      /// <param name="del">The delegate to wrap.</param>
      /// <param name="weak">When true, the delegate's target is held by a weak reference.</param>
      /// 
      public Handler(Delegate del, bool weak = true)
      {
        DLvO.MTTr();
        if (del.Target != null)
        {
          if (weak)
          {
            targetReference = new WeakReference(del.Target);
          }
          else
          {
            strongTarget = del.Target;
          }
        }
        else if (del.Method.IsStatic)
        {
          // Static methods share one sentinel target, which the static field in WeakEventBase
          // keeps alive, so static handlers are never pruned as dead.
          targetReference = WeakEventBase.StaticTargetReference;
        }

        // A delegate with a null target on an instance method leaves both target fields null, and
        // reading Target then throws.
        method = del.Method;
      }

      /// <summary>
      /// The weak reference to the target.
      /// </summary>
      /// 
      public WeakReference TargetReference => targetReference;

      /// <summary>
      /// The strongly held target.
      /// </summary>
      /// 
      public object StrongTarget => strongTarget;

      /// <summary>
      /// The method to invoke.
      /// </summary>
      /// 
      public MethodInfo Method => method;

      /// <summary>
      /// Data that this handler was constructed with.
      /// </summary>
      /// 
      public object Target
      {
        get
        {
          // A strong target takes precedence; otherwise the weak reference decides, returning null
          // once the target has been collected.
          var val = StrongTarget;
          if (val != null)
          {
            return val;
          }

          return TargetReference.Target;
        }
      }

      /// <summary>
      /// Invokes the handler.
      /// </summary>
      /// 
      /// <param name="sender">Who called this action?</param>
      /// <param name="args">The event arguments.</param>
      /// 
      public void Invoke(object sender, TEventArgs args)
      {
        // Target is read twice, so a weak target collected in between can turn an instance call
        // into a call with a null target.
        Method.Invoke(Target == WeakEventBase.StaticTarget
          ? null : Target, new object[] { sender, args });
      }

      /// <summary>
      /// Knowledge check: is this target what was provided?
      /// </summary>
      /// 
      /// <param name="del">The delegate to compare.</param>
      /// <returns>True if the target and method match.</returns>
      /// 
      public bool Matches(Delegate del)
      {
        // The sentinel is mapped back to null so that static delegates, whose Target is null,
        // compare equal.
        var target = Target == WeakEventBase.StaticTarget ? null : Target;
        // Targets are compared by reference, not by Equals.
        if (target != del.Target)
        {

          return false;
        }

        return Method == del.Method;
      }
    }

    /// <summary>
    /// The registered handlers.
    /// </summary>
    /// 
    private readonly List<Handler> handlers;

    /// <summary>
    /// Creates a new event pipeline.
    /// </summary>
    /// 
    public WeakEvent()
    {
      DLvO.MTTr();
      handlers = new List<Handler>();
    }

    /// <summary>
    /// Adds a handler at the end of the pipeline.
    /// </summary>
    /// 
    /// <param name="del">The delegate to add.</param>
    /// <param name="weak">Will this handler hold its target weakly? If so, change this to true.</param>
    /// 
    /// <seealso cref="Remove(Delegate)"/>
    /// <seealso cref="Clear"/>
    /// 
    public void Add(Delegate del, bool weak = true)
    {
      handlers.Add(new Handler(del, weak));
    }

    /// <summary>
    /// Inserts a weakly held handler at the start of the pipeline.
    /// </summary>
    /// 
    /// <param name="del">The delegate to insert.</param>
    /// 
    /// <seealso cref="Add(Delegate, bool)"/>
    /// 
    public void AddFirst(Delegate del)
    {
      handlers.Insert(0, new Handler(del, true));
    }

    /// <summary>
    /// Removes the handlers matching the delegate, along with handlers whose target is gone.
    /// </summary>
    /// 
    /// <param name="del">The delegate to remove.</param>
    /// 
    /// <seealso cref="Add(Delegate, bool)"/>
    /// 
    public void Remove(Delegate del)
    {
      // Iterates over what the helper returns from the list while removing from the list itself;
      // this relies on the helper yielding a separate sequence.
      foreach (var handler in mVap.lVD1<Handler>(handlers))
      {
        // Any handler whose target has been collected is also dropped, whatever delegate is
        // passed.
        if (handler.Target == null || handler.Matches(del))
        {
          handlers.Remove(handler);
        }
      }
    }

    /// <summary>
    /// Clears the pipeline and removes all handlers.
    /// </summary>
    /// 
    /// <seealso cref="Add(Delegate, bool)"/>
    /// <seealso cref="Remove(Delegate)"/>
    /// 
    public void Clear()
    {
      handlers.Clear();
    }

    /// <summary>
    /// Does the pipeline have handlers?
    /// </summary>
    /// 
    /// <returns>True if there is a handler available to execute.</returns>
    /// 
    public bool HasHandlers() => mVap.jV7v<Handler>(handlers);

    /// <summary>
    /// Invokes all live handlers and removes those whose target is gone.
    /// </summary>
    /// 
    /// <param name="sender">Who raised the event?</param>
    /// <param name="args">The event arguments.</param>
    /// 
    public void Raise(object sender, TEventArgs args)
    {
      foreach (var handler in mVap.lVD1<Handler>(handlers))
      {
        // Dead handlers are pruned lazily here and in Remove; nothing else removes them.
        if (handler.Target == null)
        {
          handlers.Remove(handler);
          continue;
        }

        handler.Invoke(sender, args);
      }
    }

    /// <summary>
    /// The same as Raise, under the name that the readable files call it by.
    /// </summary>
    public void Invoke(object sender, TEventArgs args) => Raise(sender, args);

    /// <summary>The same as Raise, under the name that build A's callers use.</summary>
    public void vIyi(object sender, TEventArgs args) => Raise(sender, args);
  }
}
