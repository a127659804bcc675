/*
 * Renders text from a source object and keeps the result in a shared static dictionary, keyed by
 * the returned handle. TakeRenderedText later claims the result, disposes the handle and removes
 * the entry, so each handle can be taken once.
 */
namespace RP.Text {
	using System;
	using System.Collections.Generic;
	using System.Drawing.Drawing2D;
	using EAkj;
	using UAky;
	using xAkU;

	public static class RenderedTextCache
	{
		private static readonly Dictionary<PAk1, xAkT> RenderedTexts;

		public static PAk1 RenderText(this object source, Quaratia.Platform.RichTextServices.LineHeightOptions lineHeight, global::Geometry.Size2D size, bool option = false)
		{
			xAkT text;
			PAk1 result;
			// The size is rounded up before rendering; the handle comes back through the out
			// parameter.
			text = ((SAkI)source).QFND(size.Ceiling(), lineHeight, out result, true, option);
			RenderedTexts[result] = text;
			return result;
		}

		public static xAkT TakeRenderedText(this object source, object handle)
		{
			xAkT text;

			text = RenderedTexts[(PAk1)handle];
			((IDisposable)handle).Dispose();
			RenderedTexts.Remove((PAk1)handle);
			return text;
		}

		static RenderedTextCache()
		{
			RenderedTexts = new Dictionary<PAk1, xAkT>();
		}
	}
}
