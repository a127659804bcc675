using System;
using Quaratia.Constants;
using Quaratia.DataModel.Properties;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using V15o;

namespace tA1v
{
    /// <summary>
    /// One named style setting of build A: its value, whether it is set here (overridden) and
    /// whether it is mixed (indeterminate). Ported from the build B twin qreK.PropertyValue.
    /// </summary>
    public abstract class lA1f : IComparable
    {
        private lIy9.WeakEvent<N15m<PName>> changedHandlers;
        private lIy9.WeakEvent<N15m<lA1f>> valueChangeRequestedHandlers;
        private PName name;
        private int order;

        /// <summary>Set while a value change request is being handled.</summary>
        protected bool GAUy;

        /// <summary>The mixed flag.</summary>
        protected bool KAUO;

        /// <summary>The overridden flag.</summary>
        protected bool kAUA;

        protected lA1f()
        {
            dLvA.DLvO.MTTr();
        }

        /// <summary>The value as set from outside; a mixed value reads as null.</summary>
        public abstract object QFgN();

        public abstract void wFgc(object value);

        /// <summary>The stored value; a mixed value reads as null.</summary>
        public abstract object dFgV();

        public abstract void sFgI(object value);

        /// <summary>The current value, boxed.</summary>
        public abstract object SFgy();

        protected abstract void AFg1(object value);

        public abstract void xFgU(object value);

        public abstract bool jFgO(Capabilities capabilities);

        public abstract qOZB.iOZi mFgA(hOS0.ProjectObjectReference context);

        public abstract void VFgM(jO6I.xO6V value, tV0a.TV0l version);

        /// <summary>
        /// This is a typed shortcut over Create; T must match the type built for that name, or the
        /// cast throws.
        /// </summary>
        public static DataProperty<T> Create<T>(PName name, object value, object from)
        {
            return (DataProperty<T>)Create(name, value, from);
        }

        /// <summary>
        /// Each setting name maps to exactly one stored type, and the value (cloned first) is cast
        /// to it; a value of another type throws InvalidCastException, a name with no case throws.
        /// </summary>
        public static lA1f Create(PName name, object value, object from)
        {
            return Build(name, new Creator(CloneValue(value)));
        }

        /// <summary>
        /// Reads a stored setting: the packed key names it and its flags, and the name decides the
        /// setting type, as in Create.
        /// </summary>
        public static lA1f Load(qOZB.iOZi propDict, tV0a.TV0l version, object from)
        {
            PName name = StyleProperties.PropertyKeyExtensions.Name((int)ReadEntry(propDict, lLQ0.ELQe.ULf1(419426)));
            return Build(name, new Loader(propDict, version));
        }

        /// <summary>The entry stored under key, or null when there is none.</summary>
        internal static jO6I.xO6V ReadEntry(qOZB.iOZi propDict, string key)
        {
            return propDict.DOZG(key);
        }

        private abstract class Builder
        {
            public abstract lA1f Make<T>(PName name);

            public abstract lA1f Bool(PName name);

            public abstract lA1f Styles(PName name);
        }

        private sealed class Creator : Builder
        {
            private readonly object value;

            public Creator(object value)
            {
                this.value = value;
            }

            public override lA1f Make<T>(PName name)
            {
                return new DataProperty<T>((T)value, name, true);
            }

            public override lA1f Bool(PName name)
            {
                return new BoolProperty((BoolOverride)value, name, true);
            }

            public override lA1f Styles(PName name)
            {
                return new StylesProperty((DOZ1.SOZy)value, name, true);
            }
        }

        private sealed class Loader : Builder
        {
            private readonly qOZB.iOZi propDict;
            private readonly tV0a.TV0l version;

            public Loader(qOZB.iOZi propDict, tV0a.TV0l version)
            {
                this.propDict = propDict;
                this.version = version;
            }

            public override lA1f Make<T>(PName name)
            {
                return DataProperty<T>.Load(name, propDict, version);
            }

            public override lA1f Bool(PName name)
            {
                return BoolProperty.Load(name, propDict, version);
            }

            public override lA1f Styles(PName name)
            {
                return StylesProperty.Load(name, propDict, version);
            }
        }

