/*
 * Defines an abstract text region tied to a DiagramObject owner. It keeps a rectangle that is
 * offset by the owner's diagram location, forwards alignment, opacity and shadow to the owner, and
 * builds formatted rich text for measurement. Subclasses provide ContentRect and may override
 * BeginEditing and AcceptsReturn. A panel counts as being edited while EditGraphics is non-null.
 */
using System;

using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.RichTextServices;
using PointD = global::Geometry.Vector2D;
using RectangleD = global::gxqi.Qxqy;

namespace Quaratia.DocumentModel.Objects {
	public abstract class TextPanel {
		internal readonly DiagramObject Owner;
		RectangleD _rect;
		bool _multiline = true;

		public abstract RectangleD ContentRect();

		/// <summary>
		/// Throws InvalidCastException when the owner is not a RichTextObject.
		/// </summary>
		internal RichTextObject RichTextParent => (RichTextObject)Owner;

		protected TextPanel(DiagramObject owner) {
			Owner = owner;
		}

		#region Appearance
		internal AxStringAlignment VerticalAlignment => Owner.VerticalAlignment;
		internal AxStringAlignment HorizontalAlignment => Owner.r00O().HorizontalAlignment;
		internal double Opacity => Owner.Opacity;
		internal Uxqk.uxqN TextShadow => Owner.TextShadow;

		internal void SetRect(RectangleD rect) {
			Rect = rect;
		}
		
		internal RectangleD Rect { get => _rect; private set => _rect = value; }
		internal RectangleD RectInDiagram => Rect + Owner.LocationInDiagram;
		internal PointD Location => Rect.Location;
		internal SizeD Size => Rect.Size;
		internal double X => Rect.X;
		internal double Y => Rect.Y;
		internal double Width => Rect.Width;
		internal double Height => Rect.Height;
		
		public JOT.cOG RtfEditor { get; set; }
		internal Sxxh.ixxc Chain => Owner.r00O();

		protected bool Multiline { get => _multiline; set => _multiline = value; }
		/// <summary>
		/// Multiline starts true, so by default the panel accepts returns and StripsNewlines is
		/// false.
		/// </summary>
		public virtual bool AcceptsReturn => Multiline;
		public bool StripsNewlines => !Multiline;

		internal static YwE.hwh CreateFormattedText(object ps, LetterCasing letterCase, object gfx = null) {
			var richText = (Y2a.I2u)ps;
			// Any casing other than Normal goes through Fv41, with true passed only for Uppercase.
			if(letterCase != LetterCasing.Normal)
				richText = richText.Fv41(letterCase == LetterCasing.Uppercase);

			// Build C lays text out with the host's text services alone, so gfx is not used.
			return AppRuntime.AppHost.MeasureRichText(richText, LineHeightOptions.Browser);
		}

		public virtual void BeginEditing(bool selectAll = false) { }
		#endregion

		#region Editing

		public YwE.hwh EditGraphics { get; set; }

		internal virtual bool IsBeingEdited => EditGraphics != null;

		/// <summary>
		/// Only the vertical position follows alignment, and X is always rect.X. Center rounds up:
		/// Y 10, height 50 and text 25 give 10 + ceil(12.5) = 23. Text taller than the box yields a
		/// Y above the box top.
		/// </summary>
		internal PointD TextLocation(RectangleD rect, SizeD textSize) {
			switch(VerticalAlignment) {
				case AxStringAlignment.Near:
					return rect.Location;
				case AxStringAlignment.Center:
					return new PointD(rect.X, rect.Y + Math.Ceiling((rect.Height - textSize.Height) / 2));
				case AxStringAlignment.Far:
					return new PointD(rect.X, rect.Bottom - textSize.Height);
			}
			// Reached for any VerticalAlignment other than Near, Center or Far.
			throw new InvalidOperationException("Fake-ass compiler");
		}
		#endregion
	}
}
