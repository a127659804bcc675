/*
 * Wraps the Windows Forms IDataObject given at construction and exposes it through the pqQe
 * contract. Each query, read and write by format string goes straight to that object.
 */
using System.Windows.Forms;

namespace QqMY
{
    public class jqMB : zqQ0.pqQe
    {
        private IDataObject Source { get; set; }

        public IDataObject zqM3()
        {
            return this.Source;
        }

        private void SetSource(IDataObject value)
        {
            this.Source = value;
        }

        /// <summary>
        /// The data object is stored without a null check, so a null argument fails only later,
        /// when a forwarding method calls into it.
        /// </summary>
        public jqMB(IDataObject dataObject)
        {
            dLvA.DLvO.MTTr();
            this.SetSource(dataObject);
        }

        public object MLJ4(string format)
        {
            return this.zqM3().GetData(format);
        }

        public bool hLJ8(string format)
        {
            return this.zqM3().GetDataPresent(format);
        }

        public string[] eLJ2()
        {
            return this.zqM3().GetFormats();
        }

        public void sLJJ(string format, object data)
        {
            this.zqM3().SetData(format, data);
        }
    } // class jqMB
} // namespace QqMY
