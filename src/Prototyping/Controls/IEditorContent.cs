/*
 * Editor content contract covering a context menu at a rectangle, a copy check, autocomplete text,
 * refresh and reset.
 */
using gxqi;
using mxTP;
using SxTg;

namespace Prototyping.Controls
{
	public interface IEditorContent
	{
		void ShowContextMenu(VxTl contextMenuId, Qxqy controlRect);

		bool CanCopy { get; }

		void SetAutoCompleteText(ExTU text);

		void Refresh();

		void Reset();
	}
}
