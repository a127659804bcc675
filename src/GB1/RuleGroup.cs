namespace GB1
{
    using BmV;
    using gxqi;

    /// <summary>
    /// Holds five rules and their settings.
    /// </summary>
    public class RuleGroup
    {
        private readonly RmP firstRule;
        private readonly RmP secondRule;
        private readonly RmP thirdRule;
        private readonly RmP fourthRule;
        private readonly RmP fifthRule;
        private readonly Qxqy settings;
    }
}
