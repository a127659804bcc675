using oxKq;

namespace zxSV
{
    public abstract class VxSP
    {
        /// <summary>
        /// Passes the message fields on and writes the result back into messageData, so the caller
        /// must pass the same struct it reads afterwards.
        /// </summary>
        public static bool iJvc(ref zxSj.SxSC messageData)
        {
            return Prototyping.Native.DwmNative.DefWindowProc(messageData.mJvy, (uint)messageData.kJvT, messageData.GJv0, messageData.wJvv, out messageData.qJvs);
        }
        public static void hJvN(int result = 0)
        {
            CxK7.JJJk(result);
        }
        /// <summary>
        /// callback must be a Prototyping.Native.WindowProc or the cast throws; its return value is stored into
        /// messageData.
        /// </summary>
        public static void RJvS(object callback, ref zxSj.SxSC messageData)
        {
            messageData.WJvh(((Prototyping.Native.WindowProc)callback)(messageData.mJvy, (uint)messageData.kJvT, messageData.GJv0, messageData.wJvv));
        }
    }
}
