/*
 * Converts a keyword-and-text chunk to bytes and back. xChh writes the keyword bytes, two zero
 * bytes and the dWEJ output for the text, and QChd splits on that layout, so the two methods must
 * change together.
 */
using System.IO;

namespace QxT7
{
    public partial class ExTQ : ExGm.hxGw
    {
        internal static ExTQ idF6;

        public override oxGa.FxGu xChh()
        {
            if (this.CWZz.Length == 0)
                throw new Ox8D.Qx8e(wxDc.FxDB.bJku(543850));

            byte[] data;
            using (var stream = new MemoryStream())
            {
                Dx8z.Tx8m.aWET(stream, Dx8z.Tx8m.QWGz(this.CWZz));
                // The first zero ends the keyword and is what QChd searches for; the second is the
                // byte QChd requires to be zero.
                stream.WriteByte((byte)0);
                stream.WriteByte((byte)0);

                var compressed = Dx8z.Tx8m.dWEJ(Dx8z.Tx8m.QWGz(this.oWCw), true);
                Dx8z.Tx8m.aWET(stream, compressed);
                data = stream.ToArray();
            }

            var chunk = this.TWIB(data.Length, false);
            chunk.rWE8 = data;
            return chunk;
        }

        public override void QChd(oxGa.FxGu chunk)
        {
            int separator = -1;
            for (int index = 0; index < chunk.rWE8.Length; index++)
            {
                if (chunk.rWE8[index] == 0)
                {
                    separator = index;
                    break;
                }
            }

            // Needs a zero byte with at least one byte after it. For 10 bytes with the first zero
            // at index 3, index 4 must be 0, and bytes 5 to 9 (10-3-2=5 of them) go to PWEu.
            if (separator < 0 || separator > chunk.rWE8.Length - 2)
                throw new Ox8D.Qx8e(wxDc.FxDB.bJku(544536));

            this.CWZz = Dx8z.Tx8m.kWEt(chunk.rWE8, 0, separator);

            if (chunk.rWE8[separator + 1] != 0)
                throw new Ox8D.Qx8e(wxDc.FxDB.bJku(544608));

            var compressed = Dx8z.Tx8m.PWEu(chunk.rWE8, separator + 2, chunk.rWE8.Length - separator - 2, false);
            this.oWCw = Dx8z.Tx8m.SWEw(compressed);
        }

        /// <summary>
        /// Copies both fields from another ExTQ; any other chunk type fails the cast.
        /// </summary>
        public override void rChH(rxGL.gxGj source)
        {
            var other = (ExTQ)source;
            this.CWZz = other.CWZz;
            this.oWCw = other.oWCw;
        }

        internal static bool LdFf()
        {
            return idF6 == null;
        }

        /// <summary>
        /// Returns idF6 as is; LdFf reports whether it is still null.
        /// </summary>
        internal static ExTQ fdFW()
        {
            return idF6;
        }
    }
}
