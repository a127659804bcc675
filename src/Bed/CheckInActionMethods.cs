/*
 * Turns each CheckInAction value into display text. Each of the five named actions gets its own
 * string, looked up through FxDB.bJku and passed through VV2.DT1g.
 */
using wxDc;
using hVv;
using Quaratia.Client.Common.Team;

namespace Bed
{
    /// <summary>
    /// 检出动作类型的拓展方法
    /// </summary>
    public static class CheckInActionMethods
    {
        /// <summary>
        /// 检出动作类型的文本
        /// </summary>
        /// <param name="action">检出动作类型</param>
        /// <returns>检出动作类型的文本</returns>
        public static string ToText(this CheckInAction action)
        {
            switch (action)
            {
                case CheckInAction.CheckIn:
                    return VV2.DT1g(FxDB.bJku(140664));
                case CheckInAction.CheckOut:
                    return VV2.DT1g(FxDB.bJku(140642));
                case CheckInAction.UndoCheckOut:
                    return VV2.DT1g(FxDB.bJku(140684));
                case CheckInAction.SendChanges:
                    return VV2.DT1g(FxDB.bJku(140614));
                case CheckInAction.GetChanges:
                    return VV2.DT1g(FxDB.bJku(140588));
                // Values outside the five named cases, such as an integer cast to CheckInAction,
                // return an empty string instead of throwing.
                default:
                    return string.Empty;
            }
        }
    }
}
