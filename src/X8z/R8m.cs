/*
 * Polls a path on a timer and calls ftYE when it sees a change. For a directory,
 * CollectDirectories walks the tree into two lists kept in step by index: paths and last-write
 * times. CheckForChanges compares them with the lists saved on the previous pass. For a file it
 * compares a single last-write time. Start runs the timer and can check at once, NC6e stops it,
 * and a check within four seconds of the last one is skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CGx;

namespace X8z
{
	public class R8m : YGs
	{
		public R8m(string path) : base(path)
		{
			this.KnownPaths = new List<string>();
			this.KnownWriteTimes = new List<DateTime>();
			this.LastCheck = DateTime.MinValue;
			this.isDirectory = Directory.Exists(this.UtYC);
			// Files are polled every 5000 ms and directories every 7000 ms.
			int timerMs;
			if (!this.isDirectory)
			{
				timerMs = 5000;
			}
			else
			{
				timerMs = 7000;
			}
			EventHandler handler = new EventHandler(this.OnTimerTick);
			this.timer = AppRuntime.AppHost.TimeoutInvoke(timerMs, !this.isDirectory, handler, wxDc.FxDB.bJku(80080), false);
		}

		public override void Start(bool checkForUpdate)
		{
			this.timer.Start();
			if (checkForUpdate)
			{
				this.CheckForChanges();
			}
		}

		public override void NC6e()
		{
			this.timer.Stop();
		}

		private List<string> KnownPaths { get; set; }

		private List<DateTime> KnownWriteTimes { get; set; }

		private DateTime FileWriteTime { get; set; }

		private DateTime LastCheck { get; set; }

		private bool Suspended { get; set; }

		/// <summary>
		/// LastCheck starts at MinValue, so the first call is never throttled; a check at 10:00:00
		/// makes one at 10:00:03 return early.
		/// </summary>
		private bool CheckedRecently()
		{
			return DateTime.UtcNow.Subtract(this.LastCheck).TotalSeconds < 4;
		}

		/// <summary>
		/// Pre-order walk: the root and its time come first, then each subtree in enumeration
		/// order. An error in a subdirectory drops only that subtree, but an error on the root
		/// itself propagates to the caller.
		/// </summary>
		private static ValueTuple<List<string>, List<DateTime>> CollectDirectories(object p)
		{
			List<string> pathList = new List<string>();
			pathList.Add((string)p);
			List<DateTime> timeList = new List<DateTime>();
			timeList.Add(Directory.GetLastWriteTimeUtc((string)p));
			foreach (string dir in Directory.EnumerateDirectories((string)p))
			{
				try
				{
					ValueTuple<List<string>, List<DateTime>> fooTuple = R8m.CollectDirectories(dir);
					List<string> fooList = fooTuple.Item1;
					List<DateTime> timeObjectList = fooTuple.Item2;
					pathList.AddRange(fooList);
					timeList.AddRange(timeObjectList);
				}
				catch (Exception)
				{
				}
			}
			return new ValueTuple<List<string>, List<DateTime>>(pathList, timeList);
		}

		private void OnTimerTick(object obj, EventArgs e2)
		{
			this.CheckForChanges();
		}

		private void CheckForChanges()
		{
			if (this.Suspended)
			{
				return;
			}
			if (this.CheckedRecently())
			{
				return;
			}
			using (Disposables.DisposableAction measurement = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.SetSuspended), false))
			{
				if (Directory.Exists(this.UtYC))
				{
					ValueTuple<List<string>, List<DateTime>> fooTuple = R8m.CollectDirectories(this.UtYC);
					List<string> fooList = fooTuple.Item1;
					List<DateTime> newTimeList = fooTuple.Item2;
					// The count test runs first, so the indexed lambda never reads past the end of
					// the saved lists.
					if (fooList.Count != this.KnownPaths.Count || Wgh.zgc.ITqg<string>(fooList, (string dir, int i) => dir != this.KnownPaths[i] || newTimeList[i] != this.KnownWriteTimes[i]))
					{
						this.KnownPaths = fooList;
						this.KnownWriteTimes = newTimeList;
						this.ftYE();
					}
				}
				else if (File.Exists(this.UtYC))
				{
					DateTime prevFileTime = this.FileWriteTime;
					// FileWriteTime starts at its default, which equals DateTime.MinValue, so the
					// first check of an existing file counts as a change.
					this.FileWriteTime = ((!File.Exists(this.UtYC)) ? DateTime.MinValue : File.GetLastWriteTimeUtc(this.UtYC));
					if (prevFileTime != this.FileWriteTime)
					{
						this.ftYE();
					}
				}
				this.LastCheck = DateTime.UtcNow;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.timer.rCGX(new EventHandler(this.OnTimerTick));
				this.timer.Dispose();
				this.LastCheck = DateTime.MinValue;
			}
			base.Dispose(disposing);
		}

		private void SetSuspended(bool captured)
		{
			this.Suspended = captured;
		}

		private readonly LO1.jO5 timer;

		private readonly bool isDirectory;
	}
}
