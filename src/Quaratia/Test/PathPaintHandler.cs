/*
 * On each paint, passes the path element, a value from the drawing context and the path's type
 * name to a helper, then runs the base painting; disposal drops the path reference after base
 * cleanup.
 */
using Quaratia.Client;
using ListViewItemChangeHandlerShim = global::XOFN.YOFg;
using IPathElement = global::YAA2.NAAJ;
using IVisualDrawingContext = global::f1JK.i1Ju;
using Newtonsoft.Json.Converters;
using System.ServiceModel.Channels;
using Quaratia.Platform;

namespace Quaratia.Test {
	internal class PathPaintHandler : ListViewItemChangeHandlerShim {
		private IPathElement path;

		public override void OnPaint(IVisualDrawingContext r) {
			global::Grlw.srlE.grlm(path, r.a1Jl(), wO9U(), path.TypeName);
			base.OnPaint(r);
		}

		public override void Dispose() {
			base.Dispose();
			path = null;
		}
	}
}
