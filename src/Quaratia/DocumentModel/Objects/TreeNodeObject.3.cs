#pragma warning disable 1591
namespace Quaratia.DocumentModel.Objects {
	
	using System;
	using System.Collections.Generic;
	using System.Linq;
	
	using Quaratia.Constants;
	using Quaratia.Platform;
	using Quaratia.Platform.Controls;
	using Quaratia.Platform.ObjectPersistanceContext;
	using Quaratia.Utils;
	using DSize = global::Quaratia.SizeD;
	using DRect = gxqi.Qxqy;
	
	/// <summary>
	/// The tree node's members that wait on pieces the tree lacks (moved out of TreeNodeObject.2.cs,
	/// which is built): the readable style layer (SProperties, lxxp.AddOverridenProperties,
	/// EnumerateProperties, CommonStylesSet, ObjectsCollectionClass.GetBaseEdit, FirstOrDefaultNamed,
	/// RestrictTo, ValueSet), the fragment names (Fragment.DSTreeProperties.NonMasterName), the
	/// interactive value list (NInteractiveValueList), the query tokens (QueryToken), the editor page
	/// (GetPage, EditorPage.IsEditingText), the file version DocumentVersions.TreeLayoutChange (build
	/// C's version list iNq.lN7 carries no names, so which entry it is stays unknown), UpdateGeometry,
	/// the text shape's members (VectorShape.StyleReset, GetRenderRequirements, OverrideDisableStyles,
	/// RespondToStateChange, SetVectorDefaultStyles, FreezeTextWrap, AutoFitWidthUpdate), and base
	/// members of the readable DiagramObject that build C's oJ2 does not have (StyleReset,
	/// GetRenderRequirements, UsesTokens, OverrideDisableStyles, SetPropDisable, RespondToStateChange,
	/// SetStylesAsDefault, ApplyInteractive); nothing in the tree calls those. RespondToStateChange has
	/// no join to oJ2.SetStateStyle: there a contained object (the text shape is one) hands its state
	/// to its container, so passing the state down to the shape would come straight back.
	/// </summary>
	public partial class TreeNodeObject {
		public override string ActualTypeName {
			get {
				do {
					if (!IsTreeRoot)
						break;
					return Fragment.DSTreeProperties.NonMasterName;
				} while (false);
				return base.ActualTypeName;
			}
		}

		/// <summary>
		/// Used to reset the style to defaults
		/// </summary>
		public override void StyleReset()
		{
			if (!IsTreeRoot)
			{
				VectorShape.StyleReset();
			}
			foreach (var node in ChildNodes)
			{
				node.StyleReset();
			}
			base.StyleReset();
		}
		
		/// <summary>
		/// Returns a posibly empty sequence of the RP url for all requirements that are need to render this object.
		/// For example, an object that uses an image should provide a RP url to the image so it can be copied to the publis directory.
		/// </summary>
		public override IEnumerable<string> GetRenderRequirements()
		{
			if (!IsTreeRoot)
			{
				foreach (var item2 in VectorShape.GetRenderRequirements())
	            {
					yield return item2;
	            }
			}
			foreach (var item in Wgh.zgc.ATqM(ChildNodes, node => node.GetRenderRequirements(), false))
            {
				yield return item;
            }
		}


		/// <summary>
		/// Determines if this node or any of its child nodes uses the given token.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <returns>
		/// <c>true</c> if the token is used; otherwise false.
		/// </returns>
		public override bool UsesTokens(QueryToken token)
		{
			// All children are visited even after a match.
			bool flag = base.UsesTokens(token);
			foreach (TreeNodeObject child in ChildNodes)
			{
				flag |= child.UsesTokens(token);
			}
			return flag;
		}

		/// <summary>
		/// Overrides the disable styles.
		/// </summary>
		public override void OverrideDisableStyles(IEnumerable<dxd7.PropertyValue> propertyValues, bool baseChanges = false)
		{
			if (IsTreeRoot)
			{
				base.OverrideDisableStyles(SProperties.ForRoot(propertyValues), baseChanges);
				foreach (var node in Descendants)
					node.OverrideDisableStyles(SProperties.ForNodes(propertyValues, false), baseChanges);
				return;
			}
			VectorShape.OverrideDisableStyles(propertyValues, baseChanges);
		}

