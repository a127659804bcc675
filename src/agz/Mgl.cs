/*
 * Watches a file or a directory tree for changes by polling on a timer and calls HjXY when a poll
 * finds something different. The constructor picks the mode once, from whether the path exists as
 * a directory then. Start and IFIX start and stop the timer, and each tick runs CheckForChanges.
 * For a directory, each check rebuilds a list of every reachable subdirectory with its write time
 * and compares it with the stored snapshot. For a file, it compares one stored write time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FHt;
using fraD;
using Lraj;
using OAr;
using OUX;
using sHu;

namespace agz
{
  public class Mgl : PAy
  {
    private readonly I2H.M2U timer;
    /// <summary>
    /// Fixed at construction, so it only sets the timer interval; CheckForChanges tests the path
    /// again on every run.
    /// </summary>
    private readonly bool isDirectory;
    private List<string> knownDirectories;
    private List<DateTime> knownWriteTimes;
    private DateTime lastFileWriteTime;
    private DateTime lastCheck;
    private bool isChecking;

    public Mgl(string path)
      : base(path)
    {
      eraw.uYtZJ6();
      this.knownDirectories = new List<string>();
      this.knownWriteTimes = new List<DateTime>();
      this.lastCheck = DateTime.MinValue;
      this.isDirectory = Directory.Exists(this.BjXE);
      // Files are polled every 5000 ms and directories every 7000 ms.
      int interval = !this.isDirectory ? 5000 : 7000;
      this.timer = B7o.O78.pq5x(interval, !this.isDirectory, new EventHandler(this.OnTimerTick), xraI.qESJ(79692), false);
    }

    public override void Start(bool checkForUpdate)
    {
      this.timer.Start();
      // Runs one check now instead of waiting for the first tick.
      if (checkForUpdate)
        this.CheckForChanges();
    }

    public override void IFIX()
    {
      this.timer.Stop();
    }

    /// <summary>
    /// True for 4 seconds after a completed check, which makes calls in that window return without
    /// work.
    /// </summary>
    private bool CheckedRecently
    {
      get
      {
        TimeSpan timeSpan = DateTime.UtcNow.Subtract(this.lastCheck);
        return timeSpan.TotalSeconds < 4.0;
      }
    }

    /// <summary>
    /// Builds parallel lists in depth-first order, each directory before its children. A root with
    /// children A (holding A1) and B gives root, A, A1, B. The lists stay the same length, so index
    /// i of one matches index i of the other.
    /// </summary>
    private static ValueTuple<List<string>, List<DateTime>> CollectDirectories(
      object path)
    {
      List<string> stringList = new List<string>();
      stringList.Add((string) path);
      List<string> directories = stringList;
      List<DateTime> dateTimeList = new List<DateTime>();
      dateTimeList.Add(Directory.GetLastWriteTimeUtc((string) path));
      List<DateTime> writeTimes = dateTimeList;
      foreach (string enumerateDirectory in Directory.EnumerateDirectories((string) path))
      {
        // A child that throws is dropped with its whole subtree and the scan goes on. An error on
        // the root itself is not caught here.
        try
        {
          ValueTuple<List<string>, List<DateTime>> valueTuple = Mgl.CollectDirectories(enumerateDirectory);
          List<string> childDirectories = valueTuple.Item1;
          List<DateTime> childWriteTimes = valueTuple.Item2;
          directories.AddRange(childDirectories);
          writeTimes.AddRange(childWriteTimes);
        }
        catch (Exception)
        {
        }
      }
      return new ValueTuple<List<string>, List<DateTime>>(directories, writeTimes);
    }

    private void OnTimerTick(object sender, EventArgs e)
    {
      this.CheckForChanges();
    }

    private void CheckForChanges()
    {
      // Skips a call that comes while a check is still running or soon after one finished.
      if (this.isChecking || this.CheckedRecently)
        return;
      using (Disposal.DisposableAction.Set(new JHH<bool>(this.SetChecking), false))
      {
        if (Directory.Exists(this.BjXE))
        {
          ValueTuple<List<string>, List<DateTime>> valueTuple = Mgl.CollectDirectories(this.BjXE);
          List<string> directories = valueTuple.Item1;
          List<DateTime> newTimeList = valueTuple.Item2;
          // The count test comes first so the per-index lambda never indexes past the end of the
          // old lists. With equal counts, any renamed entry or changed write time at the same
          // index counts as a change.
          if (directories.Count != this.knownDirectories.Count || jHD.z2eE<string>(directories, new Func<string, int, bool>((dir, i) => dir != this.knownDirectories[i] || newTimeList[i] != this.knownWriteTimes[i])))
          {
            // The snapshot is replaced only when a change is found.
            this.knownDirectories = directories;
            this.knownWriteTimes = newTimeList;
            this.HjXY();
          }
        }
        else if (File.Exists(this.BjXE))
        {
          DateTime previousWriteTime = this.lastFileWriteTime;
          // The stored time starts as DateTime.MinValue, so the first check on an existing file
          // always sees a difference and calls HjXY.
          this.lastFileWriteTime = File.Exists(this.BjXE) ? File.GetLastWriteTimeUtc(this.BjXE) : DateTime.MinValue;
          if (previousWriteTime != this.lastFileWriteTime)
            this.HjXY();
        }
        // Runs even when the path is missing, so a missing path is also rechecked no sooner than 4
        // seconds later.
        this.lastCheck = DateTime.UtcNow;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        this.timer.bFxY(new EventHandler(this.OnTimerTick));
        this.timer.Dispose();
        // After disposal, CheckedRecently no longer blocks a check.
        this.lastCheck = DateTime.MinValue;
      }
      base.Dispose(disposing);
    }

    private void SetChecking(bool value)
    {
      this.isChecking = value;
    }
  }
}
