/*
 * Gives typed access to the chunks of one TxGG.uxG8 image. Readers look chunks up by a type string
 * through WWEe, BWE5 or kWEf and cast the result. Writers build a new chunk on the image's CWEn,
 * fill it, and pass it through vWCK, which every add here goes through. Text chunks come in three
 * classes chosen by flags, and are gathered back by keyword across all three types.
 */
using System.Collections.Generic;

namespace BxTu
{
    public class JxTq
    {
        private readonly TxGG.uxG8 image;
        /// <summary>
        /// Fixed in the constructor: false only when the image is an MxGC.DxGT, the type QWCG casts
        /// to when adding chunks.
        /// </summary>
        private readonly bool readOnly;

        internal static JxTq kdFl;

        internal JxTq(TxGG.uxG8 target)
        {
            VxDz.txDm.oWct5B();
            this.image = target;
            if (target is MxGC.DxGT)
                this.readOnly = false;
            else
                this.readOnly = true;
        }

        /// <summary>
        /// When readOnly is set, this throws Ox8D.Qx8e before registering or storing anything. When
        /// register is true, the chunk is wrapped in an AxGH.VxGd and passed to Dx8z.Tx8m.TWER with
        /// the container's kWIw() value, and only then stored by GWEj.
        /// </summary>
        public void vWCK(rxGL.gxGj chunk, bool register)
        {
            var container = this.QWCG();
            if (this.readOnly)
                throw new Ox8D.Qx8e(wxDc.FxDB.bJku(544696));

            if (register)
                Dx8z.Tx8m.TWER(container.kWIw(), new AxGH.VxGd(chunk));

            container.GWEj(chunk);
        }

        /// <summary>
        /// Add-with-registration shorthand used by most writers here.
        /// </summary>
        public void oWCQ(rxGL.gxGj chunk)
        {
            this.vWCK(chunk, true);
        }

        private MxGC.DxGT QWCG()
        {
            return (MxGC.DxGT)this.image;
        }

        /// <summary>
        /// Returns the pair QWl6 gives for the chunk WWEe finds, or {-1, -1} when the image has
        /// none, so callers can test for a negative value instead of null.
        /// </summary>
        public double[] VWCE()
        {
            var chunk = this.image.WWEe(wxDc.FxDB.bJku(542290), true);
            if (chunk == null)
                return new double[] { -1, -1 };

            return ((AxGk.mxGN)chunk).QWl6();
        }

        public void gWCI(double horizontal, double vertical)
        {
            var chunk = new AxGk.mxGN(this.image.CWEn);
            chunk.dWlp(horizontal, vertical);
            this.oWCQ(chunk);
        }

        /// <summary>
        /// Uses one value for both axes, e.g. 300 becomes gWCI(300, 300).
        /// </summary>
        public void qWCl(double resolution)
        {
            this.gWCI(resolution, resolution);
        }

        public LxTs.DxGz oWCZ(int value)
        {
            var chunk = new LxTs.DxGz(this.image.CWEn);
            chunk.iWCt(value);
            this.oWCQ(chunk);
            return chunk;
        }

        public LxTs.DxGz DWCC()
        {
            return this.oWCZ(0);
        }

        /// <summary>
        /// Unlike oWCZ, fills the new chunk from date and time parts via aWCh, then adds it with
        /// registration.
        /// </summary>
        public LxTs.DxGz uWCb(int year, int month, int day, int hour, int minute, int second)
        {
            var chunk = new LxTs.DxGz(this.image.CWEn);
            chunk.aWCh(year, month, day, hour, minute, second);
            this.vWCK(chunk, true);
            return chunk;
        }

        public LxTs.DxGz KWCD()
        {
            return (LxTs.DxGz)this.image.BWE5(wxDc.FxDB.bJku(542314));
        }

