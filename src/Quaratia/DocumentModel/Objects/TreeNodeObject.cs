#pragma warning disable 1591
namespace Quaratia.DocumentModel.Objects {
	
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	
	using Quaratia.Constants;
	using Quaratia.Platform;
	using Quaratia.Platform.Controls;
	using Quaratia.Platform.ObjectPersistanceContext;
	using Quaratia.Utils;
	using DSize = global::Quaratia.SizeD;
	using DPoint = global::Geometry.Vector2D;
	using DRect = gxqi.Qxqy;
	
	/// <summary>
	/// Provides all the support for a single TreeNode in a Tree 
	/// </summary>
	[DebuggerDisplay("{ToString()}")]
	public partial class TreeNodeObject : DiagramObjectContainer, IHasStyle, IHasCompositionInternal, IHasText {
		static readonly IxEventType[] SupportedIxEventTypes_Root = {
			IxEventType.OnClick, IxEventType.OnMove, IxEventType.OnShow, IxEventType.OnHide, IxEventType.OnFocus,
			IxEventType.OnLostFocus, IxEventType.OnSelectedChange, IxEventType.OnSelect, IxEventType.OnUnselect, IxEventType.OnLoad
		};
		static readonly IxEventType[] SupportedIxEventTypes_Std = {
			IxEventType.OnClick, IxEventType.OnFocus, IxEventType.OnLostFocus, IxEventType.OnSelectedChange,
			IxEventType.OnSelect, IxEventType.OnUnselect, IxEventType.OnLoad
		};
		readonly SimpleEvent isExpandedChanged = new SimpleEvent();
		bool suspendUpdate;
		bool rootShowPlusMinus = true;
		RImage rootPlusImage = RImage.undefined;
		RImage rootMinusImage = RImage.undefined;
		bool rootShowIcon;
		// *** This treeNode's child nodes ***
		readonly List<TreeNodeObject> childNodes = new List<TreeNodeObject>();
		// *** PARENT TreeNode of this treeNode ***
		TreeNodeObject parentNode;
		// *** ROOT TreeNode of this tree ***
		TreeNodeObject rootNode;
		/// <summary>Expanded value and whether it has been overridden</summary>
		readonly ValueOverriddenPair<bool> expanded = new ValueOverriddenPair<bool>(true, true);
		bool updatingTreeText;


		public override IEnumerable<IxEventType> SupportedIxEventTypes => IsTreeRoot ? SupportedIxEventTypes_Root : SupportedIxEventTypes_Std;
		protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes => SupportedIxEventTypes;
		
		public override IEnumerable<(IxEventType, string)> CommonInteractions => new (IxEventType, string)[] {
				(IxEventType.OnClick, "Toggle Expand/Collapse"), 
				(IxEventType.OnClick, "Toggle Select"), 
			};
		
		public override IEnumerable<IxStyleState> CommonStyleEffects => IsTreeRoot ? Array.Empty<IxStyleState>() : new [] { IxStyleState.MouseOver };
		
		public override MovementFreedom SizingFreedoms => MovementFreedom.None;
		
		/// <summary>
		/// Raised event when Expanded changes
		/// </summary>
		public event EventHandler IsExpandedChanged { 
			add { isExpandedChanged.Add(value, true); } 
			remove { isExpandedChanged.Remove(value); }
		}


		void OnIsExpandedChanged(EventArgs args) => isExpandedChanged.Raise(this, args);

		
		/// <summary>
		/// Get/Set the SuspendUpdate mode
		/// </summary>
		bool SuspendUpdate
            {
			get { return suspendUpdate; }
			set { suspendUpdate = value; }
		}


