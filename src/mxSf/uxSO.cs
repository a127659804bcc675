using Quaratia.Win32Wrapper;
using System;
using User32_K = Quaratia.Win32Wrapper.User32;

namespace mxSf
{
    /// <summary>
    /// Keyboard input record; the field order and types make up its memory layout when it is passed
    /// to native code.
    /// </summary>
    public struct uxSO
    {
        /// <summary>
        /// A virtual-key code.
        /// <para/> KEYEVENTF_UNICODE绑定，必须为零
        /// </summary>
        public User32_K.VirtualKey Key
        {
            // Key is a typed view of SJms; setting it stores the enum as a ushort, so values above
            // 65535 are cut off.
            get => (User32_K.VirtualKey)SJms;
            set => SJms = (ushort)value;
        }

        /// <summary>
        /// Raw key code behind Key. When the input flags include the Unicode flag it must be zero.
        /// </summary>
        public ushort SJms;

        /// <summary>
        /// 硬键盘硬件扫描码
        /// </summary>
        public ushort bJmm;

        /// <summary>
        /// Specifies various aspects of a keystroke.
        /// <para/> 指定击键的不同方面。
        /// </summary>
        public User32_K.KeyboardInputFlags GJmW;
        /// <summary>
        /// Time stamp for the event, in milliseconds. 
        /// If this parameter is zero, the system will provide its own time stamp.
        /// <para/> 事件的时间戳，以毫秒为单位
        ///
        ///如果该参数为零，则系统将提供自己的时间戳。
        /// </summary>
        public uint HJmB;
        /// <summary>
        /// An additional value associated with the keystroke. Use theGetMessageExtraInfo function to obtain this information.
        /// <para/> 与击键关联的附加值。使用GetMessageExtraInfo功能获取此信息。
        /// </summary>
        public IntPtr rJmJ;
    }
}
