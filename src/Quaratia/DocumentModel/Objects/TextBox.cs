/*
 * Defines the single-line text field object on SelectablePlainTextObject. It offers the same event
 * lists, capabilities and common interactions as the text area. It differs in reporting Multiline
 * as false, in dropping hint support for the File input type and in carrying a MaxLength value.
 * Rendering paints only the background inside a scope built from Opacity, then defers to the base
 * renderer.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.RichTextServices;

using System.Windows.Forms;

using Quaratia.Platform.Controls;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects {
	public class TextBox : SelectablePlainTextObject {
		/// <summary>
		/// SupportedIxEventTypes shares this array by reference, so changing an element here
		/// changes what every text field reports.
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
		static readonly IxEventType[] PrimaryEventTypes = new[] {
			IxEventType.OnTextChange,
			IxEventType.OnFocus,
			IxEventType.OnLostFocus,
		};
		/// <summary>
		/// Starts at zero and holds whatever int MaxLength is given, including negative values,
		/// with no clamping.
		/// </summary>
		int _maxLength;

		public TextBox(gzw.qzn page) : this(page, Guid.NewGuid()) { }

		public TextBox(gzw.qzn page, Guid id) : base(page, id) { }
		public override IEnumerable<IxEventType> SupportedIxEventTypes => SupportedEventTypes;
		protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes => PrimaryEventTypes;

		/// <summary>
		/// Rebuilt on every access. Text change and lost focus both map to "Set Raw Text".
		/// </summary>
		public override IEnumerable<(IxEventType, string)> CommonInteractions => new[] {
			(IxEventType.OnTextChange, "Set Raw Text"),
			(IxEventType.OnLostFocus, "Set Raw Text"),
		};

		public override IEnumerable<IxStyleState> CommonStyleEffects => new[] { IxStyleState.Focused };

		public override Capabilities Capabilities {
			get => Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders |
			   Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight | Capabilities.AllStates | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Hint | Capabilities.Visible | Capabilities.OuterShadow | Capabilities.InnerShadow |
			   Capabilities.BorderVisibility | Capabilities.CornerVisibility | Capabilities.CharacterSpacing | Capabilities.LetterCase | Capabilities.Strikethrough;
		}

		internal override bool Multiline => false;
		/// <summary>
		/// A text field whose Type is InputType.File reports no hint support, and every other type
		/// reports support.
		/// </summary>
		public override bool SupportsHint => Type != InputType.File;

		public int MaxLength { get => _maxLength; set {
				_maxLength = value;
			} }
		public override string TypeName => "Text Field";

		/// <summary>
		/// Only the background is painted here. Unlike TextArea, no border is stroked at this
		/// level.
		/// </summary>
		public override void Render(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext c) {
			// Opacity is passed into this scope. The scope is closed before base.Render, so the
			// base drawing happens outside it.
			using(exQj.dxQC.km68(c.z0uW(), default(PointD), Opacity, double.NaN)) {
				RenderBackground(c);
			}
			base.Render(c);
		}
	}
}
