using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using QxsL;
using Jr9;
using Wgh;
using yz5;
using YgM;
using CmB;
using Quaratia.RP.Pages.Common;
using cmL = global::Quaratia.Platform.ObjectPersistence;

namespace pdN
{
  // The members of Yd3 that wait on what the tree lacks: the snapshot pair psU/OsY and
  // ToolboxLayoutInfo's kmo conversion zttF/XttV.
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
      // A null list falls back to the function list's static categories (build A's
      // ClientSettings takes ugNN.MgNg.rgNU() at the same place).
      List<string> strings = a ?? global::Quaratia.DocumentPanel.FunctionListTree.StaticCategories;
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
    /// The snapshot Xsp writes, taken under the shared lock: every public static setting with a
    /// public setter whose value is text, a number, a flag, an id or an enum (enums as their
    /// names), each under the property's name; then the two key lists (emZ, Km8) and the toolbox
    /// layouts (Nqc). The keys are the property names, as build A's settings (yUsD.YUs7) name
    /// theirs; build C's own keys would be hidden strings.
    /// </summary>
    private static kmo psU()
    {
      object obj = Yd3.Tmi();
      bool lockTaken = false;
      try
      {
        Monitor.Enter(obj, ref lockTaken);
        kmo data = new kmo();
        foreach (PropertyInfo property in Yd3.Props)
        {
          if (property.GetSetMethod() == null || property.GetGetMethod() == null || property.GetIndexParameters().Length != 0)
            continue;
          kxsj value;
          try
          {
            value = Yd3.ToStoredValue(property.GetValue(null, null));
          }
          catch (Exception)
          {
            // A setting that cannot be read now is left out of this snapshot.
            continue;
          }
          if (value != null)
            data.Add(property.Name, value);
        }
        if (Yd3.cmD() != null)
          data.Add(nameof (emZ), Yd3.emZ());
        if (Yd3.LmH() != null)
          data.Add(nameof (Km8), Yd3.Km8());
        if (Yd3.Nqc != null)
          data.Add(nameof (Nqc), new Azg((IEnumerable<kxsj>) Yd3.Nqc));
        return data;
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(obj);
      }
    }

    /// <summary>
    /// Applies a snapshot psU made: each stored setting is set back through its property; a value
    /// that no longer fits its property is skipped, and settings missing from the snapshot keep
    /// their current values.
    /// </summary>
    private static void OsY(kmo a)
    {
      if (a == null)
        return;
      object obj = Yd3.Tmi();
      bool lockTaken = false;
      try
      {
        Monitor.Enter(obj, ref lockTaken);
        foreach (PropertyInfo property in Yd3.Props)
        {
          if (property.GetSetMethod() == null || property.GetIndexParameters().Length != 0)
            continue;
          kxsj stored = a.Vszu(property.Name);
          if (stored == null)
            continue;
          try
          {
            object value;
            if (Yd3.TryReadStoredValue(stored, property.PropertyType, out value))
              property.SetValue(null, value, null);
          }
          catch (Exception)
          {
          }
        }
        Yd3.omC(a.Vszu(nameof (emZ)));
        Yd3.qmd(a.Vszu(nameof (Km8)));
        Azg layouts = a.Vszu(nameof (Nqc)) as Azg;
        if (layouts != null)
        {
          Yd3.Nqc = new List<kmo>();
          foreach (kxsj layout in layouts)
          {
            if (layout is kmo)
              Yd3.Nqc.Add((kmo) layout);
          }
        }
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(obj);
      }
    }

    /// <summary>The stored form of a setting's value, or null for a kind that is not stored.</summary>
    private static kxsj ToStoredValue(object value)
    {
      switch (value)
      {
        case string text:
          return text;
        case bool flag:
          return flag;
        case int number:
          return number;
        case long number:
          return number;
        case float number:
          return number;
        case double number:
          return number;
        case Guid id:
          return id;
        case Enum item:
          return item.ToString();
        default:
          return null;
      }
    }

    private static bool TryReadStoredValue(kxsj stored, Type type, out object value)
    {
      value = null;
      if (type == typeof (string))
        value = (string) stored;
      else if (type == typeof (bool))
        value = (bool) stored;
      else if (type == typeof (int))
        value = (int) stored;
      else if (type == typeof (long))
        value = (long) stored;
      else if (type == typeof (float))
        value = (float) stored;
      else if (type == typeof (double))
        value = (double) stored;
      else if (type == typeof (Guid))
        value = (Guid) stored;
      else if (type.IsEnum)
        value = Enum.Parse(type, (string) stored);
      else
        return false;
      return true;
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