        /// <summary>
        /// Returns an empty string rather than null when KWCD finds no chunk.
        /// </summary>
        public string TWC7()
        {
            var chunk = this.KWCD();
            if (chunk != null)
                return chunk.FWCy();
            else
                return "";
        }

        /// <summary>
        /// The flags pick the chunk class. compressed requires extended and yields ExTQ, extended
        /// alone yields LxGn.AxGf, and neither yields IxGr.HxGI. compressed without extended throws
        /// before any chunk is built. Only the plain class gets LWl8(keyword) ahead of the shared
        /// LWZL(keyword, text) call.
        /// </summary>
        public ExGm.hxGw AWCo(string keyword, string text, bool extended, bool compressed)
        {
            ExGm.hxGw chunk;
            if (compressed)
            {
                if (!extended)
                    throw new Ox8D.Qx8e(wxDc.FxDB.bJku(544772));

                chunk = new QxT7.ExTQ(this.image.CWEn);
            }
            else if (extended)
            {
                chunk = new LxGn.AxGf(this.image.CWEn);
            }
            else
            {
                var plain = new IxGr.HxGI(this.image.CWEn);
                plain.LWl8(keyword);
                chunk = plain;
            }

            chunk.LWZL(keyword, text);
            this.vWCK(chunk, true);

            return chunk;
        }

        public ExGm.hxGw KWC8(string keyword, string text)
        {
            return this.AWCo(keyword, text, false, false);

        }

        /// <summary>
        /// Collects chunks matching keyword from three chunk types in a fixed order, so the list is
        /// grouped by type; it is empty when nothing matches.
        /// </summary>
        public List<ExGm.hxGw> PWCd(string keyword)
        {
            var result = new List<ExGm.hxGw>();
            var firstType = wxDc.FxDB.bJku(543102);
            foreach (rxGL.gxGj chunk in this.image.kWEf(firstType, keyword))
                result.Add((ExGm.hxGw)chunk);

            var secondType = wxDc.FxDB.bJku(543126);
            foreach (rxGL.gxGj chunk in this.image.kWEf(secondType, keyword))
                result.Add((ExGm.hxGw)chunk);

            var thirdType = wxDc.FxDB.bJku(543114);
            foreach (rxGL.gxGj chunk in this.image.kWEf(thirdType, keyword))
                result.Add((ExGm.hxGw)chunk);

            return result;
        }

        /// <summary>
        /// Appends each chunk's LWZj() followed by a separator string, then trims whitespace from
        /// both ends of the joined text; it returns an empty string when there are no matches.
        /// </summary>
        public string SWC9(string keyword)
        {
            string text = "";
            var chunks = this.PWCd(keyword);
            if (chunks.Count == 0)
                return text;

            foreach (var chunk in chunks)
                text += chunk.LWZj() + wxDc.FxDB.bJku(2700);

            return text.Trim();
        }

        /// <summary>
        /// cWCH and PWCV return existing chunks found by BWE5, while JWCF and SWC2 build new empty
        /// ones and add them with registration.
        /// </summary>
        public KxGF.GxGJ cWCH()
        {
            return (KxGF.GxGJ)this.image.BWE5(wxDc.FxDB.bJku(541062));
        }

        public KxGF.GxGJ JWCF()
        {
            var chunk = new KxGF.GxGJ(this.image.CWEn);
            this.oWCQ(chunk);

            return chunk;
        }

        public pxTd.ixTx PWCV()
        {
            return (pxTd.ixTx)this.image.BWE5(wxDc.FxDB.bJku(542278));
        }

        public pxTd.ixTx SWC2()
        {
            var chunk = new pxTd.ixTx(this.image.CWEn);
            this.oWCQ(chunk);

            return chunk;
        }

        /// <summary>
        /// True while kdFl is null; ddFz returns the same field as is, null included.
        /// </summary>
        internal static bool RdFF()
        {
            return kdFl == null;
        }

        internal static JxTq ddFz()
        {
            return kdFl;
        }
    }
}
