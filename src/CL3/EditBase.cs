/*
 * Models an edit that starts pending and then becomes committed or rolled back, raising weakly
 * held events at each step: Committing, Committed, RollingBack, RolledBack, Finished, Changed and
 * ErrorOccurred. The committed and rolled-back states consult the Parent chain, so a nested edit
 * reports them only when every ancestor reports the same. Combine merges edits into a
 * CompositeEdit, but only while the static combining flag is on; that flag is written only through
 * the setter passed in EnableCombining.
 */
namespace CL3
{
	using System;
	using System.Collections.Generic;
	using FRF;
	using OUX;
	using SzW;
	using WLq;
	using EventHelpers;
	using WeakEvents;
	using sHu;
	using yLB;

	public abstract class EditBase
	{
		public delegate void EditErrorEventHandler(object sender, EditErrorEventArgs e);

		public class EditErrorEventArgs : EventArgs
		{
			private readonly string message;

			public string Message => message;

			public EditErrorEventArgs(string message)
			{
				this.message = message;
			}
		}

		/// <summary>
		/// When set, IsCommitted and IsRolledBack also require this parent's state. When null, the
		/// edit is treated as the root and its own flag decides.
		/// </summary>
		internal EditBase Parent;

		private bool saveForUndoAndError;

		private EditorClientState clientState;

		private WeakEvent changedHandlers;

		private WeakEvent committingHandlers;

		private WeakEvent committedHandlers;

		private WeakEvent rollingBackHandlers;

		private WeakEvent rolledBackHandlers;

		private WeakEvent finishedHandlers;

		private WeakEvent<EditErrorEventArgs> errorHandlers;

		private bool committed;

		private bool rolledBack;

		/// <summary>
		/// Shared by every edit, read by Combine and written only through the setter handed over in
		/// EnableCombining.
		/// </summary>
		private static bool combiningEnabled;

		protected EditBase(bool saveForUndoAndError = true)
		{
			SaveForUndoAndError = saveForUndoAndError;
		}

		public virtual bool IsValid => true;

		public bool IsPending => !IsCommitted;

		public bool IsCommitted
		{
			get
			{
				if (!committed)
				{
					return false;
				}
				// Example: a committed child whose parent is not committed reports false, while
				// the same child with a null Parent reports true.
				return Parent?.IsCommitted ?? true;
			}
			protected set
			{
				committed = value;
			}
		}

		public bool IsRolledBack
		{
			get
			{
				if (!rolledBack)
				{
					return false;
				}
				return Parent?.IsRolledBack ?? true;
			}
			private set
			{
				rolledBack = value;
			}
		}

		/// <summary>
		/// Build C's uCYv (IsNotCurrentState): true while the edit is not committed.
		/// </summary>
		public bool SFsj()
		{
			return IsPending;
		}

		public bool SaveForUndoAndError
		{
			get
			{
				return saveForUndoAndError;
			}
			set
			{
				saveForUndoAndError = value;
			}
		}

		public EditorClientState ClientState
		{
			get
			{
				return clientState;
			}
			set
			{
				clientState = value;
			}
		}

		public virtual bool IsEmpty => false;

		public event EventHandler Changed
		{
			add
			{
				// The handler list is created on the first subscription, so until then each raise
				// is skipped through the null-conditional call.
				if (changedHandlers == null)
				{
					changedHandlers = new WeakEvent();
				}
				changedHandlers.Add(value, true);
			}
			remove
			{
				changedHandlers?.Remove(value);
			}
		}

		private void OnChanged(EventArgs e)
		{
			changedHandlers?.Raise(this, e);
		}

		public event EventHandler Committing
		{
			add
			{
				if (committingHandlers == null)
				{
					committingHandlers = new WeakEvent();
				}
				committingHandlers.Add(value, true);
			}
			remove
			{
				committingHandlers?.Remove(value);
			}
		}

		public virtual bool BeforeCommit()
		{
			committingHandlers?.Raise(this, EventArgs.Empty);
			return true;
		}

