/*
 * Six structs in separate namespaces each wrap a raw pointer to a NativeMessages.WindowMessage,
 * and WindowMessageDispatcher exposes one static instance. Every struct constructor calls
 * dLvA.DLvO.MTTr() first, then stores the given pointer without copying or checking it, so a null
 * pointer is kept as is. Each type also has a static object field, read through IsStateNull and
 * GetState, which is shared by all values of that type rather than held per instance.
 */
namespace dLIh
{
    public abstract class WindowMessageDispatcher
    {
        /// <summary>
        /// One static slot is shared by all callers, and GetCurrent may return null, so callers can
        /// test IsCurrentNull first.
        /// </summary>
        internal static WindowMessageDispatcher current;

        internal static bool IsCurrentNull()
        {
            return current == null;
        }

        internal static WindowMessageDispatcher GetCurrent()
        {
            return current;
        }
    }
}

namespace oLyq
{
    public unsafe struct MENUINFO
    {
        public unsafe MENUINFO(NativeMessages.WindowMessage* info)
        {
            dLvA.DLvO.MTTr();
            Data = info;
        }

        /// <summary>
        /// The struct holds only the pointer, so every copy refers to the same native message,
        /// which must outlive all of them.
        /// </summary>
        public NativeMessages.WindowMessage* Data;

        internal static object state;

        internal static bool IsStateNull()
        {
            return state == null;
        }

        internal static object GetState()
        {
            return state;
        }
    }
}

namespace ALyT
{
    public unsafe struct MENUITEMINFO
    {
        /// <summary>
        /// Chaining to this() sets the Size backing field to its default before Data is assigned.
        /// </summary>
        public unsafe MENUITEMINFO(NativeMessages.WindowMessage* info) : this()
        {
            dLvA.DLvO.MTTr();
            Data = info;
        }

        public global::Geometry.SizeI Size { get; set; }

        public NativeMessages.WindowMessage* Data;

        internal static object state;

        internal static bool IsStateNull()
        {
            return state == null;
        }

        internal static object GetState()
        {
            return state;
        }
    }
}

namespace fLyd
{
    public unsafe struct MINMAXINFO
    {
        /// <summary>
        /// As with Size, this() sets Point to its default before the pointer is stored.
        /// </summary>
        public unsafe MINMAXINFO(NativeMessages.WindowMessage* info) : this()
        {
            dLvA.DLvO.MTTr();
            Data = info;
        }

        public dLmz.oLmp Point { get; set; }

        public NativeMessages.WindowMessage* Data;

        internal static object state;

        internal static bool IsStateNull()
        {
            return state == null;
        }

        internal static object GetState()
        {
            return state;
        }
    }
}

namespace zLye
{
    public unsafe struct MSG
    {
        /// <summary>
        /// The unsafe modifier is not needed here because the struct's own unsafe context already
        /// covers the pointer parameter.
        /// </summary>
        public MSG(NativeMessages.WindowMessage* info)
        {
            dLvA.DLvO.MTTr();
            Data = info;
        }

        public NativeMessages.WindowMessage* Data;

        internal static object state;

        internal static bool IsStateNull()
        {
            return state == null;
        }

        internal static object GetState()
        {
            return state;
        }
    }
}

namespace hLya
{
    public unsafe struct WINDOWPOS
    {
        public unsafe WINDOWPOS(NativeMessages.WindowMessage* info)
        {
            dLvA.DLvO.MTTr();
            Data = info;
        }

        public NativeMessages.WindowMessage* Data;

        internal static object state;

        internal static bool IsStateNull()
        {
            return state == null;
        }

        internal static object GetState()
        {
            return state;
        }
    }
}

namespace nLyP
{
    public unsafe struct NMHDR
    {
        public unsafe NMHDR(NativeMessages.WindowMessage* info)
        {
            dLvA.DLvO.MTTr();
            Data = info;
        }

        public NativeMessages.WindowMessage* Data;

        /// <summary>
        /// This field is private rather than internal, so code outside the struct can reach it only
        /// through IsStateNull and GetState.
        /// </summary>
        private static object state;

        internal static bool IsStateNull()
        {
            return state == null;
        }

        internal static object GetState()
        {
            return state;
        }
    }
}
