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
    private readonly Dictionary<LzG, rz2> cache;
    private readonly Stack<LzG> loading;

    public eDa File
    { get => this.file; }

    public bool Igfj()
    {
      return this.cachingEnabled;
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Reads return null whenever caching is off; writes store regardless.
    /// </summary>
    public rz2 this[Guid id, Guid subId]
    {
      get
      {
        LzG key = new LzG(id, subId);
        if (!this.Igfj())
          return null;
        return FHt.jHD.G21f<LzG, rz2>(this.cache, key, null);
      }
      set
      {
        this.cache[new LzG(id, subId)] = value;
      }
    }

    /// <summary>
    /// Loads through the file and caches the result only when caching is enabled.
    /// </summary>
    private rz2 Load(LzG guidPair, rz2 root)
    {
      rz2 r = this.File.agoR(guidPair.Key, true, this, guidPair.aYzQ(), root);
      if (this.Igfj())
        this.cache[guidPair] = r;
      return r;
    }

    /// <summary>
    /// Checks the cache directly, ignoring the caching switch and the last argument.
    /// </summary>
    public bool ContainsKey(Guid id, Guid subId = default, bool flag = false)
    {
      return this.cache.ContainsKey(new LzG(id, subId));
    }

    public rz2 yFs3(Guid id, Guid subId = default, rz2 root = null)
    {
      LzG key = new LzG(id, subId);
      // A key already on the loading stack means a circular load, so null is returned instead of
      // recursing.
      if (this.loading.Contains(key))
        return null;
      rz2 result;
      try
      {
        this.loading.Push(key);
        result = this.Load(new LzG(id, subId), root);
      }
      finally
      {
        // Popping in finally keeps the stack balanced even when a load throws.
        this.loading.Pop();
      }
      return result;
    }

    public UreI.mre9 rFsY(Guid id, Guid subId = default)
    {
      return (UreI.mre9)(object) this[id, subId];
    }

    public void Clear()
    {
      throw new InvalidOperationException();
    }
  }
}
