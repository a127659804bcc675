/*
 * Records, for each tree path, whether an interaction expands or collapses that node, with entries
 * split into an expanded section and a collapsed section. A new path entry takes the action's
 * current default state. Each explicit per-path change also becomes the new default, so later
 * paths follow the latest choice.
 */
using System;
using System.Collections.Generic;
using Quaratia.Common;

namespace Quaratia.DocumentModel.Interaction {
	public partial class IxExpandCollapseTreeAction : IxPathInfoMapAction<ExpandCollapseTreeInfo> {
		#region Properties

		private bool DefaultExpand {
			get => m_DefaultExpand;
			set {
				m_DefaultExpand = value;
				// The static copy is shared by every instance; the second constructor writes the
				// field directly, so it leaves this copy unchanged.
				m_LastDefaultExpand = DefaultExpand;
			}
		}

		private static bool m_LastDefaultExpand = true;
		private bool m_DefaultExpand = true;
		#endregion

		public IxExpandCollapseTreeAction(gzw.qzn page, bool defaultExpand) : base(page) {
			DefaultExpand = defaultExpand;
		}

		public IxExpandCollapseTreeAction(gzw.qzn page, Guid stateId, bool defaultExpand) : base(page, stateId) {
			m_DefaultExpand = defaultExpand;
		}

		public override string DefaultInfoText => TreeStrings.ExpandCollapseNodes;

		protected override IEnumerable<string> SectionNames => new[] { ExpandSectionPropertyName, CollapseSectionPropertyName };
		/// <summary>
		/// An entry is accepted only in the section that matches its flag, so an entry with Expand
		/// false belongs to the collapsed section.
		/// </summary>
		protected override bool IsValidToAdd(string sectionName, ExpandCollapseTreeInfo info) => info.Expand == (sectionName == ExpandSectionPropertyName);

		public override string TypeName => "Expand or Collapse Tree";
		/// <summary>
		/// After SetPathExpandState(p, false), the next path created here starts collapsed.
		/// </summary>
		protected override ExpandCollapseTreeInfo CreateInfoForPath(CF6.oFZ p) => new ExpandCollapseTreeInfo(Vmsi(), DefaultExpand);

		public bool GetPathExpandState(CF6.oFZ path) => PathsInfoMap[path].Expand;

		public void SetPathExpandState(CF6.oFZ path, bool expandState) {
			PathsInfoMap[path].Expand = expandState;
			// The default is updated before OnActionChanged runs, so any handler already sees the
			// new default.
			DefaultExpand = expandState;
			OnActionChanged();
		}

		private static readonly string ExpandSectionPropertyName = QuaratiaTransStrings.Expanded1;
		private static readonly string CollapseSectionPropertyName = QuaratiaTransStrings.Collapsed;

	}

	public class ExpandCollapseTreeInfo : ActionInfo {
		public ExpandCollapseTreeInfo(gzw.qzn page, Guid id) : base(page, id) {
		}

		public ExpandCollapseTreeInfo(gzw.qzn page, bool expand) : base(page) {
			Expand = expand;
		}

		public string TypeDisplayString => Expand ? TreeStrings.ExpandPath : TreeStrings.CollapsePath;
		public override string GetText(CF6.oFZ path = null) => string.Format(TreeStrings.ExpandCollapseNode, TypeDisplayString);
		public override string GetInfoText(string pathString, CF6.oFZ path) => TypeDisplayString + " " + pathString;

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
