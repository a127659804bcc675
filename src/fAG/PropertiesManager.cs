/*
 * Builds the property-panel controls that edit widget-specific settings of the selected widgets:
 * list options, shape reference pages, the shape picker image and the Ix style editor. Each Create
 * method registers a control in sj8k with the ids of the shapes it edits and in gj8A with the
 * WidgetSpecificProps value it handles. Event handlers read those ids back from sj8k to find the
 * widgets again through OfTypeNames. Handlers that open a dialog save the host scroll position
 * before it and restore it afterwards. Shape icons are cached in Qj8y by shape key and their
 * 32-pixel versions in lj8J by key string, which GetHiDpiImage serves.
 */
namespace fAG {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Quaratia.DocumentModel.Objects;
	using Quaratia.Platform;
	using Quaratia.Platform.Controls;
	using Quaratia.Platform.RichTextServices;

	public partial class PropertiesManager : GridDefinitions.GridDefinition, RrbM.drbs, No7.co5 {
		#region ItemGroup
		private void HandleEditListItems (object sender, EventArgs e) {
			Client.KF3R().YcaO().Info.Value = true;
		}

		private void HandleListItemsChange (object sender, EventArgs e) {
			tj85.VYLW (Client.KF3R().vcal().echZ());
		}

		private void HandleDefaultSelectionChange (object sender, EventArgs e) {
			Client.KF3R().vcal().Info.Value = true;
		}