		/// <summary>
		/// Gets or sets value indicating if plus minus icon is shown if node has children
		/// </summary>
		public bool RootShowPlusMinus {
			get {
				if (!IsTreeRoot) {
					return RootNode.RootShowPlusMinus;
				}
				return rootShowPlusMinus;
			}
			set {
				if (IsTreeRoot && rootShowPlusMinus != value) {
					rootShowPlusMinus = value;
					UpdateNode(true);
				}
			}
		}
		/// <summary>
		/// Get/Set the RootPlusImage on the root node
		/// </summary>
		public RImage RootPlusImage {
			get {
				if (!IsTreeRoot) {
					return RootNode.RootPlusImage;
				}
				return rootPlusImage;
			}
			set {
				if (IsTreeRoot) {
					if (rootPlusImage != value)
					{
						rootPlusImage = value;
						UpdatePlusImages();
					}
				}
			}
		}
		/// <summary>
		/// Get/Set the RootMinusImage on the root node
		/// </summary>
		public RImage RootMinusImage{
			get {
				if (!IsTreeRoot) {
					return RootNode.RootMinusImage;
				}
				return rootMinusImage; 
			}
			set {
				if (IsTreeRoot) {
					if (rootMinusImage != value)
					{
						rootMinusImage = value;
						UpdateMinusImages();
					}
				}
			}
		}
		
		/// <summary>
		/// Reproduces the node from the node of another TreeNodeObject.
		/// </summary>
		/// <param name="source">From node.</param>
		public void CopyNodeState(TreeNodeObject source) {
			IconImageBox.Image = source.IconImageBox.Image;

			CopyFrom(source, false);
		}
		
		/// <summary>
		/// Gets indication if plus/minus image is shown
		/// </summary>
		public bool ShowPlusMinus {
			get{ return DiagramObjects.Contains(ExpandImageBox); }
		}

		/// <summary>
		/// Gets indication if icon image is shown
		/// </summary>
		public bool ShowIcon {
			get{ return DiagramObjects.Contains(IconImageBox); }
		}

		/// <summary>
		/// Gets or sets value indicating if icon image is shown for the root node(s)
		/// </summary>
		public bool RootShowIcon {
			get {
				if (!IsTreeRoot) {
					return RootNode.RootShowIcon;
				}
				return rootShowIcon;
			}
			set {
				if (IsTreeRoot && rootShowIcon != value) {
					rootShowIcon = value;
					UpdateNode(true);
				}
			}
		}


		/// <summary>
		/// ** PARENT TreeNode of this treeNode **
		/// </summary>
		public TreeNodeObject ParentNode {
			get { return parentNode; }
			set { parentNode = value; }
		}
		
		/// <summary>
		/// Gets the topmost root node of the tree...
		/// </summary>
		public TreeNodeObject RootNode {
			get { return rootNode; }
			private set { rootNode = value; }
		}
		
		/// <summary>
		/// Gets a value indicating if this is the root node
		/// </summary>
		public bool IsTreeRoot => RootNode == this;
		
		/// <summary>
		/// *** Should the Node and it desencendents be Expanded***
		/// </summary>
		public bool IsExpanded {
			get {
				return expanded.Value;
			}
			set {
				// The early return on an unchanged value avoids a full relayout. The whole tree is
				// relaid out from the root because an expand or collapse shifts every node below
				// it.
				if (IsExpanded != value) {
					expanded.Value = value;
					RootNode.UpdateNode(true);
					// The event is not raised while the value is overridden, so override-driven
					// changes do not reach listeners as user changes.
					if (!expanded.Overridden)
						OnIsExpandedChanged(EventArgs.Empty);
				}
			}
		}
		#region Constructors.
		public TreeNodeObject(RPPage page, RImage plusImage, RImage minusImage) : base(page, null, false) {
			this.RootNode = this;
			this.RootShowPlusMinus = true;
			this.RootShowIcon = false;
			this.ParentNode = null;
			// These setters run only because RootNode was already set to this; otherwise
			// IsTreeRoot would be false and the values would be dropped.
			this.RootPlusImage = plusImage;
			this.RootMinusImage = minusImage;

			// A new tree starts with one top-level node holding three children. The root is never
			// given text or image boxes itself.
			var child = AddChildNode();
			child.AddChildNode();
			child.AddChildNode();
			child.AddChildNode();
		}

