/*
 * Keeps the state of one command: its type, a primary shortcut plus optional alternate and extra
 * shortcuts, one bound element, a value with an indeterminate flag, and a marked flag. Listeners
 * subscribe to two handler lists. Value-changed is raised only when the value or indeterminate
 * state actually changes. Fired is raised on every Value set and on most model updates. The
 * short-named members at the end only forward to the readable ones.
 */
using System;
using System.Collections.Generic;
using Quaratia.Commands.Shortcuts;
using Quaratia.Platform.Component.Commands;
using BGc;
using EventHelpers;
using DrkD;
using fraD;
using Trex;


namespace Quaratia.Commands {
	
	public class Command {
		public CommandType Type => type;

		public Command(CommandType type) {
			// The extra-shortcut list is created here, and the protected constructor chains to
			// this one, so GetAdditionalShortcuts never returns null.
			additionalShortcuts = new IGt<CommandShortcut>();
			this.type = type;
		}

		/// <summary>
		/// For subclasses that name no type (build B's qrk7.Erk5): the type is None.
		/// </summary>
		protected Command() : this(CommandType.None) {
		}

		public CommandShortcut Shortcut {
			get => shortcut;
			protected set { shortcut = value; }
		}
		readonly CommandType type;
		CommandShortcut shortcut;

		public CommandShortcut? GetAlternateShortcut() => alternateShortcut;

		protected void SetAlternateShortcut(CommandShortcut? a) { alternateShortcut = a; }
		CommandShortcut? alternateShortcut;

		public IGt<CommandShortcut> GetAdditionalShortcuts() => additionalShortcuts;
		readonly IGt<CommandShortcut> additionalShortcuts;

		/// <summary>
		/// The primary shortcut comes first when set, then the extra ones in list order; the
		/// alternate shortcut is never yielded. The iterator runs lazily, so each enumeration sees
		/// the list as it is then.
		/// </summary>
		public IEnumerable<CommandShortcut> GetShortcuts() {
			if (Shortcut != null) {
				// menu shortcuts have priority
				yield return Shortcut;
			}

			foreach (var command in GetAdditionalShortcuts()) {
				yield return command;
			}
		}

		public irkI? GetElement() => element;
		/// <summary>
		/// Binding is one-time: a second call throws, even with the same element.
		/// </summary>
		public void SetElement(irkI a) {
			if (element != null) {
				throw new InvalidOperationException(xraI.qESJ(546070));
			}

			element = a;
		}
		irkI? element;



		public bool Indeterminate 
		{ 
			get => indeterminate; 
			protected set { indeterminate = value; } 
		}
		bool indeterminate;
		protected object? currentValue;
		public virtual object? Value 
		{ 
			get => currentValue;
			// Raises value-changed when the value differs (object.Equals, so null equals null) or
			// when leaving the indeterminate state, then always fires. Example: with value 5,
			// setting 5 again only fires; setting 5 while indeterminate raises both.
			set {
				if (Indeterminate || !Equals(currentValue, value)) {
					Indeterminate = false;
					currentValue = value;
					OnValueChanged(EventArgs.Empty);
				}
				Fire();
			} 
		}

		/// <summary>
		/// Clears indeterminate and stores the value, but raises neither event.
		/// </summary>
		public void SetValueWithoutEvents(Object? p)
		{
			Indeterminate = false;
			currentValue = p;
		}

		/// <summary>
		/// With changingOnly true, an indeterminate model is ignored entirely and nothing fires.
		/// Otherwise an indeterminate model resets the stored value to null, and a real change
		/// raises value-changed before Fire.
		/// </summary>
		public virtual void UpdateFromModel<T>(GreV<T> m, bool changingOnly = true) {
			if (changingOnly) {
				if (m.Indeterminate) {
					return;
				}
			}
			if (!Equals(Value, m.Value) || Indeterminate != m.Indeterminate)
			{
				Indeterminate = m.Indeterminate;
				currentValue = m.Indeterminate ? default : m.Value;
				OnValueChanged(EventArgs.Empty);
			}
			Fire();
		}
		
		public bool IsMarked() => marked;
		public void SetMarked(bool a) { marked = a; }
		bool marked;

		internal void Fire() {
			var handler = firedHandlers;
			if (handler == null) {
				return;
			}
			handler.Raise(this, EventArgs.Empty);
		}
		public void AddFiredHandler(EventHandler a) {
			// Both handler lists are created on the first add, so remove, raise or Fire before any
			// add does nothing.
			if (firedHandlers == null) {
				firedHandlers = new WeakEvent();
			}
			firedHandlers.Add(a, true);
		}
		public void RemoveFiredHandler(EventHandler a) {
			if (firedHandlers == null) {
				return;
			}
			firedHandlers.Remove(a);
		}
		WeakEvent? firedHandlers;

		public void AddValueChangedHandler(EventHandler? a) {
			if (valueChangedHandlers == null) {
				valueChangedHandlers = new WeakEvent();
			}
			valueChangedHandlers.Add(a, true);
		}
		public void RemoveValueChangedHandler(EventHandler? a) {
			var handlers = valueChangedHandlers;
			if (handlers == null) {
				return;
			}
			handlers.Remove(a);
		}
		WeakEvent? valueChangedHandlers;
		protected void OnValueChanged(EventArgs a) {
			var handlers = valueChangedHandlers;
			if (handlers == null) {
				return;
			}
			handlers.Raise(this, a);
		}
		

		
		/// <summary>
		/// A single shared instance, so its element, value and handlers are common to every user.
		/// </summary>
		public static readonly Command Empty = new Command(CommandType.None);
		
		// dev null

		public string GetDebugText() =>string.Format(
			xraI.qESJ(546246),
			GetElement() == null ? xraI.qESJ(546196) : GetElement()!.Name,
			Shortcut==null ? xraI.qESJ(546220) : (Shortcut.GetModifiers() | Shortcut.Key).ToString(),
			Shortcut==null ? xraI.qESJ(546220) : Shortcut.ToDisplayKeys().ToString(),
			Type,
			Value,
			Indeterminate
			);

		// Build B's callers know the members below by these names; each one is the readable
		// member it stands for.

		public IEnumerable<CommandShortcut> xcoA() => GetShortcuts();

		public CommandShortcut? dcoy() => GetAlternateShortcut();

		protected void XcoJ(CommandShortcut? a) => SetAlternateShortcut(a);

		public IGt<CommandShortcut> lcod() => GetAdditionalShortcuts();

		public void Bcox(irkI a) => SetElement(a);

		public void jcoi(object? p) => SetValueWithoutEvents(p);

		/// <summary>
		/// Overriding UpdateFromModel also changes this forwarder, but overriding this one leaves
		/// direct UpdateFromModel calls unchanged.
		/// </summary>
		public virtual void VFSo<T>(GreV<T> m, bool changingOnly = true) => UpdateFromModel<T>(m, changingOnly);

		/// <summary>The marked flag (IsMarked / SetMarked).</summary>
		protected bool pcoX {
			get => IsMarked();
			set => SetMarked(value);
		}

		public void ncof(EventHandler a) => AddFiredHandler(a);

		public void qcoT(EventHandler a) => RemoveFiredHandler(a);

		public void XcoW(EventHandler? a) => AddValueChangedHandler(a);

		protected void vco3(EventArgs a) => OnValueChanged(a);
	}
}
