/*
 * Holds one named style or layout property value, together with two flags: Overridden, meaning set
 * here, and Indeterminate, meaning mixed or unknown. Create is the factory. It maps each PName to
 * a typed wrapper and clones the incoming value first. SetValue, CopyFrom and GetEdit also clone,
 * so callers should not see their objects shared. Changes to either flag, and forced
 * notifications, go out to weakly held Changed subscribers. RequestValueChange does not change the
 * stored value; it hands ValueChangeRequested listeners a fresh candidate instead. Equality
 * compares name, both flags and value, while ordering uses only the private order field.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Drawing;
using C5a;
using dryh;
using WeakEvents;
using ElI;
using GrVi;
using hrem;
using irxv;
using nlR;
using NrKX;
using nzb;
using oree;
using Orkk;
using OrVn;
using OUX;
using OXk;
using Rrkv;
using sHu;
using SzW;
using Trex;
using vreM;
using VrxX;
using Platform.Versioning;
using zalrevo;
using xrnm;
using Yl3;

namespace qreK
{
    public abstract class PropertyValue : IComparable
    {
        public abstract Object BaseValue { get; set; }

        public abstract Object StoredValue { get; set; }

        public abstract Object Value { get; protected set; }

        public abstract void Assign(Object value);

        public abstract Boolean IsSupported(Capabilities capabilities);

        public abstract PersistMap CreateView(TzV source);

        public abstract void ApplyTo(Vryk target, VersionNumber context);

        /// <summary>
        /// Typed shortcut over Create. T must match the wrapper that Create picks for the name, for
        /// example Double for FONT_SIZE; otherwise the cast throws InvalidCastException.
        /// </summary>
        public static GreV<T> Create<T>(PName name, Object value, Object from)
        {
            return (GreV<T>) Create(name, value, from);
        }

        /// <summary>
        /// The boxed value must have exactly the type the chosen case unboxes to. For example,
        /// Create(PName.FONT_SIZE, 12.0, src) yields a GreV&lt;Double&gt;, but a boxed int 12 would
        /// make the (Double) cast throw.
        /// </summary>
        public static PropertyValue Create(PName name, Object value, Object from)
        {
            // Debug-only bookkeeping. The from argument is cast to string here, so it must be a
            // string whenever DebugSettings.N2AA is on.
            if (DebugSettings.N2AA)
            {
                CreateCount++;
                CreateCountByName[name] = FHt.jHD.G21f(CreateCountByName, name, 0L) + 1L;
                CreateCountBySource[(string) from] = FHt.jHD.G21f(CreateCountBySource, (string) from, 0L) + 1L;
            }
            // The clone happens before the switch, so the wrapper never holds the caller's
            // reference-type instance; value types pass through as their boxed copy.
            value = CloneValue(value);
            switch (name)
            {
                case PName.BASE_STYLE:
                case PName.MASTER_VIEW:
                    return new GreV<Guid>((Guid) value, name, true);
                case PName.LOCATION:
                    return new GreV<srxh>((srxh) value, name, true);
                case PName.SIZE:
                    return new GreV<wrnp>((wrnp) value, name, true);
                case PName.FONT_NAME:
                    return new GreV<String>((String) value, name, true);
                case PName.FONT_SIZE:
                case PName.PADDING_LEFT:
                case PName.PADDING_TOP:
                case PName.PADDING_RIGHT:
                case PName.PADDING_BOTTOM:
                case PName.BORDER_WIDTH:
                case PName.LINE_SPACING:
                case PName.SKETCH_FACTOR:
                case PName.ROTATION:
                case PName.TEXT_ROTATION:
                case PName.OPACITY:
                case PName.CORNER_RADIUS:
                case PName.CHARACTER_SPACING:
                case PName.BUTTON_SIZE:
                case PName.MIN_WIDTH:
                case PName.MIN_HEIGHT:
                    return new GreV<Double>((Double) value, name, true);
                case PName.BOLD:
                case PName.ITALIC:
                case PName.PLACED:
                    // These three names use Ores over a BoolOverride rather than GreV<Boolean>,
                    // unlike the other boolean flags below.
                    return new Ores((BoolOverride) value, name, true);
                case PName.UNDERLINE:
                case PName.BULLETED_LIST_LEGACY:
                case PName.NUMBERED_LIST:
                case PName.STRIKETHROUGH:
                case PName.FIXED_HEIGHT:
                case PName.FIXED_WIDTH:
                case PName.VISIBLE:
                case PName.LOCKED:
                case PName.CLIP_CONTENT:
                case PName.WRAP:
                    return new GreV<Boolean>((Boolean) value, name, true);
                case PName.FORE_GROUND_FILL:
                case PName.FILL:
                case PName.BORDER_FILL:
                case PName.HOVER_FILL:
                case PName.SELECTED_FILL:
                    return new GreV<drVX>((drVX) value, name, true);
                case PName.HORIZONTAL_ALIGNMENT:
                case PName.VERTICAL_ALIGNMENT:
                    return new GreV<AxStringAlignment>((AxStringAlignment) value, name, true);
                case PName.LINE_PATTERN:
                    return new GreV<LineStyle>((LineStyle) value, name, true);
                case PName.LINE_ENDS:
                    return new GreV<frkh>((frkh) value, name, true);
                case PName.BULLETED_LIST:
                    return new GreV<TextIndent>((TextIndent) value, name, true);
                case PName.IX_STYLES:
                    // IX_STYLES is the only name wrapped by zrep, taking a StateStyleCollection.
                    return new zrep((StateStyleCollection) value, name, true);
                case PName.PAGE_ALIGNMENT:
                case PName.IMAGE_HORIZONTAL_ALIGNMENT:
                case PName.IMAGE_VERTICAL_ALIGNMENT:
                    return new GreV<LayoutAlignment>((LayoutAlignment) value, name, true);
                case PName.IMAGE_ALIGNMENT:
                    return new GreV<AlignmentPair>((AlignmentPair) value, name, true);
                case PName.COLOR_STYLE:
                    return new GreV<ColorStyle>((ColorStyle) value, name, true);
                case PName.IMAGE:
                case PName.FAVICON:
                case PName.BACK_IMAGE:
                    return new GreV<ImageAsset>((ImageAsset) value, name, true);
                case PName.IMAGE_REPEAT:
                    return new GreV<ImageRepeat>((ImageRepeat) value, name, true);
                case PName.OUTER_SHADOW:
                case PName.INNER_SHADOW:
                case PName.TEXT_SHADOW:
                    return new GreV<brxf>((brxf) value, name, true);
                case PName.BORDER_VISIBILITY:
                case PName.CORNER_VISIBILITY:
                case PName.PIN_HORIZONTAL:
                case PName.PIN_VERTICAL:
                    return new GreV<Position>((Position) value, name, true);
                case PName.IMAGE_FILTER:
                    return new GreV<SrVx>((SrVx) value, name, true);
                case PName.LETTER_CASE:
                    return new GreV<LetterCasing>((LetterCasing) value, name, true);
                case PName.TEXT_BASELINE:
                    return new GreV<Baseline>((Baseline) value, name, true);
                case PName.TEXT_STYLE:
                    return new GreV<CrKf>((CrKf) value, name, true);
                case PName.FONT_WEIGHT:
                case PName.LIST_LEVEL:
                case PName.Z_INDEX:
                case PName.COLUMN_COUNT:
                case PName.ROW_COUNT:
                    return new GreV<int>((int) value, name, true);
                case PName.FONT_STYLE:
                    return new GreV<AxFontStyle>((AxFontStyle) value, name, true);
                default:
                    // Any PName without a case here ends in this exception, so adding a new
                    // property name also needs a case in this switch.
                    throw new Exception(String.Format(fraD.xraI.qESJ(408652), name));
            }
        }

        /// <summary>
        /// The handler list is created on first subscription; until then Changed costs nothing and
        /// OnChanged skips raising.
        /// </summary>
        public event EventHandler<j5B<PName>> Changed
        {
            add
            {
                if (changedHandlers == null)
                {
                    changedHandlers = new WeakEvent<j5B<PName>>();
                }
                changedHandlers.Add(value, true);
            }
            remove
            {
                WeakEvent<j5B<PName>> handlers;
                handlers = changedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        /// <summary>
        /// Carries only the property's Name, so listeners must read the new state back from the
        /// sender.
        /// </summary>
        protected void OnChanged()
        {
            WeakEvent<j5B<PName>> handlers;
            handlers = changedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, new j5B<PName>(Name));
            }
        }

        /// <summary>
        /// Listeners receive a proposed replacement value and decide whether to apply it.
        /// </summary>
        public event EventHandler<j5B<PropertyValue>> ValueChangeRequested
        {
            add
            {
                if (valueChangeRequestedHandlers == null)
                {
                    valueChangeRequestedHandlers = new WeakEvent<j5B<PropertyValue>>();
                }
                valueChangeRequestedHandlers.Add(value, true);
            }
            remove
            {
                WeakEvent<j5B<PropertyValue>> handlers;
                handlers = valueChangeRequestedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        /// <summary>
        /// The raise runs inside a using scope that passes SetRequestingChange and false to
        /// Disposal.DisposableAction.Set. The candidate is built with Create, so it is a cloned,
        /// typed value; this instance's own Value and flags are left untouched.
        /// </summary>
        public void RequestValueChange(Object value)
        {
            using (Disposal.DisposableAction.Set(new JHH<Boolean>(SetRequestingChange), false))
            {
                valueChangeRequestedHandlers?.Raise(this, new j5B<PropertyValue>(Create(Name, value, fraD.xraI.qESJ(408742))));
            }
        }

        /// <summary>
        /// Setting the default PName forces order to -1, so such a value sorts before any value
        /// whose order stays at its initial 0. Any other name leaves order as it is.
        /// </summary>
        public PName Name
        {
            get { return name; }
            set
            {
                name = value;
                if (name == default(PName))
                {
                    order = -1;
                }
            }
        }

        /// <summary>
        /// Changed is raised only on a real transition; assigning the current value again is
        /// silent.
        /// </summary>
        public bool Indeterminate
        {
            get { return indeterminate; }
            set
            {
                if (Indeterminate != value)
                {
                    indeterminate = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Like Indeterminate, this raises Changed only when the flag actually flips.
        /// </summary>
        public bool Overridden
        {
            get { return overridden; }
            set
            {
                if (Overridden != value)
                {
                    overridden = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// True only when the value is overridden and not indeterminate. Overridden=true with
        /// Indeterminate=true gives false.
        /// </summary>
        public Boolean IsExplicitlySet
        {
            get
            {
                if (Indeterminate)
                {
                    return false;
                }
                return Overridden;
            }
        }

        /// <summary>
        /// Two nulls compare equal through ReferenceEquals, and one null compares unequal;
        /// otherwise the comparison defers to IsSameAs.
        /// </summary>
        public static Boolean operator ==(PropertyValue a, PropertyValue b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if ((object) b == null)
            {
                return false;
            }
            if ((object) a != null)
            {
                return a.IsSameAs(b);
            }
            return false;
        }

        public static Boolean operator !=(PropertyValue a, PropertyValue b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return IsSameAs(other as PropertyValue);
        }

        /// <summary>
        /// Equal means the same name, the same Indeterminate and Overridden flags, and
        /// Object.Equals on the values. A null or non-PropertyValue argument gives false.
        /// </summary>
        public bool IsSameAs(PropertyValue other)
        {
            if ((object) other == null)
            {
                return false;
            }
            if (Indeterminate != other.Indeterminate)
            {
                return false;
            }
            if (Name == other.Name)
            {
                if (Overridden == other.Overridden)
                {
                    return HasSameValue(other);
                }
            }
            return false;
        }

        /// <summary>
        /// Mixes only Name and Value. Objects equal under IsSameAs share both, so they hash alike;
        /// Value must be non-null here.
        /// </summary>
        public override int GetHashCode()
        {
            PName propertyName;
            propertyName = Name;
            return propertyName.GetHashCode()*397 ^ Value.GetHashCode();
        }

        public bool HasSameValue(PropertyValue other)
        {
            return object.Equals(Value, other.Value);
        }

        public bool HasValue(Object value)
        {
            return object.Equals(Value, value);
        }

        /// <summary>
        /// The current value, as writers and previews read it.
        /// </summary>
        public Object fF50()
        {
            return Value;
        }

        /// <summary>
        /// Each flag assignment may raise Changed on its own. With notifyIfUnchanged, an extra
        /// Changed is raised exactly when the new value equals the old one, so listeners hear about
        /// a set that changed nothing. For example, SetValue(2.0) over 2.0 with
        /// notifyIfUnchanged=true raises once even though the flags were unchanged too.
        /// </summary>
        public void SetValue(Object value, bool overridden = true, bool indeterminate = false, bool notifyIfUnchanged = false)
        {
            Object previous;
            previous = Value;
            Value = CloneValue(value);
            Overridden = overridden;
            Indeterminate = indeterminate;
            if (notifyIfUnchanged)
            {
                if (object.Equals(previous, Value))
                {
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Flags are copied before the value, and either may be skipped. The context is handed
        /// through CloneValue to jrer.Copy for values that are neither value types nor ICloneable.
        /// </summary>
        public void CopyFrom(PropertyValue source, bool copyOverridden = true, bool copyIndeterminate = true, rz2 context = null)
        {
            if (copyOverridden)
            {
                Overridden = source.Overridden;
            }
            if (copyIndeterminate)
            {
                Indeterminate = source.Indeterminate;
            }
            Value = CloneValue(source.Value, context);
        }

        /// <summary>
        /// Value must be non-null, since its type is read first. Value types are returned as they
        /// are; ICloneable objects are cloned; anything else is copied as a jrer with the given
        /// context.
        /// </summary>
        private static Object CloneValue(Object value, rz2 context = null)
        {
            if (value.GetType().IsValueType)
            {
                return value;
            }
            ICloneable cloneable;
            cloneable = value as ICloneable;
            if (cloneable != null)
            {
                return cloneable.Clone();
            }
            return (value as jrer).Copy(context);
        }

        /// <summary>
        /// A missing or non-overridden parent only clears Overridden here and keeps this instance's
        /// current value.
        /// </summary>
        public void Inherit(PropertyValue parent)
        {
            if (parent == null || !parent.Overridden)
            {
                Overridden = false;
                return;
            }
            // When the values already match, both flags stay as they are, so an overridden child
            // that equals its parent remains overridden.
            if (HasSameValue(parent))
            {
                return;
            }
            // The parent's value is assigned without going through CloneValue.
            Overridden = false;
            Value = parent.Value;
        }

        /// <summary>
        /// Returns null unless this value is overridden, determinate, supported by capabilities,
        /// and differs from otherProp (or otherProp is indeterminate). Otherwise it returns a fresh
        /// cloned copy via Create, marked overridden; its Indeterminate is left at the new
        /// instance's default.
        /// </summary>
        public virtual PropertyValue GetEdit(PropertyValue otherProp, Capabilities capabilities)
        {
            if (!Overridden)
            {
                return null;
            }
            if (Indeterminate)
            {
                return null;
            }
            if (HasSameValue(otherProp) && !otherProp.Indeterminate)
            {
                return null;
            }
            if (!IsSupported(capabilities))
            {
                return null;
            }
            PropertyValue edit;
            edit = Create(Name, Value, fraD.xraI.qESJ(408768));
            edit.Overridden = Overridden;
            return edit;
        }

        /// <summary>
        /// Compares by order only, ignoring name and value. An argument that is not a PropertyValue
        /// makes the cast throw.
        /// </summary>
        public int CompareTo(Object other)
        {
            return order-((PropertyValue) other).order;
        }

        /// <summary>
        /// Sets up the four tally dictionaries shared across all instances.
        /// </summary>
        static PropertyValue()
        {
            Lraj.eraw.uYtZJ6();
            CopyCountByName = new Dictionary<PName, long>();
            CopyCountBySource = new Dictionary<string, long>();
            CreateCountByName = new Dictionary<PName, long>();
            CreateCountBySource = new Dictionary<string, long>();
        }

        public static long CopyCount;

        public static readonly Dictionary<PName, long> CopyCountByName;

        public static readonly Dictionary<string, long> CopyCountBySource;

        /// <summary>
        /// Incremented by Create only while DebugSettings.N2AA is on, alongside the per-name and
        /// per-source dictionaries.
        /// </summary>
        public static long CreateCount;

        public static readonly Dictionary<PName, long> CreateCountByName;

        public static readonly Dictionary<string, long> CreateCountBySource;

        private WeakEvent<j5B<PName>> changedHandlers;

        private WeakEvent<j5B<PropertyValue>> valueChangeRequestedHandlers;

        protected bool requestingChange;

        private PName name;

        /// <summary>
        /// Stays at its initial 0 unless Name is set to the default PName, which makes it -1.
        /// </summary>
        private int order;

        protected bool indeterminate;

        protected bool overridden;

        /// <summary>
        /// Passed as a delegate to the disposable scope in RequestValueChange.
        /// </summary>
        private void SetRequestingChange(bool value)
        {
            requestingChange = value;
        }

        protected PropertyValue()
        {
            Lraj.eraw.uYtZJ6();
        }
    }
}
