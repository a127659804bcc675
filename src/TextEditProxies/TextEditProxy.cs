/*
 * Runs in-place text editing for a diagram widget. BeginEdit creates and configures an editor,
 * loads the widget's text and selection, and hooks the editor control's visibility. Showing the
 * control attaches the editor: it hides the widget's links, gives the text panel graphics backed
 * by the editor, and tracks layout changes. Hiding it detaches the editor: it submits a text edit
 * with the editor's text to the diagram editor and releases the editor. Whenever attached, the
 * control's bounds follow the panel's content rectangle, scaled by the zoom.
 */
using System;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.Controls;
using top = Quaratia.Platform.RichTextServices.LineHeightOptions;

namespace TextEditProxies
{
    public class TextEditProxy
    {
        private readonly YJv.oJ2 widget;

        private readonly PM6.RMZ diagramEditor;

        private TextSelections.TextSelection selection;

        private JOT.cOG editor;

        /// <summary>
        /// Captured at construction; it limits the editor features enabled in BeginEdit.
        /// </summary>
        private readonly Capabilities capabilities;

        public YJv.oJ2 Widget
        {
            get
            {
                return widget;
            }
        }

        public Quaratia.DocumentModel.Objects.TextPanel TextPanel
        {
            get
            {
                // The rich-text panel is used when present; otherwise the widget is cast to
                // PlainTextObject, which throws for any other widget type.
                RichTextObject richTextObject = (object)Widget as RichTextObject;
                Quaratia.DocumentModel.Objects.TextPanel result = ((richTextObject != null) ? richTextObject.RichTextPanel : null);
                if (result != null)
                    return result;
                return ((PlainTextObject)(object)Widget).TextPanel;
            }
        }

        protected PM6.RMZ DiagramEditor
        {
            get
            {
                return diagramEditor;
            }
        }

        public TextSelections.TextSelection Selection
        {
            get
            {
                return selection;
            }
            set
            {
                selection = value;
            }
        }

        private GOm.vOw EditorControl
        {
            get
            {
                return DiagramEditor.SywV;
            }
        }

        public TextEditProxy(PM6.RMZ diagramEditor, YJv.oJ2 widget)
        {
            VxDz.txDm.oWct5B();
            this.diagramEditor = diagramEditor;
            this.widget = widget;
            capabilities = widget.Capabilities;
        }

        /// <summary>
        /// Called when the user wants to edit the contents
        /// of this shape.  You must return a Control that will be used for editing.
        /// </summary>
        /// <returns>The control that will be used for editing contents.</returns>
        public GOm.vOw BeginEdit(nxAg.NxAU backgroundColor)
        {
            // The control starts hidden, so showing it later fires the visibility handler added
            // below and attaches the editor.
            EditorControl.Visible = false;
            editor = AppRuntime.AppHost.Services.tClf<JOT.cOG>(true, null, true);
            editor.oC1h(Widget.Vmsi());
            // The editor gets only the features in both this fixed set and the widget's
            // capabilities, so a widget can narrow them but never widen them.
            editor.Capabilities = (Capabilities.AllFont | Capabilities.NumberedList | Capabilities.AllHorizontalAlign | Capabilities.Links | Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.Strikethrough) & capabilities;
            editor.AC1F((object)Widget is RichTextObject);
            TextPanel.RtfEditor = editor;
            EditorControl.fsOD(editor);
            editor.kC1x(true, TextPanel.AcceptsReturn, TextPanel.StripsNewlines, false);
            editor.eC18(Widget.M0TD().X0tv() / 2.0);
            editor.eC18(Widget.M0TD().X0tv());
            editor.AttributedString = Widget.AttributedString;
            // A stored selection is restored by start and length; without one, all the text is
            // selected.
            if (Selection != null)
                editor.Select(Selection.Start, Selection.Length);
            else
                editor.SelectAll();
            editor.gC1k();
            EditorControl.VisibleChangedHandlers.Add(new EventHandler(OnEditorVisibleChanged), false);
            ((VOA.JOH)editor).OC1q(backgroundColor.WithAlpha(0));
            editor.cC13(true);
            editor.iC1G(true);
            // Bounds are set before the control is returned, so it is placed correctly when first
            // shown.
            UpdateEditorBounds();
            return EditorControl;
        }

