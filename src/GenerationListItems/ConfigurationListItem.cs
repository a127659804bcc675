/*
 * List entry for a NAAJ configuration. When painted, it passes the configuration, values from the
 * paint argument and the base item, and the configuration's TypeName to Grlw.srlE.grlm, then lets
 * the base paint run.
 */
using f1JK;
using XOFN;
using YAA2;

namespace GenerationListItems
{
    internal class ConfigurationListItem : YOFg
    {
        private NAAJ configuration;

        public ConfigurationListItem(NAAJ a)
        {
            this.configuration = a;
        }

        public override void OnPaint(i1Ju a)
        {
            Grlw.srlE.grlm(this.configuration, a.a1Jl(), base.wO9U(), this.configuration.TypeName);
            base.OnPaint(a);
        }

        public override void Dispose()
        {
            base.Dispose();
            // The reference is dropped only after base.Dispose has run. OnPaint reads TypeName
            // through this field, so it must not run after Dispose.
            this.configuration = null;
        }
    }
}
