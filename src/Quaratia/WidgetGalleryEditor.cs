/*
 * Builds property-editing panels for gallery selections inside WidgetGalleryEditor, plus static
 * helpers for canvas commands and the reference page panel. Each nested panel keeps the editor and
 * a collection of widget ids. On every event it re-queries editor.Widgets with those ids, so it
 * acts on the current model rather than a list captured earlier. User actions become property
 * changes or commands executed through the editor. Model updates reach the panels through
 * callbacks registered with the editor. A static constructor fills the shared localized strings,
 * property lists, caches, label font and a property-to-number map that the rest of the class
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Localization;
using V0H;
using Size = global::Geometry.Size2D;
using Theme = global::Quaratia.RP.Core.Theme;

namespace Quaratia
{
    public partial class WidgetGalleryEditor : WidgetEditor, IWidgetGalleryEditor, IViewController
    {
        /// <summary>
        /// Two-item selector bound to HideHintOnFocus of the matched widgets: index 0 stands for
        /// false and index 1 for true, both when reading the model and when writing back to it.
        /// </summary>
        public class WidgetSizeProportionBarProps : OptionSelector
        {
            private readonly WidgetGalleryEditor editor;
            /// <summary>
            /// Only the ids are held, not the widgets, so each handler resolves the current widgets
            /// again from editor.Widgets.
            /// </summary>
            private readonly ICollection<string> galleryGuids;

            public WidgetSizeProportionBarProps(WidgetGalleryEditor editor, ICollection<string> galleryGuids)
            {
                this.editor = editor;
                this.galleryGuids = galleryGuids;
                ControlSize = ControlSize.Regular;
                OverflowVertically = false;
                OverflowHorizontal = true;
                FitToContent = true;
                List<string> items = new List<string>();
                items.Add(Localizer.Translate(StringTable.Get(203612)));
                items.Add(Localizer.Translate(StringTable.Get(91260)));
                SetItems(items);
                // The initial selection is the first item, which matches index 0 (false) before
                // any update arrives.
                SelectedItem = Localizer.Translate(StringTable.Get(203612));
                // Subscribing only after the initial selection keeps that assignment from reaching
                // OnSelectionChanged during construction.
                SelectionChanged += OnSelectionChanged;
                // After this call the editor drives OnEditorUpdated, which keeps the selection in
                // step with the model.
                this.editor.RegisterForUpdate(OnEditorUpdated);
            }

            private void OnEditorUpdated(object sender, EventArgs e)
            {
                // With no widgets loaded, the current selection is left as it is.
                if (editor.Widgets == null)
                {
                    return;
                }
                List<Widget> widgets = WidgetQuery.WithIds(editor.Widgets, galleryGuids).ToList();
                if (!widgets.Any())
                {
                    // An id collection that matches nothing also leaves the selection unchanged.
                    return;
                }
                // The value is read through IsHideHintOnFocus, so a widget that is not a
                // PlainTextObject counts as false; a true result selects the second item.
                if (WidgetGalleryEditor.GetCommonValue<bool, Widget>(false, widgets, new Func<Widget, bool>(IsHideHintOnFocus)))
                {
                    SelectedIndex = 1;
                }
                else
                {
                    SelectedIndex = 0;
                }
            }

            private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
            {
                // Writes SelectedIndex == 1 to every widget whose id is in the collection, using
                // the getter and setter below. Because the widgets are re-queried here, the write
                // reaches whatever matches at the moment of the change.
                editor.ApplyPropertyChange<bool, Widget>(WidgetQuery.WithIds(editor.Widgets, galleryGuids), SelectedIndex == 1, new Func<Widget, bool>(IsHideHintOnFocus), new Action<Widget, bool>(SetHideHintOnFocus), true);
            }

            private void SetHideHintOnFocus(Widget widget, bool value)
            {
                // Widgets that are not PlainTextObject are skipped, so in a mixed selection only
                // the text objects change.
                PlainTextObject textObject = widget as PlainTextObject;
                if (textObject != null)
                {
                    textObject.HideHintOnFocus = value;
                }
            }

            private bool IsHideHintOnFocus(Widget widget)
            {
                PlainTextObject textObject = widget as PlainTextObject;
                if (textObject != null)
                {
                    return textObject.HideHintOnFocus;
                }
                // Mirrors the setter: a widget without the property reports false.
                return false;
            }
        }

        /// <summary>
        /// Base panel shared by the nested providers; it only stores the editor and id collection
        /// and exposes them to subclasses through the internal accessors.
        /// </summary>
        public class WidgetGalleryEditorWidgetProvider : Panel
        {
            private readonly WidgetGalleryEditor editor;
            private readonly ICollection<string> galleryGuids;
            internal WidgetGalleryEditor Editor => editor;
            internal ICollection<string> GalleryGuids => galleryGuids;

            public WidgetGalleryEditorWidgetProvider(WidgetGalleryEditor editor, ICollection<string> galleryGuids)
                : base(true, 0.0, true, (IEnumerable<ViewControl>)null)
            {
                this.editor = editor;
                this.galleryGuids = galleryGuids;
            }
        }

        /// <summary>
        /// Horizontal row with a localized label, a 16x16 icon and an edit link. The link hands the
        /// matched tree nodes to the decorator editing helper.
        /// </summary>
        public class DecoratorGroupProvider : WidgetGalleryEditorWidgetProvider
        {
            private readonly WidgetIconProps iconProps;
            private readonly LinkButton editButton;
            internal WidgetIconProps IconProps => iconProps;
            private LinkButton EditButton => editButton;

            public DecoratorGroupProvider(WidgetGalleryEditor editor, ICollection<string> galleryGuids)
                : base(editor, galleryGuids)
            {
                Vertical = false;
                Spacing = 11.0;
                WidgetIconProps widgetIconProps = new WidgetIconProps();
                widgetIconProps.SetSize(new Size(16, 16));
                widgetIconProps.GenerateNoneIcon = true;
                iconProps = widgetIconProps;
                NamedWidth itemPanelSize = default(NamedWidth);
                StackPanelSetting stackPanelSetting = new StackPanelSetting(LayoutAlignment.Stretch, LayoutAlignment.Stretch, itemPanelSize);
                stackPanelSetting.VerticalAlignment = LayoutAlignment.Center;
                // Gives items in the stack setting a minimum width of 300.
                stackPanelSetting.ItemsMinWidth = 300.0;
                Panel panel = new Panel(true, 0.0, true, (IEnumerable<ViewControl>)null);
                panel.Vertical = false;
                panel.Spacing = 5.0;
                LinkButton linkButton = new LinkButton();
                linkButton.AutoSize = true;
                linkButton.Text = Localizer.Translate(StringTable.Get(83564));
                linkButton.ControlSize = ControlSize.Regular;
                editButton = linkButton;
                EditButton.Click += OnEditButtonClick;
                panel.AddRange(new ViewControl[] { EditButton });
                // The link sits in its own horizontal panel, and that panel is added to the stack
                // setting as one item.
                stackPanelSetting.Add(panel, renderAsItem: true);
                // Children are added in this order: label (using the label font set in the static
                // constructor), icon, then the link group.
                AddRange(new ViewControl[]
                {
                    new TextLabel(Localizer.Translate(StringTable.Get(41096)), gj84, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true),
                    IconProps,
                    stackPanelSetting
                });
            }

            private void OnEditButtonClick(object sender, EventArgs e)
            {
                // OfTypeWithIds keeps only TreeNodeObject widgets among the ids, so other widget
                // types in the gallery are not passed on.
                WidgetGalleryEditor.EditDecorators(Editor.DiagramEditor, WidgetQuery.OfTypeWithIds<TreeNodeObject>(Editor.Widgets, GalleryGuids));
            }
        }

        public partial class FolderReferencePanel : WidgetGalleryEditorWidgetProvider
        {
            /// <summary>
            /// Fixed at construction; in the ExpandCollapse case it decides whether the expanded or
            /// the collapsed image is written.
            /// </summary>
            private readonly bool expand;
            /// <summary>
            /// Selects which branch OnIconImageChanged takes; values other than the three handled
            /// there make an image change do nothing.
            /// </summary>
            private readonly WidgetSpecificProps specificProps;
            private readonly WidgetIconProps widgetIconProps;
            private bool Expand => expand;
            private WidgetSpecificProps SpecificProps => specificProps;
            internal WidgetIconProps IconProps => widgetIconProps;

            public FolderReferencePanel(WidgetGalleryEditor editor, ICollection<string> galleryGuids, WidgetSpecificProps specificProps, Size iconSize, bool expand = false)
                : base(editor, galleryGuids)
            {
                this.expand = expand;
                this.specificProps = specificProps;
                Vertical = false;
                Spacing = 5.0;
                PropsImageControl propsImageControl = new PropsImageControl(false);
                // The panel keeps the control's IconProps and its browse button, not the
                // PropsImageControl itself.
                widgetIconProps = propsImageControl.IconProps;
                IconProps.SetSize(iconSize);
                NamedWidth itemPanelSize = default(NamedWidth);
                StackPanelSetting stackPanelSetting = new StackPanelSetting(LayoutAlignment.Stretch, LayoutAlignment.Stretch, itemPanelSize);
                stackPanelSetting.VerticalAlignment = LayoutAlignment.Far;
                stackPanelSetting.ItemsMinWidth = 300.0;
                // Every new image on the icon, including one picked through the browse button, is
                // handled in OnIconImageChanged.
                IconProps.ImageChanged += OnIconImageChanged;
                Panel horizontalPanel = new Panel(true, 0.0, true, (IEnumerable<ViewControl>)null);
                horizontalPanel.Vertical = false;
                horizontalPanel.Spacing = 5.0;
                propsImageControl.BrowseButton.SetContext(ControlContext.ImageControl);
                propsImageControl.BrowseButton.Click += OnBrowseButtonClick;
                // Clearing the image uses its own handler, separate from ImageChanged.
                propsImageControl.IconProps.ImageCleared += OnIconImageCleared;
                horizontalPanel.Add(propsImageControl.BrowseButton, renderAsItem: true);
                stackPanelSetting.Add(horizontalPanel, renderAsItem: true);
                AddRange(new ViewControl[] { IconProps, stackPanelSetting });
            }

            /// <summary>
            /// Turns a new icon image into a model change chosen by SpecificProps. ImportImage asks
            /// for confirmation, then updates the matched ImageBox or VectorShape widgets.
            /// FramePreview applies the reference through GalleryUtil. ExpandCollapse builds one
            /// change per tree node.
            /// </summary>
            private void OnIconImageChanged(object sender, EventArgs e)
            {
                ImageRefMatcher matcher = new ImageRefMatcher();
                WidgetSpecificProps props = SpecificProps;
                if (props == WidgetSpecificProps.ImportImage)
                {
                    if (!Editor.ConfirmImageImport())
                    {
                        // Declining the confirmation returns before any widget is touched.
                        return;
                    }
                    // The matcher carries the chosen reference, so its Matches predicates compare
                    // each widget against it.
                    matcher.imageRef = IconProps.GetImageRef();
                    // The two id checks are tried in order, so if both keys are present only the
                    // ImageBox branch runs.
                    if (GalleryGuids.Contains(StringTable.Get(17840)))
                    {
                        List<ImageBox> imageBoxes = WidgetQuery.OfTypeWithIds<ImageBox>(Editor.Widgets, GalleryGuids).ToList();
                        // An update is issued only if some box differs. All is true on an empty
                        // list, so no command runs when no ImageBox matches.
                        if (!imageBoxes.All(matcher.MatchesImageBox))
                        {
                            // One command covers the whole list, including boxes that already held
                            // the reference.
                            Editor.ExecuteCommand(ImageRefUtil.BuildImageUpdate<ImageBox>(imageBoxes, matcher.imageRef, Editor.DiagramEditor), true);
                        }
                    }
                    else if (GalleryGuids.Contains(StringTable.Get(17656)))
                    {
                        List<VectorShape> vectorShapes = WidgetQuery.OfTypeWithIds<VectorShape>(Editor.Widgets, GalleryGuids).ToList();
                        if (!vectorShapes.All(matcher.MatchesVectorShape))
                        {
                            // The same rule as for boxes: one command for all listed shapes,
                            // issued only when at least one differs.
                            Editor.ExecuteCommand(ImageRefUtil.BuildImageUpdate<VectorShape>(vectorShapes, matcher.imageRef, Editor.DiagramEditor), true);
                        }
                    }
                }
                else if (props == WidgetSpecificProps.FramePreview)
                {
                    // The collection-level apply receives the ids themselves rather than resolved
                    // widgets, along with the icon's current reference.
                    Editor.ApplyGalleryValue<ImageReference>(new Action<ICollection<string>, ImageReference>(GalleryUtil.ApplyFramePreview), GalleryGuids, IconProps.GetImageRef());
                }
                else if (props == WidgetSpecificProps.ExpandCollapse)
                {
                    if (Expand)
                    {
                        // Each TreeNodeObject among the ids gets a PropertyChange built from the
                        // expanded-image builder; the collapsed builder is used otherwise.
                        Editor.ApplyToTreeNodes(GalleryGuids, new Func<TreeNodeObject, PropertyChange>(BuildExpandedImageChange));
                    }
                    else
                    {
                        Editor.ApplyToTreeNodes(GalleryGuids, new Func<TreeNodeObject, PropertyChange>(BuildCollapsedImageChange));
                    }
                }
            }

            private void OnBrowseButtonClick(object sender, EventArgs e)
            {
                ImageReference? imageRef = ImageRefUtil.PickImage(true);
                // When the picker returns no value, the icon keeps its current image.
                if (imageRef.HasValue)
                {
                    IconProps.SetImageRef(imageRef.Value);
                }
            }
        }

        /// <summary>
        /// Enables canvas commands from the selected VectorShapes. flag becomes true at the first
        /// shape with a reference page or folder, and flag2 at the second, where the loop stops.
        /// For example, three shapes with two references give both flags true: the multi commands,
        /// Copy and Paste are all enabled. One shape with a reference enables only Copy.
        /// </summary>
        public static void UpdateCanvasCommands(object sender, IEnumerable<Widget> selectedWidgets)
        {
            bool flag = false;
            bool flag2 = false;
            List<VectorShape> list = selectedWidgets.OfType<VectorShape>().ToList();
            foreach (VectorShape item in list.Where((VectorShape x) => x.HasReferencePageOrFolder))
            {
                if (flag)
                {
                    flag2 = true;
                    break;
                }
                flag = true;
            }
            // The sender must be a QMouseEventArgs; any other object makes this cast throw
            // InvalidCastException.
            CanvasControl canvasControl = ((QMouseEventArgs)sender).CanvasControl;
            CanvasCommand copyMulti = canvasControl.CanvasCopyMulti;
            CanvasCommand pasteStyleMulti = canvasControl.CanvasPasteStyleMulti;
            CanvasCommand pasteMulti = canvasControl.CanvasPasteMulti;
            pasteMulti.SetEnabled(flag2);
            pasteStyleMulti.SetEnabled(flag2);
            copyMulti.SetEnabled(flag2);
            // Paste depends on the count of all selected VectorShapes, with or without a
            // reference, so two plain shapes enable it.
            canvasControl.CanvasPaste.SetEnabled(list.Count > 1);
            canvasControl.CanvasCopy.SetEnabled(flag);
        }

        /// <summary>
        /// Fills the reference page panel from the first Screenshot matching a fixed id. gj8A must
        /// contain a ReferencePagePanel whose header panel has a child, or First throws
        /// InvalidOperationException.
        /// </summary>
        private void UpdateReferencePagePanel()
        {
            KeyValuePair<ViewControl, WidgetSpecificProps> entry = gj8A.First((KeyValuePair<ViewControl, WidgetSpecificProps> x) => x.Key is ReferencePagePanel);
            ReferencePagePanel panel = (ReferencePagePanel)entry.Key;
            ViewControl header = panel.HeaderPanel.Children.First();
            // FirstOrDefault gives null when no screenshot matches, which leads to the reset at
            // the end.
            Screenshot screenshot = WidgetQuery.OfTypeWithIds<Screenshot>(Widgets, new string[] { StringTable.Get(16224) }).FirstOrDefault();
            if (screenshot != null && screenshot.PreviewMap != null)
            {
                // The screenshot's diagram is entered as context while its package info and
                // preview map are read, and the using block leaves it on every exit.
                using (DiagramContext.Enter(screenshot.Diagram))
                {
                    bool flag = screenshot.ReferredPackageInfo != null;
                    header.Visible = true;
                    header.SetEnabled(flag);
                    // Without a referred package the header stays visible but disabled, and the
                    // panel is hidden.
                    panel.Visible = flag;
                    panel.SetInteractionMap(screenshot.PreviewMap);
                    // The previous selection is cleared first, so a screenshot with no OnLoad case
                    // ends with nothing selected.
                    panel.SetSelectedCase(null);
                    if (flag)
                    {
                        panel.SetDiagram(screenshot.Diagram);
                    }
                    IEnumerable<IxCase> enumerable = screenshot.PreviewMap.RyVN(IxEventType.OnLoad);
                    if (enumerable.Any())
                    {
                        // Only the first OnLoad case is selected, even when several exist.
                        panel.SelectCase(enumerable.First());
                    }
                    // Returning here skips the reset below, which is only for a missing screenshot
                    // or preview map.
                    return;
                }
            }
            // This path changes only the interaction map; header visibility and panel visibility
            // stay as they were.
            panel.SetInteractionMap(null);
        }

        /// <summary>
        /// Returns Guid.Empty for a shape without a reference page or folder. The argument must be
        /// a VectorShape, or the cast throws.
        /// </summary>
        private static Guid GetReferencePageOrFolderId(object model)
        {
            VectorShape vectorShape = (VectorShape)model;
            if (!vectorShape.HasReferencePageOrFolder)
            {
                return Guid.Empty;
            }
            return vectorShape.ReferencePageOrFolderId;
        }

        /// <summary>
        /// Direct cast with no check: anything other than a Screenshot throws, and the id is
        /// returned without testing for a referred package.
        /// </summary>
        public static Guid GetReferredPackageId(object model)
        {
            return ((Screenshot)model).ReferredPackageId;
        }

        public void RefreshEditors()
        {
            UpdateEditors(false);
        }

        public override void Dispose()
        {
            // Unregisters from the DiagramEditor before base disposal; when there is no
            // DiagramEditor, this step is skipped.
            DiagramEditor?.UnregisterEditor(this);
            base.Dispose();
        }

        /// <summary>
        /// Runs once per type, so the strings and the font are taken from the localization and
        /// theme in effect at first use of the class.
        /// </summary>
        static WidgetGalleryEditor()
        {
            rjCt = Localizer.Translate(StringTable.Get(63986));
            ij8j = Localizer.Translate(StringTable.Get(87538));
            // These three lists hold overlapping members in different orders, and the class reads
            // each one through its own field.
            zj8g = new List<WidgetSpecificProps>
            {
                WidgetSpecificProps.Disable,
                WidgetSpecificProps.Selected,
                WidgetSpecificProps.ErrorStyle,
                WidgetSpecificProps.SelectionGroup,
                WidgetSpecificProps.Tooltip
            };
            gj8q = new List<WidgetSpecificProps>
            {
                WidgetSpecificProps.Disable,
                WidgetSpecificProps.ErrorStyle,
                WidgetSpecificProps.Selected,
                WidgetSpecificProps.AssignSubmit,
                WidgetSpecificProps.Tooltip,
                WidgetSpecificProps.HasIxStyle
            };
            ej8Y = new List<WidgetSpecificProps>
            {
                WidgetSpecificProps.ErrorStyle,
                WidgetSpecificProps.Disable,
                WidgetSpecificProps.AssignSubmit,
                WidgetSpecificProps.Tooltip,
                WidgetSpecificProps.Selected,
                WidgetSpecificProps.HasIxStyle
            };
            dj8E = new NamedWidth(0.0, 10.0);
            // Two separate caches of GalleryItemState, one keyed by int and one keyed by string.
            Qj8y = new GalleryStateCache<int, GalleryItemState>();
            lj8J = new GalleryStateCache<string, GalleryItemState>();
            // The label font is read once here; later theme changes do not update this field or
            // the labels built from it.
            gj84 = Theme.GetCurrent().GetLabelFont();
            Rj8d = ControlSize.Regular;
            // Assigns each property a number in the bands 0–5, 10–14, 20–26 and 30–31. HasIxStyle
            // and InputType share 0, so any ordering by this value leaves their relative order to
            // the caller.
            Vj8s = new Dictionary<WidgetSpecificProps, int>
            {
                {
                    WidgetSpecificProps.HasIxStyle,
                    0
                },
                {
                    WidgetSpecificProps.InputType,
                    0
                },
                {
                    WidgetSpecificProps.SelectShape,
                    1
                },
                {
                    WidgetSpecificProps.Hint,
                    2
                },
                {
                    WidgetSpecificProps.ImportImage,
                    3
                },
                {
                    WidgetSpecificProps.Tooltip,
                    4
                },
                {
                    WidgetSpecificProps.AssignRadio,
                    5
                },
                {
                    WidgetSpecificProps.AssignSubmit,
                    10
                },
                {
                    WidgetSpecificProps.Align,
                    11
                },
                {
                    WidgetSpecificProps.SelectionGroup,
                    12
                },
                {
                    WidgetSpecificProps.DPScrollBars,
                    13
                },
                {
                    WidgetSpecificProps.MaxLength,
                    14
                },
                {
                    WidgetSpecificProps.Disable,
                    20
                },
                {
                    WidgetSpecificProps.Readonly,
                    21
                },
                {
                    WidgetSpecificProps.Selected,
                    22
                },
                {
                    WidgetSpecificProps.ErrorStyle,
                    23
                },
                {
                    WidgetSpecificProps.FitToContent,
                    24
                },
                {
                    WidgetSpecificProps.IsPercentWidth,
                    25
                },
                {
                    WidgetSpecificProps.Propagate,
                    26
                },
                {
                    WidgetSpecificProps.ShapeReferencePage,
                    30
                },
                {
                    WidgetSpecificProps.PinToBrowser,
                    31
                }
            };
        }

        private void SetPendingState(bool value)
        {
            Qj8x = value;
        }
    }
}