		public event EventHandler Committed
		{
			add
			{
				if (committedHandlers == null)
				{
					committedHandlers = new WeakEvent();
				}
				committedHandlers.Add(value, true);
			}
			remove
			{
				committedHandlers?.Remove(value);
			}
		}

		/// <summary>
		/// The flag is set last, so Committed and Changed handlers still see IsCommitted as false
		/// while they run. Reordering these lines changes what subscribers observe.
		/// </summary>
		public virtual void Commit()
		{
			committedHandlers?.Raise(this, EventArgs.Empty);
			OnChanged(EventArgs.Empty);
			IsCommitted = true;
		}

		public event EventHandler RollingBack
		{
			add
			{
				if (rollingBackHandlers == null)
				{
					rollingBackHandlers = new WeakEvent();
				}
				rollingBackHandlers.Add(value, true);
			}
			remove
			{
				rollingBackHandlers?.Remove(value);
			}
		}

		public virtual bool BeforeRollBack()
		{
			rollingBackHandlers?.Raise(this, EventArgs.Empty);
			return true;
		}

		public event EventHandler RolledBack
		{
			add
			{
				if (rolledBackHandlers == null)
				{
					rolledBackHandlers = new WeakEvent();
				}
				rolledBackHandlers.Add(value, true);
			}
			remove
			{
				rolledBackHandlers?.Remove(value);
			}
		}

		/// <summary>
		/// Unlike Commit, the flag is set before Changed is raised. Changed handlers therefore see
		/// IsRolledBack as true, provided any parents are rolled back too.
		/// </summary>
		public virtual void RollBack()
		{
			rolledBackHandlers?.Raise(this, EventArgs.Empty);
			IsRolledBack = true;
			OnChanged(EventArgs.Empty);
		}

		public event EventHandler Finished
		{
			add
			{
				if (finishedHandlers == null)
				{
					finishedHandlers = new WeakEvent();
				}
				finishedHandlers.Add(value, true);
			}
			remove
			{
				finishedHandlers?.Remove(value);
			}
		}

		public virtual void Finish()
		{
			finishedHandlers?.Raise(this, EventArgs.Empty);
		}

		public event EventHandler<EditErrorEventArgs> ErrorOccurred
		{
			add
			{
				if (errorHandlers == null)
				{
					errorHandlers = new WeakEvent<EditErrorEventArgs>();
				}
				errorHandlers.Add(value, true);
			}
			remove
			{
				errorHandlers?.Remove(value);
			}
		}

		protected void RaiseError(string message)
		{
			EditErrorEventArgs e = new EditErrorEventArgs(message);
			errorHandlers?.Raise(this, e);
		}

		public static IDisposable EnableCombining()
		{
			// Passes a setter for the static flag, together with the flag's current value, to
			// Disposal.DisposableAction.Set.
			return Disposal.DisposableAction.Set(new JHH<bool>(value => combiningEnabled = value), combiningEnabled);
		}

		/// <summary>
		/// Returns null while combining is off, meaning no merge took place. If this edit is
		/// already a CompositeEdit, the new edit is appended to it. Otherwise a two-item composite
		/// is built that copies this edit's undo flag and client state. In both cases the incoming
		/// edit is committed before the result is returned.
		/// </summary>
		public virtual EditBase Combine(EditBase edit)
		{
			if (!combiningEnabled)
			{
				return null;
			}
			CompositeEdit combined = this as CompositeEdit;
			if (combined != null)
			{
				combined.Add(edit);
			}
			else
			{
				CompositeEdit created = new CompositeEdit(new EditBase[2] { this, edit });
				created.SaveForUndoAndError = SaveForUndoAndError;
				created.ClientState = ClientState;
				combined = created;
			}
			edit.Commit();
			return combined;
		}

		public virtual IEnumerable<sR1> GetAffectedObjects()
		{
			return null;
		}

		public virtual IEnumerable<sR1> GetObjectsToSelect(bool includingContainerContent = false)
		{
			// Pending edits return null. Selection targets come from GetAffectedObjects only once
			// the edit is committed, including through its parents.
			if (!IsPending)
			{
				return GetAffectedObjects();
			}
			return null;
		}

		public virtual IEnumerable<rz2> EditedOuterObjects => null;
	}
}
