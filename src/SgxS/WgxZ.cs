/*
 * Polls a path on a timer and calls Agxp when it sees a change. For a directory it compares a
 * recursive snapshot of subdirectory paths and their last write times with the previous snapshot,
 * and for a file it compares the file's last write time. A check is skipped while isFocusing is
 * set, or when it comes within four seconds of the previous completed check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using B12G;
using bVak;
using dLvA;
using egxJ;
using eVaz;
using lLQ0;
using YVS5;
using zUR5;

namespace SgxS
{
	public class WgxZ : pgx8
	{
		private readonly xURP _checkDirTimer;

		private readonly bool awake;

		private List<string> dirList;

		private List<DateTime> timeList;

		private DateTime prevTime;

		private DateTime eventRaisedTimeStamp;

		private bool isFocusing;

		public WgxZ(string path)
			: base(path)
		{
			dLvA.DLvO.MTTr();
			dirList = new List<string>();
			timeList = new List<DateTime>();
			eventRaisedTimeStamp = DateTime.MinValue;
			awake = Directory.Exists(Ngrg);
			// The interval is 7000 if the path was a directory at construction, and 5000
			// otherwise.
			_checkDirTimer = B12G.C123.h12m(awake ? 7000 : 5000, !awake, new EventHandler(CheckDir_Changed), ELQe.ULf1(79164), false);
		}

		public override void Start(bool checkForUpdate)
		{
			_checkDirTimer.Start();
			if (!checkForUpdate)
			{
				return;
			}
			// Runs one check right away instead of waiting for the first tick.
			CheckDirExists();
		}

		public override void ULu2()
		{
			_checkDirTimer.Stop();
		}

		private bool HaveGapBeforeLastFileSystemEvent()
		{
			DateTime utcNow = DateTime.UtcNow;
			// True means less than four seconds have passed since the last completed check.
			// eventRaisedTimeStamp starts at MinValue, so the first check is never held back by
			// this.
			return utcNow.Subtract(eventRaisedTimeStamp).TotalSeconds < 4;
		}

		private static (List<string>, List<DateTime>) GetDirectories(string dir)
		{
			List<string> item2 = new List<string> { dir };
			List<DateTime> item4 = new List<DateTime>
			{
				Directory.GetLastWriteTimeUtc(dir)
			};
			// Pre-order: each parent comes before its subtrees, so two snapshots of the same tree
			// line up index by index. A subtree that throws is left out of the snapshot.
			foreach (string current in Directory.EnumerateDirectories(dir))
			{
				try
				{
					(List<string>, List<DateTime>) tuple = GetDirectories(current);
					List<string> item5 = tuple.Item1;
					List<DateTime> item6 = tuple.Item2;
					item2.AddRange(item5);
					item4.AddRange(item6);
				}
				catch (Exception)
				{
				}
			}
			return new ValueTuple<List<string>, List<DateTime>>(item2, item4);
		}

		private void CheckDir_Changed(object sender, EventArgs e)
		{
			CheckDirExists();
		}

		private void CheckDirExists()
		{
			if (isFocusing)
			{
				return;
			}
			if (HaveGapBeforeLastFileSystemEvent())
			{
				return;
			}
			using (dVSP.QVS4(new tVal<bool>(DirectoryChanged), false))
			{
				if (Directory.Exists(Ngrg))
				{
					(List<string> newDirList, List<DateTime> newTimeList) = GetDirectories(Ngrg);
					// A different count, or any index with a different path or write time, counts
					// as a change and replaces the stored snapshot.
					if (newDirList.Count != dirList.Count || mVap.eV7W<string>(newDirList, (string dir, int i) => dir != dirList[i] || newTimeList[i] != timeList[i]))
					{
						dirList = newDirList;
						timeList = newTimeList;
						Agxp();
					}
				}
				else if (File.Exists(Ngrg))
				{
					DateTime oldTime = prevTime;
					prevTime = File.Exists(Ngrg) ? File.GetLastWriteTimeUtc(Ngrg) : DateTime.MinValue;
					if (oldTime != prevTime)
					{
						Agxp();
					}
				}
				// Set after every check that gets past the guards, whether or not it found a
				// change, and this opens the next four-second window.
				eventRaisedTimeStamp = DateTime.UtcNow;
			}
		}

		protected override void Dispose(bool A_1)
		{
			if (A_1)
			{
				_checkDirTimer.JFxL(new EventHandler(CheckDir_Changed));
				_checkDirTimer.Dispose();
				eventRaisedTimeStamp = DateTime.MinValue;
			}
			base.Dispose(A_1);
		}

		private void DirectoryChanged(bool exists)
		{
			isFocusing = exists;
		}
	}
}
