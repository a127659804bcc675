/*
 * Ten tree node edit kinds, covering expansion, insertion, deletion, moves, indentation and icon
 * changes.
 */
namespace Quaratia.DocumentModel.Objects
{
	public enum TreeNodeObjectEditType
	{
		Expanded,
		InsertSiblingBefore,
		InsertSiblingAfter,
		InsertChild,
		Delete,
		MoveUp,
		MoveDown,
		Indent,
		Outdent,
		Icon
	}
}
