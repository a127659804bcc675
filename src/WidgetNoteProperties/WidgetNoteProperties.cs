/*
 * Notes pane that shows the document's widget notes in a read-only list. A checkbox limits the
 * list to widgets that have footnotes. The checkbox value is stored in
 * Configuration.OnlyWidgetsWithFootnotes and applied through NoteListFilter. Setting Configuration
 * reloads the notes and makes sure the filter matches the stored flag.
 */
using System;
using Quaratia.Platform;
using AlignmentPanel = global::sO9.UIBase;

namespace WidgetNoteProperties
{
    public class WidgetNoteProperties : NotesPropertiesPaneBase
    {
        private readonly NoteListControl _control;
        private CheckBoxControl _onlyWidgets;

        public WidgetNoteProperties()
        {
            var pane = new StackPanelControl(true, 0d, true, null);
            pane.SetSpacing(PaneMetrics.ItemSpacing);

            var label = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Text = PlatformStrings.UL(StringTable.Get(156256))
            };

            // The list only displays notes: it is read-only, uses small controls, is at least 250
            // wide and at most 195 high.
            _control = new NoteListControl();
            _control.SetMinWidth(250d);
            _control.SetMaxHeight(195d);
            _control.SetReadOnly(true);
            _control.SetControlSize(ControlSize.Small);

            var listPanel = new AlignmentPanel
            {
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = LayoutAlignment.Fit,
                Content = _control,
            };

            _onlyWidgets = new CheckBoxControl("", ControlSize.Regular, true, false, false, true)
            {
                Text = PlatformStrings.UL(StringTable.Get(27358))
            };
            _onlyWidgets.AddSelectedChangedHandler(OnOptionCheckChanged);

            pane.AddChildren(new ViewControl[] { label, listPanel, _onlyWidgets });

            Content = new AlignmentPanel
            {
                VerticalAlignment = LayoutAlignment.FitCenter,
                HorizontalAlignment = LayoutAlignment.Fill,
                Padding = PaneMetrics.ContentPadding + new Thickness(-5d, 0d, 0d, 0d),
                Content = pane,
            };
        }

        /// <summary>
        /// Stores the flag first, then filters the list from the stored value, so the filter and
        /// Configuration agree.
        /// </summary>
        private void OnOptionCheckChanged(object sender, EventArgs e)
        {
            Configuration.OnlyWidgetsWithFootnotes = _onlyWidgets.Selected;
            NoteListFilter.ApplyFootnoteFilter(_control, Configuration.OnlyWidgetsWithFootnotes);
        }

        public override NotesPropertiesConfiguration Configuration
        {
            set
            {
                // Stored in the base class first, because OnOptionCheckChanged and the filter call
                // below read Configuration.
                base.Configuration = value;

                // New notes replace the list contents, so the footnote filter has to be applied
                // again afterwards.
                _control.SetNotes(value.GetWidgetNotes());
                // If the checkbox differs from the stored flag, changing Selected raises
                // OnOptionCheckChanged, which applies the filter. If it already matches, no change
                // event fires, so the filter is applied directly in the else branch.
                if (_onlyWidgets.Selected != value.OnlyWidgetsWithFootnotes)
                    _onlyWidgets.Selected = value.OnlyWidgetsWithFootnotes;
                else
                    NoteListFilter.ApplyFootnoteFilter(_control, Configuration.OnlyWidgetsWithFootnotes);
            }
        }
    }
}
