using Quaratia.Win32Wrapper;
using oxKM;
using oxKq;
using System;
using System.Runtime.InteropServices;

#pragma warning disable 8632,8600,8602

namespace bxSh
{
    /// <summary>
    /// win32的API
    /// </summary>
    public abstract class JxSc
    {
        /// <summary>
        /// 当前运行的操作系统版本
        /// </summary>
        public static Version pJsH = OxsK.AJsS;
        /// <summary>
        /// Version threshold for PJsd: at or below 10.0 it takes the first path.
        /// </summary>
        public static Version DJsF = new(10, 0);

        /// <summary>
        /// Reads a window value for the given index; the enum is passed through as its int value.
        /// </summary>
        public static IntPtr AJss(IntPtr hWnd, User32.WindowLongFlags index)
            => CxK7.KJJh(hWnd, (int)index);

        /// <summary>
        /// 根据指定的<paramref name="index"/>为hWnd设置Long值
        /// </summary>
        /// <param name="hWnd">目标窗口句柄</param>
        /// <param name="index">将被修改的Long类型，例如Gwlp.Id or Gwlp.Wndproc</param>
        /// <param name="newValue">将要赋的Long值</param>
        /// <returns>修改时的指针指向的Long值</returns>
        public static IntPtr dJsm(IntPtr hWnd, User32.WindowLongFlags index, IntPtr newValue)
            => CxK7.JJJT(hWnd, (int)index, newValue);

        /// <summary>
        /// 获取hWnd窗口类的信息
        /// </summary>
        /// <param name="hWnd">窗口句柄</param>
        /// <param name="index">将被获取的类型，例如Gcl.Hicon或Gcl.Cbclsextra</param>
        /// <returns>对应的值</returns>
        public static IntPtr HJsW(IntPtr hWnd, User32.ClassLongFlags index)
            => CxK7.WJJW(hWnd, (int)index);

        /// <summary>
        /// 修改hWnd窗口类的信息
        /// </summary>
        /// <param name="hWnd">窗口句柄</param>
        /// <param name="index">将被修改的类型，例如Gcl.Hicon或Gcl.Cbclsextra</param>
        /// <param name="newValue">将要赋的值</param>
        /// <returns>修改前的值</returns>
        public static IntPtr XJsB(IntPtr hWnd, User32.ClassLongFlags index, IntPtr newValue)
            => CxK7.QJJu(hWnd, (int)index, newValue);

