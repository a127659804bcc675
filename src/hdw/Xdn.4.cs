/*
 * Adds two nested helpers to Xdn: a panel identifier comparison and a stopwatch stop.
 */
using System;
using System.Diagnostics;
using Quaratia.DocumentModel.Objects;

namespace hdw {
	public abstract partial class Xdn : Ppf.opO {
		private sealed partial class cg {
			internal Boolean cns(DynamicPanel p) { return p.EmsJ() == allStatesPanelId; }
		}
		private sealed class ci {
			public Stopwatch stopwatch;
			/// <summary>
			/// The stopwatch field must be assigned before this call, or it throws
			/// NullReferenceException.
			/// </summary>
			internal void cnt() {
				stopwatch.Stop();
			}
		}
	}
}
