/*
 * Passes changed ruler guides to handlers. The constructor copies the sequence into its own list,
 * so later changes to the caller's collection do not appear in Guides.
 */
using System;
using System.Collections.Generic;
using MelsaVan.Project.PageGuides;
using dLvA;

namespace MelsaVan.Project
{
	public class RulerGuidesChangedEventArgs : EventArgs
	{
		private readonly List<RulerGuide> guides;

		public RulerGuidesChangedEventArgs(IEnumerable<RulerGuide> changedGuides)
		{
			DLvO.MTTr();
			guides = new List<RulerGuide>(changedGuides);
		}

		public IEnumerable<RulerGuide> Guides
		{
			get
			{
				return guides;
			}
		}
	}
}
