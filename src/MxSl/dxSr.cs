/*
 * Shows error and information message boxes through JxSc.bJsI, turning an exception or any other
 * object into the displayed text and filling in default Chinese captions when none are given.
 */
using Quaratia.Win32Wrapper;
using bxSh;
using System;

namespace MxSl
{
    public class dxSr
    {
        public static User32.MessageBoxResult OJve(object exp, string title = null, string errTitle = null, IntPtr parentHwnd = default, User32.MessageBoxFlags mbFlags = User32.MessageBoxFlags.MB_ICONSTOP | User32.MessageBoxFlags.MB_SYSTEMMODAL)
        {
            if (errTitle == null)
            {
                errTitle = "错误信息";
            }
            Exception ex = exp as Exception;
            // For non-exception input, a caller title becomes the whole text; otherwise the
            // object's ToString, or a no-details fallback for null, follows the unknown-exception
            // prefix.
            if (ex == null)
            {
                if (title == null)
                {
                    title = "发生了未知异常：" + (((exp != null) ? exp.ToString() : null) ?? "无详细信息");
                }
                return JxSc.bJsI(parentHwnd, title, errTitle, mbFlags);
            }
            string showStr;
            string str = ex.Message ?? "无详细信息";
            if (title == null)
            {
                showStr = "发生了未知异常：" + str;
            }
            else
            {
                showStr = title + "，详细错误信息：" + str;
            }
            // The stack trace comes after a blank line, so message x with no title shows the
            // prefix, x, two CRLFs, then the trace.
            return JxSc.bJsI(parentHwnd, showStr + "\r\n\r\n" + ex.StackTrace, errTitle, mbFlags);
        }
        public static User32.MessageBoxResult Show(object message, string title = null, IntPtr parentHwnd = default, User32.MessageBoxFlags flags = User32.MessageBoxFlags.MB_ICONINFORMATION)
        {
            if (title == null)
            {
                title = "提示";
            }
            return JxSc.bJsI(parentHwnd, message, title, flags);
        }
    }
}
