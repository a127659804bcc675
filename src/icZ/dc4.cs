namespace icZ
{
	using System;

	/// <summary>
	/// Settings of an export of the project: whether masters are generated, the export folder and
	/// whether it is used. Its working-set name is the publish settings' label (M0Yw/T0Yt).
	/// </summary>
	public class dc4 : qca.fcu
	{
		private bool generateMasters;
		private string exportDir;
		private bool useExportDir;
		private So8.Soa documentSettings;

		public dc4(Guid a, Guid b) : base(a, b)
		{
		}

		/// <summary>New settings of the document, in a package of their own.</summary>
		public dc4(wxsG.ixs8 document) : base(document)
		{
			documentSettings = new So8.Soa(document);
		}

		public override string TypeName { get { return wxDc.FxDB.bJku(29542); } }

		public bool j0Lv() { return generateMasters; }
		public void n0Ls(bool a) { generateMasters = a; }

		public string H0LW() { return exportDir; }
		public void T0LB(string a) { exportDir = a; }

		public bool R0Lu() { return useExportDir; }
		public void A0Lq(bool a) { useExportDir = a; }

		/// <summary>The document settings of the export (template file, output file, options).</summary>
		public So8.Soa x0Lh() { return documentSettings ?? (documentSettings = new So8.Soa(this)); }

		/// <summary>The file the export writes: the stored folder when R0Lu holds, else the document settings' output file.</summary>
		public string c0LO() { return R0Lu() ? H0LW() : x0Lh().HtmlFile; }
	}
}
