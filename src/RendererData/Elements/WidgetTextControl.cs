/*
 * Shows which document object a widget path points at: the target's icon and Text are drawn
 * centred, and an unlink button sits at the side. Picking a widget or clicking unlink does not
 * change the target here. Instead it raises TargetChanged with this control's Index and the new
 * path, which is null for unlink. SetWidgetPath is what actually re-binds the control: it moves
 * event subscriptions from the old target to the new one, then refreshes the button and the editor
 * selection. OnPaint reuses a measured text width and icon rectangle until Text changes or the
 * control is resized.
 */
using System;
using System.Collections.Generic;

namespace RendererData.Elements
{
	public class WidgetTextControl : oOIL.zOIq
	{
		/// <summary>
		/// Visible only while CO95(), HasTarget and YOs7() are all true.
		/// </summary>
		private readonly oOIL.zOIq unlinkButton;

		private VgRe.cgRn widgetPicker;

		private iygO.AygU widgetPath;

		private eI6b.FI6j targetWidget;

		private qsM.MsA context;

		private uyMC.ayMD page;

		private bool isHighlighted;

		private BAW8.BoundingBox padding;

		private double indent;

		/// <summary>
		/// Cleared only when Text really changes. cachedIconBounds is also cleared on resize.
		/// </summary>
		private double? cachedTextWidth;

		private lIy9.WeakEvent<ngRu.ggRS> targetChangedHandlers;

		/// <summary>
		/// Written by GetIconBounds and read by OnPaint right after, so it always matches the
		/// cached icon rectangle.
		/// </summary>
		private bool iconClamped;

		private global::Geometry.Rect? cachedIconBounds;

