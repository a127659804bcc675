using System.Collections.Generic;
using System.Linq;
using Type = Quaratia.StringFunctionsParser.Type;

namespace aLrA
{
    /// <summary>
    /// A method call on a target (readable twin: Quaratia.StringFunctionsParser.Tree.Function). The
    /// arguments are copied to a list at construction.
    /// </summary>
    public class xLrO : eLxi.mLxb
    {
        private readonly eLxi.mLxb target;
        private readonly DLrI.jLrV oper;
        private readonly List<eLxi.mLxb> args;

        public xLrO(string name, Type type, string value, eLxi.mLxb target, DLrI.jLrV oper, IEnumerable<eLxi.mLxb> args) : base(name, type, value)
        {
            this.target = target;
            this.oper = oper;
            this.args = args.ToList();
        }

        public eLxi.mLxb ILrM()
        {
            return target;
        }

        public DLrI.jLrV pLrL()
        {
            return oper;
        }

        public IEnumerable<eLxi.mLxb> ALrs()
        {
            return args;
        }

        public override string ToString()
        {
            return target + "." + oper.Value + "(" + string.Join(", ", args) + ")";
        }
    }
}
