using System.Collections.Generic;
using Quaratia.Common;
using Quaratia.Runtime.Interaction.CommandLanguage;

namespace Quaratia.DocumentModel.Interaction {
	/// <summary>
	/// The members of the expand/collapse tree action that wait on lost pieces: the target filter key
	/// (IxKeys), the command language's Expr, and the default-path hooks of the action base
	/// (AddDefaultPaths, GetInteractionElementHierarchy, PathsToAddToElementIds).
	/// </summary>
	public partial class IxExpandCollapseTreeAction {
		private static readonly string[] m_Filter = { IxKeys.SelectedOption };
		protected override IEnumerable<string> Filter => m_Filter;

		protected override string ExprForSelectedValue(Expr selectedValue) {
			// Zero or any positive value means expand, and only a negative value means collapse.
			if (selectedValue >= Expr.Number0) {
				return TreeStrings.ExpandPath;
			}
			return TreeStrings.CollapsePath;
		}

		protected override string ExprForSelectValueWith(Expr selectedValue) {
			if (selectedValue >= Expr.Number0) {
				return TreeStrings.ExpandPathWith;
			}
			return TreeStrings.CollapsePathWith;
		}

		protected override void AddDefaultPaths() {
			// Every path returned for the interaction's element hierarchy is added as a target
			// with the default state.
			foreach (CF6.oFZ path in IxDiagramObjectPathsAction.PathsToAddToElementIds(GetInteractionElementHierarchy())) {
				AddPath(path);
			}
		}
	}
}