		TreeNodeObject(RPPage page, TreeNodeObject root, TreeNodeObject parent) : base(page, null, false) {
			// The flag stays set for the whole construction, so style changes made here do not
			// re-enter UpdateText through SetStyle.
			using (FlagScope.Set(v => updatingTreeText = v, updatingTreeText)) {
				this.RootNode = root;
				this.ParentNode = parent;

				this.ExpandImageBox = new ImageBox(page);
				this.ExpandImageBox.G0hG(new DSize(9, 9), true, true);

				this.IconImageBox = new ImageBox(page);
				this.IconImageBox.G0hG(new DSize(16, 16), true, true);
				
				var shape = new VectorShape(page, Shape.Rectangle, TextRectObject.DefaultName, VectorLegacyType.None, true);
				shape.IsContained = true;
				this.VectorShape = shape;

				DiagramObjects.Add(this.VectorShape);
				this.VectorShape.AutoFitWidth = true;
				this.VectorShape.G0hG(new DSize(100, 20), true, true);
				this.VectorShape.SetVectorDefaultStyles();

				// Reads the images from the root, so RootNode must be assigned before this point.
				SetPlusImage(RootNode.RootPlusImage);
				SetMinusImage(RootNode.RootMinusImage);
				UpdateText();
			}
		}

		/// <summary>
		/// This constructor builds neither image boxes nor the text shape; those members stay unset
		/// until something else fills them.
		/// </summary>
		public TreeNodeObject(RPPage page, Guid id) : base(page, id) {
		}
		#endregion

		public override void ApplyOverrides(OverrideContext context) {
			expanded.ApplyOverride(context, null);
			base.ApplyOverrides(context);
		}

		/// <summary>
		/// Recalculates the size of the node; the root takes the size of its child nodes.
		/// </summary>
		public void UpdateUnionRectangle() {
			G0hG(DSize.Zero, true, true);
		}

		protected override DSize CalculateSize(DSize size)
		{
			if (IsTreeRoot)
			{
				// The root's size is the bounds of all descendants' elements, including hidden
				// ones. Because of this, collapsing a branch does not by itself shrink what
				// GetElements reports.
				return ChildNodesBoundingRectangle.Size;
			}
			return base.CalculateSize(size);
		}

		protected override IEnumerable<Elt> CreateElements(bool shadow, bool border, bool footnote, bool hidden, bool @fixed)
		{
			foreach (var elt in base.CreateElements(shadow, border, footnote, hidden, @fixed))
				yield return elt;
			// A collapsed node still renders its own row; only its children's elements are left
			// out.
			if (IsExpanded)
			{
				foreach (var node in childNodes.FlatMap(node => node.GetElements(shadow, border, footnote, hidden, @fixed), false))
					yield return node;
			}
		}
		
		public DRect ChildNodesBoundingRectangle {
			get {
				if (!childNodes.Empty()) {
					// The flags request hidden and fixed elements, so collapsed subtrees still
					// count toward the measured height.
					return childNodes.FlatMap(node => node.GetElements(false, false, false, true, true), false).Bounds();
				}
				return DRect.rWyH;
			}
		}


		public override ObjectsCollectionClass GetNextParentForSelection {
	        get {
				if (!IsTreeRoot)
				{
					return RootNode;
                }
				return null;
            }
        }

		
		/// <summary>
		/// Updates the layout of all child nodes downwards.
		/// </summary>
		void UpdateNode(bool recurseChildren = true) {
			// Only the outermost call invalidates layout and resizes the root. The recursive calls
			// pass false, so they do this work once per update, not once per level.
			if (recurseChildren) {
				InvalidateLayout(true, true);
			}
			// Children are laid out in order because each node's y position reads its
			// SiblingBefore's Bottom. An earlier sibling must be placed before a later one.
			foreach (var node in ChildNodes) {
				node.UpdateImageAndTextLocation();
				node.UpdateNode(false);
			}
			if (recurseChildren) {
				RootNode.UpdateUnionRectangle();
			}
		}

