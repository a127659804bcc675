/*
 * Watches a file or a directory tree through FileSystemWatcher events and turns matching events
 * into HjXY calls. Bursts of events are merged into one delayed call. Relevant events schedule a
 * call 1.5 seconds later. Any further events that come while that call is still pending add
 * nothing. Start enables the watcher, and Dispose detaches it and cancels any pending call.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Lraj;
using OAr;

namespace qgW
{
  public class Sg2 : PAy
  {
    private readonly FileSystemWatcher watcher;
    private CancellationTokenSource pendingCancellation;

    public Sg2(string path)
      : base(path)
    {
      eraw.uYtZJ6();
      // In directory mode the watcher covers the whole tree and also handles deletions. For a file
      // it watches only the parent directory, filtered to that file's name, and has no Deleted
      // handler.
      if (Directory.Exists(path))
      {
        FileSystemWatcher fileSystemWatcher = new FileSystemWatcher();
        fileSystemWatcher.Path = this.BjXE;
        fileSystemWatcher.IncludeSubdirectories = true;
        this.watcher = fileSystemWatcher;
        this.watcher.Deleted += new FileSystemEventHandler(this.OnDeleted);
      }
      else
      {
        string directoryName = Path.GetDirectoryName(this.BjXE);
        FileSystemWatcher fileSystemWatcher = new FileSystemWatcher();
        fileSystemWatcher.Path = directoryName;
        fileSystemWatcher.Filter = Path.GetFileName(this.BjXE);
        fileSystemWatcher.IncludeSubdirectories = false;
        this.watcher = fileSystemWatcher;
      }
      this.watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.CreationTime;
      this.watcher.Changed += new FileSystemEventHandler(this.OnChanged);
      this.watcher.Renamed += new RenamedEventHandler(this.OnRenamed);
      this.watcher.Created += new FileSystemEventHandler(this.OnChanged);
    }

    private void OnDeleted(object sender, FileSystemEventArgs e)
    {
      // A deleted directory no longer exists, so IsWatchedPath cannot recognise it. Any path
      // without an extension is therefore treated as relevant.
      if (Gfg.FileHelper.MatchesPattern4Or6(e.FullPath) || this.IsWatchedPath(e.FullPath) || !Path.HasExtension(e.FullPath))
        this.ScheduleChange(true);
    }

    private void OnChanged(object sender, FileSystemEventArgs e)
    {
      if (Gfg.FileHelper.MatchesPattern4Or6(e.FullPath) || this.IsWatchedPath(e.FullPath))
        this.ScheduleChange(true);
    }

    private void OnRenamed(object sender, RenamedEventArgs e)
    {
      // The old path may be gone, so it is tested against the extension list, while the new path
      // can also match as an existing directory.
      if (Gfg.FileHelper.MatchesPattern4Or6(e.OldFullPath) || this.IsWatchedPath(e.OldFullPath) || this.IsWatchedPath(e.FullPath))
        this.ScheduleChange(true);
    }

    private bool IsWatchedPath(string path)
    {
      if (Directory.Exists(path))
        return true;
      return Gfg.FileHelper.IsInNameList(Path.GetExtension(path));
    }

    public override void Start(bool checkForUpdate)
    {
      // A second Start call does nothing, so it cannot trigger a second immediate HjXY.
      if (this.watcher.EnableRaisingEvents)
        return;
      this.watcher.EnableRaisingEvents = true;
      if (checkForUpdate)
        this.ScheduleChange(false);
    }

    public override void IFIX()
    {
    }

    private CancellationTokenSource PendingCancellation
    {
      get
      {
        return this.pendingCancellation;
      }
      // Replacing the source first cancels and disposes the previous one. Setting null therefore
      // also stops a pending delay.
      set
      {
        this.pendingCancellation?.Cancel();
        this.pendingCancellation?.Dispose();
        this.pendingCancellation = value;
      }
    }

    private void ScheduleChange(bool delayed)
    {
      if (!delayed)
      {
        this.HjXY();
        return;
      }
      // While a delay is pending, later events are absorbed into it.
      if (this.PendingCancellation != null)
        return;
      this.PendingCancellation = new CancellationTokenSource();
      CancellationToken token = this.PendingCancellation.Token;
      Task.Run(async () =>
      {
        // If cancelled, Task.Delay throws, so the task ends before HjXY and the field is left to
        // whoever replaced it.
        await Task.Delay(1500, token);
        if (token.IsCancellationRequested)
          return;
        this.HjXY();
        // Clearing the source after HjXY lets the next event schedule a new delayed call.
        this.PendingCancellation = null;
      }, token);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        this.watcher.EnableRaisingEvents = false;
        this.watcher.Changed -= new FileSystemEventHandler(this.OnChanged);
        this.watcher.Renamed -= new RenamedEventHandler(this.OnRenamed);
        this.watcher.Deleted -= new FileSystemEventHandler(this.OnDeleted);
        this.watcher.Dispose();
        this.PendingCancellation = null;
      }
      base.Dispose(disposing);
    }
  }
}
