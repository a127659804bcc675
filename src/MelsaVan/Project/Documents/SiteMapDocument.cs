using System;
using System.Collections.Generic;
using AIVB;
using byyy;
using cOam;
using dLvA;
using eyyV;
using lLQ0;
using NyIZ;
using uy1P;

namespace MelsaVan.Project.Documents
{
	public class SiteMapDocument : ky16
	{
		public SiteMapDocument(GOad owner)
			: base(owner)
		{
			DLvO.MTTr();
		}

		public SiteMapDocument(GOad owner, Guid id)
			: base(owner, id)
		{
			DLvO.MTTr();
		}

		public override string TypeName
		{
			get
			{
				return ELQe.ULf1(305050);
			}
		}

		/// <summary>
		///     Returns updated list of guids for site map.<p />
		/// </summary>
		public List<Guid> PageIds
		{
			get
			{
				List<Guid> list = new List<Guid>();
				// The list is built fresh on every call, so it always reflects the tree as it is
				// now.
				NyyI[] array = Tree.lyyt();
				foreach (NyyI node in array)
				{
					// Nodes of type Tyyc and nodes whose id is a tyIX are left out; every other
					// node's id is cast straight to Guid.
					if (!(node is Tyyc) && !(dy9E(node) is tyIX))
					{
						list.Add((Guid)dy9E(node));
					}
				}
				return list;
			}
		}

		/// <summary>
		///     Gets the description of this location.
		/// </summary>
		protected override string FL6w()
		{
			// Widget libraries get their own description; every other document type shares one.
			if (Ty1p() == global::Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
			{
				return sIVi.UIVh(ELQe.ULf1(79646));
			}
			return sIVi.UIVh(ELQe.ULf1(35566));
		}

		/// <summary>
		///     Gets the identifier for this location.
		/// </summary>
		protected override string HLK7()
		{
			return ELQe.ULf1(12554);
		}
	}
}
