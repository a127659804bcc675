/*
 * Recomputes the enabled, visible and checked states of selection menu items from the current
 * selection, and handles the menu clicks that edit tooltips, the submit button and image or vector
 * conversion. UpdateMenuItemsEnabled first sets flags shared by every selection, then applies
 * extra rules chosen by the type of the first selected item. The tooltip and submit button
 * handlers prefill a dialog from the selection and, on OK, pass the result to the public setters
 * with null ids. Each setter writes through SetProperty only when at least one target's value
 * differs from the new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Localization;
using WidgetPath = global::CF6.oFZ;

namespace Quaratia.Core.MainApp.Helpers.Cursor.Select
{
    public abstract partial class MenuHelper_Select
    {
        /// <summary>
        /// Every flag is recomputed from the given selection on each call, so no state carries over
        /// from an earlier selection except on the early return for an empty one.
        /// </summary>
        public static void UpdateMenuItemsEnabled(IEnumerable<PageRelatedObject> oSelection)
        {
            // Materializing once lets the many Any/All/OfType checks below reuse the items instead
            // of re-enumerating the caller's sequence.
            var selection = oSelection.ToArray();

            // An empty selection leaves every menu item exactly as it was, because nothing below
            // runs.
            if (!selection.Any())
            {
                return;
            }

            var firstItem = selection.First();
            selection = selection.ToArray();

            // This flag drives both Visible and eWdI on the items below, so they appear only for a
            // one-item selection.
            var singleSelection = selection.Count() == 1;
            hdw.Xdn.kxd().DCA6().aWeb().Visible = singleSelection;
            hdw.Xdn.kxd().DCA6().aWeb().eWdI(singleSelection);
            hdw.Xdn.kxd().DCA6().XWe9().Visible = singleSelection;
            hdw.Xdn.kxd().DCA6().XWe9().eWdI(singleSelection);

            hdw.Xdn.kxd().DCA6().LWef().Info.gW9T(selection.Any(item => item.IsContainer));
            hdw.Xdn.kxd().DCA6().ERROR.Info.gW9T(selection.All(item => item.HasParent));
            hdw.Xdn.kxd().DCA6().pWeS().Info.gW9T(selection.All(item => item.HasParent));
            hdw.Xdn.kxd().DCA6().pWeY().Info.gW9T(selection.All(item => item.IsContainer));
            // Only a PlainTextObject first item can make this true, and OfType ignores non-text
            // items. For example, [read-only text, image] gives true, while [image, read-only
            // text] gives false.
            hdw.Xdn.kxd().DCA6().MWeA().Info.gW9T((firstItem is PlainTextObject) && selection.OfType<PlainTextObject>().All(item => item.ReadOnly));


            // These three flags read only the first item, so other selected items' tooltip, submit
            // button or style group do not affect them.
            hdw.Xdn.kxd().DCA6().xWcH().Info.gW9T(!string.IsNullOrEmpty(firstItem.ToolTip));
            hdw.Xdn.kxd().DCA6().pWc2().Info.gW9T(firstItem.SubmitButton != null);
            hdw.Xdn.kxd().DCA6().RWce().Info.gW9T(!string.IsNullOrEmpty(firstItem.SelectedStyleGroup));

            // The first item's type alone picks the branch. Inside it, OfType narrows a mixed
            // selection to the matching subset, which always holds at least the first item, so
            // each All there is checked on a non-empty list.
            switch (firstItem)
            {
                case DynamicPanel:
                    var panels = selection.OfType<DynamicPanel>().ToList();

                    ccfu.eWdI(singleSelection);
                    ccfu.Visible = singleSelection;
                    ycfK.Info.gW9T(panels.All(mc => !mc.Scrollbars));
                    // Panel counts must exceed two: states of 3 and 5 give true, but any panel
                    // with 2 makes it false.
                    hdw.Xdn.kxd().DCA6().TriggerMouseIxCommand.Info.gW9T(panels.All(mc => mc.NumberOfPanelStates > 2));
                    xcfC.Info.gW9T(panels.All(mc => !mc.Is3DMaterial));
                    ccfR.Info.gW9T(panels.All(mc => !mc.Scrollbars && !mc.FitToContent));
                    Tcfa.Info.gW9T(panels.All(mc => !mc.Scrollbars && !mc.FitToContent));
                    mcfk.Info.gW9T(panels.All(mc => mc.NumberOfPanelStates > 2));
                    Rcf7.Info.gW9T(panels.All(mc => mc.Scrollbars || mc.FitToContent));
                    xcfD.Info.gW9T(panels.All(mc => mc.NumberOfPanelStates > 2));
                    break;
                case ReferenceDiagramObject:
                    // True only when no selected reference's master item has type Flow.
                    hdw.Xdn.kxd().DCA6().rWcK().Info.gW9T(selection.OfType<ReferenceDiagramObject>().All(refDia => refDia.MasterItem.Type != MasterItemType.Flow));
                    break;
                case Layer:
                    var layers = selection.OfType<Layer>().ToList();

                    hdw.Xdn.kxd().DCA6().TriggerMouseIxCommand.Info.gW9T(layers.All(layer => layer.IsContainer));
                    break;
                case InlineFrame:
                    var selectedItemsCountIsOne = selection.Count() == 1;

                    gcvy.eWdI(selectedItemsCountIsOne);
                    gcvy.Visible = selectedItemsCountIsOne;

                    var inlineFrames = selection.OfType<InlineFrame>().ToList();

                    AcvU.Info.gW9T(inlineFrames.All(frame => frame.CanTriggerShowHideFrame));
                    LcvO.Info.gW9T(inlineFrames.All(frame => frame.Preview != FramePreview.Fit));
                    TcvA.Info.gW9T(inlineFrames.All(frame => frame.Preview != FramePreview.Fit));

                    // The checked preview entry and the gW9T value both come from the first frame
                    // only, even when several frames are selected.
                    var inlineFrame = (InlineFrame) firstItem;
                    var preview = inlineFrame.Preview;
                    ((ChoiceMenuItemInfo) ucvM.Info).SetCheckedItems(new[] { InlineFrame.GetFramePreviewString(preview) });

                    ucvM.Info.gW9T(InlineFrame.GetFramePreviewString(preview));
                    break;
                case TextBox:
                    // Only the first text box's input type is marked as checked.
                    var inputType = ((TextBox) firstItem).Type;
                    ((ChoiceMenuItemInfo) ocvV.Info).SetCheckedItems(new[] { InputTypeFunctions.GetName(inputType) });
                    break;
                case Screenshot:
                    // Any against All: with two screenshots where one uses the new phone template,
                    // MWcZ gets true and JWcD gets false.
                    var canCreateScaledVersion = selection.OfType<Screenshot>().Any(s => s.UsesNewPhoneTemplate);
                    hdw.Xdn.kxd().DCA6().MWcZ().Info.gW9T(canCreateScaledVersion);
                    hdw.Xdn.kxd().DCA6().JWcD().Info.gW9T(selection.OfType<Screenshot>().All(s => s.UsesNewPhoneTemplate));
                    break;
                case ImageBox:
                    var imageSelection = selection.ToList();
                    hdw.Xdn.kxd().DCA6().bWcT().Info.gW9T(imageSelection.OfType<ImageBox>().All(s => s.UsesNewPhoneTemplate));

                    var imageboxes = imageSelection.OfType<ImageBox>().ToList();
                    var hasImages = imageboxes.Any(s => s.HasImage);
                    HcfW.eWdI(hasImages);
                    pcfZ.eWdI(hasImages);
                    kcfX.eWdI(hasImages);
                    // bWcT receives the All template check through gW9T above and, separately, the
                    // image-presence flag through eWdI.
                    hdw.Xdn.kxd().DCA6().bWcT().eWdI(hasImages);

                    hdw.Xdn.kxd().DCA6().YWck().eWdI(imageboxes.Any(s => s.HasImage));

                    break;
                case SelectionButton:
                    QcvF.eWdI(selection.OfType<SelectionButton>().Any(button => button.IsSelected));
                    Ccvs.eWdI(selection.OfType<SelectionButton>().Any(button => !button.IsSelected));
                    break;
                case VectorShape:
                    var vectors = selection.OfType<VectorShape>().ToList();
                    var hasVector = selection.Any(o => o is VectorShape);
                    hdw.Xdn.kxd().DCA6().UWN0().eWdI(hasVector);
                    var hasClosedVectors = vectors.Any(it => it.IsClosed);
                    hdw.Xdn.kxd().DCA6().BWNx().eWdI(hasVector);
                    Ocnc.eWdI(hasClosedVectors);
                    hdw.Xdn.kxd().DCA6().kWNg().eWdI(hasVector);
                    YcnV.eWdI(hasClosedVectors);
                    BcnI.eWdI(hasVector);
                    var booleanOperatorEnabled = !vectors.IsNullOrEmpty();

                    // A start of 0 counts and negative values do not. For example, starts [0, -1,
                    // 4] give a count of 2, enabling UWcS and, since 2 > 1, the three items that
                    // need more than one.
                    var falseOperatorCount = vectors.Count(it => it.FalseOperatorStart >= 0);
                    var hasFalseOperators = falseOperatorCount > 1;
                    hdw.Xdn.kxd().DCA6().UWcS().eWdI(falseOperatorCount > 0 && booleanOperatorEnabled);
                    hdw.Xdn.kxd().DCA6().AWcp().eWdI(hasFalseOperators && booleanOperatorEnabled);
                    hdw.Xdn.kxd().DCA6().RWcY().eWdI(hasFalseOperators && booleanOperatorEnabled);
                    hdw.Xdn.kxd().DCA6().IWNM().eWdI(hasFalseOperators && booleanOperatorEnabled);
                    // At least two vector shapes are needed for HWcj.
                    hdw.Xdn.kxd().DCA6().HWcj().eWdI(vectors.Count > 1 && booleanOperatorEnabled);
                    hdw.Xdn.kxd().DCA6().nWcE().Info.gW9T(vectors.Any(it => it.HasCurves));
                    break;
            }
        }

        private static void _mnuEditToolTip_Click(object sender, object e)
        {
            // The selection is snapshotted once. With nothing selected, no dialog opens.
            var oSelectedItems = Selection.ToList();
            if (!oSelectedItems.Any())
            {
                return;
            }

            var oSelectedText = Localizer.Translate("Layers");
            // The dialog text is seeded from SelectionValues.CommonValue over the selected items'
            // tooltips.
            var so = new SelectionParams
            {
                Title = oSelectedText,
                Label = oSelectedText,
                Text = SelectionValues.CommonValue(oSelectedItems, x => x.ToolTip)
            };

            // Any result other than OK leaves all tooltips unchanged.
            if (new Dialogs.ToolTipForm(so).ShowDialog() != AxDialogResult.OK)
            {
                return;
            }

            // No ids or targets are passed, so SetToolTip resolves targets through
            // FindObjects(null) and falls back to the current selection if that yields nothing.
            SetToolTip(null, so.Text, null);
        }

        public static void SetToolTip(ICollection<string> ids, object toolTip, IEnumerable<PageRelatedObject> targets = null)
        {
            // The cast throws for a non-string argument, while null passes through as a null
            // tooltip.
            var tooltip = (string) toolTip;
            var objects = targets ?? FindObjects(ids);
            if (!objects.Any())
            {
                // An empty lookup falls back to the selected objects instead of doing nothing.
                objects = GetSelectedObjects();
            }

            // Writing only when some item differs skips SetProperty entirely when every target
            // already has this tooltip.
            if (objects.Any(item => item.ToolTip != tooltip))
            {
                SetProperty(objects, tooltip, item => item.ToolTip, (item, value) => item.ToolTip = value);
            }
        }

        private static void _mnuConfigureSubmitButton_Click(object oSender, object oEventArgs)
        {
            var form = new Dialogs.DefaultPageLeafAndExternalLinkForm(ActiveEditor().GetViewModelBinding());
            // The form starts from SelectionValues.CommonValue of the current selection's submit
            // buttons.
            form.SubmitButton = SelectionValues.CommonValue(Selection, x => x.SubmitButton);
            if (form.ShowDialog() != AxDialogResult.OK)
            {
                return;
            }

            // Null ids are handed to FilterByIds, which decides how the targets from
            // GetTargetObjects(true) are narrowed.
            SetSubmitButton(null, form.SubmitButton);
        }

        public static void SetSubmitButton(ICollection<string> ids, object submitButton)
        {
            var submitButtonPath = (WidgetPath) submitButton;
            // ToList fixes the target set so the comparison and the write see the same objects.
            var objects = GetTargetObjects(true).FilterByIds(ids).ToList();
            if (objects.Any(item => item.SubmitButton != submitButtonPath))
            {
                SetProperty(objects, submitButtonPath, item => item.SubmitButton, (item, value) => item.SubmitButton = value);
            }
        }

        private static void _mnuImageOptCreateScaledVersion_Click(object sender, object e)
        {
            // Differs from the 2x handler only in passing false to ConvertToImage.
            ActiveEditor().ConvertToImage(false);
        }
        public static void ConvertToVectorObject(object sender, object e)
        {
            // Both flags are fixed, so this entry point always converts with true and false.
            ActiveEditor().ConvertToVector(true, false);
        }
        private static void _mnuImageOptCreate2xVersions_Click(object sender, object e)
        {
            // Same call as the scaled-version handler, but with true.
            ActiveEditor().ConvertToImage(true);
        }
    }
}
