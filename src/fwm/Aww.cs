/*
 * Describes a named size bound with a comparison kind for a custom trigger's condition; width and
 * height are combined into one size at construction, and every value is read-only afterwards.
 */
using Cmd;
using UxuM = global::Quaratia.SizeD;
using gmu;
using Jm8;
using kmA;
using am7;

namespace fwm
{
    /// <summary>
    /// 自定义触发事件中的条件范围。
    /// </summary>
    public class Aww
    {
        private readonly UxuM size;

        /// <summary>
        /// An omitted height becomes 0, so a width-only range is stored as width by 0.
        /// </summary>
        public Aww(string name, double width, double height = 0, Quaratia.Platform.LogicalComparison condition = Quaratia.Platform.LogicalComparison.LessThanEqualTo)
        {
            this.Name = name;
            size = new UxuM(width, height);
            Condition = condition;
        }

        public string Name { get; }
        public UxuM Size => size;

        public Quaratia.Platform.LogicalComparison Condition { get; }

        public override string ToString()
        {
            return $"{Name} <= {Pma.FormatDimension(Size.Width)}, {Pma.FormatDimension(Size.Height)}";
        }
    }
}
