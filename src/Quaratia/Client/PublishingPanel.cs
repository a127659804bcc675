/*
 * Abstract base for publishing option panels: the constructor sets the panel's appearance, and
 * Configuration stores the record and caches its AdaptiveViews settings for subclasses.
 */
namespace Quaratia.Client
{
    #pragma warning disable
    public abstract class PublishingPanel : wfu.Ofq
    {
        protected Qo7.boQ _publisherConfig;
        protected icZ.dc4 _configuration;

        protected PublishingPanel()
        {
            this.TsgB(true);
            this.hs7F(Quaratia.Platform.BorderStyle.None);
            this.MsgR(true);
            this.hsgv(new global::Quaratia.RectD(5d, 0d, 0d, 0d));
        }
        public virtual icZ.dc4 Configuration
        {
            get
            {
                return _configuration;
            }
            set
            {
                _configuration = value;
                // _publisherConfig is refreshed on every set, so overriding setters call the base
                // first before they read it.
                _publisherConfig = _configuration.x0Lh().AdaptiveViews;
            }
        }
    }
    #pragma warning restore
}
