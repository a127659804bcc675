/*
 * Holds one typed value for a named override and controls when AssembleValue runs after that value
 * changes. The Value setter, Synchronize and Enforce write the shared field and call
 * AssembleValue, while Set, reached through ApplyByPassException, writes silently and only when
 * BypassEnabled is on. The object-typed accessors cast to T and route into these paths, treating
 * null as the Indeterminate state. Persist stores the name with its flags and the serialized value
 * in a ContextState, and Load builds a fresh instance and fills it through LoadFrom.
 */
#region Using Directives

using Quaratia;
using Quaratia.Constants;
using Quaratia.IO;
using Quaratia.Platform.Controls;
using System;
using System.Diagnostics;

#endregion

namespace PropOverrides
{
    /// <summary>
    /// Generic <see cref="Override"/> that holds a typed value.
    /// </summary>
    /// <typeparam name="T">The underlying value type.</typeparam>
    [DebuggerDisplay("{ToString()}")]
    public partial class GenericOverride<T> : Override
    {
        #region Fields

        /// <summary>
        /// Backing store shared by Value, Set, Synchronize and Enforce; only Value, Synchronize and
        /// Enforce follow a write with AssembleValue.
        /// </summary>
        private T value;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericOverride{T}"/> class.
        /// </summary>
        protected GenericOverride()
        {
        }

        /// <summary>
        /// The field starts at default(T), so assigning Value here calls AssembleValue only when t
        /// differs: for int, t = 0 skips it and t = 5 runs it.
        /// </summary>
        internal GenericOverride(T t, PName name, bool overridden = true)
        {
            Name = name;
            Value = t;
            Overridden = overridden;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public T Value
        {
            get { return value; }
            set
            {
                // object.Equals copes with nulls and boxed values, so assigning the same value
                // twice runs AssembleValue only once.
                if (!object.Equals(this.value, value))
                {
                    this.value = value;
                    AssembleValue();
                }
            }
        }

        #endregion

        #region Methods

        private void Set(T value)
        {
            // Writes without calling AssembleValue, and the value is dropped when BypassEnabled is
            // false.
            if (BypassEnabled && !object.Equals(this.value, value))
            {
                this.value = value;
            }
        }

        /// <inheritdoc />
        public override void ApplyByPassException(object value)
        {
            // The cast throws if value is not a T.
            Set((T)value);
        }

        /// <inheritdoc />
        public override object GetValue()
        {
            return Value;
        }

        /// <inheritdoc />
        protected override void SetValue(object value)
        {
            Value = (T)value;
        }

        public void Synchronize(T value)
        {
            // NeedsSync forces one AssembleValue even for an unchanged value; clearing it means
            // the next equal value is skipped.
            if (NeedsSync || !object.Equals(this.value, value))
            {
                NeedsSync = false;
                this.value = value;
                AssembleValue();
            }
        }

        public void Enforce(T value)
        {
            // The first call always assembles and marks Enforced, and later calls assemble only
            // when the value differs.
            if (!Enforced || !object.Equals(this.value, value))
            {
                Enforced = true;
                this.value = value;
                AssembleValue();
            }
        }

        /// <inheritdoc />
        public override ContextState Persist(PersistContext context)
        {
            var contextState = new ContextState();
            // The name entry stores determinacy as !Indeterminate alongside the Overridden flag.
            contextState.Add(StringTable.Get(408528), (PersistNode)OverrideExtensions.PersistName(Name, !Indeterminate, Overridden));
            contextState.Add(StringTable.Get(89838), PersistableAdapter.Serialize<T>(Value, context, Name));

            return contextState;
        }

        /// <inheritdoc />
        public override void Reload(PersistNode node, LoadVersion version)
        {
            Value = PersistableAdapter.Deserialize<T>(node, version);
        }

        public static GenericOverride<T> Load(PName name, ContextState propDict, LoadVersion version)
        {
            var loaded = new GenericOverride<T>();
            loaded.LoadFrom(name, propDict, version);

            return loaded;
        }

        /// <inheritdoc />
        public override object GetOverrideValue()
        {
            // Callers get null for an indeterminate state, whatever the stored value is.
            if (Indeterminate)
            {
                return null;
            }

            return Value;
        }

        /// <inheritdoc />
        public override void SetOverrideValue(object value)
        {
            // Set before the null check, so both branches leave Overridden true, and null marks
            // Indeterminate without changing the stored value.
            Overridden = true;
            if (value != null)
            {
                Synchronize((T)value);
                return;
            }

            Indeterminate = true;
        }

        /// <inheritdoc />
        public override object GetDisplayValue()
        {
            if (Indeterminate)
            {
                return null;
            }

            return Value;
        }

        /// <inheritdoc />
        public override void SetDisplayValue(object value)
        {
            // Unlike SetOverrideValue, this leaves Overridden as it was.
            if (value != null)
            {
                Synchronize((T)value);
                return;
            }

            Indeterminate = true;
        }

        /// <inheritdoc />
        public override bool CanOverrideForCapabilities(Capabilities capabilities)
        {
            return Supports.EvaluateOverride(capabilities, Name, Value);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format(StringTable.Get(408840), Name, Value, Overridden.ToStr(), (!Indeterminate).ToStr());
        }

        #endregion
    }
}
