/*
 * Loads packages from a document file, caches them under pairs of Guids, and provides helpers
 * around that flow. BoU loads through Dop.i0do and keeps a stack of the pairs being loaded, so a
 * re-entrant request for the same pair returns null; it stores results only when caching is on.
 * eBx is a keyed cache in which each entry keeps a dictionary of the other values looked up while
 * it was the current entry. When its bl0 store reports a removed entry that is no longer
 * reachable, eBx raises T0Hf with the related values that became unreferenced. qBK lazily turns
 * package ids into QBM pairs, and OBD turns bindings into kmo records and round-trips objects as
 * byte arrays held under a string key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.GarbageCollection;
using DalvoBex;
using CmB;
using do2;
using dxdh;
using gzw;
using hzT;
using hzV;
using Jr9;
using Lg5;
using lzI;
using Nlc;
using NJk;
using AppRuntime;
using oBS;
using ooP;
using pxdB;
using pxsC;
using qoX;
using Rln;
using Wgh;
using wxDc;
using YJv;
namespace Oog
{
    internal class BoU : xz1, IDisposable
    {
        private readonly Dop file;
        private readonly bool cacheEnabled;
        /// <summary>
        /// Filled by Load and by the indexer setter. The indexer reads it only when cacheEnabled is
        /// true, while ContainsKey consults it regardless of the flag.
        /// </summary>
        private readonly Dictionary<CzP, qzn> loaded = new Dictionary<CzP, qzn>();
        /// <summary>
        /// Holds the pairs currently being loaded, innermost on top. zCY7 checks it to stop a load
        /// that asks for its own pair again.
        /// </summary>
        private readonly Stack<CzP> loading = new Stack<CzP>();
        public Dop File
        {
            get
            {
                return this.file;
            }
        }
        public bool M0Hg()
        {
            return this.cacheEnabled;
        }
        public BoU(Dop file, bool cacheEnabled)
        {
            this.file = file;
            this.cacheEnabled = cacheEnabled;
        }
        public void Dispose()
        {
        }
        /// <summary>
        /// With caching off, the getter returns null even for a pair the setter stored, so callers
        /// must fall back to zCY7. The setter stores whatever the flag says.
        /// </summary>
        public qzn this[Guid key, Guid subKey]
        {
            get
            {
                CzP guidPair = new CzP(key, subKey);
                if (!this.M0Hg())
                {
                    return null;
                }
                return zgc.jT4N<CzP, qzn>(this.loaded, guidPair, null);
            }
            set
            {
                this.loaded[new CzP(key, subKey)] = value;
            }
        }
        private qzn Load(CzP guidPair, qzn root)
        {
            // The loader receives this instance, so any lookups it makes through it see the same
            // cache and loading stack.
            qzn result = this.File.i0do(guidPair.Key, true, this, guidPair.Fmtu(), root);
            if (this.M0Hg())
            {
                this.loaded[guidPair] = result;
            }
            return result;
        }
        /// <summary>
        /// Answers straight from the dictionary, so it can return true while the indexer returns
        /// null because caching is off.
        /// </summary>
        public bool ContainsKey(Guid key, Guid subKey = default(Guid), bool unused = false)
        {
            return this.loaded.ContainsKey(new CzP(key, subKey));
        }
        public qzn zCY7(Guid key, Guid subKey = default(Guid), qzn root = null)
        {
            CzP guidPair = new CzP(key, subKey);
            // Example: if loading pair (A, empty) leads to another zCY7(A) before it finishes, the
            // inner call finds the pair on the stack and returns null instead of recursing.
            if (this.loading.Contains(guidPair))
            {
                return null;
            }
            qzn result;
            try
            {
                // Pushing before Load and popping in finally keeps the stack balanced even when
                // the loader throws.
                this.loading.Push(guidPair);
                result = this.Load(new CzP(key, subKey), root);
            }
            finally
            {
                this.loading.Pop();
            }
            return result;
        }
        /// <summary>
        /// Reads only the cache through the indexer, so it yields null when caching is off or the
        /// pair was never stored. A cached value that is not an IPackage makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public IPackage DCYw(Guid key, Guid subKey = default(Guid))
        {
            return (IPackage)this[key, subKey];
        }
        public void Clear()
        {
            throw new InvalidOperationException();
        }
    }
}
namespace xo1
{
    public static class Mo5
    {
        /// <summary>
        /// Casts diagram to jxdc, so any other object throws InvalidCastException. Keeps only the
        /// oJ2 objects whose X0TH() is null, in DiagramObjects order or reversed; the query is lazy
        /// and runs again on each enumeration.
        /// </summary>
        public static IEnumerable<oJ2> x0HQ(this object diagram, bool reverse = false)
        {
            IEnumerable<oJ2> enumerable = from obj in ((jxdc)diagram).DiagramObjects.OfType<oJ2>()
                                          where obj.X0TH() == null
                                          select obj;
            if (!reverse)
            {
                return enumerable;
            }
            return enumerable.Reverse<oJ2>();
        }
    }
}
namespace MBA
{
    public class eBx<TKey, TValue> : loI<TKey, TValue>, IDisposable where TValue : class
    {
        /// <summary>
        /// Created with the constructor's capacity; its removal notifications go to OnEntryRemoved.
        /// </summary>
        private readonly bl0<TKey, Entry> recentEntries;
        /// <summary>
        /// Holds every entry created by x0HH; b0HV and ContainsKey search it in order.
        /// </summary>
        private readonly brh<Entry> entries;
        private readonly Func<TKey, TValue> valueFactory;
        private bool isScoped = false;
        /// <summary>
        /// Receives the values that lookups find. Between B0HF and disposal of its result, isScoped
        /// is true and this is a temporary entry that is not in entries.
        /// </summary>
        private Entry currentEntry = null;
        public event EventHandler<voh<TKey, TValue>> T0Hf;
        private void RaiseRemoved(voh<TKey, TValue> args)
        {
            if (this.T0Hf != null)
            {
                this.T0Hf(this, args);
            }
        }
        public eBx(int capacity = 10, Func<TKey, TValue> valueFactory = null)
        {
            this.recentEntries = new bl0<TKey, Entry>(capacity, null, false);
            this.recentEntries.kTRP(new EventHandler<glY<TKey, Entry>>(this.OnEntryRemoved));
            this.entries = new brh<Entry>();
            this.valueFactory = valueFactory;
        }
        /// <summary>
        /// The entry leaves entries first, so the ContainsKey checks that follow see the collection
        /// without it. The event fires only if the key is no longer reachable through another entry
        /// or the scope entry. The orphan list then holds the removed entry's related pairs whose
        /// keys nothing else reaches.
        /// </summary>
        private void OnEntryRemoved(object sender, glY<TKey, Entry> args)
        {
            Entry entry = args.Value;
            this.entries.Remove(args.Value);
            if (!this.ContainsKey(args.Key, false))
            {
                List<KeyValuePair<TKey, TValue>> orphaned = (from pair in entry.GetRelated()
                                                             where this.IsUnreferenced(pair)
                                                             select pair).ToList<KeyValuePair<TKey, TValue>>();
                this.RaiseRemoved(new voh<TKey, TValue>(args.Key, args.Value.Value, orphaned));
            }
        }
        public void x0HH(TKey key, TValue value)
        {
            // Reuses an existing entry for the key and replaces its value, otherwise adds a new
            // entry to both collections. Either way it becomes currentEntry, so later lookups
            // record their results under it.
            Entry entry = this.recentEntries[key];
            if (entry == null)
            {
                entry = new Entry(key, value);
                this.entries.Add(entry);
                this.recentEntries[key] = entry;
            }
            else
            {
                entry.Value = value;
            }
            this.currentEntry = entry;
        }
        public void Clear()
        {
            foreach (TKey key in zgc.ITqD<TKey>(this.recentEntries.bTRR()))
            {
                Entry entry = this.recentEntries[key];
                this.entries.Remove(entry);
                this.recentEntries.Remove(key);
            }
            this.entries.Clear();
            this.recentEntries.Clear();
            this.currentEntry = null;
        }
        /// <summary>
        /// packageHolder is read only on disposal, so the caller can fill slot 0 inside the scope;
        /// if the slot is still null, nothing is stored. If x0HH does not run at disposal,
        /// currentEntry stays on the temporary entry afterwards.
        /// </summary>
        public IDisposable B0HF(TKey key, TValue[] packageHolder)
        {
            this.isScoped = true;
            this.currentEntry = new Entry(key, default(TValue));
            return new Disposables.DisposableAction(new Ogg(() =>
            {
                if (packageHolder[0] != null)
                {
                    this.x0HH(key, packageHolder[0]);
                }
                this.isScoped = false;
            }), null);
        }
        public TValue this[TKey key]
        {
            get
            {
                return this.b0HV(key, false);
            }
            set
            {
                // Requires currentEntry to have been set by x0HH or B0HF. The value goes into that
                // entry's related dictionary, not into a top-level entry.
                this.currentEntry.GetRelated()[key] = value;
            }
        }
        public TValue b0HV(TKey key, bool promote = false)
        {
            TValue result = default(TValue);
            // First pass looks for an entry whose own key matches; the loop keeps going past a
            // match whose value is null.
            foreach (Entry entry in this.entries)
            {
                if (entry.Key.Equals(key))
                {
                    result = entry.Value;
                }
                if (result != null)
                {
                    break;
                }
            }
            // While scoped, values recorded in the temporary entry are checked next.
            if (this.isScoped && result == null)
            {
                result = zgc.jT4N<TKey, TValue>(this.currentEntry.GetRelated(), key, default(TValue));
            }
            if (result == null)
            {
                // Last pass searches the related dictionaries of the entries in order, and the
                // first non-null value wins.
                foreach (Entry entry in this.entries)
                {
                    result = zgc.jT4N<TKey, TValue>(entry.GetRelated(), key, default(TValue));
                    if (result != null)
                    {
                        break;
                    }
                }
            }
            if (result != null)
            {
                // Example: if entry A has related key K, b0HV(K) finds K in A. With promote false,
                // K is also recorded under currentEntry; with promote true, x0HH makes K an entry
                // of its own and the current one.
                if (promote)
                {
                    this.x0HH(key, result);
                }
                else
                {
                    this.currentEntry.GetRelated()[key] = result;
                }
            }
            return result;
        }
        public bool ContainsKey(TKey key, bool ignoreOwnKeys = false)
        {
            // With ignoreOwnKeys, an entry whose own key matches is skipped completely, including
            // its related dictionary, so only other entries and the scope entry count.
            if (this.isScoped && this.currentEntry.GetRelated().ContainsKey(key))
            {
                return true;
            }
            foreach (Entry entry in this.entries)
            {
                if (entry.Key.Equals(key))
                {
                    if (ignoreOwnKeys)
                    {
                        continue;
                    }
                    return true;
                }
                if (entry.GetRelated().ContainsKey(key))
                {
                    return true;
                }
            }
            return false;
        }
        public TValue zCY7(TKey key)
        {
            // Requires the factory passed to the constructor. A null result is returned without
            // being recorded.
            TValue value = this.valueFactory(key);
            if (value != null)
            {
                this.currentEntry.GetRelated()[key] = value;
            }
            return value;
        }
        public void Dispose()
        {
        }
        /// <summary>
        /// OnEntryRemoved calls this after the removed entry has already left entries.
        /// </summary>
        private bool IsUnreferenced(KeyValuePair<TKey, TValue> pair)
        {
            return !this.ContainsKey(pair.Key, false);
        }
        /// <summary>
        /// related holds values looked up while this entry was current, keyed by their own keys.
        /// </summary>
        private class Entry
        {
            private TKey key;
            private TValue value;
            private Dictionary<TKey, TValue> related;
            public Entry(TKey key, TValue value)
            {
                this.Key = key;
                this.Value = value;
                this.SetRelated(new Dictionary<TKey, TValue>());
            }
            public TKey Key
            {
                get
                {
                    return this.key;
                }
                private set
                {
                    this.key = value;
                }
            }
            public TValue Value
            {
                get
                {
                    return this.value;
                }
                set
                {
                    this.value = value;
                }
            }
            public Dictionary<TKey, TValue> GetRelated()
            {
                return this.related;
            }
            private void SetRelated(Dictionary<TKey, TValue> related)
            {
                this.related = related;
            }
        }
    }
}
namespace oBS
{
    public class QBM
    {
        private readonly Guid packageId;
        private readonly qzn package;
        public QBM(Guid packageId, qzn package)
        {
            this.packageId = packageId;
            this.package = package;
        }
        public Guid PackageId
        {
            get
            {
                return this.packageId;
            }
        }
        public qzn D0Hr()
        {
            return this.package;
        }
    }
}
namespace SBe
{
    public class qBK : IEnumerable<QBM>, IEnumerable
    {
        private readonly Dop file;
        private readonly IEnumerable<Guid> packageIds;
        public qBK(Dop file, IEnumerable<Guid> packageIds)
        {
            this.packageIds = packageIds;
            this.file = file;
        }
        /// <summary>
        /// Each enumerator walks packageIds from the start and loads nothing until Current is read.
        /// </summary>
        public IEnumerator<QBM> GetEnumerator()
        {
            return new qBK.PackageEnumerator(this);
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        private class PackageEnumerator : IEnumerator<QBM>, IEnumerator, IDisposable
        {
            private readonly qBK owner;
            private readonly IEnumerator<Guid> ids;
            public PackageEnumerator(qBK owner)
            {
                this.owner = owner;
                this.ids = owner.packageIds.GetEnumerator();
            }
            public void Reset()
            {
                this.ids.Reset();
            }
            public QBM Current
            {
                get
                {
                    // Every read of Current looks up and loads again, since nothing is kept. An id
                    // that Q09P().Wm04 does not find yields null rather than being skipped, so
                    // consumers can receive null items.
                    Guid id = this.ids.Current;
                    if (this.owner.file.Q09P().Wm04(id) == null)
                    {
                        return null;
                    }
                    // The load runs inside the scope returned by pClX(GCLevel.Normal), which is
                    // disposed once the QBM is built.
                    using (AppHost.Services.pClX(GCLevel.Normal))
                    {
                        return new QBM(id, this.owner.file.i0do(id, true, null, default(Guid), null));
                    }
                }
            }
            object IEnumerator.Current
            {
                get
                {
                    return this.Current;
                }
            }
            public void Dispose()
            {
            }
            public bool MoveNext()
            {
                return this.ids.MoveNext();
            }
        }
    }
}
namespace eBW
{
    public abstract class OBD
    {
        public static kmo E0Hz(BJN binding)
        {
            kmo result = new kmo();
            // An empty binding gives an empty kmo. Otherwise the kmo holds the type as an int and
            // PTAL's value, plus one entry for Instance, Collection or Driven; other types get
            // only the first two.
            if (binding.IsEmpty())
            {
                return result;
            }
            result.Add(FxDB.bJku(96274), (int)binding.Type);
            result.Add(FxDB.bJku(80194), binding.PTAL());
            switch (binding.Type)
            {
                case DataType.Instance:
                    result.Add(FxDB.bJku(36712), binding.cTAz());
                    break;
                case DataType.Collection:
                    result.Add(FxDB.bJku(85148), LxHj.emQX(binding.aTjw()));
                    break;
                case DataType.Driven:
                    result.Add(FxDB.bJku(313798), new FzG(binding.gTjt()));
                    break;
            }
            return result;
        }
        public static gxsT j0Fh(object file, object key, object root)
        {
            // Null is returned when nothing is stored under the key or the stored value is not a
            // byte array.
            byte[] data = AppHost.Services.qCt5().fC6y().BvRB((string)key) as byte[];
            if (data == null)
            {
                return null;
            }
            // The stream over the bytes is read-only. When a root is given, it is passed both as
            // itself and through aCAs(); otherwise both arguments are null.
            MemoryStream contents = new MemoryStream(data, false);
            qzn rootObject = (qzn)root;
            return ((Dop)file).e0dd(contents, rootObject, true, rootObject?.aCAs());
        }
        /// <summary>Stores an object on the clipboard as bytes under key, for j0Fh to read back.</summary>
        public static void d0Ft(object value, object key)
        {
            Stream stream = AppHost.Services.WClT();
            // value must be a gxsT or the cast throws. fmMN is called on the writer before
            // ObjectPersistence.Save writes it into the stream.
            zzz.yzm writer = new zzz.yzm((gxsT)value, null);
            writer.fmMN();
            global::Quaratia.Platform.ObjectPersistence.Save(writer, stream);
            I2Z.b24 dataObject = new I2Z.b24(true);
            // The stream's content is converted by KVB.pVo.oT3o and stored under the same key that
            // j0Fh later passes to BvRB.
            dataObject.gvR4((string)key, KVB.pVo.oT3o(stream));
            AppHost.Services.qCt5().mCnH(dataObject);
        }
    }
}
