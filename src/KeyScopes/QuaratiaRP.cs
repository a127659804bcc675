/*
 * Tracks a global string key that nested scopes extend, isolate or rewind, and stores a value per
 * key under stacked override layers. KeyScope keeps CurrentKey and a stack of earlier keys in
 * static fields that all callers share. Enter, Isolate and ReturnTo each change that state and
 * return a DisposableAction whose Dispose puts it back, so restoring depends on scopes being
 * disposed in reverse order of opening. While overridden, OverridableValue reads and writes in a
 * map chosen first by the top override id and then by the inherited CurrentKey, and it fills
 * missing entries from the base value through an optional converter. DisposableGroup collects
 * several such disposables so they can be disposed together.
 */
using System;
using System.Collections.Generic;
using Disposables;
using KeyScopes;

namespace KeyScopes
{
    public class KeyScope
    {
        /// <summary>
        /// Holds the keys that were current before each Enter. It is static, so every caller and
        /// every subclass instance shares one stack until Isolate swaps in a new one.
        /// </summary>
        protected static Stack<string> keyStack;
        /// <summary>
        /// Starts at 0 and is static, so the ids it produces are unique across all callers rather
        /// than per instance.
        /// </summary>
        private static int nextId;

        static KeyScope()
        {
            keyStack = new Stack<string>();
            CurrentKey = "";
        }

        public static string CurrentKey { get; private set; }

        public static int NextId()
        {
            // Returns the value before incrementing, so the first call yields 0 and the second
            // yields 1.
            int id = nextId;
            nextId = id + 1;
            return id;
        }

        /// <summary>
        /// Makes key current over a new empty stack, so code inside cannot pop outer keys.
        /// Disposing restores both the old key and the old stack object. A key that is not a string
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public static IDisposable Isolate(object key)
        {
            string oldKey = CurrentKey;
            Stack<string> oldStack = keyStack;
            CurrentKey = (string)key;
            keyStack = new Stack<string>();
            return new DisposableAction(() =>
            {
                CurrentKey = oldKey;
                keyStack = oldStack;
            }, null);
        }

        /// <summary>
        /// Pops keys into removedKeys until one equals key. For example, with the stack "", "a",
        /// "ab" (top last) and key "a", it pops "ab" and then "a". Dispose pops removedKeys and
        /// pushes "a" and then "ab" back, which restores the original order and the previous key.
        /// </summary>
        public static IDisposable ReturnTo(object key)
        {
            string oldKey = CurrentKey;
            CurrentKey = (string)key;
            Stack<string> removedKeys = new Stack<string>();
            while (Wgh.zgc.PTqx<string>(keyStack))
            {
                removedKeys.Push(keyStack.Pop());
                if (removedKeys.Peek() == (string)key)
                {
                    break;
                }
            }
            return new DisposableAction(() =>
            {
                CurrentKey = oldKey;
                while (Wgh.zgc.PTqx<string>(removedKeys))
                {
                    keyStack.Push(removedKeys.Pop());
                }
            }, null);
        }

        /// <summary>
        /// For example, with CurrentKey "a", Enter("b") pushes "a" and makes the key "ab", and
        /// disposing pops "a" back. When the top of the stack already equals CurrentKey, it returns
        /// null and changes nothing.
        /// </summary>
        public static IDisposable Enter(object suffix)
        {
            if (Wgh.zgc.PTqx<string>(keyStack) && keyStack.Peek() == CurrentKey)
            {
                return null;
            }
            keyStack.Push(CurrentKey);
            CurrentKey = string.Concat(CurrentKey, (string)suffix);
            // The pop relies on this call's push still being on top when the scope is disposed.
            return new DisposableAction(() => CurrentKey = keyStack.Pop(), null);
        }
    }
}

namespace Overrides
{
    public partial class OverridableValue<T> : KeyScope
    {
        /// <summary>
        /// Read when no override is active. Convert also uses it as the source for every override
        /// entry that is created or reset.
        /// </summary>
        private T baseValue;
        /// <summary>
        /// Maps each override id to a map from scope key to that scope's value.
        /// </summary>
        private readonly Dictionary<int, Dictionary<string, T>> overrideMaps;
        /// <summary>
        /// Holds the active override ids. The top id selects the map that Value reads and writes.
        /// </summary>
        private readonly Stack<int> overrideIds;
        private bool overridden;
        /// <summary>
        /// Set by the latest Override call, even to null, and then used for entries in every layer.
        /// </summary>
        private YgM.igb<T, T> converter;
        /// <summary>
        /// When this is false, Apply ignores a request whose only matching flag is Reset.
        /// </summary>
        private readonly bool allowReset;

