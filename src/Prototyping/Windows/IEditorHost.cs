/*
 * Host for editor content: it shows context menus, forwards command keys, reports the editor
 * rectangle, and pushes and pops dialog sizes in paired calls.
 */
using UxuM = global::Quaratia.SizeD;
using Cvq;
using gxqi;
using mxTP;

namespace Prototyping.Windows
{
	public interface IEditorHost
	{
		void ShowContextMenu(VxTl contextMenuId, Qxqy controlRect);

		void ProcessCommandKey(gv7 e);

		void PushDialogSize(UxuM size, bool withToolbox);

		void PopDialogSize();

		Qxqy EditorRect { get; }
	}
}
