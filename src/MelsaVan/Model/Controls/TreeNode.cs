/*
 * A row control in a tree. It shows a title label, an optional condition label beneath it, a
 * hover-only edit button and an expand button, all drawn from the node's annotation.
 * LayoutInternal drives everything: UpdateLabels copies text and condition from the annotation,
 * LayoutTextField picks whether the title or the placeholder label is the visible text field, and
 * then the buttons and the condition label are placed. Height is set last, from GetRequiredHeight.
 * The annotation's CachedHeight is cleared on every layout and whenever the condition label's
 * height changes. Clicks on the edit button or the condition label first select this annotation if
 * it is not current, then start editing.
 */
using System;
using System.Linq;

using Quaratia.DocumentModel.Annotations;
using Quaratia.DocumentModel;
using Quaratia.UserInterface;
using Quaratia.DocumentModel.Projects;
using Quaratia.Styles;
using Quaratia.Platform;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Drawing;
using Quaratia.Flow;
using Quaratia.Diagnostics.Exceptions;
using ClickEventArgs = global::C20.a2t;
using AxFont = global::orKY.DrKi;
using AxGraphics = global::lrbk.FrbA;
using AxPaintEventArgs = global::N7s.v7P;
using AxPen = global::Rendering.Stroke;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using Theme = global::Quaratia.RP.Core.Theme;

namespace MelsaVan.Model.Controls
{
    public class TreeNode: Container<TreeControl>
    {
        public readonly Label m_titleLabel;
		private readonly Label m_placeholderLabel;
		/// <summary>
		/// Points at either m_titleLabel or m_placeholderLabel and is assigned only in
		/// LayoutTextField, so GetTextBounds and the layout code read whichever label is currently
		/// shown.
		/// </summary>
		private Label m_textField;
		private readonly Label m_conditionLabel;
		public readonly ImageButton m_editButton;
		private readonly ExpandButton m_expandButton;
		/// <summary>
		/// Last condition-label height seen by the size handler, kept so that only real height
		/// changes invalidate the annotation's cached height.
		/// </summary>
		private double m_conditionLabelHeight;

		public ISizableAnnotation Anno
		{
			get
			{
				return (ISizableAnnotation)GetAnnotation();
			}
		}

		public override global::Geometry.Rect GetTextBounds()
		{
			// The width comes from the annotation's maximum text width, not the label's current
			// width, so the bounds cover the whole area the text may take.
			return new global::Geometry.Rect(m_textField.X, m_textField.Y, Anno.GetMaxTextWidth(), m_textField.Height);
		}

		private static AxFont DefaultFont
		{
			get
			{
				return FontSettings.GetCurrent().GetDefaultFont();
			}
		}

        public override IModelPart GetDefaultContextMenu()
        {
            return new DefaultContextMenuPart((ISizableAnnotation)GetAnnotation());
        }

		private AxFont ConditionFont
		{
			get
			{
				return Theme.Current.GetConditionFont();
			}
		}

        public TreeNode(TreeNodeAnnotation node): base(node)
		{
			m_titleLabel = new Label(node.Text, DefaultFont, global::Quaratia.Platform.AxStringAlignment.Near, global::Quaratia.Platform.AxStringAlignment.Center, global::Quaratia.Platform.ControlSize.Regular, true);
			m_titleLabel.Trimming = global::Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
			m_titleLabel.SetName("textBox");

			m_conditionLabel = new Label("", ConditionFont,
				global::Quaratia.Platform.AxStringAlignment.Near, global::Quaratia.Platform.AxStringAlignment.Center, global::Quaratia.Platform.ControlSize.Regular, true);
			m_conditionLabel.Cursor = AxCursors.GetDefault();

			m_editButton = CreateImageButton(ImageResources.GetImage(""));
			m_editButton.AddClickHandler(m_editButton_Click);
			m_editButton.Visible = false;

			m_placeholderLabel = new Label(global::Quaratia.DocumentModel.Interaction.IxCase.CASE_TEXT + " (remembered)", DefaultFont, 
				global::Quaratia.Platform.AxStringAlignment.Near, global::Quaratia.Platform.AxStringAlignment.Center, global::Quaratia.Platform.ControlSize.Regular, true);
			m_placeholderLabel.SetName("rememberedLabel");
			m_placeholderLabel.Visible = false;

			m_expandButton = new ExpandButton(this);

            // The order here is the order the controls are handed to the container.
            AddChildren(new global::Quaratia.Platform.Control[] { m_titleLabel, m_placeholderLabel, m_conditionLabel, m_editButton, m_expandButton });

			m_conditionLabel.AddClickHandler(m_conditionLabel_Click);
			m_conditionLabel.AddSizeChangedHandler(m_conditionLabel_SizeChanged);
			m_conditionLabel.AddTextChangedHandler(m_conditionLabel_TextChanged);
			// Runs after the condition handlers are attached, so the first layout already reacts
			// to condition text and size changes.
			LayoutInternal();
		}