		/// <summary>
		/// Sets the prop disable.
		/// </summary>
		/// <param name="style">
		/// The style.
		/// </param>
		/// <param name="overrideAll">
		/// The override all.
		/// </param>
		/// <param name="propsNames">
		/// The props names.
		/// </param>
		public override void SetPropDisable(HxxX.lxxp style, bool overrideAll = false, IEnumerable<PName> propsNames = null)
		{
			if (IsTreeRoot)
			{
				// For the root, overrides are split: descendants get the valid names among those
				// requested, and the root gets its own set, limited to default-state names when
				// overrideAll is set.
				var allNames = propsNames ?? SProperties.AllOverridePropNames();
				var empty = allNames.IntersectWith(SProperties.AllValidOverridePropNames).ToPooledHashSet();
				foreach (var node in Descendants)
				{
					style.AddOverridenProperties(node.EnumerateProperties(), empty);
				}
				var rootNames = propsNames?.RestrictTo(SProperties.AllValidOverridePropNames) ?? SProperties.AllValidOverridePropNames;
				style.AddOverridenProperties(EnumerateProperties(), overrideAll ? rootNames.IntersectWith(SProperties.DefaultStateOverridePropNames) : rootNames);
			}
			else
			{
				base.SetPropDisable(style, overrideAll, propsNames);
			}
		}
		
		/// <summary>
		/// Gets the edit list.
		/// </summary>
		/// <param name="style">The current style element.</param>
		/// <returns>A list of style valies suitable for serialization to a file.</returns>
		public override List<dxd7.PropertyValue> GetEdit(HxxX.lxxp style, bool baseStyle) {
			if (IsTreeRoot)
            {
				if (baseStyle)
				{
					// For the base style, an edit list is returned only if some descendant lacks
					// the common styles.
					bool allSet = Descendants.All((TreeNodeObject obj) => obj.CommonStylesSet(style));
					if (!allSet)
						return ObjectsCollectionClass.GetBaseEdit(style);
					return null;
                }
				var styleVals = style.GetEdit(SProperties.ForNodes(Descendants.FirstOrDefaultNamed("RectangleText", null).Props, false), LJz.DiagramObjectExtensions.Capabilities(Descendants));
				styleVals.AddRange(style.GetEdit(SProperties.ToStyleValues(EnumerateProperties()), Capabilities));
				return styleVals;
            }
			return base.GetEdit(style, baseStyle);
		}

		/// <summary>
		/// Respond tostate change.
		/// </summary>
		/// <param name="stateNumber">The state Number.</param>
		public override void RespondToStateChange(IxStyleState stateNumber)
		{
			VectorShape.RespondToStateChange(stateNumber);
			base.RespondToStateChange(stateNumber);
		}
		
		protected override void SetStylesAsDefault(ValueSet<PName> propertyNames, bool unedit = true)
        {
			if (!IsTreeRoot && unedit)
			{
				VectorShape.SetVectorDefaultStyles();
			}
			base.SetStylesAsDefault(propertyNames, unedit);
		}

		/// <summary>
		/// Applies the interactive.
		/// </summary>
		/// <param name="varList">
		/// VarList.
		/// </param>
		public override void ApplyInteractive(NInteractiveValueList varList)
		{
			if (!IsTreeRoot)
			{
				// The expand box shows the minus image when expanded and the plus image when
				// collapsed.
				this.SetPlusImage(IsExpanded ? RootNode.RootMinusImage : RootNode.RootPlusImage);
			}
			base.ApplyInteractive(varList);
		}

		/// <summary>
		/// Called when some of the fileds were changed.
		/// </summary>
		protected override void PropChangedInternal(uv8.Tvu<PName> changedProps, bool raiseDataChanged = true)
		{
			base.PropChangedInternal(changedProps, raiseDataChanged);
			if (!IsTreeRoot)
			{
				VectorShape.AutoFitWidth = true;
				var editorPage = GetPage() as EditorPage;
				// Full text and layout refresh happens when there is no editor page, while this
				// node's text is being edited, or when wrapping is frozen. Otherwise only the
				// auto-fit width is updated.
				if (editorPage == null || editorPage.IsEditingText(this) || VectorShape.FreezeTextWrap)
                {
					VectorShape.SetVectorDefaultStyles();
					// Older documents recompute geometry for the whole tree before the text
					// update.
					if (LmsG() < DocumentVersions.TreeLayoutChange)
					{
						RootNode.UpdateGeometry();
						foreach (var node in RootNode.Descendants)
							node.UpdateGeometry();
                    }
					UpdateText();
				}
				else
				{
					VectorShape.AutoFitWidthUpdate();
				}
			}
			// Children of a collapsed node are hidden directly; deeper descendants are not changed
			// here.
			if (!IsExpanded)
			{
				foreach (var item in ChildNodes)
				{
					item.Visible = false;
				}
			}
		}
	}
}
#pragma warning restore 1591
