using System;
using System.Collections.Generic;
using fcl;
using gcD;
using gzw;
using global::Events;
using rVz;
using ugr;
using YJv;

namespace MelsaVanLib.Edits
{
  /// <summary>
  /// basic
  /// </summary>
  public abstract class CommandEditBase
  {
    public delegate void MessageEventHandler(object sender, MessageEventArgs e);

    public class MessageEventArgs : EventArgs
    {
      private readonly string message;

      public MessageEventArgs(string message)
      {
        this.message = message;
      }

      public string Message => message;
    }

    internal CommandEditBase parentEdit;

    private bool isFromProjectEdit;

    private Dcr clientState;

    private qVm changedHandlers;

    private qVm commitStartingHandlers;

    private qVm committedHandlers;

    private qVm rollBackStartingHandlers;

    private qVm rolledBackHandlers;

    private qVm doneHandlers;

    private global::Events.WeakEvent<MessageEventArgs> messageHandlers;

    private bool isCurrentState;

    private bool canRollBack;

    private static bool combineEnabled;

    /// <summary>
    /// init CommandEditBase, used by implement class
    /// </summary>
    /// <param name="fromProjectEdit">initial value of the project edit flag</param>
    protected CommandEditBase(bool fromProjectEdit = true)
    {
      IsFromProjectEdit = fromProjectEdit;
    }

    /// <summary>
    /// used to indicate current command is toggle command, toggle command will not merge
    /// </summary>
    public virtual bool vCYT() => true;

    /// <summary>
    /// negation of the current state flag
    /// </summary>
    public bool IsNotCurrentState => !IsCurrentState;

    public bool uCYv() => IsNotCurrentState;

    /// <summary>
    /// flag to indicate current command is current state, used by server to check whether the server is same as client, used by client to check whether undo/redo should return to this command
    /// </summary>
    public bool IsCurrentState
    {
      get
      {
        // The flag alone is not enough: an edit nested in a parent is current only while every
        // ancestor is current too.
        if (isCurrentState)
        {
          CommandEditBase parent = parentEdit;
          if (parent != null)
          {
            return parent.IsCurrentState;
          }
          return true;
        }
        return false;
      }
      protected set
      {
        isCurrentState = value;
      }
    }

    /// <summary>
    /// flag to indicate current command can be roll back, used by server to check whether use can do roll back ,used by client to check whether undo/redo should return to this command
    /// </summary>
    public bool CanRollBack
    {
      get
      {
        // Like IsCurrentState, rollback is allowed only when this edit and all its ancestors allow
        // it.
        if (canRollBack)
        {
          CommandEditBase parent = parentEdit;
          if (parent != null)
          {
            return parent.CanRollBack;
          }
          return true;
        }
        return false;
      }
      private set
      {
        canRollBack = value;
      }
    }

    /// <summary>
    /// flag to indicate this command is return by project's edit/editbase method, server will check whether the command should be save
    /// </summary>
    public bool IsFromProjectEdit
    {
      get
      {
        return isFromProjectEdit;
      }
      set
      {
        isFromProjectEdit = value;
      }
    }

    public bool MvwF() => IsFromProjectEdit;

    public void AvwV(bool value) => IsFromProjectEdit = value;

    /// <summary>
    /// some states could not be calced on server side (such as undo/redo list state), clien will pass state to server to replace the server state
    /// </summary>
    public Dcr ClientState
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

    /// <summary>
    /// used to indicate this command can only be executed on client, server will not record this command
    /// </summary>
    public virtual bool UCYA() => false;

