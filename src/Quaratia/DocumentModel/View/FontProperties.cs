/*
 * Drives the font section of the property pane for the currently selected widgets, filling in the
 * font-specific hooks of ViewBase. The edited style comes from the client's master style sheet, or
 * from the font style of the selected view. UpdateIndeterminateStyle seeds that style by merging
 * the fonts of every selected widget and marking which properties the first widget's style chain
 * overrides. During an update, PrepareUpdate counts the affected widgets and sets _updateCaches,
 * which CommitUpdate later reads to decide whether to refresh widget caches. AfterUpdateStyle and
 * CommitUpdate push preview styles to widgets, and CancelUpdate and Dispose clear them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;

namespace Quaratia.DocumentModel.View
{
    public partial class FontProperties : ViewBase<FontProps>
    {
        /// <summary>
        /// Widgets scanned in PrepareUpdate to count style users, and updated one by one in
        /// CommitUpdate when caches are refreshed.
        /// </summary>
        private readonly List<EditorObject> _widgets;
        /// <summary>
        /// Text rects whose PreviewRect is reset on Dispose; it is set to null afterwards, so a
        /// second Dispose skips the loop.
        /// </summary>
        private List<TextRectObject> _textRectViews;
        /// <summary>
        /// Set by PrepareUpdate; true only when 25 or fewer widgets use the changed style.
        /// </summary>
        private bool _updateCaches;
        /// <summary>
        /// Receives the changed style in PrepareUpdate and is passed to each widget's
        /// UpdateForCache in CommitUpdate.
        /// </summary>
        private readonly StyleCacheUpdate _cacheUpdate;

        public override void Dispose()
        {
            if (_textRectViews != null)
            {
                foreach (var textRect in _textRectViews)
                    textRect.PreviewRect = TextPreview.Empty;

                _textRectViews = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// The client must implement IPropertyPaneClient, or the cast throws InvalidCastException.
        /// The pane is disposed as soon as GetPuject returns, which clears any text rect previews
        /// before the caller gets the result.
        /// </summary>
        public static FontProps GetInstance(object client, FontProps style = null)
        {
            using (FontProperties thingyToReturn = new FontProperties((IPropertyPaneClient)client, style))
            {
                return thingyToReturn.GetPuject();
            }
        }

        protected override LinkedStyle<FontProps> GetStyleSheet()
        {
            return Client.GetMasterStyleSheet().StyleSheet;
        }

        protected override FontProps GetViewStyle()
        {
            // Returns null whenever the selection is not an EditorObject, and that includes no
            // selection at all.
            if (!(Client.GetSelectedView() is EditorObject view))
                return null;

            return view.FontStyle;
        }

        protected override void BeforeUpdateStyle()
        {
            // Invalidates each selected view's style before the update, so those styles are
            // recomputed.
            foreach (var style in SelectedViewsStyles)
                StyleUtil.Invalidate(style, null);
        }

        protected override void PrepareUpdate()
        {
            // Counts the widgets that use the changed style. The count drives both the cache
            // decision and the progress range.
            int affectedCount = WidgetUtil.AllWidgets(_widgets, false, true, true, true, false, false, null)
                .Count(UsesChangedStyle);

            // For example, 25 affected widgets give _updateCaches true and a progress maximum of
            // 125. With 26 widgets, caches are skipped and the maximum is 130.
            _updateCaches = affectedCount <= 25;
            GetProgress().SetMaximum(affectedCount * 5);
            _cacheUpdate.SetStyle(GetChangedStyle());
        }

        protected override void AfterUpdateStyle()
        {
            if (Client.GetPage() == null)
                return;

            // If Editor is null, using(null) is legal in C#, so the refresh still runs but without
            // suspending updates.
            using (Editor?.SuspendUpdates(true))
            {
                Client.GetPage().Refresh(true, null);
                if (IsPreviewEnabled())
                {
                    foreach (var widget in WidgetsWithFont)
                        widget.SetPreviewStyle(GetPreviewStyle());
                }
            }
        }

        protected override void CommitUpdate()
        {
            // Cache refresh is skipped when PrepareUpdate judged too many widgets affected.
            if (!_updateCaches)
                return;

            if (Client.GetPage() == null)
                return;

            foreach (var widget in _widgets)
                widget.UpdateForCache(_cacheUpdate);

            // Empties the static collection on ReferenceDiagramObject after the cache pass, so the
            // next update starts with nothing recorded.
            ReferenceDiagramObject.ALREADY_SEEN_TO_UPDATE.Clear();

            if (!IsPreviewEnabled())
                return;

            foreach (var widget in WidgetsWithFont)
                widget.SetPreviewStyle(GetPreviewStyle());
        }

        protected override void CancelUpdate()
        {
            // An explicit False on Bold or Italic is turned back into IGNORE when the edit is
            // cancelled.
            if (GetEditedStyle().Bold.Value.False())
                GetEditedStyle().Bold.Value = BoolOverride.IGNORE;

            if (GetEditedStyle().Italic.Value.False())
                GetEditedStyle().Italic.Value = BoolOverride.IGNORE;

            if (IsPreviewEnabled())
            {
                foreach (var widget in WidgetsWithFont)
                    widget.SetPreviewStyle(null);
            }

            // Clears the text editor preview only if a text editor exists.
            Client.GetTextEditor()?.SetPreview(null);

            base.CancelUpdate();
        }

        private IEnumerable<EditorObject> WidgetsWithFont
        {
            // Selected EditorObjects whose Capabilities.StyleName() returns true; every font
            // operation here works on this set.
            get { return Editor.Selection.Filter<EditorObject>(widget => widget.Capabilities.StyleName()); }
        }

        private StyleChain<FontProps> SelectedStyleChain
        {
            get
            {
                // Returns null with no such widgets. Otherwise it uses only the first widget: a
                // table is replaced by its first cell, and a tree root by its first child node.
                var widgets = WidgetsWithFont.ToList();
                if (!widgets.Any())
                    return null;

                EditorObject widget = widgets.First();
                if (widget is Table table)
                {
                    widget = table.AllTableCells.First();
                }
                else if (widget is TreeNodeObject treeNode && treeNode.IsTreeRoot)
                {
                    widget = treeNode.ChildNodes.First();
                }

                return widget.FontStyleChain;
            }
        }

        protected override bool HasSelection()
        {
            return WidgetsWithFont.Any();
        }

        protected override void UpdateIndeterminateStyle()
        {
            var widgets = WidgetsWithFont.ToList();
            if (!widgets.Any())
                return;

            // Merges the font styles of all selected widgets into one style, which is then
            // reflected into the pane.
            FontProps intermediateStyle = WidgetUtil.MergeFontStyles(widgets, "", null);
            intermediateStyle.Overrides = false;

            // Only the first two linked styles of the chain are examined. A property is marked
            // overridden if either of them, or its base style, overrides it; the |= keeps marks
            // from earlier passes.
            foreach (var linkedStyle in SelectedStyleChain.Styles().Limit(2))
            {
                var baseStyle = (FontProps)linkedStyle.BaseStyle;

                foreach (var property in intermediateStyle.Props.Matching(StyleUtil.GetFontPropertyNames()))
                {
                    property.Overridden |= linkedStyle[property.Name].Overridden()
                        || (baseStyle != null && baseStyle[property.Name].Overridden());
                }

                // Reset on every pass, so Bold and Italic never end up marked overridden by the
                // chain.
                intermediateStyle.Bold.Overridden = false;
                intermediateStyle.Italic.Overridden = false;

                // A typeface set on the linked style or its base marks family, weight and style as
                // overridden together.
                if (linkedStyle.Typeface.IsSet(false) || (baseStyle != null && baseStyle.Typeface.IsSet(false)))
                {
                    intermediateStyle.FontFamily.Overridden = true;
                    intermediateStyle.FontFamily.Overridden = true;
                    intermediateStyle.FontWeight.Overridden = true;
                    intermediateStyle.FontStyle.Overridden = true;
                }
            }

            // Properties on which the merged widgets disagree lose both their indeterminate and
            // overridden flags.
            foreach (var property in intermediateStyle.Props.Indeterminate())
            {
                property.Indeterminate = false;
                property.Overridden = false;
            }

            using (Style.UpdatingTheme())
            {
                // In overrides-only mode, only the overridden properties are copied into the pane
                // style; otherwise all of them are.
                Style.SetProperties(IsOverridesOnly() ? intermediateStyle.OverriddenProps() : intermediateStyle.Props, false, false);
                GetProgress().Reset();
                StyleUtil.Invalidate(Style, null);
            }
        }

        private bool UsesChangedStyle(EditorObject widget)
        {
            return widget.UsesStyle(GetChangedStyle());
        }
    }

}