        private static lA1f Build(PName name, Builder builder)
        {
            switch (name)
            {
                case PName.BASE_STYLE:
                case PName.MASTER_VIEW:
                    return builder.Make<Guid>(name);
                case PName.LOCATION:
                    return builder.Make<global::Quaratia.Geometry.Vector2D>(name);
                case PName.SIZE:
                    return builder.Make<global::Geometry.Size2D>(name);
                case PName.FONT_NAME:
                    return builder.Make<string>(name);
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
                case PName.HORIZONTAL_SPACING:
                case PName.VERTICAL_SPACING:
                case PName.MIN_WIDTH:
                case PName.MIN_HEIGHT:
                    return builder.Make<double>(name);
                case PName.BOLD:
                case PName.ITALIC:
                case PName.PLACED:
                    return builder.Bool(name);
                case PName.UNDERLINE:
                case PName.BULLETED_LIST_LEGACY:
                case PName.NUMBERED_LIST:
                case PName.STRIKETHROUGH:
                case PName.FIXED_HEIGHT:
                case PName.FIXED_WIDTH:
                case PName.VISIBLE:
                case PName.LOCKED:
                case PName.CLIP_CONTENT:
                case PName.VERTICAL:
                case PName.LOAD_LOCAL_DEFAULT:
                case PName.ITEM_HAS_ALT_COLOR:
                    return builder.Make<bool>(name);
                case PName.FORE_GROUND_FILL:
                case PName.FILL:
                case PName.BORDER_FILL:
                case PName.HOVER_FILL:
                case PName.SELECTED_FILL:
                case PName.ITEM_BACK_COLOR:
                case PName.ITEM_ALT_COLOR:
                    return builder.Make<gAlY.qAlB>(name);
                case PName.HORIZONTAL_ALIGNMENT:
                case PName.VERTICAL_ALIGNMENT:
                    return builder.Make<AxStringAlignment>(name);
                case PName.LINE_PATTERN:
                    return builder.Make<LineStyle>(name);
                case PName.LINE_ENDS:
                    return builder.Make<LinkStyles.ArrowPair>(name);
                case PName.BULLETED_LIST:
                    return builder.Make<DAAo.LAAh>(name);
                case PName.IX_STYLES:
                    return builder.Styles(name);
                case PName.PAGE_ALIGNMENT:
                case PName.IMAGE_HORIZONTAL_ALIGNMENT:
                case PName.IMAGE_VERTICAL_ALIGNMENT:
                    return builder.Make<LayoutAlignment>(name);
                case PName.IMAGE_ALIGNMENT:
                    return builder.Make<Alignment.AlignmentPair>(name);
                case PName.COLOR_STYLE:
                    return builder.Make<Quaratia.Platform.Drawing.ColorStyle>(name);
                case PName.IMAGE:
                case PName.FAVICON:
                case PName.BACK_IMAGE:
                    return builder.Make<SOWk.CacheableImageSource>(name);
                case PName.IMAGE_REPEAT:
                    return builder.Make<ImageRepeat>(name);
                case PName.OUTER_SHADOW:
                case PName.INNER_SHADOW:
                case PName.TEXT_SHADOW:
                    return builder.Make<Dast.Effects.Shadow>(name);
                case PName.BORDER_VISIBILITY:
                case PName.CORNER_VISIBILITY:
                case PName.PIN_HORIZONTAL:
                case PName.PIN_VERTICAL:
                    return builder.Make<Position>(name);
                case PName.IMAGE_FILTER:
                    return builder.Make<yAZN.mAZg>(name);
                case PName.LETTER_CASE:
                    return builder.Make<LetterCasing>(name);
                case PName.TEXT_BASELINE:
                    return builder.Make<Baseline>(name);
                case PName.TYPEFACE:
                    return builder.Make<eAhI.tAhV>(name);
                case PName.FONT_WEIGHT:
                case PName.FONT_STRETCH:
                case PName.WRAP:
                case PName.ITEMS_PER_PAGE:
                case PName.START_PAGE:
                case PName.LIST_LEVEL:
                case PName.Z_INDEX:
                case PName.COLUMN_COUNT:
                case PName.ROW_COUNT:
                    return builder.Make<int>(name);
                case PName.FONT_STYLE:
                    return builder.Make<AxFontStyle>(name);
                default:
                    throw new Exception(name.ToString());
            }
        }

        /// <summary>
        /// The handler list is created on the first subscription; removing a handler before that
        /// does nothing.
        /// </summary>
        public void aA15(EventHandler<N15m<PName>> handler)
        {
            if (changedHandlers == null)
            {
                changedHandlers = new lIy9.WeakEvent<N15m<PName>>();
            }
            changedHandlers.Add(handler, true);
        }

        public void cA14(EventHandler<N15m<PName>> handler)
        {
            lIy9.WeakEvent<N15m<PName>> handlers = changedHandlers;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        protected void XA1n()
        {
            lIy9.WeakEvent<N15m<PName>> handlers = changedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, new N15m<PName>(Name));
            }
        }

        public void wA1J(EventHandler<N15m<lA1f>> handler)
        {
            if (valueChangeRequestedHandlers == null)
            {
                valueChangeRequestedHandlers = new lIy9.WeakEvent<N15m<lA1f>>();
            }
            valueChangeRequestedHandlers.Add(handler, true);
        }

