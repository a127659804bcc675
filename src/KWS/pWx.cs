namespace KWS
{
    /// <summary>
    /// Platform defined widget who has specific data that is related to the base widget type
    /// </summary>
    public class pWx<T> : eCr.MCy
    {
        /// <summary>
        /// Caller-supplied payload kept beside the base widget; stored as given in the constructor
        /// and never read or changed by this class.
        /// </summary>
        public T VYFm;

        /// <summary>
        /// All arguments except data go unchanged to the base constructor.
        /// </summary>
        public pWx(T data, string text = "", orKY.DrKi style = null,
                   Quaratia.Platform.AxStringAlignment horizontalAlignment = Quaratia.Platform.AxStringAlignment.Near,
                   Quaratia.Platform.AxStringAlignment verticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                   Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular, bool option = true)
            : base(text, style, horizontalAlignment, verticalAlignment, size, option) { VYFm = data; }
    }
}
