/*
 * Builds a VxTl group that carries a text, a boolean flag (set to true on construction) and an
 * integer order. The static factories cast the text to string, build child VxTl items with
 * VxTl.wWoK or VxTl.wWoQ, attach them through aWoN, and then apply the order.
 */
#pragma warning disable CS1591 // To disable missing xml comment warnings.

namespace SxTg
{
    using global::Events;
    using mxTP;
    using ox7b;
    using System.Collections.Generic;
    using System.Linq;
    using VxDz;
    using jxTc;
    public class ExTU : VxTl
    {
        private bool flag;
        private int order;

        /// <summary>
        /// The base is given no command, text or image, and the text and order are applied
        /// afterwards through the property and the setter.
        /// </summary>
        public ExTU(string text = null, int order = 0)
          : base((fxTB) null, (string) null, (IImage) null)
        {
            txDm.oWct5B();
            this.pWoh(true);
            this.Text = text;
            this.IWoT(order);
        }

        public bool dWot()
        {
            return this.flag;
        }

        public void pWoh(bool value)
        {
            this.flag = value;
        }

        public int qWoy()
        {
            return this.order;
        }

        public void IWoT(int value)
        {
            this.order = value;
        }

        /// <summary>
        /// The text is cast to string, so a non-string object throws InvalidCastException, while
        /// null is accepted.
        /// </summary>
        public static ExTU OW7z(
          object text,
          object entries,
          Dictionary<string, fxTB> commands,
          object data,
          object extras,
          int order = 0)
        {
            VxTl[] scmlGroup = VxTl.wWoK(entries, commands, data, extras);
            ExTU exTu = new ExTU((string) text);
            exTu.aWoN(scmlGroup);
            exTu.IWoT(order);
            return exTu;
        }

        public static ExTU WWow(object text, List<fxTB> commandList, int order = 0)
        {
            ExTU exTu = new ExTU((string) text);
            exTu.aWoN(VxTl.wWoQ(commandList).ToArray<VxTl>());
            exTu.IWoT(order);
            return exTu;
        }
    }
}
