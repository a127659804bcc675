using System.Collections;
using System.Collections.Generic;

namespace CmB
{
    /// <summary>
    /// A dictionary of stored values (build C), the twin of build B's <c>ElI.PersistMap</c>: the
    /// object node of the value tree, keyed by strings or by key values (<see cref="uxsR.yxs6"/>).
    /// </summary>
    public class kmo : QxsL.kxsj, IEnumerable<KeyValuePair<uxsR.yxs6, QxsL.kxsj>>
    {
        /// <summary>
        /// Keys are either strings or key values held side by side. A null value removes the key
        /// instead of storing null, so lookups never return a stored null.
        /// </summary>
        private readonly Dictionary<object, QxsL.kxsj> values = new Dictionary<object, QxsL.kxsj>();

        private void SetValue(uxsR.yxs6 key, QxsL.kxsj val)
        {
            if (val != null) this.values[key] = val;
            else this.values.Remove(key);
        }

        public void CszB(string key, QxsL.kxsj val)
        {
            if (val != null) this.values[key] = val;
            else this.values.Remove(key);
        }

        public void Add(uxsR.yxs6 key, QxsL.kxsj val) { this.SetValue(key, val); }

        public void Add(string key, QxsL.kxsj val) { this.CszB(key, val); }

        /// <summary>
        /// A string key value is looked up under its string form, so the keys dsz8 gives back
        /// find entries stored through the string overloads (as build B's PersistMap.GetValue).
        /// </summary>
        public QxsL.kxsj aszJ(uxsR.yxs6 key)
        {
            QxsL.kxsj ret;
            Scalars.ScalarValue scalar = key as Scalars.ScalarValue;
            if (scalar == null || scalar.Type != Quaratia.Platform.ObjectPersistanceContext.ScalarType.String)
            {
                this.values.TryGetValue(key, out ret);
            }
            else
            {
                this.values.TryGetValue((string)key, out ret);
            }
            return ret;
        }

        public QxsL.kxsj Vszu(string key)
        {
            QxsL.kxsj ret;
            this.values.TryGetValue(key, out ret);
            return ret;
        }

        /// <summary>
        /// String keys are converted to key values on the way out, so callers see one key type
        /// whatever overload stored the entry.
        /// </summary>
        public IEnumerable<uxsR.yxs6> dsz8()
        {
            foreach (object key in this.values.Keys)
            {
                yield return ToKey(key);
            }
        }

        public int Count
        {
            get { return this.values.Count; }
        }

        private static uxsR.yxs6 ToKey(object key)
        {
            return (key as uxsR.yxs6) ?? (uxsR.yxs6)(QxsL.kxsj)(string)key;
        }

        IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

        public IEnumerator<KeyValuePair<uxsR.yxs6, QxsL.kxsj>> GetEnumerator()
        {
            foreach (KeyValuePair<object, QxsL.kxsj> x in this.values)
            {
                yield return new KeyValuePair<uxsR.yxs6, QxsL.kxsj>(ToKey(x.Key), x.Value);
            }
        }
    }
}
