/*
 * Edits a rich or plain text object in place by placing a rich-text editor over it. CreateEditor
 * builds and styles the editor from the object. OnEditStateChanged attaches zoom/pan and layout
 * handlers and routes panel measuring through the editor. UpdateLayout keeps the editor over the
 * panel text. OnEndEdit writes the text back as a change and detaches everything.
 */
using Quaratia.DocumentModel.Objects; 
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Diagramming;
using Quaratia.Platform.RichTextServices;
using Quaratia.Platform.TextEditing;
using Quaratia.Rendering;
using Quaratia.Utilities.Attributed;
using Quaratia.Utilities;
using PortableText; 
using TextEditing;
using TextRanges;

namespace InlineEditing {
    public class TextObjectInlineEditor : InlineEditorBase<RichTextEditor> {
        private readonly IInlineEditAbleObject editedObject;

        public IInlineEditAbleObject EditedObject { get { return editedObject; } }

        /// <summary>
        /// The edited object must be a RichTextObject or a PlainTextObject, because any other type
        /// fails the cast.
        /// </summary>
        public TextPanel Panel { get { return (EditedObject as RichTextObject)?.RichTextPanel ?? ((PlainTextObject)EditedObject).TextPanel; } }

        private TextRange selection;

        public TextRange Selection { get { return selection; } set { selection = value; } }

        private readonly Capabilities capabilities;

        public TextObjectInlineEditor(GraphicsEditor graphicsEditor, IInlineEditAbleObject editedObject) : base(graphicsEditor)
        { 
            this.editedObject = editedObject;
            capabilities = editedObject.Capabilities;
        }

        protected override RichTextEditor CreateEditor() { 
            RichTextEditor editor = PlatformServices.Instance.GetTextServices().CreateRichTextEditor<RichTextEditor>(true, null, true);
            editor.SetDefaultStyle(EditedObject.GetTextStyle());
            // Only features in both this fixed set and the object's capabilities are enabled, so
            // an object without Links gets no link editing.
            editor.Capabilities = (Capabilities.AllFont | Capabilities.NumberedList | Capabilities.AllHorizontalAlign | Capabilities.Links | Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.Strikethrough) & capabilities;
            editor.SetRichText(EditedObject is RichTextObject);
            Panel.RtfEditor = editor; 
            editor.ConfigureInput(true, Panel.AcceptsReturn, Panel.StripsNewlines , false);

            editor.SetZoom(EditedObject.GetView().GetScale() / 2d);
            editor.SetZoom(EditedObject.GetView().GetScale());
            editor.AttributedString = EditedObject.AttributedString;

            // A preset Selection is applied by start and length; with none, all text is selected.
            if (Selection != null)     editor.Select(Selection.Start, Selection.Length);
            else                       editor.SelectAll();
            editor.Refresh(); 

            IInlineEditAbleObject style = StyleResolver.Default.ResolveStyle(EditedObject, false);
            Color color; 

            // Translucent objects and objects with no fill both use the diagram background colour;
            // only opaque filled objects use their own fill colour.
            if (style.Opacity < 1) {
                color = DiagramEditor.GetBackgroundColor(style);
            }
            else if (style.Fill.IsEmpty())    color = DiagramEditor.GetBackgroundColor(style);
            else                              color = style.Fill.Color;
            editor.SetBackColor(color.WithAlpha(0));

            editor.SetFocused(true);
            editor.SetVisible(true);
            return editor;
        }

        protected void PlaceEditor(PointF location, double scale) { 
            // With scaled placement the whole point is multiplied by the scale, otherwise only its
            // Location. The scaled origin is then subtracted to get editor coordinates.
            if (DocumentSettings.Current.UsesScaledPlacement(PlatformServices.Instance.GetActiveDocument())) {
                location *= scale;
            } else {
                location.Location *= scale;
            }
            GetGraphicsEditor().SetEditorLocation(location - GraphicsEditor.GetOrigin() * scale);
            Editor.SetZoom(scale);
        }

        internal override void UpdateLayout() { 
            // Scale comes from the diagram zoom, then the view scale, then 1.
            double scale = DiagramEditor?.GetZoom() ?? EditedObject.GetView()?.GetScale() ?? 1d;
            Panel.SetEditing(true);
            PointF location;
            location = Panel.GetTextOrigin();
            // Panel text origin plus object location gives the unscaled point that PlaceEditor
            // scales.
            location += EditedObject.GetLocation();
            PlaceEditor(location, scale);
        }

        protected override void OnEndEdit() {
            GetGraphicsEditor().RemoveZoomOrPanHandler( new System.EventHandler<GraphicsEditor.ZoomOrPanEventArgs>(OnZoomOrPan));
            Panel.EditGraphics = null;
            // The edited attributed string goes back to the object as one text change.
            DiagramEditor.ApplyTextChange(TextChangeBuilder.Default.Build(EditedObject, Editor.AttributedString), false);
            EditedObject.LinksVisible = true;
            Editor.RemoveLayoutChangedHandler( new System.EventHandler( OnLayoutChanged )); 
            base.OnEditStateChanged();
            Panel.RtfEditor = null;
        }

        protected override void OnEditStateChanged() {  
            // OnEndEdit removes these handlers with new delegates of the same methods, which
            // compare equal by target and method.
            GetGraphicsEditor().AddZoomOrPanHandler( new System.EventHandler<GraphicsEditor.ZoomOrPanEventArgs>(OnZoomOrPan));
            EditedObject.LinksVisible = false;
            // From here on, the panel gets its height from the live editor content.
            Panel.EditGraphics = new InlineEditGraphics.EditorGraphics(Editor, LineHeightOptions.Browser);
            base.OnEditStateChanged();
            Editor.SetDefaultStyle(EditedObject.GetTextStyle());
            Editor.AddLayoutChangedHandler( new System.EventHandler( OnLayoutChanged ));
        }

        private void OnZoomOrPan(object sender, GraphicsEditor.ZoomOrPanEventArgs e) {
            DiagramEditor.Client.StopEditing(null);
        }

        /// <summary>
        /// Every editor layout change re-runs UpdateLayout, so the editor stays over the text.
        /// </summary>
        private void OnLayoutChanged(object sender, System.EventArgs e) {
            UpdateLayout();
        }
    }
}
