namespace Q1iz
{
	using System;

	/// <summary>
	/// Settings of an export of the project, kept in a package of their own: the export folder,
	/// whether it is used instead of the document settings' output, and whether masters are
	/// generated (build C holds the same class as icZ.dc4 on qca.fcu; both builds create it for the
	/// same type name). The document settings object (C's x0Lh) and the members read from it are
	/// not here: build A's callers never name its type.
	/// </summary>
	public class O1ip : D1Fz.b1Fp
	{
		private bool generateMasters;

		private string exportDir;

		private bool useExportDir;

		public O1ip(Guid id, Guid packageId)
			: base(id, packageId)
		{
		}

		/// <summary>New settings of the document, in a package of their own.</summary>
		public O1ip(uODH.DOD9 document)
			: base(document)
		{
		}

		public override string TypeName
		{
			get
			{
				return lLQ0.ELQe.ULf1(28378);
			}
		}

		public bool Y1BA()
		{
			return generateMasters;
		}

		public void b1BM(bool value)
		{
			generateMasters = value;
		}

		public string N1B1()
		{
			return exportDir;
		}

		public void I1BU(string value)
		{
			exportDir = value;
		}

		public bool Q1BV()
		{
			return useExportDir;
		}

		public void e1BI(bool value)
		{
			useExportDir = value;
		}
	}
}
