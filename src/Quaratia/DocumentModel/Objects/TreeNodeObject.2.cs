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
	/// The tree node's members on build C's oJ2 (node-state copy through k0MV, the root's size,
	/// the text refresh on SetStyle). The members that wait on pieces the tree lacks are in
	/// TreeNodeObject.3.cs.
	/// </summary>
	public partial class TreeNodeObject {
		/// <summary>
		/// Reproduces the node from the node of another TreeNodeObject.
		/// </summary>
		/// <param name="source">From node.</param>
		public void CopyNodeState(TreeNodeObject source) {
			IconImageBox.Image = source.IconImageBox.Image;

			k0MV(source, false);
		}

		public override DSize Size
		{
			get
			{
				if (IsTreeRoot)
				{
					// The root's size is the bounds of all descendants' elements, including hidden
					// ones. Because of this, collapsing a branch does not by itself shrink what
					// GetElements reports.
					return ChildNodesBoundingRectangle.Size;
				}
				return base.Size;
			}
		}

		/// <summary>
		/// Handles style changes and refreshes the view if needed
		/// </summary>
		/// <param name="style">Properties to be set</param>
		/// <param name="applyBaseStyle">Passed on to the base.</param>
		public override void SetStyle(IEnumerable<dxd7.PropertyValue> style, bool applyBaseStyle = false)
		{
			// Skips the text refresh during state-style changes and while UpdateText is already
			// running, which would otherwise recurse.
			if (!SettingStateStyle && !updatingTreeText && !IsTreeRoot)
			{
				UpdateText();
			}

			base.SetStyle(style, applyBaseStyle);
		}
	}
}
#pragma warning restore 1591
