/*
 * Forwards a call record's fields to native helpers; TryInvoke writes the output into call.VLFm,
 * InvokeOn casts target and hands its result to call.LLF3.
 */
namespace NativeDispatch
{
	public abstract class DispatchHelper
	{
		public static bool TryInvoke(ref ALFY.GLFB call)
		{
			return QLmV.zLmc.iLmO(call.JLFE, (uint)call.pLFw, call.MLFt, call.eLFd, out call.VLFm);
		}

		public static void Exit(int exitCode = 0)
		{
			hLHR.dLHC.wLb0(exitCode);
		}

		public static void InvokeOn(object target, ref ALFY.GLFB call)
		{
			call.LLF3(((VLLa.wLLl)target).cFy3(call.JLFE, (uint)call.pLFw, call.MLFt, call.eLFd));
		}
	}
}
