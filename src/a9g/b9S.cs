/*
 * Holds a diagram object with two Guid lists and turns them into a k9T for a given context,
 * passing the object's vngU() result along.
 */
using Quaratia.DocumentModel.Objects;
using System;
using System.Collections.Generic;
using FRF;
using J9E;
using SzW;
namespace a9g
{
	public class b9S
	{

		private readonly sR1 diagramObject;

		private readonly IReadOnlyList<Guid> firstIds;

		private readonly IReadOnlyList<Guid> secondIds;

		public sR1 DiagramObject
		{
			get
			{
				return diagramObject;
			}
		}


		public IReadOnlyList<Guid> Cgcj()
		{
			return firstIds;
		}


		public IReadOnlyList<Guid> SgcG()
		{
			return secondIds;
		}

		public b9S(sR1 diagramObject, IReadOnlyList<Guid> firstIds, IReadOnlyList<Guid> secondIds)
		{
			this.diagramObject = diagramObject;
			this.firstIds = firstIds;
			this.secondIds = secondIds;
		}

		public k9T xgnz(rz2 context)
		{
			// Each list is copied into a new List, so the k9T does not hold the lists given to the
			// constructor; the first list comes before the second.
			return new k9T(context, new System.Collections.Generic.List<Guid>(Cgcj()), new System.Collections.Generic.List<Guid>(SgcG()), DiagramObject.vngU());
		}
	}
}