        public OverridableValue(T value, bool allowReset = true)
        {
            overrideIds = new Stack<int>();
            overrideMaps = new Dictionary<int, Dictionary<string, T>>();
            baseValue = value;
            this.allowReset = allowReset;
        }

        public T BaseValue
        {
            get { return baseValue; }
        }

        /// <summary>
        /// Build C's name for the <see cref="BaseValue"/> getter.
        /// </summary>
        public T WTWZ()
        {
            return baseValue;
        }

        /// <summary>
        /// Build C's name for <see cref="AllValues"/>.
        /// </summary>
        public IEnumerable<T> qTWP()
        {
            return AllValues();
        }

        /// <summary>
        /// Build C's name for the <see cref="CurrentOverrideId"/> getter.
        /// </summary>
        public int LTW7()
        {
            return CurrentOverrideId;
        }

        /// <summary>
        /// Build C's name for <see cref="ForEachValue"/>.
        /// </summary>
        public void dTWG(int overrideId, ugr.Callback<T> action)
        {
            ForEachValue(overrideId, action);
        }

        /// <summary>
        /// Build C's name for <see cref="Apply"/>.
        /// </summary>
        public void fTWE(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest info, YgM.igb<T, T> convert = null)
        {
            Apply(info, convert);
        }

        private Dictionary<string, T> CurrentMap
        {
            get
            {
                // Creates maps lazily, so even a read can add entries. With no active id, the map
                // key is -1.
                if (!overrideMaps.ContainsKey(CurrentOverrideId))
                {
                    overrideMaps[CurrentOverrideId] = new Dictionary<string, T>();
                }
                Dictionary<string, T> map = overrideMaps[CurrentOverrideId];
                if (!map.ContainsKey(CurrentKey))
                {
                    // A key seen for the first time starts at the converted base value, so each
                    // scope begins from the same point and later writes stay local to it.
                    map[CurrentKey] = Convert(WTWZ());
                }
                return map;
            }
        }

        public IEnumerable<T> AllValues()
        {
            return Wgh.zgc.ATqM<Dictionary<string, T>, T>(overrideMaps.Values, map => map.Values, false);
        }

        public int CurrentOverrideId
        {
            get
            {
                if (!Wgh.zgc.PTqx<int>(overrideIds))
                {
                    return -1;
                }
                return overrideIds.Peek();
            }
        }

        public bool Overridden
        {
            get { return overridden; }
            private set { overridden = value; }
        }

        public T Value
        {
            get
            {
                // Without an override, reads go straight to baseValue and create no map entry.
                if (!Overridden)
                {
                    return baseValue;
                }
                return CurrentMap[CurrentKey];
            }
            set
            {
                if (Overridden)
                {
                    // Writes during an override change only the current scope's entry in the top
                    // layer and leave baseValue untouched.
                    CurrentMap[CurrentKey] = value;
                    return;
                }
                baseValue = value;
            }
        }

        private T Convert(T value)
        {
            if (converter != null)
            {
                return converter(value);
            }
            return value;
        }

        public void Override(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest info, YgM.igb<T, T> convert = null)
        {
            // Pushes info.Id so that CurrentOverrideId equals it. A new empty map then replaces
            // any map already stored under that id.
            converter = convert;
            Overridden = true;
            overrideIds.Push(info.Id);
            overrideMaps[CurrentOverrideId] = new Dictionary<string, T>();
        }

        public void Disable(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest info)
        {
            // Without IsForced, only the top layer can be disabled.
            if (!info.IsForced && info.Id != CurrentOverrideId)
            {
                return;
            }
            if (!info.IsForced || info.Id == CurrentOverrideId)
            {
                overrideIds.Pop();
                // Overridden is recomputed from the ids left on the stack.
                Overridden = Wgh.zgc.PTqx<int>(overrideIds);
            }
            // With IsForced the map is dropped even when the id was not on top, in which case the
            // stack is left as it was.
            if (info.IsForced)
            {
                overrideMaps.Remove(info.Id);
            }
        }

        public void Enable(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest info)
        {
            // Creates no map, so CurrentMap reuses any map still stored under this id.
            overrideIds.Push(info.Id);
            Overridden = true;
        }

