/*
 * Configures an interaction that sets how many items a repeater shows per page, and keeps one
 * SetItemsPerRepeaterPageInfo per widget path in the inherited PathsInfoMap. Editors call the Set
 * methods, which change a path's info and then call OnActionChanged. The Get methods read from the
 * same entries. An info either has NoLimit set, and then its ItemsPerPage literal is null, or it
 * holds a literal that starts at the resource default. Display text shows the no-limit wording,
 * the literal text, or the zero wording when that text is empty.
 */
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using System.Collections.Generic;
using WidgetPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
	public class IxSetItemsPerRepeaterPageAction : IxRepeaterAction<SetItemsPerRepeaterPageInfo>
	{
		public IxSetItemsPerRepeaterPageAction(gzw.qzn p) : base(p, (Dictionary<string, double>)null) {}

		public IxSetItemsPerRepeaterPageAction(gzw.qzn p, System.Guid g) : base(p, g) {}

		/// <summary>
		/// Always true, so this action is always reported as causing a repeater refresh.
		/// </summary>
		public override bool CausesRepeaterRefresh
		{
		  get { return true; }
		}

		static readonly string kInfoText = Resources.Actions.IxSetItemsPerRepeaterPageAction.DefaultInfoText;
		public override string DefaultInfoText
		{
			get { return kInfoText; }
		}

		protected override IEnumerable<string> SectionNames
		{
			get
			{
				yield return Resources.Categories.ANames.MiscEventCategory;
			}
		}

		protected override string GetInfoText(KeyValuePair<WidgetPath, SetItemsPerRepeaterPageInfo> widgetInfo)
		{
			// Puts the widget path text in angle brackets before the info's text, all inside
			// italic tags; a count of 10 gives the path text followed by "10".
			return $"<i><{widgetInfo.Key.C0Jv()}> {widgetInfo.Value.GetText()}</i>";
		}

		public override string TypeName
		{
			get { return "SetItemsPerRepeaterPage"; }
		}

		public override string ModifyDisplayText(WidgetPath path, string s)
		{
			// When AllWidgets is true for the path, "All repeaters" is put in front of the display
			// text.
			if (AllWidgets(path))
				s = $"All repeaters {s}";
			return s;
		}

		protected override SetItemsPerRepeaterPageInfo CreateInfoForPath(WidgetPath path)
		{
			// A new path gets the info's first constructor, so NoLimit starts false and the count
			// starts at the resource default.
			return new SetItemsPerRepeaterPageInfo(Vmsi());
		}

		public void SetNoLimit(WidgetPath path, bool noLimit)
		{
			PathsInfoMap[path].NoLimit = noLimit;
			OnActionChanged();
		}

		public void SetItemsPerPage(WidgetPath path, string itemsPerPage, lFX.aFp expressionScope)
		{
			// The typed text becomes a new literal tied to the given scope, this action's DataSet
			// and the path's target data set, and it replaces the previous literal.
			PathsInfoMap[path].ItemsPerPage = new StringLiteral(Vmsi(), itemsPerPage, expressionScope, DataSet, GetTargetDataSet(path));
			OnActionChanged();
		}

		public void SetItemsPerPageToDefault(WidgetPath path)
		{
			PathsInfoMap[path].SetItemsPerPageToDefault();
			OnActionChanged();
		}
				
		public bool GetNoLimit(WidgetPath path)
		{
			return PathsInfoMap[path].NoLimit;
		}

		public string GetItemsPerPage(WidgetPath path)
		{
			return PathsInfoMap[path].ItemsPerPageText;
		}

		public StringLiteral GetStringLiteral(WidgetPath path)
		{
			return PathsInfoMap[path].ItemsPerPage;
		}

		protected override string GetPathsElementName(fXY.SXF version)
		{
			// Versions at or above ItemsPerPageChange get the current element name, and older
			// versions get the legacy one.
			return version >= ProductVersions.ItemsPerPageChange ? "ExportActionNameCurrent" : "ExportActionNameLegacy";
		}

		protected override string GetInfosElementName(fXY.SXF version)
		{
			return version >= ProductVersions.ItemsPerPageChange ? "ExportRepeaterActionNameCurrent" : "ExportRepeaterActionNameLegacy";
		}
	}

	public class SetItemsPerRepeaterPageInfo : ActionInfo
	{
		/// <summary>
		/// Setting NoLimit to false does nothing here because noLimit already starts false, so the
		/// explicit SetItemsPerPageToDefault call is what supplies the literal.
		/// </summary>
		public SetItemsPerRepeaterPageInfo(gzw.qzn p) : base(p) { NoLimit = false; SetItemsPerPageToDefault(); }
		public SetItemsPerRepeaterPageInfo(gzw.qzn p, System.Guid id) : base(p, id) { }

		public override void RegisterRepeaterScope(UJo.BJY itemScope, UJo.BJY targetScope)
		{
			// Skipped when NoLimit has set the literal to null, since there is no expression to
			// scope then.
			if (ItemsPerPage != null)
			{
				ItemsPerPage.RepeaterScope = itemScope;
				ItemsPerPage.TargetRepeaterScope = targetScope;
			}
		}

		public override string GetText(WidgetPath path = null)
		{
			// Checked first because ItemsPerPage is null under NoLimit, and ItemsPerPageText would
			// dereference it.
			if (NoLimit)
				return Resources.Actions.IxSetItemsPerRepeaterPageAction.ItemsPerPageNoLimitWording;

			//Display zero when when blank
			return ItemsPerPageText.Length > 0 ? ItemsPerPageText : Resources.Actions.IxSetItemsPerRepeaterPageAction.ZeroItemsPerPageWording;
		}

		public override string GetInfoText(string s, WidgetPath widgetPath)
		{
			// Builds the key, the items-per-page word, then the no-limit word, the literal text,
			// or the zero wording for empty text, and ends with a period.
			return 
				  s 
				+ " " 
				+ Resources.Actions.IxSetItemsPerRepeaterPageAction.ItemsPerPageWordWording 
				+ " " 
				+ (NoLimit 
					?
					Resources.Actions.IxSetItemsPerRepeaterPageAction.NoLimitWording 
					: 
					ItemsPerPageText.Length > 0 ? ItemsPerPageText : Resources.Actions.IxSetItemsPerRepeaterPageAction.ZeroItemsPerPageWording)
				+ ".";
		}

		public void SetItemsPerPageToDefault()
		{
			ItemsPerPage = new StringLiteral(Vmsi(), Resources.Actions.IxSetItemsPerRepeaterPageAction.ItemsPerPageDefaultValue, (lFX.aFp)null);
		}

		public bool noLimit = false;
		public bool NoLimit
		{
			get { return noLimit; }
			set
			{
				// Acts only on a real change. Turning it on drops the literal, and turning it off
				// restores the default, so a value the user typed is not kept across an on/off
				// round trip.
				if (NoLimit != value)
				{
					noLimit = value;
					if(noLimit)
					  ItemsPerPage = null;
					else 
					  SetItemsPerPageToDefault();
				}
			}
		}

		StringLiteral itemsPerPageLiteral;
		public StringLiteral ItemsPerPage
		{
			get { return itemsPerPageLiteral; }
			set 
			{ 
				itemsPerPageLiteral = value; 
			}
		}

		public string ItemsPerPageText
		{
			// Reads through the literal with no null check, so this needs NoLimit to be false.
			get { return ItemsPerPage.LiteralTextValue; }
		}


		public override string TypeName => "IxSetItemsPerRepeaterPageInfo";
	}
}
