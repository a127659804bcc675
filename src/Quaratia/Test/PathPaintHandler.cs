using Quaratia.Client;
using Quaratia.WindowlessControls.OData;
using Quaratia.WindowlessControls;
using Newtonsoft.Json.Converters;
using System.ServiceModel.Channels;
using Quaratia.Platform;

namespace Quaratia.Test {
	internal class PathPaintHandler : ListViewItemChangeHandlerShim {
		private IPathElement path;

		/// <summary>
		/// The element is painted before the base paint; this throws if called after Dispose
		/// because the path is null.
		/// </summary>
		public override void OnPaint(IVisualDrawingContext r) {
			PathElementPainter.Paint(path, r.Translate(), GetPaintStyle(), path.TypeName);
			base.OnPaint(r);
		}

		/// <summary>
		/// Clears the reference after base disposal so the element can be released.
		/// </summary>
		public override void Dispose() {
			base.Dispose();
			path = null;
		}
	}
}