        internal void UpdateEditorBounds()
        {
            PM6.RMZ currentDiagramEditor = DiagramEditor;
            double zoom;
            // Zoom comes from the diagram editor if there is one, else from the widget's
            // transform, else it defaults to 1.0.
            if (currentDiagramEditor != null)
            {
                zoom = currentDiagramEditor.BMAA();
            }
            else
            {
                pJE.tJh transform = Widget.M0TD();
                zoom = transform != null ? transform.X0tv() : 1.0;
            }
            // The owner refits its text first, so the text rectangle read next is current.
            TextPanel.Owner.UpdateRect(true);
            gxqi.Qxqy textRectangle = TextPanel.ContentRect();
            textRectangle = textRectangle + Widget.W0Tq();
            // Where zvxc holds, the whole rectangle is scaled: (10,20,100,30) at zoom 2 becomes
            // (20,40,200,60). Elsewhere only the location moves, giving (20,40,100,30).
            if (G2e.a2K.zvxc(AppRuntime.AppHost.OperatingSystem))
                textRectangle = textRectangle * zoom;
            else
                textRectangle.Location = textRectangle.Location * zoom;
            // The GMrN offset is scaled by the same zoom before it is subtracted.
            EditorControl.Bounds = textRectangle - PM6.RMZ.GMrN() * zoom;
            editor.eC18(zoom);
        }

        private void DetachEditor()
        {
            EditorControl.MouseDown -= new EventHandler<QvZ.Sv4>(OnEditorStateChanged);
            TextPanel.EditGraphics = null;
            // The edit is built from the editor's text before the editor is released below; Create
            // yields null if the text did not change.
            DiagramEditor.mMUh(TextEditCommands.TextEditCommand.Create(Widget, editor.AttributedString), false);
            // Undoes the link hiding done in AttachEditor.
            Widget.LinksVisible = true;
            EditorControl.VisibleChanged -= new EventHandler(OnEditorVisibleChanged);
            editor.YCQs(new EventHandler(OnEditorLayoutChanged));
            // The editor is disconnected from the control and from the panel, so a later BeginEdit
            // starts with a fresh one.
            EditorControl.fsOD(null);
            editor = null;
            TextPanel.RtfEditor = null;
        }

        private void AttachEditor()
        {
            EditorControl.MouseDown += new EventHandler<QvZ.Sv4>(OnEditorStateChanged);
            // Links stay hidden for the whole edit and are shown again in DetachEditor.
            Widget.LinksVisible = false;
            // From now on the panel's layout and drawing come from this editor's live text.
            TextPanel.EditGraphics = new PlainTextProxies.PlainTextEditGraphics(editor, top.Browser);
            UpdateEditorBounds();
            editor.oC1h(Widget.Vmsi());
            // Any layout change in the editor refits the control's bounds.
            editor.XCQ4(new EventHandler(OnEditorLayoutChanged));
        }

        private void OnEditorStateChanged(object sender, QvZ.Sv4 e)
        {
            // Any mouse down on the control notifies the diagram client.
            DiagramEditor.Client.XCAQ(null);
        }

        private void OnEditorVisibleChanged(object sender, EventArgs e)
        {
            // Each show attaches the editor and each hide commits the text and detaches it, so
            // visibility alone drives the editing session.
            if (EditorControl.Visible)
                AttachEditor();
            else
                DetachEditor();
        }

        private void OnEditorLayoutChanged(object sender, EventArgs e)
        {
            UpdateEditorBounds();
        }
    }
}
