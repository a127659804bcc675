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
	public partial class TreeNodeObject : DiagramObjectContainer, IHasText {
		static readonly IxEventType[] SupportedIxEventTypes_Root = {
			IxEventType.OnClick, IxEventType.OnMove, IxEventType.OnShow, IxEventType.OnHide, IxEventType.OnFocus,
			IxEventType.OnLostFocus, IxEventType.OnSelectedChange, IxEventType.OnSelect, IxEventType.OnUnselect, IxEventType.OnLoad
		};
		static readonly IxEventType[] SupportedIxEventTypes_Std = {
			IxEventType.OnClick, IxEventType.OnFocus, IxEventType.OnLostFocus, IxEventType.OnSelectedChange,
			IxEventType.OnSelect, IxEventType.OnUnselect, IxEventType.OnLoad
		};
		readonly rVz.qVm isExpandedChanged = new rVz.qVm();
		bool suspendUpdate;
		bool rootShowPlusMinus = true;
		BmV.ImageAsset rootPlusImage = BmV.ImageAsset.Empty;
		BmV.ImageAsset rootMinusImage = BmV.ImageAsset.Empty;
		bool rootShowIcon;
		// *** This treeNode's child nodes ***
		readonly List<TreeNodeObject> childNodes = new List<TreeNodeObject>();
		// *** PARENT TreeNode of this treeNode ***
		TreeNodeObject parentNode;
		// *** ROOT TreeNode of this tree ***
		TreeNodeObject rootNode;
		/// <summary>Expanded value and whether it has been overridden</summary>
		readonly global::Overrides.OverridableValue<bool> expanded = new global::Overrides.OverridableValue<bool>(true, true);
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
		public BmV.ImageAsset RootPlusImage {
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
		public BmV.ImageAsset RootMinusImage{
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
		public TreeNodeObject(gzw.qzn page, BmV.ImageAsset plusImage, BmV.ImageAsset minusImage) : base(page, Guid.NewGuid()) {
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

		TreeNodeObject(gzw.qzn page, TreeNodeObject root, TreeNodeObject parent) : base(page, Guid.NewGuid()) {
			// The flag stays set for the whole construction, so style changes made here do not
			// re-enter UpdateText through SetStyle.
			using (FlagScope.Set(v => updatingTreeText = v, updatingTreeText)) {
				this.RootNode = root;
				this.ParentNode = parent;

				this.ExpandImageBox = new ImageBox(page);
				this.ExpandImageBox.G0hG(new DSize(9, 9), true, true);

				this.IconImageBox = new ImageBox(page);
				this.IconImageBox.G0hG(new DSize(16, 16), true, true);
				
				var shape = new VectorShape(page, Shape.Rectangle, TextRectObject.FormattedText, VectorLegacyType.None, true);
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
		public TreeNodeObject(gzw.qzn page, Guid id) : base(page, id) {
		}
		#endregion

		public override void UpdateOverrides(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest update) {
			expanded.fTWE(update, null);
			base.UpdateOverrides(update);
		}

		/// <summary>
		/// Recalculates the size of the node; the root takes the size of its child nodes.
		/// </summary>
		public void UpdateUnionRectangle() {
			G0hG(Size, true, true);
		}


		protected override IEnumerable<nxqb.IPointQuad> EnclosingRectsInternal(bool shadow, bool border, bool footnote, bool hidden, bool @fixed)
		{
			foreach (var elt in base.EnclosingRectsInternal(shadow, border, footnote, hidden, @fixed))
				yield return elt;
			// A collapsed node still renders its own row; only its children's elements are left
			// out.
			if (IsExpanded)
			{
				foreach (var node in childNodes.SelectMany(node => node.GetEnclosingRects(shadow, border, footnote, hidden, @fixed)))
					yield return node;
			}
		}
		
		public DRect ChildNodesBoundingRectangle {
			get {
				if (childNodes.Count != 0) {
					// The flags request hidden and fixed elements, so collapsed subtrees still
					// count toward the measured height.
					return exQj.dxQC.em6p(childNodes.SelectMany(node => node.GetEnclosingRects(false, false, false, true, true)));
				}
				return DRect.rWyH;
			}
		}


		public override YJv.oJ2 GetNextParentForSelection {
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
				u0hF(true, true);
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
			// the Size override, so it is never laid out here.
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
			return ExpandImageBox.w0h9();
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
		public void SetPlusImage(BmV.ImageAsset image) {
			if (ExpandImageBox.Image != image)
				ExpandImageBox.Image = image;
		}

		/// <summary>
		/// The image used for minus icon; the expand box shows it while the node is expanded.
		/// </summary>
		public void SetMinusImage(BmV.ImageAsset image) {
			if (IsExpanded && ExpandImageBox.Image != image)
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

		public override Y2a.I2u AttributedString {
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
		
		public static IEnumerable<YJv.oJ2> GetSiblings( IEnumerable<YJv.oJ2> tns) {
			var set = new HashSet<YJv.oJ2>();
			foreach (TreeNodeObject tn in tns) {
				// Adds each node's whole sibling list as items; with nodes sharing a parent, the
				// set removes the duplicates.
				set.UnionWith(tn.ParentNode.ChildNodes);
			}
			return set;
		}
		
		public static IEnumerable<YJv.oJ2> GetParentDescendants( IEnumerable<YJv.oJ2> tns) {
			var set = new HashSet<YJv.oJ2>();
			foreach (TreeNodeObject tn in tns) {
				set.UnionWith(tn.ParentNode.Descendants);
			}
			return set;
		}

		
		public void RemoveChildNode(int nodeToRemove) {
			var children = childNodes[nodeToRemove];
			var args = Enumerable.Repeat(children, 1);
			RemoveChildNodes(args);
		}

		public void RemoveChildNodes(IEnumerable<YJv.oJ2> childNodesToRemove)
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
			RootNode.k0hw(false, null);

		}
		
		public TreeNodeObject AddChildNode() {
			return AddChildNode(childNodes.Count);
		}
		
		public TreeNodeObject AddChildNode(int index) {
			// Every node created here shares the root of this node, so root-level settings are
			// read from a single place.
			var child = new TreeNodeObject(Vmsi(), RootNode, this);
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
				var hasSeveralStyles = text != null && text.cCYH().Count() > 1;
				if (hasSeveralStyles)
					AttributedString = AttributedString.Pv4K(false);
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
		public override string GetCsv() {
			do {
				if (!IsTreeRoot) {
					return VectorShape.Text + ",";
				}
				// Joins the child nodes' texts, each ending in a comma. If the result contains a
				// comma or a newline, the whole export is returned as an empty string.
				var c = string.Concat(GetParentDescendants(ChildNodes).Select(node => node.GetCsv()));
				if (c.IndexOfAny(new Char[] { ',', '\n' }) >= 0)
					return "";
				return c;
			} while (false);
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
							child.D0ht(new DRect[] { child.BoundingRect });
						}
					}
				} else {
					RootNode.ForceVisible = value;
				}
			}
		}
		

	}
}
#pragma warning restore 1591
