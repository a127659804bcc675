/*
 * Lazy, single-pass sequence operators written as hand-built iterator state machines. Several of
 * them filter a source by membership: in a set, in a set of selector keys, among a dictionary's
 * keys, or through a check against each of a group of other sequences. One projects each item
 * through a selector. Each class is both the enumerable and its enumerator: public fields hold the
 * arguments, and GetEnumerator copies them into private working fields on either this object or a
 * fresh instance. MoveNext opens the source enumerator on its first call and resumes from the
 * suspended state 1 afterwards. It disposes the source when the source is exhausted or when an
 * exception escapes.
 */
using System;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using SharpDX.Direct2D1;

using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
#pragma warning disable 0467

#pragma warning disable 1191
#pragma warning disable 0066
#pragma warning disable 0693
namespace FHt
{
public static partial class jHD
{
  private sealed partial class abj<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<T>, System.Collections.IEnumerator, System.IDisposable
  {
    /// <summary>
    /// Returns gop as the current element; the non-generic Current below returns the same field
    /// boxed as object.
    /// </summary>
    T System.Collections.Generic.IEnumerator<T>.Current
    {
      [System.Diagnostics.DebuggerHiddenAttribute]
      get
      {
          return gop;
      }
      
    }

    [System.Diagnostics.DebuggerHiddenAttribute]
    void System.Collections.IEnumerator.Reset()
    {
        // Rewinding is not supported, so a second pass must call GetEnumerator again to get an
        // iterator that starts over.
        throw new System.NotSupportedException();
    }

    object System.Collections.IEnumerator.Current
    {
      [System.Diagnostics.DebuggerHiddenAttribute]
      get
      {
          return gop;
      }
      
    }

    [System.Diagnostics.DebuggerHiddenAttribute]
    System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
    {
      FHt.jHD.abj<T> iterator;
      // This object is reused only when it is still in state -2 and the call comes from the thread
      // that created it. A second foreach, or a call from another thread, gets a new iterator in
      // state 0, so two passes never share a position.
      if ((goo == -2) && (goq == System.Environment.CurrentManagedThreadId))
      {
        goo = 0;
        iterator = this;
      }
      else
      {
        iterator = new FHt.jHD.abj<T>(0);
      }
      // Copies the argument fields into the iterator's working fields, so each enumerator reads
      // its own copy of these references.
      iterator.source = gor;
      iterator.other = gos;
      return iterator;
    }

    [System.Diagnostics.DebuggerHiddenAttribute]
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return ((System.Collections.Generic.IEnumerable<T>)this).GetEnumerator();
    }
    /// <summary>
    /// Reports whether the static Ktax field is still null; that field is shared by every instance
    /// of abj&lt;T&gt; with the same T.
    /// </summary>
    internal static bool GtaS()
    {
      return FHt.jHD.abj<T>.Ktax == null;
    }
    internal static object Fta8()
    {
      return FHt.jHD.abj<T>.Ktax;
    }
  }

