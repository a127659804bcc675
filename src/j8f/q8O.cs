/*
 * Watches a path with a FileSystemWatcher and calls ftYE after relevant changes. A directory is
 * watched recursively and also reports deletions, while a file is watched through its parent
 * directory, filtered to its name. Event handlers test the path with DetectAutoSaveFile and
 * IsRelevant and then request a delayed update. The first such request schedules ftYE after 1500
 * ms, and requests arriving while one is pending are dropped rather than restarting the delay.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using CGx;

namespace j8f
{
	public class q8O : YGs
	{
		public q8O(string path) : base(path)
		{
			FileSystemWatcher fsw;
			if (!Directory.Exists(path))
			{
				string dir = Path.GetDirectoryName(UtYC);
				fsw = new FileSystemWatcher();
				fsw.Path = dir;
				fsw.Filter = Path.GetFileName(UtYC);
				fsw.IncludeSubdirectories = false;
				this.watcher = fsw;
			}
			else
			{
				fsw = new FileSystemWatcher();
				fsw.Path = UtYC;
				fsw.IncludeSubdirectories = true;
				this.watcher = fsw;
				this.watcher.Deleted += this.OnDeleted;
			}
			this.watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Size | NotifyFilters.LastWrite;
			this.watcher.Changed += this.OnChanged;
			this.watcher.Renamed += this.OnRenamed;
			this.watcher.Created += this.OnChanged;
		}

		private void OnDeleted(object a, FileSystemEventArgs b)
		{
			if (IVT.HVG.DetectAutoSaveFile(b.FullPath))
			{
				this.RequestUpdate(true);
				return;
			}
			// A deleted directory no longer exists, so IsRelevant could not recognise it; paths
			// without an extension are treated as possible directories.
			if (!Path.HasExtension(b.FullPath))
			{
				this.RequestUpdate(true);
				return;
			}
			if (this.IsRelevant(b.FullPath))
			{
				this.RequestUpdate(true);
			}
		}

		private void OnChanged(object a, FileSystemEventArgs b)
		{
			if (IVT.HVG.DetectAutoSaveFile(b.FullPath))
			{
				this.RequestUpdate(true);
				return;
			}
			if (this.IsRelevant(b.FullPath))
			{
				this.RequestUpdate(true);
			}
		}

		private void OnRenamed(object a, RenamedEventArgs b)
		{
			// The old path is tried first so that renaming a relevant file to an unrelated name
			// still triggers an update.
			if (this.IsRelevant(b.OldFullPath))
			{
				this.RequestUpdate(true);
				return;
			}
			if (IVT.HVG.DetectAutoSaveFile(b.OldFullPath))
			{
				this.RequestUpdate(true);
				return;
			}
			if (this.IsRelevant(b.FullPath))
			{
				this.RequestUpdate(true);
			}
		}

		private bool IsRelevant(string path)
		{
			if (Directory.Exists(path))
			{
				return true;
			}
			return IVT.HVG.JTxE(Path.GetExtension(path));
		}

		/// <summary>
		/// Only the call that switches events on may run an immediate update; later calls do
		/// nothing.
		/// </summary>
		public override void Start(bool checkForUpdate)
		{
			if (!this.watcher.EnableRaisingEvents)
			{
				this.watcher.EnableRaisingEvents = true;
				if (checkForUpdate)
				{
					this.RequestUpdate(false);
				}
			}
		}

		public override void NC6e()
		{
		}

		private CancellationTokenSource PendingUpdate
		{
			get
			{
				return this.pendingUpdate;
			}
			set
			{
				// Replacing the source cancels and disposes the previous one, so assigning null
				// abandons a pending delayed update.
				CancellationTokenSource previous = this.pendingUpdate;
				if (previous != null)
				{
					previous.Cancel();
				}
				previous = this.pendingUpdate;
				if (previous != null)
				{
					previous.Dispose();
				}
				this.pendingUpdate = value;
			}
		}

		private void RequestUpdate(bool delayed)
		{
			if (!delayed)
			{
				this.ftYE();
				return;
			}
			if (this.PendingUpdate != null)
			{
				return;
			}
			this.PendingUpdate = new CancellationTokenSource();
			CancellationToken token = this.PendingUpdate.Token;
			Task.Run(async () =>
			{
				await Task.Delay(1500, token);
				if (!token.IsCancellationRequested)
				{
					this.ftYE();
					this.PendingUpdate = null;
				}
			}, token);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Events are switched off before the handlers are detached and the pending update
				// is cancelled.
				this.watcher.EnableRaisingEvents = false;
				this.watcher.Changed -= this.OnChanged;
				this.watcher.Deleted -= this.OnDeleted;
				this.watcher.Renamed -= this.OnRenamed;
				this.watcher.Dispose();
				this.PendingUpdate = null;
			}
			base.Dispose(disposing);
		}

		private readonly FileSystemWatcher watcher;

		private CancellationTokenSource pendingUpdate;
	}
}
