/*
 * Defines the text area diagram object on top of SelectablePlainTextObject. Static arrays fix
 * which interaction events it offers and which of them count as primary, and the Capabilities
 * flags set the style options it exposes. Render paints the background and, unless the border is
 * hidden, the border, then hands over to the base renderer. ComputeTextHeight lets the text grow
 * past its box only while the object is being edited.
 */
using System;
using System.Collections.Generic;

using Quaratia.Constants;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.RichTextServices;

using System.Windows.Forms;

using Quaratia.Platform.Controls;
using PointD = global::Geometry.Vector2D;
using RectangleD = global::gxqi.Qxqy;

namespace Quaratia.DocumentModel.Objects {
	public class TextArea : SelectablePlainTextObject {
		/// <summary>
		/// SupportedIxEventTypes returns this array as is, so every caller shares this one
		/// instance.
		/// </summary>
		static readonly IxEventType[] SupportedEventTypes = new[] {
			IxEventType.OnTextChange,
			IxEventType.OnClick,
			IxEventType.OnDoubleClick,
			IxEventType.OnMouseDown,
			IxEventType.OnMouseUp,
			IxEventType.OnMouseMove,
			IxEventType.OnMouseOver,
			IxEventType.OnMouseOut,
			IxEventType.OnKeyDown,
			IxEventType.OnKeyUp,
			IxEventType.OnMove,
			IxEventType.OnResize,
			IxEventType.OnShow,
			IxEventType.OnHide,
			IxEventType.OnFocus,
			IxEventType.OnLostFocus,
			IxEventType.OnLoad,
			IxEventType.OnSelectedChange,
			IxEventType.OnSelect,
			IxEventType.OnUnselect,
			IxEventType.OnErrorSet,
			IxEventType.OnErrorRemoved,
		};
		/// <summary>
		/// A three-event subset of SupportedEventTypes, exposed through
		/// PrimaryInteractionEventTypes.
		/// </summary>
		static readonly IxEventType[] PrimaryEventTypes = new[] {
			IxEventType.OnTextChange,
			IxEventType.OnFocus,
			IxEventType.OnLostFocus,
		};

		public override Capabilities Capabilities {
			get => Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders |
			   Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight | Capabilities.AllStates | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Hint | Capabilities.Visible | Capabilities.OuterShadow | Capabilities.InnerShadow |
			   Capabilities.BorderVisibility | Capabilities.CornerVisibility | Capabilities.CharacterSpacing | Capabilities.LetterCase | Capabilities.Strikethrough;
		}

		public override bool SupportsHint => true;
		public override IEnumerable<IxEventType> SupportedIxEventTypes => SupportedEventTypes;
		protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes => PrimaryEventTypes;
		/// <summary>
		/// A new array is built on each read. Text change and lost focus both map to the same "Set
		/// Raw Text" interaction.
		/// </summary>
		public override IEnumerable<(IxEventType, string)> CommonInteractions => new[] {
			(IxEventType.OnTextChange, "Set Raw Text"),
			(IxEventType.OnLostFocus, "Set Raw Text"),
		};

		public override IEnumerable<IxStyleState> CommonStyleEffects => new[] { IxStyleState.Focused };

		public TextArea(gzw.qzn page) : this(page, Guid.NewGuid()) { }

		public TextArea(gzw.qzn page, Guid id) : base(page, id) { }

		public override string TypeName => "Text Area";
		public override bool NaturalFocus => true;

		public override void Render(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext c) {
			var gfx = c.z0uW();
			var rect = Rect;
			// Background and border are drawn while the scope from km68 is open, and base.Render
			// runs only after that scope has been disposed.
			using(exQj.dxQC.km68(gfx, default(PointD), Opacity, double.NaN)) {
				RenderBackground(c);
				if(!IsBorderHidden())
					using(Disposables.DisposableAction.Guard(value => gfx.rCyS(value), gfx.sCyU()))
						DrawPath(gfx, rect);
			}
			base.Render(c);
		}
		
		/// <summary>
		/// Outside editing, the height is fixed to the box. While editing, it grows to fit the
		/// text: a box 40 high holding text measured at 65 gives 65 while edited and 40 otherwise.
		/// </summary>
		protected override double ComputeTextHeight(RectangleD rect, SizeD measuredSize) {
			if(!IsBeingEdited)
				return rect.Height;

			return Math.Max(measuredSize.Height, rect.Height);
		}
	}
}
