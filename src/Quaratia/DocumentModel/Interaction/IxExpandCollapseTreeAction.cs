using System;
using System.Collections.Generic;
using Quaratia.Common;
using Quaratia.DocumentModel.Instance;
using Quaratia.DocumentModel.Primitive;
using Quaratia.Runtime.Interaction.CommandLanguage;

namespace Quaratia.DocumentModel.Interaction {
	public class IxExpandCollapseTreeAction : IxPathInfoMapAction<ExpandCollapseTreeInfo> {
		#region Properties

		private bool DefaultExpand {
			get => m_DefaultExpand;
			set {
				m_DefaultExpand = value;
				// This value is static, so it is shared by every instance, and the last default
				// set on any action is recorded here.
				m_LastDefaultExpand = DefaultExpand;
			}
		}

		private static bool m_LastDefaultExpand = true;
		private bool m_DefaultExpand = true;
		private static readonly string[] m_Filter = { IxKeys.SelectedOption };
		protected override IEnumerable<string> Filter => m_Filter;
		#endregion

		public IxExpandCollapseTreeAction(ElementPath pathFilter, bool defaultExpand) : base(pathFilter) {
			DefaultExpand = defaultExpand;
		}

		public IxExpandCollapseTreeAction(ElementPath pathFilter, Guid stateId, bool defaultExpand) : base(pathFilter, stateId) {
			// This assigns the field directly, bypassing the property, so the shared static last
			// default is left unchanged.
			m_DefaultExpand = defaultExpand;
		}

		public override string DefaultInfoText => TreeStrings.ExpandCollapseNodes;

		protected override IEnumerable<string> SectionNames => new[] { ExpandSectionPropertyName, CollapseSectionPropertyName };
		/// <summary>
		/// The Expand section matches infos whose Expand is true, and the Collapse section matches
		/// those whose Expand is false.
		/// </summary>
		protected override bool SectionPassesSelectionFilter(string sectionName, ExpandCollapseTreeInfo info) => info.Expand == (sectionName == ExpandSectionPropertyName);

		public override string TypeName => "Expand or Collapse Tree";
		/// <summary>
		/// Each new target starts in whatever the current default state is.
		/// </summary>
		protected override ExpandCollapseTreeInfo CreateInfo(ElementPath p) => new ExpandCollapseTreeInfo(GetPathFilter(), DefaultExpand);

		public bool GetPathExpandState(CF6.oFZ path) => PathsInfoMap[path].Expand;

		public void SetPathExpandState(CF6.oFZ path, bool expandState) {
			PathsInfoMap[path].Expand = expandState;
			// The chosen state also becomes the default for targets added later, so new targets
			// follow the user's last choice.
			DefaultExpand = expandState;
			OnActionChanged();
		}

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
			foreach (ElementPath path in IxDiagramObjectPathsAction.PathsToAddToElementIds(GetInteractionElementHierarchy())) {
				AddPath(path);
			}
		}

		private static readonly string ExpandSectionPropertyName = QuaratiaTransStrings.Expanded1;
		private static readonly string CollapseSectionPropertyName = QuaratiaTransStrings.Collapsed;

	}

	public class ExpandCollapseTreeInfo : ActionInfo {
		public ExpandCollapseTreeInfo(ElementPath path, Guid id) : base(path, id) {
		}

		public ExpandCollapseTreeInfo(ElementPath path, bool expand) : base(path) {
			Expand = expand;
		}

		public string TypeDisplayString => Expand ? TreeStrings.ExpandPath : TreeStrings.CollapsePath;
		public override string GetTextDescription(Page page = null) => string.Format(TreeStrings.ExpandCollapseNode, TypeDisplayString);
		public override string GetTextDescriptionForPath(string pathString, Page page) => TypeDisplayString + " " + pathString;

		public bool Expand {
			get => mExpand;
			set {
				mExpand = value;
			}
		}
		public override string TypeName => "ExpandCollapseTree";
		private bool mExpand;
	}
}