        /// <summary>
        /// 获取指定模块中指定资源的信息
        /// </summary>
        /// <param name="hglHookDII">模块句柄</param>
        /// <param name="idHook">资源的名称</param>
        /// <param name="hookInfo">资源的信息</param>
        /// <returns>是否成功获取到了资源信息</returns>
        public static bool IJsJ(IntPtr hglHookDII, object idHook, out oxKM.WindowClassEx hookInfo)
        {
            // Resource info is copied field by field, and the function pointer becomes a delegate,
            // so hookInfo does not keep the native struct.
            yxKK.ExKS openGLInfo;
            // idHook must be a string or null; any other type makes the cast throw.
            if (CxK7.wJJs(hglHookDII, (string)idHook, out openGLInfo))
            {
                hookInfo = new oxKM.WindowClassEx
                {
                    Size = openGLInfo.jJuO,
                    Style = openGLInfo.QJu3,
                    ClassExtraBytes = openGLInfo.JJua,
                    WindowExtraBytes = openGLInfo.qJuk,
                    Instance = openGLInfo.VJug,
                    Icon = openGLInfo.TJuR,
                    Cursor = openGLInfo.EJuP,
                    Background = openGLInfo.aJuQ,
                    SmallIcon = openGLInfo.BJui,
                    WindowProc = Marshal.GetDelegateForFunctionPointer<Prototyping.Native.WindowProc>(openGLInfo.nJux),
                    ClassName = Marshal.PtrToStringAuto(openGLInfo.AJuK)
                };
            }
            else
            {
                // On failure hookInfo is default and the method returns false.
                hookInfo = default;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 将指定的资源加载到模块的地址空间中。
        /// 也可执行此函数以加载资源，如位图，光标，图标或字符串。
        /// </summary>
        /// <param name="hInstance">模块实例的句柄。</param>
        public static IntPtr BJsu(IntPtr hInstance, User32.SystemIcon lpIconName)
        {
            // The system icon id goes in as a resource ordinal wrapped in an IntPtr, not as a
            // string name.
            return CxK7.XJm8(hInstance, new IntPtr((int)lpIconName));
        }
        /// <summary>
        /// 将指定的资源加载到模块的地址空间中。
        /// 也可执行此函数以加载资源，如位图，光标，图标或字符串。
        /// </summary>
        /// <param name="hInstance">模块实例的句柄。</param>
        public static IntPtr eJsq(IntPtr hInstance, User32.SystemCursor lpCursorName)
        {
            // The cursor id is passed as an ordinal in the same way as the icon id.
            return CxK7.oJm9(hInstance, new IntPtr((int)lpCursorName));
        }

        /// <summary>
        /// 用<paramref name="format"/>格式在
        /// <br/>矩形中绘制指定的文本
        /// </summary>
        /// <param name="hDC">设备上下文的句柄</param>
        /// <param name="lpchText">待绘制的文本</param>
        /// <param name="nCount">lpchText指向的字符串长度（以字符为单位）。</param>
        /// <param name="lpRect">用于格式化文本的输出矩形</param>
        /// <param name="format">文本格式</param>
        /// <returns>文本高度。</returns>
        public static int YJs4(IntPtr hDC, object lpchText, int nCount, ref NxDD.OxDe lpRect, User32.DrawTextFormatFlags format)
        {
            // lpchText must be a string; lpRect is passed by ref, so the call can change it.
            return CxK7.eJmS(hDC, (string)lpchText, nCount, ref lpRect, (uint)format);
        }
        /// <summary>
        /// 更改子窗口、弹出窗口或顶级窗口的大小、位置和Z顺序。
        /// 这些窗口是在屏幕上的基础上排列的，从上到下。
        /// </summary>
        /// <param name="hWnd">窗口的句柄</param>
        /// <param name="hWndInsertAfter">此窗口的指针，从顶部开始[除非预设Swp.NoZOrder]</param>
        /// <param name="X">将放置的 左 位置（窗口左上角）[分辨率需要在 0 和（屏幕宽度 -宽）之间]</param>
        /// <param name="Y">将放置的 上 位置（窗口左上角）[分辨率需要在 0 和（屏幕高度 -高）之间]</param>
        /// <param name="cx">新的宽度 in pixels</param>
        /// <param name="cy">新的高度 in pixels</param>
        /// <param name="uFlags">指示窗口大小和位置时的功能</param>
        /// <returns>是否成功</returns>
        public static bool nJsO(IntPtr hWnd, User32.HwndZOrder hWndInsertAfter, int X, int Y, int cx, int cy, User32.WindowPositionFlags uFlags)
        {
            // The Z-order enum is passed as a pointer-sized handle value.
            return CxK7.SJB5(hWnd, new IntPtr((int)hWndInsertAfter), X, Y, cx, cy, uFlags);
        }

        /// <summary>
        /// 从线程消息队列中调查消息，无论任何消息是否被调查到，信息都不会从队列中移除
        /// </summary>
        /// <param name="lpMsg">消息指针</param>
        /// <param name="hWnd">要接收的窗口的句柄</param>
        /// <param name="wMsgFilterMin">要接收的最小消息值</param>
        /// <param name="wMsgFilterMax">要接收的最大消息值</param>
        /// <param name="wRemoveMsg">指定如何处理消息的标志，默认为0，尽管它可以是“不删除”</param>
        /// <returns>如果有可用的消息，则为真，无任何消息则为假</returns>
        public static bool EJsR(out UxKR.qxK6 lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, User32.PeekMessageFlags wRemoveMsg)
        {
            // Whether the message is removed depends on wRemoveMsg, not on this wrapper.
            return CxK7.xJJa(out lpMsg, hWnd, wMsgFilterMin, wMsgFilterMax, (uint)wRemoveMsg);
        }

        /// <summary>
        /// 检索与在Z-Order中高于、低于或拥有指定窗口相关联的窗口的句柄
        /// </summary>
        /// <param name="hWnd">要搜索其他窗口的窗口句柄</param>
        /// <param name="wFlag">关系标志，指定结果窗口与指定窗口的关系</param>
        /// <returns>结果窗口的句柄</returns>
        public static IntPtr sJsx(IntPtr hWnd, User32.GetWindowFlag wFlag)
        {
            return CxK7.NJB9(hWnd, (uint)wFlag);
        }
        /// <summary>
        /// 检索与具有指定关系的指定窗口的窗口句柄
        /// </summary>
        /// <param name="hWnd">用于启动搜索的窗口句柄</param>
        /// <param name="wFlag">关系标志，指定窗口</param>
        /// <returns>结果窗口的句柄</returns>
        public static IntPtr FJsa(IntPtr hWnd, User32.GetWindowFlag wFlag)
        {
            return CxK7.RJBH(hWnd, (uint)wFlag);
        }

        /// <summary>
        /// 检索或设置系统范围的辅助功能功能的值
        /// </summary>
        /// <param name="uiAction">系统范围参数，要检索或设置的辅助功能值</param>
        /// <param name="uiParam">用于检索或设置参数的参数</param>
        /// <param name="pvParam">参数的指针</param>
        /// <param name="fWinIni">更新选项，指示是否更改错误地调用动作请求以写入当前用户的配置文件，因为此函数执行Ansi转换</param>
        /// <returns>请求是否成功</returns>
        public static bool pJsi(User32.SystemParametersAccessibilityInfo uiAction, uint uiParam, IntPtr pvParam, User32.SystemParamtersInfoFlags fWinIni)
        {
            // Each overload below only narrows the action enum for the caller; all of them reach
            // the same call with the action cast to uint.
            return CxK7.rJWt((uint)uiAction, uiParam, pvParam, fWinIni);
        }

        /// <summary>
        /// 检索或设置系统范围的参数
        /// </summary>
        /// <param name="uiAction">系统范围参数，要检索或设置的控制面板参数</param>
        /// <param name="uiParam">用于检索或设置参数的参数</param>
        /// <param name="pvParam">参数的指针</param>
        /// <param name="fWinIni">更新选项，指示是否更改错误地调用动作请求以写入当前用户的配置文件，因为此函数执行Ansi转换</param>
        /// <returns>请求是否成功</returns>
        public static bool hJsg(User32.SystemParametersDesktopInfo uiAction, uint uiParam, IntPtr pvParam, User32.SystemParamtersInfoFlags fWinIni)
        {
            return CxK7.rJWt((uint)uiAction, uiParam, pvParam, fWinIni);
        }

        /// <summary>
        /// 检索或设置系统范围的参数
        /// </summary>
        /// <param name="uiAction">系统范围参数，要检索或设置的控制面板参数</param>
        /// <param name="uiParam">用于检索或设置参数的参数</param>
        /// <param name="pvParam">参数的指针</param>
        /// <param name="fWinIni">更新选项，指示是否更改错误地调用动作请求以写入当前用户的配置文件，因为此函数执行Ansi转换</param>
        /// <returns>请求是否成功</returns>
        public static bool CJsP(User32.SystemParametersIconInfo uiAction, uint uiParam, IntPtr pvParam, User32.SystemParamtersInfoFlags fWinIni)
        {
            return CxK7.rJWt((uint)uiAction, uiParam, pvParam, fWinIni);
        }

        /// <summary>
        /// 检索或设置系统范围的参数
        /// </summary>
        /// <param name="uiAction">系统范围参数，要检索或设置的控制面板参数</param>
        /// <param name="uiParam">用于检索或设置参数的参数</param>
        /// <param name="pvParam">参数的指针</param>
        /// <param name="fWinIni">更新选项，指示是否更改错误地调用动作请求以写入当前用户的配置文件，因为此函数执行Ansi转换</param>
        /// <returns>请求是否成功</returns>
        public static bool zJsk(User32.SystemParametersInputInfo uiAction, uint uiParam, IntPtr pvParam, User32.SystemParamtersInfoFlags fWinIni)
        {
            return CxK7.rJWt((uint)uiAction, uiParam, pvParam, fWinIni);
        }

        /// <summary>
        /// 检索或设置系统范围的参数
        /// </summary>
        /// <param name="uiAction">系统范围参数，要检索或设置的控制面板参数</param>
        /// <param name="uiParam">用于检索或设置参数的参数</param>
        /// <param name="pvParam">参数的指针</param>
        /// <param name="fWinIni">更新选项，指示是否更改错误地调用动作请求以写入当前用户的配置文件，因为此函数执行Ansi转换</param>
        /// <returns>请求是否成功</returns>
        public static bool zJs3(User32.SystemParametersMenuInfo uiAction, uint uiParam, IntPtr pvParam, User32.SystemParamtersInfoFlags fWinIni)
        {
            return CxK7.rJWt((uint)uiAction, uiParam, pvParam, fWinIni);
        }

        /// <summary>
        /// 检索或设置系统范围的参数
        /// </summary>
        /// <param name="uiAction">系统范围参数，要检索或设置的控制面板参数</param>
        /// <param name="uiParam">用于检索或设置参数的参数</param>
        /// <param name="pvParam">参数的指针</param>
        /// <param name="fWinIni">更新选项，指示是否更改错误地调用动作请求以写入当前用户的配置文件，因为此函数执行Ansi转换</param>
        /// <returns>请求是否成功</returns>
        public static bool XJs1(User32.SystemParametersPowerInfo uiAction, uint uiParam, IntPtr pvParam, User32.SystemParamtersInfoFlags fWinIni)
        {
            return CxK7.rJWt((uint)uiAction, uiParam, pvParam, fWinIni);
        }

        /// <summary>
        /// 检索或设置系统范围的参数
        /// </summary>
        /// <param name="uiAction">系统范围参数，要检索或设置的控制面板参数</param>
        /// <param name="uiParam">用于检索或设置参数的参数</param>
        /// <param name="pvParam">参数的指针</param>
        /// <param name="fWinIni">更新选项，指示是否更改错误地调用动作请求以写入当前用户的配置文件，因为此函数执行Ansi转换</param>
        /// <returns>请求是否成功</returns>
        public static bool lJsK(User32.SystemParametersScreenSaverInfo uiAction, uint uiParam, IntPtr pvParam, User32.SystemParamtersInfoFlags fWinIni)
        {
            return CxK7.rJWt((uint)uiAction, uiParam, pvParam, fWinIni);
        }

        /// <summary>
        /// 检索或设置系统范围的参数
        /// </summary>
        /// <param name="uiAction">系统范围参数，要检索或设置的控制面板参数</param>
        /// <param name="uiParam">用于检索或设置参数的参数</param>
        /// <param name="pvParam">参数的指针</param>
        /// <param name="fWinIni">更新选项，指示是否更改错误地调用动作请求以写入当前用户的配置文件，因为此函数执行Ansi转换</param>
        /// <returns>请求是否成功</returns>
        public static bool UJsQ(User32.SystemParametersTimeoutInfo uiAction, uint uiParam, IntPtr pvParam, User32.SystemParamtersInfoFlags fWinIni)
        {
            return CxK7.rJWt((uint)uiAction, uiParam, pvParam, fWinIni);
        }

        /// <summary>
        /// 检索或设置系统范围的参数
        /// </summary>
        /// <param name="uiAction">系统范围参数，要检索或设置的控制面板参数</param>
        /// <param name="uiParam">用于检索或设置参数的参数</param>
        /// <param name="pvParam">参数的指针</param>
        /// <param name="fWinIni">更新选项，指示是否更改错误地调用动作请求以写入当前用户的配置文件，因为此函数执行Ansi转换</param>
        /// <returns>请求是否成功</returns>
        public static bool SJsG(User32.SystemParametersUiEffectsInfo uiAction, uint uiParam, IntPtr pvParam, User32.SystemParamtersInfoFlags fWinIni)
        {
            return CxK7.rJWt((uint)uiAction, uiParam, pvParam, fWinIni);
        }

        /// <summary>
        /// 检索或设置系统范围的参数
        /// </summary>
        /// <param name="uiAction">系统范围参数，要检索或设置的控制面板参数</param>
        /// <param name="uiParam">用于检索或设置参数的参数</param>
        /// <param name="pvParam">参数的指针</param>
        /// <param name="fWinIni">更新选项，指示是否更改错误地调用动作请求以写入当前用户的配置文件，因为此函数执行Ansi转换</param>
        /// <returns>请求是否成功</returns>
        public static bool aJsE(User32.SystemParametersWindowInfo uiAction, uint uiParam, IntPtr pvParam, User32.SystemParamtersInfoFlags fWinIni)
        {
            return CxK7.rJWt((uint)uiAction, uiParam, pvParam, fWinIni);
        }

        /// <summary>
        /// 显示带有消息的图标，标题文本，用户单击的按钮
        /// </summary>
        /// <param name="hWnd">父窗口的弹出窗口的句柄，如果Hwnd为Null，则没有父窗口，在这种情况下使用桌面作为父窗口</param>
        /// <param name="lpText">消息框中要显示的消息（前十个汉字12*10 px，字母数字14*10 px）</param>
        /// <param name="lpCaption">消息窗口的标题</param>
        /// <param name="mBoxFlags">消息框的内容和行为（通常用于指定要显示在窗口的哪些图像，按钮和字体）</param>
        /// <returns>得到的MessageBoxResult</returns>
        public static User32.MessageBoxResult bJsI(IntPtr hWnd, object lpText, object lpCaption, User32.MessageBoxFlags mBoxFlags)
        {
            // Both text arguments are cast to string, so passing a non-string object throws
            // InvalidCastException.
            return CxK7.EJW2(hWnd, (string)lpText, (string)lpCaption, (uint)mBoxFlags);
        }
        /// <summary>
        /// 显示带有消息的图标，标题文本，用户单击的按钮
        /// </summary>
        /// <param name="unknowMessage">窗口的消息内容</param>
        /// <param name="messageTitle">窗口的标题</param>
        /// <param name="mBoxFlags">消息框的内容和行为（通常用于指定要显示在窗口的哪些图像，按钮和字体）</param>
        /// <param name="parentHWnd">父窗口的弹出窗口的句柄，如果Hwnd为Null，则没有父窗口，在这种情况下使用桌面作为父窗口</param>
        /// <returns>得到的MessageBoxResult</returns>
        public static User32.MessageBoxResult CJsl(object unknowMessage, string messageTitle = "Info", User32.MessageBoxFlags mBoxFlags = User32.MessageBoxFlags.MB_OK, IntPtr parentHWnd = default)
        {
            // Same as bJsI with the arguments reordered and given defaults.
            return bJsI(parentHWnd, unknowMessage, messageTitle, mBoxFlags);
        }

        /// <summary>
        /// 固定数组<paramref name="lpCopyDataStruct"/>，并将其元素个数、地址和单个元素的大小一同传递给系统调用
        /// </summary>
        /// <param name="lpCopyDataStruct">将发送的数据数组</param>
        /// <returns>系统调用的返回值</returns>
        public static uint oJsZ(object lpCopyDataStruct)
        {
            // lpCopyDataStruct must be an array. The count, the element size and the pinned
            // address all reach the call together, so the element type must match NativeInput.Input.
            uint num = (uint)((Array)lpCopyDataStruct).Length;
            int length = Marshal.SizeOf<NativeInput.Input>();
            // Pinning stops the garbage collector from moving the array while the native call
            // reads its address.
            GCHandle gChandle = GCHandle.Alloc(lpCopyDataStruct, GCHandleType.Pinned);
            try
            {
                return CxK7.fJmY(num, gChandle.AddrOfPinnedObject(), length);
            }
            finally
            {
                // Always unpins, even when the call throws.
                gChandle.Free();
            }
        }

        /// <summary>
        /// 设置结构大小后，检索与设备上下文相关的信息
        /// </summary>
        /// <param name="hdc">设备上下文的句柄</param>
        /// <param name="adapterInfo">获取到的信息</param>
        /// <returns>是否成功</returns>
        public static unsafe bool IJso(IntPtr hdc, out KxKv.MxK2 adapterInfo)
        {
            KxKv.MxK2 info = default;
            // The size field is filled in before the call; the callee reads it from the struct
            // passed by ref.
            info.dJql = (uint)sizeof(KxKv.MxK2);
            adapterInfo = info;
            return CxK7.zJWN(hdc, ref adapterInfo);
        }

        /// <summary>
        /// 调整矩形以容纳具有指定窗口样式，扩展窗口样式和菜单存在的窗口的客户区域所需的大小。
        /// </summary>
        /// <param name="lpRect">指向包含要调整的坐标的RECT结构的指针</param>
        /// <param name="dwStyle">窗口类型的窗口样式，这些不能包括:Ws.OverlappedWindow， Ws.PopupWindow， Ws.ChildWindow</param>
        /// <param name="bMenu">此函数检查菜单以计算<paramref name="lpRect"/>,如果窗口确实具有菜单则为真</param>
        /// <param name="dwExStyle">窗口的扩展窗口样式</param>
        /// <returns>如果函数成功则为真，否则为假</returns>
        public static bool bJs8(ref NxDD.OxDe lpRect, User32.WindowStyles dwStyle, bool bMenu, User32.WindowExStyles dwExStyle)
        {
            // Starts from an empty rect, so the call yields only the frame margins for the given
            // style.
            NxDD.OxDe oldRect = default;
            bool num;
            if (CxK7.zJWs(ref oldRect, dwStyle, bMenu, dwExStyle))
            {
                // Subtracting those margins from lpRect applies the frame to the caller's rect; on
                // failure lpRect is left unchanged.
                NxDD.OxDe.Subtract(ref lpRect, ref oldRect);
                num = true;
            }
            else
            {
                num = false;
            }
            return num;
        }
        /// <summary>
        /// 系统版本不高于<see cref="DJsF"/>时通过<paramref name="dwOSVersionInfo"/>获取结果，
        /// 否则读取屏幕设备上下文索引为88的能力值
        /// </summary>
        /// <param name="dwOSVersionInfo">传给系统调用的句柄</param>
        /// <returns>获取到的值</returns>
        public static int PJsd(IntPtr dwOSVersionInfo)
        {
            // Runs when the current OS version is 10.0 or lower.
            if (DJsF >= pJsH)
            {
                return CxK7.fJJ2(dwOSVersionInfo);
            }
            // Gets a device context for a null window and releases it after reading index 88, so
            // nothing stays held.
            IntPtr CurrentProcess = CxK7.lJmz(IntPtr.Zero);
            int result = xxef.OxeO.KJaq(CurrentProcess, 88);
            CxK7.kJWy(IntPtr.Zero, CurrentProcess);
            return result;
        }

        /// <summary>
        /// 将两个16位的值合成一个32位的值
        /// </summary>
        /// <param name="a">低16位</param>
        /// <param name="b">高16位</param>
        /// <returns>合成后的值</returns>
        public static int nJs9(int a, int b)
        {
            // Example: a=0x12345, b=1 gives 0x00012345, because only the low 16 bits of a are
            // kept. Bits of b above 15 shift out of the result.
            return b << 16 | a & 65535;
        }
    }
}
