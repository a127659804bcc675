/*
 * Builds the fixed set of command shortcuts, one get-only CommandShortcut property per command.
 * Each property is filled exactly once in the constructor through createShortcut, which pairs a
 * resource key from ResourceKeys.Shortcuts with a HoverList content object. Six commands get a
 * default KeyStroke built from AxKeys modifiers and keys. Four get a ToggleShortcutContent. All
 * the others get an empty ShortcutContent that createShortcut makes when no content is passed.
 */
using System;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Command.DataObject;
using Quaratia.Platform.Command.Shortcut;
using Quaratia.Platform.Commands;
using Quaratia.Platform.Properties;

namespace Quaratia
{
    public class Manager
    {
        /// <summary>
        /// Each property has only a getter and is assigned once in the constructor, so a Manager
        /// hands out the same CommandShortcut instance for its whole lifetime. Separate Manager
        /// instances build separate shortcut objects.
        /// </summary>
        public CommandShortcut PlayCurrentScreen { get; }
        public CommandShortcut PlayPreviousScreen { get; }
        public CommandShortcut PlayNextScreen { get; }
        public CommandShortcut PinCurrentScreen { get; }
        public CommandShortcut PlayStart { get; }
        public CommandShortcut RecordingAllSteps { get; }
        public CommandShortcut RefreshView { get; }
        public CommandShortcut Publish { get; }
        public CommandShortcut PublishIn_Browser { get; }
        public CommandShortcut PublishInBrowserNewWindow { get; }
        public CommandShortcut ContextualHelp_WideScreen { get; }
        public CommandShortcut ContextualHelp_NarrowScreen { get; }
        public CommandShortcut Toggle_Fullscreen { get; }
        public CommandShortcut NextTask { get; }
        public CommandShortcut PreviousTask { get; }
        public CommandShortcut FirstTask { get; }
        public CommandShortcut ListDestinationTask { get; }
        public CommandShortcut CompleteTask { get; }
        public CommandShortcut Toggle_card_width { get; }
        public CommandShortcut Toggle_task_completion { get; }
        public CommandShortcut Move_to_in_progress_task { get; }
        public CommandShortcut Toggle_task_star { get; }
        public CommandShortcut Toggle_task_sidebar { get; }
        public CommandShortcut ToggleTaskNotes { get; }
        public CommandShortcut Open_task_due_date { get; }
        public CommandShortcut Remove_task_due_date { get; }
        public CommandShortcut AssignTask { get; }
        public CommandShortcut RemoveTaskAssignee { get; }
        public CommandShortcut ExpandAllTasks { get; }
        public CommandShortcut CollapseAllTasks { get; }
        public CommandShortcut Duplicate { get; }
        public CommandShortcut DuplicateItemInplace { get; }
        public CommandShortcut CopyFormatting { get; }
        public CommandShortcut PasteFormatting { get; }
        public CommandShortcut PasteStyleOnly { get; }
        public CommandShortcut QuickMerge { get; }
        public CommandShortcut ConvertToImageMap { get; }
        public CommandShortcut ConvertToHomeScreen { get; }
        public CommandShortcut ConvertToPanel { get; }
        public CommandShortcut ShowHidePanelDiagram { get; }
        public CommandShortcut SizeToFullBrowser { get; }
        public CommandShortcut SizeToContent { get; }
        public CommandShortcut BackNavigationForMobilePhone { get; }
        public CommandShortcut ForewardNavigationForMobilePhone { get; }
        public CommandShortcut delete { get; }
        public CommandShortcut ReformatShapes { get; }
        public CommandShortcut GroupSelectedItems { get; }
        public CommandShortcut UngroupSelectedItems { get; }

