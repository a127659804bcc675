/*
 * Drives part of a property grid for the selected diagram widgets. A static handler enables menu
 * items from how many selected shapes pass a filter, and a private method loads a screenshot's
 * preview map into an embedded editor. Nested controls write edits back to the selection: a
 * two-entry combo box, an icon row with an apply button, and an image picker row. Each nested
 * control keeps the owning XgcC and a path collection. It passes that path to SelectionFilter to
 * choose which of the owner's Widgets it reads and changes, then hands changes to owner methods
 * such as kgVi, XgVG, vgV9, fgIw or GgId.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using AIVB;
using eI6b;
using eIpl;
using eVaz;
using JVaR;
using lLQ0;
using LVaf;

namespace YgcR
{
	public partial class XgcC : WUWq.GridDefinition, RAki.OAkb, iVn9.sVns
	{
		/// <summary>
		/// Sets the enabled state of five items of the sender's menu from the given widgets. The
		/// sender must be a qsM.MsA, or the cast throws.
		/// </summary>
		public static void rgyO(object sender, IEnumerable<FI6j> widgets)
		{
			bool anyMatch = false;
			bool multipleMatch = false;
			List<VectorShape> shapes = mVap.lVD1<VectorShape>(mVap.qVk1<VectorShape>(widgets));
			// Every item set below needs hasShapes, so a selection whose shapes span more than one
			// diagram disables all five.
			bool hasShapes = !DiagramObjectExtensions.SpansMultipleDiagrams(shapes);
			// The loop stops at the second shape that passes the filter. So anyMatch means at
			// least one match and multipleMatch at least two, without counting the rest. Example:
			// with three passing shapes, the first sets anyMatch, the second sets multipleMatch
			// and breaks.
			foreach (VectorShape shape in mVap.CVkx<VectorShape>(shapes, new gVah<VectorShape, bool>(mt.ebf.egf)))
			{
				if (anyMatch)
				{
					multipleMatch = true;
					break;
				}
				anyMatch = true;
			}
			qsM.MsA owner = (qsM.MsA)sender;
			HMfC.RMfD firstItem = owner.qLnu().tMK6();
			HMfC.RMfD secondItem = owner.qLnu().XMKD();
			HMfC.RMfD thirdItem = owner.qLnu().FMlx();
			// The first three items need at least two filtered shapes, the item set below needs
			// more than one shape of any kind, and the last needs one filtered shape.
			bool enabled = multipleMatch & hasShapes;
			thirdItem.oMvq(enabled);
			secondItem.oMvq(enabled);
			firstItem.oMvq(enabled);
			owner.qLnu().IMK4().oMvq(mVap.Count<VectorShape>(shapes) > 1 & hasShapes);
			owner.qLnu().XMKa().oMvq(anyMatch & hasShapes);
		}

		/// <summary>
		/// Takes the key of the first lg1A entry matching the predicate as the preview editor and
		/// shows the selected screenshot's preview map in it.
		/// </summary>
		private void UgyA()
		{
			KeyValuePair<XOFN.YOFg, Quaratia.Platform.Controls.WidgetSpecificProps> entry =
				mVap.First<KeyValuePair<XOFN.YOFg, Quaratia.Platform.Controls.WidgetSpecificProps>>(lg1A,
					new gVah<KeyValuePair<XOFN.YOFg, Quaratia.Platform.Controls.WidgetSpecificProps>, bool>(mt.ebf.egg));
			Dg9N.Dg9g previewEditor = (Dg9N.Dg9g)entry.Key;
			XOFN.YOFg header = mVap.First<XOFN.YOFg>(previewEditor.vO9I().mOsB());
			Screenshot screenshot = mVap.WV7Y<Screenshot>(DiagramObjectExtensions.SelectionFilter<Screenshot>(Widgets, new string[] { ELQe.ULf1(15278) }));
			// Without a screenshot or its preview map, the editor's document is cleared and its
			// visibility is left as it was.
			if (screenshot == null || screenshot.PreviewMap == null)
			{
				previewEditor.Document = null;
				return;
			}
			using (iygO.AygU.LygH(screenshot.Diagram))
			{
				// Without a referred package the header still shows, but nO94 gets false and the
				// editor is hidden, though its Document is still assigned.
				bool hasPackage = screenshot.ReferredPackageInfo != null;
				header.Visible = true;
				header.nO94(hasPackage);
				previewEditor.Visible = hasPackage;
				previewEditor.Document = screenshot.PreviewMap;
				// RootNode is reset before Yg9D runs, so no root from an earlier document stays in
				// place.
				previewEditor.RootNode = null;
				if (hasPackage)
				{
					previewEditor.Yg9D(screenshot.Diagram);
				}
				// Only the first OnLoad case, if any, is handed to HgHL.
				IEnumerable<IxCase> loadCases = screenshot.PreviewMap.RyVN(Quaratia.Constants.IxEventType.OnLoad);
				if (mVap.yV7Q<IxCase>(loadCases))
				{
					previewEditor.HgHL(mVap.First<IxCase>(loadCases));
				}
			}
		}

		/// <summary>
		/// The argument must be a VectorShape. It returns Guid.Empty when the shape has no
		/// referenced page or folder.
		/// </summary>
		private static Guid ugyM(object widget)
		{
			VectorShape shape = (VectorShape)widget;
			if (shape.HasReferencePageOrFolder)
			{
				return shape.ReferencePageOrFolderId;
			}
			return Guid.Empty;
		}

		/// <summary>
		/// The argument must be a Screenshot, whose ReferredPackageId is returned unchanged.
		/// </summary>
		public static Guid egyq(object widget)
		{
			return ((Screenshot)widget).ReferredPackageId;
		}

		public void QLS6()
		{
			UpdateEditors(false);
		}

		/// <summary>
		/// Detaches this grid from the current DiagramEditor through ucAO before base disposal,
		/// skipping that when no editor is set.
		/// </summary>
		public override void Dispose()
		{
			Lc1K.Mc1u diagramEditor = DiagramEditor;
			if (diagramEditor != null)
			{
				diagramEditor.ucAO(this);
			}
			base.Dispose();
		}

		private void IgyF(bool value)
		{
			Ag1L = value;
		}

		/// <summary>
		/// Combo box whose selected index stands for HideHintOnFocus: index 1 means true, index 0
		/// false. It starts on the first entry and listens for the owner's widget changes through
		/// YgyW.
		/// </summary>
		public class IV1o : Quaratia.Components.ComboBox
		{
			private readonly XgcC editor;

			private readonly ICollection<string> path;

			public IV1o(XgcC editor, ICollection<string> path)
			{
				this.editor = editor;
				this.path = path;
				DOr8(Quaratia.Platform.ControlSize.Regular);
				IsEditable = false;
				OpenOnClick = true;
				AutoSizeDropDownWidth = true;
				List<string> items = new List<string>();
				items.Add(sIVi.UIVh(ELQe.ULf1(208808)));
				items.Add(sIVi.UIVh(ELQe.ULf1(90732)));
				PONF(items);
				sOrk(sIVi.UIVh(ELQe.ULf1(208808)));
				nON7(new EventHandler<B148.r144>(OnSelectionChanged));
				this.editor.YgyW(new EventHandler(OnWidgetsChanged));
			}

			/// <summary>
			/// Does nothing when Widgets is null or no widget matches the path. Otherwise it
			/// selects entry 1 when sgVM, given false as default and the getter, returns true.
			/// </summary>
			private void OnWidgetsChanged(object sender, EventArgs e)
			{
				if (editor.Widgets == null)
				{
					return;
				}
				List<FI6j> widgets = mVap.lVD1<FI6j>(DiagramObjectExtensions.SelectionFilter(editor.Widgets, path));
				if (!mVap.yV7Q<FI6j>(widgets))
				{
					return;
				}
				if (XgcC.sgVM<bool, FI6j>(false, widgets, new gVah<FI6j, bool>(GetHideHintOnFocus)))
				{
					MOrh(1);
				}
				else
				{
					MOrh(0);
				}
			}

			private void OnSelectionChanged(object sender, B148.r144 e)
			{
				// Writes whether entry 1 is selected to the filtered widgets through kgVi, handing
				// over both getter and setter.
				editor.kgVi<bool, FI6j>(DiagramObjectExtensions.SelectionFilter(editor.Widgets, path), cOrm() == 1, new gVah<FI6j, bool>(GetHideHintOnFocus), new kVa7<FI6j, bool>(SetHideHintOnFocus), true);
			}

			private void SetHideHintOnFocus(FI6j widget, bool value)
			{
				// Widgets that are not PlainTextObject are left untouched.
				PlainTextObject plainText = widget as PlainTextObject;
				if (plainText != null)
				{
					plainText.HideHintOnFocus = value;
				}
			}

			private bool GetHideHintOnFocus(FI6j widget)
			{
				// Any widget other than a PlainTextObject reads as false.
				PlainTextObject plainText = widget as PlainTextObject;
				if (plainText != null)
				{
					return plainText.HideHintOnFocus;
				}
				return false;
			}
		}

		/// <summary>
		/// Base row for the controls below, holding the owner and the path they filter by.
		/// </summary>
		public class TV1W : hOM0.wOMe
		{
			private readonly XgcC editor;

			private readonly ICollection<string> path;

			internal XgcC Editor
			{
				get
				{
					return editor;
				}
			}

			internal ICollection<string> Path
			{
				get
				{
					return path;
				}
			}

			public TV1W(XgcC editor, ICollection<string> path)
				: base(true, 0d, true, (IEnumerable<XOFN.YOFg>)null)
			{
				this.editor = editor;
				this.path = path;
			}
		}

		/// <summary>
		/// Horizontal row: a label, a 16 by 16 icon, then a 300 wide column with an apply button.
		/// </summary>
		public class LV1l : XgcC.TV1W
		{
			private readonly BUaS.PUaZ iconControl;

			private readonly oOIL.zOIq applyButton;

			internal BUaS.PUaZ IconControl
			{
				get
				{
					return iconControl;
				}
			}

			private oOIL.zOIq ApplyButton
			{
				get
				{
					return applyButton;
				}
			}

			public LV1l(XgcC editor, ICollection<string> path)
				: base(editor, path)
			{
				Vertical = false;
				IOM4(11d);
				BUaS.PUaZ icon = new BUaS.PUaZ();
				icon.MUkO(new global::Geometry.Size2D(16d, 16d));
				icon.dUaa(true);
				iconControl = icon;
				vUEa.oUEl column = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
				column.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Center;
				column.RO9Q(300d);
				hOM0.wOMe row = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
				row.Vertical = false;
				row.IOM4(5d);
				oOIL.zOIq button = new oOIL.zOIq();
				button.UO9S(true);
				button.Text = sIVi.UIVh(ELQe.ULf1(83036));
				button.nOIp(Quaratia.Platform.ControlSize.Regular);
				applyButton = button;
				ApplyButton.GOLJ(new EventHandler<b14t.c14w>(OnApplyClick));
				row.WOFX(new XOFN.YOFg[] { ApplyButton });
				column.vOFS(row, true);
				WOFX(new XOFN.YOFg[]
				{
					new nUd5.yUdP(sIVi.UIVh(ELQe.ULf1(40274)), XgcC.gg11, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true),
					IconControl,
					column
				});
			}

			private void OnApplyClick(object sender, EventArgs e)
			{
				// Hands the DiagramEditor and the selected TreeNodeObject widgets under Path to
				// GgId.
				XgcC.GgId(Editor.DiagramEditor, DiagramObjectExtensions.SelectionFilter<TreeNodeObject>(Editor.Widgets, Path));
			}
		}

		/// <summary>
		/// Image row with a picker button. The kind chosen at construction decides what
		/// OnImageChanged writes, and expand decides which tree node root image slot it replaces.
		/// </summary>
		public class JV1P : XgcC.TV1W
		{
			private readonly bool expand;

			private readonly Quaratia.Platform.Controls.WidgetSpecificProps wVUc;

			private readonly BUaS.PUaZ imageControl;

			private bool Expand
			{
				get
				{
					return expand;
				}
			}

			private Quaratia.Platform.Controls.WidgetSpecificProps Kind
			{
				get
				{
					return wVUc;
				}
			}

			internal BUaS.PUaZ ImageControl
			{
				get
				{
					return imageControl;
				}
			}

			public JV1P(XgcC editor, ICollection<string> path, Quaratia.Platform.Controls.WidgetSpecificProps controlType,
			            global::Geometry.Size2D size, bool expand = false)
				: base(editor, path)
			{
				this.expand = expand;
				wVUc = controlType;
				Vertical = false;
				IOM4(5d);
				FUkl.dUkK picker = new FUkl.dUkK(false);
				imageControl = picker.PUk7;
				ImageControl.MUkO(size);
				vUEa.oUEl column = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
				column.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Far;
				column.RO9Q(300d);
				ImageControl.iUkB(new EventHandler(OnImageChanged));
				hOM0.wOMe row = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
				row.Vertical = false;
				row.IOM4(5d);
				picker.xUkD.TOIt(Quaratia.Platform.ControlContext.ImageControl);
				picker.xUkD.GOLJ(new EventHandler<b14t.c14w>(OnImportClick));
				picker.PUk7.sUkG(new EventHandler(OnClearClick));
				row.vOFS(picker.xUkD, true);
				column.vOFS(row, true);
				WOFX(new XOFN.YOFg[] { ImageControl, column });
			}

			private void OnImageChanged(object sender, EventArgs e)
			{
				Quaratia.Platform.Controls.WidgetSpecificProps kind = Kind;
				if (kind == Quaratia.Platform.Controls.WidgetSpecificProps.ImportImage)
				{
					// Writes nothing while kgyd returns false.
					if (!Editor.kgyd())
					{
						return;
					}
					SOWk.CacheableImageSource imageRef = ImageControl.jUks();
					// The path decides the target type: image boxes for one key, vector shapes for
					// another. When the path holds neither key, nothing is written.
					if (Path.Contains(ELQe.ULf1(16894)))
					{
						List<ImageBox> imageBoxes = mVap.lVD1<ImageBox>(DiagramObjectExtensions.SelectionFilter<ImageBox>(Editor.Widgets, Path));
						// When every selected box already holds this image, no edit is sent to
						// XgVG.
						if (mVap.All<ImageBox>(imageBoxes, new gVah<ImageBox, bool>(box => box.Image == imageRef)))
						{
							return;
						}
						Editor.XgVG(global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.SetImage<ImageBox>(imageBoxes, imageRef, Editor.DiagramEditor), true);
					}
					else if (Path.Contains(ELQe.ULf1(16710)))
					{
						List<VectorShape> shapes = mVap.lVD1<VectorShape>(DiagramObjectExtensions.SelectionFilter<VectorShape>(Editor.Widgets, Path));
						// Same check for shapes: no edit is made when all already show the image.
						if (mVap.All<VectorShape>(shapes, new gVah<VectorShape, bool>(shape => shape.Image == imageRef)))
						{
							return;
						}
						Editor.XgVG(global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.SetImage<VectorShape>(shapes, imageRef, Editor.DiagramEditor), true);
					}
				}
				else if (kind == Quaratia.Platform.Controls.WidgetSpecificProps.FramePreview)
				{
					Editor.vgV9<SOWk.CacheableImageSource>(new kVa7<ICollection<string>, SOWk.CacheableImageSource>(Ocmk.Hcma.Qch4), Path, ImageControl.jUks());
				}
				else if (kind == Quaratia.Platform.Controls.WidgetSpecificProps.ExpandCollapse)
				{
					if (Expand)
					{
						// Expanded edits keep RootPlusImage and put the new image in the last
						// slot. Collapsed edits put it in the slot before and keep RootMinusImage.
						Editor.fgIw(Path, new gVah<TreeNodeObject, R1w1.D1wy>(CreateExpandedImageEdit));
					}
					else
					{
						Editor.fgIw(Path, new gVah<TreeNodeObject, R1w1.D1wy>(CreateCollapsedImageEdit));
					}
				}
			}

			private void OnImportClick(object sender, EventArgs e)
			{
				// A pick with no value leaves the current image as it is.
				SOWk.CacheableImageSource? image = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.PickImage(true);
				if (!image.HasValue)
				{
					return;
				}
				ImageControl.aUk9(image.Value);
			}

			private void OnClearClick(object sender, EventArgs e)
			{
				// Clearing sets the Empty image source.
				ImageControl.aUk9(SOWk.CacheableImageSource.Empty);
			}

			private R1w1.D1wy CreateExpandedImageEdit(TreeNodeObject treeNode)
			{
				return RootTreeNodeEdit.GetEdit(treeNode, true, treeNode.RootShowIcon, treeNode.RootPlusImage, ImageControl.jUks());
			}

			private R1w1.D1wy CreateCollapsedImageEdit(TreeNodeObject treeNode)
			{
				return RootTreeNodeEdit.GetEdit(treeNode, true, treeNode.RootShowIcon, ImageControl.jUks(), treeNode.RootMinusImage);
			}
		}

		public partial class OVUI : XgcC.JV1P
		{
			/// <summary>
			/// Exposed read-only as RootNode.
			/// </summary>
			private readonly ANVB.ImageRepeatOptions GVUq;

			internal ANVB.ImageRepeatOptions RootNode
			{
				get
				{
					return GVUq;
				}
			}
		}
	}
}
