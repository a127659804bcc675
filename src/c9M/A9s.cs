/*
 * Renders one rich-text object into a markup fragment and a style sheet, then passes both to a
 * target. Each Oge1 call creates a fresh writer and style sheet and gets a new numbered element id
 * through Ggee. It then writes several entries built from path segments and one element whose
 * class list comes from BuildClassList, and hands the markup, bounding rectangle and styles to the
 * target. The id counter persists across calls, so each call within one instance gets a different
 * id.
 */
using Quaratia.DocumentModel.Objects;
using Err8;
using Wtt;
using Lraj;
using MryA;
using Vtz;
using NtX;
using System.Collections.Generic;
using FRF;
using System;
using DrxM;
using Gfg;
using fraD;
using MrnF;

namespace c9M
{
    public class A9s
    {
        private string elementId;
        private int elementCounter;
        private Wtt.HtmlWriter markup;
        private NtX.ftf styleSheet;
        internal string kgeS;
        /// <summary>
        /// Maps style ids to class names; the caller's dictionary is stored by reference, so later
        /// changes to it are seen here.
        /// </summary>
        private readonly Dictionary<Guid, string> styleClasses;

        public A9s(string cssClass, Dictionary<Guid, string> styleRegistry)
        {
            Lraj.eraw.uYtZJ6();
            this.elementCounter = 0;
            this.kgeS = cssClass;
            this.styleClasses = styleRegistry;
        }

        public void Ggee()
        {
            // Formats the value from before the increment, so the first id uses 0 and the next
            // uses 1.
            int counter = this.elementCounter;
            this.elementCounter = counter + 1;
            this.elementId = string.Format(fraD.xraI.qESJ(295638), counter);
        }

        public void Oge1(RichTextObject richText, Trn1 target)
        {
            // Both are replaced on every call, so output from an earlier object is not carried
            // into the next one.
            this.markup = new HtmlWriter();
            this.styleSheet = new ftf();
            prxs bounds = richText.BoundingRect;
            // Offsets the object's rectangle by the bounding location, so the positioning style
            // added later is relative to the bounds.
            prxs rect = richText.Rect - bounds.Location;
            // Must run before the style sheet and the class list read elementId.
            this.Ggee();
            this.styleSheet.cgPJ(this.elementId, richText, true);
            this.markup.HgaX(true);
            this.markup.egaz(Gfg.FileHelper.JoinPath(new string[]
            {
                fraD.xraI.qESJ(254112),
                fraD.xraI.qESJ(254112),
                utl.LgD2,
                fraD.xraI.qESJ(264516)
            }));
            this.markup.egaz(fraD.xraI.qESJ(295650) + utl.dgDc);
            this.markup.egaz(Gfg.FileHelper.JoinPath(new string[]
            {
                fraD.xraI.qESJ(254112),
                fraD.xraI.qESJ(254112),
                this.kgeS,
                fraD.xraI.qESJ(264554)
            }));
            this.markup.SgaB();
            this.markup.Oga0();
            this.markup.egaT(this.elementId, this.BuildClassList(richText), null, null, true, null, false, null);
            utl.EgVQ(richText, this.elementId, this.markup, this.styleSheet);
            this.markup.EgaZ();
            this.markup.YgaC();
            // Runs after the element is closed and uses the offset rectangle, not the absolute
            // one.
            this.styleSheet.sgPS(this.elementId, rect, richText);
            target.vcuu(bounds, this.markup.GgHl().ToString());
            target.Mcul(this.styleSheet.WgWG());
        }

        private string BuildClassList(sR1 styled)
        {
            List<string> list = new List<string>();
            // Contained objects get no style classes of their own; only the element id may be
            // added.
            if (!styled.IsContained)
            {
                list.Add(this.fgel(styled.DefaultStyle));
                Err8.rrra style = styled.MyStyle.znew();
                if (style != null)
                {
                    list.Add(this.fgel(style));
                }
            }
            if (this.styleSheet.UgWc())
            {
                list.Add(this.elementId);
            }
            // Entries are joined in order: default style, own style, then element id.
            return string.Join(fraD.xraI.qESJ(3272), list);
        }

        public string fgel(Err8.rrra style)
        {
            // An unregistered style id yields an empty string instead of throwing.
            if (!this.styleClasses.ContainsKey(style.Id))
            {
                return "";
            }
            return this.styleClasses[style.Id];
        }
    }
}