        public void ResetValues(int overrideId, bool byId = false)
        {
            if (!Overridden && !byId)
            {
                return;
            }
            // With byId true, overrideMaps must hold overrideId or the indexer throws
            // KeyNotFoundException. With byId false, the current layer's map is used, and
            // CurrentMap adds CurrentKey to it first.
            Dictionary<string, T> map = byId ? overrideMaps[overrideId] : CurrentMap;
            foreach (string key in Wgh.zgc.ITqD<string>(map.Keys))
            {
                // Each existing key is set back to the converted base value. Keys never seen stay
                // absent.
                map[key] = Convert(baseValue);
            }
        }

        public void ResetAllValues()
        {
            // Resets every stored map through the byId path, including maps whose ids are no
            // longer active.
            foreach (int id in Wgh.zgc.ITqD<int>(overrideMaps.Keys))
            {
                ResetValues(id, true);
            }
        }

        public void ForEachValue(int overrideId, ugr.Callback<T> action)
        {
            if (!Overridden)
            {
                return;
            }
            // Calls action once per scope key in the top layer, and this always includes
            // CurrentKey because CurrentMap adds it.
            Dictionary<string, T> map = CurrentMap;
            foreach (string key in map.Keys)
            {
                action(map[key]);
            }
        }

        /// <summary>
        /// Only the first matching flag is acted on, so the order of these checks matters. The IsHardReset
        /// case resets even when allowReset is false.
        /// </summary>
        public void Apply(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest info, YgM.igb<T, T> convert = null)
        {
            if (info.Override)
            {
                Override(info, convert);
                return;
            }
            if (info.Disable)
            {
                Disable(info);
                return;
            }
            if (info.Enable)
            {
                Enable(info);
                return;
            }
            if (info.IsHardReset())
            {
                ResetValues(info.Id, false);
                return;
            }
            if (info.Reset && allowReset)
            {
                ResetValues(info.Id, false);
            }
        }
    }
}

namespace Disposables
{
    public class DisposableAction : IDisposable
    {
        private readonly Lg5.Ogg action;
        private readonly IDisposable inner;

        public DisposableAction(Lg5.Ogg action, IDisposable inner = null)
        {
            this.action = action;
            this.inner = inner;
        }

        /// <summary>
        /// Calls guard(true) now and guard(false) on dispose, so the flag holds for the length of a
        /// using block. With skip set, it returns null without calling guard.
        /// </summary>
        public static DisposableAction Guard(ugr.Callback<bool> guard, bool skip = false)
        {
            if (skip)
            {
                return null;
            }
            guard(true);
            return new DisposableAction(() => guard(false), null);
        }

        /// <summary>
        /// Calls block(false) now and block(true) on dispose, which is the reverse of Guard. It
        /// does this only when condition is true and otherwise returns null.
        /// </summary>
        public static DisposableAction Block(ugr.Callback<bool> block, bool condition)
        {
            if (!condition)
            {
                return null;
            }
            block(false);
            return new DisposableAction(() => block(true), null);
        }

        public static DisposableAction Swap<T>(ugr.Callback<T> set, T oldValue, T newValue)
        {
            // The same reference, including both values being null, counts as no change, so set is
            // not called and null is returned.
            if ((object)oldValue == (object)newValue)
            {
                return null;
            }
            // Boxed value types fail the reference test and reach Equals instead. For example,
            // Swap(set, 3, 3) returns null without calling set.
            if ((object)oldValue != null && oldValue.Equals(newValue))
            {
                return null;
            }
            set(newValue);
            return new DisposableAction(() => set(oldValue), null);
        }

        public void Dispose()
        {
            // The action runs before inner is disposed.
            action();
            IDisposable disposable = inner;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}

namespace DisposableGroups
{
    public class DisposableGroup : IDisposable
    {
        private readonly List<IDisposable> items;

        public DisposableGroup(params IDisposable[] traps)
        {
            items = new List<IDisposable>();
            AddRange(traps);
        }

        public void Dispose()
        {
            foreach (IDisposable item in Wgh.zgc.eT4D<IDisposable>(items))
            {
                item.Dispose();
            }
        }

        public void AddRange(IEnumerable<IDisposable> traps)
        {
            items.AddRange(Wgh.zgc.ATuf<IDisposable>(traps));
        }

        public void Add(IDisposable trap)
        {
            // Null is skipped, so results of Enter, Guard, Block or Swap that returned null can be
            // added without a check.
            if (trap != null)
            {
                items.Add(trap);
            }
        }
    }
}
