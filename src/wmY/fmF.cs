/*
 * Holds lxxp styles keyed by state name. A style can be stored directly from name/style pairs or
 * queued through the pending-styles constructor. Queued styles stay out of StateStyles,
 * enumeration, equality, hashing and Copy until isLL moves them in under their own Name. Equality
 * and hashing look only at the stored style values.
 */
using gzw;
using HxxX;
using oP8;
using OxdA;
using System.Collections;
using System.Collections.Generic;
using Wgh;
using Xxsz;

namespace wmY
{
    public class fmF : IEnumerable<lxxp>, IEnumerable, txdH
    {
        private readonly Dictionary<string, lxxp> stateStyles;
        /// <summary>
        /// Null unless the pending-styles constructor stored a list. isLL empties it back to null.
        /// </summary>
        private List<lxxp> unappliedStyles;

        public Dictionary<string, lxxp> StateStyles => stateStyles;

        public fmF()
        {
            stateStyles = new Dictionary<string, lxxp>();
        }

        public fmF(IEnumerable<ValueTypes.ValuePair<string, lxxp>> states)
        {
            stateStyles = new Dictionary<string, lxxp>();
            foreach (var tuple in states)
            {
                // Pairs go straight into the dictionary, bypassing the private indexer. Names on
                // the styles are not rewritten, null styles are kept, and a repeated name keeps
                // its last style.
                StateStyles[tuple.First] = tuple.Second;
            }
        }

        public fmF(IEnumerable<lxxp> pendingStyles)
        {
            stateStyles = new Dictionary<string, lxxp>();
            var list = pendingStyles.ITqD<lxxp>();
            // The list is kept only when zgc.PTqx accepts it. Otherwise nothing is queued and isLL
            // has no effect.
            if (zgc.PTqx<lxxp>(list))
            {
                unappliedStyles = list;
            }
        }

        public void isLL()
        {
            if (unappliedStyles == null)
                return;
            foreach (var style in unappliedStyles)
            {
                // Keyed by each style's own Name, so two queued styles with the same name leave
                // only the later one. Setting the field to null afterwards keeps a second call
                // from reapplying them.
                StateStyles[style.Name] = style;
            }
            unappliedStyles = null;
        }

        private lxxp this[string name]
        {
            get
            {
                // Passes null as the fallback for a name with no entry.
                return zgc.jT4N<string, lxxp>(StateStyles, name, (lxxp)null);
            }
            set
            {
                // Removing first means that assigning null deletes the entry. Otherwise the style
                // takes the key as its Name unless fxsm.Vmm5 holds for it.
                StateStyles.Remove(name);
                if (value == null)
                    return;
                if (!fxsm.Vmm5(value))
                    value.Name = name;
                StateStyles[name] = value;
            }
        }

        /// <summary>The style of a state, stored under the state's name.</summary>
        public lxxp this[Quaratia.Platform.ObjectPersistanceContext.IxStyleState state]
        {
            get { return this[kmJ.Amk.Name(state)]; }
            set { this[kmJ.Amk.Name(state)] = value; }
        }

        public bool csLz()
        {
            return zgc.All<lxxp>(StateStyles.Values, fxsm.ummn);
        }

        public bool IsEmpty()
        {
            // Emptiness is judged by testing every style with fxsm.SmmS, not by counting entries.
            return zgc.All<lxxp>(StateStyles.Values, fxsm.SmmS);
        }

        public bool Dszw()
        {
            return zgc.WTqi<lxxp>(StateStyles.Values, fxsm.immU);
        }

        public static bool op_Equality(object a, object b)
        {
            switch (a)
            {
                case null:
                    break;
                default:
                    // A null a is equal only to a null b. For anything else, both arguments are
                    // cast to fmF, so a value of another type throws.
                    return ((fmF)a).Qszt((fmF)b);
            }
            return b == null;
        }

        public static bool op_Inequality(object a, object b)
        {
            return !op_Equality(a, b);
        }

        public override bool Equals(object a)
        {
            return this.Qszt(a as fmF);
        }

        public bool Qszt(fmF a)
        {
            switch (a)
            {
                case null:
                    break;
                default:
                    // Only the style values are compared; the state names they are stored under
                    // are not.
                    return this.StateStyles.Values.LTqb<lxxp>((IEnumerable<lxxp>)a.StateStyles.Values, false);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // The expression parses as (current * 397) ^ hash. For example, one style with hash 5
            // gives 397 ^ 5 = 392. The result follows the dictionary's enumeration order.
            return this.StateStyles.Values.OT4v<lxxp, int>(1, (current, style) => current * 397 ^ style.GetHashCode());
        }

        public object Copy(qzn newOwner = null)
        {
            return (object)new fmF((IEnumerable<ValueTypes.ValuePair<string, lxxp>>)zgc.Select<KeyValuePair<string, lxxp>, ValueTypes.ValuePair<string, lxxp>>(this.StateStyles, (YgM.igb<KeyValuePair<string, lxxp>, ValueTypes.ValuePair<string, lxxp>>)(x =>
            {
                string key = x.Key;
                // When no owner is given, each copy gets the owner returned by its source style's
                // Vmsi.
                lxxp obj = (lxxp)x.Value.Copy(newOwner ?? x.Value.Vmsi());
                return new ValueTypes.ValuePair<string, lxxp>(key, obj);
            })));
        }

        public void wszh(Oxxk.dxxN a)
        {
            // Loops over a list built by ITqD, so removing entries does not alter the dictionary
            // while it is being enumerated.
            foreach (KeyValuePair<string, lxxp> pair in this.StateStyles.ITqD<KeyValuePair<string, lxxp>>())
            {
                if (pair.Value == null)
                    StateStyles.Remove(pair.Key);
                else
                {
                    // omBQ is cleared on each style before mCyL runs on it.
                    pair.Value.omBQ = false;
                    pair.Value.mCyL(a);
                }
            }
        }

        public IEnumerator<lxxp> GetEnumerator()
        {
            // Yields the live dictionary values, so changing StateStyles during the loop makes the
            // dictionary enumerator throw.
            foreach (lxxp style in StateStyles.Values)
                yield return style;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (System.Collections.IEnumerator)GetEnumerator();
        }
    }
}