  [System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  private sealed class abk<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<T>, System.Collections.IEnumerator, System.IDisposable
  {
    /// <summary>
    /// State codes: -2 means the enumerable has not yet been handed out, 0 means ready to start, -1
    /// means running or finished, -3 means the source enumerator is open, and 1 means suspended
    /// after yielding current.
    /// </summary>
    private int state;
      
    private T current;
      
    private int initialThreadId;
      
    private System.Collections.Generic.IEnumerable<T> source;
      
    /// <summary>
    /// Set by the creator; GetEnumerator copies it into source, so changing goy later does not
    /// affect an enumeration already started.
    /// </summary>
    public System.Collections.Generic.IEnumerable<T> goy;
      
    /// <summary>
    /// Membership test: only source items for which Contains returns true are yielded.
    /// </summary>
    private BGc.IGt<T> @set;
      
    public BGc.IGt<T> goz;
      
    private System.Collections.Generic.IEnumerator<T> enumerator;

    [System.Diagnostics.DebuggerHiddenAttribute]
    public abk(int initialState)
    {
      Lraj.eraw.uYtZJ6();
      // The creator passes the starting state; GetEnumerator passes 0 so that a fresh copy can
      // begin enumerating at once.
      state = initialState;
      initialThreadId = System.Environment.CurrentManagedThreadId;
    }

    [System.Diagnostics.DebuggerHiddenAttribute]
    void System.IDisposable.Dispose()
    {
      // Only states -3 and 1 have an open source enumerator, so Dispose does nothing in any other
      // state. Disposing twice is harmless because DisposeEnumerator moves the state to -1.
      int currentState = state;
      if ((currentState == -3) || (currentState == 1))
      {
        DisposeEnumerator();
      }
    }

    bool System.Collections.IEnumerator.MoveNext()
    {
      bool completed = false;
      try
      {
        int currentState = state;
        // On the first call the state sits at -1 while the source's GetEnumerator runs, so if that
        // call throws, Dispose in the finally block finds nothing to release.
        if (currentState == 0)
        {
          state = -1;
          enumerator = source.GetEnumerator();
          state = -3;
        }
        else if (currentState == 1)
        {
          // Resuming after a yield: marks the source as open again and continues the scan from the
          // item after the one last yielded.
          state = -3;
        }
        else
        {
          // Any other state, such as finished (-1) or never handed out (-2), ends enumeration
          // without touching the source.
          completed = true;
          return false;
        }

        // Items the set rejects are skipped. For source {3, 5, 7} and a set holding 5 and 7, the
        // first call skips 3 and yields 5, and the second yields 7. Duplicates in the source are
        // yielded every time they pass.
        while (enumerator.MoveNext())
        {
          T item = enumerator.Current;
          if (!@set.Contains(item))
          {
            continue;
          }

          current = item;
          // State 1 records the suspension, so the next MoveNext continues with the same source
          // enumerator instead of opening a new one.
          state = 1;
          completed = true;
          return true;
        }

        // Source exhausted: DisposeEnumerator has set the state to -1, so every later MoveNext
        // returns false without touching the source.
        DisposeEnumerator();
        enumerator = null;
        completed = true;
        return false;
      }
      finally
      {
        // completed stays false only when an exception escaped from the source or the set. The
        // source enumerator is then disposed before the exception propagates.
        if (!completed)
        {
          ((System.IDisposable)this).Dispose();
        }
      }
    }

    /// <summary>
    /// Sets state -1 before disposing, so the iterator counts as finished even if the source's
    /// Dispose throws.
    /// </summary>
    private void DisposeEnumerator()
    {
      state = -1;
      if (enumerator != null)
      {
        enumerator.Dispose();
      }
    }

      T System.Collections.Generic.IEnumerator<T>.Current
      {
        [System.Diagnostics.DebuggerHiddenAttribute]
        get
        {
            return current;
        }
        
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      void System.Collections.IEnumerator.Reset()
      {
          throw new System.NotSupportedException();
      }

      object System.Collections.IEnumerator.Current
      {
        [System.Diagnostics.DebuggerHiddenAttribute]
        get
        {
            return current;
        }
        
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
      {
        FHt.jHD.abk<T> iterator;
        // Same reuse rule as above: the enumerable becomes its own enumerator only on the first
        // call, made from the creating thread.
        if ((state == -2) && (initialThreadId == System.Environment.CurrentManagedThreadId))
        {
          state = 0;
          iterator = this;
        }
        else
        {
          iterator = new FHt.jHD.abk<T>(0);
        }
        // Both arguments are copied, so each enumeration tests items against the set that was
        // assigned when it started.
        iterator.source = goy;
        iterator.@set = goz;
        return iterator;
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
          return ((System.Collections.Generic.IEnumerable<T>)this).GetEnumerator();
      }
    }
  
  [System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  private sealed class abl<T, TOther> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<T>, System.Collections.IEnumerator, System.IDisposable
  {
    private int state;
      private T current;
      private int initialThreadId;
      private System.Collections.Generic.IEnumerable<T> source;
      public System.Collections.Generic.IEnumerable<T> gpf;
      /// <summary>
      /// The set holds keys rather than items: an item is kept when the set contains the selector's
      /// result for it.
      /// </summary>
      private BGc.IGt<TOther> @set;
      public BGc.IGt<TOther> gpg;
      /// <summary>
      /// Called exactly once for every source item that is scanned, including items that are then
      /// rejected.
      /// </summary>
      private kHp.VHP<T, TOther> selector;
      public kHp.VHP<T, TOther> gph;
      private System.Collections.Generic.IEnumerator<T> enumerator;
      

    [System.Diagnostics.DebuggerHiddenAttribute]
    public abl(int initialState)
    {
      Lraj.eraw.uYtZJ6();
      state = initialState;
      initialThreadId = System.Environment.CurrentManagedThreadId;
    }

      [System.Diagnostics.DebuggerHiddenAttribute]
      void System.IDisposable.Dispose()
      {
        int currentState = state;
        if ((currentState == -3) || (currentState == 1))
        {
          DisposeEnumerator();
        }
      }
      
      bool System.Collections.IEnumerator.MoveNext()
      {
        bool completed = false;
        try
        {
          int currentState = state;
          if (currentState == 0)
          {
            state = -1;
            enumerator = source.GetEnumerator();
            state = -3;
          }
          else if (currentState == 1)
          {
            state = -3;
          }
          else
          {
            completed = true;
            return false;
          }

          while (enumerator.MoveNext())
          {
            T item = enumerator.Current;
            // Yields the item itself, not its key. For example, items "ab" and "c" with a selector
            // returning the length and a set holding 1 yield only "c".
            if (!@set.Contains(selector.Invoke(item)))
            {
              continue;
            }

            current = item;
            state = 1;
            completed = true;
            return true;
          }

          // The source is released as soon as the scan runs out, not left open until the caller
          // disposes.
          DisposeEnumerator();
          enumerator = null;
          completed = true;
          return false;
        }
        finally
        {
          if (!completed)
          {
            ((System.IDisposable)this).Dispose();
          }
           
        }
      }

      private void DisposeEnumerator()
      {
        state = -1;
        if (enumerator != null)
        {
          enumerator.Dispose();
        }
      }

      T System.Collections.Generic.IEnumerator<T>.Current
      {
        [System.Diagnostics.DebuggerHiddenAttribute]
        get
        {
            return current;
        }
        
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      void System.Collections.IEnumerator.Reset()
      {
          throw new System.NotSupportedException();
      }

      object System.Collections.IEnumerator.Current
      {
        [System.Diagnostics.DebuggerHiddenAttribute]
        get
        {
            return current;
        }
        
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
      {
        FHt.jHD.abl<T, TOther> iterator;
        if ((this.state == -2) && (this.initialThreadId == System.Environment.CurrentManagedThreadId))
        {
          this.state = 0;
          iterator = this;
        }
        else
        {
          iterator = new FHt.jHD.abl<T, TOther>(0);
        }
        // All three arguments are copied together, so source, set and selector always come from
        // the same assignment.
        iterator.source = this.gpf;
        iterator.@set = this.gpg;
        iterator.selector = this.gph;
        return iterator;
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
          return ((System.Collections.Generic.IEnumerable<T>)this).GetEnumerator();
      }
    }
  
  [System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  private sealed class abn<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<T>, System.Collections.IEnumerator, System.IDisposable
  {
    private int state;
      private T current;
      private int initialThreadId;
      private System.Collections.Generic.IEnumerable<T> source;
      public System.Collections.Generic.IEnumerable<T> gpn;
      /// <summary>
      /// Each source item is checked against every sequence in this array, in array order.
      /// </summary>
      private System.Collections.Generic.IEnumerable<T>[] others;
      public System.Collections.Generic.IEnumerable<T>[] gpo;
      private System.Collections.Generic.IEnumerator<T> enumerator;
      /// <summary>
      /// item, pendingOthers and otherIndex keep the scan position across yields, so resuming
      /// continues with the next other sequence for the same item.
      /// </summary>
      private T item;
      private System.Collections.Generic.IEnumerable<T>[] pendingOthers;
      private int otherIndex;

      [System.Diagnostics.DebuggerHiddenAttribute]
      public abn(int initialState)
      {
        Lraj.eraw.uYtZJ6();
        state = initialState;
        initialThreadId = System.Environment.CurrentManagedThreadId;
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      void System.IDisposable.Dispose()
      {
        int currentState = state;
        if ((currentState == -3) || (currentState == 1))
        {
          DisposeEnumerator();
        }
      }

      bool System.Collections.IEnumerator.MoveNext()
      {
        bool completed = false;
        try
        {
          int currentState = this.state;
          if (currentState == 0)
          {
            this.state = -1;
            this.enumerator = this.source.GetEnumerator();
            this.state = -3;
          }
          else if (currentState == 1)
          {
            this.state = -3;
            // Moves past the other sequence that matched last time; without this step the same
            // match would be yielded again on every call.
            this.otherIndex = this.otherIndex + 1;
          }
          else
          {
            completed = true;
            return false;
          }

          // scanning is true only on resume, so the first pass of the loop skips fetching a new
          // source item and continues the inner scan for the current one.
          bool scanning = currentState == 1;
          while (true)
          {
            if (!scanning)
            {
              if (!this.enumerator.MoveNext())
              {
                break;
              }

              this.item = this.enumerator.Current;
              // The others array is read again for every new item, and otherIndex restarts at its
              // first entry.
              this.pendingOthers = this.others;
              this.otherIndex = 0;
            }
            scanning = false;

            // With an empty others array this loop never runs, so no item is yielded and the
            // source is simply drained.
            while (this.otherIndex < this.pendingOthers.Length)
            {
              // An item is yielded once for each other sequence for which jHD.D21i returns true.
              // With three others where the second and third qualify for item x, x is yielded
              // twice in a row.
              if (jHD.D21i<T>(this.pendingOthers[this.otherIndex], this.item))
              {
                this.current = this.item;
                this.state = 1;
                completed = true;
                return true;
              }
              this.otherIndex = this.otherIndex + 1;
            }

            // Once every other sequence has been checked, the per-item fields are cleared before
            // the next source item is fetched.
            this.pendingOthers = null;
            this.item = default(T);
          }

          this.DisposeEnumerator();
          this.enumerator = null;
          completed = true;
          return false;
        }
        finally
        {
          if (!completed)
          {
            ((System.IDisposable)this).Dispose();
          }
           
        }
      }

      private void DisposeEnumerator()
      {
        this.state = -1;
        if (this.enumerator != null)
        {
          this.enumerator.Dispose();
        }
      }

      T System.Collections.Generic.IEnumerator<T>.Current
      {
        [System.Diagnostics.DebuggerHiddenAttribute]
        get
        {
            return current;
        }
        
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      void System.Collections.IEnumerator.Reset()
      {
          throw new System.NotSupportedException();
      }

      object System.Collections.IEnumerator.Current
      {
        [System.Diagnostics.DebuggerHiddenAttribute]
        get
        {
            return current;
        }
        
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
      {
        FHt.jHD.abn<T> iterator;
        if ((this.state == -2) && (this.initialThreadId == System.Environment.CurrentManagedThreadId))
        {
          this.state = 0;
          iterator = this;
        }
        else
        {
          iterator = new FHt.jHD.abn<T>(0);
        }
        iterator.source = this.gpn;
        iterator.others = this.gpo;
        return iterator;
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
          return ((System.Collections.Generic.IEnumerable<T>)this).GetEnumerator();
      }
    }
  
  [System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  private sealed class abo<T, TVal> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<T>, System.Collections.IEnumerator, System.IDisposable
  {
    private int state;
      private T current;
      private int initialThreadId;
      private System.Collections.Generic.IEnumerable<T> source;
      public System.Collections.Generic.IEnumerable<T> gpx;
      /// <summary>
      /// Only the dictionary's keys matter; values of type TVal are never read.
      /// </summary>
      private System.Collections.Generic.Dictionary<T, TVal> dict;
      public System.Collections.Generic.Dictionary<T, TVal> gpy;
      private System.Collections.Generic.IEnumerator<T> enumerator;

      [System.Diagnostics.DebuggerHiddenAttribute]
      public abo(int initialState)
      {
        Lraj.eraw.uYtZJ6();
        state = initialState;
        initialThreadId = System.Environment.CurrentManagedThreadId;
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      void System.IDisposable.Dispose()
      {
        int currentState = state;
        if ((currentState == -3) || (currentState == 1))
        {
          DisposeEnumerator();
        }
      }

      bool System.Collections.IEnumerator.MoveNext()
      {
        bool completed = false;
        try
        {
          int currentState = this.state;
          if (currentState == 0)
          {
            state = -1;
            enumerator = source.GetEnumerator();
            state = -3;
          }
          else if (currentState == 1)
          {
            this.state = -3;
          }
          else
          {
            completed = true;
            return false;
          }

          while (this.enumerator.MoveNext())
          {
            T item = this.enumerator.Current;
            // ContainsKey uses the dictionary's own comparer, so equality follows whatever
            // comparer the dictionary was built with. A null item from a reference-typed source
            // makes Dictionary throw ArgumentNullException, and the finally block then disposes
            // the source.
            if (!this.dict.ContainsKey(item))
            {
              continue;
            }

            this.current = item;
            this.state = 1;
            completed = true;
            return true;
          }

          this.DisposeEnumerator();
          this.enumerator = null;
          completed = true;
          return false;
        }
        finally
        {
          if (!completed)
          {
            ((System.IDisposable)this).Dispose();
          }
           
        }
      }

      private void DisposeEnumerator()
      {
        this.state = -1;
        if (this.enumerator != null)
        {
          this.enumerator.Dispose();
        }
      }

      T System.Collections.Generic.IEnumerator<T>.Current
      {
        [System.Diagnostics.DebuggerHiddenAttribute]
        get
        {
            return current;
        }
        
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      void System.Collections.IEnumerator.Reset()
      {
          throw new System.NotSupportedException();
      }

      object System.Collections.IEnumerator.Current
      {
        [System.Diagnostics.DebuggerHiddenAttribute]
        get
        {
            return current;
        }
        
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
      {
        FHt.jHD.abo<T, TVal> iterator;
        if ((state == -2) && (initialThreadId == System.Environment.CurrentManagedThreadId))
        {
          state = 0;
          iterator = this;
        }
        else
        {
          iterator = new FHt.jHD.abo<T, TVal>(0);
        }
        iterator.source = gpx;
        // The dictionary is shared by reference rather than copied, so keys added before or during
        // enumeration affect which items pass.
        iterator.dict = gpy;
        return iterator;
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
          return ((System.Collections.Generic.IEnumerable<T>)this).GetEnumerator();
      }
    } 
  
  [System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  private sealed class abp<T, TRes> : System.Collections.Generic.IEnumerable<TRes>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<TRes>, System.Collections.IEnumerator, System.IDisposable
  {
    private int state;
      private TRes current;
      private int initialThreadId;
      private System.Collections.Generic.IEnumerable<T> source;
      public System.Collections.Generic.IEnumerable<T> gqe;
      /// <summary>
      /// Projection applied to each source item; its result is the value that gets yielded.
      /// </summary>
      private kHp.VHP<T, TRes> selector;
      public kHp.VHP<T, TRes> gqf;
      private System.Collections.Generic.IEnumerator<T> enumerator;

      [System.Diagnostics.DebuggerHiddenAttribute]
      public abp(int initialState)
      {
        Lraj.eraw.uYtZJ6();
        state = initialState;
        initialThreadId = System.Environment.CurrentManagedThreadId;
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      void System.IDisposable.Dispose()
      {
        int currentState = state;
        if ((currentState == -3) || (currentState == 1))
        {
          DisposeEnumerator();
        }
      }
      
      bool System.Collections.IEnumerator.MoveNext()
      {
        bool completed = false;
        try
        {
          int currentState = this.state;
          if (currentState == 0)
          {
            state = -1;
            enumerator = source.GetEnumerator();
            state = -3;
          }
          else if (currentState == 1)
          {
            this.state = -3;
          }
          else
          {
            completed = true;
            return false;
          }

          // An if rather than a loop, because every source item produces exactly one result.
          // Source {1, 2, 3} with a doubling selector yields 2, 4, 6, and an empty source yields
          // nothing.
          if (this.enumerator.MoveNext())
          {
            T item = this.enumerator.Current;
            // The selector runs lazily, once per MoveNext. An exception it throws propagates after
            // the finally block has disposed the source.
            this.current = this.selector.Invoke(item);
            this.state = 1;
            completed = true;
            return true;
          }

          this.DisposeEnumerator();
          this.enumerator = null;
          completed = true;
          return false;
        }
        
        finally
        {
          if (!completed)
          {
            ((System.IDisposable)this).Dispose();
          }
           
        }
      }

      private void DisposeEnumerator()
      {
        this.state = -1;
        if (this.enumerator != null)
        {
          this.enumerator.Dispose();
        }
      }

      /// <summary>
      /// Returns the projected TRes value, not the source item; before the first MoveNext it is
      /// default(TRes).
      /// </summary>
      TRes System.Collections.Generic.IEnumerator<TRes>.Current
      {
        [System.Diagnostics.DebuggerHiddenAttribute]
        get
        {
            return current;
        }
        
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      void System.Collections.IEnumerator.Reset()
      {
          throw new System.NotSupportedException();
      }

      object System.Collections.IEnumerator.Current
      {
        [System.Diagnostics.DebuggerHiddenAttribute]
        get
        {
            return current;
        }
        
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      System.Collections.Generic.IEnumerator<TRes> System.Collections.Generic.IEnumerable<TRes>.GetEnumerator()
      {
        FHt.jHD.abp<T, TRes> iterator;
        if ((state == -2) && (initialThreadId == System.Environment.CurrentManagedThreadId))
        {
          state = 0;
          iterator = this;
        }
        else
        {
          iterator = new FHt.jHD.abp<T, TRes>(0);
        }
        // Both fields are copied, so a second enumeration gets its own source enumerator while
        // sharing the same selector.
        iterator.source = gqe;
        iterator.selector = gqf;
        return iterator;
      }

      [System.Diagnostics.DebuggerHiddenAttribute]
      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
          return ((System.Collections.Generic.IEnumerable<TRes>)this).GetEnumerator();
      }
    }
  }
}
