using System;
using System.Collections.Generic;

namespace yN4
{
	/// <summary>
	/// Static entry points for a project's output settings packages; every output kind is told
	/// apart by its type name. Build C holds the same class as DHZ.nH4, build A as
	/// PublishGeneration.CtxMenuGroupsForDocOperations.
	/// </summary>
	public abstract class LNE
	{
		/// <summary>
		/// The output type names offered in the add list; the kind under 29440 is not among them.
		/// </summary>
		public static IEnumerable<string> Txd()
		{
			yield return fraD.xraI.qESJ(29542);
			yield return fraD.xraI.qESJ(29354);
			yield return fraD.xraI.qESJ(29256);
			yield return fraD.xraI.qESJ(29644);
		}

		/// <summary>
		/// The settings of the client's project for this package. Returns null only when the
		/// package id is not in the project's package list; a missing file or package list throws,
		/// and so does a stored package that cannot be built from its type name.
		/// </summary>
		public static JLV.oLK pxS(object client, Guid packageId)
		{
			gD8.eDa file = ((doC.coO)client).MF3x();
			if (file == null)
				throw new Exception(string.Format(fraD.xraI.qESJ(28930), packageId));

			CRD.DesignDocument packages = file.agK7();
			if (packages == null)
				throw new Exception(string.Format(fraD.xraI.qESJ(29006), file.FileName, packageId));

			MzC.xzO packageInfo = packages.UnOh(packageId);
			if (packageInfo == null)
				return null;

			// The settings stored in the file for this package come first; new ones are built only
			// when none are stored.
			JLV.oLK configuration = (JLV.oLK)file.OpenDocument(packageInfo.PackageId, packageInfo.fnrt());
			if (configuration == null)
			{
				configuration = Axy(packageInfo.fnrt(), packages);
				if (configuration == null)
					throw new Exception(fraD.xraI.qESJ(29106) + packageInfo.fnrt() + fraD.xraI.qESJ(29210));

				// New settings are tied to the requested package id before they are returned.
				configuration.Jnjw(packageId);
			}
			return configuration;
		}

		/// <summary>
		/// New settings of the given type name over the package list; an unknown name gives null.
		/// The kind under 29440 (GLh.IconInstanceDefinition) is not an oLK, so it is not built here.
		/// </summary>
		public static JLV.oLK Axy(object typeName, object packages)
		{
			string type = (string)typeName;
			if (type == fraD.xraI.qESJ(29256))
				return new oLN.jLe((mryS.bryn)packages);
			if (type == fraD.xraI.qESJ(29354))
				return new XLx.eLb((mryS.bryn)packages);
			if (type == fraD.xraI.qESJ(29542))
				return new ELT.WikiLinkInstanceDefinition((mryS.bryn)packages);
			if (type == fraD.xraI.qESJ(29644))
				return new NIg.PrintConfigReader((mryS.bryn)packages);
			return null;
		}
	}
}