        /// <summary>
        /// Every assignment goes through createShortcut. A shortcut therefore never holds null
        /// content, even when no default key or toggle is supplied.
        /// </summary>
        public Manager()
        {
            // No content is passed here, so createShortcut substitutes a ShortcutContent with no
            // KeyStroke and an empty KeyStroke array.
            PlayCurrentScreen = createShortcut(ResourceKeys.Shortcuts.PlayCurrentScreen);
            // The four play and pin shortcuts share the Control modifier and use the arrow keys:
            // Up for previous screen, Down for next, Right for pin and Left for start.
            PlayPreviousScreen = createShortcut(ResourceKeys.Shortcuts.PlayPreviousScreen, new ShortcutContent(new KeyStroke(AxKeys.Control, AxKeys.Up), null, Array.Empty<KeyStroke>()));
            PlayNextScreen = createShortcut(ResourceKeys.Shortcuts.PlayNextScreen, new ShortcutContent(new KeyStroke(AxKeys.Control, AxKeys.Down), null, Array.Empty<KeyStroke>()));
            PinCurrentScreen = createShortcut(ResourceKeys.Shortcuts.PinCurrentScreen, new ShortcutContent(new KeyStroke(AxKeys.Control, AxKeys.Right), null, Array.Empty<KeyStroke>()));
            PlayStart = createShortcut(ResourceKeys.Shortcuts.PlayStart, new ShortcutContent(new KeyStroke(AxKeys.Control, AxKeys.Left), null, Array.Empty<KeyStroke>()));
            RecordingAllSteps = createShortcut(ResourceKeys.Shortcuts.RecordingAllSteps);
            RefreshView = createShortcut(ResourceKeys.Shortcuts.RefreshView);
            // Publish uses Control+Enter. ListDestinationTask uses AxKeys.ControlShift with Enter,
            // so the two defaults differ only by the Shift modifier.
            Publish = createShortcut(ResourceKeys.Shortcuts.Publish, new ShortcutContent(new KeyStroke(AxKeys.Control, AxKeys.Enter), null, Array.Empty<KeyStroke>()));
            // The property is named PublishIn_Browser, but the resource key it uses is
            // PublishInBrowser.
            PublishIn_Browser = createShortcut(ResourceKeys.Shortcuts.PublishInBrowser);
            PublishInBrowserNewWindow = createShortcut(ResourceKeys.Shortcuts.PublishInBrowserNewWindow);
            ContextualHelp_WideScreen = createShortcut(ResourceKeys.Shortcuts.ContextualHelp_WideScreen);
            // This shortcut uses a ToggleShortcutContent given false, two nulls and an empty
            // KeyStroke array instead of a plain ShortcutContent, so createShortcut keeps this
            // object rather than its default.
            ContextualHelp_NarrowScreen = createShortcut(ResourceKeys.Shortcuts.ContextualHelp_NarrowScreen, new ToggleShortcutContent(false, null, null, Array.Empty<KeyStroke>()));
            Toggle_Fullscreen = createShortcut(ResourceKeys.Shortcuts.ToggleFullscreen);
            NextTask = createShortcut(ResourceKeys.Shortcuts.NextTask);
            PreviousTask = createShortcut(ResourceKeys.Shortcuts.PreviousTask);
            FirstTask = createShortcut(ResourceKeys.Shortcuts.FirstTask);
            ListDestinationTask = createShortcut(ResourceKeys.Shortcuts.ListDestinationTask, new ShortcutContent(new KeyStroke(AxKeys.ControlShift, AxKeys.Enter), null, Array.Empty<KeyStroke>()));
            CompleteTask = createShortcut(ResourceKeys.Shortcuts.CompleteTask);
            Toggle_card_width = createShortcut(ResourceKeys.Shortcuts.ToggleCardWidth);
            Toggle_task_completion = createShortcut(ResourceKeys.Shortcuts.ToggleTaskCompletion);
            Move_to_in_progress_task = createShortcut(ResourceKeys.Shortcuts.MoveToInProgressTask);
            Toggle_task_star = createShortcut(ResourceKeys.Shortcuts.ToggleTaskStar);
            Toggle_task_sidebar = createShortcut(ResourceKeys.Shortcuts.ToggleTaskSidebar);
            ToggleTaskNotes = createShortcut(ResourceKeys.Shortcuts.ToggleTaskNotes);
            Open_task_due_date = createShortcut(ResourceKeys.Shortcuts.OpenTaskDueDate);
            Remove_task_due_date = createShortcut(ResourceKeys.Shortcuts.RemoveTaskDueDate);
            AssignTask = createShortcut(ResourceKeys.Shortcuts.AssignTask);
            RemoveTaskAssignee = createShortcut(ResourceKeys.Shortcuts.RemoveTaskAssignee);
            ExpandAllTasks = createShortcut(ResourceKeys.Shortcuts.ExpandAllTasks);
            CollapseAllTasks = createShortcut(ResourceKeys.Shortcuts.CollapseAllTasks);
            Duplicate = createShortcut(ResourceKeys.Shortcuts.Duplicate);
            DuplicateItemInplace = createShortcut(ResourceKeys.Shortcuts.DuplicateItemInplace);
            // CopyFormatting, PasteFormatting and PasteStyleOnly each receive their own new
            // ToggleShortcutContent. The three do not share one content object, and none of them
            // has a default KeyStroke.
            CopyFormatting = createShortcut(ResourceKeys.Shortcuts.CopyFormatting, new ToggleShortcutContent(false, null, null, Array.Empty<KeyStroke>()));
            PasteFormatting = createShortcut(ResourceKeys.Shortcuts.PasteFormatting, new ToggleShortcutContent(false, null, null, Array.Empty<KeyStroke>()));
            PasteStyleOnly = createShortcut(ResourceKeys.Shortcuts.PasteStyleOnly, new ToggleShortcutContent(false, null, null, Array.Empty<KeyStroke>()));
            QuickMerge = createShortcut(ResourceKeys.Shortcuts.QuickMerge);
            ConvertToImageMap = createShortcut(ResourceKeys.Shortcuts.ConvertToImageMap);
            ConvertToHomeScreen = createShortcut(ResourceKeys.Shortcuts.ConvertToHomeScreen);
            ConvertToPanel = createShortcut(ResourceKeys.Shortcuts.ConvertToPanel);
            ShowHidePanelDiagram = createShortcut(ResourceKeys.Shortcuts.ShowHidePanelDiagram);
            SizeToFullBrowser = createShortcut(ResourceKeys.Shortcuts.SizeToFullBrowser);
            SizeToContent = createShortcut(ResourceKeys.Shortcuts.SizeToContent);
            BackNavigationForMobilePhone = createShortcut(ResourceKeys.Shortcuts.BackNavigationForMobilePhone);
            ForewardNavigationForMobilePhone = createShortcut(ResourceKeys.Shortcuts.ForewardNavigationForMobilePhone);
            // The lower-case property delete is paired with the resource key Delete.
            delete = createShortcut(ResourceKeys.Shortcuts.Delete);
            ReformatShapes = createShortcut(ResourceKeys.Shortcuts.ReformatShapes);
            GroupSelectedItems = createShortcut(ResourceKeys.Shortcuts.GroupSelectedItems);
            UngroupSelectedItems = createShortcut(ResourceKeys.Shortcuts.UngroupSelectedItems);
        }

        /// <summary>
        /// Wraps a resource key and optional content into a CommandShortcut. The parameter is typed
        /// HoverList, so ShortcutContent, ToggleShortcutContent or any other HoverList can be
        /// passed. When the argument is omitted or null, a default is filled in before
        /// construction.
        /// </summary>
        private CommandShortcut createShortcut(String key, HoverList content = null)
        {
            // A null argument and an omitted argument are treated the same, so a caller cannot
            // create a shortcut whose content is null.
            if (content == null)
            {
                // A new default is created on each call rather than reused, so shortcuts without
                // explicit content never share one ShortcutContent instance.
                content = new ShortcutContent(null, null, Array.Empty<KeyStroke>());
            }
            // Only the key and the content come from the caller. The remaining four constructor
            // arguments are always null for every shortcut made here.
            return new CommandShortcut(key, content, null, null, null, null);
        }
    }
}
