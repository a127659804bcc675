using System;

namespace G1Ch
{
    /// <summary>
    /// Data put on the clipboard or dragged: a thin facade over a native data object (LqQX.dqQW).
    /// Data is stored by format name, or by type under the type's full name (build C's twin is I2Z.b24).
    /// </summary>
    public class m1Cm
    {
        private readonly LqQX.dqQW data;

        /// <summary>A new, empty data object; the flag does not change what it holds.</summary>
        public m1Cm(bool empty)
            : this(new iqMd.yqMt(new System.Windows.Forms.DataObject()))
        {
        }

        public m1Cm(LqQX.dqQW data)
        {
            this.data = data;
        }

        /// <summary>The native data object.</summary>
        public LqQX.dqQW J1CC()
        {
            return data;
        }

        /// <summary>The data of the format, or null when it holds none.</summary>
        public object H1Cf(string format)
        {
            return data.hLJ8(format) ? data.MLJ4(format) : null;
        }

        /// <summary>The data of the format as T, or default when it holds none of that type.</summary>
        public T p1Cv<T>(string format)
        {
            return H1Cf(format) is T value ? value : default(T);
        }

        public void Q1CZ(string format, object value)
        {
            data.sLJJ(format, value);
        }

        public bool X1CW(string format)
        {
            return data.hLJ8(format);
        }

        /// <summary>The data stored for the type, or null.</summary>
        public object g1CQ(Type type)
        {
            return H1Cf(type.FullName);
        }

        public void D1CS(Type type, object value)
        {
            data.sLJJ(type.FullName, value);
        }

        /// <summary>Stores the value under its own type.</summary>
        public void P1CX(object value)
        {
            data.sLJJ(value.GetType().FullName, value);
        }
    }
}
