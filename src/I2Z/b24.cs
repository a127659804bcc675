using System;

namespace I2Z
{
    /// <summary>
    /// Data put on the clipboard or dragged: a thin facade over a native data object (UtL.Wtj).
    /// Data is stored by format name, or by type under the type's full name.
    /// </summary>
    public class b24
    {
        private readonly UtL.Wtj data;
        private bool complete;

        /// <summary>A new, empty data object from the platform services.</summary>
        public b24(bool empty)
            : this(AppRuntime.AppHost.Services.NClj(empty))
        {
        }

        public b24(UtL.Wtj data)
        {
            VxDz.txDm.oWct5B();
            this.data = data;
        }

        /// <summary>The native data object.</summary>
        public UtL.Wtj HvR3()
        {
            return data;
        }

        /// <summary>The data of the format, or null when it holds none.</summary>
        public object BvRB(string format)
        {
            return data.CCnO(format) ? data.sCnb(format) : null;
        }

        /// <summary>The data of the format as T, or default when it holds none of that type.</summary>
        public T wvRJ<T>(string format)
        {
            return BvRB(format) is T value ? value : default(T);
        }

        public void gvR4(string format, object value)
        {
            data.GCn3(format, value);
        }

        public bool vvRu(string format)
        {
            return data.CCnO(format);
        }

        /// <summary>The data stored for the type, or null.</summary>
        public object cvRW(Type type)
        {
            return BvRB(type.FullName);
        }

        public void kvRO(Type type, object value)
        {
            data.UBbK(type, value);
        }

        /// <summary>Stores the value under its own type.</summary>
        public void dvRq(object value)
        {
            data.GCn3(value);
        }

        /// <summary>Whether the data has been filled in completely (tJh writes it once).</summary>
        public bool lvRR()
        {
            return complete;
        }

        public void AvRx(bool value)
        {
            complete = value;
        }
    }
}
