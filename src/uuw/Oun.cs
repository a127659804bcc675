namespace uuw
{
	using Quaratia.Platform;

	/// <summary>
	/// Masters tree: the tree of the document's default configuration, whose pages are masters.
	/// </summary>
	public class Oun : dax.tas
	{
		public override CommandContext wCDK()
		{
			return CommandContext.Mastermap;
		}

		protected override xuz.Rum WC69()
		{
			return new xuz.Rum();
		}

		protected override wYP.wYl CC6K()
		{
			return this.Client.rCA5().DefaultConfiguration;
		}

		/// <summary>
		/// The new master and its definition share one PackageId, and the definition is added to
		/// the document before the master is returned.
		/// </summary>
		protected override yFn.SFf WC6f(string name)
		{
			xFg.gFU master = new xFg.gFU((wxsG.ixs8) this.yt8W(), Client.aCAs());

			VJc.ProjectDocument document = this.yt8W();
			vzf.wzO definition = new vzf.wzO((wxsG.ixs8) this.yt8W());
			definition.PackageId = master.PackageId;
			definition.Mmhd(wxDc.FxDB.bJku(2338));
			definition.QmhF(name);
			document.im0a(definition);

			return master;
		}
	}
}