		/// <summary>
		/// Lays a link-style button and an empty label side by side. The stack itself, not the
		/// button, is registered in sj8k, so HandleListItemsButtonClick must reach this stack from
		/// the button through xYQN to find the ids.
		/// </summary>
		private Qw3.kwG CreateListItemEditCombiner (ICollection<string> shapeIds, string caption) {
			var horizontalStack = new cwp.AwM (true, 0d, true, (IEnumerable<Qw3.kwG>)null);
			horizontalStack.Vertical = false;
			horizontalStack.NYxC (11d);

			var editButton = new sWC.MWO (caption, ControlSize.Regular, false, true, ControlContext.Panel);
			editButton.Link = true;
			editButton.bYLx (true);
			editButton.Font = gj84;
			horizontalStack.lYUx (editButton, true);

			sj8k[horizontalStack] = shapeIds;
			gj8A[horizontalStack] = WidgetSpecificProps.ListItems;

			var itemLabel = new eCr.MCy ("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			itemLabel.Font = gj84;
			horizontalStack.lYUx (itemLabel, true);

			editButton.eYmH (new EventHandler<P57.H55> (HandleListItemsButtonClick));
			return horizontalStack;
		}

		private void HandleListItemsButtonClick (object sender, EventArgs e) {
			// Widgets is read before the dialog opens, and that same collection is handed to TGvF
			// after the dialog returns.
			var widgets = Widgets;
			var scrollPosition = Host.yFxh ();
			new rvi.zvX (CRj.LogicExtensions.OfTypeNames<ListObject> (Widgets, sj8k[((sWC.MWO)sender).xYQN ()]), DiagramEditor).J7Nn ();
			DiagramEditor.TGvF (widgets, false, true);
			Host.XFxe (scrollPosition);
		}

		/// <summary>
		/// One Fit row with a Fit column and a Star column: the button goes in the first cell and
		/// the label fills the rest. Here the label is the sj8k key, unlike the list-item combiner,
		/// which keys the whole stack.
		/// </summary>
		private Qw3.kwG CreateReferencePageCombiner (ICollection<string> shapeIds, string caption) {
			var combineKind = new GridDefinitions.GridDefinition ();
			combineKind.qYrN (new GridSizing.GridSize[] {GridSizing.GridSize.Fit});
			combineKind.CYrC (new GridSizing.GridSize[] {GridSizing.GridSize.Fit, GridSizing.GridSize.Star});
			combineKind.eYjO (5d);
			var horizontalStack = combineKind;

			var itemLabel = new eCr.MCy ("", gj84, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			var editButton = new sWC.MWO (caption, ControlSize.Regular, true, true, ControlContext.Panel);

			sj8k[itemLabel] = shapeIds;
			gj8A[itemLabel] = WidgetSpecificProps.ShapeReferencePage;
			editButton.eYmH (new EventHandler<P57.H55> (HandleSelectReferencePage));

			horizontalStack.LYU6 (new Qw3.kwG[] {editButton, itemLabel});
			return horizontalStack;
		}

		private void HandleSelectReferencePage (object sender, EventArgs e) {
			// Child index 1 is the label because LYU6 received the button first and the label
			// second.
			var itemLabel = ((sWC.MWO)sender).xYQN ().YYUQ (1);
			var shapes = CRj.LogicExtensions.OfTypeNames<VectorShape> (Widgets, sj8k[itemLabel]);
			var scrollPosition = Host.yFxh ();
			SelectVectorShapeReferencePage (DiagramEditor, shapes);
			Host.XFxe (scrollPosition);
		}
		#endregion

		#region list option editor

		/// <summary>
		/// Shows the option texts only when every selected list has the same texts in the same
		/// order. For example, two lists that both hold [A, B] show "A, B". Lists holding [A] and
		/// [A, B] differ in count, and [A, B] against [A, C] differ in text, so both of those pairs
		/// clear the label.
		/// </summary>
		private void UpdateListItemsCaption (eCr.MCy itemLabel, ICollection<string> shapeIds) {
			var listObjects = CRj.LogicExtensions.OfTypeNames<ListObject> (Widgets, shapeIds).ToList ();
			// No list among the ids means nothing to show, and returning here also keeps
			// designValue from staying null at the final line.
			if (!listObjects.Any ()) {
				itemLabel.Text = "";
				return;
			}
			var first = true;
			List<string> designValue = null;
			foreach (var listObject in listObjects) {
				if (first) {
					// The first list's texts become the reference that every later list is
					// compared with, item by item.
					designValue = listObject.Options.Select (o => o.lmmb ()).ToList ();
					first = false;
				}
				else {
					if (listObject.Options.Count != designValue.Count) {
						itemLabel.Text = "";
						return;
					}
					for (var i = 0; i < designValue.Count; i++) {
						if (designValue[i] != listObject.Options[i].lmmb ()) {
							itemLabel.Text = "";
							return;
						}
					}
				}
			}
			// A shared but empty option list gets the i2JE text instead of an empty join.
			// Otherwise the texts are joined with ", ", with no separator before the first one, so
			// [Red, Green, Blue] gives "Red, Green, Blue".
			itemLabel.Text = !designValue.Any () ? DfF.nf1.i2JE ("") : designValue.Aggregate ("", (joined, text) => joined.Length == 0 ? text : joined + ", " + text);
		}
		#endregion

		#region shapes
		private Qw3.kwG CreateVectorShapeCombiner (ICollection<string> shapeIds) {
			var shapeCombiner = new Uax (this, shapeIds);
			sj8k[shapeCombiner] = shapeIds;
			gj8A[shapeCombiner] = WidgetSpecificProps.SelectShape;
			return shapeCombiner;
		}

		private void UpdateVectorShapeImage (sWC.MWO shapeButton, ICollection<string> shapeIds) {
			var shapes = CRj.LogicExtensions.OfTypeNames<VectorShape> (Widgets, shapeIds);
			// The key comes from ajNK over the shapes' Shape values, with 0 as the fallback
			// argument, and it indexes both the icon cache and DrawShape.
			int key = ajNK<int, VectorShape> (0, shapes, shape => (int)shape.Shape);

			bool isVector = key == 300;
			// When the key is 300 and Widgets holds exactly one item, the icon is painted from
			// that widget's own control points instead of from the shape kind.
			bool combineOfOne = Widgets.Count () == 1 & isVector;

			var shapeImage = Qj8y[key];
			// A null from Qj8y means no cached icon for this key. The single-widget case is
			// redrawn on every call because its picture depends on that widget's geometry.
			if (shapeImage == null | combineOfOne) {
				// The 16-pixel bitmap becomes the button image. DrawShape gets the full 16x16 box,
				// while the single-widget painting uses 15x15.
				using (var bitmap = B7o.O78.oqyr ().dFWL (new xrnm.wrnp (16d, 16d), LineHeightOptions.Browser, out lrbk.FrbA graphics, false, true)) {
					if (!combineOfOne) {
						DrawShape (graphics, key, new DrxM.prxs (0d, 0d, 16d, 16d));
					} else {
						PaintVectorShapeMagic (graphics, Widgets.First () as VectorShape, new DrxM.prxs (0d, 0d, 15d, 15d));
					}

					graphics.Dispose ();
					shapeImage = U75.t7F.Hq9J (bitmap);

					if (!combineOfOne) {
						// Only icons drawn from the shape kind are cached, since those look the
						// same for every widget with that key.
						Qj8y[key] = shapeImage;
					}
					shapeImage.Source = this;
					// The key string set as Name is also the lj8J key for the 32-pixel copy, so
					// GetHiDpiImage can find it by the image's name.
					shapeImage.Name = key.ToString ();
				}

				using (var hiResBitmap = B7o.O78.oqyr ().dFWL (new xrnm.wrnp (32d, 32d), LineHeightOptions.Browser, out lrbk.FrbA hiResGraphics, false, true)) {
					if (!combineOfOne) {
						// The 32-pixel pass uses a 32x30 box in both branches, so its proportions
						// differ from the 16x16 icon.
						DrawShape (hiResGraphics, key, new DrxM.prxs (0d, 0d, 32d, 30d));
					} else {
						PaintVectorShapeMagic (hiResGraphics, Widgets.First () as VectorShape, new DrxM.prxs (0d, 0d, 32d, 30d));
					}

					hiResGraphics.Dispose ();
					if (!combineOfOne) {
						lj8J[shapeImage.Name] = U75.t7F.Hq9J (hiResBitmap);
					}
				}
			}
			shapeButton.Image = shapeImage;
			shapeButton.WYUT (false, false);
		}

		/// <summary>
		/// Does nothing for a null shape, which happens when the caller's as-cast does not yield a
		/// VectorShape. The paths are materialised once so both passes reuse them. All fills are
		/// drawn before any outline, so outlines stay on top where paths overlap.
		/// </summary>
		public static void PaintVectorShapeMagic (object graphics, object shape, DrxM.prxs bounds) {
			if (shape == null) {
				return;
			}
			var fillBrush = new FrKM.ErKs (XrKJ.WrKo.WnfR ());

			var paths = ((VectorShape)shape).MultipleControlPoints (0d)
				.Select (points => CompoundPath.ToCustomPathPositions (points, bounds))
				.ToList ();

			foreach (var path in paths)
				((lrbk.FrbA)graphics).kFQ9 (fillBrush, path);

			foreach (var path in paths)
				((lrbk.FrbA)graphics).yF5q (hOX.TOf.Uqam ().CanvasEmphasisColor.cnQc (1d), path);
		}

		/// <summary>
		/// Lookup by name through this interface indexer throws NotSupportedException; callers get
		/// images through GetHiDpiImage instead.
		/// </summary>
		BrbP.Jrb4 RrbM.drbs.this[string imageName] { get { throw new NotSupportedException (); } }

		/// <summary>
		/// Returns the 32-pixel image stored under imageName whatever dpiMagnificationFactor is
		/// passed.
		/// </summary>
		public BrbP.Jrb4 GetHiDpiImage (string imageName, int dpiMagnificationFactor = 2) {
			return lj8J[imageName];
		}

		/// <summary>
		/// Heading and paragraph kinds draw their label text and return before any renderer is
		/// built. Other kinds are rendered as outlines, some in adjusted bounds.
		/// </summary>
		private void DrawShape (lrbk.FrbA graphics, int shapeKey, DrxM.prxs bounds) {
			var shape = (Quaratia.Platform.Shape)shapeKey;
			string label = l50.i5Q.Kq3m[shape];

			switch (shape) {
				case Quaratia.Platform.Shape.H1:
				case Quaratia.Platform.Shape.H2:
				case Quaratia.Platform.Shape.H3:
				case Quaratia.Platform.Shape.H4:
				case Quaratia.Platform.Shape.H5:
				case Quaratia.Platform.Shape.H6:
				case Quaratia.Platform.Shape.Paragraph:
					graphics.FFQe (label, hOX.TOf.Current.uqHr (), hOX.TOf.Uqam ().PrimaryTextColor.mnQn (), bounds);
					return;
				case Quaratia.Platform.Shape.TabLeft:
				case Quaratia.Platform.Shape.TabRight:
				case Quaratia.Platform.Shape.TabBottomLeft:
				case Quaratia.Platform.Shape.TabBottomRight:
				case Quaratia.Platform.Shape.ArrowButtonLeft:
				case Quaratia.Platform.Shape.ArrowButtonRight:
				case Quaratia.Platform.Shape.ArrowLeft:
				case Quaratia.Platform.Shape.ArrowRight:
				case Quaratia.Platform.Shape.ArrowDouble:
				case Quaratia.Platform.Shape.Pie:
					// Subtracts (0, 4) from the bounds and adds (0, 2) to them, so a 16x16 box
					// becomes 16x12 and moves down 2 pixels.
					bounds = bounds - new xrnm.wrnp (0d, 4d) + new irxv.srxh (0d, 2d);
					break;
				case Quaratia.Platform.Shape.SquareBracket:
				case Quaratia.Platform.Shape.CurlyBracket:
					// Subtracts (6, 0) and adds (3, 0), so a 16x16 box becomes 10x16 and moves
					// right 3 pixels.
					bounds = bounds - new xrnm.wrnp (6d, 0d) + new irxv.srxh (3d, 0d);
					break;
			}

			var renderer = yrx9.wrxR.Gc2k (null, shape, bounds, 1d, BoxModel.BorderBox, null, 0d, false);
			renderer.PFWk ();
			renderer.zcgJ (new erxY.zrxi (graphics), hOX.TOf.Uqam ().CanvasEmphasisColor.cnQc (1d), Yl3.ImageAsset.Default, null, false);
		}

		/// <summary>
		/// Needs at least one shape, because the document is taken from the first one. The chosen
		/// page is applied through FjNw only when the dialog returns OK.
		/// </summary>
		public static void SelectVectorShapeReferencePage (object editor, IEnumerable<VectorShape> shapes) {
			var shapeList = shapes.ToList ();
			var currentPageId = ajNK<Guid, VectorShape> (Guid.Empty, shapeList, shape => shape.ReferencePageId);
			var pageSelector = new Gs8.psa ((CRD.DesignDocument)(object)shapeList[0].pFVH (), currentPageId, false);
			if (pageSelector.J7Nn () == AxDialogResult.OK) {
				FjNw (editor, new M1m.d1p (shapeList, pageSelector.bGFc (),
					shape => shape.ReferencePageId,
					(shape, pageId) => shape.ReferencePageId = pageId), true);
			}
		}

		public static void SelectScreenshotReferencePage (object editor, IEnumerable<Screenshot> screenshots) {
			var screenshotList = screenshots.ToList ();
			var currentPageId = ajNK<Guid, Screenshot> (Guid.Empty, screenshotList, screenshot => screenshot.ReferencePageId);
			var document = (CRD.DesignDocument)(object)screenshotList[0].pFVH ();
			var pageSelector = new Gs8.psa (document, currentPageId, true);
			if (pageSelector.J7Nn () != AxDialogResult.OK) {
				return;
			}

			var pageId = pageSelector.bGFc ();
			// UnOh returns page info used for the checks below. When it is null, the checks are
			// skipped and the page is applied directly.
			var info = document.UnOh (pageId);
			if (info != null) {
				var manager = (sQP.HQ4)editor;
				if (manager.Client != null) {
					using (manager.Client.MF3x ().Lgo1 (true)) {
						// Inside the Lgo1 scope, a tYz9 result that is not an E92.f9C aborts
						// without changing any screenshot.
						if (Kzq.xzu.tYz9 (manager.Client.HF3S (), pageId, Guid.Empty, null) as E92.f9C == null) {
							return;
						}
					}
				}

				// The first screenshot for which HasCircularReference holds blocks the change. Its
				// chain of page names is shown in a message placed 10 pixels right of that
				// screenshot's rectangle, mapped through the editor's HYUR.
				var badScreenShot = screenshotList.FirstOrDefault (screenshot => screenshot.HasCircularReference (info));
				if (badScreenShot != null) {
					string title = rfc.RfL.r2yM;
					string message = global::Quaratia.International.MessageText.BuildTrace (badScreenShot.CircularChainIds.Select (chainId => badScreenShot.GetChainPageName (chainId)).ToList (), true);
					var rect = badScreenShot.Rect;
					dC8.FCa.lqzn (title, message, ((Qw3.kwG)editor).HYUR (rect.lFWF () + new irxv.srxh (10d, 0d)), true);
					return;
				}
			}

			FjNw (editor, new b10.F1Q (screenshotList, pageId,
				screenshot => screenshot.ReferencePageId,
				(screenshot, id) => screenshot.ReferencePageId = id), true);
		}

		public static void SetScreenshotsSelected (object editor, IEnumerable<Screenshot> screenshots, bool selected) {
			// When every screenshot already has the requested value, nothing is passed to FjNw at
			// all.
			if (screenshots.All (screenshot => screenshot.Selected == selected)) {
				return;
			}
			FjNw (editor, new S1T.P1k<bool, Screenshot> (screenshots, selected,
				screenshot => screenshot.Selected,
				(screenshot, value) => screenshot.Selected = value), true);
		}

		/// <summary>
		/// A popup that is not an f5i.F5X is left alone and focus is not moved. Otherwise the popup
		/// is closed first and focus then goes to control, which must be a Qw3.kwG.
		/// </summary>
		public static void CloseAndFocus (object popup, object control) {
			var closable = popup as f5i.F5X;
			if (closable == null) {
				return;
			}
			closable.nq3w (true);
			((Qw3.kwG)control).Focus ();
		}

		/// <summary>
		/// Stacks a small hint label, the style editor and a padded host that shows
		/// styleEditor.ljbP() as its content. The style editor is registered under HasIxStyle.
		/// </summary>
		private Qw3.kwG CreateIxStyleCombiner (ICollection<string> shapeIds) {
			var verticalStack = new cwp.AwM (true, 0d, true, (IEnumerable<Qw3.kwG>)null);
			verticalStack.NYxC (0d);

			var styleEditor = new tAp.uAM ();
			styleEditor.Client = Client;
			styleEditor.PYL2 (new NrVy.prKz (0d, 0d, 0d, 0d));
			sj8k[styleEditor] = shapeIds;
			gj8A[styleEditor] = WidgetSpecificProps.HasIxStyle;

			var hintLabel = new eCr.MCy ("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			hintLabel.fqBU (ControlSize.Micro);
			// The hint text is fetched from resources by qESJ and then passed through i2JE.
			hintLabel.Text = DfF.nf1.i2JE (fraD.xraI.qESJ (86666));
			hintLabel.bYLx (true);
			hintLabel.VerticalAlignment = AxStringAlignment.Center;
			hintLabel.PYL2 (new NrVy.prKz (15d, 0d, 15d, 5d));

			var contentHost = new sO9.UIBase (LayoutAlignment.Stretch, LayoutAlignment.Top, default (NrVy.prKz));
			contentHost.PYL2 (new NrVy.prKz (15d, 0d, 15d, 0d));
			contentHost.Content = styleEditor.ljbP ();

			verticalStack.LYU6 (new Qw3.kwG[] {hintLabel, styleEditor, contentHost});
			return verticalStack;
		}
		#endregion
	}
}
