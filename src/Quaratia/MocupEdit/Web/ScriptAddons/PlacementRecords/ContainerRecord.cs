/*
 * Diagram element exposing its child elements through Children, whose setter is private, so only
 * code inside the class can replace the sequence.
 */
using System.Collections.Generic;
using Gxd9;

namespace Quaratia.MocupEdit.Web.ScriptAddons.PlacementRecords
{
	public class ContainerRecord : MelsaVan.Model.Diagram.Element, Bxd0.bxdt, Gxd9.MxdE
	{
		private IEnumerable<MxdE> _children;
		public ContainerRecord(Wzu.ezq com)
		{
		}
		public IEnumerable<MxdE> Children
		{
			get
			{
				return this._children;
			}
			private set
			{
				this._children = value;
			}
		}
	}
}
