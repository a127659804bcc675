namespace LqQX
{
    /// <summary>
    /// Base of a native data object (clipboard or drag and drop) that G1Ch.m1Cm wraps: data by format
    /// name, kept in a keyed store (the Windows Forms one is QqMY.jqMB); an image is handed to the
    /// subclass instead of the store. Build C's twin is NxZH.yxZd, build B's b5T.p5v.
    /// </summary>
    public abstract class dqQW : ttR.INativeWrapper
    {
        private readonly zqQ0.pqQe values;

        public abstract object NativeObject { get; }

        protected abstract object DFVm();

        protected abstract void WFVh(string format, EAkj.xAkT image);

        protected abstract object gFVo(object source, bool option);

        protected dqQW(zqQ0.pqQe values)
        {
            this.values = values;
        }

        /// <summary>The data of the format, or null when it holds none.</summary>
        public object MLJ4(string format)
        {
            return hLJ8(format) ? values.MLJ4(format) : null;
        }

        public bool hLJ8(string format)
        {
            return values.hLJ8(format);
        }

        /// <summary>Null values are ignored; images go to the subclass and never reach the store.</summary>
        public void sLJJ(string format, object value)
        {
            EAkj.xAkT image;
            if (value == null)
                return;
            if ((image = value as EAkj.xAkT) != null)
            {
                WFVh(format, image);
                return;
            }
            values.sLJJ(format, value);
        }
    }
}