		/// <summary>
		/// Updates the plus and minus image and text location.
		/// </summary>
		public void UpdateImageAndTextLocation() {
			// The root has no row of its own and no image boxes, and its size comes from
			// CalculateSize, so it is never laid out here.
			if (IsTreeRoot) {
				return;
			}
			if (RootShowPlusMinus && HasChildNodes) {
				if (!DiagramObjects.Contains(ExpandImageBox))
					DiagramObjects.Add(ExpandImageBox);
			} else {
				DiagramObjects.Remove(ExpandImageBox);
			}
			if (RootShowIcon) {
				if (!DiagramObjects.Contains(IconImageBox))
					DiagramObjects.Add(IconImageBox);
			} else {
				DiagramObjects.Remove(IconImageBox);
			}
			double xPos = 0;
			double yPos;
			if (ShowPlusMinus) {
				ExpandImageBox.q0h3(new DPoint(6, 6), true, true);
			}
			// The text offset depends on the tree-wide setting, not on whether this node shows the
			// box. Leaf nodes therefore keep the 20 gap and their text lines up with siblings that
			// do have children.
			if (RootShowPlusMinus) {
				xPos = 20;
			}
			if (ShowIcon) {
				IconImageBox.q0h3(new DPoint(xPos + 2, 2), true, true);
			}
			// Same rule for the icon column: with both columns on, the text starts at 20 + 20 + 2
			// = 42.
			if (RootShowIcon) {
				xPos += 20;
			}
			VectorShape.q0h3(new DPoint(xPos + 2, 0), true, true);
			// The node's size is taken from the text shape's far corner, so it covers the
			// plus/minus and icon columns to the left of the text.
			G0hG(new DSize(VectorShape.Rect.Right, VectorShape.Rect.Bottom), true, true);
			var trn = SiblingBefore;
			if (trn != null) {
				// A sibling's Bottom covers only its own row. When that sibling is expanded, the
				// height of its visible subtree is added so this node sits below it. For example,
				// Bottom 20 plus a child block 40 high gives yPos 60.
				yPos = trn.Bottom;
				if (trn.IsExpanded) {
					yPos += trn.ChildNodesBoundingRectangle.Height;
				}
			} else {
				// The first child of a non-root parent starts just below the parent's own row (its
				// Height). Under the root it starts at 0, because the root lays out no row of its
				// own.
				yPos = ParentNode.IsTreeRoot ? 0 : ParentNode.Height;
			}
			// Nodes nested below the first level are indented 20 relative to their parent.
			// Top-level nodes under the root are not indented.
			q0h3(new DPoint((!ParentNode.IsTreeRoot) ? 20 : 0, yPos), true, true);
		}
			
		/// <summary>
		/// Determines the correct Sibling node located before this node. Nodes are "counted" from 0.
		/// </summary>
		/// <returns>TreeNodeObject object representing a tree node. returns null if there is none.</returns>
		public TreeNodeObject SiblingBefore {
			get {
				if (ParentNode != null) {
					var index = ParentNode.IndexOfTreeNode(this);
					if (index > 0) {
						return ParentNode.GetNode(index - 1);
					}
					return null;
				}
				return null;
			}
		}
		
		/// <summary>
		/// Determines the correct Sibling node located after this node. Nodes are "counted" from 0.
		/// </summary>
		/// <returns>TreeNodeObject object representing a tree node. returns null if there is none.</returns>
		public TreeNodeObject SiblingAfter {
			get {
				if (ParentNode != null) { 
					var index = ParentNode.IndexOfTreeNode(this);
					if (index < ParentNode.NumberChildren - 1) {
						return ParentNode.GetNode(index + 1);
					}
					return null;
				}
				return null;
			}
		}


		/// <summary>
		/// Gets the bounding box of the expand icon
		/// </summary>
		public DRect BoundingRectangle_ExpandIcon() {
			return ExpandImageBox.GetUnionRectangle();
		}
		
		/// <summary>
		/// Gets child nodes index of supplied tn treenode
		/// </summary>
		/// <param name="tn"></param>
		/// <returns></returns>
		public int IndexOfTreeNode(TreeNodeObject tn) {
			return childNodes.IndexOf(tn);
		}

		public int IndexInParent()
		{
			return ParentNode.IndexOfTreeNode(this);
        }

		/// <summary>
		/// Gets indexth treenode
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		TreeNodeObject GetNode(int index) {
			return childNodes[index];
		}


		/// <summary>
		/// The image used for plus icon
		/// </summary>
		/// <param name="image"></param>
		public void SetPlusImage(RImage image) {
			if (ExpandImageBox.Image != image)
				ExpandImageBox.Image = image;
		}


