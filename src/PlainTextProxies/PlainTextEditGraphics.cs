/*
 * While an editor is active, this stands in for a text panel's graphics, answering layout and
 * drawing calls from the editor's content. A size query at any width other than exactly 10000.0 is
 * answered cheaply from the editor's own text height. That exact width, plus drawing, run
 * positions, the style measure and line breaks, goes to a full layout built from the editor's
 * attributed string.
 */
using Quaratia.Platform.RichTextServices;
using lin = y2G.f28;

namespace PlainTextProxies
{
    public class PlainTextEditGraphics : YwE.hwh
    {
        private readonly JOT.cOG editor;

        private JOT.cOG Editor
        {
            get
            {
                return editor;
            }
        }

        /// <summary>
        /// The base gets null as its first argument, so this object keeps no text of its own and
        /// reads everything from the editor.
        /// </summary>
        public PlainTextEditGraphics(JOT.cOG editor, LineHeightOptions lineHeightOptions)
            : base(null, lineHeightOptions)
        {
            VxDz.txDm.oWct5B();
            this.editor = editor;
        }

        /// <summary>
        /// The wrap flag is ignored; every call goes through OCSQ.
        /// </summary>
        public override MxCO ECSA(double width, bool wrap = true)
        {
            return OCSQ(width);
        }

        protected override MxCO OCSQ(double width)
        {
            // A width of 250.0 returns a 250.0-wide size with the editor's current text height,
            // without building a layout.
            if (width != 10000.0)
            {
                double textHeight = Editor.NC1z();
                return new MxCO(new global::Quaratia.SizeD(width, textHeight), null, false);
            }
            return FullLayout().ECSA(width, true);
        }

        /// <summary>
        /// A renderer of the editor's whole attributed string with browser line heights; drawing,
        /// runs, offsets and line breaks come from it, only the height is taken from the editor.
        /// </summary>
        private YwE.hwh FullLayout()
        {
            return AppRuntime.AppHost.Services.WCt1(new lin(Editor.AttributedString, (ixuW.hxuD)null), LineHeightOptions.Browser);
        }

        public override void TCSv(Ix7j.jx7C graphics, gxqi.Qxqy rect, Quaratia.Platform.AxStringAlignment alignment = Quaratia.Platform.AxStringAlignment.Near, bool clip = false, Quaratia.Platform.AxStringTrimming trimming = Quaratia.Platform.AxStringTrimming.Word)
        {
            // Each delegated call builds a new full layout, so nothing is cached between calls.
            FullLayout().TCSv(graphics, rect, alignment, clip, trimming);
        }

        public override System.Collections.Generic.List<ValueTypes.ValuePair<G2L.B2j, global::Geometry.Vector2D>> MCS2(gxqi.Qxqy rect)
        {
            return FullLayout().MCS2(rect);
        }

        public override double dCSR(HxxX.lxxp style)
        {
            return FullLayout().dCSR(style);
        }

        public override System.Collections.Generic.List<int> UCSM(double width)
        {
            return FullLayout().UCSM(width);
        }
    }
}
