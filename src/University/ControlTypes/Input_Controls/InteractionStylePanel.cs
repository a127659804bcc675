/*
 * Edits the interaction style of the current control through a property list, with a link below it
 * that opens a menu for adding more properties. The constructor builds the layout, binds the
 * target, gives every style state a fresh ObjectStyle and only then switches to the requested
 * state. Selection, style and HTML changes each run their refresh inside a ValueScope over
 * isUpdating. The nested StylePropertyList creates editors on demand, keeps them in PropertyOrder
 * order and hooks text fields back into the panel, whose Dispose unhooks them again.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Events;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Util;
using Quaratia.Localization;
using AxColor = global::XrKJ.WrKo;
using Theme = global::Quaratia.RP.Core.Theme;

namespace University.ControlTypes.Input_Controls
{
    public partial class InteractionStylePanel : StylePanelBase
    {
        public LinkControl addPropertyLink;
        /// <summary>
        /// Backing store for OverridesChanged; subscribers are kept here rather than in a
        /// compiler-generated event field.
        /// </summary>
        private readonly ManageableEventHandler<EventHandler<ControlEventArgs<bool>>> overridesChangedHandlers;
        private readonly ManageableEventHandler<EventHandler<ControlEventArgs<bool>>> activeChangedHandlers;
        /// <summary>
        /// Handed to ValueScope by every refresh path (selection, reset, style, dispose), each
        /// through its own setter.
        /// </summary>
        public bool isUpdating;

        /// <summary>
        /// InitControls must run before UpdateTarget and OnStyleStateChanging, because both work on
        /// a property list that InitControls creates. Every key of StyleStates gets a new
        /// ObjectStyle, so any style kept from an earlier state is discarded.
        /// </summary>
        public InteractionStylePanel(ControlParams parms, IxStyleState styleState, IEnumerable<XControlStyleMode> modes = null) : base(parms, modes)
        {
            overridesChangedHandlers = new ManageableEventHandler<EventHandler<ControlEventArgs<bool>>>();
            activeChangedHandlers = new ManageableEventHandler<EventHandler<ControlEventArgs<bool>>>();

            InitControls();

            UpdateTarget(GetTarget());

            foreach (IxStyleState state in StyleStates.Keys)
            {
                StylesByState[state] = StyleFactory.Create<ObjectStyle>();
            }

            OnStyleStateChanging(styleState);
        }

        private void InitControls()
        {
            InitializeLayout();
            SetPadding(10d);
            // One fill column and two auto rows: the property list on top and the add-property
            // link below it.
            SetColumnSizes(new LayoutSize[] { LayoutSize.Fill });
            SetRowSizes(new LayoutSize[] { LayoutSize.Auto, LayoutSize.Auto });

            StylePropertyList propertyList = new StylePropertyList(this, Settings.GetLayout().LabelWidth());
            // Five units of bottom padding per available state; for example, three states give 15.
            propertyList.SetBottomPadding(CollectionUtil.Count(GetAvailableStates()) * 5);
            propertyList.SetBackColor(Palette.Background());
            SetPropertyList(propertyList);

            AttachPropertyList(GetPropertyList());
            GetPropertyList().AddSizeChanged(new EventHandler<AxSizeEventArgs>(OnPropertyListSizeChanged));

            // The link text joins a raw string-table entry with a translated one.
            LinkControl link = new LinkControl(string.Concat(StringTable.Get(117668), Localizer.Translate(StringTable.Get(117676))), Theme.Current.GetDefaultFont(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            link.SetName(StringTable.Get(31572));
            link.SetHoverColor(new AxColor?(Theme.GetColors().LinkMouseoverColor));
            link.Cursor = AxCursors.Hand();
            link.SetUnderline(true);
            addPropertyLink = link;

            AddControls(new IAxControl[] { GetPropertyList(), addPropertyLink });
            // The click handler is attached only after AddControls has placed the link in the
            // panel.
            addPropertyLink.AddClick(new EventHandler<AxClickEventArgs>(OnAddPropertyLinkClicked));

            // If no editor has a value yet, this shows the default property set for the current
            // state and mode.
            UpdateRowVisibility();
        }

        public event EventHandler<ControlEventArgs<bool>> OverridesChanged
        {
            add { overridesChangedHandlers.Add(value, true); }
            remove { overridesChangedHandlers.Remove(value); }
        }

        public event EventHandler<ControlEventArgs<bool>> ActiveChanged
        {
            add { activeChangedHandlers.Add(value, true); }
            remove { activeChangedHandlers.Remove(value); }
        }

        /// <summary>
        /// The Hint state takes precedence over the style mode: in Hint the list is the same
        /// whatever the mode. The default branch is the only one that adds both FILL and OPACITY.
        /// </summary>
        public PName[] GetNamesForStyleTag()
        {
            if (GetCurStyleState() == IxStyleState.Hint)
            {
                return new PName[]
                {
                    PName.BASE_STYLE, 
                    PName.FORE_GROUND_FILL,
                    PName.ITALIC
                };
            }

            switch (GetStyleMode())
            {
                case StyleMode.TransparentImageOnlyPanel:
                case StyleMode.TransparentPanel:
                case StyleMode.Panel:
                    return new PName[]
                    {
                        PName.BASE_STYLE, 
                        PName.FILL,
                        PName.FORE_GROUND_FILL
                    };
                case StyleMode.ImageOnlyPanel:
                    return new PName[]
                    {
                        PName.BASE_STYLE,
                        PName.OPACITY,
                        PName.IMAGE,
                        PName.IMAGE_FILTER
                    };
                case StyleMode.ImageOnly:
                    return new PName[]
                    {
                        PName.BASE_STYLE,
                        PName.FILL,
                        PName.FORE_GROUND_FILL
                    };
                default:
                    return new PName[]
                    {
                        PName.BASE_STYLE, 
                        PName.FILL,
                        PName.FORE_GROUND_FILL, 
                        PName.OPACITY
                    };
            }
        }

        private void OnPropertyListSizeChanged(object sender, EventArgs e)
        {
            // Height is the link plus a fixed gap of 10 plus the list; for example, a 20-high link
            // and a 150-high list give 180.
            Height = addPropertyLink.Height + 10d + GetPropertyList().Height;
        }

        private void OnFieldLeave(object sender, EventArgs e)
        {
            // The pending edit is committed inside an editor batch.
            using (Editor.BeginBatch())
            {
                Editor.CommitPending();
            }
        }

        private void OnFieldCaretMoved(object sender, ControlEventArgs<int> e)
        {
            // The caret is mirrored into the editor only when exactly one item is selected; with
            // several selected it is left alone.
            if (SelectionRules.IsSingle(Editor.GetSelection()))
            {
                Editor.GetTextState().Caret.MoveTo(e.Value);
            }
        }

        private void OnFieldValueCommitted(object sender, ControlEventArgs<StyleValue> e)
        {
            // The sender is expected to be a StyleTextField, because AddEvents attaches this
            // handler only to those fields.
            StyleTextField field = (StyleTextField)sender;
            // The apply runs inside a ValueScope over Editor.IsApplyingStyle, which is given its
            // current value and SetApplyingStyle as its setter.
            using (ValueScope.Enter(new Setter<bool>(SetApplyingStyle), Editor.IsApplyingStyle))
            {
                StyleApplier.Apply(Editor, e.Value, field.GetPropertyName());
            }
        }

        private void OnAddPropertyLinkClicked(object sender, AxClickEventArgs e)
        {
            // While the menu is open the link is disabled, so a second click arriving in that time
            // does nothing.
            if (!addPropertyLink.IsEnabled())
            {
                return;
            }

            SetAddEnabled(false);
            AddPropertyMenu.Show(Editor, GetCurStyleState(), GetTarget());

            // Showing the menu can end with the panel disposed; in that case the link is not
            // touched again.
            if (!IsControlDisposed())
            {
                SetAddEnabled(true);
            }
        }

        protected override void OnSelectedChanged(object sender, EventArgs args)
        {
            // The control mode is refreshed first, and then the style and tag, before listeners
            // are told the style changed.
            using (ValueScope.Enter(new Setter<bool>(SetUpdatingForSelection), isUpdating))
            {
                OnXControlMode();
                UpdateStyleAndTag();
                OnStyleChanged();
            }
        }

        public void HtmlDidChange()
        {
            using (ValueScope.Enter(new Setter<bool>(SetUpdatingForReset), isUpdating))
            {
                // If the control cannot render in the current state, only the mode is refreshed
                // and the style is left as it is.
                if (!StyleRules.CanRender(GetXControl(), GetCurStyleState()))
                {
                    OnXControlMode();
                    return;
                }

                // The replacement style has Overrides set to false, and every editor is reset
                // before OnStyleChanged runs.
                ObjectStyle style = new ObjectStyle(null, StringTable.Get(117722), true);
                style.Overrides = false;
                Style = style;
                GetPropertyList().ResetEditors(true);
                OnStyleChanged();
            }
        }

        public override void Dispose()
        {
            using (ValueScope.Enter(new Setter<bool>(SetUpdatingForDispose), isUpdating))
            {
                HoverTracker.Reset();

                ClearAllImageData();
                Style = null;

                // These unhook the handlers that CreateEditor attached through AddEvents to each
                // text field.
                foreach (StyleTextField textbox in GetPropertyList().GetTextFields())
                {
                    RemoveEvents(textbox);
                }
            }
            // base.Dispose runs only after the ValueScope has been closed.
            base.Dispose();
        }

        /// <summary>
        /// Paired with RemoveEvents: every subscription made here has a matching removal there, and
        /// the two must be changed together.
        /// </summary>
        private void AddEvents(StyleTextField textbox)
        {
            textbox.GetPopup().AddVisibleChanged(new EventHandler(OnPopupVisibleChanged));
            textbox.AddValueCommitted(new EventHandler<ControlEventArgs<StyleValue>>(OnFieldValueCommitted));
            textbox.AddCaretMoved(new EventHandler<ControlEventArgs<int>>(OnFieldCaretMoved));
            textbox.AddLeave(new EventHandler(OnFieldLeave));
            textbox.AddObserver(Editor.GetTextState().Caret);
        }

        private void OnPopupVisibleChanged(object sender, EventArgs e)
        {
            if (!((PopupControl)sender).Visible)
            {
                // When a field's popup closes, focus goes back to the panel.
                Focus();
            }
        }

        private void RemoveEvents(StyleTextField textbox)
        {
            // New delegates are built here, but .NET delegates with the same target and method
            // compare equal, so they match the ones added in AddEvents.
            textbox.GetPopup().RemoveVisibleChanged(new EventHandler(OnPopupVisibleChanged));
            textbox.RemoveValueCommitted(new EventHandler<ControlEventArgs<StyleValue>>(OnFieldValueCommitted));
            textbox.RemoveCaretMoved(new EventHandler<ControlEventArgs<int>>(OnFieldCaretMoved));
            textbox.RemoveLeave(new EventHandler(OnFieldLeave));
            textbox.RemoveObserver(Editor.GetTextState().Caret);
        }

        public override void UpdateRowVisibility()
        {
            bool allHidden = true;
            // A row is visible only when it has a value.
            foreach (PropertyEditor row in GetPropertyList().Rows)
            {
                row.Visible = row.HasValue();
                if (row.Visible)
                {
                    allHidden = false;
                }
            }

            // This also runs when the list has no rows at all; for example, in Hint state it then
            // shows BASE_STYLE, FORE_GROUND_FILL and ITALIC.
            if (allHidden)
            {
                GetPropertyList().ShowProperties(true, GetNamesForStyleTag());
            }
        }

        protected override void StyleDidChange(object sender, ControlPropertyChangedEventArgs<PName> args)
        {
            using (ValueScope.Enter(new Setter<bool>(SetUpdatingForStyle), isUpdating))
            {
                // Image data is cleared before the style and tag are rebuilt from the changed
                // style.
                ClearAllImageData();
                UpdateStyleAndTag();
                OnStyleChanged();
            }
        }

        private void SetApplyingStyle(bool value)
        {
            Editor.IsApplyingStyle = value;
        }

        /// <summary>
        /// Writes isUpdating; this and the three setters below differ only in which ValueScope is
        /// given them.
        /// </summary>
        private void SetUpdatingForSelection(bool value)
        {
            isUpdating = value;
        }

        private void SetUpdatingForReset(bool value)
        {
            isUpdating = value;
        }

        private void SetUpdatingForDispose(bool value)
        {
            isUpdating = value;
        }

        private void SetUpdatingForStyle(bool value)
        {
            isUpdating = value;
        }

        /// <summary>
        /// A property list that creates editors lazily and keeps them in the order of
        /// PropertyOrder.
        /// </summary>
        private sealed class StylePropertyList : PropertyListBase
        {
            private readonly InteractionStylePanel owner;

            /// <summary>
            /// owner must be assigned before AddProperties, because CreateEditor passes new editors
            /// to owner.AddEvents and owner.OnEditorExpandedChanged.
            /// </summary>
            public StylePropertyList(InteractionStylePanel owner, double labelWidth = 72d) : base(ControlSize.Regular, true, true, labelWidth, 120d)
            {
                SetBackColor(Palette.Background());
                this.owner = owner;
                SetControlVisible(HeaderLabel, true);
                AddProperties(new PName[] { PName.BASE_STYLE, PName.TYPEFACE });
            }

            private void AddProperties(params PName[] names)
            {
                CollectionUtil.ForEach<PName>(names, new Action<PName>(AddProperty));
            }

            /// <summary>
            /// The base may return no editor for a name, and such a name is then skipped. Color
            /// editors report expansion to the owner, and text editors have their field wired to
            /// the owner.
            /// </summary>
            protected override PropertyEditor CreateEditor(PName name)
            {
                PropertyEditor editor = base.CreateEditor(name);
                if (editor == null)
                {
                    return editor;
                }

                // Once a style is set, a newly created editor is filled from that style's entry
                // for this name.
                if (Style != null)
                {
                    ApplyStyleProperty(Style[name], Style.Capabilities);
                }

                if (StyleFactory.ColorProperties.Contains(name))
                {
                    editor.AddExpandedChanged(new EventHandler<ControlEventArgs<bool>>(owner.OnEditorExpandedChanged));
                }

                TextPropertyEditor textEditor = editor as TextPropertyEditor;
                if (textEditor == null)
                {
                    return editor;
                }

                owner.AddEvents(textEditor.Field);
                return editor;
            }

            private PropertyEditor GetOrCreateEditor(PName name)
            {
                PropertyEditor editor = FindEditor(name, false, -1d);
                if (editor != null)
                {
                    return editor;
                }

                editor = CreateEditor(name);
                if (editor == null)
                {
                    return null;
                }

                // An editor is placed before the first existing editor that comes later in
                // PropertyOrder. For example, with the order [BASE_STYLE, FILL, OPACITY] and
                // editors for BASE_STYLE and OPACITY, FILL goes in at the position of OPACITY.
                int index = CollectionUtil.IndexOf<PName>(PropertyOrder, name);
                // OfType skips controls that are not editors, but the resulting position is still
                // an index among all controls.
                PropertyEditor next = CollectionUtil.FirstOrDefault<PropertyEditor>(
                    CollectionUtil.OfType<PropertyEditor>(GetControls()),
                    control => CollectionUtil.IndexOf<PName>(PropertyOrder, control.GetPropertyName()) > index);

                int position;
                if (next != null)
                {
                    position = CollectionUtil.IndexOf<IAxControl>(GetControls(), next);
                }
                else
                {
                    // If no later editor exists, the new one is appended after the last control.
                    position = CollectionUtil.Count(GetControls());
                }

                InsertControl(position, editor, true);
                return editor;
            }

            public override void ShowProperties(bool show, params PName[] names)
            {
                foreach (PName name in names)
                {
                    // Showing creates missing editors, while hiding only looks up existing ones
                    // and never creates an editor just to hide it.
                    if (show)
                    {
                        PropertyEditor editor = GetOrCreateEditor(name);
                        if (editor != null)
                        {
                            editor.Visible = true;
                        }
                    }
                    else
                    {
                        PropertyEditor editor = FindEditor(name, false, -1d);
                        if (editor != null)
                        {
                            editor.Visible = false;
                        }
                    }
                }
            }

            protected override void ApplyStyleProperties(IEnumerable<StyleProperty> properties, Capabilities capabilities)
            {
                foreach (StyleProperty property in properties)
                {
                    ApplyStyleProperty(property, capabilities);
                }
            }

            private void ApplyStyleProperty(StyleProperty property, Capabilities capabilities)
            {
                // There are three early exits: the property is null, the capabilities do not
                // support it, or it is not overridden and has no editor yet. Only an overridden
                // property may create a new editor.
                if (property == null)
                {
                    return;
                }

                if (!CapabilityRules.Supports(capabilities, property.Name, null))
                {
                    return;
                }

                if (!property.Overridden && FindEditor(property.Name, false, -1d) == null)
                {
                    return;
                }

                PropertyEditor editor = GetOrCreateEditor(property.Name);
                if (editor == null)
                {
                    return;
                }

                editor.ApplyProperty(property, capabilities);
            }

            /// <summary>
            /// Creates the editor without changing whether it is visible.
            /// </summary>
            private void AddProperty(PName name)
            {
                GetOrCreateEditor(name);
            }
        }
    }
}
