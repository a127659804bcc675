/*
 * Abstract component base that starts visible and borderless, and keeps a Configuration that
 * subclasses may override.
 */
using Quaratia.Platform.Basic;
using Quaratia.Platform.Mutable;
using Quaratia.Platform.Serialization;
using Wintellect.PowerCollections;

namespace Quaratia.Platform.Component
{
    public abstract class RecordableComponent : Component
    {
        private Configuration _configuration;

        protected RecordableComponent()
        {
            // These defaults are set before any derived constructor runs, so subclasses can change
            // them.
            RemainVisible = true;
            BorderStyle = BorderStyle.None;
            Visible = true;
        }
        public virtual Configuration Configuration
        {
            get => _configuration;
            set { _configuration = value; }
        }
    }
}
