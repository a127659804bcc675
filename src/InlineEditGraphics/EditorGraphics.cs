/*
 * Text graphics that measure from a live rich-text editor rather than from stored panel text, so a
 * panel can size itself to what is being typed.
 */
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices; 
using Quaratia.Platform.TextEditing;
using TextEditing;

namespace InlineEditGraphics {
	public class EditorGraphics : Text.TextGraphics {
		private readonly RichTextEditor editor;

		private RichTextEditor Editor { get { return editor; } }

		public EditorGraphics(RichTextEditor editor, LineHeightOptions lineHeightOptions) : base( null, lineHeightOptions) { 
			this.editor = editor;
		}

		public override Text.TextGraphics.LayoutResult Measure(double width, bool wrap = true) {return MeasureCore(width);}
		protected override Text.TextGraphics.LayoutResult MeasureCore(double width) { 
			// At a width of exactly 10000.0 a new layout of the editor's attributed string is
			// measured; any other width is kept and paired with the editor's content height.
			return width == 10000.0 ? PlatformServices.Instance.GetTextServices().CreateLayout(new LayoutInput(Editor.AttributedString, null), LineHeightOptions.Browser).Measure(width, true) : new Text.TextGraphics.LayoutResult(new SizeF(width, Editor.GetContentHeight()), null, false);
		}
	}
}
