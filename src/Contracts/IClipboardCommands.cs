/*
 * Clipboard action set with four Can checks matching Cut, Copy, Paste and Delete, plus SelectAll,
 * which has no check.
 */
namespace Contracts
{
	public interface IClipboardCommands
	{
		bool CanCut();

		bool CanCopy();

		bool CanPaste();

		bool CanDelete();

		void Cut();

		void Copy();

		void Paste();

		void SelectAll();

		void Delete();
	}
}
