/*
 * Refreshes and builds an inspector pane that edits properties of several widget kinds: panels,
 * repeaters, screenshots, inline frames, selection buttons, menus and connectors. Update picks one
 * branch through a chain of flags, filters the given widgets down to the matching type, and copies
 * their shared property values into the controls. The connector flag is checked on its own, so
 * connector buttons can refresh alongside any branch, and RefreshLayout runs last. Handlers return
 * early while Pre1 is set and otherwise send changes through WidgetCommands.
 * CreateDynamicPanelSection stores the controls that Update writes to, so it must run before
 * Update reaches the panel branch.
 */
using StackPanel = global::Quaratia.Platform.StackPanel;
namespace Quaratia.Old_Stuff.Inspector.Control_Panes
{
    using Quaratia.Core.Class.Factory;
    using Quaratia.Core.Class.Window;
    using Quaratia.Core.Interface;
    using Quaratia.DocumentModel.Model;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;
    using Quaratia.Properties;
    using Quaratia.Widgets;
    using Quaratia.Widgets.Core;
    using Quaratia.Widgets.Factory;
    using Quaratia.Widgets.Inspector;
    using Quaratia.Widgets.Inspector.Controls;
    using Quaratia.Widgets.Inspector.Container;
    using Quaratia.Widgets.Panes;
    using Quaratia.Widgets.ResourceManager;
    using Quaratia.Widgets.Utilities;
    using Quaratia.Widgets.Widgets;
    using Quaratia.Widgets.Widgets.Container;
    using Quaratia.Widgets.Widgets.Container.Panel;
    using Quaratia.Widgets.Widgets.Option;
    using System;
    using System.Collections.Generic;
    using Quaratia.Localization;
    using StringUtil = global::MelsaVan.StringExtensions;
    using ClickEventArgs = global::C20.a2t;
    using AlignmentPanel = global::sO9.UIBase;

    public partial class InteractionsPane : InspectorPaneLayout
    {
        #region Update
        /// <summary>
        /// Pushes the current values of the selected widgets into the pane's controls; only the
        /// first set flag among Nres, FreB, RreK, Cren, yreG and qreQ picks a branch.
        /// </summary>
        private void Update(IEnumerable<IWidget> widgets)
        {
            if (this.Nres)
            {
                List<string> panelTypeNames = SeqUtil.Of<string>(EncodedStrings.Get(15540));
                IEnumerable<DynamicPanel> panels = WidgetFilter.OfWidgetType<DynamicPanel>(widgets, panelTypeNames);
                // The Scrollbars enum is cast to int and used directly as the drop-down index, so
                // the order of PanelFunctions.ScrollBarNames has to follow the enum's integer
                // values.
                this.greH.SetSelectedIndex(WidgetValues.CommonValue<int, DynamicPanel>(0, panels, panel => (int)panel.Scrollbars));
                // The state label is fed from CreU, not from the widgets argument, so it reflects
                // that collection even when the two differ.
                this.UpdatePanelStateLabel(this.frei, WidgetFilter.OfWidgetType<DynamicPanel>(this.CreU, panelTypeNames));
                this.lreT.Selected = WidgetValues.CommonValue<bool, DynamicPanel>(false, panels, panel => panel.FitToContent);
                this.Crej.Selected = WidgetValues.CommonValue<bool, DynamicPanel>(false, panels, panel => panel.FullWidth);
            }
            else if (this.FreB)
            {
                // Only the FitToContent check box exists for repeaters, so only one value is read.
                List<string> repeaterTypeNames = SeqUtil.Of<string>(EncodedStrings.Get(15480));
                IEnumerable<Repeater> repeaters = WidgetFilter.OfWidgetType<Repeater>(widgets, repeaterTypeNames);
                this.fre3.Selected = WidgetValues.CommonValue<bool, Repeater>(false, repeaters, repeater => repeater.FitToContent);
            }
            else if (this.RreK)
            {
                this.UpdateScreenshots(widgets);
            }
            else if (this.Cren)
            {
                this.UpdateInlineFrames(widgets);
            }
            else if (this.yreG)
            {
                this.UpdateSelectionButtons(widgets);
            }
            else if (this.qreQ)
            {
                // Menus are matched by type name first; when nothing matches, the first widget's
                // proxy is tried as a menu instead.
                IEnumerable<MenuObject> listMenus = WidgetFilter.OfWidgetType<MenuObject>(widgets, SeqUtil.Of<string>(EncodedStrings.Get(17016)));
                if (SeqUtil.IsEmpty(listMenus))
                {
                    MenuObject tempMenu = SeqUtil.First<IWidget>(widgets).GetProxy() as MenuObject;
                    if (tempMenu != null)
                    {
                        // Wrapping the single proxy in a sequence lets the same CommonValue call
                        // below serve both paths.
                        listMenus = SeqUtil.Of<MenuObject>(tempMenu);
                    }
                }
                // 3 is passed as the default padding; ToString formats with the current culture,
                // so 2.5 may appear as "2,5".
                double padding = WidgetValues.CommonValue<double, MenuObject>(3d, listMenus, menuObj => menuObj.Padding);
                this.Mrev.Text = padding.ToString();
            }

            // A separate if rather than another else branch, so connector buttons can update
            // together with any of the branches above.
            if (this.VreO)
            {
                this.UpdateConnectorTypes(SeqUtil.ToList<Connector>(WidgetFilter.OfWidgetType<Connector>(widgets, SeqUtil.Of<string>(EncodedStrings.Get(16832)))));
            }

            this.RefreshLayout();
        }

