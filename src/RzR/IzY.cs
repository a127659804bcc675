using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace RzR
{
public partial class IzY : Tz6.xzH , IDisposable
  {
    private readonly Caching.Lru.LruCache<Guid, IzY.trvN> packages;
    private readonly BGc.IGt<IzY.trvN> packageList;
    private readonly Func<Hz3.Machine_, SzW.rz2, SzW.rz2> resolveMethod;
    private bool hasPriority;
    private IzY.trvN activePackage;
    private readonly Stack<Hz3.Machine_> resolving;

    public event EventHandler<Wzf.gzd> bmrd;

    private void OnPackageRemoved(Wzf.gzd args)
    {
        EventHandler<Wzf.gzd> eventHandler;
        if (!((eventHandler = this.bmrd) == null))
          eventHandler((object) this, args);
    }

    /// <summary>
    ///  Contructor
    /// </summary>
    /// <param name="initSize">Initial size for auto-managed values</param>
    /// <param name="resolveMethod">Manual reqeust callback delegate</param>
    /// <param name="autoLoad">not used</param>
    public IzY(int initSize = 10 , Func<Hz3.Machine_ , SzW.rz2 , SzW.rz2> resolveMethod = null , Func<Hz3.Machine_ , UrNA.QrNg> autoLoad = null)
    {
      Lraj.eraw.uYtZJ6();
      this.resolving = new Stack<Hz3.Machine_>();
      this.packages = new Caching.Lru.LruCache<Guid, IzY.trvN>(initSize, null, false);
      this.packages.Evicted += new EventHandler<Caching.Events.EvictedEventArgs<Guid, IzY.trvN>>(this.OnPackageEvicted);
      this.packageList = new BGc.IGt<IzY.trvN>();
      this.resolveMethod = resolveMethod;
    }

    private void OnPackageEvicted(
      object sender,
      Caching.Events.EvictedEventArgs<Guid, IzY.trvN> e)
    {
      IzY.trvN entry = e.Value;
      this.packageList.Remove(e.Value);
      Guid packageId = e.Key;
      Guid zeroGuid = new Guid();
      // The evicted id can still be reachable as a sub-package of a remaining package; in that
      // case no removal notice is raised.
      if (this.ContainsKey(packageId, zeroGuid))
        return;
      // Only sub-packages that no remaining package still holds are reported, so listeners are
      // told just about the ids that are really gone.
      List<KeyValuePair<Guid, Jzi.azX>> keyValuePairList = FHt.jHD.c2ed<KeyValuePair<Guid, Jzi.azX>>(FHt.jHD.G2Em<KeyValuePair<Guid, Jzi.azX>>(entry.GetSubPackages(), new kHp.VHP<KeyValuePair<Guid, Jzi.azX>, bool>(this.IsNotContained)));
      this.OnPackageRemoved(new Wzf.gzd(e.Key, e.Value.Value, keyValuePairList));
    }

    /// <summary>
    /// add a packageInfo in to the manual list, use an empty Guid for moduleID is a single package level config
    /// </summary>
    /// <param name="packageId">package to associate, use zero Guid for a single package level</param>
    /// <param name="moduleId">module to associate, use zero Guid for a single package level</param>
    /// <param name="packageHolder">value for packageConfg</param>
    public void AYzN(Guid packageId, Guid moduleId, SzW.rz2 packageHolder)
    {
      IzY.trvN entry = this.packages[packageId];
      if (entry == null)
      {
        Jzi.azX holder = new Jzi.azX();
        // A new entry stores the value at package level for an empty module id, and under the
        // module id otherwise.
        if (moduleId == Guid.Empty)
          holder.BYzH(packageHolder);
        else
          holder.rYzD()[moduleId] = packageHolder;
        entry = new IzY.trvN(packageId, holder);
        this.packageList.Add(entry);
        this.packages[packageId] = entry;
      }
      else if (packageHolder.IsSubPackage)
        entry.Value.rYzD()[moduleId] = packageHolder;
      else
        entry.Value.BYzH(packageHolder);
      // Every add makes this entry the target for later indexer sets and for caching found values.
      this.activePackage = entry;
    }

    
    public void Clear()
    {
      // Keys are copied to a list first because RemovePackages changes the store being enumerated.
      this.RemovePackages(FHt.jHD.c2ed<Guid>(this.packages.Keys));
      this.packageList.Clear();
      this.packages.Clear();
      this.activePackage = (IzY.trvN) null;
    }

    
    /// <summary>
    /// only keep the package with the corresponding value for PackageID
    /// </summary>
    /// <param name="packageId">corresponding value</param>
    public void AYz0(Guid packageId)
    {
      // Every key except packageId is removed; the active package is dropped unless it is that
      // package.
      this.RemovePackages(FHt.jHD.n2EQ<Guid>(FHt.jHD.c2ed<Guid>(this.packages.Keys), new kHp.VHP<Guid, bool>(key => key == packageId)));
      if (this.activePackage == null || this.activePackage.Key == packageId)
        return;
      this.activePackage = (IzY.trvN) null;
    }

    /// <summary>
    /// cleanup dictionary and only keep the initial keys
    /// </summary>
    public void aYzC(IEnumerable<Guid> keys)
    {
      List<Guid> guidList = FHt.jHD.c2ed<Guid>(keys);
      // An empty key list clears everything instead of keeping nothing by filtering.
      if (FHt.jHD.pqo((object) guidList))
        this.Clear();
      else
        this.RemovePackages(FHt.jHD.n2EQ<Guid>(FHt.jHD.c2ed<Guid>(this.packages.Keys), new kHp.VHP<Guid, bool>(guidList.Contains)));
      // An active package with the empty Guid as key is kept even when it is not among the kept
      // keys.
      if (this.activePackage == null || this.activePackage.Key == new Guid() || guidList.Contains(this.activePackage.Key))
        return;
      this.activePackage = (IzY.trvN) null;
    }

    private void RemovePackages(IEnumerable<Guid> keys)
    {
      foreach (Guid current in keys)
      {
        IzY.trvN entry = this.packages[current];
        this.packageList.Remove(entry);
        this.packages.Remove(current);
      }
    }

    /// <summary>
    /// Set a SzW.rz2 to prioritize during the resolution, the use case should be a disposable with something like a using statement
    /// 
    /// using(packageInfo.eYzt(key, packageid, {Job,other packages})) {}
    /// </summary>
    /// <param name="key">base package</param>
    /// <param name="packageId">not used</param>
    /// <param name="packageHolder">the value used for prioritization</param>
    /// <returns></returns>
    public IDisposable eYzt(Guid key, Guid packageId, SzW.rz2[] packageHolder)
    {
      this.hasPriority = true;
      this.activePackage = new IzY.trvN(key, new Jzi.azX());
      // The override is only stored when the returned object is disposed; until then the active
      // package exists only here, and lookups see it through hasPriority alone.
      return new Disposal.DisposableAction(new gHU.FHJ(() =>
      {
        // Only the first element of packageHolder becomes the package value; an empty array fails
        // at dispose time, not when the override is created.
        this.activePackage.Value.BYzH(packageHolder[0]);
        this.packageList.Add(this.activePackage);
        this.packages[key] = this.activePackage;
        this.hasPriority = false;
      }), null);
    }

    /// <summary>
    /// quick access to dictionary value,
    ///
    /// Get/Set the value of a package using the Key/Value combination
    /// 
    /// instead of using 
    /// 
    /// var packageInfo = currentPackages.Snrr(packageAId, PackageAs-Dependency-Package-ID);
    ///
    /// use:
    ///
    /// var packageInfo = currentPackages[packageAId, PackageAs-Dependency-Package-ID];
    ///
    /// </summary>
    public SzW.rz2 this[Guid packageId, Guid moduleId = new Guid()]
    {
      get
      {
        return this.Snrr(packageId, moduleId);
      }
      set
      {
        this.SetActiveValue(packageId, moduleId, value);
      }
    }

    private void SetActiveValue(Guid packageId, Guid moduleId, SzW.rz2 packageHolder)
    {
      // Setting a value for the active package's own id writes to its module map, even for an
      // empty module id, so the package-level value is never changed this way.
      if (this.activePackage.Key == packageId)
      {
        this.activePackage.Value.rYzD()[moduleId] = packageHolder;
        return;
      }
      // Any other id is stored as a sub-package of the active package, created on first use.
      Jzi.azX holder = FHt.jHD.G21f<Guid, Jzi.azX>(this.activePackage.GetSubPackages(), packageId, null);
      if (holder == null)
      {
        holder = new Jzi.azX();
        this.activePackage.GetSubPackages()[packageId] = holder;
      }
      if (moduleId != Guid.Empty)
        holder.rYzD()[moduleId] = packageHolder;
      else
        holder.BYzH(packageHolder);
    }

    
    /// <summary>
    /// Extended version of the Dictionary Getter for this object.
    /// A value that is found is added as a package when addPackage is set, otherwise it is kept in the active package.
    /// </summary>
    /// <param name="packageId"></param>
    /// <param name="moduleId">module to look for, use zero Guid for a single package level</param>
    /// <param name="addPackage">add the found value as a package</param>
    /// <returns>PackageHolder for given guid's or null..</returns>
    public SzW.rz2 Snrr(Guid packageId, Guid moduleId = new Guid() , bool addPackage = false)
    {
      SzW.rz2 simpleInfo = (SzW.rz2) null;
      // While an override is active, a package-level request for the override key answers from the
      // active package first, ahead of the stored list.
      if (this.hasPriority && this.activePackage.Key.Equals(packageId) && moduleId == Guid.Empty)
      {
        simpleInfo = this.activePackage.Value.HYza();
      }
      else
      {
        foreach (IzY.trvN entry in this.packageList)
        {
          if (entry.Key != packageId)
            continue;
          if (moduleId == Guid.Empty)
            simpleInfo = entry.Value.HYza();
          else
            simpleInfo = FHt.jHD.G21f<Guid, SzW.rz2>(entry.Value.rYzD(), moduleId, null);
          if (simpleInfo != null)
            break;
        }
      }
      // Under an override, sub-packages cached on the active package are searched before those of
      // every stored package.
      if (this.hasPriority && simpleInfo == null)
      {
        Jzi.azX packageHolders = FHt.jHD.G21f<Guid, Jzi.azX>(this.activePackage.GetSubPackages(), packageId, null);
        if (packageHolders != null)
          simpleInfo = moduleId != Guid.Empty ? FHt.jHD.G21f<Guid, SzW.rz2>(packageHolders.rYzD(), moduleId, null) : packageHolders.HYza();
      }
      if (simpleInfo == null)
      {
        foreach (IzY.trvN entry in this.packageList)
        {
          Jzi.azX packageHolders = FHt.jHD.G21f<Guid, Jzi.azX>(entry.GetSubPackages(), packageId, null);
          if (packageHolders != null)
            simpleInfo = moduleId == Guid.Empty ? packageHolders.HYza() : FHt.jHD.G21f<Guid, SzW.rz2>(packageHolders.rYzD(), moduleId, null);
          if (simpleInfo != null)
            break;
        }
      }
      // A found value is cached so the next lookup finds it sooner: either as a stored package
      // when addPackage is set, or as a sub-package entry on the active package.
      if (simpleInfo != null)
      {
        if (addPackage)
        {
          // Adding the value as a package also makes it the active package.
          this.AYzN(packageId, moduleId, simpleInfo);
        }
        else if (this.activePackage.Key != packageId)
        {
          Jzi.azX obj = FHt.jHD.G21f<Guid, Jzi.azX>(this.activePackage.GetSubPackages(), packageId, null);
          if (obj == null)
          {
            obj = new Jzi.azX();
            this.activePackage.GetSubPackages()[packageId] = obj;
          }
          if (moduleId == Guid.Empty)
            obj.BYzH(simpleInfo);
          else
            obj.rYzD()[moduleId] = simpleInfo;
        }
      }
      return simpleInfo;
    }

    public bool ContainsKey(Guid packageId, Guid moduleId = new Guid() , bool skipOwnPackage = false)
    {
      // Under an override, sub-packages of the active package count as present before the stored
      // list is searched.
      if (this.hasPriority && this.activePackage.GetSubPackages().ContainsKey(packageId))
      {
        if (moduleId == Guid.Empty || this.activePackage.GetSubPackages()[packageId].rYzD().ContainsKey(moduleId))
          return true;
      }
      foreach (IzY.trvN current in this.packageList)
      {
        if (current.Key.Equals(packageId))
        {
          // With skipOwnPackage the package's own entry is ignored, so only sub-package copies
          // held by other packages count.
          if (skipOwnPackage)
            continue;
          // A matching top-level entry decides the answer at once; later packages are not checked
          // for the module.
          return moduleId == Guid.Empty || current.Value.rYzD().ContainsKey(moduleId);
        }
        if (current.GetSubPackages().ContainsKey(packageId))
        {
          if (moduleId == Guid.Empty || current.GetSubPackages()[packageId].rYzD().ContainsKey(moduleId))
            return true;
        }
      }
      return false;
    }

    public SzW.rz2 yFs3(
      Guid packageId,
      Guid moduleId = new Guid() ,
      SzW.rz2 packageInfo = null)
    {
      SzW.rz2 simpleInfo;
      Hz3.Machine_ key = new Hz3.Machine_(packageId, moduleId);
      // A key already on the resolving stack means the callback is re-entering for the same
      // package and module; returning null here stops the recursion instead of calling the
      // callback again.
      if (this.resolving.Contains(key))
        return (SzW.rz2) null;
      try
      {
        this.resolving.Push(key);
        // Without a resolve callback nothing is resolved and null is returned.
        simpleInfo = this.resolveMethod != null ? this.resolveMethod(key, packageInfo) : null;
        if (simpleInfo != null)
          this.SetActiveValue(packageId, moduleId, simpleInfo);
      }
      finally
      {
        // Popped in finally so a throwing callback never leaves its key on the stack, which would
        // otherwise make later requests for that key return null forever.
        this.resolving.Pop();
      }
      return simpleInfo;
    }

    /// <summary>
    /// Returns all the modules in a package container
    /// </summary>
    /// <param name="packageId">id of main package or subpackage</param>
    /// <returns></returns>
    public IEnumerable<SzW.rz2> znrj(Guid packageId)
    {
      // The package is taken from the store when enumeration starts, not when the method is
      // called.
      IzY.trvN entry = this.packages[packageId];
      // The package-level value comes first, followed by the package-level value of each
      // sub-package; module values are not yielded.
      yield return entry.Value.HYza();
      foreach (KeyValuePair<Guid, Jzi.azX> subPackage in entry.GetSubPackages())
        yield return subPackage.Value.HYza();
    }

    /// <summary>
    /// Return a Interface with animation support,
    /// this method only will return implemented animation support class IPackageHolder, so the interface itself doenst provider animation
    /// </summary>
    /// <param name="packageId">key of the package to return</param>
    /// <param name="moduleId">package id belonging to the key, empty Guid if trying to query the base package</param>
    /// <returns></returns>
    public UreI.mre9 rFsY(Guid packageId, Guid moduleId = new Guid()) => (UreI.mre9) Kzq.xzu.tYz9(this, packageId, moduleId, null);

    public void Dispose()
    {
    }

    private bool IsNotContained(KeyValuePair<Guid, Jzi.azX> subPackage)
    {
      Guid packageId = subPackage.Key;
      Guid zeroGuid = new Guid();
      return !this.ContainsKey(packageId, zeroGuid);
    }

    private partial class trvN
    {
        private readonly Guid packageId;
        /// <summary>
        /// Inner map
        /// </summary>
        private readonly Jzi.azX holder;

        private readonly Dictionary<Guid, Jzi.azX> subHolders;

        public Guid Key       => this.packageId;

        public Jzi.azX Value => this.holder;

        public Dictionary<Guid, Jzi.azX> GetSubPackages() => this.subHolders;
    }
  }
}