		protected override bool LocateElementHit(global::Quaratia.Types.Point p)
		{
			// Only the expand button counts as an element hit, and only while it is visible.
			if (!m_expandButton.Visible)
			{
				return false;
			}
			global::Geometry.Rect rr = m_expandButton.GetBounds();
			return rr.Contains(p);
		}

		public override void UpdateHoverState()
		{
			base.UpdateHoverState();
			// The edit button is only offered for cases without a condition
			m_editButton.Visible = global::Quaratia.Util.StringUtils.IsEmpty(m_conditionLabel.Text) && !Anno.IsReadOnly() && IsMouseOver();
		}

		protected override void OnMouseLeave()
		{
			base.OnMouseLeave();
			// Hidden on leave without rechecking the condition or read-only state;
			// UpdateHoverState decides again when the mouse returns.
			m_editButton.Visible = false;
		}

		void m_conditionLabel_TextChanged(object sender, EventArgs e)
		{
			// Text can change before the node is hosted or while it is being disposed; the link
			// and layout calls are skipped then.
			if (Host == null || IsDisposing())
			{
				return;
			}
			// Links stay active only if the label has any and the node itself is enabled.
			m_conditionLabel.SetLinksEnabled(m_conditionLabel.HasLinks() && IsEnabled());
			m_conditionLabel.UpdateLayout(false, false);
		}

		void m_editButton_Click(object sender, ClickEventArgs e)
		{
			if (!GetAnnotation().Current)
			{
				GetTreeControl().SelectAnnotation(GetAnnotation());
			}
			((INodeEditor)GetTreeControl()).EditNode();
		}

		void m_conditionLabel_Click(object sender, ClickEventArgs e)
		{
			// Selection happens only for an enabled node, but condition editing is requested
			// either way.
			if (!GetAnnotation().Current && IsEnabled())
			{
				GetTreeControl().SelectAnnotation(GetAnnotation());
			}
			GetInteractionEditor().EditCondition(Anno.IxCase, false);
		}

		void m_conditionLabel_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// A size change that keeps the same height, such as a width-only change, leaves the
			// cached height alone.
			if (m_conditionLabelHeight != m_conditionLabel.Height)
			{
				m_conditionLabelHeight = m_conditionLabel.Height;
				Anno.CachedHeight = null;
			}
		}

		public sealed override void LayoutInternal()
		{
			if (GetAnnotation().IsHidden())
			{
				return;
			}
			Anno.CachedHeight = null;
			UpdateLabels();
			// The node spans the tree's width less its indent, e.g. 300 - 40 = 260.
			Width = GetTreeControl().Width - Anno.GetIndent();
			LayoutTextField();

			// Layout expand button.
			int expandButtonSize = 20;
			// A fixed 20 by 20 button at x = 8, 2 below the owner part's top margin.
			m_expandButton.SetBounds(new global::Geometry.Rect(8d, GetOwnerPart().GetTopMargin() + 2, expandButtonSize, expandButtonSize));

			if (global::Quaratia.Util.StringUtils.IsNonEmpty(m_conditionLabel.Text))
			{
				m_editButton.Visible = false;
			}
			else
			{
				// Right-aligned against the tree's width, not the node's: 300 - 16 - 8 = 276 for a
				// 16-wide button and a right margin of 8.
				m_editButton.Location = new global::Quaratia.Types.Point(GetTreeControl().Width - m_editButton.Width - Anno.GetRightMargin(), GetCenteredTop(m_editButton.Height));
			}

			if (m_textField.GetMaxWidth() != Anno.GetMaxTextWidth())
			{
				m_textField.SetMaxWidth(Anno.GetMaxTextWidth());
			}
			// State is applied before the condition label is placed and before Height is computed.
			SetState(Anno.GetState());

			if (global::Quaratia.Util.StringUtils.IsNonEmpty(m_conditionLabel.Text))
			{
				LayoutConditionLabel();
				m_conditionLabel.X = m_textField.X;
				// This 2-unit gap matches the + 2 added for the condition in GetRequiredHeight.
				m_conditionLabel.Y = m_textField.Bottom + 2d;
			}

			Height = GetRequiredHeight();
			if (Footer != null)
			{
				// The footer is pinned to the bottom edge of the new Height and spans the full
				// tree width.
				Footer.Location = new global::Quaratia.Types.Point(0d, Height - Footer.Height);
				Footer.Width = GetTreeControl().Width;
			}
		}

