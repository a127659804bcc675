/*
 * Holds the sync state of a team project: a pause flag, a lock registered under a key, a lazily
 * created share client, and weak-reference events for messages, changes, package changes and pause
 * changes. A refresh runs in two steps. BeginRefresh releases the lock, marks the instance as
 * refreshing, and loads and applies packages. EndRefresh clears the flag and registers the lock
 * again. While a refresh is running, package-change notifications are dropped. A document file
 * load unpauses sync and resets the packages.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.Concurrent;

using Quaratia.Core;
using Quaratia.Parsing;
using Quaratia.Parsing.Text;
using Quaratia.TextRepresentation;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Type;
using Quaratia.DocumentModel.Saving;
using Quaratia.DocumentModel.Annotation;
using TextUtil = global::MelsaVan.StringExtensions;
using S2p;

namespace Quaratia
{
  public partial class TeamProjectVersionControlClient
  {
    public partial class TeamProjectVersionControl
    {
      /// <summary>
      /// Static and shared by every instance. Each instance overwrites it whenever its own pause
      /// flag changes, so it holds the most recent change, not whether any instance is paused.
      /// </summary>
      private static bool anySyncPaused;
      private static readonly string lockPrefix;
      private ServerSession session;
      private string lockKey;
      private readonly TeamProjectVersionControlClient client;
      private Guid projectId;
      private static readonly LogChannel infoLog;
      private static readonly LogChannel warningLog;
      private static readonly LogChannel errorLog;
      private static readonly LogChannel debugLog;
      private Dictionary<Guid, PackageItem> loadedPackageItems;
      /// <summary>
      /// Starts empty. BeginRefresh copies loadedPackageItems into it only while it is still empty,
      /// so it keeps the set from the first refresh that loaded any packages.
      /// </summary>
      private Dictionary<Guid, PackageItem> basePackageItems = new Dictionary<Guid, PackageItem>();
      private readonly List<PendingItem<Guid, TeamPackageAction>> pendingActions = new List<PendingItem<Guid, TeamPackageAction>>();
      private PackageSnapshot localSnapshot;
      private PackageSnapshot serverSnapshot;
      private TeamStatus status;
      private bool isRefreshing;
      private ShareClient shareClient;
      private bool syncPaused;
      private readonly global::lIy9.WeakEvent<TeamMessageEventArgs> messageHandlers = new global::lIy9.WeakEvent<TeamMessageEventArgs>();
      private readonly global::lIy9.WeakEvent<EventArgs> changedHandlers = new global::lIy9.WeakEvent<EventArgs>();
      private readonly global::lIy9.WeakEvent<PackagesChangedEventArgs> packagesChangedHandlers = new global::lIy9.WeakEvent<PackagesChangedEventArgs>();
      private readonly global::pIyO.SimpleWeakEvent syncPausedChangedHandlers = new global::pIyO.SimpleWeakEvent();
      private bool pendingReload;
      private bool pendingCommit;
      private readonly Dictionary<Guid, PackageItem> knownPackageItems = new Dictionary<Guid, PackageItem>();
      private bool hasRefreshed;
      private static readonly List<Task> pendingTasks;
      private static readonly ConcurrentQueue<(IReadOnlyList<string[]>, ServerSession)> pendingUploads;
      private static readonly string uploadFolderName;
      private bool isLoaded;
      public static readonly string[] ReservedNames;
      private bool isPushing;
      private bool autoRefresh = true;

      public static bool IsAnySyncPaused
      {
        get { return anySyncPaused; }
        set { anySyncPaused = value; }
      }

      /// <summary>
      /// Unregistering first releases any earlier registration under lockKey, so repeated calls do
      /// not stack registrations.
      /// </summary>
      private void RegisterLock()
      {
        UnregisterLock();
        LockRegistry.GetInstance().Register(lockKey);
      }

      private void UnregisterLock()
      {
        // A null or empty key is skipped, because BeginRefresh calls this before any key may have
        // been set.
        if (!TextUtil.IsNullOrEmpty(lockKey))
          LockRegistry.GetInstance().Unregister(lockKey);
      }

      public ServerSession Session
      {
        get { return session; }
        private set { session = value; }
      }

      public TeamProjectVersionControl(TeamProjectVersionControlClient client)
      {
        this.client = client;
        this.client.DocumentChanged += OnDocumentChanged;
      }

      public TeamStatus Status
      {
        get { return status; }
        private set { status = value; }
      }

      public bool IsRefreshing
      {
        get { return isRefreshing; }
        private set { isRefreshing = value; }
      }

      /// <summary>
      /// Reading ShareClient creates the client if needed. Each missing piece of share info falls
      /// back to an empty string or false, so callers never get null.
      /// </summary>
      public (string, string, bool) GetShareDetails()
      {
        var share = ShareClient;
        string shortcut = share?.GetShareInfo()?.Shortcut ?? "";
        string url = share?.GetShareInfo()?.AutoGenUrl ?? "";
        bool isUserOnly = share?.GetShareInfo()?.IsUserOnly ?? false;
        return (shortcut, url, isUserOnly);
      }

      /// <summary>
      /// Created on first access and subscribed to Message once, so share messages reach Message
      /// listeners as display text through OnShareClientMessage.
      /// </summary>
      public ShareClient ShareClient
      {
        get
        {
          if (shareClient == null)
          {
            shareClient = new ShareClient();
            shareClient.Message += OnShareClientMessage;
          }
          return shareClient;
        }
      }

      private bool SyncPaused
      {
        get { return syncPaused; }
        // Setting the current value returns early, so no events fire and ResumeSync does not run.
        // On unpausing, ResumeSync runs before listeners are notified, and the static flag is
        // updated last.
        set
        {
          if (syncPaused == value) return;
          syncPaused = value;
          if (!IsSyncPaused) ResumeSync();
          RaiseSyncPausedChanged();
          IsAnySyncPaused = syncPaused;
        }
      }

      public bool IsSyncPaused
      {
        get { return SyncPaused; }
      }

      public void SetSyncPaused(bool value)
      {
        SyncPaused = value;
      }

      public event TeamMessageEventHandler Message
      {
        add { messageHandlers.Add(value, true); }
        remove { messageHandlers.Remove(value); }
      }

      public void RaiseMessage(TeamMessageEventArgs e)
      {
        messageHandlers.Raise(this, e);
      }

      protected void Trace(string message)
      {
      }

      private void OnShareClientMessage(object sender, ShareMessageEventArgs e)
      {
        RaiseMessage(new TeamMessageEventArgs(e.Message.ToDisplayText()));
      }

      public event EventHandler<EventArgs> Changed
      {
        add { changedHandlers.Add(value, true); }
        remove { changedHandlers.Remove(value); }
      }

      private void OnChanged(EventArgs e)
      {
        changedHandlers.Raise(this, e);
      }

      public event EventHandler<PackagesChangedEventArgs> PackagesChanged
      {
        add { packagesChangedHandlers.Add(value, true); }
        remove { packagesChangedHandlers.Remove(value); }
      }

      /// <summary>
      /// Package changes during a refresh are dropped. Each delivered change is followed by a
      /// general Changed event.
      /// </summary>
      protected void OnPackagesChanged(PackagesChangedEventArgs e)
      {
        if (IsRefreshing) return;
        packagesChangedHandlers.Raise(this, e);
        OnChanged(EventArgs.Empty);
      }

      public event EventHandler SyncPausedChanged
      {
        add { syncPausedChangedHandlers.Add(value, true); }
        remove { syncPausedChangedHandlers.Remove(value); }
      }

      public void RaiseSyncPausedChanged()
      {
        syncPausedChangedHandlers.Raise(this, EventArgs.Empty);
      }

      /// <summary>
      /// Only FileLoad is handled. Unpausing comes first, so a paused instance resumes sync before
      /// its packages are reset.
      /// </summary>
      private void OnDocumentChanged(object sender, ValueEventArgs<DocumentChangeAction> e)
      {
        if (e.Value == DocumentChangeAction.FileLoad)
        {
          SyncPaused = false;
          ResetPackages();
        }
      }

      /// <summary>
      /// The lock is released for the whole refresh and loadedPackageItems is replaced, not
      /// cleared. IsRefreshing is set before ApplyPackages so the changes it makes do not raise
      /// PackagesChanged.
      /// </summary>
      public void BeginRefresh()
      {
        Trace(EncodedStrings.Get(361432));
        UnregisterLock();
        IsRefreshing = true;
        loadedPackageItems = new Dictionary<Guid, PackageItem>();
        // Trace has an empty body, so the message passed above has no effect.
        LoadPackages(false, null);
        if (basePackageItems.Count == 0)
          basePackageItems = new Dictionary<Guid, PackageItem>(loadedPackageItems);
        ApplyPackages(true);
      }

      /// <summary>
      /// The lock is registered again after the flags are cleared. Until EndRefresh is called, the
      /// lock stays released and package-change events stay suppressed.
      /// </summary>
      public void EndRefresh()
      {
        try
        {
          IsRefreshing = false;
          hasRefreshed = true;
        }
        catch
        {
        }
        RegisterLock();
      }
    }
  }
}
