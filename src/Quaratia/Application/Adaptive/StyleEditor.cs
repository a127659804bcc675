/*
 * Shows and edits the shared style of a set of selected diagram objects, one interaction state at
 * a time, and keeps the live preview in step with it. The constructor captures the objects (or the
 * page selection), a read-only preview controller and the diagram's global style sheet. Subclasses
 * pick a mode with SetStyleMode, wire a CSS style element through InitializeCssStyleEditor and
 * switch states through State. Switching a state builds or reuses a merged style in
 * SelectionStyles and hands it to Style, whose setter moves the change subscriptions and refreshes
 * the editor. StyleEditingEnabled, StyleToggled and the clear helpers decide when previews are
 * drawn, cancelled or reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Styles;
using Quaratia.Interfaces;
using Quaratia.Resource;
using Quaratia.Util;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.AxDM.StyleInternal;
using Quaratia.UI.Adaptive;
using static Quaratia.UI.Util;
using Quaratia.Localization;
using S2p;

namespace Quaratia.Application.Adaptive {
    public abstract partial class StyleEditor : ObjectEditor {
        protected readonly PageViewModel Page;

        private AbstractCssStyleElement cssStyleElement;

        protected readonly Styles GlobalStyles;
        private IEnumerable<IObject> documentObjects;
        private IEnumerable<IObject> stylesEnabledObjects;
        private readonly IEnumerable<IObject> objectsShouldHaveColoredIcons;
        protected readonly Controller PreviewController;
        private bool styleEditingEnabled = true;
        protected bool ShowPreview = false;
        private StyleMode styleMode;
        /// <summary>
        /// Display names for the seven non-normal states, each taken from that state's GetName;
        /// Normal has no entry.
        /// </summary>
        public static readonly ValueFetcher<IxStyleState, string> StylePropertyStateNames = new ValueFetcher<IxStyleState, string>() {
            { IxStyleState.MouseOver, IxStyleState.MouseOver.GetName() },
            { IxStyleState.MouseDown, IxStyleState.MouseDown.GetName() },
            { IxStyleState.Selected, IxStyleState.Selected.GetName() },
            { IxStyleState.Disabled, IxStyleState.Disabled.GetName() },
            { IxStyleState.Hint, IxStyleState.Hint.GetName() },
            { IxStyleState.Focused, IxStyleState.Focused.GetName() },
            { IxStyleState.Error, IxStyleState.Error.GetName() }
        };
        /// <summary>
        /// Per-state cache of the style built from the selection; a null entry means that state's
        /// style has not been loaded yet. The State setter reads it by indexer, so an entry must
        /// exist for any state it is set to.
        /// </summary>
        protected readonly Dictionary<IxStyleState, Style> SelectionStyles = new Dictionary<IxStyleState, Style>();
        private IxStyleState state;

        #region abstract member

        public abstract void UpdateEditor();

        protected abstract void OnStylePropertyChanged(object sender, ValueChangedEventArgs<PName> args);

        protected abstract void OnStyleApplied(object sender, EventArgs args);

        #endregion

        #region Property

        public AbstractCssStyleElement CssStyleElement {
            get { return cssStyleElement; }
            protected set { cssStyleElement = value; }
        }

        public Style Style {
            get { return (Style)CssStyleElement.Style; }
            protected set {
                // Handlers are detached from the outgoing style before it is replaced, so the old
                // style stops driving this editor; only the newly assigned style then raises
                // OnStylePropertyChanged and OnStateStyleChanged. UpdateEditor runs after every
                // assignment, including null.
                if(Style != null) {
                    Style.PropertyValueChanged -= new EventHandler<ValueChangedEventArgs<PName>>(OnStylePropertyChanged);
                    Style.StateStyleChanged -= new EventHandler<ValueEventArgs<StateStyle>>(OnStateStyleChanged);
                }
                CssStyleElement.Style = value;
                if(Style != null) {
                    Style.PropertyValueChanged += new EventHandler<ValueChangedEventArgs<PName>>(OnStylePropertyChanged);
                    Style.StateStyleChanged += new EventHandler<ValueEventArgs<StateStyle>>(OnStateStyleChanged);
                }
                UpdateEditor();
            }
        }

        protected IEnumerable<IObject> DocumentObjects {
            get { return documentObjects; }
            set { documentObjects = value; }
        }

        public IEnumerable<IObject> StylesEnabledObjects {
            get { return stylesEnabledObjects; }
            protected set { stylesEnabledObjects = value; }
        }

        protected IEnumerable<IObject> ObjectsShouldHaveColoredIcons {
            get { return objectsShouldHaveColoredIcons; }
        }

        public bool StyleEditingEnabled {
            get { return this.styleEditingEnabled; }
            set {
                // Setting the same value returns early, so previews are not re-run or cancelled
                // needlessly.
                if(styleEditingEnabled == value) {
                    return;
                }
                styleEditingEnabled = value;
                // Re-enabling refreshes the preview and, when preview is shown, clears previews on
                // the enabled objects other than those with colored icons. Disabling cancels every
                // preview and resets the objects to their normal state.
                if(styleEditingEnabled) {
                    UpdatePreview();
                    if(ShowPreview) {
                        ClearPreview(StylesEnabledObjects.Except(ObjectsShouldHaveColoredIcons).ToList());
                    }
                }
                else {
                    PreviewController.CancelPreview();
                    ClearStylePreview();
                }
            }
        }

        /// <summary>
        /// Holds Shape, the enum's zero value, until SetStyleMode matches the first object.
        /// </summary>
        protected StyleMode CurrentStyleMode {
            get { return styleMode; }
            private set { styleMode = value; }
        }

        #endregion

        #region Constructor

        protected StyleEditor(PageViewModel page, IEnumerable<IObject> objects) {
            this.Page = page;
            var sourceObjects = objects;
            // A null list falls back to the page selection; either way ToList takes a copy, so
            // later changes to the source sequence do not alter DocumentObjects.
            if(objects == null) {
                sourceObjects = page.Selection;
            }
            this.DocumentObjects = sourceObjects.ToList();
            this.objectsShouldHaveColoredIcons = Page.GetObjectsShouldHaveColoredIcons();
            // Read-only controller over the page client, used here only for previewing and
            // cancelling previews.
            PreviewController = new Controller(isReadOnly: true, editor: Page.Client);
            this.GlobalStyles = Page.Diagram.AssuredManager().StyleSheet;
        }

        #endregion

        #region private member

        protected void ClearPreview(List<IObject> previewables) {
            // Only lists of fewer than 25 objects are cancelled one by one: with 24 objects
            // CancelPreview runs, with 25 or more nothing happens here.
            if(previewables.Count < 25) {
                PreviewController.CancelPreview(previewables);
            }
        }

        protected void ClearStylePreview() {
            // Every enabled object goes back to the Normal state with null for the other two
            // arguments, and plain text objects stop showing their placeholder preview.
            foreach(IObject previewable in StylesEnabledObjects) {
                previewable.SetState(IxStyleState.Normal, null, null);
            }
            foreach(PlainTextObject plainText in StylesEnabledObjects.OfType<PlainTextObject>()) {
                plainText.PlaceholderPreviewOverride = false;
            }
            if(StylesEnabledObjects.Any()) {
                //if the selection contains a repeater's instance and we apply a style to it
                //we must ensure going to interactions tab and coming to style tab will not overwrite that style...
                if(StylesEnabledObjects.First().GetContainer() is RepeaterInstance repeaterInstance) {
                    // Only the first object's container is checked, and the cache is cleared only
                    // for a repeater other than the page's current one.
                    var repeater = repeaterInstance.Repeater;
                    if(repeater!=Page.CurrentRepeater)
                        repeater.ClearRepeaterCache();
                }
            }
        }

        #region Event handler

        private void OnStateStyleChanged(object sender, ValueEventArgs<StateStyle> args) {
            // Each state style change is previewed at once against the global style sheet.
            PreviewController.Preview(args.Value.Name, args.Value.GetStyle(), GlobalStyles, true);
        }

        public void StyleToggled(object sender, ValueEventArgs<bool> args) {
            // Turning preview on while editing is enabled clears previews on the enabled objects
            // except the colored-icon ones. Turning it off, or any toggle while editing is
            // disabled, cancels all previews. ShowPreview is stored last.
            if(styleEditingEnabled && args.Value) {
                ClearPreview(StylesEnabledObjects.Except(ObjectsShouldHaveColoredIcons).ToList());
            }
            else {
                PreviewController.CancelPreview();
            }
            ShowPreview = args.Value;
        }

        #endregion


        protected void SetStyleMode() {
            // The first object alone sets the mode for the whole selection, and First throws if
            // DocumentObjects is empty. The checks run in order and stop at the first match; if
            // none match, the mode is left as it was.
            var firstObject = DocumentObjects.First<IObject>();
            
            if(firstObject is VectorShape || firstObject is SelectionButton) {
                CurrentStyleMode = StyleMode.Shape;
                return;
            }
            if(firstObject is InlineLink) {
                CurrentStyleMode = StyleMode.Link;
                return;
            }
            if(firstObject is TableCell) {
                // The cell's parent decides: a cell inside a menu gives Menu, while a cell in a
                // plain table gives Table.
                CurrentStyleMode = firstObject.GetParent() is MenuObject ? StyleMode.Menu : StyleMode.Table;
                return;
            }
            if(firstObject is MenuObject) {
                CurrentStyleMode = StyleMode.Menu;
                // Menus are replaced by their items, so later styling works on the items rather
                // than on the menu objects.
                DocumentObjects = DocumentObjects.SelectMany(menu => ((MenuObject)menu).Items, false);
                return;
            }
            if(firstObject is ImageBox) {
                CurrentStyleMode = StyleMode.Image;
                return;
            }
            if(firstObject is TreeNodeObject) {
                CurrentStyleMode = StyleMode.Tree;
                return;
            }
            if(firstObject is TextBox) {
                CurrentStyleMode = StyleMode.Text;
                return;
            }
            if(firstObject is TextArea) {
                CurrentStyleMode = StyleMode.Text;
                return;
            }
            if(firstObject is ComboBox) {
                CurrentStyleMode = StyleMode.Text;
                return;
            }
            if(firstObject is ListBox) {
                //ListBoxの場合はTextもぶら下げとかないと適用のしようがない
                CurrentStyleMode = StyleMode.Text;
                return;
            }
        }

        protected void InitializeCssStyleEditor(AbstractCssStyleElement element) {
            // The element gets the global style sheet and starts read-only. It becomes editable
            // only when State loads or reuses the style for a supported state.
            element.SetGlobalStyles<Style>(GlobalStyles);
            element.IsReadOnly = true;
            element.StyleApplied += new EventHandler(OnStyleApplied);
        }

        protected IxStyleState State {
            get { return state; }
            set {
                // The steps below rerun even when the value is unchanged.
                state = value;
                if(SelectionStyles[State] == null) {
                    // An unsupported state shows a throwaway read-only "Default" style with
                    // Overrides off. It is not cached, so the next switch to this state checks
                    // support again.
                    if(StylesEnabledObjects.IsStateUnsupported(State)) {
                        var newStyle = new Style(null, "Default", true);
                        newStyle.Overrides = false;
                        Style = newStyle;
                        CssStyleElement.IsReadOnly = true;
                    }
                    else {
                        LoadSelectionStyle();
                    }
                }
                else {
                    // A cached style is reused and made editable without being rebuilt.
                    CssStyleElement.IsReadOnly = false;
                    Style = SelectionStyles[State];
                }
                // Previews from the previous state are cancelled before the new one is drawn.
                PreviewController.CancelPreview();
                UpdatePreview();
            }
        }

        protected void LoadSelectionStyle() {
            CssStyleElement.IsReadOnly = false;
            // Builds the merged style for the current state and caches it so later switches reuse
            // it. It is assigned through Style, which rebinds the events and updates the editor.
            var effectiveStyle = GetEffectiveStyle(StylesEnabledObjects, State);
            SelectionStyles[State] = effectiveStyle;
            Style = SelectionStyles[State];
            UpdatePreview();
        }

        public static Style GetEffectiveStyle(IEnumerable<IObject> documentObjects, IxStyleState state) {
            // Starts from the selection's effective style for the given state, passing the Shadows
            // property name, then merges in the common style computed with a null state. The
            // returned object is the one passed first to Styles.Merge.
            var effectiveStyle = documentObjects.GetEffectiveStyle(nameof(Style.Shadows), state);
            Styles.Merge(effectiveStyle, documentObjects.GetCommonStyle(nameof(Style.Shadows), null));
            return effectiveStyle;
        }

        #endregion

        /// <summary>
        /// Values are explicit; Shape is 0 and is therefore CurrentStyleMode's value before
        /// SetStyleMode runs.
        /// </summary>
        protected enum StyleMode {
            Shape = 0,
            Link = 1,
            Table = 2,
            Menu = 3,
            Image = 4,
            Tree = 5,
            Text = 6,
        }
    }
}
