/*
 * Two unrelated types live here. xrNQ collects a document's styles into a legacy list and a
 * current list when it is built, from a stream inside the document's package or from two document
 * values, depending on the document's version. unkc then finds one style by legacy name and one by
 * name and assigns the pair to an item. Jnkn disposes every collected style. TrNB is a stream that
 * compares written or read bytes against a wrapped stream and latches a mismatch flag on the first
 * difference or short read.
 */
using System.Collections.Generic;

namespace orN0
{
    public class xrNQ
    {
        private List<Err8.rrra> styles;
        private List<Err8.rrra> legacyStyles;
        private readonly Xre0.zreQ styleSheet;

        public xrNQ(nzb.TzV document)
        {
            Lraj.eraw.uYtZJ6();
            // At or above this threshold, styles are stored in a separate package part and loaded
            // from there; older documents keep them as two list values on the document itself.
            if (document.cYtm().Qn7H() >= xiV.HiK.e2mI)
            {
                Qfp.BfM package = document.cYtm().Fn7f();
                string[] path = new string[2];
                path[0] = document.cYtm().Pn7D().ToString(fraD.xraI.qESJ(49976));
                path[1] = fraD.xraI.qESJ(313462);
                Qzj.ezw source;
                using (System.IO.Stream stream = package.BF6H(path))
                {
                    source = (Qzj.ezw)vlv.Wlh.Load(stream, 96d, false);
                }

                // The loaded source goes through these calls in this order before its sheet is
                // taken. Legacy styles come from JnJm and current ones from the values of cnyB().
                source.sn7R(document.BYtK().TngZ().pFVH());
                Qzj.ezw.pn7F(source, false);
                source.jn7i();
                source.Jn73();
                Xre0.zreQ sheet = (Xre0.zreQ)source.Rn78();
                legacyStyles = FHt.jHD.c2ed<Err8.rrra>(sheet.JnJm);
                styles = FHt.jHD.c2ed<Err8.rrra>(sheet.cnyB().Values);
            }
            else
            {
                LzU.lzJ styleList = (LzU.lzJ)document.GetValue(fraD.xraI.qESJ(413816));
                styles = new List<Err8.rrra>();
                // A missing value leaves the list empty rather than null, so both lookups can
                // still iterate.
                if (styleList != null)
                {
                    foreach (Vzv.Ezh entry in styleList)
                    {
                        styles.Add((Err8.rrra)entry.cFVa());
                    }
                }

                LzU.lzJ legacyList = (LzU.lzJ)document.GetValue(fraD.xraI.qESJ(413856));
                legacyStyles = new List<Err8.rrra>();
                if (legacyList != null)
                {
                    foreach (Vzv.Ezh entry in legacyList)
                    {
                        legacyStyles.Add((Err8.rrra)entry.cFVa());
                    }
                }
            }

            // The sheet is kept in both branches because FindStyle falls back to it.
            styleSheet = document.BYtK().pFVH().StyleSheet;
        }

        /// <summary>
        /// Disposes each style in both lists and then sets the lists to null, so unkc and the
        /// lookups must not be called after this.
        /// </summary>
        public void Jnkn()
        {
            foreach (Err8.rrra style in legacyStyles)
            {
                style.Dispose();
            }

            foreach (Err8.rrra style in styles)
            {
                style.Dispose();
            }

            legacyStyles = null;
            styles = null;
        }

        public void unkc(Err8.rrra item, string legacyName, string styleName)
        {
            // The item's Guid is saved and cleared while the style pair is assigned, then
            // restored. nncl() must hold a value here, or .Value throws.
            System.Guid current = item.nncl().Value;
            item.MneP(System.Guid.Empty);
            Err8.rrra legacyStyle = FindLegacyStyle(legacyName);
            Err8.rrra style = FindStyle(styleName);
            // Either element of the pair may be null when its lookup finds no match.
            item.Inni<Err8.rrra>(new errR.jrri<Err8.rrra>(new Err8.rrra[] { legacyStyle, style }));
            item.MneP(current);
        }

        /// <summary>
        /// Linear search that returns the first style whose LegacyName equals the argument, or null
        /// if none does.
        /// </summary>
        private Err8.rrra FindLegacyStyle(string legacyName)
        {
            foreach (Err8.rrra style in legacyStyles)
            {
                if (style.LegacyName == legacyName)
                {
                    return style;
                }
            }

            return null;
        }

        private Err8.rrra FindStyle(string name)
        {
            foreach (Err8.rrra style in styles)
            {
                if (style.Name == name)
                {
                    return style;
                }
            }

            // When no collected style has the name, the sheet is asked instead, with true as the
            // second argument.
            return styleSheet.WnyJ(name, true);
        }
    }
}

namespace RrNZ
{
    public abstract class TrNB : System.IO.Stream
    {
        private System.IO.Stream inner;
        /// <summary>
        /// Once set, the flag is never cleared by this code, and Write, Read and Seek stop touching
        /// the inner stream.
        /// </summary>
        private bool mismatch;

        protected TrNB()
        {
            Lraj.eraw.uYtZJ6();
            LnkR(null);
        }

        public System.IO.Stream bnkl()
        {
            return inner;
        }

        public void LnkR(System.IO.Stream stream)
        {
            inner = stream;
        }

        public bool Enk3() => mismatch;

        private void SetMismatch(bool value)
        {
            mismatch = value;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (Enk3() || bnkl() == null)
            {
                return;
            }

            // The scratch buffer has the same length as the caller's buffer, so one index
            // addresses both. With offset 4 and count 3, indices 4 to 6 are compared.
            byte[] expected = new byte[buffer.Length];
            if (bnkl().Read(expected, offset, count) != count)
            {
                SetMismatch(true);
                return;
            }

            for (int index = offset; index < offset + count; index++)
            {
                if (buffer[index] != expected[index])
                {
                    SetMismatch(true);
                    return;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            System.IO.Stream stream = bnkl();
            if (stream != null)
            {
                stream.Dispose();
            }

            base.Dispose(disposing);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // With no inner stream or after a mismatch, Read reports count bytes without filling
            // the buffer.
            if (Enk3() || bnkl() == null)
            {
                return count;
            }

            byte[] expected = new byte[buffer.Length];
            int read = bnkl().Read(expected, offset, count);
            if (read != count)
            {
                SetMismatch(true);
                return read;
            }

            // The caller's buffer, as it was passed in, is compared against the bytes just read
            // from the inner stream.
            for (int index = offset; index < offset + count; index++)
            {
                if (buffer[index] != expected[index])
                {
                    SetMismatch(true);
                    return read;
                }
            }

            return count;
        }

        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            // Returns the requested offset unchanged rather than a real position.
            if (Enk3() || bnkl() == null)
            {
                return offset;
            }

            return bnkl().Seek(offset, origin);
        }

        public override void Close()
        {
            // Dispose and Close both release the inner stream before the base stream's own
            // cleanup.
            System.IO.Stream stream = bnkl();
            if (stream != null)
            {
                stream.Close();
            }

            base.Close();
        }
    }
}
