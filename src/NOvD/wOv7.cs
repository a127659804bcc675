/*
 * List entry that shows a view, indented by repeating a fixed string indent times. Its height is
 * taken from measuring a line of sample text.
 */
namespace NOvD {
	public class wOv7 : nUd5.yUdP {
        private readonly COnD.eOn7 view;

        private readonly int indent;

        public COnD.eOn7 lOvC() {
            return this.view;
        }

        private int GetIndent() {
            return this.indent;
        }

        private bool detailed;

        public override string Text {
            get {
                var baseString = EVXj.StringExtensions.Times(lLQ0.ELQe.ULf1(181482), this.GetIndent());
                // detailed chooses between the view's aOeq text and its ToString.
                var viewToString = this.detailed ? this.lOvC().aOeq() : this.lOvC().ToString();
                return baseString + viewToString;
            }
        }

        public wOv7(COnD.eOn7 view, int indent, bool detailed = false) : base("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, false) {
            this.view = view;
            this.indent = indent;
            this.detailed = detailed;
            using (var graphics = this.WOFj()) {
                // Only the height of the measured sample text is used, and it is assigned to
                // Height.
                var size = graphics.dFNg("Setup Properties", B12G.C123.v128().iUY9(), 65000.0, true);
                this.Height = size.Height;
            }
        }
    }
}
