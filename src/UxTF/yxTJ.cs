/*
 * Defines a command of the Arg type that adds nothing to its base.
 */
namespace UxTF
{
    public class yxTJ : MelsaVan.Commands.Command
    {
        public yxTJ() 
            :base(
                Quaratia.Platform.Component.Commands.CommandType.Arg)
        {
            VxDz.txDm.oWct5B();
        }
    }
}
