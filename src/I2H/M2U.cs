using System;

namespace I2H
{
    /// <summary>
    /// Build B's timer: EFxB and YFxK read and set the interval in milliseconds, HFx3 and bFxY
    /// add and remove tick handlers, EFxr sets whether it repeats (otherwise it stops after one
    /// tick). grTT.xrTv is the Windows Forms implementation.
    /// </summary>
    public interface M2U : IDisposable
    {
        int EFxB();

        void YFxK(int value);

        void HFx3(EventHandler handler);

        void bFxY(EventHandler handler);

        void EFxr(bool value);

        void Start();

        void Stop();
    }
}