    /// <summary>
    /// event when edit committed or rolled back
    /// </summary>
    public event EventHandler Changed
    {
      add
      {
        // Handler lists are created on the first subscription, so edits nobody listens to carry no
        // list objects.
        if (changedHandlers == null)
          changedHandlers = new qVm();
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

    /// <summary>
    /// event when edit starts commit
    /// </summary>
    public event EventHandler CommitStarting
    {
      add
      {
        if (commitStartingHandlers == null)
          commitStartingHandlers = new qVm();
        commitStartingHandlers.Add(value, true);
      }
      remove
      {
        commitStartingHandlers?.Remove(value);
      }
    }

    public virtual bool BeforeCommit()
    {
      // Always returns true here; overrides can return false to report that the commit should not
      // go ahead.
      commitStartingHandlers?.Raise(this, EventArgs.Empty);
      return true;
    }

    /// <summary>
    /// event when edit committed
    /// </summary>
    public event EventHandler Committed
    {
      add
      {
        if (committedHandlers == null)
          committedHandlers = new qVm();
        committedHandlers.Add(value, true);
      }
      remove
      {
        committedHandlers?.Remove(value);
      }
    }

    public virtual void Commit()
    {
      // Committed handlers run before Changed, and IsCurrentState is set only after both, so
      // handlers still see the old state.
      committedHandlers?.Raise(this, EventArgs.Empty);
      OnChanged(EventArgs.Empty);
      IsCurrentState = true;
    }

    /// <summary>
    /// event when edit starts roll back
    /// </summary>
    public event EventHandler RollBackStarting
    {
      add
      {
        if (rollBackStartingHandlers == null)
          rollBackStartingHandlers = new qVm();
        rollBackStartingHandlers.Add(value, true);
      }
      remove
      {
        rollBackStartingHandlers?.Remove(value);
      }
    }

    public virtual bool BeforeRollBack()
    {
      // Always returns true here; overrides can return false to report that the rollback should
      // not go ahead.
      rollBackStartingHandlers?.Raise(this, EventArgs.Empty);
      return true;
    }

    /// <summary>
    /// event when edit rolled back
    /// </summary>
    public event EventHandler RolledBack
    {
      add
      {
        if (rolledBackHandlers == null)
          rolledBackHandlers = new qVm();
        rolledBackHandlers.Add(value, true);
      }
      remove
      {
        rolledBackHandlers?.Remove(value);
      }
    }

    public virtual void RollBack()
    {
      rolledBackHandlers?.Raise(this, EventArgs.Empty);
      // Set before Changed fires, so Changed handlers already see CanRollBack as true.
      CanRollBack = true;
      OnChanged(EventArgs.Empty);
    }

    /// <summary>
    /// event when edit done
    /// </summary>
    public event EventHandler Done
    {
      add
      {
        if (doneHandlers == null)
          doneHandlers = new qVm();
        doneHandlers.Add(value, true);
      }
      remove
      {
        doneHandlers?.Remove(value);
      }
    }

    public virtual void HCYg()
    {
      doneHandlers?.Raise(this, EventArgs.Empty);
    }

    public event EventHandler<MessageEventArgs> MessageReported
    {
      add
      {
        if (messageHandlers == null)
          messageHandlers = new global::Events.WeakEvent<MessageEventArgs>();
        messageHandlers.Add(value, true);
      }
      remove
      {
        messageHandlers?.Remove(value);
      }
    }

    // The events above, as the add and remove methods that callers use.
    public void XCYQ(EventHandler handler) => CommitStarting += handler;

    public void hCY2(EventHandler handler) => RollBackStarting += handler;

    public void DvwS(EventHandler handler) => Committed += handler;

    public void lvwn(EventHandler handler) => Committed -= handler;

    public void DvwY(EventHandler handler) => RolledBack += handler;

    public void ivw6(EventHandler handler) => RolledBack -= handler;

    public void Wvwp(EventHandler handler) => Done += handler;

    public void uvwX(EventHandler handler) => Done -= handler;

    public void Ovwj(EventHandler<MessageEventArgs> handler) => MessageReported += handler;

    public void CvwL(EventHandler<MessageEventArgs> handler) => MessageReported -= handler;

    protected void ReportMessage(string message)
    {
      MessageEventArgs e = new MessageEventArgs(message);
      messageHandlers?.Raise(this, e);
    }

    public static IDisposable CreateCombineScope()
    {
      // The returned scope is built from a setter for the static flag and its current value; the
      // flag is shared by all edits.
      return Disposables.DisposableAction.Guard(new Callback<bool>(value => combineEnabled = value), combineEnabled);
    }

    /// <summary>
    /// combine command, combine command could reduce redo/undo count
    /// </summary>
    public virtual CommandEditBase Combine(CommandEditBase edit)
    {
      // Returns null when combining is off, so callers keep the two edits separate.
      if (!combineEnabled)
        return null;
      // If this edit is already a wce list, the new edit is appended to it; otherwise both go into
      // a new list that keeps this edit's project flag and client state.
      wce editList = this as wce;
      if (editList == null)
      {
        wce newList = new wce(new CommandEditBase[] { this, edit });
        newList.IsFromProjectEdit = IsFromProjectEdit;
        newList.ClientState = ClientState;
        editList = newList;
      }
      else
      {
        editList.Add(edit);
      }
      // The merged edit is committed here, so callers need not commit it again.
      edit.Commit();
      return editList;
    }

    /// <summary>
    /// Get current selected objects for server side undo/redo
    /// </summary>
    public virtual IEnumerable<oJ2> YCYr() => null;

    /// <summary>
    /// Get current selected objects for client side undo/redo
    /// </summary>
    public virtual IEnumerable<oJ2> GetObjectsToSelect(bool toSelectIfEmpty = false)
    {
      // Selection is reported only while this edit is the current state; otherwise null.
      if (!IsNotCurrentState)
        return YCYr();
      return null;
    }

    /// <summary>
    /// Null by default, meaning no outer objects are reported.
    /// </summary>
    public virtual IEnumerable<qzn> EditedOuterObjects => null;
  }
}