		void UpdatePlusImages() {
			var b = RootNode.RootPlusImage;
			foreach (var tn in Descendants) {
				tn.SetPlusImage(b);
			}
		}
		
		/// <summary>
		/// Update all the minus images
		/// </summary>
		void UpdateMinusImages() {
			var b = RootNode.RootMinusImage;
			foreach (var tn in Descendants) {
				tn.SetMinusImage(b);
			}
		}
		
		/// <summary>
		/// The icon image.
		/// </summary>
		public ImageBox IconImageBox { get; private set; }
		/// <summary>
		/// The plus/minus image.
		/// </summary>
		public ImageBox ExpandImageBox { get; private set; }

		/// <summary>
		/// The theTextRect is the text area after each plus and minus icon.
		/// </summary>
		public VectorShape VectorShape { get; private set; }

		public override AttributedString AttributedString {
			get {
				if (!IsTreeRoot)
				{
					return VectorShape.AttributedString;
				}
				return null;
			}
			set {
				VectorShape.AttributedString = value;
			}
		}

		
		public bool HasChildNodes {
			get {
				return childNodes.Count > 0;
			}
		}
		
		public IEnumerable<TreeNodeObject> ChildNodes {
			get {
				return childNodes;
			}
		}
		
		public int NumberChildren {
			get {
				return childNodes.Count;
			}
		}

        public IEnumerable<TreeNodeObject> Descendants {
			get {
				foreach (var item in childNodes) {
					yield return item;
					foreach (var child in item.Descendants) {
						yield return child;
					}
				}
			}
		}
		
		public static IEnumerable<ObjectsCollectionClass> GetSiblings( IEnumerable<ObjectsCollectionClass> tns) {
			var set = new PooledHashSet<ObjectsCollectionClass>();
			foreach (TreeNodeObject tn in tns) {
				// Adds each node's whole sibling list as items; with nodes sharing a parent, the
				// set removes the duplicates.
				set.Add(tn.ParentNode.ChildNodes);
			}
			return set;
		}
		
		public static IEnumerable<ObjectsCollectionClass> GetParentDescendants( IEnumerable<ObjectsCollectionClass> tns) {
			var set = new PooledHashSet<ObjectsCollectionClass>();
			foreach (TreeNodeObject tn in tns) {
				set.Add(tn.ParentNode.Descendants);
			}
			return set;
		}

		
		public void RemoveChildNode(int nodeToRemove) {
			var children = childNodes[nodeToRemove];
			var args = Enumerable.Repeat(children, 1);
			RemoveChildNodes(args);
		}

		public void RemoveChildNodes(IEnumerable<ObjectsCollectionClass> childNodesToRemove)
		{
			foreach (var node in childNodesToRemove.Cast<TreeNodeObject>())
			{
				childNodes.Remove(node);
				DiagramObjects.Remove(node);
			}
			if (!SuspendUpdate)
				RootNode.UpdateNode();
		}
		
		public void ReorganizeChildNodes( IEnumerable<Pair<TreeNodeObject, int>> childToNewIndex, TreeNodeObject newParent) {
			foreach (var sourceIndexPair in childToNewIndex) {
				// Updates are suspended on both parents for each move, so the tree is not relaid
				// out once per child. The single UpdateNode after the loop then does the layout.
				SuspendUpdate = true;
				
				var child = sourceIndexPair.First;
				var newIndex = sourceIndexPair.Second;
				
				// Remove the child from it's old parent.
				RemoveChildNodes(Enumerable.Repeat(child, 1));

				// Insert it into the given index at the new parent.
				newParent.SuspendUpdate = true;
				// The insert index applies to newParent's list after the child has been removed.
				// When the old and new parent are the same, later indices shift down by one.
				newParent.AddChildNode(newIndex, child);
				newParent.SuspendUpdate = false;

				SuspendUpdate = false;
			}
			RootNode.UpdateNode();
			RootNode.Refresh(false, null);

		}
		
		public TreeNodeObject AddChildNode() {
			return AddChildNode(childNodes.Count);
		}
		
