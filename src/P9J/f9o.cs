using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;

namespace P9J
{
	/// <summary>
	/// Build B's master: a page (E92.f9C) stored under the master type name, whose references
	/// on other pages can fire the events it raises. Build C holds the same class as
	/// Masters.MasterDiagram (with xFg.gFU for the (document, cache) form).
	/// </summary>
	public class f9o : E92.f9C
	{
		private readonly List<IxRaisedEventInfo> raisedEvents = new List<IxRaisedEventInfo>();

		public f9o(Guid a, Guid b) : base(a, b)
		{
			Lraj.eraw.uYtZJ6();
		}

		/// <summary>A new master of the document, with fresh ids, that reads packages through the cache.</summary>
		public f9o(mryS.bryn a, Tz6.xzH b) : base(a, b)
		{
			Lraj.eraw.uYtZJ6();
		}

		public override string TypeName
		{
			get
			{
				return fraD.xraI.qESJ(2338);
			}
		}

		/// <summary>The events this master raises, in their order (C: GetRaisedEvents).</summary>
		public IEnumerable<IxRaisedEventInfo> Ug1N()
		{
			return this.raisedEvents;
		}
	}
}
