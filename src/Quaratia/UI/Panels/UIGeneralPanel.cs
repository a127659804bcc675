/*
 * A panel that lets the user edit a text style and apply it to the current selection: a toggle for
 * double-tap use on top, a style selector in the middle, and Update and Create Inline buttons plus
 * a close link below. The Style property connects the selector to the TextStyle it shows.
 * Assigning it moves the property-changed subscription to the new style and refreshes the toggle.
 * Update copies the controller's style into the selected style, and Create Inline builds a new
 * style from it and hands that style to the controller. Document changes reload the selector from
 * the stylesheet, and dismissal clears the panel's state and its client.
 */
using System;
using System.Linq;
using Quaratia;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Saving;
using Quaratia.LayoutEngine;
using Quaratia.Platform;
using Quaratia.Platform.Content.Labels;
using Quaratia.Platform.Content.Text;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Core;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.Drawing.Text;
using Quaratia.Platform.Graphics;
using Quaratia.Platform.Models;
using Quaratia.Platform.ObjectModel;
using Quaratia.Platform.Reactive;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Types;
using ClickEventArgs = global::C20.a2t;
using GridLayout = global::Quaratia.Platform.GridPanel;

namespace Quaratia.UI.Panels
{
    /// <summary>
    ///    A widget-panel that gives access to an editor's general editing attributes.
    /// </summary>
    public class UIGeneralPanel : UIControl
    {
        #region Fields
        private IEditorClient clientMemberField;
        private UIStyleSelector zz_styleSelector;
        private ToggleButton zz_useSingleKey;
        /// <summary>
        /// Set while UpdateTextItemStyleButtons writes the toggle, so a change made from code is
        /// not pushed back into the selector as if the user had clicked.
        /// </summary>
        private bool m_updatingUsesDoubleTap;

        #endregion

        #region Constructors
        private void zz_useSingleKey_Clicked(object sender, EventArgs e)
        {
            if (!m_updatingUsesDoubleTap)
            {
                zz_styleSelector.SetUsesDoubleTap(zz_useSingleKey.Selected);
            }
        }

        private void UpdateStyleClicked(object sender, ClickEventArgs e)
        {
            ConformStyleToSelection();
        }

        /// <summary>
        /// Responsible for creating all the components and layout in this panel.
        /// </summary>
        private void InitializeComponent(double styleSelectorWidth)
        {
            GridLayout grid = new GridLayout();
            grid.RowSpacing = UIControl.DefaultSpacing;
            grid.SetColumnLengths(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            grid.SetRowLengths(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star, GridSizing.GridSize.Auto });

            zz_useSingleKey = new ToggleButton("", ControlSize.Regular, true, false, false, true);
            zz_useSingleKey.AutoSize = true;
            zz_useSingleKey.Text = Localize.G(LocalizationKeys.StylePanel_UsesDoubleTap);
            zz_useSingleKey.AddClickedHandler(new EventHandler(zz_useSingleKey_Clicked));

            zz_styleSelector = new UIStyleSelector(styleSelectorWidth, ControlSize.Regular, true);
            zz_styleSelector.SetPropertiesEnabled(true, new PName[] { PName.IX_STYLES });
            zz_styleSelector.SetPropertiesEnabled(false, new PName[] { PName.BOLD, PName.ITALIC });

            var color_group_panel = new UIPanel(PanelIds.StyleSelectorPanel, true, false, (UIPanelIcon)null);
            {
                color_group_panel.Content = zz_styleSelector;
                color_group_panel.Padding = new Margins(1);
                color_group_panel.FillsAvailableSpace = true;
                color_group_panel.ForCrashTesting = "UIGeneralPanel color_panel";
            }

            GridLayout icon_panel = new GridLayout();
            icon_panel.ColumnSpacing = 5;
            icon_panel.CellSpacing = UIControl.DefaultSpacing;
            icon_panel.Margin = new Margins(0, 5, 0, 0);
            icon_panel.SetColumnLengths(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(80, double.MinValue), GridSizing.GridSize.Star });
            icon_panel.SetRowLengths(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });

            var updateButton = new UIButton(Localize.G(LocalizationKeys.StylePanel_Update), ControlSize.Regular, true, true, ControlContext.Panel);
            updateButton.Width = 80;
            updateButton.AddClickHandler(new EventHandler<ClickEventArgs>(UpdateStyleClicked));

            var updateLabel = new UILabel(Localize.G(LocalizationKeys.StylePanel_UpdateDescription), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);

            var createButton = new UIButton(Localize.G(LocalizationKeys.StylePanel_CreateInline), ControlSize.Regular, true, true, ControlContext.Panel);
            createButton.Width = 80;
            createButton.AddClickHandler(new EventHandler<ClickEventArgs>(CreateInlineStyleClicked));

            var createLabel = new UILabel(Localize.G(LocalizationKeys.StylePanel_CreateInlineDescription), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);

            var closeLink = new LinkLabel();
            closeLink.Text = Localize.G(LocalizationKeys.StylePanel_Close);
            closeLink.IsLink = true;
            closeLink.AddClickHandler(new EventHandler<ClickEventArgs>(OnCloseClicked));

