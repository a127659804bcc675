/*
 * Defines a command of the IxStyleEdit type that carries a boolean flag beside its inherited
 * Value; nWdN sets the flag first, defaulting it to true, then sets Value.
 */
namespace LxTE
{
    public class yxTh : MelsaVan.Commands.Command
    {
        private bool option;

        public yxTh()
            :base(
                Quaratia.Platform.Component.Commands.CommandType.IxStyleEdit)
        {
            VxDz.txDm.oWct5B();
        }

        public bool wWdS()
        {
            return option;
        }

        public void VWdn(bool value)
        {
            option = value;
        }

        public void nWdN(object
                value, bool
                option = true)
        {
            VWdn(option);
            Value = value;
        }
    }
}
