using System;
using System.Collections.Generic;
using System.Linq;
using QuaratiaRP;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.Properties;
using Quaratia.Utility;
using Quaratia.Platform;
using Rect = global::gxqi.Qxqy;

#pragma warning disable 659, 661

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The members of RichTextObject that wait on pieces build C's model lacks: the old
    /// container base's SerializeStyle(IxStyleState) and UpdateChildren, InlineLink's
    /// SerializeStyle, InteractionStyle with GetActiveInteractionStyle, TextStyles,
    /// WidgetStateStyleManager.OffsetsText, RichTextPanel's GetTextOffset and Update,
    /// GetTextPadding, the render context's TextCollector and
    /// IsCollectingText, jx7C.ToMatrix, AttributedStringHelper, DocumentVersion,
    /// GetSavedProperties, LegacyRichTextPanel.Detach, IUpgradeListener/UpgradeListeners; out of
    /// build until those exist.
    /// </summary>
    public abstract partial class RichTextObject
    {
        /// <summary>
        /// Serializes the style of the inline links and of this object
        /// </summary>
        public override void SerializeStyle(IxStyleState state)
        {
            // Inline link styles are written before this object's own style.
            foreach (InlineLink il in this.InlineLinks)
                il.SerializeStyle(state);
            base.SerializeStyle(state);
        }

        /// <summary>
        /// <see cref="YJv.oJ2.InvalidRect"/>
        /// </summary>
        public override Rect InvalidRect(bool actual = true)
        {
            InteractionStyle style = GetActiveInteractionStyle();
            // Only interaction styles that offset text move the bounds; in every other case the
            // base bounds are returned unchanged.
            if (style == null || !InteractionStyles.OffsetsText(style.GetStyle()))
            {
                return base.InvalidRect(actual);
            }

            Rect bounds = base.InvalidRect(actual);
            RichTextPanel panel = this.RichTextPanel;
            // Without a panel the offset is zero, so the bounds stay where the base placed them.
            global::Geometry.Vector2D offset = panel != null
                ? panel.GetTextOffset(TextStyles.Resolve(null, GetActiveInteractionStyle().GetStyle(), true))
                : global::Geometry.Vector2D.Zero;

            return bounds + offset;
        }

        /// <summary>
        /// <see cref="YJv.oJ2.GetInvalidRect"/>
        /// </summary>
        public override Rect GetInvalidRect(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext renderer)
        {
            MasterOverrides overrides = renderer.GetOverrides(EmsJ());

            // With no master override text there is nothing to measure, so the plain bounds serve
            // as the hint.
            if (overrides.Text == null)
                return InvalidRect(true);

            // The result is null when there is no panel, and the code then falls back to the plain
            // bounds.
            Rect? w = RichTextPanel?.MeasureTextRect(overrides.Text, null) + GetPadding();

            if (w == null)
                return InvalidRect(true);

            return exQj.dxQC.Em6r(InvalidRect(true), w.Value, true);
        }

        /// <summary>
        /// <see cref="DiagramObject.Render(Renderer)"/>
        /// </summary>
        public override void Render(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext renderer)
        {
            base.Render(renderer);
            var transform = renderer.z0uW();

            // During export the panel draws itself, placed at this object's location; otherwise
            // the text is only handed to the collector when collection is active and the text is
            // not empty.
            if (renderer.IsExporting())
            {
                using (exQj.dxQC.km68(transform, Location, double.NaN, double.NaN))
                    RichTextPanel?.DrawText(renderer);
            }
            else if (renderer.TextCollector != null
                && !(AttributedString?.IsEmpty() ?? true)
                && renderer.IsCollectingText())
            {
                renderer.TextCollector.Add(this, transform.ToMatrix());
            }
        }

        /// <summary>
        /// Moves the content of a rich text panel from an older document into this object.
        /// </summary>
        protected override void OnLoadComplete()
        {
            // Only documents saved before rich text panels existed hold their text in a child
            // LegacyRichTextPanel; newer files skip this conversion and go straight to the base
            // OnLoadComplete.
            if (LmsG() < DocumentVersion.RichTextPanels)
            {
                LegacyRichTextPanel dependency = DiagramObjects.FirstOrDefault() as LegacyRichTextPanel;
                if (dependency != null)
                {
                    // The legacy panel and its lock flag are kept in fields so later loading steps
                    // can still read them after the panel has been detached.
                    legacyPanel = dependency;
                    legacyLockTextLocation = legacyPanel.LockTextLocation;
                    // A value for auto-fit width that was already restored from the saved
                    // properties wins over the one carried by the legacy panel.
                    if (!GetSavedProperties().Contains(""))
                    {
                        _autoFitWidth = legacyPanel.AutoFitWidth;
                    }
                    // The legacy panel must leave DiagramObjects before its text is copied,
                    // otherwise it would still be listed among the children alongside the new
                    // panel.
                    DiagramObjects.Clear();
                    RichTextPanel.SetFont(legacyPanel.AttributedString, false);
                    // Bounds are read from the legacy panel after Detach, so Detach must leave its
                    // Rect intact.
                    legacyPanel.Detach();
                    this.RichTextPanel.SetRect(legacyPanel.Rect);

                    // Listeners receive the original legacy panel so they can carry over anything
                    // tied to it.
                    IUpgradeListener listener = UpgradeListeners.For(this);
                    if (listener != null)
                        listener.Upgraded(dependency);
                }
            }
            // The base load runs last, after the conversion, so it sees the converted state.
            base.OnLoadComplete();
        }

        /// <summary>
        /// <see cref="UpdateChildren">DiagramObject.UpdateChildren</see>.
        /// </summary>
        protected override void UpdateChildren()
        {
            base.UpdateChildren();
            // An empty panel is skipped so that updating it does no layout work.
            if (IsEmpty == false)
                this.RichTextPanel.Update(true);
        }
    }
}
