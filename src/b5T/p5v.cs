using System;
using System.Windows.Forms;

namespace b5T
{
    /// <summary>
    /// Data put on the clipboard or dragged (build B's twin of build C's I2Z.b24): data by format
    /// name, or by type under the type's full name, kept in a Windows Forms data object, which is
    /// also the native object handed to OLE drag and drop.
    /// </summary>
    public class p5v : ttR.INativeWrapper
    {
        private readonly IDataObject data;
        private bool complete;

        /// <summary>A new, empty data object; the flag does not change what it holds.</summary>
        public p5v(bool isSingleResponse)
            : this(new DataObject())
        {
        }

        public p5v(IDataObject data)
        {
            this.data = data;
        }

        /// <summary>The Windows Forms data object (also an OLE data object).</summary>
        public object NativeObject => data;

        public ttR.INativeWrapper vqlO()
        {
            return this;
        }

        /// <summary>The data of the format, or null when it holds none.</summary>
        public object OquX(string format)
        {
            return data.GetDataPresent(format) ? data.GetData(format) : null;
        }

        /// <summary>The data of the format as T, or default when it holds none of that type.</summary>
        public T rquB<T>(string format)
        {
            return OquX(format) is T value ? value : default(T);
        }

        public void mqu0(string format, object value)
        {
            data.SetData(format, value);
        }

        public bool mqub(string format)
        {
            return data.GetDataPresent(format);
        }

        /// <summary>The data stored for the type, or null.</summary>
        public object Aquv(Type type)
        {
            return OquX(type.FullName);
        }

        public void SquC(Type type, object value)
        {
            mqu0(type.FullName, value);
        }

        /// <summary>Stores the value under its own type.</summary>
        public void hquN(object value)
        {
            mqu0(value.GetType().FullName, value);
        }

        /// <summary>Whether the data has been filled in completely (written once by its producer).</summary>
        public bool qqu8()
        {
            return complete;
        }

        public void Rqut(bool value)
        {
            complete = value;
        }
    }
}
