/*
 * Models UI commands: a Command holds a value, an indeterminate flag, keyboard shortcuts and a
 * toggle group. A bool-only subclass adds a text value and an image, and a shortcut type compares
 * instances by their combined key value. Setting Value raises ValueChanged only when the stored
 * value differs or the command was indeterminate, and then raises ActionPerformed every time.
 * CopyFrom follows the same order, while SetDefaultValue writes the value with neither event.
 * Shortcuts fill a primary slot and the Alts list, which AllShortcuts walks in that order.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Component.Commands;
using Quaratia.Constants;

namespace MelsaVan.Commands.Controls
{
    /// <summary>
    /// Narrows Value to bool and adds a Text value and an Image whose setter raises ImageChanged.
    /// The value-change and action events are inherited unchanged.
    /// </summary>
    public class CommandCheckbox : MelsaVan.Commands.Command
    {
        private global::Geometry.Vector2D text;
        /// <summary>
        /// Created with the instance, unlike the base class's lazily created handler lists, so the
        /// Image setter can raise it without a null check.
        /// </summary>
        private readonly rVz.qVm list = new rVz.qVm();
        private ox7b.IImage image;

        public CommandCheckbox(global::Quaratia.Platform.Component.Commands.CommandType a) : base(a)
        {
        }

        /// <summary>
        /// The option buttons of the command set (view, publish, align and distribute options):
        /// a drop-down button whose value starts as the given flag.
        /// </summary>
        public CommandCheckbox(bool a) : this(global::Quaratia.Platform.Component.Commands.CommandType.DropDownButton)
        {
            // Goes through the checked setter. The inherited field starts null, so the bool always
            // differs and OnValueChanged and Fire both run, but no handler can be attached yet, so
            // nothing is delivered.
            Value = a;
        }

        public global::Geometry.Vector2D Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
        public event System.EventHandler ImageChanged
        {
            add
            {
                list.Add(value, true);
            }
            remove
            {
                list.Remove(value);
            }
        }
        public ox7b.IImage Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
                // Raised on every assignment, including assigning the same image again or
                // assigning null.
                list.Raise(this, new EventArgs());
            }
        }
        /// <summary>
        /// Only the setter is overridden, so reads use the base getter. The type check runs before
        /// any base logic, so a rejected value leaves the value, Indeterminate and both events
        /// untouched.
        /// </summary>
        public override object Value
        {
            set
            {
                // Null fails the is test as well, so this setter can never clear the value.
                // SetDefaultValue, CopyFrom and the protected field write past this check.
                if (!(value is bool))
                {
                    throw new System.InvalidOperationException(hVv.VV2.DT1g("CommandCheckbox' value must be a bool."));
                }
                else base.Value = value;
            }
        }
    }

}






namespace MelsaVan.Commands
{
    /// <summary>
    /// Base command whose Value setter and CopyFrom both end by calling Fire. ActionPerformed
    /// therefore signals each attempt to set the value, while ValueChanged signals only real
    /// changes.
    /// </summary>
    public class Command
    {
        /// <summary>
        /// One static instance of type None shared by all readers, so any value, shortcut or
        /// handler set on it is seen by every user of Default.
        /// </summary>
        public static readonly Command Default = new Command(global::Quaratia.Platform.Component.Commands.CommandType.None);
        /// <summary>
        /// Build C's name for <see cref="Default"/>.
        /// </summary>
        public static Command WW9C
        {
            get { return Default; }
        }

        private readonly global::Quaratia.Platform.Component.Commands.CommandType type;
        private MelsaVan.Commands.Shortcuts.CommandShortcut shortcut;
        private MelsaVan.Commands.Shortcuts.CommandShortcut altshortcut;
        /// <summary>
        /// The list reference never changes. Callers and subclasses add extra shortcuts to it, and
        /// AllShortcuts reads it on each enumeration.
        /// </summary>
        private readonly Jr9.brh<MelsaVan.Commands.Shortcuts.CommandShortcut> alts = new Jr9.brh<MelsaVan.Commands.Shortcuts.CommandShortcut>();
        private jxTc.fxTB toggleGroup = null;
        private bool indeterminate = false;
        /// <summary>
        /// Writes made straight to this field skip the Indeterminate reset and raise no events.
        /// </summary>
        protected object value = null;
        private bool isReadOnly = false;
        private rVz.qVm actionHandlers;
        private rVz.qVm valueChangedHandlers;

        public global::Quaratia.Platform.Component.Commands.CommandType Type
        {
            get
            {
                return type;
            }
        }

        public Command(global::Quaratia.Platform.Component.Commands.CommandType a)
        {
            type = a;
        }

        public MelsaVan.Commands.Shortcuts.CommandShortcut Shortcut
        {
            get { return shortcut; }
            protected set { shortcut = value; }
        }

        public MelsaVan.Commands.Shortcuts.CommandShortcut AltShortcut
        {
            get { return altshortcut; }
            protected set { altshortcut = value; }
        }

        public Jr9.brh<MelsaVan.Commands.Shortcuts.CommandShortcut> Alts
        {
            get { return alts; }
        }

        /// <summary>
        /// Build C's name for the Alts list, to which the subclasses add their extra shortcuts.
        /// </summary>
        public Jr9.brh<MelsaVan.Commands.Shortcuts.CommandShortcut> rW9u()
        {
            return Alts;
        }

        /// <summary>
        /// Build C's name for the AltShortcut getter (the second shortcut).
        /// </summary>
        public MelsaVan.Commands.Shortcuts.CommandShortcut RW9W()
        {
            return AltShortcut;
        }

        /// <summary>
        /// Build C's name for <see cref="AllShortcuts"/>.
        /// </summary>
        public System.Collections.Generic.IEnumerable<MelsaVan.Commands.Shortcuts.CommandShortcut> wW94()
        {
            return AllShortcuts;
        }

        /// <summary>
        /// Build C's name for the AltShortcut setter (the second shortcut).
        /// </summary>
        protected void mW9B(MelsaVan.Commands.Shortcuts.CommandShortcut a)
        {
            AltShortcut = a;
        }

        public System.Collections.Generic.IEnumerable<MelsaVan.Commands.Shortcuts.CommandShortcut> AllShortcuts
        {
            get
            {
                // Shortcut is yielded first even when it is null, so callers may receive a null
                // entry. AltShortcut is not yielded, only the Alts entries. Each enumeration
                // re-reads both, so later changes show up.
                yield return Shortcut;
                foreach (var x in Alts) yield return x;
            }
        }

        public jxTc.fxTB ToggleGroup
        {
            get { return toggleGroup; }
            set
            {
                // Any non-null group blocks further assignment, including null. Once set, the
                // group can't be replaced or cleared through this setter.
                if (toggleGroup != null)
                {
                    throw new System.InvalidOperationException("Toggle state can't be changed while activated.");
                }
                toggleGroup = value;
            }
        }

        /// <summary>
        /// Build C's name for the ToggleGroup getter.
        /// </summary>
        public jxTc.fxTB xW9R()
        {
            return ToggleGroup;
        }

        /// <summary>
        /// Build C's name for the ToggleGroup setter; the group's constructor registers itself here.
        /// </summary>
        public void TW9x(jxTc.fxTB value)
        {
            ToggleGroup = value;
        }

        public bool Indeterminate
        {
            get { return indeterminate; }
            protected set
            {
                indeterminate = value;
            }
        }

        public virtual object Value
        {
            get { return this.value; }
            set
            {
                // Example: with the value true and Indeterminate false, setting true again skips
                // this block. Setting false, or setting true while indeterminate, clears the flag,
                // stores the value and raises ValueChanged.
                if (Indeterminate || !object.Equals(this.value, value))
                {
                    Indeterminate = false;
                    this.value = value;
                    this.OnValueChanged(System.EventArgs.Empty);
                }
                // Outside the change test, so ActionPerformed fires even when the value did not
                // change.
                Fire();
            }
        }

        /// <summary>
        /// Used to seed a starting value: it clears Indeterminate and stores the value but calls
        /// neither OnValueChanged nor Fire, so no handler learns of it.
        /// </summary>
        public void SetDefaultValue(object value)
        {
            if (Indeterminate)
            {
                Indeterminate = false;
            }
            this.value = value;
        }

        /// <summary>
        /// Build C's name for <see cref="SetDefaultValue"/>.
        /// </summary>
        public void gW9T(object value)
        {
            SetDefaultValue(value);
        }

        /// <summary>
        /// Takes value and indeterminate state from another object. The flag b controls whether an
        /// indeterminate source is ignored entirely.
        /// </summary>
        public virtual void CopyFrom<T>(yxda.Cxdq<T> a, bool b = true)
        {
            if (b)
            {
                // With b true, an indeterminate source returns before Fire, so ActionPerformed is
                // not raised either.
                if (a.Indeterminate) return;
            }
            // A change is detected when either the value or the indeterminate flag differs. For
            // example, equal values with a differing flag still count as a change.
            if (!object.Equals(Value, a.Value) || Indeterminate != a.Indeterminate)
            {
                Indeterminate = a.Indeterminate;
                // An indeterminate source stores default(T) instead of its value: false for bool,
                // null for a reference type.
                this.value = a.Indeterminate ? default(T) : a.Value;
                OnValueChanged(System.EventArgs.Empty);
            }
            // Like the Value setter, this fires whether or not anything changed, except in the
            // early return above.
            Fire();
        }

        /// <summary>
        /// Build C's name for <see cref="CopyFrom{T}"/>; subclasses override this one.
        /// </summary>
        public virtual void iClH<T>(yxda.Cxdq<T> a, bool b = true)
        {
            CopyFrom<T>(a, b);
        }

        /// <summary>
        /// Build C's name for the stored value field, written by subclasses without raising events.
        /// </summary>
        protected object rW99
        {
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Build C's name for <see cref="OnValueChanged"/>.
        /// </summary>
        protected void iW90(System.EventArgs a)
        {
            OnValueChanged(a);
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { this.isReadOnly = value; }
        }

        private bool marked;
        /// <summary>
        /// Sets the marked flag (build B's SetMarked): the command set marks DeleteFavoriteFill.
        /// </summary>
        public void JW9k(bool a)
        {
            marked = a;
        }

        internal void Fire()
        {
            // Reads the field once, so the null check and the raise use the same list.
            var handlers = actionHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, System.EventArgs.Empty);
            }
        }

        public event System.EventHandler ActionPerformed
        {
            add
            {
                // The list is created on the first subscription only. Commands that nobody listens
                // to keep the field null, and Fire then does nothing.
                if (actionHandlers == null)
                {
                    actionHandlers = new rVz.qVm();
                }
                actionHandlers.Add(value, true);
            }
            remove
            {
                // Removing before any handler was added finds null and does nothing.
                var ec = actionHandlers;
                if (ec != null)
                {
                    ec.Remove(value);
                }
            }
        }

        public event System.EventHandler ValueChanged
        {
            add
            {
                if (valueChangedHandlers == null)
                {
                    valueChangedHandlers = new rVz.qVm();
                }
                valueChangedHandlers.Add(value, true);
            }
            remove
            {
                var ec = valueChangedHandlers;
                if (ec != null) ec.Remove(value);
            }
        }

        /// <summary>
        /// Build C's names for adding and removing ActionPerformed and ValueChanged handlers.
        /// </summary>
        public void uW9Q(System.EventHandler handler)
        {
            ActionPerformed += handler;
        }

        public void yW9G(System.EventHandler handler)
        {
            ActionPerformed -= handler;
        }

        public void oW9I(System.EventHandler handler)
        {
            ValueChanged += handler;
        }

        public void SW9l(System.EventHandler handler)
        {
            ValueChanged -= handler;
        }

        /// <summary>
        /// Shared by the Value setter and CopyFrom. Subclasses reach it only after they have stored
        /// their own value.
        /// </summary>
        protected void OnValueChanged(System.EventArgs a)
        {
            var on = valueChangedHandlers;
            if (on != null)
            {
                on.Raise(this, a);
            }
        }

        public string DebugText
        {
            get
            {
                var group = (ToggleGroup != null) ? ToggleGroup.Name : "null";
                var m1 = (Shortcut != null) ? Shortcut.Modifiers : default(global::Quaratia.Constants.AxKeys?);
                var m2 = (Shortcut != null) ? Shortcut.Key : default(global::Quaratia.Constants.AxKeys?);
                var v = default(global::Quaratia.Constants.AxKeys?);
                // Both parts have values only when a Shortcut exists, so without one the key text
                // is "null". With one, modifiers and key are combined with a bitwise OR, as in
                // KeyData.
                if (m1.HasValue && m2.HasValue)
                {
                    v = m1.GetValueOrDefault() | m2.GetValueOrDefault();
                }
                var keys = v.HasValue ? v.GetValueOrDefault().ToString() : "null";
                var display = (Shortcut != null) ? Shortcut.DisplayKeyData.ToString() : "null";
                return System.String.Format("Group: {0}, Key: {1}, Shortcut: {2}, Type: {3}, Value: {4}, Indeterminate: {5}",
                    group, keys, display, Type, Value, Indeterminate);
            }
        }
    }

}

namespace MelsaVan.Commands.Shortcuts
{



    /// <summary>
    /// Shortcut built from a modifier part and a key part, with equality decided by their
    /// combination.
    /// </summary>
    [System.Diagnostics.DebuggerDisplayAttribute("CommandShortcut {KeyData}")]
    public class CommandShortcut
    {
        private readonly global::Quaratia.Constants.AxKeys modifiers;
        private readonly global::Quaratia.Constants.AxKeys key;

        public global::Quaratia.Constants.AxKeys Key
        {
            get { return key; }
        }

        public global::Quaratia.Constants.AxKeys Modifiers
        {
            get { return modifiers; }
        }

        /// <summary>
        /// Bitwise OR of both parts. Two shortcuts whose parts differ but combine to the same value
        /// have equal KeyData.
        /// </summary>
        public global::Quaratia.Constants.AxKeys KeyData
        {
            get { return modifiers | key; }
        }

        public CommandShortcut(global::Quaratia.Constants.AxKeys a, global::Quaratia.Constants.AxKeys b)
        {
            // Validates the modifier argument before anything is stored, so a rejected shortcut
            // throws from the constructor.
            switch (a)
            {
                // A bare Shift modifier is rejected outright, despite what the message text says.
                case global::Quaratia.Constants.AxKeys.Shift:
                    throw new System.InvalidOperationException("modifier key cannot be none on shortcut.");
                // None is accepted, giving a shortcut with no modifier.
                case global::Quaratia.Constants.AxKeys.None:
                    break;
                default:
                    // Any other modifier value is rejected when MTDi returns zero for it. The
                    // one-argument constructor passes MTDi's result in as this argument.
                    if (DNa.wNu.MTDi(a) == 0)
                    {
                        throw new System.InvalidOperationException("modifier key cannot be none on shortcut.");
                    }
                    break;
            }
            // The stored modifiers and key are the out values this call produces, not a and b
            // directly.
            AppRuntime.AppHost.SitePageFileLookup.eCnp(a, b, out modifiers, out key);
        }

        /// <summary>
        /// Splits one key value into its modifier flags and its key code, then checks them as the
        /// two-part constructor does.
        /// </summary>
        public CommandShortcut(global::Quaratia.Constants.AxKeys a)
            : this(DNa.wNu.MTDi(a), DNa.wNu.pTDa(a))
        {
        }

        /// <summary>
        /// Converts the combined value with RT1P. DebugText prints this result rather than KeyData.
        /// </summary>
        public global::Quaratia.Constants.AxKeys DisplayKeyData
        {
            get { return hVv.VV2.RT1P(Modifiers | Key); }
        }

        // Build C's obfuscated callers know the members below by these names.

        /// <summary>The KeyData: modifiers and key together.</summary>
        public global::Quaratia.Constants.AxKeys aW9e()
        {
            return KeyData;
        }

        /// <summary>The KeyData, as the platform conventions read it to build the shortcut text.</summary>
        public global::Quaratia.Constants.AxKeys WW9N()
        {
            return KeyData;
        }

        /// <summary>The Modifiers.</summary>
        public global::Quaratia.Constants.AxKeys nW92()
        {
            return Modifiers;
        }

        /// <summary>
        /// Hashes KeyData, the same value Equals compares, so equal shortcuts always share a hash
        /// code and work as dictionary or set keys.
        /// </summary>
        public override int GetHashCode()
        {
            return KeyData.GetHashCode();
        }

        public override bool Equals(object a)
        {
            // The is test returns false for null and for other types. Subclass instances pass and
            // are compared by KeyData alone.
            if (a is CommandShortcut)
            {
                var d = a as CommandShortcut;
                return KeyData == d.KeyData;
            }
            return false;
        }
    }


}