		public WidgetTextControl(qsM.MsA owner, uyMC.ayMD document)
		{
			dLvA.DLvO.MTTr();
			context = owner;
			page = document;
			// targetWidget is still null here, so the Text setter stores PlaceholderText whatever
			// is assigned.
			Text = PlaceholderText;
			widgetPicker = new VgRe.cgRn(owner, this, document);
			widgetPicker.xN6U(new EventHandler(OnWidgetPicked));
			oOIL.zOIq button = new oOIL.zOIq(pU1q.HU1M.unlink_widget, (global::Geometry.Size2D)new ValueTuple<double, double>(5d, 5d), false, false, (Func<uABq.BrushBase, uABq.BrushBase>)null);
			button.Visible = false;
			button.eO1n(lLQ0.ELQe.ULf1(115720));
			button.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117464));
			unlinkButton = button;
			unlinkButton.GOLJ(new EventHandler<b14t.c14w>(OnUnlinkClicked));
			vOFS(unlinkButton, true);
		}

		public event EventHandler<ngRu.ggRS> TargetChanged
		{
			add
			{
				// The handler list is created on the first subscription, so removing before any
				// add just returns.
				lIy9.WeakEvent<ngRu.ggRS> handlers = targetChangedHandlers;
				if (handlers == null)
				{
					handlers = new lIy9.WeakEvent<ngRu.ggRS>();
					targetChangedHandlers = handlers;
				}
				handlers.Add(value, true);
			}
			remove
			{
				lIy9.WeakEvent<ngRu.ggRS> handlers = targetChangedHandlers;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		public bool IsHighlighted
		{
			get
			{
				return isHighlighted;
			}
			set
			{
				isHighlighted = value;
				// OnPaint reads this to choose the DataGridFullHighlightColor fill over
				// BackgroundColor.
				COF6(false, false);
			}
		}

		public int Index
		{
			get
			{
				// Worked out on each call from the parent's vOFK, so raised events carry the
				// current position even after reordering.
				return vO9I().vOFK(this);
			}
		}

		public BAW8.BoundingBox Padding
		{
			get
			{
				return padding;
			}
			set
			{
				padding = value;
			}
		}

		public double Indent
		{
			get
			{
				return indent;
			}
			set
			{
				indent = value;
			}
		}

		public bool HasTarget
		{
			get
			{
				return targetWidget != null;
			}
		}

		private static string PlaceholderText
		{
			get
			{
				return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117514));
			}
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				string previousText = Text;
				// Any value becomes the placeholder unless a target is bound and the value is
				// non-empty. For example, "Box" with no target gives the placeholder, and so does
				// "" with a target.
				base.Text = HasTarget && !string.IsNullOrEmpty(value) ? value : PlaceholderText;
				if (Text != previousText)
				{
					// Unchanged text keeps the cached width and icon bounds.
					InvalidateTextLayout();
				}
			}
		}

		public override void Dispose()
		{
			// context and widgetPicker are nulled before SetWidgetPath(null). That call then only
			// unhooks the target, because the picker call is null-conditional and
			// UpdateEditorSelection returns early.
			context = null;
			widgetPicker.Client = null;
			page = null;
			widgetPicker.FgRW(null);
			widgetPicker = null;
			SetWidgetPath(null);
			base.Dispose();
		}

		public void SetWidgetPath(iygO.AygU path)
		{
			// Unhook the old target first, or it would keep firing these handlers after the path
			// changes.
			if (targetWidget != null)
			{
				targetWidget.uI23(new EventHandler(OnTargetPropertyChanged));
				Quaratia.DocumentModel.Objects.VectorShape oldShape = (object)targetWidget as Quaratia.DocumentModel.Objects.VectorShape;
				if (oldShape != null)
				{
					oldShape.ShapeChanged -= new EventHandler(OnTargetShapeChanged);
					oldShape.Resized -= new EventHandler(OnTargetResized);
				}
				Quaratia.DocumentModel.Objects.TextRectObject oldTextObject = (object)targetWidget as Quaratia.DocumentModel.Objects.TextRectObject;
				if (oldTextObject != null)
				{
					oldTextObject.UI21(new EventHandler<V15o.N15m<object>>(OnTargetTextChanged));
				}
			}
			// A null path, or one that does not resolve on page, leaves HasTarget false.
			targetWidget = path?.fygi(page);
			if (targetWidget != null)
			{
				targetWidget.LI2Y(new EventHandler(OnTargetPropertyChanged));
				Quaratia.DocumentModel.Objects.VectorShape newShape = (object)targetWidget as Quaratia.DocumentModel.Objects.VectorShape;
				if (newShape != null)
				{
					newShape.ShapeChanged += new EventHandler(OnTargetShapeChanged);
					newShape.Resized += new EventHandler(OnTargetResized);
				}
				Quaratia.DocumentModel.Objects.TextRectObject newTextObject = (object)targetWidget as Quaratia.DocumentModel.Objects.TextRectObject;
				if (newTextObject != null)
				{
					newTextObject.MI2y(new EventHandler<V15o.N15m<object>>(OnTargetTextChanged));
				}
			}
			widgetPath = path;
			widgetPicker?.mNRe(path);
			UpdateUnlinkButtonVisibility();
			if (YOs7())
			{
				UpdateEditorSelection();
			}
		}

		internal void RefreshTarget()
		{
			if (widgetPath == null)
			{
				return;
			}
			// Re-binds only when nothing is bound or the path no longer resolves. A target that
			// still resolves is kept as it is.
			if (!HasTarget || widgetPath.fygi(page) == null)
			{
				SetWidgetPath(widgetPath);
			}
		}

		protected override void cLWe(EventArgs e)
		{
			// Button visibility is updated before the base call, and the editor is synced only
			// when a target is bound.
			UpdateUnlinkButtonVisibility();
			base.cLWe(e);
			if (HasTarget)
			{
				UpdateEditorSelection();
			}
		}

		protected override void OnResize(m12L.X12q e)
		{
			base.OnResize(e);
			InvalidateIconBounds();
			LayoutUnlinkButton();
		}

		public override void OnPaint(f1JK.i1Ju e)
		{
			xAkU.PAk1 graphics = e.a1Jl();
			Quaratia.Platform.ControlState state = Quaratia.Platform.ControlState.Normal;
			if (YOs7() && OOyo())
			{
				state |= Quaratia.Platform.ControlState.MouseOver;
			}
			if (!CO95())
			{
				state |= Quaratia.Platform.ControlState.Disabled;
			}
			global::Geometry.Rect bounds = wO9U();
			AUV7.yUVk background = new AUV7.yUVk();
			background.CUIN(bounds.lA5l(0));
			background.State = state;
			uABq.BrushBase fill;
			if (IsHighlighted)
			{
				KABK.fABu highlightColor = gUig.yUir.zUBD().DataGridFullHighlightColor;
				fill = highlightColor.pABp();
			}
			else if (BackgroundColor != KABK.fABu.QAY8())
			{
				fill = pOHq();
			}
			else
			{
				fill = null;
			}
			background.kUII(fill);
			gUig.yUir.IUB9(graphics, background);
			EAnD.cAn7 format = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
			format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
			format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
			format.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
			global::Geometry.Rect textBounds = bounds - Padding;
			bool disabled = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(state);
			bool hovered = global::Quaratia.Platform.PlatformEnumExtensions.O1P6(state) && !disabled;
			if (HasTarget)
			{
				// The icon is drawn at GetIconBounds. If that had to be clamped, the text is moved
				// to start after it.
				Grlw.srlE.grlm(targetWidget, graphics, GetIconBounds(graphics, textBounds), targetWidget.TypeName);
				if (iconClamped)
				{
					format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
					// 23 is the 18-wide icon plus a 5 gap. For example, X=4 and Width=100 become
					// X=27 and Width=77; while hovered, a 16-wide button takes the width down to
					// 56.
					textBounds.X = textBounds.X + 23d;
					textBounds.Width = textBounds.Width - 23d;
					if (hovered)
					{
						textBounds.Width = textBounds.Width - (unlinkButton.Width + 5d);
					}
				}
			}
			// Padding plus the icon offset can leave no room; in that case the text is not drawn
			// at all.
			if (textBounds.Width > 0d)
			{
				KABK.fABu textColor;
				if (disabled)
				{
					textColor = gUig.yUir.zUBD().DisabledTextColor;
				}
				else if (hovered)
				{
					textColor = gUig.yUir.zUBD().LinkMouseoverColor;
				}
				else
				{
					textColor = gUig.yUir.zUBD().TL83();
				}
				// Without a target, the placeholder is drawn in Font.iAoC() instead of Font.
				graphics.PFgp(Text, HasTarget ? Font : Font.iAoC(), textColor.pABp(), textBounds, format);
			}
			global::Prototype.Library.Core.ControlExtensions.Paint(mOsB(), e.a1Jl(), e.Q1Jk());
		}

		private void OnUnlinkClicked(object sender, b14t.c14w e)
		{
			// Does not clear the target itself; listeners receive a null path.
			RaiseTargetChanged(null);
		}

		private void OnTargetShapeChanged(object sender, EventArgs e)
		{
			// COF6 runs only when widgetPicker.KNR0() left Text unchanged.
			string previousText = Text;
			widgetPicker.KNR0();
			if (previousText.Equals(Text))
			{
				COF6(false, false);
			}
		}

		private void OnTargetResized(object sender, EventArgs e)
		{
			COF6(false, false);
		}

		private void OnTargetTextChanged(object sender, V15o.N15m<object> e)
		{
			// The picker is refreshed only when the target has an empty Name and e is null.
			if (!EVXj.StringExtensions.IsNullOrEmpty(targetWidget.Name) || e != null)
			{
				return;
			}
			widgetPicker.KNR0();
		}

		private void OnTargetPropertyChanged(object sender, EventArgs e)
		{
			widgetPicker.KNR0();
		}

		private void OnWidgetPicked(object sender, EventArgs e)
		{
			iygO.AygU picked = widgetPicker.hN6r();
			List<Guid> ids = new List<Guid>();
			// The id list starts with page.pL6W().bORZ(), followed by the picked path's own Lygm()
			// ids.
			ids.Add(page.pL6W().bORZ());
			ids.AddRange((IEnumerable<Guid>)picked.Lygm());
			RaiseTargetChanged(new iygO.AygU(page.FORD(), picked.Lygm(), ids, picked.lygv()));
		}

		private void RaiseTargetChanged(iygO.AygU path)
		{
			lIy9.WeakEvent<ngRu.ggRS> handlers = targetChangedHandlers;
			if (handlers != null)
			{
				handlers.Raise(this, new ngRu.ggRS(Index, path));
			}
		}

		private void UpdateEditorSelection()
		{
			if (context == null)
			{
				return;
			}
			if (!YOs7())
			{
				context.Editor.OcFR(null);
				return;
			}
			Lc1K.Mc1u editor = context.Editor;
			// Dcit is set before OcFR so the editor has the path ids when the target is handed to
			// it.
			editor.Dcit = widgetPath?.Lygm();
			context.Editor.OcFR(targetWidget);
		}

		private void UpdateUnlinkButtonVisibility()
		{
			unlinkButton.Visible = CO95() && HasTarget && YOs7();
		}

		private void LayoutUnlinkButton()
		{
			if (unlinkButton == null)
			{
				return;
			}
			global::Geometry.Rect bounds = wO9U();
			global::Quaratia.Geometry.Vector2D center = bounds.aFcr();
			// Puts the button's right edge 5 left of the centre, centred vertically. With centre
			// (100,12) and a 16x16 button, Location is (79,4).
			unlinkButton.Location = center.Offset(-(unlinkButton.Width + 5d), -unlinkButton.Height / 2d);
		}

		private void InvalidateTextLayout()
		{
			cachedTextWidth = null;
			InvalidateIconBounds();
		}

		private void InvalidateIconBounds()
		{
			cachedIconBounds = null;
		}

		private global::Geometry.Rect GetIconBounds(xAkU.PAk1 graphics, global::Geometry.Rect textBounds)
		{
			if (cachedIconBounds.HasValue)
			{
				return cachedIconBounds.Value;
			}
			if (!cachedTextWidth.HasValue)
			{
				// Measured against a 65000 width, so the result is the single-line width of the
				// text.
				global::Geometry.Size2D textSize = graphics.dFNg(Text, Font, 65000d, true);
				cachedTextWidth = textSize.Width;
			}
			double textWidth = cachedTextWidth.Value;
			global::Quaratia.Geometry.Vector2D center = textBounds.Center;
			// Assumes the text is centred, so the icon sits 23 left of the text's left edge and
			// spans the full Height. With centre x 100 and textWidth 60, X = 100 − 30 − 23 = 47.
			global::Geometry.Rect iconBounds = new global::Geometry.Rect(center.Offset(-(23d + textWidth / 2d), -(Height / 2d)), (global::Geometry.Size2D)new ValueTuple<double, double>(18d, Height));
			// If X falls left of textBounds it is pinned to textBounds.X; OnPaint then left-aligns
			// the text after the icon.
			iconClamped = iconBounds.X < textBounds.X;
			if (iconClamped)
			{
				iconBounds.X = textBounds.X;
			}
			// The cache ignores later changes to textBounds such as Padding; it is cleared only by
			// a resize or a text change.
			cachedIconBounds = iconBounds;
			return iconBounds;
		}
	}
}
