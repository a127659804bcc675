/*
 * Builds part of a diagram editor's property panel for inline frames and screenshots: a preview
 * selector with a custom-size control, a row of padding fields, buttons that open action editing,
 * and a button that opens a screenshot chooser. Handlers turn control changes into FrameCommands
 * calls, history actions, or property-change actions on every Screenshot in DiagramObjects. The
 * scroll-bar, preview and custom-size handlers do nothing while QjsD is true. Fields such as Sjxy,
 * RjxJ, qjxs and gjxU are assigned in the Create methods and read by the handlers, so the panels
 * must be built before their events can fire.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Attributes;
using Quaratia.DocumentModel.Events;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Extensibility;
using Quaratia.Platform;
using Quaratia.Rp.Extensions;
using Quaratia.Rp.Extensions.EditorControls;
using Quaratia.Rp.Extensions.OptionList;
using Quaratia.Rp.Extensions.Rasterization.Diagrams;
using Quaratia.Rp.Extensions.Widgets;
using Quaratia.Rp.Helpers.Application;
using Quaratia.Rp.PageSettings;
using ClickEventArgs = global::C20.a2t;
using Size = global::Geometry.Size2D;
using S2p;
using Theme = global::Quaratia.RP.Core.Theme;
using Padding = global::Quaratia.Platform.Thickness;

namespace gn8
{
    public partial class Nna
    {
        /// <summary>
        /// The combo index is shifted by one before the cast, so index 0 becomes the
        /// FrameScrollBars value with number 1 and index 2 becomes number 3; enum value 0 cannot be
        /// chosen here.
        /// </summary>
        private void scrollBarsControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (QjsD)
               return;

            var control = (ComboBox_Control_Plugin)sender;
            FrameCommands.SetScrollBars(new[] { "Width" }, (FrameScrollBars)(control.SelectedIndex + 1));
        }

        /// <summary>
        /// Returns a vertical panel with the preview combo above the custom-size control; both are
        /// kept in fields so the preview handler can read the selected index and show or hide the
        /// size control.
        /// </summary>
        private IControl CreatePreviewPanel()
        {
           var p = new ComboBox_Control_Plugin()
           {
              ControlSize = ControlSize.Small,
              EnableWrapping = false,
              UseAutoSize = true,
              HasCustomOption = true,
              Options = InlineFrame.AllFramePreviewStrings(),
              Width = 230
           };
           Sjxy = p;
           Sjxy.SelectedIndexChanged += previewControl_SelectedIndexChanged;

           var retVal = new Panel_Control_Plugin(true, 0, true, null)
           {
              Spacing = 13
           };

           // Its ValueChanged handler reads this control's rectangle, so the field must be set
           // before any value change is raised.
           RjxJ = new CustomSizeControl(this, new Location(32, 32))
           {
              Padding = new Padding(0, 0, 0, 0)
           };
           RjxJ.ValueChanged += customSizeControl_ValueChanged;

           retVal.AddControls(new IControl[]
           {
              Sjxy,
              RjxJ
           });
           return retVal;
        }

        private void customSizeControl_ValueChanged(object sender, EventArgs e)
        {
            if (QjsD)
               return;

            // The rectangle is converted to a FrameSize and passed straight to
            // FrameCommands.SetCustomSize through SetProperty, with "Width" as the only key.
            var size = RjxJ.GetRectangle().ToFrameSize();
            SetProperty<FrameSize>(FrameCommands.SetCustomSize, new[] { "Width" }, size);
        }

        private void previewControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (QjsD)
               return;

            // The selected index is passed through InlineFrame.NameIndexToPreviewType rather than
            // cast, because the combo lists InlineFrame.AllFramePreviewStrings() and also has a custom
            // option.
            var preview = InlineFrame.GetFramePreview(Sjxy.SelectedIndex);
            // The size control is shown only for the Custom preview, and is hidden again whenever
            // another preview is picked.
            RjxJ.Visible = preview == FramePreview.Custom;
            SetProperty<FramePreview>(FrameCommands.SetPreview, new[] { "Width" }, preview);
        }

        /// <summary>
        /// Filters lazily, so each enumeration rescans DiagramObjects and sees the objects present
        /// at that moment; with no screenshots the sequence is empty.
        /// </summary>
        protected IEnumerable<Screenshot> Screenshots
        {
           get { return DiagramObjects.Where(o => o is Screenshot).Cast<Screenshot>(); }
        }

        /// <summary>
        /// Stacks the action buttons, the notebook control, the padding row and the screenshot
        /// panel with 10 units of spacing, wraps them in a stretched alignment, and places that in
        /// a section stored in Jjxd.
        /// </summary>
        private IControl CreateOtherControls()
        {
           var rows = new Panel_Control_Plugin(true, 0, true, null)
           {
              Spacing = 10
           };

           wjxk = new NotebookControl(this);

           rows.AddControls(new IControl[]
           {
              CreateButtonsPanel(),
              wjxk,
              CreatePaddingPanel(),
              CreateScreenshotPanel()
           });

           var retVal = new Alignment_Control_Plugin(LayoutAlignment.Stretch, LayoutAlignment.Top, default(Padding))
           {
              Padding = new Padding(0, 0, 15, 15),
              Content = rows
           };

           var section = new Section_Control_Plugin(new ResourceString("Screenshot.Section").ToString(), null, false, false, -1, false);
           section.Body = retVal;
           Jjxd = section;
           return Jjxd;
        }

        private IControl CreateButtonsPanel()
        {
           var retVal = new Panel_Control_Plugin(false, 0, true, null);

           // The add button and the notes label both start hidden and share editActions_Click, so
           // either opens the same action editing for all screenshots.
           Xjx6 = new Button_Control_Plugin(new ResourceString("Screenshot.AddAction").ToString(), ControlSize.Regular, false, true, ControlContext.Panel)
           {
              Image = Icons.add,
              DrawBorder = false,
              ImageSpacing = 8,
              UseAutoSize = false,
              MinimumSize = new Size(5, 0),
              ContentOffset = new Location(5, 0),
              Visible = false
           };
           Xjx6.Click += editActions_Click;

           mjxA = CreateNotesLabel();
           mjxA.Visible = false;
           mjxA.Click += editActions_Click;

           retVal.AddControls(new IControl[]
           {
              Xjx6,
              mjxA
           });
           return retVal;
        }

        private void editActions_Click(object sender, EventArgs e)
        {
           var sC = Screenshots;
           ScreenshotEditing.EditActions(DiagramEditor, sC);
        }

        private IControl CreatePaddingPanel()
        {
           Panel_Control_Plugin displayWidgetPanelControl = new Panel_Control_Plugin(true, 13, true, null)
           {
              Padding = new Padding(0, 10, 0, 0)
           };

           Panel_Control_Plugin newCustomSizeControl = new Panel_Control_Plugin(true, 0, true, null)
           {
              Vertical = false,
              Spacing = 22
           };

           // Each of the four fields sends both ValueChanged and ValueCommitted to the same
           // handler; a commit that follows a change therefore runs it twice, and the handler's
           // equality check stops the second run when the padding is unchanged.
           qjxs = new NumberField_Control_Plugin(true) { Width = 29 };
           qjxs.ValueChanged += paddingControl_ValueChanged;
           qjxs.ValueCommitted += paddingControl_ValueChanged;

           Cjxx = new NumberField_Control_Plugin(true) { Width = 29 };
           Cjxx.ValueChanged += paddingControl_ValueChanged;
           Cjxx.ValueCommitted += paddingControl_ValueChanged;

           Njx9 = new NumberField_Control_Plugin(true) { Width = 29 };
           Njx9.ValueChanged += paddingControl_ValueChanged;
           Njx9.ValueCommitted += paddingControl_ValueChanged;

           sjxm = new NumberField_Control_Plugin(true) { Width = 29 };
           sjxm.ValueChanged += paddingControl_ValueChanged;
           sjxm.ValueCommitted += paddingControl_ValueChanged;

           // The row shows left, right, top, bottom in that order, and each label's text is reused
           // as its tooltip.
           var sizeControlLeft = CreateDimensionField(new ResourceString("Screenshot.Padding.Left").ToString(), qjxs, 2, ControlSize.Micro);
           sizeControlLeft.ToolTip = new ResourceString("Screenshot.Padding.Left").ToString();
           var sizeControlRight = CreateDimensionField(new ResourceString("Screenshot.Padding.Right").ToString(), Cjxx, 2, ControlSize.Micro);
           sizeControlRight.ToolTip = new ResourceString("Screenshot.Padding.Right").ToString();
           var sizeControlTop = CreateDimensionField(new ResourceString("Screenshot.Padding.Top").ToString(), Njx9, 2, ControlSize.Micro);
           sizeControlTop.ToolTip = new ResourceString("Screenshot.Padding.Top").ToString();
           var sizeControlBottom = CreateDimensionField(new ResourceString("Screenshot.Padding.Bottom").ToString(), sjxm, 2, ControlSize.Micro);
           sizeControlBottom.ToolTip = new ResourceString("Screenshot.Padding.Bottom").ToString();

           newCustomSizeControl.AddControls(new IControl[] { sizeControlLeft, sizeControlRight, sizeControlTop, sizeControlBottom });

           var title = new Label_Control_Plugin(new ResourceString("Screenshot.Padding.Control").ToString().ToUpper(), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
           {
              TextSize = ControlSize.Micro
           };

           displayWidgetPanelControl.AddControls(new IControl[]
           {
              title,
              newCustomSizeControl
           });

           return displayWidgetPanelControl;
        }

        private IControl CreateScreenshotPanel()
        {
           Panel_Control_Plugin displayWidgetPanelControl = new Panel_Control_Plugin(true, 0, true, null)
           {
              Spacing = 5,
              Padding = new Padding(0, 20, 0, 0)
           };

           // Empty at first; AddScreenshotAction adds one label per action into this panel.
           gjxU = new Panel_Control_Plugin(true, 5, true, null);

           IjxQ = new ImageButton_Control_Plugin(new ResourceString("OpenConfigureInlineFrames4").ToString()) { CornerRadius = 2 };
           IjxQ.Click += p_ImageButtonClicked;

           var buttonAlignment = new Alignment_Control_Plugin(LayoutAlignment.Left, LayoutAlignment.Top, default(Padding));
           buttonAlignment.AddControl(IjxQ, true);

           displayWidgetPanelControl.AddControls(new IControl[]
           {
              buttonAlignment,
              gjxU
           });
           return displayWidgetPanelControl;
        }

        /// <summary>
        /// First() throws InvalidOperationException when there are no screenshots, so this button
        /// depends on at least one being present.
        /// </summary>
        private void p_ImageButtonClicked(object sender, ClickEventArgs e)
        {
           var resultScreenShot = Screenshots.First();
           var imageGetter = new ReturnScreenshotIDWindow(Client, resultScreenShot);
           IHistoryAction? createScreenshotAction = null;

           // Editor events stay suspended only while the dialog is open and the action is built;
           // they resume before the action is executed below.
           using (imageGetter.Editor.SuspendEvents())
           {
              // On OK the action records the screenshot's current preview map and the one chosen
              // in the dialog; on any other result createScreenshotAction stays null.
              if (imageGetter.ShowDialog() == AxDialogResult.OK)
                 createScreenshotAction = new CScreenshotChangePreviewMap(resultScreenShot, resultScreenShot.PreviewMap, imageGetter.ChoosedScreenShot.PreviewMap, imageGetter.DelayGuidDictionary, Client.Document.DocumentSettings, true, default(Guid), true);
           }

           Client.HistoryManager.Execute(createScreenshotAction, false);
        }

        /// <summary>
        /// Returns without change when the screenshot has no preview map; otherwise each entry from
        /// yyVI() becomes a label showing its Description, inside a NoteBookScope opened on the
        /// screenshot's diagram.
        /// </summary>
        private void AddScreenshotAction(Screenshot screenshot)
        {
           if (screenshot.PreviewMap == null)
              return;

           using (var noteBook = NoteBookScope.Open(screenshot.Diagram))
           {
              foreach (var action in screenshot.PreviewMap.yyVI())
              {
                 gjxU.AddControl(new Label_Control_Plugin(action.Description,
                     global::hOX.TOf.Current.EqHg(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
                 {
                    EditorCommandPackageName = "RP10_WidgetEditorCommandPackage"
                 }, true);
              }
           }
        }

        /// <summary>
        /// Runs an action raised by another control through the client's history manager, with
        /// false as the second argument.
        /// </summary>
        private void historyAction_Created(object sender, ValueEventArgs<IHistoryAction> e)
        {
           Client.HistoryManager.Execute(e.Value, false);
        }

        /// <summary>
        /// Ends the sender's edit first, then builds one Padding from all four fields, so changing
        /// a single field still sends every side. For example, the fields read left 4, right 0, top
        /// 8, bottom 2 give Left 4, Top 8, Right 0, Bottom 2.
        /// </summary>
        private void paddingControl_ValueChanged(object sender, EventArgs e)
        {
           ((IControl)sender).EndEdit();

           var newPadding = new Padding
           {
              Left = qjxs.Value,
              Top = Njx9.Value,
              Right = Cjxx.Value,
              Bottom = sjxm.Value
           };

           var sC = Screenshots;
           // Returns when every screenshot already has this padding, which also covers an empty
           // selection, since All is true on an empty sequence; in either case UpdateField is not
           // called.
           if (sC.All(s => s.Padding.Equals(newPadding)))
              return;

           ChangeProperty(sC, newPadding, s => s.Padding, (s, p) => s.Padding = p, true);
           // The cast holds because only the four padding number fields are subscribed to this
           // handler.
           ScreenshotEditing.UpdateField(e, (NumberField_Control_Plugin)sender);
        }

        /// <summary>
        /// Calls the setter directly with the keys and value, without an
        /// ObjectsPropertyChangeAction, unlike ChangeProperty.
        /// </summary>
        protected void SetProperty<T>(Action<ICollection<string>, T> setter, ICollection<string> keys, T value)
        {
           setter.Invoke(keys, value);
        }

        /// <summary>
        /// Wraps the objects, the new value, the getter and the setter in one
        /// ObjectsPropertyChangeAction, so a change to many objects runs as a single
        /// DiagramEditor.Execute call; addToHistory is passed through unchanged.
        /// </summary>
        protected void ChangeProperty<TValue, TObject>(IEnumerable<TObject> objects, TValue value, Func<TObject, TValue> getter, Action<TObject, TValue> setter, bool addToHistory = true) where TObject : DiagramObject
        {
           DiagramEditor.Execute(new ObjectsPropertyChangeAction<TValue, TObject>(objects, value, getter, setter), addToHistory);
        }
    }
}
