/*
 * Supplies size measurements for a text panel while a plain-text editor is open. A fixed width
 * returns the editor's own text height, and a width of exactly 10000.0 measures the editor's
 * attributed string through an application service instead.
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

        public PlainTextEditGraphics(JOT.cOG editor, LineHeightOptions lineHeightOptions)
            : base(null, lineHeightOptions)
        {
            VxDz.txDm.oWct5B();
            this.editor = editor;
        }

        /// <summary>
        /// The wrap argument is ignored, so every measurement goes through OCSQ with the width
        /// alone.
        /// </summary>
        public override MxCO ECSA(double width, bool wrap = true)
        {
            return OCSQ(width);
        }

        protected override MxCO OCSQ(double width)
        {
            // Any width other than exactly 10000.0 uses the editor's current height, for example
            // width 240 gives a size of 240 by the editor's height.
            if (width != 10000.0)
            {
                double textHeight = Editor.NC1z();
                return new MxCO(new global::Quaratia.SizeD(width, textHeight), null, false);
            }
            return AppRuntime.AppHost.Services.WCt1(new lin(Editor.AttributedString, (ixuW.hxuD)null), LineHeightOptions.Browser).ECSA(width, true);
        }
    }
}