		public TreeNodeObject AddChildNode(int index) {
			// Every node created here shares the root of this node, so root-level settings are
			// read from a single place.
			var child = new TreeNodeObject(GetPage(), RootNode, this);
			return AddChildNode(index, child);
		}
		
		public TreeNodeObject AddChildNode(int index, TreeNodeObject tn) {
			tn.ParentNode = this;
			childNodes.Insert(index, tn);
			DiagramObjects.Add(tn);

			if (!SuspendUpdate) {
				RootNode.UpdateNode(true);
			}
			return tn;
		}

		void UpdateText() {
			using (FlagScope.Set(v => updatingTreeText = v, updatingTreeText)) {
				var text = AttributedString;
				var hasSeveralStyles = text != null && text.NumStyleRanges() > 1;
				if (hasSeveralStyles)
					AttributedString = AttributedString.ToSingleStyle();
				// The extra 6 leaves padding around the measured text width.
				VectorShape.G0hG(new DSize(VectorShape.TextFullWidth + 6, VectorShape.Size.Height), true, true);
				UpdateImageAndTextLocation();
				RootNode.UpdateUnionRectangle();
			}
		}


		/// <summary>
		/// Select next visible.. 
		/// </summary>
		/// <returns>
		/// The treenode next visible.
		/// </returns>
		public TreeNodeObject SelectNextVisible() {
			if (IsExpanded) {
				// Returns the first child if there is one; an expanded node with no children falls
				// through to the sibling checks.
				foreach (var item in ChildNodes) {
					return item;
				}
			}
			var item2 = SiblingAfter;
			if (!(item2 == null)) {
				return item2;
			}
			var item3 = NextParentSibling();
			if (!(item3 == null)) {
				return item3;
			}
			// Past the last visible node, navigation wraps to the first top-level node. It returns
			// null only when this node is that first node.
			var first = RootNode.GetNode(0);
			if (first != this) {
				return first;
			}
			return null;
		}

		TreeNodeObject NextParentSibling() {
			if (IsTreeRoot) {
				return null;
			}
			var next = ParentNode.SiblingAfter;
			if (next != null) {
				return next;
			}
			// Climbs until an ancestor has a following sibling. It ends at the root, which returns
			// null.
			return ParentNode.NextParentSibling();
		}


		/// <summary>
		/// Select previous visible.
		/// </summary>
		/// <returns>
		/// The treenode previous visible.
		/// </returns>
		public TreeNodeObject SelectPreviousVisible() {
			var a = SiblingBefore;
			
			if (a != null) {
				var prev = a.latestInChildTree();
				if (prev != null) return prev;
				return a;
			}
			var parent = ParentNode;
			if (!parent.IsTreeRoot) {
				return parent;
			}
			// Before the first top-level node, navigation wraps to the deepest visible node under
			// the last top-level node. It returns null when there is only one top-level node.
			var last = parent.GetNode(parent.NumberChildren - 1);
			if (last == this) {
				return null;
			}
			var lastVisible = last.latestInChildTree();
			if (lastVisible != null) {
				return lastVisible;
			}
			return last;
		}
		
		/// <summary>
		/// Returns the deepest last visible descendant, or null when this node is collapsed or has
		/// no children; callers then use the node itself.
		/// </summary>
		public TreeNodeObject latestInChildTree() {
			if (!this.IsExpanded || !HasChildNodes)
				return null;
				
			var lastChild = this.GetNode(this.NumberChildren - 1);
			var treeNodeObject = lastChild.latestInChildTree();
			
			if (treeNodeObject != null)
			{
				return treeNodeObject;
			}
			return lastChild;
		}
		
		public void ExpandChildren()
		{
			foreach (var item in ChildNodes)
			{
				if (!item.IsExpanded)
				{
					item.IsExpanded = true;
				}
				item.ExpandChildren();
			}
		}

		public override Capabilities Capabilities {
			get {
				
				var cap = Capabilities.FontBasics | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.StatesNoDisabled | Capabilities.Links | Capabilities.TextShadow;

				if (IsTreeRoot)
					return Capabilities.FontBasics | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.StatesNoDisabled | Capabilities.Links | Capabilities.Visible | Capabilities.TextShadow;

				return cap;
			}
		}
		
