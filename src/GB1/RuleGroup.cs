/*
 * Holds five read-only ImageAsset fields together with one read-only Qxqy settings value, and the
 * shown class exposes none of them.
 */
namespace GB1
{
    using BmV;
    using gxqi;

    public class RuleGroup
    {
        private readonly ImageAsset firstRule;
        private readonly ImageAsset secondRule;
        private readonly ImageAsset thirdRule;
        private readonly ImageAsset fourthRule;
        private readonly ImageAsset fifthRule;
        private readonly Qxqy settings;
    }
}
