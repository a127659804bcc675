using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Expressions;
using Element = global::CF6.oFZ;
using DocumentObject = global::pxsC.gxsT;

namespace Quaratia.DocumentModel.Interaction
{
	/// <summary>
	/// The members of IxSetPanelStateAction that wait on pieces the tree lacks: the path tags
	/// (QuaratiaText), the document-level path (oFZ.FromDocument) and its DocumentObject, the
	/// file versions (FileVersion, FileVersions) and the legacy data reader of the base.
	/// </summary>
	public partial class IxSetPanelStateAction
	{
		/// <summary>
		/// Only paths tagged as a diagram or a target state are mapped by this action.
		/// </summary>
		protected override IEnumerable<string> Filter
		{
			get { yield return QuaratiaText.DiagramTag; yield return QuaratiaText.TargetStateTag; }
		}

		public DocumentObject DocumentInfo()
		{
			// Document-level settings are stored under the element made from the document. The
			// info is created on first use.
			var element = Element.FromDocument(Vmsi());
			if (ContainsPath(element)) return PathsInfoMap[element];
			return ApplyToPath(element);
		}

		protected override string ExportActionName(FileVersion version)
		{
			if (version >= FileVersions.NewExport) return "";
			return "";
		}

		protected override string ExportFunctionName(FileVersion version)
		{
			if (version >= FileVersions.NewExport) return "";
			return "";
		}

		protected override void UpgradeLegacyData()
		{
			if (LegacyData().GetHeader().GetVersion() >= FileVersions.SetStateTypes)
			{
				// Files at or after the set-state-types version store one flat list with nine
				// entries per target: element, set-state type, state id, state value, loop, exit
				// easing, exit duration, enter easing, enter duration. For example, three targets
				// make a list of 27 entries, and the loop visits i = 0, 9 and 18.
				var list = (LegacyList)LegacyData().GetValue("");
				for (int i = 0; i < list.Count; i += 9)
				{
					var element = list[i].ToObject<Element>();
					// AddElement must run before the indexer, because PathsInfoMap[element] reads the info
					// that AddElement creates.
					AddElement(element);
					SetPanelStateInfo info = PathsInfoMap[element];
					info.SetStateType = (SetStateType)(int)list[i + 1];
					info.DiagramId = ((LegacyGuid)list[i + 2]).Value;
					info.StateValue = list[i + 3].ToObject<StringLiteral>();
					info.Loop = (bool)list[i + 4];
					info.ExitEasing = (FadeEasingType)(int)list[i + 5];
					info.ExitDuration = LegacyConvert.ToDouble(list[i + 6]);
					info.EnterEasing = (FadeEasingType)(int)list[i + 7];
					info.EnterDuration = LegacyConvert.ToDouble(list[i + 8]);
					// Older files have no show-when-set flag, so every upgraded target is turned
					// on.
					info.ShowWhenSet = true;
				}
			}
			else if (LegacyData().GetHeader().GetVersion() >= FileVersions.StateEasing)
			{
				// Files from the state-easing version up to set-state-types store six entries per
				// target: element, state id, exit easing, exit duration, enter easing, enter
				// duration. The set-state type and loop keep the values the new info was created
				// with.
				var list = (LegacyList)LegacyData().GetValue("");
				for (int i = 0; i < list.Count; i += 6)
				{
					var element = list[i].ToObject<Element>();
					AddElement(element);
					SetPanelStateInfo info = PathsInfoMap[element];
					info.DiagramId = ((LegacyGuid)list[i + 1]).Value;
					info.ExitEasing = (FadeEasingType)(int)list[i + 2];
					info.ExitDuration = LegacyConvert.ToDouble(list[i + 3]);
					info.EnterEasing = (FadeEasingType)(int)list[i + 4];
					info.EnterDuration = LegacyConvert.ToDouble(list[i + 5]);
					info.ShowWhenSet = true;
				}
			}
			else if (LegacyData().GetValue("") != null)
			{
				// The oldest layout is pairs of element and state id. The easing and duration
				// fields keep the defaults from creating the info.
				var list = (LegacyList)LegacyData().GetValue("");
				for (int i = 0; i < list.Count; i += 2)
				{
					var element = list[i].ToObject<Element>();
					AddElement(element);
					SetPanelStateInfo info = PathsInfoMap[element];
					info.DiagramId = ((LegacyGuid)list[i + 1]).Value;
					info.ShowWhenSet = true;
				}
			}
		}
	}
}