		/// <summary>
		/// Typename of control used in file serialization.
		/// </summary>
		/// <returns>Quaratia type name.</returns>
		public override string TypeName {
			get {
				return "Quaratia:Tree Node";
			}
		}
		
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
			foreach (var item in ChildNodes.FlatMap(node => node.GetRenderRequirements(), false))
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
		/// Do not allow the styles to be changed to adaptive. This would cause a lot problem between what is expected and what is actually happening;
		/// </summary>
		/// <value><c>true</c> if [allow adaptive]; otherwise, <c>false</c>.</value>
		protected override bool AllowAdaptive
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Overrides the disable styles.
		/// </summary>
		public override void OverrideDisableStyles(IEnumerable<StyleVal> propertyValues, bool baseChanges = false)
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
		public override void SetPropDisable(RAttributes style, bool overrideAll = false, IEnumerable<PName> propsNames = null)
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
		public override List<StyleVal> GetEdit(RAttributes style, bool baseStyle) {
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
				var styleVals = style.GetEdit(SProperties.ForNodes(Descendants.FirstOrDefaultNamed("RectangleText", null).Props, false), Descendants.Capabilities());
				styleVals.AddRange(style.GetEdit(SProperties.ToStyleValues(EnumerateProperties()), Capabilities));
				return styleVals;
            }
			return base.GetEdit(style, baseStyle);
		}

		public override IEnumerable<InlineLink> InlineLinks
		{
			get
			{
				if (!IsTreeRoot)
					return VectorShape.InlineLinks;
				return base.InlineLinks;
			}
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
		/// Handles style changes and refreshes the view if needed
		/// </summary>
		/// <param name="style">Properties to be set</param>
		/// <param name="suspendRefresh"></param>
		public override void SetStyle(PropertyBag<object> style, bool suspendRefresh = false)
		{
			// Skips the text refresh during state-style changes and while UpdateText is already
			// running, which would otherwise recurse.
			if (!SettingStateStyle && !updatingTreeText && !IsTreeRoot)
			{
				UpdateText();
			}

			base.SetStyle(style, suspendRefresh);
		}

		/// <summary>
		/// Type & Name
		/// </summary>
		/// <returns>The string.</returns>
		public override string ToString() {
			// The root shows its Name because it has no VectorShape of its own; only nodes built
			// through the private constructor create one, so calling VectorShape on the root would
			// fail.
			return $"{GetType().Name}: {(IsTreeRoot ? RootNode.Name : VectorShape.Text)}";
		}
		
		/// <summary>
		/// Text of the node for CSV export
		/// </summary>
		/// <returns>The string.</returns>
		public override string GetTextToCSVString() {
			do {
				if (!IsTreeRoot) {
					return VectorShape.Text + ",";
				}
				// Joins the child nodes' texts, each ending in a comma. If the result contains a
				// comma or a newline, the whole export is returned as an empty string.
				var c = GetParentDescendants(ChildNodes).JoinText(node => node.GetTextToCSVString());
				if (c.ContainsAny(new Char[] { ',', '\n' }))
					return "";
				return c;
			} while (false);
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
		
		protected override bool DelayRender => IsTreeRoot;

		bool forceVisible;
		public override bool ForceVisible {
			get {
				if (!IsTreeRoot) {
					return RootNode.ForceVisible;
				}
				return forceVisible;
			}
			// Any node can set this, but the value is stored only on the root and is invalidated
			// on top-level children.
			set {
				if (IsTreeRoot) {
					if (forceVisible != value) {
						forceVisible = value;
						foreach (TreeNodeObject child in ChildNodes) {
							child.Invalidate(new DRect[] { child.GetBounds() });
						}
					}
				} else {
					RootNode.ForceVisible = value;
				}
			}
		}
		
		/// <summary>
		/// Called when some of the fileds were changed.
		/// </summary>
		protected override void OnChanged()
		{
			base.OnChanged();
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
					if (GetDocumentVersion() < DocumentVersions.TreeLayoutChange)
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

		Guid IHasCompositionInternal.CompositionId => GetGuid();
	}
}
#pragma warning restore 1591
