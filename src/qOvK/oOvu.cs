/*
 * List entry that shows a rule through its ToString and takes its height from measuring a line of
 * sample text, as the view entry does.
 */
namespace qOvK {
    public class oOvu : nUd5.yUdP {
        private readonly nOvn.lOvv rule;

        public nOvn.lOvv BOvl() {
            return this.rule;
        }

        public override string Text {
            get {
                // Text is rebuilt from the rule on every read.
                return this.BOvl().ToString();
            }
        }

        public oOvu(nOvn.lOvv rule) : base("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, false) {
            this.rule = rule;
            using (var graphics = this.WOFj()) {
                var size = graphics.dFNg("Setup Properties", B12G.C123.v128().iUY9(), 65000.0, true);
                this.Height = size.Height;
            }
        }
    }
}
