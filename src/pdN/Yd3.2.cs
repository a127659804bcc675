using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using QxsL;
using lGR;
using Jr9;
using Wgh;
using yz5;
using YgM;
using CmB;
using Quaratia.RP.Pages.Common;
using cmL = global::Quaratia.Platform.ObjectPersistence;

namespace pdN
{
  // The members of Yd3 that wait on what the tree lacks: nG6 (lGR, missing), the snapshot pair
  // psU/OsY (lost bodies) and ToolboxLayoutInfo's kmo conversion zttF/XttV (lost bodies).
  public abstract partial class Yd3
  {
    [SpecialName]
    public static void qmd(object a)
    {
      if (a == null)
        return;
      List<string> strings = new List<string>();
      foreach (kxsj item in (Azg) a)
        strings.Add((string) item);
      Yd3.ImF(strings);
    }

    [SpecialName]
    private static void ImF(List<string> a)
    {
      // A null list falls back to nG6.Dtrq().
      List<string> strings = a ?? nG6.Dtrq();
      Yd3.Pu3 = strings;
    }

    /// <summary>
    /// Takes the lock before building the snapshot, so psU sees a consistent state. Xsp enters the
    /// same lock again, which is fine because Monitor locks are re-entrant on the same thread.
    /// </summary>
    public static void hsr()
    {
      object obj = Yd3.Tmi();
      bool lockTaken = false;
      try
      {
        Monitor.Enter(obj, ref lockTaken);
        Yd3.Xsp(Yd3.psU());
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(obj);
      }
    }

    [Obsolete("This method should not be necessary anymore, the app should handle this globally on a timer and on closing")]
    public static void esX()
    {
      // The snapshot is taken on the calling thread before queueing, so the worker writes the
      // state as of this call, not whatever it has become later. Xsp still locks while writing.
      kmo saveData = Yd3.psU();
      ThreadPool.QueueUserWorkItem(state => Yd3.Xsp(saveData));
    }

    /// <summary>
    /// On a static method, Synchronized locks on the Yd3 type object. The body then also takes YuJ,
    /// the lock shared with the save and list methods.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    private static void ssA(object a)
    {
      try
      {
        object obj = Yd3.Tmi();
        bool lockTaken = false;
        try
        {
          Monitor.Enter(obj, ref lockTaken);
          FileInfo fileInfo = new FileInfo((string) a);
          // A missing file leaves the current settings as they are.
          if (!fileInfo.Exists)
            return;
          FileStream fileStream = fileInfo.OpenRead();
          kmo kmo = (kmo) cmL.Load(fileStream, 96.0, false);
          fileStream.Close();
          Yd3.OsY(kmo);
        }
        finally
        {
          if (lockTaken)
            Monitor.Exit(obj);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Replaces the whole contents of Nqc under the shared lock, so umt never sees a half-filled
    /// list.
    /// </summary>
    public static void nmw(List<ToolboxLayoutInfo> a)
    {
      object obj = Yd3.Tmi();
      bool lockTaken = false;
      try
      {
        Monitor.Enter(obj, ref lockTaken);
        Yd3.Nqc.Clear();
        using (List<ToolboxLayoutInfo>.Enumerator enumerator = a.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            ToolboxLayoutInfo current = enumerator.Current;
            Yd3.Nqc.Add(current.zttF());
          }
        }
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(obj);
      }
    }

    /// <summary>
    /// Builds the result under the same lock as nmw, so the read never interleaves with a replace.
    /// </summary>
    public static List<ToolboxLayoutInfo> umt()
    {
      object obj = Yd3.Tmi();
      bool lockTaken = false;
      List<ToolboxLayoutInfo> n7IList;
      try
      {
        Monitor.Enter(obj, ref lockTaken);
        n7IList = zgc.ITqD<ToolboxLayoutInfo>(zgc.Select<kmo, ToolboxLayoutInfo>((IEnumerable<kmo>) Yd3.Nqc, new igb<kmo, ToolboxLayoutInfo>(ToolboxLayoutInfo.XttV)));
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(obj);
      }
      return n7IList;
    }
  }
}
