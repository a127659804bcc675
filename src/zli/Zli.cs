/*
 * Maps the IxStyleState enum to yes/no checks, capability queries, internal names and localized
 * names, and keeps a set of per-state styles keyed by name. StyleStateExtensions holds no state:
 * the enum checks compare one value, the object overloads read the Name of a GroupElement, and
 * State sends each state to one query on a Capabilities value. StateStyleCollection keeps styles
 * in a dictionary. Styles passed in as a bare sequence wait in a pending list until
 * ResolvePendingStyles moves them in. That call must come before lookups, comparisons, hashing,
 * copying or enumeration can see them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;
using Err8;
using HrrX;
using Jrkg;
using Kdn;
using oree;
using SzW;
using Vrr4;

namespace zli
{
    /// <summary>
    /// Every method is an extension. For an enum argument the IxStyleState overloads are chosen
    /// over the object ones, because the exact parameter type is a better match than object.
    /// </summary>
    public static class StyleStateExtensions
    {
        #region States

        public static bool Normal(this IxStyleState state)
        {
            return state == IxStyleState.Normal;
        }

        public static bool MouseOver(this IxStyleState state)
        {
            return state == IxStyleState.MouseOver;
        }

        public static bool MouseDown(this IxStyleState state)
        {
            return state == IxStyleState.MouseDown;
        }

        public static bool SelectedFocused(this IxStyleState state)
        {
            return state == IxStyleState.SelectedFocused;
        }

        public static bool HintDisabled(this IxStyleState a)
        {
            return a == IxStyleState.HintDisabled;
        }

        public static bool HintSelected(this IxStyleState a)
        {
            return a == IxStyleState.HintSelected;
        }

        public static bool Hint(this IxStyleState state)
        {
            return state == IxStyleState.Hint;
        }

        public static bool Error(this IxStyleState state)
        {
            return state == IxStyleState.Error;
        }

        public static bool MouseDown(this object style)
        {
            // The cast has no type check, so a style that is not a GroupElement throws
            // InvalidCastException and a null style throws NullReferenceException. A match is
            // either of two names: the qESJ key or the enum's own name.
            return ((GroupElement)style).Name ==fraD.xraI.qESJ(301478) || (((GroupElement)style).Name == (IxStyleState.MouseDown.ToString()));
        }

        public static bool Hint(this object style)
        {
            // Unlike MouseDown, only the name from IxStyleState.Hint.ToString() counts here; the
            // same cast rules apply.
            return ((GroupElement)style).Name == (IxStyleState.Hint.ToString());
        }

        public static bool State(this IxStyleState a, Capabilities b)
        {
            // Each state goes to one query on b. All five custom states share RcmF, MouseDown and
            // Hint go through lrkS, and Normal or any combined state falls to default and returns
            // false.
            switch (a)
            {
                case IxStyleState.MouseOver:
                    return b.MouseOver();
                case IxStyleState.MouseDown:
                    return lrkS.MouseDown(b);
                case IxStyleState.Selected:
                    return b.Selected();
                case IxStyleState.Disabled:
                    return b.Disabled();
                case IxStyleState.Hint:
                    return lrkS.Hint(b);
                case IxStyleState.Focused:
                    return b.Focused();
                case IxStyleState.Error:
                    return b.Error();
                case IxStyleState.Custom5:
                case IxStyleState.Custom4:
                case IxStyleState.Custom3:
                case IxStyleState.Custom2:
                case IxStyleState.Custom1:
                    return b.RcmF();
                default:
                    return false;
            }
        }

        public static string LocalizedName(this IxStyleState a)
        {
            // Each listed state uses the same qESJ key as in Name and passes it through i2JE.
            // Normal, SelectedFocused and SelectedDisabled have no case here, so they return
            // Xre0.zreQ.Tny0 rather than throwing.
            switch (a)
            {
                case IxStyleState.MouseOver:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(347918));
                case IxStyleState.MouseDown:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(347896));
                case IxStyleState.Selected:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(85536));
                case IxStyleState.Disabled:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(85516));
                case IxStyleState.Hint:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(86336));
                case IxStyleState.Focused:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(202978));
                case IxStyleState.Error:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(13144));
                case IxStyleState.Custom1:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(405748));
                case IxStyleState.Custom2:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(405768));
                case IxStyleState.Custom3:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(405788));
                case IxStyleState.Custom4:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(405808));
                case IxStyleState.Custom5:
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(405828));
                default:
                    return Xre0.zreQ.Tny0;
            }
        }

        public static string Name(this IxStyleState state)
        {
            switch (state)
            {
                case IxStyleState.Normal:
                    return fraD.xraI.qESJ(137506);
                case IxStyleState.MouseOver:
                    return fraD.xraI.qESJ(347918);
                case IxStyleState.MouseDown:
                    return fraD.xraI.qESJ(347896);
                case IxStyleState.Selected:
                    return fraD.xraI.qESJ(85536);
                case IxStyleState.Disabled:
                    return fraD.xraI.qESJ(85516);
                case IxStyleState.Hint:
                    return fraD.xraI.qESJ(86336);
                case IxStyleState.Focused:
                    return fraD.xraI.qESJ(202978);
                case IxStyleState.SelectedFocused:
                    return fraD.xraI.qESJ(405848);
                case IxStyleState.SelectedDisabled:
                    return fraD.xraI.qESJ(405882);
                case IxStyleState.Error:
                    return fraD.xraI.qESJ(13144);
                case IxStyleState.Custom1:
                    return fraD.xraI.qESJ(405748);
                case IxStyleState.Custom2:
                    return fraD.xraI.qESJ(405768);
                case IxStyleState.Custom3:
                    return fraD.xraI.qESJ(405788);
                case IxStyleState.Custom4:
                    return fraD.xraI.qESJ(405808);
                case IxStyleState.Custom5:
                    return fraD.xraI.qESJ(405828);
            }
            // States with no case above, such as HintDisabled and HintSelected, end here, so
            // callers must not pass them.
            throw new ArgumentOutOfRangeException(fraD.xraI.qESJ(36000));
        }

        #endregion States
    }
}

namespace nlR
{
    public class StateStyleCollection : IEnumerable<rrra>, jrer
    {
        #region Properties

        /// <summary>
        /// Keyed by style name. The indexer, equality, hashing, Copy, Refresh and enumeration all
        /// read only this dictionary.
        /// </summary>
        private readonly Dictionary<string, rrra> stateStyles;
        /// <summary>
        /// Holds styles from the sequence constructor until ResolvePendingStyles runs. It is null
        /// once they are resolved or when the constructor kept nothing.
        /// </summary>
        private List<rrra> pendingStyles;
        public Dictionary<string, rrra> StateStyles => stateStyles;

        #endregion Properties

        #region Constructors

        public StateStyleCollection()
        {
            stateStyles = new Dictionary<string, rrra>();
        }

        public StateStyleCollection(IEnumerable<ValueTypes.ValuePair<string, rrra>> a)
        {
            stateStyles = new Dictionary<string, rrra>();
            // A later pair with the same First overwrites an earlier one, and the style's own Name
            // is not checked against the key.
            foreach (var item in a)
                StateStyles[item.First] = item.Second;
        }

        public StateStyleCollection(IEnumerable<rrra> a)
        {
            stateStyles = new Dictionary<string, rrra>();
            var styles = FHt.jHD.c2ed(a);
            // The dictionary stays empty here. Styles are kept only when F2en accepts the result
            // of c2ed.
            if (FHt.jHD.F2en(styles))
                pendingStyles = styles;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Keys each pending style by its Name, so when two styles share a name only the last
        /// remains. Clearing the list makes a second call do nothing.
        /// </summary>
        public void ResolvePendingStyles()
        {
            if (pendingStyles == null)
                return;
            foreach (var item in pendingStyles)
                StateStyles[item.Name] = item;

            pendingStyles = null;
        }

        /// <summary>
        /// Private, so only this class reads or writes single entries. Reading a missing key gives
        /// null through the default passed to G21f.
        /// </summary>
        private rrra this[string a]
        {
            get
            {
                return FHt.jHD.G21f(StateStyles, a, null);
            }
            set
            {
                // Removing first means that assigning null deletes the entry instead of storing
                // null. A non-null value is renamed to the key unless DnYg holds for it.
                StateStyles.Remove(a);
                if (value != null)
                {
                    if (!Gryj.sryw.DnYg(value))
                        value.Name = a;
                    StateStyles[a] = value;
                }
            }
        }

        #endregion Methods

        /// <summary>
        /// These three checks test only the dictionary values, so unresolved pending styles do not
        /// count. IsEmpty asks whether every style satisfies anYc, not whether the dictionary has
        /// entries.
        /// </summary>
        public bool AllStylesMatch()
        {
            return FHt.jHD.All<rrra>(StateStyles.Values, Gryj.sryw.pnYI);
        }

        public bool IsEmpty()
        {
            return FHt.jHD.All<rrra>(StateStyles.Values, Gryj.sryw.anYc);
        }

        public bool AnyStyleMatches()
        {
            return FHt.jHD.b2eI<rrra>(StateStyles.Values, Gryj.sryw.jnYE);
        }

        #region Operators

        /// <summary>
        /// Two nulls are equal, and a null left side with a non-null right side is not. A non-null
        /// left side defers to IsEqualTo, which returns false for a null right side.
        /// </summary>
        public static bool operator ==(StateStyleCollection a, StateStyleCollection b)
            => a?.IsEqualTo(b) ?? (object)b == null;

        public static bool operator !=(StateStyleCollection a, StateStyleCollection b)
            => !(a == b);

        public override bool Equals(object a)
            => IsEqualTo(a as StateStyleCollection);

        public bool IsEqualTo(StateStyleCollection a)
        {
            // Only the two value collections are compared, with false passed to y2e4; the keys
            // play no direct part.
            if (a != null)
                return FHt.jHD.y2e4(StateStyles.Values, a.StateStyles.Values, false);

            return false;
        }

        /// <summary>
        /// Starts at 1 and folds in each style as current * 397 ^ hash. For hashes 5 then 7: 1*397
        /// = 397, 397 ^ 5 = 392, 392*397 = 155624, 155624 ^ 7 = 155631. The result depends on the
        /// order in which the values are enumerated.
        /// </summary>
        public override int GetHashCode()
            => FHt.jHD.Q2et(StateStyles.Values, 1, (current, style) => (current * 397) ^ style.GetHashCode());

        /// <summary>
        /// Builds through the pair constructor, so each key is kept and the copies go straight into
        /// the dictionary. Each value is copied for newOwner, or for its own TngZ() when none is
        /// given. Pending styles that are not yet resolved are not carried over.
        /// </summary>
        public object Copy(rz2 newOwner = null)
            => new StateStyleCollection(from x in StateStyles select new ValueTypes.ValuePair<string, rrra>(x.Key, ((rrra)(x.Value.Copy(newOwner ?? x.Value.TngZ())))));

        #endregion Operators

        #region Misc

        public void Refresh(Brrf a)
        {
            // Entries with a null value are removed from the dictionary, and every other style is
            // reloaded with a.
            foreach (var item in FHt.jHD.c2ed(StateStyles))
            {
                if (item.Value != null)
                {
                    // The flag is cleared before AfterLoad runs for each style.
                    item.Value.CnnV = false;
                    item.Value.AfterLoad(a);
                    continue;
                }
                StateStyles.Remove(item.Key);
            }
        }
        #endregion Misc

        #region Enumeration

        /// <summary>
        /// Yields dictionary values only, so pending styles stay hidden until they are resolved.
        /// </summary>
        public IEnumerator<rrra> GetEnumerator()
        {
            foreach (var style in StateStyles.Values)
                yield return style;
        }

        IEnumerator IEnumerable.GetEnumerator()
            => GetEnumerator();

        #endregion Enumeration
    }
}
