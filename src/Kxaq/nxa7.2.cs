namespace Kxaq
{
    public abstract partial class nxa7
    {
        /// <summary>
        /// The points moved by the whole chain (QWa7), parents included.
        /// </summary>
        public System.Collections.Generic.List<CxA6.lxAZ> tWaI(System.Collections.Generic.IEnumerable<CxA6.lxAZ> points)
        {
            return jxqo.yxqY.iWvE(QWa7(), points);
        }
    }
}
