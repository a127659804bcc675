/*
 * Builds several property sections for the document model editor that change image and
 * tree-expansion settings on the widgets at a set of locations. Each section builds its child
 * controls in its constructor and subscribes handlers to their events. When the user acts, a
 * handler passes an edit factory to the editor through DoEdit or EditWidgets. Tree sections use
 * RootTreeNodeEdit.GetEdit, where the fourth argument fills the plus/collapsed image slot and the
 * fifth fills the minus/expanded slot. A private iterator also walks the editor's sections to find
 * style editors held at a fixed child position.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Localization;
using V0H;
using PointD = global::Quaratia.Geometry.Vector2D;
using Theme = global::Quaratia.RP.Core.Theme;

namespace Quaratia.DocumentModel.Objects
{
    public partial class DocumentModelEditor
    {
        public partial class ExpandCollapseProps : PropertySection
        {
            /// <summary>
            /// Only clears the picker's image back to ImageReference.None; no widget edit is issued
            /// here.
            /// </summary>
            private void OnResetImage(object sender, EventArgs e)
            {
                ImagePicker.Image = ImageReference.None;
            }

            /// <summary>
            /// Puts the picker's image in the minus (fifth) slot and keeps the tree's current plus
            /// image and icon flag; the expanded flag is always passed as true.
            /// </summary>
            private Edit CreateMinusImageEdit(TreeNodeObject tree)
            {
                return RootTreeNodeEdit.GetEdit(tree, true, tree.RootShowIcon, tree.RootPlusImage, ImagePicker.Image);
            }

            /// <summary>
            /// The mirror of CreateMinusImageEdit: the picker's image goes in the plus (fourth)
            /// slot and the tree's current minus image is kept.
            /// </summary>
            private Edit CreatePlusImageEdit(TreeNodeObject tree)
            {
                return RootTreeNodeEdit.GetEdit(tree, true, tree.RootShowIcon, ImagePicker.Image, tree.RootMinusImage);
            }
        }

        public class ImageExpandCollapseProps : ExpandCollapseProps
        {
            internal ImageFillEditor ImageOptions { get; }

            /// <summary>
            /// The base constructor builds this section with the given arguments, and a second
            /// ExpandCollapseProps built from the same arguments is appended as a child ahead of
            /// the image controls.
            /// </summary>
            public ImageExpandCollapseProps(
                DocumentModelEditor editor,
                ICollection<string> locations,
                WidgetSpecificProps type,
                Vector2 distance,
                bool mustShow = false
            ) : base(editor, locations, type, distance, mustShow)
            {
                var expandCollapseProps = new ExpandCollapseProps(editor, locations, type, distance, mustShow);
                ImageOptions = new ImageFillEditor();
                ImageOptions.AlignmentPicker.AlignmentChanged += OnAlignmentChanged;

                // A horizontal wrapper that holds the alignment picker, so it sits as its own row
                // between the nested props and the repeat drop-down.
                var alignmentPanel = new FlowLayoutPanel2(false, 0d, true, null);
                alignmentPanel.AddChild(ImageOptions.AlignmentPicker, true);

                ImageOptions.RepeatDropDown.SelectionChanged += OnRepeatSelectionChanged;

                Append(new Control[] { expandCollapseProps, alignmentPanel, ImageOptions.RepeatDropDown });
            }

            private void OnAlignmentChanged(object sender, EventArgs e)
            {
                Editor.DoEdit(CreateAlignmentEdit);
            }

            /// <summary>
            /// The selection event is marked handled only after the edit has been submitted.
            /// </summary>
            private void OnRepeatSelectionChanged(object sender, SelectionEventArgs e)
            {
                Editor.DoEdit(CreateRepeatEdit);
                e.Handled = true;
            }

            /// <summary>
            /// Reads the alignment once, then applies that single value to every VectorShape found
            /// at the section's locations.
            /// </summary>
            private Edit CreateAlignmentEdit()
            {
                var alignment = ImageOptions.AlignmentPicker.Alignment;

                List<VectorShape> shapes = ListUtil.ToList(WidgetLookup.FindAll<VectorShape>(Editor.Widgets, Locations));
                // The edit object is built from the shape list before the loop below changes any
                // shape's property.
                var edit = new WidgetPropertiesEdit(shapes, false, null);

                foreach (var shape in shapes)
                {
                    shape.SetProperty(Quaratia.Constants.PName.IMAGE_ALIGNMENT, alignment, true, true);
                }

                return edit;
            }

            private Edit CreateRepeatEdit()
            {
                // The drop-down's selected position is used directly as an index into RepeatModes,
                // so both must list the modes in the same order.
                ImageRepeat repeat = ImageOptions.RepeatModes[ImageOptions.RepeatDropDown.SelectedIndex];

                List<VectorShape> shapes = ListUtil.ToList(WidgetLookup.FindAll<VectorShape>(Editor.Widgets, Locations));
                var edit = new WidgetPropertiesEdit(shapes, false, null);

                foreach (var shape in shapes)
                {
                    shape.SetProperty(Quaratia.Constants.PName.IMAGE_REPEAT, repeat, true, true);
                }

                return edit;
            }
        }

        /// <summary>
        /// Section made of a checkbox and, under it, an indented panel with two preset tree-style
        /// links and two expand/collapse image editors.
        /// </summary>
        public class ExpandCollapseTreeWidget : PropertySection
        {
            readonly ExpandCollapseProps props;
            readonly ExpandCollapseProps alwaysExpandedProps;
            readonly FlowLayoutPanel2 iconsPanel;
            readonly CheckBox checkBox;

            public ExpandCollapseTreeWidget(DocumentModelEditor editor, ICollection<string> locations) : base(editor, locations)
            {
                Spacing = 17;

                // Toggling this checkbox sets the expanded flag on every tree at the section's
                // locations.
                checkBox = new CheckBox(Localizer.Translate(StringTable.Get(203628)), CheckBoxStyle, true, false, false, true);
                checkBox.CheckedChanged += OnAxCheckButtonCheckedChanged;

                // The 20-unit left padding indents the icon options under the checkbox.
                iconsPanel = new FlowLayoutPanel2(true, 0d, true, null)
                             {
                                 Spacing = 17,
                                 Padding = new Thickness(20d, 0d, 0d, 0d)
                             };

                // Vertical is false, so the two style links sit side by side, 11 units apart.
                var linksPanel = new FlowLayoutPanel2(true, 0d, true, null)
                                 {
                                     Vertical = false,
                                     Spacing = 11
                                 };

                var treeStyle0Link = new TextLabel
                                     {
                                         AutoSize = true,
                                         Link = true,
                                         Text = Localizer.Translate(StringTable.Get(172848)),
                                         ControlSize = ControlSize.Regular
                                     };

                var treeStyle1Link = new TextLabel
                                     {
                                         AutoSize = true,
                                         Link = true,
                                         Text = Localizer.Translate(StringTable.Get(172872)),
                                         ControlSize = ControlSize.Regular
                                     };

                var propsPanel = new FlowLayoutPanel2(true, 0d, true, null)
                                 {
                                     Spacing = 17
                                 };

                // The two editors get the same arguments except for the last flag: false here and
                // true for props.
                alwaysExpandedProps = new ExpandCollapseProps(Editor, Locations, WidgetSpecificProps.ExpandCollapse, new Vector2(9, 9), false);
                props = new ExpandCollapseProps(Editor, Locations, WidgetSpecificProps.ExpandCollapse, new Vector2(9, 9), true);

                linksPanel.Append(new Control[] { treeStyle0Link, treeStyle1Link });
                propsPanel.Append(new Control[] { alwaysExpandedProps, props });
                iconsPanel.Append(new Control[] { linksPanel, propsPanel });

                treeStyle0Link.Click += OnTreeStyle0Click;
                treeStyle1Link.Click += OnTreeStyle1Click;

                Append(new Control[] { checkBox, iconsPanel });
            }

            /// <summary>
            /// Preset style 0: loads both images from TreeImages and applies them to each tree,
            /// keeping each tree's current icon flag.
            /// </summary>
            private void OnTreeStyle0Click(object sender, EventArgs e)
            {
                ImageReference collapsedImage = ImageReference.FromResource(TreeImages.tree0_collapsed, "", -1d, true);
                ImageReference expandedImage = ImageReference.FromResource(TreeImages.tree0_expanded, "", -1d, true);

                // Collapsed goes in the plus slot (fourth) and expanded in the minus slot (fifth),
                // matching the order used by ExpandCollapseProps. The expanded flag is forced to
                // true.
                Editor.EditWidgets(Locations, (TreeNodeObject tree) => RootTreeNodeEdit.GetEdit(tree, true, tree.RootShowIcon, collapsedImage, expandedImage));
            }

            /// <summary>
            /// Same as style 0 but with the tree1 resources.
            /// </summary>
            private void OnTreeStyle1Click(object sender, EventArgs e)
            {
                ImageReference collapsedImage = ImageReference.FromResource(TreeImages.tree1_collapsed, "", -1d, true);
                ImageReference expandedImage = ImageReference.FromResource(TreeImages.tree1_expanded, "", -1d, true);

                Editor.EditWidgets(Locations, (TreeNodeObject tree) => RootTreeNodeEdit.GetEdit(tree, true, tree.RootShowIcon, collapsedImage, expandedImage));
            }

            /// <summary>
            /// The sender is cast to CheckBox, so this handler must only be attached to a CheckBox.
            /// </summary>
            void OnAxCheckButtonCheckedChanged(object sender, EventArgs e)
            {
                var axCheckButton = (CheckBox)sender;

                // Only the expanded flag changes; each tree passes back its own current icon flag
                // and plus and minus images.
                Editor.EditWidgets(Locations, (TreeNodeObject tree) => RootTreeNodeEdit.GetEdit(tree, axCheckButton.Selected, tree.RootShowIcon, tree.RootPlusImage, tree.RootMinusImage));
            }
        }

        /// <summary>
        /// Single horizontal row: a caption box, then a link-styled label that opens an info popup.
        /// </summary>
        public class InfoLinkSection : PropertySection
        {
            /// <summary>
            /// Created once and reused for every show.
            /// </summary>
            private InfoPopup Info { get; }

            internal TextLabel InfoLink { get; }

            public InfoLinkSection(DocumentModelEditor editor, ICollection<string> locations) : base(editor, locations)
            {
                Vertical = false;
                Spacing = 11;

                InfoLink = new TextLabel
                           {
                               ControlSize = ControlSize.Regular,
                               Underline = true,
                               ForeColor = Theme.Current.GetLinkColor(),
                               AutoSize = false
                           };

                // Anchored to the link and shown 20 units below it; CloseOnLeave is set to true.
                Info = new InfoPopup(Editor.Client, false, true)
                       {
                           Offset = new PointD(0d, 20d),
                           Anchor = InfoLink,
                           CloseOnLeave = true
                       };

                // Clicking and hovering both go to the same handler, so the popup can appear
                // without a click.
                InfoLink.Click += OnInfoLinkActivated;
                InfoLink.MouseHover += OnInfoLinkActivated;

                Append(new Control[]
                       {
                           new ConnectorTextBox(Localizer.Translate(StringTable.Get(203682)), LabelStyle, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true),
                           InfoLink
                       });
            }

            private void OnInfoLinkActivated(object sender, EventArgs e)
            {
                // CanShow gates each request, so repeated hover and click events only show the
                // popup when this returns true.
                if (Info.CanShow())
                {
                    Host.ShowPopup(Info);
                }
            }
        }

        /// <summary>
        /// A lazy iterator: sections are read only as the caller enumerates, so the result reflects
        /// the sections at that moment.
        /// </summary>
        private IEnumerable<StyleEditor> EnumerateIxStyleEditors()
        {
            foreach (var section in GetSections())
            {
                // When the key is absent, the out variable is left null and the check below skips
                // the section.
                section.GetControls().TryGetValue(WidgetSpecificProps.HasIxStyle, out Control control);

                // The style editor is expected at child index 1, so any control with fewer than
                // two children is passed over.
                if (control == null || control.ChildCount <= 1)
                {
                    continue;
                }

                // A control whose second child is not a StyleEditor is skipped without error.
                if (control.GetChild(1) is StyleEditor styleEditor)
                {
                    yield return styleEditor;
                }
            }
        }
    }
}
