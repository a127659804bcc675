namespace LxiQ
{
    /// <summary>
    /// A key as the drawing surface reports it (build C): its key code, which txLv.FxL2.aBxu turns
    /// into key event arguments with the live modifier state.
    /// </summary>
    public class yxiA
    {
        public yxiA(int keyCode)
        {
            EBLk = keyCode;
        }

        /// <summary>The key code (an AxKeys value as an int).</summary>
        public int EBLk { get; }
    }
}
