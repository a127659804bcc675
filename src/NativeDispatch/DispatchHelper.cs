/*
 * Static helpers that pass a WindowMessage's handle, message number and two parameters on to other
 * calls, either returning the outcome and result or storing the result back with SetResult.
 */
namespace NativeDispatch
{
	public abstract class DispatchHelper
	{
		public static bool TryInvoke(ref NativeMessages.WindowMessage call)
		{
			return QLmV.zLmc.iLmO(call.Handle, (uint)call.Msg, call.WParam, call.LParam, out call.Result);
		}

		public static void Exit(int exitCode = 0)
		{
			hLHR.dLHC.wLb0(exitCode);
		}

		public static void InvokeOn(object target, ref NativeMessages.WindowMessage call)
		{
			call.SetResult(((VLLa.wLLl)target).cFy3(call.Handle, (uint)call.Msg, call.WParam, call.LParam));
		}
	}
}
