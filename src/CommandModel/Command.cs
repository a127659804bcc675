/*
 * Command holds a command's type, shortcuts, a one-time target, an enabled flag and a value that
 * can be indeterminate, and reports activity through two weak events. OnChange is raised only when
 * the stored value or indeterminate state is replaced. OnFire is raised after every Value
 * assignment and after each Update that is not skipped. SetValueSilently changes state without
 * raising either event.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Component.Commands;
using CommandModel.Shortcuts;

namespace CommandModel
{
    public class Command
    {
        /// <summary>
        /// One shared instance of type None; because Target can be set only once, assigning it here
        /// affects every user of Empty.
        /// </summary>
        public static readonly Command Empty = new Command(Quaratia.Platform.Component.Commands.CommandType.None);
        readonly CommandType type;
        public CommandType Type => type;

        public Command(CommandType type)
        {
            this.type = type;
        }

        CommandShortcut shortcut;
        CommandShortcut defaultShortcut;

        public CommandShortcut Shortcut
        {
            get => this.shortcut;
            protected set
            {
                this.shortcut = value;
            }
        }

        public CommandShortcut DefaultShortcut
        {
            get => this.defaultShortcut;
            protected set
            {
                this.defaultShortcut = value;
            }
        }

        readonly zVPW.PVPe<CommandShortcut> additionalShortcuts = new zVPW.PVPe<CommandShortcut>();
        public zVPW.PVPe<CommandShortcut> AdditionalShortcuts => additionalShortcuts;

        /// <summary>
        /// Yields the primary Shortcut first when it is not null, then each additional shortcut;
        /// DefaultShortcut is not part of this sequence.
        /// </summary>
        public IEnumerable<CommandShortcut> Shortcuts
        {
            get
            {
                if (this.Shortcut is CommandShortcut shortcut)
                    yield return shortcut;
                foreach (var more in additionalShortcuts)
                    yield return more;
            }
        }

        HMfC.RMfD target;
        public HMfC.RMfD Target
        {
            get => this.target;
            // Only a null target may be replaced, so after a non-null assignment any later set
            // throws.
            set
            {
                if (this.target != null)
                    throw new InvalidOperationException("Command Targets are immutable");
                this.target = value;
            }
        }

        bool indeterminate;
        public bool Indeterminate
        {
            get => this.indeterminate;
            protected set
            {
                this.indeterminate = value;
            }
        }

        protected object value;
        public virtual object Value
        {
            get => this.value;
            set
            {
                // Assigning the current value while determinate raises only OnFire; for example,
                // setting true when Value is already true skips OnChange. Any other assignment
                // clears Indeterminate and raises OnChange before OnFire.
                if (!this.Indeterminate && object.Equals(this.value, value))
                {
                    this.Fire();
                    return;
                }
                this.Indeterminate = false;
                this.value = value;
                this.Fire(EventArgs.Empty);
                this.Fire();
            }
        }

        /// <summary>
        /// Use this when listeners must not be notified, since neither OnChange nor OnFire is
        /// raised.
        /// </summary>
        public void SetValueSilently(object val)
        {
            this.Indeterminate = false;
            this.value = val;
        }

        public virtual void Update<T>(Quaratia.DataModel.Properties.DataProperty<T> result, bool udpate=true)
        {
            // With udpate true, an indeterminate result is ignored and no event is raised. With
            // false, the command becomes indeterminate and its value becomes default(T), such as 0
            // for int.
            if (udpate && result.Indeterminate)
                return;
            if (!object.Equals(this.Value, result.Value) || this.Indeterminate != result.Indeterminate)
            {
                this.Indeterminate = result.Indeterminate;
                this.value = result.Indeterminate ? default(T) : result.Value;
                this.Fire(EventArgs.Empty);
            }
            this.Fire();
        }

        bool enabled;
        public bool Enabled
        {
            get => this.enabled;
            set
            {
                this.enabled = value;
            }
        }

        /// <summary>
        /// Created on the first subscription, so Fire does nothing while no handler has been added.
        /// </summary>
        pIyO.SimpleWeakEvent fired;
        internal void Fire()
        {
            fired?.Raise(this, EventArgs.Empty);
        }
        public event EventHandler OnFire
        {
            add
            {
                if (fired == null)
                    fired = new pIyO.SimpleWeakEvent();
                fired.Add(value, true);
            }
            remove
            {
                fired?.Remove(value);
            }
        }

        pIyO.SimpleWeakEvent changed;
        public event EventHandler OnChange
        {
            add
            {
                if (changed == null)
                    changed = new pIyO.SimpleWeakEvent();
               changed.Add(value, true);
            }
            remove
            {
                changed?.Remove(value);
            }
        }

        /// <summary>
        /// Raises OnChange only; callers pair it with Fire() to also raise OnFire.
        /// </summary>
        protected void Fire(EventArgs e)
        {
            if (changed == null)
                return;
            changed.Raise(this, e);
        }

        public string Description
        {
            get
            {
                var target = "";
                if (this.Target != null)
                    target = this.Target.Name;
                // The modifier and key are combined as nullable flags, so a null Shortcut yields
                // an empty string rather than an exception.
                var keys = (Quaratia.Constants.AxKeys?)this.Shortcut?.Modifier;
                keys |= this.Shortcut?.Key;
                var k = keys?.ToString() ?? "";
                var k1 = this.Shortcut?.DisplayKeyData.ToString() ?? "";
                return $"{target} {k} {k1} {this.Type} {this.Value} {this.Indeterminate}";
            }
        }
    }
}
