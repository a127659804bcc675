/*
 * Command contract where CanExecute reports whether Execute may run.
 */
namespace Prototyping.Delegates
{
	public interface IExecutable
	{
		void Execute();

		bool CanExecute();
	}
}