        /// <summary>
        /// The handlers receive a freshly created setting, not this one; GAUy is held while they
        /// run, even if one throws.
        /// </summary>
        public void IA1e(object value)
        {
            GAUy = true;
            try
            {
                if (valueChangeRequestedHandlers != null)
                {
                    valueChangeRequestedHandlers.Raise(this, new N15m<lA1f>(Create(Name, value, "")));
                }
            }
            finally
            {
                GAUy = false;
            }
        }

        public PName Name
        {
            get { return name; }
            set
            {
                name = value;
                // A default name sorts before the settings with order 0.
                if (name == default(PName))
                {
                    order = -1;
                }
            }
        }

        /// <summary>Changed is raised only when the flag actually flips.</summary>
        public bool Indeterminate
        {
            get { return KAUO; }
            set
            {
                if (KAUO != value)
                {
                    KAUO = value;
                    XA1n();
                }
            }
        }

        public bool Overridden
        {
            get { return kAUA; }
            set
            {
                if (kAUA != value)
                {
                    kAUA = value;
                    XA1n();
                }
            }
        }

        /// <summary>Null on either side gives false, unless both are null.</summary>
        public static bool operator ==(lA1f a, lA1f b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if ((object)a == null || (object)b == null)
            {
                return false;
            }
            return a.MA10(b);
        }

        public static bool operator !=(lA1f a, lA1f b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return MA10(other as lA1f);
        }

        /// <summary>
        /// Two settings match only if the mixed flag, name, overridden flag and value all agree.
        /// </summary>
        public bool MA10(lA1f other)
        {
            if ((object)other == null || Indeterminate != other.Indeterminate)
            {
                return false;
            }
            return Name == other.Name && Overridden == other.Overridden && WA1W(other);
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode() * 397 ^ SFgy().GetHashCode();
        }

        public bool WA1W(lA1f other)
        {
            return object.Equals(SFgy(), other.SFgy());
        }

        public bool dA1X(object value)
        {
            return object.Equals(SFgy(), value);
        }

        /// <summary>
        /// The value is assigned before the flags, and each flag raises Changed only on a real
        /// change; with notifyIfUnchanged one Changed is raised when the value stayed equal.
        /// </summary>
        public void eA1Z(object value, bool overridden = true, bool indeterminate = false, bool notifyIfUnchanged = false)
        {
            object previous = SFgy();
            AFg1(CloneValue(value));
            Overridden = overridden;
            Indeterminate = indeterminate;
            if (notifyIfUnchanged && object.Equals(previous, SFgy()))
            {
                XA1n();
            }
        }

        /// <summary>
        /// The flags are copied first and the value last, cloned, so the two settings never share
        /// a reference-type value.
        /// </summary>
        public void OA1S(lA1f source, bool copyOverridden = true, bool copyIndeterminate = true, cOam.GOad context = null)
        {
            if (copyOverridden)
            {
                Overridden = source.Overridden;
            }
            if (copyIndeterminate)
            {
                Indeterminate = source.Indeterminate;
            }
            AFg1(CloneValue(source.SFgy(), context));
        }

        /// <summary>
        /// Value types come back as they are; other values are cloned through ICloneable, or
        /// copied with the given owner when they are stored objects.
        /// </summary>
        private static object CloneValue(object value, cOam.GOad context = null)
        {
            if (value == null || value.GetType().IsValueType)
            {
                return value;
            }
            ICloneable cloneable = value as ICloneable;
            if (cloneable != null)
            {
                return cloneable.Clone();
            }
            wORE.RORG stored = value as wORE.RORG;
            return stored != null ? stored.Copy(context) : value;
        }

        /// <summary>
        /// A missing or not overridden parent only drops this setting's override. An overridden
        /// parent with another value passes it on (shared, not cloned) and marks this setting not
        /// overridden; equal values change nothing.
        /// </summary>
        public void OA1K(lA1f parent)
        {
            if ((object)parent == null || !parent.Overridden)
            {
                Overridden = false;
                return;
            }
            if (WA1W(parent))
            {
                return;
            }
            Overridden = false;
            AFg1(parent.SFgy());
        }

        /// <summary>
        /// Null when there is nothing to apply: not overridden, mixed, equal to a determinate other
        /// setting, or not supported; otherwise a fresh overridden copy of this value.
        /// </summary>
        public virtual lA1f GetEdit(lA1f otherProp, Capabilities capabilities)
        {
            if (!Overridden || Indeterminate)
            {
                return null;
            }
            // An equal value still counts when the other setting is mixed, so mixed selections
            // get resolved.
            if (WA1W(otherProp) && !otherProp.Indeterminate)
            {
                return null;
            }
            if (!jFgO(capabilities))
            {
                return null;
            }
            lA1f edit = Create(Name, SFgy(), "");
            edit.Overridden = Overridden;
            return edit;
        }

        /// <summary>Ordering subtracts the order fields; another type throws InvalidCastException.</summary>
        public int CompareTo(object other)
        {
            return order - ((lA1f)other).order;
        }
    }
}
