namespace Quaratia.Platform.Component.Commands
{
    /// <summary>
    /// Base of the command arguments: the kind of control fixed at construction and the value it
    /// edits. Subclasses override Value to check what may be stored.
    /// </summary>
    public class CommandArgument
    {
        private readonly CommandType _type;
        private object _value;

        protected CommandArgument(CommandType type)
        {
            _type = type;
        }

        public CommandType Type => _type;

        public virtual object Value
        {
            get => _value;
            set => _value = value;
        }
    }
}
