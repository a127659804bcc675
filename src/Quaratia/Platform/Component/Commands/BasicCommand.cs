namespace Quaratia.Platform.Component.Commands
{
	/// <summary>
	/// Base of the commands: the kind of control fixed at construction and the value it edits.
	/// Subclasses override Value to check what may be stored.
	/// </summary>
	public class BasicCommand
	{
		private readonly CommandType type;
		private object value;

		protected BasicCommand(CommandType type)
		{
			this.type = type;
		}

		public CommandType Type
		{
			get { return this.type; }
		}

		public virtual object Value
		{
			get { return this.value; }
			set { this.value = value; }
		}
	}
}