		private void LayoutTextField()
		{
			// Show the placeholder when there is neither a title nor a condition
			if (global::Quaratia.Util.StringUtils.IsEmpty(m_titleLabel.Text) && global::Quaratia.Util.StringUtils.IsEmpty(m_conditionLabel.Text))
			{
				m_placeholderLabel.Visible = true;
				m_titleLabel.Visible = false;
				m_textField = m_placeholderLabel;
			}
			else
			{
				m_placeholderLabel.Visible = false;
				m_titleLabel.Visible = true;
				m_textField = m_titleLabel;
			}
			// Text begins 13 to the right of the annotation's text left.
			m_textField.X = Anno.GetTextLeft() + 13;
			m_textField.Y = GetCenteredTop(m_textField.Height);
		}

		public double GetRequiredHeight()
		{
			// A fixed 23 for the text row plus the bottom margin. A shown condition adds its
			// height plus the 2-unit gap: with a margin of 4 and a condition 16 high, that is 23 +
			// 4 + 18 = 45.
			double height = 23 + Anno.GetBottomMargin();
			double conditionHeight;
			if (!m_conditionLabel.IsShown())
			{
				conditionHeight = 0d;
			}
			else
			{
				conditionHeight = m_conditionLabel.Height + 2d;
			}
			return height + conditionHeight;
		}

		public override global::Geometry.Rect GetContentBounds()
		{
			// Starts at the annotation's top margin and takes the node's height less only the
			// bottom margin.
			return new global::Geometry.Rect(0d, Anno.GetTopMargin(), Width, Height - Anno.GetBottomMargin());
		}

		public void UpdateLabels()
		{
			m_titleLabel.Text = GetAnnotation().Text;
			AttributedString condition = Anno.IxCase.GetConditionAttributedString(IsEnabled());
			// No condition clears and hides the label, so GetRequiredHeight adds nothing for it
			// and LayoutTextField may switch to the placeholder.
			if (condition == null)
			{
				m_conditionLabel.Text = "";
				m_conditionLabel.Visible = false;
			}
			else
			{
				m_conditionLabel.Visible = true;
				m_conditionLabel.AttributedString = condition;
			}
		}

		public void LayoutConditionLabel()
		{
			// Sizes to the text first; only if that exceeds the annotation's max text width is the
			// width clamped and the size recomputed for the narrower width.
			m_conditionLabel.AutoSizeToText();
			if (m_conditionLabel.Width > Anno.GetMaxTextWidth())
			{
				m_conditionLabel.Width = Anno.GetMaxTextWidth();
				m_conditionLabel.Size = m_conditionLabel.GetPreferredSize();
			}
		}

		public override void OnPaint(AxPaintEventArgs e)
		{
			// Removed or hidden annotations paint nothing, matching the early return in
			// LayoutInternal for hidden ones.
			if (GetAnnotation().IsRemoved() || GetAnnotation().IsHidden())
			{
				return;
			}
			base.OnPaint(e);
		}

		public override void DrawDecorations(AxGraphics g)
		{
			AxPen pen = new AxPen(Theme.GetPalette().GetTreeLineColor(), 1d, global::Quaratia.Platform.AxDashStyle.Solid);
			// A vertical tree line at x = 4 runs the full height. On hover a second line in the
			// highlight color is drawn at x = 12, starting 15 below the top.
			g.dF52(pen, new global::Quaratia.Types.Point(4d, GetBounds().Y), new global::Quaratia.Types.Point(4d, GetBounds().Bottom));
			if (IsMouseOver())
			{
				pen.Color = Anno.GetHighlightColor();
				g.dF52(pen, new global::Quaratia.Types.Point(12d, GetBounds().Y + 15d), new global::Quaratia.Types.Point(12d, GetBounds().Bottom));
			}
		}

		protected override void DrawSelection(AxGraphics g, AxPen pen, PartFilter<ModelPart<TreeControl>> isSelected)
		{
			// When the filter accepts the owner part, the frame is drawn with handles unless
			// locked. Otherwise handles show only if the owner part is selected and unlocked.
			if (isSelected.Invoke(GetOwnerPart()))
			{
				DrawSelectionFrame(g, pen, GetBounds(), true, !GetAnnotation().IsLocked(), true, true);
				return;
			}
			global::Geometry.Rect bounds = GetBounds();
			bool showHandles = GetOwnerPart().IsSelected() && !GetAnnotation().IsLocked();
			DrawSelectionFrame(g, pen, bounds, false, showHandles, true, true);
		}

		protected override void DrawHoverBackground(AxGraphics g, PartFilter<ModelPart<TreeControl>> isSelected)
		{
			ThemeFill fill = Theme.GetPalette().GetHoverFill();
			// The hover fill covers the node's entire bounds, margins included.
			g.FFQD(fill.GetBrush(), GetBounds());
		}
	}
}
