/*
 * Caches rz2 results from eDa.agoR, keyed by a Machine_ pair of Guids. yFs3 pushes the key on a
 * stack while loading, so a nested request for the same pair returns null instead of recursing.
 * Results are stored only when Igfj reports caching on, and the indexer getter then returns null.
 */
namespace sDJ
{
  using System;
  using System.Collections.Generic;
  using FHt;
  using gD8;
  using Hz3;
  using SzW;
  using Tz6;

  internal class zDo : xzH, IDisposable
  {
    private readonly eDa file;
    private readonly bool cachingEnabled;
    private readonly Dictionary<Machine_, rz2> cache;
    private readonly Stack<Machine_> loading;

    public eDa File
    { get => this.file; }

    public bool Igfj()
    {
      return this.cachingEnabled;
    }

    public void Dispose()
    {
    }

    public rz2 this[Guid id, Guid subId]
    {
      get
      {
        Machine_ key = new Machine_(id, subId);
        if (!this.Igfj())
          return null;
        // The getter returns null whenever caching is off, although the setter writes to the cache
        // regardless.
        return FHt.jHD.G21f<Machine_, rz2>(this.cache, key, null);
      }
      set
      {
        this.cache[new Machine_(id, subId)] = value;
      }
    }

    private rz2 Load(Machine_ guidPair, rz2 root)
    {
      rz2 r = this.File.agoR(guidPair.Key, true, this, guidPair.Value, root);
      if (this.Igfj())
        this.cache[guidPair] = r;
      return r;
    }

    public bool ContainsKey(Guid id, Guid subId = default, bool flag = false)
    {
      // The flag argument is ignored, and the cache is checked even when caching is off.
      return this.cache.ContainsKey(new Machine_(id, subId));
    }

    public rz2 yFs3(Guid id, Guid subId = default, rz2 root = null)
    {
      Machine_ key = new Machine_(id, subId);
      // A key already on the stack means that pair is mid-load higher up the call chain.
      if (this.loading.Contains(key))
        return null;
      rz2 result;
      try
      {
        this.loading.Push(key);
        result = this.Load(new Machine_(id, subId), root);
      }
      finally
      {
        // Popping in finally keeps the stack balanced when the load throws.
        this.loading.Pop();
      }
      return result;
    }

    public UreI.mre9 rFsY(Guid id, Guid subId = default)
    {
      // Casting through object throws InvalidCastException for a cached value of another type,
      // while a null value passes through.
      return (UreI.mre9)(object) this[id, subId];
    }

    public void Clear()
    {
      // Clearing always fails with InvalidOperationException.
      throw new InvalidOperationException();
    }
  }
}
