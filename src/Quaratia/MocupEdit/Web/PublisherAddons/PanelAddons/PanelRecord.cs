/*
 * Diagram element exposing a sequence of panel state ids and a dictionary of packages keyed by
 * Guid; PanelStates returns the dictionary's values, whose order is not tied to PanelStateIds.
 */
using Gxd9;
using System;
using System.Collections.Generic;

namespace Quaratia.MocupEdit.Web.PublisherAddons.PanelAddons
{
	public class PanelRecord : MelsaVan.Model.Diagram.Element, GxHH.HxHd, Gxd9.MxdE
	{
		private readonly IEnumerable<Guid> _panelStateIds;
		private readonly Dictionary<Guid, pxdB.IPackage> _panelStates;
		private readonly List<MxdE> _subObjects;
		public IEnumerable<Guid> PanelStateIds
		{
			get
			{
				return _panelStateIds;
			}
		}
		public IEnumerable<pxdB.IPackage> PanelStates
		{
			get
			{
				return _panelStates.Values;
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public override void uCyv(IEnumerable<MxdE> value)
		{
		}
	}
}
