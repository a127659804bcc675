/*
 * Abstract base class for the panes: the constructor applies fixed display settings through
 * inherited calls. Configuration is a plain stored virtual property, and subclasses override its
 * setter to load their controls after calling base.
 */
namespace PreferencePanes {
    public abstract class PreferencePane : wfu.Ofq {
        private jcQ.vcA configuration;

        protected PreferencePane() {
            VxDz.txDm.oWct5B();
            TsgB(true);
            hs7F(Quaratia.Platform.BorderStyle.None);
            MsgR(true);
            hsgv(new global::Quaratia.RectD(5d, 0d, 0d, 0d));
        }

        public virtual jcQ.vcA Configuration {
            get {
                return configuration;
            }
            set {
                configuration = value;
            }
        }
    }
}
