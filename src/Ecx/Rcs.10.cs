/*
 * Brackets output written between construction and Dispose: the constructor appends a formatted
 * string built from the link action's hyperlink and an optional tooltip title, and Dispose appends
 * a fixed closing string.
 */
using System;
using Quaratia.DocumentModel.Interaction;
using cBB;
using wxDc;
using YJW;

namespace Ecx {
    public static partial class Rcs {
        private partial class c9g : IDisposable {
            c9g(YJv.oJ2 shape, IOutput context, IxLinkAction linkAction) {
                this.QvJc = context;
                // Stays empty when the shape has no data or the tooltip is empty.
                string title = "";
                var data = Wgh.zgc.RTqu<mJD>(shape.a0v1());
                if (data != null) {
                    var tooltip = data.TTXJ(FxDB.bJku(364690));
                    if (!string.IsNullOrEmpty(tooltip))
                        title = HtmlExport.HtmlTextFormatter.ToHtmlText(tooltip, true);
                }

                // An empty title puts nothing in the second format slot, leaving out the
                // surrounding title text.
                this.QvJc.k0eT().B0N7().AppendFormat(FxDB.bJku(364710), linkAction.Target.GetHyperlinkForPrototype(this.QvJc.K0eB(), false, false), title == "" ? "" : FxDB.bJku(364882) + title + FxDB.bJku(38276));
            }

            public void Dispose() {
                this.QvJc.k0eT().B0N7().AppendFormat(FxDB.bJku(364898));
            }
        }
    }
}
