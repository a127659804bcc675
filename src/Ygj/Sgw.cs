/*
 * Calls HjXY periodically for the given path. A timer is built in the constructor with 20000.0,
 * and each tick, like Start with checkForUpdate, goes through CheckForChanges. CheckForChanges
 * skips any run that falls within six seconds of the previous one.
 */
using System;
using System.Threading.Tasks;
using fraD;
using Lraj;
using OAr;

namespace Ygj
{
  public class Sgw : PAy
  {
    private readonly I2H.M2U timer;
    private Task pendingTask;
    private DateTime lastUpdate;

    public Sgw(string path)
      : base(path)
    {
      eraw.uYtZJ6();
      this.lastUpdate = DateTime.MinValue;
      this.timer = B7o.O78.pq5x(20000.0, true, new EventHandler(this.OnTimerTick), xraI.qESJ(79660), false);
    }

    private bool UpdatedRecently
    {
      get
      {
        // lastUpdate starts at DateTime.MinValue, so the first check always runs. A check 4 s
        // after the last one returns early, while one at 7 s runs.
        TimeSpan timeSpan = DateTime.UtcNow.Subtract(this.lastUpdate);
        return timeSpan.TotalSeconds < 6.0;
      }
    }

    private void OnTimerTick(object sender, EventArgs e)
    {
      this.CheckForChanges();
    }

    private void CheckForChanges()
    {
      if (this.pendingTask != null)
        return;
      if (this.UpdatedRecently)
        return;
      this.HjXY();
      // The stamp is taken after HjXY returns, so the six-second window counts from the end of the
      // previous run.
      this.lastUpdate = DateTime.UtcNow;
      this.pendingTask = (Task) null;
    }

    public override void Start(bool checkForUpdate)
    {
      this.timer.Start();
      if (checkForUpdate)
        this.CheckForChanges();
    }

    public override void IFIX()
    {
      this.timer.Stop();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        this.timer.bFxY(new EventHandler(this.OnTimerTick));
        this.timer.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
