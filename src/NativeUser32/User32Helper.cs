/*
 * Wraps User32-style calls: most methods turn enum arguments into the integer or pointer form the
 * callee takes, cast object arguments to string or Array, and return the callee's result. A few do
 * more. TryGetClassInfo copies a raw class record into a managed one, and SendInput pins the input
 * array for the call. AdjustWindowRectEx measures the frame on an empty rectangle before applying
 * it. GetDpiForWindow picks its path from the OS version, which the static constructor reads once.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeUser32
{
	public abstract class User32Helper
	{
		public static nint GetWindowLongPtr(nint hWnd, Quaratia.Win32Wrapper.User32.WindowLongFlags nIndex)
		{
			return hLHR.dLHC.CLbH(hWnd, (int)nIndex);
		}

		public static nint SetWindowLongPtr(nint hWnd, Quaratia.Win32Wrapper.User32.WindowLongFlags nIndex, nint dwNewLong)
		{
			return hLHR.dLHC.cLbb(hWnd, (int)nIndex, dwNewLong);
		}

		public static nint GetClassLongPtr(nint hWnd, Quaratia.Win32Wrapper.User32.ClassLongFlags nIndex)
		{
			return hLHR.dLHC.wLbG(hWnd, (int)nIndex);
		}

		public static nint SetClassLongPtr(nint hWnd, Quaratia.Win32Wrapper.User32.ClassLongFlags nIndex, nint dwNewLong)
		{
			return hLHR.dLHC.xLbt(hWnd, (int)nIndex, dwNewLong);
		}

		/// <summary>
		/// className must be a string or the cast throws; when the lookup fails, classInfo is
		/// default and false is returned.
		/// </summary>
		public static bool TryGetClassInfo(nint hInstance, object className, out dLif.aLiQ classInfo)
		{
			eLi7.aLik info;
			if (!hLHR.dLHC.MLbY(hInstance, (string)className, out info))
			{
				classInfo = default(dLif.aLiQ);
				return false;
			}
			// The function pointer becomes a callable delegate, and the name pointer is read as
			// ANSI when the system default char size is one byte, otherwise as UTF-16.
			classInfo = new dLif.aLiQ
			{
				PLiv = info.jLiD,
				nLiu = info.NLiJ,
				dLi0 = info.OLi6,
				GLiS = info.fLi8,
				sLiX = info.RLi5,
				VLin = info.LLiC,
				hLiZ = info.TLi4,
				qLia = info.sLiz,
				GLiW = info.JLiP,
				zLie = Marshal.GetDelegateForFunctionPointer<ULiI.YLiV>(info.lLiR),
				iLil = ((Marshal.SystemDefaultCharSize == 1) ? Marshal.PtrToStringAnsi(info.KLip) : Marshal.PtrToStringUni(info.KLip))
			};
			return true;
		}

		public static nint LoadIcon(nint hInstance, Quaratia.Win32Wrapper.User32.SystemIcon iconName)
		{
			// The icon enum value is wrapped in a pointer, so an integer resource id travels in
			// the name argument instead of a string.
			return hLHR.dLHC.kLHP(hInstance, new IntPtr((int)iconName));
		}

		public static nint LoadCursor(nint hInstance, Quaratia.Win32Wrapper.User32.SystemCursor cursorName)
		{
			return hLHR.dLHC.uLH4(hInstance, new IntPtr((int)cursorName));
		}

		public static int DrawText(nint hDC, object text, int count, ref gLh9.lLhs bounds, Quaratia.Win32Wrapper.User32.DrawTextFormatFlags format)
		{
			return hLHR.dLHC.bLTc(hDC, (string)text, count, ref bounds, (uint)format);
		}

		public static bool SetWindowPos(nint hWnd, Quaratia.Win32Wrapper.User32.HwndZOrder hWndInsertAfter, int x, int y, int cx, int cy, Quaratia.Win32Wrapper.User32.WindowPositionFlags flags)
		{
			// The Z-order value is converted to a pointer so it can occupy the window-handle slot
			// of the call.
			return hLHR.dLHC.hLbx(hWnd, new IntPtr((int)hWndInsertAfter), x, y, cx, cy, flags);
		}

		public static bool PeekMessage(out global::Quaratia.Win32Wrapper.User32.MSG message, nint hWnd, uint wMsgFilterMin, uint wMsgFilterMax, Quaratia.Win32Wrapper.User32.PeekMessageFlags wRemoveMsg)
		{
			return hLHR.dLHC.xLbf(out message, hWnd, wMsgFilterMin, wMsgFilterMax, (uint)wRemoveMsg);
		}

		public static nint GetWindow(nint hWnd, Quaratia.Win32Wrapper.User32.GetWindowFlag uCmd)
		{
			return hLHR.dLHC.yLj4(hWnd, (uint)uCmd);
		}

		public static nint GetRelatedWindow(nint hWnd, Quaratia.Win32Wrapper.User32.GetWindowFlag uCmd)
		{
			return hLHR.dLHC.OLj8(hWnd, (uint)uCmd);
		}

		/// <summary>
		/// These overloads differ only in the enum type of the action; all call the same function
		/// with the value as uint, so the enum only narrows what a caller can pass.
		/// </summary>
		public static bool SystemParametersInfo(Quaratia.Win32Wrapper.User32.SystemParametersAccessibilityInfo uiAction, uint uiParam, nint pvParam, Quaratia.Win32Wrapper.User32.SystemParamtersInfoFlags fWinIni)
		{
			return hLHR.dLHC.ULT9((uint)uiAction, uiParam, pvParam, fWinIni);
		}

		public static bool SystemParametersInfo(Quaratia.Win32Wrapper.User32.SystemParametersDesktopInfo uiAction, uint uiParam, nint pvParam, Quaratia.Win32Wrapper.User32.SystemParamtersInfoFlags fWinIni)
		{
			return hLHR.dLHC.ULT9((uint)uiAction, uiParam, pvParam, fWinIni);
		}

		public static bool SystemParametersInfo(Quaratia.Win32Wrapper.User32.SystemParametersIconInfo uiAction, uint uiParam, nint pvParam, Quaratia.Win32Wrapper.User32.SystemParamtersInfoFlags fWinIni)
		{
			return hLHR.dLHC.ULT9((uint)uiAction, uiParam, pvParam, fWinIni);
		}

		public static bool SystemParametersInfo(Quaratia.Win32Wrapper.User32.SystemParametersInputInfo uiAction, uint uiParam, nint pvParam, Quaratia.Win32Wrapper.User32.SystemParamtersInfoFlags fWinIni)
		{
			return hLHR.dLHC.ULT9((uint)uiAction, uiParam, pvParam, fWinIni);
		}

		public static bool SystemParametersInfo(Quaratia.Win32Wrapper.User32.SystemParametersMenuInfo uiAction, uint uiParam, nint pvParam, Quaratia.Win32Wrapper.User32.SystemParamtersInfoFlags fWinIni)
		{
			return hLHR.dLHC.ULT9((uint)uiAction, uiParam, pvParam, fWinIni);
		}

		public static bool SystemParametersInfo(Quaratia.Win32Wrapper.User32.SystemParametersPowerInfo uiAction, uint uiParam, nint pvParam, Quaratia.Win32Wrapper.User32.SystemParamtersInfoFlags fWinIni)
		{
			return hLHR.dLHC.ULT9((uint)uiAction, uiParam, pvParam, fWinIni);
		}

		public static bool SystemParametersInfo(Quaratia.Win32Wrapper.User32.SystemParametersScreenSaverInfo uiAction, uint uiParam, nint pvParam, Quaratia.Win32Wrapper.User32.SystemParamtersInfoFlags fWinIni)
		{
			return hLHR.dLHC.ULT9((uint)uiAction, uiParam, pvParam, fWinIni);
		}

		public static bool SystemParametersInfo(Quaratia.Win32Wrapper.User32.SystemParametersTimeoutInfo uiAction, uint uiParam, nint pvParam, Quaratia.Win32Wrapper.User32.SystemParamtersInfoFlags fWinIni)
		{
			return hLHR.dLHC.ULT9((uint)uiAction, uiParam, pvParam, fWinIni);
		}

		public static bool SystemParametersInfo(Quaratia.Win32Wrapper.User32.SystemParametersUiEffectsInfo uiAction, uint uiParam, nint pvParam, Quaratia.Win32Wrapper.User32.SystemParamtersInfoFlags fWinIni)
		{
			return hLHR.dLHC.ULT9((uint)uiAction, uiParam, pvParam, fWinIni);
		}

		public static bool SystemParametersInfo(Quaratia.Win32Wrapper.User32.SystemParametersWindowInfo uiAction, uint uiParam, nint pvParam, Quaratia.Win32Wrapper.User32.SystemParamtersInfoFlags fWinIni)
		{
			return hLHR.dLHC.ULT9((uint)uiAction, uiParam, pvParam, fWinIni);
		}

		public static Quaratia.Win32Wrapper.User32.MessageBoxResult MessageBox(nint hWnd, object text, object caption, Quaratia.Win32Wrapper.User32.MessageBoxFlags type)
		{
			return hLHR.dLHC.dLTp(hWnd, (string)text, (string)caption, (uint)type);
		}

		/// <summary>
		/// Defaults give an "Info" caption, an OK button and the zero handle as owner.
		/// </summary>
		public static Quaratia.Win32Wrapper.User32.MessageBoxResult ShowInfo(object text, string caption = "Info", Quaratia.Win32Wrapper.User32.MessageBoxFlags type = Quaratia.Win32Wrapper.User32.MessageBoxFlags.MB_OK, nint hWnd = default(nint))
		{
			return User32Helper.MessageBox(hWnd, text, caption, type);
		}

		/// <summary>
		/// inputs must be an array whose elements can be pinned, since GCHandle.Alloc with Pinned
		/// throws otherwise; pinning keeps it from moving while the native side reads it. An empty
		/// array sends a count of zero.
		/// </summary>
		public static uint SendInput(object inputs)
		{
			uint count = (uint)((Array)inputs).Length;
			// The per-element size comes from NativeInput.Input, so the array is expected to hold
			// that struct.
			int size = Marshal.SizeOf<NativeInput.Input>();
			GCHandle gchandle = GCHandle.Alloc(inputs, GCHandleType.Pinned);
			uint result;
			try
			{
				result = hLHR.dLHC.MLTy(count, gchandle.AddrOfPinnedObject(), size);
			}
			finally
			{
				// Freed in finally, so the pin is released even if the call throws.
				gchandle.Free();
			}
			return result;
		}

		/// <summary>
		/// iLYm is set to the struct's own size before the call; unsafe is needed only for sizeof
		/// on this struct.
		/// </summary>
		public static unsafe bool GetInfo(nint handle, out DLYd.wLYt info)
		{
			info = new DLYd.wLYt
			{
				iLYm = (uint)sizeof(DLYd.wLYt)
			};
			return hLHR.dLHC.pLjN(handle, ref info);
		}

		/// <summary>
		/// The frame is measured on a zeroed rectangle rather than on lpRect. It is combined into
		/// lpRect through Subtract only when the call succeeds, so on failure lpRect is unchanged.
		/// </summary>
		public static bool AdjustWindowRectEx(ref gLh9.lLhs lpRect, Quaratia.Win32Wrapper.User32.WindowStyles dwStyle, bool bMenu, Quaratia.Win32Wrapper.User32.WindowExStyles dwExStyle)
		{
			gLh9.lLhs empty = default(gLh9.lLhs);
			bool result = hLHR.dLHC.hLTY(ref empty, dwStyle, bMenu, dwExStyle);
			if (result)
			{
				gLh9.lLhs.Subtract(ref lpRect, ref empty);
			}
			return result;
		}

		public static int GetDpiForWindow(nint hWnd)
		{
			// Version compares major, minor, build and revision in order, so 10.0.19041 passes and
			// 10.0.10586 takes the fallback.
			if (User32Helper.SystemVersion >= User32Helper.Windows10AnniversaryUpdate)
			{
				return hLHR.dLHC.wLbp(hWnd);
			}
			// The fallback ignores hWnd. It gets a DC for the zero handle, queries a device
			// capability and releases the DC before returning, so the result is the same for every
			// window.
			nint hdc = hLHR.dLHC.qLTF(IntPtr.Zero);
			int result = cLtT.iLtH.iLdH(hdc, 88);
			hLHR.dLHC.rLTj(IntPtr.Zero, hdc);
			return result;
		}

		/// <summary>
		/// The low word is masked to 16 bits so a negative value cannot spill into the high half.
		/// For example, (1, 2) gives 131073 and (-1, 0) gives 65535, while bits of hiWord above 16
		/// are shifted out.
		/// </summary>
		public static int MakeLParam(int loWord, int hiWord)
		{
			return (hiWord << 16) | (loWord & 65535);
		}

		/// <summary>
		/// Runs before the first use of the class, so GetDpiForWindow always sees both versions
		/// set.
		/// </summary>
		static User32Helper()
		{
			User32Helper.Windows10AnniversaryUpdate = new Version(10, 0, 14393, 0);
			User32Helper.SystemVersion = Environment.OSVersion.Version;
		}

		/// <summary>
		/// Windows 10 Anniversary Update.
		/// </summary>
		public static Version Windows10AnniversaryUpdate;

		/// <summary>
		/// The version this system is running.
		/// </summary>
		public static Version SystemVersion;
	}
}