            var closeAlignment = new UIAlign(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Margins));
            closeAlignment.VerticalAlignment = LayoutAlignment.Fit;
            closeAlignment.HorizontalAlignment = LayoutAlignment.Far;
            closeAlignment.Content = closeLink;
            closeAlignment.Margin = new Margins(0, 10, 0, 0);

            icon_panel.AddChildren(new UIElement[] { updateButton, updateLabel, createButton, createLabel, new UIElement(), closeAlignment });
            grid.AddChildren(new UIElement[] { zz_useSingleKey, color_group_panel, icon_panel });
            AddChild(grid, true);
        }
        #endregion // Constructors

        #region Implementation
        private void OnDismissed(object sender, DismissEventArgs e)
        {
            Hide();
            // Assigning null runs the Style setter, which removes the handler from the outgoing
            // style before the selector is cleared.
            Style = null;
            // Unsubscribes before Client is cleared below, while the client is still reachable.
            Client.GetDocumentChanged().RemoveHandler(new EventHandler<PropertyChangedEventArgs<DocumentChangeAction>>(ProcessDocumentChangedEvent));
            var editor = Client.DiagramEditor as DiagramEditorControl;
            if (editor != null)
            {
                editor.Focus();
            }
            // Controller and ProcessDocumentChangedEvent both read Client, so they need a new
            // client to be assigned before they run again.
            Client = null;
        }

        private void ProcessDocumentChangedEvent(object sender, PropertyChangedEventArgs<DocumentChangeAction> e)
        {
            LoadDataFromStyleSheet(Client);
        }

        private void LoadDataFromStyleSheet(IEditorClient client)
        {
            // The whole stylesheet is reloaded into the selector on every document change.
            zz_styleSelector.LoadStyleSheet<TextStyle>(client.GetDocument().StyleSheet);
        }

        private IEditorClient Client
        {
            get { return this.clientMemberField; }
            set
            {
                this.clientMemberField = value;
            }
        }

        private ModelController Controller
        {
            get { return this.Client.Controller; }
        }

        private TextStyle Style
        {
            get { return (TextStyle)zz_styleSelector.Style; }
            set
            {
                // The outgoing style is read from the selector before AssignStyle replaces it, so
                // the handler is removed from the old style, not the new one.
                if (Style != null)
                {
                    Style.RemovePropertyChangedHandler(new EventHandler<ValueChangedEventArgs<PName>>(styleSelector_TextStyleChanged));
                }

                zz_styleSelector.AssignStyle(value, true);
                UpdateTextItemStyleButtons();

                if (Style != null)
                {
                    Style.AddPropertyChangedHandler(new EventHandler<ValueChangedEventArgs<PName>>(styleSelector_TextStyleChanged));
                }
            }
        }

        private void ConformStyleToSelection()
        {
            TextStyle style = Style;
            style.CopyFrom(Controller.Style);
            // Overridden flags left by CopyFrom are saved here and written back after the typeface
            // is set, so those values are the ones kept.
            bool sizeOverridden = style.FontSizeSetting().Overridden;
            bool familyOverridden = style.FontFamilySetting().Overridden;
            style.Typeface = Controller.Style.TypefaceForRender;
            style.FontSizeSetting().Overridden = sizeOverridden;
            style.FontFamilySetting().Overridden = familyOverridden;
            // Bold and italic take the family's overridden flag, not their own.
            style.BoldSetting().Overridden = familyOverridden;
            style.ItalicSetting().Overridden = familyOverridden;
            // Reassigning the same object still runs the setter, which re-sends the style to the
            // selector, refreshes the toggle and re-attaches the handler.
            Style = style;
        }

        private void UpdateTextItemStyleButtons()
        {
            // The update flag is scoped around the toggle write so that zz_useSingleKey_Clicked
            // can tell this write apart from a user click.
            using (FlagScope.Create(new ugr.Callback<bool>(updateUsesDoubleTap), false))
            {
                zz_useSingleKey.Selected = zz_styleSelector.GetUsesDoubleTap();
            }
        }

        private void styleSelector_TextStyleChanged(object sender, EventArgs e)
        {
            UpdateTextItemStyleButtons();
        }

        private void CreateInlineStyleClicked(object sender, ClickEventArgs e)
        {
            Hide();
            // Built from an editing form of the current style, named with the inline-style key,
            // and given all capabilities.
            TextStyle style = TextStyle.Create(Style.ForStyleEditing(), LocalizationKeys.TextLabel_InlineStyleName, null,
                                               Capabilities.All);
            // When the typeface already reports a style, explicit bold and italic are switched to
            // IGNORE before the style is assigned.
            if (style.Typeface.IsStyled(false))
            {
                style.Bold = BoolOverride.IGNORE;
                style.Italic = BoolOverride.IGNORE;
            }
            // The controller receives the result of ForStyleEditing rather than the created style
            // object itself.
            Controller.AssignStyle(style.ForStyleEditing());
        }
        
        private void updateUsesDoubleTap(bool b)
        {
            m_updatingUsesDoubleTap = b;
        }
        #endregion //Implementation
    }
}