        /// <summary>
        /// Fills the screenshot controls: reference label, package buttons, auto-fit, pan, zoom and
        /// crop values.
        /// </summary>
        private void UpdateScreenshots(IEnumerable<IWidget> widgets)
        {
            IEnumerable<Screenshot> screenshots = WidgetFilter.OfWidgetType<Screenshot>(widgets, SeqUtil.Of<string>(EncodedStrings.Get(15278)));
            Guid packageId = WidgetValues.CommonValue<Guid, Screenshot>(Guid.Empty, screenshots, WidgetValues.GetReferencedPackageId);
            this.jreP.Clear();
            string referenceName = null;
            // Three cases follow: no common package id with some screenshot still referring to a
            // package, no package at all, or one shared package id.
            if (packageId == Guid.Empty)
            {
                // When the id is empty but at least one screenshot still refers to a package, the
                // label shows MixedText and both Kre5 and jreP are hidden.
                if (SeqUtil.Any<Screenshot>(screenshots, screenshot => screenshot.ReferredPackageInfo != null))
                {
                    referenceName = WidgetValues.MixedText;
                    this.Kre5.Visible = false;
                    this.jreP.Visible = false;
                }
                else
                {
                    // With no package referenced, Kre5 stays visible but disabled and
                    // referenceName stays null.
                    this.Kre5.Visible = true;
                    this.jreP.Visible = false;
                    this.Kre5.SetEnabled(false);
                }
            }
            else
            {
                // With a shared id the first screenshot is taken as representative for the display
                // name and the reference update.
                Screenshot firstScreenshot = SeqUtil.First<Screenshot>(screenshots);
                this.Kre5.Visible = true;
                this.jreP.Visible = true;
                this.Kre5.SetEnabled(true);
                PackageInfo packageInfo = firstScreenshot.ReferredPackageInfo;
                if (packageInfo != null)
                {
                    referenceName = packageInfo.GetDisplayName();
                    this.UpdateScreenshotReference(firstScreenshot);
                }
            }

            // A null referenceName swaps the text label Hrek for the host of tre7; a non-null one
            // shows the name instead.
            if (referenceName == null)
            {
                this.Hrek.Visible = false;
                this.tre7.GetHost().Visible = true;
            }
            else
            {
                this.tre7.GetHost().Visible = false;
                this.Hrek.Text = referenceName;
                this.Hrek.Visible = true;
            }

            // The filter is run again here with the same type name, so this yields the same
            // screenshots as above.
            this.irea.GetAutoFitCheckBox().Selected = WidgetValues.CommonValue<bool, Screenshot>(false, WidgetFilter.OfWidgetType<Screenshot>(widgets, SeqUtil.Of<string>(EncodedStrings.Get(15278))), screenshot => screenshot.AutoFit);
            // The check box is read back after assignment, so pan and zoom are enabled only while
            // auto-fit is off.
            this.irea.GetPanZoomPanel().SetEnabled(!this.irea.GetAutoFitCheckBox().Selected);
            this.irea.PanX = WidgetValues.CommonValue<double, Screenshot>(0d, screenshots, screenshot => screenshot.PanX);
            this.irea.PanY = WidgetValues.CommonValue<double, Screenshot>(0d, screenshots, screenshot => screenshot.PanY);
            // Zoom is held as a factor and shown as a percent: a stored 1.5 becomes 150, and the
            // default of 1 shows 100.
            this.irea.Zoom = WidgetValues.CommonValue<double, Screenshot>(1d, screenshots, screenshot => screenshot.Zoom) * 100d;
            // Passes the first widget itself; the "as" cast gives null when that widget is not a
            // Screenshot.
            this.irea.SetScreenshot(SeqUtil.First<IWidget>(widgets) as Screenshot);
            // The four crop fields use 0 as their default and map left, top, right and bottom to
            // DreD, QreR, IreC and Ire6 in that order.
            this.DreD.Value = WidgetValues.CommonValue<double, Screenshot>(0d, screenshots, screenshot => screenshot.CropLeft);
            this.QreR.Value = WidgetValues.CommonValue<double, Screenshot>(0d, screenshots, screenshot => screenshot.CropTop);
            this.IreC.Value = WidgetValues.CommonValue<double, Screenshot>(0d, screenshots, screenshot => screenshot.CropRight);
            this.Ire6.Value = WidgetValues.CommonValue<double, Screenshot>(0d, screenshots, screenshot => screenshot.CropBottom);
        }

