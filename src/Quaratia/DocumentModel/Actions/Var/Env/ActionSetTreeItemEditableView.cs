/*
 * Builds dialog content for picking a tree-item image and choosing which tree items the change
 * applies to. The image picker starts from Image and keeps that property in sync through its
 * change event. The choose link opens TreeItemImageDialog, and the clear link resets the image to
 * None. Both links set ImageModified only when the picked image really differs from the current
 * one. Three radio buttons pick the scope, and the third is selected by default. On accept,
 * TargetTreeItems is computed from TreeItems: they are returned unchanged, or expanded through
 * TreeNodeObject.GetSiblings or GetParentDescendants.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.UIText;
using AxUIKit;
using AxSize = global::Geometry.Size2D;
using AxLabel = global::V0H.TextLabel;

namespace Quaratia.DocumentModel.Actions.Var.Env
{
    public class ActionSetTreeItemEditableView : AxLayout
    {
        private ImagePicker __imagePicker;
        private AxRadioButton __itemOnlyButton;
        private AxRadioButton __itemAndSiblingsButton;
        private AxRadioButton __itemSiblingsAndChildrenButton;
        /// <summary>
        /// Backing field for Image. It is read once while the content is built and is then updated
        /// from the picker's change event.
        /// </summary>
        private SetTreeItemEditableImage __image;
        /// <summary>
        /// Stays false until a choose or clear action actually changes the image. It is never reset
        /// here.
        /// </summary>
        private bool __imageModified;
        /// <summary>
        /// Source items for the scope calculation in GetTargetTreeItems. They must be set before
        /// the dialog is accepted.
        /// </summary>
        private IEnumerable<TreeItem> __treeItems;
        private IEnumerable<TreeItem> __targetTreeItems;

        public SetTreeItemEditableImage Image { get => __image; set => __image = value; }

        public bool ImageModified { get => __imageModified; set => __imageModified = value; }

        public IEnumerable<TreeItem> TreeItems { get => __treeItems; set => __treeItems = value; }

        [DialogResultValue]
        public IEnumerable<TreeItem> TargetTreeItems { get => __targetTreeItems; set => __targetTreeItems = value; }

        private void InitializeContent()
        {
            AxGrid grid1;
            AxLabel label1;
            AxLinearLayout linLayout1;
            AxAlignLayout alignLayout1;
            AxLinearLayout linLayout2;
            AxLinkButton chooseLink;
            AxLinkButton clearLink;
            AxGroupBox group1;
            AxPanel panel1;
            AxLinearLayout linLayout3;
            AxLabel label2;

            grid1 = new AxGrid();
            // Four auto rows hold the caption, the picker row, the scope group and the closing
            // label, in the order passed to AddItems.
            grid1.RowDefinitions = new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto };
            grid1.ColumnDefinitions = new GridSizing.GridSize[] { GridSizing.GridSize.Star };
            grid1.Spacing = 5d;

            label1 = new AxLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label1.Text = Translator.Instance.Translate(ProtectedStrings.Get(177604));

            linLayout1 = new AxLinearLayout(true, 0d, true, (IEnumerable<AxElement>)null);
            linLayout1.Vertical = false;
            linLayout1.Padding = new Thickness(10d, 10d, 0d, 5d);
            linLayout1.Spacing = 5d;

            __imagePicker = new ImagePicker();
            // The picker previews the image at 16 by 16.
            __imagePicker.ImageSize = new AxSize(16d, 16d);
            __imagePicker.ShowBorder = true;

            alignLayout1 = new AxAlignLayout(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Thickness));
            alignLayout1.VerticalAlignment = LayoutAlignment.Center;
            // Fixed 300-wide area for the choose and clear links beside the picker.
            alignLayout1.Width = 300d;

            linLayout2 = new AxLinearLayout(true, 0d, true, (IEnumerable<AxElement>)null);
            linLayout2.Vertical = false;
            linLayout2.Spacing = 5d;

            chooseLink = new AxLinkButton();
            chooseLink.IsLink = true;
            chooseLink.Text = Translator.Instance.Translate(ProtectedStrings.Get(92830));
            chooseLink.Clicked += OnChooseImageClicked;

            clearLink = new AxLinkButton();
            clearLink.IsLink = true;
            clearLink.Text = Translator.Instance.Translate(ProtectedStrings.Get(112114));
            clearLink.Clicked += OnClearImageClicked;

            group1 = new AxGroupBox();
            group1.Text = Translator.Instance.Translate(ProtectedStrings.Get(170906));

            panel1 = new AxPanel();

            linLayout3 = new AxLinearLayout(true, 0d, true, (IEnumerable<AxElement>)null);
            linLayout3.Spacing = 5d;

            __itemOnlyButton = new AxRadioButton("", ControlSize.Regular, true, false, false, true);
            __itemOnlyButton.Text = Translator.Instance.Translate(ProtectedStrings.Get(177778));

            __itemAndSiblingsButton = new AxRadioButton("", ControlSize.Regular, true, false, false, true);
            __itemAndSiblingsButton.Text = Translator.Instance.Translate(ProtectedStrings.Get(177810));

            __itemSiblingsAndChildrenButton = new AxRadioButton("", ControlSize.Regular, true, false, false, true);
            __itemSiblingsAndChildrenButton.Text = Translator.Instance.Translate(ProtectedStrings.Get(177858));
            // Default scope, so a fresh dialog expands to siblings and children unless the user
            // picks otherwise.
            __itemSiblingsAndChildrenButton.Selected = true;

            label2 = new AxLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label2.Text = Translator.Instance.Translate(ProtectedStrings.Get(177942));

            // Image must be assigned before content is built, because its value is copied into the
            // picker only here. The handler is attached afterwards, so this initial assignment is
            // not routed through OnImagePickerChanged.
            __imagePicker.Image = Image;
            __imagePicker.ImageChanged += OnImagePickerChanged;

            linLayout3.AddItems(new AxElement[] { __itemOnlyButton, __itemAndSiblingsButton, __itemSiblingsAndChildrenButton });
            panel1.SetContent(linLayout3, true);
            group1.SetContent(panel1, true);
            linLayout2.AddItems(new AxElement[] { chooseLink, clearLink });
            alignLayout1.SetContent(linLayout2, true);
            linLayout1.AddItems(new AxElement[] { __imagePicker, alignLayout1 });
            grid1.AddItems(new AxElement[] { label1, linLayout1, group1, label2 });

            Content = grid1;
        }

        private void OnImagePickerChanged(object sender, EventArgs e)
        {
            // Mirrors the picker back into Image but does not set ImageModified. That flag is set
            // only by the link handlers.
            Image = __imagePicker.Image;
        }

        private void OnDialogAccepted(object sender, DialogAcceptEventArgs e)
        {
            TargetTreeItems = GetTargetTreeItems();
        }

        private IEnumerable<TreeItem> GetTargetTreeItems()
        {
            // Buttons are checked in the order item only, siblings, then siblings and children.
            // The first selected button decides the result.
            if (__itemOnlyButton.Selected)
                return TreeItems;

            if (__itemAndSiblingsButton.Selected)
                return TreeNodeObject.GetSiblings(TreeItems);

            if (__itemSiblingsAndChildrenButton.Selected)
                return TreeNodeObject.GetParentDescendants(TreeItems);

            // Reached only when none of the three scope buttons is selected, leaving
            // TargetTreeItems null.
            return null;
        }

        private void OnChooseImageClicked(object sender, AxClickEventArgs e)
        {
            // A null result from the dialog leaves both the image and ImageModified unchanged.
            SetTreeItemEditableImage? image = TreeItemImageDialog.ShowDialog(false);
            if (!image.HasValue)
                return;

            // Nullable comparison against the current picker image. Picking the same image again
            // does not set ImageModified.
            if (image != __imagePicker.Image)
            {
                __imagePicker.Image = image.Value;
                ImageModified = true;
            }
        }

        private void OnClearImageClicked(object sender, AxClickEventArgs e)
        {
            // Clearing an already empty picker returns early, so ImageModified is not raised for a
            // no-op.
            if (__imagePicker.Image == SetTreeItemEditableImage.None)
                return;

            __imagePicker.Image = SetTreeItemEditableImage.None;
            ImageModified = true;
        }
    }
}