        /// <summary>
        /// Fills the inline frame controls from the common URL, scrollbars, border and preview
        /// settings.
        /// </summary>
        private void UpdateInlineFrames(IEnumerable<IWidget> widgets)
        {
            IEnumerable<InlineFrame> frames = WidgetFilter.OfWidgetType<InlineFrame>(widgets, SeqUtil.Of<string>(EncodedStrings.Get(15414)));
            string url = WidgetValues.GetCommonUrl(frames);
            // Same swap as for screenshots: an empty or null URL hides the URL label FreX and
            // shows the host of FreZ instead.
            if (StringUtil.IsNullOrEmpty(url))
            {
                this.FreX.Visible = false;
                this.FreZ.GetHost().Visible = true;
            }
            else
            {
                this.FreZ.GetHost().Visible = false;
                this.FreX.Text = url;
                this.FreX.Visible = true;
            }

            this.Pre0.SetSelectedIndex(WidgetValues.CommonValue<int, InlineFrame>(0, frames, frame => (int)frame.Scrollbars));
            this.hreW.Selected = WidgetValues.CommonValue<bool, InlineFrame>(false, frames, frame => frame.ShowBorder);
            // The preview is turned into a drop-down index by InlineFrame.GetFramePreview, and
            // rreu is shown only for the Custom preview.
            FramePreview preview = WidgetValues.CommonValue<FramePreview, InlineFrame>(default(FramePreview), frames, frame => frame.Preview);
            this.RreS.SetSelectedIndex(InlineFrame.GetFramePreview(preview));
            this.rreu.Visible = preview == FramePreview.Custom;
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Two type names are matched, so both kinds of selection button share one selected state.
        /// </summary>
        private void UpdateSelectionButtons(IEnumerable<IWidget> widgets)
        {
            string[] selectionButtonTypeStr =
            {
                EncodedStrings.Get(15792),
                EncodedStrings.Get(15726)
            };
            IEnumerable<SelectionButton> selectionButtons = WidgetFilter.OfWidgetType<SelectionButton>(widgets, selectionButtonTypeStr);
            Boolean isSelected = WidgetValues.CommonValue<bool, SelectionButton>(false, selectionButtons, selectedItem => selectedItem.Selected);
            // Prew and Nret are always set to opposite states; when CommonValue yields false, Prew
            // is selected.
            this.Prew.SetSelected(!isSelected);
            this.Nret.SetSelected(isSelected);
        }

        /// <summary>
        /// Each section field is checked for null, so this can run before every section has been
        /// built; a missing section is skipped.
        /// </summary>
        private void UpdateSectionVisibility()
        {
            if (this.FreA != null)
            {
                this.FreA.Visible = this.VreO;
            }
            if (this.jre9 != null)
            {
                this.jre9.Visible = this.Nres;
            }
            if (this.PreY != null)
            {
                this.PreY.Visible = this.FreB;
            }
            if (this.Frel != null)
            {
                this.Frel.Visible = this.RreK;
            }
            if (this.Yree != null)
            {
                this.Yree.Visible = this.Cren;
            }
            if (this.PreE != null)
            {
                this.PreE.Visible = this.yreG;
            }
            if (this.krem != null)
            {
                // ared and Xrey drive sections here but choose no branch in Update.
                this.krem.Visible = this.ared;
            }
            if (this.mref != null)
            {
                this.mref.Visible = this.qreQ;
            }
            if (this.preI != null)
            {
                this.preI.Visible = this.Xrey;
            }
        }

        /// <summary>
        /// Selects the button for the connectors' type when all of them share one; otherwise all
        /// four stay cleared.
        /// </summary>
        private void UpdateConnectorTypes(List<Connector> listConnectors)
        {
            // All four buttons are cleared first, so a mixed selection leaves none selected.
            this.ureM.SetSelected(false);
            this.breq.SetSelected(false);
            this.greL.SetSelected(false);
            this.dreF.SetSelected(false);

            // The first connector's type is the reference that the rest are compared against.
            ConnectorType typeShown = SeqUtil.First<Connector>(listConnectors).ConnType;

            Boolean isAllShown = true;
            // Starts at index 1 because index 0 is the reference; for Line, Line, SimpleCurve the
            // third entry differs, the loop breaks and nothing is selected.
            for (int connectorIndex = 1; connectorIndex < listConnectors.Count; connectorIndex++)
            {
                if (listConnectors[connectorIndex].ConnType != typeShown)
                {
                    isAllShown = false;
                    break;
                }
            }

            if (isAllShown)
            {
                // None maps to breq, SharpTurn to ureM, Line to greL and SimpleCurve to dreF; any
                // other value leaves every button cleared.
                switch (typeShown)
                {
                    case ConnectorType.None:
                        this.breq.SetSelected(true);
                        break;
                    case ConnectorType.SharpTurn:
                        this.ureM.SetSelected(true);
                        break;
                    case ConnectorType.Line:
                        this.greL.SetSelected(true);
                        break;
                    case ConnectorType.SimpleCurve:
                        this.dreF.SetSelected(true);
                        break;
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Static because it touches no pane state and only runs the reflow command.
        /// </summary>
        private static void OnReflowConnectors(object sender, object e)
        {
            WidgetCommands.ReflowConnectors();
        }

        private void OnConnectorTypeClick(object sender, EventArgs e)
        {
            // While Pre1 is set the click is ignored and no command is sent.
            if (this.Pre1)
            {
                return;
            }

            // The cast throws InvalidCastException if a sender other than a ButtonControl is wired
            // to this handler.
            ButtonControl button = (ButtonControl)sender;
            // dreF sends 3, ureM 1 and greL 2; any other sender, breq included, falls through to
            // 0.
            int connectorType = 0;
            if ((object)button == (object)this.dreF)
            {
                connectorType = 3;
            }
            else if ((object)button == (object)this.ureM)
            {
                connectorType = 1;
            }
            else if ((object)button == (object)this.greL)
            {
                connectorType = 2;
            }

            // The connector type name is the same one Update uses to filter connectors.
            String[] args = { EncodedStrings.Get(16832) };
            WidgetCommands.SetConnectorType(args, connectorType);
        }

        private void OnFullWidthChanged(object sender, EventArgs e)
        {
            if (this.Pre1)
            {
                return;
            }

            List<string> panelTypeNames = SeqUtil.Of<string>(EncodedStrings.Get(15540));
            // The panel list passed along is taken from CreU, matching the source of the state
            // label in Update.
            WidgetCommands.SetPanelFullWidth(panelTypeNames, this.Crej.Selected, WidgetFilter.OfWidgetType<DynamicPanel>(this.CreU, panelTypeNames));
        }
        #endregion

        #region Dynamic Panel Section
        /// <summary>
        /// Builds the panel section: scrollbars drop-down, fit-to-content and full-width check
        /// boxes and a state link with its label. It stores those controls in the fields Update and
        /// the handlers use.
        /// </summary>
        private InspectorControl CreateDynamicPanelSection()
        {
            StackPanel contentPanel = new StackPanel(true, 0d, true, (IEnumerable<InspectorControl>)null);
            contentPanel.SetIndent(17d);
            // 230 matches the drop-down width set below, so the controls line up.
            contentPanel.Width = 230d;

            // The heading text is localized, then upper-cased.
            LabelControl scrollbarsHeading = new LabelControl(Localizer.GetString(EncodedStrings.Get(61852)).ToUpper(), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);

            DropDownControl scrollbarsDropDown = new DropDownControl();
            scrollbarsDropDown.SetControlSize(ControlSize.Small);
            scrollbarsDropDown.SetEditable(false);
            scrollbarsDropDown.SetFlat(true);
            scrollbarsDropDown.SetShowArrow(true);
            // Item order must follow the Scrollbars enum, since Update selects by the enum's int
            // value.
            scrollbarsDropDown.SetItems(PanelFunctions.ScrollBarNames);
            scrollbarsDropDown.Width = 230d;
            this.greH = scrollbarsDropDown;

            StackPanel scrollbarsPanel = new StackPanel(true, 5d, true, (IEnumerable<InspectorControl>)null);
            scrollbarsPanel.AddChildren(new InspectorControl[] { scrollbarsHeading, this.greH });
            // Adding the handler after the items are set keeps filling the list from raising
            // OnScrollbarsChanged.
            this.greH.AddSelectionChanged(new EventHandler(this.OnScrollbarsChanged));

            CheckBoxControl fitToContentCheckBox = new CheckBoxControl(Localizer.GetString(EncodedStrings.Get(61872)), ControlSize.Regular, true, false, false, true);
            fitToContentCheckBox.SetControlSize(ControlSize.Small);
            this.lreT = fitToContentCheckBox;
            this.lreT.AddCheckedChanged(new EventHandler(this.OnFitToContentChanged));

            CheckBoxControl fullWidthCheckBox = new CheckBoxControl(Localizer.GetString(EncodedStrings.Get(61904)), ControlSize.Regular, true, false, false, true);
            fullWidthCheckBox.SetControlSize(ControlSize.Small);
            this.Crej = fullWidthCheckBox;
            this.Crej.AddCheckedChanged(new EventHandler(this.OnFullWidthChanged));

            ButtonControl stateLink = new ButtonControl(Localizer.GetString(EncodedStrings.Get(61956)), ControlSize.Regular, false, true, ControlContext.Panel);
            stateLink.SetControlSize(ControlSize.Small);
            stateLink.Link = true;
            stateLink.SetUnderline(true);
            this.hreb = stateLink;
            this.hreb.AddClick(new EventHandler<ClickEventArgs>(this.OnPanelStateLinkClick));

            // Starts empty; UpdatePanelStateLabel fills it during Update.
            LabelControl stateLabel = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            stateLabel.SetControlSize(ControlSize.Small);
            this.frei = stateLabel;

            // One auto row; the link column sizes to its text and the star column gives the label
            // the remaining width, 5 apart.
            GridPanel stateGrid = new GridPanel();
            stateGrid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
            stateGrid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star });
            stateGrid.SetColumnSpacing(5d);
            stateGrid.AddChildren(new InspectorControl[] { this.hreb, this.frei });

            contentPanel.AddChildren(new InspectorControl[] { scrollbarsPanel, this.lreT, this.Crej, stateGrid });

            AlignmentPanel alignmentPanel = new AlignmentPanel(LayoutAlignment.Stretch, LayoutAlignment.Top, default(Thickness));
            alignmentPanel.SetMargin(new Thickness(0d, 0d, 15d, 15d));
            alignmentPanel.Content = contentPanel;

            InspectorSection section = new InspectorSection(Localizer.GetString(EncodedStrings.Get(61988)), null, false, false, -1d, false);
            section.SetContent(alignmentPanel);
            // Kept in jre9 so UpdateSectionVisibility can show it only while Nres is set.
            this.jre9 = section;
            return this.jre9;
        }
        #endregion
    }
}
